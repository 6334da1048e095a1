/*
 * Reads five ASCII text fields of a node's device information from one memory bank and records
 * them as a single table row. ReadDeviceInfo empties the cached fields, then issues five reads
 * that all report to HandleDeviceInfoMessage, which uses each reply's address to pick the field it
 * fills. The row is written when the modem-version reply is handled, so any field whose reply has
 * not been handled by then is empty in that row.
 */
using System.Collections.Generic;
using System.Text;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class ComBoxDeviceInfoReader : ComBoxReadOnlyScriptBase
{
    /// <summary>
    /// The script ID the read-only ComBox plugin serves this script under.
    /// </summary>
    internal const string FeatureScriptId = "ComBoxDeviceInfoReader";

    private const byte CTC_ID_ADDRESS = 4;

    private const byte COMMERCIAL_DESIGNATION10_NC_ADDRESS = 33;

    private const byte COMMERCIAL_DESIGNATIONLLC_ADDRESS = 49;

    private const byte SWVERSION_ADDRESS = 82;

    private const byte MODEM_HW_SW_VERSION_ADDRESS = 110;

    /// <summary>
    /// The single memory bank that all five reads target; UsedMemoryBanks reports only this bank.
    /// </summary>
    private const ushort COMBOX_MB = 21248;

    private string _ctcId;

    private string _10Nc;

    private string _llc;

    private string _swVersion;

    private string _modemHwSwVersion;

    internal ComBoxDeviceInfoReader(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { COMBOX_MB };
    }

    protected override void ReadDeviceInfo(NetworkNode node)
    {
        // Clearing first means that a field whose reply has not been handled before the row is
        // written is empty, rather than left over from an earlier read.
        ResetDeviceInfo();
        // The byte lengths requested are 12, 14, 14, 17 and 14. The modem-version read is
        // requested last because handling its reply is what adds the row.
        ReadMemoryBank(COMBOX_MB, CTC_ID_ADDRESS, 12, HandleDeviceInfoMessage, node);
        ReadMemoryBank(COMBOX_MB, COMMERCIAL_DESIGNATION10_NC_ADDRESS, 14, HandleDeviceInfoMessage, node);
        ReadMemoryBank(COMBOX_MB, COMMERCIAL_DESIGNATIONLLC_ADDRESS, 14, HandleDeviceInfoMessage, node);
        ReadMemoryBank(COMBOX_MB, SWVERSION_ADDRESS, 17, HandleDeviceInfoMessage, node);
        ReadMemoryBank(COMBOX_MB, MODEM_HW_SW_VERSION_ADDRESS, 14, HandleDeviceInfoMessage, node);
    }

    private void HandleDeviceInfoMessage(CommunicationMessage message)
    {
        // The cases match the start addresses passed to ReadMemoryBank. A reply at any other
        // address matches no case and is ignored.
        var addr = message.Addr;
        switch (addr)
        {
            case CTC_ID_ADDRESS:
                _ctcId = Encoding.ASCII.GetString(message.Data);
                break;
            case COMMERCIAL_DESIGNATION10_NC_ADDRESS:
                _10Nc = Encoding.ASCII.GetString(message.Data);
                break;
            case SWVERSION_ADDRESS:
                _swVersion = Encoding.ASCII.GetString(message.Data);
                break;
            case MODEM_HW_SW_VERSION_ADDRESS:
                _modemHwSwVersion = Encoding.ASCII.GetString(message.Data);
                AddDeviceInfoRow(_ctcId, _10Nc, _llc, _swVersion, _modemHwSwVersion);
                break;
            case COMMERCIAL_DESIGNATIONLLC_ADDRESS:
                _llc = Encoding.ASCII.GetString(message.Data);
                break;
        }
    }

    private void ResetDeviceInfo()
    {
        _10Nc = string.Empty;
        _llc = string.Empty;
        _swVersion = string.Empty;
        _modemHwSwVersion = string.Empty;
        _ctcId = string.Empty;
    }
}
