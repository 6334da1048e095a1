/*
 * Maps a 1–10 V minimum-dim-level feature between its view model, saved feature files and the
 * device script. GetFeatureData turns the current Model into a FeatureData holding one single-row
 * DataTable per item. Items are keyed by name and gated by the model's Has* flags and its feature
 * version. SetFeatureData first converts incoming data to the model's version and clones Model,
 * then fills, validates and returns the clone, so Model itself is never changed by a load.
 * ReadConfiguration, ReadEnabled, WriteConfiguration and WriteEnabled pass typed script calls,
 * tagged with item names, to ExecuteReadWriteFunction. HandleFeatureDataReceived copies results
 * that arrive under those same names into TempModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Configuration;
using System.Collections.Specialized;
using System.Globalization;
using Utility;
using FeatureGenerics.Interfaces;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using FeatureGenerics;

/// <summary>
/// Implementation of IFileDataHandler interface.
/// </summary>
class MinDimLevelOneToTenVoltDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Gets Model
    /// </summary>
    /// <exception cref="InvalidCastException">Model has wrong type</exception>
    private new MinDimLevel1To10VViewModelData Model
    {
        get
        {
            // A hard cast rather than `as`, so a model of the wrong type fails here and not later
            // as a null reference.
            return (MinDimLevel1To10VViewModelData)base.Model;
        }
    }

    /// <summary>
    /// Gets TempModel.
    /// </summary>
    /// <exception cref="InvalidCastException">Tempmodel has wrong type</exception>
    private new MinDimLevel1To10VViewModelData TempModel
    {
        get
        {
            return (MinDimLevel1To10VViewModelData)base.TempModel;
        }
    }

    /// <summary>
    /// Initializes an instance of MinDimLevelOneToTenVoltDataHandler.
    /// </summary>
    /// <param name="model">current model</param>
    public MinDimLevelOneToTenVoltDataHandler(MinDimLevel1To10VViewModel model)
        : base(model, FeatureSet.MinDimLevelOneToTenVolt)
    {
    }

    #region IFileDataHandler implementation
    /// <summary>
    /// Checks if data can be saved.
    /// </summary>
    /// <returns>true if data can be saved; otherwise false.</returns>
    public bool IsDataValidForSaving()
    {
        // GetFeatureData repeats this same check and returns null when it fails, so a caller that
        // skips this method still gets no data from an invalid model.
        return Model.IsValid;
    }

    /// <summary>
    /// Fills feature-data-object.
    /// </summary>
    /// <param name="allowSaving">Not used.</param>
    /// <returns>Feauture data</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // An invalid model is reported through InvokeErrorMessage and yields null, so callers of
        // GetFeatureData must handle a null result.
        if (!Model.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string detailText = null;
            InvokeErrorMessage(errorMessage, detailText);
            return null;
        }

        // The model's own version is written into the data; SetFeatureData later compares it with
        // the loading model's version to choose conversion and table layout.
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // The table and its only column both take the item name; the load path reads the value
        // back by that column name.
        if (Model.HasEnabled)
        {                
            DataTable enabledTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
            enabledTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));
            enabledTable.Rows.Add(Model.FeatureEnabled);
            FeatureItemData enabledData = new FeatureItemData();
            enabledData.ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled;
            enabledData.FeatureData = enabledTable;

            featureData.ItemData.Add(enabledData.ItemName, enabledData);
        }

        // MinDimLevel is written unconditionally, because CheckData rejects any loaded data that
        // lacks this item.
        DataTable minDimLevelTable = new DataTable();
        minDimLevelTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, typeof(int));
        minDimLevelTable.Rows.Add(Model.LightLevel.Value);
        FeatureItemData minDimLevelData = new FeatureItemData
        {
            ItemName = FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel,
            FeatureData = minDimLevelTable
        };

        featureData.ItemData.Add(minDimLevelData.ItemName, minDimLevelData);

        // The column type must stay byte, because SetFeatureData unboxes the cell with a (byte)
        // cast, which fails for any other boxed type.
        if (Model.HasCurveSelection)
        {
            DataTable curveSelectionTable = new DataTable();
            curveSelectionTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
            curveSelectionTable.Rows.Add(Model.CurveSelection.Value);
            FeatureItemData curveSelectionData = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.CurveSelection,
                FeatureData = curveSelectionTable
            };

            featureData.ItemData.Add(curveSelectionData.ItemName, curveSelectionData);
        }

        if (Model.HasDimToOff)
        {
            // From version 12 the dim-to-off item holds only its flag, and the fade times go into
            // a separate FadeOnOffValues item when HasFadeOnFadeOff is set. Below 12, all three
            // values share one DimToOffValues table. SetFeatureData splits on the same version
            // boundary.
            if (Model.FeatureVersion >= 12)
            {
                DataTable dimToOffTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
                dimToOffTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
                dimToOffTable.Rows.Add(Model.EnabledDimToOff.Value);

                FeatureItemData dimToOffData = new FeatureItemData
                {
                    ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues,
                    FeatureData = dimToOffTable
                };
                featureData.ItemData.Add(dimToOffData.ItemName, dimToOffData);
                if (Model.HasFadeOnFadeOff)
                {
                    DataTable fadePowerOnTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.FadeOnOffValues);
                    fadePowerOnTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(string));
                    fadePowerOnTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(string));
                    // Fade times are stored as the text that FadeTimeDefaults holds for the
                    // model's key, not as raw numbers. The load path maps that text back to a key
                    // by case-insensitive matching.
                    var fadeTimeDefaults = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
                    string fadeOnTime = fadeTimeDefaults[Model.FadeOnTime.Value];
                    string fadeOffTime = fadeTimeDefaults[Model.FadeOffTime.Value];
                    fadePowerOnTable.Rows.Add(fadeOnTime, fadeOffTime);
                    FeatureItemData fadeOnOffData = new FeatureItemData
                    {
                        ItemName = FeatureSet.MinDimLevelOneToTenVolt.FadeOnOffValues,
                        FeatureData = fadePowerOnTable
                    };

                    featureData.ItemData.Add(fadeOnOffData.ItemName, fadeOnOffData);
                }
            }
            else
            {
                // Older layout: flag, fade-on text and fade-off text as three columns of a single
                // row.
                DataTable dimToOffTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
                dimToOffTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
                dimToOffTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(string));
                dimToOffTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(string));
                var fadeTimeDefaults = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
                string fadeOnTime = fadeTimeDefaults[Model.FadeOnTime.Value];
                string fadeOffTime = fadeTimeDefaults[Model.FadeOffTime.Value];
                dimToOffTable.Rows.Add(Model.EnabledDimToOff.Value, fadeOnTime, fadeOffTime);

                FeatureItemData dimToOffData = new FeatureItemData
                {
                    ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues,
                    FeatureData = dimToOffTable
                };
                featureData.ItemData.Add(dimToOffData.ItemName, dimToOffData);
            }
        }

        // Only the fast-fade flag goes to the file; the threshold is written as its own item
        // below, though the device sends both in one message.
        if (Model.HasFastFade)
        {
            DataTable fastFadeOnOffTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
            fastFadeOnOffTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
            fastFadeOnOffTable.Rows.Add(Model.EnabledFastFade.Value);

            FeatureItemData fastFadeOnOffData = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
                FeatureData = fastFadeOnOffTable
            };
            featureData.ItemData.Add(fastFadeOnOffData.ItemName, fastFadeOnOffData);                
        }

        if (Model.HasDimOffThreshold)
        {
            DataTable dimOffThresholdTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues);
            dimOffThresholdTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues, typeof(string));
            // The threshold is saved as one of two named strings: 0 becomes DimOff_05 and any
            // other value becomes DimOff_10. On load, only an exact DimOff_10 gives 1, so a
            // threshold of 2 would be saved as DimOff_10 and read back as 1.
            if (Model.EnabledDimtoOffthreshold == 0)
            {
                dimOffThresholdTable.Rows.Add(FeatureSet.MinDimLevelOneToTenVolt.DimOff_05);
            }
            else
            {
                dimOffThresholdTable.Rows.Add(FeatureSet.MinDimLevelOneToTenVolt.DimOff_10);
            }
            
            FeatureItemData dimOffThresholdData = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues,
                FeatureData = dimOffThresholdTable
            };
            featureData.ItemData.Add(dimOffThresholdData.ItemName, dimOffThresholdData);
        }

        // Only a value of exactly 1 emits these items here, while SetFeatureData and
        // WriteConfiguration test for any non-zero value.
        if (Model.HasMinDimCurrentLevel == 1)
        {
            DataTable minDimCurrentLevelTable = new DataTable();
            minDimCurrentLevelTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
            minDimCurrentLevelTable.Rows.Add(Model.MinDimCurrentLevel.Value);
            FeatureItemData minDimCurrentLevelData = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel,
                FeatureData = minDimCurrentLevelTable
            };

            featureData.ItemData.Add(minDimCurrentLevelData.ItemName, minDimCurrentLevelData);

            // The enable value is written beside the level because SetFeatureData looks it up
            // without a ContainsKey check whenever MinDimCurrentLevel is present.
            DataTable enableMinDimCurrentLevelTable = new DataTable();
            enableMinDimCurrentLevelTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
            enableMinDimCurrentLevelTable.Rows.Add(Model.EnableMinDimCurrentLevel.Value);
            FeatureItemData enableMinDimCurrentLevelData = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel,
                FeatureData = enableMinDimCurrentLevelTable
            };

            featureData.ItemData.Add(enableMinDimCurrentLevelData.ItemName, enableMinDimCurrentLevelData);
        }

        return featureData;
    }

    /// <summary>
    /// Reads received temo data.
    /// </summary>
    /// <param name="data"> The featur data to be loaded.</param>
    /// <param name="allowLoadingEnabled"> The flag for feature enabled.</param>
    /// <param name="allowLoadingConfiguration">Flag for configuration.</param>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        
        // This is the loading model's version, not the file's; it is both the conversion target
        // and the version that picks the table layouts below.
        int featureVersion = Model.FeatureVersion;
        IFeatureConversion conv = new MinDimLevelConverter();


        // The conversion's result is not taken from the call, so the steps below read whatever
        // `data` holds afterwards.
        if (conv.ConversionPossible(data, featureVersion))
        {
            List<string> log = new List<string>();
            try
            {
                conv.ConvertData(data, featureVersion, log);
            }
            catch (Exception)
            {

                // Any exception thrown during conversion is reported as invalid loaded data, and
                // loading stops with null.
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
                InvokeErrorMessage(errorMessage, null);
                return null;
            }
        }
        else
        {
            // When no conversion applies, version-8 files, and files of version 11 or lower loaded
            // into a model of 12 or higher, are reported as invalid data. Anything else is
            // reported as an unsupported version. For example, a version-10 file loaded into a
            // version-12 model gives LoadedDataIsNotValid, while a version-13 file gives
            // UnsupportedDataVersion.
            if (data.FeatureVersion == 8)
            {
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
                InvokeErrorMessage(errorMessage, null);
                return null;
            }
            else if (Model.FeatureVersion >= 12 && data.FeatureVersion <= 11)
            {
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
                InvokeErrorMessage(errorMessage, null);
                return null;
            }
            else
            {
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion);
                InvokeErrorMessage(errorMessage, null);
                return null;
            }
        }

        

        // All values are read into a clone, so every failure below returns null with Model left as
        // it was.
        MinDimLevel1To10VViewModelData tempModel = (MinDimLevel1To10VViewModelData)Model.Clone();
        
        
        // CheckData confirms the MinDimLevel item is present before the unguarded lookup below,
        // and rejects a DimToOffValues item without a dim-to-off flag column while the model
        // supports dim to off.
        if(!CheckData(data, tempModel)){
            return null;
        }
        
        // Each item table is expected to hold at least one row; a table with no rows makes Rows[0]
        // throw instead of reporting an error.
        FeatureItemData minDimLevelData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel];
        tempModel.LightLevel.Value = (int)minDimLevelData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel];
                    
        // An item that is present but unsupported by this model is skipped silently, and a missing
        // item leaves the cloned value in place.
        if(data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
        {
            if (Model.HasEnabled)
            {
                FeatureItemData enabledData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.Enabled];
                tempModel.FeatureEnabled = (bool)enabledData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.Enabled];
            }
        }
        
        if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection))
        {
            if (Model.HasCurveSelection)
            {
                FeatureItemData curveSelectionData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
                tempModel.CurveSelection.Value = (byte)curveSelectionData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
            }
        }

        // Mirrors the version split in GetFeatureData, using the model's version because the data
        // has already been converted to it.
        if (featureVersion >= 12)
        {
            if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
            {
                if (Model.HasDimToOff)
                {
                    FeatureItemData dimToOffData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];
                    tempModel.EnabledDimToOff.Value = (bool)dimToOffData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff];
                }
            }

            // FadeOnOffValues is read only when the model also supports fade on/off, matching the
            // condition under which GetFeatureData writes it.
            if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.FadeOnOffValues) && Model.HasFadeOnFadeOff)
            {
                FeatureItemData fadeOnOffData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.FadeOnOffValues];
                // Both sides are lowered with the invariant culture so the match ignores case. A
                // null cell would throw on ToLower.
                string fadeOnTime = System.Data.DataRowExtensions.Field<string>(fadeOnOffData.FeatureData.Rows[0], FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime).ToLower(CultureInfo.InvariantCulture);
                string fadeOffTime = System.Data.DataRowExtensions.Field<string>(fadeOnOffData.FeatureData.Rows[0], FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime).ToLower(CultureInfo.InvariantCulture);

                var fadeTimeDefaults = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
                // If no text matches, FirstOrDefault returns a default pair, so the fade time
                // silently becomes the key type's default (zero for a numeric key).
                tempModel.FadeOnTime.Value = fadeTimeDefaults.FirstOrDefault(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOnTime).Key;
                tempModel.FadeOffTime.Value = fadeTimeDefaults.FirstOrDefault(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOffTime).Key;
            }
        }
        else
        {
            // In the older layout the fade columns must exist inside DimToOffValues; CheckData
            // verifies only the flag column.
            if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
            {
                if (Model.HasDimToOff)
                {
                    FeatureItemData dimToOffData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];
                    tempModel.EnabledDimToOff.Value = (bool)dimToOffData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff];
                    string fadeOnTime = System.Data.DataRowExtensions.Field<string>(dimToOffData.FeatureData.Rows[0], FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime).ToLower(CultureInfo.InvariantCulture);
                    string fadeOffTime = System.Data.DataRowExtensions.Field<string>(dimToOffData.FeatureData.Rows[0], FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime).ToLower(CultureInfo.InvariantCulture);
                    var fadeTimeDefaults = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
                    tempModel.FadeOnTime.Value = fadeTimeDefaults.FirstOrDefault(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOnTime).Key;
                    tempModel.FadeOffTime.Value = fadeTimeDefaults.FirstOrDefault(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOffTime).Key;
                }
            }
        }
        
        if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues))
        {
            if (Model.HasFastFade)
            {
                FeatureItemData fastFadeOnOffData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues];
                tempModel.EnabledFastFade.Value = (bool)fastFadeOnOffData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade];

            }
        }

        // Only an exact, case-sensitive DimOff_10 sets the threshold to 1; any other string,
        // including DimOff_05, sets it to 0.
        if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues))
        {
            if (Model.HasDimOffThreshold)
            {
                FeatureItemData dimOfThresholdData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues];
                string dimOfThresholdDefault = (string)dimOfThresholdData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues];
                if (dimOfThresholdDefault == FeatureSet.MinDimLevelOneToTenVolt.DimOff_10)
                {
                    tempModel.EnabledDimtoOffthreshold = 1;
                }
                else
                {
                    tempModel.EnabledDimtoOffthreshold = 0;
                }
            }
        }


        // The current level and its enable value are read as a pair. The enable item must be
        // present whenever MinDimCurrentLevel is, or the lookup throws.
        if (featureVersion >= 8)
        {
            if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel))
            {
                if (Model.HasMinDimCurrentLevel != 0)
                {
                    FeatureItemData minDimCurrentLevelData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel];
                    tempModel.MinDimCurrentLevel.Value = (int)minDimCurrentLevelData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel];
                    FeatureItemData enableMinDimCurrentLevelData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel];
                    tempModel.EnableMinDimCurrentLevel.Value = (int)enableMinDimCurrentLevelData.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel];

                }                    
            }
        }

        // Validate runs on the clone; this method does not inspect the result itself and returns
        // the clone for the caller to accept.
        tempModel.Validate();
        return tempModel;
    }
    #endregion IFileDataHandler implementation

    #region override members
    /// <summary>
    /// Handles data.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // The table fetched from the script for the named read is the one parsed by the matching
        // branch below.
        DataTable dataTable = Script.GetData(featureName);
        System.Collections.Specialized.NameValueCollection appSettings = ConfigurationManager.AppSettings;

        // Each received value stores ClearConfiguration=False in the executable's configuration.
        // The setting is removed before it is added so the key is never duplicated. RefreshSection
        // makes later AppSettings reads see the saved value instead of the cached one.
        Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        configuration.AppSettings.Settings.Remove("ClearConfiguration");
        configuration.AppSettings.Settings.Add("ClearConfiguration", "False");
        configuration.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection("appSettings");

        // Branches match on the item name and write into TempModel, not Model; the first match
        // returns, and an unknown name changes only the configuration setting.
        if (featureName == FeatureSet.MinDimLevelOneToTenVolt.Enabled)
        {
            TempModel.FeatureEnabled = (bool)dataTable.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.Enabled];
            return;
        }

        if (featureName == FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel)
        {
            TempModel.LightLevel.Value = dataTable.Rows[0].Field<int>(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
            return;
        }

        if (featureName == FeatureSet.MinDimLevelOneToTenVolt.CurveSelection)
        {
            TempModel.CurveSelection.Value = dataTable.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
            return;
        }

        // Unlike the file format, the device table carries the fade times as byte keys, so no text
        // lookup is needed here.
        if (featureName == FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues)
        {
            TempModel.EnabledDimToOff.Value = dataTable.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff);
            TempModel.FadeOnTime.Value = dataTable.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime);
            TempModel.FadeOffTime.Value = dataTable.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime);
            return;
        }
        // One FastFadeValues reply carries both the fast-fade flag and the dim-to-off threshold,
        // matching the single read and write used for either feature.
        if (featureName == FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues)
        {
            TempModel.EnabledFastFade.Value = dataTable.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade);
            TempModel.EnabledDimtoOffthreshold = dataTable.Rows[0].Field<int>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold);
            return;
        }

        if (featureName == FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel)
        {
            TempModel.MinDimCurrentLevel.Value = dataTable.Rows[0].Field<int>(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
            TempModel.EnableMinDimCurrentLevel.Value = dataTable.Rows[0].Field<int>(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel.ToString());
            return;
        }
    }
    /// <summary>
    /// Reads configuration.
    /// </summary>
    public override void ReadConfiguration()
    {
        // Read gating uses TempModel's flags, while ReadEnabled gates on Model.HasEnabled; each
        // call carries the item name that HandleFeatureDataReceived dispatches on.
        if (TempModel.HasCurveSelection)
        {
            ExecuteReadWriteFunction(() => ((CurveSelectionFeature)Script).RefreshCurveSelection(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        }

        // The minimum dim level is always read, whatever the model's flags.
        ExecuteReadWriteFunction(() => ((MinDimLevelFeature)Script).BuildFeatureTable(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);

        if (TempModel.HasDimToOff)
        {
            ExecuteReadWriteFunction(() => ((DimToOffFeature)Script).RefreshDimToOffValues(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        }

        // A single fast-fade read serves both fast fade and the threshold, so it is queued if
        // either is supported.
        if (TempModel.HasFastFade || TempModel.HasDimOffThreshold)
        {
            ExecuteReadWriteFunction(() => ((FastFadeDevice)Script).QueueFastFadeRead(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
        }

        // The read is queued only for a value of exactly 1, while WriteConfiguration writes for
        // any non-zero value.
        if (TempModel.HasMinDimCurrentLevel == 1)
        {
            ExecuteReadWriteFunction(() => ((MinDimLevelDevice)Script).QueueMinDimLevelRead(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        }
    }

    /// <summary>
    /// Reads Feature enabled.
    /// </summary>
    /// <exception cref="InvalidCastException">Model has wrong type.</exception>
    public override void ReadEnabled()
    {
        if (Model.HasEnabled)
        {
            ExecuteReadWriteFunction(() => ((EnabledFeatureHandler)Script).RefreshEnabled(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.Enabled);
        }
    }

    /// <summary>
    /// Writes configuration.
    /// </summary>
    public override void WriteConfiguration()
    {

        // Values written come from Model, while the gating flags come from TempModel. The minimum
        // dim level is always written first.
        ExecuteReadWriteFunction(() => ((MinDimLevelFeature)Script).ApplyMinDimLevel(Model.LightLevel.Value, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);

        if (TempModel.HasCurveSelection)
        {
            ExecuteReadWriteFunction(() => ((CurveSelectionFeature)Script).SaveCurveSelection(TempModel.CurveSelection.Value, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        }
        if (TempModel.HasDimToOff)
        {
            // The payload is three bytes: flag (1 or 0), fade-on key, fade-off key. For example,
            // enabled with keys 3 and 5 gives {0x01, 0x03, 0x05}.
            byte[] values = new byte[] {
                this.Model.EnabledDimToOff.Value == true ? (byte)0x01 : (byte)0x00,
                this.Model.FadeOnTime.Value,
                this.Model.FadeOffTime.Value,
            };
            ExecuteReadWriteFunction(() => ((DimToOffFeature)Script).SaveDimToOffValues(values, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        }
        if (TempModel.HasFastFade || TempModel.HasDimOffThreshold)
        {
            // The payload is two bytes: fast-fade flag, then threshold. Convert.ToByte throws
            // OverflowException for a threshold outside 0–255.
            byte[] values = new byte[] {
                this.Model.EnabledFastFade.Value == true ? (byte)0x01 : (byte)0x00,
                Convert.ToByte(this.Model.EnabledDimtoOffthreshold)
            };
            ExecuteReadWriteFunction(() => ((FastFadeDevice)Script).QueueFastFadeWrite(values, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
        }
        if (TempModel.HasMinDimCurrentLevel != 0)
        {
            ExecuteReadWriteFunction(() =>
            {
                // The level is read inside the lambda, so the value used is the one current when
                // the queued function runs.
                int minDimCurrentLevel = this.Model.MinDimCurrentLevel.Value;

                // The level is split big-endian into high and low bytes, for example 300 gives
                // 0x01, 0x2C. The masks keep each byte within 0–255, so bits above 16 are dropped:
                // 70000 gives 0x11, 0x70.
                byte[] values = new byte[] {
                    Convert.ToByte((minDimCurrentLevel >> 8) & 0xFF),
                    Convert.ToByte(minDimCurrentLevel & 0xFF),
                    Convert.ToByte(this.Model.EnableMinDimCurrentLevel.ToString())
                };
                ((MinDimLevelDevice)Script).QueueMinDimLevelWrite(values, WriteNode);
            }, FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        }
    }

    /// <summary>
    /// Writes Feature enabled.
    /// </summary>
    /// <exception cref="InvalidCastException">Model has wrong type.</exception>
    public override void WriteEnabled()
    {
        // Gated on Model.HasEnabled, the same flag that ReadEnabled and GetFeatureData use.
        if (Model.HasEnabled)
        {
            ExecuteReadWriteFunction(() => ((EnabledFeatureHandler)Script).ApplyEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.Enabled);
        }
    }
    #endregion override members

    /// <summary>
    /// Checks the data and temp model names.
    /// </summary>
    /// <param name="data">The data to be set.</param>
    /// <param name="tempModel">The initial model.</param>
    /// <returns>True if the data and model is valid.</returns>
    private bool CheckData(FeatureData data, MinDimLevel1To10VViewModelData tempModel)
    {

        // Without a MinDimLevel item the load is rejected with a loading-values error, since
        // SetFeatureData reads that item unconditionally.
        if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel))
        {
            var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            var detailText = null as string;
            InvokeErrorMessage(errorMessage, detailText);
            return false;
        }

        // The flag comes from the clone, which still holds Model's capabilities, so the check
        // follows what the loading model supports and not the file.
        if (tempModel.HasDimToOff)
        {
            if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
            {
                FeatureItemData fadePowerOnData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];
                // Only the presence of the flag column is checked; its value is read on load.
                if (!fadePowerOnData.FeatureData.Columns.Contains(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff))
                {
                    InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                    return false;
                }
            }
        }

        return true;
    }
}
