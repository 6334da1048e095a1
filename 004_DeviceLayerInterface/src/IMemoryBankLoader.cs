using System;
using NetworkLayout;

namespace DeviceLayerInterface
{
    /// <summary>
    /// Loads the memory layout (MB file) and reads or writes data container fields by name.
    /// </summary>
    public interface IMemoryBankLoader
    {
        MemoryLayoutSwitch CurrentMemoryLayout { get; set; }

        /// <summary>
        /// The active memory layout: the custom one when Custom is selected, else the preferred one.
        /// </summary>
        FileHandler.MemoryMap.MemoryMapper MemoryLayout { get; }

        void LoadMbFileAsPreferred(string fileContent, bool isEncrypted, MbFileSource source, bool fireEvents = true);

        void LoadDefaultMb0();

        /// <returns><c>True</c> if the request is sent, otherwise <c>False</c></returns>
        bool DataContainerRead(NetworkNode node, string dc, string fieldName, EventHandler<DataChangedEventArgs> handler = null,
            EventHandler<TransactionIdAssignedEventArgs> transactionAssignedEventHandler = null);

        /// <returns><c>True</c> if the request is sent, otherwise <c>False</c></returns>
        bool DataContainerWriteArray(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null);
    }
}
