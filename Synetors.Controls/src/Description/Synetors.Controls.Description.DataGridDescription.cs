/*
 * Holds a large set of data grid settings as plain mutable state. Every public property except
 * Type has its own private field and a getter and setter, and each setter stores the value and
 * then calls the inherited MarkDirty with the property's PascalCase name. No setter compares old
 * and new values, checks ranges, rejects null or copies arrays, so every assignment reaches
 * MarkDirty, even one that repeats the current value. Properties are independent of one another:
 * nothing here derives one value from another, keeps pairs in step, or requires an order of
 * assignment.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{

    /// <summary>
    /// Extends Description and adds only state. Each settable property is one field behind an
    /// accessor pair, and Type is the only computed member. Nothing in the class reacts to a change
    /// beyond the single MarkDirty call in the setter that made it.
    /// </summary>
    [DontHide, DontObfuscate]
    public class DataGridDescription : Description

    {
        /// <summary>
        /// These first five fields back properties declared without a ClientName attribute. Every
        /// other settable property in the class has one, but these setters still pass the
        /// PascalCase property name to MarkDirty.
        /// </summary>
        private string _width;
        private string _height;
        private bool _isGroupByAreaVisible;
        private bool _isPagerVisible;
        private bool _isToolbarVisible;
        /// <summary>
        /// Width is kept as a string, not a number, so a value such as "100%" or "300px" is stored
        /// exactly as given. Nothing here parses or validates it, and null is accepted.
        /// </summary>
        public string Width
        {
            get { return this._width; }
            set { this._width = value; this.MarkDirty("Width"); }
        }
        /// <summary>
        /// Height follows Width: a free-form string with no parsing. Setting it reports only
        /// "Height" and leaves Width as it was.
        /// </summary>
        public string Height
        {
            get { return this._height; }
            set { this._height = value; this.MarkDirty("Height"); }
        }
        /// <summary>
        /// Defaults to false. Because the setter does not compare values, assigning false to an
        /// instance that already holds false still calls MarkDirty("IsGroupByAreaVisible").
        /// </summary>
        public bool IsGroupByAreaVisible
        {
            get { return this._isGroupByAreaVisible; }
            set { this._isGroupByAreaVisible = value; this.MarkDirty("IsGroupByAreaVisible"); }
        }
        /// <summary>
        /// This flag is separate from PageSize further down. Turning it on does not set a page
        /// size, and a PageSize of zero is not rejected while this is true.
        /// </summary>
        public bool IsPagerVisible
        {
            get { return this._isPagerVisible; }
            set { this._isPagerVisible = value; this.MarkDirty("IsPagerVisible"); }
        }
        /// <summary>
        /// This flag does not cascade to IsToolbarColumnChooserVisible or
        /// IsToolbarColumnPinningVisible, so each of those must be assigned on its own.
        /// </summary>
        public bool IsToolbarVisible
        {
            get { return this._isToolbarVisible; }
            set { this._isToolbarVisible = value; this.MarkDirty("IsToolbarVisible"); }
        }
        /// <summary>
        /// Computed, read-only and virtual. It has no field and no setter, so it never reaches
        /// MarkDirty, and a derived description may override it to return something other than
        /// "DataGrid".
        /// </summary>
        public virtual string Type { get { return "DataGrid"; } }
        /// <summary>
        /// The constructor does no work, so each field starts at its type default: null for
        /// strings, arrays and nested descriptions, false for bools, 0 for ints and doubles, and
        /// default(DateTime) for TodayOverride. Only later assignments through the setters call
        /// MarkDirty.
        /// </summary>
        public DataGridDescription() { }

        /// <summary>
        /// From here on, each field comes just before its property, and the property carries
        /// ClientName. The attribute text is the property name with its first letter lowercased, so
        /// Theme maps to "theme" while MarkDirty receives "Theme". That two-spelling pattern holds
        /// for every property below.
        /// </summary>
        private string _theme;
        [ClientName("theme")]
        public string Theme
        {
            get
            {
                return this._theme;
            }
            // The field is written before MarkDirty runs, in this setter and in every other one.
            // Any MarkDirty logic that reads the property back therefore sees the new value, not
            // the old one.
            set
            {
                this._theme = value;
                this.MarkDirty("Theme");
            }
        }

        /// <summary>
        /// A mode held as an unchecked string. Any text, including null, is stored as given and
        /// reported under "ColumnResizingMode".
        /// </summary>
        private string _columnResizingMode;
        [ClientName("columnResizingMode")]
        public string ColumnResizingMode
        {
            get
            {
                return this._columnResizingMode;
            }
            set
            {
                this._columnResizingMode = value;
                this.MarkDirty("ColumnResizingMode");
            }
        }

        /// <summary>
        /// Named like ColumnResizingMode but stored in its own field. Changing one leaves the
        /// other's value untouched, and this setter reports only "ColumnMovingMode".
        /// </summary>
        private string _columnMovingMode;
        [ClientName("columnMovingMode")]
        public string ColumnMovingMode
        {
            get
            {
                return this._columnMovingMode;
            }
            set
            {
                this._columnMovingMode = value;
                this.MarkDirty("ColumnMovingMode");
            }
        }

        /// <summary>
        /// Stored apart from RowHoverBackground, RowHoverTextColor and RowHoverAnimationMode. Those
        /// can be set while this flag is false, because no setter here reads another property.
        /// </summary>
        private bool _isRowHoverEnabled;
        [ClientName("isRowHoverEnabled")]
        public bool IsRowHoverEnabled
        {
            get
            {
                return this._isRowHoverEnabled;
            }
            set
            {
                this._isRowHoverEnabled = value;
                this.MarkDirty("IsRowHoverEnabled");
            }
        }

        /// <summary>
        /// The row-hover background and text color are two separate strings. Setting one does not
        /// default or clear the other, so a caller styling hover must assign both.
        /// </summary>
        private string _rowHoverBackground;
        [ClientName("rowHoverBackground")]
        public string RowHoverBackground
        {
            get
            {
                return this._rowHoverBackground;
            }
            set
            {
                this._rowHoverBackground = value;
                this.MarkDirty("RowHoverBackground");
            }
        }

        private string _rowHoverTextColor;
        [ClientName("rowHoverTextColor")]
        public string RowHoverTextColor
        {
            get
            {
                return this._rowHoverTextColor;
            }
            set
            {
                this._rowHoverTextColor = value;
                this.MarkDirty("RowHoverTextColor");
            }
        }

        /// <summary>
        /// EditRowBorder is one string, kept beside four per-side double widths. The class never
        /// splits this string into widths or builds it from them.
        /// </summary>
        private string _editRowBorder;
        [ClientName("editRowBorder")]
        public string EditRowBorder
        {
            get
            {
                return this._editRowBorder;
            }
            set
            {
                this._editRowBorder = value;
                this.MarkDirty("EditRowBorder");
            }
        }

        /// <summary>
        /// One of four per-side doubles. Each side has its own field and MarkDirty name, so a
        /// uniform width of 2 takes four assignments and four MarkDirty calls: Bottom, Left, Right
        /// and Top.
        /// </summary>
        private double _editRowBorderWidthBottom;
        [ClientName("editRowBorderWidthBottom")]
        public double EditRowBorderWidthBottom
        {
            get
            {
                return this._editRowBorderWidthBottom;
            }
            set
            {
                this._editRowBorderWidthBottom = value;
                this.MarkDirty("EditRowBorderWidthBottom");
            }
        }

        /// <summary>
        /// Stays 0.0 until set. Negative, NaN or infinite values are stored unchanged because the
        /// setter does no range check.
        /// </summary>
        private double _editRowBorderWidthLeft;
        [ClientName("editRowBorderWidthLeft")]
        public double EditRowBorderWidthLeft
        {
            get
            {
                return this._editRowBorderWidthLeft;
            }
            set
            {
                this._editRowBorderWidthLeft = value;
                this.MarkDirty("EditRowBorderWidthLeft");
            }
        }

        /// <summary>
        /// The sides are declared as Bottom, Left, Right, Top. That order has no effect in this
        /// class, since each side is read and written independently.
        /// </summary>
        private double _editRowBorderWidthRight;
        [ClientName("editRowBorderWidthRight")]
        public double EditRowBorderWidthRight
        {
            get
            {
                return this._editRowBorderWidthRight;
            }
            set
            {
                this._editRowBorderWidthRight = value;
                this.MarkDirty("EditRowBorderWidthRight");
            }
        }

        /// <summary>
        /// Example: assigning 2 stores 2.0 and calls MarkDirty("EditRowBorderWidthTop"). Assigning
        /// 2 again repeats the call, because equal values are not filtered out.
        /// </summary>
        private double _editRowBorderWidthTop;
        [ClientName("editRowBorderWidthTop")]
        public double EditRowBorderWidthTop
        {
            get
            {
                return this._editRowBorderWidthTop;
            }
            set
            {
                this._editRowBorderWidthTop = value;
                this.MarkDirty("EditRowBorderWidthTop");
            }
        }

        /// <summary>
        /// Holds a reference to a nested SectionHeaderDescription. The setter sees only a change of
        /// reference, so edits made later to that same object never pass through this setter or its
        /// MarkDirty call.
        /// </summary>
        private SectionHeaderDescription _sectionHeader;
        [ClientName("sectionHeader")]
        public SectionHeaderDescription SectionHeader
        {
            get
            {
                return this._sectionHeader;
            }
            set
            {
                this._sectionHeader = value;
                this.MarkDirty("SectionHeader");
            }
        }

        /// <summary>
        /// Also a nested description held by reference, null by default. Assigning null is accepted
        /// and reported like any other value.
        /// </summary>
        private SummaryRowRootDescription _summaryRowRoot;
        [ClientName("summaryRowRoot")]
        public SummaryRowRootDescription SummaryRowRoot
        {
            get
            {
                return this._summaryRowRoot;
            }
            set
            {
                this._summaryRowRoot = value;
                this.MarkDirty("SummaryRowRoot");
            }
        }

        /// <summary>
        /// Root and section summary rows are two separate nested objects. Nothing stops the same
        /// instance being assigned to both, and the two properties would then share one object.
        /// </summary>
        private SummaryRowSectionDescription _summaryRowSection;
        [ClientName("summaryRowSection")]
        public SummaryRowSectionDescription SummaryRowSection
        {
            get
            {
                return this._summaryRowSection;
            }
            set
            {
                this._summaryRowSection = value;
                this.MarkDirty("SummaryRowSection");
            }
        }

        /// <summary>
        /// The nested separator object sits apart from the flat RowSeparatorHeight and
        /// RowSeparatorBackground values further down. The class never syncs the object with those
        /// values.
        /// </summary>
        private RowSeparatorDescription _rowSeparator;
        [ClientName("rowSeparator")]
        public RowSeparatorDescription RowSeparator
        {
            get
            {
                return this._rowSeparator;
            }
            set
            {
                this._rowSeparator = value;
                this.MarkDirty("RowSeparator");
            }
        }

        /// <summary>
        /// HeaderRowSeparator and HeaderSeparator have different types and fields, and so do the
        /// flat HeaderRowSeparatorBackground and HeaderSeparatorBackground strings further down.
        /// Editing any one of the four leaves the other three as they were.
        /// </summary>
        private HeaderRowSeparatorDescription _headerRowSeparator;
        [ClientName("headerRowSeparator")]
        public HeaderRowSeparatorDescription HeaderRowSeparator
        {
            get
            {
                return this._headerRowSeparator;
            }
            set
            {
                this._headerRowSeparator = value;
                this.MarkDirty("HeaderRowSeparator");
            }
        }

        private HeaderSeparatorDescription _headerSeparator;
        [ClientName("headerSeparator")]
        public HeaderSeparatorDescription HeaderSeparator
        {
            get
            {
                return this._headerSeparator;
            }
            set
            {
                this._headerSeparator = value;
                this.MarkDirty("HeaderSeparator");
            }
        }

        /// <summary>
        /// The nested resizing separator coexists with the flat ColumnResizingSeparatorWidth,
        /// ColumnResizingSeparatorOpacity and ColumnResizingSeparatorBackground. Both forms can be
        /// set at once, and neither overrides the other here.
        /// </summary>
        private ColumnResizingSeparatorDescription _columnResizingSeparator;
        [ClientName("columnResizingSeparator")]
        public ColumnResizingSeparatorDescription ColumnResizingSeparator
        {
            get
            {
                return this._columnResizingSeparator;
            }
            set
            {
                this._columnResizingSeparator = value;
                this.MarkDirty("ColumnResizingSeparator");
            }
        }

        /// <summary>
        /// The moving separator has the same nested-versus-flat split, with
        /// ColumnMovingSeparatorWidth, ColumnMovingSeparatorOpacity and
        /// ColumnMovingSeparatorBackground held separately.
        /// </summary>
        private ColumnMovingSeparatorDescription _columnMovingSeparator;
        [ClientName("columnMovingSeparator")]
        public ColumnMovingSeparatorDescription ColumnMovingSeparator
        {
            get
            {
                return this._columnMovingSeparator;
            }
            set
            {
                this._columnMovingSeparator = value;
                this.MarkDirty("ColumnMovingSeparator");
            }
        }

        /// <summary>
        /// Nested object whose flat counterpart is the int PinnedAreaSeparatorWidth. The two are
        /// stored and reported separately.
        /// </summary>
        private PinnedAreaSeparatorDescription _pinnedAreaSeparator;
        [ClientName("pinnedAreaSeparator")]
        public PinnedAreaSeparatorDescription PinnedAreaSeparator
        {
            get
            {
                return this._pinnedAreaSeparator;
            }
            set
            {
                this._pinnedAreaSeparator = value;
                this.MarkDirty("PinnedAreaSeparator");
            }
        }

        /// <summary>
        /// The array is stored by reference, not copied. Changing an element after assignment
        /// changes what the getter returns, but MarkDirty is called only when a whole array is
        /// assigned again.
        /// </summary>
        private string[] _autoGenerateDesiredProperties;
        [ClientName("autoGenerateDesiredProperties")]
        public string[] AutoGenerateDesiredProperties
        {
            get
            {
                return this._autoGenerateDesiredProperties;
            }
            set
            {
                this._autoGenerateDesiredProperties = value;
                this.MarkDirty("AutoGenerateDesiredProperties");
            }
        }

        private string[] _dataSourceDesiredProperties;
        [ClientName("dataSourceDesiredProperties")]
        public string[] DataSourceDesiredProperties
        {
            get
            {
                return this._dataSourceDesiredProperties;
            }
            set
            {
                this._dataSourceDesiredProperties = value;
                this.MarkDirty("DataSourceDesiredProperties");
            }
        }

        /// <summary>
        /// Density is an unchecked string. The class does not change RowHeight, HeaderHeight or any
        /// font size in response to it.
        /// </summary>
        private string _density;
        [ClientName("density")]
        public string Density
        {
            get
            {
                return this._density;
            }
            set
            {
                this._density = value;
                this.MarkDirty("Density");
            }
        }

        /// <summary>
        /// An int with its own setter, next to RowHeight. This class neither computes it from
        /// RowHeight nor keeps the two equal, so they can hold different numbers, such as 40 and
        /// 30.
        /// </summary>
        private int _actualRowHeight;
        [ClientName("actualRowHeight")]
        public int ActualRowHeight
        {
            get
            {
                return this._actualRowHeight;
            }
            set
            {
                this._actualRowHeight = value;
                this.MarkDirty("ActualRowHeight");
            }
        }

        /// <summary>
        /// Stored as an int, so fractional row heights cannot be held here. DefaultColumnMinWidth
        /// and the font sizes are doubles instead.
        /// </summary>
        private int _rowHeight;
        [ClientName("rowHeight")]
        public int RowHeight
        {
            get
            {
                return this._rowHeight;
            }
            set
            {
                this._rowHeight = value;
                this.MarkDirty("RowHeight");
            }
        }

        /// <summary>
        /// A double that defaults to 0.0. The class does not compare it with any column or with
        /// Width.
        /// </summary>
        private double _defaultColumnMinWidth;
        [ClientName("defaultColumnMinWidth")]
        public double DefaultColumnMinWidth
        {
            get
            {
                return this._defaultColumnMinWidth;
            }
            set
            {
                this._defaultColumnMinWidth = value;
                this.MarkDirty("DefaultColumnMinWidth");
            }
        }

        /// <summary>
        /// Paired with HeaderHeight the same way ActualRowHeight is paired with RowHeight: two
        /// independent ints with no link between them in this class.
        /// </summary>
        private int _actualHeaderHeight;
        [ClientName("actualHeaderHeight")]
        public int ActualHeaderHeight
        {
            get
            {
                return this._actualHeaderHeight;
            }
            set
            {
                this._actualHeaderHeight = value;
                this.MarkDirty("ActualHeaderHeight");
            }
        }

        /// <summary>
        /// Zero until set. Negative values are accepted because the int setter does no range check.
        /// </summary>
        private int _headerHeight;
        [ClientName("headerHeight")]
        public int HeaderHeight
        {
            get
            {
                return this._headerHeight;
            }
            set
            {
                this._headerHeight = value;
                this.MarkDirty("HeaderHeight");
            }
        }

        /// <summary>
        /// Three data-source properties coexist: this string reference, DataSource and
        /// GenericDataSource. Any combination can be set, including all three or none, because no
        /// setter clears the others.
        /// </summary>
        private string _dataSourceRef;
        [ClientName("dataSourceRef")]
        public string DataSourceRef
        {
            get
            {
                return this._dataSourceRef;
            }
            set
            {
                this._dataSourceRef = value;
                this.MarkDirty("DataSourceRef");
            }
        }

        /// <summary>
        /// Typed as the base description, so an instance of any subclass can be assigned. The
        /// getter returns the stored reference itself.
        /// </summary>
        private BaseDataSourceDescription _dataSource;
        [ClientName("dataSource")]
        public BaseDataSourceDescription DataSource
        {
            get
            {
                return this._dataSource;
            }
            set
            {
                this._dataSource = value;
                this.MarkDirty("DataSource");
            }
        }

        /// <summary>
        /// Kept in its own field. Assigning it does not null DataSource or DataSourceRef, and
        /// reading it does not fall back to either.
        /// </summary>
        private BaseGenericDataSourceDescription _genericDataSource;
        [ClientName("genericDataSource")]
        public BaseGenericDataSourceDescription GenericDataSource
        {
            get
            {
                return this._genericDataSource;
            }
            set
            {
                this._genericDataSource = value;
                this.MarkDirty("GenericDataSource");
            }
        }

        /// <summary>
        /// An unchecked string. Setting it does not change ExpandCollapseOnSectionHeaderClick or
        /// any sort property.
        /// </summary>
        private string _headerClickAction;
        [ClientName("headerClickAction")]
        public string HeaderClickAction
        {
            get
            {
                return this._headerClickAction;
            }
            set
            {
                this._headerClickAction = value;
                this.MarkDirty("HeaderClickAction");
            }
        }

        /// <summary>
        /// EditMode, EditModeClickAction, EditOnKeyPress and AutoAcceptEdits are four separate
        /// fields. Each is set and reported on its own, with no checks between them.
        /// </summary>
        private string _editMode;
        [ClientName("editMode")]
        public string EditMode
        {
            get
            {
                return this._editMode;
            }
            set
            {
                this._editMode = value;
                this.MarkDirty("EditMode");
            }
        }

        private string _editModeClickAction;
        [ClientName("editModeClickAction")]
        public string EditModeClickAction
        {
            get
            {
                return this._editModeClickAction;
            }
            set
            {
                this._editModeClickAction = value;
                this.MarkDirty("EditModeClickAction");
            }
        }

        /// <summary>
        /// False by default. Like the other bools, it can be set whether or not EditMode has been
        /// assigned.
        /// </summary>
        private bool _editOnKeyPress;
        [ClientName("editOnKeyPress")]
        public bool EditOnKeyPress
        {
            get
            {
                return this._editOnKeyPress;
            }
            set
            {
                this._editOnKeyPress = value;
                this.MarkDirty("EditOnKeyPress");
            }
        }

        /// <summary>
        /// This flag sits beside the Columns array. Setting it true does not fill Columns or
        /// ActualColumns, and setting it false does not clear them.
        /// </summary>
        private bool _autoGenerateColumns;
        [ClientName("autoGenerateColumns")]
        public bool AutoGenerateColumns
        {
            get
            {
                return this._autoGenerateColumns;
            }
            set
            {
                this._autoGenerateColumns = value;
                this.MarkDirty("AutoGenerateColumns");
            }
        }

        /// <summary>
        /// An int height for row separators, separate from the nested RowSeparator object. Zero is
        /// the default and is stored like any other value.
        /// </summary>
        private int _rowSeparatorHeight;
        [ClientName("rowSeparatorHeight")]
        public int RowSeparatorHeight
        {
            get
            {
                return this._rowSeparatorHeight;
            }
            set
            {
                this._rowSeparatorHeight = value;
                this.MarkDirty("RowSeparatorHeight");
            }
        }

        /// <summary>
        /// A plain bool with no dependencies. Its MarkDirty name is
        /// "IsPlaceholderRenderingEnabled".
        /// </summary>
        private bool _isPlaceholderRenderingEnabled;
        [ClientName("isPlaceholderRenderingEnabled")]
        public bool IsPlaceholderRenderingEnabled
        {
            get
            {
                return this._isPlaceholderRenderingEnabled;
            }
            set
            {
                this._isPlaceholderRenderingEnabled = value;
                this.MarkDirty("IsPlaceholderRenderingEnabled");
            }
        }

        /// <summary>
        /// First of several animation modes held as strings: column adding, property updating, cell
        /// data loaded, row selection, row hover, cell selection, and later column resizing,
        /// showing, moving, hiding and exchanging. Each mode has its own field and MarkDirty name,
        /// and none is checked against AnimationSettings.
        /// </summary>
        private string _columnAddingAnimationMode;
        [ClientName("columnAddingAnimationMode")]
        public string ColumnAddingAnimationMode
        {
            get
            {
                return this._columnAddingAnimationMode;
            }
            set
            {
                this._columnAddingAnimationMode = value;
                this.MarkDirty("ColumnAddingAnimationMode");
            }
        }

        private string _columnPropertyUpdatingAnimationMode;
        [ClientName("columnPropertyUpdatingAnimationMode")]
        public string ColumnPropertyUpdatingAnimationMode
        {
            get
            {
                return this._columnPropertyUpdatingAnimationMode;
            }
            set
            {
                this._columnPropertyUpdatingAnimationMode = value;
                this.MarkDirty("ColumnPropertyUpdatingAnimationMode");
            }
        }

        /// <summary>
        /// Unlike its neighbors, this mode is named for cells rather than columns, but it is stored
        /// and reported the same way, as an unchecked string.
        /// </summary>
        private string _cellDataLoadedAnimationMode;
        [ClientName("cellDataLoadedAnimationMode")]
        public string CellDataLoadedAnimationMode
        {
            get
            {
                return this._cellDataLoadedAnimationMode;
            }
            set
            {
                this._cellDataLoadedAnimationMode = value;
                this.MarkDirty("CellDataLoadedAnimationMode");
            }
        }

        private string _rowSelectionAnimationMode;
        [ClientName("rowSelectionAnimationMode")]
        public string RowSelectionAnimationMode
        {
            get
            {
                return this._rowSelectionAnimationMode;
            }
            set
            {
                this._rowSelectionAnimationMode = value;
                this.MarkDirty("RowSelectionAnimationMode");
            }
        }

        /// <summary>
        /// RowHoverAnimationMode does not depend on IsRowHoverEnabled. Both are stored as given,
        /// whatever the other holds.
        /// </summary>
        private string _rowHoverAnimationMode;
        [ClientName("rowHoverAnimationMode")]
        public string RowHoverAnimationMode
        {
            get
            {
                return this._rowHoverAnimationMode;
            }
            set
            {
                this._rowHoverAnimationMode = value;
                this.MarkDirty("RowHoverAnimationMode");
            }
        }

        private string _cellSelectionAnimationMode;
        [ClientName("cellSelectionAnimationMode")]
        public string CellSelectionAnimationMode
        {
            get
            {
                return this._cellSelectionAnimationMode;
            }
            set
            {
                this._cellSelectionAnimationMode = value;
                this.MarkDirty("CellSelectionAnimationMode");
            }
        }

        /// <summary>
        /// The nested animation settings object is held by reference. The string mode properties
        /// around it are not read from or written into this object by the class.
        /// </summary>
        private GridAnimationSettingsDescription _animationSettings;
        [ClientName("animationSettings")]
        public GridAnimationSettingsDescription AnimationSettings
        {
            get
            {
                return this._animationSettings;
            }
            set
            {
                this._animationSettings = value;
                this.MarkDirty("AnimationSettings");
            }
        }

        /// <summary>
        /// The column animation modes resume here after AnimationSettings. They are unchecked
        /// strings like those above, each reporting its own name.
        /// </summary>
        private string _columnResizingAnimationMode;
        [ClientName("columnResizingAnimationMode")]
        public string ColumnResizingAnimationMode
        {
            get
            {
                return this._columnResizingAnimationMode;
            }
            set
            {
                this._columnResizingAnimationMode = value;
                this.MarkDirty("ColumnResizingAnimationMode");
            }
        }

        private string _columnShowingAnimationMode;
        [ClientName("columnShowingAnimationMode")]
        public string ColumnShowingAnimationMode
        {
            get
            {
                return this._columnShowingAnimationMode;
            }
            set
            {
                this._columnShowingAnimationMode = value;
                this.MarkDirty("ColumnShowingAnimationMode");
            }
        }

        private string _columnMovingAnimationMode;
        [ClientName("columnMovingAnimationMode")]
        public string ColumnMovingAnimationMode
        {
            get
            {
                return this._columnMovingAnimationMode;
            }
            set
            {
                this._columnMovingAnimationMode = value;
                this.MarkDirty("ColumnMovingAnimationMode");
            }
        }

        private string _columnHidingAnimationMode;
        [ClientName("columnHidingAnimationMode")]
        public string ColumnHidingAnimationMode
        {
            get
            {
                return this._columnHidingAnimationMode;
            }
            set
            {
                this._columnHidingAnimationMode = value;
                this.MarkDirty("ColumnHidingAnimationMode");
            }
        }

        /// <summary>
        /// The last column animation mode. Like the rest, null is accepted and nothing compares it
        /// with the other modes.
        /// </summary>
        private string _columnExchangingAnimationMode;
        [ClientName("columnExchangingAnimationMode")]
        public string ColumnExchangingAnimationMode
        {
            get
            {
                return this._columnExchangingAnimationMode;
            }
            set
            {
                this._columnExchangingAnimationMode = value;
                this.MarkDirty("ColumnExchangingAnimationMode");
            }
        }

        /// <summary>
        /// SelectionMode, ActivationMode and SelectionBehavior are three independent strings. No
        /// combination is rejected, and setting one never resets the existing selection arrays.
        /// </summary>
        private string _selectionMode;
        [ClientName("selectionMode")]
        public string SelectionMode
        {
            get
            {
                return this._selectionMode;
            }
            set
            {
                this._selectionMode = value;
                this.MarkDirty("SelectionMode");
            }
        }

        private string _activationMode;
        [ClientName("activationMode")]
        public string ActivationMode
        {
            get
            {
                return this._activationMode;
            }
            set
            {
                this._activationMode = value;
                this.MarkDirty("ActivationMode");
            }
        }

        private string _selectionBehavior;
        [ClientName("selectionBehavior")]
        public string SelectionBehavior
        {
            get
            {
                return this._selectionBehavior;
            }
            set
            {
                this._selectionBehavior = value;
                this.MarkDirty("SelectionBehavior");
            }
        }

        /// <summary>
        /// A bool for drag selection. Setting it does not alter SelectionMode or any selection
        /// array.
        /// </summary>
        private bool _mouseDragSelectionEnabled;
        [ClientName("mouseDragSelectionEnabled")]
        public bool MouseDragSelectionEnabled
        {
            get
            {
                return this._mouseDragSelectionEnabled;
            }
            set
            {
                this._mouseDragSelectionEnabled = value;
                this.MarkDirty("MouseDragSelectionEnabled");
            }
        }

        /// <summary>
        /// Selected items are held as object[], so elements of any type, including null, are
        /// accepted. The array is kept by reference, like the other arrays here.
        /// </summary>
        private object[] _selectedItems;
        [ClientName("selectedItems")]
        public object[] SelectedItems
        {
            get
            {
                return this._selectedItems;
            }
            set
            {
                this._selectedItems = value;
                this.MarkDirty("SelectedItems");
            }
        }

        /// <summary>
        /// A selection can be given as items, keys, cells or cell ranges. These are four separate
        /// arrays, and the class never translates one into another or clears the others when one is
        /// set.
        /// </summary>
        private PrimaryKeyValueDescription[] _selectedKeys;
        [ClientName("selectedKeys")]
        public PrimaryKeyValueDescription[] SelectedKeys
        {
            get
            {
                return this._selectedKeys;
            }
            set
            {
                this._selectedKeys = value;
                this.MarkDirty("SelectedKeys");
            }
        }

        /// <summary>
        /// An array of cell keys, replaced only as a whole. Element edits made in place do not call
        /// MarkDirty.
        /// </summary>
        private CellKeyDescription[] _selectedCells;
        [ClientName("selectedCells")]
        public CellKeyDescription[] SelectedCells
        {
            get
            {
                return this._selectedCells;
            }
            set
            {
                this._selectedCells = value;
                this.MarkDirty("SelectedCells");
            }
        }

        /// <summary>
        /// No count check against MaxSelectedCellRanges: an array longer than that number is stored
        /// as is.
        /// </summary>
        private CellRangeDescription[] _selectedCellRanges;
        [ClientName("selectedCellRanges")]
        public CellRangeDescription[] SelectedCellRanges
        {
            get
            {
                return this._selectedCellRanges;
            }
            set
            {
                this._selectedCellRanges = value;
                this.MarkDirty("SelectedCellRanges");
            }
        }

        /// <summary>
        /// Pinned rows can be given as items or as keys, in two independent arrays. Setting one
        /// leaves the other unchanged.
        /// </summary>
        private object[] _pinnedItems;
        [ClientName("pinnedItems")]
        public object[] PinnedItems
        {
            get
            {
                return this._pinnedItems;
            }
            set
            {
                this._pinnedItems = value;
                this.MarkDirty("PinnedItems");
            }
        }

        /// <summary>
        /// Keys use the same PrimaryKeyValueDescription type as SelectedKeys. The two arrays can
        /// even be the same instance, since neither setter copies.
        /// </summary>
        private PrimaryKeyValueDescription[] _pinnedKeys;
        [ClientName("pinnedKeys")]
        public PrimaryKeyValueDescription[] PinnedKeys
        {
            get
            {
                return this._pinnedKeys;
            }
            set
            {
                this._pinnedKeys = value;
                this.MarkDirty("PinnedKeys");
            }
        }

        /// <summary>
        /// Master flag for column options, stored apart from UseNewerColumnOptionsMenu,
        /// IsColumnOptionsSummariesEnabled and IsColumnOptionsGroupingEnabled. Turning it off does
        /// not change those three.
        /// </summary>
        private bool _isColumnOptionsEnabled;
        [ClientName("isColumnOptionsEnabled")]
        public bool IsColumnOptionsEnabled
        {
            get
            {
                return this._isColumnOptionsEnabled;
            }
            set
            {
                this._isColumnOptionsEnabled = value;
                this.MarkDirty("IsColumnOptionsEnabled");
            }
        }

        /// <summary>
        /// A plain bool, read back exactly as last assigned. It has no effect on the other
        /// column-options fields in this class.
        /// </summary>
        private bool _useNewerColumnOptionsMenu;
        [ClientName("useNewerColumnOptionsMenu")]
        public bool UseNewerColumnOptionsMenu
        {
            get
            {
                return this._useNewerColumnOptionsMenu;
            }
            set
            {
                this._useNewerColumnOptionsMenu = value;
                this.MarkDirty("UseNewerColumnOptionsMenu");
            }
        }

        /// <summary>
        /// A plain bool. Its value is not tied to IsGroupCollapsable or IsGroupExpandedDefault.
        /// </summary>
        private bool _isGroupRowSticky;
        [ClientName("isGroupRowSticky")]
        public bool IsGroupRowSticky
        {
            get
            {
                return this._isGroupRowSticky;
            }
            set
            {
                this._isGroupRowSticky = value;
                this.MarkDirty("IsGroupRowSticky");
            }
        }

        /// <summary>
        /// This flag is separate from HeaderSeparatorWidth and HeaderSeparatorBackground. A width
        /// of 0 with this flag true, or the reverse, is stored without complaint.
        /// </summary>
        private bool _isHeaderSeparatorVisible;
        [ClientName("isHeaderSeparatorVisible")]
        public bool IsHeaderSeparatorVisible
        {
            get
            {
                return this._isHeaderSeparatorVisible;
            }
            set
            {
                this._isHeaderSeparatorVisible = value;
                this.MarkDirty("IsHeaderSeparatorVisible");
            }
        }

        /// <summary>
        /// Selected-cell background and text color are two strings that default to null and are set
        /// one at a time.
        /// </summary>
        private string _cellSelectedBackground;
        [ClientName("cellSelectedBackground")]
        public string CellSelectedBackground
        {
            get
            {
                return this._cellSelectedBackground;
            }
            set
            {
                this._cellSelectedBackground = value;
                this.MarkDirty("CellSelectedBackground");
            }
        }

        private string _cellSelectedTextColor;
        [ClientName("cellSelectedTextColor")]
        public string CellSelectedTextColor
        {
            get
            {
                return this._cellSelectedTextColor;
            }
            set
            {
                this._cellSelectedTextColor = value;
                this.MarkDirty("CellSelectedTextColor");
            }
        }

        /// <summary>
        /// Selected-state backgrounds exist separately for section headers, summary roots and
        /// summary sections. Each is its own string, with no inheritance between them here.
        /// </summary>
        private string _sectionHeaderSelectedBackground;
        [ClientName("sectionHeaderSelectedBackground")]
        public string SectionHeaderSelectedBackground
        {
            get
            {
                return this._sectionHeaderSelectedBackground;
            }
            set
            {
                this._sectionHeaderSelectedBackground = value;
                this.MarkDirty("SectionHeaderSelectedBackground");
            }
        }

        /// <summary>
        /// Summary root and summary section backgrounds are independent. Leaving one null does not
        /// cause it to copy the other.
        /// </summary>
        private string _summaryRootBackground;
        [ClientName("summaryRootBackground")]
        public string SummaryRootBackground
        {
            get
            {
                return this._summaryRootBackground;
            }
            set
            {
                this._summaryRootBackground = value;
                this.MarkDirty("SummaryRootBackground");
            }
        }

        private string _summarySectionBackground;
        [ClientName("summarySectionBackground")]
        public string SummarySectionBackground
        {
            get
            {
                return this._summarySectionBackground;
            }
            set
            {
                this._summarySectionBackground = value;
                this.MarkDirty("SummarySectionBackground");
            }
        }

        /// <summary>
        /// A double with no clamping. A value such as 1.5 or -0.2 is stored exactly, the same as
        /// with EditOpacity and ColumnResizingSeparatorOpacity.
        /// </summary>
        private double _pinnedRowOpacity;
        [ClientName("pinnedRowOpacity")]
        public double PinnedRowOpacity
        {
            get
            {
                return this._pinnedRowOpacity;
            }
            set
            {
                this._pinnedRowOpacity = value;
                this.MarkDirty("PinnedRowOpacity");
            }
        }

        /// <summary>
        /// Font settings come in groups of four: family, size, style and weight. Size is a double
        /// and the others are strings. In this class, NativeProperty appears only on these font
        /// members and on the Ref-suffixed properties at the end, so a new font field should carry
        /// both attributes.
        /// </summary>
        private string _editFontFamily;
        [ClientName("editFontFamily")]
        [NativeProperty]
        public string EditFontFamily
        {
            get
            {
                return this._editFontFamily;
            }
            set
            {
                this._editFontFamily = value;
                this.MarkDirty("EditFontFamily");
            }
        }

        /// <summary>
        /// Font size defaults to 0.0. Zero, negative or fractional sizes such as 13.5 are all
        /// stored unchanged.
        /// </summary>
        private double _editFontSize;
        [ClientName("editFontSize")]
        [NativeProperty]
        public double EditFontSize
        {
            get
            {
                return this._editFontSize;
            }
            set
            {
                this._editFontSize = value;
                this.MarkDirty("EditFontSize");
            }
        }

        /// <summary>
        /// Style and weight are plain strings, not enums. A numeric weight must be passed as text,
        /// for example "600".
        /// </summary>
        private string _editFontStyle;
        [ClientName("editFontStyle")]
        [NativeProperty]
        public string EditFontStyle
        {
            get
            {
                return this._editFontStyle;
            }
            set
            {
                this._editFontStyle = value;
                this.MarkDirty("EditFontStyle");
            }
        }

        private string _editFontWeight;
        [ClientName("editFontWeight")]
        [NativeProperty]
        public string EditFontWeight
        {
            get
            {
                return this._editFontWeight;
            }
            set
            {
                this._editFontWeight = value;
                this.MarkDirty("EditFontWeight");
            }
        }

        /// <summary>
        /// A double opacity for editing, unrelated to PinnedRowOpacity. No range is enforced.
        /// </summary>
        private double _editOpacity;
        [ClientName("editOpacity")]
        public double EditOpacity
        {
            get
            {
                return this._editOpacity;
            }
            set
            {
                this._editOpacity = value;
                this.MarkDirty("EditOpacity");
            }
        }

        /// <summary>
        /// DeletedTextColor, StickyRowBackground, PinnedRowBackground and LastStickyRowBackground
        /// are independent strings. None is derived from CellBackground or CellTextColor.
        /// </summary>
        private string _deletedTextColor;
        [ClientName("deletedTextColor")]
        public string DeletedTextColor
        {
            get
            {
                return this._deletedTextColor;
            }
            set
            {
                this._deletedTextColor = value;
                this.MarkDirty("DeletedTextColor");
            }
        }

        private string _stickyRowBackground;
        [ClientName("stickyRowBackground")]
        public string StickyRowBackground
        {
            get
            {
                return this._stickyRowBackground;
            }
            set
            {
                this._stickyRowBackground = value;
                this.MarkDirty("StickyRowBackground");
            }
        }

        private string _pinnedRowBackground;
        [ClientName("pinnedRowBackground")]
        public string PinnedRowBackground
        {
            get
            {
                return this._pinnedRowBackground;
            }
            set
            {
                this._pinnedRowBackground = value;
                this.MarkDirty("PinnedRowBackground");
            }
        }

        /// <summary>
        /// The last-sticky background is separate from StickyRowBackground. Setting only the sticky
        /// color leaves this one null rather than copying it.
        /// </summary>
        private string _lastStickyRowBackground;
        [ClientName("lastStickyRowBackground")]
        public string LastStickyRowBackground
        {
            get
            {
                return this._lastStickyRowBackground;
            }
            set
            {
                this._lastStickyRowBackground = value;
                this.MarkDirty("LastStickyRowBackground");
            }
        }

        /// <summary>
        /// A nested position object held by reference. Assigning it does not add the cell to
        /// SelectedCells or change ActivationMode.
        /// </summary>
        private GridCellPositionDescription _activeCell;
        [ClientName("activeCell")]
        public GridCellPositionDescription ActiveCell
        {
            get
            {
                return this._activeCell;
            }
            set
            {
                this._activeCell = value;
                this.MarkDirty("ActiveCell");
            }
        }

        /// <summary>
        /// The base cell colors. The selected, hover, pinned and sticky variants above are stored
        /// separately and are not computed from these.
        /// </summary>
        private string _cellBackground;
        [ClientName("cellBackground")]
        public string CellBackground
        {
            get
            {
                return this._cellBackground;
            }
            set
            {
                this._cellBackground = value;
                this.MarkDirty("CellBackground");
            }
        }

        private string _cellTextColor;
        [ClientName("cellTextColor")]
        public string CellTextColor
        {
            get
            {
                return this._cellTextColor;
            }
            set
            {
                this._cellTextColor = value;
                this.MarkDirty("CellTextColor");
            }
        }

        /// <summary>
        /// The sort indicator has a color and a style, both unchecked strings. Neither is linked to
        /// SortDescriptions.
        /// </summary>
        private string _headerSortIndicatorColor;
        [ClientName("headerSortIndicatorColor")]
        public string HeaderSortIndicatorColor
        {
            get
            {
                return this._headerSortIndicatorColor;
            }
            set
            {
                this._headerSortIndicatorColor = value;
                this.MarkDirty("HeaderSortIndicatorColor");
            }
        }

        private string _headerSortIndicatorStyle;
        [ClientName("headerSortIndicatorStyle")]
        public string HeaderSortIndicatorStyle
        {
            get
            {
                return this._headerSortIndicatorStyle;
            }
            set
            {
                this._headerSortIndicatorStyle = value;
                this.MarkDirty("HeaderSortIndicatorStyle");
            }
        }

        /// <summary>
        /// The cell font group. It is independent of the edit, header and section-header groups, so
        /// changing CellFontFamily does not change EditFontFamily.
        /// </summary>
        private string _cellFontFamily;
        [ClientName("cellFontFamily")]
        [NativeProperty]
        public string CellFontFamily
        {
            get
            {
                return this._cellFontFamily;
            }
            set
            {
                this._cellFontFamily = value;
                this.MarkDirty("CellFontFamily");
            }
        }

        private double _cellFontSize;
        [ClientName("cellFontSize")]
        [NativeProperty]
        public double CellFontSize
        {
            get
            {
                return this._cellFontSize;
            }
            set
            {
                this._cellFontSize = value;
                this.MarkDirty("CellFontSize");
            }
        }

        private string _cellFontStyle;
        [ClientName("cellFontStyle")]
        [NativeProperty]
        public string CellFontStyle
        {
            get
            {
                return this._cellFontStyle;
            }
            set
            {
                this._cellFontStyle = value;
                this.MarkDirty("CellFontStyle");
            }
        }

        private string _cellFontWeight;
        [ClientName("cellFontWeight")]
        [NativeProperty]
        public string CellFontWeight
        {
            get
            {
                return this._cellFontWeight;
            }
            set
            {
                this._cellFontWeight = value;
                this.MarkDirty("CellFontWeight");
            }
        }

        /// <summary>
        /// Section header colors: background, text and expansion-indicator icon. These are three
        /// separate strings with null defaults.
        /// </summary>
        private string _sectionHeaderBackground;
        [ClientName("sectionHeaderBackground")]
        public string SectionHeaderBackground
        {
            get
            {
                return this._sectionHeaderBackground;
            }
            set
            {
                this._sectionHeaderBackground = value;
                this.MarkDirty("SectionHeaderBackground");
            }
        }

        private string _sectionHeaderTextColor;
        [ClientName("sectionHeaderTextColor")]
        public string SectionHeaderTextColor
        {
            get
            {
                return this._sectionHeaderTextColor;
            }
            set
            {
                this._sectionHeaderTextColor = value;
                this.MarkDirty("SectionHeaderTextColor");
            }
        }

        private string _sectionHeaderExpansionIndicatorIconColor;
        [ClientName("sectionHeaderExpansionIndicatorIconColor")]
        public string SectionHeaderExpansionIndicatorIconColor
        {
            get
            {
                return this._sectionHeaderExpansionIndicatorIconColor;
            }
            set
            {
                this._sectionHeaderExpansionIndicatorIconColor = value;
                this.MarkDirty("SectionHeaderExpansionIndicatorIconColor");
            }
        }

        /// <summary>
        /// The section header font group, with the same four-part shape and attributes as the other
        /// font groups.
        /// </summary>
        private string _sectionHeaderFontFamily;
        [ClientName("sectionHeaderFontFamily")]
        [NativeProperty]
        public string SectionHeaderFontFamily
        {
            get
            {
                return this._sectionHeaderFontFamily;
            }
            set
            {
                this._sectionHeaderFontFamily = value;
                this.MarkDirty("SectionHeaderFontFamily");
            }
        }

        private double _sectionHeaderFontSize;
        [ClientName("sectionHeaderFontSize")]
        [NativeProperty]
        public double SectionHeaderFontSize
        {
            get
            {
                return this._sectionHeaderFontSize;
            }
            set
            {
                this._sectionHeaderFontSize = value;
                this.MarkDirty("SectionHeaderFontSize");
            }
        }

        private string _sectionHeaderFontStyle;
        [ClientName("sectionHeaderFontStyle")]
        [NativeProperty]
        public string SectionHeaderFontStyle
        {
            get
            {
                return this._sectionHeaderFontStyle;
            }
            set
            {
                this._sectionHeaderFontStyle = value;
                this.MarkDirty("SectionHeaderFontStyle");
            }
        }

        private string _sectionHeaderFontWeight;
        [ClientName("sectionHeaderFontWeight")]
        [NativeProperty]
        public string SectionHeaderFontWeight
        {
            get
            {
                return this._sectionHeaderFontWeight;
            }
            set
            {
                this._sectionHeaderFontWeight = value;
                this.MarkDirty("SectionHeaderFontWeight");
            }
        }

        /// <summary>
        /// Summaries have four font groups: root label, section label, root value and section
        /// value. Setting one group never fills in another.
        /// </summary>
        private string _summaryRootLabelFontFamily;
        [ClientName("summaryRootLabelFontFamily")]
        [NativeProperty]
        public string SummaryRootLabelFontFamily
        {
            get
            {
                return this._summaryRootLabelFontFamily;
            }
            set
            {
                this._summaryRootLabelFontFamily = value;
                this.MarkDirty("SummaryRootLabelFontFamily");
            }
        }

        private double _summaryRootLabelFontSize;
        [ClientName("summaryRootLabelFontSize")]
        [NativeProperty]
        public double SummaryRootLabelFontSize
        {
            get
            {
                return this._summaryRootLabelFontSize;
            }
            set
            {
                this._summaryRootLabelFontSize = value;
                this.MarkDirty("SummaryRootLabelFontSize");
            }
        }

        private string _summaryRootLabelFontStyle;
        [ClientName("summaryRootLabelFontStyle")]
        [NativeProperty]
        public string SummaryRootLabelFontStyle
        {
            get
            {
                return this._summaryRootLabelFontStyle;
            }
            set
            {
                this._summaryRootLabelFontStyle = value;
                this.MarkDirty("SummaryRootLabelFontStyle");
            }
        }

        private string _summaryRootLabelFontWeight;
        [ClientName("summaryRootLabelFontWeight")]
        [NativeProperty]
        public string SummaryRootLabelFontWeight
        {
            get
            {
                return this._summaryRootLabelFontWeight;
            }
            set
            {
                this._summaryRootLabelFontWeight = value;
                this.MarkDirty("SummaryRootLabelFontWeight");
            }
        }

        /// <summary>
        /// The section label font group, matching the root label group member for member.
        /// </summary>
        private string _summarySectionLabelFontFamily;
        [ClientName("summarySectionLabelFontFamily")]
        [NativeProperty]
        public string SummarySectionLabelFontFamily
        {
            get
            {
                return this._summarySectionLabelFontFamily;
            }
            set
            {
                this._summarySectionLabelFontFamily = value;
                this.MarkDirty("SummarySectionLabelFontFamily");
            }
        }

        private double _summarySectionLabelFontSize;
        [ClientName("summarySectionLabelFontSize")]
        [NativeProperty]
        public double SummarySectionLabelFontSize
        {
            get
            {
                return this._summarySectionLabelFontSize;
            }
            set
            {
                this._summarySectionLabelFontSize = value;
                this.MarkDirty("SummarySectionLabelFontSize");
            }
        }

        private string _summarySectionLabelFontStyle;
        [ClientName("summarySectionLabelFontStyle")]
        [NativeProperty]
        public string SummarySectionLabelFontStyle
        {
            get
            {
                return this._summarySectionLabelFontStyle;
            }
            set
            {
                this._summarySectionLabelFontStyle = value;
                this.MarkDirty("SummarySectionLabelFontStyle");
            }
        }

        private string _summarySectionLabelFontWeight;
        [ClientName("summarySectionLabelFontWeight")]
        [NativeProperty]
        public string SummarySectionLabelFontWeight
        {
            get
            {
                return this._summarySectionLabelFontWeight;
            }
            set
            {
                this._summarySectionLabelFontWeight = value;
                this.MarkDirty("SummarySectionLabelFontWeight");
            }
        }

        /// <summary>
        /// Summary text colors are split the same way as the fonts: root value, section value, root
        /// label and section label. These are four independent strings spread through the following
        /// declarations.
        /// </summary>
        private string _summaryRootValueTextColor;
        [ClientName("summaryRootValueTextColor")]
        public string SummaryRootValueTextColor
        {
            get
            {
                return this._summaryRootValueTextColor;
            }
            set
            {
                this._summaryRootValueTextColor = value;
                this.MarkDirty("SummaryRootValueTextColor");
            }
        }

        /// <summary>
        /// The root value font group. Note that its text color is declared just above the group,
        /// not inside it.
        /// </summary>
        private string _summaryRootValueFontFamily;
        [ClientName("summaryRootValueFontFamily")]
        [NativeProperty]
        public string SummaryRootValueFontFamily
        {
            get
            {
                return this._summaryRootValueFontFamily;
            }
            set
            {
                this._summaryRootValueFontFamily = value;
                this.MarkDirty("SummaryRootValueFontFamily");
            }
        }

        private double _summaryRootValueFontSize;
        [ClientName("summaryRootValueFontSize")]
        [NativeProperty]
        public double SummaryRootValueFontSize
        {
            get
            {
                return this._summaryRootValueFontSize;
            }
            set
            {
                this._summaryRootValueFontSize = value;
                this.MarkDirty("SummaryRootValueFontSize");
            }
        }

        private string _summaryRootValueFontStyle;
        [ClientName("summaryRootValueFontStyle")]
        [NativeProperty]
        public string SummaryRootValueFontStyle
        {
            get
            {
                return this._summaryRootValueFontStyle;
            }
            set
            {
                this._summaryRootValueFontStyle = value;
                this.MarkDirty("SummaryRootValueFontStyle");
            }
        }

        private string _summaryRootValueFontWeight;
        [ClientName("summaryRootValueFontWeight")]
        [NativeProperty]
        public string SummaryRootValueFontWeight
        {
            get
            {
                return this._summaryRootValueFontWeight;
            }
            set
            {
                this._summaryRootValueFontWeight = value;
                this.MarkDirty("SummaryRootValueFontWeight");
            }
        }

        /// <summary>
        /// The section value font group. Its text color follows the group, at
        /// SummarySectionValueTextColor.
        /// </summary>
        private string _summarySectionValueFontFamily;
        [ClientName("summarySectionValueFontFamily")]
        [NativeProperty]
        public string SummarySectionValueFontFamily
        {
            get
            {
                return this._summarySectionValueFontFamily;
            }
            set
            {
                this._summarySectionValueFontFamily = value;
                this.MarkDirty("SummarySectionValueFontFamily");
            }
        }

        private double _summarySectionValueFontSize;
        [ClientName("summarySectionValueFontSize")]
        [NativeProperty]
        public double SummarySectionValueFontSize
        {
            get
            {
                return this._summarySectionValueFontSize;
            }
            set
            {
                this._summarySectionValueFontSize = value;
                this.MarkDirty("SummarySectionValueFontSize");
            }
        }

        private string _summarySectionValueFontStyle;
        [ClientName("summarySectionValueFontStyle")]
        [NativeProperty]
        public string SummarySectionValueFontStyle
        {
            get
            {
                return this._summarySectionValueFontStyle;
            }
            set
            {
                this._summarySectionValueFontStyle = value;
                this.MarkDirty("SummarySectionValueFontStyle");
            }
        }

        private string _summarySectionValueFontWeight;
        [ClientName("summarySectionValueFontWeight")]
        [NativeProperty]
        public string SummarySectionValueFontWeight
        {
            get
            {
                return this._summarySectionValueFontWeight;
            }
            set
            {
                this._summarySectionValueFontWeight = value;
                this.MarkDirty("SummarySectionValueFontWeight");
            }
        }

        private string _summarySectionValueTextColor;
        [ClientName("summarySectionValueTextColor")]
        public string SummarySectionValueTextColor
        {
            get
            {
                return this._summarySectionValueTextColor;
            }
            set
            {
                this._summarySectionValueTextColor = value;
                this.MarkDirty("SummarySectionValueTextColor");
            }
        }

        /// <summary>
        /// The label text colors for root and section come after the value colors, but they are
        /// still separate fields with their own MarkDirty names.
        /// </summary>
        private string _summaryRootLabelTextColor;
        [ClientName("summaryRootLabelTextColor")]
        public string SummaryRootLabelTextColor
        {
            get
            {
                return this._summaryRootLabelTextColor;
            }
            set
            {
                this._summaryRootLabelTextColor = value;
                this.MarkDirty("SummaryRootLabelTextColor");
            }
        }

        private string _summarySectionLabelTextColor;
        [ClientName("summarySectionLabelTextColor")]
        public string SummarySectionLabelTextColor
        {
            get
            {
                return this._summarySectionLabelTextColor;
            }
            set
            {
                this._summarySectionLabelTextColor = value;
                this.MarkDirty("SummarySectionLabelTextColor");
            }
        }

        /// <summary>
        /// Selected backgrounds for the summary root and the summary section. They are stored apart
        /// from SummaryRootBackground and SummarySectionBackground.
        /// </summary>
        private string _summaryRootSelectedBackground;
        [ClientName("summaryRootSelectedBackground")]
        public string SummaryRootSelectedBackground
        {
            get
            {
                return this._summaryRootSelectedBackground;
            }
            set
            {
                this._summaryRootSelectedBackground = value;
                this.MarkDirty("SummaryRootSelectedBackground");
            }
        }

        private string _summarySectionSelectedBackground;
        [ClientName("summarySectionSelectedBackground")]
        public string SummarySectionSelectedBackground
        {
            get
            {
                return this._summarySectionSelectedBackground;
            }
            set
            {
                this._summarySectionSelectedBackground = value;
                this.MarkDirty("SummarySectionSelectedBackground");
            }
        }

        /// <summary>
        /// An int width, separate from the nested PinnedAreaSeparator object. Zero by default.
        /// </summary>
        private int _pinnedAreaSeparatorWidth;
        [ClientName("pinnedAreaSeparatorWidth")]
        public int PinnedAreaSeparatorWidth
        {
            get
            {
                return this._pinnedAreaSeparatorWidth;
            }
            set
            {
                this._pinnedAreaSeparatorWidth = value;
                this.MarkDirty("PinnedAreaSeparatorWidth");
            }
        }

        /// <summary>
        /// An int width for the header separator. It is stored whatever IsHeaderSeparatorVisible
        /// holds.
        /// </summary>
        private int _headerSeparatorWidth;
        [ClientName("headerSeparatorWidth")]
        public int HeaderSeparatorWidth
        {
            get
            {
                return this._headerSeparatorWidth;
            }
            set
            {
                this._headerSeparatorWidth = value;
                this.MarkDirty("HeaderSeparatorWidth");
            }
        }

        private string _headerSeparatorBackground;
        [ClientName("headerSeparatorBackground")]
        public string HeaderSeparatorBackground
        {
            get
            {
                return this._headerSeparatorBackground;
            }
            set
            {
                this._headerSeparatorBackground = value;
                this.MarkDirty("HeaderSeparatorBackground");
            }
        }

        /// <summary>
        /// Header background and text color are plain strings. The header font group that follows
        /// carries NativeProperty, but these colors do not.
        /// </summary>
        private string _headerBackground;
        [ClientName("headerBackground")]
        public string HeaderBackground
        {
            get
            {
                return this._headerBackground;
            }
            set
            {
                this._headerBackground = value;
                this.MarkDirty("HeaderBackground");
            }
        }

        private string _headerTextColor;
        [ClientName("headerTextColor")]
        public string HeaderTextColor
        {
            get
            {
                return this._headerTextColor;
            }
            set
            {
                this._headerTextColor = value;
                this.MarkDirty("HeaderTextColor");
            }
        }

        /// <summary>
        /// The header font group, the same shape as the cell group and just as independent of it.
        /// </summary>
        private string _headerFontFamily;
        [ClientName("headerFontFamily")]
        [NativeProperty]
        public string HeaderFontFamily
        {
            get
            {
                return this._headerFontFamily;
            }
            set
            {
                this._headerFontFamily = value;
                this.MarkDirty("HeaderFontFamily");
            }
        }

        private double _headerFontSize;
        [ClientName("headerFontSize")]
        [NativeProperty]
        public double HeaderFontSize
        {
            get
            {
                return this._headerFontSize;
            }
            set
            {
                this._headerFontSize = value;
                this.MarkDirty("HeaderFontSize");
            }
        }

        private string _headerFontStyle;
        [ClientName("headerFontStyle")]
        [NativeProperty]
        public string HeaderFontStyle
        {
            get
            {
                return this._headerFontStyle;
            }
            set
            {
                this._headerFontStyle = value;
                this.MarkDirty("HeaderFontStyle");
            }
        }

        private string _headerFontWeight;
        [ClientName("headerFontWeight")]
        [NativeProperty]
        public string HeaderFontWeight
        {
            get
            {
                return this._headerFontWeight;
            }
            set
            {
                this._headerFontWeight = value;
                this.MarkDirty("HeaderFontWeight");
            }
        }

        /// <summary>
        /// Flat row-separator backgrounds: the normal one, the header row one, and the sticky,
        /// last-sticky and pinned variants. Five independent strings, none derived from another.
        /// </summary>
        private string _rowSeparatorBackground;
        [ClientName("rowSeparatorBackground")]
        public string RowSeparatorBackground
        {
            get
            {
                return this._rowSeparatorBackground;
            }
            set
            {
                this._rowSeparatorBackground = value;
                this.MarkDirty("RowSeparatorBackground");
            }
        }

        private string _headerRowSeparatorBackground;
        [ClientName("headerRowSeparatorBackground")]
        public string HeaderRowSeparatorBackground
        {
            get
            {
                return this._headerRowSeparatorBackground;
            }
            set
            {
                this._headerRowSeparatorBackground = value;
                this.MarkDirty("HeaderRowSeparatorBackground");
            }
        }

        private string _rowSeparatorStickyRowBackground;
        [ClientName("rowSeparatorStickyRowBackground")]
        public string RowSeparatorStickyRowBackground
        {
            get
            {
                return this._rowSeparatorStickyRowBackground;
            }
            set
            {
                this._rowSeparatorStickyRowBackground = value;
                this.MarkDirty("RowSeparatorStickyRowBackground");
            }
        }

        private string _rowSeparatorLastStickyRowBackground;
        [ClientName("rowSeparatorLastStickyRowBackground")]
        public string RowSeparatorLastStickyRowBackground
        {
            get
            {
                return this._rowSeparatorLastStickyRowBackground;
            }
            set
            {
                this._rowSeparatorLastStickyRowBackground = value;
                this.MarkDirty("RowSeparatorLastStickyRowBackground");
            }
        }

        private string _rowSeparatorPinnedRowBackground;
        [ClientName("rowSeparatorPinnedRowBackground")]
        public string RowSeparatorPinnedRowBackground
        {
            get
            {
                return this._rowSeparatorPinnedRowBackground;
            }
            set
            {
                this._rowSeparatorPinnedRowBackground = value;
                this.MarkDirty("RowSeparatorPinnedRowBackground");
            }
        }

        /// <summary>
        /// The resizing separator's flat settings are an int width, a double opacity and a string
        /// background. Each is set and reported separately from the nested ColumnResizingSeparator.
        /// </summary>
        private int _columnResizingSeparatorWidth;
        [ClientName("columnResizingSeparatorWidth")]
        public int ColumnResizingSeparatorWidth
        {
            get
            {
                return this._columnResizingSeparatorWidth;
            }
            set
            {
                this._columnResizingSeparatorWidth = value;
                this.MarkDirty("ColumnResizingSeparatorWidth");
            }
        }

        private double _columnResizingSeparatorOpacity;
        [ClientName("columnResizingSeparatorOpacity")]
        public double ColumnResizingSeparatorOpacity
        {
            get
            {
                return this._columnResizingSeparatorOpacity;
            }
            set
            {
                this._columnResizingSeparatorOpacity = value;
                this.MarkDirty("ColumnResizingSeparatorOpacity");
            }
        }

        /// <summary>
        /// The moving separator's flat settings mirror the resizing ones in type: int width, double
        /// opacity, string background.
        /// </summary>
        private int _columnMovingSeparatorWidth;
        [ClientName("columnMovingSeparatorWidth")]
        public int ColumnMovingSeparatorWidth
        {
            get
            {
                return this._columnMovingSeparatorWidth;
            }
            set
            {
                this._columnMovingSeparatorWidth = value;
                this.MarkDirty("ColumnMovingSeparatorWidth");
            }
        }

        private double _columnMovingSeparatorOpacity;
        [ClientName("columnMovingSeparatorOpacity")]
        public double ColumnMovingSeparatorOpacity
        {
            get
            {
                return this._columnMovingSeparatorOpacity;
            }
            set
            {
                this._columnMovingSeparatorOpacity = value;
                this.MarkDirty("ColumnMovingSeparatorOpacity");
            }
        }

        private string _columnResizingSeparatorBackground;
        [ClientName("columnResizingSeparatorBackground")]
        public string ColumnResizingSeparatorBackground
        {
            get
            {
                return this._columnResizingSeparatorBackground;
            }
            set
            {
                this._columnResizingSeparatorBackground = value;
                this.MarkDirty("ColumnResizingSeparatorBackground");
            }
        }

        private string _columnMovingSeparatorBackground;
        [ClientName("columnMovingSeparatorBackground")]
        public string ColumnMovingSeparatorBackground
        {
            get
            {
                return this._columnMovingSeparatorBackground;
            }
            set
            {
                this._columnMovingSeparatorBackground = value;
                this.MarkDirty("ColumnMovingSeparatorBackground");
            }
        }

        /// <summary>
        /// A plain bool, stored and reported as "ShiftSectionContent". Nothing else in the class
        /// reads it.
        /// </summary>
        private bool _shiftSectionContent;
        [ClientName("shiftSectionContent")]
        public bool ShiftSectionContent
        {
            get
            {
                return this._shiftSectionContent;
            }
            set
            {
                this._shiftSectionContent = value;
                this.MarkDirty("ShiftSectionContent");
            }
        }

        /// <summary>
        /// The column options icon has alignment, color and behavior, all unchecked strings. They
        /// are independent of IsColumnOptionsEnabled.
        /// </summary>
        private string _columnOptionsIconAlignment;
        [ClientName("columnOptionsIconAlignment")]
        public string ColumnOptionsIconAlignment
        {
            get
            {
                return this._columnOptionsIconAlignment;
            }
            set
            {
                this._columnOptionsIconAlignment = value;
                this.MarkDirty("ColumnOptionsIconAlignment");
            }
        }

        private string _columnOptionsIconColor;
        [ClientName("columnOptionsIconColor")]
        public string ColumnOptionsIconColor
        {
            get
            {
                return this._columnOptionsIconColor;
            }
            set
            {
                this._columnOptionsIconColor = value;
                this.MarkDirty("ColumnOptionsIconColor");
            }
        }

        private string _columnOptionsIconBehavior;
        [ClientName("columnOptionsIconBehavior")]
        public string ColumnOptionsIconBehavior
        {
            get
            {
                return this._columnOptionsIconBehavior;
            }
            set
            {
                this._columnOptionsIconBehavior = value;
                this.MarkDirty("ColumnOptionsIconBehavior");
            }
        }

        /// <summary>
        /// ActualBorder and Border are two separate strings. This class never copies Border into
        /// ActualBorder, so either can be set without the other.
        /// </summary>
        private string _actualBorder;
        [ClientName("actualBorder")]
        public string ActualBorder
        {
            get
            {
                return this._actualBorder;
            }
            set
            {
                this._actualBorder = value;
                this.MarkDirty("ActualBorder");
            }
        }

        private string _border;
        [ClientName("border")]
        public string Border
        {
            get
            {
                return this._border;
            }
            set
            {
                this._border = value;
                this.MarkDirty("Border");
            }
        }

        /// <summary>
        /// The outer border has four per-side doubles, following the EditRowBorder pattern. A
        /// uniform width takes four assignments and produces four MarkDirty calls.
        /// </summary>
        private double _borderWidthBottom;
        [ClientName("borderWidthBottom")]
        public double BorderWidthBottom
        {
            get
            {
                return this._borderWidthBottom;
            }
            set
            {
                this._borderWidthBottom = value;
                this.MarkDirty("BorderWidthBottom");
            }
        }

        private double _borderWidthLeft;
        [ClientName("borderWidthLeft")]
        public double BorderWidthLeft
        {
            get
            {
                return this._borderWidthLeft;
            }
            set
            {
                this._borderWidthLeft = value;
                this.MarkDirty("BorderWidthLeft");
            }
        }

        private double _borderWidthRight;
        [ClientName("borderWidthRight")]
        public double BorderWidthRight
        {
            get
            {
                return this._borderWidthRight;
            }
            set
            {
                this._borderWidthRight = value;
                this.MarkDirty("BorderWidthRight");
            }
        }

        private double _borderWidthTop;
        [ClientName("borderWidthTop")]
        public double BorderWidthTop
        {
            get
            {
                return this._borderWidthTop;
            }
            set
            {
                this._borderWidthTop = value;
                this.MarkDirty("BorderWidthTop");
            }
        }

        /// <summary>
        /// A plain bool. It does not change DeferEventForRowDragSelection or any selection array.
        /// </summary>
        private bool _notifyOnAllSelectionChanges;
        [ClientName("notifyOnAllSelectionChanges")]
        public bool NotifyOnAllSelectionChanges
        {
            get
            {
                return this._notifyOnAllSelectionChanges;
            }
            set
            {
                this._notifyOnAllSelectionChanges = value;
                this.MarkDirty("NotifyOnAllSelectionChanges");
            }
        }

        /// <summary>
        /// Four corner radii, declared BottomRight, BottomLeft, TopLeft, TopRight. Each is an
        /// unchecked double, so rounding all corners by 4 takes four assignments.
        /// </summary>
        private double _cornerRadiusBottomRight;
        [ClientName("cornerRadiusBottomRight")]
        public double CornerRadiusBottomRight
        {
            get
            {
                return this._cornerRadiusBottomRight;
            }
            set
            {
                this._cornerRadiusBottomRight = value;
                this.MarkDirty("CornerRadiusBottomRight");
            }
        }

        private double _cornerRadiusBottomLeft;
        [ClientName("cornerRadiusBottomLeft")]
        public double CornerRadiusBottomLeft
        {
            get
            {
                return this._cornerRadiusBottomLeft;
            }
            set
            {
                this._cornerRadiusBottomLeft = value;
                this.MarkDirty("CornerRadiusBottomLeft");
            }
        }

        private double _cornerRadiusTopLeft;
        [ClientName("cornerRadiusTopLeft")]
        public double CornerRadiusTopLeft
        {
            get
            {
                return this._cornerRadiusTopLeft;
            }
            set
            {
                this._cornerRadiusTopLeft = value;
                this.MarkDirty("CornerRadiusTopLeft");
            }
        }

        private double _cornerRadiusTopRight;
        [ClientName("cornerRadiusTopRight")]
        public double CornerRadiusTopRight
        {
            get
            {
                return this._cornerRadiusTopRight;
            }
            set
            {
                this._cornerRadiusTopRight = value;
                this.MarkDirty("CornerRadiusTopRight");
            }
        }

        /// <summary>
        /// A plain bool, independent of ActiveCell. Setting it does not create or clear an active
        /// cell.
        /// </summary>
        private bool _isActiveCellStyleEnabled;
        [ClientName("isActiveCellStyleEnabled")]
        public bool IsActiveCellStyleEnabled
        {
            get
            {
                return this._isActiveCellStyleEnabled;
            }
            set
            {
                this._isActiveCellStyleEnabled = value;
                this.MarkDirty("IsActiveCellStyleEnabled");
            }
        }

        /// <summary>
        /// A bool stored and reported like the others. The class itself handles no input, so this
        /// value is only held here.
        /// </summary>
        private bool _stopPropagation;
        [ClientName("stopPropagation")]
        public bool StopPropagation
        {
            get
            {
                return this._stopPropagation;
            }
            set
            {
                this._stopPropagation = value;
                this.MarkDirty("StopPropagation");
            }
        }

        /// <summary>
        /// ActualBackground and Background follow the same split as ActualBorder and Border: two
        /// strings, with no copying between them.
        /// </summary>
        private string _actualBackground;
        [ClientName("actualBackground")]
        public string ActualBackground
        {
            get
            {
                return this._actualBackground;
            }
            set
            {
                this._actualBackground = value;
                this.MarkDirty("ActualBackground");
            }
        }

        private string _background;
        [ClientName("background")]
        public string Background
        {
            get
            {
                return this._background;
            }
            set
            {
                this._background = value;
                this.MarkDirty("Background");
            }
        }

        /// <summary>
        /// An array of nested responsive states, held by reference. Null is the default, and
        /// element edits bypass MarkDirty.
        /// </summary>
        private ResponsiveStateDescription[] _responsiveStates;
        [ClientName("responsiveStates")]
        public ResponsiveStateDescription[] ResponsiveStates
        {
            get
            {
                return this._responsiveStates;
            }
            set
            {
                this._responsiveStates = value;
                this.MarkDirty("ResponsiveStates");
            }
        }

        /// <summary>
        /// The initial sort, group and summary settings come in two forms: typed description arrays
        /// here, and plain strings (InitialSorts, InitialGroups, InitialSummaries) below. Both
        /// forms can be set at once, and the class does not convert between them.
        /// </summary>
        private ColumnSortDescriptionDescription[] _initialSortDescriptions;
        [ClientName("initialSortDescriptions")]
        public ColumnSortDescriptionDescription[] InitialSortDescriptions
        {
            get
            {
                return this._initialSortDescriptions;
            }
            set
            {
                this._initialSortDescriptions = value;
                this.MarkDirty("InitialSortDescriptions");
            }
        }

        private ColumnGroupDescriptionDescription[] _initialGroupDescriptions;
        [ClientName("initialGroupDescriptions")]
        public ColumnGroupDescriptionDescription[] InitialGroupDescriptions
        {
            get
            {
                return this._initialGroupDescriptions;
            }
            set
            {
                this._initialGroupDescriptions = value;
                this.MarkDirty("InitialGroupDescriptions");
            }
        }

        private ColumnSummaryDescriptionDescription[] _initialSummaryDescriptions;
        [ClientName("initialSummaryDescriptions")]
        public ColumnSummaryDescriptionDescription[] InitialSummaryDescriptions
        {
            get
            {
                return this._initialSummaryDescriptions;
            }
            set
            {
                this._initialSummaryDescriptions = value;
                this.MarkDirty("InitialSummaryDescriptions");
            }
        }

        /// <summary>
        /// A string form of the initial sorts, kept apart from InitialSortDescriptions and
        /// SortDescriptions. Nothing here parses it.
        /// </summary>
        private string _initialSorts;
        [ClientName("initialSorts")]
        public string InitialSorts
        {
            get
            {
                return this._initialSorts;
            }
            set
            {
                this._initialSorts = value;
                this.MarkDirty("InitialSorts");
            }
        }

        private string _initialGroups;
        [ClientName("initialGroups")]
        public string InitialGroups
        {
            get
            {
                return this._initialGroups;
            }
            set
            {
                this._initialGroups = value;
                this.MarkDirty("InitialGroups");
            }
        }

        private string _initialSummaries;
        [ClientName("initialSummaries")]
        public string InitialSummaries
        {
            get
            {
                return this._initialSummaries;
            }
            set
            {
                this._initialSummaries = value;
                this.MarkDirty("InitialSummaries");
            }
        }

        /// <summary>
        /// The current sort, group, filter and summary arrays are separate from the Initial arrays
        /// above. Setting SortDescriptions leaves InitialSortDescriptions unchanged, and the
        /// reverse.
        /// </summary>
        private ColumnSortDescriptionDescription[] _sortDescriptions;
        [ClientName("sortDescriptions")]
        public ColumnSortDescriptionDescription[] SortDescriptions
        {
            get
            {
                return this._sortDescriptions;
            }
            set
            {
                this._sortDescriptions = value;
                this.MarkDirty("SortDescriptions");
            }
        }

        private ColumnGroupDescriptionDescription[] _groupDescriptions;
        [ClientName("groupDescriptions")]
        public ColumnGroupDescriptionDescription[] GroupDescriptions
        {
            get
            {
                return this._groupDescriptions;
            }
            set
            {
                this._groupDescriptions = value;
                this.MarkDirty("GroupDescriptions");
            }
        }

        /// <summary>
        /// Filter expressions are held as an array reference. Replacing the whole array calls
        /// MarkDirty, while editing an element in place does not.
        /// </summary>
        private FilterExpressionDescription[] _filterExpressions;
        [ClientName("filterExpressions")]
        public FilterExpressionDescription[] FilterExpressions
        {
            get
            {
                return this._filterExpressions;
            }
            set
            {
                this._filterExpressions = value;
                this.MarkDirty("FilterExpressions");
            }
        }

        private ColumnSummaryDescriptionDescription[] _summaryDescriptions;
        [ClientName("summaryDescriptions")]
        public ColumnSummaryDescriptionDescription[] SummaryDescriptions
        {
            get
            {
                return this._summaryDescriptions;
            }
            set
            {
                this._summaryDescriptions = value;
                this.MarkDirty("SummaryDescriptions");
            }
        }

        /// <summary>
        /// An unchecked string. It is not compared with SummaryDescriptions or
        /// GroupSummaryDisplayMode.
        /// </summary>
        private string _summaryScope;
        [ClientName("summaryScope")]
        public string SummaryScope
        {
            get
            {
                return this._summaryScope;
            }
            set
            {
                this._summaryScope = value;
                this.MarkDirty("SummaryScope");
            }
        }

        /// <summary>
        /// The grouping flags and modes here (collapsable, header display mode, expanded default,
        /// expand on header click, summary display mode) are independent fields with no
        /// cross-checks.
        /// </summary>
        private bool _isGroupCollapsable;
        [ClientName("isGroupCollapsable")]
        public bool IsGroupCollapsable
        {
            get
            {
                return this._isGroupCollapsable;
            }
            set
            {
                this._isGroupCollapsable = value;
                this.MarkDirty("IsGroupCollapsable");
            }
        }

        private string _groupHeaderDisplayMode;
        [ClientName("groupHeaderDisplayMode")]
        public string GroupHeaderDisplayMode
        {
            get
            {
                return this._groupHeaderDisplayMode;
            }
            set
            {
                this._groupHeaderDisplayMode = value;
                this.MarkDirty("GroupHeaderDisplayMode");
            }
        }

        private bool _isGroupExpandedDefault;
        [ClientName("isGroupExpandedDefault")]
        public bool IsGroupExpandedDefault
        {
            get
            {
                return this._isGroupExpandedDefault;
            }
            set
            {
                this._isGroupExpandedDefault = value;
                this.MarkDirty("IsGroupExpandedDefault");
            }
        }

        private bool _expandCollapseOnSectionHeaderClick;
        [ClientName("expandCollapseOnSectionHeaderClick")]
        public bool ExpandCollapseOnSectionHeaderClick
        {
            get
            {
                return this._expandCollapseOnSectionHeaderClick;
            }
            set
            {
                this._expandCollapseOnSectionHeaderClick = value;
                this.MarkDirty("ExpandCollapseOnSectionHeaderClick");
            }
        }

        private string _groupSummaryDisplayMode;
        [ClientName("groupSummaryDisplayMode")]
        public string GroupSummaryDisplayMode
        {
            get
            {
                return this._groupSummaryDisplayMode;
            }
            set
            {
                this._groupSummaryDisplayMode = value;
                this.MarkDirty("GroupSummaryDisplayMode");
            }
        }

        /// <summary>
        /// This flag does not depend on EditMode. It is stored and reported even when no editing is
        /// configured.
        /// </summary>
        private bool _autoAcceptEdits;
        [ClientName("autoAcceptEdits")]
        public bool AutoAcceptEdits
        {
            get
            {
                return this._autoAcceptEdits;
            }
            set
            {
                this._autoAcceptEdits = value;
                this.MarkDirty("AutoAcceptEdits");
            }
        }

        /// <summary>
        /// PrimaryKey and ActualPrimaryKey are separate string arrays. The class never fills
        /// ActualPrimaryKey from PrimaryKey, and both are stored by reference.
        /// </summary>
        private string[] _primaryKey;
        [ClientName("primaryKey")]
        public string[] PrimaryKey
        {
            get
            {
                return this._primaryKey;
            }
            set
            {
                this._primaryKey = value;
                this.MarkDirty("PrimaryKey");
            }
        }

        private string[] _actualPrimaryKey;
        [ClientName("actualPrimaryKey")]
        public string[] ActualPrimaryKey
        {
            get
            {
                return this._actualPrimaryKey;
            }
            set
            {
                this._actualPrimaryKey = value;
                this.MarkDirty("ActualPrimaryKey");
            }
        }

        /// <summary>
        /// ActualColumns and Columns are separate arrays of the same type. One can hold three
        /// columns and the other five, because no code here keeps them in step.
        /// </summary>
        private DataGridColumnDescription[] _actualColumns;
        [ClientName("actualColumns")]
        public DataGridColumnDescription[] ActualColumns
        {
            get
            {
                return this._actualColumns;
            }
            set
            {
                this._actualColumns = value;
                this.MarkDirty("ActualColumns");
            }
        }

        private DataGridColumnDescription[] _columns;
        [ClientName("columns")]
        public DataGridColumnDescription[] Columns
        {
            get
            {
                return this._columns;
            }
            set
            {
                this._columns = value;
                this.MarkDirty("Columns");
            }
        }

        /// <summary>
        /// Three reacts-to flags for sort, group and filter. Each is a bool default false, set on
        /// its own and unrelated to the matching description arrays.
        /// </summary>
        private bool _reactsToSortChanges;
        [ClientName("reactsToSortChanges")]
        public bool ReactsToSortChanges
        {
            get
            {
                return this._reactsToSortChanges;
            }
            set
            {
                this._reactsToSortChanges = value;
                this.MarkDirty("ReactsToSortChanges");
            }
        }

        private bool _reactsToGroupChanges;
        [ClientName("reactsToGroupChanges")]
        public bool ReactsToGroupChanges
        {
            get
            {
                return this._reactsToGroupChanges;
            }
            set
            {
                this._reactsToGroupChanges = value;
                this.MarkDirty("ReactsToGroupChanges");
            }
        }

        private bool _reactsToFilterChanges;
        [ClientName("reactsToFilterChanges")]
        public bool ReactsToFilterChanges
        {
            get
            {
                return this._reactsToFilterChanges;
            }
            set
            {
                this._reactsToFilterChanges = value;
                this.MarkDirty("ReactsToFilterChanges");
            }
        }

        /// <summary>
        /// Enter behavior is split into the normal case and the after-edit case. These are two
        /// unchecked strings, and setting one does not default the other.
        /// </summary>
        private string _enterBehavior;
        [ClientName("enterBehavior")]
        public string EnterBehavior
        {
            get
            {
                return this._enterBehavior;
            }
            set
            {
                this._enterBehavior = value;
                this.MarkDirty("EnterBehavior");
            }
        }

        private string _enterBehaviorAfterEdit;
        [ClientName("enterBehaviorAfterEdit")]
        public string EnterBehaviorAfterEdit
        {
            get
            {
                return this._enterBehaviorAfterEdit;
            }
            set
            {
                this._enterBehaviorAfterEdit = value;
                this.MarkDirty("EnterBehaviorAfterEdit");
            }
        }

        /// <summary>
        /// Per-feature column-options flags for summaries and grouping. Their values are kept as
        /// given, whatever IsColumnOptionsEnabled holds.
        /// </summary>
        private bool _isColumnOptionsSummariesEnabled;
        [ClientName("isColumnOptionsSummariesEnabled")]
        public bool IsColumnOptionsSummariesEnabled
        {
            get
            {
                return this._isColumnOptionsSummariesEnabled;
            }
            set
            {
                this._isColumnOptionsSummariesEnabled = value;
                this.MarkDirty("IsColumnOptionsSummariesEnabled");
            }
        }

        private bool _isColumnOptionsGroupingEnabled;
        [ClientName("isColumnOptionsGroupingEnabled")]
        public bool IsColumnOptionsGroupingEnabled
        {
            get
            {
                return this._isColumnOptionsGroupingEnabled;
            }
            set
            {
                this._isColumnOptionsGroupingEnabled = value;
                this.MarkDirty("IsColumnOptionsGroupingEnabled");
            }
        }

        /// <summary>
        /// Merged cells are configured by mode, evaluation criteria and vertical alignment. These
        /// are three independent strings with no validation.
        /// </summary>
        private string _mergedCellMode;
        [ClientName("mergedCellMode")]
        public string MergedCellMode
        {
            get
            {
                return this._mergedCellMode;
            }
            set
            {
                this._mergedCellMode = value;
                this.MarkDirty("MergedCellMode");
            }
        }

        private string _mergedCellEvaluationCriteria;
        [ClientName("mergedCellEvaluationCriteria")]
        public string MergedCellEvaluationCriteria
        {
            get
            {
                return this._mergedCellEvaluationCriteria;
            }
            set
            {
                this._mergedCellEvaluationCriteria = value;
                this.MarkDirty("MergedCellEvaluationCriteria");
            }
        }

        private string _mergedCellVerticalAlignment;
        [ClientName("mergedCellVerticalAlignment")]
        public string MergedCellVerticalAlignment
        {
            get
            {
                return this._mergedCellVerticalAlignment;
            }
            set
            {
                this._mergedCellVerticalAlignment = value;
                this.MarkDirty("MergedCellVerticalAlignment");
            }
        }

        /// <summary>
        /// Filter UI type, logical operator and comparison type are all strings. None is checked
        /// against FilterExpressions.
        /// </summary>
        private string _filterUIType;
        [ClientName("filterUIType")]
        public string FilterUIType
        {
            get
            {
                return this._filterUIType;
            }
            set
            {
                this._filterUIType = value;
                this.MarkDirty("FilterUIType");
            }
        }

        private string _filterLogicalOperator;
        [ClientName("filterLogicalOperator")]
        public string FilterLogicalOperator
        {
            get
            {
                return this._filterLogicalOperator;
            }
            set
            {
                this._filterLogicalOperator = value;
                this.MarkDirty("FilterLogicalOperator");
            }
        }

        private string _filterComparisonType;
        [ClientName("filterComparisonType")]
        public string FilterComparisonType
        {
            get
            {
                return this._filterComparisonType;
            }
            set
            {
                this._filterComparisonType = value;
                this.MarkDirty("FilterComparisonType");
            }
        }

        /// <summary>
        /// TodayOverride is the only DateTime here and a value type, so it is never null. Until set
        /// it holds default(DateTime), and readers cannot tell that from a deliberately assigned
        /// default value.
        /// </summary>
        private DateTime _todayOverride;
        [ClientName("todayOverride")]
        public DateTime TodayOverride
        {
            get
            {
                return this._todayOverride;
            }
            set
            {
                this._todayOverride = value;
                this.MarkDirty("TodayOverride");
            }
        }

        /// <summary>
        /// A plain bool that does not change the selection arrays when set.
        /// </summary>
        private bool _clearSelectionOnEscape;
        [ClientName("clearSelectionOnEscape")]
        public bool ClearSelectionOnEscape
        {
            get
            {
                return this._clearSelectionOnEscape;
            }
            set
            {
                this._clearSelectionOnEscape = value;
                this.MarkDirty("ClearSelectionOnEscape");
            }
        }

        /// <summary>
        /// An int with no range check. Zero is the default, and negative sizes are stored
        /// unchanged.
        /// </summary>
        private int _pageSize;
        [ClientName("pageSize")]
        public int PageSize
        {
            get
            {
                return this._pageSize;
            }
            set
            {
                this._pageSize = value;
                this.MarkDirty("PageSize");
            }
        }

        /// <summary>
        /// The toolbar column chooser and column pinning each have a visibility flag, a text and a
        /// title. That is six independent fields, and IsToolbarVisible does not affect any of them
        /// in this class.
        /// </summary>
        private bool _isToolbarColumnChooserVisible;
        [ClientName("isToolbarColumnChooserVisible")]
        public bool IsToolbarColumnChooserVisible
        {
            get
            {
                return this._isToolbarColumnChooserVisible;
            }
            set
            {
                this._isToolbarColumnChooserVisible = value;
                this.MarkDirty("IsToolbarColumnChooserVisible");
            }
        }

        private bool _isToolbarColumnPinningVisible;
        [ClientName("isToolbarColumnPinningVisible")]
        public bool IsToolbarColumnPinningVisible
        {
            get
            {
                return this._isToolbarColumnPinningVisible;
            }
            set
            {
                this._isToolbarColumnPinningVisible = value;
                this.MarkDirty("IsToolbarColumnPinningVisible");
            }
        }

        /// <summary>
        /// Free text stored as given. Null means nothing was assigned.
        /// </summary>
        private string _toolbarTitle;
        [ClientName("toolbarTitle")]
        public string ToolbarTitle
        {
            get
            {
                return this._toolbarTitle;
            }
            set
            {
                this._toolbarTitle = value;
                this.MarkDirty("ToolbarTitle");
            }
        }

        private string _toolbarColumnChooserText;
        [ClientName("toolbarColumnChooserText")]
        public string ToolbarColumnChooserText
        {
            get
            {
                return this._toolbarColumnChooserText;
            }
            set
            {
                this._toolbarColumnChooserText = value;
                this.MarkDirty("ToolbarColumnChooserText");
            }
        }

        private string _toolbarColumnChooserTitle;
        [ClientName("toolbarColumnChooserTitle")]
        public string ToolbarColumnChooserTitle
        {
            get
            {
                return this._toolbarColumnChooserTitle;
            }
            set
            {
                this._toolbarColumnChooserTitle = value;
                this.MarkDirty("ToolbarColumnChooserTitle");
            }
        }

        private string _toolbarColumnPinningText;
        [ClientName("toolbarColumnPinningText")]
        public string ToolbarColumnPinningText
        {
            get
            {
                return this._toolbarColumnPinningText;
            }
            set
            {
                this._toolbarColumnPinningText = value;
                this.MarkDirty("ToolbarColumnPinningText");
            }
        }

        private string _toolbarColumnPinningTitle;
        [ClientName("toolbarColumnPinningTitle")]
        public string ToolbarColumnPinningTitle
        {
            get
            {
                return this._toolbarColumnPinningTitle;
            }
            set
            {
                this._toolbarColumnPinningTitle = value;
                this.MarkDirty("ToolbarColumnPinningTitle");
            }
        }

        /// <summary>
        /// The scrollbar has a style and three backgrounds: normal, hover and active. These are
        /// independent strings, and the hover and active backgrounds are not derived from the
        /// normal one.
        /// </summary>
        private string _scrollbarStyle;
        [ClientName("scrollbarStyle")]
        public string ScrollbarStyle
        {
            get
            {
                return this._scrollbarStyle;
            }
            set
            {
                this._scrollbarStyle = value;
                this.MarkDirty("ScrollbarStyle");
            }
        }

        private string _scrollbarBackground;
        [ClientName("scrollbarBackground")]
        public string ScrollbarBackground
        {
            get
            {
                return this._scrollbarBackground;
            }
            set
            {
                this._scrollbarBackground = value;
                this.MarkDirty("ScrollbarBackground");
            }
        }

        private string _scrollbarHoverBackground;
        [ClientName("scrollbarHoverBackground")]
        public string ScrollbarHoverBackground
        {
            get
            {
                return this._scrollbarHoverBackground;
            }
            set
            {
                this._scrollbarHoverBackground = value;
                this.MarkDirty("ScrollbarHoverBackground");
            }
        }

        private string _scrollbarActiveBackground;
        [ClientName("scrollbarActiveBackground")]
        public string ScrollbarActiveBackground
        {
            get
            {
                return this._scrollbarActiveBackground;
            }
            set
            {
                this._scrollbarActiveBackground = value;
                this.MarkDirty("ScrollbarActiveBackground");
            }
        }

        /// <summary>
        /// The column options styling starts here: background, scrollbar backgrounds, text color,
        /// fonts, hover, tooltip, highlight, separator and accent colors. Each is a separate field
        /// with null or zero defaults.
        /// </summary>
        private string _columnOptionsBackground;
        [ClientName("columnOptionsBackground")]
        public string ColumnOptionsBackground
        {
            get
            {
                return this._columnOptionsBackground;
            }
            set
            {
                this._columnOptionsBackground = value;
                this.MarkDirty("ColumnOptionsBackground");
            }
        }

        /// <summary>
        /// The column options scrollbar backgrounds repeat the normal, hover and active trio, apart
        /// from the grid's own scrollbar backgrounds above.
        /// </summary>
        private string _columnOptionsScrollbarBackground;
        [ClientName("columnOptionsScrollbarBackground")]
        public string ColumnOptionsScrollbarBackground
        {
            get
            {
                return this._columnOptionsScrollbarBackground;
            }
            set
            {
                this._columnOptionsScrollbarBackground = value;
                this.MarkDirty("ColumnOptionsScrollbarBackground");
            }
        }

        private string _columnOptionsScrollbarHoverBackground;
        [ClientName("columnOptionsScrollbarHoverBackground")]
        public string ColumnOptionsScrollbarHoverBackground
        {
            get
            {
                return this._columnOptionsScrollbarHoverBackground;
            }
            set
            {
                this._columnOptionsScrollbarHoverBackground = value;
                this.MarkDirty("ColumnOptionsScrollbarHoverBackground");
            }
        }

        private string _columnOptionsScrollbarActiveBackground;
        [ClientName("columnOptionsScrollbarActiveBackground")]
        public string ColumnOptionsScrollbarActiveBackground
        {
            get
            {
                return this._columnOptionsScrollbarActiveBackground;
            }
            set
            {
                this._columnOptionsScrollbarActiveBackground = value;
                this.MarkDirty("ColumnOptionsScrollbarActiveBackground");
            }
        }

        private string _columnOptionsTextColor;
        [ClientName("columnOptionsTextColor")]
        public string ColumnOptionsTextColor
        {
            get
            {
                return this._columnOptionsTextColor;
            }
            set
            {
                this._columnOptionsTextColor = value;
                this.MarkDirty("ColumnOptionsTextColor");
            }
        }

        /// <summary>
        /// The column options font group, with the same attributes and types as the other font
        /// groups.
        /// </summary>
        private string _columnOptionsFontFamily;
        [ClientName("columnOptionsFontFamily")]
        [NativeProperty]
        public string ColumnOptionsFontFamily
        {
            get
            {
                return this._columnOptionsFontFamily;
            }
            set
            {
                this._columnOptionsFontFamily = value;
                this.MarkDirty("ColumnOptionsFontFamily");
            }
        }

        private double _columnOptionsFontSize;
        [ClientName("columnOptionsFontSize")]
        [NativeProperty]
        public double ColumnOptionsFontSize
        {
            get
            {
                return this._columnOptionsFontSize;
            }
            set
            {
                this._columnOptionsFontSize = value;
                this.MarkDirty("ColumnOptionsFontSize");
            }
        }

        private string _columnOptionsFontStyle;
        [ClientName("columnOptionsFontStyle")]
        [NativeProperty]
        public string ColumnOptionsFontStyle
        {
            get
            {
                return this._columnOptionsFontStyle;
            }
            set
            {
                this._columnOptionsFontStyle = value;
                this.MarkDirty("ColumnOptionsFontStyle");
            }
        }

        private string _columnOptionsFontWeight;
        [ClientName("columnOptionsFontWeight")]
        [NativeProperty]
        public string ColumnOptionsFontWeight
        {
            get
            {
                return this._columnOptionsFontWeight;
            }
            set
            {
                this._columnOptionsFontWeight = value;
                this.MarkDirty("ColumnOptionsFontWeight");
            }
        }

        /// <summary>
        /// Hover, tooltip background, tooltip text, highlight and separator colors for column
        /// options. These are five unrelated strings.
        /// </summary>
        private string _columnOptionsHoverBackgroundColor;
        [ClientName("columnOptionsHoverBackgroundColor")]
        public string ColumnOptionsHoverBackgroundColor
        {
            get
            {
                return this._columnOptionsHoverBackgroundColor;
            }
            set
            {
                this._columnOptionsHoverBackgroundColor = value;
                this.MarkDirty("ColumnOptionsHoverBackgroundColor");
            }
        }

        private string _columnOptionsToolTipBackgroundColor;
        [ClientName("columnOptionsToolTipBackgroundColor")]
        public string ColumnOptionsToolTipBackgroundColor
        {
            get
            {
                return this._columnOptionsToolTipBackgroundColor;
            }
            set
            {
                this._columnOptionsToolTipBackgroundColor = value;
                this.MarkDirty("ColumnOptionsToolTipBackgroundColor");
            }
        }

        private string _columnOptionsToolTipTextColor;
        [ClientName("columnOptionsToolTipTextColor")]
        public string ColumnOptionsToolTipTextColor
        {
            get
            {
                return this._columnOptionsToolTipTextColor;
            }
            set
            {
                this._columnOptionsToolTipTextColor = value;
                this.MarkDirty("ColumnOptionsToolTipTextColor");
            }
        }

        private string _columnOptionsHighlightColor;
        [ClientName("columnOptionsHighlightColor")]
        public string ColumnOptionsHighlightColor
        {
            get
            {
                return this._columnOptionsHighlightColor;
            }
            set
            {
                this._columnOptionsHighlightColor = value;
                this.MarkDirty("ColumnOptionsHighlightColor");
            }
        }

        private string _columnOptionsSeparatorColor;
        [ClientName("columnOptionsSeparatorColor")]
        public string ColumnOptionsSeparatorColor
        {
            get
            {
                return this._columnOptionsSeparatorColor;
            }
            set
            {
                this._columnOptionsSeparatorColor = value;
                this.MarkDirty("ColumnOptionsSeparatorColor");
            }
        }

        /// <summary>
        /// The column options group header has its own colors and a four-part font group,
        /// independent of the main column options font.
        /// </summary>
        private string _columnOptionsGroupHeaderBackground;
        [ClientName("columnOptionsGroupHeaderBackground")]
        public string ColumnOptionsGroupHeaderBackground
        {
            get
            {
                return this._columnOptionsGroupHeaderBackground;
            }
            set
            {
                this._columnOptionsGroupHeaderBackground = value;
                this.MarkDirty("ColumnOptionsGroupHeaderBackground");
            }
        }

        private string _columnOptionsGroupHeaderTextColor;
        [ClientName("columnOptionsGroupHeaderTextColor")]
        public string ColumnOptionsGroupHeaderTextColor
        {
            get
            {
                return this._columnOptionsGroupHeaderTextColor;
            }
            set
            {
                this._columnOptionsGroupHeaderTextColor = value;
                this.MarkDirty("ColumnOptionsGroupHeaderTextColor");
            }
        }

        private string _columnOptionsGroupHeaderFontFamily;
        [ClientName("columnOptionsGroupHeaderFontFamily")]
        [NativeProperty]
        public string ColumnOptionsGroupHeaderFontFamily
        {
            get
            {
                return this._columnOptionsGroupHeaderFontFamily;
            }
            set
            {
                this._columnOptionsGroupHeaderFontFamily = value;
                this.MarkDirty("ColumnOptionsGroupHeaderFontFamily");
            }
        }

        private double _columnOptionsGroupHeaderFontSize;
        [ClientName("columnOptionsGroupHeaderFontSize")]
        [NativeProperty]
        public double ColumnOptionsGroupHeaderFontSize
        {
            get
            {
                return this._columnOptionsGroupHeaderFontSize;
            }
            set
            {
                this._columnOptionsGroupHeaderFontSize = value;
                this.MarkDirty("ColumnOptionsGroupHeaderFontSize");
            }
        }

        private string _columnOptionsGroupHeaderFontStyle;
        [ClientName("columnOptionsGroupHeaderFontStyle")]
        [NativeProperty]
        public string ColumnOptionsGroupHeaderFontStyle
        {
            get
            {
                return this._columnOptionsGroupHeaderFontStyle;
            }
            set
            {
                this._columnOptionsGroupHeaderFontStyle = value;
                this.MarkDirty("ColumnOptionsGroupHeaderFontStyle");
            }
        }

        private string _columnOptionsGroupHeaderFontWeight;
        [ClientName("columnOptionsGroupHeaderFontWeight")]
        [NativeProperty]
        public string ColumnOptionsGroupHeaderFontWeight
        {
            get
            {
                return this._columnOptionsGroupHeaderFontWeight;
            }
            set
            {
                this._columnOptionsGroupHeaderFontWeight = value;
                this.MarkDirty("ColumnOptionsGroupHeaderFontWeight");
            }
        }

        /// <summary>
        /// A single accent color string, not used to fill any of the other column options colors
        /// here.
        /// </summary>
        private string _columnOptionsAccentColor;
        [ClientName("columnOptionsAccentColor")]
        public string ColumnOptionsAccentColor
        {
            get
            {
                return this._columnOptionsAccentColor;
            }
            set
            {
                this._columnOptionsAccentColor = value;
                this.MarkDirty("ColumnOptionsAccentColor");
            }
        }

        /// <summary>
        /// An int row height for column options, separate from RowHeight and ActualRowHeight.
        /// </summary>
        private int _columnOptionsRowHeight;
        [ClientName("columnOptionsRowHeight")]
        public int ColumnOptionsRowHeight
        {
            get
            {
                return this._columnOptionsRowHeight;
            }
            set
            {
                this._columnOptionsRowHeight = value;
                this.MarkDirty("ColumnOptionsRowHeight");
            }
        }

        /// <summary>
        /// A plain bool that is not consulted by any other member of this class.
        /// </summary>
        private bool _allowCopyOperation;
        [ClientName("allowCopyOperation")]
        public bool AllowCopyOperation
        {
            get
            {
                return this._allowCopyOperation;
            }
            set
            {
                this._allowCopyOperation = value;
                this.MarkDirty("AllowCopyOperation");
            }
        }

        /// <summary>
        /// An int limit with no range check. The class does not apply it to SelectedCellRanges, so
        /// an array with more ranges than this number is still stored.
        /// </summary>
        private int _maxSelectedCellRanges;
        [ClientName("maxSelectedCellRanges")]
        public int MaxSelectedCellRanges
        {
            get
            {
                return this._maxSelectedCellRanges;
            }
            set
            {
                this._maxSelectedCellRanges = value;
                this.MarkDirty("MaxSelectedCellRanges");
            }
        }

        /// <summary>
        /// A bool that does not depend on MouseDragSelectionEnabled. Both are kept as assigned.
        /// </summary>
        private bool _deferEventForRowDragSelection;
        [ClientName("deferEventForRowDragSelection")]
        public bool DeferEventForRowDragSelection
        {
            get
            {
                return this._deferEventForRowDragSelection;
            }
            set
            {
                this._deferEventForRowDragSelection = value;
                this.MarkDirty("DeferEventForRowDragSelection");
            }
        }

        /// <summary>
        /// From here to the end, every property is a string whose name ends in Ref and carries
        /// NativeProperty. The backing field drops the Ref suffix, while ClientName and MarkDirty
        /// keep it: here the field is _filterExpressionsChanging, MarkDirty gets
        /// "FilterExpressionsChangingRef", and ClientName is "filterExpressionsChangingRef". These
        /// are plain strings, so the class stores text and invokes nothing.
        /// </summary>
        private string _filterExpressionsChanging;
        [ClientName("filterExpressionsChangingRef")]
        [NativeProperty]
        public string FilterExpressionsChangingRef
        {
            get
            {
                return this._filterExpressionsChanging;
            }
            set
            {
                this._filterExpressionsChanging = value;
                this.MarkDirty("FilterExpressionsChangingRef");
            }
        }

        /// <summary>
        /// Paired in name with FilterExpressionsChangingRef. The two are separate strings, and
        /// setting one does not fill the other.
        /// </summary>
        private string _filterExpressionsChanged;
        [ClientName("filterExpressionsChangedRef")]
        [NativeProperty]
        public string FilterExpressionsChangedRef
        {
            get
            {
                return this._filterExpressionsChanged;
            }
            set
            {
                this._filterExpressionsChanged = value;
                this.MarkDirty("FilterExpressionsChangedRef");
            }
        }

        /// <summary>
        /// Preview pointer down and up references are stored separately from the plain cell pointer
        /// down and up references below. That makes four independent strings.
        /// </summary>
        private string _cellPreviewPointerDown;
        [ClientName("cellPreviewPointerDownRef")]
        [NativeProperty]
        public string CellPreviewPointerDownRef
        {
            get
            {
                return this._cellPreviewPointerDown;
            }
            set
            {
                this._cellPreviewPointerDown = value;
                this.MarkDirty("CellPreviewPointerDownRef");
            }
        }

        private string _cellPreviewPointerUp;
        [ClientName("cellPreviewPointerUpRef")]
        [NativeProperty]
        public string CellPreviewPointerUpRef
        {
            get
            {
                return this._cellPreviewPointerUp;
            }
            set
            {
                this._cellPreviewPointerUp = value;
                this.MarkDirty("CellPreviewPointerUpRef");
            }
        }

        /// <summary>
        /// The non-preview pointer references follow the same field-without-suffix naming:
        /// _cellPointerDown backs CellPointerDownRef.
        /// </summary>
        private string _cellPointerDown;
        [ClientName("cellPointerDownRef")]
        [NativeProperty]
        public string CellPointerDownRef
        {
            get
            {
                return this._cellPointerDown;
            }
            set
            {
                this._cellPointerDown = value;
                this.MarkDirty("CellPointerDownRef");
            }
        }

        private string _cellPointerUp;
        [ClientName("cellPointerUpRef")]
        [NativeProperty]
        public string CellPointerUpRef
        {
            get
            {
                return this._cellPointerUp;
            }
            set
            {
                this._cellPointerUp = value;
                this.MarkDirty("CellPointerUpRef");
            }
        }

        /// <summary>
        /// Stored as given. Assigning null is accepted and reported like any other value.
        /// </summary>
        private string _cellClicked;
        [ClientName("cellClickedRef")]
        [NativeProperty]
        public string CellClickedRef
        {
            get
            {
                return this._cellClicked;
            }
            set
            {
                this._cellClicked = value;
                this.MarkDirty("CellClickedRef");
            }
        }

        /// <summary>
        /// The filter row binding and bound references are two separate strings. Neither is checked
        /// against FilterUIType.
        /// </summary>
        private string _filterRowDataBinding;
        [ClientName("filterRowDataBindingRef")]
        [NativeProperty]
        public string FilterRowDataBindingRef
        {
            get
            {
                return this._filterRowDataBinding;
            }
            set
            {
                this._filterRowDataBinding = value;
                this.MarkDirty("FilterRowDataBindingRef");
            }
        }

        private string _filterRowDataBound;
        [ClientName("filterRowDataBoundRef")]
        [NativeProperty]
        public string FilterRowDataBoundRef
        {
            get
            {
                return this._filterRowDataBound;
            }
            set
            {
                this._filterRowDataBound = value;
                this.MarkDirty("FilterRowDataBoundRef");
            }
        }

        /// <summary>
        /// References for sort, group and summary description changes. Each is a string held apart
        /// from the description arrays it is named after.
        /// </summary>
        private string _sortDescriptionsChanged;
        [ClientName("sortDescriptionsChangedRef")]
        [NativeProperty]
        public string SortDescriptionsChangedRef
        {
            get
            {
                return this._sortDescriptionsChanged;
            }
            set
            {
                this._sortDescriptionsChanged = value;
                this.MarkDirty("SortDescriptionsChangedRef");
            }
        }

        private string _groupDescriptionsChanged;
        [ClientName("groupDescriptionsChangedRef")]
        [NativeProperty]
        public string GroupDescriptionsChangedRef
        {
            get
            {
                return this._groupDescriptionsChanged;
            }
            set
            {
                this._groupDescriptionsChanged = value;
                this.MarkDirty("GroupDescriptionsChangedRef");
            }
        }

        private string _summaryDescriptionsChanged;
        [ClientName("summaryDescriptionsChangedRef")]
        [NativeProperty]
        public string SummaryDescriptionsChangedRef
        {
            get
            {
                return this._summaryDescriptionsChanged;
            }
            set
            {
                this._summaryDescriptionsChanged = value;
                this.MarkDirty("SummaryDescriptionsChangedRef");
            }
        }

        /// <summary>
        /// Column hidden and pinned change references. Each is a plain string reported under its
        /// own Ref name.
        /// </summary>
        private string _columnHiddenChanged;
        [ClientName("columnHiddenChangedRef")]
        [NativeProperty]
        public string ColumnHiddenChangedRef
        {
            get
            {
                return this._columnHiddenChanged;
            }
            set
            {
                this._columnHiddenChanged = value;
                this.MarkDirty("ColumnHiddenChangedRef");
            }
        }

        private string _columnPinnedChanged;
        [ClientName("columnPinnedChangedRef")]
        [NativeProperty]
        public string ColumnPinnedChangedRef
        {
            get
            {
                return this._columnPinnedChanged;
            }
            set
            {
                this._columnPinnedChanged = value;
                this.MarkDirty("ColumnPinnedChangedRef");
            }
        }

        /// <summary>
        /// The cell value changing reference and the two data commit references are three separate
        /// strings. The class does not order or link them.
        /// </summary>
        private string _cellValueChanging;
        [ClientName("cellValueChangingRef")]
        [NativeProperty]
        public string CellValueChangingRef
        {
            get
            {
                return this._cellValueChanging;
            }
            set
            {
                this._cellValueChanging = value;
                this.MarkDirty("CellValueChangingRef");
            }
        }

        private string _dataCommitted;
        [ClientName("dataCommittedRef")]
        [NativeProperty]
        public string DataCommittedRef
        {
            get
            {
                return this._dataCommitted;
            }
            set
            {
                this._dataCommitted = value;
                this.MarkDirty("DataCommittedRef");
            }
        }

        private string _dataCommitting;
        [ClientName("dataCommittingRef")]
        [NativeProperty]
        public string DataCommittingRef
        {
            get
            {
                return this._dataCommitting;
            }
            set
            {
                this._dataCommitting = value;
                this.MarkDirty("DataCommittingRef");
            }
        }

        /// <summary>
        /// Root summaries, size and actual-columns change references. These are unrelated strings
        /// that happen to be declared together.
        /// </summary>
        private string _rootSummariesChanged;
        [ClientName("rootSummariesChangedRef")]
        [NativeProperty]
        public string RootSummariesChangedRef
        {
            get
            {
                return this._rootSummariesChanged;
            }
            set
            {
                this._rootSummariesChanged = value;
                this.MarkDirty("RootSummariesChangedRef");
            }
        }

        private string _sizeChanged;
        [ClientName("sizeChangedRef")]
        [NativeProperty]
        public string SizeChangedRef
        {
            get
            {
                return this._sizeChanged;
            }
            set
            {
                this._sizeChanged = value;
                this.MarkDirty("SizeChangedRef");
            }
        }

        private string _actualColumnsChanged;
        [ClientName("actualColumnsChangedRef")]
        [NativeProperty]
        public string ActualColumnsChangedRef
        {
            get
            {
                return this._actualColumnsChanged;
            }
            set
            {
                this._actualColumnsChanged = value;
                this.MarkDirty("ActualColumnsChangedRef");
            }
        }

        /// <summary>
        /// Kept independent of AutoGenerateColumns. Setting this reference does not turn column
        /// generation on.
        /// </summary>
        private string _columnsAutoGenerated;
        [ClientName("columnsAutoGeneratedRef")]
        [NativeProperty]
        public string ColumnsAutoGeneratedRef
        {
            get
            {
                return this._columnsAutoGenerated;
            }
            set
            {
                this._columnsAutoGenerated = value;
                this.MarkDirty("ColumnsAutoGeneratedRef");
            }
        }

        /// <summary>
        /// The selection change references follow the same split as the selection arrays: items,
        /// keys, cells, overall selection, active cell and cell ranges. Each has its own field and
        /// MarkDirty name.
        /// </summary>
        private string _selectedItemsChanged;
        [ClientName("selectedItemsChangedRef")]
        [NativeProperty]
        public string SelectedItemsChangedRef
        {
            get
            {
                return this._selectedItemsChanged;
            }
            set
            {
                this._selectedItemsChanged = value;
                this.MarkDirty("SelectedItemsChangedRef");
            }
        }

        private string _selectedKeysChanged;
        [ClientName("selectedKeysChangedRef")]
        [NativeProperty]
        public string SelectedKeysChangedRef
        {
            get
            {
                return this._selectedKeysChanged;
            }
            set
            {
                this._selectedKeysChanged = value;
                this.MarkDirty("SelectedKeysChangedRef");
            }
        }

        private string _selectedCellsChanged;
        [ClientName("selectedCellsChangedRef")]
        [NativeProperty]
        public string SelectedCellsChangedRef
        {
            get
            {
                return this._selectedCellsChanged;
            }
            set
            {
                this._selectedCellsChanged = value;
                this.MarkDirty("SelectedCellsChangedRef");
            }
        }

        private string _selectionChanged;
        [ClientName("selectionChangedRef")]
        [NativeProperty]
        public string SelectionChangedRef
        {
            get
            {
                return this._selectionChanged;
            }
            set
            {
                this._selectionChanged = value;
                this.MarkDirty("SelectionChangedRef");
            }
        }

        private string _activeCellChanged;
        [ClientName("activeCellChangedRef")]
        [NativeProperty]
        public string ActiveCellChangedRef
        {
            get
            {
                return this._activeCellChanged;
            }
            set
            {
                this._activeCellChanged = value;
                this.MarkDirty("ActiveCellChangedRef");
            }
        }

        private string _selectedCellRangesChanged;
        [ClientName("selectedCellRangesChangedRef")]
        [NativeProperty]
        public string SelectedCellRangesChangedRef
        {
            get
            {
                return this._selectedCellRangesChanged;
            }
            set
            {
                this._selectedCellRangesChanged = value;
                this.MarkDirty("SelectedCellRangesChangedRef");
            }
        }

        /// <summary>
        /// A single reference string for column width changes. It does not touch any column in
        /// Columns.
        /// </summary>
        private string _columnWidthChanged;
        [ClientName("columnWidthChangedRef")]
        [NativeProperty]
        public string ColumnWidthChangedRef
        {
            get
            {
                return this._columnWidthChanged;
            }
            set
            {
                this._columnWidthChanged = value;
                this.MarkDirty("ColumnWidthChangedRef");
            }
        }

        /// <summary>
        /// Cell edit started and ended references are stored separately from the row edit started
        /// and ended references below. That makes four strings in all.
        /// </summary>
        private string _cellEditStarted;
        [ClientName("cellEditStartedRef")]
        [NativeProperty]
        public string CellEditStartedRef
        {
            get
            {
                return this._cellEditStarted;
            }
            set
            {
                this._cellEditStarted = value;
                this.MarkDirty("CellEditStartedRef");
            }
        }

        private string _cellEditEnded;
        [ClientName("cellEditEndedRef")]
        [NativeProperty]
        public string CellEditEndedRef
        {
            get
            {
                return this._cellEditEnded;
            }
            set
            {
                this._cellEditEnded = value;
                this.MarkDirty("CellEditEndedRef");
            }
        }

        /// <summary>
        /// The row edit references, with the same field naming as the others: _rowEditStarted backs
        /// RowEditStartedRef.
        /// </summary>
        private string _rowEditStarted;
        [ClientName("rowEditStartedRef")]
        [NativeProperty]
        public string RowEditStartedRef
        {
            get
            {
                return this._rowEditStarted;
            }
            set
            {
                this._rowEditStarted = value;
                this.MarkDirty("RowEditStartedRef");
            }
        }

        private string _rowEditEnded;
        [ClientName("rowEditEndedRef")]
        [NativeProperty]
        public string RowEditEndedRef
        {
            get
            {
                return this._rowEditEnded;
            }
            set
            {
                this._rowEditEnded = value;
                this.MarkDirty("RowEditEndedRef");
            }
        }

        /// <summary>
        /// A plain string reference, unrelated to FilterExpressions.
        /// </summary>
        private string _customFilterRequested;
        [ClientName("customFilterRequestedRef")]
        [NativeProperty]
        public string CustomFilterRequestedRef
        {
            get
            {
                return this._customFilterRequested;
            }
            set
            {
                this._customFilterRequested = value;
                this.MarkDirty("CustomFilterRequestedRef");
            }
        }

        /// <summary>
        /// The field name _ActualPrimaryKeyChange begins with a capital letter, unlike the other
        /// fields, but it is used the same way: it backs ActualPrimaryKeyChangeRef, which MarkDirty
        /// reports under that property name and ClientName maps to "actualPrimaryKeyChangeRef".
        /// </summary>
        private string _ActualPrimaryKeyChange;
        [ClientName("actualPrimaryKeyChangeRef")]
        [NativeProperty]
        public string ActualPrimaryKeyChangeRef
        {
            get
            {
                return this._ActualPrimaryKeyChange;
            }
            set
            {
                this._ActualPrimaryKeyChange = value;
                this.MarkDirty("ActualPrimaryKeyChangeRef");
            }
        }
    }
}
