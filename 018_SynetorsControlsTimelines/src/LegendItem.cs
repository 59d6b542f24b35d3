using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents a legend item in <see cref="TimelineLegend"/> element, which provided for grouped <see cref="TimelineSeries"/>.
	/// </summary>
	public class LegendItem : ContentControl
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LegendItem"/> class.
		/// </summary>

		public LegendItem()
		{
			// DefaultStyleKey points to the theme style whose template shows the Fill and Stroke.
			DefaultStyleKey = typeof( LegendItem );
		}
		#endregion //Constructor	
	
		#region Properties

		#region DependencyProperties

		#region Fill

		/// <summary>
		/// Identifies the <see cref="Fill"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FillProperty =
			DependencyProperty.Register( "Fill",
			typeof( Brush ),
			typeof( LegendItem ),
			null );

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that specifies how the shape's interior is painted.
		/// </summary>
		/// <seealso cref="FillProperty"/>
		public Brush Fill
		{
			get
			{
				return (Brush)this.GetValue( LegendItem.FillProperty );
			}
			set
			{
				this.SetValue( LegendItem.FillProperty, value );
			}
		}

		#endregion //Fill	
	
		#region Stroke

		/// <summary>
		/// Identifies the <see cref="Stroke"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
			"Stroke",
			typeof(Brush),
			typeof(LegendItem),
			null );

		/// <summary>
		/// Gets or sets the outline of the line.
		/// </summary>
		/// <seealso cref="StrokeProperty"/>
		public Brush Stroke
		{
			get
			{
				return (Brush)this.GetValue( LegendItem.StrokeProperty );
			}
			set
			{
				this.SetValue( LegendItem.StrokeProperty, value );
			}
		}

		#endregion //Stroke	
	
		#endregion //DependencyProperties	

		#endregion //Properties	
	}
}
