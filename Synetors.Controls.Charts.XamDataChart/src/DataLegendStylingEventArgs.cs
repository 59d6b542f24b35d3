using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
#pragma warning disable CS0108, CS0114
    /// <summary>
    /// Provides data the DataLegend.RowStyling event.
    /// </summary>
    /// <remarks>
    /// When the RowStyling event is raised, each row can be customized, such as
    /// visibility, label and colors.
    /// </remarks>
    [XamWidget]
    [SwiftWidget]
    [KotlinWidget]
    [DartWidget]
    [JAVAWidget]
    [UwpWidget]
    [WFWidget]
    public class DataLegendStylingRowEventArgs
	{
		/// <summary>
		/// These are the defaults a RowStyling handler sees if nothing else is assigned: the row
		/// and its badge are shown, and the badge is square. TitleText, TitleTextColor and
		/// GroupName start null.
		/// </summary>
		public DataLegendStylingRowEventArgs()
        {
			this.IsBadgeVisible	= true;
			this.IsRowVisible	= true;
			// -1 lies outside every valid collection index, so it marks args whose series index
			// has not been assigned.
			this.SeriesIndex	= -1;
			// Square is only the starting value; the public setter lets a handler change it.
			this.BadgeShape		= LegendItemBadgeShape.Square;
        }
		/// <summary>
		/// Returns the shape of the badge.
		/// </summary>
		/// <remarks>
		/// This value will match the LegendItemBadgeShape parameter used during Series registration.
		/// Changing this value will change the symbol displayed if <see cref="IsBadgeVisible"/> is True.
		/// </remarks>
		public LegendItemBadgeShape			BadgeShape			{ get; set; }
		/// <summary>
		/// Gets or sets whether the series badge is visible.
		/// </summary>
		public bool							IsBadgeVisible		{ get; set; }
		/// <summary>
		/// Gets or sets whether the entire series row is visible.
		/// </summary>
		public bool							IsRowVisible		{ get; set; }
		/// <summary>
		/// Gets the index of the series in the series collection. This index is based
		/// upon the current order of the Series collection in the Data Chart.
		/// </summary>
		public int							SeriesIndex			{ get; internal set; }
		/// <summary>
		/// Gets the name or label of the series.
		/// </summary>
		public string						SeriesTitle			{ get; internal set; }
		/// <summary>
		/// Gets or sets the name or label of the series.
		/// </summary>
		public string						TitleText			{ get; set; }
        /// <summary>
        /// Gets the name of the DataLegendSeriesGroup the series is assigned to.
        /// </summary>
        /// <remarks>
        /// The series is associated with a DataLegendSeriesGroup via the SeriesGroupName attached
        /// property on a Series. If the series is not associated with a group, then this property
        /// will be null.
        /// </remarks>
        public string                       GroupName           { get; internal set; }
		/// <summary>
		/// Gets the brush to use for the color of the series title.
		/// </summary>
        public Brush                        TitleTextColor      { get; set; }
	}

    /// <summary>
    /// Provides data for the DataLegend.ColumnStyling event.
    /// </summary>
    /// <remarks>
    /// When the ColumnStyling event is raised, each column can be customized, such as
    /// visibility, label and colors.
    /// </remarks>
    [XamWidget]
    [DartWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVAWidget]
    [UwpWidget]
    [WFWidget]
    public class DataLegendStylingColumnEventArgs
	{
		/// <summary>
		/// Gets the index of the column. Value and label columns are at zero index.
		/// </summary>
		public int ColumnIndex { get; internal set; }
		/// <summary>
		/// Gets the index of the series in the series collection. This index is based
		/// upon the current order of the Series collection in the Data Chart.
		/// </summary>
		public int SeriesIndex { get; internal set; }
		/// <summary>
		/// Returns the name or label of the series.
		/// </summary>
		public string SeriesTitle { get; internal set; }
		/// <summary>
		/// Returns the actual value of the column.
		/// </summary>
		public double ValueOriginal { get; internal set; }
		/// <summary>
		/// Returns the value member path of the column.
		/// </summary>
		/// <remarks>
		/// Value member path is the path and name in the underlying data source.
		/// </remarks>
		public string ValueMemberPath {get; internal set; }
		/// <summary>
		/// Returns the label of the value member path as provided to LegendFormattingAppearance.
		/// </summary>
		public string ValueMemberLabel { get; internal set; }
		/// <summary>
		/// Returns the current status of number abbreviation.
		/// </summary>
		public DataAbbreviationMode ValueAbbreviation { get; internal set; }
		/// <summary>
		/// Gets or sets the label for the column.
		/// </summary>
		public string LabelText { get; set; }
		/// <summary>
		/// Gets or sets the units for the column.
		/// </summary>
		/// <remarks>
		/// Based upon the values in a column, the units of measure for
		/// a column may change. For example, a value of 1,023 has no units.
		/// A value if 1,025 may have 'K' for kilo.
		/// </remarks>
		public string UnitsText { get; set; }
		/// <summary>
		/// Gets or sets the value of the column as an abbreviated string.
		/// </summary>
		public string ValueText { get; set; }
		/// <summary>
		/// Gets or sets the brush to use for rendering the label text.
		/// </summary>
		public Brush LabelTextColor { get; set; }
		/// <summary>
		/// Gets or sets the brush to use for rendering the units text.
		/// </summary>
		public Brush UnitsTextColor { get; set; }
		/// <summary>
		/// Gets or sets the brush to use for rendering the value text.
		/// </summary>
		public Brush ValueTextColor { get; set; }
        ///<summary>
        ///Gets the name of the DataLegendSeriesGroup the series is assigned to.
        /// </summary>
        ///<remarks>
        /// The series is associated with a DataLegendSeriesGroup via the SeriesGroupName attached
        /// property on a Series. If the series is not associated with a group, then this property
        /// will be null.
        /// </remarks>
        public string GroupName { get; internal set; }
    }

    ///<summary>
    ///Represents information for a single series group in the DataLegend
    ///</summary>
    ///<remarks>
    ///This class is used only internally during LegendItem creation.
    ///</remarks>
    [Widget]
    [WidgetCreatableNonLeaf]
    public class DataLegendSeriesGroupInfo
    {
        /// <summary>
        /// Initializes an instance of the <see cref="DataLegendSeriesGroupInfo"/> class.
        /// </summary>
        public DataLegendSeriesGroupInfo()
        {
            // Every collection starts empty rather than null, so Series, Details and Columns can
            // be added to without a null check. The setters are internal, so this holds only until
            // other code assigns a different value.
            this.Series = new List<IDataLegendSeries>();
            this.Details = new List<DataLegendSeriesContext>();
            // Columns is keyed by int, so adding a second entry under an existing key with Add
            // throws; the indexer replaces it instead.
            this.Columns = new Dictionary<int, DataLegendColumn>();
            // Key and SeriesOrder are left at their defaults, null and 0. Groups that are never
            // given a SeriesOrder therefore all share order 0.
            this.MaxColumns = 0;
        }

        /// <summary>
        /// Gets and sets the series contained in the group.
        /// </summary>
        internal List<IDataLegendSeries> Series { get; set; }
        /// <summary>
        /// Details is a separate list from Series; nothing here keeps their counts or order in
        /// step.
        /// </summary>
        internal List<DataLegendSeriesContext> Details { get; set; }
        internal Dictionary<int, DataLegendColumn> Columns { get; set; }
        internal string Key { get; set; }
        internal int MaxColumns { get; set; }
        internal int SeriesOrder { get; set; }
    }
}
