using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using Feature = FeatureGenerics;
using NetworkLayout;
using Utility;
using CommLayer;
using FeatureGenerics;
using FeatureAmpDim;

/// <summary>
/// Dimming feature that keeps a separate Enabled table beside the values table inherited from
/// AmpDimScriptBase, so the flag and the levels can be read and written independently.
/// </summary>
internal class AmpDimFeature2 : AmpDimScriptBase
{
	internal AmpDimFeature2(ICommunicationManager commManager) : base(commManager)
	{
		// The table and its single bool column share the Enabled name, and
		// DisplayEnabledDimmingSetting adds one bool per row to this table.
		var table = new DataTable(FeatureSet.AmpDim.Enabled);
		table.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
		FeatureData.Add(FeatureSet.AmpDim.Enabled, table);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)IndexHelper.mr(15) };
	}

	#region Get
	/// <summary>
	/// Get the AmpDim setting from the device
	/// Calls DisplayAmpDimSetting() after the current AmpDim setting has been read from
	/// the device.
	/// </summary>
	/// <param name="node"></param>
	internal override void Amp_Dim_Behavior(NetworkNode node)
	{
		// The table is emptied before queueing, so any row it holds afterwards comes only from
		// this read's response.
		FeatureData[FeatureSet.AmpDim.Values].Clear();

		// The read is deferred through the queue rather than run here, and it is tagged with the
		// Values table so its status is tracked against that table.
		QueueAction(() => RefreshNodeConfiguration(node), FeatureSet.AmpDim.Values, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Get the Enabled Status of dimming
	/// </summary>
	/// <param name="node"></param>
	internal void GetAmpDimStatus(NetworkNode node)
	{
		// Cleared for the same reason as the values table, so a stale flag is never shown
		// alongside a new read.
		FeatureData[FeatureSet.AmpDim.Enabled].Clear();

		QueueAction(() => ReadEnabledFlag(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Get the auto dimming levels and voltages from the device
	/// </summary>
	/// <param name="node"></param>
	protected override void RefreshNodeConfiguration(NetworkNode node)
	{
		// Reads 8 bytes, which is the same length RefreshAmpDimSettings writes.
		// DisplayAmpDimSetting runs only when the response arrives.
		ReadMemoryBank((ushort)IndexHelper.mr(15), (byte)IndexHelper.mr(2), 8, DisplayAmpDimSetting, node);
	}

	/// <summary>
	/// Get the Autodimming status from device
	/// </summary>
	/// <param name="node"></param>
	protected virtual void ReadEnabledFlag(NetworkNode node)
	{
		// Reads a single byte, and only one bit of it is examined when the response is handled.
		ReadMemoryBank((ushort)IndexHelper.mr(19), (byte)IndexHelper.mr(20), 1, HandleEnabledFlagRead, node);
	}

	/// <summary>
	/// Get the Autodimming status from the response message
	/// </summary>
	/// <param name="message"></param>
	protected virtual void HandleEnabledFlagRead(CommLayerInterface.CommunicationMessage message)
	{
		// Any set bit under the mask counts as enabled. Other bits in the byte are ignored.
		bool enabled = ((message.Data[0] & IndexHelper.mr(24)) > 0);
		DisplayEnabledDimmingSetting(enabled);
	}

	/// <summary>
	/// Display the autodimmng levels and voltage to user
	/// </summary>
	/// <param name="message"></param>
	private void DisplayAmpDimSetting(CommLayerInterface.CommunicationMessage message)
	{
		// Calculate the amp dim setting.
		int startVoltage = (message.Data[0] << 8) + message.Data[1];
		// Each value is big-endian across two bytes; for example, high byte 0x12 and low byte 0x34
		// give 0x1234 = 4660.
		int stopVoltage = (message.Data[IndexHelper.mr(3)] << 8) + message.Data[IndexHelper.mr(4)];
		// Levels are stored scaled by mr(6), and integer division drops any remainder, so a stored
		// value that is not a multiple of mr(6) rounds down.
		int startLevel = ((message.Data[IndexHelper.mr(2)] << 8) + message.Data[IndexHelper.mr(13)]) / IndexHelper.mr(6);
		int stopLevel = ((message.Data[IndexHelper.mr(12)] << 8) + message.Data[IndexHelper.mr(20)]) / IndexHelper.mr(6);

		AddAmpDimValuesRow(startVoltage, stopVoltage, startLevel, stopLevel);
	}

	/// <summary>
	/// Display the Enabled/Disabled setting
	/// </summary>
	/// <param name="enabled"></param>
	protected void DisplayEnabledDimmingSetting(bool enabled)
	{
		FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
	}
	#endregion

	#region Set
	/// <summary>
	/// To write the autodimming settings to device
	/// </summary>
	/// <param name="startVoltage"></param>
	/// <param name="stopVoltage"></param>
	/// <param name="startlevel"></param>
	/// <param name="stopLevel"></param>
	/// <param name="node"></param>
	internal override void ApplyAmpDimSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
	{
		// Validate value
		// Start Voltage
		if ((startVoltage >= IndexHelper.mr(16)) && (startVoltage <= IndexHelper.mr(17)))
		{
			// Stop Voltage
			if ((stopVoltage >= IndexHelper.mr(18)) && (stopVoltage <= IndexHelper.mr(11)))
			{
				// Start Level
				if ((startlevel >= 0) && (startlevel <= IndexHelper.mr(6)))
				{
					// Stop Level
					if ((stopLevel >= 0) && (stopLevel <= IndexHelper.mr(6)))
					{
						// Clear the existing devices as we are writing the new setting 
						FeatureData[FeatureSet.AmpDim.Values].Clear();
						// The arguments are captured by the lambda, so the values validated above
						// are the ones written when the queued action runs.
						QueueAction(() => RefreshAmpDimSettings(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.Write, node);
					}
					else
					{
						ArgumentException ex = new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "16", "1"));
						throw ex;
					}
				}
				else
				{
					ArgumentException ex = new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "16", "1"));
					throw ex;
				}
			}
			else
			{
				ArgumentException ex = new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "5000", "1000"));
				throw ex;
			}
		}
		else
		{
			ArgumentException ex = new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "65534", "1"));
			throw ex;
		}
	}

	/// <summary>
	/// Set/Reset the autodimming status
	/// </summary>
	/// <param name="enabled"></param>
	/// <param name="node"></param>
	internal void SetAmpDimStatus(bool enabled, NetworkNode node)
	{
		// Clear the existing devices as we are writing the new setting 
		FeatureData[FeatureSet.AmpDim.Enabled].Clear();
		QueueAction(() => WriteEnabledFlag(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Encode the values to the Auto dimm setting
	/// </summary>
	/// <param name="startVoltage"></param>
	/// <param name="stopVoltage"></param>
	/// <param name="startlevel"></param>
	/// <param name="stopLevel"></param>
	/// <param name="node"></param>
	protected override void RefreshAmpDimSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
	{
		int startLevelValue;
		int startvoltagelower, startvoltageUpper;
		int stopvoltagelower, stopvoltageupper;
		int stopLevelvalue;

		// Inverse of the division on read. A level of 0..mr(6) is multiplied by mr(6) and then
		// split into two bytes; anything above 0xFFFF would lose its upper bits to the & 0xff
		// masks.
		startLevelValue = startlevel * IndexHelper.mr(6);
		stopLevelvalue = stopLevel * IndexHelper.mr(6);
		// Byte to downloadtable
		byte[] commandData = new byte[8];

		// Start level high byte
		commandData[IndexHelper.mr(3)] = (byte)((startLevelValue >> 8) & 0xff);

		// Start level low byte
		commandData[IndexHelper.mr(4)] = (byte)(startLevelValue & 0xff);

		// Stop level high byte
		commandData[0] = (byte)((stopLevelvalue >> 8) & 0xff);

		// Stop level low byte
		commandData[1] = (byte)(stopLevelvalue & 0xff);

		// Start voltage low byte
		startvoltagelower = startVoltage & 0xFF;
		// Each voltage is split into a high and a low byte. With startVoltage 4660, the low byte
		// is 0x34 and the high byte is 0x12.
		commandData[IndexHelper.mr(20)] = (byte)startvoltagelower;

		// Start voltage high byte
		startvoltageUpper = (startVoltage >> 8) & 0xFF;
		commandData[IndexHelper.mr(12)] = (byte)startvoltageUpper;

		// Stop voltage low byte
		stopvoltagelower = stopVoltage & 0xFF;
		commandData[IndexHelper.mr(13)] = (byte)stopvoltagelower;

		// Stop voltage high byte
		stopvoltageupper = (stopVoltage >> 8) & 0xFF;
		commandData[IndexHelper.mr(2)] = (byte)stopvoltageupper;

		// Write the settings and read them back from the 
		// device to verify they have been set correctly
		WriteCommandEntry((ushort)IndexHelper.mr(22), (byte)IndexHelper.mr(23), commandData, node, true);
	}

	/// <summary>
	/// Writing/Resetting the autodimming to the device
	/// </summary>
	/// <param name="enabled"></param>
	/// <param name="node"></param>
	protected virtual void WriteEnabledFlag(bool enabled, NetworkNode node)
	{
		// The last argument of WriteCommandEntry is true here as well, matching the values write,
		// which the comment above describes as writing and then reading back.
		byte[] commandData = new byte[IndexHelper.mr(3)];

		commandData[1] = (byte)IndexHelper.mr(20);
		// Only 0x00 or 0x01 is written to this byte. The read side tests it against mask mr(24).
		commandData[0] = (byte)((!enabled) ? 0x00 : 0x01);
		// Uses the same command index as the values write, but with a different sub-index and
		// length, so the two writes do not overlap.
		WriteCommandEntry((ushort)IndexHelper.mr(22), (byte)IndexHelper.mr(3), commandData, node, true);
	}
	#endregion
}
