namespace Synetors.Controls.Charts
{
    using System.Windows;



    /// <summary>
    /// Represents a multi-path data series that 
    /// displays lines.
    /// </summary>
    public class PolylineSeries : ShapeSeriesBase
    {
        #region Constructor
        /// <summary>
        /// Instantiates an instance of <see cref="PolylineSeries"/>.
        /// </summary>
        public PolylineSeries()
        {
            base.DefaultStyleKey = typeof(PolylineSeries);
        }
        #endregion //Constructor
        #region Overrides
        #region CreateView
        /// <summary>
        /// Creates the view for this series.
        /// </summary>
        /// <returns>The new view object.</returns>
        protected override SeriesView CreateView()
        {
            return new PolylineSeriesView(this);
        }
        #endregion //CreateView
        #endregion //Overrides



        /// <summary>
        /// Lines are not closed regions, so the clipper treats them as open paths and adds no
        /// closing edges.
        /// </summary>
        protected override bool IsClosed
        {
            get
            {
                return false;
            }
        }
    }
}
