using System.IO;
using System.Xml.Serialization;
using SyteVia.Common.Cryptography;

namespace SyteVia.Common.Serialization
{
    /// <summary>
    /// Reads and writes objects as XML streams, plain or encrypted with the default key.
    /// </summary>
    public static class SerializationUtility
    {
        /// <summary>
        /// Reads an object from a plain XML stream.
        /// </summary>
        public static T FromXML<T>(Stream stream, XmlRootAttribute root)
        {
            // The root, when given, replaces the type's root element name. The cache keys it by
            // element name only.
            return (T)XmlSerializerCache.Create(typeof(T), root).Deserialize(stream);
        }

        /// <summary>
        /// Reads an object from an encrypted XML stream.
        /// </summary>
        public static T FromEncryptedXML<T>(Stream stream, XmlRootAttribute root)
        {
            var buffer = new MemoryStream();
            // The whole remaining stream is copied into memory, since decryption works on a byte
            // array.
            stream.CopyTo(buffer);
            using (var plain = new MemoryStream(Cryptographer.DecryptDefault(buffer.ToArray())))
            {
                return FromXML<T>(plain, root);
            }
        }

        /// <summary>
        /// Writes an object as encrypted XML to a stream.
        /// </summary>
        public static void ToEncryptedXML<T>(T value, Stream stream, XmlRootAttribute root)
        {
            using (var plain = new MemoryStream())
            {
                // The XML is built in full before encryption, so nothing reaches the stream if
                // serialization throws.
                XmlSerializerCache.Create(typeof(T), root).Serialize(plain, value);
                var data = Cryptographer.EncryptDefault(plain.ToArray());
                stream.Write(data, 0, data.Length);
            }
        }
    }
}
