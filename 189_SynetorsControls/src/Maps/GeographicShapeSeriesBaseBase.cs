using System.Windows;
using Synetors.Controls.Charts;



namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Serves as the abstract base class for geographic series which render their data as shapes on the map.
    /// </summary>
	internal
        abstract
        class GeographicShapeSeriesBaseBase
        : GeographicMapSeriesHost
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicShapeSeriesBaseBase"/> class.
        /// </summary>
        protected
            GeographicShapeSeriesBaseBase()
            : base()        { }

        #endregion

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, creates the inner series that will be hosted by this instance.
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
