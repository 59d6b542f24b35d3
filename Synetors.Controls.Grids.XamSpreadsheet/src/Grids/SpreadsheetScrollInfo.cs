using System;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Implementation of IScrollInfo for the SpreadsheetScrollRegion.
	/// </summary>
	internal class SpreadsheetScrollInfo : ExtendedRangeScrollInfo
	{
		#region Member Variables

		private SpreadsheetScrollRegion _owner;
		/// <summary>
		/// Returns true when it has handled the scroll, which skips the base behaviour.
		/// </summary>
		internal Func<SpreadsheetScrollRegion, ScrollInfoAmount, double, bool> ScrollCallback;
		internal Func<SpreadsheetScrollRegion, double, double> VerifyRangeCallback;

		private int _pixelLevelScrollingCount;

		#endregion // Member Variables

		#region Constructor
		internal SpreadsheetScrollInfo(SpreadsheetScrollRegion owner)
		{
			CoreUtilities.ValidateNotNull(owner, "owner");
			_owner = owner;
		}
		#endregion // Constructor

		#region Base Class Overrides

		#region Scroll
		internal override void Scroll(ScrollInfoAmount scrollAmount, double currentOffset)
		{
			if (null != this.ScrollCallback)
			{
				// The callback runs before the base scroll and may take its place.
				if (this.ScrollCallback(_owner, scrollAmount, currentOffset))
					return;
			}

			base.Scroll(scrollAmount, currentOffset);

		}
		#endregion // Scroll

		#region SetTouchScrollOffet
		protected internal override void SetTouchScrollOffet(double newOffset)
		{
			// by overriding this we can ensure the offset makes sense if there is snapping
			base.SetTouchScrollOffet(this.VerifyRange(newOffset));
		}
		#endregion // SetTouchScrollOffet

		#region VerifyRange
		/// <summary>
		/// Called when the range of offsets is modified.
		/// </summary>
		/// <param name="newOffset">The newly sized offset.</param>
		/// <returns>An adjusted offset</returns>
		protected override double VerifyRange(double newOffset)
		{
			// Without a callback the offset passes through unchanged.
			if (null != this.VerifyRangeCallback)
				return this.VerifyRangeCallback(_owner, newOffset);

			return newOffset;
		}
		#endregion // VerifyRange

		#endregion // Base Class Overrides

		#region Properties

		#region Owner

		/// <summary>
		/// Gets a reference to the associated owner.
		/// </summary>
		public SpreadsheetScrollRegion Owner
		{
			get { return _owner; }
		}

		#endregion // Owner

		#region UsePixelLevelScrolling

		public bool UsePixelLevelScrolling
		{
			// Counter, not a bool, so nested Enter/Exit pairs stay in pixel mode until the outer
			// Exit.
			get { return _pixelLevelScrollingCount > 0; }
		}

		#endregion // UsePixelLevelScrolling

		#endregion // Properties

		#region Methods

		internal void EnterPixelLevelScrolling()
		{
			_pixelLevelScrollingCount++;
		}
		/// <summary>
		/// Calls must pair with EnterPixelLevelScrolling; an extra Exit makes the count negative.
		/// </summary>
		internal void ExitPixelLevelScrolling()
		{
			_pixelLevelScrollingCount--;
		}

		#endregion // Methods
	}
}
