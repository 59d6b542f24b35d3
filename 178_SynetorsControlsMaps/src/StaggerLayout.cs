/*
 * Lays out an org chart's children in a staggered grid and then draws the visible part of the
 * tree. MeasureItem picks one of two mirror-image passes by the chart's IsVertical flag. Each pass
 * reads its children's AccumulatedSize, so children must be measured before their parent. Each
 * pass writes every child's X and Y as offsets from the parent, and sets the parent's own
 * AccumulatedSize. RenderWindowContent then walks the tree from the root with an explicit stack,
 * turning those scaled offsets into screen bounds and connecting, rendering or derendering each
 * node through NodesPanel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
namespace Synetors.Controls.Maps
{
	internal class StaggerLayout : Layout
	{
		public StaggerLayout(XamOrgChart orgChart) : base(orgChart)
		{
		}

		public override bool MeasureItem(OrgChartNode item)
		{
			if (this.OrgChart.IsVertical)
			{
				return this.MeasureItemVertically(item);
			}

			return this.MeasureItemHorizontally(item);
		}

		/// <summary>
		/// Places the children in columns side by side to the right of the parent, filled
		/// round-robin, and returns true when the node's AccumulatedSize differs from its value
		/// before the call.
		/// </summary>
		private bool MeasureItemHorizontally(OrgChartNode item)
		{
			Size bounds = this.NodesPanel.GetElementSize(item);
			Size buffer = item.ActualBuffer;

			bounds.Width += buffer.Width;
			bounds.Height += buffer.Height;

			Size accumulatedSize = item.AccumulatedSize;

			if (item.AreChildrenVisible && item.ChildItems.Count > 0)
			{
				// The column count is the floor of the square root of the child count. So 5
				// children give 2 columns (children 0, 2 and 4 in column 0; 1 and 3 in column 1),
				// and 9 children give 3.
				int columnCount = Math.Max(1, (int)Math.Floor(Math.Sqrt(item.ChildItems.Count)));
				double[] columnWidths = new double[columnCount];
				for (int i = 0, slot; i < item.ChildItems.Count; ++i)
				{
					slot = i % columnCount;
					columnWidths[slot] = Math.Max(columnWidths[slot], item.ChildItems[i].AccumulatedSize.Width);
				}
				double[] columnPositions = new double[columnCount];
				// The first column starts just past the parent's buffered width, and each later
				// column starts where the widest child of the previous column ends.
				columnPositions[0] = bounds.Width;
				for (int i = 1; i < columnCount; ++i)
				{
					columnPositions[i] = columnPositions[i - 1] + columnWidths[i - 1];
				}

				double[] topBoundaries = new double[columnCount];
				double[] bottomBoundaries = new double[columnCount];
				double height = double.NegativeInfinity;

				for (int i = 0, slot; i < item.ChildItems.Count; ++i)
				{
					slot = i % columnCount;

					// A child's top is the largest of three limits: the bottom of its own column's
					// last child; half the child's height above the bottom of any column to its
					// left; and the midpoint of the last child in any column to its right. With 2
					// columns and children all 10 high, the tops come out 0, 5, 10, 15 and 20, so
					// each column runs half a child behind the one before it.
					double top = double.NegativeInfinity;

					for (int k = 0; k < slot; ++k)
					{
						top = Math.Max(top, bottomBoundaries[k] - 0.5 * item.ChildItems[i].AccumulatedSize.Height);
					}
					top = Math.Max(top, bottomBoundaries[slot]);
					for (int k = slot + 1; k < columnCount; ++k)
					{
						top = Math.Max(top, topBoundaries[k]);
					}

					item.ChildItems[i].Y = top;
					item.ChildItems[i].X = columnPositions[slot];

					// Stores the midpoint that later children in columns to the left must not rise
					// above.
					topBoundaries[slot] = top + 0.5 * item.ChildItems[i].AccumulatedSize.Height;

					bottomBoundaries[slot] = top + item.ChildItems[i].AccumulatedSize.Height;
					height = Math.Max(height, bottomBoundaries[slot]);
				}

				// When the parent is taller than its children's block, every child moves down by
				// half the gap so the block is centred on the parent, and the parent's height
				// becomes the height.
				if (bounds.Height > height)
				{
					for (int i = 0; i < item.ChildItems.Count; ++i)
					{
						item.ChildItems[i].Y += 0.5 * (bounds.Height - height);
					}
					height = bounds.Height;
				}

				// The total width is the last column's start plus its widest child.
				double width = columnPositions[columnCount - 1] + columnWidths[columnCount - 1];

				item.AccumulatedSize = new Size(width, height);
			}
			else
			{
				// A leaf or collapsed node takes up only its own buffered size.
				item.AccumulatedSize = bounds;
			}

			return (item.AccumulatedSize != accumulatedSize);
		}

		/// <summary>
		/// Mirrors the horizontal pass with the axes swapped: columns stack downward, starting
		/// below the parent's buffered height, and the stagger runs along X by half a child's
		/// width.
		/// </summary>
		private bool MeasureItemVertically(OrgChartNode item)
		{
			Size bounds = this.NodesPanel.GetElementSize(item);
			Size buffer = item.ActualBuffer;

			bounds.Width += buffer.Width;
			bounds.Height += buffer.Height;

			Size accumulatedSize = item.AccumulatedSize;

			if (item.AreChildrenVisible && item.ChildItems.Count > 0)
			{
				int columnCount = Math.Max(1, (int)Math.Floor(Math.Sqrt(item.ChildItems.Count)));
				double[] columnHeights = new double[columnCount];
				for (int i = 0, slot; i < item.ChildItems.Count; ++i)
				{
					slot = i % columnCount;
					columnHeights[slot] = Math.Max(columnHeights[slot], item.ChildItems[i].AccumulatedSize.Height);
				}
				double[] columnPositions = new double[columnCount];
				columnPositions[0] = bounds.Height;
				for (int i = 1; i < columnCount; ++i)
				{
					columnPositions[i] = columnPositions[i - 1] + columnHeights[i - 1];
				}

				double[] leftBoundaries = new double[columnCount];
				double[] rightBoundaries = new double[columnCount];
				double width = double.NegativeInfinity;

				for (int i = 0, slot; i < item.ChildItems.Count; ++i)
				{
					slot = i % columnCount;

					double left = double.NegativeInfinity;

					for (int k = 0; k < slot; ++k)
					{
						left = Math.Max(left, rightBoundaries[k] - 0.5 * item.ChildItems[i].AccumulatedSize.Width);
					}
					left = Math.Max(left, rightBoundaries[slot]);
					for (int k = slot + 1; k < columnCount; ++k)
					{
						left = Math.Max(left, leftBoundaries[k]);
					}

					item.ChildItems[i].X = left;
					item.ChildItems[i].Y = columnPositions[slot];

					leftBoundaries[slot] = left + 0.5 * item.ChildItems[i].AccumulatedSize.Width;

					rightBoundaries[slot] = left + item.ChildItems[i].AccumulatedSize.Width;
					width = Math.Max(width, rightBoundaries[slot]);
				}

				if (bounds.Width > width)
				{
					for (int i = 0; i < item.ChildItems.Count; ++i)
					{
						item.ChildItems[i].X += 0.5 * (bounds.Width - width);
					}
					width = bounds.Width;
				}

				double height = columnPositions[columnCount - 1] + columnHeights[columnCount - 1];

				item.AccumulatedSize = new Size(width, height);
			}
			else
			{
				item.AccumulatedSize = bounds;
			}

			return (item.AccumulatedSize != accumulatedSize);
		}

		/// <summary>
		/// Returns false without drawing when the root has no measured size; otherwise it positions
		/// every node it reaches and returns true.
		/// </summary>
		public override bool RenderWindowContent(OrgChartNode root, RenderContext context)
		{
			Size accumulatedSize = root.AccumulatedSize;
			if (accumulatedSize.IsEmpty)
				return false;

			Rect renderViewportRect = context.ViewportRect;

			Synetors.Clipper clipper = new Synetors.Clipper(renderViewportRect, false);
			clipper.Target = new List<Point>();

			GeometryCollection renderGeometries = new GeometryCollection();

			// RenderContext.Scale is how much to scale the window content as a whole. Same as XamOrgChart.Scale.
			double scale = context.Scale;

			// Maps chart coordinates to viewport coordinates, so the window's scaled top-left
			// lands on the viewport's top-left.
			double offsetX = renderViewportRect.Left - context.WindowRect.Left * scale;
			double offsetY = renderViewportRect.Top - context.WindowRect.Top * scale;
			// For Left and Above, the subtree extends back from the root, so the origin moves by
			// how far the subtree reaches beyond the root element. For Right and Below, the origin
			// moves back by half the root element.
			switch (this.OrgChart.NodeFlowDirection)
			{
				case NodeFlowDirection.Left:
					offsetX += (root.AccumulatedSize.Width - root.ElementSize.Width) * scale;
					break;
				case NodeFlowDirection.Above:
					offsetY += (root.AccumulatedSize.Height - root.ElementSize.Height) * scale;
					break;
				case NodeFlowDirection.Right:
					offsetX -= scale * root.ElementSize.Width / 2;
					break;
				case NodeFlowDirection.Below:
					offsetY -= scale * root.ElementSize.Height / 2;
					break;
			}

			bool isLeftToRight = this.OrgChart.IsLeftToRight;
			bool isHorizontalOrientation = this.OrgChart.IsVertical;

			// The stack entries carry each node with its scaled origin, so only the root's offset
			// is computed here; each child adds its own scaled X and Y to its parent's origin.
			Stack<Todo> todos = new Stack<Todo>();
			todos.Push(new Todo { Node = root, X = offsetX, Y = offsetY });
			while (todos.Count != 0)
			{
				Todo todo = todos.Pop();
				OrgChartNode node = todo.Node;

				Rect nodeRect = new Rect(todo.X, todo.Y, scale * node.AccumulatedSize.Width, scale * node.AccumulatedSize.Height);
				double w = scale * (node.ElementSize.Width);
				double h = scale * (node.ElementSize.Height);

				double x = nodeRect.Left;
				double y = nodeRect.Top;

				switch (this.OrgChart.NodeFlowDirection)
				{
					case NodeFlowDirection.Left:
						// In Left flow, the subtree rectangle lies left of the origin, and the
						// element sits its width plus half the buffer to the left.
						nodeRect.X -= nodeRect.Width;
						x -= w + scale * node.ActualBuffer.Width / 2;
						break;
					case NodeFlowDirection.Above:
						nodeRect.Y -= nodeRect.Height;
						y -= h + scale * node.ActualBuffer.Height / 2;
						break;
					case NodeFlowDirection.Right:
						x += scale * node.ActualBuffer.Width / 2;
						break;
					case NodeFlowDirection.Below:
						y += scale * node.ActualBuffer.Height / 2;
						break;
				}

				// The indent is half the difference between subtree size and element size: a
				// 100-wide subtree with a 40-wide element indents x by 30.
				if (isHorizontalOrientation)
				{
					// Indent the nodes so the connector lines looks appropriate.
					x += 0.5 * (nodeRect.Width - w);
				}
				else
				{
					// Indent the nodes so the connector lines looks appropriate.
					y += 0.5 * (nodeRect.Height - h);
				}

				Rect nodeBounds = new Rect(x, y, w, h);
				node.Bounds = nodeBounds;
				// RootBounds is updated only outside preview rendering.
				if (node == this.OrgChart.RootNode && !context.IsPreview)
				{
					this.OrgChart.RootBounds = nodeBounds;
				}

				// The connector is handled before culling, so even a node that is derendered below
				// still gets its link to the parent.
				this.NodesPanel.ConnectToParent(node, context);

				if (!context.IsPreview)
				{
					// Outside preview, a node whose subtree rectangle misses the viewport or
					// covers less than 8.0 in area is derendered, and continue skips pushing its
					// children, so no descendant of it is visited.
					if (!nodeRect.IntersectsWith(renderViewportRect) || (Synetors.RectUtil.GetArea(nodeRect) < 8.0))
					{
						this.NodesPanel.Derender(node);
						continue;
					}
				}

				// Render the node.
				this.NodesPanel.RenderElement(node, nodeBounds, context);

				// Next, deal with any child items.
				if (!node.AreChildrenVisible)
				{
					// For a collapsed node, only the direct children are derendered here; deeper
					// descendants are not visited.
					foreach (OrgChartNode child in node.ChildItems)
					{
						this.NodesPanel.Derender(child);
					}
				}
				else
				{
					//Positions nodes and children that have children correctly.
					if (node.ChildItems.Count > 0)
					{
						foreach (OrgChartNode child in node.ChildItems)
						{
							double posY, posX;
							if (isHorizontalOrientation)
							{
								// Child offsets from the measure pass are scaled and added to the
								// parent's origin. When the chart is not left-to-right, the Y
								// offset (X in the other orientation) is negated, which mirrors
								// the subtree.
								posY = todo.Y + (isLeftToRight ? scale * child.Y : -scale * child.Y);
								posX = todo.X + scale * child.X;
							}
							else
							{
								posY = todo.Y + scale * child.Y;
								posX = todo.X + (isLeftToRight ? scale * child.X : -scale * child.X);
							}

							// Children pop in reverse order, which does not affect their
							// positions.
							todos.Push(new Todo { Node = child, X = posX, Y = posY });
						}
					}
				}
			}

			return true;
		}
	}
}
