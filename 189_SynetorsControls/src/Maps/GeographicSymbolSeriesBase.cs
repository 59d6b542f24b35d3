using Synetors.Controls.Charts;
using System.Windows;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Serves as an abstract base clss for the geographic area-based proportional symbol series.
    /// </summary>
	internal
        abstract
        class
        GeographicSymbolSeriesBase
        : GeographicMapSeriesHost
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicSymbolSeriesBase"/> class.
        /// </summary>
        protected
            GeographicSymbolSeriesBase()
            : base()
        { }
        #endregion

        #region Overrides

        /// <summary>
        /// Creates the inner series that will be hosted by this instance.
        /// </summary>
        /// <returns></returns>
        protected
            abstract
            override
            Series
            CreateSeries();

        #endregion

    }
}
