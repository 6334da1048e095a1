/*
 * Sets an access level on the read device's node when the device requires one and access control
 * defines levels. Otherwise it reports success immediately. A successful set is reported from the
 * AccessLevelSet event, whose handler detaches itself first.
 */
using System;
using System.Linq;
using ActivitiesInterface;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
    public class SetAccessLevelActivity : ActivitiesInterface.Activity
    {
        #region Fields

        private readonly IAccessLevelActivityContent _activityContent;

        #endregion Fields

        #region Constructors

        public SetAccessLevelActivity(IAccessLevelActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        #endregion Constructors

        #region Properties

        public override string Name => Strings.LocalizedMessage17;

        #endregion Properties

        #region Others

        /// <summary>
        /// Detaching before InvokeDone limits each subscription to a single completion.
        /// </summary>
        private void AccessLevelSet(object sender, EventArgs e)
        {
            CapabilitiesModule.AccessControl.AccessLevelSet -= AccessLevelSet;
            InvokeDone(new SuccessPurpose());
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof (AccessLevelActivityStep), AccessLevelActivityStep.SetAccessLevel));
        }

        protected override void RunActivity()
        {
            // Devices without an access-level requirement skip straight to success.
            if (_activityContent.ReadDevice.DeviceProperties.AccessLevelRequired)
            {
                if (CapabilitiesModule.AccessControl.Levels.Any())
                {
                    // The handler is attached before the call so an event raised synchronously is
                    // not lost. The level passed is the string looked up from resource 39713.
                    CapabilitiesModule.AccessControl.AccessLevelSet += AccessLevelSet;
                    CapabilitiesModule.AccessControl.SetAccessLevel(ResourceStrings.LookupString(39713), _activityContent.ReadDevice.Node);
                }
                else
                {
                    // Having no levels defined is treated as success rather than failure.
                    InvokeDone(new SuccessPurpose());
                }
            }
            else
            {
                InvokeDone(new SuccessPurpose());
            }
        }

        #endregion Others
    }
}
