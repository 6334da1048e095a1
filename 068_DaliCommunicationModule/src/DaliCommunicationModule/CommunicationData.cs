namespace DaliCommunicationModule
{
    /// <summary>
    /// Outcome of one bus transaction. The parts name the same outcome in two spellings; they
    /// share one value.
    /// </summary>
    public enum CommunicationResult
    {
        Success = 0,
        OK = Success,

        /// <summary>No device answered.</summary>
        NoDataAvail,

        /// <summary>Several devices answered at once.</summary>
        Collision,
        COLLISION = Collision,

        /// <summary>The interface did not respond.</summary>
        TIMEOUT
    }

    /// <summary>
    /// Result and data bytes of one bus transaction.
    /// </summary>
    public class CommunicationData
    {
        public CommunicationData(CommunicationResult result, byte[] data)
        {
            Result = result;
            Data = data;
        }

        public CommunicationResult Result { get; }

        public byte[] Data { get; }
    }
}
