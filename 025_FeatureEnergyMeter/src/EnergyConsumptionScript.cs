/*
 * Energy-meter feature scripts keep their consumption readings in two single-column tables, one
 * for the running energy consumed and one for the total. Each refresh method empties its table and
 * then hands a request to the shared action queue, tagged with the table name, a read or write
 * status and the target node. Subclasses supply the device-specific requests and parsing, and
 * report their results through the two row helpers.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class EnergyConsumptionScript : FeatureScript
{
	protected EnergyConsumptionScript(ICommunicationManager commManager)
		: base(commManager)
	{
		// Each table is keyed in FeatureData and named after the same constant as its only ulong
		// column, so the Add helpers below can insert bare one-element rows.
		FeatureData.Add(FeatureSet.EnergyMeter.EnergyConsumedTotal, new DataTable(FeatureSet.EnergyMeter.EnergyConsumedTotal));
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumedTotal].Columns.Add(FeatureSet.EnergyMeter.EnergyConsumedTotal, typeof(ulong));
		FeatureData.Add(FeatureSet.EnergyMeter.EnergyConsumed, new DataTable(FeatureSet.EnergyMeter.EnergyConsumed));
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumed].Columns.Add(FeatureSet.EnergyMeter.EnergyConsumed, typeof(ulong));
	}

	internal void RefreshEnergyConsumed(NetworkNode node)
	{
		// Clearing before queuing means the table holds only rows added by this request's parsing,
		// never an older reading.
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumed].Clear();
		QueueAction(delegate
		{
			RequestEnergyConsumed(node);
		}, FeatureSet.EnergyMeter.EnergyConsumed, ReadWriteStatus.Read, node);
	}

	internal void RefreshEnergyConsumedTotal(NetworkNode node)
	{
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumedTotal].Clear();
		QueueAction(delegate
		{
			RequestEnergyConsumedTotal(node);
		}, FeatureSet.EnergyMeter.EnergyConsumedTotal, ReadWriteStatus.Read, node);
	}

	internal void RefreshEnergyCounters(NetworkNode node)
	{
		// This empties the EnergyConsumed table, not a counters table, and the action is queued
		// under that key with Write status rather than Read.
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumed].Clear();
		QueueAction(delegate
		{
			RequestEnergyCounters(node);
		}, FeatureSet.EnergyMeter.EnergyConsumed, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Both helpers depend on the column set up in the constructor: the value goes into the table's
	/// single ulong column.
	/// </summary>
	protected void AddEnergyConsumedRow(ulong energyConsumedValue)
	{
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumed].Rows.Add(new object[1] { energyConsumedValue });
	}

	protected void AddEnergyConsumedTotalRow(ulong energyConsumedTotalValue)
	{
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumedTotal].Rows.Add(new object[1] { energyConsumedTotalValue });
	}

	protected abstract void RequestEnergyConsumed(NetworkNode node);

	protected abstract void RequestEnergyConsumedTotal(NetworkNode node);

	protected abstract void RequestEnergyCounters(NetworkNode node);

	protected abstract void ParseEnergyConsumedTotal(CommunicationMessage message);

	protected abstract void ParseEnergyCounters(CommunicationMessage message);
}
