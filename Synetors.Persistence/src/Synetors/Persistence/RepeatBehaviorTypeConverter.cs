/*
 * Converts a WPF RepeatBehavior to and from short text: "Forever", "D:" plus a duration, or "C:"
 * plus an iteration count. ConvertFrom reads the same prefixes that ConvertTo writes.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media.Animation;

namespace Synetors.Persistence
{
    public class RepeatBehaviorTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The cast assumes a string, as CanConvertFrom reports, so any other value type throws
            // InvalidCastException.
            string s = (string)value;

            if (s == "Forever")
                return RepeatBehavior.Forever;

            // Only the first colon splits, so a duration such as "D:00:00:05" keeps its own colons.
            string[] split = s.Split(new char[] { ':' }, 2);

            if (split.Length == 2)
            {
                // For example, "C:2.5" gives 2.5 iterations and "D:00:00:05" gives a five-second
                // duration. Malformed numbers or times throw instead of returning null.
                if (split[0] == "D")
                    return new RepeatBehavior(TimeSpan.Parse(split[1]));
                else if (split[0] == "C")
                    return new RepeatBehavior(double.Parse(split[1]));
            }            

            // Text with no colon or an unknown prefix gives null.
            return null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value != null)
            {
                RepeatBehavior rb = (RepeatBehavior)value;

                // Duration is checked before count, and a behavior with neither is written as
                // Forever.
                if (rb.HasDuration)
                    return "D:" + rb.Duration.ToString();
                else if (rb.HasCount)
                    return "C:" + rb.Count.ToString();
                else
                    return "Forever";
            }

            // A null value converts to null, not to a string.
            return null;
        }
    }
}
