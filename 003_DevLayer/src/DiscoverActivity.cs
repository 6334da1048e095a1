/*
 * Chains Discover and then Identify on the same node through one DiscoverProxy, and reports the
 * identify status as the result. The discovery event's data is never inspected, so Identify runs
 * whatever discovery produced.
 */
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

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
        _discoverProxy.DiscoveryDone += OnDiscoveryDone;
        _discoverProxy.Discover(_networkNode);
    }

    private void OnDiscoveryDone(object sender, DiscoverResultEventArgs e)
    {
        _discoverProxy.DiscoveryDone -= OnDiscoveryDone;

        _discoverProxy.IdentifyDone += OnIdentifyDone;
        _discoverProxy.Identify(_networkNode);
    }

    private void OnIdentifyDone(object sender, IdentifyResultEventArgs e)
    {
        _discoverProxy.IdentifyDone -= OnIdentifyDone;

        // The status is cast to int and compared, so any status other than ValueSource.rn(1)
        // reports failure.
        RaiseFindDevicesDone((int)e.Status == ValueSource.rn(1));
    }
}
