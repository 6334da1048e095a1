/*
 * Holds the shared state for DALI 102 feature scripts. The constructor registers one single-column
 * DataTable per setting in the inherited FeatureData map, and each table is keyed and named by the
 * same FeatureSet.Dali102 constant. A caller then uses one of the two InitFeature overloads. Each
 * overload only queues work under the Values key. Reading from the node or decoding a supplied
 * byte array is left to a subclass through the two abstract methods. Every key registered in the
 * constructor is also cleared in InitFeature(NetworkNode), so a new setting has to be added in
 * both places.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

/// <summary>
/// Base for concrete DALI 102 scripts: subclasses decide how values are read and decoded, while
/// this class sets up the table layout they work with.
/// </summary>
internal abstract class DaliScript : FeatureScript
{
    /// <summary>
    /// Each table gets a single column with the same name as the table and its key, so
    /// FeatureData[key] can also be indexed by column using that same key.
    /// </summary>
    protected DaliScript(ICommunicationManager commManager) : base(commManager)
    {
        var powerOnLevelData = new DataTable(FeatureSet.Dali102.PowerOnLevel);
        powerOnLevelData.Columns.Add(FeatureSet.Dali102.PowerOnLevel, typeof(Byte));
        FeatureData.Add(FeatureSet.Dali102.PowerOnLevel, powerOnLevelData);


		var systemFailureLevelData = new DataTable(FeatureSet.Dali102.SystemFailureLevel);
		systemFailureLevelData.Columns.Add(FeatureSet.Dali102.SystemFailureLevel, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.SystemFailureLevel, systemFailureLevelData);


		var minLevel = new DataTable(FeatureSet.Dali102.MinLevel);
		minLevel.Columns.Add(FeatureSet.Dali102.MinLevel, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.MinLevel, minLevel);


		var maxLevel = new DataTable(FeatureSet.Dali102.MaxLevel);
		maxLevel.Columns.Add(FeatureSet.Dali102.MaxLevel, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.MaxLevel, maxLevel);


		var fadeRate = new DataTable(FeatureSet.Dali102.FadeRate);
		fadeRate.Columns.Add(FeatureSet.Dali102.FadeRate, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.FadeRate, fadeRate);


		var fadeTime = new DataTable(FeatureSet.Dali102.FadeTime);
		fadeTime.Columns.Add(FeatureSet.Dali102.FadeTime, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.FadeTime, fadeTime);


		var extendedFadeTimeBase = new DataTable(FeatureSet.Dali102.ExtendedFadeTimeBase);
		extendedFadeTimeBase.Columns.Add(FeatureSet.Dali102.ExtendedFadeTimeBase, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.ExtendedFadeTimeBase, extendedFadeTimeBase);


		var extendedFadeTimeMultiplier = new DataTable(FeatureSet.Dali102.ExtendedFadeTimeMultiplier);
		extendedFadeTimeMultiplier.Columns.Add(FeatureSet.Dali102.ExtendedFadeTimeMultiplier, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.ExtendedFadeTimeMultiplier, extendedFadeTimeMultiplier);

		var shortAddressData = new DataTable(FeatureSet.Dali102.ShortAddress);
		shortAddressData.Columns.Add(FeatureSet.Dali102.ShortAddress, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.ShortAddress, shortAddressData);

		var operatingModeData = new DataTable(FeatureSet.Dali102.OperatingMode);
		operatingModeData.Columns.Add(FeatureSet.Dali102.OperatingMode, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.OperatingMode, operatingModeData);

		// GearGroups is the one UInt16 column; every other column set up here is typed Byte, so a
		// subclass must store values of the matching type.
		var gears = new DataTable(FeatureSet.Dali102.GearGroups);
		gears.Columns.Add(FeatureSet.Dali102.GearGroups, typeof(UInt16));
		FeatureData.Add(FeatureSet.Dali102.GearGroups, gears);


		// Scenes 0 to 15 each get their own table rather than sharing one table with sixteen rows,
		// so every scene is reached by its own key.
		var scene0 = new DataTable(FeatureSet.Dali102.Scene0);
		scene0.Columns.Add(FeatureSet.Dali102.Scene0, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene0, scene0);


		var scene1 = new DataTable(FeatureSet.Dali102.Scene1);
		scene1.Columns.Add(FeatureSet.Dali102.Scene1, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene1, scene1);


		var scene2 = new DataTable(FeatureSet.Dali102.Scene2);
		scene2.Columns.Add(FeatureSet.Dali102.Scene2, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene2, scene2);


		var scene3 = new DataTable(FeatureSet.Dali102.Scene3);
		scene3.Columns.Add(FeatureSet.Dali102.Scene3, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene3, scene3);


		var scene4 = new DataTable(FeatureSet.Dali102.Scene4);
		scene4.Columns.Add(FeatureSet.Dali102.Scene4, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene4, scene4);


		var scene5 = new DataTable(FeatureSet.Dali102.Scene5);
		scene5.Columns.Add(FeatureSet.Dali102.Scene5, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene5, scene5);


		var scene6 = new DataTable(FeatureSet.Dali102.Scene6);
		scene6.Columns.Add(FeatureSet.Dali102.Scene6, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene6, scene6);


		var scene7 = new DataTable(FeatureSet.Dali102.Scene7);
		scene7.Columns.Add(FeatureSet.Dali102.Scene7, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene7, scene7);


		var scene8 = new DataTable(FeatureSet.Dali102.Scene8);
		scene8.Columns.Add(FeatureSet.Dali102.Scene8, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene8, scene8);


		var scene9 = new DataTable(FeatureSet.Dali102.Scene9);
		scene9.Columns.Add(FeatureSet.Dali102.Scene9, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene9, scene9);


		var scene10 = new DataTable(FeatureSet.Dali102.Scene10);
		scene10.Columns.Add(FeatureSet.Dali102.Scene10, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene10, scene10);


		var scene11 = new DataTable(FeatureSet.Dali102.Scene11);
		scene11.Columns.Add(FeatureSet.Dali102.Scene11, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene11, scene11);


		var scene12 = new DataTable(FeatureSet.Dali102.Scene12);
		scene12.Columns.Add(FeatureSet.Dali102.Scene12, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene12, scene12);


		var scene13 = new DataTable(FeatureSet.Dali102.Scene13);
		scene13.Columns.Add(FeatureSet.Dali102.Scene13, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene13, scene13);


		var scene14 = new DataTable(FeatureSet.Dali102.Scene14);
		scene14.Columns.Add(FeatureSet.Dali102.Scene14, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene14, scene14);

		var scene15 = new DataTable(FeatureSet.Dali102.Scene15);
		scene15.Columns.Add(FeatureSet.Dali102.Scene15, typeof(Byte));
		FeatureData.Add(FeatureSet.Dali102.Scene15, scene15);
    }


	/// <summary>
	/// Prepares a fresh read for a node. All 27 tables are emptied first, so rows left from an
	/// earlier node or read cannot mix with the new values.
	/// </summary>
	internal void InitFeature(NetworkNode node)
	{
		// DataTable.Clear removes the rows but keeps the column definitions, so each table stays
		// ready to receive new rows.
		FeatureData[FeatureSet.Dali102.PowerOnLevel].Clear();
		FeatureData[FeatureSet.Dali102.SystemFailureLevel].Clear();
		FeatureData[FeatureSet.Dali102.MinLevel].Clear();
		FeatureData[FeatureSet.Dali102.MaxLevel].Clear();
		FeatureData[FeatureSet.Dali102.FadeRate].Clear();
		FeatureData[FeatureSet.Dali102.FadeTime].Clear();
		FeatureData[FeatureSet.Dali102.ExtendedFadeTimeBase].Clear();
		FeatureData[FeatureSet.Dali102.ExtendedFadeTimeMultiplier].Clear();
		FeatureData[FeatureSet.Dali102.ShortAddress].Clear();
		FeatureData[FeatureSet.Dali102.OperatingMode].Clear();
		FeatureData[FeatureSet.Dali102.GearGroups].Clear();
		FeatureData[FeatureSet.Dali102.Scene0].Clear();
		FeatureData[FeatureSet.Dali102.Scene1].Clear();
		FeatureData[FeatureSet.Dali102.Scene2].Clear();
		FeatureData[FeatureSet.Dali102.Scene3].Clear();
		FeatureData[FeatureSet.Dali102.Scene4].Clear();
		FeatureData[FeatureSet.Dali102.Scene5].Clear();
		FeatureData[FeatureSet.Dali102.Scene6].Clear();
		FeatureData[FeatureSet.Dali102.Scene7].Clear();
		FeatureData[FeatureSet.Dali102.Scene8].Clear();
		FeatureData[FeatureSet.Dali102.Scene9].Clear();
		FeatureData[FeatureSet.Dali102.Scene10].Clear();
		FeatureData[FeatureSet.Dali102.Scene11].Clear();
		FeatureData[FeatureSet.Dali102.Scene12].Clear();
		FeatureData[FeatureSet.Dali102.Scene13].Clear();
		FeatureData[FeatureSet.Dali102.Scene14].Clear();
		FeatureData[FeatureSet.Dali102.Scene15].Clear();



		// The read is only queued under the Values key and runs later; the tables stay empty until
		// ReadFeatureValues fills them.
		QueueAction(() => ReadFeatureValues(node), FeatureSet.Dali102.Values, ReadWriteStatus.Read,
			node);
	}


	/// <summary>
	/// Used when the raw values are already at hand: instead of a read, it queues
	/// ApplyFeatureValues under the same Values key with Success status. Unlike the other overload,
	/// it does not clear the tables first.
	/// </summary>
	internal void InitFeature(byte[] values, NetworkNode node)
	{
		// The lambda captures the array reference, so changes made to that array before the queued
		// action runs are seen by ApplyFeatureValues.
		QueueAction(() => ApplyFeatureValues(values, node), FeatureSet.Dali102.Values,
			ReadWriteStatus.Success,
			node);
	}


    /// <summary>
    /// Implemented by each subclass to fetch the settings from the node; it runs only when the
    /// action queued by InitFeature(NetworkNode) executes.
    /// </summary>
    protected abstract void ReadFeatureValues(NetworkNode node);


    /// <summary>
    /// Implemented by each subclass to decode a supplied byte array for the node; it runs when the
    /// action queued by InitFeature(byte[], NetworkNode) executes.
    /// </summary>
    protected abstract void ApplyFeatureValues(Byte[] values, NetworkNode node);
}
