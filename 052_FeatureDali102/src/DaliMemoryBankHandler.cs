/*
 * Reads and writes one block of DALI 102 settings held in memory bank 0x5f00 on a network node.
 * ReadFeatureValues requests 28 bytes from address 4, and its callback spreads those bytes into
 * the per-feature tables in FeatureData, adding one row per value. ApplyFeatureValues writes a
 * byte array back from the same address, between an unlock and a lock of the bank. UsedMemoryBanks
 * reports the single bank that both paths use.
 */
using System;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;
using System.Collections.Generic;

class DaliMemoryBankHandler : DaliScript
{      
    /// <summary>
    /// The one memory bank targeted by both reading and writing, and the only entry UsedMemoryBanks
    /// returns.
    /// </summary>
    const ushort FEATURE_MB = 0x5f00;
    const byte FIRST_ADDRESS = 0x04;
    /// <summary>
    /// 28 bytes are requested, so the callback's Data indexes run from 0 to 27, and index 27
    /// (Scene15) is the highest one used.
    /// </summary>
    const byte NUMBER_OF_BYTES = 0x1c;
  
    public DaliMemoryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ReadFeatureValues(NetworkLayout.NetworkNode node)
    {
          // ReadMemoryBank receives the callback and the node, and FeatureData gets its new rows
          // only when the callback runs with the reply message.
          ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, mesage =>
           {
               // Copy to a new array to avoid Endianess issues
               byte[] configData = new byte[2];
               configData[0] = mesage.Data[10];
               configData[1] = mesage.Data[11];
               
               // dataLittleEndian is the same two-byte array as configData, so the reverse below
               // changes that array but never mesage.Data.
               byte[] dataLittleEndian = configData;
               // Getting the gear groups considering the Endianess of the processor.
               if (BitConverter.IsLittleEndian)
               {
                   Array.Reverse(dataLittleEndian);
               }
               // Bytes 10 and 11 are read as a big-endian value on any processor. With
               // Data[10]=0x01 and Data[11]=0x80, a little-endian machine reverses them to
               // {0x80,0x01} and ToUInt16 gives 0x0180 (384), the same value a big-endian machine
               // reads without reversing.
               ushort group = BitConverter.ToUInt16(dataLittleEndian, 0);

               // Every other value is a single byte at a fixed index, with Scene0 to Scene15 at
               // indexes 12 to 27. The adds are not in index order, but each index feeds exactly
               // one feature.
               FeatureData[FeatureSet.Dali102.Scene5].Rows.Add(mesage.Data[17]);

               FeatureData[FeatureSet.Dali102.Scene6].Rows.Add(mesage.Data[18]);
               FeatureData[FeatureSet.Dali102.Scene7].Rows.Add(mesage.Data[19]);
               FeatureData[FeatureSet.Dali102.Scene8].Rows.Add(mesage.Data[20]);

               FeatureData[FeatureSet.Dali102.FadeRate].Rows.Add(mesage.Data[4]);
               FeatureData[FeatureSet.Dali102.FadeTime].Rows.Add(mesage.Data[5]);

               FeatureData[FeatureSet.Dali102.MinLevel].Rows.Add(mesage.Data[2]);
               FeatureData[FeatureSet.Dali102.MaxLevel].Rows.Add(mesage.Data[3]);

               FeatureData[FeatureSet.Dali102.ExtendedFadeTimeBase].Rows.Add(mesage.Data[6]);
               FeatureData[FeatureSet.Dali102.ExtendedFadeTimeMultiplier].Rows.Add(mesage.Data[7]);

               FeatureData[FeatureSet.Dali102.Scene1].Rows.Add(mesage.Data[13]);
               FeatureData[FeatureSet.Dali102.Scene2].Rows.Add(mesage.Data[14]);

               FeatureData[FeatureSet.Dali102.Scene3].Rows.Add(mesage.Data[15]);
               FeatureData[FeatureSet.Dali102.Scene4].Rows.Add(mesage.Data[16]);

               FeatureData[FeatureSet.Dali102.Scene11].Rows.Add(mesage.Data[23]);
               FeatureData[FeatureSet.Dali102.Scene12].Rows.Add(mesage.Data[24]);
               FeatureData[FeatureSet.Dali102.Scene13].Rows.Add(mesage.Data[25]);
               FeatureData[FeatureSet.Dali102.Scene14].Rows.Add(mesage.Data[26]);
               FeatureData[FeatureSet.Dali102.Scene15].Rows.Add(mesage.Data[27]);

               FeatureData[FeatureSet.Dali102.Scene9].Rows.Add(mesage.Data[21]);
               FeatureData[FeatureSet.Dali102.Scene10].Rows.Add(mesage.Data[22]);


               FeatureData[FeatureSet.Dali102.ShortAddress].Rows.Add(mesage.Data[8]);
               FeatureData[FeatureSet.Dali102.OperatingMode].Rows.Add(mesage.Data[9]);

               FeatureData[FeatureSet.Dali102.PowerOnLevel].Rows.Add(mesage.Data[0]);
               FeatureData[FeatureSet.Dali102.SystemFailureLevel].Rows.Add(mesage.Data[1]);

               FeatureData[FeatureSet.Dali102.GearGroups].Rows.Add(group);
               FeatureData[FeatureSet.Dali102.Scene0].Rows.Add(mesage.Data[12]);

           }, node);
    }

  
    protected override void ApplyFeatureValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank ends up locked again. values is
        // written from address 4, the same offset the read uses, and its length is not checked
        // here.
        this.UnlockMemoryBank(FEATURE_MB, node);
        this.WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
        this.LockMemoryBank(FEATURE_MB, node);
    }
}
