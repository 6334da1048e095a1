/*
 * Reads a device's family type, subtype and version from its memory over the communication module,
 * then fills in the node's name, version string and type codes. Each value is a one-byte read,
 * four reads in total, made in sequence at the node's address. GetName turns the family and
 * subtype pair into a localized display name. If any read reports a nonzero status, the name is
 * replaced by IDS_STR_ISCAN and the node's state becomes Configured.
 */
using DaliCommunicationModule;
using IOLab.DaliBuster2;
using IOLab.DaliBuster2.Driver;
using NetworkLayout;
using System;

internal static class NodeInfoProbe
{
    /// <summary>
    /// This is the second argument of every Read call, and the byte constants below are the third
    /// argument, giving the location of each one-byte value.
    /// </summary>
    private const ushort MB_0 = 0;
    private const byte FAMILY_TYPE_ADDRESS = 25;
    private const byte FAMILY_SUBTYPE_ADDRESS = 26;
    private const byte VERSION_MAJOR_ADDRESS = 9;
    private const byte VERSION_MINOR_ADDRESS = 10;


    internal static void ProbeNode(DeviceNode node, IDaliCommunicationModule comm)
    {

        var address = ((DaliAddress)node.Address).Address;

        // This starts true and is ANDed with each read's status, so one nonzero Result makes it
        // false; it is checked only after all four reads have run.
        var res = true;
        var result = comm.Read(address, MB_0, FAMILY_TYPE_ADDRESS, 1);
        res &= result.Result == 0;
        var familyType = result.Data[0];

        result = comm.Read(address, MB_0, FAMILY_SUBTYPE_ADDRESS, 1);
        res &= result.Result == 0;
        var subFamilyType = result.Data[0];

        result = comm.Read(address, MB_0, VERSION_MAJOR_ADDRESS, 1);
        res &= result.Result == 0;
        var versionMaj = result.Data[0];

        result = comm.Read(address, MB_0, VERSION_MINOR_ADDRESS, 1);
        res &= result.Result == 0;
        var versionMin = result.Data[0];

        node.Name = GetName(familyType, subFamilyType);
        // For example, major byte 2 and minor byte 5 give "2.5".
        node.Version = $"{versionMaj}.{versionMin}";
        ((DaliNodeInfo)node.NodeInfo).FamilyType = familyType;
        ((DaliNodeInfo)node.NodeInfo).SubFamilyType = subFamilyType;

        // When a read fails, only Name and State are overridden; the version and type codes
        // written above stay on the node.
        if (!res)
        {
            node.Name = Languages.IDS_STR_ISCAN;
            node.State = NetworkState.Configured;
        }
    }


    private static String GetName(int familyType, int subFamilyType)
    {
        // The pairs are tested in order and the first match wins; any other pair yields
        // IDS_STR_NODE. The Universal case compares the subtype against a DaliBallasterTypes
        // value.
        if (familyType == (int)DaliFamilyTypes.Ballaster && subFamilyType == (int)DaliBallasterTypes.Light)
            return Languages.IDS_STR_NODELIGHT;
        else if (familyType == (int)DaliFamilyTypes.Ballaster && subFamilyType == (int)DaliBallasterTypes.MultifunctionISCE)
            return Languages.IDS_STR_BALLUNIVERSAL;
        else if (familyType == (int)DaliFamilyTypes.Ballaster && subFamilyType == (int)DaliBallasterTypes.Emergency)
            return Languages.IDS_STR_NODEEMERGENCY;
        else if (familyType == (int)DaliFamilyTypes.Ballaster && subFamilyType == (int)DaliBallasterTypes.Sensor)
            return Languages.IDS_STR_NODESENSORE;
        else if (familyType == (int)DaliFamilyTypes.Ballaster && subFamilyType == (int)DaliBallasterTypes.Switch)
            return Languages.IDS_STR_NODESWITCH;
        else if (familyType == (int)DaliFamilyTypes.DaliLoad && subFamilyType == (int)DaliLoadSubTypes.Light)
            return Languages.IDS_STR_NODELIGHT;
        else if (familyType == (int)DaliFamilyTypes.DaliLoad && subFamilyType == (int)DaliLoadSubTypes.Emergency)
            return Languages.IDS_STR_NODEEMERGENCY;
        else if (familyType == (int)DaliFamilyTypes.Universal && subFamilyType == (int)DaliBallasterTypes.Converter)
            return Languages.IDS_STR_GATEWAY;


        else return Languages.IDS_STR_NODE;
    }
}
