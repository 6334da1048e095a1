using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using Utility;
using NetworkLayout;

/// <summary>
/// Reads and writes the selected interface through a device memory bank and the DALI dimming curve
/// through commands, caching each result as a one-row table keyed by feature name.
/// </summary>
internal class InterfaceSelectionScript : FeatureScript
{
    private const UInt16 INTERFACE_SELECTION_MB = 0xCB6A; // 52074
    private const byte INTERFACE_SELECTION_ADDR = 0x0D;
    private const int SET_DTR_CMD = 0x0101;
    private const int SELECT_DIM_CURVE_CMD = 0x600E3;
    private const int QUERY_DIM_CURVE_CMD = 0x600EE;

    public InterfaceSelectionScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table holds one column named after its feature key, and the callbacks add at most
        // one row per read.
        var table = new DataTable();
        table.Columns.Add(FeatureSet.InterfaceSelection.SelectedInterface, typeof(InterfacesRosemont));
        base.FeatureData.Add(FeatureSet.InterfaceSelection.SelectedInterface, table);

        var curveTable = new DataTable();
        curveTable.Columns.Add(FeatureSet.InterfaceSelection.DaliDimmingCurve, typeof(int));
        base.FeatureData.Add(FeatureSet.InterfaceSelection.DaliDimmingCurve, curveTable);
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { INTERFACE_SELECTION_MB };
    }

    #region Memory Banks

    /// <summary>
    /// Clears the stored selected interface and sends the command to get it again
    /// </summary>
    /// <param name="node">Node to be read</param>
    internal void RefreshInterfaceSelection(NetworkNode node)
    {
        // Clearing first means the table is empty while the read is pending, and a failed read
        // leaves it empty.
        FeatureData[FeatureSet.InterfaceSelection.SelectedInterface].Clear();
        QueueAction(() => { InternalReadSelectedInterface(node); }, FeatureSet.InterfaceSelection.SelectedInterface, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Sends the command to set the selected interface
    /// </summary>
    /// <param name="node">Node to be updated</param>
    /// <param name="selectedInterface">The selected interface to be written</param>
    internal void WriteSelectedInterface(InterfacesRosemont selectedInterface, NetworkNode node)
    {
        // The write queues no read-back, so the table stays empty after a write until a refresh is
        // done.
        FeatureData[FeatureSet.InterfaceSelection.SelectedInterface].Clear();
        QueueAction(() => { InternalWriteSelectedInterface(selectedInterface, node); }, FeatureSet.InterfaceSelection.SelectedInterface, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Sends the command to get the selected interface
    /// </summary>
    /// <param name="node">Node to be read</param>
    private void InternalReadSelectedInterface(NetworkNode node)
    {
        ReadMemoryBank(INTERFACE_SELECTION_MB, INTERFACE_SELECTION_ADDR, 1, ReadSelectedInterfaceCallback, node);
    }

    /// <summary>
    /// Sends the command to set the selected interface
    /// </summary>
    /// <param name="node">Node to be updated</param>
    /// <param name="selectedInterface">The selected interface to be written</param>
    private void InternalWriteSelectedInterface(InterfacesRosemont selectedInterface, NetworkNode node)
    {
        // The bank is unlocked before the write and locked after it, so these three queued steps
        // must stay in this order.
        UnlockMemoryBank(INTERFACE_SELECTION_MB, node);
        WriteMemoryBank(INTERFACE_SELECTION_MB, INTERFACE_SELECTION_ADDR, new byte[]{ (byte)selectedInterface }, node);
        LockMemoryBank(INTERFACE_SELECTION_MB, node);
    }

    /// <summary>
    /// Called when the feature gets the selected interface from the node
    /// </summary>
    /// <param name="message">The message</param>
    private void ReadSelectedInterfaceCallback(CommunicationMessage message)
    {
        // Only the first byte is used, which matches the single byte requested from the bank.
        int selectedInterface = message.Data[0];

        // Any byte above the last known enum member becomes -1, which is stored as an out-of-range
        // enum value rather than a named interface.
        if (selectedInterface < 0
            || selectedInterface > (int)InterfacesRosemont.Terminal)
        {
            selectedInterface = -1;
        }

        UpdateSelectedInterface((InterfacesRosemont)selectedInterface);
    }

    
    #endregion

    #region ESTA Commands
    /// <summary>
    /// Clears the stored DALI dimming curve and sends the command to get the DALI dimming curve of the DALI DT
    /// </summary>
    /// <param name="node">Node to be read</param>
    internal void RefreshDimmingCurve(NetworkNode node)
    {
        FeatureData[FeatureSet.InterfaceSelection.DaliDimmingCurve].Clear();
        QueueAction(() => { InternalReadDaliDimmingCurve(node); }, FeatureSet.InterfaceSelection.DaliDimmingCurve, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Sends the command to update the DALI dimming curve of the DALI DT
    /// </summary>
    /// <param name="node">Node to be updated</param>
    /// <param name="dimCurve">The DALI dimming curve to be written</param>
    internal void WriteDimmingCurve(int dimCurve, NetworkNode node)
    {
        // Only curves 0 and 1 are accepted; anything else throws before the table is cleared or
        // anything is queued.
        if (dimCurve < 0 || dimCurve > 1)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, 0, 1));
        }

        // The cached value is cleared before queuing, so the table stays empty until a later read
        // refills it.
        FeatureData[FeatureSet.InterfaceSelection.DaliDimmingCurve].Clear();
        QueueAction(() => { InternalWriteDaliDimmingCurve(dimCurve, node); }, FeatureSet.InterfaceSelection.DaliDimmingCurve, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Sends the command to to get the DALI dimming curve of the DALI DT
    /// </summary>
    /// <param name="node">Node to be read</param>
    private void InternalReadDaliDimmingCurve(NetworkNode node)
    {
        ReadCommand(QUERY_DIM_CURVE_CMD, ReadDaliDimmingCurveCallback, node);
    }

    /// <summary>
    /// Sends the command to update the DALI dimming curve of the DALI DT
    /// </summary>
    /// <param name="node">Node to be updated</param>
    /// <param name="dimCurve">The DALI dimming curve to be written</param>
    private void InternalWriteDaliDimmingCurve(int dimCurve, NetworkNode node)
    {
        // The curve value goes into the DTR first, and the select command that follows applies
        // whatever the DTR holds, so the order matters.
        WriteCommand(SET_DTR_CMD, new byte[] { (byte)dimCurve }, node);
        // This command carries a zero payload because the curve value travels in the DTR set just
        // before.
        WriteCommand(SELECT_DIM_CURVE_CMD, new byte[] { 0 }, node);
    }

    /// <summary>
    /// Reads the data and inserts it into the feature data
    /// </summary>
    /// <param name="message">Contains the node and data received from the node</param>
    private void ReadDaliDimmingCurveCallback(CommunicationMessage message)
    {
        // The reply byte is stored as is, without the range check that the write applies.
        int dimCurve = message.Data[0];
        UpdateDaliDimmingCurve(dimCurve);
    }
    #endregion

    #region Update Data
    /// <summary>
    /// Update the data in the table with the just read value of the selected interface
    /// </summary>
    /// <param name="selectedInterface">The selected interface read from the node</param>
    private void UpdateSelectedInterface(InterfacesRosemont selectedInterface)
    {
        FeatureData[FeatureSet.InterfaceSelection.SelectedInterface].Rows.Add(new object[] { selectedInterface });
    }

    /// <summary>
    /// Updates the DALI dimming curve
    /// </summary>
    private void UpdateDaliDimmingCurve(int dimCurve)
    {
        FeatureData[FeatureSet.InterfaceSelection.DaliDimmingCurve].Rows.Add(new object[] { dimCurve });
    }
    #endregion
}
