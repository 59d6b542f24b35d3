namespace Synetors.Controls.Charts
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    public partial class XamDataLegend : Control, INotifyPropertyChanged, IDataLegend
    {
		#region Dependency Properties

		#region ActualBackground


		/// <summary>
		/// Identifies the ActualBackground dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualBackgroundProperty = DependencyProperty.Register("ActualBackground", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ActualBackground", e.OldValue, e.NewValue); }));
		#endregion //ActualBackground

		#region ActualBorderBrush


		/// <summary>
		/// Identifies the ActualBorderBrush dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualBorderBrushProperty = DependencyProperty.Register("ActualBorderBrush", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ActualBorderBrush", e.OldValue, e.NewValue); }));
		#endregion //ActualBorderBrush

		#region ActualBorderThickness


		/// <summary>
		/// Identifies the ActualBorderThickness dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualBorderThicknessProperty = DependencyProperty.Register("ActualBorderThickness", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ActualBorderThickness", e.OldValue, e.NewValue); }));
		#endregion //ActualBorderThickness

		#region IsEmbeddedInDataTooltip


		/// <summary>
		/// Identifies the <see cref="IsEmbeddedInDataTooltip"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsEmbeddedInDataTooltipProperty = DependencyProperty.Register("IsEmbeddedInDataTooltip", typeof(bool), typeof(XamDataLegend), new PropertyMetadata(false, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("IsEmbeddedInDataTooltip", e.OldValue, e.NewValue); }));
		#endregion //IsEmbeddedInDataTooltip


		#region IncludedSeries


		/// <summary>
		/// Identifies the IncludedSeries dependency property.
		/// </summary>
		public static readonly DependencyProperty IncludedSeriesProperty = DependencyProperty.Register("IncludedSeries", typeof(string[]), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("IncludedSeries", e.OldValue, e.NewValue); }));
		#endregion //IncludedSeries

		#region ExcludedSeries


		/// <summary>
		/// Identifies the ExcludedSeries dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludedSeriesProperty = DependencyProperty.Register("ExcludedSeries", typeof(string[]), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ExcludedSeries", e.OldValue, e.NewValue); }));
		#endregion //ExcludedSeries

		#region IncludedColumns


		/// <summary>
		/// Identifies the IncludedColumns dependency property.
		/// </summary>
		public static readonly DependencyProperty IncludedColumnsProperty = DependencyProperty.Register("IncludedColumns", typeof(string[]), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("IncludedColumns", e.OldValue, e.NewValue); }));
		#endregion //IncludedColumns

		#region ExcludedColumns


		/// <summary>
		/// Identifies the ExcludedColumns dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludedColumnsProperty = DependencyProperty.Register("ExcludedColumns", typeof(string[]), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ExcludedColumns", e.OldValue, e.NewValue); }));
		#endregion //ExcludedColumns

		#region ShouldUpdateWhenSeriesDataChanges
		/// <summary>
		/// Identifies the <see cref="ShouldUpdateWhenSeriesDataChanges"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShouldUpdateWhenSeriesDataChangesProperty = DependencyProperty.Register("ShouldUpdateWhenSeriesDataChanges", typeof(bool), typeof(XamDataLegend), new PropertyMetadata(true, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ShouldUpdateWhenSeriesDataChanges", e.OldValue, e.NewValue); }));
		#endregion //ShouldUpdateWhenSeriesDataChanges

		#region ValueFormatAbbreviation



		/// <summary>
		/// Identifies the ValueFormatAbbreviation dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatAbbreviationProperty = DependencyProperty.Register("ValueFormatAbbreviation", typeof(DataAbbreviationMode), typeof(XamDataLegend), new PropertyMetadata(DataAbbreviationMode.None, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueFormatAbbreviation", e.OldValue, e.NewValue); }));
		#endregion // ValueFormatAbbreviation

		#region ValueFormatMaxFractions



		/// <summary>
		/// Identifies the ValueFormatMaxFractions dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatMaxFractionsProperty = DependencyProperty.Register("ValueFormatMaxFractions", typeof(int), typeof(XamDataLegend), new PropertyMetadata(-1, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueFormatMaxFractions", e.OldValue, e.NewValue); }));
		#endregion // ValueFormatMaxFractions

		#region ValueFormatMinFractions



		/// <summary>
		/// Identifies the ValueFormatMinFractions dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatMinFractionsProperty = DependencyProperty.Register("ValueFormatMinFractions", typeof(int), typeof(XamDataLegend), new PropertyMetadata(-1, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueFormatMinFractions", e.OldValue, e.NewValue); }));
		#endregion // ValueFormatMinFractions

		#region ValueFormatMode


		/// <summary>
		/// Identifies the ValueFormatMode dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatModeProperty = DependencyProperty.Register("ValueFormatMode", typeof(DataLegendValueMode), typeof(XamDataLegend), new PropertyMetadata(DataLegendValueMode.Default, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ValueFormatMode", e.OldValue, e.NewValue); }));
		#endregion //ValueFormatMode

        #region ValueFormatCulture


        /// <summary>
        /// Identifies the ValueFormatCulture dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueFormatCultureProperty = DependencyProperty.Register("ValueFormatCulture", typeof(string), typeof(XamDataLegend), new PropertyMetadata(string.Empty, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ValueFormatCulture", e.OldValue, e.NewValue); }));
        #endregion //ValueFormatCulture

        #region ValueFormatUseGrouping
        /// <summary>
        /// Identifies the ValueFormatUseGrouping dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueFormatUseGroupingProperty = DependencyProperty.Register("ValueFormatUseGrouping", typeof(bool), typeof(XamDataLegend), new PropertyMetadata((bool)true, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ValueFormatUseGrouping", e.OldValue, e.NewValue); }));
        #endregion //ValueFormatUseGrouping

        #region ValueFormatString

        /// <summary>
        /// Identifies the ValueFormatString dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueFormatStringProperty = DependencyProperty.Register("ValueFormatString", typeof(string), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ValueFormatString", e.OldValue, e.NewValue); }));
        #endregion // ValueFormatString

        #region ValueFormatSpecifiers


        /// <summary>
        /// Identifies the ValueFormatSpecifiers dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueFormatSpecifiersProperty = DependencyProperty.Register("ValueFormatSpecifiers", typeof(object[]), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueFormatSpecifiers", e.OldValue, e.NewValue); }));
        #endregion // ValueFormatSpecifiers

        #region ValueRowMargin

        /// <summary>
        /// Identifies the ValueRowMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueRowMarginProperty = DependencyProperty.Register("ValueRowMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(5), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ValueRowMargin", e.OldValue, e.NewValue); }));
        #endregion //ValueRowMargin

        #region ValueRowVisible

        /// <summary>
        /// Identifies the ValueRowVisible dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueRowVisibleProperty = DependencyProperty.Register("ValueRowVisible", typeof(bool), typeof(XamDataLegend), new PropertyMetadata((bool)true, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueRowVisible", e.OldValue, e.NewValue); }));
        #endregion // ValueRowVisible

        #region ValueTextWhenMissingData


        /// <summary>
        /// Identifies the ValueTextWhenMissingData dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextWhenMissingDataProperty = DependencyProperty.Register("ValueTextWhenMissingData", typeof(string), typeof(XamDataLegend), new PropertyMetadata("N/A", (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextWhenMissingData", e.OldValue, e.NewValue); }));
        #endregion //ValueTextWhenMissingData

        #region ValueTextUseSeriesColors

        /// <summary>
        /// Identifies the ValueTextUseSeriesColors dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextUseSeriesColorsProperty = DependencyProperty.Register("ValueTextUseSeriesColors", typeof(bool), typeof(XamDataLegend), new PropertyMetadata(false, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextUseSeriesColors", e.OldValue, e.NewValue); }));
        #endregion // ValueTextUseSeriesColors

        #region ValueTextMargin

        /// <summary>
        /// Identifies the ValueTextMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextMarginProperty = DependencyProperty.Register("ValueTextMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(2.0, 0.0, 2.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ValueTextMargin", e.OldValue, e.NewValue); }));
        #endregion //ValueTextMargin

        #region ValueTextColor
        /// <summary>
        /// Identifies the ValueTextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextColorProperty = DependencyProperty.Register("ValueTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextColor", e.OldValue, e.NewValue); }));
        #endregion //ValueTextColor

        #region ValueTextFontFamily


        /// <summary>
        /// Identifies the ValueTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextFontFamilyProperty = DependencyProperty.Register("ValueTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // ValueTextFontFamily

        #region ValueTextFontSize


        /// <summary>
        /// Identifies the ValueTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextFontSizeProperty = DependencyProperty.Register("ValueTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // ValueTextFontSize

        #region ValueTextFontStretch


        /// <summary>
        /// Identifies the ValueTextFontStretch dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextFontStretchProperty = DependencyProperty.Register("ValueTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // ValueTextFontStretch

        #region ValueTextFontStyle


		/// <summary>
		/// Identifies the ValueTextFontStyle dependency property.
		/// </summary>
        public static readonly DependencyProperty ValueTextFontStyleProperty = DependencyProperty.Register("ValueTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //ValueTextFontStyle

        #region ValueTextFontWeight


        /// <summary>
        /// Identifies the ValueTextFontWeight dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextFontWeightProperty = DependencyProperty.Register("ValueTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("ValueTextFontWeight", e.OldValue, e.NewValue); }));
        #endregion // ValueTextFontWeight

        #region HeaderFormatString

        /// <summary>
        /// Identifies the HeaderFormatString dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderFormatStringProperty = DependencyProperty.Register("HeaderFormatString", typeof(string), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("HeaderFormatString", e.OldValue, e.NewValue); }));
        #endregion // HeaderFormatString

        #region HeaderFormatSpecifiers


        /// <summary>
        /// Identifies the HeaderFormatSpecifiers dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderFormatSpecifiersProperty = DependencyProperty.Register("HeaderFormatSpecifiers", typeof(object[]), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderFormatSpecifiers", e.OldValue, e.NewValue); }));
        #endregion // HeaderFormatSpecifiers

        #region HeaderFormatCulture


        /// <summary>
        /// Identifies the HeaderFormatCulture dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderFormatCultureProperty = DependencyProperty.Register("HeaderFormatCulture", typeof(string), typeof(XamDataLegend), new PropertyMetadata(string.Empty, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("HeaderFormatCulture", e.OldValue, e.NewValue); }));
        #endregion //HeaderFormatCulture

		#region HeaderFormatDate


		/// <summary>
		/// Identifies the <see cref="HeaderFormatDate"/> dependency property.
		/// </summary>
        public static readonly DependencyProperty HeaderFormatDateProperty = DependencyProperty.Register("HeaderFormatDate", typeof(DataLegendHeaderDateMode), typeof(XamDataLegend), new PropertyMetadata(DataLegendHeaderDateMode.Default, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("HeaderFormatDate", e.OldValue, e.NewValue); }));
        #endregion //HeaderFormatDate

        #region HeaderFormatTime

        /// <summary>
        /// Identifies the <see cref="HeaderFormatTime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderFormatTimeProperty = DependencyProperty.Register("HeaderFormatTime", typeof(DataLegendHeaderTimeMode), typeof(XamDataLegend), new PropertyMetadata(DataLegendHeaderTimeMode.Default, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("HeaderFormatTime", e.OldValue, e.NewValue); }));
		#endregion //HeaderFormatTime

		#region HeaderText


		/// <summary>
		/// Identifies the HeaderText dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register("HeaderText", typeof(string), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("HeaderText", e.OldValue, e.NewValue); }));
		#endregion //HeaderText

		#region HeaderTextColor


		/// <summary>
		/// Identifies the HeaderTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextColorProperty = DependencyProperty.Register("HeaderTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderTextColor", e.OldValue, e.NewValue); }));
		#endregion //HeaderTextColor

		#region HeaderTextMargin


		/// <summary>
		/// Identifies the <see cref="HeaderTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextMarginProperty = DependencyProperty.Register("HeaderTextMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(2.0, 0.0, 0.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("HeaderTextMargin", e.OldValue, e.NewValue); }));
		#endregion //HeaderTextMargin

		#region HeaderRowMargin
		/// <summary>
        /// Identifies the <see cref="HeaderRowMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderRowMarginProperty = DependencyProperty.Register("HeaderRowMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(5), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("HeaderRowMargin", e.OldValue, e.NewValue); }));
		#endregion //HeaderRowMargin

		#region HeaderRowVisible


		/// <summary>
        /// Identifies the HeaderRowVisible dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderRowVisibleProperty = DependencyProperty.Register("HeaderRowVisible", typeof(bool), typeof(XamDataLegend), new PropertyMetadata((bool)true, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderRowVisible", e.OldValue, e.NewValue); }));
        #endregion //HeaderRowVisible

        #region HeaderTextFontFamily

        /// <summary>
        /// Identifies the HeaderTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTextFontFamilyProperty = DependencyProperty.Register("HeaderTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // HeaderTextFontFamily

        #region HeaderTextFontSize


        /// <summary>
        /// Identifies the HeaderTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTextFontSizeProperty = DependencyProperty.Register("HeaderTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // HeaderTextFontSize

        #region HeaderTextFontStretch

        /// <summary>
        /// Identifies the HeaderTextFontStretch dependency property.
        /// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Used to be a non property and we are using this to keep track of some internal logic around this property.")]
		public static readonly DependencyProperty HeaderTextFontStretchProperty = DependencyProperty.Register("HeaderTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // HeaderTextFontStretch

        #region HeaderTextFontStyle


		/// <summary>
		/// Identifies the HeaderTextFontStyle dependency property.
		/// </summary>
        public static readonly DependencyProperty HeaderTextFontStyleProperty = DependencyProperty.Register("HeaderTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //HeaderTextFontStyle

        #region HeaderTextFontWeight


        /// <summary>
        /// Identifies the HeaderTextFontWeight dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTextFontWeightProperty = DependencyProperty.Register("HeaderTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendHeaderFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("HeaderTextFontWeight", e.OldValue, e.NewValue); }));
        #endregion // HeaderTextFontWeight

        #region GroupRowVisible

        /// <summary>
        /// Identifies the GroupRowVisible dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupRowVisibleProperty = DependencyProperty.Register("GroupRowVisible", typeof(bool), typeof(XamDataLegend), new PropertyMetadata((bool)false, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("GroupRowVisible", e.OldValue, e.NewValue); }));
        #endregion // GroupRowVisible

        #region GroupTextColor

        /// <summary>
        /// Identifies the GroupTextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupTextColorProperty = DependencyProperty.Register("GroupTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("GroupTextColor", e.OldValue, e.NewValue); }));
        #endregion //GroupTextColor

        #region GroupTextMargin

        /// <summary>
        /// Identifies the GroupTextMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupTextMarginProperty = DependencyProperty.Register("GroupTextMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(2.0, 0.0, 0.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("GroupTextMargin", e.OldValue, e.NewValue); }));
        #endregion //GroupTextMargin

        #region GroupRowMargin
        /// <summary>
        /// Identifies the GroupRowMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupRowMarginProperty = DependencyProperty.Register("GroupRowMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(5), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("GroupRowMargin", e.OldValue, e.NewValue); }));
        #endregion //GroupRowMargin

        #region GroupTextFontFamily


        /// <summary>
        /// Identifies the GroupTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupTextFontFamilyProperty = DependencyProperty.Register("GroupTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("GroupTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // GroupTextFontFamily

        #region GroupTextFontSize


        /// <summary>
        /// Identifies the GroupTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupTextFontSizeProperty = DependencyProperty.Register("GroupTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("GroupTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // GroupTextFontSize

        #region GroupTextFontStretch


        /// <summary>
        /// Identifies the GroupTextFontStretch dependency property.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Used to be a non property and we are using this to keep track of some internal logic around this property.")]
		public static readonly DependencyProperty GroupTextFontStretchProperty = DependencyProperty.Register("GroupTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("GroupTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // GroupTextFontStretch

        #region GroupTextFontStyle


        /// <summary>
        /// Identifies the <see cref="GroupTextFontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupTextFontStyleProperty = DependencyProperty.Register("GroupTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("GroupTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //GroupTextFontStyle

		#region GroupTextFontWeight


		/// <summary>
		/// Identifies the <see cref="GroupTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextFontWeightProperty = DependencyProperty.Register("GroupTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("GroupTextFontWeight", e.OldValue, e.NewValue); }));
		#endregion //GroupTextFontWeight

		#region SummaryTitleTextColor

		/// <summary>
		/// Identifies the SummaryTitleTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextColorProperty = DependencyProperty.Register("SummaryTitleTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryTitleTextColor", e.OldValue, e.NewValue); }));
        #endregion //SummaryTitleTextColor

        #region SummaryTitleTextFontFamily


        /// <summary>
        /// Identifies the SummaryTitleTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryTitleTextFontFamilyProperty = DependencyProperty.Register("SummaryTitleTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryTitleTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // SummaryTitleTextFontFamily

        #region SummaryTitleTextFontSize


        /// <summary>
        /// Identifies the SummaryTitleTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryTitleTextFontSizeProperty = DependencyProperty.Register("SummaryTitleTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryTitleTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // SummaryTitleTextFontSize

        #region SummaryTitleTextFontStretch

        /// <summary>
        /// Identifies the SummaryTitleTextFontStretch dependency property.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Used to be a non property and we are using this to keep track of some internal logic around this property.")]
		public static readonly DependencyProperty SummaryTitleTextFontStretchProperty = DependencyProperty.Register("SummaryTitleTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryTitleTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // SummaryTitleTextFontStretch

        #region SummaryTitleTextFontStyle


        /// <summary>
        /// Identifies the <see cref="SummaryTitleTextFontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryTitleTextFontStyleProperty = DependencyProperty.Register("SummaryTitleTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryTitleTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //SummaryTitleTextFontStyle

		#region SummaryTitleTextFontWeight


		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextFontWeightProperty = DependencyProperty.Register("SummaryTitleTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryTitleTextFontWeight", e.OldValue, e.NewValue); }));
        #endregion //SummaryTitleTextFontWeight

		#region SummaryType


		/// <summary>
		/// Identifies the SummaryType dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTypeProperty = DependencyProperty.Register("SummaryType", typeof(DataLegendSummaryType), typeof(XamDataLegend), new PropertyMetadata(DataLegendSummaryType.Default, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("SummaryType", e.OldValue, e.NewValue); }));
		#endregion //SummaryType

		#region SummaryTitleText


		/// <summary>
		/// Identifies the SummaryTitleText dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextProperty = DependencyProperty.Register("SummaryTitleText", typeof(string), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("SummaryTitleText", e.OldValue, e.NewValue); }));
		#endregion //SummaryTitleText

		#region SummaryTitleTextMargin


		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextMarginProperty = DependencyProperty.Register("SummaryTitleTextMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(2.0, 0, 4.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("SummaryTitleTextMargin", e.OldValue, e.NewValue); }));
		#endregion //SummaryTitleTextMargin

		#region SummaryRowMargin
		/// <summary>
		/// Identifies the <see cref="SummaryRowMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryRowMarginProperty = DependencyProperty.Register("SummaryRowMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(5), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("SummaryRowMargin", e.OldValue, e.NewValue); }));
		#endregion //SummaryRowMargin

		#region SummaryValueTextColor

		/// <summary>
		/// Identifies the SummaryValueTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextColorProperty = DependencyProperty.Register("SummaryValueTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryValueTextColor", e.OldValue, e.NewValue); }));
        #endregion //SummaryValueTextColor

        #region SummaryValueTextFontFamily


        /// <summary>
        /// Identifies the SummaryValueTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryValueTextFontFamilyProperty = DependencyProperty.Register("SummaryValueTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryValueTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // SummaryValueTextFontFamily

        #region SummaryValueTextFontSize


        /// <summary>
        /// Identifies the SummaryValueTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryValueTextFontSizeProperty = DependencyProperty.Register("SummaryValueTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryValueTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // SummaryValueTextFontSize

        #region SummaryValueTextFontStretch

        /// <summary>
        /// Identifies the SummaryValueTextFontStretch dependency property.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Used to be a non property and we are using this to keep track of some internal logic around this property.")]
		public static readonly DependencyProperty SummaryValueTextFontStretchProperty = DependencyProperty.Register("SummaryValueTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryValueTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // SummaryValueTextFontStretch

        #region SummaryValueTextFontStyle


        /// <summary>
        /// Identifies the SummaryValueTextFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryValueTextFontStyleProperty = DependencyProperty.Register("SummaryValueTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryValueTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //SummaryValueTextFontStyle

		#region SummaryValueTextFontWeight


		/// <summary>
		/// Identifies the <see cref="SummaryValueTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextFontWeightProperty = DependencyProperty.Register("SummaryValueTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryValueTextFontWeight", e.OldValue, e.NewValue); }));
        #endregion //SummaryValueTextFontWeight

        #region SummaryLabelText

        /// <summary>
        /// Identifies the SummaryLabelText dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryLabelTextProperty = DependencyProperty.Register("SummaryLabelText", typeof(string), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("SummaryLabelText", e.OldValue, e.NewValue); }));
        #endregion // SummaryLabelText

        #region SummaryLabelTextColor

        /// <summary>
        /// Identifies the SummaryLabelTextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryLabelTextColorProperty = DependencyProperty.Register("SummaryLabelTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryLabelTextColor", e.OldValue, e.NewValue); }));
        #endregion //SummaryLabelTextColor

        #region SummaryLabelTextFontFamily


        /// <summary>
        /// Identifies the SummaryLabelTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryLabelTextFontFamilyProperty = DependencyProperty.Register("SummaryLabelTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryLabelTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // SummaryLabelTextFontFamily

        #region SummaryLabelTextFontSize


        /// <summary>
        /// Identifies the SummaryLabelTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryLabelTextFontSizeProperty = DependencyProperty.Register("SummaryLabelTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryLabelTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // SummaryLabelTextFontSize

        #region SummaryLabelTextFontStretch

        /// <summary>
        /// Identifies the SummaryLabelTextFontStretch dependency property.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Used to be a non property and we are using this to keep track of some internal logic around this property.")]
		public static readonly DependencyProperty SummaryLabelTextFontStretchProperty = DependencyProperty.Register("SummaryLabelTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryLabelTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // SummaryLabelTextFontStretch

        #region SummaryLabelTextFontStyle


        /// <summary>
        /// Identifies the SummaryLabelTextFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryLabelTextFontStyleProperty = DependencyProperty.Register("SummaryLabelTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryLabelTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //SummaryLabelTextFontStyle

		#region SummaryLabelTextFontWeight


		/// <summary>
		/// Identifies the <see cref="SummaryLabelTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextFontWeightProperty = DependencyProperty.Register("SummaryLabelTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryLabelTextFontWeight", e.OldValue, e.NewValue); }));
        #endregion //SummaryLabelTextFontWeight

        #region SummaryUnitsText


        /// <summary>
        /// Identifies the SummaryUnitsText dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryUnitsTextProperty = DependencyProperty.Register("SummaryUnitsText", typeof(string), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("SummaryUnitsText", e.OldValue, e.NewValue); }));
		#endregion //SummaryUnitsText

		#region SummaryUnitsTextColor

		/// <summary>
		/// Identifies the SummaryUnitsTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextColorProperty = DependencyProperty.Register("SummaryUnitsTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryUnitsTextColor", e.OldValue, e.NewValue); }));
        #endregion //SummaryUnitsTextColor

        #region SummaryUnitsTextFontFamily


        /// <summary>
        /// Identifies the SummaryUnitsTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryUnitsTextFontFamilyProperty = DependencyProperty.Register("SummaryUnitsTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryUnitsTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // SummaryUnitsTextFontFamily

        #region SummaryUnitsTextFontSize


        /// <summary>
        /// Identifies the SummaryUnitsTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryUnitsTextFontSizeProperty = DependencyProperty.Register("SummaryUnitsTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryUnitsTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // SummaryUnitsTextFontSize

        #region SummaryUnitsTextFontStretch

        /// <summary>
        /// Identifies the SummaryUnitsTextFontStretch dependency property.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Used to be a non property and we are using this to keep track of some internal logic around this property.")]
		public static readonly DependencyProperty SummaryUnitsTextFontStretchProperty = DependencyProperty.Register("SummaryUnitsTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryUnitsTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // SummaryUnitsTextFontStretch

        #region SummaryUnitsTextFontStyle


        /// <summary>
        /// Identifies the SummaryUnitsTextFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty SummaryUnitsTextFontStyleProperty = DependencyProperty.Register("SummaryUnitsTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryUnitsTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //SummaryUnitsTextFontStyle

		#region SummaryUnitsTextFontWeight


		/// <summary>
		/// Identifies the <see cref="SummaryUnitsTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextFontWeightProperty = DependencyProperty.Register("SummaryUnitsTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("SummaryUnitsTextFontWeight", e.OldValue, e.NewValue); }));
        #endregion //SummaryUnitsTextFontWeight

        #region BadgeMargin


        /// <summary>
        /// Identifies the <see cref="BadgeMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeMarginProperty = DependencyProperty.Register("BadgeMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(0.0, 0.0, 0.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("BadgeMargin", e.OldValue, e.NewValue); }));
		#endregion //BadgeMargin

		#region BadgeShape


		/// <summary>
		/// Identifies the BadgeShape dependency property.
		/// </summary>
		public static readonly DependencyProperty BadgeShapeProperty = DependencyProperty.Register("BadgeShape", typeof(LegendItemBadgeShape), typeof(XamDataLegend), new PropertyMetadata(LegendItemBadgeShape.Square, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("BadgeShape", e.OldValue, e.NewValue); }));
		#endregion //BadgeShape

		#region TargetCursorPositionX
		/// <summary>
		/// Identifies the TargetCursorPositionX dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetCursorPositionXProperty = DependencyProperty.Register("TargetCursorPositionX", typeof(double), typeof(XamDataLegend), new PropertyMetadata(double.NaN, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("TargetCursorPositionX", e.OldValue, e.NewValue); }));
        #endregion //TargetCursorPositionX

        #region TargetCursorPositionY
        /// <summary>
        /// Identifies the TargetCursorPositionY dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetCursorPositionYProperty = DependencyProperty.Register("TargetCursorPositionY", typeof(double), typeof(XamDataLegend), new PropertyMetadata(double.NaN, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("TargetCursorPositionY", e.OldValue, e.NewValue); }));
        #endregion //TargetCursorPositionY

        #region Target
        /// <summary>
        /// Identifies the Target dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(object), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("Target", e.OldValue, e.NewValue); }));
        #endregion //Target

        #region UnitsDisplayMode


		/// <summary>
		/// Identifies the UnitsDisplayMode dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsDisplayModeProperty = DependencyProperty.Register("UnitsDisplayMode", typeof(DataLegendUnitsMode), typeof(XamDataLegend), new PropertyMetadata(DataLegendUnitsMode.None, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("UnitsDisplayMode", e.OldValue, e.NewValue); }));
		#endregion //UnitsDisplayMode

		#region UnitsText


		/// <summary>
		/// Identifies the UnitsText dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextProperty = DependencyProperty.Register("UnitsText", typeof(string), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("UnitsText", e.OldValue, e.NewValue); }));
		#endregion //UnitsText

		#region UnitsTextColor


		/// <summary>
		/// Identifies the UnitsTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextColorProperty = DependencyProperty.Register("UnitsTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("UnitsTextColor", e.OldValue, e.NewValue); }));
		#endregion //UnitsTextColor

		#region UnitsTextMargin


		/// <summary>
		/// Identifies the <see cref="UnitsTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextMarginProperty = DependencyProperty.Register("UnitsTextMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(0.0, 0.0, 0.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("UnitsTextMargin", e.OldValue, e.NewValue); }));
		#endregion //UnitsTextMargin

		#region UnitsTextFontFamily


        /// <summary>
        /// Identifies the UnitsTextFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty UnitsTextFontFamilyProperty = DependencyProperty.Register("UnitsTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("UnitsTextFontFamily", e.OldValue, e.NewValue); }));
        #endregion // UnitsTextFontFamily

        #region UnitsTextFontSize


        /// <summary>
        /// Identifies the UnitsTextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty UnitsTextFontSizeProperty = DependencyProperty.Register("UnitsTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("UnitsTextFontSize", e.OldValue, e.NewValue); }));
        #endregion // UnitsTextFontSize

        #region UnitsTextFontStretch

        /// <summary>
        /// Identifies the UnitsTextFontStretch dependency property.
        /// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Used to be a non property and we are using this to keep track of some internal logic around this property.")]
        public static readonly DependencyProperty UnitsTextFontStretchProperty = DependencyProperty.Register("UnitsTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("UnitsTextFontStretch", e.OldValue, e.NewValue); }));
        #endregion // UnitsTextFontStretch

        #region UnitsTextFontStyle


		/// <summary>
		/// Identifies the UnitsTextFontStyle dependency property.
		/// </summary>
        public static readonly DependencyProperty UnitsTextFontStyleProperty = DependencyProperty.Register("UnitsTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("UnitsTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //UnitsTextFontStyle

		#region UnitsTextFontWeight


		/// <summary>
		/// Identifies the <see cref="UnitsTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextFontWeightProperty = DependencyProperty.Register("UnitsTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("UnitsTextFontWeight", e.OldValue, e.NewValue); }));
		#endregion //UnitsTextFontWeight

		#region TitleTextMargin


		/// <summary>
		/// Identifies the <see cref="TitleTextMargin"/> dependency property.
		/// </summary>
        public static readonly DependencyProperty TitleTextMarginProperty = DependencyProperty.Register("TitleTextMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(0.0, 0, 4.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("TitleTextMargin", e.OldValue, e.NewValue); }));
		#endregion //TitleTextMargin

		#region TitleTextColor


		/// <summary>
		/// Identifies the TitleTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextColorProperty = DependencyProperty.Register("TitleTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("TitleTextColor", e.OldValue, e.NewValue); }));
		#endregion //TitleTextColor

		#region TitleTextFontFamily

		/// <summary>
		/// Identifies the TitleTextFontFamily dependency property.
		/// </summary>
        public static readonly DependencyProperty TitleTextFontFamilyProperty = DependencyProperty.Register("TitleTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("TitleTextFontFamily", e.OldValue, e.NewValue); }));
		#endregion //TitleTextFontFamily

		#region TitleTextFontSize


		/// <summary>
		/// Identifies the TitleTextFontSize dependency property.
		/// </summary>
        public static readonly DependencyProperty TitleTextFontSizeProperty = DependencyProperty.Register("TitleTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("TitleTextFontSize", e.OldValue, e.NewValue); }));
		#endregion //TitleTextFontSize

        #region TitleTextFontStretch


		/// <summary>
		/// Identifies the TitleTextFontStretch dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextFontStretchProperty = DependencyProperty.Register("TitleTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("TitleTextFontStretch", e.OldValue, e.NewValue); }));
		#endregion //TitleTextFontStretch

		#region TitleTextFontStyle


		/// <summary>
		/// Identifies the TitleTextFontStyle dependency property.
		/// </summary>
        public static readonly DependencyProperty TitleTextFontStyleProperty = DependencyProperty.Register("TitleTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("TitleTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //TitleTextFontStyle

		#region TitleTextFontWeight


		/// <summary>
		/// Identifies the TitleTextFontWeight dependency property.
		/// </summary>
        public static readonly DependencyProperty TitleTextFontWeightProperty = DependencyProperty.Register("TitleTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("TitleTextFontWeight", e.OldValue, e.NewValue); }));
		#endregion //TitleTextFontWeight

		#region LabelDisplayMode


		/// <summary>
		/// Identifies the <see cref="LabelDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelDisplayModeProperty = DependencyProperty.Register("LabelDisplayMode", typeof(DataLegendLabelMode), typeof(XamDataLegend), new PropertyMetadata(DataLegendLabelMode.Value, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("LabelDisplayMode", e.OldValue, e.NewValue); }));
		#endregion //LabelDisplayMode

		#region LabelTextColor


		/// <summary>
		/// Identifies the <see cref="LabelTextColor"/> dependency property.
		/// </summary>
        public static readonly DependencyProperty LabelTextColorProperty = DependencyProperty.Register("LabelTextColor", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("LabelTextColor", e.OldValue, e.NewValue); }));
		#endregion //LabelTextColor

		#region LabelTextMargin


		/// <summary>
		/// Identifies the <see cref="LabelTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextMarginProperty = DependencyProperty.Register("LabelTextMargin", typeof(Thickness), typeof(XamDataLegend), new PropertyMetadata(new Thickness(12.0, 0.0, 0.0, 0.0), (o, e) => { ((XamDataLegend)o).OnPropertyChanged("LabelTextMargin", e.OldValue, e.NewValue); }));
		#endregion //LabelTextMargin

		#region LabelTextFontFamily

		/// <summary>
		/// Identifies the LabelTextFontFamily dependency property.
		/// </summary>
        public static readonly DependencyProperty LabelTextFontFamilyProperty = DependencyProperty.Register("LabelTextFontFamily", typeof(FontFamily), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontFamily, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("LabelTextFontFamily", e.OldValue, e.NewValue); }));
		#endregion //LabelTextFontFamily

		#region LabelTextFontSize


		/// <summary>
		/// Identifies the LabelTextFontSize dependency property.
		/// </summary>
        public static readonly DependencyProperty LabelTextFontSizeProperty = DependencyProperty.Register("LabelTextFontSize", typeof(double), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontSize, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("LabelTextFontSize", e.OldValue, e.NewValue); }));
		#endregion //LabelTextFontSize

		#region LabelTextFontStretch


		/// <summary>
		/// Identifies the LabelTextFontStretch dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextFontStretchProperty = DependencyProperty.Register("LabelTextFontStretch", typeof(FontStretch), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStretch, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("LabelTextFontStretch", e.OldValue, e.NewValue); }));
		#endregion //LabelTextFontStretch

		#region LabelTextFontStyle


		/// <summary>
		/// Identifies the <see cref="LabelTextFontStyle"/> dependency property.
		/// </summary>
        public static readonly DependencyProperty LabelTextFontStyleProperty = DependencyProperty.Register("LabelTextFontStyle", typeof(FontStyle), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontStyle, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("LabelTextFontStyle", e.OldValue, e.NewValue); }));
		#endregion //LabelTextFontStyle

		#region LabelTextFontWeight


		/// <summary>
		/// Identifies the LabelTextFontWeight dependency property.
		/// </summary>
        public static readonly DependencyProperty LabelTextFontWeightProperty = DependencyProperty.Register("LabelTextFontWeight", typeof(FontWeight), typeof(XamDataLegend), new PropertyMetadata(FontDefaults.DataLegendFontWeight, (DependencyObject s, DependencyPropertyChangedEventArgs e) => { ((XamDataLegend)s).OnPropertyChanged("LabelTextFontWeight", e.OldValue, e.NewValue); }));
		#endregion //LabelTextFontWeight

		#region LayoutMode


		/// <summary>
		/// Identifies the LayoutMode dependency property.
		/// </summary>
		public static readonly DependencyProperty LayoutModeProperty = DependencyProperty.Register("LayoutMode", typeof(DataLegendLayoutMode), typeof(XamDataLegend), new PropertyMetadata(DataLegendLayoutMode.Auto, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("LayoutMode", e.OldValue, e.NewValue); }));
		#endregion //LayoutMode

		#region ContentBackground


		/// <summary>
		/// Identifies the ContentBackground dependency property.
		/// </summary>
        public static readonly DependencyProperty ContentBackgroundProperty = DependencyProperty.Register("ContentBackground", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ContentBackground", e.OldValue, e.NewValue); }));
		#endregion //ContentBackground

		#region ContentBorderBrush


		/// <summary>
		/// Identifies the ContentBorderBrush dependency property.
		/// </summary>
		public static readonly DependencyProperty ContentBorderBrushProperty = DependencyProperty.Register("ContentBorderBrush", typeof(Brush), typeof(XamDataLegend), new PropertyMetadata(null, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ContentBorderBrush", e.OldValue, e.NewValue); }));
		#endregion //ContentBorderBrush

		#region ContentBorderThickness


		/// <summary>
		/// Identifies the ContentBorderThickness dependency property.
		/// </summary>
		public static readonly DependencyProperty ContentBorderThicknessProperty = DependencyProperty.Register("ContentBorderThickness", typeof(double), typeof(XamDataLegend), new PropertyMetadata(double.NaN, (o, e) => { ((XamDataLegend)o).OnPropertyChanged("ContentBorderThickness", e.OldValue, e.NewValue); }));
		#endregion //ContentBorderThickness
		#endregion

    }
}
