namespace FeatureCodedMains {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureCodedMains.Strings", typeof(Strings).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string FeatureParameterFadeTime {
            get {
                return ResourceManager.GetString("FeatureParameterFadeTime", resourceCulture);
            }
        }
        
        internal static string FeatureParameterFallbackDetectionTime {
            get {
                return ResourceManager.GetString("FeatureParameterFallbackDetectionTime", resourceCulture);
            }
        }
        
        internal static string FeatureParameterFastFadeTime {
            get {
                return ResourceManager.GetString("FeatureParameterFastFadeTime", resourceCulture);
            }
        }
        
        internal static string FeatureParameterOverride {
            get {
                return ResourceManager.GetString("FeatureParameterOverride", resourceCulture);
            }
        }
        
        internal static string FeatureParameterPowerOnLevel {
            get {
                return ResourceManager.GetString("FeatureParameterPowerOnLevel", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene0 {
            get {
                return ResourceManager.GetString("FeatureParameterScene0", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene1 {
            get {
                return ResourceManager.GetString("FeatureParameterScene1", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene2 {
            get {
                return ResourceManager.GetString("FeatureParameterScene2", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene3 {
            get {
                return ResourceManager.GetString("FeatureParameterScene3", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene4 {
            get {
                return ResourceManager.GetString("FeatureParameterScene4", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene5 {
            get {
                return ResourceManager.GetString("FeatureParameterScene5", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene6 {
            get {
                return ResourceManager.GetString("FeatureParameterScene6", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene7 {
            get {
                return ResourceManager.GetString("FeatureParameterScene7", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene8 {
            get {
                return ResourceManager.GetString("FeatureParameterScene8", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene9 {
            get {
                return ResourceManager.GetString("FeatureParameterScene9", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene10 {
            get {
                return ResourceManager.GetString("FeatureParameterScene10", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene11 {
            get {
                return ResourceManager.GetString("FeatureParameterScene11", resourceCulture);
            }
        }
        
        internal static string FeatureParameterScene12 {
            get {
                return ResourceManager.GetString("FeatureParameterScene12", resourceCulture);
            }
        }
        
        internal static string qq {
            get {
                return ResourceManager.GetString("qq", resourceCulture);
            }
        }
    }
}
