/*
 * Mirrors state from the chart's Implementation object onto this control's dependency properties,
 * then announces the change through OnPropertyChanged. OnImplementation_PropertyChanged takes a
 * property name. A null or empty name copies every mirrored value and raises a single
 * PropertyChanged with an empty name. A specific name copies only that value and raises the
 * matching event. Read-only properties are written with SetValue through their
 * DependencyPropertyKey, and the rest with SetCurrentValue. Each text-style value is split by
 * FontUtil into family, size, weight and style properties, and its event is raised under those
 * four derived names rather than under the style name.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Toolbar;
using Synetors.Serialization;
using System.Runtime.CompilerServices;
using System.Diagnostics.Contracts;
using System.Security;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a Control for displaying charts without displaying axes or titles.
	/// </summary>
	public abstract partial class XamDomainChart : Control, INotifyPropertyChanged, IToolbarTarget, IWidgetExternalObject
	{
		#region Implementation		
		/// <summary>
		/// Synchronizes the control from Implementation in two passes: it copies values first and
		/// raises notifications second. Because of that order, a PropertyChanged handler that reads
		/// the control already sees the new value. The method is virtual, so a derived chart can
		/// override it; an override that skips the base call leaves every property below
		/// unmirrored. A name that matches no case in either switch is ignored entirely: nothing is
		/// copied and no event is raised.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged(string propertyName)
		{
			// Refresh all properties.
			if (string.IsNullOrEmpty(propertyName))
			{
				// ActualBrushes, ActualHighlightedItemsSource and ActualItemsSource are written
				// through their ...PropertyKey fields because WPF accepts writes to a read-only
				// dependency property only through its DependencyPropertyKey. If a property is
				// ever switched between read-only and writable, its call here and its case in the
				// single-property switch must change together, or one of the two paths will start
				// failing.
				SetValue(ActualBrushesPropertyKey, Implementation.ActualBrushes);
				SetValue(ActualHighlightedItemsSourcePropertyKey, Implementation.ActualHighlightedItemsSource);
				SetValue(ActualItemsSourcePropertyKey, Implementation.ActualItemsSource);
				// ActualOutlines differs from the three Actual... properties above: it is written
				// with SetCurrentValue through its public ActualOutlinesProperty field, so this
				// method treats it as writable. Its single-property case below uses the same form,
				// which keeps the full refresh and the targeted refresh consistent.
				SetCurrentValue(ActualOutlinesProperty, Implementation.ActualOutlines);
				// Most writable properties from here on use SetCurrentValue. It changes the
				// effective value and leaves the value source in place. Plain SetValue would store
				// a local value and replace any one-way binding the application had set on the
				// same property, so after the first refresh that binding would stop delivering
				// values. WPF also skips change callbacks when the new value equals the current
				// one, so repeated full refreshes with unchanged values do little work on the
				// dependency-property side.
				SetCurrentValue(AlignsGridLinesToPixelsProperty, Implementation.AlignsGridLinesToPixels);
				SetCurrentValue(AnimateSeriesWhenAxisRangeChangesProperty, Implementation.AnimateSeriesWhenAxisRangeChanges);
				SetCurrentValue(AreaFillOpacityProperty, Implementation.AreaFillOpacity);
				// AutoCalloutsVisible and CalloutsVisible are separate properties and are mirrored
				// independently. Each one follows only its own Implementation property, so neither
				// write affects the other here.
				SetCurrentValue(AutoCalloutsVisibleProperty, Implementation.AutoCalloutsVisible);
				SetCurrentValue(BrushesProperty, Implementation.Brushes);
				// The callout block runs in alphabetical order of the property name, like the rest
				// of this list and the cases in both switches. That shared ordering makes it
				// practical to check by eye that a name appears in all three places: here, in the
				// value-copy switch and in the event switch.
				SetCurrentValue(CalloutCollisionModeProperty, Implementation.CalloutCollisionMode);
				SetCurrentValue(CalloutsAllowedPositionsProperty, Implementation.CalloutsAllowedPositions);
				SetCurrentValue(CalloutsAutoLabelPrecisionProperty, Implementation.CalloutsAutoLabelPrecision);
				SetCurrentValue(CalloutsBackgroundProperty, Implementation.CalloutsBackground);
				SetCurrentValue(CalloutsContentMemberPathProperty, Implementation.CalloutsContentMemberPath);
				SetCurrentValue(CalloutsDarkTextColorProperty, Implementation.CalloutsDarkTextColor);
				SetCurrentValue(CalloutsItemsSourceProperty, Implementation.CalloutsItemsSource);
				SetCurrentValue(CalloutsLabelMemberPathProperty, Implementation.CalloutsLabelMemberPath);
				SetCurrentValue(CalloutsLeaderBrushProperty, Implementation.CalloutsLeaderBrush);
				SetCurrentValue(CalloutsLightTextColorProperty, Implementation.CalloutsLightTextColor);
				SetCurrentValue(CalloutsOutlineProperty, Implementation.CalloutsOutline);
				SetCurrentValue(CalloutsStrokeThicknessProperty, Implementation.CalloutsStrokeThickness);
				SetCurrentValue(CalloutsTextColorProperty, Implementation.CalloutsTextColor);
				// CalloutsTextStyle has no dependency property of its own. Its value is read four
				// times and passed through FontUtil to fill CalloutsFontFamily, CalloutsFontSize,
				// CalloutsFontWeight and CalloutsFontStyle. Each call also gets a fixed second
				// argument: Verdana, 13.0, FontWeights.Normal or FontStyles.Normal. The same four
				// literals appear in every text-style group below and again in the matching switch
				// cases, so changing one means editing both places, or a full refresh and a
				// targeted refresh will produce different fonts.
				SetCurrentValue(CalloutsFontFamilyProperty, FontUtil.GetFontFamily(Implementation.CalloutsTextStyle, "Verdana"));
				SetCurrentValue(CalloutsFontSizeProperty, FontUtil.GetFontSize(Implementation.CalloutsTextStyle, 13.0));
				SetCurrentValue(CalloutsFontWeightProperty, FontUtil.GetFontWeight(Implementation.CalloutsTextStyle, FontWeights.Normal));
				SetCurrentValue(CalloutsFontStyleProperty, FontUtil.GetFontStyle(Implementation.CalloutsTextStyle, FontStyles.Normal));
				// CalloutStyleUpdatingEventEnabled is spelled with a singular Callout, unlike its
				// neighbours. It sorts after CalloutsTextStyle only because of that spelling, and
				// the case labels must use exactly this spelling to match.
				SetCurrentValue(CalloutStyleUpdatingEventEnabledProperty, Implementation.CalloutStyleUpdatingEventEnabled);
				SetCurrentValue(CalloutsUseAutoContrastingLabelColorsProperty, Implementation.CalloutsUseAutoContrastingLabelColors);
				SetCurrentValue(CalloutsUseItemColorForFillProperty, Implementation.CalloutsUseItemColorForFill);
				SetCurrentValue(CalloutsUseItemColorForOutlineProperty, Implementation.CalloutsUseItemColorForOutline);
				SetCurrentValue(CalloutsVisibleProperty, Implementation.CalloutsVisible);
				SetCurrentValue(CalloutsXMemberPathProperty, Implementation.CalloutsXMemberPath);
				SetCurrentValue(CalloutsYMemberPathProperty, Implementation.CalloutsYMemberPath);
				// CommandCompleted is mirrored like any other value. Whatever object
				// Implementation returns is stored in the dependency property and is not invoked
				// or inspected here.
				SetCurrentValue(CommandCompletedProperty, Implementation.CommandCompleted);
				SetCurrentValue(ComputedPlotAreaMarginModeProperty, Implementation.ComputedPlotAreaMarginMode);
				// Crosshair settings are copied one property at a time, with separate X-axis and
				// Y-axis values for background, precision and text color. Nothing here ties an X
				// value to its Y counterpart, so a notification naming only one axis updates only
				// that axis.
				SetCurrentValue(CrosshairsAnnotationEnabledProperty, Implementation.CrosshairsAnnotationEnabled);
				SetCurrentValue(CrosshairsAnnotationXAxisBackgroundProperty, Implementation.CrosshairsAnnotationXAxisBackground);
				SetCurrentValue(CrosshairsAnnotationXAxisPrecisionProperty, Implementation.CrosshairsAnnotationXAxisPrecision);
				SetCurrentValue(CrosshairsAnnotationXAxisTextColorProperty, Implementation.CrosshairsAnnotationXAxisTextColor);
				SetCurrentValue(CrosshairsAnnotationYAxisBackgroundProperty, Implementation.CrosshairsAnnotationYAxisBackground);
				SetCurrentValue(CrosshairsAnnotationYAxisPrecisionProperty, Implementation.CrosshairsAnnotationYAxisPrecision);
				SetCurrentValue(CrosshairsAnnotationYAxisTextColorProperty, Implementation.CrosshairsAnnotationYAxisTextColor);
				SetCurrentValue(CrosshairsDisplayModeProperty, Implementation.CrosshairsDisplayMode);
				SetCurrentValue(CrosshairsLineHorizontalStrokeProperty, Implementation.CrosshairsLineHorizontalStroke);
				SetCurrentValue(CrosshairsLineThicknessProperty, Implementation.CrosshairsLineThickness);
				SetCurrentValue(CrosshairsLineVerticalStrokeProperty, Implementation.CrosshairsLineVerticalStroke);
				SetCurrentValue(CrosshairsSkipInvalidDataProperty, Implementation.CrosshairsSkipInvalidData);
				SetCurrentValue(CrosshairsSkipZeroValueFragmentsProperty, Implementation.CrosshairsSkipZeroValueFragments);
				SetCurrentValue(CrosshairsSnapToDataProperty, Implementation.CrosshairsSnapToData);
				// The DataToolTip block mixes two kinds of entries. Plain values such as margins,
				// offsets, visibility flags and format strings are copied unchanged. ...TextStyle
				// values are each expanded into four font properties. A new tooltip text element
				// needs its lines here, a case in the value-copy switch and event names in the
				// event switch. For a style, that means four OnPropertyChanged calls under the
				// derived names, not one under the style name.
				SetCurrentValue(DataToolTipBadgeMarginProperty, Implementation.DataToolTipBadgeMargin);
				SetCurrentValue(DataToolTipBadgeShapeProperty, Implementation.DataToolTipBadgeShape);
				SetCurrentValue(DataToolTipDefaultPositionOffsetXProperty, Implementation.DataToolTipDefaultPositionOffsetX);
				SetCurrentValue(DataToolTipDefaultPositionOffsetYProperty, Implementation.DataToolTipDefaultPositionOffsetY);
				// DataToolTipExcludedColumns, DataToolTipExcludedSeries and the matching
				// Included... values are stored as they are. This method never merges or checks
				// included against excluded entries, so a column listed in both is passed through
				// unchanged.
				SetCurrentValue(DataToolTipExcludedColumnsProperty, Implementation.DataToolTipExcludedColumns);
				SetCurrentValue(DataToolTipExcludedSeriesProperty, Implementation.DataToolTipExcludedSeries);
				SetCurrentValue(DataToolTipGroupedPositionModeXProperty, Implementation.DataToolTipGroupedPositionModeX);
				SetCurrentValue(DataToolTipGroupedPositionModeYProperty, Implementation.DataToolTipGroupedPositionModeY);
				SetCurrentValue(DataToolTipGroupingModeProperty, Implementation.DataToolTipGroupingMode);
				SetCurrentValue(DataToolTipGroupRowMarginProperty, Implementation.DataToolTipGroupRowMargin);
				SetCurrentValue(DataToolTipGroupRowVisibleProperty, Implementation.DataToolTipGroupRowVisible);
				SetCurrentValue(DataToolTipGroupTextColorProperty, Implementation.DataToolTipGroupTextColor);
				SetCurrentValue(DataToolTipGroupTextMarginProperty, Implementation.DataToolTipGroupTextMargin);
				// Same FontUtil expansion as the callouts, applied to DataToolTipGroupTextStyle.
				// The group font properties never receive the style object itself, only the four
				// values FontUtil returns from it. Implementation.DataToolTipGroupTextStyle is
				// read once for each of the four calls.
				SetCurrentValue(DataToolTipGroupTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipGroupTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipGroupTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipGroupTextStyle, 13.0));
				SetCurrentValue(DataToolTipGroupTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipGroupTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipGroupTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipGroupTextStyle, FontStyles.Normal));
				// The header format values (culture, date, specifiers, string and time) are copied
				// as is. No formatting is applied in this method, so how they combine is decided
				// wherever the dependency properties are consumed.
				SetCurrentValue(DataToolTipHeaderFormatCultureProperty, Implementation.DataToolTipHeaderFormatCulture);
				SetCurrentValue(DataToolTipHeaderFormatDateProperty, Implementation.DataToolTipHeaderFormatDate);
				SetCurrentValue(DataToolTipHeaderFormatSpecifiersProperty, Implementation.DataToolTipHeaderFormatSpecifiers);
				SetCurrentValue(DataToolTipHeaderFormatStringProperty, Implementation.DataToolTipHeaderFormatString);
				SetCurrentValue(DataToolTipHeaderFormatTimeProperty, Implementation.DataToolTipHeaderFormatTime);
				SetCurrentValue(DataToolTipHeaderRowMarginProperty, Implementation.DataToolTipHeaderRowMargin);
				SetCurrentValue(DataToolTipHeaderRowVisibleProperty, Implementation.DataToolTipHeaderRowVisible);
				SetCurrentValue(DataToolTipHeaderTextProperty, Implementation.DataToolTipHeaderText);
				SetCurrentValue(DataToolTipHeaderTextColorProperty, Implementation.DataToolTipHeaderTextColor);
				SetCurrentValue(DataToolTipHeaderTextMarginProperty, Implementation.DataToolTipHeaderTextMargin);
				// Header text style is expanded the same way as the group style, with the same
				// four fixed second arguments, so header and group text share identical fallbacks
				// unless these literals are changed separately.
				SetCurrentValue(DataToolTipHeaderTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipHeaderTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipHeaderTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipHeaderTextStyle, 13.0));
				SetCurrentValue(DataToolTipHeaderTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipHeaderTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipHeaderTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipHeaderTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipIncludedColumnsProperty, Implementation.DataToolTipIncludedColumns);
				SetCurrentValue(DataToolTipIncludedSeriesProperty, Implementation.DataToolTipIncludedSeries);
				SetCurrentValue(DataToolTipLabelDisplayModeProperty, Implementation.DataToolTipLabelDisplayMode);
				SetCurrentValue(DataToolTipLabelTextColorProperty, Implementation.DataToolTipLabelTextColor);
				SetCurrentValue(DataToolTipLabelTextMarginProperty, Implementation.DataToolTipLabelTextMargin);
				// The label text style follows the same four-way split. Its margin and color sit
				// just above as ordinary copies, because only the ...TextStyle values go through
				// FontUtil.
				SetCurrentValue(DataToolTipLabelTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipLabelTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipLabelTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipLabelTextStyle, 13.0));
				SetCurrentValue(DataToolTipLabelTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipLabelTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipLabelTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipLabelTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipPositionOffsetXProperty, Implementation.DataToolTipPositionOffsetX);
				SetCurrentValue(DataToolTipPositionOffsetYProperty, Implementation.DataToolTipPositionOffsetY);
				SetCurrentValue(DataToolTipShouldUpdateWhenSeriesDataChangesProperty, Implementation.DataToolTipShouldUpdateWhenSeriesDataChanges);
				// The summary section has three text elements, the label, the title and the units,
				// plus a value color and value style. Each element with a ...TextStyle gets its
				// own four-property FontUtil expansion below.
				SetCurrentValue(DataToolTipSummaryLabelTextProperty, Implementation.DataToolTipSummaryLabelText);
				SetCurrentValue(DataToolTipSummaryLabelTextColorProperty, Implementation.DataToolTipSummaryLabelTextColor);
				SetCurrentValue(DataToolTipSummaryLabelTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryLabelTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipSummaryLabelTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryLabelTextStyle, 13.0));
				SetCurrentValue(DataToolTipSummaryLabelTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryLabelTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipSummaryLabelTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryLabelTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipSummaryRowMarginProperty, Implementation.DataToolTipSummaryRowMargin);
				SetCurrentValue(DataToolTipSummaryTitleTextProperty, Implementation.DataToolTipSummaryTitleText);
				SetCurrentValue(DataToolTipSummaryTitleTextColorProperty, Implementation.DataToolTipSummaryTitleTextColor);
				SetCurrentValue(DataToolTipSummaryTitleTextMarginProperty, Implementation.DataToolTipSummaryTitleTextMargin);
				// For DataToolTipSummaryTitleTextStyle, as an example of the pattern, one style
				// value yields writes to DataToolTipSummaryTitleTextFontFamily, ...FontSize,
				// ...FontWeight and ...FontStyle. Each write uses the matching second argument
				// from the fixed set Verdana, 13.0, Normal, Normal.
				SetCurrentValue(DataToolTipSummaryTitleTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryTitleTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipSummaryTitleTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryTitleTextStyle, 13.0));
				SetCurrentValue(DataToolTipSummaryTitleTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryTitleTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipSummaryTitleTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryTitleTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipSummaryTypeProperty, Implementation.DataToolTipSummaryType);
				SetCurrentValue(DataToolTipSummaryUnitsTextProperty, Implementation.DataToolTipSummaryUnitsText);
				SetCurrentValue(DataToolTipSummaryUnitsTextColorProperty, Implementation.DataToolTipSummaryUnitsTextColor);
				SetCurrentValue(DataToolTipSummaryUnitsTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryUnitsTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipSummaryUnitsTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryUnitsTextStyle, 13.0));
				SetCurrentValue(DataToolTipSummaryUnitsTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryUnitsTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipSummaryUnitsTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryUnitsTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipSummaryValueTextColorProperty, Implementation.DataToolTipSummaryValueTextColor);
				// DataToolTipSummaryValueTextStyle is expanded even though no plain summary value
				// text or margin is mirrored alongside it. Only its color precedes it in this
				// block.
				SetCurrentValue(DataToolTipSummaryValueTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryValueTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipSummaryValueTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryValueTextStyle, 13.0));
				SetCurrentValue(DataToolTipSummaryValueTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryValueTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipSummaryValueTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryValueTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipTitleTextColorProperty, Implementation.DataToolTipTitleTextColor);
				SetCurrentValue(DataToolTipTitleTextMarginProperty, Implementation.DataToolTipTitleTextMargin);
				// The tooltip title style is expanded here. Its color and margin are plain copies,
				// just as for every other tooltip text element.
				SetCurrentValue(DataToolTipTitleTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipTitleTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipTitleTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipTitleTextStyle, 13.0));
				SetCurrentValue(DataToolTipTitleTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipTitleTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipTitleTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipTitleTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipUnitsDisplayModeProperty, Implementation.DataToolTipUnitsDisplayMode);
				SetCurrentValue(DataToolTipUnitsTextProperty, Implementation.DataToolTipUnitsText);
				SetCurrentValue(DataToolTipUnitsTextColorProperty, Implementation.DataToolTipUnitsTextColor);
				SetCurrentValue(DataToolTipUnitsTextMarginProperty, Implementation.DataToolTipUnitsTextMargin);
				// The units text style is expanded after DataToolTipUnitsDisplayMode,
				// DataToolTipUnitsText, color and margin, keeping the alphabetical order that the
				// switches also follow.
				SetCurrentValue(DataToolTipUnitsTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipUnitsTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipUnitsTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipUnitsTextStyle, 13.0));
				SetCurrentValue(DataToolTipUnitsTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipUnitsTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipUnitsTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipUnitsTextStyle, FontStyles.Normal));
				// The value format settings are plain copies. For example,
				// DataToolTipValueFormatMinFractions and DataToolTipValueFormatMaxFractions are
				// written independently, and this method does not check that the minimum is at
				// most the maximum.
				SetCurrentValue(DataToolTipValueFormatAbbreviationProperty, Implementation.DataToolTipValueFormatAbbreviation);
				SetCurrentValue(DataToolTipValueFormatCultureProperty, Implementation.DataToolTipValueFormatCulture);
				SetCurrentValue(DataToolTipValueFormatMaxFractionsProperty, Implementation.DataToolTipValueFormatMaxFractions);
				SetCurrentValue(DataToolTipValueFormatMinFractionsProperty, Implementation.DataToolTipValueFormatMinFractions);
				SetCurrentValue(DataToolTipValueFormatModeProperty, Implementation.DataToolTipValueFormatMode);
				SetCurrentValue(DataToolTipValueFormatSpecifiersProperty, Implementation.DataToolTipValueFormatSpecifiers);
				SetCurrentValue(DataToolTipValueFormatStringProperty, Implementation.DataToolTipValueFormatString);
				SetCurrentValue(DataToolTipValueFormatUseGroupingProperty, Implementation.DataToolTipValueFormatUseGrouping);
				SetCurrentValue(DataToolTipValueRowMarginProperty, Implementation.DataToolTipValueRowMargin);
				SetCurrentValue(DataToolTipValueRowVisibleProperty, Implementation.DataToolTipValueRowVisible);
				SetCurrentValue(DataToolTipValueTextColorProperty, Implementation.DataToolTipValueTextColor);
				SetCurrentValue(DataToolTipValueTextMarginProperty, Implementation.DataToolTipValueTextMargin);
				// The value text style is the last FontUtil expansion in the full refresh.
				// Properties after this point are all copied directly or, for read-only ones,
				// through a key.
				SetCurrentValue(DataToolTipValueTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipValueTextStyle, "Verdana"));
				SetCurrentValue(DataToolTipValueTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipValueTextStyle, 13.0));
				SetCurrentValue(DataToolTipValueTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipValueTextStyle, FontWeights.Normal));
				SetCurrentValue(DataToolTipValueTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipValueTextStyle, FontStyles.Normal));
				SetCurrentValue(DataToolTipValueTextUseSeriesColorsProperty, Implementation.DataToolTipValueTextUseSeriesColors);
				SetCurrentValue(DataToolTipValueTextWhenMissingDataProperty, Implementation.DataToolTipValueTextWhenMissingData);
				// DomainType is read-only, so it is written through DomainTypePropertyKey with
				// SetValue, even though it sits among SetCurrentValue calls in the alphabetical
				// list. Moving it to SetCurrentValue would make WPF reject the write.
				SetValue(DomainTypePropertyKey, Implementation.DomainType);
				// ExcludedProperties and IncludedProperties are stored unchanged. Like the tooltip
				// column lists, they are never reconciled against each other here.
				SetCurrentValue(ExcludedPropertiesProperty, Implementation.ExcludedProperties);
				SetCurrentValue(FinalValueAnnotationsBackgroundProperty, Implementation.FinalValueAnnotationsBackground);
				SetCurrentValue(FinalValueAnnotationsPrecisionProperty, Implementation.FinalValueAnnotationsPrecision);
				SetCurrentValue(FinalValueAnnotationsTextColorProperty, Implementation.FinalValueAnnotationsTextColor);
				SetCurrentValue(FinalValueAnnotationsVisibleProperty, Implementation.FinalValueAnnotationsVisible);
				// Focus, highlighting and selection each have their own brush, mode, dismiss delay
				// and transition duration. They are mirrored as independent groups, so a change
				// reported for one never touches the others.
				SetCurrentValue(FocusBrushProperty, Implementation.FocusBrush);
				SetCurrentValue(FocusDismissDelayMillisecondsProperty, Implementation.FocusDismissDelayMilliseconds);
				SetCurrentValue(FocusModeProperty, Implementation.FocusMode);
				SetCurrentValue(FocusTransitionDurationProperty, Implementation.FocusTransitionDuration);
				// GroupSorts and the Initial... values below are stored exactly as Implementation
				// returns them. Applying these filters, groups, sorts or summaries to the data is
				// not done in this method.
				SetCurrentValue(GroupSortsProperty, Implementation.GroupSorts);
				SetCurrentValue(HighlightedItemsSourceProperty, Implementation.HighlightedItemsSource);
				SetCurrentValue(HighlightedLegendItemVisibilityProperty, Implementation.HighlightedLegendItemVisibility);
				SetCurrentValue(HighlightedValuesDisplayModeProperty, Implementation.HighlightedValuesDisplayMode);
				SetCurrentValue(HighlightingBehaviorProperty, Implementation.HighlightingBehavior);
				SetCurrentValue(HighlightingDismissDelayMillisecondsProperty, Implementation.HighlightingDismissDelayMilliseconds);
				SetCurrentValue(HighlightingFadeOpacityProperty, Implementation.HighlightingFadeOpacity);
				SetCurrentValue(HighlightingModeProperty, Implementation.HighlightingMode);
				SetCurrentValue(HighlightingTransitionDurationProperty, Implementation.HighlightingTransitionDuration);
				// The horizontal scrollbar block has a Height where the vertical block at the end
				// of the list has a Width. Otherwise the two sets line up property for property,
				// and both are copied value by value.
				SetCurrentValue(HorizontalViewScrollbarCornerRadiusProperty, Implementation.HorizontalViewScrollbarCornerRadius);
				SetCurrentValue(HorizontalViewScrollbarFillProperty, Implementation.HorizontalViewScrollbarFill);
				SetCurrentValue(HorizontalViewScrollbarHeightProperty, Implementation.HorizontalViewScrollbarHeight);
				SetCurrentValue(HorizontalViewScrollbarInsetProperty, Implementation.HorizontalViewScrollbarInset);
				SetCurrentValue(HorizontalViewScrollbarMaxOpacityProperty, Implementation.HorizontalViewScrollbarMaxOpacity);
				SetCurrentValue(HorizontalViewScrollbarModeProperty, Implementation.HorizontalViewScrollbarMode);
				SetCurrentValue(HorizontalViewScrollbarOutlineProperty, Implementation.HorizontalViewScrollbarOutline);
				SetCurrentValue(HorizontalViewScrollbarPositionProperty, Implementation.HorizontalViewScrollbarPosition);
				SetCurrentValue(HorizontalViewScrollbarShouldAddAutoTrackInsetsProperty, Implementation.HorizontalViewScrollbarShouldAddAutoTrackInsets);
				SetCurrentValue(HorizontalViewScrollbarStrokeThicknessProperty, Implementation.HorizontalViewScrollbarStrokeThickness);
				SetCurrentValue(HorizontalViewScrollbarTrackEndInsetProperty, Implementation.HorizontalViewScrollbarTrackEndInset);
				SetCurrentValue(HorizontalViewScrollbarTrackStartInsetProperty, Implementation.HorizontalViewScrollbarTrackStartInset);
				SetCurrentValue(IncludedPropertiesProperty, Implementation.IncludedProperties);
				// InitialFilter, InitialGroups, InitialHighlightFilter, InitialSorts and
				// InitialSummaries are copied here. Their ...Expressions and ...Descriptions
				// counterparts, which the event switch announces, are not copied anywhere in this
				// method.
				SetCurrentValue(InitialFilterProperty, Implementation.InitialFilter);
				SetCurrentValue(InitialGroupsProperty, Implementation.InitialGroups);
				SetCurrentValue(InitialHighlightFilterProperty, Implementation.InitialHighlightFilter);
				SetCurrentValue(InitialSortsProperty, Implementation.InitialSorts);
				SetCurrentValue(InitialSummariesProperty, Implementation.InitialSummaries);
				SetCurrentValue(InvalidateActionsProperty, Implementation.InvalidateActions);
				// IsDetached is read-only and is written through IsDetachedPropertyKey. Its
				// targeted case below uses the key in the same way.
				SetValue(IsDetachedPropertyKey, Implementation.IsDetached);
				SetCurrentValue(IsHorizontalZoomEnabledProperty, Implementation.IsHorizontalZoomEnabled);
				SetCurrentValue(IsSeriesHighlightingEnabledProperty, Implementation.IsSeriesHighlightingEnabled);
				SetCurrentValue(IsUserAnnotationsEnabledProperty, Implementation.IsUserAnnotationsEnabled);
				SetCurrentValue(IsVerticalZoomEnabledProperty, Implementation.IsVerticalZoomEnabled);
				// ItemsSource is writable and is mirrored with SetCurrentValue, while
				// ActualItemsSource at the top goes through its key. The two are updated only when
				// their own names are reported, so a notification for one does not refresh the
				// other.
				SetCurrentValue(ItemsSourceProperty, Implementation.ItemsSource);
				SetCurrentValue(LegendProperty, Implementation.Legend);
				SetCurrentValue(LegendHighlightingModeProperty, Implementation.LegendHighlightingMode);
				SetCurrentValue(LegendItemBadgeModeProperty, Implementation.LegendItemBadgeMode);
				SetCurrentValue(LegendItemBadgeShapeProperty, Implementation.LegendItemBadgeShape);
				SetCurrentValue(LegendItemVisibilityProperty, Implementation.LegendItemVisibility);
				// The marker settings (behavior, brushes, fill and outline modes, opacity, max
				// count, thickness and types) are all plain copies. None of them is clamped or
				// validated on this path.
				SetCurrentValue(MarkerAutomaticBehaviorProperty, Implementation.MarkerAutomaticBehavior);
				SetCurrentValue(MarkerBrushesProperty, Implementation.MarkerBrushes);
				SetCurrentValue(MarkerFillModeProperty, Implementation.MarkerFillMode);
				SetCurrentValue(MarkerFillOpacityProperty, Implementation.MarkerFillOpacity);
				SetCurrentValue(MarkerMaxCountProperty, Implementation.MarkerMaxCount);
				SetCurrentValue(MarkerOutlineModeProperty, Implementation.MarkerOutlineMode);
				SetCurrentValue(MarkerOutlinesProperty, Implementation.MarkerOutlines);
				SetCurrentValue(MarkerThicknessProperty, Implementation.MarkerThickness);
				SetCurrentValue(MarkerTypesProperty, Implementation.MarkerTypes);
				SetCurrentValue(OutlineModeProperty, Implementation.OutlineMode);
				SetCurrentValue(OutlinesProperty, Implementation.Outlines);
				// PlotAreaMargin is copied directly. The related ComputedPlotAreaMarginMode and
				// the SeriesPlotAreaMargin...Mode values are mirrored as separate properties, so
				// each updates only on its own name.
				SetCurrentValue(PlotAreaMarginProperty, Implementation.PlotAreaMargin);
				SetCurrentValue(ResolutionProperty, Implementation.Resolution);
				SetCurrentValue(SelectionBehaviorProperty, Implementation.SelectionBehavior);
				SetCurrentValue(SelectionBrushProperty, Implementation.SelectionBrush);
				SetCurrentValue(SelectionDismissDelayMillisecondsProperty, Implementation.SelectionDismissDelayMilliseconds);
				SetCurrentValue(SelectionModeProperty, Implementation.SelectionMode);
				SetCurrentValue(SelectionTransitionDurationProperty, Implementation.SelectionTransitionDuration);
				SetCurrentValue(SeriesPlotAreaMarginHorizontalModeProperty, Implementation.SeriesPlotAreaMarginHorizontalMode);
				SetCurrentValue(SeriesPlotAreaMarginVerticalModeProperty, Implementation.SeriesPlotAreaMarginVerticalMode);
				SetCurrentValue(SeriesValueLayerUseLegendProperty, Implementation.SeriesValueLayerUseLegend);
				SetCurrentValue(ShouldAvoidAxisAnnotationCollisionsProperty, Implementation.ShouldAvoidAxisAnnotationCollisions);
				// ShouldDisplayMockData and ShouldUseSkeletonStyleForMockData are independent
				// flags, and each is mirrored only from its own Implementation property.
				SetCurrentValue(ShouldDisplayMockDataProperty, Implementation.ShouldDisplayMockData);
				SetCurrentValue(ShouldPanOnMaximumZoomProperty, Implementation.ShouldPanOnMaximumZoom);
				SetCurrentValue(ShouldSimulateHoverMoveCrosshairPointProperty, Implementation.ShouldSimulateHoverMoveCrosshairPoint);
				SetCurrentValue(ShouldUseSkeletonStyleForMockDataProperty, Implementation.ShouldUseSkeletonStyleForMockData);
				// Subtitle and Title fonts are not packed in a style object. Implementation
				// exposes FontFamily, FontSize, FontStretch, FontStyle and FontWeight directly, so
				// they are copied without FontUtil and without the fixed fallbacks used by the
				// callout and tooltip styles.
				SetCurrentValue(SubtitleProperty, Implementation.Subtitle);
				SetCurrentValue(SubtitleAlignmentProperty, Implementation.SubtitleAlignment);
				SetCurrentValue(SubtitleFontFamilyProperty, Implementation.SubtitleFontFamily);
				SetCurrentValue(SubtitleFontSizeProperty, Implementation.SubtitleFontSize);
				SetCurrentValue(SubtitleFontStretchProperty, Implementation.SubtitleFontStretch);
				SetCurrentValue(SubtitleFontStyleProperty, Implementation.SubtitleFontStyle);
				SetCurrentValue(SubtitleFontWeightProperty, Implementation.SubtitleFontWeight);
				SetCurrentValue(SubtitleForegroundProperty, Implementation.SubtitleForeground);
				SetCurrentValue(SubtitleMarginProperty, Implementation.SubtitleMargin);
				// Thickness is a single chart-wide value. MarkerThickness, TrendLineThickness and
				// ValueLinesThickness are separate properties with their own entries.
				SetCurrentValue(ThicknessProperty, Implementation.Thickness);
				SetCurrentValue(TitleProperty, Implementation.Title);
				SetCurrentValue(TitleAlignmentProperty, Implementation.TitleAlignment);
				SetCurrentValue(TitleFontFamilyProperty, Implementation.TitleFontFamily);
				SetCurrentValue(TitleFontSizeProperty, Implementation.TitleFontSize);
				SetCurrentValue(TitleFontStretchProperty, Implementation.TitleFontStretch);
				SetCurrentValue(TitleFontStyleProperty, Implementation.TitleFontStyle);
				SetCurrentValue(TitleFontWeightProperty, Implementation.TitleFontWeight);
				SetCurrentValue(TitleForegroundProperty, Implementation.TitleForeground);
				SetCurrentValue(TitleMarginProperty, Implementation.TitleMargin);
				// ToolTips, ToolTipStyle and ToolTipType are stored as they are and are distinct
				// from the DataToolTip... family above. Nothing here chooses between the two
				// tooltip configurations.
				SetCurrentValue(ToolTipsProperty, Implementation.ToolTips);
				SetCurrentValue(ToolTipStyleProperty, Implementation.ToolTipStyle);
				SetCurrentValue(ToolTipTypeProperty, Implementation.ToolTipType);
				// Transition timing is split into general, in and out durations and easing
				// functions. Each of the six values is copied separately, so reporting
				// TransitionDuration does not refresh TransitionInDuration or
				// TransitionOutDuration.
				SetCurrentValue(TransitionDurationProperty, Implementation.TransitionDuration);
				SetCurrentValue(TransitionEasingFunctionProperty, Implementation.TransitionEasingFunction);
				SetCurrentValue(TransitionInDurationProperty, Implementation.TransitionInDuration);
				SetCurrentValue(TransitionInEasingFunctionProperty, Implementation.TransitionInEasingFunction);
				SetCurrentValue(TransitionOutDurationProperty, Implementation.TransitionOutDuration);
				SetCurrentValue(TransitionOutEasingFunctionProperty, Implementation.TransitionOutEasingFunction);
				// The trend line settings include both TrendLineType and TrendLineTypes. They are
				// separate properties, and each is mirrored from its own Implementation value.
				SetCurrentValue(TrendLineBrushesProperty, Implementation.TrendLineBrushes);
				SetCurrentValue(TrendLineLayerUseLegendProperty, Implementation.TrendLineLayerUseLegend);
				SetCurrentValue(TrendLinePeriodProperty, Implementation.TrendLinePeriod);
				SetCurrentValue(TrendLineThicknessProperty, Implementation.TrendLineThickness);
				SetCurrentValue(TrendLineTypeProperty, Implementation.TrendLineType);
				SetCurrentValue(TrendLineTypesProperty, Implementation.TrendLineTypes);
				// UnknownValuePlotting is stored unchanged. How unknown values are plotted is
				// decided by whatever reads the property.
				SetCurrentValue(UnknownValuePlottingProperty, Implementation.UnknownValuePlotting);
				SetCurrentValue(UseValueForAutoCalloutLabelsProperty, Implementation.UseValueForAutoCalloutLabels);
				SetCurrentValue(ValueLinesProperty, Implementation.ValueLines);
				SetCurrentValue(ValueLinesBrushesProperty, Implementation.ValueLinesBrushes);
				SetCurrentValue(ValueLinesThicknessProperty, Implementation.ValueLinesThickness);
				SetCurrentValue(VerticalViewScrollbarCornerRadiusProperty, Implementation.VerticalViewScrollbarCornerRadius);
				SetCurrentValue(VerticalViewScrollbarFillProperty, Implementation.VerticalViewScrollbarFill);
				SetCurrentValue(VerticalViewScrollbarInsetProperty, Implementation.VerticalViewScrollbarInset);
				SetCurrentValue(VerticalViewScrollbarMaxOpacityProperty, Implementation.VerticalViewScrollbarMaxOpacity);
				SetCurrentValue(VerticalViewScrollbarModeProperty, Implementation.VerticalViewScrollbarMode);
				SetCurrentValue(VerticalViewScrollbarOutlineProperty, Implementation.VerticalViewScrollbarOutline);
				SetCurrentValue(VerticalViewScrollbarPositionProperty, Implementation.VerticalViewScrollbarPosition);
				SetCurrentValue(VerticalViewScrollbarShouldAddAutoTrackInsetsProperty, Implementation.VerticalViewScrollbarShouldAddAutoTrackInsets);
				SetCurrentValue(VerticalViewScrollbarStrokeThicknessProperty, Implementation.VerticalViewScrollbarStrokeThickness);
				SetCurrentValue(VerticalViewScrollbarTrackEndInsetProperty, Implementation.VerticalViewScrollbarTrackEndInset);
				SetCurrentValue(VerticalViewScrollbarTrackStartInsetProperty, Implementation.VerticalViewScrollbarTrackStartInset);
				SetCurrentValue(VerticalViewScrollbarWidthProperty, Implementation.VerticalViewScrollbarWidth);
				// Viewport is the last read-only property and is written through
				// ViewportPropertyKey. With ActualBrushes, ActualHighlightedItemsSource,
				// ActualItemsSource, DomainType and IsDetached, it is one of the key-based writes
				// in this full refresh.
				SetValue(ViewportPropertyKey, Implementation.Viewport);
				// WindowRect and its minimum sizes end the full refresh. Because every write above
				// has completed before the single empty-name notification is raised, listeners
				// that refresh everything see a fully updated control.
				SetCurrentValue(WindowRectProperty, Implementation.WindowRect);
				SetCurrentValue(WindowRectMinHeightProperty, Implementation.WindowRectMinHeight);
				SetCurrentValue(WindowRectMinWidthProperty, Implementation.WindowRectMinWidth);
				SetCurrentValue(WindowSizeMinHeightProperty, Implementation.WindowSizeMinHeight);
				SetCurrentValue(WindowSizeMinWidthProperty, Implementation.WindowSizeMinWidth);
			}
			// Refresh individual property.
			else
			{
				// The switch compares names with ordinary case-sensitive string equality. A report
				// of "titlefontsize" matches nothing, while "TitleFontSize" updates exactly one
				// property. Each case repeats the matching line of the full refresh, so a name
				// added to one path and not the other makes targeted and full refreshes disagree.
				switch (propertyName)
				{
					
					// The read-only Actual... cases repeat the key-based SetValue from the full
					// refresh, so a targeted update of ActualBrushes follows the same WPF rule as
					// a full refresh.
					case "ActualBrushes":
						SetValue(ActualBrushesPropertyKey, Implementation.ActualBrushes);
						break;
					case "ActualHighlightedItemsSource":
						SetValue(ActualHighlightedItemsSourcePropertyKey, Implementation.ActualHighlightedItemsSource);
						break;
					case "ActualItemsSource":
						SetValue(ActualItemsSourcePropertyKey, Implementation.ActualItemsSource);
						break;
					case "ActualOutlines":
						// As in the full refresh, ActualOutlines goes through SetCurrentValue on
						// ActualOutlinesProperty rather than through a key.
						SetCurrentValue(ActualOutlinesProperty, Implementation.ActualOutlines);
						break;
					case "AlignsGridLinesToPixels":
						SetCurrentValue(AlignsGridLinesToPixelsProperty, Implementation.AlignsGridLinesToPixels);
						break;
					case "AnimateSeriesWhenAxisRangeChanges":
						SetCurrentValue(AnimateSeriesWhenAxisRangeChangesProperty, Implementation.AnimateSeriesWhenAxisRangeChanges);
						break;
					case "AreaFillOpacity":
						SetCurrentValue(AreaFillOpacityProperty, Implementation.AreaFillOpacity);
						break;
					case "AutoCalloutsVisible":
						SetCurrentValue(AutoCalloutsVisibleProperty, Implementation.AutoCalloutsVisible);
						break;
					// Brushes is the writable counterpart of ActualBrushes. A change reported as
					// "Brushes" updates only BrushesProperty; ActualBrushes changes only when its
					// own name is reported.
					case "Brushes":
						SetCurrentValue(BrushesProperty, Implementation.Brushes);
						break;
					case "CalloutCollisionMode":
						SetCurrentValue(CalloutCollisionModeProperty, Implementation.CalloutCollisionMode);
						break;
					case "CalloutsAllowedPositions":
						SetCurrentValue(CalloutsAllowedPositionsProperty, Implementation.CalloutsAllowedPositions);
						break;
					case "CalloutsAutoLabelPrecision":
						SetCurrentValue(CalloutsAutoLabelPrecisionProperty, Implementation.CalloutsAutoLabelPrecision);
						break;
					case "CalloutsBackground":
						SetCurrentValue(CalloutsBackgroundProperty, Implementation.CalloutsBackground);
						break;
					case "CalloutsContentMemberPath":
						SetCurrentValue(CalloutsContentMemberPathProperty, Implementation.CalloutsContentMemberPath);
						break;
					case "CalloutsDarkTextColor":
						SetCurrentValue(CalloutsDarkTextColorProperty, Implementation.CalloutsDarkTextColor);
						break;
					case "CalloutsItemsSource":
						SetCurrentValue(CalloutsItemsSourceProperty, Implementation.CalloutsItemsSource);
						break;
					case "CalloutsLabelMemberPath":
						SetCurrentValue(CalloutsLabelMemberPathProperty, Implementation.CalloutsLabelMemberPath);
						break;
					case "CalloutsLeaderBrush":
						SetCurrentValue(CalloutsLeaderBrushProperty, Implementation.CalloutsLeaderBrush);
						break;
					case "CalloutsLightTextColor":
						SetCurrentValue(CalloutsLightTextColorProperty, Implementation.CalloutsLightTextColor);
						break;
					case "CalloutsOutline":
						SetCurrentValue(CalloutsOutlineProperty, Implementation.CalloutsOutline);
						break;
					case "CalloutsStrokeThickness":
						SetCurrentValue(CalloutsStrokeThicknessProperty, Implementation.CalloutsStrokeThickness);
						break;
					case "CalloutsTextColor":
						SetCurrentValue(CalloutsTextColorProperty, Implementation.CalloutsTextColor);
						break;
					// The case label is the style's name, not the names of the four properties it
					// fills. A report of "CalloutsFontSize" matches no case here and does nothing,
					// while "CalloutsTextStyle" rewrites all four font properties, including ones
					// whose values did not change.
					case "CalloutsTextStyle":
						SetCurrentValue(CalloutsFontFamilyProperty, FontUtil.GetFontFamily(Implementation.CalloutsTextStyle, "Verdana"));
						SetCurrentValue(CalloutsFontSizeProperty, FontUtil.GetFontSize(Implementation.CalloutsTextStyle, 13.0));
						SetCurrentValue(CalloutsFontWeightProperty, FontUtil.GetFontWeight(Implementation.CalloutsTextStyle, FontWeights.Normal));
						SetCurrentValue(CalloutsFontStyleProperty, FontUtil.GetFontStyle(Implementation.CalloutsTextStyle, FontStyles.Normal));
						break;
					// CalloutStyleUpdatingEventEnabled is matched by its exact singular spelling.
					// A report spelled CalloutsStyleUpdatingEventEnabled would match nothing.
					case "CalloutStyleUpdatingEventEnabled":
						SetCurrentValue(CalloutStyleUpdatingEventEnabledProperty, Implementation.CalloutStyleUpdatingEventEnabled);
						break;
					case "CalloutsUseAutoContrastingLabelColors":
						SetCurrentValue(CalloutsUseAutoContrastingLabelColorsProperty, Implementation.CalloutsUseAutoContrastingLabelColors);
						break;
					case "CalloutsUseItemColorForFill":
						SetCurrentValue(CalloutsUseItemColorForFillProperty, Implementation.CalloutsUseItemColorForFill);
						break;
					case "CalloutsUseItemColorForOutline":
						SetCurrentValue(CalloutsUseItemColorForOutlineProperty, Implementation.CalloutsUseItemColorForOutline);
						break;
					case "CalloutsVisible":
						SetCurrentValue(CalloutsVisibleProperty, Implementation.CalloutsVisible);
						break;
					case "CalloutsXMemberPath":
						SetCurrentValue(CalloutsXMemberPathProperty, Implementation.CalloutsXMemberPath);
						break;
					case "CalloutsYMemberPath":
						SetCurrentValue(CalloutsYMemberPathProperty, Implementation.CalloutsYMemberPath);
						break;
					// CommandCompleted is stored without being invoked, the same as in the full
					// refresh.
					case "CommandCompleted":
						SetCurrentValue(CommandCompletedProperty, Implementation.CommandCompleted);
						break;
					case "ComputedPlotAreaMarginMode":
						SetCurrentValue(ComputedPlotAreaMarginModeProperty, Implementation.ComputedPlotAreaMarginMode);
						break;
					// Each crosshair annotation axis value has its own case, so a change reported
					// for the X-axis precision leaves the Y-axis precision untouched even if both
					// changed in Implementation.
					case "CrosshairsAnnotationEnabled":
						SetCurrentValue(CrosshairsAnnotationEnabledProperty, Implementation.CrosshairsAnnotationEnabled);
						break;
					case "CrosshairsAnnotationXAxisBackground":
						SetCurrentValue(CrosshairsAnnotationXAxisBackgroundProperty, Implementation.CrosshairsAnnotationXAxisBackground);
						break;
					case "CrosshairsAnnotationXAxisPrecision":
						SetCurrentValue(CrosshairsAnnotationXAxisPrecisionProperty, Implementation.CrosshairsAnnotationXAxisPrecision);
						break;
					case "CrosshairsAnnotationXAxisTextColor":
						SetCurrentValue(CrosshairsAnnotationXAxisTextColorProperty, Implementation.CrosshairsAnnotationXAxisTextColor);
						break;
					case "CrosshairsAnnotationYAxisBackground":
						SetCurrentValue(CrosshairsAnnotationYAxisBackgroundProperty, Implementation.CrosshairsAnnotationYAxisBackground);
						break;
					case "CrosshairsAnnotationYAxisPrecision":
						SetCurrentValue(CrosshairsAnnotationYAxisPrecisionProperty, Implementation.CrosshairsAnnotationYAxisPrecision);
						break;
					case "CrosshairsAnnotationYAxisTextColor":
						SetCurrentValue(CrosshairsAnnotationYAxisTextColorProperty, Implementation.CrosshairsAnnotationYAxisTextColor);
						break;
					case "CrosshairsDisplayMode":
						SetCurrentValue(CrosshairsDisplayModeProperty, Implementation.CrosshairsDisplayMode);
						break;
					case "CrosshairsLineHorizontalStroke":
						SetCurrentValue(CrosshairsLineHorizontalStrokeProperty, Implementation.CrosshairsLineHorizontalStroke);
						break;
					case "CrosshairsLineThickness":
						SetCurrentValue(CrosshairsLineThicknessProperty, Implementation.CrosshairsLineThickness);
						break;
					case "CrosshairsLineVerticalStroke":
						SetCurrentValue(CrosshairsLineVerticalStrokeProperty, Implementation.CrosshairsLineVerticalStroke);
						break;
					case "CrosshairsSkipInvalidData":
						SetCurrentValue(CrosshairsSkipInvalidDataProperty, Implementation.CrosshairsSkipInvalidData);
						break;
					case "CrosshairsSkipZeroValueFragments":
						SetCurrentValue(CrosshairsSkipZeroValueFragmentsProperty, Implementation.CrosshairsSkipZeroValueFragments);
						break;
					case "CrosshairsSnapToData":
						SetCurrentValue(CrosshairsSnapToDataProperty, Implementation.CrosshairsSnapToData);
						break;
					// Tooltip cases follow the full refresh's alphabetical order. Adding a tooltip
					// property means adding a case here, a line in the full refresh and a label in
					// the event switch, all with the same spelling.
					case "DataToolTipBadgeMargin":
						SetCurrentValue(DataToolTipBadgeMarginProperty, Implementation.DataToolTipBadgeMargin);
						break;
					case "DataToolTipBadgeShape":
						SetCurrentValue(DataToolTipBadgeShapeProperty, Implementation.DataToolTipBadgeShape);
						break;
					case "DataToolTipDefaultPositionOffsetX":
						SetCurrentValue(DataToolTipDefaultPositionOffsetXProperty, Implementation.DataToolTipDefaultPositionOffsetX);
						break;
					case "DataToolTipDefaultPositionOffsetY":
						SetCurrentValue(DataToolTipDefaultPositionOffsetYProperty, Implementation.DataToolTipDefaultPositionOffsetY);
						break;
					case "DataToolTipExcludedColumns":
						SetCurrentValue(DataToolTipExcludedColumnsProperty, Implementation.DataToolTipExcludedColumns);
						break;
					case "DataToolTipExcludedSeries":
						SetCurrentValue(DataToolTipExcludedSeriesProperty, Implementation.DataToolTipExcludedSeries);
						break;
					case "DataToolTipGroupedPositionModeX":
						SetCurrentValue(DataToolTipGroupedPositionModeXProperty, Implementation.DataToolTipGroupedPositionModeX);
						break;
					case "DataToolTipGroupedPositionModeY":
						SetCurrentValue(DataToolTipGroupedPositionModeYProperty, Implementation.DataToolTipGroupedPositionModeY);
						break;
					case "DataToolTipGroupingMode":
						SetCurrentValue(DataToolTipGroupingModeProperty, Implementation.DataToolTipGroupingMode);
						break;
					case "DataToolTipGroupRowMargin":
						SetCurrentValue(DataToolTipGroupRowMarginProperty, Implementation.DataToolTipGroupRowMargin);
						break;
					case "DataToolTipGroupRowVisible":
						SetCurrentValue(DataToolTipGroupRowVisibleProperty, Implementation.DataToolTipGroupRowVisible);
						break;
					case "DataToolTipGroupTextColor":
						SetCurrentValue(DataToolTipGroupTextColorProperty, Implementation.DataToolTipGroupTextColor);
						break;
					case "DataToolTipGroupTextMargin":
						SetCurrentValue(DataToolTipGroupTextMarginProperty, Implementation.DataToolTipGroupTextMargin);
						break;
					// The group text style case writes four properties in one pass. Tracing a
					// report of "DataToolTipGroupTextStyle": the four font properties are set
					// here, then the event switch raises DataToolTipGroupTextFontFamily,
					// ...FontSize, ...FontWeight and ...FontStyle. No event is raised under the
					// style's own name.
					case "DataToolTipGroupTextStyle":
						SetCurrentValue(DataToolTipGroupTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipGroupTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipGroupTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipGroupTextStyle, 13.0));
						SetCurrentValue(DataToolTipGroupTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipGroupTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipGroupTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipGroupTextStyle, FontStyles.Normal));
						break;
					// The header format cases are separate, so changing the date format alone does
					// not refresh the culture or the time format.
					case "DataToolTipHeaderFormatCulture":
						SetCurrentValue(DataToolTipHeaderFormatCultureProperty, Implementation.DataToolTipHeaderFormatCulture);
						break;
					case "DataToolTipHeaderFormatDate":
						SetCurrentValue(DataToolTipHeaderFormatDateProperty, Implementation.DataToolTipHeaderFormatDate);
						break;
					case "DataToolTipHeaderFormatSpecifiers":
						SetCurrentValue(DataToolTipHeaderFormatSpecifiersProperty, Implementation.DataToolTipHeaderFormatSpecifiers);
						break;
					case "DataToolTipHeaderFormatString":
						SetCurrentValue(DataToolTipHeaderFormatStringProperty, Implementation.DataToolTipHeaderFormatString);
						break;
					case "DataToolTipHeaderFormatTime":
						SetCurrentValue(DataToolTipHeaderFormatTimeProperty, Implementation.DataToolTipHeaderFormatTime);
						break;
					case "DataToolTipHeaderRowMargin":
						SetCurrentValue(DataToolTipHeaderRowMarginProperty, Implementation.DataToolTipHeaderRowMargin);
						break;
					case "DataToolTipHeaderRowVisible":
						SetCurrentValue(DataToolTipHeaderRowVisibleProperty, Implementation.DataToolTipHeaderRowVisible);
						break;
					case "DataToolTipHeaderText":
						SetCurrentValue(DataToolTipHeaderTextProperty, Implementation.DataToolTipHeaderText);
						break;
					case "DataToolTipHeaderTextColor":
						SetCurrentValue(DataToolTipHeaderTextColorProperty, Implementation.DataToolTipHeaderTextColor);
						break;
					case "DataToolTipHeaderTextMargin":
						SetCurrentValue(DataToolTipHeaderTextMarginProperty, Implementation.DataToolTipHeaderTextMargin);
						break;
					// The header text style expansion here must stay identical to the one in the
					// full refresh, including the Verdana, 13.0 and Normal arguments, or the two
					// paths will produce different header fonts.
					case "DataToolTipHeaderTextStyle":
						SetCurrentValue(DataToolTipHeaderTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipHeaderTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipHeaderTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipHeaderTextStyle, 13.0));
						SetCurrentValue(DataToolTipHeaderTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipHeaderTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipHeaderTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipHeaderTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipIncludedColumns":
						SetCurrentValue(DataToolTipIncludedColumnsProperty, Implementation.DataToolTipIncludedColumns);
						break;
					case "DataToolTipIncludedSeries":
						SetCurrentValue(DataToolTipIncludedSeriesProperty, Implementation.DataToolTipIncludedSeries);
						break;
					case "DataToolTipLabelDisplayMode":
						SetCurrentValue(DataToolTipLabelDisplayModeProperty, Implementation.DataToolTipLabelDisplayMode);
						break;
					case "DataToolTipLabelTextColor":
						SetCurrentValue(DataToolTipLabelTextColorProperty, Implementation.DataToolTipLabelTextColor);
						break;
					case "DataToolTipLabelTextMargin":
						SetCurrentValue(DataToolTipLabelTextMarginProperty, Implementation.DataToolTipLabelTextMargin);
						break;
					// The label text style case gets the same four-way treatment. Its color and
					// margin, handled by the cases just above, are separate notifications.
					case "DataToolTipLabelTextStyle":
						SetCurrentValue(DataToolTipLabelTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipLabelTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipLabelTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipLabelTextStyle, 13.0));
						SetCurrentValue(DataToolTipLabelTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipLabelTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipLabelTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipLabelTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipPositionOffsetX":
						SetCurrentValue(DataToolTipPositionOffsetXProperty, Implementation.DataToolTipPositionOffsetX);
						break;
					case "DataToolTipPositionOffsetY":
						SetCurrentValue(DataToolTipPositionOffsetYProperty, Implementation.DataToolTipPositionOffsetY);
						break;
					case "DataToolTipShouldUpdateWhenSeriesDataChanges":
						SetCurrentValue(DataToolTipShouldUpdateWhenSeriesDataChangesProperty, Implementation.DataToolTipShouldUpdateWhenSeriesDataChanges);
						break;
					case "DataToolTipSummaryLabelText":
						SetCurrentValue(DataToolTipSummaryLabelTextProperty, Implementation.DataToolTipSummaryLabelText);
						break;
					case "DataToolTipSummaryLabelTextColor":
						SetCurrentValue(DataToolTipSummaryLabelTextColorProperty, Implementation.DataToolTipSummaryLabelTextColor);
						break;
					// The summary label style is expanded like the others. Summary label text and
					// color have their own cases, so a text change never refreshes the font.
					case "DataToolTipSummaryLabelTextStyle":
						SetCurrentValue(DataToolTipSummaryLabelTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryLabelTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipSummaryLabelTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryLabelTextStyle, 13.0));
						SetCurrentValue(DataToolTipSummaryLabelTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryLabelTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipSummaryLabelTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryLabelTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipSummaryRowMargin":
						SetCurrentValue(DataToolTipSummaryRowMarginProperty, Implementation.DataToolTipSummaryRowMargin);
						break;
					case "DataToolTipSummaryTitleText":
						SetCurrentValue(DataToolTipSummaryTitleTextProperty, Implementation.DataToolTipSummaryTitleText);
						break;
					case "DataToolTipSummaryTitleTextColor":
						SetCurrentValue(DataToolTipSummaryTitleTextColorProperty, Implementation.DataToolTipSummaryTitleTextColor);
						break;
					case "DataToolTipSummaryTitleTextMargin":
						SetCurrentValue(DataToolTipSummaryTitleTextMarginProperty, Implementation.DataToolTipSummaryTitleTextMargin);
						break;
					// The summary title style expansion. DataToolTipSummaryTitleText, color and
					// margin are independent cases above it.
					case "DataToolTipSummaryTitleTextStyle":
						SetCurrentValue(DataToolTipSummaryTitleTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryTitleTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipSummaryTitleTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryTitleTextStyle, 13.0));
						SetCurrentValue(DataToolTipSummaryTitleTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryTitleTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipSummaryTitleTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryTitleTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipSummaryType":
						SetCurrentValue(DataToolTipSummaryTypeProperty, Implementation.DataToolTipSummaryType);
						break;
					case "DataToolTipSummaryUnitsText":
						SetCurrentValue(DataToolTipSummaryUnitsTextProperty, Implementation.DataToolTipSummaryUnitsText);
						break;
					case "DataToolTipSummaryUnitsTextColor":
						SetCurrentValue(DataToolTipSummaryUnitsTextColorProperty, Implementation.DataToolTipSummaryUnitsTextColor);
						break;
					// The summary units style expansion follows the same pattern and uses the same
					// fixed second arguments.
					case "DataToolTipSummaryUnitsTextStyle":
						SetCurrentValue(DataToolTipSummaryUnitsTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryUnitsTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipSummaryUnitsTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryUnitsTextStyle, 13.0));
						SetCurrentValue(DataToolTipSummaryUnitsTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryUnitsTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipSummaryUnitsTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryUnitsTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipSummaryValueTextColor":
						SetCurrentValue(DataToolTipSummaryValueTextColorProperty, Implementation.DataToolTipSummaryValueTextColor);
						break;
					// The summary value style is handled here. Its color is the only other summary
					// value property with a case.
					case "DataToolTipSummaryValueTextStyle":
						SetCurrentValue(DataToolTipSummaryValueTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipSummaryValueTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipSummaryValueTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipSummaryValueTextStyle, 13.0));
						SetCurrentValue(DataToolTipSummaryValueTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipSummaryValueTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipSummaryValueTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipSummaryValueTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipTitleTextColor":
						SetCurrentValue(DataToolTipTitleTextColorProperty, Implementation.DataToolTipTitleTextColor);
						break;
					case "DataToolTipTitleTextMargin":
						SetCurrentValue(DataToolTipTitleTextMarginProperty, Implementation.DataToolTipTitleTextMargin);
						break;
					// The title style case matches the full refresh's title lines one for one.
					case "DataToolTipTitleTextStyle":
						SetCurrentValue(DataToolTipTitleTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipTitleTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipTitleTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipTitleTextStyle, 13.0));
						SetCurrentValue(DataToolTipTitleTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipTitleTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipTitleTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipTitleTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipUnitsDisplayMode":
						SetCurrentValue(DataToolTipUnitsDisplayModeProperty, Implementation.DataToolTipUnitsDisplayMode);
						break;
					case "DataToolTipUnitsText":
						SetCurrentValue(DataToolTipUnitsTextProperty, Implementation.DataToolTipUnitsText);
						break;
					case "DataToolTipUnitsTextColor":
						SetCurrentValue(DataToolTipUnitsTextColorProperty, Implementation.DataToolTipUnitsTextColor);
						break;
					case "DataToolTipUnitsTextMargin":
						SetCurrentValue(DataToolTipUnitsTextMarginProperty, Implementation.DataToolTipUnitsTextMargin);
						break;
					// The units style case writes the four units font properties.
					// DataToolTipUnitsDisplayMode and the other units values are separate cases.
					case "DataToolTipUnitsTextStyle":
						SetCurrentValue(DataToolTipUnitsTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipUnitsTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipUnitsTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipUnitsTextStyle, 13.0));
						SetCurrentValue(DataToolTipUnitsTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipUnitsTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipUnitsTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipUnitsTextStyle, FontStyles.Normal));
						break;
					// Value format settings are independent cases. For example, a report of
					// "DataToolTipValueFormatMaxFractions" updates only that property, even when
					// the minimum fractions changed in Implementation at the same time.
					case "DataToolTipValueFormatAbbreviation":
						SetCurrentValue(DataToolTipValueFormatAbbreviationProperty, Implementation.DataToolTipValueFormatAbbreviation);
						break;
					case "DataToolTipValueFormatCulture":
						SetCurrentValue(DataToolTipValueFormatCultureProperty, Implementation.DataToolTipValueFormatCulture);
						break;
					case "DataToolTipValueFormatMaxFractions":
						SetCurrentValue(DataToolTipValueFormatMaxFractionsProperty, Implementation.DataToolTipValueFormatMaxFractions);
						break;
					case "DataToolTipValueFormatMinFractions":
						SetCurrentValue(DataToolTipValueFormatMinFractionsProperty, Implementation.DataToolTipValueFormatMinFractions);
						break;
					case "DataToolTipValueFormatMode":
						SetCurrentValue(DataToolTipValueFormatModeProperty, Implementation.DataToolTipValueFormatMode);
						break;
					case "DataToolTipValueFormatSpecifiers":
						SetCurrentValue(DataToolTipValueFormatSpecifiersProperty, Implementation.DataToolTipValueFormatSpecifiers);
						break;
					case "DataToolTipValueFormatString":
						SetCurrentValue(DataToolTipValueFormatStringProperty, Implementation.DataToolTipValueFormatString);
						break;
					case "DataToolTipValueFormatUseGrouping":
						SetCurrentValue(DataToolTipValueFormatUseGroupingProperty, Implementation.DataToolTipValueFormatUseGrouping);
						break;
					case "DataToolTipValueRowMargin":
						SetCurrentValue(DataToolTipValueRowMarginProperty, Implementation.DataToolTipValueRowMargin);
						break;
					case "DataToolTipValueRowVisible":
						SetCurrentValue(DataToolTipValueRowVisibleProperty, Implementation.DataToolTipValueRowVisible);
						break;
					case "DataToolTipValueTextColor":
						SetCurrentValue(DataToolTipValueTextColorProperty, Implementation.DataToolTipValueTextColor);
						break;
					case "DataToolTipValueTextMargin":
						SetCurrentValue(DataToolTipValueTextMarginProperty, Implementation.DataToolTipValueTextMargin);
						break;
					// The value text style is the last FontUtil case. Every later case is a single
					// direct or key-based write.
					case "DataToolTipValueTextStyle":
						SetCurrentValue(DataToolTipValueTextFontFamilyProperty, FontUtil.GetFontFamily(Implementation.DataToolTipValueTextStyle, "Verdana"));
						SetCurrentValue(DataToolTipValueTextFontSizeProperty, FontUtil.GetFontSize(Implementation.DataToolTipValueTextStyle, 13.0));
						SetCurrentValue(DataToolTipValueTextFontWeightProperty, FontUtil.GetFontWeight(Implementation.DataToolTipValueTextStyle, FontWeights.Normal));
						SetCurrentValue(DataToolTipValueTextFontStyleProperty, FontUtil.GetFontStyle(Implementation.DataToolTipValueTextStyle, FontStyles.Normal));
						break;
					case "DataToolTipValueTextUseSeriesColors":
						SetCurrentValue(DataToolTipValueTextUseSeriesColorsProperty, Implementation.DataToolTipValueTextUseSeriesColors);
						break;
					case "DataToolTipValueTextWhenMissingData":
						SetCurrentValue(DataToolTipValueTextWhenMissingDataProperty, Implementation.DataToolTipValueTextWhenMissingData);
						break;
					// DomainType is again written through its key because the property is
					// read-only.
					case "DomainType":
						SetValue(DomainTypePropertyKey, Implementation.DomainType);
						break;
					case "ExcludedProperties":
						SetCurrentValue(ExcludedPropertiesProperty, Implementation.ExcludedProperties);
						break;
					case "FinalValueAnnotationsBackground":
						SetCurrentValue(FinalValueAnnotationsBackgroundProperty, Implementation.FinalValueAnnotationsBackground);
						break;
					case "FinalValueAnnotationsPrecision":
						SetCurrentValue(FinalValueAnnotationsPrecisionProperty, Implementation.FinalValueAnnotationsPrecision);
						break;
					case "FinalValueAnnotationsTextColor":
						SetCurrentValue(FinalValueAnnotationsTextColorProperty, Implementation.FinalValueAnnotationsTextColor);
						break;
					case "FinalValueAnnotationsVisible":
						SetCurrentValue(FinalValueAnnotationsVisibleProperty, Implementation.FinalValueAnnotationsVisible);
						break;
					case "FocusBrush":
						SetCurrentValue(FocusBrushProperty, Implementation.FocusBrush);
						break;
					case "FocusDismissDelayMilliseconds":
						SetCurrentValue(FocusDismissDelayMillisecondsProperty, Implementation.FocusDismissDelayMilliseconds);
						break;
					case "FocusMode":
						SetCurrentValue(FocusModeProperty, Implementation.FocusMode);
						break;
					case "FocusTransitionDuration":
						SetCurrentValue(FocusTransitionDurationProperty, Implementation.FocusTransitionDuration);
						break;
					// GroupSorts is mirrored here, while GroupDescriptions and
					// GroupSortDescriptions appear only in the event switch and have no value-copy
					// case.
					case "GroupSorts":
						SetCurrentValue(GroupSortsProperty, Implementation.GroupSorts);
						break;
					case "HighlightedItemsSource":
						SetCurrentValue(HighlightedItemsSourceProperty, Implementation.HighlightedItemsSource);
						break;
					case "HighlightedLegendItemVisibility":
						SetCurrentValue(HighlightedLegendItemVisibilityProperty, Implementation.HighlightedLegendItemVisibility);
						break;
					case "HighlightedValuesDisplayMode":
						SetCurrentValue(HighlightedValuesDisplayModeProperty, Implementation.HighlightedValuesDisplayMode);
						break;
					case "HighlightingBehavior":
						SetCurrentValue(HighlightingBehaviorProperty, Implementation.HighlightingBehavior);
						break;
					case "HighlightingDismissDelayMilliseconds":
						SetCurrentValue(HighlightingDismissDelayMillisecondsProperty, Implementation.HighlightingDismissDelayMilliseconds);
						break;
					case "HighlightingFadeOpacity":
						SetCurrentValue(HighlightingFadeOpacityProperty, Implementation.HighlightingFadeOpacity);
						break;
					case "HighlightingMode":
						SetCurrentValue(HighlightingModeProperty, Implementation.HighlightingMode);
						break;
					case "HighlightingTransitionDuration":
						SetCurrentValue(HighlightingTransitionDurationProperty, Implementation.HighlightingTransitionDuration);
						break;
					case "HorizontalViewScrollbarCornerRadius":
						SetCurrentValue(HorizontalViewScrollbarCornerRadiusProperty, Implementation.HorizontalViewScrollbarCornerRadius);
						break;
					case "HorizontalViewScrollbarFill":
						SetCurrentValue(HorizontalViewScrollbarFillProperty, Implementation.HorizontalViewScrollbarFill);
						break;
					case "HorizontalViewScrollbarHeight":
						SetCurrentValue(HorizontalViewScrollbarHeightProperty, Implementation.HorizontalViewScrollbarHeight);
						break;
					case "HorizontalViewScrollbarInset":
						SetCurrentValue(HorizontalViewScrollbarInsetProperty, Implementation.HorizontalViewScrollbarInset);
						break;
					case "HorizontalViewScrollbarMaxOpacity":
						SetCurrentValue(HorizontalViewScrollbarMaxOpacityProperty, Implementation.HorizontalViewScrollbarMaxOpacity);
						break;
					case "HorizontalViewScrollbarMode":
						SetCurrentValue(HorizontalViewScrollbarModeProperty, Implementation.HorizontalViewScrollbarMode);
						break;
					case "HorizontalViewScrollbarOutline":
						SetCurrentValue(HorizontalViewScrollbarOutlineProperty, Implementation.HorizontalViewScrollbarOutline);
						break;
					case "HorizontalViewScrollbarPosition":
						SetCurrentValue(HorizontalViewScrollbarPositionProperty, Implementation.HorizontalViewScrollbarPosition);
						break;
					case "HorizontalViewScrollbarShouldAddAutoTrackInsets":
						SetCurrentValue(HorizontalViewScrollbarShouldAddAutoTrackInsetsProperty, Implementation.HorizontalViewScrollbarShouldAddAutoTrackInsets);
						break;
					case "HorizontalViewScrollbarStrokeThickness":
						SetCurrentValue(HorizontalViewScrollbarStrokeThicknessProperty, Implementation.HorizontalViewScrollbarStrokeThickness);
						break;
					case "HorizontalViewScrollbarTrackEndInset":
						SetCurrentValue(HorizontalViewScrollbarTrackEndInsetProperty, Implementation.HorizontalViewScrollbarTrackEndInset);
						break;
					case "HorizontalViewScrollbarTrackStartInset":
						SetCurrentValue(HorizontalViewScrollbarTrackStartInsetProperty, Implementation.HorizontalViewScrollbarTrackStartInset);
						break;
					case "IncludedProperties":
						SetCurrentValue(IncludedPropertiesProperty, Implementation.IncludedProperties);
						break;
					// The Initial... cases copy only the five values the full refresh also copies.
					// The Initial...Expressions and Initial...Descriptions names fall through this
					// switch without effect and are handled only by the event switch.
					case "InitialFilter":
						SetCurrentValue(InitialFilterProperty, Implementation.InitialFilter);
						break;
					case "InitialGroups":
						SetCurrentValue(InitialGroupsProperty, Implementation.InitialGroups);
						break;
					case "InitialHighlightFilter":
						SetCurrentValue(InitialHighlightFilterProperty, Implementation.InitialHighlightFilter);
						break;
					case "InitialSorts":
						SetCurrentValue(InitialSortsProperty, Implementation.InitialSorts);
						break;
					case "InitialSummaries":
						SetCurrentValue(InitialSummariesProperty, Implementation.InitialSummaries);
						break;
					case "InvalidateActions":
						SetCurrentValue(InvalidateActionsProperty, Implementation.InvalidateActions);
						break;
					// IsDetached is written through IsDetachedPropertyKey, matching the full
					// refresh.
					case "IsDetached":
						SetValue(IsDetachedPropertyKey, Implementation.IsDetached);
						break;
					case "IsHorizontalZoomEnabled":
						SetCurrentValue(IsHorizontalZoomEnabledProperty, Implementation.IsHorizontalZoomEnabled);
						break;
					case "IsSeriesHighlightingEnabled":
						SetCurrentValue(IsSeriesHighlightingEnabledProperty, Implementation.IsSeriesHighlightingEnabled);
						break;
					case "IsUserAnnotationsEnabled":
						SetCurrentValue(IsUserAnnotationsEnabledProperty, Implementation.IsUserAnnotationsEnabled);
						break;
					case "IsVerticalZoomEnabled":
						SetCurrentValue(IsVerticalZoomEnabledProperty, Implementation.IsVerticalZoomEnabled);
						break;
					// ItemsSource goes through SetCurrentValue, so an application binding on
					// ItemsSource survives the update.
					case "ItemsSource":
						SetCurrentValue(ItemsSourceProperty, Implementation.ItemsSource);
						break;
					case "Legend":
						SetCurrentValue(LegendProperty, Implementation.Legend);
						break;
					case "LegendHighlightingMode":
						SetCurrentValue(LegendHighlightingModeProperty, Implementation.LegendHighlightingMode);
						break;
					case "LegendItemBadgeMode":
						SetCurrentValue(LegendItemBadgeModeProperty, Implementation.LegendItemBadgeMode);
						break;
					case "LegendItemBadgeShape":
						SetCurrentValue(LegendItemBadgeShapeProperty, Implementation.LegendItemBadgeShape);
						break;
					case "LegendItemVisibility":
						SetCurrentValue(LegendItemVisibilityProperty, Implementation.LegendItemVisibility);
						break;
					case "MarkerAutomaticBehavior":
						SetCurrentValue(MarkerAutomaticBehaviorProperty, Implementation.MarkerAutomaticBehavior);
						break;
					case "MarkerBrushes":
						SetCurrentValue(MarkerBrushesProperty, Implementation.MarkerBrushes);
						break;
					case "MarkerFillMode":
						SetCurrentValue(MarkerFillModeProperty, Implementation.MarkerFillMode);
						break;
					case "MarkerFillOpacity":
						SetCurrentValue(MarkerFillOpacityProperty, Implementation.MarkerFillOpacity);
						break;
					// MarkerMaxCount is copied as an unchecked value, so zero or negative counts
					// from Implementation are stored as they are.
					case "MarkerMaxCount":
						SetCurrentValue(MarkerMaxCountProperty, Implementation.MarkerMaxCount);
						break;
					case "MarkerOutlineMode":
						SetCurrentValue(MarkerOutlineModeProperty, Implementation.MarkerOutlineMode);
						break;
					case "MarkerOutlines":
						SetCurrentValue(MarkerOutlinesProperty, Implementation.MarkerOutlines);
						break;
					case "MarkerThickness":
						SetCurrentValue(MarkerThicknessProperty, Implementation.MarkerThickness);
						break;
					case "MarkerTypes":
						SetCurrentValue(MarkerTypesProperty, Implementation.MarkerTypes);
						break;
					case "OutlineMode":
						SetCurrentValue(OutlineModeProperty, Implementation.OutlineMode);
						break;
					case "Outlines":
						SetCurrentValue(OutlinesProperty, Implementation.Outlines);
						break;
					// PlotAreaMargin updates alone. The margin mode properties have their own
					// cases.
					case "PlotAreaMargin":
						SetCurrentValue(PlotAreaMarginProperty, Implementation.PlotAreaMargin);
						break;
					case "Resolution":
						SetCurrentValue(ResolutionProperty, Implementation.Resolution);
						break;
					case "SelectionBehavior":
						SetCurrentValue(SelectionBehaviorProperty, Implementation.SelectionBehavior);
						break;
					case "SelectionBrush":
						SetCurrentValue(SelectionBrushProperty, Implementation.SelectionBrush);
						break;
					case "SelectionDismissDelayMilliseconds":
						SetCurrentValue(SelectionDismissDelayMillisecondsProperty, Implementation.SelectionDismissDelayMilliseconds);
						break;
					case "SelectionMode":
						SetCurrentValue(SelectionModeProperty, Implementation.SelectionMode);
						break;
					case "SelectionTransitionDuration":
						SetCurrentValue(SelectionTransitionDurationProperty, Implementation.SelectionTransitionDuration);
						break;
					case "SeriesPlotAreaMarginHorizontalMode":
						SetCurrentValue(SeriesPlotAreaMarginHorizontalModeProperty, Implementation.SeriesPlotAreaMarginHorizontalMode);
						break;
					case "SeriesPlotAreaMarginVerticalMode":
						SetCurrentValue(SeriesPlotAreaMarginVerticalModeProperty, Implementation.SeriesPlotAreaMarginVerticalMode);
						break;
					case "SeriesValueLayerUseLegend":
						SetCurrentValue(SeriesValueLayerUseLegendProperty, Implementation.SeriesValueLayerUseLegend);
						break;
					case "ShouldAvoidAxisAnnotationCollisions":
						SetCurrentValue(ShouldAvoidAxisAnnotationCollisionsProperty, Implementation.ShouldAvoidAxisAnnotationCollisions);
						break;
					case "ShouldDisplayMockData":
						SetCurrentValue(ShouldDisplayMockDataProperty, Implementation.ShouldDisplayMockData);
						break;
					case "ShouldPanOnMaximumZoom":
						SetCurrentValue(ShouldPanOnMaximumZoomProperty, Implementation.ShouldPanOnMaximumZoom);
						break;
					case "ShouldSimulateHoverMoveCrosshairPoint":
						SetCurrentValue(ShouldSimulateHoverMoveCrosshairPointProperty, Implementation.ShouldSimulateHoverMoveCrosshairPoint);
						break;
					case "ShouldUseSkeletonStyleForMockData":
						SetCurrentValue(ShouldUseSkeletonStyleForMockDataProperty, Implementation.ShouldUseSkeletonStyleForMockData);
						break;
					// Subtitle font parts each have a case of their own because they are separate
					// properties on Implementation, unlike the tooltip and callout styles that
					// arrive bundled.
					case "Subtitle":
						SetCurrentValue(SubtitleProperty, Implementation.Subtitle);
						break;
					case "SubtitleAlignment":
						SetCurrentValue(SubtitleAlignmentProperty, Implementation.SubtitleAlignment);
						break;
					case "SubtitleFontFamily":
						SetCurrentValue(SubtitleFontFamilyProperty, Implementation.SubtitleFontFamily);
						break;
					case "SubtitleFontSize":
						SetCurrentValue(SubtitleFontSizeProperty, Implementation.SubtitleFontSize);
						break;
					case "SubtitleFontStretch":
						SetCurrentValue(SubtitleFontStretchProperty, Implementation.SubtitleFontStretch);
						break;
					case "SubtitleFontStyle":
						SetCurrentValue(SubtitleFontStyleProperty, Implementation.SubtitleFontStyle);
						break;
					case "SubtitleFontWeight":
						SetCurrentValue(SubtitleFontWeightProperty, Implementation.SubtitleFontWeight);
						break;
					case "SubtitleForeground":
						SetCurrentValue(SubtitleForegroundProperty, Implementation.SubtitleForeground);
						break;
					case "SubtitleMargin":
						SetCurrentValue(SubtitleMarginProperty, Implementation.SubtitleMargin);
						break;
					case "Thickness":
						SetCurrentValue(ThicknessProperty, Implementation.Thickness);
						break;
					// The Title cases mirror the Subtitle cases one for one, with a direct copy
					// for each font part and no FontUtil fallback.
					case "Title":
						SetCurrentValue(TitleProperty, Implementation.Title);
						break;
					case "TitleAlignment":
						SetCurrentValue(TitleAlignmentProperty, Implementation.TitleAlignment);
						break;
					case "TitleFontFamily":
						SetCurrentValue(TitleFontFamilyProperty, Implementation.TitleFontFamily);
						break;
					case "TitleFontSize":
						SetCurrentValue(TitleFontSizeProperty, Implementation.TitleFontSize);
						break;
					case "TitleFontStretch":
						SetCurrentValue(TitleFontStretchProperty, Implementation.TitleFontStretch);
						break;
					case "TitleFontStyle":
						SetCurrentValue(TitleFontStyleProperty, Implementation.TitleFontStyle);
						break;
					case "TitleFontWeight":
						SetCurrentValue(TitleFontWeightProperty, Implementation.TitleFontWeight);
						break;
					case "TitleForeground":
						SetCurrentValue(TitleForegroundProperty, Implementation.TitleForeground);
						break;
					case "TitleMargin":
						SetCurrentValue(TitleMarginProperty, Implementation.TitleMargin);
						break;
					case "ToolTips":
						SetCurrentValue(ToolTipsProperty, Implementation.ToolTips);
						break;
					case "ToolTipStyle":
						SetCurrentValue(ToolTipStyleProperty, Implementation.ToolTipStyle);
						break;
					case "ToolTipType":
						SetCurrentValue(ToolTipTypeProperty, Implementation.ToolTipType);
						break;
					case "TransitionDuration":
						SetCurrentValue(TransitionDurationProperty, Implementation.TransitionDuration);
						break;
					case "TransitionEasingFunction":
						SetCurrentValue(TransitionEasingFunctionProperty, Implementation.TransitionEasingFunction);
						break;
					case "TransitionInDuration":
						SetCurrentValue(TransitionInDurationProperty, Implementation.TransitionInDuration);
						break;
					case "TransitionInEasingFunction":
						SetCurrentValue(TransitionInEasingFunctionProperty, Implementation.TransitionInEasingFunction);
						break;
					case "TransitionOutDuration":
						SetCurrentValue(TransitionOutDurationProperty, Implementation.TransitionOutDuration);
						break;
					case "TransitionOutEasingFunction":
						SetCurrentValue(TransitionOutEasingFunctionProperty, Implementation.TransitionOutEasingFunction);
						break;
					case "TrendLineBrushes":
						SetCurrentValue(TrendLineBrushesProperty, Implementation.TrendLineBrushes);
						break;
					case "TrendLineLayerUseLegend":
						SetCurrentValue(TrendLineLayerUseLegendProperty, Implementation.TrendLineLayerUseLegend);
						break;
					case "TrendLinePeriod":
						SetCurrentValue(TrendLinePeriodProperty, Implementation.TrendLinePeriod);
						break;
					case "TrendLineThickness":
						SetCurrentValue(TrendLineThicknessProperty, Implementation.TrendLineThickness);
						break;
					case "TrendLineType":
						SetCurrentValue(TrendLineTypeProperty, Implementation.TrendLineType);
						break;
					case "TrendLineTypes":
						SetCurrentValue(TrendLineTypesProperty, Implementation.TrendLineTypes);
						break;
					case "UnknownValuePlotting":
						SetCurrentValue(UnknownValuePlottingProperty, Implementation.UnknownValuePlotting);
						break;
					case "UseValueForAutoCalloutLabels":
						SetCurrentValue(UseValueForAutoCalloutLabelsProperty, Implementation.UseValueForAutoCalloutLabels);
						break;
					// ValueLines, ValueLinesBrushes and ValueLinesThickness are separate cases, so
					// changing the brushes does not refresh the lines themselves.
					case "ValueLines":
						SetCurrentValue(ValueLinesProperty, Implementation.ValueLines);
						break;
					case "ValueLinesBrushes":
						SetCurrentValue(ValueLinesBrushesProperty, Implementation.ValueLinesBrushes);
						break;
					case "ValueLinesThickness":
						SetCurrentValue(ValueLinesThicknessProperty, Implementation.ValueLinesThickness);
						break;
					case "VerticalViewScrollbarCornerRadius":
						SetCurrentValue(VerticalViewScrollbarCornerRadiusProperty, Implementation.VerticalViewScrollbarCornerRadius);
						break;
					case "VerticalViewScrollbarFill":
						SetCurrentValue(VerticalViewScrollbarFillProperty, Implementation.VerticalViewScrollbarFill);
						break;
					case "VerticalViewScrollbarInset":
						SetCurrentValue(VerticalViewScrollbarInsetProperty, Implementation.VerticalViewScrollbarInset);
						break;
					case "VerticalViewScrollbarMaxOpacity":
						SetCurrentValue(VerticalViewScrollbarMaxOpacityProperty, Implementation.VerticalViewScrollbarMaxOpacity);
						break;
					case "VerticalViewScrollbarMode":
						SetCurrentValue(VerticalViewScrollbarModeProperty, Implementation.VerticalViewScrollbarMode);
						break;
					case "VerticalViewScrollbarOutline":
						SetCurrentValue(VerticalViewScrollbarOutlineProperty, Implementation.VerticalViewScrollbarOutline);
						break;
					case "VerticalViewScrollbarPosition":
						SetCurrentValue(VerticalViewScrollbarPositionProperty, Implementation.VerticalViewScrollbarPosition);
						break;
					case "VerticalViewScrollbarShouldAddAutoTrackInsets":
						SetCurrentValue(VerticalViewScrollbarShouldAddAutoTrackInsetsProperty, Implementation.VerticalViewScrollbarShouldAddAutoTrackInsets);
						break;
					case "VerticalViewScrollbarStrokeThickness":
						SetCurrentValue(VerticalViewScrollbarStrokeThicknessProperty, Implementation.VerticalViewScrollbarStrokeThickness);
						break;
					case "VerticalViewScrollbarTrackEndInset":
						SetCurrentValue(VerticalViewScrollbarTrackEndInsetProperty, Implementation.VerticalViewScrollbarTrackEndInset);
						break;
					case "VerticalViewScrollbarTrackStartInset":
						SetCurrentValue(VerticalViewScrollbarTrackStartInsetProperty, Implementation.VerticalViewScrollbarTrackStartInset);
						break;
					case "VerticalViewScrollbarWidth":
						SetCurrentValue(VerticalViewScrollbarWidthProperty, Implementation.VerticalViewScrollbarWidth);
						break;
					// Viewport is read-only and uses ViewportPropertyKey, like the full refresh.
					case "Viewport":
						SetValue(ViewportPropertyKey, Implementation.Viewport);
						break;
					case "WindowRect":
						SetCurrentValue(WindowRectProperty, Implementation.WindowRect);
						break;
					case "WindowRectMinHeight":
						SetCurrentValue(WindowRectMinHeightProperty, Implementation.WindowRectMinHeight);
						break;
					case "WindowRectMinWidth":
						SetCurrentValue(WindowRectMinWidthProperty, Implementation.WindowRectMinWidth);
						break;
					case "WindowSizeMinHeight":
						SetCurrentValue(WindowSizeMinHeightProperty, Implementation.WindowSizeMinHeight);
						break;
					// WindowSizeMinWidth is the last value-copy case. Names absent from this
					// switch, such as FilterExpressions or SelectedSeriesItems, leave every
					// dependency property as it was.
					case "WindowSizeMinWidth":
						SetCurrentValue(WindowSizeMinWidthProperty, Implementation.WindowSizeMinWidth);
						break;
				}
			}
			// Raise PropertyChanged event.
			if (string.IsNullOrEmpty(propertyName))
			{
				// An empty name in PropertyChanged is the INotifyPropertyChanged convention for
				// saying that all properties may have changed. One empty-name event therefore
				// covers the whole full refresh without raising an event for each property.
				OnPropertyChanged(string.Empty);
			}
			else
			{
				// The event switch runs after the value copy and does not compare old and new
				// values. A reported name raises its events even when the copied value was
				// unchanged and WPF skipped its own change callback.
				switch (propertyName)
				{
					
					// Composite properties.
					case "CalloutsTextStyle":
						// Composite properties translate one Implementation name into four control
						// names. Listeners on this control see CalloutsFontFamily,
						// CalloutsFontSize, CalloutsFontWeight and CalloutsFontStyle change,
						// matching the four properties written in the first switch, and never see
						// CalloutsTextStyle itself.
						OnPropertyChanged("CalloutsFontFamily");
						OnPropertyChanged("CalloutsFontSize");
						OnPropertyChanged("CalloutsFontWeight");
						OnPropertyChanged("CalloutsFontStyle");
						break;
					// The group text style raises its four derived names in the same order as the
					// writes above, which is family, size, weight and then style.
					case "DataToolTipGroupTextStyle":
						OnPropertyChanged("DataToolTipGroupTextFontFamily");
						OnPropertyChanged("DataToolTipGroupTextFontSize");
						OnPropertyChanged("DataToolTipGroupTextFontWeight");
						OnPropertyChanged("DataToolTipGroupTextFontStyle");
						break;
					// The header text style raises four derived events. A new tooltip style needs
					// a block like this one, with its four OnPropertyChanged calls.
					case "DataToolTipHeaderTextStyle":
						OnPropertyChanged("DataToolTipHeaderTextFontFamily");
						OnPropertyChanged("DataToolTipHeaderTextFontSize");
						OnPropertyChanged("DataToolTipHeaderTextFontWeight");
						OnPropertyChanged("DataToolTipHeaderTextFontStyle");
						break;
					// The label text style raises its four derived events.
					case "DataToolTipLabelTextStyle":
						OnPropertyChanged("DataToolTipLabelTextFontFamily");
						OnPropertyChanged("DataToolTipLabelTextFontSize");
						OnPropertyChanged("DataToolTipLabelTextFontWeight");
						OnPropertyChanged("DataToolTipLabelTextFontStyle");
						break;
					// The summary label style raises its four derived events. The summary title,
					// units and value styles follow the same pattern.
					case "DataToolTipSummaryLabelTextStyle":
						OnPropertyChanged("DataToolTipSummaryLabelTextFontFamily");
						OnPropertyChanged("DataToolTipSummaryLabelTextFontSize");
						OnPropertyChanged("DataToolTipSummaryLabelTextFontWeight");
						OnPropertyChanged("DataToolTipSummaryLabelTextFontStyle");
						break;
					case "DataToolTipSummaryTitleTextStyle":
						OnPropertyChanged("DataToolTipSummaryTitleTextFontFamily");
						OnPropertyChanged("DataToolTipSummaryTitleTextFontSize");
						OnPropertyChanged("DataToolTipSummaryTitleTextFontWeight");
						OnPropertyChanged("DataToolTipSummaryTitleTextFontStyle");
						break;
					case "DataToolTipSummaryUnitsTextStyle":
						OnPropertyChanged("DataToolTipSummaryUnitsTextFontFamily");
						OnPropertyChanged("DataToolTipSummaryUnitsTextFontSize");
						OnPropertyChanged("DataToolTipSummaryUnitsTextFontWeight");
						OnPropertyChanged("DataToolTipSummaryUnitsTextFontStyle");
						break;
					case "DataToolTipSummaryValueTextStyle":
						OnPropertyChanged("DataToolTipSummaryValueTextFontFamily");
						OnPropertyChanged("DataToolTipSummaryValueTextFontSize");
						OnPropertyChanged("DataToolTipSummaryValueTextFontWeight");
						OnPropertyChanged("DataToolTipSummaryValueTextFontStyle");
						break;
					// The title style raises its four derived events, matching the four title font
					// writes in the first switch.
					case "DataToolTipTitleTextStyle":
						OnPropertyChanged("DataToolTipTitleTextFontFamily");
						OnPropertyChanged("DataToolTipTitleTextFontSize");
						OnPropertyChanged("DataToolTipTitleTextFontWeight");
						OnPropertyChanged("DataToolTipTitleTextFontStyle");
						break;
					case "DataToolTipUnitsTextStyle":
						OnPropertyChanged("DataToolTipUnitsTextFontFamily");
						OnPropertyChanged("DataToolTipUnitsTextFontSize");
						OnPropertyChanged("DataToolTipUnitsTextFontWeight");
						OnPropertyChanged("DataToolTipUnitsTextFontStyle");
						break;
					// The value style is the last composite. Every name after this block raises an
					// event under its own name.
					case "DataToolTipValueTextStyle":
						OnPropertyChanged("DataToolTipValueTextFontFamily");
						OnPropertyChanged("DataToolTipValueTextFontSize");
						OnPropertyChanged("DataToolTipValueTextFontWeight");
						OnPropertyChanged("DataToolTipValueTextFontStyle");
						break;
					
					// Plain properties are grouped under shared labels that fall through to one
					// OnPropertyChanged(propertyName). The event is therefore raised under the
					// same name Implementation reported. For example, "Title" updates
					// TitleProperty in the first switch and then raises PropertyChanged for
					// "Title".
					case "ActualBrushes":
					case "ActualHighlightedItemsSource":
					case "ActualItemsSource":
					case "ActualOutlines":
					case "AlignsGridLinesToPixels":
					case "AnimateSeriesWhenAxisRangeChanges":
					case "AreaFillOpacity":
					case "AutoCalloutsVisible":
					case "Brushes":
					case "CalloutCollisionMode":
					case "CalloutsAllowedPositions":
					case "CalloutsAutoLabelPrecision":
					case "CalloutsBackground":
					case "CalloutsContentMemberPath":
					case "CalloutsDarkTextColor":
					case "CalloutsItemsSource":
					case "CalloutsLabelMemberPath":
					case "CalloutsLeaderBrush":
					case "CalloutsLightTextColor":
					case "CalloutsOutline":
					case "CalloutsStrokeThickness":
					case "CalloutsTextColor":
					case "CalloutStyleUpdatingEventEnabled":
					case "CalloutsUseAutoContrastingLabelColors":
					case "CalloutsUseItemColorForFill":
					case "CalloutsUseItemColorForOutline":
					case "CalloutsVisible":
					case "CalloutsXMemberPath":
					case "CalloutsYMemberPath":
					// CommandCompleted is announced like the other plain properties once its value
					// has been stored.
					case "CommandCompleted":
					case "ComputedPlotAreaMarginMode":
					case "CrosshairsAnnotationEnabled":
					case "CrosshairsAnnotationXAxisBackground":
					case "CrosshairsAnnotationXAxisPrecision":
					case "CrosshairsAnnotationXAxisTextColor":
					case "CrosshairsAnnotationYAxisBackground":
					case "CrosshairsAnnotationYAxisPrecision":
					case "CrosshairsAnnotationYAxisTextColor":
					case "CrosshairsDisplayMode":
					case "CrosshairsLineHorizontalStroke":
					case "CrosshairsLineThickness":
					case "CrosshairsLineVerticalStroke":
					case "CrosshairsSkipInvalidData":
					case "CrosshairsSkipZeroValueFragments":
					case "CrosshairsSnapToData":
					case "DataToolTipBadgeMargin":
					case "DataToolTipBadgeShape":
					case "DataToolTipDefaultPositionOffsetX":
					case "DataToolTipDefaultPositionOffsetY":
					case "DataToolTipExcludedColumns":
					case "DataToolTipExcludedSeries":
					case "DataToolTipGroupedPositionModeX":
					case "DataToolTipGroupedPositionModeY":
					case "DataToolTipGroupingMode":
					case "DataToolTipGroupRowMargin":
					case "DataToolTipGroupRowVisible":
					case "DataToolTipGroupTextColor":
					case "DataToolTipGroupTextMargin":
					case "DataToolTipHeaderFormatCulture":
					case "DataToolTipHeaderFormatDate":
					case "DataToolTipHeaderFormatSpecifiers":
					case "DataToolTipHeaderFormatString":
					case "DataToolTipHeaderFormatTime":
					case "DataToolTipHeaderRowMargin":
					case "DataToolTipHeaderRowVisible":
					case "DataToolTipHeaderText":
					case "DataToolTipHeaderTextColor":
					case "DataToolTipHeaderTextMargin":
					case "DataToolTipIncludedColumns":
					case "DataToolTipIncludedSeries":
					case "DataToolTipLabelDisplayMode":
					case "DataToolTipLabelTextColor":
					case "DataToolTipLabelTextMargin":
					case "DataToolTipPositionOffsetX":
					case "DataToolTipPositionOffsetY":
					case "DataToolTipShouldUpdateWhenSeriesDataChanges":
					case "DataToolTipSummaryLabelText":
					case "DataToolTipSummaryLabelTextColor":
					case "DataToolTipSummaryRowMargin":
					case "DataToolTipSummaryTitleText":
					case "DataToolTipSummaryTitleTextColor":
					case "DataToolTipSummaryTitleTextMargin":
					case "DataToolTipSummaryType":
					case "DataToolTipSummaryUnitsText":
					case "DataToolTipSummaryUnitsTextColor":
					case "DataToolTipSummaryValueTextColor":
					case "DataToolTipTitleTextColor":
					case "DataToolTipTitleTextMargin":
					case "DataToolTipUnitsDisplayMode":
					case "DataToolTipUnitsText":
					case "DataToolTipUnitsTextColor":
					case "DataToolTipUnitsTextMargin":
					case "DataToolTipValueFormatAbbreviation":
					case "DataToolTipValueFormatCulture":
					case "DataToolTipValueFormatMaxFractions":
					case "DataToolTipValueFormatMinFractions":
					case "DataToolTipValueFormatMode":
					case "DataToolTipValueFormatSpecifiers":
					case "DataToolTipValueFormatString":
					case "DataToolTipValueFormatUseGrouping":
					case "DataToolTipValueRowMargin":
					case "DataToolTipValueRowVisible":
					case "DataToolTipValueTextColor":
					case "DataToolTipValueTextMargin":
					case "DataToolTipValueTextUseSeriesColors":
					case "DataToolTipValueTextWhenMissingData":
					// DomainType and the other read-only properties raise their events here like
					// writable ones, so listeners cannot tell from the event which kind of write
					// happened.
					case "DomainType":
					case "ExcludedProperties":
					// FilterExpressions has a label here but no case in the value-copy switch. Its
					// notification is passed on to listeners while no dependency property is
					// written for it.
					case "FilterExpressions":
					case "FinalValueAnnotationsBackground":
					case "FinalValueAnnotationsPrecision":
					case "FinalValueAnnotationsTextColor":
					case "FinalValueAnnotationsVisible":
					case "FocusBrush":
					case "FocusDismissDelayMilliseconds":
					// FocusedSeriesItems is another name that only raises an event. Listeners are
					// told it changed, and nothing in this method stores its value.
					case "FocusedSeriesItems":
					case "FocusMode":
					case "FocusTransitionDuration":
					// GroupDescriptions and GroupSortDescriptions likewise only forward the
					// notification, while the neighbouring GroupSorts is both copied and
					// announced.
					case "GroupDescriptions":
					case "GroupSortDescriptions":
					case "GroupSorts":
					case "HighlightedItemsSource":
					case "HighlightedLegendItemVisibility":
					case "HighlightedValuesDisplayMode":
					// HighlightFilterExpressions is forwarded as an event only, alongside the
					// copied HighlightedItemsSource and highlighting settings.
					case "HighlightFilterExpressions":
					case "HighlightingBehavior":
					case "HighlightingDismissDelayMilliseconds":
					case "HighlightingFadeOpacity":
					case "HighlightingMode":
					case "HighlightingTransitionDuration":
					case "HorizontalViewScrollbarCornerRadius":
					case "HorizontalViewScrollbarFill":
					case "HorizontalViewScrollbarHeight":
					case "HorizontalViewScrollbarInset":
					case "HorizontalViewScrollbarMaxOpacity":
					case "HorizontalViewScrollbarMode":
					case "HorizontalViewScrollbarOutline":
					case "HorizontalViewScrollbarPosition":
					case "HorizontalViewScrollbarShouldAddAutoTrackInsets":
					case "HorizontalViewScrollbarStrokeThickness":
					case "HorizontalViewScrollbarTrackEndInset":
					case "HorizontalViewScrollbarTrackStartInset":
					case "IncludedProperties":
					case "InitialFilter":
					// The Initial...Expressions and Initial...Descriptions names are interleaved
					// with the copied Initial... names. Only the latter have value-copy cases;
					// these are announced without any write.
					case "InitialFilterExpressions":
					case "InitialGroupDescriptions":
					case "InitialGroups":
					case "InitialGroupSortDescriptions":
					case "InitialHighlightFilter":
					case "InitialHighlightFilterExpressions":
					case "InitialSortDescriptions":
					case "InitialSorts":
					case "InitialSummaries":
					case "InitialSummaryDescriptions":
					case "InvalidateActions":
					case "IsDetached":
					case "IsHorizontalZoomEnabled":
					case "IsSeriesHighlightingEnabled":
					case "IsUserAnnotationsEnabled":
					case "IsVerticalZoomEnabled":
					case "ItemsSource":
					case "Legend":
					case "LegendHighlightingMode":
					case "LegendItemBadgeMode":
					case "LegendItemBadgeShape":
					case "LegendItemVisibility":
					case "MarkerAutomaticBehavior":
					case "MarkerBrushes":
					case "MarkerFillMode":
					case "MarkerFillOpacity":
					case "MarkerMaxCount":
					case "MarkerOutlineMode":
					case "MarkerOutlines":
					case "MarkerThickness":
					case "MarkerTypes":
					case "OutlineMode":
					case "Outlines":
					case "PlotAreaMargin":
					case "Resolution":
					// SelectedSeriesItems is announced only, with no value-copy case. Together
					// with FocusedSeriesItems, it is the series-item state forwarded without a
					// write.
					case "SelectedSeriesItems":
					case "SelectionBehavior":
					case "SelectionBrush":
					case "SelectionDismissDelayMilliseconds":
					case "SelectionMode":
					case "SelectionTransitionDuration":
					case "SeriesPlotAreaMarginHorizontalMode":
					case "SeriesPlotAreaMarginVerticalMode":
					case "SeriesValueLayerUseLegend":
					case "ShouldAvoidAxisAnnotationCollisions":
					case "ShouldDisplayMockData":
					case "ShouldPanOnMaximumZoom":
					case "ShouldSimulateHoverMoveCrosshairPoint":
					case "ShouldUseSkeletonStyleForMockData":
					// SortDescriptions and SummaryDescriptions are also event-only names. A
					// listener that reads them after the event gets whatever their getters return,
					// because this method did not update them.
					case "SortDescriptions":
					case "Subtitle":
					case "SubtitleAlignment":
					case "SubtitleFontFamily":
					case "SubtitleFontSize":
					case "SubtitleFontStretch":
					case "SubtitleFontStyle":
					case "SubtitleFontWeight":
					case "SubtitleForeground":
					case "SubtitleMargin":
					case "SummaryDescriptions":
					case "Thickness":
					case "Title":
					case "TitleAlignment":
					case "TitleFontFamily":
					case "TitleFontSize":
					case "TitleFontStretch":
					case "TitleFontStyle":
					case "TitleFontWeight":
					case "TitleForeground":
					case "TitleMargin":
					case "ToolTips":
					case "ToolTipStyle":
					case "ToolTipType":
					case "TransitionDuration":
					case "TransitionEasingFunction":
					case "TransitionInDuration":
					case "TransitionInEasingFunction":
					case "TransitionOutDuration":
					case "TransitionOutEasingFunction":
					case "TrendLineBrushes":
					case "TrendLineLayerUseLegend":
					case "TrendLinePeriod":
					case "TrendLineThickness":
					case "TrendLineType":
					case "TrendLineTypes":
					case "UnknownValuePlotting":
					case "UseValueForAutoCalloutLabels":
					case "ValueLines":
					case "ValueLinesBrushes":
					case "ValueLinesThickness":
					case "VerticalViewScrollbarCornerRadius":
					case "VerticalViewScrollbarFill":
					case "VerticalViewScrollbarInset":
					case "VerticalViewScrollbarMaxOpacity":
					case "VerticalViewScrollbarMode":
					case "VerticalViewScrollbarOutline":
					case "VerticalViewScrollbarPosition":
					case "VerticalViewScrollbarShouldAddAutoTrackInsets":
					case "VerticalViewScrollbarStrokeThickness":
					case "VerticalViewScrollbarTrackEndInset":
					case "VerticalViewScrollbarTrackStartInset":
					case "VerticalViewScrollbarWidth":
					case "Viewport":
					case "WindowRect":
					case "WindowRectMinHeight":
					case "WindowRectMinWidth":
					case "WindowSizeMinHeight":
					case "WindowSizeMinWidth":
						// Raising the event under propertyName relies on each label being spelled
						// exactly like the control property it stands for. A label that differs
						// from the control's property name would notify under a name no binding
						// listens to.
						OnPropertyChanged(propertyName);
						break;
				}
			}
		}
		#endregion Implementation
	}
}
