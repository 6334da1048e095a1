// Simulated DALI bus behind the stand-in interface; see IOLab.Dali.csproj.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using IOLab.Generic;

[assembly: InternalsVisibleTo("IOLab.DaliBuster2")]

namespace IOLab.Dali
{
	/// <summary>One frame seen on the bus: two bytes forward, one byte backward, none on a collision.</summary>
	internal sealed class BusFrame
	{
		internal const int Collision = 1;

		internal BusFrame(byte[] data, int error, ulong timestamp)
		{
			Data = data;
			Error = error;
			Time = DateTime.Now;
			Timestamp = timestamp;
		}

		internal byte[] Data { get; }

		internal int Error { get; }

		internal DateTime Time { get; }

		/// <summary>Microseconds since the bus was read from its file.</summary>
		internal ulong Timestamp { get; }
	}

	/// <summary>
	/// The bus of control gear the simulated interface is plugged into, read once per process from
	/// the XML file named by DALI_BUS_FILE:
	/// <code>
	/// &lt;DaliBus Serial="DB2-0001" Firmware="1.4" Hardware="2"&gt;
	///   &lt;Gear Short="0" Random="0x123456" Version="8" DeviceTypes="6"&gt;
	///     &lt;Bank Number="0x0000"&gt;1F 00 00 ...&lt;/Bank&gt;
	///     &lt;Bank Number="0x0100"&gt;0F 00 55 12 34 ...&lt;/Bank&gt;
	///   &lt;/Gear&gt;
	/// &lt;/DaliBus&gt;
	/// </code>
	/// A gear without Short has no short address. A bank's Number is the one the program uses: DALI
	/// bank number (DTR1) times 256 plus the sub-bank (DTR2); its text is its content from location 0.
	/// </summary>
	internal sealed class DaliBus
	{
		internal const string FileVariable = "DALI_BUS_FILE";

		private static readonly Dictionary<string, DaliBus> Buses = new Dictionary<string, DaliBus>();

		private readonly List<ControlGear> _gear = new List<ControlGear>();
		private readonly Stopwatch _clock = Stopwatch.StartNew();
		private readonly Random _random;

		private DaliBus(XElement root)
		{
			Serial = (string)root.Attribute("Serial") ?? "SIMULATED-0001";
			Firmware = (string)root.Attribute("Firmware") ?? "1.0";
			Hardware = (byte)Number(root, "Hardware", 1);
			_random = new Random(Number(root, "Seed", 1));
			foreach (var gear in root.Elements("Gear"))
			{
				_gear.Add(new ControlGear(this, gear));
			}
		}

		internal event Action<BusFrame> FrameSeen;

		internal string Serial { get; }

		internal string Firmware { get; }

		internal byte Hardware { get; }

		/// <summary>The bus of the file DALI_BUS_FILE names, or null when it names none.</summary>
		internal static DaliBus Open()
		{
			var path = Environment.GetEnvironmentVariable(FileVariable);
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return null;
			}

			path = Path.GetFullPath(path);
			lock (Buses)
			{
				if (!Buses.TryGetValue(path, out var bus))
				{
					bus = new DaliBus(XDocument.Load(path).Root);
					Buses[path] = bus;
					Logger.Instance.Write(Severity.Info, "DaliBus", $"{bus._gear.Count} control gear read from {path}");
				}

				return bus;
			}
		}

		/// <summary>The special commands: odd first bytes from 0xA1 (TERMINATE) to 0xCB.</summary>
		internal static bool IsSpecial(byte address)
		{
			return address >= 0xA1 && address <= 0xCB && (address & 1) == 1;
		}

		/// <summary>Configuration commands, which gear carry out only when received twice in a row.</summary>
		internal static bool IsConfiguration(byte address, byte opcode)
		{
			if (IsSpecial(address))
			{
				return address == 0xA5 || address == 0xA7; // INITIALISE, RANDOMISE
			}

			return (address & 1) == 1 && opcode >= 0x20 && opcode <= 0x81;
		}

		internal static int Number(XElement element, string name, int fallback)
		{
			var text = (string)element.Attribute(name);
			if (text == null)
			{
				return fallback;
			}

			return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
				? int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
				: int.Parse(text, CultureInfo.InvariantCulture);
		}

		internal uint NextRandomAddress()
		{
			return (uint)_random.Next(0, 0xFFFFFF);
		}

		/// <summary>
		/// Sends one forward frame to every gear. One answer is read back; several answers at once
		/// collide into a framing error.
		/// </summary>
		internal DaliResults Send(byte address, byte opcode, out byte answer)
		{
			lock (_gear)
			{
				Record(new[] { address, opcode }, 0);
				var answers = _gear.Select(g => g.Receive(address, opcode)).Where(a => a.HasValue).ToList();
				answer = 0;
				if (answers.Count == 0)
				{
					return DaliResults.NoDataAvail;
				}

				if (answers.Count > 1)
				{
					Record(new byte[0], BusFrame.Collision);
					return DaliResults.Collision;
				}

				answer = (byte)answers[0].Value;
				Record(new[] { answer }, 0);
				return DaliResults.Ok;
			}
		}

		private void Record(byte[] data, int error)
		{
			FrameSeen?.Invoke(new BusFrame(data, error, (ulong)(_clock.ElapsedTicks * 1000000 / Stopwatch.Frequency)));
		}
	}

	/// <summary>One control gear and the IEC 62386-102 commands the program sends it.</summary>
	internal sealed class ControlGear
	{
		private const int Yes = 0xFF;
		private const byte LockOpen = 0x55;

		private readonly DaliBus _bus;
		private readonly Dictionary<int, byte[]> _banks = new Dictionary<int, byte[]>();
		private readonly byte[] _deviceTypes;
		private readonly byte _version;
		private int? _shortAddress;
		private uint _randomAddress;
		private uint _searchAddress = 0xFFFFFF;
		private Initialisation _initialisation;
		private byte _dtr0;
		private byte _dtr1;
		private byte _dtr2;
		private byte _level;
		private ushort _groups;
		private bool _writeEnabled;
		private int? _enabledDeviceType;
		private int _pendingConfiguration = -1;

		internal ControlGear(DaliBus bus, XElement gear)
		{
			_bus = bus;
			var shortAddress = DaliBus.Number(gear, "Short", -1);
			_shortAddress = shortAddress < 0 ? (int?)null : shortAddress;
			_randomAddress = (uint)DaliBus.Number(gear, "Random", 0xFFFFFF);
			_version = (byte)DaliBus.Number(gear, "Version", 8);
			_level = (byte)DaliBus.Number(gear, "Level", 254);
			_deviceTypes = ((string)gear.Attribute("DeviceTypes") ?? "6")
				.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(byte.Parse).ToArray();
			foreach (var bank in gear.Elements("Bank"))
			{
				_banks[DaliBus.Number(bank, "Number", 0)] = bank.Value
					.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(b => byte.Parse(b, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToArray();
			}
		}

		private enum Initialisation
		{
			Disabled,
			Enabled,
			Withdrawn
		}

		/// <summary>Takes one forward frame; gives the answer, or null when the gear stays silent.</summary>
		internal int? Receive(byte address, byte opcode)
		{
			var frame = address << 8 | opcode;
			var repeated = _pendingConfiguration == frame;
			_pendingConfiguration = -1;
			if (DaliBus.IsConfiguration(address, opcode) && !repeated)
			{
				_pendingConfiguration = frame;
				return null;
			}

			var deviceType = _enabledDeviceType;
			_enabledDeviceType = null;
			if (DaliBus.IsSpecial(address))
			{
				return Special(address, opcode);
			}

			if (!IsAddressed(address))
			{
				return null;
			}

			if (opcode != 0x81 && opcode != 0xC5 || (address & 1) == 0)
			{
				_writeEnabled = false;
			}

			if ((address & 1) == 0)
			{
				// DIRECT ARC POWER CONTROL; MASK keeps the level.
				_level = opcode == 0xFF ? _level : opcode;
				return null;
			}

			if (deviceType.HasValue)
			{
				// Application extended commands: only QUERY EXTENDED VERSION NUMBER of a type the gear has.
				return opcode == 0xFF && _deviceTypes.Contains((byte)deviceType.Value) ? _version : (int?)null;
			}

			return Command(opcode);
		}

		private bool IsAddressed(byte address)
		{
			if ((address & 0x80) == 0)
			{
				return _shortAddress == address >> 1;
			}

			if ((address & 0xE0) == 0x80)
			{
				return (_groups & 1 << ((address >> 1) & 0x0F)) != 0;
			}

			// Broadcast, or broadcast unaddressed to gear without a short address.
			return address >= 0xFE || address >= 0xFC && _shortAddress == null;
		}

		private int? Special(byte address, byte data)
		{
			if (address != 0xA3 && address != 0xC3 && address != 0xC5 && address != 0xC7)
			{
				_writeEnabled = false;
			}

			var selected = _initialisation != Initialisation.Disabled && _randomAddress == _searchAddress;
			switch (address)
			{
				case 0xA1: // TERMINATE
					_initialisation = Initialisation.Disabled;
					break;
				case 0xA3: // DTR0
					_dtr0 = data;
					break;
				case 0xA5: // INITIALISE: all, those without short address, or the one addressed
					if (data == 0x00 || data == 0xFF && _shortAddress == null || (data & 0x81) == 0x01 && _shortAddress == data >> 1)
					{
						_initialisation = Initialisation.Enabled;
					}

					break;
				case 0xA7: // RANDOMISE
					if (_initialisation != Initialisation.Disabled)
					{
						_randomAddress = _bus.NextRandomAddress();
					}

					break;
				case 0xA9: // COMPARE
					return _initialisation == Initialisation.Enabled && _randomAddress <= _searchAddress ? Yes : (int?)null;
				case 0xAB: // WITHDRAW
					if (_initialisation == Initialisation.Enabled && _randomAddress == _searchAddress)
					{
						_initialisation = Initialisation.Withdrawn;
					}

					break;
				case 0xB1: // SEARCHADDRH
				case 0xB3: // SEARCHADDRM
				case 0xB5: // SEARCHADDRL
					if (_initialisation != Initialisation.Disabled)
					{
						var shift = (0xB5 - address) * 4;
						_searchAddress = _searchAddress & ~(0xFFu << shift) | (uint)data << shift;
					}

					break;
				case 0xB7: // PROGRAM SHORT ADDRESS
					if (selected)
					{
						_shortAddress = data == 0xFF ? (int?)null : (data >> 1) & 0x3F;
					}

					break;
				case 0xBB: // QUERY SHORT ADDRESS
					return selected ? (_shortAddress.HasValue ? _shortAddress << 1 | 1 : Yes) : null;
				case 0xC1: // ENABLE DEVICE TYPE, for the next command only
					_enabledDeviceType = data;
					break;
				case 0xC3: // DTR1
					_dtr1 = data;
					break;
				case 0xC5: // DTR2
					_dtr2 = data;
					break;
				case 0xC7: // WRITE MEMORY LOCATION
					return WriteMemory(data);
			}

			return null;
		}

		private int? Command(byte opcode)
		{
			switch (opcode)
			{
				case 0x05: // RECALL MAX LEVEL
					_level = 254;
					return null;
				case 0x06: // RECALL MIN LEVEL
					_level = 1;
					return null;
				case 0x20: // RESET
					_level = 254;
					_groups = 0;
					_randomAddress = _searchAddress = 0xFFFFFF;
					return null;
				case 0x80: // SET SHORT ADDRESS (DTR0): MASK deletes it
					if (_dtr0 == 0xFF || (_dtr0 & 0x81) == 0x01)
					{
						_shortAddress = _dtr0 == 0xFF ? (int?)null : _dtr0 >> 1;
					}

					return null;
				case 0x81: // ENABLE WRITE MEMORY
					_writeEnabled = true;
					return null;
				case 0x91: // QUERY CONTROL GEAR PRESENT
					return Yes;
				case 0x96: // QUERY MISSING SHORT ADDRESS
					return _shortAddress.HasValue ? (int?)null : Yes;
				case 0x97: // QUERY VERSION NUMBER
					return _version;
				case 0x99: // QUERY DEVICE TYPE: MASK for several
					return _deviceTypes.Length == 1 ? _deviceTypes[0] : Yes;
				case 0xA0: // QUERY ACTUAL LEVEL
					return _level;
				case 0xC0: // QUERY GROUPS 0-7
					return _groups & 0xFF;
				case 0xC1: // QUERY GROUPS 8-15
					return _groups >> 8;
				case 0xC2: // QUERY RANDOM ADDRESS (H), (M), (L)
				case 0xC3:
				case 0xC4:
					return (int)(_randomAddress >> (0xC4 - opcode) * 8) & 0xFF;
				case 0xC5: // READ MEMORY LOCATION (DTR1, DTR0)
					return ReadMemory();
			}

			if (opcode >= 0x60 && opcode <= 0x7F)
			{
				// ADD TO GROUP / REMOVE FROM GROUP
				var bit = (ushort)(1 << (opcode & 0x0F));
				_groups = opcode < 0x70 ? (ushort)(_groups | bit) : (ushort)(_groups & ~bit);
			}

			return null;
		}

		/// <summary>The location DTR0 of the bank DTR1 (sub-bank DTR2); DTR0 moves on past it.</summary>
		private int? ReadMemory()
		{
			if (!_banks.TryGetValue(_dtr1 << 8 | _dtr2, out var bank) || _dtr0 >= bank.Length)
			{
				return null;
			}

			var value = bank[_dtr0];
			_dtr0 = (byte)Math.Min(_dtr0 + 1, 0xFF);
			return value;
		}

		/// <summary>
		/// Writes at DTR0 only after ENABLE WRITE MEMORY. Bank 0 and locations 0 and 1 are read-only;
		/// the other locations of a bank only while its lock byte (location 2) holds 0x55.
		/// </summary>
		private int? WriteMemory(byte data)
		{
			if (!_writeEnabled)
			{
				return null;
			}

			var location = _dtr0;
			_dtr0 = (byte)Math.Min(_dtr0 + 1, 0xFF);
			if (!_banks.TryGetValue(_dtr1 << 8 | _dtr2, out var bank) || location >= bank.Length || _dtr1 == 0
				|| location < 2 || location > 2 && bank[2] != LockOpen)
			{
				return null;
			}

			bank[location] = data;
			return data;
		}
	}
}
