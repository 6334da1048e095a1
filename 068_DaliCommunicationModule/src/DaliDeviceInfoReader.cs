/*
 * Reads a DALI device's identification data over the communication module and stores it on the
 * DeviceNode. ReadDeviceInfo runs the steps in a fixed order: query the supported DALI version,
 * classify the device type, pick the identification memory bank, adjust the memorybank type, then
 * read version, name, family and sub family. Offsets for those reads come from the memory banks
 * database, keyed by bank and product identification version. Every step casts node.NodeInfo to
 * DaliNodeInfo and node.Address to DaliAddress. Later steps read SupportedDaliVersionMajor and
 * node.DeviceType, which the first two steps fill in. If the memory-bank read reports failure and
 * the major version is below 2, per-type probe classes run as a fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DaliCommunicationModule;
using DatabaseHandler;
using NetworkLayout;

/// <summary>
/// Reads the identification data of a Dali device: supported Dali version, device type,
/// name, version, family and sub family.
/// </summary>
internal static class DaliDeviceInfoReader
{
    /// <summary>
    /// Memory bank numbers passed to comm.Read. MB_IDENTIFICATION and SUBMB_IDENTIFICATION are the
    /// two banks GetIdentificationMemoryBank can choose between.
    /// </summary>
    private const ushort MB_207_001 = 52993;
    private const ushort MB_0 = 0;
    private const ushort MB_110 = 28160;
    private const ushort SUBMB_IDENTIFICATION = 25650;
    private const ushort MB_IDENTIFICATION = 12800;
    /// <summary>
    /// Product identification version used for database lookups whenever the database reports the
    /// version read from the device as unsupported.
    /// </summary>
    private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 1;
    private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 69;
    /// <summary>
    /// Byte offsets of the minor and major version inside the identification bank.
    /// GetDeviceTypeByMemorybank also uses them as indexes into a 4-byte read that starts at offset
    /// 0.
    /// </summary>
    private const byte MB_VERSION_ADDR_MINOR = 0;
    private const byte MB_VERSION_ADDR_MAJOR = 3;
    /// <summary>
    /// The tooling properties header is read as 4 bytes from offset 0 of MB_207_001. The major
    /// version sits at index 3 and the minor at index 0.
    /// </summary>
    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_ADDR = 0;
    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_OFFSET = 4;
    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_MAJOR_VERSION_POS = 3;
    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_MINOR_VERSION_POS = 0;
    /// <summary>
    /// Command codes passed to comm.CommandSend.
    /// </summary>
    private const int QUERY_DEVICE_TYPE = 153;
    private const int QUERY_TYPE_1 = 65791;
    private const int QUERY_TYPE_2 = 131327;
    private const int QUERY_TYPE_6 = 393471;
    private const int QUERY_TYPE_8 = 524543;
    private const int QUERY_VERSION_NUMBER = 151;

    /// <summary>
    /// Gets the device information.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="comm">The comm.</param>
    /// <param name="memoryBanksDatabaseHandler">The memory banks database handler.</param>
    internal static void ReadDeviceInfo(DeviceNode node, IDaliCommunicationModule comm,
        IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler)
    {
        // Must run first: it sets SupportedDaliVersionMajor, which the bank choice, the memorybank
        // type adjustment and the fallback check below all read.
        GetSupportedMemorybankVersion(node, comm);
        // Fills node.DeviceType, which the sensor branch of the memory-bank read and the fallback
        // loop both inspect.
        ReadDeviceType(node, comm, memoryBanksDatabaseHandler);
        var identificationMemorybank = GetIdentificationMemoryBank(node, comm);
        // Can overwrite the MemorybankType set in the first step, but only for devices whose major
        // version is not 2 or higher.
        GetDeviceInfo(node, identificationMemorybank);

        var deviceInfoSuccessfull = GetDeviceInfo(node, comm, memoryBanksDatabaseHandler, identificationMemorybank);
        if (!deviceInfoSuccessfull)
        {
            // A major version of 255 (device answered 255) skips the fallback, as does any value
            // of 2 or more.
            if (((DaliNodeInfo)node.NodeInfo).SupportedDaliVersionMajor < 2)
            {
                // Each entry in node.DeviceType is handled in list order by its own probe.
                foreach (var deviceType in node.DeviceType)
                {
                    switch (deviceType)
                    {
                        case DeviceType.CONTROLGEAR: NodeInfoProbe.ProbeNode(node, comm); break;
                        case DeviceType.CONTROLDEVICE: NodeVersionProbe.ProbeVersion(node, comm); break;
                        case DeviceType.CONTAINER: NodeIdentifier.Identify(node, comm); break;
                        case DeviceType.SENSOR: DeviceInfoReader.ReadDeviceNode(node, comm); break;
                        // Types without a probe, such as UNKNOWN, get placeholder name and version
                        // texts.
                        default:
                            node.Name= "Device Undefined";
                            node.Version = "Unknown";
                            break;
                    }
                }
            }
        }

        // Set whether or not any read succeeded, so these flags record that reading was attempted.
        node.NameRead = true;
        node.VersionRead = true;
    }

    /// <summary>
    /// Gets the Dali version supported by the device.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="comm">The comm.</param>
    /// <returns>
    /// Version of Dali supported split in to major and minor values
    /// </returns>
    internal static Tuple<int?, int?> ReadSupportedDaliVersion(DeviceNode node, IDaliCommunicationModule comm)
    {
        // Only the first data byte of the answer is used.
        var result = comm.CommandSend(((DaliAddress)node.Address).Address, QUERY_VERSION_NUMBER, 0);
        // Values from 2 to 254 are split: the upper six bits give the major version and the lower
        // two bits give the minor. For example, 8 gives 2.0, 9 gives 2.1 and 2 gives 0.2.
        if (result.Data[0] > 1 && result.Data[0] != 255)
        {
            return new Tuple<int?, int?>(new Nullable<int>(result.Data[0] >> 2),
                                         new Nullable<int>(result.Data[0] & 3));
        }
        else if (result.Data[0] == 255)
        {
            // 255 yields major 255 with no minor. Callers comparing major against 2 treat this
            // like a version 2 device.
            return new Tuple<int?, int?>(new Nullable<int>(255), default(int?));
        }
        else
        {
            // Answers of 0 or 1 are reported as version 1.0.
            return new Tuple<int?, int?>(new Nullable<int>(1), new Nullable<int>(0));
        }
    }

    /// <summary>
    /// Gets the supported memorybank version.
    /// Method gets major and minor version of the Dali protocol supported by the device.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="comm">The comm.</param>
    private static void GetSupportedMemorybankVersion(DeviceNode node, IDaliCommunicationModule comm)
    {
        // Despite its name, deviceType holds the (major, minor) version tuple.
        var deviceType = ReadSupportedDaliVersion(node, comm);
        DaliNodeInfo deviceInfo = (DaliNodeInfo)node.NodeInfo;

        deviceInfo.SupportedDaliVersionMinor = deviceType.Item2;
        deviceInfo.SupportedDaliVersionMajor = deviceType.Item1;

        // MapMemorybankType is an extension on the nullable major version. GetDeviceInfo(node,
        // bank) may replace this value for older devices.
        node.MemorybankType = deviceInfo.SupportedDaliVersionMajor.MapMemorybankType();
    }

    /// <summary>
    /// Method returns the identification memorybank supported by device.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="comm"></param>
    /// <returns></returns>
    private static ushort GetIdentificationMemoryBank(DeviceNode node, IDaliCommunicationModule comm)
    {
        var supportedVersion = ((DaliNodeInfo)node.NodeInfo).SupportedDaliVersionMajor;

        // Major version 2 or higher, including 255, picks the sub bank without any bus traffic.
        if (supportedVersion >= 2)// FOR IEC62386 device
        {
            return SUBMB_IDENTIFICATION;
        }

        var address = ((DaliAddress)node.Address).Address;
        // Probes one byte at offset 0. TIMEOUT is accepted alongside OK, so only other results
        // move on to probing the next bank.
        var result = comm.Read(address, MB_IDENTIFICATION, 0, 1);
        if (result.Result == CommunicationResult.TIMEOUT || result.Result == CommunicationResult.OK)
        {
            return MB_IDENTIFICATION;
        }

        result = comm.Read(address, SUBMB_IDENTIFICATION, 0, 1);
        if (result.Result == CommunicationResult.TIMEOUT || result.Result == CommunicationResult.OK)
        {
            return SUBMB_IDENTIFICATION;
        }
        // If neither probe is accepted, MB_IDENTIFICATION is still used.
        return MB_IDENTIFICATION;
    }

    /// <summary>
    /// Sets the memorybank type of devices not supporting Dali version 2 or higher.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="identificationMemoryBank">The memory bank identification.</param>
    private static void GetDeviceInfo(DeviceNode node, ushort identificationMemoryBank)
    {
        var deviceInfo = node.NodeInfo as DaliNodeInfo;
        if (deviceInfo != null)
        {
            var deviceVersion = deviceInfo.SupportedDaliVersionMajor;
            // Also true when the major version is null, because a lifted comparison with null
            // yields false.
            if (!(deviceVersion >= 2))
            {
                // The identification bank chosen earlier decides between MB_INFO and
                // IDENTIFICATION.
                if (identificationMemoryBank == MB_IDENTIFICATION)
                {
                    node.MemorybankType = MemorybankType.MB_INFO;
                }
                else
                {
                    node.MemorybankType = MemorybankType.IDENTIFICATION;
                }
            }
        }
    }

    /// <summary>
    /// Maps the value from int to enum.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>
    /// Device type
    /// </returns>
    private static DeviceType MapMakeValueEnum(int value)
    {
        // Only 1 and 8 map to known types; every other value maps to UNKNOWN.
        switch(value)
        {
            case 1: return DeviceType.CONTROLGEAR;
            case 8: return DeviceType.SENSOR;
            default: return DeviceType.UNKNOWN;
        }
    }

    /// <summary>
    /// Gets the type of the device.
    /// </summary>
    /// <param name="address">The address.</param>
    /// <param name="comm">The comm.</param>
    /// <returns>
    /// Device type
    /// </returns>
    private static DeviceType GetDeviceType(byte address, IDaliCommunicationModule comm)
    {
        // Used after QUERY_DEVICE_TYPE collides. A successful read of MB_110 alone classifies the
        // device as a container.
        var answer = comm.Read(address, MB_110, 0, 1);

        if (answer.Result == CommunicationResult.OK)
        {
            return DeviceType.CONTAINER;
        }
        return DeviceType.UNKNOWN;
    }

    /// <summary>
    /// Gets the type of the device by querying the supported device types.
    /// </summary>
    /// <param name="address">The address.</param>
    /// <param name="comm">The comm.</param>
    /// <returns>Device Type</returns>
    private static DeviceType GetDeviceTypeByCGMemorybank(byte address, IDaliCommunicationModule comm)
    {
        // All four type queries are always sent, but only the first OK in this order is returned.
        // For example, if the type 2 and type 6 queries both succeed, CONTROLDEVICE wins.
        var deviceTypes = new List<DeviceType>();

        if (comm.CommandSend(address, QUERY_TYPE_1, 0).Result == CommunicationResult.OK)
        {
            deviceTypes.Add(DeviceType.CONTROLGEAR_CONTAINER);
        }
        if (comm.CommandSend(address, QUERY_TYPE_2, 0).Result == CommunicationResult.OK)
        {
            deviceTypes.Add(DeviceType.CONTROLDEVICE);
        }
        if (comm.CommandSend(address, QUERY_TYPE_6, 0).Result == CommunicationResult.OK)
        {
            deviceTypes.Add(DeviceType.CONTAINER);
        }
        if (comm.CommandSend(address, QUERY_TYPE_8, 0).Result == CommunicationResult.OK)
        {
            deviceTypes.Add(DeviceType.CONTROLGEAR_LED);
        }
        if (!deviceTypes.Any())
        {
            return DeviceType.UNKNOWN;
        }
        return deviceTypes[0];
    }

    /// <summary>
    /// Gets the device information.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="comm">The comm.</param>
    /// <param name="memoryBanksDatabaseHandler">The memory banks database handler.</param>
    /// <param name="identificationMemorybank">The device identification memory bank</param>
    /// <returns>True if succeed, False if Failed</returns>
    private static bool GetDeviceInfo(DeviceNode node, IDaliCommunicationModule comm,
        IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler, ushort identificationMemorybank)
    {
        var address = ((DaliAddress)node.Address).Address;

        // The major byte is read before the minor byte. Either failure returns false before the
        // node is modified.
        var result = comm.Read(address, identificationMemorybank, MB_VERSION_ADDR_MAJOR, 1);
        if (result.Result != CommunicationResult.OK)
        {
            return false;
        }
        var productIdentificationMajorVersion = result.Data[0];

        result = comm.Read(address, identificationMemorybank, MB_VERSION_ADDR_MINOR, 1);
        if (result.Result != CommunicationResult.OK)
        {
            return false;
        }
        var productIdentificationMinorVersion = result.Data[0];

        // An unsupported version falls back to 1.69, so the parameter lookups below still find an
        // entry layout.
        if (memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported((int)identificationMemorybank, (int)productIdentificationMajorVersion, (int)productIdentificationMinorVersion) == false)
        {
            productIdentificationMajorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION;// default version value
            productIdentificationMinorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION;
        }
        // From here on, every read ANDs its outcome into commandResult. A failure makes the method
        // return false but does not stop later reads, and the node fields are still written.
        var commandResult = true;//Assume successfull

        //Get Version Information
        int version;
        int subVersion;
        // MB_0 offset 0x09 supplies the major part of node.Version.
        result = comm.Read(address, MB_0, 0x09, 1);
        commandResult &= result.Result == CommunicationResult.OK;
        version = result.Data[0];

        // For sensors whose MB_0 read failed, the version comes from text instead. Bank 0xC800 is
        // tried first (one byte at 0x20, then seven at 0x21), and bank 0xC900 (0x30 and 0x31) if
        // that first byte fails.
        if (!commandResult && node.DeviceType.Contains(DeviceType.SENSOR))
        {
            commandResult = true;
            result = comm.Read(address, 0xC800, 0x20, 1);
            commandResult &= result.Result == CommunicationResult.OK;
            string versionText = Encoding.Default.GetString(result.Data);
            if (commandResult)
            {
                result = comm.Read(address, 0xC800, 0x21, 7);
                commandResult &= result.Result == CommunicationResult.OK;
                versionText += Encoding.Default.GetString(result.Data);
            }
            else
            {
                // Reset so that only the second bank's reads decide commandResult.
                commandResult = true;
                result = comm.Read(address, 0xC900, 0x30, 1);
                commandResult &= result.Result == CommunicationResult.OK;
                versionText = Encoding.Default.GetString(result.Data);
                if (commandResult)
                {
                    result = comm.Read(address, 0xC900, 0x31, 7);
                    commandResult &= result.Result == CommunicationResult.OK;
                    versionText += Encoding.Default.GetString(result.Data);
                }
            }

            // Trailing NULs are stripped, then the text must be digits, a dot and digits. For
            // example, "3.12" gives version 3 and subVersion 12, while anything else gives 0.0.
            versionText = versionText.TrimEnd('\0');
            var versionPattern = new Regex(@"^\d+\.\d+$");
            if (versionPattern.IsMatch(versionText))
            {
                var versionParts = versionText.Split('.');
                version = int.Parse(versionParts[0]);
                subVersion = int.Parse(versionParts[1]);
            }
            else
            {
                version = 0;
                subVersion = 0;
            }
        }
        else
        {
            // MB_0 offset 0x0A supplies the minor part. For example, bytes 2 and 5 produce Version
            // "2.5".
            result = comm.Read(address, MB_0, 0x0A, 1);
            commandResult &= result.Result == CommunicationResult.OK;
            subVersion = result.Data[0];
        }

        // Get Family And SubFamily Type
        int familyType = 0;
        // Offset and length come from the database entry for this bank and product identification
        // version. A missing entry marks failure and leaves the value at 0. Only the first data
        // byte is kept, whatever BytesToRead is.
        var identifier = memoryBanksDatabaseHandler.GetParameterValues
                            ((int)identificationMemorybank, productIdentificationMajorVersion,
                            productIdentificationMinorVersion, "ProductIdentifiation_Family_Type");
        if (identifier != null)
        {
            result = comm.Read(address, identificationMemorybank, Convert.ToByte(identifier.Offset), Convert.ToByte(identifier.BytesToRead));
            commandResult &= result.Result == CommunicationResult.OK;
            familyType = result.Data[0];
        }
        else
        {
            commandResult = false;
        }
        // The sub family byte is looked up and read the same way as the family byte.
        int subFamilyTpe = 0;
        identifier = memoryBanksDatabaseHandler.GetParameterValues
                            ((int)identificationMemorybank, productIdentificationMajorVersion,
                            productIdentificationMinorVersion, "ProductIdentifiation_SubFamily_Type");
        if (identifier != null)
        {
            result = comm.Read(address, identificationMemorybank, Convert.ToByte(identifier.Offset), Convert.ToByte(identifier.BytesToRead));
            commandResult &= result.Result == CommunicationResult.OK;
            subFamilyTpe = result.Data[0];
        }
        else
        {
            commandResult = false;
        }

        // The identifier text becomes node.Name and stays empty if the database has no entry.
        string identifierValue = string.Empty;
        identifier = memoryBanksDatabaseHandler.GetParameterValues
                            ((int)identificationMemorybank, productIdentificationMajorVersion,
                            productIdentificationMinorVersion, "ProductIdentifiation_Identifier");
        if (identifier != null)
        {
            result = comm.Read(address, identificationMemorybank, Convert.ToByte(identifier.Offset), Convert.ToByte(identifier.BytesToRead));
            commandResult &= result.Result == CommunicationResult.OK;
            // Decoded with Encoding.Default, with trailing NUL padding removed.
            identifierValue = Encoding.Default.GetString(result.Data).TrimEnd('\0');
        }
        else
        {
            commandResult = false;
        }

        var haveSubMemoryBanks = false;
        // If this header read fails, commandResult is not touched and the device is simply
        // reported as having no sub memory banks.
        result = comm.Read(address, MB_207_001, MB_CONFIGURATION_TOOLING_PROPERTIES_ADDR, MB_CONFIGURATION_TOOLING_PROPERTIES_OFFSET);
        if (result.Result == CommunicationResult.OK)
        {
            // The version bytes from the header select which database layout to use for
            // MB_207_001.
            var toolingProperties = memoryBanksDatabaseHandler.GetParameterValues(MB_207_001,
                result.Data[MB_CONFIGURATION_TOOLING_PROPERTIES_MAJOR_VERSION_POS],
                result.Data[MB_CONFIGURATION_TOOLING_PROPERTIES_MINOR_VERSION_POS], "ProductIdentifiation_Provided_SubMemembanks");
            if (toolingProperties != null)
            {
                result = comm.Read(address, MB_207_001, Convert.ToByte(toolingProperties.Offset), Convert.ToByte(toolingProperties.BytesToRead));
                commandResult &= result.Result == CommunicationResult.OK;
                // Only a first byte equal to 1 counts as supporting sub memory banks.
                haveSubMemoryBanks = result.Data[0] == 1;
            }
        }

        // Written even when commandResult is false, so any fallback probes in ReadDeviceInfo start
        // from these values.
        node.Name = identifierValue;
        node.Version = $"{version}.{subVersion}";
        node.SupportsSubMemoryBanks = haveSubMemoryBanks;
        ((DaliNodeInfo)node.NodeInfo).FamilyType = familyType;
        ((DaliNodeInfo)node.NodeInfo).SubFamilyType = subFamilyTpe;

        return commandResult;
    }

    /// <summary>
    /// Queries the device type of the node and adds it to the device types of the node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="comm">The comm.</param>
    /// <param name="memoryBanksDatabaseHandler">The memory banks database handler.</param>
    private static void ReadDeviceType(DeviceNode node, IDaliCommunicationModule comm,
        IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler)
    {
        var address = ((DaliAddress)node.Address).Address;

        // The outcome of this query decides which classification path adds an entry to
        // node.DeviceType. Each path adds exactly one entry.
        var result = comm.CommandSend(address, QUERY_DEVICE_TYPE, 0);
        // A timeout also marks the node as not responding.
        if (result.Result == CommunicationResult.TIMEOUT)
        {
            node.State = NetworkState.NOT_RESPONDING;
            node.DeviceType.Add(DeviceType.UNKNOWN);
            return;
        }
        // On a collision, the device is classified by probing MB_110 instead.
        if (result.Result == CommunicationResult.COLLISION)
        {
            node.DeviceType.Add(GetDeviceType(address, comm));
            return;
        }
        // Any answer that is not exactly one byte is treated as unknown.
        if (result.Data.Length != 1)
        {
            node.DeviceType.Add(DeviceType.UNKNOWN);
            return;
        }

        switch (result.Data[0])
        {
            // 0 needs a memory bank lookup to tell the actual type.
            case 0:
                node.DeviceType.Add(GetDeviceTypeByMemorybank(address, comm, memoryBanksDatabaseHandler));
                break;
            case 2:
                node.DeviceType.Add(DeviceType.CONTROLDEVICE);
                break;
            case 6:
                node.DeviceType.Add(DeviceType.CONTAINER);
                break;
            case 8:
                node.DeviceType.Add(DeviceType.CONTROLGEAR_LED);
                break;
            case 9:
                node.DeviceType.Add(DeviceType.CONTROLGEAR_SWITCHING);
                break;
            // Both 50 and 51 map to SENSOR.
            case 50:
            case 51:
                node.DeviceType.Add(DeviceType.SENSOR);
                break;
            // 255 falls back to querying each device type one at a time.
            case 255:
                node.DeviceType.Add(GetDeviceTypeByCGMemorybank(address, comm));
                break;
            default:
                node.DeviceType.Add(DeviceType.UNKNOWN);
                break;
        }
    }

    /// <summary>
    /// Gets the type of the device from the memory banks of the device.
    /// </summary>
    /// <param name="address">The address.</param>
    /// <param name="comm">The comm.</param>
    /// <param name="memoryBanksDatabaseHandler">The memory banks database handler.</param>
    /// <returns>Device Type</returns>
    private static DeviceType GetDeviceTypeByMemorybank(byte address, IDaliCommunicationModule comm,
        IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler)
    {
        // Reads two bytes at MB_0 offset 0x1B and combines them high byte first. If the result
        // exceeds 255, the bytes are swapped. For example, bytes 0 and 8 give 8 (SENSOR), and
        // bytes 8 and 0 give 2048, which is swapped to 8.
        var result = comm.Read(address, MB_0, 0x1B, 2);
        if (result.Result == CommunicationResult.OK)
        {
            var firstByte = result.Data[0];
            var secondByte = result.Data[1];
            var value = (firstByte << 8) + secondByte;
            if (value > 255)
            {
                value = (secondByte << 8) + firstByte;
            }
            return MapMakeValueEnum(value);
        }

        // Otherwise the type comes from the identification bank. Four bytes from offset 0 give the
        // minor version at index 0 and the major at index 3.
        result = comm.Read(address, MB_IDENTIFICATION, MB_VERSION_ADDR_MINOR, 4);
        var majorVersion = result.Data[MB_VERSION_ADDR_MAJOR];
        var minorVersion = result.Data[MB_VERSION_ADDR_MINOR];
        // An unsupported version falls back to 1.69 for the parameter lookup.
        if (!memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(MB_IDENTIFICATION, majorVersion, minorVersion))
        {
            majorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION;
            minorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION;
        }

        // Without a database entry for the device type parameter, the type stays UNKNOWN.
        var parameter = memoryBanksDatabaseHandler.GetParameterValues(MB_IDENTIFICATION, majorVersion, minorVersion, "ProductIdentifiation_Device_Type");
        if (parameter == null)
        {
            return DeviceType.UNKNOWN;
        }

        result = comm.Read(address, MB_IDENTIFICATION, Convert.ToByte(parameter.Offset), Convert.ToByte(parameter.BytesToRead));
        if (result.Result != CommunicationResult.OK)
        {
            return DeviceType.UNKNOWN;
        }

        // A 2-byte parameter is combined high byte first; otherwise only the first byte is mapped.
        if (parameter.BytesToRead == 2)
        {
            return MapMakeValueEnum((result.Data[0] << 8) + result.Data[1]);
        }
        return MapMakeValueEnum(result.Data[0]);
    }
}
