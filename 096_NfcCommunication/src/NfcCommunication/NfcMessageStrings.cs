using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace NfcCommunication
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class NfcMessageStrings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal NfcMessageStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceStore
        {
            get
            {
                if (NfcMessageStrings.resourceMan == null)
                {
                    ResourceManager resourceManager = new ResourceManager("NfcCommunication.NfcMessageStrings", typeof(NfcMessageStrings).Assembly);
                    NfcMessageStrings.resourceMan = resourceManager;
                }
                return NfcMessageStrings.resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return NfcMessageStrings.resourceCulture;
            }
            set
            {
                NfcMessageStrings.resourceCulture = value;
            }
        }

        internal static string CR95HF
        {
            get
            {
                return NfcMessageStrings.ResourceStore.GetString("CR95HF", NfcMessageStrings.resourceCulture);
            }
        }

        internal static string InterfaceName
        {
            get
            {
                return NfcMessageStrings.ResourceStore.GetString("InterfaceName", NfcMessageStrings.resourceCulture);
            }
        }

        internal static string Nfc
        {
            get
            {
                return NfcMessageStrings.ResourceStore.GetString("Nfc", NfcMessageStrings.resourceCulture);
            }
        }

        internal static string InterfaceConfiguration
        {
            get
            {
                return NfcMessageStrings.ResourceStore.GetString("InterfaceConfiguration", NfcMessageStrings.resourceCulture);
            }
        }

        internal static string ZentevikLCN9610HardwareName
        {
            get
            {
                return NfcMessageStrings.ResourceStore.GetString("ZentevikLCN9610HardwareName", NfcMessageStrings.resourceCulture);
            }
        }

        internal static string ZentevikLCN9620HardwareName
        {
            get
            {
                return NfcMessageStrings.ResourceStore.GetString("ZentevikLCN9620HardwareName", NfcMessageStrings.resourceCulture);
            }
        }

        internal static string ZentevikLCN9630HardwareName
        {
            get
            {
                return NfcMessageStrings.ResourceStore.GetString("ZentevikLCN9630HardwareName", NfcMessageStrings.resourceCulture);
            }
        }
    }
}
