using System;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// An <see cref="EventArgs"/> derived object that is passed when a tick label of a radial gauge is formatted.
	/// </summary>
	[XamWidgetAttribute]
	[SwiftWidgetAttribute]
	[DartWidgetAttribute]
	[JAVAWidgetAttribute]
	[UwpWidgetAttribute]
	[WFWidgetAttribute]
	public class FormatRadialGaugeLabelEventArgs : EventArgs
	{
		#region Properties

		#region Public Properties

		#region ActualMinimumValue

		/// <summary>
		/// A value indicating the actual minimum value on the scale.
		/// </summary>
		[ClientNameAttribute("actualMinimumValue")]
		[DontObfuscateAttribute]
		public double ActualMinimumValue;

		#endregion


		#region ActualMaximumValue
		/// <summary>
		/// A value indicating the actual maximum value on the scale.
		/// </summary>
		[ClientNameAttribute("actualMaximumValue")]
		[DontObfuscateAttribute]
		public double ActualMaximumValue;

		#endregion

		#region StartAngle
		/// <summary>
		/// A value indicating the actual start angle on the scale.
		/// </summary>
		[ClientNameAttribute("startAngle")]
		[DontObfuscateAttribute]
		public double StartAngle;

		#endregion

		#region EndAngle
		/// <summary>
		/// A value indicating the actual end angle on the scale.
		/// </summary>
		[ClientNameAttribute("endAngle")]
		[DontObfuscateAttribute]
		public double EndAngle;

		#endregion

		#region Angle
		/// <summary>
		/// Gets/sets a value indicating the angle of the tick label.
		/// </summary>
		[ClientNameAttribute("angle")]
		[DontObfuscateAttribute]
		public double Angle;

		#endregion

		#region Value
		/// <summary>
		/// Gets the value of the tick label.
		/// </summary>
		[ClientNameAttribute("value")]
		[DontObfuscateAttribute]
		public double Value;
		
		#endregion

		#region Label
		/// <summary>
		/// Gets/sets the text for the tick.
		/// </summary>
		[ClientNameAttribute("label")]
		[DontObfuscateAttribute]
		public string Label;
		#endregion

		#endregion

		#endregion



	}
}



namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// An <see cref="EventArgs"/> derived object that is passed when a tick label of a radial gauge is aligned.
	/// </summary>
	[XamWidgetAttribute]
	[SwiftWidgetAttribute]
	[DartWidgetAttribute]
	[JAVAWidgetAttribute]
	[UwpWidgetAttribute]
	[WFWidgetAttribute]
	public class AlignRadialGaugeLabelEventArgs : FormatRadialGaugeLabelEventArgs
	{
		#region Properties

		#region Public Properties

		#region Width

		/// <summary>
		/// Gets the calculated width of the label.
		/// </summary>
		[ClientNameAttribute("width")]
		[DontObfuscateAttribute]
		public double Width;


		#endregion

		#region Height
		/// <summary>
		/// Gets the calculated height of the label.
		/// </summary>
		[ClientNameAttribute("height")]
		[DontObfuscateAttribute]
		public double Height;


		#endregion

		#region OffsetX

		/// <summary>
		/// Gets/sets a value that will offset the label horizontally by the specified value.
		/// </summary>
		[ClientNameAttribute("offsetX")]
		[DontObfuscateAttribute]
		public double OffsetX;
	

		#endregion

		#region OffsetY

		/// <summary>
		/// Gets/sets a value that will offset the label vertically by the specified value.
		/// </summary>
		[ClientNameAttribute("offsetY")]
		[DontObfuscateAttribute]
		public double OffsetY;
		 
		#endregion

		#endregion

		#endregion
	}

}
