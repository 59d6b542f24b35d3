using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts.Util;
using System.Windows.Markup;
using Synetors.Controls.Charts.Resources.Text;
using Synetors.Collections;
using Synetors.Windows.Reporting;
using Synetors.Windows.Licensing;
using System.Runtime.CompilerServices;
using CCF = Synetors.Shared.CoreUtilities.ComponentModel.CollectionForwarder;


namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A class for rendering a series made of <see cref="ShapeControl"/>s.
	/// </summary>
	public class ShapeControlSeries : ShapeSeriesBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of ShapeControlSeries
		/// </summary>
		public ShapeControlSeries() : base()
		{
			// The default style key makes the theme look up the ShapeControlSeries style, not the
			// base series style.
			this.DefaultStyleKey = typeof(ShapeControlSeries);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Creates an instance of
		/// <see cref="ShapeControlSeriesView" />
		/// .
		/// </summary>
		/// <returns>
		/// A newly created instance of
		/// <see cref="ShapeControlSeriesView" />
		/// .
		/// </returns>
		protected override SeriesView CreateView()
		{
			// Each series gets its own view, which builds ShapeControl elements in place of plain
			// paths.
			return new ShapeControlSeriesView(this);
		}
		#endregion
	}
}
