using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using static Utility.FeatureSet;

/// <summary>
/// Base for tunable-white scripts: the constructor registers one DataTable per setting in
/// FeatureData, keyed by the same TunableWhite name, and subclasses supply the node read, write and
/// response handlers.
/// </summary>
internal abstract class TunableWhiteScript : FeatureScript
{
    internal abstract void ApplyDefaults(NetworkNode node);
    internal abstract void ResetNode(NetworkNode node);
    internal abstract void ValidateNode(NetworkNode node);
    protected abstract void ReadNodeState(NetworkNode node);
    protected abstract void WriteNodeState(NetworkNode node);
    protected abstract void ApplyNodeState(NetworkNode node);
    protected abstract void ReadTcOffsetValues(NetworkNode node);
    protected abstract void WriteValues(byte[] values, NetworkNode node);
    protected abstract void WriteTcOffsetBytes(byte[] values, NetworkNode node);
    protected abstract void OnMessageReceived(CommunicationMessage message);
    protected abstract void OnReadCompleted(CommunicationMessage message);
    protected abstract void OnValuesWritten(CommunicationMessage message);
    protected abstract void OnStatusReport(CommunicationMessage message);

    protected TunableWhiteScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table is named after its key and has one column of that same name, except
        // DutyCycles. Adding a key twice to FeatureData throws if it is a dictionary, so every
        // name must be distinct.
        DataTable dataTable1 = new DataTable(TunableWhite.ConfigurationMethod);
        dataTable1.Columns.Add(TunableWhite.ConfigurationMethod, typeof(byte));
        FeatureData.Add(TunableWhite.ConfigurationMethod, dataTable1);
        var dataTable2 = new DataTable(TunableWhite.SystemFailureTc);
        dataTable2.Columns.Add(TunableWhite.SystemFailureTc, typeof(ushort));
        FeatureData.Add(TunableWhite.SystemFailureTc, dataTable2);
        var dataTable3 = new DataTable(TunableWhite.TcCoolest);
        dataTable3.Columns.Add(TunableWhite.TcCoolest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcCoolest, dataTable3);
        var dataTable4 = new DataTable(TunableWhite.TcWarmest);
        dataTable4.Columns.Add(TunableWhite.TcWarmest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcWarmest, dataTable4);
        var dataTable5 = new DataTable(TunableWhite.PowerOnTc);
        dataTable5.Columns.Add(TunableWhite.PowerOnTc, typeof(ushort));
        FeatureData.Add(TunableWhite.PowerOnTc, dataTable5);
        // TcOffset is the only signed column (short), so offsets can be negative. Other
        // temperature values are ushort.
        var dataTable6 = new DataTable(TunableWhite.TcOffset);
        dataTable6.Columns.Add(TunableWhite.TcOffset, typeof(short));
        FeatureData.Add(TunableWhite.TcOffset, dataTable6);
        var dataTable7 = new DataTable(TunableWhite.TcPhysicalCoolest);
        dataTable7.Columns.Add(TunableWhite.TcPhysicalCoolest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcPhysicalCoolest, dataTable7);
        DataTable dataTable8 = new DataTable(TunableWhite.TcPhysicalWarmest);
        dataTable8.Columns.Add(TunableWhite.TcPhysicalWarmest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcPhysicalWarmest, dataTable8);
        DataTable dataTable9 = new DataTable(TunableWhite.LightOutputOverTc);
        dataTable9.Columns.Add(TunableWhite.LightOutputOverTc, typeof(byte));
        FeatureData.Add(TunableWhite.LightOutputOverTc, dataTable9);
        DataTable dataTable10 = new DataTable(TunableWhite.CoolRatedLm);
        dataTable10.Columns.Add(TunableWhite.CoolRatedLm, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolRatedLm, dataTable10);
        DataTable dataTable11 = new DataTable(TunableWhite.WarmRatedLm);
        dataTable11.Columns.Add(TunableWhite.WarmRatedLm, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmRatedLm, dataTable11);
        DataTable dataTable12 = new DataTable(TunableWhite.CoolRatedCurrent);
        dataTable12.Columns.Add(TunableWhite.CoolRatedCurrent, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolRatedCurrent, dataTable12);
        DataTable dataTable13 = new DataTable(TunableWhite.WarmRatedCurrent);
        dataTable13.Columns.Add(TunableWhite.WarmRatedCurrent, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmRatedCurrent, dataTable13);
        // DutyCycles holds pairs: each row gives a CoolWarmState byte and its DutyCycle ushort,
        // instead of a single value column.
        DataTable dataTable14 = new DataTable(TunableWhite.DutyCycles);
        dataTable14.Columns.Add("CoolWarmState", typeof(byte));
        dataTable14.Columns.Add("DutyCycle", typeof(ushort));
        FeatureData.Add(TunableWhite.DutyCycles, dataTable14);
        var dataTable15 = new DataTable(TunableWhite.FlexTuneProperties);
        dataTable15.Columns.Add(TunableWhite.FlexTuneProperties, typeof(int));
        FeatureData.Add(TunableWhite.FlexTuneProperties, dataTable15);
        var dataTable16 = new DataTable(TunableWhite.CoolAOC);
        dataTable16.Columns.Add(TunableWhite.CoolAOC, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolAOC, dataTable16);
        var dataTable17 = new DataTable(TunableWhite.CoolX);
        dataTable17.Columns.Add(TunableWhite.CoolX, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolX, dataTable17);
        var dataTable18 = new DataTable(TunableWhite.CoolY);
        dataTable18.Columns.Add(TunableWhite.CoolY, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolY, dataTable18);
        DataTable dataTable21 = new DataTable(TunableWhite.WarmAOC);
        dataTable21.Columns.Add(TunableWhite.WarmAOC, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmAOC, dataTable21);
        DataTable dataTable22 = new DataTable(TunableWhite.WarmX);
        dataTable22.Columns.Add(TunableWhite.WarmX, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmX, dataTable22);
        DataTable dataTable23 = new DataTable(TunableWhite.WarmY);
        dataTable23.Columns.Add(TunableWhite.WarmY, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmY, dataTable23);
    }

    /// <summary>
    /// The name says reset, but this clears the locally held offsets and then queues a read of the
    /// node's offset values. The table stays empty until that read completes and fills it.
    /// </summary>
    internal void QueueTcOffsetReset(NetworkNode node)
    {
        FeatureData[TunableWhite.TcOffset].Clear();
        // The lambda captures node, so the read runs later when the queue reaches it, not at this
        // call.
        QueueAction(() => ReadTcOffsetValues(node), TunableWhite.TcOffsetValues, ReadWriteStatus.KFeatureTemperatureOffset, node);
    }
    internal void QueueValuesWrite(byte[] values, NetworkNode node)
    {
        // The lambda captures the array reference, not a copy. Changing values before the queued
        // write runs changes what is sent.
        QueueAction(() => WriteValues(values, node), TunableWhite.Values, ReadWriteStatus.KFeatureTemperatureSave, node);
    }
    internal void QueueTcOffsetValuesWrite(byte[] values, NetworkNode node)
    {
        // Uses the same TcOffsetValues key as the offset read but the save status code, so the
        // read and the write differ only by status.
        QueueAction(() => WriteTcOffsetBytes(values, node), TunableWhite.TcOffsetValues, ReadWriteStatus.KFeatureTemperatureSave, node);
    }
}
