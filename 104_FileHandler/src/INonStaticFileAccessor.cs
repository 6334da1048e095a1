using System;

namespace FileHandler
{
    /// <summary>
    /// Reads and writes objects as files, through an instance so that callers can be given
    /// another accessor.
    /// </summary>
    public interface INonStaticFileAccessor
    {
        /// <summary>
        /// Reads an object of the given type from an XML file.
        /// </summary>
        object Load(string filePath, Type type);

        /// <summary>
        /// Writes an object of the given type to an XML file, replacing the file.
        /// </summary>
        void SaveObjectToXml(string filePath, object objectToSave, Type type);

        /// <summary>
        /// Writes an object to an encrypted file.
        /// </summary>
        void SerializeObjectAndEncrypt(object objectToSave, string filePath);
    }
}
