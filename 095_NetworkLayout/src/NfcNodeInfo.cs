/*
 * Produces a two-column string table of an NFC node's properties, pairing localized resource
 * labels with display values from methods inherited from the base class.
 */
using System.Data;

namespace NetworkLayout
{
    public class NfcNodeInfo : NodeInfo
    {
        public override DataTable GetProperties()
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("Key", typeof(string));
            dataTable.Columns.Add("Value", typeof(string));
            // Four rows are added, one per property, and the table keeps them in the order of
            // these calls; each row pairs a label with its value.
            dataTable.Rows.Add(new object[]
            {
                Strings.NfcTwelveNumberedCodeKey,
                GetDisplayableTwelveNumberedCode()
            });
            dataTable.Rows.Add(new object[]
            {
                Strings.NfcDeviceTypeKey,
                GetDisplayableDeviceType()
            });
            dataTable.Rows.Add(new object[]
            {
                Strings.NfcFirmwareVersionKey,
                GetDisplayableFirmwareVersion()
            });
            dataTable.Rows.Add(new object[]
            {
                Strings.NfcDeviceIdentifierKey,
                GetDisplayableDeviceIdentifier()
            });
            return dataTable;
        }
    }
}
