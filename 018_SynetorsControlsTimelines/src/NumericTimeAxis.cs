#region Using Directives

using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Windows.Threading;
using SR = global::SR;

#endregion Using Directives

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents a RangeAxis that uses double values for the axis calculations.
	/// </summary>
	/// <seealso cref="RangeAxis"/>
	/// <seealso cref="TimelineAxis"/>
	public class NumericTimeAxis : TimelineAxis {
		#region Construction/Destruction

		/// <summary>
		/// Constructor
		/// </summary>
		public NumericTimeAxis() {
		}

		#endregion //Construction/Destruction

		#region Events

		/// <summary>
		/// Raised when the SelectedTime value has changed.
		/// </summary>
		public event EventHandler<NumericTimeChangedEventArgs> SelectedTimeChanged;

		#endregion Events

		#region Properties

		#region Public Properties

		#region SelectedTime

		/// <summary>
		/// Dependency property for <see cref="SelectedTime"/>
		/// </summary>
		public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register( "SelectedTime",
			typeof( double ),
			typeof( NumericTimeAxis ),
			new PropertyMetadata( double.MinValue, OnSelectedTimeChanged ) );

		/// <summary>
		/// Gets/Sets the currently selected time.
		/// </summary>
		public double SelectedTime {
			get {
				return (double)this.GetValue( NumericTimeAxis.SelectedTimeProperty );
			}
			set {
				this.SetValue( NumericTimeAxis.SelectedTimeProperty, value );
			}
		}

		/// <summary>
		/// Fires even when the value is still at the unset sentinel double.MinValue;
		/// OnSelectedTimeChanged skips work while there is no Timeline or updates are suspended.
		/// </summary>
		private static void OnSelectedTimeChanged( DependencyObject d, DependencyPropertyChangedEventArgs e ) {
			NumericTimeAxis axis = d as NumericTimeAxis;
			axis.OnSelectedTimeChanged( (double)e.NewValue );
		}

		private void OnSelectedTimeChanged(double newTime)
		{
			// With no Timeline or with updates suspended, the event is not raised either.
			if ( this.Timeline == null || this.SuspendPropertyUpdates )
				return;

			// the SelectedDate changed
			if ( this.Timeline.Initialized ) {
				this.ArrangeThumb();
				this.Timeline.ArrangeDetails();
			}

			NumericTimeChangedEventArgs args = new NumericTimeChangedEventArgs( newTime );
			this.OnSelectedTimeChanged( args );
		}

		/// <summary>
		/// Raises the <see cref="SelectedTimeChanged"/> Event.
		/// </summary>
		/// <param name="e">An <see cref="NumericTimeChangedEventArgs"/> that provides the event data.</param>
		protected virtual void OnSelectedTimeChanged( NumericTimeChangedEventArgs e ) {

			if ( this.SelectedTimeChanged != null ) {
				this.SelectedTimeChanged( this, e );
			}
		}

		#endregion //SelectedTime

		#region Maximum

		/// <summary>
		/// Identifies the <see cref="Maximum"/> dependency property
		/// </summary>
		public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register( "Maximum",
			typeof( double ),
			typeof( NumericTimeAxis ),
			new PropertyMetadata( 0.0, OnPropertyChanged ) );

		/// <summary>
		/// Gets/Sets the maximum value for the axis
		/// </summary>
		public double Maximum {
			get {
				return (double)this.GetValue( NumericTimeAxis.MaximumProperty );
			}
			set {
				this.SetValue( NumericTimeAxis.MaximumProperty, value );
			}
		}

		#endregion //Maximum

		#region Minimum

		/// <summary>
		/// Identifies the <see cref="Minimum"/> dependency property
		/// </summary>
		public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register( "Minimum",
			typeof( double ),
			typeof( NumericTimeAxis ),
			new PropertyMetadata( 0.0, OnPropertyChanged ) );

		/// <summary>
		/// Gets/Sets the minimum value for the axis
		/// </summary>
		public double Minimum {
			get {
				return (double)this.GetValue( NumericTimeAxis.MinimumProperty );
			}
			set {
				this.SetValue( NumericTimeAxis.MinimumProperty, value );
			}
		}

		#endregion //Minimum

		#region ActualMinimum

		/// <summary>
		/// Gets the actual minimum value for the axis. This is based on the <see cref="RangeAxis.AutoRange">AutoRange</see> property
		/// and the available data in series that are bound to the axis.
		/// </summary>
		public double ActualMinimum {
			get {
				return this.InternalMinimum;
			}
		}

		#endregion //ActualMinimum

		#region ActualMaximum

		/// <summary>
		/// Gets the actual maximum value for the axis. This is based on the <see cref="RangeAxis.AutoRange">AutoRange</see> property
		/// and the available data in series that are bound to the axis.
		/// </summary>
		public double ActualMaximum {
			get {
				return this.InternalMaximum;
			}
		}

		#endregion //ActualMaximum

		#region VisibleMinimum

		/// <summary>
		/// Gets the minimum value visible in the axis based on the zoom factor.
		/// </summary>
		public double VisibleMinimum {
			get {
				return this.WindowMinimum;
			}
		}

		#endregion //VisibleMinimum

		#region VisibleMaximum

		/// <summary>
		/// Gets the maximum value visible in the axis based on the zoom factor.
		/// </summary>
		public double VisibleMaximum {
			get {
				return this.WindowMaximum;
			}
		}

		#endregion //VisibleMaximum

		#endregion //Public Properties


		#endregion //Properties

		#region Methods

		#region Internal Methods

		#region SetMinMax
		/// <summary>
		/// Used to update the Minimum and Maximum values for the RangeAxis - Callback Method for TimelineAxis
		/// </summary>
		protected internal override void SetMinMax( ) {
			this.InternalMinimum = this.Minimum;
			this.InternalMaximum = this.Maximum;
		}

		#endregion // SetMinMax

		#region DetermineAutoInterval
		/// <summary>
		/// Calculates the automatic interval based on the width of the window in pixels.
		/// </summary>
		/// <param name="minimum">Minimum value used to calculate the interval</param>
		/// <param name="maximum">Maximum value used to calculate the interval</param>
		/// <returns>The calculated interval.</returns>
		protected override double DetermineAutoInterval( double minimum, double maximum ) {
			#region Local method definitions

			// see http://en.wikipedia.org/wiki/Order_of_magnitude

			// Determine the power of 10 that the given value is closest to.
			Func<double, double> Exponent = delegate( double x ) {
				// Exponent rounds up: 0.5 gives 0, 80 gives 2, 100 gives 2.
				return Math.Ceiling( Math.Log( x, 10 ) );
			};

			// Get the 'order of magnitude' of the given number.
			Func<double, double> OrderOfMagnitude = delegate( double x ) {
				// Scales x to its leading digits: 500 with exponent 3 gives 500/100 = 5; 100 gives
				// 10.
				return x / Math.Pow( 10, Exponent( x ) - 1 );
			};

			#endregion Local method definitions

			// The maximum amount of intervals to show across the axis. Don't want to draw more than this, to avoid performance issues.
			double maxIntervals = 6.4;

			// The width of the timeline, so we know how much room we have to work with
			double actualWidth = Math.Max( 1, this.ActualWidth );

			// The overall maximum number of iterations.
			//   Used when actualWidth is very small, bc we'll run out of space pretty quick
			//   and don't want to draw any interval bars on top of our edge bars. In this
			//   case we're going to try show only 1 interval across the element's width.
			double maxAllowableIntervals = actualWidth / 200.0;

			// The maximum amount of intervals that are allowed to be drawn.
			//   Used when scrolling bc when each bar gets really small (100px in width)
			//   we don't want to draw any more.
			double maxAllowableIterations = maxAllowableIntervals * maxIntervals;

			// The total range in values (ex. 80px - 140px)
			double dataRange = Math.Abs( minimum - maximum );

			// Starts at the power of ten at or above the range: a range of 80 gives 100.
			double dataInterval = Math.Pow( 10, Exponent( dataRange ) );
			double candidateInterval = dataInterval;

			//March the interval down to the lowest qualifying order of magnitude
			//   that we can display while maintaining readability
			while ( true ) {
				// The steps run 10 → 5 → 2 → 1 → 0.5…; /2.5 turns 5 into 2 and /2 covers 10, 2 and
				// 1. Any other leading digit ends the loop with the last accepted interval.
				switch ( (int)OrderOfMagnitude( candidateInterval ) ) {
					case 5 :
						candidateInterval = TimelineAxis.RemoveNoiseFromDoubleMath(candidateInterval / 2.5);
						break;
					case 2:
					case 1:
					case 10:
						candidateInterval = TimelineAxis.RemoveNoiseFromDoubleMath(candidateInterval / 2.0);
						break;
					default:
						// the order of magnitude can't be reduced any further
						return dataInterval;
				}

				//Once we've driven the interval to the lowest point
				//   where the data range is bigger than the iteration count, break out
				if ( dataRange / candidateInterval > maxAllowableIterations ) {
					break;
				}
				//Otherwise track the interval
				else
					dataInterval = candidateInterval;
			}
			return dataInterval;
		}
		#endregion //DetermineAutoInterval

		#region CalculateActualUnit
		/// <summary>
		/// Calculates the unit that should be used for drawing markings on the axis.
		/// </summary>
		/// <param name="min">The minimum value used to calculate the unit.</param>
		/// <param name="max">The maximum value used to calculate the unit.</param>
		protected internal override void CalculateActualUnit( double min, double max ) {

			// An explicit nonzero Unit is kept unless AutoRange is on.
			if ( this.AutoRange || this.Unit == 0 ) {
				this.ActualUnit = this.DetermineAutoInterval( min, max );
			}
		}

		#endregion //CalculateActualUnit

		#region GetEmptyAxisRange
		internal override DataRange GetEmptyAxisRange( ) {
			return new DataRange( 0, 100 );
		}
		#endregion //GetEmptyAxisRange

		#region GetIntervals
		internal override IEnumerable<double> GetIntervals( double interval ) {

			List<double> markingInterval = new List<double>( );

			// With no pixel size the axis is not laid out yet, so no intervals are returned.
			if (this.SizeInPixels == 0)
				return markingInterval;

			// Caps the loop count at 100 or one per 5 pixels, whichever is larger, so a tiny
			// interval or a zero interval, which would never advance, cannot loop forever.
			double calcMax = Math.Max(100, this.SizeInPixels / 5);
			int iterations = 0;
			// Noise is removed on each step so accumulated error does not drop the value that
			// equals InternalMaximum.
			for ( double value = this.InternalMinimum; value <= this.InternalMaximum; value = TimelineAxis.RemoveNoiseFromDoubleMath( value + interval ) ) {

				if ( iterations++ > calcMax ) {
					String errorMessage = SR.GetString( "Error_NumericTimeAxis_Intervals" );
					ArgumentException ex = new ArgumentException( errorMessage );

					// With no timeline to report to, the list is returned cut short without an
					// error.
					if (this.Timeline == null) {
						break;
					}

					this.Timeline.ErrorMessage( ex );
					break;
				}

				markingInterval.Add( value );
			}

			return markingInterval;
		}
		#endregion //GetIntervals

		#region GetNextPosition
		static private double GetNextPosition( double current, bool forward, bool alignToInterval, double interval ) {

			double newPosition = current;

			if ( !alignToInterval ) {
				double multiplier = forward ? -1 : 1;

				// When not aligned, forward subtracts the interval and backward adds it, the
				// reverse of the aligned branch's direction.
				newPosition = TimelineAxis.RemoveNoiseFromDoubleMath( current + TimelineAxis.RemoveNoiseFromDoubleMath( multiplier * interval ) );
				return newPosition;
			}

			if ( forward ) {
				// Rounds to a multiple of the interval: 23 with interval 10 gives 30 forward and
				// 20 backward; a value already on a multiple stays.
				newPosition = TimelineAxis.RemoveNoiseFromDoubleMath( TimelineAxis.RemoveNoiseFromDoubleMath(Math.Ceiling( current / interval )) * interval );
			}
			else {
				newPosition = TimelineAxis.RemoveNoiseFromDoubleMath( TimelineAxis.RemoveNoiseFromDoubleMath(Math.Floor( current / interval )) * interval );
			}

			return newPosition;
		}

		#endregion //GetNextPosition


        #endregion //Internal Methods

        #region Internal Members

        internal override DataType DataType {
            get {
                return DataType.Numeric;
            }
        }

        internal override double SelectedTimeValue {
            get {
                // double.MinValue is the unset sentinel (the property default), passed through
                // unchanged.
                if ( this.SelectedTime == double.MinValue )
                    return double.MinValue;

                return this.SelectedTime;
            }
            set {
                this.SelectedTime = value;
            }
        }

        internal override bool ValidateRange( ) {

            // Without a parent, no Timeline is available to report errors, so the range is
            // accepted.
            if ( this.Parent == null ) {
                return true;
            }

            // Minimum and Maximum must be ordered only when AutoRange is off; equal values are
            // rejected too.
            if ( !this.AutoRange && this.Minimum >= this.Maximum ) {
				String errorMessage = SR.GetString( "Error_If_AutoRange_False" );
                ArgumentException ex = new ArgumentException( errorMessage );
                this.Timeline.ErrorMessage( ex );
                return false;
            }

            return true;
        }

        internal override void DrawStripes( ) {
            this.Timeline.Scene.StripesPanel.Children.Clear( );
            // Stripe width in pixels is the distance from the position of 0 to that of the width,
            // so it holds at any offset.
            double zero = this.GetWindowBasedPosition( 0 );

            foreach ( StripeGroup stripeGroup in this.Stripes ) {

                double width;
                // A NaN or 0 width falls back to one ActualUnit.
                if ( Double.IsNaN( stripeGroup.Width ) || stripeGroup.Width == 0 ) {
                    width = this.ActualUnit;
                }
                else {
                    width = stripeGroup.Width;
                }

                double windowOffset = Math.Abs( this.GetWindowBasedPosition( width ) - zero );

                foreach ( double value in this.GetStripeIntervals( stripeGroup ) ) {

                    double stripeValue = (double)value;

                    // adjust the stripe value by the group
                    double actualStripeValue = stripeValue + (double)stripeGroup.UnitOffset;

                    // determine the x-position for the left side of the rectangle
                    double x = this.GetWindowBasedPosition( actualStripeValue );

                    // determine the right postion of the rectangle.
                    double endX = x + windowOffset;

                    // don't create stripes that are outside of the axis panel region
                    if ( endX < 0 || actualStripeValue > this.WindowMaximum )
                        continue;

                    // Stripes are made fresh on each draw, with no cache, since the panel is
                    // cleared above.
                    Stripe stripeMark = new Stripe();

                    // Save the stripe value in the Detail since the Detail element will be needing this information.
                    stripeMark.StripeValue = actualStripeValue;
                    stripeMark.ActualUnit = width;

                    stripeMark.Fill = stripeGroup.Fill;
                    stripeMark.Stroke = stripeGroup.Stroke;
                    stripeMark.StrokeThickness = stripeGroup.StrokeThickness;

                    if ( stripeGroup.Style != null ) {
                        stripeMark.Style = stripeGroup.Style;
                    }

                    this.Timeline.Scene.StripesPanel.Children.Add( stripeMark );
                }
            }
        }

        #endregion



        #region Private Members

        #region Internal Protected Members

        #region OnCreateAutomationPeer
        /// <summary>
        /// Returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to be used by the automation infrastructure.
        /// </summary>
        /// <returns> The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.</returns>
        protected override AutomationPeer OnCreateAutomationPeer( ) {
            return new Synetors.Controls.Timelines.AutomationPeers.NumericTimeAxisAutomationPeer( this );
        }
        #endregion OnCreateAutomationPeer

		#endregion Internal Protected Members

        #region Private Methods

        #region GetStripeIntervals

		/// <summary>
		/// Returns the intervals at which to place stripes.
		/// </summary>
        private IEnumerable<double> GetStripeIntervals( StripeGroup stripeGroup ) {

            double interval;
            if ( stripeGroup.Unit != 0 ) {
                interval = stripeGroup.Unit;
            }
            else {
                // With no stripe unit, stripes repeat every two axis units, so with width
                // defaulting to one unit they alternate with gaps.
                interval = 2 * this.ActualUnit;
            }
            
            // get the axis intervals for stripes based on the unit and the unit offset
            return this.GetIntervals( interval );
        }

		#endregion // GetStripeIntervals

		#endregion // Private Methods

		#endregion

		#endregion

	}

	#region NumericTimeChangedEventArgs
	/// <summary>
	/// Event arguments for when the value of the <see cref="NumericTimeAxis.SelectedTimeChanged"/> property changes.
	/// </summary>
	public class NumericTimeChangedEventArgs : EventArgs {
		double _newTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="NumericTimeChangedEventArgs"/> class.
		/// </summary>
		/// <param name="newTime">The new time.</param>
		public NumericTimeChangedEventArgs( double newTime ) {
			this.NewTime = newTime;
		}

		/// <summary>
		/// Gets/Sets the new time.
		/// </summary>
		public double NewTime {
			get {
				return _newTime;
			}
			set {
				this._newTime = value;
			}
		}
	}
	#endregion NumericTimeChangedEventArgs
}
