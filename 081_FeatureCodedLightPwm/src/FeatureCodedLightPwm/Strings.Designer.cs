namespace FeatureCodedLightPwm {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureCodedLightPwm.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ResourceText01 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(15264), resourceCulture);
            }
        }
        
        internal static string ResourceText02 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14402), resourceCulture);
            }
        }
        
        internal static string ResourceText03 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14427), resourceCulture);
            }
        }
        
        internal static string ResourceText04 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14458), resourceCulture);
            }
        }
        
        internal static string ResourceText05 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14362), resourceCulture);
            }
        }
        
        internal static string ResourceText06 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14394), resourceCulture);
            }
        }
        
        internal static string ResourceText07 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14554), resourceCulture);
            }
        }
        
        internal static string ResourceText08 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14586), resourceCulture);
            }
        }
        
        internal static string ResourceText09 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14490), resourceCulture);
            }
        }
        
        internal static string ResourceText10 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14522), resourceCulture);
            }
        }
        
        internal static string ResourceText11 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14682), resourceCulture);
            }
        }
        
        internal static string ResourceText12 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14714), resourceCulture);
            }
        }
        
        internal static string ResourceText13 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14618), resourceCulture);
            }
        }
        
        internal static string ResourceText14 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14646), resourceCulture);
            }
        }
        
        internal static string ResourceText15 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14804), resourceCulture);
            }
        }
        
        internal static string ResourceText16 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14835), resourceCulture);
            }
        }
        
        internal static string ResourceText17 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14734), resourceCulture);
            }
        }
        
        internal static string ResourceText18 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(14765), resourceCulture);
            }
        }
        
        internal static string ResourceText19 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(15944), resourceCulture);
            }
        }
        
        internal static string ResourceText20 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(15975), resourceCulture);
            }
        }
        
        internal static string ResourceText21 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(15874), resourceCulture);
            }
        }
        
        internal static string ResourceText22 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(15905), resourceCulture);
            }
        }
        
        internal static string ResourceText23 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(15932), resourceCulture);
            }
        }
        
        internal static string ResourceText24 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16091), resourceCulture);
            }
        }
        
        internal static string ResourceText25 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16117), resourceCulture);
            }
        }
        
        internal static string ResourceText26 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16017), resourceCulture);
            }
        }
        
        internal static string ResourceText27 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16040), resourceCulture);
            }
        }
        
        internal static string ResourceText28 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16197), resourceCulture);
            }
        }
        
        internal static string ResourceText29 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16220), resourceCulture);
            }
        }
        
        internal static string ResourceText30 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16244), resourceCulture);
            }
        }
        
        internal static string ResourceText31 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16139), resourceCulture);
            }
        }
        
        internal static string ResourceText32 {
            get {
                return ResourceManager.GetString(ResourceStringStore.LookupString(16169), resourceCulture);
            }
        }
    }
}
