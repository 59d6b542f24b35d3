using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using System.Windows.Automation.Peers;
using Synetors.Controls.Primitives;


using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;


namespace Synetors.Controls.Charts
{
	#region CLR Public Enums
	/// <summary>
	/// Configures how callouts avoid colliding with each other.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	public enum CalloutCollisionMode
	{
		/// <summary>
		/// Auto is the first member, so a default-initialized CalloutCollisionMode resolves to
		/// automatic selection of one of the strategies listed below.
		/// </summary>
		Auto,
		SimulatedAnnealing,
		Greedy,
		GreedyCenterOfMass,
		RadialBestFit,
		RadialInsideEnd,
		RadialOutsideEnd,
		RadialCenter
	}
	/// <summary>
	/// Configures how numeric values are abbreviated.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataAbbreviationMode
	{
		/// <summary>
		/// Auto is the zero value, so an unset field or default(DataAbbreviationMode) means
		/// automatic abbreviation.
		/// </summary>
		Auto,
		Independent,
		Shared,
		Kilo,
		Million,
		Billion,
		Trillion,
		Quadrillion,
		/// <summary>
		/// Unset sits beside None and Auto, so "not configured" stays distinct from "explicitly no
		/// abbreviation".
		/// </summary>
		Unset,
		None
	}
	/// <summary>
	/// Configures the style of the date shown in the legend header.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataLegendHeaderDateMode
	{
		/// <summary>
		/// Auto is the zero value; None suppresses the date part of the header.
		/// </summary>
		Auto,
		ShortStyle,
		LongStyle,
		MediumStyle,
		FullStyle,
		None
	}
	/// <summary>
	/// Configures the style of the time shown in the legend header.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataLegendHeaderTimeMode
	{
		/// <summary>
		/// Auto is the zero value; None suppresses the time part of the header.
		/// </summary>
		Auto,
		ShortStyle,
		LongStyle,
		MediumStyle,
		FullStyle,
		None
	}
	/// <summary>
	/// Enumeration of supported options for label modes.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataLegendLabelMode
	{
		/// <summary>
		/// The Legend will be controlling the value of this.
		/// </summary>
		Auto,
		/// <summary>
		/// The label will definitely be shown.
		/// </summary>
		Visible,
		/// <summary>
		/// The label will never be shown.
		/// </summary>
		Hidden
	}
	/// <summary>
	/// Configures the layout of the legend.
	/// </summary>
	[DontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataLegendLayoutMode
	{
		/// <summary>
		/// The default value. Series are laid out in a table format, with matching columns for alignment, purely right to left in horizontal.
		/// </summary>
		Table,
		/// <summary>
		/// Series are laid out in a strictly vertical list of rows, even in the horizontal layout.
		/// </summary>
		Vertical
	}
	/// <summary>
	/// Enum used to specify the unit value mode to format series values.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataLegendUnitsMode
	{
		/// <summary>
		/// When set to this mode value, the legend will be controlling the value of the label visibility.
		/// </summary>
		Auto,
		/// <summary>
		/// When set to this mode value, the series value labels will be shown.
		/// </summary>
		Visible,
		/// <summary>
		/// When set to this mode value, the series value labels will be hidden.
		/// </summary>
		Hidden,
	}
	/// <summary>
	/// Enum used to specify the value mode to format series values.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataLegendValueMode
	{
		/// <summary>
		/// When set to this mode value, the legend will be controlling the value to format as its value mode.
		/// </summary>
		Auto,
		/// <summary>
		/// When set to this mode value, the series values will be formatted as decimal value.
		/// </summary>
		Decimal,
		/// <summary>
		/// When set to this mode value, the series values will be formatted as currency value.
		/// </summary>
		Currency
	}
	[Widget]
	[JAVADontHide]
	public enum DataLegendSeriesFamily
	{
		/// <summary>
		/// Members are matched by name and position by consumers of this enum, so new families
		/// belong at the end to keep existing values stable.
		/// </summary>
		Category,
		Range,
		Financial,
		Indicator,
		Polar,
		Radial,
		Scatter,
		Stacked,
		Shape,
		Geographic,
		Highlight,
	}
	/// <summary>
	/// Enum used to specify the serie family value type.
	/// </summary>
	[Widget]
	[JAVADontHide]
	public enum DataLegendSeriesValueType
	{
		/// <summary>
		/// The std value for the type.
		/// </summary>
		Value,
		/// <summary>
		/// The low value for the type.
		/// </summary>
		Low,
		/// <summary>
		/// The high value for the type.
		/// </summary>
		High,
		/// <summary>
		/// The open value for the type.
		/// </summary>
		Open,
		/// <summary>
		/// The close value for the type.
		/// </summary>
		Close,
		/// <summary>
		/// The typical price value for the type.
		/// </summary>
		TypicalPrice,
		/// <summary>
		/// The average value for the type.
		/// </summary>
		Average,
		/// <summary>
		/// The range value for the type.
		/// </summary>
		Range,
		/// <summary>
		/// The volume value for the type.
		/// </summary>
		Volume,
		/// <summary>
		/// The change value for the type.
		/// </summary>
		Change,
		/// <summary>
		/// The angle value for the type.
		/// </summary>
		Angle,
		/// <summary>
		/// The radius value for the type.
		/// </summary>
		Radius,
		/// <summary>
		/// The fill value for the type.
		/// </summary>
		Fill,
		/// <summary>
		/// The x value for the type.
		/// </summary>
		XValue,
		/// <summary>
		/// The y value for the type.
		/// </summary>
		YValue,
		/// <summary>
		/// Summary comes after the per-value kinds, so adding a value kind before it changes its
		/// numeric value.
		/// </summary>
		Summary,
	}
	/// <summary>
	/// Configures the type of summary value to display on the legend item.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[DartWidget]
	[SwiftWidget]
	[KotlinWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum DataLegendSummaryType
	{
		/// <summary>
		/// The default value. Will determine if a summary is possible and what type might be most appropriate.
		/// </summary>
		Auto,
		/// <summary>
		/// Will set the legend to display a total summation, if possible.
		/// </summary>
		Total,
		/// <summary>
		/// Will set the legend to display an average value, if possible.
		/// </summary>
		Average,
		/// <summary>
		/// Will set the legend to display the minimum value associated with the series, if possible.
		/// </summary>
		Min,
		/// <summary>
		/// Will set the legend to display the maximum value associated with the series, if possible.
		/// </summary>
		Max,
		/// <summary>
		/// Will ensure that a summary value is not displayed if possible.
		/// </summary>
		None,
	}
	/// <summary>
	/// Configures how the layers of a data tooltip are grouped.
	/// </summary>
	[JAVADontHide]
	[SwiftWidget]
	[KotlinWidget]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[TSWidget]
	public enum DataToolTipLayerGroupingMode
	{
		/// <summary>
		/// Auto is the zero value, so a default tooltip picks its grouping itself; Grouped and
		/// Individual force one behavior.
		/// </summary>
		Auto,
		Grouped,
		Individual
	}
	/// <summary>
	/// Configures the horizontal position of a grouped data tooltip.
	/// </summary>
	[JAVADontHide]
	[SwiftWidget]
	[KotlinWidget]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public enum DataTooltipGroupedPositionX
	{
		/// <summary>
		/// Auto is the zero value. The Snap, edge-snap, Track and Pin families each come in Left,
		/// Right and Middle variants, so new variants belong after PinMiddle to keep stored values
		/// stable.
		/// </summary>
		Auto,
		SnapLeft,
		SnapRight,
		SnapMiddle,
		LeftEdgeSnapLeft,
		LeftEdgeSnapRight,
		LeftEdgeSnapMiddle,
		RightEdgeSnapLeft,
		RightEdgeSnapRight,
		RightEdgeSnapMiddle,
		TrackLeft,
		TrackRight,
		TrackMiddle,
		PinLeft,
		PinRight,
		PinMiddle
	}
	/// <summary>
	/// Configures the vertical position of a grouped data tooltip.
	/// </summary>
	[JAVADontHide]
	[SwiftWidget]
	[KotlinWidget]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public enum DataTooltipGroupedPositionY
	{
		/// <summary>
		/// This enum mirrors DataTooltipGroupedPositionX member for member, with Top and Bottom in
		/// place of Left and Right, and both should keep the same order.
		/// </summary>
		Auto,
		SnapTop,
		SnapBottom,
		SnapMiddle,
		TopEdgeSnapTop,
		TopEdgeSnapBottom,
		TopEdgeSnapMiddle,
		BottomEdgeSnapTop,
		BottomEdgeSnapBottom,
		BottomEdgeSnapMiddle,
		TrackTop,
		TrackBottom,
		TrackMiddle,
		PinTop,
		PinBottom,
		PinMiddle
	}
	/// <summary>
	/// Describes whether a feature is enabled, disabled or left unset.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	public enum FeatureState
	{
		/// <summary>
		/// Unset is the zero value, so a default FeatureState is neither enabled nor disabled and
		/// leaves the decision to the consumer.
		/// </summary>
		Unset,
		Enabled,
		Disabled
	}
	/// <summary>
	/// Configures how labels are shown for original and highlighted values.
	/// </summary>
	[DontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum HighlightedValueLabelMode
	{
		/// <summary>
		/// Auto is the zero value; LabelBoth shows both the original and the highlighted label.
		/// </summary>
		Auto,
		PreferOriginal,
		PreferHighlighted,
		LabelBoth
	}
	#endregion CLR Public Enums
	#region Internal Public Enums
	#endregion
	#region CLR2 Interfaces
	#region IChartItemLegend Interface
	/// <summary>
	/// Extends IChartLegend for legends that create one item per data item instead of one per
	/// series.
	/// </summary>
	internal interface IChartItemLegend : IChartLegend
	{
		/// <summary>
		/// Appends to the caller-supplied list instead of returning a new one, so the caller owns
		/// and may reuse that list.
		/// </summary>
		void CreateItemwiseLegendItems(List<UIElement> legendItems, ILegendSeries series);
		void RenderItemwiseContent(ILegendSeries itemsHost);
		/// <summary>
		/// Also fills a caller-owned list; the Insert suffix marks it as the variant for items
		/// placed in order, unlike CreateItemwiseLegendItems.
		/// </summary>
		void CreateLegendItemsInsert(List<UIElement> legendItems, ILegendSeries itemsHost);
	}
	#endregion // IChartItemLegend Interface
	#region ILegendSeries Interface
	/// <summary>
	/// Provides an interface to a series that is contained in an <see cref="ILegendOwner"/>.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[TSWidget]
	[SwiftClassBoundInterface]
	[DontHide]
	public interface ILegendSeries
	{
		/// <summary>
		/// Gets the <see cref="ILegendOwner"/> that contains this series.
		/// </summary>
		ILegendOwner Container { get; }

		/// <summary>
		/// Returns an int position used to order this series among the legend items.
		/// </summary>
		int ResolveLegendIndex();
		/// <summary>
		/// Read by legends to decide whether the series contributes stacked fragments.
		/// </summary>
		bool IsStacked { get; }
		/// <summary>
		/// Gets whether the series is vertical. This would be true for bar/column charts that have been switched to use vertical bars/columns
		/// </summary>
		bool IsVertical { get; }

		/// <summary>
		/// Returns true if the legend should add an item for this series.
		/// </summary>
		bool IsUsableInLegend { get; }
		/// <summary>
		/// If the series does not bind
		/// to a label, this can be used
		/// to name this series.
		/// </summary>
		string Name { get; }
		/// <summary>
		/// Gets if the series is a fragment.
		/// </summary>
		/// <see cref="ChartFragment"/>
		bool IsFragment { get; }
		/// <summary>
		/// Gets whether the series has sub items.
		/// </summary>
		bool HasSubItems { get; }
		/// <summary>
		/// Executes the specified action for each sub item.
		/// </summary>
		/// <param name="action">The action to perform.</param>

		[JsonAPISuppressWidgetMember]
		void ForSubItems(Action<object> action);

		/// <summary>
		/// Gets whether the series has markers.
		/// </summary>
		bool HasMarkers { get; }

		/// <summary>
		/// Gets whether the parent chart is a layer of another chart.
		/// </summary>
		bool IsLayer { get; }
	}

	#endregion // ILegendSeries Interface
	#region ILegendOwner
	/// <summary>
	/// Defines the generic contract for an owner of a <see cref="ILegendSeries"/>
	/// </summary>
	/// <seealso cref="ILegendSeries"/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[TSWidget]
	[SwiftClassBoundInterface]
	[DontHide]
	public interface ILegendOwner
	{
		/// <summary>
		/// Returns the name of the owner
		/// </summary>
		string Name { get; }
	}
	#endregion //ILegendOwner
	#region IChartLegend Interface
	/// <summary>
	/// Implemented by classes that can be used as legends.
	/// </summary>
	[TSWidget]
	[JsonAPIRedirect("LegendBase")]
	[JsonAPIIgnore]
	[DontHide]
	[SwiftClassBoundInterface]
	public interface IChartLegend
	{
		/// <summary>
		/// Gets or sets the <see cref="ILegendOwner"/> for a flat legend
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is not used for an <see cref="ILegendSeries"/> itself since that owner is exposed via <see cref="ILegendSeries.Container"/>. Rather it is used to denote the ownership of a flat legend such as this instance.</p>
		/// </remarks>
		ILegendOwner SeriesOwner { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="ILegendOwner"/> for chart combining this legend and the series (all shared chart owner).
		/// </summary>
		ILegendOwner ChartOwner { get; set; }

		/// <summary>
		/// Determines whether the browser contains a specific child.
		/// </summary>
		/// <param name="child">The child object to locate.</param>
		/// <returns>True if the child object is contained in the legend item; otherwise false.</returns>
		[DartClientName("LegendContainsChild")]
		[KotlinClientName("LegendContainsChild")]
		bool ContainsChild(object child);
		/// <summary>
		/// Remove the child
		/// </summary>
		/// <param name="child"></param>
		[DartClientName("LegendRemoveChild")]
		[KotlinClientName("LegendRemoveChild")]
		void RemoveChild(object child);

		/// <summary>
		/// Adds a child to the legend at a specific index.
		/// </summary>
		/// <param name="legendItem">Child object to add</param>
		/// <param name="series"></param>
		[DartClientName("AddLegendChildInOrder")]
		[KotlinClientName("AddLegendChildInOrder")]
		void AddChildInOrder(object legendItem, ILegendSeries series);

		/// <summary>
		/// Clear all the legend items that were created for the specified series.
		/// </summary>
		/// <param name="itemsHost">The series for which to remove all the legend items.</param>
		void ClearLegendItemsForSeries(ILegendSeries itemsHost);

		/// <summary>
		/// True when the legend shows one entry per data item instead of one per series.
		/// </summary>
		bool IsItemwise { get; }
		
		/// <summary>
		/// True for legends bound to a scale; see IChartScaleLegend.
		/// </summary>
		bool IsScale { get; }
		bool IsFinancial { get; }
		/// <summary>
		/// Allows a pending text-content change check to run at once instead of waiting for its
		/// normal schedule.
		/// </summary>
		void FlushTextContentChangedCheck();
	}
	#endregion // IChartLegend Interface
	#region IChartScaleLegend Interface
	/// <summary>
	/// Defines the base contract for legends attached to a scale i.e. rather than a series.
	/// </summary>
	internal interface IChartScaleLegend : IChartLegend
	{
		/// <summary>
		/// Restores the legend to its original state.
		/// </summary>
		void RestoreOriginalState();
		/// <summary>
		/// This method used when we need call some initialize operation. The legend is Created.
		/// ChartLegends list are organized polymorphically in ChartLegendItem.
		/// </summary>
		/// <param name="series">series to initilize legend item</param>
		void InitializeLegend(IScaleLegendSeries series);
	}
	#endregion // IChartScaleLegend Interface
	#region IDataLegend
	/// <summary>
	/// Contract between a data legend and the chart it observes; the chart pushes notifications
	/// through the Notify members.
	/// </summary>
	[SwiftClassBoundInterface]
	interface IDataLegend
	{
		/// <summary>
		/// Set when the legend is hosted inside a data tooltip instead of standing alone.
		/// </summary>
		bool IsEmbeddedInDataTooltip { get; set; }

		/// <summary>
		/// Called for a single series whose visuals changed, so only that series needs refreshing.
		/// </summary>
		void NotifyVisualPropertiesChanged(IDataLegendSeries series);

		void NotifySeriesCollectionChanged();

		/// <summary>
		/// The position is a WPF Point from the target, in the same coordinate space as
		/// TargetCursorPositionX and TargetCursorPositionY.
		/// </summary>
		void NotifyCursorPositionChanged(Point position);

        /// <summary>
        /// Sets a property named by string, so a name that does not match is not caught by the
        /// compiler.
        /// </summary>
        void UpdatePropertyByName(string propertyName, object value);

		/// <summary>
		/// Typed as object so any IDataLegendTarget can be assigned.
		/// </summary>
		object Target { get; set; }
		/// <summary>
		/// Included and Excluded arrays hold series or column keys; null and empty arrays both
		/// count as having no entries.
		/// </summary>
		string[] IncludedSeries { get; set; }
		string[] ExcludedSeries { get; set; }
		string[] IncludedColumns { get; set; }
		string[] ExcludedColumns { get; set; }

		/// <summary>
		/// Cursor coordinates on the target, passed to the series' cursor-position lookups.
		/// </summary>
		double TargetCursorPositionX { get; set; }
		double TargetCursorPositionY { get; set; }

		void NotifySeriesDataChanged();
	}
	#endregion IDataLegend
	#region IDataLegendSeries
	interface IDataLegendSeries
	{
		/// <summary>
		/// Ordinal of the series within its target, used for ordering legend rows.
		/// </summary>
		int Index { get; }

		object Title { get; }

		/// <summary>
		/// Series sharing a Group value are shown together in the legend.
		/// </summary>
		string Group { get; }

        /// <summary>
        /// ParentKey and ParentTitle identify an owning series for nested entries; they may be null
        /// at top level.
        /// </summary>
        string ParentKey { get; }
        string ParentTitle { get; }

		/// <summary>
		/// Key matched against IncludedSeries and ExcludedSeries on IDataLegend.
		/// </summary>
		string DataLegendKey { get; }

		/// <summary>
		/// Gets the visibility of the legend item associated with the series
		/// </summary>
		System.Windows.Visibility LegendItemVisibility { get; set; }
		/// <summary>
		/// Gets the shape of the legend item associated with the series
		/// </summary>
		LegendItemBadgeShape LegendItemBadgeShape { get; set; }
        
		/// <summary>
		/// Template used to draw the badge, paired with the context from GetDataLegendBadgeContext.
		/// </summary>
		DataTemplate GetDataLegendBadge();

		object GetDataLegendBadgeContext();

		/// <summary>
		/// Cursor-dependent form of GetDataLegendBadgeContext, for badges whose look varies by data
		/// item.
		/// </summary>
		object GetDataLegendBadgeContextAtPosition(double targetCursorPositionX, double targetCursorPositionY);

		/// <summary>
		/// True when each data item has its own color, so the badge must follow the cursor
		/// position.
		/// </summary>
		bool IsColoredItemwise { get; }

		/// <remarks>
		/// Returns a string containing opposite markerType delimited by '.' in the format [MarkerType].[BadgeShape]
		/// </remarks>
		/// <seealso cref="MarkerType"/>
		/// <seealso cref="LegendItemBadgeShape"/>
		string GetDataLegendBadgeShapeAndMarker();

		/// <summary>
		/// Title text for the legend row; Title above is an object and may not be a string.
		/// </summary>
		string GetDataLegendSeriesTitle();

		/// <summary>
		/// Takes cursor coordinates, while GetDataLegendSeriesContextAt takes world coordinates, so
		/// callers must convert first.
		/// </summary>
		object GetDataLegendAxisLabelFromCursorPosition(double targetCursorPositionX, double targetCursorPositionY);

		// The contextAt intentionally returns an object as scatter/bubble series will
		// otherwise need to return multiple items.
		object GetDataLegendSeriesContextAt(double worldPositionX, double worldPositionY);

		/// <summary>
		/// Snaps a world position to the one the series actually reports, for example the nearest
		/// category.
		/// </summary>
		double GetDataLegendResolvedWorldPositionX(double worldPositionX);
		double GetDataLegendResolvedWorldPositionY(double worldPositionY);

		/// <summary>
		/// Indicates whether the series exposes values for a data legend summary.
		/// </summary>
		bool IsValueOverlay { get; }

		/// <summary>
		/// Indicates whether the legend should attempt to summarize the values in the series.
		/// </summary>
		bool IsSummarizationSupported { get; }
	}
	#endregion //IDataLegendSeries

	#region ILegendTemplateProvider Interface
	/// <summary>
	/// Lets a host provide templates that take precedence over those of the series.
	/// </summary>
	interface ILegendTemplateProvider
	{
		/// <summary>
		/// Returns the DataTemplate used by the legend, if any.
		/// </summary>
		DataTemplate LegendItemTemplate { get; }
		/// <summary>
		/// Returns the badge template (used to override the badge shape provided by the series).
		/// </summary>
		DataTemplate LegendItemBadgeTemplate { get; }
	}
	#endregion // ILegendTemplateProvider Interface

	#region ILegendSeriesInternal interface
	/// <summary>
	/// Receives pointer events from legend items; item is the item under the pointer.
	/// </summary>
	interface ILegendSeriesInternal
	{
		void OnLegendItemOver(object item);
		void OnLegendItemPointerUp(object item);
		void OnLegendItemPointerDown(object item);
		void OnLegendItemEnter(object item);
		void OnLegendItemLeave(object item);
	}
	#endregion // ILegendSeriesInternal interface
	#region IDataLegendTarget
	/// <summary>
	/// Implemented by charts that can drive an IDataLegend; attach and detach bracket the
	/// subscription to SeriesDataChanged.
	/// </summary>
	interface IDataLegendTarget
	{
		void AttachDataLegend(IDataLegend legend);
		void DetachDataLegend(IDataLegend legend);

		/// <summary>
		/// Returns a snapshot array of the target's legend series.
		/// </summary>
		IDataLegendSeries[] GetDataLegendSeries();
		event PropertyChangedEventHandler SeriesDataChanged;
		void NotifySeriesDataChanged();

		/// <summary>
		/// True once the target is no longer attached, so legends should stop querying it.
		/// </summary>
		bool IsDetached { get; }
	}
	#endregion
	#region ILegendContext
	/// <summary>
	/// A context interface exposed on the data item of legend items (<see cref="ILegendOwner"/>) for use in formatting..
	/// </summary>
	[TSWidget]
	internal interface ILegendContext
	{
		/// <summary>
		/// Gets the label associated with the actual data item in the legend item (if available).
		/// May be null if no data item or data item is not known to the library.
		/// </summary>
		object ItemLabel { get; }

		/// <summary>
		/// Gets the label associated with the entire legend item (if available)
		/// May be null if no legend label is associated with the item.
		/// </summary>
		object LegendLabel { get; }

		/// <summary>
		/// Returns the series object associated with the legend item.
		/// May be null if the source series for the item is not known or it doesn't
		/// implement the <see cref="ILegendSeries"/> interface.
		/// </summary>
		object Series { get; }

		/// <summary>
		/// Returns the brush used for the legend item
		/// May be null if no brush is known (or applicable)
		/// </summary>
		Brush ItemBrush { get; }

		/// <summary>
		/// Returns the actual brush for the legend item.
		/// </summary>
		Brush ActualItemBrush { get; }

		/// <summary>
		/// Returns the brush used as the outline of the legend item badge
		/// </summary>
		Brush ActualItemOutline { get; }

		/// <summary>
		/// Returns the outline brush for the item.
		/// May be null if no outline is known (or applicable)
		/// </summary>
		Brush ItemOutline { get; }
	
		// Since the brush could be applied to the tooltip if it is provided this difference
		// is important.
		/// <summary>
		/// Returns the brush that data template has actually applied to the badge
		/// </summary>
		Brush ActualItemBadgeBrush { get; }

		// Since the brush could be applied to the tooltip if it is provided this difference
		// is important.
		/// <summary>
		/// Returns the brush that data template has actually applied to the badge outline
		/// </summary>
		Brush ActualItemBadgeOutline { get; }

		/// <summary>
		/// Returns the actual data item
		/// </summary>
		object Item { get; }
	}
	#endregion // ILegendContext
	#endregion // CLR2 Interfaces
	#region Internal Interfaces
	#endregion
}
