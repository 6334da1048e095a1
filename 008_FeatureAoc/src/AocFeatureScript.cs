/*
 * Holds the AOC feature's enabled flag and AOC value in two one-column tables in FeatureData, and
 * turns each outside request into a queued read or write for one network node. Each request first
 * empties the matching table. It then queues a lambda that calls an abstract load or set method,
 * tagged with the feature key, the read or write status and the node. Subclasses supply those
 * methods and the message handlers, and put results back through the row helpers.
 */
using System;
using System.Data;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using CommLayer;
using FeatureAoc;
using FeatureGenerics;
using Utility;

/// <summary>
/// Abstract, so each concrete script must supply the node reads, writes and communication message
/// handling declared below.
/// </summary>
abstract class AocFeatureScript : FeatureScript
{
    #region CTOR
    protected AocFeatureScript(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable aocTable = null;
        // The enabled table is named after its key and holds one bool column of the same name;
        // every method below looks it up in FeatureData by that key.
        DataTable aloTable = new DataTable(FeatureSet.Aoc.Enabled);// Enabled field

        aloTable.Columns.Add(FeatureSet.Aoc.Enabled, typeof(bool));
        base.FeatureData.Add(FeatureSet.Aoc.Enabled, aloTable);

        // The value table is built the same way, but with an int column.
        aocTable = new DataTable(FeatureSet.Aoc.Value);
        aocTable.Columns.Add(FeatureSet.Aoc.Value, typeof(int));
        base.FeatureData.Add(FeatureSet.Aoc.Value, aocTable);
    }
    #endregion

    #region Methods

    #region External

    internal void ResetAocEnabledNode(NetworkNode node)
    {
        // Clearing before queuing means rows from an earlier read are gone by the time the queued
        // reload runs.
        FeatureData[FeatureSet.Aoc.Enabled].Clear();
        QueueAction(() => ResetNode(node), FeatureSet.Aoc.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnabledChange(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Aoc.Enabled].Clear();
        QueueAction(() => SetEnabledNode(enabled, node), FeatureSet.Aoc.Enabled, ReadWriteStatus.Write, node);
    }

    internal void QueueAocValueChange(int aocValue, NetworkNode node)
    {
        // Both bounds are inclusive, so MinValue and MaxValue themselves pass. A value outside
        // them throws with the range shown as "min, max" before the table is cleared or anything
        // is queued.
        if (aocValue < FeatureConstants.Aoc.MinValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                FeatureSet.Aoc.Value, FeatureConstants.Aoc.MinValue + ", " + FeatureConstants.Aoc.MaxValue));
        }

        if (aocValue > FeatureConstants.Aoc.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                FeatureSet.Aoc.Value, FeatureConstants.Aoc.MinValue + ", " + FeatureConstants.Aoc.MaxValue));
        }

        FeatureData[FeatureSet.Aoc.Value].Clear();
        QueueAction(() => SetAocValueNode(aocValue, node), FeatureSet.Aoc.Value, ReadWriteStatus.Write, node);
    }

    internal void ResetAocValueNode(NetworkNode node)
    {
        FeatureData[FeatureSet.Aoc.Value].Clear();
        QueueAction(() => LoadAoc(node), FeatureSet.Aoc.Value, ReadWriteStatus.Read, node);
    }

    #endregion External

    #region Internal

    /// <summary>
    /// Appends without clearing; only the queue methods above empty the table.
    /// </summary>
    protected void AddAocValueRow(int aocValue)
    {
        FeatureData[FeatureSet.Aoc.Value].Rows.Add(new object[] { aocValue });
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.Aoc.Enabled].Rows.Add(new object[] { enabled });
    }

    #endregion Internal

    #endregion Methods

    #region Abstract Methods

    #region Unhandled exceptions

    /// <summary>
    /// Sets the AOC
    /// </summary>
    /// <param name="value">The value to write</param>
    /// <param name="node">The <see cref="NetworkLayout.NetworkNode"/></param>
    protected abstract void SetAocValueNode(int value, NetworkNode node);

    /// <summary>
    /// Sets the Enabled bit
    /// </summary>
    /// <param name="enabled">The value to write</param>
    /// <param name="node">The <see cref="NetworkLayout.NetworkNode"/></param>
    protected abstract void SetEnabledNode(bool enabled, NetworkNode node);

    #endregion Unhandled exceptions

    #region Handled exceptions

    /// <summary>
    /// Loads the Aoc
    /// </summary>
    /// <param name="node">The <see cref="NetworkLayout.NetworkNode"/></param>
    protected abstract void LoadAoc(NetworkNode node);

    /// <summary>
    /// Loads the current Enabled value
    /// </summary>
    /// <param name="node">The <see cref="NetworkLayout.NetworkNode"/></param>
    protected abstract void ResetNode(NetworkNode node);

    /// <summary>
    /// Handles a communication message
    /// </summary>
    /// <param name="message">The message</param>
    protected abstract void HandleCommunicationMessage(CommunicationMessage message);

    /// <summary>
    /// Handles a received communication message
    /// </summary>
    /// <param name="message">The message</param>
    protected abstract void HandleMessageReceived(CommunicationMessage message);

    #endregion Handled exceptions

    #endregion Abstract Methods
}
