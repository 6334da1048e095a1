using System.Data;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Base for the sync variants: it owns the single-column table that read results land in, and
/// subclasses supply how values are requested, applied and parsed.
/// </summary>
internal abstract class WorkingHoursScript : FeatureScript
{
    public abstract void ApplyWorkingHours(int workingHours, NetworkNode node);

    protected abstract void RequestWorkingHours(NetworkNode node);

    protected abstract void ApplyWorkingHoursToNode(int workingHours, NetworkNode node);

    /// <summary>
    /// Parse received data and add it to the Feature data.
    /// </summary>
    /// <param name="message">Received message data.</param>
    protected abstract void HandleMessage(CommunicationMessage message);

    protected WorkingHoursScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Initialize data tables

        DataTable table = new DataTable(FeatureSet.WorkingHours.Value);
        // The column and table share the feature value key, which the data handler also uses when
        // reading received rows.
        table.Columns.Add(FeatureSet.WorkingHours.Value, typeof(int));

        FeatureData.Add(FeatureSet.WorkingHours.Value, table);
    }

    /// <summary>
    /// The table is cleared before the read is queued so that a reader of row 0 sees the new device
    /// value, not an older one.
    /// </summary>
    public void SendWorkingHours(NetworkNode node)
    {
        // Clear the working hours collected in the data and try to re-read it again from device.

        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => RequestWorkingHours(node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Subclasses call this once per parsed reply; a second row would be ignored by readers that
    /// take only the first row.
    /// </summary>
    protected void AddWorkingHoursRow(int workingHours)
    {
        FeatureData[FeatureSet.WorkingHours.Value].Rows.Add(workingHours);
    }
}
