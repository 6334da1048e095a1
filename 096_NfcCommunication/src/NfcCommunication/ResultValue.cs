namespace NfcCommunication
{
    public enum ResultValue
    {
        Success = 0,
        NfcSuccess = Success,
        OperationCompleted = Success,
        Failed = 1,
        NfcNotSuccessful = Failed,
        CommunicationError = 2,
        ConnectionError = 3,
        DirtyBitError = 4,
        NoData = 5,
        InvalidParameter = 6,
        InvalidArgument = InvalidParameter,
        InvalidMemoryBank = 7,
        MemorybankHandlerUninitialized = 8,
        NotSupported = 9,
    }
}
