/*
 * Exposes message keys for XMLA errors and a lookup that turns a key into its text.
 */
using System;
using System.Text;
using System.Resources;

namespace Synetors.Olap.Xmla
{
    public static class XmlaResources
    {
        #region String Constants
        public const string UnableToSetCookieContainerStringConstant = "UnableToSetCookieContainer";
        public const string NullElementExceptionStringConstant = "NullElementException";
        public const string NullElementExceptionWithTagStringConstant = "NullElementExceptionWithTag";
        #endregion //String Constants

        /// <summary>
        /// Passes the key straight to the global-namespace lookup and returns its result; the
        /// constants above are keys, not the message text itself.
        /// </summary>
        public static string GetString( string resourceName )
        {
            return global::SR.GetString(resourceName);
        }
    }
}
