namespace FeatureDiagnostics
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Strings
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager(LocalizedStrings.rj(30566), typeof(Strings).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo ResourceCulture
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

        internal static string LocalizedText1
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30531), resourceCulture);
            }
        }

        internal static string LocalizedText2
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30391), resourceCulture);
            }
        }

        internal static string LocalizedText3
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30435), resourceCulture);
            }
        }

        internal static string LocalizedText4
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30246), resourceCulture);
            }
        }

        internal static string LocalizedText5
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30303), resourceCulture);
            }
        }

        internal static string LocalizedText6
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30137), resourceCulture);
            }
        }

        internal static string LocalizedText7
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30143), resourceCulture);
            }
        }

        internal static string LocalizedText8
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30122), resourceCulture);
            }
        }

        internal static string LocalizedText9
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30098), resourceCulture);
            }
        }

        internal static string LocalizedText10
        {
            get
            {
                return ResourceManager.GetString(LocalizedStrings.rj(30087), resourceCulture);
            }
        }
    }
}
