/*
 * Runs a Welvilor step in a workflow. When the write device has the Welvilor feature and its node
 * needs communication initialization, the step starts that initialization and waits for the
 * completion event; otherwise it reports success at once. After a successful initialization that
 * returns a feature result, it reads the feature only if a selected feature is OEM
 * write-protectable. A failed initialization ends the step with a device-read-error exit code, and
 * a cancelled one ends with a cancel purpose.
 */
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureWelvilor;
using FeaturesHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace Security.Activity
{
    public partial class HandleWelvilorSimplifiedWorkflowActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// Supplies the communication manager, write device and device features, and receives the
        /// current step, exit code and GUI message.
        /// </summary>
        private readonly IHandleWelvilorActivityContent _activityContent;

        private CommLayer.InterfaceProxy.CommInitializationProxy _proxy;
        private MasterFeatureHandlerBase _masterFeatureHandler;
        private IFeatureInfo _welvilorFeatureInfo;
        public HandleWelvilorSimplifiedWorkflowActivity(IHandleWelvilorActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        { get { return Strings.LocalizedText3; } }

        /// <summary>
        /// Sets the current step to the EStatus member name, so a rerun starts from the status
        /// step.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.EStatus));
        }

        protected override void RunActivity()
        {
            //Reads all WELVILOR data ONLY
            _proxy = new CommLayer.InterfaceProxy.CommInitializationProxy(_activityContent.CommunicationManager);


            // The feature is matched by its id against the shared Welvilor feature set entry.
            bool isFeatureWelvilorSelected = _activityContent.WriteDevice.Features.Any(f => f.FeatureId == Utility.FeatureSet.Welvilor.FeatureId);

            if (isFeatureWelvilorSelected)
            {
                // The early return hands completion to _proxy_CommInitializationDone. If the
                // feature is absent or the node is already initialized, the step reports success
                // without reading.
                if (_proxy.InitializationRequired(_activityContent.WriteDevice.Node))
                {
                    // Subscribing before the initialize call ensures the completion event cannot
                    // be missed.
                    _proxy.CommInitializationDone += _proxy_CommInitializationDone;
                    _proxy.InitializeCommunication(_activityContent.WriteDevice.Node, ReadWriteStatus.InitReadWrite, false);
                    return;
                }
            }
            InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }

        private void _proxy_CommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            // Unsubscribing first stops this handler from running again if the proxy raises the
            // event twice.
            _proxy.CommInitializationDone -= _proxy_CommInitializationDone;
            // Cancellation is checked before Result, so a cancelled run is never reported as a
            // read error.
            if (eventArgs.Cancelled)
            {
                InvokeDone(new ActivitiesInterface.CancelPurpose());
                return;
            }

            if (eventArgs.Result)
            {
                // The as cast gives null for plain StatusEventArgs, and the null-conditional check
                // below then falls through to success.
                WelvilorInitializeEventArgs welvilor = eventArgs as WelvilorInitializeEventArgs;
                
                var updatedFeatures = this.GetWelvilorAvailableFeatures();

                // The read starts only with both a feature result and an OEM write-protectable
                // selected feature; otherwise the step succeeds without reading.
                if (welvilor?.FeatureResult != null && updatedFeatures.Exists(f => f.IsOemWriteProtectable))
                {
                    ReadWelvilorFeature(welvilor.FeatureResult);
                    return;
                }
            }
            else
            {
                // Sets the step to End with a configured message and logs the English text at
                // error level before finishing.
                _activityContent.LastExitCode = ActivitiesInterface.ExitCode.Status_DeviceReadError;
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.End), ConfigValues.my(16).ToString());
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceNames.mv(6407)), ActivitiesInterface.LoggableEventArgs.Levels.Error);
                FinishAsUnsuccessful();
                return;
            }
            InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }
        private void ReadWelvilorFeature(CommLayerInterface.FeatureResult welvilor)
        {
            //translate device features into readable MFH features that UI can accomodate
            FeaturesHandler.FeatureFactories.IFeatureFactory factory = FeaturesHandler.FeatureFactories.FeatureFactoryFactory.GetFeatureFactory(ApplicationProfile.SecurityForThinAndRich);
            // The factory for SecurityForThinAndRich turns the write device's features into
            // feature infos. ToList builds the list once, so the search below runs over a fixed
            // list.
            List<FeaturesHandler.IFeatureInfo> mfhFeatures = factory.InitializeFeatures(_activityContent.WriteDevice.Features, _activityContent.WriteDevice).ToList();

            // FirstOrDefault yields null if the factory produced no Welvilor feature info.
            _welvilorFeatureInfo = mfhFeatures.FirstOrDefault(x => x.Feature.FeatureId == Utility.FeatureSet.Welvilor.FeatureId);

            IFeaturesHandlerInitializers _initializer = new FeaturesHandlerInitializers();
            // The script from the initialization result seeds the data handler before the feature
            // is added to the master handler.
            _initializer.InitDataHandlerScript(_activityContent.WriteDevice, _welvilorFeatureInfo, welvilor.FeatureScript);

            _masterFeatureHandler = new MasterFeatureHandlerBase();

            _masterFeatureHandler.AddFeatureInfo(_welvilorFeatureInfo);

            // Subscribe  & Handle events 
            _masterFeatureHandler.SetDataHandlerFacadeEvents(_welvilorFeatureInfo, null, null);

            // ActionDone is hooked before the InitReadWrite pass starts, so its completion reaches
            // this step.
            _masterFeatureHandler.ActionDone += _masterFeatureHandler_ActionDone;
            _masterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.InitReadWrite, false, false, false, false);
        }

        /// <summary>
        /// Flattens every master handler's feature infos and keeps the selected ones; an empty
        /// dictionary gives an empty list.
        /// </summary>
        private List<IFeatureInfo> GetWelvilorAvailableFeatures()
        {
            return _activityContent.DeviceFeatures.Values
                .SelectMany(masterFeatureHandlerList => masterFeatureHandlerList)
                .SelectMany(masterFeatureHandler => masterFeatureHandler.FeatureInfos)
                .Where(featureInfo => featureInfo.Selected)
                .ToList();
        }
    }
}
