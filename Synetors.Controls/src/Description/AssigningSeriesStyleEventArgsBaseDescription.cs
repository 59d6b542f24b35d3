/*
 * Holds the values carried by a series style assignment event as a flat set of properties, each
 * backed by a private field. Every setter stores the value and then calls MarkDirty with the
 * property name, which is the same string used as the key in
 * AssigningSeriesStyleEventArgsBaseDescriptionMetadata.FillMetadata. The ClientName attribute
 * gives the camel-case form, for example StartIndex and startIndex. No setter checks or derives
 * anything, so related values such as the Max, Sum and Total progress figures stay only as
 * consistent as the caller keeps them. Subclasses override Type, and one of them adds stroke and
 * radius fields.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;


namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract partial class AssigningSeriesStyleEventArgsBaseDescription : Description
        {
        /// <summary>
        /// Starts at 0, like every int field here. The setter accepts any value, including a
        /// negative one, and still calls MarkDirty.
        /// </summary>
        private int _startIndex;
        [ClientName("startIndex")]
        public int StartIndex
            {
            get
                {
                return this._startIndex;
                }
            // The setter calls MarkDirty even when the new value equals the old one, so assigning
            // StartIndex = 0 on a fresh object still marks StartIndex. The same holds for every
            // setter in this class.
            set
                {
                this._startIndex = value;
                this.MarkDirty("StartIndex");
                }
            }
        /// <summary>
        /// EndIndex is not kept at or after StartIndex; setting StartIndex = 10 and EndIndex = 3
        /// stores both as given.
        /// </summary>
        private int _endIndex;
        [ClientName("endIndex")]
        public int EndIndex
            {
            get
                {
                return this._endIndex;
                }
            set
                {
                this._endIndex = value;
                this.MarkDirty("EndIndex");
                }
            }
        /// <summary>
        /// Until set, StartDate and EndDate hold DateTime.MinValue, and the metadata types both as
        /// Date.
        /// </summary>
        private DateTime _startDate;
        [ClientName("startDate")]
        public DateTime StartDate
            {
            get
                {
                return this._startDate;
                }
            set
                {
                this._startDate = value;
                this.MarkDirty("StartDate");
                }
            }
        /// <summary>
        /// No order is enforced between the two dates, and a DateTime's Kind is stored exactly as
        /// passed.
        /// </summary>
        private DateTime _endDate;
        [ClientName("endDate")]
        public DateTime EndDate
            {
            get
                {
                return this._endDate;
                }
            set
                {
                this._endDate = value;
                this.MarkDirty("EndDate");
                }
            }
        /// <summary>
        /// Holds a plain string that the metadata types as a MethodRef rather than as String; it is
        /// null until assigned.
        /// </summary>
        private string _getItemsRef;
        [ClientName("getItemsRef")]
        public string GetItemsRef
            {
            get
                {
                return this._getItemsRef;
                }
            set
                {
                this._getItemsRef = value;
                this.MarkDirty("GetItemsRef");
                }
            }
        /// <summary>
        /// Fill and Stroke are stored as strings here but registered with the metadata type Brush,
        /// so the string is the only form this class keeps.
        /// </summary>
        private string _fill;
        [ClientName("fill")]
        public string Fill
            {
            get
                {
                return this._fill;
                }
            set
                {
                this._fill = value;
                this.MarkDirty("Fill");
                }
            }
        private string _stroke;
        [ClientName("stroke")]
        public string Stroke
            {
            get
                {
                return this._stroke;
                }
            set
                {
                this._stroke = value;
                this.MarkDirty("Stroke");
                }
            }
        /// <summary>
        /// Opacity and FadeOpacity accept any double, including negatives, values above 1 and NaN;
        /// nothing is clamped before MarkDirty runs.
        /// </summary>
        private double _opacity;
        [ClientName("opacity")]
        public double Opacity
            {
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
        private double _fadeOpacity;
        [ClientName("fadeOpacity")]
        public double FadeOpacity
            {
            get
                {
                return this._fadeOpacity;
                }
            set
                {
                this._fadeOpacity = value;
                this.MarkDirty("FadeOpacity");
                }
            }
        /// <summary>
        /// The three highlighting-info properties keep the HighlightingInfoDescription reference
        /// they are given. Changing a member of that object later does not go through this setter,
        /// so MarkDirty here is not called for it. Their metadata type is
        /// ExportedType:HighlightingInfo, and the metadata class registers
        /// HighlightingInfoDescriptionMetadata alongside it.
        /// </summary>
        private HighlightingInfoDescription _highlightingInfo;
        [ClientName("highlightingInfo")]
        public HighlightingInfoDescription HighlightingInfo
            {
            get
                {
                return this._highlightingInfo;
                }
            set
                {
                this._highlightingInfo = value;
                this.MarkDirty("HighlightingInfo");
                }
            }
        /// <summary>
        /// SelectionHighlightingInfo and FocusHighlightingInfo may point at the same object as
        /// HighlightingInfo. The setters do not copy, so a change to that object then shows through
        /// all three.
        /// </summary>
        private HighlightingInfoDescription _selectionHighlightingInfo;
        [ClientName("selectionHighlightingInfo")]
        public HighlightingInfoDescription SelectionHighlightingInfo
            {
            get
                {
                return this._selectionHighlightingInfo;
                }
            set
                {
                this._selectionHighlightingInfo = value;
                this.MarkDirty("SelectionHighlightingInfo");
                }
            }
        private HighlightingInfoDescription _focusHighlightingInfo;
        [ClientName("focusHighlightingInfo")]
        public HighlightingInfoDescription FocusHighlightingInfo
            {
            get
                {
                return this._focusHighlightingInfo;
                }
            set
                {
                this._focusHighlightingInfo = value;
                this.MarkDirty("FocusHighlightingInfo");
                }
            }
        /// <summary>
        /// The Max and Sum progress pairs for plain, selection and focus highlighting are six
        /// independent doubles, and none is computed from another. Setting
        /// SumAllSeriesHighlightingProgress to 2.5 leaves MaxAllSeriesHighlightingProgress and
        /// TotalAllSeriesHighlightingProgress at whatever they held.
        /// </summary>
        private double _maxAllSeriesHighlightingProgress;
        [ClientName("maxAllSeriesHighlightingProgress")]
        public double MaxAllSeriesHighlightingProgress
            {
            get
                {
                return this._maxAllSeriesHighlightingProgress;
                }
            set
                {
                this._maxAllSeriesHighlightingProgress = value;
                this.MarkDirty("MaxAllSeriesHighlightingProgress");
                }
            }
        private double _sumAllSeriesHighlightingProgress;
        [ClientName("sumAllSeriesHighlightingProgress")]
        public double SumAllSeriesHighlightingProgress
            {
            get
                {
                return this._sumAllSeriesHighlightingProgress;
                }
            set
                {
                this._sumAllSeriesHighlightingProgress = value;
                this.MarkDirty("SumAllSeriesHighlightingProgress");
                }
            }
        /// <summary>
        /// The selection and focus figures follow the same store-then-MarkDirty pattern, each with
        /// a distinct name, so a change to one never marks the other.
        /// </summary>
        private double _maxAllSeriesSelectionHighlightingProgress;
        [ClientName("maxAllSeriesSelectionHighlightingProgress")]
        public double MaxAllSeriesSelectionHighlightingProgress
            {
            get
                {
                return this._maxAllSeriesSelectionHighlightingProgress;
                }
            set
                {
                this._maxAllSeriesSelectionHighlightingProgress = value;
                this.MarkDirty("MaxAllSeriesSelectionHighlightingProgress");
                }
            }
        private double _sumAllSeriesSelectionHighlightingProgress;
        [ClientName("sumAllSeriesSelectionHighlightingProgress")]
        public double SumAllSeriesSelectionHighlightingProgress
            {
            get
                {
                return this._sumAllSeriesSelectionHighlightingProgress;
                }
            set
                {
                this._sumAllSeriesSelectionHighlightingProgress = value;
                this.MarkDirty("SumAllSeriesSelectionHighlightingProgress");
                }
            }
        private double _maxAllSeriesFocusHighlightingProgress;
        [ClientName("maxAllSeriesFocusHighlightingProgress")]
        public double MaxAllSeriesFocusHighlightingProgress
            {
            get
                {
                return this._maxAllSeriesFocusHighlightingProgress;
                }
            set
                {
                this._maxAllSeriesFocusHighlightingProgress = value;
                this.MarkDirty("MaxAllSeriesFocusHighlightingProgress");
                }
            }
        private double _sumAllSeriesFocusHighlightingProgress;
        [ClientName("sumAllSeriesFocusHighlightingProgress")]
        public double SumAllSeriesFocusHighlightingProgress
            {
            get
                {
                return this._sumAllSeriesFocusHighlightingProgress;
                }
            set
                {
                this._sumAllSeriesFocusHighlightingProgress = value;
                this.MarkDirty("SumAllSeriesFocusHighlightingProgress");
                }
            }
        /// <summary>
        /// The Total progress values and the three high-water marks are stored as given. Nothing
        /// here compares a high-water mark with any progress value, and a lower number assigned to
        /// TotalAllSeriesHighWaterMark is accepted as is.
        /// </summary>
        private double _totalAllSeriesHighlightingProgress;
        [ClientName("totalAllSeriesHighlightingProgress")]
        public double TotalAllSeriesHighlightingProgress
            {
            get
                {
                return this._totalAllSeriesHighlightingProgress;
                }
            set
                {
                this._totalAllSeriesHighlightingProgress = value;
                this.MarkDirty("TotalAllSeriesHighlightingProgress");
                }
            }
        private double _totalAllSeriesHighWaterMark;
        [ClientName("totalAllSeriesHighWaterMark")]
        public double TotalAllSeriesHighWaterMark
            {
            get
                {
                return this._totalAllSeriesHighWaterMark;
                }
            set
                {
                this._totalAllSeriesHighWaterMark = value;
                this.MarkDirty("TotalAllSeriesHighWaterMark");
                }
            }
        private double _totalAllSeriesFocusHighWaterMark;
        [ClientName("totalAllSeriesFocusHighWaterMark")]
        public double TotalAllSeriesFocusHighWaterMark
            {
            get
                {
                return this._totalAllSeriesFocusHighWaterMark;
                }
            set
                {
                this._totalAllSeriesFocusHighWaterMark = value;
                this.MarkDirty("TotalAllSeriesFocusHighWaterMark");
                }
            }
        private double _totalAllSeriesSelectionHighWaterMark;
        [ClientName("totalAllSeriesSelectionHighWaterMark")]
        public double TotalAllSeriesSelectionHighWaterMark
            {
            get
                {
                return this._totalAllSeriesSelectionHighWaterMark;
                }
            set
                {
                this._totalAllSeriesSelectionHighWaterMark = value;
                this.MarkDirty("TotalAllSeriesSelectionHighWaterMark");
                }
            }
        private double _totalAllSeriesSelectionHighlightingProgress;
        [ClientName("totalAllSeriesSelectionHighlightingProgress")]
        public double TotalAllSeriesSelectionHighlightingProgress
            {
            get
                {
                return this._totalAllSeriesSelectionHighlightingProgress;
                }
            set
                {
                this._totalAllSeriesSelectionHighlightingProgress = value;
                this.MarkDirty("TotalAllSeriesSelectionHighlightingProgress");
                }
            }
        private double _totalAllSeriesFocusHighlightingProgress;
        [ClientName("totalAllSeriesFocusHighlightingProgress")]
        public double TotalAllSeriesFocusHighlightingProgress
            {
            get
                {
                return this._totalAllSeriesFocusHighlightingProgress;
                }
            set
                {
                this._totalAllSeriesFocusHighlightingProgress = value;
                this.MarkDirty("TotalAllSeriesFocusHighlightingProgress");
                }
            }
        /// <summary>
        /// Starts false, like the other three bools, and changes only through its setter; nothing
        /// in this class sets it as a side effect.
        /// </summary>
        private bool _highlightingHandled;
        [ClientName("highlightingHandled")]
        public bool HighlightingHandled
            {
            get
                {
                return this._highlightingHandled;
                }
            set
                {
                this._highlightingHandled = value;
                this.MarkDirty("HighlightingHandled");
                }
            }
        /// <summary>
        /// HasDateRange is independent of StartDate and EndDate: assigning both dates leaves it
        /// false until it is set itself.
        /// </summary>
        private bool _hasDateRange;
        [ClientName("hasDateRange")]
        public bool HasDateRange
            {
            get
                {
                return this._hasDateRange;
                }
            set
                {
                this._hasDateRange = value;
                this.MarkDirty("HasDateRange");
                }
            }
        private bool _isNegativeShape;
        [ClientName("isNegativeShape")]
        public bool IsNegativeShape
            {
            get
                {
                return this._isNegativeShape;
                }
            set
                {
                this._isNegativeShape = value;
                this.MarkDirty("IsNegativeShape");
                }
            }
        /// <summary>
        /// IsThumbnail, like IsNegativeShape, is a plain flag with its own MarkDirty name and a
        /// Boolean metadata entry.
        /// </summary>
        private bool _isThumbnail;
        [ClientName("isThumbnail")]
        public bool IsThumbnail
            {
            get
                {
                return this._isThumbnail;
                }
            set
                {
                this._isThumbnail = value;
                this.MarkDirty("IsThumbnail");
                }
            }
        /// <summary>
        /// Returns the name this base registers under in its metadata class. Each subclass shown
        /// overrides it with its own registered name, for example
        /// AssigningShapeMarkerStyleEventArgs, matching the string passed to context.Register and
        /// RegisterDescriptionConstructor in the matching metadata class.
        /// </summary>
        public virtual string Type
            {
            get { return "AssigningSeriesStyleEventArgsBase"; }
            }
        }
}
