/*
 * Defines the XML shape of a project file for XmlSerializer. The root element is PF, with Version,
 * ToolName and ToolVersion attributes and child elements os, SaveData and ac. OrderSettings maps
 * the short element names d12nc, p, q, cf1 and cf2.
 */
using System;
using System.Xml.Serialization;
using FeatureGenerics.FileHandler;

namespace FeaturesHandler.FileHandler
{
    [XmlRoot(ElementName = "PF")]
    public class ProjectFile
    {
        [XmlIgnore]
        public const int PROJECT_FILE_VERSION = 0;

        /// <summary>
        /// On save, FileVersion always writes PROJECT_FILE_VERSION, which is 0. On load, the stored
        /// value goes into the ignored Version property instead, so a file's own version stays
        /// available for comparison.
        /// </summary>
        [XmlAttribute(AttributeName = "Version")]
        public int FileVersion
        {
            get { return PROJECT_FILE_VERSION; }
            set { Version = value; }
        }

        /// <summary>
        /// This property isn't serialized as we want to use a constant value when we save it.
        /// </summary>
        [XmlIgnore]
        public int Version { get; set; }

        [XmlAttribute(AttributeName = "ToolName")]
        public ToolName ToolName { get; set; }

        [XmlAttribute(AttributeName = "ToolVersion")]
        public string ToolVersion { get; set; }

        [XmlElement(ElementName = "os")]
        public OrderSettings OrderSettings { get; set; }

        /// <summary>
        /// This property has no attribute, so XmlSerializer writes it as an element named SaveData.
        /// </summary>
        public SaveData SaveData { get; set; }

        [XmlElement(ElementName = "ac")]
        public int AocCurrent { get; set; }
    }

    public class OrderSettings
    {
        [XmlElement(ElementName = "d12nc")]
        public string Device12Nc { get; set; }

        [XmlElement(ElementName = "p")]
        public string Protocol { get; set; }

        [XmlElement(ElementName = "q")]
        public uint Quantity { get; set; }

        [XmlElement(ElementName = "cf1")]
        public string CustomField1 { get; set; }
        
        [XmlElement(ElementName = "cf2")]
        public string CustomField2 { get; set; }
    }
}
