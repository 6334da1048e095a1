namespace FeatureMtpIndoor {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureMtpIndoor.Strings", typeof(Strings).Assembly);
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
        
        internal static string Error_FieldStopDim {
            get {
                return ResourceManager.GetString("Error_FieldStopDim", resourceCulture);
            }
        }
        
        internal static string Error_MessageMinValueDistance {
            get {
                return ResourceManager.GetString("Error_MessageMinValueDistance", resourceCulture);
            }
        }
        
        internal static string Error_MessageStartStopChange {
            get {
                return ResourceManager.GetString("Error_MessageStartStopChange", resourceCulture);
            }
        }
        
        internal static string Error_MessageStartValueShouldBeExceedStopValue {
            get {
                return ResourceManager.GetString("Error_MessageStartValueShouldBeExceedStopValue", resourceCulture);
            }
        }
        
        internal static string Error_MessageTurnOffStopDimValueDelta {
            get {
                return ResourceManager.GetString("Error_MessageTurnOffStopDimValueDelta", resourceCulture);
            }
        }
        
        internal static string ResourceString01 {
            get {
                return ResourceManager.GetString("ResourceString01", resourceCulture);
            }
        }
        
        internal static string ResourceString02 {
            get {
                return ResourceManager.GetString("ResourceString02", resourceCulture);
            }
        }
        
        internal static string ResourceString03 {
            get {
                return ResourceManager.GetString("ResourceString03", resourceCulture);
            }
        }
        
        internal static string ResourceString04 {
            get {
                return ResourceManager.GetString("ResourceString04", resourceCulture);
            }
        }
        
        internal static string ResourceString05 {
            get {
                return ResourceManager.GetString("ResourceString05", resourceCulture);
            }
        }
        
        internal static string ResourceString06 {
            get {
                return ResourceManager.GetString("ResourceString06", resourceCulture);
            }
        }
        
        internal static string ResourceString07 {
            get {
                return ResourceManager.GetString("ResourceString07", resourceCulture);
            }
        }
        
        internal static string ResourceString08 {
            get {
                return ResourceManager.GetString("ResourceString08", resourceCulture);
            }
        }
        
        internal static string ResourceString09 {
            get {
                return ResourceManager.GetString("ResourceString09", resourceCulture);
            }
        }
        
        internal static string ResourceString10 {
            get {
                return ResourceManager.GetString("ResourceString10", resourceCulture);
            }
        }
        
        internal static string ResourceString12 {
            get {
                return ResourceManager.GetString("ResourceString12", resourceCulture);
            }
        }
        
        internal static string ResourceString13 {
            get {
                return ResourceManager.GetString("ResourceString13", resourceCulture);
            }
        }
        
        internal static string ResourceString14 {
            get {
                return ResourceManager.GetString("ResourceString14", resourceCulture);
            }
        }
        
        internal static string ResourceString15 {
            get {
                return ResourceManager.GetString("ResourceString15", resourceCulture);
            }
        }
        
        internal static string ResourceString19 {
            get {
                return ResourceManager.GetString("ResourceString19", resourceCulture);
            }
        }
        
        internal static string ResourceString20 {
            get {
                return ResourceManager.GetString("ResourceString20", resourceCulture);
            }
        }
        
        internal static string ResourceString21 {
            get {
                return ResourceManager.GetString("ResourceString21", resourceCulture);
            }
        }
        
        internal static string ResourceString22 {
            get {
                return ResourceManager.GetString("ResourceString22", resourceCulture);
            }
        }
        
        internal static string ResourceString24 {
            get {
                return ResourceManager.GetString("ResourceString24", resourceCulture);
            }
        }
        
        internal static string ResourceString25 {
            get {
                return ResourceManager.GetString("ResourceString25", resourceCulture);
            }
        }
        
        internal static string ResourceString28 {
            get {
                return ResourceManager.GetString("ResourceString28", resourceCulture);
            }
        }
        
        internal static string ResourceString29 {
            get {
                return ResourceManager.GetString("ResourceString29", resourceCulture);
            }
        }
        
        internal static string ResourceString30 {
            get {
                return ResourceManager.GetString("ResourceString30", resourceCulture);
            }
        }
        
        internal static string ResourceString31 {
            get {
                return ResourceManager.GetString("ResourceString31", resourceCulture);
            }
        }
        
        internal static string ResourceString32 {
            get {
                return ResourceManager.GetString("ResourceString32", resourceCulture);
            }
        }
        
        internal static string ResourceString33 {
            get {
                return ResourceManager.GetString("ResourceString33", resourceCulture);
            }
        }
        
        internal static string ResourceString34 {
            get {
                return ResourceManager.GetString("ResourceString34", resourceCulture);
            }
        }
        
        internal static string ResourceString35 {
            get {
                return ResourceManager.GetString("ResourceString35", resourceCulture);
            }
        }
    }
}
