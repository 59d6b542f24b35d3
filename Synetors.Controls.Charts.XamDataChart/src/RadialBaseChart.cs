/*
 * Keeps the styling state of a radial chart's two axes, an angle axis and a value axis, in plain
 * fields and pushes it onto the Axis objects that subclasses return from GetAngleAxis and
 * GetValueAxis. Each public setter compares the old and new values and, on a change, calls
 * OnPropertyUpdated with the property's name constant. That switch, together with the one in
 * PropertyUpdatedOverridePlatform for text styling, routes the change to a single axis through
 * OnAngleAxis, OnValueAxis, ApplyLabelSetting or ApplyTitleSetting. InitializeAxes instead pushes
 * every stored value at once. InitializeChart and ReleaseChart add the two axes to the chart's
 * Axes collection and remove them again.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.Charts.Extensibility;
using Synetors.Controls.Charts.Util;
using System.Collections;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Abstract base for radial charts: a subclass supplies the two axes through GetAngleAxis and
	/// GetValueAxis. Those calls should hand back the same instances each time. InitializeChart
	/// adds what they return, ReleaseChart later removes it with Contains and Remove, and the
	/// Initialize methods compare an axis against them by reference to decide whether to set its
	/// title. Returning a fresh axis per call would break all three of those steps.
	/// </summary>
	[Synetors.Shared.WpfWidget("XamRadialBaseChart")]
	[Synetors.Shared.WidgetElement]
	[Synetors.Shared.XamWidget("RadialBaseChartView")]
	[Synetors.Shared.XamWrapperWidget("XamRadialBaseChart")]
	[Synetors.Shared.XamWrapper]
	[Synetors.Shared.WidgetDependencyProperty]
	[Synetors.Shared.WFWidget("UltraRadialBaseChart", IsLicensed = true)]
	[Synetors.Shared.Widget]
	internal
	abstract class RadialBaseChart : DomainChart
	{
		#region Member Variables (Private)

		/// <summary>
		/// Each *PropertyName constant is the key that the matching setter passes to
		/// OnPropertyUpdated, and it is also the case label that handles the change. Both ends must
		/// keep the same text, or the change is stored but never reaches an axis. Each backing
		/// field after a constant holds the value last set. The update switches and the Initialize
		/// methods read those fields through the public properties.
		/// </summary>
		private const string AngleAxisLabelPropertyName = "AngleAxisLabel";
		private object           _AngleAxisLabel;
		private const string ValueAxisLabelPropertyName = "ValueAxisLabel";
		private object           _ValueAxisLabel;
		/// <summary>
		/// Internal rather than private, so other types in the assembly can refer to it. The
		/// major-stroke cases in OnPropertyUpdated also pass this name on to the two-argument
		/// OnAngleAxis, so an override can tell which property triggered the call.
		/// </summary>
		internal const string AngleAxisMajorStrokePropertyName = "AngleAxisMajorStroke";
		private System.Windows.Media.Brush _AngleAxisMajorStroke;
		private const string ValueAxisMajorStrokePropertyName = "ValueAxisMajorStroke";
		private System.Windows.Media.Brush _ValueAxisMajorStroke;
		internal const string AngleAxisMajorStrokeThicknessPropertyName = "AngleAxisMajorStrokeThickness";
		/// <summary>
		/// Stroke thickness defaults are computed by DeviceUtils.ToPixelUnits(1) in a field
		/// initializer, so the conversion runs once per instance when it is constructed. This field
		/// value, not the WidgetDefaultNumber attribute on the property, is what the axis receives
		/// at run time.
		/// </summary>
		private double _AngleAxisMajorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string ValueAxisMajorStrokeThicknessPropertyName = "ValueAxisMajorStrokeThickness";
		private double _ValueAxisMajorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string AngleAxisMinorStrokeThicknessPropertyName = "AngleAxisMinorStrokeThickness";
		private double _AngleAxisMinorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string ValueAxisMinorStrokeThicknessPropertyName = "ValueAxisMinorStrokeThickness";
		private double _ValueAxisMinorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string AngleAxisStripPropertyName = "AngleAxisStrip";
		private System.Windows.Media.Brush _AngleAxisStrip;
		private const string ValueAxisStripPropertyName = "ValueAxisStrip";
		private System.Windows.Media.Brush _ValueAxisStrip;
		private const string AngleAxisStrokePropertyName = "AngleAxisStroke";
		private System.Windows.Media.Brush _AngleAxisStroke;
		private const string ValueAxisStrokePropertyName = "ValueAxisStroke";
		private System.Windows.Media.Brush _ValueAxisStroke;
		private const string AngleAxisStrokeThicknessPropertyName = "AngleAxisStrokeThickness";
		private double _AngleAxisStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string ValueAxisStrokeThicknessPropertyName = "ValueAxisStrokeThickness";
		private double _ValueAxisStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string AngleAxisTickLengthPropertyName = "AngleAxisTickLength";
		/// <summary>
		/// The angle axis starts with a tick length converted from 8 through
		/// DeviceUtils.ToPixelUnits. The value axis below starts at a plain 0.0, with no
		/// conversion.
		/// </summary>
		private double _AngleAxisTickLength = DeviceUtils.ToPixelUnits(8);
		private const string ValueAxisTickLengthPropertyName = "ValueAxisTickLength";
		private double _ValueAxisTickLength = 0.0d;
		private const string AngleAxisTickStrokePropertyName = "AngleAxisTickStroke";
		private System.Windows.Media.Brush _AngleAxisTickStroke;
		private const string ValueAxisTickStrokePropertyName = "ValueAxisTickStroke";
		private System.Windows.Media.Brush _ValueAxisTickStroke;
		private const string AngleAxisTickStrokeThicknessPropertyName = "AngleAxisTickStrokeThickness";
		private double _AngleAxisTickStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string ValueAxisTickStrokeThicknessPropertyName = "ValueAxisTickStrokeThickness";
		private double _ValueAxisTickStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private const string AngleAxisTitlePropertyName = "AngleAxisTitle";
		private string           _AngleAxisTitle;
		private const string ValueAxisTitlePropertyName = "ValueAxisTitle";
		private string           _ValueAxisTitle;
		private const string AngleAxisMinorStrokePropertyName = "AngleAxisMinorStroke";
		private System.Windows.Media.Brush _AngleAxisMinorStroke;
		private const string ValueAxisMinorStrokePropertyName = "ValueAxisMinorStroke";
		private System.Windows.Media.Brush _ValueAxisMinorStroke;
		private const string AngleAxisLabelAnglePropertyName = "AngleAxisLabelAngle";
		private double _AngleAxisLabelAngle = 0.0d;
		private const string ValueAxisLabelAnglePropertyName = "ValueAxisLabelAngle";
		private double _ValueAxisLabelAngle = 0.0d;
		private const string AngleAxisExtentPropertyName = "AngleAxisExtent";
		/// <summary>
		/// Both extents default to 50, while the maximum extent and maximum extent percentage
		/// default to NaN. Because NaN != NaN is true in C#, assigning NaN to those properties
		/// again still passes the setter's change check and raises an update.
		/// </summary>
		private double _AngleAxisExtent = 50.0d;
		private const string AngleAxisMaximumExtentPropertyName = "AngleAxisMaximumExtent";
		private double _AngleAxisMaximumExtent = double.NaN;
		private const string AngleAxisMaximumExtentPercentagePropertyName = "AngleAxisMaximumExtentPercentage";
		private double _AngleAxisMaximumExtentPercentage = double.NaN;
		private const string ValueAxisExtentPropertyName = "ValueAxisExtent";
		private double _ValueAxisExtent = 50.0d;
		private const string ValueAxisMaximumExtentPropertyName = "ValueAxisMaximumExtent";
		private double _ValueAxisMaximumExtent = double.NaN;
		private const string ValueAxisMaximumExtentPercentagePropertyName = "ValueAxisMaximumExtentPercentage";
		private double _ValueAxisMaximumExtentPercentage = double.NaN;
		private const string AngleAxisTitleAnglePropertyName = "AngleAxisTitleAngle";
		private double _AngleAxisTitleAngle = 0.0d;
		private const string ValueAxisTitleAnglePropertyName = "ValueAxisTitleAngle";
		/// <summary>
		/// The value-axis title starts rotated to -90 degrees and the angle-axis title to 0. These
		/// values go into TitleSettings.Angle both in InitializeAngleAxis/InitializeValueAxis and
		/// in the platform initialization methods.
		/// </summary>
		private double _ValueAxisTitleAngle = -90.0d;
		private const string AngleAxisInvertedPropertyName = "AngleAxisInverted";
		private bool            _AngleAxisInverted;
		private const string ValueAxisInvertedPropertyName = "ValueAxisInverted";
		private bool           _ValueAxisInverted;
		private const string AngleAxisTitleAlignmentPropertyName = "AngleAxisTitleAlignment";
		private System.Windows.HorizontalAlignment _AngleAxisTitleAlignment = System.Windows.HorizontalAlignment.Center;
		private const string ValueAxisTitleAlignmentPropertyName = "ValueAxisTitleAlignment";
		private System.Windows.VerticalAlignment _ValueAxisTitleAlignment = System.Windows.VerticalAlignment.Center;
		private const string AngleAxisLabelHorizontalAlignmentPropertyName = "AngleAxisLabelHorizontalAlignment";
		private System.Windows.HorizontalAlignment _AngleAxisLabelHorizontalAlignment = System.Windows.HorizontalAlignment.Center;
		private const string ValueAxisLabelHorizontalAlignmentPropertyName = "ValueAxisLabelHorizontalAlignment";
		/// <summary>
		/// The value-axis label horizontal alignment starts as Right. That is the same value
		/// OnValueAxisLabelLocationChanged picks when Auto resolves to OutsideLeft, which is the
		/// case for any domain other than Financial.
		/// </summary>
		private System.Windows.HorizontalAlignment _ValueAxisLabelHorizontalAlignment = System.Windows.HorizontalAlignment.Right;
		private const string AngleAxisLabelVerticalAlignmentPropertyName = "AngleAxisLabelVerticalAlignment";
		/// <summary>
		/// The angle-axis labels start with Top vertical alignment. That matches what
		/// OnAngleAxisLabelLocationChanged picks when Auto resolves to OutsideBottom.
		/// </summary>
		private System.Windows.VerticalAlignment _AngleAxisLabelVerticalAlignment = System.Windows.VerticalAlignment.Top;
		private const string ValueAxisLabelVerticalAlignmentPropertyName = "ValueAxisLabelVerticalAlignment";
		private System.Windows.VerticalAlignment _ValueAxisLabelVerticalAlignment = System.Windows.VerticalAlignment.Center;
		protected const string AngleAxisLabelVisibilityPropertyName = "AngleAxisLabelVisibility";
		/// <summary>
		/// These fields have no initializer, so both label visibilities start at the Visibility
		/// enum's zero value, Visible.
		/// </summary>
		private System.Windows.Visibility _AngleAxisLabelVisibility;
		protected const string ValueAxisLabelVisibilityPropertyName = "ValueAxisLabelVisibility";
		private System.Windows.Visibility _ValueAxisLabelVisibility;
		private const string ValueAxisLabelLocationPropertyName = "ValueAxisLabelLocation";
		/// <summary>
		/// Both locations start as Auto. The Resolve overloads turn Auto into a concrete
		/// AxisLabelsLocation each time it is read, so the value-axis result can change with
		/// DomainType.
		/// </summary>
		private ValueAxisLabelLocation   _ValueAxisLabelLocation = ValueAxisLabelLocation.Auto;
		private const string AngleAxisLabelLocationPropertyName = "AngleAxisLabelLocation";
		private AngleAxisLabelLocation   _AngleAxisLabelLocation = AngleAxisLabelLocation.Auto;
		private const string AngleAxisLabelFormatPropertyName = "AngleAxisLabelFormat";
		private string _AngleAxisLabelFormat;
		private const string AngleAxisLabelFormatSpecifiersPropertyName = "AngleAxisLabelFormatSpecifiers";
		/// <summary>
		/// The specifier arrays are stored by reference. The setter compares arrays by identity, so
		/// changing elements inside the stored array raises no update, while assigning a new array
		/// with equal contents does.
		/// </summary>
		private object[] _AngleAxisLabelFormatSpecifiers;
		private const string ValueAxisLabelFormatPropertyName = "ValueAxisLabelFormat";
		private string _ValueAxisLabelFormat;
		private const string ValueAxisLabelFormatSpecifiersPropertyName = "ValueAxisLabelFormatSpecifiers";
		private object[] _ValueAxisLabelFormatSpecifiers;
		protected const string AngleAxisLabelFontFamilyPropertyName = "AngleAxisLabelFontFamily";
		private System.Windows.Media.FontFamily _AngleAxisLabelFontFamily;
		protected const string ValueAxisLabelFontFamilyPropertyName = "ValueAxisLabelFontFamily";
		private System.Windows.Media.FontFamily _ValueAxisLabelFontFamily;
		protected const string AngleAxisLabelFontStretchPropertyName = "AngleAxisLabelFontStretch";
		private System.Windows.FontStretch _AngleAxisLabelFontStretch;
		protected const string ValueAxisLabelFontStretchPropertyName = "ValueAxisLabelFontStretch";
		private System.Windows.FontStretch _ValueAxisLabelFontStretch;
		protected const string AngleAxisLabelFontStylePropertyName = "AngleAxisLabelFontStyle";
		private System.Windows.FontStyle _AngleAxisLabelFontStyle;
		protected const string ValueAxisLabelFontStylePropertyName = "ValueAxisLabelFontStyle";
		private System.Windows.FontStyle _ValueAxisLabelFontStyle;
		protected const string AngleAxisLabelFontWeightPropertyName = "AngleAxisLabelFontWeight";
		private System.Windows.FontWeight _AngleAxisLabelFontWeight;
		protected const string ValueAxisLabelFontWeightPropertyName = "ValueAxisLabelFontWeight";
		private System.Windows.FontWeight _ValueAxisLabelFontWeight;
		protected const string AngleAxisLabelForegroundPropertyName = "AngleAxisLabelForeground";
		private System.Windows.Media.Brush _AngleAxisLabelForeground;
		protected const string ValueAxisLabelForegroundPropertyName = "ValueAxisLabelForeground";
		private System.Windows.Media.Brush _ValueAxisLabelForeground;
		/// <summary>
		/// The Actual* foreground fields hold the brushes produced by
		/// ResolvePossiblyTransparentBrush from the user-set label foregrounds. Only these resolved
		/// brushes are written into label settings when properties change later.
		/// </summary>
		protected const string ActualAngleAxisLabelForegroundPropertyName = "ActualAngleAxisLabelForeground";
		private System.Windows.Media.Brush _ActualAngleAxisLabelForeground;
		protected const string ActualValueAxisLabelForegroundPropertyName = "ActualValueAxisLabelForeground";
		private System.Windows.Media.Brush _ActualValueAxisLabelForeground;
		protected const string AngleAxisLabelMarginPropertyName = "AngleAxisLabelMargin";
		private System.Windows.Thickness _AngleAxisLabelMargin;
		protected const string ValueAxisLabelMarginPropertyName = "ValueAxisLabelMargin";
		private System.Windows.Thickness _ValueAxisLabelMargin;
		protected const string AngleAxisLabelOpacityPropertyName = "AngleAxisLabelOpacity";
		private double _AngleAxisLabelOpacity = 1;
		protected const string ValueAxisLabelOpacityPropertyName = "ValueAxisLabelOpacity";
		private double _ValueAxisLabelOpacity = 1;
		protected const string AngleAxisLabelPaddingPropertyName = "AngleAxisLabelPadding";
		private System.Windows.Thickness _AngleAxisLabelPadding;
		protected const string ValueAxisLabelPaddingPropertyName = "ValueAxisLabelPadding";
		private System.Windows.Thickness _ValueAxisLabelPadding;
		protected const string AngleAxisLabelTextDecorationsPropertyName = "AngleAxisLabelTextDecorations";
		private System.Windows.TextDecorationCollection _AngleAxisLabelTextDecorations;
		protected const string ValueAxisLabelTextDecorationsPropertyName = "ValueAxisLabelTextDecorations";
		private System.Windows.TextDecorationCollection _ValueAxisLabelTextDecorations;
		protected const string AngleAxisLabelTextWrappingPropertyName = "AngleAxisLabelTextWrapping";
		private System.Windows.TextWrapping _AngleAxisLabelTextWrapping;
		protected const string ValueAxisLabelTextWrappingPropertyName = "ValueAxisLabelTextWrapping";
		private System.Windows.TextWrapping _ValueAxisLabelTextWrapping;
		protected const string AngleAxisLabelFontSizePropertyName = "AngleAxisLabelFontSize";
		/// <summary>
		/// The label and title font sizes have no initializer and start at 0. For the value-axis
		/// title, InitializeValueAxisOverridePlatform skips a size of 0 or less, so the axis keeps
		/// its own title font size.
		/// </summary>
		private double _AngleAxisLabelFontSize;
		protected const string ValueAxisLabelFontSizePropertyName = "ValueAxisLabelFontSize";
		private double _ValueAxisLabelFontSize;
		protected const string AngleAxisTitleFontFamilyPropertyName = "AngleAxisTitleFontFamily";
		/// <summary>
		/// The title font families start null. Both platform initialization methods skip a null
		/// family, while the update cases for these names assign whatever value is stored, null
		/// included.
		/// </summary>
		private System.Windows.Media.FontFamily _AngleAxisTitleFontFamily;
		protected const string ValueAxisTitleFontFamilyPropertyName = "ValueAxisTitleFontFamily";
		private System.Windows.Media.FontFamily _ValueAxisTitleFontFamily;
		protected const string AngleAxisTitleFontStretchPropertyName = "AngleAxisTitleFontStretch";
		private System.Windows.FontStretch _AngleAxisTitleFontStretch;
		protected const string ValueAxisTitleFontStretchPropertyName = "ValueAxisTitleFontStretch";
		private System.Windows.FontStretch _ValueAxisTitleFontStretch;
		protected const string AngleAxisTitleFontStylePropertyName = "AngleAxisTitleFontStyle";
		private System.Windows.FontStyle _AngleAxisTitleFontStyle;
		protected const string ValueAxisTitleFontStylePropertyName = "ValueAxisTitleFontStyle";
		private System.Windows.FontStyle _ValueAxisTitleFontStyle;
		protected const string AngleAxisTitleFontWeightPropertyName = "AngleAxisTitleFontWeight";
		private System.Windows.FontWeight _AngleAxisTitleFontWeight;
		protected const string ValueAxisTitleFontWeightPropertyName = "ValueAxisTitleFontWeight";
		private System.Windows.FontWeight _ValueAxisTitleFontWeight;
		protected const string AngleAxisTitleForegroundPropertyName = "AngleAxisTitleForeground";
		private System.Windows.Media.Brush _AngleAxisTitleForeground;
		protected const string ValueAxisTitleForegroundPropertyName = "ValueAxisTitleForeground";
		private System.Windows.Media.Brush _ValueAxisTitleForeground;
		protected const string AngleAxisTitleMarginPropertyName = "AngleAxisTitleMargin";
		private System.Windows.Thickness _AngleAxisTitleMargin;
		protected const string ValueAxisTitleMarginPropertyName = "ValueAxisTitleMargin";
		private System.Windows.Thickness _ValueAxisTitleMargin;
		protected const string AngleAxisTitleOpacityPropertyName = "AngleAxisTitleOpacity";
		private double _AngleAxisTitleOpacity = 1;
		protected const string ValueAxisTitleOpacityPropertyName = "ValueAxisTitleOpacity";
		private double _ValueAxisTitleOpacity = 1;
		protected const string AngleAxisTitleFontSizePropertyName = "AngleAxisTitleFontSize";
		private double _AngleAxisTitleFontSize;
		protected const string ValueAxisTitleFontSizePropertyName = "ValueAxisTitleFontSize";
		private double _ValueAxisTitleFontSize;

		#endregion //Member Variables

		#region Methods

		#region Public

			#region General

		/// <summary>
		/// Returns the platform axis associated with the angle of the chart.
		/// </summary>
		[Synetors.Shared.JAVAClientName("resolveAngleAxis")]
		[Synetors.Shared.KotlinClientName("resolveAngleAxis")]
		protected abstract Axis GetAngleAxis();

		/// <summary>
		/// Returns the platform axis associated with the radius/distance of the chart
		/// </summary>
		[Synetors.Shared.JAVAClientName("resolveValueAxis")]
		[Synetors.Shared.KotlinClientName("resolveValueAxis")]
		protected abstract Axis GetValueAxis();

		#endregion // General
			#region Series


		/// <summary>
		/// Builds one chart series from a data series and appends it to DataChart.Series. The
		/// series type is worked out first and drives creation. The items source, optional
		/// highlighted source, name and title are then copied on, and the series is made external
		/// and given default tooltips before it is added.
		/// </summary>
		protected override void RepopulateSeriesBasedOn(DataSeries ds)
		{
			// The title call below takes the same resolved type, so the type is computed once and
			// reused rather than looked up twice.
			DataSeriesType radSeriesType = GetSeriesType(ds);
			Series series = CreateSeries(ds, radSeriesType);
			// When CreateSeries yields null for this data series and type, nothing is added and
			// the data series simply does not appear on the chart.
			if (series == null)
				return;

			series.ItemsSource = GetDataSource(ds);
			// A highlighted items source is assigned only when the data series carries highlighted
			// data. Otherwise the property keeps whatever value CreateSeries left on it.
			if (ds.HighlightedData != null)
				series.HighlightedItemsSource = GetHighlightedDataSource(ds);
			series.Name = GetSeriesName(ds);
            series.Title = GetSeriesTitle(ds, radSeriesType);

            // EnsureExternal and the tooltip flag are applied before the Add, so the series is
            // fully configured by the time it enters the chart's Series collection.
            Series.EnsureExternal(series, this.DataChart, false);
            series.ShowDefaultTooltip = true;
            this.DataChart.Series.Add(series);
		}
			#endregion  // Series

		#endregion // Public

		#region Protected

			#region General



		/// <summary>
		/// Forwards with a null property name. Only the AngleAxisMajorStroke and
		/// AngleAxisMajorStrokeThickness cases in OnPropertyUpdated call the two-argument form with
		/// a real name.
		/// </summary>
		protected virtual void OnAngleAxis(System.Action<Axis> action)
		{
			this.OnAngleAxis(action, null);
		}

		/// <summary>
		/// The base version ignores propertyName and hands GetAngleAxis() straight to the action
		/// without a null check. The property-update delegates dereference the axis, so they rely
		/// on GetAngleAxis returning an axis whenever a property changes. Overrides can use the
		/// name to decide where else the change should go.
		/// </summary>
		protected virtual void OnAngleAxis(System.Action<Axis> action, string propertyName)
		{
			action(this.GetAngleAxis());
		}


		/// <summary>
		/// The base version ignores subCharts. Callers pass true through the one-argument overload,
		/// and only the ValueAxisTitle case passes false. Overrides can use the flag to decide
		/// whether the action should also reach other axes.
		/// </summary>
		protected virtual void OnValueAxis(System.Action<Axis> action, bool subCharts)
		{
			action(this.GetValueAxis());
		}

		/// <summary>
		/// The subCharts flag defaults to true, which is what every value-axis update case except
		/// ValueAxisTitle uses.
		/// </summary>
		protected virtual void OnValueAxis(System.Action<Axis> action)
		{
			this.OnValueAxis(action, true);
		}

		/// <summary>
		/// Runs the action on the angle axis first and then on the value axis. The subCharts flag
		/// goes to the value axis only, because OnAngleAxis has no such parameter.
		/// </summary>
		protected override void ForAllAxes(Action<Axis> action, bool subCharts)
		{
			this.OnAngleAxis(action);
			this.OnValueAxis(action, subCharts);
		}
	
		#endregion // General
			#region Axis

		/// <summary>
		/// Routes a title-settings change to the angle axis. ApplyTitleSetting does nothing when
		/// the axis is null, and otherwise creates or clones the settings so the action always
		/// receives a writable TitleSettings.
		/// </summary>
		protected virtual void OnAngleAxisTitle(System.Action<TitleSettings> action)
		{
			this.ApplyTitleSetting(this.GetAngleAxis(), action);
		}

		/// <summary>
		/// Same as OnAngleAxisTitle, but for the value axis returned by GetValueAxis.
		/// </summary>
		protected virtual void OnValueAxisTitle(System.Action<TitleSettings> action)
		{
			this.ApplyTitleSetting(this.GetValueAxis(), action);
		}

		/// <summary>
		/// Routes a label-settings change to the value axis through ApplyLabelSetting. That method
		/// does nothing on a null axis, creates settings from the axis defaults when none exist,
		/// and clones frozen settings before the action runs.
		/// </summary>
		protected virtual void OnValueAxisLabel(System.Action<AxisLabelSettings> action)
		{
			this.ApplyLabelSetting(this.GetValueAxis(), action);
		}
		
		/// <summary>
		/// Same as OnValueAxisLabel, but for the angle axis returned by GetAngleAxis.
		/// </summary>
		protected virtual void OnAngleAxisLabel(System.Action<AxisLabelSettings> action)
		{
			this.ApplyLabelSetting(this.GetAngleAxis(), action);
		}
		
		#endregion // Axis
			#region Angle/Value

		/// <summary>
		/// Converts a data-space angle to its on-screen value. A new ScalerParams is built on every
		/// call from the current WindowRect, Viewport and the axis's own IsInverted flag, so the
		/// result follows the zoom, pan and inversion state at the moment of the call. Results kept
		/// across a viewport change go stale.
		/// </summary>
		public double GetScaledAngle(double unscaledValue)
		{
			var angleAxis = this.GetAngleAxis();
			return angleAxis.GetScaledValue(unscaledValue, 
				new ScalerParams(this.WindowRect, this.Viewport, angleAxis.IsInverted));
		}

		/// <summary>
		/// The reverse direction of GetScaledAngle: it passes a screen value through
		/// GetUnscaledValue of the angle axis with the same freshly built
		/// WindowRect/Viewport/IsInverted parameters.
		/// </summary>
		public double GetUnscaledAngle(double scaledValue)
		{
			var angleAxis = this.GetAngleAxis();
			return angleAxis.GetUnscaledValue(scaledValue,
				new ScalerParams(this.WindowRect, this.Viewport, angleAxis.IsInverted));
		}

		[Synetors.Shared.TreatAsPX]
		public double GetScaledValue(
			double unscaledValue)
		{
			// Same pattern as GetScaledAngle, but for the value axis, so the mapping depends on
			// ValueAxisInverted once that flag has been pushed onto the axis.
			var valueAxis = this.GetValueAxis();
			return valueAxis.GetScaledValue(unscaledValue,
				new ScalerParams(this.WindowRect, this.Viewport, valueAxis.IsInverted));
		}

		public double GetUnscaledValue(
			[Synetors.Shared.TreatAsPX]
			double scaledValue)
		{
			// The reverse of GetScaledValue, using a new ScalerParams built from the current
			// window, viewport and value-axis inversion.
			var valueAxis = this.GetValueAxis();
			return valueAxis.GetUnscaledValue(scaledValue,
				new ScalerParams(this.WindowRect, this.Viewport, valueAxis.IsInverted));
		}
		
		#endregion // Angle/Value

		#endregion // Protected

		#region Private

			#region General

		/// <summary>
		/// Used to release the current chart that was being supported from the related axis.
		/// </summary>
		protected override void ReleaseChart(XamDataChart dataChart)
		{
			// The base release runs first and always, even when dataChart is null. Only the
			// removal of the two axes below depends on the argument.
			base.ReleaseChart(dataChart);

			if (dataChart == null)
				return;

			// Each axis is removed only if the collection contains it. An axis that was never
			// added, or was already removed, is skipped, and the call does not remove other axes.
			if (dataChart.Axes != null)
			{
				Axis angleAxis = this.GetAngleAxis();
				Axis valueAxis = this.GetValueAxis();

				if (dataChart.Axes.Contains(angleAxis))
					dataChart.Axes.Remove(angleAxis);

				if (dataChart.Axes.Contains(valueAxis))
					dataChart.Axes.Remove(valueAxis);
			}
		}

		/// <summary>
		/// Looks for the first data series that carries a hint for the AngleAxisLabel intent and
		/// turns that hint's path into a binding-style label by wrapping it in braces. For example,
		/// a path of Month becomes {Month}. If no series has such a hint, or the sequence is empty,
		/// the result is null.
		/// </summary>
		internal static string GetAngleAxisLabel(
			CategoryAxisBase xAxis,
			IEnumerable<DataSeries> dataSeries)
		{
			// Series are checked in enumeration order and the first match returns immediately, so
			// when several series carry the hint, the earliest one decides the label.
			foreach (var ds in dataSeries)
			{
				var mph = ds.FindMatchingHint(
					DataSeriesIntent.AngleAxisLabel);
				if (mph != null)
				{
					var path = mph.Path;

					path = "{" + path + "}";

					return path;
				}
			}

			return null;
		}

		#endregion // General
			#region  Initialization


		/// <summary>
		/// The base initialization runs first. The two axes are added only when the chart being
		/// initialized is this chart's own DataChart, so other chart instances passed here get no
		/// axes from this method.
		/// </summary>
		protected override void InitializeChart(XamDataChart dataChart)
		{
			base.InitializeChart(dataChart);

			if (dataChart == this.DataChart)
			{
				// The angle axis is added before the value axis, so it comes first in the Axes
				// collection.
				this.DataChart.Axes.Add(this.GetAngleAxis());
				this.DataChart.Axes.Add(this.GetValueAxis());
			}
		}


		/// <summary>
		/// Copies every stored angle-axis value onto the given axis in a fixed order: stroke and
		/// tick properties on the axis itself, the annotation flags, title and label text, label
		/// settings, title settings, and finally InitializeAngleAxisOverridePlatform. Unlike
		/// InitializeValueAxis, it has no null check, so the argument must be a real axis. The
		/// platform step runs last and writes Angle and Location again, so its values are the final
		/// ones.
		/// </summary>
		protected virtual void InitializeAngleAxis(Axis angleAxis)
		{
			angleAxis.MajorStroke = AngleAxisMajorStroke;
			angleAxis.MajorStrokeThickness = AngleAxisMajorStrokeThickness;
			angleAxis.MinorStroke = AngleAxisMinorStroke;
			angleAxis.MinorStrokeThickness = AngleAxisMinorStrokeThickness;
			angleAxis.Stroke = AngleAxisStroke;
			angleAxis.StrokeThickness = AngleAxisStrokeThickness;
			angleAxis.Strip = AngleAxisStrip;
			angleAxis.TickLength = AngleAxisTickLength;
			angleAxis.TickStroke = AngleAxisTickStroke;
			angleAxis.TickStrokeThickness = AngleAxisTickStrokeThickness;

			
			// Enhanced interval management is switched on unconditionally for the angle axis. The
			// value-axis initializer does not touch this property.
			angleAxis.UseEnhancedIntervalManagement = true;

			
			

			// Both annotation flags follow the single chart property
			// ShouldAvoidAxisAnnotationCollisions, so avoiding collisions and keeping annotations
			// in view are always switched on or off together.
			angleAxis.ShouldAvoidAnnotationCollisions = this.ShouldAvoidAxisAnnotationCollisions;
			angleAxis.ShouldKeepAnnotationsInView = this.ShouldAvoidAxisAnnotationCollisions;

			// The title is copied only when the argument is the chart's own angle axis, compared
			// by reference. Any other axis passed in keeps its own title, while the label and
			// format lines below apply to every axis.
			if (angleAxis == this.GetAngleAxis())
				angleAxis.Title = this.AngleAxisTitle;
			angleAxis.Label = this.AngleAxisLabel;
			angleAxis.LabelFormat = this.AngleAxisLabelFormat;
			angleAxis.LabelFormatSpecifiers = this.AngleAxisLabelFormatSpecifiers;
			
			// Each ApplyLabelSetting call repeats the null, create and frozen checks. Only the
			// first call on an axis without settings builds them from the axis defaults, and later
			// calls reuse that instance unless it has become frozen.
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.Angle = this.AngleAxisLabelAngle;
						
				});
			
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					// The extent is compared before assignment. For the maximum extents below,
					// both sides are often NaN, and because NaN never compares equal, the
					// assignment still runs in that case.
					if (settings.Extent != this.AngleAxisExtent)
						settings.Extent = this.AngleAxisExtent;
						
				});
			
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					if (settings.MaximumExtent != this.AngleAxisMaximumExtent)
						settings.MaximumExtent = this.AngleAxisMaximumExtent;
						
				});
			
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					if (settings.MaximumExtentPercentage != this.AngleAxisMaximumExtentPercentage)
						settings.MaximumExtentPercentage = this.AngleAxisMaximumExtentPercentage;
						
				});
			
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.HorizontalAlignment = this.AngleAxisLabelHorizontalAlignment;
						
				});
			
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.VerticalAlignment = this.AngleAxisLabelVerticalAlignment;
						
				});
			
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.Visibility = this.AngleAxisLabelVisibility;
						
				});
			
			this.ApplyLabelSetting(angleAxis,
				delegate(AxisLabelSettings settings)
				{
					// Resolve maps the AngleAxisLabelLocation enum onto AxisLabelsLocation,
					// turning Auto into OutsideBottom. Unlike OnAngleAxisLabelLocationChanged,
					// this step does not adjust the label vertical alignment.
					settings.Location = this.Resolve(this.AngleAxisLabelLocation);
				});
			
			this.ApplyTitleSetting(angleAxis,
				delegate(TitleSettings settings)
				{
					settings.HorizontalAlignment = this.AngleAxisTitleAlignment;
				});
			
			this.ApplyTitleSetting(angleAxis,
				delegate(TitleSettings settings)
				{
					settings.Angle = this.AngleAxisTitleAngle;
				});
			
			// Called last, so its label text styling, title styling and its second writes of Angle
			// and Location apply on top of the values set above.
			this.InitializeAngleAxisOverridePlatform(angleAxis);
		}


		/// <summary>
		/// Copies every stored value-axis setting onto the given axis, doing nothing for a null
		/// axis. Label and title settings are written first, then the stroke and tick properties,
		/// the title and label formats, and finally InitializeValueAxisOverridePlatform. The order
		/// differs from InitializeAngleAxis, but the two write to separate properties, so the
		/// result does not depend on the order.
		/// </summary>
		protected virtual void InitializeValueAxis(Axis valueAxis)
		{
			if (valueAxis == null)
				return;

			
			

			// As on the angle axis, both annotation flags take the one chart property, so they
			// cannot be set apart here.
			valueAxis.ShouldAvoidAnnotationCollisions = this.ShouldAvoidAxisAnnotationCollisions;
			valueAxis.ShouldKeepAnnotationsInView = this.ShouldAvoidAxisAnnotationCollisions;

			

			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.Angle = this.ValueAxisLabelAngle;
						
				});
			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					if (settings.Extent != this.ValueAxisExtent)
						settings.Extent = this.ValueAxisExtent;
						
				});
			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					if (settings.MaximumExtent != this.ValueAxisMaximumExtent)
						settings.MaximumExtent = this.ValueAxisMaximumExtent;
						
				});
			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					if (settings.MaximumExtentPercentage != this.ValueAxisMaximumExtentPercentage)
						settings.MaximumExtentPercentage = this.ValueAxisMaximumExtentPercentage;
						
				});
			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.HorizontalAlignment = this.ValueAxisLabelHorizontalAlignment;
						
				});
			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.VerticalAlignment = this.ValueAxisLabelVerticalAlignment;
						
				});
			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					
						settings.Visibility = this.ValueAxisLabelVisibility;
						
				});
			
			this.ApplyLabelSetting(valueAxis,
				delegate(AxisLabelSettings settings)
				{
					// The value-axis Resolve depends on DomainType. With Auto, a Financial domain
					// gets OutsideRight and every other domain gets OutsideLeft. The horizontal
					// alignment is not recalculated here; only a later location change does that.
					settings.Location = this.Resolve(this.ValueAxisLabelLocation);
				});
			
			this.ApplyTitleSetting(valueAxis,
				delegate(TitleSettings settings)
				{
					settings.VerticalAlignment = this.ValueAxisTitleAlignment;
				});
			
			this.ApplyTitleSetting(valueAxis,
				delegate(TitleSettings settings)
				{
					settings.Angle = this.ValueAxisTitleAngle;
				});
			
			valueAxis.MajorStroke = this.ValueAxisMajorStroke;
			valueAxis.MajorStrokeThickness = this.ValueAxisMajorStrokeThickness;
			valueAxis.MinorStroke = this.ValueAxisMinorStroke;
			valueAxis.MinorStrokeThickness = this.ValueAxisMinorStrokeThickness;
			valueAxis.Stroke = this.ValueAxisStroke;
			valueAxis.StrokeThickness = this.ValueAxisStrokeThickness;
			valueAxis.Strip = this.ValueAxisStrip;
			valueAxis.TickLength = this.ValueAxisTickLength;
			valueAxis.TickStroke = this.ValueAxisTickStroke;
			valueAxis.TickStrokeThickness = this.ValueAxisTickStrokeThickness;

			

			
			
			
				// As on the angle axis, the title goes only to the chart's own value axis,
				// compared by reference. The format and format specifiers that follow apply to any
				// axis passed in.
				if (valueAxis == this.GetValueAxis())
					valueAxis.Title = this.ValueAxisTitle;

						valueAxis.LabelFormat = this.ValueAxisLabelFormat;
						valueAxis.LabelFormatSpecifiers = this.ValueAxisLabelFormatSpecifiers;
						
			
						
			
						
						
			
						
						
						
			this.InitializeValueAxisOverridePlatform(valueAxis);
		}


		/// <summary>
		/// Sets per-platform properties on the axes of the current chart.
		/// </summary>
		protected override void InitializeAxes()
		{
			// The base axes initialization runs first, then the angle axis and then the value axis
			// receive all stored settings. This is the bulk path, while OnPropertyUpdated handles
			// one change at a time.
			base.InitializeAxes();

			this.InitializeAngleAxis(this.GetAngleAxis());
			this.InitializeValueAxis(this.GetValueAxis());
		}



		/// <summary>
		/// Runs an action against an axis's label settings and guarantees that they exist and are
		/// writable first. A null axis makes the whole call a no-op. Missing settings are created
		/// and seeded with the axis's own default angle, margins, alignments and location before
		/// the action overrides one of them. Frozen settings are replaced by a clone before the
		/// action runs.
		/// </summary>
		protected virtual void ApplyLabelSetting(Axis axis, System.Action<AxisLabelSettings> action)
		{
			if (axis == null)
				return;

			if (axis.LabelSettings == null)
			{
				axis.LabelSettings = new AxisLabelSettings();
				axis.LabelSettings.Angle = axis.GetDefaultLabelSettingsAngle();
				// The margin is assembled from four per-side defaults in the Thickness order left,
				// top, right, bottom. Swapping any two of these arguments would shift the labels
				// on the wrong side.
				axis.LabelSettings.Margin = new Thickness(
					axis.GetDefaultLabelSettingsLeftMargin(),
					axis.GetDefaultLabelSettingsTopMargin(),
					axis.GetDefaultLabelSettingsRightMargin(),
					axis.GetDefaultLabelSettingsBottomMargin());
				axis.LabelSettings.HorizontalAlignment = axis.GetDefaultLabelSettingsHorizontalAlignment();
				axis.LabelSettings.Location = axis.GetDefaultLabelSettingsLocation();
				axis.LabelSettings.VerticalAlignment = axis.GetDefaultLabelSettingsVerticalAlignment();
			}

			// A frozen instance is not modified. Its clone is assigned back to the axis first, so
			// the action below writes to the replacement now held by axis.LabelSettings.
			if (axis.LabelSettings.IsFrozen)
				axis.LabelSettings = axis.LabelSettings.Clone() as AxisLabelSettings;

			action(axis.LabelSettings);
		}

		/// <summary>
		/// Applies the specified action to the title settings of the axis, creating or unfreezing them first.
		/// </summary>
		/// <param name="axis"></param>
		/// <param name="action"></param>
		protected virtual void ApplyTitleSetting(Axis axis, System.Action<TitleSettings> action)
		{
			// A null axis makes the whole call a no-op, so title updates made before a subclass
			// has built its axes are dropped rather than stored for later.
			if (axis == null)
				return;

			// New title settings start from the axis's own default margin, angle and alignments,
			// so the action only overrides the single property it is responsible for.
			if (axis.TitleSettings == null)
			{
				axis.TitleSettings = new TitleSettings();
				axis.TitleSettings.Margin = new Thickness(
					axis.GetDefaultTitleSettingsLeftMargin(),
					axis.GetDefaultTitleSettingsTopMargin(),
					axis.GetDefaultTitleSettingsRightMargin(),
					axis.GetDefaultTitleSettingsBottomMargin());
				axis.TitleSettings.Angle = axis.GetDefaultTitleSettingsAngle();
				axis.TitleSettings.HorizontalAlignment = axis.GetDefaultTitleSettingsHorizontalAlignment();
				axis.TitleSettings.VerticalAlignment = axis.GetDefaultTitleSettingsVerticalAlignment();
			}

			// As with label settings, a frozen TitleSettings is swapped for a clone before the
			// action runs, and the action writes to that clone through axis.TitleSettings.
			if (axis.TitleSettings.IsFrozen)
				axis.TitleSettings = axis.TitleSettings.Clone() as TitleSettings;

			action(axis.TitleSettings);
		}

		#endregion // Initialization
			#region Property Updates

		/// <summary>
		/// Handles a change to one axis property by name, after the base class has had its turn.
		/// Names with no case here fall through without action at this level. That includes the
		/// font, foreground, margin, padding, opacity and decoration names, which
		/// PropertyUpdatedOverridePlatform handles.
		/// </summary>
		protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			base.OnPropertyUpdated(propertyName, oldValue, newValue);

			switch (propertyName)
			{

				// The label angle, alignment, visibility and extent cases go through
				// OnAngleAxisLabel or OnValueAxisLabel. The write therefore lands in the axis's
				// AxisLabelSettings, created or cloned as needed, rather than on the axis itself.
				case AngleAxisLabelAnglePropertyName:
				{
					this.OnAngleAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.Angle = this.AngleAxisLabelAngle;
						
					});

					break;
				}
				case ValueAxisLabelAnglePropertyName:
				{
					this.OnValueAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.Angle = this.ValueAxisLabelAngle;
						
					});

					break;
				}
				case AngleAxisLabelHorizontalAlignmentPropertyName:
				{
					this.OnAngleAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.HorizontalAlignment = this.AngleAxisLabelHorizontalAlignment;
						
					});

					break;
				}
				case ValueAxisLabelHorizontalAlignmentPropertyName:
				{
					this.OnValueAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.HorizontalAlignment = this.ValueAxisLabelHorizontalAlignment;
						
					});

					break;
				}
				case AngleAxisLabelVerticalAlignmentPropertyName:
				{
					this.OnAngleAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.VerticalAlignment = this.AngleAxisLabelVerticalAlignment;
						
					});

					break;
				}
				case ValueAxisLabelVerticalAlignmentPropertyName:
				{
					this.OnValueAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.VerticalAlignment = this.ValueAxisLabelVerticalAlignment;
						
					});

					break;
				}
				case AngleAxisLabelVisibilityPropertyName:
				{
					this.OnAngleAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.Visibility = this.AngleAxisLabelVisibility;
						
					});

					break;
				}
				case ValueAxisLabelVisibilityPropertyName:
				{
					this.OnValueAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.Visibility = this.ValueAxisLabelVisibility;
						
					});

					break;
				}
				// The label, format, title, stroke, tick, strip and inversion cases go through
				// OnAngleAxis or OnValueAxis and write straight onto the Axis object's own
				// properties.
				case AngleAxisLabelPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.Label = this.AngleAxisLabel;
						
					});

					break;
				}
				case ValueAxisLabelPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.Label = this.ValueAxisLabel;
						
					});

					break;
				}
				case AngleAxisLabelFormatPropertyName:
				{

						this.OnAngleAxis(delegate(Axis axis){
							
							axis.LabelFormat = this.AngleAxisLabelFormat;
							
						});

					break;
				}
				case AngleAxisLabelFormatSpecifiersPropertyName:
				{

						this.OnAngleAxis(delegate(Axis axis){
							
							axis.LabelFormatSpecifiers = this.AngleAxisLabelFormatSpecifiers;
							
						});

					break;
				}
				case ValueAxisLabelFormatPropertyName:
				{

						this.OnValueAxis(delegate(Axis axis){
							
							axis.LabelFormat = this.ValueAxisLabelFormat;
							
						});

					break;
				}
				case ValueAxisLabelFormatSpecifiersPropertyName:
				{

						this.OnValueAxis(delegate(Axis axis){
							
							axis.LabelFormatSpecifiers = this.ValueAxisLabelFormatSpecifiers;
							
						});

					break;
				}
				case AngleAxisTitleAnglePropertyName:
				{
					this.OnAngleAxisTitle(delegate(TitleSettings settings){
						
						settings.Angle = this.AngleAxisTitleAngle;
						
					});

					break;
				}
				case ValueAxisTitleAnglePropertyName:
				{
					this.OnValueAxisTitle(delegate(TitleSettings settings){
						
						settings.Angle = this.ValueAxisTitleAngle;
						
					});

					break;
				}
				case AngleAxisTitleAlignmentPropertyName:
				{
					this.OnAngleAxisTitle(delegate(TitleSettings settings){
						
						settings.HorizontalAlignment = this.AngleAxisTitleAlignment;
						
					});

					break;
				}
				case ValueAxisTitleAlignmentPropertyName:
				{
					this.OnValueAxisTitle(delegate(TitleSettings settings){
						
						settings.VerticalAlignment = this.ValueAxisTitleAlignment;
						
					});

					break;
				}
				case AngleAxisTitlePropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.Title = this.AngleAxisTitle;
						
					});

					break;
				}
				case ValueAxisTitlePropertyName:
				{

					// ValueAxisTitle is the one value-axis case that passes false for subCharts.
					// Overrides of OnValueAxis can use that to apply the title only to the main
					// axis.
					this.OnValueAxis(delegate(Axis axis){
						
						axis.Title = this.ValueAxisTitle;
						
					}, false);

					break;
				}
				case AngleAxisMajorStrokePropertyName:
				{

					// The property name is passed along here, and in the thickness case below, so
					// an override of the two-argument OnAngleAxis can react specifically to
					// major-stroke changes.
					this.OnAngleAxis(delegate(Axis axis){
						
						axis.MajorStroke = this.AngleAxisMajorStroke;
						
					}, propertyName);

					break;
				}
				case ValueAxisMajorStrokePropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.MajorStroke = this.ValueAxisMajorStroke;
						
					});

					break;
				}
				case AngleAxisMajorStrokeThicknessPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.MajorStrokeThickness = this.AngleAxisMajorStrokeThickness;
						
					}, propertyName);

					break;
				}
				case ValueAxisMajorStrokeThicknessPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.MajorStrokeThickness = this.ValueAxisMajorStrokeThickness;
						
					});

					break;
				}
				case AngleAxisMinorStrokePropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.MinorStroke = this.AngleAxisMinorStroke;
						
					});

					break;
				}
				case ValueAxisMinorStrokePropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.MinorStroke = this.ValueAxisMinorStroke;
						
					});

					break;
				}
				case AngleAxisMinorStrokeThicknessPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.MinorStrokeThickness = this.AngleAxisMinorStrokeThickness;
						
					});

					break;
				}
				case ValueAxisMinorStrokeThicknessPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.MinorStrokeThickness = this.ValueAxisMinorStrokeThickness;
						
					});

					break;
				}
				case AngleAxisTickLengthPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.TickLength = this.AngleAxisTickLength;
						
					});

					break;
				}
				case ValueAxisTickLengthPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.TickLength = this.ValueAxisTickLength;
						
					});

					break;
				}
				case AngleAxisTickStrokePropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.TickStroke = this.AngleAxisTickStroke;
						
					});

					break;
				}
				case ValueAxisTickStrokePropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.TickStroke = this.ValueAxisTickStroke;
						
					});

					break;
				}
				case AngleAxisTickStrokeThicknessPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.TickStrokeThickness = this.AngleAxisTickStrokeThickness;
						
					});

					break;
				}
				case ValueAxisTickStrokeThicknessPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.TickStrokeThickness = this.ValueAxisTickStrokeThickness;
						
					});

					break;
				}
				case AngleAxisStrokePropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.Stroke = this.AngleAxisStroke;
						
					});

					break;
				}
				case ValueAxisStrokePropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.Stroke = this.ValueAxisStroke;
						
					});

					break;
				}
				case AngleAxisStrokeThicknessPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.StrokeThickness = this.AngleAxisStrokeThickness;
						
					});

					break;
				}
				case ValueAxisStrokeThicknessPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.StrokeThickness = this.ValueAxisStrokeThickness;
						
					});

					break;
				}
				case AngleAxisExtentPropertyName:
				{
					this.OnAngleAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.Extent = this.AngleAxisExtent;
						
					});

					break;
				}
				case AngleAxisMaximumExtentPropertyName:
				{
					this.OnAngleAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.MaximumExtent = this.AngleAxisMaximumExtent;
						
					});

					break;
				}
				case AngleAxisMaximumExtentPercentagePropertyName:
				{
					this.OnAngleAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.MaximumExtentPercentage = this.AngleAxisMaximumExtentPercentage;
						
					});

					break;
				}
				case ValueAxisExtentPropertyName:
				{
					this.OnValueAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.Extent = this.ValueAxisExtent;
						
					});

					break;
				}
				case ValueAxisMaximumExtentPropertyName:
				{
					this.OnValueAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.MaximumExtent = this.ValueAxisMaximumExtent;
						
					});

					break;
				}
				case ValueAxisMaximumExtentPercentagePropertyName:
				{
					this.OnValueAxisLabel(delegate(AxisLabelSettings settings){
						
						settings.MaximumExtentPercentage = this.ValueAxisMaximumExtentPercentage;
						
					});

					break;
				}
				case AngleAxisStripPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.Strip = this.AngleAxisStrip;
						
					});

					break;
				}
				case ValueAxisStripPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.Strip = this.ValueAxisStrip;
						
					});

					break;
				}
				// IsInverted is written only in these two cases, not by the Initialize methods. An
				// inversion therefore reaches an axis when the property changes, and the
				// Get(Un)Scaled methods pick it up through the axis's IsInverted.
				case AngleAxisInvertedPropertyName:
				{

					this.OnAngleAxis(delegate(Axis axis){
						
						axis.IsInverted = this.AngleAxisInverted;
						
					});

					break;
				}
				case ValueAxisInvertedPropertyName:
				{

					this.OnValueAxis(delegate(Axis axis){
						
						axis.IsInverted = this.ValueAxisInverted;
						
					});

					break;
				}
				// Location changes are handed to dedicated methods because they do more than copy
				// a value: they also change the matching label alignment property.
				case ValueAxisLabelLocationPropertyName:
				{
					this.OnValueAxisLabelLocationChanged();
					break;
				}
				case AngleAxisLabelLocationPropertyName:
				{
					this.OnAngleAxisLabelLocationChanged();
					break;
				}
			}
		}

		/// <summary>
		/// Resolves the value-axis label location and picks a matching horizontal alignment before
		/// pushing the location. OutsideLeft and InsideRight get Right, and every other result gets
		/// Left. For example, Auto on a Financial domain resolves to OutsideRight, so the alignment
		/// becomes Left. Any alignment the user set earlier is overwritten each time this runs.
		/// </summary>
		internal void OnValueAxisLabelLocationChanged()
		{
			var location = this.Resolve(this.ValueAxisLabelLocation);
			if (location == AxisLabelsLocation.OutsideLeft ||
				location == AxisLabelsLocation.InsideRight)
			{
				// This goes through the public, virtual property setter, which raises its own
				// update. Its case sends HorizontalAlignment to the label settings before this
				// method writes the Location.
				this.ValueAxisLabelHorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			}
			else
			{
				this.ValueAxisLabelHorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			}
			this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
			{
				settings.Location = location;
			});
		}

		/// <summary>
		/// The angle-axis counterpart: OutsideBottom and InsideBottom give Top vertical alignment,
		/// and OutsideTop and InsideTop give Bottom. For example, Auto resolves to OutsideBottom
		/// and so to Top, matching the field's default. The alignment setter raises its own update,
		/// and then the location is written.
		/// </summary>
		internal void OnAngleAxisLabelLocationChanged()
		{
			var location = this.Resolve(this.AngleAxisLabelLocation);
			if (location == AxisLabelsLocation.OutsideBottom ||
				location == AxisLabelsLocation.InsideBottom)
			{
				this.AngleAxisLabelVerticalAlignment = System.Windows.VerticalAlignment.Top;
			}
			else
			{
				this.AngleAxisLabelVerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			}
			this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
			{
				settings.Location = location;
			});
		}

		/// <summary>
		/// Maps the four explicit value-axis locations one to one onto AxisLabelsLocation. Any
		/// other value, that is Auto, depends on DomainType: Financial gives OutsideRight, and all
		/// other domains give OutsideLeft.
		/// </summary>
		internal AxisLabelsLocation Resolve(ValueAxisLabelLocation location)
		{
			if (location == ValueAxisLabelLocation.OutsideLeft)
				return AxisLabelsLocation.OutsideLeft;
			if (location == ValueAxisLabelLocation.OutsideRight)
				return AxisLabelsLocation.OutsideRight;
			if (location == ValueAxisLabelLocation.InsideRight)
				return AxisLabelsLocation.InsideRight;
			if (location == ValueAxisLabelLocation.InsideLeft)
				return AxisLabelsLocation.InsideLeft;

			// it's auto ...
			if (this.DomainType == DomainType.Financial)
				return AxisLabelsLocation.OutsideRight;

			return AxisLabelsLocation.OutsideLeft;
		}

		/// <summary>
		/// Maps the four explicit angle-axis locations one to one onto AxisLabelsLocation. Any
		/// other value, that is Auto, gives OutsideBottom regardless of domain type.
		/// </summary>
		internal AxisLabelsLocation Resolve(AngleAxisLabelLocation location)
		{
			if (location == AngleAxisLabelLocation.OutsideBottom)
				return AxisLabelsLocation.OutsideBottom;
			if (location == AngleAxisLabelLocation.OutsideTop)
				return AxisLabelsLocation.OutsideTop;
			if (location == AngleAxisLabelLocation.InsideBottom)
				return AxisLabelsLocation.InsideBottom;
			if (location == AngleAxisLabelLocation.InsideTop)
				return AxisLabelsLocation.InsideTop;

			// it's auto ...
			return AxisLabelsLocation.OutsideBottom;
		}
		#endregion // Property Updates
			#region Property Accessors

		/// <summary>
		/// The label is typed object, so the setter's != compares references. Two boxed copies of
		/// an equal value, or two equal strings held as object, count as a change and raise an
		/// update. The OnPropertyUpdated case copies the label onto the axis's Label property.
		/// </summary>
		public object AngleAxisLabel
		{
			get
			{
				return this._AngleAxisLabel;
			}
			set
			{
				var oldValue = this.AngleAxisLabel;

				if ( value != oldValue )
				{
					this._AngleAxisLabel = value;

					this.OnPropertyUpdated(AngleAxisLabelPropertyName, oldValue, this.AngleAxisLabel);
				}
			}
		}
		/// <summary>
		/// Same reference comparison as AngleAxisLabel. The change reaches the value axis through
		/// OnValueAxis with subCharts left at true.
		/// </summary>
		public object ValueAxisLabel
		{
			get
			{
				return this._ValueAxisLabel;
			}
			set
			{
				var oldValue = this.ValueAxisLabel;

				if ( value != oldValue )
				{
					this._ValueAxisLabel = value;

					this.OnPropertyUpdated(ValueAxisLabelPropertyName, oldValue, this.ValueAxisLabel);
				}
			}
		}
		/// <summary>
		/// Brushes are compared by reference. Assigning a new brush of the same colour raises an
		/// update, while changing a brush already assigned does not go through this setter. The
		/// change is routed with its property name to the two-argument OnAngleAxis.
		/// </summary>
		public System.Windows.Media.Brush AngleAxisMajorStroke
		{
			get
			{
				return this._AngleAxisMajorStroke;
			}
			set
			{
				var oldValue = this.AngleAxisMajorStroke;

				if ( value != oldValue )
				{
					this._AngleAxisMajorStroke = value;

					this.OnPropertyUpdated(AngleAxisMajorStrokePropertyName, oldValue, this.AngleAxisMajorStroke);
				}
			}
		}
		/// <summary>
		/// Same brush reference check. The value-axis case uses the one-argument OnValueAxis, so it
		/// carries no property name.
		/// </summary>
		public System.Windows.Media.Brush ValueAxisMajorStroke
		{
			get
			{
				return this._ValueAxisMajorStroke;
			}
			set
			{
				var oldValue = this.ValueAxisMajorStroke;

				if ( value != oldValue )
				{
					this._ValueAxisMajorStroke = value;

					this.OnPropertyUpdated(ValueAxisMajorStrokePropertyName, oldValue, this.ValueAxisMajorStroke);
				}
			}
		}
		/// <summary>
		/// Doubles compare by value. Assigning the current thickness again does nothing, while any
		/// other number, NaN included, raises an update that writes MajorStrokeThickness on the
		/// angle axis.
		/// </summary>
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double AngleAxisMajorStrokeThickness
		{
			get
			{
				return this._AngleAxisMajorStrokeThickness;
			}
			set
			{
				var oldValue = this.AngleAxisMajorStrokeThickness;

				if ( value != oldValue )
				{
					this._AngleAxisMajorStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisMajorStrokeThicknessPropertyName, oldValue, this.AngleAxisMajorStrokeThickness);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double ValueAxisMajorStrokeThickness
		{
			get
			{
				return this._ValueAxisMajorStrokeThickness;
			}
			set
			{
				var oldValue = this.ValueAxisMajorStrokeThickness;

				if ( value != oldValue )
				{
					this._ValueAxisMajorStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisMajorStrokeThicknessPropertyName, oldValue, this.ValueAxisMajorStrokeThickness);
				}
			}
		}
		/// <summary>
		/// Minor stroke thickness reaches the axis directly through OnAngleAxis. It is not stored
		/// in label or title settings.
		/// </summary>
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double AngleAxisMinorStrokeThickness
		{
			get
			{
				return this._AngleAxisMinorStrokeThickness;
			}
			set
			{
				var oldValue = this.AngleAxisMinorStrokeThickness;

				if ( value != oldValue )
				{
					this._AngleAxisMinorStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisMinorStrokeThicknessPropertyName, oldValue, this.AngleAxisMinorStrokeThickness);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double ValueAxisMinorStrokeThickness
		{
			get
			{
				return this._ValueAxisMinorStrokeThickness;
			}
			set
			{
				var oldValue = this.ValueAxisMinorStrokeThickness;

				if ( value != oldValue )
				{
					this._ValueAxisMinorStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisMinorStrokeThicknessPropertyName, oldValue, this.ValueAxisMinorStrokeThickness);
				}
			}
		}
		/// <summary>
		/// Strip brushes are compared by reference and written to the axis's Strip property, both
		/// here on change and in the Initialize methods.
		/// </summary>
		public System.Windows.Media.Brush AngleAxisStrip
		{
			get
			{
				return this._AngleAxisStrip;
			}
			set
			{
				var oldValue = this.AngleAxisStrip;

				if ( value != oldValue )
				{
					this._AngleAxisStrip = value;

					this.OnPropertyUpdated(AngleAxisStripPropertyName, oldValue, this.AngleAxisStrip);
				}
			}
		}
		public System.Windows.Media.Brush ValueAxisStrip
		{
			get
			{
				return this._ValueAxisStrip;
			}
			set
			{
				var oldValue = this.ValueAxisStrip;

				if ( value != oldValue )
				{
					this._ValueAxisStrip = value;

					this.OnPropertyUpdated(ValueAxisStripPropertyName, oldValue, this.ValueAxisStrip);
				}
			}
		}
		public System.Windows.Media.Brush AngleAxisStroke
		{
			get
			{
				return this._AngleAxisStroke;
			}
			set
			{
				var oldValue = this.AngleAxisStroke;

				if ( value != oldValue )
				{
					this._AngleAxisStroke = value;

					this.OnPropertyUpdated(AngleAxisStrokePropertyName, oldValue, this.AngleAxisStroke);
				}
			}
		}
		public System.Windows.Media.Brush ValueAxisStroke
		{
			get
			{
				return this._ValueAxisStroke;
			}
			set
			{
				var oldValue = this.ValueAxisStroke;

				if ( value != oldValue )
				{
					this._ValueAxisStroke = value;

					this.OnPropertyUpdated(ValueAxisStrokePropertyName, oldValue, this.ValueAxisStroke);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double AngleAxisStrokeThickness
		{
			get
			{
				return this._AngleAxisStrokeThickness;
			}
			set
			{
				var oldValue = this.AngleAxisStrokeThickness;

				if ( value != oldValue )
				{
					this._AngleAxisStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisStrokeThicknessPropertyName, oldValue, this.AngleAxisStrokeThickness);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double ValueAxisStrokeThickness
		{
			get
			{
				return this._ValueAxisStrokeThickness;
			}
			set
			{
				var oldValue = this.ValueAxisStrokeThickness;

				if ( value != oldValue )
				{
					this._ValueAxisStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisStrokeThicknessPropertyName, oldValue, this.ValueAxisStrokeThickness);
				}
			}
		}
		/// <summary>
		/// The runtime default comes from the field initializer DeviceUtils.ToPixelUnits(8). A
		/// change is written to TickLength on the angle axis.
		/// </summary>
		[Synetors.Shared.WidgetDefaultNumber(8)]
		[Synetors.Shared.TreatAsDP]
		public double AngleAxisTickLength
		{
			get
			{
				return this._AngleAxisTickLength;
			}
			set
			{
				var oldValue = this.AngleAxisTickLength;

				if ( value != oldValue )
				{
					this._AngleAxisTickLength = value;

					this.OnPropertyUpdated(AngleAxisTickLengthPropertyName, oldValue, this.AngleAxisTickLength);
				}
			}
		}
		/// <summary>
		/// The value-axis tick length starts at 0. A change is written to TickLength on the value
		/// axis through the default subCharts path.
		/// </summary>
		[Synetors.Shared.WidgetDefaultNumber(0)]
		[Synetors.Shared.TreatAsDP]
		public double ValueAxisTickLength
		{
			get
			{
				return this._ValueAxisTickLength;
			}
			set
			{
				var oldValue = this.ValueAxisTickLength;

				if ( value != oldValue )
				{
					this._ValueAxisTickLength = value;

					this.OnPropertyUpdated(ValueAxisTickLengthPropertyName, oldValue, this.ValueAxisTickLength);
				}
			}
		}
		public System.Windows.Media.Brush AngleAxisTickStroke
		{
			get
			{
				return this._AngleAxisTickStroke;
			}
			set
			{
				var oldValue = this.AngleAxisTickStroke;

				if ( value != oldValue )
				{
					this._AngleAxisTickStroke = value;

					this.OnPropertyUpdated(AngleAxisTickStrokePropertyName, oldValue, this.AngleAxisTickStroke);
				}
			}
		}
		public System.Windows.Media.Brush ValueAxisTickStroke
		{
			get
			{
				return this._ValueAxisTickStroke;
			}
			set
			{
				var oldValue = this.ValueAxisTickStroke;

				if ( value != oldValue )
				{
					this._ValueAxisTickStroke = value;

					this.OnPropertyUpdated(ValueAxisTickStrokePropertyName, oldValue, this.ValueAxisTickStroke);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double AngleAxisTickStrokeThickness
		{
			get
			{
				return this._AngleAxisTickStrokeThickness;
			}
			set
			{
				var oldValue = this.AngleAxisTickStrokeThickness;

				if ( value != oldValue )
				{
					this._AngleAxisTickStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisTickStrokeThicknessPropertyName, oldValue, this.AngleAxisTickStrokeThickness);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(1)]
		public double ValueAxisTickStrokeThickness
		{
			get
			{
				return this._ValueAxisTickStrokeThickness;
			}
			set
			{
				var oldValue = this.ValueAxisTickStrokeThickness;

				if ( value != oldValue )
				{
					this._ValueAxisTickStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisTickStrokeThicknessPropertyName, oldValue, this.ValueAxisTickStrokeThickness);
				}
			}
		}
		/// <summary>
		/// Strings compare by content with !=, so assigning an equal string raises no update. A
		/// change goes to the angle axis's Title through OnAngleAxis.
		/// </summary>
		public string AngleAxisTitle
		{
			get
			{
				return this._AngleAxisTitle;
			}
			set
			{
				var oldValue = this.AngleAxisTitle;

				if ( value != oldValue )
				{
					this._AngleAxisTitle = value;

					this.OnPropertyUpdated(AngleAxisTitlePropertyName, oldValue, this.AngleAxisTitle);
				}
			}
		}
		/// <summary>
		/// Changes are routed through OnValueAxis with subCharts false. That differs from
		/// InitializeValueAxis, which sets the title only after a reference check against
		/// GetValueAxis.
		/// </summary>
		public string ValueAxisTitle
		{
			get
			{
				return this._ValueAxisTitle;
			}
			set
			{
				var oldValue = this.ValueAxisTitle;

				if ( value != oldValue )
				{
					this._ValueAxisTitle = value;

					this.OnPropertyUpdated(ValueAxisTitlePropertyName, oldValue, this.ValueAxisTitle);
				}
			}
		}
		public System.Windows.Media.Brush AngleAxisMinorStroke
		{
			get
			{
				return this._AngleAxisMinorStroke;
			}
			set
			{
				var oldValue = this.AngleAxisMinorStroke;

				if ( value != oldValue )
				{
					this._AngleAxisMinorStroke = value;

					this.OnPropertyUpdated(AngleAxisMinorStrokePropertyName, oldValue, this.AngleAxisMinorStroke);
				}
			}
		}
		public System.Windows.Media.Brush ValueAxisMinorStroke
		{
			get
			{
				return this._ValueAxisMinorStroke;
			}
			set
			{
				var oldValue = this.ValueAxisMinorStroke;

				if ( value != oldValue )
				{
					this._ValueAxisMinorStroke = value;

					this.OnPropertyUpdated(ValueAxisMinorStrokePropertyName, oldValue, this.ValueAxisMinorStroke);
				}
			}
		}
		/// <summary>
		/// The label angle is written into the angle axis's AxisLabelSettings.Angle. At
		/// initialization it is written twice, once in InitializeAngleAxis and again in the
		/// platform method.
		/// </summary>
		public double AngleAxisLabelAngle
		{
			get
			{
				return this._AngleAxisLabelAngle;
			}
			set
			{
				var oldValue = this.AngleAxisLabelAngle;

				if ( value != oldValue )
				{
					this._AngleAxisLabelAngle = value;

					this.OnPropertyUpdated(AngleAxisLabelAnglePropertyName, oldValue, this.AngleAxisLabelAngle);
				}
			}
		}
		public double ValueAxisLabelAngle
		{
			get
			{
				return this._ValueAxisLabelAngle;
			}
			set
			{
				var oldValue = this.ValueAxisLabelAngle;

				if ( value != oldValue )
				{
					this._ValueAxisLabelAngle = value;

					this.OnPropertyUpdated(ValueAxisLabelAnglePropertyName, oldValue, this.ValueAxisLabelAngle);
				}
			}
		}
		/// <summary>
		/// The extent is written into AxisLabelSettings.Extent. Initialization writes it only when
		/// it differs from the value already in the settings.
		/// </summary>
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(50)]
		public double AngleAxisExtent
		{
			get
			{
				return this._AngleAxisExtent;
			}
			set
			{
				var oldValue = this.AngleAxisExtent;

				if ( value != oldValue )
				{
					this._AngleAxisExtent = value;

					this.OnPropertyUpdated(AngleAxisExtentPropertyName, oldValue, this.AngleAxisExtent);
				}
			}
		}
		/// <summary>
		/// Because the default is NaN and NaN != NaN holds, setting NaN when the value is already
		/// NaN still passes the check and pushes NaN into the label settings again.
		/// </summary>
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(double.NaN)]
		public double AngleAxisMaximumExtent
		{
			get
			{
				return this._AngleAxisMaximumExtent;
			}
			set
			{
				var oldValue = this.AngleAxisMaximumExtent;

				if ( value != oldValue )
				{
					this._AngleAxisMaximumExtent = value;

					this.OnPropertyUpdated(AngleAxisMaximumExtentPropertyName, oldValue, this.AngleAxisMaximumExtent);
				}
			}
		}
		/// <summary>
		/// Behaves like AngleAxisMaximumExtent, including the repeated update when NaN is assigned
		/// over NaN, but feeds MaximumExtentPercentage.
		/// </summary>
		[Synetors.Shared.WidgetDefaultNumber(double.NaN)]
		public double AngleAxisMaximumExtentPercentage
		{
			get
			{
				return this._AngleAxisMaximumExtentPercentage;
			}
			set
			{
				var oldValue = this.AngleAxisMaximumExtentPercentage;

				if ( value != oldValue )
				{
					this._AngleAxisMaximumExtentPercentage = value;

					this.OnPropertyUpdated(AngleAxisMaximumExtentPercentagePropertyName, oldValue, this.AngleAxisMaximumExtentPercentage);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(50)]
		public double ValueAxisExtent
		{
			get
			{
				return this._ValueAxisExtent;
			}
			set
			{
				var oldValue = this.ValueAxisExtent;

				if ( value != oldValue )
				{
					this._ValueAxisExtent = value;

					this.OnPropertyUpdated(ValueAxisExtentPropertyName, oldValue, this.ValueAxisExtent);
				}
			}
		}
		[Synetors.Shared.TreatAsDP]
		[Synetors.Shared.WidgetDefaultNumber(double.NaN)]
		public double ValueAxisMaximumExtent
		{
			get
			{
				return this._ValueAxisMaximumExtent;
			}
			set
			{
				var oldValue = this.ValueAxisMaximumExtent;

				if ( value != oldValue )
				{
					this._ValueAxisMaximumExtent = value;

					this.OnPropertyUpdated(ValueAxisMaximumExtentPropertyName, oldValue, this.ValueAxisMaximumExtent);
				}
			}
		}
		[Synetors.Shared.WidgetDefaultNumber(double.NaN)]
		public double ValueAxisMaximumExtentPercentage
		{
			get
			{
				return this._ValueAxisMaximumExtentPercentage;
			}
			set
			{
				var oldValue = this.ValueAxisMaximumExtentPercentage;

				if ( value != oldValue )
				{
					this._ValueAxisMaximumExtentPercentage = value;

					this.OnPropertyUpdated(ValueAxisMaximumExtentPercentagePropertyName, oldValue, this.ValueAxisMaximumExtentPercentage);
				}
			}
		}
		/// <summary>
		/// The title angle is written into TitleSettings.Angle, creating or cloning the title
		/// settings first when necessary.
		/// </summary>
		[Synetors.Shared.WidgetDefaultNumber(0)]
		public double AngleAxisTitleAngle
		{
			get
			{
				return this._AngleAxisTitleAngle;
			}
			set
			{
				var oldValue = this.AngleAxisTitleAngle;

				if ( value != oldValue )
				{
					this._AngleAxisTitleAngle = value;

					this.OnPropertyUpdated(AngleAxisTitleAnglePropertyName, oldValue, this.AngleAxisTitleAngle);
				}
			}
		}
		[Synetors.Shared.WidgetDefaultNumber(-90)]
		public double ValueAxisTitleAngle
		{
			get
			{
				return this._ValueAxisTitleAngle;
			}
			set
			{
				var oldValue = this.ValueAxisTitleAngle;

				if ( value != oldValue )
				{
					this._ValueAxisTitleAngle = value;

					this.OnPropertyUpdated(ValueAxisTitleAnglePropertyName, oldValue, this.ValueAxisTitleAngle);
				}
			}
		}
		/// <summary>
		/// Only OnPropertyUpdated copies this flag to the axis. The angle scaling helpers then read
		/// it back from the axis, not from this property.
		/// </summary>
		public bool AngleAxisInverted
		{
			get
			{
				return this._AngleAxisInverted;
			}
			set
			{
				var oldValue = this.AngleAxisInverted;

				if ( value != oldValue )
				{
					this._AngleAxisInverted = value;

					this.OnPropertyUpdated(AngleAxisInvertedPropertyName, oldValue, this.AngleAxisInverted);
				}
			}
		}
		public bool ValueAxisInverted
		{
			get
			{
				return this._ValueAxisInverted;
			}
			set
			{
				var oldValue = this.ValueAxisInverted;

				if ( value != oldValue )
				{
					this._ValueAxisInverted = value;

					this.OnPropertyUpdated(ValueAxisInvertedPropertyName, oldValue, this.ValueAxisInverted);
				}
			}
		}
		[Synetors.Shared.WidgetDefaultString("center")]
		public System.Windows.HorizontalAlignment AngleAxisTitleAlignment
		{
			get
			{
				return this._AngleAxisTitleAlignment;
			}
			set
			{
				var oldValue = this.AngleAxisTitleAlignment;

				if ( value != oldValue )
				{
					this._AngleAxisTitleAlignment = value;

					this.OnPropertyUpdated(AngleAxisTitleAlignmentPropertyName, oldValue, this.AngleAxisTitleAlignment);
				}
			}
		}
		[Synetors.Shared.WidgetDefaultString("center")]
		public System.Windows.VerticalAlignment ValueAxisTitleAlignment
		{
			get
			{
				return this._ValueAxisTitleAlignment;
			}
			set
			{
				var oldValue = this.ValueAxisTitleAlignment;

				if ( value != oldValue )
				{
					this._ValueAxisTitleAlignment = value;

					this.OnPropertyUpdated(ValueAxisTitleAlignmentPropertyName, oldValue, this.ValueAxisTitleAlignment);
				}
			}
		}
		/// <summary>
		/// Written into the angle axis's label settings. It is not changed automatically; only the
		/// vertical alignment follows the angle-axis label location.
		/// </summary>
		[Synetors.Shared.WidgetDefaultString("center")]
		public System.Windows.HorizontalAlignment AngleAxisLabelHorizontalAlignment
		{
			get
			{
				return this._AngleAxisLabelHorizontalAlignment;
			}
			set
			{
				var oldValue = this.AngleAxisLabelHorizontalAlignment;

				if ( value != oldValue )
				{
					this._AngleAxisLabelHorizontalAlignment = value;

					this.OnPropertyUpdated(AngleAxisLabelHorizontalAlignmentPropertyName, oldValue, this.AngleAxisLabelHorizontalAlignment);
				}
			}
		}
		/// <summary>
		/// Virtual because OnValueAxisLabelLocationChanged assigns through this property. An
		/// override's setter therefore sees the automatic Left/Right choice, and the update that
		/// pushes it depends on that setter calling OnPropertyUpdated.
		/// </summary>
		[Synetors.Shared.WidgetDefaultString("right")]
		public virtual System.Windows.HorizontalAlignment ValueAxisLabelHorizontalAlignment
		{
			get
			{
				return this._ValueAxisLabelHorizontalAlignment;
			}
			set
			{
				var oldValue = this.ValueAxisLabelHorizontalAlignment;

				if ( value != oldValue )
				{
					this._ValueAxisLabelHorizontalAlignment = value;

					this.OnPropertyUpdated(ValueAxisLabelHorizontalAlignmentPropertyName, oldValue, this.ValueAxisLabelHorizontalAlignment);
				}
			}
		}
		/// <summary>
		/// Besides direct assignment, OnAngleAxisLabelLocationChanged sets this to Top or Bottom
		/// whenever the angle-axis label location changes.
		/// </summary>
		[Synetors.Shared.WidgetDefaultString("top")]
		public System.Windows.VerticalAlignment AngleAxisLabelVerticalAlignment
		{
			get
			{
				return this._AngleAxisLabelVerticalAlignment;
			}
			set
			{
				var oldValue = this.AngleAxisLabelVerticalAlignment;

				if ( value != oldValue )
				{
					this._AngleAxisLabelVerticalAlignment = value;

					this.OnPropertyUpdated(AngleAxisLabelVerticalAlignmentPropertyName, oldValue, this.AngleAxisLabelVerticalAlignment);
				}
			}
		}
		[Synetors.Shared.WidgetDefaultString("center")]
		public System.Windows.VerticalAlignment ValueAxisLabelVerticalAlignment
		{
			get
			{
				return this._ValueAxisLabelVerticalAlignment;
			}
			set
			{
				var oldValue = this.ValueAxisLabelVerticalAlignment;

				if ( value != oldValue )
				{
					this._ValueAxisLabelVerticalAlignment = value;

					this.OnPropertyUpdated(ValueAxisLabelVerticalAlignmentPropertyName, oldValue, this.ValueAxisLabelVerticalAlignment);
				}
			}
		}
		/// <summary>
		/// The default Visible comes from the enum's zero value. A change is written into the label
		/// settings' Visibility.
		/// </summary>
		public System.Windows.Visibility AngleAxisLabelVisibility
		{
			get
			{
				return this._AngleAxisLabelVisibility;
			}
			set
			{
				var oldValue = this.AngleAxisLabelVisibility;

				if ( value != oldValue )
				{
					this._AngleAxisLabelVisibility = value;

					this.OnPropertyUpdated(AngleAxisLabelVisibilityPropertyName, oldValue, this.AngleAxisLabelVisibility);
				}
			}
		}
		public System.Windows.Visibility ValueAxisLabelVisibility
		{
			get
			{
				return this._ValueAxisLabelVisibility;
			}
			set
			{
				var oldValue = this.ValueAxisLabelVisibility;

				if ( value != oldValue )
				{
					this._ValueAxisLabelVisibility = value;

					this.OnPropertyUpdated(ValueAxisLabelVisibilityPropertyName, oldValue, this.ValueAxisLabelVisibility);
				}
			}
		}

		/// <summary>
		/// Virtual. When the setter raises its update, OnValueAxisLabelLocationChanged resolves the
		/// new value, adjusts the horizontal alignment and writes the resolved location into the
		/// value axis's label settings.
		/// </summary>
		[Synetors.Shared.WidgetDefaultString("auto")]
		public virtual ValueAxisLabelLocation ValueAxisLabelLocation
		{
			get
			{
				return this._ValueAxisLabelLocation;
			}
			set
			{
				var oldValue = this.ValueAxisLabelLocation;

				if ( value != oldValue )
				{
					this._ValueAxisLabelLocation = value;

					this.OnPropertyUpdated(ValueAxisLabelLocationPropertyName, oldValue, this.ValueAxisLabelLocation);
				}
			}
		}

		/// <summary>
		/// Virtual. A change triggers OnAngleAxisLabelLocationChanged, which resolves Auto to
		/// OutsideBottom, sets the vertical alignment and writes the location.
		/// </summary>
		[Synetors.Shared.WidgetDefaultString("auto")]
		public virtual AngleAxisLabelLocation AngleAxisLabelLocation
		{
			get
			{
				return this._AngleAxisLabelLocation;
			}
			set
			{
				var oldValue = this.AngleAxisLabelLocation;

				if ( value != oldValue )
				{
					this._AngleAxisLabelLocation = value;

					this.OnPropertyUpdated(AngleAxisLabelLocationPropertyName, oldValue, this.AngleAxisLabelLocation);
				}
			}
		}
		/// <summary>
		/// The setter reads and writes the backing field directly, with the same effect as the
		/// other setters. Strings compare by content, so only a different text raises the
		/// LabelFormat update on the angle axis.
		/// </summary>
		public string AngleAxisLabelFormat
		{
			get
			{
				return this._AngleAxisLabelFormat;
			}
			set
			{
				string oldValue = this._AngleAxisLabelFormat;

				if ( value != oldValue )
				{
					this._AngleAxisLabelFormat = value;

					this.OnPropertyUpdated(AngleAxisLabelFormatPropertyName, oldValue, this._AngleAxisLabelFormat);
				}
			}
		}

		/// <summary>
		/// Arrays compare by reference. Replace the whole array to push new specifiers to the axis,
		/// because changing an element of the stored array goes unnoticed.
		/// </summary>
		[Synetors.Shared.JsonAPITreatAsCollection("FormatSpecifier")]
		[Synetors.Shared.JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
		public object[] AngleAxisLabelFormatSpecifiers
		{
			get
			{
				return this._AngleAxisLabelFormatSpecifiers;
			}
			set
			{
				object[] oldValue = this._AngleAxisLabelFormatSpecifiers;

				if ( value != oldValue )
				{
					this._AngleAxisLabelFormatSpecifiers = value;

					this.OnPropertyUpdated(AngleAxisLabelFormatSpecifiersPropertyName, oldValue, this._AngleAxisLabelFormatSpecifiers);
				}
			}
		}

		public string ValueAxisLabelFormat
		{
			get
			{
				return this._ValueAxisLabelFormat;
			}
			set
			{
				string oldValue = this._ValueAxisLabelFormat;

				if ( value != oldValue )
				{
					this._ValueAxisLabelFormat = value;

					this.OnPropertyUpdated(ValueAxisLabelFormatPropertyName, oldValue, this._ValueAxisLabelFormat);
				}
			}
		}

		/// <summary>
		/// The same reference rule applies to the value axis. The change is copied to
		/// LabelFormatSpecifiers on the value axis.
		/// </summary>
		[Synetors.Shared.JsonAPITreatAsCollection("FormatSpecifier")]
		[Synetors.Shared.JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
		public object[] ValueAxisLabelFormatSpecifiers
		{
			get
			{
				return this._ValueAxisLabelFormatSpecifiers;
			}
			set
			{
				object[] oldValue = this._ValueAxisLabelFormatSpecifiers;

				if ( value != oldValue )
				{
					this._ValueAxisLabelFormatSpecifiers = value;

					this.OnPropertyUpdated(ValueAxisLabelFormatSpecifiersPropertyName, oldValue, this._ValueAxisLabelFormatSpecifiers);
				}
			}
		}

		/// <summary>
		/// Writes the angle axis's label text styling and title styling, then the label Angle and
		/// Location again. Each property goes through its own ApplyLabelSetting or
		/// ApplyTitleSetting call, so every write gets the null, create and frozen checks. It runs
		/// last in InitializeAngleAxis, so its values override the earlier writes of the same
		/// properties.
		/// </summary>
		protected virtual void InitializeAngleAxisOverridePlatform(Axis AngleAxis)
		{
			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontFamily = this.AngleAxisLabelFontFamily;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontStretch = this.AngleAxisLabelFontStretch;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontStyle = this.AngleAxisLabelFontStyle;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontWeight = this.AngleAxisLabelFontWeight;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					// Initialization copies the user-set AngleAxisLabelForeground as is. Later
					// changes write ActualAngleAxisLabelForeground, the brush returned by
					// ResolvePossiblyTransparentBrush, into the same Foreground setting.
					settings.Foreground = this.AngleAxisLabelForeground;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Margin = this.AngleAxisLabelMargin;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Opacity = this.AngleAxisLabelOpacity;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Padding = this.AngleAxisLabelPadding;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.TextDecorations = this.AngleAxisLabelTextDecorations;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.TextWrapping = this.AngleAxisLabelTextWrapping;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontSize = this.AngleAxisLabelFontSize;
				});

			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Angle = this.AngleAxisLabelAngle;
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					// A null title font family is skipped here, so the axis keeps the family
					// already in its title settings.
					if (this.AngleAxisTitleFontFamily != null)
					{
						settings.FontFamily = this.AngleAxisTitleFontFamily;
					}
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					settings.FontStretch = this.AngleAxisTitleFontStretch;
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					settings.FontStyle = this.AngleAxisTitleFontStyle;
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					settings.FontWeight = this.AngleAxisTitleFontWeight;
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					settings.Foreground = this.AngleAxisTitleForeground;
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					settings.Margin = this.AngleAxisTitleMargin;
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					settings.Opacity = this.AngleAxisTitleOpacity;
				});

			this.ApplyTitleSetting(AngleAxis,
				delegate(TitleSettings settings)
				{
					settings.Angle = this.AngleAxisTitleAngle;
				});
	
			this.ApplyLabelSetting(AngleAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Location = this.Resolve(this.AngleAxisLabelLocation);
				});
		}

		/// <summary>
		/// Value-axis counterpart of the angle-axis platform initializer. It writes label text
		/// styling, Location and Angle into the label settings, then title styling into the title
		/// settings, each through a separate Apply call.
		/// </summary>
		protected virtual void InitializeValueAxisOverridePlatform(Axis ValueAxis)
		{
			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontFamily = this.ValueAxisLabelFontFamily;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontStretch = this.ValueAxisLabelFontStretch;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontStyle = this.ValueAxisLabelFontStyle;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontWeight = this.ValueAxisLabelFontWeight;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					// As on the angle axis, initialization copies the user-set brush, while later
					// updates use ActualValueAxisLabelForeground.
					settings.Foreground = this.ValueAxisLabelForeground;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Margin = this.ValueAxisLabelMargin;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Opacity = this.ValueAxisLabelOpacity;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Padding = this.ValueAxisLabelPadding;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.TextDecorations = this.ValueAxisLabelTextDecorations;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.TextWrapping = this.ValueAxisLabelTextWrapping;
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.FontSize = this.ValueAxisLabelFontSize;
				});
	
			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Location = this.Resolve(this.ValueAxisLabelLocation);
				});

			this.ApplyLabelSetting(ValueAxis,
				delegate(AxisLabelSettings settings)
				{
					settings.Angle = this.ValueAxisLabelAngle;
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					// A null family leaves the existing title font family in place, the same as on
					// the angle axis.
					if (this.ValueAxisTitleFontFamily != null)
					{
						settings.FontFamily = this.ValueAxisTitleFontFamily;
					}
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					settings.FontStretch = this.ValueAxisTitleFontStretch;
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					settings.FontStyle = this.ValueAxisTitleFontStyle;
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					settings.FontWeight = this.ValueAxisTitleFontWeight;
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					settings.Foreground = this.ValueAxisTitleForeground;
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					settings.Margin = this.ValueAxisTitleMargin;
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					settings.Opacity = this.ValueAxisTitleOpacity;
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					// Only a positive size is applied. For example, the field default of 0 leaves
					// the axis's own title font size in place. Later changes through
					// PropertyUpdatedOverridePlatform assign the size without this check.
					if (this.ValueAxisTitleFontSize > 0)
					{
						settings.FontSize = this.ValueAxisTitleFontSize;
					}
				});

			this.ApplyTitleSetting(ValueAxis,
				delegate(TitleSettings settings)
				{
					settings.Angle = this.ValueAxisTitleAngle;
				});
		}

		protected override void PropertyUpdatedOverride(string propertyName, Object oldValue, Object newValue)
		{
			// Adds nothing beyond the base behaviour. It is kept as an override point for
			// subclasses.
			base.PropertyUpdatedOverride(propertyName, oldValue, newValue);
		}

		/// <summary>
		/// Handles the text styling and foreground names after the base class has run: label and
		/// title fonts, margins, opacity, padding, decorations, wrapping and sizes. Each case
		/// writes one property into the label or title settings of one axis through
		/// OnAngleAxisLabel, OnValueAxisLabel, OnAngleAxisTitle or OnValueAxisTitle.
		/// </summary>
		protected override void PropertyUpdatedOverridePlatform(string propertyName, Object oldValue, Object newValue)
		{
			base.PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case AngleAxisLabelFontFamilyPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontFamily = this.AngleAxisLabelFontFamily;
					});

					break;
				}
				case ValueAxisLabelFontFamilyPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontFamily = this.ValueAxisLabelFontFamily;
					});

					break;
				}
				case AngleAxisLabelFontStretchPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontStretch = this.AngleAxisLabelFontStretch;
					});

					break;
				}
				case ValueAxisLabelFontStretchPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontStretch = this.ValueAxisLabelFontStretch;
					});

					break;
				}
				case AngleAxisLabelFontStylePropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontStyle = this.AngleAxisLabelFontStyle;
					});

					break;
				}
				case ValueAxisLabelFontStylePropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontStyle = this.ValueAxisLabelFontStyle;
					});

					break;
				}
				case AngleAxisLabelFontWeightPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontWeight = this.AngleAxisLabelFontWeight;
					});

					break;
				}
				case ValueAxisLabelFontWeightPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontWeight = this.ValueAxisLabelFontWeight;
					});

					break;
				}
				// These three chart-level changes all make both resolved label foregrounds be
				// recomputed from the user brushes. Each Actual* setter raises its own update only
				// when the resolved brush differs by reference.
				case ActualItemsSourcePropertyName:
				case ShouldDisplayMockDataPropertyName:
				case ShouldUseSkeletonStyleForMockDataPropertyName:
				{
					this.ActualAngleAxisLabelForeground = this.ResolvePossiblyTransparentBrush( this.AngleAxisLabelForeground );
					this.ActualValueAxisLabelForeground = this.ResolvePossiblyTransparentBrush( this.ValueAxisLabelForeground );
					break;
				}
				// A new user brush is resolved at once. Its ActualAngleAxisLabelForeground case
				// below then copies the resolved brush into the label settings.
				case AngleAxisLabelForegroundPropertyName:
				{
					this.ActualAngleAxisLabelForeground = this.ResolvePossiblyTransparentBrush(this.AngleAxisLabelForeground);
					break;
				}
				case ValueAxisLabelForegroundPropertyName:
				{
					this.ActualValueAxisLabelForeground = this.ResolvePossiblyTransparentBrush(this.ValueAxisLabelForeground);
					break;
				}
				// This is the step that puts a foreground into the label settings after
				// initialization, so the settings hold the resolved brush rather than the user-set
				// one.
				case ActualAngleAxisLabelForegroundPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Foreground = this.ActualAngleAxisLabelForeground;
					});

					break;
				}
				case ActualValueAxisLabelForegroundPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Foreground = this.ActualValueAxisLabelForeground;
					});

					break;
				}
				case AngleAxisLabelMarginPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Margin = this.AngleAxisLabelMargin;
					});

					break;
				}
				case ValueAxisLabelMarginPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Margin = this.ValueAxisLabelMargin;
					});

					break;
				}
				case AngleAxisLabelOpacityPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Opacity = this.AngleAxisLabelOpacity;
					});

					break;
				}
				case ValueAxisLabelOpacityPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Opacity = this.ValueAxisLabelOpacity;
					});

					break;
				}
				case AngleAxisLabelPaddingPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Padding = this.AngleAxisLabelPadding;
					});

					break;
				}
				case ValueAxisLabelPaddingPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.Padding = this.ValueAxisLabelPadding;
					});

					break;
				}
				case AngleAxisLabelTextDecorationsPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.TextDecorations = this.AngleAxisLabelTextDecorations;
					});

					break;
				}
				case ValueAxisLabelTextDecorationsPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.TextDecorations = this.ValueAxisLabelTextDecorations;
					});

					break;
				}
				case AngleAxisLabelTextWrappingPropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.TextWrapping = this.AngleAxisLabelTextWrapping;
					});

					break;
				}
				case ValueAxisLabelTextWrappingPropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.TextWrapping = this.ValueAxisLabelTextWrapping;
					});

					break;
				}
				case AngleAxisLabelFontSizePropertyName:
				{
				   this.OnAngleAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontSize = this.AngleAxisLabelFontSize;
					});

					break;
				}
				case ValueAxisLabelFontSizePropertyName:
				{
				   this.OnValueAxisLabel(delegate(AxisLabelSettings settings)
					{
						settings.FontSize = this.ValueAxisLabelFontSize;
					});

					break;
				}
				case AngleAxisTitleFontFamilyPropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						// Unlike the initializer, this assigns the family even when it is null.
						settings.FontFamily = this.AngleAxisTitleFontFamily;
					});

					break;
				}
				case ValueAxisTitleFontFamilyPropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontFamily = this.ValueAxisTitleFontFamily;
					});

					break;
				}
				case AngleAxisTitleFontStretchPropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontStretch = this.AngleAxisTitleFontStretch;
					});

					break;
				}
				case ValueAxisTitleFontStretchPropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontStretch = this.ValueAxisTitleFontStretch;
					});

					break;
				}
				case AngleAxisTitleFontStylePropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontStyle = this.AngleAxisTitleFontStyle;
					});

					break;
				}
				case ValueAxisTitleFontStylePropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontStyle = this.ValueAxisTitleFontStyle;
					});

					break;
				}
				case AngleAxisTitleFontWeightPropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontWeight = this.AngleAxisTitleFontWeight;
					});

					break;
				}
				case ValueAxisTitleFontWeightPropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontWeight = this.ValueAxisTitleFontWeight;
					});

					break;
				}
				case AngleAxisTitleForegroundPropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						settings.Foreground = this.AngleAxisTitleForeground;
					});

					break;
				}
				case ValueAxisTitleForegroundPropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						settings.Foreground = this.ValueAxisTitleForeground;
					});

					break;
				}
				case AngleAxisTitleMarginPropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						settings.Margin = this.AngleAxisTitleMargin;
					});

					break;
				}
				case ValueAxisTitleMarginPropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						settings.Margin = this.ValueAxisTitleMargin;
					});

					break;
				}
				case AngleAxisTitleOpacityPropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						settings.Opacity = this.AngleAxisTitleOpacity;
					});

					break;
				}
				case ValueAxisTitleOpacityPropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						settings.Opacity = this.ValueAxisTitleOpacity;
					});

					break;
				}
				case AngleAxisTitleFontSizePropertyName:
				{
				   this.OnAngleAxisTitle(delegate(TitleSettings settings)
					{
						settings.FontSize = this.AngleAxisTitleFontSize;
					});

					break;
				}
				case ValueAxisTitleFontSizePropertyName:
				{
				   this.OnValueAxisTitle(delegate(TitleSettings settings)
					{
						// Unlike InitializeValueAxisOverridePlatform, which skips sizes of 0 or
						// less, this writes any size, 0 included.
						settings.FontSize = this.ValueAxisTitleFontSize;
					});

					break;
				}
			}
		}


		/// <summary>
		/// Changes to this and the other label and title styling properties below are handled in
		/// PropertyUpdatedOverridePlatform, not in OnPropertyUpdated.
		/// </summary>
		public System.Windows.Media.FontFamily AngleAxisLabelFontFamily
		{
			get
			{
				return this._AngleAxisLabelFontFamily;
			}
			set
			{
				var oldValue = this.AngleAxisLabelFontFamily;

				if ( value != oldValue )
				{
					this._AngleAxisLabelFontFamily = value;

					this.OnPropertyUpdated(AngleAxisLabelFontFamilyPropertyName, oldValue, this.AngleAxisLabelFontFamily);
				}
			}
		}
		public System.Windows.Media.FontFamily ValueAxisLabelFontFamily
		{
			get
			{
				return this._ValueAxisLabelFontFamily;
			}
			set
			{
				var oldValue = this.ValueAxisLabelFontFamily;

				if ( value != oldValue )
				{
					this._ValueAxisLabelFontFamily = value;

					this.OnPropertyUpdated(ValueAxisLabelFontFamilyPropertyName, oldValue, this.ValueAxisLabelFontFamily);
				}
			}
		}
		public System.Windows.FontStretch AngleAxisLabelFontStretch
		{
			get
			{
				return this._AngleAxisLabelFontStretch;
			}
			set
			{
				var oldValue = this.AngleAxisLabelFontStretch;

				if ( value != oldValue )
				{
					this._AngleAxisLabelFontStretch = value;

					this.OnPropertyUpdated(AngleAxisLabelFontStretchPropertyName, oldValue, this.AngleAxisLabelFontStretch);
				}
			}
		}
		public System.Windows.FontStretch ValueAxisLabelFontStretch
		{
			get
			{
				return this._ValueAxisLabelFontStretch;
			}
			set
			{
				var oldValue = this.ValueAxisLabelFontStretch;

				if ( value != oldValue )
				{
					this._ValueAxisLabelFontStretch = value;

					this.OnPropertyUpdated(ValueAxisLabelFontStretchPropertyName, oldValue, this.ValueAxisLabelFontStretch);
				}
			}
		}
		public System.Windows.FontStyle AngleAxisLabelFontStyle
		{
			get
			{
				return this._AngleAxisLabelFontStyle;
			}
			set
			{
				var oldValue = this.AngleAxisLabelFontStyle;

				if ( value != oldValue )
				{
					this._AngleAxisLabelFontStyle = value;

					this.OnPropertyUpdated(AngleAxisLabelFontStylePropertyName, oldValue, this.AngleAxisLabelFontStyle);
				}
			}
		}
		public System.Windows.FontStyle ValueAxisLabelFontStyle
		{
			get
			{
				return this._ValueAxisLabelFontStyle;
			}
			set
			{
				var oldValue = this.ValueAxisLabelFontStyle;

				if ( value != oldValue )
				{
					this._ValueAxisLabelFontStyle = value;

					this.OnPropertyUpdated(ValueAxisLabelFontStylePropertyName, oldValue, this.ValueAxisLabelFontStyle);
				}
			}
		}
		public System.Windows.FontWeight AngleAxisLabelFontWeight
		{
			get
			{
				return this._AngleAxisLabelFontWeight;
			}
			set
			{
				var oldValue = this.AngleAxisLabelFontWeight;

				if ( value != oldValue )
				{
					this._AngleAxisLabelFontWeight = value;

					this.OnPropertyUpdated(AngleAxisLabelFontWeightPropertyName, oldValue, this.AngleAxisLabelFontWeight);
				}
			}
		}
		public System.Windows.FontWeight ValueAxisLabelFontWeight
		{
			get
			{
				return this._ValueAxisLabelFontWeight;
			}
			set
			{
				var oldValue = this.ValueAxisLabelFontWeight;

				if ( value != oldValue )
				{
					this._ValueAxisLabelFontWeight = value;

					this.OnPropertyUpdated(ValueAxisLabelFontWeightPropertyName, oldValue, this.ValueAxisLabelFontWeight);
				}
			}
		}
		/// <summary>
		/// Setting this brush does not write it to the axis directly. The platform handler resolves
		/// it into ActualAngleAxisLabelForeground, and that property's update does the write.
		/// </summary>
		public System.Windows.Media.Brush AngleAxisLabelForeground
		{
			get
			{
				return this._AngleAxisLabelForeground;
			}
			set
			{
				var oldValue = this.AngleAxisLabelForeground;

				if ( value != oldValue )
				{
					this._AngleAxisLabelForeground = value;

					this.OnPropertyUpdated(AngleAxisLabelForegroundPropertyName, oldValue, this.AngleAxisLabelForeground);
				}
			}
		}
		public System.Windows.Media.Brush ValueAxisLabelForeground
		{
			get
			{
				return this._ValueAxisLabelForeground;
			}
			set
			{
				var oldValue = this.ValueAxisLabelForeground;

				if ( value != oldValue )
				{
					this._ValueAxisLabelForeground = value;

					this.OnPropertyUpdated(ValueAxisLabelForegroundPropertyName, oldValue, this.ValueAxisLabelForeground);
				}
			}
		}
		/// <summary>
		/// The setter is internal, so only code in the assembly can set the resolved brush, such as
		/// PropertyUpdatedOverridePlatform. It compares by reference and raises its own update,
		/// which copies the brush into the angle axis's label settings.
		/// </summary>
		public System.Windows.Media.Brush ActualAngleAxisLabelForeground
		{
			get
			{
				return this._ActualAngleAxisLabelForeground;
			}
			internal set
			{
				var oldValue = this._ActualAngleAxisLabelForeground;

				if ( value != oldValue )
				{
					this._ActualAngleAxisLabelForeground = value;

					this.OnPropertyUpdated(ActualAngleAxisLabelForegroundPropertyName, oldValue, this.ActualAngleAxisLabelForeground);
				}
			}
		}
		/// <summary>
		/// The value-axis counterpart, filled from ValueAxisLabelForeground through
		/// ResolvePossiblyTransparentBrush and copied into the value axis's label settings when it
		/// changes.
		/// </summary>
		public System.Windows.Media.Brush ActualValueAxisLabelForeground
		{
			get
			{
				return this._ActualValueAxisLabelForeground;
			}
			internal set
			{
				var oldValue = this._ActualValueAxisLabelForeground;

				if ( value != oldValue )
				{
					this._ActualValueAxisLabelForeground = value;

					this.OnPropertyUpdated(ActualValueAxisLabelForegroundPropertyName, oldValue, this.ActualValueAxisLabelForeground);
				}
			}
		}
		/// <summary>
		/// Thickness is a struct with value equality, so assigning a margin with the same four
		/// sides raises no update.
		/// </summary>
		public System.Windows.Thickness AngleAxisLabelMargin
		{
			get
			{
				return this._AngleAxisLabelMargin;
			}
			set
			{
				var oldValue = this.AngleAxisLabelMargin;

				if ( value != oldValue )
				{
					this._AngleAxisLabelMargin = value;

					this.OnPropertyUpdated(AngleAxisLabelMarginPropertyName, oldValue, this.AngleAxisLabelMargin);
				}
			}
		}
		public System.Windows.Thickness ValueAxisLabelMargin
		{
			get
			{
				return this._ValueAxisLabelMargin;
			}
			set
			{
				var oldValue = this.ValueAxisLabelMargin;

				if ( value != oldValue )
				{
					this._ValueAxisLabelMargin = value;

					this.OnPropertyUpdated(ValueAxisLabelMarginPropertyName, oldValue, this.ValueAxisLabelMargin);
				}
			}
		}
		/// <summary>
		/// Starts at 1 and is written into the label settings' Opacity. The setter applies no range
		/// check, so any double is passed through.
		/// </summary>
		public double AngleAxisLabelOpacity
		{
			get
			{
				return this._AngleAxisLabelOpacity;
			}
			set
			{
				var oldValue = this.AngleAxisLabelOpacity;

				if ( value != oldValue )
				{
					this._AngleAxisLabelOpacity = value;

					this.OnPropertyUpdated(AngleAxisLabelOpacityPropertyName, oldValue, this.AngleAxisLabelOpacity);
				}
			}
		}
		public double ValueAxisLabelOpacity
		{
			get
			{
				return this._ValueAxisLabelOpacity;
			}
			set
			{
				var oldValue = this.ValueAxisLabelOpacity;

				if ( value != oldValue )
				{
					this._ValueAxisLabelOpacity = value;

					this.OnPropertyUpdated(ValueAxisLabelOpacityPropertyName, oldValue, this.ValueAxisLabelOpacity);
				}
			}
		}
		public System.Windows.Thickness AngleAxisLabelPadding
		{
			get
			{
				return this._AngleAxisLabelPadding;
			}
			set
			{
				var oldValue = this.AngleAxisLabelPadding;

				if ( value != oldValue )
				{
					this._AngleAxisLabelPadding = value;

					this.OnPropertyUpdated(AngleAxisLabelPaddingPropertyName, oldValue, this.AngleAxisLabelPadding);
				}
			}
		}
		public System.Windows.Thickness ValueAxisLabelPadding
		{
			get
			{
				return this._ValueAxisLabelPadding;
			}
			set
			{
				var oldValue = this.ValueAxisLabelPadding;

				if ( value != oldValue )
				{
					this._ValueAxisLabelPadding = value;

					this.OnPropertyUpdated(ValueAxisLabelPaddingPropertyName, oldValue, this.ValueAxisLabelPadding);
				}
			}
		}
		/// <summary>
		/// Decoration collections compare by reference. Editing the stored collection in place
		/// raises no update; assigning another collection does.
		/// </summary>
		public System.Windows.TextDecorationCollection AngleAxisLabelTextDecorations
		{
			get
			{
				return this._AngleAxisLabelTextDecorations;
			}
			set
			{
				var oldValue = this.AngleAxisLabelTextDecorations;

				if ( value != oldValue )
				{
					this._AngleAxisLabelTextDecorations = value;

					this.OnPropertyUpdated(AngleAxisLabelTextDecorationsPropertyName, oldValue, this.AngleAxisLabelTextDecorations);
				}
			}
		}
		public System.Windows.TextDecorationCollection ValueAxisLabelTextDecorations
		{
			get
			{
				return this._ValueAxisLabelTextDecorations;
			}
			set
			{
				var oldValue = this.ValueAxisLabelTextDecorations;

				if ( value != oldValue )
				{
					this._ValueAxisLabelTextDecorations = value;

					this.OnPropertyUpdated(ValueAxisLabelTextDecorationsPropertyName, oldValue, this.ValueAxisLabelTextDecorations);
				}
			}
		}
		public System.Windows.TextWrapping AngleAxisLabelTextWrapping
		{
			get
			{
				return this._AngleAxisLabelTextWrapping;
			}
			set
			{
				var oldValue = this.AngleAxisLabelTextWrapping;

				if ( value != oldValue )
				{
					this._AngleAxisLabelTextWrapping = value;

					this.OnPropertyUpdated(AngleAxisLabelTextWrappingPropertyName, oldValue, this.AngleAxisLabelTextWrapping);
				}
			}
		}
		public System.Windows.TextWrapping ValueAxisLabelTextWrapping
		{
			get
			{
				return this._ValueAxisLabelTextWrapping;
			}
			set
			{
				var oldValue = this.ValueAxisLabelTextWrapping;

				if ( value != oldValue )
				{
					this._ValueAxisLabelTextWrapping = value;

					this.OnPropertyUpdated(ValueAxisLabelTextWrappingPropertyName, oldValue, this.ValueAxisLabelTextWrapping);
				}
			}
		}
		/// <summary>
		/// Starts at 0 and is written into the label settings whenever it changes, including at
		/// initialization, where unlike the value-axis title size there is no positive check.
		/// </summary>
		public double AngleAxisLabelFontSize
		{
			get
			{
				return this._AngleAxisLabelFontSize;
			}
			set
			{
				var oldValue = this.AngleAxisLabelFontSize;

				if ( value != oldValue )
				{
					this._AngleAxisLabelFontSize = value;

					this.OnPropertyUpdated(AngleAxisLabelFontSizePropertyName, oldValue, this.AngleAxisLabelFontSize);
				}
			}
		}
		public double ValueAxisLabelFontSize
		{
			get
			{
				return this._ValueAxisLabelFontSize;
			}
			set
			{
				var oldValue = this.ValueAxisLabelFontSize;

				if ( value != oldValue )
				{
					this._ValueAxisLabelFontSize = value;

					this.OnPropertyUpdated(ValueAxisLabelFontSizePropertyName, oldValue, this.ValueAxisLabelFontSize);
				}
			}
		}
		/// <summary>
		/// Starts null. The initializer skips null, but a later change to null is written through
		/// to the title settings.
		/// </summary>
		public System.Windows.Media.FontFamily AngleAxisTitleFontFamily
		{
			get
			{
				return this._AngleAxisTitleFontFamily;
			}
			set
			{
				var oldValue = this.AngleAxisTitleFontFamily;

				if ( value != oldValue )
				{
					this._AngleAxisTitleFontFamily = value;

					this.OnPropertyUpdated(AngleAxisTitleFontFamilyPropertyName, oldValue, this.AngleAxisTitleFontFamily);
				}
			}
		}
		public System.Windows.Media.FontFamily ValueAxisTitleFontFamily
		{
			get
			{
				return this._ValueAxisTitleFontFamily;
			}
			set
			{
				var oldValue = this.ValueAxisTitleFontFamily;

				if ( value != oldValue )
				{
					this._ValueAxisTitleFontFamily = value;

					this.OnPropertyUpdated(ValueAxisTitleFontFamilyPropertyName, oldValue, this.ValueAxisTitleFontFamily);
				}
			}
		}
		public System.Windows.FontStretch AngleAxisTitleFontStretch
		{
			get
			{
				return this._AngleAxisTitleFontStretch;
			}
			set
			{
				var oldValue = this.AngleAxisTitleFontStretch;

				if ( value != oldValue )
				{
					this._AngleAxisTitleFontStretch = value;

					this.OnPropertyUpdated(AngleAxisTitleFontStretchPropertyName, oldValue, this.AngleAxisTitleFontStretch);
				}
			}
		}
		public System.Windows.FontStretch ValueAxisTitleFontStretch
		{
			get
			{
				return this._ValueAxisTitleFontStretch;
			}
			set
			{
				var oldValue = this.ValueAxisTitleFontStretch;

				if ( value != oldValue )
				{
					this._ValueAxisTitleFontStretch = value;

					this.OnPropertyUpdated(ValueAxisTitleFontStretchPropertyName, oldValue, this.ValueAxisTitleFontStretch);
				}
			}
		}
		public System.Windows.FontStyle AngleAxisTitleFontStyle
		{
			get
			{
				return this._AngleAxisTitleFontStyle;
			}
			set
			{
				var oldValue = this.AngleAxisTitleFontStyle;

				if ( value != oldValue )
				{
					this._AngleAxisTitleFontStyle = value;

					this.OnPropertyUpdated(AngleAxisTitleFontStylePropertyName, oldValue, this.AngleAxisTitleFontStyle);
				}
			}
		}
		public System.Windows.FontStyle ValueAxisTitleFontStyle
		{
			get
			{
				return this._ValueAxisTitleFontStyle;
			}
			set
			{
				var oldValue = this.ValueAxisTitleFontStyle;

				if ( value != oldValue )
				{
					this._ValueAxisTitleFontStyle = value;

					this.OnPropertyUpdated(ValueAxisTitleFontStylePropertyName, oldValue, this.ValueAxisTitleFontStyle);
				}
			}
		}
		public System.Windows.FontWeight AngleAxisTitleFontWeight
		{
			get
			{
				return this._AngleAxisTitleFontWeight;
			}
			set
			{
				var oldValue = this.AngleAxisTitleFontWeight;

				if ( value != oldValue )
				{
					this._AngleAxisTitleFontWeight = value;

					this.OnPropertyUpdated(AngleAxisTitleFontWeightPropertyName, oldValue, this.AngleAxisTitleFontWeight);
				}
			}
		}
		public System.Windows.FontWeight ValueAxisTitleFontWeight
		{
			get
			{
				return this._ValueAxisTitleFontWeight;
			}
			set
			{
				var oldValue = this.ValueAxisTitleFontWeight;

				if ( value != oldValue )
				{
					this._ValueAxisTitleFontWeight = value;

					this.OnPropertyUpdated(ValueAxisTitleFontWeightPropertyName, oldValue, this.ValueAxisTitleFontWeight);
				}
			}
		}
		public System.Windows.Media.Brush AngleAxisTitleForeground
		{
			get
			{
				return this._AngleAxisTitleForeground;
			}
			set
			{
				var oldValue = this.AngleAxisTitleForeground;

				if ( value != oldValue )
				{
					this._AngleAxisTitleForeground = value;

					this.OnPropertyUpdated(AngleAxisTitleForegroundPropertyName, oldValue, this.AngleAxisTitleForeground);
				}
			}
		}
		public System.Windows.Media.Brush ValueAxisTitleForeground
		{
			get
			{
				return this._ValueAxisTitleForeground;
			}
			set
			{
				var oldValue = this.ValueAxisTitleForeground;

				if ( value != oldValue )
				{
					this._ValueAxisTitleForeground = value;

					this.OnPropertyUpdated(ValueAxisTitleForegroundPropertyName, oldValue, this.ValueAxisTitleForeground);
				}
			}
		}
		public System.Windows.Thickness AngleAxisTitleMargin
		{
			get
			{
				return this._AngleAxisTitleMargin;
			}
			set
			{
				var oldValue = this.AngleAxisTitleMargin;

				if ( value != oldValue )
				{
					this._AngleAxisTitleMargin = value;

					this.OnPropertyUpdated(AngleAxisTitleMarginPropertyName, oldValue, this.AngleAxisTitleMargin);
				}
			}
		}
		public System.Windows.Thickness ValueAxisTitleMargin
		{
			get
			{
				return this._ValueAxisTitleMargin;
			}
			set
			{
				var oldValue = this.ValueAxisTitleMargin;

				if ( value != oldValue )
				{
					this._ValueAxisTitleMargin = value;

					this.OnPropertyUpdated(ValueAxisTitleMarginPropertyName, oldValue, this.ValueAxisTitleMargin);
				}
			}
		}
		public double AngleAxisTitleOpacity
		{
			get
			{
				return this._AngleAxisTitleOpacity;
			}
			set
			{
				var oldValue = this.AngleAxisTitleOpacity;

				if ( value != oldValue )
				{
					this._AngleAxisTitleOpacity = value;

					this.OnPropertyUpdated(AngleAxisTitleOpacityPropertyName, oldValue, this.AngleAxisTitleOpacity);
				}
			}
		}
		public double ValueAxisTitleOpacity
		{
			get
			{
				return this._ValueAxisTitleOpacity;
			}
			set
			{
				var oldValue = this.ValueAxisTitleOpacity;

				if ( value != oldValue )
				{
					this._ValueAxisTitleOpacity = value;

					this.OnPropertyUpdated(ValueAxisTitleOpacityPropertyName, oldValue, this.ValueAxisTitleOpacity);
				}
			}
		}
		/// <summary>
		/// A change is written into the angle axis's TitleSettings.FontSize by the platform
		/// handler. The angle-axis platform initializer writes no title font size.
		/// </summary>
		public double AngleAxisTitleFontSize
		{
			get
			{
				return this._AngleAxisTitleFontSize;
			}
			set
			{
				var oldValue = this.AngleAxisTitleFontSize;

				if ( value != oldValue )
				{
					this._AngleAxisTitleFontSize = value;

					this.OnPropertyUpdated(AngleAxisTitleFontSizePropertyName, oldValue, this.AngleAxisTitleFontSize);
				}
			}
		}
		/// <summary>
		/// At initialization this value is used only when it is above 0. Any later change, even to
		/// 0, is written straight into the value axis's title settings.
		/// </summary>
		public double ValueAxisTitleFontSize
		{
			get
			{
				return this._ValueAxisTitleFontSize;
			}
			set
			{
				var oldValue = this.ValueAxisTitleFontSize;

				if ( value != oldValue )
				{
					this._ValueAxisTitleFontSize = value;

					this.OnPropertyUpdated(ValueAxisTitleFontSizePropertyName, oldValue, this.ValueAxisTitleFontSize);
				}
			}
		}
		#endregion // Property Accessors

		#endregion // Private

		#endregion // Methods	
	}
}
