/*
 * Builds and draws the data legend from the series of the target chart at the current cursor
 * position. DoRefresh calls UpdateContent, which filters, sorts and groups the series, computes
 * each group's value columns with shared abbreviations, generates rows into _content, decides on
 * badges and runs CalculateLayout. CalculateLayout measures every row, takes per-column maxima
 * across rows and stacks the rows through DetermineBounds, so columns line up from row to row.
 * RenderContent then walks the rows, hands out pooled text blocks and badges from View, and sets
 * each pool's Count to the number used. The methods share _seriesGroups, _seriesGroupsOrder,
 * _content and ActualBadgesVisible, so they must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.ComponentModel;
using Synetors.Controls.Charts.Util;
using System.Runtime.CompilerServices;
using Synetors;
using System.Windows.Threading;
using Synetors.Controls.Charts;
using Synetors.Utilities;

namespace Synetors.Controls.Charts
{
	public partial class XamDataLegend : System.Windows.Controls.Control, INotifyPropertyChanged, IDataLegend
	{
		#region Methods

		#region Internal

		private void UpdateContent()
		{
			// Content is cleared before the early return, so a detached target or a missing cursor
			// leaves an empty legend rather than stale rows.
			this.ClearContent();

			if (this.ActualTarget == null ||
				this.ActualTarget.IsDetached ||
				!this.HasCursorPosition() )
			{
				return;
			}

			IDataLegendSeries[] newSeries = this.ActualTarget.GetDataLegendSeries();

			this.FilterAndGroupSeries(newSeries);

			this.AddAxisHeader(newSeries, "");

			// Families are gathered over all groups in this first pass, before any group's content
			// is generated in the second loop below. A family is added once, and families whose
			// name contains "Highlight", "Overlay" or "Value Layer" are left out.
			SeriesAllFamilies = new List<string>();

			foreach (string key in this._seriesGroupsOrder)
			{
				DataLegendSeriesGroupInfo group = this._seriesGroups[key];

				this.GenerateDetails(group);

				foreach (DataLegendSeriesContext series in group.Details)
				{
					// don't add highlight family of series

					if (!SeriesAllFamilies.Contains(series.SeriesFamily) && !series.SeriesFamily.Contains("Highlight") && !series.SeriesFamily.Contains("Overlay") && !series.SeriesFamily.Contains("Value Layer"))
						SeriesAllFamilies.Add(series.SeriesFamily);
				}
			}

			foreach (string key in this._seriesGroupsOrder)
			{
				DataLegendSeriesGroupInfo group = this._seriesGroups[key];

				if (group.Series.Count > 0)
					this.GenerateContent(group);
			}

			// This must run after all content rows exist and before CalculateLayout, because
			// DetermineBounds reads ActualBadgesVisible to decide whether rows reserve badge
			// space.
			this.ActualBadgesVisible = this.ShouldRenderAllBadges();

			this.CalculateLayout(this._content);
		}

		/// <summary>
		/// Rebuilds _seriesGroups and _seriesGroupsOrder from scratch. Kept series are bucketed by
		/// their sort position, the buckets are flattened in ascending key order, and groups are
		/// created in order of first appearance in that sorted list.
		/// </summary>
		private void FilterAndGroupSeries(IDataLegendSeries[] newSeries)
		{
			Dictionary<int, List<IDataLegendSeries>> sortedToIndex = new Dictionary<int, List<IDataLegendSeries>>();

			for (int i = 0; i < newSeries.Length; i++)
			{
				//This allows series to be included/excluded in the legend.
				if (this.IsEmbeddedInDataTooltip
					|| newSeries[i].LegendItemVisibility == Visibility.Visible)
				{
					string title = newSeries[i].Title == null ? null : newSeries[i].Title.ToString();
					bool includeSeries = false;
					bool excludeSeries = false;

					// With no include list every series is included. Otherwise a match on any of
					// the listed keys is enough, and the title goes through ContainsNonNull
					// because it may be null.
					includeSeries =this._seriesNamesToInclude == null ||
						this._seriesNamesToInclude.ContainsKey(newSeries[i].DataLegendKey) ||
						this._seriesNamesToInclude.ContainsKey(newSeries[i].ParentKey) ||
						this._seriesNamesToInclude.ContainsKey(newSeries[i].ParentTitle) ||
						this._seriesNamesToInclude.ContainsKey(newSeries[i].Index.ToString()) ||
						this._seriesNamesToInclude.ContainsKey(newSeries[i].Group) ||
						this.ContainsNonNull(this._seriesNamesToInclude, title);

					excludeSeries = this._seriesNamesToExclude != null &&
						(this._seriesNamesToExclude.ContainsKey(newSeries[i].DataLegendKey) ||
						this._seriesNamesToExclude.ContainsKey(newSeries[i].ParentKey) ||
						this._seriesNamesToExclude.ContainsKey(newSeries[i].ParentTitle) ||
						this._seriesNamesToExclude.ContainsKey(newSeries[i].Index.ToString()) ||
						this._seriesNamesToExclude.ContainsKey(newSeries[i].Group) ||
						this.ContainsNonNull(this._seriesNamesToExclude, title));

					// Exclusion wins over inclusion: a series named in both lists is dropped.
					if (includeSeries && !excludeSeries)
					{
						int filteredIndex = this.GetFilteredSeriesIndex(newSeries[i]);

						// Several series can share one position, for example when an include map
						// gives no position for them and they fall back to their own Index. A list
						// per key keeps all of them, in input order.
						if (!sortedToIndex.ContainsKey(filteredIndex))
							sortedToIndex.Add(filteredIndex, new List<IDataLegendSeries>());

						sortedToIndex[filteredIndex].Add(newSeries[i]);
					}
				}
			}

			List<int> sortedKeys = new List<int>(sortedToIndex.Keys);
			sortedKeys.Sort();

			List<IDataLegendSeries> resortedNewSeries = new List<IDataLegendSeries>();
			foreach (int key in sortedKeys)
			{
				foreach (IDataLegendSeries resortedNewSeriesTemp in sortedToIndex[key])
					resortedNewSeries.Add(resortedNewSeriesTemp);
			}

			this._seriesGroups = new Dictionary<string, DataLegendSeriesGroupInfo>();
			this._seriesGroupsOrder = new List<string>();

			foreach (IDataLegendSeries series in resortedNewSeries)
			{
				string group = series.Group;

				if (!this._seriesGroups.ContainsKey(group))
				{
					this._seriesGroupsOrder.Add(group);
					// Group membership preserves the sorted order, so a group's Series list is
					// already in display order.
					this._seriesGroups.Add(group, new DataLegendSeriesGroupInfo { Key = group });
				}

				//if the  -IncludeSeriesNames parameter has been provided series should be sorted meaning they are already sorted in the resortedNewSeries
				this._seriesGroups[group].Series.Add(series);
			}
		}

		/// <summary>
		/// Returns the position a series gets in the include map, or its own Index. The lookup
		/// order is DataLegendKey, then Index as text, then title. For example, with the map
		/// {"Close":0,"Open":1}, a series keyed "Open" with Index 0 sorts at 1, after "Close".
		/// Matches on ParentKey, ParentTitle or Group include a series but give it no position, so
		/// it keeps its Index.
		/// </summary>
		private int GetFilteredSeriesIndex(IDataLegendSeries series)
		{
			if (_seriesNamesToInclude == null)
				return series.Index;

			string legendKey = series.DataLegendKey;

			if (this._seriesNamesToInclude.ContainsKey(legendKey))
				return this._seriesNamesToInclude[legendKey];

			string index = series.Index.ToString();

			if (this._seriesNamesToInclude.ContainsKey(index))
				return this._seriesNamesToInclude[index];

			string title = series.Title == null ? null : series.Title.ToString();
			if (this.ContainsNonNull(this._seriesNamesToInclude, title))
				return this._seriesNamesToInclude[title];

			return series.Index;
		}


		[Weak]
		internal void DoRefresh()
		{
			// The queued flag is cleared first, so a refresh requested during this update can
			// queue again.
			this._refreshQueued = false;
			if (!this.View.IsValid)
				return;

			// Sizes before and after the update are compared so the view is told about a new
			// desired size only when the content actually grew or shrank.
			Size oldSize = new Size(0, 0);
			if (this._content != null)
				oldSize = new Size(this._content.Width, this._content.Height);

			this.UpdateContent();

			Size size = new Size(0, 0);
			if (this._content != null)
				size = new Size(this._content.Width, this._content.Height);

			if (!oldSize.Equals(size))
				this.View.DesiredSizeChanged(size.Width, size.Height);

			this.RenderContent(false);
		}

		private void Log(string message_)
		{
		}


		/// <summary>
		/// Each RenderRow call takes elements from the View pools by post-incrementing the counters
		/// in context. Setting each pool's Count afterwards makes it match exactly what this pass
		/// used. skipFinish lets a caller refresh the elements without the final FinishRender step.
		/// </summary>
		private void RenderContent(bool skipFinish)
		{
			DataLegendRenderContext context = new DataLegendRenderContext();

			for (int i = 0; i < this._content.Rows.Count; i++)
			{
				DataLegendRowInfo row = this._content.Rows[i];
				this.RenderRow(row, context);
			}

			this.View.LegendBadges.Count = context.LegendBadgeCount;
			this.View.TitleTextBlocks.Count = context.TitleTextCount;
			this.View.ValueTextBlocks.Count = context.ValueTextCount;
			this.View.UnitsTextBlocks.Count = context.UnitsTextCount;
			this.View.LabelTextBlocks.Count = context.LabelTextCount;

			if (!skipFinish)
				this.View.FinishRender(_content);

		}


		private void RenderRow(DataLegendRowInfo row, DataLegendRenderContext context)
		{
			this.View.StartRenderRow();

			//Render LegendBadge
			if (row.BadgeSize.Width > 0)
			{
				if (row.BadgeSize.Height > 0)
				{

					if (!row.IsHeaderRow && !row.IsSummaryRow && !row.IsGroupRow && row.IsBadgeVisible)
					{
						ContentControl badge = this.View.LegendBadges[context.LegendBadgeCount++];
						this.RenderLegendBadge(badge, row, context);
					}
				}
			}

			bool showTitleText = !string.IsNullOrEmpty(row.TitleText);

			//Render TitleText
			if (!row.TitleTextBounds.IsEmpty && row.TitleTextBounds.Width > 0 && showTitleText)
			{
				if (row.TitleTextBounds.Height > 0)
				{
					TextBlock txtBlock = this.View.TitleTextBlocks[context.TitleTextCount ++];
					this.RenderText(txtBlock, row.TitleText, 
						row.TitleTextColor, row.TitleTextStyle, row.TitleTextBounds);
				}
			}

			//Render ValueText
			foreach (DataLegendRowCell column in row.Columns)
			{
				// render value text
				if (!column.ValueTextBounds.IsEmpty && column.ValueTextPlotable())
				{
					TextBlock txtBlock = this.View.ValueTextBlocks[ context.ValueTextCount ++];
					this.RenderText(txtBlock, column.ValueText, column.ValueTextColor, 
						column.ValueTextStyle, column.ValueTextBounds);
				}
				
				// render units text
				if (!column.UnitsTextBounds.IsEmpty && column.UnitsTextPlotable() && column.UnitsTextAllowed)
				{
					TextBlock txtBlock = this.View.UnitsTextBlocks[context.UnitsTextCount ++];
					this.RenderText(txtBlock, column.UnitsText, column.UnitsTextColor, 
						column.UnitsTextStyle, column.UnitsTextBounds);
				}

				// render label text
				if (!column.LabelTextBounds.IsEmpty && column.LabelTextPlotable() && column.LabelTextAllowed)
				{
					TextBlock txtBlock = this.View.LabelTextBlocks[context.LabelTextCount++];
					this.RenderText(txtBlock, column.LabelText, column.LabelTextColor, 
						column.LabelTextStyle, column.LabelTextBounds);
				}
			}

			this.View.EndRenderRow();
		}

		private void RenderText(System.Windows.Controls.TextBlock txtBlock, string text, 
			Brush txtColor, FontInfo txtFont, Rect txtBounds)
		{
			// Only the Text, position, font, metrics and Foreground of a pooled block are set, so
			// a reused block carries no other per-row state from here.
			txtBlock.Text = text;
			this.View.SetPosition(txtBlock, txtBounds.Left, txtBounds.Top);
			this.View.EnsureFont(txtBlock, txtFont);
			this.View.EnsureMetrics(txtBlock, txtFont);
			txtBlock.Foreground = txtColor;

		}

		private void RenderLegendBadge(ContentControl badge, DataLegendRowInfo row, 
			DataLegendRenderContext context2)
		{
			badge.ContentTemplate = row.BadgeTemplate;
			badge.Content = row.BadgeContext;
			badge.Width = row.BadgeSize.Width;
			badge.Height = row.BadgeSize.Height;
			// Position is applied only for non-empty bounds with finite Top and Left. Otherwise
			// the badge keeps whatever position it had.
			if (!row.BadgeBounds.IsEmpty)
			{
				if (!double.IsInfinity(row.BadgeBounds.Top))
					if (!double.IsInfinity(row.BadgeBounds.Left))
						View.SetPosition(badge,row.BadgeBounds.Left, row.BadgeBounds.Top);
			}
		}
		/// <summary>
		/// A null key returns false instead of being passed to Dictionary.ContainsKey, which throws
		/// ArgumentNullException on null.
		/// </summary>
		private bool ContainsNonNull(Dictionary<string, int> dictionary, string key)
		{
			if (key == null)
				return false;

			return dictionary.ContainsKey(key);
		}

		/// <summary>
		/// Rebuilds the group's value columns for the cursor position. First each series' details
		/// are filtered and spread into columns keyed by their position among the kept values. Then
		/// each column's values are abbreviated together, so all series in one column share a
		/// consistent scale.
		/// </summary>
		private void GenerateDetails(DataLegendSeriesGroupInfo group)
		{
			group.Columns.Clear();
			group.Details.Clear();
			group.MaxColumns = 0;

			for (int i = 0; i < group.Series.Count; i++)
			{
				IDataLegendSeries series = group.Series[i];
				// seriesIndex is the position within this group, not the series' global Index. The
				// per-column dictionaries are keyed by it.
				int seriesIndex = i;

				double resolvedWorldPositionX = series.GetDataLegendResolvedWorldPositionX(this.ActualCursorPositionX);
				double resolvedWorldPositionY = series.GetDataLegendResolvedWorldPositionY(this.ActualCursorPositionY);
				DataLegendSeriesContext dataLegendSeriesContext =
					series.GetDataLegendSeriesContextAt(resolvedWorldPositionX, resolvedWorldPositionY) as DataLegendSeriesContext;

				// A series that gives no DataLegendSeriesContext at this position adds no details
				// and no column entries.
				if (dataLegendSeriesContext != null)
				{
					List<DataLegendSeriesValueInfo> filteredValues = new List<DataLegendSeriesValueInfo>();

					for (int j = 0; j < dataLegendSeriesContext.InternalSeriesDetails.Count; j++)
					{
						DataLegendSeriesValueInfo detail = dataLegendSeriesContext.InternalSeriesDetails[j];

						// The key "ALL" in a column list matches every value. Member path, label
						// and symbol are each checked, and nulls are skipped by ContainsNonNull.
						bool includeValue = _seriesColumnsToInclude == null ||
							this.ContainsNonNull(_seriesColumnsToInclude, detail.MemberPath) ||
							this.ContainsNonNull(_seriesColumnsToInclude, detail.MemberLabel) ||
							this.ContainsNonNull(_seriesColumnsToInclude, detail.MemberSymbol) ||
							ContainsNonNull(_seriesColumnsToInclude, "ALL");

						bool excludeValue = _seriesColumnsToExclude != null && 
							(this.ContainsNonNull(_seriesColumnsToExclude, detail.MemberPath) ||
							this.ContainsNonNull(_seriesColumnsToExclude, detail.MemberLabel) ||
							this.ContainsNonNull(_seriesColumnsToExclude, detail.MemberSymbol) ||
							ContainsNonNull(_seriesColumnsToExclude, "ALL"));

						// Values marked exclude-by-default are hidden only when neither column
						// list is set. Any explicit list overrides that default.
						bool excludeByDefault = _seriesColumnsToInclude == null &&
							_seriesColumnsToExclude == null &&
							detail.IsExcludeByDefault;

						if (includeValue && !excludeValue && !excludeByDefault)
						{
							// init the index to the number of filtered values we already have
							// we want the value index to account for columns that are excluded in the legend 
							detail.Index = filteredValues.Count;
							filteredValues.Add(detail);

							if (!group.Columns.ContainsKey(detail.Index))
								group.Columns.Add(detail.Index, new DataLegendColumn());

							group.Columns[detail.Index].Index = detail.Index;
							group.Columns[detail.Index].Units.Populate(seriesIndex, detail.MemberUnit);
							group.Columns[detail.Index].Labels.Populate(seriesIndex, detail.MemberSymbol);
							group.Columns[detail.Index].Values.Populate(seriesIndex, detail.Value);
							group.Columns[detail.Index].Series.Populate(seriesIndex, detail);
							group.Columns[detail.Index].SeriesIndexes.Add(seriesIndex);
						}
					}

					// The context's details are replaced by the filtered list, so later steps and
					// the family check in UpdateContent see only kept values.
					dataLegendSeriesContext.InternalSeriesDetails = filteredValues;
					group.Details.Add(dataLegendSeriesContext);
					// MaxColumns is the largest number of kept values of any series in the group.
					// ResolveLabel uses it to decide whether labels are worth showing.
					group.MaxColumns = Math.Max(group.MaxColumns, dataLegendSeriesContext.InternalSeriesDetails.Count);
				}
			}

			foreach (DataLegendColumn column in group.Columns.Values)
			{
				column.ValueTexts.Clear();
				column.Abbreviations.Clear();

				// Values are taken in SeriesIndexes order, and the i-th abbreviation is matched
				// back to SeriesIndexes[i] below.
				double[] values = column.Values.ToArray(column.SeriesIndexes);
				List<DataAbbreviation> aList = this.Abbreviate(values);

				for (int i = 0; i < aList.Count; i++)
				{
					DataAbbreviation abbreviation = aList[i];
					int seriesIndex = column.SeriesIndexes[i];

					column.Abbreviations.Populate(seriesIndex, abbreviation);

					DataLegendSeriesValueInfo detail = column.Series[seriesIndex];

					//What format should we used for the current value.
					string seriesFormat = this.ResolveValueFormat(abbreviation, detail);

					column.ValueTexts.Populate(seriesIndex, seriesFormat);

					// HasAbbreviation turns on when any value in the column gets a symbol.
					// ResolveUnit then reserves a units cell for every row of that column.
					if (!string.IsNullOrEmpty(abbreviation.Symbol))
						column.HasAbbreviation = true;
				}
			}
		}



		private void GenerateContent(DataLegendSeriesGroupInfo group)
		{
			// A group header row is added whenever group rows are visible and at least one group
			// exists, so even a single group gets a header.
			if (this._seriesGroups.Count >= 1 && this.GroupRowVisible)
				this.AddGroupRow(group.Key);

			for (int i = 0; i < group.Series.Count; i++)
			{ 
				this.SyncLegendBadgeShape(group.Series[i], this.BadgeShape);
				this.AddSeriesContent(group, i);
			}

			// Summary rows are produced only in the horizontal-columns layout.
			if (this.LayoutMode == DataLegendLayoutMode.HorizontalColumns)
				this.AddSummaryContent(group);
		}

		/// <summary>
		/// Returns true as soon as one series row has a visible badge with a shape other than None.
		/// When it does, every eligible row reserves badge space in DetermineBounds, which keeps
		/// titles aligned even for rows without a badge.
		/// </summary>
		private bool ShouldRenderAllBadges()
		{
			bool someSeriesHasBadge = false;
			for (int i = 0; i < _content.Rows.Count; i++)
			{
				DataLegendRowInfo row = _content.Rows[i];
				if (row.IsSeriesRow)
				{
					if (row.IsBadgeVisible && 
						row.BadgeShape != LegendItemBadgeShape.None)
					{
						someSeriesHasBadge = true;
						break;
					}
				}
			}
			return someSeriesHasBadge;
		}
		private void CalculateLayout(DataLegendContent content)
		{
			// Every row is measured first, because the column maxima below need the text sizes of
			// all rows.
			for (int i = 0; i < content.Rows.Count; i++)
			{
				DataLegendRowInfo row = content.Rows[i];
				this.MeasureContent(row);
			}

			double maxTitleSpanRight = 0;
			Size maxLegendBadgeSize = new Size(0, 0);
			Size maxTitleTextSize = new Size(0, 0);
			Dictionary<int, Size> maxValueTextSizes = new Dictionary<int, Size>();
			Dictionary<int, Size> maxUnitsTextSizes = new Dictionary<int, Size>();
			Dictionary<int, Size> maxLabelTextSizes = new Dictionary<int, Size>();

			// Column j's maximum is taken over all rows that have a column j, with margins
			// included. For example, values of width 20 and 40 with 2+2 margins give a maximum
			// width of 44 for that column in every row.
			foreach (DataLegendRowInfo row in content.Rows)
			{
				for (int j = 0; j < row.Columns.Count; j++)
				{
					DataLegendRowCell column = row.Columns[j];

					if (!maxValueTextSizes.ContainsKey(j))
						maxValueTextSizes.Add(j, new Size(0, 0));

					maxValueTextSizes[j] = this.MaxTextSize(maxValueTextSizes[j],
						column.ValueTextSize, column.ValueTextMargin);

					if (!maxUnitsTextSizes.ContainsKey(j))
						maxUnitsTextSizes.Add(j, new Size(0, 0));

					maxUnitsTextSizes[j] = this.MaxTextSize(maxUnitsTextSizes[j],
						column.UnitsTextSize, column.UnitsTextMargin);

					if (!maxLabelTextSizes.ContainsKey(j))
						maxLabelTextSizes.Add(j, new Size(0, 0));

					maxLabelTextSizes[j] = this.MaxTextSize(maxLabelTextSizes[j],
						column.LabelTextSize, column.LabelTextMargin);

				}
			}

			for (int i = 0; i < content.Rows.Count; i++)
			{
				DataLegendRowInfo row = content.Rows[i];

				maxLegendBadgeSize = this.MaxBadgeSize(maxLegendBadgeSize, row.BadgeSize, row.BadgeMargin);
				maxTitleTextSize = this.MaxTextSize(maxTitleTextSize, row.TitleTextSize, row.TitleTextMargin);

				//Lets assign all maxText values to the row sizes
				for (int j = 0; j < row.Columns.Count; j++)
				{
					row.Columns[j].ValueMaxSize = maxValueTextSizes[j];
					row.Columns[j].UnitsMaxSize = maxUnitsTextSizes[j];
					row.Columns[j].LabelMaxSize = maxLabelTextSizes[j];
				}

				// maxTitleSpanRight is the widest left part of any summary or series row, title
				// plus margins, and for series rows the badge span as well. DetermineBounds moves
				// every titled row's columns to at least this x, so value columns start at the
				// same place.
				if (row.IsSummaryRow)
				{
					double span = row.TitleTextSize.Width + row.TitleTextMargin.Left + row.TitleTextMargin.Right;
					maxTitleSpanRight = Math.Max(maxTitleSpanRight, span + row.RowMargin.Left);
				}
				else if (row.IsSeriesRow)
				{
					double titleSpanRight = row.TitleTextSize.Width + row.TitleTextMargin.Left + row.TitleTextMargin.Right;
					double legendBadgeSpanRight = row.BadgeSize.Width + row.BadgeMargin.Left + row.BadgeMargin.Right;
					maxTitleSpanRight = Math.Max(maxTitleSpanRight, titleSpanRight + row.RowMargin.Left + legendBadgeSpanRight);
				}
			}

			double maxWidth = 0;
			double top = 0;
			for (int i = 0; i < content.Rows.Count; i++)
			{
				DataLegendRowInfo row = content.Rows[i];
				Size rowSize = this.DetermineBounds(top, row, maxTitleSpanRight,
					maxTitleTextSize, maxLegendBadgeSize);
				// DetermineBounds returns the row's bottom edge as Height, not its own height, so
				// assigning it stacks the next row directly below.
				top = rowSize.Height;

				maxWidth = Math.Max(maxWidth, rowSize.Width);
			}

			// Border thickness is added to the stacked extent to get the content size that
			// DoRefresh compares.
			content.Width = maxWidth + this.ActualBorderThickness.Left + this.ActualBorderThickness.Right;
			content.Height = top + this.ActualBorderThickness.Top + this.ActualBorderThickness.Bottom;
		}

		/// <summary>
		/// Takes the element-wise maximum, counting the margins as part of the candidate size.
		/// </summary>
		private Size MaxBadgeSize(Size maxSize, Size badgeSize, Thickness badgeMargin)
		{
			return new Size(Math.Max(maxSize.Width, badgeSize.Width + badgeMargin.Left + badgeMargin.Right),
							Math.Max(maxSize.Height, badgeSize.Height + badgeMargin.Top + badgeMargin.Bottom));
		}

		private Size MaxTextSize(Size maxSize, Size txtSize, Thickness txtMargin)
		{
			return new Size(Math.Max(maxSize.Width, txtSize.Width + txtMargin.Left + txtMargin.Right),
							Math.Max(maxSize.Height, txtSize.Height + txtMargin.Top + txtMargin.Bottom));
		}


		/// <summary>
		/// Places one row's badge, title and column cells from left to right, starting at top, and
		/// writes their bounds into the row. It returns the row's right edge as Width and its
		/// bottom edge, top plus margins plus height, as Height.
		/// </summary>
		private Size DetermineBounds(double top, DataLegendRowInfo row, double maxTitleSpanRight, 
			Size maxTitleTextSize, Size maxLegendBadgeSize)
		{
			double left = 0;
			double height = 0;

			// First lets calculate the maximum height for the row

			height = Math.Max(row.BadgeSize.Height, height);
			height = Math.Max(row.TitleTextSize.Height, height);

			foreach (DataLegendRowCell column in row.Columns)
			{
				height = Math.Max(column.ValueTextSize.Height, height);

				if (column.UnitsTextAllowed)
					height = Math.Max(column.UnitsTextSize.Height, height);

				if (column.LabelTextAllowed)
					height = Math.Max(column.LabelTextSize.Height, height);
			}

			// Then include our row margins.
			#region Outter Margins

			left += row.RowMargin.Left;

			top += row.RowMargin.Top;


			#endregion

			#region Legend Badges
			// Badge Render
			if (!row.IsHeaderRow &&
					!row.IsSummaryRow &&
					!row.IsGroupRow &&
					!row.IsVerticalRow &&
					ActualBadgesVisible)
			{
				left += row.BadgeMargin.Left;

				//Vertically center
				double x = 0;
				// Each element is vertically centred in the row. For example, with a row height of
				// 20 and a badge height of 12, the offset is 4.
				if (height > row.BadgeSize.Height)
					x = (height - row.BadgeSize.Height) / 2;

				row.BadgeBounds = new Rect(left, top + x,
											row.BadgeSize.Width,
											row.BadgeSize.Height);

				left += row.BadgeBounds.Width + row.BadgeMargin.Right;
			}
			else
			{
				row.BadgeBounds = new Rect(0, 0, 0, 0);
			}

			#endregion
			#region Row Content Render

			//Title

			if (!string.IsNullOrEmpty(row.TitleText))
			{
				left += row.TitleTextMargin.Left; //Left should include the margin allowed

				double y = 0;
				if (height > row.TitleTextSize.Height)
					y = (height - row.TitleTextSize.Height) / 2;

				// The title width includes its right margin. Columns then start at the greater of
				// the shared maxTitleSpanRight and this title's right edge.
				row.TitleTextBounds = new Rect(left, top + y,
												row.TitleTextSize.Width + row.TitleTextMargin.Right,
												row.TitleTextSize.Height);

				left = Math.Max(maxTitleSpanRight, row.TitleTextBounds.Right);

			}

			//All Columns Row Properties
			foreach (DataLegendRowCell column in row.Columns)
			{
				if (column.LabelTextPlotable() &&
					column.LabelTextAllowed &&
					column.LabelMaxSize.Width > 0)
				{
					double y = 0;
					if (height > column.LabelTextSize.Height)
						y = (height - column.LabelTextSize.Height) / 2;

					// A label is placed at its left margin, and the cursor advances by the
					// column-wide LabelMaxSize, so labels take equal width in every row.
					column.LabelTextBounds = new Rect(left + column.LabelTextMargin.Left, top + y,
													column.LabelTextSize.Width,
													column.LabelTextSize.Height);

					left += column.LabelMaxSize.Width;
				}

				//Value
				if (column.ValueTextPlotable())
				{
					left += column.ValueTextMargin.Left;
					// Value text is right-aligned in its column. For example, with a maximum of 44
					// and text of width 20 with 2/2 margins, left gains 2, then 44−22=22, the text
					// spans 24..44, and left ends at 46. Text of width 40 spans 4..44, so both
					// share the right edge at 44.
					left += column.ValueMaxSize.Width - (column.ValueTextSize.Width + column.ValueTextMargin.Right);

					double y = 0;
					if (height > column.ValueTextSize.Height)
						y = (height - column.ValueTextSize.Height) / 2;

					column.ValueTextBounds = new Rect(left, top + y, column.ValueTextSize.Width, column.ValueTextSize.Height);
					left += column.ValueTextBounds.Width;
					left += column.ValueTextMargin.Right;
				}

				//Measure Units identifier			
				if (column.UnitsTextPlotable() &&
					column.UnitsTextAllowed &&
					column.UnitsMaxSize.Width > 0)
				{
					// Units follow the same pattern as labels: left margin offset, then an advance
					// by the column-wide maximum width.
					double y = 0;
					if (height > column.UnitsTextSize.Height)
						y = (height - column.UnitsTextSize.Height) / 2;

					column.UnitsTextBounds = new Rect(left + column.UnitsTextMargin.Left, top + y,
													column.UnitsTextSize.Width,
													column.UnitsTextSize.Height);

					left += column.UnitsMaxSize.Width;
				}

			}

			#endregion //Row Content Render

			#region Outter Margins

			left += row.RowMargin.Right;

			top += height;
			top += row.RowMargin.Bottom;
			#endregion

			// Callers rely on this Height being the absolute bottom of the row, not its own
			// height.
			return new Size(left, top);
		}

		private void MeasureContent(DataLegendRowInfo row)
		{
			// Only null text gives a zero size. An empty or single-space string is still measured
			// by the view, which is why ResolveUnit and ResolveLabel return " " to reserve a cell.
			row.TitleTextSize = row.TitleText == null
				? new Size(0, 0)
				: this.View.MeasureText(row.TitleText, row.TitleTextStyle);

			foreach (DataLegendRowCell column in row.Columns)
			{
				column.ValueTextSize = column.ValueText == null
				? new Size(0, 0)
				: this.View.MeasureText(column.ValueText, column.ValueTextStyle);

				column.UnitsTextSize = column.UnitsText == null
					? new Size(0, 0)
					: this.View.MeasureText(column.UnitsText, column.UnitsTextStyle);

				column.LabelTextSize = column.LabelText == null
					? new Size(0, 0)
					: this.View.MeasureText(column.LabelText, column.LabelTextStyle);
			}
		}

		/// <summary>
		/// Returns the units text for one cell, or null for none. The global UnitsText overrides
		/// the series unit, and with abbreviation allowed the symbol is prefixed; for example,
		/// symbol "K" and unit "m" give "Km". A non-empty unit is returned only when
		/// formatAllowAbbreviation is true. Otherwise the result is null, or " " when the unit is
		/// empty and the column has abbreviations or recorded units.
		/// </summary>
		private string ResolveUnit(DataLegendSeriesGroupInfo group, int columnIndex, 
			string unit, string abbreviationSymbol, bool formatAllowAbbreviation)
		{
			if (this.UnitsDisplayMode == DataLegendUnitsMode.None)
				return null;

			string formatUnit = "";
			if (string.IsNullOrEmpty(this.UnitsText))
				formatUnit = unit;
			else
				formatUnit = this.UnitsText;

			if (formatAllowAbbreviation)
			{
				if (string.IsNullOrEmpty(formatUnit))
					formatUnit = abbreviationSymbol;
				else
					formatUnit = abbreviationSymbol + formatUnit;
			}

			DataLegendIndexDictionary<string> seriesUnits = group.Columns[columnIndex].Units;

			// The single space keeps a units cell measured in rows without a unit, so the column
			// stays aligned with rows that have one.
			if (group.Columns[columnIndex].HasAbbreviation && string.IsNullOrEmpty(formatUnit))
				formatUnit = " ";
			else if (seriesUnits.Count > 0 && string.IsNullOrEmpty(formatUnit))
				formatUnit = " ";
			else if (!formatAllowAbbreviation)
				return null;

			return formatUnit;
		}

		/// <summary>
		/// Returns the label for one cell, or null. Labels appear only when the column has recorded
		/// labels and the group has more than one value column, or the mode is ShowAll. An empty
		/// label then becomes " " to keep the cell aligned, and a non-empty label is returned only
		/// if allowedBySeries is true.
		/// </summary>
		private string ResolveLabel(DataLegendSeriesGroupInfo group, int columnIndex, 
			string label, bool allowedBySeries)
		{
			if (this.LabelDisplayMode == DataLegendLabelMode.None)
				return null;

			bool seriesFamilyHasLabels = group.MaxColumns > 1;
			bool labelsAlwaysShowForSimpleSeries = this.LabelDisplayMode == DataLegendLabelMode.ShowAll;
			DataLegendIndexDictionary<string> seriesLabels = group.Columns[columnIndex].Labels;

			if (seriesLabels.Count > 0 && (seriesFamilyHasLabels || labelsAlwaysShowForSimpleSeries))
			{
				if (string.IsNullOrEmpty(label))
					return " ";
				else
				{
					if (allowedBySeries)
						return label;
				}
			}

			return null;
		}

		#endregion //Internal

		#endregion //Methods
	}
}
