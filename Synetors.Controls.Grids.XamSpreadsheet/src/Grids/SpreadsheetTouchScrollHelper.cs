using Synetors.Controls.Primitives;
using System.Windows;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Maps touch scrolling in pixels onto the regions' item units, taking zoom into account.
	/// </summary>
	internal class SpreadsheetTouchScrollHelper : ScrollInfoTouchHelper
	{
		#region Members

		SpreadsheetRowScrollRegion _rowScrollRegion;
		SpreadsheetColumnScrollRegion _columnScrollRegion;

		#endregion // Members

		#region Base Class Member Overrides

		#region GetScrollModeFromPoint
		/// <summary>
		/// Returns the scroll mode for the given mouse point and element directly under the point.
		/// </summary>
		public override TouchScrollMode GetScrollModeFromPoint(Point point, UIElement elementDirectlyOver)
		{
			// Frozen or missing regions cannot scroll. For example, a frozen row region with a
			// live column region allows horizontal panning only.
			if ((_rowScrollRegion == null) || (_rowScrollRegion.IsFrozen))
			{
				if ((_columnScrollRegion == null) || (_columnScrollRegion.IsFrozen))
					return TouchScrollMode.None;
				else
					return TouchScrollMode.Horizontal;
			}
			else if ((_columnScrollRegion == null) || (_columnScrollRegion.IsFrozen))
			{
				return TouchScrollMode.Vertical;
			}

			return TouchScrollMode.Both;
		}
		#endregion // GetScrollModeFromPoint

		#region HorizontalMax

		/// <summary>
		/// Returns the maximum horizontal scroll value (in pixels)
		/// </summary>
		public override double HorizontalMax
		{
			get
			{

				if (this._columnScrollRegion == null)
					return 0;

				// The End of the last item, in item units, is converted to pixels and then scaled
				// by zoom.
				double columnHScrollbarMax = this._columnScrollRegion.GetItemPosition(this._columnScrollRegion.MaxItemIndex).End;

				if (this._columnScrollRegion != null)
					columnHScrollbarMax = this._columnScrollRegion.ConvertItemUnitsToPixels((long)columnHScrollbarMax) * this._columnScrollRegion.ZoomLevel;

				return columnHScrollbarMax;
			}
		}
		#endregion // HorizontalMax

		#region HorizontalValue

		/// <summary>
		/// Returns or sets the current horizontal scroll value (in pixels).
		/// </summary>
		public override double HorizontalValue
		{
			get
			{
				double value = base.HorizontalValue;

				if (this._columnScrollRegion != null)
				{
					// The getter converts units to pixels and then multiplies by zoom. The setter
					// reverses this in the opposite order, dividing by zoom first, so the two stay
					// inverses.
					value = this._columnScrollRegion.ConvertItemUnitsToPixels((long)value);
					value *= this._columnScrollRegion.ZoomLevel;
				}

				return value;
			}
			set
			{
				if (this._columnScrollRegion != null)
				{
					value /= this._columnScrollRegion.ZoomLevel;
					value = this._columnScrollRegion.ConvertPixelsToItemUnits(value);
				}

				base.HorizontalValue = value;
			}
		}
		#endregion // HorizontalValue

		#region OnStateChanged
		/// <summary>
		/// Called whenever the helper's <see cref="TouchState"/> property value is changed.
		/// </summary>
		/// <param name="newState">The new state</param>
		/// <param name="oldState">The state before</param>
		/// <remarks>
		/// Derived classes should use this notification to update their UI accordingly, such as changing the visibility
		/// of scroll bars/etc when <see cref="TouchState"/> is <see cref="TouchState.Inertia"/>.
		/// </remarks>
		public override void OnStateChanged(TouchState newState, TouchState oldState)
		{
			// When the view is scrolling, we should close the context menu.
			if (oldState == TouchState.Idle)
			{
				// The context menu is closed only when the helper leaves Idle, that is, when a
				// gesture starts.
				SpreadsheetScrollRegion scrollRegion = this._columnScrollRegion ?? this._rowScrollRegion;

				if (scrollRegion != null)
				{
					Primitives.XamSpreadsheetSelection selection = scrollRegion.ActiveSelection as Primitives.XamSpreadsheetSelection;
					if (selection != null && selection.Control != null)
						selection.Control.ContextMenuHelper.CloseMenu();
				}
			}

			// When scrolling begins and ends, enter/exit pixel level scrolling.
			if (oldState != newState)
			{
				// Pixel-level scrolling is on only while in Pan. Either region may be missing,
				// so each is checked before use.
				if (oldState == TouchState.Pan)
				{
					if (this._rowScrollRegion != null)
						this._rowScrollRegion.ScrollInfo.ExitPixelLevelScrolling();
					if (this._columnScrollRegion != null)
						this._columnScrollRegion.ScrollInfo.ExitPixelLevelScrolling();
				}
				else if (newState == TouchState.Pan)
				{
					if (this._rowScrollRegion != null)
						this._rowScrollRegion.ScrollInfo.EnterPixelLevelScrolling();
					if (this._columnScrollRegion != null)
						this._columnScrollRegion.ScrollInfo.EnterPixelLevelScrolling();
				}
			}

			base.OnStateChanged(newState, oldState);
		}
		#endregion // OnStateChanged

		#region VerticalMax

		/// <summary>
		/// Returns the maximum vertical scroll value (in pixels)
		/// </summary>
		public override double VerticalMax
		{
			get
			{

				if (this._rowScrollRegion == null)
					return 0;

				double rowVScrollbarMax = this._rowScrollRegion.GetItemPosition(this._rowScrollRegion.MaxItemIndex).End;

				if (this._rowScrollRegion != null)
					rowVScrollbarMax = this._rowScrollRegion.ConvertItemUnitsToPixels((long)rowVScrollbarMax) * this._rowScrollRegion.ZoomLevel;

				return rowVScrollbarMax;

			}
		}
		#endregion // VerticalMax

		#region VerticalValue

		/// <summary>
		/// Returns or sets the current vertical scroll value (in pixels).
		/// </summary>
		public override double VerticalValue
		{
			get
			{
				double value = base.VerticalValue;

				if (this._rowScrollRegion != null)
				{
					value = this._rowScrollRegion.ConvertItemUnitsToPixels((long)value);
					value *= this._rowScrollRegion.ZoomLevel;
				}

				return value;
			}
			set
			{
				if (this._rowScrollRegion != null)
				{
					value /= this._rowScrollRegion.ZoomLevel;
					value = this._rowScrollRegion.ConvertPixelsToItemUnits(value);
				}

				base.VerticalValue = value;
			}
		}
		#endregion // VerticalValue

		#endregion // Base Class Member Overrides

		#region Methods

		#region Private Methods

		#region GetTouchFirstItemExtent

		private static double GetTouchFirstItemExtent(SpreadsheetScrollRegion scrollRegion)
		{
			int firstItemExtent = scrollRegion.GetItemPosition(scrollRegion.StartIndex).Extent;
			return scrollRegion.ConvertItemUnitsToPixels((long)firstItemExtent) * scrollRegion.ZoomLevel;
		}

		#endregion // GetTouchFirstItemExtent

		#endregion Private Methods

		#endregion // Methods
	}
}
