using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Shared base for MTP-Lite scripts, holding the enabled-flag table that read responses fill.
/// </summary>
abstract class MtpLiteScriptBase : FeatureScript
{
    #region Constructor
    protected MtpLiteScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // Add the items
        DataTable dt = new DataTable(FeatureSet.MtpLite.Enabled);
        dt.Columns.Add(FeatureSet.MtpLite.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.MtpLite.Enabled, dt);
    }
    #endregion

    #region Abstract methods
    /// <summary>
    /// Executes the reading command on the MTP-Lite feature
    /// </summary>
    /// <param name="node">Network node to query, null value indicates the primary node</param>
    internal abstract void ReadEnabledFromNode(NetworkNode node);

    /// <summary>
    /// Executes the writing command on the MTP-Lite feature
    /// </summary>
    /// <param name="enabled">Status indicating whether to enable MTP-Lite</param>
    /// <param name="node">Network node to query, null value indicates the primary node</param>
    internal abstract void WriteEnabledToNode(bool enabled, NetworkNode node);
    #endregion
}
