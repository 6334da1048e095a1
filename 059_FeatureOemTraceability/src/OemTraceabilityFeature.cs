/*
 * Holds OEM traceability values (GTIN, identification number, format identifier and additional
 * info) in result tables and schedules device access for them through the inherited action queue.
 * The constructor registers one single-column DataTable per value in FeatureData, and each Queue
 * method queues the matching protected operation under that same key. Reset and read requests
 * clear their table first and are queued at high priority. Write requests leave the table as it is
 * and are queued at low priority. Subclasses supply the reset and write operations and the memory
 * bank number, while reading additional info is shared and appends each returned payload as a row.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics.Scripts;
using static Utility.FeatureSet;

/// <summary>
/// Concrete subclasses must implement every abstract reset and write operation and
/// MemoryBankNumber; the Queue methods only schedule them.
/// </summary>
internal abstract class OemTraceabilityFeature : FeatureScript
{
    protected const ushort FEATURE_MB = 0x0100;
    /// <summary>
    /// Used only by ReadAdditionalInfo, together with FEATURE_MB and the subclass's
    /// MemoryBankNumber.
    /// </summary>
    protected const byte ADD_INFO_START_ADDR = 0x13;

    protected OemTraceabilityFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Each table's name and its column name equal its FeatureData key, so the queue entries,
        // lookups and Clear calls all use the same key string.
        var gtinResultTable = new DataTable(OemTraceability.OemGtin);
        gtinResultTable.Columns.Add(OemTraceability.OemGtin, typeof(string));
        FeatureData.Add(OemTraceability.OemGtin, gtinResultTable);

        var deviceCountResultsTable = new DataTable(OemTraceability.UseDeviceUid);
        deviceCountResultsTable.Columns.Add(OemTraceability.UseDeviceUid, typeof(bool));
        FeatureData.Add(OemTraceability.UseDeviceUid, deviceCountResultsTable);

        var oemIdNumberResultsTable = new DataTable(OemTraceability.OemIdentificationNumber);
        oemIdNumberResultsTable.Columns.Add(OemTraceability.OemIdentificationNumber, typeof(string));
        FeatureData.Add(OemTraceability.OemIdentificationNumber, oemIdNumberResultsTable);

        var formatIdResultsTable = new DataTable(OemTraceability.FormatIdentifier);
        formatIdResultsTable.Columns.Add(OemTraceability.FormatIdentifier, typeof(ushort));
        FeatureData.Add(OemTraceability.FormatIdentifier, formatIdResultsTable);

        var addInfoResultsTable = new DataTable(OemTraceability.AdditionalInfo);
        // The column is typed byte[] so it can hold message.Data exactly as AddAdditionalInfoRow
        // receives it.
        addInfoResultsTable.Columns.Add(OemTraceability.AdditionalInfo, typeof(byte[]));
        FeatureData.Add(OemTraceability.AdditionalInfo, addInfoResultsTable);
    }

    #region Public methods

    internal void QueueResetOemGtin(NetworkLayout.NetworkNode node)
    {
        // Clearing before queuing means the table shows no values from an earlier request while
        // the reset is pending.
        FeatureData[OemTraceability.OemGtin].Clear();
        // The lambda captures node, so the reset runs against that node whenever the queue reaches
        // it.
        QueueAction(() => ResetOemGtin(node), OemTraceability.OemGtin, ReadWriteStatus.HighPrio, node);
    }

    internal void QueueWriteOemGtin(string value, NetworkLayout.NetworkNode node)
    {
        // Unlike the reset, a write keeps the table's current rows and is queued at LowPrio.
        QueueAction(() => WriteOemGtin(value, node), OemTraceability.OemGtin, ReadWriteStatus.LowPrio, node);
    }

    internal void QueueResetOemIdentificationNumber(NetworkLayout.NetworkNode node)
    {
        FeatureData[OemTraceability.OemIdentificationNumber].Clear();
        QueueAction(() => ResetOemIdentificationNumber(node), OemTraceability.OemIdentificationNumber, ReadWriteStatus.HighPrio, node);
    }

    internal void QueueWriteOemIdentificationNumber(string value, NetworkLayout.NetworkNode node)
    {
        QueueAction(() => WriteOemIdentificationNumber(value, node), OemTraceability.OemIdentificationNumber, ReadWriteStatus.LowPrio, node);
    }

    internal void QueueResetFormatIdentifier(NetworkLayout.NetworkNode node)
    {
        FeatureData[OemTraceability.FormatIdentifier].Clear();
        QueueAction(() => ResetFormatIdentifier(node), OemTraceability.FormatIdentifier, ReadWriteStatus.HighPrio, node);
    }

    internal void QueueWriteFormatIdentifier(ushort value, NetworkLayout.NetworkNode node)
    {
        QueueAction(() => WriteFormatIdentifier(value, node), OemTraceability.FormatIdentifier, ReadWriteStatus.LowPrio, node);
    }

    internal void QueueReadAdditionalInfo(NetworkLayout.NetworkNode node)
    {
        FeatureData[OemTraceability.AdditionalInfo].Clear();
        QueueAction(() => ReadAdditionalInfo(node), OemTraceability.AdditionalInfo, ReadWriteStatus.HighPrio, node);
    }

    internal void QueueWriteAdditionalInfo(byte[] value, NetworkLayout.NetworkNode node)
    {
        QueueAction(() => WriteAdditionalInfo(value, node), OemTraceability.AdditionalInfo, ReadWriteStatus.LowPrio, node);
    }

    #endregion Public methods

    #region Protected methods

    protected abstract void ResetOemGtin(NetworkLayout.NetworkNode node);

    protected abstract void WriteOemGtin(string value, NetworkLayout.NetworkNode node);

    protected abstract void ResetOemIdentificationNumber(NetworkLayout.NetworkNode node);

    protected abstract void WriteOemIdentificationNumber(string value, NetworkLayout.NetworkNode node);

    protected abstract void ResetFormatIdentifier(NetworkLayout.NetworkNode node);

    protected abstract void WriteFormatIdentifier(ushort value, NetworkLayout.NetworkNode node);

    protected void ReadAdditionalInfo(NetworkLayout.NetworkNode node)
    {
        // AddAdditionalInfoRow is passed as the callback that receives the response message for
        // this read.
        ReadMemoryBank(FEATURE_MB, ADD_INFO_START_ADDR, MemoryBankNumber, AddAdditionalInfoRow, node);
    }

    protected abstract void WriteAdditionalInfo(byte[] value, NetworkLayout.NetworkNode node);

    /// <summary>
    /// Each subclass supplies this bank number, which is passed as the third argument of the
    /// additional-info read.
    /// </summary>
    protected abstract byte MemoryBankNumber { get; }

    #endregion Protected methods
    protected void AddAdditionalInfoRow(CommunicationMessage message)
    {
        // Adds one row whose single cell is the message payload; later callbacks append more rows,
        // which is why QueueReadAdditionalInfo clears the table before queuing the read.
        FeatureData[OemTraceability.AdditionalInfo].Rows.Add(new object[] { message.Data });
    }
}
