/// <summary>
/// Names of the threads the DALI discover proxy starts.
/// </summary>
internal static class xxEventIdStrings
{
    internal const string XX_THREADED__DALI_DISCOVER_SCAN_BY_RANDOM_ADDRESS_COMM = "DaliDiscoverScanByRandomAddressAndCommission";

    internal const string XX_THREADED__DALI_DISCOVER_SCAN_BY_SHORT_ADDRESS = "DaliDiscoverScanByShortAddress";

    internal const string XX_THREADED__DALI_DISCOVER_SCAN_SINGLE_DEVICE_AND_COMM = "DaliDiscoverScanSingleDeviceAndCommission";

    internal const string XX_THREADED__DALI_DISCOVER_DEVICE_INIT = "DaliDiscoverDeviceInit";
}
