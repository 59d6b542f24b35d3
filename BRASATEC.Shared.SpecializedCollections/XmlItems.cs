using System.Xml;
using System.Xml.Serialization;

namespace BRASATEC.Shared.SpecializedCollections
{
    /// <summary>
    /// Writes and reads single values as child elements for the collections' IXmlSerializable
    /// implementations.
    /// </summary>
    internal static class XmlItems
    {
        private static readonly XmlSerializerNamespaces NoNamespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

        public static void Write<T>(XmlWriter writer, string element, T value)
        {
            writer.WriteStartElement(element);
            new XmlSerializer(typeof(T)).Serialize(writer, value, NoNamespaces);
            writer.WriteEndElement();
        }

        public static T Read<T>(XmlReader reader, string element)
        {
            reader.ReadStartElement(element);
            var value = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            reader.ReadEndElement();
            return value;
        }

        /// <summary>
        /// Steps into the collection element; false when it is empty.
        /// </summary>
        public static bool Enter(XmlReader reader)
        {
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            reader.MoveToContent();
            return !empty;
        }

        public static void Leave(XmlReader reader)
        {
            reader.ReadEndElement();
        }
    }
}
