// Stand-in for LibUsbDotNet's DeviceNotify API (USB arrival/removal notification); see LibUsbDotNet.csproj.
namespace LibUsbDotNet.DeviceNotify
{
	using System;
	using System.Collections.Generic;
	using LibUsbDotNet.DeviceNotify.Info;

	/// <summary>Kinds of device notification.</summary>
	public enum EventType
	{
		DeviceArrival,
		DeviceRemoveComplete
	}

	/// <summary>Receives device notifications.</summary>
	public interface IDeviceNotifier
	{
		event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
	}

	/// <summary>Describes one device notification.</summary>
	public class DeviceNotifyEventArgs : EventArgs
	{
		public DeviceNotifyEventArgs(EventType eventType, IUsbDeviceNotifyInfo device)
		{
			EventType = eventType;
			Device = device;
		}

		public EventType EventType { get; }

		public IUsbDeviceNotifyInfo Device { get; }
	}

	/// <summary>
	/// Opens notifiers. Every open notifier receives every simulated notification, as every
	/// listener receives the system's device broadcasts.
	/// </summary>
	public static class DeviceNotifier
	{
		private static readonly List<SimulatedDeviceNotifier> Notifiers = new List<SimulatedDeviceNotifier>();

		public static IDeviceNotifier OpenDeviceNotifier()
		{
			var notifier = new SimulatedDeviceNotifier();
			lock (Notifiers)
			{
				Notifiers.Add(notifier);
			}
			return notifier;
		}

		/// <summary>Simulates the system reporting that a USB device arrived or was removed.</summary>
		public static void RaiseDeviceNotify(EventType eventType, IUsbDeviceNotifyInfo device)
		{
			SimulatedDeviceNotifier[] notifiers;
			lock (Notifiers)
			{
				notifiers = Notifiers.ToArray();
			}
			var args = new DeviceNotifyEventArgs(eventType, device);
			foreach (var notifier in notifiers)
			{
				notifier.Raise(args);
			}
		}

		private class SimulatedDeviceNotifier : IDeviceNotifier
		{
			public event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;

			public void Raise(DeviceNotifyEventArgs args)
			{
				OnDeviceNotify?.Invoke(this, args);
			}
		}
	}
}

namespace LibUsbDotNet.DeviceNotify.Info
{
	/// <summary>The USB device a notification is about.</summary>
	public interface IUsbDeviceNotifyInfo
	{
		int IdVendor { get; }

		int IdProduct { get; }

		string Name { get; }

		string SerialNumber { get; }
	}

	/// <summary>A USB device as a simulated notification reports it.</summary>
	public class UsbDeviceNotifyInfo : IUsbDeviceNotifyInfo
	{
		public UsbDeviceNotifyInfo(int idVendor, int idProduct, string name, string serialNumber)
		{
			IdVendor = idVendor;
			IdProduct = idProduct;
			Name = name;
			SerialNumber = serialNumber;
		}

		public int IdVendor { get; }

		public int IdProduct { get; }

		public string Name { get; }

		public string SerialNumber { get; }
	}
}
