/*
 * Moves four scene settings (red, purple, green, yellow) between the view model, the device and
 * saved feature data. WriteConfiguration packs the four values into two bytes and pushes them
 * through the script. ReadConfiguration asks the script to refresh, and HandleFeatureDataReceived
 * copies the returned tables into the temporary model. GetFeatureData stores each setting as a
 * one-row, single-column table keyed by its name, and SetFeatureData reads those tables back into
 * a clone of the model.
 */
using FeatureGenerics.DataHandler;
using FeatureLcu2071;
using System;
using System.Data;
using Utility;

internal class Lcu2071DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// A shift of four moves a value into the high half of a byte, so each byte carries two
    /// settings.
    /// </summary>
    private const int SECOND_NIBBLE_SHIFT = 4;

    public Lcu2071DataHandler(FeatureGenerics.ViewModel.FeatureViewModel viewModel) : base(viewModel, FeatureSet.Lcu2071) { }
    private Lcu2071ViewModelData Lcu2071Model { get { return (Lcu2071ViewModelData)Model; } }
    private Lcu2071ViewModelData TempLcu2071Model { get { return (Lcu2071ViewModelData)TempModel; } }

    public override void WriteConfiguration()
    {
        Byte[] data = new Byte[2];

        // Purple goes in the high nibble and red in the low one, so purple 3 and red 5 give 0x35
        // (53). Nothing masks the values: only values from 0 to 15 keep the two halves apart, and
        // the byte cast drops any bits shifted above bit 7.
        data[0] = (byte)(Lcu2071Model.PurpleSceneSettings.Value << SECOND_NIBBLE_SHIFT | Lcu2071Model.RedSceneSettings.Value);
        // The same layout applies here, with yellow in the high nibble and green in the low one.
        data[1] = (byte)(Lcu2071Model.YellowSceneSettings.Value << SECOND_NIBBLE_SHIFT | Lcu2071Model.GreenSceneSettings.Value);

        SceneSettingsScript lcu2071Script = (SceneSettingsScript)Script;
        // SceneValues is the name HandleFeatureDataReceived responds to.
        ExecuteReadWriteFunction(() => lcu2071Script.PushScene(data, WriteNode), FeatureSet.Lcu2071.SceneValues);
    }

    public override void ReadConfiguration()
    {
        SceneSettingsScript lcu2071Script = (SceneSettingsScript)Script;
        // Nothing is copied into the model here; the values arrive later through
        // HandleFeatureDataReceived, which fills TempModel.
        ExecuteReadWriteFunction(() => lcu2071Script.RefreshScene(ReadNode), FeatureSet.Lcu2071.SceneValues);
    }

    public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All four items must be present. If any is missing, an error message is raised and null
        // is returned, and the model is left untouched.
        if (
            data.ItemData.ContainsKey(FeatureSet.Lcu2071.RedSceneSettings) == false ||
            data.ItemData.ContainsKey(FeatureSet.Lcu2071.PurpleSceneSettings) == false ||
            data.ItemData.ContainsKey(FeatureSet.Lcu2071.GreenSceneSettings) == false ||
            data.ItemData.ContainsKey(FeatureSet.Lcu2071.YellowSceneSettings) == false
        )
        {
            String message = String.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(message, null);
            return null;
        }

        // Changes are made on a clone, so the live model is not altered. If
        // allowLoadingConfiguration is false, the clone is returned unchanged but still validated.
        Lcu2071ViewModelData resultData = (Lcu2071ViewModelData)Lcu2071Model.Clone();

        if (allowLoadingConfiguration)
        {
            resultData.SuspendEvents();

            // Each value comes from row 0 of its own table, in the column named after the item.
            // The direct (Byte) unboxing throws if the cell holds another type, such as int, and
            // an empty table throws as well.
            resultData.RedSceneSettings.Value = (Byte)data.ItemData[FeatureSet.Lcu2071.RedSceneSettings].FeatureData.Rows[0][FeatureSet.Lcu2071.RedSceneSettings];

            resultData.PurpleSceneSettings.Value = (Byte)data.ItemData[FeatureSet.Lcu2071.PurpleSceneSettings].FeatureData.Rows[0][FeatureSet.Lcu2071.PurpleSceneSettings];

            resultData.GreenSceneSettings.Value = (Byte)data.ItemData[FeatureSet.Lcu2071.GreenSceneSettings].FeatureData.Rows[0][FeatureSet.Lcu2071.GreenSceneSettings];

            resultData.YellowSceneSettings.Value = (Byte)data.ItemData[FeatureSet.Lcu2071.YellowSceneSettings].FeatureData.Rows[0][FeatureSet.Lcu2071.YellowSceneSettings];

            resultData.ResumeEvents();
        }

        // Validation runs whether or not any values were loaded.
        resultData.Validate();
        return resultData;


    }

    public FeatureData GetFeatureData(Boolean allowSaving)
    {
        // The result always carries the id, extension and version, even when it is returned
        // without items.
        FeatureData result = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // When the model is invalid, an error message is raised and an item-less result is
        // returned; SetFeatureData would reject that result because the items are missing.
        if (Lcu2071Model.IsValid == false)
        {
            var message = String.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(message, null);
            return result;
        }

        // When allowSaving is false, the result also holds only the header.
        if (allowSaving)
        {
            // Each table has a single Byte column named after its item, which matches the Rows[0]
            // lookup in SetFeatureData.
            DataTable redSceneSettingsTable = new DataTable(FeatureSet.Lcu2071.RedSceneSettings);
            redSceneSettingsTable.Columns.Add(FeatureSet.Lcu2071.RedSceneSettings, typeof(Byte));
            FeatureItemData redSceneSettingsTableItem = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.RedSceneSettings, FeatureData = redSceneSettingsTable };

            DataTable greenSceneSettingsTable = new DataTable(FeatureSet.Lcu2071.GreenSceneSettings);
            greenSceneSettingsTable.Columns.Add(FeatureSet.Lcu2071.GreenSceneSettings, typeof(Byte));
            FeatureItemData greenSceneSettingsTableItem = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.GreenSceneSettings, FeatureData = greenSceneSettingsTable };

            DataTable yellowSceneSettingsTable = new DataTable(FeatureSet.Lcu2071.YellowSceneSettings);
            yellowSceneSettingsTable.Columns.Add(FeatureSet.Lcu2071.YellowSceneSettings, typeof(Byte));
            FeatureItemData yellowSceneSettingsTableItem = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.YellowSceneSettings, FeatureData = yellowSceneSettingsTable };

            DataTable purpleSceneSettingsTable = new DataTable(FeatureSet.Lcu2071.PurpleSceneSettings);
            purpleSceneSettingsTable.Columns.Add(FeatureSet.Lcu2071.PurpleSceneSettings, typeof(Byte));
            FeatureItemData purpleSceneSettingsTableItem = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.PurpleSceneSettings, FeatureData = purpleSceneSettingsTable };

            redSceneSettingsTable.Rows.Add(Lcu2071Model.RedSceneSettings.Value);
            result.ItemData.Add(redSceneSettingsTableItem.ItemName, redSceneSettingsTableItem);

            purpleSceneSettingsTable.Rows.Add(Lcu2071Model.PurpleSceneSettings.Value);
            result.ItemData.Add(purpleSceneSettingsTableItem.ItemName, purpleSceneSettingsTableItem);

            greenSceneSettingsTable.Rows.Add(Lcu2071Model.GreenSceneSettings.Value);
            result.ItemData.Add(greenSceneSettingsTableItem.ItemName, greenSceneSettingsTableItem);

            yellowSceneSettingsTable.Rows.Add(Lcu2071Model.YellowSceneSettings.Value);
            result.ItemData.Add(yellowSceneSettingsTableItem.ItemName, yellowSceneSettingsTableItem);
        }

        return result;
    }

    public bool IsDataValidForSaving()
    {
        // This checks the same Model.IsValid that GetFeatureData requires before it writes any
        // items.
        return Model.IsValid;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Any other feature name is ignored.
        if (featureName == FeatureSet.Lcu2071.SceneValues)
        {
            // Received values go into TempModel, not Model. Field<Byte> reads row 0, so an empty
            // table or a DBNull cell throws.
            DataTable receivedDatatable = Script.GetData(FeatureSet.Lcu2071.RedSceneSettings);
            TempLcu2071Model.RedSceneSettings.Value = receivedDatatable.Rows[0].Field<Byte>(FeatureSet.Lcu2071.RedSceneSettings);

            receivedDatatable = Script.GetData(FeatureSet.Lcu2071.PurpleSceneSettings);
            TempLcu2071Model.PurpleSceneSettings.Value = receivedDatatable.Rows[0].Field<Byte>(FeatureSet.Lcu2071.PurpleSceneSettings);

            receivedDatatable = Script.GetData(FeatureSet.Lcu2071.GreenSceneSettings);
            TempLcu2071Model.GreenSceneSettings.Value = receivedDatatable.Rows[0].Field<Byte>(FeatureSet.Lcu2071.GreenSceneSettings);

            receivedDatatable = Script.GetData(FeatureSet.Lcu2071.YellowSceneSettings);
            TempLcu2071Model.YellowSceneSettings.Value = receivedDatatable.Rows[0].Field<Byte>(FeatureSet.Lcu2071.YellowSceneSettings);
        }
    }
}
