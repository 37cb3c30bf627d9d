using System;
using System.Xml;

namespace SyteVia.Common.Serialization
{
    /// <summary>
    /// Writes elements through an <see cref="XmlWriter"/>; the counterpart of <see cref="XmlReaderHelper"/>.
    /// </summary>
    public class XmlWriterHelper
    {
        private readonly XmlWriter _xmlWriter;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlWriterHelper"/> class.
        /// </summary>
        /// <param name="xmlWriter">The writer to write to.</param>
        public XmlWriterHelper(XmlWriter xmlWriter)
        {
            _xmlWriter = xmlWriter;
        }

        /// <summary>
        /// Writes a string element; a null value is written as a nil element.
        /// </summary>
        public void WriteElement(string name, string value)
        {
            if (value == null)
            {
                _xmlWriter.WriteStartElement(name);
                // A null value becomes xsi:nil="true" and not an empty element, so a reader can
                // tell null from an empty string. The xsi prefix is declared on this element if it
                // is not already in scope.
                _xmlWriter.WriteAttributeString("xsi", "nil", "http://www.w3.org/2001/XMLSchema-instance", "true");
                _xmlWriter.WriteEndElement();
                return;
            }
            _xmlWriter.WriteElementString(name, value);
        }

        /// <summary>
        /// Writes an integer element.
        /// </summary>
        public void WriteElement(string name, int value)
        {
            // XmlConvert writes the invariant XML form (for example "-1234", with no grouping
            // separators), so the current culture never changes the output.
            _xmlWriter.WriteElementString(name, XmlConvert.ToString(value));
        }

        /// <summary>
        /// Writes a Guid element.
        /// </summary>
        public void WriteElementGuid(string name, Guid value)
        {
            _xmlWriter.WriteElementString(name, XmlConvert.ToString(value));
        }

        /// <summary>
        /// Writes an enum element by its name.
        /// </summary>
        public void WriteElementEnum<T>(string name, T value) where T : struct
        {
            // The member name is written, not its number, so renaming an enum member changes the
            // XML. A flags value comes out as "A, B".
            _xmlWriter.WriteElementString(name, value.ToString());
        }

        /// <summary>
        /// Writes an object as an element of the given name through the XmlSerializer.
        /// </summary>
        public void WriteObject<T>(string name, T value)
        {
            var serializer = XmlSerializerCache.Create(typeof(T), new System.Xml.Serialization.XmlRootAttribute(name));
            var namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
            // The empty prefix and namespace pair stops the serializer from adding xmlns:xsi and
            // xmlns:xsd declarations to the root element.
            namespaces.Add(string.Empty, string.Empty);
            serializer.Serialize(_xmlWriter, value, namespaces);
        }
    }
}
