/*
 * Reads a node's family type, subtype and a version block, then sets its name, version string and
 * type codes. Unlike the four single-byte reads elsewhere, the version comes from one four-byte
 * read. GetName's choice also depends on that version. Any failed read overrides the name with
 * IDS_STR_ISCAN and sets the state to Configured.
 */
using DaliCommunicationModule;
using IOLab.DaliBuster2;
using IOLab.DaliBuster2.Driver;
using NetworkLayout;
using System;

static class NodeVersionProbe
{
    private const ushort MB_0 = 0;
    private const byte FAMILY_TYPE_ADDRESS = 25;
    private const byte FAMILY_SUBTYPE_ADDRESS = 26;
    private const byte VERSION_ADDRESS = 29;


    internal static void ProbeVersion(DeviceNode node, IDaliCommunicationModule comm)
    {

        var address = ((DaliAddress)node.Address).Address;

        var res = true;
        var result = comm.Read(address, MB_0, FAMILY_TYPE_ADDRESS, 1);
        res &= result.Result == 0;
        var familyType = result.Data[0];

        result = comm.Read(address, MB_0, FAMILY_SUBTYPE_ADDRESS, 1);
        res &= result.Result == 0;
        var subFamilyType = result.Data[0];

        // Four bytes are read from offset 29, but only indexes 1 and 2 are used, as major and
        // minor.
        result = comm.Read(address, MB_0, VERSION_ADDRESS, 4);
        res &= result.Result == 0;
        var versionMaj = result.Data[1];
        var versionMin = result.Data[2];

        var version = $"{versionMaj}.{versionMin}";
        node.Name = GetName(familyType, subFamilyType, versionMaj, versionMin);
        node.Version = version;
        ((DaliNodeInfo)node.NodeInfo).FamilyType = familyType;
        ((DaliNodeInfo)node.NodeInfo).SubFamilyType = subFamilyType;

        // The version and type codes are already written at this point; a failure replaces only
        // Name and State.
        if (!res)
        {
            node.Name = Languages.IDS_STR_ISCAN;
            node.State = NetworkState.Configured;
        }
    }

    private static String GetName(int familyType, int subFamilyType, int versionMaj, int versionMin)
    {
        // A Universal family with a Converter subtype maps to IDS_STR_ISCAN. MultifunctionISCE
        // maps to BALLUNIVERSAL only above version 1.0: 1.1 and 2.0 qualify, while 1.0 and 0.9
        // fall through to NODELIGHT.
        if (familyType == (int)DaliFamilyTypes.Universal && subFamilyType == (int)DaliBallasterTypes.Converter)
            return Languages.IDS_STR_ISCAN;
        else if (familyType == (int)DaliFamilyTypes.Ballaster
            && subFamilyType == (int)DaliBallasterTypes.MultifunctionISCE && (versionMaj > 1 || (versionMaj == 1 && versionMin > 0)))
            return Languages.IDS_STR_BALLUNIVERSAL;
        else if (familyType == (int)DaliFamilyTypes.Ballaster && subFamilyType == (int)DaliBallasterTypes.MultifunctionISCE)
            return Languages.IDS_STR_NODELIGHT;

        // Any other family and subtype pair, whatever its version, gets the generic name.
        return Languages.IDS_STR_NODE;
    }
}
