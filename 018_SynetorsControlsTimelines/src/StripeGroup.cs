/*
 * Redraws a timeline axis's stripes when a property of the group changes, such as UnitOffset,
 * which shifts the repeated stripes. The group keeps a reference to its axis, and the redraw goes
 * through that axis. The group has no effect until an axis is assigned.
 */
using System.Windows;
using Synetors;

namespace Synetors.Controls.Timelines
{
	public class StripeGroup : StripeGroupBase
	{
		#region Private Members

		private TimelineAxis _axis;

		#endregion //Private Members	
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="StripeGroup"/> class.
		/// </summary>

		public StripeGroup( )
		{ }

		#endregion //Constructor	

		#region Properties

		#region Public Properties

		#region UnitOffset
		/// <summary>
		/// UnitOffset defaults to 0.0, so until it is set the stripes are not shifted.
		/// </summary>
		public static readonly DependencyProperty UnitOffsetProperty = DependencyProperty.Register(
			"UnitOffset",
			typeof(double),
			typeof(StripeGroup),
			new PropertyMetadata( 0.0, OnPropertyChanged ) );

		/// <summary>
		/// Gets/sets offset  Time value for start date. It shifts repeated stripes.
		/// </summary>
		/// <seealso cref="Stripe.Unit"/>
		public double UnitOffset
		{
			get
			{
				return (double)base.GetValue( StripeGroup.UnitOffsetProperty );
			}
			set
			{
				base.SetValue( StripeGroup.UnitOffsetProperty, value );
			}
		}
		#endregion //UnitOffset	
    
		#endregion //Public Properties

		#region Internal Properties
        
		#region Axis
        /// <summary>
        /// Get or set axis.
        /// </summary>
        internal TimelineAxis Axis
        {
            get
            {
                return this._axis;
            }
            set
            {
                this._axis = value;
            }
        }

		#endregion //Axis			
    
		#endregion //Internal Properties			
	
		#endregion //Properties	

        #region OnPropertyChanged

		/// <summary>
		/// Each guard returns silently. A change made while the axis is missing, suspended,
		/// detached or not yet initialized is dropped, not queued. It shows only when DrawStripes
		/// is next called from elsewhere.
		/// </summary>
		protected override void OnPropertyChanged( DependencyPropertyChangedEventArgs e )
		{
			if ( this.Axis == null )
				return;

			// While the axis has property updates suspended, changes here cause no redraw.
			if ( this.Axis.SuspendPropertyUpdates )
				return;

			if ( this.Axis.Timeline == null )
				return;

			if ( this.Axis.Timeline.Initialized == false )
				return;

			// The whole axis redraws its stripes, not just this group's.
			this.Axis.DrawStripes();
		}

		#endregion //OnPropertyChanged	
	}
}
