/*
 * Holds a USB device's vendor and product ids, serial number and display name, and compares
 * devices by ids and serial number. The ids are fixed at construction, while the serial number and
 * name can be changed later. The name plays no part in equality, so two devices with different
 * names but matching ids and serial compare equal.
 */
using System;

namespace Utility.IO
{
    public class UsbDevice : IEquatable<UsbDevice>
    {
        private readonly int _vendorId;
        private readonly int _productId;

        public UsbDevice(int vendorId, int productId, string serialNumber, string name)
        {
            _vendorId = vendorId;
            SerialNumber = serialNumber;
            _productId = productId;
            Name = name;
        }

        public int VendorId
        {
            get { return _vendorId; }
        }

        public string VendorIdAsString
        {
            // "X2" pads to at least two uppercase hex digits, so vendor id 10 gives "0x0A" and
            // 4660 gives "0x1234".
            get { return string.Format("0x{0}", _vendorId.ToString("X2")); }
        }

        public int ProductId
        {
            get { return _productId; }
        }

        public string ProductIdAsString
        {
            get { return string.Format("0x{0}", _productId.ToString("X2")); }
        }

        public string SerialNumber { get; set; }

        public string Name { get; set; }

        public bool Equals(int vendorId, int productId, string serialNumber)
        {
            // Both serials are upper-cased with the invariant culture, so "ab12" matches "AB12"; a
            // null serial on either side makes the call throw.
            return _vendorId == vendorId && _productId == productId && SerialNumber.ToUpperInvariant() == serialNumber.ToUpperInvariant();
        }

        public bool Equals(UsbDevice other)
        {
            return Equals(other.VendorId, other.ProductId, other.SerialNumber);
        }
    }
}
