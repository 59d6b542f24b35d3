using System.Runtime.CompilerServices;
using System.Windows;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a Geographic series that has an underlying Shape Control Series object.
	/// </summary>
	public class GeographicShapeControlSeries : GeographicShapeSeriesBase
	{
		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicShapeControlSeries"/> class.
		/// </summary>
		public GeographicShapeControlSeries()
			: base()
		{
			// Selects the default style that is keyed to this type rather than the one for the
			// base class.
			this.DefaultStyleKey = typeof(GeographicShapeControlSeries);
		}
		#endregion

        #region hosted series
        /// <summary>
        /// Creates the series.
        /// </summary>
        /// <returns>A object that derives from ShapeSeriesBase</returns>
		protected override ShapeSeriesBase CreateSeries()
		{
			// This layer differs from GeographicShapeSeries only in the type of hidden series it
			// creates.
			return new ShapeControlSeries();
		}
		#endregion
	}
}
