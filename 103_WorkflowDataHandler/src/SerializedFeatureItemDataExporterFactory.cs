/*
 * Chooses the feature-data exporter for a file format: XML gets the XML exporter, and any other
 * FileFormat value falls back to the CSV exporter.
 */
namespace WorkflowDataHandler
{
    public static class SerializedFeatureItemDataExporterFactory 
    {
        public static ISerializedFeatureItemDataExporter CreateExporter(FileFormat fileFormat)
        {
            ISerializedFeatureItemDataExporter serializedFeatureItemDataExporter = null;

            if(fileFormat == FileFormat.XML)
            {
                serializedFeatureItemDataExporter = new SerializedFeatureItemDataXmlExporter();
            }
            else
            {
                serializedFeatureItemDataExporter = new SerializedFeatureItemDataCsvExporter();
            }
            return serializedFeatureItemDataExporter;
        }
    }
}
