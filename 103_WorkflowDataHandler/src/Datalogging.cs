/*
 * Defines the object tree that XmlSerializer writes as a datalogging record: a Datalogging root
 * with a Version attribute and one Device holding device information, raw feature XML and
 * configuration data. Constructors create only Device, DeviceInfo and ConfigurationData, so those
 * elements exist on a fresh tree; the batch, custom-field, workflow and result members stay null
 * until a caller fills them, and null references are left out of the output. String members that
 * start as empty or "-" are written even when never set, so the record shows a placeholder instead
 * of a missing element.
 */
using CommLayerInterface;
using DevLayer.Activity;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace WorkflowDataHandler
{
    /// <summary>
    /// The empty namespace writes the root without a namespace, and IsNullable false means the root
    /// is never written as an xsi:nil element.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]

    public class Datalogging
    {
        public Datalogging()
        {
            Device = new DataloggingDevice();
        }        

        public DataloggingDevice Device { get; set; }

        [XmlAttribute()]
        public byte Version { get; set; }

    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    public class DataloggingDevice
    {
        public DataloggingDevice()
        {
            DeviceInfo = new DataloggingDeviceInfo();
            ConfigurationData = new DataloggingConfigurationData();
        }

        public DataloggingDeviceInfo DeviceInfo { get; set; }

        /// <summary>
        /// Features are kept as raw XmlNode objects, so their content is not mapped to typed
        /// members; each array item uses the element name Feature.
        /// </summary>
        [XmlArrayItem("Feature", IsNullable = false)]
        public XmlNode[] Features { get; set; }

        public DataloggingConfigurationData ConfigurationData { get; set; }
    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    public class DataloggingDeviceInfo
    {
        public string DeviceName { get; set; } = string.Empty;
        public string DeviceVersion { get; set; } = string.Empty;
        public string HardwareVersion { get; set; } = string.Empty;
        public string FirmwareRevision { get; set; } = string.Empty;
        public string DeviceIdentifier { get; set; } = string.Empty;
        public string TwelveNc { get; set; } = string.Empty;        
    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    public  class DataloggingConfigurationData
    {
        /// <summary>
        /// The timestamp is kept as text, so its format is whatever the caller writes.
        /// </summary>
        public string DateTime { get; set; }

        public string SchedulerFile { get; set; }
        public string FeatureFileLocation { get; set; }

        public ConfigurationResult ConfigurationResult { get; set; }

        public CommType Protocol { get; set; }
        public DataloggingBatchInfo BatchInfo { get; set; }
        public DataloggingCustomFields CustomFields { get; set; }
        public DataloggingWorkflowConfiguration WorkflowConfiguration { get; set; }
    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    public class DataloggingBatchInfo
    {
        public uint BatchSize { get; set; }
        public uint BatchProgress { get; set; }
    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    public class DataloggingCustomFields
    {
        public string CustomField1 { get; set; } = string.Empty;

        public string CustomField2 { get; set; } = string.Empty;


    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    public class DataloggingWorkflowConfiguration
    {
        public string WorkflowVersion { get; set; } = string.Empty;

        public string WorkflowType { get; set; } = string.Empty;

        public string FileLocation { get; set; } = string.Empty;
        /// <summary>
        /// "-" is the default for each flag, so a flag that is never set still appears in the
        /// record with a placeholder.
        /// </summary>
        public string Verify { get; set; } = "-";
        public string IdentifyAlways { get; set; } = "-";
        public string MultiDevice { get; set; } = "-";
        public string CommissionAll { get; set; } = "-";
        public string CheckDevicemodel { get; set; } = "-";
        public string DaliFactoryNew { get; set; } = "-";
        public string CheckDevicePresent { get; set; } = "-";
        public string CheckDeviceNameOnly { get; set; } = "-";
        public string NoCheckDeviceNameAnd12NC { get; set; } = "-";
    }
}
