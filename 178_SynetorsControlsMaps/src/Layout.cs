using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Synetors;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A layout strategy has two steps. MeasureItem sets one node's AccumulatedSize, and
	/// RenderWindowContent places the visible tree in the window.
	/// </summary>
	internal abstract class Layout
	{
		/// <summary>
		/// A pending placement: a node and the scaled top-left corner of its branch rectangle in
		/// viewport coordinates.
		/// </summary>
		internal struct Todo
		{
			public OrgChartNode Node;
			public double X;
			public double Y;
		}
		#region Member Variables

		private XamOrgChart _orgChart;

		#endregion

		#region Constructor

		protected Layout(XamOrgChart orgChart)
		{
			this.OrgChart = orgChart;
		}

		#endregion Constructor

		#region Methods

		public abstract bool MeasureItem(OrgChartNode item);

		public abstract bool RenderWindowContent(OrgChartNode root, RenderContext context);

		#endregion Methods

		#region Properties

		internal XamOrgChart OrgChart
		{
			get
			{
				return this._orgChart;
			}
			private set
			{
				this._orgChart = value;
			}
		}

		internal OrgChartNodesPanel NodesPanel
		{
			get
			{
				return OrgChart.NodesPanel;
			}
		}

		#endregion Properties		
	}

	internal class OrthogonalLayout : Layout
	{
		public OrthogonalLayout(XamOrgChart orgChart) : base(orgChart) { }

		/// <summary>
		/// Reads the children's AccumulatedSize as already computed, so children must be measured
		/// before their parent. Returns true only when this node's accumulated size changed.
		/// </summary>
		public override bool MeasureItem(OrgChartNode item)
		{
			bool vertical = this.OrgChart.IsVertical;

			// Get the size of the item and add the buffers.
			//
			Size size = this.NodesPanel.GetElementSize(item);
			Size buffer = item.ActualBuffer;
			size.Width += buffer.Width;
			size.Height += buffer.Height;

			// Used to report whether the accumulated size changed.
			//
			Size oldAccumulatedSize = item.AccumulatedSize;

			// Collapsed or childless nodes count only their own buffered size.
			if (item.AreChildrenVisible && item.ChildItems.Count > 0)
			{
				// In the primary orientation the children's sizes are accumulated so that the nodes are next
				// to each other; in the other orientation the largest size is tracked so that the nodes line up.
				//
				double maxPrimarySize = 0, accumPrimarySize = 0;

				for (int i = 0; i < item.ChildItems.Count; i++)
				{
					OrgChartNode child = item.ChildItems[i];

					if (vertical)
					{
						// Vertical: children sit side by side, so widths add and the tallest
						// height counts. A 100x50 node with children 80x40 and 120x60 gives
						// max(100, 200) x (50 + 60) = 200x110.
						maxPrimarySize = Math.Max(maxPrimarySize, child.AccumulatedSize.Height);
						accumPrimarySize += child.AccumulatedSize.Width;
					}
					else
					{
						// Horizontal: children stack, so heights add (in maxPrimarySize) and the
						// widest width counts (in accumPrimarySize). The same example gives (100 +
						// 120) x max(50, 100) = 220x100.
						accumPrimarySize = Math.Max(accumPrimarySize, child.AccumulatedSize.Width);
						maxPrimarySize += child.AccumulatedSize.Height;
					}
				}

				if (vertical)
					item.AccumulatedSize = new Size(Math.Max(size.Width, accumPrimarySize), size.Height + maxPrimarySize);
				else
					item.AccumulatedSize = new Size(size.Width + accumPrimarySize, Math.Max(size.Height, maxPrimarySize));
			}
			else
			{
				// In the case where we have no children, then simply use the element's size.
				//
				item.AccumulatedSize = size;
			}

			return item.AccumulatedSize != oldAccumulatedSize;
		}

		public override bool RenderWindowContent(OrgChartNode root, RenderContext context)
		{
			System.Diagnostics.Debug.Assert(root.AccumulatedSize.IsEmpty == false, "Rendering incorrectly sized node!");
			// A root that was never measured is not rendered in release builds; the method returns
			// false.
			if (root.AccumulatedSize.IsEmpty)
				return false;

			bool isVertical = this.OrgChart.IsVertical;

			if (isVertical)
				return this.RenderVertically(root, context);
			else
				return this.RenderHorizontally(root, context);
		}

		private bool RenderVertically(OrgChartNode root, RenderContext context)
		{
			Rect viewport = context.ViewportRect;

			Clipper c = new Clipper(viewport, false);
			c.Target = new System.Collections.Generic.List<Point>();
			GeometryCollection geometries = new GeometryCollection();

			double scale = context.Scale;
			// Maps the window origin into the viewport. With viewport.Left 0, WindowRect.Left 50
			// and scale 2, x starts at -100.
			double xCoord = viewport.Left - context.WindowRect.Left * scale;
			double yCoord = viewport.Top - context.WindowRect.Top * scale;

			// For right to left the root is at the bottom so we need to initialize the Y accordingly.
			//
			bool ltr = this.OrgChart.IsLeftToRight;

			// In right-to-left mode the tree grows upward, so y starts at the bottom of the root's
			// branch.
			if (!ltr)
				yCoord += root.AccumulatedSize.Height * scale;

			// An explicit stack keeps the call depth flat however deep the tree is. Each child's
			// position is fixed when it is pushed, so the pop order does not affect placement.
			var stack = new System.Collections.Generic.Stack<Layout.Todo>();
			stack.Push(new Todo { Node = root, X = xCoord, Y = yCoord });

			while (stack.Count != 0)
			{
				var todo = stack.Pop();
				OrgChartNode node = todo.Node;

				Rect accRect = new Rect(todo.X, todo.Y,
						scale * node.AccumulatedSize.Width, scale * node.AccumulatedSize.Height);

				double desiredWidth = scale * node.ElementSize.Width;
				double desiredHeight = scale * node.ElementSize.Height;

				// Centres the element in its branch. A branch 200 wide with an element 100 wide
				// puts the element at left + 50.
				double desiredX = accRect.Left + 0.5 * (accRect.Width - desiredWidth);
				double desiredY = accRect.Top;

				// Leaves half the vertical buffer before the element: above it left to right,
				// below it right to left.
				desiredY += ltr ? scale * node.ActualBuffer.Height / 2 : -scale * node.ActualBuffer.Height / 2;

				Rect preferred = new Rect(desiredX, desiredY, desiredWidth, desiredHeight);

				// Store the calculated bounds for the node. We will use this when we need to scroll to the node
				// when its location is needed.
				//
				node.Bounds = preferred;

				// We should not set the root bounds for the custom preview control.
				//
				if (node == this.OrgChart.RootNode && context.IsPreview == false)
				{
					this.OrgChart.RootBounds = preferred;
				}

				if (!context.IsPreview)
				{
					// Derender the node when its branch is completely off screen or too small to be seen.
					//
					if (!accRect.IntersectsWith(viewport) || RectUtil.GetArea(accRect) < 8)
					{
						this.NodesPanel.Derender(node);
						// The connector is still drawn, so a line from a visible parent runs off the viewport's edge.
						this.NodesPanel.ConnectToParent(node, context);
						continue;
					}

				}

				this.NodesPanel.RenderElement(node, preferred, context);

				// connect to the parent
				this.NodesPanel.ConnectToParent(node, context);

				if (node.AreChildrenVisible)
				{
					// now connect the children
					if (node.ChildItems.Count > 0)
					{
						double childrenWidth = 0;

						for (int i = 0; i < node.ChildItems.Count; i++)
						{
							OrgChartNode childNode = node.ChildItems[i];
							childrenWidth += scale * childNode.AccumulatedSize.Width;
						}

						double xChild = todo.X;
						// Narrow children are centred under the node plus its buffer. At scale 1,
						// a width of 100 plus a buffer of 20 gives 120; children totalling 80
						// start 20 to the right.
						double desiredChildrenWidth = preferred.Width + scale * node.ActualBuffer.Width;

						if (childrenWidth < desiredChildrenWidth)
							xChild += (desiredChildrenWidth - childrenWidth) / 2.0;

						// The child row starts half a buffer past the node's bottom edge, or
						// before its top edge right to left.
						var yChild = ltr ? preferred.Bottom + scale * node.ActualBuffer.Height / 2.0 : preferred.Top - scale * node.ActualBuffer.Height / 2.0;

						for (int i = 0; i < node.ChildItems.Count; i++)
						{
							OrgChartNode childNode = node.ChildItems[i];

							double childRectY = yChild;

							if (!ltr)
								childRectY -= scale * childNode.ElementSize.Height;

							Rect childRect = new Rect(xChild, childRectY,
									scale * childNode.AccumulatedSize.Width, scale * childNode.AccumulatedSize.Height);

							stack.Push(new Todo { Node = childNode, X = xChild, Y = childRectY });

							// Advancing by the full branch width keeps sibling branches from
							// overlapping.
							xChild += childRect.Width;
						}
					}
				}
				else
				{
					// Derender the connectors too and not just the actual elements.
					//
					for (int i = 0; i < node.ChildItems.Count; i++)
					{
						// Only direct children are derendered here. Deeper descendants are never
						// pushed while this node is collapsed.
						this.NodesPanel.Derender(node.ChildItems[i]);

					}
				}
			}

			return true;
		}

		private bool RenderHorizontally(OrgChartNode root, RenderContext context)
		{
			Rect viewport = context.ViewportRect;

			Clipper c = new Clipper(viewport, false);
			c.Target = new System.Collections.Generic.List<Point>();
			GeometryCollection geometries = new GeometryCollection();

			double scale = context.Scale;
			double xCoord = viewport.Left - context.WindowRect.Left * scale;
			double yCoord = viewport.Top - context.WindowRect.Top * scale;
			// The root starts shifted left by half its scaled element width.
			xCoord -= scale * root.ElementSize.Width / 2;

			// For rtl, right align the root node.
			//
			bool ltr = this.OrgChart.IsLeftToRight;
			if (!ltr)
				xCoord += root.AccumulatedSize.Width * scale;

			var stack = new System.Collections.Generic.Stack<Layout.Todo>();
			stack.Push(new Todo { Node = root, X = xCoord, Y = yCoord });

			while (stack.Count != 0)
			{
				var todo = stack.Pop();
				OrgChartNode node = todo.Node;

				Rect accRect = new Rect(todo.X, todo.Y,
						scale * node.AccumulatedSize.Width, scale * node.AccumulatedSize.Height);


				double desiredWidth = scale * node.ElementSize.Width;
				double desiredHeight = scale * node.ElementSize.Height;
				double desiredX = accRect.Left;
				// Centres the element vertically in its branch, as the vertical layout does
				// horizontally.
				double desiredY = accRect.Top + 0.5 * (accRect.Height - desiredHeight);
				desiredX += ltr ? scale * node.ActualBuffer.Width / 2 : -scale * node.ActualBuffer.Width / 2;

				Rect preferred = new Rect(desiredX, desiredY, desiredWidth, desiredHeight);

				// Store the calculated bounds for the node. We will use this when we need to scroll to the node
				// when its location is needed.
				//
				node.Bounds = preferred;

				// We should not set the root bounds for the custom preview control.
				//
				if (node == this.OrgChart.RootNode && context.IsPreview == false)
				{
					this.OrgChart.RootBounds = preferred;
				}

				if (!context.IsPreview)
				{
					// Derender the node when its branch is completely off screen or too small to be seen.
					//
					if (!accRect.IntersectsWith(viewport) || RectUtil.GetArea(accRect) < 8)
					{
						this.NodesPanel.Derender(node);
						// The connector is still drawn, so a line from a visible parent runs off the viewport's edge.
						this.NodesPanel.ConnectToParent(node, context);
						continue;
					}

				}

				this.NodesPanel.RenderElement(node, preferred, context);

				// connect to the parent
				this.NodesPanel.ConnectToParent(node, context);

				if (node.AreChildrenVisible)
				{
					// now connect the children
					if (node.ChildItems.Count > 0)
					{
						double childrenHeight = 0;

						for (int i = 0; i < node.ChildItems.Count; i++)
						{
							OrgChartNode childNode = node.ChildItems[i];
							childrenHeight += scale * childNode.AccumulatedSize.Height;
						}

						double yChild = todo.Y;
						double desiredChildrenHeight = preferred.Height + scale * node.ActualBuffer.Height;

						// Short children columns are centred beside the node plus its buffer, as
						// in the vertical layout.
						if (childrenHeight < desiredChildrenHeight)
							yChild += (desiredChildrenHeight - childrenHeight) / 2.0;

						double xChild = ltr ? preferred.Right + scale * node.ActualBuffer.Width / 2.0 : preferred.Left - scale * node.ActualBuffer.Width / 2.0;
						for (int i = 0; i < node.ChildItems.Count; i++)
						{
							OrgChartNode childNode = node.ChildItems[i];
							double childXChild = xChild;

							if (!ltr)
								childXChild -= scale * childNode.ElementSize.Width;

							Rect childRect = new Rect(childXChild, yChild,
								scale * childNode.AccumulatedSize.Width, scale * childNode.AccumulatedSize.Height);
							stack.Push(new Todo { Node = childNode, X = childXChild, Y = yChild });
							// Advancing by the full branch height keeps sibling branches from
							// overlapping.
							yChild += childRect.Height;
						}
					}
				}
				else
				{
					// Derender the connectors too and not just the actual elements.
					//
					for (int i = 0; i < node.ChildItems.Count; i++)
					{
						this.NodesPanel.Derender(node.ChildItems[i]);

					}
				}
			}

			return true;
		}
	}
}
