/*
 * Moves the settings of a two-channel feature between three forms: a FeatureData image made of two
 * single-row tables, the Dali102DCViewModelData model, and 28-byte per-channel buffers exchanged
 * through a DaliChannelTableScript. SetFeatureData copies table columns into a clone of Model and
 * sets an Is… flag for each column the table lacks. HandleFeatureDataReceived checks the same
 * flags on TempModel, together with IsPartialWrite and IsReadingDuringPartialWrite, to choose
 * which fields it refreshes from received data. GetFeatureData and PopulateData write Model back
 * to tables whose column names are the ones SetFeatureData looks for. WriteConfiguration and
 * HandleFeatureDataReceived share one byte layout: ten single-byte settings, the 16-bit gear
 * groups value high byte first at offsets 10 and 11, then scenes 0 to 15 at offsets 12 to 27.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using System.Data;
using System.Linq;
using FeatureDali102DC;
using FeatureGenerics;
using Utility;

/// <summary>
/// Channel one values live in the unsuffixed model properties (PowerOnLevel, Scene0 and so on),
/// while channel two uses the _2 properties. The Is… flags carry a suffix for both channels, _1 for
/// channel one and _2 for channel two. Members used here but not declared here, such as Script,
/// FeatureId, ReadNode, WriteNode, ExecuteReadWriteFunction and InvokeErrorMessage, come from
/// FeatureDataHandlerBase.
/// </summary>
internal class Dali102DCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Registers the handler with the base class under FeatureSet.Dali102DC. The base class then
    /// holds the view model that the Model and TempModel properties below cast.
    /// </summary>
    public Dali102DCDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.Dali102DC)
    {
    }
    /// <summary>
    /// Typed view of base.Model, the model that GetFeatureData, WriteConfiguration and
    /// IsDataValidForSaving read. The cast throws InvalidCastException if the base holds another
    /// model type, so every use in this class assumes a Dali102DCViewModelData.
    /// </summary>
    private Dali102DCViewModelData Model
    {
        get
        {
            return (Dali102DCViewModelData)base.Model;
        }
    }
    /// <summary>
    /// Typed view of base.TempModel, the model HandleFeatureDataReceived writes into. Received data
    /// never goes straight into Model, so whatever reaches Model from TempModel happens outside
    /// this class.
    /// </summary>
    private Dali102DCViewModelData TempModel
    {
        get
        {
            return (Dali102DCViewModelData)base.TempModel;
        }
    }
    /// <summary>
    /// Saving is allowed exactly when the current model reports itself valid. GetFeatureData
    /// applies the same test and returns a FeatureData without items when it fails.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Builds and returns a new model from loaded data and leaves Model itself untouched. The clone
    /// starts from the current values, so a column that holds DBNull leaves that field at its
    /// current value. A column that is missing also keeps the current value, but it sets the
    /// field's Is… flag. The caller decides whether to adopt the returned model.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Working on a clone means a failing cast part way through the loading leaves Model as it
        // was. Only fields present in the loaded table overwrite the cloned values.
        var model = (Dali102DCViewModelData)Model.Clone();
        // Every Is… flag is cleared before loading. After loading, a true flag therefore means
        // only that the table had no such column, and no flag value can carry over from the cloned
        // model. All 56 flags, 28 per channel, are reset in this block, though not in field order.
        model.IsFadeTime_1 = false;
        model.IsExtendedFadeTimeBase_1 = false;
        model.IsExtendedFadeTimeMultiplier_1 = false;
        model.IsFadeTime_2 = false;
        model.IsExtendedFadeTimeMultiplier_2 = false;
        model.IsExtendedFadeTimeBase_2 = false;
        model.IsMinLevel_1 = false;
        model.IsFadeRate_1 = false;
        model.IsMaxLevel_1 = false;
        model.IsScene3_1 = false;
        model.IsScene5_1 = false;
        model.IsScene4_1 = false;
        model.IsScene12_1 = false;
        model.IsScene13_1 = false;
        model.IsScene14_1 = false;
        model.IsScene9_1 = false;
        model.IsScene10_1 = false;
        model.IsScene11_1 = false;
        model.IsScene0_2 = false;
        model.IsScene1_2 = false;
        model.IsScene2_2 = false;
        model.IsScene0_1 = false;
        model.IsScene1_1 = false;
        model.IsScene2_1 = false;
        model.IsScene15_1 = false;
        model.IsPowerOnLevel_2 = false;
        model.IsSystemFailureLevel_2 = false;
        model.IsShortAddress_2 = false;
        model.IsOperatingMode_2 = false;
        model.IsGearGroups_2 = false;
        // IsPartialWrite is set to true on every path through this method, including when nothing
        // is loaded. HandleFeatureDataReceived combines it with each Is… flag to pick the fields
        // it refreshes.
        model.IsPartialWrite = true;
        model.IsPowerOnLevel_1 = false;
        model.IsSystemFailureLevel_1 = false;
        model.IsScene3_2 = false;
        model.IsScene4_2 = false;
        model.IsScene5_2 = false;
        model.IsScene6_1 = false;
        model.IsScene7_1 = false;
        model.IsScene8_1 = false;
        model.IsScene6_2 = false;
        model.IsScene7_2 = false;
        model.IsScene8_2 = false;
        model.IsMinLevel_2 = false;
        model.IsMaxLevel_2 = false;
        model.IsFadeRate_2 = false;
        model.IsScene12_2 = false;
        model.IsScene13_2 = false;
        model.IsScene14_2 = false;
        model.IsScene9_2 = false;
        model.IsScene10_2 = false;
        model.IsScene11_2 = false;
        model.IsShortAddress_1 = false;
        model.IsOperatingMode_1 = false;
        model.IsGearGroups_1 = false;
        model.IsScene15_2 = false;
        // When allowLoadingConfiguration is false this whole block is skipped. Every Is… flag then
        // stays false, no field is overwritten, and only Validate runs on the clone.
        if (allowLoadingConfiguration)
        {
            // SuspendEvents and ResumeEvents bracket all the assignments of both channels. There
            // is no try/finally, so an exception from a lookup, index or cast below leaves
            // ResumeEvents unreached on this clone, and the method exits without returning it.
            model.SuspendEvents();
            // Channel one comes from the ChannelOneSettings item, and only row 0 of its table is
            // read. Whenever a column is present, the table needs at least one row, or the
            // Rows[0x0] index throws.
            var item = data.ItemData[FeatureSet.Dali102DC.ChannelOneSettings];
            // Every field follows one pattern. If the column is present and holds a value, the
            // value is cast and copied. If the column is present but holds DBNull, the clone's
            // value is kept and the flag stays false. If the column is absent, the field's Is…
            // flag is set.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.PowerOnLevel_1))
            {
                // DBNull.Value marks an empty cell. Checking for it first skips the copy, because
                // unboxing DBNull to Byte would throw.
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.PowerOnLevel_1] != DBNull.Value)
                {
                    // The (Byte) cast unboxes, so the cell must hold a boxed Byte, as the
                    // typeof(Byte) columns built by PopulateData do. A cell holding an Int32, even
                    // a small value like 5, throws InvalidCastException here.
                    model.PowerOnLevel.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.PowerOnLevel_1];
                }
            }
            else
            {
                // A missing column is recorded rather than filled with a default. The table still
                // loads, and the flag later lets HandleFeatureDataReceived refresh PowerOnLevel
                // during a partial-write read.
                model.IsPowerOnLevel_1 = true;
            }
            // System failure level, which becomes offset 1 in the channel buffer, uses the same
            // present, DBNull or absent handling as the field above.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.SystemFailureLevel_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.SystemFailureLevel_1] != DBNull.Value)
                {
                    model.SystemFailureLevel.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.SystemFailureLevel_1];
                }
            }
            else
            {
                model.IsSystemFailureLevel_1 = true;
            }
            // Min level, offset 1 byte later at 2, uses the same pattern and is a single Byte like
            // the other level fields.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.MinLevel_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MinLevel_1] != DBNull.Value)
                {
                    model.MinLevel.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MinLevel_1];
                }
            }
            else
            {
                model.IsMinLevel_1 = true;
            }
            // Max level maps to offset 3. The loading step does not compare min and max. Any range
            // rules are left to model.Validate at the end.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.MaxLevel_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MaxLevel_1] != DBNull.Value)
                {
                    model.MaxLevel.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MaxLevel_1];
                }
            }
            else
            {
                model.IsMaxLevel_1 = true;
            }
            // Fade rate maps to buffer offset 4 and row 4 in HandleFeatureDataReceived.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.FadeRate_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeRate_1] != DBNull.Value)
                {
                    model.FadeRate.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeRate_1];
                }
            }
            else
            {
                model.IsFadeRate_1 = true;
            }
            // Fade time maps to offset 5. It is a separate column from the two extended fade
            // fields that follow.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.FadeTime_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeTime_1] != DBNull.Value)
                {
                    model.FadeTime.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeTime_1];
                }
            }
            else
            {
                model.IsFadeTime_1 = true;
            }
            // Extended fade time base maps to offset 6 of the channel buffer.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeBase_1] != DBNull.Value)
                {
                    model.ExtendedFadeTimeBase.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeBase_1];
                }
            }
            else
            {
                model.IsExtendedFadeTimeBase_1 = true;
            }
            // Extended fade time multiplier maps to offset 7, the last of the eight level and fade
            // bytes.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1] != DBNull.Value)
                {
                    model.ExtendedFadeTimeMultiplier.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1];
                }
            }
            else
            {
                model.IsExtendedFadeTimeMultiplier_1 = true;
            }
            // Short address maps to offset 8. A missing column sets IsShortAddress_1, which lets a
            // partial-write read take the value from the received data instead.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.ShortAddress_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ShortAddress_1] != DBNull.Value)
                {
                    model.ShortAddress.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ShortAddress_1];
                }
            }
            else
            {
                model.IsShortAddress_1 = true;
            }
            // Operating mode maps to offset 9, the last single-byte setting before the two
            // gear-group bytes.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.OperatingMode_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.OperatingMode_1] != DBNull.Value)
                {
                    model.OperatingMode.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.OperatingMode_1];
                }
            }
            else
            {
                model.IsOperatingMode_1 = true;
            }
            // GearGroups is the one 16-bit field. Its column is typed UInt16 in PopulateData, and
            // it fills two bytes of the buffer, at offsets 10 and 11.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.GearGroups_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.GearGroups_1] != DBNull.Value)
                {
                    // Unboxing with (UInt16) throws on a boxed Int32 or Byte, so a loaded table
                    // must keep this column typed UInt16 for the value to load.
                    model.GearGroups.Value = (UInt16)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.GearGroups_1];
                }
            }
            else
            {
                model.IsGearGroups_1 = true;
            }
            // Scenes 0 to 15 follow in the same pattern. Each is a Byte column ending in _1,
            // copied into the unsuffixed SceneN property, and Scene N becomes buffer offset 12 +
            // N.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene0_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene0_1] != DBNull.Value)
                {
                    model.Scene0.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene0_1];
                }
            }
            else
            {
                model.IsScene0_1 = true;
            }
            // Scene1 becomes buffer offset 13. A missing column sets IsScene1_1 exactly like the
            // other fields.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene1_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene1_1] != DBNull.Value)
                {
                    model.Scene1.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene1_1];
                }
            }
            else
            {
                model.IsScene1_1 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene2_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene2_1] != DBNull.Value)
                {
                    model.Scene2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene2_1];
                }
            }
            else
            {
                model.IsScene2_1 = true;
            }
            // Scene3 becomes offset 15. The scene blocks run in numeric order here, while the flag
            // resets above do not.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene3_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene3_1] != DBNull.Value)
                {
                    model.Scene3.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene3_1];
                }
            }
            else
            {
                model.IsScene3_1 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene4_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene4_1] != DBNull.Value)
                {
                    model.Scene4.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene4_1];
                }
            }
            else
            {
                model.IsScene4_1 = true;
            }
            // Scene5 becomes offset 17 (12 + 5).
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene5_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene5_1] != DBNull.Value)
                {
                    model.Scene5.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene5_1];
                }
            }
            else
            {
                model.IsScene5_1 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene6_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene6_1] != DBNull.Value)
                {
                    model.Scene6.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene6_1];
                }
            }
            else
            {
                model.IsScene6_1 = true;
            }
            // Scene7 becomes offset 19.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene7_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene7_1] != DBNull.Value)
                {
                    model.Scene7.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene7_1];
                }
            }
            else
            {
                model.IsScene7_1 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene8_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene8_1] != DBNull.Value)
                {
                    model.Scene8.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene8_1];
                }
            }
            else
            {
                model.IsScene8_1 = true;
            }
            // Scene9 becomes offset 21.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene9_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene9_1] != DBNull.Value)
                {
                    model.Scene9.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene9_1];
                }
            }
            else
            {
                model.IsScene9_1 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene10_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene10_1] != DBNull.Value)
                {
                    model.Scene10.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene10_1];
                }
            }
            else
            {
                model.IsScene10_1 = true;
            }
            // Scene11 becomes offset 23.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene11_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene11_1] != DBNull.Value)
                {
                    model.Scene11.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene11_1];
                }
            }
            else
            {
                model.IsScene11_1 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene12_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene12_1] != DBNull.Value)
                {
                    model.Scene12.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene12_1];
                }
            }
            else
            {
                model.IsScene12_1 = true;
            }
            // Scene13 becomes offset 25.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene13_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene13_1] != DBNull.Value)
                {
                    model.Scene13.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene13_1];
                }
            }
            else
            {
                model.IsScene13_1 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene14_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene14_1] != DBNull.Value)
                {
                    model.Scene14.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene14_1];
                }
            }
            else
            {
                model.IsScene14_1 = true;
            }
            // Scene15 is the last channel one field and becomes offset 27, the final byte of the
            // 28-byte buffer.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene15_1))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene15_1] != DBNull.Value)
                {
                    model.Scene15.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene15_1];
                }
            }
            else
            {
                model.IsScene15_1 = true;
            }
            // The same variable now points at the ChannelTwoSettings item. From here on, column
            // names and flags end in _2 and the values go to the _2 properties. Only row 0 is read
            // again.
            item = data.ItemData[FeatureSet.Dali102DC.ChannelTwoSettings];
            // Power-on level for channel two, at offset 0 of the second buffer, handled like its
            // channel one counterpart.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.PowerOnLevel_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.PowerOnLevel_2] != DBNull.Value)
                {
                    model.PowerOnLevel_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.PowerOnLevel_2];
                }
            }
            else
            {
                model.IsPowerOnLevel_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.SystemFailureLevel_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.SystemFailureLevel_2] != DBNull.Value)
                {
                    model.SystemFailureLevel_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.SystemFailureLevel_2];
                }
            }
            else
            {
                model.IsSystemFailureLevel_2 = true;
            }
            // Min level for channel two, at offset 2.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.MinLevel_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MinLevel_2] != DBNull.Value)
                {
                    model.MinLevel_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MinLevel_2];
                }
            }
            else
            {
                model.IsMinLevel_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.MaxLevel_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MaxLevel_2] != DBNull.Value)
                {
                    model.MaxLevel_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.MaxLevel_2];
                }
            }
            else
            {
                model.IsMaxLevel_2 = true;
            }
            // Fade rate for channel two, at offset 4.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.FadeRate_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeRate_2] != DBNull.Value)
                {
                    model.FadeRate_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeRate_2];
                }
            }
            else
            {
                model.IsFadeRate_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.FadeTime_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeTime_2] != DBNull.Value)
                {
                    model.FadeTime_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.FadeTime_2];
                }
            }
            else
            {
                model.IsFadeTime_2 = true;
            }
            // Extended fade time base for channel two, at offset 6.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeBase_2] != DBNull.Value)
                {
                    model.ExtendedFadeTimeBase_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeBase_2];
                }
            }
            else
            {
                model.IsExtendedFadeTimeBase_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2] != DBNull.Value)
                {
                    model.ExtendedFadeTimeMultiplier_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2];
                }
            }
            else
            {
                model.IsExtendedFadeTimeMultiplier_2 = true;
            }
            // Short address for channel two, at offset 8. An absent column sets IsShortAddress_2.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.ShortAddress_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ShortAddress_2] != DBNull.Value)
                {
                    model.ShortAddress_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.ShortAddress_2];
                }
            }
            else
            {
                model.IsShortAddress_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.OperatingMode_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.OperatingMode_2] != DBNull.Value)
                {
                    model.OperatingMode_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.OperatingMode_2];
                }
            }
            else
            {
                model.IsOperatingMode_2 = true;
            }
            // Channel two gear groups is also a UInt16 column, occupying offsets 10 and 11 of the
            // second buffer.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.GearGroups_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.GearGroups_2] != DBNull.Value)
                {
                    // Like channel one, the cell must hold a boxed UInt16 for this unboxing cast
                    // to succeed.
                    model.GearGroups_2.Value = (UInt16)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.GearGroups_2];
                }
            }
            else
            {
                model.IsGearGroups_2 = true;
            }
            // Channel two scenes follow, Scene N_2 going to offset 12 + N of the second buffer.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene0_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene0_2] != DBNull.Value)
                {
                    model.Scene0_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene0_2];
                }
            }
            else
            {
                model.IsScene0_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene1_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene1_2] != DBNull.Value)
                {
                    model.Scene1_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene1_2];
                }
            }
            else
            {
                model.IsScene1_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene2_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene2_2] != DBNull.Value)
                {
                    model.Scene2_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene2_2];
                }
            }
            else
            {
                model.IsScene2_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene3_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene3_2] != DBNull.Value)
                {
                    model.Scene3_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene3_2];
                }
            }
            else
            {
                model.IsScene3_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene4_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene4_2] != DBNull.Value)
                {
                    model.Scene4_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene4_2];
                }
            }
            else
            {
                model.IsScene4_2 = true;
            }
            // Scene5_2 becomes offset 17 of the second buffer.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene5_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene5_2] != DBNull.Value)
                {
                    model.Scene5_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene5_2];
                }
            }
            else
            {
                model.IsScene5_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene6_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene6_2] != DBNull.Value)
                {
                    model.Scene6_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene6_2];
                }
            }
            else
            {
                model.IsScene6_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene7_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene7_2] != DBNull.Value)
                {
                    model.Scene7_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene7_2];
                }
            }
            else
            {
                model.IsScene7_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene8_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene8_2] != DBNull.Value)
                {
                    model.Scene8_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene8_2];
                }
            }
            else
            {
                model.IsScene8_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene9_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene9_2] != DBNull.Value)
                {
                    model.Scene9_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene9_2];
                }
            }
            else
            {
                model.IsScene9_2 = true;
            }
            // Scene10_2 becomes offset 22.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene10_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene10_2] != DBNull.Value)
                {
                    model.Scene10_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene10_2];
                }
            }
            else
            {
                model.IsScene10_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene11_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene11_2] != DBNull.Value)
                {
                    model.Scene11_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene11_2];
                }
            }
            else
            {
                model.IsScene11_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene12_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene12_2] != DBNull.Value)
                {
                    model.Scene12_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene12_2];
                }
            }
            else
            {
                model.IsScene12_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene13_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene13_2] != DBNull.Value)
                {
                    model.Scene13_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene13_2];
                }
            }
            else
            {
                model.IsScene13_2 = true;
            }
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene14_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene14_2] != DBNull.Value)
                {
                    model.Scene14_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene14_2];
                }
            }
            else
            {
                model.IsScene14_2 = true;
            }
            // Scene15_2 is the last field loaded and becomes offset 27.
            if (item.FeatureData.Columns.Contains(FeatureSet.Dali102DC.Scene15_2))
            {
                if (item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene15_2] != DBNull.Value)
                {
                    model.Scene15_2.Value = (Byte)item.FeatureData.Rows[0x0][FeatureSet.Dali102DC.Scene15_2];
                }
            }
            else
            {
                model.IsScene15_2 = true;
            }
            // Reached only if every lookup, index and cast above succeeded for both channels.
            model.ResumeEvents();
        }
        // Validate is called whether or not any values were loaded, so the returned clone has been
        // validated on every path that reaches the return.
        model.Validate();
        return model;
    }
    /// <summary>
    /// Produces the saved image of Model. It always builds a FeatureData header carrying FeatureId,
    /// the model's FeatureIdExtension and FeatureVersion. It adds one item per channel only when
    /// Model is valid and allowSaving is true.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var retVal = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model reports an error and returns the header with no items instead of
        // throwing. Callers receive a FeatureData in every case.
        if (Model.IsValid == false)
        {
            // FeatureId is formatted into the shared invalid-data message, and the second argument
            // is passed as null.
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return retVal;
        }
        // With allowSaving false, even a valid model yields only the header, with ItemData left
        // empty.
        if (allowSaving)
        {
            // PopulateData returns both channel tables. Tables[0] is ChannelOneSettings and is the
            // only table taken from this DataSet.
            var dataSet = PopulateData(Model);

            var data = new FeatureItemData
                           {
                               ItemName =
                                   FeatureSet.Dali102DC.
                                   ChannelOneSettings,
                               FeatureData = dataSet.Tables[0x0]
                           };

            // Items are keyed by ItemName. These are the same names SetFeatureData looks up, so a
            // saved image loads back through the same keys and column names, and no Is… flag is
            // set on reload.
            retVal.ItemData.Add(data.ItemName, data);
            // A second DataSet is built, and only its Tables[1] (ChannelTwoSettings) is used. Each
            // item's table therefore comes from a different DataSet built from the same Model.
            dataSet = PopulateData(Model);

            // Channel two item. Adding a second item with the same ItemName would clash, so the
            // two names must stay distinct.
            data = new FeatureItemData
                       {
                           ItemName =
                               FeatureSet.Dali102DC.
                               ChannelTwoSettings,
                           FeatureData = dataSet.Tables[0x1]
                       };

            retVal.ItemData.Add(data.ItemName, data);
        }

        // Returns the header, with two items only when both earlier checks passed.
        return retVal;
    }
    /// <summary>
    /// Issues the two channel requests in order, channel one then channel two. Each is wrapped by
    /// ExecuteReadWriteFunction and tagged with the matching item name.
    /// </summary>
    public override void ReadConfiguration()
    {
        // The cast requires Script to be a DaliChannelTableScript. Any other script type throws
        // InvalidCastException before either request is made.
        var daliScript = (DaliChannelTableScript)Script;
        // The lambda defers the call so ExecuteReadWriteFunction can run it. ReadNode is read when
        // the lambda executes, not when it is created.
        ExecuteReadWriteFunction(() => daliScript.RequestChannelOne(ReadNode), FeatureSet.Dali102DC.ChannelOneSettings);
        // Channel two is requested only after the channel one wrapper has returned.
        ExecuteReadWriteFunction(() => daliScript.RequestChannelTwo(ReadNode), FeatureSet.Dali102DC.ChannelTwoSettings);
    }
    /// <summary>
    /// Serializes Model into two 28-byte buffers, one per channel, and sends channel one before
    /// channel two. The offsets match the row indices HandleFeatureDataReceived reads, so each byte
    /// written here is read back from the same position.
    /// </summary>
    public override void WriteConfiguration()
    {
        var daliScript = (DaliChannelTableScript)Script;
        // BitConverter.GetBytes follows machine byte order, and reversing on little-endian
        // machines yields big-endian order, high byte first. For example, 0x0105 gives {0x05,
        // 0x01}, which is reversed to {0x01, 0x05}.
        var value = BitConverter.GetBytes(Model.GearGroups.Value);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(value);
        }
        // Same conversion for channel two, kept in a separate array so the two buffers do not
        // share gear bytes.
        var value2 = BitConverter.GetBytes(Model.GearGroups_2.Value);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(value2);
        }
        // 28 bytes are 10 single-byte settings, plus 2 gear-group bytes, plus 16 scenes.
        Byte[] data = new Byte[28], data2 = new Byte[28];
        // Offsets 0 to 7 hold power-on level, system failure level, min, max, fade rate, fade
        // time, extended fade base and extended fade multiplier, the same order as the table
        // columns.
        data[0] = Model.PowerOnLevel.Value;
        data[1] = Model.SystemFailureLevel.Value; data[2] = Model.MinLevel.Value; data[3] = Model.MaxLevel.Value;
        data[4] = Model.FadeRate.Value; data[5] = Model.FadeTime.Value; data[6] = Model.ExtendedFadeTimeBase.Value; data[7] = Model.ExtendedFadeTimeMultiplier.Value;
        // Offset 8 is the short address and 9 the operating mode. HandleFeatureDataReceived reads
        // them in the opposite statement order but at these same row indices.
        data[8] = Model.ShortAddress.Value;
        data[9] = Model.OperatingMode.Value;
        // The high byte goes to offset 10 and the low byte to 11. With GearGroups 0x0105 these are
        // 0x01 and 0x05.
        data[10] = value[0x0];
        data[11] = value[0x1];
        // Scene N goes to offset 12 + N, so Scene0 is at 12 and Scene15 lands at 27, the last
        // byte.
        data[12] = Model.Scene0.Value;
        data[13] = Model.Scene1.Value;
        data[14] = Model.Scene2.Value;
        data[15] = Model.Scene3.Value;
        data[16] = Model.Scene4.Value;
        data[17] = Model.Scene5.Value;
        data[18] = Model.Scene6.Value;
        data[19] = Model.Scene7.Value;
        data[20] = Model.Scene8.Value;
        data[21] = Model.Scene9.Value;
        data[22] = Model.Scene10.Value;
        data[23] = Model.Scene11.Value;
        data[24] = Model.Scene12.Value;
        data[25] = Model.Scene13.Value;
        data[26] = Model.Scene14.Value;
        data[27] = Model.Scene15.Value;

        // Channel two uses the identical layout, filled from the _2 properties.
        data2[0] = Model.PowerOnLevel_2.Value;
        data2[1] = Model.SystemFailureLevel_2.Value;
        data2[2] = Model.MinLevel_2.Value;
        data2[3] = Model.MaxLevel_2.Value;
        data2[4] = Model.FadeRate_2.Value;
        data2[5] = Model.FadeTime_2.Value;
        data2[6] = Model.ExtendedFadeTimeBase_2.Value;
        data2[7] = Model.ExtendedFadeTimeMultiplier_2.Value;
        data2[8] = Model.ShortAddress_2.Value;
        data2[9] = Model.OperatingMode_2.Value;
        // Big-endian gear bytes for channel two, high byte at 10 and low byte at 11, as for
        // channel one.
        data2[10] = value2[0x0];
        data2[11] = value2[0x1];
        // Channel two scenes fill offsets 12 to 27 in the same order.
        data2[12] = Model.Scene0_2.Value;
        data2[13] = Model.Scene1_2.Value;
        data2[14] = Model.Scene2_2.Value;
        data2[15] = Model.Scene3_2.Value;
        data2[16] = Model.Scene4_2.Value;
        data2[17] = Model.Scene5_2.Value;
        data2[18] = Model.Scene6_2.Value;
        data2[19] = Model.Scene7_2.Value;
        data2[20] = Model.Scene8_2.Value;
        data2[21] = Model.Scene9_2.Value;
        data2[22] = Model.Scene10_2.Value;
        data2[23] = Model.Scene11_2.Value;
        data2[24] = Model.Scene12_2.Value;
        data2[25] = Model.Scene13_2.Value;
        data2[26] = Model.Scene14_2.Value;
        data2[27] = Model.Scene15_2.Value;

        // The buffers are captured by the lambdas, and channel one is submitted before channel
        // two, each under its item name.
        ExecuteReadWriteFunction(() => daliScript.SendChannelOne(data, WriteNode), FeatureSet.Dali102DC.ChannelOneSettings);
        ExecuteReadWriteFunction(() => daliScript.SendChannelTwo(data2, WriteNode), FeatureSet.Dali102DC.ChannelTwoSettings);
    }
    /// <summary>
    /// Copies received values for one channel into TempModel. featureName selects the channel, and
    /// a name matching neither Values_1 nor Values_2 changes nothing. A field is refreshed when its
    /// Is… flag and IsPartialWrite are both true, or whenever IsReadingDuringPartialWrite is false.
    /// An ordinary read therefore fills every field, while a partial-write read fills only the
    /// flagged ones.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Holds the two gear-group bytes whenever that field is refreshed.
        Byte[] data = null;

        var dataset = new DataTable();
        // Channel one: the table comes from the key FeatureSet.Dali102MC.Values_1. It has one row
        // per buffer byte, with the value in column 0.
        if(featureName == FeatureSet.Dali102DC.Values_1)
        {
            // The same test applies to every block. If the flag and IsPartialWrite are both true,
            // the field is read. If IsReadingDuringPartialWrite is false, the field is read
            // regardless of the flags. Otherwise the TempModel field keeps its value.
            if ((TempModel.IsPowerOnLevel_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                // Each block fetches the table for itself, so the blocks are independent and one
                // can be removed without affecting the others. A full refresh indexes rows 0
                // through 27, so the table needs at least 28 rows.
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Convert.ToByte accepts any convertible numeric cell but throws OverflowException
                // for values outside 0 to 255.
                TempModel.PowerOnLevel.Value = Convert.ToByte(dataset.Rows[0x0].ItemArray[0x0]);
            }
            if ((TempModel.IsSystemFailureLevel_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 1 holds system failure level, matching buffer offset 1.
                TempModel.SystemFailureLevel.Value = Convert.ToByte(dataset.Rows[0x1].ItemArray[0x0]);
            }
            if ((TempModel.IsMinLevel_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 2 is min level.
                TempModel.MinLevel.Value = Convert.ToByte(dataset.Rows[0x2].ItemArray[0x0]);
            }
            if ((TempModel.IsMaxLevel_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 3 is max level.
                TempModel.MaxLevel.Value = Convert.ToByte(dataset.Rows[0x3].ItemArray[0x0]);
            }
            if ((TempModel.IsFadeRate_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 4 is fade rate.
                TempModel.FadeRate.Value = Convert.ToByte(dataset.Rows[0x4].ItemArray[0x0]);
            }
            if ((TempModel.IsFadeTime_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 5 is fade time.
                TempModel.FadeTime.Value = Convert.ToByte(dataset.Rows[0x5].ItemArray[0x0]);
            }
            if ((TempModel.IsExtendedFadeTimeBase_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 6 is the extended fade time base.
                TempModel.ExtendedFadeTimeBase.Value = Convert.ToByte(dataset.Rows[0x6].ItemArray[0x0]);
            }
            if ((TempModel.IsExtendedFadeTimeMultiplier_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Row 7 is the extended fade time multiplier.
                TempModel.ExtendedFadeTimeMultiplier.Value = Convert.ToByte(dataset.Rows[0x7].ItemArray[0x0]);
            }
            if ((TempModel.IsOperatingMode_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Operating mode is at row 9 and short address at row 8. These match offsets 9 and
                // 8 in WriteConfiguration even though the blocks appear in the other order here.
                TempModel.OperatingMode.Value = Convert.ToByte(dataset.Rows[0x9].ItemArray[0x0]);
            }
            if ((TempModel.IsShortAddress_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.ShortAddress.Value = Convert.ToByte(dataset.Rows[0x8].ItemArray[0x0]);
            }
            // Gear groups spans two rows and is rebuilt into a 16-bit value.
            if ((TempModel.IsGearGroups_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                var gear = new Byte[2];
                // Rows 10 and 11 are unboxed with (Byte), unlike the Convert.ToByte used
                // elsewhere, so these two cells must hold boxed Byte values or the cast throws.
                gear[0x0] = (Byte)dataset.Rows[0xa][0x0];
                gear[0x1] = (Byte)dataset.Rows[0xb][0x0];
                data = gear;
                // Row 10 is the high byte, and reversing on little-endian machines makes ToUInt16
                // read it that way. For example, rows 0x01 and 0x05 become {0x05, 0x01}, and
                // ToUInt16 yields 0x0105, the value WriteConfiguration split.
                if (BitConverter.IsLittleEndian)
                {
                    System.Array.Reverse(data);
                }
                // Reads two bytes starting at index 0 of the possibly reversed array.
                var gearGroups = BitConverter.ToUInt16(data, 0x0);
                TempModel.GearGroups.Value = gearGroups;
            }
            // Scene N sits at row 12 + N, from Scene0 at row 0xc (12) through Scene15 at row 0x1b
            // (27).
            if ((TempModel.IsScene0_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene0.Value = Convert.ToByte(dataset.Rows[0xc].ItemArray[0x0]);
            }
            if ((TempModel.IsScene1_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene1.Value = Convert.ToByte(dataset.Rows[0xd].ItemArray[0x0]);
            }
            if ((TempModel.IsScene2_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene2.Value = Convert.ToByte(dataset.Rows[0xe].ItemArray[0x0]);
            }
            if ((TempModel.IsScene3_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene3.Value = Convert.ToByte(dataset.Rows[0xf].ItemArray[0x0]);
            }
            if ((TempModel.IsScene4_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Scene4 is at row 0x10, which is 12 + 4 = 16.
                TempModel.Scene4.Value = Convert.ToByte(dataset.Rows[0x10].ItemArray[0x0]);
            }
            if ((TempModel.IsScene5_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene5.Value = Convert.ToByte(dataset.Rows[0x11].ItemArray[0x0]);
            }
            if ((TempModel.IsScene6_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene6.Value = Convert.ToByte(dataset.Rows[0x12].ItemArray[0x0]);
            }
            if ((TempModel.IsScene7_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene7.Value = Convert.ToByte(dataset.Rows[0x13].ItemArray[0x0]);
            }
            if ((TempModel.IsScene8_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Scene8 is at row 0x14 (20).
                TempModel.Scene8.Value = Convert.ToByte(dataset.Rows[0x14].ItemArray[0x0]);
            }
            if ((TempModel.IsScene9_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene9.Value = Convert.ToByte(dataset.Rows[0x15].ItemArray[0x0]);
            }
            if ((TempModel.IsScene10_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene10.Value = Convert.ToByte(dataset.Rows[0x16].ItemArray[0x0]);
            }
            if ((TempModel.IsScene11_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene11.Value = Convert.ToByte(dataset.Rows[0x17].ItemArray[0x0]);
            }
            if ((TempModel.IsScene12_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Scene12 is at row 0x18 (24).
                TempModel.Scene12.Value = Convert.ToByte(dataset.Rows[0x18].ItemArray[0x0]);
            }
            if ((TempModel.IsScene13_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene13.Value = Convert.ToByte(dataset.Rows[0x19].ItemArray[0x0]);
            }
            if ((TempModel.IsScene14_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                TempModel.Scene14.Value = Convert.ToByte(dataset.Rows[0x1a].ItemArray[0x0]);
            }
            if ((TempModel.IsScene15_1 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_1);
                // Scene15 is at row 0x1b (27), the last row of channel one.
                TempModel.Scene15.Value = Convert.ToByte(dataset.Rows[0x1b].ItemArray[0x0]);
            }
        }

        // Channel two mirrors channel one row for row. It reads from Dali102MC.Values_2, tests the
        // _2 flags, and writes the _2 properties.
        if (featureName == FeatureSet.Dali102DC.Values_2)
        {
            if ((TempModel.IsPowerOnLevel_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.PowerOnLevel_2.Value = Convert.ToByte(dataset.Rows[0x0].ItemArray[0x0]);
            }
            if ((TempModel.IsSystemFailureLevel_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.SystemFailureLevel_2.Value = Convert.ToByte(dataset.Rows[0x1].ItemArray[0x0]);
            }
            if ((TempModel.IsMinLevel_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.MinLevel_2.Value = Convert.ToByte(dataset.Rows[0x2].ItemArray[0x0]);
            }
            if ((TempModel.IsMaxLevel_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.MaxLevel_2.Value = Convert.ToByte(dataset.Rows[0x3].ItemArray[0x0]);
            }
            if ((TempModel.IsFadeRate_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.FadeRate_2.Value = Convert.ToByte(dataset.Rows[0x4].ItemArray[0x0]);
            }
            if ((TempModel.IsFadeTime_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.FadeTime_2.Value = Convert.ToByte(dataset.Rows[0x5].ItemArray[0x0]);
            }
            if ((TempModel.IsExtendedFadeTimeBase_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.ExtendedFadeTimeBase_2.Value = Convert.ToByte(dataset.Rows[0x6].ItemArray[0x0]);
            }
            if ((TempModel.IsExtendedFadeTimeMultiplier_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.ExtendedFadeTimeMultiplier_2.Value = Convert.ToByte(dataset.Rows[0x7].ItemArray[0x0]);
            }
            if ((TempModel.IsOperatingMode_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Operating mode is again row 9 and short address row 8, as on channel one.
                TempModel.OperatingMode_2.Value = Convert.ToByte(dataset.Rows[0x9].ItemArray[0x0]);
            }
            if ((TempModel.IsShortAddress_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.ShortAddress_2.Value = Convert.ToByte(dataset.Rows[0x8].ItemArray[0x0]);
            }
            // Gear groups for channel two, rebuilt from rows 10 and 11 with the same byte order.
            if ((TempModel.IsGearGroups_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                var gear = new Byte[2];
                // These cells must also hold boxed Byte values for the unboxing cast.
                gear[0x0] = (Byte)dataset.Rows[0xa][0x0];
                gear[0x1] = (Byte)dataset.Rows[0xb][0x0];
                data = gear;
                if (BitConverter.IsLittleEndian)
                {
                    // After the reversal, ToUInt16 on a little-endian machine treats row 10 as the
                    // high byte.
                    System.Array.Reverse(data);
                }
                var gearGroups = BitConverter.ToUInt16(data, 0x0);
                TempModel.GearGroups_2.Value = gearGroups;
            }
            // Channel two scenes use the same rows, 12 + N.
            if ((TempModel.IsScene0_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene0_2.Value = Convert.ToByte(dataset.Rows[0xc].ItemArray[0x0]);
            }
            if ((TempModel.IsScene1_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene1_2.Value = Convert.ToByte(dataset.Rows[0xd].ItemArray[0x0]);
            }
            if ((TempModel.IsScene2_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene2_2.Value = Convert.ToByte(dataset.Rows[0xe].ItemArray[0x0]);
            }
            if ((TempModel.IsScene3_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene3_2.Value = Convert.ToByte(dataset.Rows[0xf].ItemArray[0x0]);
            }
            if ((TempModel.IsScene4_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Scene4_2 is at row 0x10 (16).
                TempModel.Scene4_2.Value = Convert.ToByte(dataset.Rows[0x10].ItemArray[0x0]);
            }
            if ((TempModel.IsScene5_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene5_2.Value = Convert.ToByte(dataset.Rows[0x11].ItemArray[0x0]);
            }
            if ((TempModel.IsScene6_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene6_2.Value = Convert.ToByte(dataset.Rows[0x12].ItemArray[0x0]);
            }
            if ((TempModel.IsScene7_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene7_2.Value = Convert.ToByte(dataset.Rows[0x13].ItemArray[0x0]);
            }
            if ((TempModel.IsScene8_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene8_2.Value = Convert.ToByte(dataset.Rows[0x14].ItemArray[0x0]);
            }
            if ((TempModel.IsScene9_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                // Scene9_2 is at row 0x15 (21).
                TempModel.Scene9_2.Value = Convert.ToByte(dataset.Rows[0x15].ItemArray[0x0]);
            }
            if ((TempModel.IsScene10_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene10_2.Value = Convert.ToByte(dataset.Rows[0x16].ItemArray[0x0]);
            }
            if ((TempModel.IsScene11_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene11_2.Value = Convert.ToByte(dataset.Rows[0x17].ItemArray[0x0]);
            }
            if ((TempModel.IsScene12_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene12_2.Value = Convert.ToByte(dataset.Rows[0x18].ItemArray[0x0]);
            }
            if ((TempModel.IsScene13_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene13_2.Value = Convert.ToByte(dataset.Rows[0x19].ItemArray[0x0]);
            }
            if ((TempModel.IsScene14_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                dataset = Script.GetData(FeatureSet.Dali102MC.Values_2);
                TempModel.Scene14_2.Value = Convert.ToByte(dataset.Rows[0x1a].ItemArray[0x0]);
            }
            // Same read as the other blocks, written as one expression. Row 0x1b (27) is the last
            // byte of the channel buffer.
            if ((TempModel.IsScene15_2 && TempModel.IsPartialWrite) || TempModel.IsReadingDuringPartialWrite == false)
            {
                TempModel.Scene15_2.Value = Convert.ToByte(Script.GetData(FeatureSet.Dali102MC.Values_2).Rows[0x1b].ItemArray[0x0]);
            }
        }
    }
    /// <summary>
    /// True only when data.ItemData holds both channel item keys. All stops at the first missing
    /// key.
    /// </summary>
    private static bool CheckIfDataSetSeparatedInDifferentDataSetOrInSingleDataSet(FeatureData data)
    {
        return ((new[] { FeatureSet.Dali102DC.ChannelOneSettings, FeatureSet.Dali102DC.ChannelTwoSettings }).All(data.ItemData.ContainsKey));
    }
    /// <summary>
    /// Builds a DataSet with two single-row tables from the given model: ChannelOneSettings at
    /// index 0 and ChannelTwoSettings at index 1. Column names and types are what SetFeatureData
    /// expects when the image is loaded again.
    /// </summary>
    private DataSet PopulateData(Dali102DCViewModelData model)
    {
        var emptyDataSet = new DataSet();
        // The table name is the channel item name, matching the key GetFeatureData stores it
        // under.
        var dataTable = new DataTable(FeatureSet.Dali102DC.ChannelOneSettings);

        // These column names are the ones SetFeatureData checks with Columns.Contains. The Byte
        // types are what its (Byte) unboxing casts require.
        dataTable.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.MinLevel_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.MaxLevel_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.FadeRate_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.FadeTime_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.ShortAddress_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.OperatingMode_1, typeof(Byte));
        // GearGroups is typed UInt16 so the value survives SetFeatureData's (UInt16) cast on
        // reload.
        dataTable.Columns.Add(FeatureSet.Dali102DC.GearGroups_1, typeof(UInt16));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene0_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene1_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene2_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene3_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene4_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene5_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene6_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene7_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene8_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene9_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene10_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene11_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene12_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene13_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene14_1, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene15_1, typeof(Byte));
        // Rows.Add fills columns by position, so this argument list must stay in the same order as
        // the Columns.Add calls above. A swapped pair would store values under the wrong names or
        // fail when converted to the column type.
        dataTable.Rows.Add(model.PowerOnLevel.Value, model.SystemFailureLevel.Value, model.MinLevel.Value, model.MaxLevel.Value, model.FadeRate.Value,
            model.FadeTime.Value, model.ExtendedFadeTimeBase.Value, model.ExtendedFadeTimeMultiplier.Value, model.ShortAddress.Value, model.OperatingMode.Value,
            model.GearGroups.Value, model.Scene0.Value, model.Scene1.Value, model.Scene2.Value, model.Scene3.Value, model.Scene4.Value, model.Scene5.Value,
            model.Scene6.Value, model.Scene7.Value, model.Scene8.Value, model.Scene9.Value, model.Scene10.Value, model.Scene11.Value, model.Scene12.Value,
            model.Scene13.Value, model.Scene14.Value, model.Scene15.Value);

        // Channel one table at index 0.
        emptyDataSet.Tables.Add(dataTable);

        // Second table for channel two, with the _2 column names and the same column order and
        // types.
        dataTable = new DataTable(FeatureSet.Dali102DC.ChannelTwoSettings);

        dataTable.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.MinLevel_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.MaxLevel_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.FadeRate_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.FadeTime_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.ShortAddress_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.OperatingMode_2, typeof(Byte));
        // UInt16 again, matching the (UInt16) cast used when channel two loads.
        dataTable.Columns.Add(FeatureSet.Dali102DC.GearGroups_2, typeof(UInt16));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene0_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene1_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene2_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene3_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene4_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene5_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene6_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene7_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene8_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene9_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene10_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene11_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene12_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene13_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene14_2, typeof(Byte));
        dataTable.Columns.Add(FeatureSet.Dali102DC.Scene15_2, typeof(Byte));
        // Positional values from the _2 properties, in the same order as the columns just added.
        dataTable.Rows.Add(model.PowerOnLevel_2.Value, model.SystemFailureLevel_2.Value, model.MinLevel_2.Value, model.MaxLevel_2.Value, model.FadeRate_2.Value,
           model.FadeTime_2.Value, model.ExtendedFadeTimeBase_2.Value, model.ExtendedFadeTimeMultiplier_2.Value, model.ShortAddress_2.Value, model.OperatingMode_2.Value,
           model.GearGroups_2.Value, model.Scene0_2.Value, model.Scene1_2.Value, model.Scene2_2.Value, model.Scene3_2.Value, model.Scene4_2.Value, model.Scene5_2.Value,
           model.Scene6_2.Value, model.Scene7_2.Value, model.Scene8_2.Value, model.Scene9_2.Value, model.Scene10_2.Value, model.Scene11_2.Value, model.Scene12_2.Value,
           model.Scene13_2.Value, model.Scene14_2.Value, model.Scene15_2.Value);

        // Channel two ends up at Tables[1], the index GetFeatureData reads for it.
        emptyDataSet.Tables.Add(dataTable);
        return emptyDataSet;
    }
}
