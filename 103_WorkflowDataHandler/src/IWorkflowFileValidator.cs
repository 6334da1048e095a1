namespace WorkflowDataHandler
{
    /// <summary>
    /// Checks the options of a workflow file for one protocol and writes the outcome into
    /// IsValid and ErrorMessage of the configuration.
    /// </summary>
    public interface IWorkflowFileValidator
    {
        void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration);

        void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration);
    }
}
