using System;
using System.Linq;

using Synetors.Collections;
using System.Windows.Controls;
using Synetors.Controls.Primitives;
using System.Windows;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Represents the viewable portion of a worksheet.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The <see cref="XamSpreadsheet"/> consists of one or more panes where each pane represents a viewable
    /// portion of a worksheet. Panes within a worksheet are created when the worksheet uses frozen columns or rows
    /// or when <see cref="XamSpreadsheet.IsSplit"/> is set to true. Each pane occupies a viewable portion of a worksheet
    /// that is identified via its <see cref="RowScrollRegion"/> and <see cref="ColumnScrollRegion"/> properties which
    /// specify the <see cref="SpreadsheetScrollRegion.StartIndex"/> and <see cref="SpreadsheetScrollRegion.EndIndex"/>
    /// rows and columns that are shown in the pane. The pane indicates its position via the <see cref="SpreadsheetPaneType"/>
    /// which can be <b>UpperLeft</b>, <b>UpperRight</b>, <b>LowerLeft</b> or <b>LowerRight</b>.
    /// </para>
    /// <para class="body">
    /// Where a worksheet pane has a type of <b>LowerRight</b>, this pane is the "main" pane which contains the active cell
    /// as well ensures that the regular data of the worksheet is within view. A <b>LowerRight</b> pane is always present
    /// and only one may be present at a time. The other pane types may or may not be present and are considered optional.
    /// </para>
    /// </remarks>
    public class SpreadsheetPane : PropertyChangeNotifierExtended
    {
        #region Member Variables

        /// <summary>
        /// Built in OnCreated from the two scroll regions, so it must be created after those fields
        /// are assigned.
        /// </summary>
        private Synetors.Controls.Primitives.ScrollInfoTouchHelper _scrollTouchHelper;
        private SpreadsheetColumnScrollRegion _columnScrollRegion;
        private SpreadsheetRowScrollRegion _rowScrollRegion;
		private ObservableCollectionExtended<SpreadsheetCellValueInfo> _cellValuesInternal;
        private IPropertyChangeListener _listener;
		private MDList<SpreadsheetCellValueInfo> _cellValueArray;
		private MDList<WorksheetHyperlink> _hyperlinkArray;
		private SpreadsheetCellRenderInfoArray _cellFillArray;
		private SpreadsheetGridLinePen _gridlinePen;
		private SpreadsheetImageBackground _background;
        private SpreadsheetSelection _selection;
		private ObservableCollectionExtended<SpreadsheetShape> _shapesInternal;
		private bool _hideActiveCellContent;

		internal readonly ISpreadsheetPaneOwner Owner;

        /// <summary>
        /// Held weakly so the pane does not keep its panel alive. The getter returns null once the
        /// panel has been collected.
        /// </summary>
        private WeakReference _panel;
		private int _cellTextLayoutVersion;

        #endregion // Member Variables

        #region Properties

        internal Synetors.Controls.Primitives.ScrollInfoTouchHelper TouchHelper
        {
            get { return _scrollTouchHelper; }
        }

        private void OnCreated()
        {
            _scrollTouchHelper = new SpreadsheetTouchScrollHelper(_rowScrollRegion, _columnScrollRegion);
        }

        /// <summary>
        /// Starts out true, so selection change handling is suppressed until someone clears the
        /// flag.
        /// </summary>
        private bool _suppressSelectionChanged = true;

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// The owner is validated before anything else runs. The selection factory receives this
        /// pane before the regions are attached, so the factory must not read them. The regions are
        /// listened to for StartIndex and EndIndex changes, which drive VisibleRange.
        /// </summary>
        internal SpreadsheetPane(
			SpreadsheetRowScrollRegion rowScrollRegion, 
			SpreadsheetColumnScrollRegion columnScrollRegion, 
			Func<SpreadsheetPane, SpreadsheetSelection> selectionFactory,
			ISpreadsheetPaneOwner owner)
        {
			CoreUtilities.ValidateNotNull( owner, "owner" );

			this._listener = new PropertyChangeListener<SpreadsheetPane>( this, OnPrivateSubObjectPropertyChanged, false );
			SpreadsheetSelection selection = selectionFactory(this);

			this.Owner = owner;

			PropertyChangeListenerList.ManageListenerHelper(ref _rowScrollRegion, rowScrollRegion, _listener, true);
			PropertyChangeListenerList.ManageListenerHelper(ref _columnScrollRegion, columnScrollRegion, _listener, true);
			PropertyChangeListenerList.ManageListenerHelper(ref _cellValuesInternal, new ObservableCollectionExtended<SpreadsheetCellValueInfo>(), this, false);
            PropertyChangeListenerList.ManageListenerHelper(ref _shapesInternal, new ObservableCollectionExtended<SpreadsheetShape>(), this, false);
            PropertyChangeListenerList.ManageListenerHelper(ref _selection, selection, this, true);

            // Must run last, because the touch helper captures the region fields assigned above.
            this.OnCreated();


        }

        #endregion // Constructor

        #region Public Properties

        #region ColumnScrollRegion

        /// <summary>
        /// Returns the scroll region which indicates the columns that are shown in the pane.
        /// </summary>
        /// <seealso cref="ColumnScrollRegion"/>
        public SpreadsheetColumnScrollRegion ColumnScrollRegion { get { return _columnScrollRegion; } }

        #endregion // ColumnScrollRegion

        #region RowScrollRegion

		/// <summary>
		/// Returns the scroll region which indicates the rows that are shown in the pane.
		/// </summary>
		/// <seealso cref="RowScrollRegion"/>
		public SpreadsheetRowScrollRegion RowScrollRegion { get { return _rowScrollRegion; } }

		#endregion // RowScrollRegion

		#region Selection

		/// <summary>
		/// Represents the current selection for the <see cref="SpreadsheetPane"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="Selection"/> is the range of cells that are highlighted and indicate the 
		/// current selection set. Multiple cell selection ranges may exist so long as each range 
		/// is a rectangular range of cells.
		/// </para>
		/// </remarks>
		/// <seealso cref="XamSpreadsheetSelection"/>
		public SpreadsheetSelection Selection { get { return _selection; } }

        #endregion // Selection

        #region VisibleRange

        /// <summary>
        /// Returns the range of cells that are visible within the pane.
        /// </summary>
        public SpreadsheetCellRange VisibleRange
        {
            get
            {
                // Built fresh from the current start and end indices on every read, so callers get
                // a snapshot, not a live range.
                return new SpreadsheetCellRange(
                    _rowScrollRegion.StartIndex, 
                    _columnScrollRegion.StartIndex,
                    _rowScrollRegion.EndIndex,
                    _columnScrollRegion.EndIndex);
            }
        }

        #endregion // VisibleRange

        #endregion // Public Properties

        #region Internal Properties

        #region ActiveSelection

        /// <summary>
        /// Returns the active selection.
        /// </summary>
        internal SpreadsheetSelection ActiveSelection
        {
            // Taken from the row region, not from this pane's own Selection field.
            get { return this.RowScrollRegion.ActiveSelection; }
        }

        #endregion // ActiveSelection

        #region Background

        internal SpreadsheetImageBackground Background
		{
			get { return _background; }
			set { this.SetField(ref _background, value, "Background"); }
		}

        #endregion // Background

        #region CellFillArray

        internal SpreadsheetCellRenderInfoArray CellFillArray
        {
            get { return _cellFillArray; }
            set
            {
                // These array setters always raise a change, even when the same instance is
                // assigned again, so consumers are told to redraw after an in-place update.
                _cellFillArray = value;
                this.OnPropertyChanged("CellFillArray");
            }
        }

        #endregion // CellFillArray

        #region CellTextArrangeVersion

        internal int CellTextArrangeVersion
        {
            get { return _cellTextLayoutVersion; }
            set { this.SetField( ref _cellTextLayoutVersion, value, "CellTextArrangeVersion" ); }
        }

        #endregion // CellTextArrangeVersion

        #region CellValueArray

        internal MDList<SpreadsheetCellValueInfo> CellValueArray
        {
            get { return _cellValueArray; }
            set
            {
                _cellValueArray = value;
                this.OnPropertyChanged("CellValueArray");
            }
        }

        #endregion // CellValueArray

        #region CellValues

        internal ObservableCollectionExtended<SpreadsheetCellValueInfo> CellValuesInternal
        {
            get { return _cellValuesInternal; }
        }

        #endregion // CellValues

        #region GridlinePen

        internal SpreadsheetGridLinePen GridlinePen
        {
            get { return _gridlinePen; }
            set { this.SetField(ref _gridlinePen, value, "GridlinePen"); }
        }

        #endregion // GridlinePen

        #region HideActiveCellContent

        internal bool HideActiveCellContent
        {
            get { return _hideActiveCellContent; }
            set { this.SetField(ref _hideActiveCellContent, value, "HideActiveCellContent"); }
        }

        #endregion // HideActiveCellContent

        #region HyperlinkArray

        internal MDList<WorksheetHyperlink> HyperlinkArray
        {
            get { return _hyperlinkArray; }
            set
            {
                _hyperlinkArray = value;
                this.OnPropertyChanged("HyperlinkArray");
            }
        }

        #endregion // HyperlinkArray

		#region Panel

		internal Panel Panel
		{
			get { return CoreUtilities.GetWeakReferenceTargetSafe(_panel) as Panel; }
			set
			{
				// Raises a change only when the live target differs. Assigning again after the old
				// panel was collected counts as a change.
				if (value != this.Panel)
				{
					_panel = value == null ? null : new WeakReference(value);
					this.OnPropertyChanged("Panel");
				}
			}
		}

		#endregion // Panel

		#region ShapesInternal

		internal ObservableCollectionExtended<SpreadsheetShape> ShapesInternal
		{
			get { return _shapesInternal; }
		}

		#endregion // ShapesInternal

		#region SuppressSelectionChanged

		internal bool SuppressSelectionChanged
		{
			get { return _suppressSelectionChanged; }
			set { _suppressSelectionChanged = value; }
		}
		
		#endregion // SuppressSelectionChanged

        #endregion // Internal Properties

        #region Methods

        #region Internal

        #region GetCellFromRelativePoint

        /// <summary>
        /// The point is relative to the pane. The row comes from Y and the column from X, each
        /// through its own region.
        /// </summary>
        internal SpreadsheetCell GetCellFromRelativePoint(Point pt)
        {
            WorksheetItemPosition rowInfo = this.RowScrollRegion.GetItemFromRelativeOffset(pt.Y);

            WorksheetItemPosition colInfo = this.ColumnScrollRegion.GetItemFromRelativeOffset(pt.X);

            return new SpreadsheetCell(rowInfo.Index, colInfo.Index);
        }

        #endregion // GetCellFromRelativePoint

        #region OnPrivateSubObjectPropertyChanged

        private void OnPrivateSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            if (sender is SpreadsheetScrollRegion)
            {
                // Only the index bounds affect VisibleRange. Other property changes on a region
                // are ignored here.
                if (property == "StartIndex" ||
                    property == "EndIndex")
                {
                    this.OnPropertyChanged("VisibleRange");
                }
            }
        }

        /// <summary>
        /// Static form with the pane passed in, matching the listener's callback signature.
        /// </summary>
        private static void OnPrivateSubObjectPropertyChanged(SpreadsheetPane pane, object sender, string property, object extraInfo)
        {
            pane.OnPrivateSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion // OnPrivateSubObjectPropertyChanged

        #endregion // Internal

        #endregion // Methods
    }
}
