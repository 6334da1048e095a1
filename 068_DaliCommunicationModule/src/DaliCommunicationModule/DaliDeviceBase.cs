namespace DaliCommunicationModule
{
    /// <summary>
    /// Access to the memory banks of the devices on the bus.
    /// </summary>
    internal abstract class DaliDeviceBase
    {
        public abstract CommunicationData ReadMemoryBank(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes);

        public abstract CommunicationData WriteMemoryBank(byte shortAddress, ushort memoryBank, byte address, byte[] data);

        /// <summary>
        /// Forgets the data transfer registers last sent, so the next access sends them again.
        /// </summary>
        public abstract void ResetDataTransferRegisters();
    }
}
