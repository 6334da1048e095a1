/*
 * Moves the self-contained emergency settings between the view model, a saved file made of named
 * DataTables, and the device through a NetworkLayoutFeature script. GetFeatureData builds three
 * file items and SetFeatureData reads them back onto a clone of the model. ReadConfiguration asks
 * the script to refresh the node, after which HandleFeatureDataReceived copies the device tables
 * into TempModel. WriteConfiguration sends six setting bytes, then the battery capacity and type
 * only when their flags allow. Region, self-test mode and battery type are byte keys in the model
 * and on the device, but are saved in the file as the strings those keys map to in the defaults
 * tables.
 */
#undef DEBUG
using System.Data;
using System.Linq;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using FeatureSelfContainedEmergency;

using Utility;

class SelfContainedEmergencyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public SelfContainedEmergencyDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.SelfContainedEmergency)
    {
    }

    private SelfContainedEmergencyViewModelData ViewModelData => (SelfContainedEmergencyViewModelData)Model;

    private SelfContainedEmergencyViewModelData TempViewModelData 
        => (SelfContainedEmergencyViewModelData)TempModel;

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

         // On invalid data an error is raised and featureData goes back with no items, so a caller
         // gets an empty feature rather than null.
         if (!ViewModelData.IsValid)
         {
             string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
             InvokeErrorMessage(message, null);
             return featureData;
        }

        // When allowSaving is false the result carries only the id, extension and version, with no
        // item tables.
        if(allowSaving) 
        {
            // The columns are added in the same order as the bytes in
            // GetSelfContainedEmergencyValues, and Rows.Add fills them by position, so a column
            // added here needs a matching value at the same place in the row below.
            var featureValueData = new DataTable(FeatureSet.SelfContainedEmergency.Values);
            featureValueData.Columns.Add(FeatureSet.SelfContainedEmergency.EmOutputPowerPct, typeof(byte));
            featureValueData.Columns.Add(FeatureSet.SelfContainedEmergency.EmRegion, typeof(string));
            featureValueData.Columns.Add(FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime, typeof(byte));
            featureValueData.Columns.Add(FeatureSet.SelfContainedEmergency.EmSelfTestMode, typeof(string));
            featureValueData.Columns.Add(FeatureSet.SelfContainedEmergency.EmFunctionTestInterval, typeof(byte));
            featureValueData.Columns.Add(FeatureSet.SelfContainedEmergency.EmDurationTestInterval, typeof(byte));

            // Region and self-test mode are written as the strings found under their byte keys in
            // the defaults tables, while the other four values stay bytes to match the byte
            // columns.
            featureValueData.Rows.Add(ViewModelData.EmOutputPowerPct.Value, SelfContainedEmergencyViewModelDefaults.RegionDefaults[ViewModelData.EmRegion.Value],
                ViewModelData.EmDurationTestAcceptTime.Value, SelfContainedEmergencyViewModelDefaults.SelfTestModeDefaults[ViewModelData.EmSelfTestMode.Value],
                ViewModelData.EmFunctionTestInterval.Value, ViewModelData.EmDurationTestInterval.Value);
            
       
            var featureItem = new FeatureItemData() { ItemName = FeatureSet.SelfContainedEmergency.Values, FeatureData = featureValueData };

            var batteryTypeData = new DataTable(FeatureSet.SelfContainedEmergency.EmBatteryType);
            batteryTypeData.Columns.Add(FeatureSet.SelfContainedEmergency.EmBatteryType, typeof(string));
            batteryTypeData.Rows.Add(SelfContainedEmergencyViewModelDefaults.BatteryTypeDefaults[ViewModelData.EmBatteryType.Value]);

            var batteryType = new FeatureItemData() { ItemName = FeatureSet.SelfContainedEmergency.EmBatteryType, FeatureData = batteryTypeData };

            var nonDetectableBatteryCapacity = new DataTable(FeatureSet.SelfContainedEmergency.EmBatteryCapacity);
            nonDetectableBatteryCapacity.Columns.Add(FeatureSet.SelfContainedEmergency.EmBatteryCapacity, typeof(string));
            // The capacity is stored as whatever string the model's GetBatteryCapacity returns;
            // SetFeatureData maps it back to a key through GetBatteryCapacityOptions.
            nonDetectableBatteryCapacity.Rows.Add(ViewModelData.GetBatteryCapacity());

            var batteryCapacity = new FeatureItemData() { ItemName = FeatureSet.SelfContainedEmergency.EmBatteryCapacity, FeatureData = nonDetectableBatteryCapacity };
               
            featureData.ItemData.Add(featureItem.ItemName, featureItem);
            featureData.ItemData.Add(batteryCapacity.ItemName, batteryCapacity);
            featureData.ItemData.Add(batteryType.ItemName, batteryType);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        // Only the Values item is checked here; the battery type and capacity items are read by
        // key further down without a check.
        if (!data.ItemData.ContainsKey(FeatureSet.SelfContainedEmergency.Values))
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string caption = null;
            InvokeErrorMessage(message, caption);
            return null;
        }

        // Changes go onto a clone, so the live model is left untouched and the caller decides
        // whether to use the returned copy.
        var modifiedModel = (SelfContainedEmergencyViewModelData)ViewModelData.Clone();

        if (allowLoadingConfiguration)
        {
            var featureItem = data.ItemData[FeatureSet.SelfContainedEmergency.Values];

            // The cell is unboxed straight to byte, which works because GetFeatureData stores this
            // column as typeof(byte).
            modifiedModel.EmOutputPowerPct.Value = (byte) featureItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmOutputPowerPct];
            var regionValue = featureItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmRegion].ToString();

            // Reverse lookup from the saved string to its key; if no entry matches, FirstOrDefault
            // yields a default pair and its default key is assigned.
            modifiedModel.EmRegion.Value = SelfContainedEmergencyViewModelDefaults.RegionDefaults.FirstOrDefault(region => region.Value == regionValue).Key;

            modifiedModel.EmDurationTestAcceptTime.Value =
                (byte) featureItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime];

            var selfTestModeValue = featureItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmSelfTestMode].ToString();

            modifiedModel.EmSelfTestMode.Value =
                SelfContainedEmergencyViewModelDefaults.SelfTestModeDefaults.FirstOrDefault(selfTestMode => selfTestMode.Value == selfTestModeValue).Key;

            modifiedModel.EmFunctionTestInterval.Value =
                (byte) featureItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmFunctionTestInterval];

            modifiedModel.EmDurationTestInterval.Value =
                (byte) featureItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestInterval];

            var batteryTypeItem = data.ItemData[FeatureSet.SelfContainedEmergency.EmBatteryType];
            var batteryType = batteryTypeItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryType].ToString();


            modifiedModel.EmBatteryType.Value =
                SelfContainedEmergencyViewModelDefaults.BatteryTypeDefaults.FirstOrDefault(
                    type => type.Value == batteryType).Key;

            var capacityItem = data.ItemData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity];
            var capacityValue =
                capacityItem.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryCapacity].ToString();


            // Capacity is resolved after the battery type has been set on the same clone, so
            // GetBatteryCapacityOptions is called on the clone in its updated state.
            modifiedModel.EmBatteryCapacity.Value = GetBatteryCapacity(modifiedModel, capacityValue);
        }

        // Validation runs even when no configuration was loaded, so the returned clone always has
        // its validity refreshed.
        modifiedModel.Validate();
        return modifiedModel;
    }

    public override void ReadConfiguration()
    {
        // Without a NetworkLayoutFeature script there is nothing to read from, so the call
        // silently does nothing.
        var emergencyScript = Script as NetworkLayoutFeature;
        if (emergencyScript == null)
            return;

        ExecuteReadWriteFunction(() => {
            // The values arrive later through HandleFeatureDataReceived, not as a result of this
            // call.
            emergencyScript.RefreshNode(ReadNode);
        }, FeatureSet.SelfContainedEmergency.Values);
    }

    public override void WriteConfiguration()
    {
        var emergencyScript = Script as NetworkLayoutFeature;
        if (emergencyScript == null)
            return;

        ExecuteReadWriteFunction(() =>
        {
            // The six setting bytes are always written first, before the optional battery writes
            // below.
            emergencyScript.SetValues(GetSelfContainedEmergencyValues(), WriteNode);
        }, FeatureSet.SelfContainedEmergency.Values);

        // Capacity is written to the device only when manual selection is enabled.
        if (ViewModelData.EnableManualSelection)
        {
            ExecuteReadWriteFunction(() =>
            {
                emergencyScript.SetBatteryCapacity(ViewModelData.EmBatteryCapacity.Value, WriteNode);
            }, FeatureSet.SelfContainedEmergency.EmBatteryCapacity);
        }

        // Battery type is written only when the model marks it as configurable.
        if (ViewModelData.BatteryTypeConfigurableProperty)
        {
            ExecuteReadWriteFunction(() =>
            {
                emergencyScript.SetBatteryType(ViewModelData.EmBatteryType.Value, WriteNode);
            }, FeatureSet.SelfContainedEmergency.EmBatteryType);
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the Values notification triggers an update, yet it also reads the capacity and
        // battery type tables, so all three are expected to be available by then.
        if (featureName == FeatureSet.SelfContainedEmergency.Values)
        {
            var dataTable = Script.GetData(FeatureSet.SelfContainedEmergency.Values);

            TempViewModelData.EmOutputPowerPct.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmOutputPowerPct];
            // Unlike the file format, the device table holds region as a byte key, so no string
            // lookup is needed here.
            TempViewModelData.EmRegion.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmRegion];
            TempViewModelData.EmDurationTestAcceptTime.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime];
            TempViewModelData.EmSelfTestMode.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmSelfTestMode];
            TempViewModelData.EmFunctionTestInterval.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmFunctionTestInterval];
            TempViewModelData.EmDurationTestInterval.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestInterval];

            dataTable = Script.GetData(FeatureSet.SelfContainedEmergency.EmBatteryCapacity);
            TempViewModelData.EmBatteryCapacity.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryCapacity];

            dataTable = Script.GetData(FeatureSet.SelfContainedEmergency.EmBatteryType);
            TempViewModelData.EmBatteryType.Value = (byte)dataTable.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryType];
        }
    }

    #region Private Methods
    /// <summary>
    /// Turns a saved capacity string back into its key by searching the model's capacity options;
    /// an unmatched string gives the default key of the pair type.
    /// </summary>
    private static byte GetBatteryCapacity(SelfContainedEmergencyViewModelData model, string capacityValue)
    {
        var batteryCapacity = model.GetBatteryCapacityOptions().FirstOrDefault(x => x.Value == capacityValue);

        return batteryCapacity.Key;

    }

    /// <summary>
    /// Packs the settings in a fixed order: 0 output power, 1 region, 2 duration test accept time,
    /// 3 self-test mode, 4 function test interval, 5 duration test interval. SetValues receives
    /// them in this order.
    /// </summary>
    private byte[] GetSelfContainedEmergencyValues()
    {
        byte[] bytes = new byte[6];
        bytes[0] = ViewModelData.EmOutputPowerPct.Value;
        bytes[1] = ViewModelData.EmRegion.Value;
        bytes[2] = ViewModelData.EmDurationTestAcceptTime.Value;
        bytes[3] = ViewModelData.EmSelfTestMode.Value;
        bytes[4] = ViewModelData.EmFunctionTestInterval.Value;
        bytes[5] = ViewModelData.EmDurationTestInterval.Value;

        return bytes;
    }
    #endregion
}
