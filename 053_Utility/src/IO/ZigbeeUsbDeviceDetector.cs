/*
 * Tracks connected USB devices that match one vendor and product pair, and links them to port
 * names through WMI queries on Win32_USBControllerDevice. Device notify events add or remove
 * entries in the base class's shared ListOfConnectedUsbDevices, always under a lock on that list.
 * Adding a device queues a thread-pool job that fills in its ComPorts later, so port lookups can
 * lag behind the add. The query helpers build LIKE filters on the Dependent path, then cut each
 * matching result down to the text after the "USB\VID" marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;

using LibUsbDotNet.DeviceNotify;
using LibUsbDotNet.DeviceNotify.Info;

namespace Utility.IO
{
    public class ZigbeeUsbDeviceDetector : UsbDeviceDetector, IZigbeeUsbDeviceDetector
    {
        public ZigbeeUsbDeviceDetector(ushort vendorId, ushort productId) : base(vendorId, productId) { }

        /// <summary>
        /// Reads the cached ComPorts rather than querying WMI. A device added moments ago may not
        /// report its ports yet, because AddConnectedUsbDevices assigns them on a thread-pool
        /// thread.
        /// </summary>
        public bool IsComportInUseByUsbDevices(string comPort)
        {
            ThrowArgumentExceptionOnNull(nameof(comPort), comPort);

            lock (ListOfConnectedUsbDevices)
            {
                if (ListOfConnectedUsbDevices.Cast<ZigbeeUsbDevice>().Any(usbDevice => usbDevice.ComPorts.Contains(comPort)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Queries WMI at call time for every device matching VendorId and ProductId, so devices
        /// missing from the cached list are still counted.
        /// </summary>
        public List<string> GetListOfComPortsInUseByConnectedUsbDevices()
        {
            return MapAsListWithoutDuplicates(GetConnectedUsbDevicesQueryObject()).ToList();
        }

        public string GetSerialNumberOfUsbDeviceByComPort(string comPort)
        {
            ThrowArgumentExceptionOnNull(nameof(comPort), comPort);

            ManagementScope machineManagementScope = SetManagementScope(Environment.MachineName, @"\root\CIMV2");

            ObjectQuery connectedUsbDevicesQueryObject = GetConnectedUsbDevicesQueryObject();

            var connectedUsbDevicesSearcher = new ManagementObjectSearcher(machineManagementScope, connectedUsbDevicesQueryObject);

            string serialNumber = string.Empty;

            using (connectedUsbDevicesSearcher)
            {
                // The loop does not stop at the first match, so the last matching association
                // wins. If nothing matches, the empty string is returned.
                foreach (var connectedUsbDevice in connectedUsbDevicesSearcher.Get())
                {
                    ManagementObject managementObject = (ManagementObject)connectedUsbDevice;
                    string deviceDependency = managementObject["Dependent"].ToString();

                    if (!deviceDependency.Contains(comPort))
                    {
                        continue;
                    }

                    string machineId = managementObject["Antecedent"].ToString();
                    // Everything after the last double quote is kept. If there is no quote,
                    // LastIndexOf gives -1, Remove(0, 0) removes nothing, and the whole Antecedent
                    // text is returned.
                    int doubleQuotesIndexRightToLeft = machineId.LastIndexOf('\"');
                    serialNumber = machineId.Remove(0, doubleQuotesIndexRightToLeft + 1);
                }
            }

            return serialNumber;
        }

        /// <summary>
        /// Casts every entry to ZigbeeUsbDevice, so any other UsbDevice type throws
        /// InvalidCastException. Entries already in the list are skipped. The nested lock in
        /// UsbDeviceExistsInListOfConnectedUsbDevices is on the same object, and Monitor locks are
        /// reentrant, so it does not deadlock.
        /// </summary>
        public override void AddConnectedUsbDevices(List<UsbDevice> listOfUsbDevices)
        {
            lock (ListOfConnectedUsbDevices)
            {
                foreach (UsbDevice device in listOfUsbDevices)
                {
                    var usbDevice = (ZigbeeUsbDevice)device;

                    if (UsbDeviceExistsInListOfConnectedUsbDevices(usbDevice))
                    {
                        continue;
                    }

                    ListOfConnectedUsbDevices.Add(usbDevice);
                    // The lambda captures the loop-local usbDevice, so each job updates its own
                    // device. The slow WMI query runs outside the lock.
                    ThreadPool.QueueUserWorkItem(s => usbDevice.ComPorts = GetListOfComPortsInUseByConnectedUsbDevice(usbDevice));
                }
            }
        }

        /// <summary>
        /// Builds the device from the event data, then goes through AddConnectedUsbDevices, so the
        /// duplicate check and port lookup apply here too. The new object is returned even when an
        /// equal device was already listed and this one was skipped.
        /// </summary>
        protected override UsbDevice AddUsbDeviceToListOfConnectedUsbDevices(DeviceNotifyEventArgs deviceNotifyEventArguments)
        {
            ThrowArgumentExceptionOnNull(nameof(deviceNotifyEventArguments), deviceNotifyEventArguments);

            ZigbeeUsbDevice usbDevice = GetZigbeeUsbDevice(deviceNotifyEventArguments);

            AddConnectedUsbDevices(new List<UsbDevice> { usbDevice });

            return usbDevice;
        }

        protected override UsbDevice RemoveUsbDeviceFromListOfConnectedUsbDevices(DeviceNotifyEventArgs deviceNotifyEventArguments)
        {
            ThrowArgumentExceptionOnNull(nameof(deviceNotifyEventArguments), deviceNotifyEventArguments);

            lock (ListOfConnectedUsbDevices)
            {
                // Matches on serial number only. Returning right after Remove matters: the foreach
                // never advances over the changed list, which would throw.
                foreach (UsbDevice device in ListOfConnectedUsbDevices)
                {
                    var usbDevice = (ZigbeeUsbDevice)device;

                    if (usbDevice.SerialNumber.Equals(deviceNotifyEventArguments.Device.SerialNumber))
                    {
                        ListOfConnectedUsbDevices.Remove(usbDevice);

                        return usbDevice;
                    }
                }
            }

            // Returned when no listed device has the event's serial number.
            return null;
        }

        protected override bool UsbDeviceExistsInListOfConnectedUsbDevices(UsbDevice usbDevice)
        {
            ThrowArgumentExceptionOnNull(nameof(usbDevice), usbDevice);

            lock (ListOfConnectedUsbDevices)
            {
                // Whether two devices count as equal is decided by ZigbeeUsbDevice.Equals.
                if (ListOfConnectedUsbDevices.Cast<ZigbeeUsbDevice>().Any(usbDev => usbDev.Equals(usbDevice)))
                {
                    return true;
                }
            }

            return false;
        }

        protected override bool IsVendorAndProductSpecificDevice(DeviceNotifyEventArgs deviceNotifyEventArguments)
        {
            ThrowArgumentExceptionOnNull(nameof(deviceNotifyEventArguments), deviceNotifyEventArguments);

            // Notifications whose Device is not USB info are treated as non-matching and return
            // false.
            if (deviceNotifyEventArguments.Device is IUsbDeviceNotifyInfo usbDeviceNotifyInfo)
            {
                return (usbDeviceNotifyInfo.IdVendor.Equals(VendorId) && usbDeviceNotifyInfo.IdProduct.Equals(ProductId));
            }

            return false;
        }

        private ZigbeeUsbDevice GetZigbeeUsbDevice(DeviceNotifyEventArgs deviceNotifyEventArguments)
        {
            ThrowArgumentExceptionOnNull(nameof(deviceNotifyEventArguments), deviceNotifyEventArguments);

            return new ZigbeeUsbDevice((ushort)deviceNotifyEventArguments.Device.IdVendor,
                                       (ushort)deviceNotifyEventArguments.Device.IdProduct,
                                       deviceNotifyEventArguments.Device.SerialNumber,
                                       deviceNotifyEventArguments.Device.Name);
        }

        private List<string> GetListOfComPortsInUseByConnectedUsbDevice(ZigbeeUsbDevice usbDevice)
        {
            ThrowArgumentExceptionOnNull(nameof(usbDevice), usbDevice);

            return MapAsListWithoutDuplicates(GetSpecificConnectedUsbDevicesQueryObject(usbDevice)).ToList();
        }

        private IEnumerable<string> MapAsListWithoutDuplicates(ObjectQuery usbDeviceSearchQueryObject)
        {
            string machineName = Environment.MachineName;

            ManagementScope scope = SetManagementScope(machineName, @"\root\CIMV2");

            var usbControllersSearcher = new ManagementObjectSearcher(scope, usbDeviceSearchQueryObject);
            var comPortNumbers = new List<string>();

            using (usbControllersSearcher)
            {
                foreach (var usbController in usbControllersSearcher.Get())
                {
                    ManagementObject managementObject = (ManagementObject)usbController;
                    string fullNameOfUsbController = managementObject["Dependent"].ToString();

                    // Associations whose Dependent has no "USB\VID" text are dropped.
                    bool usbDeviceSerialNumberExistsInFullNameOfUsbController = fullNameOfUsbController.Contains("USB\\VID");

                    if (usbDeviceSerialNumberExistsInFullNameOfUsbController == false)
                    {
                        continue;
                    }

                    // The +8 skips the seven characters of "USB\VID" plus the one after them. For
                    // text ending in USB\VID_ABC" this leaves ABC", and removing the quote then
                    // gives ABC.
                    fullNameOfUsbController = fullNameOfUsbController.Substring(fullNameOfUsbController.LastIndexOf("USB\\VID", StringComparison.Ordinal) + 8);
                    fullNameOfUsbController = fullNameOfUsbController.Replace("\"", string.Empty);
                    comPortNumbers.Add(fullNameOfUsbController);
                }
            }

            // Duplicates are not removed, so two associations with the same tail give two equal
            // entries.
            return comPortNumbers;
        }

        private ObjectQuery GetSpecificConnectedUsbDevicesQueryObject(ZigbeeUsbDevice usbDevice)
        {
            ThrowArgumentExceptionOnNull(nameof(usbDevice), usbDevice);

            // Backslashes and single quotes are escaped for the WQL string literal. A null serial
            // becomes empty, which turns the filter into a prefix match on vendor and product
            // alone.
            string serialNumber = (usbDevice.SerialNumber ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            // This fragment carries the trailing % and the closing quote, while the opening quote
            // and leading % come from the next line. With vendor "1234", product "5678" and serial
            // "AB", the query reads Dependent like '%vid_1234&pid_5678\AB%'.
            string searchFilter = string.Format("vid_{0}&pid_{1}\\{2}%'", usbDevice.VendorIdAsString, usbDevice.ProductIdAsString, serialNumber);
            string subQuery = "select * from Win32_USBControllerDevice where Dependent like '%" + searchFilter;

            return new ObjectQuery(subQuery);
        }

        private ObjectQuery GetConnectedUsbDevicesQueryObject()
        {
            // Same pattern without a serial, so any instance of the vendor and product matches,
            // for example '%vid_1234&pid_5678\%'.
            string usbDeviceLookupQuery = string.Format("vid_{0}&pid_{1}\\%'", VendorIdAsString, ProductIdAsString);
            string queryObject = "select * from Win32_USBControllerDevice where Dependent like '%" + usbDeviceLookupQuery;

            return new ObjectQuery(queryObject);
        }

        private ManagementScope SetManagementScope(string machineName, string path)
        {
            ThrowArgumentExceptionOnNull(machineName, path);

            var connectionOptions = new ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                Authentication = AuthenticationLevel.Default,
                EnablePrivileges = true
            };

            // With path \root\CIMV2 this gives \\MACHINE\root\CIMV2, where MACHINE is the given
            // machine name.
            var managementScope = new ManagementScope
            {
                Path = new ManagementPath($@"\\{machineName}{path}"),
                Options = connectionOptions
            };

            // Connects at once, so connection or permission failures are thrown here instead of at
            // the first query.
            managementScope.Connect();

            return managementScope;
        }
    }
}
