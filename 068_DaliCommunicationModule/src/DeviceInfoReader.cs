/*
 * Fills in a DALI device node's family type, subtype, name and version from four single-byte reads
 * of memory bank 0. Each read's result is folded into one online flag. If any read fails, the name
 * and state are overwritten to mark the device as unknown and offline.
 */
using DaliCommunicationModule;
using NetworkLayout;

static class DeviceInfoReader
{
    const ushort DALIMB0 = 0x00;
    const byte DEVICE_TYPE_ADDRESS = 23;
    const byte DEVICE_FAMILY_TYPE_ADDRESS = 25;
    const byte DEVICE_FAMILY_SUBTYPE_ADDRESS = 26;
    const byte VERSION_MAJOR_ADDRESS = 9;
    const byte VERSION_MINOR_ADDRESS = 10;
    public static void ReadDeviceNode(this DeviceNode node, IDaliCommunicationModule comm)
    {
        var online = true;
        // The cast assumes the node carries a DaliAddress; any other address type throws
        // InvalidCastException.
        byte address = ((DaliAddress)node.Address).Address;
        CommunicationData data = default(CommunicationData);
        int deviceFamilyType = default(int), deviceFamilySubType = default(int), majorVer = default(int), minorVer = default(int);
        data = comm.Read(address, DALIMB0, DEVICE_FAMILY_TYPE_ADDRESS, 0x01);
        deviceFamilyType = data.Data[0];
        online &= data.Result == CommunicationResult.OK;
        data = comm.Read(address, DALIMB0, DEVICE_FAMILY_SUBTYPE_ADDRESS, 0x01);
        deviceFamilySubType = data.Data[0];
        online &= data.Result == CommunicationResult.OK;
        data = comm.Read(address, DALIMB0, VERSION_MAJOR_ADDRESS, 0x01);
        majorVer = data.Data[0];
        online &= data.Result == CommunicationResult.OK;
        data = comm.Read(address, DALIMB0, VERSION_MINOR_ADDRESS, 0x01);
        minorVer = data.Data[0];
        online &= data.Result == CommunicationResult.OK;
        node.NodeInfo.FamilyType = deviceFamilyType;
        ((DaliNodeInfo)node.NodeInfo).SubFamilyType = deviceFamilySubType;
        // Family type 0x0A with subtype 0x0A selects the first name, and every other pair falls
        // back to the configurator name.
        node.Name = deviceFamilyType == 0x0A && deviceFamilySubType == 0x0A ? Strings.DALIBuster2 : Strings.EmergoConfigurator;
        node.Version = $"{majorVer}.{minorVer}";
        // The version is assigned even when offline, and a successful read does not set the state
        // back online.
        if (!online)
        {
            node.Name = Strings.Unknown;
            node.State = NetworkState.Offline;
        }
    }
}
