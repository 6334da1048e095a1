/*
 * Reads and writes two byte-sized DALI 207 settings, fast fade time and dimming curve, held in
 * memory bank 0x6000 of a network node. The abstract base builds one single-column DataTable per
 * setting in FeatureData and exposes ReadValues and WriteValues, which hand the work to
 * QueueAction, while the V1 subclass supplies the bank access itself. A read clears both tables,
 * then its callback appends one row to each from the returned bytes. A write unlocks the bank,
 * writes and locks it again.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

namespace FeatureDali207
{
    /// <summary>
    /// Script version 1 for DALI config 207 device
    /// </summary> 
    public class Dali207ScriptV1 : Dali207Script
    {
        const ushort FEATURE_MB = 0x6000;
        const byte FIRST_ADDRESS = 0x04;
        /// <summary>
        /// Four bytes are read from address 0x04, but only the first two are stored: byte 0 as fast
        /// fade time and byte 1 as dimming curve.
        /// </summary>
        const byte NUMBER_OF_BYTES = 0x04;

        #region Public methods

        /// <summary>
        /// Class constructor.
        /// </summary>
        public Dali207ScriptV1(ICommunicationManager commManager) : base(commManager) { }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { FEATURE_MB };
        }

        #endregion Public methods

        #region Protected methods (override)

        protected override void ReadValuesData(NetworkNode node)
        {
            // The callback fills the tables only when the read reports back, so FeatureData stays
            // empty until then.
            base.ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, message =>
            {
                FeatureData[FeatureSet.Dali207.FastFadeTime].Rows.Add(message.Data[0]);
                FeatureData[FeatureSet.Dali207.DimmingCurve].Rows.Add(message.Data[1]);
            }, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // Unlocking must come before the write and locking after it, all inside the one queued
            // action.
            base.UnlockMemoryBank(FEATURE_MB, node);
            // The values array is written as given from address 0x04, so index 0 must hold fast
            // fade time and index 1 dimming curve to match the read layout.
            base.WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
            base.LockMemoryBank(FEATURE_MB, node);
        }

        #endregion Protected methods (override)

    }

    /// <summary>
    /// Abstract features script for DALI config 207 device
    /// </summary>
    public abstract class Dali207Script : FeatureScript
    {
        #region Public methods

        /// <summary>
        /// Class constructor.
        /// </summary>
        public Dali207Script(ICommunicationManager commManager) : base(commManager)
        {
            // Do not change, add or remove columns
            DataTable fastFadeTimeTable = new DataTable(FeatureSet.Dali207.FastFadeTime);
            // Rows.Add with a single value relies on this being the table's only column.
            fastFadeTimeTable.Columns.Add(FeatureSet.Dali207.FastFadeTime, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207.FastFadeTime, fastFadeTimeTable);

            DataTable dimmingCurveTable = new DataTable(FeatureSet.Dali207.DimmingCurve);
            dimmingCurveTable.Columns.Add(FeatureSet.Dali207.DimmingCurve, typeof(byte));
            FeatureData.Add(FeatureSet.Dali207.DimmingCurve, dimmingCurveTable);
        }

        public void ReadValues(NetworkNode node)
        {
            // Clearing first drops rows from earlier reads, so the new read's rows are not
            // appended to them.
            FeatureData[FeatureSet.Dali207.FastFadeTime].Clear();
            FeatureData[FeatureSet.Dali207.DimmingCurve].Clear();
            QueueAction(() => { ReadValuesData(node); }, FeatureSet.Dali207.Values, ReadWriteStatus.Read, node);
        }

        public void WriteValues(byte[] values, NetworkNode node)
        {
            QueueAction(() => { WriteValuesData(values, node); }, FeatureSet.Dali207.Values, ReadWriteStatus.Write, node);
        }

        #endregion Public methods

        #region Protected methods (override)

        protected abstract void ReadValuesData(NetworkNode node);
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        #endregion Protected methods (override)

    }
}
