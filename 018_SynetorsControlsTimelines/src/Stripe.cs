using System;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// A background band that covers one unit of the axis, starting at StripeValue.
	/// </summary>
	public class Stripe : StripeBase
	{
		#region Private Members

		private Double _stripeValue;
		/// <summary>
		/// ActualUnit is the band's width in axis units, as opposed to the Unit the user sets.
		/// </summary>
		private Double _actualUnit;

		#endregion //Private Members	
	
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="Stripe"/> class.
		/// </summary>
		public Stripe()
		{
			this.DefaultStyleKey = typeof( Stripe );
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
			typeof(Stripe),
			null );

		/// <summary>
		/// Gets/sets the distance between repeated <see cref="Stripe"/> instances.
		/// </summary>
		/// <seealso cref="UnitProperty"/>
		/// <seealso cref="Mark.Unit"/>
		public double Unit
		{
			get
			{
				return (double)base.GetValue( Stripe.UnitProperty );
			}
			set
			{
				base.SetValue( Stripe.UnitProperty, value );
			}
		}

		#endregion //Unit	
    
		#endregion //Public Properties

		#region Internal Properties
		
        #region StripeValue
        /// <summary>
		/// Gets or sets the strip value.
		/// </summary>
		internal double StripeValue
		{
			get
			{
				return this._stripeValue;
			}
			set
			{
				this._stripeValue = value;
			}
		}

		#endregion //StripeValue

		#region ActualUnit

		/// <summary>
		/// Gets or sets the actual unit that should be computed for current period.
		/// </summary>
		internal double ActualUnit
		{
			get
			{
				return this._actualUnit;
			}
			set
			{
				this._actualUnit = value;
			}
		}

		#endregion //ActualUnit	

		#endregion //Internal Properties			
	
		#endregion //Properties		
	}
}
