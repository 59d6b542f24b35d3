using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids
{
			/// <summary>
	/// Represents view for both row and column headers, both in one content control together with connected data rows.
	/// </summary>
	public class GridView : View
	{

					/// <summary>
		/// Gets or sets the rows data area panel.
		/// </summary>
        private PivotRowDataAreaPanel _rowsPanel;
        /// <summary>
        /// The setter moves the ScrollValueChanged subscription from the old panel to the new one,
        /// so a replaced panel stops raising scroll updates into this view.
        /// </summary>
        public PivotRowDataAreaPanel RowsDataAreaPanel
        { 
            get
            {
                return _rowsPanel;
            }            
            internal set
            {
                // Assigning the same panel again does nothing, which keeps the handler from being
                // attached twice.
                if (_rowsPanel != value)
                {
                    if (_rowsPanel != null)
                    {
                        _rowsPanel.ScrollValueChanged -= new EventHandler<EventArgs>(this.HeaderPanelScrollValueChanged);
                    }
                    _rowsPanel = value;
                    if (_rowsPanel != null)
                    {
                        // The panel gets the grid this view holds at the moment of assignment, so
                        // Grid should be set before RowsDataAreaPanel is assigned.
                        _rowsPanel.Grid = this.Grid;
                        _rowsPanel.ScrollValueChanged += new EventHandler<EventArgs>(this.HeaderPanelScrollValueChanged);
                    }
                }
            }
        }

				/// <summary>
		/// Initializes the view. Call when you element is already initialized in <see cref="T:System.Windows.Controls.ContentPresenter"/> control. For example, in OnApplyTemplate.
		/// </summary>
		public override void InitView()
		{
			// Without a host panel there is nothing to add children to, so the base initialization
			// is skipped as well.
			if (this.Panel == null) return;
			
            base.InitView();
			
			if (ColumnsHeaderPanel != null && !this.Panel.Children.Contains(ColumnsHeaderPanel))
			{
				// Recycled children are released before the panel is added to the host, so it
				// starts without elements left from an earlier layout.
				Synetors.RecyclingManager.Manager.ReleaseAll(ColumnsHeaderPanel);
                this.Panel.Children.Add(ColumnsHeaderPanel);
			}


            // The data area panel is taken from GridLayout on every init, and the setter rewires
            // the scroll handler when that instance changes.
            this.RowsDataAreaPanel = GridLayout.RowsDataAreaPanel;

            if (RowsDataAreaPanel != null && !this.Panel.Children.Contains(RowsDataAreaPanel))
			{
				Synetors.RecyclingManager.Manager.ReleaseAll(RowsDataAreaPanel);
                this.Panel.Children.Add(RowsDataAreaPanel);
			}
		}

					/// <summary>
		/// Arranges the specified element.
		/// </summary>
		/// <param name="finalSize">The final size.</param>
		protected internal override Size Arrange(Size finalSize)
		{
			base.Arrange(finalSize);

			// create main rows column
			// determine shared column width
			double sharedColumnWidth = this.Panel.SharedSizeColumn.Width.Value;

			// The header band is as tall as the taller of the corner control and the column
			// headers, so both line up on the same bottom edge.
			double maxHeaderHeight = System.Math.Max(
				GetTopLeftCornerControlHeight(),
				ColumnsHeaderPanel.DesiredSize.Height);

			if (Panel.TopLeftCornerControl != null)
				Panel.TopLeftCornerControl.Arrange(new Rect(0, 0, sharedColumnWidth, maxHeaderHeight));

			// calculate header size
			var topLeftHedearColumn = new Point(sharedColumnWidth, 0);
			var allSize = new System.Windows.Size(0, 0);
			// Column headers get what is left after the shared column, capped at their desired
			// width; if the shared column already fills the width they get 0.
			allSize.Width = sharedColumnWidth > finalSize.Width ? 0 : System.Math.Min(finalSize.Width - sharedColumnWidth, ColumnsHeaderPanel.DesiredSize.Width);
			allSize.Height = maxHeaderHeight;

			if (ColumnChooser != null)
			{
				if (GridLayout.HiddenColumns.Count > 0 
					&& Grid.HiddenAxisSettings.AllowColumnChooser)
				{
					// A chooser without an explicit width is given 3 units, the same fallback that
					// MeasureInternal uses.
					double width = double.IsNaN(ColumnChooser.Width) ? 3 : ColumnChooser.Width;

					ColumnChooser.Arrange(new Rect()
					{
						X = topLeftHedearColumn.X,
						Y = topLeftHedearColumn.Y,
						Width = width,
						Height = allSize.Height
					});
				}
				else
				{
					// A hidden chooser is arranged off screen at zero size instead of being
					// collapsed.
					ColumnChooser.Arrange(new Rect(-1000, -1000, 0, 0));
				}
			}

			if (allSize.Width >= 0 && allSize.Height >= 0)
				ColumnsHeaderPanel.Arrange(new Rect(topLeftHedearColumn, allSize));

			// create rows rows (main rows with headers and datarows)
			#region Rows region


			double rowsHeaderWidth = 0;

			// The row offset follows the field chooser's rendered width from the last layout, not
			// its desired width.
			if (FieldChooserPanel != null)
			{
				var fieldSize = FieldChooserPanel.RenderSize;
				rowsHeaderWidth = fieldSize.Width;
			}

			topLeftHedearColumn.Y = maxHeaderHeight;
			topLeftHedearColumn.X = rowsHeaderWidth;

			allSize.Width = 0;

			if (finalSize.Width - rowsHeaderWidth > 0)
			{
				allSize.Width = finalSize.Width - rowsHeaderWidth;
			}

			// The data area takes the height left under the header band, capped at its desired
			// height; if the header band is taller than the final height it gets 0.
			allSize.Height = topLeftHedearColumn.Y > finalSize.Height ? 0 : System.Math.Min(
				finalSize.Height - topLeftHedearColumn.Y,
				RowsDataAreaPanel.DesiredSize.Height);
			
			if (RowChooser != null)
			{
				if ( GridLayout.HiddenRows.Count > 0
					&& Grid.HiddenAxisSettings.AllowRowChooser)
				{
					
					// The row chooser spans the shared column minus the field chooser width,
					// floored at 0.
					double rowChooserWidth = (Panel.SharedSizeColumn.ActualWidth - rowsHeaderWidth);
					if (rowChooserWidth < 0)
					{
						rowChooserWidth = 0;
					}

					double height = double.IsNaN(RowChooser.Height) ? 3 : RowChooser.Height;

					RowChooser.Arrange(new Rect()
					{
						X = topLeftHedearColumn.X,
						Y = topLeftHedearColumn.Y,
						Width = rowChooserWidth,
						Height = height,
					});
				}
				else
				{
					RowChooser.Arrange(new Rect(-1000, -1000, 0, 0));
				}

			}

			if (allSize.Width >= 0 && allSize.Height >= 0)
				RowsDataAreaPanel.Arrange(new Rect(topLeftHedearColumn, allSize));

			#endregion

			return finalSize;
		}


					/// <summary>
		/// Measures child elements of <see cref="T:System.Windows.FrameworkElement"/> in anticipation of arranging them during the <see cref="M:System.Windows.FrameworkElement.ArrangeOverride(System.Windows.Size)"/> pass.
		/// </summary>
		/// <param name="availableSize">The available size that this element can give to child elements. Infinity is used to indicate that an element will size to whatever content is available.</param>
		/// <returns>
		/// The size that this element determines it needs during layout, based on its calculations of child element sizes.
		/// </returns>
		protected internal override Size Measure(Size availableSize)
		{
			// Measure calls MeasureInternal until a pass leaves _isMeasureValid true, then resets
			// the flag so the next layout measures again.
			base.Measure(availableSize);

            double fieldChooserWidth = 0;
            if (this.FieldChooserPanel != null)
            {
                // The field chooser is measured on the full available size, and its width is taken
                // from the size given to MeasureInternal and added to the reported width.
                this.FieldChooserPanel.Measure(availableSize);
                Size fieldDesiredSize = FieldChooserPanel.DesiredSize;
                fieldChooserWidth = fieldDesiredSize.Width;
            }

            Size availableSizeWithoutFieldChooserSize = new Size(System.Math.Max(0, availableSize.Width - fieldChooserWidth), availableSize.Height);

			while (!this._isMeasureValid)
			{
				// if measure again why ther is new information,
				// for example new element in panel change margin somewhere else
				_isMeasureValid = true;

                MeasureInternal(availableSizeWithoutFieldChooserSize);
			}

			_isMeasureValid = false;

            // We want to have width of left header panels and the width of column header.
            // Don't use this.GridLayout.RowsHeaderAreaWidth
            // there may be spare space or the data may not be totaly visivible...
            double maxWidth = this.Panel.SharedSizeColumn.Width.Value + ColumnsHeaderPanel.DesiredSize.Width + fieldChooserWidth;

            // often in spars event the data cells may be bigget
            // the rowsheightd depends also on expanded non leaf tuples
            // that's why we have global data cell width and non the widths on the data row panel
            maxWidth = System.Math.Max(maxWidth,
                this.RowsDataAreaPanel.DesiredSize.Width);

            // The reported size never exceeds the available size in either dimension.
            if (maxWidth > availableSize.Width)
            {
                maxWidth = availableSize.Width;
            }

            // We want to have height of column headers panels and the column rows panels.
            // the max header height can be either column headers row height

            // notice that when there are union, union content (leaf one) height can be bigger of the widest column height 
            // because we have taht measuremend in column header height we need the collumn header  measure before th erows
            // header measure
            double maxHeight = System.Math.Max(
                GetTopLeftCornerControlHeight(),
                ColumnsHeaderPanel.DesiredSize.Height) + RowsDataAreaPanel.DesiredSize.Height;

            if (maxHeight > availableSize.Height)
            {
                maxHeight = availableSize.Height;
            }

            return new System.Windows.Size(maxWidth, maxHeight);
		}

		/// <summary>
		/// Measures the internal.
		/// </summary>
		/// <param name="availableSize">Size of the available.</param>
		void MeasureInternal(System.Windows.Size availableSize)
		{
			// if the size of containts change we need to regenerate rows.
			ColumnsHeaderPanel.InvalidateMeasure();
            this.RowsDataAreaPanel.InvalidateMeasure();
           
			if (Panel.TopLeftCornerControl != null)
			{
				Panel.TopLeftCornerControl.Measure(new System.Windows.Size(availableSize.Width, availableSize.Height));
			}

            // calculate width for all header column
            double rowsHeaderwidth = this.GridLayout.RowsHeaderAreaWidth;
            // With no row header width from the layout, MinEmptyRowsHeaderWidth keeps a visible
            // row header column.
            if (rowsHeaderwidth == 0)
            {
                rowsHeaderwidth = this.Grid.MinEmptyRowsHeaderWidth;
            }

            double availableWitdh = availableSize.Width;

            // With unlimited width nothing is subtracted and the column chooser is not measured.
            if (!double.IsPositiveInfinity(availableSize.Width))
            {
                availableWitdh = availableSize.Width - rowsHeaderwidth;
                if (availableWitdh < 0)
                {
                    availableWitdh = 0;
                }

                if (this.GridLayout.HiddenColumns.Count > 0 && this.ColumnChooser != null)
                {
                    if ((object)Grid.HiddenAxisSettings.HiddenColumnChooserStyle != null)
                    {
                        this.ColumnChooser.Style = Grid.HiddenAxisSettings.HiddenColumnChooserStyle;
                    }

                    double w = double.IsNaN(ColumnChooser.Width) ? 3 : ColumnChooser.Width;
                    // The chooser is measured 1 unit high; its height in arrange comes from the
                    // header band instead.
                    ColumnChooser.Measure(new Size(w, 1));
                }
            }


            // set propper available size to content baes on fixed content measurment
            Size availableSizeForColumnsHeaderPanel = new Size(availableWitdh, availableSize.Height);

            // we need to get desired size to calculate header width as well as the measure inside the panel
            // measured size determine the max header content size above the data
            ColumnsHeaderPanel.InvalidateMeasure();
            ColumnsHeaderPanel.Measure(availableSizeForColumnsHeaderPanel);

            // other contents need to subract the header size
            double availableHeight = availableSize.Height;
            // With unlimited height the row chooser is not measured and the full height goes to
            // the data area.
            if (!double.IsPositiveInfinity(availableSize.Height))
            {
                if (this.GridLayout.HiddenRows.Count > 0 && this.RowChooser != null)
                {
                    if ((object)Grid.HiddenAxisSettings.HiddenRowChooserStyle != null)
                    {
                        this.RowChooser.Style = Grid.HiddenAxisSettings.HiddenRowChooserStyle;
                    }

                    double h = double.IsNaN(this.RowChooser.Height) ? 3 : this.RowChooser.Height;
                    this.RowChooser.Measure(new Size(Panel.SharedSizeColumn.ActualWidth, h));
                }

                // The column headers must be measured before this line, because their desired
                // height sets the space left for the rows.
                availableHeight = availableSize.Height - System.Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height);
				if (availableHeight < 0)
				{
                    availableHeight = 0; 
				}
            }

            // set propper available size to content baes on fixed content measurment
            Size availableSizeForRowPanel = new Size(availableSize.Width, availableHeight);
            // measure <-- empty panel will be returned properly
            this.RowsDataAreaPanel.Measure(availableSizeForRowPanel);

            // The shared column width is fixed only after the rows panel is measured, since its
            // estimate may depend on that result.
            EstimateSharedColumnWidth(availableSize.Width);

            if (this.Panel.TopLeftCornerControl != null)
            {
                this.Panel.TopLeftCornerControl.InvalidateMeasure();
                this.Panel.TopLeftCornerControl.Measure(new System.Windows.Size(this.Panel.SharedSizeColumn.Width.Value, availableSize.Height));
            }

			// When the shared column ends up narrower than the assumed row header width, the
			// column headers are measured again with the extra width they now have.
			if (this.Panel.SharedSizeColumn.Width.Value < rowsHeaderwidth)
			{
                availableSizeForColumnsHeaderPanel.Width = availableSize.Width - this.Panel.SharedSizeColumn.Width.Value;
				this.ColumnsHeaderPanel.InvalidateMeasure();
				this.ColumnsHeaderPanel.Measure(availableSizeForColumnsHeaderPanel);
			}
		}
    }
}
