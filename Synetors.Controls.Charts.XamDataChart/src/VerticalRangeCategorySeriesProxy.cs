using System.Windows;
using Synetors.Collections;
using Synetors.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts.Design;
using System.Windows.Controls;


namespace Synetors.Controls.Charts
{
    internal class VerticalRangeCategorySeriesProxy : IVerticalRangeCategorySeriesProxy
    {
        #region IVerticalRangeCategorySeriesProxy Members
        /// <summary>
        /// True for a VerticalRangeCategorySeries or any subclass; check this first, because every
        /// setter below hard-casts the series and throws InvalidCastException for other series
        /// types.
        /// </summary>
        public bool MatchesType(Series series)
        {
            return series is VerticalRangeCategorySeries;
        }

        public void SetHighMemberPath(Series series, string highMemberPath)
        {
            ((VerticalRangeCategorySeries)series).HighMemberPath = highMemberPath;
        }

        public void SetLowMemberPath(Series series, string lowMemberPath)
        {
            ((VerticalRangeCategorySeries)series).LowMemberPath = lowMemberPath;
        }

        /// <summary>
        /// The soft cast means a numeric axis that is not a NumericXAxis, or a null, sets XAxis to
        /// null instead of throwing.
        /// </summary>
        public void SetXAxis(Series series, NumericAxisBase xAxis)
        {
            ((VerticalRangeCategorySeries)series).XAxis = xAxis as NumericXAxis;
        }

        /// <summary>
        /// Unlike the x-axis, any CategoryAxisBase is assigned as given.
        /// </summary>
        public void SetYAxis(Series series, CategoryAxisBase yAxis)
        {
            ((VerticalRangeCategorySeries)series).YAxis = yAxis;
        }
        #endregion
    }

}
