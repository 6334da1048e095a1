using CommLayerInterface;
using NetworkLayout;

namespace NfcCommunication
{
    public interface INfcMemoryManager : System.IDisposable
    {
        event System.EventHandler<StatusEventArgs> ReadWelvilorCapabilitiesDone;
        void InitializeCommunication();
        void ReadWelvilorCapabilities(NetworkNode node, ReadWriteStatus status);
        System.Nullable<int> ReadMemoryBankLayout();
        CommunicationResult ReadMemoryBank(NetworkNode node, ushort memoryBankId, byte addr, byte numberOfBytes);
        CommunicationResult WriteMemoryBank(NetworkNode node, ushort memoryBankId, byte addr, byte[] data);
        CommunicationResult WriteDirtyBits();
        CommunicationResult SetMultiOneDirtyBits(NetworkNode node, System.Collections.Generic.List<ushort> memorybankIds);
        CommunicationResult UnsetMultiOneDirtyBits(NetworkNode node);
        bool ValidateMultiOneDirtyBytes(NetworkNode node, out System.Collections.Generic.List<ushort> invalidMemorybankIds);
        void SaveWritableMemoryBanks(System.Collections.Generic.List<ushort> writableMemoryBanks);
        CommunicationResult GetMemoryBankVersions(NetworkNode node, ushort memoryBankId, out byte majorVersion, out byte minorVersion);
    }
}
