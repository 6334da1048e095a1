/*
 * Reads energy-meter values from a network node through inherited memory-bank reads and command
 * writes, decodes the reply bytes, and appends the results as rows to named tables in FeatureData.
 * Each class extends the one before it: the counter device decodes raw counters, the actual-power
 * device adds a power table with a queued read, the power-meter device adds nothing, and the unit
 * device adds two signed-byte unit tables with their own queued reads. Each Schedule method clears
 * its table and then queues a small reader object. Later, that object's Execute starts the
 * protected read, and the read's callback parses the reply and appends one row.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

#pragma warning disable
/// <summary>
/// Base of the chain: issues the counter reads and the counter command, and turns reply bytes into
/// a UInt64 before handing it to the inherited row-adding methods.
/// </summary>
internal class EnergyCounterDevice : EnergyConsumptionScript
{
    public EnergyCounterDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns an empty list, so this device reports no memory banks of its own.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { };
    }

    /// <summary>
    /// The reply is routed to ParseEnergyConsumedTotal, which appends to the energy-consumed table,
    /// so the request and the table it fills are linked only through this callback.
    /// </summary>
    protected override void RequestEnergyConsumed(NetworkNode node)
    {
        {
            ReadMemoryBank(
                (UInt16)(ConstantLookup.Get(6)),
                (Byte)(ConstantLookup.Get(7)),
                (Byte)(ConstantLookup.Get(8)),
                ParseEnergyConsumedTotal,
                node);
        }
    }

    /// <summary>
    /// Reads the same bank as RequestEnergyConsumed but at a different lookup-derived position;
    /// ParseEnergyCounters appends its result to the energy-consumed-total table.
    /// </summary>
    protected override void RequestEnergyConsumedTotal(NetworkNode node)
    {
        {
            ReadMemoryBank(
                (UInt16)(ConstantLookup.Get(6)),
                (Byte)(ConstantLookup.Get(3)),
                (Byte)(ConstantLookup.Get(8)),
                ParseEnergyCounters,
                node);
        }
    }

    /// <summary>
    /// C# zero-fills new arrays, so every byte of the command buffer except the one set below is
    /// zero when it is written.
    /// </summary>
    protected override void RequestEnergyCounters(NetworkNode node)
    {
        Byte[] writeMessge = new Byte[ConstantLookup.Get(9)];
        {
            writeMessge[ConstantLookup.Get(10)] = (Byte)(ConstantLookup.Get(0));
        }
        {
            // The final argument is a bool derived by comparing a lookup value with zero; it is
            // passed through to WriteCommandEntry unchanged.
            WriteCommandEntry(
                (UInt16)(ConstantLookup.Get(11)),
                (Byte)(ConstantLookup.Get(3)),
                (Byte[])(writeMessge),
                node,
                ConstantLookup.Get(1) != 0);
        }
    }

    /// <summary>
    /// Callback chain: copy the reply bytes, decode them into a UInt64, then append one row. The
    /// same chain serves ParseEnergyCounters, differing only in the target table.
    /// </summary>
    protected override void ParseEnergyConsumedTotal(CommunicationMessage message)
    {
        {
            AddEnergyConsumedRow(
                DecodeEnergyCounter(
                    ExtractMessageData(message)));
        }
    }

    protected override void ParseEnergyCounters(CommunicationMessage message)
    {
        {
            AddEnergyConsumedTotalRow(
                DecodeEnergyCounter(
                    ExtractMessageData(message)));
        }
    }

    /// <summary>
    /// Builds a fresh buffer and copies six reply bytes into lookup-chosen positions, reordering
    /// them. Positions that are not assigned stay zero, so they act as high or low padding in the
    /// final number.
    /// </summary>
    protected UInt64 DecodeEnergyCounter(Byte[] energyCounters)
    {
        Byte[] chargedVal = new Byte[ConstantLookup.Get(9)];
        {
            chargedVal[ConstantLookup.Get(5)] = energyCounters[ConstantLookup.Get(0)];
            chargedVal[ConstantLookup.Get(12)] = energyCounters[ConstantLookup.Get(1)];
            chargedVal[ConstantLookup.Get(3)] = energyCounters[ConstantLookup.Get(5)];
            chargedVal[ConstantLookup.Get(13)] = energyCounters[ConstantLookup.Get(12)];
            chargedVal[ConstantLookup.Get(8)] = energyCounters[ConstantLookup.Get(3)];
            chargedVal[ConstantLookup.Get(10)] = energyCounters[ConstantLookup.Get(13)];
        }
        {
            // Reversing on little-endian hosts makes chargedVal read as big-endian, with the first
            // byte most significant; for example, {0,0,0,0,0,0,0x01,0x02} yields 258 on any host.
            if ((BitConverter.IsLittleEndian))
            {
                {
                    Array.Reverse(
                        (Byte[])(chargedVal));
                }
            }
        }
        {
            // BitConverter.ToUInt64 needs eight bytes from the start index and throws
            // ArgumentException otherwise, so the buffer length must allow that.
            return BitConverter.ToUInt64((Byte[])(chargedVal), ConstantLookup.Get(0));
        }
    }

    /// <summary>
    /// Copies message.Data into a new array of the same length, so the decoder works on its own
    /// buffer rather than on the message.
    /// </summary>
    protected Byte[] ExtractMessageData(CommunicationMessage message)
    {
        Byte[] payload = new Byte[message.Data.Length];
        {
            for (Int32 i = ConstantLookup.Get(0); i < message.Data.Length; i += ConstantLookup.Get(1))
            {
                payload[i] = message.Data[i];
            }
        }
        {
            return payload;
        }
    }
}
#pragma warning restore

#pragma warning disable
/// <summary>
/// Adds an actual-power table to FeatureData and a read of it that runs through the action queue
/// rather than immediately.
/// </summary>
internal class ActualPowerDevice : EnergyCounterDevice
{
    public ActualPowerDevice(ICommunicationManager commManager) : base(commManager)
    {
        // The table and its single column share one name, and FeatureData is keyed by that same
        // name; the Schedule and Append methods look the table up by it.
        DataTable activePowerConsumed = new DataTable(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption);
        activePowerConsumed.Columns.Add(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption,
                            typeof(UInt64));
        this.FeatureData.Add(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption, activePowerConsumed
                                );
    }

    internal void ScheduleActualPowerRead(NetworkNode node)
    {
        ActualPowerReader reader = new ActualPowerReader();
        {
            reader.Owner = this;
        }
        {
            reader.node = node;
        }
        {
            // Rows from an earlier read are dropped before queueing, so after the queued read
            // completes, the table holds only the new value.
            this.FeatureData[Utility.FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
        }
        {
            // The reader object carries the owner and node into the queued Action. Because it is
            // nested, its Execute can call the protected read method on the owner.
            this.QueueAction(new Action(reader.Execute), Utility.FeatureSet.EnergyMeter.ActualPowerConsumption,
                (ReadWriteStatus)ConstantLookup.Get(5),
                reader.node
                );
        }
    }

    protected virtual void ReadActualPowerConsumption(NetworkNode node)
    {
        {
            ReadMemoryBank(
                (UInt16)(ConstantLookup.Get(6)),
                (Byte)(ConstantLookup.Get(14)),
                (Byte)(ConstantLookup.Get(5)),
                OnActualPowerConsumptionReceived,
                node);
        }
    }

    /// <summary>
    /// Combines two reply bytes into one integer: the first is shifted left by a lookup amount and
    /// OR'd with the second.
    /// </summary>
    protected virtual void OnActualPowerConsumptionReceived(CommunicationMessage message)
    {
        Int32 currentPowerConsumption = (message.Data[ConstantLookup.Get(0)] << ConstantLookup.Get(9)) | message.Data[ConstantLookup.Get(1)];
        AppendActualPowerRow(
            currentPowerConsumption);
    }

    /// <summary>
    /// The object array supplies one value per column in order; DataRowCollection.Add throws if it
    /// holds more values than the table has columns.
    /// </summary>
    protected void AppendActualPowerRow(Int32 actualPowerConsumption)
    {
        DataRowCollection rows = this.FeatureData[Utility.FeatureSet.EnergyMeter.ActualPowerConsumption].Rows;
        Object[] values = new Object[ConstantLookup.Get(1)];
        values[ConstantLookup.Get(0)] = actualPowerConsumption;
        rows.Add(values);
    }

    /// <summary>
    /// Holds the state for one queued read; a new instance is created per Schedule call, so queued
    /// reads for different nodes do not share fields.
    /// </summary>
    private sealed class ActualPowerReader
    {
        internal ActualPowerDevice Owner;
        internal NetworkNode node;

        internal void Execute()
        {
            Owner.ReadActualPowerConsumption(node);
        }
    }
}
#pragma warning restore

#pragma warning disable
/// <summary>
/// Adds no members; it takes all behaviour and the actual-power table from ActualPowerDevice.
/// </summary>
internal class PowerMeterDevice : ActualPowerDevice
{
    public PowerMeterDevice(ICommunicationManager commManager) : base(commManager)
    {
    }
}
#pragma warning restore

#pragma warning disable
/// <summary>
/// Registers two more tables with SByte columns, so stored units can be negative.
/// </summary>
internal class UnitEnergyDevice : PowerMeterDevice
{
    public UnitEnergyDevice(ICommunicationManager commManager) : base(commManager)
    {
        DataTable unitOfEnergyConsumed = new DataTable(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        {
            unitOfEnergyConsumed.Columns.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed,
                                typeof(SByte));
            this.FeatureData.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumed
                                    );
        }
        {
            DataTable unitOfEnergyConsumedTotal = new DataTable(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);

            unitOfEnergyConsumedTotal.Columns.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal,
                                typeof(SByte));
            this.FeatureData.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal
                                    );
        }
    }

    /// <summary>
    /// Follows the same clear-then-queue sequence as ScheduleActualPowerRead, targeting the
    /// unit-of-energy-consumed table.
    /// </summary>
    internal void ScheduleUnitOfEnergyConsumedRead(NetworkNode node)
    {
        UnitOfEnergyConsumedReader reader = new UnitOfEnergyConsumedReader();
        {
            reader.Owner = this;
        }
        {
            reader.node = node;
        }
        {
            this.FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
        }
        {
            this.QueueAction(new Action(reader.Execute), Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed,
                (ReadWriteStatus)ConstantLookup.Get(5),
                reader.node
                );
        }
    }

    /// <summary>
    /// Same sequence as ScheduleUnitOfEnergyConsumedRead, but for the total-unit table, with its
    /// own reader type and read method.
    /// </summary>
    internal void ScheduleUnitOfEnergyConsumedTotalRead(NetworkNode node)
    {
        UnitOfEnergyConsumedTotalReader reader = new UnitOfEnergyConsumedTotalReader();
        {
            reader.Owner = this;
        }
        {
            reader.node = node;
        }
        {
            this.FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
        }
        {
            this.QueueAction(new Action(reader.Execute), Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal,
                (ReadWriteStatus)ConstantLookup.Get(5),
                reader.node
                );
        }
    }

    /// <summary>
    /// Calls base.ReadMemoryBank explicitly, so an override of ReadMemoryBank in this class would
    /// not be used here.
    /// </summary>
    protected virtual void ReadUnitOfEnergyConsumedBank(NetworkNode node)
    {
        base.ReadMemoryBank(
                (UInt16)(ConstantLookup.Get(6)),
                (Byte)(ConstantLookup.Get(15)),
                (Byte)(ConstantLookup.Get(1)),
                OnUnitOfEnergyConsumedReceived,
                node
            );
    }

    protected virtual void ReadUnitOfEnergyConsumedTotalBank(NetworkNode node)
    {
        base.ReadMemoryBank(
                (UInt16)(ConstantLookup.Get(6)),
                (Byte)(ConstantLookup.Get(16)),
                (Byte)(ConstantLookup.Get(1)),
                OnUnitOfEnergyConsumedTotalReceived,
                node
            );
    }

    protected virtual void OnUnitOfEnergyConsumedReceived(CommunicationMessage message)
    {
        // The byte-to-sbyte cast wraps in the default unchecked context: 0xFF becomes -1 and 0xFE
        // becomes -2.
        SByte unitOfEnergyConsumed = (sbyte)message.Data[ConstantLookup.Get(0)];
        AppendUnitOfEnergyConsumedRow(
            unitOfEnergyConsumed);
    }

    protected virtual void OnUnitOfEnergyConsumedTotalReceived(CommunicationMessage message)
    {
        SByte unitOfEnergyConsumedTotal = (sbyte)message.Data[ConstantLookup.Get(0)];
        AppendUnitOfEnergyConsumedTotalRow(
            unitOfEnergyConsumedTotal);
    }

    /// <summary>
    /// Table access depends on the constructor having added this name to FeatureData; the two
    /// Append methods differ only in the table key.
    /// </summary>
    protected void AppendUnitOfEnergyConsumedRow(SByte unitOfEnergyConsumed)
    {
        DataRowCollection rows = this.FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows;
        Object[] values = new Object[ConstantLookup.Get(1)];
        values[ConstantLookup.Get(0)] = unitOfEnergyConsumed;
        rows.Add(values);
    }

    protected void AppendUnitOfEnergyConsumedTotalRow(SByte unitOfEnergyConsumedTotal)
    {
        DataRowCollection rows = this.FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows;
        Object[] values = new Object[ConstantLookup.Get(1)];
        values[ConstantLookup.Get(0)] = unitOfEnergyConsumedTotal;
        rows.Add(values);
    }

    /// <summary>
    /// Each reader is bound to one read method; it runs that method for the stored node when the
    /// queue invokes Execute.
    /// </summary>
    private sealed class UnitOfEnergyConsumedReader
    {
        internal UnitEnergyDevice Owner;
        internal NetworkNode node;

        internal void Execute()
        {
            Owner.ReadUnitOfEnergyConsumedBank(node);
        }
    }

    private sealed class UnitOfEnergyConsumedTotalReader
    {
        internal UnitEnergyDevice Owner;
        internal NetworkNode node;

        internal void Execute()
        {
            Owner.ReadUnitOfEnergyConsumedTotalBank(node);
        }
    }
}
#pragma warning restore
