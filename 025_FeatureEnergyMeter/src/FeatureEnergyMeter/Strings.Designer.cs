namespace FeatureEnergyMeter {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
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
        internal static global::System.Resources.ResourceManager ResourceManagerInstance {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringTable.pm(20084), typeof(Strings).Assembly);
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
        
        internal static string LocalizedMessage01 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(20057), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage02 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(20365), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage03 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(20475), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage04 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(20439), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage05 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(20229), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage06 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(20350), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage07 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(20315), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage08 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(18569), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage09 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(18663), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage10 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(18647), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage11 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(18482), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage12 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(18448), resourceCulture);
            }
        }
        
        internal static string LocalizedMessage13 {
            get {
                return ResourceManagerInstance.GetString(StringTable.pm(18509), resourceCulture);
            }
        }
    }
}
