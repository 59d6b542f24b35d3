/*
 * Supplies the mouse operations for a sheet pane's cell area: a left double-click with no modifier
 * keys outside edit mode starts editing, a right press opens the context menu, and other events
 * over the laid-out cells select. Each of the three operations is created once and returned by
 * reference, so the base class keeps an active one rather than reinitialising it. The control and
 * the touch helper are both reached through the pane.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Synetors.Calculations;
using Synetors.Calculations.Engine;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents;
using Synetors.Documents.Excel;
using Synetors.Controls.Menus;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetPanePanel : SpreadsheetElementLayerContainer<SpreadsheetPane>
	{
		#region Member Variables

		private SpreadsheetEnterEditModeOperation _editModeOperation;
		private SpreadsheetCellSelectionOperation _selectionOperation;
		private SpreadsheetCellContextMenuOperation _contextMenuOperation;

		#endregion // Member Variables

		#region Constructor
		internal SpreadsheetPanePanel(SpreadsheetPane pane)
			: base(pane)
		{
			_editModeOperation = new SpreadsheetEnterEditModeOperation();
			_selectionOperation = new SpreadsheetCellSelectionOperation();
			_contextMenuOperation = new SpreadsheetCellContextMenuOperation();
		}
		#endregion

		#region Private Properties

		internal override XamSpreadsheet Control { get { return ((XamSpreadsheetSelection)this.View.Selection).Control; } }

		#endregion // Private Properties

		#region Methods

		internal override SpreadsheetMouseOperation<SpreadsheetPane> GetMouseOperation(MouseEventArgs e)
		{
			XamSpreadsheet control = this.Control;

			bool isInEditMode = control != null && control.IsInEditMode;

			MouseButtonEventArgs mouseButtonEventArgs = e as MouseButtonEventArgs;
			// The button tests run before any position check, so a double-click or right press
			// counts anywhere in the pane, even past the last cell.
			if (mouseButtonEventArgs != null && 
				!isInEditMode && 
				mouseButtonEventArgs.ButtonState == MouseButtonState.Pressed &&
				mouseButtonEventArgs.ChangedButton == MouseButton.Left &&
				PresentationUtilities.GetCurrentModifierKeys(e) == ModifierKeys.None &&
				mouseButtonEventArgs.ClickCount == 2)
			{
				return _editModeOperation;
			}
			else if (mouseButtonEventArgs != null &&
				mouseButtonEventArgs.ButtonState == MouseButtonState.Pressed &&
				mouseButtonEventArgs.ChangedButton == MouseButton.Right)
			{
				// A right press is accepted even in edit mode, unlike the double-click.
				return _contextMenuOperation;
			}

			Point p = e.GetPosition(this);

			SpreadsheetPane view = this.View;
			SpreadsheetRowScrollRegion rowScrollRegion = view.RowScrollRegion;
			// Selection applies only within the offset the scroll regions report for their last
			// item, scaled by zoom; for example, an offset of 400 at ZoomLevel 1.5 limits the
			// point to 600. An empty row or column region, or a point past either limit, leads to
			// null.
			if (rowScrollRegion.ItemPositions.Count > 0)
			{
				SpreadsheetColumnScrollRegion columnScrollRegion = view.ColumnScrollRegion;

				if (columnScrollRegion.ItemPositions.Count > 0 && 
					p.X <= columnScrollRegion.GetRelativeOffset(columnScrollRegion.ItemPositions.Last(), false) * columnScrollRegion.ZoomLevel &&
					p.Y <= rowScrollRegion.GetRelativeOffset(rowScrollRegion.ItemPositions.Last(), false) * rowScrollRegion.ZoomLevel)
				{
					return _selectionOperation;
				}
			}

			// No operation: the base class falls back to the Auto cursor and no tip.
			return null;
		}

		protected override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			base.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion // Methods

		#region TouchSupport Properties

		internal override ScrollInfoTouchHelper TouchHelper
		{
			// The touch helper belongs to the pane itself.
			get { return ((SpreadsheetPane)View).TouchHelper; }
		}

		#endregion
	}
}
