using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using static Utility.FeatureSet;

/// <summary>
/// Performs the fundemental actions required for an sr bridge to read/write data from a device
/// </summary>
internal abstract class CurveFeatureBase : FeatureScript
{
    /// <summary>
    /// Each table's name and its single column share the same key, and that key is also used to
    /// register the table in FeatureData.
    /// </summary>
    protected CurveFeatureBase(ICommunicationManager commManager) : base(commManager)
    {
        var curveSelection = new System.Data.DataTable(SrBridgeZtvOutput.ZtvCurveSelection);
        var userSpecifiedCurves = new System.Data.DataTable(SrBridgeZtvOutput.UserSpecifiedCurves);

        userSpecifiedCurves.Columns.Add(SrBridgeZtvOutput.UserSpecifiedCurves, typeof (List<Tuple<byte, byte>>));
        curveSelection.Columns.Add(SrBridgeZtvOutput.ZtvCurveSelection, typeof(byte));

        FeatureData.Add(SrBridgeZtvOutput.ZtvCurveSelection, curveSelection);
        FeatureData.Add(SrBridgeZtvOutput.UserSpecifiedCurves, userSpecifiedCurves);
    }

    /// <summary>
    /// The tables are cleared right after queuing so that rows added by the read response are the
    /// only ones present.
    /// </summary>
    internal void QueueCurveRead(NetworkNode node)
    {
        QueueAction(() => ReadCurves(node), SrBridgeZtvOutput.Values, ReadWriteStatus.ReadQueued, node);
        FeatureData[SrBridgeZtvOutput.ZtvCurveSelection].Clear();
        FeatureData[SrBridgeZtvOutput.UserSpecifiedCurves].Clear();
    }

    /// <summary>
    /// Reads the curve selection and user specified curves from the device
    /// </summary>
    protected abstract void ReadCurves(NetworkNode node);

    /// <summary>
    /// The selection and the point list are written as separate queued actions, each with its own
    /// status key.
    /// </summary>
    internal void QueueCurveSelectionWrite(byte data, NetworkNode node)
    {
        QueueAction(() => WriteCurveSelection(data, node), SrBridgeZtvOutput.ZtvCurveSelection, ReadWriteStatus.WriteQueued, node);
    }

    /// <summary>
    /// Writes the curve selection to the device
    /// </summary>
    protected abstract void WriteCurveSelection(byte data, NetworkNode node);

    internal void QueueUserCurvesWrite(byte[] data, NetworkNode node)
    {
        QueueAction(() => WriteUserSpecifiedCurves(data, node), SrBridgeZtvOutput.UserSpecifiedCurves,
            ReadWriteStatus.WriteQueued, node);
    }

    /// <summary>
    /// Writes the user specified curves to the device
    /// </summary>
    protected abstract void WriteUserSpecifiedCurves(byte[] data, NetworkNode node);
}
