using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureCctMultiChannel
{
    /// <summary>
    ///     Feature to communicate with the Cct Multi-Channel feature of a device.
    ///     Controls:
    ///     * DefaultValues
    ///     * CurveRecords
    ///     * NumberOfCctCurves
    ///     It can be extended to support devices with different Cct Multi-Channel Feature configurations.
    /// </summary>
    public abstract class CctMultiChannelScript : FeatureScript
    {
        /// <summary>
        ///     Read the data from the memory bank containing the Cct Multi-Channel data
        /// </summary>
        /// <param name="node">The node we want to communicate with</param>
        protected abstract void ReadValuesData(NetworkNode node);

        /// <summary>
        ///     Write the data to the memory bank containing the Cct Multi-Channel data
        /// </summary>
        /// <param name="values">the values to write in the controller's memory bank</param>
        /// <param name="node">The node we want to communicate with</param>
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        /// <summary>
        ///     Manage the messages that are received after communicating with the memory bank that contains the Cct Multi-Channel
        ///     data
        /// </summary>
        /// <param name="message">Message received from node</param>
        protected abstract void HandleValuesData(CommunicationMessage message);

        /// <summary>
        ///     Create an instance of the Cct Multi Channel feature script
        /// </summary>
        /// <param name="commManager">Reference to the Communication manager</param>
        protected CctMultiChannelScript(ICommunicationManager commManager) : base(commManager)
        {
            // Column order matters: HandleValuesData adds rows positionally as min, max, current
            // CCT, warm efficacy, cold efficacy. The CCT columns are int because each is built
            // from two bytes.
            var defaultValuesDataTable = new DataTable(FeatureSet.CctMultiChannel.DefaultValues);
            defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.MinCctValue, typeof(int));
            defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.MaxCctValue, typeof(int));
            defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.CctValue, typeof(int));
            defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.WarmEfficacy, typeof(byte));
            defaultValuesDataTable.Columns.Add(FeatureSet.CctMultiChannel.ColdEfficacy, typeof(byte));
            FeatureData.Add(FeatureSet.CctMultiChannel.DefaultValues, defaultValuesDataTable);

            // A single-row, single-column table that holds the curve count byte read from the
            // controller.
            var numberOfCctCurvesDataTable = new DataTable(FeatureSet.CctMultiChannel.NumberOfCctCurves);
            numberOfCctCurvesDataTable.Columns.Add(FeatureSet.CctMultiChannel.NumberOfCctCurves, typeof(int));
            FeatureData.Add(FeatureSet.CctMultiChannel.NumberOfCctCurves, numberOfCctCurvesDataTable);

            // One row per curve slot, always NumberMaxCurves rows after a read, whatever the
            // stored count. Rows.Add relies on this column order.
            var curveRecordsDataTable = new DataTable(FeatureSet.CctMultiChannel.CurveRecords);
            curveRecordsDataTable.Columns.Add(FeatureSet.CctMultiChannel.CurveValue, typeof(int));
            curveRecordsDataTable.Columns.Add(FeatureSet.CctMultiChannel.WarmPercentage, typeof(byte));
            curveRecordsDataTable.Columns.Add(FeatureSet.CctMultiChannel.ColdPercentage, typeof(byte));
            FeatureData.Add(FeatureSet.CctMultiChannel.CurveRecords, curveRecordsDataTable);
        }

        /// <summary>
        ///     Read the data from the memory bank containing the Cct Multi-Channel values
        /// </summary>
        /// <param name="node">The node we want to communicate with</param>
        public void ReadValues(NetworkNode node)
        {
            // Clear the data tables before reading the tables
            FeatureData[FeatureSet.CctMultiChannel.NumberOfCctCurves].Clear();
            // HandleValuesData only appends rows, so without these clears a second read would
            // stack new rows after stale ones.
            FeatureData[FeatureSet.CctMultiChannel.DefaultValues].Clear();
            FeatureData[FeatureSet.CctMultiChannel.CurveRecords].Clear();

            // Read the data of the memory bank which contains the data
            QueueAction(() => ReadValuesData(node), FeatureSet.CctMultiChannel.Values,
                        ReadWriteStatus.READING,
                        node);
        }

        /// <summary>
        ///     Write the data to the memory bank containing the Cct Multi-Channel values
        /// </summary>
        /// <param name="values">the values to write in the controller's memory bank</param>
        /// <param name="node">The node we want to communicate with</param>
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // Clear the data tables before writing the values
            FeatureData[FeatureSet.CctMultiChannel.NumberOfCctCurves].Clear();
            // The tables are emptied and not refilled by the write, so callers need a fresh
            // ReadValues to see the stored state again.
            FeatureData[FeatureSet.CctMultiChannel.DefaultValues].Clear();
            FeatureData[FeatureSet.CctMultiChannel.CurveRecords].Clear();

            // Write the values to the memory bank
            QueueAction(() => WriteValuesData(values, node), FeatureSet.CctMultiChannel.Values,
                        ReadWriteStatus.WRITING,
                        node);
        }
    }
}
