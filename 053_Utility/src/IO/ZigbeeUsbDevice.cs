/*
 * A UsbDevice subtype that adds a settable list of COM port names and a typed Equals that hands
 * the comparison to the base class.
 */
namespace Utility.IO
{
    using System.Collections.Generic;

    public class ZigbeeUsbDevice : UsbDevice, System.IEquatable<ZigbeeUsbDevice>
    {
        public ZigbeeUsbDevice(
            int vendorId,
            int productId,
            string serialNumber,
            string name) : base(vendorId, productId, serialNumber, name)
        {
        }

        #region Properties

        public List<string> ComPorts { get; set; }

        #endregion // Properties

        #region Implementation of IEquatable<ZigbeeUsbDevice>

        /// <summary>
        /// The result comes entirely from the base class Equals, so ComPorts plays no part in
        /// equality.
        /// </summary>
        public bool Equals(ZigbeeUsbDevice other)
        {
            return base.Equals(other);
        }

        #endregion // Implementation of IEquatable<ZigbeeUsbDevice>
    }
}
