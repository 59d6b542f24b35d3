/*
 * Null-tolerant helpers for reading text, booleans and dates from XElement and XAttribute values,
 * used by the XML type serializers. A missing element or attribute gives null, false or a fixed
 * default date instead of throwing.
 */
using System;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    public static class SerializerUtils
    {

        /// <summary>
        /// Value is the concatenated text of the element and all its descendants.
        /// </summary>
        public static string GetText(XElement element)
        {
            if (element != null) return element.Value;
            return null;
        }

        public static string GetText(XAttribute attribute)
        {
            if (attribute != null) return attribute.Value;
            return null;
        }

        /// <summary>
        /// Lower-cases the text, so TRUE or True give true; 1, yes, empty or a missing element give
        /// false.
        /// </summary>
        public static bool GetBoolean(XElement element)
        {
            var text = (GetText(element) ?? string.Empty).ToLower();
            return text == "true";
        }

        /// <summary>
        /// Missing or empty text returns GetDefaultDate's value; any other text must parse or the
        /// call throws.
        /// </summary>
        public static DateTime GetDateTime (XElement element)
        {
            if (element != null && !string.IsNullOrEmpty(element.Value))
            {
                return ParseDate(element.Value);
            }
            else 
                return GetDefaultDate();

        }

        private static DateTime ParseDate(string dateString)
        {
            // DateTime.Parse follows the current culture and throws FormatException on
            // unrecognized text.
            return DateTime.Parse(dateString);
        }
            

        // Default date is 01/01/2000
        private static DateTime GetDefaultDate()
        {
            return new DateTime(2000, 1, 1);
        }
    }
}
