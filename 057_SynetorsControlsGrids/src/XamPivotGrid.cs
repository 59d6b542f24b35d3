/*
 * A WPF control that shows the result of an IOlapViewModel data source as a pivot grid and lets
 * the user select, drag, edit and navigate its cells. Most dependency property callbacks end in
 * InvalidateScrollPanel and a PropertyChanged notification, while the compact-layout flags and a
 * data source change or result change rebuild the layout through OnArrangeLayout. OnApplyTemplate
 * looks up the template parts (panels, drop areas, scrollbars, field chooser host), wires them to
 * the grid and then arranges the layout. A left button press records the cell and the drag-select
 * type, mouse moves update hover state and may start a zero-interval timer that auto-scrolls and
 * extends the selection, and the button release raises the click. SelectCell, SelectRow and
 * SelectColumn share the SelectionSettings collections and read the Shift and Control keys, and
 * the edit indices saved by ArrangeLayout carry an open editor across a relayout into
 * ArrangeOverride.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Synetors.Controls.Grids.AutomationPeers;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Menus;
using Synetors.DragDrop;
using Synetors.Olap;
using Synetors.Windows;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// A control that allows browsing and analyzing large amounts of data from different points of view.
	/// </summary>
	[TemplatePart(Name = "MainLayout", Type = typeof(PivotGridPanel))]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[UltraLicense("XamPivotGrid", UltraLicenseAttribute.WpfProductType.NetAdvantage)]
	public class XamPivotGrid : Control, ICommandTarget, IPivotViewModel, IPivotScrollInfo, INotifyPropertyChanged, IDisposable, IPivotStringSetting, IPivotDragDrop
	{
		#region Members

		/// <summary>
		/// Number of device-independent pixels the captured mouse must move on either axis before a
		/// drag begins; OnMouseMove compares with a strict greater-than, so a move from (10,10) to
		/// (13,10) is not yet a drag but (14,10) is.
		/// </summary>
		private const int DragOffset = 3;   // Pivot dragging
		/// <summary>
		/// The settings fields below back properties whose getters create the object on first read
		/// and set its Grid back-reference on every read.
		/// </summary>
		private HiddenAxisSettings _hiddenAxisSettings;
		private EditSettings _editSettings;
		private RowsFieldDropAreaControl _rowsDropArea;
		private ColumnsFieldDropAreaControl _columnsDropArea;
		private FiltersFieldDropAreaControl _filtersDropArea;
		private MeasuresFieldDropAreaControl _measuresDropArea;
		private Panel _areaItemChooserControlPanel;
		private PivotColumnResizingSettings _columnResizingSettings;		
		private PivotSortingSettings _sortingSettings;	
		/// <summary>
		/// Only written by SetActiveCell, which raises the changing and changed events around the
		/// assignment.
		/// </summary>
		private PivotCell _activeCell;
		private PivotGridPanel _gridPanel;
		private ScrollBar _verticalScrollbar;
		private ScrollBar _horizontalScrollbar;
		/// <summary>
		/// Cell under the pointer at the last left button press that was not a double click; the
		/// release raises a click only if it happens over this same cell.
		/// </summary>
		private PivotGridCellBase _mouseDownCell;
		/// <summary>
		/// Cell of the previous press, compared with the next press on a cell to detect a double
		/// click.
		/// </summary>
		private PivotGridCellBase _doubleClickCell;
		/// <summary>
		/// DateTime ticks of the most recent press on a cell; ticks are 100 nanoseconds each.
		/// </summary>
		private long _doubleClickTimeStamp = 0;
		/// <summary>
		/// Backing value of MinEmptyRowsHeaderWidth; the setter rejects values under 20 and
		/// positive infinity.
		/// </summary>
		private double _minRowsHeaderWidth;
		private PivotSelectionSettings _selectionSettings;
		/// <summary>
		/// Kind of drag selection returned by the pressed cell's OnCellMouseDown; None means no
		/// drag selection is active, and both button release and lost capture reset it to None.
		/// </summary>
		private PivotDragSelectType _dragSelectType;
		/// <summary>
		/// Last pointer position relative to the root visual, because GetPosition(null) is used;
		/// the timer tick compares it with a panel rectangle expressed in root coordinates.
		/// </summary>
		private Point _mousePosition;		
		private RowsAreaSettings _rowsAreaSettings;
		private ColumnsAreaSettings _columnsAreaSettings;
		private FiltersAreaSettings _filtersAreaSettings;
		private MeasuresAreaSettings _measuresAreaSettings;

		/// <summary>
		/// Created on the first qualifying mouse move with a zero interval, so it ticks as often as
		/// the dispatcher allows while a drag selection runs outside its panel.
		/// </summary>
		private DispatcherTimer _selectRowsCellsTimer;

		/// <summary>
		/// Cell whose row currently has IsMouseOver set; cleared when the pointer leaves all cells
		/// or leaves the grid.
		/// </summary>
		private PivotCellBase _mouseOverCell;

		/// <summary>
		/// Column and row position of the cell being edited, recorded by ArrangeLayout so
		/// ArrangeOverride can put the editor back on the same position of the rebuilt layout.
		/// </summary>
		private int _columnEditIndex;
		private int _rowEditIndex;
		/// <summary>
		/// Set by ArrangeLayout when an edit is open and cleared by the next ArrangeOverride,
		/// whether or not the edit could be restored.
		/// </summary>
		private bool _shouldKeepEdit;
		
		/// <summary>
		/// True once the captured pointer has moved past DragOffset; drag selection and the
		/// auto-scroll timer only act while it is true.
		/// </summary>
		private bool _isDragging;
		/// <summary>
		/// Holds the result of CaptureMouse from the press, so a press whose capture failed never
		/// turns into a drag.
		/// </summary>
		private bool _isMouseCaptured;
		private Point _initialDraggingPosition;
		/// <summary>
		/// Set at the end of OnApplyTemplate; the first LayoutUpdated forces ApplyTemplate when it
		/// is still false.
		/// </summary>
		private bool _isTemplateApplied;
		/// <summary>
		/// Becomes true on the first LayoutUpdated; from then on a newly assigned data source loads
		/// its schema at once in OnDataSourceChanged, while before it the LayoutUpdated handler
		/// does the load.
		/// </summary>
		private bool _layoutUpdated;
		
		private PivotStringSettings _setting;
		
		private Collection<HeaderTemplate> _columnHeaderTemplates;
		private Collection<HeaderTemplate> _rowHeaderTemplates;
		private Collection<DataCellTemplate> _dataCellTemplates;
		private FieldChooser _fieldChooser;

		/// <summary>
		/// One-shot flag consumed by the next AllowCompactLayout or AllowSuperCompactLayout change
		/// callback, which then returns without relayout or notification; it lets one mode switch
		/// the other off without recursion.
		/// </summary>
		private bool _changePropertySilence;

		#endregion

		#region Public properties

		/// <summary>
		/// Gets/Sets the cell which is currently active.
		/// </summary>		
		/// <seealso cref="PivotCell"/>
		/// <seealso cref="PivotCellBase"/>
		/// <seealso cref="PivotCellBaseControl"/>
		/// <seealso cref="PivotGridCellBase"/>				
		public PivotCell ActiveCell
		{
			get
			{
				return _activeCell;
			}
			set
			{
				// Goes through SetActiveCell with PivotInvokeAction.Code, so the cell is focused
				// and scrolled into view but SelectCell is not called, since SetActiveCell only
				// selects for non-code actions.
				this.SetActiveCell(value, PivotCellAlignment.NotSet, PivotInvokeAction.Code, true, true, true);
			}
		}

		/// <summary>
		/// Identifies the <see cref="AllowCompactLayout"/> dependency property.
		/// </summary>
		/// <seealso cref="AllowCompactLayout"/>	
		public static readonly DependencyProperty AllowCompactLayoutProperty =
			DependencyProperty.Register("AllowCompactLayout", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(AllowCompactLayoutChanged));

		/// <summary>
		/// Gets/Sets whether the grid should use compact layout.
		/// </summary>
		/// <seealso cref="AllowCompactLayoutProperty"/>	
		public bool AllowCompactLayout
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.AllowCompactLayoutProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.AllowCompactLayoutProperty, value);
			}
		}
		/// <summary>
		/// The compact and super compact layouts exclude each other. Setting AllowCompactLayout to
		/// true while AllowSuperCompactLayout is true turns the super flag off silently: its
		/// callback sees the silence flag, clears it and returns, and control comes back here to
		/// rebuild the layout once.
		/// </summary>
		private static void AllowCompactLayoutChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			// Reached when SetAllowCompactLayoutSilence caused this change; the flag is cleared so
			// the next real change is handled normally.
			if (grid._changePropertySilence)
			{
				grid._changePropertySilence = false;
				return;
			}

			if (grid.AllowSuperCompactLayout)
				grid.SetAllowSuperCompactLayoutSilence(false);

			// Relayout only when a result exists; ArrangeLayout is used rather than
			// OnArrangeLayout so an open cell editor is restored afterwards.
			if (grid.DataSource != null && grid.DataSource.Result != null)
				grid.ArrangeLayout();

			grid.OnAllowCompactLayoutChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="AllowCompactLayout"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnAllowCompactLayoutChanged(bool newValue, bool oldValue)
		{
			this.OnPropertyChanged("AllowCompactLayout");
		}

		/// <summary>
		/// Raises the silence flag before assigning, so the resulting change callback skips
		/// relayout and the PropertyChanged notification.
		/// </summary>
		internal void SetAllowCompactLayoutSilence(bool value)
		{
			_changePropertySilence = true;
			this.AllowCompactLayout = value;
		}

		/// <summary>
		/// Identifies the <see cref="SuperCompactLayoutIndent"/> dependency property.
		/// </summary>
		/// <seealso cref="SuperCompactLayoutIndent"/>	
		public static readonly DependencyProperty SuperCompactLayoutIndentProperty =
			DependencyProperty.Register("SuperCompactLayoutIndent", typeof(int),
			typeof(XamPivotGrid), new PropertyMetadata(SuperCompactLayoutIndentChanged));

		/// <summary>
		/// Gets/Sets the rows indent when <see cref="AllowSuperCompactLayout"/> is set.
		/// </summary>
		/// <seealso cref="SuperCompactLayoutIndentProperty"/>	
		public int SuperCompactLayoutIndent
		{
			get
			{
				return (int)this.GetValue(XamPivotGrid.SuperCompactLayoutIndentProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.SuperCompactLayoutIndentProperty, value);
			}
		}
		/// <summary>
		/// Row-panel header columns whose width was not set explicitly get their internal width
		/// reset to 0 before the scroll panel is invalidated, so they pick up sizes for the new
		/// indent; explicitly sized columns keep their width.
		/// </summary>
		private static void SuperCompactLayoutIndentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			foreach (PivotHeaderColumn column in grid.GridLayout.PrivateColumnsForRowPanel)
			{
				if (column.IsColumnWidthSetFrom == false)
					column.ColumnWidthInternal = 0;
			}

			grid.OnSuperCompactLayoutIndentChanged((int)e.NewValue, (int)e.OldValue);
			grid.InvalidateScrollPanel();
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="SuperCompactLayoutIndent"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnSuperCompactLayoutIndentChanged(int newValue, int oldValue)
		{
			this.OnPropertyChanged("SuperCompactLayoutIndent");
		}

		/// <summary>
		/// Identifies the <see cref="CompactLayoutIndent"/> dependency property.
		/// </summary>
		/// <seealso cref="CompactLayoutIndent"/>	
		public static readonly DependencyProperty CompactLayoutIndentProperty =
			DependencyProperty.Register("CompactLayoutIndent", typeof(int),
			typeof(XamPivotGrid), new PropertyMetadata(20, new PropertyChangedCallback(CompactLayoutIndentChanged)));

		/// <summary>
		/// Gets/Sets the rows indent when <see cref="AllowCompactLayout"/> is set.
		/// </summary>
		/// <seealso cref="CompactLayoutIndentProperty"/>	
		public int CompactLayoutIndent
		{
			get
			{
				return (int)this.GetValue(XamPivotGrid.CompactLayoutIndentProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.CompactLayoutIndentProperty, value);
			}
		}
		/// <summary>
		/// Unlike the super compact indent, this change leaves column widths alone and only
		/// notifies and invalidates the scroll panel; the registered default is 20.
		/// </summary>
		private static void CompactLayoutIndentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			grid.OnCompactLayoutIndentChanged((int)e.NewValue, (int)e.OldValue);
			grid.InvalidateScrollPanel();
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="CompactLayoutIndent"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnCompactLayoutIndentChanged(int newValue, int oldValue)
		{
			this.OnPropertyChanged("CompactLayoutIndent");
		}

		/// <summary>
		/// Identifies the <see cref="AllowSuperCompactLayout"/> dependency property.
		/// </summary>
		/// <seealso cref="AllowSuperCompactLayout"/>	
		public static readonly DependencyProperty AllowSuperCompactLayoutProperty =
			DependencyProperty.Register("AllowSuperCompactLayout", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(AllowSuperCompactLayoutChanged));

		/// <summary>
		/// Gets/Sets whether the grid should use super compact layout.
		/// </summary>
		/// <seealso cref="AllowSuperCompactLayoutProperty"/>	
		public bool AllowSuperCompactLayout
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.AllowSuperCompactLayoutProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.AllowSuperCompactLayoutProperty, value);
			}
		}
		/// <summary>
		/// Mirror of AllowCompactLayoutChanged: turning super compact layout on clears
		/// AllowCompactLayout through the silence flag, then the layout is rebuilt once when a
		/// result is present.
		/// </summary>
		private static void AllowSuperCompactLayoutChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			if (grid._changePropertySilence)
			{
				grid._changePropertySilence = false;
				return;
			}

			if (grid.AllowCompactLayout)
				grid.SetAllowCompactLayoutSilence(false);

			if (grid.DataSource != null && grid.DataSource.Result != null)
				grid.ArrangeLayout();

			grid.OnAllowSuperCompactLayoutChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="AllowSuperCompactLayout"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnAllowSuperCompactLayoutChanged(bool newValue, bool oldValue)
		{
			this.OnPropertyChanged("AllowSuperCompactLayout");
		}

		/// <summary>
		/// Counterpart of SetAllowCompactLayoutSilence, used by AllowCompactLayoutChanged to switch
		/// this flag off without a second relayout.
		/// </summary>
		internal void SetAllowSuperCompactLayoutSilence(bool value)
		{
			_changePropertySilence = true;
			this.AllowSuperCompactLayout = value;
		}		

		/// <summary>
		/// Identifies the <see cref="AllowHidingColumns"/> dependency property.
		/// </summary>
		/// <seealso cref="AllowHidingColumns"/>	
		public static readonly DependencyProperty AllowHidingColumnsProperty =
			DependencyProperty.Register("AllowHidingColumns", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(AllowHidingColumnsChanged));

		/// <summary>
		/// Gets/Sets whether hiding the column is possible
		/// </summary>
		/// <seealso cref="AllowHidingColumnsProperty"/>	
		public bool AllowHidingColumns
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.AllowHidingColumnsProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.AllowHidingColumnsProperty, value);
			}
		}
		/// <summary>
		/// Forwards to the virtual hook, which invalidates the scroll panel before notifying.
		/// </summary>
		private static void AllowHidingColumnsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;
			grid.OnAllowHidingColumnsChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="AllowHidingColumns"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnAllowHidingColumnsChanged(bool newValue, bool oldValue)
		{
			InvalidateScrollPanel();
			this.OnPropertyChanged("AllowHidingColumns");
		}

		/// <summary>
		/// Identifies the <see cref="AllowHiddingColumns"/> dependency property.
		/// </summary>
		/// <seealso cref="AllowHiddingColumns"/>	
		[System.Obsolete("Please use the AllowHidingColumnsProperty field.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static readonly DependencyProperty AllowHiddingColumnsProperty = XamPivotGrid.AllowHidingColumnsProperty;		
		/// <summary>
		/// Gets/Sets whether hiding the column is possible
		/// </summary>
		/// <seealso cref="AllowHiddingColumnsProperty"/>	
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[System.Obsolete("Please use the AllowHidingColumns property.")]
		public bool AllowHiddingColumns
		{
			// The obsolete misspelled property forwards to AllowHidingColumns, and its static
			// field refers to the same dependency property, so both names read and write one
			// value.
			get
			{
				return this.AllowHidingColumns;
			}
			set
			{
				this.AllowHidingColumns = value;
			}
		}

		/// <summary>
		/// Identifies the <see cref="AllowHidingRows"/> dependency property.
		/// </summary>
		/// <seealso cref="AllowHidingRows"/>	
		public static readonly DependencyProperty AllowHidingRowsProperty =
			DependencyProperty.Register("AllowHidingRows", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(AllowHidingRowsChanged));

		/// <summary>
		/// Gets/Sets whether hiding the row is possible
		/// </summary>
		/// <seealso cref="AllowHidingRowsProperty"/>	
		public bool AllowHidingRows
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.AllowHidingRowsProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.AllowHidingRowsProperty, value);
			}
		}
		/// <summary>
		/// Same pattern as AllowHidingColumnsChanged, for rows.
		/// </summary>
		private static void AllowHidingRowsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;
			grid.OnAllowHidingRowsChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="AllowHidingRows"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnAllowHidingRowsChanged(bool newValue, bool oldValue)
		{
			InvalidateScrollPanel();
			this.OnPropertyChanged("AllowHidingRows");
		}

		/// <summary>
		/// Identifies the <see cref="AllowHiddingRows"/> dependency property.
		/// </summary>
		/// <seealso cref="AllowHiddingRows"/>	
		[System.Obsolete("Please use the AllowHidingRowsProperty field.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static readonly DependencyProperty AllowHiddingRowsProperty = XamPivotGrid.AllowHidingRowsProperty;
		/// <summary>
		/// Gets/Sets whether hiding the row is possible
		/// </summary>
		/// <seealso cref="AllowHiddingRowsProperty"/>	
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[System.Obsolete("Please use the AllowHidingRows property.")]
		public bool AllowHiddingRows
		{
			// Forwards to AllowHidingRows; the obsolete field shares its dependency property.
			get
			{
				return this.AllowHidingRows;
			}
			set
			{
				this.AllowHidingRows = value;
			}
		}

		/// <summary>
		/// Identifies the <see cref="AllowHeaderRowsSorting"/> dependency property.
		/// <see cref="AllowHeaderRowsSorting"/>
		/// </summary>
		public static readonly DependencyProperty AllowHeaderRowsSortingProperty =
			DependencyProperty.Register("AllowHeaderRowsSorting", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(AllowHeaderRowsSortingChanged));

		/// <summary>
		/// Gets/Sets whether sorting on rows is avaiable
		/// </summary>
		/// <see cref="AllowHeaderRowsSortingProperty"/>
		public bool AllowHeaderRowsSorting
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.AllowHeaderRowsSortingProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.AllowHeaderRowsSortingProperty, value);
			}
		}
		/// <summary>
		/// Sorting flags only trigger a scroll panel invalidation in the hook; the header cells
		/// read the flag when they are rebuilt.
		/// </summary>
		private static void AllowHeaderRowsSortingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;
			grid.OnAllowHeaderRowsSortingChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="AllowHeaderRowsSorting"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnAllowHeaderRowsSortingChanged(bool newValue, bool oldValue)
		{
			this.InvalidateScrollPanel();
			this.OnPropertyChanged("AllowHeaderRowsSorting");
		}

		/// <summary>
		/// Identifies the <see cref="AllowHeaderColumnsSorting"/> dependency property.
		/// <see cref="AllowHeaderColumnsSorting"/>
		/// </summary>
		public static readonly DependencyProperty AllowHeaderColumnsSortingProperty =
			DependencyProperty.Register("AllowHeaderColumnsSorting", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(AllowHeaderColumnsSortingChanged));

		/// <summary>
		/// Gets/Sets whether sorting on columns is avaiable
		/// </summary>
		/// <see cref="AllowHeaderColumnsSortingProperty"/>
		public bool AllowHeaderColumnsSorting
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.AllowHeaderColumnsSortingProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.AllowHeaderColumnsSortingProperty, value);
			}
		}
		private static void AllowHeaderColumnsSortingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;
			grid.OnAllowHeaderColumnsSortingChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="AllowHeaderColumnsSorting"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnAllowHeaderColumnsSortingChanged(bool newValue, bool oldValue)
		{
			this.InvalidateScrollPanel();
			this.OnPropertyChanged("AllowHeaderColumnsSorting");
		}

		/// <summary>
		/// Identifies the <see cref="CellStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="CellStyle"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public static readonly DependencyProperty CellStyleProperty =
			DependencyProperty.Register("CellStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(CellStyleChanged));

		/// <summary>
		/// Gets/Sets the <see cref="Style"/> applied to cells hosting a data value.
		/// </summary>
		/// <seealso cref="CellStyleProperty"/>
		/// <seealso cref="PivotGridCellControl"/>		
		public Style CellStyle
		{
			get
			{
				return (Style)this.GetValue(XamPivotGrid.CellStyleProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.CellStyleProperty, value);
			}
		}
		/// <summary>
		/// Has no virtual hook; it invalidates the scroll panel so cells are rebuilt with the new
		/// style and then notifies directly.
		/// </summary>
		private static void CellStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			grid.InvalidateScrollPanel();
			grid.OnPropertyChanged("CellStyle");
		}

		/// <summary>
		/// Gets or sets the standard numeric format string that is used to display values in cells.
		/// </summary>
		public string CellFormatString { get; set; }

		/// <summary>
		/// Gets/Sets the <see cref="ColumnResizingSettings"/> object used to modify different characteristics of the column resizing actions.
		/// </summary>
		/// <seealso cref="ColumnResizingSettings"/>
		public PivotColumnResizingSettings ColumnResizingSettings
		{
			// Created on first read; every read sets Grid to this grid, so an object assigned
			// through the setter receives its back-reference on the next read rather than at
			// assignment.
			get
			{
				if (_columnResizingSettings == null)
				{
					_columnResizingSettings = new PivotColumnResizingSettings();
				}

				_columnResizingSettings.Grid = this;

				return _columnResizingSettings;
			}
			set
			{
				// Reference comparison; assigning the same instance raises no notification.
				if (value != _columnResizingSettings)
				{
					_columnResizingSettings = value;

					this.OnPropertyChanged("ColumnResizingSettings");
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="ColumnsAreaSettings"/> object.
		/// </summary>
		public ColumnsAreaSettings ColumnsAreaSettings
		{
			// Same lazy creation and Grid back-reference as ColumnResizingSettings;
			// OnApplyTemplate reads it to bind the columns drop area.
			get
			{
				if (_columnsAreaSettings == null)
				{
					_columnsAreaSettings = new ColumnsAreaSettings();
				}

				_columnsAreaSettings.Grid = this;

				return _columnsAreaSettings;
			}
			set
			{
				if (_columnsAreaSettings != value)
				{
					_columnsAreaSettings = value;

					this.OnPropertyChanged("ColumnsAreaSettings");
				}
			}
		}

		/// <summary>
		/// Returns a collection, which contains all data rows in the grid.
		/// </summary>
		/// <seealso cref="PivotDataRowCollection"/>
		/// <seealso cref="PivotDataRow"/>		
		/// <seealso cref="PivotGridLayout"/>	
		public PivotDataRowCollection DataRows
		{
			// Delegates to the layout object created in the constructor, so it is never null but
			// is empty until a layout has been built.
			get
			{
				return this.GridLayout.Rows;
			}
		}

		/// <summary>
		/// Returns a collection, which contains all data columns in the grid.
		/// </summary>
		/// <seealso cref="PivotDataColumnCollection"/>
		/// <seealso cref="PivotDataColumn"/>	
		/// <seealso cref="PivotGridLayout"/>	
		public PivotDataColumnCollection DataColumns
		{
			get
			{
				return this.GridLayout.Columns;
			}
		}

		/// <summary>
		/// Identifies the <see cref="DataSource"/> dependency property.
		/// </summary>
		/// <seealso cref="DataSource"/>
		public static readonly DependencyProperty DataSourceProperty =
			DependencyProperty.Register("DataSource", typeof(IOlapViewModel), typeof(XamPivotGrid), new PropertyMetadata(DataSourceChanged));

		/// <summary>
		/// Gets/Sets the data source which is being represented as a cube.
		/// </summary>
		public IOlapViewModel DataSource
		{
			get
			{
				return (IOlapViewModel)this.GetValue(XamPivotGrid.DataSourceProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.DataSourceProperty, value);
			}
		}
		/// <summary>
		/// Casts both values with as, so the virtual handler receives null for a missing source on
		/// either side.
		/// </summary>
		private static void DataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			IOlapViewModel newDataSource = e.NewValue as IOlapViewModel;
			IOlapViewModel oldDataSource = e.OldValue as IOlapViewModel;

			// rebind all available collections
			grid.OnDataSourceChanged(newDataSource, oldDataSource);
		}

		private void AreaItem_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// Stores the source state even when no result is available; only a result triggers a
		/// relayout.
		/// </summary>
		private void DataSourceResultChanged(object sender, ResultChangedEventArgs e)
		{		
			this.DataSourceState = e.SourceState;

			IOlapViewModel model = sender as IOlapViewModel;

			if (model != null && model.Result != null)
			{
				// Measures are considered selected when the data source has at least one measure,
				// e.g. zero measures gives false.
				this.GridLayout.IsMeasureSelectedInternal = model.Measures.Count == 0 ? false : true;
				// Calls OnArrangeLayout directly, so unlike ArrangeLayout an open cell edit is not
				// recorded for restoration.
				this.OnArrangeLayout();
			}
		}

		/// <summary>
		/// Called when the <see cref="DataSource"/> property changes.
		/// </summary>
		protected virtual void OnDataSourceChanged(IOlapViewModel newDataSource, IOlapViewModel oldDataSource)
		{
			// Detaches from the old source first, so its result and collection events no longer
			// reach this grid; removal works with new delegate instances because delegates compare
			// by target and method.
			if (oldDataSource != null)
			{
				this.DataSourceState = null;

				oldDataSource.ResultChanged -= new EventHandler<ResultChangedEventArgs>(this.DataSourceResultChanged);

				oldDataSource.Columns.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(AreaItem_CollectionChanged);
				oldDataSource.Rows.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(AreaItem_CollectionChanged);
				oldDataSource.Measures.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(AreaItem_CollectionChanged);

				// Clearing the two-way bindings keeps the old source from being updated by later
				// changes of the grid's ParentInFront flags.
				BindingOperations.ClearBinding(this, ParentInFrontForColumnsProperty);
				BindingOperations.ClearBinding(this, ParentInFrontForRowsProperty);
			}

			if (newDataSource != null)
			{
				newDataSource.ResultChanged += new EventHandler<ResultChangedEventArgs>(this.DataSourceResultChanged);

				newDataSource.Columns.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(AreaItem_CollectionChanged);
				newDataSource.Rows.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(AreaItem_CollectionChanged);
				newDataSource.Measures.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(AreaItem_CollectionChanged);

				// The grid's current values are pushed into the new source before binding, because
				// a new binding makes the grid take the source's value; this order keeps the
				// grid's settings.
				newDataSource.ParentInFrontForColumns = this.ParentInFrontForColumns;
				newDataSource.ParentInFrontForRows = this.ParentInFrontForRows;

				// Two-way bindings keep the grid's ParentInFront flags and the source's flags in
				// step afterwards.
				Binding bind_columns = new Binding("ParentInFrontForColumns");
				bind_columns.Mode = BindingMode.TwoWay;
				bind_columns.Source = newDataSource;
				this.SetBinding(ParentInFrontForColumnsProperty, bind_columns);

				Binding bind_rows = new Binding("ParentInFrontForRows");
				bind_rows.Mode = BindingMode.TwoWay;
				bind_rows.Source = newDataSource;
				bind_rows.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
				this.SetBinding(ParentInFrontForRowsProperty, bind_rows);

				// When the new source already has a result, the layout is built at once; otherwise
				// DataSourceResultChanged builds it when the result arrives.
				if (newDataSource.Result != null)
				{
					this.GridLayout.Result = newDataSource.Result;
					this.ArrangeLayout();
				}

				// Before the first layout pass the schema load is left to
				// XamPivotGrid_LayoutUpdated, so it is requested once in either case.
				if (_layoutUpdated)
					newDataSource.LoadSchemaAsync();
			}
			else
			{
				// Without a source the layout drops its result and is initialized again, passing
				// true.
				this.GridLayout.Result = null;
				this.GridLayout.InitializeLayout(true);
			}

			this.OnPropertyChanged("DataSource");
		}

		/// <summary>
		/// Gets/Sets the object used to get a custom <see cref="FieldChooser"/> for <see cref="XamPivotGrid"/> instances.
		/// </summary>
		public FieldChooser FieldChooser
		{
			// The setter moves the chooser between grid instances: the old one is removed from the
			// host panel and loses its owner, the new one is added and owned by this grid. Before
			// the template is applied the host panel is null, and OnApplyTemplate adds the chooser
			// later.
			get
			{
				return _fieldChooser;
			}
			set
			{
				if (_fieldChooser != value)
				{
					if (_fieldChooser != null)
					{
						if (_areaItemChooserControlPanel != null)
						{
							_areaItemChooserControlPanel.Children.Remove(_fieldChooser);
						}

						_fieldChooser.Owner = null;
					}

					_fieldChooser = value;

					if (_fieldChooser != null)
					{
						if (_areaItemChooserControlPanel != null)
						{
							_areaItemChooserControlPanel.Children.Add(_fieldChooser);
						}

						_fieldChooser.Owner = this;
					}
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="FiltersAreaSettings"/> object.
		/// </summary>
		public FiltersAreaSettings FiltersAreaSettings
		{
			get
			{
				if (_filtersAreaSettings == null)
				{
					_filtersAreaSettings = new FiltersAreaSettings();
				}

				_filtersAreaSettings.Grid = this;

				return _filtersAreaSettings;
			}
			set
			{
				if (_filtersAreaSettings != value)
				{
					_filtersAreaSettings = value;

					this.OnPropertyChanged("FiltersAreaSettings");
				}
			}
		}

		/// <summary>
		/// Gets/Sets the <see cref="HiddenAxisSettings"/> object used to modify different characteristics.
		/// </summary>
		/// <seealso cref="HiddenAxisSettings"/>
		public HiddenAxisSettings HiddenAxisSettings
		{
			get
			{
				if (_hiddenAxisSettings == null)
				{
					_hiddenAxisSettings = new HiddenAxisSettings();
				}

				_hiddenAxisSettings.Grid = this;

				return _hiddenAxisSettings;
			}
			set
			{
				if (_hiddenAxisSettings != value)
				{
					_hiddenAxisSettings = value;
					_hiddenAxisSettings.Grid = this;

					this.OnPropertyChanged("HiddenAxisSettings");
				}
			}
		}

		/// <summary>
		/// Gets/Sets the <see cref="EditSettings"/> object used to modify different characteristics.
		/// </summary>
		/// <seealso cref="EditSettings"/>
		public EditSettings EditSettings
		{
			get
			{
				if (_editSettings == null)
				{
					_editSettings = new EditSettings();
				}

				_editSettings.Grid = this;

				return _editSettings;
			}
			set
			{
				if (_editSettings != value)
				{
					_editSettings = value;
					this.OnPropertyChanged("EditSettings");
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="EditorStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="EditorStyle"/>	
		public static readonly DependencyProperty EditorStyleProperty =
			DependencyProperty.Register("EditorStyle", typeof(Style),
			typeof(XamPivotGrid), new PropertyMetadata(EditorStyleChanged));

		/// <summary>
		/// Gets/Sets the style applied to cell editors.
		/// </summary>
		/// <seealso cref="EditorStyleProperty"/>	
		public Style EditorStyle
		{
			get
			{
				return (Style)this.GetValue(XamPivotGrid.EditorStyleProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.EditorStyleProperty, value);
			}
		}
		private static void EditorStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;
			grid.OnPropertyChanged("EditorStyle");
		}

		/// <summary>
		/// Identifies the <see cref="EnableAdvancedFiltering"/> dependency property.
		/// <see cref="EnableAdvancedFiltering"/>
		/// </summary>
		public static readonly DependencyProperty EnableAdvancedFilteringProperty =
			DependencyProperty.Register("EnableAdvancedFiltering", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(EnableAdvancedFilteringChanged));

		/// <summary>
		/// Gets/Sets whether to use the advanced filtering
		/// </summary>
		/// <see cref="EnableAdvancedFilteringProperty"/>
		public bool EnableAdvancedFiltering
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.EnableAdvancedFilteringProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.EnableAdvancedFilteringProperty, value);
			}
		}
		private static void EnableAdvancedFilteringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			// For each drop area that already shows items, ItemContainerStyle is set to a fresh
			// Style and then back to null; each change makes the items control restyle its
			// containers, so existing items are rebuilt for the new filtering mode while the
			// property ends up null.
			if (grid.RowsDropControl != null && grid.RowsDropControl.Items.Count > 0)
			{
				grid.RowsDropControl.ItemContainerStyle = new Style();
				grid.RowsDropControl.ItemContainerStyle = null;
			}

			if (grid.ColumnsDropControl != null && grid.ColumnsDropControl.Items.Count > 0)
			{
				grid.ColumnsDropControl.ItemContainerStyle = new Style();
				grid.ColumnsDropControl.ItemContainerStyle = null;
			}

			if (grid.FiltersDropControl != null && grid.FiltersDropControl.Items.Count > 0)
			{
				grid.FiltersDropControl.ItemContainerStyle = new Style();
				grid.FiltersDropControl.ItemContainerStyle = null;
			}

			if (grid.MeasuresDropControl != null && grid.MeasuresDropControl.Items.Count > 0)
			{
				grid.MeasuresDropControl.ItemContainerStyle = new Style();
				grid.MeasuresDropControl.ItemContainerStyle = null;
			}

			// Notified after all four drop areas have been refreshed.
			grid.OnPropertyChanged("EnableAdvancedFiltering");
		}

		/// <summary>
		/// Provides access to methods that modify the presentation layout of the <see cref="XamPivotGrid"/>.
		/// </summary>
		/// <seealso cref="PivotGridLayout"/>
		public PivotGridLayout GridLayout { get; protected set; }

		/// <summary>
		/// Identifies the <see cref="ColumnHeaderStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="ColumnHeaderStyle"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public static readonly DependencyProperty ColumnHeaderStyleProperty =
			DependencyProperty.Register("ColumnHeaderStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(ColumnHeaderStyleChanged));

		/// <summary>
		/// Gets/Sets the <see cref="Style"/> applied to cells in column header.
		/// </summary>
		/// <seealso cref="ColumnHeaderStyleProperty"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public Style ColumnHeaderStyle
		{
			get
			{
				return (Style)this.GetValue(XamPivotGrid.ColumnHeaderStyleProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.ColumnHeaderStyleProperty, value);
			}
		}
		/// <summary>
		/// Same pattern as CellStyleChanged, for column header cells.
		/// </summary>
		private static void ColumnHeaderStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			grid.InvalidateScrollPanel();
			grid.OnPropertyChanged("ColumnHeaderStyle");
		}

		/// <summary>
		/// Gets the <see cref="MeasuresAreaSettings"/> object.
		/// </summary>
		public MeasuresAreaSettings MeasuresAreaSettings
		{
			// Lazily created like the other area settings and bound to the measures drop area in
			// OnApplyTemplate.
			get
			{
				if (_measuresAreaSettings == null)
				{
					_measuresAreaSettings = new MeasuresAreaSettings();
				}

				_measuresAreaSettings.Grid = this;

				return _measuresAreaSettings;
			}
			set
			{
				if (_measuresAreaSettings != value)
				{
					_measuresAreaSettings = value;

					this.OnPropertyChanged("MeasuresAreaSettings");
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="ParentInFrontForColumns"/> dependency property.
		/// </summary>
		/// <seealso cref="ParentInFrontForColumns"/>	
		public static readonly DependencyProperty ParentInFrontForColumnsProperty =
			DependencyProperty.Register("ParentInFrontForColumns", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(ParentInFrontForColumnsChanged));

		/// <summary>
		/// Gets/Sets whether the parent should be forced in front.
		/// </summary>
		/// <seealso cref="ParentInFrontForColumnsProperty"/>	
		public bool ParentInFrontForColumns
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.ParentInFrontForColumnsProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.ParentInFrontForColumnsProperty, value);
			}
		}
		/// <summary>
		/// Also raised when the two-way binding to the data source pushes a new value into the
		/// grid.
		/// </summary>
		private static void ParentInFrontForColumnsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;
			grid.OnParentInFrontForColumnsChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="ParentInFrontForColumns"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnParentInFrontForColumnsChanged(bool newValue, bool oldValue)
		{
			this.OnPropertyChanged("ParentInFrontForColumns");
		}

		/// <summary>
		/// Identifies the <see cref="ParentInFrontForRows"/> dependency property.
		/// </summary>
		/// <seealso cref="ParentInFrontForRows"/>	
		public static readonly DependencyProperty ParentInFrontForRowsProperty =
			DependencyProperty.Register("ParentInFrontForRows", typeof(bool),
			typeof(XamPivotGrid), new PropertyMetadata(ParentInFrontForRowsChanged));

		/// <summary>
		/// Gets/Sets whether the parent should be forced in front.
		/// </summary>
		/// <seealso cref="ParentInFrontForRowsProperty"/>	
		public bool ParentInFrontForRows
		{
			get
			{
				return (bool)this.GetValue(XamPivotGrid.ParentInFrontForRowsProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.ParentInFrontForRowsProperty, value);
			}
		}
		/// <summary>
		/// Same as the columns flag; the binding for rows updates its source on each property
		/// change.
		/// </summary>
		private static void ParentInFrontForRowsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;
			grid.OnParentInFrontForRowsChanged((bool)e.NewValue, (bool)e.OldValue);
		}

		/// <summary>
		///	Provides derived classes an opportunity to handle changes to the <see cref="ParentInFrontForRows"/> property.
		/// </summary>
		/// <param name="newValue">New value</param>
		/// <param name="oldValue">Old value</param>
		protected virtual void OnParentInFrontForRowsChanged(bool newValue, bool oldValue)
		{
			this.OnPropertyChanged("ParentInFrontForRows");
		}

		/// <summary>
		/// Identifies the <see cref="PivotPartType"/> dependency property.
		/// </summary>
		/// <seealso cref="PivotPartType"/>
		public static readonly DependencyProperty PivotPartTypeProperty =
			DependencyProperty.RegisterAttached("PivotPartType", typeof(PivotPartType), typeof(XamPivotGrid), new PropertyMetadata(PivotPartType.None, OnPivotPartTypeChanged));

		/// <summary>
		/// Gets the value of the attached <see cref="PivotPartTypeProperty"/> property
		/// </summary>
		/// <param name="obj">The object whose attached properties values need to be retrived</param>
		/// <returns>The value of the attached property</returns>
		public static PivotPartType GetPivotPartType(DependencyObject obj)
		{
			// Attached property accessor; it can be set on any dependency object, with a default
			// of PivotPartType.None.
			return (PivotPartType)obj.GetValue(PivotPartTypeProperty);
		}

		/// <summary>
		/// Sets the value of the attached <see cref="PivotPartTypeProperty"/> property
		/// </summary>
		/// <param name="obj">The object whose attached property value needs to be set</param>
		/// <param name="value">The value that need to be set</param>
		public static void SetPivotPartType(DependencyObject obj, PivotPartType value)
		{
			obj.SetValue(PivotPartTypeProperty, value);
		}

		/// <summary>
		/// Only a change on the grid itself reaches the virtual hook; values attached to other
		/// elements pass through without effect here.
		/// </summary>
		private static void OnPivotPartTypeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid pivotGrid = target as XamPivotGrid;

			if (pivotGrid != null)
			{
				pivotGrid.OnPivotPartTypeChanged(target as UIElement, e.OldValue, e.NewValue);
			}
		}

		/// <summary>
		/// Called when the attached PivotPartType property changes.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected virtual void OnPivotPartTypeChanged(UIElement element, object oldValue, object newValue)
		{

		}

		/// <summary>
		/// Gets the <see cref="RowsAreaSettings"/> object.
		/// </summary>
		public RowsAreaSettings RowsAreaSettings
		{
			// Unlike the other area settings, this object's PropertyChanged is forwarded through
			// the grid, so the subscription is made when it is created and moved over when it is
			// replaced.
			get
			{
				if (_rowsAreaSettings == null)
				{
					_rowsAreaSettings = new RowsAreaSettings();
					_rowsAreaSettings.PropertyChanged += HeaderAreaSettings_PropertyChanged;
				}

				_rowsAreaSettings.Grid = this;

				return _rowsAreaSettings;
			}
			set
			{
				if (_rowsAreaSettings != value)
				{
					// Unsubscribes the previous object so it no longer raises the grid's
					// PropertyChanged.
					if (_rowsAreaSettings != null)
						_rowsAreaSettings.PropertyChanged -= HeaderAreaSettings_PropertyChanged;

					_rowsAreaSettings = value;
					_rowsAreaSettings.PropertyChanged += HeaderAreaSettings_PropertyChanged;

					this.OnPropertyChanged("RowsAreaSettings");
				}
			}
		}

		/// <summary>
		/// Re-raises the settings' change under the same property name, so grid listeners see the
		/// settings' own property names rather than RowsAreaSettings.
		/// </summary>
		private void HeaderAreaSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged(e.PropertyName);
		}

		/// <summary>
		/// Identifies the <see cref="RowHover"/> dependency property.
		/// </summary>
		/// <seealso cref="RowHover"/>
		public static readonly DependencyProperty RowHoverProperty =
			DependencyProperty.Register("RowHover", typeof(PivotRowHoverType), typeof(XamPivotGrid), new PropertyMetadata(RowHoverChanged));

		/// <summary>
		/// Gets/Sets the way the row hovering works.
		/// </summary>		
		/// <see cref="RowHoverProperty"/>	
		public PivotRowHoverType RowHover
		{
			get
			{
				return (PivotRowHoverType)this.GetValue(XamPivotGrid.RowHoverProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.RowHoverProperty, value);
			}
		}
		private static void RowHoverChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Assigned in the constructor with this grid as its owner.
		/// </summary>
		public PivotRowsManager RowsManager { get; set; }

		/// <summary>
		/// Gets/Sets the <see cref="SelectionSettings"/> object used to modify different characteristics of the grid's cells selection.
		/// </summary>
		/// <seealso cref="SelectionSettings"/>
		public PivotSelectionSettings SelectionSettings
		{
			// Lazily created; reading it from Dispose is avoided by checking the field there
			// instead.
			get
			{
				if (_selectionSettings == null)
				{
					_selectionSettings = new PivotSelectionSettings();
				}

				_selectionSettings.Grid = this;

				return _selectionSettings;
			}
			set
			{
				if (value != _selectionSettings)
				{
					_selectionSettings = value;

					this.OnPropertyChanged("SelectionSettings");
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="RowHeaderStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="RowHeaderStyle"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public static readonly DependencyProperty RowHeaderStyleProperty =
			DependencyProperty.Register("RowHeaderStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(RowHeaderStyleChanged));

		/// <summary>
		/// Gets/Sets the <see cref="Style"/> applied to cells in row header.
		/// </summary>
		/// <seealso cref="RowHeaderStyleProperty"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public Style RowHeaderStyle
		{
			get
			{
				return (Style)this.GetValue(XamPivotGrid.RowHeaderStyleProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.RowHeaderStyleProperty, value);
			}
		}
		/// <summary>
		/// Same invalidate-then-notify pattern as the other header and total styles.
		/// </summary>
		private static void RowHeaderStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			grid.InvalidateScrollPanel();
			grid.OnPropertyChanged("RowHeaderStyle");
		}

		/// <summary>
		/// Identifies the <see cref="TotalRowStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="TotalRowStyle"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public static readonly DependencyProperty TotalRowStyleProperty =
			DependencyProperty.Register("TotalRowStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(TotalRowStyleChanged));

		/// <summary>
		/// Gets/Sets the <see cref="Style"/> applied to cells in row Total area.
		/// </summary>
		/// <seealso cref="TotalRowStyleProperty"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public Style TotalRowStyle
		{
			get
			{
				return (Style)this.GetValue(XamPivotGrid.TotalRowStyleProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.TotalRowStyleProperty, value);
			}
		}
		private static void TotalRowStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			grid.InvalidateScrollPanel();
			grid.OnPropertyChanged("TotalRowStyle");
		}

		/// <summary>
		/// Identifies the <see cref="TotalColumnStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="TotalColumnStyle"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public static readonly DependencyProperty TotalColumnStyleProperty =
			DependencyProperty.Register("TotalColumnStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(TotalColumnStyleChanged));

		/// <summary>
		/// Gets/Sets the <see cref="Style"/> applied to cells in column Total area.
		/// </summary>
		/// <seealso cref="TotalColumnStyleProperty"/>
		/// <seealso cref="PivotGridCellControl"/>	
		public Style TotalColumnStyle
		{
			get
			{
				return (Style)this.GetValue(XamPivotGrid.TotalColumnStyleProperty);
			}
			set
			{
				this.SetValue(XamPivotGrid.TotalColumnStyleProperty, value);
			}
		}
		private static void TotalColumnStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamPivotGrid grid = (XamPivotGrid)obj;

			grid.InvalidateScrollPanel();
			grid.OnPropertyChanged("TotalColumnStyle");
		}

		/// <summary>
		/// Gets/Sets the <see cref="PivotSortingSettings"/> object used to modify different characteristics of the columns sorting.
		/// </summary>
		/// <seealso cref="PivotSortingSettings"/>
		public PivotSortingSettings SortingSettings
		{
			// Lazily created with the Grid back-reference refreshed on each read.
			get
			{
				if (_sortingSettings == null)
				{
					_sortingSettings = new PivotSortingSettings();
				}

				_sortingSettings.Grid = this;

				return _sortingSettings;
			}
			set
			{
				if (_sortingSettings != value)
				{
					_sortingSettings = value;

					this.OnPropertyChanged("SortingSettings");
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="FiltersFieldDropAreaControl"/>.
		/// </summary>
		public FiltersFieldDropAreaControl FiltersDropControl
		{
			// The four drop-area getters return null until OnApplyTemplate has found the matching
			// template parts.
			get
			{
				return _filtersDropArea;
			}
		}

		/// <summary>
		/// Gets the <see cref="RowsFieldDropAreaControl"/>.
		/// </summary>
		public RowsFieldDropAreaControl RowsDropControl
		{
			get
			{
				return _rowsDropArea;
			}
		}

		/// <summary>
		/// Gets the <see cref="ColumnsFieldDropAreaControl"/>.
		/// </summary>
		public ColumnsFieldDropAreaControl ColumnsDropControl
		{
			get
			{
				return _columnsDropArea;
			}
		}

		/// <summary>
		/// Gets the <see cref="MeasuresFieldDropAreaControl"/>.
		/// </summary>
		public MeasuresFieldDropAreaControl MeasuresDropControl
		{
			get
			{
				return _measuresDropArea;
			}
		}

		/// <summary>
		/// Gets/Sets the value, which represents the minimum width of the RowsHeaderPanel in the XamPivotGrid.
		/// </summary>
		public double MinEmptyRowsHeaderWidth
		{
			get
			{
				return _minRowsHeaderWidth;
			}
			set
			{
				// Accepts 20 and above, e.g. 19.5 throws ArgumentOutOfRangeException while 20 is
				// stored; the constructor sets 150.
				if (value < 20 || Double.IsPositiveInfinity(value))
				{
					throw new ArgumentOutOfRangeException("value");
				}
				_minRowsHeaderWidth = value;
			}
		}

		/// <summary>
		/// Gets the collection of column <see cref="HeaderTemplate"/> objects.
		/// </summary>
		public Collection<HeaderTemplate> ColumnHeaderTemplates
		{
			get
			{
				// Created on first read; assigning null makes the next read create a new empty
				// collection.
				return _columnHeaderTemplates ?? (_columnHeaderTemplates=new Collection<HeaderTemplate>());
			}
			set
			{
				_columnHeaderTemplates = value;
			}
		}

		/// <summary>
		/// Gets the collection of row <see cref="HeaderTemplate"/> objects.
		/// </summary>
		public Collection<HeaderTemplate> RowHeaderTemplates
		{
			get
			{
				return _rowHeaderTemplates ?? (_rowHeaderTemplates = new Collection<HeaderTemplate>());
			}
			set
			{
				_rowHeaderTemplates = value;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="DataCellTemplate"/> objects.
		/// </summary>
		public Collection<DataCellTemplate> DataCellTemplates
		{
			get
			{
				return _dataCellTemplates ?? (_dataCellTemplates = new Collection<DataCellTemplate>());
			}
			set
			{
				_dataCellTemplates = value;
			}
		}

		/// <summary>
		/// Returns the value of the cell over which the mouse is hovering at the moment.
		/// </summary>
		/// <seealso cref="PivotGridCellBase"/>	
		public PivotGridCellBase MouseOverCell
		{
			// Updated by OnMouseMove and cleared by OnMouseLeave.
			get
			{
				return _mouseOverCell;
			}
		}

		/// <summary>
		/// Gets/Sets the related <see cref="PivotGridPanel"/>.
		/// </summary>
		internal PivotGridPanel GridPanel
		{
			get
			{
				return _gridPanel;
			}
			set
			{
				// Notifies only on a real change; OnApplyTemplate assigns it from the MainLayout
				// template part.
				if (_gridPanel != value)
				{
					_gridPanel = value;

					this.OnPropertyChanged("GridPanel");
				}
			}
		}

		/// <summary>
		/// Gets data source state changes for <see cref="XamPivotGrid"/> instances.
		/// </summary>
		protected internal Synetors.Olap.DataSourceBase.DataSourceState DataSourceState { get; set; }

		/// <summary>
		/// Gets is the Grid is being Resized.
		/// </summary>
		protected internal bool IsColumnResizing { get; set; }

		/// <summary>
		/// Virtual accessors for the template scrollbars, returned through the explicit
		/// IPivotScrollInfo members at the end of the class.
		/// </summary>
		protected virtual ScrollBar VerticalScrollBar
		{
			get
			{
				return _verticalScrollbar;
			}
		}

		protected virtual ScrollBar HorizontalScrollBar
		{
			get
			{
				return _horizontalScrollbar;
			}
		}

		#endregion Public properties

		#region Constructors

		static XamPivotGrid()
		{
			// Points the default style key at this type so the theme style for XamPivotGrid is
			// applied.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(XamPivotGrid), new FrameworkPropertyMetadata(typeof(XamPivotGrid)));
		}

		/// <summary>
		/// Creates a new instance of PivotGrid.
		/// </summary>
		public XamPivotGrid()
		{
			// Make sure the XamDataTree styles are loaded when the control is used in the designer
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				new XamDataTree();
			}

			// Layout and rows manager are created before anything else because most members, such
			// as DataRows, read GridLayout without a null check.
			this.GridLayout = new PivotGridLayout(this);
			this.RowsManager = new PivotRowsManager(this);

			_initialDraggingPosition = new Point(0, 0);
			_setting = new PivotStringSettings();

			// License validation runs during construction, before any handler is attached.
			Utilities.ValidateLicense(typeof(XamPivotGrid), this);

			// The key handler is registered with handledEventsToo set to true, while both mouse
			// button handlers only receive unhandled events.
			this.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(this.PivotGrid_KeyDown), true);
			this.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.PivotGrid_MouseLeftButtonDown), false);
			this.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.PivotGrid_MouseLeftButtonUp), false);

			// Subscribed once; XamPivotGrid_LayoutUpdated removes itself on the first pass.
			this.LayoutUpdated += new EventHandler(this.XamPivotGrid_LayoutUpdated);

			PivotCellEditController.RegisterGrid(this);
			// Goes through the validating setter; 150 is within the accepted range.
			this.MinEmptyRowsHeaderWidth = 150;

			// Command target registration is tied to Loaded and Unloaded, so the grid is
			// registered only while it is in a loaded tree.
			this.Loaded += delegate(object sender, RoutedEventArgs args)
			{
				CommandSourceManager.RegisterCommandTarget(this);
			};

			this.Unloaded += delegate(object sender, RoutedEventArgs args)
			{
				CommandSourceManager.UnregisterCommandTarget(this);
			};
		}

		#endregion Constructors

		#region Methods

		#region Public methods

		/// <summary>
		/// Releases all managed and unmanaged resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			// Standard dispose pattern; the work is in the virtual Dispose(bool).
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// An overridden render method which fires after the arrange methods are been called.
		/// </summary>
		/// <param name="finalSize"></param>
		/// <remarks>Needed for the editing, to call the editor's Focus method in order for the editor to get the focus
		/// after the arrange finished. Otherwise if we call the Focus method directly from the ProcessUserEdit then it
		/// doesn't work, because when the XamPivotGrid lose the focus there's no cell in edit mode.</remarks>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// Restores an editor recorded by ArrangeLayout once the new layout has been arranged.
			// The bounds check covers a rebuilt layout that is smaller, e.g. an edit at row 5 is
			// not restored when only 4 rows remain, and the flag is cleared either way.
			if (this._shouldKeepEdit)
			{
				if (this._rowEditIndex < this.DataRows.Count && this._columnEditIndex < this.DataColumns.Count)
					PivotCellEditController.ChangeEditCell(this.DataRows[this._rowEditIndex].Cells[this._columnEditIndex]);

				this._shouldKeepEdit = false;
			}

			return base.ArrangeOverride(finalSize);
		}



		/// <summary>
		/// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Clears the layout's view before the template parts are looked up again.
			this.GridLayout.View = null;

			// Every part lookup uses as, so each named part is optional and a missing one simply
			// leaves its field null.
			this.GridPanel = this.GetTemplateChild("MainLayout") as PivotGridPanel;

			if (this.GridPanel != null)
			{
				this.GridPanel.PivotView = this.GridLayout.View;

				this.GridLayout.DataRowsPanel = GetTemplateChild("DataRowsPanel") as PivotDataRowsPanel;
				// Measures on rows/columns
				if (this.GridLayout.DataRowsPanel != null)
				{
					// Header panels become drop targets whose IsDropTarget follows the editability
					// of the matching data source collection.
					this.InitializeHeaderDropArea(this.GridLayout.DataRowsPanel, PivotPartType.Measures);
				}

				this.GridLayout.RowsHeaderPanel = GetTemplateChild("RowsHeaderPanel") as PivotRowsPanel;

				// Pivot dragging
				if (this.GridLayout.RowsHeaderPanel != null)
				{
					this.InitializeHeaderDropArea(this.GridLayout.RowsHeaderPanel, PivotPartType.Rows);
				}

				this.GridLayout.ColumnsHeaderPanel = GetTemplateChild("ColumnsHeaderPanel") as PivotColumnsPanel;

				// Pivot dragging
				if (this.GridLayout.ColumnsHeaderPanel != null)
				{
					this.InitializeHeaderDropArea(this.GridLayout.ColumnsHeaderPanel, PivotPartType.Columns);
				}

				// Hidden columns and rows
				this.GridLayout.ColumnChooser = GetTemplateChild("ColumnChooser") as HiddenAxisChooser;
				this.GridLayout.RowChooser = GetTemplateChild("RowChooser") as HiddenAxisChooser;

				// A shared size column is created when the template's panel does not supply one.
				if (this.GridPanel.SharedSizeColumn == null)
				{
					this.GridPanel.SharedSizeColumn = new ColumnDefinition();
				}

				this.GridLayout.RowsDataAreaPanel = GetTemplateChild("PivotRowsDataArea") as PivotRowDataAreaPanel;
			}

			// The field chooser is hosted only when one has been assigned; the previous host panel
			// is emptied first because a re-applied template provides a new panel.
			if (FieldChooser != null)
			{
				if (_areaItemChooserControlPanel != null)
				{
					_areaItemChooserControlPanel.Children.Clear();
				}

				_areaItemChooserControlPanel = GetTemplateChild("FieldChooserPanel") as Panel;

				if (_areaItemChooserControlPanel != null)
				{
					_areaItemChooserControlPanel.Children.Add(this.FieldChooser);
					this.GridLayout.FieldChooserPanel = _areaItemChooserControlPanel;
				}
			}

			// Each drop area gets its empty-content binding, style and settings subscription from
			// the matching area settings object.
			_rowsDropArea = GetTemplateChild("RowsDropArea") as RowsFieldDropAreaControl;
			this.InitializeDropArea(_rowsDropArea, this.RowsAreaSettings);

			_columnsDropArea = GetTemplateChild("ColumnsDropArea") as ColumnsFieldDropAreaControl;
			this.InitializeDropArea(_columnsDropArea, this.ColumnsAreaSettings);

			_filtersDropArea = GetTemplateChild("FiltersDropArea") as FiltersFieldDropAreaControl;
			this.InitializeDropArea(_filtersDropArea, this.FiltersAreaSettings);

			_measuresDropArea = GetTemplateChild("MeasuresDropArea") as MeasuresFieldDropAreaControl;
			this.InitializeDropArea(_measuresDropArea, this.MeasuresAreaSettings);

			// Handlers are taken off the previous scrollbars before the new parts are fetched, so
			// a re-applied template leaves no handlers on old parts.
			if (_verticalScrollbar != null)
			{
				_verticalScrollbar.Scroll -= VerticalScrollbar_Scroll;
				_verticalScrollbar.ValueChanged -= this._verticalScrollbar_ValueChanged;
			}

			_verticalScrollbar = this.GetTemplateChild("VerticalScrollBar") as ScrollBar;

			if (_verticalScrollbar != null)
			{
				_verticalScrollbar.Scroll += VerticalScrollbar_Scroll;
				_verticalScrollbar.ValueChanged += this._verticalScrollbar_ValueChanged;
				_verticalScrollbar.Orientation = Orientation.Vertical;
				// Both scrollbars start collapsed; OnMouseWheel only scrolls a bar that is
				// visible.
				_verticalScrollbar.Visibility = Visibility.Collapsed;
			}

			if (_horizontalScrollbar != null)
			{
				_horizontalScrollbar.Scroll -= HorizontalScrollbar_Scroll;
				_horizontalScrollbar.ValueChanged -= this._horizontalScrollbar_ValueChanged;
			}

			_horizontalScrollbar = this.GetTemplateChild("HorizontalScrollBar") as ScrollBar;

			if (_horizontalScrollbar != null)
			{
				_horizontalScrollbar.Orientation = Orientation.Horizontal;
				_horizontalScrollbar.Visibility = Visibility.Collapsed;
				_horizontalScrollbar.Scroll += this.HorizontalScrollbar_Scroll;
				_horizontalScrollbar.ValueChanged += this._horizontalScrollbar_ValueChanged;
			}

			// Marks the template as applied so the first LayoutUpdated does not apply it again,
			// then builds the layout for the new parts.
			_isTemplateApplied = true;

			this.OnArrangeLayout();
		}

		/// <summary>
		/// Any change of a scrollbar value re-measures the grid panel so the visible rows and
		/// columns follow the new offset.
		/// </summary>
		private void _horizontalScrollbar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			this.GridPanel.InvalidateMeasure();
		}

		private void _verticalScrollbar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			this.GridPanel.InvalidateMeasure();
		}

		/// <summary>
		/// Raises the <see cref="UIElement.LostMouseCapture"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			// Losing capture, for example to another window, ends any drag and drag selection just
			// as a button release does.
			base.OnLostMouseCapture(e);

			_isDragging = false;
			_isMouseCaptured = false;
			_dragSelectType = PivotDragSelectType.None;
		}

		/// <summary>
		/// Re-entering the grid stops the auto-scroll timer; OnMouseMove starts it again if the
		/// drag continues outside the target panel.
		/// </summary>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);

			if (_selectRowsCellsTimer != null)
			{
				this._selectRowsCellsTimer.Stop();
			}
		}

		/// <summary>
		/// While a column is being resized, leaving the grid keeps the hover state as it is.
		/// </summary>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			if (this.IsColumnResizing)
			{
				return;
			}

			if (_mouseOverCell != null)
			{
				_mouseOverCell.Row.IsMouseOver = false;

				if (_mouseOverCell.Row.Control != null)
				{
					_mouseOverCell.Row.Control.InternalCellMouseLeave(_mouseOverCell);
				}

				_mouseOverCell = null;
			}

			base.OnMouseLeave(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Stored in root coordinates for SelectRowsCellsTimer_Tick.
			_mousePosition = e.GetPosition(null);

			// Start dragging once the captured mouse has moved beyond the drag offset
			if (!_isDragging && _isMouseCaptured)
			{
				// The threshold is measured in grid coordinates against the point recorded at the
				// button press.
				Point p = e.GetPosition(this);
				if (Math.Abs(p.X - _initialDraggingPosition.X) > XamPivotGrid.DragOffset || Math.Abs(p.Y - _initialDraggingPosition.Y) > XamPivotGrid.DragOffset)
				{
					_isDragging = true;
				}
			}

			// Get the current mouse position and its underlying cell			
			Point mousePoint = e.GetPosition(GridPanel);

			// Get the related cell control
			PivotCellBaseControl cellBaseControl = GetCellFromPoint(mousePoint);

			// Hover moves row by row: the previous cell's row loses IsMouseOver and gets a leave
			// call before the new cell's row gets IsMouseOver and an enter call.
			if (cellBaseControl != null)
			{
				if (cellBaseControl.Cell != _mouseOverCell)
				{
					// First deactivate the previous cell and its related control (if present)
					if (_mouseOverCell != null)
					{
						_mouseOverCell.Row.IsMouseOver = false;

						if (_mouseOverCell.Row.Control != null)
						{
							_mouseOverCell.Row.Control.InternalCellMouseLeave(_mouseOverCell);
						}
					}

					// Now update the new active cell
					if (cellBaseControl.Cell != null)
					{
						_mouseOverCell = (PivotCellBase)cellBaseControl.Cell;
						_mouseOverCell.Row.IsMouseOver = true;

						if (_mouseOverCell.Row.Control != null)
						{
							_mouseOverCell.Row.Control.InternalCellMouseEnter(_mouseOverCell);
						}
					}
				}

				// Select range only if the drag select is active (records the left mouse down event)
				if (_dragSelectType != PivotDragSelectType.None)
				{
					if (cellBaseControl.Cell != null && _isDragging)
					{
						cellBaseControl.Cell.OnCellDragging(_dragSelectType);
					}
				}

				//And finally notify that the cell has receieved a mouse move even so that it can refresh the row header
				if (cellBaseControl.Cell != null)
				{
					cellBaseControl.Cell.OnCellMouseMove(e);
				}
			}
			else if (_mouseOverCell != null)
			{
				_mouseOverCell.Row.IsMouseOver = false;
				if (_mouseOverCell.Row.Control != null)
				{
					_mouseOverCell.Row.Control.InternalCellMouseLeave(_mouseOverCell);
				}
				_mouseOverCell = null;
			}

			// Start a timer to process the mouse move selection only if multiple selection is allowed.
			if (_dragSelectType != PivotDragSelectType.None && !this.IsColumnResizing && _isDragging)
			{
				if (this.SelectionSettings.CellSelection == PivotSelectionType.Multiple ||
					this.SelectionSettings.ColumnSelection == PivotSelectionType.Multiple ||
					this.SelectionSettings.RowSelection == PivotSelectionType.Multiple)
				{
					if (_selectRowsCellsTimer == null)
					{
						_selectRowsCellsTimer = new DispatcherTimer();
						_selectRowsCellsTimer.Tick += new EventHandler(this.SelectRowsCellsTimer_Tick);
						_selectRowsCellsTimer.Interval = TimeSpan.FromMilliseconds(0);

					}

					PivotScrollPanel panel = GetScrollPaneFromPoint(mousePoint);
					if (this.HasToStartTimer(panel))
					{
						_selectRowsCellsTimer.Start();
					}

				}
			}

		}

		/// <summary>
		/// Interrupts the framework's element event process for MouseWheel.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			bool handled = false;

			// A negative delta, the wheel turned toward the user, gives +1 and scrolls forward; a
			// positive delta scrolls back.
			int deltaMultiplier = e.Delta < 0 ? 1 : -1;

			// The vertical bar takes precedence; the horizontal bar scrolls only when there is no
			// visible vertical bar.
			if (_verticalScrollbar != null && _verticalScrollbar.Visibility == Visibility.Visible)
			{
				handled = true;

				double moveValue = _verticalScrollbar.SmallChange * deltaMultiplier;
				// Clamps at the top end, e.g. SmallChange 1, Value 9.5 and Maximum 10 give 10; at
				// the low end a ScrollBar coerces its own Value to Minimum.
				if ((_verticalScrollbar.Value + moveValue) > _verticalScrollbar.Maximum)
				{
					_verticalScrollbar.Value = _verticalScrollbar.Maximum;
				}
				else
				{
					_verticalScrollbar.Value += moveValue;
				}
			}
			else
			{
				if (_horizontalScrollbar != null && _horizontalScrollbar.Visibility == Visibility.Visible)
				{
					handled = true;

					double moveValue = _horizontalScrollbar.SmallChange * deltaMultiplier;
					if ((_horizontalScrollbar.Value + moveValue) > _horizontalScrollbar.Maximum)
					{
						_horizontalScrollbar.Value = _horizontalScrollbar.Maximum;
					}
					else
					{
						_horizontalScrollbar.Value += moveValue;
					}
				}
			}



			// The event is only marked handled when a bar moved, so otherwise the wheel keeps
			// bubbling to outer elements.
			if (handled)
			{
				this.GridPanel.InvalidateMeasure();
				e.Handled = true;
			}
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Returns the grid's own automation peer for UI automation clients.
			return new XamPivotGridAutomationPeer(this);
		}

		#endregion Public methods

		#region Internal methods

		#region Private methods

		/// <summary>
		/// Records the position of an open edit before the relayout so ArrangeOverride can reopen
		/// the editor; both branches rebuild the layout the same way.
		/// </summary>
		public void ArrangeLayout()
		{
			if (PivotCellEditController.CurrentEditCell != null)
			{
				this._columnEditIndex = PivotCellEditController.CurrentEditCell.Column.Index;
				this._rowEditIndex = PivotCellEditController.CurrentEditCell.Row.Index;
				this._shouldKeepEdit = true;

				this.OnArrangeLayout();
			}
			else
			{
				this.OnArrangeLayout();
			}
		}

		/// <summary>
		/// Invalidates the horizontal and vertical scrollbars of the scroll panel;
		/// </summary>
		public void InvalidateScrollPanel()
		{
			// Does nothing before the template has supplied GridPanel; otherwise both maximum
			// overrides are reset to -1 and a new measure pass is requested.
			if (this.GridPanel != null)
			{
				this.GridLayout.OverrideHorizontalMax = -1;
				this.GridLayout.OverrideVerticalMax = -1;

				this.GridPanel.InvalidateMeasure();
			}
		}

		#region INotifyDropable Members

		/// <summary>
		/// Returns true unless a PivotItemDragStart handler cancels; with no handler the drag may
		/// start.
		/// </summary>
		bool IPivotDragDrop.RaisePivotItemDragStart(Synetors.DragDrop.DragDropEventArgs dragDropEventArgs, object data)
		{
			PivotItemDragDropStartEventArgs eventArgs = new PivotItemDragDropStartEventArgs(dragDropEventArgs, data);
			if (this.OnPivotItemDragStart(eventArgs))
			{
				return true;
			}
			return false;
		}

		void IPivotDragDrop.RaisePivotItemDragEnter(Synetors.DragDrop.DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data)
		{
			PivotItemDragDropEventArgs eventArgs = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDragEnter(eventArgs);
		}

		void IPivotDragDrop.RaisePivotItemDragLeave(Synetors.DragDrop.DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data)
		{
			PivotItemDragDropEventArgs eventArgs = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDragLeave(eventArgs);
		}

		/// <summary>
		/// A PivotItemDrop handler that sets Handled suppresses the default change. Otherwise a
		/// non-null change action is applied to one collection: for the delete area the collection
		/// that holds the dropped item, else the collection of the target part. When no collection
		/// is found nothing changes.
		/// </summary>
		void IPivotDragDrop.RaisePivotItemDrop(Synetors.DragDrop.DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, int index, NeedChangeAction? changeAction, object data)
		{
			PivotItemDragDropEventArgs eventArgs = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDrop(eventArgs);

			if (eventArgs.Handled)
			{
				return;
			}

			if (changeAction != null)
			{
				// The change is described as one item at the drop index with the given action and
				// target part.
				ModifyCollectionInfo info = new ModifyCollectionInfo();
				info.Index = index;
				info.PivotPartType = pivotPartType;
				info.ChangeAction = changeAction.Value;
				info.Items.Add(data);

				AreaItemsCollection collection = null;

				// Trash can (PivotPartType.DeleteArea)
				if (pivotPartType == PivotPartType.DeleteArea)
				{
					IAreaItemViewModel areaItemViewModel = data as IAreaItemViewModel;
					if (areaItemViewModel != null)
					{
						collection = PivotExtensions.GetItemsCollectionFromItem(this.DataSource, areaItemViewModel);
					}
				}
				else
				{
					collection = PivotExtensions.GetItemCollection(this.DataSource, pivotPartType);
				}

				if (collection == null)
				{
					return;
				}

				PivotExtensions.ModifyCollections(this.DataSource, info, collection);
			}
		}

		void IPivotDragDrop.RaisePivotItemDragEnd(Synetors.DragDrop.DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data)
		{
			PivotItemDragDropEventArgs eventArgs = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDragEnd(eventArgs);
		}

		#endregion INotifyDropable Members

		/// <summary>
		/// Keeps the modifier keys in effect.
		/// </summary>
		protected internal virtual bool SelectCell(PivotCell cell, PivotInvokeAction action)
		{
			return this.SelectCell(cell, action, false);
		}

		/// <summary>
		/// Returns true when a Control-click removed the cell, or when a row selection that
		/// replaced the cell selection reported true; it returns false while a column is being
		/// resized.
		/// </summary>
		protected internal virtual bool SelectCell(PivotCell cell, PivotInvokeAction action, bool ignoreShiftKey)
		{
			if (this.IsColumnResizing)
			{
				return false;
			}

			bool returnValue = false;
			if (cell != null)
			{
				PivotSelectionType selectionType = this.SelectionSettings.CellSelection;

				// Snapshot of the current cells, used only to decide whether
				// SelectedCellsCollectionChanged must be raised.
				PivotSelectedCellsCollection oldValue = new PivotSelectedCellsCollection();
				oldValue.InternalAddRangeSilently(this.SelectionSettings.SelectedCells);

				// In row-action mode a user click on a selectable cell selects its whole row with
				// a span of 1, and the method later returns that result without changing the cell
				// selection.
				if (action != PivotInvokeAction.Code && cell.Row.AllowSelection && this.SelectionSettings.CellSelectionAction == CellSelectionAction.Row)
				{
					returnValue = this.SelectRow(cell.Row as PivotDataRow, action, 1);
				}

				bool shiftKey = false;
				bool controlKey = false;

				//If we are in code AND we need to shift or control than, shiftKey and controlKey should remain false
				if (ignoreShiftKey != true)
				{
					// A mouse-move call counts as Shift, so drag selection extends a range from
					// the anchor; with ignoreShiftKey both keys stay false.
					shiftKey = ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift || action == PivotInvokeAction.MouseMove);
					controlKey = ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);
				}

				// Modifier clicks on a row that forbids selection do nothing in multiple mode.
				if (cell.Row.AllowSelection == false && selectionType == PivotSelectionType.Multiple)
				{
					if (shiftKey || controlKey)
					{
						return false;
					}
				}

				// Row-action mode ends here for user actions, even when the row could not be
				// selected.
				if (action != PivotInvokeAction.Code && this.SelectionSettings.CellSelectionAction == CellSelectionAction.Row)
				{
					return returnValue;
				}

				// A plain click replaces any row or column selection with the cell selection built
				// below.
				if (controlKey == false && shiftKey == false)
				{
					this.SelectionSettings.SelectedRows.Clear();
					this.SelectionSettings.SelectedColumns.Clear();
				}

				// Code may select a cell even when user cell selection is off, by treating the
				// mode as Single.
				if (selectionType == PivotSelectionType.None && action == PivotInvokeAction.Code)
				{
					selectionType = PivotSelectionType.Single;
				}

				if (selectionType != PivotSelectionType.None)
				{
					PivotSelectedCellsCollection selCells = this.SelectionSettings.SelectedCells;

					if (selectionType == PivotSelectionType.Single)
					{
						// Single mode keeps at most one cell; a cell on a row that forbids
						// selection leaves the selection empty.
						selCells.InternalResetItemsSilently();

						if (cell.Row.AllowSelection)
						{
							selCells.SelectItem(cell, false);
						}
					}
					else if (shiftKey && selectionType == PivotSelectionType.Multiple)
					{
						// The anchor is the collection's PivotItem when set, else the last
						// selected cell. Cells added by the previous Shift step are removed first
						// so the range is rebuilt from the anchor rather than added to.
						if (selCells.Count > 0)
						{
							PivotCell cellFrom = (selCells.PivotItem != null) ? selCells.PivotItem : selCells[selCells.Count - 1];      // lets use as cellFrom the last one which was selected
							PivotCellCollection collection = cellFrom.Row.VisibleCells;
							int cellFromIndex = collection.IndexOf(cellFrom);
							int cellFromRowIndex = this.DataRows.IndexOf(cellFrom.DataRow);
							int cellToRowIndex = this.DataRows.IndexOf(cell.DataRow);

							// remove the last shift selected objects
							if (selCells.PivotItem != null)
							{
								int count = selCells.ShiftSelectedItems.Count;
								for (int i = count - 1; i >= 0; i--)
								{
									int index = selCells.IndexOf(selCells.ShiftSelectedItems[i]);
									selCells.InternalRemoveItemSilently(index);
								}
							}

							// If the anchor is not among its row's visible cells, only the target
							// cell is added.
							if (cellFromIndex != -1)
							{
								// Rows are walked from the anchor row toward the target row, and
								// in each row the columns between the anchor column and the target
								// column are selected. Column indexes are clamped to the row's
								// last visible cell, e.g. anchor column 1 and target column 3 on a
								// row with two visible cells select only column 1.
								if (cellFromRowIndex <= cellToRowIndex)
								{
									// move down
									int colFrom = cellFromIndex;

									collection = cell.Row.VisibleCells;
									int colTo = collection.IndexOf(cell);

									for (int rowOrdinal = cellFromRowIndex; rowOrdinal <= cellToRowIndex; rowOrdinal++)
									{
										PivotDataRow row = this.DataRows[rowOrdinal];
										if (row != null)
										{
											collection = row.VisibleCells;
											int max = collection.Count - 1;
											int colFromValue = (colFrom > max) ? max : colFrom;
											int colToValue = (colTo > max) ? max : colTo;

											// The column walk runs left-to-right or right-to-left
											// depending on which side the target lies.
											if (colFrom < colTo)
											{
												for (int colIndex = colFromValue; colIndex <= colToValue; colIndex++)
												{
													PivotCell selCell = collection[colIndex];
													if (selCell != null && selCell.Row.AllowSelection)
													{
														selCells.SelectItem(selCell, true);
													}
												}
											}
											else
											{
												for (int colIndex = colFromValue; colIndex >= colToValue; colIndex--)
												{
													PivotCell selCell = collection[colIndex];
													if (selCell != null && selCell.Row.AllowSelection)
													{
														selCells.SelectItem(selCell, true);
													}
												}
											}
										}
									}
								}
								else
								{
									// move up										
									int colFrom = cellFromIndex;

									collection = cell.Row.VisibleCells;
									int colTo = collection.IndexOf(cell);

									for (int rowOrdinal = cellFromRowIndex; rowOrdinal >= cellToRowIndex; rowOrdinal--)
									{
										PivotDataRow row = this.DataRows[rowOrdinal];
										if (row != null)
										{
											collection = row.VisibleCells;
											int max = collection.Count - 1;
											int colFromValue = (colFrom > max) ? max : colFrom;
											int colToValue = (colTo > max) ? max : colTo;

											if (colFrom < colTo)
											{
												for (int colIndex = colFromValue; colIndex <= colToValue; colIndex++)
												{
													PivotCell selCell = collection[colIndex];
													if (selCell != null && selCell.Row.AllowSelection)
													{
														selCells.SelectItem(selCell, true);
													}
												}
											}
											else
											{
												for (int colIndex = colFromValue; colIndex >= colToValue; colIndex--)
												{
													PivotCell selCell = collection[colIndex];
													if (selCell != null && selCell.Row.AllowSelection)
													{
														selCells.SelectItem(selCell, true);
													}
												}
											}
										}
									}
								}
							}
							else
							{
								if (cell.Row.AllowSelection)
									selCells.SelectItem(cell, true);
							}
						}
						else
						{
							if (cell.Row.AllowSelection)
								selCells.SelectItem(cell, true);
						}
					}
					else if (controlKey)
					{
						// on mouse down
						if (action == PivotInvokeAction.Click)
						{
							if (selCells.Contains(cell))
							{
								int index = selCells.IndexOf(cell);
								selCells.InternalRemoveItemSilently(index);
								returnValue = true;
							}
							else
							{
								if (cell.Row.AllowSelection)
									selCells.SelectItem(cell, false);
							}
						}
					}
					else
					{
						// Multiple mode without modifiers behaves like Single: the selection is
						// reset to the clicked cell.
						selCells.InternalResetItemsSilently();

						if (cell.Row.AllowSelection)
						{
							selCells.SelectItem(cell, false);
						}
					}

					// Listeners are told only when the selection really differs from the snapshot;
					// the scroll panel is redrawn in either case.
					this.OnSelectedCellsCollectionChanged(oldValue, this.SelectionSettings.SelectedCells);
					this.InvalidateScrollPanel();
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Works like SelectCell for columns, where columnSpan covers adjacent columns under one
		/// header, e.g. a span of 3 at index 4 affects columns 4, 5 and 6. Columns have no
		/// AllowSelection check, and the method returns true only for a Control-click.
		/// </summary>
		protected internal virtual bool SelectColumn(PivotDataColumn dataColumn, PivotInvokeAction action, int columnSpan)
		{
			if (this.IsColumnResizing)
			{
				return false;
			}

			bool returnValue = false;
			if (dataColumn != null)
			{
				PivotSelectionType selectionType = this.SelectionSettings.ColumnSelection;
				PivotSelectedColumnsCollection oldValue = new PivotSelectedColumnsCollection();
				oldValue.InternalAddRangeSilently(this.SelectionSettings.SelectedColumns);

				bool shiftKey = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift || action == PivotInvokeAction.MouseMove;
				bool controlKey = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
				// A plain click replaces cell and row selections with the column selection.
				if (controlKey == false && shiftKey == false)
				{
					this.SelectionSettings.SelectedCells.Clear();
					this.SelectionSettings.SelectedRows.Clear();
				}

				// Code may select a column even when user column selection is off.
				if (selectionType == PivotSelectionType.None && action == PivotInvokeAction.Code)
				{
					selectionType = PivotSelectionType.Single;
				}
				if (selectionType != PivotSelectionType.None)
				{
					PivotSelectedColumnsCollection selColumns = this.SelectionSettings.SelectedColumns;

					if (selectionType == PivotSelectionType.Single)
					{
						selColumns.InternalResetItemsSilently();

						this.SelectRangeColumn(dataColumn, columnSpan, ref selColumns, false);
					}
					else if (shiftKey)
					{
						if (selColumns.Count > 0)
						{
							// Shift with an existing selection extends from the anchor through
							// SelectShiftColumns; without one the clicked span is selected as a
							// range.
							this.SelectShiftColumns(selColumns, dataColumn, columnSpan);
						}
						else
						{
							this.SelectRangeColumn(dataColumn, columnSpan, ref selColumns, true);
						}
					}
					else if (controlKey)
					{
						// on mouse down
						if (action == PivotInvokeAction.Click)
						{
							// Control-click toggles each column of the span on its own, so a
							// partly selected span becomes its inverse.
							int columnIndex = this.DataColumns.IndexOf(dataColumn);
							for (int i = 0; i < columnSpan; i++)
							{
								if (this.DataColumns[columnIndex + i].IsSelected)
								{
									int index = selColumns.IndexOf(this.DataColumns[columnIndex + i]);
									selColumns.InternalRemoveItemSilently(index);
								}
								else
								{
									selColumns.SelectItem(this.DataColumns[columnIndex + i], false);
								}
							}
							returnValue = true;
						}
					}
					else
					{
						selColumns.InternalResetItemsSilently();

						this.SelectRangeColumn(dataColumn, columnSpan, ref selColumns, false);
					}

					this.OnSelectedColumnsCollectionChanged(oldValue, this.SelectionSettings.SelectedColumns);
					this.InvalidateScrollPanel();
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Row counterpart of SelectColumn, adding the row's AllowSelection checks; span covers
		/// adjacent rows under one header.
		/// </summary>
		protected internal virtual bool SelectRow(PivotDataRow row, PivotInvokeAction action, int span)
		{
			if (this.IsColumnResizing)
			{
				return false;
			}

			bool returnValue = false;
			if (row != null)
			{
				PivotSelectionType selectionType = this.SelectionSettings.RowSelection;

				PivotSelectedRowsCollection oldValue = new PivotSelectedRowsCollection();
				oldValue.InternalAddRangeSilently(this.SelectionSettings.SelectedRows);

				bool shiftKey = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift || action == PivotInvokeAction.MouseMove;
				bool controlKey = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
				if (controlKey == false && shiftKey == false)
				{
					this.SelectionSettings.SelectedCells.Clear();
					this.SelectionSettings.SelectedColumns.Clear();
				}

				// Modifier clicks on an unselectable row are ignored.
				if (row.AllowSelection == false)
				{
					if (shiftKey || controlKey)
					{
						return false;
					}
				}

				if (selectionType == PivotSelectionType.None && action == PivotInvokeAction.Code)
				{
					selectionType = PivotSelectionType.Single;
				}

				if (selectionType != PivotSelectionType.None)
				{
					PivotSelectedRowsCollection selRows = this.SelectionSettings.SelectedRows;

					if (selectionType == PivotSelectionType.Single)
					{
						selRows.InternalResetItemsSilently();

						if (row.AllowSelection)
						{
							this.SelectRangeRow(row, span, ref selRows, false);
						}
					}
					else if (shiftKey)
					{
						// Shift extends from the anchor; with nothing selected yet a selectable
						// row starts a range marked as a Shift selection.
						if (selRows.Count > 0)
						{
							this.SelectShiftRows(selRows, row, span);
						}
						else
						{
							if (row.AllowSelection)
								this.SelectRangeRow(row, span, ref selRows, true);
						}
					}
					else if (controlKey)
					{
						// on mouse down
						if (action == PivotInvokeAction.Click)
						{
							// Control-click toggles every row of the span individually.
							int rowIndex = this.DataRows.IndexOf(row);
							for (int i = 0; i < span; i++)
							{
								if (this.DataRows[rowIndex + i].IsSelected)
								{
									int index = selRows.IndexOf(this.DataRows[rowIndex + i]);
									selRows.InternalRemoveItemSilently(index);
								}
								else
								{
									selRows.SelectItem(this.DataRows[rowIndex + i], false);
								}
							}
							returnValue = true;
						}
					}
					else
					{
						selRows.InternalResetItemsSilently();

						if (row.AllowSelection)
						{
							this.SelectRangeRow(row, span, ref selRows, false);
						}
					}

					this.OnSelectedRowsCollectionChanged(oldValue, this.SelectionSettings.SelectedRows);
					this.InvalidateScrollPanel();
				}
			}
			return returnValue;
		}

		/// <summary>
		/// The three Unselect methods do nothing when the item is not selected; otherwise they
		/// remove it through the collection's public Remove.
		/// </summary>
		public void UnselectCell(PivotCell cell)
		{
			if (this.SelectionSettings.SelectedCells.Contains(cell))
			{
				this.SelectionSettings.SelectedCells.Remove(cell);
			}
		}

		public void UnselectRow(PivotDataRow row)
		{
			if (this.SelectionSettings.SelectedRows.Contains(row))
			{
				this.SelectionSettings.SelectedRows.Remove(row);
			}
		}

		public void UnselectColumn(PivotDataColumn dataColumn)
		{
			if (this.SelectionSettings.SelectedColumns.Contains(dataColumn))
			{
				this.SelectionSettings.SelectedColumns.Remove(dataColumn);
			}
		}

		/// <summary>
		/// Scrolls the active cell to view the grid.
		/// </summary>
		public void ScrollCellIntoView(PivotCellBase cell)
		{
			this.ScrollCellIntoView(cell, PivotCellAlignment.NotSet);
		}

		/// <summary>
		/// No-op before the template has provided GridPanel or for a null cell; otherwise the panel
		/// scrolls with the given alignment.
		/// </summary>
		private void ScrollCellIntoView(PivotCellBase cell, PivotCellAlignment alignment)
		{
			if (this.GridPanel != null && cell != null)
			{
				this.GridPanel.ScrollCellIntoView(cell, alignment);
			}
		}

		/// <summary>
		/// Moves the edit mode to the specified cell.
		/// </summary>
		/// <param name="cell">The cell which should enter edit mode.</param>
		/// <param name="completeEdit">If true, the current user edit is processed first.</param>
		public void MoveEditCell(PivotCell cell, bool completeEdit)
		{
			// With completeEdit the pending user edit is processed first, and when ProcessUserEdit
			// returns true the edit cell is left unchanged.
			if (completeEdit)
			{
				if (PivotCellEditController.ProcessUserEdit(this))
					return;
			}

			PivotCellEditController.ChangeEditCell(cell);
		}

		/// <summary>
		/// Updates the layout of the PivotGrid
		/// </summary>
		protected internal virtual void OnArrangeLayout()
		{
			// Setting ActiveCell to null goes through SetActiveCell and raises the changing
			// events; the three selections are then emptied before the layout is rebuilt.
			this.ActiveCell = null;
			this.SelectionSettings.SelectedCells.Clear();
			this.SelectionSettings.SelectedRows.Clear();
			this.SelectionSettings.SelectedColumns.Clear();

			// Result and measure flag are copied even before the template exists, but the layout
			// is only initialized once GridPanel is present; OnApplyTemplate calls this method
			// again at that point.
			if (this.DataSource != null && this.DataSource.Result != null)
			{
				this.GridLayout.IsMeasureSelectedInternal = this.DataSource.Measures.Count == 0 ? false : true;
				this.GridLayout.Result = this.DataSource.Result;
			}

			if (this.GridPanel != null)
			{
				this.GridPanel.InvalidateMeasure();

				this.GridLayout.InitializeLayout();

				// LayoutLoaded is raised after InitializeLayout, so handlers see the rebuilt rows
				// and columns.
				this.OnLayoutLoaded();
			}
		}

		#region Selection

		public event EventHandler<PivotSelectionCollectionChangedEventArgs<PivotSelectedCellsCollection>> SelectedCellsCollectionChanged;

		/// <summary>
		/// Raised only when there are subscribers and the contents differ: different counts, or an
		/// old cell missing from the new set. For example {A,B} to {B,C} raises, while {A,B} to
		/// {B,A} does not.
		/// </summary>
		protected internal virtual void OnSelectedCellsCollectionChanged(PivotSelectedCellsCollection previouslySelectedCells, PivotSelectedCellsCollection newSelectedCells)
		{
			if (this.SelectedCellsCollectionChanged != null)
			{
				bool shouldRaiseEvent = false;
				if (previouslySelectedCells.Count != newSelectedCells.Count)
				{
					shouldRaiseEvent = true;
				}
				else
				{
					if (previouslySelectedCells.Any(cell => newSelectedCells.Contains(cell) == false))
					{
						shouldRaiseEvent = true;
					}
				}

				if (shouldRaiseEvent)
				{
					this.SelectedCellsCollectionChanged(this, new PivotSelectionCollectionChangedEventArgs<PivotSelectedCellsCollection>
					{
						NewSelectedItems = newSelectedCells,
						PreviouslySelectedItems = previouslySelectedCells
					});
				}
			}
		}



		public event EventHandler<PivotSelectionCollectionChangedEventArgs<PivotSelectedRowsCollection>> SelectedRowsCollectionChanged;

		/// <summary>
		/// Same comparison as for cells, applied to rows.
		/// </summary>
		protected internal virtual void OnSelectedRowsCollectionChanged(PivotSelectedRowsCollection previouslySelectedRows, PivotSelectedRowsCollection newSelectedRows)
		{
			if (this.SelectedRowsCollectionChanged != null)
			{
				bool shouldRaiseEvent = false;
				if (previouslySelectedRows.Count != newSelectedRows.Count)
				{
					shouldRaiseEvent = true;
				}
				else
				{
					if (previouslySelectedRows.Any(row => newSelectedRows.Contains(row) == false))
					{
						shouldRaiseEvent = true;
					}
				}

				if (shouldRaiseEvent)
				{
					this.SelectedRowsCollectionChanged(this, new PivotSelectionCollectionChangedEventArgs<PivotSelectedRowsCollection>
					{
						NewSelectedItems = newSelectedRows,
						PreviouslySelectedItems = previouslySelectedRows
					});
				}
			}
		}



		public event EventHandler<PivotSelectionCollectionChangedEventArgs<PivotSelectedColumnsCollection>> SelectedColumnsCollectionChanged;

		/// <summary>
		/// Same comparison as for cells, applied to columns.
		/// </summary>
		protected internal virtual void OnSelectedColumnsCollectionChanged(PivotSelectedColumnsCollection previouslySelectedColumns, PivotSelectedColumnsCollection newSelectedColumns)
		{
			if (this.SelectedColumnsCollectionChanged != null)
			{
				bool shouldRaiseEvent = false;
				if (previouslySelectedColumns.Count != newSelectedColumns.Count)
				{
					shouldRaiseEvent = true;
				}
				else
				{
					if (previouslySelectedColumns.Any(dataColumn => newSelectedColumns.Contains(dataColumn) == false))
					{
						shouldRaiseEvent = true;
					}
				}

				if (shouldRaiseEvent)
				{
					this.SelectedColumnsCollectionChanged(this, new PivotSelectionCollectionChangedEventArgs<PivotSelectedColumnsCollection>
					{
						NewSelectedItems = newSelectedColumns,
						PreviouslySelectedItems = previouslySelectedColumns
					});
				}
			}
		}



		/// <summary>
		/// Keeps the modifier keys in effect when selecting.
		/// </summary>
		protected internal virtual void SetActiveCell(PivotCell cell, PivotCellAlignment alignment, PivotInvokeAction action, bool allowSelection, bool setFocus, bool scrollIntoView)
		{
			this.SetActiveCell(cell, alignment, action, allowSelection, setFocus, scrollIntoView, false);
		}


		/// <summary>
		/// Sets which cell should be the active cell.
		/// </summary>
		/// <param name="cell">The cell which should be the active cell.</param>
		/// <param name="alignment">The alignment used when the cell is scrolled into view.</param>
		/// <param name="action">The action which caused the active cell to be changed.</param>
		/// <param name="allowSelection">If true, the active cell will be selected.</param>
		/// <param name="setFocus">If true, the active cell will receive the focus.</param>
		/// <param name="scrollIntoView">If true, the active cell will be scrolled into view.</param>
		/// <param name="ignoreShiftKey">If true, the modifier keys are ignored while selecting.</param>
		protected internal virtual void SetActiveCell(PivotCell cell, PivotCellAlignment alignment, PivotInvokeAction action, bool allowSelection, bool setFocus, bool scrollIntoView, bool ignoreShiftKey)
		{
			bool handled = false;

			// Nothing to do when there is neither an old nor a new active cell.
			if (this.ActiveCell == null && cell == null)
			{
				return;
			}

			// Re-activating the current cell raises no events; it only brings focus back. The walk
			// goes up the visual parents of the focused element, and if the cell control is among
			// them focus is already inside the cell; otherwise the hosted content control is
			// focused when it is hit-test visible, and the cell control itself as a last resort.
			if (this.ActiveCell == cell)
			{
				handled = false;

				if (cell.Control != null)
				{
					DependencyObject currentObject = FocusManager.GetFocusedElement(this) as DependencyObject;

					if (currentObject != null)
					{
						while (!handled && currentObject != null)
						{
							if (currentObject == cell.Control)
							{
								handled = true;
							}
							else
							{
								try
								{
									currentObject = VisualTreeHelper.GetParent(currentObject);
								}
								catch
								{
									// Walking the visual tree of a grid in an inactive tab can throw; stop the walk.
									currentObject = null;
								}
							}
						}
					}

					if (handled == false)
					{
						Control control = cell.Control.Content as Control;

						if (control != null && control.IsHitTestVisible)
						{
							handled = control.Focus();
						}
					}

					if (handled == false)
					{
						cell.Control.Focus();
					}
				}
				return;
			}

			PivotCell newActiveCell = cell;

			if (newActiveCell == null)
			{
				cell = null;
			}

			// Selection happens before ActiveCellChanging, so a handler that cancels the change
			// still leaves the new selection in place.
			if (action != PivotInvokeAction.Code)
			{
				if (allowSelection == true)
				{
					this.SelectCell(newActiveCell, action, ignoreShiftKey);
				}
			}

			PivotActiveCellChangingEventArgs e = new PivotActiveCellChangingEventArgs();
			e.NewActiveCell = cell;
			e.PreviousActiveCell = this.ActiveCell;

			// Handlers can set Cancel to keep the current active cell.
			this.OnActiveCellChanging(e);

			if (!e.Cancel)
			{
				PivotCellBase oldActiveCell = _activeCell;

				_activeCell = cell;

				// The old row is marked inactive only when the new cell lies on another row, and
				// the new row is marked active only when it differs from the old one, so moving
				// within a row leaves IsActive untouched.
				if (oldActiveCell != null)
				{
					PivotRowBase activeRow = null;
					if (cell != null)
					{
						activeRow = cell.Row;
					}

					oldActiveCell.EnsureCurrentState();

					if (oldActiveCell.Row != activeRow)
					{
						oldActiveCell.Row.IsActive = false;
					}
				}
				if (cell != null)
				{
					if (oldActiveCell == null || oldActiveCell.Row != cell.Row)
					{
						cell.Row.IsActive = true;
					}

					cell.EnsureCurrentState();

					// Same focus walk as for the unchanged cell, done only when focus was
					// requested and the cell has a control.
					if (setFocus && cell.Control != null)
					{
						handled = false;

						DependencyObject currentObject = FocusManager.GetFocusedElement(this) as DependencyObject;

						if (currentObject != null)
						{
							while (!handled && currentObject != null)
							{
								if (currentObject == cell.Control)
								{
									handled = true;
								}
								else
								{
									try
									{
										currentObject = VisualTreeHelper.GetParent(currentObject);
									}
									catch (Exception)
									{
										// Walking the visual tree of a grid in an inactive tab can throw; stop the walk.
										currentObject = null;
									}
								}
							}
						}

						if (handled == false)
						{
							Control control = cell.Control.Content as Control;

							if (control != null && control.IsHitTestVisible)
							{
								handled = control.Focus();
							}
						}

						if (handled == false)
						{
							cell.Control.Focus();
						}
					}

					if (scrollIntoView)
					{
						this.ScrollCellIntoView(cell, alignment);
					}
				}

				// Raised only for a change that was not cancelled.
				this.OnActiveCellChanged();
			}
		}

		#endregion Selection

		/// <summary>
		/// Returns true, meaning the drag may start, when there is no handler or the handler did
		/// not cancel.
		/// </summary>
		protected virtual bool OnPivotItemDragStart(PivotItemDragDropStartEventArgs args)
		{
			if (this.PivotItemDragStart != null)
			{
				this.PivotItemDragStart(this, args);
				return !args.Cancel;
			}
			return true;
		}

		protected virtual void OnPivotItemDragEnter(PivotItemDragDropEventArgs args)
		{
			if (this.PivotItemDragEnter != null)
			{
				this.PivotItemDragEnter(this, args);
			}
		}

		protected virtual void OnPivotItemDragLeave(PivotItemDragDropEventArgs args)
		{
			if (this.PivotItemDragLeave != null)
			{
				this.PivotItemDragLeave(this, args);
			}
		}

		/// <summary>
		/// Handlers may set Handled on the arguments to stop the default collection change in
		/// RaisePivotItemDrop.
		/// </summary>
		protected virtual void OnPivotItemDrop(PivotItemDragDropEventArgs args)
		{
			if (this.PivotItemDrop != null)
			{
				this.PivotItemDrop(this, args);
			}
		}

		protected virtual void OnPivotItemDragEnd(PivotItemDragDropEventArgs args)
		{
			if (this.PivotItemDragEnd != null)
			{
				this.PivotItemDragEnd(this, args);
			}
		}

		#region Private Start

		/// <summary>
		/// True when the pointer is outside the panel where the drag selection started. For example
		/// a column drag over the rows panel returns true, over the data rows panel false; a null
		/// panel, the pointer over no scroll panel, also returns true.
		/// </summary>
		private bool HasToStartTimer(PivotScrollPanel panel)
		{
			if (_dragSelectType == PivotDragSelectType.Column && !(panel is PivotColumnsPanel || panel is PivotDataRowsPanel))
			{
				return true;
			}

			if (_dragSelectType == PivotDragSelectType.Row && !(panel is PivotRowsPanel || panel is PivotDataRowsPanel))
			{
				return true;
			}

			if (_dragSelectType == PivotDragSelectType.Cell && !(panel is PivotDataRowsPanel))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Ties a drop area to its settings: EmptyContent is bound two-way to
		/// EmptyHeaderAreaContent, the header area style is applied only when one is set, and later
		/// settings changes reach the drop area through its handler.
		/// </summary>
		private void InitializeDropArea(PivotGridFieldsDropAreaControl dropAreaControl, HeaderAreaSettings settings)
		{
			if (dropAreaControl != null)
			{
				dropAreaControl.PivotViewModel = this;

				Binding bind_EmptyContent = new Binding("EmptyHeaderAreaContent");
				bind_EmptyContent.Mode = BindingMode.TwoWay;
				bind_EmptyContent.Source = settings;
				dropAreaControl.SetBinding(FieldsDropAreaControl.EmptyContentProperty, bind_EmptyContent);

				if (settings.HeaderAreaStyle != null)
				{
					dropAreaControl.Style = settings.HeaderAreaStyle;
				}

				settings.PropertyChanged += new PropertyChangedEventHandler(dropAreaControl.DropAreaSettings_PropertyChanged);
			}
		}

		// Pivot dragging
		internal void InitializeHeaderDropArea(PivotScrollPanel headerPanel, PivotPartType pivotPartType)
		{
			// Header panels without a drop target are left alone.
			DropTarget dropTarget = DragDropManager.GetDropTarget(headerPanel);

			if (dropTarget == null)
			{
				return;
			}

			string bindPath = null;

			// The binding path is relative to the grid, so IsDropTarget follows the editability of
			// the data source's rows, columns or measures collection; other part types get no
			// binding.
			switch (pivotPartType)
			{
				case PivotPartType.Rows:
					{
						bindPath = "DataSource.Rows.IsEditable";
						break;
					}
				case PivotPartType.Columns:
					{
						bindPath = "DataSource.Columns.IsEditable";
						break;
					}
				// Measures on rows/columns
				case PivotPartType.Measures:
					{
						bindPath = "DataSource.Measures.IsEditable";
						break;
					}
			}

			if (bindPath == null)
			{
				return;
			}

			Binding binding = new Binding(bindPath);
			binding.Source = this;

			BindingOperations.SetBinding(dropTarget, DropTarget.IsDropTargetProperty, binding);
		}

		/// <summary>
		/// Hit-tests the grid panel at a point in its coordinates and climbs the visual parents to
		/// the nearest cell control; returns null when nothing or no cell is hit.
		/// </summary>
		private PivotCellBaseControl GetCellFromPoint(Point mousePoint)
		{
			PivotCellBaseControl returnValue = null;

			HitTestResult result = VisualTreeHelper.HitTest(GridPanel, mousePoint);

			if (result != null)
			{
				for (DependencyObject current = result.VisualHit; current != null; current = VisualTreeHelper.GetParent(current))
				{
					if (current is PivotCellBaseControl)
					{
						returnValue = (PivotCellBaseControl)current;
						break;
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Climbs from the hit element to the nearest PivotScrollPanel, skipping PivotCellsPanel,
		/// so the result is the header or data panel that holds the cells.
		/// </summary>
		private PivotScrollPanel GetScrollPaneFromPoint(Point mousePoint)
		{
			HitTestResult result = VisualTreeHelper.HitTest(GridPanel, mousePoint);

			if (result != null)
			{
				DependencyObject current = result.VisualHit;

				while (current != null && (!(current is PivotScrollPanel) || current is PivotCellsPanel))
				{
					current = VisualTreeHelper.GetParent(current);
				}
				return current as PivotScrollPanel;
			}

			return null;
		}

		/// <summary>
		/// Same climb as GetScrollPaneFromPoint, starting from a given element instead of a hit
		/// test.
		/// </summary>
		private static PivotScrollPanel GetScrollPanelFromSource(DependencyObject obj)
		{
			while (obj != null && (!(obj is PivotScrollPanel) || obj is PivotCellsPanel))
			{
				// Get his parent
				obj = VisualTreeHelper.GetParent(obj);
			}

			return obj as PivotScrollPanel;
		}

		/// <summary>
		/// Scrolling by the bar itself re-measures the grid panel when it exists.
		/// </summary>
		private void VerticalScrollbar_Scroll(object sender, ScrollEventArgs e)
		{
			if (GridPanel != null)
			{
				GridPanel.InvalidateMeasure();
			}
		}

		private void HorizontalScrollbar_Scroll(object sender, ScrollEventArgs e)
		{
			if (GridPanel != null)
			{
				GridPanel.InvalidateMeasure();
			}
		}

		#endregion Private Start

		#region Event handlers

		/// <summary>
		/// Ends any drag: drag type, capture, flags and the auto-scroll timer are all reset before
		/// the click is considered.
		/// </summary>
		private void PivotGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			_dragSelectType = PivotDragSelectType.None;
			this.ReleaseMouseCapture();

			_isDragging = false;
			_isMouseCaptured = false;

			if (_selectRowsCellsTimer != null)
			{
				_selectRowsCellsTimer.Stop();
			}

			if (_mouseDownCell != null)
			{
				Point mousePoint = e.GetPosition(GridPanel);

				// Try to get the PivotCellControl under the mouse
				PivotCellBaseControl cellControl = this.GetCellFromPoint(mousePoint);

				// The click is raised only when the button is released over the cell where it was
				// pressed; pressing on A and releasing on B gives no click.
				if (cellControl != null && cellControl.Cell == _mouseDownCell)
				{
					_mouseDownCell.OnCellClick();
				}

				_mouseDownCell = null;
			}
		}

		private void PivotGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A pending edit is processed first; when ProcessUserEdit returns true the press is
			// ignored, otherwise any edit is closed before the press is handled.
			if (PivotCellEditController.ProcessUserEdit(this)) return;
			PivotCellEditController.ChangeEditCell(null);

			bool doubleClick = false;
			long timeNow = System.DateTime.Now.Ticks;
			// Start point for the DragOffset check in OnMouseMove.
			_initialDraggingPosition = e.GetPosition(this);

			Point mousePoint = e.GetPosition(GridPanel);

			// Try to get the PivotCellControl under the mouse
			PivotCellBaseControl cellControl = this.GetCellFromPoint(mousePoint);

			if (cellControl != null && cellControl.Cell != null)
			{
				// Determine if this is a double click on the same cell
				if (timeNow - _doubleClickTimeStamp <= 4000000 /*400 ms*/ && cellControl.Cell == _doubleClickCell)
				{
					doubleClick = true;
				}
				// Refreshed on every press on a cell, so the double-click window always runs from
				// the latest press.
				_doubleClickTimeStamp = System.DateTime.Now.Ticks;

				// If this is a double click, raise the "DoubleClick" event on the underlying cell
				// and reset the variables
				PivotGridCellBase cellBase = cellControl.Cell;

				if (doubleClick)
				{
					if (cellBase != null)
					{
						cellControl.Cell.OnCellDoubleClick();
					}

					// After a double click both cells are cleared, so a third quick press starts
					// over rather than counting as another double click.
					_doubleClickCell = _mouseDownCell = null;
				}
				else if (cellBase != null && IsColumnResizing == false)
				{
					// The cell decides which drag selection its press begins; the mouse is
					// captured only when a drag selection started, and the capture result is kept.
					_dragSelectType = cellControl.Cell.OnCellMouseDown(e);

					if (_dragSelectType != PivotDragSelectType.None)
					{
						_isMouseCaptured = this.CaptureMouse();
					}

					_doubleClickCell = _mouseDownCell = cellControl.Cell;
				}
				else if (cellBase != null && IsColumnResizing)
				{
					_doubleClickCell = cellControl.Cell;
				}
			}
			else
			{
				// A press outside any cell clears both remembered cells.
				_doubleClickCell = _mouseDownCell = null;
			}
		}

		private void PivotGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled) return;

			if (this.ActiveCell != null)
			{
				// Enter opens the editor on the active cell when the edit controller allows it;
				// otherwise the key goes to the active cell like any other key.
				if (e.Key == Key.Enter)
				{
					var activeCell = this.ActiveCell;
					if (PivotCellEditController.ShouldGoInEditMode(activeCell))
					{
						PivotCellEditController.ChangeEditCell(activeCell);

						return;
					}
				}


				e.Handled = this.ActiveCell.HandleKeyDown(e.Key);
			}

			if (e.Handled == false)
			{
				switch (e.Key)
				{
					// PageUp moves QueringRowsCount minus one rows up in the same cell index,
					// clamped at row 0, e.g. from row 30 with a count of 10 to row 21. Without an
					// active cell it starts from the first visible row and column.
					case Key.PageUp:
						{
							if (this.GridLayout != null && this.GridLayout.QueringRowsCount > 0)
							{
								int prevVisibleCellIndex = this.ActiveCell != null ? ((PivotDataRow)this.ActiveCell.Row).Cells.IndexOf(this.ActiveCell) : this.GridLayout.VisibleColumnStartIndex;
								int currentRowIndex = this.ActiveCell != null ? this.DataRows.IndexOf((PivotDataRow)this.ActiveCell.Row) : this.GridLayout.VisibleRowStartIndex;

								int rowIndex = currentRowIndex - this.GridLayout.QueringRowsCount + 1;
								if (rowIndex < 0)
									rowIndex = 0;

								PivotDataRow row = this.DataRows[rowIndex];

								if (row != null && row.Cells.Count > 0)
								{
									this.SetActiveCell(row.Cells[prevVisibleCellIndex], PivotCellAlignment.Top, PivotInvokeAction.Keyboard, true, true, true);
								}
							}
							break;
						}
					// PageDown moves QueringRowsCount minus one rows down, clamped to the last
					// row, e.g. from row 30 with a count of 10 to row 39, and aligns the new cell
					// to the bottom.
					case Key.PageDown:
						{
							if (this.GridLayout != null && this.GridLayout.QueringRowsCount > 0)
							{
								int prevVisibleCellIndex = this.ActiveCell != null ? ((PivotDataRow)this.ActiveCell.Row).Cells.IndexOf(this.ActiveCell) : this.GridLayout.VisibleColumnStartIndex;
								int currentRowIndex = this.ActiveCell != null ? this.DataRows.IndexOf((PivotDataRow)this.ActiveCell.Row) : this.GridLayout.VisibleRowStartIndex;

								int rowIndex = currentRowIndex + this.GridLayout.QueringRowsCount - 1;
								if (rowIndex >= this.DataRows.Count)
									rowIndex = this.DataRows.Count - 1;

								PivotDataRow row = this.DataRows[rowIndex];

								if (row != null && row.Cells.Count > 0)
								{
									this.SetActiveCell(row.Cells[prevVisibleCellIndex], PivotCellAlignment.Bottom, PivotInvokeAction.Keyboard, true, true, true);
								}
							}
							break;
						}
				}
			}
		}

		/// <summary>
		/// Runs while a drag selection is outside its panel. It finds the panel for the drag type,
		/// builds its rectangle in root coordinates, scrolls one unit toward the pointer, clamps
		/// the pointer into the panel and selects whatever cell lies under that clamped point.
		/// </summary>
		private void SelectRowsCellsTimer_Tick(object sender, EventArgs e)
		{
			Rect scrollPanelRect = Rect.Empty;
			Panel panel;
			switch (_dragSelectType)
			{
				case PivotDragSelectType.None:
					{
						return;
					}
				case PivotDragSelectType.Column:
					{
						panel = this.GridLayout.View.ColumnsHeaderPanel;
						break;
					}
				case PivotDragSelectType.Row:
					{
						panel = this.GridLayout.View.RowsHeaderPanel;
						break;
					}
				case PivotDragSelectType.Cell:
					{
						panel = this.GridLayout.View.DataRowsPanel;
						break;
					}
				default:
					return;
			}

			// The scroll panel can be animated out of view during a drag, so the layout clip is used
			// when present and the layout slot otherwise. A hit test on a panel outside of the mouse
			// capture may throw an ArgumentException, which is ignored.
			try
			{
				GeneralTransform transform = panel.TransformToVisual(PlatformProxy.GetRootVisual(panel));
				Point uiScrollPanelOrigin = transform.Transform(new Point(0, 0));

				System.Windows.Media.Geometry clipGeometry = LayoutInformation.GetLayoutClip(panel);

				scrollPanelRect = clipGeometry == null
					? LayoutInformation.GetLayoutSlot(panel)
					: clipGeometry.Bounds;

				scrollPanelRect.X = uiScrollPanelOrigin.X;
				scrollPanelRect.Y = uiScrollPanelOrigin.Y;
			}
			catch (ArgumentException)
			{
			}

			// Without a usable rectangle there is nothing to scroll or select, so the timer stops
			// itself.
			if (scrollPanelRect.IsEmpty)
			{
				_selectRowsCellsTimer.Stop();
				return;
			}

			double top = scrollPanelRect.Y;
			double bottom = scrollPanelRect.Bottom;
			double left = scrollPanelRect.X;
			double right = scrollPanelRect.Right;

			// The pointer is clamped inside the panel so the hit test lands on an edge cell, e.g.
			// a panel spanning Y 100 to 400 with the pointer at 450 uses Y 399.
			double mouseY = _mousePosition.Y;
			if (mouseY < top)
			{
				mouseY = top;
			}
			else if (mouseY >= bottom)
			{
				mouseY = bottom - 1;
			}

			double mouseX = _mousePosition.X;
			if (mouseX < left)
			{
				mouseX = left;
			}
			else if (mouseX >= right)
			{
				mouseX = right - 1;
			}

			// Horizontal auto-scroll applies to cell and column drags only; row drags scroll only
			// vertically.
			if (_dragSelectType == PivotDragSelectType.Cell || _dragSelectType == PivotDragSelectType.Column)
			{
				if (_horizontalScrollbar != null)
				{
					if (_mousePosition.X < left)
					{
						_horizontalScrollbar.Value -= 1;
					}
					else if (_mousePosition.X > right)
					{
						_horizontalScrollbar.Value += 1;
					}
				}
			}
			if (_verticalScrollbar != null)
			{
				if (_mousePosition.Y < top)
				{
					_verticalScrollbar.Value -= 1;
				}
				else if (_mousePosition.Y > bottom)
				{
					_verticalScrollbar.Value += 1;
				}
			}

			PivotCellBaseControl cellControl = null;

			Point curpoint = new Point(mouseX, mouseY);
			// The clamped root point is translated into panel coordinates before the hit test.
			curpoint = PlatformProxy.GetRootVisual(panel).TranslatePoint(curpoint, panel);

			HitTestResult result = VisualTreeHelper.HitTest(panel, curpoint);

			if (result != null)
			{
				for (DependencyObject current = result.VisualHit; current != null; current = VisualTreeHelper.GetParent(current))
				{
					if (current is PivotCellBaseControl)
					{
						cellControl = (PivotCellBaseControl)current;
						break;
					}
				}
			}

			// The selection call uses the MouseMove action, which the Select methods treat like
			// Shift, so the range grows from the anchor.
			if (cellControl != null && cellControl.Cell != null)
			{
				if (_dragSelectType == PivotDragSelectType.Cell)
				{
					this.SelectCell(cellControl.Cell as PivotCell, PivotInvokeAction.MouseMove);
				}
				else if (_dragSelectType == PivotDragSelectType.Row)
				{

					this.SelectRow(((PivotCellBase)cellControl.Cell).Row as PivotDataRow, PivotInvokeAction.MouseMove, 1);
				}
				else
				{
					this.SelectColumn(((PivotCellBase)cellControl.Cell).Column as PivotDataColumn, PivotInvokeAction.MouseMove, 1);
				}
			}
		}

		/// <summary>
		/// Extends a row selection from the anchor to the target row. Rows added by the previous
		/// Shift step are removed, and the start moves to the farthest of them beyond the anchor in
		/// the opposite direction of travel, so an earlier range on that side is kept.
		/// </summary>
		private void SelectShiftRows(PivotSelectedRowsCollection selectedRows, PivotDataRow row, int span)
		{
			PivotDataRow rowFrom = (selectedRows.PivotItem != null) ? selectedRows.PivotItem : selectedRows[selectedRows.Count - 1];      // lets use as cellFrom the last one which was selected
			int rowFromIndex = this.DataRows.IndexOf(rowFrom);
			int rowToIndex = this.DataRows.IndexOf(row);

			// remove the last shift selected objects
			if (selectedRows.PivotItem != null)
			{
				int count = selectedRows.ShiftSelectedItems.Count;
				for (int i = count - 1; i >= 0; i--)
				{
					PivotDataRow r = selectedRows.ShiftSelectedItems[i];
					int index = selectedRows.IndexOf(r);
					selectedRows.InternalRemoveItemSilently(index);

					if (rowToIndex > rowFromIndex)
					{
						if (r.Index < rowFromIndex)
						{
							rowFromIndex = r.Index;
						}
					}
					else if (rowToIndex < rowFromIndex)
					{
						if (r.Index > rowFromIndex)
						{
							rowFromIndex = r.Index;
						}
					}

				}
			}

			// Downward, the range runs through the span, e.g. anchor 5, target 8 and span 2 select
			// rows 5 to 9, skipping rows that forbid selection.
			if (rowFromIndex < rowToIndex)
			{
				rowToIndex += span - 1;
				for (int rowIndex = rowFromIndex; rowIndex <= rowToIndex; rowIndex++)
				{
					PivotDataRow r = this.DataRows[rowIndex];
					if (r != null && r.AllowSelection)
					{
						selectedRows.SelectItem(r, true);
					}
				}
			}
			else
			{
				// Upward or on the same row; on the same row a span that fits starts from its last
				// row, e.g. anchor 5, span 3 and ten rows select rows 7 down to 5.
				if (rowFromIndex == rowToIndex && (rowFromIndex + span <= this.DataRows.Count))
				{
					rowFromIndex += span - 1;
				}

				for (int rowIndex = rowFromIndex; rowIndex >= rowToIndex; rowIndex--)
				{
					PivotDataRow r = this.DataRows[rowIndex];
					if (r != null && r.AllowSelection)
					{
						selectedRows.SelectItem(r, true);
					}
				}
			}
		}

		/// <summary>
		/// Column counterpart of SelectShiftRows with the same anchor and span rules; columns are
		/// added without an AllowSelection check.
		/// </summary>
		private void SelectShiftColumns(PivotSelectedColumnsCollection selectedColumns, PivotDataColumn column, int span)
		{
			PivotDataColumn columnFrom = (selectedColumns.PivotItem != null) ? selectedColumns.PivotItem : selectedColumns[selectedColumns.Count - 1];      // lets use as cellFrom the last one which was selected
			int columnFromIndex = this.DataColumns.IndexOf(columnFrom);
			int columnToIndex = this.DataColumns.IndexOf(column);

			// remove the last shift selected objects
			if (selectedColumns.PivotItem != null)
			{
				int count = selectedColumns.ShiftSelectedItems.Count;
				for (int i = count - 1; i >= 0; i--)
				{
					PivotDataColumn r = selectedColumns.ShiftSelectedItems[i];
					int index = selectedColumns.IndexOf(r);
					selectedColumns.InternalRemoveItemSilently(index);


					if (columnToIndex > columnFromIndex)
					{
						if (r.Index < columnFromIndex)
						{
							columnFromIndex = r.Index;
						}
					}
					else if (columnToIndex < columnFromIndex)
					{
						if (r.Index > columnFromIndex)
						{
							columnFromIndex = r.Index;
						}
					}

				}
			}

			if (columnFromIndex < columnToIndex)
			{
				columnToIndex += span - 1;
				for (int r = columnFromIndex; r <= columnToIndex; r++)
				{
					PivotDataColumn c = this.DataColumns[r];
					if (c != null)
					{
						selectedColumns.SelectItem(c, true);
					}
				}
			}
			else
			{
				if (columnFromIndex == columnToIndex && (columnFromIndex + span <= this.DataColumns.Count))
				{
					columnFromIndex += span - 1;
				}

				for (int r = columnFromIndex; r >= columnToIndex; r--)
				{
					PivotDataColumn c = this.DataColumns[r];
					if (c != null)
					{
						selectedColumns.SelectItem(c, true);
					}
				}
			}
		}

		/// <summary>
		/// Selects the row and the span minus one rows after it, e.g. index 3 with span 3 selects
		/// rows 3, 4 and 5. A span above one always passes true to SelectItem, the same value the
		/// Shift-range selection passes.
		/// </summary>
		private void SelectRangeRow(PivotDataRow row, int span, ref PivotSelectedRowsCollection selectedRows, bool shiftKey)
		{
			bool shift = span > 1 ? true : shiftKey;

			int rowfrom = this.GridLayout.Rows.IndexOf(row), rowto = rowfrom + span;
			rowfrom++;
			selectedRows.SelectItem(row, shift);

			for (; rowfrom < rowto; rowfrom++)
			{
				PivotDataRow rowTmp = this.GridLayout.Rows[rowfrom];
				selectedRows.SelectItem(rowTmp, shift);
			}
		}

		/// <summary>
		/// Column counterpart of SelectRangeRow with the same span rule.
		/// </summary>
		private void SelectRangeColumn(PivotDataColumn dataColumn, int span, ref PivotSelectedColumnsCollection selectedColumns, bool shiftKey)
		{
			bool shift = span > 1 ? true : shiftKey;

			int columnfrom = this.GridLayout.Columns.IndexOf(dataColumn), columnto = columnfrom + span;
			columnfrom++;
			selectedColumns.SelectItem(dataColumn, shift);

			for (; columnfrom < columnto; columnfrom++)
			{
				PivotDataColumn dataColumnTmp = this.GridLayout.Columns[columnfrom];
				selectedColumns.SelectItem(dataColumnTmp, shift);
			}
		}

		/// <summary>
		/// Runs on the first layout pass only: applies the template if it was not applied yet,
		/// detaches itself, marks the pass so later data sources load their schema at once, and
		/// loads the current source's schema.
		/// </summary>
		private void XamPivotGrid_LayoutUpdated(object sender, EventArgs e)
		{
			if (_isTemplateApplied == false)
			{
				this.ApplyTemplate();
			}

			this.LayoutUpdated -= this.XamPivotGrid_LayoutUpdated;
			_layoutUpdated = true;

			if (DataSource != null)
			{
				// Load the schema once the first layout pass is done.
				DataSource.LoadSchemaAsync();
			}
		}

		#endregion Event handlers

		#endregion Private methods

		#endregion Internal methods

		public event EventHandler<PivotActiveCellChangingEventArgs> ActiveCellChanging;

		/// <summary>
		/// Handlers receive the previous and new active cell and may cancel the change.
		/// </summary>
		protected internal virtual void OnActiveCellChanging(PivotActiveCellChangingEventArgs e)
		{
			if (this.ActiveCellChanging != null)
			{
				this.ActiveCellChanging(this, e);
			}
		}



		public event EventHandler<EventArgs> ActiveCellChanged;

		protected internal virtual void OnActiveCellChanged()
		{
			if (this.ActiveCellChanged != null)
			{
				this.ActiveCellChanged(this, EventArgs.Empty);
			}
		}



		/// <summary>
		/// Occurs when the user expands or collapses a row or a column. This event is cancelable.
		/// </summary>
		public event EventHandler<PivotCancellableAxisEventArgs> AxisExpansionChanging;

		/// <summary>
		/// Returns the Cancel value set by handlers, so true stops the expansion change; with no
		/// handler the change goes ahead.
		/// </summary>
		protected internal virtual bool OnAxisExpansionChanging(PivotHeaderCell cell)
		{
			if (this.AxisExpansionChanging != null)
			{
				PivotCancellableAxisEventArgs axisExpansionChangingEventArgs = new PivotCancellableAxisEventArgs();
				axisExpansionChangingEventArgs.HeaderCell = cell;

				this.AxisExpansionChanging(this, axisExpansionChangingEventArgs);

				return axisExpansionChangingEventArgs.Cancel;
			}
			return false;
		}



		/// <summary>
		/// Occurs when the user has expanded or collapsed a row or a column.
		/// </summary>
		public event EventHandler<PivotAxisExpansionChangedEventArgs> AxisExpansionChanged;

		protected internal virtual void OnAxisExpansionChanged(PivotHeaderCell cell)
		{
			if (this.AxisExpansionChanged != null)
			{
				this.AxisExpansionChanged(this, new PivotAxisExpansionChangedEventArgs { HeaderCell = cell });
			}
		}




		public event EventHandler<PivotCellControlAttachedEventArgs> CellControlAttached;

		/// <summary>
		/// Returns the IsDirty flag set by handlers; false when no handler is attached.
		/// </summary>
		protected internal virtual bool OnCellControlAttached(PivotCell cell)
		{
			if (this.CellControlAttached != null)
			{
				PivotCellControlAttachedEventArgs cellAttachedEventArgs = new PivotCellControlAttachedEventArgs();
				cellAttachedEventArgs.Cell = cell;

				this.CellControlAttached(this, cellAttachedEventArgs);

				return cellAttachedEventArgs.IsDirty;
			}
			return false;
		}



		public event EventHandler<PivotCellClickedEventArgs> CellClicked;

		protected internal virtual void OnCellClicked(PivotCell cell)
		{
			if (this.CellClicked != null)
			{
				this.CellClicked(this, new PivotCellClickedEventArgs { Cell = cell });
			}
		}



		public event EventHandler<PivotCellClickedEventArgs> CellDoubleClicked;

		protected internal virtual void OnCellDoubleClicked(PivotCell cell)
		{
			if (this.CellDoubleClicked != null)
			{
				this.CellDoubleClicked(this, new PivotCellClickedEventArgs { Cell = cell });
			}
		}




		/// <summary>
		/// Occurs before a new, sorted column is created. This event is cancelable.
		/// </summary>
		public event EventHandler<PivotSortingCancellableEventArgs> ColumnSorting;

		/// <summary>
		/// Handlers see the column's current IsSorted value as the previous direction; the returned
		/// Cancel value stops the sort.
		/// </summary>
		protected internal virtual bool OnColumnSorting(PivotDataColumn sortedColumn, PivotSortDirection sortDirection)
		{
			if (this.ColumnSorting != null)
			{
				PivotSortingCancellableEventArgs sortingCancel = new PivotSortingCancellableEventArgs();
				sortingCancel.Column = sortedColumn;
				sortingCancel.NewSortDirection = sortDirection;
				sortingCancel.PreviousSortDirection = sortedColumn.IsSorted;

				this.ColumnSorting(this, sortingCancel);

				return sortingCancel.Cancel;
			}
			return false;
		}



		/// <summary>
		/// Occurs when a column has been sorted.
		/// </summary>
		public event EventHandler<PivotSortedColumnEventArgs> ColumnSorted;

		protected internal virtual void OnColumnSorted(PivotDataColumn sortedColumn, PivotSortDirection sortDirection)
		{
			if (this.ColumnSorted != null)
			{
				this.ColumnSorted(this, new PivotSortedColumnEventArgs { Column = sortedColumn, PreviousSortDirection = sortDirection });
			}
		}



		/// <summary>
		/// Event, which is fired before the column resizing is executed.
		/// </summary>
		public event EventHandler<PivotCancellableColumnResizingEventArgs> ColumnResizing;

		/// <summary>
		/// Returns true when a handler cancels the resize to the given width.
		/// </summary>
		protected internal virtual bool OnColumnResizing(Collection<PivotColumnBase> columns, double newWidth)
		{
			if (this.ColumnResizing != null)
			{
				PivotCancellableColumnResizingEventArgs resizeCancel = new PivotCancellableColumnResizingEventArgs();
				resizeCancel.Columns = columns;
				resizeCancel.Width = newWidth;

				this.ColumnResizing(this, resizeCancel);

				return resizeCancel.Cancel;
			}
			return false;
		}



		/// <summary>
		/// Event, which is raised after the column resizing is finished.
		/// </summary>
		public event EventHandler<PivotColumnResizedEventArgs> ColumnResized;

		/// <summary>
		/// Handlers receive a read-only wrapper over a copy of the columns, so the grid's own
		/// collection cannot be changed through the event.
		/// </summary>
		protected internal virtual void OnColumnResized(Collection<PivotColumnBase> columns)
		{
			if (this.ColumnResized != null)
			{
				List<PivotColumnBase> columnList = new List<PivotColumnBase>(columns);
				this.ColumnResized(this, new PivotColumnResizedEventArgs { Columns = new ReadOnlyCollection<PivotColumnBase>(columnList) });
			}
		}



		public event EventHandler<PivotHeaderCellClickedEventArgs> HeaderCellClicked;

		protected internal virtual void OnHeaderCellClicked(PivotHeaderCell cell)
		{
			if (this.HeaderCellClicked != null)
			{
				this.HeaderCellClicked(this, new PivotHeaderCellClickedEventArgs { Cell = cell });
			}
		}



		public event EventHandler<PivotCancellableAxisEventArgs> AxisHeaderSortChanging;

		/// <summary>
		/// Returns Cancel from the handlers, false without any.
		/// </summary>
		protected internal virtual bool OnAxisHeaderSortChanging(PivotHeaderCell cell)
		{
			if (this.AxisHeaderSortChanging != null)
			{
				PivotCancellableAxisEventArgs axisExpansionChangingEventArgs = new PivotCancellableAxisEventArgs();
				axisExpansionChangingEventArgs.HeaderCell = cell;

				this.AxisHeaderSortChanging(this, axisExpansionChangingEventArgs);

				return axisExpansionChangingEventArgs.Cancel;
			}
			return false;
		}



		public event EventHandler<PivotAxisHeaderSortChangedEventArgs> AxisHeaderSrotChanged;

		protected internal virtual void OnAxisHeaderSrotChanged(PivotHeaderCell cell)
		{
			if (this.AxisHeaderSrotChanged != null)
			{
				this.AxisHeaderSrotChanged(this, new PivotAxisHeaderSortChangedEventArgs { HeaderCell = cell });
			}
		}



		public event EventHandler<PivotCancellableColumnEventArgs> ColumnVisibilityChanging;

		/// <summary>
		/// Returns true when a handler cancels the visibility change of the column.
		/// </summary>
		protected internal virtual bool OnColumnVisibilityChanging(PivotDataColumn column)
		{
			if (this.ColumnVisibilityChanging != null)
			{
				PivotCancellableColumnEventArgs visibilityCancel = new PivotCancellableColumnEventArgs();
				visibilityCancel.Column = column;

				this.ColumnVisibilityChanging(this, visibilityCancel);

				return visibilityCancel.Cancel;
			}
			return false;
		}



		public event EventHandler<PivotColumnEventArgs> ColumnVisibilityChanged;

		protected internal virtual void OnColumnVisibilityChanged(PivotDataColumn column)
		{
			if (this.ColumnVisibilityChanged != null)
			{
				PivotColumnEventArgs args = new PivotColumnEventArgs();
				args.Column = column;

				this.ColumnVisibilityChanged(this, args);
			}
		}



		public event EventHandler<PivotCancellableRowEventArgs> RowVisibilityChanging;

		/// <summary>
		/// Returns true when a handler cancels the visibility change of the row.
		/// </summary>
		protected internal virtual bool OnRowVisibilityChanging(PivotDataRow row)
		{
			if (this.RowVisibilityChanging != null)
			{
				PivotCancellableRowEventArgs visibilityCancel = new PivotCancellableRowEventArgs();
				visibilityCancel.Row = row;

				this.RowVisibilityChanging(this, visibilityCancel);

				return visibilityCancel.Cancel;
			}
			return false;
		}



		public event EventHandler<PivotRowEventArgs> RowVisibilityChanged;

		protected internal virtual void OnRowVisibilityChanged(PivotDataRow row)
		{
			if (this.RowVisibilityChanged != null)
			{
				PivotRowEventArgs args = new PivotRowEventArgs();
				args.Row = row;

				this.RowVisibilityChanged(this, args);
			}
		}



		/// <summary>
		/// Occurs after the PivotGrid layout is loaded.
		/// </summary>
		/// <remarks>
		/// This event is raised after the OnArrangeLayout call when the rows and columns dimension collections are set.
		/// </remarks>
		public event EventHandler<EventArgs> LayoutLoaded;

		/// <summary>
		/// Raised by OnArrangeLayout after the layout has been initialized.
		/// </summary>
		protected internal virtual void OnLayoutLoaded()
		{
			if (this.LayoutLoaded != null)
			{
				this.LayoutLoaded(this, new EventArgs());
			}
		}



		public event EventHandler<PivotItemDragDropStartEventArgs> PivotItemDragStart;

		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDragEnter;

		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDragLeave;

		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDrop;

		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDragEnd;

		/// <summary>
		/// Disposes the selection settings only when they were created, since reading the property
		/// would create them; then detaches from the current data source the handlers attached in
		/// OnDataSourceChanged.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_selectionSettings != null)
				_selectionSettings.Dispose();

			// Handlers are detached whenever a data source is set, whether or not it has a result.
			if (this.DataSource != null)
			{
				this.DataSource.ResultChanged -= new EventHandler<ResultChangedEventArgs>(this.DataSourceResultChanged);

				this.DataSource.Columns.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.AreaItem_CollectionChanged);
				this.DataSource.Rows.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.AreaItem_CollectionChanged);
				this.DataSource.Measures.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.AreaItem_CollectionChanged);
			}
		}

		#region IPivotScrollInfo Members

		ScrollBar IPivotScrollInfo.VerticalScrollBar
		{
			get { return this.VerticalScrollBar; }
		}

		ScrollBar IPivotScrollInfo.HorizontalScrollBar
		{
			get { return this.HorizontalScrollBar; }
		}

		#endregion IPivotScrollInfo Members

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the PropertyChanged event  to indicate that a property value has changed.
		/// </summary>
		/// <param name="name">Name of the property.</param>
		protected virtual void OnPropertyChanged(string name)
		{
			// Copies nothing; raises the event only when there are subscribers.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		#endregion INotifyPropertyChanged Members

		#region "CommandSourceManager"

		/// <summary>
		/// Gets the parameter to be passed to the specified command.
		/// </summary>
		protected virtual object GetParameter(CommandSource source)
		{
			// The six command types that SupportsCommand accepts receive the current data source
			// as their parameter; any other command gets null.
			if (source.Command is NeedChangeSourceCommand ||
				source.Command is RefreshGridCommand ||
				source.Command is LoadCubesCommand ||
				source.Command is PivotGridCommand ||
				source.Command is PivotChangedCommand ||
				source.Command is RefreshGridImmediatelyCommand)
			{
				return this.DataSource;
			}

			return null;
		}

		/// <summary>
		/// Determines if the specified command is supported by this object.
		/// </summary>
		protected virtual bool SupportsCommand(System.Windows.Input.ICommand command)
		{
			// Accepts exactly the six command types that GetParameter answers with the data
			// source.
			return (command is NeedChangeSourceCommand ||
				command is RefreshGridCommand ||
				command is LoadCubesCommand ||
				command is PivotGridCommand ||
				command is PivotChangedCommand ||
				command is RefreshGridImmediatelyCommand);
		}

		#endregion "CommandSourceManager"

		#region ICommandTarget Members

		/// <summary>
		/// The explicit interface members forward to the protected virtual methods, so derived
		/// grids can change command handling.
		/// </summary>
		bool ICommandTarget.SupportsCommand(ICommand command)
		{
			return this.SupportsCommand(command);
		}

		object ICommandTarget.GetParameter(CommandSource source)
		{
			return this.GetParameter(source);
		}

		#endregion

		#region IStringSetting Members

		/// <summary>
		/// Gets/Sets custom strings which represent XamPivotGrid texts
		/// </summary>
		public PivotStringSettings StringSetting
		{
			get
			{
				return _setting;
			}
			set
			{
				_setting = value;
			}
		}

		#endregion

		#region Edit

		public event EventHandler<PivotCellEnterEditEventArgs> CellEnterEdit;

		protected internal virtual void OnCellEnterEdit(PivotCellEnterEditEventArgs args)
		{
			// Raised with the caller's arguments when a cell enters edit mode.
			if (CellEnterEdit != null)
				this.CellEnterEdit(this, args);
		}

		public event EventHandler<PivotCellEditedEventArgs> CellEdited;

		protected internal virtual void OnCellEdited(PivotCellEditedEventArgs args)
		{
			if (this.CellEdited != null)
				this.CellEdited(this, args);
		}

		public event EventHandler<PivotCellEditingEventArgs> CellEditing;

		/// <summary>
		/// Returns the Cancel flag set by handlers, false when none is attached.
		/// </summary>
		protected internal virtual bool OnCellEditing(PivotCellEditingEventArgs args)
		{
			if (this.CellEditing != null)
			{
				this.CellEditing(this, args);
				return args.Cancel;
			}

			return false;
		}
		#endregion

		/// <summary>
		/// Registers resource strings in this control on a per assembly basis.
		/// </summary>
		public static void RegisterResources(string name, System.Reflection.Assembly assembly)
		{
			// Static; registers the named resources for the given assembly through SR.AddResource.
			SR.AddResource(name, assembly);
		}

		/// <summary>
		/// Unregister the resource strings from a previous call to RegisterControlResources.
		/// </summary>
		public static void UnregisterResources(string name)
		{
			// Static; removes the resources registered under the name.
			SR.RemoveResource(name);
		}

		#endregion Methods
	}
}
