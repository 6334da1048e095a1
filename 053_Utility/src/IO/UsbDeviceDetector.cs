/*
 * Tracks connected USB devices with one vendor and product ID by listening to device-change
 * notifications, and raises inserted and removed events. The constructor opens a notifier and
 * subscribes OnDeviceNotify. Each notification is filtered by the abstract
 * IsVendorAndProductSpecificDevice, then sent by event type to an abstract add or remove method.
 * The device that method returns is passed to the matching event. Subclasses decide how devices
 * are matched, stored and compared, and reach the shared list through ListOfConnectedUsbDevices.
 * Dispose unsubscribes the handler.
 */
using LibUsbDotNet.DeviceNotify;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utility.IO
{
	public abstract class UsbDeviceDetector : IUsbDeviceDetector, IDisposable
	{
		#region Fields

		private readonly ushort _vendorId;
		private readonly ushort _productId;
		private readonly IDeviceNotifier _notifier;
		private readonly List<UsbDevice> _listOfConnectedUsbDevices;

		#endregion

		#region Construction

		protected UsbDeviceDetector(ushort vendorId, ushort productId)
		{
			_vendorId = vendorId;
			_productId = productId;
			_listOfConnectedUsbDevices = new List<UsbDevice>();
			_notifier = DeviceNotifier.OpenDeviceNotifier(); // Listen for device changes and push devicenotifyeventargs to the device changed event handler
			_notifier.OnDeviceNotify += OnDeviceNotify;
		}

		#endregion

		#region Events

		public event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceInserted;
		public event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceRemoved;
	
		#endregion

		#region Properties

		public int VendorId
		{
			get { return _vendorId; }
		}

		public int ProductId
		{
			get { return _productId; }
		}

		public string VendorIdAsString
		{
			// X4 pads to four uppercase hex digits, which always fits a ushort; for example, a
			// vendor ID of 1234 gives "0x04D2".
			get { return String.Format("0x{0}", _vendorId.ToString("X4")); }
		}

		public string ProductIdAsString
		{
			get { return String.Format("0x{0}", _productId.ToString("X4")); }
		}

		/// <summary>
		/// Returns the same list instance that the public methods lock on, so subclasses can lock
		/// on it as well.
		/// </summary>
		protected List<UsbDevice> ListOfConnectedUsbDevices
		{
			get
			{
				lock (_listOfConnectedUsbDevices)
				{
					return _listOfConnectedUsbDevices;
				}
			}
		}

		#endregion

		#region Methods

		#region Public

		public virtual void Dispose()
		{
			_notifier.OnDeviceNotify -= OnDeviceNotify; // Remove event handling for usb devices on dispose
		}

		public bool IsUsbDeviceConnected(UsbDevice usbDevice)
		{
			ThrowArgumentExceptionOnNull(nameof(usbDevice), usbDevice);
			lock (_listOfConnectedUsbDevices)
			{
				// Compares references, not Equals, so a different instance describing the same
				// physical device counts as not connected.
				return _listOfConnectedUsbDevices.Any(connectedUsbDevice => (object)connectedUsbDevice == (object)usbDevice); // Equal instance reference
			}
		}

		public virtual void AddConnectedUsbDevices(List<UsbDevice> listOfUsbDevices)
		{
			// The lock is held for the whole loop, so each existence check and its Add cannot
			// interleave with other code locking the list.
			lock (_listOfConnectedUsbDevices)
			{
				foreach (var usbDevice in listOfUsbDevices)
				{
					// The subclass's existence check keeps duplicates out; a null list argument
					// throws at the foreach.
					if (UsbDeviceExistsInListOfConnectedUsbDevices(usbDevice) == false)
					{
						_listOfConnectedUsbDevices.Add(usbDevice);
					}
				}
			}
		}

		public void InvokeUsbDeviceInserted(UsbDevice usbDevice)
		{
			// With no subscribers, the null-conditional call raises nothing.
			UsbDeviceInserted?.Invoke(this, new UsbDeviceInsertedRemovedEventArgs(usbDevice));
		}

		public void InvokeUsbDeviceRemoved(UsbDevice usbDevice)
		{
			UsbDeviceRemoved?.Invoke(this, new UsbDeviceInsertedRemovedEventArgs(usbDevice));
		}

		#endregion

		#region Protected

		protected void ThrowArgumentExceptionOnNull(string argumentName, object objectToCheckOnNull)
		{
			if (objectToCheckOnNull == null)
			{
				throw new ArgumentNullException(argumentName);
			}
		}

		/// <summary>
		/// Subclasses return the device affected by the notification, and the base class passes it
		/// straight to the event.
		/// </summary>
		protected abstract UsbDevice AddUsbDeviceToListOfConnectedUsbDevices(DeviceNotifyEventArgs deviceNotifyEventArguments);

		protected abstract UsbDevice RemoveUsbDeviceFromListOfConnectedUsbDevices(DeviceNotifyEventArgs deviceNotifyEventArguments);

		protected abstract bool UsbDeviceExistsInListOfConnectedUsbDevices(UsbDevice usbDevice);

		protected abstract bool IsVendorAndProductSpecificDevice(DeviceNotifyEventArgs deviceNotifyEventArguments);

		#endregion

		#region Private

		private void OnDeviceNotify(object sender, DeviceNotifyEventArgs deviceNotifyEventArguments)
		{
			// Notifications for other devices are ignored.
			if (IsVendorAndProductSpecificDevice(deviceNotifyEventArguments))
			{
				// Event types other than arrival and remove-complete fall through the switch
				// without effect.
				switch (deviceNotifyEventArguments.EventType)
				{
					case EventType.DeviceArrival:
						UsbDevice insertedDevice = AddUsbDeviceToListOfConnectedUsbDevices(deviceNotifyEventArguments);
						InvokeUsbDeviceInserted(insertedDevice);
						break;
					case EventType.DeviceRemoveComplete:
						UsbDevice removedDevice = RemoveUsbDeviceFromListOfConnectedUsbDevices(deviceNotifyEventArguments);
						InvokeUsbDeviceRemoved(removedDevice);
						break;
				}
			}
		}

		#endregion

		#endregion
	}
}
