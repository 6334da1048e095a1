/*
 * Reads and writes one memory bank on a network node that holds self-contained emergency settings.
 * When a node is refreshed, the feature requests a read of that bank and passes HandleMessage as
 * the callback. HandleMessage splits the reply into rows for three feature tables: values, battery
 * capacity and battery type. Each write method unlocks the bank, writes at an offset and locks it
 * again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal partial class EmergencyBatteryHandler : NetworkLayoutFeature {

    public EmergencyBatteryHandler(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Names the one bank this feature uses, ConstantTable.mn(7), which every read and write below
    /// also targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { (ushort)ConstantTable.mn(7) };
    }

    protected override void OnNodeRefreshed(NetworkNode node) {
        // HandleMessage is the callback that receives the reply for this node.
        base.ReadMemoryBank((ushort)ConstantTable.mn(7), (byte)ConstantTable.mn(5), (byte)ConstantTable.mn(8), HandleMessage, node);
    }

    protected override void SendValues(byte[] values, NetworkNode node) {

        // The write sits between unlock and lock so the bank is left locked after each change;
        // both single-byte senders below keep this order.
        base.UnlockMemoryBank((ushort)ConstantTable.mn(7), node);
        base.WriteMemoryBank((ushort)ConstantTable.mn(7), (byte)ConstantTable.mn(5), values, node);
        base.LockMemoryBank((ushort)ConstantTable.mn(7), node);
    }

    protected override void SendBatteryCapacity(byte value, NetworkNode node) {
        base.UnlockMemoryBank((ushort)ConstantTable.mn(7), node);
       
        // The single value goes into a buffer of size mn(2) at position mn(1), the same layout
        // HandleMessage uses for its one-value rows.
        byte[] v = new byte[ConstantTable.mn(2)];
        v[ConstantTable.mn(1)] = value;
        base.WriteMemoryBank((ushort)ConstantTable.mn(7), (byte)ConstantTable.mn(9), v, node);

        base.LockMemoryBank((ushort)ConstantTable.mn(7), node);
    }

    protected override void SendBatteryType(byte value, NetworkNode node) {
        base.UnlockMemoryBank((ushort)ConstantTable.mn(7), node);
        byte[] v = new byte[ConstantTable.mn(2)];
        v[ConstantTable.mn(1)] = value;
        // Uses the same buffer layout as capacity, but writes at the offset given by
        // START_BATTERY_TYPE_ADDR, which HandleMessage also uses to read the type.
        base.WriteMemoryBank((ushort)ConstantTable.mn(7), (byte)ConstantTable.mn(START_BATTERY_TYPE_ADDR), v, node);
        base.LockMemoryBank((ushort)ConstantTable.mn(7), node);
    }

    protected override void HandleMessage(CommunicationMessage message) {

        // Each byte comes from a fixed position in the reply, so these positions must match the
        // layout the read in OnNodeRefreshed requests.
        byte state = message.Data[ConstantTable.mn(1)];
        byte mode = message.Data[ConstantTable.mn(2)];
        byte g1 = message.Data[ConstantTable.mn(3)];
        byte g2 = message.Data[ConstantTable.mn(4)];
        byte g3 = message.Data[ConstantTable.mn(5)];
        byte g4 = message.Data[ConstantTable.mn(6)];
        byte bt = message.Data[ConstantTable.mn(START_BATTERY_TYPE_ADDR)];
        byte bc = message.Data[ConstantTable.mn(0)];

        object[] row = new object[ConstantTable.mn(0)];
        row[ConstantTable.mn(1)] = state;
        row[ConstantTable.mn(2)] = mode;
        row[ConstantTable.mn(3)] = g1;
        row[ConstantTable.mn(4)] = g2;
        row[ConstantTable.mn(5)] = g3;
        row[ConstantTable.mn(6)] = g4;
        // One reply adds one row to each of three tables: Values gets state, mode and the four g
        // bytes, and capacity and type each get their own row.
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Rows.Add(row);

        object[] capacityRow = new object[ConstantTable.mn(2)];
        capacityRow[ConstantTable.mn(1)] = bc;
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacityRow);

        object[] typeRow = new object[ConstantTable.mn(2)];
        typeRow[ConstantTable.mn(1)] = bt;
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(typeRow);
    }
}
