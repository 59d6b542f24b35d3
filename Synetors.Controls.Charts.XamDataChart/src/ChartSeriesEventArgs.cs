using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Event data that identifies the series on which a chart event was raised.
	/// </summary>
	[WFWidget]
	[XamWidget]
	[UwpWidget]
	[DontObfuscate]
	public class ChartSeriesEventArgs
	{
		internal ChartSeriesEventArgs(Series series)
		{
			this.Series = series;
		}

		/// <summary>
		/// The series where an event has occurred.
		/// </summary>
		public Series Series
		{
			get;
			private set;
		}
	}
}
