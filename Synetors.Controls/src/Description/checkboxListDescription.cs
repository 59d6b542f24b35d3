/*
 * Describes a checkbox list control and two of its event-argument types as property bags, and
 * registers them with a TypeDescriptionContext. Each Description subclass keeps plain fields
 * behind properties whose setters call MarkDirty with the property's own name, and that name is
 * also the key its paired Metadata class writes into a static dictionary of type strings. A
 * Metadata class's Register builds that dictionary once per process and lets EnsureMetadata
 * register dependent event-args types when the context has not seen it. It then binds a type name
 * to a constructor and to the dictionary. CheckboxListDescriptionModule registers the grid,
 * column, checkbox and input-group modules before the list's own metadata.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;
using Synetors.Internal;
using Synetors.Shared;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Property bag for a checkbox list. Every setter stores the value and then calls MarkDirty
    /// with the C# property name, not the ClientName. No setter compares the old and new values, so
    /// assigning an equal value still produces a MarkDirty call.
    /// </summary>
    [DontHideAttribute]
	[DontObfuscateAttribute]
    public class CheckboxListDescription : Description
    {
        /// <summary>
        /// Returns "CheckboxList", the same string that CheckboxListDescriptionMetadata.Register
        /// uses for both the constructor and the metadata table. Renaming it here alone would leave
        /// the reported type and the registered name out of step.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "CheckboxList";
            }
        }
        /// <summary>
        /// Every field keeps its initializer: null for strings and arrays, 0 for numbers, false for
        /// booleans. No MarkDirty call is made during construction.
        /// </summary>
        public CheckboxListDescription()
        {
        }

        /// <summary>
        /// Value of the field PrimaryKeyValueDescription[] _keys,
        /// </summary>
        private PrimaryKeyValueDescription[] _keys = null;

        /// <summary>
        /// Selected keys as PrimaryKeyValueDescription entries; the metadata types this as a
        /// Collection of PrimaryKeyValue tied to GridSelectedKeysCollection. The setter keeps the
        /// array reference it is given, so later edits to the array's elements pass through no
        /// setter and make no MarkDirty call.
        /// </summary>
        [ClientName("keys")]
        public PrimaryKeyValueDescription[] Keys
        {
            get
            {
                return this._keys;
            }
            set
            {
                // The value is stored before MarkDirty runs, so the field already holds the new
                // value when the change is recorded. Every setter below uses the same order.
                this._keys = value;
                // This string has to equal the metadata key "Keys" written in FillMetadata. Each
                // setter in this class passes its own property name, which is also its key there.
                this.MarkDirty("Keys");
            }
        }

        /// <summary>
        /// Value of the field string[] _primaryKey,
        /// </summary>
        private string[] _primaryKey = null;

        /// <summary>
        /// Names of the key fields, typed Array:string in the metadata. As with Keys, the reference
        /// is stored rather than copied, and the property stays null until assigned.
        /// </summary>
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

        /// <summary>
        /// Value of the field string _dataSourceRef,
        /// </summary>
        private string _dataSourceRef = null;

        /// <summary>
        /// Reference to the items source. Its metadata entry is a DataRef preceded by a
        /// parenthesized list that maps it to ItemsSource under three prefixes, and it ends with
        /// ::object.
        /// </summary>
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
        /// Value of the field string _dataMemberPath,
        /// </summary>
        private string _dataMemberPath = null;

        [ClientName("dataMemberPath")]
        public string DataMemberPath
        {
            get
            {
                return this._dataMemberPath;
            }
            set
            {
                this._dataMemberPath = value;
                this.MarkDirty("DataMemberPath");
            }
        }

        /// <summary>
        /// Value of the field string _dataLegendTargetRef,
        /// </summary>
        private string _dataLegendTargetRef = null;

        /// <summary>
        /// Typed as a DataRef mapped to DataLegendTarget. Unlike DataSourceRef's entry, it has no
        /// ::object suffix.
        /// </summary>
        [ClientName("dataLegendTargetRef")]
        public string DataLegendTargetRef
        {
            get
            {
                return this._dataLegendTargetRef;
            }
            set
            {
                this._dataLegendTargetRef = value;
                this.MarkDirty("DataLegendTargetRef");
            }
        }

        /// <summary>
        /// Value of the field string _subtitleMemberPath,
        /// </summary>
        private string _subtitleMemberPath = null;

        /// <summary>
        /// A free-form String member path, like DataMemberPath; nothing checks it against the data.
        /// </summary>
        [ClientName("subtitleMemberPath")]
        public string SubtitleMemberPath
        {
            get
            {
                return this._subtitleMemberPath;
            }
            set
            {
                this._subtitleMemberPath = value;
                this.MarkDirty("SubtitleMemberPath");
            }
        }

        /// <summary>
        /// Value of the field string _propertyTypeMemberPath,
        /// </summary>
        private string _propertyTypeMemberPath = null;

        /// <summary>
        /// Another plain String member path; null until assigned.
        /// </summary>
        [ClientName("propertyTypeMemberPath")]
        public string PropertyTypeMemberPath
        {
            get
            {
                return this._propertyTypeMemberPath;
            }
            set
            {
                this._propertyTypeMemberPath = value;
                this.MarkDirty("PropertyTypeMemberPath");
            }
        }

        /// <summary>
        /// Value of the field string _selectedMemberPath,
        /// </summary>
        private string _selectedMemberPath = null;

        /// <summary>
        /// Plain String member path with no allowed-value list in the metadata.
        /// </summary>
        [ClientName("selectedMemberPath")]
        public string SelectedMemberPath
        {
            get
            {
                return this._selectedMemberPath;
            }
            set
            {
                this._selectedMemberPath = value;
                this.MarkDirty("SelectedMemberPath");
            }
        }

        /// <summary>
        /// Value of the field string _filterPlaceholderText,
        /// </summary>
        private string _filterPlaceholderText = null;

        /// <summary>
        /// Plain String; it stays null until assigned, and the setter keeps an empty string as
        /// given.
        /// </summary>
        [ClientName("filterPlaceholderText")]
        public string FilterPlaceholderText
        {
            get
            {
                return this._filterPlaceholderText;
            }
            set
            {
                this._filterPlaceholderText = value;
                this.MarkDirty("FilterPlaceholderText");
            }
        }

        /// <summary>
        /// Value of the field string _searchInputType,
        /// </summary>
        private string _searchInputType = null;

        /// <summary>
        /// Holds one of the names listed under SearchInputType@names (Line, Box, Border, Search),
        /// typed as ExportedType InputGroupDisplayType. The setter accepts any string, so a name
        /// outside that list is stored and marked dirty just the same.
        /// </summary>
        [ClientName("searchInputType")]
        public string SearchInputType
        {
            get
            {
                return this._searchInputType;
            }
            set
            {
                this._searchInputType = value;
                this.MarkDirty("SearchInputType");
            }
        }

        /// <summary>
        /// Value of the field int _rowHeight,
        /// </summary>
        private int _rowHeight = default(int);

        /// <summary>
        /// Integer row height, 0 by default and typed Number:int. The getter cannot tell an
        /// unassigned 0 from an assigned 0; only the setter's MarkDirty call marks that a value was
        /// set.
        /// </summary>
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
        /// Value of the field string _cellFontFamily,
        /// </summary>
        private string _cellFontFamily = null;

        /// <summary>
        /// The cell font properties carry NativeProperty. Their metadata puts a parenthesized list
        /// of prefix:name pairs ahead of the type, and some names, such as CellFontFamily and
        /// cellTextStyle, carry a /FontFamilyTransform suffix.
        /// </summary>
        [NativeProperty]
        [ClientName("cellFontFamily")]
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

        /// <summary>
        /// Value of the field double _cellFontSize,
        /// </summary>
        private double _cellFontSize = default(double);

        /// <summary>
        /// Double size, 0.0 by default, typed Number:double. Its text-style names use
        /// FontSizeTransform, while its plain CellFontSize names have no suffix.
        /// </summary>
        [NativeProperty]
        [ClientName("cellFontSize")]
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

        /// <summary>
        /// Value of the field string _cellFontStyle,
        /// </summary>
        private string _cellFontStyle = null;

        /// <summary>
        /// String font style; every name in its metadata list carries the /FontStyleTransform
        /// suffix.
        /// </summary>
        [NativeProperty]
        [ClientName("cellFontStyle")]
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

        /// <summary>
        /// Value of the field string _cellFontWeight,
        /// </summary>
        private string _cellFontWeight = null;

        /// <summary>
        /// String font weight; every name in its metadata list carries /FontWeightTransform, in the
        /// same layout as CellFontStyle.
        /// </summary>
        [NativeProperty]
        [ClientName("cellFontWeight")]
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
        /// Value of the field string _indexType,
        /// </summary>
        private string _indexType = null;

        [ClientName("indexType")]
        public string IndexType
        {
            get
            {
                return this._indexType;
            }
            set
            {
                this._indexType = value;
                this.MarkDirty("IndexType");
            }
        }

        /// <summary>
        /// Value of the field string _baseTheme,
        /// </summary>
        private string _baseTheme = null;

        /// <summary>
        /// A string meant to come from the seven names in BaseTheme@names, Default through
        /// RevealDark. Nothing here checks the value.
        /// </summary>
        [ClientName("baseTheme")]
        public string BaseTheme
        {
            get
            {
                return this._baseTheme;
            }
            set
            {
                this._baseTheme = value;
                this.MarkDirty("BaseTheme");
            }
        }

        /// <summary>
        /// Value of the field string _density,
        /// </summary>
        private string _density = null;

        /// <summary>
        /// One of Auto, Comfortable, Cosy, Compact or Minimal per Density@names, stored unchanged
        /// as a string.
        /// </summary>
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
        /// Value of the field string _searchIconColor,
        /// </summary>
        private string _searchIconColor = null;

        /// <summary>
        /// This color and the others below are strings whose metadata type is Brush. The setter
        /// stores the text without parsing it, so a malformed color is kept and marked dirty.
        /// </summary>
        [ClientName("searchIconColor")]
        public string SearchIconColor
        {
            get
            {
                return this._searchIconColor;
            }
            set
            {
                this._searchIconColor = value;
                this.MarkDirty("SearchIconColor");
            }
        }

        /// <summary>
        /// Value of the field string _searchBackgroundColor,
        /// </summary>
        private string _searchBackgroundColor = null;

        /// <summary>
        /// Brush-typed string; null until assigned.
        /// </summary>
        [ClientName("searchBackgroundColor")]
        public string SearchBackgroundColor
        {
            get
            {
                return this._searchBackgroundColor;
            }
            set
            {
                this._searchBackgroundColor = value;
                this.MarkDirty("SearchBackgroundColor");
            }
        }

        /// <summary>
        /// Value of the field bool _labelClickTriggersChange,
        /// </summary>
        private bool _labelClickTriggersChange = default(bool);

        /// <summary>
        /// Boolean, starts false and is typed Boolean in the metadata.
        /// </summary>
        [ClientName("labelClickTriggersChange")]
        public bool LabelClickTriggersChange
        {
            get
            {
                return this._labelClickTriggersChange;
            }
            set
            {
                this._labelClickTriggersChange = value;
                this.MarkDirty("LabelClickTriggersChange");
            }
        }

        /// <summary>
        /// Value of the field string _searchTextColor,
        /// </summary>
        private string _searchTextColor = null;

        /// <summary>
        /// Brush-typed string for the search text.
        /// </summary>
        [ClientName("searchTextColor")]
        public string SearchTextColor
        {
            get
            {
                return this._searchTextColor;
            }
            set
            {
                this._searchTextColor = value;
                this.MarkDirty("SearchTextColor");
            }
        }

        /// <summary>
        /// Value of the field string _searchBorderColor,
        /// </summary>
        private string _searchBorderColor = null;

        [ClientName("searchBorderColor")]
        public string SearchBorderColor
        {
            get
            {
                return this._searchBorderColor;
            }
            set
            {
                this._searchBorderColor = value;
                this.MarkDirty("SearchBorderColor");
            }
        }

        /// <summary>
        /// Value of the field string _searchFocusBorderColor,
        /// </summary>
        private string _searchFocusBorderColor = null;

        [ClientName("searchFocusBorderColor")]
        public string SearchFocusBorderColor
        {
            get
            {
                return this._searchFocusBorderColor;
            }
            set
            {
                this._searchFocusBorderColor = value;
                this.MarkDirty("SearchFocusBorderColor");
            }
        }

        /// <summary>
        /// Value of the field string _searchFontFamily,
        /// </summary>
        private string _searchFontFamily = null;

        /// <summary>
        /// The search font properties mirror the cell font ones, with names SearchFontFamily and
        /// searchTextStyle in the metadata list. They are also marked NativeProperty.
        /// </summary>
        [NativeProperty]
        [ClientName("searchFontFamily")]
        public string SearchFontFamily
        {
            get
            {
                return this._searchFontFamily;
            }
            set
            {
                this._searchFontFamily = value;
                this.MarkDirty("SearchFontFamily");
            }
        }

        /// <summary>
        /// Value of the field double _searchFontSize,
        /// </summary>
        private double _searchFontSize = default(double);

        /// <summary>
        /// Double, 0.0 by default. It uses FontSizeTransform on its text-style names, like
        /// CellFontSize.
        /// </summary>
        [NativeProperty]
        [ClientName("searchFontSize")]
        public double SearchFontSize
        {
            get
            {
                return this._searchFontSize;
            }
            set
            {
                this._searchFontSize = value;
                this.MarkDirty("SearchFontSize");
            }
        }

        /// <summary>
        /// Value of the field string _searchFontStyle,
        /// </summary>
        private string _searchFontStyle = null;

        /// <summary>
        /// Font style for the search box; it follows CellFontStyle's metadata layout with Search
        /// names.
        /// </summary>
        [NativeProperty]
        [ClientName("searchFontStyle")]
        public string SearchFontStyle
        {
            get
            {
                return this._searchFontStyle;
            }
            set
            {
                this._searchFontStyle = value;
                this.MarkDirty("SearchFontStyle");
            }
        }

        /// <summary>
        /// Value of the field string _searchFontWeight,
        /// </summary>
        private string _searchFontWeight = null;

        /// <summary>
        /// Font weight for the search box; it follows CellFontWeight's metadata layout with Search
        /// names.
        /// </summary>
        [NativeProperty]
        [ClientName("searchFontWeight")]
        public string SearchFontWeight
        {
            get
            {
                return this._searchFontWeight;
            }
            set
            {
                this._searchFontWeight = value;
                this.MarkDirty("SearchFontWeight");
            }
        }

        /// <summary>
        /// Value of the field string _checkboxTickColor,
        /// </summary>
        private string _checkboxTickColor = null;

        /// <summary>
        /// This property and the four checkbox colors after it are Brush-typed strings, each marked
        /// dirty under its own name.
        /// </summary>
        [ClientName("checkboxTickColor")]
        public string CheckboxTickColor
        {
            get
            {
                return this._checkboxTickColor;
            }
            set
            {
                this._checkboxTickColor = value;
                this.MarkDirty("CheckboxTickColor");
            }
        }

        /// <summary>
        /// Value of the field string _checkboxCheckedBackgroundColor,
        /// </summary>
        private string _checkboxCheckedBackgroundColor = null;

        [ClientName("checkboxCheckedBackgroundColor")]
        public string CheckboxCheckedBackgroundColor
        {
            get
            {
                return this._checkboxCheckedBackgroundColor;
            }
            set
            {
                this._checkboxCheckedBackgroundColor = value;
                this.MarkDirty("CheckboxCheckedBackgroundColor");
            }
        }

        /// <summary>
        /// Value of the field string _checkboxUncheckedBackgroundColor,
        /// </summary>
        private string _checkboxUncheckedBackgroundColor = null;

        [ClientName("checkboxUncheckedBackgroundColor")]
        public string CheckboxUncheckedBackgroundColor
        {
            get
            {
                return this._checkboxUncheckedBackgroundColor;
            }
            set
            {
                this._checkboxUncheckedBackgroundColor = value;
                this.MarkDirty("CheckboxUncheckedBackgroundColor");
            }
        }

        /// <summary>
        /// Value of the field string _checkboxCheckedBorderColor,
        /// </summary>
        private string _checkboxCheckedBorderColor = null;

        [ClientName("checkboxCheckedBorderColor")]
        public string CheckboxCheckedBorderColor
        {
            get
            {
                return this._checkboxCheckedBorderColor;
            }
            set
            {
                this._checkboxCheckedBorderColor = value;
                this.MarkDirty("CheckboxCheckedBorderColor");
            }
        }

        /// <summary>
        /// Value of the field string _checkboxUncheckedBorderColor,
        /// </summary>
        private string _checkboxUncheckedBorderColor = null;

        [ClientName("checkboxUncheckedBorderColor")]
        public string CheckboxUncheckedBorderColor
        {
            get
            {
                return this._checkboxUncheckedBorderColor;
            }
            set
            {
                this._checkboxUncheckedBorderColor = value;
                this.MarkDirty("CheckboxUncheckedBorderColor");
            }
        }

        /// <summary>
        /// Value of the field double _checkboxCornerRadius,
        /// </summary>
        private double _checkboxCornerRadius = default(double);

        /// <summary>
        /// Double, 0.0 by default, typed Number:double. Unlike the font sizes, it has no
        /// parenthesized name list.
        /// </summary>
        [ClientName("checkboxCornerRadius")]
        public double CheckboxCornerRadius
        {
            get
            {
                return this._checkboxCornerRadius;
            }
            set
            {
                this._checkboxCornerRadius = value;
                this.MarkDirty("CheckboxCornerRadius");
            }
        }

        /// <summary>
        /// Value of the field string _scrollbarStyle,
        /// </summary>
        private string _scrollbarStyle = null;

        /// <summary>
        /// Stores one of Default, Fading, Thin or Hidden from ScrollbarStyle@names. Its
        /// ExportedType shares the property's name, ScrollbarStyle.
        /// </summary>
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

        /// <summary>
        /// Value of the field string _scrollbarBackground,
        /// </summary>
        private string _scrollbarBackground = null;

        /// <summary>
        /// Brush-typed string, as are the hover and active backgrounds that follow.
        /// </summary>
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

        /// <summary>
        /// Value of the field string _scrollbarHoverBackground,
        /// </summary>
        private string _scrollbarHoverBackground = null;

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

        /// <summary>
        /// Value of the field string _scrollbarActiveBackground,
        /// </summary>
        private string _scrollbarActiveBackground = null;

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
        /// Value of the field string _selectAllCaption,
        /// </summary>
        private string _selectAllCaption = null;

        /// <summary>
        /// Plain String caption; its color comes from the two Brush properties below.
        /// </summary>
        [ClientName("selectAllCaption")]
        public string SelectAllCaption
        {
            get
            {
                return this._selectAllCaption;
            }
            set
            {
                this._selectAllCaption = value;
                this.MarkDirty("SelectAllCaption");
            }
        }

        /// <summary>
        /// Value of the field string _selectAllCaptionTextColor,
        /// </summary>
        private string _selectAllCaptionTextColor = null;

        [ClientName("selectAllCaptionTextColor")]
        public string SelectAllCaptionTextColor
        {
            get
            {
                return this._selectAllCaptionTextColor;
            }
            set
            {
                this._selectAllCaptionTextColor = value;
                this.MarkDirty("SelectAllCaptionTextColor");
            }
        }

        /// <summary>
        /// Value of the field string _actualSelectAllCaptionTextColor,
        /// </summary>
        private string _actualSelectAllCaptionTextColor = null;

        /// <summary>
        /// A separate Brush entry from SelectAllCaptionTextColor. Both are settable, and nothing in
        /// this class derives one from the other.
        /// </summary>
        [ClientName("actualSelectAllCaptionTextColor")]
        public string ActualSelectAllCaptionTextColor
        {
            get
            {
                return this._actualSelectAllCaptionTextColor;
            }
            set
            {
                this._actualSelectAllCaptionTextColor = value;
                this.MarkDirty("ActualSelectAllCaptionTextColor");
            }
        }

        /// <summary>
        /// Value of the field bool _showSelectAll,
        /// </summary>
        private bool _showSelectAll = default(bool);

        /// <summary>
        /// Boolean, false by default.
        /// </summary>
        [ClientName("showSelectAll")]
        public bool ShowSelectAll
        {
            get
            {
                return this._showSelectAll;
            }
            set
            {
                this._showSelectAll = value;
                this.MarkDirty("ShowSelectAll");
            }
        }

        /// <summary>
        /// Value of the field string _backgroundColor,
        /// </summary>
        private string _backgroundColor = null;

        /// <summary>
        /// Brush-typed strings for the list's background, row hover background and text.
        /// </summary>
        [ClientName("backgroundColor")]
        public string BackgroundColor
        {
            get
            {
                return this._backgroundColor;
            }
            set
            {
                this._backgroundColor = value;
                this.MarkDirty("BackgroundColor");
            }
        }

        /// <summary>
        /// Value of the field string _rowHoverBackgroundColor,
        /// </summary>
        private string _rowHoverBackgroundColor = null;

        [ClientName("rowHoverBackgroundColor")]
        public string RowHoverBackgroundColor
        {
            get
            {
                return this._rowHoverBackgroundColor;
            }
            set
            {
                this._rowHoverBackgroundColor = value;
                this.MarkDirty("RowHoverBackgroundColor");
            }
        }

        /// <summary>
        /// Value of the field string _textColor,
        /// </summary>
        private string _textColor = null;

        [ClientName("textColor")]
        public string TextColor
        {
            get
            {
                return this._textColor;
            }
            set
            {
                this._textColor = value;
                this.MarkDirty("TextColor");
            }
        }

        /// <summary>
        /// Value of the field bool _showFilter,
        /// </summary>
        private bool _showFilter = default(bool);

        /// <summary>
        /// Boolean, false by default.
        /// </summary>
        [ClientName("showFilter")]
        public bool ShowFilter
        {
            get
            {
                return this._showFilter;
            }
            set
            {
                this._showFilter = value;
                this.MarkDirty("ShowFilter");
            }
        }

        /// <summary>
        /// Value of the field bool _isRowHoverEnabled,
        /// </summary>
        private bool _isRowHoverEnabled = default(bool);

        /// <summary>
        /// Boolean, false by default; the hover color is held separately in
        /// RowHoverBackgroundColor.
        /// </summary>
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
        /// Value of the field bool _checkboxAlignedRight,
        /// </summary>
        private bool _checkboxAlignedRight = default(bool);

        /// <summary>
        /// Boolean, false by default.
        /// </summary>
        [ClientName("checkboxAlignedRight")]
        public bool CheckboxAlignedRight
        {
            get
            {
                return this._checkboxAlignedRight;
            }
            set
            {
                this._checkboxAlignedRight = value;
                this.MarkDirty("CheckboxAlignedRight");
            }
        }

        /// <summary>
        /// Value of the field string _selectedKeyAdded,
        /// </summary>
        private string _selectedKeyAdded = null;

        [NativeProperty]
        [ClientName("selectedKeyAddedRef")]
        public string SelectedKeyAddedRef
        {
            get
            {
                return this._selectedKeyAdded;
            }
            set
            {
                this._selectedKeyAdded = value;
                this.MarkDirty("SelectedKeyAddedRef");
            }
        }

        /// <summary>
        /// Value of the field string _selectedKeyRemoved,
        /// </summary>
        private string _selectedKeyRemoved = null;

        /// <summary>
        /// Same CheckedChanged handler type and CheckedChangedEventArgs as SelectedKeyAddedRef,
        /// with the event name selectedKeyRemoved.
        /// </summary>
        [NativeProperty]
        [ClientName("selectedKeyRemovedRef")]
        public string SelectedKeyRemovedRef
        {
            get
            {
                return this._selectedKeyRemoved;
            }
            set
            {
                this._selectedKeyRemoved = value;
                this.MarkDirty("SelectedKeyRemovedRef");
            }
        }

        /// <summary>
        /// Value of the field string _checkedChanged,
        /// </summary>
        private string _checkedChanged = null;

        /// <summary>
        /// CheckedChanged handler type with the event name checkedChanged; it also uses
        /// CheckedChangedEventArgs.
        /// </summary>
        [NativeProperty]
        [ClientName("checkedChangedRef")]
        public string CheckedChangedRef
        {
            get
            {
                return this._checkedChanged;
            }
            set
            {
                this._checkedChanged = value;
                this.MarkDirty("CheckedChangedRef");
            }
        }

        /// <summary>
        /// Value of the field string _labelClicked,
        /// </summary>
        private string _labelClicked = null;

        /// <summary>
        /// This is the fourth reference typed with the CheckedChanged handler and
        /// CheckedChangedEventArgs, under the event name labelClicked.
        /// </summary>
        [NativeProperty]
        [ClientName("labelClickedRef")]
        public string LabelClickedRef
        {
            get
            {
                return this._labelClicked;
            }
            set
            {
                this._labelClicked = value;
                this.MarkDirty("LabelClickedRef");
            }
        }

        /// <summary>
        /// Value of the field string _indexTypeChanged,
        /// </summary>
        private string _indexTypeChanged = null;

        /// <summary>
        /// Uses CheckboxListIndexTypeChangedEventHandler with
        /// CheckboxListIndexTypeChangedEventArgs, which is why EnsureMetadata registers that args
        /// type.
        /// </summary>
        [NativeProperty]
        [ClientName("indexTypeChangedRef")]
        public string IndexTypeChangedRef
        {
            get
            {
                return this._indexTypeChanged;
            }
            set
            {
                this._indexTypeChanged = value;
                this.MarkDirty("IndexTypeChangedRef");
            }
        }

        /// <summary>
        /// Value of the field string _keysCleared,
        /// </summary>
        private string _keysCleared = null;

        /// <summary>
        /// Uses CheckboxListKeysClearedEventHandler; its args type,
        /// CheckboxListKeysClearedEventArgs, has no properties.
        /// </summary>
        [NativeProperty]
        [ClientName("keysClearedRef")]
        public string KeysClearedRef
        {
            get
            {
                return this._keysCleared;
            }
            set
            {
                this._keysCleared = value;
                this.MarkDirty("KeysClearedRef");
            }
        }

        /// <summary>
        /// Value of the field string _selectAllCheckboxChanged,
        /// </summary>
        private string _selectAllCheckboxChanged = null;

        /// <summary>
        /// Uses SelectAllCheckboxChanged as both the handler type and the args type prefix.
        /// </summary>
        [NativeProperty]
        [ClientName("selectAllCheckboxChangedRef")]
        public string SelectAllCheckboxChangedRef
        {
            get
            {
                return this._selectAllCheckboxChanged;
            }
            set
            {
                this._selectAllCheckboxChanged = value;
                this.MarkDirty("SelectAllCheckboxChangedRef");
            }
        }
    }

    public class CheckboxListDescriptionMetadata
    {
        /// <summary>
        /// Static, so it is shared by every context. It is built on the first EnsureMetadata call
        /// and reused afterwards, and this same instance is what HasMetadata, MarkSeen and
        /// context.Register receive.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // A null check is the only guard, so FillMetadata runs on the first call in the
            // process and later calls reuse the filled dictionary.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Returning here skips only MarkSeen and the four dependent registrations. Register
            // still registers the constructor and the table on every call.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // MarkSeen runs before the dependent registrations, so the marking is already in place
            // while they execute.
            context.MarkSeen(_metadata);
            // Registers the args types named by the @args entries: CheckedChanged args, which
            // serve four event references, plus the index-type-changed, keys-cleared and
            // select-all args.
            CheckedChangedEventArgsDescriptionMetadata.Register(context);
            CheckboxListIndexTypeChangedEventArgsDescriptionMetadata.Register(context);
            CheckboxListKeysClearedEventArgsDescriptionMetadata.Register(context);
            SelectAllCheckboxChangedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Values are colon-separated: the kind comes first (Collection, Array, ExportedType,
            // Number, EventRef, and others), followed by element or type names.
            metadata["Keys"] = "Collection:PrimaryKeyValue:GridSelectedKeysCollection:PrimaryKeyValue";
            metadata["PrimaryKey"] = "Array:string";
            // The parenthesized prefix:name list comes before the kind; here all three names are
            // ItemsSource, and the entry ends with ::object.
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
            metadata["DataMemberPath"] = "String";
            metadata["DataLegendTargetRef"] = "(w:DataLegendTarget,p:DataLegendTarget)DataRef";
            metadata["SubtitleMemberPath"] = "String";
            metadata["PropertyTypeMemberPath"] = "String";
            metadata["SelectedMemberPath"] = "String";
            metadata["FilterPlaceholderText"] = "String";
            metadata["SearchInputType"] = "ExportedType:string:InputGroupDisplayType";
            // Names are separated by semicolons; splitting this one gives four: Line, Box, Border,
            // Search.
            metadata["SearchInputType@names"] = "Line;Box;Border;Search";
            metadata["RowHeight"] = "Number:int";
            // The parenthesized list holds comma-separated prefix:name pairs; a /Transform part
            // after a name, such as /FontFamilyTransform, appears on some pairs only.
            metadata["CellFontFamily"] = "(w:CellFontFamily/FontFamilyTransform,s:CellTextStyle/FontFamilyTransform,xam:CellFontFamily,wf:CellFontFamily,web:cellTextStyle/FontFamilyTransform)String";
            metadata["CellFontSize"] = "(w:CellFontSize,s:CellTextStyle/FontSizeTransform,xam:CellFontSize,wf:CellFontSize,web:cellTextStyle/FontSizeTransform)Number:double";
            metadata["CellFontStyle"] = "(w:CellFontStyle/FontStyleTransform,p:CellFontStyle/FontStyleTransform,wf:CellTextStyle/FontStyleTransform,s:CellTextStyle/FontStyleTransform,web:cellTextStyle/FontStyleTransform)String";
            metadata["CellFontWeight"] = "(w:CellFontWeight/FontWeightTransform,p:CellFontWeight/FontWeightTransform,wf:CellTextStyle/FontWeightTransform,s:CellTextStyle/FontWeightTransform,web:cellTextStyle/FontWeightTransform)String";
            // The same two names appear again under OldValue@names and NewValue@names in the
            // index-type args metadata.
            metadata["IndexType"] = "ExportedType:string:CheckboxListIndexType";
            metadata["IndexType@names"] = "Selected;DeSelected";
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            // Seven semicolon-separated names, with Default first.
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            // Five names, from Auto to Minimal.
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["SearchIconColor"] = "Brush";
            metadata["SearchBackgroundColor"] = "Brush";
            metadata["LabelClickTriggersChange"] = "Boolean";
            metadata["SearchTextColor"] = "Brush";
            metadata["SearchBorderColor"] = "Brush";
            metadata["SearchFocusBorderColor"] = "Brush";
            metadata["SearchFontFamily"] = "(w:SearchFontFamily/FontFamilyTransform,s:SearchTextStyle/FontFamilyTransform,xam:SearchFontFamily,wf:SearchFontFamily,web:searchTextStyle/FontFamilyTransform)String";
            metadata["SearchFontSize"] = "(w:SearchFontSize,s:SearchTextStyle/FontSizeTransform,xam:SearchFontSize,wf:SearchFontSize,web:searchTextStyle/FontSizeTransform)Number:double";
            metadata["SearchFontStyle"] = "(w:SearchFontStyle/FontStyleTransform,p:SearchFontStyle/FontStyleTransform,wf:SearchTextStyle/FontStyleTransform,s:SearchTextStyle/FontStyleTransform,web:searchTextStyle/FontStyleTransform)String";
            metadata["SearchFontWeight"] = "(w:SearchFontWeight/FontWeightTransform,p:SearchFontWeight/FontWeightTransform,wf:SearchTextStyle/FontWeightTransform,s:SearchTextStyle/FontWeightTransform,web:searchTextStyle/FontWeightTransform)String";
            metadata["CheckboxTickColor"] = "Brush";
            metadata["CheckboxCheckedBackgroundColor"] = "Brush";
            metadata["CheckboxUncheckedBackgroundColor"] = "Brush";
            metadata["CheckboxCheckedBorderColor"] = "Brush";
            metadata["CheckboxUncheckedBorderColor"] = "Brush";
            metadata["CheckboxCornerRadius"] = "Number:double";
            metadata["ScrollbarStyle"] = "ExportedType:string:ScrollbarStyle";
            // Four names, Default first.
            metadata["ScrollbarStyle@names"] = "Default;Fading;Thin;Hidden";
            metadata["ScrollbarBackground"] = "Brush";
            metadata["ScrollbarHoverBackground"] = "Brush";
            metadata["ScrollbarActiveBackground"] = "Brush";
            metadata["SelectAllCaption"] = "String";
            metadata["SelectAllCaptionTextColor"] = "Brush";
            metadata["ActualSelectAllCaptionTextColor"] = "Brush";
            metadata["ShowSelectAll"] = "Boolean";
            metadata["BackgroundColor"] = "Brush";
            metadata["RowHoverBackgroundColor"] = "Brush";
            metadata["TextColor"] = "Brush";
            metadata["ShowFilter"] = "Boolean";
            metadata["IsRowHoverEnabled"] = "Boolean";
            metadata["CheckboxAlignedRight"] = "Boolean";
            // EventRef values give the handler type and then the camelCase event name; the Ref
            // property's ClientName is that event name with Ref appended.
            metadata["SelectedKeyAddedRef"] = "EventRef:CheckedChanged:selectedKeyAdded";
            metadata["SelectedKeyAddedRef@args"] = "CheckedChangedEventArgs";
            metadata["SelectedKeyRemovedRef"] = "EventRef:CheckedChanged:selectedKeyRemoved";
            metadata["SelectedKeyRemovedRef@args"] = "CheckedChangedEventArgs";
            metadata["CheckedChangedRef"] = "EventRef:CheckedChanged:checkedChanged";
            metadata["CheckedChangedRef@args"] = "CheckedChangedEventArgs";
            metadata["LabelClickedRef"] = "EventRef:CheckedChanged:labelClicked";
            metadata["LabelClickedRef@args"] = "CheckedChangedEventArgs";
            // Its @args entry names CheckboxListIndexTypeChangedEventArgs, which EnsureMetadata
            // registers.
            metadata["IndexTypeChangedRef"] = "EventRef:CheckboxListIndexTypeChangedEventHandler:indexTypeChanged";
            metadata["IndexTypeChangedRef@args"] = "CheckboxListIndexTypeChangedEventArgs";
            metadata["KeysClearedRef"] = "EventRef:CheckboxListKeysClearedEventHandler:keysCleared";
            metadata["KeysClearedRef@args"] = "CheckboxListKeysClearedEventArgs";
            // SelectAllCheckboxChanged is used both as the handler type here and as the prefix of
            // the @args type name.
            metadata["SelectAllCheckboxChangedRef"] = "EventRef:SelectAllCheckboxChanged:selectAllCheckboxChanged";
            metadata["SelectAllCheckboxChangedRef@args"] = "SelectAllCheckboxChangedEventArgs";
        }

        /// <summary>
        /// EnsureMetadata has to run first because it is what assigns _metadata; otherwise the
        /// table passed to context.Register would be null on the first call in the process.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The factory builds a new CheckboxListDescription each time it is invoked, under the
            // same name that Type returns.
            context.RegisterDescriptionConstructor("CheckboxList", () =>
            {
                return new CheckboxListDescription();
            });
            // Passes the shared static dictionary itself, the same instance used in the
            // HasMetadata and MarkSeen calls.
            context.Register("CheckboxList", _metadata);
        }
    }
    /// <summary>
    /// Describes an index-type change, with the old and new values held as strings; both are null
    /// until set.
    /// </summary>
    [DontHideAttribute]
	[DontObfuscateAttribute]
    public class CheckboxListIndexTypeChangedEventArgsDescription : Description
    {
        /// <summary>
        /// Must equal the name used in
        /// CheckboxListIndexTypeChangedEventArgsDescriptionMetadata.Register.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "CheckboxListIndexTypeChangedEventArgs";
            }
        }
        public CheckboxListIndexTypeChangedEventArgsDescription()
        {
        }

        /// <summary>
        /// Value of the field string _oldValue,
        /// </summary>
        private string _oldValue = null;

        /// <summary>
        /// Expected to be Selected or DeSelected per OldValue@names; any string is stored.
        /// </summary>
        [ClientName("oldValue")]
        public string OldValue
        {
            get
            {
                return this._oldValue;
            }
            set
            {
                this._oldValue = value;
                this.MarkDirty("OldValue");
            }
        }

        /// <summary>
        /// Value of the field string _newValue,
        /// </summary>
        private string _newValue = null;

        /// <summary>
        /// Same allowed names as OldValue; the setter marks "NewValue".
        /// </summary>
        [ClientName("newValue")]
        public string NewValue
        {
            get
            {
                return this._newValue;
            }
            set
            {
                this._newValue = value;
                this.MarkDirty("NewValue");
            }
        }
    }

    /// <summary>
    /// Uses the same once-per-process table and context check as CheckboxListDescriptionMetadata,
    /// but has no dependent types to register after MarkSeen.
    /// </summary>
    public class CheckboxListIndexTypeChangedEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Static and filled once; it holds the four entries written by FillMetadata.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // With no dependents, marking is the only work done for a context not yet seen.
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Both values share the Selected;DeSelected name list with
            // CheckboxListDescription.IndexType.
            metadata["OldValue"] = "ExportedType:string:CheckboxListIndexType";
            metadata["OldValue@names"] = "Selected;DeSelected";
            metadata["NewValue"] = "ExportedType:string:CheckboxListIndexType";
            metadata["NewValue@names"] = "Selected;DeSelected";
        }

        /// <summary>
        /// The constructor and table are registered on every call, even when EnsureMetadata
        /// returned early.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CheckboxListIndexTypeChangedEventArgs", () =>
            {
                return new CheckboxListIndexTypeChangedEventArgsDescription();
            });
            context.Register("CheckboxListIndexTypeChangedEventArgs", _metadata);
        }
    }
    /// <summary>
    /// Has no properties; Type is the only member that tells it apart.
    /// </summary>
    [DontHideAttribute]
	[DontObfuscateAttribute]
    public class CheckboxListKeysClearedEventArgsDescription : Description
    {
        public virtual string Type
        {
            get
            {
                return "CheckboxListKeysClearedEventArgs";
            }
        }
        public CheckboxListKeysClearedEventArgsDescription()
        {
        }
    }

    /// <summary>
    /// FillMetadata adds nothing, so the registered table is empty, though still a non-null
    /// dictionary created by EnsureMetadata.
    /// </summary>
    public class CheckboxListKeysClearedEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Writes no entries, which matches the description class having no properties.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }

        /// <summary>
        /// Registers the constructor and the empty table on every call, as the other Metadata
        /// classes do.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CheckboxListKeysClearedEventArgs", () =>
            {
                return new CheckboxListKeysClearedEventArgsDescription();
            });
            context.Register("CheckboxListKeysClearedEventArgs", _metadata);
        }
    }
    /// <summary>
    /// Entry point for the checkbox list. It registers the grid core module, four column modules,
    /// and the checkbox and input-group modules, then the list's own metadata.
    /// </summary>
    [SwiftExposedToObjCAttribute]
	[DontObfuscateAttribute]
    public class CheckboxListDescriptionModule
    {
        /// <summary>
        /// Every call receives the same context. CheckboxDescriptionModule in turn registers the
        /// ripple, child-content and checkbox metadata.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            DataGridCoreDescriptionModule.Register(context);
            TextColumnDescriptionModule.Register(context);
            NumericColumnDescriptionModule.Register(context);
            DateTimeColumnDescriptionModule.Register(context);
            TemplateColumnDescriptionModule.Register(context);
            // Registered here because the list builds on the checkbox description types.
            CheckboxDescriptionModule.Register(context);
            InputGroupDescriptionModule.Register(context);
            // Runs last, after the modules listed above have registered into the context; this
            // call also registers the event-args types.
            CheckboxListDescriptionMetadata.Register(context);
        }
    }
}
