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
    }
}
