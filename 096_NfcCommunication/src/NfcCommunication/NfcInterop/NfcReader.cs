namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// A reader found on the machine.
    /// </summary>
    internal class NfcReader
    {
        internal enum ReaderType
        {
            Rs232Reader,
            UsbHidReader,
        }

        internal string UniqueId { get; set; }

        internal string ReaderName { get; set; }

        internal ReaderType Type { get; set; }
    }
}
