using System;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents a horizontal grid line.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// A mark specifies the width of a horizontal grid line and the point where it should begin.
	/// </p>
	/// <p class="note">
	/// If the total height of the marks extends beyond the visible area of the scene, 
	/// the marks will be clipped.
	/// </p>
	/// </remarks>
	public class Mark : MarkBase
	{
		#region Private Members

		private Double _markValue;

		#endregion //Private Members	
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Mark"/> class.
		/// </summary>

		public Mark( )
		{
			this.DefaultStyleKey = typeof( Mark );
		}

		#endregion //Constructor	
        	
	
		#region Properties

		#region Public Properties

		#region Unit

		/// <summary>
		/// Identifies the <see cref="Unit"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
			"Unit",
			typeof(double),
			typeof(Mark),
			new PropertyMetadata( 0.0 ) );

		/// <summary>
		/// Gets or sets a double value that determines the distance between repeated <see cref="Mark"/> instances.
		/// </summary>
		/// <seealso cref="UnitProperty"/>
		/// <seealso cref="Stripe.Unit"/>
		public double Unit
		{
			get
			{
				return (double)base.GetValue( Mark.UnitProperty );
			}
			set
			{
				base.SetValue( Mark.UnitProperty, value );
			}
		}

		#endregion //Unit	
    
		#endregion //Public Properties

		#region Internal Properties

		#region MarkValue

		/// <summary>
		/// Gets or sets the mark value.
		/// </summary>
		internal double MarkValue
		{
			get
			{
				return this._markValue;
			}
			set
			{
				this._markValue = value;
			}
		}

		#endregion //MarkValue	
    
		#endregion //Internal Properties

		#endregion //Properties			
	}
}
