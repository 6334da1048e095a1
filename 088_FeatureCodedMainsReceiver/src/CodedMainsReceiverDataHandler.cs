/*
 * Moves the single ControlOutput byte between saved feature data, the view model and the device
 * script. SetFeatureData builds a validated clone of the view model from a loaded ControlOutput
 * table. GetFeatureData packs the current value into a one-column byte table. ReadConfiguration
 * and WriteConfiguration hand the script's ReadNode and WriteNode to ExecuteReadWriteFunction.
 * When the script reports ControlOutput data, HandleFeatureDataReceived copies the first row into
 * TempModel rather than the live Model.
 */
using System.Data;
using FeatureCodedMainsReceiver;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class CodedMainsReceiverDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public CodedMainsReceiverDataHandler(FeatureViewModel viewModel) :
                base(viewModel, FeatureSet.CodedMainsReceiver)
    {
    }

    private CodedMainsReceiverViewModelData ViewModel
    {
        get { return (CodedMainsReceiverViewModelData)Model; }
    }

    private CodedMainsReceiverViewModelData TempViewModel
    {
        get { return (CodedMainsReceiverViewModelData)TempModel; }
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.CodedMainsReceiver.ControlOutput))
        {
            var errorMessage = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return null;
        }

        // All edits go to this clone, so the live ViewModel never changes here. If
        // allowLoadingConfiguration is false, the result is a validated copy of the current
        // values.
        var backup = (CodedMainsReceiverViewModelData)ViewModel.Clone();

        if (allowLoadingConfiguration)
        {
            backup.SuspendEvents();

            var cFeatureItemData = data.ItemData[FeatureSet.CodedMainsReceiver.ControlOutput];
            // Only row 0 is read, so an empty table throws. The unboxing cast also throws unless
            // the cell holds a boxed byte.
            backup.ControlOutput.Value = (byte)cFeatureItemData.FeatureData.Rows[0][FeatureSet.CodedMainsReceiver.ControlOutput];

            backup.ResumeEvents();
        }

        backup.Validate();
        return backup;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // Invalid data still yields a FeatureData with the id, extension and version but no items,
        // after the error is raised.
        if (!ViewModel.IsValid)
        {
            var errorMessage = string.Format(
                FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return featureData;
        }

        if (allowSaving)
        {
            // The table name, the column name and the item key all equal ControlOutput, which is
            // the key SetFeatureData checks and reads back.
            var table = new DataTable(FeatureSet.CodedMainsReceiver.ControlOutput);
            table.Columns.Add(FeatureSet.CodedMainsReceiver.ControlOutput, typeof(byte));
            table.Rows.Add(ViewModel.ControlOutput.Value);

            var item = new FeatureItemData()
                {
                    ItemName = FeatureSet.CodedMainsReceiver.ControlOutput,
                    FeatureData = table
                };
            featureData.ItemData.Add(item.ItemName, item);
        }

        return featureData;
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName != FeatureSet.CodedMainsReceiver.ControlOutput)
            return;

        var receivedData = Script.GetData(FeatureSet.CodedMainsReceiver.ControlOutput);
        // This throws if the script's table has no row. The value lands in TempViewModel, so the
        // shown model stays as it was.
        TempViewModel.ControlOutput.Value = receivedData.Rows[0].Field<byte>(FeatureSet.CodedMainsReceiver.ControlOutput);
    }

    public override void ReadConfiguration()
    {
        var script = (CodedMainsReceiverScript)Script;
        ExecuteReadWriteFunction(() => script.ReadNode(ReadNode), FeatureSet.CodedMainsReceiver.ControlOutput);
    }

    public override void WriteConfiguration()
    {
        var script = (CodedMainsReceiverScript)Script;
        // The byte is read now and captured, so later edits to the view model do not change what
        // the queued write sends.
        var data = ViewModel.ControlOutput.Value;
        ExecuteReadWriteFunction(() => script.WriteNode(data, WriteNode), FeatureSet.CodedMainsReceiver.ControlOutput);
    }
}
