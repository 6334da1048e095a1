/*
 * Discovers devices in two asynchronous phases: the commission proxy commissions all devices, and
 * once its completion event reports success the commissioned short addresses are initialized and
 * identified against the network node. Each event handler is subscribed just before the call that
 * leads to its event and removed when it fires. The outcome reaches the activity framework through
 * RaiseFindDevicesDone: false on a failed start or failed commissioning, true once initialization
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

internal class CommissionDevicesActivity : ActivityBase
{
    #region Fields

    private readonly CommissionProxy _commissionProxy;
    private readonly NetworkNode _networkNode;

    #endregion

    #region Constructors

    internal CommissionDevicesActivity(ICommunicationManager communicationManager, NetworkNode networkNode)
    {
        _commissionProxy = new CommissionProxy(communicationManager);
        _networkNode = networkNode;
    }

    #endregion

    #region Methods

    public override void Execute()
    {
        Log(ResourceStrings.LookupString(39201), LoggableEventArgs.Levels.Info);

        // Subscribing before starting means a completion raised while CommissionAllDevices is
        // still running is handled.
        _commissionProxy.CommissioningDone += OnCommissioningDone;

        // False means commissioning could not be started, so the handler is removed to stop a
        // later event from reporting a second result.
        if (_commissionProxy.CommissionAllDevices() == false)
        {
            _commissionProxy.CommissioningDone -= OnCommissioningDone;
            RaiseFindDevicesDone(false);
        }
    }

    private void OnCommissioningDone(object sender, CommissioningResultEventArgs e)
    {
        _commissionProxy.CommissioningDone -= OnCommissioningDone;

        if (e.ResultStatus == CommissioningStatus.Success)
        {
            // Maps every commissioned address to false, e.g. devices 3 and 7 become {3: false, 7:
            // false}; ToDictionary throws if an address appears twice.
            Dictionary<byte, bool> groupedByShortAddress =
                e.CommissionedDevices.ToDictionary(device => device, device => false);

            _commissionProxy.DeviceInitDone += OnDeviceInitDone;

            _commissionProxy.InitAndIdentifyDevices(groupedByShortAddress, _networkNode);

            return;
        }

        // Any status other than Success ends the activity as failed without initializing devices.
        RaiseFindDevicesDone(false);
    }

    private void OnDeviceInitDone(object sender, EventArgs e)
    {
        _commissionProxy.DeviceInitDone -= OnDeviceInitDone;
        RaiseFindDevicesDone(true);
    }

    #endregion
}
