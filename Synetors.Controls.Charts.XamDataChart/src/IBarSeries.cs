/*
 * Gives bar series a numeric X axis and a category Y axis, plus the category mode they prefer.
 */
using System.Windows;
using Synetors.Controls.Charts.Util;
using Synetors.Collections;
using Synetors;
using Synetors.Shared;

namespace Synetors.Controls.Charts
{
	#region IBarSeries

    internal interface IBarSeries
    {
        NumericXAxis XAxis { get; set; }
        CategoryYAxis YAxis { get; set; }
        CategoryMode GetPreferredCategoryMode();
    }

	#endregion // IBarSeries
}
