namespace Utility.IO
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
	using System.Linq;
	using System.Management;
	using LibUsbDotNet.DeviceNotify;

    public class UsbDetector : IUsbDetector
    {
        #region Fields

        private readonly ushort _vendorId;
        private readonly ushort _productId;
        private readonly string _vendorIdString;
        private readonly string _productIdString;
		private readonly IDeviceNotifier _notifier;

		#endregion

		public UsbDetector(ushort vendorId, ushort productId)
        {
            _vendorId = vendorId;
            _productId = productId;
            // X4 pads to four uppercase hex digits, so vendor 0x403 becomes "VID_0403", the form
            // Windows uses in PnP device IDs.
            _vendorIdString = $"VID_{vendorId.ToString("X4")}";
            _productIdString = $"PID_{productId.ToString("X4")}";

            // The notifier is opened here, so every instance starts receiving device events as
            // soon as it is constructed.
            _notifier = DeviceNotifier.OpenDeviceNotifier();
            _notifier.OnDeviceNotify += NotifierOnDeviceNotify;
        }

        #region Properties

        public event EventHandler UsbDeviceInserted;

        public event EventHandler UsbDeviceRemoved;

        #endregion

        /// <summary>
        /// Dispose only unhooks the handler; after it, no inserted or removed event is raised by
        /// this instance.
        /// </summary>
        public void Dispose()
        {
            _notifier.OnDeviceNotify -= NotifierOnDeviceNotify;
        }

        /// <summary>
        ///		Gets the comports available for the desired USB device.
        /// </summary>
        /// <returns>List of string comports like COM1.</returns>
        public List<string> GetComPortsForUsbDevice()
        {
            return GetComPorts();
        }

        public bool IsConnected()
        {
            return QueryIsConnected();
        }

        /// <summary>
        ///		Matches the desired port to the desired USB device.
        /// </summary>
        /// <param name="port">The port.</param>
        public bool ComportMatchesDevice(string port)
        {
            return ComportMatches(port);
        }

        #region EventHandlers

        /// <summary>
        /// Events from other devices, or with no device attached, are ignored; only arrival and
        /// remove-complete raise events.
        /// </summary>
        private void NotifierOnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            var shouldContinue = CheckAndRaiseUsbDeviceInsertedRemovedEvent(e);
            if (!shouldContinue) return;

            // "A device or piece of media has been inserted and is now available."
            if (e.EventType == EventType.DeviceArrival)
            {
                RaiseUsbDeviceInsertedEvent();
            }

            // "A device or piece of media has been removed."
            if (e.EventType == EventType.DeviceRemoveComplete)
            {
                RaiseUsbDeviceRemovedEvent();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Check if the device has the desired ID.
        /// </summary>
        /// <param name="args">Args holding information about event.</param>
        /// <returns>True if the desired event has taken place.</returns>
        private bool CheckAndRaiseUsbDeviceInsertedRemovedEvent(DeviceNotifyEventArgs args)
        {
            // Device can be null for notifications that do not describe a USB device.
            var device = args.Device;
            if (device != null && device.IdVendor == _vendorId)
            {
                return device.IdProduct == _productId;
            }

            return false;
        }

        /// <summary>
        /// Get the comports attached to the usb device
        /// </summary>
        /// <returns>List of strings with comports</returns>
		private List<string> GetComPorts()
        {
			var scope = CreateManagementScope(Environment.MachineName, @"\root\CIMV2");

            // Vendor must come before product in the ID, e.g. "%VID_0403%PID_6001%" matches
            // "USB\VID_0403&PID_6001\...".
            var deviceIdStr = $"%{_vendorIdString}%{_productIdString}%";
            var query = new ObjectQuery($"SELECT * FROM Win32_PnPEntity WHERE DeviceID like '{deviceIdStr}'");
            
            List<string> comportStrings = new List<string>();

            using (var searcher = new ManagementObjectSearcher(scope, query))
                foreach (ManagementObject device in searcher.Get())
                {
                    // A friendly name such as "USB Serial Port (COM3)" yields "COM3"; entries
                    // without "(COM" are skipped.
                    string comport = device["Name"].ToString();
                    if (comport.Contains("(COM"))
                    {
						// LastIndexOf takes the final "(COM" group, so a name with an earlier
						// parenthesis still yields only the port; +1 drops the "(".
						comport = comport.Substring(comport.LastIndexOf("(COM", StringComparison.Ordinal) + 1);
						comport = comport.Replace(")", string.Empty);
                        comportStrings.Add(comport);
                    }
                }

            return comportStrings;
        }

		/// <summary>
		/// Ports not currently reported by the system are rejected before the slower management
		/// query runs.
		/// </summary>
		private bool ComportMatches(string port)
		{
			var comports = SerialPort.GetPortNames().ToList();
			if (!comports.Contains(port))
			{
				return false;
			}
			comports = GetComPorts();
			return comports.Contains(port);
		}

		private bool QueryIsConnected()
		{
			var scope = CreateManagementScope(Environment.MachineName, @"\root\CIMV2");

			var deviceIdStr = $"%{ _vendorIdString}%{_productIdString}%";
			// The pattern is wrapped in a second pair of % wildcards because Dependent holds a
			// full object path with the device ID embedded.
			var query = new ObjectQuery(
				$@"SELECT * FROM Win32_USBControllerDevice WHERE Dependent LIKE '%{deviceIdStr}%'" );

			using (var searcher = new ManagementObjectSearcher(scope, query))
			{
				using (var collection = searcher.Get())
				{
					// Any association of a matching device with a USB controller counts as
					// connected; the number of matches is not checked further.
					if (collection.Count > 0)
					{
						return true;
					}
					return false;
				}
			}
		}

		private void RaiseUsbDeviceInsertedEvent()
        {
            // Copying the delegate first keeps a handler removed on another thread from causing a
            // null call between check and invoke.
            var handler = UsbDeviceInserted;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseUsbDeviceRemovedEvent()
        {
            var handler = UsbDeviceRemoved;
            handler?.Invoke(this, new EventArgs());
		}

		/// <summary>
		///	Creates a ManagementScope with specified machine name and path.
		/// </summary>
		/// <param name="machineName">Device name.</param>
		/// <param name="path">Machine path.</param>
		/// <returns>ManagementScope</returns>
		private ManagementScope CreateManagementScope(string machineName, string path)
		{
			var scope = new ManagementScope();
			var connection = new ConnectionOptions()
			{
				Impersonation = ImpersonationLevel.Impersonate,
				Authentication = AuthenticationLevel.PacketPrivacy,
				EnablePrivileges = true
			};
			scope.Path = new ManagementPath($@"\\{machineName}{path}");
			scope.Options = connection;
			// Connect is called here, so a failure to reach the management service surfaces in the
			// calling query method.
			scope.Connect();
			return scope;
		}
		#endregion // Private Methods
	}
}
