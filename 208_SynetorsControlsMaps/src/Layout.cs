/*
 * Positions the nodes of a network graph and returns the rectangle they occupy. Apply groups the
 * layout-included nodes into connected components and caches that grouping until the control's
 * update trigger reports a structure or expansion change. A component is reached through visible
 * neighbours over layout-included connections. Each component with more than one node is arranged
 * by a force-directed FruchtermanReingold pass, scaled from its nodes' average size. Each
 * component is then moved as a whole to pack the components in rows or columns next to the first
 * one. The averaging step caches each node's size, and the bounds step reads that cache, so the
 * averaging must run first.
 */
namespace Synetors.Controls.Maps
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Provides layout functionality for the XamNetworkNode.
    /// </summary>
    internal class Layout
    {
        /// <summary>
        /// Cached result of GetConnectedComponents: each entry pairs a component's non-collapsed
        /// nodes with the count passed to the layout algorithm. It is reused by Apply calls whose
        /// trigger is neither structure nor expansion change.
        /// </summary>
        private List<Tuple<List<NetworkNodeNode>, int>> _connectedComponents;
        private readonly XamNetworkNode _networkNode;
        /// <summary>
        /// Created on first use by ComputeLocations and reused for every component and every later
        /// Apply call.
        /// </summary>
        private FruchtermanReingold _fd;

        public Layout(XamNetworkNode networkNode)
        {
            _networkNode = networkNode;
        }

        public virtual Rect Apply()
        {
            var trigger = _networkNode.LayoutUpdateTrigger;
            if (trigger == LayoutUpdateTriggerType.GraphStructureChanged ||
                trigger == LayoutUpdateTriggerType.NodeExpansionChanged)
            {
                // On a structure change, collapse state is rebuilt from scratch: every node is
                // expanded, then each node in CollapsedNodes is collapsed again, so the component
                // search below sees the current collapsed set.
                if (trigger == LayoutUpdateTriggerType.GraphStructureChanged &&
                    _networkNode.CollapsedNodes.Count > 0)
                {
                    foreach (var node in _networkNode.Nodes)
                    {
                        node.IsCollapsed = false;
                    }

                    foreach (var node in _networkNode.CollapsedNodes)
                    {
                        node.Collapse();
                    }
                }

                _connectedComponents = GetConnectedComponents(_networkNode.Nodes);
                // Resetting the trigger means later calls reuse the cached components and only
                // re-run placement.
                _networkNode.LayoutUpdateTrigger = LayoutUpdateTriggerType.None;
            }

            // Packing state: xLocation/yLocation is where the next component's top-left goes, and
            // horizontal says whether components fill rows or columns. maxWidth/maxHeight track
            // the widest or tallest component in the current column or row, used as the step when
            // wrapping.
            var allGraphBounds = Rect.Empty;

            var xLocation = 0.0;
            var yLocation = 0.0;
            var horizontal = false;
            var maxWidth = 0.0;
            var maxHeight = 0.0;
            foreach (var connectedComponent in _connectedComponents)
            {
                // Computed for every component, including single nodes, because it also caches
                // node.Size, which GetAccumulatedBounds reads.
                var avgSize = GetNodesAverageSize(_networkNode.NodesPanel, connectedComponent.Item1);

                // Arrange the nodes only if the component has more than one node
                if (connectedComponent.Item1.Count > 1)
                {
                    ComputeLocations(
                        connectedComponent.Item1,
                        avgSize.Width,
                        avgSize.Height,
                        _networkNode.IsLayoutRandom,
                        _networkNode.NodeDistance,
                        connectedComponent.Item2);
                }

                // Rect is a struct, so this is a local copy whose X and Y can be changed below
                // without touching the nodes.
                var connectedComponentBounds = GetAccumulatedBounds(connectedComponent.Item1);

                // the first component decides whether the following ones go below it or beside it
                if (allGraphBounds.IsEmpty)
                {
                    // shift component and bounds to point 15;
                    ShiftNodes(connectedComponent.Item1, -connectedComponentBounds.Left + 15.0, -connectedComponentBounds.Top + 15.0);

                    // The first component now starts at (15, 15), so a bounds rectangle from the
                    // origin with 15 added to each side covers the left and top margin.
                    allGraphBounds = new Rect
                    {
                        X = 0,
                        Y = 0,
                        Width = connectedComponentBounds.Width + 15.0,
                        Height = connectedComponentBounds.Height + 15.0
                    };

                    // A wide first component makes the rest fill rows below it; a tall one makes
                    // them fill columns to its right. Example: a 300x100 component gives bounds
                    // 315x115, so rows start at (15, 125).
                    if (allGraphBounds.Width > allGraphBounds.Height)
                    {
                        xLocation = allGraphBounds.Left + 15.0;
                        yLocation = allGraphBounds.Bottom + 10.0;
                        horizontal = true;
                    }
                    else
                    {
                        xLocation = allGraphBounds.Right + 10.0;
                        yLocation = allGraphBounds.Top + 15.0;
                        horizontal = false;
                    }
                }
                else
                {
                    // following connected components are packed in rows or columns
                    if (horizontal && xLocation + connectedComponentBounds.Width > allGraphBounds.Right)
                    {
                        // Wraps to a new row when the component would pass the current right edge.
                        // Continuing the example with width 315, a 200-wide component goes at (15,
                        // 125) and moves x to 225. A following 150-wide one would end at 375, so
                        // it wraps to x 15 and y 125 + 80 + 10 = 215 if the first was 80 tall.
                        xLocation = allGraphBounds.Left + 15.0;
                        yLocation += maxHeight + 10.0;
                        maxHeight = 0.0;
                    }

                    if (!horizontal && yLocation + connectedComponentBounds.Height > allGraphBounds.Bottom)
                    {
                        // Column counterpart of the row wrap: moves right by the widest component
                        // of the finished column and restarts at the top margin.
                        xLocation += maxWidth + 10.0;
                        yLocation = allGraphBounds.Top + 15.0;
                        maxWidth = 0.0;
                    }

                    ShiftNodes(connectedComponent.Item1, xLocation - connectedComponentBounds.Left, yLocation - connectedComponentBounds.Top);

                    connectedComponentBounds.X = xLocation;
                    connectedComponentBounds.Y = yLocation;

                    // Union mutates allGraphBounds in place and may push its right or bottom edge
                    // out when a component is larger than the space left. Later wrap tests then
                    // use the grown edge.
                    allGraphBounds.Union(connectedComponentBounds);

                    if (horizontal)
                    {
                        xLocation += connectedComponentBounds.Width + 10.0;
                    }
                    else
                    {
                        yLocation += connectedComponentBounds.Height + 10.0;
                    }

                    maxWidth = Math.Max(maxWidth, connectedComponentBounds.Width);
                    maxHeight = Math.Max(maxHeight, connectedComponentBounds.Height);
                }
            }

            // include the margin size to the bounds
            if (allGraphBounds != Rect.Empty)
            {
                allGraphBounds.Width += 15.0;
                allGraphBounds.Height += 15.0;
            }

            return allGraphBounds;
        }

        /// <summary>
        /// Translates every node by the same offset, preserving the shape the layout produced.
        /// </summary>
        public static void ShiftNodes(IEnumerable<NetworkNodeNode> nodes, double x, double y)
        {
            foreach (var node in nodes)
            {
                node.X += x;
                node.Y += y;
            }
        }

        private void ComputeLocations(List<NetworkNodeNode> nodes, double width, double height, bool isLayoutRandom, double k, int nodesNumber)
        {
            if (_fd == null)
            {
                _fd = new FruchtermanReingold
                {
                    Beautify = true,
                };
            }

            _fd.IsLayoutRandom = isLayoutRandom;

            // A non-positive, NaN or infinite node distance falls back to the geometric mean of
            // the average node size, e.g. 40x90 gives 60.
            if (k <= 0.0 || Double.IsNaN(k) || Double.IsInfinity(k))
            {
                k = Math.Sqrt(width * height);
            }

            _fd.K = (float)k;

            // The layout area grows a little slower than linearly with node count. For 10 nodes,
            // 10^0.83 is about 6.76, so an average width 40 with K 60 gives a width near 676.
            _fd.Width = (float)(Math.Pow(nodes.Count, 0.83) * (width + _fd.K));
            _fd.Height = (float)(Math.Pow(nodes.Count, 0.83) * (height + _fd.K));

            // nodesNumber is the component's count from GetConnectedComponents, which also
            // includes collapsed nodes reached from the component.
            _fd.ComputeLocations(nodes, nodesNumber, true);
        }

        /// <summary>
        /// Breadth-first search from each unvisited layout-included node. Non-collapsed neighbours
        /// join the component; a collapsed neighbour is not added, but the region reachable from it
        /// is counted through TraverseGraph. The count starts at 0 and is bumped once per dequeued
        /// component node, so it equals component size plus the collapsed nodes counted.
        /// </summary>
        private static List<Tuple<List<NetworkNodeNode>, int>> GetConnectedComponents(IEnumerable<NetworkNodeNode> nodes)
        {
            var visited = new HashSet<NetworkNodeNode>();
            var collapsedVisited = new HashSet<NetworkNodeNode>();
            var retComponents = new List<Tuple<List<NetworkNodeNode>, int>>(1);
            // One queue serves every component and is cleared before each search.
            var queue = new Queue<NetworkNodeNode>();
            foreach (var node in nodes)
            {
                if (visited.Contains(node))
                {
                    continue;
                }

                if (!node.IsIncludedInLayout)
                {
                    continue;
                }

                var retComponent = new List<NetworkNodeNode>();
                var collapsedCount = 0;
                queue.Clear();
                visited.Add(node);
                queue.Enqueue(node);
                retComponent.Add(node);
                while (queue.Count > 0)
                {
                    var currNode = queue.Dequeue();
                    collapsedCount++;

                    foreach (var conn in currNode.OutConnections)
                    {
                        var target = conn.Target;
                        if (conn.IsIncludedInLayout && target.IsVisible && !visited.Contains(target))
                        {
                            if (!target.IsCollapsed)
                            {
                                visited.Add(target);
                                queue.Enqueue(target);
                                retComponent.Add(target);
                            }
                            else if (!collapsedVisited.Contains(target))
                            {
                                // collapsedVisited is shared across components, so TraverseGraph
                                // counts each node it reaches at most once over the whole search.
                                collapsedCount += TraverseGraph(target, visited, collapsedVisited);
                            }
                        }
                    }

                    foreach (var conn in currNode.InConnections)
                    {
                        var source = conn.Source;
                        if (!visited.Contains(source) && source.IsVisible && conn.IsIncludedInLayout)
                        {
                            if (!source.IsCollapsed)
                            {
                                visited.Add(source);
                                queue.Enqueue(source);
                                retComponent.Add(source);
                            }
                            else if (!collapsedVisited.Contains(source))
                            {
                                collapsedCount += TraverseGraph(source, visited, collapsedVisited);
                            }
                        }
                    }
                }

                retComponents.Add(new Tuple<List<NetworkNodeNode>, int>(retComponent, collapsedCount));
            }

            return retComponents;
        }

        /// <summary>
        /// Breadth-first walk from rootNode over visible neighbours and layout-included
        /// connections, skipping nodes already in either set. It returns how many nodes it
        /// dequeued, root included. It marks nodes only in collapsedNodesSet, never in nodesSet.
        /// </summary>
        private static int TraverseGraph(NetworkNodeNode rootNode, HashSet<NetworkNodeNode> nodesSet, HashSet<NetworkNodeNode> collapsedNodesSet)
        {
            var collapsedNodes = 0;
            var queue = new Queue<NetworkNodeNode>();
            collapsedNodesSet.Add(rootNode);
            queue.Enqueue(rootNode);

            while (queue.Count > 0)
            {
                var currNode = queue.Dequeue();
                collapsedNodes++;

                foreach (var conn in currNode.OutConnections)
                {
                    var target = conn.Target;
                    if (conn.IsIncludedInLayout && target.IsVisible && !nodesSet.Contains(target) &&
                        !collapsedNodesSet.Contains(target))
                    {
                        collapsedNodesSet.Add(target);
                        queue.Enqueue(target);
                    }
                }

                foreach (var conn in currNode.InConnections)
                {
                    var source = conn.Source;
                    if (!nodesSet.Contains(source) && !collapsedNodesSet.Contains(source) && source.IsVisible &&
                        conn.IsIncludedInLayout)
                    {
                        collapsedNodesSet.Add(source);
                        queue.Enqueue(source);
                    }
                }
            }

            return collapsedNodes;
        }

        /// <summary>
        /// Returns the mean width and height, e.g. 40x20 and 60x30 give 50x25. Sizes not yet
        /// computed are asked from the panel once and stored on the node. The list must not be
        /// empty or the division yields NaN; components always hold their start node.
        /// </summary>
        private static Size GetNodesAverageSize(NetworkNodeNodesPanel nodesPanel, List<NetworkNodeNode> nodes)
        {
            double avgWidth = 0.0;
            double avgHeight = 0.0;
            foreach (var node in nodes)
            {
                Size size;
                if (node.IsSizeComputed)
                {
                    // Use cached value.
                    size = node.Size;
                }
                else
                {
                    // Get the size from the panel.
                    size = nodesPanel.GetElementSize(node);

                    // Cache the size.
                    node.Size = size;
                    node.IsSizeComputed = true;
                }

                avgWidth += size.Width;
                avgHeight += size.Height;
            }

            avgWidth /= nodes.Count;
            avgHeight /= nodes.Count;
            return new Size(avgWidth, avgHeight);
        }

        /// <summary>
        /// Smallest rectangle containing every node's box at (X, Y) with its cached Size; an empty
        /// sequence returns Rect.Empty.
        /// </summary>
        private static Rect GetAccumulatedBounds(IEnumerable<NetworkNodeNode> nodes)
        {
            var bounds = Rect.Empty;
            var nodeBounds = new Rect();
            foreach (var node in nodes)
            {
                nodeBounds.X = node.X;
                nodeBounds.Y = node.Y;
                nodeBounds.Width = node.Size.Width;
                nodeBounds.Height = node.Size.Height;
                if (bounds.IsEmpty)
                {
                    // Assigning the struct copies it, so reusing nodeBounds on the next node does
                    // not alter bounds.
                    bounds = nodeBounds;
                }
                else
                {
                    bounds.Union(nodeBounds);
                }
            }

            return bounds;
        }
    }
}
