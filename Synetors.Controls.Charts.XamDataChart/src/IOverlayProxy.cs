namespace Synetors.Controls.Charts
{
	// Summary:
	//     Defines a set of methods for Overlay series and interacting per type-specific
	//     overlay implementation classes.
	internal interface IOverlayProxy
	{
		// Summary:
		//     Sets the XAxis to the specified overlay series.
		//
		// Parameters:
		// overlay:
		//  Series
		//
		// xAxis:
		//  XAxis of your Chart.
		void SetXAxis(Series overlay, CategoryAxisBase xAxis);

		// Summary:
		//     Sets the YAxis to the specified overlay series.
		//
		// Parameters:
		// overlay:
		//  Series
		//
		// yAxis:
		//  YAxis of your Chart.
		void SetYAxis(Series overlay, NumericYAxis yAxis);

		// Summary:
		//     Sets the Open value member path  of your data source for overlay series.
		//
		// Parameters:
		// overlay:
		//  Series
		//
		// v:
		//  Open value member path.
		void SetOpenMemberPath(Series overlay, string v);

		//
		// Summary:
		//     Sets the High value member path  of your data source for overlay series.
		//
		// Parameters:
		// overlay:
		//  Series
		//
		// v:
		//  High value member path.
		void SetHighMemberPath(Series overlay, string v);

		//
		// Summary:
		//     Sets the Low value member path  of your data source for overlay series.
		//
		// Parameters:
		// overlay:
		//  Series
		//
		// v:
		//  Low value member path.
		void SetLowMemberPath(Series overlay, string v);

		// Summary:
		//     Sets the Close value member path  of your data source for overlay series.
		//
		// Parameters:
		// overlay:
		//  Series
		//
		// v:
		//  Close value member path.
		void SetCloseMemberPath(Series overlay, string v);

		//
		// Summary:
		//     Sets the Volume value member path  of your data source for overlay series.
		//
		// Parameters:
		// overlay:
		//  Series
		//
		// v:
		//  Volume value member path.
		void SetVolumeMemberPath(Series overlay, string v);

		//
		// Summary:
		//     Returns True if overlay and series are same type.
		//
		// Parameters:
		// series:
		//  Series object with type-specific type information.
		bool MatchesType(Series series);

		//
		// Summary:
		//     Sets the multiplier to the specified overlay series.
		//
		// Parameters:
		// series:
		//  Series object with type-specific information.
		//
		// indicatorMultiplier:
		//  Multiplier
		void SetMultiplier(Series series, double indicatorMultiplier);
	}
}
