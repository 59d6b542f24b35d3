/*
 * Whether something falls due at the end or the beginning of a period.
 */
namespace Synetors
{
    internal enum DueDate
    {
        EndOfPeriod,
        BegOfPeriod
    }
}
