namespace DevLayer.Activity
{
    /// <summary>
    /// Outcome of one device configuration run as the data log records it
    /// (WorkflowDataHandler.DataloggingConfigurationData). Only the success path of the flows passes
    /// AssignConfigurationResultActivity, so the default is the failed outcome.
    /// </summary>
    public enum ConfigurationResult
    {
        Failed,
        Passed
    }
}
