/*
 * Describes the supported product catalogue as an XML document: a root with a file version
 * attribute holding repeated product entries, each with a short-name attribute, a product name and
 * a factory firmware version, plus a lookup by name and version.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace DevLayer
{
	[System.Serializable]
	[XmlRoot(ElementName = "Products")]
	public class SupportedDevicesCollection
	{
		public SupportedDevicesCollection()
		{
			// Starting with an empty list means a lookup on a newly built collection returns null
			// instead of throwing.
			Items = new List<SupportedDevice>();
		}

		[XmlAttribute(AttributeName = "FileVersion")]
		public string Version { get; set; }

		[XmlElement(ElementName = "Product")]
		public List<SupportedDevice> Items { get; set; }

		public SupportedDevice GetSupportedDevice(string productName, string factoryFirmwareVersion)
		{
			// Both fields must match exactly with case-sensitive string equality; the first match
			// wins, and null is returned when none matches.
			return Items.FirstOrDefault(product => product.Name == productName && product.Version == factoryFirmwareVersion);
		}
	}

	[System.Serializable]
	[XmlRoot(ElementName = "Product")]
	public class SupportedDevice
	{
		/// <summary>
		/// XmlSerializer needs a parameterless constructor to create entries while reading.
		/// </summary>
		public SupportedDevice(){}

		public SupportedDevice(string productShortName, string productName, string version)
		{
			ShortName = productShortName;
			Name = productName;
			Version = version;
		}

		[XmlAttribute(AttributeName = "Name")]
		public string ShortName { get; set; }

		[XmlElement("ProductName")]
		public string Name { get; set; }

		[XmlElement("FactoryFirmwareVersion")]
		public string Version { get; set; }
	}
}
