/*
 * Defines a chart annotation tied to one data point, given by an X and Y value and a target
 * series. The series can be set directly or found later from a SeriesMatcher: EnsureMatcher
 * resolves the matcher against a SeriesViewer, but only while no series is set. FromJsonProps and
 * ToJsonHelper move the matcher and the coordinates to and from a JSON dictionary. NaN stands for
 * an unset coordinate, so it is never written and is left alone when the key is missing.
 */
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Controls;
using Synetors.Controls.Description;


namespace Synetors.Controls.Charts
{
	[Widget]
	[DontObfuscate]
	
	public class UserPointAnnotation: UserBaseAnnotation
	{	internal const string TargetSeriesPropertyName = "TargetSeries";
		public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register("TargetSeries", typeof(Series), typeof(UserPointAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserPointAnnotation).RaisePropertyChanged("TargetSeries", e.OldValue, e.NewValue);
		}));

		[WFSuppressWidgetMember]
		[JSSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding("bindSeries:series:Ig*SeriesComponent")]
		public Series TargetSeries
		{
			get
			{
				return (Series)GetValue(TargetSeriesProperty);
			}
			set
			{
				SetValue(TargetSeriesProperty, value);
			}
		}
		internal const string TargetSeriesMatcherPropertyName = "TargetSeriesMatcher";
		public static readonly DependencyProperty TargetSeriesMatcherProperty = DependencyProperty.Register("TargetSeriesMatcher", typeof(SeriesMatcher), typeof(UserPointAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserPointAnnotation).RaisePropertyChanged("TargetSeriesMatcher", e.OldValue, e.NewValue);
		}));
		/// <summary>
		/// Describes a series rather than holding one; EnsureMatcher turns it into TargetSeries.
		/// </summary>
		public SeriesMatcher TargetSeriesMatcher
		{
			get
			{
				return (SeriesMatcher)GetValue(TargetSeriesMatcherProperty);
			}
			set
			{
				SetValue(TargetSeriesMatcherProperty, value);
			}
		}


		public UserPointAnnotation() :base()
		{
			this.DataTarget = UserAnnotationTarget.Point;
		}



		/// <summary>
		/// Acts only when a matcher exists and no series is set yet, so an explicitly set series is
		/// never replaced and a resolved one is not looked up again. With several matches the first
		/// one wins. With no match or a null result, TargetSeries stays null and a later call tries
		/// again.
		/// </summary>
		internal override void EnsureMatcher(SeriesViewer target)
		{
			if (this.TargetSeriesMatcher != null && this.TargetSeries == null)
			{
				SeriesMatcher m = this.TargetSeriesMatcher;
				
				Series[] matched = SeriesMatcherHelper.FindMatches(target, m);
				
				if (matched != null && matched.Length > 0)
				{
					this.TargetSeries = matched[0];
				}
			}

		}
		internal override void FromJsonProps(JsonDictionaryObject obj)
		{
			base.FromJsonProps(obj);
			// Only a nested JSON object is taken as a matcher; a string or number under this key
			// is ignored. TargetSeries itself is never read from JSON and waits for EnsureMatcher.
			if (obj.ContainsKey("targetSeriesMatcher") && obj["targetSeriesMatcher"] is JsonDictionaryObject)
			{
				this.TargetSeriesMatcher = SeriesMatcher.FromJsonHelper((JsonDictionaryObject)obj["targetSeriesMatcher"]);
			}
			
			// An absent or non-numeric key leaves the coordinate at its current value, which is
			// NaN on a fresh instance.
			if (obj.HasNumber("xValue"))
			{
				this.XValue = obj.GetNumber("xValue");

			}
			if (obj.HasNumber("yValue"))
			{
				this.YValue = obj.GetNumber("yValue");
			}


		}
		internal override JsonDictionaryObject ToJsonHelper()
		{
			JsonDictionaryObject obj = base.ToJsonHelper();

			SeriesMatcher jsM = null;
			// An explicit matcher wins over one derived from the live series. If neither yields a
			// matcher the key is omitted, and reading the JSON back gives no target.
			if (this.TargetSeriesMatcher == null && this.TargetSeries != null)
			{
				jsM = this.TargetSeries.ResolveValidMatcher();
			}
			else if (this.TargetSeriesMatcher != null)
			{
				jsM = this.TargetSeriesMatcher;
			}

			if (jsM != null)
			{
				JsonDictionaryObject m = jsM.ToJsonHelper();
				obj["targetSeriesMatcher"] = m;
			}
			
			// NaN marks an unset coordinate and is skipped, which matches the NaN default that
			// FromJsonProps keeps when the key is missing.
			if (!Double.IsNaN(this.XValue))
			{
				obj["xValue"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.Number, Value = this.XValue};
			}
			
			if (!Double.IsNaN(this.YValue))
			{
				obj["yValue"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.Number, Value = this.YValue };
			}
			return obj;
		}

		

		internal const string XValuePropertyName = "XValue";
		public static readonly DependencyProperty XValueProperty = DependencyProperty.Register("XValue", typeof(double), typeof(UserPointAnnotation), new PropertyMetadata(Double.NaN, (sender, e) =>
			{
				(sender as UserPointAnnotation).RaisePropertyChanged("XValue", e.OldValue, e.NewValue);
			}));
		[WidgetDefaultNumber(Double.NaN)]
		public double XValue
		{
			get
			{
				return (double)GetValue(XValueProperty);
			}
			set
			{
				SetValue(XValueProperty, value);
			}
		}


		internal const string YValuePropertyName = "YValue";
		public static readonly DependencyProperty YValueProperty = DependencyProperty.Register("YValue", typeof(double), typeof(UserPointAnnotation), new PropertyMetadata(Double.NaN, (sender, e) =>
		{
			(sender as UserPointAnnotation).RaisePropertyChanged("YValue", e.OldValue, e.NewValue);
		}));
		[WidgetDefaultNumber(Double.NaN)]
		public double YValue
		{
			get
			{
				return (double)GetValue(YValueProperty);
			}
			set
			{
				SetValue(YValueProperty, value);
			}
		}

		/// <summary>
		/// Lets Freezable cloning create an instance of this exact type rather than the base type.
		/// </summary>
		protected override System.Windows.Freezable CreateInstanceCore()
		{
			return new UserPointAnnotation();
		}
		
	}
}
