using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    /// <summary>
    /// Represents a service to deserialize an XmlDataSource into
    /// a specific type.
    /// </summary>
    /// <typeparam name="T">Returned type.</typeparam>
    internal interface IXmlTypeSerializer<T>
    {
        /// <summary>
        /// Deserializes XmlDataSource into a type T.
        /// </summary>
        /// <returns>Returns deserialized type.</returns>
        T Deserialize( XNode node );
    }
}
