/*
 * Moves AocMultiChannel settings between the view-model data, saved feature files and the device
 * script. GetFeatureData writes the enabled flag, the active-channel count and the per-channel
 * currents into one-column DataTables keyed by item name. SetFeatureData checks the version and
 * required items, then reads the same tables into a clone of Model. Device reads and writes go
 * through ExecuteReadWriteFunction with private callbacks; data read back arrives in
 * HandleFeatureDataReceived and fills TempModel, while writes pack Model into bytes with
 * GetDataForDevice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using FeatureAocMultiChannel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;

internal class AocMultiChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Methods

    /// <summary>
    /// Shifting a channel value right by 8 bits isolates its high byte, which GetDataForDevice
    /// stores first.
    /// </summary>
    private const int FIRST_BYTE_SHIFT = 8;

    public AocMultiChannelDataHandler(AocMultiChannelViewModel viewModel) : base(viewModel, FeatureSet.AocMultiChannel)
    {
    }

    /// <summary>
    /// Uses the same Model.IsValid check that GetFeatureData applies before building any tables.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }
    
    #region IFileDataHandlerMethods

    /// <summary>
    /// Returns a FeatureData holding only id, extension and version when Model is invalid or
    /// allowSaving is false; otherwise adds three item tables.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        DataTable enabledData;
        DataTable numOfActiveChannelsData;
        DataTable channelsData;
        FeatureItemData enabledFeatureData;
        FeatureItemData activeChannelFeatureData;

        if (!Model.IsValid)
        {
            InvokeErrorMessage("Invalid data can not be saved. Please fix all errors to save.", null);
            return featureData;
        }

        if (allowSaving)
        {
            {
                enabledData = new DataTable(FeatureSet.AocMultiChannel.Enabled);
                enabledData.Columns.Add(FeatureSet.AocMultiChannel.Enabled, typeof(bool));
                enabledData.Rows.Add(Model.FeatureEnabled);

                enabledFeatureData = new FeatureItemData
                {
                    ItemName = FeatureSet.AocMultiChannel.Enabled,
                    FeatureData = enabledData
                };
                featureData.ItemData.Add(enabledFeatureData.ItemName, enabledFeatureData);
            }

            {
                numOfActiveChannelsData = new DataTable(FeatureSet.AocMultiChannel.NumberOfActiveChannels);
                numOfActiveChannelsData.Columns.Add(FeatureSet.AocMultiChannel.NumberOfActiveChannels, typeof(int));
                // Stores the plain int taken from the parameter's Value, not the parameter object.
                numOfActiveChannelsData.Rows.Add(Model.NumberOfActiveChannels.Value);

                activeChannelFeatureData = new FeatureItemData
                {
                    ItemName = FeatureSet.AocMultiChannel.NumberOfActiveChannels,
                    FeatureData = numOfActiveChannelsData
                };
                featureData.ItemData.Add(activeChannelFeatureData.ItemName, activeChannelFeatureData);
            }

            {
                channelsData = new DataTable(FeatureSet.AocMultiChannel.Channels);
                channelsData.Columns.Add(FeatureSet.AocMultiChannel.Current, typeof(int));
                // One row per channel in Parameters order; loading reads rows back by index, so
                // this order must match GetChannelsFromDataTable.
                Model.Currents.Parameters.ForEach(x => channelsData.Rows.Add(x.Channel.Value));
                var featureItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.AocMultiChannel.Channels,
                    FeatureData = channelsData
                };
                featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
            }
        }
        
        return featureData;
    }
    
    /// <summary>
    /// Returns null after reporting an error; otherwise returns a validated clone where only the
    /// parts allowed by the two flags come from data.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!IsDataValidForLoading(data, Model.FeatureVersion))
        {
            return null;
        }

        if (!CheckEssentialItemsAvailable(data))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // Works on a clone, so Model is not modified here and the caller receives the new values.
        var model = (AocMultiChannelViewModelData)Model.Clone();
        if (allowLoadingEnabled)
        {
            model.FeatureEnabled = (bool)data.ItemData[FeatureSet.AocMultiChannel.Enabled].FeatureData.Rows[0][FeatureSet.AocMultiChannel.Enabled];
        }

        if (allowLoadingConfiguration)
        {
            var activeChannel = data.ItemData[FeatureSet.AocMultiChannel.NumberOfActiveChannels];
            var channels = data.ItemData[FeatureSet.AocMultiChannel.Channels];

            model.NumberOfActiveChannels.Value = (int)activeChannel.FeatureData.Rows[0][FeatureSet.AocMultiChannel.NumberOfActiveChannels];
            model.Currents.Copy(GetChannelsFromDataTable(channels.FeatureData));
        }

        // Validation runs even when neither flag loaded anything, so the returned clone always
        // carries fresh validation state.
        model.Validate();
        return model;
    }

    /// <summary>
    /// Rejects data that FeatureVersionConverter cannot convert, data whose version differs from
    /// the target, or data that throws during conversion, reporting an error each time.
    /// </summary>
    private bool IsDataValidForLoading(FeatureData data, int targetVersion)
    {
        IFeatureConversion conversion = new FeatureVersionConverter();

        if (!conversion.ConversionPossible(data, targetVersion))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);
            return false;
        }

        List<string> warnings = new List<string>();

        try
        {
            // Version 2 data for target 1, and version 1 data for target 2, are refused here
            // before any conversion is attempted.
            switch (data.FeatureVersion)
            {
                case 2:
                    if (targetVersion == 1)
                    {
                        InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                        return false;
                    }

                    break;
                case 1:
                    if (targetVersion == 2)
                    {
                        InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                        return false;
                    }

                    break;
            }

            // Any exception thrown by the conversion is caught below and turned into a load error
            // rather than propagating.
            conversion.ConvertData(data, targetVersion, warnings);

        }
        catch (Exception)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
            return false;
        }

        return true;
    }

    /// <summary>
    /// All three items must exist even if the caller only loads the enabled flag.
    /// </summary>
    private static bool CheckEssentialItemsAvailable(FeatureData data)
    {
        var essentialItems = new[]
        {
            FeatureSet.AocMultiChannel.Channels,
            FeatureSet.AocMultiChannel.Enabled,
            FeatureSet.AocMultiChannel.NumberOfActiveChannels
        };
        return essentialItems.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// Layout is one count byte followed by two bytes per channel, high byte first; with
    /// MaxNumberOfChannels 4 the array has 9 bytes, and a channel value of 300 (0x012C) becomes
    /// 0x01, 0x2C.
    /// </summary>
    private byte[] GetDataForDevice(AocMultiChannelViewModelData model)
    {
        var bytes = new byte[1 + (model.MaxNumberOfChannels * 2)];

        var index = 0;
        var channelIndex = 0;

        // The byte cast keeps only the low 8 bits, so counts above 255 wrap.
        bytes[index] = (byte)model.NumberOfActiveChannels.Value;

        ++index;
        while (channelIndex < model.MaxNumberOfChannels)
        {
            // Requires Parameters to hold at least MaxNumberOfChannels entries, or indexing
            // throws.
            var channel = model.Currents.Parameters[channelIndex].Channel.Value;

            bytes[index + 1] = (byte)(channel & 0xFF);
            bytes[index] = (byte)((channel >> FIRST_BYTE_SHIFT) & 0xFF);

            index += 2;
            ++channelIndex;
        }
        return bytes;
    }

    /// <summary>
    /// Starts from a clone of the current channels so per-channel settings other than the value are
    /// kept; the table needs at least as many rows as Parameters.
    /// </summary>
    private ContainerParameter<AocChannel> GetChannelsFromDataTable(DataTable data)
    {
        var channels = (ContainerParameter<AocChannel>)Model.Currents.Clone();
        for (var channelIndex = 0; channelIndex < channels.Parameters.Count; channelIndex++)
        {
            // Reads column 0 by position, matching the single Current column that GetFeatureData
            // creates.
            channels.Parameters[channelIndex].Channel.Value = (int)data.Rows[channelIndex][0];
        }

        return channels;
    }

    #endregion IFileDataHandlerMethods

    #region IDataHandlerMethods

    /// <summary>
    /// Each public read or write hands a private callback and an item name to the base
    /// ExecuteReadWriteFunction.
    /// </summary>
    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(ReadEnabledFeatureData, FeatureSet.AocMultiChannel.Enabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnabledFeatureData, FeatureSet.AocMultiChannel.Enabled);
    }

    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(ReadFeatureDataValues, FeatureSet.AocMultiChannel.Values);
    }

    public override void WriteConfiguration()
    {
        ExecuteReadWriteFunction(WriteFeatureDataValues, FeatureSet.AocMultiChannel.Values);
    }

    /// <summary>
    /// Device results land in TempModel, not Model; other feature names are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.AocMultiChannel.Enabled)
        {
            var enabledData = Script.GetData(featureName);
            TempModel.FeatureEnabled = enabledData.Rows[0].Field<bool>(FeatureSet.AocMultiChannel.Enabled);
            return;
        }

        if (featureName == FeatureSet.AocMultiChannel.Values)
        {
            // A Values read yields two separate tables, fetched from the script by their item
            // names.
            var numOfActiveChannelsData = Script.GetData(FeatureSet.AocMultiChannel.NumberOfActiveChannels);
            var channelsData = Script.GetData(FeatureSet.AocMultiChannel.Channels);
            TempModel.NumberOfActiveChannels.Value = numOfActiveChannelsData.Rows[0].Field<int>(FeatureSet.AocMultiChannel.NumberOfActiveChannels);

            // Bounded by MaxNumberOfChannels rather than Parameters.Count, so channelsData must
            // have at least that many rows.
            for (var index = 0; index < TempModel.MaxNumberOfChannels; index++)
            {
                TempModel.Currents.Parameters[index].Channel.Value = (int)channelsData.Rows[index][0];
            }
        }
    }

    #endregion IDataHandlerMethods

    /// <summary>
    /// Typed views over the base class models; the casts throw if the base holds a different data
    /// type.
    /// </summary>
    private AocMultiChannelViewModelData Model => (AocMultiChannelViewModelData)base.Model;

    private AocMultiChannelViewModelData TempModel => (AocMultiChannelViewModelData)base.TempModel;

    private void ReadEnabledFeatureData()
    {
        ((AocMultiChannelScript)Script).ReadEnabled(ReadNode);
    }

    private void WriteEnabledFeatureData()
    {
        ((AocMultiChannelScript)Script).WriteEnabled(Model.FeatureEnabled, WriteNode);
    }

    private void ReadFeatureDataValues()
    {
        ((AocMultiChannelScript)Script).ReadValues(ReadNode);
    }

    /// <summary>
    /// Sends the saved Model, not TempModel, packed into the byte layout built by GetDataForDevice.
    /// </summary>
    private void WriteFeatureDataValues()
    {
        ((AocMultiChannelScript)Script).WriteValues(GetDataForDevice(Model), WriteNode);

    }

    #endregion Methods
}
