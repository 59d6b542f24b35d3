/*
 * Stores a flat set of chart-viewer settings as plain backing fields with public properties, where
 * each settable property's setter first stores the new value and then calls the inherited
 * MarkDirty with that property's own PascalCase name. Nothing here validates, clamps, normalizes
 * or compares the incoming value, and no property is derived from another, so every field changes
 * only through its own setter. Most properties also carry a ClientName attribute whose string is
 * the property name with its first letter lowercased. The string-typed properties ending in Ref
 * add a NativeProperty attribute on top of that. A trailing group of font, background and
 * synchronization settings has no ClientName at all but still reports changes through MarkDirty
 * the same way.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Abstract base for concrete viewer descriptions: a subclass inherits every setting below
	/// unchanged and can override the virtual Type getter to report its own kind string instead of
	/// the default one.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public abstract class SeriesViewerDescription : Description
	{
		/// <summary>
		/// Getter-only and virtual, so it has no backing field, no ClientName and never reaches
		/// MarkDirty here; it returns the constant "SeriesViewer" unless a subclass overrides it.
		/// </summary>
		public virtual string Type { get { return "SeriesViewer"; } }

		/// <summary>
		/// Does no work of its own, and no MarkDirty call happens here. Every backing field keeps
		/// its type default until its setter runs: null for strings and arrays, false for bools, 0
		/// for ints, 0.0 for doubles, and the default of RectDescription or PointDescription for
		/// those fields.
		/// </summary>
		public SeriesViewerDescription()
		{
		}

		#region Series
		/// <summary>
		/// Holds the caller's array reference exactly as assigned, not a copy. Replacing an element
		/// inside that array later does not go through the setter and so does not call MarkDirty;
		/// assign a new array to have the change reported.
		/// </summary>
		private SeriesDescription[] _series;

		/// <summary>
		/// Each ClientName string is the property name with its first letter lowercased, e.g.
		/// Series becomes "series" and HorizontalViewScrollbarStrokeThickness becomes
		/// "horizontalViewScrollbarStrokeThickness". The two strings are kept in step by hand, so a
		/// new or renamed property needs both edited.
		/// </summary>
		[ClientName("series")]
		public SeriesDescription[] Series {
		    // Returns null until a value has been assigned, so readers must handle the null case
		    // rather than expect an empty array.
		    get { return _series; }
		    set {
				// The value is stored before MarkDirty runs, so anything reached from that call
				// that reads the property back already sees the new array rather than the old one.
				_series = value;
                // The literal is the C# property name, not the ClientName string; renaming the
                // property means updating this literal too, since nothing ties the two together at
                // compile time.
                MarkDirty("Series");
		       }
		}
		#endregion;

		#region FullSeries
		/// <summary>
		/// Kept in its own field, apart from Series: setting one array leaves the other untouched,
		/// and nothing in this class keeps the two in step or checks that one contains the other.
		/// </summary>
		private SeriesDescription[] _fullSeries;

		[ClientName("fullSeries")]
		public SeriesDescription[] FullSeries {
		    get { return _fullSeries; }
		    set {
				// The setter never compares old and new values, so assigning the same array again
				// still calls MarkDirty below with "FullSeries".
				_fullSeries = value;
                MarkDirty("FullSeries");
		       }
		}
		#endregion;

		#region Brushes
		/// <summary>
		/// Null until set. An empty array is a distinct value from null here: both are stored
		/// exactly as passed and both are reported through MarkDirty.
		/// </summary>
		private string[] _brushes;

		[ClientName("brushes")]
		public string[] Brushes {
		    get { return _brushes; }
		    set {
				// Assigning null clears the stored reference and is still reported, so null is not
				// ignored as a no-op.
				_brushes = value;
                MarkDirty("Brushes");
		       }
		}
		#endregion;

		#region Outlines
		/// <summary>
		/// Independent of Brushes: the two arrays may differ in length or be set in any order,
		/// because no code here pairs their elements up.
		/// </summary>
		private string[] _outlines;

		[ClientName("outlines")]
		public string[] Outlines {
		    get { return _outlines; }
		    set {
				_outlines = value;
                MarkDirty("Outlines");
		       }
		}
		#endregion;

		#region MarkerBrushes
		/// <summary>
		/// Stored apart from Brushes; setting either array marks only its own name, and neither one
		/// is filled in from the other when it is left null.
		/// </summary>
		private string[] _markerBrushes;

		[ClientName("markerBrushes")]
		public string[] MarkerBrushes {
		    get { return _markerBrushes; }
		    set {
				_markerBrushes = value;
                MarkDirty("MarkerBrushes");
		       }
		}
		#endregion;

		#region MarkerOutlines
		/// <summary>
		/// Last of the four string-array properties that follow the Brushes pattern; like the
		/// others it keeps the caller's reference, so in-place element edits bypass MarkDirty.
		/// </summary>
		private string[] _markerOutlines;

		[ClientName("markerOutlines")]
		public string[] MarkerOutlines {
		    get { return _markerOutlines; }
		    set {
				_markerOutlines = value;
                MarkDirty("MarkerOutlines");
		       }
		}
		#endregion;

		#region MarkerAutomaticBehavior
		/// <summary>
		/// Free text rather than an enum: any string, including null or empty, is kept and marked
		/// without a check against allowed values.
		/// </summary>
		private string _markerAutomaticBehavior;

		[ClientName("markerAutomaticBehavior")]
		public string MarkerAutomaticBehavior {
		    get { return _markerAutomaticBehavior; }
		    set {
				// No normalization happens, so two values that differ only in letter case are
				// stored as two different strings.
				_markerAutomaticBehavior = value;
                MarkDirty("MarkerAutomaticBehavior");
		       }
		}
		#endregion;

		#region CrosshairPoint
		/// <summary>
		/// Holds whatever PointDescription is assigned; the setter never looks inside it, so its
		/// coordinates are neither read nor adjusted here.
		/// </summary>
		private PointDescription _crosshairPoint;

		[ClientName("crosshairPoint")]
		public PointDescription CrosshairPoint {
		    get { return _crosshairPoint; }
		    set {
				_crosshairPoint = value;
                MarkDirty("CrosshairPoint");
		       }
		}
		#endregion;

		#region LegendRef
		/// <summary>
		/// A plain string even though its name ends in Ref like the handler properties further
		/// down; unlike those it has no NativeProperty attribute. Only the string is kept, and this
		/// class does not resolve it to any legend object.
		/// </summary>
		private string _legendRef;

		[ClientName("legendRef")]
		public string LegendRef {
		    get { return _legendRef; }
		    set {
				_legendRef = value;
                MarkDirty("LegendRef");
		       }
		}
		#endregion;

		#region AnimateSeriesWhenAxisRangeChanges
		/// <summary>
		/// A bool, so it starts false; since there is no nullable wrapper, the field alone cannot
		/// tell an explicit false from a value that was never set.
		/// </summary>
		private bool _animateSeriesWhenAxisRangeChanges;

		[ClientName("animateSeriesWhenAxisRangeChanges")]
		public bool AnimateSeriesWhenAxisRangeChanges {
		    get { return _animateSeriesWhenAxisRangeChanges; }
		    set {
				_animateSeriesWhenAxisRangeChanges = value;
                MarkDirty("AnimateSeriesWhenAxisRangeChanges");
		       }
		}
		#endregion;

		#region SeriesValueLayerUseLegend
		/// <summary>
		/// Independent of LegendRef: changing this flag neither requires nor alters the stored
		/// legend string.
		/// </summary>
		private bool _seriesValueLayerUseLegend;

		[ClientName("seriesValueLayerUseLegend")]
		public bool SeriesValueLayerUseLegend {
		    get { return _seriesValueLayerUseLegend; }
		    set {
				_seriesValueLayerUseLegend = value;
                MarkDirty("SeriesValueLayerUseLegend");
		       }
		}
		#endregion;

		#region IsUserAnnotationsEnabled
		/// <summary>
		/// Stored on its own; the two user-annotation Ref properties further down are not touched
		/// when this flag changes, and they are not cleared when it is set to false.
		/// </summary>
		private bool _isUserAnnotationsEnabled;

		[ClientName("isUserAnnotationsEnabled")]
		public bool IsUserAnnotationsEnabled {
		    get { return _isUserAnnotationsEnabled; }
		    set {
				_isUserAnnotationsEnabled = value;
                MarkDirty("IsUserAnnotationsEnabled");
		       }
		}
		#endregion;

		#region IsWindowSyncedToVisibleRange
		/// <summary>
		/// Kept separate from WindowRect and the window position doubles; toggling it marks only
		/// this name and leaves those values as they were.
		/// </summary>
		private bool _isWindowSyncedToVisibleRange;

		[ClientName("isWindowSyncedToVisibleRange")]
		public bool IsWindowSyncedToVisibleRange {
		    get { return _isWindowSyncedToVisibleRange; }
		    set {
				_isWindowSyncedToVisibleRange = value;
                MarkDirty("IsWindowSyncedToVisibleRange");
		       }
		}
		#endregion;

		#region ShouldSimulateHoverMoveCrosshairPoint
		/// <summary>
		/// Stored independently of CrosshairPoint; setting this flag neither reads nor alters the
		/// stored point.
		/// </summary>
		private bool _shouldSimulateHoverMoveCrosshairPoint;

		[ClientName("shouldSimulateHoverMoveCrosshairPoint")]
		public bool ShouldSimulateHoverMoveCrosshairPoint {
		    get { return _shouldSimulateHoverMoveCrosshairPoint; }
		    set {
				_shouldSimulateHoverMoveCrosshairPoint = value;
                MarkDirty("ShouldSimulateHoverMoveCrosshairPoint");
		       }
		}
		#endregion;

		#region HighlightingMode
		/// <summary>
		/// One of several highlighting settings here, together with HighlightingBehavior,
		/// LegendHighlightingMode, HighlightingFadeOpacity and the highlighting transition and
		/// dismiss timings; each lives in its own field and is marked under its own name.
		/// </summary>
		private string _highlightingMode;

		[ClientName("highlightingMode")]
		public string HighlightingMode {
		    get { return _highlightingMode; }
		    set {
				_highlightingMode = value;
                MarkDirty("HighlightingMode");
		       }
		}
		#endregion;

		#region HighlightingFadeOpacity
		/// <summary>
		/// No clamping is applied: a value such as 1.5 or -0.2 is stored exactly as passed and
		/// marked dirty like any valid one.
		/// </summary>
		private double _highlightingFadeOpacity;

		[ClientName("highlightingFadeOpacity")]
		public double HighlightingFadeOpacity {
		    get { return _highlightingFadeOpacity; }
		    set {
				_highlightingFadeOpacity = value;
                MarkDirty("HighlightingFadeOpacity");
		       }
		}
		#endregion;

		#region SelectionMode
		/// <summary>
		/// SelectionMode and SelectionBehavior are two separate strings; changing the mode leaves
		/// the behavior and SelectedSeriesItems exactly as they were.
		/// </summary>
		private string _selectionMode;

		[ClientName("selectionMode")]
		public string SelectionMode {
		    get { return _selectionMode; }
		    set {
				_selectionMode = value;
                MarkDirty("SelectionMode");
		       }
		}
		#endregion;

		#region SelectionBehavior
		/// <summary>
		/// Stored as given with no check against SelectionMode, so any combination of the two
		/// strings can be held at once.
		/// </summary>
		private string _selectionBehavior;

		[ClientName("selectionBehavior")]
		public string SelectionBehavior {
		    get { return _selectionBehavior; }
		    set {
				_selectionBehavior = value;
                MarkDirty("SelectionBehavior");
		       }
		}
		#endregion;

		#region FocusMode
		/// <summary>
		/// Part of a focus family that also includes FocusBrush, FocusTransitionDuration,
		/// FocusDismissDelayMilliseconds and FocusedSeriesItems further down; none of those is
		/// updated when this one is set.
		/// </summary>
		private string _focusMode;

		[ClientName("focusMode")]
		public string FocusMode {
		    get { return _focusMode; }
		    set {
				_focusMode = value;
                MarkDirty("FocusMode");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarMode
		/// <summary>
		/// Starts the scrollbar settings. The horizontal and vertical groups each have twelve
		/// members that mirror one another, except that the horizontal group has Height where the
		/// vertical group has Width.
		/// </summary>
		private string _horizontalViewScrollbarMode;

		[ClientName("horizontalViewScrollbarMode")]
		public string HorizontalViewScrollbarMode {
		    get { return _horizontalViewScrollbarMode; }
		    set {
				_horizontalViewScrollbarMode = value;
                MarkDirty("HorizontalViewScrollbarMode");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarMode
		/// <summary>
		/// Changing the vertical mode never touches any horizontal scrollbar field, and the reverse
		/// holds too; each orientation is marked under its own names.
		/// </summary>
		private string _verticalViewScrollbarMode;

		[ClientName("verticalViewScrollbarMode")]
		public string VerticalViewScrollbarMode {
		    get { return _verticalViewScrollbarMode; }
		    set {
				_verticalViewScrollbarMode = value;
                MarkDirty("VerticalViewScrollbarMode");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarPosition
		/// <summary>
		/// The position is kept as a string, not a number, and is passed on unparsed.
		/// </summary>
		private string _horizontalViewScrollbarPosition;

		[ClientName("horizontalViewScrollbarPosition")]
		public string HorizontalViewScrollbarPosition {
		    get { return _horizontalViewScrollbarPosition; }
		    set {
				_horizontalViewScrollbarPosition = value;
                MarkDirty("HorizontalViewScrollbarPosition");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarPosition
		/// <summary>
		/// Mirrors HorizontalViewScrollbarPosition; the two strings are stored and marked
		/// separately.
		/// </summary>
		private string _verticalViewScrollbarPosition;

		[ClientName("verticalViewScrollbarPosition")]
		public string VerticalViewScrollbarPosition {
		    get { return _verticalViewScrollbarPosition; }
		    set {
				_verticalViewScrollbarPosition = value;
                MarkDirty("VerticalViewScrollbarPosition");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarFill
		/// <summary>
		/// A string with no color parsing in the setter, so a value the client cannot interpret is
		/// still stored and marked like any other.
		/// </summary>
		private string _horizontalViewScrollbarFill;

		[ClientName("horizontalViewScrollbarFill")]
		public string HorizontalViewScrollbarFill {
		    get { return _horizontalViewScrollbarFill; }
		    set {
				_horizontalViewScrollbarFill = value;
                MarkDirty("HorizontalViewScrollbarFill");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarOutline
		/// <summary>
		/// Independent of the fill string above; either one can be null while the other is set.
		/// </summary>
		private string _horizontalViewScrollbarOutline;

		[ClientName("horizontalViewScrollbarOutline")]
		public string HorizontalViewScrollbarOutline {
		    get { return _horizontalViewScrollbarOutline; }
		    set {
				_horizontalViewScrollbarOutline = value;
                MarkDirty("HorizontalViewScrollbarOutline");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarStrokeThickness
		/// <summary>
		/// 0.0 until assigned; a negative thickness is not rejected here and is stored exactly.
		/// </summary>
		private double _horizontalViewScrollbarStrokeThickness;

		[ClientName("horizontalViewScrollbarStrokeThickness")]
		public double HorizontalViewScrollbarStrokeThickness {
		    get { return _horizontalViewScrollbarStrokeThickness; }
		    set {
				_horizontalViewScrollbarStrokeThickness = value;
                MarkDirty("HorizontalViewScrollbarStrokeThickness");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarMaxOpacity
		/// <summary>
		/// No clamp to the 0..1 range happens in the setter; e.g. 2.0 is stored and marked exactly
		/// as passed.
		/// </summary>
		private double _horizontalViewScrollbarMaxOpacity;

		[ClientName("horizontalViewScrollbarMaxOpacity")]
		public double HorizontalViewScrollbarMaxOpacity {
		    get { return _horizontalViewScrollbarMaxOpacity; }
		    set {
				_horizontalViewScrollbarMaxOpacity = value;
                MarkDirty("HorizontalViewScrollbarMaxOpacity");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarCornerRadius
		/// <summary>
		/// A double with no lower bound applied here; 0.0 is both its default and an ordinary
		/// stored value.
		/// </summary>
		private double _horizontalViewScrollbarCornerRadius;

		[ClientName("horizontalViewScrollbarCornerRadius")]
		public double HorizontalViewScrollbarCornerRadius {
		    get { return _horizontalViewScrollbarCornerRadius; }
		    set {
				_horizontalViewScrollbarCornerRadius = value;
                MarkDirty("HorizontalViewScrollbarCornerRadius");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarHeight
		/// <summary>
		/// Counterpart of VerticalViewScrollbarWidth in the vertical group; the two are separate
		/// fields, so setting one leaves the other at its own value.
		/// </summary>
		private double _horizontalViewScrollbarHeight;

		[ClientName("horizontalViewScrollbarHeight")]
		public double HorizontalViewScrollbarHeight {
		    get { return _horizontalViewScrollbarHeight; }
		    set {
				_horizontalViewScrollbarHeight = value;
                MarkDirty("HorizontalViewScrollbarHeight");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarInset
		/// <summary>
		/// Stored separately from the start and end track insets below; none of the three is
		/// computed from the others.
		/// </summary>
		private double _horizontalViewScrollbarInset;

		[ClientName("horizontalViewScrollbarInset")]
		public double HorizontalViewScrollbarInset {
		    get { return _horizontalViewScrollbarInset; }
		    set {
				_horizontalViewScrollbarInset = value;
                MarkDirty("HorizontalViewScrollbarInset");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarTrackStartInset
		/// <summary>
		/// Start and end insets are independent doubles; nothing here checks how they relate, so
		/// e.g. 30 and 40 are both kept as given whatever the other sizes are.
		/// </summary>
		private double _horizontalViewScrollbarTrackStartInset;

		[ClientName("horizontalViewScrollbarTrackStartInset")]
		public double HorizontalViewScrollbarTrackStartInset {
		    get { return _horizontalViewScrollbarTrackStartInset; }
		    set {
				_horizontalViewScrollbarTrackStartInset = value;
                MarkDirty("HorizontalViewScrollbarTrackStartInset");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarTrackEndInset
		/// <summary>
		/// Marked under its own name; changing it does not adjust the start inset above.
		/// </summary>
		private double _horizontalViewScrollbarTrackEndInset;

		[ClientName("horizontalViewScrollbarTrackEndInset")]
		public double HorizontalViewScrollbarTrackEndInset {
		    get { return _horizontalViewScrollbarTrackEndInset; }
		    set {
				_horizontalViewScrollbarTrackEndInset = value;
                MarkDirty("HorizontalViewScrollbarTrackEndInset");
		       }
		}
		#endregion;

		#region HorizontalViewScrollbarShouldAddAutoTrackInsets
		/// <summary>
		/// A bool stored beside the explicit insets; setting it does not change TrackStartInset or
		/// TrackEndInset, which keep whatever was last assigned.
		/// </summary>
		private bool _horizontalViewScrollbarShouldAddAutoTrackInsets;

		[ClientName("horizontalViewScrollbarShouldAddAutoTrackInsets")]
		public bool HorizontalViewScrollbarShouldAddAutoTrackInsets {
		    get { return _horizontalViewScrollbarShouldAddAutoTrackInsets; }
		    set {
				_horizontalViewScrollbarShouldAddAutoTrackInsets = value;
                MarkDirty("HorizontalViewScrollbarShouldAddAutoTrackInsets");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarFill
		/// <summary>
		/// First of the vertical group's remaining members, which mirror the horizontal settings
		/// above member for member.
		/// </summary>
		private string _verticalViewScrollbarFill;

		[ClientName("verticalViewScrollbarFill")]
		public string VerticalViewScrollbarFill {
		    get { return _verticalViewScrollbarFill; }
		    set {
				_verticalViewScrollbarFill = value;
                MarkDirty("VerticalViewScrollbarFill");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarOutline
		private string _verticalViewScrollbarOutline;

		[ClientName("verticalViewScrollbarOutline")]
		public string VerticalViewScrollbarOutline {
		    get { return _verticalViewScrollbarOutline; }
		    set {
				_verticalViewScrollbarOutline = value;
                MarkDirty("VerticalViewScrollbarOutline");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarStrokeThickness
		/// <summary>
		/// Like its horizontal counterpart, starts at 0.0 and accepts negative values without
		/// complaint.
		/// </summary>
		private double _verticalViewScrollbarStrokeThickness;

		[ClientName("verticalViewScrollbarStrokeThickness")]
		public double VerticalViewScrollbarStrokeThickness {
		    get { return _verticalViewScrollbarStrokeThickness; }
		    set {
				_verticalViewScrollbarStrokeThickness = value;
                MarkDirty("VerticalViewScrollbarStrokeThickness");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarMaxOpacity
		/// <summary>
		/// Same no-clamp behavior as HorizontalViewScrollbarMaxOpacity; the two opacities are
		/// unrelated fields.
		/// </summary>
		private double _verticalViewScrollbarMaxOpacity;

		[ClientName("verticalViewScrollbarMaxOpacity")]
		public double VerticalViewScrollbarMaxOpacity {
		    get { return _verticalViewScrollbarMaxOpacity; }
		    set {
				_verticalViewScrollbarMaxOpacity = value;
                MarkDirty("VerticalViewScrollbarMaxOpacity");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarCornerRadius
		private double _verticalViewScrollbarCornerRadius;

		[ClientName("verticalViewScrollbarCornerRadius")]
		public double VerticalViewScrollbarCornerRadius {
		    get { return _verticalViewScrollbarCornerRadius; }
		    set {
				_verticalViewScrollbarCornerRadius = value;
                MarkDirty("VerticalViewScrollbarCornerRadius");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarWidth
		/// <summary>
		/// Counterpart of HorizontalViewScrollbarHeight; the vertical group is the one that carries
		/// a width here.
		/// </summary>
		private double _verticalViewScrollbarWidth;

		[ClientName("verticalViewScrollbarWidth")]
		public double VerticalViewScrollbarWidth {
		    get { return _verticalViewScrollbarWidth; }
		    set {
				_verticalViewScrollbarWidth = value;
                MarkDirty("VerticalViewScrollbarWidth");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarInset
		private double _verticalViewScrollbarInset;

		[ClientName("verticalViewScrollbarInset")]
		public double VerticalViewScrollbarInset {
		    get { return _verticalViewScrollbarInset; }
		    set {
				_verticalViewScrollbarInset = value;
                MarkDirty("VerticalViewScrollbarInset");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarTrackStartInset
		/// <summary>
		/// Independent of VerticalViewScrollbarTrackEndInset below; neither value is checked
		/// against the other.
		/// </summary>
		private double _verticalViewScrollbarTrackStartInset;

		[ClientName("verticalViewScrollbarTrackStartInset")]
		public double VerticalViewScrollbarTrackStartInset {
		    get { return _verticalViewScrollbarTrackStartInset; }
		    set {
				_verticalViewScrollbarTrackStartInset = value;
                MarkDirty("VerticalViewScrollbarTrackStartInset");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarTrackEndInset
		private double _verticalViewScrollbarTrackEndInset;

		[ClientName("verticalViewScrollbarTrackEndInset")]
		public double VerticalViewScrollbarTrackEndInset {
		    get { return _verticalViewScrollbarTrackEndInset; }
		    set {
				_verticalViewScrollbarTrackEndInset = value;
                MarkDirty("VerticalViewScrollbarTrackEndInset");
		       }
		}
		#endregion;

		#region VerticalViewScrollbarShouldAddAutoTrackInsets
		/// <summary>
		/// Last member of the vertical scrollbar group; toggling it leaves the vertical inset
		/// doubles unchanged.
		/// </summary>
		private bool _verticalViewScrollbarShouldAddAutoTrackInsets;

		[ClientName("verticalViewScrollbarShouldAddAutoTrackInsets")]
		public bool VerticalViewScrollbarShouldAddAutoTrackInsets {
		    get { return _verticalViewScrollbarShouldAddAutoTrackInsets; }
		    set {
				_verticalViewScrollbarShouldAddAutoTrackInsets = value;
                MarkDirty("VerticalViewScrollbarShouldAddAutoTrackInsets");
		       }
		}
		#endregion;

		#region HighlightingBehavior
		/// <summary>
		/// Separate from HighlightingMode: setting one string does not clear, replace or validate
		/// the other.
		/// </summary>
		private string _highlightingBehavior;

		[ClientName("highlightingBehavior")]
		public string HighlightingBehavior {
		    get { return _highlightingBehavior; }
		    set {
				_highlightingBehavior = value;
                MarkDirty("HighlightingBehavior");
		       }
		}
		#endregion;

		#region LegendHighlightingMode
		/// <summary>
		/// Independent of HighlightingMode as well; the legend and chart highlighting strings are
		/// never reconciled in this class.
		/// </summary>
		private string _legendHighlightingMode;

		[ClientName("legendHighlightingMode")]
		public string LegendHighlightingMode {
		    get { return _legendHighlightingMode; }
		    set {
				_legendHighlightingMode = value;
                MarkDirty("LegendHighlightingMode");
		       }
		}
		#endregion;

		#region LegendItemBadgeShape
		/// <summary>
		/// Stored as free text; the setter does not check it against LegendItemBadgeMode or any
		/// list of allowed shapes.
		/// </summary>
		private string _legendItemBadgeShape;

		[ClientName("legendItemBadgeShape")]
		public string LegendItemBadgeShape {
		    get { return _legendItemBadgeShape; }
		    set {
				_legendItemBadgeShape = value;
                MarkDirty("LegendItemBadgeShape");
		       }
		}
		#endregion;

		#region LegendItemBadgeMode
		/// <summary>
		/// Kept apart from the shape string above; either can be set without the other.
		/// </summary>
		private string _legendItemBadgeMode;

		[ClientName("legendItemBadgeMode")]
		public string LegendItemBadgeMode {
		    get { return _legendItemBadgeMode; }
		    set {
				_legendItemBadgeMode = value;
                MarkDirty("LegendItemBadgeMode");
		       }
		}
		#endregion;

		#region FireMouseLeaveOnManipulationStart
		/// <summary>
		/// A bool defaulting to false; it is only stored, and the handler Ref properties below are
		/// not affected by it.
		/// </summary>
		private bool _fireMouseLeaveOnManipulationStart;

		[ClientName("fireMouseLeaveOnManipulationStart")]
		public bool FireMouseLeaveOnManipulationStart {
		    get { return _fireMouseLeaveOnManipulationStart; }
		    set {
				_fireMouseLeaveOnManipulationStart = value;
                MarkDirty("FireMouseLeaveOnManipulationStart");
		       }
		}
		#endregion;

		#region EffectiveViewport
		/// <summary>
		/// Stored exactly as assigned; nothing in this class computes it from the margins,
		/// WindowRect or any other property.
		/// </summary>
		private RectDescription _effectiveViewport;

		[ClientName("effectiveViewport")]
		public RectDescription EffectiveViewport {
		    get { return _effectiveViewport; }
		    set {
				_effectiveViewport = value;
                MarkDirty("EffectiveViewport");
		       }
		}
		#endregion;

		#region WindowRect
		/// <summary>
		/// Kept apart from ActualWindowRect further down: setting this rectangle updates neither
		/// that one nor the WindowPosition doubles.
		/// </summary>
		private RectDescription _windowRect;

		[ClientName("windowRect")]
		public RectDescription WindowRect {
		    get { return _windowRect; }
		    set {
				_windowRect = value;
                MarkDirty("WindowRect");
		       }
		}
		#endregion;

		#region UseTiledZooming
		/// <summary>
		/// Stored independently of PreferHigherResolutionTiles and ZoomTileCacheSize; setting it to
		/// false does not reset those two.
		/// </summary>
		private bool _useTiledZooming;

		[ClientName("useTiledZooming")]
		public bool UseTiledZooming {
		    get { return _useTiledZooming; }
		    set {
				_useTiledZooming = value;
                MarkDirty("UseTiledZooming");
		       }
		}
		#endregion;

		#region PreferHigherResolutionTiles
		/// <summary>
		/// Only the flag is stored; no tile data or cache lives in this class.
		/// </summary>
		private bool _preferHigherResolutionTiles;

		[ClientName("preferHigherResolutionTiles")]
		public bool PreferHigherResolutionTiles {
		    get { return _preferHigherResolutionTiles; }
		    set {
				_preferHigherResolutionTiles = value;
                MarkDirty("PreferHigherResolutionTiles");
		       }
		}
		#endregion;

		#region ZoomTileCacheSize
		/// <summary>
		/// An int with no lower bound applied; 0 or a negative count is stored as given.
		/// </summary>
		private int _zoomTileCacheSize;

		[ClientName("zoomTileCacheSize")]
		public int ZoomTileCacheSize {
		    get { return _zoomTileCacheSize; }
		    set {
				_zoomTileCacheSize = value;
                MarkDirty("ZoomTileCacheSize");
		       }
		}
		#endregion;

		#region HighlightingTransitionDuration
		/// <summary>
		/// A plain int with no unit conversion in the setter; the number is stored exactly as
		/// passed.
		/// </summary>
		private int _highlightingTransitionDuration;

		[ClientName("highlightingTransitionDuration")]
		public int HighlightingTransitionDuration {
		    get { return _highlightingTransitionDuration; }
		    set {
				_highlightingTransitionDuration = value;
                MarkDirty("HighlightingTransitionDuration");
		       }
		}
		#endregion;

		#region ResizeIdleMilliseconds
		/// <summary>
		/// The timing number lives here while ResizeIdleRef near the end holds a string; the two
		/// are set and marked separately.
		/// </summary>
		private int _resizeIdleMilliseconds;

		[ClientName("resizeIdleMilliseconds")]
		public int ResizeIdleMilliseconds {
		    get { return _resizeIdleMilliseconds; }
		    set {
				_resizeIdleMilliseconds = value;
                MarkDirty("ResizeIdleMilliseconds");
		       }
		}
		#endregion;

		#region SelectionTransitionDuration
		/// <summary>
		/// Separate from HighlightingTransitionDuration and FocusTransitionDuration; each duration
		/// is its own int field.
		/// </summary>
		private int _selectionTransitionDuration;

		[ClientName("selectionTransitionDuration")]
		public int SelectionTransitionDuration {
		    get { return _selectionTransitionDuration; }
		    set {
				_selectionTransitionDuration = value;
                MarkDirty("SelectionTransitionDuration");
		       }
		}
		#endregion;

		#region SelectionDismissDelayMilliseconds
		/// <summary>
		/// A negative delay is not rejected here; the int is stored and marked as given.
		/// </summary>
		private int _selectionDismissDelayMilliseconds;

		[ClientName("selectionDismissDelayMilliseconds")]
		public int SelectionDismissDelayMilliseconds {
		    get { return _selectionDismissDelayMilliseconds; }
		    set {
				_selectionDismissDelayMilliseconds = value;
                MarkDirty("SelectionDismissDelayMilliseconds");
		       }
		}
		#endregion;

		#region HighlightingDismissDelayMilliseconds
		/// <summary>
		/// Unrelated to SelectionDismissDelayMilliseconds in storage; changing one leaves the other
		/// at its previous value.
		/// </summary>
		private int _highlightingDismissDelayMilliseconds;

		[ClientName("highlightingDismissDelayMilliseconds")]
		public int HighlightingDismissDelayMilliseconds {
		    get { return _highlightingDismissDelayMilliseconds; }
		    set {
				_highlightingDismissDelayMilliseconds = value;
                MarkDirty("HighlightingDismissDelayMilliseconds");
		       }
		}
		#endregion;

		#region FocusDismissDelayMilliseconds
		/// <summary>
		/// Third of the dismiss delays; like the other two it defaults to 0 until assigned.
		/// </summary>
		private int _focusDismissDelayMilliseconds;

		[ClientName("focusDismissDelayMilliseconds")]
		public int FocusDismissDelayMilliseconds {
		    get { return _focusDismissDelayMilliseconds; }
		    set {
				_focusDismissDelayMilliseconds = value;
                MarkDirty("FocusDismissDelayMilliseconds");
		       }
		}
		#endregion;

		#region FocusTransitionDuration
		/// <summary>
		/// Kept apart from FocusDismissDelayMilliseconds above; both are plain ints.
		/// </summary>
		private int _focusTransitionDuration;

		[ClientName("focusTransitionDuration")]
		public int FocusTransitionDuration {
		    get { return _focusTransitionDuration; }
		    set {
				_focusTransitionDuration = value;
                MarkDirty("FocusTransitionDuration");
		       }
		}
		#endregion;

		#region ScrollbarsAnimationDuration
		/// <summary>
		/// One int for the scrollbar animation, shared by neither scrollbar group's fields: it sits
		/// outside both and changes none of them.
		/// </summary>
		private int _scrollbarsAnimationDuration;

		[ClientName("scrollbarsAnimationDuration")]
		public int ScrollbarsAnimationDuration {
		    get { return _scrollbarsAnimationDuration; }
		    set {
				_scrollbarsAnimationDuration = value;
                MarkDirty("ScrollbarsAnimationDuration");
		       }
		}
		#endregion;

		#region IsPagePanningAllowed
		/// <summary>
		/// A bool defaulting to false; stored on its own without effect on the interaction or
		/// modifier strings.
		/// </summary>
		private bool _isPagePanningAllowed;

		[ClientName("isPagePanningAllowed")]
		public bool IsPagePanningAllowed {
		    get { return _isPagePanningAllowed; }
		    set {
				_isPagePanningAllowed = value;
                MarkDirty("IsPagePanningAllowed");
		       }
		}
		#endregion;

		#region ContentHitTestMode
		/// <summary>
		/// The requested mode; ActualContentHitTestMode below is a separate field that this setter
		/// never updates.
		/// </summary>
		private string _contentHitTestMode;

		[ClientName("contentHitTestMode")]
		public string ContentHitTestMode {
		    get { return _contentHitTestMode; }
		    set {
				_contentHitTestMode = value;
                MarkDirty("ContentHitTestMode");
		       }
		}
		#endregion;

		#region ActualContentHitTestMode
		/// <summary>
		/// Has its own setter and is stored independently of ContentHitTestMode, so the two can
		/// hold different values at the same time.
		/// </summary>
		private string _actualContentHitTestMode;

		[ClientName("actualContentHitTestMode")]
		public string ActualContentHitTestMode {
		    get { return _actualContentHitTestMode; }
		    set {
				_actualContentHitTestMode = value;
                MarkDirty("ActualContentHitTestMode");
		       }
		}
		#endregion;

		#region IsSurfaceInteractionDisabled
		/// <summary>
		/// Only the flag is stored; it does not clear DefaultInteraction or any other interaction
		/// string.
		/// </summary>
		private bool _isSurfaceInteractionDisabled;

		[ClientName("isSurfaceInteractionDisabled")]
		public bool IsSurfaceInteractionDisabled {
		    get { return _isSurfaceInteractionDisabled; }
		    set {
				_isSurfaceInteractionDisabled = value;
                MarkDirty("IsSurfaceInteractionDisabled");
		       }
		}
		#endregion;

		#region WindowResponse
		/// <summary>
		/// A free-text string passed on unparsed; no other window property changes when it is set.
		/// </summary>
		private string _windowResponse;

		[ClientName("windowResponse")]
		public string WindowResponse {
		    get { return _windowResponse; }
		    set {
				_windowResponse = value;
                MarkDirty("WindowResponse");
		       }
		}
		#endregion;

		#region WindowRectMinWidth
		/// <summary>
		/// First of three min-size pairs: WindowRectMinWidth/Height,
		/// ActualWindowRectMinWidth/Height and WindowSizeMinWidth/Height, all plain doubles.
		/// </summary>
		private double _windowRectMinWidth;

		[ClientName("windowRectMinWidth")]
		public double WindowRectMinWidth {
		    get { return _windowRectMinWidth; }
		    set {
				_windowRectMinWidth = value;
                MarkDirty("WindowRectMinWidth");
		       }
		}
		#endregion;

		#region WindowRectMinHeight
		/// <summary>
		/// Stored independently of WindowRectMinWidth; nothing here keeps width and height related.
		/// </summary>
		private double _windowRectMinHeight;

		[ClientName("windowRectMinHeight")]
		public double WindowRectMinHeight {
		    get { return _windowRectMinHeight; }
		    set {
				_windowRectMinHeight = value;
                MarkDirty("WindowRectMinHeight");
		       }
		}
		#endregion;

		#region ActualWindowRectMinWidth
		/// <summary>
		/// Its own field with its own setter; setting WindowRectMinWidth does not copy anything
		/// into it.
		/// </summary>
		private double _actualWindowRectMinWidth;

		[ClientName("actualWindowRectMinWidth")]
		public double ActualWindowRectMinWidth {
		    get { return _actualWindowRectMinWidth; }
		    set {
				_actualWindowRectMinWidth = value;
                MarkDirty("ActualWindowRectMinWidth");
		       }
		}
		#endregion;

		#region ActualWindowRectMinHeight
		/// <summary>
		/// Like the width above, never derived from WindowRectMinHeight in this class.
		/// </summary>
		private double _actualWindowRectMinHeight;

		[ClientName("actualWindowRectMinHeight")]
		public double ActualWindowRectMinHeight {
		    get { return _actualWindowRectMinHeight; }
		    set {
				_actualWindowRectMinHeight = value;
                MarkDirty("ActualWindowRectMinHeight");
		       }
		}
		#endregion;

		#region WindowSizeMinWidth
		/// <summary>
		/// A separate min-width from the WindowRect pair above; the three pairs are not checked
		/// against each other.
		/// </summary>
		private double _windowSizeMinWidth;

		[ClientName("windowSizeMinWidth")]
		public double WindowSizeMinWidth {
		    get { return _windowSizeMinWidth; }
		    set {
				_windowSizeMinWidth = value;
                MarkDirty("WindowSizeMinWidth");
		       }
		}
		#endregion;

		#region WindowSizeMinHeight
		/// <summary>
		/// Stored and marked under its own name, independent of the other min-height fields.
		/// </summary>
		private double _windowSizeMinHeight;

		[ClientName("windowSizeMinHeight")]
		public double WindowSizeMinHeight {
		    get { return _windowSizeMinHeight; }
		    set {
				_windowSizeMinHeight = value;
                MarkDirty("WindowSizeMinHeight");
		       }
		}
		#endregion;

		#region SyncChannel
		/// <summary>
		/// A plain string; no other property here, including SynchronizeHorizontally and
		/// SynchronizeVertically at the end, is derived from it.
		/// </summary>
		private string _syncChannel;

		[ClientName("syncChannel")]
		public string SyncChannel {
		    get { return _syncChannel; }
		    set {
				_syncChannel = value;
                MarkDirty("SyncChannel");
		       }
		}
		#endregion;

		#region CrosshairVisibility
		/// <summary>
		/// Stored as a string rather than a bool or enum, and passed on unparsed.
		/// </summary>
		private string _crosshairVisibility;

		[ClientName("crosshairVisibility")]
		public string CrosshairVisibility {
		    get { return _crosshairVisibility; }
		    set {
				_crosshairVisibility = value;
                MarkDirty("CrosshairVisibility");
		       }
		}
		#endregion;

		#region HorizontalCrosshairBrush
		/// <summary>
		/// Horizontal and vertical crosshair brushes are independent strings; leaving one null does
		/// not copy the other into it.
		/// </summary>
		private string _horizontalCrosshairBrush;

		[ClientName("horizontalCrosshairBrush")]
		public string HorizontalCrosshairBrush {
		    get { return _horizontalCrosshairBrush; }
		    set {
				_horizontalCrosshairBrush = value;
                MarkDirty("HorizontalCrosshairBrush");
		       }
		}
		#endregion;

		#region VerticalCrosshairBrush
		private string _verticalCrosshairBrush;

		[ClientName("verticalCrosshairBrush")]
		public string VerticalCrosshairBrush {
		    get { return _verticalCrosshairBrush; }
		    set {
				_verticalCrosshairBrush = value;
                MarkDirty("VerticalCrosshairBrush");
		       }
		}
		#endregion;

		#region ZoomCoercionMode
		/// <summary>
		/// Free text with no check against allowed values in the setter.
		/// </summary>
		private string _zoomCoercionMode;

		[ClientName("zoomCoercionMode")]
		public string ZoomCoercionMode {
		    get { return _zoomCoercionMode; }
		    set {
				_zoomCoercionMode = value;
                MarkDirty("ZoomCoercionMode");
		       }
		}
		#endregion;

		#region PlotAreaBackground
		/// <summary>
		/// Distinct from Background near the end, which has no ClientName; the two strings are
		/// stored separately.
		/// </summary>
		private string _plotAreaBackground;

		[ClientName("plotAreaBackground")]
		public string PlotAreaBackground {
		    get { return _plotAreaBackground; }
		    set {
				_plotAreaBackground = value;
                MarkDirty("PlotAreaBackground");
		       }
		}
		#endregion;

		#region ShouldMatchZOrderToSeriesOrder
		/// <summary>
		/// Only the flag is stored; the Series array is not reordered when it changes.
		/// </summary>
		private bool _shouldMatchZOrderToSeriesOrder;

		[ClientName("shouldMatchZOrderToSeriesOrder")]
		public bool ShouldMatchZOrderToSeriesOrder {
		    get { return _shouldMatchZOrderToSeriesOrder; }
		    set {
				_shouldMatchZOrderToSeriesOrder = value;
                MarkDirty("ShouldMatchZOrderToSeriesOrder");
		       }
		}
		#endregion;

		#region DefaultInteraction
		/// <summary>
		/// DefaultInteraction, InteractionOverride and RightButtonDefaultInteraction are three
		/// independent strings; none is updated from another.
		/// </summary>
		private string _defaultInteraction;

		[ClientName("defaultInteraction")]
		public string DefaultInteraction {
		    get { return _defaultInteraction; }
		    set {
				_defaultInteraction = value;
                MarkDirty("DefaultInteraction");
		       }
		}
		#endregion;

		#region InteractionOverride
		/// <summary>
		/// Setting an override does not clear or change DefaultInteraction here.
		/// </summary>
		private string _interactionOverride;

		[ClientName("interactionOverride")]
		public string InteractionOverride {
		    get { return _interactionOverride; }
		    set {
				_interactionOverride = value;
                MarkDirty("InteractionOverride");
		       }
		}
		#endregion;

		#region RightButtonDefaultInteraction
		/// <summary>
		/// Kept apart from DefaultInteraction; either can be set without the other.
		/// </summary>
		private string _rightButtonDefaultInteraction;

		[ClientName("rightButtonDefaultInteraction")]
		public string RightButtonDefaultInteraction {
		    get { return _rightButtonDefaultInteraction; }
		    set {
				_rightButtonDefaultInteraction = value;
                MarkDirty("RightButtonDefaultInteraction");
		       }
		}
		#endregion;

		#region DragModifier
		/// <summary>
		/// The three modifier strings (drag, pan, selection) are stored separately; nothing checks
		/// them for duplicates, so two can hold the same value.
		/// </summary>
		private string _dragModifier;

		[ClientName("dragModifier")]
		public string DragModifier {
		    get { return _dragModifier; }
		    set {
				_dragModifier = value;
                MarkDirty("DragModifier");
		       }
		}
		#endregion;

		#region PanModifier
		/// <summary>
		/// Marked under its own name only; DragModifier and SelectionModifier keep their values.
		/// </summary>
		private string _panModifier;

		[ClientName("panModifier")]
		public string PanModifier {
		    get { return _panModifier; }
		    set {
				_panModifier = value;
                MarkDirty("PanModifier");
		       }
		}
		#endregion;

		#region SelectionModifier
		/// <summary>
		/// Last of the modifier strings; as with the other two, any string is accepted.
		/// </summary>
		private string _selectionModifier;

		[ClientName("selectionModifier")]
		public string SelectionModifier {
		    get { return _selectionModifier; }
		    set {
				_selectionModifier = value;
                MarkDirty("SelectionModifier");
		       }
		}
		#endregion;

		#region PreviewRect
		/// <summary>
		/// Stored exactly as assigned; it is not computed from WindowRect or ActualWindowRect here.
		/// </summary>
		private RectDescription _previewRect;

		[ClientName("previewRect")]
		public RectDescription PreviewRect {
		    get { return _previewRect; }
		    set {
				_previewRect = value;
                MarkDirty("PreviewRect");
		       }
		}
		#endregion;

		#region HighlightedValuesDisplayMode
		/// <summary>
		/// Free text, independent of the highlighting strings above.
		/// </summary>
		private string _highlightedValuesDisplayMode;

		[ClientName("highlightedValuesDisplayMode")]
		public string HighlightedValuesDisplayMode {
		    get { return _highlightedValuesDisplayMode; }
		    set {
				_highlightedValuesDisplayMode = value;
                MarkDirty("HighlightedValuesDisplayMode");
		       }
		}
		#endregion;

		#region SelectedSeriesItems
		/// <summary>
		/// Stores the caller's array reference, so editing its elements in place bypasses
		/// MarkDirty; SelectedSeriesItemsChangedRef below is not touched when this is set.
		/// </summary>
		private ChartSelectionDescription[] _selectedSeriesItems;

		[ClientName("selectedSeriesItems")]
		public ChartSelectionDescription[] SelectedSeriesItems {
		    get { return _selectedSeriesItems; }
		    set {
				_selectedSeriesItems = value;
                MarkDirty("SelectedSeriesItems");
		       }
		}
		#endregion;

		#region FocusedSeriesItems
		/// <summary>
		/// Same reference-storing behavior as SelectedSeriesItems; the selected and focused arrays
		/// are unrelated fields.
		/// </summary>
		private ChartSelectionDescription[] _focusedSeriesItems;

		[ClientName("focusedSeriesItems")]
		public ChartSelectionDescription[] FocusedSeriesItems {
		    get { return _focusedSeriesItems; }
		    set {
				_focusedSeriesItems = value;
                MarkDirty("FocusedSeriesItems");
		       }
		}
		#endregion;

		#region WindowPositionHorizontal
		/// <summary>
		/// A double kept apart from ActualWindowPositionHorizontal; setting it does not move
		/// WindowRect.
		/// </summary>
		private double _windowPositionHorizontal;

		[ClientName("windowPositionHorizontal")]
		public double WindowPositionHorizontal {
		    get { return _windowPositionHorizontal; }
		    set {
				_windowPositionHorizontal = value;
                MarkDirty("WindowPositionHorizontal");
		       }
		}
		#endregion;

		#region WindowPositionVertical
		/// <summary>
		/// Independent of the horizontal position; each axis is stored and marked separately.
		/// </summary>
		private double _windowPositionVertical;

		[ClientName("windowPositionVertical")]
		public double WindowPositionVertical {
		    get { return _windowPositionVertical; }
		    set {
				_windowPositionVertical = value;
                MarkDirty("WindowPositionVertical");
		       }
		}
		#endregion;

		#region SelectionBrush
		/// <summary>
		/// A string, separate from FocusBrush; neither falls back to the other in this class.
		/// </summary>
		private string _selectionBrush;

		[ClientName("selectionBrush")]
		public string SelectionBrush {
		    get { return _selectionBrush; }
		    set {
				_selectionBrush = value;
                MarkDirty("SelectionBrush");
		       }
		}
		#endregion;

		#region FocusBrush
		/// <summary>
		/// Stored on its own; changing it does not touch FocusMode or the focus timings.
		/// </summary>
		private string _focusBrush;

		[ClientName("focusBrush")]
		public string FocusBrush {
		    get { return _focusBrush; }
		    set {
				_focusBrush = value;
                MarkDirty("FocusBrush");
		       }
		}
		#endregion;

		#region ChartTitle
		/// <summary>
		/// A null title is stored and marked like any other value; Subtitle further down is a
		/// separate field.
		/// </summary>
		private string _chartTitle;

		[ClientName("chartTitle")]
		public string ChartTitle {
		    get { return _chartTitle; }
		    set {
				_chartTitle = value;
                MarkDirty("ChartTitle");
		       }
		}
		#endregion;

		#region TitleHorizontalAlignment
		/// <summary>
		/// Title and subtitle alignments are two independent strings.
		/// </summary>
		private string _titleHorizontalAlignment;

		[ClientName("titleHorizontalAlignment")]
		public string TitleHorizontalAlignment {
		    get { return _titleHorizontalAlignment; }
		    set {
				_titleHorizontalAlignment = value;
                MarkDirty("TitleHorizontalAlignment");
		       }
		}
		#endregion;

		#region SubtitleHorizontalAlignment
		private string _subtitleHorizontalAlignment;

		[ClientName("subtitleHorizontalAlignment")]
		public string SubtitleHorizontalAlignment {
		    get { return _subtitleHorizontalAlignment; }
		    set {
				_subtitleHorizontalAlignment = value;
                MarkDirty("SubtitleHorizontalAlignment");
		       }
		}
		#endregion;

		#region TitleTextStyle
		/// <summary>
		/// Separate from the TitleFontFamily, TitleFontSize, TitleFontWeight and TitleFontStyle
		/// fields at the end; nothing here reconciles this style string with them.
		/// </summary>
		private string _titleTextStyle;

		[ClientName("titleTextStyle")]
		public string TitleTextStyle {
		    get { return _titleTextStyle; }
		    set {
				_titleTextStyle = value;
                MarkDirty("TitleTextStyle");
		       }
		}
		#endregion;

		#region SubtitleTextStyle
		/// <summary>
		/// Likewise independent of the subtitle font fields near the end of the class.
		/// </summary>
		private string _subtitleTextStyle;

		[ClientName("subtitleTextStyle")]
		public string SubtitleTextStyle {
		    get { return _subtitleTextStyle; }
		    set {
				_subtitleTextStyle = value;
                MarkDirty("SubtitleTextStyle");
		       }
		}
		#endregion;

		#region TitleTextColor
		/// <summary>
		/// Stored as given with no color parsing; SubtitleTextColor is not derived from it.
		/// </summary>
		private string _titleTextColor;

		[ClientName("titleTextColor")]
		public string TitleTextColor {
		    get { return _titleTextColor; }
		    set {
				_titleTextColor = value;
                MarkDirty("TitleTextColor");
		       }
		}
		#endregion;

		#region SubtitleTextColor
		private string _subtitleTextColor;

		[ClientName("subtitleTextColor")]
		public string SubtitleTextColor {
		    get { return _subtitleTextColor; }
		    set {
				_subtitleTextColor = value;
                MarkDirty("SubtitleTextColor");
		       }
		}
		#endregion;

		#region TitleTopMargin
		/// <summary>
		/// First of four title margins; all are plain doubles defaulting to 0.0, unrelated to the
		/// chart margins TopMargin through BottomMargin further down.
		/// </summary>
		private double _titleTopMargin;

		[ClientName("titleTopMargin")]
		public double TitleTopMargin {
		    get { return _titleTopMargin; }
		    set {
				_titleTopMargin = value;
                MarkDirty("TitleTopMargin");
		       }
		}
		#endregion;

		#region TitleLeftMargin
		/// <summary>
		/// No negative check is made; the value is stored exactly.
		/// </summary>
		private double _titleLeftMargin;

		[ClientName("titleLeftMargin")]
		public double TitleLeftMargin {
		    get { return _titleLeftMargin; }
		    set {
				_titleLeftMargin = value;
                MarkDirty("TitleLeftMargin");
		       }
		}
		#endregion;

		#region TitleRightMargin
		private double _titleRightMargin;

		[ClientName("titleRightMargin")]
		public double TitleRightMargin {
		    get { return _titleRightMargin; }
		    set {
				_titleRightMargin = value;
                MarkDirty("TitleRightMargin");
		       }
		}
		#endregion;

		#region TitleBottomMargin
		private double _titleBottomMargin;

		[ClientName("titleBottomMargin")]
		public double TitleBottomMargin {
		    get { return _titleBottomMargin; }
		    set {
				_titleBottomMargin = value;
                MarkDirty("TitleBottomMargin");
		       }
		}
		#endregion;

		#region SubtitleTopMargin
		/// <summary>
		/// The subtitle margins mirror the four title margins but are stored separately, so
		/// changing a title margin leaves these unchanged.
		/// </summary>
		private double _subtitleTopMargin;

		[ClientName("subtitleTopMargin")]
		public double SubtitleTopMargin {
		    get { return _subtitleTopMargin; }
		    set {
				_subtitleTopMargin = value;
                MarkDirty("SubtitleTopMargin");
		       }
		}
		#endregion;

		#region SubtitleLeftMargin
		private double _subtitleLeftMargin;

		[ClientName("subtitleLeftMargin")]
		public double SubtitleLeftMargin {
		    get { return _subtitleLeftMargin; }
		    set {
				_subtitleLeftMargin = value;
                MarkDirty("SubtitleLeftMargin");
		       }
		}
		#endregion;

		#region SubtitleRightMargin
		private double _subtitleRightMargin;

		[ClientName("subtitleRightMargin")]
		public double SubtitleRightMargin {
		    get { return _subtitleRightMargin; }
		    set {
				_subtitleRightMargin = value;
                MarkDirty("SubtitleRightMargin");
		       }
		}
		#endregion;

		#region SubtitleBottomMargin
		private double _subtitleBottomMargin;

		[ClientName("subtitleBottomMargin")]
		public double SubtitleBottomMargin {
		    get { return _subtitleBottomMargin; }
		    set {
				_subtitleBottomMargin = value;
                MarkDirty("SubtitleBottomMargin");
		       }
		}
		#endregion;

		#region Subtitle
		/// <summary>
		/// The subtitle text itself, stored apart from ChartTitle and from the subtitle style,
		/// color and margin fields.
		/// </summary>
		private string _subtitle;

		[ClientName("subtitle")]
		public string Subtitle {
		    get { return _subtitle; }
		    set {
				_subtitle = value;
                MarkDirty("Subtitle");
		       }
		}
		#endregion;

		#region TopMargin
		/// <summary>
		/// Chart-level margins, separate from the title and subtitle margins above and from
		/// AutoMarginWidth and AutoMarginHeight.
		/// </summary>
		private double _topMargin;

		[ClientName("topMargin")]
		public double TopMargin {
		    get { return _topMargin; }
		    set {
				_topMargin = value;
                MarkDirty("TopMargin");
		       }
		}
		#endregion;

		#region LeftMargin
		private double _leftMargin;

		[ClientName("leftMargin")]
		public double LeftMargin {
		    get { return _leftMargin; }
		    set {
				_leftMargin = value;
                MarkDirty("LeftMargin");
		       }
		}
		#endregion;

		#region RightMargin
		private double _rightMargin;

		[ClientName("rightMargin")]
		public double RightMargin {
		    get { return _rightMargin; }
		    set {
				_rightMargin = value;
                MarkDirty("RightMargin");
		       }
		}
		#endregion;

		#region BottomMargin
		private double _bottomMargin;

		[ClientName("bottomMargin")]
		public double BottomMargin {
		    get { return _bottomMargin; }
		    set {
				_bottomMargin = value;
                MarkDirty("BottomMargin");
		       }
		}
		#endregion;

		#region AutoMarginWidth
		/// <summary>
		/// Stored as given; it is not computed from the explicit margins here.
		/// </summary>
		private double _autoMarginWidth;

		[ClientName("autoMarginWidth")]
		public double AutoMarginWidth {
		    get { return _autoMarginWidth; }
		    set {
				_autoMarginWidth = value;
                MarkDirty("AutoMarginWidth");
		       }
		}
		#endregion;

		#region AutoMarginHeight
		/// <summary>
		/// Independent of AutoMarginWidth; each auto margin is marked under its own name.
		/// </summary>
		private double _autoMarginHeight;

		[ClientName("autoMarginHeight")]
		public double AutoMarginHeight {
		    get { return _autoMarginHeight; }
		    set {
				_autoMarginHeight = value;
                MarkDirty("AutoMarginHeight");
		       }
		}
		#endregion;

		#region IsAntiAliasingEnabledDuringInteraction
		/// <summary>
		/// A bool defaulting to false, stored on its own.
		/// </summary>
		private bool _isAntiAliasingEnabledDuringInteraction;

		[ClientName("isAntiAliasingEnabledDuringInteraction")]
		public bool IsAntiAliasingEnabledDuringInteraction {
		    get { return _isAntiAliasingEnabledDuringInteraction; }
		    set {
				_isAntiAliasingEnabledDuringInteraction = value;
                MarkDirty("IsAntiAliasingEnabledDuringInteraction");
		       }
		}
		#endregion;

		#region PixelScalingRatio
		/// <summary>
		/// Four scaling doubles follow: requested and Actual values for normal and interaction
		/// scaling. Each is set only through its own setter, so the Actual ones never follow the
		/// requested ones in this class.
		/// </summary>
		private double _pixelScalingRatio;

		[ClientName("pixelScalingRatio")]
		public double PixelScalingRatio {
		    get { return _pixelScalingRatio; }
		    set {
				_pixelScalingRatio = value;
                MarkDirty("PixelScalingRatio");
		       }
		}
		#endregion;

		#region InteractionPixelScalingRatio
		/// <summary>
		/// Separate from PixelScalingRatio; a 0.0 default here means no value has been assigned
		/// yet, not a derived one.
		/// </summary>
		private double _interactionPixelScalingRatio;

		[ClientName("interactionPixelScalingRatio")]
		public double InteractionPixelScalingRatio {
		    get { return _interactionPixelScalingRatio; }
		    set {
				_interactionPixelScalingRatio = value;
                MarkDirty("InteractionPixelScalingRatio");
		       }
		}
		#endregion;

		#region ActualPixelScalingRatio
		/// <summary>
		/// Has its own setter and is not computed from PixelScalingRatio here.
		/// </summary>
		private double _actualPixelScalingRatio;

		[ClientName("actualPixelScalingRatio")]
		public double ActualPixelScalingRatio {
		    get { return _actualPixelScalingRatio; }
		    set {
				_actualPixelScalingRatio = value;
                MarkDirty("ActualPixelScalingRatio");
		       }
		}
		#endregion;

		#region ActualInteractionPixelScalingRatio
		/// <summary>
		/// Likewise stored independently of InteractionPixelScalingRatio.
		/// </summary>
		private double _actualInteractionPixelScalingRatio;

		[ClientName("actualInteractionPixelScalingRatio")]
		public double ActualInteractionPixelScalingRatio {
		    get { return _actualInteractionPixelScalingRatio; }
		    set {
				_actualInteractionPixelScalingRatio = value;
                MarkDirty("ActualInteractionPixelScalingRatio");
		       }
		}
		#endregion;

		#region ShouldPanOnMaximumZoom
		/// <summary>
		/// Only the flag is stored; it has no effect on the zoom or window fields inside this
		/// class.
		/// </summary>
		private bool _shouldPanOnMaximumZoom;

		[ClientName("shouldPanOnMaximumZoom")]
		public bool ShouldPanOnMaximumZoom {
		    get { return _shouldPanOnMaximumZoom; }
		    set {
				_shouldPanOnMaximumZoom = value;
                MarkDirty("ShouldPanOnMaximumZoom");
		       }
		}
		#endregion;

		#region ActualWindowRect
		/// <summary>
		/// Separate from WindowRect; assigning WindowRect never updates this one, and
		/// ActualWindowRectChangedRef below is a different field again.
		/// </summary>
		private RectDescription _actualWindowRect;

		[ClientName("actualWindowRect")]
		public RectDescription ActualWindowRect {
		    get { return _actualWindowRect; }
		    set {
				_actualWindowRect = value;
                MarkDirty("ActualWindowRect");
		       }
		}
		#endregion;

		#region ActualWindowPositionHorizontal
		/// <summary>
		/// Kept apart from WindowPositionHorizontal; the actual and requested positions can differ.
		/// </summary>
		private double _actualWindowPositionHorizontal;

		[ClientName("actualWindowPositionHorizontal")]
		public double ActualWindowPositionHorizontal {
		    get { return _actualWindowPositionHorizontal; }
		    set {
				_actualWindowPositionHorizontal = value;
                MarkDirty("ActualWindowPositionHorizontal");
		       }
		}
		#endregion;

		#region ActualWindowPositionVertical
		private double _actualWindowPositionVertical;

		[ClientName("actualWindowPositionVertical")]
		public double ActualWindowPositionVertical {
		    get { return _actualWindowPositionVertical; }
		    set {
				_actualWindowPositionVertical = value;
                MarkDirty("ActualWindowPositionVertical");
		       }
		}
		#endregion;

		#region PreviewPathStroke
		/// <summary>
		/// Stroke, fill and opacity of the preview path are three independent fields, unrelated to
		/// PreviewRect above.
		/// </summary>
		private string _previewPathStroke;

		[ClientName("previewPathStroke")]
		public string PreviewPathStroke {
		    get { return _previewPathStroke; }
		    set {
				_previewPathStroke = value;
                MarkDirty("PreviewPathStroke");
		       }
		}
		#endregion;

		#region PreviewPathFill
		private string _previewPathFill;

		[ClientName("previewPathFill")]
		public string PreviewPathFill {
		    get { return _previewPathFill; }
		    set {
				_previewPathFill = value;
                MarkDirty("PreviewPathFill");
		       }
		}
		#endregion;

		#region PreviewPathOpacity
		/// <summary>
		/// No clamp is applied, so a value outside 0..1 is stored exactly as passed.
		/// </summary>
		private double _previewPathOpacity;

		[ClientName("previewPathOpacity")]
		public double PreviewPathOpacity {
		    get { return _previewPathOpacity; }
		    set {
				_previewPathOpacity = value;
                MarkDirty("PreviewPathOpacity");
		       }
		}
		#endregion;

		#region UserAnnotationInformationRequestedRef
		/// <summary>
		/// The backing field drops the Ref suffix that the property name keeps. From here through
		/// ImageCapturedRef every property has both ClientName and NativeProperty and holds a
		/// string.
		/// </summary>
		private string _userAnnotationInformationRequested;

		[ClientName("userAnnotationInformationRequestedRef")]
		[NativeProperty()]
		public string UserAnnotationInformationRequestedRef {
		    get { return _userAnnotationInformationRequested; }
		    set {
				_userAnnotationInformationRequested = value;
                // MarkDirty receives the property name with its Ref suffix, not the field name, so
                // copying the field name into this literal would report a different name.
                MarkDirty("UserAnnotationInformationRequestedRef");
		       }
		}
		#endregion;

		#region UserAnnotationToolTipContentUpdatingRef
		/// <summary>
		/// Pairs with UserAnnotationInformationRequestedRef; each string is stored and marked
		/// separately.
		/// </summary>
		private string _userAnnotationToolTipContentUpdating;

		[ClientName("userAnnotationToolTipContentUpdatingRef")]
		[NativeProperty()]
		public string UserAnnotationToolTipContentUpdatingRef {
		    get { return _userAnnotationToolTipContentUpdating; }
		    set {
				_userAnnotationToolTipContentUpdating = value;
                MarkDirty("UserAnnotationToolTipContentUpdatingRef");
		       }
		}
		#endregion;

		#region PlotAreaMouseLeftButtonDownRef
		/// <summary>
		/// First of six plot-area strings: left button down and up, clicked, enter, leave and over;
		/// each has its own field and dirty name.
		/// </summary>
		private string _plotAreaMouseLeftButtonDown;

		[ClientName("plotAreaMouseLeftButtonDownRef")]
		[NativeProperty()]
		public string PlotAreaMouseLeftButtonDownRef {
		    get { return _plotAreaMouseLeftButtonDown; }
		    set {
				_plotAreaMouseLeftButtonDown = value;
                MarkDirty("PlotAreaMouseLeftButtonDownRef");
		       }
		}
		#endregion;

		#region PlotAreaMouseLeftButtonUpRef
		private string _plotAreaMouseLeftButtonUp;

		[ClientName("plotAreaMouseLeftButtonUpRef")]
		[NativeProperty()]
		public string PlotAreaMouseLeftButtonUpRef {
		    get { return _plotAreaMouseLeftButtonUp; }
		    set {
				_plotAreaMouseLeftButtonUp = value;
                MarkDirty("PlotAreaMouseLeftButtonUpRef");
		       }
		}
		#endregion;

		#region PlotAreaClickedRef
		/// <summary>
		/// Its ClientName still follows the lowercase-first rule: PlotAreaClickedRef becomes
		/// "plotAreaClickedRef".
		/// </summary>
		private string _plotAreaClicked;

		[ClientName("plotAreaClickedRef")]
		[NativeProperty()]
		public string PlotAreaClickedRef {
		    get { return _plotAreaClicked; }
		    set {
				_plotAreaClicked = value;
                MarkDirty("PlotAreaClickedRef");
		       }
		}
		#endregion;

		#region PlotAreaMouseEnterRef
		private string _plotAreaMouseEnter;

		[ClientName("plotAreaMouseEnterRef")]
		[NativeProperty()]
		public string PlotAreaMouseEnterRef {
		    get { return _plotAreaMouseEnter; }
		    set {
				_plotAreaMouseEnter = value;
                MarkDirty("PlotAreaMouseEnterRef");
		       }
		}
		#endregion;

		#region PlotAreaMouseLeaveRef
		private string _plotAreaMouseLeave;

		[ClientName("plotAreaMouseLeaveRef")]
		[NativeProperty()]
		public string PlotAreaMouseLeaveRef {
		    get { return _plotAreaMouseLeave; }
		    set {
				_plotAreaMouseLeave = value;
                MarkDirty("PlotAreaMouseLeaveRef");
		       }
		}
		#endregion;

		#region PlotAreaMouseOverRef
		private string _plotAreaMouseOver;

		[ClientName("plotAreaMouseOverRef")]
		[NativeProperty()]
		public string PlotAreaMouseOverRef {
		    get { return _plotAreaMouseOver; }
		    set {
				_plotAreaMouseOver = value;
                MarkDirty("PlotAreaMouseOverRef");
		       }
		}
		#endregion;

		#region AxisLabelMouseDownRef
		/// <summary>
		/// First of six axis-label strings (down, up, enter, leave, over, click), laid out exactly
		/// like the plot-area group.
		/// </summary>
		private string _axisLabelMouseDown;

		[ClientName("axisLabelMouseDownRef")]
		[NativeProperty()]
		public string AxisLabelMouseDownRef {
		    get { return _axisLabelMouseDown; }
		    set {
				_axisLabelMouseDown = value;
                MarkDirty("AxisLabelMouseDownRef");
		       }
		}
		#endregion;

		#region AxisLabelMouseUpRef
		private string _axisLabelMouseUp;

		[ClientName("axisLabelMouseUpRef")]
		[NativeProperty()]
		public string AxisLabelMouseUpRef {
		    get { return _axisLabelMouseUp; }
		    set {
				_axisLabelMouseUp = value;
                MarkDirty("AxisLabelMouseUpRef");
		       }
		}
		#endregion;

		#region AxisLabelMouseEnterRef
		private string _axisLabelMouseEnter;

		[ClientName("axisLabelMouseEnterRef")]
		[NativeProperty()]
		public string AxisLabelMouseEnterRef {
		    get { return _axisLabelMouseEnter; }
		    set {
				_axisLabelMouseEnter = value;
                MarkDirty("AxisLabelMouseEnterRef");
		       }
		}
		#endregion;

		#region AxisLabelMouseLeaveRef
		private string _axisLabelMouseLeave;

		[ClientName("axisLabelMouseLeaveRef")]
		[NativeProperty()]
		public string AxisLabelMouseLeaveRef {
		    get { return _axisLabelMouseLeave; }
		    set {
				_axisLabelMouseLeave = value;
                MarkDirty("AxisLabelMouseLeaveRef");
		       }
		}
		#endregion;

		#region AxisLabelMouseOverRef
		private string _axisLabelMouseOver;

		[ClientName("axisLabelMouseOverRef")]
		[NativeProperty()]
		public string AxisLabelMouseOverRef {
		    get { return _axisLabelMouseOver; }
		    set {
				_axisLabelMouseOver = value;
                MarkDirty("AxisLabelMouseOverRef");
		       }
		}
		#endregion;

		#region AxisLabelMouseClickRef
		/// <summary>
		/// Ends the axis-label group; the field name is the property name minus Ref with a leading
		/// underscore and lowercase first letter.
		/// </summary>
		private string _axisLabelMouseClick;

		[ClientName("axisLabelMouseClickRef")]
		[NativeProperty()]
		public string AxisLabelMouseClickRef {
		    get { return _axisLabelMouseClick; }
		    set {
				_axisLabelMouseClick = value;
                MarkDirty("AxisLabelMouseClickRef");
		       }
		}
		#endregion;

		#region AxisPanelMouseDownRef
		/// <summary>
		/// The axis-panel group repeats the same six kinds as the axis-label group, in the same
		/// order, with separate fields.
		/// </summary>
		private string _axisPanelMouseDown;

		[ClientName("axisPanelMouseDownRef")]
		[NativeProperty()]
		public string AxisPanelMouseDownRef {
		    get { return _axisPanelMouseDown; }
		    set {
				_axisPanelMouseDown = value;
                MarkDirty("AxisPanelMouseDownRef");
		       }
		}
		#endregion;

		#region AxisPanelMouseUpRef
		private string _axisPanelMouseUp;

		[ClientName("axisPanelMouseUpRef")]
		[NativeProperty()]
		public string AxisPanelMouseUpRef {
		    get { return _axisPanelMouseUp; }
		    set {
				_axisPanelMouseUp = value;
                MarkDirty("AxisPanelMouseUpRef");
		       }
		}
		#endregion;

		#region AxisPanelMouseEnterRef
		private string _axisPanelMouseEnter;

		[ClientName("axisPanelMouseEnterRef")]
		[NativeProperty()]
		public string AxisPanelMouseEnterRef {
		    get { return _axisPanelMouseEnter; }
		    set {
				_axisPanelMouseEnter = value;
                MarkDirty("AxisPanelMouseEnterRef");
		       }
		}
		#endregion;

		#region AxisPanelMouseLeaveRef
		private string _axisPanelMouseLeave;

		[ClientName("axisPanelMouseLeaveRef")]
		[NativeProperty()]
		public string AxisPanelMouseLeaveRef {
		    get { return _axisPanelMouseLeave; }
		    set {
				_axisPanelMouseLeave = value;
                MarkDirty("AxisPanelMouseLeaveRef");
		       }
		}
		#endregion;

		#region AxisPanelMouseOverRef
		private string _axisPanelMouseOver;

		[ClientName("axisPanelMouseOverRef")]
		[NativeProperty()]
		public string AxisPanelMouseOverRef {
		    get { return _axisPanelMouseOver; }
		    set {
				_axisPanelMouseOver = value;
                MarkDirty("AxisPanelMouseOverRef");
		       }
		}
		#endregion;

		#region AxisPanelMouseClickRef
		private string _axisPanelMouseClick;

		[ClientName("axisPanelMouseClickRef")]
		[NativeProperty()]
		public string AxisPanelMouseClickRef {
		    get { return _axisPanelMouseClick; }
		    set {
				_axisPanelMouseClick = value;
                MarkDirty("AxisPanelMouseClickRef");
		       }
		}
		#endregion;

		#region SeriesCursorMouseMoveRef
		/// <summary>
		/// First of seven series strings: cursor mouse move, left button down and up, click, mouse
		/// move, enter and leave.
		/// </summary>
		private string _seriesCursorMouseMove;

		[ClientName("seriesCursorMouseMoveRef")]
		[NativeProperty()]
		public string SeriesCursorMouseMoveRef {
		    get { return _seriesCursorMouseMove; }
		    set {
				_seriesCursorMouseMove = value;
                MarkDirty("SeriesCursorMouseMoveRef");
		       }
		}
		#endregion;

		#region SeriesMouseLeftButtonDownRef
		private string _seriesMouseLeftButtonDown;

		[ClientName("seriesMouseLeftButtonDownRef")]
		[NativeProperty()]
		public string SeriesMouseLeftButtonDownRef {
		    get { return _seriesMouseLeftButtonDown; }
		    set {
				_seriesMouseLeftButtonDown = value;
                MarkDirty("SeriesMouseLeftButtonDownRef");
		       }
		}
		#endregion;

		#region SeriesMouseLeftButtonUpRef
		private string _seriesMouseLeftButtonUp;

		[ClientName("seriesMouseLeftButtonUpRef")]
		[NativeProperty()]
		public string SeriesMouseLeftButtonUpRef {
		    get { return _seriesMouseLeftButtonUp; }
		    set {
				_seriesMouseLeftButtonUp = value;
                MarkDirty("SeriesMouseLeftButtonUpRef");
		       }
		}
		#endregion;

		#region SeriesClickRef
		private string _seriesClick;

		[ClientName("seriesClickRef")]
		[NativeProperty()]
		public string SeriesClickRef {
		    get { return _seriesClick; }
		    set {
				_seriesClick = value;
                MarkDirty("SeriesClickRef");
		       }
		}
		#endregion;

		#region SeriesMouseMoveRef
		/// <summary>
		/// Separate from SeriesCursorMouseMoveRef; the two move-related strings are independent
		/// fields.
		/// </summary>
		private string _seriesMouseMove;

		[ClientName("seriesMouseMoveRef")]
		[NativeProperty()]
		public string SeriesMouseMoveRef {
		    get { return _seriesMouseMove; }
		    set {
				_seriesMouseMove = value;
                MarkDirty("SeriesMouseMoveRef");
		       }
		}
		#endregion;

		#region SeriesMouseEnterRef
		private string _seriesMouseEnter;

		[ClientName("seriesMouseEnterRef")]
		[NativeProperty()]
		public string SeriesMouseEnterRef {
		    get { return _seriesMouseEnter; }
		    set {
				_seriesMouseEnter = value;
                MarkDirty("SeriesMouseEnterRef");
		       }
		}
		#endregion;

		#region SeriesMouseLeaveRef
		private string _seriesMouseLeave;

		[ClientName("seriesMouseLeaveRef")]
		[NativeProperty()]
		public string SeriesMouseLeaveRef {
		    get { return _seriesMouseLeave; }
		    set {
				_seriesMouseLeave = value;
                MarkDirty("SeriesMouseLeaveRef");
		       }
		}
		#endregion;

		#region ResizeIdleRef
		/// <summary>
		/// Holds a string while ResizeIdleMilliseconds holds the timing int; setting one does not
		/// affect the other.
		/// </summary>
		private string _resizeIdle;

		[ClientName("resizeIdleRef")]
		[NativeProperty()]
		public string ResizeIdleRef {
		    get { return _resizeIdle; }
		    set {
				_resizeIdle = value;
                MarkDirty("ResizeIdleRef");
		       }
		}
		#endregion;

		#region ViewerManipulationStartingRef
		/// <summary>
		/// Starting and ending manipulation strings are stored separately and either can be null.
		/// </summary>
		private string _viewerManipulationStarting;

		[ClientName("viewerManipulationStartingRef")]
		[NativeProperty()]
		public string ViewerManipulationStartingRef {
		    get { return _viewerManipulationStarting; }
		    set {
				_viewerManipulationStarting = value;
                MarkDirty("ViewerManipulationStartingRef");
		       }
		}
		#endregion;

		#region ViewerManipulationEndingRef
		private string _viewerManipulationEnding;

		[ClientName("viewerManipulationEndingRef")]
		[NativeProperty()]
		public string ViewerManipulationEndingRef {
		    get { return _viewerManipulationEnding; }
		    set {
				_viewerManipulationEnding = value;
                MarkDirty("ViewerManipulationEndingRef");
		       }
		}
		#endregion;

		#region WindowRectChangedRef
		/// <summary>
		/// Distinct from ActualWindowRectChangedRef below; each string has its own dirty name.
		/// </summary>
		private string _windowRectChanged;

		[ClientName("windowRectChangedRef")]
		[NativeProperty()]
		public string WindowRectChangedRef {
		    get { return _windowRectChanged; }
		    set {
				_windowRectChanged = value;
                MarkDirty("WindowRectChangedRef");
		       }
		}
		#endregion;

		#region SizeChangedRef
		/// <summary>
		/// Only the string is stored; no size value lives in this class.
		/// </summary>
		private string _sizeChanged;

		[ClientName("sizeChangedRef")]
		[NativeProperty()]
		public string SizeChangedRef {
		    get { return _sizeChanged; }
		    set {
				_sizeChanged = value;
                MarkDirty("SizeChangedRef");
		       }
		}
		#endregion;

		#region ActualWindowRectChangedRef
		private string _actualWindowRectChanged;

		[ClientName("actualWindowRectChangedRef")]
		[NativeProperty()]
		public string ActualWindowRectChangedRef {
		    get { return _actualWindowRectChanged; }
		    set {
				_actualWindowRectChanged = value;
                MarkDirty("ActualWindowRectChangedRef");
		       }
		}
		#endregion;

		#region GridAreaRectChangedRef
		private string _gridAreaRectChanged;

		[ClientName("gridAreaRectChangedRef")]
		[NativeProperty()]
		public string GridAreaRectChangedRef {
		    get { return _gridAreaRectChanged; }
		    set {
				_gridAreaRectChanged = value;
                MarkDirty("GridAreaRectChangedRef");
		       }
		}
		#endregion;

		#region SelectedSeriesItemsChangedRef
		/// <summary>
		/// Setting SelectedSeriesItems does not touch this string, and setting this string does not
		/// touch the array.
		/// </summary>
		private string _selectedSeriesItemsChanged;

		[ClientName("selectedSeriesItemsChangedRef")]
		[NativeProperty()]
		public string SelectedSeriesItemsChangedRef {
		    get { return _selectedSeriesItemsChanged; }
		    set {
				_selectedSeriesItemsChanged = value;
                MarkDirty("SelectedSeriesItemsChangedRef");
		       }
		}
		#endregion;

		#region FocusedSeriesItemsChangedRef
		/// <summary>
		/// The focus counterpart of SelectedSeriesItemsChangedRef, with its own field and name.
		/// </summary>
		private string _focusedSeriesItemsChanged;

		[ClientName("focusedSeriesItemsChangedRef")]
		[NativeProperty()]
		public string FocusedSeriesItemsChangedRef {
		    get { return _focusedSeriesItemsChanged; }
		    set {
				_focusedSeriesItemsChanged = value;
                MarkDirty("FocusedSeriesItemsChangedRef");
		       }
		}
		#endregion;

		#region RefreshCompletedRef
		private string _refreshCompleted;

		[ClientName("refreshCompletedRef")]
		[NativeProperty()]
		public string RefreshCompletedRef {
		    get { return _refreshCompleted; }
		    set {
				_refreshCompleted = value;
                MarkDirty("RefreshCompletedRef");
		       }
		}
		#endregion;

		#region ImageCapturedRef
		/// <summary>
		/// Last property with ClientName and NativeProperty; the ones after it have neither
		/// attribute.
		/// </summary>
		private string _imageCaptured;

		[ClientName("imageCapturedRef")]
		[NativeProperty()]
		public string ImageCapturedRef {
		    get { return _imageCaptured; }
		    set {
				_imageCaptured = value;
                MarkDirty("ImageCapturedRef");
		       }
		}
		#endregion;

		#region Background
		/// <summary>
		/// Has no ClientName attribute, unlike PlotAreaBackground above, yet the setter still
		/// reports "Background" through MarkDirty in the same way.
		/// </summary>
		private string _background;

		public string Background {
		    get { return _background; }
		    set {
				_background = value;
                MarkDirty("Background");
		       }
		}
		#endregion;

		#region TitleFontFamily
		/// <summary>
		/// Font settings for the title start here, none of them with a ClientName; they are stored
		/// apart from TitleTextStyle.
		/// </summary>
		private string _titleFontFamily;

		public string TitleFontFamily {
		    get { return _titleFontFamily; }
		    set {
				_titleFontFamily = value;
                MarkDirty("TitleFontFamily");
		       }
		}
		#endregion;

		#region TitleFontSize
		/// <summary>
		/// A double defaulting to 0.0 with no lower bound applied.
		/// </summary>
		private double _titleFontSize;

		public double TitleFontSize {
		    get { return _titleFontSize; }
		    set {
				_titleFontSize = value;
                MarkDirty("TitleFontSize");
		       }
		}
		#endregion;

		#region TitleFontWeight
		private string _titleFontWeight;

		public string TitleFontWeight {
		    get { return _titleFontWeight; }
		    set {
				_titleFontWeight = value;
                MarkDirty("TitleFontWeight");
		       }
		}
		#endregion;

		#region TitleFontStyle
		private string _titleFontStyle;

		public string TitleFontStyle {
		    get { return _titleFontStyle; }
		    set {
				_titleFontStyle = value;
                MarkDirty("TitleFontStyle");
		       }
		}
		#endregion;

		#region SubtitleFontFamily
		/// <summary>
		/// The subtitle font fields mirror the four title font fields but are stored separately.
		/// </summary>
		private string _subtitleFontFamily;

		public string SubtitleFontFamily {
		    get { return _subtitleFontFamily; }
		    set {
				_subtitleFontFamily = value;
                MarkDirty("SubtitleFontFamily");
		       }
		}
		#endregion;

		#region SubtitleFontSize
		private double _subtitleFontSize;

		public double SubtitleFontSize {
		    get { return _subtitleFontSize; }
		    set {
				_subtitleFontSize = value;
                MarkDirty("SubtitleFontSize");
		       }
		}
		#endregion;

		#region SubtitleFontWeight
		private string _subtitleFontWeight;

		public string SubtitleFontWeight {
		    get { return _subtitleFontWeight; }
		    set {
				_subtitleFontWeight = value;
                MarkDirty("SubtitleFontWeight");
		       }
		}
		#endregion;

		#region SubtitleFontStyle
		private string _subtitleFontStyle;

		public string SubtitleFontStyle {
		    get { return _subtitleFontStyle; }
		    set {
				_subtitleFontStyle = value;
                MarkDirty("SubtitleFontStyle");
		       }
		}
		#endregion;

		#region SynchronizeHorizontally
		/// <summary>
		/// Stored and marked independently of SynchronizeVertically and SyncChannel.
		/// </summary>
		private bool _synchronizeHorizontally;

		public bool SynchronizeHorizontally {
		    get { return _synchronizeHorizontally; }
		    set {
				_synchronizeHorizontally = value;
                MarkDirty("SynchronizeHorizontally");
		       }
		}
		#endregion;

		#region SynchronizeVertically
		/// <summary>
		/// Kept apart from SynchronizeHorizontally; it is the last property, and like the others it
		/// is only stored and marked.
		/// </summary>
		private string _synchronizeVertically;

		public string SynchronizeVertically {
		    get { return _synchronizeVertically; }
		    set {
				_synchronizeVertically = value;
                MarkDirty("SynchronizeVertically");
		       }
		}
		#endregion;

	}
}
