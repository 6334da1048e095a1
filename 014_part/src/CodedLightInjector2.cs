/*
 * Reads and writes a network node's coded light injector settings in one memory bank, and records
 * every written value so that a checksum over them can be written afterwards. Each Read method
 * asks the base class for a fixed offset and length and names a Handle method as the callback.
 * That Handle method turns the reply bytes into a new row in the matching FeatureData table. Each
 * Write method stores its bytes in _calculateCrc under their offset before sending them. WriteCrc
 * computes an 8-bit CRC over everything stored so far, so only values written before it are
 * covered, and ApplyDefaults empties the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using FeatureGenerics;
using System.Data;

/// <summary>
/// Maps the script's abstract settings onto fixed offsets in bank pk(15). Every setting here uses
/// its own offset constant, and those offsets double as the keys of _calculateCrc, so a new setting
/// needs an offset that no other setting here already uses.
/// </summary>
internal class CodedLightInjector2 : CodedLightInjectorScript
{
	/// <summary>
	/// The record starts empty, so Write methods can store values before ApplyDefaults has ever
	/// run.
	/// </summary>
	public CodedLightInjector2(ICommunicationManager commManager) : base(commManager)
	{
		this._calculateCrc = new Dictionary<byte, List<byte>>();
	}

	/// <summary>
	/// Returns a single bank, pk(15), which is the bank every read and write in this class targets.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			(ushort)ConstantTable.pk(15)
		};
	}

	/// <summary>
	/// Each Write method follows the same order: record the bytes, unlock the bank, write, then
	/// lock it again. The bytes are recorded before the write, so they count toward the CRC even if
	/// the write fails.
	/// </summary>
	protected override void WriteUseRandomData(bool enabled, NetworkNode node)
	{
		// true is stored as pk(0) and false as pk(2). WriteEnabled and WriteUseCrc use the same
		// pair, so the Handle methods can decode all three flags the same way.
		byte enabledByte = (byte)(enabled ? ConstantTable.pk(0) : ConstantTable.pk(2));
		// Dictionary.Add throws on a duplicate key. Writing the same offset twice without calling
		// ApplyDefaults in between throws before anything reaches the device.
		this._calculateCrc.Add((byte)ConstantTable.pk(9), new List<byte> { enabledByte });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		// Single-value writes send a buffer of pk(0) bytes with the value at index pk(2). The
		// recorded CRC entry holds only the value itself, not the whole buffer.
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = enabledByte;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(9), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadEnabled(NetworkNode node)
	{
		// Reads pk(0) bytes at this setting's offset. HandleEnabled is passed as the callback that
		// receives the reply message.
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(10), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleEnabled), node);
	}

	protected override void WriteEnabled(bool enabled, NetworkNode node)
	{
		byte enabledByte = (byte)(enabled ? ConstantTable.pk(0) : ConstantTable.pk(2));
		this._calculateCrc.Add((byte)ConstantTable.pk(10), new List<byte> { enabledByte });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = enabledByte;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(10), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadAbsRel(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(16), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleAbsRel), node);
	}

	protected override void WriteAbsRel(byte data, NetworkNode node)
	{
		this._calculateCrc.Add((byte)ConstantTable.pk(16), new List<byte> { data });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = data;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(16), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadDataLength(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(17), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleDataLength), node);
	}

	protected override void WriteDataLength(byte data, NetworkNode node)
	{
		this._calculateCrc.Add((byte)ConstantTable.pk(17), new List<byte> { data });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = data;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(17), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadCodedLightData(NetworkNode node)
	{
		// This is one of only two reads with a different length: pk(3) bytes, matching the
		// multi-byte data block. ReadSymbolRate is the other, at pk(1).
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(18), (byte)ConstantTable.pk(3), new Action<CommunicationMessage>(this.HandleCodedLightData), node);
	}

	protected override void WriteCodedLightData(byte[] data, NetworkNode node)
	{
		// new List<byte>(data) copies the array, so later changes to the caller's array do not
		// change the CRC input. A null array throws here, before the bank is unlocked.
		this._calculateCrc.Add((byte)ConstantTable.pk(18), new List<byte>(data));
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		// The caller's array is sent as given, with no fixed-size buffer, so the number of bytes
		// written is data.Length.
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(18), data, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadUseCrc(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(6), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleUseCrc), node);
	}

	protected override void WriteUseCrc(bool enabled, NetworkNode node)
	{
		byte enabledByte = (byte)(enabled ? ConstantTable.pk(0) : ConstantTable.pk(2));
		this._calculateCrc.Add((byte)ConstantTable.pk(6), new List<byte> { enabledByte });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = enabledByte;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(6), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadCrcPreloadValue(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(3), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleCrcPreloadValue), node);
	}

	protected override void WriteCrcPreloadValue(byte data, NetworkNode node)
	{
		this._calculateCrc.Add((byte)ConstantTable.pk(3), new List<byte> { data });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = data;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(3), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadImi(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(7), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleImi), node);
	}

	protected override void WriteImi(byte data, NetworkNode node)
	{
		this._calculateCrc.Add((byte)ConstantTable.pk(7), new List<byte> { data });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = data;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(7), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadIpi(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(8), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleIpi), node);
	}

	protected override void WriteIpi(byte data, NetworkNode node)
	{
		this._calculateCrc.Add((byte)ConstantTable.pk(8), new List<byte> { data });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = data;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(8), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadUseRandomData(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(9), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleUseRandomData), node);
	}

	protected override void ReadSymbolRate(NetworkNode node)
	{
		// Reads pk(1) bytes. HandleSymbolRate reassembles them into one 16-bit value.
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(11), (byte)ConstantTable.pk(1), new Action<CommunicationMessage>(this.HandleSymbolRate), node);
	}

	protected override void WriteSymbolRate(byte[] data, NetworkNode node)
	{
		// Array.Reverse reorders the caller's array in place, so the caller sees the reversed
		// order after this call. For example, {0x12, 0x34} becomes {0x34, 0x12}.
		Array.Reverse(data);
		// Recording after the reverse makes the CRC input use the same byte order the device
		// receives.
		this._calculateCrc.Add((byte)ConstantTable.pk(11), new List<byte>(data));
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(11), data, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadModulationDepth(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(19), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleModulationDepth), node);
	}

	protected override void WriteModulationDepth(byte data, NetworkNode node)
	{
		this._calculateCrc.Add((byte)ConstantTable.pk(19), new List<byte> { data });
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = data;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(19), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	protected override void ReadCrc(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(20), (byte)ConstantTable.pk(0), new Action<CommunicationMessage>(this.HandleCrc), node);
	}

	/// <summary>
	/// Replaces the record with an empty dictionary. Every offset can then be written once more
	/// without Add throwing, and a following WriteCrc covers only values written from now on.
	/// </summary>
	protected override void ApplyDefaults()
	{
		this._calculateCrc = new Dictionary<byte, List<byte>>();
	}

	protected override void WriteCrc(NetworkNode node)
	{
		// Sorts the recorded entries by offset key and concatenates their byte lists in that
		// order, so the order of the Write calls does not affect the result. For example, {0x05}
		// recorded at a lower offset and {0x34, 0x12} at a higher one give the input 0x05, 0x34,
		// 0x12.
		byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput((from i in this._calculateCrc
		                                                                      orderby i.Key
		                                                                      select i).ToArray<KeyValuePair<byte, List<byte>>>().SelectMany((KeyValuePair<byte, List<byte>> l) => l.Value).ToArray<byte>());
		// WriteCrc does not add its own byte to _calculateCrc. Calling it twice without another
		// write therefore computes the same value and does not throw.
		base.UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
		byte[] bytes = new byte[ConstantTable.pk(0)];
		bytes[ConstantTable.pk(2)] = crc;
		base.WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(20), bytes, node);
		base.LockMemoryBank((ushort)ConstantTable.pk(15), node);
	}

	private void HandleUseCrc(CommunicationMessage message)
	{
		// Each Handle method adds a new row rather than updating an existing one. Repeated reads
		// of the same setting therefore leave one row per reply.
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows;
		// The row array has pk(0) entries, and only index pk(2) is set. The other entries are left
		// null when Rows.Add builds the row.
		object[] values = new object[ConstantTable.pk(0)];
		// The value is true only when the stored byte is greater than pk(2). The byte WriteUseCrc
		// stores for false is pk(2) itself, so it reads back as false.
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)] > ConstantTable.pk(2);
		rows.Add(values);
	}

	private void HandleCrcPreloadValue(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		// The raw byte is stored unchanged, not converted to a bool.
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)];
		rows.Add(values);
	}

	private void HandleImi(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.Imi].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)];
		rows.Add(values);
	}

	private void HandleIpi(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)];
		rows.Add(values);
	}

	private void HandleUseRandomData(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		// The flag is decoded with the same greater-than-pk(2) rule as HandleUseCrc, matching the
		// true/false bytes that WriteUseRandomData stores.
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)] > ConstantTable.pk(2);
		rows.Add(values);
	}

	private void HandleEnabled(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		// The flag is decoded with the same rule, so the false byte that WriteEnabled writes reads
		// back as false.
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)] > ConstantTable.pk(2);
		rows.Add(values);
	}

	private void HandleSymbolRate(CommunicationMessage message)
	{
		// Combines two reply bytes into a 16-bit value. The byte at index pk(2) is shifted left by
		// pk(9) bits, and the byte at index pk(0) is ORed into the low bits. The cast to ushort
		// drops any bits above 16.
		ushort value = (ushort)(message.Data[ConstantTable.pk(0)] | message.Data[ConstantTable.pk(2)] << ConstantTable.pk(9));
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		values[ConstantTable.pk(2)] = value;
		rows.Add(values);
	}

	private void HandleModulationDepth(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)];
		rows.Add(values);
	}

	private void HandleAbsRel(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)];
		rows.Add(values);
	}

	private void HandleDataLength(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)];
		rows.Add(values);
	}

	private void HandleCodedLightData(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		// Converts the whole reply, not a single byte, to a hex string. The stored value is
		// therefore as long as the data returned by the pk(3)-byte read.
		values[ConstantTable.pk(2)] = Conversion.ParseByteArrayToHexString(message.Data);
		rows.Add(values);
	}

	private void HandleCrc(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.CodedLightInjector.Crc].Rows;
		object[] values = new object[ConstantTable.pk(0)];
		// This is the CRC byte as stored on the device. Nothing here compares it with a value
		// computed from _calculateCrc.
		values[ConstantTable.pk(2)] = message.Data[ConstantTable.pk(2)];
		rows.Add(values);
	}

	/// <summary>
	/// Maps each bank offset to the bytes last written there since construction or the last
	/// ApplyDefaults. Writes add entries here and never overwrite them, and WriteCrc is the only
	/// reader.
	/// </summary>
	private Dictionary<byte, List<byte>> _calculateCrc;
}
