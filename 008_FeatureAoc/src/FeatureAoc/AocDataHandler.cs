/*
 * Converts the AOC feature's view-model state to and from saved feature data, and routes reads and
 * writes to whichever device script is attached. GetFeatureData packs the enabled flag and value
 * into one-row tables keyed by item name. SetFeatureData reads those tables back into a validated
 * clone of the model and leaves the current model untouched. The Read and Write overrides choose a
 * path by testing the runtime type of Script, then queue calls through ExecuteReadWriteFunction
 * tagged with an item name. HandleFeatureDataReceived later copies the returned values into
 * TempModel.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;

namespace FeatureAoc
{
    /// <summary>
    /// Data handler for the AOC feature, serving both file load/save and device read/write.
    /// </summary>
    internal class AocDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        public AocDataHandler(AocViewModel viewModel)
            : base(viewModel, FeatureSet.Aoc)
        {
        }

        /// <summary>
        /// Hides the base Model and TempModel with casts, so a base model that is not
        /// AocViewModelData throws InvalidCastException on first use.
        /// </summary>
        private new AocViewModelData Model { get { return (AocViewModelData)base.Model; } }
        private new AocViewModelData TempModel { get { return (AocViewModelData)base.TempModel; } }

        public bool IsDataValidForSaving()
        {
            return Model.IsValid;
        }

        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The header is built before validation, so an invalid model still yields a
            // FeatureData with id, extension and version but no items, after the error message is
            // raised.
            FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            if (!Model.IsValid)
            {
                InvokeErrorMessage(FeatureGenericStrings.DataHandler_Error_WhileSavingFeatureValues, null);
                return data;
            }

            // With allowSaving false, even a valid model returns only the header.
            if (allowSaving)
            {
                // Each item is a single-row table whose table name, column name and dictionary key
                // are the same name; SetFeatureData reads row 0 of that column back.
                DataTable enabled = new DataTable(FeatureSet.Aoc.Enabled);
                enabled.Columns.Add(FeatureSet.Aoc.Enabled, typeof(bool));
                enabled.Rows.Add(Model.FeatureEnabled);
                FeatureItemData enabledItem = new FeatureItemData { ItemName = FeatureSet.Aoc.Enabled, FeatureData = enabled };
                data.ItemData.Add(enabledItem.ItemName, enabledItem);

                DataTable value = new DataTable(FeatureSet.Aoc.Value);
                value.Columns.Add(FeatureSet.Aoc.Value, typeof(int));
                value.Rows.Add(Model.AocValue.Value);
                FeatureItemData valueItem = new FeatureItemData { ItemName = FeatureSet.Aoc.Value, FeatureData = value };
                data.ItemData.Add(valueItem.ItemName, valueItem);
            }

            return data;
        }

        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            FeatureItemData item;

            // Both items must be present even when only one will be loaded; otherwise an error is
            // raised and null is returned, so callers must handle null.
            if (!data.ItemData.ContainsKey(FeatureSet.Aoc.Enabled) || !data.ItemData.ContainsKey(FeatureSet.Aoc.Value))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
                return null;
            }

            // Changes go to a clone, so Model stays as it was until the caller applies the
            // returned view model.
            AocViewModelData vm = (AocViewModelData)Model.Clone();

            if (allowLoadingEnabled)
            {
                // FeatureEnabled
                item = data.ItemData[FeatureSet.Aoc.Enabled];
                vm.FeatureEnabled = (bool)item.FeatureData.Rows[0][FeatureSet.Aoc.Enabled];
                // PwmEnabled is set to the same loaded value as FeatureEnabled.
                vm.PwmEnabled = vm.FeatureEnabled;  // same status for pwm below
            }

            if (allowLoadingConfiguration && data.ItemData.ContainsKey(FeatureSet.Aoc.Value))
            {
                // aocValue
                item = data.ItemData[FeatureSet.Aoc.Value];
                vm.AocValue.Value = (int)item.FeatureData.Rows[0][FeatureSet.Aoc.Value];
                // The PWM width is recomputed from the loaded value so the clone's width matches
                // its new AOC value.
                vm.PwmWidth = AocUtility.CalculatePwmWidthValue(vm);
            }

            // Validation runs even when both load flags are false, so the returned clone always
            // carries a fresh validation state.
            vm.Validate();

            return vm;
        }

        public override void ReadEnabled()
        {
            // AocFeatureScript is tested before PwmFeatureScript; if Script is neither, no read is
            // queued.
            AocFeatureScript aocScript;
            if ((aocScript = Script as AocFeatureScript) != null)
                ExecuteReadWriteFunction(() => aocScript.ResetAocEnabledNode(ReadNode), FeatureSet.Aoc.Enabled);
            else
            {
                PwmFeatureScript aocPwmScript;
                if ((aocPwmScript = Script as PwmFeatureScript) != null)
                    ExecuteReadWriteFunction(() => aocPwmScript.RequestEnabled(ReadNode), FeatureSet.Aoc.Enabled);
            }
        }

        public override void ReadConfiguration()
        {
            AocFeatureScript aocScript;
            if ((aocScript = Script as AocFeatureScript) != null)
                ExecuteReadWriteFunction(() => aocScript.ResetAocValueNode(ReadNode), FeatureSet.Aoc.Value);
            else
            {
                AocCommunication aocPwmScriptV1;
                AocLedScript aocPwmScriptV2;
                // An AocCommunication script reads the value and then the PWM settings. An
                // AocLedScript also resets the ALO features between those two calls. The PWM
                // results are handled under PwmCtrl.
                if ((aocPwmScriptV1 = Script as AocCommunication) != null)
                {
                    ExecuteReadWriteFunction(() => aocPwmScriptV1.RequestValue(ReadNode), FeatureSet.Aoc.Value);
                    ExecuteReadWriteFunction(() => aocPwmScriptV1.ResetPwm(ReadNode), FeatureSet.Aoc.PwmCtrl);
                }
                else if ((aocPwmScriptV2 = Script as AocLedScript) != null)
                {
                    ExecuteReadWriteFunction(() => aocPwmScriptV2.RequestValue(ReadNode), FeatureSet.Aoc.Value);
                    ExecuteReadWriteFunction(() => aocPwmScriptV2.ResetAloFeatures(ReadNode), FeatureSet.Aoc.AloEnabled);
                    ExecuteReadWriteFunction(() => aocPwmScriptV2.ResetPwm(ReadNode), FeatureSet.Aoc.PwmCtrl);
                }
            }
        }

        public override void WriteEnabled()
        {
            // The enabled flag written comes from Model, not TempModel.
            AocFeatureScript aocScript;
            if ((aocScript = Script as AocFeatureScript) != null)
                ExecuteReadWriteFunction(() => aocScript.QueueEnabledChange(Model.FeatureEnabled, WriteNode), FeatureSet.Aoc.Enabled);
            else
            {
                PwmFeatureScript aocPwmScript;
                if ((aocPwmScript = Script as PwmFeatureScript) != null)
                    ExecuteReadWriteFunction(() => aocPwmScript.RequestEnabledChange(Model.FeatureEnabled, WriteNode), FeatureSet.Aoc.Enabled);
            }
        }

        public override void WriteConfiguration()
        {
            OutputToggleNode scriptLsb;
            AocFeatureScript aocScript;
            AocCommunication aocPwmScriptV1;
            AocLedScript aocPwmScriptV2;

            // OutputToggleNode takes precedence and writes the value only while the feature is
            // enabled; it never writes PWM settings.
            if ((scriptLsb = Script as OutputToggleNode) != null)
            {
                if (Model.FeatureEnabled)
                    ExecuteReadWriteFunction(() => scriptLsb.QueueAocValueChange(Model.AocValue.Value, WriteNode), FeatureSet.Aoc.Value);
            }
            else if ((aocScript = Script as AocFeatureScript) != null)
                ExecuteReadWriteFunction(() => aocScript.QueueAocValueChange(Model.AocValue.Value, WriteNode), FeatureSet.Aoc.Value);
            else if ((aocPwmScriptV1 = Script as AocCommunication) != null)
            {
                ExecuteReadWriteFunction(() => aocPwmScriptV1.RequestValueChange(Model.AocValue.Value, WriteNode), FeatureSet.Aoc.Value);
                // The PWM write follows the value write and sends the enabled flag with the width
                // computed in SetFeatureData.
                ExecuteReadWriteFunction(() => aocPwmScriptV1.RequestPwmChange(Model.FeatureEnabled, Model.PwmWidth, WriteNode), FeatureSet.Aoc.PwmCtrl);
            }
            else if ((aocPwmScriptV2 = Script as AocLedScript) != null)
            {
                ExecuteReadWriteFunction(() => aocPwmScriptV2.RequestValueChange(Model.AocValue.Value, WriteNode), FeatureSet.Aoc.Value);
                ExecuteReadWriteFunction(() => aocPwmScriptV2.RequestPwmChange(Model.FeatureEnabled, Model.PwmWidth, WriteNode), FeatureSet.Aoc.PwmCtrl);
            }
        }

#pragma warning disable IDE0060 // Remove unused parameter
        /// <summary>
        /// Called once per item name after a queued read; the values it receives land in TempModel.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            if (featureName == FeatureSet.Aoc.Enabled)
            {
                // While TempModel.IsAocWrite is set, a received enabled flag is dropped and
                // TempModel keeps its current value.
                if (TempModel.IsAocWrite)
                    return;
                DataTable data = Script.GetData(featureName);
                TempModel.FeatureEnabled = data.Rows[0].Field<bool>(FeatureSet.Aoc.Enabled);
            }
            else if (featureName == FeatureSet.Aoc.Value)
            {
                if (TempModel.IsAocWrite)
                    return;
                DataTable data = Script.GetData(featureName);
                // A SixteenBitChannelNode script accepts every reading. Other scripts drop a
                // reading equal to AocSetting.RegisterInValidValue, and TempModel then keeps its
                // previous value.
                bool isApp = Script is SixteenBitChannelNode;
                int readValue = data.Rows[0].Field<int>(FeatureSet.Aoc.Value);
                bool outRange = isApp ? false : readValue == AocSetting.RegisterInValidValue;
                if (outRange)
                    return;
                TempModel.AocValue.Value = data.Rows[0].Field<int>(FeatureSet.Aoc.Value);
            }
            else if (featureName == FeatureSet.Aoc.PwmCtrl)
            {
                if (TempModel.IsAocWrite)
                    return;
                // A PwmCtrl notification carries no table of its own, so period, width and enabled
                // are fetched as three separate items. The period is stored in Model, while width
                // and enabled go to TempModel.
                DataTable data = Script.GetData(FeatureSet.Aoc.PwmPeriod);
                Model.PwmPeriod = data.Rows[0].Field<int>(FeatureSet.Aoc.PwmPeriod);
                data = Script.GetData(FeatureSet.Aoc.PwmPulseWidth);
                TempModel.PwmWidth = data.Rows[0].Field<int>(FeatureSet.Aoc.PwmPulseWidth);
                data = Script.GetData(FeatureSet.Aoc.PwmEnabled);
                TempModel.PwmEnabled = data.Rows[0].Field<bool>(FeatureSet.Aoc.PwmEnabled);
            }
            else if (featureName == FeatureSet.Aoc.AloValue)
            {
                // The ALO branches are not gated by IsAocWrite, so they update TempModel even
                // during a write.
                DataTable data = Script.GetData(featureName);
                TempModel.AloValue = (int)data.Rows[0][FeatureSet.Aoc.AloValue];
            }
            else if (featureName == FeatureSet.Aoc.AloEnabled)
            {
                DataTable data = Script.GetData(featureName);
                TempModel.AloEnabled = (bool)data.Rows[0][FeatureSet.Aoc.AloEnabled];
            }
            else if (featureName == FeatureSet.Aoc.AloPwmEnabled)
            {
                DataTable data = Script.GetData(featureName);
                TempModel.AloPwmEnabled = (bool)data.Rows[0][FeatureSet.Aoc.AloPwmEnabled];
            }
        }
#pragma warning restore IDE0060 // Remove unused parameter
    }
}
