using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using Synetors.Controls.Schedules.Primitives;
using System.Windows;
using Synetors.Controls.Editors.Primitives;

namespace Synetors.Controls.Schedules.Primitives
{
	/// <summary>
	/// Defines an editor for a <see cref="ManualProjectDuration"/> value.
	/// </summary>
	public class ManualProjectDurationEditor : SpinEditor<ManualProjectDuration>
	{
		#region Members

		private RoutedPropertyChangedEventHandler<ManualProjectDuration> _valueChangedHandler;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ManualProjectDurationEditor"/>
		/// </summary>
		public ManualProjectDurationEditor()
		{

		}

		#endregion Constructor

		#region Base class overrides

		#region CompareValues

		/// <summary>
		/// Compares two values.
		/// </summary>
		/// <param name="value1">The first value to compare.</param>
		/// <param name="value2">The second value to compare.</param>
		/// <returns>-1 if value1 is less than value2, 0 if the values are the same, and +1 if value1 is greater than value2.</returns>
		protected override int CompareValues(ManualProjectDuration value1, ManualProjectDuration value2)
		{
			// A Type mismatch orders by the ManualValueType enum alone, so text, empty and numeric
			// values never compare by duration.
			if (value1.Type != value2.Type)
				return value1.Type.CompareTo(value2.Type);

			// Non-numeric values of the same Type compare equal; their text or content is not
			// compared.
			if (value1.Type != ManualValueType.Value)
				return 0;

			ProjectDuration? projectDuration1 = value1.Value;
			ProjectDuration? projectDuration2 = value2.Value;
			// Both values are known to hold a ProjectDuration here, so .Value cannot throw.
			// Durations compare by TimeSpan only, so 1 week and 5 days at 480 minutes per day
			// (both 2400 minutes) tie here.
			int result = Comparer<TimeSpan>.Default.Compare(projectDuration1.Value.Duration, projectDuration2.Value.Duration);

			// The estimated flag only breaks ties; false sorts before true, so an estimated value
			// ranks above an equal firm one.
			if (result == 0)
				result = Comparer<bool>.Default.Compare(value1.IsEstimated, value2.IsEstimated);

			return result;
		}

		#endregion // CompareValues

		#region ConvertFromText

		/// <summary>
		/// Converts a text string to a value.
		/// </summary>
		/// <param name="text">The text to convert.</param>
		/// <returns>The value.</returns>
		protected override ManualProjectDuration ConvertFromText(string text)
		{
			// Parsing uses the current culture and the editor's calendar settings, so the same
			// text can yield different durations when MinutesPerDay, MinutesPerWeek or
			// DaysPerMonth change.
			ManualProjectDuration manualValue = ManualProjectDurationConverter.FromString(text, CultureInfo.CurrentCulture, this.MinutesPerDay, this.MinutesPerWeek, this.DaysPerMonth, this.DefaultFormat, false);

			// When enabled, an out-of-range number is kept as the typed text instead of being
			// rejected or clamped, so the user's input survives.
			if (this.TreatStringOutsideMinMaxAsText && manualValue.Type == ManualValueType.Value)
			{
				// Minimum and Maximum are compared with their own estimated flags, so the
				// IsEstimated tiebreak can move a duration equal to a bound just past it.
				if (this.CompareValues(manualValue, this.Minimum) < 0 || this.CompareValues(manualValue, this.Maximum) > 0)
					manualValue = new ManualProjectDuration(text);
			}

			return manualValue;
		}

		#endregion // ConvertFromText

		#region ConvertToText

		/// <summary>
		/// Converts a value to text.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>The value as a string.</returns>
		protected override string ConvertToText(ManualProjectDuration value)
		{
			// StringFormat is the numeric format of the unit count, such as "0.##", not a TimeSpan
			// format.
			return ManualProjectDurationConverter.ToString(value, this.StringFormat, CultureInfo.CurrentCulture, this.MinutesPerDay, this.MinutesPerWeek, this.DaysPerMonth, this.DefaultFormat);
		}

		#endregion // ConvertToText

		#region GetDefaultNullSpinValue

		/// <summary>
		/// Spinning from an empty value starts at NullSpinValueUnitCount units of DefaultFormat, by
		/// default 1 day, which is 480 minutes.
		/// </summary>
		internal override ManualProjectDuration GetDefaultNullSpinValue()
		{
			return new ProjectDuration?(ProjectDuration.FromFormatUnits(this.NullSpinValueUnitCount, this.DefaultFormat, false, this.MinutesPerDay, this.MinutesPerWeek, this.DaysPerMonth));
		}

		#endregion // GetDefaultNullSpinValue

		#region GetMaximum

		/// <summary>
		/// The bound takes on the estimated flag of the value being spun, so the IsEstimated
		/// tiebreak in CompareValues cannot push an equal duration past the limit.
		/// </summary>
		internal override ManualProjectDuration GetMaximum(ManualProjectDuration value)
		{
			ManualProjectDuration max = this.Maximum;

			if (max.IsEstimated != value.IsEstimated)
				return max.ToggleEstimated();

			return max;
		}

		#endregion // GetMaximum

		#region GetMinimum

		/// <summary>
		/// Mirrors GetMaximum: the bound takes on the value's estimated flag before it is compared.
		/// </summary>
		internal override ManualProjectDuration GetMinimum(ManualProjectDuration value)
		{
			ManualProjectDuration min = this.Minimum;

			if (min.IsEstimated != value.IsEstimated)
				return min.ToggleEstimated();

			return min;
		}

		#endregion // GetMinimum

		#region IsNullValue

		/// <summary>
		/// Text and None values both count as null to the spin logic; only a numeric duration
		/// counts as a value.
		/// </summary>
		internal override bool IsNullValue(ManualProjectDuration value)
		{
			return value.Type != ManualValueType.Value;
		}

		#endregion // IsNullValue

		#region OnValueChanged

		/// <summary>
		/// Called when the <see cref="SpinEditorBase{ManualProjectDuration}.Value"/> property changes.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void OnValueChanged(ManualProjectDuration oldValue, ManualProjectDuration newValue)
		{
			this._valueChangedHandler?.Invoke(this, new RoutedPropertyChangedEventArgs<ManualProjectDuration>(oldValue, newValue));
		}

		#endregion // OnValueChanged

		#region SpinValue

		/// <summary>
		/// Spins the value up or down.
		/// </summary>
		/// <param name="value">The value to spin.</param>
		/// <param name="up">If true, the value will be spun up, down otherwise.</param>
		/// <returns>The spun value.</returns>
		protected override ManualProjectDuration SpinValue(ManualProjectDuration value, bool up)
		{
			ManualValueType manualType = value.Type;

			// Text cannot be stepped, so spinning replaces it with the null spin value instead.
			if (manualType == ManualValueType.Text)
			{
				value = this.NullSpinValueResolved;

				// If no null spin value resolves, spinning up jumps to the minimum and spinning
				// down to the maximum.
				if (value.Type == ManualValueType.None)
				{
					if (up)
						value = this.GetMinimum(value);
					else
						value = this.GetMaximum(value);
				}

				return value;
			}
			else if (manualType == ManualValueType.None)
				return this.NullSpinValueResolved;

			ProjectDuration projectDuration = value.Value.Value;
			// An Auto duration is stepped in DefaultFormat units, so changing DefaultFormat
			// changes what one step means.
			ProjectDurationFormat format = projectDuration.Format == ProjectDurationFormat.Auto ? this.DefaultFormat : projectDuration.Format;

			double unitCount = ProjectDuration.ToFormatUnits(projectDuration.Duration, format, this.MinutesPerDay, this.MinutesPerWeek, this.DaysPerMonth);
			double smallChange = this.SmallChange;

			TimeSpan duration;

			// Floating-point remainder; with a negative count the result is also negative, taking
			// the sign of the dividend.
			double formatSmallChange = unitCount % smallChange;

			// Already on a step boundary: move by exactly one step. For example, 3 days with
			// SmallChange 1 becomes 4 or 2.
			if (CoreUtilities.AreClose(formatSmallChange, 0))
			{
				ProjectDuration formatSmallChangeDuration = ProjectDuration.FromFormatUnits(smallChange, format, false, this.MinutesPerDay, this.MinutesPerWeek, this.DaysPerMonth);

				duration = up
					? projectDuration.Duration.Add(formatSmallChangeDuration.Duration)
					: projectDuration.Duration.Subtract(formatSmallChangeDuration.Duration);
			}
			else
			{
				// Off a step boundary: first snap to a multiple of SmallChange. For example, 2.5
				// days snaps to 2 going down and to 3 going up.
				double remainingCount = unitCount - formatSmallChange;

				// Truncation moves toward zero, which already counts as one step down for a
				// positive count and one step up for a negative count; the other direction needs
				// an extra step.
				if (up == (unitCount >= 0.0))
					remainingCount += up ? smallChange : -smallChange;

				duration = ProjectDuration.FromFormatUnits(remainingCount, format, false, this.MinutesPerDay, this.MinutesPerWeek, this.DaysPerMonth).Duration;
			}

			// The original Format is kept, so an Auto value stays Auto. By default spinning clears
			// the estimated flag.
			ProjectDuration newValue = new ProjectDuration(duration, projectDuration.Format, !this.ClearEstimatedDuringSpin && projectDuration.IsEstimated);
			return new ManualProjectDuration(newValue);
		}

		#endregion // SpinValue

		#endregion // Base class overrides

		#region Properties

		#region Public properties

		#region ClearEstimatedDuringSpin

		/// <summary>
		/// Identifies the <see cref="ClearEstimatedDuringSpin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ClearEstimatedDuringSpinProperty = DependencyPropertyUtilities.Register("ClearEstimatedDuringSpin",
			typeof(bool), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox)
		);

		/// <summary>
		/// Gets or sets whether the estimated flag should be cleared during a spin.
		/// </summary>
		/// <seealso cref="ClearEstimatedDuringSpinProperty"/>
		public bool ClearEstimatedDuringSpin
		{
			get
			{
				return (bool)this.GetValue(ClearEstimatedDuringSpinProperty);
			}
			set
			{
				this.SetValue(ClearEstimatedDuringSpinProperty, value);
			}
		}

		#endregion // ClearEstimatedDuringSpin

		#region DaysPerMonth

		/// <summary>
		/// Identifies the <see cref="DaysPerMonth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DaysPerMonthProperty = DependencyPropertyUtilities.Register("DaysPerMonth",
			typeof(int), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(20)
		);

		/// <summary>
		/// Gets or sets the configured number of days per month.
		/// </summary>
		/// <seealso cref="DaysPerMonthProperty"/>
		public int DaysPerMonth
		{
			get
			{
				return (int)this.GetValue(DaysPerMonthProperty);
			}
			set
			{
				this.SetValue(DaysPerMonthProperty, value);
			}
		}

		#endregion // DaysPerMonth

		#region DefaultFormat

		/// <summary>
		/// Identifies the <see cref="DefaultFormat"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DefaultFormatProperty = DependencyPropertyUtilities.Register("DefaultFormat",
			typeof(ProjectDurationFormat), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(ProjectDurationFormat.Days, new PropertyChangedCallback(ManualProjectDurationEditor.OnDefaultFormatChanged))
		);

		private static void OnDefaultFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ManualProjectDurationEditor editor = d as ManualProjectDurationEditor;

			// During initialization the text is not refreshed here.
			if (!editor.IsInitializing)
			{
				ManualProjectDuration manualProjectDuration = editor.Value;

				if (manualProjectDuration.Type == ManualValueType.Value)
				{
					// Only Auto values are shown in DefaultFormat, so only they need new text;
					// values with an explicit format keep theirs.
					if (manualProjectDuration.Value.Value.Format == ProjectDurationFormat.Auto)
						editor.UpdateTextFromValue();
				}
			}
		}

		/// <summary>
		/// Gets or sets the default format for values set as <see cref="ManualProjectDuration"/> values.
		/// </summary>
		/// <seealso cref="DefaultFormatProperty"/>
		public ProjectDurationFormat DefaultFormat
		{
			get
			{
				return (ProjectDurationFormat)this.GetValue(DefaultFormatProperty);
			}
			set
			{
				this.SetValue(DefaultFormatProperty, value);
			}
		}

		#endregion // DefaultFormat

		#region MinutesPerDay

		/// <summary>
		/// Identifies the <see cref="MinutesPerDay"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinutesPerDayProperty = DependencyPropertyUtilities.Register("MinutesPerDay",
			typeof(int), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(480)
		);

		/// <summary>
		/// Gets or sets the configured number of minutes per day.
		/// </summary>
		/// <seealso cref="MinutesPerDayProperty"/>
		public int MinutesPerDay
		{
			get
			{
				return (int)this.GetValue(MinutesPerDayProperty);
			}
			set
			{
				this.SetValue(MinutesPerDayProperty, value);
			}
		}

		#endregion // MinutesPerDay

		#region MinutesPerWeek

		/// <summary>
		/// Identifies the <see cref="MinutesPerWeek"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinutesPerWeekProperty = DependencyPropertyUtilities.Register("MinutesPerWeek",
			typeof(int), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(2400)
		);

		/// <summary>
		/// Gets or sets the configured number of minutes per week.
		/// </summary>
		/// <seealso cref="MinutesPerWeekProperty"/>
		public int MinutesPerWeek
		{
			get
			{
				return (int)this.GetValue(MinutesPerWeekProperty);
			}
			set
			{
				this.SetValue(MinutesPerWeekProperty, value);
			}
		}

		#endregion // MinutesPerWeek

		#region NullSpinValueUnitCount

		/// <summary>
		/// Identifies the <see cref="NullSpinValueUnitCount"/> dependency property.
		/// </summary>
		internal static readonly DependencyProperty NullSpinValueUnitCountProperty = DependencyPropertyUtilities.Register("NullSpinValueUnitCount",
			typeof(double), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(1.0)
		);

		internal double NullSpinValueUnitCount
		{
			get
			{
				return (double)this.GetValue(NullSpinValueUnitCountProperty);
			}
			set
			{
				this.SetValue(NullSpinValueUnitCountProperty, value);
			}
		}

		#endregion // NullSpinValueUnitCount

		#region SmallChange

		/// <summary>
		/// Identifies the <see cref="SmallChange"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SmallChangeProperty = DependencyPropertyUtilities.Register("SmallChange",
			typeof(double), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(1.0)
		);

		/// <summary>
		/// Gets or sets the change in value when spinning up or down.
		/// </summary>
		/// <seealso cref="SmallChangeProperty"/>
		public double SmallChange
		{
			get
			{
				return (double)this.GetValue(SmallChangeProperty);
			}
			set
			{
				this.SetValue(SmallChangeProperty, value);
			}
		}

		#endregion // SmallChange

		#region StringFormat

		/// <summary>
		/// Identifies the <see cref="StringFormat"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StringFormatProperty = DependencyPropertyUtilities.Register("StringFormat",
			typeof(string), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata("0.##", new PropertyChangedCallback(ManualProjectDurationEditor.OnStringFormatChanged))
		);

		private static void OnStringFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ManualProjectDurationEditor editor = (ManualProjectDurationEditor)d;
			editor.UpdateTextFromValue();
		}

		/// <summary>
		/// Gets or sets the string format for values.
		/// </summary>
		/// <seealso cref="StringFormatProperty"/>
		public string StringFormat
		{
			get
			{
				return (string)this.GetValue(StringFormatProperty);
			}
			set
			{
				this.SetValue(StringFormatProperty, value);
			}
		}

		#endregion // StringFormat

		#region TreatStringOutsideMinMaxAsTextProperty

		internal static readonly DependencyProperty TreatStringOutsideMinMaxAsTextProperty = DependencyPropertyUtilities.Register("TreatStringOutsideMinMaxAsText",
			typeof(bool), typeof(ManualProjectDurationEditor),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnTreatStringOutsideMinMaxAsTextChanged))
		);

		private static void OnTreatStringOutsideMinMaxAsTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ManualProjectDurationEditor editor = (ManualProjectDurationEditor)d;
			// The existing text is reparsed so that out-of-range entries switch between value and
			// text under the new setting.
			editor.UpdateValueFromText(true);
		}

		internal bool TreatStringOutsideMinMaxAsText
		{
			get
			{
				return (bool)this.GetValue(TreatStringOutsideMinMaxAsTextProperty);
			}
			set
			{
				this.SetValue(TreatStringOutsideMinMaxAsTextProperty, value);
			}
		}

		#endregion // TreatStringOutsideMinMaxAsText

		#endregion // Public properties

		#endregion // Properties

		#region Events

		#region ValueChanged

		/// <summary>
		/// Occurs when the <see cref="SpinEditorBase{ManualProjectDuration}.Value"/> property changes.
		/// </summary>
		/// <seealso cref="SpinEditorBase{ManualProjectDuration}.OnValueChanged"/>
		public event RoutedPropertyChangedEventHandler<ManualProjectDuration> ValueChanged
		{
			add
			{
				RoutedPropertyChangedEventHandler<ManualProjectDuration> original;
				RoutedPropertyChangedEventHandler<ManualProjectDuration> combined;

				// Lock-free add: the combined delegate is retried until no other thread has
				// replaced the handler in between.
				do
				{
					original = _valueChangedHandler;
					combined = (RoutedPropertyChangedEventHandler<ManualProjectDuration>)Delegate.Combine(original, value);
				}
				while (original != Interlocked.CompareExchange<RoutedPropertyChangedEventHandler<ManualProjectDuration>>(ref _valueChangedHandler, combined, original));
			}
			remove
			{
				RoutedPropertyChangedEventHandler<ManualProjectDuration> original;
				RoutedPropertyChangedEventHandler<ManualProjectDuration> combined;

				// Same compare-and-swap retry as add, so concurrent removes are not lost.
				do
				{
					original = _valueChangedHandler;
					combined = (RoutedPropertyChangedEventHandler<ManualProjectDuration>)Delegate.Remove(original, value);
				}
				while (original != Interlocked.CompareExchange<RoutedPropertyChangedEventHandler<ManualProjectDuration>>(ref _valueChangedHandler, combined, original));
			}
		}

		#endregion // ValueChanged

		#endregion // Events
	}
}
