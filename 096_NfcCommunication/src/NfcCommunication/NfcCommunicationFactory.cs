using CommLayerInterface;
using DatabaseHandler;

namespace NfcCommunication
{
    /// <summary>
    /// Builds the NFC communication stack: one reader session shared by the tag memory, the
    /// discovery and the handler.
    /// </summary>
    public static class NfcCommunicationFactory
    {
        #region Public Methods

        /// <summary>
        /// The handler lists only the supported reader models (and serial CR95HF readers).
        /// </summary>
        public static ICommHandler CreateNfcCommHandler()
        {
            INfcAdapter adapter = new NfcReaderSession();
            INfcMemoryManager memoryManager = new NfcMemoryManager(adapter);
            IProductIdentificationReader identification = new DeviceInfoLoader(MemoryBanksDatabaseHandler.Instance, memoryManager);
            INfcDiscover discover = new DeviceDiscoverer(adapter, identification);

            ICommHandler nfcHandler = new CommLayerHandler(MemoryBanksDatabaseHandler.Instance, adapter, discover, memoryManager, true);
            return nfcHandler;
        }

        #endregion Public Methods
    }
}
