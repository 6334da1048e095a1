/*
 * Moves the Dali207 feature's two byte settings, fast fade time and dimming curve, between the
 * view model, FeatureData tables and the device script. SetFeatureData checks that both items are
 * present, clones the model, copies the first row of each item's table into the clone, then
 * validates and returns the clone. GetFeatureData goes the other way and builds a one-row,
 * one-column byte table per setting when saving is allowed. WriteConfiguration packs both values
 * into a two-byte array for the script. HandleFeatureDataReceived copies values read from the
 * device into the temp model, not into Model.
 */
using System.Data;
using System.Linq;
using FeatureDali207;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class Dali207DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Dali207DataHandler"/> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    public Dali207DataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.Dali207)
    {
    }

    /// <summary>
    /// Explicit cast of the base Model, which throws InvalidCastException if the base holds another
    /// model type.
    /// </summary>
    private Dali207ViewModelData ActualModel
    {
        get { return (Dali207ViewModelData)Model; }
    }

    /// <summary>
    /// Typed view of TempModel, which is where HandleFeatureDataReceived puts values read from the
    /// device.
    /// </summary>
    private Dali207ViewModelData ActualTempModel
    {
        get { return (Dali207ViewModelData)TempModel; }
    }

    /// <summary>
    /// Reads only the live model's current IsValid flag and does not run Validate.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Returns null after reporting an error when either item is missing. When
    /// allowLoadingConfiguration is false, the clone is validated and returned with nothing taken
    /// from data. allowLoadingEnabled is not read here.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!IsValidDataForSetting(data))
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(message, null);
            return null;
        }

        Dali207ViewModelData tempModel = (Dali207ViewModelData)ActualModel.Clone();
        if (allowLoadingConfiguration)
        {
            // Events stay suspended until both values are assigned. Each cell must hold a boxed
            // byte, because unboxing a boxed int throws InvalidCastException, and each table needs
            // at least one row.
            tempModel.SuspendEvents();
            FeatureItemData curveItem = data.ItemData[FeatureSet.Dali207.FastFadeTime];
            tempModel.FastFadeTime.Value = (byte)curveItem.FeatureData.Rows[0][FeatureSet.Dali207.FastFadeTime];

            curveItem = data.ItemData[FeatureSet.Dali207.DimmingCurve];
            tempModel.DimmingCurve.Value = (byte)curveItem.FeatureData.Rows[0][FeatureSet.Dali207.DimmingCurve];

            tempModel.ResumeEvents();
        }

        // Runs whether or not values were loaded, so the returned model's validity reflects its
        // current state.
        tempModel.Validate();
        return tempModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Created before the validity check so that an invalid model still yields a FeatureData
        // carrying the id, extension and version, only with no items.
        FeatureData sendData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!ActualModel.IsValid)
        {
            //The model is invalid. Dont return any value
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(message, null);
            return sendData;
        }

        // With allowSaving false, the result carries the header values but an empty ItemData.
        if (allowSaving)
        {
            // The table name and column name are both the item key, which matches how
            // SetFeatureData reads the value back through Rows[0][key].
            DataTable fastFadeTimeTable = new DataTable(FeatureSet.Dali207.FastFadeTime);
            fastFadeTimeTable.Columns.Add(FeatureSet.Dali207.FastFadeTime, typeof(byte));
            fastFadeTimeTable.Rows.Add(ActualModel.FastFadeTime.Value);
            FeatureItemData fastFadeTimeItem = new FeatureItemData
            {
                ItemName = FeatureSet.Dali207.FastFadeTime,
                FeatureData = fastFadeTimeTable,
            };
            // Add would throw on a duplicate key. sendData is new on each call and each key is
            // added once.
            sendData.ItemData.Add(fastFadeTimeItem.ItemName, fastFadeTimeItem);

            DataTable dimmingCurveTable = new DataTable(FeatureSet.Dali207.DimmingCurve);
            dimmingCurveTable.Columns.Add(FeatureSet.Dali207.DimmingCurve, typeof(byte));
            dimmingCurveTable.Rows.Add(ActualModel.DimmingCurve.Value);
            FeatureItemData dimmingCurveItem = new FeatureItemData
            {
                ItemName = FeatureSet.Dali207.DimmingCurve,
                FeatureData = dimmingCurveTable,
            };
            sendData.ItemData.Add(dimmingCurveItem.ItemName, dimmingCurveItem);
        }

        return sendData;
    }

    public override void ReadConfiguration()
    {
        Dali207Script script = (Dali207Script)Script;
        // One read covers both settings under the Values name. The results arrive through
        // HandleFeatureDataReceived with that same name.
        ExecuteReadWriteFunction(() => script.ReadValues(ReadNode), FeatureSet.Dali207.Values);
    }

    public override void WriteConfiguration()
    {
        Dali207Script daliScript = (Dali207Script)Script;
        // The byte order is fixed: index 0 is fast fade time and index 1 is dimming curve. For
        // example, fast fade 4 and curve 1 are sent as {4, 1}.
        byte[] firstData = new byte[2];

        // Set the value to be written to the device
        firstData[1] = ActualModel.DimmingCurve.Value;
        firstData[0] = ActualModel.FastFadeTime.Value;

        ExecuteReadWriteFunction(() => daliScript.WriteValues(firstData, WriteNode), FeatureSet.Dali207.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Any other feature name is ignored.
        if (featureName == FeatureSet.Dali207.Values)
        {
            DataTable fastFadeTime = Script.GetData(FeatureSet.Dali207.FastFadeTime);
            // Field<byte> throws if the column is not byte-typed, and Rows[0] requires the script
            // to have returned at least one row.
            ActualTempModel.FastFadeTime.Value = fastFadeTime.Rows[0].Field<byte>(FeatureSet.Dali207.FastFadeTime);

            DataTable dimmingCurve = Script.GetData(FeatureSet.Dali207.DimmingCurve);
            ActualTempModel.DimmingCurve.Value = dimmingCurve.Rows[0].Field<byte>(FeatureSet.Dali207.DimmingCurve);
        }
    }

    private static bool IsValidDataForSetting(FeatureData data)
    {
        string[] requiredItems =
        {
            FeatureSet.Dali207.FastFadeTime,
            FeatureSet.Dali207.DimmingCurve,
        };

        // The method group ContainsKey is applied to each name. The result is true only when both
        // keys are present, and order does not matter.
        return requiredItems.All(data.ItemData.ContainsKey);
    }
}
