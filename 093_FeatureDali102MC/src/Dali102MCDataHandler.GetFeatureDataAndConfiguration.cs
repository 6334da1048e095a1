/*
 * Moves the settings of a three- or four-channel feature between the model and file or device
 * storage. GetFeatureData packages the model into a FeatureData with one item per channel, each
 * filled from the first table of BuildDataSet. ReadConfiguration and WriteConfiguration run
 * per-channel steps through ExecuteReadWriteFunction, pairing each step with its channel item
 * name. The steps go through a ReadContext or WriteContext that carries this handler and the
 * script. Before its steps run, WriteConfiguration packs each channel's model values into a
 * 41-byte array with fixed positions. In all three methods, a feature version of 3 is what adds
 * the fourth channel.
 */
using System;
using System.Data;
using System.Text;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using Utility;

internal partial class Dali102MCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region IFileDataHandler Members

    /// <summary>
    /// The result always carries this feature's id, id extension and version. Channel items are
    /// added only when the model data is valid and allowSaving is true; otherwise the caller gets
    /// that header with an empty ItemData collection.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // Invalid model data is reported through InvokeErrorMessage with the feature id formatted
        // into the message. An item-less FeatureData is still returned rather than null, so
        // callers have to look at ItemData to tell this case apart.
        if (!this.ModelData.IsValid)
        {
            string errorMessage = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            this.InvokeErrorMessage(errorMessage, null);
            return featureData;
        }

        // When saving is not allowed, only the identity fields go back, without calling
        // BuildDataSet.
        if (!allowSaving)
            return featureData;

        DataTable channelOneData = new DataTable(FeatureSet.Dali102MC.ChannelOneSettings_MC);
        channelOneData.Columns.Add(FeatureSet.Dali102MC.ChannelOneSettings_MC, typeof(Byte));

        // Every channel item calls BuildDataSet on the same ModelData and keeps only its first
        // table, so each channel's item holds a table built from the whole model and differs only
        // in its item name.
        FeatureItemData itemDataOne = new FeatureItemData()
        {
            ItemName = FeatureSet.Dali102MC.ChannelOneSettings_MC,
            FeatureData = BuildDataSet(ModelData).Tables[0]
        };

        DataTable channelTwoData = new DataTable(FeatureSet.Dali102MC.ChannelTwoSettings_MC);
        channelTwoData.Columns.Add(FeatureSet.Dali102MC.ChannelTwoSettings_MC, typeof(Byte));

        FeatureItemData itemDataTwo = new FeatureItemData()
        {
            ItemName = FeatureSet.Dali102MC.ChannelTwoSettings_MC,
            FeatureData = BuildDataSet(ModelData).Tables[0]
        };

        DataTable channelThreeData = new DataTable(FeatureSet.Dali102MC.ChannelThreeSettings_MC);
        channelThreeData.Columns.Add(FeatureSet.Dali102MC.ChannelThreeSettings_MC, typeof(Byte));

        FeatureItemData itemDataThree = new FeatureItemData()
        {
            ItemName = FeatureSet.Dali102MC.ChannelThreeSettings_MC,
            FeatureData = BuildDataSet(ModelData).Tables[0]
        };

        // Items are keyed by ItemName, which is the same name ReadConfiguration and
        // WriteConfiguration pass alongside each channel's step.
        featureData.ItemData.Add(itemDataOne.ItemName, itemDataOne);
        featureData.ItemData.Add(itemDataTwo.ItemName, itemDataTwo);
        featureData.ItemData.Add(itemDataThree.ItemName, itemDataThree);

        // With any feature version other than 3, the result holds exactly three items.
        if (this.Model.FeatureVersion == 3)
        {
            DataTable channelFourData = new DataTable(FeatureSet.Dali102MC.ChannelFourSettings_MC);
            channelFourData.Columns.Add(FeatureSet.Dali102MC.ChannelFourSettings_MC, typeof(Byte));

            FeatureItemData itemDataFour = new FeatureItemData()
            {
                ItemName = FeatureSet.Dali102MC.ChannelFourSettings_MC,
                FeatureData = BuildDataSet(ModelData).Tables[0]
            };

            featureData.ItemData.Add(itemDataFour.ItemName, itemDataFour);
        }

        return featureData;
    }
    #endregion

    #region FeatureDataHandlerBase hase Methods

    /// <summary>
    /// A single ReadContext serves every step, and the steps run in channel order. Channel four
    /// runs last and only on feature version 3.
    /// </summary>
    public override void ReadConfiguration()
    {
        ReadContext readContext = new ReadContext();
        readContext.Handler = this;
        // The cast runs before any step. If Script is not a FeatureScriptBase, it throws
        // InvalidCastException and nothing is read.
        readContext.script = (FeatureScriptBase)this.Script;

        this.ExecuteReadWriteFunction(readContext.RunReadStepOne, FeatureSet.Dali102MC.ChannelOneSettings_MC);
        this.ExecuteReadWriteFunction(readContext.RunReadStepTwo, FeatureSet.Dali102MC.ChannelTwoSettings_MC);
        this.ExecuteReadWriteFunction(readContext.RunReadStepThree, FeatureSet.Dali102MC.ChannelThreeSettings_MC);

        if (this.Model.FeatureVersion == 3)
            this.ExecuteReadWriteFunction(readContext.RunReadStepFour, FeatureSet.Dali102MC.ChannelFourSettings_MC);
    }

    /// <summary>
    /// All four channel arrays are fully built before the first write step runs, so a failure while
    /// reading a model value stops the method before anything is written.
    /// </summary>
    public override void WriteConfiguration()
    {
        WriteContext writeContext = new WriteContext();
        writeContext.Handler = this;
        writeContext.daliScript = (FeatureScriptBase)this.Script;

        //Data for Channel 1
        byte[] channelOneData = new byte[]
                          {
                              this.ModelData.SystemFailureLevel.Value,
                              this.ModelData.PowerOnLevel.Value,
                              0x00, 
                              0x00,
                              this.ModelData.MinLevel.Value,
                          }; 

        // Resizing pads the array with zeros up to 41 bytes. The initializer fills positions 0, 1
        // and 4, and positions 2 and 3 start as 0x00. Position 3 is then overwritten with
        // FadeRate, while 2, 6 and 30 to 40 are never set and go out as zero.
        Array.Resize(ref channelOneData, 41);
        
        channelOneData[3] = this.ModelData.FadeRate.Value;
        // In channel one, MaxLevel is set here at position 5. The other channels place it at the
        // same position through their initializer, so all four arrays share one layout.
        channelOneData[5] = this.ModelData.MaxLevel.Value;
        channelOneData[7] = this.ModelData.FadeTime.Value;
        channelOneData[8] = this.ModelData.ExtendedFadeTimeBase.Value;
        channelOneData[9] = this.ModelData.ExtendedFadeTimeMultiplier.Value;
        channelOneData[10] = this.ModelData.ShortAddress.Value;
        channelOneData[11] = this.ModelData.OperatingMode.Value;
        // Position 12 takes byte 1 and position 13 takes byte 0 of BitConverter.GetBytes. On a
        // little-endian machine, that puts the higher byte of the low 16 bits first. For example,
        // a value of 0x0102 gives 0x01 at position 12 and 0x02 at position 13. Any bytes above the
        // second are dropped.
        channelOneData[12] = System.BitConverter.GetBytes(this.ModelData.GearGroups.Value)[1];
        channelOneData[13] = System.BitConverter.GetBytes(this.ModelData.GearGroups.Value)[0];
        // Scenes 0 to 15 fill positions 14 to 29 in order, so scene n sits at position 14 + n.
        channelOneData[14] = this.ModelData.Scene0.Value;
        channelOneData[15] = this.ModelData.Scene1.Value;
        channelOneData[16] = this.ModelData.Scene2.Value;
        channelOneData[17] = this.ModelData.Scene3.Value;
        channelOneData[18] = this.ModelData.Scene4.Value;
        channelOneData[19] = this.ModelData.Scene5.Value;
        channelOneData[20] = this.ModelData.Scene6.Value;
        channelOneData[21] = this.ModelData.Scene7.Value;
        channelOneData[22] = this.ModelData.Scene8.Value;
        channelOneData[23] = this.ModelData.Scene9.Value;
        channelOneData[24] = this.ModelData.Scene10.Value;
        channelOneData[25] = this.ModelData.Scene11.Value;
        channelOneData[26] = this.ModelData.Scene12.Value;
        channelOneData[27] = this.ModelData.Scene13.Value;
        channelOneData[28] = this.ModelData.Scene14.Value;
        channelOneData[29] = this.ModelData.Scene15.Value;


        //Data for Channel 2
        byte[] channelTwoData = new byte[]
                           {
                               this.ModelData.SystemFailureLevel_2.Value,
                               this.ModelData.PowerOnLevel_MC_2.Value,
                               0x00,
                               0x00,
                               this.ModelData.MinLevel_2.Value,
                               this.ModelData.MaxLevel_2.Value,
                           };

        // Same 41-byte layout as channel one, with the values taken from the _2 model fields and
        // GearGroups2.
        Array.Resize(ref channelTwoData, 41);
        
        channelTwoData[3] = this.ModelData.FadeRate_2.Value;
        channelTwoData[7] = this.ModelData.FadeTime_2.Value;
        channelTwoData[8] = this.ModelData.ExtendedFadeTimeBase_2.Value;
        channelTwoData[9] = this.ModelData.ExtendedFadeTimeMultiplier_2.Value;
        channelTwoData[10] = this.ModelData.ShortAddress_2.Value;
        channelTwoData[11] = this.ModelData.OperatingMode_2.Value;
        // Same byte order as channel one: byte 1 of GearGroups2 goes first, then byte 0.
        channelTwoData[12] = System.BitConverter.GetBytes(this.ModelData.GearGroups2.Value)[1];
        channelTwoData[13] = System.BitConverter.GetBytes(this.ModelData.GearGroups2.Value)[0];
        channelTwoData[14] = this.ModelData.Scene0_2.Value;
        channelTwoData[15] = this.ModelData.Scene1_2.Value;
        channelTwoData[16] = this.ModelData.Scene2_2.Value;
        channelTwoData[17] = this.ModelData.Scene3_2.Value;
        channelTwoData[18] = this.ModelData.Scene4_2.Value;
        channelTwoData[19] = this.ModelData.Scene5_2.Value;
        channelTwoData[20] = this.ModelData.Scene6_2.Value;
        channelTwoData[21] = this.ModelData.Scene7_2.Value;
        channelTwoData[22] = this.ModelData.Scene8_2.Value;
        channelTwoData[23] = this.ModelData.Scene9_2.Value;
        channelTwoData[24] = this.ModelData.Scene10_2.Value;
        channelTwoData[25] = this.ModelData.Scene11_2.Value;
        channelTwoData[26] = this.ModelData.Scene12_2.Value;
        channelTwoData[27] = this.ModelData.Scene13_2.Value;
        channelTwoData[28] = this.ModelData.Scene14_2.Value;
        channelTwoData[29] = this.ModelData.Scene15_2.Value;


        //Data for Channel 3
        byte[] channelThreeData = new byte[]
                           {
                               this.ModelData.SystemFailureLevel_3.Value,
                               this.ModelData.PowerOnLevel_MC_3.Value,
                               0x00,
                               0x00,
                               this.ModelData.MinLevel_3.Value,
                               this.ModelData.MaxLevel_3.Value,
                           };
        // Same layout again, with the values taken from the _3 model fields and GearGroups3.
        Array.Resize(ref channelThreeData, 41);
        
        channelThreeData[3] = this.ModelData.FadeRate_3.Value;
        channelThreeData[7] = this.ModelData.FadeTime_3.Value;
        channelThreeData[8] = this.ModelData.ExtendedFadeTimeBase_3.Value;
        channelThreeData[9] = this.ModelData.ExtendedFadeTimeMultiplier_3.Value;
        channelThreeData[10] = this.ModelData.ShortAddress_3.Value;
        channelThreeData[11] = this.ModelData.OperatingMode_3.Value;
        // Same byte order as channel one: byte 1 of GearGroups3 at position 12, then byte 0 at
        // position 13.
        channelThreeData[12] = System.BitConverter.GetBytes(this.ModelData.GearGroups3.Value)[1];
        channelThreeData[13] = System.BitConverter.GetBytes(this.ModelData.GearGroups3.Value)[0];
        channelThreeData[14] = this.ModelData.Scene0_3.Value;
        channelThreeData[15] = this.ModelData.Scene1_3.Value;
        channelThreeData[16] = this.ModelData.Scene2_3.Value;
        channelThreeData[17] = this.ModelData.Scene3_3.Value;
        channelThreeData[18] = this.ModelData.Scene4_3.Value;
        channelThreeData[19] = this.ModelData.Scene5_3.Value;
        channelThreeData[20] = this.ModelData.Scene6_3.Value;
        channelThreeData[21] = this.ModelData.Scene7_3.Value;
        channelThreeData[22] = this.ModelData.Scene8_3.Value;
        channelThreeData[23] = this.ModelData.Scene9_3.Value;
        channelThreeData[24] = this.ModelData.Scene10_3.Value;
        channelThreeData[25] = this.ModelData.Scene11_3.Value;
        channelThreeData[26] = this.ModelData.Scene12_3.Value;
        channelThreeData[27] = this.ModelData.Scene13_3.Value;
        channelThreeData[28] = this.ModelData.Scene14_3.Value;
        channelThreeData[29] = this.ModelData.Scene15_3.Value;

        //Data for Channel 4
        byte[] channelFourData = new byte[41];
        // Without feature version 3, channelFourData stays 41 zero bytes. It is still handed to the write
        // context, but RunWriteStepFour is only called for version 3.
        if (this.Model.FeatureVersion == 3)
        {
            // For version 3, the zero array is replaced with a new one built exactly like the
            // other channels. Resizing it back to 41 keeps the length the same as the arrays of
            // channels one to three.
            channelFourData = new byte[]
                    {
                        this.ModelData.SystemFailureLevel_4.Value,
                        this.ModelData.PowerOnLevel_MC_4.Value,
                        0x00,
                        0x00,
                        this.ModelData.MinLevel_4.Value,
                        this.ModelData.MaxLevel_4.Value
                    };
            Array.Resize(ref channelFourData, 41);
            
            channelFourData[3] = this.ModelData.FadeRate_4.Value;
            channelFourData[7] = this.ModelData.FadeTime_4.Value;
            channelFourData[8] = this.ModelData.ExtendedFadeTimeBase_4.Value;
            channelFourData[9] = this.ModelData.ExtendedFadeTimeMultiplier_4.Value;
            channelFourData[10] = this.ModelData.ShortAddress_4.Value;
            channelFourData[11] = this.ModelData.OperatingMode_4.Value;
            // Same byte order as the other channels: byte 1 of GearGroups4 at position 12, then
            // byte 0 at position 13.
            channelFourData[12] = System.BitConverter.GetBytes(this.ModelData.GearGroups4.Value)[1];
            channelFourData[13] = System.BitConverter.GetBytes(this.ModelData.GearGroups4.Value)[0];
            channelFourData[14] = this.ModelData.Scene0_4.Value;
            channelFourData[15] = this.ModelData.Scene1_4.Value;
            channelFourData[16] = this.ModelData.Scene2_4.Value;
            channelFourData[17] = this.ModelData.Scene3_4.Value;
            channelFourData[18] = this.ModelData.Scene4_4.Value;
            channelFourData[19] = this.ModelData.Scene5_4.Value;
            channelFourData[20] = this.ModelData.Scene6_4.Value;
            channelFourData[21] = this.ModelData.Scene7_4.Value;
            channelFourData[22] = this.ModelData.Scene8_4.Value;
            channelFourData[23] = this.ModelData.Scene9_4.Value;
            channelFourData[24] = this.ModelData.Scene10_4.Value;
            channelFourData[25] = this.ModelData.Scene11_4.Value;
            channelFourData[26] = this.ModelData.Scene12_4.Value;
            channelFourData[27] = this.ModelData.Scene13_4.Value;
            channelFourData[28] = this.ModelData.Scene14_4.Value;
            channelFourData[29] = this.ModelData.Scene15_4.Value;
        }

        // The arrays are stored on the context before any of its step methods is called, so each
        // step sees the completed data for every channel.
        writeContext.channelOneData = channelOneData;
        writeContext.channelTwoData = channelTwoData;
        writeContext.channelThreeData = channelThreeData;
        writeContext.channelFourData = channelFourData;

        // The write steps run in channel order. Each is paired with the same item name that
        // GetFeatureData uses as that channel's key.
        this.ExecuteReadWriteFunction(writeContext.RunWriteStepOne, FeatureSet.Dali102MC.ChannelOneSettings_MC);
        this.ExecuteReadWriteFunction(writeContext.RunWriteStepTwo, FeatureSet.Dali102MC.ChannelTwoSettings_MC);
        this.ExecuteReadWriteFunction(writeContext.RunWriteStepThree, FeatureSet.Dali102MC.ChannelThreeSettings_MC);
        
        // The fourth channel exists only on feature version 3. This test must stay in step with
        // the ones in GetFeatureData, ReadConfiguration and the channelFourData build above.
        if (this.Model.FeatureVersion == 3)
            this.ExecuteReadWriteFunction(writeContext.RunWriteStepFour, FeatureSet.Dali102MC.ChannelFourSettings_MC);

        #endregion
    }
}
