/*
 * Moves two-channel settings (a fast fade time and a dimming curve per channel) between a feature
 * view model, file-stored FeatureData tables and a device script. On file load, SetFeatureData
 * checks that both channel items exist and copies their byte values into a clone of the model. On
 * save, GetFeatureData emits one single-row table per channel, built by CreateDataSet. Device
 * reads and writes go through the script, and the values read back land in the temp model when the
 * Values feature is reported as received.
 */
using System.Data;
using System.Linq;
using FeatureDali207DC;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

internal class Dali207DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public Dali207DataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali207DC)
    {
    }

    private Dali207DCViewModelData ConcreteModel => (Dali207DCViewModelData)Model;

    private Dali207DCViewModelData ConcreteTempModel => (Dali207DCViewModelData)TempModel;

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Returns null after raising an error when either channel item is missing. Otherwise it
    /// returns a validated clone, so the current Model is not altered here.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        if (!HasRequiredItems(data))
        {
            var mes = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                FeatureId);
            this.InvokeErrorMessage(mes);
            return null;
        }

        var result = (Dali207DCViewModelData)ConcreteModel.Clone();
        // When configuration loading is not allowed, the clone keeps the current model's values
        // and is only re-validated.
        if (allowLoadingConfiguration)
        {
            result.SuspendEvents();
            // Cells are read by position, not by column name. Index 0 holds the fast fade time and
            // index 1 the dimming curve, matching the order of values passed to Rows.Add in
            // CreateDataSet. Each cast to byte needs the stored cell to be a boxed byte.
            result.DimmingCurve.Value = (byte)data.ItemData[FeatureSet.Dali207DC.Channel1Dali207DC].FeatureData
                .Rows[0].ItemArray[1];
            result.FastFadeTime.Value = (byte)data.ItemData[FeatureSet.Dali207DC.Channel1Dali207DC].FeatureData
                .Rows[0].ItemArray[0];
            result.DimmingCurve2.Value = (byte)data.ItemData[FeatureSet.Dali207DC.Channel2Dali207DC].FeatureData
                .Rows[0].ItemArray[1];
            result.FastFadeTime2.Value = (byte)data.ItemData[FeatureSet.Dali207DC.Channel2Dali207DC].FeatureData
                .Rows[0].ItemArray[0];
            result.ResumeEvents();
        }

        result.Validate();
        return result;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model yields FeatureData with no items. Passing that back to SetFeatureData
        // would fail HasRequiredItems.
        if (!ConcreteModel.IsValid)
        {
            var mes = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                FeatureId);
            this.InvokeErrorMessage(mes);
            return data;
        }

        if (allowSaving)
        {
            var table = new DataTable(FeatureSet.Dali207DC.Channel1Dali207DC);
            table.Columns.Add(FeatureSet.Dali207DC.Channel1Dali207DC, typeof(byte));
            table.Rows.Add(ConcreteModel.Channel1.Value);
            var item1Data = new FeatureItemData
            {
                ItemName = FeatureSet.Dali207DC.Channel1Dali207DC,
                FeatureData = CreateDataSet(ConcreteModel).Tables[0]
            };
            data.ItemData.Add(item1Data.ItemName, item1Data);
            var table2 = new DataTable(FeatureSet.Dali207DC.Channel2Dali207DC);
            table2.Columns.Add(FeatureSet.Dali207DC.Channel1Dali207DC, typeof(byte));
            table2.Rows.Add(ConcreteModel.Channel2.Value);
            var item2Data = new FeatureItemData
            {
                ItemName = FeatureSet.Dali207DC.Channel2Dali207DC,
                FeatureData = CreateDataSet(ConcreteModel).Tables[1]
            };
            data.ItemData.Add(item2Data.ItemName, item2Data);
        }

        return data;
    }

    /// <summary>
    /// Both tables reuse the channel 1 column names. Each row stores the fast fade time first and
    /// the dimming curve second, so with FastFadeTime 5 and DimmingCurve 1 the row is (5, 1).
    /// </summary>
    private DataSet CreateDataSet(Dali207DCViewModelData concreteModel)
    {
        var table1 = new DataTable(FeatureSet.Dali207DC.Channel1Dali207DC);
        table1.Columns.Add(FeatureSet.Dali207DC.Channel1DimmingCurve, typeof(byte));
        table1.Columns.Add(FeatureSet.Dali207DC.Channel1FastFadeTime, typeof(byte));
        table1.Rows.Add(concreteModel.FastFadeTime.Value, concreteModel.DimmingCurve.Value);
        var set = new DataSet();
        set.Tables.Add(table1);
        var table2 = new DataTable(FeatureSet.Dali207DC.Channel2Dali207DC);
        table2.Columns.Add(FeatureSet.Dali207DC.Channel1DimmingCurve, typeof(byte));
        table2.Columns.Add(FeatureSet.Dali207DC.Channel1FastFadeTime, typeof(byte));
        table2.Rows.Add(concreteModel.FastFadeTime2.Value, concreteModel.DimmingCurve2.Value);
        set.Tables.Add(table2);
        return set;
    }

    public override void ReadConfiguration()
    {
        var script = (Dali207DCScript)Script;
        ExecuteReadWriteFunction(() => script.ReadValues(ReadNode), FeatureSet.Dali207DC.Values);
    }

    public override void WriteConfiguration()
    {
        var daliScript = (Dali207DCScript)Script;
        // Each payload is two bytes, fast fade time then dimming curve. Channel 1 goes through
        // WriteValues under the Values name, and channel 2 through WriteChannelValues under the
        // channel-values name.
        byte[] firstData = new byte[2];
        byte[] secondData = new byte[2];
        firstData[0] = ConcreteModel.FastFadeTime.Value;
        firstData[1] = ConcreteModel.DimmingCurve.Value;
        secondData[0] = ConcreteModel.FastFadeTime2.Value;
        secondData[1] = ConcreteModel.DimmingCurve2.Value;
        ExecuteReadWriteFunction(() => daliScript.WriteValues(firstData, WriteNode), FeatureSet.Dali207DC.Values);
        ExecuteReadWriteFunction(() => daliScript.WriteChannelValues(secondData, WriteNode),
            FeatureSet.Dali207DC.Dali207DCChannelValues);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the Values feature, the one ReadConfiguration requests, triggers an update. That
        // single notification fills all four fields for both channels.
        if (featureName != FeatureSet.Dali207DC.Values)
        {
            return;
        }

        // Each value is taken from the first row of the script's table for that name, read by
        // column name into TempModel rather than Model.
        var data = Script.GetData(FeatureSet.Dali207DC.Channel1FastFadeTime);
        ConcreteTempModel.FastFadeTime.Value =
            data.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel1FastFadeTime);
        data = Script.GetData(FeatureSet.Dali207DC.Channel1DimmingCurve);
        ConcreteTempModel.DimmingCurve.Value =
            data.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel1DimmingCurve);
        data = Script.GetData(FeatureSet.Dali207DC.Channel2FastFadeTime);
        ConcreteTempModel.FastFadeTime2.Value =
            data.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel2FastFadeTime);
        data = Script.GetData(FeatureSet.Dali207DC.Channel2DimmingCurve);
        ConcreteTempModel.DimmingCurve2.Value =
            data.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel2DimmingCurve);
    }

    private static bool HasRequiredItems(FeatureData data)
    {
        string[] names =
        {
            FeatureSet.Dali207DC.Channel1Dali207DC,
            FeatureSet.Dali207DC.Channel2Dali207DC
        };
        // Both channel item names must be present as keys; a single missing one fails the check.
        return names.All(data.ItemData.ContainsKey);
    }
}
