using NetworkLayout;

namespace DevLayer.Activity
{
    /// <summary>
    /// The node state <see cref="IdentifyDeviceActivity"/> takes as an address already in use.
    /// <see cref="NetworkState"/> has no such member and no part sets it, so it stands here as the
    /// state next after NetworkState's own.
    /// </summary>
    internal static class NodeStates
    {
        internal const NetworkState Commissioned = NetworkState.NOT_RESPONDING + 1;
    }
}
