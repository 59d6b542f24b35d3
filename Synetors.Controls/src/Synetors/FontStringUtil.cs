/*
 * Parses a CSS font shorthand string into a FontStringInfo by peeling tokens off the front in a
 * fixed order. ParseCSSFontString trims the input, then uses each Matches check to decide whether
 * to call the matching Consume method, which strips the recognized keyword through its ref
 * parameter and returns it. Style is read before weight, then a size token, and whatever text
 * remains becomes the family. The Consume methods rely on the string having been trimmed so that
 * keywords sit at index 0.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// A structure containing the details of a font.
    /// </summary>
    internal class FontStringInfo
    {
        public string FontFamily
        {
            get;
            set;
        }

        public string FontStyle
        {
            get;
            set;
        }

        public string FontWeight
        {
            get;
            set;
        }

        /// <summary>
        /// Holds pixels for px tokens, sixteen times the number for rem tokens, the number as
        /// written for pt tokens, and NaN when the first token carries none of these units.
        /// </summary>
        public double FontSize
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A class to assist in parsing CSS font strings
    /// </summary>
    internal static class FontStringUtil
    {
        /// <summary>
        /// Parse a CSS font string.
        /// </summary>
        /// <param name="fontString">The font string to parse.</param>
        /// <returns>FontStringInfo instance</returns>
        public static FontStringInfo ParseCSSFontString([MutableParameter] string fontString)
        {
            if (fontString == null)
            {
                return null;
            }

            FontStringInfo info = new FontStringInfo();

            // Trimming first lets the StartsWith checks below see the first keyword at index 0.
            fontString = fontString.Trim();

            // Style is tested before weight, so a leading "normal" is taken as the style; in
            // "normal bold 12px Arial" style is normal, weight bold, size 12 and family Arial.
            if (MatchesFontStyle(fontString))
            {
                info.FontStyle = ConsumeFontStyle(ref fontString);
            }

            if (MatchesFontWeight(fontString))
            {
                info.FontWeight = ConsumeFontWeight(ref fontString);
            }

            // The size is consumed whether or not a style or weight came before it.
            info.FontSize = ConsumeFontSize(ref fontString);

            info.FontFamily = fontString;

            return info;
        }

        private static double ConsumeFontSize(ref string fontString)
        {
            // Splitting on single spaces means the first token ends at the first space; in "1.5rem
            // Arial" the token is "1.5rem" and the string left is "Arial".
            string[] tokens = fontString.Split(' ');

            string currentToken = tokens[0];

            // With only one token the string is left unchanged, so the caller's family becomes
            // that same size text.
            if (tokens.Length > 1)
            {
                fontString = fontString.Substring(currentToken.Length).Trim();
            }

            if (currentToken.Contains("rem"))
            {
                string sizeString = currentToken.Replace("rem", "");

                double fontSize = 0.0;
                // CSS numbers use '.' whatever the machine's culture.
                double.TryParse(sizeString, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fontSize);
                // rem is scaled by 16, so "1.5rem" yields 24; when TryParse fails fontSize is 0,
                // so the result is 0.
                return fontSize * 16.0; 
            }
            else if (currentToken.Contains("px"))
            {
                string sizeString = currentToken.Replace("px", "");

                double fontSize = 0.0;
                double.TryParse(sizeString, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fontSize);
                return fontSize;
            }
            else if (currentToken.Contains("pt"))
            {
                string sizeString = currentToken.Replace("pt", "");

                double fontSize = 0.0;
                double.TryParse(sizeString, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fontSize);
                return fontSize;
            }

            // A token with no recognized unit, such as a bare number or a family name, yields NaN
            // and leaves the string as already shortened.
            return double.NaN;
        }

        private static string ConsumeFontWeight(ref string fontString)
        {
            // Matching is on a lowered copy, but the substring is cut from the original so the
            // rest of the string keeps its case.
            string lowered = fontString.ToLower();

            if (lowered.StartsWith("normal"))
            {
                fontString = fontString.Substring("normal".Length);
                fontString = fontString.Trim();
                return "normal";
            }
            else if (lowered.StartsWith("bold"))
            {
                fontString = fontString.Substring("bold".Length);
                fontString = fontString.Trim();
                return "bold";
            }

            return null;
        }

        private static bool MatchesFontWeight(string fontString)
        {
            string lowered = fontString.ToLower();

            if (lowered.StartsWith("normal"))
            {
                return true;
            }

            if (lowered.StartsWith("bold"))
            {
                return true;
            }

            return false;
        }

        private static string ConsumeFontStyle(ref string fontString)
        {
            string lowered = fontString.ToLower();

            if (lowered.StartsWith("normal"))
            {
                fontString = fontString.Substring("normal".Length);
                fontString = fontString.Trim();
                return "normal";
            }
            else if (lowered.StartsWith("italic"))
            {
                fontString = fontString.Substring("italic".Length);
                fontString = fontString.Trim();
                return "italic";
            }
            else if (lowered.StartsWith("oblique"))
            {
                fontString = fontString.Substring("oblique".Length);
                fontString = fontString.Trim();
                return "oblique";
            }

            return null;
        }

        private static bool MatchesFontStyle(string fontString)
        {
            string lowered = fontString.ToLower();

            if (lowered.StartsWith("normal") ||
                lowered.StartsWith("italic") ||
                lowered.StartsWith("oblique")
                )
            {
                return true;
            }

            return false;
        }
    }
}
