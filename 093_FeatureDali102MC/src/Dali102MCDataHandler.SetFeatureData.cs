/*
 * Builds the view model for the multi-channel feature from loaded FeatureData. It clones the
 * handler's ModelData and presets a partial-write flag plus one Is… flag for each of 27 settings
 * on four channels. When configuration loading is allowed, it then copies stored cells from one
 * table per channel into the clone. For each setting, a present non-null cell overwrites the
 * matching view-model value, and an absent column resets that setting's flag. Events on the clone
 * are suspended around the copy, Validate runs afterwards, and the clone is what the caller
 * receives.
 */
using FeatureDali102MC;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using Utility;

internal partial class Dali102MCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region IFileDataHandler Members

    /// <summary>
    /// Produces the feature's view model from the loaded FeatureData. Every path that does not
    /// throw returns the clone built on the first line, after Validate has run on it. When
    /// allowLoadingConfiguration is false, data is never indexed, so the result carries only the
    /// cloned values and the preset flags. When it is true, data.ItemData must hold the channel
    /// tables looked up below. Each table must also have a row at index ConfigValues.oi(1) wherever
    /// a looked-up column exists, or the Rows indexer throws.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Every write below goes to this object, which is obtained from ModelData.Clone() and cast
        // to Dali102MCViewModelData. If Clone returns another type, the cast throws
        // InvalidCastException before any flag is set. The same reference is validated and
        // returned at the end.
        Dali102MCViewModelData featureVm = (Dali102MCViewModelData)ModelData.Clone();

        // IsPartialWrite is set from the same expression that later resets a setting's flag when
        // its column is missing. It therefore starts with the value that every reset flag
        // receives, whichever value that is.
        featureVm.IsPartialWrite = ConfigValues.oi(0) != 0;
        // From here to the end of the prologue, all 108 per-setting flags start from
        // ConfigValues.oi(1) != 0. That is 27 settings for each of four channels: eleven level,
        // fade, address, mode and group settings, plus Scene0 to Scene15. The load step only ever
        // changes a flag to ConfigValues.oi(0) != 0. These assignments therefore decide every flag
        // whose column is found, whose cell is DBNull, or whose loading is skipped.
        featureVm.IsPowerOnLevel_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsSystemFailureLevel_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsMinLevel_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsMaxLevel_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeRate_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeTime_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeBase_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeMultiplier_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsShortAddress_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsOperatingMode_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsGearGroups_MC_1 = ConfigValues.oi(1) != 0;
        // Channel one's sixteen scene flags get the same preset. The load step pairs each of them
        // with the Scene0 to Scene15 properties of featureVm that carry no channel suffix.
        featureVm.IsScene0_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene1_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene2_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene3_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene4_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene5_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene6_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene7_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene8_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene9_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene10_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene11_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene12_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene13_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene14_MC_1 = ConfigValues.oi(1) != 0;
        featureVm.IsScene15_MC_1 = ConfigValues.oi(1) != 0;
        // Channel two's 27 flags mirror channel one's in the same order. Their values are later
        // paired with view-model properties suffixed _MC_2, _2 or 2, depending on the setting.
        featureVm.IsPowerOnLevel_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsSystemFailureLevel_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsMinLevel_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsMaxLevel_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeRate_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeTime_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeBase_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeMultiplier_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsShortAddress_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsOperatingMode_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsGearGroups_MC_2 = ConfigValues.oi(1) != 0;
        // The scene flags of channel two are preset here; each is changed later only if its own
        // Scene column is absent from the channel-two table.
        featureVm.IsScene0_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene1_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene2_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene3_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene4_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene5_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene6_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene7_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene8_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene9_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene10_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene11_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene12_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene13_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene14_MC_2 = ConfigValues.oi(1) != 0;
        featureVm.IsScene15_MC_2 = ConfigValues.oi(1) != 0;
        // Channel three's flags are preset the same way. The load step for this channel uses the
        // version-dependent column key for every setting, MinLevel included.
        featureVm.IsPowerOnLevel_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsSystemFailureLevel_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsMinLevel_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsMaxLevel_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeRate_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeTime_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeBase_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeMultiplier_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsShortAddress_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsOperatingMode_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsGearGroups_MC_3 = ConfigValues.oi(1) != 0;
        // Channel three's scene flags; like all flags in this prologue, they are written before
        // SuspendEvents is called, so any notifications these setters raise are not held back.
        featureVm.IsScene0_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene1_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene2_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene3_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene4_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene5_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene6_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene7_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene8_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene9_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene10_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene11_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene12_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene13_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene14_MC_3 = ConfigValues.oi(1) != 0;
        featureVm.IsScene15_MC_3 = ConfigValues.oi(1) != 0;
        // Channel four's flags are preset here unconditionally, although its table is read only
        // when Model's FeatureVersion matches ConfigValues.oi(3). When that check fails, or
        // loading is not allowed, all 27 of them keep this preset value.
        featureVm.IsPowerOnLevel_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsSystemFailureLevel_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsMinLevel_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsMaxLevel_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeRate_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsFadeTime_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeBase_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsExtendedFadeTimeMultiplier_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsShortAddress_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsOperatingMode_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsGearGroups_MC_4 = ConfigValues.oi(1) != 0;
        // Channel four's scene flags end the prologue; together with the lines above, every Is…
        // flag that the load step can reset has been given its starting value first.
        featureVm.IsScene0_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene1_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene2_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene3_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene4_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene5_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene6_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene7_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene8_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene9_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene10_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene11_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene12_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene13_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene14_MC_4 = ConfigValues.oi(1) != 0;
        featureVm.IsScene15_MC_4 = ConfigValues.oi(1) != 0;

        // The channel tables are read only when the caller allows configuration loading. Otherwise
        // control goes straight to Validate with the preset flags and the cloned values, and data
        // is not touched.
        if (allowLoadingConfiguration)
        {
            // Change events on the clone are held back while many Value and flag properties are
            // written, and released by ResumeEvents after the last channel. If any lookup or cast
            // below throws, ResumeEvents is not reached and the exception leaves the method, so
            // the suspended clone is never returned.
            featureVm.SuspendEvents();

            // Channel one's values come from the ItemData entry keyed by ChannelOneSettings_MC.
            // The same itemData variable is reassigned for each later channel, so every block
            // reads the table of the channel whose assignment last preceded it.
            FeatureItemData itemData = data.ItemData[FeatureSet.Dali102MC.ChannelOneSettings_MC];
            // Each setting follows a three-way rule. If the column is present and the cell is not
            // DBNull, the cell is unboxed into featureVm.PowerOnLevel.Value and
            // IsPowerOnLevel_MC_1 keeps its preset. If the column is present but the cell is
            // DBNull, nothing changes. If the column is absent, IsPowerOnLevel_MC_1 becomes
            // ConfigValues.oi(0) != 0 and the cloned PowerOnLevel value stays.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.PowerOnLevel_MC_1))
            {
                // Only the row at index ConfigValues.oi(1) is read, and any other rows are
                // ignored. The (byte) cast is an unboxing conversion, so the cell must hold a
                // boxed byte. A byte 254 gives Value 254, while an int 254 in the same cell throws
                // InvalidCastException.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.PowerOnLevel_MC_1] != DBNull.Value)
                    featureVm.PowerOnLevel.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.PowerOnLevel_MC_1];
            }
            else
                featureVm.IsPowerOnLevel_MC_1 = ConfigValues.oi(0) != 0;
            // SystemFailureLevel_MC_1 feeds the unsuffixed featureVm.SystemFailureLevel. Contains,
            // the DBNull check and the read all name the same column; keep them in step when
            // renaming, or the presence check and the read would refer to different columns.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.SystemFailureLevel_MC_1))
            {
                // A DBNull cell is skipped entirely. An empty stored value therefore neither
                // overwrites SystemFailureLevel nor resets IsSystemFailureLevel_MC_1; only a
                // missing column changes the flag.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.SystemFailureLevel_MC_1] != DBNull.Value)
                    featureVm.SystemFailureLevel.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.SystemFailureLevel_MC_1];
            }
            else
                featureVm.IsSystemFailureLevel_MC_1 = ConfigValues.oi(0) != 0;
            // Loads MinLevel for channel one: a boxed byte 1 in MinLevel_MC_1 sets MinLevel.Value
            // to 1. Each cell is read on its own, and nothing in this method compares the result
            // with MaxLevel.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.MinLevel_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.MinLevel_MC_1] != DBNull.Value)
                    featureVm.MinLevel.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.MinLevel_MC_1];
            }
            else
                featureVm.IsMinLevel_MC_1 = ConfigValues.oi(0) != 0;
            // MaxLevel is copied straight from MaxLevel_MC_1, with no comparison against the
            // MinLevel just read. If the column is absent, IsMaxLevel_MC_1 is reset and MaxLevel
            // keeps the value it had in the clone.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.MaxLevel_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.MaxLevel_MC_1] != DBNull.Value)
                    featureVm.MaxLevel.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.MaxLevel_MC_1];
            }
            else
                featureVm.IsMaxLevel_MC_1 = ConfigValues.oi(0) != 0;
            // Copies FadeRate_MC_1 into FadeRate.Value as an unboxed byte. A table lacking this
            // column signals it only through IsFadeRate_MC_1, not by failing, so the remaining
            // settings still load.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.FadeRate_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.FadeRate_MC_1] != DBNull.Value)
                    featureVm.FadeRate.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.FadeRate_MC_1];
            }
            else
                featureVm.IsFadeRate_MC_1 = ConfigValues.oi(0) != 0;
            // FadeTime reads FadeTime_MC_1 under the same rule. Because the blocks are
            // independent, a missing FadeTime column does not stop FadeRate or the extended fade
            // settings from loading.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.FadeTime_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.FadeTime_MC_1] != DBNull.Value)
                    featureVm.FadeTime.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.FadeTime_MC_1];
            }
            else
                featureVm.IsFadeTime_MC_1 = ConfigValues.oi(0) != 0;
            // ExtendedFadeTimeBase_MC_1 fills ExtendedFadeTimeBase. It and the multiplier below
            // are stored as two separate byte cells, each with its own flag, so one can load while
            // the other is reset.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1] != DBNull.Value)
                    featureVm.ExtendedFadeTimeBase.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1];
            }
            else
                featureVm.IsExtendedFadeTimeBase_MC_1 = ConfigValues.oi(0) != 0;
            // Loads ExtendedFadeTimeMultiplier from ExtendedFadeTimeMultiplier_MC_1. For example,
            // a base cell of 4 with the multiplier column absent leaves ExtendedFadeTimeBase.Value
            // at 4. ExtendedFadeTimeMultiplier keeps its cloned value, and only
            // IsExtendedFadeTimeMultiplier_MC_1 is reset.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1] != DBNull.Value)
                    featureVm.ExtendedFadeTimeMultiplier.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1];
            }
            else
                featureVm.IsExtendedFadeTimeMultiplier_MC_1 = ConfigValues.oi(0) != 0;
            // ShortAddress_MC_1 is copied as a byte with no range check in this method. Whatever
            // byte is stored reaches ShortAddress.Value unchanged before Validate runs.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.ShortAddress_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.ShortAddress_MC_1] != DBNull.Value)
                    featureVm.ShortAddress.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.ShortAddress_MC_1];
            }
            else
                featureVm.IsShortAddress_MC_1 = ConfigValues.oi(0) != 0;
            // OperatingMode follows the same byte rule. A DBNull cell keeps both the cloned
            // OperatingMode and the preset IsOperatingMode_MC_1.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.OperatingMode_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.OperatingMode_MC_1] != DBNull.Value)
                    featureVm.OperatingMode.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.OperatingMode_MC_1];
            }
            else
                featureVm.IsOperatingMode_MC_1 = ConfigValues.oi(0) != 0;
            // GearGroups is the one setting per channel that is read as a 16-bit value rather than
            // a byte.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.GearGroups_MC_1))
            {
                // The cell must hold a boxed ushort; for example, 0x0005 gives GearGroups.Value 5.
                // A boxed byte or int here throws InvalidCastException, which aborts the whole
                // load while events are still suspended.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.GearGroups_MC_1] != DBNull.Value)
                    featureVm.GearGroups.Value = (ushort)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.GearGroups_MC_1];
            }
            else
                featureVm.IsGearGroups_MC_1 = ConfigValues.oi(0) != 0;
            // The scene blocks start here. Scene0_MC_1 to Scene15_MC_1 each go to the matching
            // unsuffixed SceneN property as one byte per scene, with its own IsSceneN_MC_1 flag.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene0_MC_1))
            {
                // Reads Scene0 from the single row used for every setting; a table with several
                // rows contributes only that one.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene0_MC_1] != DBNull.Value)
                    featureVm.Scene0.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene0_MC_1];
            }
            else
                featureVm.IsScene0_MC_1 = ConfigValues.oi(0) != 0;
            // Copies Scene1_MC_1 into Scene1. A missing column resets IsScene1_MC_1 without
            // touching Scene0's flag, since each scene is handled alone.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene1_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene1_MC_1] != DBNull.Value)
                    featureVm.Scene1.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene1_MC_1];
            }
            else
                featureVm.IsScene1_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene2 under the same rule; a byte 0 stored in the cell is a real value and is
            // written, whereas DBNull is skipped.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene2_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene2_MC_1] != DBNull.Value)
                    featureVm.Scene2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene2_MC_1];
            }
            else
                featureVm.IsScene2_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene3: a present cell holding byte 100 sets Scene3.Value to 100 and leaves
            // IsScene3_MC_1 at its preset.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene3_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene3_MC_1] != DBNull.Value)
                    featureVm.Scene3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene3_MC_1];
            }
            else
                featureVm.IsScene3_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene4 from Scene4_MC_1; the cell must be a boxed byte, exactly as for the
            // level settings above.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene4_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene4_MC_1] != DBNull.Value)
                    featureVm.Scene4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene4_MC_1];
            }
            else
                featureVm.IsScene4_MC_1 = ConfigValues.oi(0) != 0;
            // Scene5 is loaded from Scene5_MC_1 by the same rule. The order of the scene blocks
            // does not matter, because none of them reads another's result.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene5_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene5_MC_1] != DBNull.Value)
                    featureVm.Scene5.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene5_MC_1];
            }
            else
                featureVm.IsScene5_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene6; a missing Scene6_MC_1 column resets only IsScene6_MC_1.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene6_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene6_MC_1] != DBNull.Value)
                    featureVm.Scene6.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene6_MC_1];
            }
            else
                featureVm.IsScene6_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene7 from its column; a DBNull cell leaves Scene7 and its flag exactly as
            // they were after cloning and presetting.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene7_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene7_MC_1] != DBNull.Value)
                    featureVm.Scene7.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene7_MC_1];
            }
            else
                featureVm.IsScene7_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene8 from Scene8_MC_1. Resetting the flag for an absent column is the only
            // way the load step records that the table lacked a setting.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene8_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene8_MC_1] != DBNull.Value)
                    featureVm.Scene8.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene8_MC_1];
            }
            else
                featureVm.IsScene8_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene9 by the same three-way rule.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene9_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene9_MC_1] != DBNull.Value)
                    featureVm.Scene9.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene9_MC_1];
            }
            else
                featureVm.IsScene9_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene10 from Scene10_MC_1 into the unsuffixed Scene10.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene10_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene10_MC_1] != DBNull.Value)
                    featureVm.Scene10.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene10_MC_1];
            }
            else
                featureVm.IsScene10_MC_1 = ConfigValues.oi(0) != 0;
            // Scene11 has a braced body but behaves like the other scene blocks.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene11_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene11_MC_1] != DBNull.Value)
                {
                    // Written only for a non-null cell; the unboxing cast throws if the cell holds
                    // anything other than a byte.
                    featureVm.Scene11.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene11_MC_1];
                }
            }
            else
                featureVm.IsScene11_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene12 from its channel-one column.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene12_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene12_MC_1] != DBNull.Value)
                    featureVm.Scene12.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene12_MC_1];
            }
            else
                featureVm.IsScene12_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene13 by the same rule.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene13_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene13_MC_1] != DBNull.Value)
                    featureVm.Scene13.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene13_MC_1];
            }
            else
                featureVm.IsScene13_MC_1 = ConfigValues.oi(0) != 0;
            // Loads Scene14; an absent column resets IsScene14_MC_1.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene14_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene14_MC_1] != DBNull.Value)
                    featureVm.Scene14.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene14_MC_1];
            }
            else
                featureVm.IsScene14_MC_1 = ConfigValues.oi(0) != 0;
            // Scene15_MC_1 is the last channel-one setting. After it, itemData is replaced, so any
            // further channel-one read would have to come before the reassignment below.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.Scene15_MC_1))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene15_MC_1] != DBNull.Value)
                    featureVm.Scene15.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.Scene15_MC_1];
            }
            else
                featureVm.IsScene15_MC_1 = ConfigValues.oi(0) != 0;

            // Switches itemData to the ChannelTwoSettings_MC table. From here on, the channel-one
            // table is no longer referenced.
            itemData = data.ItemData[FeatureSet.Dali102MC.ChannelTwoSettings_MC];
            // From channel two on, the column key is chosen by comparing the clone's
            // FeatureVersion with ConfigValues.oi(3). On a match the name's ToString() result is
            // used; otherwise the member PowerOnLevel_MC_2 itself is used. The same conditional is
            // written out again in the DBNull check and in the read, so any change to it must be
            // made in all three places.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_2.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_2))
            {
                // The DBNull check and the read each recompute the key, so the cell is looked up
                // twice. The byte cast then fills featureVm.PowerOnLevel_MC_2.Value, which for
                // channel two carries the _MC_ infix, while its other settings use _2.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_2.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_2] != DBNull.Value)
                    featureVm.PowerOnLevel_MC_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_2.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_2];
            }
            else
                featureVm.IsPowerOnLevel_MC_2 = ConfigValues.oi(0) != 0;
            // Maps SystemFailureLevel_MC_2 to SystemFailureLevel_2. If the column chosen by the
            // version test is absent, IsSystemFailureLevel_MC_2 is reset.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_2.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_2.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_2] != DBNull.Value)
                    featureVm.SystemFailureLevel_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_2.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_2];
            }
            else
                featureVm.IsSystemFailureLevel_MC_2 = ConfigValues.oi(0) != 0;
            // Unlike its channel-two neighbours, this block passes MinLevel_MC_2 directly, with no
            // FeatureVersion test, to both Contains and the row lookup, so its key does not vary
            // with the version.
            if (itemData.FeatureData.Columns.Contains(FeatureSet.Dali102MC.MinLevel_MC_2))
            {
                // A non-null byte cell becomes MinLevel_2.Value, while DBNull leaves both
                // MinLevel_2 and IsMinLevel_MC_2 as they were.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.MinLevel_MC_2] != DBNull.Value)
                    featureVm.MinLevel_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][FeatureSet.Dali102MC.MinLevel_MC_2];
            }
            else
                featureVm.IsMinLevel_MC_2 = ConfigValues.oi(0) != 0;
            // Loads MaxLevel_2 from the version-keyed MaxLevel_MC_2 column, independently of the
            // MinLevel_2 value just loaded.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_2.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_2.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_2] != DBNull.Value)
                    featureVm.MaxLevel_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_2.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_2];
            }
            else
                featureVm.IsMaxLevel_MC_2 = ConfigValues.oi(0) != 0;
            // Loads FadeRate_2 from FadeRate_MC_2. A missing column resets IsFadeRate_MC_2 for
            // this channel only, leaving channel one's FadeRate flag as it was.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_2.ToString() : FeatureSet.Dali102MC.FadeRate_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_2.ToString() : FeatureSet.Dali102MC.FadeRate_MC_2] != DBNull.Value)
                    featureVm.FadeRate_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_2.ToString() : FeatureSet.Dali102MC.FadeRate_MC_2];
            }
            else
                featureVm.IsFadeRate_MC_2 = ConfigValues.oi(0) != 0;
            // Loads FadeTime_2 under the same rule; for example, byte 7 in the cell gives
            // FadeTime_2.Value 7.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_2.ToString() : FeatureSet.Dali102MC.FadeTime_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_2.ToString() : FeatureSet.Dali102MC.FadeTime_MC_2] != DBNull.Value)
                    featureVm.FadeTime_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_2.ToString() : FeatureSet.Dali102MC.FadeTime_MC_2];
            }
            else
                featureVm.IsFadeTime_MC_2 = ConfigValues.oi(0) != 0;
            // Loads ExtendedFadeTimeBase_2, independently of the multiplier below.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2] != DBNull.Value)
                    featureVm.ExtendedFadeTimeBase_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2];
            }
            else
                featureVm.IsExtendedFadeTimeBase_MC_2 = ConfigValues.oi(0) != 0;
            // Loads ExtendedFadeTimeMultiplier_2 from its own column. Its flag
            // IsExtendedFadeTimeMultiplier_MC_2 is reset only when that column itself is missing.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2] != DBNull.Value)
                    featureVm.ExtendedFadeTimeMultiplier_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2];
            }
            else
                featureVm.IsExtendedFadeTimeMultiplier_MC_2 = ConfigValues.oi(0) != 0;
            // ShortAddress_2 is read as a stored byte, and this method does not compare it with
            // channel one's ShortAddress.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_2.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_2.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_2] != DBNull.Value)
                    featureVm.ShortAddress_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_2.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_2];
            }
            else
                featureVm.IsShortAddress_MC_2 = ConfigValues.oi(0) != 0;
            // Loads OperatingMode_2 under the byte rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_2.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_2.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_2] != DBNull.Value)
                    featureVm.OperatingMode_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_2.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_2];
            }
            else
                featureVm.IsOperatingMode_MC_2 = ConfigValues.oi(0) != 0;
            // Channel two's group setting goes to GearGroups2, with no underscore, and is unboxed
            // as a ushort, as on channel one.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_2.ToString() : FeatureSet.Dali102MC.GearGroups_MC_2))
            {
                // A boxed ushort 0x0100 gives GearGroups2.Value 256; any other boxed type in this
                // cell throws InvalidCastException.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_2.ToString() : FeatureSet.Dali102MC.GearGroups_MC_2] != DBNull.Value)
                    featureVm.GearGroups2.Value = (ushort)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_2.ToString() : FeatureSet.Dali102MC.GearGroups_MC_2];
            }
            else
                featureVm.IsGearGroups_MC_2 = ConfigValues.oi(0) != 0;
            // Channel two's scene blocks load Scene0_2 to Scene15_2 from Scene0_MC_2 to
            // Scene15_MC_2, using the version-dependent key.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_2.ToString() : FeatureSet.Dali102MC.Scene0_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_2.ToString() : FeatureSet.Dali102MC.Scene0_MC_2] != DBNull.Value)
                    featureVm.Scene0_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_2.ToString() : FeatureSet.Dali102MC.Scene0_MC_2];
            }
            else
                featureVm.IsScene0_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene1_2; on a version match the key is Scene1_MC_2.ToString(), otherwise
            // Scene1_MC_2 as given.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_2.ToString() : FeatureSet.Dali102MC.Scene1_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_2.ToString() : FeatureSet.Dali102MC.Scene1_MC_2] != DBNull.Value)
                    featureVm.Scene1_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_2.ToString() : FeatureSet.Dali102MC.Scene1_MC_2];
            }
            else
                featureVm.IsScene1_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene2_2 by the same rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_2.ToString() : FeatureSet.Dali102MC.Scene2_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_2.ToString() : FeatureSet.Dali102MC.Scene2_MC_2] != DBNull.Value)
                    featureVm.Scene2_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_2.ToString() : FeatureSet.Dali102MC.Scene2_MC_2];
            }
            else
                featureVm.IsScene2_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene3_2: with the column present, byte 0 sets Scene3_2.Value to 0, because a
            // zero cell counts as a value, unlike DBNull.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_2.ToString() : FeatureSet.Dali102MC.Scene3_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_2.ToString() : FeatureSet.Dali102MC.Scene3_MC_2] != DBNull.Value)
                    featureVm.Scene3_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_2.ToString() : FeatureSet.Dali102MC.Scene3_MC_2];
            }
            else
                featureVm.IsScene3_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene4_2 from its version-keyed column.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_2.ToString() : FeatureSet.Dali102MC.Scene4_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_2.ToString() : FeatureSet.Dali102MC.Scene4_MC_2] != DBNull.Value)
                    featureVm.Scene4_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_2.ToString() : FeatureSet.Dali102MC.Scene4_MC_2];
            }
            else
                featureVm.IsScene4_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene5_2 from Scene5_MC_2. A failed cast in one scene stops every later scene
            // and channel from loading, because nothing here catches the exception.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_2.ToString() : FeatureSet.Dali102MC.Scene5_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_2.ToString() : FeatureSet.Dali102MC.Scene5_MC_2] != DBNull.Value)
                    featureVm.Scene5_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_2.ToString() : FeatureSet.Dali102MC.Scene5_MC_2];
            }
            else
                featureVm.IsScene5_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene6_2 by the same rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_2.ToString() : FeatureSet.Dali102MC.Scene6_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_2.ToString() : FeatureSet.Dali102MC.Scene6_MC_2] != DBNull.Value)
                    featureVm.Scene6_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_2.ToString() : FeatureSet.Dali102MC.Scene6_MC_2];
            }
            else
                featureVm.IsScene6_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene7_2; an absent column resets IsScene7_MC_2.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_2.ToString() : FeatureSet.Dali102MC.Scene7_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_2.ToString() : FeatureSet.Dali102MC.Scene7_MC_2] != DBNull.Value)
                    featureVm.Scene7_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_2.ToString() : FeatureSet.Dali102MC.Scene7_MC_2];
            }
            else
                featureVm.IsScene7_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene8_2.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_2.ToString() : FeatureSet.Dali102MC.Scene8_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_2.ToString() : FeatureSet.Dali102MC.Scene8_MC_2] != DBNull.Value)
                    featureVm.Scene8_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_2.ToString() : FeatureSet.Dali102MC.Scene8_MC_2];
            }
            else
                featureVm.IsScene8_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene9_2. A table lacking Scene9_MC_2 resets IsScene9_MC_2, while Scene9_2
            // keeps its cloned value.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_2.ToString() : FeatureSet.Dali102MC.Scene9_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_2.ToString() : FeatureSet.Dali102MC.Scene9_MC_2] != DBNull.Value)
                    featureVm.Scene9_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_2.ToString() : FeatureSet.Dali102MC.Scene9_MC_2];
            }
            else
                featureVm.IsScene9_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene10_2 from its column.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_2.ToString() : FeatureSet.Dali102MC.Scene10_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_2.ToString() : FeatureSet.Dali102MC.Scene10_MC_2] != DBNull.Value)
                    featureVm.Scene10_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_2.ToString() : FeatureSet.Dali102MC.Scene10_MC_2];
            }
            else
                featureVm.IsScene10_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene11_2 from its version-keyed column.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_2.ToString() : FeatureSet.Dali102MC.Scene11_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_2.ToString() : FeatureSet.Dali102MC.Scene11_MC_2] != DBNull.Value)
                    featureVm.Scene11_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_2.ToString() : FeatureSet.Dali102MC.Scene11_MC_2];
            }
            else
                featureVm.IsScene11_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene12_2.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_2.ToString() : FeatureSet.Dali102MC.Scene12_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_2.ToString() : FeatureSet.Dali102MC.Scene12_MC_2] != DBNull.Value)
                    featureVm.Scene12_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_2.ToString() : FeatureSet.Dali102MC.Scene12_MC_2];
            }
            else
                featureVm.IsScene12_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene13_2 by the same rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_2.ToString() : FeatureSet.Dali102MC.Scene13_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_2.ToString() : FeatureSet.Dali102MC.Scene13_MC_2] != DBNull.Value)
                    featureVm.Scene13_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_2.ToString() : FeatureSet.Dali102MC.Scene13_MC_2];
            }
            else
                featureVm.IsScene13_MC_2 = ConfigValues.oi(0) != 0;
            // Loads Scene14_2.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_2.ToString() : FeatureSet.Dali102MC.Scene14_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_2.ToString() : FeatureSet.Dali102MC.Scene14_MC_2] != DBNull.Value)
                    featureVm.Scene14_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_2.ToString() : FeatureSet.Dali102MC.Scene14_MC_2];
            }
            else
                featureVm.IsScene14_MC_2 = ConfigValues.oi(0) != 0;
            // Scene15_2 is channel two's last setting, and the table is swapped for channel three
            // right after it.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_2.ToString() : FeatureSet.Dali102MC.Scene15_MC_2))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_2.ToString() : FeatureSet.Dali102MC.Scene15_MC_2] != DBNull.Value)
                    featureVm.Scene15_2.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_2.ToString() : FeatureSet.Dali102MC.Scene15_MC_2];
            }
            else
                featureVm.IsScene15_MC_2 = ConfigValues.oi(0) != 0;

            // Channel three's table, keyed by ChannelThreeSettings_MC, replaces channel two's in
            // itemData.
            itemData = data.ItemData[FeatureSet.Dali102MC.ChannelThreeSettings_MC];
            // Every channel-three block uses the FeatureVersion-dependent key. The value here goes
            // to PowerOnLevel_MC_3, while the remaining settings use the _3 suffix, and the group
            // setting uses GearGroups3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_3.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_3.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_3] != DBNull.Value)
                    featureVm.PowerOnLevel_MC_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_3.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_3];
            }
            else
                featureVm.IsPowerOnLevel_MC_3 = ConfigValues.oi(0) != 0;
            // Maps SystemFailureLevel_MC_3 to SystemFailureLevel_3 under the three-way rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_3.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_3.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_3] != DBNull.Value)
                    featureVm.SystemFailureLevel_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_3.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_3];
            }
            else
                featureVm.IsSystemFailureLevel_MC_3 = ConfigValues.oi(0) != 0;
            // MinLevel_3 is loaded with the version-dependent key, so on this channel its key
            // follows FeatureVersion like every other setting.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MinLevel_MC_3.ToString() : FeatureSet.Dali102MC.MinLevel_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MinLevel_MC_3.ToString() : FeatureSet.Dali102MC.MinLevel_MC_3] != DBNull.Value)
                    featureVm.MinLevel_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MinLevel_MC_3.ToString() : FeatureSet.Dali102MC.MinLevel_MC_3];
            }
            else
                featureVm.IsMinLevel_MC_3 = ConfigValues.oi(0) != 0;
            // Loads MaxLevel_3 from its own column, without comparing it to MinLevel_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_3.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_3.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_3] != DBNull.Value)
                    featureVm.MaxLevel_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_3.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_3];
            }
            else
                featureVm.IsMaxLevel_MC_3 = ConfigValues.oi(0) != 0;
            // Loads FadeRate_3; a missing column resets IsFadeRate_MC_3 only.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_3.ToString() : FeatureSet.Dali102MC.FadeRate_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_3.ToString() : FeatureSet.Dali102MC.FadeRate_MC_3] != DBNull.Value)
                    featureVm.FadeRate_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_3.ToString() : FeatureSet.Dali102MC.FadeRate_MC_3];
            }
            else
                featureVm.IsFadeRate_MC_3 = ConfigValues.oi(0) != 0;
            // Loads FadeTime_3 by the same byte rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_3.ToString() : FeatureSet.Dali102MC.FadeTime_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_3.ToString() : FeatureSet.Dali102MC.FadeTime_MC_3] != DBNull.Value)
                    featureVm.FadeTime_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_3.ToString() : FeatureSet.Dali102MC.FadeTime_MC_3];
            }
            else
                featureVm.IsFadeTime_MC_3 = ConfigValues.oi(0) != 0;
            // Loads ExtendedFadeTimeBase_3, independently of its multiplier.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3] != DBNull.Value)
                    featureVm.ExtendedFadeTimeBase_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3];
            }
            else
                featureVm.IsExtendedFadeTimeBase_MC_3 = ConfigValues.oi(0) != 0;
            // Loads ExtendedFadeTimeMultiplier_3 from its own column and flag.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3] != DBNull.Value)
                    featureVm.ExtendedFadeTimeMultiplier_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3];
            }
            else
                featureVm.IsExtendedFadeTimeMultiplier_MC_3 = ConfigValues.oi(0) != 0;
            // Loads ShortAddress_3 as a byte, with no range check in this method.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_3.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_3.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_3] != DBNull.Value)
                    featureVm.ShortAddress_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_3.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_3];
            }
            else
                featureVm.IsShortAddress_MC_3 = ConfigValues.oi(0) != 0;
            // Loads OperatingMode_3; DBNull leaves it and IsOperatingMode_MC_3 unchanged.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_3.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_3.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_3] != DBNull.Value)
                    featureVm.OperatingMode_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_3.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_3];
            }
            else
                featureVm.IsOperatingMode_MC_3 = ConfigValues.oi(0) != 0;
            // GearGroups3 takes a ushort, as on the other channels.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_3.ToString() : FeatureSet.Dali102MC.GearGroups_MC_3))
            {
                // A boxed ushort 0x8001 gives GearGroups3.Value 32769; a boxed byte here throws
                // InvalidCastException.
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_3.ToString() : FeatureSet.Dali102MC.GearGroups_MC_3] != DBNull.Value)
                    featureVm.GearGroups3.Value = (ushort)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_3.ToString() : FeatureSet.Dali102MC.GearGroups_MC_3];
            }
            else
                featureVm.IsGearGroups_MC_3 = ConfigValues.oi(0) != 0;
            // Channel three's scenes, Scene0_3 to Scene15_3, come from the matching _MC_3 columns.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_3.ToString() : FeatureSet.Dali102MC.Scene0_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_3.ToString() : FeatureSet.Dali102MC.Scene0_MC_3] != DBNull.Value)
                    featureVm.Scene0_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_3.ToString() : FeatureSet.Dali102MC.Scene0_MC_3];
            }
            else
                featureVm.IsScene0_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene1_3 by the same rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_3.ToString() : FeatureSet.Dali102MC.Scene1_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_3.ToString() : FeatureSet.Dali102MC.Scene1_MC_3] != DBNull.Value)
                    featureVm.Scene1_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_3.ToString() : FeatureSet.Dali102MC.Scene1_MC_3];
            }
            else
                featureVm.IsScene1_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene2_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_3.ToString() : FeatureSet.Dali102MC.Scene2_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_3.ToString() : FeatureSet.Dali102MC.Scene2_MC_3] != DBNull.Value)
                    featureVm.Scene2_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_3.ToString() : FeatureSet.Dali102MC.Scene2_MC_3];
            }
            else
                featureVm.IsScene2_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene3_3; byte 50 in the cell gives Scene3_3.Value 50.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_3.ToString() : FeatureSet.Dali102MC.Scene3_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_3.ToString() : FeatureSet.Dali102MC.Scene3_MC_3] != DBNull.Value)
                    featureVm.Scene3_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_3.ToString() : FeatureSet.Dali102MC.Scene3_MC_3];
            }
            else
                featureVm.IsScene3_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene4_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_3.ToString() : FeatureSet.Dali102MC.Scene4_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_3.ToString() : FeatureSet.Dali102MC.Scene4_MC_3] != DBNull.Value)
                    featureVm.Scene4_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_3.ToString() : FeatureSet.Dali102MC.Scene4_MC_3];
            }
            else
                featureVm.IsScene4_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene5_3; an absent column resets IsScene5_MC_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_3.ToString() : FeatureSet.Dali102MC.Scene5_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_3.ToString() : FeatureSet.Dali102MC.Scene5_MC_3] != DBNull.Value)
                    featureVm.Scene5_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_3.ToString() : FeatureSet.Dali102MC.Scene5_MC_3];
            }
            else
                featureVm.IsScene5_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene6_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_3.ToString() : FeatureSet.Dali102MC.Scene6_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_3.ToString() : FeatureSet.Dali102MC.Scene6_MC_3] != DBNull.Value)
                    featureVm.Scene6_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_3.ToString() : FeatureSet.Dali102MC.Scene6_MC_3];
            }
            else
                featureVm.IsScene6_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene7_3 by the same rule.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_3.ToString() : FeatureSet.Dali102MC.Scene7_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_3.ToString() : FeatureSet.Dali102MC.Scene7_MC_3] != DBNull.Value)
                    featureVm.Scene7_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_3.ToString() : FeatureSet.Dali102MC.Scene7_MC_3];
            }
            else
                featureVm.IsScene7_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene8_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_3.ToString() : FeatureSet.Dali102MC.Scene8_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_3.ToString() : FeatureSet.Dali102MC.Scene8_MC_3] != DBNull.Value)
                    featureVm.Scene8_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_3.ToString() : FeatureSet.Dali102MC.Scene8_MC_3];
            }
            else
                featureVm.IsScene8_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene9_3 from its version-keyed column.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_3.ToString() : FeatureSet.Dali102MC.Scene9_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_3.ToString() : FeatureSet.Dali102MC.Scene9_MC_3] != DBNull.Value)
                    featureVm.Scene9_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_3.ToString() : FeatureSet.Dali102MC.Scene9_MC_3];
            }
            else
                featureVm.IsScene9_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene10_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_3.ToString() : FeatureSet.Dali102MC.Scene10_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_3.ToString() : FeatureSet.Dali102MC.Scene10_MC_3] != DBNull.Value)
                    featureVm.Scene10_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_3.ToString() : FeatureSet.Dali102MC.Scene10_MC_3];
            }
            else
                featureVm.IsScene10_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene11_3; a DBNull cell changes nothing.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_3.ToString() : FeatureSet.Dali102MC.Scene11_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_3.ToString() : FeatureSet.Dali102MC.Scene11_MC_3] != DBNull.Value)
                    featureVm.Scene11_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_3.ToString() : FeatureSet.Dali102MC.Scene11_MC_3];
            }
            else
                featureVm.IsScene11_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene12_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_3.ToString() : FeatureSet.Dali102MC.Scene12_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_3.ToString() : FeatureSet.Dali102MC.Scene12_MC_3] != DBNull.Value)
                    featureVm.Scene12_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_3.ToString() : FeatureSet.Dali102MC.Scene12_MC_3];
            }
            else
                featureVm.IsScene12_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene13_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_3.ToString() : FeatureSet.Dali102MC.Scene13_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_3.ToString() : FeatureSet.Dali102MC.Scene13_MC_3] != DBNull.Value)
                    featureVm.Scene13_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_3.ToString() : FeatureSet.Dali102MC.Scene13_MC_3];
            }
            else
                featureVm.IsScene13_MC_3 = ConfigValues.oi(0) != 0;
            // Loads Scene14_3.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_3.ToString() : FeatureSet.Dali102MC.Scene14_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_3.ToString() : FeatureSet.Dali102MC.Scene14_MC_3] != DBNull.Value)
                    featureVm.Scene14_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_3.ToString() : FeatureSet.Dali102MC.Scene14_MC_3];
            }
            else
                featureVm.IsScene14_MC_3 = ConfigValues.oi(0) != 0;
            // Scene15_3 is channel three's last setting. Channels one to three are always read
            // once loading is allowed, and channel four depends on the test below.
            if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_3.ToString() : FeatureSet.Dali102MC.Scene15_MC_3))
            {
                if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_3.ToString() : FeatureSet.Dali102MC.Scene15_MC_3] != DBNull.Value)
                    featureVm.Scene15_3.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_3.ToString() : FeatureSet.Dali102MC.Scene15_MC_3];
            }
            else
                featureVm.IsScene15_MC_3 = ConfigValues.oi(0) != 0;

            // Channel four is read only when this.Model.FeatureVersion equals ConfigValues.oi(3).
            // This test reads Model, but the key choice inside still consults
            // featureVm.FeatureVersion, so both objects' versions take part. When the test fails,
            // channel four's values stay as cloned and its 27 flags keep their preset.
            if (this.Model.FeatureVersion == ConfigValues.oi(3))
            {
                // The ChannelFourSettings_MC entry of data.ItemData is looked up only inside this
                // branch, so data need not hold it when the version test fails.
                itemData = data.ItemData[FeatureSet.Dali102MC.ChannelFourSettings_MC];
                // Loads PowerOnLevel_MC_4 from the channel-four table; the other channel-four
                // settings use the _4 suffix, and the group setting uses GearGroups4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_4.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_4))
                {
                    // The cell must be a boxed byte; for example, 200 gives
                    // PowerOnLevel_MC_4.Value 200.
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_4.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_4] != DBNull.Value)
                        featureVm.PowerOnLevel_MC_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.PowerOnLevel_MC_4.ToString() : FeatureSet.Dali102MC.PowerOnLevel_MC_4];
                }
                else
                    featureVm.IsPowerOnLevel_MC_4 = ConfigValues.oi(0) != 0;
                // Maps SystemFailureLevel_MC_4 to SystemFailureLevel_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_4.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_4.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_4] != DBNull.Value)
                        featureVm.SystemFailureLevel_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.SystemFailureLevel_MC_4.ToString() : FeatureSet.Dali102MC.SystemFailureLevel_MC_4];
                }
                else
                    featureVm.IsSystemFailureLevel_MC_4 = ConfigValues.oi(0) != 0;
                // Loads MinLevel_4 with the version-dependent key.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MinLevel_MC_4.ToString() : FeatureSet.Dali102MC.MinLevel_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MinLevel_MC_4.ToString() : FeatureSet.Dali102MC.MinLevel_MC_4] != DBNull.Value)
                        featureVm.MinLevel_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MinLevel_MC_4.ToString() : FeatureSet.Dali102MC.MinLevel_MC_4];
                }
                else
                    featureVm.IsMinLevel_MC_4 = ConfigValues.oi(0) != 0;
                // Loads MaxLevel_4 without comparison to MinLevel_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_4.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_4.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_4] != DBNull.Value)
                        featureVm.MaxLevel_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.MaxLevel_MC_4.ToString() : FeatureSet.Dali102MC.MaxLevel_MC_4];
                }
                else
                    featureVm.IsMaxLevel_MC_4 = ConfigValues.oi(0) != 0;
                // Loads FadeRate_4; a missing column resets IsFadeRate_MC_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_4.ToString() : FeatureSet.Dali102MC.FadeRate_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_4.ToString() : FeatureSet.Dali102MC.FadeRate_MC_4] != DBNull.Value)
                        featureVm.FadeRate_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeRate_MC_4.ToString() : FeatureSet.Dali102MC.FadeRate_MC_4];
                }
                else
                    featureVm.IsFadeRate_MC_4 = ConfigValues.oi(0) != 0;
                // Loads FadeTime_4 by the byte rule.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_4.ToString() : FeatureSet.Dali102MC.FadeTime_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_4.ToString() : FeatureSet.Dali102MC.FadeTime_MC_4] != DBNull.Value)
                        featureVm.FadeTime_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.FadeTime_MC_4.ToString() : FeatureSet.Dali102MC.FadeTime_MC_4];
                }
                else
                    featureVm.IsFadeTime_MC_4 = ConfigValues.oi(0) != 0;
                // Loads ExtendedFadeTimeBase_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4] != DBNull.Value)
                        featureVm.ExtendedFadeTimeBase_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4];
                }
                else
                    featureVm.IsExtendedFadeTimeBase_MC_4 = ConfigValues.oi(0) != 0;
                // Loads ExtendedFadeTimeMultiplier_4 from its own column.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4] != DBNull.Value)
                        featureVm.ExtendedFadeTimeMultiplier_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4.ToString() : FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4];
                }
                else
                    featureVm.IsExtendedFadeTimeMultiplier_MC_4 = ConfigValues.oi(0) != 0;
                // Loads ShortAddress_4 as a byte.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_4.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_4.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_4] != DBNull.Value)
                        featureVm.ShortAddress_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.ShortAddress_MC_4.ToString() : FeatureSet.Dali102MC.ShortAddress_MC_4];
                }
                else
                    featureVm.IsShortAddress_MC_4 = ConfigValues.oi(0) != 0;
                // Loads OperatingMode_4; DBNull keeps both the value and the flag.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_4.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_4.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_4] != DBNull.Value)
                        featureVm.OperatingMode_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.OperatingMode_MC_4.ToString() : FeatureSet.Dali102MC.OperatingMode_MC_4];
                }
                else
                    featureVm.IsOperatingMode_MC_4 = ConfigValues.oi(0) != 0;
                // GearGroups4 takes a ushort, like every channel's group setting.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_4.ToString() : FeatureSet.Dali102MC.GearGroups_MC_4))
                {
                    // A boxed ushort 0x0010 gives GearGroups4.Value 16; other boxed types throw
                    // InvalidCastException.
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_4.ToString() : FeatureSet.Dali102MC.GearGroups_MC_4] != DBNull.Value)
                        featureVm.GearGroups4.Value = (ushort)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.GearGroups_MC_4.ToString() : FeatureSet.Dali102MC.GearGroups_MC_4];
                }
                else
                    featureVm.IsGearGroups_MC_4 = ConfigValues.oi(0) != 0;
                // Channel four's scenes, Scene0_4 to Scene15_4, load from the _MC_4 columns.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_4.ToString() : FeatureSet.Dali102MC.Scene0_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_4.ToString() : FeatureSet.Dali102MC.Scene0_MC_4] != DBNull.Value)
                        featureVm.Scene0_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene0_MC_4.ToString() : FeatureSet.Dali102MC.Scene0_MC_4];
                }
                else
                    featureVm.IsScene0_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene1_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_4.ToString() : FeatureSet.Dali102MC.Scene1_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_4.ToString() : FeatureSet.Dali102MC.Scene1_MC_4] != DBNull.Value)
                        featureVm.Scene1_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene1_MC_4.ToString() : FeatureSet.Dali102MC.Scene1_MC_4];
                }
                else
                    featureVm.IsScene1_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene2_4 by the same rule.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_4.ToString() : FeatureSet.Dali102MC.Scene2_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_4.ToString() : FeatureSet.Dali102MC.Scene2_MC_4] != DBNull.Value)
                        featureVm.Scene2_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene2_MC_4.ToString() : FeatureSet.Dali102MC.Scene2_MC_4];
                }
                else
                    featureVm.IsScene2_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene3_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_4.ToString() : FeatureSet.Dali102MC.Scene3_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_4.ToString() : FeatureSet.Dali102MC.Scene3_MC_4] != DBNull.Value)
                        featureVm.Scene3_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene3_MC_4.ToString() : FeatureSet.Dali102MC.Scene3_MC_4];
                }
                else
                    featureVm.IsScene3_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene4_4; an absent column resets IsScene4_MC_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_4.ToString() : FeatureSet.Dali102MC.Scene4_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_4.ToString() : FeatureSet.Dali102MC.Scene4_MC_4] != DBNull.Value)
                        featureVm.Scene4_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene4_MC_4.ToString() : FeatureSet.Dali102MC.Scene4_MC_4];
                }
                else
                    featureVm.IsScene4_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene5_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_4.ToString() : FeatureSet.Dali102MC.Scene5_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_4.ToString() : FeatureSet.Dali102MC.Scene5_MC_4] != DBNull.Value)
                        featureVm.Scene5_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene5_MC_4.ToString() : FeatureSet.Dali102MC.Scene5_MC_4];
                }
                else
                    featureVm.IsScene5_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene6_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_4.ToString() : FeatureSet.Dali102MC.Scene6_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_4.ToString() : FeatureSet.Dali102MC.Scene6_MC_4] != DBNull.Value)
                        featureVm.Scene6_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene6_MC_4.ToString() : FeatureSet.Dali102MC.Scene6_MC_4];
                }
                else
                    featureVm.IsScene6_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene7_4 by the same rule.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_4.ToString() : FeatureSet.Dali102MC.Scene7_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_4.ToString() : FeatureSet.Dali102MC.Scene7_MC_4] != DBNull.Value)
                        featureVm.Scene7_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene7_MC_4.ToString() : FeatureSet.Dali102MC.Scene7_MC_4];
                }
                else
                    featureVm.IsScene7_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene8_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_4.ToString() : FeatureSet.Dali102MC.Scene8_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_4.ToString() : FeatureSet.Dali102MC.Scene8_MC_4] != DBNull.Value)
                        featureVm.Scene8_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene8_MC_4.ToString() : FeatureSet.Dali102MC.Scene8_MC_4];
                }
                else
                    featureVm.IsScene8_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene9_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_4.ToString() : FeatureSet.Dali102MC.Scene9_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_4.ToString() : FeatureSet.Dali102MC.Scene9_MC_4] != DBNull.Value)
                        featureVm.Scene9_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene9_MC_4.ToString() : FeatureSet.Dali102MC.Scene9_MC_4];
                }
                else
                    featureVm.IsScene9_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene10_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_4.ToString() : FeatureSet.Dali102MC.Scene10_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_4.ToString() : FeatureSet.Dali102MC.Scene10_MC_4] != DBNull.Value)
                        featureVm.Scene10_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene10_MC_4.ToString() : FeatureSet.Dali102MC.Scene10_MC_4];
                }
                else
                    featureVm.IsScene10_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene11_4 from its version-keyed column.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_4.ToString() : FeatureSet.Dali102MC.Scene11_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_4.ToString() : FeatureSet.Dali102MC.Scene11_MC_4] != DBNull.Value)
                        featureVm.Scene11_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene11_MC_4.ToString() : FeatureSet.Dali102MC.Scene11_MC_4];
                }
                else
                    featureVm.IsScene11_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene12_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_4.ToString() : FeatureSet.Dali102MC.Scene12_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_4.ToString() : FeatureSet.Dali102MC.Scene12_MC_4] != DBNull.Value)
                        featureVm.Scene12_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene12_MC_4.ToString() : FeatureSet.Dali102MC.Scene12_MC_4];
                }
                else
                    featureVm.IsScene12_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene13_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_4.ToString() : FeatureSet.Dali102MC.Scene13_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_4.ToString() : FeatureSet.Dali102MC.Scene13_MC_4] != DBNull.Value)
                        featureVm.Scene13_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene13_MC_4.ToString() : FeatureSet.Dali102MC.Scene13_MC_4];
                }
                else
                    featureVm.IsScene13_MC_4 = ConfigValues.oi(0) != 0;
                // Loads Scene14_4.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_4.ToString() : FeatureSet.Dali102MC.Scene14_MC_4))
                {
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_4.ToString() : FeatureSet.Dali102MC.Scene14_MC_4] != DBNull.Value)
                        featureVm.Scene14_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene14_MC_4.ToString() : FeatureSet.Dali102MC.Scene14_MC_4];
                }
                else
                    featureVm.IsScene14_MC_4 = ConfigValues.oi(0) != 0;
                // Scene15_4 is the last setting that can be loaded.
                if (itemData.FeatureData.Columns.Contains((featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_4.ToString() : FeatureSet.Dali102MC.Scene15_MC_4))
                {
                    // Written only for a non-null byte cell; after this the branch ends and events
                    // are resumed.
                    if (itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_4.ToString() : FeatureSet.Dali102MC.Scene15_MC_4] != DBNull.Value)
                        featureVm.Scene15_4.Value = (byte)itemData.FeatureData.Rows[ConfigValues.oi(1)][(featureVm.FeatureVersion == ConfigValues.oi(3)) ? FeatureSet.Dali102MC.Scene15_MC_4.ToString() : FeatureSet.Dali102MC.Scene15_MC_4];
                }
                else
                    featureVm.IsScene15_MC_4 = ConfigValues.oi(0) != 0;
            }

            // Releases the events held since SuspendEvents. This runs only when every channel read
            // has finished without throwing.
            featureVm.ResumeEvents();
        }

        // Validate runs on both paths, after a load or on the untouched clone, so it sees the
        // preset flags as well as any loaded values.
        featureVm.Validate();

        // Returns the clone as a FeatureViewModel; the caller receives the same object that was
        // filled and validated.
        return featureVm;
    }
    #endregion
}
