/*
 * Packs an active level, an inactive level and a polarity into a byte buffer and stores it in one
 * memory bank of a network node, unlocking the bank before the write and locking it again
 * afterwards.
 */
using System;
using System.Collections.Generic;

using CommLayer;

using NetworkLayout;

internal class LevelMemoryWriter : LineSwitchScript
{
    public LevelMemoryWriter(ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// Reports the single bank that ApplyLevels unlocks, writes and locks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)ConstantTable.oi(9) };

    protected override void ApplyLevels(Int32 activeLevel, Int32 inactiveLevel, Int32 polarity, NetworkNode node)
    {
        Byte[] lineSwitchLevelData = new Byte[ConstantTable.oi(12)];

        // Each level is split into a high byte (shifted, then masked) and a low byte (masked), so
        // a level wider than one byte fills two slots of the buffer.
        lineSwitchLevelData[ConstantTable.oi(2)] = (Byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        lineSwitchLevelData[ConstantTable.oi(0)] = (Byte)(activeLevel & ConstantTable.oi(13));
        lineSwitchLevelData[ConstantTable.oi(3)] = (Byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        lineSwitchLevelData[ConstantTable.oi(4)] = (Byte)(inactiveLevel & ConstantTable.oi(13));
        lineSwitchLevelData[ConstantTable.oi(1)] = (Byte)polarity;

        // The same bank id is used for unlock, write and lock, so the write only happens while
        // that bank is open.
        UnlockMemoryBank((UInt16)ConstantTable.oi(9), node);
        {
            WriteMemoryBank((UInt16)ConstantTable.oi(9), (Byte)ConstantTable.oi(1), lineSwitchLevelData, node);
        }
        LockMemoryBank((UInt16)ConstantTable.oi(9), node);
    }
}
