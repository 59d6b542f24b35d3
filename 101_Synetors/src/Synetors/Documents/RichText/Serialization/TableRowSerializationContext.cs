/*
 * Tracks horizontal positions while the cells of one table row are written out. The constructor
 * measures leading and trailing empty areas from the grid's column widths and fixes the row's left
 * offset. Each OnCellSerialized call then moves NextCellLeftEdge and a shared column index past
 * the columns the cell spans, so calls must follow cell order.
 */
namespace Synetors.Documents.RichText.Serialization
{
	using System;
	using System.Linq;
	using Synetors.Documents.RichText;

	internal class TableRowSerializationContext
	{
		private readonly TableGrid _grid;
		/// <summary>
		/// Next grid column to consume. It starts just after the leading empty cells and only
		/// grows.
		/// </summary>
		private int _currentColumnIndex;
		private readonly Extent _cellSpacing;

		public TableRowSerializationContext(TableNode table, TableRowNode currentRow, Extent? tableLeftOffset)
		{
			this._grid = table.Grid;

			// Spacing defaults to zero twips. It must be set here, before CalculateTableLeftOffset
			// reads it further down.
			this._cellSpacing = ((TableSettingsBase)currentRow.TableSettingsResolved).CellSpacing ?? new Extent(0, ExtentUnitType.Twips);

			var columns = this._grid.Columns;
			var settings = currentRow.Settings ?? new TableRowSettings();
			this.LeadingEmptyAreaPreferredWidth = settings.LeadingEmptyAreaPreferredWidth;
			// A missing count means zero, and counts are clamped to the column count so the width
			// loops never index past the grid.
			this.LeadingEmptyCellCount = Math.Min(settings.LeadingEmptyCellCount ?? 0, columns.Count);
			this.TrailingEmptyAreaPreferredWidth = settings.TrailingEmptyAreaPreferredWidth;
			this.TrailingEmptyCellCount = Math.Min(settings.TrailingEmptyCellCount ?? 0, columns.Count);

			var emptyAreaWidth = new Extent(0, ExtentUnitType.Twips);

			// leading empty area
			for (int i = 0; i < this.LeadingEmptyCellCount; i++)
				emptyAreaWidth += columns[i].Width;
			this.LeadingEmptyAreaWidth = emptyAreaWidth;

			// trailing empty area
			emptyAreaWidth = new Extent(0, ExtentUnitType.Twips);

			// Trailing columns are summed from the right end. With 5 columns and a count of 2 this
			// adds columns 4 and 3.
			for (int i = 0; i < this.TrailingEmptyCellCount; i++)
				emptyAreaWidth += columns[columns.Count - i - 1].Width;
			this.TrailingEmptyAreaWidth = emptyAreaWidth;

			// An offset passed by the caller is used as is. Otherwise one is derived from the
			// row's indent, start margin, spacing and start border.
			this.TableLeftOffset = tableLeftOffset ?? this.CalculateTableLeftOffset(currentRow);

			this.NextCellLeftEdge = this.TableLeftOffset + this.LeadingEmptyAreaWidth;
			this._currentColumnIndex = this.LeadingEmptyCellCount;
		}

		public readonly TableExtent? LeadingEmptyAreaPreferredWidth;
		public readonly int LeadingEmptyCellCount;
		public readonly Extent LeadingEmptyAreaWidth;
		public readonly Extent TableLeftOffset;

		public Extent NextCellLeftEdge;

		public readonly TableExtent? TrailingEmptyAreaPreferredWidth;
		public readonly int TrailingEmptyCellCount;
		public readonly Extent TrailingEmptyAreaWidth;

		public void OnCellSerialized(TableCellNode cell, out int columnSpan)
		{
			// Each spanned column adds its width plus spacing on both sides. The loop stops early
			// once the grid runs out, and columnSpan is still returned unchanged.
			columnSpan = cell.SettingsResolved.ColumnSpan ?? 1;
			for (int i = 0; i < columnSpan; i++)
			{
				if (this._grid.Columns.Count <= this._currentColumnIndex)
					break;

				this.NextCellLeftEdge += this._grid.Columns[this._currentColumnIndex++].Width;
				this.NextCellLeftEdge += 2 * this._cellSpacing;
			}

			var parent = cell.Parent;
			if (parent == null)
				return;

			// The first and last cells each add one more spacing, and a lone cell gets both. For
			// example, spacing 20 twips and a single 1000-twip cell gives 1000 + 40 + 20 + 20 =
			// 1080.
			if (cell == parent.ChildNodes[0])
				this.NextCellLeftEdge += this._cellSpacing;

			if (cell == parent.ChildNodes[parent.ChildNodes.Count - 1])
				this.NextCellLeftEdge += this._cellSpacing;
		}

		private Extent CalculateTableLeftOffset(TableRowNode row)
		{
            Extent tableLeftOffset = row.TableSettingsResolved.TableIndent ?? new Extent(0, ExtentUnitType.Twips);
			
			TableCellMargins marg = null;
			TableBorderSettingsBase maybeshouldbetableborders = null;

			// Margins and borders come from the first cell if the row has one, otherwise from
			// table-level settings. Missing values fall back to new defaults.
			var firstCell = row.ChildNodes.OfType<TableCellNode>().FirstOrDefault();
			if (firstCell != null)
			{
				maybeshouldbetableborders = firstCell.SettingsResolved.Borders;
				marg = firstCell.SettingsResolved.Margins;
			}
			else
			{
				maybeshouldbetableborders = row.TableSettingsResolved.Borders;
				marg = row.TableSettingsResolved.CellMargins;
			}

			if (marg == null)
				marg = new TableCellMargins();

			if (maybeshouldbetableborders == null)
				maybeshouldbetableborders = new TableCellBorderSettings();

            Extent marginStart = marg.Start ?? new Extent(0, ExtentUnitType.Twips);
            var retval = marginStart - tableLeftOffset;

			retval += 2*this._cellSpacing;
			var borderStart = maybeshouldbetableborders.Start ?? new RichTextBorder();
			retval += borderStart.BorderThickness;

			// The result is the indent minus the start margin, twice the spacing and the start
			// border thickness. For example, indent 0, margin 108 twips and no spacing or border
			// give -108.
			return -retval;
		}
	}
}
