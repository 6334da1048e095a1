/*
 * Stores amplitude dimming settings on a network node and reads back its enabled flag, using
 * memory bank operations from the base class. Each write unlocks one bank, writes big-endian
 * values and then locks it again. Reading is asynchronous: ReadEnabledFlag requests bytes, and
 * HandleEnabledFlagRead takes the reply and shows the flag.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class VoltageSettingsWriter : AmpDimFeature2
{
	internal VoltageSettingsWriter(CommLayer.ICommunicationManager commManager) : base(commManager) { }
	
	protected override void RefreshAmpDimSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
	{
		// Both levels are scaled by the same factor, then cast to ushort, so results outside
		// 0–65535 wrap.
		int DIM_BIT = startlevel * IndexHelper.mr(6);
		int STOP_DIM_BIT = stopLevel * IndexHelper.mr(6);
		
		// All four writes sit between this unlock and the matching lock on the same bank.
		UnlockMemoryBank((ushort)IndexHelper.mr(15), node);
		
		WriteMemoryBank((ushort)IndexHelper.mr(15), (byte)IndexHelper.mr(2), Conversion.ToBigEndianByteArray((ushort)startVoltage), node);
		
		WriteMemoryBank((ushort)IndexHelper.mr(15), (byte)IndexHelper.mr(12), Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);
		
		WriteMemoryBank((ushort)IndexHelper.mr(15), (byte)IndexHelper.mr(14), Conversion.ToBigEndianByteArray((ushort)DIM_BIT), node);
		
		WriteMemoryBank((ushort)IndexHelper.mr(15), (byte)IndexHelper.mr(25), Conversion.ToBigEndianByteArray((ushort)STOP_DIM_BIT), node);
		
		LockMemoryBank((ushort)IndexHelper.mr(15), node);
	}
	
	protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
	{
		UnlockMemoryBank((ushort)IndexHelper.mr(15), node);
		
		int bank = IndexHelper.mr(15);
		int address = IndexHelper.mr(26);
		// The write, the read and the handler use the same size, offset and index calls, so all
		// three agree on where the flag is.
		byte[] data = new byte[IndexHelper.mr(0)];
		data[IndexHelper.mr(1)] = Conversion.ToByte(enabled);
		WriteMemoryBank((ushort)bank, (byte)address, data, node);
		
		LockMemoryBank((ushort)IndexHelper.mr(15), node);
	}
	
	protected override void ReadEnabledFlag(NetworkNode node)
	{
		ReadMemoryBank((ushort)IndexHelper.mr(15), (byte)IndexHelper.mr(26), (byte)IndexHelper.mr(0), new Action<CommunicationMessage>(HandleEnabledFlagRead), node);
	}
	
	protected override void HandleEnabledFlagRead(CommunicationMessage message)
	{
		// Convert.ToBoolean treats any nonzero byte as enabled.
		DisplayEnabledDimmingSetting(Convert.ToBoolean(message.Data[IndexHelper.mr(1)]));
	}
}
