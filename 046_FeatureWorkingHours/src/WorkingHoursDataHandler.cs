/*
 * Moves the working-hours value between the view model, saved feature data and the device script.
 * GetFeatureData and SetFeatureData convert to and from a FeatureData that holds one
 * single-column, single-row DataTable keyed by FeatureSet.WorkingHours.Value. ReadConfiguration
 * asks the script to re-read the value. HandleFeatureDataReceived copies the script's first row
 * into TempModel, and WriteConfiguration sends Model's value through the script. Script must be a
 * WorkingHoursScript for the casts to succeed.
 */
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureWorkingHours;
using Utility;

internal class WorkingHoursDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public WorkingHoursDataHandler(WorkingHoursViewModel model)
        : base(model, FeatureSet.WorkingHours)
    {

    }

    private WorkingHoursViewModelData ModelData
    {
        get { return (WorkingHoursViewModelData)Model; }
    }

    private WorkingHoursViewModelData TempModelData
    {
        get { return (WorkingHoursViewModelData)TempModel; }
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        bool dataIsValid = (Model as WorkingHoursViewModel).IsValid;

        // On invalid data the error is reported, and the returned FeatureData has no item data.
        if (!dataIsValid)
        {
            string errorMsg = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

            InvokeErrorMessage(errorMsg);

            return featureData;
        }

        // Set the working hours value to the data handler

        DataTable dataTable = new DataTable();

        dataTable.Columns.Add(FeatureSet.WorkingHours.Value, typeof(int));

        FeatureItemData featureItemData = new FeatureItemData();

        featureItemData.ItemName = FeatureSet.WorkingHours.Value;

        featureItemData.FeatureData = dataTable;

        // The single row holds the model's current value, e.g. 1500 becomes one row with 1500 in
        // the int column.
        dataTable.Rows.Add((Model as WorkingHoursViewModel).WorkingHours.Value);

        featureItemData.FeatureData = dataTable;

        featureData.ItemData.Add(featureItemData.ItemName, featureItemData);

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A missing item is reported and yields null, not a model.
        if (!data.ItemData.ContainsKey(FeatureSet.WorkingHours.Value))
        {
            string errorMessage = FeatureGenericStrings.DataHandler_Error_FeatureDataContainsNoItemData + FeatureId + ".";

            InvokeErrorMessage(errorMessage);

            return null;
        }

        // Loaded data goes into a clone, so Model itself is left unchanged; the clone is returned
        // to the caller.
        WorkingHoursViewModelData dataForUpdate = Model.Clone() as WorkingHoursViewModelData;

        DataTable imageGroupDataTable = data.ItemData[FeatureSet.WorkingHours.Value].FeatureData;

        // Only row 0 is read; an empty table makes Rows[0] throw, and a null cell makes Field<int>
        // throw.
        dataForUpdate.WorkingHours.Value = imageGroupDataTable.Rows[0].Field<int>(FeatureSet.WorkingHours.Value);

        dataForUpdate.Validate();

        return dataForUpdate;
    }

    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(() => ReadWorkingHoursFromDevice(), FeatureSet.WorkingHours.Value);
    }

    public override void WriteConfiguration()
    {
        WorkingHoursScript script = (WorkingHoursScript)Script;

        // Script is cast outside the lambda, so a wrong script type throws here rather than inside
        // ExecuteReadWriteFunction.
        ExecuteReadWriteFunction(() => script.ApplyWorkingHours(ModelData.WorkingHours.Value, WriteNode), FeatureSet.WorkingHours.Value);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName != FeatureSet.WorkingHours.Value)
        {
            return;
        }

        DataTable imageGroupsDataTable = Script.GetData(featureName);

        WorkingHoursViewModelData receivedModel = TempModelData;

        // Only row 0 is used, and it goes into TempModel, not Model.
        receivedModel.WorkingHours.Value = imageGroupsDataTable.Rows[0].Field<int>(FeatureSet.WorkingHours.Value);
    }

    private void ReadWorkingHoursFromDevice()
    {
        ((WorkingHoursScript)Script).SendWorkingHours(ReadNode);
    }
}
