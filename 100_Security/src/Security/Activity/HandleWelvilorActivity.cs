/*
 * Runs the WELVILOR protection step of an update workflow for the device being written.
 * RunActivity takes one of two paths. When no OEM password is present and the link and config
 * conditions hold, it starts communication initialization through a CommInitializationProxy, which
 * may go on to read the WELVILOR feature through a MasterFeatureHandlerBase. Otherwise it verifies
 * the password through a strategy chosen from the device's feature version. Most outcomes arrive
 * later in event handlers, which either call InvokeDone with a purpose or go through ReportToUser.
 * During initialization, a user Cancel cancels a per-run token whose callback aborts the proxy.
 */
using System.Linq;
using System.Threading;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using Languages.Resources;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Utility;
using static Languages.Languages;
using FeatureWelvilor;
using FeaturesHandler;
using SecurityInterface;
using Security.Factory;
using System;

namespace Security.Activity
{
    public partial class HandleWelvilorActivity : ActivitiesInterface.Activity, IDisposable
    {
        /// <summary>
        /// Shared state for the whole step: it supplies the password, config data, device and
        /// communication manager, and receives LastExitCode, StepAndGuiMessage and the current step
        /// name.
        /// </summary>
        private readonly IHandleWelvilorActivityContent _activityContent;
        /// <summary>
        /// Set only on the initialization path in RunActivity, then used by the cancellation
        /// callback and by OnCommInitializationDone.
        /// </summary>
        private CommInitializationProxy _proxy;
        /// <summary>
        /// Created by ReadWelvilorFeature and read again in OnWelvilorFeatureRead, so it is only
        /// meaningful after a feature read has started.
        /// </summary>
        private MasterFeatureHandlerBase _masterFeatureHandler;
        private IFeatureInfo _welvilorFeatureInfo;
        /// <summary>
        /// Recreated by InitInteractiveActivity for each interactive run, cancelled by OnUserAction
        /// and released in Dispose.
        /// </summary>
        private CancellationTokenSource _cancellationSource;
        /// <summary>
        /// Token of the current source; the abort callback in RunActivity is registered on it.
        /// </summary>
        private CancellationToken _cancellationToken;

        public HandleWelvilorActivity(IHandleWelvilorActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.LocalizedText1;

        /// <summary>
        /// Releases only the cancellation source; the proxy and feature handler fields are left
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            _cancellationSource?.Dispose();
        }

        protected override void ResetActivity()
        {
            // Resetting moves the reported step back to communication initialization, using the
            // enum member name as the step string.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.ComponentCommunicationInitialization));
        }

        protected override void RunActivity()
        {
            // Password verification is skipped when no password is set and either the link is CAN,
            // or the link is USB and the config data to write contains no WELVILOR feature. In that
            // case only communication initialization is considered.
            if ((_activityContent.OemWriteProtection?.Password == null
                 && _activityContent.ConvertedFeatureConfigFileData.All(f => f.FeatureId != FeatureSet.Welvilor.FeatureId)
                 && _activityContent.CommunicationManager.CurrentCommType == CommType.USB)
                || (_activityContent.OemWriteProtection?.Password == null
                    && _activityContent.CommunicationManager.CurrentCommType == CommType.CAN))
            {
                // A new proxy is built on every run, so handlers attached to an earlier proxy do
                // not receive this run's events.
                _proxy = new CommInitializationProxy(_activityContent.CommunicationManager);
                // Initialization runs only if the device declares an WELVILOR feature and the proxy
                // reports that the node still needs it. Otherwise the step succeeds without
                // touching protection.
                if (_activityContent.WriteDevice.Features.Any(f => f.FeatureId == FeatureSet.Welvilor.FeatureId)
                    && _proxy.InitializationRequired(_activityContent.WriteDevice.Node))
                {
                    // Must run before the Register call below, because that call reads
                    // _cancellationToken; a default token never cancels, so the abort would never
                    // fire.
                    InitInteractiveActivity();
                    // User replies arrive as storage changes and are routed to OnUserAction, which
                    // only reacts to Cancel.
                    _activityContent.StorageChangedEvent += OnUserAction;
                    // The abort uses the comm type derived from the node's own type, not
                    // CurrentCommType.
                    _cancellationToken.Register(() => _proxy.AbortInitialization(CommLayer.CommunicationManager.ToCommType(_activityContent.WriteDevice.Node.Type)));
                    // Subscribed before InitializeCommunication so that a completion raised during
                    // that call is still handled.
                    _proxy.CommInitializationDone += OnCommInitializationDone;
                    _proxy.InitializeCommunication(_activityContent.WriteDevice.Node, ReadWriteStatus.OEMProtection);
                    // No InvokeDone here; the step finishes when OnCommInitializationDone fires.
                    return;
                }
                // Reached when the device has no WELVILOR feature or the proxy reports that the
                // node needs no initialization.
                InvokeDone(new SuccessPurpose());
                return;
            }

            // Only the first WELVILOR entry on the device is used if several share the id.
            var featureSettings = _activityContent.WriteDevice.Features
                .FirstOrDefault(f => f.FeatureId == FeatureSet.Welvilor.FeatureId);

            // With a password present but no WELVILOR feature on the device there is nothing to verify
            // against, so the step reports failure to the user.
            if (featureSettings == null)
            {
                // Ends synchronously; ReportToUser then turns this into Retry, Cancel, Terminated
                // or Failure.
                _activityContent.LastExitCode = ExitCode.HandleWelvilorActivity_OemWriteProtection_Is_Not_Initialized;
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.Complete),
                    PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Failure));
                _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.Complete));
                ReportToUser();
                return;
            }

            // The strategy is selected by the device's WELVILOR feature version, so the verification
            // protocol follows the device and not the config file.
            WelvilorStrategy welvilorStrategy = OemProtectionStrategyFactory.GetWelvilorStrategy(
                _activityContent.CommunicationManager,
                featureSettings.FeatureVersion, _activityContent.FeatureInfos);

            // The outcome arrives in OnPasswordVerified; RunActivity itself finishes without
            // calling InvokeDone.
            welvilorStrategy.PasswordVerified += OnPasswordVerified;
            // The password can still be null here. For example, with no password, a USB link and a
            // config file that contains the WELVILOR feature, both skip conditions are false, so
            // verification runs with a null password.
            welvilorStrategy.VerifyPassword(_activityContent.OemWriteProtection?.Password,
                ApplicationProfile.Update, _activityContent.CommunicationManager, true,
                _activityContent.WriteDevice.Node);
        }

        /// <summary>
        /// Success finishes at once. NotApplicable gets the "password not required" message, while
        /// Cancel and Exit get the failure message. Any other status leaves the earlier exit code
        /// and message as they were. Every non-success status then goes through ReportToUser.
        /// </summary>
        private void OnPasswordVerified(object sender, OemProtectionEventArgs e)
        {
            if (e.Status == OemProtectionStatus.Success)
            {
                FinishAsSuccessful();
                return;
            }
            switch (e.Status)
            {
                case OemProtectionStatus.NotApplicable:
                    _activityContent.LastExitCode = ExitCode.HandleWelvilorActivity_OemWriteProtection_Is_Not_Initialized;
                    _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(HandleWelvilorActivityStep),
                            HandleWelvilorActivityStep.Complete),
                            PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_PasswordNotRequired));
                    _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.Complete));
                    break;
                case OemProtectionStatus.Cancel:
                case OemProtectionStatus.Exit:
                    _activityContent.LastExitCode = ExitCode.HandleWelvilorActivity_OemWriteProtection_Is_Not_Initialized;
                    _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(HandleWelvilorActivityStep),
                            HandleWelvilorActivityStep.Complete),
                            PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Failure));
                    _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.Complete));
                    break;
            }
            ReportToUser();
        }

        private void OnCommInitializationDone(object sender, CommLayerInterface.StatusEventArgs eventArgs)
        {
            // Both handlers are detached before any branch, so a later storage change can no
            // longer cancel a finished initialization.
            _proxy.CommInitializationDone -= OnCommInitializationDone;
            _activityContent.StorageChangedEvent -= OnUserAction;
            // Cancelled is checked before Result, so a cancelled run ends as Cancel whatever
            // Result holds.
            if (eventArgs.Cancelled)
            {
                InvokeDone(new CancelPurpose());
                return;
            }
            if (eventArgs.Result)
            {
                // The as-cast yields null for other event-arg types, and the step then completes
                // as Success without reading the feature.
                var welvilor = eventArgs as WelvilorInitializeEventArgs;
                var workflowFactory = FeatureFactoryFactory.GetWorkflowFeatureFactory();
                // Uses the workflow feature factory here, while ReadWelvilorFeature uses the
                // Update-profile factory.
                var featuresInDevices = workflowFactory.InitializeFeatures(_activityContent.WriteDevice.Features, _activityContent.WriteDevice);
                // Find returns null for a config feature missing on the device. Such entries are
                // dropped from the list before the IsOemWriteProtectable check below.
                var welvilorFeatureInfos = _activityContent.ConvertedFeatureConfigFileData
                    .Select(feature => featuresInDevices.Find(f => f.Feature.FeatureId == feature.FeatureId)).Where(f => f != null).ToList();
                if (welvilor?.FeatureResult != null)
                {
                    // Example: the config lists features A and B, the device has only A, and A is
                    // not OEM-write-protectable. After the nulls are filtered out the list holds
                    // only A, Exists is false, and the step succeeds without a read.
                    if (welvilorFeatureInfos.Exists(f => f.IsOemWriteProtectable))
                    {
                        ReadWelvilorFeature(welvilor.FeatureResult);
                        return;
                    }
                }
                InvokeDone(new SuccessPurpose());
            }
            else
            {
                // This failure path ends through FinishAsUnsuccessful and does not offer a retry
                // through ReportToUser.
                _activityContent.LastExitCode = ExitCode.HandleWelvilorActivity_OemWriteProtection_Is_Not_Initialized;
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.Complete),
                    PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Device_Welvilor_Initialization_Failed));
                InvokeLoggableEvent(GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_InformationStrings_WELVILORInitializationRequired), LoggableEventArgs.Levels.Error);
                FinishAsUnsuccessful();
            }
        }

        /// <summary>
        /// Reads the WELVILOR feature from the device using the script returned by initialization, then
        /// checks its state in the MasterFeatureHandlerResultEventArgs handler.
        /// </summary>
        private void ReadWelvilorFeature(CommLayerInterface.FeatureResult welvilor)
        {
            // Null when the Update-profile factory yields no WELVILOR feature for the device,
            // which is handled just below.
            _welvilorFeatureInfo = FeaturesHandler.FeatureFactories.FeatureFactoryFactory.GetFeatureFactory(ApplicationProfile.Update)
                .InitializeFeatures(_activityContent.WriteDevice.Features, _activityContent.WriteDevice).ToList()
                .FirstOrDefault(f => f.Feature.FeatureId == FeatureSet.Welvilor.FeatureId);

            if (_welvilorFeatureInfo == null)
            {
                _activityContent.LastExitCode = ExitCode.HandleWelvilorActivity_WelvilorFeature_Not_In_Device_Features;
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(HandleWelvilorActivityStep), HandleWelvilorActivityStep.Complete),
                    PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_WELVILOR_Is_Not_Enabled_In_Connected_Device));
                InvokeLoggableEvent(GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_WELVILOR_Is_Not_Enabled_In_Connected_Device), LoggableEventArgs.Levels.Error);
                FinishAsUnsuccessful();
                return;
            }

            IFeaturesHandlerInitializers featureInitializers = new FeaturesHandlerInitializers();
            // The script returned by initialization is installed in the feature's data handler
            // before the master handler runs, so the read uses that script.
            featureInitializers.InitDataHandlerScript(_activityContent.WriteDevice, _welvilorFeatureInfo, welvilor.FeatureScript);
            _masterFeatureHandler = new MasterFeatureHandlerBase();
            _masterFeatureHandler.AddFeatureInfo(_welvilorFeatureInfo);
            // Paired with RemoveDataHandlerFacadeEvents in OnWelvilorFeatureRead, with the same
            // null arguments.
            _masterFeatureHandler.SetDataHandlerFacadeEvents(_welvilorFeatureInfo, null, null);
            _masterFeatureHandler.ActionDone += OnWelvilorFeatureRead;
            // OEMProtection read mode. Completion is delivered through OnWelvilorFeatureRead, which
            // unsubscribes itself.
            _masterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.OEMProtection, true, true, true, true);
        }

        private void OnWelvilorFeatureRead(object sender, MasterFeatureHandlerResultEventArgs masterFeatureHandlerResultEventArgs)
        {
            // Detaching first keeps a second ActionDone from running the check again.
            _masterFeatureHandler.ActionDone -= OnWelvilorFeatureRead;
            _masterFeatureHandler.RemoveDataHandlerFacadeEvents(_welvilorFeatureInfo, null, null);
            // Fails when protection is already active. For version 0 or less that means
            // FeatureEnabled. For later versions it means WelvilorSelectionDone reports a selection. In
            // both cases the device needs its WELVILOR status configured before the update can go on.
            if ((_welvilorFeatureInfo.ViewModel.FeatureVersion <= 0 && _welvilorFeatureInfo.ViewModel.FeatureEnabled)
                || (_welvilorFeatureInfo.ViewModel.FeatureVersion > 0 && WelvilorSelectionDone()))
            {
                _activityContent.LastExitCode = ExitCode.HandleWelvilorActivity_WELVILOR_Status_Is_Not_Configured;
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(HandleWelvilorActivityStep),
                    HandleWelvilorActivityStep.Complete), PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Error));
                InvokeLoggableEvent(GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_InformationStrings_WELVILORInitializationRequired), LoggableEventArgs.Levels.Error);
                FinishAsUnsuccessful();
                return;
            }
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Same outcome as the other SuccessPurpose calls; kept as the success exit for password
        /// verification.
        /// </summary>
        private void FinishAsSuccessful()
        {
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Maps the user's reply to the workflow outcome. Cancel cancels the
        /// workflow, any other reply retries, and termination always wins. Without interaction the
        /// outcome is Failure.
        /// </summary>
        private void ReportToUser()
        {
            // In interactive mode, once the interaction completes, Terminating is checked before
            // the user's reply. Without interaction, Terminating is still checked before falling
            // back to Failure.
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
                if (Terminating)
                {
                    InvokeDone(new TerminatedPurpose());
                    return;
                }
                if (_activityContent.UserAction == UserAction.Cancel)
                {
                    InvokeDone(new CancelPurpose());
                    return;
                }
                InvokeDone(new RetryPurpose());
                return;
            }
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return;
            }
            InvokeDone(new FailurePurpose());
        }

        /// <summary>
        /// Cancels the pending initialization only when the user chose Cancel.
        /// </summary>
        private void OnUserAction(object sender, EventArgs e)
        {
            // Other replies are ignored and initialization keeps running.
            if (_activityContent.UserAction == UserAction.Cancel)
            {
                // Cancelling runs the callback registered in RunActivity, which asks the proxy to
                // abort for the node's comm type.
                _cancellationSource.Cancel();
            }
        }

        private void InitInteractiveActivity()
        {
            // The previous source is disposed before the new one replaces it, so callbacks
            // registered on the old token belong to a source that is no longer used.
            _cancellationSource?.Dispose();
            _cancellationSource = new CancellationTokenSource();
            _cancellationToken = _cancellationSource.Token;
        }
    }
}
