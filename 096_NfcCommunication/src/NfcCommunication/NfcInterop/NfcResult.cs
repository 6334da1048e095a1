namespace NfcCommunication.NfcInterop
{
    public enum NfcResult
    {
        Ok = 0,
        CommunicationError = 1,
        ProtocolError = 2,
        SecurityError = 3,
        DataError = 4,
        ConnectionError = 5,
        FirmwareMismatch = 6,
        Unknown = 7,
    }
}
