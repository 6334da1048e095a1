namespace FeatureDynadimmerDualChannel {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DatabaseStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DatabaseStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureDynadimmerDualChannel.DatabaseStrings", typeof(DatabaseStrings).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to MinDimLevel.
        /// </summary>
        internal static string ColumnIdentifier_MinDimLevel {
            get {
                return ResourceManager.GetString("ColumnIdentifier_MinDimLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LightOutputLevel.
        /// </summary>
        internal static string ColumnIdentifier_DimLevel {
            get {
                return ResourceManager.GetString("ColumnIdentifier_DimLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FadeTime.
        /// </summary>
        internal static string ColumnIdentifier_Fade {
            get {
                return ResourceManager.GetString("ColumnIdentifier_Fade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HourOffset.
        /// </summary>
        internal static string ColumnIdentifier_Hour {
            get {
                return ResourceManager.GetString("ColumnIdentifier_Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MinuteOffset.
        /// </summary>
        internal static string ColumnIdentifier_Minute {
            get {
                return ResourceManager.GetString("ColumnIdentifier_Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        internal static string ColumnIdentifier_SceneLocationConfigurationValid {
            get {
                return ResourceManager.GetString("ColumnIdentifier_SceneLocationConfigurationValid", resourceCulture);
            }
        }
    }
}
