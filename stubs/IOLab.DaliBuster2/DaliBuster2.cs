// Stand-in for the IOLab DALIBuster2 driver; see IOLab.DaliBuster2.csproj.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IOLab.Dali;
using IOLab.DaliBuster2.Driver;

namespace IOLab.DaliBuster2.Driver
{
	public enum FrameErrors
	{
		None = 0,
		Collision = BusFrame.Collision
	}

	/// <summary>A frame seen on the bus: two bytes forward, one byte backward (an answer).</summary>
	public sealed class DaliFrame
	{
		internal DaliFrame(BusFrame frame)
		{
			Data = frame.Data;
			ErrorCode = frame.Error;
			Time = frame.Time;
			Timestamp = frame.Timestamp;
		}

		public byte[] Data { get; }

		public int NumberOfBytes => Data.Length;

		public byte Data0 => Data.Length > 0 ? Data[0] : (byte)0;

		public byte Data1 => Data.Length > 1 ? Data[1] : (byte)0;

		public int ErrorCode { get; }

		public DateTime Time { get; }

		/// <summary>Microseconds.</summary>
		public ulong Timestamp { get; }

		public bool IsAnswer()
		{
			return NumberOfBytes == 1;
		}
	}

	/// <summary>The USB link to a DALIBuster2: its registers, addressed by (group, index, sub-index).</summary>
	public sealed class DaliBuster2CommStack
	{
		public const string DALIBUSTER1_USB_HID_NAME = "USB DALIBuster1";
		public const string DALIBUSTER2_USB_HID_NAME = "USB DALIBuster2";
		public const string RS232OLD = "RS232 MPS2";
		public const string RS232NEW = "RS232 MPS2.1";

		private const int SimulatedDeviceId = 1;
		private static readonly Dictionary<int, DaliBuster2CommStack> Stacks = new Dictionary<int, DaliBuster2CommStack>();

		private readonly Dictionary<(int, int, int), object> _registers = new Dictionary<(int, int, int), object>();

		private DaliBuster2CommStack(DaliBus bus)
		{
			if (bus != null)
			{
				_registers[(11, 0, 0)] = bus.Serial;
				_registers[(11, 0, 1)] = bus.Firmware;
				_registers[(11, 0, 12)] = bus.Hardware;
			}
		}

		/// <summary>The DALIBuster2 plugged in: the simulated one while DALI_BUS_FILE names a bus.</summary>
		public static KeyValuePair<int, string>[] GetHidDevices()
		{
			return DaliBus.Open() == null
				? new KeyValuePair<int, string>[0]
				: new[] { new KeyValuePair<int, string>(SimulatedDeviceId, "DaliBuster2Interface (simulated)") };
		}

		public static string GetSerialNumber(int deviceId)
		{
			return deviceId == SimulatedDeviceId ? DaliBus.Open()?.Serial : null;
		}

		public static DaliBuster2CommStack Instance(int deviceId)
		{
			lock (Stacks)
			{
				if (!Stacks.TryGetValue(deviceId, out var stack))
				{
					stack = new DaliBuster2CommStack(deviceId == SimulatedDeviceId ? DaliBus.Open() : null);
					Stacks[deviceId] = stack;
				}

				return stack;
			}
		}

		public bool WriteByte(int group, int index, int subIndex, byte value)
		{
			return Write(group, index, subIndex, value);
		}

		public bool WriteUInt32(int group, int index, int subIndex, uint value)
		{
			return Write(group, index, subIndex, value);
		}

		public bool ReadString(int group, int index, int subIndex, out string value)
		{
			value = Read(group, index, subIndex) as string;
			return value != null;
		}

		public bool ReadByte(int group, int index, int subIndex, out byte value)
		{
			var register = Read(group, index, subIndex);
			value = register is byte b ? b : (byte)0;
			return register is byte;
		}

		private bool Write(int group, int index, int subIndex, object value)
		{
			lock (_registers)
			{
				_registers[(group, index, subIndex)] = value;
				return true;
			}
		}

		private object Read(int group, int index, int subIndex)
		{
			lock (_registers)
			{
				return _registers.TryGetValue((group, index, subIndex), out var value) ? value : null;
			}
		}
	}
}

namespace IOLab.DaliBuster2
{
	public enum DaliFamilyTypes
	{
		Ballaster = 1,
		DaliLoad = 2,
		Universal = 3
	}

	public enum DaliBallasterTypes
	{
		Light = 1,
		MultifunctionISCE = 2,
		Emergency = 3,
		Sensor = 4,
		Switch = 5,
		Converter = 6
	}

	public enum DaliLoadSubTypes
	{
		Light = 1,
		Emergency = 2
	}

	/// <summary>The driver's texts for device kinds.</summary>
	public static class Languages
	{
		public static string IDS_STR_ISCAN => "Unidentified device";

		public static string IDS_STR_NODE => "Device";

		public static string IDS_STR_NODELIGHT => "Light";

		public static string IDS_STR_BALLUNIVERSAL => "Universal ballast";

		public static string IDS_STR_NODEEMERGENCY => "Emergency light";

		public static string IDS_STR_NODESENSORE => "Sensor";

		public static string IDS_STR_NODESWITCH => "Switch";

		public static string IDS_STR_GATEWAY => "Gateway";
	}

	/// <summary>A DALIBuster2 found by its USB device id.</summary>
	public sealed class DaliBuster2
	{
		public DaliBuster2(int deviceId)
		{
			FrameScope = new FrameScope(deviceId);
		}

		public FrameScope FrameScope { get; }
	}

	/// <summary>Collects the frames seen on the bus for each attached reader.</summary>
	public sealed class FrameScope
	{
		private readonly int _deviceId;
		private readonly Dictionary<int, ConcurrentQueue<DaliFrame>> _readers = new Dictionary<int, ConcurrentQueue<DaliFrame>>();
		private DaliBus _bus;
		private int _lastReader;

		internal FrameScope(int deviceId)
		{
			_deviceId = deviceId;
		}

		public void Start()
		{
			_bus = DaliBuster2CommStack.GetHidDevices().Any(d => d.Key == _deviceId) ? DaliBus.Open() : null;
			if (_bus != null)
			{
				_bus.FrameSeen += OnFrameSeen;
			}
		}

		public void Stop()
		{
			if (_bus != null)
			{
				_bus.FrameSeen -= OnFrameSeen;
			}
		}

		public int Attach()
		{
			lock (_readers)
			{
				_readers[++_lastReader] = new ConcurrentQueue<DaliFrame>();
				return _lastReader;
			}
		}

		public void Detach(int id)
		{
			lock (_readers)
			{
				_readers.Remove(id);
			}
		}

		/// <summary>The frames seen since the last call.</summary>
		public IEnumerable<DaliFrame> GetObjects(int id)
		{
			ConcurrentQueue<DaliFrame> queue;
			lock (_readers)
			{
				if (!_readers.TryGetValue(id, out queue))
				{
					return new DaliFrame[0];
				}
			}

			var frames = new List<DaliFrame>();
			while (queue.TryDequeue(out var frame))
			{
				frames.Add(frame);
			}

			return frames;
		}

		private void OnFrameSeen(BusFrame frame)
		{
			lock (_readers)
			{
				foreach (var reader in _readers.Values)
				{
					reader.Enqueue(new DaliFrame(frame));
				}
			}
		}
	}
}
