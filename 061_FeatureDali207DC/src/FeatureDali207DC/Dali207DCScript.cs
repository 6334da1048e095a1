/*
 * Base for a device script that keeps the DALI 207 DC values in FeatureData as single-column byte
 * DataTables and leaves the actual device I/O to derived classes. The constructor registers six
 * tables. ReadValues empties the four fade-time and dimming-curve tables and then queues the
 * derived read. The two write entry points queue the derived write methods with the byte array
 * they receive. Every queued action is handed to the inherited QueueAction with a feature-set key,
 * a read or write status and the node.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

namespace FeatureDali207DC
{
    /// <summary>
    /// This script is responsible to fetch data from the device
    /// and write data to the device.
    /// </summary>
    public abstract class Dali207DCScript : FeatureScript
    {
        #region Properties

        #endregion

        #region Constructor
        /// <summary>
        /// Both init methods run at construction, so every table that ReadValues indexes exists
        /// before any read can be queued.
        /// </summary>
        public Dali207DCScript(ICommunicationManager commManager) : base(commManager)
        {
            InitValues();
            InitDali207DCChannalValues();
        }

        private void InitValues()
        {
            // Each table is named after its key and has one byte-typed column of the same name, so
            // the stored values are limited to 0–255.
            DataTable channel1FastFadeTime = new DataTable(FeatureSet.Dali207DC.Channel1FastFadeTime);
            channel1FastFadeTime.Columns.Add(FeatureSet.Dali207DC.Channel1FastFadeTime, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207DC.Channel1FastFadeTime, channel1FastFadeTime);

            DataTable channel2FastFadeTime = new DataTable(FeatureSet.Dali207DC.Channel2FastFadeTime);
            channel2FastFadeTime.Columns.Add(FeatureSet.Dali207DC.Channel2FastFadeTime, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207DC.Channel2FastFadeTime, channel2FastFadeTime);

            DataTable channel1DimmingCurve = new DataTable(FeatureSet.Dali207DC.Channel1DimmingCurve);
            channel1DimmingCurve.Columns.Add(FeatureSet.Dali207DC.Channel1DimmingCurve, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207DC.Channel1DimmingCurve, channel1DimmingCurve);

            DataTable channel2DimmingCurve = new DataTable(FeatureSet.Dali207DC.Channel2DimmingCurve);
            channel2DimmingCurve.Columns.Add(FeatureSet.Dali207DC.Channel2DimmingCurve, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207DC.Channel2DimmingCurve, channel2DimmingCurve);

        }

        private void InitDali207DCChannalValues()
        {
            // These two per-channel tables are registered here, but ReadValues does not clear
            // them.
            DataTable channel1Dali207DC = new DataTable(FeatureSet.Dali207DC.Channel1Dali207DC);
            channel1Dali207DC.Columns.Add(FeatureSet.Dali207DC.Channel1Dali207DC, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207DC.Channel1Dali207DC, channel1Dali207DC);

            DataTable channel2Dali207DC = new DataTable(FeatureSet.Dali207DC.Channel2Dali207DC);
            channel2Dali207DC.Columns.Add(FeatureSet.Dali207DC.Channel2Dali207DC, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207DC.Channel2Dali207DC, channel2Dali207DC);
        }
        #endregion

        #region Reading related methods

        /// <summary>
        /// Entry point to read the model from the script.
        /// </summary>
        /// <param name="node"></param> 
        public void ReadValues(NetworkNode node)
        {
            //Rrad Channel 1 Parameters
            FeatureData[FeatureSet.Dali207DC.Channel1FastFadeTime].Clear();
            // Clear removes only the rows and keeps the column definitions. The tables are emptied
            // before the read is queued so that results from an earlier read do not remain next to
            // the new ones.
            FeatureData[FeatureSet.Dali207DC.Channel1DimmingCurve].Clear();

            //Read Channel 2 Parameters
            FeatureData[FeatureSet.Dali207DC.Channel2FastFadeTime].Clear();
            FeatureData[FeatureSet.Dali207DC.Channel2DimmingCurve].Clear();
            // The read is deferred: QueueAction receives a lambda that calls the derived
            // ReadValuesData for this node, tagged with the Values key and the Read status.
            QueueAction(() => ReadValuesData(node), FeatureSet.Dali207DC.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// A derived script implements this to fetch the values from the device for the node.
        /// </summary>
        protected abstract void ReadValuesData(NetworkNode node);

        protected abstract void ReadChannelValuesData(NetworkNode node);
        #endregion

        #region Writing Methods
        /// <summary>
        /// Entry point to write the model from the script.
        /// </summary>
        /// <param name="node"></param> 
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // The lambda captures the array reference, so WriteValuesData sees the array as it is
            // when the action runs, not a copy taken at this call.
            QueueAction(() => WriteValuesData(values, node), FeatureSet.Dali207DC.Values, ReadWriteStatus.Write, node);
        }

        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        /// <summary>
        /// Entry point to write the model from the script.
        /// </summary>
        /// <param name="node"></param> 
        public void WriteChannelValues(byte[] values, NetworkNode node)
        {

            // Unlike WriteValues, this action is tagged with the Dali207DCChannelValues key and
            // dispatches to WriteSecondChannelValuesData.
            QueueAction(() => WriteSecondChannelValuesData(values, node), FeatureSet.Dali207DC.Dali207DCChannelValues, ReadWriteStatus.Write, node);

        }
        protected abstract void WriteSecondChannelValuesData(byte[] values, NetworkNode node);
        #endregion
    }
}
