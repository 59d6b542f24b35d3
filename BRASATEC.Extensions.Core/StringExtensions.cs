using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BRASATEC.Extensions.Core
{
    public static class StringExtensions
    {
        private static readonly char[] WhiteSpace = { ' ', '\t', '\r', '\n' };

        /// <summary>
        /// True when the text is a number in the given culture. With allowThousands false a
        /// group separator is refused, so "1,5" is not a number in the invariant culture.
        /// </summary>
        public static bool IsNumber(this string text, CultureInfo locale, bool allowThousands = true)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;

            var styles = NumberStyles.Float | (allowThousands ? NumberStyles.AllowThousands : NumberStyles.None);
            return double.TryParse(text, styles, locale ?? CultureInfo.CurrentCulture, out _);
        }

        /// <summary>
        /// True for an optional sign followed by digits only.
        /// </summary>
        public static bool IsInteger(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;

            int start = text[0] == '-' || text[0] == '+' ? 1 : 0;
            return text.Length > start && text.Skip(start).All(c => c >= '0' && c <= '9')
                && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// True for digits only (zero included), the counts and flags of the legacy files.
        /// </summary>
        public static bool IsPositiveInteger(this string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(c => c >= '0' && c <= '9')
                && int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// Splits on the separators (spaces and tabs when none are given), dropping empty pieces.
        /// The separators themselves are not returned.
        /// </summary>
        public static string[] Tokenize(this string text, params char[] separators)
        {
            if (text == null)
                return new string[0];

            if (separators == null || separators.Length == 0)
                separators = WhiteSpace;

            return text.Split(separators, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim())
                .Where(s => s.Length > 0)
                .ToArray();
        }

        /// <summary>
        /// Replaces whole occurrences of word (ignoring case). A word is bounded by the start or end
        /// of the text, white space, the culture's list separator or one of the delimiters.
        /// </summary>
        public static string ReplaceWord(this string text, string word, string replacement, CultureInfo locale, params char[] delimiters)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(word))
                return text;

            locale = locale ?? CultureInfo.CurrentCulture;
            var bounds = new HashSet<char>(WhiteSpace.Concat(delimiters ?? new char[0]).Concat(locale.TextInfo.ListSeparator));
            var builder = new StringBuilder();
            int position = 0;

            while (position < text.Length)
            {
                int index = locale.CompareInfo.IndexOf(text, word, position, CompareOptions.IgnoreCase);
                if (index < 0)
                    break;

                int end = index + word.Length;
                bool wordStart = index == 0 || bounds.Contains(text[index - 1]);
                bool wordEnd = end == text.Length || bounds.Contains(text[end]);

                if (wordStart && wordEnd)
                {
                    builder.Append(text, position, index - position).Append(replacement);
                    position = end;
                }
                else
                {
                    builder.Append(text, position, index + 1 - position);
                    position = index + 1;
                }
            }

            builder.Append(text, position, text.Length - position);
            return builder.ToString();
        }

        /// <summary>
        /// Removes every occurrence of the given characters.
        /// </summary>
        public static string StripAll(this string text, params char[] characters)
        {
            if (text == null || characters == null)
                return text;

            return new string(text.Where(c => !characters.Contains(c)).ToArray());
        }

        /// <summary>
        /// Parses the name of an enum member, ignoring case.
        /// </summary>
        public static T FromString<T>(this string text) where T : struct
        {
            return (T)Enum.Parse(typeof(T), text.Trim(), true);
        }

        public static bool Contains(this string text, string value, StringComparison comparison)
        {
            return text.IndexOf(value, comparison) >= 0;
        }

        public static StringBuilder AppendLine(this StringBuilder builder, string format, params object[] args)
        {
            return builder.AppendFormat(format, args).AppendLine();
        }
    }
}
