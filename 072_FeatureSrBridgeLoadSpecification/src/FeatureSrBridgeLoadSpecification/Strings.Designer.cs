namespace FeatureSrBridgeLoadSpecification
{
    /// <summary>
    ///  A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("FeatureSrBridgeLoadSpecification.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///  Looks up a localized string similar to The model is null or not a load specification model..
        /// </summary>
        internal static string ModelNullOrInvalid
        {
            get { return ResourceManager.GetString("ModelNullOrInvalid", resourceCulture); }
        }

        /// <summary>
        ///  Looks up a localized string similar to Power.
        /// </summary>
        internal static string Power
        {
            get { return ResourceManager.GetString("Power", resourceCulture); }
        }

        /// <summary>
        ///  Looks up a localized string similar to Minimum lamp detection dim level.
        /// </summary>
        internal static string MinimumLampDetectionDimLevel
        {
            get { return ResourceManager.GetString("MinimumLampDetectionDimLevel", resourceCulture); }
        }
    }
}
