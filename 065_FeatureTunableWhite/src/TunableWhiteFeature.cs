/*
 * Reads and writes a node's tunable-white settings through device memory banks and decodes the
 * replies into the inherited FeatureData tables, keyed by FeatureSet.TunableWhite entries.
 * ApplyDefaults empties the tables and queues ApplyNodeState, whose block read is decoded field by
 * field in OnMessageReceived. ResetNode and ValidateNode queue one-byte reads of a third bank;
 * their callbacks, OnValuesWritten and OnStatusReport, add rows to FlexTuneProperties. WriteValues
 * and WriteTcOffsetBytes wrap each write in an unlock before and a lock after. The TC offset
 * travels separately through ReadTcOffsetValues and OnReadCompleted.
 */
using System.Collections.Generic;

using CommLayer;
using Utility;
using NetworkLayout;

using CommLayerInterface;

/// <summary>
/// Supplies bank numbers, offsets, lengths and decode callbacks to the base layer; all results are
/// kept in the inherited FeatureData tables rather than in fields of this class.
/// </summary>
class TunableWhiteFeature : TunableWhiteLayer
{
	public TunableWhiteFeature(ICommunicationManager commManager) : base(commManager) { }
	/// <summary>
	/// Lists the two banks that the write methods below unlock and write, CodeMap.qu(110) and
	/// CodeMap.qu(111).
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>()
		{
			(ushort)CodeMap.qu(110),
			(ushort)CodeMap.qu(111)
		};
	}

	/// <summary>
	/// Clears every table that OnMessageReceived fills before any read is queued, because the
	/// decoder only adds rows; without the clear, a second apply would leave DutyCycles with 42
	/// rows instead of 21.
	/// </summary>
	internal override void ApplyDefaults( NetworkNode node )
	{
		FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
		FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
		FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
		FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
		FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
		FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolAOC].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmAOC].Clear();
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
		FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
		FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();

		// The read is passed to QueueAction as a lambda capturing node rather than called here,
		// tagged with the Values set and WriteThenRead.
		QueueAction(() => ApplyNodeState( node ), FeatureSet.TunableWhite.Values, ReadWriteStatus.WriteThenRead, node);
	}

	/// <summary>
	/// Only FlexTuneProperties is cleared, so after the reply it holds the single row added by
	/// OnValuesWritten or OnStatusReport.
	/// </summary>
	internal override void ResetNode( NetworkNode node )
	{
		FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
		QueueAction(() => WriteNodeState( node ), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.WriteThenRead, node);
	}

	/// <summary>
	/// Nothing is cleared first, so the status byte that OnStatusReport adds is appended to
	/// whatever rows FlexTuneProperties already holds.
	/// </summary>
	internal override void ValidateNode( NetworkNode node )
	{
		QueueAction(() => ReadNodeState(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.WriteThenRead, node);
	}

	/// <summary>
	/// Reads one byte at offset 0 of bank CodeMap.qu(112); OnValuesWritten then decides from that
	/// byte whether a second read is needed.
	/// </summary>
	protected override void WriteNodeState( NetworkNode node )
	{
		ReadMemoryBank((ushort)CodeMap.qu(112), (byte)0, (byte)1, OnValuesWritten, node);
	}

	/// <summary>
	/// The same one-byte read, at offset CodeMap.qu(17), that OnValuesWritten issues on its
	/// matching branch, so both paths end in OnStatusReport.
	/// </summary>
	protected override void ReadNodeState( NetworkNode node )
	{
		ReadMemoryBank((ushort)CodeMap.qu(112), (byte)CodeMap.qu(17), (byte)1, OnStatusReport, node);
	}

	/// <summary>
	/// Reads CodeMap.qu(103) bytes from offset CodeMap.qu(12); the reply must be long enough for
	/// the highest index OnMessageReceived touches, CodeMap.qu(102).
	/// </summary>
	protected override void ApplyNodeState( NetworkNode node )
	{
		ReadMemoryBank((ushort)CodeMap.qu(110), (byte)CodeMap.qu(12), (byte)CodeMap.qu(103), OnMessageReceived, node);
	}

	/// <summary>
	/// Reads two bytes, which is exactly the pair OnReadCompleted turns into one signed value.
	/// </summary>
	protected override void ReadTcOffsetValues( NetworkNode node )
	{
		ReadMemoryBank((ushort)CodeMap.qu(111), (byte)CodeMap.qu(12), (byte)2, OnReadCompleted, node);
	}

	/// <summary>
	/// Writes to the same bank and start offset that ApplyNodeState reads, so values are laid out
	/// as OnMessageReceived decodes them; the unlock must come before the write and the lock after
	/// it.
	/// </summary>
	protected override void WriteValues( byte[] values, NetworkNode node )
	{
		UnlockMemoryBank((ushort)CodeMap.qu(110), node);
		WriteMemoryBank((ushort)CodeMap.qu(110), (byte)CodeMap.qu(12), values, node);
		LockMemoryBank((ushort)CodeMap.qu(110), node);
	}

	/// <summary>
	/// The same unlock, write, lock order for bank CodeMap.qu(111) at offset CodeMap.qu(12), the
	/// region ReadTcOffsetValues reads back.
	/// </summary>
	protected override void WriteTcOffsetBytes( byte[] values, NetworkNode node )
	{
		UnlockMemoryBank((ushort)CodeMap.qu(111), node);
		WriteMemoryBank((ushort)CodeMap.qu(111), (byte)CodeMap.qu(12), values, node);
		LockMemoryBank((ushort)CodeMap.qu(111), node);
	}

	/// <summary>
	/// Each reply adds one row to each table, except DutyCycles, which gets 21, so the counts are
	/// only consistent if ApplyDefaults cleared the tables first. Most fields are two bytes
	/// combined by Conversion.ToUShort, read in the order given in each array.
	/// </summary>
	protected override void OnMessageReceived( CommunicationMessage message )
	{
		ushort coolXValue;
		ushort coolYValue;
		ushort tcPhysicalCoolestValue;
		ushort coolRatedLumensValue;
		ushort coolRatedCurrentValue;
		ushort warmXValue;
		ushort warmYValue;
		ushort tcPhysicalWarmestValue;
		ushort warmRatedLumensValue;
		ushort warmRatedCurrentValue;
		ushort coolAOCValue;
		ushort warmAOCValue;

		// The first byte, held in a variable named error, is stored as the ConfigurationMethod
		// row.
		byte error = message.Data[0];
		FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add( error );

		// The first field uses literal indices 1 and 2; every later field takes its indices from
		// CodeMap.qu.
		byte[] coolXValueTwoBytes = { message.Data[1], message.Data[2] };
		coolXValue = Conversion.ToUShort( coolXValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add( coolXValue );

		byte[] coolYValueTwoBytes = { message.Data[CodeMap.qu(11)], message.Data[CodeMap.qu(12)] };
		coolYValue = Conversion.ToUShort( coolYValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add( coolYValue );

		byte[] tcPhysicalCoolestValue2 = { message.Data[CodeMap.qu(13)], message.Data[CodeMap.qu(14)] };
		tcPhysicalCoolestValue = Conversion.ToUShort( tcPhysicalCoolestValue2 );
		FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add( tcPhysicalCoolestValue );

		byte[] coolRatedLumensValueTwoBytes = { message.Data[CodeMap.qu(15)], message.Data[CodeMap.qu(16)] };
		coolRatedLumensValue = Conversion.ToUShort( coolRatedLumensValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add( coolRatedLumensValue );

		byte[] coolRatedCurrentValueTwoBytes = { message.Data[CodeMap.qu(17)], message.Data[CodeMap.qu(18)] };
		coolRatedCurrentValue = Conversion.ToUShort( coolRatedCurrentValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add( coolRatedCurrentValue );

		byte[] warmXValueTwoBytes = { message.Data[CodeMap.qu(19)], message.Data[CodeMap.qu(20)] };
		warmXValue = Conversion.ToUShort( warmXValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add( warmXValue );

		byte[] warmYValueTwoBytes = { message.Data[CodeMap.qu(21)], message.Data[CodeMap.qu(22)] };
		warmYValue = Conversion.ToUShort( warmYValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add( warmYValue );

		byte[] tcPhysicalWarmestValue2 = { message.Data[CodeMap.qu(23)], message.Data[CodeMap.qu(24)] };
		tcPhysicalWarmestValue = Conversion.ToUShort( tcPhysicalWarmestValue2 );
		FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add( tcPhysicalWarmestValue );

		byte[] warmRatedLumensValueTwoBytes = { message.Data[CodeMap.qu(25)], message.Data[CodeMap.qu(26)] };
		warmRatedLumensValue = Conversion.ToUShort( warmRatedLumensValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add( warmRatedLumensValue );

		byte[] warmRatedCurrentValueTwoBytes = { message.Data[CodeMap.qu(27)], message.Data[CodeMap.qu(28)] };
		warmRatedCurrentValue = Conversion.ToUShort( warmRatedCurrentValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add( warmRatedCurrentValue );

		// Unlike its neighbours, this field is a single byte added as is, with no ushort
		// conversion.
		FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add( message.Data[CodeMap.qu(29)] );

		byte[] coolAOCValueTwoBytes = { message.Data[CodeMap.qu(30)], message.Data[CodeMap.qu(31)] };
		coolAOCValue = Conversion.ToUShort( coolAOCValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.CoolAOC].Rows.Add( coolAOCValue );

		// The indices between CodeMap.qu(31) and CodeMap.qu(38) are not read by this decoder.
		byte[] warmAOCValueTwoBytes = { message.Data[CodeMap.qu(38)], message.Data[CodeMap.qu(39)] };
		warmAOCValue = Conversion.ToUShort( warmAOCValueTwoBytes );
		FeatureData[FeatureSet.TunableWhite.WarmAOC].Rows.Add( warmAOCValue );

		// Each DutyCycles row has two columns: one byte, then a ushort built from the next two
		// bytes. The rows step three indices at a time from CodeMap.qu(40) to CodeMap.qu(100), for
		// example CodeMap.qu(40) paired with CodeMap.qu(41) and CodeMap.qu(42), giving (100 − 40)
		// / 3 + 1 = 21 rows.
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(40)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(41)], message.Data[CodeMap.qu(42)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(43)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(44)], message.Data[CodeMap.qu(45)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(46)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(47)], message.Data[CodeMap.qu(48)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(49)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(50)], message.Data[CodeMap.qu(51)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(52)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(53)], message.Data[CodeMap.qu(54)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(55)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(56)], message.Data[CodeMap.qu(57)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(58)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(59)], message.Data[CodeMap.qu(60)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(61)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(62)], message.Data[CodeMap.qu(63)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(64)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(65)], message.Data[CodeMap.qu(66)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(67)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(68)], message.Data[CodeMap.qu(69)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(70)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(71)], message.Data[CodeMap.qu(72)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(73)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(74)], message.Data[CodeMap.qu(75)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(76)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(77)], message.Data[CodeMap.qu(78)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(79)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(80)], message.Data[CodeMap.qu(81)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(82)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(83)], message.Data[CodeMap.qu(84)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(85)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(86)], message.Data[CodeMap.qu(87)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(88)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(89)], message.Data[CodeMap.qu(90)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(91)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(92)], message.Data[CodeMap.qu(93)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(94)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(95)], message.Data[CodeMap.qu(96)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(97)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(98)], message.Data[CodeMap.qu(99)] } ) );
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add( message.Data[CodeMap.qu(100)], Conversion.ToUShort( new byte[] { message.Data[CodeMap.qu(101)], message.Data[CodeMap.qu(102)] } ) );
	}

	/// <summary>
	/// Conversion.ToShort keeps the offset signed, so it can be negative, unlike the ushort fields
	/// above. TcOffset is not cleared by any method here, so repeated reads append more rows.
	/// </summary>
	protected override void OnReadCompleted( CommunicationMessage message )
	{
		byte[] offset = { message.Data[0], message.Data[1] };
		short tcOffset = Conversion.ToShort( offset );
		FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add( tcOffset );
	}

	/// <summary>
	/// Inspects the byte read at offset 0 by WriteNodeState. On a match it reads the status byte
	/// for message.Node; otherwise it records 0. Either way, FlexTuneProperties gets one row per
	/// call.
	/// </summary>
	protected override void OnValuesWritten( CommunicationMessage message )
	{
		byte flexId = message.Data[0];
		if( flexId == CodeMap.qu(17) )
		{
			ReadMemoryBank((ushort)CodeMap.qu(112), (byte)CodeMap.qu(17), (byte)1, OnStatusReport, message.Node);
		}
		else
		{
			FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add( 0 );
		}
	}

	/// <summary>
	/// Stores the raw status byte with no decoding, one row per reply.
	/// </summary>
	protected override void OnStatusReport( CommunicationMessage message )
	{
		FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add( message.Data[0] );
	}
}
