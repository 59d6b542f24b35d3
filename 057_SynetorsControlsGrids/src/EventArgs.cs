using System;
using System.Windows.Controls;
using System.Windows;
using Synetors.Olap.Data;
using Synetors.Olap;
using Synetors.DragDrop;
using Synetors.AutomationPeers;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Base implementation of args that can be used to cancel an event from occuring.
	/// </summary>
	public class PivotCancellableEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets whether the related event should be canceled. The related event
		/// is only canceled if the instance is the one passed as the args in the event.
		/// The event will not e canceled if a different argument instance is passed.
		/// </summary>
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Args to be used when the spotlight moves from one data cell to another to indicate what
	/// cell it's moving from and to.
	/// </summary>
	public class PivotActiveCellChangingEventArgs : PivotCancellableEventArgs
	{
		/// <summary>
		/// Gets the cell that the active cell is changing from.
		/// </summary>
		public PivotGridCellBase PreviousActiveCell { get; protected internal set; }
		/// <summary>
		/// Gets the cell that the active cell is changing to.
		/// </summary>
		public PivotGridCellBase NewActiveCell { get; protected internal set; }
	}

	/// <summary>
	/// Args to indicate the selected collection has changed.
	/// </summary>
	/// <typeparam name="T">The type of the selected items collection.</typeparam>
	public class PivotSelectionCollectionChangedEventArgs<T> : EventArgs where T : System.Collections.IEnumerable
	{
		/// <summary>
		/// Gets the previously selected items.
		/// </summary>
		public T PreviouslySelectedItems { get; protected internal set; }
		/// <summary>
		/// Gets the newly selected items.
		/// </summary>
		public T NewSelectedItems { get; protected internal set; }
	}

	#region Cell args

	/// <summary>
	/// Event args used when a PivotGridCell's template has been applied. Indicates if the cell
	/// should be reset as new, or if it's current state should be preserved.
	/// </summary>
	public class PivotCellControlAttachedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the cell that the control is being attached to.
		/// </summary>
		public PivotCell Cell { get; internal set; }
		/// <summary>
		/// Gets or sets whether the cell is considered new or should preserve it's current state.
		/// </summary>
		public bool IsDirty { get; set; }
	}

	/// <summary>
	/// Event args used when a cell / template has been clicked.
	/// </summary>
	public class PivotCellClickedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the cell that was clicked.
		/// </summary>
		public PivotCell Cell { get; internal set; }
	}

	/// <summary>
	/// Event args used when a HeaderCell's template has been clicked.
	/// </summary>
	public class PivotHeaderCellClickedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the cell that's template was clicked on.
		/// </summary>
		public PivotHeaderCell Cell { get; internal set; }
	}

	/// <summary>
	/// Event args used when a PivotGridCell's been changed after editing is complete.
	/// </summary>
	public class PivotCellEditedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the cell that was edited.
		/// </summary>
		public PivotCell Cell { get; internal set; }
		/// <summary>
		/// Gets the new value that the cell was edited with.
		/// </summary>
		public Object EditedValue { get; internal set; }
		/// <summary>
		/// Gets the row index of the edited cell.
		/// </summary>
		public int RowIndex { get; internal set; }
		/// <summary>
		/// Gets the column index of the edited cell.
		/// </summary>
		public int ColumnIndex { get; internal set; }
		/// <summary>
		/// The measure that the cell relates to.
		/// </summary>
		public IMeasure Measure { get; internal set; }
	}

	/// <summary>
	/// Event args used when a PivotGridCell's begin editing event has been fired.
	/// </summary>
	public class PivotCellEditingEventArgs : PivotCellEditedEventArgs
	{
		/// <summary>
		/// Gets or sets whether to cancel the edit. Setting this value to true
		/// will result in the cell not entering edit mode.
		/// </summary>
		public bool Cancel { get; set; }

		/// <summary>
		/// Gets the editor that has been generated for the cell using the default Editor property.
		/// </summary>
		public TextBox Editor { get; internal set; }

		/// <summary>
		/// Gets the custom editor control instantiated from the custmo template provided by
		/// the user on the XamPivotGrid.CellEditorTemplates property.
		/// </summary>
		public Control CustomEditor { get; internal set; }
	}

	/// <summary>
	/// Event args used when a PivotGridCell's enter edit mode event is fired.
	/// </summary>
	public class PivotCellEnterEditEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the cell that is entering edit mode.
		/// </summary>
		public PivotCell Cell { get; internal set; }
		/// <summary>
		/// Gets the row index of the cell entering edit mode.
		/// </summary>
		public int RowIndex { get; internal set; }
		/// <summary>
		/// Gets the column index of the cell entering edit mode.
		/// </summary>
		public int ColumnIndex { get; internal set; }
		/// <summary>
		/// The measure that the cell relates to.
		/// </summary>
		public IMeasure Measure { get; internal set; }

		/// <summary>
		/// Gets or sets the provided custom editor for the cell to display when in edit mode.
		/// The value provided here takes priority over the CellEditorTemplates and default
		/// editor setting on the XamPivotGrid and will be what is used for the cell being edited.
		/// Other editors can be provided by modifying the value returned from the call to the
		/// XamPivotGrid.CellEditorTemplates.GetMeasureEditor method.
		/// </summary>
		public Control CustomEditor { get; set; }
	}
	#endregion	// Cell args

	#region Column args

	/// <summary>
	/// Event args used when dealing with columns.
	/// </summary>
	public class PivotColumnEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the column.
		/// </summary>
		public PivotDataColumn Column { get; protected internal set; }
	}

	/// <summary>
	/// Event args used when dealing with rows.
	/// </summary>
	public class PivotRowEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the row.
		/// </summary>
		public PivotDataRow Row { get; protected internal set; }
	}

	/// <summary>
	/// Args used for when an event related to a column is fired that can be canceled.
	/// </summary>
	public class PivotCancellableColumnEventArgs : PivotCancellableEventArgs
	{
		/// <summary>
		/// Gets the column.
		/// </summary>
		public PivotDataColumn Column { get; protected internal set; }
	}

	#endregion	// Column args

	#region Row args
	/// <summary>
	/// Args used for when an event related to a column is fired that can be canceled.
	/// </summary>
	public class PivotCancellableRowEventArgs : PivotCancellableEventArgs
	{
		/// <summary>
		/// Gets the row.
		/// </summary>
		public PivotDataRow Row { get; protected internal set; }
	}

	#endregion	// row args
	#region Axis Args
	/// <summary>
	/// Event args used when a header element on a PivotGrid axis is clicked.
	/// </summary>
	public class PivotCancellableAxisEventArgs : PivotCancellableEventArgs
	{
		/// <summary>
		/// Gets the clicked header cell.
		/// </summary>
		public PivotHeaderCell HeaderCell { get; internal set; }
	}

	/// <summary>
	/// class used as the arg class for axis expansion change event. not cancellable
	/// </summary>
	public class PivotAxisExpansionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// gets the HeaderCell clicked
		/// </summary>
		public PivotHeaderCell HeaderCell { get; internal set; }
	}

	/// <summary>
	/// class used as the arg class for axis header sorting change event. not cancellable
	/// </summary>
	public class PivotAxisHeaderSortChangedEventArgs : EventArgs
	{
		/// <summary>
		/// gets the HeaderCell clicked
		/// </summary>
		public PivotHeaderCell HeaderCell { get; internal set; }
	}
	#endregion	// Axis Args


	#region Sorting Args
	/// <summary>
	/// Event args fired when a header is clicked to sort a column, but before the sorting
	/// has taken place.
	/// </summary>
	public class PivotSortingCancellableEventArgs : PivotCancellableColumnEventArgs
	{
		/// <summary>
		/// Gets the sorting direction that the column is currently sorting on.
		/// </summary>
		public PivotSortDirection PreviousSortDirection { get; protected internal set; }
		/// <summary>
		/// Gets the sorting direction the column is changing to.
		/// </summary>
		public PivotSortDirection NewSortDirection { get; protected internal set; }
	}

	/// <summary>
	/// Event args fired when a column's header is clicked to sort the column after
	/// the sort operation has completed.
	/// </summary>
	public class PivotSortedColumnEventArgs : PivotColumnEventArgs
	{
		/// <summary>
		/// Gets the sorting direction the column was previously using.
		/// </summary>
		public PivotSortDirection PreviousSortDirection { get; internal set; }
	}

	#endregion	// Sorting Args

	#region Column Resizing Args

	/// <summary>
	/// Event args fired before a column resizing operation is taking place.
	/// </summary>
	public class PivotCancellableColumnResizingEventArgs : PivotCancellableEventArgs
	{
		/// <summary>
		/// The columns that are being resized.
		/// </summary>
		public System.Collections.ObjectModel.Collection<PivotColumnBase> Columns { get; internal set; }
		/// <summary>
		/// The width that's being used to resize the columns with.
		/// </summary>
		public double Width { get; protected internal set; }
	}

	/// <summary>
	/// Event args fired after a column resizing operation has taken place.
	/// </summary>
	public class PivotColumnResizedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the columns that were resized.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<PivotColumnBase> Columns { get; internal set; }
	}

	#endregion	// Column Resizing Args

	#region IsDraggingOverData Args
	/// <summary>
	/// Event args used when a pivot item is dragged over, dropped on or leaves a part of the pivot grid.
	/// </summary>
	public class PivotItemDragDropEventArgs : System.EventArgs
	{
		/// <summary>
		/// The grid builds these arguments for drag enter, leave and drop. Handled is the only
		/// value a handler can change.
		/// </summary>
		internal PivotItemDragDropEventArgs(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object pivotItem)
        {
			this.DragDropEventArgs = dragDropEventArgs;
            this.PivotItem = pivotItem;
			this.PivotPartType = pivotPartType;
        }

        public Object PivotItem { get; private set; }
		public PivotPartType PivotPartType { get; private set; }
		public DragDropEventArgs DragDropEventArgs { get; private set; }
		public Boolean Handled { get; set; }
	}

	/// <summary>
	/// Cancelable event args used when dragging of a pivot item starts.
	/// </summary>
	public class PivotItemDragDropStartEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Setting Cancel to true asks that the drag of this pivot item not start.
		/// </summary>
		internal PivotItemDragDropStartEventArgs(DragDropEventArgs dragDropEventArgs, Object pivotItem)
		{
			this.DragDropEventArgs = dragDropEventArgs;
			this.PivotItem = pivotItem;
		}

		public Object PivotItem { get; private set; }
		public DragDropEventArgs DragDropEventArgs { get; private set; }
	}
	#endregion	// IsDraggingOverData Args
	
	#region FieldChooserSelectionChangedEventArgs

    /// <summary>
    /// Event args used when the selected field chooser item changes.
    /// </summary>
    public class FieldChooserSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the FieldChooserSelectionChangedEventArgs class.
        /// </summary>
        /// <param name="item">The selected item.</param>
        public FieldChooserSelectionChangedEventArgs(FieldChooserItem item)
        {
            Item = item;
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        public FieldChooserItem Item { get; private set; }
    }
    #endregion

	#region FieldChooserDataSourceUpdateEventArgs

	/// <summary>
	/// Event args used when a field chooser item is added to the data source.
	/// </summary>
	public class FieldChooserDataSourceUpdateEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the FieldChooserDataSourceUpdateEventArgs class.
		/// </summary>
		/// <param name="index">The index at which the item is inserted.</param>
		/// <param name="item">The field chooser item.</param>
		/// <param name="newAreaItem">The area item created for the field chooser item.</param>
		/// <param name="targetCollection">The collection the area item is inserted into.</param>
		public FieldChooserDataSourceUpdateEventArgs(Int32 index, FieldChooserItem item, IAreaItemViewModel newAreaItem, System.Collections.Generic.IList<IAreaItemViewModel> targetCollection)
		{
			this.Index = index;
			this.Item = item;
			this.NewAreaItem = newAreaItem;
			// Wraps the target list without copying it, so later changes to the list show through
			// this view, but handlers cannot change it through the view.
			this.TargetCollection = new System.Collections.ObjectModel.ReadOnlyCollection<IAreaItemViewModel>(targetCollection);
		}

		/// <summary>
		/// Gets or sets the index at which the item is inserted.
		/// </summary>
		public Int32 Index { get; set; }

		/// <summary>
		/// Gets the field chooser item.
		/// </summary>
		public FieldChooserItem Item { get; private set; }

		/// <summary>
		/// Gets the area item created for the field chooser item.
		/// </summary>
		public IAreaItemViewModel NewAreaItem { get; private set; }

		/// <summary>
		/// Gets the collection the area item is inserted into.
		/// </summary>
		public ReadOnlyCollection<IAreaItemViewModel> TargetCollection { get; private set; }
	}
	#endregion
}
