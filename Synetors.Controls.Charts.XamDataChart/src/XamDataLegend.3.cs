/*
 * Builds the rows of a chart data legend from per-series values at the cursor: a header row from
 * the axis label, group title rows, one row or a stack of rows per series, and an optional summary
 * row per group. AddSeriesContent and AddSummaryContent read per-column details and the
 * precomputed abbreviations and value texts of a group, then format them through
 * GetAbbreviatedData and ResolveValueFormat. Each row is finished the same way: highlight,
 * margins, then the matching Style…RowFrom call. The row is added to _content only when it is
 * still visible afterwards. The header text is kept in _headerPreviousText between builds, and the
 * value and header formatters are created lazily and reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Synetors;
using Synetors.Controls.Charts.Util;
using System.Runtime.CompilerServices;

#pragma warning disable 108, 114

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A legend that is able to display values of DataChart's series from the cursor position.
	/// </summary>
	public partial class XamDataLegend : System.Windows.Controls.Control, INotifyPropertyChanged, IDataLegend
	{
		/// <summary>
		/// Adds one summary row for a group, with one cell per value column, produced by the
		/// resolved summary calculation. It returns without adding anything when summaries are off,
		/// the group is the implicit "Value Layer" group, or the group has fewer than two series.
		/// For Sum it also returns on mixed or unsupported series families, and when any series
		/// refuses summarization.
		/// </summary>
		private void AddSummaryContent( DataLegendSeriesGroupInfo group )
		{
			// not a supported summary column configuration
			if ((this.SummaryType == DataLegendSummaryType.None))
				return;

			// exclude the implict xValue category group name
			if (group.Key == "Value Layer")
				return;

			// not worth the effort
			if ((group.Series == null) || (group.Series.Count <= 1))
				return;

			// Keyed by column index, so the values from every series in the same column accumulate
			// in one summary column.
			Dictionary<int, DataLegendSummaryColumn> columns = new Dictionary<int, DataLegendSummaryColumn>( );

			// summary rows start with the same number of columns found in the widest
			int widestSummaryColumn = 0;

			// warn the dev early if trying to sneak in a different kind of series
			bool isObdurate = false;

			List<string> seriesFamilies = new List<string>( );

			// group per each column
			foreach (DataLegendSeriesContext details in group.Details)
			{
				// Example: series with 2, 3 and 1 columns give widest 3, so the summary row gets
				// three cells.
				widestSummaryColumn = Math.Max( widestSummaryColumn, details.InternalSeriesDetails.Count );

				// ensure it's only one series type
				if (!seriesFamilies.Contains( details.SeriesFamily ))
					seriesFamilies.Add( details.SeriesFamily );

				// summary calculation will not be the same if we add value axis data
				if (this.SummaryType == DataLegendSummaryType.Sum)
				{
					// For Sum, the method exits as soon as a second distinct family is seen, even
					// before the whole group has been scanned.
					if (seriesFamilies.Count > 1)
						return;
				}

				// value axis data is not always party to category axis data
				if (
					(details.SeriesFamily.Contains( "Geographic" )) ||
					(details.SeriesFamily.Contains( "Scatter" )) ||
					(details.SeriesFamily.Contains( "Shape" )) ||
					(details.SeriesFamily.Contains( "Polar" )) ||
					(details.SeriesFamily.Contains( "Financial" )) ||
					(details.SeriesFamily.Contains( "Indicator" )))
				{
					// This only marks the group; the flag causes an exit later, and only for Sum.
					isObdurate = true;
				}

				// group per sibling
				for (int columnIndex = 0; columnIndex < details.InternalSeriesDetails.Count; columnIndex++)
				{
					DataLegendSeriesValueInfo info = details.InternalSeriesDetails[columnIndex];

					// Every index below the widest series' count gets an entry here, so the later
					// lookup columns[i] for i < widestSummaryColumn cannot miss.
					if (!columns.ContainsKey( columnIndex ))
						columns.Add( columnIndex, new DataLegendSummaryColumn( ) );

					DataLegendSummaryColumn summaryColumn = columns[columnIndex];

					// value info parent properties
					summaryColumn.FormatMinFractions = info.FormatMinFractions;
					// The format flags are overwritten by each series in turn, so the last series
					// holding this column decides them.
					summaryColumn.FormatMaxFractions = info.FormatMaxFractions;
					summaryColumn.FormatAllowCurrency = info.FormatAllowCurrency;
					summaryColumn.FormatAllowPercent = info.FormatAllowPercent;
					summaryColumn.FormatAllowDecimal = info.FormatAllowDecimal;
					summaryColumn.FormatAllowDecimal = info.FormatAllowInteger;
					summaryColumn.FormatAllowAbbreviation = info.FormatAllowAbbreviation;
					summaryColumn.FormatWithSeriesColor = info.FormatWithSeriesColor;

					// value info properties
					summaryColumn.AddValue( info.Value );
					summaryColumn.AddLabel( info.MemberSymbol );
					summaryColumn.AddUnits( info.MemberUnit );
					// Unlike the format flags, the prefixes, suffixes, member path and label come
					// from the first series that supplies a non-empty value.
					if (string.IsNullOrEmpty( summaryColumn.ValueNegativePrefix ))
						summaryColumn.ValueNegativePrefix = info.ValueNegativePrefix;
					if (string.IsNullOrEmpty( summaryColumn.ValueNegativeSuffix ))
						summaryColumn.ValueNegativeSuffix = info.ValueNegativeSuffix;
					if (string.IsNullOrEmpty( summaryColumn.ValuePositivePrefix ))
						summaryColumn.ValuePositivePrefix = info.ValuePositivePrefix;
					if (string.IsNullOrEmpty( summaryColumn.ValuePositiveSuffix ))
						summaryColumn.ValuePositiveSuffix = info.ValuePositiveSuffix;
					if (string.IsNullOrEmpty( summaryColumn.MemberPath ))
						summaryColumn.MemberPath = info.MemberPath;
					if (string.IsNullOrEmpty( summaryColumn.MemberLabel ))
						summaryColumn.MemberLabel = info.MemberLabel;
				}
			}

			// These Sum checks run after all values are gathered, so a rejected group still costs
			// one full pass.
			if (this.SummaryType == DataLegendSummaryType.Sum)
			{
				// value axis data is not always party to category axis data
				if (isObdurate)
					return;

				// eg. refused to work on seriesFamily 2 or more
				if (SeriesAllFamilies.Count > 1)
					return;

				// it's not ugly it's an old c# (pre linq)
				for (int i = 0; i < group.Series.Count; i++)
				{
					// A single series that doesn't support summarization cancels the summary for
					// the whole group.
					if (group.Series[i].IsSummarizationSupported == false)
						return;
				}
			}

			// The strategy supplies the default title and does the per-column math.
			IDataLegendSummaryCalculation calculation = this.ResolveSummaryCalculationStrategy( );

			// single row
			DataLegendRowInfo summaryRow = new DataLegendRowInfo( this.View, true, false, false, -1 );

			// A custom SummaryTitleText wins; otherwise the calculation's own title is used.
			summaryRow.TitleText = this.SummaryTitleText ?? calculation.Title;
			// Summary styling falls back from the summary-specific value, to the general title
			// value, to the row's own default.
			summaryRow.TitleTextColor = this.SummaryTitleTextColor ?? this.TitleTextColor ?? summaryRow.TitleTextColor;
			summaryRow.TitleTextStyle = this.SummaryTitleTextStyle ?? this.TitleTextStyle ?? summaryRow.TitleTextStyle;
			summaryRow.GroupName = group.Key;

			// multi column
			for (int i = 0; i < widestSummaryColumn; i++)
			{
				DataLegendSummaryColumn summaryColumn = columns[i];

				// The raw result can be replaced through OnCalculateColumnSummary before it is
				// formatted.
				DataLegendSummaryResult summaryResult = calculation.Calculate( summaryColumn.SeriesValues, summaryColumn.MemberPath );
				summaryResult = OnCalculateColumnSummary( summaryResult );

				// Under Auto, Shared or Unset the mode is taken from the series' abbreviations for
				// this column; any other mode is kept as set.
				DataAbbreviationMode mode = this.ValueFormatAbbreviation;
				bool useSeriesAbbreviation =
					(mode == DataAbbreviationMode.Auto) ||
					(mode == DataAbbreviationMode.Shared) ||
					(mode == DataAbbreviationMode.Unset);
				// Stays -1 when no abbreviation in the column is valid; GetAbbreviatedData then
				// falls back to the control's fraction settings.
				int widestAbbreviationDigits = -1;

				// find appropriate digit precision or exponent
				foreach (DataAbbreviation one in group.Columns[i].Abbreviations.Values)
				{
					if (one.IsValid( ))
					{
						// Takes the largest PrecisionMax among valid abbreviations, while the mode
						// comes from the last valid one. Example: PrecisionMax 1 and 2 with
						// ValueFormatMinFractions -1 give minDigits = maxDigits = 2.
						widestAbbreviationDigits = Math.Max( widestAbbreviationDigits, one.PrecisionMax );
						if (useSeriesAbbreviation)
							mode = one.Mode;
					}
				}

				// override value specifier with computed
				int minDigits = this.ValueFormatMinFractions >= 0 ? this.ValueFormatMinFractions : widestAbbreviationDigits;
				// Explicit control settings (zero or more) take priority over the digits computed
				// from the series.
				int maxDigits = this.ValueFormatMaxFractions >= 0 ? this.ValueFormatMaxFractions : widestAbbreviationDigits;

				// abbreviate value and symbol
				DataAbbreviation summaryAbbreviation =
					this.GetAbbreviatedData( summaryResult.Value, mode, minDigits, maxDigits );
				// Stored on the abbreviation so that ResolveValueFormat reads them as the base
				// fraction range.
				summaryAbbreviation.PrecisionMin = minDigits;
				summaryAbbreviation.PrecisionMax = maxDigits;
				string valueText = this.ResolveValueFormat( summaryAbbreviation, summaryColumn );

				// single cell
				DataLegendRowCell summaryCell = new DataLegendRowCell( this.View, true, false, false, -1 );
				// The cell index equals its position in the row, which ResolveLabel and
				// ResolveUnit use for lookups into the group.
				summaryCell.Index = summaryRow.Columns.Count;

				// Label precedence, lowest to highest: the resolved column label, SummaryLabelText
				// if non-empty, then a non-null label from the calculation result.
				summaryCell.LabelText = this.ResolveLabel( group, summaryCell.Index, " ", summaryColumn.AllowLabels );
				if (!string.IsNullOrEmpty( this.SummaryLabelText ))
					summaryCell.LabelText = this.SummaryLabelText;
				if (summaryResult.Label != null)
					summaryCell.LabelText = summaryResult.Label;
				// An empty label hides the label part of the cell.
				summaryCell.LabelTextAllowed = !string.IsNullOrEmpty( summaryCell.LabelText );
				summaryCell.LabelTextColor = this.SummaryLabelTextColor ?? this.LabelTextColor ?? summaryCell.LabelTextColor;
				summaryCell.LabelTextStyle = this.SummaryLabelTextStyle ?? this.LabelTextStyle ?? summaryCell.LabelTextStyle;

				summaryCell.ValueText = valueText;
				summaryCell.ValueTextStyle = this.SummaryValueTextStyle ?? this.ValueTextStyle ?? summaryCell.ValueTextStyle;
				// No series colour is passed, so the summary value is coloured by
				// SummaryValueTextColor, else ValueTextColor, else the cell default.
				summaryCell.ValueTextColor = this.ResolveColor( this.SummaryValueTextColor, this.ValueTextColor ?? summaryCell.ValueTextColor );
				summaryCell.ValueOriginal = summaryResult.Value;
				summaryCell.ValueAbbreviation = summaryAbbreviation.Mode;
				summaryCell.ValueMemberPath = summaryColumn.MemberPath;
				summaryCell.ValueMemberLabel = summaryColumn.MemberLabel;

				// A unit is carried over only when the column has exactly one unit; otherwise a
				// single space is passed as the default.
				string seriesUnit = (summaryColumn.SeriesUnits.Length == 1) ? summaryColumn.SeriesUnits [0] : " ";
				// Unit precedence works like the label: resolved unit and abbreviation symbol,
				// then SummaryUnitsText, then a non-null unit from the calculation result.
				summaryCell.UnitsText = this.ResolveUnit( group, summaryCell.Index, seriesUnit, summaryAbbreviation.Symbol, summaryColumn.FormatAllowAbbreviation );
				if (!string.IsNullOrEmpty( this.SummaryUnitsText ))
					summaryCell.UnitsText = this.SummaryUnitsText;
				if (summaryResult.Units != null)
					summaryCell.UnitsText = summaryResult.Units;
				summaryCell.UnitsTextAllowed = !string.IsNullOrEmpty( summaryCell.UnitsText );
				summaryCell.UnitsTextColor = this.SummaryUnitsTextColor ?? this.UnitsTextColor ?? summaryCell.UnitsTextColor;
				summaryCell.UnitsTextStyle = this.SummaryUnitsTextStyle ?? this.UnitsTextStyle ?? summaryCell.UnitsTextStyle;

				summaryRow.Columns.Add( summaryCell );
			}

			// no badge is displayed
			this.StyleSummaryRowFrom( summaryRow );

			// create when visible
			if (summaryRow.IsRowVisible)
			{
				// Unlike the other row kinds, the summary row is styled before highlight and
				// margins are applied. Here the visibility check comes right after styling.
				this.ApplyRowHighlight( summaryRow );
				this.PopulateRowMargins( summaryRow );
				_content.AddRow( summaryRow );
			}
		}

		[SwiftSuppressWidgetMember]
		[KotlinSuppressWidgetMember]
		public double GetAbbreviatedNumber( double number, DataAbbreviationMode mode, int minDigits, int maxDigits )
		{
			// Returns only the scaled number; see GetAbbreviatedData for how defaults are filled
			// in.
			return this.GetAbbreviatedData( number, mode, minDigits, maxDigits ).Number;
		}

		[SwiftSuppressWidgetMember]
		[KotlinSuppressWidgetMember]
		public string GetAbbreviatedSymbol( double number, DataAbbreviationMode mode, int minDigits, int maxDigits )
		{
			// Returns only the abbreviation symbol, for example the suffix that goes with the
			// scaled number.
			return this.GetAbbreviatedData( number, mode, minDigits, maxDigits ).Symbol;
		}

		[SwiftSuppressWidgetMember]
		[KotlinSuppressWidgetMember]
		public string GetAbbreviatedString( double number, DataAbbreviationMode mode, int minDigits, int maxDigits )
		{
			DataAbbreviation it = this.GetAbbreviatedData( number, mode, minDigits, maxDigits );
			// Joins the abbreviation text and its symbol with no separator in between.
			return it.Text + it.Symbol;
		}

		/// <summary>
		/// Normalises its arguments before abbreviating: Unset or Auto modes become
		/// ValueFormatAbbreviation, and negative digit counts become the control's fraction
		/// settings. If those settings are negative too, the negative values are passed on to
		/// DataAbbreviator as they are.
		/// </summary>
		private DataAbbreviation GetAbbreviatedData( double number, DataAbbreviationMode mode, int minDigits, int maxDigits )
		{
			if ((DataAbbreviationMode.Unset == mode) || (DataAbbreviationMode.Auto == mode))
				mode = this.ValueFormatAbbreviation;
			if (maxDigits < 0)
				maxDigits = this.ValueFormatMaxFractions;
			if (minDigits < 0)
				minDigits = this.ValueFormatMinFractions;
			return DataAbbreviator.Abbreviate( number, mode, minDigits, maxDigits );
		}

		private List<DataAbbreviation> Abbreviate( double[] columnValues )
		{
			int minDigits = this.ValueFormatMinFractions;
			int maxDigits = this.ValueFormatMaxFractions;
			DataAbbreviationMode mode = this.ValueFormatAbbreviation;
			// All values are abbreviated together with the same control-wide mode and fraction
			// range.
			return DataAbbreviator.AbbreviateMultiple( columnValues, mode, minDigits, maxDigits );
		}

		/// <summary>
		/// Collects one column's values across the group's series. A negative index gives an empty
		/// list, series with too few columns are skipped, and NaN values are dropped. Example:
		/// column 1 over series with values [5, 7], [3] and [2, NaN] gives [7].
		/// </summary>
		private List<double> GetSeriesValuesAtColumn( DataLegendSeriesGroupInfo group, int columnIndex )
		{
			var gatheredValues = new List<double>( );

			if (columnIndex < 0)
				return gatheredValues;

			for (int seriesIndex = 0; seriesIndex < group.Details.Count; seriesIndex++)
			{
				DataLegendSeriesContext details = group.Details[seriesIndex];

				if (details.InternalSeriesDetails.Count > columnIndex)
				{
					double value = details.InternalSeriesDetails[columnIndex].Value;

					// only add non-NaN values
					if (!double.IsNaN(value))
					{
						gatheredValues.Add(value);
					}
				}
			}

			return gatheredValues;
		}

		private void ApplyRowHighlight( DataLegendRowInfo row )
		{
		}

		/// <summary>
		/// Colour precedence: an explicit column colour first, then the series colour only when
		/// ValueTextUseSeriesColors is on, then the default.
		/// </summary>
		private Brush ResolveColor( Brush columnColor, Brush defaultColor, Brush conditionalColor = null )
		{
			if (columnColor != null)
				return columnColor;
			if (this.ValueTextUseSeriesColors)
			{
				if (conditionalColor != null)
					return conditionalColor;
			}
			return defaultColor;
		}

		/// <summary>
		/// Treats null and empty the same, falling back to defaultString in both cases.
		/// </summary>
		private string ResolveString( string customString, string defaultString )
		{
			return !string.IsNullOrEmpty( customString ) ? customString : defaultString;
		}

		internal BindingFormatter ValueCustomFormatter { get; set; }

		internal BindingFormatter ValueDefaultFormatter { get; set; }

		/// <summary>
		/// Turns an abbreviation into display text. NaN, infinity or a null info give
		/// ValueTextWhenMissingData. A custom formatter, if set, replaces all of the default
		/// formatting, including prefixes and suffixes.
		/// </summary>
		private string ResolveValueFormat( DataAbbreviation abbreviation, DataLegendSeriesValueInfo info )
		{
			double abbreviationNumber = abbreviation.Number;

			// handle NaN
			if ((info == null) ||
				(double.IsNaN( abbreviationNumber )) ||
				(double.IsInfinity( abbreviationNumber )))
			{
				return this.ValueTextWhenMissingData;
			}

			string result;
			// The scaled number is formatted only when this info allows abbreviation; otherwise
			// the original number is used.
			double number = info.FormatAllowAbbreviation ?
				abbreviation.Number : abbreviation.OriginalNumber;
			if (this.ValueCustomFormatter != null)
			{
				result = this.ValueCustomFormatter.Format( number );
				return result;
			}

			DataLegendValueMode format = this.ValueFormatMode;
			// None is treated as Decimal, so a number format style is always in effect.
			if (format == DataLegendValueMode.None)
				format = DataLegendValueMode.Decimal;

			NumberFormatSpecifier spec = new NumberFormatSpecifier( );
			spec.UseGrouping = this.ValueFormatUseGrouping;
			// An empty culture becomes null here, leaving the locale choice to the formatter.
			spec.Locale = ResolveString( this.ValueFormatCulture, null );
			if (info.FormatAllowAbbreviation)
			{
				spec.MinimumFractionDigits = abbreviation.PrecisionMin;
				spec.MaximumFractionDigits = abbreviation.PrecisionMax;

				// A per-series minimum applies only if it is larger than the abbreviation's
				// precision; otherwise a non-negative control setting overrides it.
				if ((info.FormatMinFractions >= 0) &&
					(info.FormatMinFractions > abbreviation.PrecisionMin))
				{
					spec.MinimumFractionDigits = info.FormatMinFractions;
				}
				else if (this.ValueFormatMinFractions >= 0)
				{
					spec.MinimumFractionDigits = this.ValueFormatMinFractions;
				}

				if ((info.FormatMaxFractions >= 0) &&
					(info.FormatMaxFractions > abbreviation.PrecisionMax))
				{
					spec.MaximumFractionDigits = info.FormatMaxFractions;
				}
				else if (this.ValueFormatMaxFractions >= 0)
				{
					spec.MaximumFractionDigits = this.ValueFormatMaxFractions;
				}
			}
			else
			{
				// Without abbreviation the per-series fraction digits are used directly, even when
				// they are negative.
				spec.MinimumFractionDigits = info.FormatMinFractions;
				spec.MaximumFractionDigits = info.FormatMaxFractions;
			}

			// Keeps the range consistent. Example: abbreviation precision 1 and 1, info min 2,
			// info max and control max -1 give min 2 and max 1, so max is raised to 2.
			if (spec.MinimumFractionDigits > spec.MaximumFractionDigits)
				spec.MaximumFractionDigits = spec.MinimumFractionDigits;

			if ((format == DataLegendValueMode.Currency) &&
				(info.FormatAllowCurrency))
			{
				// Currency style needs both the control mode and the per-series permission.
				spec.Style = "currency";
			}

			if (this.ValueDefaultFormatter == null)
				this.ValueDefaultFormatter = new BindingFormatter( );

			// The single formatter is reconfigured on every call, so the last spec set here is the
			// one in effect.
			this.ValueDefaultFormatter.FormatString = "{0}";
			this.ValueDefaultFormatter.FormatSpecifiers =
				new object[] { spec };

			result = this.ValueDefaultFormatter.Format( number );

			// Zero gets no prefix but does get the positive suffix, because the suffix test uses
			// >= 0.
			if (number > 0)
				result = info.ValuePositivePrefix + result;
			else if (number < 0)
				result = info.ValueNegativePrefix + result;

			if (number >= 0)
				result += info.ValuePositiveSuffix;
			else
				result += info.ValueNegativeSuffix;

			return result;
		}

		/// <summary>
		/// Adds a series' rows using the group's precomputed abbreviations and value texts, which
		/// are indexed by column and then by series. Horizontal layout puts every value cell in the
		/// series row. Vertical layout adds a title row and then one single-cell sub-row per value,
		/// with no badge.
		/// </summary>
		private void AddSeriesContent( DataLegendSeriesGroupInfo group, int seriesIndex )
		{
			if (!ValueRowVisible)
				return;

			DataLegendSeriesContext details = group.Details[seriesIndex];
			IDataLegendSeries series = group.Series[seriesIndex];

			string legendItemTitle = series.GetDataLegendSeriesTitle( );
			// Shared by the series row and every vertical sub-row, so they all carry the same
			// values.
			double[] legendValue = details.GetSeriesValues( );

			// handle LayoutMode
			//     Horizontal when there aren't empty rows
			//     Vertical when there aren't empty columns (values and labels are slightly indented)

			DataLegendRowInfo seriesRow = new DataLegendRowInfo( this.View, false, false, false, seriesIndex );
			seriesRow.SeriesValues = legendValue;
			seriesRow.SeriesTitle = legendItemTitle;
			seriesRow.GroupName = group.Key;
			seriesRow.TitleText = legendItemTitle;
			seriesRow.TitleTextColor = this.TitleTextColor ?? seriesRow.TitleTextColor;
			seriesRow.TitleTextStyle = this.TitleTextStyle ?? seriesRow.TitleTextStyle;

			seriesRow.BadgeShape = ResolveSeriesLegendBadgeShape( series );
			seriesRow.BadgeName = series.GetDataLegendBadgeShapeAndMarker( );

			if (this.LayoutMode == DataLegendLayoutMode.Horizontal)
			{
				// all in one row
				for (int columnIndex = 0; columnIndex < details.InternalSeriesDetails.Count; columnIndex++)
				{
					DataLegendSeriesValueInfo seriesValueInfo = details.InternalSeriesDetails[columnIndex];
					// Requires group.Columns to have an entry for every column of this series,
					// each filled for this seriesIndex.
					DataAbbreviation dataAbbreviation = group.Columns[columnIndex].Abbreviations[seriesIndex];
					string dataValueText = group.Columns[columnIndex].ValueTexts[seriesIndex];

					// single cell
					DataLegendRowCell cell = new DataLegendRowCell( this.View, false, false, false, seriesIndex );
					// Equals the column index here, because cells are appended in column order.
					cell.Index = seriesRow.Columns.Count;

					cell.ValueTextStyle = this.ValueTextStyle ?? cell.ValueTextStyle;
					cell.ValueText = dataValueText;
					// The series colour is used only when ValueTextColor is null and
					// ValueTextUseSeriesColors is on.
					cell.ValueTextColor = this.ResolveColor( this.ValueTextColor, cell.ValueTextColor, seriesValueInfo.FormatWithSeriesColor );
					cell.ValueMemberPath = seriesValueInfo.MemberPath;
					cell.ValueMemberLabel = seriesValueInfo.MemberLabel;
					cell.ValueOriginal = seriesValueInfo.Value;
					cell.ValueAbbreviation = dataAbbreviation.Mode;

					cell.UnitsText = this.ResolveUnit( group, cell.Index, seriesValueInfo.MemberUnit, dataAbbreviation.Symbol, seriesValueInfo.FormatAllowAbbreviation );
					cell.UnitsTextAllowed = !string.IsNullOrEmpty( cell.UnitsText );
					cell.UnitsTextColor = this.UnitsTextColor ?? cell.UnitsTextColor;
					cell.UnitsTextStyle = this.UnitsTextStyle ?? cell.UnitsTextStyle;

					// An empty resolved label or unit turns off that part of the cell.
					cell.LabelText = this.ResolveLabel( group, cell.Index, seriesValueInfo.MemberSymbol, seriesValueInfo.AllowLabels );
					cell.LabelTextAllowed = !string.IsNullOrEmpty( cell.LabelText );
					cell.LabelTextColor = this.LabelTextColor ?? cell.LabelTextColor;
					cell.LabelTextStyle = this.LabelTextStyle ?? cell.LabelTextStyle;

					seriesRow.Columns.Add( cell );
				}

				this.ApplyRowHighlight( seriesRow );
				this.PopulateRowMargins( seriesRow );
				this.StyleSeriesRowFrom( seriesRow );

				if (seriesRow.IsRowVisible)
				{
					if (seriesRow.IsBadgeVisible)
					{
						// The resolved shape is written back to the series (unless Automatic)
						// before its badge template and context are read.
						SyncLegendBadgeShape(series, seriesRow.BadgeShape);

						DataTemplate dataTemplate = this.ResolveSeriesLegendBadge( series );
						object dataContext = this.ResolveSeriesLegendBadgeContext( series );
						seriesRow.BadgeTemplate = dataTemplate;
						seriesRow.BadgeContext = dataContext;
					}
					_content.AddRow( seriesRow );
				}
			}
			else if (this.LayoutMode == DataLegendLayoutMode.Vertical)
			{
				// In vertical layout the title row has no cells, so the loop over cells in
				// PopulateRowMargins has nothing to do for it.
				this.ApplyRowHighlight( seriesRow );
				this.PopulateRowMargins( seriesRow );
				this.StyleSeriesRowFrom( seriesRow );

				if (seriesRow.IsRowVisible)
				{
					if (seriesRow.IsBadgeVisible)
					{
						SyncLegendBadgeShape(series, seriesRow.BadgeShape);

						DataTemplate dataTemplate = this.ResolveSeriesLegendBadge( series );
						object dataContext = this.ResolveSeriesLegendBadgeContext( series );
						seriesRow.BadgeTemplate = dataTemplate;
						seriesRow.BadgeContext = dataContext;
					}
					_content.AddRow( seriesRow );
				}

				// each in it's own row
				for (int columnIndex = 0; columnIndex < details.InternalSeriesDetails.Count; columnIndex++)
				{
					DataLegendSeriesValueInfo seriesValueInfo = details.InternalSeriesDetails[columnIndex];
					DataAbbreviation dataAbbreviation = group.Columns[columnIndex].Abbreviations[seriesIndex];
					string dataValueText = group.Columns[columnIndex].ValueTexts[seriesIndex];

					// single cell
					DataLegendRowCell cell = new DataLegendRowCell( this.View, false, false, false, seriesIndex );
					// Each sub-row holds a single cell, so the index is the column index, not the
					// position in the row.
					cell.Index = columnIndex;

					cell.ValueTextStyle = this.ValueTextStyle ?? cell.ValueTextStyle;
					cell.ValueText = dataValueText;
					cell.ValueTextColor = this.ResolveColor( this.ValueTextColor, cell.ValueTextColor, seriesValueInfo.FormatWithSeriesColor );
					cell.ValueMemberPath = seriesValueInfo.MemberPath;
					cell.ValueMemberLabel = seriesValueInfo.MemberLabel;
					cell.ValueOriginal = seriesValueInfo.Value;
					cell.ValueAbbreviation = dataAbbreviation.Mode;

					cell.UnitsText = this.ResolveUnit( group, cell.Index, seriesValueInfo.MemberUnit, dataAbbreviation.Symbol, seriesValueInfo.FormatAllowAbbreviation );
					cell.UnitsTextAllowed = !string.IsNullOrEmpty( cell.UnitsText );
					cell.UnitsTextColor = this.UnitsTextColor ?? cell.UnitsTextColor;
					cell.UnitsTextStyle = this.UnitsTextStyle ?? cell.UnitsTextStyle;

					cell.LabelText = this.ResolveLabel( group, cell.Index, seriesValueInfo.MemberSymbol, seriesValueInfo.AllowLabels );
					cell.LabelTextAllowed = !string.IsNullOrEmpty( cell.LabelText );
					cell.LabelTextColor = this.LabelTextColor ?? cell.LabelTextColor;
					cell.LabelTextStyle = this.LabelTextStyle ?? cell.LabelTextStyle;

					var subRow = new DataLegendRowInfo( this.View, false, false, false, seriesIndex );
					subRow.SeriesValues = legendValue;
					subRow.GroupName = group.Key;
					subRow.IsVerticalRow = true;
					// Sub-rows always hide their badge, so only the title row above shows one.
					subRow.IsBadgeVisible = false;
					subRow.BadgeShape = LegendItemBadgeShape.Hidden;
					subRow.Columns.Add( cell );

					this.ApplyRowHighlight( subRow );
					this.PopulateRowMargins( subRow );
					this.StyleSeriesRowFrom( subRow );

					// Each sub-row is checked on its own, so hiding the title row does not hide
					// its value rows.
					if (subRow.IsRowVisible)
					{
						_content.AddRow( subRow );
					}
				}
			}
		}

		private object ResolveSeriesLegendBadgeContext( IDataLegendSeries series )
		{
			// For item-wise colouring the series is first queried at the cursor position, and only
			// then is its badge context read.
			if( series.IsColoredItemwise )
			{
				series.GetDataLegendBadgeContextAtPosition( ActualCursorPositionX, ActualCursorPositionY );
				return series.GetDataLegendBadgeContext( );
			}
			return series.GetDataLegendBadgeContext( );
		}

		private LegendItemBadgeShape ResolveSeriesLegendBadgeShape( IDataLegendSeries series )
		{
			// Any explicit legend-wide shape overrides the series' own shape; only Automatic
			// defers to the series.
			if( this.BadgeShape != LegendItemBadgeShape.Automatic )
				return this.BadgeShape;
			return series.LegendItemBadgeShape;
		}

		private void SyncLegendBadgeShape( IDataLegendSeries series, LegendItemBadgeShape badgeShape )
		{
			// Automatic is never pushed to the series, and an equal shape is not assigned again.
			if( badgeShape == LegendItemBadgeShape.Automatic )
				return;
			if (series.LegendItemBadgeShape != badgeShape)
			{
				series.LegendItemBadgeShape = badgeShape;
			}
		}

		private bool HasCursorPosition( )
		{
			// Both coordinates must be set; NaN in either means there is no cursor.
			return !double.IsNaN( this.ActualCursorPositionX ) && !double.IsNaN( this.ActualCursorPositionY );
		}

		private DataTemplate ResolveSeriesLegendBadge( IDataLegendSeries series )
		{
			return series.GetDataLegendBadge( );
		}

		/// <summary>
		/// Adds the header row for the target series unless header rows are off. When no text can
		/// be resolved it reuses the last header, and it adds nothing when the text is empty.
		/// </summary>
		private void AddAxisHeader( IDataLegendSeries[] targetSeries, string groupName )
		{
			if (!this.HeaderRowVisible)
				return;

			string headerText = this.ResolveHeaderText( targetSeries );

			// keep the last known header when none could be resolved
			if (headerText == null)
				headerText = _headerPreviousText;
			else
				_headerPreviousText = headerText;

			if (string.IsNullOrEmpty( headerText ))
				return;

			// In the constructor arguments here the header flag is the true one; summary, group
			// and series rows differ only in these flags.
			DataLegendRowInfo headerRow = new DataLegendRowInfo( this.View, false, true, false, -1 );
			headerRow.TitleText = headerText;
			headerRow.TitleTextColor = this.HeaderTextColor ?? headerRow.TitleTextColor;
			headerRow.TitleTextStyle = this.HeaderTextStyle ?? headerRow.TitleTextStyle;
			headerRow.GroupName = groupName;

			this.ApplyRowHighlight( headerRow );
			this.PopulateRowMargins( headerRow );
			this.StyleHeaderRowFrom( headerRow );

			if (headerRow.IsRowVisible)
			{
				_content.AddRow( headerRow );
			}
		}

		/// <summary>
		/// Adds a title row for a named group; an empty or null name produces nothing.
		/// </summary>
		private void AddGroupRow(String groupName)
		{
			if (string.IsNullOrEmpty(groupName))
				return;

			var headerRow = new DataLegendRowInfo(this.View, false, false, true, -1);
			headerRow.TitleText = groupName;
			headerRow.TitleTextColor = this.GroupTextColor ?? headerRow.TitleTextColor;
			headerRow.TitleTextStyle = this.GroupTextStyle ?? headerRow.TitleTextStyle;
			headerRow.GroupName = groupName;

			this.ApplyRowHighlight(headerRow);
			this.PopulateRowMargins(headerRow);
			this.StyleGroupRowFrom(headerRow);

			if (headerRow.IsRowVisible)
			{
				_content.AddRow(headerRow);
			}
		}

		/// <summary>
		/// Replaces any negative side with 0 and keeps the rest. Example: (-5, 2, 3, -1) for left,
		/// top, right and bottom gives (0, 2, 3, 0).
		/// </summary>
		private Thickness Validate( Thickness margin )
		{
			Thickness zero = new Thickness( 0 );

			if (margin.Top >= 0)
				zero.Top = margin.Top;
			if (margin.Bottom >= 0)
				zero.Bottom = margin.Bottom;
			if (margin.Left >= 0)
				zero.Left = margin.Left;
			if (margin.Right >= 0)
				zero.Right = margin.Right;

			return zero;
		}

		/// <summary>
		/// Copies the validated margins for the row kind; summary rows take the final else branch.
		/// Every cell gets the value, units and label margins.
		/// </summary>
		private void PopulateRowMargins( DataLegendRowInfo row )
		{
			if (row.IsSeriesRow)
			{
				row.TitleTextMargin = this.Validate( this.TitleTextMargin );
				row.RowMargin = this.Validate( this.ValueRowMargin );
			}
			else if (row.IsHeaderRow)
			{
				row.TitleTextMargin = this.Validate( this.HeaderTextMargin );
				row.RowMargin = this.Validate( this.HeaderRowMargin );
			}
			else if (row.IsGroupRow)
            {
            	row.TitleTextMargin = this.Validate(this.GroupTextMargin);
            	row.RowMargin = this.Validate(this.GroupRowMargin);
            }
			else
			{
				row.TitleTextMargin = this.Validate( this.SummaryTitleTextMargin );
				row.RowMargin = this.Validate( this.SummaryRowMargin );
			}

			foreach (DataLegendRowCell cell in row.Columns)
			{
				cell.ValueTextMargin = this.Validate( this.ValueTextMargin );
				cell.UnitsTextMargin = this.Validate( this.UnitsTextMargin );

				// margin adjustment intended to work in legend mode recognition mode,
				// but ... once the LabelTextMargin is touched by the user, it's ignored.
				if ((this.LayoutMode == DataLegendLayoutMode.Vertical) && (!this.IsUserSetLabelTextMargin))
				{
					cell.LabelTextMargin = this.Validate( new Thickness( 0, 0, 20, 0 ) );
				}
				else
					cell.LabelTextMargin = this.Validate( this.LabelTextMargin );
			}

			if (row.IsSeriesRow)
			{
				row.BadgeMargin = this.Validate( this.BadgeMargin );
				// Series rows always get a 20 by 15 badge, whatever their content.
				row.BadgeSize = new Size( 20, 15 );
			}
		}

		/// <summary>
		/// A non-null HeaderText wins, even when it is empty; otherwise the label is taken from the
		/// axes at the cursor. Trace: with no cursor every label is null, so the result is null.
		/// When the labels agree, that label is returned. When they disagree, the first non-null
		/// label is returned unless it is empty, in which case the result is null.
		/// </summary>
		private string ResolveHeaderText( IDataLegendSeries[] allSeries )
		{
			// end user override
			if( this.HeaderText != null )
				return this.HeaderText;

			// generated from axes
			bool isConsistant = true;
			string axisLabelPrevious = null;
			for (int i = 0; i < allSeries.Length; i++)
			{
				IDataLegendSeries series = allSeries [i];
				string axisLabel = this.ResolveAxisLabel( series );

				if (axisLabel != null)
				{
					if (axisLabelPrevious == null)
						axisLabelPrevious = axisLabel;
					else if (!axisLabelPrevious.Equals( axisLabel ))
					{
						isConsistant = false;
						break;
					}
				}
			}

			if (isConsistant || !string.IsNullOrEmpty( axisLabelPrevious ))
			{
				return axisLabelPrevious;
			}

			return null;
		}

		/// <summary>
		/// Returns null when there is no cursor, and "" when there is a cursor but the series gives
		/// no label. DateTime labels go through ResolveHeaderFormat; any other object uses its
		/// ToString.
		/// </summary>
		private string ResolveAxisLabel( IDataLegendSeries series )
		{
			if (this.HasCursorPosition())
			{
				object axisLabel = series.GetDataLegendAxisLabelFromCursorPosition( (double)this.ActualCursorPositionX, (double)this.ActualCursorPositionY );

				if (axisLabel is DateTime)
				{
					DateTime csLocalDT = (DateTime)axisLabel;
					axisLabel = this.ResolveHeaderFormat( csLocalDT );
				}

				if (axisLabel != null)
				{
					return axisLabel.ToString();
				}

				return "";
			}

			return null;
		}

		internal BindingFormatter HeaderCustomFormatter { get; set; }

		internal BindingFormatter HeaderDefaultFormatter { get; set; }

		/// <summary>
		/// A custom formatter takes over completely. Otherwise the header formatter gets date and
		/// time styles built from HeaderFormatDate and HeaderFormatTime.
		/// </summary>
		private string ResolveHeaderFormat( DateTime dateTime )
		{
			if (this.HeaderCustomFormatter != null)
			{
				return this.HeaderCustomFormatter.Format( dateTime );
			}

			var spec = new Synetors.Controls.DateTimeFormatSpecifier( );

			// These start values are replaced by any recognised mode below, because Auto is first
			// mapped to ShortStyle.
			spec.DateStyle = "short";
			spec.TimeStyle = "full";

			// handle date format
			var date = this.HeaderFormatDate;
			if( date == DataLegendHeaderDateMode.Auto )
				date = DataLegendHeaderDateMode.ShortStyle;
			if( date == DataLegendHeaderDateMode.MediumStyle )
				spec.DateStyle = "medium";
			if( date == DataLegendHeaderDateMode.ShortStyle )
				spec.DateStyle = "short";
			if( date == DataLegendHeaderDateMode.FullStyle )
				spec.DateStyle = "full";
			if( date == DataLegendHeaderDateMode.LongStyle )
				spec.DateStyle = "long";
			if( date == DataLegendHeaderDateMode.None )
				spec.DateStyle = null;


			// handle time format
			DataLegendHeaderTimeMode time = this.HeaderFormatTime;
			if( time == DataLegendHeaderTimeMode.Auto )
				time = DataLegendHeaderTimeMode.ShortStyle;
			if( time == DataLegendHeaderTimeMode.MediumStyle )
				spec.TimeStyle = "medium";
			if( time == DataLegendHeaderTimeMode.ShortStyle )
				spec.TimeStyle = "short";
			if( time == DataLegendHeaderTimeMode.FullStyle )
				spec.TimeStyle = "full";
			if( time == DataLegendHeaderTimeMode.LongStyle )
				spec.TimeStyle = "long";
			if( time == DataLegendHeaderTimeMode.None )
				spec.TimeStyle = null;

			// The header locale falls back to "en-US" when the culture is empty, whereas value
			// formatting falls back to null.
			spec.Locale = this.ResolveString( this.HeaderFormatCulture, "en-US" );


			if (this.HeaderDefaultFormatter == null)
				this.HeaderDefaultFormatter = new BindingFormatter( );

			// Reconfigured on each call, like the value formatter.
			this.HeaderDefaultFormatter.FormatString = "{0}";
			this.HeaderDefaultFormatter.FormatSpecifiers = new object[] { spec };

			return this.HeaderDefaultFormatter.Format( dateTime );
		}


		private void ClearContent( )
		{
			// Has no effect before _content exists.
			if (_content != null)
				_content.Clear( );
		}
	}
}
