/*
 * Moves five Fcc settings (the enabled flag, test id, ZigBee channel, transmit power and light
 * level) between the view model, saved FeatureData tables and the feature script. GetFeatureData
 * packs the current model into one-row tables keyed by item name. SetFeatureData turns such tables
 * back into a validated clone of the model, which it returns rather than applying.
 * HandleFeatureDataReceived copies values fetched from the script into TempModel, while the write
 * methods send values taken from Model. The privileges passed in decide whether the enabled flag
 * and the configuration are written, or only read back around a write.
 */
using System;
using System.Linq;
using System.Data;
using Utility;
using FeatureFcc;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

class FccDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Both casts throw InvalidCastException if the base holds a model of another type; ModelData
    /// reads Model, which the writes use, and TempModelData reads TempModel, which received values
    /// fill.
    /// </summary>
    private FccViewModelData ModelData => (FccViewModelData)Model;
    private FccViewModelData TempModelData => (FccViewModelData)TempModel;

    /// <summary>
    /// Only the two write methods consult this, to decide whether Enabled or the configuration may
    /// be written or must be read instead.
    /// </summary>
    private readonly PrivilegesData _privilegesData;

    public FccDataHandler(FeatureViewModel viewModel, PrivilegesData privilegesData) : base(viewModel, FeatureSet.Fcc)
    {
        _privilegesData = privilegesData;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // After reporting the error, an invalid model yields a FeatureData with its id, extension
        // and version but no items, rather than throwing.
        if (!ModelData.IsValid)
        {
            InvokeErrorMessage(FeatureFccStrings.DataHandler_Error_WhileGettingFeatureValues, null);
            return featureData;
        }

        // With allowSaving false the result also carries no items.
        if (allowSaving)
        {
            // Each item is a DataTable named after the item, with one column of the same name and
            // exactly one row; SetFeatureData reads back row 0 of that column.
            FeatureItemData enabledItem = new FeatureItemData()
            {
                ItemName = FeatureSet.Fcc.Enabled,
                FeatureData = new DataTable(FeatureSet.Fcc.Enabled)
            };
            enabledItem.FeatureData.Columns.Add(FeatureSet.Fcc.Enabled, typeof(bool));
            enabledItem.FeatureData.Rows.Add(ModelData.FeatureEnabled);

            FeatureItemData testIdItem = new FeatureItemData()
            {
                ItemName = FeatureSet.Fcc.TestId,
                FeatureData = new DataTable(FeatureSet.Fcc.TestId)
            };
            testIdItem.FeatureData.Columns.Add(FeatureSet.Fcc.TestId, typeof(int));
            // The wrapper's .Value is stored, so the cell holds a plain int, which matches the
            // (int) unboxing casts used on load.
            testIdItem.FeatureData.Rows.Add(ModelData.TestId.Value);

            FeatureItemData zigBeeChannelItem = new FeatureItemData()
            {
                ItemName = FeatureSet.Fcc.ZigBeeChannel,
                FeatureData = new DataTable(FeatureSet.Fcc.ZigBeeChannel)
            };
            zigBeeChannelItem.FeatureData.Columns.Add(FeatureSet.Fcc.ZigBeeChannel, typeof(int));
            zigBeeChannelItem.FeatureData.Rows.Add(ModelData.ZigBeeChannel.Value);

            FeatureItemData txPowerItem = new FeatureItemData()
            {
                ItemName = FeatureSet.Fcc.TxPower,
                FeatureData = new DataTable(FeatureSet.Fcc.TxPower)
            };
            txPowerItem.FeatureData.Columns.Add(FeatureSet.Fcc.TxPower, typeof(int));
            txPowerItem.FeatureData.Rows.Add(ModelData.TxPower.Value);

            FeatureItemData lightLevelItem = new FeatureItemData()
            {
                ItemName = FeatureSet.Fcc.LightLevel,
                FeatureData = new DataTable(FeatureSet.Fcc.LightLevel)
            };
            lightLevelItem.FeatureData.Columns.Add(FeatureSet.Fcc.LightLevel, typeof(int));
            lightLevelItem.FeatureData.Rows.Add(ModelData.LightLevel.Value);

            featureData.ItemData.Add(enabledItem.ItemName, enabledItem);
            featureData.ItemData.Add(testIdItem.ItemName, testIdItem);
            featureData.ItemData.Add(zigBeeChannelItem.ItemName, zigBeeChannelItem);
            featureData.ItemData.Add(txPowerItem.ItemName, txPowerItem);
            featureData.ItemData.Add(lightLevelItem.ItemName, lightLevelItem);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (data == null)
        {
            throw new ArgumentNullException(nameof(data), string.Format("/", typeof(FeatureData)));
        }

        var requiredFeatureItems = new string[] {
            FeatureSet.Fcc.Enabled, FeatureSet.Fcc.TestId, FeatureSet.Fcc.ZigBeeChannel, FeatureSet.Fcc.TxPower, FeatureSet.Fcc.LightLevel
        };

        // All five items must be present even when only Enabled or only the configuration will be
        // loaded; if any is missing, an error is reported and null is returned instead of a model.
        if (!requiredFeatureItems.Any() || !requiredFeatureItems.All(key => data.ItemData.ContainsKey(key)))
        {
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // Loading works on a clone, so the current model is untouched until the caller applies the
        // result; with both flags false, the clone comes back unchanged apart from Validate.
        FccViewModelData newModel = (FccViewModelData)ModelData.Clone();

        if (allowLoadingEnabled)
        {
            FeatureItemData enabledItem = data.ItemData[FeatureSet.Fcc.Enabled];
            // These unboxing casts throw if the table has no rows or the cell holds another type,
            // for example a long or DBNull.
            newModel.FeatureEnabled = (bool)enabledItem.FeatureData.Rows[0][FeatureSet.Fcc.Enabled];
        }
        if (allowLoadingConfiguration)
        {
            FeatureItemData testIdItem = data.ItemData[FeatureSet.Fcc.TestId];
            newModel.TestId.Value = (int)testIdItem.FeatureData.Rows[0][FeatureSet.Fcc.TestId];

            FeatureItemData zigBeeChannelItem = data.ItemData[FeatureSet.Fcc.ZigBeeChannel];
            newModel.ZigBeeChannel.Value = (int)zigBeeChannelItem.FeatureData.Rows[0][FeatureSet.Fcc.ZigBeeChannel];

            FeatureItemData txPowerItem = data.ItemData[FeatureSet.Fcc.TxPower];
            newModel.TxPower.Value = (int)txPowerItem.FeatureData.Rows[0][FeatureSet.Fcc.TxPower];

            FeatureItemData lightLevelItem = data.ItemData[FeatureSet.Fcc.LightLevel];
            newModel.LightLevel.Value = (int)lightLevelItem.FeatureData.Rows[0][FeatureSet.Fcc.LightLevel];
        }

        // Validate runs on the new model before it is returned, and whatever state it sets travels
        // with that model.
        newModel.Validate();

        return newModel;
    }

    public bool IsDataValidForSaving()
    {
        // This is the same check GetFeatureData makes before adding items.
        return Model.IsValid;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // The table is fetched before the name is matched, so a name that matches none of the
        // branches is fetched and then dropped; matched values go to TempModel, not Model.
        DataTable dataTable = Script.GetData(featureName);

        if (featureName == FeatureSet.Fcc.Enabled)
        {
            // Field<bool> throws if row 0 is missing, the column is absent, or the cell is DBNull.
            TempModelData.FeatureEnabled = dataTable.Rows[0].Field<bool>(FeatureSet.Fcc.Enabled);
        }
        else if (featureName == FeatureSet.Fcc.TestId)
        {
            TempModelData.TestId.Value = dataTable.Rows[0].Field<int>(FeatureSet.Fcc.TestId);
        }
        else if (featureName == FeatureSet.Fcc.ZigBeeChannel)
        {
            TempModelData.ZigBeeChannel.Value = dataTable.Rows[0].Field<int>(FeatureSet.Fcc.ZigBeeChannel);
        }
        else if (featureName == FeatureSet.Fcc.TxPower)
        {
            TempModelData.TxPower.Value = dataTable.Rows[0].Field<int>(FeatureSet.Fcc.TxPower);
        }
        else if (featureName == FeatureSet.Fcc.LightLevel)
        {
            TempModelData.LightLevel.Value = dataTable.Rows[0].Field<int>(FeatureSet.Fcc.LightLevel);
        }
    }

    public override void ReadConfiguration()
    {
        FccFeatureScript script = (FccFeatureScript)Script;

        // Enabled is not requested here; ReadEnabled covers it. Each call is passed the item name
        // it concerns.
        ExecuteReadWriteFunction(() => script.RequestFccTestId(ReadNode), FeatureSet.Fcc.TestId);
        ExecuteReadWriteFunction(() => script.RequestFccZigbeeChannel(ReadNode), FeatureSet.Fcc.ZigBeeChannel);
        ExecuteReadWriteFunction(() => script.RequestFccTxPower(ReadNode), FeatureSet.Fcc.TxPower);
        ExecuteReadWriteFunction(() => script.RequestFccLightLevel(ReadNode), FeatureSet.Fcc.LightLevel);
    }

    public override void WriteConfiguration()
    {
        FccFeatureScript script = (FccFeatureScript)Script;

        // Without write permission for Enabled, the flag is requested instead; with neither read
        // nor write permission, an ArgumentException is thrown before any configuration value is
        // sent.
        if(!_privilegesData.AllowEnabledWrite)
        {
            if(_privilegesData.AllowEnabledRead)
                ExecuteReadWriteFunction(() => script.RequestFccEnabled(ReadNode), Utility.FeatureSet.Fcc.Enabled);
            else
            {
                 throw new ArgumentException();
            }
        }

        ExecuteReadWriteFunction(() => script.SetFccTestId(ModelData.TestId.Value, WriteNode), FeatureSet.Fcc.TestId);
        ExecuteReadWriteFunction(() => script.SetFccZigbeeChannel(ModelData.ZigBeeChannel.Value, WriteNode), FeatureSet.Fcc.ZigBeeChannel);
        ExecuteReadWriteFunction(() => script.SetFccTxPower(ModelData.TxPower.Value, WriteNode), FeatureSet.Fcc.TxPower);
        ExecuteReadWriteFunction(() => script.SetFccLightLevel(ModelData.LightLevel.Value, WriteNode), FeatureSet.Fcc.LightLevel);

        // The CRC reset is issued after all four setters, so it follows the last configuration
        // write.
        ExecuteReadWriteFunction(() => script.ResetFccCrc(WriteNode), FeatureSet.Fcc.Crc);
    }

    public override void ReadEnabled()
    {
        if (Model.HasEnabled)
        {
            FccFeatureScript script = (FccFeatureScript)Script;

            ExecuteReadWriteFunction(() => script.RequestFccEnabled(ReadNode), Utility.FeatureSet.Fcc.Enabled);
        }
    }

    public override void WriteEnabled()
    {
        // A feature without an Enabled flag skips the whole method, including the configuration
        // reads and the CRC reset.
        if (!Model.HasEnabled)
        {
            return;
        }

        FccFeatureScript script = (FccFeatureScript)Script;

        // This mirrors WriteConfiguration: configuration that cannot be written must at least be
        // readable, and its four values are requested before Enabled is set; otherwise an
        // ArgumentException ends the call before any write.
        if(!_privilegesData.AllowConfigurationWrite)
        {
            if(!_privilegesData.AllowConfigurationRead)
                 throw new ArgumentException();

            ExecuteReadWriteFunction(() => script.RequestFccTestId(ReadNode), Utility.FeatureSet.Fcc.TestId);
            ExecuteReadWriteFunction(() => script.RequestFccZigbeeChannel(ReadNode), Utility.FeatureSet.Fcc.ZigBeeChannel);
            ExecuteReadWriteFunction(() => script.RequestFccTxPower(ReadNode), Utility.FeatureSet.Fcc.TxPower);
            ExecuteReadWriteFunction(() => script.RequestFccLightLevel(ReadNode), FeatureSet.Fcc.LightLevel);
        }

        ExecuteReadWriteFunction(() => script.SetFccEnabled(ModelData.FeatureEnabled, WriteNode), Utility.FeatureSet.Fcc.Enabled);

        // This reset runs only when configuration writing is not allowed; when it is allowed, only
        // WriteConfiguration resets the CRC.
        if(!_privilegesData.AllowConfigurationWrite)
        {
            ExecuteReadWriteFunction(() => script.ResetFccCrc(WriteNode), FeatureSet.Fcc.Crc);
        }
    }
}
