/*
 * Reads and writes a CLO feature's enabled flag and scene schedule in one memory bank of a network
 * node. Each read asks for a byte count at a fixed offset and passes the reply to a handler, which
 * decodes it and stores it through the base class. Each write encodes values into a byte buffer
 * and places it between an unlock and a lock of the bank. The flag is one byte at address 4, and
 * the scenes are time and dim-level byte pairs in a 17-byte block at address 5.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using FeatureClo;

internal class CloMemoryScript : CloScript
{
   private const int NUMBER_OF_SCENES = 16;

   private const UInt16 FEATURE_MB = 25604;
   private const Byte ENABLED_ADDR = 4;
   private const Byte VALUES_ADDR = 5;

   public CloMemoryScript(ICommunicationManager commManager)
      : base(commManager)
   {
   }

   public override List<ushort> UsedMemoryBanks()
   {
      return new List<UInt16>() { FEATURE_MB };
   }

   protected override void ReadEnabledData(NetworkLayout.NetworkNode node)
   {
      ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledData, node);
   }

   protected override void ReadValuesData(NetworkLayout.NetworkNode node)
   {
      // HandleValuesData rejects any reply that is not exactly 17 bytes long, so this count and
      // that check must change together.
      ReadMemoryBank(FEATURE_MB, VALUES_ADDR, 17, HandleValuesData, node);
   }

   protected override void WriteEnabledData(bool enabled, NetworkLayout.NetworkNode node)
   {
      Byte[] data = new Byte[1];
      data[0] = enabled ? (Byte)1 : (Byte)0;
      // The write sits between an unlock and a lock of the same bank, which leaves the bank locked
      // afterwards.
      UnlockMemoryBank(FEATURE_MB, node);
      WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);
      LockMemoryBank(FEATURE_MB, node);
   }

   protected override void WriteValuesData(List<CloScene> scenes, NetworkLayout.NetworkNode node)
   {
      // The buffer starts zeroed and each scene fills two bytes from index 0, so a short list
      // leaves zeros at the end; for example, (10s, 3) and (20s, 5) give 10, 3, 20, 5, 0, ...
      Byte[] data = new Byte[17];
      int loc = 0;
      foreach(CloScene scene in scenes)
      {
          if(scene.Time < 0)
              throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.MDLL_Time_Seconds, "0s"));
          // The time is stored in one byte, as HandleValuesData reads it back, so 255 is the limit.
          if(scene.Time > Byte.MaxValue)
              throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.MDLL_Time_Seconds, "255s"));
          if(scene.DimLevel > 10 || scene.DimLevel < 0)
              throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.ColorSmart_DimLevel_Unlimited_Name, "1-10"));
          data[loc] = Convert.ToByte(scene.Time);
          data[loc + 1] = Convert.ToByte(scene.DimLevel);
          loc = loc + 2;
      }
      UnlockMemoryBank(FEATURE_MB, node);
      WriteMemoryBank(FEATURE_MB, VALUES_ADDR, data, node);
      LockMemoryBank(FEATURE_MB, node);
   }

   protected override void HandleEnabledData(CommLayerInterface.CommunicationMessage message)
   {
      // Only a byte of exactly 1 counts as enabled; 0, 2 or any other value is stored as disabled.
      Byte enabled = message.Data[0];
      StoreEnabledData(enabled == 1);
   }

   protected override void HandleValuesData(CommLayerInterface.CommunicationMessage message)
   {
      // A short or long reply throws here, before any scene is built or stored.
      if(message.Data.Length != 17)
         throw new InvalidOperationException(Strings.CloScheduleIncomplete);
      List<CloScene> scenes = new List<CloScene>();
      // With 17 bytes, the final pass has i = 14; the spare byte at 16 is not read.
      for(int i = 0; i + 1 < message.Data.Length; i = i + 2)
      {
         // Even offsets hold the time and odd offsets hold the dim level, which matches the layout
         // that WriteValuesData writes.
         CloScene scene = new CloScene(message.Data[i], message.Data[i + 1]);
         scenes.Add(scene);
      }
      StoreValuesData(scenes);
   }

}
