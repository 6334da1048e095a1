/*
 * Builds, once, the tables that put error numbers in front of message texts and that link messages
 * to causes and solutions. The static constructor fills three lists of message texts, then
 * addErrorCodes numbers them into one shared dictionary: component messages first, then workflow,
 * then MultiOneBasic. When the same text is in more than one list, the earlier list's number is
 * kept. PrefixWithErrorNumber reads that dictionary, and GetAllErrorCodeSolutions returns the
 * fixed list of ErrorCodeSolution records. GetEnglishResourceTextFromResource does not use these
 * tables; it turns a resource key name into its en-US text.
 */
using System.Collections.Generic;

using Languages.Resources;

namespace Languages
{
    /// <summary>
    /// Every member here relies on the static constructor having filled the readonly fields. The
    /// runtime runs that constructor before the first access to any static member, so callers need
    /// no setup call. If the constructor throws, every later access to the class fails with a
    /// TypeInitializationException.
    /// </summary>
    public static class Languages
    {
        private const int START_AT_100 = 100;
        private const int START_AT_200 = 200;
        private const int START_AT_300 = 300;

        /// <summary>
        /// Returns the list instance itself, not a copy, so a change made through this property is
        /// seen by every other reader. Such a change never alters error numbers, because _errors
        /// was filled from these lists once, in the static constructor.
        /// </summary>
        internal static List<string> WorkflowStringErrors { get { return _workflowStringsErrors; } }
        /// <summary>
        /// Shares the component list instance in the same way. The order of this list fixes the
        /// number each component message receives.
        /// </summary>
        internal static List<string> ComponentStringsErrors { get { return _componentStringsErrors; } }
        /// <summary>
        /// Returns the MultiOneBasic list instance, which was numbered last. A text it shares with
        /// an earlier list keeps the earlier list's number.
        /// </summary>
        internal static List<string> MultiOneBasicStringsErrors { get { return _multiOneBasicStringsErrors; } }
        /// <summary>
        /// Maps a message's exact text, as read from the resource properties when the static
        /// constructor ran, to its error number. Only addErrorCodes writes to it, and only
        /// PrefixWithErrorNumber reads it. Matching uses the default ordinal, case-sensitive string
        /// comparison. So a message formatted with arguments, or read later in another culture, is
        /// not found and gets no number.
        /// </summary>
        static readonly Dictionary<string, int> _errors;

        /// <summary>
        /// List of errors coming from Workflow language.resx
        /// </summary>
        private static readonly List<string> _workflowStringsErrors;

        /// <summary>
        /// List of errors coming from Component language.resx
        /// </summary>
        private static readonly List<string> _componentStringsErrors;

        /// <summary>
        /// List of errors coming from MultiOneBasic language.resx
        /// </summary>
        private static readonly List<string> _multiOneBasicStringsErrors;

        /// <summary>
        /// List of links between error codes and their solutions
        /// </summary>
        private static readonly List<ErrorCodeSolution> _errorCodeSolutions;

        /// <summary>
        /// Returns msg with its error number in front when msg exactly equals one of the numbered
        /// texts, and returns msg unchanged otherwise. For illustration, if the text "Read failed"
        /// had been stored with number 205, the result would be "205: Read failed". A null msg
        /// makes the Dictionary lookup throw ArgumentNullException.
        /// </summary>
        public static string PrefixWithErrorNumber(string msg){
            // Passes the shared _errors dictionary to the helper. That helper takes any
            // IDictionary and holds no state of its own.
            var result = getTextWithInsertedErrorCode(msg, _errors);
            return result;
        }

        /// <summary>
        /// Takes a resource key name, not a message text, and returns its en-US text.
        /// ComponentStrings is searched before WorkflowStrings, so when both define the key, the
        /// component text wins. MultiOneBasicStrings is not searched, so its keys come back as the
        /// bare name. A null resourceName makes ResourceManager.GetString throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetEnglishResourceTextFromResource(string resourceName){
            // Holds the result of whichever lookup ran last. That lets both lookups share one exit
            // test without a second variable.
            string result;

            // Asking for en-US explicitly makes the result independent of the thread's current UI
            // culture. ResourceManager falls back through en-US, then en, then the neutral
            // resources, so a key with no English-specific entry still returns the default text. A
            // new CultureInfo is created on each call.
            result = ComponentStrings.ResourceManager.GetString(resourceName, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
            // A null, empty or whitespace-only value counts as not found here. Such a value moves
            // the search on to the next resource set instead of being returned.
            if (!string.IsNullOrWhiteSpace(result))
            {
                // The first non-blank hit ends the search, so the WorkflowStrings lookup below
                // runs only when the component set has no usable text.
                return result;
            }

            // Second and last source, tried only after ComponentStrings gave no usable text. It
            // uses the same en-US culture, so fallback behaves the same in both sets.
            result = WorkflowStrings.ResourceManager.GetString(resourceName, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
            // Applies the same blank-means-missing rule as the component check above. A
            // whitespace-only workflow resource therefore also falls through to the key name.
            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            // Returning the key name means a non-null name always yields a non-null string. The
            // caller cannot tell a missing key from a resource whose text equals its own name.
            return resourceName; //Return key name when not found
        }

        /// <summary>
        /// Returns al links between error code and the solution for that error code
        /// </summary>
        public static List<ErrorCodeSolution> GetAllErrorCodeSolutions()
        {
            // Returns the single list built in the static constructor, not a copy. Every caller
            // shares it, so an entry added or removed by one caller is seen by all later callers.
            // One message text can be in several records, and one pair of leading integers can
            // occur more than once.
            return _errorCodeSolutions;
        }

        /// <summary>
        /// Numbers the entries of errorList in order, starting at startAt and adding
        /// ConstantPool.GetInt(156) after every entry. Skipped entries also move the counter, so a
        /// number stays tied to the entry's position in its list, and inserting an entry shifts
        /// every later number. For illustration, with a start of 200 and a step of 1, entries A, B,
        /// A get 200 and 201; the second A's 202 goes to no text.
        /// </summary>
        private static void addErrorCodes(List<string> errorList, int startAt)
        {
            // The running number for the next entry. It is local to the call, so each call starts
            // fresh at its own startAt and does not continue from the previous list.
            int i = startAt;
            // Visits entries in list order. That order, and not the resource names, decides each
            // number.
            foreach (var errorMessage in errorList){
                // Keeps the number first given to a text and skips later copies. Without this
                // check, Dictionary.Add would throw ArgumentException on a repeated text, inside
                // the static constructor, and the whole class would then fail with
                // TypeInitializationException. Because of this check, the call order at the end of
                // the static constructor decides which list owns a shared text.
                if(!_errors.ContainsKey(errorMessage)){
                    // Stores the current number for a text seen for the first time. A null text
                    // would make ContainsKey throw before this line is reached.
                    _errors.Add(errorMessage, i);
                }
                // The step is applied outside the if, so a duplicate still uses up its number.
                // Later entries keep the same numbers whether or not an earlier entry was a
                // duplicate.
                i += ConstantPool.GetInt(156);
            }
        }

        /// <summary>
        /// Looks key up in the given dictionary and builds the prefixed text: the number, a colon,
        /// a space, then the original text. For illustration, key "Write failed" stored as 310
        /// gives "310: Write failed". The method does not change the dictionary.
        /// </summary>
        private static string getTextWithInsertedErrorCode(string key, IDictionary<string, int> errorCodeDictionary)
        {
            // The ContainsKey test comes first so that an unknown text returns unchanged rather
            // than making the indexer throw KeyNotFoundException.
            if (errorCodeDictionary.ContainsKey(key))
            {
                // The indexer runs only after ContainsKey succeeded, so it cannot throw here. The
                // int is formatted with the current culture, which for a plain integer adds no
                // group separators.
                return string.Format("{0}: {1}", errorCodeDictionary[key], key);
            }
            // A text with no number passes through unchanged. That includes every message that is
            // not in the three lists, such as texts already prefixed by an earlier call.
            return key;
        }

        /// <summary>
        /// Runs once, before the first use of the class. The steps must come in this order: the
        /// dictionary is created first, then the three lists, then the solution records, and
        /// numbering runs last. Numbering runs last because addErrorCodes reads the lists and
        /// writes the dictionary. Resource property values are read here, so the culture in effect
        /// at this moment fixes every text used as a key.
        /// </summary>
        static Languages()
        {
            // Must exist before the addErrorCodes calls below, which write into it. Being
            // readonly, it can be assigned only here, although its contents stay changeable.
            _errors = new Dictionary<string, int>();

            // Workflow texts are numbered from ConstantPool.GetInt(71), after the component list
            // has been numbered. The position of each entry fixes its number. Appending at the end
            // keeps existing numbers; inserting, removing or reordering shifts every later one. A
            // text also found in the component list keeps its component number.
            _workflowStringsErrors = new List<string>{
                WorkflowStrings.DataLoggingView_FileAlreadyExists,
                WorkflowStrings.DataLoggingView_AppdingToFileFailed,
                WorkflowStrings.DataLoggingView_SavingFailed,
                WorkflowStrings.DataLoggingView_NotValidXml,
                WorkflowStrings.PrepareSystemView_DataLoggingNotSupportedWithMultiDevice,
                WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithVerifyWithoutCommissionAll,
                WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithSingleIdentify,
                WorkflowStrings.WorkflowFileValidator_CommissionAllConflictsWithDaliFactoryNew,
                WorkflowStrings.WorkflowFileValidator_InvalidProtocolProvided,
                WorkflowStrings.WorkflowFileValidator_EcoFactoryLinkPathDoesNotExist,
                WorkflowStrings.WorkflowCore_WorkflowFileCouldNotBeParsed,
                WorkflowStrings.WorkflowConfigurator_SupportedDevicesFileNotFound,
                WorkflowStrings.WorkflowConfigurator_SupportedDevicesFilePathNotFound,
                WorkflowStrings.WorkflowConfigurator_SupportedDevicesFileWrongOrCorrupt,
                WorkflowStrings.WorkflowConfigurator_SchedulerFilePathNotFound,
                WorkflowStrings.WorkflowConfigurator_SchedulerFileWrongOrCorrupt,
                WorkflowStrings.WorkflowConfigurator_UnableToCreateLabelDataFolder,
                WorkflowStrings.WorkflowConfigurator_LabelDataFolderNotSet,
                WorkflowStrings.WorkflowConfigurator_BarcodeReadingFeaturesFilesFolderNotSet,
                WorkflowStrings.WorkflowConfigurator_BarcodeReadingFeaturesFilesFolderNotFound,
                WorkflowStrings.WorkflowConfigurator_UnableToCreateDataLoggingFileDataFolder,
                WorkflowStrings.WorkflowConfigurator_DataLoggingFolderNotSet,
                WorkflowStrings.WorkflowFileParser_WorkflowFileNotFound,
                WorkflowStrings.WorkflowFileParser_WorkflowFilePathNotFound,
                WorkflowStrings.ConfigFileErrorView_InvalidConfigFileLoaded,
                WorkflowStrings.DatabaseErrorView_DatabaseError,
                WorkflowStrings.DeviceInfoMismatchErrorView_DeviceInfoMismatchError,
                WorkflowStrings.FeatureDataDoesNotMatchDeviceView_FeatureDataDoesNotMatchDevice,
                WorkflowStrings.FinalizingCommunicationErrorView_FinalizeCommunicationFailed,
                WorkflowStrings.IdentificationCollisionOnShortAddressView_CollisionNotification,
                WorkflowStrings.IdentificationErrorMultipleDevicesView_MultipleDevicesConnected,
                WorkflowStrings.ReadErrorView_ReadFailed,
                WorkflowStrings.SystemErrorView_SystemError,
                WorkflowStrings.WriteErrorView_WriteFailed,
                WorkflowStrings.FeatureMismatchErrorView_FeatureDifferenceMessage,
                WorkflowStrings.WorkflowConfigTemplateIsUsed,
                WorkflowStrings.WorkflowConfigIsNotProvided,
                WorkflowStrings.WorkflowConfigMandatoryFieldsMissing,
                WorkflowStrings.WorkflowConfigInstallationFolderIsUsed,
                WorkflowStrings.App_PreferencesFileLoadFailure,
                WorkflowStrings.WorkflowConfiguration_ConfigurationChoiceError,
                WorkflowStrings.PolicyErrorView_PolicyError,
                WorkflowStrings.IdenticalDeviceComparison_Activity_DevicesNotTheSame,
                WorkflowStrings.VerifyErrorView_VerificationFailed,
                WorkflowStrings.ProjectFileValidation_Activity_InvalidBatchSize,
                WorkflowStrings.ProjectFileValidation_Activity_LabelPrintingNotEnabled,
                WorkflowStrings.WorkflowConfigurator_PrinterNotSelected,
                WorkflowStrings.WorkflowConfigurator_SelectedPrinterNotConnected,
                WorkflowStrings.Workflowconfigurator_NoLabelContentItemIsSelected,
                WorkflowStrings.WorkflowConfigurator_NoPrinterInstalled,
                WorkflowStrings.WorkflowConfigurator_SelectedPrinterIsNotInstalled,
            };

            // Component texts are numbered first, from ConstantPool.GetInt(104). Any text here
            // that also appears in the workflow or MultiOneBasic list takes its number from this
            // list. Entries keep positional numbering, so new entries belong at the end if
            // existing numbers must not change.
            _componentStringsErrors = new List<string>
            {
                ComponentStrings.DeviceLayer_Activity_CheckIfDevicePresentActivity_NoDeviceFound,
                ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_Failed,
                ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid,
                ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure,
                ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover,
                ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice,
                ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound,
                ComponentStrings.DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure,
                ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures,
                ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_InterfacesFailure,
                ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_UnknownFeaturesInFile,
                ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Failure,
                ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_PasswordNotRequired,
                ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Error,
                ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead,
                ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure,
                ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty,
                ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist,
                ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt,
                ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures,
                ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported,
                ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid,
                ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed,
                ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite,
                ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_LoadedFeatureDataDoesNotMatchTheDevice,
                ComponentStrings.WorkflowCore_Activity_CityTouchClientSerializeViewmodelsActivity_SerializationError,
                ComponentStrings.WorkflowCore_Activity_DaliFactoryNewActivity_ResetFailure,
                ComponentStrings.WorkflowCore_Activity_EcoFactorylinkInputExporterActivity_ErrorCreatingExportFile,
                ComponentStrings.WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToGenerateLabelData,
                ComponentStrings.WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToExportLabelData,
                ComponentStrings.WorkflowCore_Activity_UniqueIdCheckActivity_DeviceAlreadyConfigured,
                ComponentStrings.Scheduler_Activity_ExecuteScheduleActivity_InvalidSchedulerFile,
                ComponentStrings.Traceability_Activity_TraceabilityActivity_Failure,
                ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData,
                ComponentStrings.BarcodeScanning_ScannedFileDoesNotExist,
                ComponentStrings.BarcodeScanning_FilesWithDifferentExtensionAreFound,
                ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure,
                ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError,
                ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError,
                ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_WrongFileOrCorrupt,
                ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist,
                ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure,
                ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_SupportsWriteProtectionError,
                ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices,
                ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Device_Welvilor_Initialization_Failed,
                ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_WELVILOR_Is_Not_Enabled_In_Connected_Device,
                ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_IdentificationErrorUnsupportedDevice,
                ComponentStrings.Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop,
                ComponentStrings.Scheduler_Activity_LoadScheduleActivity_InvalidSchedulerFile,
                ComponentStrings.GenerateLabelImageActivity_LabelCannotBeCreated,
                ComponentStrings.ValidateDirectPrinterActivity_PrinterIsNoLongerConnected,
                ComponentStrings.PrintingActivity_PrintingErrorOccurred,
                ComponentStrings.FeaturesHandler_Activity_FeatureCompletenessActivity_DimmingInterfaceMissingFeatures,
            };

            // MultiOneBasic texts are numbered last, from ConstantPool.GetInt(155), so only texts
            // found in neither earlier list get numbers here. None of these texts appear in the
            // solution records below.
            _multiOneBasicStringsErrors = new List<string> {
                MultiOneBasicStrings.ReadAocValueActivity_CreateAocFeatureActivity_DeviceDoesNotContainAocFeature,
                MultiOneBasicStrings.ReadAocValueActivity_ReadingAOCFailed,
                MultiOneBasicStrings.CreateAocFeatureActivity_InvalidAOCValue,
                MultiOneBasicStrings.NoSupportedInterfaceConnected,
                MultiOneBasicStrings.MultipleSupportedInterfacesConnected,
            };

            // Each record takes two integers from ConstantPool, then a message text, a cause text
            // and a solution text. Cause and solution may be string.Empty, and a few records pass
            // a ComponentStrings message as the solution. A message can repeat with different
            // causes; NoFeaturesToWrite, for example, is paired with both ztNoFeaturesWithValue
            // and zuAOCDimmingInterfaceWithoutDevice. The integers are not taken from _errors.
            // Some messages here, such as IdentifyDeviceActivity_NoDeviceFound and
            // ReadWriteFeatureDataActivity_WriteFailure, are in none of the numbered lists, so
            // PrefixWithErrorNumber leaves those texts unprefixed.
            _errorCodeSolutions = new List<ErrorCodeSolution>()
            {
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(1), ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid, ComponentCauseStrings.ydDeviceLeftInAnInvalidState, ComponentSolutionStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(2), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover, ComponentCauseStrings.yjDeviceCommunicationLost, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(3), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice, ComponentCauseStrings.ylUnsupportedDevice, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(4), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound, ComponentCauseStrings.yeUnexpectedNumberOfDevices, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(5), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid, ComponentCauseStrings.zqDeviceLeftInAnInvalidState, ComponentSolutionStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(6), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed, ComponentCauseStrings.zrDeviceLeftInAnInvalidState, ComponentSolutionStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(7), ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite, ComponentCauseStrings.ztNoFeaturesWithValue, ComponentSolutionStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(7), ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite, ComponentCauseStrings.zuAOCDimmingInterfaceWithoutDevice, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(8), ComponentStrings.Traceability_Activity_TraceabilityActivity_Failure, ComponentCauseStrings.zzSFTPSettingsInvalid, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(9), ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure, ComponentCauseStrings.ymUnexpectedDeviceCommunicationState, ComponentSolutionStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(10), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError, ComponentCauseStrings.zoFailedToReadFeatureFromDevice, ComponentSolutionStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(11), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError, ComponentCauseStrings.znIdentificationFailed, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(12), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_SupportsWriteProtectionError, ComponentCauseStrings.yiDeviceInWriteProtection, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(13), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices, ComponentCauseStrings.yhNoSupportedDevicesInConfiguration, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(14), ComponentStrings.GenerateLabelImageActivity_LabelCannotBeCreated, ComponentCauseStrings.zvLabelCannotBeCreated, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(15), ComponentStrings.GenerateLabelImageActivity_LabelCannotBeCreated, ComponentCauseStrings.zvLabelCannotBeCreated, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(16), ComponentStrings.ValidateDirectPrinterActivity_PrinterIsNoLongerConnected, ComponentCauseStrings.aaaPrinterIsNoLongerConnected, ComponentSolutionStrings.ValidateDirectPrinterActivity_PrinterIsNoLongerConnected),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(17), ComponentStrings.PrintingActivity_PrintingErrorOccurred, ComponentCauseStrings.zwPrintingErrorOccurred, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(18), WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithVerifyWithoutCommissionAll, WorkflowCauseStrings.achMultipleDevicesConflictsWithVerify, WorkflowSolutionStrings.adzEnableCommissionAll),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(19), WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithSingleIdentify, WorkflowCauseStrings.acgMultipleDevicesConflictsWithSingleIdentify, WorkflowSolutionStrings.adyDisableSingleIdentify),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(20), WorkflowStrings.WorkflowFileValidator_CommissionAllConflictsWithDaliFactoryNew, WorkflowCauseStrings.acdCommissionAllConflictsWithDaliFactoryNew, WorkflowSolutionStrings.adwRemoveDaliFactoryNew),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(21), WorkflowStrings.WorkflowFileValidator_InvalidProtocolProvided, WorkflowCauseStrings.acfInvalidProtocolProvided, WorkflowSolutionStrings.adxProvideValidProtocol),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(22), WorkflowStrings.WorkflowFileValidator_EcoFactoryLinkPathDoesNotExist, WorkflowCauseStrings.aceEcoFactoryLinkPathDoesNotExist, WorkflowSolutionStrings.adeCheckConfiguredPath),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(23), WorkflowStrings.WorkflowCore_WorkflowFileCouldNotBeParsed, WorkflowCauseStrings.acaWorkflowFileCouldNotBeParsed, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(24), WorkflowStrings.WorkflowConfigurator_SupportedDevicesFileNotFound, string.Empty, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(25), WorkflowStrings.WorkflowConfigurator_SupportedDevicesFilePathNotFound, WorkflowCauseStrings.abvSupportedDevicesFilePathNotFound, WorkflowSolutionStrings.aduConfigureSupportedDevicesFilePath),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(26), WorkflowStrings.WorkflowConfigurator_SupportedDevicesFileWrongOrCorrupt, WorkflowCauseStrings.abwSupportedDevicesFileWrongOrCorrupt, WorkflowSolutionStrings.advProvideValidSupportedDevicesFile),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(27), WorkflowStrings.WorkflowConfigurator_SchedulerFilePathNotFound, WorkflowCauseStrings.abrSchedulerFilePathNotFound, WorkflowSolutionStrings.adcCheckFileExists),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(28), WorkflowStrings.WorkflowConfigurator_SchedulerFileWrongOrCorrupt, WorkflowCauseStrings.absSchedulerFileWrongOrCorrupt, WorkflowSolutionStrings.adrProvideValidSchedulerFile),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(29), WorkflowStrings.WorkflowConfigurator_UnableToCreateLabelDataFolder, WorkflowCauseStrings.abzUnableToCreateLabelDataFolder, WorkflowSolutionStrings.adfCheckFolderPermissions),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(30), WorkflowStrings.WorkflowConfigurator_LabelDataFolderNotSet, WorkflowCauseStrings.abnLabelDataFolderNotSet, WorkflowSolutionStrings.adnConfigureLabelDataFolder),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(31), WorkflowStrings.WorkflowConfigurator_BarcodeReadingFeaturesFilesFolderNotSet, WorkflowCauseStrings.abmBarcodeReadingFolderNotSet, WorkflowSolutionStrings.admConfigureBarcodeReadingFolder),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(32), WorkflowStrings.WorkflowConfigurator_BarcodeReadingFeaturesFilesFolderNotFound, WorkflowCauseStrings.ablBarcodeReadingFolderNotFound, WorkflowSolutionStrings.adeCheckConfiguredPath),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(33), WorkflowStrings.WorkflowConfigurator_UnableToCreateDataLoggingFileDataFolder, WorkflowCauseStrings.abxUnableToCreateDataLoggingFolder, WorkflowSolutionStrings.adfCheckFolderPermissions),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(34), WorkflowStrings.WorkflowConfigurator_UnableToCreateDataLoggingFileDataFolder, WorkflowCauseStrings.abyDataLoggingFolderNotAccessible, WorkflowSolutionStrings.adeCheckConfiguredPath),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(35), WorkflowStrings.WorkflowFileParser_WorkflowFileNotFound, WorkflowCauseStrings.acbWorkflowFileNotFound, WorkflowSolutionStrings.adcCheckFileExists),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(36), WorkflowStrings.WorkflowFileParser_WorkflowFilePathNotFound, WorkflowCauseStrings.accWorkflowFilePathNotFound, WorkflowSolutionStrings.adeCheckConfiguredPath),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(37), WorkflowStrings.ConfigFileErrorView_InvalidConfigFileLoaded, WorkflowCauseStrings.aaoInvalidConfigFile, WorkflowSolutionStrings.acmLoadValidConfigFile),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(38), WorkflowStrings.DatabaseErrorView_DatabaseError, WorkflowCauseStrings.aapDatabaseError, WorkflowSolutionStrings.acnCheckDatabase),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(39), WorkflowStrings.DeviceInfoMismatchErrorView_DeviceInfoMismatchError, WorkflowCauseStrings.aasDeviceInfoMismatch, WorkflowSolutionStrings.acqCheckDeviceInfo),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(40), WorkflowStrings.IdentificationCollisionOnShortAddressView_CollisionNotification, WorkflowCauseStrings.aazCollisionOnShortAddress, WorkflowSolutionStrings.adbRetryOperation),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(41), WorkflowStrings.IdentificationErrorMultipleDevicesView_MultipleDevicesConnected, WorkflowCauseStrings.abaMultipleDevicesConnected, WorkflowSolutionStrings.acvConnectOneDevice),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(42), WorkflowStrings.ReadErrorView_ReadFailed, string.Empty, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(43), WorkflowStrings.WriteErrorView_WriteFailed, WorkflowCauseStrings.aciWriteFailed, WorkflowSolutionStrings.adbRetryOperation),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(44), WorkflowStrings.FeatureMismatchErrorView_FeatureDifferenceMessage, WorkflowCauseStrings.aatFeatureMismatch, WorkflowSolutionStrings.acrCheckFeatureFile),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(45), WorkflowStrings.WorkflowConfigTemplateIsUsed, WorkflowCauseStrings.abjConfigTemplateIsUsed, WorkflowSolutionStrings.adkProvideOwnConfig),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(46), WorkflowStrings.WorkflowConfigIsNotProvided, WorkflowCauseStrings.abhConfigIsNotProvided, WorkflowSolutionStrings.adiProvideConfig),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(47), WorkflowStrings.WorkflowConfigMandatoryFieldsMissing, WorkflowCauseStrings.abiMandatoryFieldsMissing, WorkflowSolutionStrings.adjFillMandatoryFields),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(48), WorkflowStrings.WorkflowConfigInstallationFolderIsUsed, WorkflowCauseStrings.abgInstallationFolderIsUsed, WorkflowSolutionStrings.adhUseOtherConfigFolder),
                new ErrorCodeSolution(ConstantPool.GetInt(0), ConstantPool.GetInt(49), WorkflowStrings.App_PreferencesFileLoadFailure, WorkflowCauseStrings.aanPreferencesFileLoadFailure, WorkflowSolutionStrings.aclCheckPreferencesFile),
                new ErrorCodeSolution(ConstantPool.GetInt(50), ConstantPool.GetInt(51), WorkflowStrings.WorkflowConfiguration_ConfigurationChoiceError, WorkflowCauseStrings.abkConfigurationChoiceError, WorkflowSolutionStrings.adlChooseConfiguration),
                new ErrorCodeSolution(ConstantPool.GetInt(50), ConstantPool.GetInt(52), WorkflowStrings.WorkflowConfigurator_PrinterNotSelected, WorkflowCauseStrings.abqPrinterNotSelected, WorkflowSolutionStrings.adqSelectPrinter),
                new ErrorCodeSolution(ConstantPool.GetInt(50), ConstantPool.GetInt(53), WorkflowStrings.WorkflowConfigurator_SelectedPrinterNotConnected, WorkflowCauseStrings.abuSelectedPrinterNotConnected, WorkflowSolutionStrings.adtConnectSelectedPrinter),
                new ErrorCodeSolution(ConstantPool.GetInt(50), ConstantPool.GetInt(54), WorkflowStrings.Workflowconfigurator_NoLabelContentItemIsSelected, WorkflowCauseStrings.aboNoLabelContentItemSelected, WorkflowSolutionStrings.adoSelectLabelContentItem),
                new ErrorCodeSolution(ConstantPool.GetInt(50), ConstantPool.GetInt(55), WorkflowStrings.WorkflowConfigurator_NoPrinterInstalled, WorkflowCauseStrings.abpNoPrinterInstalled, WorkflowSolutionStrings.adpInstallPrinter),
                new ErrorCodeSolution(ConstantPool.GetInt(50), ConstantPool.GetInt(56), WorkflowStrings.WorkflowConfigurator_SelectedPrinterIsNotInstalled, WorkflowCauseStrings.abtSelectedPrinterNotInstalled, WorkflowSolutionStrings.adsInstallSelectedPrinter),
                new ErrorCodeSolution(ConstantPool.GetInt(57), ConstantPool.GetInt(58), ComponentStrings.WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToGenerateLabelData, ComponentCauseStrings.aafLabelDataDirectoryDoesNotExist, ComponentSolutionStrings.xwConfigureLabelDataDirectory),
                new ErrorCodeSolution(ConstantPool.GetInt(59), ConstantPool.GetInt(60), ComponentStrings.WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToExportLabelData, ComponentCauseStrings.aaeLabelDataCannotBeSaved, ComponentSolutionStrings.xvConfigureLabelDataDirectory),
                new ErrorCodeSolution(ConstantPool.GetInt(61), ConstantPool.GetInt(7), ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite, ComponentCauseStrings.ztNoFeaturesWithValue, ComponentSolutionStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite),
                new ErrorCodeSolution(ConstantPool.GetInt(1), ConstantPool.GetInt(61), ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_Failed, ComponentCauseStrings.ycDeviceCommunicationNotFinalized, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(1), ConstantPool.GetInt(62), ComponentStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure, ComponentCauseStrings.zgFeatureIdNotFound, ComponentSolutionStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(1), ConstantPool.GetInt(63), ComponentStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure, ComponentCauseStrings.zhFeatureIdDuplicatesFound, ComponentSolutionStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(1), ConstantPool.GetInt(64), ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid, ComponentCauseStrings.ydDeviceLeftInAnInvalidState, ComponentSolutionStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid),
                new ErrorCodeSolution(ConstantPool.GetInt(1), ConstantPool.GetInt(65), WorkflowStrings.FinalizingCommunicationErrorView_FinalizeCommunicationFailed, WorkflowCauseStrings.aaxLabelPrinterPausedErrorState, WorkflowSolutionStrings.actResetPrinter),
                new ErrorCodeSolution(ConstantPool.GetInt(1), ConstantPool.GetInt(66), WorkflowStrings.FinalizingCommunicationErrorView_FinalizeCommunicationFailed, WorkflowCauseStrings.aavLabelPrinterOperationFailure, WorkflowSolutionStrings.adgCheckIfPrinterConnectionAvailable),
                new ErrorCodeSolution(ConstantPool.GetInt(64), ConstantPool.GetInt(65), WorkflowStrings.FinalizingCommunicationErrorView_FinalizeCommunicationFailed, WorkflowCauseStrings.aawLabelPrinterFailure, WorkflowSolutionStrings.adgCheckIfPrinterConnectionAvailable),
                new ErrorCodeSolution(ConstantPool.GetInt(67), ConstantPool.GetInt(68), ComponentStrings.DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure, ComponentCauseStrings.yoResetFailedFewOperationsOnDevice, ComponentSolutionStrings.DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(69), ConstantPool.GetInt(70), ComponentStrings.WorkflowCore_Activity_DaliFactoryNewActivity_ResetFailure, ComponentCauseStrings.aacResetFailed, ComponentSolutionStrings.xtPowerCycleDevice),
                new ErrorCodeSolution(ConstantPool.GetInt(71), ConstantPool.GetInt(72), ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist, ComponentCauseStrings.zjNonExistentFeatureFile, ComponentSolutionStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist),
                new ErrorCodeSolution(ConstantPool.GetInt(71), ConstantPool.GetInt(73), ComponentStrings.BarcodeScanning_ScannedFileDoesNotExist, ComponentCauseStrings.yaScannedFileDoesNotExist, ComponentSolutionStrings.BarcodeScanning_ScannedFileDoesNotExist),
                new ErrorCodeSolution(ConstantPool.GetInt(71), ConstantPool.GetInt(74), ComponentStrings.BarcodeScanning_FilesWithDifferentExtensionAreFound, ComponentCauseStrings.xzOnlyOneExtensionTypeAllowed, ComponentSolutionStrings.BarcodeScanning_FilesWithDifferentExtensionAreFound),
                new ErrorCodeSolution(ConstantPool.GetInt(71), ConstantPool.GetInt(75), ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist, ComponentCauseStrings.zbNonExistentMulti_OneProjectFileFile, ComponentSolutionStrings.FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist),
                new ErrorCodeSolution(ConstantPool.GetInt(76), ConstantPool.GetInt(77), ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt, ComponentCauseStrings.zmInvalidOrCorruptedFeatureFile, ComponentSolutionStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt),
                new ErrorCodeSolution(ConstantPool.GetInt(76), ConstantPool.GetInt(78), ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_InterfacesFailure, ComponentCauseStrings.yqFeatureFileIncorrectRequestedInterfaces, ComponentSolutionStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_InterfacesFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(76), ConstantPool.GetInt(79), ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead, ComponentCauseStrings.zdFeaturesFileWithFeaturesDisabledWhenReadingDevice, ComponentSolutionStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead),
                new ErrorCodeSolution(ConstantPool.GetInt(76), ConstantPool.GetInt(80), ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_WrongFileOrCorrupt, ComponentCauseStrings.zcInvalidOrCorruptedMulti_OneProjectFileFile, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(76), ConstantPool.GetInt(81), ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData, ComponentCauseStrings.ytFeaturesFileContainsInvalidData, ComponentSolutionStrings.FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData),
                new ErrorCodeSolution(ConstantPool.GetInt(76), ConstantPool.GetInt(82), ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite, ComponentCauseStrings.zuAOCDimmingInterfaceWithoutDevice, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(83), ConstantPool.GetInt(84), ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty, ComponentCauseStrings.zkInvalidFeatureFilePath, ComponentSolutionStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty),
                new ErrorCodeSolution(ConstantPool.GetInt(85), ConstantPool.GetInt(86), ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures, ComponentCauseStrings.ziFeaturesOverlap, ComponentSolutionStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures),
                new ErrorCodeSolution(ConstantPool.GetInt(87), ConstantPool.GetInt(88), ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported, ComponentCauseStrings.zlUnsupportedFeature, ComponentSolutionStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported),
                new ErrorCodeSolution(ConstantPool.GetInt(89), ConstantPool.GetInt(90), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid, ComponentCauseStrings.zqDeviceLeftInAnInvalidState, ComponentSolutionStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid),
                new ErrorCodeSolution(ConstantPool.GetInt(91), ConstantPool.GetInt(15), ComponentStrings.FeaturesHandler_Activity_FeatureCompletenessActivity_DimmingInterfaceMissingFeatures, ComponentCauseStrings.yuDimmingInterfaceMissingFeatures, ComponentSolutionStrings.FeaturesHandler_Activity_FeatureCompletenessActivity_DimmingInterfaceMissingFeatures),
                new ErrorCodeSolution(ConstantPool.GetInt(92), ConstantPool.GetInt(93), ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Error, ComponentCauseStrings.yxDeviceWelvilorStateInvalid, ComponentSolutionStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Error),
                new ErrorCodeSolution(ConstantPool.GetInt(94), ConstantPool.GetInt(95), ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_WELVILOR_Is_Not_Enabled_In_Connected_Device, ComponentCauseStrings.yzDeviceWelvilorStateInvalid, ComponentSolutionStrings.FeaturesHandler_Activity_HandleWELVILORActivity_WELVILOR_Is_Not_Enabled_In_Connected_Device),
                new ErrorCodeSolution(ConstantPool.GetInt(96), ConstantPool.GetInt(13), ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Device_Welvilor_Initialization_Failed, ComponentCauseStrings.yvDeviceWelvilorStateInvalid, ComponentSolutionStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Device_Welvilor_Initialization_Failed),
                new ErrorCodeSolution(ConstantPool.GetInt(96), ConstantPool.GetInt(97), ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Device_Welvilor_Initialization_Failed, ComponentCauseStrings.ywWelvilorPasswordOfAocInvalid, ComponentSolutionStrings.wsCorrectWelvilorPasswordInAoc),
                new ErrorCodeSolution(ConstantPool.GetInt(98), ConstantPool.GetInt(99), ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_PasswordNotRequired, ComponentCauseStrings.zaPasswordNotRequired, ComponentSolutionStrings.FeaturesHandler_Activity_HandleWELVILORActivity_PasswordNotRequired),
                new ErrorCodeSolution(ConstantPool.GetInt(100), ConstantPool.GetInt(101), ComponentStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Failure, ComponentCauseStrings.yyDeviceWelvilorStateInvalid, ComponentSolutionStrings.FeaturesHandler_Activity_HandleWELVILORActivity_Failure),
                new ErrorCodeSolution(ConstantPool.GetInt(102), ConstantPool.GetInt(73), ComponentStrings.Traceability_Activity_TraceabilityActivity_Failure, ComponentCauseStrings.zzSFTPSettingsInvalid, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(103), ConstantPool.GetInt(104), ComponentStrings.DeviceLayer_Activity_CheckIfDevicePresentActivity_NoDeviceFound, ComponentCauseStrings.ybNoDeviceConnected, ComponentSolutionStrings.DeviceLayer_Activity_CheckIfDevicePresentActivity_NoDeviceFound),
                new ErrorCodeSolution(ConstantPool.GetInt(103), ConstantPool.GetInt(105), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound, ComponentCauseStrings.ygNoDeviceConnected, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound),
                new ErrorCodeSolution(ConstantPool.GetInt(106), ConstantPool.GetInt(107), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound, ComponentCauseStrings.yeUnexpectedNumberOfDevices, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound),
                new ErrorCodeSolution(ConstantPool.GetInt(108), ConstantPool.GetInt(4), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover, ComponentCauseStrings.yjDeviceCommunicationLost, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover),
                new ErrorCodeSolution(ConstantPool.GetInt(109), ConstantPool.GetInt(110), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound, ComponentCauseStrings.yfUnexpectedDeviceConnected, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound),
                new ErrorCodeSolution(ConstantPool.GetInt(111), ConstantPool.GetInt(68), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice, ComponentCauseStrings.ylUnsupportedDevice, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice),
                new ErrorCodeSolution(ConstantPool.GetInt(112), ConstantPool.GetInt(113), ComponentStrings.WorkflowCore_Activity_UniqueIdCheckActivity_DeviceAlreadyConfigured, ComponentCauseStrings.aagSharedAddressAlreadyConfigured, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(114), ConstantPool.GetInt(115), WorkflowStrings.IdenticalDeviceComparison_Activity_DevicesNotTheSame, WorkflowCauseStrings.aayIdenticalDevicesNotIdentical, WorkflowSolutionStrings.acuUseSameFileMulti_OneProjectFile),
                new ErrorCodeSolution(ConstantPool.GetInt(116), ConstantPool.GetInt(13), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_SupportsWriteProtectionError, ComponentCauseStrings.yiDeviceInWriteProtection, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(117), ConstantPool.GetInt(95), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices, ComponentCauseStrings.yhNoSupportedDevicesInConfiguration, ComponentSolutionStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices),
                new ErrorCodeSolution(ConstantPool.GetInt(118), ConstantPool.GetInt(107), ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures, ComponentCauseStrings.yrNoSupportedDevicesInFeatureFile, ComponentSolutionStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures),
                new ErrorCodeSolution(ConstantPool.GetInt(119), ConstantPool.GetInt(79), ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead, ComponentCauseStrings.zeFilterFileError, ComponentSolutionStrings.wzReadOtherFile),
                new ErrorCodeSolution(ConstantPool.GetInt(120), ConstantPool.GetInt(121), ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure, ComponentCauseStrings.zfFilterFileError, ComponentSolutionStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(122), ConstantPool.GetInt(123), WorkflowStrings.SystemErrorView_SystemError, WorkflowCauseStrings.abeCultureMappingError, WorkflowSolutionStrings.aczSetPreferedCultureUI),
                new ErrorCodeSolution(ConstantPool.GetInt(124), ConstantPool.GetInt(64), ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure, ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure, ComponentSolutionStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(124), ConstantPool.GetInt(125), ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_UnknownFeaturesInFile, ComponentCauseStrings.ysRegisterFeaturesInACombinedFeatureFile, ComponentSolutionStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_UnknownFeaturesInFile),
                new ErrorCodeSolution(ConstantPool.GetInt(126), ConstantPool.GetInt(127), ComponentStrings.Scheduler_Activity_LoadScheduleActivity_InvalidSchedulerFile, string.Empty, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(128), ConstantPool.GetInt(97), ComponentStrings.Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop, ComponentCauseStrings.zxSchedulerFileMayCompileAnInfiniteLoop, ComponentSolutionStrings.Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop),
                new ErrorCodeSolution(ConstantPool.GetInt(129), ConstantPool.GetInt(130), ComponentStrings.Scheduler_Activity_ExecuteScheduleActivity_InvalidSchedulerFile, ComponentCauseStrings.zyFileStructureIsPossiblyInvalid, ComponentSolutionStrings.Scheduler_Activity_ExecuteScheduleActivity_InvalidSchedulerFile),
                new ErrorCodeSolution(ConstantPool.GetInt(131), ConstantPool.GetInt(132), ComponentStrings.WorkflowCore_Activity_EcoFactorylinkInputExporterActivity_ErrorCreatingExportFile, ComponentCauseStrings.aadExportFileCannotBeCreated, ComponentSolutionStrings.xuCheckExportFolder),
                new ErrorCodeSolution(ConstantPool.GetInt(133), ConstantPool.GetInt(7), ComponentStrings.WorkflowCore_Activity_CityTouchClientSerializeViewmodelsActivity_SerializationError, ComponentCauseStrings.aabSerializationFailed, ComponentSolutionStrings.xsMulti_OneToolSoftwareBug),
                new ErrorCodeSolution(ConstantPool.GetInt(134), ConstantPool.GetInt(3), ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover, ComponentCauseStrings.ykDeviceNotDiscovered, ComponentSolutionStrings.wgCheckDeviceConnection),
                new ErrorCodeSolution(ConstantPool.GetInt(134), ConstantPool.GetInt(38), WorkflowStrings.DatabaseErrorView_DatabaseError, WorkflowCauseStrings.aapDatabaseError, WorkflowSolutionStrings.acnCheckDatabase),
                new ErrorCodeSolution(ConstantPool.GetInt(135), ConstantPool.GetInt(71), WorkflowStrings.DataLoggingView_FileAlreadyExists, WorkflowCauseStrings.aarDataLoggingFileAlreadyExists, WorkflowSolutionStrings.acpChooseOtherFileName),
                new ErrorCodeSolution(ConstantPool.GetInt(136), ConstantPool.GetInt(76), WorkflowStrings.DataLoggingView_AppdingToFileFailed, WorkflowCauseStrings.aaqDataLoggingFileNotAccessible, WorkflowSolutionStrings.acoCheckFileAccess),
                new ErrorCodeSolution(ConstantPool.GetInt(136), ConstantPool.GetInt(83), WorkflowStrings.DataLoggingView_SavingFailed, WorkflowCauseStrings.aaqDataLoggingFileNotAccessible, WorkflowSolutionStrings.acoCheckFileAccess),
                new ErrorCodeSolution(ConstantPool.GetInt(136), ConstantPool.GetInt(85), WorkflowStrings.DataLoggingView_NotValidXml, string.Empty, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(137), ConstantPool.GetInt(87), WorkflowStrings.PrepareSystemView_DataLoggingNotSupportedWithMultiDevice, WorkflowCauseStrings.abcDataLoggingNotSupportedWithMultiDevice, WorkflowSolutionStrings.acxUseSingleDevice),
                new ErrorCodeSolution(ConstantPool.GetInt(138), ConstantPool.GetInt(139), WorkflowStrings.PolicyErrorView_PolicyError, WorkflowCauseStrings.abbPolicyError, WorkflowSolutionStrings.acwCheckPolicy),
                new ErrorCodeSolution(ConstantPool.GetInt(140), ConstantPool.GetInt(141), ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure, ComponentCauseStrings.zsVerificationFailed, ComponentSolutionStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(140), ConstantPool.GetInt(12), ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure, ComponentCauseStrings.zsVerificationFailed, ComponentSolutionStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure),
                new ErrorCodeSolution(ConstantPool.GetInt(140), ConstantPool.GetInt(142), WorkflowStrings.VerifyErrorView_VerificationFailed, WorkflowCauseStrings.abfVerificationFailed, WorkflowSolutionStrings.adaRetryVerification),
                new ErrorCodeSolution(ConstantPool.GetInt(143), ConstantPool.GetInt(144), WorkflowStrings.ProjectFileValidation_Activity_InvalidBatchSize, string.Empty, string.Empty),
                new ErrorCodeSolution(ConstantPool.GetInt(145), ConstantPool.GetInt(146), WorkflowStrings.ProjectFileValidation_Activity_LabelPrintingNotEnabled, WorkflowCauseStrings.abdLabelPrintingNotEnabled, WorkflowSolutionStrings.acyEnableLabelPrinting),
                new ErrorCodeSolution(ConstantPool.GetInt(147), ConstantPool.GetInt(148), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid, ComponentCauseStrings.zpDeviceLeftInAnInvalidState, ComponentSolutionStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid),
                new ErrorCodeSolution(ConstantPool.GetInt(149), ConstantPool.GetInt(75), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError, ComponentCauseStrings.znIdentificationFailed, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError),
                new ErrorCodeSolution(ConstantPool.GetInt(150), ConstantPool.GetInt(80), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError, ComponentCauseStrings.zoFailedToReadFeatureFromDevice, ComponentSolutionStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError),
                new ErrorCodeSolution(ConstantPool.GetInt(151), ConstantPool.GetInt(152), ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed, ComponentCauseStrings.zrDeviceLeftInAnInvalidState, ComponentSolutionStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed),
                new ErrorCodeSolution(ConstantPool.GetInt(153), ConstantPool.GetInt(9), ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure, ComponentCauseStrings.ymUnexpectedDeviceCommunicationState, ComponentSolutionStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure),
                new ErrorCodeSolution(ConstantPool.GetInt(154), ConstantPool.GetInt(11), ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure, ComponentCauseStrings.ymUnexpectedDeviceCommunicationState, ComponentSolutionStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure),
            };

            // Component numbering runs first, so component texts take precedence over any equal
            // text in the two later lists. Its start is ConstantPool.GetInt(104). Its range runs
            // upward by the step for as many entries as the component list holds.
            addErrorCodes(_componentStringsErrors, ConstantPool.GetInt(104));
            // Workflow numbering runs second, starting at ConstantPool.GetInt(71). A workflow text
            // equal to a component text was already added, so it keeps the component number. Its
            // own slot in the workflow range is used up anyway.
            addErrorCodes(_workflowStringsErrors, ConstantPool.GetInt(71));
            // MultiOneBasic numbering runs last, starting at ConstantPool.GetInt(155). After this
            // call, _errors is complete and never written to again, so changes made later to any
            // list through the internal properties do not reach PrefixWithErrorNumber.
            addErrorCodes(_multiOneBasicStringsErrors, ConstantPool.GetInt(155));
        }
    }
}
