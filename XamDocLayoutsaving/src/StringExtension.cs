/*
 * Builds a name by prefixing x and removing dots and hyphens.
 */
using System;

namespace XamDocLayoutsaving
{
   public static class StringExtension
    {
        public static string ToValidName(this string name)
        {
            // Example: "a.b-c" becomes "xabc".
            return $"x{name}".Replace(".", string.Empty).Replace("-", string.Empty);
        }
    }
}
