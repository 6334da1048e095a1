/*
 * Checks a DALI workflow configuration for flag combinations that cannot be used together, writing
 * the outcome into its IsValid and ErrorMessage rather than returning it. The configuration is
 * first marked valid, then three independent checks run in order; each failing check sets IsValid
 * false and overwrites ErrorMessage, so only the last conflict found is reported.
 */
using Languages;
using Languages.Resources;

namespace WorkflowDataHandler
{
    public class DaliWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {            
            workflowConfiguration.IsValid = true;
            workflowConfiguration.ErrorMessage = string.Empty;

            // Multiple-device configuring without commission-all fails only when write-and-verify
            // is also on; e.g. multi true, commission-all false and verify true gives the first
            // error, while verify false passes.
            if (workflowConfiguration.MultipleDeviceConfiguring == true && workflowConfiguration.CommissionAll == false)
            {
                
                if (workflowConfiguration.WriteAndVerify == true)
                {
                    workflowConfiguration.IsValid = false;
                    workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithVerifyWithoutCommissionAll);
                }
            }

            if (workflowConfiguration.MultipleDeviceConfiguring == true && workflowConfiguration.IdentifyAlways == true)
            {
                workflowConfiguration.IsValid = false;
                workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithSingleIdentify);
            }

            if (workflowConfiguration.CommissionAll == true)
            {

                if (workflowConfiguration.DaliFactoryNew == true)
                {
                    workflowConfiguration.IsValid = false;
                    workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowFileValidator_CommissionAllConflictsWithDaliFactoryNew);

                }
            }                  
        }

        /// <summary>
        /// Runs the same checks as ValidateWorkflowFile and adds no protocol-specific rule.
        /// </summary>
        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            ValidateWorkflowFile(workflowConfiguration);
        }
    }
}
