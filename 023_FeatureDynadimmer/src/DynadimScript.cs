/*
 * Keeps dimming-feature settings for a network node in per-setting DataTables and turns public
 * read and write requests into queued actions that subclasses carry out. Refresh methods empty a
 * setting's table and then queue a read. The Add*Row helpers put values back into those tables.
 * Set methods queue a write, after clearing the table where they touch one and after a range check
 * for the midnight line. Device-specific work (applying scenes, writing values, handling status,
 * reply and scene messages) is left to subclasses through abstract members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Subclasses supply the protocol work; this base owns the table layout and the queuing pattern
/// shared by every setting.
/// </summary>
internal abstract class DynadimScript : FeatureScript
{
	public abstract void ApplySceneLevels(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes);

	public abstract void ApplySceneLevel(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes);

	protected abstract void ApplyMinDimLevel(NetworkNode node);

	protected abstract void ApplyMidnightLine(NetworkNode node);

	protected abstract void ApplyTimeBased(NetworkNode node);

	protected abstract void ApplyScenes(NetworkNode node, int maxNumberOfScenes);

	protected abstract void WriteMidnightLine(int midnightLine, NetworkNode node);

	protected abstract void WriteTimeBased(bool timeBased, NetworkNode node);

	protected abstract void HandleNodeMessage(CommunicationMessage message, NetworkNode node);

	protected abstract void HandleStatusMessage(CommunicationMessage message);

	protected abstract void HandleReplyMessage(CommunicationMessage message);

	protected abstract void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes);

	protected DynadimScript(ICommunicationManager commManager)
		: base(commManager)
	{
		// Columns are added in the order Fade, Hour, DimLevel, Minute, InUse, and AddSceneRows
		// passes its values by position, so the two orders must stay in step.
		DataTable scenesTable = new DataTable(FeatureSet.Dynadim.Scenes);
		scenesTable.Columns.Add("Fade", typeof(int));
		scenesTable.Columns.Add("Hour", typeof(int));
		scenesTable.Columns.Add("DimLevel", typeof(int));
		scenesTable.Columns.Add("Minute", typeof(int));
		scenesTable.Columns.Add("InUse", typeof(bool));
		base.FeatureData.Add(FeatureSet.Dynadim.Scenes, scenesTable);
		DataTable minDimLevelTable = new DataTable(FeatureSet.Dynadim.MinDimLevel);
		minDimLevelTable.Columns.Add("DimLevelP", typeof(int));
		base.FeatureData.Add(FeatureSet.Dynadim.MinDimLevel, minDimLevelTable);
		DataTable timeBasedTable = new DataTable(FeatureSet.Dynadim.TimeBased);
		// The time-based table's single column has the same name as the table itself.
		timeBasedTable.Columns.Add(FeatureSet.Dynadim.TimeBased, typeof(bool));
		base.FeatureData.Add(FeatureSet.Dynadim.TimeBased, timeBasedTable);
		DataTable numberOfScenesTable = new DataTable(FeatureSet.Dynadim.NumberOfScenes);
		numberOfScenesTable.Columns.Add("Current", typeof(int));
		base.FeatureData.Add(FeatureSet.Dynadim.NumberOfScenes, numberOfScenesTable);
	}

	/// <summary>
	/// Passed as the command argument to WriteCommand when setting the light level directly.
	/// </summary>
	private const int DIRECT_ARC_POWER_CONTROL = -1;

	public void RefreshScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// Emptying the table before queuing the read keeps rows from an earlier read out of the
		// new result, so the table stays empty until the queued read refills it.
		base.FeatureData[FeatureSet.Dynadim.Scenes].Clear();
		base.QueueAction(delegate
		{
			ApplyScenes(node, maxNumberOfScenes);
		}, FeatureSet.Dynadim.Scenes, ReadWriteStatus.ReadRequested, node);
	}

	public void RefreshMinDimLevel(NetworkNode node)
	{
		base.FeatureData[FeatureSet.Dynadim.MinDimLevel].Clear();
		base.QueueAction(delegate
		{
			ApplyMinDimLevel(node);
		}, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.ReadRequested, node);
	}

	public void RefreshMidnightLine(NetworkNode node)
	{
		base.FeatureData[FeatureSet.Dynadim.MidnightLine].Clear();
		base.QueueAction(delegate
		{
			ApplyMidnightLine(node);
		}, FeatureSet.Dynadim.MidnightLine, ReadWriteStatus.ReadRequested, node);
	}

	public void RefreshTimeBased(NetworkNode node)
	{
		base.FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
		base.QueueAction(delegate
		{
			ApplyTimeBased(node);
		}, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.ReadRequested, node);
	}

	/// <summary>
	/// Unlike the other setters, this one leaves FeatureData untouched and sends a one-byte payload
	/// holding the level.
	/// </summary>
	public void SetLightLevel(byte lightLevel, NetworkNode node)
	{
		base.QueueAction(delegate
		{
			WriteCommand(DIRECT_ARC_POWER_CONTROL, new byte[] { lightLevel }, node);
		}, FeatureSet.Dynadim.LightLevel, ReadWriteStatus.WriteRequested, node);
	}

	public virtual void SetTimeBased(bool timeBased, NetworkNode node)
	{
		// Cleared before the write is queued, so the table holds no time-based value until it is
		// read again.
		base.FeatureData[FeatureSet.Dynadim.TimeBased].Rows.Clear();
		base.QueueAction(delegate
		{
			WriteTimeBased(timeBased, node);
		}, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.WriteRequested, node);
	}

	public void SetMidnightLine(int midnightLine, NetworkNode node)
	{
		// The rows are cleared before the range check, so a rejected value still leaves the table
		// empty.
		base.FeatureData[FeatureSet.Dynadim.MidnightLine].Rows.Clear();
		int maxMidnightLine = ConfigValues.vc(85);
		int minMidnightLine = ConfigValues.vc(84);
		// Both limits are inclusive: a value equal to the max or min passes, and only values
		// strictly outside them throw before anything is queued.
		if (midnightLine > maxMidnightLine || midnightLine < minMidnightLine)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(6946), StringTableLoader.LookupString(6999)));
		}
		base.QueueAction(delegate
		{
			WriteMidnightLine(midnightLine, node);
		}, FeatureSet.Dynadim.MidnightLine, ReadWriteStatus.WriteRequested, node);
	}

	public void AddSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
	{
		// Rows are appended rather than replacing existing ones, and an empty list adds nothing.
		foreach (DynadimScriptScene scene in scenes)
		{
			// The same configurationValid flag fills the InUse column of every scene in this call.
			base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(scene.Fade, scene.Hour, scene.DimLevel, scene.Minute, configurationValid);
		}
	}

	/// <summary>
	/// Lets subclasses store a value they have parsed into the one-column table for its setting.
	/// </summary>
	protected void AddMinDimLevelRow(int minDimLevel)
	{
		base.FeatureData[FeatureSet.Dynadim.MinDimLevel].Rows.Add(minDimLevel);
	}

	protected void AddMidnightLineRow(int midnightLine)
	{
		base.FeatureData[FeatureSet.Dynadim.MidnightLine].Rows.Add(midnightLine);
	}

	protected void AddTimeBasedRow(bool timeBased)
	{
		base.FeatureData[FeatureSet.Dynadim.TimeBased].Rows.Add(timeBased);
	}

	protected void AddNumberOfScenesRow(int numberOfScenes)
	{
		base.FeatureData[FeatureSet.Dynadim.NumberOfScenes].Rows.Add(numberOfScenes);
	}
}
