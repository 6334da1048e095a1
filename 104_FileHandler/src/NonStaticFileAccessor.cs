using System;
using System.IO;
using System.Xml.Serialization;

namespace FileHandler
{
    /// <summary>
    /// Reads and writes objects as XML files with <see cref="XmlSerializer"/>.
    /// </summary>
    public class NonStaticFileAccessor : INonStaticFileAccessor
    {
        /// <summary>
        /// A file whose root element does not belong to the type throws InvalidOperationException.
        /// </summary>
        public object Load(string filePath, Type type)
        {
            using (var stream = File.OpenRead(filePath))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        public void SaveObjectToXml(string filePath, object objectToSave, Type type)
        {
            using (var stream = File.Create(filePath))
            {
                new XmlSerializer(type).Serialize(stream, objectToSave);
            }
        }

        /// <summary>
        /// The program encrypts its files with the conversion library (ConversionWrapper), whose
        /// cipher is not part of this code, so no encrypted file can be written.
        /// </summary>
        public void SerializeObjectAndEncrypt(object objectToSave, string filePath)
        {
            throw new NotSupportedException("Encrypted files are written by the conversion library (ConversionWrapper), whose cipher is not available; save the file as XML instead.");
        }
    }
}
