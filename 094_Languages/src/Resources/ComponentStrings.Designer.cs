namespace Languages.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ComponentStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ComponentStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Languages.ComponentStrings", typeof(ComponentStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BarcodeScanning_FilesWithDifferentExtensionAreFound {
            get {
                return ResourceManager.GetString("BarcodeScanning_FilesWithDifferentExtensionAreFound", resourceCulture);
            }
        }
        
        public static string BarcodeScanning_ScannedFileDoesNotExist {
            get {
                return ResourceManager.GetString("BarcodeScanning_ScannedFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_CheckIfDevicePresentActivity_NoDeviceFound {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_CheckIfDevicePresentActivity_NoDeviceFound", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_FinalizeCommunicationActivity_Failed {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_FinalizeCommunicationActivity_Failed", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_IdenticalDeviceComparisonActivity_DeviceNotMatchingError {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_IdenticalDeviceComparisonActivity_DeviceNotMatchingError" +
                        "", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_IdentifyDeviceActivity_SupportsWriteProtectionError {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_IdentifyDeviceActivity_SupportsWriteProtectionError", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_InitializeCommunicationActivity_Failure {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_InitializeCommunicationActivity_Failure", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_InitializeCommunicationActivity_IdentificationErrorUnsupportedDevice {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_InitializeCommunicationActivity_IdentificationErrorUnsupp" +
                        "ortedDevice", resourceCulture);
            }
        }
        
        public static string DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure {
            get {
                return ResourceManager.GetString("DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure", resourceCulture);
            }
        }
        
        public static string ErrorDialog_Close {
            get {
                return ResourceManager.GetString("ErrorDialog_Close", resourceCulture);
            }
        }
        
        public static string ErrorDialog_Error {
            get {
                return ResourceManager.GetString("ErrorDialog_Error", resourceCulture);
            }
        }
        
        public static string ErrorDialog_ErrorLogPath {
            get {
                return ResourceManager.GetString("ErrorDialog_ErrorLogPath", resourceCulture);
            }
        }
        
        public static string ErrorDialog_SendLog {
            get {
                return ResourceManager.GetString("ErrorDialog_SendLog", resourceCulture);
            }
        }
        
        public static string ErrorDialog_ShowLog {
            get {
                return ResourceManager.GetString("ErrorDialog_ShowLog", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ConvertFeatureDataActivity_InterfacesFailure {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ConvertFeatureDataActivity_InterfacesFailure", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ConvertFeatureDataActivity_UnknownFeaturesInFile {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ConvertFeatureDataActivity_UnknownFeaturesInFile", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_FeatureCompletenessActivity_DimmingInterfaceMissingFeatures {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_FeatureCompletenessActivity_DimmingInterfaceMissingFea" +
                        "tures", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_HandleWELVILORActivity_Device_Welvilor_Initialization_Failed {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_HandleWELVILORActivity_Device_Welvilor_Initialization_Failed", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_HandleWELVILORActivity_Error {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_HandleWELVILORActivity_Error", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_HandleWELVILORActivity_Failure {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_HandleWELVILORActivity_Failure", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_HandleWELVILORActivity_WELVILOR_Is_Not_Enabled_In_Connected_Device {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_HandleWELVILORActivity_WELVILOR_Is_Not_Enabled_In_Connected_Dev" +
                        "ice", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_HandleWELVILORActivity_PasswordNotRequired {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_HandleWELVILORActivity_PasswordNotRequired", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_LoadProjectFileActivity_CannotConvertFile {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_LoadProjectFileActivity_CannotConvertFile", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_LoadProjectFileActivity_WrongFileOrCorrupt {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_LoadProjectFileActivity_WrongFileOrCorrupt", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileChosenMessage {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileChosenMessage", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileNotOpened {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileNotOpened", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid" +
                        "", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_VerifyFeatureDataActivity_NoFeaturesToVerify {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_VerifyFeatureDataActivity_NoFeaturesToVerify", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_WriteFeatureDataActivity_LoadedFeatureDataDoesNotMatchTheDevice {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_WriteFeatureDataActivity_LoadedFeatureDataDoesNotMatch" +
                        "TheDevice", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite {
            get {
                return ResourceManager.GetString("FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite", resourceCulture);
            }
        }
        
        public static string FeaturesHandler_InformationStrings_WELVILORInitializationRequired {
            get {
                return ResourceManager.GetString("FeaturesHandler_InformationStrings_WELVILORInitializationRequired", resourceCulture);
            }
        }
        
        public static string GenerateLabelImageActivity_LabelCannotBeCreated {
            get {
                return ResourceManager.GetString("GenerateLabelImageActivity_LabelCannotBeCreated", resourceCulture);
            }
        }
        
        public static string Generic_Button_Abort {
            get {
                return ResourceManager.GetString("Generic_Button_Abort", resourceCulture);
            }
        }
        
        public static string Generic_Button_Cancel {
            get {
                return ResourceManager.GetString("Generic_Button_Cancel", resourceCulture);
            }
        }
        
        public static string Generic_Button_Hide {
            get {
                return ResourceManager.GetString("Generic_Button_Hide", resourceCulture);
            }
        }
        
        public static string Generic_Button_Ignore {
            get {
                return ResourceManager.GetString("Generic_Button_Ignore", resourceCulture);
            }
        }
        
        public static string Generic_Button_No {
            get {
                return ResourceManager.GetString("Generic_Button_No", resourceCulture);
            }
        }
        
        public static string Generic_Button_Ok {
            get {
                return ResourceManager.GetString("Generic_Button_Ok", resourceCulture);
            }
        }
        
        public static string Generic_Button_Retry {
            get {
                return ResourceManager.GetString("Generic_Button_Retry", resourceCulture);
            }
        }
        
        public static string Generic_Button_Show {
            get {
                return ResourceManager.GetString("Generic_Button_Show", resourceCulture);
            }
        }
        
        public static string Generic_Button_Yes {
            get {
                return ResourceManager.GetString("Generic_Button_Yes", resourceCulture);
            }
        }
        
        public static string PrintingActivity_PrintingErrorOccurred {
            get {
                return ResourceManager.GetString("PrintingActivity_PrintingErrorOccurred", resourceCulture);
            }
        }
        
        public static string Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop {
            get {
                return ResourceManager.GetString("Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop", resourceCulture);
            }
        }
        
        public static string Scheduler_Activity_ExecuteScheduleActivity_InvalidSchedulerFile {
            get {
                return ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_InvalidSchedulerFile", resourceCulture);
            }
        }
        
        public static string Scheduler_Activity_LoadScheduleActivity_InvalidSchedulerFile {
            get {
                return ResourceManager.GetString("Scheduler_Activity_LoadScheduleActivity_InvalidSchedulerFile", resourceCulture);
            }
        }
        
        public static string Traceability_Activity_TraceabilityActivity_Failure {
            get {
                return ResourceManager.GetString("Traceability_Activity_TraceabilityActivity_Failure", resourceCulture);
            }
        }
        
        public static string ValidateDirectPrinterActivity_PrinterIsNoLongerConnected {
            get {
                return ResourceManager.GetString("ValidateDirectPrinterActivity_PrinterIsNoLongerConnected", resourceCulture);
            }
        }
        
        public static string Workflow_Configuration_Fail {
            get {
                return ResourceManager.GetString("Workflow_Configuration_Fail", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_CityTouchClientSerializeViewmodelsActivity_SerializationError {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_CityTouchClientSerializeViewmodelsActivity_Serialization" +
                        "Error", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_DaliFactoryNewActivity_ResetFailure {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_DaliFactoryNewActivity_ResetFailure", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_EcoFactorylinkInputExporterActivity_ErrorCreatingExportFile {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_EcoFactorylinkInputExporterActivity_ErrorCreatingExportF" +
                        "ile", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToExportLabelData {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToExportLabelDa" +
                        "ta", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToGenerateLabelData {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToGenerateLabel" +
                        "Data", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_PrepareSystemActivity_DatabaseErrorOccured {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_PrepareSystemActivity_DatabaseErrorOccured", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_PrepareSystemActivity_IncorrectFirmware {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_PrepareSystemActivity_IncorrectFirmware", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_PrepareSystemActivity_IncorrectFirmwareTitle {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_PrepareSystemActivity_IncorrectFirmwareTitle", resourceCulture);
            }
        }
        
        public static string WorkflowCore_Activity_UniqueIdCheckActivity_DeviceAlreadyConfigured {
            get {
                return ResourceManager.GetString("WorkflowCore_Activity_UniqueIdCheckActivity_DeviceAlreadyConfigured", resourceCulture);
            }
        }
    }
}
