using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace FileHandler.MemoryMap
{
    /// <summary>
    /// The memory layout of a device (its MB file): the fields of its data containers (memory
    /// banks), found by name or by container number and address. The memory map is XML text:
    /// <code>
    /// &lt;MemoryMap BigEndian="true"&gt;
    ///   &lt;DataContainer DC="0" DCName="MB0"&gt;
    ///     &lt;Item Identifier="Gtin" Addr="0x03" Size="6" Count="1" /&gt;
    ///   &lt;/DataContainer&gt;
    /// &lt;/MemoryMap&gt;
    /// </code>
    /// DC, Addr, Size and Count are decimal, or hexadecimal with a 0x prefix. Size is the number of
    /// bytes of one item and Count the number of items of the field. BigEndian (false when absent)
    /// says that the device stores multi-byte items most significant byte first.
    /// </summary>
    public class MemoryMapper
    {
        private const string HEX_PREFIX = "0x";

        private readonly List<MemoryMapItem> _items = new List<MemoryMapItem>();

        /// <summary>
        /// Whether the device stores multi-byte items most significant byte first.
        /// </summary>
        public bool BigEndian { get; private set; }

        /// <summary>
        /// Loads the memory map from its text, replacing any map loaded before. Text that is not
        /// XML throws XmlException; a missing or malformed number throws FormatException.
        /// </summary>
        /// <param name="memoryMap">The memory-map text.</param>
        public void Initialize(string memoryMap)
        {
            XElement root = XDocument.Parse(memoryMap).Root;

            _items.Clear();
            BigEndian = (bool?)root.Attribute("BigEndian") ?? false;
            foreach (XElement container in root.Elements("DataContainer"))
            {
                int dc = ParseNumber(container, "DC");
                string dcName = (string)container.Attribute("DCName");
                foreach (XElement item in container.Elements("Item"))
                {
                    _items.Add(new MemoryMapItem
                    {
                        DC = dc,
                        DCName = dcName,
                        Identifier = (string)item.Attribute("Identifier"),
                        Addr = ParseNumber(item, "Addr"),
                        Size = ParseNumber(item, "Size"),
                        Count = ParseNumber(item, "Count")
                    });
                }
            }
        }

        /// <summary>
        /// Loads the memory map from a file, replacing any map loaded before.
        /// </summary>
        /// <param name="filePath">The memory-map file with its path.</param>
        /// <param name="isEncrypted">Whether the file is encrypted.</param>
        public void Initialize(string filePath, bool isEncrypted)
        {
            // Encrypted files are made by the conversion library, whose cipher is not part of this
            // code, so only plain memory-map files can be read.
            if (isEncrypted)
            {
                throw new NotSupportedException("Encrypted memory-map files are decrypted by the conversion library (ConversionWrapper), whose cipher is not available; load the plain memory-map file instead.");
            }

            Initialize(File.ReadAllText(filePath));
        }

        /// <summary>
        /// Whether the data container has a field of that name.
        /// </summary>
        public bool ItemExists(string dc, string fieldName)
        {
            return GetItem(dc, fieldName) != null;
        }

        /// <summary>
        /// The field of that name in the data container of that name, or null.
        /// </summary>
        public MemoryMapItem GetItem(string dc, string fieldName)
        {
            return _items.FirstOrDefault(item => item.DCName == dc && item.Identifier == fieldName);
        }

        /// <summary>
        /// The field that starts at the address in the data container of that number, or null.
        /// </summary>
        public MemoryMapItem GetItem(int dc, int addr)
        {
            return _items.FirstOrDefault(item => item.DC == dc && item.Addr == addr);
        }

        private static int ParseNumber(XElement element, string attributeName)
        {
            string text = (string)element.Attribute(attributeName);
            if (text == null)
            {
                throw new FormatException($"The memory map's {element.Name} element lacks {attributeName}.");
            }

            return text.StartsWith(HEX_PREFIX, StringComparison.OrdinalIgnoreCase)
                ? int.Parse(text.Substring(HEX_PREFIX.Length), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
