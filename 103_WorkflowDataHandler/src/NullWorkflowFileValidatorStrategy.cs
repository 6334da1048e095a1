/*
 * Serves as the validator for an unknown protocol: both methods mark any configuration invalid
 * with the invalid-protocol message, so no configuration passes validation through this strategy.
 */
using CommLayerInterface;
using Languages;
using Languages.Resources;

namespace WorkflowDataHandler
{
    public class NullWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {
            workflowConfiguration.IsValid = false;
            workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowFileValidator_InvalidProtocolProvided);
        }

        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            ValidateWorkflowFile(workflowConfiguration);
        }
    }
}
