/*
 * Marks axes driven by a date-time member path, with a cursor to start or reset and a per-series
 * category mode preference.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    internal interface IDateTimeAxis
    {
        string DateTimeMemberPath { get; }

        [TSClientName("StartTimeCursor")]
        [JAVAClientName("StartTimeCursor")]
        [KotlinClientName("startTimeCursor")]
        void StartCursor();

        [JAVAClientName("ResetTimeCursor")]
        [TSClientName("ResetTimeCursor")]
        [KotlinClientName("resetTimeCursor")]
        void ResetCursor();

        CategoryMode PreferredCategoryMode(Series series);
    }
}
