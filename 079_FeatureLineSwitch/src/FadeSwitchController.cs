using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// The class with functionality for 'line switch' variation 2 feature version.
/// </summary>
internal class FadeSwitchController : FadeSwitchFeature
{
    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="FadeSwitchController"/> second variation class.
    /// </summary>
    internal FadeSwitchController(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Overrides
    #region Write (with polarity) enabled/disabled
    /// <summary>
    /// Write to a network node before really writing the fade values.
    /// </summary>
    /// <param name="activeLevel">The active level.</param>
    /// <param name="inactiveLevel">The inactive level.</param>
    /// <param name="polarity">The polarity.</param>
    /// <param name="node">The network node where to write on.</param>
    protected override void ApplyLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        // The bank is unlocked before the writes and locked again after them. Each write between
        // the two calls depends on the unlock.
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);

        // The levels are cast to ushort and written in big-endian order, so values outside
        // 0..65535 wrap.
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(1), Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(8), Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);

        byte[] data = new byte[1];
        data[0] = (byte)polarity;
        // The polarity is cast to a byte, so only its low 8 bits are stored.
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(7), data, node);

        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }
    #endregion

	#region Write (with separate fade values)
    /// <summary>
    /// Write the fade values to a network node before really writing the fade values.
    /// </summary>
    /// <param name="fadeOnTime">The fade on time of the lamp.</param>
    /// <param name="switchOffDelayTime">The switch off delay time of the lamp.</param>
    /// <param name="fadeOffTime">The fade off time of the lamp.</param>
    /// <param name="node">The network node where to write on.</param>
    protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // This override writes each value to its own bank address instead of sending the packed
        // command entry that the base class uses.
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);

		byte[] DATA = new byte[1];
		DATA[0] = (byte)fadeOnTime;
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), DATA, node);

        // The delay is stored big-endian, which matches the way Read_Dali rebuilds it with the
        // first byte as the high part.
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);

		byte[] fadeOffData = new byte[1];
		fadeOffData[0] = (byte)fadeOffTime;
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), fadeOffData, node);

        // The bank is locked even though no check is made on the results of the three writes.
        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }
    #endregion

    #region Write (with on/off switching) enabled/disabled
    /// <summary>
    /// Write to a network node before really writing the on/off switching.
    /// </summary>
    /// <param name="enabled">if set to <c>true</c> [enabled].</param>
    /// <param name="node">The network node where to write on.</param>
    protected override void WriteLineSwitchCommand(bool enabled, NetworkNode node)
    {
        // The same unlock, write and lock order applies to the on/off flag.
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);

        byte[] data = new byte[1];
        data[0] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), data, node);

        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }
    #endregion

    #region Read (with on/off switching) enabled/disabled
    /// <summary>
    /// Read from network node before really checking the result.
    /// </summary>
    /// <param name="node">The network node.</param>
    protected override void ReadLineSwitchSetting(NetworkNode node)
    {
        // The flag is read from the same bank and address that WriteLineSwitchCommand writes to.
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), 1, response => HandleReadResponse(response), node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // Any nonzero byte reads back as enabled.
        bool enabled = Convert.ToBoolean(message.Data[0]);
        AddFeatureRow(enabled);
    }
    #endregion

    #region Read (with polarity) enabled/disabled
    /// <summary>
    /// Read to a network node before really checking the polarity.
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void RequestLineSwitchStatus(NetworkNode node)
    {
        // Polarity is read from a different bank than the one ApplyLevels writes to.
        ReadMemoryBank((ushort)ConstantTable.oi(26), (byte)ConstantTable.oi(1), 1, response => HandleLevelResponse(response), node);
    }
    #endregion
    #endregion

    #region Private Methods
    protected void HandleLevelResponse(CommunicationMessage message)
    {
        // A failed reply carries no valid data, so no row is added.
        if (message.Result != Constants.COMM_RESULT_OK)
            return;
        // The raw byte is passed on unchanged, with no mapping applied.
        int polarity = (int)message.Data[0];
        AddMinDimLevelRow(polarity);

    }
    #endregion
}
