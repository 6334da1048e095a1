namespace NfcCommunication
{
    /// <summary>
    /// The result of a tag operation with the bytes it gave.
    /// </summary>
    public class CommunicationResult
    {
        public CommunicationResult(ResultValue result, byte[] data = null)
        {
            Result = result;
            Data = data;
        }

        public ResultValue Result { get; }

        public byte[] Data { get; }
    }
}
