/*
 * Keeps one single-column DataTable per luminaire maintenance value in FeatureData and queues node
 * reads and writes as deferred actions under one shared feature key. The constructor registers the
 * tables. ScheduleReads empties them and queues the subclass's ReadNode, while ScheduleWrites
 * queues WriteNode with a raw byte array. Subclasses also supply ProcessReadData.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using static Utility.FeatureSet;

internal abstract class LuminaireDataScript : FeatureScript
{
    protected LuminaireDataScript(ICommunicationManager commManager)
        :base(commManager)
    {
        // Each table and its only column are named by the parameter key, and the table is stored
        // in FeatureData under that same key.
        var dt = new DataTable(DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);
        dt.Columns.Add(DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, typeof(byte));

        var dt2 = new DataTable(DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature);
        dt2.Columns.Add(DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, typeof(byte));

        var dt3 = new DataTable(DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);
        dt3.Columns.Add(DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, typeof(ushort));
        
        FeatureData.Add(DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, dt);
        FeatureData.Add(DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, dt2);
        FeatureData.Add(DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, dt3);
    }

    internal void ScheduleReads(NetworkNode node)
    {
        // Tables are emptied when the read is scheduled, not when it runs, so rows from the
        // previous read are gone even before the queued action executes.
        FeatureData[DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire].Clear();
        FeatureData[DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature].Clear();
        FeatureData[DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts].Clear();

        Action getAction = () => ReadNode(node);
        QueueAction(getAction, DiiADiagnosticsLuminaireMaintenance.Values, ReadWriteStatus.Reading, node);
    }

    internal void ScheduleWrites(byte[] values, NetworkNode node)
    {
        // The lambda captures the array reference, so any change made to it before the queued
        // action runs is what gets written.
        Action setAction = () => WriteNode(values, node);
        QueueAction(setAction, DiiADiagnosticsLuminaireMaintenance.Values, ReadWriteStatus.Writing, node);
    }

    protected abstract void ReadNode(NetworkNode node);
    protected abstract void WriteNode(byte[] values, NetworkNode node);
    protected abstract void ProcessReadData(CommunicationMessage message);
}
