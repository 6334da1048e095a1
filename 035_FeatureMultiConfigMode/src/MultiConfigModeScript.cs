namespace FeatureMultiConfigMode
{
    #region USING

    using System.Data;
    using Utility;
    using CommLayer;
    using CommLayerInterface;
    using NetworkLayout;
    using FeatureGenerics.Scripts;

    #endregion

    /// <summary>
    ///     Represents the script used to read and write multi configuration data from the networked nodes
    /// </summary>
    public abstract class MultiConfigModeScript : FeatureScript
    {
        /// <summary>
        ///     Initialize a new instance of <see cref="MultiConfigModeScript"/>
        /// </summary>
        /// <param name="commManager">To manage communication with each node</param>
        public MultiConfigModeScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // Each table has one byte column and takes the same key as its FeatureData entry. The
            // scripts add rows by that key, so a key missing here fails at lookup.
            DataTable ConfigurationMode = new DataTable(FeatureSet.MultiConfigMode.ConfigurationMode);
            ConfigurationMode.Columns.Add(FeatureSet.MultiConfigMode.ConfigurationMode, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.ConfigurationMode, ConfigurationMode);

            DataTable OneOf207 = new DataTable(FeatureSet.MultiConfigMode.OneOf207);
            OneOf207.Columns.Add(FeatureSet.MultiConfigMode.OneOf207, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.OneOf207, OneOf207);

            DataTable TwoOf207 = new DataTable(FeatureSet.MultiConfigMode.TwoOf207);
            TwoOf207.Columns.Add(FeatureSet.MultiConfigMode.TwoOf207, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.TwoOf207, TwoOf207);

            DataTable ThreeOf207 = new DataTable(FeatureSet.MultiConfigMode.ThreeOf207);
            ThreeOf207.Columns.Add(FeatureSet.MultiConfigMode.ThreeOf207, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.ThreeOf207, ThreeOf207);

            DataTable FourOf207 = new DataTable(FeatureSet.MultiConfigMode.FourOf207);
            FourOf207.Columns.Add(FeatureSet.MultiConfigMode.FourOf207, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.FourOf207, FourOf207);

            DataTable OneOf209TC = new DataTable(FeatureSet.MultiConfigMode.OneOf209TC);
            OneOf209TC.Columns.Add(FeatureSet.MultiConfigMode.OneOf209TC, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.OneOf209TC, OneOf209TC);

            DataTable TwoOf209TC = new DataTable(FeatureSet.MultiConfigMode.TwoOf209TC);
            TwoOf209TC.Columns.Add(FeatureSet.MultiConfigMode.TwoOf209TC, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.TwoOf209TC, TwoOf209TC);

            DataTable OneOf209RGBWAF = new DataTable(FeatureSet.MultiConfigMode.OneOf209RGBWAF);
            OneOf209RGBWAF.Columns.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAF, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAF, OneOf209RGBWAF);

            DataTable OneOf209RGBWAFPlusXY = new DataTable(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY);
            OneOf209RGBWAFPlusXY.Columns.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY, OneOf209RGBWAFPlusXY);

            // This table is filled from the second byte of the configuration bank, not from the
            // first like the eight tables above.
            DataTable OneOf207PlusOneOf209TC = new DataTable(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC);
            OneOf207PlusOneOf209TC.Columns.Add(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC, typeof(byte));
            FeatureData.Add(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC, OneOf207PlusOneOf209TC);

        }

        #region READ MULTICONFIG VALUES
        /// <summary>
        ///     Reads the multi config modes values from the node
        /// </summary>
        /// <param name="node">To which read operation is performed</param>
        public void ReadValues(NetworkNode node)
        {
            // Clearing before queueing stops a stale value from the last read staying in the
            // table. The read appends one row, so the table ends with one row.
            FeatureData[FeatureSet.MultiConfigMode.ConfigurationMode].Clear();

            // The read runs later through the queue, so the table stays empty until ReadValuesData
            // has run.
            QueueAction(() => ReadValuesData(node), FeatureSet.MultiConfigMode.ConfigurationMode, ReadWriteStatus.Read, node);
        }

        /// <summary>
        ///     Read multi configuration values
        /// </summary>
        protected abstract void ReadValuesData(NetworkNode node);
        #endregion

        #region WRITE MULTICONFIG VALUES
        /// <summary>
        ///     Write multi config modes to the node
        /// </summary>
        /// <param name="values">Values to be written</param>
        /// <param name="node">To which write operation is performed</param> 
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // values is used as it stands when the queued action runs. The array is not copied
            // here, so later changes to it by the caller may reach the node.
            QueueAction(() => WriteValuesData(values, node), FeatureSet.MultiConfigMode.ConfigurationMode, ReadWriteStatus.Write, node);
        }

        /// <summary>
        ///     Write multi configuration values
        /// </summary>
        /// <param name="values">Values to be written</param>
        /// <param name="node">To which write operation is performed</param>
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        #endregion

        #region READ MULTICONFIG CONFIGURATION VALUES
        /// <summary>
        ///     Reads multi configuration values for one node
        /// </summary>
        /// <param name="node">To which read operation is performed</param>
        public void ReadConfigurationValues(NetworkNode node)
        {
            // All nine flag tables are cleared together because one configuration read fills every
            // one of them with one row each.
            FeatureData[FeatureSet.MultiConfigMode.OneOf207].Clear();
            FeatureData[FeatureSet.MultiConfigMode.TwoOf207].Clear();
            FeatureData[FeatureSet.MultiConfigMode.ThreeOf207].Clear();
            FeatureData[FeatureSet.MultiConfigMode.FourOf207].Clear();
            FeatureData[FeatureSet.MultiConfigMode.OneOf209TC].Clear();
            FeatureData[FeatureSet.MultiConfigMode.TwoOf209TC].Clear();
            FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAF].Clear();
            FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY].Clear();
            FeatureData[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC].Clear();

            // This read is queued under MultiConfigValues, unlike ConfigurationMode used by the
            // value read and write.
            QueueAction(() => ReadConfiguraionValuesData(node), FeatureSet.MultiConfigMode.MultiConfigValues, ReadWriteStatus.Read, node);
        }

        /// <summary>
        ///     Reads Configuaration data
        /// </summary>
        /// <param name="node">To which read operation is performed</param>
        protected abstract void ReadConfiguraionValuesData(NetworkNode node);

        #endregion

    }
}
