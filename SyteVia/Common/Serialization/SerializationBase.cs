using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace SyteVia.Common.Serialization
{
    /// <summary>
    /// Base of the objects kept as XML: XmlSerializer helpers, and the element by element
    /// read/write pattern (<see cref="ReadXmlItem"/>, <see cref="WriteXmlElements"/>) for derived classes that use it.
    /// </summary>
    public abstract class SerializationBase
    {
        #region Static Methods

        /// <summary>
        /// Serializes an object, as the type it is, to an XML string.
        /// </summary>
        public static string ToXML<T>(T value)
        {
            var builder = new StringBuilder();
            // No declaration is written, because one written to a StringBuilder would name UTF-16,
            // which would not match the UTF-8 file that Save writes.
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                // The runtime type is used so members of a derived class are written; a null value
                // falls back to T. ToXML() relies on this, since it passes itself as object.
                XmlSerializerCache.Create(value == null ? typeof(T) : value.GetType()).Serialize(writer, value);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Deserializes an object from an XML string.
        /// </summary>
        public static T FromXML<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)XmlSerializerCache.Create(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Saves an object as XML to a file.
        /// </summary>
        public static void Save<T>(T value, string path)
        {
            File.WriteAllText(path, ToXML<T>(value), Encoding.UTF8);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts the object to its XML string.
        /// </summary>
        public virtual string ToXML()
        {
            return ToXML<object>(this);
        }

        /// <summary>
        /// Saves the object as XML to a file.
        /// </summary>
        public virtual void Save(string path)
        {
            File.WriteAllText(path, ToXML(), Encoding.UTF8);
        }

        #endregion

        #region IXmlSerializable pattern

        /// <summary>
        /// Gets the schema (none).
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the object's elements, handing each child element to <see cref="ReadXmlItem"/>.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            // This must be read before ReadStartElement moves past the start tag. An empty element
            // has no end tag to read, so the early return is required.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }
            // The helper records the node the reader stands on now as its creation node.
            var helper = new XmlReaderHelper(reader);
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string name = reader.LocalName;
                    int depth = reader.Depth;
                    ReadXmlItem(helper);
                    // If ReadXmlItem left the reader on the same element it started on (same name
                    // and depth), it consumed nothing. Skipping it keeps the loop from repeating
                    // forever.
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == name && reader.Depth == depth)
                    {
                        reader.Skip();
                    }
                }
                else
                {
                    // Text and other non-element nodes between children are passed over.
                    reader.Read();
                }
                reader.MoveToContent();
            }
            // This consumes the object's own end tag, so ReadXmlItem must not read past the end of
            // the child it was given.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes the object's elements through <see cref="WriteXmlElements"/>.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            // Only the children are written; the enclosing element is not written here.
            WriteXmlElements(new XmlWriterHelper(writer));
        }

        /// <summary>
        /// Reads one child element; the base skips it.
        /// </summary>
        protected virtual void ReadXmlItem(XmlReaderHelper helper)
        {
            helper.XmlReader.Skip();
        }

        /// <summary>
        /// Writes the child elements; the base writes none.
        /// </summary>
        protected virtual void WriteXmlElements(XmlWriterHelper helper)
        {
        }

        #endregion
    }
}
