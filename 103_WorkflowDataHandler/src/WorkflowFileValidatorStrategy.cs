/*
 * Maps a communication type to a newly created file validator: DALI and NFC each get their own,
 * and every other type gets a NullWorkflowFileValidatorStrategy.
 */
using CommLayerInterface;

namespace WorkflowDataHandler
{
    public static class WorkflowFileValidatorStrategy
    {
        public static IWorkflowFileValidator GetWorkflowFileValidator (CommType commType)
        {
            switch (commType)
            {
                case CommType.DALI: return new DaliWorkflowFileValidatorStrategy();
                case CommType.NFC: return new NfcWorkflowFileValidatorStrategy();
                default: return new NullWorkflowFileValidatorStrategy();
            }
        }
    }
}
