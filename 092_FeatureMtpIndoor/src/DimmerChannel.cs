/*
 * Drives a dimmer channel through one memory bank of a node. The setters turn their arguments into
 * bytes and write them between an unlock and a relock of that bank. The reads send their replies
 * to ProcessMessage or ProcessStatusMessage. ApplyNodeDefaults starts three reads, and
 * ProcessMessage decodes their replies into the start, stop and switch-off fields; the third reply
 * queues all three together. ClearNodeValues reads the status address, and ProcessStatusMessage
 * queues one byte of that reply as the dim level. Sixteen-bit values are written most significant
 * byte first on any host.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class DimmerChannel : MtpIndoorFeatureScript
{
    /// <summary>
    /// Resistances of the replies received so far; the switch-off reply queues all three.
    /// </summary>
    private int _dimStart;
    /// <summary>
    /// All three fields start at zero. If the switch-off reply arrives before the other two, zero
    /// is queued for each missing value.
    /// </summary>
    private int _dimStop;
    private int _switchOff;


  internal DimmerChannel(ICommunicationManager commManager) : base(commManager) { }

  /// <summary>
  /// Returns a new list on every call, holding the single bank that every read and write in this
  /// class uses.
  /// </summary>
  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort> { (ushort)ConstantTable.FromCode(31) };
  }

  protected override void ApplyNodeDefaults(NetworkNode node)
  {
    // Order matters here. The switch-off read must come last, because ProcessMessage queues
    // all three values when its reply arrives.
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(7), (byte)ConstantTable.FromCode(3),  ProcessMessage, node);
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(32), (byte)ConstantTable.FromCode(3),  ProcessMessage, node);
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(22), (byte)ConstantTable.FromCode(3),  ProcessMessage, node);
  }
  protected override void ClearNodeValues(NetworkNode node)
  {
    // Reads the status address, and ProcessStatusMessage queues one byte of the reply as the dim
    // level.
    ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(6), (byte)ConstantTable.FromCode(0),  ProcessStatusMessage, node);
  }





  protected override void SetDimRangeWithSwitch(int dimStart, int dimStop, int switchOff, NetworkNode node)
  {
    // Convert.ToUInt16 throws OverflowException for a value below 0 or above 65535. That happens
    // before the unlock, so a bad argument leads to no bank access at all.
    var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
    var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
    var off = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

    // GetBytes returns the bytes in host order, so reversing them on a little-endian host puts the
    // most significant byte first; for example, 300 (0x012C) becomes {0x01, 0x2C}.
    if (BitConverter.IsLittleEndian)
    {
      Array.Reverse(start);
      Array.Reverse(stop);
      Array.Reverse(off);
    }
    
    // The writes are bracketed by unlocking and relocking the same bank, and relocking is always
    // the last step.
    UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(7), start, node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(32), stop, node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(22), off, node);
    LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
  }

  /// <summary>
  /// Uses the same encoding as SetDimRangeWithSwitch but writes only the start and stop addresses,
  /// not the switch-off one.
  /// </summary>
  protected override void SetDimRange(int dimStart, int dimStop, NetworkNode node)
  {
    var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
    var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

    if (BitConverter.IsLittleEndian)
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
    // Convert.ToByte throws OverflowException for values outside 0 to 255, before the bank is
    // unlocked.
    var dim = Convert.ToByte(dimLevel);
    // Only the element at index FromCode(2) is set; every other element of the new array stays
    // zero.
    var data = new byte[ConstantTable.FromCode(0)];
    data[ConstantTable.FromCode(2)] = dim;
    UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(6), data, node);
    LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
  }
















    protected override void ProcessMessage(CommunicationMessage message)
    {
        // A reply for any address other than these three matches no branch and is ignored.
        if (message.Addr == ConstantTable.FromCode(7))
        {
            // Rebuilds the value from two reply bytes: the byte at FromCode(2) is shifted left by
            // FromCode(32), and the byte at FromCode(0) is added.
            _dimStart = (message.Data[ConstantTable.FromCode(2)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(0)];
            return;
        }
        if (message.Addr == ConstantTable.FromCode(32))
        {
            _dimStop = (message.Data[ConstantTable.FromCode(2)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(0)];
            return;
        }
        if (message.Addr == ConstantTable.FromCode(22))
        {
            _switchOff = (message.Data[ConstantTable.FromCode(2)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(0)];

            // Only this branch queues anything, and it uses whatever start and stop values were
            // stored last, so the result depends on the earlier replies having come in first.
            QueueTempValues(_dimStart, _dimStop, _switchOff);
        }
    }
















    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        QueueDimLevel(message.Data[ConstantTable.FromCode(2)]);
    }

}
