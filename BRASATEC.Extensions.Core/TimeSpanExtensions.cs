using System;
using System.Collections.Generic;

namespace BRASATEC.Extensions.Core
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// The time in words for progress messages, its two largest units only, e.g. "2 minutes 5
        /// seconds" or "1 hour 3 minutes".
        /// </summary>
        public static string ToFriendlyTimeString(this TimeSpan time)
        {
            var parts = new List<string>();
            void add(int value, string unit)
            {
                if (value > 0 || (parts.Count == 0 && unit == "second"))
                    parts.Add($"{value} {unit}{(value == 1 ? "" : "s")}");
            }

            if (time.TotalHours >= 1)
            {
                add((int)time.TotalHours, "hour");
                add(time.Minutes, "minute");
            }
            else
            {
                add(time.Minutes, "minute");
                add(time.Seconds, "second");
            }

            return string.Join(" ", parts);
        }
    }
}
