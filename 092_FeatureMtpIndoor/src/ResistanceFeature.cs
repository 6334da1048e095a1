/*
 * Reads and writes two 16-bit settings, a beta value and a resistance, in one memory bank of a
 * node, and shows them as a two-column integer table in FeatureData. Both public calls clear the
 * table and then queue a node action. A read sends two requests whose replies go to
 * ProcessFeatureConfiguration. That handler keeps the beta reply in _betaValue and adds a row only
 * when the resistance reply arrives, so each row pairs the resistance with the beta reply handled
 * last.
 */
using System;
using System.Linq;
using CommLayer;
using FeatureGenerics;
using System.Data;
using NetworkLayout;
using CommLayerInterface;

partial class ResistanceFeature : DimmerChannel
{
    /// <summary>
    /// Beta value of the last reply; the resistance reply adds it to its row.
    /// </summary>
    private int _betaValue;

    #region Construction

    internal ResistanceFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable resistanceTable = new DataTable(Utility.FeatureSet.MtpIndoor.FeatureId);
        // Column order matters here: the handler adds rows as {beta, resistance}, so the first
        // column receives the beta value.
        resistanceTable.Columns.Add(ResourceStrings.LookupString(32866), typeof(int));
        resistanceTable.Columns.Add(ResourceStrings.LookupString(32882), typeof(int));

        FeatureData.Add(Utility.FeatureSet.MtpIndoor.Resistance, resistanceTable);
    }

    #endregion
    #region Protocol

    internal void RequestResistance(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MtpIndoor.Resistance].Clear();

        QueueAction(() => GetResistanceFromNode(node), Utility.FeatureSet.MtpIndoor.Resistance, (ReadWriteStatus)ConstantTable.FromCode(3), node);
    }

    internal void SetResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Both values are checked before anything is cleared or queued, so an out-of-range call
        // throws and leaves both the table and the node as they were.
        if (resistance < ConstantTable.FromCode(2) || resistance > ConstantTable.FromCode(12)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(34708), ResourceStrings.LookupString(34697)));
        if (betaValue < ConstantTable.FromCode(2) || betaValue > ConstantTable.FromCode(12)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(34691), ResourceStrings.LookupString(34697)));

        FeatureData[Utility.FeatureSet.MtpIndoor.Resistance].Clear();

        QueueAction(() => SetResistanceToNode(resistance, betaValue, node), Utility.FeatureSet.MtpIndoor.Resistance, (ReadWriteStatus)ConstantTable.FromCode(1), node);
    }

    private void GetResistanceFromNode(NetworkNode node)
    {
        // Beta is requested before resistance because the handler adds a row only on the
        // resistance reply, using the beta value stored from the earlier one.
        ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(33), (byte)ConstantTable.FromCode(3), ProcessFeatureConfiguration, node);

        ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(34), (byte)ConstantTable.FromCode(3), ProcessFeatureConfiguration, node);
    }

    private void SetResistanceToNode(int resistance, int betaValue, NetworkNode node)
    {
        byte[] resistanceData = BitConverter.GetBytes(System.Convert.ToUInt16(resistance));
        byte[] betaValueData = BitConverter.GetBytes(System.Convert.ToUInt16(betaValue));
        
        // Each ushort becomes two bytes in BitConverter order, and reversing swaps them before
        // they are written.
        Array.Reverse(resistanceData);

        UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);

        Array.Reverse(betaValueData);

        WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(33), betaValueData, node);
        WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(34), resistanceData, node);

        LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    }

    #endregion
    #region Handlers

    private void ProcessFeatureConfiguration(CommunicationMessage message)
    {
        byte msgAddr = message.Addr;
        // Replies are told apart by address: code 33 is beta and code 34 is resistance, the same
        // addresses SetResistanceToNode writes to. A reply at any other address changes nothing.
        if (msgAddr == ConstantTable.FromCode(33))
        {
            // Combines two reply bytes: the byte at index code 2, shifted left by code 32, plus
            // the byte at index code 0.
            _betaValue = (message.Data[ConstantTable.FromCode(2)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(0)];
        }
        else
        {
            if (message.Addr == ConstantTable.FromCode(34))
            {
                int resistance = (message.Data[ConstantTable.FromCode(2)] << ConstantTable.FromCode(32)) + message.Data[ConstantTable.FromCode(0)];
                
                DataRowCollection rows = FeatureData[Utility.FeatureSet.MtpIndoor.Resistance].Rows;
                rows.Add(new object[] {_betaValue, resistance});
            }
        }
    }
    #endregion
}
