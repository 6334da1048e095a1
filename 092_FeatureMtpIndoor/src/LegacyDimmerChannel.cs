/*
 * Drives a dimmer channel through one memory bank of a node in the same way as DimmerChannel, with
 * the opposite byte order. The setters write the least significant byte first on any host, and
 * ProcessMessage swaps which reply byte is shifted. ApplyNodeDefaults reads the start, stop and
 * switch-off addresses; their replies fill the three fields, and the switch-off reply queues them
 * together. ClearNodeValues reads the status address, whose reply goes to ProcessStatusMessage as
 * a single dim-level byte. Every write sits between an unlock and a relock of the bank.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class LegacyDimmerChannel : MtpIndoorFeatureScript
{
    /// <summary>
    /// Resistances of the replies received so far; the switch-off reply queues all three.
    /// </summary>
    private int _dimStart;
    /// <summary>
    /// Each of these fields keeps its last decoded value and starts at zero until its reply is
    /// processed.
    /// </summary>
    private int _dimStop;
    private int _switchOff;


  internal LegacyDimmerChannel(ICommunicationManager commManager) : base(commManager) { }

  /// <summary>
  /// Builds a new one-element list on every call; this bank is the only one the class reads or
  /// writes.
  /// </summary>
  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort> { (ushort)ConstantTable.FromCode(31) };
  }

  protected override void ApplyNodeDefaults(NetworkNode node)
  {
    // The three reads are issued in this order because ProcessMessage queues the values only
    // when the switch-off reply arrives. Reordering them could queue a stale start or stop value.
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(7), (byte)ConstantTable.FromCode(3),  ProcessMessage, node);
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(32), (byte)ConstantTable.FromCode(3),  ProcessMessage, node);
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(22), (byte)ConstantTable.FromCode(3),  ProcessMessage, node);
  }
  protected override void ClearNodeValues(NetworkNode node)
  {
    // The status reply goes to ProcessStatusMessage, not ProcessMessage, so it never touches the
    // three range fields.
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(6), (byte)ConstantTable.FromCode(0),  ProcessStatusMessage, node);
  }





  protected override void SetDimRangeWithSwitch(int dimStart, int dimStop, int switchOff, NetworkNode node)
  {
    // For a negative value or one above 65535, OverflowException is thrown here, before the
    // unlock, so no write or lock call follows.
    var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
    var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
    var off = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

    // Reversing only on a big-endian host leaves each array least significant byte first; for
    // example, 300 (0x012C) becomes {0x2C, 0x01} on either kind of host.
    if (!BitConverter.IsLittleEndian)
    {
      Array.Reverse(start);
      Array.Reverse(stop);
      Array.Reverse(off);
    }
    
    // Unlocking comes before the three writes, and relocking comes after the last one.
    UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(7), start, node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(32), stop, node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(22), off, node);
    LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
  }

  /// <summary>
  /// Same byte order as SetDimRangeWithSwitch; the switch-off address is not written.
  /// </summary>
  protected override void SetDimRange(int dimStart, int dimStop, NetworkNode node)
  {
    var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
    var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

    if (!BitConverter.IsLittleEndian)
    {
      Array.Reverse(start);
      Array.Reverse(stop);
    }

    UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(7), start, node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(32), stop, node);
    LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
  }

 



  protected override void SetDimLevel(int dimLevel, NetworkNode node)
  {
    // Values outside 0 to 255 throw OverflowException before the bank is unlocked.
    var dim = Convert.ToByte(dimLevel);
    // The new array is all zero except the element at index FromCode(2), which takes the dim byte.
    var data = new byte[ConstantTable.FromCode(0)];
    data[ConstantTable.FromCode(2)] = dim;
    UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(6), data, node);
    LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
  }
















    protected override void ProcessMessage(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.FromCode(7))
        {
            // The byte at FromCode(0) is shifted left by FromCode(32) and the byte at FromCode(2)
            // is added, which swaps the roles these indices have in DimmerChannel.
            _dimStart = (message.Data[ConstantTable.FromCode(0)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(2)];
            return;
        }
        if (message.Addr == ConstantTable.FromCode(32))
        {
            _dimStop = (message.Data[ConstantTable.FromCode(0)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(2)];
            return;
        }
        // Replies whose address matches none of the three branches change nothing.
        if (message.Addr == ConstantTable.FromCode(22))
        {
            _switchOff = (message.Data[ConstantTable.FromCode(0)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(2)];

            // Queues the stored start and stop values together with the new switch-off value. A
            // start or stop reply that has not yet arrived is still at its previous or zero value.
            QueueTempValues(_dimStart, _dimStop, _switchOff);
        }
    }
















    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        // Queues the single byte at index FromCode(2) of the status reply, unchanged, as the dim
        // level.
        QueueDimLevel(message.Data[ConstantTable.FromCode(2)]);
    }

}
