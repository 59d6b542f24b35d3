/*
 * Converts objects to JSON text and back, with both directions using one shared serializer.
 */
using System.Web.Script.Serialization;

namespace BRASATEC.Data
{
    public static class JsonSerializer
    {
        /// <summary>
        /// Created once when the class is first used, then reused by every call.
        /// </summary>
        private static JavaScriptSerializer serializer = new JavaScriptSerializer();

        public static string ToString(object source)
        {
            return serializer.Serialize(source);
        }

        public static T FromString<T>(string source)
        {
            return serializer.Deserialize<T>(source);
        }
    }
}
