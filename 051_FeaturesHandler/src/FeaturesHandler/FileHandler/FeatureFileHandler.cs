using System.IO;
using System.Linq;
using System.Xml.Serialization;
using FeatureGenerics.FileHandler;

namespace FeaturesHandler.FileHandler
{
    /// <summary>
    /// Reads feature files (.his, XML of <see cref="SaveData"/>) and project files (XML of
    /// <see cref="ProjectFile"/>).
    /// </summary>
    public static class FeatureFileHandler
    {
        /// <summary>
        /// A file that cannot be read throws IOException; a file that is not a feature file throws
        /// InvalidOperationException.
        /// </summary>
        public static SaveData OpenFeatureFile(string fileLocation)
        {
            using (var stream = File.OpenRead(fileLocation))
            {
                return (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
            }
        }

        /// <summary>
        /// True when a feature (id and extension) is held more than once.
        /// </summary>
        public static bool ContainsDuplicateFeatures(SaveData saveData)
        {
            return saveData.Features.GroupBy(f => new { f.FeatureId, f.FeatureIdExtension }).Any(g => g.Count() > 1);
        }

        public static ProjectFile OpenProjectFile(string fileLocation)
        {
            using (var stream = File.OpenRead(fileLocation))
            {
                return (ProjectFile)new XmlSerializer(typeof(ProjectFile)).Deserialize(stream);
            }
        }

        public static ProjectFile DeserializeProjectFileXmlBlob(string xmlBlob)
        {
            using (var reader = new StringReader(xmlBlob))
            {
                return (ProjectFile)new XmlSerializer(typeof(ProjectFile)).Deserialize(reader);
            }
        }
    }

    /// <summary>
    /// The tool that saved a project file.
    /// </summary>
    public enum ToolName
    {
    }
}
