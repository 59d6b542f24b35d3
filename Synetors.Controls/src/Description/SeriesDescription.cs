/*
 * Keeps a chart series' settings as plain stored values. Most public properties (every one except
 * Type) pair a private field with a setter that stores the new value and then passes the
 * property's own name to MarkDirty, which is inherited from Description. Nothing here validates,
 * clamps or derives anything. Plain and Actual-prefixed variants, general and In/Out variants, and
 * value and flag pairs are all separate fields, so setting one never changes another. Every
 * settable property except Title also carries a ClientName attribute holding its camel-cased name.
 * The constructor is empty and the class is abstract, so only subclasses are created, and their
 * fields start at language defaults.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Base class for series descriptions.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public abstract class SeriesDescription : Description
    {
        #region Fields
        /// <summary>
        /// All fields are private and are read or written only by their own property's accessors.
        /// Subclasses therefore change state only through the setters, and every such change
        /// reaches MarkDirty. Because the constructor is empty, strings and arrays start as null,
        /// numbers as 0 and flags as false until a setter runs.
        /// </summary>
        private string _dataLegendGroup;
        private string _highlightedValuesDataLegendGroup;
        /// <summary>
        /// Holds whatever array reference the setter receives, not a copy. The caller and this
        /// object share the same elements from then on.
        /// </summary>
        private Synetors.Controls.Description.SeriesLayerPropertyOverlayDescription[] _highlightedValuesExtraPropertyOverlays;
        private string _dataSourceRef;
        private string _highlightedDataSourceRef;
        private string _legendRef;
        private string _legendItemVisibility;
        private string _legendItemBadgeTemplateRef;
        private string _actualLegendItemBadgeTemplateRef;
        private string _actualLegendItemBadgeOutline;
        private string _actualLegendItemBadgeBrush;
        private string _legendItemBadgeShape;
        private string _legendItemBadgeMode;
        private string _legendItemTemplateRef;
        private string _discreteLegendItemTemplateRef;
        /// <summary>
        /// Starts at 0, so a series that was never given an index cannot be told apart from one
        /// explicitly set to 0.
        /// </summary>
        private int _index;
        private string _transitionEasingFunctionRef;
        private string _transitionInEasingFunctionRef;
        private string _transitionOutEasingFunctionRef;
        /// <summary>
        /// A plain int with no unit conversion and no lower bound. It is kept apart from the In and
        /// Out duration fields further down.
        /// </summary>
        private int _transitionDuration;
        private double _actualResolution;
        private double _resolution;
        private double _visibleRangeMarginTop;
        private double _visibleRangeMarginBottom;
        private double _visibleRangeMarginLeft;
        private double _visibleRangeMarginRight;
        private string _highlightedTitleSuffix;
        private string _highlightedLegendItemVisibility;
        private string _brush;
        private string _actualBrush;
        private string _selectionBrush;
        private string _focusBrush;
        private string _actualSelectionBrush;
        private string _actualFocusBrush;
        private string _safeActualBrush;
        private string _outline;
        private string _actualOutline;
        private string _lineJoin;
        private string _highlightedValuesDisplayMode;
        private bool _shouldAnimateOnDataSourceSwap;
        private double _thickness;
        private double _actualThickness;
        /// <summary>
        /// Null until assigned. A null value and an empty array are stored as two distinct values,
        /// and nothing here turns one into the other.
        /// </summary>
        private double[] _dashArray;
        private double _selectionThickness;
        private string _actualHighlightingMode;
        private string _actualSelectionMode;
        private string _actualFocusMode;
        private double _actualHighlightedValuesFadeOpacity;
        private double _highlightedValuesFadeOpacity;
        private double _actualHighlightingFadeOpacity;
        private double _highlightingFadeOpacity;
        private bool _isActualLegendFinancial;
        private bool _isComponentHighlightingModeIgnored;
        private bool _isHighlightingEnabled;
        private bool _useItemWiseColors;
        private bool _shouldShiftOpacityForSafeActualBrush;
        private bool _shouldRemoveHighlightedDataOnLayerHidden;
        private bool _shouldHideAutoCallouts;
        private bool _isDropShadowEnabled;
        private double _shadowBlur;
        private string _shadowColor;
        private bool _useSingleShadow;
        private double _shadowOffsetX;
        private double _shadowOffsetY;
        private double _areaFillOpacity;
        private double _actualAreaFillOpacity;
        private double _markerFillOpacity;
        private double _actualMarkerFillOpacity;
        private bool _isDefaultToolTipSelected;
        private bool _showDefaultTooltip;
        private bool _attachTooltipToRoot;
        private string _visibleRangeMode;
        private string _outlineMode;
        private int _transitionInDuration;
        private int _transitionOutDuration;
        private string _transitionInSpeedType;
        private string _transitionOutSpeedType;
        private string _lineCap;
        private string _autoCalloutLabelFormat;
        private Synetors.Controls.Description.FormatSpecifierDescription[] _autoCalloutLabelFormatSpecifiers;
        private string _autoCalloutValueLabelFormat;
        private Synetors.Controls.Description.FormatSpecifierDescription[] _autoCalloutValueLabelFormatSpecifiers;
        private bool _mouseOverEnabled;
        private string _coercionMethodsRef;
        private bool _expectFunctions;
        private string _hitTestMode;
        private string _actualHitTestMode;
        private double _finalValue;
        private double _percentChange;
        /// <summary>
        /// Layers and ActualLayers each keep their own array reference. The same array can be
        /// stored in both, and then both properties share its elements.
        /// </summary>
        private Synetors.Controls.Description.SeriesLayerDescription[] _layers;
        private Synetors.Controls.Description.SeriesLayerDescription[] _actualLayers;
        private double _opacity;
        private string _visibility;
        /// <summary>
        /// Backs TransitionOutCompletedRef even though this field's name lacks the Ref suffix. The
        /// setter's dirty key is the property name, not this field name.
        /// </summary>
        private string _transitionOutCompleted;
        /// <summary>
        /// Backs RenderRequestedRef despite the shorter field name. As with the field above,
        /// MarkDirty receives the property name with its Ref suffix.
        /// </summary>
        private string _renderRequested;
        private string _tooltipTemplateRef;
        private string _title;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Does nothing, so every field keeps its language default. These starting defaults are
        /// never reported to MarkDirty, because only a setter call reports a name.
        /// </summary>
        public SeriesDescription()
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Read-only and virtual, returning a fixed string, with no backing field and no ClientName
        /// attribute. It never calls MarkDirty, so a subclass override changes the reported value
        /// without any dirty tracking. A subclass that does not override it reports the string
        /// shown here.
        /// </summary>
        public virtual string Type { get { return "Series"; } }

        #region DataLegendGroup Property
        /// <summary>
        /// Returns/sets the data legend group associated with this series.
        /// </summary>
        [ClientName("dataLegendGroup")]
        public string DataLegendGroup
        {
            // Returns the stored reference as is. It is null until the setter has run, with no
            // fallback to HighlightedValuesDataLegendGroup or any other property.
            get
            {
                return this._dataLegendGroup;
            }
            set
            {
                // The field is written before MarkDirty runs, so anything MarkDirty reads through
                // this property already sees the new value. Swapping these two lines would expose
                // the old value instead.
                this._dataLegendGroup = value;
                // Passes the C# property name, not the camel-cased ClientName string. The setter
                // never compares old and new values, so assigning the same group twice calls
                // MarkDirty both times.
                this.MarkDirty("DataLegendGroup");
            }
        }
        #endregion // DataLegendGroup

        #region HighlightedValuesDataLegendGroup Property
        /// <summary>
        /// Returns/sets the highlighted values data legend group associated with this series.
        /// </summary>
        [ClientName("highlightedValuesDataLegendGroup")]
        public string HighlightedValuesDataLegendGroup
        {
            get
            {
                return this._highlightedValuesDataLegendGroup;
            }
            set
            {
                // Separate from DataLegendGroup. Assigning this leaves that property's field
                // untouched, and it reports only its own name to MarkDirty.
                this._highlightedValuesDataLegendGroup = value;
                this.MarkDirty("HighlightedValuesDataLegendGroup");
            }
        }
        #endregion // HighlightedValuesDataLegendGroup

        #region HighlightedValuesExtraPropertyOverlays Property
        /// <summary>
        /// As with Layers, ActualLayers and the callout specifier arrays, editing an element inside
        /// the stored array bypasses this setter. MarkDirty is called only when a whole new array,
        /// or null, is assigned.
        /// </summary>
        [ClientName("highlightedValuesExtraPropertyOverlays")]
        public Synetors.Controls.Description.SeriesLayerPropertyOverlayDescription[] HighlightedValuesExtraPropertyOverlays
        {
            get
            {
                return this._highlightedValuesExtraPropertyOverlays;
            }
            set
            {
                // Stores the caller's array reference directly. Later changes the caller makes to
                // that array show through this getter without any dirty call.
                this._highlightedValuesExtraPropertyOverlays = value;
                this.MarkDirty("HighlightedValuesExtraPropertyOverlays");
            }
        }
        #endregion // HighlightedValuesExtraPropertyOverlays

        #region DataSourceRef Property
        /// <summary>
        /// Returns/sets the data source ref.
        /// </summary>
        [ClientName("dataSourceRef")]
        public string DataSourceRef
        {
            // Returns only a reference string. Nothing here resolves it to data or checks that it
            // names anything.
            get
            {
                return this._dataSourceRef;
            }
            set
            {
                // Accepts any string, null included, and stores it unchanged before reporting
                // DataSourceRef.
                this._dataSourceRef = value;
                this.MarkDirty("DataSourceRef");
            }
        }
        #endregion // DataSourceRef

        #region HighlightedDataSourceRef Property
        /// <summary>
        /// Returns/sets the highlighted data source ref.
        /// </summary>
        [ClientName("highlightedDataSourceRef")]
        public string HighlightedDataSourceRef
        {
            get
            {
                return this._highlightedDataSourceRef;
            }
            set
            {
                // Kept apart from DataSourceRef. Both may hold the same string, and each still
                // records its own dirty name when set.
                this._highlightedDataSourceRef = value;
                this.MarkDirty("HighlightedDataSourceRef");
            }
        }
        #endregion // HighlightedDataSourceRef

        #region LegendRef Property
        /// <summary>
        /// Like the other Ref-suffixed strings, a plain value with no lookup. The ClientName key
        /// starts lowercase while MarkDirty receives LegendRef.
        /// </summary>
        [ClientName("legendRef")]
        public string LegendRef
        {
            get
            {
                return this._legendRef;
            }
            set
            {
                this._legendRef = value;
                this.MarkDirty("LegendRef");
            }
        }
        #endregion // LegendRef

        #region LegendItemVisibility Property
        /// <summary>
        /// A string rather than a bool or enum, so any text is accepted and stored unchanged.
        /// HighlightedLegendItemVisibility is not affected by it.
        /// </summary>
        [ClientName("legendItemVisibility")]
        public string LegendItemVisibility
        {
            get
            {
                return this._legendItemVisibility;
            }
            set
            {
                this._legendItemVisibility = value;
                this.MarkDirty("LegendItemVisibility");
            }
        }
        #endregion // LegendItemVisibility

        #region LegendItemBadgeTemplateRef Property
        /// <summary>
        /// Assigning this does not update ActualLegendItemBadgeTemplateRef. The two have separate
        /// fields and dirty names, so code that wants both changed must set both.
        /// </summary>
        [ClientName("legendItemBadgeTemplateRef")]
        public string LegendItemBadgeTemplateRef
        {
            get
            {
                return this._legendItemBadgeTemplateRef;
            }
            set
            {
                this._legendItemBadgeTemplateRef = value;
                this.MarkDirty("LegendItemBadgeTemplateRef");
            }
        }
        #endregion // LegendItemBadgeTemplateRef

        #region ActualLegendItemBadgeTemplateRef Property
        /// <summary>
        /// Writable directly, like every Actual-prefixed property in this class. Nothing here
        /// computes it from LegendItemBadgeTemplateRef.
        /// </summary>
        [ClientName("actualLegendItemBadgeTemplateRef")]
        public string ActualLegendItemBadgeTemplateRef
        {
            get
            {
                return this._actualLegendItemBadgeTemplateRef;
            }
            set
            {
                this._actualLegendItemBadgeTemplateRef = value;
                this.MarkDirty("ActualLegendItemBadgeTemplateRef");
            }
        }
        #endregion // ActualLegendItemBadgeTemplateRef

        #region ActualLegendItemBadgeOutline Property
        /// <summary>
        /// Nothing in this class derives this from Outline or ActualOutline. It holds exactly what
        /// was last assigned.
        /// </summary>
        [ClientName("actualLegendItemBadgeOutline")]
        public string ActualLegendItemBadgeOutline
        {
            get
            {
                return this._actualLegendItemBadgeOutline;
            }
            set
            {
                this._actualLegendItemBadgeOutline = value;
                this.MarkDirty("ActualLegendItemBadgeOutline");
            }
        }
        #endregion // ActualLegendItemBadgeOutline

        #region ActualLegendItemBadgeBrush Property
        /// <summary>
        /// Stored independently of Brush, ActualBrush and SafeActualBrush. Setting any of those
        /// leaves this one as it was.
        /// </summary>
        [ClientName("actualLegendItemBadgeBrush")]
        public string ActualLegendItemBadgeBrush
        {
            get
            {
                return this._actualLegendItemBadgeBrush;
            }
            set
            {
                this._actualLegendItemBadgeBrush = value;
                this.MarkDirty("ActualLegendItemBadgeBrush");
            }
        }
        #endregion // ActualLegendItemBadgeBrush

        #region LegendItemBadgeShape Property
        /// <summary>
        /// Any text is stored as given. The setter neither checks it against a fixed list nor
        /// reacts to LegendItemBadgeMode.
        /// </summary>
        [ClientName("legendItemBadgeShape")]
        public string LegendItemBadgeShape
        {
            get
            {
                return this._legendItemBadgeShape;
            }
            set
            {
                this._legendItemBadgeShape = value;
                this.MarkDirty("LegendItemBadgeShape");
            }
        }
        #endregion // LegendItemBadgeShape

        #region LegendItemBadgeMode Property
        /// <summary>
        /// Independent of LegendItemBadgeShape and the badge template refs. Each keeps its own
        /// field and dirty name.
        /// </summary>
        [ClientName("legendItemBadgeMode")]
        public string LegendItemBadgeMode
        {
            get
            {
                return this._legendItemBadgeMode;
            }
            set
            {
                this._legendItemBadgeMode = value;
                this.MarkDirty("LegendItemBadgeMode");
            }
        }
        #endregion // LegendItemBadgeMode

        #region LegendItemTemplateRef Property
        /// <summary>
        /// Nothing here chooses between this and DiscreteLegendItemTemplateRef. Both can hold
        /// values at once.
        /// </summary>
        [ClientName("legendItemTemplateRef")]
        public string LegendItemTemplateRef
        {
            get
            {
                return this._legendItemTemplateRef;
            }
            set
            {
                this._legendItemTemplateRef = value;
                this.MarkDirty("LegendItemTemplateRef");
            }
        }
        #endregion // LegendItemTemplateRef

        #region DiscreteLegendItemTemplateRef Property
        /// <summary>
        /// Has its own field and dirty key. Setting LegendItemTemplateRef leaves this one null on a
        /// fresh instance.
        /// </summary>
        [ClientName("discreteLegendItemTemplateRef")]
        public string DiscreteLegendItemTemplateRef
        {
            get
            {
                return this._discreteLegendItemTemplateRef;
            }
            set
            {
                this._discreteLegendItemTemplateRef = value;
                this.MarkDirty("DiscreteLegendItemTemplateRef");
            }
        }
        #endregion // DiscreteLegendItemTemplateRef

        #region Index Property
        /// <summary>
        /// Returns/sets the order index of this series.
        /// </summary>
        [ClientName("index")]
        public int Index
        {
            // Negative values are stored as well. No ordering or uniqueness check against other
            // series happens in this class.
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
                this.MarkDirty("Index");
            }
        }
        #endregion // Index

        #region TransitionEasingFunctionRef Property
        /// <summary>
        /// The general easing ref and its In and Out variants are three separate strings. None
        /// falls back to another here, so clearing this one leaves the In and Out values as they
        /// were.
        /// </summary>
        [ClientName("transitionEasingFunctionRef")]
        public string TransitionEasingFunctionRef
        {
            get
            {
                return this._transitionEasingFunctionRef;
            }
            set
            {
                this._transitionEasingFunctionRef = value;
                this.MarkDirty("TransitionEasingFunctionRef");
            }
        }
        #endregion // TransitionEasingFunctionRef

        #region TransitionInEasingFunctionRef Property
        /// <summary>
        /// Setting this does not change TransitionEasingFunctionRef or
        /// TransitionOutEasingFunctionRef.
        /// </summary>
        [ClientName("transitionInEasingFunctionRef")]
        public string TransitionInEasingFunctionRef
        {
            get
            {
                return this._transitionInEasingFunctionRef;
            }
            set
            {
                this._transitionInEasingFunctionRef = value;
                this.MarkDirty("TransitionInEasingFunctionRef");
            }
        }
        #endregion // TransitionInEasingFunctionRef

        #region TransitionOutEasingFunctionRef Property
        /// <summary>
        /// Stored apart from the other two easing refs. Its setter reports only its own name.
        /// </summary>
        [ClientName("transitionOutEasingFunctionRef")]
        public string TransitionOutEasingFunctionRef
        {
            get
            {
                return this._transitionOutEasingFunctionRef;
            }
            set
            {
                this._transitionOutEasingFunctionRef = value;
                this.MarkDirty("TransitionOutEasingFunctionRef");
            }
        }
        #endregion // TransitionOutEasingFunctionRef

        #region TransitionDuration Property
        /// <summary>
        /// Zero is both the default and a value a caller may set, and reading this property cannot
        /// tell the two apart.
        /// </summary>
        [ClientName("transitionDuration")]
        public int TransitionDuration
        {
            get
            {
                return this._transitionDuration;
            }
            set
            {
                // Setting TransitionDuration to 500 on a new instance leaves TransitionInDuration
                // and TransitionOutDuration at 0, because nothing copies the value across.
                this._transitionDuration = value;
                this.MarkDirty("TransitionDuration");
            }
        }
        #endregion // TransitionDuration

        #region ActualResolution Property
        /// <summary>
        /// Returns/sets the actual resolution.
        /// </summary>
        [ClientName("actualResolution")]
        public double ActualResolution
        {
            // Not derived from Resolution. On a new instance, after Resolution is set to 2,
            // ActualResolution still reads 0 until it is assigned itself.
            get
            {
                return this._actualResolution;
            }
            set
            {
                this._actualResolution = value;
                this.MarkDirty("ActualResolution");
            }
        }
        #endregion // ActualResolution

        #region Resolution Property
        /// <summary>
        /// Returns/sets the resolution.
        /// </summary>
        [ClientName("resolution")]
        public double Resolution
        {
            // Any double is accepted, including 0, negatives and NaN. Nothing here constrains the
            // value.
            get
            {
                return this._resolution;
            }
            set
            {
                this._resolution = value;
                this.MarkDirty("Resolution");
            }
        }
        #endregion // Resolution

        #region VisibleRangeMarginTop Property
        /// <summary>
        /// Returns/sets the size of the margin to add at top of the visible area for data-related calculations.
        /// </summary>
        [ClientName("visibleRangeMarginTop")]
        public double VisibleRangeMarginTop
        {
            // The four margins are separate doubles with no clamping. A negative or NaN value is
            // stored and marked dirty like any other.
            get
            {
                return this._visibleRangeMarginTop;
            }
            set
            {
                // Changing the top margin leaves the bottom, left and right margins as they were.
                // Each setter reports only its own name.
                this._visibleRangeMarginTop = value;
                this.MarkDirty("VisibleRangeMarginTop");
            }
        }
        #endregion // VisibleRangeMarginTop

        #region VisibleRangeMarginBottom Property
        /// <summary>
        /// Returns/sets the size of the margin to add at bottom of the visible area for data-related calculations.
        /// </summary>
        [ClientName("visibleRangeMarginBottom")]
        public double VisibleRangeMarginBottom
        {
            get
            {
                return this._visibleRangeMarginBottom;
            }
            set
            {
                // Independent of the top margin. Setting both to 10 needs two separate assignments
                // and produces two dirty calls.
                this._visibleRangeMarginBottom = value;
                this.MarkDirty("VisibleRangeMarginBottom");
            }
        }
        #endregion // VisibleRangeMarginBottom

        #region VisibleRangeMarginLeft Property
        /// <summary>
        /// Returns/sets the size of the margin to add at left of the visible area for data-related calculations.
        /// </summary>
        [ClientName("visibleRangeMarginLeft")]
        public double VisibleRangeMarginLeft
        {
            get
            {
                return this._visibleRangeMarginLeft;
            }
            set
            {
                // Like the other margins, stored exactly as given, with no link to the visible
                // range mode.
                this._visibleRangeMarginLeft = value;
                this.MarkDirty("VisibleRangeMarginLeft");
            }
        }
        #endregion // VisibleRangeMarginLeft

        #region VisibleRangeMarginRight Property
        /// <summary>
        /// Returns/sets the size of the margin to add at right of the visible area for data-related calculations.
        /// </summary>
        [ClientName("visibleRangeMarginRight")]
        public double VisibleRangeMarginRight
        {
            get
            {
                return this._visibleRangeMarginRight;
            }
            set
            {
                // Right and left are not mirrored. Setting this does not change
                // VisibleRangeMarginLeft.
                this._visibleRangeMarginRight = value;
                this.MarkDirty("VisibleRangeMarginRight");
            }
        }
        #endregion // VisibleRangeMarginRight

        #region HighlightedTitleSuffix Property
        /// <summary>
        /// Returns/sets the highlighted title suffix.
        /// </summary>
        [ClientName("highlightedTitleSuffix")]
        public string HighlightedTitleSuffix
        {
            // Stored on its own. Nothing here appends it to Title, which keeps exactly the value
            // assigned to it.
            get
            {
                return this._highlightedTitleSuffix;
            }
            set
            {
                this._highlightedTitleSuffix = value;
                this.MarkDirty("HighlightedTitleSuffix");
            }
        }
        #endregion // HighlightedTitleSuffix

        #region HighlightedLegendItemVisibility Property
        /// <summary>
        /// Separate from LegendItemVisibility. Each holds its own text, and setting one does not
        /// report the other as dirty.
        /// </summary>
        [ClientName("highlightedLegendItemVisibility")]
        public string HighlightedLegendItemVisibility
        {
            get
            {
                return this._highlightedLegendItemVisibility;
            }
            set
            {
                this._highlightedLegendItemVisibility = value;
                this.MarkDirty("HighlightedLegendItemVisibility");
            }
        }
        #endregion // HighlightedLegendItemVisibility

        #region Brush Property
        /// <summary>
        /// Brush, ActualBrush and SafeActualBrush each hold their own string. Setting Brush on a
        /// fresh instance leaves the other two null.
        /// </summary>
        [ClientName("brush")]
        public string Brush
        {
            get
            {
                return this._brush;
            }
            set
            {
                this._brush = value;
                this.MarkDirty("Brush");
            }
        }
        #endregion // Brush

        #region ActualBrush Property
        /// <summary>
        /// Writable directly. Nothing in this class fills it from Brush.
        /// </summary>
        [ClientName("actualBrush")]
        public string ActualBrush
        {
            get
            {
                return this._actualBrush;
            }
            set
            {
                this._actualBrush = value;
                this.MarkDirty("ActualBrush");
            }
        }
        #endregion // ActualBrush

        #region SelectionBrush Property
        /// <summary>
        /// Stored apart from ActualSelectionBrush and from Brush. None of them is copied into this
        /// one.
        /// </summary>
        [ClientName("selectionBrush")]
        public string SelectionBrush
        {
            get
            {
                return this._selectionBrush;
            }
            set
            {
                this._selectionBrush = value;
                this.MarkDirty("SelectionBrush");
            }
        }
        #endregion // SelectionBrush

        #region FocusBrush Property
        /// <summary>
        /// Independent of SelectionBrush and ActualFocusBrush. Each setter reports only its own
        /// name.
        /// </summary>
        [ClientName("focusBrush")]
        public string FocusBrush
        {
            get
            {
                return this._focusBrush;
            }
            set
            {
                this._focusBrush = value;
                this.MarkDirty("FocusBrush");
            }
        }
        #endregion // FocusBrush

        #region ActualSelectionBrush Property
        /// <summary>
        /// Not computed from SelectionBrush here. It reads null until assigned itself.
        /// </summary>
        [ClientName("actualSelectionBrush")]
        public string ActualSelectionBrush
        {
            get
            {
                return this._actualSelectionBrush;
            }
            set
            {
                this._actualSelectionBrush = value;
                this.MarkDirty("ActualSelectionBrush");
            }
        }
        #endregion // ActualSelectionBrush

        #region ActualFocusBrush Property
        /// <summary>
        /// Holds only what was last assigned to it. FocusBrush does not feed it.
        /// </summary>
        [ClientName("actualFocusBrush")]
        public string ActualFocusBrush
        {
            get
            {
                return this._actualFocusBrush;
            }
            set
            {
                this._actualFocusBrush = value;
                this.MarkDirty("ActualFocusBrush");
            }
        }
        #endregion // ActualFocusBrush

        #region SafeActualBrush Property
        /// <summary>
        /// Stored alongside ShouldShiftOpacityForSafeActualBrush, but nothing here applies that
        /// flag to this value.
        /// </summary>
        [ClientName("safeActualBrush")]
        public string SafeActualBrush
        {
            get
            {
                return this._safeActualBrush;
            }
            set
            {
                this._safeActualBrush = value;
                this.MarkDirty("SafeActualBrush");
            }
        }
        #endregion // SafeActualBrush

        #region Outline Property
        /// <summary>
        /// Outline and ActualOutline have separate fields. Setting Outline leaves ActualOutline
        /// unchanged.
        /// </summary>
        [ClientName("outline")]
        public string Outline
        {
            get
            {
                return this._outline;
            }
            set
            {
                this._outline = value;
                this.MarkDirty("Outline");
            }
        }
        #endregion // Outline

        #region ActualOutline Property
        /// <summary>
        /// Assigned directly by callers. This class never derives it from Outline or OutlineMode.
        /// </summary>
        [ClientName("actualOutline")]
        public string ActualOutline
        {
            get
            {
                return this._actualOutline;
            }
            set
            {
                this._actualOutline = value;
                this.MarkDirty("ActualOutline");
            }
        }
        #endregion // ActualOutline

        #region LineJoin Property
        /// <summary>
        /// Any string is accepted. The setter does not check it against a fixed set of join names.
        /// </summary>
        [ClientName("lineJoin")]
        public string LineJoin
        {
            get
            {
                return this._lineJoin;
            }
            set
            {
                this._lineJoin = value;
                this.MarkDirty("LineJoin");
            }
        }
        #endregion // LineJoin

        #region HighlightedValuesDisplayMode Property
        /// <summary>
        /// Returns/sets the highlighted values display mode.
        /// </summary>
        [ClientName("highlightedValuesDisplayMode")]
        public string HighlightedValuesDisplayMode
        {
            // A free-form string with no effect on HighlightedDataSourceRef or the highlighted
            // legend group within this class.
            get
            {
                return this._highlightedValuesDisplayMode;
            }
            set
            {
                this._highlightedValuesDisplayMode = value;
                this.MarkDirty("HighlightedValuesDisplayMode");
            }
        }
        #endregion // HighlightedValuesDisplayMode

        #region ShouldAnimateOnDataSourceSwap Property
        /// <summary>
        /// Only a flag. Assigning DataSourceRef neither reads nor changes it.
        /// </summary>
        [ClientName("shouldAnimateOnDataSourceSwap")]
        public bool ShouldAnimateOnDataSourceSwap
        {
            get
            {
                return this._shouldAnimateOnDataSourceSwap;
            }
            set
            {
                this._shouldAnimateOnDataSourceSwap = value;
                this.MarkDirty("ShouldAnimateOnDataSourceSwap");
            }
        }
        #endregion // ShouldAnimateOnDataSourceSwap

        #region Thickness Property
        /// <summary>
        /// Thickness, ActualThickness and SelectionThickness are three separate doubles. Setting
        /// Thickness to 3 leaves the other two at 0 on a new instance.
        /// </summary>
        [ClientName("thickness")]
        public double Thickness
        {
            get
            {
                return this._thickness;
            }
            set
            {
                this._thickness = value;
                this.MarkDirty("Thickness");
            }
        }
        #endregion // Thickness

        #region ActualThickness Property
        /// <summary>
        /// Not derived from Thickness here, and negatives or NaN are stored unchanged.
        /// </summary>
        [ClientName("actualThickness")]
        public double ActualThickness
        {
            get
            {
                return this._actualThickness;
            }
            set
            {
                this._actualThickness = value;
                this.MarkDirty("ActualThickness");
            }
        }
        #endregion // ActualThickness

        #region DashArray Property
        /// <summary>
        /// The stored reference is returned directly, so a caller editing its elements changes what
        /// later reads return without any call to MarkDirty.
        /// </summary>
        [ClientName("dashArray")]
        public double[] DashArray
        {
            get
            {
                return this._dashArray;
            }
            set
            {
                // Assigning null clears the dash pattern reference and still calls MarkDirty with
                // DashArray.
                this._dashArray = value;
                this.MarkDirty("DashArray");
            }
        }
        #endregion // DashArray

        #region SelectionThickness Property
        /// <summary>
        /// Kept apart from Thickness and ActualThickness, with no minimum enforced.
        /// </summary>
        [ClientName("selectionThickness")]
        public double SelectionThickness
        {
            get
            {
                return this._selectionThickness;
            }
            set
            {
                this._selectionThickness = value;
                this.MarkDirty("SelectionThickness");
            }
        }
        #endregion // SelectionThickness

        #region ActualHighlightingMode Property
        /// <summary>
        /// Written directly, like the other Actual-prefixed modes. Nothing here computes it from
        /// IsHighlightingEnabled or IsComponentHighlightingModeIgnored.
        /// </summary>
        [ClientName("actualHighlightingMode")]
        public string ActualHighlightingMode
        {
            get
            {
                return this._actualHighlightingMode;
            }
            set
            {
                this._actualHighlightingMode = value;
                this.MarkDirty("ActualHighlightingMode");
            }
        }
        #endregion // ActualHighlightingMode

        #region ActualSelectionMode Property
        /// <summary>
        /// Stored on its own. Setting it does not touch ActualHighlightingMode or ActualFocusMode.
        /// </summary>
        [ClientName("actualSelectionMode")]
        public string ActualSelectionMode
        {
            get
            {
                return this._actualSelectionMode;
            }
            set
            {
                this._actualSelectionMode = value;
                this.MarkDirty("ActualSelectionMode");
            }
        }
        #endregion // ActualSelectionMode

        #region ActualFocusMode Property
        /// <summary>
        /// Independent of the other two Actual-prefixed modes, each with its own field and dirty
        /// name.
        /// </summary>
        [ClientName("actualFocusMode")]
        public string ActualFocusMode
        {
            get
            {
                return this._actualFocusMode;
            }
            set
            {
                this._actualFocusMode = value;
                this.MarkDirty("ActualFocusMode");
            }
        }
        #endregion // ActualFocusMode

        #region ActualHighlightedValuesFadeOpacity Property
        /// <summary>
        /// This property, HighlightedValuesFadeOpacity, HighlightingFadeOpacity and
        /// ActualHighlightingFadeOpacity are four separate doubles. None is derived from another,
        /// and none is clamped to any range.
        /// </summary>
        [ClientName("actualHighlightedValuesFadeOpacity")]
        public double ActualHighlightedValuesFadeOpacity
        {
            get
            {
                return this._actualHighlightedValuesFadeOpacity;
            }
            set
            {
                this._actualHighlightedValuesFadeOpacity = value;
                this.MarkDirty("ActualHighlightedValuesFadeOpacity");
            }
        }
        #endregion // ActualHighlightedValuesFadeOpacity

        #region HighlightedValuesFadeOpacity Property
        /// <summary>
        /// Returns/sets the highlighted values fade opacity.
        /// </summary>
        [ClientName("highlightedValuesFadeOpacity")]
        public double HighlightedValuesFadeOpacity
        {
            get
            {
                return this._highlightedValuesFadeOpacity;
            }
            set
            {
                // Setting this to 0.3 leaves ActualHighlightedValuesFadeOpacity at whatever it
                // held before, which is 0 on a new instance.
                this._highlightedValuesFadeOpacity = value;
                this.MarkDirty("HighlightedValuesFadeOpacity");
            }
        }
        #endregion // HighlightedValuesFadeOpacity

        #region ActualHighlightingFadeOpacity Property
        /// <summary>
        /// Not computed from HighlightingFadeOpacity here. It changes only when assigned directly.
        /// </summary>
        [ClientName("actualHighlightingFadeOpacity")]
        public double ActualHighlightingFadeOpacity
        {
            get
            {
                return this._actualHighlightingFadeOpacity;
            }
            set
            {
                this._actualHighlightingFadeOpacity = value;
                this.MarkDirty("ActualHighlightingFadeOpacity");
            }
        }
        #endregion // ActualHighlightingFadeOpacity

        #region HighlightingFadeOpacity Property
        /// <summary>
        /// Returns/sets the highlighting fade opacity.
        /// </summary>
        [ClientName("highlightingFadeOpacity")]
        public double HighlightingFadeOpacity
        {
            get
            {
                return this._highlightingFadeOpacity;
            }
            set
            {
                // Any double is stored as given. Values above 1 or below 0 pass through unchanged.
                this._highlightingFadeOpacity = value;
                this.MarkDirty("HighlightingFadeOpacity");
            }
        }
        #endregion // HighlightingFadeOpacity

        #region IsActualLegendFinancial Property
        /// <summary>
        /// A flag defaulting to false. Nothing in this class sets it based on other properties.
        /// </summary>
        [ClientName("isActualLegendFinancial")]
        public bool IsActualLegendFinancial
        {
            get
            {
                return this._isActualLegendFinancial;
            }
            set
            {
                this._isActualLegendFinancial = value;
                this.MarkDirty("IsActualLegendFinancial");
            }
        }
        #endregion // IsActualLegendFinancial

        #region IsComponentHighlightingModeIgnored Property
        /// <summary>
        /// A stored flag only. It does not change ActualHighlightingMode when set.
        /// </summary>
        [ClientName("isComponentHighlightingModeIgnored")]
        public bool IsComponentHighlightingModeIgnored
        {
            get
            {
                return this._isComponentHighlightingModeIgnored;
            }
            set
            {
                this._isComponentHighlightingModeIgnored = value;
                this.MarkDirty("IsComponentHighlightingModeIgnored");
            }
        }
        #endregion // IsComponentHighlightingModeIgnored

        #region IsHighlightingEnabled Property
        /// <summary>
        /// Returns/sets whether highlighting is enabled.
        /// </summary>
        [ClientName("isHighlightingEnabled")]
        public bool IsHighlightingEnabled
        {
            get
            {
                return this._isHighlightingEnabled;
            }
            set
            {
                // False by default, since the constructor never sets it. Assigning the fade
                // opacities or the highlighting modes does not turn it on.
                this._isHighlightingEnabled = value;
                this.MarkDirty("IsHighlightingEnabled");
            }
        }
        #endregion // IsHighlightingEnabled

        #region UseItemWiseColors Property
        /// <summary>
        /// A flag with no effect on Brush or ActualBrush inside this class.
        /// </summary>
        [ClientName("useItemWiseColors")]
        public bool UseItemWiseColors
        {
            get
            {
                return this._useItemWiseColors;
            }
            set
            {
                this._useItemWiseColors = value;
                this.MarkDirty("UseItemWiseColors");
            }
        }
        #endregion // UseItemWiseColors

        #region ShouldShiftOpacityForSafeActualBrush Property
        /// <summary>
        /// Defaults to false. It sits beside SafeActualBrush, but nothing here applies it to that
        /// brush or to Opacity.
        /// </summary>
        [ClientName("shouldShiftOpacityForSafeActualBrush")]
        public bool ShouldShiftOpacityForSafeActualBrush
        {
            get
            {
                return this._shouldShiftOpacityForSafeActualBrush;
            }
            set
            {
                this._shouldShiftOpacityForSafeActualBrush = value;
                this.MarkDirty("ShouldShiftOpacityForSafeActualBrush");
            }
        }
        #endregion // ShouldShiftOpacityForSafeActualBrush

        #region ShouldRemoveHighlightedDataOnLayerHidden Property
        /// <summary>
        /// A plain flag. Hiding or changing Layers does not read it within this class.
        /// </summary>
        [ClientName("shouldRemoveHighlightedDataOnLayerHidden")]
        public bool ShouldRemoveHighlightedDataOnLayerHidden
        {
            get
            {
                return this._shouldRemoveHighlightedDataOnLayerHidden;
            }
            set
            {
                this._shouldRemoveHighlightedDataOnLayerHidden = value;
                this.MarkDirty("ShouldRemoveHighlightedDataOnLayerHidden");
            }
        }
        #endregion // ShouldRemoveHighlightedDataOnLayerHidden

        #region ShouldHideAutoCallouts Property
        /// <summary>
        /// Stored independently of the auto-callout format properties further down, which keep
        /// their values whatever this flag holds.
        /// </summary>
        [ClientName("shouldHideAutoCallouts")]
        public bool ShouldHideAutoCallouts
        {
            get
            {
                return this._shouldHideAutoCallouts;
            }
            set
            {
                this._shouldHideAutoCallouts = value;
                this.MarkDirty("ShouldHideAutoCallouts");
            }
        }
        #endregion // ShouldHideAutoCallouts

        #region IsDropShadowEnabled Property
        /// <summary>
        /// The shadow settings below are stored whether this flag is true or false. None of their
        /// setters checks it.
        /// </summary>
        [ClientName("isDropShadowEnabled")]
        public bool IsDropShadowEnabled
        {
            get
            {
                return this._isDropShadowEnabled;
            }
            set
            {
                this._isDropShadowEnabled = value;
                this.MarkDirty("IsDropShadowEnabled");
            }
        }
        #endregion // IsDropShadowEnabled

        #region ShadowBlur Property
        /// <summary>
        /// Negative or NaN blur values are stored unchanged. This setter does no range check.
        /// </summary>
        [ClientName("shadowBlur")]
        public double ShadowBlur
        {
            get
            {
                return this._shadowBlur;
            }
            set
            {
                this._shadowBlur = value;
                this.MarkDirty("ShadowBlur");
            }
        }
        #endregion // ShadowBlur

        #region ShadowColor Property
        /// <summary>
        /// A free-form string. No color parsing happens here.
        /// </summary>
        [ClientName("shadowColor")]
        public string ShadowColor
        {
            get
            {
                return this._shadowColor;
            }
            set
            {
                this._shadowColor = value;
                this.MarkDirty("ShadowColor");
            }
        }
        #endregion // ShadowColor

        #region UseSingleShadow Property
        /// <summary>
        /// Independent of IsDropShadowEnabled. It may be true while shadows are disabled.
        /// </summary>
        [ClientName("useSingleShadow")]
        public bool UseSingleShadow
        {
            get
            {
                return this._useSingleShadow;
            }
            set
            {
                this._useSingleShadow = value;
                this.MarkDirty("UseSingleShadow");
            }
        }
        #endregion // UseSingleShadow

        #region ShadowOffsetX Property
        /// <summary>
        /// ShadowOffsetX and ShadowOffsetY are separate doubles. Setting X to 2 leaves Y at 0 on a
        /// new instance.
        /// </summary>
        [ClientName("shadowOffsetX")]
        public double ShadowOffsetX
        {
            get
            {
                return this._shadowOffsetX;
            }
            set
            {
                this._shadowOffsetX = value;
                this.MarkDirty("ShadowOffsetX");
            }
        }
        #endregion // ShadowOffsetX

        #region ShadowOffsetY Property
        /// <summary>
        /// Stored apart from ShadowOffsetX, with its own dirty name.
        /// </summary>
        [ClientName("shadowOffsetY")]
        public double ShadowOffsetY
        {
            get
            {
                return this._shadowOffsetY;
            }
            set
            {
                this._shadowOffsetY = value;
                this.MarkDirty("ShadowOffsetY");
            }
        }
        #endregion // ShadowOffsetY

        #region AreaFillOpacity Property
        /// <summary>
        /// Not clamped. An area fill opacity of 1.5 is stored as 1.5, and ActualAreaFillOpacity is
        /// not updated from it.
        /// </summary>
        [ClientName("areaFillOpacity")]
        public double AreaFillOpacity
        {
            get
            {
                return this._areaFillOpacity;
            }
            set
            {
                this._areaFillOpacity = value;
                this.MarkDirty("AreaFillOpacity");
            }
        }
        #endregion // AreaFillOpacity

        #region ActualAreaFillOpacity Property
        /// <summary>
        /// Holds only what was last assigned. It reads 0 on a new instance even when
        /// AreaFillOpacity has been set.
        /// </summary>
        [ClientName("actualAreaFillOpacity")]
        public double ActualAreaFillOpacity
        {
            get
            {
                return this._actualAreaFillOpacity;
            }
            set
            {
                this._actualAreaFillOpacity = value;
                this.MarkDirty("ActualAreaFillOpacity");
            }
        }
        #endregion // ActualAreaFillOpacity

        #region MarkerFillOpacity Property
        /// <summary>
        /// Separate from AreaFillOpacity and Opacity. Any double is stored unchanged.
        /// </summary>
        [ClientName("markerFillOpacity")]
        public double MarkerFillOpacity
        {
            get
            {
                return this._markerFillOpacity;
            }
            set
            {
                this._markerFillOpacity = value;
                this.MarkDirty("MarkerFillOpacity");
            }
        }
        #endregion // MarkerFillOpacity

        #region ActualMarkerFillOpacity Property
        /// <summary>
        /// Not derived from MarkerFillOpacity in this class. Assign it directly to change it.
        /// </summary>
        [ClientName("actualMarkerFillOpacity")]
        public double ActualMarkerFillOpacity
        {
            get
            {
                return this._actualMarkerFillOpacity;
            }
            set
            {
                this._actualMarkerFillOpacity = value;
                this.MarkDirty("ActualMarkerFillOpacity");
            }
        }
        #endregion // ActualMarkerFillOpacity

        #region IsDefaultToolTipSelected Property
        /// <summary>
        /// Independent of ShowDefaultTooltip. Setting one leaves the other as it was.
        /// </summary>
        [ClientName("isDefaultToolTipSelected")]
        public bool IsDefaultToolTipSelected
        {
            get
            {
                return this._isDefaultToolTipSelected;
            }
            set
            {
                this._isDefaultToolTipSelected = value;
                this.MarkDirty("IsDefaultToolTipSelected");
            }
        }
        #endregion // IsDefaultToolTipSelected

        #region ShowDefaultTooltip Property
        /// <summary>
        /// Returns/sets whether to show a tooltip.
        /// </summary>
        [ClientName("showDefaultTooltip")]
        public bool ShowDefaultTooltip
        {
            // Defaults to false because the constructor never assigns it. TooltipTemplateRef is
            // unaffected by it.
            get
            {
                return this._showDefaultTooltip;
            }
            set
            {
                this._showDefaultTooltip = value;
                this.MarkDirty("ShowDefaultTooltip");
            }
        }
        #endregion // ShowDefaultTooltip

        #region AttachTooltipToRoot Property
        /// <summary>
        /// Returns/sets whether to attach the tooltip to the document body.
        /// </summary>
        [ClientName("attachTooltipToRoot")]
        public bool AttachTooltipToRoot
        {
            // A flag stored on its own. Nothing here reads it together with ShowDefaultTooltip.
            get
            {
                return this._attachTooltipToRoot;
            }
            set
            {
                this._attachTooltipToRoot = value;
                this.MarkDirty("AttachTooltipToRoot");
            }
        }
        #endregion // AttachTooltipToRoot

        #region VisibleRangeMode Property
        /// <summary>
        /// Returns/sets the type of visible range window.
        /// </summary>
        [ClientName("visibleRangeMode")]
        public string VisibleRangeMode
        {
            // Any text is stored. The setter neither checks it against the visible range margins
            // nor changes them.
            get
            {
                return this._visibleRangeMode;
            }
            set
            {
                this._visibleRangeMode = value;
                this.MarkDirty("VisibleRangeMode");
            }
        }
        #endregion // VisibleRangeMode

        #region OutlineMode Property
        /// <summary>
        /// Kept apart from Outline and ActualOutline. Setting the mode changes neither brush
        /// string.
        /// </summary>
        [ClientName("outlineMode")]
        public string OutlineMode
        {
            get
            {
                return this._outlineMode;
            }
            set
            {
                this._outlineMode = value;
                this.MarkDirty("OutlineMode");
            }
        }
        #endregion // OutlineMode

        #region TransitionInDuration Property
        /// <summary>
        /// Separate from TransitionDuration and TransitionOutDuration. No fallback between them
        /// exists here.
        /// </summary>
        [ClientName("transitionInDuration")]
        public int TransitionInDuration
        {
            get
            {
                return this._transitionInDuration;
            }
            set
            {
                this._transitionInDuration = value;
                this.MarkDirty("TransitionInDuration");
            }
        }
        #endregion // TransitionInDuration

        #region TransitionOutDuration Property
        /// <summary>
        /// Like the other durations, an int with no unit conversion or lower bound. The default of
        /// 0 and an explicit 0 look the same.
        /// </summary>
        [ClientName("transitionOutDuration")]
        public int TransitionOutDuration
        {
            get
            {
                return this._transitionOutDuration;
            }
            set
            {
                this._transitionOutDuration = value;
                this.MarkDirty("TransitionOutDuration");
            }
        }
        #endregion // TransitionOutDuration

        #region TransitionInSpeedType Property
        /// <summary>
        /// A string stored as given, with no link to TransitionInEasingFunctionRef.
        /// </summary>
        [ClientName("transitionInSpeedType")]
        public string TransitionInSpeedType
        {
            get
            {
                return this._transitionInSpeedType;
            }
            set
            {
                this._transitionInSpeedType = value;
                this.MarkDirty("TransitionInSpeedType");
            }
        }
        #endregion // TransitionInSpeedType

        #region TransitionOutSpeedType Property
        /// <summary>
        /// Independent of TransitionInSpeedType. Each reports only its own name when set.
        /// </summary>
        [ClientName("transitionOutSpeedType")]
        public string TransitionOutSpeedType
        {
            get
            {
                return this._transitionOutSpeedType;
            }
            set
            {
                this._transitionOutSpeedType = value;
                this.MarkDirty("TransitionOutSpeedType");
            }
        }
        #endregion // TransitionOutSpeedType

        #region LineCap Property
        /// <summary>
        /// Any text is accepted. It is stored apart from LineJoin.
        /// </summary>
        [ClientName("lineCap")]
        public string LineCap
        {
            get
            {
                return this._lineCap;
            }
            set
            {
                this._lineCap = value;
                this.MarkDirty("LineCap");
            }
        }
        #endregion // LineCap

        #region AutoCalloutLabelFormat Property
        /// <summary>
        /// The label format string and its specifier array are set separately. Nothing here checks
        /// that the array matches the placeholders in the string.
        /// </summary>
        [ClientName("autoCalloutLabelFormat")]
        public string AutoCalloutLabelFormat
        {
            get
            {
                return this._autoCalloutLabelFormat;
            }
            set
            {
                this._autoCalloutLabelFormat = value;
                this.MarkDirty("AutoCalloutLabelFormat");
            }
        }
        #endregion // AutoCalloutLabelFormat

        #region AutoCalloutLabelFormatSpecifiers Property
        /// <summary>
        /// Array stored by reference. A null array stays null, and editing elements does not call
        /// MarkDirty.
        /// </summary>
        [ClientName("autoCalloutLabelFormatSpecifiers")]
        public Synetors.Controls.Description.FormatSpecifierDescription[] AutoCalloutLabelFormatSpecifiers
        {
            get
            {
                return this._autoCalloutLabelFormatSpecifiers;
            }
            set
            {
                this._autoCalloutLabelFormatSpecifiers = value;
                this.MarkDirty("AutoCalloutLabelFormatSpecifiers");
            }
        }
        #endregion // AutoCalloutLabelFormatSpecifiers

        #region AutoCalloutValueLabelFormat Property
        /// <summary>
        /// Separate from AutoCalloutLabelFormat. Changing one leaves the other and its specifiers
        /// untouched.
        /// </summary>
        [ClientName("autoCalloutValueLabelFormat")]
        public string AutoCalloutValueLabelFormat
        {
            get
            {
                return this._autoCalloutValueLabelFormat;
            }
            set
            {
                this._autoCalloutValueLabelFormat = value;
                this.MarkDirty("AutoCalloutValueLabelFormat");
            }
        }
        #endregion // AutoCalloutValueLabelFormat

        #region AutoCalloutValueLabelFormatSpecifiers Property
        /// <summary>
        /// Like the other array-valued properties, the caller's reference is kept as is, so later
        /// element edits bypass the setter.
        /// </summary>
        [ClientName("autoCalloutValueLabelFormatSpecifiers")]
        public Synetors.Controls.Description.FormatSpecifierDescription[] AutoCalloutValueLabelFormatSpecifiers
        {
            get
            {
                return this._autoCalloutValueLabelFormatSpecifiers;
            }
            set
            {
                this._autoCalloutValueLabelFormatSpecifiers = value;
                this.MarkDirty("AutoCalloutValueLabelFormatSpecifiers");
            }
        }
        #endregion // AutoCalloutValueLabelFormatSpecifiers

        #region MouseOverEnabled Property
        /// <summary>
        /// A plain flag defaulting to false. It is not linked to HitTestMode in this class.
        /// </summary>
        [ClientName("mouseOverEnabled")]
        public bool MouseOverEnabled
        {
            get
            {
                return this._mouseOverEnabled;
            }
            set
            {
                this._mouseOverEnabled = value;
                this.MarkDirty("MouseOverEnabled");
            }
        }
        #endregion // MouseOverEnabled

        #region CoercionMethodsRef Property
        /// <summary>
        /// Returns/sets the containing object holding coercion methods.
        /// </summary>
        [ClientName("coercionMethodsRef")]
        public string CoercionMethodsRef
        {
            // Only a reference string. This class never looks it up or calls anything through it.
            get
            {
                return this._coercionMethodsRef;
            }
            set
            {
                this._coercionMethodsRef = value;
                this.MarkDirty("CoercionMethodsRef");
            }
        }
        #endregion // CoercionMethodsRef

        #region ExpectFunctions Property
        /// <summary>
        /// Returns/sets whether the serializer should expect strings to contain serialized javascript functions.
        /// </summary>
        [ClientName("expectFunctions")]
        public bool ExpectFunctions
        {
            // Only recorded here. This class neither parses strings nor uses the flag itself.
            get
            {
                return this._expectFunctions;
            }
            set
            {
                this._expectFunctions = value;
                this.MarkDirty("ExpectFunctions");
            }
        }
        #endregion // ExpectFunctions

        #region HitTestMode Property
        /// <summary>
        /// Setting HitTestMode does not update ActualHitTestMode, which keeps its own value.
        /// </summary>
        [ClientName("hitTestMode")]
        public string HitTestMode
        {
            get
            {
                return this._hitTestMode;
            }
            set
            {
                this._hitTestMode = value;
                this.MarkDirty("HitTestMode");
            }
        }
        #endregion // HitTestMode

        #region ActualHitTestMode Property
        /// <summary>
        /// Assigned directly. Nothing here derives it from HitTestMode or MouseOverEnabled.
        /// </summary>
        [ClientName("actualHitTestMode")]
        public string ActualHitTestMode
        {
            get
            {
                return this._actualHitTestMode;
            }
            set
            {
                this._actualHitTestMode = value;
                this.MarkDirty("ActualHitTestMode");
            }
        }
        #endregion // ActualHitTestMode

        #region FinalValue Property
        /// <summary>
        /// Stored as given. Setting FinalValue does not recompute PercentChange.
        /// </summary>
        [ClientName("finalValue")]
        public double FinalValue
        {
            get
            {
                return this._finalValue;
            }
            set
            {
                this._finalValue = value;
                this.MarkDirty("FinalValue");
            }
        }
        #endregion // FinalValue

        #region PercentChange Property
        /// <summary>
        /// Not derived from FinalValue here. It holds the last value assigned, or 0 on a new
        /// instance.
        /// </summary>
        [ClientName("percentChange")]
        public double PercentChange
        {
            get
            {
                return this._percentChange;
            }
            set
            {
                this._percentChange = value;
                this.MarkDirty("PercentChange");
            }
        }
        #endregion // PercentChange

        #region Layers Property
        /// <summary>
        /// Assigning Layers does not fill ActualLayers. If the same array is given to both, element
        /// edits show through both getters without any dirty call.
        /// </summary>
        [ClientName("layers")]
        public Synetors.Controls.Description.SeriesLayerDescription[] Layers
        {
            get
            {
                return this._layers;
            }
            set
            {
                this._layers = value;
                this.MarkDirty("Layers");
            }
        }
        #endregion // Layers

        #region ActualLayers Property
        /// <summary>
        /// Written only through this setter. Null is accepted and reported like any other value.
        /// </summary>
        [ClientName("actualLayers")]
        public Synetors.Controls.Description.SeriesLayerDescription[] ActualLayers
        {
            get
            {
                return this._actualLayers;
            }
            set
            {
                this._actualLayers = value;
                this.MarkDirty("ActualLayers");
            }
        }
        #endregion // ActualLayers

        #region Opacity Property
        /// <summary>
        /// Returns/sets the opacity.
        /// </summary>
        [ClientName("opacity")]
        public double Opacity
        {
            // Not clamped. Opacity set to 1.5 is stored as 1.5, and -1 as -1.
            get
            {
                return this._opacity;
            }
            set
            {
                this._opacity = value;
                this.MarkDirty("Opacity");
            }
        }
        #endregion // Opacity

        #region Visibility Property
        /// <summary>
        /// Returns/sets the visibility.
        /// </summary>
        [ClientName("visibility")]
        public string Visibility
        {
            // A string rather than a bool, so any text is kept unchanged. Opacity does not change
            // when it is set.
            get
            {
                return this._visibility;
            }
            set
            {
                this._visibility = value;
                this.MarkDirty("Visibility");
            }
        }
        #endregion // Visibility

        #region TransitionOutCompletedRef Property
        /// <summary>
        /// One of only two properties here carrying NativePropertyAttribute, the other being
        /// RenderRequestedRef. Its getter and setter behave like the rest.
        /// </summary>
        [ClientName("transitionOutCompletedRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        public string TransitionOutCompletedRef
        {
            get
            {
                return this._transitionOutCompleted;
            }
            set
            {
                // Writes the field named without the Ref suffix. MarkDirty still gets the full
                // property name.
                this._transitionOutCompleted = value;
                this.MarkDirty("TransitionOutCompletedRef");
            }
        }
        #endregion // TransitionOutCompletedRef

        #region RenderRequestedRef Property
        /// <summary>
        /// Shares NativePropertyAttribute with TransitionOutCompletedRef. It stores and reports its
        /// value the same way as every other setter.
        /// </summary>
        [ClientName("renderRequestedRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        public string RenderRequestedRef
        {
            get
            {
                return this._renderRequested;
            }
            set
            {
                this._renderRequested = value;
                this.MarkDirty("RenderRequestedRef");
            }
        }
        #endregion // RenderRequestedRef

        #region TooltipTemplateRef Property
        /// <summary>
        /// A plain reference string, independent of ShowDefaultTooltip and AttachTooltipToRoot.
        /// </summary>
        [ClientName("tooltipTemplateRef")]
        public string TooltipTemplateRef
        {
            get
            {
                return this._tooltipTemplateRef;
            }
            set
            {
                this._tooltipTemplateRef = value;
                this.MarkDirty("TooltipTemplateRef");
            }
        }
        #endregion // TooltipTemplateRef

        #region Title Property

        /// <summary>
        /// The only settable property in this class without a ClientName attribute. Its setter
        /// still passes Title to MarkDirty like the others.
        /// </summary>
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
                this.MarkDirty("Title");
            }
        }
        #endregion // Title
        #endregion Properties
    }    // End of Public Class Definition
}    // End of Namespace
