/*
 * Null-tolerant helpers that read text, booleans and dates from XML elements or attributes that
 * may be missing. The text readers return null for a missing node.
 */
using System;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal static class SerializerUtils
    {
        public static string GetText(XElement element)
        {
            if (element != null)
                return element.Value;

            return null;
        }

        public static string GetText(XAttribute attribute)
        {
            if (attribute != null)
                return attribute.Value;

            return null;
        }

        public static bool GetBoolean(XElement element)
        {
            // A missing element throws NullReferenceException, because GetText returns null.
            // Otherwise the result is true only for "true" in any letter case.
            return GetText(element).ToLower() == "true";
        }

        public static DateTime GetDateTime(XElement element)
        {
            if (element != null && !string.IsNullOrEmpty(element.Value))
                return ParseDate(element.Value);

            // A missing or empty element gives the fixed date 1 January 2000 instead of an
            // exception. ParseDate uses DateTime.Parse, which reads the text with the current
            // culture.
            return GetDefaultDate();
        }

        private static DateTime ParseDate(string dateString)
        {
            return DateTime.Parse(dateString);
        }
        
        private static DateTime GetDefaultDate()
        {
            return new DateTime(2000, 1, 1);
        }
    }
}
