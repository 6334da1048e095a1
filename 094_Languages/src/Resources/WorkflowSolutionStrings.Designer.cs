namespace Languages.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WorkflowSolutionStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WorkflowSolutionStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Languages.Resources.WorkflowSolutionStrings", typeof(WorkflowSolutionStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string aclCheckPreferencesFile {
            get {
                return ResourceManager.GetString("aclCheckPreferencesFile", resourceCulture);
            }
        }
        
        internal static string acmLoadValidConfigFile {
            get {
                return ResourceManager.GetString("acmLoadValidConfigFile", resourceCulture);
            }
        }
        
        internal static string acnCheckDatabase {
            get {
                return ResourceManager.GetString("acnCheckDatabase", resourceCulture);
            }
        }
        
        internal static string acoCheckFileAccess {
            get {
                return ResourceManager.GetString("acoCheckFileAccess", resourceCulture);
            }
        }
        
        internal static string acpChooseOtherFileName {
            get {
                return ResourceManager.GetString("acpChooseOtherFileName", resourceCulture);
            }
        }
        
        internal static string acqCheckDeviceInfo {
            get {
                return ResourceManager.GetString("acqCheckDeviceInfo", resourceCulture);
            }
        }
        
        internal static string acrCheckFeatureFile {
            get {
                return ResourceManager.GetString("acrCheckFeatureFile", resourceCulture);
            }
        }
        
        internal static string actResetPrinter {
            get {
                return ResourceManager.GetString("actResetPrinter", resourceCulture);
            }
        }
        
        internal static string acuUseSameFileMulti_OneProjectFile {
            get {
                return ResourceManager.GetString("acuUseSameFileMulti_OneProjectFile", resourceCulture);
            }
        }
        
        internal static string acvConnectOneDevice {
            get {
                return ResourceManager.GetString("acvConnectOneDevice", resourceCulture);
            }
        }
        
        internal static string acwCheckPolicy {
            get {
                return ResourceManager.GetString("acwCheckPolicy", resourceCulture);
            }
        }
        
        internal static string acxUseSingleDevice {
            get {
                return ResourceManager.GetString("acxUseSingleDevice", resourceCulture);
            }
        }
        
        internal static string acyEnableLabelPrinting {
            get {
                return ResourceManager.GetString("acyEnableLabelPrinting", resourceCulture);
            }
        }
        
        internal static string aczSetPreferedCultureUI {
            get {
                return ResourceManager.GetString("aczSetPreferedCultureUI", resourceCulture);
            }
        }
        
        internal static string adaRetryVerification {
            get {
                return ResourceManager.GetString("adaRetryVerification", resourceCulture);
            }
        }
        
        internal static string adbRetryOperation {
            get {
                return ResourceManager.GetString("adbRetryOperation", resourceCulture);
            }
        }
        
        internal static string adcCheckFileExists {
            get {
                return ResourceManager.GetString("adcCheckFileExists", resourceCulture);
            }
        }
        
        internal static string adeCheckConfiguredPath {
            get {
                return ResourceManager.GetString("adeCheckConfiguredPath", resourceCulture);
            }
        }
        
        internal static string adfCheckFolderPermissions {
            get {
                return ResourceManager.GetString("adfCheckFolderPermissions", resourceCulture);
            }
        }
        
        internal static string adgCheckIfPrinterConnectionAvailable {
            get {
                return ResourceManager.GetString("adgCheckIfPrinterConnectionAvailable", resourceCulture);
            }
        }
        
        internal static string adhUseOtherConfigFolder {
            get {
                return ResourceManager.GetString("adhUseOtherConfigFolder", resourceCulture);
            }
        }
        
        internal static string adiProvideConfig {
            get {
                return ResourceManager.GetString("adiProvideConfig", resourceCulture);
            }
        }
        
        internal static string adjFillMandatoryFields {
            get {
                return ResourceManager.GetString("adjFillMandatoryFields", resourceCulture);
            }
        }
        
        internal static string adkProvideOwnConfig {
            get {
                return ResourceManager.GetString("adkProvideOwnConfig", resourceCulture);
            }
        }
        
        internal static string adlChooseConfiguration {
            get {
                return ResourceManager.GetString("adlChooseConfiguration", resourceCulture);
            }
        }
        
        internal static string admConfigureBarcodeReadingFolder {
            get {
                return ResourceManager.GetString("admConfigureBarcodeReadingFolder", resourceCulture);
            }
        }
        
        internal static string adnConfigureLabelDataFolder {
            get {
                return ResourceManager.GetString("adnConfigureLabelDataFolder", resourceCulture);
            }
        }
        
        internal static string adoSelectLabelContentItem {
            get {
                return ResourceManager.GetString("adoSelectLabelContentItem", resourceCulture);
            }
        }
        
        internal static string adpInstallPrinter {
            get {
                return ResourceManager.GetString("adpInstallPrinter", resourceCulture);
            }
        }
        
        internal static string adqSelectPrinter {
            get {
                return ResourceManager.GetString("adqSelectPrinter", resourceCulture);
            }
        }
        
        internal static string adrProvideValidSchedulerFile {
            get {
                return ResourceManager.GetString("adrProvideValidSchedulerFile", resourceCulture);
            }
        }
        
        internal static string adsInstallSelectedPrinter {
            get {
                return ResourceManager.GetString("adsInstallSelectedPrinter", resourceCulture);
            }
        }
        
        internal static string adtConnectSelectedPrinter {
            get {
                return ResourceManager.GetString("adtConnectSelectedPrinter", resourceCulture);
            }
        }
        
        internal static string aduConfigureSupportedDevicesFilePath {
            get {
                return ResourceManager.GetString("aduConfigureSupportedDevicesFilePath", resourceCulture);
            }
        }
        
        internal static string advProvideValidSupportedDevicesFile {
            get {
                return ResourceManager.GetString("advProvideValidSupportedDevicesFile", resourceCulture);
            }
        }
        
        internal static string adwRemoveDaliFactoryNew {
            get {
                return ResourceManager.GetString("adwRemoveDaliFactoryNew", resourceCulture);
            }
        }
        
        internal static string adxProvideValidProtocol {
            get {
                return ResourceManager.GetString("adxProvideValidProtocol", resourceCulture);
            }
        }
        
        internal static string adyDisableSingleIdentify {
            get {
                return ResourceManager.GetString("adyDisableSingleIdentify", resourceCulture);
            }
        }
        
        internal static string adzEnableCommissionAll {
            get {
                return ResourceManager.GetString("adzEnableCommissionAll", resourceCulture);
            }
        }
    }
}
