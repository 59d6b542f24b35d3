using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BRASATEC.Extensions.Core
{
    public static class EnumerationExtensions
    {
        /// <summary>
        /// The distinct values of the enum, in order (an alias counts once).
        /// </summary>
        public static IEnumerable<T> GetValues<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Distinct();
        }

        /// <summary>
        /// The member's [Description] text, else its name. Of aliases (members with one value)
        /// the one that carries a description wins, else the first declared.
        /// </summary>
        public static string ToDescription<T>(this T value) where T : struct, Enum
        {
            var fields = typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .Where(f => f.GetValue(null).Equals(value)).ToArray();
            if (fields.Length == 0)
                return value.ToString();

            var attribute = fields.SelectMany(f => f.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>()).FirstOrDefault();
            return attribute?.Description ?? fields[0].Name;
        }

        /// <summary>
        /// The member whose description (or name) is the text, ignoring case.
        /// </summary>
        public static T FromDescription<T>(this string description) where T : struct, Enum
        {
            foreach (var field in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                var attribute = field.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
                if (string.Equals(attribute?.Description ?? field.Name, description, StringComparison.OrdinalIgnoreCase))
                    return (T)field.GetValue(null);
            }

            throw new ArgumentException($"'{description}' is not a description of {typeof(T).Name}.");
        }
    }
}
