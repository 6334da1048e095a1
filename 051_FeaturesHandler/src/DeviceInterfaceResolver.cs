/*
 * Maps a device, identified by its name and version, to a list of interface names. A static
 * constructor fills nine lookup lists of device keys from resource strings, once and before first
 * use. GetDeviceInterfaces builds a key from the DeviceInfo and tests the lists in a fixed order.
 * It splits the comma-separated resource string tied to the first list holding the key into a list
 * of trimmed names. A device found in no list yields an empty list rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.DataHandler;

internal static class DeviceInterfaceResolver
{
    private const string INTERFACE_1 = "DALI,TouchAndDim";
    private const string INTERFACE_2 = "DALI";
    private const string INTERFACE_3 = "Dynadimmer";
    private const string INTERFACE_4 = "Dynadimmer,MinDimLevel1To10V";
    private const string INTERFACE_5 = "AmpDim,Dynadimmer,CodedMains,Lineswitch,DALI";
    private const string INTERFACE_6 = "Dynadimmer,DALI,Lineswitch,AmpDim";
    private const string INTERFACE_7 = "DALI,Dynadimmer,AmpDim,MinDimLevel1To10V";
    private const string INTERFACE_8 = "Dynadimmer,DALI,AmpDim";
    private const string INTERFACE_9 = "DALI,Dynadimmer,AmpDim,Lineswitch";

    private static readonly List<string> _interface1Devices;
    private static readonly List<string> _interface2Devices;
    private static readonly List<string> _interface3Devices;
    private static readonly List<string> _interface4Devices;
    private static readonly List<string> _interface5Devices;
    private static readonly List<string> _interface6Devices;
    private static readonly List<string> _interface7Devices;
    private static readonly List<string> _interface8Devices;
    private static readonly List<string> _interface9Devices;

    /// <summary>
    /// Runs once, before the class is first used, so every call to GetDeviceInterfaces sees fully
    /// filled lists. The entries are compared against the key GetDeviceInterfaces builds, so an
    /// entry matches only if it has that same name, separator and version form. No shown code
    /// changes the lists after this point.
    /// </summary>
    static DeviceInterfaceResolver()
    {
        _interface1Devices = new List<string>
        {
            ResourceStrings.LookupString(32826), ResourceStrings.LookupString(32863), ResourceStrings.LookupString(32893),
            ResourceStrings.LookupString(32920), ResourceStrings.LookupString(32950), ResourceStrings.LookupString(32981),
            ResourceStrings.LookupString(33017), ResourceStrings.LookupString(33046), ResourceStrings.LookupString(33083),
            ResourceStrings.LookupString(33114), ResourceStrings.LookupString(33149), ResourceStrings.LookupString(33176),
            ResourceStrings.LookupString(33207), ResourceStrings.LookupString(33237), ResourceStrings.LookupString(33267)
        };
        _interface2Devices = new List<string>
        {
            ResourceStrings.LookupString(34709), ResourceStrings.LookupString(34745)
        };
        _interface3Devices = new List<string>
        {
            ResourceStrings.LookupString(34451), ResourceStrings.LookupString(34504), ResourceStrings.LookupString(34528),
            ResourceStrings.LookupString(34584)
        };
        _interface4Devices = new List<string>
        {
            ResourceStrings.LookupString(34609), ResourceStrings.LookupString(34648), ResourceStrings.LookupString(34659),
            ResourceStrings.LookupString(34698)
        };
        _interface5Devices = new List<string>
        {
            ResourceStrings.LookupString(34781), ResourceStrings.LookupString(34801)
        };
        _interface6Devices = new List<string>
        {
            ResourceStrings.LookupString(33880), ResourceStrings.LookupString(33932), ResourceStrings.LookupString(33953),
            ResourceStrings.LookupString(34005), ResourceStrings.LookupString(34057), ResourceStrings.LookupString(34106),
            ResourceStrings.LookupString(34158), ResourceStrings.LookupString(34179), ResourceStrings.LookupString(34231),
            ResourceStrings.LookupString(34283), ResourceStrings.LookupString(35356), ResourceStrings.LookupString(35376),
            ResourceStrings.LookupString(35428), ResourceStrings.LookupString(35480), ResourceStrings.LookupString(35533),
            ResourceStrings.LookupString(35553), ResourceStrings.LookupString(35605), ResourceStrings.LookupString(35657),
            ResourceStrings.LookupString(35709), ResourceStrings.LookupString(35758), ResourceStrings.LookupString(35778),
            ResourceStrings.LookupString(35830), ResourceStrings.LookupString(34858), ResourceStrings.LookupString(34910),
            ResourceStrings.LookupString(34930), ResourceStrings.LookupString(34982), ResourceStrings.LookupString(35034),
            ResourceStrings.LookupString(35086), ResourceStrings.LookupString(35107), ResourceStrings.LookupString(35156),
            ResourceStrings.LookupString(35209), ResourceStrings.LookupString(35258), ResourceStrings.LookupString(35311)
        };
        _interface7Devices = new List<string>
        {
            ResourceStrings.LookupString(36352), ResourceStrings.LookupString(36411), ResourceStrings.LookupString(36437)
        };
        _interface8Devices = new List<string>
        {
            ResourceStrings.LookupString(33826)
        };
        _interface9Devices = new List<string>
        {
            ResourceStrings.LookupString(34327), ResourceStrings.LookupString(34379), ResourceStrings.LookupString(34431)
        };
    }

    /// <summary>
    /// Returns a new list on each call, so callers may change it without affecting later results. A
    /// null deviceInfo throws NullReferenceException, because its members are read directly.
    /// </summary>
    internal static List<string> GetDeviceInterfaces(DeviceInfo deviceInfo)
    {
        var interfaces = new List<string>();
        // The key is the device name, a separator resource string and the version joined together.
        // List.Contains uses default string equality, so the match is exact and case-sensitive: a
        // name or version that differs only in case or surrounding whitespace matches nothing.
        var device = deviceInfo.DeviceName + ResourceStrings.LookupString(33613) + deviceInfo.DeviceVersion;
        var interfaceNames = string.Empty;

        // The chain stops at the first list containing the key. If a key sat in two lists, the
        // earlier branch here would decide the result, so reordering the branches can change
        // results in that case.
        if (_interface1Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33611);
        else if (_interface2Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33624);
        else if (_interface3Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33621);
        else if (_interface4Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33640);
        else if (_interface5Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33677);
        else if (_interface6Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33726);
        else if (_interface7Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33756);
        else if (_interface8Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(33781);
        else if (_interface9Devices.Contains(device))
            interfaceNames = ResourceStrings.LookupString(32796);

        // interfaceNames is still empty when no list matched, which skips the split and returns an
        // empty list.
        if (!string.IsNullOrEmpty(interfaceNames))
        {
            // Each piece is trimmed, so a resource value such as "A, B" gives ["A", "B"]. Empty
            // pieces from doubled or trailing commas are kept as empty strings.
            foreach (var name in interfaceNames.Split(',').ToList())
                interfaces.Add(name.Trim());
        }

        return interfaces;
    }
}
