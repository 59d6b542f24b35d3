/*
 * The day a week starts on: Sunday through Saturday, or System.
 */
namespace Synetors
{
    internal enum FirstDayOfWeek
    {
        System,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
