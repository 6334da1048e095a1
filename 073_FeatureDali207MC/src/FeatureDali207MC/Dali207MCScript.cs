/*
 * Sets up the DALI 207 feature's data store and hands device reads and writes to subclasses. The
 * constructor registers twelve one-column byte tables in FeatureData, each keyed by a
 * FeatureSet.Dali207MC name: a fast-fade-time table and a dimming-curve table for each of channels
 * 1 to 4, plus four channel settings tables. The public methods do no device I/O themselves. Each
 * one queues an action with the base class under the Values key, and the action calls an abstract
 * method that a subclass implements.
 */
namespace FeatureDali207MC
{
    using CommLayer;
    using CommLayerInterface;
    using DeviceLayerInterface;
    using NetworkLayout;
    using System;
    using System.Data;
    using Utility;

    /// <summary>
    /// Script for the DALI Driver
    /// </summary>
    public abstract class Dali207MCScript : FeatureGenerics.Scripts.FeatureScript
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of Dali207MCScript class.
        /// </summary>
        /// <param name="commManager">The communication manager to use for this feature.</param>
        public Dali207MCScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // Each table is named after its FeatureData key, and its only column carries that same
            // name, so the key, table name and column name are one string; the fast-fade and
            // dimming-curve pairs repeat this for channels 1 to 4.
            DataTable dimmingCurve1LevelsStr = new DataTable(FeatureSet.Dali207MC.Channel1FastFadeTimeMC);
            dimmingCurve1LevelsStr.Columns.Add(FeatureSet.Dali207MC.Channel1FastFadeTimeMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel1FastFadeTimeMC, dimmingCurve1LevelsStr);

            DataTable channel1DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel1DimmingCurveMC);
            channel1DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel1DimmingCurveMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel1DimmingCurveMC, channel1DimmingCurve);

            DataTable dimmingCurve2LevelsStr = new DataTable(FeatureSet.Dali207MC.Channel2FastFadeTimeMC);
            dimmingCurve2LevelsStr.Columns.Add(FeatureSet.Dali207MC.Channel2FastFadeTimeMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel2FastFadeTimeMC, dimmingCurve2LevelsStr);

            DataTable channel2DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel2DimmingCurveMC);
            channel2DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel2DimmingCurveMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel2DimmingCurveMC, channel2DimmingCurve);

            DataTable dimmingCurve3LevelsStr = new DataTable(FeatureSet.Dali207MC.Channel3FastFadeTimeMC);
            dimmingCurve3LevelsStr.Columns.Add(FeatureSet.Dali207MC.Channel3FastFadeTimeMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel3FastFadeTimeMC, dimmingCurve3LevelsStr);

            DataTable channel3DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel3DimmingCurveMC);
            channel3DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel3DimmingCurveMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel3DimmingCurveMC, channel3DimmingCurve);

            DataTable dimmingCurve4LevelsStr = new DataTable(FeatureSet.Dali207MC.Channel4FastFadeTimeMC);
            dimmingCurve4LevelsStr.Columns.Add(FeatureSet.Dali207MC.Channel4FastFadeTimeMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel4FastFadeTimeMC, dimmingCurve4LevelsStr);

            DataTable channel4DimmingCurve = new DataTable(FeatureSet.Dali207MC.Channel4DimmingCurveMC);
            channel4DimmingCurve.Columns.Add(FeatureSet.Dali207MC.Channel4DimmingCurveMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.Channel4DimmingCurveMC, channel4DimmingCurve);

            // The four settings tables follow the same one-byte-column pattern, but ReadValues
            // does not clear them.
            DataTable ChannelOneSettingsMC = new DataTable(FeatureSet.Dali207MC.ChannelOneSettingsMC);
            ChannelOneSettingsMC.Columns.Add(FeatureSet.Dali207MC.ChannelOneSettingsMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.ChannelOneSettingsMC, ChannelOneSettingsMC);

            DataTable ChannelTwoSettingsMC = new DataTable(FeatureSet.Dali207MC.ChannelTwoSettingsMC);
            ChannelTwoSettingsMC.Columns.Add(FeatureSet.Dali207MC.ChannelTwoSettingsMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.ChannelTwoSettingsMC, ChannelTwoSettingsMC);

            DataTable ChannelThreeSettingsMC = new DataTable(FeatureSet.Dali207MC.ChannelThreeSettingsMC);
            ChannelThreeSettingsMC.Columns.Add(FeatureSet.Dali207MC.ChannelThreeSettingsMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.ChannelThreeSettingsMC, ChannelThreeSettingsMC);

            DataTable ChannelFourSettingsMC = new DataTable(FeatureSet.Dali207MC.ChannelFourSettingsMC);
            ChannelFourSettingsMC.Columns.Add(FeatureSet.Dali207MC.ChannelFourSettingsMC, typeof(byte));

            this.FeatureData.Add(FeatureSet.Dali207MC.ChannelFourSettingsMC, ChannelFourSettingsMC);
        }
        #endregion

        #region Public API

        /// <summary>
        /// Clears the four fast-fade and four dimming-curve tables at once on the calling thread,
        /// then queues the read; until the queued action refills them, anyone looking at those
        /// eight tables sees no rows.
        /// </summary>
        public void ReadValues(NetworkNode node)
        {
            this.FeatureData[FeatureSet.Dali207MC.Channel1FastFadeTimeMC].Clear();
            this.FeatureData[FeatureSet.Dali207MC.Channel1DimmingCurveMC].Clear();
            this.FeatureData[FeatureSet.Dali207MC.Channel2FastFadeTimeMC].Clear();
            this.FeatureData[FeatureSet.Dali207MC.Channel2DimmingCurveMC].Clear();
            this.FeatureData[FeatureSet.Dali207MC.Channel3FastFadeTimeMC].Clear();
            this.FeatureData[FeatureSet.Dali207MC.Channel3DimmingCurveMC].Clear();
            this.FeatureData[FeatureSet.Dali207MC.Channel4FastFadeTimeMC].Clear();
            this.FeatureData[FeatureSet.Dali207MC.Channel4DimmingCurveMC].Clear();
            // The read is not run here: ReadValuesData(node) runs later, when the base class
            // executes the queued action, and is reported under the Values key with Reading
            // status.
            base.QueueAction(() => this.ReadValuesData(node), FeatureSet.Dali207MC.Values, ReadWriteStatus.Reading, node);
        }

        /// <summary>
        /// Writes the values of the first channel to the device.
        /// </summary>
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // The lambda holds a reference to the caller's array rather than a copy, so changes
            // the caller makes to its contents before the action runs are what WriteValuesData
            // receives.
            base.QueueAction(() => this.WriteValuesData(values, node), FeatureSet.Dali207MC.Values, ReadWriteStatus.Updating, node);
        }

        /// <summary>
        /// Despite its generic name, this routes to WriteSecondChannelValuesData, so it writes
        /// channel 2; like every write here, it is queued with Updating status under the same
        /// Values key.
        /// </summary>
        public void WriteChannelValues(byte[] values, NetworkNode node)
        {
            base.QueueAction(() => this.WriteSecondChannelValuesData(values, node), FeatureSet.Dali207MC.Values, ReadWriteStatus.Updating, node);
        }

        /// <summary>
        /// Queues WriteThirdChannelValuesData with the caller's array, which is captured by
        /// reference as in WriteValues.
        /// </summary>
        public void Write3rdChannelValues(byte[] values, NetworkNode node)
        {
            base.QueueAction(() => this.WriteThirdChannelValuesData(values, node), FeatureSet.Dali207MC.Values, ReadWriteStatus.Updating, node);
        }

        /// <summary>
        /// Queues WriteFourthChannelValuesData; all four write methods differ only in which
        /// abstract method the queued lambda calls.
        /// </summary>
        public void Write4thChannelValues(byte[] values, NetworkNode node)
        {
            base.QueueAction(() => this.WriteFourthChannelValuesData(values, node), FeatureSet.Dali207MC.Values, ReadWriteStatus.Updating, node);
        }
        #endregion

        #region Protected API
        /// <summary>
        /// Subclasses implement the device exchange here, and the queued actions above invoke these
        /// methods; the read implementation is expected to fill the tables that ReadValues cleared.
        /// </summary>
        protected abstract void ReadValuesData(NetworkNode node);
        protected abstract void ReadChannelValuesData(NetworkNode node);
        /// <summary>
        /// Each write method receives the array exactly as it was passed to the matching public
        /// method, and nothing here checks its length or content.
        /// </summary>
        protected abstract void WriteValuesData(Byte[] values, NetworkNode node);
        protected abstract void WriteSecondChannelValuesData(Byte[] values, NetworkNode node);
        protected abstract void WriteThirdChannelValuesData(Byte[] values, NetworkNode node);
        protected abstract void WriteFourthChannelValuesData(Byte[] values, NetworkNode node);

        #endregion
    }
}
