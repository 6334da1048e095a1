/*
 * Logs identification and firmware properties of every physical device known to the device layer.
 * Unless IdentifyOnly is set, it first reads each device's node properties through
 * NodePropertiesProxy. It then logs the properties in a second pass and finishes with success.
 * Devices whose NodeInfo is not a NodeInfo are skipped without any log entry.
 */
using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using DeviceLayerInterface;
using DevLayer.Activity.Content;
using Languages;
using NetworkLayout;

namespace DevLayer.Activity
{
    public class LogDevicePropertiesActivity : ActivitiesInterface.Activity
    {
        readonly ILogDevicePropertiesActivityContent _activityContent;
        public LogDevicePropertiesActivity(ILogDevicePropertiesActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.LocalizedMessage14;
        protected override void ResetActivity() => _activityContent.SetCurrentStep(
            nameof(LogDevicePropertiesActivityStep.Initialize));

        protected override void RunActivity()
        {
            // The list is fetched once, so the read pass and the log pass cover the same devices.
            List<IDevice> devices = _activityContent.DevLayer.GetPhysicalDevices();

            // When IdentifyOnly is true, no properties are read, and the logs show whatever values
            // the nodes already hold.
            if (!_activityContent.IdentifyOnly)
            {
                NodePropertiesProxy nodePropertiesProxy = new NodePropertiesProxy(_activityContent.CommunicationManager);
                foreach (IDevice device in devices)
                {
                    nodePropertiesProxy.ReadNodeProperties(device.Node);
                }
            }

            // Logging runs only after every read has been issued.
            foreach (IDevice device in devices)
            {
                LogDevicePoperties(device);
            }
            // Reports success even when the list is empty or some devices were skipped.
            InvokeDone(new SuccessPurpose());
        }

        void LogDevicePoperties(IDevice device)
        {
            // The as-cast yields null for other NodeInfo types, and that device then produces no
            // log lines.
            NodeInfo nInfo = device.Node.NodeInfo as NodeInfo;
            if (nInfo != null)
            {
                InvokeLoggableEvent($"Device Identifier: {device.Node.NodeInfo.GetDisplayableDeviceIdentifier()}",
                    LoggableEventArgs.Levels.Informational);
                InvokeLoggableEvent($"Firmware Version:  {device.Version}",
                       LoggableEventArgs.Levels.Informational);

                InvokeLoggableEvent($"12NC:              {device.TwelveNC}",
                                      LoggableEventArgs.Levels.Informational);
                InvokeLoggableEvent($"Device Name:       {device.DisplayName}",
                                      LoggableEventArgs.Levels.Informational);
                // A null FirmwareRevision is logged as the LocalizedMessage20 text.
                string firmwareRevisionString = nInfo.FirmwareRevision?.ToString() ?? Strings.LocalizedMessage20;
                InvokeLoggableEvent("Firmware Revision:    " + (firmwareRevisionString ?? Strings.LocalizedMessage20), LoggableEventArgs.Levels.Informational);
                // Both a null and an empty release level are logged as the LocalizedMessage20
                // text.
                InvokeLoggableEvent("Firmware Release Level:    " + (string.IsNullOrEmpty(nInfo.FirmwareReleaseLevel) ? Strings.LocalizedMessage20 : nInfo.FirmwareReleaseLevel), LoggableEventArgs.Levels.Informational);
                InvokeLoggableEvent("Hardware Version:    " + nInfo.GetDisplayableHardwareVersion(), LoggableEventArgs.Levels.Informational);
            }
        }
    }
}
