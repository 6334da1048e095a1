/*
 * Holds DALI device details and formats them as property and value rows for display. Optional
 * numeric parts show the not-available text when unset.
 */
using System.Data;

namespace NetworkLayout
{
    public class DaliNodeInfo : NodeInfo
    {
        /// <summary>
        /// When the major DALI version equals this value, the version is shown as unknown rather
        /// than as a number.
        /// </summary>
        private const int NOT_IMPLEMENTED = 0xFF;

        public int? SubFamilyType { get; set; }

        public int? SupportedDaliVersionMajor { get; set; }

        public int? SupportedDaliVersionMinor { get; set; }

        public int? HardwareVersionMajor { get; set; }

        public int? HardwareVersionMinor { get; set; }

        public override DataTable GetProperties()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(Strings.Property, typeof(string));
            dataTable.Columns.Add(Strings.Value, typeof(string));
            dataTable.Rows.Add(Strings.DaliVersion, GetDisplayableDaliVersion());
            dataTable.Rows.Add(Strings.HardwareVersion, GetDisplayableHardwareVersion());
            dataTable.Rows.Add(Strings.FirmwareVersion, GetDisplayableFirmwareVersion());
            // When a twelve-numbered code is set, the last row shows its label and value;
            // otherwise it shows the device identifier's label and value.
            dataTable.Rows.Add((TwelveNumberedCode != null) ? Strings.TwelveNumberedCode : Strings.DeviceIdentifier, (TwelveNumberedCode != null) ? GetDisplayableTwelveNumberedCode() : GetDisplayableDeviceIdentifier());
            return dataTable;
        }

        public override string GetDisplayableHardwareVersion()
        {
            // Both parts must be present: major 3 and minor 1 give "3.1", while a missing minor
            // gives the not-available text.
            if (!HardwareVersionMajor.HasValue || !HardwareVersionMinor.HasValue)
            {
                return Strings.NotAvailable;
            }

            return HardwareVersionMajor + "." + HardwareVersionMinor;
        }

        private string GetDisplayableDaliVersion()
        {
            if (!SupportedDaliVersionMajor.HasValue)
            {
                return Strings.NotAvailable;
            }

            if (SupportedDaliVersionMajor == NOT_IMPLEMENTED)
            {
                return Strings.Unknown;
            }

            // Only versions above 1 include the minor part: major 2 with minor 0 gives "2.0",
            // while major 1 gives just "1".
            if (SupportedDaliVersionMajor > 1)
            {
                return SupportedDaliVersionMajor + "." + SupportedDaliVersionMinor;
            }

            return SupportedDaliVersionMajor.ToString();
        }
    }
}
