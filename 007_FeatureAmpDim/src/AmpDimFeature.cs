/*
 * Reads and writes one node's amp dim settings, which are a start and stop voltage and a start and
 * stop dim level, all kept in one memory bank. Amp_Dim_Behavior clears the cached values and
 * queues a read. The bytes that come back are decoded by ManageAmpDimReadMessage into one row
 * through AddAmpDimValuesRow. ApplyAmpDimSettings range-checks all four arguments, clears the
 * cache and queues RefreshAmpDimSettings. That method packs the values into a buffer with the same
 * byte layout the reader decodes, and writes it between an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;
using FeatureAmpDim;

internal class AmpDimFeature : AmpDimScriptBase
{

    private const ushort FEATURE_MB = 0xCB72;
    private const byte VALUES_ADDRESS = 0x03;

    internal AmpDimFeature(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Reports the single bank this feature touches, which is FEATURE_MB.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FEATURE_MB };
    }

    #region Script

    /// <summary>
    /// Queue an Action for reading the Amp Dim Led Values
    /// </summary>
    /// <param name="node">Node</param>
    internal override void Amp_Dim_Behavior(NetworkNode node)
    {
        // Clears old rows first, so the table holds only the row that the queued read adds later.
        FeatureData[FeatureSet.AmpDimLed.Values].Clear();
        // The lambda captures node and runs when the queue reaches it, not now.
        QueueAction(() => RefreshNodeConfiguration(node), FeatureSet.AmpDimLed.Values, ReadWriteStatus.Reading, node);
    }

    #endregion

    #region SendValues Method

    /// <summary>
    /// Read the Amp Dim LED Values from the device
    /// </summary>
    /// <param name="node">Node</param>
    protected override void RefreshNodeConfiguration(NetworkNode node)
    {
        // Reads (byte)IndexHelper.mr(12) bytes from VALUES_ADDRESS, the same count as the buffer
        // length that RefreshAmpDimSettings writes, and passes the reply to
        // ManageAmpDimReadMessage.
        ReadMemoryBank(FEATURE_MB, VALUES_ADDRESS, (byte)IndexHelper.mr(12), r => ManageAmpDimReadMessage(r), node);
    }

    #endregion

    #region Overrides for the Member Methods

    /// <summary>
    /// Queue an Action for Sending an Amp Dim Led Value
    /// </summary>
    /// <param name="startVoltage">Starting Voltage</param>
    /// <param name="stopVoltage">Stopping Voltage</param>
    /// <param name="startlevel">Starting DIM level</param>
    /// <param name="stopLevel">Stoping DIM level</param>
    /// <param name="node">Node</param>
    internal override void ApplyAmpDimSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Checks run in order: start level, stop level, start voltage, stop voltage. Every bound
        // is inclusive, and both levels share one range. The first failure throws
        // ArgumentException, and nothing is cleared or queued unless all four checks pass.
        if ((startlevel >= IndexHelper.mr(7)) && (startlevel <= IndexHelper.mr(6)))
        {
            if ((stopLevel <= IndexHelper.mr(6)) && (stopLevel >= IndexHelper.mr(7)))
            {
                if ((startVoltage >= IndexHelper.mr(8)) && (startVoltage <= IndexHelper.mr(9)))
                {
                    if ((stopVoltage >= IndexHelper.mr(10)) && (stopVoltage <= IndexHelper.mr(11)))
                    {
                        FeatureData[FeatureSet.AmpDimLed.Values].Clear();
                        QueueAction(() => RefreshAmpDimSettings(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDimLed.Values, ReadWriteStatus.Writing, node);
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                StringResources.GetString(8141), StringResources.GetString(8153)));
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                StringResources.GetString(8102), StringResources.GetString(8115)));
                }
            }
            else
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                StringResources.GetString(8108), StringResources.GetString(8083)));
            }
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                StringResources.GetString(8088), StringResources.GetString(8083)));
        }
    }


    #endregion

    #region SendValues Method

    /// <summary>
    /// Write the AMP DIM Start and Stop values
    /// </summary>
    /// <param name="startVoltage">Start Voltage</param>
    /// <param name="stopVoltage">Stop Voltage</param>
    /// <param name="startlevel">Start Dim Level</param>
    /// <param name="stopLevel">Stop Dim Level</param>
    /// <param name="node">Node</param>
    protected override void RefreshAmpDimSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Each level is scaled by IndexHelper.ss(0) and rounded. The read path divides by the same
        // factor and rounds again, so a level read back can differ from the one written by
        // rounding.
        int startDimValue = Convert.ToInt32(Math.Round(startlevel * IndexHelper.ss(0)));
        int stopDimValue = Convert.ToInt32(Math.Round(stopLevel * IndexHelper.ss(0)));
        // Convert.ToInt16 throws OverflowException outside -32768..32767. On a little-endian host,
        // the reverse puts the high byte first: 300 (0x012C) gives {0x2C,0x01}, which reverses to
        // {0x01,0x2C}.
        byte[] startValue = BitConverter.GetBytes(Convert.ToInt16(startVoltage));
        Array.Reverse(startValue);
        byte[] stopValue = BitConverter.GetBytes(Convert.ToInt16(stopVoltage));
        Array.Reverse(stopValue);
        byte[] request = new byte[IndexHelper.mr(12)];
        // Byte 0 takes the high byte and byte 1 the low byte, which matches Data[0] << 8 | Data[1]
        // in ManageAmpDimReadMessage. With 300 that is 0x01, 0x2C, which reads back as 300.
        request[1] = startValue[1];
        request[0] = startValue[0];
        // The (byte) cast keeps only the low 8 bits of the scaled level.
        request[IndexHelper.mr(3)] = (byte)startDimValue;
        // The stop voltage goes high byte first into index 3 and low byte into the
        // IndexHelper.mr(2) position, which mirrors the read path.
        request[3] = stopValue[0];
        request[IndexHelper.mr(2)] = stopValue[1];
        request[IndexHelper.mr(13)] = (byte)stopDimValue;

        // The bank is unlocked before the write and locked again right after it.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, VALUES_ADDRESS, request, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    private void ManageAmpDimReadMessage(CommunicationMessage message)
    {
        // Get the voltage levels

        int startVoltage = message.Data[0] << 8 | message.Data[1];
        int startlevel = Convert.ToInt32(Math.Round(message.Data[IndexHelper.mr(3)] / IndexHelper.ss(0)));
        int stopVoltage = message.Data[3] << 8 | message.Data[IndexHelper.mr(2)];
        int stopLevel = Convert.ToInt32(Math.Round(message.Data[IndexHelper.mr(13)] / IndexHelper.ss(0)));
        AddAmpDimValuesRow(startVoltage, stopVoltage, startlevel, stopLevel);
    }

    #endregion
}
