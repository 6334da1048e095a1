/*
 * Plain XML-serializable data for coded light settings: a root object with a version attribute,
 * generic calibration values and a list of per-dim-level PWM configuration entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FeaturesHandler.FileHandler
{
    /// <summary>
    /// Coded lights class
    /// </summary>
    public class CodedLightData
    {
        // Version for the CodingMainsClass
        
        // 1: Internal Version 2: Released version
        private const int VERSION = 1;
        /// <summary>
        /// Serializing always writes VERSION, which is 1. On deserialization the setter stores the
        /// file's value in FileVersion, so Version still reads back as 1 while FileVersion shows
        /// the version the file carried.
        /// </summary>
        [XmlAttribute]
        public int Version
        {
            get { return VERSION; }
            set { FileVersion = value; }
        }

        /// <summary>
        /// Ignored so the version read from a file is not written out again as a separate element.
        /// </summary>
        [XmlIgnore]
        public int FileVersion { get; set; }
        public GenericInfo GenericInfo { get; set; }
        public List<ConfigData> PwmConfig { get; set; }
    }

    /// <summary>
    /// Coding Mains Generic Info
    /// </summary>
    public class GenericInfo
    {
        /// <summary>
        /// Keeps the XML element name spelled "LED" in capitals while the property is spelled Led.
        /// </summary>
        [XmlElement("CalibratedLEDCurrent")]
        public ushort CalibratedLedCurrent { get; set; }
        public ushort RefVoltage { get; set; }
    } 

    /// <summary>
    /// Configulation File Data
    /// </summary>
    public class ConfigData
    {
        public Byte DimLevel { get; set; }
        public ushort DutyCycleAvg { get; set; }
        public PwmOffsetFrom PwmOffsetFromM1 { get; set; }
        public PwmOffsetFrom PwmOffsetFromMh { get; set; }
        public PwmOffsetFrom PwmOffsetFromPz { get; set; }
        public PwmOffsetFrom PwmOffsetFromPh { get; set; }
        public PwmOffsetFrom PwmOffsetFromP1 { get; set; }
    }
}
