using System;
using System.IO;
using System.Runtime.Serialization;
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
                // File.Create overwrites an existing file.
                new BinaryFormatter().Serialize(stream, value);
            }
        }

        /// <summary>
        /// Loads an object from a file; the file may hold only objects of <typeparamref name="T"/> (and the data of exceptions).
        /// </summary>
        public static T Deserialize<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                // The binder decides which types the file may create. A type it refuses makes the
                // whole load fail with SerializationException.
                return (T)new BinaryFormatter { Binder = new TypeBinder(typeof(T)) }.Deserialize(stream);
            }
        }

        /// <summary>
        /// Admits a type, the types derived from it and what an exception's data holds (its dictionary, strings and
        /// URIs); refuses any other type of a file.
        /// </summary>
        private sealed class TypeBinder : SerializationBinder
        {
            private readonly Type _type;

            public TypeBinder(Type type)
            {
                _type = type;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A type that cannot be found comes back null and is refused.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                // Uri and ListDictionaryInternal are admitted because an exception's Data
                // dictionary is of that type and may hold URIs. The prefix test also takes the
                // type nested inside it that holds its entries.
                if (type != null && (_type.IsAssignableFrom(type) || type == typeof(Uri) || type.FullName.StartsWith("System.Collections.ListDictionaryInternal", StringComparison.Ordinal)))
                {
                    return type;
                }
                throw new SerializationException("The type " + typeName + " may not be loaded from this file.");
            }
        }
    }
}
