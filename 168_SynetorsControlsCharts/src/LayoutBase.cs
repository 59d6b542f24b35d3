/*
 * Helpers shared by the treemap layouts for totalling child areas and for spreading leftover
 * pixels across a row or column of child rectangles. The two distribute methods first call
 * IsTooSmall so that their loops run only when at least one node can take the extra space.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	internal class LayoutBase
	{
		/// <summary>
		/// Empty lists, NaN areas and zero or negative areas add nothing, so the result can be 0.
		/// When discardTooSmall is true, nodes already marked TooSmall are also left out.
		/// </summary>
		protected static double CalculateItemsArea(IList<TreemapNodeInfo> items, bool discardTooSmall)
		{
			double totalArea = 0;
			foreach (TreemapNodeInfo node in items)
			{
				if (discardTooSmall == false || node.DisplayMode != TreemapNodeDisplayMode.TooSmall)
				{
					if (double.IsNaN(node.Area) == false && node.Area > 0)
					{
						totalArea += node.Area;
					}
				}
			}
			return totalArea;
		}

		/// <summary>
		/// Each pass of the while loop gives every node that is not TooSmall up to 1 more unit of
		/// width, and shifts later nodes right by what earlier nodes gained. For example, 2.5
		/// spread over nodes A and B: pass one gives A +1 and B +1 with a shift of 1; pass two
		/// gives A +0.5 and shifts B by 0.5.
		/// </summary>
		protected static void DistributeRemainingWidth(List<TreemapNodeInfo> row, double remainingWidth)
		{
			// Without this guard, a row made only of TooSmall nodes would never reduce
			// remainingWidth, and the loop would never end.
			if (LayoutBase.IsTooSmall(row))
			{
				return;
			}

			while (remainingWidth > 0)
			{
				double addWidth = 0;
				foreach (TreemapNodeInfo node in row)
				{
					if (node.DisplayMode != TreemapNodeDisplayMode.TooSmall)
					{
						if (remainingWidth > 0)
						{
							double add = remainingWidth > 1 ? 1 : remainingWidth;
							node.Bounds =
								new Rect(node.Bounds.X + addWidth, node.Bounds.Y, node.Bounds.Width + add, node.Bounds.Height);
							remainingWidth -= add;
							addWidth += add;
						}
						else
						{
							node.Bounds =
								new Rect(node.Bounds.X + addWidth, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as DistributeRemainingWidth, but it grows heights and shifts Y.
		/// </summary>
		protected static void DistributeRemainingHeight(List<TreemapNodeInfo> column, double remainingHeight)
		{
			if (LayoutBase.IsTooSmall(column))
			{
				return;
			}

			while (remainingHeight > 0)
			{
				double addHeight = 0;
				foreach (TreemapNodeInfo node in column)
				{
					if (node.DisplayMode != TreemapNodeDisplayMode.TooSmall)
					{
						if (remainingHeight > 0)
						{
							double add = remainingHeight > 1 ? 1 : remainingHeight;
							node.Bounds =
								new Rect(node.Bounds.X, node.Bounds.Y + addHeight, node.Bounds.Width, node.Bounds.Height + add);
							remainingHeight -= add;
							addHeight += add;
						}
						else
						{
							node.Bounds =
								new Rect(node.Bounds.X, node.Bounds.Y + addHeight, node.Bounds.Width, node.Bounds.Height);
						}
					}
				}
			}
		}

        private static void NormalizeRectangle(TreemapNodeInfo node, ref int x1, ref int y1, ref int x2, ref int y2)
        {
        }

		/// <summary>
		/// Returns true for an empty list as well as for a list where every node is TooSmall.
		/// </summary>
		private static bool IsTooSmall(List<TreemapNodeInfo> items)
		{
			foreach (TreemapNodeInfo node in items)
			{
				if (node.DisplayMode != TreemapNodeDisplayMode.TooSmall)
				{
					return false;
				}
			}

			return true;
		}
	}
}
