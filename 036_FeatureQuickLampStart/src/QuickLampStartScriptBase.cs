/*
 * Base for quick lamp start scripts. It owns a one-column bool table stored in the inherited
 * FeatureData under the QuickLampStartEnabled key. Each queue method first clears that table, then
 * queues a read or write action tagged with the same key. Derived classes supply the device access
 * and record read results with AppendEnabledRow. The constructor creates the table, so it exists
 * before any queue call indexes it.
 */
using FeatureGenerics.Scripts;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using System.Data;
using FeatureGenerics;

internal abstract class QuickLampStartScriptBase : FeatureScript
{
    #region Constructor
   
    protected QuickLampStartScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        DataTable quickLampStartDataTable =
            new System.Data.DataTable(FeatureSet.QuickLampStart.QuickLampStartEnabled);
        // The column name must stay QuickLampStartEnabled, because the data handler reads the
        // value with Field<bool> under this name.
        quickLampStartDataTable.Columns.Add(FeatureSet.QuickLampStart.QuickLampStartEnabled, typeof (bool));

        FeatureData.Add(FeatureSet.QuickLampStart.QuickLampStartEnabled, quickLampStartDataTable);
    }

    #endregion

    #region Public Methods

    #region Query

    internal void QueueReadEnabled(NetworkNode node)
    {
        // Dropping old rows means the row appended by this read becomes row 0, which is the only
        // row the handler reads.
        FeatureData[FeatureSet.QuickLampStart.QuickLampStartEnabled].Clear();
        // The lambda captures the node; the device access runs later, when the queue executes the
        // action.
        QueueAction(() => ReadEnabledFromDevice(node),
            FeatureSet.QuickLampStart.QuickLampStartEnabled, ReadWriteStatus.Read, node);
    }

    #endregion

    #region Write

    internal void QueueWriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.QuickLampStart.QuickLampStartEnabled].Clear();
        QueueAction(() => WriteEnabledToDevice(enabled, node),
            FeatureSet.QuickLampStart.QuickLampStartEnabled, ReadWriteStatus.Write, node);
    }

    #endregion

    protected abstract void ReadEnabledFromDevice(NetworkNode node);
    protected abstract void WriteEnabledToDevice(bool enabled, NetworkNode node);

    #endregion

    #region Private Methods

    /// <summary>
    /// Saves the data to its corresponding item's list depending on the feature
    /// </summary>
    /// <param name="enabled"></param>
    protected void AppendEnabledRow(bool enabled)
    {
        // Adds a row whose single column is the bool passed in.
        FeatureData[FeatureSet.QuickLampStart.QuickLampStartEnabled].Rows.Add(enabled);
    }

    #endregion
}
