using System;
using System.Data;
using Utility;

namespace NetworkLayout {
    /// <summary>
    /// NodeInfo abstract class.
    /// </summary>
    public abstract class NodeInfo : INodeInfo {
        /// <summary>
        /// Status if node's properties have been read or not.
        /// </summary>
        public bool PropertiesRead { get; set; } = false;

        /// <summary>
        /// Firmware revison.
        /// </summary>
        public int? FirmwareRevision { get; set; } 

        /// <summary>
        /// Typically assigned to memory banks in the physical devices which contains the hardware data, and device specific data.
        /// </summary>
        public int? FamilyType { get; set; } 

        /// <summary>
        /// 12 numbered code.
        /// </summary>
        public byte[] TwelveNumberedCode { get; set; }

        /// <summary>
        /// Device type, which provides the meaning of the Footprint field found in mode descriptor data.
        /// </summary>
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Identifies the uppermost significant 24 bits of the global 48-bit UID. Contains either a designation for the organization that assigned the 
        /// Manufacturer ID and the Device ID. Or, when the uppermost significant 24 bits are set to a designated value 0, it represents a well-known 
        /// locally assigned UID set reserved for use by the ESTA DMX RT Standard. And optionally by Section 9.2.e Controller Responses of ANSI E1.20-2010.
        /// </summary>
        public UidType UidType { get; set; }

        /// <summary>
        /// 12 character short text string for the device.
        /// </summary>
        public string DeviceIdentifier { get; set; }
        
        /// <summary>
        /// Firmware release level.
        /// </summary>
        public string FirmwareReleaseLevel { get; set; }

        /// <summary>
        /// GetProperties <see cref="DataTable"/> with manufacturer specific properties.
        /// </summary>
        /// <returns>The node's properties information.</returns>
        public abstract DataTable GetProperties();

        /// <summary>
        /// Get the hardware version.
        /// </summary>
        /// <returns>Returns the hardware version as a string.</returns>
        public virtual string GetDisplayableHardwareVersion() {
            // The default has no hardware version; derived classes that know one override this.
            return Strings.Empty;
        }


        /// <summary>
        /// Get firmware version.
        /// </summary>
        /// <returns>Returns the firmware version as a string</returns>
        public string GetDisplayableFirmwareVersion() {
            // Null gives an empty string, so callers can test for "nothing to show" the same way
            // for every displayable value.
            return this.FirmwareRevision == null ? Strings.Empty : this.FirmwareRevision.ToString();
        }

        /// <summary>
        /// Convert a 12 numbered code byte array to a hex string.
        /// </summary>
        /// <returns>String representation of the 12 numberd code.</returns>
        public string GetDisplayableTwelveNumberedCode() {
            // Null and zero-length arrays are both treated as "no code", which is what
            // DefaultNodeInfo checks to decide whether to add a row.
            return this.TwelveNumberedCode == null || this.TwelveNumberedCode.Length == 0 ? Strings.Empty : Conversion.ParseByteArrayToHexString(this.TwelveNumberedCode);
        }

        /// <summary>
        /// Get the string representation of the DeviceType.
        /// </summary>
        /// <returns>String representation of the DeviceType.</returns>
        public string GetDisplayableDeviceType() {
            // IsDefined guards against undefined numeric values cast into the enum, which would
            // otherwise display as bare numbers.
            return Enum.IsDefined(typeof(DeviceType), this.DeviceType) ? Enum.GetName(typeof(DeviceType), this.DeviceType) : Strings.Empty;
        }

        /// <summary>
        /// Get the string representation of the 12 character identifier.
        /// </summary>
        /// <returns>String representation of the 12 character identifier.</returns>
        public string GetDisplayableDeviceIdentifier() {
            // Whitespace-only identifiers are returned unchanged, unlike the release level, which
            // treats whitespace as empty.
            return string.IsNullOrEmpty(this.DeviceIdentifier) ? Strings.Empty : this.DeviceIdentifier;
        }

        /// <summary>
        /// Get the string representation of the firmware releave level.
        /// </summary>
        /// <returns>String representation of the firmware releave level.</returns>
        public string GetDisplayableFirmwareReleaseLevel() {
            return string.IsNullOrWhiteSpace(this.FirmwareReleaseLevel) ? Strings.Empty : this.FirmwareReleaseLevel;
        }
    }
}
