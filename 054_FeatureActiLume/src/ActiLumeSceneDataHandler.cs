/*
 * Translates ActiLume scene group settings between the project view-model data and DataTable-based
 * FeatureData, and hands device reads, writes and resets to an ActiLumeSceneScript. Saving builds
 * one table with one row per group, stored under FeatureSet.ActiLumeScene.Values. Loading clones
 * Model, fills the clone from that table and validates it, leaving Model itself untouched. Each
 * device operation runs a script queue call inside ExecuteReadWriteFunction tagged with the same
 * feature name, and data received back from the device is loaded into TempModel rather than Model.
 * In both directions, a row's position in the table maps to the group at the same index in
 * GroupData.Parameters.
 */
using System.Collections.Generic;
using System.Data;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;


/// <summary>
///     ActiLume scene data handler, date needs to be converted to MlCommands before passing it to the device
/// </summary>
internal class ActiLumeSceneDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public ActiLumeSceneDataHandler(ActiLumeSceneViewModel viewModel) : base(viewModel, FeatureSet.ActiLumeScene)
    {
    }

    /// <summary>
    ///  Feature data saved in the project
    /// </summary>
    private ActiLumeSceneViewModelData Model => (ActiLumeSceneViewModelData) base.Model;
    
    private ActiLumeSceneViewModelData TempModel => (ActiLumeSceneViewModelData) base.TempModel;

    /// <inheritdoc />
    public bool IsDataValidForSaving()
    {
        // Validate whole scene
        return base.Model.IsValid;
    }


    /// <summary>
    /// When Model is invalid, an error is reported and the returned FeatureData still carries the
    /// id, extension and version but holds no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
            return featureData;
        }
        {
            var daylightGroup = GenericGroupConfigData();
            var generalData = new FeatureItemData
            {
                ItemName = FeatureSet.ActiLumeScene.Values,
                FeatureData = daylightGroup
            };

            featureData.ItemData.Add(generalData.ItemName, generalData);
        }

        return featureData;
    }

    /// <inheritdoc />
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // If the scene item is absent, the error is reported and null is returned instead of a
        // view model.
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeScene.Values))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));

            return null;
        }

        // Replace Light configuration data with new one
        var daylightData = (ActiLumeSceneViewModelData) Model.Clone();
        {
            // The loaded values go into the clone, so Model is not altered by loading. Validate
            // runs afterwards so the returned data carries its own validity state.
            var generalData = data.ItemData[FeatureSet.ActiLumeScene.Values];
            LoadGroupConfigData(generalData.FeatureData, daylightData);
            daylightData.Validate();
        }


        return daylightData;
    }

    /// <inheritdoc />
    public override void ResetConfiguration()
    {
        // Reset ActiLumeGroup Data
        var sceneScript = (ActiLumeSceneScript) Script;
        ExecuteReadWriteFunction(() =>
        {
            // The scene held in Model is queued as a single scene command through the write path.
            sceneScript.QueueSceneCommand(Model.Scene, WriteNode);
        }, FeatureSet.ActiLumeScene.Values);
    }

    /// <inheritdoc />
    public override void ReadConfiguration()
    {
        var sceneScript = (ActiLumeSceneScript) Script;
        ExecuteReadWriteFunction(() =>
        {
            sceneScript.QueueChannelWrites(Model.Scene, ReadNode);
        }, FeatureSet.ActiLumeScene.Values);
    }


    /// <inheritdoc />
    public override void WriteConfiguration()
    {
        var sceneScript = (ActiLumeSceneScript) Script;
        ExecuteReadWriteFunction(() =>
        {
            // Every group in Model.GroupData.Parameters is passed to the script, whatever the
            // FullFunctionality setting, together with the scene.
            sceneScript.QueueSceneDataWrites(OverrideGroupListWriteNode(), Model.Scene, WriteNode);
        }, FeatureSet.ActiLumeScene.Values);
    }

    /// <summary>
    ///     Handles the feature data received messages.
    /// </summary>
    /// <param name="featureName">Name of the feature.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // GetData is called for any featureName, but only the scene feature's table is applied,
        // and it goes into TempModel so device values stay separate from the project data.
        DataTable command = Script.GetData(featureName);
        if (featureName == FeatureSet.ActiLumeScene.Values)
        {
            LoadGroupConfigData(command, TempModel);
        }
    }

    /// <summary>
    ///  Helper method to convert the Light configuration data into its corresponding DataTable Data Model
    /// </summary>
    /// <returns>Returns Light configuration as a DataTable </returns>
    private DataTable GenericGroupConfigData()
    {
        DataTable daylightGroup = new DataTable();
        // Add Columns
        {
            // Column order matters, because Rows.Add below fills each row positionally in this
            // same order.
            daylightGroup.Columns.Add(FeatureSet.ActiLumeScene.GroupDimLevel, typeof(int));
            daylightGroup.Columns.Add(FeatureSet.ActiLumeScene.GroupEnableDaylight, typeof(bool));
            daylightGroup.Columns.Add(FeatureSet.ActiLumeScene.GroupOverrideDaylight, typeof(bool));
        }
        // Add Rows
        {
            // With FullFunctionality every group is exported; otherwise the count comes from
            // ConstantTable.arr(8), and Parameters must hold at least that many entries or the
            // indexing throws.
            int count = Model.FullFunctionality ? Model.GroupData.Parameters.Count : ConstantTable.arr(8);
            for (int i = 0; i < count; i++)
            {
                var group = Model.GroupData.Parameters[i];
                daylightGroup.Rows.Add(
                    group.DimLevel.Value,
                    group.EnableDaylight.Value,
                    group.OverrideDaylight.Value
                    );
            }
        }

        return daylightGroup;
    }

    /// <summary>
    /// Writes all actiLumeGroups together
    /// </summary>
    /// <returns></returns>
    private List<ActiLumeSceneData> OverrideGroupListWriteNode()
    {
        // Builds one ActiLumeSceneData per group, in Parameters order, giving the script a flat
        // list to write.
        List<ActiLumeSceneData> actiLumeGroups = new List<ActiLumeSceneData>();

        foreach (ActiLumeSceneGroupData group in Model.GroupData.Parameters)
        {
            ActiLumeSceneData actiLumeGroup = new ActiLumeSceneData
            {
                GroupDimLevel = group.DimLevel.Value,
                GroupEnableDaylight = group.EnableDaylight.Value,
                GroupOverrideDaylight = group.OverrideDaylight.Value
            };
            actiLumeGroups.Add(actiLumeGroup);
        }

        return actiLumeGroups;
    }

    /// <summary>
    ///  Helper method to convert the Light configuration data from its corresponding DataTable Data Model
    /// </summary>
    /// <param name="groupData"></param>
    /// <param name="model"></param>
    private void LoadGroupConfigData(DataTable groupData, ActiLumeSceneViewModelData model)
    {
        // The count follows Model.FullFunctionality even when filling a different model. For
        // example, a 3-row table under FullFunctionality updates Parameters[0] to Parameters[2]
        // from rows 0 to 2 and leaves any later groups unchanged. Otherwise both the table rows
        // and Parameters must reach the ConstantTable.arr(8) count, or the indexing throws.
        int count = Model.FullFunctionality ? groupData.Rows.Count : ConstantTable.arr(8);
        for (int i = 0; i < count; i++)
        {
            // Field<int> and Field<bool> throw on a null cell, so every row must carry all three
            // values.
            model.GroupData.Parameters[i].DimLevel.Value =
                groupData.Rows[i].Field<int>(FeatureSet.ActiLumeScene.GroupDimLevel);

            model.GroupData.Parameters[i].EnableDaylight.Value =
                groupData.Rows[i].Field<bool>(FeatureSet.ActiLumeScene.GroupEnableDaylight);

            model.GroupData.Parameters[i].OverrideDaylight.Value =
                groupData.Rows[i].Field<bool>(FeatureSet.ActiLumeScene.GroupOverrideDaylight);

        }
    }
}
