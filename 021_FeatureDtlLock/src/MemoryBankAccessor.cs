/*
 * Reads and writes a lock status value in one memory bank of a network node, using the base
 * class's bank operations. Reading is asynchronous: the read request registers a callback, and
 * that callback appends the received byte as a new row in the DtlLock Enabled feature table.
 * Writing unlocks the bank, writes the value, then locks the bank again.
 */
using System;
using System.Collections.Generic;

internal class MemoryBankAccessor : DtlLockScriptBase
{
/// <summary>
/// Constructor
/// </summary>
internal MemoryBankAccessor(CommLayer.ICommunicationManager manager) : base(manager)
{
}

/// <summary>
/// Reports the same bank index that the read and write methods below use.
/// </summary>
public override List<UInt16> UsedMemoryBanks()
{
return new List<UInt16>() { (UInt16)BoolFlags.lj(4) };
}
protected override void SetViewModelValues(NetworkLayout.NetworkNode node)
{
// Read first byte (It defines lock status).
base.ReadMemoryBank((UInt16)BoolFlags.lj(4), (Byte)BoolFlags.lj(3), (Byte)BoolFlags.lj(1), new Action<CommLayerInterface.CommunicationMessage>(HandleLockStatusAnswer), node);
}

protected override void SetLockValue(byte value, NetworkLayout.NetworkNode node)
{
Byte[] buffer = new Byte[BoolFlags.lj(1)];
int state = 0;
bool stop = false;
// The state machine runs each step once, in the order 0, 1, 2, 3, 6, so the write always happens
// between an unlock and a relock.
while (!stop)
{
switch (state)
{
case 0:
buffer[BoolFlags.lj(0)] = value;
state = 1;
break;
case 1:
// Unlock user bank
base.UnlockMemoryBank((UInt16)BoolFlags.lj(4), node);
state = 2;
break;
case 2: // Write first byte
base.WriteMemoryBank((UInt16)BoolFlags.lj(4), (Byte)BoolFlags.lj(3), buffer, node);
state = 3;
break;
case 3: // Lock User
base.LockMemoryBank((UInt16)BoolFlags.lj(4), node);
state = 6;
break;
case 6:
stop = true;
break;
}
}
}

private void HandleLockStatusAnswer(CommLayerInterface.CommunicationMessage message)
{
// Receive first byte, it defines lock status.
object[] row = new object[BoolFlags.lj(1)];
row[BoolFlags.lj(0)] = message.Data[BoolFlags.lj(0)];
// Each answer adds a new row, so repeated reads accumulate rows instead of replacing one.
base.FeatureData[Utility.FeatureSet.DtlLock.Enabled].Rows.Add(row);
}
}
