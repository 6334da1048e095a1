/*
 * Reads and writes one device feature through two memory banks on a node. Bank ol(7) holds an
 * enabled byte at address ol(8) and a 16-bit value at ol(9), and bank ol(6) holds a PWM period,
 * pulse width and enable flag starting at ol(5). The Apply methods request reads whose replies go
 * to the Handle methods, which decode the bytes and append rows to the matching FeatureData
 * tables. The Set methods encode values and wrap each write in unlock, write, lock on the bank.
 */
using System;
using System.Collections.Generic;

using NetworkLayout;

using Utility;

using CommLayer;
using CommLayerInterface;


internal class AocCommunication : PwmFeatureScript
 {
 public AocCommunication(CommLayer.ICommunicationManager commManager) : base(commManager)
  {
  }
 /// <summary>
 /// Bank ol(6) carries the PWM fields and bank ol(7) the enabled byte and the 16-bit value.
 /// </summary>
 public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
  {
  return new System.Collections.Generic.List<ushort>(){(ushort)ConstantTable.ol(6), (ushort)ConstantTable.ol(7)};
  }
 protected override void ApplyEnabled(NetworkLayout.NetworkNode node)
  {
  // Both reads reply to HandleEnabledUpdate; the ol(8) reply stores _enabledValue, and the ol(9)
  // reply uses whatever value was last stored, so the enabled row depends on both replies.
  base.ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(8), (byte)ConstantTable.ol(0), 
  (HandleEnabledUpdate), node); base.ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), (byte)ConstantTable.ol(3), (HandleEnabledUpdate), 
  node); return ;
  }
 protected override void ApplyValue(NetworkLayout.NetworkNode node)
  {
  base.ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), (byte)ConstantTable.ol(3), (HandleValueUpdate), node); return ;
  }
 protected override void ApplyPwm(NetworkLayout.NetworkNode node)
  {
  base.ReadMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), (byte)ConstantTable.ol(5), (HandlePwmUpdate), node);
  }
 protected override void SetEnabled(bool enabled, NetworkLayout.NetworkNode node)
  {
  var enabledByte = (byte)(enabled ? ConstantTable.ol(3) : ConstantTable.ol(1));
  byte[] data = new byte[ConstantTable.ol(0)];
  data[ConstantTable.ol(1)] = enabledByte;
  
  // Unlock and lock bracket the write so the bank is left locked afterwards; SetValue and
  // SetPwmState use the same order.
  base.UnlockMemoryBank((ushort)ConstantTable.ol(7), node);
  base.WriteMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(8), data, node);
  base.LockMemoryBank((ushort)ConstantTable.ol(7), node);
  }
 protected override void SetValue(int value, NetworkLayout.NetworkNode node)
  {
  // Convert.ToUInt16 throws OverflowException below 0 or above 65535; the bytes are then made
  // big-endian, so 0x1234 is written as 0x12, 0x34.
  var bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
  
  if (BitConverter.IsLittleEndian == true)
   {
   System.Array.Reverse(bytes);
   }
  
  byte[] valueBytes = new byte[ConstantTable.ol(3)];
  valueBytes[ConstantTable.ol(1)] = bytes[ConstantTable.ol(1)];
  valueBytes[ConstantTable.ol(0)] = bytes[ConstantTable.ol(0)];
  
  base.UnlockMemoryBank((ushort)ConstantTable.ol(7), node);
  base.WriteMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), valueBytes, node);
  base.LockMemoryBank((ushort)ConstantTable.ol(7), node);
  }
 protected override void SetPwmState(bool featureEnabled, int pwmWidthValue, 
  NetworkLayout.NetworkNode node)
  {
  // Unlike SetValue, the PWM fields are kept little-endian, reversed only on big-endian hosts; the
  // period is always the constant ol(4) and only the pulse width comes from the caller.
  byte[] bytesPwmD = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.ol(4)));
  
  if (BitConverter.IsLittleEndian == false)
   {
   System.Array.Reverse(bytesPwmD);
   }
  
  byte[] bytesPwmP = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
  
  if (BitConverter.IsLittleEndian == false)
   {
   System.Array.Reverse(bytesPwmP);
   }
  
  byte[] pwmData = new byte[ConstantTable.ol(5)];
  
  pwmData[ConstantTable.ol(1)] = bytesPwmD[ConstantTable.ol(1)];
  pwmData[ConstantTable.ol(0)] = bytesPwmD[ConstantTable.ol(0)];
  pwmData[ConstantTable.ol(3)] = bytesPwmP[ConstantTable.ol(1)];
  // This pulse-width byte also carries the enable flag: OR with ol(12) sets it and AND with ol(11)
  // clears it, so width bits under the flag are replaced.
  pwmData[ConstantTable.ol(10)] = featureEnabled
   ? (byte)(bytesPwmP[ConstantTable.ol(0)] | ConstantTable.ol(12))
   : (byte)(bytesPwmP[ConstantTable.ol(0)] & ConstantTable.ol(11));
  
  base.UnlockMemoryBank((ushort)ConstantTable.ol(6), node);
  base.WriteMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), pwmData, node);
  base.LockMemoryBank((ushort)ConstantTable.ol(6), node);
  }
 protected override void HandleEnabledUpdate(CommLayerInterface.CommunicationMessage message)
  {
  // Replies from any other bank are ignored.
  if (message.DC != ConstantTable.ol(7))
   {
   return;
   }
  
  if (message.Addr == ConstantTable.ol(8))
   {
   _enabledValue = message.Data[ConstantTable.ol(1)] == ConstantTable.ol(3);
   return;
   }
  
  if (message.Addr == ConstantTable.ol(9))
   {
   // The counter is written big-endian, so it is read back like HandleValueUpdate reads it, on a
   // copy so that message.Data keeps its order.
   byte[] counterBytes = (byte[])message.Data.Clone();
   if (BitConverter.IsLittleEndian == true)
    {
    System.Array.Reverse(counterBytes);
    }
   int counter = BitConverter.ToUInt16(counterBytes, ConstantTable.ol(1));
   // When _enabledValue is true the result is whether the counter equals ol(2); when false it
   // depends only on the constant ol(1).
   bool conf = _enabledValue
    ? (counter == ConstantTable.ol(2) ? 1 : 0) == ConstantTable.ol(1)
    : ConstantTable.ol(1) != 0;
   
   object[] row = new object[ConstantTable.ol(0)];
   row[ConstantTable.ol(1)] = conf;
   base.FeatureData[FeatureSet.Aoc.Enabled].Rows.Add(row);
   }
  }
 protected override void HandleValueUpdate(CommLayerInterface.CommunicationMessage message)
  {
  // Unlike HandleEnabledUpdate, this reverses message.Data itself rather than a copy, so the
  // message's bytes stay reversed after the call.
  byte[] data = message.Data;
  
  if (BitConverter.IsLittleEndian == true)
   {
   System.Array.Reverse(data);
   }
  
  // Reads the big-endian value that SetValue writes, e.g. 0x12, 0x34 becomes 0x1234.
  int val = BitConverter.ToUInt16(data, ConstantTable.ol(1));
  
  object[] row = new object[ConstantTable.ol(0)];
  row[ConstantTable.ol(1)] = val;
  base.FeatureData[FeatureSet.Aoc.Value].Rows.Add(row);
  }
 protected override void HandlePwmUpdate(CommLayerInterface.CommunicationMessage message)
  {
  var data = message.Data;
  
  byte[] bytesPwmPeri = new byte[ConstantTable.ol(3)];
  bytesPwmPeri[ConstantTable.ol(1)] = data[ConstantTable.ol(1)];
  bytesPwmPeri[ConstantTable.ol(0)] = data[ConstantTable.ol(0)];
  
  byte[] pwmDuty = new byte[ConstantTable.ol(3)];
  pwmDuty[ConstantTable.ol(1)] = data[ConstantTable.ol(3)];
  pwmDuty[ConstantTable.ol(0)] = data[ConstantTable.ol(10)];
  
  if (BitConverter.IsLittleEndian == false)
   {
   Array.Reverse(bytesPwmPeri);
   Array.Reverse(pwmDuty);
   }
  
  // BitArray numbers bits from the lowest bit of pwmDuty[0] upward, so indices counted back from
  // bits.Length reach the high bits of the last byte.
  var bits = new System.Collections.BitArray(pwmDuty);
  bool enabled = bits[bits.Length - ConstantTable.ol(0)];
  
  // Masks with ol(11), the mask SetPwmState uses to clear the flag, so the width row leaves the
  // flag out.
  pwmDuty[ConstantTable.ol(0)] = (byte)(pwmDuty[ConstantTable.ol(0)] & ConstantTable.ol(11));
  
  object[] periodRow = new object[ConstantTable.ol(0)];
  // ToInt16 is signed, so a stored period or width above 32767 shows as negative.
  periodRow[ConstantTable.ol(1)] = BitConverter.ToInt16(bytesPwmPeri, ConstantTable.ol(1));
  base.FeatureData[FeatureSet.Aoc.PwmPeriod].Rows.Add(periodRow);
  
  // Each reply appends one row to each of the three PWM tables, keeping earlier rows.
  object[] pulseRow = new object[ConstantTable.ol(0)];
  pulseRow[ConstantTable.ol(1)] = BitConverter.ToInt16(pwmDuty, ConstantTable.ol(1));
  base.FeatureData[FeatureSet.Aoc.PwmPulseWidth].Rows.Add(pulseRow);
  
  object[] enabledRow = new object[ConstantTable.ol(0)];
  enabledRow[ConstantTable.ol(1)] = enabled;
  base.FeatureData[FeatureSet.Aoc.PwmEnabled].Rows.Add(enabledRow);
  }
 }
