/*
 * Reads and writes a node's thermal dimming settings, each stored as one byte at a fixed address
 * in a single memory bank. Each read request names a reply handler, which turns the raw byte back
 * into a value and adds a row once all related replies are in. Writes are placed between an unlock
 * and a lock of the bank. The extend flag set by the resistance methods is read later by the
 * resistance reply handler.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;

internal class ThermalDimmingConfig : MtpOutdoorFeatureScript {//MTPV3
	private const ushort FEATURE_MB = 0xCB9A; // 52074
	private const byte ENABLED_ADDR = 0x1A; // 26
	private const byte NTC_WARN_ADDR = 0x1B; // 27
	private const byte NTC_MAX_ADDR = 0x1C; // 28
	private const byte DIMLEVEL_ADDR = 0x1D; // 29
	private const byte SELECTED_RESISTANCE_ADDR = 0x20; // 32
	private const byte NTC_EXTEND_ADDR = 0x22; // 34
	private const byte NTC_EXTEND_LIGHT_ENGINE_VALUE = 0x0A; // 10

	private int _dimStart = 0;
	private int _dimStop = 0;
	private int _highTempPerc = 0;
	private int _selectedResistance = 0;
	/// <summary>
	/// Kept from the latest resistance read or write, so that HandleResistanceReply knows whether
	/// to wait for a second byte from NTC_EXTEND_ADDR.
	/// </summary>
	private bool _hasMtpExtend = false;

	internal ThermalDimmingConfig(ICommunicationManager commManager) : base(commManager) { }

	public override List<ushort> UsedMemoryBanks() {
		return new List<ushort> { FEATURE_MB };
	}

	override protected void ResetValuesOnNode(NetworkNode node) {//ReadMTPSettings
		// NTC_WARN_ADDR is requested last because its reply is the one that adds the row, using
		// the values kept from the two earlier replies.
		ReadMemoryBank(FEATURE_MB, NTC_MAX_ADDR, 1, HandleValuesReply, node);
		ReadMemoryBank(FEATURE_MB, DIMLEVEL_ADDR, 1, HandleValuesReply, node);
		ReadMemoryBank(FEATURE_MB, NTC_WARN_ADDR, 1, HandleValuesReply, node);
	}

	override protected void ReadRemoteMtpOutdoorEnabledRequest(NetworkNode node) {//ReadEnabled
		ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledReply, node);
	}

	override protected void ReadRemoteMtpOutdoorSelectedResistanceRequest(bool hasMtpExtend, NetworkNode node) {//ReadResistance
		_hasMtpExtend = hasMtpExtend;
		ReadMemoryBank(FEATURE_MB, SELECTED_RESISTANCE_ADDR, 1, HandleResistanceReply, node);
		if(_hasMtpExtend) {
			ReadMemoryBank(FEATURE_MB, NTC_EXTEND_ADDR, 1, HandleResistanceReply, node);
		}
	}

	override protected void WriteValues(int highTempPerc, int dimStart, int dimStop, NetworkNode node) {//WriteMTPSettings
		// All writes happen between this unlock and the LockMemoryBank call below.
		UnlockMemoryBank(FEATURE_MB, node);
		// A highTempPerc of 50 gives Math.Round(127.5), which rounds the half to even and writes
		// 128; 100 gives 255.
		WriteMemoryBank(FEATURE_MB, NTC_MAX_ADDR , new byte[1]{(byte)Math.Round(highTempPerc * 2.55)} , node);
		WriteMemoryBank(FEATURE_MB, DIMLEVEL_ADDR , new byte[1]{(byte)(dimStart)} , node);
		WriteMemoryBank(FEATURE_MB, NTC_WARN_ADDR , new byte[1]{(byte)(dimStop)} , node);
		LockMemoryBank(FEATURE_MB, node);
	}

	override protected void WriteEnabled(bool enabled, NetworkNode node) {//WriteMTPEnabled
		UnlockMemoryBank(FEATURE_MB, node);
		WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, new byte[1] { Convert.ToByte(enabled) }, node);
		LockMemoryBank(FEATURE_MB, node);
	}

	override protected void SetRemoteMtpOutdoorSelectedResistanceRequest(int selectedResistance, bool hasMtpExtend, NetworkNode node) {//WriteResistance
		_hasMtpExtend = hasMtpExtend;
		// Without the extend case, the resistance value is written as its own byte and the extend
		// byte is 0.
		byte extendValue = 0;
		byte toWrite = (byte)selectedResistance;
		// The NTC_EXTEND choice is stored as a raw 1 plus the light engine value at
		// NTC_EXTEND_ADDR; HandleResistanceReply rebuilds NTC_EXTEND from that same pair.
		if (selectedResistance == (int)RESISTANCES.NTC_EXTEND) {//MTP².0 use NTC and extended MB 34 (0x22) for Extended resistance
			extendValue = NTC_EXTEND_LIGHT_ENGINE_VALUE;
			toWrite = 1;
		}
		UnlockMemoryBank(FEATURE_MB, node);
		WriteMemoryBank(FEATURE_MB, SELECTED_RESISTANCE_ADDR, new byte[1] { toWrite }, node);
		// Nodes without the extend address get only the selected resistance byte.
		if(_hasMtpExtend) {
			WriteMemoryBank(FEATURE_MB, NTC_EXTEND_ADDR, new byte[1] { extendValue }, node);
		}
		LockMemoryBank(FEATURE_MB, node);
	}

	override protected void HandleValuesReply(CommunicationMessage message) {//callbackWriteReadMTPSettings
		byte addr = message.Addr;
		// The stored byte is a 0–255 scale shown as a percentage: a raw 255 gives 100, a raw 128
		// gives round(50.2) = 50. The write path scales highTempPerc back by 2.55 before
		// sending it as a byte.
		if(addr == NTC_MAX_ADDR)
			_highTempPerc = (int)Math.Round(message.Data[0] / 2.55);
		else if(addr == DIMLEVEL_ADDR)
			_dimStart = message.Data[0];
		else if(addr == NTC_WARN_ADDR) {
			_dimStop = message.Data[0];
			// The row uses whatever _highTempPerc and _dimStart hold when this reply arrives.
			AddValuesRow(_highTempPerc, _dimStart, _dimStop);
		}
	}

	override protected void HandleEnabledReply(CommunicationMessage message) {//callbackBoolReadSettings
		AddEnabledRow(Convert.ToBoolean(message.Data[0]));
	}

	override protected void HandleResistanceReply(CommunicationMessage message) {//callbackReadResistance
		byte addr = message.Addr;
		if(addr == SELECTED_RESISTANCE_ADDR) {
			_selectedResistance = message.Data[0];
			// With extend, the row waits for the NTC_EXTEND_ADDR reply, which may replace the raw
			// value.
			if(!_hasMtpExtend)
				AddSelectedResistanceRow(_selectedResistance);
		}
		else if(addr == NTC_EXTEND_ADDR) {
			// A raw resistance of 1 with an extend byte of 10 means NTC_EXTEND; any other pair
			// keeps the raw value.
			if (message.Data[0] == NTC_EXTEND_LIGHT_ENGINE_VALUE && _selectedResistance == 1) {
				_selectedResistance = (int)RESISTANCES.NTC_EXTEND;
			}
			AddSelectedResistanceRow(_selectedResistance);
		}
	}
}
