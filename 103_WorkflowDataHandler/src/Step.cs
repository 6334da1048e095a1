namespace WorkflowDataHandler
{
    /// <summary>
    /// Step names the MultiOne Basic and Express flows put into StepAndGuiMessage.
    /// </summary>
    public enum Step
    {
        None,
        ScanStart,
        StartAction
    }
}
