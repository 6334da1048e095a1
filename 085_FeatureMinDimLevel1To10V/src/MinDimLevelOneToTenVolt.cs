/*
 * Three handlers validate a minimum dim level or an enabled flag for a network node and turn it
 * into device memory traffic. Each request first clears the rows stored under its feature key,
 * then queues a deferred action that runs later through the base class. Writes unlock a memory
 * bank, write and relock it in that order. Reads pass a callback that converts the reply and adds
 * a row through AddMinDimLevelRow or AddEnabledRow. MinDimLevelApplier reuses
 * MinDimLevelBankHandler's scaling and bank access. EnabledFeatureHandler stores the level
 * unscaled and also handles the enabled flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using static Utility.FeatureSet;
using FeatureMinDimLevel1To10V;

/// <summary>
/// Changes only the lower bound of the accepted range and the string-table entries in the error
/// text; the write and the read-back are inherited from MinDimLevelBankHandler.
/// </summary>
internal class MinDimLevelApplier : MinDimLevelBankHandler
{
   public MinDimLevelApplier(ICommunicationManager commManager)
      : base(commManager)
   {
   }

   internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
   {
      // Both bounds are inclusive; an out-of-range value throws before anything is cleared or
      // queued, so the stored rows stay as they were.
      if ((minDimLevel < ConstantResolver.qd(7)) || (minDimLevel > ConstantResolver.qd(17)))
      {
         throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.LookupString(14186), StringTable.LookupString(14182)));
      }

      // Math.Round rounds halves to even by default; with a made-up factor of 2.5, a level of 3
      // gives 7.5 and is stored as 8.
      var minDimLevelData = (int)Math.Round(minDimLevel * ConstantResolver.wy(0));

      // Clearing before queueing means stale rows cannot sit beside the result of the new action.
      FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
      // The lambda captures the already scaled value, so the deferred action writes exactly what
      // was validated here.
      QueueAction(() => OnMinDimLevelAction(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantResolver.qd(10), node);
   }
}

internal class MinDimLevelBankHandler : MinDimLevelFeature
{
   public MinDimLevelBankHandler(ICommunicationManager commManager)
      : base(commManager)
   {
   }

   /// <summary>
   /// Reads and writes both use this one bank.
   /// </summary>
   public override List<ushort> UsedMemoryBanks()
   {
      return new List<ushort>
      {
         (ushort)ConstantResolver.qd(19)
      };
   }
   internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
   {
      if ((minDimLevel < ConstantResolver.qd(20)) || (minDimLevel > ConstantResolver.qd(17)))
      {
         throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.LookupString(14206), StringTable.LookupString(14090)));
      }

      var minDimLevelData = (int)Math.Round(minDimLevel * ConstantResolver.wy(0));

      FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
      QueueAction(() => OnMinDimLevelAction(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantResolver.qd(10), node);
   }
   protected override void UpdateDeviceReadAction(NetworkNode node)
   {
      // Reads from the same bank and position that OnMinDimLevelAction writes to, and hands the
      // reply to OnMinDimLevelRead.
      ReadMemoryBank((ushort)ConstantResolver.qd(19), (byte)ConstantResolver.qd(21), (byte)ConstantResolver.qd(7), OnMinDimLevelRead, node);
   }
   protected override void OnMinDimLevelAction(int minDimLevel, NetworkNode node)
   {
      // Convert.ToUInt16 throws OverflowException outside 0 to 65535, and BitConverter lays the
      // two bytes out in machine byte order.
      var minDimLevelData = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

      // The bank is unlocked only around the write and relocked right after.
      UnlockMemoryBank((ushort)ConstantResolver.qd(19), node);
      WriteMemoryBank((ushort)ConstantResolver.qd(19), (byte)ConstantResolver.qd(21), minDimLevelData, node);
      LockMemoryBank((ushort)ConstantResolver.qd(19), node);
   }

   private void OnMinDimLevelRead(CommunicationMessage message)
   {
      // Only one byte of the reply is used.
      int minDimLevel = message.Data[ConstantResolver.qd(9)];

      // Dividing by the same factor undoes the write scaling; with the made-up 2.5, the stored 8
      // reads back as 3.2, which rounds to 3.
      minDimLevel = (int)Math.Round(minDimLevel / ConstantResolver.wy(0));

      AddMinDimLevelRow(minDimLevel);
   }
}

internal class EnabledFeatureHandler : MinDimLevelFeature
{
   public EnabledFeatureHandler(ICommunicationManager commManager)
      : base(commManager)
   {
   }

   public override List<ushort> UsedMemoryBanks()
   {
      return new List<ushort>
      {
         (ushort)ConstantResolver.qd(22)
      };
   }

   /// <summary>
   /// Queues a read of the flag under the Enabled key, with a different status value than
   /// ApplyEnabled.
   /// </summary>
   internal void RefreshEnabled(NetworkNode node)
   {
      FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();
      QueueAction(() => ReadEnabled(node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantResolver.qd(13), node);
   }

   internal void ApplyEnabled(bool enabled, NetworkNode node)
   {
      FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();
      QueueAction(() => WriteEnabled(enabled, node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantResolver.qd(10), node);
   }

   internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
   {
      if ((minDimLevel < ConstantResolver.qd(9)) || (minDimLevel > ConstantResolver.qd(17)))
      {
         throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.LookupString(14083), StringTable.LookupString(14111)));
      }

      // Unlike the bank handler, the level is queued without scaling.
      FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
      QueueAction(() => OnMinDimLevelAction(minDimLevel, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantResolver.qd(10), node);
   }

   protected override void UpdateDeviceReadAction(NetworkNode node)
   {
      ReadMemoryBank((ushort)ConstantResolver.qd(22), (byte)ConstantResolver.qd(11), (byte)ConstantResolver.qd(7), OnMinDimLevelRead, node);
   }

   protected override void OnMinDimLevelAction(int minDimLevel, NetworkNode node)
   {
      // Bytes other than the one set below stay zero.
      var minDimLevelData = new byte[ConstantResolver.qd(7)];
      minDimLevelData[ConstantResolver.qd(9)] = (byte)minDimLevel;

      UnlockMemoryBank((ushort)ConstantResolver.qd(22), node);
      WriteMemoryBank((ushort)ConstantResolver.qd(22), (byte)ConstantResolver.qd(11), minDimLevelData, node);
      LockMemoryBank((ushort)ConstantResolver.qd(22), node);
   }

   protected virtual void ReadEnabled(NetworkNode node)
   {
      ReadMemoryBank((ushort)ConstantResolver.qd(23), (byte)ConstantResolver.qd(8), (byte)ConstantResolver.qd(7), OnEnabledRead, node);
   }

   protected virtual void WriteEnabled(bool enabled, NetworkNode node)
   {
      var enabledData = new byte[ConstantResolver.qd(13)];

      enabledData[ConstantResolver.qd(9)] = (byte)ConstantResolver.qd(10);
      enabledData[ConstantResolver.qd(7)] = Convert.ToByte(enabled);
      // Reversing after filling mirrors the byte positions, so the order sent is the opposite of
      // the order built.
      Array.Reverse(enabledData);
      WriteCommandEntry((ushort)ConstantResolver.qd(24), (byte)ConstantResolver.qd(13), enabledData, node, ConstantResolver.qd(7) != 0);
   }

   protected virtual void OnEnabledRead(CommunicationMessage message)
   {
      // BitArray numbers bits least significant first within each byte, then byte by byte, and a
      // single bit is taken as the flag.
      AddEnabledRow(new BitArray(message.Data)[ConstantResolver.qd(10)]);
   }

   private void OnMinDimLevelRead(CommunicationMessage message)
   {
      // The byte is passed on as is, matching the unscaled write.
      int minDimLevel = message.Data[ConstantResolver.qd(9)];

      AddMinDimLevelRow(minDimLevel);
   }
}
