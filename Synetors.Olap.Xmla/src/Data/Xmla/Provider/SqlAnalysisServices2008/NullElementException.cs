/*
 * Signals that an expected XML element was absent while deserializing; Deserializer throws it with
 * the parameterless form. Messages come from XmlaResources entries, and both message-building
 * constructors pass their text to DeserializeException's single-argument constructor, which runs
 * it through string.Format once more.
 */
using System;
using System.Globalization;
using Synetors.Olap.Xmla;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class NullElementException : DeserializeException
    {
        public NullElementException()
            : base(string.Format(CultureInfo.CurrentCulture,
                                 XmlaResources.GetString("NullElementException")))
        {
        }

        /// <summary>
        /// Because the base constructor formats the result again, braces in tagName are read as
        /// format items in that second pass.
        /// </summary>
        public NullElementException(string tagName)
            : base(string.Format(CultureInfo.CurrentCulture,
                                 XmlaResources.GetString("NullElementExceptionWithTag"), tagName))
        {
        }

        public NullElementException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
