namespace NfcCommunication
{
    public enum ResultValue
    {
        Success = 0,
        Failed = 1,
        CommunicationError = 2,
        ConnectionError = 3,
        DirtyBitError = 4,
        NoData = 5,
    }
}
