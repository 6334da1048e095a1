/*
 * Holds the feature data that is written to and read from XML with XmlSerializer: a feature with
 * its named items, each item's DataTable mirrored as plain columns and rows, plus device info, an
 * OEM password and DALI settings. The dictionary and the DataTable are marked XmlIgnore and reach
 * XML only through mirror properties. The getters of those mirrors build them fresh from the live
 * object on each read, and their setters rebuild the live object. Copy constructors chain from
 * FeatureData through FeatureItemData and SerializableDataTable down to each row's value array, so
 * a copy can be edited without touching its source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace FeatureGenerics.DataHandler
{
#pragma warning disable CS0618 // Type or member is obsolete
    [Obsolete("We should handle the privileges different for the classes that now use this container")]
    public class PrivilegesData
    {
        public bool AllowEnabledRead { get; set; }

        public bool AllowEnabledWrite { get; set; }

        public bool AllowConfigurationRead { get; set; }

        public bool AllowConfigurationWrite { get; set; }
    }
#pragma warning restore CS0618 // Type or member is obsolete

    public class FeatureData
    {
        public const int VERSION_ZERO = 0;

        /// <summary>
        /// Raw keys from XML, kept only until BuildDictionary pairs them with _itemValues; the
        /// ItemKeys getter never reads this field.
        /// </summary>
        private string[] _itemKeys;

        private FeatureItemData[] _itemValues;

        public FeatureData()
        {
            // Every constructor chains here, so ItemData is not null right after construction.
            ItemData = new Dictionary<string, FeatureItemData>();
        }

        public FeatureData(FeatureData featureData)
           : this(featureData.FeatureId, featureData.FeatureIdExtension, featureData.FeatureVersion)
        {
            // Each entry is copied, key string and item data alike, so changing the copy's
            // dictionary or its tables leaves the source untouched.
            foreach (var itemData in featureData.ItemData)
            {
                ItemData.Add(string.Copy(itemData.Key), new FeatureItemData(itemData.Value));
            }
        }

        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
            : this()
        {
            FeatureId = featureId;
            FeatureIdExtension = featureIdExtension;
            FeatureVersion = featureVersion;
        }

        /// <summary>
        /// Written to XML as the element FeatureName, not FeatureId.
        /// </summary>
        [XmlElement(ElementName = "FeatureName")]
        public string FeatureId { get; set; }

        public int FeatureVersion { get; set; }

        public int? FeatureIdExtension { get; set; }

        /// <summary>
        /// Only exists for backwards compatibility, use <see cref="ItemData"/> for internal handling
        /// </summary>
        public string[] ItemKeys
        {
            // Built fresh from the dictionary on each read, so after loading it reflects ItemData,
            // not the array that was assigned to the setter.
            get => ItemData.Keys.ToArray();
            set => _itemKeys = value;
        }

        /// <summary>
        /// Only exists for backwards compatibility, use <see cref="ItemData"/> for internal handling
        /// </summary>
        public FeatureItemData[] ItemValues
        {
            // Dictionary keeps Keys and Values in the same order, so index i here pairs with index
            // i of ItemKeys.
            get => ItemData.Values.ToArray();
            set
            {
                _itemValues = value;
                // The rebuild is triggered here, so ItemKeys has to be assigned before ItemValues,
                // or _itemKeys is still unset when the pairing runs.
                BuildDictionary();
            }
        }

        /// <summary>
        /// Not serialized; it is saved and loaded only through ItemKeys and ItemValues.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, FeatureItemData> ItemData { get; set; }

        /// <summary>
        /// Temporary convenience method to combine <see cref="ItemKeys"/> and <see cref=" ItemValues"/> into the new dictionary
        /// </summary>
        public void BuildDictionary()
        {
            // Clearing first lets a repeated call replace the entries instead of adding keys that
            // are already present, which would make Add throw.
            ItemData.Clear();
            // Pairs by index: keys {"a","b"} with values {v0,v1} give a→v0 and b→v1. A duplicate
            // key makes Add throw, and fewer values than keys makes the index throw.
            for (var i = 0; i < _itemKeys.Length; i++)
            {
            	string key = _itemKeys[i];
                ItemData.Add(key, _itemValues[i]);
            }
        }
    }

    public class FeatureItemData
    {
        public FeatureItemData()
        {
        }

        public FeatureItemData(FeatureItemData featureItemData)
        {
            ItemName = featureItemData.ItemName;
            // ItemName is set first because the Data setter names the new DataTable after it. The
            // source table is turned into serializable form, copied, then rebuilt as a new
            // DataTable. A source with no table gives an empty table rather than null.
            Data = featureItemData.Data == null ? new SerializableDataTable() : new SerializableDataTable(featureItemData.Data);
        }

        /// <summary>
        /// Notice that this is not the parameter name as specified by the Feature Definition but the corresponding 
        /// subField name for RangedMapping. It is for instance beyond being unique. 
        /// </summary>
        public string ItemName { get; set; }

        public SerializableDataTable Data
        {
            // Each read builds a new object from FeatureData, so edits to the returned object do
            // not reach the table until it is assigned back through the setter.
            get => ConvertDataTableToSerializable();
            set => FeatureData = ConvertToDataTable(value);
        }

        /// <summary>
        /// Not serialized itself; it travels to XML as Data.
        /// </summary>
        [XmlIgnore]
        public System.Data.DataTable FeatureData { get; set; }

        private SerializableDataTable ConvertDataTableToSerializable()
        {
            if (FeatureData == null)
            {
                // An item without a table is written with no Data.
                return null;
            }

            var serDataTable = new SerializableDataTable
            {
                Columns = new List<SerializeDataColumn>()
            };

            // Convert DataTable -> SerializableDataTable
            foreach (System.Data.DataColumn columnValue in this.FeatureData.Columns)
            {
                var column = new SerializeDataColumn();

                column.Name = columnValue.ColumnName;
                // Stores the full type name, such as System.Int32, which ConvertToDataTable turns
                // back into a type with Type.GetType.
                column.Type = columnValue.DataType.ToString();

                serDataTable.Columns.Add(column);
            }

            foreach (System.Data.DataRow rowValue in this.FeatureData.Rows)
            {
                var row = new SerializeDataRow();

                // DBNull values are written as null, so every value stays lined up with its column.
                row.Values = rowValue.ItemArray.Select(x => x is DBNull ? null : x).ToArray();

                // The Rows list comes from the SerializableDataTable constructor; the object
                // initializer above replaced only Columns.
                serDataTable.Rows.Add(row);
            }

            return serDataTable;
        }

        private System.Data.DataTable ConvertToDataTable(SerializableDataTable dataTable)
        {
            // The table is named after the item's current ItemName.
            var newDataTable = new System.Data.DataTable(ItemName);

            foreach (var serColumn in dataTable.Columns)
            {
                System.Data.DataColumn column = new System.Data.DataColumn(serColumn.Name);
                column.DataType = System.Type.GetType(serColumn.Type);

                newDataTable.Columns.Add(column);
            }

            foreach (var row in dataTable.Rows)
            {
                // Each row's values go in column order, the same order in which ItemArray saved
                // them.
                newDataTable.Rows.Add(row.Values);
            }

            return newDataTable;
        }
    }

    /// <summary>
    /// Represents a <see cref="System.Data.DataTable"/> that can be serialized with <see cref="XmlSerializer"/>
    /// </summary>
    public class SerializableDataTable
    {
        public SerializableDataTable()
        {
            Columns = new List<SerializeDataColumn>();
            Rows = new List<SerializeDataRow>();
        }

        public SerializableDataTable(SerializableDataTable serializableDataTable)
            : this()
        {
            // Columns and rows are copied one by one into the empty lists made by this().
            Columns.AddRange(serializableDataTable.Columns.Select(c => new SerializeDataColumn(c)));
            Rows.AddRange(serializableDataTable.Rows.Select(r => new SerializeDataRow(r)));
        }

        public List<SerializeDataColumn> Columns { get; set; }

        public List<SerializeDataRow> Rows { get; set; }
    }

    public class SerializeDataColumn
    {
        public SerializeDataColumn()
        {
        }

        public SerializeDataColumn(SerializeDataColumn serializeDataColumn)
        {
            this.Name = serializeDataColumn.Name;
            this.Type = serializeDataColumn.Type;
        }

        public string Name { get; set; }

        public string Type { get; set; }
    }

    public class SerializeDataRow
    {
        public SerializeDataRow()
        {
        }

        public SerializeDataRow(SerializeDataRow serializeDataRow)
        {
            // Copies the array, so replacing an element in one row leaves the other row unchanged,
            // though both rows refer to the same element objects.
            Values = new object[serializeDataRow.Values.Length];
            serializeDataRow.Values.CopyTo(Values, 0);
        }

        public object[] Values { get; set; }
    }

    public class DeviceInfo
    {
        private string _deviceTwelveNc;
 
        public DeviceInfo()
        {
        }

        public DeviceInfo(DeviceInfo deviceInfo)
        {
            DeviceName = deviceInfo.DeviceName;
            DeviceVersion = deviceInfo.DeviceVersion;
            DeviceTwelveNc = deviceInfo.DeviceTwelveNc;
        }

        public string DeviceName { get; set; }

        public string DeviceVersion { get; set; }

        public string DeviceTwelveNc
        {
            get => _deviceTwelveNc;

            set
            {
                // Null, the empty string, the all-zero string and the current value are ignored,
                // so they never clear or overwrite a number already set. In the copy constructor,
                // a source without a number leaves this one null.
                if (!string.IsNullOrEmpty(value) && value != "000000000000" && _deviceTwelveNc != value)
                {
                    _deviceTwelveNc = value;
                }
            }
        }
    }

    public class OemWriteProtection
    {
        public OemWriteProtection()
        {
        }

        public OemWriteProtection(OemWriteProtection oemWriteProtection)
        {
            Password = oemWriteProtection.Password;
        }

        public string Password { get; set; }
    }

    public class DaliSettings
    {
        [XmlAttribute(AttributeName = "Version")]
        public int FileVersion
        {
            // Saving always writes the current DaliSettingsVersion (1), while loading puts the
            // file's own number into Version.
            get => DaliSettingsVersion;
            set => this.Version = value;
        }

        [XmlIgnore]
        public int Version { get; set; }

        public string ShortAddress { get; set; }

        /// <summary>
        /// Defaults to an empty Groups, so it is not null unless null is assigned.
        /// </summary>
        public Groups Groups { get; set; } = new Groups();

        [XmlIgnore]
        public static readonly int DaliSettingsVersion = 1;
    }

    public class Groups
    {
        public string Status { get; set; }

        /// <summary>
        /// Each entry is written as its own Group element directly inside Groups, with no wrapping
        /// list element.
        /// </summary>
        [XmlElement("Group")]
        public List<string> Group { get; set; } = new List<string>();
    }
}
