/*
 * Keeps the brown-out level as a one-column int table in the shared feature data and turns read
 * and write requests into queued actions. Each queued action calls an abstract read or write step
 * that a subclass supplies, and the subclass reports read results back through AddBrownOutRow.
 * Every request empties the table first, so after a read it holds only the newest result.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class BrownOutScriptBase : FeatureScript
{
	internal BrownOutScriptBase(ICommunicationManager commManager)
	: 
	base(commManager)
	{
		DataTable dataTable;
		dataTable = new DataTable(FeatureSet.TouchAndDim.BrownOutLevel);
		dataTable.Columns.Add(FeatureSet.TouchAndDim.BrownOutLevel, typeof(int));
		base.FeatureData.Add(FeatureSet.TouchAndDim.BrownOutLevel, dataTable);
	}

	internal void RequestBrownOutRead(NetworkNode node)
	{
		// Emptied before queuing, so rows left from an earlier read cannot be mistaken for the
		// result of this one.
		this.FeatureData[FeatureSet.TouchAndDim.BrownOutLevel].Clear();
		base.QueueAction((System.Action)(() => ReadBrownOutLevel(node)), FeatureSet.TouchAndDim.BrownOutLevel, ReadWriteStatus.Read, node);
	}

	internal void RequestBrownOutWrite(int brownOutLevel, NetworkNode node)
	{
		// 0 to 255 is the range a single byte can hold, so a value such as 300 is rejected here
		// rather than being cut down when the level is cast to a byte.
		if ((brownOutLevel <= 255) && (brownOutLevel >= 0))
		{
			this.FeatureData[FeatureSet.TouchAndDim.BrownOutLevel].Clear();
			base.QueueAction((System.Action)(() => WriteBrownOutLevel(brownOutLevel, node)), FeatureSet.TouchAndDim.BrownOutLevel, ReadWriteStatus.Write, node);
			return;
		}
		throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(19252), ResourceStrings.GetString(19258)));
	}

	protected void AddBrownOutRow(int brownOutLevel)
	{
		// One row per read reply.
		this.FeatureData[FeatureSet.TouchAndDim.BrownOutLevel].Rows.Add(new object[1]
		{
			(object)brownOutLevel
		});
	}

	protected abstract void ReadBrownOutLevel(NetworkNode node);

	protected abstract void WriteBrownOutLevel(int brownOutLevel, NetworkNode node);
}
