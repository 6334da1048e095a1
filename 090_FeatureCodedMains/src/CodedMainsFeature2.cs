/*
 * Reads and writes one node's feature settings through a single memory bank, the one given by
 * ConstantTable.nd(6), using the read, write, unlock and lock calls of CodedMainsFeature. Each
 * read passes an offset, a length and a callback, and the callbacks decode message.Data into rows
 * of FeatureData. Each write runs between an unlock and a lock of that bank, with one-byte
 * payloads built by SingleByte. The enabled and override flags use opposite byte encodings, and
 * the read callbacks mirror each encoding.
 */
using System.Collections.Generic;
using CommLayer;
using Utility;
using CommLayerInterface;
using NetworkLayout;

class CodedMainsFeature2 : CodedMainsFeature
{
	public CodedMainsFeature2(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// Every read and write in this class uses the nd(6) bank, so a change to that bank must also
	/// be made here.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>()
		{
			(ushort)ConstantTable.nd(6),
		};
	}

	protected override void ReadEnabledState(NetworkLayout.NetworkNode node)
	{
		// Reads nd(1) bytes at offset nd(5), the same offset WriteEnabledState writes, and hands
		// the reply to OnEnabledStateRead.
		ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), (byte)ConstantTable.nd(1), OnEnabledStateRead, node);
	}

	protected override void WriteEnabledState(bool enabled, NetworkLayout.NetworkNode node)
	{
		// True is stored as nd(1) and false as nd(0). OnEnabledStateRead treats only a byte equal
		// to nd(1) as enabled, so any other stored value reads back as false.
		byte stateByte = (byte)(enabled ? ConstantTable.nd(1) : ConstantTable.nd(0));
		{
			// The write sits between an unlock and a lock of the same bank, in that order.
			UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
			WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), SingleByte(stateByte), node);
			LockMemoryBank((ushort)ConstantTable.nd(6), node);
		}
	}

	protected override void ReadOverrideState(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), (byte)ConstantTable.nd(1), OnOverrideStateRead, node);
	}

	protected override void WriteOverrideState(bool isOverridden, NetworkLayout.NetworkNode node)
	{
		// This encoding is the reverse of the enabled flag: overridden is stored as nd(0) and not
		// overridden as nd(1). OnOverrideStateRead returns true only for nd(0).
		byte stateByte = (byte)(isOverridden ? ConstantTable.nd(0) : ConstantTable.nd(1));
		{
			UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
			WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), SingleByte(stateByte), node);
			LockMemoryBank((ushort)ConstantTable.nd(6), node);
		}
	}

	protected override void ReadValues(NetworkLayout.NetworkNode node)
	{
		// Reads one block of nd(9) bytes starting at offset nd(8), the offset WriteFadeTime
		// writes. OnValuesRead splits this block by index into the separate settings.
		ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), (byte)ConstantTable.nd(9), OnValuesRead, node);
	}

	protected override void WriteValues(System.Collections.Generic.Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
	{
		// The whole batch is unlocked once here. The private Write helpers neither unlock nor
		// lock, so they depend on this bracket. Each key looked up in values must exist: a missing
		// key throws KeyNotFoundException after the unlock and any earlier writes, and the lock at
		// the end is not reached.
		UnlockMemoryBank((ushort)ConstantTable.nd(6), node);

		WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
		WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
		WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
		WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);

		// Each scene's bank offset is passed in by this call rather than fixed inside the helper.
		WriteScene(values[FeatureSet.CodedMains.Scene0], (byte)ConstantTable.nd(10), node);
		WriteScene(values[FeatureSet.CodedMains.Scene1], (byte)ConstantTable.nd(11), node);
		WriteScene(values[FeatureSet.CodedMains.Scene2], (byte)ConstantTable.nd(12), node);
		WriteScene(values[FeatureSet.CodedMains.Scene3], (byte)ConstantTable.nd(13), node);
		WriteScene(values[FeatureSet.CodedMains.Scene4], (byte)ConstantTable.nd(14), node);
		WriteScene(values[FeatureSet.CodedMains.Scene5], (byte)ConstantTable.nd(15), node);
		WriteScene(values[FeatureSet.CodedMains.Scene6], (byte)ConstantTable.nd(16), node);
		WriteScene(values[FeatureSet.CodedMains.Scene7], (byte)ConstantTable.nd(9), node);
		WriteScene(values[FeatureSet.CodedMains.Scene8], (byte)ConstantTable.nd(17), node);
		WriteScene(values[FeatureSet.CodedMains.Scene9], (byte)ConstantTable.nd(18), node);
		WriteScene(values[FeatureSet.CodedMains.Scene10], (byte)ConstantTable.nd(19), node);
		WriteScene(values[FeatureSet.CodedMains.Scene11], (byte)ConstantTable.nd(20), node);
		WriteScene(values[FeatureSet.CodedMains.Scene12], (byte)ConstantTable.nd(21), node);

		LockMemoryBank((ushort)ConstantTable.nd(6), node);
	}

	/// <summary>
	/// Builds an array of length nd(1) with the value at index nd(0). Every single-setting write in
	/// this class uses this payload shape.
	/// </summary>
	private static byte[] SingleByte(byte value)
	{
		byte[] data = new byte[ConstantTable.nd(1)];
		data[ConstantTable.nd(0)] = value;
		return data;
	}

	private void WriteFadeTime(byte fadeTime, NetworkLayout.NetworkNode node)
	{
		WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), SingleByte(fadeTime), node);
	}

	private void WriteFastFadeTime(byte fastFadeTime, NetworkLayout.NetworkNode node)
	{
		WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(22), SingleByte(fastFadeTime), node);
	}

	private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkLayout.NetworkNode node)
	{
		WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(23), SingleByte(fallbackDetectionTime), node);
	}

	private void WritePowerOnLevel(byte dimPercentage, NetworkLayout.NetworkNode node)
	{
		WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(24), SingleByte(dimPercentage), node);
	}

	/// <summary>
	/// Unlike the other helpers, this one takes its offset from the caller, so WriteValues decides
	/// where each scene is written.
	/// </summary>
	private void WriteScene(byte dimPercentage, byte address, NetworkLayout.NetworkNode node)
	{
		WriteMemoryBank((ushort)ConstantTable.nd(6), address, SingleByte(dimPercentage), node);
	}

	private void OnEnabledStateRead(CommunicationMessage message)
	{
		// Appends a row instead of replacing one, so each read adds another entry to the Enabled
		// table.
		FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[ConstantTable.nd(0)] == ConstantTable.nd(1));
	}

	private void OnOverrideStateRead(CommunicationMessage message)
	{
		FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[ConstantTable.nd(0)] == ConstantTable.nd(0));
	}

	private void OnValuesRead(CommunicationMessage message)
	{
		// The indices into message.Data are positions within the block read from offset nd(8), not
		// bank offsets. A setting's index here and its write offset must therefore stay in step.
		FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[ConstantTable.nd(0)]);
		{
			FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[ConstantTable.nd(1)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[ConstantTable.nd(4)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[ConstantTable.nd(25)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[ConstantTable.nd(5)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[ConstantTable.nd(7)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[ConstantTable.nd(8)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[ConstantTable.nd(22)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[ConstantTable.nd(23)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[ConstantTable.nd(24)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[ConstantTable.nd(10)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[ConstantTable.nd(11)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[ConstantTable.nd(12)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[ConstantTable.nd(13)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[ConstantTable.nd(14)]);
		}
		{
			FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[ConstantTable.nd(15)]);
		}
		{
			// message.Data must hold at least as many bytes as the largest index used here, or the
			// indexing throws.
			FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[ConstantTable.nd(16)]);
		}
	}
}
