/*
 * Holds a spreadsheet's panes and the column and row scroll regions that divide them. Each is kept
 * in a mutable source collection that only subclasses reach, and the public properties return
 * read-only views over those sources. The constructor creates each source through a listener
 * helper tied to this manager. It also wraps the column and row sources again as lists typed to
 * the shared scroll-region base. Panes are looked up in row-major order from a row and column
 * index. Subclasses supply measuring and the order in which panes are activated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using Synetors.CoreUtilities;

namespace Synetors.Controls.Grids
{
	internal abstract class SpreadsheetPaneManager : PropertyChangeNotifierExtended
	{
		private bool _isLayoutDirty;

		private ObservableCollectionExtended<SpreadsheetPane> _panesSource;
		private ReadOnlyNotifyCollection<SpreadsheetPane> _panes;

		private ObservableCollectionExtended<SpreadsheetColumnScrollRegion> _columnsSource;
		private ReadOnlyNotifyCollection<SpreadsheetColumnScrollRegion> _columns;

		private ObservableCollectionExtended<SpreadsheetRowScrollRegion> _rowsSource;
		private ReadOnlyNotifyCollection<SpreadsheetRowScrollRegion> _rows;

		private IList<SpreadsheetScrollRegion> _columnItems;
		private IList<SpreadsheetScrollRegion> _rowItems;

		private SpreadsheetPane _activePane;

		protected SpreadsheetPaneManager()
		{
			// The helper receives _panesSource by ref, so it runs before the next line, which
			// builds the read-only wrapper from that field.
			PropertyChangeListenerList.ManageListenerHelper(ref _panesSource, new ObservableCollectionExtended<SpreadsheetPane>(false, true), this, false);
			_panes = new ReadOnlyNotifyCollection<SpreadsheetPane>(_panesSource);

			PropertyChangeListenerList.ManageListenerHelper(ref _columnsSource, new ObservableCollectionExtended<SpreadsheetColumnScrollRegion>(false, true), this, false);
			_columns = new ReadOnlyNotifyCollection<SpreadsheetColumnScrollRegion>(_columnsSource);

			PropertyChangeListenerList.ManageListenerHelper(ref _rowsSource, new ObservableCollectionExtended<SpreadsheetRowScrollRegion>(false, true), this, false);
			_rows = new ReadOnlyNotifyCollection<SpreadsheetRowScrollRegion>(_rowsSource);

			// These wrap the same sources as Rows and Columns but expose the common
			// SpreadsheetScrollRegion type, so both axes can be handled by one piece of code.
			_rowItems = 
				new ObservableTypedList<SpreadsheetScrollRegion>(_rowsSource);
			_columnItems = 
				new ObservableTypedList<SpreadsheetScrollRegion>(_columnsSource);
		}

		public SpreadsheetPane ActivePane
		{
			get { return _activePane; }
			// The setter is protected, so only subclasses change the active pane, for example from
			// ActivateNextPane or ActivatePreviousPane.
			protected set { this.SetField(ref _activePane, value, "ActivePane"); }
		}

		public IList<SpreadsheetColumnScrollRegion> Columns { get { return _columns; } }
		public IList<SpreadsheetScrollRegion> ColumnItems { get { return _columnItems; } }

		public bool IsLayoutDirty
		{
			get { return _isLayoutDirty; }
			protected set { this.SetField(ref _isLayoutDirty, value, "IsLayoutDirty"); }
		}

		public IList<SpreadsheetPane> Panes { get { return _panes; } }

		public IList<SpreadsheetRowScrollRegion> Rows { get { return _rows; } }
		public IList<SpreadsheetScrollRegion> RowItems { get { return _rowItems; } }

		protected ObservableCollectionExtended<SpreadsheetColumnScrollRegion> ColumnsSource { get { return _columnsSource; } }

		protected ObservableCollectionExtended<SpreadsheetPane> PanesSource { get { return _panesSource; } }

		protected ObservableCollectionExtended<SpreadsheetRowScrollRegion> RowsSource { get { return _rowsSource; } }

		public SpreadsheetPane GetPane(int row, int column)
		{
			// Row-major index: with 2 columns, row 1 and column 0 give 1 * 2 + 0 = 2, the third
			// pane.
			var index = row * this.Columns.Count + column;
			// Only the flattened index is range-checked against Panes.Count.
			if (index < 0 || index >= this.Panes.Count) { throw new ArgumentOutOfRangeException(); }

			return this.Panes[index];
		}

		/// <summary>
		/// The base only sets IsLayoutDirty, and the setter goes through SetField; overrides can
		/// add work on top of this.
		/// </summary>
		public virtual void Invalidate()
		{
			this.IsLayoutDirty = true;
		}

		public abstract void ActivateNextPane();

		public abstract void ActivatePreviousPane();

		internal abstract Size Measure(Size availableSize);
	}
}
