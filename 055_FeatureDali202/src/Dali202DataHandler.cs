/*
 * Moves five byte settings of the Dali202 feature between a FeatureData container of single-row
 * tables, the edited view model and the device script. SetFeatureData merges loaded tables into a
 * clone of the current model and GetFeatureData builds the same table shape from it.
 * WriteConfiguration packs the settings into two byte arrays for the script. ReadConfiguration
 * starts a script read. When the script reports the Values feature, HandleFeatureDataReceived
 * copies those five settings plus two lamp times into the temp model instead of the edited one.
 */
using System.Data;
using FeatureDali202;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class Dali202DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public Dali202DataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali202)
    { }

    /// <summary>
    /// Hard cast, so a Model of any other type throws InvalidCastException on first use.
    /// </summary>
    private Dali202ViewModelData ViewModel => (Dali202ViewModelData)Model;

    /// <summary>
    /// Receives values reported by the device, kept apart from the edited Model.
    /// </summary>
    private Dali202ViewModelData TempViewModel => (Dali202ViewModelData)TempModel;

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Works on a clone so the current model stays untouched; the caller gets the merged copy
        // back.
        Dali202ViewModelData returnData = (Dali202ViewModelData)ViewModel.Clone();

        // The do/while(false) lets the break skip all loading while still reaching Validate below,
        // so with loading disabled an unchanged but validated clone is returned.
        do
        {
            if (!allowLoadingConfiguration)
                break;

            // Suspended so the five assignments below don't each raise change events; they resume
            // after the last one.
            returnData.SuspendEvents();

            {
                // Expects the table shape GetFeatureData writes: the first row has a column named
                // like the setting holding a boxed byte. An empty table throws
                // IndexOutOfRangeException, and a value of another type throws
                // InvalidCastException on unboxing.
                FeatureItemData item = data.ItemData[FeatureSet.Dali202.EmergencyLevel];
                returnData.EmergencyLevel.Value = (byte)item.FeatureData.Rows[0][FeatureSet.Dali202.EmergencyLevel];
            }
            
            {
                FeatureItemData item = data.ItemData[FeatureSet.Dali202.ProlongTime];
                returnData.ProlongTime.Value = (byte)item.FeatureData.Rows[0][FeatureSet.Dali202.ProlongTime];
            }
            
            {
                FeatureItemData item = data.ItemData[FeatureSet.Dali202.FunctionTestInterval];
                returnData.FunctionTestInterval.Value = (byte)item.FeatureData.Rows[0][FeatureSet.Dali202.FunctionTestInterval];
            }

            {
                FeatureItemData item = data.ItemData[FeatureSet.Dali202.DurationTestInterval];
                returnData.DurationTestInterval.Value = (byte)item.FeatureData.Rows[0][FeatureSet.Dali202.DurationTestInterval];
            }
            
            {
                FeatureItemData item = data.ItemData[FeatureSet.Dali202.TestExecutionTimeout];
                returnData.TestExecutionTimeout.Value = (byte)item.FeatureData.Rows[0][FeatureSet.Dali202.TestExecutionTimeout];
            }

            returnData.ResumeEvents();
        }
        while (false);

        // Runs on both paths so the returned model's IsValid matches its values.
        returnData.Validate();
        return returnData;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The container always carries id, extension and version, even when no items are added.
        var returnData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model raises an error message with no log text and returns the empty
        // container.
        if (!ViewModel.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                FeatureId);
            string logMessage = null;

            InvokeErrorMessage(errorMessage, logMessage);

            return returnData;
        }

        // Not an error: the caller gets only the header, with no settings.
        if (!allowSaving)
            return returnData;

        {
            // Each setting becomes its own table named after the setting, with one byte column of
            // that same name and exactly one row; SetFeatureData reads it back through
            // Rows[0][name].
            DataTable dataEmergencyLevel = new DataTable(FeatureSet.Dali202.EmergencyLevel);
            dataEmergencyLevel.Columns.Add(FeatureSet.Dali202.EmergencyLevel, typeof(byte));
            dataEmergencyLevel.Rows.Add(ViewModel.EmergencyLevel.Value);
            returnData.ItemData.Add(FeatureSet.Dali202.EmergencyLevel, new FeatureItemData
                {ItemName = FeatureSet.Dali202.EmergencyLevel, FeatureData = dataEmergencyLevel});
        }

        {
            DataTable dataProlongTime = new DataTable(FeatureSet.Dali202.ProlongTime);
            dataProlongTime.Columns.Add(FeatureSet.Dali202.ProlongTime, typeof(byte));
            dataProlongTime.Rows.Add(ViewModel.ProlongTime.Value);
            returnData.ItemData.Add(FeatureSet.Dali202.ProlongTime, new FeatureItemData
                {ItemName = FeatureSet.Dali202.ProlongTime, FeatureData = dataProlongTime});
        }

        {
            DataTable dataFunctionTestInterval = new DataTable(FeatureSet.Dali202.FunctionTestInterval);
            dataFunctionTestInterval.Columns.Add(FeatureSet.Dali202.FunctionTestInterval, typeof(byte));
            dataFunctionTestInterval.Rows.Add(ViewModel.FunctionTestInterval.Value);
            returnData.ItemData.Add(FeatureSet.Dali202.FunctionTestInterval, new FeatureItemData
                {ItemName = FeatureSet.Dali202.FunctionTestInterval, FeatureData = dataFunctionTestInterval});
        }

        {
            DataTable dataDurationTestInterval = new DataTable(FeatureSet.Dali202.DurationTestInterval);
            dataDurationTestInterval.Columns.Add(FeatureSet.Dali202.DurationTestInterval, typeof(byte));
            dataDurationTestInterval.Rows.Add(ViewModel.DurationTestInterval.Value);
            returnData.ItemData.Add(FeatureSet.Dali202.DurationTestInterval, new FeatureItemData
                {ItemName = FeatureSet.Dali202.DurationTestInterval, FeatureData = dataDurationTestInterval});
        }

        {
            DataTable dataTestExecutionTimeout = new DataTable(FeatureSet.Dali202.TestExecutionTimeout);
            dataTestExecutionTimeout.Columns.Add(FeatureSet.Dali202.TestExecutionTimeout, typeof(byte));
            dataTestExecutionTimeout.Rows.Add(ViewModel.TestExecutionTimeout.Value);
            returnData.ItemData.Add(FeatureSet.Dali202.TestExecutionTimeout, new FeatureItemData
                {ItemName = FeatureSet.Dali202.TestExecutionTimeout, FeatureData = dataTestExecutionTimeout});
        }

        return returnData;
    }

    public override void ReadConfiguration()
    {
        Dali202FeatureScript script = (Dali202FeatureScript)Script;

        // Tagged with the Values name, the same name HandleFeatureDataReceived filters on.
        ExecuteReadWriteFunction(() => script.ResetNodeFeatures(ReadNode), FeatureSet.Dali202.Values);
    }

    public override void WriteConfiguration()
    {
        // The settings go out in two blocks: emergency level then prolong time, followed by
        // function test interval, duration test interval and test execution timeout. These index
        // positions are the layout SetNodeValues receives.
        byte[] firstData = new byte[2];

        firstData[0] = ViewModel.EmergencyLevel.Value;
        firstData[1] = ViewModel.ProlongTime.Value;

        byte[] secondData = new byte[3];
        secondData[0] = ViewModel.FunctionTestInterval.Value;
        secondData[1] = ViewModel.DurationTestInterval.Value;
        secondData[2] = ViewModel.TestExecutionTimeout.Value;

        Dali202FeatureScript script = (Dali202FeatureScript)Script;

        ExecuteReadWriteFunction(
            () => script.SetNodeValues(firstData, secondData, WriteNode),
            FeatureSet.Dali202.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // The do/while(false) exits early for any feature name other than Values.
        do
        {
            if (featureName != FeatureSet.Dali202.Values)
                break;

            {
                // Field<byte> throws InvalidCastException if the cell is DBNull or holds another
                // type, and Rows[0] throws if the script returns an empty table.
                DataTable data = Script.GetData(FeatureSet.Dali202.EmergencyLevel);
                // Writing to TempViewModel leaves unsaved edits in the main model as they are.
                TempViewModel.EmergencyLevel.Value =
                    data.Rows[0].Field<byte>(FeatureSet.Dali202.EmergencyLevel);
            }

            {
                DataTable data = Script.GetData(FeatureSet.Dali202.ProlongTime);
                TempViewModel.ProlongTime.Value =
                    data.Rows[0].Field<byte>(FeatureSet.Dali202.ProlongTime);
            }

            {
                DataTable data = Script.GetData(FeatureSet.Dali202.FunctionTestInterval);
                TempViewModel.FunctionTestInterval.Value =
                    data.Rows[0].Field<byte>(FeatureSet.Dali202.FunctionTestInterval);
            }

            {
                DataTable data = Script.GetData(FeatureSet.Dali202.DurationTestInterval);
                TempViewModel.DurationTestInterval.Value =
                    data.Rows[0].Field<byte>(FeatureSet.Dali202.DurationTestInterval);
            }

            {
                DataTable data = Script.GetData(FeatureSet.Dali202.TestExecutionTimeout);
                TempViewModel.TestExecutionTimeout.Value =
                    data.Rows[0].Field<byte>(FeatureSet.Dali202.TestExecutionTimeout);
            }

            {
                // The two lamp times come only from the device; GetFeatureData, SetFeatureData and
                // WriteConfiguration never touch them.
                DataTable data = Script.GetData(FeatureSet.Dali202.LampEmergencyTime);
                TempViewModel.LampEmergencyTime.Value =
                    data.Rows[0].Field<byte>(FeatureSet.Dali202.LampEmergencyTime);
            }

            {
                DataTable data = Script.GetData(FeatureSet.Dali202.LampTotalOperationTime);
                TempViewModel.LampTotalOperationTime.Value =
                    data.Rows[0].Field<byte>(FeatureSet.Dali202.LampTotalOperationTime);
            }
        }
        while (false);
    }
}
