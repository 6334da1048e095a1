/*
 * Keeps four tables, one per colour group, each with a single byte column, in the shared
 * FeatureData store, and routes reads and writes of the group values through the script's action
 * queue. Subclasses supply the device-specific ReadSignalGroupValues and WriteSettings.
 * RefreshSettings empties the tables before queuing a read so the subclass callback refills them,
 * while SaveSettings queues the write with the caller's bytes.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Base class for the firmware version specific scripts.
/// This class takes care of reading and writing the Group Values memory bank.
/// </summary>
internal abstract class SettingsScriptBase : FeatureScript
{
	protected SettingsScriptBase(ICommunicationManager commManager)
		: base(commManager)
	{
		// Each table and its only column share the group name, and the table is registered in
		// FeatureData under that same name, which is the key the subclass uses to add rows.
		var redGroupSettings = new System.Data.DataTable(FeatureSet.Lcu2070.RedGroupSettings);
        redGroupSettings.Columns.Add(FeatureSet.Lcu2070.RedGroupSettings, typeof(byte));
		FeatureData.Add(FeatureSet.Lcu2070.RedGroupSettings, redGroupSettings);
		var purpleGroupSettings = new System.Data.DataTable(FeatureSet.Lcu2070.PurpleGroupSettings);
        purpleGroupSettings.Columns.Add(FeatureSet.Lcu2070.PurpleGroupSettings, typeof(byte));
		FeatureData.Add(FeatureSet.Lcu2070.PurpleGroupSettings, purpleGroupSettings);
		var greenGroupSettings = new System.Data.DataTable(FeatureSet.Lcu2070.GreenGroupSettings);
        greenGroupSettings.Columns.Add(FeatureSet.Lcu2070.GreenGroupSettings, typeof(byte));
		FeatureData.Add(FeatureSet.Lcu2070.GreenGroupSettings, greenGroupSettings);
		var yellowGroupSettings = new System.Data.DataTable(FeatureSet.Lcu2070.YellowGroupSettings);
        yellowGroupSettings.Columns.Add(FeatureSet.Lcu2070.YellowGroupSettings, typeof(byte));
		FeatureData.Add(FeatureSet.Lcu2070.YellowGroupSettings, yellowGroupSettings);
	}

        internal void RefreshSettings(NetworkNode node)
        {
            // Clearing happens at call time, before the queued read runs, so rows added by the
            // read callback replace earlier ones instead of piling up.
            FeatureData[FeatureSet.Lcu2070.RedGroupSettings].Clear();
            FeatureData[FeatureSet.Lcu2070.PurpleGroupSettings].Clear();
            FeatureData[FeatureSet.Lcu2070.GreenGroupSettings].Clear();
            FeatureData[FeatureSet.Lcu2070.YellowGroupSettings].Clear();
            QueueAction(() => ReadSignalGroupValues(node), FeatureSet.Lcu2070.GroupValues, ReadWriteStatus.ReadSuspend, node);
        }
        
        internal void SaveSettings(byte[] data, NetworkNode node)
        {
            // The lambda captures the data array, which is used only when the queued action runs.
            QueueAction(() => WriteSettings(data, node), FeatureSet.Lcu2070.GroupValues, ReadWriteStatus.Write, node);
        }

        protected abstract void WriteSettings(byte[] data, NetworkNode node);

        protected abstract void ReadSignalGroupValues(NetworkNode node);
}
