/*
 * Defines the settings a parsed workflow file exposes and the call sequence for loading them.
 * ParseWorkflowFile first resets every property to its default constant and then calls the
 * subclass's Parse. As a result, values never carry over from an earlier file, and anything the
 * file leaves out keeps its default. Subclasses assign the protected setters.
 * AllMandatoryFieldsProvided and the label-data properties have public setters, so code outside
 * the hierarchy can change them too.
 */
using CommLayerInterface;

namespace WorkflowDataHandler
{
    public abstract class WorkflowFileParserBase
    {
        /// <summary>
        /// Most flags default to off; CheckDeviceModel, CheckDevicePresent and the mandatory-fields
        /// flag default to true, and the string settings default to empty.
        /// </summary>
        private const bool DEFAULT_WRITE_AND_VERIFY = false;
        private const bool DEFAULT_IDENTIFY_ALWAYS = false;
        private const bool DEFAULT_MULTIPLE_DEVICE_CONFIGURING = false;
        private const bool DEFAULT_COMMISSION_ALL = false;
        private const bool DEFAULT_CHECK_DEVICE_MODEL = true;
        private const bool DEFAULT_DALI_FACTORY_NEW = false;
        private const bool DEFAULT_ARE_ALL_LABELDATA_MANDATORY_FIELDS_AVAILABLE = true;
        private const bool DEFAULT_LABEL_DATA_PRINTER_ENABLE = false;
        private const string DEFAULT_LABEL_DATA_PRINTER = "";
        private const string DEFAULT_LABEL_DATA_LABEL = "";
        private const bool DEFAULT_CHECK_DEVICE_NAME_ONLY = false;
        private const bool DEFAULT_NO_CHECK_DEVICE_NAME_AND_12NC = false;
        private const string DEFAULT_ECO_FACTORYLINK_OUTPUT_LOCATION = "";
        private const bool DEFAULT_ECO_FACTORYLINK_ENABLED = false;
        private const bool DEFAULT_CHECK_DEVICE_PRESENT = true;
        
        /// <summary>
        /// Reached from ParseWorkflowFile after the defaults are applied. A subclass that called it
        /// directly would skip that reset.
        /// </summary>
        protected abstract void Parse(string fileLocation, CommType commType);

        public bool WriteAndVerify { get; protected set; }
        public bool IdentifyAlways { get; protected set; }
        public bool MultipleDeviceConfiguring { get; protected set; }
        public bool CommissionAll { get; protected set; }
        public bool CheckDeviceModel { get; protected set; }
        public bool DaliFactoryNew { get; protected set; }
        public string EcoFactoryLinkOutputLocation { get; protected set; }
        public bool EcoFactoryLinkEnabled { get; protected set; }
        public bool CheckDevicePresent { get; protected set; }
        public bool AllMandatoryFieldsProvided { get; set; }
        public bool LabelDataPrinterEnable { get; set; }
        public string LabelDataPrinter { get; set; }
        public string LabelDataLabel { get; set; }
        /// <summary>
        /// CheckDeviceModel, CheckDeviceNameOnly and NoCheckDeviceNameAnd12NC describe one
        /// three-way choice; with the defaults, only CheckDeviceModel is true.
        /// </summary>
        public bool CheckDeviceNameOnly { get; protected set; }
        public bool NoCheckDeviceNameAnd12NC { get; protected set; }

        public void ParseWorkflowFile(string fileLocation, CommType commType)
        {
            // Resetting first lets an instance be reused for another file. Swapping these two
            // calls would overwrite the parsed values with defaults.
            SetAllDefaultValues();
            Parse(fileLocation, commType);
        }

        private void SetAllDefaultValues()
        {
            AllMandatoryFieldsProvided = DEFAULT_ARE_ALL_LABELDATA_MANDATORY_FIELDS_AVAILABLE;
            LabelDataPrinterEnable = DEFAULT_LABEL_DATA_PRINTER_ENABLE;
            LabelDataPrinter = DEFAULT_LABEL_DATA_PRINTER;
            LabelDataLabel = DEFAULT_LABEL_DATA_LABEL;
            WriteAndVerify = DEFAULT_WRITE_AND_VERIFY;
            IdentifyAlways = DEFAULT_IDENTIFY_ALWAYS;
            MultipleDeviceConfiguring = DEFAULT_MULTIPLE_DEVICE_CONFIGURING;
            CommissionAll = DEFAULT_COMMISSION_ALL;
            CheckDeviceModel = DEFAULT_CHECK_DEVICE_MODEL ;
            DaliFactoryNew = DEFAULT_DALI_FACTORY_NEW;
            EcoFactoryLinkEnabled = DEFAULT_ECO_FACTORYLINK_ENABLED;
            EcoFactoryLinkOutputLocation = DEFAULT_ECO_FACTORYLINK_OUTPUT_LOCATION;
            CheckDevicePresent = DEFAULT_CHECK_DEVICE_PRESENT;
            CheckDeviceNameOnly = DEFAULT_CHECK_DEVICE_NAME_ONLY;
            NoCheckDeviceNameAnd12NC = DEFAULT_NO_CHECK_DEVICE_NAME_AND_12NC;
        }
    }
}
