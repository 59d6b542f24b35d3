using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Synetors.Controls.Grids;
using Synetors.Documents.Excel;

namespace Synetors.AutomationPeers
{
    /// <summary>
	/// Handles UIAutomation for a WorksheetCell.
	/// </summary>
	/// <remarks>
	/// .) The GridAutomationPeer is considered the GridItem provider; since it is the parent of this, this instance will
	///    be its Child Item.
	/// .) This does not provide a reference to its underlying item, since it is a bit complex to setup a "wrapper"
	///    instance to provide this data.  This is because the underlying items for WorksheetCell are rows and columns
	///    of respective WorklsheetRows/WorksheetColumns - which just use the base class AutomationPeer (and wouldn't
	///    be a proper underlyer).  The value (which is being converted from whatever real underlying type it has)
	///    is certainly a valid explanation as to what the true underlying data is, so it is not referenced.
	/// </remarks>
	internal class WorksheetCellAutomationPeer : AutomationPeerProxy, IGridItemProvider, IValueProvider, ISelectionItemProvider
	{
		#region Members

		internal readonly SpreadsheetPane Pane;
		internal readonly SpreadsheetCellRange Cell;

		#endregion // Members

		#region Constructors

		internal WorksheetCellAutomationPeer(SpreadsheetCellRange cell, SpreadsheetPane pane)
		{
			this.Cell = cell;
			this.Pane = pane;
		}

		#endregion // Constructors

		#region GetAutomationControlTypeCore

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.DataItem;
		}

		#endregion // GetAutomationControlTypeCore

		#region GetBoundingRectangleCore

		protected override Rect GetBoundingRectangleCore()
		{
			// Stays Rect.Empty if any step fails, for example when the cell has no panel or parent
			// peer.
			Rect rect = Rect.Empty;

			try
			{
				double zoomLevel = this.Pane.ColumnScrollRegion.ZoomLevel;
				// Offsets are in unzoomed units, so each is scaled; a relative offset of 50 at
				// zoom 1.5 gives 75.
				double left = this.Pane.ColumnScrollRegion.GetRelativeOffset(this.Cell.FirstColumn, true) * zoomLevel;
				double right = this.Pane.ColumnScrollRegion.GetRelativeOffset(this.Cell.LastColumn, false) * zoomLevel;
				double top = this.Pane.RowScrollRegion.GetRelativeOffset(this.Cell.FirstRow, true) * zoomLevel;
				double bottom = this.Pane.RowScrollRegion.GetRelativeOffset(this.Cell.LastRow, false) * zoomLevel;

				var gridPeer = base.GetParent() as WorksheetGridAutomationPeer;
				var panel = gridPeer.Control.GetPanel(this.Pane);
				// The points are converted from panel coordinates to screen coordinates, as UI
				// Automation expects.
				var start = Synetors.Windows.Utilities.PointToScreenSafe(panel, new Point(left, top));
				var end = Synetors.Windows.Utilities.PointToScreenSafe(panel, new Point(right, bottom));
				rect = new Rect(start, end);
			}
			catch { }
			return rect;
		}

		#endregion // GetBoundingRectangleCore

		#region GetClassNameCore

		protected override string GetClassNameCore()
		{
			return "WorksheetCell";
		}

		#endregion // GetClassNameCore

		#region GetNameCore

		protected override string GetNameCore()
		{
			var name = base.GetNameCore();

			if (string.IsNullOrEmpty(name))
			{
				// Use the cell reference string as the name.
				var gridPeerItem = base.GetParent() as WorksheetGridAutomationPeer;
				var grid = gridPeerItem.Control;

				var workbook = grid.Workbook;
				if (workbook != null)
				{
					var isNamedReference = false;
					var range = this.Cell;
					// The name is the reference of the range's first cell, with workbook and sheet
					// included, in the workbook's own format and reference mode.
					name = FormulaUtilities.CellAddress.GetCellReferenceString(
						range.FirstRow, range.FirstColumn, // relativeRow/Column
						workbook.CurrentFormat, true, true, // includrWrkbk/includeSheet
						-1, -1, // firstrow/column
						isNamedReference, // isNamedReference
						workbook.CellReferenceMode); // cellReferenceMode
				}
				else // something strange has happened - use the default name
				{
					// Without a workbook no reference string can be built, so the upper left
					// cell's own text is used.
					name = this.Cell.UpperLeft.ToString();
				}
			}

			return name;
		}

		#endregion // GetNameCore

		#region GetPattern

		/// <summary>
		/// Gets the specified pattern provider for the AutomationPeer
		/// </summary>
		/// <param name="patternInterface">The pattern access is being requested for</param>
		/// <returns>The pattern provider for the specified pattern interface if the peer support the pattern, otherwise null</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.GridItem)
			    return this;

			if (patternInterface == PatternInterface.Value)
				return this;

			if (patternInterface == PatternInterface.SelectionItem)
				return this;

			return base.GetPattern( patternInterface );
		}

		#endregion // GetPattern

		#region GetUnderlyingPeer

		protected override AutomationPeer GetUnderlyingPeer()
		{
			// There are no underlying peers for cells.
			return null;
		}

		#endregion // GetUnderlyingPeer
        
		#region IsEnabledCore

		protected override bool IsEnabledCore()
		{
		    AutomationPeer parent = base.GetParent();
            // A cell is enabled only while its parent peer exists and is enabled.
            return parent != null && parent.IsEnabled();
		}

		#endregion // IsEnabledCore

		#region IsOffscreenCore

		protected override bool IsOffscreenCore()
		{
			// Offscreen when the range lies wholly outside the visible index window in either
			// direction; partly visible ranges count as onscreen.
			return this.Pane.ColumnScrollRegion.EndIndex < this.Cell.FirstColumn ||
				   this.Pane.ColumnScrollRegion.StartIndex > this.Cell.LastColumn ||
				   this.Pane.RowScrollRegion.EndIndex < this.Cell.FirstRow ||
				   this.Pane.RowScrollRegion.StartIndex > this.Cell.LastRow;
		}

		#endregion // IsOffscreenCore


		#region IGridItemProvider Implementation

		int IGridItemProvider.Column
		{
			get
			{
				// Row and Column are relative to the first visible index, not absolute: cell
				// column 12 with start index 10 reports column 2.
				return this.Cell.FirstColumn - this.Pane.ColumnScrollRegion.StartIndex;
			}
		}

		int IGridItemProvider.ColumnSpan
		{
			get
			{
				return this.Cell.Width;
			}
		}

		IRawElementProviderSimple IGridItemProvider.ContainingGrid
		{
			get
			{
				var parent = this.GetParent();

				if (parent == null)
					return null;

				return this.ProviderFromPeer(parent);
			}
		}

		int IGridItemProvider.Row
		{
			get
			{
				return this.Cell.FirstRow - this.Pane.RowScrollRegion.StartIndex;
			}
		}

		int IGridItemProvider.RowSpan
		{
			get
			{
				return this.Cell.Height;
			}
		}

		#endregion // IGridItemProvider Implementation

		#region IValueProvider Implementation

		bool IValueProvider.IsReadOnly
		{
			get
			{
				// Reports writable, yet SetValue always throws.
				return false;
			}
		}

		void IValueProvider.SetValue(string value)
		{
			throw new System.InvalidOperationException();
		}

		string IValueProvider.Value
		{
			get
			{
				var gridPeer = this.GetParent() as WorksheetGridAutomationPeer;
				var worksheet = gridPeer.Worksheet;
				if (worksheet != null)
					return worksheet.Rows[this.Cell.FirstRow].GetCellText(this.Cell.FirstColumn, TextFormatMode.IgnoreCellWidth);
				return null;
			}
		}

		#endregion // IValueProvider Implementation

		#region ISelectionItemProvider Implementation

		void ISelectionItemProvider.AddToSelection()
		{
			if (!this.IsEnabled())
				throw new ElementNotEnabledException();

			// Assumes the pane has an active selection; unlike IsSelected, no null check is made
			// here.
			this.Pane.ActiveSelection.AddCellRange(this.Cell, true);
		}

		bool ISelectionItemProvider.IsSelected
		{
		    get
		    {
		        // Counts as selected if any part of the range overlaps the active selection.
		        return this.Pane.ActiveSelection != null && this.Pane.ActiveSelection.IntersectsWith(this.Cell);
		    }
		}

		void ISelectionItemProvider.RemoveFromSelection()
		{
			if (!this.IsEnabled())
				throw new ElementNotEnabledException();

			// An enabled cell cannot be removed from selection alone; only a disabled one reports
			// ElementNotEnabledException instead.
			throw new System.InvalidOperationException();
		}

		void ISelectionItemProvider.Select()
		{
			if (!this.IsEnabled())
				throw new ElementNotEnabledException();

			// Replaces the whole selection with this range, making its upper left cell the active
			// cell.
			this.Pane.ActiveSelection.ResetSelection(this.Cell, this.Cell.UpperLeft, true);
		}

		IRawElementProviderSimple ISelectionItemProvider.SelectionContainer
		{
			get
			{
				var parent = this.GetParent();

				if (parent == null)
					return null;

				return this.ProviderFromPeer(parent);
			}
		}

		#endregion // ISelectionItemProvider Implementation
	}
}
