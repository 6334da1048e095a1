using WorkflowActivities.Storage;

internal partial class WorkflowStateMachineFactory3
{
    /// <summary>
    /// The device specific data is added only when data logging is on and reads the devices'
    /// properties.
    /// </summary>
    private static bool IsAddingSpecificDataNeeded(WorkflowStorage workflowStorage)
    {
        return workflowStorage.DataLoggingEnabled && workflowStorage.DataLoggingReadDevicePropertiesEnabled;
    }
}
