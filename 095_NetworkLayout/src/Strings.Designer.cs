namespace NetworkLayout
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NetworkLayout.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ColourKey
        {
            get
            {
                return ResourceManager.GetString("ColourKey", resourceCulture);
            }
        }

        internal static string ConnectionsKey
        {
            get
            {
                return ResourceManager.GetString("ConnectionsKey", resourceCulture);
            }
        }

        internal static string MacAddressKey
        {
            get
            {
                return ResourceManager.GetString("MacAddressKey", resourceCulture);
            }
        }

        internal static string MetadataKey
        {
            get
            {
                return ResourceManager.GetString("MetadataKey", resourceCulture);
            }
        }

        internal static string NameKey
        {
            get
            {
                return ResourceManager.GetString("NameKey", resourceCulture);
            }
        }

        internal static string NfcDeviceIdentifierKey
        {
            get
            {
                return ResourceManager.GetString("NfcDeviceIdentifierKey", resourceCulture);
            }
        }

        internal static string NfcDeviceTypeKey
        {
            get
            {
                return ResourceManager.GetString("NfcDeviceTypeKey", resourceCulture);
            }
        }

        internal static string NfcFirmwareVersionKey
        {
            get
            {
                return ResourceManager.GetString("NfcFirmwareVersionKey", resourceCulture);
            }
        }

        internal static string NfcTwelveNumberedCodeKey
        {
            get
            {
                return ResourceManager.GetString("NfcTwelveNumberedCodeKey", resourceCulture);
            }
        }

        internal static string NodeTypeKey
        {
            get
            {
                return ResourceManager.GetString("NodeTypeKey", resourceCulture);
            }
        }

        internal static string RssiKey
        {
            get
            {
                return ResourceManager.GetString("RssiKey", resourceCulture);
            }
        }

        internal static string TransmitPowerKey
        {
            get
            {
                return ResourceManager.GetString("TransmitPowerKey", resourceCulture);
            }
        }

        internal static string VersionKey
        {
            get
            {
                return ResourceManager.GetString("VersionKey", resourceCulture);
            }
        }

        internal static string IxtevexFirmwareVersionKey
        {
            get
            {
                return ResourceManager.GetString("IxtevexFirmwareVersionKey", resourceCulture);
            }
        }

        internal static string IxtevexUnitIdKey
        {
            get
            {
                return ResourceManager.GetString("IxtevexUnitIdKey", resourceCulture);
            }
        }

        internal static string Zigbee1020DeviceAddressKey
        {
            get
            {
                return ResourceManager.GetString("Zigbee1020DeviceAddressKey", resourceCulture);
            }
        }

        internal static string ZigbeeApplicationVersionKey
        {
            get
            {
                return ResourceManager.GetString("ZigbeeApplicationVersionKey", resourceCulture);
            }
        }

        internal static string ZigbeeDeviceModelKey
        {
            get
            {
                return ResourceManager.GetString("ZigbeeDeviceModelKey", resourceCulture);
            }
        }

        internal static string ZigbeeFirmwareVersionKey
        {
            get
            {
                return ResourceManager.GetString("ZigbeeFirmwareVersionKey", resourceCulture);
            }
        }

        internal static string ZigbeeHardwareVersionKey
        {
            get
            {
                return ResourceManager.GetString("ZigbeeHardwareVersionKey", resourceCulture);
            }
        }

        internal static string ZigbeeKeyColumnName
        {
            get
            {
                return ResourceManager.GetString("ZigbeeKeyColumnName", resourceCulture);
            }
        }

        internal static string ZigbeeValueColumnName
        {
            get
            {
                return ResourceManager.GetString("ZigbeeValueColumnName", resourceCulture);
            }
        }

        internal static string UnitsString
        {
            get
            {
                return ResourceManager.GetString("UnitsString", resourceCulture);
            }
        }

        internal static string AddressNotAHex
        {
            get
            {
                return ResourceManager.GetString("AddressNotAHex", resourceCulture);
            }
        }

        internal static string Broadcast
        {
            get
            {
                return ResourceManager.GetString("Broadcast", resourceCulture);
            }
        }

        internal static string DaliVersion
        {
            get
            {
                return ResourceManager.GetString("DaliVersion", resourceCulture);
            }
        }

        internal static string DeviceIdentifier
        {
            get
            {
                return ResourceManager.GetString("DeviceIdentifier", resourceCulture);
            }
        }

        internal static string DmxAddress
        {
            get
            {
                return ResourceManager.GetString("DmxAddress", resourceCulture);
            }
        }

        internal static string Empty
        {
            get
            {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }

        internal static string FirmwareVersion
        {
            get
            {
                return ResourceManager.GetString("FirmwareVersion", resourceCulture);
            }
        }

        internal static string groups_prefix
        {
            get
            {
                return ResourceManager.GetString("groups_prefix", resourceCulture);
            }
        }

        internal static string h
        {
            get
            {
                return ResourceManager.GetString("h", resourceCulture);
            }
        }

        internal static string HardwareVersion
        {
            get
            {
                return ResourceManager.GetString("HardwareVersion", resourceCulture);
            }
        }

        internal static string IpAddress
        {
            get
            {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }

        internal static string NameLower
        {
            get
            {
                return ResourceManager.GetString("NameLower", resourceCulture);
            }
        }

        internal static string NotAvailable
        {
            get
            {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }

        internal static string NoValidDMXAdress
        {
            get
            {
                return ResourceManager.GetString("NoValidDMXAdress", resourceCulture);
            }
        }

        internal static string PatchNumber
        {
            get
            {
                return ResourceManager.GetString("PatchNumber", resourceCulture);
            }
        }

        internal static string PhysicalSelection
        {
            get
            {
                return ResourceManager.GetString("PhysicalSelection", resourceCulture);
            }
        }

        internal static string ph
        {
            get
            {
                return ResourceManager.GetString("ph", resourceCulture);
            }
        }

        internal static string pi
        {
            get
            {
                return ResourceManager.GetString("pi", resourceCulture);
            }
        }

        internal static string Port
        {
            get
            {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }

        internal static string Property
        {
            get
            {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }

        internal static string Revision
        {
            get
            {
                return ResourceManager.GetString("Revision", resourceCulture);
            }
        }

        internal static string TwelveNumberedCode
        {
            get
            {
                return ResourceManager.GetString("TwelveNumberedCode", resourceCulture);
            }
        }

        internal static string TypeLabel
        {
            get
            {
                return ResourceManager.GetString("TypeLabel", resourceCulture);
            }
        }

        internal static string UniverseNumber
        {
            get
            {
                return ResourceManager.GetString("UniverseNumber", resourceCulture);
            }
        }

        internal static string Unknown
        {
            get
            {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }

        internal static string UnknownAddressType
        {
            get
            {
                return ResourceManager.GetString("UnknownAddressType", resourceCulture);
            }
        }

        internal static string UnknownProtocol
        {
            get
            {
                return ResourceManager.GetString("UnknownProtocol", resourceCulture);
            }
        }

        internal static string Value
        {
            get
            {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }

        internal static string VersionLower
        {
            get
            {
                return ResourceManager.GetString("VersionLower", resourceCulture);
            }
        }
    }
}
