/*
 * Moves one feature's load-specification settings between a view model, a saved file's item tables
 * and a device script. GetFeatureData packs three flags, a power limit and a minimum lamp
 * detection dim level into one-row DataTables keyed by item name. SetFeatureData reads the same
 * keys back into a copy of the model. ReadConfiguration and ReadEnabled start device reads under a
 * tag name, and HandleFeatureDataReceived matches those names to copy the script's tables into the
 * temporary model. WriteConfiguration packs the values into three bytes for the script.
 */
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeLoadSpecification;
using Utility;

internal class SrBridgeLoadSpecificationDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Shift that moves the power limit's high byte into the low eight bits; WriteConfiguration
    /// pairs it with a 0xFF mask.
    /// </summary>
    private const int FIRST_BYTE_SHIFT = 8;

    /// <summary>
    /// Typed view of the shared Model; the cast throws if Model holds any other view model type.
    /// </summary>
    private SrBridgeLoadSpecificationViewModelData ModelData => (SrBridgeLoadSpecificationViewModelData)Model;

    /// <summary>
    /// Typed view of TempModel, which HandleFeatureDataReceived fills from device reads, kept apart
    /// from Model.
    /// </summary>
    private SrBridgeLoadSpecificationViewModelData ModelDataTemp => (SrBridgeLoadSpecificationViewModelData)TempModel;

    public SrBridgeLoadSpecificationDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.SrBridgeLoadSpecification) { }

    /// <summary>
    /// Save readiness is the model's own IsValid flag, which GetFeatureData checks again before
    /// building items.
    /// </summary>
    public bool IsDataValidForSaving() => Model.IsValid;
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Created first so that both the invalid path and the allowSaving false path return an
        // object that is identified but has no items.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!ModelData.IsValid)
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string title = null;

            InvokeErrorMessage(message, title);

            return data;
        }

        if (allowSaving)
        {
            // Construct enabled feature item info
            DataTable dataTableEnabledFeatures = new DataTable(FeatureSet.SrBridgeLoadSpecification.EnabledFeatures);
            // Each item is a one-column, one-row table whose table name, column name and
            // dictionary key are the same string, and SetFeatureData reads it back by that name
            // from row 0.
            dataTableEnabledFeatures.Columns.Add(FeatureSet.SrBridgeLoadSpecification.EnabledFeatures, typeof(bool));
            // The EnabledFeatures item carries LFITEnabled, not FeatureEnabled, which goes into
            // the separate Enabled item below.
            dataTableEnabledFeatures.Rows.Add(ModelData.LFITEnabled);

            FeatureItemData featureItemDataEnabledFeatures = new FeatureItemData
            {
                ItemName = FeatureSet.SrBridgeLoadSpecification.EnabledFeatures,
                FeatureData = dataTableEnabledFeatures
            };

            data.ItemData.Add(featureItemDataEnabledFeatures.ItemName, featureItemDataEnabledFeatures);

            // Construct feature enable item info
            DataTable dataTableEnabled = new DataTable(FeatureSet.SrBridgeLoadSpecification.Enabled);
            dataTableEnabled.Columns.Add(FeatureSet.SrBridgeLoadSpecification.Enabled, typeof(bool));
            dataTableEnabled.Rows.Add(ModelData.FeatureEnabled);

            FeatureItemData featureItemDataEnabled = new FeatureItemData
            {
                ItemName = FeatureSet.SrBridgeLoadSpecification.Enabled,
                FeatureData = dataTableEnabled
            };

            data.ItemData.Add(featureItemDataEnabled.ItemName, featureItemDataEnabled);

            // Construct power limit info
            DataTable dataTablePowerLimit = new DataTable(FeatureSet.SrBridgeLoadSpecification.PowerLimit);
            dataTablePowerLimit.Columns.Add(FeatureSet.SrBridgeLoadSpecification.PowerLimit, typeof(int));
            // The plain int is stored, not the PowerLimit wrapper, so SetFeatureData unboxes it
            // with an (int) cast.
            dataTablePowerLimit.Rows.Add(ModelData.PowerLimit.Value);

            FeatureItemData featureItemDataPowerLimit = new FeatureItemData
            {
                ItemName = FeatureSet.SrBridgeLoadSpecification.PowerLimit,
                FeatureData = dataTablePowerLimit
            };

            data.ItemData.Add(featureItemDataPowerLimit.ItemName, featureItemDataPowerLimit);

            // Construct minimum lamp detect dim level item info
            DataTable dataTableMLDDim = new DataTable(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel);
            // The column is typed byte, so the stored value unboxes with the (byte) cast in
            // SetFeatureData and could not with an int cast.
            dataTableMLDDim.Columns.Add(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel, typeof(byte));
            dataTableMLDDim.Rows.Add(ModelData.MinimumLampDetectionDimLevel.Value);

            FeatureItemData featureItemDataMLDDim = new FeatureItemData
            {
                ItemName = FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel,
                FeatureData = dataTableMLDDim
            };

            data.ItemData.Add(featureItemDataMLDDim.ItemName, featureItemDataMLDDim);

            // Construct minimum lamp detect dim level enabled item info
            DataTable dataTableMLDDimEn = new DataTable(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled);
            dataTableMLDDimEn.Columns.Add(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled, typeof(bool));
            dataTableMLDDimEn.Rows.Add(ModelData.MinimumLampDetectionDimLevelEnabled);

            FeatureItemData featureItemDataMLDDimEn = new FeatureItemData
            {
                ItemName = FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled,
                FeatureData = dataTableMLDDimEn
            };

            data.ItemData.Add(featureItemDataMLDDimEn.ItemName, featureItemDataMLDDimEn);
        }

        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Clone model in order to be rolled back when config loading is disallowed
        SrBridgeLoadSpecificationViewModelData viewModelData = (SrBridgeLoadSpecificationViewModelData)ModelData.Clone();

        // Update values
        if (allowLoadingEnabled)
        {
            // A file without the Enabled item leaves all three flags as they were cloned from
            // Model.
            if (data.ItemData.ContainsKey(FeatureSet.SrBridgeLoadSpecification.Enabled))
            {
                viewModelData.LFITEnabled = (bool)data.ItemData[FeatureSet.SrBridgeLoadSpecification.EnabledFeatures].FeatureData.Rows[0][FeatureSet.SrBridgeLoadSpecification.EnabledFeatures];
                viewModelData.FeatureEnabled = (bool)data.ItemData[FeatureSet.SrBridgeLoadSpecification.Enabled].FeatureData.Rows[0][FeatureSet.SrBridgeLoadSpecification.Enabled];
                viewModelData.MinimumLampDetectionDimLevelEnabled = (bool)data.ItemData[FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled].FeatureData.Rows[0][FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled];
            }
        }

        if (allowLoadingConfiguration)
        {
            // Both configuration values are assigned between SuspendEvents and ResumeEvents.
            // PowerLimit is set through its Value and the dim level byte through its own Value.
            viewModelData.SuspendEvents();

            viewModelData.PowerLimit.Value = (int)data.ItemData[FeatureSet.SrBridgeLoadSpecification.PowerLimit].FeatureData.Rows[0][FeatureSet.SrBridgeLoadSpecification.PowerLimit];

            viewModelData.MinimumLampDetectionDimLevel.Value = (byte)data.ItemData[FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel].FeatureData.Rows[0][FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel];

            viewModelData.ResumeEvents();
        }

        // Runs in every case, even when neither flag allowed loading, so the returned copy's
        // validity matches its final values.
        viewModelData.Validate();

        return viewModelData;
    }

    /// <summary>
    /// featureName is the tag that the read methods below pass to ExecuteReadWriteFunction. Each
    /// branch pulls the matching tables from Script by item name and copies row 0 into TempModel,
    /// not Model.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Update save data object
        if (featureName == FeatureSet.SrBridgeLoadSpecification.Enabled)
        {
            DataTable enabledDataTable = Script.GetData(FeatureSet.SrBridgeLoadSpecification.Enabled);

            ModelDataTemp.FeatureEnabled = enabledDataTable.Rows[0].Field<bool>(FeatureSet.SrBridgeLoadSpecification.Enabled);

            // An Enabled notification also reads the EnabledFeatures table in the same branch, so
            // both flags are refreshed together.
            DataTable enabledFeaturesDataTable = Script.GetData(FeatureSet.SrBridgeLoadSpecification.EnabledFeatures);

            ModelDataTemp.LFITEnabled = enabledFeaturesDataTable.Rows[0].Field<bool>(FeatureSet.SrBridgeLoadSpecification.EnabledFeatures);
        }

        if (featureName == FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled)
        {
            DataTable enabledMLDDimDataTable = Script.GetData(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled);

            ModelDataTemp.MinimumLampDetectionDimLevelEnabled = enabledMLDDimDataTable.Rows[0].Field<bool>(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled);
        }

        // ***** Update view model ***** //
        if (featureName == FeatureSet.SrBridgeLoadSpecification.Values)
        {
            DataTable powerLimitDataTable = Script.GetData(FeatureSet.SrBridgeLoadSpecification.PowerLimit);

            // Field<int> throws InvalidCastException if the script's column holds another type,
            // and indexing Rows[0] throws on an empty table.
            ModelDataTemp.PowerLimit.Value = powerLimitDataTable.Rows[0].Field<int>(FeatureSet.SrBridgeLoadSpecification.PowerLimit);

            DataTable minimumLampDetectionDimLevelTable = Script.GetData(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel);

            ModelDataTemp.MinimumLampDetectionDimLevel.Value = minimumLampDetectionDimLevelTable.Rows[0].Field<byte>(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel);
        }
    }

    public override void ReadConfiguration()
    {
        SrBridgeLoadScriptBase script = (SrBridgeLoadScriptBase)Script;
        // The Values tag is the same name HandleFeatureDataReceived checks before reading
        // PowerLimit and MinimumLampDetectionDimLevel.
        ExecuteReadWriteFunction(() => script.ReadLoadSpecification(ReadNode), FeatureSet.SrBridgeLoadSpecification.Values);
    }

    public override void ReadEnabled()
    {
        // Enabled flags are read only when Script is a LoadSpecificationAltScript; for any other
        // script this method does nothing.
        if (Script is LoadSpecificationAltScript srBridgeLoadSpecificationScriptV2)
        {
            // Two separate reads, tagged Enabled and MinimumLampDetectionDimLevelEnabled, line up
            // with the two flag branches in HandleFeatureDataReceived.
            ExecuteReadWriteFunction(() => srBridgeLoadSpecificationScriptV2.Read_Enabled(ReadNode), FeatureSet.SrBridgeLoadSpecification.Enabled);
            ExecuteReadWriteFunction(() => srBridgeLoadSpecificationScriptV2.Read_MinimumLampDetectionDimLevelEnabled(ReadNode), FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled);
        }
    }

    public override void WriteConfiguration()
    {
        SrBridgeLoadScriptBase script = (SrBridgeLoadScriptBase)Script;

        // Write the power limit node data to the test device
        int powerLimit = ModelData.PowerLimit.Value;
        // Big-endian split in which the shift binds tighter than the mask, giving (powerLimit >>
        // 8) & 0xFF. For 300 (0x012C) the MSB is 0x01 and the LSB 0x2C. Bits above the low 16 are
        // dropped, so 70000 (0x11170) sends 0x11 and 0x70.
        byte powerLimitMSB = (byte)(powerLimit >> FIRST_BYTE_SHIFT & 0xFF);
        byte powerLimitLSB = (byte)(powerLimit & 0xFF);
        // Despite its name, the array holds three bytes in this order: power limit high byte,
        // power limit low byte, then the dim level.
        byte[] minimumLampDetectionDimLevel = new byte[]
        {
            powerLimitMSB,
            powerLimitLSB,
            ModelData.MinimumLampDetectionDimLevel.Value
        };

        // Uses the same Values tag as ReadConfiguration for the whole three-byte write.
        ExecuteReadWriteFunction(() => script.WriteLoadSpecification(minimumLampDetectionDimLevel, WriteNode), FeatureSet.SrBridgeLoadSpecification.Values);
    }

    public override void WriteEnabled()
    {
        // Sends only Model.FeatureEnabled, and only for a LoadSpecificationAltScript. The LFIT and
        // dim-level enabled flags are not written by this method.
        if (Script is LoadSpecificationAltScript srBridgeLoadSpecificationScriptV2)
            ExecuteReadWriteFunction(() => srBridgeLoadSpecificationScriptV2.Write_Enabled(Model.FeatureEnabled, WriteNode), FeatureSet.SrBridgeLoadSpecification.Enabled);
    }
}
