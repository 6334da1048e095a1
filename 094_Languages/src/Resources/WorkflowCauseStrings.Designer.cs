namespace Languages.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WorkflowCauseStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WorkflowCauseStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Languages.Resources.WorkflowCauseStrings", typeof(WorkflowCauseStrings).Assembly);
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
        
        internal static string aanPreferencesFileLoadFailure {
            get {
                return ResourceManager.GetString("aanPreferencesFileLoadFailure", resourceCulture);
            }
        }
        
        internal static string aaoInvalidConfigFile {
            get {
                return ResourceManager.GetString("aaoInvalidConfigFile", resourceCulture);
            }
        }
        
        internal static string aapDatabaseError {
            get {
                return ResourceManager.GetString("aapDatabaseError", resourceCulture);
            }
        }
        
        internal static string aaqDataLoggingFileNotAccessible {
            get {
                return ResourceManager.GetString("aaqDataLoggingFileNotAccessible", resourceCulture);
            }
        }
        
        internal static string aarDataLoggingFileAlreadyExists {
            get {
                return ResourceManager.GetString("aarDataLoggingFileAlreadyExists", resourceCulture);
            }
        }
        
        internal static string aasDeviceInfoMismatch {
            get {
                return ResourceManager.GetString("aasDeviceInfoMismatch", resourceCulture);
            }
        }
        
        internal static string aatFeatureMismatch {
            get {
                return ResourceManager.GetString("aatFeatureMismatch", resourceCulture);
            }
        }
        
        internal static string aavLabelPrinterOperationFailure {
            get {
                return ResourceManager.GetString("aavLabelPrinterOperationFailure", resourceCulture);
            }
        }
        
        internal static string aawLabelPrinterFailure {
            get {
                return ResourceManager.GetString("aawLabelPrinterFailure", resourceCulture);
            }
        }
        
        internal static string aaxLabelPrinterPausedErrorState {
            get {
                return ResourceManager.GetString("aaxLabelPrinterPausedErrorState", resourceCulture);
            }
        }
        
        internal static string aayIdenticalDevicesNotIdentical {
            get {
                return ResourceManager.GetString("aayIdenticalDevicesNotIdentical", resourceCulture);
            }
        }
        
        internal static string aazCollisionOnShortAddress {
            get {
                return ResourceManager.GetString("aazCollisionOnShortAddress", resourceCulture);
            }
        }
        
        internal static string abaMultipleDevicesConnected {
            get {
                return ResourceManager.GetString("abaMultipleDevicesConnected", resourceCulture);
            }
        }
        
        internal static string abbPolicyError {
            get {
                return ResourceManager.GetString("abbPolicyError", resourceCulture);
            }
        }
        
        internal static string abcDataLoggingNotSupportedWithMultiDevice {
            get {
                return ResourceManager.GetString("abcDataLoggingNotSupportedWithMultiDevice", resourceCulture);
            }
        }
        
        internal static string abdLabelPrintingNotEnabled {
            get {
                return ResourceManager.GetString("abdLabelPrintingNotEnabled", resourceCulture);
            }
        }
        
        internal static string abeCultureMappingError {
            get {
                return ResourceManager.GetString("abeCultureMappingError", resourceCulture);
            }
        }
        
        internal static string abfVerificationFailed {
            get {
                return ResourceManager.GetString("abfVerificationFailed", resourceCulture);
            }
        }
        
        internal static string abgInstallationFolderIsUsed {
            get {
                return ResourceManager.GetString("abgInstallationFolderIsUsed", resourceCulture);
            }
        }
        
        internal static string abhConfigIsNotProvided {
            get {
                return ResourceManager.GetString("abhConfigIsNotProvided", resourceCulture);
            }
        }
        
        internal static string abiMandatoryFieldsMissing {
            get {
                return ResourceManager.GetString("abiMandatoryFieldsMissing", resourceCulture);
            }
        }
        
        internal static string abjConfigTemplateIsUsed {
            get {
                return ResourceManager.GetString("abjConfigTemplateIsUsed", resourceCulture);
            }
        }
        
        internal static string abkConfigurationChoiceError {
            get {
                return ResourceManager.GetString("abkConfigurationChoiceError", resourceCulture);
            }
        }
        
        internal static string ablBarcodeReadingFolderNotFound {
            get {
                return ResourceManager.GetString("ablBarcodeReadingFolderNotFound", resourceCulture);
            }
        }
        
        internal static string abmBarcodeReadingFolderNotSet {
            get {
                return ResourceManager.GetString("abmBarcodeReadingFolderNotSet", resourceCulture);
            }
        }
        
        internal static string abnLabelDataFolderNotSet {
            get {
                return ResourceManager.GetString("abnLabelDataFolderNotSet", resourceCulture);
            }
        }
        
        internal static string aboNoLabelContentItemSelected {
            get {
                return ResourceManager.GetString("aboNoLabelContentItemSelected", resourceCulture);
            }
        }
        
        internal static string abpNoPrinterInstalled {
            get {
                return ResourceManager.GetString("abpNoPrinterInstalled", resourceCulture);
            }
        }
        
        internal static string abqPrinterNotSelected {
            get {
                return ResourceManager.GetString("abqPrinterNotSelected", resourceCulture);
            }
        }
        
        internal static string abrSchedulerFilePathNotFound {
            get {
                return ResourceManager.GetString("abrSchedulerFilePathNotFound", resourceCulture);
            }
        }
        
        internal static string absSchedulerFileWrongOrCorrupt {
            get {
                return ResourceManager.GetString("absSchedulerFileWrongOrCorrupt", resourceCulture);
            }
        }
        
        internal static string abtSelectedPrinterNotInstalled {
            get {
                return ResourceManager.GetString("abtSelectedPrinterNotInstalled", resourceCulture);
            }
        }
        
        internal static string abuSelectedPrinterNotConnected {
            get {
                return ResourceManager.GetString("abuSelectedPrinterNotConnected", resourceCulture);
            }
        }
        
        internal static string abvSupportedDevicesFilePathNotFound {
            get {
                return ResourceManager.GetString("abvSupportedDevicesFilePathNotFound", resourceCulture);
            }
        }
        
        internal static string abwSupportedDevicesFileWrongOrCorrupt {
            get {
                return ResourceManager.GetString("abwSupportedDevicesFileWrongOrCorrupt", resourceCulture);
            }
        }
        
        internal static string abxUnableToCreateDataLoggingFolder {
            get {
                return ResourceManager.GetString("abxUnableToCreateDataLoggingFolder", resourceCulture);
            }
        }
        
        internal static string abyDataLoggingFolderNotAccessible {
            get {
                return ResourceManager.GetString("abyDataLoggingFolderNotAccessible", resourceCulture);
            }
        }
        
        internal static string abzUnableToCreateLabelDataFolder {
            get {
                return ResourceManager.GetString("abzUnableToCreateLabelDataFolder", resourceCulture);
            }
        }
        
        internal static string acaWorkflowFileCouldNotBeParsed {
            get {
                return ResourceManager.GetString("acaWorkflowFileCouldNotBeParsed", resourceCulture);
            }
        }
        
        internal static string acbWorkflowFileNotFound {
            get {
                return ResourceManager.GetString("acbWorkflowFileNotFound", resourceCulture);
            }
        }
        
        internal static string accWorkflowFilePathNotFound {
            get {
                return ResourceManager.GetString("accWorkflowFilePathNotFound", resourceCulture);
            }
        }
        
        internal static string acdCommissionAllConflictsWithDaliFactoryNew {
            get {
                return ResourceManager.GetString("acdCommissionAllConflictsWithDaliFactoryNew", resourceCulture);
            }
        }
        
        internal static string aceEcoFactoryLinkPathDoesNotExist {
            get {
                return ResourceManager.GetString("aceEcoFactoryLinkPathDoesNotExist", resourceCulture);
            }
        }
        
        internal static string acfInvalidProtocolProvided {
            get {
                return ResourceManager.GetString("acfInvalidProtocolProvided", resourceCulture);
            }
        }
        
        internal static string acgMultipleDevicesConflictsWithSingleIdentify {
            get {
                return ResourceManager.GetString("acgMultipleDevicesConflictsWithSingleIdentify", resourceCulture);
            }
        }
        
        internal static string achMultipleDevicesConflictsWithVerify {
            get {
                return ResourceManager.GetString("achMultipleDevicesConflictsWithVerify", resourceCulture);
            }
        }
        
        internal static string aciWriteFailed {
            get {
                return ResourceManager.GetString("aciWriteFailed", resourceCulture);
            }
        }
    }
}
