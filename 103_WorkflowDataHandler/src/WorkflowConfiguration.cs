/*
 * Holds the flags for a workflow run together with its validation results in IsValid,
 * AllMandatoryFieldsProvided and ErrorMessage. It has no logic, so unset values are false for
 * flags and null for strings.
 */
namespace WorkflowDataHandler
{
  public class WorkflowConfiguration
  {
    public bool IdentifyAlways { get; set; }
    public bool MultipleDeviceConfiguring { get; set; }
    public bool WriteAndVerify { get; set; }
    public bool IsValid { get; set; }
    public bool AllMandatoryFieldsProvided { get; set; }
    public string ErrorMessage { get; set; }
    public bool IgnoreWarnings { get; set; }
    public bool CommissionAll { get; set; }
    public bool CheckDeviceModel { get; set; }
    public bool DaliFactoryNew { get; set; }
    public string EcoFactoryLinkOutputLocation { get; set; }
    public bool EcoFactoryLinkEnabled { get; set; }
    public bool CheckDevicePresent { get; set; }
    public bool CheckDeviceNameOnly { get; set; }
    public bool NoCheckDeviceNameAnd12NC { get; set; }
  }
}
