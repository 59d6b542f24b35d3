using System;
using System.Linq;

namespace Synetors.Documents.RichText.Serialization
{
    /// <summary>
    /// Tracks horizontal positions while cells of one table row are written, including leading and
    /// trailing empty grid areas.
    /// </summary>
    internal class TableRowSerializationContext
    {
        private readonly Extent _cellSpacing;

        public readonly TableExtent? LeadingEmptyAreaPreferredWidth;
        public readonly int LeadingEmptyCellCount;
        public readonly TableExtent? TrailingEmptyAreaPreferredWidth;
        public readonly int TrailingEmptyCellCount;

        public readonly Extent LeadingEmptyAreaWidth;
        public readonly Extent TrailingEmptyAreaWidth;

        readonly TableGrid _grid;

        int _currentColumnIndex;

        //  It's important to start with the table indent already applied
        //  since we use previous cell's right edge to determine this cell's left edge.
        //  Adjusting for this on the last cell would put that cell's settings
        //  out of sync with the other's if there are different borders.
        public readonly Extent TableLeftOffset;

        public Extent NextCellLeftEdge;

        public TableRowSerializationContext(TableNode table, TableRowNode currentRow, Extent? tableLeftOffset)
        {
            this._grid = table.Grid;
            // Missing cell spacing counts as zero twips.
            this._cellSpacing = currentRow.TableSettingsResolved.CellSpacing ?? new Extent(0.0, ExtentUnitType.Twips);

            TableColumnsCollection columns = this._grid.Columns;
            TableRowSettings rowSettings = currentRow.Settings ?? new TableRowSettings();
            this.LeadingEmptyAreaPreferredWidth = rowSettings.LeadingEmptyAreaPreferredWidth;

            int? tmp2 = rowSettings.LeadingEmptyCellCount;
            // Clamped to the grid's column count so the width loop below never indexes past the
            // last column, e.g. 5 leading cells on a 3-column grid counts as 3.
            this.LeadingEmptyCellCount = Math.Min(tmp2 != null ? tmp2.Value : 0, columns.Count);

            this.TrailingEmptyAreaPreferredWidth = rowSettings.TrailingEmptyAreaPreferredWidth;

            int? tmp3 = rowSettings.TrailingEmptyCellCount;
            this.TrailingEmptyCellCount = Math.Min(tmp3 != null ? tmp3.Value : 0, columns.Count);

            this.LeadingEmptyAreaWidth = new Extent(0, ExtentUnitType.Twips);
            // Leading empty width is the sum of the first LeadingEmptyCellCount column widths.
            for (int i = 0; i < this.LeadingEmptyCellCount; i++)
                this.LeadingEmptyAreaWidth += columns[i].Width;

            this.TrailingEmptyAreaWidth = new Extent(0, ExtentUnitType.Twips);
            for (int i = 0; i < this.TrailingEmptyCellCount; i++)
                this.TrailingEmptyAreaWidth += columns[columns.Count - i - 1].Width;

            this.TableLeftOffset = tableLeftOffset ?? this.CalculateTableLeftOffset(currentRow);

            // The first real cell starts after the table offset plus the skipped leading columns.
            this.NextCellLeftEdge = this.TableLeftOffset + this.LeadingEmptyAreaWidth;
            // Column tracking starts after the leading empty cells, matching the left edge above.
            this._currentColumnIndex = this.LeadingEmptyCellCount;
        }

        /// <summary>
        /// Updates this context to serialize the next cell. This method must be called
        /// at the end of processing a given TD element in the serializer.
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="columnSpan"></param>
        public void OnCellSerialized(TableCellNode cell, out int columnSpan)
        {
            // A missing span counts as one column.
            columnSpan = cell.SettingsResolved.ColumnSpan ?? 1;

            for (int i = 0; i < columnSpan; i++)
            {
                // Stops at the grid's last column, so a span wider than the remaining grid does
                // not throw.
                if (this._grid.Columns.Count <= this._currentColumnIndex)
                    break;

                this.NextCellLeftEdge += this._grid.Columns[this._currentColumnIndex++].Width;
                // Each spanned column adds spacing twice, once on each side, e.g. spacing 10 over
                // a 2-column span adds 40 beyond the column widths.
                NextCellLeftEdge += 2 * _cellSpacing;
            }

            var currentRow = cell.Parent;
            if (currentRow == null) return;

            // The first and last cells of a row each get one more spacing for the outer edge; a
            // single-cell row gets both.
            if (cell == currentRow.ChildNodes[0])
            {
                NextCellLeftEdge += _cellSpacing;
            }

            if(cell == currentRow.ChildNodes[currentRow.ChildNodes.Count - 1])
            {
                NextCellLeftEdge += _cellSpacing;
            }
        }

        /// <summary>
        /// Computes the negative offset that moves the first cell's content edge left of the table
        /// indent, by its start margin, double cell spacing and start border.
        /// </summary>
        Extent CalculateTableLeftOffset(TableRowNode row)
        {
            // IMPORTANT: this code is virtually the same as in ParagraphSerializer.OutputParagraph().
            // It is important for table layout to apply this settings at both the paragraph and row level.

            var settings = row.TableSettingsResolved;

            Extent leftIndent = settings.TableIndent ?? new Extent(0.0, ExtentUnitType.Twips);

            TableCellMargins startMargin = null;
            TableBorderSettingsBase border = null;

            // The first cell's own borders and margins are preferred; table-level defaults are
            // used only when the row has no cells.
            var firstCell = row.ChildNodes.OfType<TableCellNode>().FirstOrDefault();
            if (firstCell != null)
            {
                border = firstCell.SettingsResolved.Borders;
                startMargin = firstCell.SettingsResolved.Margins;
            }
            else
            {
                border = row.TableSettingsResolved.Borders;
                startMargin = row.TableSettingsResolved.CellMargins;
            }

            if (startMargin == null)
            {
                startMargin = new TableCellMargins();
            }

            if (border == null)
            {
                border = new TableCellBorderSettings();
            }

            var tempLeftIndent = startMargin.Start ?? new Extent(0.0, ExtentUnitType.Twips);
            // Worked example: margin 108, indent 0, spacing 0 and border 5 gives -(108 + 5) =
            // -113.
            var marginLeft = tempLeftIndent - leftIndent;

            // include extra cell spacing and border thickness at the start
            // of the first cell. In case the first cell doesn't use the standard
            // table borders it won't cause any harm, as we also include 
            // cell spacing in column width calculations.
            marginLeft += 2*_cellSpacing;

            var startBorder = border.Start ?? new RichTextBorder();
            marginLeft += startBorder.BorderThickness;

            return -marginLeft;
        }
    }
}
