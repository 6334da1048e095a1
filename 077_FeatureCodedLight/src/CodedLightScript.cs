/*
 * Keeps the Enabled result table and queues read and write actions whose transport is left to
 * subclasses. The constructor registers a one-column boolean table under the Enabled name. Each
 * queue call clears it first, so after a reply the row added through AppendEnabledRow is the only
 * one, and the data handler reads it as row 0.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

internal abstract class CodedLightScript : FeatureScript
{
  #region Class constructor

  protected CodedLightScript(ICommunicationManager commManager)
    : base(commManager)
  {
    // Enabled.
    {
      var table = new DataTable(FeatureSet.CodedLight.Enabled);
      table.Columns.Add(FeatureSet.CodedLight.Enabled, typeof(bool));
      FeatureData.Add(FeatureSet.CodedLight.Enabled, table);
    }
  }

  #endregion

  #region Communication Methods

  protected abstract void SendMessage(CommunicationMessage message);

  internal void QueueReadNode(NetworkNode node)
  {
    // Clearing before queuing means a stale value from an earlier read cannot be taken as Rows[0].
    FeatureData[FeatureSet.CodedLight.Enabled].Clear();
    QueueAction(() => ReadEnabled(node), FeatureSet.CodedLight.Enabled, ReadWriteStatus.Read, node);
  }

  protected abstract void ReadEnabled(NetworkNode node);

  internal void QueueWriteNode(bool enabled, NetworkNode node)
  {
    FeatureData[FeatureSet.CodedLight.Enabled].Clear();
    QueueAction(() => WriteEnabledNode(enabled, node), FeatureSet.CodedLight.Enabled, ReadWriteStatus.Write, node);
  }

  protected abstract void WriteEnabledNode(bool enabled, NetworkNode node);

  /// <summary>
  /// Handles the received Enabled setting
  /// </summary>
  protected void AppendEnabledRow(bool enabled)
  {
    FeatureData[FeatureSet.CodedLight.Enabled].Rows.Add(enabled);
  }

  #endregion
}
