/*
 * Zigbee node info that counts its properties as read from construction and reports them as an
 * empty key/value table.
 */
using System.Data;

namespace NetworkLayout
{
    public class ZigbeeNodeInfo : NodeInfo
    {
        public ZigbeeNodeInfo()
        {
            PropertiesRead = true;
        }

        public bool InterPanScanResult { get; set; }

        public string ModelIdentifier { get; set; }

        public override DataTable GetProperties()
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("Key", typeof(string));
            dataTable.Columns.Add("Value", typeof(string));
            // No rows are added; only the two columns exist.
            return dataTable;
        }
    }
}
