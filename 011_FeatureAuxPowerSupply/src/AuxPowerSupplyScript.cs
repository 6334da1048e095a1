/*
 * Base for the aux power supply device script. It owns a one-column byte table for the voltage
 * reading and queues read and write actions under the Values feature name. The device messages are
 * left to subclasses through OnReadNode, OnWriteNode and ProcessMessage.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

internal abstract class AuxPowerSupplyScript : FeatureScript
{
    protected AuxPowerSupplyScript(ICommunicationManager commManager)
        : base(commManager)
    {
        var auxPowerSupplyDataTable = new DataTable(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);
        auxPowerSupplyDataTable.Columns.Add(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, typeof(byte));
        base.FeatureData.Add(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, auxPowerSupplyDataTable);
    }

    #region Methods

    internal void QueueReadNode(NetworkNode node)
    {
        // Clearing first drops any earlier reading, so the table holds only what this read
        // returns.
        this.FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Clear();

        this.QueueAction(() => this.OnReadNode(node), FeatureSet.AuxPowerSupply.Values,
                ReadWriteStatus.Read, node);
    }


    internal void QueueWriteNode(byte[] values, NetworkNode node)
    {
        this.QueueAction(() => this.OnWriteNode(values, node), FeatureSet.AuxPowerSupply.Values,
                ReadWriteStatus.Write, node);
    }

    #endregion Methods

    #region MethodsForStringGeneration

    protected abstract void OnReadNode(NetworkNode node);

    protected abstract void OnWriteNode(byte[] values, NetworkNode node);

    protected abstract void ProcessMessage(CommunicationMessage message);

    #endregion MethodsForStringGeneration
}
