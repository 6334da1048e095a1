using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureGenerics.Scripts;
using NetworkLayout;

using CommLayer;
using CommLayerInterface;

namespace FeatureClo
{
    /// <summary>
    /// Base for drivers that keep a compensation on/off flag and a schedule of time and dim-level
    /// points. Derived classes supply the memory-bank layout, and results land in FeatureData
    /// tables keyed by the Clo names.
    /// </summary>
    public abstract class CloScript : FeatureScript
    {
        protected CloScript(ICommunicationManager commManager) : base(commManager)
        {
            DataTable valuesTable;

            // The table and its only column share the Enabled name, so one key serves both the
            // table lookup and the column.
            var enabledTable = new DataTable(Utility.FeatureSet.Clo.Enabled);
            
            enabledTable.Columns.Add(Utility.FeatureSet.Clo.Enabled, typeof(Boolean));
            FeatureData.Add(Utility.FeatureSet.Clo.Enabled, enabledTable);
            
            valuesTable = new DataTable(Utility.FeatureSet.Clo.Values);

            // Column order matters because StoreValuesData adds rows by position, Time first and
            // DimLevel second.
            valuesTable.Columns.Add(Utility.FeatureSet.Clo.Values_Time, typeof(int));
            valuesTable.Columns.Add(Utility.FeatureSet.Clo.Values_DimLevel, typeof(int));

            FeatureData.Add(Utility.FeatureSet.Clo.Values, valuesTable);
        }

        /// <summary>
        /// This is the largest scene count WriteValues accepts, and also the exact count
        /// ExtendSceneList pads the list up to.
        /// </summary>
        private const int MAX_NUMBER_OF_SCENES = 16;

        /// <summary>
        /// Cached rows are dropped before queuing so callers never see the previous result while
        /// the read is pending.
        /// </summary>
        public void ReadEnabled(NetworkNode node)
        {
            // Clear cached data
            FeatureData[Utility.FeatureSet.Clo.Enabled].Clear();

            // Queue action
            QueueAction(() => ReadEnabledData(node), Utility.FeatureSet.Clo.Enabled, ReadWriteStatus.Read, node);
        }

        public void WriteEnabled(bool enabled, NetworkNode node)
        {
            // Clear cached data
            FeatureData[Utility.FeatureSet.Clo.Enabled].Rows.Clear();

            // Queue action
            QueueAction(() => WriteEnabledData(enabled, node), Utility.FeatureSet.Clo.Enabled, ReadWriteStatus.Write, node);
        }

        public void ReadValues(NetworkNode node)
        {
            // Clear cached data
            FeatureData[Utility.FeatureSet.Clo.Values].Clear();

            // Queue action
            QueueAction(() => ReadValuesData(node), Utility.FeatureSet.Clo.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Write CLO schedule started time to device
        /// </summary>
        /// <param name="scenes">List of Scenes ordered by Time, (duplicates will be removed)</param>
        /// <param name="node">Node to perform the operation on</param>
        public void WriteValues(List<CloScene> scenes, NetworkNode node)
        {
            // Checks run in the order null, empty, too many. The empty check also protects
            // ExtendSceneList, whose Last() would throw on an empty list.
            if (scenes == null)
            {
                throw new ArgumentNullException("scenes");
            }

            if(!scenes.Any())
            {
                // It is required that enough scenes are added
                throw new ArgumentException(Strings.CloNotEnoughScenes);
            }

            // The count is taken before duplicates are removed, so more than 16 inputs are
            // rejected even if only a few are distinct.
            if (scenes.Count > MAX_NUMBER_OF_SCENES)
            {
                // It is required that not too many scenes are added
                throw new ArgumentException(String.Format(Strings.CloTooManyScenes, MAX_NUMBER_OF_SCENES));
            }

            var newScenesList = CloUtility.RemoveDuplicateScenes(scenes);

            // Padding is applied after duplicate removal, so the list handed to WriteValuesData
            // always has exactly 16 entries. For example, 3 distinct scenes become those 3 plus 13
            // copies of the last one.
            ExtendSceneList(newScenesList);

            // Clear cached data
            FeatureData[Utility.FeatureSet.Clo.Values].Clear();

            // Queue action
            QueueAction(() => WriteValuesData(newScenesList, node), Utility.FeatureSet.Clo.Values, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Read CLO values from device memory and store them in the featuredata structures
        /// </summary>
        /// <param name="node">Node to perform the operation on</param>
        protected abstract void ReadValuesData(NetworkNode node);

        /// <summary>
        /// Read if CLO is enabled from device memory and store them in the featuredata structures
        /// </summary>
        /// <param name="node">Node to perform the operation on</param>
        protected abstract void ReadEnabledData(NetworkNode node);

        /// <summary>
        /// Write CLO started time to device memory and update featuredata structure
        /// </summary>
        /// <param name="scenes">Scenes to write to memory, already sorted with duplicates removed</param>
        /// <param name="node">Node to perform the operation on</param>
        protected abstract void WriteValuesData(List<CloScene> scenes, NetworkNode node);

        /// <summary>
        /// Write if CLO is enabled to device memory and update featuredata structure
        /// </summary>
        /// <param name="enabled">Is CLO enabled?</param>
        /// <param name="node">Node to perform the operation on</param>
        protected abstract void WriteEnabledData(bool enabled, NetworkNode node);

        /// <summary>
        /// Store new clo enabled data in a featuredata object
        /// </summary>
        /// <param name="enabled"></param>
        protected void StoreEnabledData(bool enabled)
        {
            // One row is added per call. Read/WriteEnabled clear the table before the queued
            // action runs, so a completed request normally leaves a single row.
            FeatureData[Utility.FeatureSet.Clo.Enabled].Rows.Add(enabled);
        }

        /// <summary>
        /// Store new clo values in a featuredata object
        /// </summary>
        /// <param name="scenes">Scenes to store, duplicates are removed</param>
        protected void StoreValuesData(List<CloScene> scenes)
        {
            // Duplicates are dropped here too, so the repeated padding scenes read back from the
            // device do not show up as extra rows.
            foreach (var scene in CloUtility.RemoveDuplicateScenes(scenes))
            {
                FeatureData[Utility.FeatureSet.Clo.Values].Rows.Add(scene.Time, scene.DimLevel);
            }
        }

        /// <summary>
        /// Add extra dummy scenes at the end of the scenes list, to meet the required minimum amount
        /// </summary>
        /// <param name="scenes"></param>
        private void ExtendSceneList(List<CloScene> scenes)
        {
            // Repeating the last scene keeps the schedule at its final time and dim level. The
            // list must not be empty.
            var lastStartTime = scenes.Last();

            while (scenes.Count < MAX_NUMBER_OF_SCENES)
            {
                scenes.Add(new CloScene(lastStartTime.Time, lastStartTime.DimLevel));
            }
        }

        /// <summary>
        /// Device specific handling of read enabled request
        /// </summary>
        /// <param name="message">Message that arrived from the devices</param>
        protected abstract void HandleEnabledData(CommunicationMessage message);

        /// <summary>
        /// Device specific handling of read values request
        /// </summary>
        /// <param name="message">Message that arrived from the devices</param>
        protected abstract void HandleValuesData(CommunicationMessage message);
    }
}
