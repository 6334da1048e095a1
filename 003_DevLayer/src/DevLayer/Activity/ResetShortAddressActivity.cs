/*
 * Resets the address of a commissioned device through an AddressingProxy, with the outcome
 * arriving through its AddressReset event. A node that is not a DeviceNode fails at once. A device
 * that is not commissioned, or one handled while CommissionAll is set, succeeds without any bus
 * call. Failures store an exit code and a step/message pair in the content before finishing
 * unsuccessfully.
 */
using System;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using Languages;
using NetworkLayout;
using Utility.EventArgs;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
    public class ResetShortAddressActivity : ActivitiesInterface.Activity
    {
        #region Fields

        private readonly IResetShortAddressActivityContent _activityContent;
        /// <summary>
        /// Stays null until RunActivity issues a reset, and the AddressReset handler relies on it
        /// being set by then.
        /// </summary>
        private AddressingProxy _addressingProxy;

        #endregion Fields

        #region Constructors

        public ResetShortAddressActivity(IResetShortAddressActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        #endregion Constructors

        #region Properties

        public override string Name => Strings.LocalizedMessage16;

        #endregion Properties

        #region Others

        /// <summary>
        /// Unsubscribes before branching. A true Result reports success; a false one reports
        /// failure with the reset-failure message.
        /// </summary>
        private void AddressReset(object sender, ResultEventArgs args)
        {
            _addressingProxy.AddressReset -= AddressReset;
            if (args.Result)
            {
                AddressResetSucceeded();
            }
            else
            {
                ConfirmVNAResetFinish(ResetShortAddressActivityStep.ResetAddress, ExitCode.Failure, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure));
            }
        }

        private void AddressResetSucceeded()
        {
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Fills LastExitCode and StepAndGuiMessage before FinishAsUnsuccessful, so the content
        /// carries the reason. For ResetAddress the tuple holds "ResetAddress" and the message.
        /// </summary>
        private void ConfirmVNAResetFinish(ResetShortAddressActivityStep step, ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof (ResetShortAddressActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof (ResetShortAddressActivityStep), ResetShortAddressActivityStep.ResetAddress));
        }

        protected override void RunActivity()
        {
            // `as` yields null for any node that is not a DeviceNode, and that case fails with the
            // same message as a failed reset.
            DeviceNode deviceNode = _activityContent.ReadDevice.Node as DeviceNode;
            if (deviceNode == null)
            {
                ConfirmVNAResetFinish(ResetShortAddressActivityStep.ResetAddress, ExitCode.Failure, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure));
                return;
            }
            // A commissioned device with CommissionAll false gets reset. An uncommissioned device,
            // or any device while CommissionAll is true, skips straight to success.
            if (deviceNode.IsCommissioned && !_activityContent.CommissionAll)
            {
                InvokeLoggableEvent(string.Format(ResourceStrings.LookupString(39807), _activityContent.ReadDevice.DisplayName), LoggableEventArgs.Levels.Debug);
                // A new proxy is built for each reset, and the handler is attached before
                // ResetAddress so the result is not missed.
                _addressingProxy = new AddressingProxy(_activityContent.CommunicationManager);
                _addressingProxy.AddressReset += AddressReset;
                _addressingProxy.ResetAddress(deviceNode);
            }
            else
            {
                AddressResetSucceeded();
            }
        }

        #endregion Others
    }
}
