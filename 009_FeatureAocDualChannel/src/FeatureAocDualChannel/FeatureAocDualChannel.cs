using System;
using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureAocDualChannel
{
    /// <summary>
    /// Plugin entry point that supplies the script, view model and data handler for this feature.
    /// </summary>
    public class FeatureAocDualChannel : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.AocDualChannel.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // As for the multi channel AOC: only the script ids "V1" and "V2" are known.
            if (scriptId == "V1")
            {
                return new AocDualChannelScriptV1(commManager);
            }
            else if (scriptId == "V2")
            {
                return new AocDualChannelScriptV2(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new AocDualChannelViewModel(FeatureSet.AocDualChannel.FeatureId, FeatureSet.AocDualChannel.ShortName, featureVersion);
        }

        /// <summary>
        /// Takes the channel limits and defaults the device gives over; a device without them leaves the defaults.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            if (!(viewModel is AocDualChannelViewModelData model))
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));
            }

            if (!(properties is IPropertiesAocDualChannel p))
            {
                return;
            }

            if (p.MultiChannelMaxNumberOfChannels != null)
            {
                model.MaxNumberOfChannels = p.MultiChannelMaxNumberOfChannels.Value;
                model.NumberOfActiveChannels.Value = p.MultiChannelMaxNumberOfChannels.Value;
            }

            if (p.MultiChannelMinNumberOfChannels != null)
            {
                model.MinNumberOfChannels = p.MultiChannelMinNumberOfChannels.Value;
            }

            if (p.MultiChannelAocEnableHide != null)
            {
                model.EnableHide = p.MultiChannelAocEnableHide.Value == 1;
            }

            model.SumMinValue = p.MultiChannelAocMinCurrentSum ?? model.SumMinValue;
            model.SumMaxValue = p.MultiChannelAocMaxCurrentSum ?? model.SumMaxValue;

            int?[,] limits = { { p.MultiChannelAocMinCurrentChannel1, p.MultiChannelAocMaxCurrentChannel1, p.MultiChannelAocDefaultCurrentChannel1 },
                               { p.MultiChannelAocMinCurrentChannel2, p.MultiChannelAocMaxCurrentChannel2, p.MultiChannelAocDefaultCurrentChannel2 } };
            for (int i = 0; i < model.Currents.Parameters.Count && i < 2; i++)
            {
                Parameter<int> channel = model.Currents.Parameters[i].Channel;
                channel.Min = limits[i, 0] ?? channel.Min;
                channel.Max = limits[i, 1] ?? channel.Max;
                channel.Value = limits[i, 2] ?? channel.Value;
            }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new AocDualChannelDataHandler(viewModel as AocDualChannelViewModel);
        }
    }
}
