/*
 * Declares shared enums, delegates, one small struct and interfaces for the Synetors and
 * Synetors.Controls namespaces, with no method bodies, so all behavior lives in the types that
 * implement these interfaces or raise these delegates. The Native UI region groups element kinds,
 * layout options and event-handler signatures, and each of its handlers takes an object sender
 * plus one typed args object. No enum sets explicit values, so each member's number is its
 * position counted from zero, and the first member is what an unassigned field of that type holds.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors
{
	#region Native UI
	internal enum NativeUIButtonDisplayType
	{
		Raised,
		Flat,
		Outlined,
		Fab,
		Icon
	}

	/// <summary>
	/// Flat and Outlined are 0 and 1 here but 1 and 2 in NativeUIButtonDisplayType, so converting
	/// between the two enums must match by name, not by casting the integer.
	/// </summary>
	internal enum NativeUIButtonGroupDisplayType
	{
		Flat,
		Outlined
	}

	internal delegate void NativeUIButtonGroupSelectionChangedEventHandler(object sender, NativeUIButtonGroupSelectionChangedEventArgs args);

	internal delegate void NativeUICheckboxChangeEventHandler(object sender, NativeUICheckboxChangeEventArgs args);

	internal delegate void NativeUICheckboxListChangeEventHandler(object sender, NativeUICheckboxListChangeEventArgs args);

	/// <summary>
	/// Selected is 0, so a default-initialized field of this type reads as Selected.
	/// </summary>
	internal enum NativeUICheckboxListIndexType
	{
		Selected,
		DeSelected
	}

	internal delegate void NativeUICheckboxListIndexTypeChangedEventHandler(object sender, NativeUICheckboxListIndexTypeChangedEventArgs args);

	internal delegate void NativeUICheckboxListKeysClearedEventHandler(object sender, NativeUICheckboxListKeysClearedEventArgs args);

	internal delegate void NativeUIClickedEventHandler(object sender, NativeUIClickedEventArgs args);

	internal delegate void NativeUIColorEditorValueChangedEventHandler(object sender, NativeUIColorEditorValueChangedEventArgs args);

	internal delegate void NativeUIComboSelectedItemsChangedEventHandler(object sender, NativeUIComboSelectedItemsChangedEventArgs args);

	/// <summary>
	/// The members run from Content = 0 to ColorEditor = 20; adding a kind at the end keeps
	/// existing numbers stable, while inserting one earlier shifts every later value.
	/// </summary>
	internal enum NativeUIComponentBuiltInType
	{
		Content,
		Button,
		Input,
		Label,
		DropDown,
		Slider,
		Checkbox,
		Grid,
		External,
		Absolute,
		IconButton,
		Icon,
		Popup,
		ToolPanel,
		Column,
		Renderer,
		CheckboxList,
		ButtonGroup,
		Toolbar,
		Combo,
		ColorEditor
	}

	/// <summary>
	/// This enum and the vertical one below list their options in the same order, so Left and Top
	/// are 0, Center is 1, Right and Bottom are 2, and Stretch is 3 on either axis.
	/// </summary>
	internal enum NativeUIComponentHorizontalAlignment
	{
		Left,
		Center,
		Right,
		Stretch
	}

	internal enum NativeUIComponentVerticalAlignment
	{
		Top,
		Center,
		Bottom,
		Stretch
	}

	internal enum NativeUICursor
	{
		Auto,
		Pointer
	}

	internal enum NativeUIDisplayDensity
	{
		Auto,
		Comfortable,
		Cosy,
		Compact,
		Minimal
	}

	internal delegate void NativeUIDropDownSelectedValueChangedEventHandler(object sender, NativeUIDropDownSelectedValueChangedEventArgs args);

	/// <summary>
	/// Describes which kind of factory creates the native UI elements.
	/// </summary>
	public enum NativeUIElementFactoryFlavor
	{
		/// <summary>
		/// None is 0 and is the value before any flavor is assigned.
		/// </summary>
		None,
		NativePlatform,
		XPlat
	}

	internal delegate void NativeUIFocusEventHandler(object sender, NativeUIFocusEventArgs args);

	/// <summary>
	/// The height and width type enums list Auto, Value and Star in the same order, so value 2 is
	/// Star on both.
	/// </summary>
	internal enum NativeUIGridHeightType
	{
		Auto,
		Value,
		Star
	}

	internal enum NativeUIGridWidthType
	{
		Auto,
		Value,
		Star
	}

	internal delegate void NativeUIInputChangingEventHandler(object sender, NativeUIInputChangingEventArgs args);

	internal enum NativeUIInputDisplayType
	{
		Line,
		Border,
		Box
	}

	internal enum NativeUIInputType
	{
		Text,
		Number
	}

	internal delegate void NativeUIKeyEventHandler(object sender, NativeUIKeyEventArgs args);

	/// <summary>
	/// The mouse down, enter and leave handlers all take NativeUIMouseEventArgs, so one method with
	/// this signature can be attached to any of the three.
	/// </summary>
	internal delegate void NativeUIMouseDownEventHandler(object sender, NativeUIMouseEventArgs args);

	internal delegate void NativeUIMouseEnterEventHandler(object sender, NativeUIMouseEventArgs args);

	internal delegate void NativeUIMouseLeaveEventHandler(object sender, NativeUIMouseEventArgs args);

	internal enum NativeUIPlaceContent
	{
		Unset,
		Center
	}

	internal enum NativeUIPopupAlignment
	{
		Auto,
		Near,
		Far,
		Middle
	}

	internal enum NativeUIPopupAnimationType
	{
		GrowShrink,
		FadeInOutSlide
	}

	internal delegate void NativeUIPopupClosedEventHandler(object sender, NativeUIPopupClosedEventArgs args);

	internal enum NativeUIPopupDirection
	{
		Auto,
		Down,
		Up,
		Left,
		Right
	}

	internal delegate void NativeUIPopupMeasuringContentHandler(object sender, NativeUIPopupMeasuringContentEventArgs args);

	internal delegate void NativeUIPopupOpenedEventHandler(object sender, NativeUIPopupOpenedEventArgs args);

	internal enum NativeUIPopupPointerPosition
	{
		Auto,
		Top,
		Bottom,
		Left,
		Right
	}

	internal delegate void NativeUIPositionChangedEventHandler(object sender, NativeUIPositionChangedEventArgs args);

	internal delegate void NativeUISizeChangedEventHandler(object sender, NativeUISizeChangedEventArgs args);

	internal enum NativeUISliderOrientation
	{
		Horizontal,
		Vertical,
		TwoDimensional
	}

	internal delegate void NativeUISliderValueChangedEventHandler(object sender, NativeUISliderValueChangedEventArgs args);
	#endregion // Native UI

	/// <summary>
	/// Identifies which needle is currently being dragged.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum NeedleBeingDragged
	{
		None,
		Main,
		Highlight
	}

	/// <summary>
	/// Handles a change of a rectangle.
	/// </summary>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public delegate void RectChangedEventHandler(object sender, RectChangedEventArgs e);

	/// <summary>
	/// Describes a position relative to an anchor.
	/// </summary>
	public enum SmartPosition
	{
		/// <summary>
		/// The nine members follow a 3x3 order with the horizontal part varying fastest: value / 3
		/// gives Top, Center or Bottom and value % 3 gives Left, Center or Right. For example,
		/// RightCenter is 1 * 3 + 2 = 5.
		/// </summary>
		LeftTop,
		CenterTop,
		RightTop,
		LeftCenter,
		CenterCenter,
		RightCenter,
		LeftBottom,
		CenterBottom,
		RightBottom
	}

	/// <summary>
	/// As a struct, assigning it copies both fields, so changing p0 or p1 on a copy leaves the
	/// source unchanged; a default instance holds 0.0 in each.
	/// </summary>
	internal struct SpiralTodo
	{
		public double p0;
		public double p1;
	}

	/// <summary>
	/// Describes how surface grid data is interpolated.
	/// </summary>
	public enum SurfaceGridDataInterpolation
	{
		AverageLocalNeighbors,
		MaxClosestNeighbors,
		InverseDistanceWeight
	}

	/// <summary>
	/// Describes how distances are measured on a surface grid.
	/// </summary>
	public enum SurfaceGridDistanceMeasure
	{
		CityBlock,
		Pythagorean
	}

	internal enum UIElementPropertyId
	{
		/// <summary>
		/// The thirty members run from Unset = 0 to DesiredSize = 29, so a default-initialized id
		/// is Unset.
		/// </summary>
		Unset,
		Opacity,
		BackgroundColor,
		BorderColor,
		BorderWidth,
		BorderRadius,
		Padding,
		Color,
		FontSize,
		Width,
		Height,
		Left,
		Top,
		Margin,
		Transform,
		Stroke,
		Fill,
		StrokeWidth,
		StrokeDashArray,
		StrokeDashOffset,
		Cursor,
		IsHitTestVisible,
		VerticalOffset,
		HorizontalOffset,
		Visibility,
		IsEnabled,
		MinWidth,
		MinHeight,
		Arrange,
		DesiredSize
	}
}

namespace Synetors.Controls
{
	internal enum AdjustmentPriority
	{
		/// <summary>
		/// None is 0 and is the default of an unassigned field.
		/// </summary>
		None,
		Biggest,
		Smallest,
		Width,
		Height,
		Best,
		Worst
	}

	/// <summary>
	/// Unlike TouchGestureEventHandler, this delegate returns bool; when several handlers are
	/// attached, invoking the delegate gives the raiser only the last handler's return value.
	/// </summary>
	internal delegate bool CancelableTouchGestureEventHandler(object sender, TouchGestureEventArgs args);

	/// <summary>
	/// Describes the edge an element is docked to.
	/// </summary>
	public enum DockEdge
	{
		/// <summary>
		/// The outside and inside edges follow the same Left, Bottom, Right, Top order, so each
		/// inside edge equals its outside edge plus 4; for example, OutsideRight is 2 and
		/// InsideRight is 6. Central is 8.
		/// </summary>
		OutsideLeft,
		OutsideBottom,
		OutsideRight,
		OutsideTop,
		InsideLeft,
		InsideBottom,
		InsideRight,
		InsideTop,
		Central
	}

	/// <summary>
	/// Callback executed by an <see cref="IExecutionContext"/>.
	/// </summary>
	public delegate void ExecutionContextExecuteCallback();

	internal interface ICancelableTool
	{
		void StopTool();
		bool IsCanceled { get; set; }
	}

	/// <summary>
	/// Executes actions, immediately or queued, on behalf of a control.
	/// </summary>
	public interface IExecutionContext
	{
		void Execute(ExecutionContextExecuteCallback callback);
		void EnqueueAction(ExecutionContextExecuteCallback callback);
		void EnqueueAnimationAction(ExecutionContextExecuteCallback callback);
		/// <summary>
		/// The delay is an int of milliseconds, so the longest delay that can be expressed is
		/// int.MaxValue, 2,147,483,647 ms, about 24.8 days.
		/// </summary>
		void ExecuteDelayed(ExecutionContextExecuteCallback callback, int delayMilliseconds);
		long GetCurrentRelativeTime();
	}

	/// <summary>
	/// Implemented by controls that can be shown in an overview plus detail pane.
	/// </summary>
	public interface IOverviewPlusDetailControl
	{
		void ZoomTo100();
		void ScaleToFit();
		void RenderPreview();
		Rect WorldRect { get; }
		Rect ViewportRect { get; }
		double MinimumZoomLevel { get; }
		double MaximumZoomLevel { get; }
		string ZoomLevelDisplayText { get; }
		InteractionState DefaultInteraction { get; set; }
		bool IsDirty { get; set; }
		bool IsIsoScaled { get; }
	}

	/// <summary>
	/// Implemented by an overview plus detail pane.
	/// </summary>
	public interface IOverviewPlusDetailPane
	{
		event EventHandler<PropertyChangedEventArgs<Size>> ThumbnailSizeChanged;
		void InitializeScalingRatio(double actualPixelScalingRatio);
		bool IsZoomable { get; set; }
		/// <summary>
		/// System.Windows.Rect is a struct passed by value, so this method cannot change the
		/// caller's rectangles; the caller must use the returned Rect.
		/// </summary>
		Rect ChangeRect(Rect oldRect, Rect newRect, bool horizontalZoomable, bool verticalZoomable, Rect worldRect);
		void DoRefresh(bool immediate);
		bool UpdatingSliderRanges { get; }
		Rect Window { get; set; }
		Rect World { get; set; }
		Rect PreviewViewportdRect { get; }
		bool IsPinching { get; }
		Visibility Visibility { get; set; }
		/// <summary>
		/// WindowChanged and WindowChanging share PropertyChangedEventArgs&lt;Rect&gt;, so one
		/// handler method can serve both events.
		/// </summary>
		event EventHandler<PropertyChangedEventArgs<Rect>> WindowChanged;
		event EventHandler<PropertyChangedEventArgs<Rect>> WindowChanging;
		bool SurfaceIsDirty { get; set; }
	}

	/// <summary>
	/// Generates map tiles.
	/// </summary>
	[JsonAPIWidget("TileGenerator")]
	[BlazorWidget("TileGenerator")]
	[HybridJavaWidget("TileGenerator")]
	public interface ITileGenerator
	{
		/// <summary>
		/// A tile is addressed by the z, x, y triple, and CancelTile takes the same three values,
		/// so a cancel is matched to a request only through those coordinates.
		/// </summary>
		[JsonAPISuppressWidgetMember]
		void GetTile(int z, int x, int y, TileImageCreated onCreated, TileImageCreating onCreating, TileImageZoomChanging zoomChanging);
		[JsonAPISuppressWidgetMember]
		void CancelTile(int z, int x, int y);
	}

	internal interface ITileWorkCompletedSink
	{
		void OnCompleted(TileImageCreatedEventArgs args);
	}

	/// <summary>
	/// Describes the kind of user interaction in progress.
	/// </summary>
	[JAVADontHide]
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[UwpWidget]
	[WFWidget]
	[HybridJavaWidget]
	public enum InteractionState
	{
		/// <summary>
		/// Auto is the last member (4), while None (0) is the value an unassigned field holds.
		/// </summary>
		None,
		DragZoom,
		DragPan,
		DragSelect,
		Auto
	}

	/// <summary>
	/// Describes which edges take priority during layout.
	/// </summary>
	public enum LayoutPriority
	{
		TopAndBottom,
		LeftAndRight,
		None
	}

	/// <summary>
	/// Describes how much of the overview plus detail pane is shown.
	/// </summary>
	public enum OverviewPlusDetailPaneMode
	{
		Minimal,
		Full,
		Compact
	}

	internal enum PlatformSpecifierType
	{
		None,
		/// <summary>
		/// Number and Date are 1 and 2, and AbstractNumber and AbstractDate are 3 and 4.
		/// </summary>
		Number,
		Date,
		AbstractNumber,
		AbstractDate,
		Generic
	}

	internal enum SVGAttributeType
	{
		Fill,
		Stroke
	}

	internal enum SVGBrushType
	{
		None,
		Inherits,
		Specified
	}

	internal enum SVGNodeType
	{
		/// <summary>
		/// Unknown is 0, so a node type that is never assigned reads as Unknown rather than Root.
		/// </summary>
		Unknown,
		Root,
		Group,
		Line,
		Rect,
		Circle,
		Ellipse,
		Path
	}

	/// <summary>
	/// Handles the creation of a tile image.
	/// </summary>
	public delegate void TileImageCreated(object sender, TileImageCreatedEventArgs eventArgs);

	/// <summary>
	/// Handles a tile image that is about to be created.
	/// </summary>
	public delegate void TileImageCreating(object sender, TileImageCreatedEventArgs eventArgs);

	/// <summary>
	/// Handles a change of the zoom level while a tile image is created.
	/// </summary>
	public delegate void TileImageZoomChanging(object sender, TileImageZoomChangingEventArgs eventArgs);

	internal delegate void TouchGestureEventHandler(object sender, TouchGestureEventArgs args);

	internal enum TouchGestureState
	{
		/// <summary>
		/// None is 0 and is the state before any gesture value is assigned.
		/// </summary>
		None,
		Pan,
		Zoom,
		Hold,
		PendingPan,
		Flinging
	}
}
