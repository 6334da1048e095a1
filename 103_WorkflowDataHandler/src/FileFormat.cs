namespace WorkflowDataHandler
{
    /// <summary>
    /// Export formats of SerializedFeatureItemDataExporterFactory.
    /// </summary>
    public enum FileFormat
    {
        CSV,
        XML
    }
}
