// Stand-in for the IOLab DALI library's public API; see IOLab.Dali.csproj.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IOLab.Dali;
using IOLab.Generic;

namespace IOLab
{
	public enum BusResults
	{
		Ok,
		Fail
	}
}

namespace IOLab.Dali
{
	public enum BusStatus
	{
		Stopped,
		Running
	}

	/// <summary>Result of one command on the bus.</summary>
	public enum DaliResults
	{
		Ok = 0,
		Correct = Ok,
		NoDataAvail,
		RecvTimeout,
		Collision
	}

	public enum DaliCommandType
	{
		DirectArcPower,
		Command,
		Configuration,
		Query,
		Special,
		SpecialQuery
	}

	/// <summary>Address bytes of short addresses, groups and broadcast (selector bit clear).</summary>
	public enum DaliAddress : byte
	{
		A0 = 0x00, A1 = 0x02, A2 = 0x04, A3 = 0x06, A4 = 0x08, A5 = 0x0A, A6 = 0x0C, A7 = 0x0E,
		A8 = 0x10, A9 = 0x12, A10 = 0x14, A11 = 0x16, A12 = 0x18, A13 = 0x1A, A14 = 0x1C, A15 = 0x1E,
		A16 = 0x20, A17 = 0x22, A18 = 0x24, A19 = 0x26, A20 = 0x28, A21 = 0x2A, A22 = 0x2C, A23 = 0x2E,
		A24 = 0x30, A25 = 0x32, A26 = 0x34, A27 = 0x36, A28 = 0x38, A29 = 0x3A, A30 = 0x3C, A31 = 0x3E,
		A32 = 0x40, A33 = 0x42, A34 = 0x44, A35 = 0x46, A36 = 0x48, A37 = 0x4A, A38 = 0x4C, A39 = 0x4E,
		A40 = 0x50, A41 = 0x52, A42 = 0x54, A43 = 0x56, A44 = 0x58, A45 = 0x5A, A46 = 0x5C, A47 = 0x5E,
		A48 = 0x60, A49 = 0x62, A50 = 0x64, A51 = 0x66, A52 = 0x68, A53 = 0x6A, A54 = 0x6C, A55 = 0x6E,
		A56 = 0x70, A57 = 0x72, A58 = 0x74, A59 = 0x76, A60 = 0x78, A61 = 0x7A, A62 = 0x7C, A63 = 0x7E,
		G0 = 0x80, G1 = 0x82, G2 = 0x84, G3 = 0x86, G4 = 0x88, G5 = 0x8A, G6 = 0x8C, G7 = 0x8E,
		G8 = 0x90, G9 = 0x92, G10 = 0x94, G11 = 0x96, G12 = 0x98, G13 = 0x9A, G14 = 0x9C, G15 = 0x9E,
		BROADCAST = 0xFE,
	}

	/// <summary>
	/// Command ids: the opcode for commands to an address, 256 + n for the n-th special command
	/// (0xA1 + 2n), device type &lt;&lt; 16 + opcode for application extended commands, -1 for
	/// direct arc power.
	/// </summary>
	public enum DaliCommands
	{
		LC_DIRECT_ARC_POWER = -1,
		RESET = 0x20,
		ACTUAL_LEVEL_TO_DTR = 0x21,
		DTR_TO_MAX_LEVEL = 0x2A,
		DTR_TO_MIN_LEVEL = 0x2B,
		DTR_TO_SYSTEM_FAIL_LEVEL = 0x2C,
		DTR_TO_POWER_ON_LEVEL = 0x2D,
		DTR_TO_FADE_TIME = 0x2E,
		DTR_TO_FADE_RATE = 0x2F,
		STORE_DTR_AS_SHORT_ADDRESS = 0x80,
		SET_SHORT_ADDRESS = STORE_DTR_AS_SHORT_ADDRESS,
		ENABLE_WRITE_MEMORY = 0x81,
		QUERY_CONTROL_GEAR = 0x91,
		QUERY_MISSING_SHORT_ADDRESS = 0x96,
		GET_DTR = 0x98,
		GET_DTR1 = 0x9C,
		GET_DTR2 = 0x9D,
		LC_QUERY_ACTUAL_LEVEL = 0xA0,
		QUERY_RANDOM_ADDRESS_H = 0xC2,
		QUERY_RANDOM_ADDRESS_M = 0xC3,
		QUERY_RANDOM_ADDRESS_L = 0xC4,
		READ_MEMORY_LOCATION = 0xC5,
		TERMINATE = 0x100,
		DATA_TRANSFER_REGISTER = 0x101,
		DTR0 = DATA_TRANSFER_REGISTER,
		SET_DTR = DATA_TRANSFER_REGISTER,
		INITIALISE = 0x102,
		RANDOMISE = 0x103,
		COMPARE = 0x104,
		WITHDRAW = 0x105,
		SEARCH_ADDRESS_H = 0x108,
		SEARCH_ADDRESS_M = 0x109,
		SEARCH_ADDRESS_L = 0x10A,
		PROGRAM_SHORT_ADDRESS = 0x10B,
		QUERY_SHORT_ADDRESS = 0x10D,
		ENABLE_DEVICE_TYPE = 0x110,
		DATA_TRANSFER_REGISTER_1 = 0x111,
		SET_DTR1 = DATA_TRANSFER_REGISTER_1,
		DATA_TRANSFER_REGISTER_2 = 0x112,
		SET_DTR2 = DATA_TRANSFER_REGISTER_2,
		WRITE_MEMORY_LOCATION = 0x113,
		CTRLD_RESET = 0x100E0,
		CTRLD_INHIBIT = 0x100E1,
		CTRLD_RELIGHT = 0x100E2,
		CTRLD_START_FUNC_TEST = 0x100E3,
		CTRLD_START_DURATION_TEST = 0x100E4,
		CTRLD_STOP_TEST = 0x100E5,
		TEST_DELAY_TIME_HIGH = 0x100EA,
		TEST_DELAY_TIME_LOW = 0x100EB,
		FUNC_TEST_INTERVAL = 0x100EC,
		DUR_TEST_INTERVAL = 0x100ED,
		TEST_EXEC_TIMEOUT = 0x100EE,
		PROLONG_TIME = 0x100EF
	}

	/// <summary>An interface to a DALI bus.</summary>
	public interface IDali
	{
		BusStatus BusStatus { get; }

		string ResourceDescription { get; }

		BusResults Start();

		BusResults Stop();
	}

	/// <summary>The simulated DALIBuster2 USB interface, plugged into the bus of DALI_BUS_FILE.</summary>
	public sealed class DaliBuster2Dali : IDali
	{
		internal const string Description = "USB DALIBuster2";

		internal DaliBuster2Dali(int deviceId)
		{
			DeviceId = deviceId;
		}

		public int DeviceId { get; }

		public BusStatus BusStatus { get; private set; }

		public string ResourceDescription => Description;

		internal DaliBus Bus { get; private set; }

		public BusResults Start()
		{
			Bus = DaliBus.Open();
			if (Bus == null)
			{
				Logger.Instance.Write(Severity.Error, Description, "No bus: " + DaliBus.FileVariable + " names no file");
				return BusResults.Fail;
			}

			BusStatus = BusStatus.Running;
			Logger.Instance.Write(Severity.Info, Description, "Started");
			return BusResults.Ok;
		}

		public BusResults Stop()
		{
			BusStatus = BusStatus.Stopped;
			Logger.Instance.Write(Severity.Info, Description, "Stopped");
			return BusResults.Ok;
		}
	}

	public sealed class DaliFactory
	{
		public static DaliFactory Instance { get; } = new DaliFactory();

		/// <summary>The interface a description names; the simulation has one DALIBuster2.</summary>
		public IDali GetIDali(string resourceDescription)
		{
			return resourceDescription != null && resourceDescription.IndexOf("DALIBuster2", StringComparison.OrdinalIgnoreCase) >= 0
				? new DaliBuster2Dali(1)
				: null;
		}
	}

	public class DaliSettings
	{
		public string SelectedInterface { get; set; }
	}

	/// <summary>A DALI command: Address and Opcode are the variable bytes of its frame, Value the answer.</summary>
	public interface IDaliObject
	{
		byte Address { get; set; }

		byte Opcode { get; set; }

		byte Value { get; }

		DaliResults Read(IDali dali);

		DaliResults Write(IDali dali);
	}

	public class DaliObjectBase : IDaliObject
	{
		public const byte BROADCAST_ADDRESS = 0xFF;

		public DaliObjectBase(DaliCommands command)
		{
			Command = command;
			Address = DefaultAddress;
		}

		/// <summary>The address new commands go to until one is set.</summary>
		public static byte DefaultAddress { get; set; } = BROADCAST_ADDRESS;

		public DaliCommands Command { get; }

		public DaliCommandType Type
		{
			get
			{
				var id = (int)Command;
				if (id < 0)
				{
					return DaliCommandType.DirectArcPower;
				}

				if (id >= 0x100 && id < 0x10000)
				{
					var first = (byte)(0xA1 + 2 * (id - 0x100));
					return first == 0xA9 || first == 0xBB ? DaliCommandType.SpecialQuery
						: DaliBus.IsConfiguration(first, 0) ? DaliCommandType.Configuration : DaliCommandType.Special;
				}

				var opcode = (byte)id;
				if (id < 0x100 && DaliBus.IsConfiguration(1, opcode))
				{
					return DaliCommandType.Configuration;
				}

				return opcode >= 0x90 && opcode <= 0xC5 || opcode >= 0xF0 ? DaliCommandType.Query : DaliCommandType.Command;
			}
		}

		public byte Address { get; set; }

		public byte Opcode { get; set; }

		public byte Value { get; private set; }

		/// <summary>Sends the command and reads the answer.</summary>
		public DaliResults Read(IDali dali)
		{
			return Send(dali, true);
		}

		/// <summary>Sends the command; configuration commands go out twice.</summary>
		public DaliResults Write(IDali dali)
		{
			return Send(dali, false);
		}

		private DaliResults Send(IDali dali, bool read)
		{
			var bus = (dali as DaliBuster2Dali)?.Bus;
			if (bus == null || dali.BusStatus != BusStatus.Running)
			{
				return DaliResults.RecvTimeout;
			}

			var id = (int)Command;
			byte first = id < 0 ? (byte)(Address & 0xFE) : id >= 0x100 && id < 0x10000 ? (byte)(0xA1 + 2 * (id - 0x100)) : (byte)(Address | 1);
			var second = id < 0 || id >= 0x100 && id < 0x10000 ? Opcode : (byte)id;
			if (id >= 0x10000)
			{
				bus.Send(0xC1, (byte)(id >> 16), out _);
			}

			var result = bus.Send(first, second, out var value);
			if (!read && Type == DaliCommandType.Configuration)
			{
				result = bus.Send(first, second, out value);
			}

			Value = value;
			return read ? result : DaliResults.Ok;
		}
	}

	public sealed class Dali_TERMINATE : DaliObjectBase { public Dali_TERMINATE() : base(DaliCommands.TERMINATE) { } }
	public sealed class Dali_INITIALISE : DaliObjectBase { public Dali_INITIALISE() : base(DaliCommands.INITIALISE) { } }
	public sealed class Dali_RANDOMISE : DaliObjectBase { public Dali_RANDOMISE() : base(DaliCommands.RANDOMISE) { } }
	public sealed class Dali_COMPARE : DaliObjectBase { public Dali_COMPARE() : base(DaliCommands.COMPARE) { } }
	public sealed class Dali_WITHDRAW : DaliObjectBase { public Dali_WITHDRAW() : base(DaliCommands.WITHDRAW) { } }
	public sealed class Dali_SEARCH_ADDRESS_H : DaliObjectBase { public Dali_SEARCH_ADDRESS_H() : base(DaliCommands.SEARCH_ADDRESS_H) { } }
	public sealed class Dali_SEARCH_ADDRESS_M : DaliObjectBase { public Dali_SEARCH_ADDRESS_M() : base(DaliCommands.SEARCH_ADDRESS_M) { } }
	public sealed class Dali_SEARCH_ADDRESS_L : DaliObjectBase { public Dali_SEARCH_ADDRESS_L() : base(DaliCommands.SEARCH_ADDRESS_L) { } }
	public sealed class Dali_PROGRAM_SHORT_ADDRESS : DaliObjectBase { public Dali_PROGRAM_SHORT_ADDRESS() : base(DaliCommands.PROGRAM_SHORT_ADDRESS) { } }
	public sealed class Dali_QUERY_SHORT_ADDRESS : DaliObjectBase { public Dali_QUERY_SHORT_ADDRESS() : base(DaliCommands.QUERY_SHORT_ADDRESS) { } }
	public sealed class Dali_QUERY_RANDOM_ADDRESS_H : DaliObjectBase { public Dali_QUERY_RANDOM_ADDRESS_H() : base(DaliCommands.QUERY_RANDOM_ADDRESS_H) { } }
	public sealed class Dali_QUERY_RANDOM_ADDRESS_M : DaliObjectBase { public Dali_QUERY_RANDOM_ADDRESS_M() : base(DaliCommands.QUERY_RANDOM_ADDRESS_M) { } }
	public sealed class Dali_QUERY_RANDOM_ADDRESS_L : DaliObjectBase { public Dali_QUERY_RANDOM_ADDRESS_L() : base(DaliCommands.QUERY_RANDOM_ADDRESS_L) { } }
	public sealed class Dali_DATA_TRANSFER_REGISTER : DaliObjectBase { public Dali_DATA_TRANSFER_REGISTER() : base(DaliCommands.DATA_TRANSFER_REGISTER) { } }
	public sealed class Dali_DTR0 : DaliObjectBase { public Dali_DTR0() : base(DaliCommands.DTR0) { } }
	public sealed class Dali_DATA_TRANSFER_REGISTER_1 : DaliObjectBase { public Dali_DATA_TRANSFER_REGISTER_1() : base(DaliCommands.DATA_TRANSFER_REGISTER_1) { } }
	public sealed class Dali_DATA_TRANSFER_REGISTER_2 : DaliObjectBase { public Dali_DATA_TRANSFER_REGISTER_2() : base(DaliCommands.DATA_TRANSFER_REGISTER_2) { } }
	public sealed class Dali_STORE_DTR_AS_SHORT_ADDRESS : DaliObjectBase { public Dali_STORE_DTR_AS_SHORT_ADDRESS() : base(DaliCommands.STORE_DTR_AS_SHORT_ADDRESS) { } }
	public sealed class Dali_SET_SHORT_ADDRESS : DaliObjectBase { public Dali_SET_SHORT_ADDRESS() : base(DaliCommands.SET_SHORT_ADDRESS) { } }
	public sealed class Dali_QUERY_CONTROL_GEAR : DaliObjectBase { public Dali_QUERY_CONTROL_GEAR() : base(DaliCommands.QUERY_CONTROL_GEAR) { } }
	public sealed class Dali_QUERY_MISSING_SHORT_ADDRESS : DaliObjectBase { public Dali_QUERY_MISSING_SHORT_ADDRESS() : base(DaliCommands.QUERY_MISSING_SHORT_ADDRESS) { } }
	public sealed class Dali_RESET : DaliObjectBase { public Dali_RESET() : base(DaliCommands.RESET) { } }
	public sealed class Dali_ENABLE_WRITE_MEMORY : DaliObjectBase { public Dali_ENABLE_WRITE_MEMORY() : base(DaliCommands.ENABLE_WRITE_MEMORY) { } }
	public sealed class Dali_READ_MEMORY_LOCATION : DaliObjectBase { public Dali_READ_MEMORY_LOCATION() : base(DaliCommands.READ_MEMORY_LOCATION) { } }
	public sealed class Dali_WRITE_MEMORY_LOCATION : DaliObjectBase { public Dali_WRITE_MEMORY_LOCATION() : base(DaliCommands.WRITE_MEMORY_LOCATION) { } }

	public static class DaliUtils
	{
		/// <summary>The command of a DaliCommands name, or null.</summary>
		public static DaliObjectBase Convert(string commandName)
		{
			return Enum.IsDefined(typeof(DaliCommands), commandName)
				? new DaliObjectBase((DaliCommands)Enum.Parse(typeof(DaliCommands), commandName))
				: null;
		}

		/// <summary>The command a forward frame holds, or null for a reserved first byte.</summary>
		public static DaliObjectBase Convert(byte address, byte command)
		{
			if (DaliBus.IsSpecial(address))
			{
				return new DaliObjectBase((DaliCommands)(0x100 + (address - 0xA1) / 2)) { Opcode = command };
			}

			if (address >= 0xA0 && address < 0xFC)
			{
				return null;
			}

			return (address & 1) == 0
				? new DaliObjectBase(DaliCommands.LC_DIRECT_ARC_POWER) { Address = address, Opcode = command }
				: new DaliObjectBase((DaliCommands)command) { Address = address };
		}

		/// <summary>The address a command goes to; false for special commands, which go to all.</summary>
		public static bool GetDaliAddress(IDaliObject command, ref DaliAddress address)
		{
			var type = (command as DaliObjectBase)?.Type;
			if (type == DaliCommandType.Special || type == DaliCommandType.SpecialQuery
				|| type == DaliCommandType.Configuration && (int)((DaliObjectBase)command).Command >= 0x100)
			{
				return false;
			}

			address = (DaliAddress)(command.Address & 0xFE);
			return true;
		}

		public static IDaliObject SetOpcode(IDaliObject command, byte opcode)
		{
			command.Opcode = opcode;
			return command;
		}

		public static IDaliObject SetAddress(IDaliObject command, byte address)
		{
			command.Address = address;
			return command;
		}
	}

	public class CommissioningEventArgs : EventArgs
	{
		public DaliAddress LastDaliAddressFound { get; set; }

		public int NumberOfFoundDevices { get; set; }
	}

	/// <summary>The library's own commissioning: a random address search giving each gear found a free short address.</summary>
	public sealed class DaliFunctional
	{
		private readonly IDali _dali;

		public DaliFunctional(IDali dali)
		{
			_dali = dali;
		}

		public event EventHandler<CommissioningEventArgs> CommissioningStatusEvent;

		/// <summary>
		/// readdressAll deletes every short address first, otherwise only gear without one take part.
		/// The simulation asks no questions (confirmEach); with verify each new address is read back.
		/// </summary>
		public void StartCommissioning(bool readdressAll, bool confirmEach, bool verify, ref DaliAddress[] addresses)
		{
			var used = new HashSet<int>();
			if (readdressAll)
			{
				DaliUtils.SetOpcode(new Dali_DTR0(), 0xFF).Write(_dali);
				DaliUtils.SetAddress(new Dali_SET_SHORT_ADDRESS(), DaliObjectBase.BROADCAST_ADDRESS).Write(_dali);
			}
			else
			{
				for (var shortAddress = 0; shortAddress < 64; shortAddress++)
				{
					if (DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), (byte)(shortAddress << 1)).Read(_dali) != DaliResults.NoDataAvail)
					{
						used.Add(shortAddress);
					}
				}
			}

			var found = new List<DaliAddress>();
			new Dali_TERMINATE().Write(_dali);
			DaliUtils.SetOpcode(new Dali_INITIALISE(), 0xFF).Write(_dali);
			new Dali_RANDOMISE().Write(_dali);
			while (Compare(0xFFFFFF))
			{
				uint low = 0, high = 0xFFFFFF;
				while (low < high)
				{
					var middle = (low + high) / 2;
					if (Compare(middle))
					{
						high = middle;
					}
					else
					{
						low = middle + 1;
					}
				}

				var free = Enumerable.Range(0, 64).FirstOrDefault(a => !used.Contains(a));
				if (used.Contains(free))
				{
					break;
				}

				Compare(low);
				DaliUtils.SetOpcode(new Dali_PROGRAM_SHORT_ADDRESS(), (byte)(free << 1 | 1)).Write(_dali);
				var query = new Dali_QUERY_SHORT_ADDRESS();
				if (!verify || query.Read(_dali) == DaliResults.Ok && query.Value == (free << 1 | 1))
				{
					used.Add(free);
					found.Add((DaliAddress)(free << 1));
					CommissioningStatusEvent?.Invoke(this, new CommissioningEventArgs { LastDaliAddressFound = (DaliAddress)(free << 1), NumberOfFoundDevices = found.Count });
				}

				new Dali_WITHDRAW().Write(_dali);
			}

			new Dali_TERMINATE().Write(_dali);
			addresses = found.ToArray();
		}

		/// <summary>Sets the search address and tells whether any gear's random address is at or below it.</summary>
		private bool Compare(uint searchAddress)
		{
			DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_H(), (byte)(searchAddress >> 16)).Write(_dali);
			DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_M(), (byte)(searchAddress >> 8)).Write(_dali);
			DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_L(), (byte)searchAddress).Write(_dali);
			var result = new Dali_COMPARE().Read(_dali);
			return result == DaliResults.Ok || result == DaliResults.Collision;
		}
	}
}

namespace IOLab.UI_Elements
{
	public static class Dialogs
	{
		/// <summary>
		/// The interface selection. The simulation shows no window: it offers the one simulated
		/// DALIBuster2 while DALI_BUS_FILE names a bus, and choosing it is all a user could do.
		/// </summary>
		public static DialogResult DaliSelectionDialog(string settingsFile, ref IDali dali)
		{
			if (DaliBus.Open() == null)
			{
				return DialogResult.Cancel;
			}

			dali = DaliFactory.Instance.GetIDali(DaliBuster2Dali.Description);
			return DialogResult.OK;
		}
	}
}
