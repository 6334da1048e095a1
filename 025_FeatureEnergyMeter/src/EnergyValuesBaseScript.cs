/*
 * Base for scripts that read a meter's full set of values into one multi-column table. The
 * constructor declares the columns, RefreshValues empties the table and queues a read for a node,
 * and subclasses implement the request and the parsing that fills the row.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class EnergyValuesBaseScript : FeatureScript
{
    protected EnergyValuesBaseScript(ICommunicationManager commManager)
        : base(commManager)
    {
        FeatureData.Add(FeatureSet.EnergyMeter.Values, new DataTable(FeatureSet.EnergyMeter.Values));
        // Column order matters: subclasses add rows positionally, so inserting, removing or
        // reordering a column shifts every later value into the wrong field.
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ActiveEnergy, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ActiveEnergyResettable, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.UnitForPower, typeof(sbyte));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ActivePower, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.UnitForEnergy, typeof(sbyte));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.UnitForEnergyResettable, typeof(sbyte));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ApparentEnergy, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ApparentEnergyResettable, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ApparentPower, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ActiveEnergyLoadside, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ActiveEnergyLoadsideResettable, typeof(ulong));
        FeatureData[FeatureSet.EnergyMeter.Values].Columns.Add(FeatureSet.EnergyMeter.ActivePowerLoadside, typeof(ulong));
    }

    public void RefreshValues(NetworkNode node)
    {
        // Clearing first ensures the table holds only the row produced by this request's parsing.
        FeatureData[FeatureSet.EnergyMeter.Values].Clear();
        QueueAction(delegate
        {
            RequestValues(node);
        },
        FeatureSet.EnergyMeter.Values, ReadWriteStatus.Read, node);
    }

    protected abstract void RequestValues(NetworkNode node);

    protected abstract void ParseValues(CommunicationMessage message);
}
