using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace BRASATEC.Data.XmlSerializers.Core
{
    /// <summary>
    /// Reads XML files whose root element names the versioned class they were written from
    /// (e.g. Settings_v1_0_1), so a reader can tell an older layout and upgrade it.
    /// </summary>
    public static class XmlSerialization
    {
        /// <summary>
        /// The object the file holds, as the loaded class named by its root element.
        /// </summary>
        public static object ReadVersionedObjectFromFile(string filename)
        {
            string root;
            using (var reader = XmlReader.Create(filename))
            {
                reader.MoveToContent();
                root = reader.LocalName;
            }

            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == root && !t.IsAbstract && !t.IsGenericTypeDefinition);
            if (type == null)
            {
                throw new InvalidDataException(string.Format("'{0}' holds an unknown layout '{1}'.", filename, root));
            }

            using (var stream = File.OpenRead(filename))
            {
                return new System.Xml.Serialization.XmlSerializer(type).Deserialize(stream);
            }
        }
    }
}
