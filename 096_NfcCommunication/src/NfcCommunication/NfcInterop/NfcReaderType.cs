namespace NfcCommunication.NfcInterop
{
    public enum NfcReaderType
    {
        Feig = 0,
        St = 1,
        EnumEnd = 2,
    }
}
