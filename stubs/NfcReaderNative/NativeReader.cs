// Stand-in for the NFC reader's native library; see NfcReaderNative.csproj.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace NfcReaderNative
{
	/// <summary>A reader the library finds on the machine.</summary>
	public sealed class ReaderDescription
	{
		public string Id { get; internal set; }

		public string Name { get; internal set; }

		/// <summary>True for a reader on a serial port, false for a USB HID reader.</summary>
		public bool IsRs232 { get; internal set; }
	}

	/// <summary>
	/// The library's calls. Status codes: 0 done, 1 the tag does not answer, 2 the block is not on
	/// the tag, 4 bad block data, 5 no reader (none selected, not connected or unplugged).
	/// </summary>
	public static class NativeReader
	{
		private const int Ok = 0;
		private const int CommunicationError = 1;
		private const int ProtocolError = 2;
		private const int DataError = 4;
		private const int ConnectionError = 5;

		private static readonly object Sync = new object();
		private static SimulatedReader _selected;
		private static bool _open;
		private static int _lastResult;
		private static int _odmId;

		public static ReaderDescription[] ListReaders()
		{
			lock (Sync)
			{
				var reader = SimulatedReader.Plugged();
				return reader == null
					? new ReaderDescription[0]
					: new[] { new ReaderDescription { Id = reader.Id, Name = reader.Name, IsRs232 = reader.IsRs232 } };
			}
		}

		/// <summary>Selects the plugged reader with this id and name; the connection is closed.</summary>
		public static int SelectReader(string id, string name)
		{
			lock (Sync)
			{
				var reader = SimulatedReader.Plugged();
				_open = false;
				_selected = reader != null && reader.Id == id && reader.Name == name ? reader : null;
				return Done(_selected != null ? Ok : ConnectionError);
			}
		}

		/// <summary>Opens the selected reader.</summary>
		public static int Connect()
		{
			lock (Sync)
			{
				_open = IsPlugged();
				return Done(_open ? Ok : ConnectionError);
			}
		}

		public static int IsOpen()
		{
			lock (Sync)
			{
				return _open && IsPlugged() ? 1 : 0;
			}
		}

		public static int IsReaderPresent()
		{
			lock (Sync)
			{
				return IsPlugged() ? 1 : 0;
			}
		}

		/// <summary>The number of blocks of the tag in the field; 0 when there is none.</summary>
		public static int GetTagBlockCount()
		{
			lock (Sync)
			{
				return Tag() != null ? _selected.Memory.Length / SimulatedReader.BlockSize : 0;
			}
		}

		/// <summary>Writes the tag's UID in hex and gives its length in bytes; 0 when no tag answers.</summary>
		public static byte ReadUid(StringBuilder uid)
		{
			lock (Sync)
			{
				if (Tag() == null)
				{
					return 0;
				}

				uid.Append(Hex(_selected.Uid));
				Done(Ok);
				return (byte)_selected.Uid.Length;
			}
		}

		public static void GetProductName(StringBuilder name)
		{
			lock (Sync)
			{
				if (OpenReader() != null)
				{
					name.Append(_selected.Name);
				}
			}
		}

		public static void GetFirmwareVersion(StringBuilder version)
		{
			lock (Sync)
			{
				if (OpenReader() != null)
				{
					version.Append(_selected.Firmware);
				}
			}
		}

		public static void GetHardwareId(StringBuilder id)
		{
			lock (Sync)
			{
				if (OpenReader() != null)
				{
					id.Append(_selected.Id);
				}
			}
		}

		public static void GetHardwareVersion(out byte version)
		{
			lock (Sync)
			{
				version = OpenReader() != null ? _selected.Hardware : (byte)0;
			}
		}

		public static int GetLastResult()
		{
			lock (Sync)
			{
				return _lastResult;
			}
		}

		/// <summary>Reads one 4-byte block of the tag as hex.</summary>
		public static int ReadBlock(int block, StringBuilder hex)
		{
			lock (Sync)
			{
				var status = BlockStatus(block);
				if (status == Ok)
				{
					hex.Append(Hex(_selected.Memory.Skip(block * SimulatedReader.BlockSize).Take(SimulatedReader.BlockSize)));
				}

				return Done(status);
			}
		}

		/// <summary>Writes one 4-byte block of the tag, given as hex.</summary>
		public static int WriteBlock(int block, string hex)
		{
			lock (Sync)
			{
				var status = BlockStatus(block);
				if (status != Ok)
				{
					return Done(status);
				}

				var data = SimulatedReader.ParseHex(hex);
				if (data == null || data.Length != SimulatedReader.BlockSize)
				{
					return Done(DataError);
				}

				Array.Copy(data, 0, _selected.Memory, block * SimulatedReader.BlockSize, data.Length);
				return Done(Ok);
			}
		}

		/// <summary>Sets the ODM id (the tag's configuration subversion) the reader works with.</summary>
		public static void SetOdmId(int odmId)
		{
			lock (Sync)
			{
				_odmId = odmId;
			}
		}

		/// <summary>Closes the connection and forgets the selected reader.</summary>
		public static void Release()
		{
			lock (Sync)
			{
				_open = false;
				_selected = null;
			}
		}

		private static int Done(int status)
		{
			_lastResult = status;
			return status;
		}

		private static bool IsPlugged()
		{
			return _selected != null && SimulatedReader.Plugged() == _selected;
		}

		private static SimulatedReader OpenReader()
		{
			return _open && IsPlugged() ? _selected : null;
		}

		private static SimulatedReader Tag()
		{
			var reader = OpenReader();
			if (reader == null)
			{
				Done(ConnectionError);
				return null;
			}

			if (reader.Uid == null)
			{
				Done(CommunicationError);
				return null;
			}

			return reader;
		}

		private static int BlockStatus(int block)
		{
			if (Tag() == null)
			{
				return _lastResult;
			}

			return block >= 0 && (block + 1) * SimulatedReader.BlockSize <= _selected.Memory.Length ? Ok : ProtocolError;
		}

		private static string Hex(IEnumerable<byte> bytes)
		{
			return string.Concat(bytes.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>
	/// The reader and the tag in its field, read once per process from the text file that
	/// NFC_TAG_FILE names (writes to the tag stay for the rest of the process):
	/// <code>
	/// # a line is "key value" or "block: bytes in hex"
	/// reader Zentevik LCN9620
	/// id 0001
	/// port usb
	/// firmware 2.10
	/// hardware 3
	/// uid E0 04 01 50 12 34 56 78
	/// blocks 256
	/// 32: 10 05 00 03 01 02 03 04
	/// 63: 00 00 00 00
	/// </code>
	/// reader, id, port (usb or rs232), firmware, hardware and blocks may be left out. Without a uid
	/// line the reader has no tag in its field. "N: ..." fills the tag from block N (decimal, or hex
	/// with 0x) on, four bytes a block; blocks not given hold 00.
	/// </summary>
	internal sealed class SimulatedReader
	{
		internal const string FileVariable = "NFC_TAG_FILE";
		internal const int BlockSize = 4;

		private static readonly Dictionary<string, SimulatedReader> Readers = new Dictionary<string, SimulatedReader>();

		private SimulatedReader(string path)
		{
			var fill = new List<KeyValuePair<int, byte[]>>();
			var blocks = 256;
			foreach (var raw in File.ReadAllLines(path))
			{
				var line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
				{
					continue;
				}

				var colon = line.IndexOf(':');
				if (colon > 0)
				{
					fill.Add(new KeyValuePair<int, byte[]>(Number(line.Substring(0, colon).Trim(), line), Bytes(line.Substring(colon + 1), line)));
					continue;
				}

				var space = line.IndexOfAny(new[] { ' ', '\t' });
				var key = space < 0 ? line : line.Substring(0, space);
				var value = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
				switch (key.ToLowerInvariant())
				{
					case "reader": Name = value; break;
					case "id": Id = value; break;
					case "port": IsRs232 = value.Equals("rs232", StringComparison.OrdinalIgnoreCase); break;
					case "firmware": Firmware = value; break;
					case "hardware": Hardware = (byte)Number(value, line); break;
					case "uid": Uid = Bytes(value, line); break;
					case "blocks": blocks = Number(value, line); break;
					default: throw new InvalidDataException($"{path}: unknown line '{line}'");
				}
			}

			Memory = new byte[blocks * BlockSize];
			foreach (var entry in fill)
			{
				if (entry.Key < 0 || (entry.Key * BlockSize) + entry.Value.Length > Memory.Length)
				{
					throw new InvalidDataException($"{path}: block {entry.Key} with {entry.Value.Length} bytes runs past the tag's {blocks} blocks");
				}

				Array.Copy(entry.Value, 0, Memory, entry.Key * BlockSize, entry.Value.Length);
			}
		}

		internal string Name { get; } = "NFC reader";

		internal string Id { get; } = "1";

		internal bool IsRs232 { get; }

		internal string Firmware { get; } = "1.0";

		internal byte Hardware { get; }

		/// <summary>Null when no tag is in the field.</summary>
		internal byte[] Uid { get; }

		internal byte[] Memory { get; }

		/// <summary>The reader of the file NFC_TAG_FILE names, or null when it names none.</summary>
		internal static SimulatedReader Plugged()
		{
			var path = Environment.GetEnvironmentVariable(FileVariable);
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return null;
			}

			path = Path.GetFullPath(path);
			if (!Readers.TryGetValue(path, out var reader))
			{
				reader = new SimulatedReader(path);
				Readers[path] = reader;
			}

			return reader;
		}

		/// <summary>Hex bytes, spaces allowed; null when the text is not that.</summary>
		internal static byte[] ParseHex(string text)
		{
			var digits = new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
			if (digits.Length % 2 != 0 || !digits.All(Uri.IsHexDigit))
			{
				return null;
			}

			return Enumerable.Range(0, digits.Length / 2)
				.Select(i => byte.Parse(digits.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture))
				.ToArray();
		}

		private static byte[] Bytes(string text, string line)
		{
			return ParseHex(text) ?? throw new InvalidDataException($"not hex bytes: '{line}'");
		}

		private static int Number(string text, string line)
		{
			var hex = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
			if (int.TryParse(hex ? text.Substring(2) : text, hex ? NumberStyles.HexNumber : NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
			{
				return number;
			}

			throw new InvalidDataException($"not a number: '{line}'");
		}
	}
}
