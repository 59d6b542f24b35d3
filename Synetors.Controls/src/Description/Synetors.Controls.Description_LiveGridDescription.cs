/*
 * Holds a flat set of grid settings. Each getter returns its stored value unchanged. Almost every
 * hand-written setter stores the new value first and then calls MarkDirty with the C# property
 * name, never the camel-case string in the ClientName attribute. Nothing is validated,
 * range-checked, compared with the old value or copied: strings, arrays and nested description
 * objects are kept exactly as passed. The auto-implemented font properties marked NativeProperty
 * are the exception, because setting them never reaches MarkDirty. The string properties ending in
 * Ref, though also marked NativeProperty, do call it.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Grid description built purely from property assignments. No constructor logic runs, so every
    /// field starts at its language default until a setter runs: null for strings, arrays and
    /// nested descriptions, 0 for int and double, false for bool.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class LiveGridDescription : Description
    {
        /// <summary>
        /// The array reference is stored as passed, and null is accepted. Replacing an element in
        /// place, such as Columns[0] = c, goes through no setter and so calls no MarkDirty. Only
        /// assigning a whole array marks "Columns".
        /// </summary>
        private ColumnDescription[] _columns;
        public ColumnDescription[] Columns
        {
            get
            {
                return _columns;
            }
            set {
                // The field is written before MarkDirty, so any code reached from MarkDirty that
                // reads Columns already sees the new array rather than the old one.
                _columns = value;
            MarkDirty("Columns");
            }
        }
        /// <summary>
        /// Width, Height and Background are strings, not numbers, so any unit or format is whatever
        /// the caller writes and is never parsed here. Unlike most properties further down, these
        /// three and Columns carry no ClientName attribute.
        /// </summary>
        private string _width;
        public string Width
        {
            get
            {
                return _width;
            }
            set {
                _width = value;
            MarkDirty("Width");
            }
        }
        private string _height;
        public string Height
        {
            get
            {
                return _height;
            }
            set {
                _height = value;
            MarkDirty("Height");
            }
        }
        private string _background;
        public string Background
        {
            get
            {
                return _background;
            }
            set {
                _background = value;
            MarkDirty("Background");
            }
        }
        /// <summary>
        /// The constant "LiveGrid" is returned on every read. It is virtual and getter-only, so a
        /// subclass can override the name but no caller can assign it, and reading it never calls
        /// MarkDirty.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "LiveGrid";
            }
        }
        /// <summary>
        /// The empty constructor leaves nothing marked dirty. A fresh instance reports only what
        /// later assignments set.
        /// </summary>
        public LiveGridDescription()
        {
        }
        /// <summary>
        /// Mode values are free strings. An unrecognised mode is stored and marked dirty exactly
        /// like a valid one, since no list of allowed values is checked.
        /// </summary>
        private string _columnResizingMode;
            [ClientName("columnResizingMode")]
        public string ColumnResizingMode
        {
            get
            {
                return _columnResizingMode;
            }
            set {
                _columnResizingMode = value;
            // For example, assigning ColumnResizingMode passes "ColumnResizingMode" to MarkDirty,
            // while the attribute above carries "columnResizingMode". Renaming the property means
            // updating the MarkDirty string and the ClientName separately, because neither is
            // derived from the other.
            MarkDirty("ColumnResizingMode");
            }
        }
        private string _columnMovingMode;
            [ClientName("columnMovingMode")]
        public string ColumnMovingMode
        {
            get
            {
                return _columnMovingMode;
            }
            set {
                _columnMovingMode = value;
            MarkDirty("ColumnMovingMode");
            }
        }
        /// <summary>
        /// This nested description is held by reference. Changing a member of the
        /// SectionHeaderDescription object itself does not run this setter, so "SectionHeader" is
        /// marked dirty only when a different object, or null, is assigned.
        /// </summary>
        private SectionHeaderDescription _sectionHeader;
            [ClientName("sectionHeader")]
        public SectionHeaderDescription SectionHeader
        {
            get
            {
                return _sectionHeader;
            }
            set {
                _sectionHeader = value;
            MarkDirty("SectionHeader");
            }
        }
        /// <summary>
        /// The row and header separator descriptions follow the same reference rule as
        /// SectionHeader. Edits made inside the assigned object are not seen by this class's
        /// MarkDirty calls.
        /// </summary>
        private RowSeparatorDescription _rowSeparator;
            [ClientName("rowSeparator")]
        public RowSeparatorDescription RowSeparator
        {
            get
            {
                return _rowSeparator;
            }
            set {
                _rowSeparator = value;
            MarkDirty("RowSeparator");
            }
        }
        private HeaderSeparatorDescription _headerSeparator;
            [ClientName("headerSeparator")]
        public HeaderSeparatorDescription HeaderSeparator
        {
            get
            {
                return _headerSeparator;
            }
            set {
                _headerSeparator = value;
            MarkDirty("HeaderSeparator");
            }
        }
        /// <summary>
        /// The resizing and moving separator objects sit alongside the separate
        /// ColumnResizingSeparatorWidth, ColumnMovingSeparatorWidth and matching background
        /// properties further down. Those are distinct fields, and setting one never updates the
        /// other.
        /// </summary>
        private ColumnResizingSeparatorDescription _columnResizingSeparator;
            [ClientName("columnResizingSeparator")]
        public ColumnResizingSeparatorDescription ColumnResizingSeparator
        {
            get
            {
                return _columnResizingSeparator;
            }
            set {
                _columnResizingSeparator = value;
            MarkDirty("ColumnResizingSeparator");
            }
        }
        private ColumnMovingSeparatorDescription _columnMovingSeparator;
            [ClientName("columnMovingSeparator")]
        public ColumnMovingSeparatorDescription ColumnMovingSeparator
        {
            get
            {
                return _columnMovingSeparator;
            }
            set {
                _columnMovingSeparator = value;
            MarkDirty("ColumnMovingSeparator");
            }
        }
        /// <summary>
        /// This array of property names is stored by reference. Null and an empty array are both
        /// accepted and stay distinct values, and duplicate names are kept as given.
        /// </summary>
        private string[] _dataSourceDesiredProperties;
            [ClientName("dataSourceDesiredProperties")]
        public string[] DataSourceDesiredProperties
        {
            get
            {
                return _dataSourceDesiredProperties;
            }
            set {
                _dataSourceDesiredProperties = value;
            MarkDirty("DataSourceDesiredProperties");
            }
        }
        /// <summary>
        /// The integer has no bounds check: RowHeight = -5 stores -5 and marks "RowHeight". Before
        /// any assignment the getter returns 0.
        /// </summary>
        private int _rowHeight;
            [ClientName("rowHeight")]
        public int RowHeight
        {
            get
            {
                return _rowHeight;
            }
            set {
                _rowHeight = value;
            MarkDirty("RowHeight");
            }
        }
        /// <summary>
        /// Because this is a double, a fractional value such as 12.5 is kept exactly, unlike the
        /// int heights around it. NaN or infinity would also be stored, since nothing inspects the
        /// value.
        /// </summary>
        private double _defaultColumnMinWidth;
            [ClientName("defaultColumnMinWidth")]
        public double DefaultColumnMinWidth
        {
            get
            {
                return _defaultColumnMinWidth;
            }
            set {
                _defaultColumnMinWidth = value;
            MarkDirty("DefaultColumnMinWidth");
            }
        }
        /// <summary>
        /// HeaderHeight is an int like RowHeight, so a fractional header height cannot be expressed
        /// through this description.
        /// </summary>
        private int _headerHeight;
            [ClientName("headerHeight")]
        public int HeaderHeight
        {
            get
            {
                return _headerHeight;
            }
            set {
                _headerHeight = value;
            MarkDirty("HeaderHeight");
            }
        }
        /// <summary>
        /// The data source is named by a string rather than held as an object. This class never
        /// resolves the name, so a reference that matches nothing is simply stored and marked
        /// dirty.
        /// </summary>
        private string _dataSourceRef;
            [ClientName("dataSourceRef")]
        public string DataSourceRef
        {
            get
            {
                return _dataSourceRef;
            }
            set {
                _dataSourceRef = value;
            MarkDirty("DataSourceRef");
            }
        }
        /// <summary>
        /// The action is chosen by a free string, with the same lack of checking as the mode
        /// properties.
        /// </summary>
        private string _headerClickAction;
            [ClientName("headerClickAction")]
        public string HeaderClickAction
        {
            get
            {
                return _headerClickAction;
            }
            set {
                _headerClickAction = value;
            MarkDirty("HeaderClickAction");
            }
        }
        /// <summary>
        /// This reads false until set. Assigning false explicitly still calls MarkDirty, which is
        /// the only way this class distinguishes a chosen false from the untouched default; the
        /// same holds for every bool, int and double property here.
        /// </summary>
        private bool _autoGenerateColumns;
            [ClientName("autoGenerateColumns")]
        public bool AutoGenerateColumns
        {
            get
            {
                return _autoGenerateColumns;
            }
            set {
                _autoGenerateColumns = value;
            MarkDirty("AutoGenerateColumns");
            }
        }
        /// <summary>
        /// This int height is stored separately from the RowSeparator description object and the
        /// row separator background strings. Setting it does not touch either of them.
        /// </summary>
        private int _rowSeparatorHeight;
            [ClientName("rowSeparatorHeight")]
        public int RowSeparatorHeight
        {
            get
            {
                return _rowSeparatorHeight;
            }
            set {
                _rowSeparatorHeight = value;
            MarkDirty("RowSeparatorHeight");
            }
        }
        /// <summary>
        /// This flag is false until assigned. A redundant assignment of the current value still
        /// calls MarkDirty, because no setter compares old and new values.
        /// </summary>
        private bool _isPlaceholderRenderingEnabled;
            [ClientName("isPlaceholderRenderingEnabled")]
        public bool IsPlaceholderRenderingEnabled
        {
            get
            {
                return _isPlaceholderRenderingEnabled;
            }
            set {
                _isPlaceholderRenderingEnabled = value;
            MarkDirty("IsPlaceholderRenderingEnabled");
            }
        }
        /// <summary>
        /// Each animation mode string from here on has its own field and dirty name. Setting one
        /// never changes another or the AnimationSettings object below.
        /// </summary>
        private string _columnAddingAnimationMode;
            [ClientName("columnAddingAnimationMode")]
        public string ColumnAddingAnimationMode
        {
            get
            {
                return _columnAddingAnimationMode;
            }
            set {
                _columnAddingAnimationMode = value;
            MarkDirty("ColumnAddingAnimationMode");
            }
        }
        private string _columnPropertyUpdatingAnimationMode;
            [ClientName("columnPropertyUpdatingAnimationMode")]
        public string ColumnPropertyUpdatingAnimationMode
        {
            get
            {
                return _columnPropertyUpdatingAnimationMode;
            }
            set {
                _columnPropertyUpdatingAnimationMode = value;
            MarkDirty("ColumnPropertyUpdatingAnimationMode");
            }
        }
        private string _cellDataLoadedAnimationMode;
            [ClientName("cellDataLoadedAnimationMode")]
        public string CellDataLoadedAnimationMode
        {
            get
            {
                return _cellDataLoadedAnimationMode;
            }
            set {
                _cellDataLoadedAnimationMode = value;
            MarkDirty("CellDataLoadedAnimationMode");
            }
        }
        private string _rowSelectionAnimationMode;
            [ClientName("rowSelectionAnimationMode")]
        public string RowSelectionAnimationMode
        {
            get
            {
                return _rowSelectionAnimationMode;
            }
            set {
                _rowSelectionAnimationMode = value;
            MarkDirty("RowSelectionAnimationMode");
            }
        }
        private string _cellSelectionAnimationMode;
            [ClientName("cellSelectionAnimationMode")]
        public string CellSelectionAnimationMode
        {
            get
            {
                return _cellSelectionAnimationMode;
            }
            set {
                _cellSelectionAnimationMode = value;
            MarkDirty("CellSelectionAnimationMode");
            }
        }
        /// <summary>
        /// This nested animation settings object is held by reference next to the per-operation
        /// mode strings. Nothing in this class reconciles the object with those strings, so both
        /// can be set at once with differing content.
        /// </summary>
        private GridAnimationSettingsDescription _animationSettings;
            [ClientName("animationSettings")]
        public GridAnimationSettingsDescription AnimationSettings
        {
            get
            {
                return _animationSettings;
            }
            set {
                _animationSettings = value;
            MarkDirty("AnimationSettings");
            }
        }
        private string _columnResizingAnimationMode;
            [ClientName("columnResizingAnimationMode")]
        public string ColumnResizingAnimationMode
        {
            get
            {
                return _columnResizingAnimationMode;
            }
            set {
                _columnResizingAnimationMode = value;
            MarkDirty("ColumnResizingAnimationMode");
            }
        }
        private string _columnShowingAnimationMode;
            [ClientName("columnShowingAnimationMode")]
        public string ColumnShowingAnimationMode
        {
            get
            {
                return _columnShowingAnimationMode;
            }
            set {
                _columnShowingAnimationMode = value;
            MarkDirty("ColumnShowingAnimationMode");
            }
        }
        private string _columnMovingAnimationMode;
            [ClientName("columnMovingAnimationMode")]
        public string ColumnMovingAnimationMode
        {
            get
            {
                return _columnMovingAnimationMode;
            }
            set {
                _columnMovingAnimationMode = value;
            MarkDirty("ColumnMovingAnimationMode");
            }
        }
        private string _columnHidingAnimationMode;
            [ClientName("columnHidingAnimationMode")]
        public string ColumnHidingAnimationMode
        {
            get
            {
                return _columnHidingAnimationMode;
            }
            set {
                _columnHidingAnimationMode = value;
            MarkDirty("ColumnHidingAnimationMode");
            }
        }
        private string _columnExchangingAnimationMode;
            [ClientName("columnExchangingAnimationMode")]
        public string ColumnExchangingAnimationMode
        {
            get
            {
                return _columnExchangingAnimationMode;
            }
            set {
                _columnExchangingAnimationMode = value;
            MarkDirty("ColumnExchangingAnimationMode");
            }
        }
        /// <summary>
        /// SelectionMode, ActivationMode and SelectionBehavior are three independent strings. No
        /// combination is rejected here, so keeping them consistent falls to whoever assigns them.
        /// </summary>
        private string _selectionMode;
            [ClientName("selectionMode")]
        public string SelectionMode
        {
            get
            {
                return _selectionMode;
            }
            set {
                _selectionMode = value;
            MarkDirty("SelectionMode");
            }
        }
        private string _activationMode;
            [ClientName("activationMode")]
        public string ActivationMode
        {
            get
            {
                return _activationMode;
            }
            set {
                _activationMode = value;
            MarkDirty("ActivationMode");
            }
        }
        private string _selectionBehavior;
            [ClientName("selectionBehavior")]
        public string SelectionBehavior
        {
            get
            {
                return _selectionBehavior;
            }
            set {
                _selectionBehavior = value;
            MarkDirty("SelectionBehavior");
            }
        }
        /// <summary>
        /// This flag is false until set, and setting it changes no other property.
        /// </summary>
        private bool _isFilterUIEnabled;
            [ClientName("isFilterUIEnabled")]
        public bool IsFilterUIEnabled
        {
            get
            {
                return _isFilterUIEnabled;
            }
            set {
                _isFilterUIEnabled = value;
            MarkDirty("IsFilterUIEnabled");
            }
        }
        /// <summary>
        /// IsGroupRowSticky is a plain flag. It does not set or clear the sticky row background
        /// strings further down.
        /// </summary>
        private bool _isGroupRowSticky;
            [ClientName("isGroupRowSticky")]
        public bool IsGroupRowSticky
        {
            get
            {
                return _isGroupRowSticky;
            }
            set {
                _isGroupRowSticky = value;
            MarkDirty("IsGroupRowSticky");
            }
        }
        /// <summary>
        /// The visibility flag is independent of the HeaderSeparator object and
        /// HeaderSeparatorWidth. Setting it to false clears neither.
        /// </summary>
        private bool _isHeaderSeparatorVisible;
            [ClientName("isHeaderSeparatorVisible")]
        public bool IsHeaderSeparatorVisible
        {
            get
            {
                return _isHeaderSeparatorVisible;
            }
            set {
                _isHeaderSeparatorVisible = value;
            MarkDirty("IsHeaderSeparatorVisible");
            }
        }
        /// <summary>
        /// Colours here are plain strings, not parsed. A malformed colour is stored and marked
        /// dirty without error.
        /// </summary>
        private string _cellSelectedBackground;
            [ClientName("cellSelectedBackground")]
        public string CellSelectedBackground
        {
            get
            {
                return _cellSelectedBackground;
            }
            set {
                _cellSelectedBackground = value;
            MarkDirty("CellSelectedBackground");
            }
        }
        private string _sectionHeaderSelectedBackground;
            [ClientName("sectionHeaderSelectedBackground")]
        public string SectionHeaderSelectedBackground
        {
            get
            {
                return _sectionHeaderSelectedBackground;
            }
            set {
                _sectionHeaderSelectedBackground = value;
            MarkDirty("SectionHeaderSelectedBackground");
            }
        }
        /// <summary>
        /// The opacity is not clamped: 1.5 or -0.2 is stored unchanged. Until assigned it reads
        /// 0.0, which this class does not treat differently from an explicit 0.
        /// </summary>
        private double _pinnedRowOpacity;
            [ClientName("pinnedRowOpacity")]
        public double PinnedRowOpacity
        {
            get
            {
                return _pinnedRowOpacity;
            }
            set {
                _pinnedRowOpacity = value;
            MarkDirty("PinnedRowOpacity");
            }
        }
        /// <summary>
        /// Sticky, pinned and last sticky row backgrounds each have their own field and dirty name.
        /// None falls back to another here, so each must be assigned on its own.
        /// </summary>
        private string _stickyRowBackground;
            [ClientName("stickyRowBackground")]
        public string StickyRowBackground
        {
            get
            {
                return _stickyRowBackground;
            }
            set {
                _stickyRowBackground = value;
            MarkDirty("StickyRowBackground");
            }
        }
        private string _pinnedRowBackground;
            [ClientName("pinnedRowBackground")]
        public string PinnedRowBackground
        {
            get
            {
                return _pinnedRowBackground;
            }
            set {
                _pinnedRowBackground = value;
            MarkDirty("PinnedRowBackground");
            }
        }
        private string _lastStickyRowBackground;
            [ClientName("lastStickyRowBackground")]
        public string LastStickyRowBackground
        {
            get
            {
                return _lastStickyRowBackground;
            }
            set {
                _lastStickyRowBackground = value;
            MarkDirty("LastStickyRowBackground");
            }
        }
        /// <summary>
        /// The active cell is a GridCellPositionDescription reference. Moving it by editing members
        /// of that object bypasses this setter and its MarkDirty call, so reassign the object for
        /// "ActiveCell" to be marked.
        /// </summary>
        private GridCellPositionDescription _activeCell;
            [ClientName("activeCell")]
        public GridCellPositionDescription ActiveCell
        {
            get
            {
                return _activeCell;
            }
            set {
                _activeCell = value;
            MarkDirty("ActiveCell");
            }
        }
        /// <summary>
        /// The cell background and text colour strings are independent of the selected, sticky and
        /// pinned variants elsewhere in this class.
        /// </summary>
        private string _cellBackground;
            [ClientName("cellBackground")]
        public string CellBackground
        {
            get
            {
                return _cellBackground;
            }
            set {
                _cellBackground = value;
            MarkDirty("CellBackground");
            }
        }
        private string _cellTextColor;
            [ClientName("cellTextColor")]
        public string CellTextColor
        {
            get
            {
                return _cellTextColor;
            }
            set {
                _cellTextColor = value;
            MarkDirty("CellTextColor");
            }
        }
        /// <summary>
        /// The sort indicator colour and style are separate strings with separate dirty names, so
        /// changing the style leaves the colour as it was.
        /// </summary>
        private string _headerSortIndicatorColor;
            [ClientName("headerSortIndicatorColor")]
        public string HeaderSortIndicatorColor
        {
            get
            {
                return _headerSortIndicatorColor;
            }
            set {
                _headerSortIndicatorColor = value;
            MarkDirty("HeaderSortIndicatorColor");
            }
        }
        private string _headerSortIndicatorStyle;
            [ClientName("headerSortIndicatorStyle")]
        public string HeaderSortIndicatorStyle
        {
            get
            {
                return _headerSortIndicatorStyle;
            }
            set {
                _headerSortIndicatorStyle = value;
            MarkDirty("HeaderSortIndicatorStyle");
            }
        }
            /// <summary>
            /// These members are auto-implemented, so the four cell font properties have no
            /// hand-written setter and never call MarkDirty. For example, CellFontSize = 14 only
            /// stores 14, and nothing is recorded through the dirty path the surrounding properties
            /// use.
            /// </summary>
            [NativeProperty]
            [ClientName("cellFontFamily")]
        public string CellFontFamily { get; set; }
            /// <summary>
            /// The font size is a double and reads 0 until assigned.
            /// </summary>
            [NativeProperty]
            [ClientName("cellFontSize")]
        public double CellFontSize { get; set; }
            [NativeProperty]
            [ClientName("cellFontStyle")]
        public string CellFontStyle { get; set; }
            [NativeProperty]
            [ClientName("cellFontWeight")]
        public string CellFontWeight { get; set; }
        /// <summary>
        /// The section header colours use the normal MarkDirty pattern, unlike the auto-implemented
        /// section header font properties just below them.
        /// </summary>
        private string _sectionHeaderBackground;
            [ClientName("sectionHeaderBackground")]
        public string SectionHeaderBackground
        {
            get
            {
                return _sectionHeaderBackground;
            }
            set {
                _sectionHeaderBackground = value;
            MarkDirty("SectionHeaderBackground");
            }
        }
        private string _sectionHeaderTextColor;
            [ClientName("sectionHeaderTextColor")]
        public string SectionHeaderTextColor
        {
            get
            {
                return _sectionHeaderTextColor;
            }
            set {
                _sectionHeaderTextColor = value;
            MarkDirty("SectionHeaderTextColor");
            }
        }
            /// <summary>
            /// The four section header font properties use the same auto-implemented pattern as the
            /// cell fonts. Assigning them calls no MarkDirty.
            /// </summary>
            [NativeProperty]
            [ClientName("sectionHeaderFontFamily")]
        public string SectionHeaderFontFamily { get; set; }
            [NativeProperty]
            [ClientName("sectionHeaderFontSize")]
        public double SectionHeaderFontSize { get; set; }
            [NativeProperty]
            [ClientName("sectionHeaderFontStyle")]
        public string SectionHeaderFontStyle { get; set; }
            [NativeProperty]
            [ClientName("sectionHeaderFontWeight")]
        public string SectionHeaderFontWeight { get; set; }
        /// <summary>
        /// This int width is stored apart from the HeaderSeparator object and
        /// IsHeaderSeparatorVisible. A value of 0 is accepted like any other.
        /// </summary>
        private int _headerSeparatorWidth;
            [ClientName("headerSeparatorWidth")]
        public int HeaderSeparatorWidth
        {
            get
            {
                return _headerSeparatorWidth;
            }
            set {
                _headerSeparatorWidth = value;
            MarkDirty("HeaderSeparatorWidth");
            }
        }
        private string _headerSeparatorBackground;
            [ClientName("headerSeparatorBackground")]
        public string HeaderSeparatorBackground
        {
            get
            {
                return _headerSeparatorBackground;
            }
            set {
                _headerSeparatorBackground = value;
            MarkDirty("HeaderSeparatorBackground");
            }
        }
        /// <summary>
        /// The header background and text colour do call MarkDirty, while the header font
        /// properties after them do not.
        /// </summary>
        private string _headerBackground;
            [ClientName("headerBackground")]
        public string HeaderBackground
        {
            get
            {
                return _headerBackground;
            }
            set {
                _headerBackground = value;
            MarkDirty("HeaderBackground");
            }
        }
        private string _headerTextColor;
            [ClientName("headerTextColor")]
        public string HeaderTextColor
        {
            get
            {
                return _headerTextColor;
            }
            set {
                _headerTextColor = value;
            MarkDirty("HeaderTextColor");
            }
        }
            /// <summary>
            /// The four header font properties are also auto-implemented without MarkDirty,
            /// matching the cell and section header font groups.
            /// </summary>
            [NativeProperty]
            [ClientName("headerFontFamily")]
        public string HeaderFontFamily { get; set; }
            [NativeProperty]
            [ClientName("headerFontSize")]
        public double HeaderFontSize { get; set; }
            [NativeProperty]
            [ClientName("headerFontStyle")]
        public string HeaderFontStyle { get; set; }
            [NativeProperty]
            [ClientName("headerFontWeight")]
        public string HeaderFontWeight { get; set; }
        /// <summary>
        /// Four row separator backgrounds follow: normal, sticky row, last sticky row and pinned
        /// row. Each has its own field and dirty name, and setting one leaves the other three as
        /// they were.
        /// </summary>
        private string _rowSeparatorBackground;
            [ClientName("rowSeparatorBackground")]
        public string RowSeparatorBackground
        {
            get
            {
                return _rowSeparatorBackground;
            }
            set {
                _rowSeparatorBackground = value;
            MarkDirty("RowSeparatorBackground");
            }
        }
        private string _rowSeparatorStickyRowBackground;
            [ClientName("rowSeparatorStickyRowBackground")]
        public string RowSeparatorStickyRowBackground
        {
            get
            {
                return _rowSeparatorStickyRowBackground;
            }
            set {
                _rowSeparatorStickyRowBackground = value;
            MarkDirty("RowSeparatorStickyRowBackground");
            }
        }
        private string _rowSeparatorLastStickyRowBackground;
            [ClientName("rowSeparatorLastStickyRowBackground")]
        public string RowSeparatorLastStickyRowBackground
        {
            get
            {
                return _rowSeparatorLastStickyRowBackground;
            }
            set {
                _rowSeparatorLastStickyRowBackground = value;
            MarkDirty("RowSeparatorLastStickyRowBackground");
            }
        }
        private string _rowSeparatorPinnedRowBackground;
            [ClientName("rowSeparatorPinnedRowBackground")]
        public string RowSeparatorPinnedRowBackground
        {
            get
            {
                return _rowSeparatorPinnedRowBackground;
            }
            set {
                _rowSeparatorPinnedRowBackground = value;
            MarkDirty("RowSeparatorPinnedRowBackground");
            }
        }
        /// <summary>
        /// This int width is not checked against ColumnMovingSeparatorWidth or the separator
        /// objects. Negative values are stored as given.
        /// </summary>
        private int _columnResizingSeparatorWidth;
            [ClientName("columnResizingSeparatorWidth")]
        public int ColumnResizingSeparatorWidth
        {
            get
            {
                return _columnResizingSeparatorWidth;
            }
            set {
                _columnResizingSeparatorWidth = value;
            MarkDirty("ColumnResizingSeparatorWidth");
            }
        }
        private int _columnMovingSeparatorWidth;
            [ClientName("columnMovingSeparatorWidth")]
        public int ColumnMovingSeparatorWidth
        {
            get
            {
                return _columnMovingSeparatorWidth;
            }
            set {
                _columnMovingSeparatorWidth = value;
            MarkDirty("ColumnMovingSeparatorWidth");
            }
        }
        /// <summary>
        /// The resizing and moving separator backgrounds are independent strings, each marked under
        /// its own property name.
        /// </summary>
        private string _columnResizingSeparatorBackground;
            [ClientName("columnResizingSeparatorBackground")]
        public string ColumnResizingSeparatorBackground
        {
            get
            {
                return _columnResizingSeparatorBackground;
            }
            set {
                _columnResizingSeparatorBackground = value;
            MarkDirty("ColumnResizingSeparatorBackground");
            }
        }
        private string _columnMovingSeparatorBackground;
            [ClientName("columnMovingSeparatorBackground")]
        public string ColumnMovingSeparatorBackground
        {
            get
            {
                return _columnMovingSeparatorBackground;
            }
            set {
                _columnMovingSeparatorBackground = value;
            MarkDirty("ColumnMovingSeparatorBackground");
            }
        }
        /// <summary>
        /// This flag is false until assigned and is independent of GroupHeaderDisplayMode and
        /// IsGroupRowSticky.
        /// </summary>
        private bool _isGroupCollapsable;
            [ClientName("isGroupCollapsable")]
        public bool IsGroupCollapsable
        {
            get
            {
                return _isGroupCollapsable;
            }
            set {
                _isGroupCollapsable = value;
            MarkDirty("IsGroupCollapsable");
            }
        }
        /// <summary>
        /// The display mode is a free string with no allowed-value check in this class.
        /// </summary>
        private string _groupHeaderDisplayMode;
            [ClientName("groupHeaderDisplayMode")]
        public string GroupHeaderDisplayMode
        {
            get
            {
                return _groupHeaderDisplayMode;
            }
            set {
                _groupHeaderDisplayMode = value;
            MarkDirty("GroupHeaderDisplayMode");
            }
        }
        /// <summary>
        /// This array of key names is stored by reference. Mutating its elements afterwards calls
        /// no MarkDirty, and null or an empty array is accepted.
        /// </summary>
        private string[] _primaryKey;
            [ClientName("primaryKey")]
        public string[] PrimaryKey
        {
            get
            {
                return _primaryKey;
            }
            set {
                _primaryKey = value;
            MarkDirty("PrimaryKey");
            }
        }
        /// <summary>
        /// ActualPrimaryKey is a separate field with its own public setter and dirty name.
        /// Assigning PrimaryKey never updates it, and assigning it never changes PrimaryKey.
        /// </summary>
        private string[] _actualPrimaryKey;
            [ClientName("actualPrimaryKey")]
        public string[] ActualPrimaryKey
        {
            get
            {
                return _actualPrimaryKey;
            }
            set {
                _actualPrimaryKey = value;
            MarkDirty("ActualPrimaryKey");
            }
        }
        /// <summary>
        /// The three ReactsTo flags are independent and read false until set. They are also
        /// separate from the matching Sort and Group change Ref strings near the end.
        /// </summary>
        private bool _reactsToSortChanges;
            [ClientName("reactsToSortChanges")]
        public bool ReactsToSortChanges
        {
            get
            {
                return _reactsToSortChanges;
            }
            set {
                _reactsToSortChanges = value;
            MarkDirty("ReactsToSortChanges");
            }
        }
        private bool _reactsToGroupChanges;
            [ClientName("reactsToGroupChanges")]
        public bool ReactsToGroupChanges
        {
            get
            {
                return _reactsToGroupChanges;
            }
            set {
                _reactsToGroupChanges = value;
            MarkDirty("ReactsToGroupChanges");
            }
        }
        private bool _reactsToFilterChanges;
            [ClientName("reactsToFilterChanges")]
        public bool ReactsToFilterChanges
        {
            get
            {
                return _reactsToFilterChanges;
            }
            set {
                _reactsToFilterChanges = value;
            MarkDirty("ReactsToFilterChanges");
            }
        }
        /// <summary>
        /// This is the first of the Ref properties. Although marked NativeProperty like the font
        /// members, each still has a hand-written setter that calls MarkDirty. The backing field
        /// name drops the Ref suffix, but the name passed to MarkDirty is the full
        /// "FilterExpressionsChangingRef".
        /// </summary>
        private string _filterExpressionsChanging;
            [NativeProperty]
            [ClientName("filterExpressionsChangingRef")]
        public string FilterExpressionsChangingRef
        {
            get
            {
                return _filterExpressionsChanging;
            }
            set
            {
                _filterExpressionsChanging = value;
                MarkDirty("FilterExpressionsChangingRef");
            }
        }
        /// <summary>
        /// The changed reference is stored apart from the changing reference above. Setting one
        /// never fills in the other.
        /// </summary>
        private string _filterExpressionsChanged;
            [NativeProperty]
            [ClientName("filterExpressionsChangedRef")]
        public string FilterExpressionsChangedRef
        {
            get
            {
                return _filterExpressionsChanged;
            }
            set
            {
                _filterExpressionsChanged = value;
                MarkDirty("FilterExpressionsChangedRef");
            }
        }
        /// <summary>
        /// The preview pointer down and up references are distinct from CellPointerDownRef and
        /// CellPointerUpRef below. Each of the four is assigned and marked on its own.
        /// </summary>
        private string _cellPreviewPointerDown;
            [NativeProperty]
            [ClientName("cellPreviewPointerDownRef")]
        public string CellPreviewPointerDownRef
        {
            get
            {
                return _cellPreviewPointerDown;
            }
            set
            {
                _cellPreviewPointerDown = value;
                MarkDirty("CellPreviewPointerDownRef");
            }
        }
        private string _cellPreviewPointerUp;
            [NativeProperty]
            [ClientName("cellPreviewPointerUpRef")]
        public string CellPreviewPointerUpRef
        {
            get
            {
                return _cellPreviewPointerUp;
            }
            set
            {
                _cellPreviewPointerUp = value;
                MarkDirty("CellPreviewPointerUpRef");
            }
        }
        /// <summary>
        /// A null assignment is accepted. It clears the field and still calls MarkDirty with
        /// "CellPointerDownRef".
        /// </summary>
        private string _cellPointerDown;
            [NativeProperty]
            [ClientName("cellPointerDownRef")]
        public string CellPointerDownRef
        {
            get
            {
                return _cellPointerDown;
            }
            set
            {
                _cellPointerDown = value;
                MarkDirty("CellPointerDownRef");
            }
        }
        private string _cellPointerUp;
            [NativeProperty]
            [ClientName("cellPointerUpRef")]
        public string CellPointerUpRef
        {
            get
            {
                return _cellPointerUp;
            }
            set
            {
                _cellPointerUp = value;
                MarkDirty("CellPointerUpRef");
            }
        }
        /// <summary>
        /// The click reference is independent of the pointer down and up references. Setting it
        /// does not populate them.
        /// </summary>
        private string _cellClicked;
            [NativeProperty]
            [ClientName("cellClickedRef")]
        public string CellClickedRef
        {
            get
            {
                return _cellClicked;
            }
            set
            {
                _cellClicked = value;
                MarkDirty("CellClickedRef");
            }
        }
        /// <summary>
        /// This reference is stored separately from ReactsToSortChanges. Setting it does not turn
        /// that flag on, and the flag does not require it.
        /// </summary>
        private string _sortDescriptionsChanged;
            [NativeProperty]
            [ClientName("sortDescriptionsChangedRef")]
        public string SortDescriptionsChangedRef
        {
            get
            {
                return _sortDescriptionsChanged;
            }
            set
            {
                _sortDescriptionsChanged = value;
                MarkDirty("SortDescriptionsChangedRef");
            }
        }
        /// <summary>
        /// The group change reference is likewise separate from ReactsToGroupChanges.
        /// </summary>
        private string _groupDescriptionsChanged;
            [NativeProperty]
            [ClientName("groupDescriptionsChangedRef")]
        public string GroupDescriptionsChangedRef
        {
            get
            {
                return _groupDescriptionsChanged;
            }
            set
            {
                _groupDescriptionsChanged = value;
                MarkDirty("GroupDescriptionsChangedRef");
            }
        }
        /// <summary>
        /// This reference is independent of the AutoGenerateColumns flag. Assigning it leaves
        /// AutoGenerateColumns at its current value.
        /// </summary>
        private string _columnsAutoGenerated;
            [NativeProperty]
            [ClientName("columnsAutoGeneratedRef")]
        public string ColumnsAutoGeneratedRef
        {
            get
            {
                return _columnsAutoGenerated;
            }
            set
            {
                _columnsAutoGenerated = value;
                MarkDirty("ColumnsAutoGeneratedRef");
            }
        }
        /// <summary>
        /// The selected items, keys, cells and cell ranges references each hold one string with its
        /// own dirty name. Setting one never sets the others.
        /// </summary>
        private string _selectedItemsChanged;
            [NativeProperty]
            [ClientName("selectedItemsChangedRef")]
        public string SelectedItemsChangedRef
        {
            get
            {
                return _selectedItemsChanged;
            }
            set
            {
                _selectedItemsChanged = value;
                MarkDirty("SelectedItemsChangedRef");
            }
        }
        private string _selectedKeysChanged;
            [NativeProperty]
            [ClientName("selectedKeysChangedRef")]
        public string SelectedKeysChangedRef
        {
            get
            {
                return _selectedKeysChanged;
            }
            set
            {
                _selectedKeysChanged = value;
                MarkDirty("SelectedKeysChangedRef");
            }
        }
        private string _selectedCellsChanged;
            [NativeProperty]
            [ClientName("selectedCellsChangedRef")]
        public string SelectedCellsChangedRef
        {
            get
            {
                return _selectedCellsChanged;
            }
            set
            {
                _selectedCellsChanged = value;
                MarkDirty("SelectedCellsChangedRef");
            }
        }
        /// <summary>
        /// This reference is separate from ActiveCell. Assigning ActiveCell does not set it, and
        /// assigning it does not change ActiveCell.
        /// </summary>
        private string _activeCellChanged;
            [NativeProperty]
            [ClientName("activeCellChangedRef")]
        public string ActiveCellChangedRef
        {
            get
            {
                return _activeCellChanged;
            }
            set
            {
                _activeCellChanged = value;
                MarkDirty("ActiveCellChangedRef");
            }
        }
        /// <summary>
        /// This is the last Ref property and follows the same pattern: store the string first, then
        /// call MarkDirty with the full property name "SelectedCellRangesChangedRef".
        /// </summary>
        private string _selectedCellRangesChanged;
            [NativeProperty]
            [ClientName("selectedCellRangesChangedRef")]
        public string SelectedCellRangesChangedRef
        {
            get
            {
                return _selectedCellRangesChanged;
            }
            set
            {
                _selectedCellRangesChanged = value;
                MarkDirty("SelectedCellRangesChangedRef");
            }
        }
    }
}
