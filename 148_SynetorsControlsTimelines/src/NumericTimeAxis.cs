using System;
using System.Windows;
using System.Windows.Automation.Peers;
using Synetors.Controls.Timelines.AutomationPeers;
using System.Collections.Generic;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// A <see cref="TimelineAxis"/> that uses a numeric unit and time scale.
	/// </summary>
	public class NumericTimeAxis : TimelineAxis
	{
		#region Dependency Properties

		/// <summary>
		/// Identifies the SelectedTime dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register("SelectedTime",
			typeof(double), typeof(NumericTimeAxis),
			new PropertyMetadata(double.MinValue, new PropertyChangedCallback(OnSelectedTimeChanged)));

		/// <summary>
		/// Identifies the Maximum dependency property.
		/// </summary>
		public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum",
			typeof(double), typeof(NumericTimeAxis),
			new PropertyMetadata(0.0, RangeAxis.OnPropertyChanged));

		/// <summary>
		/// Identifies the Minimum dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum",
			typeof(double), typeof(NumericTimeAxis),
			new PropertyMetadata(0.0, RangeAxis.OnPropertyChanged));

		#endregion //Dependency Properties

		#region CLR Properties

		#region SelectedTime

		/// <summary>
		/// Returns or sets the time represented by the <see cref="XamTimelineThumb"/>.
		/// </summary>
		public double SelectedTime
		{
			get
			{
				return (double)this.GetValue(SelectedTimeProperty);
			}
			set
			{
				this.SetValue(SelectedTimeProperty, value);
			}
		}

		/// <summary>
		/// The default value double.MinValue stands for no selection; see SelectedTimeValue.
		/// </summary>
		private static void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as NumericTimeAxis).OnSelectedTimeChanged((double)e.NewValue);
		}

		private void OnSelectedTimeChanged(double newTime)
		{
			// No layout happens and no event is raised while updates are suspended or before the
			// axis is attached.
			if (Timeline == null || SuspendPropertyUpdates)
				return;

			if (Timeline.Initialized)
			{
				ArrangeThumb();
				Timeline.ArrangeDetails();
			}

			NumericTimeChangedEventArgs args = new NumericTimeChangedEventArgs(newTime);
			this.OnSelectedTimeChanged(args);
		}

		/// <summary>
		/// Occurs when the time represented by the <see cref="XamTimelineThumb"/> for the <see cref="XamTimeline"/> has changed.
		/// </summary>
		public event EventHandler<NumericTimeChangedEventArgs> SelectedTimeChanged;

		/// <summary>
		/// Raises the <see cref="SelectedTimeChanged"/> event.
		/// </summary>
		protected virtual void OnSelectedTimeChanged(NumericTimeChangedEventArgs e)
		{
			if (SelectedTimeChanged != null)
			{
				SelectedTimeChanged(this, e);
			}
		}

		#endregion //SelectedTime

		#region Maximum

		/// <summary>
		/// This property is used in automatically setting the max and min of the axis after the setting AutoRange to false.
		/// </summary>
		public double Maximum
		{
			get
			{
				return (double)this.GetValue(MaximumProperty);
			}
			set
			{
				this.SetValue(MaximumProperty, value);
			}
		}

		#endregion // Maximum

		#region Minimum

		/// <summary>
		/// This property is used in automatically setting the max and min of the axis after the setting AutoRange to false.
		/// </summary>
		public double Minimum
		{
			get
			{
				return (double)this.GetValue(MinimumProperty);
			}
			set
			{
				this.SetValue(MinimumProperty, value);
			}
		}

		#endregion // Minimum

		#region ActualMinimum
		/// <summary>
		/// Returns the actual minimum of the axis.
		/// </summary>
		public double ActualMinimum
		{
			get { return this.InternalMinimum; }
		}
		#endregion //ActualMinimum

		#region ActualMaximum
		/// <summary>
		/// Returns the actual maximum of the axis.
		/// </summary>
		public double ActualMaximum
		{
			get { return this.InternalMaximum; }
		}
		#endregion //ActualMaximum

		#region VisibleMinimum
		/// <summary>
		/// Returns the minimum value currently visible in the viewport.
		/// </summary>
		public double VisibleMinimum
		{
			get { return this.WindowMinimum; }
		}
		#endregion //VisibleMinimum

		#region VisibleMaximum
		/// <summary>
		/// Returns the maximum value currently visible in the viewport.
		/// </summary>
		public double VisibleMaximum
		{
			get { return this.WindowMaximum; }
		}
		#endregion //VisibleMaximum
		#endregion //CLR Properties

		#region Base class overrides

		/// <summary>
		/// Sets the minimum and maximum values on the axis.
		/// </summary>
		protected internal override void SetMinMax()
		{


			// The numeric axis takes its range straight from Minimum and Maximum.
			this.InternalMinimum = this.Minimum;
			this.InternalMaximum = this.Maximum;
		}

		/// <summary>
		/// Detemine the interval that should be used for the axis.
		/// </summary>
		/// <param name="minimum">The minimum time in the axis.</param>
		/// <param name="maximum">The maximum time in the axis.</param>
		/// <returns>The unit that should be used.</returns>
		protected override double DetermineAutoInterval(double minimum, double maximum)
		{
			// Exponent is ceil(log10 x), so Mantissa falls in (1, 10]. Example: Mantissa(50) is 5
			// and Mantissa(100) is 10.
			Func<double, double> Exponent = (x) => Math.Ceiling(Math.Log(x, 10));
			Func<double, double> Mantissa = (x) => x / Math.Pow(10, Exponent(x) - 1);

			double magicNumber = 6.4D;

			// This is the label budget, at 6.4 labels per 200 pixels.
			double numberOfLabels =
				Math.Max(1, this.ActualWidth) / 200 * magicNumber;
			double range = Math.Abs(minimum - maximum);
			double unitToReturn = Math.Pow(10, Exponent(range)); ;

			double currentUnit = unitToReturn;

			// Starts at the power of ten at or above the range and keeps halving, or dividing by
			// 2.5 after a 5, stepping through 100, 50, 20, 10, 5. It stops before the label count
			// would exceed the budget. Example: range 100 on 400 pixels gives a budget of 12.8.
			// The steps go 50 (2 labels), 20 (5), 10 (10), then 5 (20), which is over budget, so
			// 10 is returned.
			for (;;)
			{
				int mantissa = (int)Mantissa(currentUnit);

				// Matisa can only be 10, 5, 2, 1 because of how we're calculating the exponent
				if (mantissa == 5)
					currentUnit = RemoveNoiseFromDoubleMath(currentUnit / 2.5);						// intervaly by 2, this is normal interval in graphs with 4000x4000 resolution or greater
				else if (mantissa == 2 || mantissa == 1 || mantissa == 10)
					currentUnit = RemoveNoiseFromDoubleMath(currentUnit / 2);						// intervaly by 2, this is normal interval in graphs with 4000x4000 resolution or greater
				else
					break;

				// We've hit a size that is too small
				if (range / currentUnit > numberOfLabels)
					break;

				// Save the unit for being returned.
				unitToReturn = currentUnit;
			}
			return unitToReturn;
		}

		/// <summary>
		/// Calculates the actual unit for the axis.
		/// </summary>
		/// <param name="min">The minimum value for the axis.</param>
		/// <param name="max">The maximum value for the axis.</param>
		protected internal override void CalculateActualUnit(double min, double max)
		{
			// determine the interval to use
			if (AutoRange || this.Unit == 0)
				ActualUnit = DetermineAutoInterval(min, max);
			else
				ActualUnit = this.Unit;
		}

		/// <summary>
		/// Returns the range of a axis that does not have any events or datasource bindings.
		/// </summary>
		/// <returns></returns>
		internal override DataRange GetEmptyAxisRange()
		{
			// An axis with no data shows 0 to 100.
			return new DataRange(0, 100);
		}

		/// <summary>
		/// Returns a list of intervals for the axis.
		/// </summary>
		/// <param name="interval">Optional interval to use, if not specified the calculated <see cref="TimelineAxis.ActualUnit"/> will be used.</param>
		/// <returns></returns>
		internal override System.Collections.Generic.IEnumerable<double> GetIntervals(double interval)
		{
			List<double> list = new List<double>();

			// If somehow we end up calling this without the initialization having already occurred...
			if (this.SizeInPixels == 0)
				return list;

			// The iteration cap is at least 100, or one fifth of the pixel size when that is
			// larger. Example: 1000 pixels allows 200 steps.
			double postStep = Math.Max(100, this.SizeInPixels / 5);

			int count = 0;
			// The noise removal keeps repeated additions exact, so the last value still equals
			// InternalMaximum. A zero or negative interval would loop until the cap.
			for (double leftIndex = InternalMinimum; leftIndex <= InternalMaximum; leftIndex = RemoveNoiseFromDoubleMath(leftIndex + interval))
			{
				// This shouldn't be hit because we are explicitly setting the
				// min and max and calculating the interval, however we have
				// encountered a couple of scenarios where this would cause an
				// infinite loop so caught it to prevent that.
				if (count++ > postStep)
				{
				
					System.ArgumentException exception = new System.ArgumentException(
						SR.GetString("Error_NumericTimeAxis_Intervals"));

                    // Without a timeline, the error cannot be reported and the list built so far
                    // is returned.
                    if (Timeline == null)
                        break;

                    Timeline.ErrorMessage(exception);
					break;
				}

				list.Add(leftIndex);
			}

			return list;
		}

		/// <summary>
		/// When not aligned, steps one interval opposite to the direction. When aligned, snaps to a
		/// multiple of the interval, using ceiling when forward and floor when backward. Example:
		/// 23 with interval 10 gives 30 forward and 20 backward.
		/// </summary>
		private static double GetNextPosition(double current, bool forward, bool alignToInterval, double interval)
		{
			double nextDate = current;

			// The interval does not have to start at the beginning of the timeline
			if (alignToInterval == false)
			{
				double adjustment = forward ? -1 : 1;

				nextDate = RemoveNoiseFromDoubleMath(current + RemoveNoiseFromDoubleMath(adjustment * interval));
			}
			else
			{
				// We are either going forward or backwards in time.
				if (forward)
				{
					nextDate = RemoveNoiseFromDoubleMath(RemoveNoiseFromDoubleMath(Math.Ceiling(current / interval)) * interval);
				}
				else
				{
					nextDate = RemoveNoiseFromDoubleMath(RemoveNoiseFromDoubleMath(Math.Floor(current / interval)) * interval);
				}
			}

			return nextDate;
		}
		#endregion Base class overrides

		#region Internal Properties

		internal override DataType DataType
		{
			get { return DataType.Numeric; }
		}

		internal override double SelectedTimeValue
		{
			get
			{

				// Unfortunately we are using min double as the null value.
				if (this.SelectedTime == double.MinValue)
                    return double.MinValue;

				return this.SelectedTime;
			}
			set
			{
				this.SelectedTime = value;
			}
		}

		#endregion Internal Properties

		#region Internal Methods

		/// <summary>
		/// Determines if the range is valid.
		/// </summary>
		/// <returns>True if the range is valid; otherwise false.</returns>
		internal override bool ValidateRange()
		{
			// No point in validating, we are not initialized.
			if (Parent == null)
				return true;

			// A fixed range needs Minimum strictly below Maximum; an equal pair is rejected.
			if (AutoRange == false &&
				this.Minimum >= this.Maximum)
			{
				System.ArgumentException exception = new System.ArgumentException(
					SR.GetString("Error_If_AutoRange_False"));

				Timeline.ErrorMessage(exception);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Draws the stripes on the axis.
		/// </summary>
		internal override void DrawStripes()
		{
			// Clear any existing stripes
			this.Timeline.Scene.StripesPanel.Children.Clear();

			// A stripe's pixel width is the distance from 0 to stripeUnit. Example: a stripe unit
			// of 10 drawn at 5 pixels per unit is 50 pixels wide.
			double zeroUnitPosition = GetWindowBasedPosition(0);

			foreach (StripeGroup stripeGroup in Stripes)
			{
				double stripeUnit;

				// A width of NaN or 0 means one stripe per axis unit.
				if (double.IsNaN(stripeGroup.Width) == true ||
					stripeGroup.Width == 0)
				{
					stripeUnit = ActualUnit;
				}
				else
				{
					stripeUnit = stripeGroup.Width;
				}

				// The stripe positions are based upon the unit offset and not the
				// actual start of the stripe when drawing the stripe.
				//
				double unitWidth = Math.Abs(GetWindowBasedPosition(stripeUnit) - zeroUnitPosition);

				foreach (double stripeLocation in GetStripeIntervals(stripeGroup))
				{
					double location = stripeLocation + stripeGroup.UnitOffset;

					// A stripe is skipped once it ends left of the view or starts past the window
					// maximum. Stripes are recreated on every call, not cached.
					if (GetWindowBasedPosition(location) + unitWidth < 0 ||
						location > this.WindowMaximum)
					{
						continue;
					}

					Stripe newStripe = new Stripe();
					newStripe.StripeValue = location;
					newStripe.ActualUnit = stripeUnit;
					newStripe.Fill = stripeGroup.Fill;
					newStripe.Stroke = stripeGroup.Stroke;
					newStripe.StrokeThickness = stripeGroup.StrokeThickness;

					if (stripeGroup.Style != null)
						newStripe.Style = stripeGroup.Style;

					this.Timeline.Scene.StripesPanel.Children.Add(newStripe);
				}
			}
		}

		#region OnCreateAutomationPeer
		/// <summary>
		/// Returns a instance of <see cref="System.Windows.Automation.Peers.AutomationPeer"/> associated with this element.
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new NumericTimeAxisAutomationPeer(this);
		}
		#endregion //OnCreateAutomationPeer

		#endregion Internal Methods

		#region Private Methods
		private IEnumerable<double> GetStripeIntervals(StripeGroup stripeGroup)
		{
			// set the unit for the striping.
			double unit;
			// By default stripes repeat every two units, so that one stripe and one gap each cover
			// one unit.
			if (stripeGroup.Unit != 0)
				unit = stripeGroup.Unit;
			else
				unit = 2 * this.ActualUnit;

			return GetIntervals(unit);
		}
		#endregion //Private Methods
	}
}
