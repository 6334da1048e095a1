/*
 * Keeps two single-column DataTables in the inherited FeatureData, one for the minimum dim level
 * (int) and one for the enabled flag (bool), and leaves device access to subclasses.
 * BuildFeatureTable empties the level table and queues the subclass's UpdateDeviceReadAction at
 * PRIORITY status, which can refill the tables through AddMinDimLevelRow and AddEnabledRow.
 */
using System;
using System.Data;
using CommLayerInterface;
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

namespace FeatureMinDimLevel1To10V
{
    abstract class MinDimLevelFeature : FeatureScript       
    {
        
        internal abstract void ApplyMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node);
        protected abstract void UpdateDeviceReadAction(NetworkLayout.NetworkNode node);        
	    protected abstract void OnMinDimLevelAction(int minDimLevel, NetworkLayout.NetworkNode node);   

        protected MinDimLevelFeature(CommLayer.ICommunicationManager commManager)
            : base(commManager)
        {
            // Each table and its only column use the same name that keys the table in FeatureData.
            DataTable tblMinDimLevelFrequency = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
            tblMinDimLevelFrequency.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, typeof(int));
            
            base.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, tblMinDimLevelFrequency);

            DataTable tblMinDimLevelOneToTenVoltEnabled = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
            tblMinDimLevelOneToTenVoltEnabled.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));

            base.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, tblMinDimLevelOneToTenVoltEnabled);
        } 
        
        internal void BuildFeatureTable(NetworkLayout.NetworkNode node)
        {
            // Only the level table is cleared, so rows already added to the Enabled table remain
            // across rebuilds.
            base.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

            // The lambda captures node, so the queued read runs later against that same node.
            QueueAction(new Action(() => { UpdateDeviceReadAction(node); }), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel,
                       ReadWriteStatus.PRIORITY, node);
        }


        protected void AddEnabledRow(bool enabled)
        {
            base.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Rows.Add(new object[] { enabled });
        }

        protected void AddMinDimLevelRow(int minDimLevel)
        {            
            base.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Rows.Add(new object[] { minDimLevel });
        }

    }
}
