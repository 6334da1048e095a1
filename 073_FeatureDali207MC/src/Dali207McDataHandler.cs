/*
 * Carries the fast fade time and dimming curve byte settings for each channel of a multi-channel
 * DALI feature between three forms: file FeatureData items, the view model, and device script
 * calls. SetFeatureData checks the loaded items against the data version, copies them into a clone
 * of the model and returns that clone. GetFeatureData builds the saved items from tables made by
 * CreateDataSet. WriteConfiguration sends each channel's two bytes through the script, and
 * HandleFeatureDataReceived copies values read back from the device into TempModel. A model of
 * version 4 adds a fourth channel at each of these steps; any other version carries three.
 */
using System.Data;
using System.Linq;
using FeatureDali207MC;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class Dali207McDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public Dali207McDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali207MC)
    {
    }

    /// <summary>
    /// Typed view of the base Model; the cast throws InvalidCastException if Model is not a
    /// Dali207MCViewModelData.
    /// </summary>
    private Dali207MCViewModelData DataModel => (Dali207MCViewModelData)Model;

    /// <summary>
    /// Target for values received from the device; HandleFeatureDataReceived writes here, never to
    /// Model.
    /// </summary>
    private Dali207MCViewModelData TempDataModel => (Dali207MCViewModelData)TempModel;


    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        // Version 3 data must hold the three channel items and version 4 data the four; data of
        // any other version skips the key check and goes on to be loaded as three channels.
        if (!(data.FeatureVersion == 3
                  ? CheckDataFor3Version(data)
                  : data.FeatureVersion != 4 || CheckDataFor4Version(data)))
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            // Null tells the caller loading failed; the live model is left untouched.
            return null;
        }

        // Values are loaded into a copy, so the current model changes only if the caller adopts
        // the returned object.
        var temp = (Dali207MCViewModelData)DataModel.Clone();

        if (allowLoadingConfiguration)
        {
            // Events stay suspended while the channel values are set one by one, and resume once
            // every channel is in.
            temp.SuspendEvents();

            var channelOneSettings = data.ItemData[FeatureSet.Dali207MC.ChannelOneSettingsMC];

            // Column 0 holds fast fade time and column 1 dimming curve, in the first row only,
            // matching the column order CreateDataSet writes; the (byte) unboxing cast needs the
            // cell to hold a boxed byte.
            temp.FastFadeTime.Value = (byte)channelOneSettings.FeatureData.Rows[0][0];
            temp.DimmingCurve.Value = (byte)channelOneSettings.FeatureData.Rows[0][1];


            var channelTwoSettings = data.ItemData[FeatureSet.Dali207MC.ChannelTwoSettingsMC];
            temp.FastFadeTime2.Value = (byte)channelTwoSettings.FeatureData.Rows[0][0];
            temp.DimmingCurve2.Value = (byte)channelTwoSettings.FeatureData.Rows[0][1];

            var channelThreeSettings = data.ItemData[FeatureSet.Dali207MC.ChannelThreeSettingsMC];

            temp.FastFadeTime3.Value = (byte)channelThreeSettings.FeatureData.Rows[0][0];
            temp.DimmingCurve3.Value = (byte)channelThreeSettings.FeatureData.Rows[0][1];


            // Channel four is read only when both the current model and the loaded data are
            // version 4; version 3 data holds no channel-four item.
            if (Model.FeatureVersion == 4 && data.FeatureVersion == 4)
            {
                var channelFourSettings = data.ItemData[FeatureSet.Dali207MC.ChannelFourSettingsMC];

                temp.FastFadeTime4.Value = (byte)channelFourSettings.FeatureData.Rows[0][0];
                temp.DimmingCurve4.Value = (byte)channelFourSettings.FeatureData.Rows[0][1];
            }

            temp.ResumeEvents();
        }

        // Validation runs even when allowLoadingConfiguration is false, in which case the clone
        // keeps the current values.
        temp.Validate();
        return temp;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header with id, extension and version is always returned; an invalid model or
        // allowSaving false yields it with no items.
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!DataModel.IsValid)
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return data;
        }

        if (allowSaving)
        {
            // CreateDataSet builds every channel table on each call, and only the one at the given
            // index is kept; index 0 to 3 maps to channel one to four.
            var channelOneItem = new FeatureItemData
            {
                ItemName = FeatureSet.Dali207MC.ChannelOneSettingsMC,
                FeatureData = CreateDataSet(DataModel).Tables[0]
            };

            var channelTwoItem = new FeatureItemData
            {
                ItemName = FeatureSet.Dali207MC.ChannelTwoSettingsMC,
                FeatureData = CreateDataSet(DataModel).Tables[1]
            };

            var channelThreeItem = new FeatureItemData
            {
                ItemName = FeatureSet.Dali207MC.ChannelThreeSettingsMC,
                FeatureData = CreateDataSet(DataModel).Tables[2]
            };

            data.ItemData.Add(channelOneItem.ItemName, channelOneItem);
            data.ItemData.Add(channelTwoItem.ItemName, channelTwoItem);
            data.ItemData.Add(channelThreeItem.ItemName, channelThreeItem);

            // Tables[3] exists only for version 4, the same condition CreateDataSet uses, so this
            // index stays in range.
            if (Model.FeatureVersion == 4)
            {
                var channelFourItem = new FeatureItemData
                {
                    ItemName = FeatureSet.Dali207MC.ChannelFourSettingsMC,
                    FeatureData = CreateDataSet(DataModel).Tables[3]
                };
                data.ItemData.Add(channelFourItem.ItemName, channelFourItem);
            }
        }

        return data;
    }

    /// <summary>
    /// Builds one single-row table per channel, named by the channel item name, with fast fade time
    /// and dimming curve byte columns in that order. Values come from concreteModel, but whether
    /// channel four is added is decided by Model's version.
    /// </summary>
    private DataSet CreateDataSet(Dali207MCViewModelData concreteModel)
    {
        var channel1Settings = new DataTable(FeatureSet.Dali207MC.ChannelOneSettingsMC);
        channel1Settings.Columns.Add(FeatureSet.Dali207MC.Channel1FastFadeTimeMC, typeof(byte));
        channel1Settings.Columns.Add(FeatureSet.Dali207MC.Channel1DimmingCurveMC, typeof(byte));
        channel1Settings.Rows.Add(concreteModel.FastFadeTime.Value, concreteModel.DimmingCurve.Value);

        var dataSet = new DataSet();
        dataSet.Tables.Add(channel1Settings);

        var channel2Settings = new DataTable(FeatureSet.Dali207MC.ChannelTwoSettingsMC);
        channel2Settings.Columns.Add(FeatureSet.Dali207MC.Channel2FastFadeTimeMC, typeof(byte));
        channel2Settings.Columns.Add(FeatureSet.Dali207MC.Channel2DimmingCurveMC, typeof(byte));
        channel2Settings.Rows.Add(concreteModel.FastFadeTime2.Value, concreteModel.DimmingCurve2.Value);
        dataSet.Tables.Add(channel2Settings);

        var channel3Settings = new DataTable(FeatureSet.Dali207MC.ChannelThreeSettingsMC);
        channel3Settings.Columns.Add(FeatureSet.Dali207MC.Channel3FastFadeTimeMC, typeof(byte));
        channel3Settings.Columns.Add(FeatureSet.Dali207MC.Channel3DimmingCurveMC, typeof(byte));
        channel3Settings.Rows.Add(concreteModel.FastFadeTime3.Value, concreteModel.DimmingCurve3.Value);
        dataSet.Tables.Add(channel3Settings);

        if (Model.FeatureVersion == 4)
        {
            var channel4Settings = new DataTable(FeatureSet.Dali207MC.ChannelFourSettingsMC);
            channel4Settings.Columns.Add(FeatureSet.Dali207MC.Channel4FastFadeTimeMC, typeof(byte));
            channel4Settings.Columns.Add(FeatureSet.Dali207MC.Channel4DimmingCurveMC, typeof(byte));
            channel4Settings.Rows.Add(concreteModel.FastFadeTime4.Value, concreteModel.DimmingCurve4.Value);
            dataSet.Tables.Add(channel4Settings);
        }

        return dataSet;
    }

    public override void ReadConfiguration()
    {
        var script = (Dali207MCScript)Script;
        // One read request covers every channel under the Values feature name; the results come
        // back through HandleFeatureDataReceived.
        ExecuteReadWriteFunction(() => { script.ReadValues(ReadNode); }, FeatureSet.Dali207MC.Values);
    }


    /// <summary>
    /// Each channel is written by its own script call with a two-byte array in the order fast fade
    /// time, dimming curve. For example, fade time 7 and curve 1 send {7, 1}. Each call is wrapped
    /// separately, so channels are written one after another.
    /// </summary>
    public override void WriteConfiguration()
    {
        var daliScript = (Dali207MCScript)Script;

        var firstData = new byte[] { DataModel.FastFadeTime.Value, DataModel.DimmingCurve.Value };
        // Channel one goes through WriteValues, while the later channels use their own
        // channel-specific write methods.
        ExecuteReadWriteFunction(() => { daliScript.WriteValues(firstData, WriteNode); }, FeatureSet.Dali207MC.Values);

        var secondData = new byte[] { DataModel.FastFadeTime2.Value, DataModel.DimmingCurve2.Value };
        ExecuteReadWriteFunction(() => { daliScript.WriteChannelValues(secondData, WriteNode); }, FeatureSet.Dali207MC.Values);

        var thirdData = new byte[]
        {
            DataModel.FastFadeTime3.Value, DataModel.DimmingCurve3.Value
        };
        ExecuteReadWriteFunction(() => { daliScript.Write3rdChannelValues(thirdData, WriteNode); }, FeatureSet.Dali207MC.Values);

        if (Model.FeatureVersion == 4)
        {
            var fourthData = new byte[]
                { DataModel.FastFadeTime4.Value, DataModel.DimmingCurve4.Value };
            ExecuteReadWriteFunction(() => { daliScript.Write4thChannelValues(fourthData, WriteNode); }, FeatureSet.Dali207MC.Values);
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the Values feature is handled; any other name is ignored.
        if (featureName == FeatureSet.Dali207MC.Values)
        {
            // Each setting arrives as its own table keyed by its column name, and only the first
            // row is read.
            var table = Script.GetData(FeatureSet.Dali207MC.Channel1FastFadeTimeMC);

            TempDataModel.FastFadeTime.Value = table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel1FastFadeTimeMC);

            table = Script.GetData(FeatureSet.Dali207MC.Channel1DimmingCurveMC);
            TempDataModel.DimmingCurve.Value = table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel1DimmingCurveMC);

            table = Script.GetData(FeatureSet.Dali207MC.Channel2FastFadeTimeMC);
            TempDataModel.FastFadeTime2.Value = table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel2FastFadeTimeMC);
            table = Script.GetData(FeatureSet.Dali207MC.Channel2DimmingCurveMC);

            TempDataModel.DimmingCurve2.Value =
                table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel2DimmingCurveMC);

            table = Script.GetData(FeatureSet.Dali207MC.Channel3FastFadeTimeMC);
            TempDataModel.FastFadeTime3.Value = table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel3FastFadeTimeMC);
            table = Script.GetData(FeatureSet.Dali207MC.Channel3DimmingCurveMC);

            TempDataModel.DimmingCurve3.Value =
                table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel3DimmingCurveMC);

            // For models that are not version 4, returning here leaves the channel-four fields in
            // TempModel unchanged.
            if (Model.FeatureVersion != 4)
                return;

            table = Script.GetData(FeatureSet.Dali207MC.Channel4FastFadeTimeMC);
            TempDataModel.FastFadeTime4.Value = table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel4FastFadeTimeMC);
            table = Script.GetData(FeatureSet.Dali207MC.Channel4DimmingCurveMC);

            TempDataModel.DimmingCurve4.Value =
                table.Rows[0].Field<byte>(FeatureSet.Dali207MC.Channel4DimmingCurveMC);
        }
    }

    private static bool CheckDataFor3Version(FeatureData data)
    {
        string[] v3Features =
        {
            FeatureSet.Dali207MC.ChannelOneSettingsMC, FeatureSet.Dali207MC.ChannelTwoSettingsMC,
            FeatureSet.Dali207MC.ChannelThreeSettingsMC
        };
        // Every listed item name must be a key in ItemData; extra items do not fail the check.
        return v3Features.All(data.ItemData.ContainsKey);
    }

    private static bool CheckDataFor4Version(FeatureData data)
    {
        string[] v4Features =
        {
            FeatureSet.Dali207MC.ChannelOneSettingsMC, FeatureSet.Dali207MC.ChannelTwoSettingsMC,
            FeatureSet.Dali207MC.ChannelThreeSettingsMC, FeatureSet.Dali207MC.ChannelFourSettingsMC
        };
        // Same rule as the version 3 check, with the channel-four item also required.
        return v4Features.All(data.ItemData.ContainsKey);
    }
}
