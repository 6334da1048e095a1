using System;
using ActivitiesInterface;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Refuses a feature file made for another device: as the workflow asks, the device's name,
    /// or its name and 12NC, must be those the file was made for.
    /// </summary>
    public class CheckIfDeviceMatchesFileActivity : ActivitiesInterface.Activity
    {
        private readonly ICheckIfDeviceMatchesFileActivityContent _activityContent;

        public CheckIfDeviceMatchesFileActivity(ICheckIfDeviceMatchesFileActivityContent workflowStorage, bool waitForUserInput)
            : base(workflowStorage, waitForUserInput)
        {
            _activityContent = workflowStorage;
        }

        public override string Name => Strings.LocalizedText01;

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(nameof(CheckIfDeviceMatchesFileActivityStep.CompareDevice));
        }

        protected override void RunActivity()
        {
            var fileDevice = _activityContent.FeatureConfigFileData.DeviceInfo;
            var device = _activityContent.ReadDevice;
            bool nameMatches = fileDevice.DeviceName == device.DisplayName;
            bool twelveNcMatches = fileDevice.DeviceTwelveNc == device.TwelveNC;

            if ((_activityContent.CheckDeviceModel && !(nameMatches && twelveNcMatches)) || (_activityContent.CheckDeviceNameOnly && !nameMatches))
            {
                _activityContent.LastExitCode = ExitCode.DeviceNotSupported;
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(nameof(CheckIfDeviceMatchesFileActivityStep.CompareDevice),
                    string.Format(Strings.Device__0___1__does_not_match_the_file_device__2___3_, device.DisplayName, device.TwelveNC, fileDevice.DeviceName, fileDevice.DeviceTwelveNc));
                FinishAsUnsuccessful();
                return;
            }

            InvokeDone(new SuccessPurpose());
        }
    }
}
