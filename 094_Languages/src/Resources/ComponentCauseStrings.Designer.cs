namespace Languages.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ComponentCauseStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ComponentCauseStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Languages.Resources.ComponentCauseStrings", typeof(ComponentCauseStrings).Assembly);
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
        
        internal static string aaaPrinterIsNoLongerConnected {
            get {
                return ResourceManager.GetString("aaaPrinterIsNoLongerConnected", resourceCulture);
            }
        }
        
        internal static string aabSerializationFailed {
            get {
                return ResourceManager.GetString("aabSerializationFailed", resourceCulture);
            }
        }
        
        internal static string aacResetFailed {
            get {
                return ResourceManager.GetString("aacResetFailed", resourceCulture);
            }
        }
        
        internal static string aadExportFileCannotBeCreated {
            get {
                return ResourceManager.GetString("aadExportFileCannotBeCreated", resourceCulture);
            }
        }
        
        internal static string aaeLabelDataCannotBeSaved {
            get {
                return ResourceManager.GetString("aaeLabelDataCannotBeSaved", resourceCulture);
            }
        }
        
        internal static string aafLabelDataDirectoryDoesNotExist {
            get {
                return ResourceManager.GetString("aafLabelDataDirectoryDoesNotExist", resourceCulture);
            }
        }
        
        internal static string aagSharedAddressAlreadyConfigured {
            get {
                return ResourceManager.GetString("aagSharedAddressAlreadyConfigured", resourceCulture);
            }
        }
        
        internal static string xzOnlyOneExtensionTypeAllowed {
            get {
                return ResourceManager.GetString("xzOnlyOneExtensionTypeAllowed", resourceCulture);
            }
        }
        
        internal static string yaScannedFileDoesNotExist {
            get {
                return ResourceManager.GetString("yaScannedFileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string ybNoDeviceConnected {
            get {
                return ResourceManager.GetString("ybNoDeviceConnected", resourceCulture);
            }
        }
        
        internal static string ycDeviceCommunicationNotFinalized {
            get {
                return ResourceManager.GetString("ycDeviceCommunicationNotFinalized", resourceCulture);
            }
        }
        
        internal static string ydDeviceLeftInAnInvalidState {
            get {
                return ResourceManager.GetString("ydDeviceLeftInAnInvalidState", resourceCulture);
            }
        }
        
        internal static string yeUnexpectedNumberOfDevices {
            get {
                return ResourceManager.GetString("yeUnexpectedNumberOfDevices", resourceCulture);
            }
        }
        
        internal static string yfUnexpectedDeviceConnected {
            get {
                return ResourceManager.GetString("yfUnexpectedDeviceConnected", resourceCulture);
            }
        }
        
        internal static string ygNoDeviceConnected {
            get {
                return ResourceManager.GetString("ygNoDeviceConnected", resourceCulture);
            }
        }
        
        internal static string yhNoSupportedDevicesInConfiguration {
            get {
                return ResourceManager.GetString("yhNoSupportedDevicesInConfiguration", resourceCulture);
            }
        }
        
        internal static string yiDeviceInWriteProtection {
            get {
                return ResourceManager.GetString("yiDeviceInWriteProtection", resourceCulture);
            }
        }
        
        internal static string yjDeviceCommunicationLost {
            get {
                return ResourceManager.GetString("yjDeviceCommunicationLost", resourceCulture);
            }
        }
        
        internal static string ykDeviceNotDiscovered {
            get {
                return ResourceManager.GetString("ykDeviceNotDiscovered", resourceCulture);
            }
        }
        
        internal static string ylUnsupportedDevice {
            get {
                return ResourceManager.GetString("ylUnsupportedDevice", resourceCulture);
            }
        }
        
        internal static string ymUnexpectedDeviceCommunicationState {
            get {
                return ResourceManager.GetString("ymUnexpectedDeviceCommunicationState", resourceCulture);
            }
        }
        
        internal static string yoResetFailedFewOperationsOnDevice {
            get {
                return ResourceManager.GetString("yoResetFailedFewOperationsOnDevice", resourceCulture);
            }
        }
        
        internal static string yqFeatureFileIncorrectRequestedInterfaces {
            get {
                return ResourceManager.GetString("yqFeatureFileIncorrectRequestedInterfaces", resourceCulture);
            }
        }
        
        internal static string yrNoSupportedDevicesInFeatureFile {
            get {
                return ResourceManager.GetString("yrNoSupportedDevicesInFeatureFile", resourceCulture);
            }
        }
        
        internal static string ysRegisterFeaturesInACombinedFeatureFile {
            get {
                return ResourceManager.GetString("ysRegisterFeaturesInACombinedFeatureFile", resourceCulture);
            }
        }
        
        internal static string ytFeaturesFileContainsInvalidData {
            get {
                return ResourceManager.GetString("ytFeaturesFileContainsInvalidData", resourceCulture);
            }
        }
        
        internal static string yuDimmingInterfaceMissingFeatures {
            get {
                return ResourceManager.GetString("yuDimmingInterfaceMissingFeatures", resourceCulture);
            }
        }
        
        internal static string yvDeviceWelvilorStateInvalid {
            get {
                return ResourceManager.GetString("yvDeviceWelvilorStateInvalid", resourceCulture);
            }
        }
        
        internal static string ywWelvilorPasswordOfAocInvalid {
            get {
                return ResourceManager.GetString("ywWelvilorPasswordOfAocInvalid", resourceCulture);
            }
        }
        
        internal static string yxDeviceWelvilorStateInvalid {
            get {
                return ResourceManager.GetString("yxDeviceWelvilorStateInvalid", resourceCulture);
            }
        }
        
        internal static string yyDeviceWelvilorStateInvalid {
            get {
                return ResourceManager.GetString("yyDeviceWelvilorStateInvalid", resourceCulture);
            }
        }
        
        internal static string yzDeviceWelvilorStateInvalid {
            get {
                return ResourceManager.GetString("yzDeviceWelvilorStateInvalid", resourceCulture);
            }
        }
        
        internal static string zaPasswordNotRequired {
            get {
                return ResourceManager.GetString("zaPasswordNotRequired", resourceCulture);
            }
        }
        
        internal static string zbNonExistentMulti_OneProjectFileFile {
            get {
                return ResourceManager.GetString("zbNonExistentMulti_OneProjectFileFile", resourceCulture);
            }
        }
        
        internal static string zcInvalidOrCorruptedMulti_OneProjectFileFile {
            get {
                return ResourceManager.GetString("zcInvalidOrCorruptedMulti_OneProjectFileFile", resourceCulture);
            }
        }
        
        internal static string zdFeaturesFileWithFeaturesDisabledWhenReadingDevice {
            get {
                return ResourceManager.GetString("zdFeaturesFileWithFeaturesDisabledWhenReadingDevice", resourceCulture);
            }
        }
        
        internal static string zeFilterFileError {
            get {
                return ResourceManager.GetString("zeFilterFileError", resourceCulture);
            }
        }
        
        internal static string zfFilterFileError {
            get {
                return ResourceManager.GetString("zfFilterFileError", resourceCulture);
            }
        }
        
        internal static string zgFeatureIdNotFound {
            get {
                return ResourceManager.GetString("zgFeatureIdNotFound", resourceCulture);
            }
        }
        
        internal static string zhFeatureIdDuplicatesFound {
            get {
                return ResourceManager.GetString("zhFeatureIdDuplicatesFound", resourceCulture);
            }
        }
        
        internal static string ziFeaturesOverlap {
            get {
                return ResourceManager.GetString("ziFeaturesOverlap", resourceCulture);
            }
        }
        
        internal static string zjNonExistentFeatureFile {
            get {
                return ResourceManager.GetString("zjNonExistentFeatureFile", resourceCulture);
            }
        }
        
        internal static string zkInvalidFeatureFilePath {
            get {
                return ResourceManager.GetString("zkInvalidFeatureFilePath", resourceCulture);
            }
        }
        
        internal static string zlUnsupportedFeature {
            get {
                return ResourceManager.GetString("zlUnsupportedFeature", resourceCulture);
            }
        }
        
        internal static string zmInvalidOrCorruptedFeatureFile {
            get {
                return ResourceManager.GetString("zmInvalidOrCorruptedFeatureFile", resourceCulture);
            }
        }
        
        internal static string znIdentificationFailed {
            get {
                return ResourceManager.GetString("znIdentificationFailed", resourceCulture);
            }
        }
        
        internal static string zoFailedToReadFeatureFromDevice {
            get {
                return ResourceManager.GetString("zoFailedToReadFeatureFromDevice", resourceCulture);
            }
        }
        
        internal static string zpDeviceLeftInAnInvalidState {
            get {
                return ResourceManager.GetString("zpDeviceLeftInAnInvalidState", resourceCulture);
            }
        }
        
        internal static string zqDeviceLeftInAnInvalidState {
            get {
                return ResourceManager.GetString("zqDeviceLeftInAnInvalidState", resourceCulture);
            }
        }
        
        internal static string zrDeviceLeftInAnInvalidState {
            get {
                return ResourceManager.GetString("zrDeviceLeftInAnInvalidState", resourceCulture);
            }
        }
        
        internal static string zsVerificationFailed {
            get {
                return ResourceManager.GetString("zsVerificationFailed", resourceCulture);
            }
        }
        
        internal static string ztNoFeaturesWithValue {
            get {
                return ResourceManager.GetString("ztNoFeaturesWithValue", resourceCulture);
            }
        }
        
        internal static string zuAOCDimmingInterfaceWithoutDevice {
            get {
                return ResourceManager.GetString("zuAOCDimmingInterfaceWithoutDevice", resourceCulture);
            }
        }
        
        internal static string zvLabelCannotBeCreated {
            get {
                return ResourceManager.GetString("zvLabelCannotBeCreated", resourceCulture);
            }
        }
        
        internal static string zwPrintingErrorOccurred {
            get {
                return ResourceManager.GetString("zwPrintingErrorOccurred", resourceCulture);
            }
        }
        
        internal static string zxSchedulerFileMayCompileAnInfiniteLoop {
            get {
                return ResourceManager.GetString("zxSchedulerFileMayCompileAnInfiniteLoop", resourceCulture);
            }
        }
        
        internal static string zyFileStructureIsPossiblyInvalid {
            get {
                return ResourceManager.GetString("zyFileStructureIsPossiblyInvalid", resourceCulture);
            }
        }
        
        internal static string zzSFTPSettingsInvalid {
            get {
                return ResourceManager.GetString("zzSFTPSettingsInvalid", resourceCulture);
            }
        }
    }
}
