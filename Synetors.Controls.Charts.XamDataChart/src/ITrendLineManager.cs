using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Manages the trend line polyline for one series.
	/// </summary>
	[System.Runtime.CompilerServices.ObfuscationPrefix("g$")]
	internal interface ITrendLineManager
	{
		/// <summary>
		/// Identifies which kind of trend line manager this is.
		/// </summary>
		TrendLineManagerType ManagerType { get; } // Used to figure out the types of the TrendLineManagers

		//
		// Summary:
		//     gets the trend polyline.
		Polyline TrendPolyline { get; }

		//
		// Summary:
		//     gets a value indicating whether is attached.
		bool Attached { get; }


		//
		// Summary:
		//     gets or sets the type of the trend line.
		TrendLineType TrendLineType { get; set; }

		// Summary:
		//     Gets or Sets the Trend Line Peroid.
		//
		int TrendLinePeriod { get; set; }

		/// <summary>
		/// Marks this manager as the alternate one.
		/// </summary>
		bool IsAlternate { get; set; }
		/// <summary>
		/// Turns the trend points into the polyline; the second overload clips them with the given
		/// clipper first.
		/// </summary>
		void RasterizeTrendLine(List<Point> trendPoints);
		void RasterizeTrendLine(List<Point> trendPoints, Clipper clipper);

		// Summary:
		//     attaches the given PolyLine to the plotArea.
		//
		// Parameters:
		//   rootCanvas:
		//     root canvas.
		void AttachPolyLine(Canvas rootCanvas, Series owner);
		/// <summary>
		/// Removes the polyline from its canvas.
		/// </summary>
		void Detach();
		/// <summary>
		/// Clears the points and resets the trend line state.
		/// </summary>
		void ClearPoints();
		void Reset();
		/// <summary>
		/// Passes a data source change on to the trend line.
		/// </summary>
		void DataUpdated(FastItemsSourceEventAction action, int position, int count, string propertyName);
		/// <summary>
		/// Handles a property change; returns true when the change was handled.
		/// </summary>
		bool PropertyUpdated(object sender, string propertyName, object oldValue, object newValue);
	}
}
