namespace Synetors.Controls.Gauges
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// A collection of ranges of a radial gauge.
	/// </summary>
	[TSWidgetAttribute]
	[SwiftWidgetAttribute]
	[DartWidgetAttribute]
	[JAVAWidgetAttribute]
	public class RadialGaugeRangeCollection : FreezableCollection<XamRadialGaugeRange>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new RadialGaugeRangeCollection
		/// </summary>
		public RadialGaugeRangeCollection()
			: base()
		{
		}

		#endregion //Constructor
	}
}
