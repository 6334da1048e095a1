/*
 * Runs a two-stage DALI commission through one DaliDiscoverProxy. Execute logs, subscribes and
 * starts a single-device scan-and-commission. On completion, a failure or a missing short address
 * is reported at once. Otherwise the found address is initialised and identified, and that
 * completion reports the end. Each handler unsubscribes itself first, so later events from the
 * same proxy do not reach it again.
 */
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class DaliCommissionActivity : ActivityBase
{
    private readonly DaliDiscoverProxy _daliDiscoverProxy;
    private readonly NetworkNode _networkNode;
    public DaliCommissionActivity(CommLayer.ICommunicationManager communicationManager, NetworkNode networkNode)
    {
        _daliDiscoverProxy = new DaliDiscoverProxy(communicationManager);
        _networkNode = networkNode;
    }
    public override void Execute()
    {
        Log(ResourceStrings.LookupString(39397), (ActivitiesInterface.LoggableEventArgs.Levels)ValueSource.rn(0));
        // Subscribing before the call means a completion raised during the call is still handled.
        _daliDiscoverProxy.ScanSingleDeviceAndCommissionDone += OnScanSingleDeviceAndCommissionDone;
        _daliDiscoverProxy.ScanSingleDeviceAndCommission();
    }

    private void OnScanSingleDeviceAndCommissionDone(object sender, ScanSingleDeviceAndCommissionEventArgs e)
    {
        _daliDiscoverProxy.ScanSingleDeviceAndCommissionDone -= OnScanSingleDeviceAndCommissionDone;

        if (!e.Success || e.ShortAddress is null)
        {
            RaiseFindDevicesDone(ValueSource.rn(1) != 0);
            return;
        }

        // The dictionary holds exactly one entry: the short address returned by the scan, paired
        // with the value of ValueSource.rn(1) != 0.
        var shortAddressesToIdentify = new Dictionary<byte, bool>();
        shortAddressesToIdentify.Add(e.ShortAddress.Value, ValueSource.rn(1) != 0);
        _daliDiscoverProxy.DeviceInitDone += OnDeviceInitDone;
        _daliDiscoverProxy.InitAndIdentifyDevices(shortAddressesToIdentify, _networkNode);
    }

    private void OnDeviceInitDone(object sender, System.EventArgs e)
    {
        _daliDiscoverProxy.DeviceInitDone -= OnDeviceInitDone;

        RaiseFindDevicesDone(ValueSource.rn(0) != 0);
    }
}
