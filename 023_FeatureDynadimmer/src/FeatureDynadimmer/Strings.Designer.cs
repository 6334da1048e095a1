namespace FeatureDynadimmer {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Strings {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("FeatureDynadimmer.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo ResourceCulture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string LocalizedString01 {
            get {
                return ResourceManager.GetString("ENPrgrmFade", resourceCulture);
            }
        }
        
        internal static string LocalizedString02 {
            get {
                return ResourceManager.GetString("ENPrgrmHour", resourceCulture);
            }
        }
        
        internal static string LocalizedString03 {
            get {
                return ResourceManager.GetString("ENPrgrmMinute", resourceCulture);
            }
        }
        
        internal static string LocalizedString04 {
            get {
                return ResourceManager.GetString("ENPrgrmButton", resourceCulture);
            }
        }
        
        internal static string LocalizedString05 {
            get {
                return ResourceManager.GetString("ENReadButton", resourceCulture);
            }
        }
        
        internal static string LocalizedString06 {
            get {
                return ResourceManager.GetString("ENGroup", resourceCulture);
            }
        }
        
        internal static string LocalizedString07 {
            get {
                return ResourceManager.GetString("ENBasicSettings", resourceCulture);
            }
        }
        
        internal static string LocalizedString08 {
            get {
                return ResourceManager.GetString("ENSyncOutput", resourceCulture);
            }
        }
        
        internal static string LocalizedString09 {
            get {
                return ResourceManager.GetString("ENInputs", resourceCulture);
            }
        }
        
        internal static string LocalizedString10 {
            get {
                return ResourceManager.GetString("ENShowOnlyCommonSettings", resourceCulture);
            }
        }
        
        internal static string LocalizedString11 {
            get {
                return ResourceManager.GetString("ENHideOnlyCommonSettings", resourceCulture);
            }
        }
        
        internal static string LocalizedString12 {
            get {
                return ResourceManager.GetString("ENCommonSwitch", resourceCulture);
            }
        }
        
        internal static string LocalizedString13 {
            get {
                return ResourceManager.GetString("ENCommonSwitchScript", resourceCulture);
            }
        }
        
        internal static string LocalizedString14 {
            get {
                return ResourceManager.GetString("ENCommonOther", resourceCulture);
            }
        }
        
        internal static string LocalizedString15 {
            get {
                return ResourceManager.GetString("ENCommonNTCX", resourceCulture);
            }
        }
        
        internal static string LocalizedString16 {
            get {
                return ResourceManager.GetString("ENCommonNTCY", resourceCulture);
            }
        }
        
        internal static string LocalizedString17 {
            get {
                return ResourceManager.GetString("ENCommonCPE", resourceCulture);
            }
        }
    }
}
