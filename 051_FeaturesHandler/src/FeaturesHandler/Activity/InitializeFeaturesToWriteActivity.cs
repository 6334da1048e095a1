/*
 * Turns the values the content holds for writing into feature settings and builds their master
 * feature handlers against the read device. It then initializes view models and data handlers and
 * stores the result keyed by the write device before reporting success. With nothing to write, it
 * ends unsuccessfully without building anything.
 */
using ActivitiesInterface;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeaturesHandler.MasterFeatureHandler;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeaturesHandler.Activity
{
    public class InitializeFeaturesToWriteActivity : ActivitiesInterface.Activity
    {
        private readonly IInitializeFeaturesToWriteActivityContent _activityContent;

        public InitializeFeaturesToWriteActivity(IInitializeFeaturesToWriteActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            this._activityContent = activityContent;
        }

        public override string Name => Strings.LocalizedText07;
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(nameof(InitializeFeaturesToWriteStep.Init));
        }

        protected override void RunActivity()
        {
            List<IFeatureSettings> features = new List<IFeatureSettings>();
            // Each value that is set adds one version 4 setting; a null value means that feature
            // is not written.
            if (_activityContent.AocValueToWrite != null)
            {
                features.Add(new FeatureSettings(FeatureSet.Aoc.FeatureId, 4));
            }

            if (_activityContent.LightLevelToWrite != null)
            {
                features.Add(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, 4));
            }

            if (!features.Any())
            {
                // Neither value is set, so the content receives the Error step with code 128, and
                // the return stops any handler building.
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(nameof(InitializeFeaturesToWriteStep.Error),
                    128.ToString());

                FinishAsUnsuccessful();
                return;
            }

            var m = new Dictionary<IDevice, LinkedList<MasterFeatureHandler.IMasterFeatureHandler>>
            {
                { _activityContent.WriteDevice,  FeatureListBuilder.BuildMasterFeatureHandlers(features, _activityContent.ReadDevice) },
            };

            foreach (var readDevicesAndHandlers in m)
            {
                // All handlers' infos are flattened into one list; with the single entry the key
                // is the write device, so both nodes passed are the write device's node.
                _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(readDevicesAndHandlers.Key,
                    readDevicesAndHandlers.Value.SelectMany(f => f.FeatureInfos).ToList(), readDevicesAndHandlers.Key.Node, _activityContent.WriteDevice.Node);
            }

            _activityContent.DeviceFeatures = m;
            InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }
    }
}
