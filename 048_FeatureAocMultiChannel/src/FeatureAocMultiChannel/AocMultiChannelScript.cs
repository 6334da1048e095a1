/*
 * Base for scripts that read and write a device's multichannel current setting through a
 * communication manager. The constructor registers three one-column DataTables in FeatureData
 * under the keys Enabled, NumberOfActiveChannels and Channels. Each public read or write empties
 * the tables it affects and then queues a lambda that calls an abstract method of a derived class.
 * Writes go through RunWriteSteps, so the write method runs once for each WriteState value.
 */
using System.Data;
using CommLayer;
using FeatureGenerics.Scripts;
using Utility;

namespace FeatureAocMultiChannel
{
    public abstract class AocMultiChannelScript : FeatureScript
    {
        protected AocMultiChannelScript(ICommunicationManager commManager) : base(commManager)
        {
            // Each table has one typed column: an int count, an int Current in Channels, and a
            // bool in Enabled.
            var dataTableNumberOfActiveChannels =
                new DataTable(FeatureSet.AocMultiChannel.NumberOfActiveChannels);
            dataTableNumberOfActiveChannels.Columns.Add(FeatureSet.AocMultiChannel.NumberOfActiveChannels, typeof(int));

            DataTable dataTableChannels = new DataTable(FeatureSet.AocMultiChannel.Channels);
            dataTableChannels.Columns.Add(FeatureSet.AocMultiChannel.Current, typeof(int));

            DataTable dataTableEnabled = new DataTable(FeatureSet.AocMultiChannel.Enabled);
            dataTableEnabled.Columns.Add(FeatureSet.AocMultiChannel.Enabled, typeof(bool));

            FeatureData.Add(FeatureSet.AocMultiChannel.Enabled, dataTableEnabled);
            FeatureData.Add(FeatureSet.AocMultiChannel.NumberOfActiveChannels,
                            dataTableNumberOfActiveChannels);
            FeatureData.Add(FeatureSet.AocMultiChannel.Channels, dataTableChannels);
        }

        /// <summary>
        /// Derived classes supply the device-specific requests for each read and write, and the
        /// processing of replies passed in as CommunicationMessage.
        /// </summary>
        protected abstract void ReadEnabledData(NetworkLayout.NetworkNode node);
        protected abstract void WriteEnabledData(bool enabled, NetworkLayout.NetworkNode node);
        protected abstract void ReadValuesData(NetworkLayout.NetworkNode node);
        protected abstract void WriteValuesData(byte[] values, NetworkLayout.NetworkNode node);
        protected abstract void HandleEnabledData(CommLayerInterface.CommunicationMessage message);
        protected abstract void HandleValuesData(CommLayerInterface.CommunicationMessage message);

        /// <summary>
        /// Step of a write: 0 unlocks the bank, 1 writes, 2 locks it again, 3 is idle.
        /// </summary>
        protected int WriteState { get; private set; }

        /// <summary>
        /// Runs a write through all its steps, in order, within one queued action.
        /// </summary>
        private void RunWriteSteps(System.Action step)
        {
            // WriteState is set before each call, so the step sees 0, 1, 2 and 3 in turn and is
            // called four times, letting a derived write method branch on it.
            for (WriteState = 0; WriteState <= 3; WriteState++)
            {
                step();
            }
        }

        public void ReadEnabled(NetworkLayout.NetworkNode node)
        {
            FeatureData[FeatureSet.AocMultiChannel.Enabled].Clear();
            // The queued work is tagged with the Enabled key, a Reading status and the given node.
            QueueAction(()=>ReadEnabledData(node), FeatureSet.AocMultiChannel.Enabled,
                             CommLayerInterface.ReadWriteStatus.Reading, node);
        }

        public void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
        {
            FeatureData[FeatureSet.AocMultiChannel.Enabled].Clear();
            // The lambda captures enabled and node, so the queued write uses the arguments of this
            // call when it runs.
            QueueAction(()=> RunWriteSteps(() => WriteEnabledData(enabled, node)), FeatureSet.AocMultiChannel.Enabled,
                             CommLayerInterface.ReadWriteStatus.Writing, node);
        }

        public void ReadValues(NetworkLayout.NetworkNode node)
        {
            FeatureData[FeatureSet.AocMultiChannel.NumberOfActiveChannels].Clear();
            FeatureData[FeatureSet.AocMultiChannel.Channels].Clear();
            // A values read clears both the count and the channel tables but is queued under the
            // single Values key.
            QueueAction(()=> ReadValuesData(node), FeatureSet.AocMultiChannel.Values,
                             CommLayerInterface.ReadWriteStatus.Reading, node);
        }

        public void WriteValues(byte[] values, NetworkLayout.NetworkNode node)
        {
            FeatureData[FeatureSet.AocMultiChannel.NumberOfActiveChannels].Clear();
            FeatureData[FeatureSet.AocMultiChannel.Channels].Clear();
            QueueAction(()=> RunWriteSteps(() => WriteValuesData(values, node)), FeatureSet.AocMultiChannel.Values,
                             CommLayerInterface.ReadWriteStatus.Writing, node);
        }
    }
}
