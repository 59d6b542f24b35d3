/*
 * Rules for the first week of a year: System, January 1, first four days, or first full week.
 */
namespace Synetors
{
    internal enum FirstWeekOfYear
    {
        System,
        Jan1,
        FirstFourDays,
        FirstFullWeek
    }
}
