using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SyteVia.Common.Serialization
{
    /// <summary>
    /// Saves and loads serializable objects (such as exceptions) to and from files.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Saves an object to a file.
        /// </summary>
        public static void Serialize(object value, string path)
        {
            using (var stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, value);
            }
        }

        /// <summary>
        /// Loads an object from a file.
        /// </summary>
        public static T Deserialize<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
