using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace NfcCommunication
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Strings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceStore
        {
            get
            {
                if (Strings.resourceMan == null)
                {
                    ResourceManager resourceManager = new ResourceManager(StringTable.qv(17609), typeof(Strings).Assembly);
                    Strings.resourceMan = resourceManager;
                }
                return Strings.resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return Strings.resourceCulture;
            }
            set
            {
                Strings.resourceCulture = value;
            }
        }

        internal static string LocalizedText01
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(17648), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText02
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18203), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText03
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18181), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText04
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18236), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText05
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18220), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText06
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18257), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText07
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18293), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText08
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18281), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText09
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18324), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText10
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18356), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText11
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18397), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText12
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18431), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText13
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18404), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText14
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(17946), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText15
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(17927), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText16
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(17965), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText17
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18009), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText18
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18046), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText19
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18079), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText20
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18053), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText21
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18095), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText22
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18136), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText23
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18122), Strings.resourceCulture);
            }
        }

        internal static string LocalizedText24
        {
            get
            {
                return Strings.ResourceStore.GetString(StringTable.qv(18168), Strings.resourceCulture);
            }
        }

        internal static string DeviceProperties
        {
            get
            {
                return Strings.ResourceStore.GetString("DeviceProperties", Strings.resourceCulture);
            }
        }

        internal static string FirmwareMajorVersion
        {
            get
            {
                return Strings.ResourceStore.GetString("FirmwareMajorVersion", Strings.resourceCulture);
            }
        }

        internal static string ManufacturerCode
        {
            get
            {
                return Strings.ResourceStore.GetString("ManufacturerCode", Strings.resourceCulture);
            }
        }

        internal static string NfcComm
        {
            get
            {
                return Strings.ResourceStore.GetString("NfcComm", Strings.resourceCulture);
            }
        }

        internal static string NfcInterface
        {
            get
            {
                return Strings.ResourceStore.GetString("NfcInterface", Strings.resourceCulture);
            }
        }

        internal static string ProperAddress
        {
            get
            {
                return Strings.ResourceStore.GetString("ProperAddress", Strings.resourceCulture);
            }
        }

        internal static string ProperDaliAddress
        {
            get
            {
                return Strings.ResourceStore.GetString("ProperDaliAddress", Strings.resourceCulture);
            }
        }

        internal static string UidCode
        {
            get
            {
                return Strings.ResourceStore.GetString("UidCode", Strings.resourceCulture);
            }
        }

        internal static string ZentevikLcnNfcInterface
        {
            get
            {
                return Strings.ResourceStore.GetString("ZentevikLcnNfcInterface", Strings.resourceCulture);
            }
        }
    }
}
