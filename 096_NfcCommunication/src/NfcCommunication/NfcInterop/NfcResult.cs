namespace NfcCommunication.NfcInterop
{
    public enum NfcResult
    {
        Ok = 0,
        NfcSuccess = Ok,
        CommunicationError = 1,
        ProtocolError = 2,
        SecurityError = 3,
        DataError = 4,
        ConnectionError = 5,
        NfcDeviceNotFound = ConnectionError,
        FirmwareMismatch = 6,
        Unknown = 7,
        NfcUnknown = Unknown,
    }
}
