/*
 * Moves a multi-configuration-mode setting between the feature model, saved feature data and a
 * device script. SetFeatureData builds a validated clone of the model from loaded FeatureData, and
 * GetFeatureData packs the model's configuration mode into a one-row DataTable for saving.
 * ReadConfiguration asks the script for the mode and the per-mode values, and
 * HandleFeatureDataReceived copies whatever arrives into TempModel rather than Model. The
 * testValue flag links these paths: once loading or saving sets it, received per-mode values are
 * no longer copied.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using System.Linq;
using Utility;

namespace FeatureMultiConfigMode
{
    public class MultiConfigModeDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        public MultiConfigModeDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.MultiConfigMode)
        { }

        /// <summary>
        /// Typed view of the base Model; the cast throws if the base holds any other data class.
        /// </summary>
        private MultiConfigModeViewModelData model
        {
            get
            {
                return (MultiConfigModeViewModelData)this.Model;
            }
        }

        /// <summary>
        /// Typed view of the base TempModel, which receives values read back from the device
        /// script.
        /// </summary>
        private MultiConfigModeViewModelData tempModel
        {
            get
            {
                return (MultiConfigModeViewModelData)this.TempModel;
            }
        }

        /// <summary>
        /// Only ever assigned true in this class, so once set it stays set for the handler's
        /// lifetime and blocks configurationModeChanged in HandleFeatureDataReceived.
        /// </summary>
        private bool testValue;

        public bool IsDataValidForSaving()
        {
            return this.Model.IsValid;
        }

        /// <summary>
        /// Returns a new model object and leaves Model itself untouched; on a failed key check it
        /// reports an error and returns null, so callers must handle null.
        /// </summary>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            if (!IsDataValidForLoading(data))
            {
                var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
                var exceptionInfo = (string)null;

                this.InvokeErrorMessage(errorMessage, exceptionInfo);

                return null;
            }

            // Working on a clone means a cast or row error partway through leaves the live model
            // unchanged.
            var clone = (MultiConfigModeViewModelData)this.Model.Clone();

            // Events stay suspended while several values change, so listeners see one consistent
            // update after ResumeEvents instead of one per field.
            clone.SuspendEvents();

            if (allowLoadingConfiguration)
            {
                // IsDataValidForLoading has guaranteed this key exists; the unboxing cast needs
                // the cell to hold a byte exactly, and Rows[0] throws on an empty table.
                clone.ConfigurationMode.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.ConfigurationMode].FeatureData.Rows[0][FeatureSet.MultiConfigMode.ConfigurationMode];
            }

            // Each per-mode item is optional: a present key overwrites the clone's value, while a
            // missing key keeps the value cloned from Model and sets testValue.
            if (allowLoadingEnabled)
            {
                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf207))
                {
                    clone.OneOf207.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.OneOf207].FeatureData.Rows[0][FeatureSet.MultiConfigMode.OneOf207];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.TwoOf207))
                {
                    clone.TwoOf207.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.TwoOf207].FeatureData.Rows[0][FeatureSet.MultiConfigMode.TwoOf207];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.ThreeOf207))
                {
                    clone.ThreeOf207.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.ThreeOf207].FeatureData.Rows[0][FeatureSet.MultiConfigMode.ThreeOf207];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.FourOf207))
                {
                    clone.FourOf207.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.FourOf207].FeatureData.Rows[0][FeatureSet.MultiConfigMode.FourOf207];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf209TC))
                {
                    clone.OneOf209TC.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.OneOf209TC].FeatureData.Rows[0][FeatureSet.MultiConfigMode.OneOf209TC];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.TwoOf209TC))
                {
                    clone.TwoOf209TC.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.TwoOf209TC].FeatureData.Rows[0][FeatureSet.MultiConfigMode.TwoOf209TC];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf209RGBWAF))
                {
                    clone.OneOf209RGBWAF.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.OneOf209RGBWAF].FeatureData.Rows[0][FeatureSet.MultiConfigMode.OneOf209RGBWAF];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY))
                {
                    clone.OneOf209RGBWAFPlusXY.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY].FeatureData.Rows[0][FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC))
                {
                    clone.OneOf207PlusOneOf209TC.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC].FeatureData.Rows[0][FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC];
                }
                else
                {
                    testValue = true;
                }
            }

            // Validate runs after events resume so the returned clone carries its final validity,
            // which IsDataValidForSaving and GetFeatureData later read through IsValid.
            clone.ResumeEvents();

            clone.Validate();

            return clone;
        }

        /// <summary>
        /// Always returns a FeatureData carrying the id, extension and version; when the model is
        /// invalid or allowSaving is false it has no items.
        /// </summary>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            var newFeatureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

            // An invalid model is reported through InvokeErrorMessage and still yields the empty
            // FeatureData instead of null or an exception.
            if (!this.model.IsValid)
            {
                var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
                var exceptionInfo = (string)null;

                this.InvokeErrorMessage(errorMessage, exceptionInfo);

                return newFeatureData;
            }

            if (allowSaving)
            {
                // The table, its single byte column and the item key all share the
                // ConfigurationMode name, which is the shape SetFeatureData reads back with
                // Rows[0][ConfigurationMode].
                var dataTable = new DataTable(FeatureSet.MultiConfigMode.ConfigurationMode);

                dataTable.Columns.Add(FeatureSet.MultiConfigMode.ConfigurationMode, typeof(byte));

                dataTable.Rows.Add(this.model.ConfigurationMode.Value);

                FeatureItemData itemdata = new FeatureItemData()
                {
                    ItemName = FeatureSet.MultiConfigMode.ConfigurationMode,
                    FeatureData = dataTable
                };

                newFeatureData.ItemData.Add(itemdata.ItemName, itemdata);

                // Only the configuration mode item goes into the saved data; the per-mode values
                // are checked here but not added, and any of them equal to 1 sets testValue.
                if (this.model.OneOf207.Value == 1
                    || this.model.TwoOf207.Value == 1
                    || this.model.ThreeOf207.Value == 1
                    || this.model.FourOf207.Value == 1
                    || this.model.OneOf209TC.Value == 1
                    || this.model.TwoOf209TC.Value == 1
                    || this.model.OneOf209RGBWAF.Value == 1
                    || this.model.OneOf209RGBWAFPlusXY.Value == 1
                    || this.model.OneOf207PlusOneOf209TC.Value == 1)
                {
                    testValue = true;
                }
            }

            return newFeatureData;
        }

        /// <summary>
        /// Issues two script reads, each tagged with the feature name that
        /// HandleFeatureDataReceived later matches against.
        /// </summary>
        public override void ReadConfiguration()
        {
            var script = (MultiConfigModeScript)this.Script;

            ExecuteReadWriteFunction(() =>
            {
                script.ReadValues(this.ReadNode);
            }, FeatureSet.MultiConfigMode.ConfigurationMode);

            ExecuteReadWriteFunction(() =>
            {
                script.ReadConfigurationValues(this.ReadNode);
            }, FeatureSet.MultiConfigMode.MultiConfigValues);

        }

        public override void WriteConfiguration()
        {
            // Only the configuration mode is sent, packed as a one-byte array.
            var daliScript = (MultiConfigModeScript)this.Script;
            byte[] configData = new byte[1];
            configData[0] = this.model.ConfigurationMode.Value;

            ExecuteReadWriteFunction(() =>
            {
                daliScript.WriteValues(configData, this.WriteNode);
            }, FeatureSet.MultiConfigMode.ConfigurationMode);
        }

        /// <summary>
        /// Received values go into TempModel, so Model only changes through whatever code elsewhere
        /// takes values from TempModel.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {

            if (featureName == FeatureSet.MultiConfigMode.ConfigurationMode)
            {
                // GetData is expected to return at least one row with a byte column of this name;
                // Field<byte> throws on DBNull.
                DataTable configurationMode = this.Script.GetData(FeatureSet.MultiConfigMode.ConfigurationMode);
                this.tempModel.ConfigurationMode.Value = configurationMode.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.ConfigurationMode);
            }

            // The per-mode values are copied only while testValue is still false, i.e. before any
            // load with missing items or any save with a value of 1.
            if (this.testValue == false)
            {
                if (featureName == FeatureSet.MultiConfigMode.MultiConfigValues)
                {
                    this.configurationModeChanged();
                }
            }
        }

        /// <summary>
        /// Pulls nine separate tables from the script, one per mode, each read through row 0 of a
        /// byte column named after its key, so an empty table or null cell stops the copy partway.
        /// </summary>
        private void configurationModeChanged()
        {
            DataTable dtOneOf207 = this.Script.GetData(FeatureSet.MultiConfigMode.OneOf207);
            DataTable dtOneOf209TC = this.Script.GetData(FeatureSet.MultiConfigMode.OneOf209TC);
            DataTable dtTwoOf207 = this.Script.GetData(FeatureSet.MultiConfigMode.TwoOf207);
            DataTable dtTwoOf209TC = this.Script.GetData(FeatureSet.MultiConfigMode.TwoOf209TC);
            DataTable dtThreeOf207 = this.Script.GetData(FeatureSet.MultiConfigMode.ThreeOf207);
            DataTable dtFourOf207 = this.Script.GetData(FeatureSet.MultiConfigMode.FourOf207);

            DataTable dtOneOf209RGBWAF = this.Script.GetData(FeatureSet.MultiConfigMode.OneOf209RGBWAF);
            DataTable dtOneOf209RGBWAFPlusXY = this.Script.GetData(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY);

            DataTable dtOneOf207PlusOneOf209TC = this.Script.GetData(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC);

            this.tempModel.OneOf207.Value = dtOneOf207.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf207);
            this.tempModel.TwoOf207.Value = dtTwoOf207.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.TwoOf207);
            this.tempModel.ThreeOf207.Value = dtThreeOf207.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.ThreeOf207);
            this.tempModel.FourOf207.Value = dtFourOf207.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.FourOf207);

            this.tempModel.OneOf209TC.Value = dtOneOf209TC.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf209TC);
            this.tempModel.TwoOf209TC.Value = dtTwoOf209TC.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.TwoOf209TC);

            this.tempModel.OneOf209RGBWAF.Value = dtOneOf209RGBWAF.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf209RGBWAF);
            this.tempModel.OneOf209RGBWAFPlusXY.Value = dtOneOf209RGBWAFPlusXY.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY);

            this.tempModel.OneOf207PlusOneOf209TC.Value = dtOneOf207PlusOneOf209TC.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC);
        }

        /// <summary>
        /// ConfigurationMode is the only required item; All over this one-element array is true
        /// exactly when that key is present, and the per-mode items stay optional.
        /// </summary>
        private static bool IsDataValidForLoading(FeatureData data)
        {
            var necessaryItems = new[]
            { FeatureSet.MultiConfigMode.ConfigurationMode };

            return necessaryItems.All(data.ItemData.ContainsKey);
        }
    }
}
