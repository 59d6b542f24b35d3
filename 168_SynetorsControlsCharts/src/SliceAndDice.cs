/*
 * Slice-and-dice treemap layout that splits a node's padded area into strips, one strip per child.
 * The strips run along one axis, and that axis alternates with the node's level.
 * ArrangeTreemapNode first handles two cases: nodes that are deeper than ShowingDepth and nodes
 * with no room inside their padding. It then marks the children that are too small to show. If
 * every child is too small, it promotes the largest ones. Finally it gives each remaining child a
 * strip sized by its share of the area that is still unassigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A simple layout for the XamTreemap. 
	/// </summary>
	/// <remarks></remarks>
	/// <seealso cref="Synetors.Controls.Charts.LayoutBase" />
	internal class SliceAndDice : LayoutBase
	{
		#region Methods

		internal static void ArrangeTreemapNode(XamTreemap treemap, TreemapNodeInfo node)
		{
			// do not add child nodes if too deep
			int rootLevel = treemap.CalculateRootLevel();
			// A negative ShowingDepth means there is no depth limit. Children below the limit are
			// marked TooDeep and get no new bounds.
			if (treemap.ShowingDepth >= 0 && node.Level - rootLevel >= treemap.ShowingDepth)
			{
				foreach (TreemapNodeInfo child in node.Children)
				{
					child.DisplayMode = TreemapNodeDisplayMode.TooDeep;
				}

				return;
			}

			// calculate initial available size (subtract the padding)
			Size availableSize = new Size(node.Bounds.Width, node.Bounds.Height);
			// Nodes without a visual element fall back to a padding of 4 on every side.
			Thickness nodePadding = node.Node != null ? node.Node.Padding : new Thickness(4);
			double paddingX = nodePadding.Left + nodePadding.Right;
			double paddingY = nodePadding.Top + nodePadding.Bottom;

			// define cell position and size variables
			Orientation direction = DetermineLayoutDirection(node);
			double cellX = 0.0;
			double cellY = 0.0;

			// do not add child nodes if no space
			if (paddingX >= availableSize.Width || paddingY >= availableSize.Height)
			{
				foreach (TreemapNodeInfo child in node.Children)
				{
					child.DisplayMode = TreemapNodeDisplayMode.TooSmall;
				}
				return;
			}

			// subtract padding
			cellX = nodePadding.Left;
			availableSize.Width -= paddingX;
			cellY = nodePadding.Top;
			availableSize.Height -= paddingY;

			#region TooSmall

			bool allTooSmall;
			// This must run before CalculateItemsArea(node.Children, true), because that total
			// leaves out the children this step marks TooSmall.
			DetermineTooSmallItems(node.Children, availableSize, out allTooSmall);

			if (allTooSmall)
			{
				DetermineBiggestItems(node.Children, availableSize);
			}

			#endregion

			// determine initial reminder
			double reminder = LayoutBase.CalculateItemsArea(node.Children, true);
			// With Horizontal, the strips are stacked along Y, so the height is the side being
			// divided. With Vertical, the width is divided.
			double remainingSide = direction == Orientation.Horizontal ? availableSize.Height : availableSize.Width;
			Rect cellSizes = new Rect();
			foreach (TreemapNodeInfo child in node.Children)
			{
				if (child.DisplayMode != TreemapNodeDisplayMode.TooSmall && double.IsNaN(child.Area) == false)
				{
					// Once either budget is used up, the remaining children keep their earlier
					// DisplayMode and Bounds.
					if (reminder <= 0 || remainingSide <= 0)
					{
						break;
					}

					// calculate proportion for rectangle
					double ratio = child.Area / reminder;

					// set rectangle initial position
					cellSizes.X = cellX;
					cellSizes.Y = cellY;

					// set rectangle size
					if (direction == Orientation.Horizontal)
					{
						cellSizes.Width = availableSize.Width;
						cellSizes.Height = Math.Round(remainingSide * ratio);
					}
					else
					{
						cellSizes.Width = Math.Round(remainingSide * ratio);
						cellSizes.Height = availableSize.Height;
					}

					// set rectangle
					child.Bounds = cellSizes;
					child.DetermineDisplayMode();

					// adjust position and remaining areas
					if (direction == Orientation.Horizontal)
					{
						cellY += cellSizes.Height;
						remainingSide -= cellSizes.Height;
					}
					else
					{
						cellX += cellSizes.Width;
						remainingSide -= cellSizes.Width;
					}

					// This keeps reminder and remainingSide in step for the next child's ratio.
					reminder -= child.Area;
				}
			}
		}

		/// <summary>
		/// The orientation alternates by level parity. With Horizontal, even levels slice
		/// horizontally. With Vertical, even levels slice vertically. Odd levels take the other
		/// orientation.
		/// </summary>
		internal static Orientation DetermineLayoutDirection(TreemapNodeInfo node)
		{
			Orientation orien = Orientation.Horizontal;
			if (node.Treemap.LayoutOrientation == Orientation.Vertical)
			{
				orien = node.Level % 2 == 0
							? Orientation.Vertical
							: Orientation.Horizontal;
			}
			else
			{
				orien = node.Level % 2 == 0
							? Orientation.Horizontal
							: Orientation.Vertical;
			}
			return orien;
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Each item's share of the total area is scaled by the shorter side, and a result below 3
		/// after rounding marks it TooSmall. For example, areas 1 and 99 with a shorter side of 200
		/// give round(2) = 2, so the first item is TooSmall.
		/// </summary>
		private static void DetermineTooSmallItems(IList<TreemapNodeInfo> items, Size availableSize, out bool allTooSmall)
		{
			const int tooSmallThreshold = 3;
			allTooSmall = true;

			double itemsArea = LayoutBase.CalculateItemsArea(items, false);
			double minSize = Math.Min(availableSize.Width, availableSize.Height);

			foreach (TreemapNodeInfo item in items)
			{
				if (Math.Round(item.Area / itemsArea * minSize) < tooSmallThreshold)
				{
					item.DisplayMode = TreemapNodeDisplayMode.TooSmall;
				}
				else
				{
					allTooSmall = false;
					item.DisplayMode = TreemapNodeDisplayMode.UIElement;
				}
			}
		}

		/// <summary>
		/// Items are walked from largest to smallest area. Each one is compared against the running
		/// sum of the areas seen so far, and the walk stops at the first item whose scaled share
		/// falls below 3. For example, areas 10, 5 and 1 with a space of 4 give 4, which is
		/// promoted, and then 1.33, which stops the walk.
		/// </summary>
		private static void DetermineBiggestItems(IList<TreemapNodeInfo> items, Size availableSize)
		{
			const int minSize = 3;
			List<TreemapNodeInfo> sortedItems = new List<TreemapNodeInfo>();
			sortedItems.AddRange(items);

			// order the items by their area descending
			var orderedItems = sortedItems.OrderByDescending(el => el.Area);

			double runningArea = 0.0;
			double availableSpace = Math.Min(availableSize.Width, availableSize.Height);

			foreach (TreemapNodeInfo item in orderedItems)
			{
				if (double.IsNaN(item.Area) == false)
				{
					runningArea += item.Area;

					// The first item's share is always 1, so it is promoted whenever
					// availableSpace is at least 3.
					if (item.Area / runningArea * availableSpace < minSize)
					{
						break;
					}
					else
					{
						item.DisplayMode = TreemapNodeDisplayMode.UIElement;
					}
				}
			}
		}

		#endregion

        public static object List
        {
            get;
            set;
        }
    }
}
