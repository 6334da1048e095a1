using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

/// <summary>
/// Runs discovery and then identification on the same node. Identification starts whatever the
/// discovery result was.
/// </summary>
internal class DiscoverActivity : ActivityBase
{
    private readonly DiscoverProxy _discoverProxy;
    private readonly NetworkNode _networkNode;


    internal DiscoverActivity(CommLayer.ICommunicationManager communicationManager, NetworkNode networkNode)
    {
        _discoverProxy = new DiscoverProxy(communicationManager);
        _networkNode = networkNode;
    }

    public override void Execute()
    {
        _discoverProxy.DiscoveryDone += _isDeviceConnected_DiscoveryDone;
        _discoverProxy.Discover(_networkNode);
    }

    private void _isDeviceConnected_DiscoveryDone(object sender, DiscoverResultEventArgs e)
    {
        // Each handler detaches itself so the proxy does not call back into a finished job.
        _discoverProxy.DiscoveryDone -= _isDeviceConnected_DiscoveryDone;

        _discoverProxy.IdentifyDone += _isDeviceConnected_IdentifyDone;
        _discoverProxy.Identify(_networkNode);
    }

    private void _isDeviceConnected_IdentifyDone(object sender, IdentifyResultEventArgs e)
    {
        _discoverProxy.IdentifyDone -= _isDeviceConnected_IdentifyDone;

        // Success depends only on the identify status, not on the discovery result.
        RaiseFindDevicesDone((int)e.Status == ValueSource.rn(1));
    }
}
