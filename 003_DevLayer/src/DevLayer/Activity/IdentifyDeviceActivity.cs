/*
 * Identifies the device attached over the content's communication type. It checks prerequisites,
 * clears the device layer and runs a find-devices strategy from ActivityFactory. When that
 * finishes, it loads the devices and checks them against a fixed chain of rules. Control moves
 * through events: strategy completion leads to LoadDevices, whose DevicesLoaded event starts
 * validation, and each handler detaches itself when it fires. If the chosen node is already
 * commissioned, the activity can reset every address and restart the search from FindAddress.
 * Results reach the caller through InvokeDone and through the shared content (exit code, step
 * names, read and write devices).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using DatabaseHandler;
using DeviceLayerInterface;
using Languages;
using NetworkLayout;
using Utility;
using Utility.EventArgs;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
    /// <summary>
    /// Step names written to the content come from IdentifyDeviceActivityStep through Enum.GetName,
    /// so renaming enum members changes the strings other code receives.
    /// </summary>
    public class IdentifyDeviceActivity : ActivitiesInterface.Activity
    {
        private readonly IIdentifyDeviceActivityContent _activityContent;
        private readonly ApplicationProfile _applicationType;
        /// <summary>
        /// Replaced on each FindAddress call, including the rerun after an address reset.
        /// </summary>
        private ActivityBase _findDevicesStrategy;
        /// <summary>
        /// Created fresh for every address reset and detached once its reset event fires.
        /// </summary>
        private AddressingProxy _addressingProxy;
        /// <summary>
        /// Network root for the content's communication type, resolved once per RunActivity. Later
        /// loads, resets and the write node reuse it.
        /// </summary>
        private NetworkNode _rootNode;

        /// <summary>
        /// The two flags go to the base class, which exposes them as WaitForUserInput and
        /// IgnoreWarnings. Both decide whether failures and warnings wait for the user, retry or
        /// end the activity.
        /// </summary>
        public IdentifyDeviceActivity(IIdentifyDeviceActivityContent activityContent, bool waitForUserInput, bool ignoreWarnings, ApplicationProfile applicationType) : base(activityContent ,
                                                                                                                                                                               waitForUserInput,ignoreWarnings)
        {
            _activityContent = activityContent;
            _applicationType = applicationType;
        }

        #region ACTIVITY

        public override string Name
        {
            get { return Strings.LocalizedMessage10; }
        }

        protected override void ResetActivity()
        {
            // Sets the step name back to Initiate so the next run starts reporting from the first
            // step.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(IdentifyDeviceActivityStep), IdentifyDeviceActivityStep.Initiate));
        }

        protected override void RunActivity()
        {
            // Each missing dependency is logged before the exception, so the reason appears in the
            // activity log and not only in the stack trace.
            if (_activityContent.CommunicationManager == null)
            {
                InvokeLoggableEvent(Strings.LocalizedMessage08,LoggableEventArgs.Levels.Error);
                throw new NullReferenceException();
            }

            if (_activityContent.DevLayer == null)
            {
                InvokeLoggableEvent(Strings.LocalizedMessage09, LoggableEventArgs.Levels.Error);
                throw new NullReferenceException();
            }

            // GetNetworkLayout is dereferenced directly, so only a missing Root is caught with a
            // logged message here.
            _rootNode = _activityContent.CommunicationManager.GetNetworkLayout(_activityContent.CommunicationType).Root;

            if (_rootNode == null)
            {
                InvokeLoggableEvent(string.Format(Strings.LocalizedMessage12, _activityContent.CommunicationType), LoggableEventArgs.Levels.Error);
                throw new NullReferenceException();
            }

            FindAddress();
        }


        #endregion

        private void FindAddress()
        {
            // Devices from an earlier run or from before an address reset are removed, so
            // GetPhysicalDevices later returns only what this search loads.
            _activityContent.DevLayer.ClearDevices();

            _findDevicesStrategy = ActivityFactory.Create(_activityContent, _rootNode, _activityContent.CommunicationAddress);

            // Subscribed before Execute, so events raised during Execute still reach these
            // handlers.
            _findDevicesStrategy.Logged += OnFindDevicesStrategyStepData;
            _findDevicesStrategy.FindDevicesCompleted += OnFindDevicesStrategyResult;

            _findDevicesStrategy.Execute();
        }

        private void OnFindDevicesStrategyStepData(object sender, LoggableEventArgs e)
        {
            // Relays the strategy's log entries unchanged as this activity's own events.
            InvokeLoggableEvent(e.Message, e.Level);
        }

        private void OnFindDevicesStrategyResult(object sender, ResultEventArgs e)
        {
            // Detaching here stops a later search, such as the rerun after an address reset, from
            // reaching this handler twice through the same strategy.
            _findDevicesStrategy.Logged -= OnFindDevicesStrategyStepData;
            _findDevicesStrategy.FindDevicesCompleted -= OnFindDevicesStrategyResult;

            if (e.Result)
            {
                // Subscribed before LoadDevices, so completion is still seen if the event fires
                // before the call returns.
                _activityContent.DevLayer.DevicesLoaded += OnDeviceLayerDevicesLoaded;

                try
                {
                    _activityContent.DevLayer.LoadDevices(_rootNode, _applicationType);
                }
                catch (DatabaseException)
                {
                    // The handler is removed on a database failure, so a later retry does not
                    // attach a second copy.
                    _activityContent.DevLayer.DevicesLoaded -= OnDeviceLayerDevicesLoaded;
                    InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Utility.Constants.StringConstants.ERROR_CALL_SUPPORT_HOTLINE), LoggableEventArgs.Levels.Error);
                    ExecuteFailedActions(IdentifyDeviceActivityStep.DatabaseHandling, ExitCode.DatabaseError, ValueSource.rn(31).ToString());
                }
            }
            else
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Utility.Constants.StringConstants.ERROR_CALL_SUPPORT_HOTLINE), LoggableEventArgs.Levels.Error);
                ExecuteFailedActions(IdentifyDeviceActivityStep.NetworkHandling, ExitCode.AnalysisFailed, ValueSource.rn(33).ToString());
            }
        }

        private void OnDeviceLayerDevicesLoaded(object sender, EventArgs e)
        {
            _activityContent.DevLayer.DevicesLoaded -= OnDeviceLayerDevicesLoaded;
            ExecuteValidationsAfterFind();
        }

        private void ExecuteValidationsAfterFind()
        {
            // From here on, the validations return at the first failure, each with its own exit
            // code. The order is: unsupported name and version, write-protection flag, profile
            // support, empty result, then the count check.
            List<IDevice> devicesFound = _activityContent.DevLayer.GetPhysicalDevices();

            var endMessage = String.Format(Strings.UI_FOUNDDEVICES, devicesFound.Count);
            const LoggableEventArgs.Levels endMessageLevel = LoggableEventArgs.Levels.Info;

            InvokeLoggableEvent(endMessage, endMessageLevel);

            // Log all the found devices
            foreach (IDevice device in devicesFound)
            {
                InvokeLoggableEvent(string.Format(Strings.UI_FOUNDDEVICE, device.Node.Address,device.DisplayName,device.Version), LoggableEventArgs.Levels.Info);
            }

            // Filter unknown unknown devices
            IEnumerator<IDevice> unknownDeviceEnumerator =  devicesFound.Where(UnsupportedDevice).Where(UnsupportedDeviceVersion).GetEnumerator();
            while (unknownDeviceEnumerator.MoveNext())
            {
                var unknownDevice = unknownDeviceEnumerator.Current;
                InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(Strings.UI_UNKNOWN), unknownDevice.DisplayName, unknownDevice.Version), LoggableEventArgs.Levels.Error);
                ExecuteFailedActions(IdentifyDeviceActivityStep.UnknownDevice, ExitCode.DevicesUnknown, ValueSource.rn(35).ToString(), new object[] { unknownDevice.DisplayName, unknownDevice.Version });
                return;
            }

            // Filter devices which report write protection errors
            IEnumerator<IDevice> noWriteProtectionErrorEnumerator = devicesFound.Where(device => device.DeviceProperties.SupportsWriteProtectionError).GetEnumerator();
            while (noWriteProtectionErrorEnumerator.MoveNext())
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Strings.UI_NOERROR), LoggableEventArgs.Levels.Error);
                ExecuteFailedActions(IdentifyDeviceActivityStep.UnknownDevice, ExitCode.NoWriteProtectionError, ValueSource.rn(37).ToString());
                return;
            }

            // Filter devices which do not supported in current profile
            if (_activityContent.SupportedDevicesCollection != null)
            {
                foreach (var device in devicesFound)
                {
                    var supportedDevice = _activityContent.SupportedDevicesCollection.GetSupportedDevice(device.DisplayName, device.Version);

                    if (supportedDevice == null)
                    {
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Strings.UI_DEVICECOMBINATIONNOTSUPPORTED), LoggableEventArgs.Levels.Error);
                        ExecuteFailedActions(IdentifyDeviceActivityStep.UnknownDevice, ExitCode.DeviceNotSupported, ValueSource.rn(39).ToString());
                        return;
                    }
                }
            }

            // An empty result reaches this point only after the earlier checks, which all pass
            // vacuously on an empty list.
            if (devicesFound.Count == 0)
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Strings.UI_NODEVICESFOUND), LoggableEventArgs.Levels.Error);
                ExecuteFailedActions(IdentifyDeviceActivityStep.NetworkHandling, ExitCode.NoDevicesFound, ValueSource.rn(40).ToString());
                return;
            }

            // For example, three devices with CommissionAll false fail with
            // MultipleUnitDrivesFound. With CommissionAll true, only the first device's node state
            // is checked before going on.
            if (devicesFound.Count == 1 || _activityContent.CommissionAll)
            {
                NetworkNode node = devicesFound.First().Node;
                var proceed = true;
                if (node.State == NetworkState.Commissioned)
                {
                    // A false result means ClearAddress has already finished the activity or
                    // started an address reset, so nothing more happens here.
                    proceed = ClearAddress();
                }

                if (proceed)
                {
                    EvaluateSelectedDevice();
                    // Selection runs before the user-action check, so ReadDevice and WriteDevice
                    // are set even when the outcome is Cancel.
                    EvaluateUserAction();
                }
            }
            else
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Strings.UI_MOREDEVICESFOUND), LoggableEventArgs.Levels.Error);
                ExecuteFailedActions(IdentifyDeviceActivityStep.MoreDrivesFound, ExitCode.MultipleUnitDrivesFound, ValueSource.rn(42).ToString());
            }

        }

        // ask if adaption of find identification problem
        private bool ClearAddress()
        {
            // Without MultipleDeviceConfiguring or CommissionAll, a commissioned node is a
            // duplicate-node error and the activity fails at once.
            if (_activityContent.MultipleDeviceConfiguring == false && _activityContent.CommissionAll == false)
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Strings.UI_NOERROR), LoggableEventArgs.Levels.Error);
                ExecuteFailedActions(IdentifyDeviceActivityStep.MoreDrivesFound, ExitCode.ErrorCascadeDuplicateNode, ValueSource.rn(44).ToString());
                return false;
            }

            InvokeLoggableEvent(Strings.LocalizedMessage07, LoggableEventArgs.Levels.Info);
            _activityContent.SetCurrentStep(Enum.GetName(typeof(IdentifyDeviceActivityStep), (int)IdentifyDeviceActivityStep.DuplicateNodeWarning));

            // Interactive runs read the user's choice from UserAction once the interaction
            // completes. Unattended runs fail unless IgnoreWarnings is set, in which case Retry is
            // chosen automatically.
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }
            else
            {
                if (IgnoreWarnings == false)
                {
                    InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Strings.UI_NOERROR), LoggableEventArgs.Levels.Error);
                    ExecuteFailedActions(IdentifyDeviceActivityStep.MoreDrivesFound, ExitCode.ErrorCascadeDuplicateNode, ValueSource.rn(44).ToString());
                    return false;
                }
                _activityContent.UserAction = ActivitiesInterface.UserAction.Retry;
            }

            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return false;
            }

            // Any action other than Retry keeps the commissioned node and lets the caller continue
            // with selection.
            if (_activityContent.UserAction != ActivitiesInterface.UserAction.Retry)
            {
                return true;
            }

            _activityContent.SetCurrentStep(Enum.GetName(typeof(IdentifyDeviceActivityStep), IdentifyDeviceActivityStep.ResetAddresses));
            InvokeLoggableEvent(Strings.LocalizedMessage11, LoggableEventArgs.Levels.Info);

            // Reset the addresses
            ResetAddresses();

            // Returns false because the reset finishes asynchronously, and its handler restarts
            // the search through FindAddress.
            return false;
        }

        private void ResetAddresses()
        {
            _addressingProxy = new AddressingProxy(_activityContent.CommunicationManager);
            _addressingProxy.AllAddressesReset += OnAddressingProxyAllAddressesReset;
            // Resets addresses across the whole network under the root, not just the first
            // device's node.
            _addressingProxy.ResetAllAddresses(_rootNode);
        }

        private void OnAddressingProxyAllAddressesReset(object sender, ResultEventArgs e)
        {
            _addressingProxy.AllAddressesReset -= OnAddressingProxyAllAddressesReset;
            // The result in ResultEventArgs is not examined; the search always restarts after the
            // reset event.
            FindAddress();
        }

        /// <summary>
        /// Only an interactive run honours Cancel. Without user input, reaching this point always
        /// ends in success.
        /// </summary>
        private void EvaluateUserAction()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(IdentifyDeviceActivityStep), (int) IdentifyDeviceActivityStep.UserFeedback));

            if (WaitForUserInput)
            {
                if (_activityContent.UserAction == ActivitiesInterface.UserAction.Cancel)
                {
                    InvokeDone(new CancelPurpose());
                    return;
                }
            }

            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Stores the exit code, then fills exactly one of StepAndGuiMessage or
        /// StepAndGuiMessageParams, depending on whether parameters were given. The outcome is
        /// Terminated if termination was requested, then Cancel or Retry for interactive runs, and
        /// otherwise Failure.
        /// </summary>
        private void ExecuteFailedActions(IdentifyDeviceActivityStep step, ExitCode exitCode, string logMessage, object[] logMessageParams = null)
        {
            _activityContent.LastExitCode = exitCode;

            if (logMessageParams == null)
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(IdentifyDeviceActivityStep), step), logMessage);
            }
            else
            {
                _activityContent.StepAndGuiMessageParams = new Tuple<string, string, object[]>(Enum.GetName(typeof(IdentifyDeviceActivityStep), step), logMessage, logMessageParams);
            }

            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }

            // Checked after the interaction, so a termination requested while waiting wins over
            // the user's choice.
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return;
            }

            if (WaitForUserInput)
            {
                if (_activityContent.UserAction == ActivitiesInterface.UserAction.Cancel)
                {
                    InvokeDone(new CancelPurpose());
                    return;
                }

                InvokeDone(new RetryPurpose());
                return;
            }

            InvokeDone(new FailurePurpose());
        }

        /// <summary>
        /// ReadDevice is always the first physical device. WriteDevice is that same device unless
        /// multiple-device configuring applies.
        /// </summary>
        private void EvaluateSelectedDevice()
        {
            var deviceCount = _activityContent.DevLayer.GetPhysicalDevices().Count;
            var device = _activityContent.DevLayer.GetPhysicalDevices().First();

            _activityContent.ReadDevice = device;

            if (_activityContent.MultipleDeviceConfiguring == false || deviceCount < 1)
            {
                _activityContent.WriteDevice = device;
                return;
            }

            // For example, MultipleDeviceConfiguring true, interactive, one device: the write
            // device is the read device. With no user input, or with several devices, a clone is
            // used.
            if (WaitForUserInput && deviceCount <= 1)
            {
                _activityContent.WriteDevice = device;
                return;
            }

            // The clone gets a new node of the root's type at the root's address, carrying the
            // first device's NodeInfo, so writes target the root address and not the device's own
            // node.
            var writeNode = new DeviceNode(_rootNode.Type) { NodeInfo = device.Node.NodeInfo, Address = _rootNode.Address };
            var writeDevice = (IDevice)((ICloneable)device).Clone();
            writeDevice.SetDeviceNode(writeNode);
            _activityContent.WriteDevice = writeDevice;
        }

        private bool UnsupportedDevice(IDevice device)
        {
            // Only the display name is matched here; the version is compared by
            // UnsupportedDeviceVersion.
            return _activityContent.UnsupportedDevices.ContainsKey(device.DisplayName);
        }

        private bool UnsupportedDeviceVersion(IDevice device)
        {
            // Throws if the name is not a key, so this must only run after UnsupportedDevice has
            // returned true.
            return _activityContent.UnsupportedDevices[device.DisplayName] == device.Version;
        }
    }
}
