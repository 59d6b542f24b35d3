/*
 * Builds the chart's dependency-property table once per process. The static constructor assigns
 * each static property field, and most of them go through RegisterInnerProperty. Its change
 * callback passes the chart, the new value, a setter lambda and a name to SetInnerProperty, and
 * each setter lambda writes the value onto the chart's Implementation object. A handful of
 * properties are registered read-only, with a key and no callback. For every tooltip and callout
 * text area, four font parts fold into one shared text-style member. The last step points the
 * default style key at XamDomainChart.
 */
namespace Synetors.Controls.Charts
{
    using Synetors.Controls.Toolbar;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;


    /// <summary>
    /// Represents a domain chart that can host collections of series and can display axes and other collections of chart elements such as overlays, trend lines, etc.
    /// </summary>
    public abstract partial class XamDomainChart : IWidgetExternalObject
    {
        /// <summary>
        /// Runs once, before the first instance is created or any static member is touched, so
        /// every property field below is assigned before any chart can read or set it. The setter
        /// lambdas need a chart instance (c), so none of them runs here. They run later, per chart,
        /// when that chart's property value changes.
        /// </summary>
        static XamDomainChart()
        {
            // ActualBrushes is read-only. RegisterReadOnly returns a key, and only code holding
            // ActualBrushesPropertyKey can write the value. The callback is null, so unlike the
            // RegisterInnerProperty entries, nothing here forwards a new value to Implementation.
            // The default is null.
            ActualBrushesPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActualBrushes", typeof(BrushCollection), typeof(XamDomainChart), (object)null, (PropertyChangedCallback)null);
            // The public identifier is read from the key, so the key must be registered first.
            // Swapping these two lines would dereference a still-null static key field and throw a
            // NullReferenceException inside the static constructor.
            ActualBrushesProperty = ActualBrushesPropertyKey.DependencyProperty;
            // Read-only with type object, so any value stored through the key passes the type
            // check, including one that is not enumerable. It has no forwarding callback, and its
            // default is null.
            ActualHighlightedItemsSourcePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActualHighlightedItemsSource", typeof(object), typeof(XamDomainChart), (object)null, (PropertyChangedCallback)null);
            ActualHighlightedItemsSourceProperty = ActualHighlightedItemsSourcePropertyKey.DependencyProperty;
            // Same read-only pattern: register through the key first, then expose the key's
            // DependencyProperty. Writable ItemsSource is a separate, forwarded property
            // registered further down. This one changes only through ActualItemsSourcePropertyKey.
            ActualItemsSourcePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActualItemsSource", typeof(object), typeof(XamDomainChart), (object)null, (PropertyChangedCallback)null);
            ActualItemsSourceProperty = ActualItemsSourcePropertyKey.DependencyProperty;

            // Despite the Actual prefix, ActualOutlines is a writable inner property, unlike
            // ActualBrushes above. A value set on the chart is cast to BrushCollection and
            // assigned to Implementation.ActualOutlines. The null default means no collection is
            // created by this registration.
            ActualOutlinesProperty = RegisterInnerProperty("ActualOutlines", typeof(BrushCollection), null, (c, v) => c.Implementation.ActualOutlines = (BrushCollection)v);
            // For value types, the typeof argument, the boxed default and the unboxing cast in the
            // lambda must all name the same type. (bool)v only unboxes a boxed bool, so changing
            // the cast alone would throw InvalidCastException the first time the property changes.
            AlignsGridLinesToPixelsProperty = RegisterInnerProperty("AlignsGridLinesToPixels", typeof(bool), false, (c, v) => c.Implementation.AlignsGridLinesToPixels = (bool)v);
            AnimateSeriesWhenAxisRangeChangesProperty = RegisterInnerProperty("AnimateSeriesWhenAxisRangeChanges", typeof(bool), false, (c, v) => c.Implementation.AnimateSeriesWhenAxisRangeChanges = (bool)v);
            // double.NaN is the default for many double settings here. It is passed unchanged to
            // Implementation when a chart sets it, and nothing here replaces NaN with a number.
            // Any meaning given to NaN is decided by the receiving member.
            AreaFillOpacityProperty = RegisterInnerProperty("AreaFillOpacity", typeof(double), double.NaN, (c, v) => c.Implementation.AreaFillOpacity = (double)v);
            AutoCalloutsVisibleProperty = RegisterInnerProperty("AutoCalloutsVisible", typeof(bool), false, (c, v) => c.Implementation.AutoCalloutsVisible = (bool)v);
            // Brushes is forwarded by reference: the lambda hands the same BrushCollection object
            // it received to Implementation.Brushes. Editing that collection in place later calls
            // no SetValue, so this callback does not run for such edits.
            BrushesProperty = RegisterInnerProperty("Brushes", typeof(BrushCollection), null, (c, v) => c.Implementation.Brushes = (BrushCollection)v);

            // Enum properties register the boxed enum member as the default. A chart that never
            // sets CalloutCollisionMode reads Auto from the property system, while Implementation
            // keeps whatever it holds until the first change arrives.
            CalloutCollisionModeProperty = RegisterInnerProperty("CalloutCollisionMode", typeof(CalloutCollisionMode), CalloutCollisionMode.Auto, (c, v) => c.Implementation.CalloutCollisionMode = (CalloutCollisionMode)v);
            // A null default collection. Whatever CalloutPlacementPositionsCollection a chart
            // assigns is forwarded as is, and assigning null again forwards null, because a
            // reference cast of null succeeds.
            CalloutsAllowedPositionsProperty = RegisterInnerProperty("CalloutsAllowedPositions", typeof(CalloutPlacementPositionsCollection), null, (c, v) => c.Implementation.CalloutsAllowedPositions = (CalloutPlacementPositionsCollection)v);
            // An int default written as the literal -1, matching typeof(int) for the (int)v unbox.
            // The value is not range-checked here, so negative or large ints reach
            // Implementation.CalloutsAutoLabelPrecision exactly as set.
            CalloutsAutoLabelPrecisionProperty = RegisterInnerProperty("CalloutsAutoLabelPrecision", typeof(int), -1, (c, v) => c.Implementation.CalloutsAutoLabelPrecision = (int)v);
            CalloutsBackgroundProperty = RegisterInnerProperty("CalloutsBackground", typeof(Brush), null, (c, v) => c.Implementation.CalloutsBackground = (Brush)v);
            // Unlike the X and Y member paths, which default to null, the content and label paths
            // start with non-null string defaults. Setting the property to null later still
            // forwards null, because (string)v accepts null.
            CalloutsContentMemberPathProperty = RegisterInnerProperty("CalloutsContentMemberPath", typeof(string), "CalloutContent", (c, v) => c.Implementation.CalloutsContentMemberPath = (string)v);
            CalloutsDarkTextColorProperty = RegisterInnerProperty("CalloutsDarkTextColor", typeof(Brush), null, (c, v) => c.Implementation.CalloutsDarkTextColor = (Brush)v);
            // The four callout font properties do not map to four inner members. Each lambda reads
            // the current Implementation.CalloutsTextStyle, passes it to FontUtil with the one
            // changed part, and stores the result back. The trailing "CalloutsTextStyle" argument
            // replaces the public name given to SetInnerProperty, so all four parts report the
            // same inner name. The extra constants 13d, FontWeights.Normal and FontStyles.Normal
            // equal the defaults registered for the sibling size, weight and style properties.
            CalloutsFontFamilyProperty = RegisterInnerProperty("CalloutsFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.CalloutsTextStyle = FontUtil.SetFontFamily(c.Implementation.CalloutsTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "CalloutsTextStyle");
            // The size lambda passes the family as the string "Verdana", while the family
            // property's own default is a FontFamily built from that name. The FontFamily default
            // object is created once in this constructor and is the same instance for every chart
            // that never sets it.
            CalloutsFontSizeProperty = RegisterInnerProperty("CalloutsFontSize", typeof(double), 13d, (c, v) => c.Implementation.CalloutsTextStyle = FontUtil.SetFontSize(c.Implementation.CalloutsTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "CalloutsTextStyle");
            // The style lambda passes "Verdana", 13d and FontWeights.Normal, mirroring the family,
            // size and weight defaults. If one group's default changes, the matching constant in
            // its three sibling lambdas has to change with it to stay consistent.
            CalloutsFontStyleProperty = RegisterInnerProperty("CalloutsFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.CalloutsTextStyle = FontUtil.SetFontStyle(c.Implementation.CalloutsTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "CalloutsTextStyle");
            // The weight lambda completes the set, passing "Verdana", 13d and FontStyles.Normal.
            // Each of the four lambdas reads and writes only the style on the chart c whose
            // property changed.
            CalloutsFontWeightProperty = RegisterInnerProperty("CalloutsFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.CalloutsTextStyle = FontUtil.SetFontWeight(c.Implementation.CalloutsTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "CalloutsTextStyle");
            // The (IEnumerable)v cast lets null through but throws for any non-null value that
            // does not implement IEnumerable. The registered type is IEnumerable, matching that
            // cast.
            CalloutsItemsSourceProperty = RegisterInnerProperty("CalloutsItemsSource", typeof(IEnumerable), null, (c, v) => c.Implementation.CalloutsItemsSource = (IEnumerable)v);
            // The label path defaults to "CalloutLabel", parallel to the content path's
            // "CalloutContent". Both are plain strings forwarded unchanged.
            CalloutsLabelMemberPathProperty = RegisterInnerProperty("CalloutsLabelMemberPath", typeof(string), "CalloutLabel", (c, v) => c.Implementation.CalloutsLabelMemberPath = (string)v);
            CalloutsLeaderBrushProperty = RegisterInnerProperty("CalloutsLeaderBrush", typeof(Brush), null, (c, v) => c.Implementation.CalloutsLeaderBrush = (Brush)v);
            CalloutsLightTextColorProperty = RegisterInnerProperty("CalloutsLightTextColor", typeof(Brush), null, (c, v) => c.Implementation.CalloutsLightTextColor = (Brush)v);
            CalloutsOutlineProperty = RegisterInnerProperty("CalloutsOutline", typeof(Brush), null, (c, v) => c.Implementation.CalloutsOutline = (Brush)v);
            // Callout stroke thickness follows the NaN convention of the other double settings.
            // The value is forwarded unvalidated, so negative or infinite values reach
            // Implementation as given.
            CalloutsStrokeThicknessProperty = RegisterInnerProperty("CalloutsStrokeThickness", typeof(double), double.NaN, (c, v) => c.Implementation.CalloutsStrokeThickness = (double)v);
            CalloutsTextColorProperty = RegisterInnerProperty("CalloutsTextColor", typeof(Brush), null, (c, v) => c.Implementation.CalloutsTextColor = (Brush)v);
            CalloutStyleUpdatingEventEnabledProperty = RegisterInnerProperty("CalloutStyleUpdatingEventEnabled", typeof(bool), false, (c, v) => c.Implementation.CalloutStyleUpdatingEventEnabled = (bool)v);
            // Three of the callout color switches default to false: auto-contrasting labels, item
            // color for fill and item color for outline. Each is forwarded independently, with no
            // check of how they combine.
            CalloutsUseAutoContrastingLabelColorsProperty = RegisterInnerProperty("CalloutsUseAutoContrastingLabelColors", typeof(bool), false, (c, v) => c.Implementation.CalloutsUseAutoContrastingLabelColors = (bool)v);
            CalloutsUseItemColorForFillProperty = RegisterInnerProperty("CalloutsUseItemColorForFill", typeof(bool), false, (c, v) => c.Implementation.CalloutsUseItemColorForFill = (bool)v);
            CalloutsUseItemColorForOutlineProperty = RegisterInnerProperty("CalloutsUseItemColorForOutline", typeof(bool), false, (c, v) => c.Implementation.CalloutsUseItemColorForOutline = (bool)v);
            CalloutsVisibleProperty = RegisterInnerProperty("CalloutsVisible", typeof(bool), false, (c, v) => c.Implementation.CalloutsVisible = (bool)v);
            // The X and Y member paths default to null and are forwarded separately. A chart can
            // set one without the other, and this layer does not require them to be set together.
            CalloutsXMemberPathProperty = RegisterInnerProperty("CalloutsXMemberPath", typeof(string), null, (c, v) => c.Implementation.CalloutsXMemberPath = (string)v);
            CalloutsYMemberPathProperty = RegisterInnerProperty("CalloutsYMemberPath", typeof(string), null, (c, v) => c.Implementation.CalloutsYMemberPath = (string)v);
            // A delegate stored as a property value. The lambda assigns with =, so each new value
            // replaces the earlier delegate on Implementation rather than being added to it, and
            // setting null clears it.
            CommandCompletedProperty = RegisterInnerProperty("CommandCompleted", typeof(Action<ToolCommand>), null, (c, v) => c.Implementation.CommandCompleted = (Action<ToolCommand>)v);
            // The plot-area margin mode defaults to Auto. It is registered separately from
            // PlotAreaMargin and the two series margin modes, each forwarded on its own.
            ComputedPlotAreaMarginModeProperty = RegisterInnerProperty("ComputedPlotAreaMarginMode", typeof(ComputedPlotAreaMarginMode), ComputedPlotAreaMarginMode.Auto, (c, v) => c.Implementation.ComputedPlotAreaMarginMode = (ComputedPlotAreaMarginMode)v);

            // One of the booleans that default to true. The chart reads true before any
            // assignment, and the inner member is updated only once the value actually changes.
            CrosshairsAnnotationEnabledProperty = RegisterInnerProperty("CrosshairsAnnotationEnabled", typeof(bool), true, (c, v) => c.Implementation.CrosshairsAnnotationEnabled = (bool)v);
            CrosshairsAnnotationXAxisBackgroundProperty = RegisterInnerProperty("CrosshairsAnnotationXAxisBackground", typeof(Brush), null, (c, v) => c.Implementation.CrosshairsAnnotationXAxisBackground = (Brush)v);
            // The X and Y annotation precisions both default to the int -1 and are forwarded
            // independently. Neither is checked against the other or against a range here.
            CrosshairsAnnotationXAxisPrecisionProperty = RegisterInnerProperty("CrosshairsAnnotationXAxisPrecision", typeof(int), -1, (c, v) => c.Implementation.CrosshairsAnnotationXAxisPrecision = (int)v);
            CrosshairsAnnotationXAxisTextColorProperty = RegisterInnerProperty("CrosshairsAnnotationXAxisTextColor", typeof(Brush), null, (c, v) => c.Implementation.CrosshairsAnnotationXAxisTextColor = (Brush)v);
            CrosshairsAnnotationYAxisBackgroundProperty = RegisterInnerProperty("CrosshairsAnnotationYAxisBackground", typeof(Brush), null, (c, v) => c.Implementation.CrosshairsAnnotationYAxisBackground = (Brush)v);
            CrosshairsAnnotationYAxisPrecisionProperty = RegisterInnerProperty("CrosshairsAnnotationYAxisPrecision", typeof(int), -1, (c, v) => c.Implementation.CrosshairsAnnotationYAxisPrecision = (int)v);
            CrosshairsAnnotationYAxisTextColorProperty = RegisterInnerProperty("CrosshairsAnnotationYAxisTextColor", typeof(Brush), null, (c, v) => c.Implementation.CrosshairsAnnotationYAxisTextColor = (Brush)v);
            // Crosshair display mode starts at Auto. The line strokes, thickness and the skip and
            // snap switches that follow are separate properties, each with its own callback.
            CrosshairsDisplayModeProperty = RegisterInnerProperty("CrosshairsDisplayMode", typeof(CrosshairsDisplayMode), CrosshairsDisplayMode.Auto, (c, v) => c.Implementation.CrosshairsDisplayMode = (CrosshairsDisplayMode)v);
            CrosshairsLineHorizontalStrokeProperty = RegisterInnerProperty("CrosshairsLineHorizontalStroke", typeof(Brush), null, (c, v) => c.Implementation.CrosshairsLineHorizontalStroke = (Brush)v);
            // Crosshair line thickness uses NaN as its default, the same convention as the callout
            // and marker thicknesses.
            CrosshairsLineThicknessProperty = RegisterInnerProperty("CrosshairsLineThickness", typeof(double), double.NaN, (c, v) => c.Implementation.CrosshairsLineThickness = (double)v);
            CrosshairsLineVerticalStrokeProperty = RegisterInnerProperty("CrosshairsLineVerticalStroke", typeof(Brush), null, (c, v) => c.Implementation.CrosshairsLineVerticalStroke = (Brush)v);
            CrosshairsSkipInvalidDataProperty = RegisterInnerProperty("CrosshairsSkipInvalidData", typeof(bool), false, (c, v) => c.Implementation.CrosshairsSkipInvalidData = (bool)v);
            CrosshairsSkipZeroValueFragmentsProperty = RegisterInnerProperty("CrosshairsSkipZeroValueFragments", typeof(bool), false, (c, v) => c.Implementation.CrosshairsSkipZeroValueFragments = (bool)v);
            // CrosshairsSnapToData and the two skip switches all default to false and are
            // forwarded one at a time. Several of them can change in a row, each producing its own
            // call into SetInnerProperty.
            CrosshairsSnapToDataProperty = RegisterInnerProperty("CrosshairsSnapToData", typeof(bool), false, (c, v) => c.Implementation.CrosshairsSnapToData = (bool)v);

            // The one-argument Thickness constructor sets all four sides to the same value, here
            // whatever DeviceUtils.ToPixelUnits returns for 0. That conversion runs once in the
            // static constructor, so the default is fixed for the process and not recomputed per
            // chart.
            DataToolTipBadgeMarginProperty = RegisterInnerProperty("DataToolTipBadgeMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipBadgeMargin = (Thickness)v);
            DataToolTipBadgeShapeProperty = RegisterInnerProperty("DataToolTipBadgeShape", typeof(LegendItemBadgeShape), LegendItemBadgeShape.Automatic, (c, v) => c.Implementation.DataToolTipBadgeShape = (LegendItemBadgeShape)v);
            // The default X and Y offsets are the double literal 10d. Written as plain 10, the
            // default would box as an int and no longer match typeof(double).
            DataToolTipDefaultPositionOffsetXProperty = RegisterInnerProperty("DataToolTipDefaultPositionOffsetX", typeof(double), 10d, (c, v) => c.Implementation.DataToolTipDefaultPositionOffsetX = (double)v);
            DataToolTipDefaultPositionOffsetYProperty = RegisterInnerProperty("DataToolTipDefaultPositionOffsetY", typeof(double), 10d, (c, v) => c.Implementation.DataToolTipDefaultPositionOffsetY = (double)v);
            // The lambda passes the same string[] reference it receives, without copying it.
            // Editing the array's elements afterwards calls no SetValue, so Implementation is not
            // notified through this path.
            DataToolTipExcludedColumnsProperty = RegisterInnerProperty("DataToolTipExcludedColumns", typeof(string[]), null, (c, v) => c.Implementation.DataToolTipExcludedColumns = (string[])v);
            DataToolTipExcludedSeriesProperty = RegisterInnerProperty("DataToolTipExcludedSeries", typeof(string[]), null, (c, v) => c.Implementation.DataToolTipExcludedSeries = (string[])v);
            // The grouped position modes for X and Y use separate enum types,
            // DataTooltipGroupedPositionX and DataTooltipGroupedPositionY, each defaulting to its
            // own Auto member. The lambda must cast to the matching one.
            DataToolTipGroupedPositionModeXProperty = RegisterInnerProperty("DataToolTipGroupedPositionModeX", typeof(DataTooltipGroupedPositionX), DataTooltipGroupedPositionX.Auto, (c, v) => c.Implementation.DataToolTipGroupedPositionModeX = (DataTooltipGroupedPositionX)v);
            DataToolTipGroupedPositionModeYProperty = RegisterInnerProperty("DataToolTipGroupedPositionModeY", typeof(DataTooltipGroupedPositionY), DataTooltipGroupedPositionY.Auto, (c, v) => c.Implementation.DataToolTipGroupedPositionModeY = (DataTooltipGroupedPositionY)v);
            // Grouping mode defaults to Auto. The group row's margin, visibility and text styling
            // that follow are independent properties with no ordering between them.
            DataToolTipGroupingModeProperty = RegisterInnerProperty("DataToolTipGroupingMode", typeof(DataToolTipLayerGroupingMode), DataToolTipLayerGroupingMode.Auto, (c, v) => c.Implementation.DataToolTipGroupingMode = (DataToolTipLayerGroupingMode)v);
            // A uniform Thickness of ToPixelUnits(5d) on every side. The header, summary and value
            // rows below use the same 5-unit uniform default.
            DataToolTipGroupRowMarginProperty = RegisterInnerProperty("DataToolTipGroupRowMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(5d)), (c, v) => c.Implementation.DataToolTipGroupRowMargin = (Thickness)v);
            // The group row is off by default, unlike the header and value rows, whose visibility
            // properties default to true.
            DataToolTipGroupRowVisibleProperty = RegisterInnerProperty("DataToolTipGroupRowVisible", typeof(bool), false, (c, v) => c.Implementation.DataToolTipGroupRowVisible = (bool)v);
            DataToolTipGroupTextColorProperty = RegisterInnerProperty("DataToolTipGroupTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipGroupTextColor = (Brush)v);
            // The same four-part font pattern as the callout text, but the target is
            // Implementation.DataToolTipGroupTextStyle. The innerName is
            // "DataToolTipGroupTextStyle", so these four report that shared name.
            DataToolTipGroupTextFontFamilyProperty = RegisterInnerProperty("DataToolTipGroupTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipGroupTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipGroupTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipGroupTextStyle");
            DataToolTipGroupTextFontSizeProperty = RegisterInnerProperty("DataToolTipGroupTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipGroupTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipGroupTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipGroupTextStyle");
            DataToolTipGroupTextFontStyleProperty = RegisterInnerProperty("DataToolTipGroupTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipGroupTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipGroupTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipGroupTextStyle");
            DataToolTipGroupTextFontWeightProperty = RegisterInnerProperty("DataToolTipGroupTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipGroupTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipGroupTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipGroupTextStyle");
            // The four-argument Thickness constructor takes left, top, right, bottom. This default
            // is left = ToPixelUnits(2d) and the other three sides = ToPixelUnits(0d), an indent
            // on the left only.
            DataToolTipGroupTextMarginProperty = RegisterInnerProperty("DataToolTipGroupTextMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(2d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipGroupTextMargin = (Thickness)v);

            DataToolTipHeaderFormatCultureProperty = RegisterInnerProperty("DataToolTipHeaderFormatCulture", typeof(string), string.Empty, (c, v) => c.Implementation.DataToolTipHeaderFormatCulture = (string)v);
            // Header date and time formatting have separate mode properties,
            // DataLegendHeaderDateMode and DataLegendHeaderTimeMode, both Auto by default and
            // forwarded independently.
            DataToolTipHeaderFormatDateProperty = RegisterInnerProperty("DataToolTipHeaderFormatDate", typeof(DataLegendHeaderDateMode), DataLegendHeaderDateMode.Auto, (c, v) => c.Implementation.DataToolTipHeaderFormatDate = (DataLegendHeaderDateMode)v);
            // Format specifiers are an object[] forwarded by reference, with a null default. The
            // format string on the next property is a separate value, and nothing here checks the
            // two against each other.
            DataToolTipHeaderFormatSpecifiersProperty = RegisterInnerProperty("DataToolTipHeaderFormatSpecifiers", typeof(object[]), null, (c, v) => c.Implementation.DataToolTipHeaderFormatSpecifiers = (object[])v);
            DataToolTipHeaderFormatStringProperty = RegisterInnerProperty("DataToolTipHeaderFormatString", typeof(string), null, (c, v) => c.Implementation.DataToolTipHeaderFormatString = (string)v);
            DataToolTipHeaderFormatTimeProperty = RegisterInnerProperty("DataToolTipHeaderFormatTime", typeof(DataLegendHeaderTimeMode), DataLegendHeaderTimeMode.Auto, (c, v) => c.Implementation.DataToolTipHeaderFormatTime = (DataLegendHeaderTimeMode)v);
            DataToolTipHeaderRowMarginProperty = RegisterInnerProperty("DataToolTipHeaderRowMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(5d)), (c, v) => c.Implementation.DataToolTipHeaderRowMargin = (Thickness)v);
            // The header row is visible by default; the setter forwards false or true with no
            // other side effect in this layer.
            DataToolTipHeaderRowVisibleProperty = RegisterInnerProperty("DataToolTipHeaderRowVisible", typeof(bool), true, (c, v) => c.Implementation.DataToolTipHeaderRowVisible = (bool)v);
            // Header text defaults to null, which (string)v passes through unchanged. The header
            // text's color, font parts and margin are separate properties.
            DataToolTipHeaderTextProperty = RegisterInnerProperty("DataToolTipHeaderText", typeof(string), null, (c, v) => c.Implementation.DataToolTipHeaderText = (string)v);
            DataToolTipHeaderTextColorProperty = RegisterInnerProperty("DataToolTipHeaderTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipHeaderTextColor = (Brush)v);
            DataToolTipHeaderTextFontFamilyProperty = RegisterInnerProperty("DataToolTipHeaderTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipHeaderTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipHeaderTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipHeaderTextStyle");
            DataToolTipHeaderTextFontSizeProperty = RegisterInnerProperty("DataToolTipHeaderTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipHeaderTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipHeaderTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipHeaderTextStyle");
            DataToolTipHeaderTextFontStyleProperty = RegisterInnerProperty("DataToolTipHeaderTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipHeaderTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipHeaderTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipHeaderTextStyle");
            DataToolTipHeaderTextFontWeightProperty = RegisterInnerProperty("DataToolTipHeaderTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipHeaderTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipHeaderTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipHeaderTextStyle");
            // The header text margin repeats the group text default: left ToPixelUnits(2d), others
            // ToPixelUnits(0d).
            DataToolTipHeaderTextMarginProperty = RegisterInnerProperty("DataToolTipHeaderTextMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(2d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipHeaderTextMargin = (Thickness)v);

            // Included and excluded columns and series are four separate string[] properties. This
            // layer never merges them or checks them for overlap, so the same name can appear in
            // both an included and an excluded list.
            DataToolTipIncludedColumnsProperty = RegisterInnerProperty("DataToolTipIncludedColumns", typeof(string[]), null, (c, v) => c.Implementation.DataToolTipIncludedColumns = (string[])v);
            DataToolTipIncludedSeriesProperty = RegisterInnerProperty("DataToolTipIncludedSeries", typeof(string[]), null, (c, v) => c.Implementation.DataToolTipIncludedSeries = (string[])v);
            // Label display mode defaults to Auto. The label text style below follows the shared
            // four-part font pattern under the name "DataToolTipLabelTextStyle".
            DataToolTipLabelDisplayModeProperty = RegisterInnerProperty("DataToolTipLabelDisplayMode", typeof(DataLegendLabelMode), DataLegendLabelMode.Auto, (c, v) => c.Implementation.DataToolTipLabelDisplayMode = (DataLegendLabelMode)v);
            DataToolTipLabelTextColorProperty = RegisterInnerProperty("DataToolTipLabelTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipLabelTextColor = (Brush)v);
            DataToolTipLabelTextFontFamilyProperty = RegisterInnerProperty("DataToolTipLabelTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipLabelTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipLabelTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipLabelTextStyle");
            DataToolTipLabelTextFontSizeProperty = RegisterInnerProperty("DataToolTipLabelTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipLabelTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipLabelTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipLabelTextStyle");
            DataToolTipLabelTextFontStyleProperty = RegisterInnerProperty("DataToolTipLabelTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipLabelTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipLabelTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipLabelTextStyle");
            DataToolTipLabelTextFontWeightProperty = RegisterInnerProperty("DataToolTipLabelTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipLabelTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipLabelTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipLabelTextStyle");
            // The label text has the widest left indent of the tooltip text margins: left
            // ToPixelUnits(8d), the other sides ToPixelUnits(0d).
            DataToolTipLabelTextMarginProperty = RegisterInnerProperty("DataToolTipLabelTextMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(8d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipLabelTextMargin = (Thickness)v);
            // Two offset pairs coexist: DataToolTipPositionOffsetX/Y default to NaN, while
            // DataToolTipDefaultPositionOffsetX/Y default to 10d. Both pairs are forwarded to
            // separate Implementation members.
            DataToolTipPositionOffsetXProperty = RegisterInnerProperty("DataToolTipPositionOffsetX", typeof(double), double.NaN, (c, v) => c.Implementation.DataToolTipPositionOffsetX = (double)v);
            DataToolTipPositionOffsetYProperty = RegisterInnerProperty("DataToolTipPositionOffsetY", typeof(double), double.NaN, (c, v) => c.Implementation.DataToolTipPositionOffsetY = (double)v);
            // Defaults to true, one of the few tooltip switches that start enabled, alongside the
            // header and value row visibility.
            DataToolTipShouldUpdateWhenSeriesDataChangesProperty = RegisterInnerProperty("DataToolTipShouldUpdateWhenSeriesDataChanges", typeof(bool), true, (c, v) => c.Implementation.DataToolTipShouldUpdateWhenSeriesDataChanges = (bool)v);

            // The summary area has label, title, units and value text. Each of those parts gets
            // its own color and four font parts, all routed through the shared-style pattern under
            // its own style name.
            DataToolTipSummaryLabelTextProperty = RegisterInnerProperty("DataToolTipSummaryLabelText", typeof(string), null, (c, v) => c.Implementation.DataToolTipSummaryLabelText = (string)v);
            DataToolTipSummaryLabelTextColorProperty = RegisterInnerProperty("DataToolTipSummaryLabelTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipSummaryLabelTextColor = (Brush)v);
            DataToolTipSummaryLabelTextFontFamilyProperty = RegisterInnerProperty("DataToolTipSummaryLabelTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipSummaryLabelTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipSummaryLabelTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryLabelTextStyle");
            DataToolTipSummaryLabelTextFontSizeProperty = RegisterInnerProperty("DataToolTipSummaryLabelTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipSummaryLabelTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipSummaryLabelTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryLabelTextStyle");
            DataToolTipSummaryLabelTextFontStyleProperty = RegisterInnerProperty("DataToolTipSummaryLabelTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipSummaryLabelTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipSummaryLabelTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipSummaryLabelTextStyle");
            DataToolTipSummaryLabelTextFontWeightProperty = RegisterInnerProperty("DataToolTipSummaryLabelTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipSummaryLabelTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipSummaryLabelTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipSummaryLabelTextStyle");
            // The summary row margin uses the same uniform ToPixelUnits(5d) default as the group,
            // header and value rows.
            DataToolTipSummaryRowMarginProperty = RegisterInnerProperty("DataToolTipSummaryRowMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(5d)), (c, v) => c.Implementation.DataToolTipSummaryRowMargin = (Thickness)v);
            DataToolTipSummaryTitleTextProperty = RegisterInnerProperty("DataToolTipSummaryTitleText", typeof(string), null, (c, v) => c.Implementation.DataToolTipSummaryTitleText = (string)v);
            DataToolTipSummaryTitleTextColorProperty = RegisterInnerProperty("DataToolTipSummaryTitleTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipSummaryTitleTextColor = (Brush)v);
            DataToolTipSummaryTitleTextFontFamilyProperty = RegisterInnerProperty("DataToolTipSummaryTitleTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipSummaryTitleTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipSummaryTitleTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryTitleTextStyle");
            DataToolTipSummaryTitleTextFontSizeProperty = RegisterInnerProperty("DataToolTipSummaryTitleTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipSummaryTitleTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipSummaryTitleTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryTitleTextStyle");
            DataToolTipSummaryTitleTextFontStyleProperty = RegisterInnerProperty("DataToolTipSummaryTitleTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipSummaryTitleTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipSummaryTitleTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipSummaryTitleTextStyle");
            DataToolTipSummaryTitleTextFontWeightProperty = RegisterInnerProperty("DataToolTipSummaryTitleTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipSummaryTitleTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipSummaryTitleTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipSummaryTitleTextStyle");
            // The summary title margin has the same left-only ToPixelUnits(2d) default as the
            // header and group text margins.
            DataToolTipSummaryTitleTextMarginProperty = RegisterInnerProperty("DataToolTipSummaryTitleTextMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(2d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipSummaryTitleTextMargin = (Thickness)v);
            // Summary type defaults to Auto and is forwarded like the other enum settings. The
            // summary label, title and units strings all default to null.
            DataToolTipSummaryTypeProperty = RegisterInnerProperty("DataToolTipSummaryType", typeof(DataLegendSummaryType), DataLegendSummaryType.Auto, (c, v) => c.Implementation.DataToolTipSummaryType = (DataLegendSummaryType)v);
            DataToolTipSummaryUnitsTextProperty = RegisterInnerProperty("DataToolTipSummaryUnitsText", typeof(string), null, (c, v) => c.Implementation.DataToolTipSummaryUnitsText = (string)v);
            DataToolTipSummaryUnitsTextColorProperty = RegisterInnerProperty("DataToolTipSummaryUnitsTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipSummaryUnitsTextColor = (Brush)v);
            // Units text styling writes to Implementation.DataToolTipSummaryUnitsTextStyle. This
            // keeps the summary units separate from the row-level units style registered further
            // down.
            DataToolTipSummaryUnitsTextFontFamilyProperty = RegisterInnerProperty("DataToolTipSummaryUnitsTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipSummaryUnitsTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipSummaryUnitsTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryUnitsTextStyle");
            DataToolTipSummaryUnitsTextFontSizeProperty = RegisterInnerProperty("DataToolTipSummaryUnitsTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipSummaryUnitsTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipSummaryUnitsTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryUnitsTextStyle");
            DataToolTipSummaryUnitsTextFontStyleProperty = RegisterInnerProperty("DataToolTipSummaryUnitsTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipSummaryUnitsTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipSummaryUnitsTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipSummaryUnitsTextStyle");
            DataToolTipSummaryUnitsTextFontWeightProperty = RegisterInnerProperty("DataToolTipSummaryUnitsTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipSummaryUnitsTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipSummaryUnitsTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipSummaryUnitsTextStyle");
            // Summary value text has a color and four font parts under
            // "DataToolTipSummaryValueTextStyle". Like the others, each font lambda reads that
            // chart's current style before writing the new one.
            DataToolTipSummaryValueTextColorProperty = RegisterInnerProperty("DataToolTipSummaryValueTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipSummaryValueTextColor = (Brush)v);
            DataToolTipSummaryValueTextFontFamilyProperty = RegisterInnerProperty("DataToolTipSummaryValueTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipSummaryValueTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipSummaryValueTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryValueTextStyle");
            DataToolTipSummaryValueTextFontSizeProperty = RegisterInnerProperty("DataToolTipSummaryValueTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipSummaryValueTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipSummaryValueTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipSummaryValueTextStyle");
            DataToolTipSummaryValueTextFontStyleProperty = RegisterInnerProperty("DataToolTipSummaryValueTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipSummaryValueTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipSummaryValueTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipSummaryValueTextStyle");
            DataToolTipSummaryValueTextFontWeightProperty = RegisterInnerProperty("DataToolTipSummaryValueTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipSummaryValueTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipSummaryValueTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipSummaryValueTextStyle");

            // Title text styling follows the same pattern with the target
            // DataToolTipTitleTextStyle, and the same 13d / "Verdana" / Normal constants as every
            // other tooltip text group.
            DataToolTipTitleTextColorProperty = RegisterInnerProperty("DataToolTipTitleTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipTitleTextColor = (Brush)v);
            DataToolTipTitleTextFontFamilyProperty = RegisterInnerProperty("DataToolTipTitleTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipTitleTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipTitleTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipTitleTextStyle");
            DataToolTipTitleTextFontSizeProperty = RegisterInnerProperty("DataToolTipTitleTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipTitleTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipTitleTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipTitleTextStyle");
            DataToolTipTitleTextFontStyleProperty = RegisterInnerProperty("DataToolTipTitleTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipTitleTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipTitleTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipTitleTextStyle");
            DataToolTipTitleTextFontWeightProperty = RegisterInnerProperty("DataToolTipTitleTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipTitleTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipTitleTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipTitleTextStyle");
            // The title margin is uniform ToPixelUnits(0d), like the badge margin, rather than the
            // left-only indent used by header and group text.
            DataToolTipTitleTextMarginProperty = RegisterInnerProperty("DataToolTipTitleTextMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipTitleTextMargin = (Thickness)v);

            // Units display mode defaults to Auto. The units text, color, font parts and margin
            // that follow are separate properties under "DataToolTipUnitsTextStyle" for the font
            // parts.
            DataToolTipUnitsDisplayModeProperty = RegisterInnerProperty("DataToolTipUnitsDisplayMode", typeof(DataLegendUnitsMode), DataLegendUnitsMode.Auto, (c, v) => c.Implementation.DataToolTipUnitsDisplayMode = (DataLegendUnitsMode)v);
            DataToolTipUnitsTextProperty = RegisterInnerProperty("DataToolTipUnitsText", typeof(string), null, (c, v) => c.Implementation.DataToolTipUnitsText = (string)v);
            DataToolTipUnitsTextColorProperty = RegisterInnerProperty("DataToolTipUnitsTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipUnitsTextColor = (Brush)v);
            DataToolTipUnitsTextFontFamilyProperty = RegisterInnerProperty("DataToolTipUnitsTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipUnitsTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipUnitsTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipUnitsTextStyle");
            DataToolTipUnitsTextFontSizeProperty = RegisterInnerProperty("DataToolTipUnitsTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipUnitsTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipUnitsTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipUnitsTextStyle");
            DataToolTipUnitsTextFontStyleProperty = RegisterInnerProperty("DataToolTipUnitsTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipUnitsTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipUnitsTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipUnitsTextStyle");
            DataToolTipUnitsTextFontWeightProperty = RegisterInnerProperty("DataToolTipUnitsTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipUnitsTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipUnitsTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipUnitsTextStyle");
            DataToolTipUnitsTextMarginProperty = RegisterInnerProperty("DataToolTipUnitsTextMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipUnitsTextMargin = (Thickness)v);

            // Value formatting is split across abbreviation, culture, fraction limits, mode,
            // specifiers, format string and grouping. Each is its own property and callback, so a
            // change to several of them arrives as several separate forwards.
            DataToolTipValueFormatAbbreviationProperty = RegisterInnerProperty("DataToolTipValueFormatAbbreviation", typeof(DataAbbreviationMode), DataAbbreviationMode.Auto, (c, v) => c.Implementation.DataToolTipValueFormatAbbreviation = (DataAbbreviationMode)v);
            DataToolTipValueFormatCultureProperty = RegisterInnerProperty("DataToolTipValueFormatCulture", typeof(string), string.Empty, (c, v) => c.Implementation.DataToolTipValueFormatCulture = (string)v);
            // Max and min fractions both default to -1 and are registered independently. Nothing
            // here checks their order, so a minimum above the maximum is forwarded exactly as set.
            DataToolTipValueFormatMaxFractionsProperty = RegisterInnerProperty("DataToolTipValueFormatMaxFractions", typeof(int), -1, (c, v) => c.Implementation.DataToolTipValueFormatMaxFractions = (int)v);
            DataToolTipValueFormatMinFractionsProperty = RegisterInnerProperty("DataToolTipValueFormatMinFractions", typeof(int), -1, (c, v) => c.Implementation.DataToolTipValueFormatMinFractions = (int)v);
            DataToolTipValueFormatModeProperty = RegisterInnerProperty("DataToolTipValueFormatMode", typeof(DataLegendValueMode), DataLegendValueMode.Auto, (c, v) => c.Implementation.DataToolTipValueFormatMode = (DataLegendValueMode)v);
            DataToolTipValueFormatSpecifiersProperty = RegisterInnerProperty("DataToolTipValueFormatSpecifiers", typeof(object[]), null, (c, v) => c.Implementation.DataToolTipValueFormatSpecifiers = (object[])v);
            DataToolTipValueFormatStringProperty = RegisterInnerProperty("DataToolTipValueFormatString", typeof(string), null, (c, v) => c.Implementation.DataToolTipValueFormatString = (string)v);
            // Grouping in value formatting defaults to true. Like every boolean here, the
            // registered type, the boxed default and the cast must stay bool.
            DataToolTipValueFormatUseGroupingProperty = RegisterInnerProperty("DataToolTipValueFormatUseGrouping", typeof(bool), true, (c, v) => c.Implementation.DataToolTipValueFormatUseGrouping = (bool)v);
            DataToolTipValueRowMarginProperty = RegisterInnerProperty("DataToolTipValueRowMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(5d)), (c, v) => c.Implementation.DataToolTipValueRowMargin = (Thickness)v);
            // The value row is visible by default and uses the uniform ToPixelUnits(5d) row margin
            // registered next.
            DataToolTipValueRowVisibleProperty = RegisterInnerProperty("DataToolTipValueRowVisible", typeof(bool), true, (c, v) => c.Implementation.DataToolTipValueRowVisible = (bool)v);
            DataToolTipValueTextColorProperty = RegisterInnerProperty("DataToolTipValueTextColor", typeof(Brush), null, (c, v) => c.Implementation.DataToolTipValueTextColor = (Brush)v);
            DataToolTipValueTextFontFamilyProperty = RegisterInnerProperty("DataToolTipValueTextFontFamily", typeof(FontFamily), new FontFamily("Verdana"), (c, v) => c.Implementation.DataToolTipValueTextStyle = FontUtil.SetFontFamily(c.Implementation.DataToolTipValueTextStyle, (FontFamily)v, 13d, FontWeights.Normal, FontStyles.Normal), "DataToolTipValueTextStyle");
            DataToolTipValueTextFontSizeProperty = RegisterInnerProperty("DataToolTipValueTextFontSize", typeof(double), 13d, (c, v) => c.Implementation.DataToolTipValueTextStyle = FontUtil.SetFontSize(c.Implementation.DataToolTipValueTextStyle, (double)v, "Verdana", FontWeights.Normal, FontStyles.Normal), "DataToolTipValueTextStyle");
            DataToolTipValueTextFontStyleProperty = RegisterInnerProperty("DataToolTipValueTextFontStyle", typeof(FontStyle), FontStyles.Normal, (c, v) => c.Implementation.DataToolTipValueTextStyle = FontUtil.SetFontStyle(c.Implementation.DataToolTipValueTextStyle, (FontStyle)v, "Verdana", 13d, FontWeights.Normal), "DataToolTipValueTextStyle");
            DataToolTipValueTextFontWeightProperty = RegisterInnerProperty("DataToolTipValueTextFontWeight", typeof(FontWeight), FontWeights.Normal, (c, v) => c.Implementation.DataToolTipValueTextStyle = FontUtil.SetFontWeight(c.Implementation.DataToolTipValueTextStyle, (FontWeight)v, "Verdana", 13d, FontStyles.Normal), "DataToolTipValueTextStyle");
            // Unlike the other tooltip text margins, the value text margin indents both sides:
            // left = ToPixelUnits(2d), top = ToPixelUnits(0d), right = ToPixelUnits(2d), bottom =
            // ToPixelUnits(0d).
            DataToolTipValueTextMarginProperty = RegisterInnerProperty("DataToolTipValueTextMargin", typeof(Thickness), new Thickness(DeviceUtils.ToPixelUnits(2d), DeviceUtils.ToPixelUnits(0d), DeviceUtils.ToPixelUnits(2d), DeviceUtils.ToPixelUnits(0d)), (c, v) => c.Implementation.DataToolTipValueTextMargin = (Thickness)v);
            // Series-colored value text is off by default. Turning it on forwards true; the
            // explicit DataToolTipValueTextColor brush remains a separate property and is not
            // cleared by this setter.
            DataToolTipValueTextUseSeriesColorsProperty = RegisterInnerProperty("DataToolTipValueTextUseSeriesColors", typeof(bool), false, (c, v) => c.Implementation.DataToolTipValueTextUseSeriesColors = (bool)v);
            // A literal string default, "N/A", shared as one string instance by all charts until a
            // chart sets its own value.
            DataToolTipValueTextWhenMissingDataProperty = RegisterInnerProperty("DataToolTipValueTextWhenMissingData", typeof(string), "N/A", (c, v) => c.Implementation.DataToolTipValueTextWhenMissingData = (string)v);

            // Read-only with the default DomainType.Category. The value reads as Category until
            // some code writes through DomainTypePropertyKey, and there is no callback to forward
            // changes.
            DomainTypePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("DomainType", typeof(DomainType), typeof(XamDomainChart), DomainType.Category, (PropertyChangedCallback)null);
            DomainTypeProperty = DomainTypePropertyKey.DependencyProperty;
            // Excluded and included property name lists, the former here and the latter further
            // down, are string[] values forwarded by reference with null defaults and no
            // cross-check.
            ExcludedPropertiesProperty = RegisterInnerProperty("ExcludedProperties", typeof(string[]), null, (c, v) => c.Implementation.ExcludedProperties = (string[])v);

            // The four final-value annotation settings are a background brush, an int precision
            // defaulting to -1, a text color and a visibility switch defaulting to false. They are
            // forwarded independently.
            FinalValueAnnotationsBackgroundProperty = RegisterInnerProperty("FinalValueAnnotationsBackground", typeof(Brush), null, (c, v) => c.Implementation.FinalValueAnnotationsBackground = (Brush)v);
            FinalValueAnnotationsPrecisionProperty = RegisterInnerProperty("FinalValueAnnotationsPrecision", typeof(int), -1, (c, v) => c.Implementation.FinalValueAnnotationsPrecision = (int)v);
            FinalValueAnnotationsTextColorProperty = RegisterInnerProperty("FinalValueAnnotationsTextColor", typeof(Brush), null, (c, v) => c.Implementation.FinalValueAnnotationsTextColor = (Brush)v);
            FinalValueAnnotationsVisibleProperty = RegisterInnerProperty("FinalValueAnnotationsVisible", typeof(bool), false, (c, v) => c.Implementation.FinalValueAnnotationsVisible = (bool)v);

            FocusBrushProperty = RegisterInnerProperty("FocusBrush", typeof(Brush), null, (c, v) => c.Implementation.FocusBrush = (Brush)v);
            // The focus dismiss delay is an int count of milliseconds, while the focus transition
            // duration below is a TimeSpan. The same 200-as-int and 300-ms-TimeSpan pair recurs
            // for highlighting and selection.
            FocusDismissDelayMillisecondsProperty = RegisterInnerProperty("FocusDismissDelayMilliseconds", typeof(int), 200, (c, v) => c.Implementation.FocusDismissDelayMilliseconds = (int)v);
            FocusModeProperty = RegisterInnerProperty("FocusMode", typeof(SeriesSelectionMode), SeriesSelectionMode.Auto, (c, v) => c.Implementation.FocusMode = (SeriesSelectionMode)v);
            // TimeSpan.FromMilliseconds(300d) yields 300 ms. The (TimeSpan)v cast means callers
            // must supply a TimeSpan, not a number of milliseconds.
            FocusTransitionDurationProperty = RegisterInnerProperty("FocusTransitionDuration", typeof(TimeSpan), TimeSpan.FromMilliseconds(300d), (c, v) => c.Implementation.FocusTransitionDuration = (TimeSpan)v);
            // GroupSorts and the Initial* strings further down are plain strings forwarded as set.
            // This layer does not parse them, so malformed text surfaces only where Implementation
            // reads it.
            GroupSortsProperty = RegisterInnerProperty("GroupSorts", typeof(string), null, (c, v) => c.Implementation.GroupSorts = (string)v);

            // Typed object with no cast in the lambda, so whatever value is set, null included,
            // goes to Implementation.HighlightedItemsSource unchanged.
            HighlightedItemsSourceProperty = RegisterInnerProperty("HighlightedItemsSource", typeof(object), null, (c, v) => c.Implementation.HighlightedItemsSource = v);
            HighlightedLegendItemVisibilityProperty = RegisterInnerProperty("HighlightedLegendItemVisibility", typeof(Visibility), Visibility.Visible, (c, v) => c.Implementation.HighlightedLegendItemVisibility = (Visibility)v);
            // Unlike most enum settings here, which default to Auto, the highlighted-values
            // display mode defaults to Overlay.
            HighlightedValuesDisplayModeProperty = RegisterInnerProperty("HighlightedValuesDisplayMode", typeof(SeriesHighlightedValuesDisplayMode), SeriesHighlightedValuesDisplayMode.Overlay, (c, v) => c.Implementation.HighlightedValuesDisplayMode = (SeriesHighlightedValuesDisplayMode)v);
            HighlightingBehaviorProperty = RegisterInnerProperty("HighlightingBehavior", typeof(SeriesHighlightingBehavior), SeriesHighlightingBehavior.Auto, (c, v) => c.Implementation.HighlightingBehavior = (SeriesHighlightingBehavior)v);
            // The highlighting dismiss delay (int, 200) and transition duration (TimeSpan, 300 ms)
            // repeat the focus pair. The fade opacity between them uses the NaN convention.
            HighlightingDismissDelayMillisecondsProperty = RegisterInnerProperty("HighlightingDismissDelayMilliseconds", typeof(int), 200, (c, v) => c.Implementation.HighlightingDismissDelayMilliseconds = (int)v);
            HighlightingFadeOpacityProperty = RegisterInnerProperty("HighlightingFadeOpacity", typeof(double), double.NaN, (c, v) => c.Implementation.HighlightingFadeOpacity = (double)v);
            HighlightingModeProperty = RegisterInnerProperty("HighlightingMode", typeof(SeriesHighlightingMode), SeriesHighlightingMode.Auto, (c, v) => c.Implementation.HighlightingMode = (SeriesHighlightingMode)v);
            HighlightingTransitionDurationProperty = RegisterInnerProperty("HighlightingTransitionDuration", typeof(TimeSpan), TimeSpan.FromMilliseconds(300d), (c, v) => c.Implementation.HighlightingTransitionDuration = (TimeSpan)v);

            // The horizontal scrollbar block mirrors the vertical block further down. Most of its
            // double settings default to NaN, and its size setting is a height where the vertical
            // one is a width.
            HorizontalViewScrollbarCornerRadiusProperty = RegisterInnerProperty("HorizontalViewScrollbarCornerRadius", typeof(double), double.NaN, (c, v) => c.Implementation.HorizontalViewScrollbarCornerRadius = (double)v);
            HorizontalViewScrollbarFillProperty = RegisterInnerProperty("HorizontalViewScrollbarFill", typeof(Brush), null, (c, v) => c.Implementation.HorizontalViewScrollbarFill = (Brush)v);
            HorizontalViewScrollbarHeightProperty = RegisterInnerProperty("HorizontalViewScrollbarHeight", typeof(double), double.NaN, (c, v) => c.Implementation.HorizontalViewScrollbarHeight = (double)v);
            HorizontalViewScrollbarInsetProperty = RegisterInnerProperty("HorizontalViewScrollbarInset", typeof(double), double.NaN, (c, v) => c.Implementation.HorizontalViewScrollbarInset = (double)v);
            HorizontalViewScrollbarMaxOpacityProperty = RegisterInnerProperty("HorizontalViewScrollbarMaxOpacity", typeof(double), double.NaN, (c, v) => c.Implementation.HorizontalViewScrollbarMaxOpacity = (double)v);
            // Scrollbar mode defaults to None for both directions, while the position enums
            // default to Auto.
            HorizontalViewScrollbarModeProperty = RegisterInnerProperty("HorizontalViewScrollbarMode", typeof(SeriesViewerScrollbarMode), SeriesViewerScrollbarMode.None, (c, v) => c.Implementation.HorizontalViewScrollbarMode = (SeriesViewerScrollbarMode)v);
            HorizontalViewScrollbarOutlineProperty = RegisterInnerProperty("HorizontalViewScrollbarOutline", typeof(Brush), null, (c, v) => c.Implementation.HorizontalViewScrollbarOutline = (Brush)v);
            HorizontalViewScrollbarPositionProperty = RegisterInnerProperty("HorizontalViewScrollbarPosition", typeof(SeriesViewerHorizontalScrollbarPosition), SeriesViewerHorizontalScrollbarPosition.Auto, (c, v) => c.Implementation.HorizontalViewScrollbarPosition = (SeriesViewerHorizontalScrollbarPosition)v);
            // Auto track insets default to true for both scrollbars. The start and end inset
            // doubles that follow default to NaN.
            HorizontalViewScrollbarShouldAddAutoTrackInsetsProperty = RegisterInnerProperty("HorizontalViewScrollbarShouldAddAutoTrackInsets", typeof(bool), true, (c, v) => c.Implementation.HorizontalViewScrollbarShouldAddAutoTrackInsets = (bool)v);
            HorizontalViewScrollbarStrokeThicknessProperty = RegisterInnerProperty("HorizontalViewScrollbarStrokeThickness", typeof(double), double.NaN, (c, v) => c.Implementation.HorizontalViewScrollbarStrokeThickness = (double)v);
            HorizontalViewScrollbarTrackEndInsetProperty = RegisterInnerProperty("HorizontalViewScrollbarTrackEndInset", typeof(double), double.NaN, (c, v) => c.Implementation.HorizontalViewScrollbarTrackEndInset = (double)v);
            HorizontalViewScrollbarTrackStartInsetProperty = RegisterInnerProperty("HorizontalViewScrollbarTrackStartInset", typeof(double), double.NaN, (c, v) => c.Implementation.HorizontalViewScrollbarTrackStartInset = (double)v);

            IncludedPropertiesProperty = RegisterInnerProperty("IncludedProperties", typeof(string[]), null, (c, v) => c.Implementation.IncludedProperties = (string[])v);
            // The initial filter, groups, highlight filter, sorts and summaries are each a
            // separate string with a null default, forwarded one at a time as they change.
            InitialFilterProperty = RegisterInnerProperty("InitialFilter", typeof(string), null, (c, v) => c.Implementation.InitialFilter = (string)v);
            InitialGroupsProperty = RegisterInnerProperty("InitialGroups", typeof(string), null, (c, v) => c.Implementation.InitialGroups = (string)v);
            InitialHighlightFilterProperty = RegisterInnerProperty("InitialHighlightFilter", typeof(string), null, (c, v) => c.Implementation.InitialHighlightFilter = (string)v);
            InitialSortsProperty = RegisterInnerProperty("InitialSorts", typeof(string), null, (c, v) => c.Implementation.InitialSorts = (string)v);
            InitialSummariesProperty = RegisterInnerProperty("InitialSummaries", typeof(string), null, (c, v) => c.Implementation.InitialSummaries = (string)v);
            // Stores an Action delegate. As with CommandCompleted, the lambda assigns it with =,
            // so a new value replaces the previous one on Implementation.
            InvalidateActionsProperty = RegisterInnerProperty("InvalidateActions", typeof(Action), null, (c, v) => c.Implementation.InvalidateActions = (Action)v);
            // Read-only like DomainType, defaulting to false. It changes only through
            // IsDetachedPropertyKey and has no forwarding callback.
            IsDetachedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("IsDetached", typeof(bool), typeof(XamDomainChart), false, (PropertyChangedCallback)null);
            IsDetachedProperty = IsDetachedPropertyKey.DependencyProperty;
            // Horizontal and vertical zoom are separate switches, both defaulting to true.
            // ShouldPanOnMaximumZoom, also true by default, is registered on its own further down.
            IsHorizontalZoomEnabledProperty = RegisterInnerProperty("IsHorizontalZoomEnabled", typeof(bool), true, (c, v) => c.Implementation.IsHorizontalZoomEnabled = (bool)v);
            IsSeriesHighlightingEnabledProperty = RegisterInnerProperty("IsSeriesHighlightingEnabled", typeof(bool), false, (c, v) => c.Implementation.IsSeriesHighlightingEnabled = (bool)v);
            IsUserAnnotationsEnabledProperty = RegisterInnerProperty("IsUserAnnotationsEnabled", typeof(bool), false, (c, v) => c.Implementation.IsUserAnnotationsEnabled = (bool)v);
            IsVerticalZoomEnabledProperty = RegisterInnerProperty("IsVerticalZoomEnabled", typeof(bool), true, (c, v) => c.Implementation.IsVerticalZoomEnabled = (bool)v);
            // ItemsSource is typed object and forwarded without a cast, like
            // HighlightedItemsSource. The read-only ActualItemsSource is a separate value that
            // this callback does not write.
            ItemsSourceProperty = RegisterInnerProperty("ItemsSource", typeof(object), null, (c, v) => c.Implementation.ItemsSource = v);

            // The legend is forwarded as a LegendBase reference. Assigning null forwards null, and
            // the cast throws for any non-null value that is not a LegendBase.
            LegendProperty = RegisterInnerProperty("Legend", typeof(LegendBase), null, (c, v) => c.Implementation.Legend = (LegendBase)v);
            LegendHighlightingModeProperty = RegisterInnerProperty("LegendHighlightingMode", typeof(LegendHighlightingMode), LegendHighlightingMode.Auto, (c, v) => c.Implementation.LegendHighlightingMode = (LegendHighlightingMode)v);
            // Badge mode defaults to MatchSeries rather than an Auto member, and badge shape
            // defaults to Automatic, the same default used for DataToolTipBadgeShape.
            LegendItemBadgeModeProperty = RegisterInnerProperty("LegendItemBadgeMode", typeof(LegendItemBadgeMode), LegendItemBadgeMode.MatchSeries, (c, v) => c.Implementation.LegendItemBadgeMode = (LegendItemBadgeMode)v);
            LegendItemBadgeShapeProperty = RegisterInnerProperty("LegendItemBadgeShape", typeof(LegendItemBadgeShape), LegendItemBadgeShape.Automatic, (c, v) => c.Implementation.LegendItemBadgeShape = (LegendItemBadgeShape)v);
            LegendItemVisibilityProperty = RegisterInnerProperty("LegendItemVisibility", typeof(Visibility), Visibility.Visible, (c, v) => c.Implementation.LegendItemVisibility = (Visibility)v);

            // Marker behavior defaults to Circle. The marker brushes, outlines and types
            // collections that follow default to null and are forwarded by reference.
            MarkerAutomaticBehaviorProperty = RegisterInnerProperty("MarkerAutomaticBehavior", typeof(MarkerAutomaticBehavior), MarkerAutomaticBehavior.Circle, (c, v) => c.Implementation.MarkerAutomaticBehavior = (MarkerAutomaticBehavior)v);
            MarkerBrushesProperty = RegisterInnerProperty("MarkerBrushes", typeof(BrushCollection), null, (c, v) => c.Implementation.MarkerBrushes = (BrushCollection)v);
            MarkerFillModeProperty = RegisterInnerProperty("MarkerFillMode", typeof(MarkerFillMode), MarkerFillMode.Auto, (c, v) => c.Implementation.MarkerFillMode = (MarkerFillMode)v);
            MarkerFillOpacityProperty = RegisterInnerProperty("MarkerFillOpacity", typeof(double), double.NaN, (c, v) => c.Implementation.MarkerFillOpacity = (double)v);
            // An int default of 400, forwarded without clamping. Zero or negative values reach
            // Implementation.MarkerMaxCount exactly as set.
            MarkerMaxCountProperty = RegisterInnerProperty("MarkerMaxCount", typeof(int), 400, (c, v) => c.Implementation.MarkerMaxCount = (int)v);
            MarkerOutlineModeProperty = RegisterInnerProperty("MarkerOutlineMode", typeof(MarkerOutlineMode), MarkerOutlineMode.Auto, (c, v) => c.Implementation.MarkerOutlineMode = (MarkerOutlineMode)v);
            MarkerOutlinesProperty = RegisterInnerProperty("MarkerOutlines", typeof(BrushCollection), null, (c, v) => c.Implementation.MarkerOutlines = (BrushCollection)v);
            MarkerThicknessProperty = RegisterInnerProperty("MarkerThickness", typeof(double), double.NaN, (c, v) => c.Implementation.MarkerThickness = (double)v);
            MarkerTypesProperty = RegisterInnerProperty("MarkerTypes", typeof(MarkerTypeCollection), null, (c, v) => c.Implementation.MarkerTypes = (MarkerTypeCollection)v);

            // Outline mode defaults to Auto, while Outlines is a BrushCollection with a null
            // default. Both are forwarded independently of the read-only ActualBrushes.
            OutlineModeProperty = RegisterInnerProperty("OutlineMode", typeof(SeriesOutlineMode), SeriesOutlineMode.Auto, (c, v) => c.Implementation.OutlineMode = (SeriesOutlineMode)v);
            OutlinesProperty = RegisterInnerProperty("Outlines", typeof(BrushCollection), null, (c, v) => c.Implementation.Outlines = (BrushCollection)v);
            // All four sides default to double.NaN through the four-argument Thickness
            // constructor. The lambda forwards the whole Thickness, so changing one side means
            // setting a new Thickness value.
            PlotAreaMarginProperty = RegisterInnerProperty("PlotAreaMargin", typeof(Thickness), new Thickness(double.NaN, double.NaN, double.NaN, double.NaN), (c, v) => c.Implementation.PlotAreaMargin = (Thickness)v);
            // Resolution uses the NaN default and is forwarded unvalidated.
            ResolutionProperty = RegisterInnerProperty("Resolution", typeof(double), double.NaN, (c, v) => c.Implementation.Resolution = (double)v);

            // Selection repeats the focus and highlighting timing pair: an int 200 dismiss delay
            // and a 300 ms TimeSpan transition. Its mode uses the same SeriesSelectionMode enum as
            // FocusMode.
            SelectionBehaviorProperty = RegisterInnerProperty("SelectionBehavior", typeof(SeriesSelectionBehavior), SeriesSelectionBehavior.Auto, (c, v) => c.Implementation.SelectionBehavior = (SeriesSelectionBehavior)v);
            SelectionBrushProperty = RegisterInnerProperty("SelectionBrush", typeof(Brush), null, (c, v) => c.Implementation.SelectionBrush = (Brush)v);
            SelectionDismissDelayMillisecondsProperty = RegisterInnerProperty("SelectionDismissDelayMilliseconds", typeof(int), 200, (c, v) => c.Implementation.SelectionDismissDelayMilliseconds = (int)v);
            SelectionModeProperty = RegisterInnerProperty("SelectionMode", typeof(SeriesSelectionMode), SeriesSelectionMode.Auto, (c, v) => c.Implementation.SelectionMode = (SeriesSelectionMode)v);
            SelectionTransitionDurationProperty = RegisterInnerProperty("SelectionTransitionDuration", typeof(TimeSpan), TimeSpan.FromMilliseconds(300d), (c, v) => c.Implementation.SelectionTransitionDuration = (TimeSpan)v);
            // Horizontal and vertical series plot-area margin modes are separate enums, each
            // defaulting to Auto, and separate from ComputedPlotAreaMarginMode.
            SeriesPlotAreaMarginHorizontalModeProperty = RegisterInnerProperty("SeriesPlotAreaMarginHorizontalMode", typeof(SeriesPlotAreaMarginHorizontalMode), SeriesPlotAreaMarginHorizontalMode.Auto, (c, v) => c.Implementation.SeriesPlotAreaMarginHorizontalMode = (SeriesPlotAreaMarginHorizontalMode)v);
            SeriesPlotAreaMarginVerticalModeProperty = RegisterInnerProperty("SeriesPlotAreaMarginVerticalMode", typeof(SeriesPlotAreaMarginVerticalMode), SeriesPlotAreaMarginVerticalMode.Auto, (c, v) => c.Implementation.SeriesPlotAreaMarginVerticalMode = (SeriesPlotAreaMarginVerticalMode)v);
            SeriesValueLayerUseLegendProperty = RegisterInnerProperty("SeriesValueLayerUseLegend", typeof(bool), false, (c, v) => c.Implementation.SeriesValueLayerUseLegend = (bool)v);
            ShouldAvoidAxisAnnotationCollisionsProperty = RegisterInnerProperty("ShouldAvoidAxisAnnotationCollisions", typeof(bool), false, (c, v) => c.Implementation.ShouldAvoidAxisAnnotationCollisions = (bool)v);
            // Mock data display and its skeleton style are two independent switches, both false by
            // default. Setting one does not change the other.
            ShouldDisplayMockDataProperty = RegisterInnerProperty("ShouldDisplayMockData", typeof(bool), false, (c, v) => c.Implementation.ShouldDisplayMockData = (bool)v);
            ShouldPanOnMaximumZoomProperty = RegisterInnerProperty("ShouldPanOnMaximumZoom", typeof(bool), true, (c, v) => c.Implementation.ShouldPanOnMaximumZoom = (bool)v);
            ShouldSimulateHoverMoveCrosshairPointProperty = RegisterInnerProperty("ShouldSimulateHoverMoveCrosshairPoint", typeof(bool), false, (c, v) => c.Implementation.ShouldSimulateHoverMoveCrosshairPoint = (bool)v);
            ShouldUseSkeletonStyleForMockDataProperty = RegisterInnerProperty("ShouldUseSkeletonStyleForMockData", typeof(bool), false, (c, v) => c.Implementation.ShouldUseSkeletonStyleForMockData = (bool)v);

            // Unlike the tooltip text, the subtitle's font parts are not folded into a text style.
            // Family, size, stretch, style, weight, foreground and margin each pass no innerName,
            // so each forwards to a same-named Implementation member.
            SubtitleProperty = RegisterInnerProperty("Subtitle", typeof(string), null, (c, v) => c.Implementation.Subtitle = (string)v);
            SubtitleAlignmentProperty = RegisterInnerProperty("SubtitleAlignment", typeof(HorizontalAlignment), HorizontalAlignment.Center, (c, v) => c.Implementation.SubtitleAlignment = (HorizontalAlignment)v);
            SubtitleFontFamilyProperty = RegisterInnerProperty("SubtitleFontFamily", typeof(FontFamily), null, (c, v) => c.Implementation.SubtitleFontFamily = (FontFamily)v);
            // The subtitle size defaults to 0d and the family to null, rather than the 13d and
            // Verdana used by the tooltip styles. The stretch, style and weight defaults are the
            // struct defaults of their types.
            SubtitleFontSizeProperty = RegisterInnerProperty("SubtitleFontSize", typeof(double), 0d, (c, v) => c.Implementation.SubtitleFontSize = (double)v);
            SubtitleFontStretchProperty = RegisterInnerProperty("SubtitleFontStretch", typeof(FontStretch), default(FontStretch), (c, v) => c.Implementation.SubtitleFontStretch = (FontStretch)v);
            SubtitleFontStyleProperty = RegisterInnerProperty("SubtitleFontStyle", typeof(FontStyle), default(FontStyle), (c, v) => c.Implementation.SubtitleFontStyle = (FontStyle)v);
            SubtitleFontWeightProperty = RegisterInnerProperty("SubtitleFontWeight", typeof(FontWeight), default(FontWeight), (c, v) => c.Implementation.SubtitleFontWeight = (FontWeight)v);
            SubtitleForegroundProperty = RegisterInnerProperty("SubtitleForeground", typeof(Brush), null, (c, v) => c.Implementation.SubtitleForeground = (Brush)v);
            // default(Thickness) has all four sides at 0. The value is forwarded as a whole, like
            // the other margins.
            SubtitleMarginProperty = RegisterInnerProperty("SubtitleMargin", typeof(Thickness), default(Thickness), (c, v) => c.Implementation.SubtitleMargin = (Thickness)v);
            // This double property is named Thickness, which is also the name of the
            // System.Windows.Thickness struct used elsewhere in this constructor. Here
            // typeof(double) and the (double)v cast apply, with the NaN default.
            ThicknessProperty = RegisterInnerProperty("Thickness", typeof(double), double.NaN, (c, v) => c.Implementation.Thickness = (double)v);
            // The title block repeats the subtitle layout exactly: null text, Center alignment,
            // null family, 0d size, struct defaults for stretch, style and weight, null foreground
            // and a zero margin.
            TitleProperty = RegisterInnerProperty("Title", typeof(string), null, (c, v) => c.Implementation.Title = (string)v);
            TitleAlignmentProperty = RegisterInnerProperty("TitleAlignment", typeof(HorizontalAlignment), HorizontalAlignment.Center, (c, v) => c.Implementation.TitleAlignment = (HorizontalAlignment)v);
            TitleFontFamilyProperty = RegisterInnerProperty("TitleFontFamily", typeof(FontFamily), null, (c, v) => c.Implementation.TitleFontFamily = (FontFamily)v);
            TitleFontSizeProperty = RegisterInnerProperty("TitleFontSize", typeof(double), 0d, (c, v) => c.Implementation.TitleFontSize = (double)v);
            TitleFontStretchProperty = RegisterInnerProperty("TitleFontStretch", typeof(FontStretch), default(FontStretch), (c, v) => c.Implementation.TitleFontStretch = (FontStretch)v);
            TitleFontStyleProperty = RegisterInnerProperty("TitleFontStyle", typeof(FontStyle), default(FontStyle), (c, v) => c.Implementation.TitleFontStyle = (FontStyle)v);
            TitleFontWeightProperty = RegisterInnerProperty("TitleFontWeight", typeof(FontWeight), default(FontWeight), (c, v) => c.Implementation.TitleFontWeight = (FontWeight)v);
            TitleForegroundProperty = RegisterInnerProperty("TitleForeground", typeof(Brush), null, (c, v) => c.Implementation.TitleForeground = (Brush)v);
            TitleMarginProperty = RegisterInnerProperty("TitleMargin", typeof(Thickness), default(Thickness), (c, v) => c.Implementation.TitleMargin = (Thickness)v);

            // ToolTips is an IList forwarded by reference, so adding items to the list afterwards
            // calls no SetValue and this callback does not run.
            ToolTipsProperty = RegisterInnerProperty("ToolTips", typeof(IList), null, (c, v) => c.Implementation.ToolTips = (IList)v);
            ToolTipStyleProperty = RegisterInnerProperty("ToolTipStyle", typeof(Style), null, (c, v) => c.Implementation.ToolTipStyle = (Style)v);
            // The tooltip type defaults to ToolTipType.Data. The tooltip style is a separate WPF
            // Style reference with a null default.
            ToolTipTypeProperty = RegisterInnerProperty("ToolTipType", typeof(ToolTipType), ToolTipType.Data, (c, v) => c.Implementation.ToolTipType = (ToolTipType)v);
            // default(TimeSpan) is TimeSpan.Zero. By contrast, the transition-in and
            // transition-out durations default to TimeSpan.FromSeconds(1d), one second each.
            TransitionDurationProperty = RegisterInnerProperty("TransitionDuration", typeof(TimeSpan), default(TimeSpan), (c, v) => c.Implementation.TransitionDuration = (TimeSpan)v);
            // The easing functions for the general, in and out transitions default to null and are
            // forwarded as EasingFunctionBase references.
            TransitionEasingFunctionProperty = RegisterInnerProperty("TransitionEasingFunction", typeof(EasingFunctionBase), null, (c, v) => c.Implementation.TransitionEasingFunction = (EasingFunctionBase)v);
            TransitionInDurationProperty = RegisterInnerProperty("TransitionInDuration", typeof(TimeSpan), TimeSpan.FromSeconds(1d), (c, v) => c.Implementation.TransitionInDuration = (TimeSpan)v);
            TransitionInEasingFunctionProperty = RegisterInnerProperty("TransitionInEasingFunction", typeof(EasingFunctionBase), null, (c, v) => c.Implementation.TransitionInEasingFunction = (EasingFunctionBase)v);
            TransitionOutDurationProperty = RegisterInnerProperty("TransitionOutDuration", typeof(TimeSpan), TimeSpan.FromSeconds(1d), (c, v) => c.Implementation.TransitionOutDuration = (TimeSpan)v);
            TransitionOutEasingFunctionProperty = RegisterInnerProperty("TransitionOutEasingFunction", typeof(EasingFunctionBase), null, (c, v) => c.Implementation.TransitionOutEasingFunction = (EasingFunctionBase)v);

            TrendLineBrushesProperty = RegisterInnerProperty("TrendLineBrushes", typeof(BrushCollection), null, (c, v) => c.Implementation.TrendLineBrushes = (BrushCollection)v);
            TrendLineLayerUseLegendProperty = RegisterInnerProperty("TrendLineLayerUseLegend", typeof(bool), false, (c, v) => c.Implementation.TrendLineLayerUseLegend = (bool)v);
            // TrendLinePeriod defaults to the int 7 and TrendLineThickness to 1.5. The literal 1.5
            // is already a double, so it matches typeof(double) without a suffix.
            TrendLinePeriodProperty = RegisterInnerProperty("TrendLinePeriod", typeof(int), 7, (c, v) => c.Implementation.TrendLinePeriod = (int)v);
            TrendLineThicknessProperty = RegisterInnerProperty("TrendLineThickness", typeof(double), 1.5, (c, v) => c.Implementation.TrendLineThickness = (double)v);
            // The single TrendLineType, defaulting to None, and the TrendLineTypes collection,
            // defaulting to null, are two independent properties forwarded to two separate
            // Implementation members.
            TrendLineTypeProperty = RegisterInnerProperty("TrendLineType", typeof(TrendLineType), TrendLineType.None, (c, v) => c.Implementation.TrendLineType = (TrendLineType)v);
            TrendLineTypesProperty = RegisterInnerProperty("TrendLineTypes", typeof(TrendLineTypeCollection), null, (c, v) => c.Implementation.TrendLineTypes = (TrendLineTypeCollection)v);
            // Unknown-value plotting defaults to LinearInterpolate rather than an Auto member.
            UnknownValuePlottingProperty = RegisterInnerProperty("UnknownValuePlotting", typeof(UnknownValuePlotting), UnknownValuePlotting.LinearInterpolate, (c, v) => c.Implementation.UnknownValuePlotting = (UnknownValuePlotting)v);
            UseValueForAutoCalloutLabelsProperty = RegisterInnerProperty("UseValueForAutoCalloutLabels", typeof(bool), true, (c, v) => c.Implementation.UseValueForAutoCalloutLabels = (bool)v);
            // Value lines, their brushes and their thickness are three properties. The collections
            // default to null and the thickness to NaN.
            ValueLinesProperty = RegisterInnerProperty("ValueLines", typeof(ValueModeCollection), null, (c, v) => c.Implementation.ValueLines = (ValueModeCollection)v);
            ValueLinesBrushesProperty = RegisterInnerProperty("ValueLinesBrushes", typeof(BrushCollection), null, (c, v) => c.Implementation.ValueLinesBrushes = (BrushCollection)v);
            ValueLinesThicknessProperty = RegisterInnerProperty("ValueLinesThickness", typeof(double), double.NaN, (c, v) => c.Implementation.ValueLinesThickness = (double)v);

            // The vertical scrollbar mirrors the horizontal block above: NaN for most doubles,
            // None for mode, Auto for position and true for auto track insets.
            VerticalViewScrollbarCornerRadiusProperty = RegisterInnerProperty("VerticalViewScrollbarCornerRadius", typeof(double), double.NaN, (c, v) => c.Implementation.VerticalViewScrollbarCornerRadius = (double)v);
            VerticalViewScrollbarFillProperty = RegisterInnerProperty("VerticalViewScrollbarFill", typeof(Brush), null, (c, v) => c.Implementation.VerticalViewScrollbarFill = (Brush)v);
            VerticalViewScrollbarInsetProperty = RegisterInnerProperty("VerticalViewScrollbarInset", typeof(double), double.NaN, (c, v) => c.Implementation.VerticalViewScrollbarInset = (double)v);
            VerticalViewScrollbarMaxOpacityProperty = RegisterInnerProperty("VerticalViewScrollbarMaxOpacity", typeof(double), double.NaN, (c, v) => c.Implementation.VerticalViewScrollbarMaxOpacity = (double)v);
            VerticalViewScrollbarModeProperty = RegisterInnerProperty("VerticalViewScrollbarMode", typeof(SeriesViewerScrollbarMode), SeriesViewerScrollbarMode.None, (c, v) => c.Implementation.VerticalViewScrollbarMode = (SeriesViewerScrollbarMode)v);
            VerticalViewScrollbarOutlineProperty = RegisterInnerProperty("VerticalViewScrollbarOutline", typeof(Brush), null, (c, v) => c.Implementation.VerticalViewScrollbarOutline = (Brush)v);
            VerticalViewScrollbarPositionProperty = RegisterInnerProperty("VerticalViewScrollbarPosition", typeof(SeriesViewerVerticalScrollbarPosition), SeriesViewerVerticalScrollbarPosition.Auto, (c, v) => c.Implementation.VerticalViewScrollbarPosition = (SeriesViewerVerticalScrollbarPosition)v);
            VerticalViewScrollbarShouldAddAutoTrackInsetsProperty = RegisterInnerProperty("VerticalViewScrollbarShouldAddAutoTrackInsets", typeof(bool), true, (c, v) => c.Implementation.VerticalViewScrollbarShouldAddAutoTrackInsets = (bool)v);
            VerticalViewScrollbarStrokeThicknessProperty = RegisterInnerProperty("VerticalViewScrollbarStrokeThickness", typeof(double), double.NaN, (c, v) => c.Implementation.VerticalViewScrollbarStrokeThickness = (double)v);
            VerticalViewScrollbarTrackEndInsetProperty = RegisterInnerProperty("VerticalViewScrollbarTrackEndInset", typeof(double), double.NaN, (c, v) => c.Implementation.VerticalViewScrollbarTrackEndInset = (double)v);
            VerticalViewScrollbarTrackStartInsetProperty = RegisterInnerProperty("VerticalViewScrollbarTrackStartInset", typeof(double), double.NaN, (c, v) => c.Implementation.VerticalViewScrollbarTrackStartInset = (double)v);
            // The vertical scrollbar's size setting is a width, where the horizontal block has a
            // height. Both default to NaN.
            VerticalViewScrollbarWidthProperty = RegisterInnerProperty("VerticalViewScrollbarWidth", typeof(double), double.NaN, (c, v) => c.Implementation.VerticalViewScrollbarWidth = (double)v);

            // Read-only Rect with default(Rect), which is X 0, Y 0, Width 0, Height 0, not
            // Rect.Empty. It is written only through ViewportPropertyKey.
            ViewportPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("Viewport", typeof(Rect), typeof(XamDomainChart), default(Rect), (PropertyChangedCallback)null);
            ViewportProperty = ViewportPropertyKey.DependencyProperty;
            // The default window is new Rect(0d, 0d, 1d, 1d): X 0, Y 0, Width 1, Height 1, so
            // Right and Bottom are both 1. The whole Rect is forwarded as one value.
            WindowRectProperty = RegisterInnerProperty("WindowRect", typeof(Rect), new Rect(0d, 0d, 1d, 1d), (c, v) => c.Implementation.WindowRect = (Rect)v);
            // The minimum height and width for WindowRect and for the window size are four
            // separate doubles defaulting to NaN. Nothing here compares them with WindowRect
            // itself.
            WindowRectMinHeightProperty = RegisterInnerProperty("WindowRectMinHeight", typeof(double), double.NaN, (c, v) => c.Implementation.WindowRectMinHeight = (double)v);
            WindowRectMinWidthProperty = RegisterInnerProperty("WindowRectMinWidth", typeof(double), double.NaN, (c, v) => c.Implementation.WindowRectMinWidth = (double)v);
            WindowSizeMinHeightProperty = RegisterInnerProperty("WindowSizeMinHeight", typeof(double), double.NaN, (c, v) => c.Implementation.WindowSizeMinHeight = (double)v);
            WindowSizeMinWidthProperty = RegisterInnerProperty("WindowSizeMinWidth", typeof(double), double.NaN, (c, v) => c.Implementation.WindowSizeMinWidth = (double)v);

            // Points the default style key at XamDomainChart, so WPF looks up a default style
            // keyed by that type. Derived types inherit this metadata unless they override
            // DefaultStyleKeyProperty for themselves.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDomainChart), new FrameworkPropertyMetadata(typeof(XamDomainChart)));
        }

        /// <summary>
        /// Registers a dependency property whose changes are forwarded to the inner chart.
        /// </summary>
        private static DependencyProperty RegisterInnerProperty(string name, Type propertyType, object defaultValue, Action<XamDomainChart, object> setInner, string innerName = null)
        {
            // Every writable inner property uses this one callback shape. It casts d to
            // XamDomainChart, so it expects to run for chart instances. It passes e.NewValue, the
            // setter lambda and innerName ?? name to SetInnerProperty, dropping the old value. The
            // name is chosen inside the callback on each change: the public property name, unless
            // a caller supplied innerName, as the font-part properties do with their shared
            // text-style names.
            return DependencyPropertyUtilities.Register(name, propertyType, typeof(XamDomainChart), defaultValue, new PropertyChangedCallback((d, e) =>
                SetInnerProperty<XamDomainChart>((XamDomainChart)d, e.NewValue, setInner, innerName ?? name)));
        }
    }
}
