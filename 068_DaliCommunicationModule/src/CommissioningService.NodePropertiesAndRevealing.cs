/*
 * Reads identification data from a DALI node's memory banks through _comm and stores it on the
 * node's DaliNodeInfo, and blinks a node so it can be found. ReadNodeProperties first reads the
 * device type and subtype. It uses them to ask _memoryBanksDatabaseHandler for the offset and
 * length of each named parameter, and then reads each one from the bank given by
 * NumericConstants.td(22). The node's major DALI version selects how many identifier bytes are
 * read and whether hardware version bytes are read at all. After all reads, the node is marked as
 * read and the properties-changed handler is raised.
 */
using CommLayerInterface;
using DaliCommunicationModule;
using DatabaseHandler;
using NetworkLayout;
using System;
using System.Linq;

internal sealed partial class CommissioningService : ICommissioning
{
    #region Public Methods

    public void ReadNodeProperties(NetworkNode node)
    {
        // Also passed to every MemoryBankConverter call, so all reads in this method use the same
        // bank-number conversion.
        bool supportsFirmWareWithDS = false;
        CommunicationData result;
        byte deviceType = 0;
        byte deviceSubType = 0;

        // Only nodes with a DaliAddress and a DaliNodeInfo are processed; any other node returns
        // silently, without setting PropertiesRead or raising the event.
        if (node.Address is DaliAddress daliAddress)
        {
            if (daliAddress != null && node.NodeInfo is DaliNodeInfo info)
            {
                if (info != null)
                {
                    //Get DeviceType of node
                    Int32? version = info.SupportedDaliVersionMajor;
                    // A null major version makes the lifted comparison false, so such a node is
                    // handled like a version-1 node here and in the branch below.
                    supportsFirmWareWithDS = version > 1;
                    // Reads td(4) bytes from offset 0 of the bank to get the device type and
                    // subtype used for every database lookup that follows.
                    result = _comm.Read(daliAddress.Address, MemoryBankConverter.ConvertMemorybankNumber((ushort)NumericConstants.td(22), supportsFirmWareWithDS, node.SupportsSubMemoryBanks), 0, (byte)NumericConstants.td(4));
                    if (result.Result == CommunicationResult.OK)
                    {
                        // If this read fails, both values stay 0, which then goes through the
                        // support check below.
                        deviceType = result.Data[NumericConstants.td(11)];
                        deviceSubType = result.Data[0];
                    }

                    // When the database has no entry for this bank and type pair, including the
                    // 0/0 pair left by a failed read, the lookups fall back to type 1 with subtype
                    // td(23).
                    if (!_memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(NumericConstants.td(22), deviceType, deviceSubType))
                    {
                        deviceType = 1;
                        deviceSubType = (byte)NumericConstants.td(23);
                    }
                    // GetParameterValues returns null when no entry exists; the read is then
                    // skipped and TwelveNumberedCode keeps whatever value it had.
                    MemoryBanksDatabaseHandler.ParameterValues values = _memoryBanksDatabaseHandler.GetParameterValues(NumericConstants.td(22), deviceType, deviceSubType, EmbeddedCodeLoader.LookupString(14895));
                    if (values != null)
                    {
                        // Convert.ToByte throws OverflowException if the database offset or length
                        // lies outside 0 to 255.
                        result = _comm.Read(daliAddress.Address, MemoryBankConverter.ConvertMemorybankNumber((ushort)NumericConstants.td(22), supportsFirmWareWithDS, node.SupportsSubMemoryBanks), Convert.ToByte(values.Offset), Convert.ToByte(values.BytesToRead));
                        if (result.Result == CommunicationResult.OK)
                        {
                            info.TwelveNumberedCode = result.Data;
                        }
                    }

                    version = info.SupportedDaliVersionMajor;
                    // A null version also takes this branch, so those nodes get the shorter
                    // identifier and cleared hardware versions.
                    if (!(version > 1))
                    {
                        result = _comm.Read(daliAddress.Address, MemoryBankConverter.ConvertMemorybankNumber(0, supportsFirmWareWithDS, node.SupportsSubMemoryBanks), (byte)NumericConstants.td(24), (byte)NumericConstants.td(4));
                        if (result.Result == CommunicationResult.OK)
                        {
                            // The bytes are reversed, so the last byte read comes first in the
                            // string; each byte is formatted with the looked-up format string and
                            // appended to the result.
                            info.DeviceIdentifier = result.Data.Reverse().Aggregate(
                                                                                    string.Empty,
                                                                                    (current, data) => current + data.ToString(EmbeddedCodeLoader.LookupString(14865))
                                                                                    );
                        }
                        // Cleared here regardless of the read result, so values from an earlier
                        // read do not survive for these nodes.
                        info.HardwareVersionMajor = null;
                        info.HardwareVersionMinor = null;
                    }
                    else
                    {
                        // Newer nodes read td(25) bytes from the same offset instead of td(4).
                        result = _comm.Read(daliAddress.Address, MemoryBankConverter.ConvertMemorybankNumber(0, supportsFirmWareWithDS, node.SupportsSubMemoryBanks), (byte)NumericConstants.td(24), (byte)NumericConstants.td(25));
                        if (result.Result == CommunicationResult.OK)
                        {
                            info.DeviceIdentifier = result.Data.Reverse().Aggregate(
                                                                                       string.Empty,
                                                                                       (current, data) => current + data.ToString(EmbeddedCodeLoader.LookupString(14866))
                                                                                       );
                        }

                        // On failure the previous hardware version values are left as they were,
                        // unlike the older-version branch, which clears them.
                        result = _comm.Read(daliAddress.Address, MemoryBankConverter.ConvertMemorybankNumber(0, supportsFirmWareWithDS, node.SupportsSubMemoryBanks), (byte)NumericConstants.td(26), (byte)NumericConstants.td(3));
                        // As with the other reads, the result status is checked before indexing
                        // the data.
                        if (result.Result == CommunicationResult.OK)
                        {
                            info.HardwareVersionMajor = result.Data[0];
                            info.HardwareVersionMinor = result.Data[1];
                        }
                    }

                    values = _memoryBanksDatabaseHandler.GetParameterValues(NumericConstants.td(22), deviceType, deviceSubType, EmbeddedCodeLoader.LookupString(14888));
                    if (values != null)
                    {
                        result = _comm.Read(daliAddress.Address, MemoryBankConverter.ConvertMemorybankNumber((ushort)NumericConstants.td(22), supportsFirmWareWithDS, node.SupportsSubMemoryBanks), Convert.ToByte(values.Offset), Convert.ToByte(values.BytesToRead));
                        if (result.Result == CommunicationResult.OK)
                        {
                            // Byte 0 is shifted left by td(25) bits and combined with byte 1, so
                            // byte 0 forms the high part of the revision.
                            info.FirmwareRevision = (result.Data[0] << NumericConstants.td(25)) | result.Data[1];
                        }
                        else
                        {
                            // A failed read clears the revision, but a missing database entry
                            // leaves the old value in place.
                            info.FirmwareRevision = null;
                        }
                    }

                    values = _memoryBanksDatabaseHandler.GetParameterValues(NumericConstants.td(22), deviceType, deviceSubType, EmbeddedCodeLoader.LookupString(14905));

                    if (values != null)
                    {
                        result = _comm.Read(daliAddress.Address, MemoryBankConverter.ConvertMemorybankNumber((ushort)NumericConstants.td(22), supportsFirmWareWithDS, node.SupportsSubMemoryBanks), Convert.ToByte(values.Offset), Convert.ToByte(values.BytesToRead));

                        // Both null and the result status are checked, so only a successful read
                        // sets the release level from byte 0.
                        if (result != null && result.Result == CommunicationResult.OK)
                        {
                            // The raw byte is treated as a character code and stored as a
                            // one-character string.
                            char releaseLevel = (char)result.Data[0];
                            info.FirmwareReleaseLevel = releaseLevel.ToString();
                        }
                    }

                    // Set even if some of the reads failed, so it means the sequence ran, not that
                    // every field was filled.
                    info.PropertiesRead = true;
                    RaisePropertiesRead();
                }
            }
        }
    }

    /// <summary>
    /// Returns an empty string for every node.
    /// </summary>
    public String GetUniqueChipId(NetworkNode node)
    {
        return String.Empty;
    }

    public bool SupportsPropertyReading(NetworkNode node)
    {
        if (!IsDaliDevice(node))
        {
            return false;
        }

        // An exact type comparison, so a subclass of DeviceNode returns false here.
        return node.GetType() == typeof(DeviceNode);
    }

    private void RaisePropertiesRead()
    {
        // The handler is copied to a local first so that an unsubscribe between the null check and
        // the call cannot leave a null delegate to invoke.
        EventHandler<EventArgs> handler = nodePropertiesChangedHandler;
        if (handler != null)
        {
            handler(this, new EventArgs());
        }
    }

    /// <summary>
    /// Returns false for nodes that do not support revealing or have no DaliAddress; otherwise it
    /// sends a blink and returns true without checking the outcome of Blink.
    /// </summary>
    public bool Reveal(NetworkNode node)
    {
        if (!SupportsRevealing(node))
        {
            return false;
        }

        if (!(node.Address is DaliAddress daliAddress))
        {
            return false;
        }

        _comm.Blink(daliAddress.Address);
        return true;
    }

    public bool SupportsRevealing(NetworkNode node)
    {
        // Revealing is offered for every DALI device, while property reading also requires the
        // node to be exactly a DeviceNode.
        return IsDaliDevice(node);
    }

    #endregion Public Methods
}
