using System.Windows;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
	#region GeographicPolylineSeries

    /// <summary>
    /// A geographic series composed of polylines with optional markers.
    /// </summary>
	[WidgetModule("GeographicMap")]
	public class GeographicPolylineSeries : GeographicShapeSeriesBase
	{
		#region Constructor

        /// <summary>
        /// Defines a series of polylines on a geographic map.
        /// </summary>
		public GeographicPolylineSeries()
			: base()
		{
			// The style key makes the theme look up this type's own default style rather than the
			// base class's.
			this.DefaultStyleKey = typeof(GeographicPolylineSeries);
		}

		#endregion Constructor

		#region Methods

		#region Override Methods

        /// <summary>
        /// Supplies the hosted chart series; every instance of this series draws its shapes through
        /// a PolylineSeries.
        /// </summary>
        protected override ShapeSeriesBase CreateSeries()
        {
            return new PolylineSeries();
        }

		#endregion Override Methods

		#endregion
	}

	#endregion // GeographicPolylineSeries
}
