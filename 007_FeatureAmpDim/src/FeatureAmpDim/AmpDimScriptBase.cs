using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;
using static Utility.FeatureSet;

namespace FeatureAmpDim
{
    /// <summary>
    /// Class <c>AmpDimScriptBase</c>
    /// Base class of the AmpDim feature scripts
    /// </summary>
    internal abstract class AmpDimScriptBase:FeatureScript
    {
        internal abstract void Amp_Dim_Behavior(NetworkNode node);

        internal abstract void ApplyAmpDimSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node);

        protected abstract void RefreshNodeConfiguration(NetworkNode node);

        protected abstract void RefreshAmpDimSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="commManager">Pxi communication manager</param>
        protected AmpDimScriptBase(ICommunicationManager commManager) : base(commManager)
        {

            // The table is registered in FeatureData under FeatureSet.AmpDim.Values, the same key
            // AddAmpDimValuesRow reads back. Every instance therefore starts with an empty table
            // of four int columns.
            DataTable dataTable = new DataTable(FeatureSet.AmpDim.Values);

            // The column order here defines the positional order used by AddAmpDimValuesRow. Keep
            // both in step.
            dataTable.Columns.Add(FeatureSet.AmpDim.StartVoltage, typeof(int));
            dataTable.Columns.Add(FeatureSet.AmpDim.StopVoltage, typeof(int));
            dataTable.Columns.Add(FeatureSet.AmpDim.StartLevel, typeof(int));
            dataTable.Columns.Add(FeatureSet.AmpDim.StopLevel, typeof(int));

            FeatureData.Add(FeatureSet.AmpDim.Values, dataTable);
        }


        /// <summary>
        /// Add new data to the feature data table.
        /// </summary>
        /// <param name="startVoltage">StartVolatge in Volt</param>
        /// <param name="stopVoltage">StopVoltage in Volt</param>
        /// <param name="startlevel">StartLevel in %</param>
        /// <param name="stopLevel">StopLevel in %</param>

        protected void AddAmpDimValuesRow(int startVoltage, int stopVoltage, int startlevel, int stopLevel)
        {
            DataRowCollection dataRows = FeatureData[FeatureSet.AmpDim.Values].Rows;
            dataRows.Add(new object[] { startVoltage, stopVoltage, startlevel, stopLevel });
        }

    }
}
