/*
 * Moves ZTV curve settings between the view model, saved feature data and the device script.
 * SetFeatureData and GetFeatureData convert the model to and from FeatureData, which holds two
 * items: the curve selection byte, and user curve points as rows of DimLevel and OutputVoltage
 * bytes. ReadConfiguration queues a curve read, and HandleFeatureDataReceived copies the script's
 * results into the temporary model when the Values name arrives. WriteConfiguration writes the
 * selection and, only when it equals 255, the user curve points packed as byte pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeZtvOutput;
using Utility;

class SrBridgeZtvOutputDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Each user curve point is sent as two bytes, dim level first and then output voltage.
    /// </summary>
    private const int NUMBER_OF_BYTES_PER_USER_SPECIFIED_CURVE = 2;
    /// <summary>
    /// Selection value that marks the user-specified curve; only with this value are the curve
    /// points written to the device.
    /// </summary>
    private const byte USER_SPECIFIED_CURVE = 255;

    public SrBridgeZtvOutputDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.SrBridgeZtvOutput)
    {
    }

    /// <summary>
    /// Typed views of the base Model and TempModel; the cast throws if the model is of another
    /// type.
    /// </summary>
    private SrBridgeZtvOutputViewModelData ModelData => (SrBridgeZtvOutputViewModelData)Model;
    private SrBridgeZtvOutputViewModelData TempModelData => (SrBridgeZtvOutputViewModelData)TempModel;
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {

        // Both items must be present; otherwise an error is raised and null is returned instead of
        // a model.
        if (!CheckValidityForLoadData(data))
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    FeatureId),
                null);
            return null;
        }

        // Changes go into a clone, so the current model is left untouched and the caller receives
        // the new one.
        var loadedModel = (SrBridgeZtvOutputViewModelData)ModelData.Clone();
        // When configuration loading is not allowed, the clone is only validated and returned.
        if (allowLoadingConfiguration)
        {
            loadedModel.SuspendEvents();
            {
                FeatureItemData featureItemData;

                featureItemData = data.ItemData[FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection];
                // Only row 0 is read; an empty table throws, and so does a cell that is not a
                // boxed byte.
                loadedModel.ZtvCurveSelection.Value =
                    (byte)featureItemData.FeatureData.Rows[0][FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection];

                featureItemData = data.ItemData[FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves];
                var userSpecifiedCurvesTable = featureItemData.FeatureData;

                CheckValidityAndCopyDataInTables(userSpecifiedCurvesTable, loadedModel);
            }
            loadedModel.ResumeEvents();
        }
        // Validate runs whether or not any configuration was loaded.
        loadedModel.Validate();
        return loadedModel;
    }

    private static bool CheckValidityForLoadData(FeatureData data)
    {
        return data.ItemData.ContainsKey(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection) &&
               data.ItemData.ContainsKey(FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves);
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // When the model is invalid, an error is reported and the data is returned without either
        // item added.
        if (!ModelData.IsValid)
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                    FeatureId), null);

            return data;
        }
        // When saving is not allowed, the two items are left out.
        if (allowSaving)
        {
            FeatureItemData featureItemData;
            {
                // The table is named after the item and gets one byte column with a single row
                // holding the selection.
                var emptyMessage = new DataTable(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection);
                featureItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection,
                    FeatureData = emptyMessage
                };


                emptyMessage.Columns.Add(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection, typeof(byte));

                emptyMessage.Rows.Add(ModelData.ZtvCurveSelection.Value);
                data.ItemData.Add(featureItemData.ItemName, featureItemData);

                var dataTable = GetUserSpecifiedCurvesDataTable();
                featureItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves,
                    FeatureData = dataTable
                };
            }
            // Adds the user curves item; featureItemData was reassigned to it inside the block
            // above.
            data.ItemData.Add(featureItemData.ItemName, featureItemData);
        }
        return data;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {

        // Only the Values name is handled; any other name is ignored.
        if (featureName == FeatureSet.SrBridgeZtvOutput.Values)
        {
            {
                var dataTable = Script.GetData(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection);

                var receivedZtvCurveSelection =
                    dataTable.Rows[0].Field<byte>(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection);
                // Received values go into TempModelData, not ModelData.
                TempModelData.ZtvCurveSelection.Value = receivedZtvCurveSelection;

                dataTable = Script.GetData(FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves);

                // All curve points arrive in one cell of row 0 as a list of (dim level, output
                // voltage) tuples.
                var receivedUserSpecifiedCurves =
                    dataTable.Rows[0].
                        Field<List<Tuple<byte, byte>>>(FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves);

                // Cleared first so that the received points replace the old ones rather than being
                // appended to them.
                TempModelData.UserSpecifiedCurves.Parameters.Clear();
                foreach (var item in receivedUserSpecifiedCurves)
                {
                    TempModelData.UserSpecifiedCurves.Parameters.Add(new UserSpecifiedCurve(item.Item1, item.Item2));
                }
            }
        }
    }

    public override void ReadConfiguration()
    {
        // Script must be a ZtvCurveFeature; the cast throws otherwise.
        CurveFeatureBase script = (ZtvCurveFeature)Script;
        ExecuteReadWriteFunction(() => script.QueueCurveRead(ReadNode), FeatureSet.SrBridgeZtvOutput.Values);
    }
    public override void WriteConfiguration()
    {
        CurveFeatureBase script = (ZtvCurveFeature)Script;
        // The selection write is queued before any curve data.
        ExecuteReadWriteFunction(() => script.QueueCurveSelectionWrite(ModelData.ZtvCurveSelection.Value, WriteNode),
            FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection);

        byte zeroBasedCurveSelection = ModelData.ZtvCurveSelection.Value;
        // For selection 255 the packed user curve points follow; for any other value only the
        // selection is written.
        if (zeroBasedCurveSelection.Equals(USER_SPECIFIED_CURVE))
        {
            byte[] userCurvesData = ConvertCurvesListToArrayOfUnsignedIntegers();
            ExecuteReadWriteFunction(() => script.QueueUserCurvesWrite(userCurvesData, WriteNode),
                FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves);
        }
    }
    /// <summary>
    /// Example: points (10, 50) and (80, 200) give the 4-byte array {10, 50, 80, 200}; with no
    /// points the array is empty.
    /// </summary>
    private byte[] ConvertCurvesListToArrayOfUnsignedIntegers()
    {
        int numberOfUserCurves = ModelData.UserSpecifiedCurves.Parameters.Count;
        int numberOfIndividualArrayElements = numberOfUserCurves * NUMBER_OF_BYTES_PER_USER_SPECIFIED_CURVE;

        var userCurvesData = new byte[numberOfIndividualArrayElements];

        int index = 0;
        foreach (var userCurve in ModelData.UserSpecifiedCurves.Parameters)
        {
            userCurvesData[index] = userCurve.DimLevel.Value;
            index += 1;

            userCurvesData[index] = userCurve.OutputVoltage.Value;
            index += 1;
        }
        return userCurvesData;
    }
    /// <summary>
    /// Replaces the model's user curve points with one point per row, in row order; a missing
    /// column or a non-byte value throws at the cast.
    /// </summary>
    private static void CheckValidityAndCopyDataInTables(DataTable emptyMessage,
        SrBridgeZtvOutputViewModelData modelData)
    {
        byte dimLevel;
        byte outputVoltage;

        modelData.UserSpecifiedCurves.Parameters.Clear();
        foreach (var row in emptyMessage.Rows.Cast<DataRow>())
        {
            outputVoltage = (byte)row[FeatureSet.SrBridgeZtvOutput.OutputVoltage];
            dimLevel = (byte)row[FeatureSet.SrBridgeZtvOutput.DimLevel];
            modelData.UserSpecifiedCurves.Parameters.Add(new UserSpecifiedCurve(dimLevel, outputVoltage));
        }
    }
    private DataTable GetUserSpecifiedCurvesDataTable()
    {
        var model = (SrBridgeZtvOutputViewModel)Model;
        // One row per point with DimLevel and OutputVoltage byte columns, the layout that
        // CheckValidityAndCopyDataInTables reads back on load.
        var dataTable = new DataTable();
        dataTable.Columns.Add(FeatureSet.SrBridgeZtvOutput.DimLevel, typeof(byte));
        dataTable.Columns.Add(FeatureSet.SrBridgeZtvOutput.OutputVoltage, typeof(byte));

        foreach (var userSpecifiedCurve in model.UserSpecifiedCurves.Parameters)
        {
            var userSpecifiedCurveDataRow = dataTable.NewRow();
            userSpecifiedCurveDataRow[FeatureSet.SrBridgeZtvOutput.OutputVoltage] =
                userSpecifiedCurve.OutputVoltage.Value;
            userSpecifiedCurveDataRow[FeatureSet.SrBridgeZtvOutput.DimLevel] = userSpecifiedCurve.DimLevel.Value;
            dataTable.Rows.Add(userSpecifiedCurveDataRow);
        }
        return dataTable;
    }
}
