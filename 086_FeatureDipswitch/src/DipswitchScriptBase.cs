/*
 * Base for dipswitch feature scripts. The constructor registers an empty settings table under the
 * Settings key of FeatureData, with one int column for each dipswitch setting 0 to 7.
 * QueueSettingsWrite empties that table and queues the subclass's WriteSettingsToNode for a node.
 * Subclasses supply the actual write and apply logic.
 */
using FeatureGenerics.Scripts;
using System.Data;
using CommLayer;
using NetworkLayout;

internal abstract class DipswitchScriptBase : FeatureScript
{
    public abstract void ApplySettings(byte[] settings, NetworkNode node);
    public abstract void Write_Impl(byte[] settings, NetworkNode node);
    protected abstract void WriteSettingsToNode(NetworkNode node);

    protected DipswitchScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        DataTable internalConfigParametersDataTable = new DataTable(Utility.FeatureSet.Dipswitch.Settings);

        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_0, typeof(int));
        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_1, typeof(int));
        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_2, typeof(int));
        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_3, typeof(int));
        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_4, typeof(int));
        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_5, typeof(int));
        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_6, typeof(int));
        internalConfigParametersDataTable.Columns.Add(Utility.FeatureSet.Dipswitch.Current_Dipswitch_Setting_7, typeof(int));


        // The Settings key used here must match the one QueueSettingsWrite indexes, or that lookup
        // fails.
        FeatureData.Add(Utility.FeatureSet.Dipswitch.Settings, internalConfigParametersDataTable);
    }

    public void QueueSettingsWrite(NetworkLayout.NetworkNode node)
    {
        // Rows from an earlier run are cleared before queuing while the column layout stays. The
        // node is captured by the lambda and written only when the queued action runs.
        FeatureData[Utility.FeatureSet.Dipswitch.Settings].Clear();
        QueueAction(() => WriteSettingsToNode(node), Utility.FeatureSet.Dipswitch.Settings, CommLayerInterface.ReadWriteStatus.Read, node);
    }
}
