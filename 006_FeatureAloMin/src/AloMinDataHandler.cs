/*
 * Moves the single AloMin integer between the view model, a FeatureData container and the device.
 * GetFeatureData packs the value into a one-row table for saving. SetFeatureData turns that table
 * back into a validated clone of the model. ReadConfiguration and WriteConfiguration queue node
 * actions on the AloMinScript. HandleFeatureDataReceived later copies the script's received row
 * into the temporary model.
 */
using System;
using System.Data;
using FeatureAloMin;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class AloMinDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private AloMinViewModelData AloMinViewModel
    { get { return (AloMinViewModelData)Model; } }

    private AloMinViewModelData AloMinViewModelTemp
    { get { return (AloMinViewModelData)TempModel; } }

    public AloMinDataHandler(AloMinViewModel model) : base(model, FeatureSet.AloMin)
    { }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model still yields a FeatureData with id, extension and version, but with no
        // item entries, after the error has been reported.
        if (!Model.IsValid)
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string internalMessage = null;
            InvokeErrorMessage(message, internalMessage);
            return featureData;
        }

        DataTable table = new DataTable(FeatureSet.AloMin.AloMinValue);
        table.Columns.Add(FeatureSet.AloMin.AloMinValue, typeof(Int32));
        // The value is stored as the only row, so readers take Rows[0].
        table.Rows.Add(AloMinViewModel.AloMinValue.Value);

        FeatureItemData itemData = new FeatureItemData();
        itemData.ItemName = FeatureSet.AloMin.AloMinValue;
        itemData.FeatureData = table;
        featureData.ItemData.Add(itemData.ItemName, itemData);
        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        bool containsAloMinValue = data.ItemData.ContainsKey(FeatureSet.AloMin.AloMinValue);

        // A missing item reports an error and returns null instead of a model, so the caller gets
        // no partial load.
        if (!containsAloMinValue)
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string internalMessage = null;
            InvokeErrorMessage(message, internalMessage);
            return null;
        }

        // Values are applied to a clone, so the live Model is left unchanged and the caller
        // receives the validated copy.
        AloMinViewModelData clonedModel = (AloMinViewModelData)Model.Clone();

        if (containsAloMinValue)
        {
            FeatureItemData itemData = data.ItemData[FeatureSet.AloMin.AloMinValue];
            // The cell must hold a boxed Int32; a DBNull or any other type makes the unboxing cast
            // throw.
            clonedModel.AloMinValue.Value = (int)itemData.FeatureData.Rows[0][FeatureSet.AloMin.AloMinValue];
        }

        clonedModel.Validate();

        return clonedModel;
    }

    public override void ReadConfiguration()
    {
        AloMinScript aloMinScript = (AloMinScript)Script;

        ExecuteReadWriteFunction(() => aloMinScript.QueueNodeAction(ReadNode), FeatureSet.AloMin.AloMinValue);
    }

    public override void WriteConfiguration()
    {
        // The value is read before queuing, so the queued write uses the value as it was at this
        // call.
        int aloMinValue = AloMinViewModel.AloMinValue.Value;

        AloMinScript aloMinScript = (AloMinScript)Script;

        ExecuteReadWriteFunction(() => aloMinScript.QueueNodeValueAction(aloMinValue, WriteNode), FeatureSet.AloMin.AloMinValue);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable aloMinValueTable = Script.GetData(featureName);

        switch (featureName)
        {
            case var name when name == FeatureSet.AloMin.AloMinValue:
                // Received values go into TempModel, not Model, and the table must contain at
                // least one row.
                AloMinViewModelTemp.AloMinValue.Value = (int)aloMinValueTable.Rows[0][FeatureSet.AloMin.AloMinValue];
                break;
        }
    }
}
