namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Describes how data points with unknown values are plotted.
	/// </summary>
    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.DartWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	public enum UnknownValuePlotting
	{
		/// <summary>
		/// Unknown values are interpolated linearly between the known neighbors.
		/// </summary>
		LinearInterpolate,

		/// <summary>
		/// Unknown values are not plotted.
		/// </summary>
		DontPlot
	}
}
