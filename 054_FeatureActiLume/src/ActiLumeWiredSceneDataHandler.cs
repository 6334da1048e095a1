using System.Collections.Generic;
using System.Data;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using Utility;

/// <summary>
/// The wired scene functionality data handler class.
/// It moves the wired scene data between the model, the device and the saved file.
/// It implements IFileDataHandler interface.
/// </summary>
internal class ActiLumeWiredSceneDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ActiLumeWiredSceneDataHandler"/> class.
    /// </summary>
    /// <param name="viewModel">The wired scene functionality view model.</param>
    public ActiLumeWiredSceneDataHandler(ActiLumeWiredSceneViewModel viewModel)
        : base((FeatureGenerics.ViewModel.FeatureViewModel)viewModel, FeatureSet.ActiLumeWiredScene)
    {
    }

    #region Properties

    private ActiLumeWiredSceneViewModelData Model
    {
        get { return (ActiLumeWiredSceneViewModelData)base.Model; }
    }

    private ActiLumeWiredSceneViewModelData TempModelData
    {
        get { return (ActiLumeWiredSceneViewModelData)base.TempModel; }
    }
    #endregion Properties

    #region IFileDataHandler methods
    /// <summary>
    /// Checks whether the data can be saved.
    /// </summary>
    /// <returns>true if the model is valid, false otherwise.</returns>
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    /// <summary>
    /// Get data to be saved
    /// </summary>
    /// <param name="allowSaving">Save Data even if valid model </param>
    /// <returns>FeatureData to be saved</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
        // An invalid model still returns a FeatureData object, never null, but with no item data
        // after the error is raised.
        if (!this.Model.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            this.InvokeErrorMessage(errorMessage, null);
            return featureData;
        }

        FeatureItemData featureItemData;

        DataTable dataTable = this.ConvertFeatureGroupDataToDataTableFormat();

        featureItemData = new FeatureItemData();
        featureItemData.FeatureData = dataTable;
        // The item name is the key that SetFeatureData and HandleFeatureDataReceived look for, so
        // all three must use the same constant.
        featureItemData.ItemName = FeatureSet.ActiLumeWiredScene.Values;
        featureData.ItemData.Add(featureItemData.ItemName, featureItemData);

        return featureData;
    }

    /// <summary>
    /// Sets and validates saved data in model.
    /// </summary>
    /// <param name="data"> Saved data.</param>
    /// <param name="allowLoadingEnabled">true if device loading enabled, false otherwise.</param>
    /// <param name="allowLoadingConfiguration">true to allow loading configuration, false otherwise.</param>
    /// <returns>An instance of wired scene functionality view model having saved data.</returns>
    public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A file without this feature's item raises an error and returns null instead of a view
        // model.
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredScene.Values))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            this.InvokeErrorMessage(errorMessage, null);
            return null;
        }

        FeatureItemData featureItemData = data.ItemData[FeatureSet.ActiLumeWiredScene.Values];

        // The saved values are copied into a clone, so the live model stays unchanged while the
        // caller decides whether to take the returned view model.
        ActiLumeWiredSceneViewModelData retVal = (ActiLumeWiredSceneViewModelData)this.Model.Clone();

        this.ConvertDataTableTODeviceGroupData(featureItemData.FeatureData, retVal);

        retVal.Validate();

        return retVal;
    }

    #endregion IFileDataHandler methods

    #region IFeatureDataHandler methods

    /// <summary>
    /// Sends the scene command of the wired scene functionality.
    /// </summary>
    public override void ResetConfiguration()
    {
        ActiLumeWiredSceneScript sceneScript = (ActiLumeWiredSceneScript)this.Script;
        // The reset sends the model's current scene as a command through the write node. It does
        // not clear any stored group values.
        this.ExecuteReadWriteFunction(() => sceneScript.QueueSceneCommand(this.Model.Scene, this.WriteNode), FeatureSet.ActiLumeWiredScene.Values);
    }

    /// <summary>
    /// Reads the wired scene functionality configuration.
    /// </summary>
    public override void ReadConfiguration()
    {
        ActiLumeWiredSceneScript sceneScript = (ActiLumeWiredSceneScript)this.Script;
        // Only the scene number is passed. The group values arrive later through
        // HandleFeatureDataReceived.
        this.ExecuteReadWriteFunction(() => sceneScript.QueueSceneActions(this.Model.Scene, this.ReadNode), FeatureSet.ActiLumeWiredScene.Values);
    }

    /// <summary>
    /// Writes the wired scene functionality configuration.
    /// </summary>
    public override void WriteConfiguration()
    {
        ActiLumeWiredSceneScript sceneScript = (ActiLumeWiredSceneScript)this.Script;
        // Unlike the saved table, the write list always covers every parameter, whatever
        // FullFunctionality is set to.
        this.ExecuteReadWriteFunction(() => sceneScript.QueueSceneDataWrites(this.ConvertGroupDataToSceneDataList(), this.Model.Scene, this.WriteNode), FeatureSet.ActiLumeWiredScene.Values);
    }

    /// <summary>
    /// Handles the feature data received event.
    /// </summary>
    /// <param name="featureName">feature name.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable dataTable = this.Script.GetData(featureName);
        if (featureName == FeatureSet.ActiLumeWiredScene.Values)
        {
            // Device data goes into the temporary model, not the live one. GetData runs for every
            // feature name, but only this feature's values are applied.
            this.ConvertDataTableTODeviceGroupData(dataTable, this.TempModelData);
        }
    }

    #endregion IFeatureDataHandler methods

    /// <summary>
    /// Converts the wired scene functionality group data to data table format.
    /// </summary>
    /// <returns>Data table containing the wired scene functionality group data.</returns>
    private DataTable ConvertFeatureGroupDataToDataTableFormat()
    {
        DataTable dataTable = new DataTable();

        // These column names must match the names read back in ConvertDataTableTODeviceGroupData.
        // Rows are added by position, so the behaviour column must stay first and the level column
        // second.
        dataTable.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimBehavior, typeof(int));
        dataTable.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimLevel, typeof(int));

        // Without full functionality only the first ConstantTable.arr(8) groups are saved, so
        // Parameters must hold at least that many entries or the indexer throws.
        int count = this.Model.FullFunctionality ? this.Model.GroupData.Parameters.Count : ConstantTable.arr(8);
        for (int index = 0; index < count; index++)
        {
            ActiLumeWiredSceneGroupData groupData = this.Model.GroupData.Parameters[index];
            dataTable.Rows.Add(groupData.DimBehavior.Value, groupData.DimLevel.Value);
        }

        return dataTable;
    }

    /// <summary>
    /// Converts the wired scene functionality group data to the scene data written to the device.
    /// </summary>
    /// <returns>List of scene data, one entry per group.</returns>
    private List<ActiLumeWiredSceneData> ConvertGroupDataToSceneDataList()
    {
        List<ActiLumeWiredSceneData> sceneDataList = new List<ActiLumeWiredSceneData>();
        foreach (ActiLumeWiredSceneGroupData groupData in this.Model.GroupData.Parameters)
        {
            ActiLumeWiredSceneData sceneData = new ActiLumeWiredSceneData();
            sceneData.DimBehavior = groupData.DimBehavior.Value;
            sceneData.DimLevel = groupData.DimLevel.Value;
            sceneDataList.Add(sceneData);
        }

        return sceneDataList;
    }

    /// <summary>
    /// Converts data table to wired scene functionality group data.
    /// </summary>
    /// <param name="dataTable">Data table containing the wired scene functionality group data.</param>
    /// <param name="model"> model of wired scene functionality </param>
    private void ConvertDataTableTODeviceGroupData(DataTable dataTable, ActiLumeWiredSceneViewModelData model)
    {
        // The count follows this.Model.FullFunctionality, not the target model, so loading into
        // TempModelData or a clone uses the live setting. The table must hold at least count rows,
        // and the target model must hold at least count parameters. Field<int> throws if a cell is
        // DBNull or a column name is missing.
        int count = this.Model.FullFunctionality ? dataTable.Rows.Count : ConstantTable.arr(8);
        for (int index = 0; index < count; index++)
        {
            // Row index maps directly to group index. Row 0 fills group 0, row 1 fills group 1,
            // and so on.
            model.GroupData.Parameters[index].DimBehavior.Value = dataTable.Rows[index].Field<int>(FeatureSet.ActiLumeWiredScene.GroupDimBehavior);
            model.GroupData.Parameters[index].DimLevel.Value = dataTable.Rows[index].Field<int>(FeatureSet.ActiLumeWiredScene.GroupDimLevel);
        }
    }
}
