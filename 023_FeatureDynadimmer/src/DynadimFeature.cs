/*
 * Sends commands to a dynadim network node and decodes its replies for five settings: the enabled
 * flag, the midnight line, the time-based mode, the minimum dim level and the scene table. The
 * results are stored as rows in the per-feature DataTables in FeatureData. Writes pack values into
 * byte arrays and send them through WriteCommandEntry. Reads go through ReadMemoryBank or
 * ReadCommand with a callback that decodes the reply and adds a row. Scene reads are chained:
 * ApplyScenes resets the shared counters, the count reply queues one entry read per reported
 * scene, and HandleSceneMessage publishes the sorted scenes when the retrieved count reaches the
 * reported count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimFeature : DynadimScript
{
	/// <summary>
	/// Scenes read so far, and how many were read of how many the device reports; a scene read
	/// fills them and the last reply publishes the scenes.
	/// </summary>
	protected List<DynadimScriptScene> _scenes = new List<DynadimScriptScene>();
	protected int _numberOfScenesRetrieved;
	protected int _numberOfScenes;

	/// <summary>
	/// This constructor adds only the Enabled and MidnightLine tables, each with one typed column,
	/// so the handlers below can append a row to them.
	/// </summary>
	public DynadimFeature(ICommunicationManager commManager) : base(commManager)
	{
		var enabledTable = new DataTable(FeatureSet.Dynadim.Enabled);
		enabledTable.Columns.Add("Enabled", typeof(bool));
		FeatureData.Add(FeatureSet.Dynadim.Enabled, enabledTable);
		var midnightLineTable = new DataTable(FeatureSet.Dynadim.MidnightLine);
		midnightLineTable.Columns.Add("Midnight Line", typeof(int));
		FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnightLineTable);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> {(ushort) ConfigValues.vc(99)};
	}

	/// <summary>
	/// Builds the whole write as one queued batch: a clear command first, then one entry per scene,
	/// then filler entries up to a fixed bound. Every scene is validated while the list is built
	/// and QueueActions runs only after the loops, so one invalid scene throws before anything is
	/// queued. Scenes are sorted by Hour, then Minute, so indexes follow time of day. For example,
	/// scenes at 22:00 and 06:30 are written 06:30 first, then 22:00.
	/// </summary>
	public override void ApplySceneLevels(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		List<Action> subActions = new List<Action>();
		FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
		subActions.Add(() => ClearScenes(node));
		var orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
		var i = ConfigValues.vc(1);
		foreach (var scene in orderedScenes)
		{
			ValidateScene(scene);
			//clone the variable for the lambda
			var sceneToWrite = scene;
			// The actions run later, when the queue executes them. Capturing i directly would give
			// every lambda the loop's final value, so each one gets its own copy.
			var sceneIndex = i;
			subActions.Add(() => ApplySceneLevel(sceneToWrite, sceneIndex, node, maxNumberOfScenes));
			i += ConfigValues.vc(0);
		}
		for (; i < ConfigValues.vc(4); i += ConfigValues.vc(0))
		{
			var index = i;
			// Filler entries use the same marker value that HandleSceneMessage skips when the
			// table is read back.
			subActions.Add(() => ApplySceneLevel(new DynadimScriptScene(ConfigValues.vc(1), ConfigValues.vc(86), ConfigValues.vc(105), ConfigValues.vc(105)), index, node, maxNumberOfScenes));
		}
		QueueActions(subActions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Writing, node);
	}

	/// <summary>
	/// Fade and the scaled dim level are each split into a high byte (shift then mask) and a low
	/// byte (mask). Minute, hour and the scene number each go into one masked byte.
	/// HandleSceneMessage reads this same layout back.
	/// </summary>
	public override void ApplySceneLevel(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		var dataBytes = new byte[ConfigValues.vc(15)];
		dataBytes[ConfigValues.vc(1)] = (byte) (scene.Fade >> ConfigValues.vc(14) & ConfigValues.vc(90));
		dataBytes[ConfigValues.vc(0)] = (byte) (scene.Fade & ConfigValues.vc(90));
		dataBytes[ConfigValues.vc(2)] = (byte) (scene.DimLevel * ConfigValues.vc(86) >> ConfigValues.vc(14) & ConfigValues.vc(90));
		dataBytes[ConfigValues.vc(6)] = (byte) (scene.DimLevel * ConfigValues.vc(86) & ConfigValues.vc(90));
		dataBytes[ConfigValues.vc(3)] = (byte) (scene.Minute & ConfigValues.vc(90));
		dataBytes[ConfigValues.vc(4)] = (byte) (scene.Hour & ConfigValues.vc(90));
		dataBytes[ConfigValues.vc(13)] = (byte) (sceneNumber & ConfigValues.vc(90));
		WriteCommandEntry((ushort) ConfigValues.vc(100), (byte) ConfigValues.vc(101), dataBytes, node, ConfigValues.vc(0) != 0);
	}

	/// <summary>
	/// The table is emptied first, so the row that HandleEnabledStatus adds is the only enabled
	/// state shown.
	/// </summary>
	internal void ResetEnabledState(NetworkNode node)
	{
		FeatureData[FeatureSet.Dynadim.Enabled].Clear();
		QueueAction(() => ReadEnabledStatus(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Reading, node);
	}

	/// <summary>
	/// Rows are cleared so the old value does not appear while the write is pending.
	/// </summary>
	internal void WriteEnabledState(bool enabled, NetworkNode node)
	{
		FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
		QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Writing, node);
	}

	/// <summary>
	/// Each field is checked against its upper bound and then its lower bound. The first violation
	/// throws an ArgumentException carrying that field's range text, and no later check runs.
	/// </summary>
	protected void ValidateScene(DynadimScriptScene scene)
	{
		if (scene.Fade > ConfigValues.vc(90))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade",
				"0-65535"));
		}

		if (scene.Fade < ConfigValues.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade",
				"0-65535"));
		}

		if (scene.DimLevel > ConfigValues.vc(86))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dimlevel",
				"0-100"));
		}

		if (scene.DimLevel < ConfigValues.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dimlevel",
				"0-100"));
		}

		if (scene.Hour > ConfigValues.vc(35))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour",
				"0-23"));
		}

		if (scene.Hour < ConfigValues.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour",
				"0-23"));
		}

		if (scene.Minute > ConfigValues.vc(78))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute",
				"0-59"));
		}

		if (scene.Minute < ConfigValues.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute",
				"0-59"));
		}
	}
	
	protected void AddEnabledRow(bool enabled)
	{
		FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(enabled);
	}

	/// <summary>
	/// The reply goes to HandleEnabledStatus, which adds the row.
	/// </summary>
	protected virtual void ReadEnabledStatus(NetworkNode node)
	{
		ReadMemoryBank((ushort) ConfigValues.vc(102), (byte) ConfigValues.vc(4), (byte) ConfigValues.vc(0), HandleEnabledStatus, node);
	}

	protected override void ApplyMinDimLevel(NetworkNode node)
	{
		// Reads the value by command first. HandleNodeMessage falls back to a memory bank read if
		// the response reports an error.
		ReadCommand(ConfigValues.vc(98), message => HandleNodeMessage(message, node), node);
	}

	protected override void ApplyMidnightLine(NetworkNode node)
	{
		ReadMemoryBank((ushort) ConfigValues.vc(99), (byte) ConfigValues.vc(3), (byte) ConfigValues.vc(2), HandleStatusMessage, node);
	}

	protected override void ApplyTimeBased(NetworkNode node)
	{
		ReadMemoryBank((ushort) ConfigValues.vc(99), (byte) ConfigValues.vc(26), (byte) ConfigValues.vc(0), HandleReplyMessage, node);
	}

	protected override void ApplyScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// The list and both counters are reset before the count is read. Otherwise a previous
		// run's scenes and counts would affect the completion check in HandleSceneMessage.
		_scenes = new List<DynadimScriptScene>();
		_numberOfScenesRetrieved = ConfigValues.vc(1);
		_numberOfScenes = ConfigValues.vc(1);
		ReadSceneCount(node, maxNumberOfScenes);
	}

	protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		var enabledBytes = new byte[ConfigValues.vc(2)];
		// The first byte is fixed, and the second byte carries one of two values chosen by the
		// flag.
		enabledBytes[ConfigValues.vc(0)] = (byte) ConfigValues.vc(6);
		enabledBytes[ConfigValues.vc(1)] = (byte) (enabled ? ConfigValues.vc(0) : ConfigValues.vc(1));
		WriteCommandEntry((ushort) ConfigValues.vc(100), (byte) ConfigValues.vc(0), enabledBytes, node, ConfigValues.vc(0) != 0);
	}

	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		var midnightLineBytes = new byte[ConfigValues.vc(2)];
		// The value is split into high and low bytes. HandleStatusMessage reassembles them from
		// the reply.
		midnightLineBytes[ConfigValues.vc(1)] = (byte) (midnightLine >> ConfigValues.vc(14) & ConfigValues.vc(90));
		midnightLineBytes[ConfigValues.vc(0)] = (byte) midnightLine;
		WriteCommandEntry((ushort) ConfigValues.vc(100), (byte) ConfigValues.vc(103), midnightLineBytes, node, ConfigValues.vc(0) != 0);
	}
	
	protected override void WriteTimeBased(bool timeBased, NetworkNode node)
	{
		byte[] timeBasedBytes;
		// The flag becomes 0 or 1 to pick the buffer. A new byte array is zero-filled, so false
		// sends zeros and true sets one byte.
		switch (Convert.ToInt32(timeBased))
		{
			case 0:
				timeBasedBytes = new byte[ConfigValues.vc(0)];
				break;
			default:
				timeBasedBytes = new byte[ConfigValues.vc(0)];
				timeBasedBytes[ConfigValues.vc(1)] = (byte) ConfigValues.vc(0);
				break;
		}

		WriteCommandEntry((ushort) ConfigValues.vc(100), (byte) ConfigValues.vc(104), timeBasedBytes, node, ConfigValues.vc(0) != 0);
	}
    #region  Completion Logic

    protected virtual void HandleEnabledStatus(CommunicationMessage message)
    {
	    // Masks part of the first data byte and treats a result above the bound as enabled.
	    AddEnabledRow((message.Data[ConfigValues.vc(1)] & ConfigValues.vc(14)) > ConfigValues.vc(1));
    }

    protected override void HandleStatusMessage(CommunicationMessage message)
    {
	    // The two reply bytes are placed into the buffer in swapped positions so that
	    // BitConverter.ToInt16 reads them as one signed 16-bit value, which is then stored.
	    var midnightLineBytes = new byte[ConfigValues.vc(2)];
	    midnightLineBytes[ConfigValues.vc(1)] = message.Data[ConfigValues.vc(0)];
	    midnightLineBytes[ConfigValues.vc(0)] = message.Data[ConfigValues.vc(1)];
	    AddMidnightLineRow(BitConverter.ToInt16(midnightLineBytes, ConfigValues.vc(1)));
    }

    protected override void HandleReplyMessage(CommunicationMessage message)
    {
	    // Convert.ToBoolean on a byte returns true for any nonzero value.
	    AddTimeBasedRow(Convert.ToBoolean(message.Data[ConfigValues.vc(1)]));
    }

    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
	    // Every reply is counted, including filler entries skipped below, so the total can reach
	    // the count reported by the device.
	    _numberOfScenesRetrieved += ConfigValues.vc(0);
	    var fadeCap = message.Data[ConfigValues.vc(1)];
	    var fade = message.Data[ConfigValues.vc(0)];
	    var scene = message.Data[ConfigValues.vc(2)];
	    // Each value is rebuilt from a high byte shifted up plus a low byte, mirroring
	    // ApplySceneLevel.
	    var hour = (message.Data[ConfigValues.vc(4)] << ConfigValues.vc(14)) + message.Data[ConfigValues.vc(13)];
	    var minute = ((message.Data[ConfigValues.vc(6)] << ConfigValues.vc(14)) + message.Data[ConfigValues.vc(3)]) / ConfigValues.vc(86);
	    // Entries that hold the filler value written by ApplySceneLevels are skipped.
	    if (fade != ConfigValues.vc(105) && scene != ConfigValues.vc(105))
	    {
		    _scenes.Add(new DynadimScriptScene(hour, minute, fade, scene, fadeCap));
	    }

	    // This block runs once, on the reply that brings the retrieved count up to the reported
	    // count. It sorts the collected scenes and publishes them.
	    if (_numberOfScenesRetrieved == _numberOfScenes)
	    {
		    _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
		    bool enabled = ConfigValues.vc(0) != 0;
		    int midnightLineScene = ConfigValues.vc(1);
		    // Walks the sorted scenes against a running expected index. The flag flips and the
		    // walk stops at the first scene whose SceneIndex breaks the consecutive sequence.
		    foreach (var dynadimScriptScene in _scenes)
		    {
			    if (dynadimScriptScene.SceneIndex != midnightLineScene)
			    {
				    enabled = ConfigValues.vc(1) != 0;
				    break;
			    }
			    midnightLineScene += ConfigValues.vc(0);
		    }
		    AddSceneRows(_scenes, enabled);
	    }
    }
    #endregion

	/// <summary>
	/// Stores the reported count as the completion target for HandleSceneMessage and publishes it.
	/// It then queues one entry read per scene into the existing Scenes sub-queue, so the reads
	/// belong to the same operation as the count read. A count at or below the loop's start value
	/// queues no reads.
	/// </summary>
	protected virtual void HandleSceneCount(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
	{
		_numberOfScenes = message.Data[ConfigValues.vc(1)];
		AddNumberOfScenesRow(_numberOfScenes);
		List<Action> actions = new List<Action>();
		for (int i = ConfigValues.vc(1); i < _numberOfScenes; i += ConfigValues.vc(0))
		{
			actions.Add(() => ReadSceneEntries(node, ConfigValues.vc(4)));
		}
		QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Reading, node);
	}

	/// <summary>
	/// A response with a non-success result marks the status and queues a memory bank read. That
	/// read's reply comes back through this same method.
	/// </summary>
	protected override void HandleNodeMessage(CommunicationMessage message, NetworkNode node)
	{
		if ((int) message.Result != ConfigValues.vc(0) && message.Type == MessageType.Response)
		{
			SetReadWriteStatus(ConfigValues.vc(0) != 0);
			QueueActionsToExistingSubQueue(new List<Action> {() => ReadMinDimLevel(node)}, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Reading, node);
			return;
		}

		// Only responses are converted from DALI arc power to a light level; other message types
		// keep the raw byte.
		int minDimLevel = message.Data[ConfigValues.vc(1)];
		if (message.Type == MessageType.Response)
		{
			minDimLevel = Dali.ArcPowerToLightLevel(minDimLevel);
		}
		AddMinDimLevelRow(minDimLevel);
	}

	protected virtual void ReadMinDimLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort) ConfigValues.vc(106), (byte) ConfigValues.vc(107), (byte) ConfigValues.vc(0), message => HandleNodeMessage(message, node), node);
	}

	protected virtual void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort) ConfigValues.vc(99), (byte) ConfigValues.vc(15), (byte) ConfigValues.vc(0), message => HandleSceneCount(message, node, maxNumberOfScenes), node);
	}

	protected virtual void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort) ConfigValues.vc(99), (byte) ConfigValues.vc(14), (byte) ConfigValues.vc(15), message => HandleSceneMessage(message, maxNumberOfScenes), node);
	}

	/// <summary>
	/// Queued first by ApplySceneLevels, so the device table is emptied before the new entries are
	/// written.
	/// </summary>
	protected void ClearScenes(NetworkNode node)
	{
		WriteCommandEntry((ushort) ConfigValues.vc(100), (byte) ConfigValues.vc(108), new byte[ConfigValues.vc(0)], node, ConfigValues.vc(0) != 0);
	}
}
