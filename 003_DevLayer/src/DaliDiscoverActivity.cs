/*
 * Finds DALI devices by scanning random addresses and commissioning them, either at one given
 * communication address or at the DALI broadcast address. The found short addresses are then
 * initialized and identified for the network node. Completion arrives through two proxy events
 * handled in turn, and each handler unsubscribes itself when it fires. RaiseFindDevicesDone
 * reports false when the scan fails and true after initialization finishes.
 */
using System;
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

internal class DaliDiscoverActivity : ActivityBase
{
    #region Fields

    private readonly DaliDiscoverProxy _daliDiscoverProxy;
    private readonly NetworkNode _networkNode;
    /// <summary>
    /// Null means no specific address was given, and Execute then scans on the broadcast address
    /// instead.
    /// </summary>
    private readonly byte? _communicationAddress;

    #endregion

    #region Constructors

    internal DaliDiscoverActivity(ICommunicationManager communicationManager,
        NetworkNode networkNode, byte? communicationAddress)
    {
        _daliDiscoverProxy = new DaliDiscoverProxy(communicationManager);
        _communicationAddress = communicationAddress;
        _networkNode = networkNode;
    }

    #endregion

    #region Methods

    public override void Execute()
    {
        Log(ResourceStrings.LookupString(39231), LoggableEventArgs.Levels.Info);

        _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone +=
            OnScanByRandomAddressAndCommissionDone;

        // For example, an address of 5 limits the scan to that address, while null uses
        // CommLayerConstants.DaliBroadCastAddress.
        if (_communicationAddress != null)
        {
            _daliDiscoverProxy.ScanByRandomAddressAndCommission(_communicationAddress.Value);
        }
        else
        {
            _daliDiscoverProxy.ScanByRandomAddressAndCommission(CommLayerConstants.DaliBroadCastAddress);
        }
    }

    private void OnScanByRandomAddressAndCommissionDone(object sender, ScanByRandomAddressAndCommissionEventArgs e)
    {
        _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone -= OnScanByRandomAddressAndCommissionDone;

        if (e.Success)
        {
            // Subscribed before InitAndIdentifyDevices starts, so its completion cannot be missed.
            _daliDiscoverProxy.DeviceInitDone += OnDeviceInitDone;

            _daliDiscoverProxy.InitAndIdentifyDevices(e.ShortAddresses, _networkNode);

            return;
        }

        RaiseFindDevicesDone(false);
    }

    /// <summary>
    /// Reports true whenever initialization signals done, because the plain EventArgs carries no
    /// result.
    /// </summary>
    private void OnDeviceInitDone(object sender, EventArgs e)
    {
        _daliDiscoverProxy.DeviceInitDone -= OnDeviceInitDone;
        RaiseFindDevicesDone(true);
    }

    #endregion

}
