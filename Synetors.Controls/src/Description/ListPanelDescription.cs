using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Serializable description of a list panel. Every setter records its property name through
    /// MarkDirty, so only values that were assigned are treated as set, even when the assigned
    /// value equals the field default.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class ListPanelDescription : Description {
        private string _selectionMode;
        private bool _isActiveRowStyleEnabled;
        private string _selectedBackground;
        private string _normalBackground;
        private string _activationBorder;
        private int _activationBorderLeftWidth;
        private int _activationBorderTopWidth;
        private int _activationBorderRightWidth;
        private int _activationBorderBottomWidth;
        private string _activationMode;
        private string _selectionBehavior;
        private string[] _primaryKey;
        private string[] _actualPrimaryKey;
        private object[] _selectedItems;
        private ListPanelPrimaryKeyValueDescription[] _selectedKeys;
        private string _dataSourceRef;
        private BaseDataSourceDescription _dataSource;
        private string[] _schemaIncludedProperties;
        private double _itemSpacing;
        private int _rowHeight;
        private double _actualRowHeight;
        private string _cellFontFamily;
        private double _cellFontSize;
        private string _cellFontStyle;
        private string _cellFontWeight;
        private string _scrollbarStyle;
        private string _scrollbarBackground;
        private string _backgroundColor;
        private string _orientation;
        private bool _isCustomRowHeightEnabled;
        private string _textColor;
        private int _activeRow;
        private bool _notifyOnAllSelectionChanges;
        private string _itemRecycled;
        private string _itemRebind;
        private string _selectedItemsChanged;
        private string _selectedKeysChanged;
        private string _selectionChanged;
        private string _activeRowChanged;
        private string _contentRefreshed;
        private string _rowUpdating;
        private string _itemWidthRequested;
        private string _itemHeightRequested;
        private string _itemClicked;
        /// <summary>
        /// The field name differs in casing from the others, but the metadata key and dirty name
        /// used for this event are "ActualPrimaryKeyChangeRef".
        /// </summary>
        private string _ActualPrimaryKeyChange;
        /// <summary>
        /// Gets the default type for this description.
        /// </summary>
        public virtual string Type {
            // The returned name must match the key passed to RegisterDescriptionConstructor and
            // Register in ListPanelDescriptionMetadata, or the description cannot be matched to
            // its registered metadata.
            get {
                return "ListPanel";
            }
        }
        public ListPanelDescription() {
        }
        /// <summary>
        /// Gets and sets the mode of item selection.
        ///             This determines whether and how items can be selected.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectionMode")]
        public string SelectionMode {
            get {
                return _selectionMode;
            }
            // Assigning the same value again still marks the property dirty. The string is one of
            // the names listed under "SelectionMode@names"; the setter does not check it.
            set {
                _selectionMode = value;
                MarkDirty("SelectionMode");
            }
        }
        /// <summary>
        /// Gets and sets whether the content of the active row will be wrapped in a ListPanelActiveRowStyle UI element when the ListPanel.IsActiveRowStyleEnabled property is set.
        ///             The value of this property is true by default.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("isActiveRowStyleEnabled")]
        public bool IsActiveRowStyleEnabled {
            get {
                return _isActiveRowStyleEnabled;
            }
            // The field starts as false, although the summary speaks of a true default. A
            // description only carries the value once the setter has run and marked it dirty.
            set {
                _isActiveRowStyleEnabled = value;
                MarkDirty("IsActiveRowStyleEnabled");
            }
        }
        /// <summary>
        /// Gets and sets a brush object which determines how to paint the row in ListPanelItem element when the row is in a selected state.
        ///             This property has effect only when enabling row selection.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectedBackground")]
        public string SelectedBackground {
            get {
                return _selectedBackground;
            }
            set {
                _selectedBackground = value;
                MarkDirty("SelectedBackground");
            }
        }
        /// <summary>
        /// Gets and sets the brush which builds up the background of this control in its normal state.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("normalBackground")]
        public string NormalBackground {
            get {
                return _normalBackground;
            }
            set {
                _normalBackground = value;
                MarkDirty("NormalBackground");
            }
        }
        /// <summary>
        /// Gets and sets the brush that will be used to draw the border for an active cell.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activationBorder")]
        public string ActivationBorder {
            get {
                return _activationBorder;
            }
            set {
                _activationBorder = value;
                MarkDirty("ActivationBorder");
            }
        }
        /// <summary>
        /// Gets and sets the thickness of the left border edge.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activationBorderLeftWidth")]
        public int ActivationBorderLeftWidth {
            get {
                return _activationBorderLeftWidth;
            }
            // The four activation border widths are separate int properties, each with its own
            // dirty mark, so one edge can be set without the others.
            set {
                _activationBorderLeftWidth = value;
                MarkDirty("ActivationBorderLeftWidth");
            }
        }
        /// <summary>
        /// Gets and sets the thickness of the top border edge.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activationBorderTopWidth")]
        public int ActivationBorderTopWidth {
            get {
                return _activationBorderTopWidth;
            }
            set {
                _activationBorderTopWidth = value;
                MarkDirty("ActivationBorderTopWidth");
            }
        }
        /// <summary>
        /// Gets and sets the thickness of the right border edge.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activationBorderRightWidth")]
        public int ActivationBorderRightWidth {
            get {
                return _activationBorderRightWidth;
            }
            set {
                _activationBorderRightWidth = value;
                MarkDirty("ActivationBorderRightWidth");
            }
        }
        /// <summary>
        /// Gets and sets the thickness of the bottom border edge.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activationBorderBottomWidth")]
        public int ActivationBorderBottomWidth {
            get {
                return _activationBorderBottomWidth;
            }
            set {
                _activationBorderBottomWidth = value;
                MarkDirty("ActivationBorderBottomWidth");
            }
        }
        /// <summary>
        /// Gets and sets a value that controls the activation behavior of a ListPanel element.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activationMode")]
        public string ActivationMode {
            get {
                return _activationMode;
            }
            set {
                _activationMode = value;
                MarkDirty("ActivationMode");
            }
        }
        /// <summary>
        /// Gets and sets the default behavior for selecting rows.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectionBehavior")]
        public string SelectionBehavior {
            get {
                return _selectionBehavior;
            }
            set {
                _selectionBehavior = value;
                MarkDirty("SelectionBehavior");
            }
        }
        /// <summary>
        /// Gets or sets ListPanel PrimaryKey.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("primaryKey")]
        public string[] PrimaryKey {
            get {
                return _primaryKey;
            }
            // The array is stored by reference, so changing its elements later does not call
            // MarkDirty. Assign a new array to record a change.
            set {
                _primaryKey = value;
                MarkDirty("PrimaryKey");
            }
        }
        /// <summary>
        /// Gets or sets ListPanel ActualPrimaryKey.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualPrimaryKey")]
        public string[] ActualPrimaryKey {
            get {
                return _actualPrimaryKey;
            }
            set {
                _actualPrimaryKey = value;
                MarkDirty("ActualPrimaryKey");
            }
        }
        /// <summary>
        /// Gets or sets ListPanel SelectedItems.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectedItems")]
        public object[] SelectedItems {
            get {
                return _selectedItems;
            }
            set {
                _selectedItems = value;
                MarkDirty("SelectedItems");
            }
        }
        /// <summary>
        /// Gets or sets ListPanel SelectedKeys.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectedKeys")]
        public ListPanelPrimaryKeyValueDescription[] SelectedKeys {
            get {
                return _selectedKeys;
            }
            // The elements are ListPanelPrimaryKeyValueDescription instances. The metadata maps
            // them onto the ListPanelSelectedKeysCollection type.
            set {
                _selectedKeys = value;
                MarkDirty("SelectedKeys");
            }
        }
        /// <summary>
        /// Gets and sets the uid of the item with data source info.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("dataSourceRef")]
        public string DataSourceRef {
            get {
                return _dataSourceRef;
            }
            // DataSourceRef and DataSource both map to ItemsSource on the w, xam and p platforms.
            // One holds a reference by uid, the other an inline data source description.
            set {
                _dataSourceRef = value;
                MarkDirty("DataSourceRef");
            }
        }
        /// <summary>
        /// Gets and sets the data source.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("dataSource")]
        public BaseDataSourceDescription DataSource {
            get {
                return _dataSource;
            }
            set {
                _dataSource = value;
                MarkDirty("DataSource");
            }
        }
        [global::System.Runtime.CompilerServices.ClientNameAttribute("schemaIncludedProperties")]
        public string[] SchemaIncludedProperties {
            get {
                return _schemaIncludedProperties;
            }
            set {
                _schemaIncludedProperties = value;
                MarkDirty("SchemaIncludedProperties");
            }
        }
        /// <summary>
        /// Gets or sets the spacing between ListPanel items.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("itemSpacing")]
        public double ItemSpacing {
            get {
                return _itemSpacing;
            }
            set {
                _itemSpacing = value;
                MarkDirty("ItemSpacing");
            }
        }
        /// <summary>
        /// Gets and sets row height.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowHeight")]
        public int RowHeight {
            get {
                return _rowHeight;
            }
            // RowHeight is an int while ActualRowHeight is a double, matching "Number:int" and
            // "Number:double" in the metadata.
            set {
                _rowHeight = value;
                MarkDirty("RowHeight");
            }
        }
        /// <summary>
        /// Gets or sets the ListPanel ActualRowHeight.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualRowHeight")]
        public double ActualRowHeight {
            get {
                return _actualRowHeight;
            }
            set {
                _actualRowHeight = value;
                MarkDirty("ActualRowHeight");
            }
        }
        /// <summary>
        /// Gets and sets the font-family to use when drawing text in the cell.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cellFontFamily")]
        public string CellFontFamily {
            get {
                return _cellFontFamily;
            }
            // The four cell font properties are marked NativeProperty. Their metadata sends them
            // either to separate Cell* properties or into one CellTextStyle through a transform,
            // depending on the platform.
            set {
                _cellFontFamily = value;
                MarkDirty("CellFontFamily");
            }
        }
        /// <summary>
        /// Gets and sets the font size to use when drawing text in the cell.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cellFontSize")]
        public double CellFontSize {
            get {
                return _cellFontSize;
            }
            set {
                _cellFontSize = value;
                MarkDirty("CellFontSize");
            }
        }
        /// <summary>
        /// Gets and sets the font-style to use when drawing text in the cell.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cellFontStyle")]
        public string CellFontStyle {
            get {
                return _cellFontStyle;
            }
            set {
                _cellFontStyle = value;
                MarkDirty("CellFontStyle");
            }
        }
        /// <summary>
        /// Gets and sets the font-weight to use when drawing text in the cell.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cellFontWeight")]
        public string CellFontWeight {
            get {
                return _cellFontWeight;
            }
            set {
                _cellFontWeight = value;
                MarkDirty("CellFontWeight");
            }
        }
        /// <summary>
        /// Gets and sets Types of scrollbar styles.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("scrollbarStyle")]
        public string ScrollbarStyle {
            get {
                return _scrollbarStyle;
            }
            set {
                _scrollbarStyle = value;
                MarkDirty("ScrollbarStyle");
            }
        }
        /// <summary>
        /// Gets and sets the brush used to fill the empty area at the bottom corner of the horizontal scrollbar that is visible when both scrollbars are visible.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("scrollbarBackground")]
        public string ScrollbarBackground {
            get {
                return _scrollbarBackground;
            }
            set {
                _scrollbarBackground = value;
                MarkDirty("ScrollbarBackground");
            }
        }
        /// <summary>
        /// Gets and sets a brush object which determines how to paint the Background.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("backgroundColor")]
        public string BackgroundColor {
            get {
                return _backgroundColor;
            }
            set {
                _backgroundColor = value;
                MarkDirty("BackgroundColor");
            }
        }
        /// <summary>
        /// Gets and sets the ListPanel Orientation.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("orientation")]
        public string Orientation {
            get {
                return _orientation;
            }
            set {
                _orientation = value;
                MarkDirty("Orientation");
            }
        }
        /// <summary>
        /// Gets and sets whether custom row heights can be set per row.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("isCustomRowHeightEnabled")]
        public bool IsCustomRowHeightEnabled {
            get {
                return _isCustomRowHeightEnabled;
            }
            set {
                _isCustomRowHeightEnabled = value;
                MarkDirty("IsCustomRowHeightEnabled");
            }
        }
        /// <summary>
        /// Gets and sets the text color for grid text. This property overrides the grid's appearance and/or field settings.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("textColor")]
        public string TextColor {
            get {
                return _textColor;
            }
            set {
                _textColor = value;
                MarkDirty("TextColor");
            }
        }
        /// <summary>
        /// Setting this property will set a particular offset in the data items that are generated, such that it will be shown in the viewport.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activeRow")]
        public int ActiveRow {
            get {
                return _activeRow;
            }
            set {
                _activeRow = value;
                MarkDirty("ActiveRow");
            }
        }
        /// <summary>
        /// Gets and sets whether to notify on all selection changes or only non-revert ones.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("notifyOnAllSelectionChanges")]
        public bool NotifyOnAllSelectionChanges {
            get {
                return _notifyOnAllSelectionChanges;
            }
            set {
                _notifyOnAllSelectionChanges = value;
                MarkDirty("NotifyOnAllSelectionChanges");
            }
        }
        /// <summary>
        /// Event raised when a list panel item is requesting to be recycled.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("itemRecycledRef")]
        public string ItemRecycledRef {
            get {
                return _itemRecycled;
            }
            // Event reference properties hold a string naming a handler, not a delegate. Each is
            // paired in the metadata with an "@args" entry giving its event args type.
            set {
                _itemRecycled = value;
                MarkDirty("ItemRecycledRef");
            }
        }
        /// <summary>
        /// Event raised when a list panel item is requesting to be rebound.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("itemRebindRef")]
        public string ItemRebindRef {
            get {
                return _itemRebind;
            }
            set {
                _itemRebind = value;
                MarkDirty("ItemRebindRef");
            }
        }
        /// <summary>
        /// Event raised when SelectedItems property has been changed.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectedItemsChangedRef")]
        public string SelectedItemsChangedRef {
            get {
                return _selectedItemsChanged;
            }
            set {
                _selectedItemsChanged = value;
                MarkDirty("SelectedItemsChangedRef");
            }
        }
        /// <summary>
        /// Event raised when SelectedKeys property has been changed.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectedKeysChangedRef")]
        public string SelectedKeysChangedRef {
            get {
                return _selectedKeysChanged;
            }
            set {
                _selectedKeysChanged = value;
                MarkDirty("SelectedKeysChangedRef");
            }
        }
        /// <summary>
        /// Event raised when SelectedRows property has been changed.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("selectionChangedRef")]
        public string SelectionChangedRef {
            get {
                return _selectionChanged;
            }
            set {
                _selectionChanged = value;
                MarkDirty("SelectionChangedRef");
            }
        }
        /// <summary>
        /// Event raised when row is activated.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("activeRowChangedRef")]
        public string ActiveRowChangedRef {
            get {
                return _activeRowChanged;
            }
            set {
                _activeRowChanged = value;
                MarkDirty("ActiveRowChangedRef");
            }
        }
        /// <summary>
        /// Event raised when a data rebind occurred.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("contentRefreshedRef")]
        public string ContentRefreshedRef {
            get {
                return _contentRefreshed;
            }
            set {
                _contentRefreshed = value;
                MarkDirty("ContentRefreshedRef");
            }
        }
        /// <summary>
        /// Event raised when a content item is changing.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowUpdatingRef")]
        public string RowUpdatingRef {
            get {
                return _rowUpdating;
            }
            set {
                _rowUpdating = value;
                MarkDirty("RowUpdatingRef");
            }
        }
        /// <summary>
        /// Event raised when the width of a particular template row is required.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("itemWidthRequestedRef")]
        public string ItemWidthRequestedRef {
            get {
                return _itemWidthRequested;
            }
            set {
                _itemWidthRequested = value;
                MarkDirty("ItemWidthRequestedRef");
            }
        }
        /// <summary>
        /// Event raised when the height of a particular template item is required.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("itemHeightRequestedRef")]
        public string ItemHeightRequestedRef {
            get {
                return _itemHeightRequested;
            }
            set {
                _itemHeightRequested = value;
                MarkDirty("ItemHeightRequestedRef");
            }
        }
        /// <summary>
        /// Gets and sets the function object that is called to notify the application when a user clicks on an item.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("itemClickedRef")]
        public string ItemClickedRef {
            get {
                return _itemClicked;
            }
            set {
                _itemClicked = value;
                MarkDirty("ItemClickedRef");
            }
        }
        /// <summary>
        /// Event raised when a primary key field in the DataSource object has been changed.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualPrimaryKeyChangeRef")]
        public string ActualPrimaryKeyChangeRef {
            get {
                return _ActualPrimaryKeyChange;
            }
            set {
                _ActualPrimaryKeyChange = value;
                MarkDirty("ActualPrimaryKeyChangeRef");
            }
        }
    }
    /// <summary>
    /// Builds the shared metadata table for ListPanel and registers the description types for its
    /// event args.
    /// </summary>
    public  class ListPanelDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// The static table is filled lazily once per process and reused across contexts. This is
        /// not synchronized, so concurrent first calls can each fill a new dictionary.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Stops here if this context has already seen the table. Marking it seen before the
            // event args registrations guards against re-entry if those registrations lead back
            // here.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            // event args
            ListPanelContentRecycledEventArgsDescriptionMetadata.Register(context);
            ListPanelContentRebindEventArgsDescriptionMetadata.Register(context);
            ListPanelSelectedItemsChangedEventArgsDescriptionMetadata.Register(context);
            ListPanelSelectedKeysChangedEventArgsDescriptionMetadata.Register(context);
            ListPanelSelectionChangedEventArgsDescriptionMetadata.Register(context);
            ListPanelActiveRowChangedEventArgsDescriptionMetadata.Register(context);
            ListPanelContentRefreshedEventArgsDescriptionMetadata.Register(context);
            ListPanelTemplateItemUpdatingEventArgsDescriptionMetadata.Register(context);
            ListPanelTemplateWidthRequestedEventArgsDescriptionMetadata.Register(context);
            ListPanelTemplateHeightRequestedEventArgsDescriptionMetadata.Register(context);
            ListPanelItemEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["SelectionMode"] = "ExportedType:string:ListPanelSelectionMode";
            metadata["SelectionMode@names"] = "None;SingleRow;MultipleRow";
            metadata["IsActiveRowStyleEnabled"] = "Boolean";
            metadata["SelectedBackground"] = "Brush";
            metadata["NormalBackground"] = "Brush";
            metadata["ActivationBorder"] = "Brush";
            metadata["ActivationBorderLeftWidth"] = "Number:int";
            metadata["ActivationBorderTopWidth"] = "Number:int";
            metadata["ActivationBorderRightWidth"] = "Number:int";
            metadata["ActivationBorderBottomWidth"] = "Number:int";
            metadata["ActivationMode"] = "ExportedType:string:ListPanelActivationMode";
            metadata["ActivationMode@names"] = "None;Cell";
            metadata["SelectionBehavior"] = "ExportedType:string:ListPanelSelectionBehavior";
            metadata["SelectionBehavior@names"] = "Toggle;ModifierBased";
            metadata["PrimaryKey"] = "Array:string";
            metadata["ActualPrimaryKey"] = "Array:string";
            // The format reads Collection:element type:collection type:element type name, for
            // example "object:ListPanelSelectedItemsCollection:Object".
            metadata["SelectedItems"] = "Collection:object:ListPanelSelectedItemsCollection:Object";
            metadata["SelectedKeys"] = "Collection:ListPanelPrimaryKeyValue:ListPanelSelectedKeysCollection:ListPanelPrimaryKeyValue";
            // The trailing "::object" leaves the middle segment empty, unlike the DataSource
            // entry.
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
            metadata["DataSource"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)ExportedType:BaseDataSource:BaseDataSource";
            metadata["SchemaIncludedProperties"] = "Array:string";
            metadata["ItemSpacing"] = "Pixel:double";
            metadata["RowHeight"] = "Number:int";
            metadata["ActualRowHeight"] = "Number:double";
            metadata["CellFontFamily"] = "(w:CellFontFamily/FontFamilyTransform,s:CellTextStyle/FontFamilyTransform,xam:CellFontFamily,wf:CellFontFamily,web:cellTextStyle/FontFamilyTransform)String";
            metadata["CellFontSize"] = "(w:CellFontSize,s:CellTextStyle/FontSizeTransform,xam:CellFontSize,wf:CellFontSize,web:cellTextStyle/FontSizeTransform)Number:double";
            metadata["CellFontStyle"] = "(w:CellFontStyle/FontStyleTransform,p:CellFontStyle/FontStyleTransform,wf:CellTextStyle/FontStyleTransform,s:CellTextStyle/FontStyleTransform,web:cellTextStyle/FontStyleTransform)String";
            metadata["CellFontWeight"] = "(w:CellFontWeight/FontWeightTransform,p:CellFontWeight/FontWeightTransform,wf:CellTextStyle/FontWeightTransform,s:CellTextStyle/FontWeightTransform,web:cellTextStyle/FontWeightTransform)String";
            metadata["ScrollbarStyle"] = "ExportedType:string:ScrollbarStyle";
            metadata["ScrollbarStyle@names"] = "Default;Fading;Thin;Hidden";
            metadata["ScrollbarBackground"] = "Brush";
            metadata["BackgroundColor"] = "Brush";
            metadata["Orientation"] = "ExportedType:string:ListPanelOrientation";
            metadata["Orientation@names"] = "Vertical;Horizontal;HorizontalWrapped";
            metadata["IsCustomRowHeightEnabled"] = "Boolean";
            metadata["TextColor"] = "Brush";
            metadata["ActiveRow"] = "Number:int";
            metadata["NotifyOnAllSelectionChanges"] = "Boolean";
            metadata["ItemRecycledRef"] = "EventRef:ListPanelContentRecycledEventHandler:itemRecycled";
            metadata["ItemRecycledRef@args"] = "ListPanelContentRecycledEventArgs";
            metadata["ItemRebindRef"] = "EventRef:ListPanelContentRebindEventHandler:itemRebind";
            metadata["ItemRebindRef@args"] = "ListPanelContentRebindEventArgs";
            metadata["SelectedItemsChangedRef"] = "EventRef:ListPanelSelectedItemsChangedEventHandler:selectedItemsChanged";
            metadata["SelectedItemsChangedRef@args"] = "ListPanelSelectedItemsChangedEventArgs";
            metadata["SelectedKeysChangedRef"] = "EventRef:ListPanelSelectedKeysChangedEventHandler:selectedKeysChanged";
            metadata["SelectedKeysChangedRef@args"] = "ListPanelSelectedKeysChangedEventArgs";
            metadata["SelectionChangedRef"] = "EventRef:ListPanelSelectionChangedEventHandler:selectionChanged";
            metadata["SelectionChangedRef@args"] = "ListPanelSelectionChangedEventArgs";
            metadata["ActiveRowChangedRef"] = "EventRef:ListPanelActiveRowChangedEventHandler:activeRowChanged";
            metadata["ActiveRowChangedRef@args"] = "ListPanelActiveRowChangedEventArgs";
            metadata["ContentRefreshedRef"] = "EventRef:ListPanelContentRefreshedEventHandler:contentRefreshed";
            metadata["ContentRefreshedRef@args"] = "ListPanelContentRefreshedEventArgs";
            metadata["RowUpdatingRef"] = "EventRef:ListPanelTemplateItemUpdatingEventHandler:rowUpdating";
            metadata["RowUpdatingRef@args"] = "ListPanelTemplateItemUpdatingEventArgs";
            metadata["ItemWidthRequestedRef"] = "EventRef:ListPanelTemplateWidthRequestedEventHandler:itemWidthRequested";
            metadata["ItemWidthRequestedRef@args"] = "ListPanelTemplateWidthRequestedEventArgs";
            metadata["ItemHeightRequestedRef"] = "EventRef:ListPanelTemplateHeightRequestedEventHandler:itemHeightRequested";
            metadata["ItemHeightRequestedRef@args"] = "ListPanelTemplateHeightRequestedEventArgs";
            metadata["ItemClickedRef"] = "EventRef:ListPanelItemEventHandler:itemClicked";
            metadata["ItemClickedRef@args"] = "ListPanelItemEventArgs";
            // The event type segment is left empty and no "@args" entry is given, so no args type
            // is registered for this event.
            metadata["ActualPrimaryKeyChangeRef"] = "EventRef::actualPrimaryKeyChange";
        }
        /// <summary>
        /// Register may be called repeatedly for the same context. The metadata build is skipped
        /// after the first call, but the constructor and the table are registered again each time.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // The "ListPanel" key must match the Type property of ListPanelDescription.
            context.RegisterDescriptionConstructor("ListPanel", delegate { return new ListPanelDescription(); });
            context.Register("ListPanel", _metadata);
        }
    }
}
