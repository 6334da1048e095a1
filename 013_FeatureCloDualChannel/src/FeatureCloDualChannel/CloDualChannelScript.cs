/*
 * Base for the dual-channel scene feature: the constructor registers three tables in FeatureData,
 * an enabled flag plus time and dim-level rows for each channel, and the Request methods queue
 * deferred read or write actions on a node whose bodies derived classes supply. Read requests
 * empty the matching tables before queuing, so the derived read and handle methods fill them from
 * scratch. Value writes first clean each channel's scene list and pad it to a fixed number of
 * scenes before the derived writer runs.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureCloDualChannel
{
    public abstract class CloDualChannelScript : FeatureScript
    {
        /// <summary>
        /// Number of scenes each channel list is padded to before it is written.
        /// </summary>
        protected const int NUMBER_OF_SCENES = 16;

        protected CloDualChannelScript(ICommunicationManager commManager) : base(commManager)
        {
            DataTable enabledValueDataTable = new DataTable(Utility.FeatureSet.CloDualChannel.Enabled);
            enabledValueDataTable.Columns.Add(Utility.FeatureSet.CloDualChannel.Enabled, typeof(bool));
            FeatureData.Add(Utility.FeatureSet.CloDualChannel.Enabled, enabledValueDataTable);

            DataTable channelOneTable = new DataTable();
            channelOneTable.Columns.Add("Time", typeof(byte));
            channelOneTable.Columns.Add("DimLevel", typeof(byte));
            FeatureData.Add(Utility.FeatureSet.CloDualChannel.ChannelOneSettings, channelOneTable);

            DataTable channelTwoTable = new DataTable();
            channelTwoTable.Columns.Add("Time", typeof(byte));
            channelTwoTable.Columns.Add("DimLevel", typeof(byte));
            FeatureData.Add(Utility.FeatureSet.CloDualChannel.ChannelTwoSettings, channelTwoTable);
        }

        internal void RequestEnabledRead(NetworkNode node)
        {
            // Clearing first means rows left from an earlier read can't mix with the new result.
            FeatureData[Utility.FeatureSet.CloDualChannel.Enabled].Clear();
            QueueAction(() => ReadEnabledData(node), Utility.FeatureSet.Clo.Enabled, ReadWriteStatus.Required, node);
        }

        internal void RequestEnabledWrite(bool enabled, NetworkNode node)
        {
            QueueAction(() => WriteEnabledData(enabled, node), Utility.FeatureSet.CloDualChannel.Enabled, ReadWriteStatus.Write, node);
        }

        internal void RequestValuesRead(NetworkNode node, int numberOfChannels)
        {
            FeatureData[Utility.FeatureSet.CloDualChannel.ChannelOneSettings].Clear();
            FeatureData[Utility.FeatureSet.CloDualChannel.ChannelTwoSettings].Clear();
            QueueAction(() => ReadValuesData(node, numberOfChannels), Utility.FeatureSet.CloDualChannel.Values, ReadWriteStatus.Required, node);
        }

        internal void RequestValuesWrite(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node)
        {
            // Each channel is cleaned and padded into a new list, and the queued lambda captures
            // newChannels, so it writes these processed lists rather than the caller's.
            List<List<CloScene>> newChannels = new List<List<CloScene>>();
            List<CloScene> wholeDayLights;

            foreach (List<CloScene> channel in channels)
            {
                wholeDayLights = CloUtility.RemoveDuplicateScenes(channel);
                FillWholeDayLights(wholeDayLights);
                newChannels.Add(wholeDayLights);
            }

            QueueAction(() => WriteValuesData(2, newChannels, numberOfChannels, node), Utility.FeatureSet.CloDualChannel.Values, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Pads the list in place to NUMBER_OF_SCENES by repeating the last scene's time and dim
        /// level, so 3 scenes gain 13 copies of the third; a list already at or above 16 is left as
        /// is, and an empty list makes Last throw.
        /// </summary>
        private void FillWholeDayLights(List<CloScene> scenes)
        {
            CloScene lastScene = scenes.Last();

            while (scenes.Count < NUMBER_OF_SCENES)
            {
                scenes.Add(new CloScene(lastScene.Time, lastScene.DimLevel));
            }
        }

        #region abstract methods

        protected abstract void ReadEnabledData(NetworkNode node);
        protected abstract void ReadValuesData(NetworkNode node, int numberOfChannels);
        protected abstract void WriteEnabledData(bool enabled, NetworkNode node);
        protected abstract void WriteValuesData(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node);

        protected abstract void HandleEnabledData(CommunicationMessage message);
        protected abstract void HandleValuesData(CommunicationMessage message);

        #endregion abstract methods
    }
}
