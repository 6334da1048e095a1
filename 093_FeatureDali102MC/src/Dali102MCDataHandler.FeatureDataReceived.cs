/*
 * Copies up to four channels of lighting-gear settings from script data tables into the shared
 * TempModelData model once a feature's data has arrived. HandleFeatureDataReceived matches the
 * incoming feature name to one channel. For each setting it then checks TempModelData flags to
 * decide whether to overwrite that setting, fetches the channel's table with Script.GetData, and
 * converts column 1 of a fixed row into the model value. All four channel blocks use the same row
 * layout, so a given row index means the same setting in every channel. The gear-group setting is
 * built from two rows into a 16-bit value; every other setting is a single byte.
 */
using System;
using FeatureGenerics.DataHandler;
using System.Data;
using CommLayer;
using NetworkLayout;
using Utility;

internal partial class Dali102MCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Takes the name of a feature whose data has arrived, returns nothing, and reports its result
    /// only by writing TempModelData properties. The four channel blocks are separate if statements
    /// rather than else-if, and each tests the name against its own constant. A name that matches
    /// none of them leaves the model untouched. A missing row, an out-of-range value or a wrong
    /// cell type throws out of this method. Settings written before the throw keep their new
    /// values, so a channel can end up partly refreshed.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Channel one is selected by Values_1, the same name it later passes to GetData. Channels
        // two to four are instead selected by a ChannelXSettings_MC name but still read their data
        // from a Values_N table.
        if (featureName == FeatureSet.Dali102MC.Values_1)
        {
            // Placeholder only: each block whose gate passes replaces it with a fresh GetData
            // result. If every gate in the channel is false, this empty table is never read.
            DataTable dali_data = new DataTable();
            // Every setting uses this gate. When IsReadingDuringPartialWrite is false, the whole
            // channel is refreshed whatever the other flags say. When it is true, a setting is
            // refreshed only if both its own per-channel flag and IsPartialWrite are set. Example:
            // with IsReadingDuringPartialWrite and IsPartialWrite both true and only
            // IsPowerOnLevel_MC_1 set, only PowerOnLevel changes. With IsReadingDuringPartialWrite
            // true and IsPartialWrite false, nothing in the channel changes.
            if ((TempModelData.IsPowerOnLevel_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite) 
            {  
                // The table is fetched again inside each block rather than once per channel. Each
                // block therefore stands on its own and does not depend on an earlier gate having
                // passed, at the price of one GetData call per refreshed setting.
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 1, column 1 holds the power-on level. Convert.ToByte accepts any
                // IConvertible cell, including numeric types and numeric strings. It throws
                // OverflowException for values outside 0 to 255 (300, for example) and
                // InvalidCastException for a DBNull cell.
                TempModelData.PowerOnLevel.Value = Convert.ToByte(dali_data.Rows[1].ItemArray[1]);
            }
            
            // The row order does not follow the order of these blocks. The row index, not the
            // block's position, is what ties a cell to a setting.
            if ((TempModelData.IsSystemFailureLevel_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 0 holds the system failure level, the first row of the table.
                TempModelData.SystemFailureLevel.Value = Convert.ToByte(dali_data.Rows[0].ItemArray[1]);
            }
            if ((TempModelData.IsMinLevel_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 4 holds the minimum level.
                TempModelData.MinLevel.Value = Convert.ToByte(dali_data.Rows[4].ItemArray[1]);
            }
            if ((TempModelData.IsMaxLevel_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 5 holds the maximum level. It is copied as read, independently of the
                // minimum taken from row 4.
                TempModelData.MaxLevel.Value = Convert.ToByte(dali_data.Rows[5].ItemArray[1]);
            }
            if ((TempModelData.IsFadeRate_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 3 holds the fade rate, which sits between the Scene10 row (2) and the
                // minimum level (4).
                TempModelData.FadeRate.Value = Convert.ToByte(dali_data.Rows[3].ItemArray[1]);
            }
            if ((TempModelData.IsFadeTime_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 7 holds the fade time. Row 6, between the maximum level and the fade time,
                // is read by no block in this method.
                TempModelData.FadeTime.Value = Convert.ToByte(dali_data.Rows[7].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeBase_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 8 holds the extended fade time base. It is stored as its own byte; this
                // method does not combine it with the multiplier.
                TempModelData.ExtendedFadeTimeBase.Value = Convert.ToByte(dali_data.Rows[8].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeMultiplier_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 9 holds the extended fade time multiplier, the row right after the base.
                TempModelData.ExtendedFadeTimeMultiplier.Value = Convert.ToByte(dali_data.Rows[9].ItemArray[1]);
            }
            if ((TempModelData.IsOperatingMode_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 11 holds the operating mode. It is read before the short address even though
                // that comes from the lower row 10.
                TempModelData.OperatingMode.Value = Convert.ToByte(dali_data.Rows[11].ItemArray[1]);
            }
            if ((TempModelData.IsShortAddress_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 10 holds the short address, copied as a raw byte with no range check of its
                // own beyond Convert.ToByte's 0 to 255.
                TempModelData.ShortAddress.Value = Convert.ToByte(dali_data.Rows[10].ItemArray[1]);
            }
            // The gear-group bit set is the only setting that spans two rows and the only one
            // stored as a ushort rather than a byte.
            if ((TempModelData.IsGearGroups_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                // Both initial values are overwritten before use; groups ends up holding the
                // decoded 16-bit value.
                ushort groups = 0;
                byte[] group_bytes = new byte[] { };
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // The array has four bytes, but ToUInt16 reads only bytes 0 and 1. Bytes 2 and 3
                // stay zero and are ignored.
                group_bytes = new byte[4];
                // Row 12 goes into byte 1 and row 13 into byte 0. The (byte) cast is an unboxing
                // conversion, so the cell must hold exactly a boxed byte. An int, string or DBNull
                // cell throws InvalidCastException here, unlike the Convert.ToByte calls used for
                // every other setting.
                group_bytes[1] = (byte)dali_data.Rows[12][1];
                group_bytes[0] = (byte)dali_data.Rows[13][1];
                // BitConverter follows the machine's byte order. On a little-endian machine
                // (BitConverter.IsLittleEndian true), byte 0 is the low byte, so row 13 supplies
                // bits 0 to 7 and row 12 supplies bits 8 to 15. Example: row 12 = 0x01 and row 13
                // = 0x80 give 0x0180, which is 384, with bits 7 and 8 set.
                groups = BitConverter.ToUInt16(group_bytes, 0);
                TempModelData.GearGroups.Value = groups;
            }
            // Scenes 0 to 9 occupy rows 14 to 23, one row per scene, so Scene n is read from row
            // 14 + n while n is at most 9.
            if ((TempModelData.IsScene0_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite) 
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 14 holds Scene0, the first of the consecutive scene rows.
                TempModelData.Scene0.Value = Convert.ToByte(dali_data.Rows[14].ItemArray[1]);
            }
            if ((TempModelData.IsScene1_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModelData.Scene1.Value = Convert.ToByte(dali_data.Rows[15].ItemArray[1]);
            }
            if ((TempModelData.IsScene2_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 16 holds Scene2, following the 14 + n pattern.
                TempModelData.Scene2.Value = Convert.ToByte(dali_data.Rows[16].ItemArray[1]);
            }
            if ((TempModelData.IsScene3_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModelData.Scene3.Value = Convert.ToByte(dali_data.Rows[17].ItemArray[1]);
            }
            if ((TempModelData.IsScene4_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 18 holds Scene4.
                TempModelData.Scene4.Value = Convert.ToByte(dali_data.Rows[18].ItemArray[1]);
            }
            if ((TempModelData.IsScene5_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModelData.Scene5.Value = Convert.ToByte(dali_data.Rows[19].ItemArray[1]);
            }
            if ((TempModelData.IsScene6_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 20 holds Scene6.
                TempModelData.Scene6.Value = Convert.ToByte(dali_data.Rows[20].ItemArray[1]);
            }
            if ((TempModelData.IsScene7_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModelData.Scene7.Value = Convert.ToByte(dali_data.Rows[21].ItemArray[1]);
            }
            if ((TempModelData.IsScene8_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 22 holds Scene8.
                TempModelData.Scene8.Value = Convert.ToByte(dali_data.Rows[22].ItemArray[1]);
            }
            if ((TempModelData.IsScene9_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 23 holds Scene9, the last scene that fits the 14 + n pattern.
                TempModelData.Scene9.Value = Convert.ToByte(dali_data.Rows[23].ItemArray[1]);
            }
            if ((TempModelData.IsScene10_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Scene10 is read from row 2, near the top of the table, not from row 24 as the 14
                // + n pattern would suggest. Row 24 holds Scene11, so scenes 11 to 15 sit at row
                // 13 + n.
                TempModelData.Scene10.Value = Convert.ToByte(dali_data.Rows[2].ItemArray[1]);
            }
            if ((TempModelData.IsScene11_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 24 holds Scene11 (13 + 11).
                TempModelData.Scene11.Value = Convert.ToByte(dali_data.Rows[24].ItemArray[1]);
            }
            if ((TempModelData.IsScene12_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModelData.Scene12.Value = Convert.ToByte(dali_data.Rows[25].ItemArray[1]);
            }
            if ((TempModelData.IsScene13_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 26 holds Scene13 (13 + 13).
                TempModelData.Scene13.Value = Convert.ToByte(dali_data.Rows[26].ItemArray[1]);
            }
            if ((TempModelData.IsScene14_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModelData.Scene14.Value = Convert.ToByte(dali_data.Rows[27].ItemArray[1]);
            }
            if ((TempModelData.IsScene15_MC_1 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 28 holds Scene15 and is the highest row read. A full refresh therefore needs
                // a table of at least 29 rows with at least two columns, and a shorter table
                // throws as soon as a gate passes for a missing row.
                TempModelData.Scene15.Value = Convert.ToByte(dali_data.Rows[28].ItemArray[1]);
            }
        }
        // Channel two reads the Values_2 table with the same row layout as channel one and writes
        // the _2 and _MC_2 properties. Its gates test the _MC_2 flags, combined with the same
        // IsPartialWrite and IsReadingDuringPartialWrite flags that every channel shares.
        if (featureName == FeatureSet.Dali102MC.ChannelTwoSettings_MC)
        {
            // This table is local to the block, so each channel starts from its own placeholder
            // and never sees another channel's table.
            DataTable dali_data = new DataTable();
            // Partial-write selection is per channel. Setting IsPowerOnLevel_MC_1 alone does not
            // refresh this channel's power-on level; IsPowerOnLevel_MC_2 must be set.
            if ((TempModelData.IsPowerOnLevel_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite) 
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // The target is PowerOnLevel_MC_2, which keeps the _MC_ infix, unlike the other
                // channel-two targets such as SystemFailureLevel_2.
                TempModelData.PowerOnLevel_MC_2.Value = Convert.ToByte(dali_data.Rows[1].ItemArray[1]);
            }
            
            if ((TempModelData.IsSystemFailureLevel_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Row 0 again holds the system failure level, as in channel one.
                TempModelData.SystemFailureLevel_2.Value = Convert.ToByte(dali_data.Rows[0].ItemArray[1]);
            }
            if ((TempModelData.IsMinLevel_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.MinLevel_2.Value = Convert.ToByte(dali_data.Rows[4].ItemArray[1]);
            }
            if ((TempModelData.IsMaxLevel_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Row 5 holds the maximum level, matching channel one's layout.
                TempModelData.MaxLevel_2.Value = Convert.ToByte(dali_data.Rows[5].ItemArray[1]);
            }
            if ((TempModelData.IsFadeRate_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.FadeRate_2.Value = Convert.ToByte(dali_data.Rows[3].ItemArray[1]);
            }
            if ((TempModelData.IsFadeTime_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.FadeTime_2.Value = Convert.ToByte(dali_data.Rows[7].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeBase_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Row 8 holds the extended fade time base for channel two.
                TempModelData.ExtendedFadeTimeBase_2.Value = Convert.ToByte(dali_data.Rows[8].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeMultiplier_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.ExtendedFadeTimeMultiplier_2.Value = Convert.ToByte(dali_data.Rows[9].ItemArray[1]);
            }
            if ((TempModelData.IsOperatingMode_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.OperatingMode_2.Value = Convert.ToByte(dali_data.Rows[11].ItemArray[1]);
            }
            if ((TempModelData.IsShortAddress_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Row 10 holds the short address. Each channel table carries its own address byte.
                TempModelData.ShortAddress_2.Value = Convert.ToByte(dali_data.Rows[10].ItemArray[1]);
            }
            // The gear groups are decoded exactly as for channel one and stored in GearGroups2.
            // Whenever IsReadingDuringPartialWrite is false this block runs, so rows 12 and 13 of
            // Values_2 must hold boxed bytes.
            if ((TempModelData.IsGearGroups_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                ushort groups = 0;
                byte[] group_bytes = new byte[] { };
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                group_bytes = new byte[4];
                // Row 12 again becomes the high byte on a little-endian machine; a non-byte cell
                // throws InvalidCastException at this cast.
                group_bytes[1] = (byte)dali_data.Rows[12][1];
                group_bytes[0] = (byte)dali_data.Rows[13][1];
                // Same decoding as above: row 12 = 0x00 and row 13 = 0x05 give 5, with bits 0 and
                // 2 set.
                groups = BitConverter.ToUInt16(group_bytes, 0);
                TempModelData.GearGroups2.Value = groups;
            }
            if ((TempModelData.IsScene0_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite) 
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Row 14 holds Scene0_2; the scene rows follow the same 14 + n and 13 + n split as
                // channel one.
                TempModelData.Scene0_2.Value = Convert.ToByte(dali_data.Rows[14].ItemArray[1]);
            }
            if ((TempModelData.IsScene1_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene1_2.Value = Convert.ToByte(dali_data.Rows[15].ItemArray[1]);
            }
            if ((TempModelData.IsScene2_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene2_2.Value = Convert.ToByte(dali_data.Rows[16].ItemArray[1]);
            }
            if ((TempModelData.IsScene3_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene3_2.Value = Convert.ToByte(dali_data.Rows[17].ItemArray[1]);
            }
            if ((TempModelData.IsScene4_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene4_2.Value = Convert.ToByte(dali_data.Rows[18].ItemArray[1]);
            }
            if ((TempModelData.IsScene5_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene5_2.Value = Convert.ToByte(dali_data.Rows[19].ItemArray[1]);
            }
            if ((TempModelData.IsScene6_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene6_2.Value = Convert.ToByte(dali_data.Rows[20].ItemArray[1]);
            }
            if ((TempModelData.IsScene7_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene7_2.Value = Convert.ToByte(dali_data.Rows[21].ItemArray[1]);
            }
            if ((TempModelData.IsScene8_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene8_2.Value = Convert.ToByte(dali_data.Rows[22].ItemArray[1]);
            }
            if ((TempModelData.IsScene9_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene9_2.Value = Convert.ToByte(dali_data.Rows[23].ItemArray[1]);
            }
            if ((TempModelData.IsScene10_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Scene10_2 comes from row 2, the same out-of-sequence position used for Scene10
                // in channel one.
                TempModelData.Scene10_2.Value = Convert.ToByte(dali_data.Rows[2].ItemArray[1]);
            }
            if ((TempModelData.IsScene11_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene11_2.Value = Convert.ToByte(dali_data.Rows[24].ItemArray[1]);
            }
            if ((TempModelData.IsScene12_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene12_2.Value = Convert.ToByte(dali_data.Rows[25].ItemArray[1]);
            }
            if ((TempModelData.IsScene13_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene13_2.Value = Convert.ToByte(dali_data.Rows[26].ItemArray[1]);
            }
            if ((TempModelData.IsScene14_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModelData.Scene14_2.Value = Convert.ToByte(dali_data.Rows[27].ItemArray[1]);
            }
            if ((TempModelData.IsScene15_MC_2 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Row 28 holds Scene15_2, the last read for channel two. If a later channel's name
                // also matched, its block would run after this one.
                TempModelData.Scene15_2.Value = Convert.ToByte(dali_data.Rows[28].ItemArray[1]);
            }
        }
        // Channel three mirrors channel two. It reads Values_3, tests the _MC_3 flags and writes
        // the _3 properties, and the row layout is unchanged.
        if (featureName == FeatureSet.Dali102MC.ChannelThreeSettings_MC)
        {
            DataTable dali_data = new DataTable();
            // The flags consulted here are the _MC_3 variants. The shared IsPartialWrite and
            // IsReadingDuringPartialWrite flags have the same effect as in the other channels.
            if ((TempModelData.IsPowerOnLevel_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Row 1 holds the power-on level, written to PowerOnLevel_MC_3.
                TempModelData.PowerOnLevel_MC_3.Value = Convert.ToByte(dali_data.Rows[1].ItemArray[1]);
            }

            if ((TempModelData.IsSystemFailureLevel_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.SystemFailureLevel_3.Value = Convert.ToByte(dali_data.Rows[0].ItemArray[1]);
            }
            if ((TempModelData.IsMinLevel_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Row 4 holds the minimum level for channel three.
                TempModelData.MinLevel_3.Value = Convert.ToByte(dali_data.Rows[4].ItemArray[1]);
            }
            if ((TempModelData.IsMaxLevel_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.MaxLevel_3.Value = Convert.ToByte(dali_data.Rows[5].ItemArray[1]);
            }
            if ((TempModelData.IsFadeRate_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.FadeRate_3.Value = Convert.ToByte(dali_data.Rows[3].ItemArray[1]);
            }
            if ((TempModelData.IsFadeTime_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Row 7 holds the fade time. Row 6 is skipped here as in every channel.
                TempModelData.FadeTime_3.Value = Convert.ToByte(dali_data.Rows[7].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeBase_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.ExtendedFadeTimeBase_3.Value = Convert.ToByte(dali_data.Rows[8].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeMultiplier_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.ExtendedFadeTimeMultiplier_3.Value = Convert.ToByte(dali_data.Rows[9].ItemArray[1]);
            }
            if ((TempModelData.IsOperatingMode_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Row 11 holds the operating mode for channel three.
                TempModelData.OperatingMode_3.Value = Convert.ToByte(dali_data.Rows[11].ItemArray[1]);
            }
            if ((TempModelData.IsShortAddress_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.ShortAddress_3.Value = Convert.ToByte(dali_data.Rows[10].ItemArray[1]);
            }
            // The two-row gear-group decoding is repeated for this channel and stored in
            // GearGroups3.
            if ((TempModelData.IsGearGroups_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                ushort groups = 0;
                byte[] group_bytes = new byte[] { };
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                group_bytes = new byte[4];
                // Unboxing cast: the Values_3 cell in row 12 must be a byte, not another numeric
                // type.
                group_bytes[1] = (byte)dali_data.Rows[12][1];
                group_bytes[0] = (byte)dali_data.Rows[13][1];
                // The low byte comes from row 13 and the high byte from row 12 on a little-endian
                // machine, giving a value from 0 to 65535.
                groups = BitConverter.ToUInt16(group_bytes, 0);
                TempModelData.GearGroups3.Value = groups;
            }
            if ((TempModelData.IsScene0_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Row 14 holds Scene0_3.
                TempModelData.Scene0_3.Value = Convert.ToByte(dali_data.Rows[14].ItemArray[1]);
            }
            if ((TempModelData.IsScene1_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene1_3.Value = Convert.ToByte(dali_data.Rows[15].ItemArray[1]);
            }
            if ((TempModelData.IsScene2_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene2_3.Value = Convert.ToByte(dali_data.Rows[16].ItemArray[1]);
            }
            if ((TempModelData.IsScene3_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene3_3.Value = Convert.ToByte(dali_data.Rows[17].ItemArray[1]);
            }
            if ((TempModelData.IsScene4_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene4_3.Value = Convert.ToByte(dali_data.Rows[18].ItemArray[1]);
            }
            if ((TempModelData.IsScene5_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene5_3.Value = Convert.ToByte(dali_data.Rows[19].ItemArray[1]);
            }
            if ((TempModelData.IsScene6_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene6_3.Value = Convert.ToByte(dali_data.Rows[20].ItemArray[1]);
            }
            if ((TempModelData.IsScene7_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene7_3.Value = Convert.ToByte(dali_data.Rows[21].ItemArray[1]);
            }
            if ((TempModelData.IsScene8_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene8_3.Value = Convert.ToByte(dali_data.Rows[22].ItemArray[1]);
            }
            if ((TempModelData.IsScene9_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene9_3.Value = Convert.ToByte(dali_data.Rows[23].ItemArray[1]);
            }
            if ((TempModelData.IsScene10_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Scene10_3 is taken from row 2, consistent with the other channels.
                TempModelData.Scene10_3.Value = Convert.ToByte(dali_data.Rows[2].ItemArray[1]);
            }
            if ((TempModelData.IsScene11_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Row 24 holds Scene11_3 (13 + 11).
                TempModelData.Scene11_3.Value = Convert.ToByte(dali_data.Rows[24].ItemArray[1]);
            }
            if ((TempModelData.IsScene12_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene12_3.Value = Convert.ToByte(dali_data.Rows[25].ItemArray[1]);
            }
            if ((TempModelData.IsScene13_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene13_3.Value = Convert.ToByte(dali_data.Rows[26].ItemArray[1]);
            }
            if ((TempModelData.IsScene14_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                TempModelData.Scene14_3.Value = Convert.ToByte(dali_data.Rows[27].ItemArray[1]);
            }
            if ((TempModelData.IsScene15_MC_3 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_3);
                // Row 28 holds Scene15_3, the last read for channel three.
                TempModelData.Scene15_3.Value = Convert.ToByte(dali_data.Rows[28].ItemArray[1]);
            }
        }
        // Channel four repeats the layout with Values_4, the _MC_4 flags and the _4 targets. With
        // IsReadingDuringPartialWrite false, this block performs one GetData call for each of its
        // 28 settings.
        if(featureName == FeatureSet.Dali102MC.ChannelFourSettings_MC)
        {
            DataTable dali_data = new DataTable();
            // Refreshed when channel four's own power-on flag is set during a partial write, or on
            // any read outside a partial write.
            if ((TempModelData.IsPowerOnLevel_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite) 
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 1 holds the power-on level, written to PowerOnLevel_MC_4.
                TempModelData.PowerOnLevel_MC_4.Value = Convert.ToByte(dali_data.Rows[1].ItemArray[1]);
            }
            
            if ((TempModelData.IsSystemFailureLevel_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 0 holds the system failure level for channel four.
                TempModelData.SystemFailureLevel_4.Value = Convert.ToByte(dali_data.Rows[0].ItemArray[1]);
            }
            if ((TempModelData.IsMinLevel_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.MinLevel_4.Value = Convert.ToByte(dali_data.Rows[4].ItemArray[1]);
            }
            if ((TempModelData.IsMaxLevel_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.MaxLevel_4.Value = Convert.ToByte(dali_data.Rows[5].ItemArray[1]);
            }
            if ((TempModelData.IsFadeRate_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 3 holds the fade rate for channel four.
                TempModelData.FadeRate_4.Value = Convert.ToByte(dali_data.Rows[3].ItemArray[1]);
            }
            if ((TempModelData.IsFadeTime_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.FadeTime_4.Value = Convert.ToByte(dali_data.Rows[7].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeBase_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.ExtendedFadeTimeBase_4.Value = Convert.ToByte(dali_data.Rows[8].ItemArray[1]);
            }
            if ((TempModelData.IsExtendedFadeTimeMultiplier_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 9 holds the extended fade time multiplier for channel four.
                TempModelData.ExtendedFadeTimeMultiplier_4.Value = Convert.ToByte(dali_data.Rows[9].ItemArray[1]);
            }
            if ((TempModelData.IsOperatingMode_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.OperatingMode_4.Value = Convert.ToByte(dali_data.Rows[11].ItemArray[1]);
            }
            if ((TempModelData.IsShortAddress_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 10 holds the short address for channel four.
                TempModelData.ShortAddress_4.Value = Convert.ToByte(dali_data.Rows[10].ItemArray[1]);
            }
            // The gear groups for channel four are stored in GearGroups4 using the same two-row
            // decoding.
            if ((TempModelData.IsGearGroups_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                ushort groups = 0;
                byte[] group_bytes = new byte[] { };
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                group_bytes = new byte[4];
                // Row 12 must hold a boxed byte for this unboxing cast to succeed.
                group_bytes[1] = (byte)dali_data.Rows[12][1];
                group_bytes[0] = (byte)dali_data.Rows[13][1];
                // Example: row 12 = 0xFF and row 13 = 0xFF give 65535, with all sixteen group bits
                // set.
                groups = BitConverter.ToUInt16(group_bytes, 0);
                TempModelData.GearGroups4.Value = groups;
            }
            if ((TempModelData.IsScene0_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 14 holds Scene0_4, the start of the consecutive scene rows.
                TempModelData.Scene0_4.Value = Convert.ToByte(dali_data.Rows[14].ItemArray[1]);
            }
            if ((TempModelData.IsScene1_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene1_4.Value = Convert.ToByte(dali_data.Rows[15].ItemArray[1]);
            }
            if ((TempModelData.IsScene2_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene2_4.Value = Convert.ToByte(dali_data.Rows[16].ItemArray[1]);
            }
            if ((TempModelData.IsScene3_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene3_4.Value = Convert.ToByte(dali_data.Rows[17].ItemArray[1]);
            }
            if ((TempModelData.IsScene4_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene4_4.Value = Convert.ToByte(dali_data.Rows[18].ItemArray[1]);
            }
            if ((TempModelData.IsScene5_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 19 holds Scene5_4 (14 + 5).
                TempModelData.Scene5_4.Value = Convert.ToByte(dali_data.Rows[19].ItemArray[1]);
            }
            if ((TempModelData.IsScene6_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene6_4.Value = Convert.ToByte(dali_data.Rows[20].ItemArray[1]);
            }
            if ((TempModelData.IsScene7_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene7_4.Value = Convert.ToByte(dali_data.Rows[21].ItemArray[1]);
            }
            if ((TempModelData.IsScene8_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene8_4.Value = Convert.ToByte(dali_data.Rows[22].ItemArray[1]);
            }
            if ((TempModelData.IsScene9_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene9_4.Value = Convert.ToByte(dali_data.Rows[23].ItemArray[1]);
            }
            if ((TempModelData.IsScene10_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Scene10_4 is taken from row 2, as in every channel.
                TempModelData.Scene10_4.Value = Convert.ToByte(dali_data.Rows[2].ItemArray[1]);
            }
            if ((TempModelData.IsScene11_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene11_4.Value = Convert.ToByte(dali_data.Rows[24].ItemArray[1]);
            }
            if ((TempModelData.IsScene12_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene12_4.Value = Convert.ToByte(dali_data.Rows[25].ItemArray[1]);
            }
            if ((TempModelData.IsScene13_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                TempModelData.Scene13_4.Value = Convert.ToByte(dali_data.Rows[26].ItemArray[1]);
            }
            if ((TempModelData.IsScene14_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 27 holds Scene14_4 (13 + 14).
                TempModelData.Scene14_4.Value = Convert.ToByte(dali_data.Rows[27].ItemArray[1]);
            }
            if ((TempModelData.IsScene15_MC_4 && TempModelData.IsPartialWrite) || !TempModelData.IsReadingDuringPartialWrite)
            {
                dali_data = this.Script.GetData(FeatureSet.Dali102MC.Values_4);
                // Row 28 holds Scene15_4, the last cell read by the method; Values_4 needs at
                // least 29 rows for a full refresh.
                TempModelData.Scene15_4.Value = Convert.ToByte(dali_data.Rows[28].ItemArray[1]);
            }
        }
    }
}
