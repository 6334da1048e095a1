using System;
using System.Collections.Generic;
using System.Data;
using FeatureCorridor;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the corridor settings between the view model, the feature file (one single-row table per
/// setting, converted to the model's version first) and the device scripts.
/// </summary>
internal class CorridorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public CorridorDataHandler(CorridorViewModel model) : base(model, FeatureSet.CorridorMode) { }

    private new CorridorViewModelData Model => (CorridorViewModelData)base.Model;

    private new CorridorViewModelData TempModel => (CorridorViewModelData)base.TempModel;

    /// <summary>
    /// The int settings by their item name; the fade delay time only where the model has it.
    /// </summary>
    private static Dictionary<string, Parameter<int>> Settings(CorridorViewModelData model)
    {
        var settings = new Dictionary<string, Parameter<int>>
        {
            { FeatureSet.CorridorMode.NormalLevel, model.NormalLevel },
            { FeatureSet.CorridorMode.BackgroundLevel, model.BackGroundLevel },
            { FeatureSet.CorridorMode.FadeTime, model.FadeTime },
            { FeatureSet.CorridorMode.ProlongTime, model.ProlongTime },
            { FeatureSet.CorridorMode.ActivationTime, model.ActivationTime },
        };
        if (model.HasFadeDelayTime)
        {
            settings.Add(FeatureSet.CorridorMode.FadeDelayTime, model.FadeDelayTime);
        }

        return settings;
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
            if (Model.HasEnabled)
            {
                AddItem(featureData, FeatureSet.CorridorMode.Enabled, typeof(bool), Model.FeatureEnabled);
            }

            foreach (KeyValuePair<string, Parameter<int>> setting in Settings(Model))
            {
                AddItem(featureData, setting.Key, typeof(int), setting.Value.Value);
            }
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        IFeatureConversion conversion = new CorridorFeatureConversion();
        if (data.FeatureVersion != Model.FeatureVersion)
        {
            if (!conversion.ConversionPossible(data, Model.FeatureVersion))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
                return null;
            }

            conversion.ConvertData(data, Model.FeatureVersion, new List<string>());
        }

        var model = (CorridorViewModelData)Model.Clone();
        Dictionary<string, Parameter<int>> settings = Settings(model);
        foreach (string item in settings.Keys)
        {
            if (!data.ItemData.ContainsKey(item))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                return null;
            }
        }

        if (allowLoadingEnabled && model.HasEnabled && data.ItemData.TryGetValue(FeatureSet.CorridorMode.Enabled, out FeatureItemData enabled))
        {
            model.FeatureEnabled = (bool)enabled.FeatureData.Rows[0][FeatureSet.CorridorMode.Enabled];
        }

        if (allowLoadingConfiguration)
        {
            foreach (KeyValuePair<string, Parameter<int>> setting in settings)
            {
                setting.Value.Value = (int)data.ItemData[setting.Key].FeatureData.Rows[0][setting.Key];
            }
        }

        model.Validate();
        return model;
    }

    public override void ReadEnabled()
    {
        if (Script is CorridorFeature script)
        {
            ExecuteReadWriteFunction(() => script.RefreshFeature(ReadNode), FeatureSet.CorridorMode.Enabled);
        }
    }

    public override void WriteEnabled()
    {
        if (Script is CorridorFeature script)
        {
            bool enabled = Model.FeatureEnabled;
            ExecuteReadWriteFunction(() => script.SetFeatureEnabled(enabled, WriteNode), FeatureSet.CorridorMode.Enabled);
        }
    }

    public override void ReadConfiguration()
    {
        var script = (CorridorModeFeature)Script;
        ExecuteReadWriteFunction(() => script.QueueNormalLevelRead(ReadNode), FeatureSet.CorridorMode.NormalLevel);
        ExecuteReadWriteFunction(() => script.QueueBackgroundLevelRead(ReadNode), FeatureSet.CorridorMode.BackgroundLevel);
        ExecuteReadWriteFunction(() => script.QueueFadeTimeRead(ReadNode), FeatureSet.CorridorMode.FadeTime);
        ExecuteReadWriteFunction(() => script.QueueProlongTimeRead(ReadNode), FeatureSet.CorridorMode.ProlongTime);
        ExecuteReadWriteFunction(() => script.QueueActivationTimeRead(ReadNode), FeatureSet.CorridorMode.ActivationTime);
        if (Model.HasFadeDelayTime && Script is CorridorLightingController delayScript)
        {
            ExecuteReadWriteFunction(() => delayScript.QueueFadeDelayRead(ReadNode), FeatureSet.CorridorMode.FadeDelayTime);
        }
    }

    public override void WriteConfiguration()
    {
        var script = (CorridorModeFeature)Script;
        CorridorViewModelData model = Model;
        ExecuteReadWriteFunction(() => script.QueueNormalLevelUpdate(model.NormalLevel.Value, WriteNode), FeatureSet.CorridorMode.NormalLevel);
        ExecuteReadWriteFunction(() => script.QueueBackgroundLevelUpdate(model.BackGroundLevel.Value, WriteNode), FeatureSet.CorridorMode.BackgroundLevel);
        ExecuteReadWriteFunction(() => script.QueueFadeTimeUpdate(model.FadeTime.Value, WriteNode), FeatureSet.CorridorMode.FadeTime);
        ExecuteReadWriteFunction(() => script.QueueProlongTimeUpdate(model.ProlongTime.Value, WriteNode), FeatureSet.CorridorMode.ProlongTime);
        ExecuteReadWriteFunction(() => script.QueueActivationTimeUpdate(model.ActivationTime.Value, WriteNode), FeatureSet.CorridorMode.ActivationTime);
        if (model.HasFadeDelayTime && Script is CorridorLightingController delayScript)
        {
            ExecuteReadWriteFunction(() => delayScript.QueueFadeDelayWrite(model.FadeDelayTime.Value, WriteNode), FeatureSet.CorridorMode.FadeDelayTime);
        }
    }

    /// <summary>
    /// Read values land in TempModel; the first row of the table named after the setting holds the value.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable table = Script.GetData(featureName);
        if (featureName == FeatureSet.CorridorMode.Enabled)
        {
            TempModel.FeatureEnabled = (bool)table.Rows[0][featureName];
        }
        else if (Settings(TempModel).TryGetValue(featureName, out Parameter<int> setting))
        {
            setting.Value = (int)table.Rows[0][featureName];
        }
    }

    private static void AddItem(FeatureData featureData, string name, Type type, object value)
    {
        var table = new DataTable(name);
        table.Columns.Add(name, type);
        table.Rows.Add(value);
        featureData.ItemData.Add(name, new FeatureItemData { ItemName = name, FeatureData = table });
    }
}
