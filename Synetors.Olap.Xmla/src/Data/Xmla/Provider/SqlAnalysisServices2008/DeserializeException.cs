/*
 * Base exception for failures while turning XMLA result XML into objects.
 */
using System;
using System.Globalization;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class DeserializeException : Exception
    {

        public DeserializeException()
        {
        }

        /// <summary>
        /// The message is run through string.Format with no arguments, so literal braces in it must
        /// be doubled.
        /// </summary>
        public DeserializeException(string message)
            : base(string.Format(CultureInfo.CurrentCulture, message))
        {
        }

        public DeserializeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
