/*
 * Holds four scroll measurements captured together: viewport, calculated extent, last page start
 * and an item index. All four are readonly and set once by the constructor, so a stored instance
 * never changes.
 */
namespace Synetors.Controls.Grids
{
	internal class PageStartScrollCache
	{
		#region Members
		internal readonly double Viewport;
		internal readonly double CalculatedExtent;
		internal readonly double LastPageStart;
		internal readonly int ItemIndex;
		#endregion //Members	
    
		#region Constructor
		internal PageStartScrollCache(double viewport
			, double calculatedExtent
			, double lastPageStart
			, int itemIndex)
		{
			this.Viewport = viewport;
			this.CalculatedExtent = calculatedExtent;
			this.LastPageStart = lastPageStart;
			this.ItemIndex = itemIndex;
		}
		#endregion //Constructor
	}
}
