using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace Utility
{
    /// <summary>
    /// Provides convenient methods for serializing and deserializing
    /// instances of arbitrary types to and from JSON.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Deserializes a JSON string into an instance of the specified type.
        /// </summary>
        /// <param name="json">The JSON string to deserialize.</param>
        /// <typeparam name="T">The type of object to deserialize.</typeparam>
        /// <returns>
        /// A deserialized instance of <typepara name="T" />.
        /// </returns>
        public static T Deserialize<T>(string json)
        {
            // The result is produced by ReadObject below; no instance of T is created up front,
            // so T needs no public parameterless constructor.
            T data;

            // Important to use the Unicode encoding; it's the only one that'll
            // deserialize correctly. No idea why.
            using (MemoryStream memoryStream = new MemoryStream(
                System.Text.Encoding.Unicode.GetBytes(json)))
            {
                // The serializer is built from T itself.
                DataContractJsonSerializer serializer =
                    new DataContractJsonSerializer(typeof(T));

                // The cast throws InvalidCastException if the JSON yields an object not assignable
                // to T; a JSON null gives null for reference types.
                data = (T)serializer.ReadObject(memoryStream);

                memoryStream.Close();
            }

            return data;
        }

        /// <summary>
        /// Deserializes a <see cref="MemoryStream"/> into an instance of the
        /// specified type.
        /// </summary>
        /// <param name="memoryStrm">
        /// The <see cref="MemoryStream"/> to deserialize.
        /// </param>
        /// <typeparam name="T">The type of object to deserialize.</typeparam>
        /// <returns>
        /// A deserialized instance of <typepara name="T" />.
        /// </returns>
        public static T Deserialize<T>(MemoryStream memoryStrm)
        {
            // As in the string overload, the result comes from ReadObject below, so T needs no
            // public parameterless constructor.
            T data;

            // The caller's stream is disposed here, so it cannot be reused after this call;
            // reading starts at its current Position, not at zero.
            using (memoryStrm)
            {
                DataContractJsonSerializer serializer =
                    new DataContractJsonSerializer(typeof(T));

                data = (T)serializer.ReadObject(memoryStrm);

                memoryStrm.Close();
            }

            return data;
        }

        /// <summary>
        /// Serializes an object into its JSON string representation.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        /// <typeparam name="T">The type of object to serialize.</typeparam>
        /// <returns>
        /// The JSON string representation of <paramref name="obj"/>.
        /// </returns>
        public static string Serialize<T>(T obj)
        {
            // The output is UTF-8 text; feeding it back through Deserialize(string) re-encodes it
            // as UTF-16 bytes, which the reader accepts.
            string jsonStr;

            // Uses the runtime type of obj, so a derived instance passed as a base T is written
            // with its own members; a null obj throws NullReferenceException here.
            DataContractJsonSerializer jsonSerializer =
                new DataContractJsonSerializer(obj.GetType());

            using (MemoryStream memoryStream = new MemoryStream())
            {
                jsonSerializer.WriteObject(memoryStream, obj);

                jsonStr = System.Text.Encoding.UTF8.GetString(
                    memoryStream.ToArray());
            }

            return jsonStr;
        }
    }
}
