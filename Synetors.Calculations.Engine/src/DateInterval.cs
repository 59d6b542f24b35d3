/*
 * Units of date and time, running from year down to second.
 */
namespace Synetors
{
    internal enum DateInterval
    {
        Year,
        Quarter,
        Month,
        DayOfYear,
        Day,
        WeekOfYear,
        Weekday,
        Hour,
        Minute,
        Second
    }
}
