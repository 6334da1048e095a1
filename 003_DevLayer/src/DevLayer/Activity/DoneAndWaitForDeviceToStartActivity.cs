/*
 * A done-and-wait activity with its own localized name, whose reset sends the flow back to waiting
 * for the device to become ready.
 */
using System;
using ActivitiesInterface;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
    public class DoneAndWaitForDeviceToStartActivity : DoneAndWaitForDeviceLeaveActivity
    {
        public DoneAndWaitForDeviceToStartActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
        }

        public override string Name => Strings.LocalizedMessage04;

        /// <summary>
        /// The step is stored as the enum member's name string, and the cancel flag is cleared
        /// before InitializeCommProxy runs, so a new run starts at WaitForDeviceReady without a
        /// pending cancel.
        /// </summary>
        protected override void ResetActivity()
        {
            ActivityContent.SetCurrentStep(Enum.GetName(typeof(WaitForDeviceActionActivityStep), WaitForDeviceActionActivityStep.WaitForDeviceReady));
            Canceling = false;
            InitializeCommProxy();
        }
    }
}
