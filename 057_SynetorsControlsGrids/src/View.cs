using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Grids
{
	/// <summary> 
	/// View used for components that will be re-arranged.	
	/// </summary>
	public class View
	{
		/// <summary>
		/// Dimension for the axis chooser.
		/// </summary>
		internal const int AxisChooserDimension = 3;

		/// <summary>
		/// Clip applied to the <see cref="PivotGridPanel"/>.
		/// </summary>
		internal RectangleGeometry _clipRg;

		/// <summary>
		/// Flag indicating the data is measured.
		/// </summary>
		internal bool _isMeasureValid = false;

		/// <summary>
		/// Each panel setter passes the current Grid down, so Grid must be set before InitView
		/// assigns the panels.
		/// </summary>
		private PivotDataRowsPanel _dataCellsPanel;
		private PivotRowsPanel _rowsPanel;
		private PivotColumnsPanel _columnsPanel;
		private HiddenAxisChooser _columnChooser;
		private HiddenAxisChooser _rowChooser;

		/// <summary> 
		/// Initializes a new View class.	
		/// </summary>
		public View()
		{
			this._clipRg = new RectangleGeometry();
		}

		/// <summary> 
		/// The control containing the scroll panel with the cells for 
		/// the data.	
		/// </summary>
		public PivotDataRowsPanel DataRowsPanel
		{
			get
			{
				return this._dataCellsPanel;
			}
			internal set
			{
				this._dataCellsPanel = value;

				// No unsubscribe or equality check is needed here because this panel raises no
				// event the view listens to.
				if (value != null)
				{
					this._dataCellsPanel.Grid = Grid;
				}
			}
		}

		/// <summary> 
		/// The control containing the scroll panel with the cells for the row
		/// headers.	
		/// </summary>
		public PivotRowsPanel RowsHeaderPanel
		{
			get
			{
				return this._rowsPanel;
			}
			internal set
			{
				// The handler is moved from the old panel to the new one so a replaced panel no
				// longer invalidates this view.
				if (this._rowsPanel != value)
				{
					if (this._rowsPanel != null)
					{
						this._rowsPanel.ScrollValueChanged -= new EventHandler<EventArgs>(HeaderPanelScrollValueChanged);
					}

					this._rowsPanel = value;

					if (this._rowsPanel != null)
					{
						this._rowsPanel.Grid = Grid;
						this._rowsPanel.ScrollValueChanged += new EventHandler<EventArgs>(HeaderPanelScrollValueChanged);
					}
				}
			}
		}

		/// <summary> 
		/// The control containing the scroll panel with the cells for the 
		/// column headers.	
		/// </summary>
		public PivotColumnsPanel ColumnsHeaderPanel
		{
			get
			{
				return this._columnsPanel;
			}
			internal set
			{
				if (this._columnsPanel != value)
				{
					if (this._columnsPanel != null)
					{
						this._columnsPanel.ScrollValueChanged -= new EventHandler<EventArgs>(HeaderPanelScrollValueChanged);
					}

					this._columnsPanel = value;

					if (this._columnsPanel != null)
					{
						this._columnsPanel.Grid = Grid;
						this._columnsPanel.ScrollValueChanged += new EventHandler<EventArgs>(HeaderPanelScrollValueChanged);
					}
				}
			}
		}

		/// <summary> 
		/// The control containing the hidden field list for 
		/// columns.	
		/// </summary>
		public HiddenAxisChooser ColumnChooser
		{
			get
			{
				return this._columnChooser;
			}
			internal set
			{
				// Only a new chooser is wired; a replaced chooser keeps its SelectionChanged
				// handler.
				if (_columnChooser != value)
				{
					_columnChooser = value;

					if (_columnChooser != null)
					{
						_columnChooser.ItemsSource = this.GridLayout.HiddenColumns;

						// Choosing a hidden column makes it visible again and closes the
						// drop-down; a null selection is ignored.
						_columnChooser.SelectionChanged += (sender, args) =>
						{
							if (_columnChooser.SelectedValue != null)
							{
								((PivotDataColumn)(_columnChooser.SelectedValue)).IsVisible = true;
								_columnChooser.IsDropDownOpen = false;
							}
						};
					}
				}
			}
		}

		/// <summary> 
		/// The control containing the hidden field list for 
		/// rows.	
		/// </summary>
		public HiddenAxisChooser RowChooser
		{
			get
			{
				return this._rowChooser;
			}
			internal set
			{
				if (_rowChooser != value)
				{
					_rowChooser = value;

					if (_rowChooser != null)
					{
						_rowChooser.ItemsSource = this.GridLayout.HiddenRows;

						// Choosing a hidden row makes it visible again and closes the drop-down.
						_rowChooser.SelectionChanged += (sender, args) =>
						{
							if (_rowChooser.SelectedValue != null)
							{
								((PivotDataRow)(_rowChooser.SelectedValue)).IsVisible = true;
								_rowChooser.IsDropDownOpen = false;
							}
						};
					}
				}
			}
		}

		/// <summary> 
		/// The control containing the field list that shows 
		/// at the right side of the XamPivotGrid.	
		/// </summary>
		public Panel FieldChooserPanel { get; internal set; }

		/// <summary> 
		/// Returns the <see cref="PivotGridPanel"/> which hosts the view.
		/// </summary>
		public PivotGridPanel Panel { get; internal set; }

		/// <summary> 
		/// Returns the <see cref="XamPivotGrid" />. 
		/// </summary>
		public XamPivotGrid Grid { get; internal set; }

		/// <summary> 
		/// Shortcut to the layout.	
		/// </summary>
		public PivotGridLayout GridLayout
		{
			get
			{
				// Needs Grid to be set first, or this throws.
				return Grid.GridLayout;
			}
		}

		/// <summary>
		/// Used to arrange the things.
		/// </summary>
		/// <param name="finalSize"></param>
		/// <returns></returns>
		protected internal virtual Size Arrange(Size finalSize)
		{
			// The panel is clipped to its final size so children placed off-screen do not draw.
			_clipRg.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
			this.Panel.Clip = this._clipRg;
			this.Panel.UpdateScrollInfo();

			// Returns zero; the panel does the actual sizing.
			return new Size(0,0);
		}

		/// <summary>
		/// Used to measure the things.
		/// </summary>
		/// <param name="availableSize"></param>
		/// <returns></returns>
		protected internal virtual Size Measure(Size availableSize)
		{
			// Only the first child flagged as top-left corner control is used.
			foreach (var child in this.Panel.Children.Cast<FrameworkElement>().Where(PivotGridPanel.GetIsTopLeftCornerControl))
			{
				this.Panel.TopLeftCornerControl = child;
				break;
			}

			// Reset the height of the row headers so that they don't accumulate
			foreach (var row in this.ColumnsHeaderPanel.PrivateRows)
			{
				row.HeightInternal = 0;
			}

			return new Size(0, 0);
		}

		/// <summary> 
		/// Called by the panel to initialize the view.	
		/// </summary>
		public virtual void InitView()
		{
			this.ColumnChooser = GridLayout.ColumnChooser;
			this.RowChooser = GridLayout.RowChooser;
			this.RowsHeaderPanel = GridLayout.RowsHeaderPanel;
			this.ColumnsHeaderPanel = GridLayout.ColumnsHeaderPanel;
			this.FieldChooserPanel = GridLayout.FieldChooserPanel;
			this.DataRowsPanel = GridLayout.DataRowsPanel;

			// The corner control is looked up before Children is cleared so it can be added back
			// after the choosers.
			var child = this.Panel.Children.Cast<FrameworkElement>().Where(PivotGridPanel.GetIsTopLeftCornerControl).FirstOrDefault();

			// Clearing leaves only the two choosers and the corner control in the panel; the other
			// panels are assigned here but not added.
			this.Panel.Children.Clear();

			this.Panel.Children.Add(ColumnChooser);
			this.Panel.Children.Add(RowChooser);

			if (child != null)
			{
				this.Panel.Children.Add(child);
			}
		}

		internal void HeaderPanelScrollValueChanged(object sender, EventArgs e)
		{
			// Any header scroll marks the measured data as stale.
			_isMeasureValid = false;
		}

		internal double GetTopLeftCornerControlHeight()
		{
			if (this.Panel.TopLeftCornerControl != null)
			{
				// DesiredSize is only known after the corner control has been measured; before
				// that the height is 0.
				return this.Panel.TopLeftCornerControl.DesiredSize.Height;
			}
			return 0;
		}

		#region DataRowRecyclingElementType

		/// <summary>
		/// Returns the <see cref="System.Type"/> of the element used to render the data rows in the <see cref="PivotDataRowsPanel"/>
		/// </summary>
		/// <returns>The <see cref="System.Type"/> of the element used to render a data row.</returns>
		protected internal virtual Type DataRowRecyclingElementType()
		{
			return typeof(PivotDataCellsPanel);
		}

		#endregion //DataRowRecyclingElementType

		#region DataRowCreateInstanceOfRecyclingElement

		/// <summary>
		/// Returns a new instance of the element used to render the row's measure cells
		/// </summary>
		protected internal virtual PivotCellsPanel DataRowCreateInstanceOfRecyclingElement()
		{
			return new PivotDataCellsPanel();
		}

		#endregion //DataRowCreateInstanceOfRecyclingElement

		#region CreateRowHeaderCell

		/// <summary>
		/// Returns a new element to be used as a the <see cref="HeaderCell"/>
		/// </summary>
		/// <returns></returns>
		protected internal virtual PivotHeaderCell CreateRowHeaderCell()
		{
			return new PivotRowHeaderCell();
		}

		#endregion //CreateRowHeaderCell

		#region CreateColumnHeaderCell

		/// <summary>
		/// Returns a new element to be used as a the <see cref="HeaderCell"/>
		/// </summary>
		protected internal virtual PivotHeaderCell CreateColumnHeaderCell()
		{
			return new PivotColumnHeaderCell();
		}

		#endregion //CreateColumnHeaderCell

		protected virtual void EstimateSharedColumnWidth(double avaiableWidth)
		{
		}
	}
}
