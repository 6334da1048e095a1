/*
 * Reads and writes a node's occupancy and daylight settings, which are split across two memory
 * banks: one holds four timing values and the other holds three on/off flags. InterpretReadMessage
 * requests both banks and passes HandleMessage as the callback. HandleMessage decodes whichever
 * bank a reply names into a shared DaylightSettings object. Once that object reports both parts
 * received, one row is added with all seven values. ApplySettings works the other way, encoding
 * values into the same byte positions and writing each bank between an unlock and a lock.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class OccupancyConfigurator : OccupancyDaylightScriptBase {

	private DaylightSettings _occupancyDaylightData;

	internal OccupancyConfigurator(ICommunicationManager commManager) : base(commManager) {}
	
	
	/// <summary>
	/// Provides the banks used by the feature.
	/// </summary>
	/// <returns>The memory banks used by the feature.</returns>
	public override List<ushort> UsedMemoryBanks () {
		// These two bank ids are the same ones read in InterpretReadMessage and written in
		// ApplySettings.
		return new List<ushort> () {
			(ushort)ConstantProvider.nq(13), 
			(ushort)ConstantProvider.nq(14) 
		};
	}
	
	protected override void InterpretReadMessage(NetworkNode node) {
		// A fresh object clears both received-flags, so a row needs both replies from this read.
		// HandleMessage dereferences this field, so this method must run before any reply arrives.
		_occupancyDaylightData = new DaylightSettings ();
		
		// request timing bank
		ReadMemoryBank ((ushort)ConstantProvider.nq(13), (byte)ConstantProvider.nq(7), (byte)ConstantProvider.nq(7), HandleMessage, node);
		// request update of occupancy and daylight sensor bank
		ReadMemoryBank ((ushort)ConstantProvider.nq(14), (byte)ConstantProvider.nq(7), (byte)ConstantProvider.nq(6), HandleMessage, node);
		
	}
	
	
	protected override void ApplySettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node) {
		
		// Slots not assigned below stay zero, because new byte arrays are zero-filled, and they
		// are written that way.
		byte[] values = new byte[ConstantProvider.nq(7)];
		// The (byte) casts keep only the low 8 bits, so 300 is written as 44. These indices must
		// match the ones read back in HandleMessage.
		values [ConstantProvider.nq(2)] = (byte)holdTime;
		values [ConstantProvider.nq(0)] = (byte)prolongTime;
		values [ConstantProvider.nq(1)] = (byte)graceFading;
		values [ConstantProvider.nq(6)] = (byte)backgroundLightLevel;
		
		// write register settings
		UnlockMemoryBank ((ushort)ConstantProvider.nq(13), node);
		// Each bank is written between its own unlock and lock, the timing bank first and then the
		// flag bank.
		WriteMemoryBank ((ushort)ConstantProvider.nq(13), (byte)ConstantProvider.nq(7), values, node);
		LockMemoryBank ((ushort)ConstantProvider.nq(13), node);
		
		// toggle flags
		values = new byte[ConstantProvider.nq(6)];
		// Each flag is stored as one of two byte codes. HandleMessage reads a flag as true only
		// when the byte equals the code written for true, so any other byte decodes as false.
		values [ConstantProvider.nq(2)] = (byte)(ledIndicator ? ConstantProvider.nq(0) : ConstantProvider.nq(2));
		values [ConstantProvider.nq(0)] = (byte)(occupancy ? ConstantProvider.nq(0) : ConstantProvider.nq(2));
		values [ConstantProvider.nq(1)] = (byte)(daylightBasedControl ? ConstantProvider.nq(0) : ConstantProvider.nq(2));
		
		// write modified settings
		UnlockMemoryBank ((ushort)ConstantProvider.nq(14), node);
		WriteMemoryBank ((ushort)ConstantProvider.nq(14), (byte)ConstantProvider.nq(7), values, node);
		LockMemoryBank ((ushort)ConstantProvider.nq(14), node);
	}


 	protected override void HandleMessage(CommunicationMessage message) {
		int holdTime = 0, prolongTime = 0, graceFading = 0, backgroundLightLevel = 0;
		bool ledIndicator = false, occupancy = false, daylightBasedControl = false;

		// The DC field names the bank a reply came from. A reply matching neither bank leaves the
		// stored settings untouched but still reaches the completeness check below.
		if (message.DC == ConstantProvider.nq(13)) {
			holdTime = message.Data [ConstantProvider.nq(2)];
			prolongTime = message.Data [ConstantProvider.nq(0)];
			graceFading = message.Data [ConstantProvider.nq(1)];
			backgroundLightLevel = message.Data [ConstantProvider.nq(6)];
			// save the values received
			_occupancyDaylightData.ApplyTimings (holdTime, prolongTime, graceFading, backgroundLightLevel);
		}
		
		if (message.DC == ConstantProvider.nq(14)) {
			ledIndicator = message.Data[ConstantProvider.nq(2)] == ConstantProvider.nq(0);
			occupancy = message.Data[ConstantProvider.nq(0)] == ConstantProvider.nq(0);
			daylightBasedControl = message.Data[ConstantProvider.nq(1)] == ConstantProvider.nq(0);
			// save the values received
			_occupancyDaylightData.ApplyFlags(ledIndicator, occupancy, daylightBasedControl);
		}

		
		// Replies may arrive in either order. The first one only stores its half, and the row is
		// added once the second completes the set.
		if (_occupancyDaylightData.IsTimingReceived 
			&& _occupancyDaylightData.IsFlagsReceived) {
			AddRow (_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, 
			     _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, 
			     _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, 
			     _occupancyDaylightData.DaylightBasedControl);
		}

	}
	
	
	/// <summary>
	/// Collects the two halves of one read. The setters are private, so values change only through
	/// ApplyTimings and ApplyFlags, and each of these also marks its half as received.
	/// </summary>
	internal class DaylightSettings {

		/// <summary>
		/// Received data.
		/// </summary>
		public int HoldTime { 
			get; 
			private set; 
		}
		
		public int ProlongTime { 
			get; 
			private set; 
		}
		
		public int GraceFading { 
			get; 
			private set; 
		}
		
		public int BackgroundLightLevel { 
			get; 
			private set; 
		}
		
		public bool LedIndicator { 
			get; 
			private set; 
		}
		
		public bool Occupancy { 
			get; 
			private set; 
		}
		
		public bool DaylightBasedControl { 
			get; 
			private set; 
		}
		
		public bool IsTimingReceived { 
			get; 
			private set; 
		}
		
		public bool IsFlagsReceived { 
			get; 
			private set; 
		}
		
		public void ApplyTimings (int holdTime, int prolongTime, int graceFading, int backgroundLightLevel) { // 4 Bytes
			// Incoming data
			this.HoldTime = holdTime;
			this.ProlongTime = prolongTime;
			this.GraceFading = graceFading;
			this.BackgroundLightLevel = backgroundLightLevel;
			// The received-flag comes from comparing that constant with zero. HandleMessage adds a
			// row only when this and IsFlagsReceived are both true.
			this.IsTimingReceived = ConstantProvider.nq(0) != 0;

		}
		
		public void ApplyFlags (bool ledIndicator, bool occupancy, bool daylightBasedControl) { // 3 Bytes
			// Incoming data
			this.LedIndicator = ledIndicator;
			this.Occupancy = occupancy;
			this.DaylightBasedControl = daylightBasedControl;
			this.IsFlagsReceived = ConstantProvider.nq(0) != 0;
		}
	}
	
	
}
