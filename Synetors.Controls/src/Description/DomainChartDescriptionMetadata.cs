/*
 * Builds one shared table of member descriptions for the chart and registers it with a
 * TypeDescriptionContext under the name "DomainChart". Register is the entry point. It calls
 * EnsureMetadata, which fills the static dictionary on first use through FillMetadata. For each
 * context it has not seen before, EnsureMetadata also registers the event-argument descriptions
 * that the table names. Register then passes that same dictionary instance to context.Register.
 * FillMetadata ends by calling RegisterOtherMetadata, whose index writes replace the earlier
 * values of six keys, so call order decides which descriptions survive.
 */
namespace Synetors.Controls.Description
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Every member is static and works on the shared _metadata table. Callers reach it through
  /// Register, or through FillMetadata from inside the assembly, since that method is internal.
  /// </summary>
  public class DomainChartDescriptionMetadata
  {
    /// <summary>
    /// Null until the first EnsureMetadata call. It is assigned only inside that method's null
    /// check, so every later Register call on any context hands over this same instance. Each value
    /// is a description string: a kind, optionally followed by colon-separated type parts, and
    /// sometimes preceded by a parenthesized list of prefix-to-member targets.
    /// </summary>
    private static Dictionary<string, string> _metadata;

    /// <summary>
    /// Runs as the last step of FillMetadata. Because every write uses the indexer, the six keys
    /// FillMetadata already set are replaced here: DataSourceRef, DataSource,
    /// HighlightedDataSourceRef, HighlightedDataSource, TitleTextStyle and SubtitleTextStyle. The
    /// title and subtitle font keys are written only here, so the final table gets them solely from
    /// this method.
    /// </summary>
    private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
    {
      // Replaces the earlier DataSourceRef value. FillMetadata gave wf the target ItemsSource;
      // this line keeps the w, xam, s and k targets but points wf at DataSource. The final table
      // therefore maps wf to DataSource.
      metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,s:DataSource,k:DataSource,wf:DataSource)DataRef::object";
      // Worked example of the override: FillMetadata wrote w, xam and p targets for DataSource,
      // while this value lists w, xam, s, k and wf. After FillMetadata returns, the DataSource
      // description carries no p target at all, because replacing an entry discards the old string
      // completely rather than merging the lists.
      metadata["DataSource"] = "(w:ItemsSource,xam:ItemsSource,s:DataSource,k:DataSource,wf:DataSource)ExportedType:BaseDataSource:BaseDataSource";
      // Same change as for DataSourceRef, applied to the highlighted source. The wf target moves
      // from HighlightedItemsSource, as written in FillMetadata, to HighlightedDataSource. The
      // remaining targets and the DataRef::object kind are unchanged.
      metadata["HighlightedDataSourceRef"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,s:HighlightedDataSource,k:HighlightedDataSource,wf:HighlightedDataSource)DataRef::object";
      // Same as DataSource: the p target that FillMetadata wrote for this key is dropped. The s, k
      // and wf targets written here are the ones that remain.
      metadata["HighlightedDataSource"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,s:HighlightedDataSource,k:HighlightedDataSource,wf:HighlightedDataSource)ExportedType:BaseDataSource:BaseDataSource";
      // FillMetadata writes TitleTextStyle as a plain "String". This value keeps the String kind
      // but adds a target list in which each of p, w, s, k and wf points at the same
      // TitleTextStyle member through TextStyleTransform.
      metadata["TitleTextStyle"] = "(p:TitleTextStyle/TextStyleTransform,w:TitleTextStyle/TextStyleTransform,s:TitleTextStyle/TextStyleTransform,k:TitleTextStyle/TextStyleTransform,wf:TitleTextStyle/TextStyleTransform)String";
      // Subtitle counterpart of the TitleTextStyle override: the plain "String" from FillMetadata
      // becomes a per-prefix list that runs through TextStyleTransform for p, w, s, k and wf.
      metadata["SubtitleTextStyle"] = "(p:SubtitleTextStyle/TextStyleTransform,w:SubtitleTextStyle/TextStyleTransform,s:SubtitleTextStyle/TextStyleTransform,k:SubtitleTextStyle/TextStyleTransform,wf:SubtitleTextStyle/TextStyleTransform)String";
      // Title fonts split by prefix. w, p, xam and wf name a dedicated TitleFontFamily member,
      // while s and web write into the TitleTextStyle member through FontFamilyTransform. On s and
      // web, the four title font keys all converge on that single style member.
      metadata["TitleFontFamily"] = "(w:TitleFontFamily/FontFamilyTransform,p:TitleFontFamily,s:TitleTextStyle/FontFamilyTransform,xam:TitleFontFamily,wf:TitleFontFamily,web:TitleTextStyle/FontFamilyTransform)String";
      // Size is the only title font key typed Number:double; family, style and weight are String.
      // Unlike the other three keys, its w, p, xam and wf targets carry no transform suffix.
      metadata["TitleFontSize"] = "(w:TitleFontSize,p:TitleFontSize,xam:TitleFontSize,s:TitleTextStyle/FontSizeTransform,wf:TitleFontSize,web:TitleTextStyle/FontSizeTransform)Number:double";
      // For style, wf joins s and web in targeting TitleTextStyle, whereas for family wf kept its
      // own TitleFontFamily member. The same prefix can therefore land on different members
      // depending on the key.
      metadata["TitleFontStyle"] = "(w:TitleFontStyle/FontStyleTransform,p:TitleFontStyle/FontStyleTransform,wf:TitleTextStyle/FontStyleTransform,s:TitleTextStyle/FontStyleTransform,xam:TitleFontStyle/FontStyleTransform,web:TitleTextStyle/FontStyleTransform)String";
      // Weight follows the style split: w and xam keep a dedicated TitleFontWeight member with
      // FontWeightTransform, while wf, s and web feed TitleTextStyle through the same transform.
      metadata["TitleFontWeight"] = "(w:TitleFontWeight/FontWeightTransform,p:TitleFontStyle/FontWeightTransform,wf:TitleTextStyle/FontWeightTransform,s:TitleTextStyle/FontWeightTransform,xam:TitleFontWeight/FontWeightTransform,web:TitleTextStyle/FontWeightTransform)String";
      // The four subtitle font keys repeat the title pattern with Subtitle in place of Title. On s
      // and web they collapse into SubtitleTextStyle, and on w, p, xam and wf they mostly keep
      // dedicated members.
      metadata["SubtitleFontFamily"] = "(w:SubtitleFontFamily/FontFamilyTransform,p:SubtitleFontFamily,s:SubtitleTextStyle/FontFamilyTransform,xam:SubtitleFontFamily,wf:SubtitleFontFamily,web:SubtitleTextStyle/FontFamilyTransform)String";
      // The only numeric subtitle font key, typed Number:double like TitleFontSize. Its s and web
      // targets go through FontSizeTransform into SubtitleTextStyle.
      metadata["SubtitleFontSize"] = "(w:SubtitleFontSize,p:SubtitleFontSize,s:SubtitleTextStyle/FontSizeTransform,xam:SubtitleFontSize,wf:SubtitleFontSize,web:SubtitleTextStyle/FontSizeTransform)Number:double";
      metadata["SubtitleFontStyle"] = "(w:SubtitleFontStyle/FontStyleTransform,p:SubtitleFontStyle/FontStyleTransform,wf:SubtitleTextStyle/FontStyleTransform,s:SubtitleTextStyle/FontStyleTransform,xam:SubtitleFontStyle/FontStyleTransform,web:SubtitleTextStyle/FontStyleTransform)String";
      metadata["SubtitleFontWeight"] = "(w:SubtitleFontWeight/FontWeightTransform,p:SubtitleFontStyle/FontWeightTransform,wf:SubtitleTextStyle/FontWeightTransform,s:SubtitleTextStyle/FontWeightTransform,xam:SubtitleFontWeight/FontWeightTransform,web:SubtitleTextStyle/FontWeightTransform)String";
    }

    /// <summary>
    /// Makes sure the shared table exists, then registers dependent event-argument descriptions at
    /// most once per context. The order is fixed: build the table if needed, return if the context
    /// already has it, mark it seen, and only then register the dependents.
    /// </summary>
    private static void EnsureMetadata(TypeDescriptionContext context)
    {
      // Only the very first call, on any context, pays for building the table. Every later call
      // skips straight to the per-context check below, reusing whatever the first call produced.
      if (_metadata == null)
      {
        // The field is assigned before FillMetadata runs. If filling throws partway, the partly
        // filled dictionary stays in the field, and this null check will not try to build it again
        // on later calls.
        _metadata = new Dictionary<string, string>();
        FillMetadata(_metadata);
      }

      // The check asks about this exact shared dictionary instance. When the context reports that
      // it already has it, the method returns without repeating the dependent registrations.
      // Register still goes on to call context.Register afterwards.
      if (context.HasMetadata(_metadata))
      {
        return;
      }

      // Marking comes before the ten dependent Register calls. If any of them leads back into
      // EnsureMetadata with the same context, that nested call finds the mark and returns at once
      // instead of starting the chain again.
      context.MarkSeen(_metadata);

      // These ten calls cover exactly the ten distinct types named by "@args" entries in
      // FillMetadata, one call per type. An event entry with a new args type needs a matching call
      // here so that type is registered with the same context.
      UserAnnotationInformationEventArgsDescriptionMetadata.Register(context);
      // Registers the args type named by UserAnnotationToolTipContentUpdatingRef@args, the one
      // event in the table that uses it.
      UserAnnotationToolTipContentUpdatingEventArgsDescriptionMetadata.Register(context);
      // One registration serves two events: both SeriesAddedRef and SeriesRemovedRef name
      // ChartSeriesEventArgs as their args type.
      ChartSeriesEventArgsDescriptionMetadata.Register(context);
      // DomainChartSeriesPointerEventArgs is shared by six series events: pointer enter, leave,
      // move, down, up and click. This single call covers all of them.
      DomainChartSeriesPointerEventArgsDescriptionMetadata.Register(context);
      // Covers the five plot-area pointer events (enter, leave, move, down and up), which all name
      // DomainChartPlotAreaPointerEventArgs.
      DomainChartPlotAreaPointerEventArgsDescriptionMetadata.Register(context);
      // The three callout events each have their own args type, so each takes a separate
      // registration: style updating here, then render style and label updating.
      CalloutStyleUpdatingEventArgsDescriptionMetadata.Register(context);
      CalloutRenderStyleUpdatingEventArgsDescriptionMetadata.Register(context);
      CalloutLabelUpdatingEventArgsDescriptionMetadata.Register(context);
      // Shared by SelectedSeriesItemsChangedRef and FocusedSeriesItemsChangedRef, which use the
      // same handler and args types.
      SeriesViewerSelectedSeriesItemsChangedEventArgsDescriptionMetadata.Register(context);
      // The last dependent registration, for the args type of FilterStringErrorsParsingRef.
      FilterStringErrorsParsingEventArgsDescriptionMetadata.Register(context);
    }

    /// <summary>
    /// Fills the given dictionary with one description per chart member key and returns nothing.
    /// Every write uses the indexer, so keys already present in the caller's dictionary are
    /// overwritten instead of throwing, and keys it never writes are left as they were. The result
    /// depends only on the argument, so it can fill a dictionary other than _metadata. A null
    /// argument fails at the first write with a NullReferenceException.
    /// </summary>
    internal static void FillMetadata(Dictionary<string, string> metadata)
    {
      // The simplest form is a bare kind, optionally with a colon and a subtype, as in
      // Number:double here versus Number:int for durations further down. Entries without a
      // parenthesized list carry no per-prefix member targets.
      metadata["PixelScalingRatio"] = "Number:double";
      metadata["TitleLeftMargin"] = "Number:double";
      metadata["TitleRightMargin"] = "Number:double";
      metadata["TitleTopMargin"] = "Number:double";
      metadata["TitleBottomMargin"] = "Number:double";
      metadata["SubtitleLeftMargin"] = "Number:double";
      metadata["SubtitleTopMargin"] = "Number:double";
      metadata["SubtitleRightMargin"] = "Number:double";
      metadata["SubtitleBottomMargin"] = "Number:double";
      // Color keys use the kind Brush rather than String, and the pattern holds for every key
      // ending in TextColor, Stroke, Background or Outline in this table.
      metadata["SubtitleTextColor"] = "Brush";
      metadata["TitleTextColor"] = "Brush";
      metadata["LeftMargin"] = "Number:double";
      metadata["TopMargin"] = "Number:double";
      metadata["RightMargin"] = "Number:double";
      metadata["BottomMargin"] = "Number:double";
      // Durations are typed Number:int, unlike the Number:double margins above it. Changing a
      // subtype changes the numeric type written into the description.
      metadata["TransitionDuration"] = "Number:int";
      // Keys ending in Ref pair a reference kind (MethodRef here; DataRef and EventRef further
      // down) with an optional prefix list. This one names targets only for w and p.
      metadata["TransitionEasingFunctionRef"] = "(w:TransitionEasingFunction,p:TransitionEasingFunction)MethodRef";
      metadata["HighlightingTransitionDuration"] = "Number:int";
      metadata["SelectionTransitionDuration"] = "Number:int";
      metadata["FocusTransitionDuration"] = "Number:int";
      // These two plain String values do not survive: RegisterOtherMetadata, called at the end of
      // this method, replaces both with prefixed TextStyleTransform descriptions. Editing them
      // here changes nothing in the final table.
      metadata["SubtitleTextStyle"] = "String";
      metadata["TitleTextStyle"] = "String";
      // Enumerations take the form "ExportedType:string:TypeName" plus a companion "<key>@names"
      // entry that lists member names separated by semicolons. For example, this pair yields the
      // three names Auto, Grouped and Individual. Renaming the key means renaming both entries
      // together.
      metadata["DataToolTipGroupingMode"] = "ExportedType:string:DataToolTipLayerGroupingMode";
      metadata["DataToolTipGroupingMode@names"] = "Auto;Grouped;Individual";
      metadata["DataToolTipPositionOffsetX"] = "Number:double";
      metadata["DataToolTipPositionOffsetY"] = "Number:double";
      metadata["DataToolTipDefaultPositionOffsetX"] = "Number:double";
      metadata["DataToolTipDefaultPositionOffsetY"] = "Number:double";
      metadata["DataToolTipGroupedPositionModeX"] = "ExportedType:string:DataTooltipGroupedPositionX";
      // The X list holds sixteen names. The Y list below has the same length and the same
      // arrangement, with Top and Bottom in place of Left and Right and Middle kept as is.
      metadata["DataToolTipGroupedPositionModeX@names"] = "Auto;SnapLeft;SnapRight;SnapMiddle;LeftEdgeSnapLeft;LeftEdgeSnapRight;LeftEdgeSnapMiddle;RightEdgeSnapLeft;RightEdgeSnapRight;RightEdgeSnapMiddle;TrackLeft;TrackRight;TrackMiddle;PinLeft;PinRight;PinMiddle";
      metadata["DataToolTipGroupedPositionModeY"] = "ExportedType:string:DataTooltipGroupedPositionY";
      metadata["DataToolTipGroupedPositionModeY@names"] = "Auto;SnapTop;SnapBottom;SnapMiddle;TopEdgeSnapTop;TopEdgeSnapBottom;TopEdgeSnapMiddle;BottomEdgeSnapTop;BottomEdgeSnapBottom;BottomEdgeSnapMiddle;TrackTop;TrackBottom;TrackMiddle;PinTop;PinBottom;PinMiddle";
      metadata["DataToolTipShouldUpdateWhenSeriesDataChanges"] = "Boolean";
      // Series and column include/exclude lists are typed Array:string rather than Collection.
      // They carry no @names list, because their values are free strings.
      metadata["DataToolTipIncludedSeries"] = "Array:string";
      metadata["DataToolTipExcludedSeries"] = "Array:string";
      metadata["DataToolTipIncludedColumns"] = "Array:string";
      metadata["DataToolTipExcludedColumns"] = "Array:string";
      metadata["DataToolTipValueFormatAbbreviation"] = "ExportedType:string:DataAbbreviationMode";
      metadata["DataToolTipValueFormatAbbreviation@names"] = "Auto;Independent;Shared;Kilo;Million;Billion;Trillion;Quadrillion;Unset;None";
      metadata["DataToolTipValueFormatMaxFractions"] = "Number:int";
      metadata["DataToolTipValueFormatMinFractions"] = "Number:int";
      metadata["DataToolTipValueFormatMode"] = "ExportedType:string:DataLegendValueMode";
      metadata["DataToolTipValueFormatMode@names"] = "Auto;Decimal;Currency";
      metadata["DataToolTipValueFormatCulture"] = "String";
      metadata["DataToolTipValueFormatUseGrouping"] = "Boolean";
      metadata["DataToolTipValueFormatString"] = "String";
      // Collection descriptions read "Collection:ElementType:CollectionType:ElementType". Here the
      // w, xam and wf prefixes also route the value through ObjectArrayTransform.
      metadata["DataToolTipValueFormatSpecifiers"] = "(w:DataToolTipValueFormatSpecifiers/ObjectArrayTransform,xam:DataToolTipValueFormatSpecifiers/ObjectArrayTransform,wf:DataToolTipValueFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
      // Keys with the "@mustSetInCode" suffix hold a semicolon-separated list of platform names
      // for the collection key they extend. The header specifiers below carry an identical list.
      metadata["DataToolTipValueFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
      // Margins are written side by side. The w target is a dotted path to one side of a single
      // margin member, such as DataToolTipValueRowMargin.Bottom, while the p target keeps the flat
      // key name. Four such keys, Bottom, Left, Right and Top, together describe one w margin.
      metadata["DataToolTipValueRowMarginBottom"] = "(w:DataToolTipValueRowMargin.Bottom,p:DataToolTipValueRowMarginBottom)Number:double";
      metadata["DataToolTipValueRowMarginLeft"] = "(w:DataToolTipValueRowMargin.Left,p:DataToolTipValueRowMarginLeft)Number:double";
      metadata["DataToolTipValueRowMarginRight"] = "(w:DataToolTipValueRowMargin.Right,p:DataToolTipValueRowMarginRight)Number:double";
      metadata["DataToolTipValueRowMarginTop"] = "(w:DataToolTipValueRowMargin.Top,p:DataToolTipValueRowMarginTop)Number:double";
      metadata["DataToolTipValueRowVisible"] = "Boolean";
      metadata["DataToolTipValueTextWhenMissingData"] = "String";
      metadata["DataToolTipValueTextUseSeriesColors"] = "Boolean";
      metadata["DataToolTipValueTextMarginBottom"] = "(w:DataToolTipValueTextMargin.Bottom,p:DataToolTipValueTextMarginBottom)Number:double";
      metadata["DataToolTipValueTextMarginLeft"] = "(w:DataToolTipValueTextMargin.Left,p:DataToolTipValueTextMarginLeft)Number:double";
      metadata["DataToolTipValueTextMarginRight"] = "(w:DataToolTipValueTextMargin.Right,p:DataToolTipValueTextMarginRight)Number:double";
      metadata["DataToolTipValueTextMarginTop"] = "(w:DataToolTipValueTextMargin.Top,p:DataToolTipValueTextMarginTop)Number:double";
      metadata["DataToolTipValueTextColor"] = "Brush";
      // Tooltip font family and size entries list w, s, xam, wf and web but no p. On s and web
      // they target a text style member through a transform, and xam and wf name the member
      // directly.
      metadata["DataToolTipValueTextFontFamily"] = "(w:DataToolTipValueTextFontFamily/FontFamilyTransform,s:DataToolTipValueTextStyle/FontFamilyTransform,xam:DataToolTipValueTextFontFamily,wf:DataToolTipValueTextFontFamily,web:dataToolTipValueTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipValueTextFontSize"] = "(w:DataToolTipValueTextFontSize,s:DataToolTipValueTextStyle/FontSizeTransform,xam:DataToolTipValueTextFontSize,wf:DataToolTipValueTextFontSize,web:dataToolTipValueTextStyle/FontSizeTransform)Number:double";
      // Font style and weight entries differ from family and size: they add a p target and drop
      // xam. Keys from the same font group therefore do not share one prefix set.
      metadata["DataToolTipValueTextFontStyle"] = "(w:DataToolTipValueTextFontStyle/FontStyleTransform,p:DataToolTipValueTextFontStyle/FontStyleTransform,wf:DataToolTipValueTextTextStyle/FontStyleTransform,s:DataToolTipValueTextStyle/FontStyleTransform,web:dataToolTipValueTextStyle/FontStyleTransform)String";
      metadata["DataToolTipValueTextFontWeight"] = "(w:DataToolTipValueTextFontWeight/FontWeightTransform,p:DataToolTipValueTextFontWeight/FontWeightTransform,wf:DataToolTipValueTextTextStyle/FontWeightTransform,s:DataToolTipValueTextStyle/FontWeightTransform,web:dataToolTipValueTextStyle/FontWeightTransform)String";
      metadata["DataToolTipHeaderFormatString"] = "String";
      // The header format specifiers follow the same collection form and ObjectArrayTransform
      // routing as the value specifiers, and carry their own @mustSetInCode entry below.
      metadata["DataToolTipHeaderFormatSpecifiers"] = "(w:DataToolTipHeaderFormatSpecifiers/ObjectArrayTransform,xam:DataToolTipHeaderFormatSpecifiers/ObjectArrayTransform,wf:DataToolTipHeaderFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
      metadata["DataToolTipHeaderFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
      metadata["DataToolTipHeaderFormatCulture"] = "String";
      // Header date and time modes name different exported types but carry identical six-name
      // lists: Auto, ShortStyle, LongStyle, MediumStyle, FullStyle and None.
      metadata["DataToolTipHeaderFormatDate"] = "ExportedType:string:DataLegendHeaderDateMode";
      metadata["DataToolTipHeaderFormatDate@names"] = "Auto;ShortStyle;LongStyle;MediumStyle;FullStyle;None";
      metadata["DataToolTipHeaderFormatTime"] = "ExportedType:string:DataLegendHeaderTimeMode";
      metadata["DataToolTipHeaderFormatTime@names"] = "Auto;ShortStyle;LongStyle;MediumStyle;FullStyle;None";
      metadata["DataToolTipHeaderText"] = "String";
      metadata["DataToolTipHeaderTextColor"] = "Brush";
      // Header text margins and header row margins below use the same pattern of a dotted w target
      // and a flat p target.
      metadata["DataToolTipHeaderTextMarginBottom"] = "(w:DataToolTipHeaderTextMargin.Bottom,p:DataToolTipHeaderTextMarginBottom)Number:double";
      metadata["DataToolTipHeaderTextMarginLeft"] = "(w:DataToolTipHeaderTextMargin.Left,p:DataToolTipHeaderTextMarginLeft)Number:double";
      metadata["DataToolTipHeaderTextMarginRight"] = "(w:DataToolTipHeaderTextMargin.Right,p:DataToolTipHeaderTextMarginRight)Number:double";
      metadata["DataToolTipHeaderTextMarginTop"] = "(w:DataToolTipHeaderTextMargin.Top,p:DataToolTipHeaderTextMarginTop)Number:double";
      metadata["DataToolTipHeaderRowMarginBottom"] = "(w:DataToolTipHeaderRowMargin.Bottom,p:DataToolTipHeaderRowMarginBottom)Number:double";
      metadata["DataToolTipHeaderRowMarginLeft"] = "(w:DataToolTipHeaderRowMargin.Left,p:DataToolTipHeaderRowMarginLeft)Number:double";
      metadata["DataToolTipHeaderRowMarginRight"] = "(w:DataToolTipHeaderRowMargin.Right,p:DataToolTipHeaderRowMarginRight)Number:double";
      metadata["DataToolTipHeaderRowMarginTop"] = "(w:DataToolTipHeaderRowMargin.Top,p:DataToolTipHeaderRowMarginTop)Number:double";
      metadata["DataToolTipHeaderRowVisible"] = "Boolean";
      // The four-key font block (family, size, style, weight) repeats for each tooltip text part:
      // value, header, group, summary title, summary value, summary label, summary units, units,
      // title and label. Each block has the same prefix layout.
      metadata["DataToolTipHeaderTextFontFamily"] = "(w:DataToolTipHeaderTextFontFamily/FontFamilyTransform,s:DataToolTipHeaderTextStyle/FontFamilyTransform,xam:DataToolTipHeaderTextFontFamily,wf:DataToolTipHeaderTextFontFamily,web:dataToolTipHeaderTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipHeaderTextFontSize"] = "(w:DataToolTipHeaderTextFontSize,s:DataToolTipHeaderTextStyle/FontSizeTransform,xam:DataToolTipHeaderTextFontSize,wf:DataToolTipHeaderTextFontSize,web:dataToolTipHeaderTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipHeaderTextFontStyle"] = "(w:DataToolTipHeaderTextFontStyle/FontStyleTransform,p:DataToolTipHeaderTextFontStyle/FontStyleTransform,wf:DataToolTipHeaderTextTextStyle/FontStyleTransform,s:DataToolTipHeaderTextStyle/FontStyleTransform,web:dataToolTipHeaderTextStyle/FontStyleTransform)String";
      metadata["DataToolTipHeaderTextFontWeight"] = "(w:DataToolTipHeaderTextFontWeight/FontWeightTransform,p:DataToolTipHeaderTextFontWeight/FontWeightTransform,wf:DataToolTipHeaderTextTextStyle/FontWeightTransform,s:DataToolTipHeaderTextStyle/FontWeightTransform,web:dataToolTipHeaderTextStyle/FontWeightTransform)String";
      // The group section has color, text and row margins, row visibility and fonts, but no text
      // key of its own, unlike the header and summary title sections.
      metadata["DataToolTipGroupTextColor"] = "Brush";
      metadata["DataToolTipGroupTextMarginBottom"] = "(w:DataToolTipGroupTextMargin.Bottom,p:DataToolTipGroupTextMarginBottom)Number:double";
      metadata["DataToolTipGroupTextMarginLeft"] = "(w:DataToolTipGroupTextMargin.Left,p:DataToolTipGroupTextMarginLeft)Number:double";
      metadata["DataToolTipGroupTextMarginRight"] = "(w:DataToolTipGroupTextMargin.Right,p:DataToolTipGroupTextMarginRight)Number:double";
      metadata["DataToolTipGroupTextMarginTop"] = "(w:DataToolTipGroupTextMargin.Top,p:DataToolTipGroupTextMarginTop)Number:double";
      metadata["DataToolTipGroupRowMarginBottom"] = "(w:DataToolTipGroupRowMargin.Bottom,p:DataToolTipGroupRowMarginBottom)Number:double";
      metadata["DataToolTipGroupRowMarginLeft"] = "(w:DataToolTipGroupRowMargin.Left,p:DataToolTipGroupRowMarginLeft)Number:double";
      metadata["DataToolTipGroupRowMarginRight"] = "(w:DataToolTipGroupRowMargin.Right,p:DataToolTipGroupRowMarginRight)Number:double";
      metadata["DataToolTipGroupRowMarginTop"] = "(w:DataToolTipGroupRowMargin.Top,p:DataToolTipGroupRowMarginTop)Number:double";
      metadata["DataToolTipGroupRowVisible"] = "Boolean";
      metadata["DataToolTipGroupTextFontFamily"] = "(w:DataToolTipGroupTextFontFamily/FontFamilyTransform,s:DataToolTipGroupTextStyle/FontFamilyTransform,xam:DataToolTipGroupTextFontFamily,wf:DataToolTipGroupTextFontFamily,web:dataToolTipGroupTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipGroupTextFontSize"] = "(w:DataToolTipGroupTextFontSize,s:DataToolTipGroupTextStyle/FontSizeTransform,xam:DataToolTipGroupTextFontSize,wf:DataToolTipGroupTextFontSize,web:dataToolTipGroupTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipGroupTextFontStyle"] = "(w:DataToolTipGroupTextFontStyle/FontStyleTransform,p:DataToolTipGroupTextFontStyle/FontStyleTransform,wf:DataToolTipGroupTextTextStyle/FontStyleTransform,s:DataToolTipGroupTextStyle/FontStyleTransform,web:dataToolTipGroupTextStyle/FontStyleTransform)String";
      metadata["DataToolTipGroupTextFontWeight"] = "(w:DataToolTipGroupTextFontWeight/FontWeightTransform,p:DataToolTipGroupTextFontWeight/FontWeightTransform,wf:DataToolTipGroupTextTextStyle/FontWeightTransform,s:DataToolTipGroupTextStyle/FontWeightTransform,web:dataToolTipGroupTextStyle/FontWeightTransform)String";
      metadata["DataToolTipSummaryTitleTextColor"] = "Brush";
      metadata["DataToolTipSummaryTitleTextFontFamily"] = "(w:DataToolTipSummaryTitleTextFontFamily/FontFamilyTransform,s:DataToolTipSummaryTitleTextStyle/FontFamilyTransform,xam:DataToolTipSummaryTitleTextFontFamily,wf:DataToolTipSummaryTitleTextFontFamily,web:dataToolTipSummaryTitleTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipSummaryTitleTextFontSize"] = "(w:DataToolTipSummaryTitleTextFontSize,s:DataToolTipSummaryTitleTextStyle/FontSizeTransform,xam:DataToolTipSummaryTitleTextFontSize,wf:DataToolTipSummaryTitleTextFontSize,web:dataToolTipSummaryTitleTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipSummaryTitleTextFontStyle"] = "(w:DataToolTipSummaryTitleTextFontStyle/FontStyleTransform,p:DataToolTipSummaryTitleTextFontStyle/FontStyleTransform,wf:DataToolTipSummaryTitleTextTextStyle/FontStyleTransform,s:DataToolTipSummaryTitleTextStyle/FontStyleTransform,web:dataToolTipSummaryTitleTextStyle/FontStyleTransform)String";
      metadata["DataToolTipSummaryTitleTextFontWeight"] = "(w:DataToolTipSummaryTitleTextFontWeight/FontWeightTransform,p:DataToolTipSummaryTitleTextFontWeight/FontWeightTransform,wf:DataToolTipSummaryTitleTextTextStyle/FontWeightTransform,s:DataToolTipSummaryTitleTextStyle/FontWeightTransform,web:dataToolTipSummaryTitleTextStyle/FontWeightTransform)String";
      // Summary type lists six names: Auto, Total, Average, Min, Max and None.
      metadata["DataToolTipSummaryType"] = "ExportedType:string:DataLegendSummaryType";
      metadata["DataToolTipSummaryType@names"] = "Auto;Total;Average;Min;Max;None";
      metadata["DataToolTipSummaryTitleText"] = "String";
      metadata["DataToolTipSummaryTitleTextMarginBottom"] = "(w:DataToolTipSummaryTitleTextMargin.Bottom,p:DataToolTipSummaryTitleTextMarginBottom)Number:double";
      metadata["DataToolTipSummaryTitleTextMarginLeft"] = "(w:DataToolTipSummaryTitleTextMargin.Left,p:DataToolTipSummaryTitleTextMarginLeft)Number:double";
      metadata["DataToolTipSummaryTitleTextMarginRight"] = "(w:DataToolTipSummaryTitleTextMargin.Right,p:DataToolTipSummaryTitleTextMarginRight)Number:double";
      metadata["DataToolTipSummaryTitleTextMarginTop"] = "(w:DataToolTipSummaryTitleTextMargin.Top,p:DataToolTipSummaryTitleTextMarginTop)Number:double";
      metadata["DataToolTipSummaryRowMarginBottom"] = "(w:DataToolTipSummaryRowMargin.Bottom,p:DataToolTipSummaryRowMarginBottom)Number:double";
      metadata["DataToolTipSummaryRowMarginLeft"] = "(w:DataToolTipSummaryRowMargin.Left,p:DataToolTipSummaryRowMarginLeft)Number:double";
      metadata["DataToolTipSummaryRowMarginRight"] = "(w:DataToolTipSummaryRowMargin.Right,p:DataToolTipSummaryRowMarginRight)Number:double";
      metadata["DataToolTipSummaryRowMarginTop"] = "(w:DataToolTipSummaryRowMargin.Top,p:DataToolTipSummaryRowMarginTop)Number:double";
      metadata["DataToolTipSummaryValueTextColor"] = "Brush";
      metadata["DataToolTipSummaryValueTextFontFamily"] = "(w:DataToolTipSummaryValueTextFontFamily/FontFamilyTransform,s:DataToolTipSummaryValueTextStyle/FontFamilyTransform,xam:DataToolTipSummaryValueTextFontFamily,wf:DataToolTipSummaryValueTextFontFamily,web:dataToolTipSummaryValueTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipSummaryValueTextFontSize"] = "(w:DataToolTipSummaryValueTextFontSize,s:DataToolTipSummaryValueTextStyle/FontSizeTransform,xam:DataToolTipSummaryValueTextFontSize,wf:DataToolTipSummaryValueTextFontSize,web:dataToolTipSummaryValueTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipSummaryValueTextFontStyle"] = "(w:DataToolTipSummaryValueTextFontStyle/FontStyleTransform,p:DataToolTipSummaryValueTextFontStyle/FontStyleTransform,wf:DataToolTipSummaryValueTextTextStyle/FontStyleTransform,s:DataToolTipSummaryValueTextStyle/FontStyleTransform,web:dataToolTipSummaryValueTextStyle/FontStyleTransform)String";
      metadata["DataToolTipSummaryValueTextFontWeight"] = "(w:DataToolTipSummaryValueTextFontWeight/FontWeightTransform,p:DataToolTipSummaryValueTextFontWeight/FontWeightTransform,wf:DataToolTipSummaryValueTextTextStyle/FontWeightTransform,s:DataToolTipSummaryValueTextStyle/FontWeightTransform,web:dataToolTipSummaryValueTextStyle/FontWeightTransform)String";
      // The summary label and summary units each get a text key, a color and a full font block.
      // Unlike the other tooltip parts, they have no margin keys.
      metadata["DataToolTipSummaryLabelText"] = "String";
      metadata["DataToolTipSummaryLabelTextColor"] = "Brush";
      metadata["DataToolTipSummaryLabelTextFontFamily"] = "(w:DataToolTipSummaryLabelTextFontFamily/FontFamilyTransform,s:DataToolTipSummaryLabelTextStyle/FontFamilyTransform,xam:DataToolTipSummaryLabelTextFontFamily,wf:DataToolTipSummaryLabelTextFontFamily,web:dataToolTipSummaryLabelTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipSummaryLabelTextFontSize"] = "(w:DataToolTipSummaryLabelTextFontSize,s:DataToolTipSummaryLabelTextStyle/FontSizeTransform,xam:DataToolTipSummaryLabelTextFontSize,wf:DataToolTipSummaryLabelTextFontSize,web:dataToolTipSummaryLabelTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipSummaryLabelTextFontStyle"] = "(w:DataToolTipSummaryLabelTextFontStyle/FontStyleTransform,p:DataToolTipSummaryLabelTextFontStyle/FontStyleTransform,wf:DataToolTipSummaryLabelTextTextStyle/FontStyleTransform,s:DataToolTipSummaryLabelTextStyle/FontStyleTransform,web:dataToolTipSummaryLabelTextStyle/FontStyleTransform)String";
      metadata["DataToolTipSummaryLabelTextFontWeight"] = "(w:DataToolTipSummaryLabelTextFontWeight/FontWeightTransform,p:DataToolTipSummaryLabelTextFontWeight/FontWeightTransform,wf:DataToolTipSummaryLabelTextTextStyle/FontWeightTransform,s:DataToolTipSummaryLabelTextStyle/FontWeightTransform,web:dataToolTipSummaryLabelTextStyle/FontWeightTransform)String";
      metadata["DataToolTipSummaryUnitsText"] = "String";
      metadata["DataToolTipSummaryUnitsTextColor"] = "Brush";
      metadata["DataToolTipSummaryUnitsTextFontFamily"] = "(w:DataToolTipSummaryUnitsTextFontFamily/FontFamilyTransform,s:DataToolTipSummaryUnitsTextStyle/FontFamilyTransform,xam:DataToolTipSummaryUnitsTextFontFamily,wf:DataToolTipSummaryUnitsTextFontFamily,web:dataToolTipSummaryUnitsTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipSummaryUnitsTextFontSize"] = "(w:DataToolTipSummaryUnitsTextFontSize,s:DataToolTipSummaryUnitsTextStyle/FontSizeTransform,xam:DataToolTipSummaryUnitsTextFontSize,wf:DataToolTipSummaryUnitsTextFontSize,web:dataToolTipSummaryUnitsTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipSummaryUnitsTextFontStyle"] = "(w:DataToolTipSummaryUnitsTextFontStyle/FontStyleTransform,p:DataToolTipSummaryUnitsTextFontStyle/FontStyleTransform,wf:DataToolTipSummaryUnitsTextTextStyle/FontStyleTransform,s:DataToolTipSummaryUnitsTextStyle/FontStyleTransform,web:dataToolTipSummaryUnitsTextStyle/FontStyleTransform)String";
      metadata["DataToolTipSummaryUnitsTextFontWeight"] = "(w:DataToolTipSummaryUnitsTextFontWeight/FontWeightTransform,p:DataToolTipSummaryUnitsTextFontWeight/FontWeightTransform,wf:DataToolTipSummaryUnitsTextTextStyle/FontWeightTransform,s:DataToolTipSummaryUnitsTextStyle/FontWeightTransform,web:dataToolTipSummaryUnitsTextStyle/FontWeightTransform)String";
      // Badge margins use the same dotted w and flat p form as the text margins.
      metadata["DataToolTipBadgeMarginBottom"] = "(w:DataToolTipBadgeMargin.Bottom,p:DataToolTipBadgeMarginBottom)Number:double";
      metadata["DataToolTipBadgeMarginLeft"] = "(w:DataToolTipBadgeMargin.Left,p:DataToolTipBadgeMarginLeft)Number:double";
      metadata["DataToolTipBadgeMarginRight"] = "(w:DataToolTipBadgeMargin.Right,p:DataToolTipBadgeMarginRight)Number:double";
      metadata["DataToolTipBadgeMarginTop"] = "(w:DataToolTipBadgeMargin.Top,p:DataToolTipBadgeMarginTop)Number:double";
      // Shares the exported type LegendItemBadgeShape with LegendItemBadgeShape further down. Both
      // @names entries carry the same eight names, from Automatic through Hidden.
      metadata["DataToolTipBadgeShape"] = "ExportedType:string:LegendItemBadgeShape";
      metadata["DataToolTipBadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";
      // Units and label display modes each list three names: Auto, Visible and Hidden.
      metadata["DataToolTipUnitsDisplayMode"] = "ExportedType:string:DataLegendUnitsMode";
      metadata["DataToolTipUnitsDisplayMode@names"] = "Auto;Visible;Hidden";
      metadata["DataToolTipUnitsText"] = "String";
      metadata["DataToolTipUnitsTextColor"] = "Brush";
      metadata["DataToolTipUnitsTextMarginBottom"] = "(w:DataToolTipUnitsTextMargin.Bottom,p:DataToolTipUnitsTextMarginBottom)Number:double";
      metadata["DataToolTipUnitsTextMarginLeft"] = "(w:DataToolTipUnitsTextMargin.Left,p:DataToolTipUnitsTextMarginLeft)Number:double";
      metadata["DataToolTipUnitsTextMarginRight"] = "(w:DataToolTipUnitsTextMargin.Right,p:DataToolTipUnitsTextMarginRight)Number:double";
      metadata["DataToolTipUnitsTextMarginTop"] = "(w:DataToolTipUnitsTextMargin.Top,p:DataToolTipUnitsTextMarginTop)Number:double";
      metadata["DataToolTipUnitsTextFontFamily"] = "(w:DataToolTipUnitsTextFontFamily/FontFamilyTransform,s:DataToolTipUnitsTextStyle/FontFamilyTransform,xam:DataToolTipUnitsTextFontFamily,wf:DataToolTipUnitsTextFontFamily,web:dataToolTipUnitsTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipUnitsTextFontSize"] = "(w:DataToolTipUnitsTextFontSize,s:DataToolTipUnitsTextStyle/FontSizeTransform,xam:DataToolTipUnitsTextFontSize,wf:DataToolTipUnitsTextFontSize,web:dataToolTipUnitsTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipUnitsTextFontStyle"] = "(w:DataToolTipUnitsTextFontStyle/FontStyleTransform,p:DataToolTipUnitsTextFontStyle/FontStyleTransform,wf:DataToolTipUnitsTextTextStyle/FontStyleTransform,s:DataToolTipUnitsTextStyle/FontStyleTransform,web:dataToolTipUnitsTextStyle/FontStyleTransform)String";
      metadata["DataToolTipUnitsTextFontWeight"] = "(w:DataToolTipUnitsTextFontWeight/FontWeightTransform,p:DataToolTipUnitsTextFontWeight/FontWeightTransform,wf:DataToolTipUnitsTextTextStyle/FontWeightTransform,s:DataToolTipUnitsTextStyle/FontWeightTransform,web:dataToolTipUnitsTextStyle/FontWeightTransform)String";
      metadata["DataToolTipTitleTextMarginBottom"] = "(w:DataToolTipTitleTextMargin.Bottom,p:DataToolTipTitleTextMarginBottom)Number:double";
      metadata["DataToolTipTitleTextMarginLeft"] = "(w:DataToolTipTitleTextMargin.Left,p:DataToolTipTitleTextMarginLeft)Number:double";
      metadata["DataToolTipTitleTextMarginRight"] = "(w:DataToolTipTitleTextMargin.Right,p:DataToolTipTitleTextMarginRight)Number:double";
      metadata["DataToolTipTitleTextMarginTop"] = "(w:DataToolTipTitleTextMargin.Top,p:DataToolTipTitleTextMarginTop)Number:double";
      metadata["DataToolTipTitleTextColor"] = "Brush";
      metadata["DataToolTipTitleTextFontFamily"] = "(w:DataToolTipTitleTextFontFamily/FontFamilyTransform,s:DataToolTipTitleTextStyle/FontFamilyTransform,xam:DataToolTipTitleTextFontFamily,wf:DataToolTipTitleTextFontFamily,web:dataToolTipTitleTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipTitleTextFontSize"] = "(w:DataToolTipTitleTextFontSize,s:DataToolTipTitleTextStyle/FontSizeTransform,xam:DataToolTipTitleTextFontSize,wf:DataToolTipTitleTextFontSize,web:dataToolTipTitleTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipTitleTextFontStyle"] = "(w:DataToolTipTitleTextFontStyle/FontStyleTransform,p:DataToolTipTitleTextFontStyle/FontStyleTransform,wf:DataToolTipTitleTextTextStyle/FontStyleTransform,s:DataToolTipTitleTextStyle/FontStyleTransform,web:dataToolTipTitleTextStyle/FontStyleTransform)String";
      metadata["DataToolTipTitleTextFontWeight"] = "(w:DataToolTipTitleTextFontWeight/FontWeightTransform,p:DataToolTipTitleTextFontWeight/FontWeightTransform,wf:DataToolTipTitleTextTextStyle/FontWeightTransform,s:DataToolTipTitleTextStyle/FontWeightTransform,web:dataToolTipTitleTextStyle/FontWeightTransform)String";
      // Same three-name display mode pattern as the units entry above, under a separate exported
      // type, DataLegendLabelMode.
      metadata["DataToolTipLabelDisplayMode"] = "ExportedType:string:DataLegendLabelMode";
      metadata["DataToolTipLabelDisplayMode@names"] = "Auto;Visible;Hidden";
      metadata["DataToolTipLabelTextColor"] = "Brush";
      metadata["DataToolTipLabelTextMarginBottom"] = "(w:DataToolTipLabelTextMargin.Bottom,p:DataToolTipLabelTextMarginBottom)Number:double";
      metadata["DataToolTipLabelTextMarginLeft"] = "(w:DataToolTipLabelTextMargin.Left,p:DataToolTipLabelTextMarginLeft)Number:double";
      metadata["DataToolTipLabelTextMarginRight"] = "(w:DataToolTipLabelTextMargin.Right,p:DataToolTipLabelTextMarginRight)Number:double";
      metadata["DataToolTipLabelTextMarginTop"] = "(w:DataToolTipLabelTextMargin.Top,p:DataToolTipLabelTextMarginTop)Number:double";
      metadata["DataToolTipLabelTextFontFamily"] = "(w:DataToolTipLabelTextFontFamily/FontFamilyTransform,s:DataToolTipLabelTextStyle/FontFamilyTransform,xam:DataToolTipLabelTextFontFamily,wf:DataToolTipLabelTextFontFamily,web:dataToolTipLabelTextStyle/FontFamilyTransform)String";
      metadata["DataToolTipLabelTextFontSize"] = "(w:DataToolTipLabelTextFontSize,s:DataToolTipLabelTextStyle/FontSizeTransform,xam:DataToolTipLabelTextFontSize,wf:DataToolTipLabelTextFontSize,web:dataToolTipLabelTextStyle/FontSizeTransform)Number:double";
      metadata["DataToolTipLabelTextFontStyle"] = "(w:DataToolTipLabelTextFontStyle/FontStyleTransform,p:DataToolTipLabelTextFontStyle/FontStyleTransform,wf:DataToolTipLabelTextTextStyle/FontStyleTransform,s:DataToolTipLabelTextStyle/FontStyleTransform,web:dataToolTipLabelTextStyle/FontStyleTransform)String";
      metadata["DataToolTipLabelTextFontWeight"] = "(w:DataToolTipLabelTextFontWeight/FontWeightTransform,p:DataToolTipLabelTextFontWeight/FontWeightTransform,wf:DataToolTipLabelTextTextStyle/FontWeightTransform,s:DataToolTipLabelTextStyle/FontWeightTransform,web:dataToolTipLabelTextStyle/FontWeightTransform)String";
      // Sorting, grouping, filtering and summary collections use the four-part Collection form.
      // GroupDescriptions uses the ChartSortDescription element and collection types, as written.
      metadata["SortDescriptions"] = "Collection:ChartSortDescription:ChartSortDescriptionCollection:ChartSortDescription";
      metadata["GroupSortDescriptions"] = "Collection:ChartSortDescription:ChartSortDescriptionCollection:ChartSortDescription";
      metadata["GroupDescriptions"] = "Collection:ChartSortDescription:ChartSortDescriptionCollection:ChartSortDescription";
      metadata["FilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
      metadata["HighlightFilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
      metadata["SummaryDescriptions"] = "Collection:ChartSummaryDescription:ChartSummaryDescriptionCollection:ChartSummaryDescription";
      // SelectionMode and FocusMode both name SeriesSelectionMode and list the same twelve names.
      // An edit to one list without the other leaves two descriptions of the same type
      // disagreeing.
      metadata["SelectionMode"] = "ExportedType:string:SeriesSelectionMode";
      metadata["SelectionMode@names"] = "Auto;None;Brighten;FadeOthers;GrayscaleOthers;FocusColorThickOutline;FocusColorOutline;SelectionColorThickOutline;SelectionColorOutline;FocusColorFill;SelectionColorFill;ThickOutline";
      metadata["FocusMode"] = "ExportedType:string:SeriesSelectionMode";
      metadata["FocusMode@names"] = "Auto;None;Brighten;FadeOthers;GrayscaleOthers;FocusColorThickOutline;FocusColorOutline;SelectionColorThickOutline;SelectionColorOutline;FocusColorFill;SelectionColorFill;ThickOutline";
      metadata["SelectionBrush"] = "Brush";
      metadata["FocusBrush"] = "Brush";
      metadata["SelectionBehavior"] = "ExportedType:string:SeriesSelectionBehavior";
      // Eight selection behaviors, running from Auto through the per-data-item,
      // per-series-and-data-item and per-series variants.
      metadata["SelectionBehavior@names"] = "Auto;PerDataItemMultiSelect;PerDataItemSingleSelect;PerSeriesAndDataItemMultiSelect;PerSeriesAndDataItemSingleSelect;PerSeriesAndDataItemGlobalSingleSelect;PerSeriesMultiSelect;PerSeriesSingleSelect";
      // The selected and focused item collections share the element type ChartSelection and the
      // collection type ChartSelectedItemCollection.
      metadata["SelectedSeriesItems"] = "Collection:ChartSelection:ChartSelectedItemCollection:ChartSelection";
      metadata["FocusedSeriesItems"] = "Collection:ChartSelection:ChartSelectedItemCollection:ChartSelection";
      // The Initial collections repeat the descriptions of the non-initial ones above exactly. The
      // string forms further down (InitialSorts and the rest) are plain String entries.
      metadata["InitialSortDescriptions"] = "Collection:ChartSortDescription:ChartSortDescriptionCollection:ChartSortDescription";
      metadata["InitialGroupSortDescriptions"] = "Collection:ChartSortDescription:ChartSortDescriptionCollection:ChartSortDescription";
      metadata["InitialGroupDescriptions"] = "Collection:ChartSortDescription:ChartSortDescriptionCollection:ChartSortDescription";
      metadata["InitialFilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
      metadata["InitialHighlightFilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
      metadata["InitialSummaryDescriptions"] = "Collection:ChartSummaryDescription:ChartSummaryDescriptionCollection:ChartSummaryDescription";
      metadata["InitialSorts"] = "String";
      metadata["GroupSorts"] = "String";
      metadata["InitialGroups"] = "String";
      metadata["InitialFilter"] = "String";
      metadata["InitialHighlightFilter"] = "String";
      metadata["InitialSummaries"] = "String";
      // This value and the three after it are replaced by RegisterOtherMetadata at the end of this
      // method. The final table keeps only the versions written there, which for example have wf
      // targeting DataSource instead of ItemsSource.
      metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,s:DataSource,k:DataSource,wf:ItemsSource)DataRef::object";
      metadata["DataSource"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)ExportedType:BaseDataSource:BaseDataSource";
      metadata["HighlightedDataSourceRef"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,s:HighlightedDataSource,k:HighlightedDataSource,wf:HighlightedItemsSource)DataRef::object";
      // Its p target is discarded by the later override, so the final HighlightedDataSource
      // description has no p entry.
      metadata["HighlightedDataSource"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,p:HighlightedItemsSource)ExportedType:BaseDataSource:BaseDataSource";
      metadata["IncludedProperties"] = "Array:string";
      metadata["ExcludedProperties"] = "Array:string";
      // Palette keys use BrushCollection:string. ActualBrushes and ActualOutlines share that
      // description with Brushes and Outlines.
      metadata["Brushes"] = "BrushCollection:string";
      metadata["Outlines"] = "BrushCollection:string";
      metadata["ActualBrushes"] = "BrushCollection:string";
      metadata["ActualOutlines"] = "BrushCollection:string";
      // LegendRef is a DataRef with targets only for w and p, both named Legend.
      metadata["LegendRef"] = "(w:Legend,p:Legend)DataRef::object";
      metadata["IsHorizontalZoomEnabled"] = "Boolean";
      metadata["IsVerticalZoomEnabled"] = "Boolean";
      metadata["ShouldDisplayMockData"] = "Boolean";
      metadata["ShouldUseSkeletonStyleForMockData"] = "Boolean";
      metadata["ShouldSimulateHoverMoveCrosshairPoint"] = "Boolean";
      metadata["HighlightedValuesDisplayMode"] = "ExportedType:string:SeriesHighlightedValuesDisplayMode";
      metadata["HighlightedValuesDisplayMode@names"] = "Auto;Hidden;Overlay";
      metadata["IsSeriesHighlightingEnabled"] = "Boolean";
      // Both legend visibility keys name the Visibility type with two names, Visible and
      // Collapsed.
      metadata["HighlightedLegendItemVisibility"] = "ExportedType:string:Visibility";
      metadata["HighlightedLegendItemVisibility@names"] = "Visible;Collapsed";
      metadata["LegendItemVisibility"] = "ExportedType:string:Visibility";
      metadata["LegendItemVisibility@names"] = "Visible;Collapsed";
      metadata["WindowRect"] = "Rect";
      // The key is ChartTitle, but the w, xam and p targets all name a member called Title. A
      // search for either name alone will miss the link.
      metadata["ChartTitle"] = "(w:Title,xam:Title,p:Title)String";
      metadata["Subtitle"] = "String";
      metadata["TitleAlignment"] = "ExportedType:string:HorizontalAlignment";
      metadata["TitleAlignment@names"] = "Left;Center;Right;Stretch";
      metadata["SubtitleAlignment"] = "ExportedType:string:HorizontalAlignment";
      metadata["SubtitleAlignment@names"] = "Left;Center;Right;Stretch";
      metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
      metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
      metadata["Resolution"] = "Number:double";
      metadata["Thickness"] = "Number:double";
      metadata["OutlineMode"] = "ExportedType:string:SeriesOutlineMode";
      metadata["OutlineMode@names"] = "Auto;Visible;Collapsed";
      metadata["MarkerOutlineMode"] = "ExportedType:string:MarkerOutlineMode";
      metadata["MarkerOutlineMode@names"] = "Auto;Normal;MatchMarkerBrush";
      metadata["MarkerFillMode"] = "ExportedType:string:MarkerFillMode";
      metadata["MarkerFillMode@names"] = "Auto;Normal;MatchMarkerOutline";
      metadata["MarkerFillOpacity"] = "Number:double";
      metadata["MarkerThickness"] = "Number:double";
      // Collections of enum strings combine the Collection form with an @names list. Here the
      // element type is string and there are fifteen marker names.
      metadata["MarkerTypes"] = "Collection:string:MarkerTypeCollection:MarkerType";
      metadata["MarkerTypes@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
      // Also lists fifteen names, but a different set from MarkerTypes: it has CircleSmart,
      // SmartIndexed and Indexed, and lacks Unset, Automatic and Hidden.
      metadata["MarkerAutomaticBehavior"] = "ExportedType:string:MarkerAutomaticBehavior";
      metadata["MarkerAutomaticBehavior@names"] = "CircleSmart;None;SmartIndexed;Indexed;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Checkmark";
      metadata["MarkerBrushes"] = "BrushCollection:string";
      metadata["MarkerOutlines"] = "BrushCollection:string";
      metadata["MarkerMaxCount"] = "Number:int";
      metadata["AreaFillOpacity"] = "Number:double";
      metadata["AnimateSeriesWhenAxisRangeChanges"] = "Boolean";
      metadata["TrendLineBrushes"] = "BrushCollection:string";
      // TrendLineType (a single value) and TrendLineTypes (a collection) name the same type and
      // the same fourteen names.
      metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
      metadata["TrendLineType@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
      metadata["TrendLineThickness"] = "Number:double";
      metadata["TrendLineTypes"] = "Collection:string:TrendLineTypeCollection:TrendLineType";
      metadata["TrendLineTypes@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
      metadata["TrendLineLayerUseLegend"] = "Boolean";
      metadata["AlignsGridLinesToPixels"] = "Boolean";
      metadata["PlotAreaMarginLeft"] = "Number:double";
      metadata["PlotAreaMarginTop"] = "Number:double";
      metadata["PlotAreaMarginRight"] = "Number:double";
      metadata["PlotAreaMarginBottom"] = "Number:double";
      // The three dismiss delays are integer milliseconds, typed Number:int.
      metadata["HighlightingDismissDelayMilliseconds"] = "Number:int";
      metadata["FocusDismissDelayMilliseconds"] = "Number:int";
      metadata["SelectionDismissDelayMilliseconds"] = "Number:int";
      // The three plot-area margin modes each have their own exported type. The horizontal and
      // vertical lists hold six names each, in Left/Right and Bottom/Top form respectively.
      metadata["ComputedPlotAreaMarginMode"] = "ExportedType:string:ComputedPlotAreaMarginMode";
      metadata["ComputedPlotAreaMarginMode@names"] = "Auto;Series;None";
      metadata["SeriesPlotAreaMarginHorizontalMode"] = "ExportedType:string:SeriesPlotAreaMarginHorizontalMode";
      metadata["SeriesPlotAreaMarginHorizontalMode@names"] = "Auto;LeftMarginRightMargin;LeftBufferRightBuffer;LeftMarginRightBuffer;LeftBufferRightMargin;None";
      metadata["SeriesPlotAreaMarginVerticalMode"] = "ExportedType:string:SeriesPlotAreaMarginVerticalMode";
      metadata["SeriesPlotAreaMarginVerticalMode@names"] = "Auto;BottomMarginTopMargin;BottomBufferTopBuffer;BottomMarginTopBuffer;BottomBufferTopMargin;None";
      // Highlighting mode lists six names and highlighting behavior lists five. Both include Auto.
      metadata["HighlightingMode"] = "ExportedType:string:SeriesHighlightingMode";
      metadata["HighlightingMode@names"] = "Auto;None;BrightenSpecific;Brighten;FadeOthersSpecific;FadeOthers";
      metadata["HighlightingBehavior"] = "ExportedType:string:SeriesHighlightingBehavior";
      metadata["HighlightingBehavior@names"] = "Auto;DirectlyOver;NearestItems;NearestItemsRetainMainShapes;NearestItemsAndSeries";
      metadata["HighlightingFadeOpacity"] = "Number:double";
      metadata["LegendHighlightingMode"] = "ExportedType:string:LegendHighlightingMode";
      metadata["LegendHighlightingMode@names"] = "Auto;None;MatchSeries";
      metadata["LegendItemBadgeShape"] = "ExportedType:string:LegendItemBadgeShape";
      metadata["LegendItemBadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";
      metadata["LegendItemBadgeMode"] = "ExportedType:string:LegendItemBadgeMode";
      metadata["LegendItemBadgeMode@names"] = "Simplified;MatchSeries";
      metadata["TrendLinePeriod"] = "Number:int";
      // ToolTipType has five names, and Default, not Auto, comes first.
      metadata["ToolTipType"] = "ExportedType:string:ToolTipType";
      metadata["ToolTipType@names"] = "Default;Item;Category;None;Data";
      // Crosshairs display mode lists five names. The stroke, background and text color keys that
      // follow are Brush, and the precision keys are Number:int.
      metadata["CrosshairsDisplayMode"] = "ExportedType:string:CrosshairsDisplayMode";
      metadata["CrosshairsDisplayMode@names"] = "Auto;None;Horizontal;Vertical;Both";
      metadata["CrosshairsSnapToData"] = "Boolean";
      metadata["CrosshairsLineVerticalStroke"] = "Brush";
      metadata["CrosshairsLineThickness"] = "Number:double";
      metadata["CrosshairsLineHorizontalStroke"] = "Brush";
      metadata["CrosshairsAnnotationEnabled"] = "Boolean";
      metadata["CrosshairsSkipZeroValueFragments"] = "Boolean";
      metadata["CrosshairsSkipInvalidData"] = "Boolean";
      metadata["CrosshairsAnnotationXAxisBackground"] = "Brush";
      metadata["CrosshairsAnnotationYAxisBackground"] = "Brush";
      metadata["CrosshairsAnnotationXAxisTextColor"] = "Brush";
      metadata["CrosshairsAnnotationYAxisTextColor"] = "Brush";
      metadata["CrosshairsAnnotationXAxisPrecision"] = "Number:int";
      metadata["CrosshairsAnnotationYAxisPrecision"] = "Number:int";
      metadata["ShouldAvoidAxisAnnotationCollisions"] = "Boolean";
      metadata["ShouldPanOnMaximumZoom"] = "Boolean";
      // Final value annotation keys pair a Boolean visibility flag with Brush colors and an
      // integer precision.
      metadata["FinalValueAnnotationsVisible"] = "Boolean";
      metadata["FinalValueAnnotationsBackground"] = "Brush";
      metadata["FinalValueAnnotationsTextColor"] = "Brush";
      metadata["FinalValueAnnotationsPrecision"] = "Number:int";
      metadata["AutoCalloutsVisible"] = "Boolean";
      metadata["CalloutsVisible"] = "Boolean";
      metadata["CalloutStyleUpdatingEventEnabled"] = "Boolean";
      metadata["UseValueForAutoCalloutLabels"] = "Boolean";
      // Eight callout collision modes, from Auto through the radial placements.
      metadata["CalloutCollisionMode"] = "ExportedType:string:CalloutCollisionMode";
      metadata["CalloutCollisionMode@names"] = "Auto;SimulatedAnnealing;Greedy;GreedyCenterOfMass;RadialBestFit;RadialInsideEnd;RadialOutsideEnd;RadialCenter";
      metadata["CalloutsUseItemColorForFill"] = "Boolean";
      metadata["CalloutsUseItemColorForOutline"] = "Boolean";
      metadata["CalloutsUseAutoContrastingLabelColors"] = "Boolean";
      metadata["CalloutsStrokeThickness"] = "Number:double";
      metadata["CalloutsBackground"] = "Brush";
      metadata["CalloutsOutline"] = "Brush";
      metadata["CalloutsTextColor"] = "Brush";
      metadata["CalloutsLightTextColor"] = "Brush";
      metadata["CalloutsDarkTextColor"] = "Brush";
      metadata["CalloutsLeaderBrush"] = "Brush";
      metadata["CalloutsAutoLabelPrecision"] = "Number:int";
      // The callouts source names ItemsSource targets for w and xam and a DataSource target for
      // wf. RegisterOtherMetadata does not override this key.
      metadata["CalloutsDataSourceRef"] = "(w:CalloutsItemsSource,xam:CalloutsItemsSource,wf:CalloutsDataSource)DataRef::object";
      // Allowed callout positions form a string collection with eight names.
      metadata["CalloutsAllowedPositions"] = "Collection:string:CalloutPlacementPositionsCollection:CalloutPlacementPositions";
      metadata["CalloutsAllowedPositions@names"] = "Top;Left;Right;Bottom;TopLeft;TopRight;BottomLeft;BottomRight";
      metadata["CalloutsXMemberPath"] = "String";
      metadata["CalloutsYMemberPath"] = "String";
      metadata["CalloutsLabelMemberPath"] = "String";
      metadata["CalloutsContentMemberPath"] = "String";
      // The callout font block follows the tooltip pattern: s and web route through
      // calloutsTextStyle, and p appears only on the style and weight keys.
      metadata["CalloutsFontFamily"] = "(w:CalloutsFontFamily/FontFamilyTransform,s:CalloutsTextStyle/FontFamilyTransform,xam:CalloutsFontFamily,wf:CalloutsFontFamily,web:calloutsTextStyle/FontFamilyTransform)String";
      metadata["CalloutsFontSize"] = "(w:CalloutsFontSize,s:CalloutsTextStyle/FontSizeTransform,xam:CalloutsFontSize,wf:CalloutsFontSize,web:calloutsTextStyle/FontSizeTransform)Number:double";
      metadata["CalloutsFontStyle"] = "(w:CalloutsFontStyle/FontStyleTransform,p:CalloutsFontStyle/FontStyleTransform,wf:CalloutsTextStyle/FontStyleTransform,s:CalloutsTextStyle/FontStyleTransform,web:calloutsTextStyle/FontStyleTransform)String";
      metadata["CalloutsFontWeight"] = "(w:CalloutsFontWeight/FontWeightTransform,p:CalloutsFontWeight/FontWeightTransform,wf:CalloutsTextStyle/FontWeightTransform,s:CalloutsTextStyle/FontWeightTransform,web:calloutsTextStyle/FontWeightTransform)String";
      // ValueLines is a string collection of seven value modes, with Auto first.
      metadata["ValueLines"] = "Collection:string:ValueModeCollection:ValueLayerValueMode";
      metadata["ValueLines@names"] = "Auto;Minimum;Maximum;Average;GlobalMinimum;GlobalMaximum;GlobalAverage";
      metadata["ValueLinesBrushes"] = "BrushCollection:string";
      metadata["ValueLinesThickness"] = "Number:double";
      metadata["SeriesValueLayerUseLegend"] = "Boolean";
      // Both scrollbar mode keys name SeriesViewerScrollbarMode with four names. The position keys
      // use separate horizontal and vertical types of three names each.
      metadata["HorizontalViewScrollbarMode"] = "ExportedType:string:SeriesViewerScrollbarMode";
      metadata["HorizontalViewScrollbarMode@names"] = "None;Fading;FadeToLine;Persistent";
      metadata["VerticalViewScrollbarMode"] = "ExportedType:string:SeriesViewerScrollbarMode";
      metadata["VerticalViewScrollbarMode@names"] = "None;Fading;FadeToLine;Persistent";
      metadata["HorizontalViewScrollbarPosition"] = "ExportedType:string:SeriesViewerHorizontalScrollbarPosition";
      metadata["HorizontalViewScrollbarPosition@names"] = "Auto;InsideBottom;InsideTop";
      metadata["VerticalViewScrollbarPosition"] = "ExportedType:string:SeriesViewerVerticalScrollbarPosition";
      metadata["VerticalViewScrollbarPosition@names"] = "Auto;InsideLeft;InsideRight";
      // Horizontal scrollbar keys have a Height and vertical ones a Width; the rest of the two
      // groups match key for key.
      metadata["HorizontalViewScrollbarFill"] = "Brush";
      metadata["HorizontalViewScrollbarOutline"] = "Brush";
      metadata["HorizontalViewScrollbarStrokeThickness"] = "Number:double";
      metadata["HorizontalViewScrollbarMaxOpacity"] = "Number:double";
      metadata["HorizontalViewScrollbarCornerRadius"] = "Number:double";
      metadata["HorizontalViewScrollbarHeight"] = "Number:double";
      metadata["HorizontalViewScrollbarInset"] = "Number:double";
      metadata["HorizontalViewScrollbarTrackStartInset"] = "Number:double";
      metadata["HorizontalViewScrollbarTrackEndInset"] = "Number:double";
      metadata["HorizontalViewScrollbarShouldAddAutoTrackInsets"] = "Boolean";
      metadata["VerticalViewScrollbarFill"] = "Brush";
      metadata["VerticalViewScrollbarOutline"] = "Brush";
      metadata["VerticalViewScrollbarStrokeThickness"] = "Number:double";
      metadata["VerticalViewScrollbarMaxOpacity"] = "Number:double";
      metadata["VerticalViewScrollbarCornerRadius"] = "Number:double";
      metadata["VerticalViewScrollbarWidth"] = "Number:double";
      metadata["VerticalViewScrollbarInset"] = "Number:double";
      metadata["VerticalViewScrollbarTrackStartInset"] = "Number:double";
      metadata["VerticalViewScrollbarTrackEndInset"] = "Number:double";
      metadata["VerticalViewScrollbarShouldAddAutoTrackInsets"] = "Boolean";
      // Minimum window rect and window size dimensions are all Number:double.
      metadata["WindowRectMinWidth"] = "Number:double";
      metadata["WindowRectMinHeight"] = "Number:double";
      metadata["WindowSizeMinWidth"] = "Number:double";
      metadata["WindowSizeMinHeight"] = "Number:double";
      metadata["IsUserAnnotationsEnabled"] = "Boolean";
      // Event keys use "EventRef:HandlerType:eventName", plus a companion "@args" key naming the
      // args type. EnsureMetadata registers each of those args types with the context.
      metadata["UserAnnotationInformationRequestedRef"] = "EventRef:UserAnnotationInformationRequestedEventHandler:userAnnotationInformationRequested";
      metadata["UserAnnotationInformationRequestedRef@args"] = "UserAnnotationInformationEventArgs";
      metadata["UserAnnotationToolTipContentUpdatingRef"] = "EventRef:UserAnnotationToolTipContentUpdatingEventHandler:userAnnotationToolTipContentUpdating";
      metadata["UserAnnotationToolTipContentUpdatingRef@args"] = "UserAnnotationToolTipContentUpdatingEventArgs";
      // SeriesAdded and SeriesRemoved share the handler type ChartSeriesEventHandler and the args
      // type ChartSeriesEventArgs.
      metadata["SeriesAddedRef"] = "EventRef:ChartSeriesEventHandler:seriesAdded";
      metadata["SeriesAddedRef@args"] = "ChartSeriesEventArgs";
      metadata["SeriesRemovedRef"] = "EventRef:ChartSeriesEventHandler:seriesRemoved";
      metadata["SeriesRemovedRef@args"] = "ChartSeriesEventArgs";
      // The six series pointer events all share one handler type and one args type, and differ
      // only in event name.
      metadata["SeriesPointerEnterRef"] = "EventRef:DomainChartSeriesPointerEventHandler:seriesPointerEnter";
      metadata["SeriesPointerEnterRef@args"] = "DomainChartSeriesPointerEventArgs";
      metadata["SeriesPointerLeaveRef"] = "EventRef:DomainChartSeriesPointerEventHandler:seriesPointerLeave";
      metadata["SeriesPointerLeaveRef@args"] = "DomainChartSeriesPointerEventArgs";
      metadata["SeriesPointerMoveRef"] = "EventRef:DomainChartSeriesPointerEventHandler:seriesPointerMove";
      metadata["SeriesPointerMoveRef@args"] = "DomainChartSeriesPointerEventArgs";
      metadata["SeriesPointerDownRef"] = "EventRef:DomainChartSeriesPointerEventHandler:seriesPointerDown";
      metadata["SeriesPointerDownRef@args"] = "DomainChartSeriesPointerEventArgs";
      metadata["SeriesPointerUpRef"] = "EventRef:DomainChartSeriesPointerEventHandler:seriesPointerUp";
      metadata["SeriesPointerUpRef@args"] = "DomainChartSeriesPointerEventArgs";
      metadata["SeriesClickRef"] = "EventRef:DomainChartSeriesPointerEventHandler:seriesClick";
      metadata["SeriesClickRef@args"] = "DomainChartSeriesPointerEventArgs";
      // The five plot-area pointer events likewise share DomainChartPlotAreaPointerEventHandler
      // and its args type.
      metadata["PlotAreaPointerEnterRef"] = "EventRef:DomainChartPlotAreaPointerEventHandler:plotAreaPointerEnter";
      metadata["PlotAreaPointerEnterRef@args"] = "DomainChartPlotAreaPointerEventArgs";
      metadata["PlotAreaPointerLeaveRef"] = "EventRef:DomainChartPlotAreaPointerEventHandler:plotAreaPointerLeave";
      metadata["PlotAreaPointerLeaveRef@args"] = "DomainChartPlotAreaPointerEventArgs";
      metadata["PlotAreaPointerMoveRef"] = "EventRef:DomainChartPlotAreaPointerEventHandler:plotAreaPointerMove";
      metadata["PlotAreaPointerMoveRef@args"] = "DomainChartPlotAreaPointerEventArgs";
      metadata["PlotAreaPointerDownRef"] = "EventRef:DomainChartPlotAreaPointerEventHandler:plotAreaPointerDown";
      metadata["PlotAreaPointerDownRef@args"] = "DomainChartPlotAreaPointerEventArgs";
      metadata["PlotAreaPointerUpRef"] = "EventRef:DomainChartPlotAreaPointerEventHandler:plotAreaPointerUp";
      metadata["PlotAreaPointerUpRef@args"] = "DomainChartPlotAreaPointerEventArgs";
      // Each callout event has a distinct handler and args type, so each gets its own registration
      // in EnsureMetadata.
      metadata["CalloutStyleUpdatingRef"] = "EventRef:CalloutStyleUpdatingEventHandler:calloutStyleUpdating";
      metadata["CalloutStyleUpdatingRef@args"] = "CalloutStyleUpdatingEventArgs";
      metadata["CalloutRenderStyleUpdatingRef"] = "EventRef:CalloutRenderStyleUpdatingEventHandler:calloutRenderStyleUpdating";
      metadata["CalloutRenderStyleUpdatingRef@args"] = "CalloutRenderStyleUpdatingEventArgs";
      metadata["CalloutLabelUpdatingRef"] = "EventRef:CalloutLabelUpdatingEventHandler:calloutLabelUpdating";
      metadata["CalloutLabelUpdatingRef@args"] = "CalloutLabelUpdatingEventArgs";
      // Selected and focused item change events share a handler type and an args type.
      metadata["SelectedSeriesItemsChangedRef"] = "EventRef:SeriesViewerSelectedSeriesItemsChangedEventHandler:selectedSeriesItemsChanged";
      metadata["SelectedSeriesItemsChangedRef@args"] = "SeriesViewerSelectedSeriesItemsChangedEventArgs";
      metadata["FocusedSeriesItemsChangedRef"] = "EventRef:SeriesViewerSelectedSeriesItemsChangedEventHandler:focusedSeriesItemsChanged";
      metadata["FocusedSeriesItemsChangedRef@args"] = "SeriesViewerSelectedSeriesItemsChangedEventArgs";
      metadata["FilterStringErrorsParsingRef"] = "EventRef:FilterStringErrorsParsingEventHandler:filterStringErrorsParsing";
      metadata["FilterStringErrorsParsingRef@args"] = "FilterStringErrorsParsingEventArgs";
      // Must stay last. Its six overlapping keys then replace the values written above, and its
      // title and subtitle font keys are added. For example, DataSource ends as the w/xam/s/k/wf
      // version instead of the w/xam/p version. Moving this call earlier would let the earlier
      // values win.
      RegisterOtherMetadata(metadata);
    }

    /// <summary>
    /// Public entry point. After it returns, the context has received the "DomainChart" name paired
    /// with the shared table. Dependent registrations are guarded by the context's seen mark, but
    /// context.Register itself runs on every call, including repeat calls for the same context.
    /// </summary>
    public static void Register(TypeDescriptionContext context)
    {
      // Must come first. On the first call _metadata is still null, and calling context.Register
      // before this would pass null instead of the filled table.
      DomainChartDescriptionMetadata.EnsureMetadata(context);
      // Passes the shared static instance itself; the same dictionary object goes to every
      // context.
      context.Register("DomainChart", _metadata);
    }
  }
}
