using WorkflowActivities.Storage;

partial class WorkflowStateMachineFactory
{
    /// <summary>
    /// The data log holds the device specific settings only when data logging is on and reads the
    /// devices' properties.
    /// </summary>
    private static bool DataLoggingHasToFillDeviceSpecificSettings(WorkflowStorage workflowStorage)
    {
        return workflowStorage.DataLoggingEnabled && workflowStorage.DataLoggingReadDevicePropertiesEnabled;
    }
}
