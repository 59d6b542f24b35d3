/*
 * Wraps System.Xml.Serialization for type T with an optional default namespace, building a new
 * serializer on every call. Strings are written unindented and files indented.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace BRASATEC.Data.XmlSerializers.Core
{
    /// <summary>
    /// Writes an object to XML text and reads it back, through System.Xml.Serialization.
    /// </summary>
    public static class XmlSerializer<T>
    {
        public static string WriteToString(T value, string defaultNamespace = null)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), defaultNamespace);
            var builder = new StringBuilder();
            // The writer is disposed before the builder is read because disposing flushes its
            // buffered output into the builder.
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = false }))
            {
                serializer.Serialize(writer, value);
            }

            return builder.ToString();
        }

        public static void WriteToFile(string filename, T value, string defaultNamespace = null)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), defaultNamespace);
            // Disposing the writer at the end of the using block flushes and closes the file.
            using (var writer = XmlWriter.Create(filename, new XmlWriterSettings { Indent = true }))
            {
                serializer.Serialize(writer, value);
            }
        }

        public static T ReadFromString(string xml, string defaultNamespace = null)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), defaultNamespace);
            using (var reader = new StringReader(xml))
            {
                // Malformed XML or a root element that does not match T makes Deserialize throw an
                // InvalidOperationException.
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
