using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureMotorControl
{
    /// <summary>
    /// Motor Control Script, all versions of control must inherit from this model
    /// </summary>
    public abstract class MotorControlScript : FeatureScript
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorControlScript"/> class.
        /// </summary>
        /// <param name="commManager">The commManager manager in which the script runs in.</param>
        protected MotorControlScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // The table is named with the feature id and stored under
            // FeatureSet.MotorControl.Values, which is the key that reads, writes and handlers use
            // to find it.
            DataTable valuesData = new DataTable(FeatureSet.MotorControl.FeatureId);
            // Column order must match the argument order of Rows.Add in the handler: enabled, min
            // range, max range, steps, min speed, max speed, current speed.
            valuesData.Columns.Add(FeatureSet.MotorControl.COLUMN_ENABLED, typeof(bool));
            valuesData.Columns.Add(FeatureSet.MotorControl.COLUMN_MIN_RANGE, typeof(int));
            valuesData.Columns.Add(FeatureSet.MotorControl.COLUMN_MAX_RANGE, typeof(int));
            valuesData.Columns.Add(FeatureSet.MotorControl.COLUMN_STEPS, typeof(int));
            valuesData.Columns.Add(FeatureSet.MotorControl.COLUMN_MIN_SPEED, typeof(int));
            valuesData.Columns.Add(FeatureSet.MotorControl.COLUMN_MAX_SPEED, typeof(int));
            valuesData.Columns.Add(FeatureSet.MotorControl.COLUMN_CURRENT_SPEED, typeof(int));
            
            // Registered once per script instance; later reads clear its rows rather than replace
            // the table.
            FeatureData.Add(FeatureSet.MotorControl.Values, valuesData);
        }

        #endregion

        #region Read/Write Data

        /// <summary>
        /// Reads the motor values in the node specified.
        /// </summary>
        /// <param name="node">The node</param>
        public void ReadValues(NetworkNode node)
        {
            // Old rows are dropped before the read is queued, so the table is empty until the
            // handler adds one row per motor.
            this.FeatureData[FeatureSet.MotorControl.Values].Clear();
            this.QueueAction(() => ReadValuesData(node), FeatureSet.MotorControl.Values, ReadWriteStatus.LoadingStatus, node);
        }

        /// <summary>
        /// Writes the motor values in the node specified.
        /// </summary>
        /// <param name="values">The values to write</param>
        /// <param name="node">The node</param>
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // A write also empties the table, so the view shows no values until the motors are
            // read again.
            this.FeatureData[FeatureSet.MotorControl.Values].Clear();
            // The write is queued with a saving status rather than run at once, so callers must
            // not assume the bank holds the values when this returns.
            this.QueueAction(() => WriteValuesData(values, node), FeatureSet.MotorControl.Values, ReadWriteStatus.SavingStatus, node);
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Reads the values of each motor
        /// </summary>
        /// <param name="node">The node</param>
        protected abstract void ReadValuesData(NetworkNode node);

        /// <summary>
        /// Writes the values of each motor
        /// </summary>
        /// <param name="values">The values to write</param>
        /// <param name="node">The node</param>
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        /// <summary>
        /// Handles the received values data
        /// </summary>
        /// <param name="message">The message received</param>
        protected abstract void HandleValuesData(CommunicationMessage message);

        #endregion
    }
}
