using NetworkLayout;

/// <summary>
/// Finds the device on the tag in the reader's field and identifies it (DeviceDiscoverer).
/// </summary>
internal interface INfcDiscover
{
    event System.EventHandler DiscoverFinished;

    event System.EventHandler IdentifyFinished;

    void ReadDeviceInfo(NetworkNode rootNode);

    void Identify();
}
