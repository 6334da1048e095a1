/*
 * Adds a boolean ignore-toggle-limits setting on top of the brown-out level. It sits one byte
 * after the level, at address 5 of the same feature memory bank, and keeps its own bool table in
 * the feature data. A read request empties that table and queues a one-byte read, whose handler
 * adds a bool row. A write request empties the table and queues a write that stores the byte and
 * then sends command 120 to the controls command bank.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class IgnoreToggleLimitsScript : BrownOutLevelScript
{
	protected const byte TOUCH_AND_DIM_IGNORE_TOGGLE_LIMITS_CMD = 120;

	protected const byte IGNORE_TOGGLE_LIMITS_LEVEL_ADDR = 5;

	public IgnoreToggleLimitsScript(ICommunicationManager commManager)
	: 
	base(commManager)
	{
		DataTable dataTable;
		dataTable = new DataTable(FeatureSet.TouchAndDim.IgnoreToggleLimits);
		dataTable.Columns.Add(FeatureSet.TouchAndDim.IgnoreToggleLimits, typeof(bool));
		base.FeatureData.Add(FeatureSet.TouchAndDim.IgnoreToggleLimits, dataTable);
	}

	/// <summary>
	/// Sends the read at once; RequestIgnoreToggleRead is the entry point that clears the table and
	/// puts this call on the queue.
	/// </summary>
	internal void ReadIgnoreToggleLimits(NetworkNode node)
	{
		ReadMemoryBank(FEATURE_MB, IGNORE_TOGGLE_LIMITS_LEVEL_ADDR, 1, HandleIgnoreToggleMessage, node);
	}

	internal void RequestIgnoreToggleRead(NetworkNode node)
	{
		base.FeatureData[FeatureSet.TouchAndDim.IgnoreToggleLimits].Clear();
		base.QueueAction(() => ReadIgnoreToggleLimits(node), FeatureSet.TouchAndDim.IgnoreToggleLimits, ReadWriteStatus.Read, node);
	}

	internal void RequestIgnoreToggleWrite(bool ignoreToggleLimits, NetworkNode node)
	{
		base.FeatureData[FeatureSet.TouchAndDim.IgnoreToggleLimits].Clear();
		base.QueueAction(() => WriteIgnoreToggleLimits(ignoreToggleLimits, node), FeatureSet.TouchAndDim.IgnoreToggleLimits, ReadWriteStatus.Write, node);
	}

	protected virtual void WriteIgnoreToggleLimits(bool ignoreToggleLimits, NetworkNode node)
	{
		byte[] data;
		data = new byte[1];
		// Convert.ToByte turns true into 1 and false into 0.
		data[0] = Convert.ToByte(ignoreToggleLimits);
		WriteMemoryBank(FEATURE_MB, IGNORE_TOGGLE_LIMITS_LEVEL_ADDR, data, node);
		// The command entry gets its own buffer holding command code 120: the memory write above
		// may still be queued and holds the first one.
		data = new byte[] { 120 };
		WriteCommandEntry(CONTROLS_CMD_MB, TOUCH_AND_DIM_IGNORE_TOGGLE_LIMITS_CMD, data, node, lockMembank: true);
	}

	protected void HandleIgnoreToggleMessage(CommunicationMessage message)
	{
		// Any nonzero byte reads back as true, so a stored value of 2 gives true, while 0 gives
		// false.
		AddIgnoreToggleRow(Convert.ToBoolean(message.Data[0]));
	}

	protected void AddIgnoreToggleRow(bool ignoreToggleLimits)
	{
		this.FeatureData[FeatureSet.TouchAndDim.IgnoreToggleLimits].Rows.Add(new object[1]
		{
			(object)ignoreToggleLimits
		});
	}
}
