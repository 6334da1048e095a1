/*
 * Defines an abstract base for tunable-white feature scripts. Its constructor registers one typed
 * DataTable per setting in the inherited FeatureData map, and subclasses supply the node
 * operations, the reads and writes, and the message handlers. Three queue methods wrap the
 * abstract read and write operations in lambdas. Each lambda goes to the inherited QueueAction
 * with a feature key, a read/write status and the target node, so the operation runs only when
 * that action is invoked.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using static Utility.FeatureSet;

internal abstract class TunableWhiteScript : FeatureScript
{
    /// <summary>
    /// Node-level hooks that derived scripts implement. These three are internal, so other code in
    /// the assembly can call them directly, while the protected members below are reachable only
    /// from the class hierarchy.
    /// </summary>
    internal abstract void ApplyDefaults(NetworkNode node);
    internal abstract void ResetNode(NetworkNode node);
    internal abstract void ValidateNode(NetworkNode node);
    protected abstract void ReadNodeState(NetworkNode node);
    protected abstract void WriteNodeState(NetworkNode node);
    protected abstract void ApplyNodeState(NetworkNode node);
    /// <summary>
    /// Each concrete operation below is invoked through the queue methods at the end of the class
    /// rather than called directly from outside.
    /// </summary>
    protected abstract void ReadTcOffsetValues(NetworkNode node);
    protected abstract void WriteValues(byte[] values, NetworkNode node);
    protected abstract void WriteTcOffsetBytes(byte[] values, NetworkNode node);
    /// <summary>
    /// Handlers that take a CommunicationMessage, one per kind of reply or report. Subclasses
    /// decide how each message updates FeatureData.
    /// </summary>
    protected abstract void OnMessageReceived(CommunicationMessage message);
    protected abstract void OnReadCompleted(CommunicationMessage message);
    protected abstract void OnValuesWritten(CommunicationMessage message);
    protected abstract void OnStatusReport(CommunicationMessage message);

    /// <summary>
    /// Creates the empty schema for every setting before any node is read, so later code can index
    /// FeatureData by these keys without first checking that they exist.
    /// </summary>
    protected TunableWhiteScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each setting follows the same pattern: the table and its only column share the setting's
        // key. Code reading a value can therefore use the same constant for the table lookup and
        // the column lookup.
        DataTable configurationMethodTable = new DataTable(TunableWhite.ConfigurationMethod);
        configurationMethodTable.Columns.Add(TunableWhite.ConfigurationMethod, typeof(byte));
        FeatureData.Add(TunableWhite.ConfigurationMethod, configurationMethodTable);
        var systemFailureTcTable = new DataTable(TunableWhite.SystemFailureTc);
        systemFailureTcTable.Columns.Add(TunableWhite.SystemFailureTc, typeof(ushort));
        FeatureData.Add(TunableWhite.SystemFailureTc, systemFailureTcTable);
        var tcCoolestTable = new DataTable(TunableWhite.TcCoolest);
        tcCoolestTable.Columns.Add(TunableWhite.TcCoolest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcCoolest, tcCoolestTable);
        var tcWarmestTable = new DataTable(TunableWhite.TcWarmest);
        tcWarmestTable.Columns.Add(TunableWhite.TcWarmest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcWarmest, tcWarmestTable);
        var powerOnTcTable = new DataTable(TunableWhite.PowerOnTc);
        powerOnTcTable.Columns.Add(TunableWhite.PowerOnTc, typeof(ushort));
        FeatureData.Add(TunableWhite.PowerOnTc, powerOnTcTable);
        // The offset column is signed (short) while the other temperature columns are ushort, so
        // negative offsets can be stored.
        var tcOffsetTable = new DataTable(TunableWhite.TcOffset);
        tcOffsetTable.Columns.Add(TunableWhite.TcOffset, typeof(short));
        FeatureData.Add(TunableWhite.TcOffset, tcOffsetTable);
        var tcPhysicalCoolestTable = new DataTable(TunableWhite.TcPhysicalCoolest);
        tcPhysicalCoolestTable.Columns.Add(TunableWhite.TcPhysicalCoolest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcPhysicalCoolest, tcPhysicalCoolestTable);
        DataTable tcPhysicalWarmestTable = new DataTable(TunableWhite.TcPhysicalWarmest);
        tcPhysicalWarmestTable.Columns.Add(TunableWhite.TcPhysicalWarmest, typeof(ushort));
        FeatureData.Add(TunableWhite.TcPhysicalWarmest, tcPhysicalWarmestTable);
        DataTable lightOutputOverTcTable = new DataTable(TunableWhite.LightOutputOverTc);
        lightOutputOverTcTable.Columns.Add(TunableWhite.LightOutputOverTc, typeof(byte));
        FeatureData.Add(TunableWhite.LightOutputOverTc, lightOutputOverTcTable);
        DataTable coolRatedLmTable = new DataTable(TunableWhite.CoolRatedLm);
        coolRatedLmTable.Columns.Add(TunableWhite.CoolRatedLm, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolRatedLm, coolRatedLmTable);
        DataTable warmRatedLmTable = new DataTable(TunableWhite.WarmRatedLm);
        warmRatedLmTable.Columns.Add(TunableWhite.WarmRatedLm, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmRatedLm, warmRatedLmTable);
        DataTable coolRatedCurrentTable = new DataTable(TunableWhite.CoolRatedCurrent);
        coolRatedCurrentTable.Columns.Add(TunableWhite.CoolRatedCurrent, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolRatedCurrent, coolRatedCurrentTable);
        DataTable warmRatedCurrentTable = new DataTable(TunableWhite.WarmRatedCurrent);
        warmRatedCurrentTable.Columns.Add(TunableWhite.WarmRatedCurrent, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmRatedCurrent, warmRatedCurrentTable);
        // Unlike the other tables, this one has two columns, so each row pairs a cool/warm state
        // byte with its duty cycle.
        DataTable dutyCyclesTable = new DataTable(TunableWhite.DutyCycles);
        dutyCyclesTable.Columns.Add("CoolWarmState", typeof(byte));
        dutyCyclesTable.Columns.Add("DutyCycle", typeof(ushort));
        FeatureData.Add(TunableWhite.DutyCycles, dutyCyclesTable);
        var flexTunePropertiesTable = new DataTable(TunableWhite.FlexTuneProperties);
        // This is the only int column in the schema.
        flexTunePropertiesTable.Columns.Add(TunableWhite.FlexTuneProperties, typeof(int));
        FeatureData.Add(TunableWhite.FlexTuneProperties, flexTunePropertiesTable);
        var coolAOCTable = new DataTable(TunableWhite.CoolAOC);
        coolAOCTable.Columns.Add(TunableWhite.CoolAOC, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolAOC, coolAOCTable);
        var coolXTable = new DataTable(TunableWhite.CoolX);
        coolXTable.Columns.Add(TunableWhite.CoolX, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolX, coolXTable);
        var coolYTable = new DataTable(TunableWhite.CoolY);
        coolYTable.Columns.Add(TunableWhite.CoolY, typeof(ushort));
        FeatureData.Add(TunableWhite.CoolY, coolYTable);
        DataTable warmAOCTable = new DataTable(TunableWhite.WarmAOC);
        warmAOCTable.Columns.Add(TunableWhite.WarmAOC, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmAOC, warmAOCTable);
        DataTable warmXTable = new DataTable(TunableWhite.WarmX);
        warmXTable.Columns.Add(TunableWhite.WarmX, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmX, warmXTable);
        DataTable warmYTable = new DataTable(TunableWhite.WarmY);
        warmYTable.Columns.Add(TunableWhite.WarmY, typeof(ushort));
        FeatureData.Add(TunableWhite.WarmY, warmYTable);
    }

    /// <summary>
    /// Despite its name, this method queues a read of the offset values rather than a write.
    /// </summary>
    internal void QueueTcOffsetReset(NetworkNode node)
    {
        // Removes the rows left from the last read so the table starts empty when the queued read
        // runs, and old offsets are not mixed with new ones. The column schema is kept.
        FeatureData[TunableWhite.TcOffset].Clear();
        // The lambda captures node, and ReadTcOffsetValues is not called here; it runs only when
        // the queued action is invoked.
        QueueAction(() => ReadTcOffsetValues(node), TunableWhite.TcOffsetValues, ReadWriteStatus.KFeatureTemperatureOffset, node);
    }
    internal void QueueValuesWrite(byte[] values, NetworkNode node)
    {
        // The lambda captures the array reference, not a copy, so any change to values before the
        // action runs is seen by WriteValues.
        QueueAction(() => WriteValues(values, node), TunableWhite.Values, ReadWriteStatus.KFeatureTemperatureSave, node);
    }
    /// <summary>
    /// This uses the offset-values key from the reset method but the same save status as the plain
    /// values write, which separates offset saves from general value saves only by their key.
    /// </summary>
    internal void QueueTcOffsetValuesWrite(byte[] values, NetworkNode node)
    {
        QueueAction(() => WriteTcOffsetBytes(values, node), TunableWhite.TcOffsetValues, ReadWriteStatus.KFeatureTemperatureSave, node);
    }
}
