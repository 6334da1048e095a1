using global::Utility;

/// <summary>
/// Also reads and writes the four switches: one byte each, 1 for on, in the order current select,
/// auto disable, heartbeat, last gasp (the order the data handler writes them in).
/// </summary>
internal class SrPowerSupplyConfigScript : SrPowerSupplyScript2
{
    private static readonly string[] Switches =
    {
        FeatureSet.SrPowerSupply.SrPsuCurrentSelect, FeatureSet.SrPowerSupply.SrPsuAutoDisable,
        FeatureSet.SrPowerSupply.SrPsuHeartBeat, FeatureSet.SrPowerSupply.SrPsuLastGasp
    };

    internal SrPowerSupplyConfigScript(global::CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        foreach (string name in Switches)
        {
            var table = new global::System.Data.DataTable(name);
            table.Columns.Add(name, typeof(bool));
            this.FeatureData.Add(name, table);
        }
    }

    internal void readValues(global::NetworkLayout.NetworkNode node)
    {
        foreach (string name in Switches)
        {
            this.FeatureData[name].Clear();
        }
        this.QueueAction(() => this.ReadMemoryBank(SrPowerSupplyMemoryMap.Bank, SrPowerSupplyMemoryMap.ValuesAddress, (byte)Switches.Length, this.HandleValuesMessage, node),
            FeatureSet.SrPowerSupply.Values, global::CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void writeValues(byte[] data, global::NetworkLayout.NetworkNode node)
    {
        this.QueueAction(() =>
        {
            this.UnlockMemoryBank(SrPowerSupplyMemoryMap.Bank, node);
            this.WriteMemoryBank(SrPowerSupplyMemoryMap.Bank, SrPowerSupplyMemoryMap.ValuesAddress, data, node);
            this.LockMemoryBank(SrPowerSupplyMemoryMap.Bank, node);
        }, FeatureSet.SrPowerSupply.Values, global::CommLayerInterface.ReadWriteStatus.Write, node);
    }

    private void HandleValuesMessage(global::CommLayerInterface.CommunicationMessage message)
    {
        for (int i = 0; i < Switches.Length; i++)
        {
            this.FeatureData[Switches[i]].Rows.Add(message.Data[i] != 0);
        }
    }
}
