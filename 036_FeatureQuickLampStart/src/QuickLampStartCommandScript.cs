/*
 * Reads and writes the quick lamp start enable state of one node. A read asks for one byte at
 * QLS_ENABLE_OFFSET of the configuration bank, and the callback stores it as a bool row through
 * AppendEnabledRow. A write sends SET_QLS_COMMAND through command entry FLUO_CMD_ENTRY with one
 * parameter byte. The base class's queued actions call both methods.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class QuickLampStartCommandScript : QuickLampStartScriptBase
{
    private const ushort FLUO_ZENTEVIK_CONTROLS_DC = 0xC903;
    private const byte QLS_ENABLE_OFFSET = 0x0A;
    private const ushort FLUO_CMD_ENTRY = 0xC902; //Command entry
    private const byte SET_QLS_COMMAND = 0x65; //101 Command entry

    private const byte SET_QLS_ENABLE_PARAM = 0x00; //0 ENABLE IS ZERO! (opposed to other f/w)
    private const byte SET_QLS_DISABLE_PARAM = 0x01; //1


    internal QuickLampStartCommandScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryBanks.Configuration };
    }

    protected override void ReadEnabledFromDevice(NetworkNode node)
    {
        // Requests a length of 0x01, so message.Data in the callback holds just that byte.
        ReadMemoryBank(
            (ushort)MemoryBanks.Configuration, QLS_ENABLE_OFFSET, 0x01,
            QueryQuickLampStartMessageReceived, node);
    }

    protected override void WriteEnabledToDevice(bool enabled, NetworkNode node)
    {
        byte param = enabled ? SET_QLS_ENABLE_PARAM : SET_QLS_DISABLE_PARAM;
        WriteCommandEntry(FLUO_CMD_ENTRY, SET_QLS_COMMAND, new[] { param },
            node, true);
    }

    #region Private Methods

    private void QueryQuickLampStartMessageReceived(CommunicationMessage message)
    {
        // Convert.ToBoolean maps zero to false and any other byte to true, so 0x02 also reads as
        // enabled.
        var isenabled = Convert.ToBoolean(message.Data[0]);
        AppendEnabledRow(isenabled);
    }

    #endregion
}
