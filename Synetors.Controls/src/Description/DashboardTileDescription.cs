/*
 * Describes a dashboard tile as a flat set of properties and records how each property is typed.
 * DashboardTileDescription keeps a private field behind each settable property. Every setter
 * stores the new value and then calls MarkDirty with that property's own name, so the base
 * Description can tell which properties were assigned. DashboardTileDescriptionMetadata builds one
 * static dictionary that maps each property name to a type descriptor string. Register then gives
 * a TypeDescriptionContext that dictionary and a factory for empty DashboardTileDescription
 * objects, both under the key "DashboardTile". Register calls EnsureMetadata first because the
 * dictionary is only created there.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description {
	/// <exclude/>
	[DontHideAttribute]
	[DontObfuscate]
	public class DashboardTileDescription : Description {
        /// <summary>
        /// Backing fields for the settable properties below. Within this file each one is read and
        /// written only through its property. None has an initializer, so arrays and strings start
        /// null, booleans start false and the threshold starts at 0 until a setter runs.
        /// </summary>
        private DashboardTileCustomizationDescription[] _customizations;
        private string _tileTitle;
        private DashboardTileSortDescriptionDescription[] _initialSortDescriptions;
        private DashboardTileSortDescriptionDescription[] _initialGroupSortDescriptions;
        private DashboardTileSortDescriptionDescription[] _initialGroupDescriptions;
        private FilterExpressionDescription[] _initialFilterExpressions;
        private FilterExpressionDescription[] _initialHighlightFilterExpressions;
        private DashboardTileSummaryDescriptionDescription[] _initialSummaryDescriptions;
        /// <summary>
        /// These strings sit beside the array-valued Initial*, group and summary properties. No
        /// code here links a string to its array, so setting one leaves the other as it was, and
        /// each is marked dirty under its own name.
        /// </summary>
        private string _initialSorts;
        private string _groupSorts;
        private string _initialGroups;
        private string _initialFilter;
        private string _initialHighlightFilter;
        private string _initialSummaries;
        private DashboardTileSortDescriptionDescription[] _sortDescriptions;
        private DashboardTileSortDescriptionDescription[] _groupSortDescriptions;
        private DashboardTileSortDescriptionDescription[] _groupDescriptions;
        private FilterExpressionDescription[] _filterExpressions;
        private FilterExpressionDescription[] _highlightFilterExpressions;
        private DashboardTileSummaryDescriptionDescription[] _summaryDescriptions;
        private string _dataSourceRef;
        private BaseDataSourceDescription _dataSource;
        private string _highlightedDataSourceRef;
        private BaseDataSourceDescription _highlightedDataSource;
        private bool _shouldDisplayMockData;
        private bool _shouldAvoidAxisAnnotationCollisions;
        private string _trendLineType;
        private string[] _trendLineBrushes;
        private string[] _trendLineTypes;
        private bool _shouldUseSkeletonStyleForMockData;
        private string _highlightedValuesDisplayMode;
        private string[] _includedProperties;
        private string[] _validVisualizationTypes;
        private string[] _excludedProperties;
        private string[] _brushes;
        private string[] _outlines;
        private ChartSelectionDescription[] _selectedSeriesItems;
        private string[] _actualBrushes;
        private string[] _actualOutlines;
        private string _categoryAxisMajorStroke;
        private string[] _valueLines;
        private string[] _valueLinesBrushes;
        private string _valueLinesGlobalAverageBrush;
        private string _valueLinesGlobalMinimumBrush;
        private string _valueLinesGlobalMaximumBrush;
        private bool _autoCalloutsVisible;
        private bool _crosshairsAnnotationEnabled;
        private bool _finalValueAnnotationsVisible;
        private string _crosshairsDisplayMode;
        private string _visualizationType;
        private double _validVisualizationTypePriorityThreshold;
        private bool _isUserAnnotationsEnabled;
        private string _baseTheme;
        private string _density;
        private string _backgroundColor;
        /// <summary>
        /// The four event-reference fields drop the Ref suffix that their properties carry.
        /// MarkDirty and the metadata keys both use the property names, not these field names.
        /// </summary>
        private string _changingContent;
        private string _filterStringErrorsParsing;
        private string _userAnnotationInformationRequested;
        private string _userAnnotationToolTipContentUpdating;
        /// <summary>
        /// Width and Height are held as strings and are not parsed here. Their metadata entries are
        /// set in RegisterOtherMetadata rather than FillMetadata, and each entry names a
        /// DimensionTransform for every mapping.
        /// </summary>
        private string _width;
        private string _height;

		/// <exclude/>
        public virtual string Type {
            // Returns a fixed key that equals the key DashboardTileDescriptionMetadata.Register
            // uses for both the constructor and the metadata. Keep the two in step if either
            // changes, including in any override of this virtual property.
            get {
                return "DashboardTile";
            }
        }

        /// <exclude/>
		public DashboardTileDescription() : base() {
		}

		/// <exclude/>
		[ClientName("customizations")]
        public DashboardTileCustomizationDescription[] Customizations {
            get {
                return this._customizations;
            }
            // Every setter in this class takes the same two steps: it stores the value, then
            // passes the property's name as a string to MarkDirty. Each name passed matches both
            // its property and its FillMetadata key. The compiler cannot check a string, so keep
            // all three identical when renaming. No equality test is made, so assigning the
            // current value again still calls MarkDirty.
            set { 
                this._customizations = value;
				this.MarkDirty("Customizations");
            }
        }

        /// <exclude/>
		[ClientName("tileTitle")]
        public string TileTitle {
            get {
                return this._tileTitle;
            }
            set { 
                this._tileTitle = value;
				this.MarkDirty("TileTitle");
            }
        }

        /// <exclude/>
		[ClientName("initialSortDescriptions")]
        public DashboardTileSortDescriptionDescription[] InitialSortDescriptions {
            get {
                return this._initialSortDescriptions;
            }
            // The array is stored by reference and is not copied. Changing an element in place
            // does not run this setter, so MarkDirty only sees whole-array assignments. The same
            // holds for every array-valued property in this class.
            set { 
                this._initialSortDescriptions = value;
				this.MarkDirty("InitialSortDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("initialGroupSortDescriptions")]
        public DashboardTileSortDescriptionDescription[] InitialGroupSortDescriptions {
            get {
                return this._initialGroupSortDescriptions;
            }
            set { 
                this._initialGroupSortDescriptions = value;
				this.MarkDirty("InitialGroupSortDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("initialGroupDescriptions")]
        public DashboardTileSortDescriptionDescription[] InitialGroupDescriptions {
            get {
                return this._initialGroupDescriptions;
            }
            // This property uses the sort-description element type, as do the two sort lists
            // above. FillMetadata gives all six sort and group lists the same collection
            // descriptor, so only the property name tells them apart.
            set { 
                this._initialGroupDescriptions = value;
				this.MarkDirty("InitialGroupDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("initialFilterExpressions")]
        public FilterExpressionDescription[] InitialFilterExpressions {
            get {
                return this._initialFilterExpressions;
            }
            // The plain and highlight filter lists share FilterExpressionDescription and one
            // metadata descriptor. They differ only in field and dirty name.
            set { 
                this._initialFilterExpressions = value;
				this.MarkDirty("InitialFilterExpressions");
            }
        }

        /// <exclude/>
		[ClientName("initialHighlightFilterExpressions")]
        public FilterExpressionDescription[] InitialHighlightFilterExpressions {
            get {
                return this._initialHighlightFilterExpressions;
            }
            set { 
                this._initialHighlightFilterExpressions = value;
				this.MarkDirty("InitialHighlightFilterExpressions");
            }
        }

        /// <exclude/>
		[ClientName("initialSummaryDescriptions")]
        public DashboardTileSummaryDescriptionDescription[] InitialSummaryDescriptions {
            get {
                return this._initialSummaryDescriptions;
            }
            set { 
                this._initialSummaryDescriptions = value;
				this.MarkDirty("InitialSummaryDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("initialSorts")]
        public string InitialSorts {
            get {
                return this._initialSorts;
            }
            set { 
                this._initialSorts = value;
				this.MarkDirty("InitialSorts");
            }
        }

        /// <exclude/>
		[ClientName("groupSorts")]
        public string GroupSorts {
            get {
                return this._groupSorts;
            }
            set { 
                this._groupSorts = value;
				this.MarkDirty("GroupSorts");
            }
        }

        /// <exclude/>
		[ClientName("initialGroups")]
        public string InitialGroups {
            get {
                return this._initialGroups;
            }
            set { 
                this._initialGroups = value;
				this.MarkDirty("InitialGroups");
            }
        }

        /// <exclude/>
		[ClientName("initialFilter")]
        public string InitialFilter {
            get {
                return this._initialFilter;
            }
            set { 
                this._initialFilter = value;
				this.MarkDirty("InitialFilter");
            }
        }

        /// <exclude/>
		[ClientName("initialHighlightFilter")]
        public string InitialHighlightFilter {
            get {
                return this._initialHighlightFilter;
            }
            set { 
                this._initialHighlightFilter = value;
				this.MarkDirty("InitialHighlightFilter");
            }
        }

        /// <exclude/>
		[ClientName("initialSummaries")]
        public string InitialSummaries {
            get {
                return this._initialSummaries;
            }
            set { 
                this._initialSummaries = value;
				this.MarkDirty("InitialSummaries");
            }
        }

        /// <exclude/>
		[ClientName("sortDescriptions")]
        public DashboardTileSortDescriptionDescription[] SortDescriptions {
            get {
                return this._sortDescriptions;
            }
            // This is the counterpart of InitialSortDescriptions, with its own field. Neither
            // property reads or updates the other, so both can hold different arrays at once.
            set { 
                this._sortDescriptions = value;
				this.MarkDirty("SortDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("groupSortDescriptions")]
        public DashboardTileSortDescriptionDescription[] GroupSortDescriptions {
            get {
                return this._groupSortDescriptions;
            }
            set { 
                this._groupSortDescriptions = value;
				this.MarkDirty("GroupSortDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("groupDescriptions")]
        public DashboardTileSortDescriptionDescription[] GroupDescriptions {
            get {
                return this._groupDescriptions;
            }
            set { 
                this._groupDescriptions = value;
				this.MarkDirty("GroupDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("filterExpressions")]
        public FilterExpressionDescription[] FilterExpressions {
            get {
                return this._filterExpressions;
            }
            set { 
                this._filterExpressions = value;
				this.MarkDirty("FilterExpressions");
            }
        }

        /// <exclude/>
		[ClientName("highlightFilterExpressions")]
        public FilterExpressionDescription[] HighlightFilterExpressions {
            get {
                return this._highlightFilterExpressions;
            }
            set { 
                this._highlightFilterExpressions = value;
				this.MarkDirty("HighlightFilterExpressions");
            }
        }

        /// <exclude/>
		[ClientName("summaryDescriptions")]
        public DashboardTileSummaryDescriptionDescription[] SummaryDescriptions {
            get {
                return this._summaryDescriptions;
            }
            set { 
                this._summaryDescriptions = value;
				this.MarkDirty("SummaryDescriptions");
            }
        }

        /// <exclude/>
		[ClientName("dataSourceRef")]
        public string DataSourceRef {
            get {
                return this._dataSourceRef;
            }
            // The reference string and the DataSource object below are separate fields. Setting
            // one does not clear the other, so both can be assigned and marked dirty together.
            set { 
                this._dataSourceRef = value;
				this.MarkDirty("DataSourceRef");
            }
        }

        /// <exclude/>
		[ClientName("dataSource")]
        public BaseDataSourceDescription DataSource {
            get {
                return this._dataSource;
            }
            set { 
                this._dataSource = value;
				this.MarkDirty("DataSource");
            }
        }

        /// <exclude/>
		[ClientName("highlightedDataSourceRef")]
        public string HighlightedDataSourceRef {
            get {
                return this._highlightedDataSourceRef;
            }
            // Mirrors the DataSourceRef and DataSource pair for highlighted items, with its own
            // two fields and dirty names.
            set { 
                this._highlightedDataSourceRef = value;
				this.MarkDirty("HighlightedDataSourceRef");
            }
        }

        /// <exclude/>
		[ClientName("highlightedDataSource")]
        public BaseDataSourceDescription HighlightedDataSource {
            get {
                return this._highlightedDataSource;
            }
            set { 
                this._highlightedDataSource = value;
				this.MarkDirty("HighlightedDataSource");
            }
        }

        /// <exclude/>
		[ClientName("shouldDisplayMockData")]
        public bool ShouldDisplayMockData {
            get {
                return this._shouldDisplayMockData;
            }
            // An explicit assignment of false still calls MarkDirty. The default false that comes
            // from the field never does.
            set { 
                this._shouldDisplayMockData = value;
				this.MarkDirty("ShouldDisplayMockData");
            }
        }

        /// <exclude/>
		[ClientName("shouldAvoidAxisAnnotationCollisions")]
        public bool ShouldAvoidAxisAnnotationCollisions {
            get {
                return this._shouldAvoidAxisAnnotationCollisions;
            }
            set { 
                this._shouldAvoidAxisAnnotationCollisions = value;
				this.MarkDirty("ShouldAvoidAxisAnnotationCollisions");
            }
        }

        /// <exclude/>
		[ClientName("trendLineType")]
        public string TrendLineType {
            get {
                return this._trendLineType;
            }
            // Holds one name from the TrendLineType@names list in FillMetadata as a plain string.
            // Nothing here checks the value against that list, so an unlisted name is stored and
            // marked dirty as given.
            set { 
                this._trendLineType = value;
				this.MarkDirty("TrendLineType");
            }
        }

        /// <exclude/>
		[ClientName("trendLineBrushes")]
        public string[] TrendLineBrushes {
            get {
                return this._trendLineBrushes;
            }
            set { 
                this._trendLineBrushes = value;
				this.MarkDirty("TrendLineBrushes");
            }
        }

        /// <exclude/>
		[ClientName("trendLineTypes")]
        public string[] TrendLineTypes {
            get {
                return this._trendLineTypes;
            }
            // Each element is a name string of the same kind as TrendLineType. The array is
            // independent of that single-value property, and setting one does not change the
            // other.
            set { 
                this._trendLineTypes = value;
				this.MarkDirty("TrendLineTypes");
            }
        }

        /// <exclude/>
		[ClientName("shouldUseSkeletonStyleForMockData")]
        public bool ShouldUseSkeletonStyleForMockData {
            get {
                return this._shouldUseSkeletonStyleForMockData;
            }
            set { 
                this._shouldUseSkeletonStyleForMockData = value;
				this.MarkDirty("ShouldUseSkeletonStyleForMockData");
            }
        }

        /// <exclude/>
		[ClientName("highlightedValuesDisplayMode")]
        public string HighlightedValuesDisplayMode {
            get {
                return this._highlightedValuesDisplayMode;
            }
            // Metadata lists Auto, Hidden and Overlay as the names for this property. The setter
            // stores any string without validation.
            set { 
                this._highlightedValuesDisplayMode = value;
				this.MarkDirty("HighlightedValuesDisplayMode");
            }
        }

        /// <exclude/>
		[ClientName("includedProperties")]
        public string[] IncludedProperties {
            get {
                return this._includedProperties;
            }
            // Metadata declares this property, and ExcludedProperties below, as Array:string with
            // no @names list. That differs from ValidVisualizationTypes, whose elements have a
            // listed set of names.
            set { 
                this._includedProperties = value;
				this.MarkDirty("IncludedProperties");
            }
        }

        /// <exclude/>
		[ClientName("validVisualizationTypes")]
        public string[] ValidVisualizationTypes {
            get {
                return this._validVisualizationTypes;
            }
            // An array of names drawn from the same list as VisualizationType. Assigning it does
            // not change VisualizationType, and the reverse is also true.
            set { 
                this._validVisualizationTypes = value;
				this.MarkDirty("ValidVisualizationTypes");
            }
        }

        /// <exclude/>
		[ClientName("excludedProperties")]
        public string[] ExcludedProperties {
            get {
                return this._excludedProperties;
            }
            set { 
                this._excludedProperties = value;
				this.MarkDirty("ExcludedProperties");
            }
        }

        /// <exclude/>
		[ClientName("brushes")]
        public string[] Brushes {
            get {
                return this._brushes;
            }
            set { 
                this._brushes = value;
				this.MarkDirty("Brushes");
            }
        }

        /// <exclude/>
		[ClientName("outlines")]
        public string[] Outlines {
            get {
                return this._outlines;
            }
            set { 
                this._outlines = value;
				this.MarkDirty("Outlines");
            }
        }

        /// <exclude/>
		[ClientName("selectedSeriesItems")]
        public ChartSelectionDescription[] SelectedSeriesItems {
            get {
                return this._selectedSeriesItems;
            }
            set { 
                this._selectedSeriesItems = value;
				this.MarkDirty("SelectedSeriesItems");
            }
        }

        /// <exclude/>
		[ClientName("actualBrushes")]
        public string[] ActualBrushes {
            get {
                return this._actualBrushes;
            }
            // Settable like Brushes, with its own field. No code here derives it from Brushes or
            // Outlines, so the two arrays can differ.
            set { 
                this._actualBrushes = value;
				this.MarkDirty("ActualBrushes");
            }
        }

        /// <exclude/>
		[ClientName("actualOutlines")]
        public string[] ActualOutlines {
            get {
                return this._actualOutlines;
            }
            set { 
                this._actualOutlines = value;
				this.MarkDirty("ActualOutlines");
            }
        }

        /// <exclude/>
		[ClientName("categoryAxisMajorStroke")]
        public string CategoryAxisMajorStroke {
            get {
                return this._categoryAxisMajorStroke;
            }
            set { 
                this._categoryAxisMajorStroke = value;
				this.MarkDirty("CategoryAxisMajorStroke");
            }
        }

        /// <exclude/>
		[ClientName("valueLines")]
        public string[] ValueLines {
            get {
                return this._valueLines;
            }
            // Element names come from ValueLines@names. The three ValueLinesGlobal*Brush
            // properties below are separate single strings, not entries of ValueLinesBrushes.
            set { 
                this._valueLines = value;
				this.MarkDirty("ValueLines");
            }
        }

        /// <exclude/>
		[ClientName("valueLinesBrushes")]
        public string[] ValueLinesBrushes {
            get {
                return this._valueLinesBrushes;
            }
            set { 
                this._valueLinesBrushes = value;
				this.MarkDirty("ValueLinesBrushes");
            }
        }

        /// <exclude/>
		[ClientName("valueLinesGlobalAverageBrush")]
        public string ValueLinesGlobalAverageBrush {
            get {
                return this._valueLinesGlobalAverageBrush;
            }
            set { 
                this._valueLinesGlobalAverageBrush = value;
				this.MarkDirty("ValueLinesGlobalAverageBrush");
            }
        }

        /// <exclude/>
		[ClientName("valueLinesGlobalMinimumBrush")]
        public string ValueLinesGlobalMinimumBrush {
            get {
                return this._valueLinesGlobalMinimumBrush;
            }
            set { 
                this._valueLinesGlobalMinimumBrush = value;
				this.MarkDirty("ValueLinesGlobalMinimumBrush");
            }
        }

        /// <exclude/>
		[ClientName("valueLinesGlobalMaximumBrush")]
        public string ValueLinesGlobalMaximumBrush {
            get {
                return this._valueLinesGlobalMaximumBrush;
            }
            set { 
                this._valueLinesGlobalMaximumBrush = value;
				this.MarkDirty("ValueLinesGlobalMaximumBrush");
            }
        }

        /// <exclude/>
		[ClientName("autoCalloutsVisible")]
        public bool AutoCalloutsVisible {
            get {
                return this._autoCalloutsVisible;
            }
            set { 
                this._autoCalloutsVisible = value;
				this.MarkDirty("AutoCalloutsVisible");
            }
        }

        /// <exclude/>
		[ClientName("crosshairsAnnotationEnabled")]
        public bool CrosshairsAnnotationEnabled {
            get {
                return this._crosshairsAnnotationEnabled;
            }
            set { 
                this._crosshairsAnnotationEnabled = value;
				this.MarkDirty("CrosshairsAnnotationEnabled");
            }
        }

        /// <exclude/>
		[ClientName("finalValueAnnotationsVisible")]
        public bool FinalValueAnnotationsVisible {
            get {
                return this._finalValueAnnotationsVisible;
            }
            set { 
                this._finalValueAnnotationsVisible = value;
				this.MarkDirty("FinalValueAnnotationsVisible");
            }
        }

        /// <exclude/>
		[ClientName("crosshairsDisplayMode")]
        public string CrosshairsDisplayMode {
            get {
                return this._crosshairsDisplayMode;
            }
            // Metadata lists Auto, None, Horizontal, Vertical and Both for this property.
            // CrosshairsAnnotationEnabled above is a separate flag, and neither setter touches the
            // other.
            set { 
                this._crosshairsDisplayMode = value;
				this.MarkDirty("CrosshairsDisplayMode");
            }
        }

        /// <exclude/>
		[ClientName("visualizationType")]
        public string VisualizationType {
            get {
                return this._visualizationType;
            }
            set { 
                this._visualizationType = value;
				this.MarkDirty("VisualizationType");
            }
        }

        /// <exclude/>
		[ClientName("validVisualizationTypePriorityThreshold")]
        public double ValidVisualizationTypePriorityThreshold {
            get {
                return this._validVisualizationTypePriorityThreshold;
            }
            // A double with no range check. NaN, negative or infinite values are stored and marked
            // dirty like any other, and the field starts at 0 until assigned.
            set { 
                this._validVisualizationTypePriorityThreshold = value;
				this.MarkDirty("ValidVisualizationTypePriorityThreshold");
            }
        }

        /// <exclude/>
		[ClientName("isUserAnnotationsEnabled")]
        public bool IsUserAnnotationsEnabled {
            get {
                return this._isUserAnnotationsEnabled;
            }
            set { 
                this._isUserAnnotationsEnabled = value;
				this.MarkDirty("IsUserAnnotationsEnabled");
            }
        }

        /// <exclude/>
		[ClientName("baseTheme")]
        public string BaseTheme {
            get {
                return this._baseTheme;
            }
            // Names come from BaseTheme@names, and Density below has its own list under
            // Density@names. Both are stored as strings without validation.
            set { 
                this._baseTheme = value;
				this.MarkDirty("BaseTheme");
            }
        }

        /// <exclude/>
		[ClientName("density")]
        public string Density {
            get {
                return this._density;
            }
            set { 
                this._density = value;
				this.MarkDirty("Density");
            }
        }

        /// <exclude/>
		[ClientName("backgroundColor")]
        public string BackgroundColor {
            get {
                return this._backgroundColor;
            }
            // Metadata describes this property as Brush, but it is held as a plain string, like
            // CategoryAxisMajorStroke and the ValueLines brush properties. The setter does no
            // parsing.
            set { 
                this._backgroundColor = value;
				this.MarkDirty("BackgroundColor");
            }
        }

        /// <exclude/>
		[NativeProperty]
		[ClientName("changingContentRef")]
        public string ChangingContentRef {
            get {
                return this._changingContent;
            }
            // Holds the event reference as a string under NativeProperty. FillMetadata records it
            // as an EventRef with an @args key naming DashboardTileChangingContentEventArgs, whose
            // own metadata EnsureMetadata registers.
            set { 
                this._changingContent = value;
				this.MarkDirty("ChangingContentRef");
            }
        }

        /// <exclude/>
		[NativeProperty]
		[ClientName("filterStringErrorsParsingRef")]
        public string FilterStringErrorsParsingRef {
            get {
                return this._filterStringErrorsParsing;
            }
            // Follows the same pattern as ChangingContentRef. Its @args type is
            // DashboardTileFilterStringErrorsParsingEventArgs, which is registered alongside the
            // others in EnsureMetadata.
            set { 
                this._filterStringErrorsParsing = value;
				this.MarkDirty("FilterStringErrorsParsingRef");
            }
        }

        /// <exclude/>
		[NativeProperty]
		[ClientName("userAnnotationInformationRequestedRef")]
        public string UserAnnotationInformationRequestedRef {
            get {
                return this._userAnnotationInformationRequested;
            }
            set { 
                this._userAnnotationInformationRequested = value;
				this.MarkDirty("UserAnnotationInformationRequestedRef");
            }
        }

        /// <exclude/>
		[NativeProperty]
		[ClientName("userAnnotationToolTipContentUpdatingRef")]
        public string UserAnnotationToolTipContentUpdatingRef {
            get {
                return this._userAnnotationToolTipContentUpdating;
            }
            set { 
                this._userAnnotationToolTipContentUpdating = value;
				this.MarkDirty("UserAnnotationToolTipContentUpdatingRef");
            }
        }

        /// <exclude/>
        public string Width {
            get {
                return this._width;
            }
            // Width and Height lack the ClientName attribute that the other properties carry. They
            // are still marked dirty by name like the rest.
            set { 
                this._width = value;
				this.MarkDirty("Width");
            }
        }

        /// <exclude/>
        public string Height {
            get {
                return this._height;
            }
            set { 
                this._height = value;
				this.MarkDirty("Height");
            }
        }
	}

	/// <exclude/>
	public class DashboardTileDescriptionMetadata {
		/// <summary>
		/// Created lazily in EnsureMetadata and filled once. The same instance is then handed to
		/// each context that Register is called with.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Adds entries outside the ordinary property list: the qualified control name under
		/// _qualifiedName, plus the Width and Height descriptors. None of these keys are set
		/// earlier in FillMetadata, so this adds entries and does not overwrite any.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata) {
			metadata["_qualifiedName"] = "String:Synetors.Controls.Dashboards.XamDashboardTile";
			metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
			metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
		}

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
            // There are two separate guards here. The null check builds the static dictionary once
            // for the class. The HasMetadata check stops a context that has already seen this
            // dictionary from registering the event argument types again. For example, two
            // Register calls on one context both reuse the one dictionary, and only the first
            // reaches the four calls at the end.
            if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			// The dictionary is marked as seen before the four Register calls. So, as long as
			// HasMetadata reports what MarkSeen recorded, a nested path back into this method with
			// the same context returns at the check above instead of repeating.
			context.MarkSeen(_metadata);
			// These four calls register the event argument types named by the four @args entries
			// in FillMetadata, one call per type. A new event-reference property needs its own
			// call here.
			DashboardTileChangingContentEventArgsDescriptionMetadata.Register(context);
			DashboardTileFilterStringErrorsParsingEventArgsDescriptionMetadata.Register(context);
			UserAnnotationInformationEventArgsDescriptionMetadata.Register(context);
			UserAnnotationToolTipContentUpdatingEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Customizations"] = "Collection:DashboardTileCustomization:DashboardTileCustomizationCollection:DashboardTileCustomization";
			metadata["TileTitle"] = "String";
			metadata["InitialSortDescriptions"] = "Collection:DashboardTileSortDescription:DashboardTileSortDescriptionCollection:DashboardTileSortDescription";
			metadata["InitialGroupSortDescriptions"] = "Collection:DashboardTileSortDescription:DashboardTileSortDescriptionCollection:DashboardTileSortDescription";
			metadata["InitialGroupDescriptions"] = "Collection:DashboardTileSortDescription:DashboardTileSortDescriptionCollection:DashboardTileSortDescription";
			metadata["InitialFilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
			metadata["InitialHighlightFilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
			metadata["InitialSummaryDescriptions"] = "Collection:DashboardTileSummaryDescription:DashboardTileSummaryDescriptionCollection:DashboardTileSummaryDescription";
			metadata["InitialSorts"] = "String";
			metadata["GroupSorts"] = "String";
			metadata["InitialGroups"] = "String";
			metadata["InitialFilter"] = "String";
			metadata["InitialHighlightFilter"] = "String";
			metadata["InitialSummaries"] = "String";
			metadata["SortDescriptions"] = "Collection:DashboardTileSortDescription:DashboardTileSortDescriptionCollection:DashboardTileSortDescription";
			metadata["GroupSortDescriptions"] = "Collection:DashboardTileSortDescription:DashboardTileSortDescriptionCollection:DashboardTileSortDescription";
			metadata["GroupDescriptions"] = "Collection:DashboardTileSortDescription:DashboardTileSortDescriptionCollection:DashboardTileSortDescription";
			metadata["FilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
			metadata["HighlightFilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
			metadata["SummaryDescriptions"] = "Collection:DashboardTileSummaryDescription:DashboardTileSummaryDescriptionCollection:DashboardTileSummaryDescription";
			// DataSourceRef is described as a DataRef and DataSource as an ExportedType. Both list
			// the same ItemsSource names for their w and xam prefixes, and only the Ref form adds
			// a wf entry.
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,wf:DataSource)DataRef::object";
			metadata["DataSource"] = "(w:ItemsSource,xam:ItemsSource)ExportedType:BaseDataSource:BaseDataSource";
			metadata["HighlightedDataSourceRef"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,wf:HighlightedDataSource)DataRef::object";
			metadata["HighlightedDataSource"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource)ExportedType:BaseDataSource:BaseDataSource";
			metadata["ShouldDisplayMockData"] = "Boolean";
			metadata["ShouldAvoidAxisAnnotationCollisions"] = "Boolean";
			metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
			// TrendLineType and TrendLineTypes carry identical @names lists, and so do
			// VisualizationType and ValidVisualizationTypes further down. Keep each pair equal
			// when adding or removing a name.
			metadata["TrendLineType@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
			metadata["TrendLineBrushes"] = "BrushCollection:string";
			metadata["TrendLineTypes"] = "Collection:string:TrendLineTypeCollection:TrendLineType";
			metadata["TrendLineTypes@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
			metadata["ShouldUseSkeletonStyleForMockData"] = "Boolean";
			metadata["HighlightedValuesDisplayMode"] = "ExportedType:string:SeriesHighlightedValuesDisplayMode";
			metadata["HighlightedValuesDisplayMode@names"] = "Auto;Hidden;Overlay";
			metadata["IncludedProperties"] = "Array:string";
			metadata["ValidVisualizationTypes"] = "Array:string:DashboardTileVisualizationType";
			metadata["ValidVisualizationTypes@names"] = "Auto;AreaChart;BarChart;BubbleChart;BulletGraph;CandlestickChart;ChoroplethMap;RadialGauge;ColumnChart;DoughnutChart;FunnelChart;Grid;HeatmapMap;HighDensityMap;KPI;LinearGauge;LineChart;Map;OHLCChart;PieChart;PolarChart;RadialLineChart;ScatterMap;ScatterChart;SparklineChart;SplineAreaChart;SplineChart;StackedAreaChart;StackedBarChart;StackedColumnChart;StepAreaChart;StepLineChart;TextGauge;TextView;TimeSeriesChart;Treemap";
			metadata["ExcludedProperties"] = "Array:string";
			metadata["Brushes"] = "BrushCollection:string";
			metadata["Outlines"] = "BrushCollection:string";
			metadata["SelectedSeriesItems"] = "Collection:ChartSelection:ChartSelectedItemCollection:ChartSelection";
			metadata["ActualBrushes"] = "BrushCollection:string";
			metadata["ActualOutlines"] = "BrushCollection:string";
			metadata["CategoryAxisMajorStroke"] = "Brush";
			metadata["ValueLines"] = "Collection:string:ValueModeCollection:ValueLayerValueMode";
			metadata["ValueLines@names"] = "Auto;Minimum;Maximum;Average;GlobalMinimum;GlobalMaximum;GlobalAverage";
			metadata["ValueLinesBrushes"] = "BrushCollection:string";
			metadata["ValueLinesGlobalAverageBrush"] = "Brush";
			metadata["ValueLinesGlobalMinimumBrush"] = "Brush";
			metadata["ValueLinesGlobalMaximumBrush"] = "Brush";
			metadata["AutoCalloutsVisible"] = "Boolean";
			metadata["CrosshairsAnnotationEnabled"] = "Boolean";
			metadata["FinalValueAnnotationsVisible"] = "Boolean";
			metadata["CrosshairsDisplayMode"] = "ExportedType:string:CrosshairsDisplayMode";
			metadata["CrosshairsDisplayMode@names"] = "Auto;None;Horizontal;Vertical;Both";
			metadata["VisualizationType"] = "ExportedType:string:DashboardTileVisualizationType";
			metadata["VisualizationType@names"] = "Auto;AreaChart;BarChart;BubbleChart;BulletGraph;CandlestickChart;ChoroplethMap;RadialGauge;ColumnChart;DoughnutChart;FunnelChart;Grid;HeatmapMap;HighDensityMap;KPI;LinearGauge;LineChart;Map;OHLCChart;PieChart;PolarChart;RadialLineChart;ScatterMap;ScatterChart;SparklineChart;SplineAreaChart;SplineChart;StackedAreaChart;StackedBarChart;StackedColumnChart;StepAreaChart;StepLineChart;TextGauge;TextView;TimeSeriesChart;Treemap";
			metadata["ValidVisualizationTypePriorityThreshold"] = "Number:double";
			metadata["IsUserAnnotationsEnabled"] = "Boolean";
			metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
			metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
			metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
			metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			metadata["BackgroundColor"] = "Brush";
			// Each EventRef descriptor has three colon-separated parts, ending in a lowercase
			// event name. It is paired with an @args key that names the event argument type, and
			// those four argument types are the ones EnsureMetadata registers.
			metadata["ChangingContentRef"] = "EventRef:DashboardTileChangingContentEventHandler:changingContent";
			metadata["ChangingContentRef@args"] = "DashboardTileChangingContentEventArgs";
			metadata["FilterStringErrorsParsingRef"] = "EventRef:DashboardTileFilterStringErrorsParsingEventHandler:filterStringErrorsParsing";
			metadata["FilterStringErrorsParsingRef@args"] = "DashboardTileFilterStringErrorsParsingEventArgs";
			metadata["UserAnnotationInformationRequestedRef"] = "EventRef:UserAnnotationInformationRequestedEventHandler:userAnnotationInformationRequested";
			metadata["UserAnnotationInformationRequestedRef@args"] = "UserAnnotationInformationEventArgs";
			metadata["UserAnnotationToolTipContentUpdatingRef"] = "EventRef:UserAnnotationToolTipContentUpdatingEventHandler:userAnnotationToolTipContentUpdating";
			metadata["UserAnnotationToolTipContentUpdatingRef@args"] = "UserAnnotationToolTipContentUpdatingEventArgs";
			// RegisterOtherMetadata is reached only through this call. So any caller of this
			// internal method, not only EnsureMetadata, also gets the Width, Height and
			// _qualifiedName entries.
			RegisterOtherMetadata(metadata);
		}

		/// <exclude/>
		public static void Register(TypeDescriptionContext context) {
			// EnsureMetadata must run first because it is the only place _metadata is assigned.
			// Calling context.Register before any EnsureMetadata call would pass null.
			EnsureMetadata(context);
            // The factory makes a new, empty DashboardTileDescription on each call, with every
            // field at its default. The key matches the Type property of DashboardTileDescription.
            context.RegisterDescriptionConstructor("DashboardTile", delegate() { return new DashboardTileDescription(); });
            
			// Passes the shared static dictionary instance, so each context is handed the same
			// object that EnsureMetadata filled.
			context.Register("DashboardTile", _metadata);
		}

	}
}
