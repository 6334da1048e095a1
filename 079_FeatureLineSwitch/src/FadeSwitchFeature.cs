using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
///  The class with the fade value functionality of the 'line switch' feature.
/// </summary>
internal partial class FadeSwitchFeature : LineSwitchFeature
{
	/// <summary>
	/// Fade values of the replies received so far; a row is added once the fade-off time arrives.
	/// </summary>
	private int _fadeOnTime;
	private int _switchOffDelayTime;
	private int _fadeOffTime;

	#region Construction
	/// <summary>
	/// Initializes a new instance of the <see cref="FadeSwitchFeature"/> class.
	/// </summary>
	/// <param name="commManager">Communication Manager</param>
	public FadeSwitchFeature(ICommunicationManager commManager)
        : base(commManager)
    {
		// Create the datatables for this feature
		DataTable fadeValues = new DataTable(Utility.FeatureSet.LineSwitch.FadeValues);

        // The three int columns match the argument order of the Rows.Add call in Read, which fills
        // them by position.
        fadeValues.Columns.Add(Utility.FeatureSet.LineSwitch.FadeOnTime, typeof(int));
        fadeValues.Columns.Add(Utility.FeatureSet.LineSwitch.SwitchOffDelayTime, typeof(int));
        fadeValues.Columns.Add(Utility.FeatureSet.LineSwitch.FadeOffTime, typeof(int));

		// The table is registered under the same key that the queued reads and writes use, so
		// those actions find it by name.
		this.FeatureData.Add(Utility.FeatureSet.LineSwitch.FadeValues, fadeValues);

    }
    #endregion

    #region UsedMemoryBanks
    /// <summary>
    /// Gets the used memory banks.
    /// </summary>
    /// <value>The used memory banks.</value>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
		// This feature reads from a single memory bank, the same one that ReadFadeValues and the
		// derived class use.
		return new List<ushort>()
			{
				(ushort)ConstantTable.oi(9)
			};
	}
    #endregion

    #region Read
    /// <summary>
    /// Reads the fade values from a network node.
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    internal void RefreshFadeValues(NetworkNode node)
	{
        // The table is cleared before the read is queued, so rows from an earlier read are gone
        // even if this one never completes.
        FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Clear();

        // The read is queued under the FadeValues key instead of running at once, so it is ordered
        // with other queued reads and writes for the node.
        QueueAction(() =>
        {
            ReadFadeValues(node);
        }, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
	}

    /// <summary>
    /// Reads the fade values from a network node (really reads the values, not the queue).
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    private void ReadFadeValues(NetworkNode node)
    {
        // Three separate reads are issued. The switch-off delay read asks for two bytes, and the
        // other two ask for one byte each.
        this.ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), 1, response => Read_Dali(response), node);
        this.ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), 2, response => Read_Dali(response), node);
        this.ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), 1, response => Read_Dali(response), node);
    }
    #endregion

    #region Implementierung
    /// <summary>
    /// Each response sets one field. A row is only added when the fade-off response arrives, so
    /// that response must come after the other two.
    /// </summary>
    private void Read_Dali(CommunicationMessage message)
    {
        byte address = message.Addr;

        // The switch-off delay is rebuilt from two bytes, with the first byte as the high part.
        if (address == ConstantTable.oi(22)) { _fadeOnTime = message.Data[0]; }
        else if (address == ConstantTable.oi(23)) { _switchOffDelayTime = (message.Data[0] << ConstantTable.oi(7)) + message.Data[1]; }
        else if (address == ConstantTable.oi(24))
        {
            _fadeOffTime = message.Data[0];
            // This uses whatever the fields hold at this point, including values cached from an
            // earlier read if a response was lost.
            Read(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    /// <summary>
    /// The values are added by position, so their order must match the columns added in the
    /// constructor.
    /// </summary>
    private void Read(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Rows.Add(fadeOnTime, switchOffDelayTime, fadeOffTime);
    }
    #endregion

    #region Write

    #region Write (with separate fade values)
    /// <summary>
    /// Write the fade values to a network node.
    /// </summary>
    /// <param name="fadeOnTime">The fade on time of the lamp.</param>
    /// <param name="switchOffDelayTime">The switch off delay time of the lamp.</param>
    /// <param name="fadeOffTime">The fade off time of the lamp.</param>
    /// <param name="node">The network node where to write on.</param>
    internal void QueueFadeWrite(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		// Range checks run before anything is queued. An invalid value throws to the caller and
		// leaves the queue unchanged.
		if (fadeOnTime < 0 || fadeOnTime > ConstantTable.oi(19))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.LineSwitch.FadeOnTime, "0 .. 255"));
		if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantTable.oi(20))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.LineSwitch.SwitchOffDelayTime, "0 .. 32768"));
        if (fadeOffTime < 0 || fadeOffTime > ConstantTable.oi(19))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.LineSwitch.FadeOffTime, "0 .. 255"));

        // Values are captured by the closure, so later changes to the caller's variables do not
        // affect the queued write.
        QueueAction(() =>
        {
            WriteFadeCommand(
                  fadeOnTime,
                  switchOffDelayTime,
                  fadeOffTime,
                  node);
        }, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Write the fade values to a network node (really writes the values, not the queue).
    /// </summary>
    /// <param name="fadeOnTime">The fade on time of the lamp.</param>
    /// <param name="switchOffDelayTime">The switch off delay time of the lamp.</param>
    /// <param name="fadeOffTime">The fade off time of the lamp.</param>
    /// <param name="node">The network node where to write on.</param>
    protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // The base write packs all three values into one command entry.
        byte[] DATA = new byte[ConstantTable.oi(12)];
        DATA[ConstantTable.oi(1)] = (byte)1;
        // The delay is split across two bytes, with the low part at index 2 and the high part at
        // index 1.
        DATA[2] = (byte)(switchOffDelayTime & ConstantTable.oi(13));
        DATA[1] = (byte)(switchOffDelayTime >> ConstantTable.oi(7) & ConstantTable.oi(13));
        DATA[3] = (byte)fadeOnTime;
        DATA[0] = (byte)fadeOffTime;

        // This single entry carries all three values, so a partial write cannot happen at this
        // level.
        WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(21), DATA, node, true);
    }
    #endregion

    #endregion
}
