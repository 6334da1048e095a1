/*
 * Moves the AOC dual channel feature's settings between its view-model data, a saved FeatureData
 * form and a device script. Saving writes two one-column DataTables: an enabled flag, and one
 * current per channel. Loading checks and converts the version, checks that both items exist, then
 * fills a clone of the model and validates it. Read methods ask the script for values, and
 * HandleFeatureDataReceived copies the returned tables into TempModel; write methods send Model's
 * flag or a packed byte array of currents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureAocDualChannel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;

internal class AocDualChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Shifting a current right by this many bits brings its high byte down into the low 8 bits, so
    /// it can be stored first in ConvertCurrentsToData.
    /// </summary>
    private const int FIRST_BYTE_SHIFT = 8;

    private AocDualChannelViewModelData Model => (AocDualChannelViewModelData)base.Model;
    private AocDualChannelViewModelData TempModel => (AocDualChannelViewModelData)base.TempModel;

    public AocDualChannelDataHandler(AocDualChannelViewModel viewModel)
        : base(viewModel, FeatureSet.AocDualChannel)
    {
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// The result always carries the feature id, extension and version, but items are added only
    /// when Model is valid and allowSaving is true; an invalid model gives an empty item set plus
    /// an error message.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(FeatureGenericStrings.DataHandler_Error_WhileSavingFeatureValues, null);
            return featureData;
        }

        if (allowSaving)
        {
            var enabled = new DataTable(FeatureSet.AocDualChannel.Enabled);
            enabled.Columns.Add(FeatureSet.AocDualChannel.Enabled, typeof(bool));
            enabled.Rows.Add(Model.FeatureEnabled);
            var enabledItemData = new FeatureItemData()
            {
                ItemName = FeatureSet.AocDualChannel.Enabled,
                FeatureData = enabled
            };
            featureData.ItemData.Add(enabledItemData.ItemName, enabledItemData);

            var channels = new DataTable(FeatureSet.AocDualChannel.Channels);
            channels.Columns.Add(FeatureSet.AocDualChannel.Current, typeof(int));
            // Adds one row per channel in parameter order, because UnpackDataToParameter reads the
            // rows back by that same index.
            Model.Currents.Parameters.ForEach(x => channels.Rows.Add(x.Channel.Value));
            var channelsItemData = new FeatureItemData()
            {
                ItemName = FeatureSet.AocDualChannel.Channels,
                FeatureData = channels
            };
            featureData.ItemData.Add(channelsItemData.ItemName, channelsItemData);
        }

        return featureData;
    }

    /// <summary>
    /// Returns null before anything is cloned if the version check or the item check fails;
    /// otherwise it returns the validated clone.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!ValidateAndConvert(data, Model.FeatureVersion))
        {
            return null;
        }

        if (!IsValidForSetData(data))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        var newModel = (AocDualChannelViewModelData)Model.Clone();

        if (allowLoadingEnabled)
        {
            var enabledData = data.ItemData[FeatureSet.AocDualChannel.Enabled];
            // Only the first row is read, and its column must be named like the item and hold a
            // bool.
            newModel.FeatureEnabled = (bool)enabledData.FeatureData.Rows[0][FeatureSet.AocDualChannel.Enabled];
        }

        if (allowLoadingConfiguration)
        {
            var channelData = data.ItemData[FeatureSet.AocDualChannel.Channels];
            ((Parameter)newModel.Currents).Copy((Parameter)UnpackDataToParameter(channelData.FeatureData));
        }

        newModel.Validate();

        return newModel;
    }

    /// <summary>
    /// Version 1 and version 2 data cannot be loaded as each other, in either direction, so only
    /// same-version data reaches ConvertData.
    /// </summary>
    private bool ValidateAndConvert(FeatureData data, int targetVersion)
    {
        IFeatureConversion converter = new VersionConverter();

        if (!converter.ConversionPossible(data, targetVersion))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);
            return false;
        }

        var warnings = new List<string>();
        try
        {
            if ((data.FeatureVersion == VersionConverter.SecondDataVersion) && (targetVersion == VersionConverter.FirstDataVersion))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                return false;
            }

            if ((data.FeatureVersion == VersionConverter.FirstDataVersion) && (targetVersion == VersionConverter.SecondDataVersion))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                return false;
            }

            // Any exception thrown here is reported as invalid loaded data and gives false rather
            // than propagating.
            converter.ConvertData(data, targetVersion, warnings);
        }
        catch (Exception)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
            return false;
        }
        return true;
    }

    private static bool IsValidForSetData(FeatureData data)
    {
        string[] requiredKeys = { FeatureSet.AocDualChannel.Channels, FeatureSet.AocDualChannel.Enabled };
        // Both items must be present, even when the caller loads only one of them.
        return requiredKeys.All(data.ItemData.ContainsKey);
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(() => ((AocDualChannelScript)Script).ReadEnabled(ReadNode), FeatureSet.AocDualChannel.Enabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(() => ((AocDualChannelScript)Script).WriteEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.AocDualChannel.Enabled);
    }

    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(() => ((AocDualChannelScript)Script).ReadValues(ReadNode), FeatureSet.AocDualChannel.Values);
    }

    public override void WriteConfiguration()
    {
        ExecuteReadWriteFunction(() => ((AocDualChannelScript)Script).WriteValues(ConvertCurrentsToData(Model), WriteNode), FeatureSet.AocDualChannel.Values);
    }

    /// <summary>
    /// The script calls this with the name of the data it has read. Enabled sets the flag, Values
    /// sets the active-channel count and every current, and other names are ignored. All results go
    /// to TempModel.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.AocDualChannel.Enabled)
        {
            var enabledData = Script.GetData(featureName);
            TempModel.FeatureEnabled = enabledData.Rows[0].Field<bool>(FeatureSet.AocDualChannel.Enabled);
        }
        else if (featureName == FeatureSet.AocDualChannel.Values)
        {
            var numberOfActiveChannels = Script.GetData(FeatureSet.AocDualChannel.NumberOfActiveChannels);
            var channelsData = Script.GetData(FeatureSet.AocDualChannel.Channels);
            TempModel.NumberOfActiveChannels.Value = numberOfActiveChannels.Rows[0].Field<int>(FeatureSet.AocDualChannel.NumberOfActiveChannels);

            // The channels table needs at least MaxNumberOfChannels rows, and each row's first
            // column must hold an int.
            for (var i = 0; i < TempModel.MaxNumberOfChannels; i++)
            {
                TempModel.Currents.Parameters[i].Channel.Value = (int)channelsData.Rows[i][0];
            }
        }
    }

    /// <summary>
    /// Byte 0 holds the active-channel count, followed by two bytes per channel with the high byte
    /// first. For example, two channels with currents 300 (0x012C) and 5, and 2 active, give {2,
    /// 0x01, 0x2C, 0x00, 0x05}. Any bits above 16 are dropped.
    /// </summary>
    private static byte[] ConvertCurrentsToData(AocDualChannelViewModelData model)
    {
        var data = new byte[1 + model.MaxNumberOfChannels * 2];
        var byteIndex = 1;

        var currentIndex = 0;
        while (currentIndex < model.MaxNumberOfChannels)
        {
            var currentPacked = model.Currents.Parameters[currentIndex].Channel.Value;
            data[byteIndex] = (byte)((currentPacked >> FIRST_BYTE_SHIFT) & 0xFF);
            data[byteIndex + 1] = (byte)(currentPacked & 0xFF);
            byteIndex += 2;
            currentIndex += 1;
        }

        // Only the low 8 bits of the count are kept.
        data[0] = (byte)model.NumberOfActiveChannels.Value;
        return data;
    }

    /// <summary>
    /// Overwrites each channel of a clone of Model's currents with the int in the row of the same
    /// index, so the table needs at least as many rows as there are parameters.
    /// </summary>
    private ContainerParameter<AocChannel> UnpackDataToParameter(DataTable data)
    {
        var parameter = (ContainerParameter<AocChannel>)((Parameter)Model.Currents).Clone();

        for (var i = 0; i < parameter.Parameters.Count; i++)
        {
            parameter.Parameters[i].Channel.Value = (int)data.Rows[i][0];
        }
        return parameter;
    }
}
