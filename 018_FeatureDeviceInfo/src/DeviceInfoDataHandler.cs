using System;
using System.Collections.Generic;
using System.Data;
using FeatureDeviceInfo;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the six identification texts between the view model, the feature file (one single-row
/// string table per text) and the device script.
/// </summary>
internal class DeviceInfoDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DeviceInfoDataHandler(DeviceInfoViewModel model) : base(model, FeatureSet.DeviceInfo) { }

    private new DeviceInfoViewModelData Model => (DeviceInfoViewModelData)base.Model;

    private new DeviceInfoViewModelData TempModel => (DeviceInfoViewModelData)base.TempModel;

    private static Dictionary<string, Parameter<string>> Texts(DeviceInfoViewModelData model)
    {
        return new Dictionary<string, Parameter<string>>
        {
            { FeatureSet.DeviceInfo.DeviceModel, model.DeviceModel },
            { FeatureSet.DeviceInfo.DeviceLabel, model.DeviceLabel },
            { FeatureSet.DeviceInfo.OrderCode, model.OrderCode },
            { FeatureSet.DeviceInfo.LedReferenceBinCode, model.LedRefBinCode },
            { FeatureSet.DeviceInfo.LedColorCode, model.LedColorCode },
            { FeatureSet.DeviceInfo.LedBinCode, model.LedBinCode },
        };
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return featureData;
        }

        if (allowSaving)
        {
            foreach (KeyValuePair<string, Parameter<string>> text in Texts(Model))
            {
                var table = new DataTable(text.Key);
                table.Columns.Add(text.Key, typeof(string));
                table.Rows.Add(text.Value.Value);
                featureData.ItemData.Add(text.Key, new FeatureItemData { ItemName = text.Key, FeatureData = table });
            }
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        var model = (DeviceInfoViewModelData)Model.Clone();
        Dictionary<string, Parameter<string>> texts = Texts(model);
        foreach (string item in texts.Keys)
        {
            if (!data.ItemData.ContainsKey(item))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
                return null;
            }
        }

        if (allowLoadingConfiguration)
        {
            foreach (KeyValuePair<string, Parameter<string>> text in texts)
            {
                text.Value.Value = (string)data.ItemData[text.Key].FeatureData.Rows[0][text.Key];
            }
        }

        model.Validate();
        return model;
    }

    public override void ReadConfiguration()
    {
        var script = (DeviceInfoFeature)Script;
        ExecuteReadWriteFunction(() => script.RefreshDeviceModel(ReadNode), FeatureSet.DeviceInfo.DeviceModel);
        ExecuteReadWriteFunction(() => script.RefreshDeviceLabel(ReadNode), FeatureSet.DeviceInfo.DeviceLabel);
        ExecuteReadWriteFunction(() => script.RefreshOrderCode(ReadNode), FeatureSet.DeviceInfo.OrderCode);
        ExecuteReadWriteFunction(() => script.RefreshLedReferenceBinCode(ReadNode), FeatureSet.DeviceInfo.LedReferenceBinCode);
        ExecuteReadWriteFunction(() => script.RefreshLedColorCode(ReadNode), FeatureSet.DeviceInfo.LedColorCode);
        ExecuteReadWriteFunction(() => script.RefreshLedBinCode(ReadNode), FeatureSet.DeviceInfo.LedBinCode);
    }

    public override void WriteConfiguration()
    {
        var script = (DeviceInfoFeature)Script;
        DeviceInfoViewModelData model = Model;
        ExecuteReadWriteFunction(() => script.SetDeviceModel(model.DeviceModel.Value, WriteNode), FeatureSet.DeviceInfo.DeviceModel);
        ExecuteReadWriteFunction(() => script.SetDeviceLabel(model.DeviceLabel.Value, WriteNode), FeatureSet.DeviceInfo.DeviceLabel);
        ExecuteReadWriteFunction(() => script.SetOrderCode(model.OrderCode.Value, WriteNode), FeatureSet.DeviceInfo.OrderCode);
        ExecuteReadWriteFunction(() => script.SetLedReferenceBinCode(model.LedRefBinCode.Value, WriteNode), FeatureSet.DeviceInfo.LedReferenceBinCode);
        ExecuteReadWriteFunction(() => script.SetLedColorCode(model.LedColorCode.Value, WriteNode), FeatureSet.DeviceInfo.LedColorCode);
        ExecuteReadWriteFunction(() => script.SetLedBinCode(model.LedBinCode.Value, WriteNode), FeatureSet.DeviceInfo.LedBinCode);
    }

    /// <summary>
    /// A read text lands in TempModel; the first row of the table named after it holds the value.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (Texts(TempModel).TryGetValue(featureName, out Parameter<string> text))
        {
            text.Value = (string)Script.GetData(featureName).Rows[0][featureName];
        }
    }
}
