/*
 * Arranges the nodes of a network graph and returns the area they cover. Visible nodes are split
 * into connected components by breadth-first search, each component with more than one node gets a
 * FruchtermanReingold force-directed layout, and the components are then packed into rows or
 * columns. The component list is cached in a field and rebuilt only when the control's
 * LayoutUpdateTrigger reports a structure or expansion change; the trigger is then reset to None.
 * Node sizes are measured through the nodes panel once and cached on each node, and positions are
 * written directly into each node's X and Y.
 */
namespace Synetors.Controls.Maps
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    internal class Layout
    {
        /// <summary>
        /// Outer margin around the packed area, added on the top-left before the first component
        /// and on the bottom-right at the end; ConnectedComponentOffset is the gap between
        /// neighbouring components.
        /// </summary>
        private const double ConnectedCompMargin = 15;
        private const double ConnectedComponentOffset = 10;

        /// <summary>
        /// Each entry holds a component's placed nodes and a count of all nodes visited while
        /// building it, including reachable collapsed nodes that are not placed; later Apply calls
        /// reuse the list until a rebuild is triggered.
        /// </summary>
        private List<Tuple<List<NetworkNodeNode>, int>> _connectedComponents;
        private readonly XamNetworkNode _networkNode;
        /// <summary>
        /// Created lazily on the first multi-node component and reused for every later layout, with
        /// its parameters overwritten before each run.
        /// </summary>
        private FruchtermanReingold _fd;

        public Layout(XamNetworkNode networkNode)
        {
            this._networkNode = networkNode;
        }

        public virtual Rect Apply()
        {
            var updateTrigger = this._networkNode.LayoutUpdateTrigger;
            // Components are rebuilt only for these two triggers; any other trigger reuses the
            // cached list.
            if (updateTrigger == LayoutUpdateTriggerType.GraphStructureChanged ||
                updateTrigger == LayoutUpdateTriggerType.NodeExpansionChanged)
            {
                // After a structure change every node is expanded and each node in CollapsedNodes
                // is collapsed again, so the collapse state is re-applied against the new graph
                // before components are found.
                if (updateTrigger == LayoutUpdateTriggerType.GraphStructureChanged &&
                    this._networkNode.CollapsedNodes.Count > 0)
                {
                    foreach (var node in this._networkNode.Nodes)
                    {
                        node.IsCollapsed = false;
                    }
                    foreach (var node in this._networkNode.CollapsedNodes)
                    {
                        node.Collapse();
                    }
                }

                this._connectedComponents = GetConnectedComponents(this._networkNode.Nodes);
                // Resetting the trigger makes later calls reuse the cached components until the
                // control sets a new trigger.
                this._networkNode.LayoutUpdateTrigger = LayoutUpdateTriggerType.None;
            }

            var boundingRect = Rect.Empty;

            var leftToRight = false;
            var nextX = 0.0;
            var nextY = 0.0;

            double componentWidth = 0, componentHeight = 0;

            foreach (var component in this._connectedComponents)
            {
                // Also fills each node's cached Size, which GetAccumulatedBounds reads just below,
                // so this call must come first.
                var nodesSize = GetNodesAverageSize(this._networkNode.NodesPanel, component.Item1);
                // Single-node components skip the force layout and keep their current X and Y.
                if (component.Item1.Count > 1)
                {
                    ComputeLocations(component.Item1, nodesSize.Width, nodesSize.Height, 
                        this._networkNode.IsLayoutRandom, this._networkNode.NodeDistance, component.Item2);                 
                }
                var componentRect = GetAccumulatedBounds(component.Item1);

                // The first component is moved so its top-left sits at (margin, margin). Example:
                // bounds 200x100 at (-50, 20) shift by (+65, -5), and boundingRect becomes (0, 0,
                // 215, 115).
                if (boundingRect.IsEmpty)
                {
                    ShiftNodes(component.Item1, -componentRect.Left + ConnectedCompMargin, 
                        -componentRect.Top + ConnectedCompMargin);
                    boundingRect = new Rect(0, 0, componentRect.Width + ConnectedCompMargin,
                        componentRect.Height + ConnectedCompMargin);

                    // A wider first component starts rows beneath it, wrapping at the bounding
                    // width; a taller one starts columns to its right, wrapping at the bounding
                    // height. Example: 215x115 gives nextX = 15, nextY = 125 and left-to-right
                    // packing.
                    if (boundingRect.Width > boundingRect.Height)
                    {
                        nextX = boundingRect.Left + ConnectedCompMargin;
                        nextY = boundingRect.Bottom + ConnectedComponentOffset;
                        leftToRight = true;
                    }
                    else
                    {
                        nextX = boundingRect.Right + ConnectedComponentOffset;
                        nextY = boundingRect.Top + ConnectedCompMargin;
                        leftToRight = false;
                    }

                    continue;
                }

                if (leftToRight)
                {
                    // Wrap to a new row when the component would pass the right edge. Example:
                    // with Right = 215 and nextX = 125, a 100-wide component (225) wraps to x =
                    // 15, one tallest-row height plus the offset lower.
                    if (nextX + componentRect.Width > boundingRect.Right)
                    {
                        nextX = boundingRect.Left + ConnectedCompMargin;
                        nextY += componentHeight + ConnectedComponentOffset;
                        componentHeight = 0;
                    }
                }
                else
                {
                    if (nextY + componentRect.Height > boundingRect.Bottom)
                    {
                        nextX += componentWidth + ConnectedComponentOffset;
                        nextY = boundingRect.Top + ConnectedCompMargin;
                        componentWidth = 0;
                    }
                }
                
                // Moves the component so its top-left lands on (nextX, nextY); componentRect is
                // then moved the same way instead of measuring the nodes again.
                ShiftNodes(component.Item1, nextX - componentRect.Left , nextY - componentRect.Top );

                componentRect.X = nextX;
                componentRect.Y = nextY;

                boundingRect.Union(componentRect);

                if (leftToRight)
                {
                    nextX += componentRect.Width + ConnectedComponentOffset;
                }
                else
                {
                    nextY += componentRect.Height + ConnectedComponentOffset;
                }

                // Tracks the largest width and height since the last wrap; only the value matching
                // the packing direction is used and reset.
                componentWidth = Math.Max(componentWidth, componentRect.Width);
                componentHeight = Math.Max(componentHeight, componentRect.Height);
            }

            // Skipped when no component was placed, because resizing Rect.Empty throws in WPF; the
            // empty rect is returned as is.
            if (boundingRect != Rect.Empty)
            {
                boundingRect.Width += ConnectedCompMargin;
                boundingRect.Height += ConnectedCompMargin;
            }

            return boundingRect;
        }

        public static void ShiftNodes(IEnumerable<NetworkNodeNode> nodes, double x, double y)
        {
            foreach (var node in nodes)
            {
                node.X = node.X + x;
                node.Y = node.Y + y;
            }
        }

        private void ComputeLocations(List<NetworkNodeNode> nodes, double width, double height, 
            bool isLayoutRandom, double k, int nodesNumber)
        {
            if (this._fd == null)
            {
                this._fd = new FruchtermanReingold {Beautify = true};
            }

            this._fd.IsLayoutRandom = isLayoutRandom;
            // A distance that is not positive and finite falls back to the geometric mean of the
            // average node size.
            if (k <= 0 || double.IsNaN(k) || double.IsInfinity(k))
            {
                k = Math.Sqrt(width * height);
            }
            this._fd.K = (float)k;
            // The layout area grows as count^0.83. Example: 10 nodes averaging 40x20 with no
            // distance give K ≈ 28.28, Width ≈ 6.76 × 68.28 ≈ 461.6 and Height ≈ 6.76 × 48.28 ≈
            // 326.4.
            this._fd.Width = (float)(Math.Pow(nodes.Count, 0.83) * (width + this._fd.K));
            this._fd.Height = (float)(Math.Pow(nodes.Count, 0.83) * (height + this._fd.K));

            this._fd.ComputeLocations(nodes, nodesNumber, true);
        }

        /// <summary>
        /// Breadth-first search that follows both outgoing and incoming connections, so direction
        /// is ignored. Only connections included in layout that lead to visible nodes are followed.
        /// </summary>
        private static List<Tuple<List<NetworkNodeNode>, int>> GetConnectedComponents(IEnumerable<NetworkNodeNode> nodes)
        {
            var connectedNodesSet = new HashSet<NetworkNodeNode>();
            var collapsedNodesSet = new HashSet<NetworkNodeNode>();
            var connectedComponents = new List<Tuple<List<NetworkNodeNode>, int>>(1);
            var queue = new Queue<NetworkNodeNode>();

            foreach (var node in nodes)
            {
                // Nodes already placed in an earlier component, or not included in layout, cannot
                // start a new component.
                if (connectedNodesSet.Contains(node) || !node.IsIncludedInLayout)
                {
                    continue;
                }

                var newConnectedComponent = new List<NetworkNodeNode>();
                var collapsedNodesNumber = 0;
                queue.Clear();
                connectedNodesSet.Add(node);
                queue.Enqueue(node);
                newConnectedComponent.Add(node);

                while (queue.Count > 0)
                {
                    var currentNode = queue.Dequeue();
                    // Counts every placed node as it is dequeued; counts from TraverseGraph are
                    // added on top, so the total includes the collapsed nodes reached from this
                    // component.
                    collapsedNodesNumber++;

                    foreach (var outConnection in currentNode.OutConnections)
                    {
                        var connectedTarget = outConnection.Target;                    
                        if (!outConnection.IsIncludedInLayout || !connectedTarget.IsVisible ||
                            connectedNodesSet.Contains(connectedTarget))
                        {
                            continue;
                        }

                        // Expanded neighbours join the component and the queue. Collapsed
                        // neighbours are not placed, but the region behind them is counted once,
                        // because collapsedNodesSet is shared across all components.
                        if (!connectedTarget.IsCollapsed)
                        {
                            connectedNodesSet.Add(connectedTarget);
                            queue.Enqueue(connectedTarget);
                            newConnectedComponent.Add(connectedTarget);
                        }
                        else if (!collapsedNodesSet.Contains(connectedTarget))
                        {
                            collapsedNodesNumber += TraverseGraph(connectedTarget, connectedNodesSet, collapsedNodesSet);
                        }
                    }

                    foreach (var inConnection in currentNode.InConnections)
                    {
                        var connectedTarget = inConnection.Source;
                        if (connectedNodesSet.Contains(connectedTarget) || !connectedTarget.IsVisible ||
                            !inConnection.IsIncludedInLayout)
                        {
                            continue;
                        }

                        if (!connectedTarget.IsCollapsed)
                        {
                            connectedNodesSet.Add(connectedTarget);
                            queue.Enqueue(connectedTarget);
                            newConnectedComponent.Add(connectedTarget);
                        }
                        else if (!collapsedNodesSet.Contains(connectedTarget))
                        {
                            collapsedNodesNumber += TraverseGraph(connectedTarget, connectedNodesSet, collapsedNodesSet);
                        }
                    }
                }

                connectedComponents.Add(new Tuple<List<NetworkNodeNode>, int>(newConnectedComponent, collapsedNodesNumber));
            }

            return connectedComponents;
        }

        /// <summary>
        /// Counts the nodes reachable from a collapsed root, including the root, with a
        /// breadth-first search. It does not check IsCollapsed and stops only at nodes already
        /// placed in nodesSet or already recorded in collapsedNodesSet, which it adds to.
        /// </summary>
        private static int TraverseGraph(NetworkNodeNode rootNode, HashSet<NetworkNodeNode> nodesSet, 
            HashSet<NetworkNodeNode> collapsedNodesSet)
        {
            var collapsedNodesNumber = 0;
            var queue = new Queue<NetworkNodeNode>();

            collapsedNodesSet.Add(rootNode);
            queue.Enqueue(rootNode);

            while (queue.Count > 0)
            {
                var node = queue.Dequeue();
                collapsedNodesNumber++;
                foreach (var outConnection in node.OutConnections)
                {
                    var connectedTarget = outConnection.Target;
                    if (!outConnection.IsIncludedInLayout || !connectedTarget.IsVisible ||
                        nodesSet.Contains(connectedTarget) || collapsedNodesSet.Contains(connectedTarget))
                    {
                        continue;
                    }
                    collapsedNodesSet.Add(connectedTarget);
                    queue.Enqueue(connectedTarget);
                }

                foreach (var inConnection in node.InConnections)
                {
                    var connectedTarget = inConnection.Source;
                    if (nodesSet.Contains(connectedTarget) || collapsedNodesSet.Contains(connectedTarget) ||
                        !connectedTarget.IsVisible || !inConnection.IsIncludedInLayout)
                    {
                        continue;
                    }
                    collapsedNodesSet.Add(connectedTarget);
                    queue.Enqueue(connectedTarget);
                }
            }

            return collapsedNodesNumber;
        }

        /// <summary>
        /// Returns the mean node size of the component, measuring through the panel only for nodes
        /// whose size is not yet cached.
        /// </summary>
        private static Size GetNodesAverageSize(NetworkNodeNodesPanel nodesPanel, List<NetworkNodeNode> nodes)
        {
            double averageNodeWidth = 0, averageNodeHeight = 0;
            foreach (var node in nodes)
            {
                Size nodeSize;
                if (node.IsSizeComputed)
                {
                    nodeSize = node.Size;
                }
                else
                {
                    nodeSize = nodesPanel.GetElementSize(node);
                    node.Size = nodeSize;
                    node.IsSizeComputed = true;
                }
                averageNodeWidth += nodeSize.Width;
                averageNodeHeight += nodeSize.Height;
            }
            // Components always hold their seed node, so Count is at least 1 and the division is
            // defined.
            averageNodeWidth /= nodes.Count;
            averageNodeHeight /= nodes.Count;
            return new Size(averageNodeWidth, averageNodeHeight);
        }

        /// <summary>
        /// Union of each node's rect, using its X and Y as the top-left corner and its cached Size;
        /// an empty sequence yields Rect.Empty.
        /// </summary>
        private static Rect GetAccumulatedBounds(IEnumerable<NetworkNodeNode> nodes)
        {
            var res = Rect.Empty;

            // One Rect value is reused for every node; because Rect is a struct, assigning it to
            // res copies it.
            var nodeRect = new Rect();
            foreach (var node in nodes)
            {
                nodeRect.X = node.X;
                nodeRect.Y = node.Y;
                var size = node.Size;
                nodeRect.Width = size.Width;
                nodeRect.Height = node.Size.Height;

                if (res.IsEmpty)
                {
                    res = nodeRect;
                }
                else
                {
                    res.Union(nodeRect);
                }
            }
            
            return res;
        }
    }
}
