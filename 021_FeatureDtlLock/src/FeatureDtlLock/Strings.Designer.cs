namespace FeatureDtlLock
{
    using System.Diagnostics;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Globalization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), CompilerGenerated]
    internal class Strings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        internal Strings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("FeatureDtlLock.Strings", typeof(Strings).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo ResourceCulture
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
        internal static string EnabledDisplayName
        {
            get
            {
                return ResourceManager.GetString("EnableDisableDTL", resourceCulture);
            }
        }
        internal static string SecondaryText
        {
            get
            {
                return ResourceManager.GetString("String_Segregation_Name", resourceCulture);
            }
        }
    }
}
