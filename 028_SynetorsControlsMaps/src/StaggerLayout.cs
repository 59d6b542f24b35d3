/*
 * Lays out an org chart with a staggered grid of children and then renders the visible part of it.
 * Measuring runs one node at a time: it reads each child's AccumulatedSize, places the children in
 * k = floor(sqrt(n)) interleaved columns or rows, and stores each child's X/Y offset relative to
 * its parent. Children must therefore be measured before their parent. RenderWindowContent then
 * walks the tree depth-first from the root. It turns those relative offsets into scaled window
 * rectangles and renders, connects or derenders each node.
 */
using System;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Chooses the horizontal or vertical staggered arrangement from OrgChart.IsVertical; all node
    /// positioning relies on the shared NodesPanel helpers.
    /// </summary>
    internal class StaggerLayout : Layout
    {
        #region Constructor

        public StaggerLayout(XamOrgChart orgChart)
            : base(orgChart)
        {
        }

        #endregion Constructor

        #region Measure

        /// <summary>
        /// Returns true when the node's AccumulatedSize changed, so the caller can tell whether the
        /// measured size moved.
        /// </summary>
        public override bool MeasureItem(OrgChartNode item)
        {
            if (this.OrgChart.IsVertical)
            {
                return this.MeasureItemVertically(item);
            }

            return this.MeasureItemHorizontally(item);
        }

        /// <summary>
        /// Children go into columns to the right of the parent element. A child's Y is pushed down
        /// far enough to clear earlier children, which gives the staggered look.
        /// </summary>
        private bool MeasureItemHorizontally(OrgChartNode item)
        {
            Size elementSize = NodesPanel.GetElementSize(item);

            Size buffers = item.ActualBuffer;
            elementSize.Width += buffers.Width;
            elementSize.Height += buffers.Height;

            // Kept so the return value can report whether this pass changed the size.
            Size oldAccumulatedSize = item.AccumulatedSize;

            if (item.AreChildrenVisible && item.ChildItems.Count > 0)
            {
                // Example: 5 children give k = 2, so children 0, 2 and 4 go in column 0 and
                // children 1 and 3 in column 1. The Math.Max keeps k at 1 or more.
                int k = Math.Max(1, (int)Math.Floor(Math.Sqrt(item.ChildItems.Count)));
                double[] maxWidthArray = new double[k];
                double[] cumulativeWidthArray = new double[k];

                // Calculate max width for each column
                for (int childIndex = 0; childIndex < item.ChildItems.Count; childIndex++)
                {
                    int tableIndex = childIndex % k;

                    maxWidthArray[tableIndex] = Math.Max(
                        maxWidthArray[tableIndex],
                        item.ChildItems[childIndex].AccumulatedSize.Width);
                }

                // Column 0 starts right after the parent element, buffer included, and each later
                // column starts after the widest child of the column before it.
                cumulativeWidthArray[0] = elementSize.Width;
                for (int tableIndex = 1; tableIndex < k; tableIndex++)
                {
                    cumulativeWidthArray[tableIndex] =
                        cumulativeWidthArray[tableIndex - 1] +
                        maxWidthArray[tableIndex - 1];
                }

                // Lay out children
                double[] previousColumnAverageY = new double[k];
                double[] previousColumnMaxY = new double[k];

                double maxY = double.NegativeInfinity;

                // The two arrays hold, per column, the centre Y and bottom Y of the last child
                // placed there. They start at 0, so the first child in each column starts at Y of
                // 0 or more.
                for (int childIndex = 0; childIndex < item.ChildItems.Count; childIndex++)
                {
                    int tableIndex = childIndex % k;

                    // Three bounds, combined with Max: the child's centre is not above the bottom
                    // of the last child in any earlier column; its top is not above the bottom of
                    // the last child in its own column; and its top is not above the centre of the
                    // last child in any later column.
                    double startY = double.NegativeInfinity;
                    for (int previousTableIndex = 0; previousTableIndex < tableIndex; previousTableIndex++)
                    {
                        startY = Math.Max(startY, previousColumnMaxY[previousTableIndex] - item.ChildItems[childIndex].AccumulatedSize.Height / 2);
                    }

                    startY = Math.Max(startY, previousColumnMaxY[tableIndex]);
                    // Worked trace with k = 2 and every height 10: child0 Y=0, child1 Y=max(10-5,
                    // 0)=5, child2 Y=max(10, 10)=10, child3 Y=max(20-5, 15)=15. Each child sits
                    // half a height below the one before it.
                    for (int previousTableIndex = tableIndex + 1; previousTableIndex < k; previousTableIndex++)
                    {
                        startY = Math.Max(startY, previousColumnAverageY[previousTableIndex]);
                    }

                    item.ChildItems[childIndex].Y = startY;
                    item.ChildItems[childIndex].X = cumulativeWidthArray[tableIndex];

                    previousColumnAverageY[tableIndex] = startY + item.ChildItems[childIndex].AccumulatedSize.Height / 2;
                    previousColumnMaxY[tableIndex] = startY + item.ChildItems[childIndex].AccumulatedSize.Height;

                    // maxY ends at the lowest child bottom. It cannot stay negative infinity here
                    // because at least one child exists.
                    maxY = Math.Max(maxY, previousColumnMaxY[tableIndex]);
                }

                // If the parent element is taller than the children's stack, every child is
                // shifted down to centre it. Example: element height 40 and maxY 25 shift each
                // child by 7.5, and the height becomes 40.
                if (elementSize.Height > maxY)
                {
                    for (int childIndex = 0; childIndex < item.ChildItems.Count; childIndex++)
                    {
                        item.ChildItems[childIndex].Y += (elementSize.Height - maxY) / 2;
                    }

                    maxY = elementSize.Height;
                }

                // The total width is the parent element's width plus the sum of every column's
                // widest child.
                double accumulatedWidth = cumulativeWidthArray[k - 1] + maxWidthArray[k - 1];
                item.AccumulatedSize = new Size(accumulatedWidth, maxY);
            }
            else
            {
                // A leaf or collapsed node measures as just its element plus buffer.
                item.AccumulatedSize = elementSize;
            }

            return item.AccumulatedSize != oldAccumulatedSize;
        }

        /// <summary>
        /// Same algorithm as the horizontal case with the axes swapped. Rows are stacked downward
        /// below the parent element, and each child's X is staggered across the rows.
        /// </summary>
        private bool MeasureItemVertically(OrgChartNode item)
        {
            bool vertical = this.OrgChart.IsVertical;

            Size elementSize = NodesPanel.GetElementSize(item);

            Size buffers = item.ActualBuffer;
            elementSize.Width += buffers.Width;
            elementSize.Height += buffers.Height;

            Size oldAccumulatedSize = item.AccumulatedSize;

            if (item.AreChildrenVisible && item.ChildItems.Count > 0)
            {
                // Children are assigned to rows round-robin by childIndex % k, with k =
                // floor(sqrt(n)) and never below 1.
                int k = Math.Max(1, (int)Math.Floor(Math.Sqrt(item.ChildItems.Count)));
                double[] maxHeightArray = new double[k];
                double[] cumulativeHeightArray = new double[k];

                // Calculate max height for each row
                for (int childIndex = 0; childIndex < item.ChildItems.Count; childIndex++)
                {
                    int tableIndex = childIndex % k;

                    maxHeightArray[tableIndex] = Math.Max(
                        maxHeightArray[tableIndex],
                        item.ChildItems[childIndex].AccumulatedSize.Height);
                }

                cumulativeHeightArray[0] = elementSize.Height;
                for (int tableIndex = 1; tableIndex < k; tableIndex++)
                {
                    cumulativeHeightArray[tableIndex] =
                        cumulativeHeightArray[tableIndex - 1] +
                        maxHeightArray[tableIndex - 1];
                }

                // Lay out children
                double[] previousRowAverageX = new double[k];
                double[] previousRowMaxX = new double[k];

                double maxX = double.NegativeInfinity;

                for (int childIndex = 0; childIndex < item.ChildItems.Count; childIndex++)
                {
                    int tableIndex = childIndex % k;

                    // The bounds match the horizontal case: centre past the right edge of earlier
                    // rows, left edge past the right edge of its own row, and left edge past the
                    // centre of later rows.
                    double startX = double.NegativeInfinity;
                    for (int previousTableIndex = 0; previousTableIndex < tableIndex; previousTableIndex++)
                    {
                        startX = Math.Max(startX, previousRowMaxX[previousTableIndex] - item.ChildItems[childIndex].AccumulatedSize.Width / 2);
                    }

                    startX = Math.Max(startX, previousRowMaxX[tableIndex]);
                    for (int previousTableIndex = tableIndex + 1; previousTableIndex < k; previousTableIndex++)
                    {
                        startX = Math.Max(startX, previousRowAverageX[previousTableIndex]);
                    }

                    item.ChildItems[childIndex].X = startX;
                    item.ChildItems[childIndex].Y = cumulativeHeightArray[tableIndex];

                    previousRowAverageX[tableIndex] = startX + item.ChildItems[childIndex].AccumulatedSize.Width / 2;
                    previousRowMaxX[tableIndex] = startX + item.ChildItems[childIndex].AccumulatedSize.Width;

                    maxX = Math.Max(maxX, previousRowMaxX[tableIndex]);
                }

                // Children narrower than the parent element are shifted right by half the
                // difference, which centres them under it.
                if (elementSize.Width > maxX)
                {
                    for (int childIndex = 0; childIndex < item.ChildItems.Count; childIndex++)
                    {
                        item.ChildItems[childIndex].X += (elementSize.Width - maxX) / 2;
                    }

                    maxX = elementSize.Width;
                }

                // The total height is the parent element's height plus each row's tallest child.
                double accumulatedHeight = cumulativeHeightArray[k - 1] + maxHeightArray[k - 1];
                item.AccumulatedSize = new Size(maxX, accumulatedHeight);
            }
            else
            {
                item.AccumulatedSize = elementSize;
            }

            return item.AccumulatedSize != oldAccumulatedSize;
        }

        #endregion Measure

        #region RenderWindowContent

        /// <summary>
        /// Returns false without rendering anything when the root's AccumulatedSize is Size.Empty;
        /// otherwise renders and returns true.
        /// </summary>
        public override bool RenderWindowContent(OrgChartNode root, RenderContext context)
        {
            if (root.AccumulatedSize.IsEmpty)
            {
                return false;
            }

            Rect viewportRect = context.ViewportRect;

            Clipper clipper = new Clipper(viewportRect, false);
            clipper.Target = new System.Collections.Generic.List<Point>();
            System.Windows.Media.GeometryCollection updatedConnectionGeometries = new System.Windows.Media.GeometryCollection();

            double scale = context.Scale;
            // Maps chart coordinates to the viewport by subtracting the scaled window offset from
            // the viewport origin.
            double left = viewportRect.Left - context.WindowRect.Left * scale;
            double top = viewportRect.Top - context.WindowRect.Top * scale;

            // Moves the root's starting point according to the flow direction. For Left and Above
            // it moves by the subtree's extra extent, because each node's subtree rectangle is
            // later laid out backward from its origin.
            switch (this.OrgChart.NodeFlowDirection)
            {
                case NodeFlowDirection.Left:
                    left += (root.AccumulatedSize.Width - root.ElementSize.Width) * scale;
                    break;
                case NodeFlowDirection.Above:
                    top += (root.AccumulatedSize.Height - root.ElementSize.Height) * scale;
                    break;
                case NodeFlowDirection.Right:
                    left -= scale * root.ElementSize.Width / 2;
                    break;
                case NodeFlowDirection.Below:
                    top -= scale * root.ElementSize.Height / 2;
                    break;
            }

            bool leftToRight = this.OrgChart.IsLeftToRight;
            bool vertical = this.OrgChart.IsVertical;

            System.Collections.Generic.Stack<Todo> todos = new System.Collections.Generic.Stack<Todo>();

            todos.Push(new Todo
            {
                Node = root,
                X = left,
                Y = top,
            });

            while (todos.Count != 0)
            {
                Todo todo = todos.Pop();
                OrgChartNode item = todo.Node;

                // The subtree's scaled rectangle is used both for culling and for centring the
                // node within it.
                Rect accumulatedRect = new Rect(todo.X, todo.Y, scale * item.AccumulatedSize.Width, scale * item.AccumulatedSize.Height);

                double itemWidth = scale * item.ElementSize.Width;
                double itemHeight = scale * item.ElementSize.Height;
                // These begin as the top-left of the subtree rectangle and become the node's own
                // top-left corner.
                double windowCenterX = accumulatedRect.Left;
                double windowCenterY = accumulatedRect.Top;

                // For Left and Above, the subtree rectangle extends backward from the origin and
                // the node sits before it. For Right and Below, the node begins half a buffer
                // after the origin.
                switch (this.OrgChart.NodeFlowDirection)
                {
                    case NodeFlowDirection.Left:
                        accumulatedRect.X -= accumulatedRect.Width;
                        windowCenterX -= itemWidth + scale * item.ActualBuffer.Width / 2;
                        break;
                    case NodeFlowDirection.Above:
                        accumulatedRect.Y -= accumulatedRect.Height;
                        windowCenterY -= itemHeight + scale * item.ActualBuffer.Height / 2;
                        break;
                    case NodeFlowDirection.Right:
                        windowCenterX += scale * item.ActualBuffer.Width / 2;
                        break;
                    case NodeFlowDirection.Below:
                        windowCenterY += scale * item.ActualBuffer.Height / 2;
                        break;
                }

                // Centres the node across the axis perpendicular to the flow, within the subtree's
                // extent.
                if (vertical)
                {
                    windowCenterX += 0.5 * (accumulatedRect.Width - itemWidth);
                }
                else
                {
                    windowCenterY += 0.5 * (accumulatedRect.Height - itemHeight);
                }

                Rect rect = new Rect(windowCenterX, windowCenterY, itemWidth, itemHeight);
                item.Bounds = rect;
                if (item == this.OrgChart.RootNode && !context.IsPreview)
                {
                    this.OrgChart.RootBounds = rect;
                }

                // The parent connection is updated before culling, so a node that is then
                // derendered still has its connection updated.
                NodesPanel.ConnectToParent(item, context);

                // Outside preview, a subtree whose scaled rectangle misses the viewport or covers
                // under 8 square units is derendered. Its children are then never pushed, so the
                // whole branch is skipped.
                if (!context.IsPreview &&
                    (!accumulatedRect.IntersectsWith(viewportRect) ||
                    Synetors.RectUtil.GetArea(accumulatedRect) < 8))
                {
                    // Node fell outside viewport or is too small
                    NodesPanel.Derender(item);
                    continue;
                }

                NodesPanel.RenderElement(item, rect, context);

                // A collapsed node derenders only its direct children.
                if (!item.AreChildrenVisible)
                {
                    foreach (OrgChartNode childItem in item.ChildItems)
                    {
                        NodesPanel.Derender(childItem);
                    }
                }
                else if (item.ChildItems.Count > 0)
                {
                    foreach (OrgChartNode childItem in item.ChildItems)
                    {
                        double childY;
                        double childX;
                        if (vertical)
                        {
                            childY = todo.Y + (leftToRight ? scale * childItem.Y : -scale * childItem.Y);
                            childX = todo.X + scale * childItem.X;
                        }
                        else
                        {
                            childY = todo.Y + scale * childItem.Y;
                            childX = todo.X + (leftToRight ? scale * childItem.X : -scale * childItem.X);
                        }

                        todos.Push(new Todo { Node = childItem, X = childX, Y = childY });
                    }
                }
            }

            return true;
        }

        #endregion RenderWindowContent
    }
}
