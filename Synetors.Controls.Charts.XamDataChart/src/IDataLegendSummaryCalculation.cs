using Synetors.Collections;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// One summary calculation shown in the data legend.
    /// </summary>
    internal interface IDataLegendSummaryCalculation
    {
        #region Method

        #region Calculate   

        /// <summary>
        /// Performs the coalescing calculations using the passed in collection of double values as the 
        /// source values for determining maximum, minimum and average.  Also prcesses the collection
        /// values to calculate the Sum column value which is an additive percent normalization.
        /// </summary>
        /// <param name="columnValues">Source values.</param>
        /// <param name="columnMemberPath">Value member path.</param>
        /// <returns>The result of the calculation.</returns>
        DataLegendSummaryResult Calculate(double[] columnValues, string columnMemberPath);

        #endregion Calculate

        #endregion Method

        #region Properties

        #region Public

        /// <summary>
        /// Gets the title used for the calculation.
        /// </summary>
        string Title
        {
            // Title is read-only and is used to label the calculated result.
            get;
        }

        #endregion Public

        #endregion Properties

    }

}
