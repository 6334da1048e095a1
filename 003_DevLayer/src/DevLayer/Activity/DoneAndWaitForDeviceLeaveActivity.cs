/*
 * Waits, after a device's work is done, until the device stops answering on the network, and logs
 * its chip ID first when one can be read. The constructor hooks storage changes so that a Cancel
 * user action sets Canceling and ends the wait. ResetActivity records the step, re-initializes the
 * comm proxy and clears Canceling. RunActivity then polls for presence and hands over to the base
 * RunActivity once the wait ends.
 */
using System;
using System.Threading;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using NetworkLayout;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
    public class DoneAndWaitForDeviceLeaveActivity : WaitForDeviceActivityBase
    {
        #region Constructors

        public DoneAndWaitForDeviceLeaveActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            activityContent.StorageChangedEvent += DeviceStateChanged;
        }

        #endregion Constructors

        #region Properties

        public override string Name => Strings.LocalizedMessage03;

        #endregion Properties

        #region Others

        /// <summary>
        /// A node counts as present if any of up to 28 DevicePresent checks reports it, and the
        /// loop stops at the first hit. If the third check succeeds, only three calls are made; the
        /// node counts as gone only when all 28 fail.
        /// </summary>
        private bool IsDevicePresent(NetworkNode node)
        {
            bool devicePresent = false;
            for (int i = 0; devicePresent == false && i < 28; i++)
            {
                devicePresent |= DevicePresent(node);
            }
            return devicePresent;
        }

        /// <summary>
        /// Runs on every storage change but acts only when UserAction is Cancel, and other actions
        /// never clear Canceling.
        /// </summary>
        private void DeviceStateChanged(object sender, EventArgs eventArgs)
        {
            if (ActivityContent.UserAction == UserAction.Cancel)
            {
                Canceling = true;
            }
        }

        protected override void ResetActivity()
        {
            ActivityContent.SetCurrentStep(Enum.GetName(typeof (WaitForDeviceActionActivityStep), WaitForDeviceActionActivityStep.DoneAndWaitForDeviceLeave));
            InitializeCommProxy();
            // Clearing the flag keeps a cancel from an earlier run from ending the new wait at
            // once.
            Canceling = false;
        }

        protected override void RunActivity()
        {
            NetworkNode networkNode = GetNetworkNode();
            NodePropertiesProxy proxy = new NodePropertiesProxy(ActivityContent.CommunicationManager);
            string idStr = proxy.GetUniqueChipId(networkNode);
            // The chip ID is logged only when the proxy returns a non-empty string.
            if (!string.IsNullOrEmpty(idStr))
            {
                InvokeLoggableEvent(string.Format(Strings.LocalizedMessage19, idStr), LoggableEventArgs.Levels.Debug, LoggableEventArgs.Type.StackMessage);
            }
            // The wait ends when the device stops answering, or on termination or cancel, with a 1
            // ms pause between rounds.
            while (IsDevicePresent(networkNode) && !Terminating && !Canceling)
            {
                Thread.Sleep(1);
            }
            // The base run follows whichever condition ended the wait.
            base.RunActivity();
        }

        #endregion Others
    }
}
