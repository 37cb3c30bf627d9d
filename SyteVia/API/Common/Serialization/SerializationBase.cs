namespace SyteVia.API.Common.Serialization
{
    /// <summary>
    /// Base of the SyteVia API types kept as XML.
    /// </summary>
    [System.Xml.Serialization.XmlType("ApiSerializationBase")]
    public abstract class SerializationBase : SyteVia.Common.Serialization.SerializationBase
    {
    }
}
