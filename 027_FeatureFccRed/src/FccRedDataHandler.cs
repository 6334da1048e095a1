/*
 * Moves the five FccRed byte settings (execution state, test id, wireless interface, channel and
 * light level) between the view model, a FeatureData container and the device script.
 * SetFeatureData reads one-row byte tables into a validated clone of the current model.
 * GetFeatureData builds that same table shape from the current model, so its output can be read
 * back by SetFeatureData. WriteConfiguration packs the current values and a checksum into one
 * six-byte frame for the script. HandleFeatureDataReceived copies tables taken from the script
 * into the temporary model rather than the current one.
 */
using FeatureFccRed;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using System.Linq;
using Utility;
using static Utility.Calculation;

internal class FccRedDataHandler : FeatureDataHandlerBase ,IFileDataHandler
{
    public FccRedDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.FccRed)
    {
    }
    /// <summary>
    /// Both accessors cast the base models, so an InvalidCastException follows if either one holds
    /// another view model type.
    /// </summary>
    private FccRedViewModelData CurrModel { get { return (FccRedViewModelData)Model; } }
    private FccRedViewModelData TmpModel { get { return (FccRedViewModelData)TempModel; } }
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;

    }

    /// <summary>
    /// Loads into a clone so the current model stays unchanged; the caller receives the clone,
    /// validated, even when configuration loading is not allowed or the data holds no items.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        var tmp = (FccRedViewModelData)CurrModel.Clone();
        // Nothing is loaded unless configuration loading is allowed and ItemData is non-empty.
        // Once loading starts, each of the five items is read by its key from the first row of its
        // table. Each cell must hold a boxed byte, because the (byte) unboxing cast fails for any
        // other type, such as int.
        if (allowLoadingConfiguration && data.ItemData.Count > 0)
        {
            tmp.SuspendEvents();

            FeatureItemData frtExecutionState = data.ItemData[FeatureSet.FccRed.FRTExecutionState];
            tmp.FrtExecutionState.Value = (byte)frtExecutionState.FeatureData.Rows[0][FeatureSet.FccRed.FRTExecutionState];


            FeatureItemData frt_TestId = data.ItemData[FeatureSet.FccRed.FRTTestId];
            tmp.FrtTestId.Value = (byte)frt_TestId.FeatureData.Rows[0][FeatureSet.FccRed.FRTTestId];


            FeatureItemData wirelessInterface = data.ItemData[FeatureSet.FccRed.WirelessInterface];
            tmp.WirelessInterface.Value = (byte)wirelessInterface.FeatureData.Rows[0][FeatureSet.FccRed.WirelessInterface];


            FeatureItemData channel = data.ItemData[FeatureSet.FccRed.Channel];
            tmp.Channel.Value = (byte)channel.FeatureData.Rows[0][FeatureSet.FccRed.Channel];


            FeatureItemData lightLevel = data.ItemData[FeatureSet.FccRed.LightLevel];
            tmp.LightLevel.Value = (byte)lightLevel.FeatureData.Rows[0][FeatureSet.FccRed.LightLevel];

            tmp.ResumeEvents();
        }
        tmp.Validate();

        return tmp;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The container carries the model's id, extension and version on every path. It comes back
        // with no items when the model is invalid or when saving is not allowed.
        var fccRedData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model raises an error message that names the feature, and no items are built.
        if (!CurrModel.IsValid)
        {
            var errorMessage = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return fccRedData;
        }

        if (allowSaving)
        {
            // Each item is a DataTable named after its key, with one byte column of the same name
            // and a single row holding the value. SetFeatureData reads exactly this shape back
            // through Rows[0] and a byte unbox.
            var FRTExecutionStateTable = new DataTable(FeatureSet.FccRed.FRTExecutionState);
            FRTExecutionStateTable.Columns.Add(FeatureSet.FccRed.FRTExecutionState, typeof(byte));
            FRTExecutionStateTable.Rows.Add(CurrModel.FrtExecutionState.Value);
            var FRTExecutionState = new FeatureItemData() { ItemName = FeatureSet.FccRed.FRTExecutionState, FeatureData = FRTExecutionStateTable };
            fccRedData.ItemData.Add(FRTExecutionState.ItemName, FRTExecutionState);

            var FRT_TESTIDTable = new DataTable(FeatureSet.FccRed.FRTTestId);
            FRT_TESTIDTable.Columns.Add(FeatureSet.FccRed.FRTTestId, typeof(byte));
            FRT_TESTIDTable.Rows.Add(CurrModel.FrtTestId.Value);
            var FRT_TESTID = new FeatureItemData() { ItemName = FeatureSet.FccRed.FRTTestId, FeatureData = FRT_TESTIDTable };
            fccRedData.ItemData.Add(FRT_TESTID.ItemName, FRT_TESTID);

            var wirelessInterface = new DataTable(FeatureSet.FccRed.WirelessInterface);
            wirelessInterface.Columns.Add(FeatureSet.FccRed.WirelessInterface, typeof(byte));
            wirelessInterface.Rows.Add(CurrModel.WirelessInterface.Value);
            var WirelessInterface = new FeatureItemData() { ItemName = FeatureSet.FccRed.WirelessInterface, FeatureData = wirelessInterface };
            fccRedData.ItemData.Add(WirelessInterface.ItemName, WirelessInterface);

            var channel = new DataTable(FeatureSet.FccRed.Channel);
            channel.Columns.Add(FeatureSet.FccRed.Channel, typeof(byte));
            channel.Rows.Add(CurrModel.Channel.Value);
            var Channel = new FeatureItemData() { ItemName = FeatureSet.FccRed.Channel, FeatureData = channel };
            fccRedData.ItemData.Add(Channel.ItemName, Channel);

            var lightLevelTable = new DataTable(FeatureSet.FccRed.LightLevel);
            lightLevelTable.Columns.Add(FeatureSet.FccRed.LightLevel, typeof(byte));
            lightLevelTable.Rows.Add(CurrModel.LightLevel.Value);
            var lightLevel = new FeatureItemData() { ItemName = FeatureSet.FccRed.LightLevel, FeatureData = lightLevelTable };
            fccRedData.ItemData.Add(lightLevel.ItemName, lightLevel);


        }

        return fccRedData;
    }

    public override void ReadConfiguration()
    {

        var script = (DeviceBase)Script;
        // No values are taken here. HandleFeatureDataReceived copies them from the script when it
        // is called with the FeatureSet.FccRed.Values name that is also passed here.
        ExecuteReadWriteFunction(() => { script.ReadValues(ReadNode); }, FeatureSet.FccRed.Values);

    }

    public override void WriteConfiguration()
    {
        var script = (DeviceBase)Script;
        // Frame layout: bytes 0 to 4 are execution state, test id, wireless interface, channel and
        // light level, in that order. Byte 5 is Calculation.CalculateCheckSum over only the first
        // five bytes, so the checksum never covers itself. For example, with the values set by
        // InitializeDefaults the first five bytes are 0, 0, 0, 11 and 0.
        byte[] values = new byte[6];
        values[0] = CurrModel.FrtExecutionState.Value;
        values[1] = CurrModel.FrtTestId.Value;
        values[2] = CurrModel.WirelessInterface.Value;
        values[3] = CurrModel.Channel.Value;
        values[4] = CurrModel.LightLevel.Value;
        values[5] = Calculation.CalculateCheckSum(values.Take(5).ToArray());

        // The whole six-byte frame goes through WriteFrtTestId, not just the test id.
        ExecuteReadWriteFunction(() => { script.WriteFrtTestId(values, WriteNode); }, FeatureSet.FccRed.Values);


    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Notifications for any other feature name are ignored.
        if (featureName == FeatureSet.FccRed.Values)
        {

            // Values land in TempModel, not in the current model. Each table's first row is read
            // with Field<byte>, which throws if the cell is DBNull or not a byte.
            var frtExecutionState = Script.GetData(FeatureSet.FccRed.FRTExecutionState);
            TmpModel.FrtExecutionState.Value = frtExecutionState.Rows[0].Field<byte>(FeatureSet.FccRed.FRTExecutionState);

            var availableTests = Script.GetData(FeatureSet.FccRed.FRTTestId);
            TmpModel.FrtTestId.Value = availableTests.Rows[0].Field<byte>(FeatureSet.FccRed.FRTTestId);

            var wirelessInterface = Script.GetData(FeatureSet.FccRed.WirelessInterface);
            TmpModel.WirelessInterface.Value = wirelessInterface.Rows[0].Field<byte>(FeatureSet.FccRed.WirelessInterface);

            var channel = Script.GetData(FeatureSet.FccRed.Channel);
            TmpModel.Channel.Value = channel.Rows[0].Field<byte>(FeatureSet.FccRed.Channel);

            var lightLevel = Script.GetData(FeatureSet.FccRed.LightLevel);
            TmpModel.LightLevel.Value = lightLevel.Rows[0].Field<byte>(FeatureSet.FccRed.LightLevel);

        }
    }
}
