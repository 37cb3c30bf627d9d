/*
 * Reads typed values out of an XmlReader through XmlReaderHelper, a cursor wrapper that remembers
 * the element it was created on, and caches XmlSerializer instances in XmlSerializerCache for the
 * object-reading paths. The typed element reads follow one pattern: SkipNull handles empty or
 * xsi:nil elements, ReadStartElement consumes the opening tag, text or CDATA content is converted,
 * and ReadEndElement consumes the closing tag, with whitespace and comments skipped around each
 * step. Attribute reads look up an attribute by name and then advance with ReadNextNode, so they
 * move the shared reader position as a side effect. XmlSchemaValidatorAttribute only carries a
 * method name for a type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Management;
using System.Web.Services;
namespace SyteVia.Common.Serialization
{
	/// <summary>
	/// Wraps one XmlReader whose position is shared by every method here; the read methods move
	/// that reader forward, so callers must call them in the order the nodes appear in the input.
	/// </summary>
	public class XmlReaderHelper
	{
		private const bool LOGGING_ENABLED = false;
		private System.Xml.XmlReader _xmlReader;
		/// <summary>
		/// Name and depth of the node the reader was on when this helper was built; the
		/// creation-node checks compare against them to tell when the helper's own element has been
		/// reached or left.
		/// </summary>
		private string _creationNodeName;
		private int _creationNodeDepth;
		private bool _cancelRead;
		private System.Text.StringBuilder _loggingStringBuilder;
		private System.Xml.XmlWriter _loggingXmlWriter;
		private string _lastLoggingAttributeName;
		private string _lastLoggingElementName;
		/// <summary>
		/// Comments count as whitespace here, so SkipWhitespace steps over them too.
		/// </summary>
		public static bool IsNodeTypeWhitespace( System.Xml.XmlNodeType nodeType )
		{
			return nodeType == System.Xml.XmlNodeType.Whitespace || nodeType == System.Xml.XmlNodeType.SignificantWhitespace || nodeType == System.Xml.XmlNodeType.Comment;
		}
		public System.Xml.XmlReader XmlReader
		{
			get
			{
				return this._xmlReader;
			}
			set
			{
				this._xmlReader = value;
			}
		}
		private string CreationNodeName
		{
			get
			{
				return this._creationNodeName;
			}
			set
			{
				this._creationNodeName = value;
			}
		}
		private int CreationNodeDepth
		{
			get
			{
				return this._creationNodeDepth;
			}
			set
			{
				this._creationNodeDepth = value;
			}
		}
		public bool IsCreationNode
		{
			get
			{
				// An empty creation name, as when the helper was built on a node without a name,
				// makes this false.
				return !string.IsNullOrEmpty( this.CreationNodeName ) && this.Name == this.CreationNodeName && this.Depth == this.CreationNodeDepth;
			}
		}
		public string LocalName
		{
			get
			{
				return this.XmlReader.LocalName;
			}
		}
		public string Name
		{
			get
			{
				return this.XmlReader.Name;
			}
		}
		public string Prefix
		{
			get
			{
				return this.XmlReader.Prefix;
			}
		}
		public int Depth
		{
			get
			{
				return this.XmlReader.Depth;
			}
		}
		public System.Xml.XmlNodeType NodeType
		{
			get
			{
				return this.XmlReader.NodeType;
			}
		}
		public bool NodeTypeIsWhitespace
		{
			get
			{
				return XmlReaderHelper.IsNodeTypeWhitespace( this.NodeType );
			}
		}
		public bool CancelRead
		{
			get
			{
				return this._cancelRead;
			}
			set
			{
				this._cancelRead = value;
			}
		}
		protected System.Text.StringBuilder LoggingStringBuilder
		{
			get
			{
				if ( this._loggingStringBuilder == null )
				{
					this._loggingStringBuilder = new System.Text.StringBuilder();
				}
				return this._loggingStringBuilder;
			}
		}
		/// <summary>
		/// Created on first use over LoggingStringBuilder; Fragment conformance lets several
		/// top-level elements be written in sequence, and CheckCharacters off lets invalid XML
		/// characters through unchecked.
		/// </summary>
		protected System.Xml.XmlWriter LoggingXmlWriter
		{
			get
			{
				if ( this._loggingXmlWriter == null )
				{
					System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
					settings.Indent = true;
					settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
					settings.CheckCharacters = false;
					this._loggingXmlWriter = System.Xml.XmlWriter.Create( this.LoggingStringBuilder, settings );
				}
				return this._loggingXmlWriter;
			}
		}
		/// <summary>
		/// Build the helper while the reader sits on the element whose content will be read, since
		/// its name and depth are captured here and never updated.
		/// </summary>
		public XmlReaderHelper( System.Xml.XmlReader xmlReader )
		{
			this.XmlReader = xmlReader;
			this.CreationNodeName = xmlReader.Name;
			this.CreationNodeDepth = xmlReader.Depth;
		}
		public bool SkipNull()
		{
			// MoveToAttribute leaves the reader on the xsi:nil attribute when it is found, and
			// only its presence counts; its value is not read. An empty element carrying other
			// attributes but no nil is not treated as null and stays unskipped.
			if ( this.XmlReader.IsEmptyElement && ( !this.XmlReader.HasAttributes || this.XmlReader.MoveToAttribute( "nil", "http://www.w3.org/2001/XMLSchema-instance" ) ) )
			{
				this.XmlReader.Skip();
				return true;
			}
			return false;
		}
		public object ReadElementContentAsObject()
		{
			return this.ReadElementContentAsObject( this.Name );
		}
		/// <summary>
		/// Returns null both for a nil element and for one whose content is not text or CDATA, such
		/// as a child element; for an untyped reader ReadContentAsObject gives the text as a
		/// string.
		/// </summary>
		public object ReadElementContentAsObject( string name )
		{
			if ( this.SkipNull() )
			{
				return null;
			}
			object result = null;
			this.ReadStartElement( name );
			if ( this.XmlReader.NodeType == System.Xml.XmlNodeType.Text || this.XmlReader.NodeType == System.Xml.XmlNodeType.CDATA )
			{
				this.XmlReader.MoveToContent();
				result = this.XmlReader.ReadContentAsObject();
			}
			this.ReadEndElement();
			return result;
		}
		/// <summary>
		/// Accepts either a wrapper element or the object's own element: when the reader is already
		/// on an element whose local name is name, the serializer reads it directly; otherwise the
		/// current start tag is consumed as a wrapper and its end tag is consumed after
		/// deserialization.
		/// </summary>
		public object ReadElementAsObject( string name, System.Type objectType )
		{
			if ( this.SkipNull() )
			{
				return null;
			}
			object result = null;
			bool startElementRead = false;
			try
			{
				if ( this.LocalName != name )
				{
					this.ReadStartElement( name );
					if ( this.XmlReader.NodeType == System.Xml.XmlNodeType.Element )
					{
						this.XmlReader.MoveToContent();
					}
					startElementRead = true;
				}
			}
			catch
			{
			}
			finally
			{
				// Runs in finally so deserialization happens even when the wrapper step throws;
				// the empty catch discards that exception and startElementRead then stays false,
				// so no end tag is consumed.
				System.Xml.Serialization.XmlSerializer serializer = XmlSerializerCache.Create( objectType );
				result = serializer.Deserialize( this.XmlReader );
			}
			if ( startElementRead )
			{
				this.ReadEndElement();
			}
			return result;
		}
		public object ReadElementAsObject( System.Xml.Serialization.XmlRootAttribute rootAttribute, System.Type objectType )
		{
			if ( this.SkipNull() )
			{
				return null;
			}
			System.Xml.Serialization.XmlSerializer serializer = XmlSerializerCache.Create( objectType, rootAttribute );
			return serializer.Deserialize( this.XmlReader );
		}
		public T ReadElementAsObject< T >() where T : class
		{
			return this.ReadElementAsObject< T >( this.Name );
		}
		/// <summary>
		/// Same wrapper handling as the non-generic overload, but a non-empty name becomes the
		/// XmlRoot element name, overriding T's own root mapping. The root overload checks SkipNull
		/// again, which catches an inner element that is nil after a wrapper has been consumed.
		/// </summary>
		public T ReadElementAsObject< T >( string name ) where T : class
		{
			if ( this.SkipNull() )
			{
				return default( T );
			}
			T result = default( T );
			bool startElementRead = false;
			try
			{
				if ( this.LocalName != name )
				{
					this.ReadStartElement( name );
					if ( this.XmlReader.NodeType == System.Xml.XmlNodeType.Element )
					{
						this.XmlReader.MoveToContent();
					}
					startElementRead = true;
				}
			}
			catch
			{
			}
			finally
			{
				// An empty name falls back to T's default root; otherwise, for example, name
				// "Item" builds XmlRootAttribute("Item") and the serializer cache key gets ":Item"
				// appended.
				if ( string.IsNullOrEmpty( name ) )
				{
					System.Xml.Serialization.XmlSerializer serializer = XmlSerializerCache.Create( typeof( T ) );
					result = ( T )serializer.Deserialize( this.XmlReader );
				}
				else
				{
					System.Xml.Serialization.XmlRootAttribute rootAttribute = new System.Xml.Serialization.XmlRootAttribute( name );
					result = this.ReadElementAsObject< T >( rootAttribute );
				}
			}
			if ( startElementRead )
			{
				this.ReadEndElement();
			}
			return result;
		}
		public T ReadElementAsObject< T >( System.Xml.Serialization.XmlRootAttribute rootAttribute ) where T : class
		{
			if ( this.SkipNull() )
			{
				return default( T );
			}
			System.Xml.Serialization.XmlSerializer serializer = XmlSerializerCache.Create( typeof( T ), rootAttribute );
			return ( T )serializer.Deserialize( this.XmlReader );
		}
		/// <summary>
		/// Steps one node forward in document order, counting attributes as nodes: from an element
		/// to its first attribute, from one attribute to the next, and from the last attribute back
		/// to the element and then past its start tag with Read. Whitespace and comments are
		/// skipped before and after.
		/// </summary>
		public void ReadNextNode()
		{
			this.SkipWhitespace();
			if ( this.NodeType == System.Xml.XmlNodeType.Element )
			{
				if ( !this.XmlReader.MoveToFirstAttribute() )
				{
					this.Read();
				}
			}
			else
			{
				if ( this.NodeType == System.Xml.XmlNodeType.Attribute )
				{
					if ( !this.XmlReader.MoveToNextAttribute() )
					{
						this.XmlReader.MoveToElement();
						this.Read();
					}
				}
				else
				{
					this.Read();
				}
			}
			this.SkipWhitespace();
		}
		private void Read()
		{
			this.XmlReader.Read();
		}
		/// <summary>
		/// Skip on a whitespace or comment node moves to the next sibling, so the loop stops at the
		/// first node of any other type, including None at the end of input.
		/// </summary>
		public void SkipWhitespace()
		{
			while ( this.NodeTypeIsWhitespace )
			{
				this.XmlReader.Skip();
			}
		}
		public void ReadStartElement()
		{
			this.ReadStartElement( this.Name );
		}
		/// <summary>
		/// Does nothing when the reader is not on an element, for example already on text or an end
		/// tag. The underlying XmlReader.ReadStartElement throws XmlException when the element's
		/// qualified name differs from name.
		/// </summary>
		public void ReadStartElement( string name )
		{
			this.SkipWhitespace();
			if ( this.XmlReader.NodeType == System.Xml.XmlNodeType.Element )
			{
				this.XmlReader.ReadStartElement( name );
				this.WriteLoggingStartElement( name );
				this.SkipWhitespace();
			}
		}
		public bool ReadStartElementAndMoveToContent()
		{
			return this.ReadStartElementAndMoveToContent( this.Name );
		}
		/// <summary>
		/// True only when text or CDATA follows the start tag; for &lt;a&gt;&lt;/a&gt; or
		/// &lt;a&gt;&lt;b/&gt;&lt;/a&gt; it returns false and the typed readers keep their default
		/// value.
		/// </summary>
		public bool ReadStartElementAndMoveToContent( string name )
		{
			this.ReadStartElement( name );
			if ( this.XmlReader.NodeType == System.Xml.XmlNodeType.Text || this.XmlReader.NodeType == System.Xml.XmlNodeType.CDATA )
			{
				this.XmlReader.MoveToContent();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Consumes a closing tag only if the reader is on one; otherwise the position is left
		/// unchanged.
		/// </summary>
		public void ReadEndElement()
		{
			this.SkipWhitespace();
			if ( this.XmlReader.NodeType == System.Xml.XmlNodeType.EndElement )
			{
				this.XmlReader.ReadEndElement();
				this.WriteLoggingEndElement();
				this.SkipWhitespace();
			}
		}
		/// <summary>
		/// Walks forward with ReadNextNode and then consumes an end tag. For &lt;a
		/// x="1"&gt;&lt;b/&gt;&lt;/a&gt; starting on a: step to attribute x, then back to a and on
		/// to &lt;b/&gt;, then past b to &lt;/a&gt;, where the loop stops and &lt;/a&gt; is read.
		/// The first end tag reached ends the loop, even one belonging to a child, so
		/// &lt;a&gt;&lt;b&gt;&lt;/b&gt;&lt;/a&gt; stops at &lt;/b&gt;.
		/// </summary>
		public void ReadToEndElement()
		{
			this.SkipWhitespace();
			string parentElementName = string.Empty;
			if ( this.XmlReader.NodeType == System.Xml.XmlNodeType.Element )
			{
				parentElementName = this.Name;
			}
			// isFirstRead forces at least one step so the loop does not stop on the parent's own
			// start tag; later a node whose name matches the parent, compared case-insensitively,
			// also stops it.
			for ( bool isFirstRead = true; this.XmlReader.NodeType != System.Xml.XmlNodeType.EndElement && ( isFirstRead || ( string.IsNullOrEmpty( parentElementName ) || string.Compare( this.Name, parentElementName, true ) != 0 ) ); isFirstRead = false )
			{
				this.ReadNextNode();
			}
			this.ReadEndElement();
		}
		public string ReadElementAsString()
		{
			return this.ReadElementAsString( this.Name );
		}
		/// <summary>
		/// A nil element or &lt;a/&gt; gives null, while &lt;a&gt;&lt;/a&gt; gives the empty
		/// string.
		/// </summary>
		public string ReadElementAsString( string name )
		{
			if ( this.SkipNull() )
			{
				return null;
			}
			string result = string.Empty;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsString();
				this.WriteLoggingElementString( name, result );
			}
			this.ReadEndElement();
			return result;
		}
		public string ReadElementAsOuterString()
		{
			return this.ReadElementAsOuterString( this.Name );
		}
		/// <summary>
		/// Returns the element's full markup, including its own tags, and moves the reader past it;
		/// no separate start or end tag handling is needed.
		/// </summary>
		public string ReadElementAsOuterString( string name )
		{
			if ( this.SkipNull() )
			{
				return null;
			}
			string result = this.XmlReader.ReadOuterXml();
			this.WriteLoggingElementString( name, result );
			return result;
		}
		public int ReadElementAsInt()
		{
			return this.ReadElementAsInt( this.Name );
		}
		/// <summary>
		/// A nil element gives 0; content is parsed by XmlConvert rules through ReadContentAsInt,
		/// which throws on text such as "1.5" or on a value outside the int range.
		/// </summary>
		public int ReadElementAsInt( string name )
		{
			if ( this.SkipNull() )
			{
				return 0;
			}
			int result = 0;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsInt();
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public int? ReadElementAsNullableInt()
		{
			return this.ReadElementAsNullableInt( this.Name );
		}
		/// <summary>
		/// SkipNull runs here first so a nil element yields null instead of the 0 that
		/// ReadElementAsInt would give; &lt;a&gt;&lt;/a&gt; still yields 0, not null. The other
		/// nullable element readers below follow the same pattern.
		/// </summary>
		public int? ReadElementAsNullableInt( string name )
		{
			if ( this.SkipNull() )
			{
				return default( int? );
			}
			return new int?( this.ReadElementAsInt( name ) );
		}
		public bool ReadElementAsBool()
		{
			return this.ReadElementAsBool( this.Name );
		}
		public bool ReadElementAsBool( string name )
		{
			if ( this.SkipNull() )
			{
				return false;
			}
			bool result = false;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsBoolean();
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public bool? ReadElementAsNullableBool()
		{
			return this.ReadElementAsNullableBool( this.Name );
		}
		public bool? ReadElementAsNullableBool( string name )
		{
			if ( this.SkipNull() )
			{
				return default( bool? );
			}
			return new bool?( this.ReadElementAsBool( name ) );
		}
		public T ReadElementAsEnum< T >() where T : struct
		{
			return this.ReadElementAsEnum< T >( this.Name );
		}
		/// <summary>
		/// Enum.Parse is case-sensitive and throws on an unknown name; nil or empty content gives
		/// default(T), the enum's zero value.
		/// </summary>
		public T ReadElementAsEnum< T >( string name ) where T : struct
		{
			string value = this.ReadElementAsString( name );
			if ( string.IsNullOrEmpty( value ) )
			{
				return default( T );
			}
			return ( T )System.Enum.Parse( typeof( T ), value );
		}
		public T? ReadElementAsNullableEnum< T >() where T : struct
		{
			return this.ReadElementAsNullableEnum< T >( this.Name );
		}
		/// <summary>
		/// The extra SkipNull keeps nil distinct from a parse: both a nil element and empty text
		/// give null here.
		/// </summary>
		public T? ReadElementAsNullableEnum< T >( string name ) where T : struct
		{
			if ( this.SkipNull() )
			{
				return default( T? );
			}
			string value = this.ReadElementAsString( name );
			if ( string.IsNullOrEmpty( value ) )
			{
				return default( T? );
			}
			return new T?( ( T )System.Enum.Parse( typeof( T ), value ) );
		}
		public System.Guid ReadElementAsGuid()
		{
			return this.ReadElementAsGuid( this.Name );
		}
		/// <summary>
		/// The Guid constructor throws FormatException on malformed text; &lt;a&gt;&lt;/a&gt; gives
		/// Guid.Empty.
		/// </summary>
		public System.Guid ReadElementAsGuid( string name )
		{
			if ( this.SkipNull() )
			{
				return Guid.Empty;
			}
			System.Guid result = Guid.Empty;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = new System.Guid( this.XmlReader.ReadContentAsString() );
			}
			this.ReadEndElement();
			return result;
		}
		public System.Guid? ReadElementAsNullableGuid()
		{
			return this.ReadElementAsNullableGuid( this.Name );
		}
		public System.Guid? ReadElementAsNullableGuid( string name )
		{
			if ( this.SkipNull() )
			{
				return default( System.Guid? );
			}
			return new System.Guid?( this.ReadElementAsGuid( name ) );
		}
		public System.DateTime ReadElementAsDateTime()
		{
			return this.ReadElementAsDateTime( this.Name );
		}
		public System.DateTime ReadElementAsDateTime( string name )
		{
			if ( this.SkipNull() )
			{
				return DateTime.MinValue;
			}
			System.DateTime result = DateTime.MinValue;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsDateTime();
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public System.DateTime? ReadElementAsNullableDateTime()
		{
			return this.ReadElementAsNullableDateTime( this.Name );
		}
		public System.DateTime? ReadElementAsNullableDateTime( string name )
		{
			if ( this.SkipNull() )
			{
				return default( System.DateTime? );
			}
			return new System.DateTime?( this.ReadElementAsDateTime( name ) );
		}
		public System.TimeSpan ReadElementAsTimeSpan()
		{
			return this.ReadElementAsTimeSpan( this.Name );
		}
		/// <summary>
		/// The text goes to SafeValue.TimeSpan with TimeSpan.Zero as the fallback argument rather
		/// than through an XmlReader conversion.
		/// </summary>
		public System.TimeSpan ReadElementAsTimeSpan( string name )
		{
			if ( this.SkipNull() )
			{
				return TimeSpan.Zero;
			}
			System.TimeSpan result = TimeSpan.Zero;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				string value = this.XmlReader.ReadContentAsString();
				result = SafeValue.TimeSpan( value, result );
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public System.TimeSpan? ReadElementAsNullableTimeSpan()
		{
			return this.ReadElementAsNullableTimeSpan( this.Name );
		}
		public System.TimeSpan? ReadElementAsNullableTimeSpan( string name )
		{
			if ( this.SkipNull() )
			{
				return default( System.TimeSpan? );
			}
			return new System.TimeSpan?( this.ReadElementAsTimeSpan( name ) );
		}
		public decimal ReadElementAsDecimal()
		{
			return this.ReadElementAsDecimal( this.Name );
		}
		public decimal ReadElementAsDecimal( string name )
		{
			if ( this.SkipNull() )
			{
				return new decimal( 0 );
			}
			decimal result = new decimal( 0 );
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsDecimal();
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public decimal? ReadElementAsNullableDecimal()
		{
			return this.ReadElementAsNullableDecimal( this.Name );
		}
		public decimal? ReadElementAsNullableDecimal( string name )
		{
			if ( this.SkipNull() )
			{
				return default( decimal? );
			}
			return new decimal?( this.ReadElementAsDecimal( name ) );
		}
		public double ReadElementAsDouble()
		{
			return this.ReadElementAsDouble( this.Name );
		}
		public double ReadElementAsDouble( string name )
		{
			if ( this.SkipNull() )
			{
				return 0.0;
			}
			double result = 0.0;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsDouble();
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public double? ReadElementAsNullableDouble()
		{
			return this.ReadElementAsNullableDouble( this.Name );
		}
		public double? ReadElementAsNullableDouble( string name )
		{
			if ( this.SkipNull() )
			{
				return default( double? );
			}
			return new double?( this.ReadElementAsDouble( name ) );
		}
		public float ReadElementAsFloat()
		{
			return this.ReadElementAsFloat( this.Name );
		}
		public float ReadElementAsFloat( string name )
		{
			if ( this.SkipNull() )
			{
				return 0f;
			}
			float result = 0f;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsFloat();
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public float? ReadElementAsNullableFloat()
		{
			return this.ReadElementAsNullableFloat( this.Name );
		}
		public float? ReadElementAsNullableFloat( string name )
		{
			if ( this.SkipNull() )
			{
				return default( float? );
			}
			return new float?( this.ReadElementAsFloat( name ) );
		}
		public long ReadElementAsLong()
		{
			return this.ReadElementAsLong( this.Name );
		}
		public long ReadElementAsLong( string name )
		{
			if ( this.SkipNull() )
			{
				return 0L;
			}
			long result = 0L;
			if ( this.ReadStartElementAndMoveToContent( name ) )
			{
				result = this.XmlReader.ReadContentAsLong();
				this.WriteLoggingElementString( name, result.ToString() );
			}
			this.ReadEndElement();
			return result;
		}
		public long? ReadElementAsNullableLong()
		{
			return this.ReadElementAsNullableLong( this.Name );
		}
		public long? ReadElementAsNullableLong( string name )
		{
			if ( this.SkipNull() )
			{
				return default( long? );
			}
			return new long?( this.ReadElementAsLong( name ) );
		}
		public byte[] ReadElementAsBinary()
		{
			return this.ReadElementAsBinary( this.Name );
		}
		/// <summary>
		/// Unlike the other element readers this does not check for text first: MoveToContent and
		/// ReadContentAs run on whatever follows the start tag.
		/// </summary>
		public byte[] ReadElementAsBinary( string name )
		{
			if ( this.SkipNull() )
			{
				return null;
			}
			this.ReadStartElement( name );
			this.XmlReader.MoveToContent();
			byte[] result = ( byte[] )this.XmlReader.ReadContentAs( typeof( byte[] ), null );
			this.ReadEndElement();
			return result;
		}
		public bool ReadStartAttribute()
		{
			return this.ReadStartAttribute( this.Name );
		}
		/// <summary>
		/// Moves onto the attribute without advancing further, so the reader stays among the
		/// element's attributes.
		/// </summary>
		public bool ReadStartAttribute( string name )
		{
			this.SkipWhitespace();
			return this.XmlReader.MoveToAttribute( name );
		}
		public string ReadAttributeAsString()
		{
			return this.ReadAttributeAsString( this.Name );
		}
		/// <summary>
		/// Attributes must be read in document order: for &lt;e a="1" b="2"&gt;, reading b first
		/// leaves the reader past e's start tag, so a later read of a returns the empty string. A
		/// missing attribute also gives the empty string, not null.
		/// </summary>
		public string ReadAttributeAsString( string name )
		{
			string returnValue = "";
			this.SkipWhitespace();
			if ( this.XmlReader.MoveToAttribute( name ) )
			{
				returnValue = this.XmlReader.Value;
				this.WriteLoggingAttributeString( name, returnValue );
			}
			// Advances even when the attribute was missing: from the element to its first
			// attribute, or from the found attribute to the next one or out of the element.
			this.ReadNextNode();
			return returnValue;
		}
		public int ReadAttributeAsInt()
		{
			return this.ReadAttributeAsInt( this.Name );
		}
		/// <summary>
		/// A missing attribute reaches SafeValue as the empty string, with 0 as the fallback.
		/// </summary>
		public int ReadAttributeAsInt( string name )
		{
			return SafeValue.Integer( this.ReadAttributeAsString( name ), 0 );
		}
		public int? ReadAttributeAsNullableInt()
		{
			return this.ReadAttributeAsNullableInt( this.Name );
		}
		public int? ReadAttributeAsNullableInt( string name )
		{
			return SafeValue.NullableInteger( this.ReadAttributeAsString( name ) );
		}
		public bool ReadAttributeAsBool()
		{
			return this.ReadAttributeAsBool( this.Name );
		}
		public bool ReadAttributeAsBool( string name )
		{
			return SafeValue.Bool( this.ReadAttributeAsString( name ) );
		}
		public bool? ReadAttributeAsNullableBool()
		{
			return this.ReadAttributeAsNullableBool( this.Name );
		}
		public bool? ReadAttributeAsNullableBool( string name )
		{
			return SafeValue.NullableBool( this.ReadAttributeAsString( name ) );
		}
		public T ReadAttributeAsEnum< T >() where T : struct
		{
			return this.ReadAttributeAsEnum< T >( this.Name );
		}
		public T ReadAttributeAsEnum< T >( string name ) where T : struct
		{
			string attributeValue = this.ReadAttributeAsString( name );
			return SafeValue.Enum< T >( attributeValue );
		}
		public T? ReadAttributeAsNullableEnum< T >() where T : struct
		{
			return this.ReadAttributeAsNullableEnum< T >( this.Name );
		}
		/// <summary>
		/// An empty or missing attribute gives null before SafeValue.Enum is consulted.
		/// </summary>
		public T? ReadAttributeAsNullableEnum< T >( string name ) where T : struct
		{
			string attributeValue = this.ReadAttributeAsString( name );
			if ( string.IsNullOrEmpty( attributeValue ) )
			{
				return default( T? );
			}
			return new T?( SafeValue.Enum< T >( attributeValue ) );
		}
		public System.Guid ReadAttributeAsGuid()
		{
			return this.ReadAttributeAsGuid( this.Name );
		}
		public System.Guid ReadAttributeAsGuid( string name )
		{
			return SafeValue.Guid( this.ReadAttributeAsString( name ) );
		}
		public System.Guid? ReadAttributeAsNullableGuid()
		{
			return this.ReadAttributeAsNullableGuid( this.Name );
		}
		public System.Guid? ReadAttributeAsNullableGuid( string name )
		{
			return SafeValue.NullableGuid( this.ReadAttributeAsString( name ) );
		}
		public System.DateTime ReadAttributeAsDateTime()
		{
			return this.ReadAttributeAsDateTime( this.Name );
		}
		public System.DateTime ReadAttributeAsDateTime( string name )
		{
			return SafeValue.DateTime( this.ReadAttributeAsString( name ) );
		}
		public System.DateTime? ReadAttributeAsNullableDateTime()
		{
			return this.ReadAttributeAsNullableDateTime( this.Name );
		}
		public System.DateTime? ReadAttributeAsNullableDateTime( string name )
		{
			return SafeValue.NullableDateTime( this.ReadAttributeAsString( name ) );
		}
		public System.TimeSpan ReadAttributeAsTimeSpan()
		{
			return this.ReadAttributeAsTimeSpan( this.Name );
		}
		public System.TimeSpan ReadAttributeAsTimeSpan( string name )
		{
			return SafeValue.TimeSpan( this.ReadAttributeAsString( name ) );
		}
		public System.TimeSpan? ReadAttributeAsNullableTimeSpan()
		{
			return this.ReadAttributeAsNullableTimeSpan( this.Name );
		}
		public System.TimeSpan? ReadAttributeAsNullableTimeSpan( string name )
		{
			return SafeValue.NullableTimeSpan( this.ReadAttributeAsString( name ) );
		}
		public decimal ReadAttributeAsDecimal()
		{
			return this.ReadAttributeAsDecimal( this.Name );
		}
		public decimal ReadAttributeAsDecimal( string name )
		{
			return SafeValue.Decimal( this.ReadAttributeAsString( name ) );
		}
		public decimal? ReadAttributeAsNullableDecimal()
		{
			return this.ReadAttributeAsNullableDecimal( this.Name );
		}
		public decimal? ReadAttributeAsNullableDecimal( string name )
		{
			return SafeValue.NullableDecimal( this.ReadAttributeAsString( name ) );
		}
		public double ReadAttributeAsDouble()
		{
			return this.ReadAttributeAsDouble( this.Name );
		}
		public double ReadAttributeAsDouble( string name )
		{
			return SafeValue.Double( this.ReadAttributeAsString( name ) );
		}
		public double? ReadAttributeAsNullableDouble()
		{
			return this.ReadAttributeAsNullableDouble( this.Name );
		}
		public double? ReadAttributeAsNullableDouble( string name )
		{
			return SafeValue.NullableDouble( this.ReadAttributeAsString( name ) );
		}
		public float ReadAttributeAsFloat()
		{
			return this.ReadAttributeAsFloat( this.Name );
		}
		public float ReadAttributeAsFloat( string name )
		{
			return SafeValue.Float( this.ReadAttributeAsString( name ) );
		}
		public float? ReadAttributeAsNullableFloat()
		{
			return this.ReadAttributeAsNullableFloat( this.Name );
		}
		public float? ReadAttributeAsNullableFloat( string name )
		{
			return SafeValue.NullableFloat( this.ReadAttributeAsString( name ) );
		}
		public long ReadAttributeAsLong()
		{
			return this.ReadAttributeAsLong( this.Name );
		}
		public long ReadAttributeAsLong( string name )
		{
			return SafeValue.Long( this.ReadAttributeAsString( name ) );
		}
		public long? ReadAttributeAsNullableLong()
		{
			return this.ReadAttributeAsNullableLong( this.Name );
		}
		public long? ReadAttributeAsNullableLong( string name )
		{
			return SafeValue.NullableLong( this.ReadAttributeAsString( name ) );
		}
		public System.Type ReadAttributeAsType()
		{
			return this.ReadAttributeAsType( this.Name );
		}
		public System.Type ReadAttributeAsType( string name )
		{
			return SafeValue.Type( this.ReadAttributeAsString( name ) );
		}
		public System.Version ReadAttributeAsVersion()
		{
			return this.ReadAttributeAsVersion( this.Name );
		}
		public System.Version ReadAttributeAsVersion( string name )
		{
			return SafeValue.Version( this.ReadAttributeAsString( name ) );
		}
		public T ReadAttributeAsGeneric< T >()
		{
			return this.ReadAttributeAsGeneric< T >( this.Name );
		}
		public T ReadAttributeAsGeneric< T >( string name )
		{
			return SafeValue.Generic< T >( this.ReadAttributeAsString( name ) );
		}
		/// <summary>
		/// An end tag has the same depth as its start tag, so this matches only the closing tag of
		/// the creation element itself, not a nested element with the same name.
		/// </summary>
		public bool IsCreationNodeEndElement()
		{
			return this.XmlReader.NodeType == System.Xml.XmlNodeType.EndElement && this.Name == this.CreationNodeName && this.XmlReader.Depth == this.CreationNodeDepth;
		}
		/// <summary>
		/// Broader than IsCreationNodeEndElement: true on any end tag with the creation name at any
		/// depth, on None or at end of input, above the creation depth, or on a sibling at the
		/// creation depth with another name.
		/// </summary>
		public bool IsCreationNodeEndElementOrOutsideCreationNode()
		{
			return ( this.XmlReader.NodeType == System.Xml.XmlNodeType.EndElement && this.Name == this.CreationNodeName ) || this.XmlReader.NodeType == System.Xml.XmlNodeType.None || this.XmlReader.Depth < this.CreationNodeDepth || ( this.XmlReader.Depth == this.CreationNodeDepth && this.Name != this.CreationNodeName ) || this.XmlReader.EOF;
		}
		/// <summary>
		/// XmlDocument.Load consumes the reader from its current position, so the helper has
		/// nothing left to read afterwards.
		/// </summary>
		public string GetReaderXml()
		{
			System.Xml.XmlDocument readerXmlDocument = new System.Xml.XmlDocument();
			readerXmlDocument.Load( this.XmlReader );
			return readerXmlDocument.OuterXml;
		}
		protected void WriteLoggingAttributeString( string name, string value )
		{
		}
		protected void WriteLoggingElementString( string name, string value )
		{
		}
		protected void WriteLoggingStartElement( string name )
		{
		}
		protected void WriteLoggingEndElement()
		{
		}
	}
	/// <summary>
	/// Names a method, by string, for a class, struct or interface; at most one may be applied per
	/// type.
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Interface, AllowMultiple = false )]
	public sealed class XmlSchemaValidatorAttribute : System.Attribute
	{
		private string _methodName;
		public XmlSchemaValidatorAttribute( string methodName )
		{
			this.MethodName = methodName;
		}
		public string MethodName
		{
			get
			{
				return this._methodName;
			}
			set
			{
				this._methodName = value;
			}
		}
	}
	/// <summary>
	/// Keeps one XmlSerializer per combination of type, extra types and root element name for the
	/// life of the process; XmlSerializer constructors that take a root or extra types generate a
	/// new assembly on each call, so reusing instances avoids repeating that work.
	/// </summary>
	public static class XmlSerializerCache
	{
		/// <summary>
		/// Never cleared; an entry is added for each distinct key.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary< string, System.Xml.Serialization.XmlSerializer > _SerializerCache = new System.Collections.Generic.Dictionary< string, System.Xml.Serialization.XmlSerializer >();
		/// <summary>
		/// One lock for all callers, so serializer construction for different types is serialized
		/// as well.
		/// </summary>
		private static object _CreateXmlSerializerSyncLock = new object();
		public static System.Xml.Serialization.XmlSerializer Create( System.Type type )
		{
			return XmlSerializerCache.Create( type, null, null );
		}
		public static System.Xml.Serialization.XmlSerializer Create( System.Type type, System.Type[] extraTypes )
		{
			return XmlSerializerCache.Create( type, null, extraTypes );
		}
		public static System.Xml.Serialization.XmlSerializer Create( System.Type type, System.Xml.Serialization.XmlRootAttribute root )
		{
			return XmlSerializerCache.Create( type, root, null );
		}
		public static System.Xml.Serialization.XmlSerializer Create( System.Type type, System.Xml.Serialization.XmlRootAttribute root, System.Type[] extraTypes )
		{
			object syncLock;
			// Monitor.Enter with Exit in finally works like a lock block, so the check and the add
			// below cannot interleave between threads.
			System.Threading.Monitor.Enter( syncLock = XmlSerializerCache._CreateXmlSerializerSyncLock );
			System.Xml.Serialization.XmlSerializer result;
			try
			{
				// For type Ns.Order with extra type Ns.Line and root element "Orders" the key is
				// "Ns.Order:Ns.Line:Orders"; with no extras or root it is just "Ns.Order".
				string key = type.ToString();
				if ( extraTypes != null )
				{
					for ( int i = 0; i < extraTypes.Length; i++ )
					{
						System.Type extraType = extraTypes[ i ];
						key += string.Format( System.Globalization.CultureInfo.InvariantCulture, ":{0}", new object[]
						{
							extraType.ToString()
						} );
					}
				}
				if ( root != null )
				{
					key += string.Format( System.Globalization.CultureInfo.InvariantCulture, ":{0}", new object[]
					{
						root.ElementName
					} );
				}
				if ( !XmlSerializerCache._SerializerCache.ContainsKey( key ) )
				{
					System.Xml.Serialization.XmlSerializer newSerializer = null;
					if ( root != null )
					{
						if ( extraTypes != null )
						{
							// A root combined with extra types needs the five-argument
							// constructor; the null overrides and null default namespace leave the
							// type's own attribute mapping in place.
							newSerializer = new System.Xml.Serialization.XmlSerializer( type, null, extraTypes, root, null );
						}
						else
						{
							newSerializer = new System.Xml.Serialization.XmlSerializer( type, root );
						}
					}
					else
					{
						if ( extraTypes != null )
						{
							newSerializer = new System.Xml.Serialization.XmlSerializer( type, extraTypes );
						}
						else
						{
							newSerializer = new System.Xml.Serialization.XmlSerializer( type );
						}
					}
					try
					{
						// The ContainsKey check under the lock rules out a duplicate key here; any
						// exception gets the key attached through ExceptionUtility under the label
						// "SerializerKey" and is then rethrown.
						XmlSerializerCache._SerializerCache.Add( key, newSerializer );
					}
					catch ( System.Exception lastException )
					{
						ExceptionUtility.SetExceptionData( lastException, "SerializerKey", key );
						throw;
					}
				}
				result = XmlSerializerCache._SerializerCache[ key ];
			}
			finally
			{
				System.Threading.Monitor.Exit( syncLock );
			}
			return result;
		}
	}
}
