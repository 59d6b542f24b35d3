/*
 * Places org chart nodes as a tree whose children form a row below their parent when the chart is
 * vertical, or a column beside it otherwise. MeasureItem combines a node's size and buffer with
 * its children's accumulated sizes, so children must be measured first. RenderWindowContent walks
 * the measured tree from the root with a stack, turning accumulated sizes into scaled screen
 * rectangles, rendering or derendering each node and connecting it to its parent. When the chart
 * is not left-to-right, children grow upward or leftward instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Charts;
using Synetors.Utilities;
using System.Windows.Media;
using System.Windows;

namespace Synetors.Controls.Maps
{
	internal class OrthogonalLayout : Layout
	{
		/// <summary>
		/// Initializes a new instance of the Layout class.
		/// </summary>
		/// <param name="orgChart">The org chart that is asking its nodes to be arranged</param>
		public OrthogonalLayout( XamOrgChart orgChart )
			: base( orgChart )
		{
		}

		#region MeasureItem
		/// <summary>
		/// Returns whether AccumulatedSize changed; the children's AccumulatedSize values are read
		/// as they stand.
		/// </summary>
		public override bool MeasureItem( OrgChartNode item )
		{
			bool isVertical = this.OrgChart.IsVertical;

			Size dims = this.NodesPanel.GetElementSize(item);
			Size buffer = item.ActualBuffer;
			// The footprint is the element plus its buffer, e.g. 100x40 with a 20x30 buffer gives
			// 120x70.
			dims.Width += buffer.Width;
			dims.Height += buffer.Height;

			Size oldAccSize = item.AccumulatedSize;

			OrgChartNodeCollection children = item.ChildItems;
			if (item.AreChildrenVisible && children.Count > 0)
			{
				double maxOffset = 0;
				double sumOffset = 0;

				for (int i = 0; i < children.Count; i++)
				{
					OrgChartNode child = children[i];
					if (isVertical)
					{
						// Children sit side by side, so their widths add and the tallest child
						// sets the depth below the parent.
						maxOffset = Math.Max(maxOffset, child.AccumulatedSize.Height);
						sumOffset += child.AccumulatedSize.Width;
					}
					else
					{
						// Children stack here, so sumOffset keeps the widest child and maxOffset
						// adds up the heights.
						sumOffset = Math.Max(sumOffset, child.AccumulatedSize.Width);
						maxOffset += child.AccumulatedSize.Height;
					}
				}

				if (isVertical)
				{
					// E.g. a 120x70 footprint with children 200x100 and 150x90 gives Max(120, 350)
					// by 70 + 100, so 350x170.
					item.AccumulatedSize = new Size(Math.Max(dims.Width, sumOffset), dims.Height + maxOffset);
				}
				else
				{
					item.AccumulatedSize = new Size(dims.Width + sumOffset, Math.Max(dims.Height, maxOffset));
				}
			}
			else
			{
				item.AccumulatedSize = dims;
			}

			return item.AccumulatedSize != oldAccSize;
		}
		#endregion // MeasureItem

		#region RenderWindowContent
		public override bool RenderWindowContent( OrgChartNode root, RenderContext context )
		{
			// Size.IsEmpty holds only for Size.Empty, not for a zero size; in that case nothing is
			// placed and false is returned.
			if (root.AccumulatedSize.IsEmpty)
			{
				return false;
			}

			if (this.OrgChart.IsVertical)
			{
				return this.RenderVertically(root, context);
			}
			
			return this.RenderHorizontally(root, context);
		}

		private bool RenderVertically( OrgChartNode root, RenderContext context )
		{
			Rect viewport = context.ViewportRect;
			Clipper clipper = new Clipper(viewport, false);
			clipper.Target = new List<Point>();

			GeometryCollection clips = new GeometryCollection();

			double scale = context.Scale;
			// Maps chart coordinates to the screen; e.g. viewport left 0, window left 50 and scale
			// 2 give nextX -100.
			double nextX = viewport.Left - context.WindowRect.Left * scale;
			double nextY = viewport.Top - context.WindowRect.Top * scale;
			bool isLTR = this.OrgChart.IsLeftToRight;

			if ( !isLTR )
			{
				// When not left-to-right, the root starts one scaled accumulated height lower and
				// its children are placed above it.
				nextY += root.AccumulatedSize.Height * scale;
			}

			Stack<Todo> todo = new Stack<Todo>();
			todo.Push(new Todo() { Node = root, X = nextX, Y = nextY });

			while (todo.Count != 0)
			{
				Todo next = todo.Pop();

				OrgChartNode node = next.Node;
				Rect r = new Rect(next.X, next.Y, scale * node.AccumulatedSize.Width, scale * node.AccumulatedSize.Height);
				double w = scale * node.ElementSize.Width;
				double h = scale * node.ElementSize.Height;
				// The element is centered across its subtree's box and offset from the box start
				// by half its own buffer, downward or, when not left-to-right, upward.
				double x = r.Left + 0.5 * (r.Width - w);
				double y = r.Top;
				y += isLTR ? scale * node.ActualBuffer.Height / 2 : -scale * node.ActualBuffer.Height / 2;
				Rect r2 = new Rect(x, y, w, h);

				node.Bounds = r2;
				if (node == this.OrgChart.RootNode && !context.IsPreview)
					this.OrgChart.RootBounds = r2;

				bool isCulled = false;
				if (!context.IsPreview)
				{
					// Culling tests the subtree box r, not the element, and also drops boxes under
					// 8 square units; preview passes cull nothing.
					if (!r.IntersectsWith(viewport) || r.GetArea() < 8.0)
					{
						this.NodesPanel.Derender(node);
						isCulled = true;
					}
				}

				// The connector is drawn even to a culled node, so lines from a visible parent
				// still run off the viewport's edge.
				if (!isCulled)
					this.NodesPanel.RenderElement(node, r2, context);
				this.NodesPanel.ConnectToParent(node, context);

				if ( !node.AreChildrenVisible )
				{
					// Only direct children are derendered; deeper descendants are not visited.
					foreach (OrgChartNode child in node.ChildItems)
					{
						this.NodesPanel.Derender(child);
					}
				}
				else if (node.ChildItems.Count > 0)
				{
					double sumOffset = 0;
					foreach (OrgChartNode child in node.ChildItems)
					{
						sumOffset += scale * child.AccumulatedSize.Width;
					}

					nextX = next.X;
					double prevWidth = r2.Width + scale * node.ActualBuffer.Width;
					if (sumOffset < prevWidth)
					{
						// Centers the children's row under the parent's footprint; e.g. a 240
						// footprint and children totalling 160 shift the row right by 40.
						nextX += (prevWidth - sumOffset) / 2.0;
					}

					double yOffset = scale * node.ActualBuffer.Height / 2;
					// The gap to a child's element is half the parent's buffer plus half the
					// child's.
					nextY = isLTR ? r2.Bottom + yOffset : r2.Top - yOffset;
					for ( int i = 0; i < node.ChildItems.Count; i++ )
					{
						OrgChartNode child = node.ChildItems[i];
						double y2 = nextY;
						if (!isLTR)
						{
							// Moves the child's start up by its element height so that, after its
							// own half-buffer shift, the child ends above the parent.
							y2 -= scale * child.ElementSize.Height;
						}
						Rect rClip = new Rect(nextX, y2, scale * child.AccumulatedSize.Width, scale * child.AccumulatedSize.Height);

						todo.Push( new Todo { Node = child, X = nextX, Y = y2 });
						// Steps by the whole subtree width so sibling subtree boxes do not
						// overlap.
						nextX += rClip.Width;
					}
				}
			}

			return true;
		}

		private bool RenderHorizontally( OrgChartNode root, RenderContext context )
		{
			Rect viewport = context.ViewportRect;
			Clipper clipper = new Clipper(viewport, false);
			clipper.Target = new List<Point>();
			GeometryCollection clips = new GeometryCollection();

			double scale = context.Scale;
			double nextX = viewport.Left - context.WindowRect.Left * scale;
			double nextY = viewport.Top - context.WindowRect.Top * scale;
			nextX -= scale * root.ElementSize.Width / 2;

			bool isLTR = this.OrgChart.IsLeftToRight;

			if ( !isLTR )
			{
				nextX += root.AccumulatedSize.Width * scale;
			}

			Stack<Todo> todo = new Stack<Todo>();
			todo.Push(new Todo() { Node = root, X = nextX, Y = nextY });

			while (todo.Count != 0)
			{
				Todo next = todo.Pop();

				OrgChartNode node = next.Node;
				Rect r = new Rect(next.X, next.Y, scale * node.AccumulatedSize.Width, scale * node.AccumulatedSize.Height);
				double w = scale * node.ElementSize.Width;
				double h = scale * node.ElementSize.Height;
				double x = r.Left;
				// Mirrors the vertical pass: the element is centered down its subtree box and
				// shifted right, or left, by half its buffer.
				double y = r.Top + 0.5 * (r.Height - h);
				x += isLTR ? scale * node.ActualBuffer.Width / 2 : -scale * node.ActualBuffer.Width / 2;
				Rect r2 = new Rect(x, y, w, h);

				node.Bounds = r2;
				if (node == this.OrgChart.RootNode && !context.IsPreview)
					this.OrgChart.RootBounds = r2;

				bool isCulled = false;
				if (!context.IsPreview)
				{
					if (!r.IntersectsWith(viewport) || r.GetArea() < 8.0)
					{
						this.NodesPanel.Derender(node);
						isCulled = true;
					}
				}

				// The connector is drawn even to a culled node, so lines from a visible parent
				// still run off the viewport's edge.
				if (!isCulled)
					this.NodesPanel.RenderElement(node, r2, context);
				this.NodesPanel.ConnectToParent(node, context);

				if ( !node.AreChildrenVisible )
				{
					foreach (OrgChartNode child in node.ChildItems)
					{
						this.NodesPanel.Derender(child);
					}
				}
				else if (node.ChildItems.Count > 0)
				{
					double sumOffset = 0;
					foreach (OrgChartNode child in node.ChildItems)
					{
						sumOffset += scale * child.AccumulatedSize.Height;
					}

					nextY = next.Y;
					double prevHeight = r2.Height + scale * node.ActualBuffer.Height;
					if (sumOffset < prevHeight)
					{
						// Centers the children's column beside the parent's footprint, as the
						// vertical pass does for rows.
						nextY += (prevHeight - sumOffset) / 2.0;
					}

					double xOffset = scale * node.ActualBuffer.Width / 2;
					nextX = isLTR ? r2.Right + xOffset : r2.Left - xOffset;
					for ( int i = 0; i < node.ChildItems.Count; i++ )
					{
						OrgChartNode child = node.ChildItems[i];
						double x2 = nextX;
						if (!isLTR)
						{
							x2 -= scale * child.ElementSize.Width;
						}
						Rect rClip = new Rect(x2, nextY, scale * child.AccumulatedSize.Width, scale * child.AccumulatedSize.Height);

						todo.Push( new Todo { Node = child, X = x2, Y = nextY });
						nextY += rClip.Height;
					}
				}
			}

			return true;
		}
		#endregion // RenderWindowContent
	}
}
