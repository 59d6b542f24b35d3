using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Controls;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents view for both row and column headers, both in one content control together with connected data rows.
	/// </summary>
	public class RowsView : View
	{

					/// <summary>
		/// Initializes the view. Call when you element is already initialized in <see cref="T:System.Windows.Controls.ContentPresenter"/> control. For example, in OnApplyTemplate.
		/// </summary>
		public override void InitView()
		{
			if (this.Panel == null) return;

			base.InitView();

			// set propper place holders for view elements


			if (this.ColumnsHeaderPanel != null && !this.Panel.Children.Contains(ColumnsHeaderPanel))
			{
				Synetors.RecyclingManager.Manager.ReleaseAll(ColumnsHeaderPanel);
                this.Panel.Children.Add(ColumnsHeaderPanel);
			}

			if (this.RowsHeaderPanel != null && !this.Panel.Children.Contains(RowsHeaderPanel))
			{
				Synetors.RecyclingManager.Manager.ReleaseAll(RowsHeaderPanel);
                this.Panel.Children.Add(RowsHeaderPanel);
			}

			if (this.DataRowsPanel != null && !this.Panel.Children.Contains(DataRowsPanel))
			{
				Synetors.RecyclingManager.Manager.ReleaseAll(DataRowsPanel);
                this.Panel.Children.Add(DataRowsPanel);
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

			double maxHeaderHeight = System.Math.Max(
				GetTopLeftCornerControlHeight(), 
				ColumnsHeaderPanel.DesiredSize.Height);

			if (Panel.TopLeftCornerControl != null)
				Panel.TopLeftCornerControl.Arrange(new Rect(0, 0, sharedColumnWidth, maxHeaderHeight));


			// calculate header size
			var topLeftHedearColumn = new Point(0, 0);
			var allSize = new System.Windows.Size(0, 0);
			topLeftHedearColumn.X = sharedColumnWidth;
			topLeftHedearColumn.Y = 0;

			allSize.Width = sharedColumnWidth > finalSize.Width ? 0 : 
				System.Math.Min(finalSize.Width - sharedColumnWidth, 
				System.Math.Max(ColumnsHeaderPanel.DesiredSize.Width, DataRowsPanel.DesiredSize.Width));
			allSize.Height = maxHeaderHeight;


			if (ColumnChooser != null)
			{
				if (GridLayout.HiddenColumns.Count > 0
					&& Grid.HiddenAxisSettings.AllowColumnChooser)
				{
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
					ColumnChooser.Arrange(new Rect(-1000, -1000, 0, 0));
				}
			}

			if (allSize.Width >= 0 && allSize.Height >= 0)
				ColumnsHeaderPanel.Arrange(new Rect(topLeftHedearColumn, allSize));


			// create rows rows (main rows with headers and datarows)
			#region Rows region

			
			topLeftHedearColumn.Y = maxHeaderHeight;
			topLeftHedearColumn.X = sharedColumnWidth;
			allSize.Width = sharedColumnWidth > finalSize.Width ? 0 : 
				System.Math.Min(finalSize.Width - sharedColumnWidth, 
				System.Math.Max(ColumnsHeaderPanel.DesiredSize.Width, DataRowsPanel.DesiredSize.Width));

			allSize.Height = topLeftHedearColumn.Y > finalSize.Height ? 0 : System.Math.Min(
				finalSize.Height - topLeftHedearColumn.Y, 
				System.Math.Max(RowsHeaderPanel.DesiredSize.Height, DataRowsPanel.DesiredSize.Height));

			if (allSize.Width >= 0 && allSize.Height >= 0)
				DataRowsPanel.Arrange(new Rect(topLeftHedearColumn, allSize));


			// create rows header panel
			topLeftHedearColumn.X = 0;
			topLeftHedearColumn.Y = maxHeaderHeight;
			allSize.Width =  sharedColumnWidth;


			allSize.Height = topLeftHedearColumn.Y > finalSize.Height ? 0 : 
				System.Math.Min(finalSize.Height - topLeftHedearColumn.Y, 
				System.Math.Max(RowsHeaderPanel.DesiredSize.Height, DataRowsPanel.DesiredSize.Height));
			

			if (RowChooser != null)
			{
				if (GridLayout.HiddenRows.Count > 0 
					&& Grid.HiddenAxisSettings.AllowRowChooser)
				{

					double height = double.IsNaN(RowChooser.Height) ? 3 : RowChooser.Height;

					RowChooser.Arrange(new Rect()
					{
						X = topLeftHedearColumn.X,
						Y = topLeftHedearColumn.Y,
						Width = allSize.Width,
						Height = height,
					});
				}
				else
				{
					RowChooser.Arrange(new Rect(-1000, -1000, 0, 0));
				}

			}

			if (allSize.Width >= 0 && allSize.Height >= 0)
				RowsHeaderPanel.Arrange(new Rect(topLeftHedearColumn, allSize));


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
			base.Measure(availableSize);

			// MeasureInternal sets _isMeasureValid back to false when header sizes change, so the
			// loop runs until the row header width and column header height settle.
			while (!this._isMeasureValid)
			{
				// if measure again why ther is new information,
				// for example new element in panel change margin somewhere else
				_isMeasureValid = true;

				MeasureInternal(availableSize);
			}

			_isMeasureValid = false;

			// Width is the shared column plus the wider of the column headers and data rows,
			// because both share one horizontal extent.
			double maxWidth = this.Panel.SharedSizeColumn.Width.Value + System.Math.Max(ColumnsHeaderPanel.DesiredSize.Width, DataRowsPanel.DesiredSize.Width);

			if (maxWidth > availableSize.Width)
			{
				maxWidth = availableSize.Width;
			}

			double maxHeight = System.Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height) + System.Math.Max(RowsHeaderPanel.DesiredSize.Height, DataRowsPanel.DesiredSize.Height);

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

			// first we measure data panel and column headerpanel (not row header one which depend on data panel)
			// with frave space we set space max number of layouts until till 

			DataRowsPanel.InvalidateMeasure();
			ColumnsHeaderPanel.InvalidateMeasure();
			RowsHeaderPanel.InvalidateMeasure();

            bool isWidthSet = false;
            // One column with IsColumnWidthSetFrom is enough to count the width as set by the
            // user.
            foreach (PivotHeaderColumn item in this.GridLayout.PrivateColumnsForRowPanel)
            {
                if (item.IsColumnWidthSetFrom)
                {
                    isWidthSet = true;
                }
            }

			// dataareapanel
			// rowheader panel
			// columheader panel
            double availableWitdh;
            double availableHeight;

			double rowsHeaderwidth = this.RowsHeaderPanel.DesiredSize.Width;

			// Without compact layout and a user-set width, or with no data rows at all, the row
			// header is at least MinEmptyRowsHeaderWidth wide.
			if (((!this.Grid.AllowCompactLayout) && (!isWidthSet)) || (this.Grid.DataSource == null || this.Grid.DataSource.Rows.Count == 0))
			{
                rowsHeaderwidth = Math.Max(rowsHeaderwidth, this.Grid.MinEmptyRowsHeaderWidth);
            }

            if (this.Panel.TopLeftCornerControl != null)
            {
                this.Panel.TopLeftCornerControl.Measure(new System.Windows.Size(rowsHeaderwidth, availableSize.Height));
            }

			Size availableSizeForRowHeaderPanel = availableSize;
			Size availableSizeForColumnsHeaderPanel = availableSize;
            Size availableSizeForRowPanel = availableSize;

			// These desired sizes come from the previous pass and are compared after remeasuring
			// to detect whether another pass is needed.
			double prevauleRowsheaderHeight = this.ColumnsHeaderPanel.DesiredSize.Height;
			double prevauleRowsheaderWidth = this.RowsHeaderPanel.DesiredSize.Width;

			// calculate width for all header column
			availableWitdh = availableSize.Width;
			availableHeight = availableSize.Height;

			#region Data cells size
			if (!double.IsPositiveInfinity(availableSize.Height))
			{
                availableHeight = availableSize.Height - System.Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height);
			}
			if (!double.IsPositiveInfinity(availableSize.Width))
			{
				availableWitdh = availableSize.Width - rowsHeaderwidth;
			}
			// If either dimension runs out, both are set to 0, so the data rows are measured at
			// zero size, not as a thin strip.
			if (availableHeight < 0 || availableWitdh < 0)
			{
				availableHeight = 0;
				availableWitdh = 0;
			}

			availableSizeForRowPanel.Height = availableHeight;
			availableSizeForRowPanel.Width = availableWitdh;

            this.DataRowsPanel.InvalidateMeasure();
            // Data rows are measured before the row headers, because the row header size depends
            // on the data panel.
            this.DataRowsPanel.Measure(availableSizeForRowPanel);
			#endregion

			#region Rows panel measure

			availableHeight = availableSize.Height;
			if (!double.IsPositiveInfinity(availableSize.Height))
			{
                availableHeight = availableSize.Height - System.Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height);
				
				if (this.GridLayout.HiddenRows.Count > 0 && this.RowChooser != null)
				{
					if ((object)Grid.HiddenAxisSettings.HiddenRowChooserStyle != null)
					{
						this.RowChooser.Style = Grid.HiddenAxisSettings.HiddenRowChooserStyle;
					}

					double h = double.IsNaN(this.RowChooser.Height) ? 3 : this.RowChooser.Height;
					// The row chooser width is the full available width, since
					// availableSizeForRowHeaderPanel is still a copy of availableSize here.
					this.RowChooser.Measure(new Size(availableSizeForRowHeaderPanel.Width, h));
				}
			}
			if (availableHeight < 0)
			{
				availableHeight = 0;
			}
			availableSizeForRowHeaderPanel.Height = availableHeight;

			// measure
			this.RowsHeaderPanel.InvalidateMeasure();
			this.RowsHeaderPanel.Measure(availableSizeForRowHeaderPanel);				
            #endregion

            #region Columns part measure

			availableWitdh = availableSize.Width;
			if (!double.IsPositiveInfinity(availableSize.Width))
			{
				availableWitdh = availableSize.Width 
                    - rowsHeaderwidth;

                if (this.GridLayout.HiddenColumns.Count > 0 && this.ColumnChooser != null)
                {
                    if ((object)Grid.HiddenAxisSettings.HiddenColumnChooserStyle != null)
                    {
                        this.ColumnChooser.Style = Grid.HiddenAxisSettings.HiddenColumnChooserStyle;
                    }

                    double w = double.IsNaN(ColumnChooser.Width) ? 3 : ColumnChooser.Width;
                    this.ColumnChooser.Measure(new Size(w, availableSizeForColumnsHeaderPanel.Height));
                }
			}

			if (availableWitdh < 0)
			{
				availableWitdh = 0;
			}
			availableSizeForColumnsHeaderPanel.Width = availableWitdh;

			// measure
			this.ColumnsHeaderPanel.InvalidateMeasure();
			this.ColumnsHeaderPanel.Measure(availableSizeForColumnsHeaderPanel);
			#endregion

			// check the size change after this basic layout measure
			if (prevauleRowsheaderWidth != this.RowsHeaderPanel.DesiredSize.Width ||
				prevauleRowsheaderHeight != this.ColumnsHeaderPanel.DesiredSize.Height)
			{
				// if there is some change we need to recalculate size of column header panel and rows
				// header panels forcing to measure
				_isMeasureValid = false;
				
				if (this.Panel.TopLeftCornerControl != null)
				{
					this.Panel.TopLeftCornerControl.InvalidateMeasure();
					// With a corner control the pass stops here, skipping the shared column
					// estimate until the sizes are stable; without one, it goes on.
					return;
				}
			}

			EstimateSharedColumnWidth(availableSize.Width);

			if (this.Panel.TopLeftCornerControl != null)
			{
				double topLeftHeight = System.Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height);
				this.Panel.TopLeftCornerControl.InvalidateMeasure();
				this.Panel.TopLeftCornerControl.Measure(new System.Windows.Size(this.Panel.SharedSizeColumn.Width.Value, topLeftHeight));
			}
        }

		#region EstimateSharedColumWidth
		/// <summary>
		/// Estimates the width of the shared column.
		/// </summary>
		protected override void EstimateSharedColumnWidth(double avaiableWidth)
		{
			// behaviour of the compact layout is as follows:
			// 1. if there are no data always resize to the width of the headers
			// 2. if the width is set on the row header, always resize the rows width to the width set
			// 3. if the available width is less than the header width, resize everything according to the available space
			if ((this.Grid.DataSource == null || this.Grid.DataSource.Rows.Count == 0) )
			{
				// With no data rows the shared column is never narrower than
				// MinEmptyRowsHeaderWidth, even if available width is smaller.
				Panel.SharedSizeColumn.Width = new System.Windows.GridLength(Math.Max(this.RowsHeaderPanel.DesiredSize.Width, Grid.MinEmptyRowsHeaderWidth));
			}
			else
			{
				if (this.Grid.AllowCompactLayout)
				{
					// Compact layout uses the row header's desired width exactly, with no minimum
					// and no cap.
					Panel.SharedSizeColumn.Width = new System.Windows.GridLength(this.RowsHeaderPanel.DesiredSize.Width);
				}
				else
				{
					// Otherwise the width is the row header width raised to the minimum, then
					// capped by the available width; e.g. header 80, minimum 120, available 100
					// gives 100.
					Panel.SharedSizeColumn.Width = new System.Windows.GridLength(System.Math.Min(avaiableWidth, System.Math.Max(this.RowsHeaderPanel.DesiredSize.Width, Grid.MinEmptyRowsHeaderWidth)));
				}
			}

		}
		#endregion

            internal protected override Primitives.PivotCellsPanel DataRowCreateInstanceOfRecyclingElement()
        {
            return new PivotDataCellsPanel();
        }

            internal protected override Type DataRowRecyclingElementType()
        {
            return typeof(PivotDataCellsPanel);
        }
    }
}
