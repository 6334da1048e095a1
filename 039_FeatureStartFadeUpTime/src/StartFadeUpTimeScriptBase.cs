/*
 * Base for the startup fade time scripts. The constructor registers a one-column integer DataTable
 * in FeatureData under the StartUpFadeTimeLevel key. The two queue methods clear that table and
 * pass a read or write action for a node to QueueAction. Subclasses supply ProcessNode,
 * ProcessNodeValue and HandleMessage, and record values with AddFeatureRow into the same table.
 */
using System;
using System.Data;
using CommLayer;
using Utility;
using NetworkLayout;
using FeatureGenerics.Scripts;
using FeatureGenerics;
using DeviceLayerInterface;
using CommLayerInterface;

internal abstract class StartFadeUpTimeScriptBase : FeatureScript
{
    #region ABSTRACT-METHODS
    protected abstract void ProcessNode(NetworkNode node);
    protected abstract void ProcessNodeValue(int value, NetworkNode node);
    protected abstract void HandleMessage(CommunicationMessage message);
    #endregion
    #region RECEIVE-SCRIPTS
    internal void QueueNodeProcessing(NetworkNode node)
    {
        // Clearing before queueing removes rows left from an earlier request on this script.
        FeatureData[Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Clear();
        QueueAction(() => ProcessNode(node), Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, ReadWriteStatus.Read, node);
    }

    internal void QueueNodeValueProcessing(int astValue, NetworkNode node)
    {
        // Accepted values run from 0 to ConstantProvider.kz(3), both inclusive. For example, -1 or
        // kz(3)+1 throws. Validation happens before the clear, so a rejected value leaves the
        // previous rows untouched.
        if (astValue < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLoader.LookupString(36594), ResourceLoader.LookupString(36601)));
        }
        if (astValue > ConstantProvider.kz(3))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLoader.LookupString(36594), ResourceLoader.LookupString(36601)));
        }
        FeatureData[Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Clear();
        // The closure captures astValue and node and is tagged as a write.
        QueueAction(() => ProcessNodeValue(astValue, node), Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, ReadWriteStatus.Write, node);
    }

    protected StartFadeUpTimeScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // The table name and its single column both use the StartUpFadeTimeLevel key, which the
        // queue methods and AddFeatureRow rely on.
        System.Data.DataTable startFadeTimeLevel = new System.Data.DataTable(Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
        startFadeTimeLevel.Columns.Add(Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, typeof(int));
        FeatureData.Add(Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, startFadeTimeLevel);
    }
   
    /// <summary>
    /// Appends one single-value row. Rows accumulate until the next queue call clears the table.
    /// </summary>
    protected void AddFeatureRow(int astValue)
    {
        System.Data.DataRowCollection rows = FeatureData[Utility.FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Rows;
        object[] newRow = new object[1];
        newRow[0] = astValue;
        rows.Add(newRow);
    }
    #endregion
}
