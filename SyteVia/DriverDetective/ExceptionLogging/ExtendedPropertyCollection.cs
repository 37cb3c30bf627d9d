using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyteVia.DriverDetective.ExceptionLogging
{
    /// <summary>
    /// Named values added to a log entry.
    /// </summary>
    [Serializable]
    public class ExtendedPropertyCollection : List<ExtendedProperty>
    {
        /// <summary>
        /// Adds a named value.
        /// </summary>
        public void Add(string key, string value)
        {
            // Duplicate keys become separate entries, because nothing checks for an existing key.
            // A null key or value is accepted.
            Add(new ExtendedProperty { Key = key, Value = value });
        }
    }

    /// <summary>
    /// A named value of a log entry.
    /// </summary>
    [Serializable]
    public class ExtendedProperty
    {
        /// <summary>The name.</summary>
        [XmlAttribute("key")]
        public string Key { get; set; }

        /// <summary>The value.</summary>
        [XmlText]
        public string Value { get; set; }
    }
}
