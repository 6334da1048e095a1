namespace FeatureGenerics
{
    /// <summary>
    /// The feature action a <see cref="ResultEventArgs"/> reports the end of. The script handler
    /// names the action it ran (ReadConfiguration...), the facade the step that ended (ReadEnd...);
    /// both name the same action, so they share one value.
    /// </summary>
    public enum CommunicationAction
    {
        ReadEnd,
        WriteEnd,
        VerifyEnd,
        ResetEnd,
        Exception,

        ReadConfiguration = ReadEnd,
        WriteConfiguration = WriteEnd,
        ResetConfiguration = ResetEnd
    }
}
