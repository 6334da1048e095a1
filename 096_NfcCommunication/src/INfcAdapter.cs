using NfcCommunication;
using NfcCommunication.NfcInterop;

/// <summary>
/// A session on an NFC reader and the tag in its field (NfcReaderSession).
/// </summary>
internal interface INfcAdapter
{
    void SetConnection(NfcReader reader);

    NfcResult ConnectUsingSetSettings();

    bool Disconnect();

    bool IsConnected();

    bool IsReaderConnected();

    bool IsTagInField();

    bool IsMultiDeviceUsingCr95Hf();

    ResultValue CheckTagPresent();

    void Initialize();

    void BeginSector();

    void SetConfigSubversion(int odmId);

    ResultValue ReadBlock(int block, out byte[] nfcData);

    ResultValue WriteBlock(int block, byte[] value);

    string GetTagIdOfConnectedReader();

    string GetHardwareType();

    string GetFirmwareVersion();

    byte? GetHardwareVersion();

    string GetSerialText();

    NfcResult GetLastResult();
}
