using NfcCommunication;

/// <summary>
/// The session calls its users make that have no reader call of their own.
/// </summary>
internal partial class NfcReaderSession
{
    /// <summary>
    /// Readies the session for a memory bank handler: the UID of the tag in the field is taken, so
    /// GetTagIdOfConnectedReader names the tag whose memory the handler serves.
    /// </summary>
    public void Initialize()
    {
        IsTagInField();
    }

    /// <summary>
    /// Starts the read of a tag's header sector. The reader addresses blocks by their absolute
    /// number, so only the UID of the tag about to be read is taken.
    /// </summary>
    public void BeginSector()
    {
        IsTagInField();
    }

    /// <summary>
    /// OperationCompleted when a tag in the field answers with its UID.
    /// </summary>
    public ResultValue CheckTagPresent()
    {
        return IsTagInField() ? ResultValue.OperationCompleted : ResultValue.NfcNotSuccessful;
    }
}
