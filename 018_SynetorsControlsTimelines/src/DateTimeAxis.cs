using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using Synetors.Controls.Timelines.AutomationPeers;
using Synetors;

namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// A TimelineAxis that represents DateTime values.
    /// </summary>
    /// <seealso cref="Synetors.Controls.Timelines.TimelineAxis"/>
    public class DateTimeAxis : TimelineAxis
    {
        #region Events

        #region SelectedTimeChanged

        /// <summary>
        /// Occurs after the selected time has been changed and all visible associated DataPresenters have updated the positions of their displayed data items. 
        /// </summary>
        public event EventHandler<DateTimeChangedEventArgs> SelectedTimeChanged; 

        #endregion //SelectedTimeChanged

        #endregion //Events

        #region Dependency Properties

        /// <summary>
        /// Identifies the SelectedTime dependency property.
        /// </summary>
        /// <seealso cref="SelectedTime"/>
        /// <seealso cref="XamTimeline.SelectedTime"/>
        /// <seealso cref="XamTimeline.SelectedTimeProperty"/>
        public static readonly DependencyProperty SelectedTimeProperty =
            DependencyProperty.Register("SelectedTime", typeof(DateTime), typeof(DateTimeAxis), new PropertyMetadata(DateTime.MinValue, OnSelectedTimeChanged));

        /// <summary>
        /// Identifies the Maximum dependency property.
        /// </summary>
        /// <seealso cref="Maximum"/>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(DateTime), typeof(DateTimeAxis), new PropertyMetadata(DateTime.MinValue, OnPropertyChanged));

        /// <summary>
        /// Identifies the Minimum dependency property.
        /// </summary>
        /// <seealso cref="Minimum"/>
        public static readonly DependencyProperty MinimumProperty =
           DependencyProperty.Register("Minimum", typeof(DateTime), typeof(DateTimeAxis), new PropertyMetadata(DateTime.MinValue, OnPropertyChanged));

        /// <summary>
        /// Identifies the UnitType dependency property.
        /// </summary>
        /// <seealso cref="UnitType"/>
        public static readonly DependencyProperty UnitTypeProperty =
            DependencyProperty.Register("UnitType", typeof(DateTimeUnitType), typeof(DateTimeAxis), new PropertyMetadata(DateTimeUnitType.Auto, OnPropertyChanged)); 
        #endregion //Dependency Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeAxis"/> class.
        /// </summary>
        public DateTimeAxis()
        {
        } 
        #endregion //Constructor

        #region CLR Properties

        #region SelectedTime

        /// <summary>
        /// Gets/sets the currently selected time. This value is bound to the center axis position, and the
        /// selected time is always centered on the timeline.
        /// </summary>
        /// <value>The selected time.</value>
        /// <seealso cref="SelectedTimeProperty"/>
        [TypeConverter(typeof(DateTimeConverter))]
        public DateTime SelectedTime
        {
            get { return (DateTime)this.GetValue(DateTimeAxis.SelectedTimeProperty); }
            set { this.SetValue(DateTimeAxis.SelectedTimeProperty, value); }
        }

        private static void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast is unchecked; the property is registered only on DateTimeAxis, so d is
            // always one here.
            DateTimeAxis a = d as DateTimeAxis;
            a.OnSelectedTimeChanged((DateTime)e.NewValue);
        }

        private void OnSelectedTimeChanged(DateTime newTime)
        {
            // With no timeline or while updates are suspended, the change is stored but nothing is
            // arranged and SelectedTimeChanged is not raised.
            if (this.Timeline == null || this.SuspendPropertyUpdates)
                return;

            // Layout work waits for initialization, but the event is still raised before that
            // point.
            if (this.Timeline.Initialized)
            {
                // The thumb is arranged before the details so the event below fires after
                // positions reflect the new time.
                this.ArrangeThumb();
                this.Timeline.ArrangeDetails();
            }

            DateTimeChangedEventArgs args = new DateTimeChangedEventArgs(newTime);
            this.OnSelectedTimeChanged(args);
        } 

        /// <summary>
        /// Raises the <see cref="SelectedTimeChanged"/> event.
        /// </summary>
        protected virtual void OnSelectedTimeChanged(DateTimeChangedEventArgs e)
        {
            if (this.SelectedTimeChanged != null)
                this.SelectedTimeChanged(this, e);
        } 
        #endregion //SelectedTime

        #region Maximum

        /// <summary>
        /// Gets/sets the maximum value for this axis.
        /// </summary>
        /// <value>The maximum.</value>
        /// <remarks>
        /// <para class="body">
        /// This property determines the maximum value of this axis.
        /// You can also use the <see cref="ActualMaximum"/> property
        /// to get the value used for the maximum of this axis.
        /// To override this property with the ActualMaximum value, 
        /// call the <see cref="XamTimeline.OverrideDateTimeRange"/> method.
        /// </para>
        /// </remarks>
        /// <seealso cref="MaximumProperty"/>
        [TypeConverter(typeof(DateTimeConverter))]
        public DateTime Maximum
        {
            get { return (DateTime)this.GetValue(DateTimeAxis.MaximumProperty); }
            set { this.SetValue(DateTimeAxis.MaximumProperty, value); }
        }
        #endregion //Maximum

        #region Minimum

        /// <summary>
        /// Gets/sets the minimum value for this axis.
        /// </summary>
        /// <value>The minimum.</value>
        /// <remarks>
        /// <para class="body">
        /// This property determines the minimum value of this axis.
        /// You can also use the <see cref="ActualMinimum"/> property
        /// to get the value used for the minimum of this axis.
        /// To override this property with the ActualMinimum value, 
        /// call the <see cref="XamTimeline.OverrideRange"/> method.
        /// </para>
        /// </remarks>
        /// <seealso cref="MinimumProperty"/>
        [TypeConverter(typeof(DateTimeConverter))]
        public DateTime Minimum
        {
            get { return (DateTime)this.GetValue(DateTimeAxis.MinimumProperty); }
            set { this.SetValue(DateTimeAxis.MinimumProperty, value); }
        } 
        #endregion //Minimum



        #region UnitType

        /// <summary>
        /// Gets/sets the datetime unit type.
        /// </summary>
        /// <value>The type of the unit.</value>
        /// <remarks>
        /// <para class="body">
        /// The UnitType is used to control the individual valid unit 
        /// to calculate points along the axis based on specific DateTime
        /// unit types. By default the value is calculated based on the
        /// current value, but you can set specific types such as years or
        /// months to always display the axis by that unit type. Note that 
        /// when you set a specific date type you MUST also override the actual 
        /// range of the axis to ensure that the visible datetime range is 
        /// sufficient to cover the amount of points being displayed based
        /// upon the type. An exception will be thrown due to axis size should 
        /// you insufficiently override the range due to too many intervals to 
        /// display for the range displayed.
        /// </para>
        /// </remarks>
        /// <seealso cref="ActualUnitType"/>
        /// <seealso cref="Synetors.Controls.Timelines.DateTimeUnitType"/>
        /// <seealso cref="UnitTypeProperty"/>
        public DateTimeUnitType UnitType
        {
            get { return (DateTimeUnitType)this.GetValue(DateTimeAxis.UnitTypeProperty); }
            set { this.SetValue(DateTimeAxis.UnitTypeProperty, value); }
        }
        #endregion //UnitType

        #region ActualUnitType

        private DateTimeUnitType _actualUnitType;

        /// <summary>
        /// Gets the actual unit type used by the axis.
        /// </summary>
        /// <value>The type of the actual unit.</value>
        /// <seealso cref="UnitType"/>
        /// <seealso cref="Synetors.Controls.Timelines.DateTimeUnitType"/>
        public DateTimeUnitType ActualUnitType
        {
            get
            {
                return this._actualUnitType;
            }
            private set
            {
                this._actualUnitType = value;
            }
        } 
        #endregion //ActualUnitType

        #region ActualMinimum

        /// <summary>
        /// Gets the actual minimum datetime value of this axis.
        /// </summary>
        /// <value>The actual minimum.</value>
        /// <remarks>
        /// <para class="body">
        /// This property determines the minimum value of this axis.
        /// Note that this value may differ from the <see cref="Minimum"/>
        /// value if the minimum of this axis was larger than the <see cref="TimelineAxis.Minimum"/>
        /// of another axis of the same type.  An overall minimum is determined using
        /// all the axis of the same type, and this overall minimum is then applied to all axis.
        /// </para>
        /// </remarks>
        public DateTime ActualMinimum
        {
            get
            {
                return DateTimeHelper.FromDouble(this.InternalMinimum);
            }
        } 
        #endregion //ActualMinimum

        #region ActualMaximum

        /// <summary>
        /// Gets the actual Datetime value of this axis.
        /// </summary>
        /// <value>The actual Datetime.</value>
        /// <remarks>
        /// <para class="body">
        /// This property determines the maximum value of this axis.
        /// Note that this value may differ from the <see cref="Maximum"/>
        /// value if the maximum of this axis was larger than the <see cref="TimelineAxis.Maximum"/>
        /// of another axis of the same type.  An overall maximum is determined using
        /// all the axis of the same type, and this overall maximum is then applied to all axis.
        /// </para>
        /// </remarks>
        public DateTime ActualMaximum
        {
            get
            {
                return DateTimeHelper.FromDouble(this.InternalMaximum);
            }
        } 
        #endregion //ActualMaximum

        #region VisibleMinimum

        /// <summary>
        /// Gets the minimum value visible in the Timeline. This takes into account 
        /// the value of the IsRounded and UsesSnapshotRange properties.
        /// </summary>
        /// <value>The visible minimum.</value>
        /// <seealso cref="RangeAxis.IsRounded"/>
        /// <seealso cref="XamTimeline.UsesSnapshotRange"/>
        /// <seealso cref="RangeAxis.VisibleMaximum"/>
        /// <seealso cref="VisibleRange"/>
        public DateTime VisibleMinimum
        {
            get { return DateTimeHelper.FromDouble(this.WindowMinimum); }
        }
        #endregion //VisibleMinimum

        #region VisibleMaximum

        /// <summary>
        /// Gets the maximum value visible in the Timeline. This takes into account
        /// the value of the IsRounded and UsesSnapshotRange properties.
        /// </summary>
        /// <value>The visible maximum.</value>
        /// <seealso cref="RangeAxis.IsRounded"/>
        /// <seealso cref="XamTimeline.UsesSnapshotRange"/>
        /// <seealso cref="RangeAxis.VisibleMinimum"/>
        /// <seealso cref="VisibleRange"/>
        public DateTime VisibleMaximum
        {
            get { return DateTimeHelper.FromDouble(this.WindowMaximum); }
        } 
        #endregion //VisibleMaximum

        #endregion //CLR Properties

        #region Base class overrides

        /// <summary>
        /// Sets the axis label DataCalc info for this axis.
        /// </summary>
        /// <param name="axisLabel">The axis label to alter</param>
        protected internal override void SetDataTypeInfo(AxisLabel axisLabel)
        {
            base.SetDataTypeInfo(axisLabel);
            axisLabel.DateTimeUnitType = this.ActualUnitType;
        }

        /// <summary>
        /// Calculated the effective minimum and maximums for this axis during range determination.
        /// </summary>
        protected internal override void SetMinMax()
        {
            // Minimum and Maximum are copied as-is; rounding and auto ranging happen later in
            // SetRoundValues.
            this.InternalMinimum = DateTimeHelper.ToDouble(this.Minimum);
            this.InternalMaximum = DateTimeHelper.ToDouble(this.Maximum);
        }

        /// <summary>
        /// When overridden, setting Unit will determine the ideal values for the axis labels
        /// keeps the minimum and maximum values but for Category axis ignores the unit value.
        /// For value based axis, the ideal unit of measurement is determined.
        /// For datetime based axis the different kind of enumeration type is determined.
        /// </summary>
        /// <param name="minimum">The minimum value of the axis</param>
        /// <param name="maximum">The maximum value of the axis.</param>
        protected override double DetermineAutoInterval(double minimum, double maximum)
        {
            // Writes the chosen unit type straight into the backing field as a side effect, so any
            // call here also changes ActualUnitType.
            return this.CalculateDateTimeInterval(minimum, maximum, out this._actualUnitType);
        }

        /// <summary>
        /// Gets a DataRange which represents the minimum and maximum of the axis if there
        /// are no values present in the Series. For example, an implementer may return 
        /// 0 and 100 for the minimum and maximum of a linear axis, or return something 
        /// relative to DateTime.Now for a DateTimeAxis.
        /// </summary>
        /// <returns></returns>
        internal override DataRange GetEmptyAxisRange()
        {
            // Yields a two-day window centred on the current local time, one day either side.
            DateTime today = DateTime.Now;
            return new DataRange(
                DateTimeHelper.ToDouble(today.AddDays(-1)),
                DateTimeHelper.ToDouble(DateTime.Now.AddDays(1))
                );
        }

        /// <summary>
        /// Finds the rounded maximum for the given range.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <returns></returns>
        internal override double FindRoundedMaximum(DataRange range)
        {
            if (this.AutoRange)
            {
                // Calling this also overwrites _actualUnitType, which the next line depends on.
                double unit = this.DetermineAutoInterval(range.Minimum, range.Maximum);

                // Steps one interval past the data maximum so the last item is not drawn on the
                // edge.
                double next = DateTimeAxis.GetNextPosition(range.Maximum, false, unit, this._actualUnitType);

                return next;
            }

            return this.InternalMaximum;

        }

        /// <summary>
        /// Finds the rounded minimum for the given range.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <returns></returns>
        internal override double FindRoundedMinimum(DataRange range)
        {
            if (this.AutoRange)
            {
                double unit = this.DetermineAutoInterval(range.Minimum, range.Maximum);

                // The step is mirrored below the data minimum: with a 1-day unit and minimum at
                // noon, the result is the previous noon.
                double next = DateTimeAxis.GetNextPosition(range.Minimum, false, unit, this._actualUnitType);
                double minimum = range.Minimum - (next - range.Minimum);

                return minimum;
            }

            return this.InternalMinimum;
        }

        /// <summary>
        /// Chooses a tick size and unit so roughly the same number of ticks fit whatever the pixel
        /// width; the range is scaled by width before the table below is applied.
        /// </summary>
        private double CalculateDateTimeInterval(double minimum, double maximum, out DateTimeUnitType type)
        {
            DateTime minimumDt = DateTimeHelper.FromDouble(minimum);
            DateTime maximumDt = DateTimeHelper.FromDouble(maximum);

            TimeSpan currentTicks = maximumDt.Subtract(minimumDt);

            const double bigInterval = 6.4d;

            // Width is clamped to at least 1 so the threshold is never zero and the division below
            // never blows up.
            double width = Math.Max(1, this.ActualWidth);

            // The span is divided by width/312.5. For an 800-pixel axis the divisor is 2.56, so a
            // 25.6-minute range is classed as 10 minutes and gets a 1-minute interval.
            double thresholdInterval = width / (2000 / bigInterval);
            currentTicks = new TimeSpan((long)(currentTicks.Ticks / thresholdInterval));

            //The length of stripe is fixed for the time interval
            //display settings. Also each setting has own breakpoints. 
            //See the next chart:
            //Interval    <=<=   min   <=<=  <=<=     max   <=<=   Display format           Displayable          Match to
            //                          >       >                                            periods          available
            //==================================================================================================================
            //            1 ms       1 ms    10 ms    yyyy-mm-dd hh:mm:ss.xxx                600 ms                }
            //            4 ms      10 ms    50 ms    yyyy-mm-dd hh:mm:ss.xxx                  3 sec               }
            //           20 ms      50 ms   200 ms    yyyy-mm-dd hh:mm:ss.xxx                 12 sec               }
            //           50 ms     200 ms   500 ms    yyyy-mm-dd hh:mm:ss.xxx                 30 sec               }--> fair small
            //            1 s      500 ms     7 sec    yyyy-mm-dd hh:mm:ss                      7 sec               }
            //            2 s        7 sec   15 sec    yyyy-mm-dd hh:mm:ss                     30 sec               }
            //            5 s       15 sec   30 sec    yyyy-mm-dd hh:mm:ss                    150 sec               }
            //           10 s       30 sec   60 sec    yyyy-mm-dd hh:mm:ss                    300 sec               }
            //           20 s       60 sec    2 min    yyyy-mm-dd hh:mm:ss                    600 sec                }
            //           30 s        2 min    3 min    yyyy-mm-dd hh:mm:ss                    660 sec(11 min)        }
            //            1 min      3 min   10 min    yyyy-mm-dd hh:mm:ss   hh:mm              10 min                }
            //            2 min     10 min   20 min    yyyy-mm-dd hh:mm      hh:mm              20 min
            //            5 min     20 min    1 hour    yyyy-mm-dd hh:mm      hh:mm              60 min
            //           10 min      1 hour    2 hour   yyyy-mm-dd hh:mm      hh:mm             100 min                }--> fair big
            //           30 min      2 hour    3 hour   yyyy-mm-dd hh:mm      hh:mm             180 min (3 hours)      }
            //            1 hour     3 hour   12 hour   yyyy-mm-dd hh:mm      hh:mm             720 min (12 hours)     }
            //            4 hour    12 hour   24 hour   yyyy-mm-dd hh:mm      hh:mm            1440 min (24 hours)     }  --> rather long
            //            6 hour    24 hour   48 hour   yyyy-mm-dd hh:mm      hh:mm            2880 min (2 days)       }
            //           12 hour    48 hour   72 hour    yyyy-mm-dd hh                       4320 min (3 days)       }
            //            1 day     72 hour    2 week        yyyy-mm-dd                      14400 min (10 days)    }
            //            2 days     2 week    4 week        yyyy-mm-dd                      28800 min (20 days)     }  --> rather long
            //            3 days     4 week  1.5 month       yyyy-mm-dd                      43200 min (30 days)     }
            //            1 week   1.5 month  2.5 month          yyyy-mm-dd                   87840 min (61 days)    }
            //            2 weeks  2.5 month   5 month          yyyy-mm                     219600 min (152.5 days) }  --> maximum
            //            1 month   5 month   10 month            yyyy-mm                   527040 min (366 days)   }
            //            3 month  10 month   18 month            yyyy-mm                  1054080 min (732 days)   }
            //            6 month  18 month   36 month         yyyy-mm                     2108160 min (1464 days) }
            //        >1.5 years    >3 years

            if (currentTicks.TotalMinutes <= 1)
            {
                // The scaled span is at most one minute here; the millisecond and second rungs
                // follow in ascending order, so order of the tests matters.
                double totalMilliseconds = currentTicks.TotalMilliseconds;

                if (totalMilliseconds <= 10)
                {
                    type = DateTimeUnitType.Milliseconds;
                    return 1;
                }

                if (totalMilliseconds <= 50)
                {
                    type = DateTimeUnitType.Milliseconds;
                    return 4;
                }

                if (totalMilliseconds <= 200)
                {
                    type = DateTimeUnitType.Milliseconds;
                    return 20;
                }

                if (totalMilliseconds <= 500)
                {
                    type = DateTimeUnitType.Milliseconds;
                    return 50;
                }

                // Spans from 500 ms up to 1 minute fall through to seconds; a span exactly on a
                // bound takes the smaller interval because every test is <=.
                double totalSeconds = currentTicks.TotalSeconds;

                if (totalSeconds <= 7)
                {
                    type = DateTimeUnitType.Seconds;
                    return 1;
                }

                if (totalSeconds <= 15)
                {
                    type = DateTimeUnitType.Seconds;
                    return 2;
                }

                if (totalSeconds <= 30)
                {
                    type = DateTimeUnitType.Seconds;
                    return 5;
                }

                if (totalSeconds <= 60)
                {
                    type = DateTimeUnitType.Seconds;
                    return 10;
                }

            }
            else
            {
                if (currentTicks.TotalMinutes <= 2)
                {
                    type = DateTimeUnitType.Seconds;
                    return 20;
                }
                if (currentTicks.TotalMinutes <= 3)
                {
                    type = DateTimeUnitType.Seconds;
                    return 30;
                }
                if (currentTicks.TotalMinutes <= 10)
                {
                    type = DateTimeUnitType.Minutes;
                    return 1;
                }
                if (currentTicks.TotalMinutes <= 20)
                {
                    type = DateTimeUnitType.Minutes;
                    return 2;
                }
                if (currentTicks.TotalMinutes <= 60)
                {
                    type = DateTimeUnitType.Minutes;
                    return 5;
                }
                if (currentTicks.TotalMinutes <= 2 * 60)
                {
                    type = DateTimeUnitType.Minutes;
                    return 10;
                }
                if (currentTicks.TotalMinutes <= 3 * 60)
                {
                    type = DateTimeUnitType.Minutes;
                    return 30;
                }
                if (currentTicks.TotalMinutes <= 12 * 60)
                {
                    type = DateTimeUnitType.Hours;
                    return 1;
                }
                if (currentTicks.TotalMinutes <= 24 * 60)
                {
                    type = DateTimeUnitType.Hours;
                    return 4;
                }
                if (currentTicks.TotalMinutes <= 2 * 24 * 60)
                {
                    type = DateTimeUnitType.Hours;
                    return 6;
                }
                if (currentTicks.TotalMinutes <= 3 * 24 * 60)
                {
                    type = DateTimeUnitType.Hours;
                    return 12;
                }
                if (currentTicks.TotalMinutes <= 10 * 24 * 60)
                {
                    type = DateTimeUnitType.Days;
                    return 1;
                }
                if (currentTicks.TotalMinutes <= 20 * 24 * 60)
                {
                    type = DateTimeUnitType.Days;
                    return 2;
                }
                if (currentTicks.TotalMinutes <= 30 * 24 * 60)
                {
                    type = DateTimeUnitType.Days;
                    return 3;
                }
                if (currentTicks.TotalMinutes <= 61 * 24 * 60)
                {
                    type = DateTimeUnitType.Weeks;
                    return 1;
                }
                if (currentTicks.TotalMinutes <= 152.5 * 24 * 60)
                {
                    type = DateTimeUnitType.Weeks;
                    return 2;
                }
                if (currentTicks.TotalMinutes <= 366 * 24 * 60)
                {
                    type = DateTimeUnitType.Months;
                    return 1;
                }
                if (currentTicks.TotalMinutes <= 732 * 24 * 60)
                {
                    type = DateTimeUnitType.Months;
                    return 3;
                }
                if (currentTicks.TotalMinutes <= 1464 * 24 * 60)
                {
                    type = DateTimeUnitType.Months;
                    return 6;
                }
            }


            type = DateTimeUnitType.Years;

            // A year is taken as 365 days, so leap days shift the count slightly.
            double yearsCount = currentTicks.TotalMinutes / 60d / 24d / 365d;

            if (yearsCount < 5)
                return 1;

            if (yearsCount < 10)
                return 2;

            // Past ten years the step grows with the span: a scaled span of 23 years gives a step
            // of 4.
            return Math.Floor(yearsCount / 5);
        }

        /// <summary>
        /// Sets the minimum and maximum rounded values of the axis.
        /// </summary>
        /// <param name="range">A <see cref="DataRange"/> which contains the minimum and maximum values to round.</param>
        protected internal override void SetRoundValues(DataRange range)
        {
            // Both calls recompute the auto interval and overwrite _actualUnitType, so the maximum
            // call determines the type left behind.
            double min = this.FindRoundedMinimum(range);
            double max = this.FindRoundedMaximum(range);

            if (this.AutoRange)
            {
                DateTimeUnitType type;
                // The type is recomputed on the rounded range, which is wider than the data range
                // and may step up to years.
                this.CalculateDateTimeInterval(min, max, out type);
                if (type == DateTimeUnitType.Years)
                {
                    DateTime minAsDate = DateTimeHelper.FromDouble(min);

                    // Dates in August or later are moved into the next year before snapping to 1
                    // January, so the minimum rounds to the nearer year start.
                    if (minAsDate.Month > 7)
                    {
                        minAsDate = minAsDate.AddYears(1);
                    }

                    // Day is reset before month so that AddMonths starts from the first of the
                    // month and cannot clamp.
                    minAsDate = minAsDate.AddDays((minAsDate.Day * -1) + 1);
                    minAsDate = minAsDate.AddMonths((minAsDate.Month * -1) + 1);

                    min = DateTimeHelper.ToDouble(minAsDate);
                }
            }

            this.InternalMinimum = min;
            this.InternalMaximum = max;
        }

        internal override IEnumerable<double> GetIntervals(double interval)
        {
            List<double> results = new List<double>();

            // An unmeasured axis yields no ticks rather than looping against zero width.
            if (this.SizeInPixels == 0)
                return results;

            // Caps the tick count at one per five pixels, never below 100, so a tiny interval
            // against a wide range cannot loop indefinitely.
            double max = Math.Max(100, this.SizeInPixels / 5);

            int i = 0;
            for (double current = this.InternalMinimum; current <= this.InternalMaximum; current = DateTimeAxis.GetNextPosition(current, false, interval, this.ActualUnitType))
            {
                // On hitting the cap the ticks gathered so far are still returned; the error is
                // only reported when a timeline exists.
                if (i++ > max)
                {
                    string msg = SR.GetString("Error_DateTimeAxis_Intervals");
                    ArgumentException ex = new ArgumentException(msg);

                    if (this.Timeline == null)
                    {
                        break;
                    }

                    this.Timeline.ErrorMessage(ex);

                    break;
                }
                results.Add(current);
            }
            return results;
        }

        /// <summary>
        /// When alignToInterval is false the result is just current plus one interval, with no
        /// snapping to calendar boundaries.
        /// </summary>
        internal static double GetNextPosition(double current, bool alignToInterval, double interval, DateTimeUnitType intervalType)
        {
            //Gets the next position from the passed in current.  This is at the cornerstone
            //of what will make the date axis work.  The current may very well not be on an interval
            //eg, current is 1/1/2008 2:31 PM, but we may be interested in the next 15 minute interval which is 
            //actually 1/1/2008 2:45 PM.

            double returnValue = current;
            DateTime currentAsDate = DateTimeHelper.FromDouble(current);

            TimeSpan intervalToAdd = new TimeSpan(0);

            switch (intervalType)
            {
                case DateTimeUnitType.Days:
                    intervalToAdd = TimeSpan.FromDays(interval);
                    break;
                case DateTimeUnitType.Hours:
                    intervalToAdd = TimeSpan.FromHours(interval);
                    break;
                case DateTimeUnitType.Milliseconds:
                    intervalToAdd = TimeSpan.FromMilliseconds(interval);
                    break;
                case DateTimeUnitType.Seconds:
                    intervalToAdd = TimeSpan.FromSeconds(interval);
                    break;
                case DateTimeUnitType.Minutes:
                    intervalToAdd = TimeSpan.FromMinutes(interval);
                    break;
                case DateTimeUnitType.Weeks:
                    intervalToAdd = TimeSpan.FromDays(interval * 7);
                    break;
                case DateTimeUnitType.Months:
                    {
                        // A date on the last day of its month stays on month ends, so Jan 31 plus
                        // one month gives Feb 28 or 29 and then Mar 31, not Mar 28.
                        bool isMonthEnd = false;
                        if (currentAsDate.Day == DateTime.DaysInMonth(currentAsDate.Year, currentAsDate.Month))
                        {
                            isMonthEnd = true;
                        }

                        int numDaysInMonth = DateTime.DaysInMonth(currentAsDate.Year, currentAsDate.Month);

                        currentAsDate = currentAsDate.AddMonths((int)Math.Floor(interval));
                        // The fractional part of a month is converted using the length of the
                        // starting month; 0.5 from a 30-day month adds 15 days.
                        intervalToAdd = TimeSpan.FromDays(numDaysInMonth * (interval - Math.Floor(interval)));
                        //if we're at the end of the month, and we're adding whole months, make sure that
                        //we stay at the end of the month
                        if (isMonthEnd && intervalToAdd.Ticks == 0)
                        {
                            numDaysInMonth = DateTime.DaysInMonth(currentAsDate.Year, currentAsDate.Month);
                            currentAsDate = currentAsDate.AddDays(numDaysInMonth - currentAsDate.Day);
                        }
                    }
                    break;
                case DateTimeUnitType.Years:
                    {
                        currentAsDate = currentAsDate.AddYears((int)Math.Floor(interval));
                        // The fractional part of a year uses a fixed 365 days.
                        intervalToAdd = TimeSpan.FromDays(365d * (interval - Math.Floor(interval)));
                    }
                    break;
            }

            // Unit types without a case, such as Auto, leave intervalToAdd at zero and return
            // current unchanged.
            returnValue = DateTimeHelper.ToDouble(currentAsDate.Add(intervalToAdd));

            if (alignToInterval)
                returnValue = DateTimeAxis.AlignIntervalStart(returnValue, interval, intervalType);

            return returnValue;
        }

        private static double AlignIntervalStart(double start, double intervalSize, DateTimeUnitType type)
        {
            if (type == DateTimeUnitType.Auto)
                return start;

            DateTime startAsDate = DateTimeHelper.FromDouble(start);

            // Multi-month intervals up to a year snap to the last multiple counted from January of
            // that year; 3 months from mid-May gives April 1.
            if (intervalSize > 0 && intervalSize != 1 && type == DateTimeUnitType.Months && intervalSize <= 12 && intervalSize > 1)
            {
                DateTime candidate = startAsDate;

                // The loop stops before startAsDate, so a date already on a boundary snaps to the
                // previous boundary rather than itself.
                for (DateTime current = new DateTime(startAsDate.Year, 1, 1, 0, 0, 0); current < startAsDate; current = current.AddMonths((int)intervalSize))
                {
                    candidate = current;
                }

                startAsDate = candidate;

                return DateTimeHelper.ToDouble(startAsDate);
            }

            switch (type)
            {
                case DateTimeUnitType.Years:
                    {
                        // Year 2013 with a 5-year step snaps to 2010; results of zero are raised
                        // to year 1 because DateTime has no year 0.
                        int startValue = (int)((int)(startAsDate.Year / intervalSize) * intervalSize);

                        if (startValue <= 0)
                            startValue = 1;

                        startAsDate = new DateTime(startValue, 1, 1, 0, 0, 0);
                    }
                    break;
                case DateTimeUnitType.Months:
                    {
                        // Months and days are 1-based, so dividing can give 0; the guard below
                        // keeps the DateTime constructor valid.
                        int startValue = (int)((int)(startAsDate.Month / intervalSize) * intervalSize);

                        if (startValue <= 0)
                            startValue = 1;

                        startAsDate = new DateTime(startAsDate.Year, startValue, 1, 0, 0, 0);
                    }
                    break;
                case DateTimeUnitType.Days:
                    {
                        int startValue = (int)((int)(startAsDate.Day / intervalSize) * intervalSize);

                        if (startValue <= 0)
                            startValue = 1;

                        startAsDate = new DateTime(startAsDate.Year, startAsDate.Month, startValue, 0, 0, 0);
                    }
                    break;
                case DateTimeUnitType.Hours:
                    {
                        // Hours, minutes, seconds and milliseconds are 0-based, so zero is valid
                        // here and needs no guard.
                        int startValue = (int)((int)(startAsDate.Hour / intervalSize) * intervalSize);

                        startAsDate = new DateTime(startAsDate.Year, startAsDate.Month, startAsDate.Day, startValue, 0, 0);
                    }
                    break;
                case DateTimeUnitType.Minutes:
                    {
                        int startValue = (int)((int)(startAsDate.Minute / intervalSize) * intervalSize);

                        startAsDate = new DateTime(startAsDate.Year, startAsDate.Month, startAsDate.Day, startAsDate.Hour, startValue, 0);
                    }
                    break;
                case DateTimeUnitType.Seconds:
                    {
                        int startValue = (int)((int)(startAsDate.Second / intervalSize) * intervalSize);

                        startAsDate = new DateTime(startAsDate.Year, startAsDate.Month, startAsDate.Day, startAsDate.Hour, startAsDate.Minute, startValue, 0);
                    }
                    break;
                case DateTimeUnitType.Milliseconds:
                    {
                        int startValue = (int)((int)(startAsDate.Millisecond / intervalSize) * intervalSize);

                        startAsDate = new DateTime(startAsDate.Year, startAsDate.Month, startAsDate.Day, startAsDate.Hour, startAsDate.Minute, startAsDate.Second, startValue);
                    }
                    break;
                case DateTimeUnitType.Weeks:
                    // Snaps back to Sunday at midnight, since DayOfWeek counts Sunday as 0.
                    startAsDate = startAsDate.AddDays(-(int)startAsDate.DayOfWeek);
                    startAsDate = new DateTime(startAsDate.Year, startAsDate.Month, startAsDate.Day, 0, 0, 0);
                    break;

            }

            return DateTimeHelper.ToDouble(startAsDate);
        }

        /// <summary>
        /// Makes sure that the range of data represented by this axis has some length.
        /// </summary>
        /// <param name="range"></param>
        protected internal override DataRange CalculateRounding(DataRange range)
        {
            double minimum = range.Minimum;
            double maximum = range.Maximum;

            double size = Math.Abs(maximum - minimum);
            // A zero-length range is widened by one hour each side, or only upward when that would
            // take the minimum to zero or below.
            if (size == 0)
            {
                size = TimeSpan.FromHours(1).Ticks;
                if (minimum - size > 0)
                {
                    minimum -= size;
                    maximum += size;
                }
                else
                {
                    maximum += size;
                }
            }

            return new DataRange(minimum, maximum);

        }

        /// <summary>
        /// Calculates the actual unit and the actual unit type of this axis for the given range.
        /// </summary>
        protected internal override void CalculateActualUnit(double min, double max)
        {
            // Any of these conditions makes the unit automatic; otherwise the interval is still
            // computed only to refresh the unit type before it is overridden.
            if (this.AutoRange || this.Unit == 0 || this.UnitType == DateTimeUnitType.Auto)
            {
                this.ActualUnit = this.DetermineAutoInterval(min, max);
            }
            else
            {
                this.DetermineAutoInterval(this.InternalMinimum, this.InternalMaximum);
                this.ActualUnit = this.Unit;
                if (this.UnitType != DateTimeUnitType.Auto)
                {
                    this.ActualUnitType = this.UnitType;
                }
            }
        } 
        #endregion //Base Class Overrides

        #region Private/Internal Properties

        internal override DataType DataType
        {
            get { return DataType.DateTime; }
        }

        internal override double SelectedTimeValue
        {
            get
            {
                // MinValue is the unset default and maps to double.MinValue so callers can tell no
                // time has been selected.
                if (this.SelectedTime == DateTime.MinValue)
                    return double.MinValue;

                return DateTimeHelper.ToDouble(this.SelectedTime);
            }
            set
            {
                this.SelectedTime = DateTimeHelper.FromDouble(value);
            }
        }
        #endregion //Private/Internal Properties

        #region Methods

        internal override bool ValidateRange()
        {
            // An axis not yet in a tree is treated as valid because there is no timeline to report
            // errors to.
            if (this.Parent == null)
            {
                return true;
            }

            // With manual ranging, an empty or inverted range is rejected and reported instead of
            // being drawn.
            if (!this.AutoRange && this.Minimum >= this.Maximum)
            {
                string message = SR.GetString("Error_If_AutoRange_False");
                ArgumentException ex = new ArgumentException(message);

                this.Timeline.ErrorMessage(ex);
                return false;
            }

            return true;
        }

        internal override void DrawStripes()
        {
            this.Timeline.Scene.StripesPanel.Children.Clear();

            double maxPos = this.GetWindowBasedPosition(this.WindowMaximum);

            foreach (StripeGroup view in this.Stripes)
            {
                double interval;

                // A stripe group with no width falls back to the axis unit.
                if (double.IsNaN(view.Width) || view.Width == 0)
                {
                    interval = this.ActualUnit;
                }
                else
                {
                    interval = view.Width;
                }

                IEnumerable<double> largeIntervals = this.GetStripeIntervals(view);

                foreach (double item in largeIntervals)
                {
                    double largeStart = (double)item;
                    double posLargeStart = this.GetWindowBasedPosition(largeStart);
                    // The stripe end is one interval on from its start in the axis unit type, so
                    // month stripes follow real month lengths.
                    double posLargeInterval = DateTimeAxis.GetNextPosition(largeStart, false, interval, this.ActualUnitType);
                    double pointLargeInterval = this.GetWindowBasedPosition(posLargeInterval);

                    double largeIntervalLength = pointLargeInterval - posLargeStart;

                    double visibleLargeInterval = posLargeInterval - largeStart;
                    // UnitOffset shifts the stripe start by that fraction of one interval.
                    double partialInterval = largeIntervalLength * view.UnitOffset;
                    posLargeStart += partialInterval;

                    largeIntervalLength *= interval;

                    pointLargeInterval = posLargeStart + largeIntervalLength;

                    // Stripes wholly left of the window or starting past its right edge are
                    // skipped.
                    if (pointLargeInterval < 0 || posLargeStart > maxPos)
                        continue;

                    Stripe stripe = new Stripe();
                    stripe.StripeValue = (largeStart + (visibleLargeInterval * view.UnitOffset));
                    stripe.ActualUnit = visibleLargeInterval;
                    stripe.SetBinding(Synetors.StripeBase.FillProperty, new Binding("Fill") { Source = view });
                    stripe.SetBinding(Synetors.StripeBase.StrokeProperty, new Binding("Stroke") { Source = view });
                    stripe.SetBinding(Synetors.StripeBase.StrokeThicknessProperty, new Binding("StrokeThickness") { Source = view });

                    if (view.Style != null)
                    {
                        stripe.Style = view.Style;
                    }

                    this.Timeline.Scene.StripesPanel.Children.Add(stripe);
                }
            }
        }

        /// <summary>
        /// Creates the automation peer for this instance.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new DateTimeAxisAutomationPeer(this);
        }

        private IEnumerable<double> GetStripeIntervals(StripeGroup stripeGroup)
        {
            // Without its own unit, a stripe group steps at twice the axis unit, giving
            // alternating bands.
            double largeIntervalInterval = stripeGroup.Unit != 0 ? stripeGroup.Unit : 2 * this.ActualUnit;

            return this.GetIntervals(largeIntervalInterval);
        }
        #endregion //Methods
    }

    /// <summary>
    /// An arguments class representing the DateTimeAxis's SelectedTimeChanged event
    /// </summary>
    public class DateTimeChangedEventArgs : EventArgs
    {
        #region Private Members

        private DateTime _newTime;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Synetors.Controls.Timelines.DateTimeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="newTime">The new time.</param>
        public DateTimeChangedEventArgs(DateTime newTime)
        {
            this.NewTime = newTime;
        }

        #endregion //Constructor

        #region Public Properties

        #region NewTime

        /// <summary>
        /// Gets the new time used to change the SelectedTime on the <see cref="Synetors.Controls.Timelines.DateTimeAxis"/>.
        /// </summary>
        /// <value>A DateTime value which represents the new value of the SelectedTime on the <see cref="Synetors.Controls.Timelines.DateTimeAxis"/>.</value>
        /// <seealso cref="Synetors.Controls.Timelines.DateTimeAxis.SelectedTime"/>
        public DateTime NewTime
        {
            get { return this._newTime; }
            set { this._newTime = value; }
        }
        #endregion //NewTime

        #endregion //Public Properties
    }
}
