/*
 * Holds the settings read for one Art-Net node and turns them into a two-column table of label and
 * value rows for display. GetProperties builds the table row by row. Optional fields go through
 * helper methods that put in the not-available text when a field is unset. Port, IP address and
 * universe are added as stored.
 */
using System.Data;
using System.Globalization;

namespace NetworkLayout
{
    public class ArtNetNodeInfo : NodeInfo
    {
        public string ControllerIpAddress { get; set; }

        public byte ControllerPort { get; set; }

        public int Universe { get; set; }

        public int? Revision { get; set; }

        public byte? PatchNumber { get; set; }

        public int? DmxAddress { get; set; }

        /// <summary>
        /// Rows are added in a fixed order, from revision first to universe last. In each row the
        /// first cell holds the label text and the second holds the value.
        /// </summary>
        public override DataTable GetProperties()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(Strings.DeviceIdentifier, typeof(string));
            dataTable.Columns.Add(Strings.HardwareVersion, typeof(string));
            dataTable.Rows.Add(Strings.Revision, GetDisplayableRevision());
            dataTable.Rows.Add(Strings.PatchNumber, GetDisplayablePatchNumber());
            dataTable.Rows.Add(Strings.DmxAddress, GetDisplayableDmxAddress());
            dataTable.Rows.Add(Strings.TypeLabel, GetDisplayableDeviceType());
            dataTable.Rows.Add(Strings.TwelveNumberedCode, GetDisplayableTwelveNumberedCode());
            dataTable.Rows.Add(Strings.Port, ControllerPort);
            dataTable.Rows.Add(Strings.IpAddress, ControllerIpAddress);
            dataTable.Rows.Add(Strings.UniverseNumber, Universe);
            return dataTable;
        }

        /// <summary>
        /// All three helpers follow the same pattern: a null value gives the not-available text,
        /// and otherwise the value becomes invariant-culture digits, so patch 7 shows as "7" in any
        /// locale.
        /// </summary>
        private object GetDisplayablePatchNumber()
        {
            if (!PatchNumber.HasValue)
            {
                return Strings.NotAvailable;
            }

            return PatchNumber.Value.ToString(CultureInfo.InvariantCulture);
        }

        private object GetDisplayableRevision()
        {
            if (!Revision.HasValue)
            {
                return Strings.NotAvailable;
            }

            return Revision.Value.ToString(CultureInfo.InvariantCulture);
        }

        private object GetDisplayableDmxAddress()
        {
            if (!DmxAddress.HasValue)
            {
                return Strings.NotAvailable;
            }

            return DmxAddress.Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
