/*
 * Validates NFC workflow configurations: the base check always passes, and the protocol check adds
 * an EcoFactoryLink rule. When that link is enabled, a missing output folder makes the
 * configuration invalid, while an existing one forces a fixed set of flags, changing the
 * configuration in place.
 */
using CommLayerInterface;
using Languages;
using Languages.Resources;
using System.IO;

namespace WorkflowDataHandler
{
    public class NfcWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {  
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {            
            workflowConfiguration.IsValid = true;
            workflowConfiguration.ErrorMessage = string.Empty;
        }

        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {            
            ValidateWorkflowFile(workflowConfiguration);

            // The flag overrides apply only after the folder is found; when the folder is missing,
            // the flags stay as the caller set them.
            if (workflowConfiguration.EcoFactoryLinkEnabled == true)
            {
                if (Directory.Exists(workflowConfiguration.EcoFactoryLinkOutputLocation) == false
                )
                {
                   workflowConfiguration.IsValid = false;
                   // The output path is passed as the format argument of the localized message.
                   workflowConfiguration.ErrorMessage = string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowFileValidator_EcoFactoryLinkPathDoesNotExist), 
                       workflowConfiguration.EcoFactoryLinkOutputLocation);                                       
                }
                else
                {                        
                    workflowConfiguration.WriteAndVerify = false;
                    workflowConfiguration.CheckDevicePresent = true;
                    workflowConfiguration.CommissionAll = false;                   
                    workflowConfiguration.IdentifyAlways = false;
                    workflowConfiguration.DaliFactoryNew = false;
                    workflowConfiguration.MultipleDeviceConfiguring = false;
                }
            }
                
        }
    }
}
