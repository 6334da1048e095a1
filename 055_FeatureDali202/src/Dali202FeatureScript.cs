/*
 * Sets up seven single-column byte tables in FeatureData, one per emergency setting, and leaves
 * the gear commands to subclasses through three abstract hooks. ResetNodeFeatures empties every
 * table and then queues two read actions for the node under the Dali202 values feature.
 * SetNodeValues queues one write action under the same feature that passes both byte arrays to
 * ApplyValues. Each table is created once in the constructor and only cleared afterwards, so later
 * reads refill the same objects.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// This class takes care of preparing emergency feature data.
/// <code><see cref="ResetNodeFeatures"/></code> clears the data tables and queues the commands that read the data from gear,
/// <code><see cref="SetNodeValues"/></code> queues the handling of received values.
/// </summary>
internal abstract class Dali202FeatureScript : FeatureScript
{
    /// <summary>
    /// Each table and its only column share the feature key as their name, so one key finds the
    /// FeatureData entry, the table and the column.
    /// </summary>
    protected Dali202FeatureScript(ICommunicationManager commManager) : base(commManager)
    {
        DataTable emergencyLevelData = new DataTable(FeatureSet.Dali202.EmergencyLevel);
        emergencyLevelData.Columns.Add(FeatureSet.Dali202.EmergencyLevel, typeof(byte));
        FeatureData.Add(FeatureSet.Dali202.EmergencyLevel, emergencyLevelData);

        DataTable prolongTimeData = new DataTable(FeatureSet.Dali202.ProlongTime);
        prolongTimeData.Columns.Add(FeatureSet.Dali202.ProlongTime, typeof(byte));
        FeatureData.Add(FeatureSet.Dali202.ProlongTime, prolongTimeData);

        // This table is stored under FunctionTestInterval, so look it up by that key, not by the
        // variable's name.
        DataTable lampFailureTestIntervalData = new DataTable(FeatureSet.Dali202.FunctionTestInterval);
        lampFailureTestIntervalData.Columns.Add(FeatureSet.Dali202.FunctionTestInterval, typeof(byte));
        FeatureData.Add(FeatureSet.Dali202.FunctionTestInterval, lampFailureTestIntervalData);

        DataTable durationTestData = new DataTable(FeatureSet.Dali202.DurationTestInterval);
        durationTestData.Columns.Add(FeatureSet.Dali202.DurationTestInterval, typeof(byte));
        FeatureData.Add(FeatureSet.Dali202.DurationTestInterval, durationTestData);

        DataTable testExecutionTime = new DataTable(FeatureSet.Dali202.TestExecutionTimeout);
        testExecutionTime.Columns.Add(FeatureSet.Dali202.TestExecutionTimeout, typeof(byte));
        FeatureData.Add(FeatureSet.Dali202.TestExecutionTimeout, testExecutionTime);

        DataTable lampEmergencyTimeData = new DataTable(FeatureSet.Dali202.LampEmergencyTime);
        lampEmergencyTimeData.Columns.Add(FeatureSet.Dali202.LampEmergencyTime, typeof(byte));
        FeatureData.Add(FeatureSet.Dali202.LampEmergencyTime, lampEmergencyTimeData);

        DataTable lampTotalOperationTimeData = new DataTable(FeatureSet.Dali202.LampTotalOperationTime);
        lampTotalOperationTimeData.Columns.Add(FeatureSet.Dali202.LampTotalOperationTime, typeof(byte));
        FeatureData.Add(FeatureSet.Dali202.LampTotalOperationTime, lampTotalOperationTimeData);
    }

    /// <summary>
    /// Clear removes rows but keeps the column built in the constructor, and every key indexed here
    /// must already have been added there; all seven tables are cleared, in a different order from
    /// their creation.
    /// </summary>
    internal void ResetNodeFeatures(NetworkNode node)
    {
        FeatureData[FeatureSet.Dali202.ProlongTime].Clear();
        FeatureData[FeatureSet.Dali202.FunctionTestInterval].Clear();            
        FeatureData[FeatureSet.Dali202.DurationTestInterval].Clear();
        FeatureData[FeatureSet.Dali202.TestExecutionTimeout].Clear();
        FeatureData[FeatureSet.Dali202.LampEmergencyTime].Clear();
        FeatureData[FeatureSet.Dali202.LampTotalOperationTime].Clear();
        FeatureData[FeatureSet.Dali202.EmergencyLevel].Clear();
        

        // Add an action for each command that contributes to dali 202 data completion 
        // This approach is necessary to get clear status for every address of all active features in the node
        QueueActions(new List<Action>()
        {
           ()=>LoadProlongTime(node),               
           ()=>ApplySecondStep(node)
        }, FeatureSet.Dali202.Values, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The lambda captures the array references, so ApplyValues sees the array contents as they are
    /// when the queued action runs, not when it is queued.
    /// </summary>
    internal void SetNodeValues(byte[] firstValues, byte[] secondValues, NetworkNode node)
    {
        QueueAction(()=>ApplyValues(firstValues, secondValues, node), FeatureSet.Dali202.Values, ReadWriteStatus.Write, node); 
        
    }

    /// <summary>
    /// LoadProlongTime and ApplySecondStep are the two read steps ResetNodeFeatures queues.
    /// </summary>
    protected abstract void LoadProlongTime(NetworkNode node);
    protected abstract void ApplySecondStep(NetworkNode node);
    /// <summary>
    /// ApplyValues is the single write step queued by SetNodeValues.
    /// </summary>
    protected abstract void ApplyValues(byte[] firstData, byte[] secondData, NetworkNode node);
}
