/*
 * A WaitForDeviceActivity variant that differs only in its name and the step it records; the
 * waiting is inherited.
 */
using System;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
    public class WaitForDeviceToStartActivity : WaitForDeviceActivity
    {
        #region Constructors

        public WaitForDeviceToStartActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
        }

        #endregion Constructors

        #region Properties

        public override string Name => Strings.LocalizedMessage24;

        #endregion Properties

        #region Others

        /// <summary>
        /// Each reset records the WaitForDeviceToStart step, re-initializes the comm proxy and
        /// clears Canceling so an earlier cancel does not carry over.
        /// </summary>
        protected override void ResetActivity()
        {
            ActivityContent.SetCurrentStep(Enum.GetName(typeof (WaitForDeviceActionActivityStep), WaitForDeviceActionActivityStep.WaitForDeviceToStart));
            InitializeCommProxy();
            Canceling = false;
        }

        #endregion Others
    }
}
