/*
 * Root object of a saved file, serialized with XmlSerializer: the tool type and version as
 * attributes, the device info, the OEM password and the list of features. FileVersion writes the
 * current SAVE_DATA_VERSION on save and stores the loaded number in Version, the same pattern
 * DaliSettings uses.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using FeatureGenerics.DataHandler;

namespace FeatureGenerics.FileHandler
{
    public class SaveData
    {
        public SaveData()
        {
        }

        /// <summary>
        /// Copy of another file's data; each feature gets its own copy.
        /// </summary>
        public SaveData(SaveData saveData)
        {
            ToolType = saveData.ToolType;
            ToolVersion = saveData.ToolVersion;
            // DeviceInfo and OemWriteProtection are assigned by reference, so the copy and the
            // source share them and an edit to either shows in both.
            DeviceInfo = saveData.DeviceInfo;
            OemWriteProtection = saveData.OemWriteProtection;
            Features = saveData.Features.ConvertAll(feature => new FeatureData(feature));
            // Takes the source's stored Version, which is the number read from its file, not the
            // constant.
            Version = saveData.Version;
        }

                [XmlAttribute(AttributeName = "ToolType")]
        public string ToolType { get; set; } = string.Empty;

        [XmlAttribute(AttributeName = "ToolVersion")]
        public string ToolVersion { get; set; } = string.Empty;

        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();

        public OemWriteProtection OemWriteProtection { get; set; } = new OemWriteProtection();

        public List<FeatureData> Features { get; set; } = new List<FeatureData>();

        [XmlAttribute(AttributeName = "Version")]
        public int FileVersion
        {
            // Saving always writes 10, and the number read from a file goes to Version instead.
            get => SAVE_DATA_VERSION;
            set => this.Version = value;
        }

        [XmlIgnore]
        public int Version { get; set; }

        [XmlIgnore]
        public static readonly int SAVE_DATA_VERSION = 10;
    }
}
