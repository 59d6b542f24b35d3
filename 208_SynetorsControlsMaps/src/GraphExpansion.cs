/*
 * Hides and shows parts of a node graph by setting IsCollapsed on nodes reached from a root.
 * Collapse walks the visible out connections that are included in layout. It then drops every node
 * still linked to the rest of the graph by another route, so only nodes hanging off the root alone
 * get collapsed. Expand walks out from the root over collapsed nodes and reopens them, but keeps
 * hidden what lies behind a node that is not expanded. Both methods return how many nodes changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Maps;

namespace Synetors.Controls.Maps
{
    internal class GraphExpansion
    {
        /// <summary>
        /// Example: with R→A→B and a visible node C outside the walk with C→B, the walk yields {A,
        /// B}. B keeps its edge from C, so only A is collapsed and 1 is returned.
        /// </summary>
        public int Collapse(NetworkNodeNode root)
        {
            int collapsedNodesCount = 0;

            IEnumerable<NetworkNodeNode> affectedNodes = GetNodeCollapsingSubGraph(root, true);

            foreach (var collapsingNode in affectedNodes)
            {
                collapsingNode.IsCollapsed = true;
            }
            // The set is a HashSet, so a node reached by several edges is counted once.
            collapsedNodesCount = affectedNodes.Count();

            return collapsedNodesCount;
        }

        public int Expand(NetworkNodeNode root)
        {
            int expandedNodesCount = 0;

            IEnumerable<NetworkNodeNode> nodesThatGetsVisible = GetNodeExpandingSubGraph(root);

            foreach (var expandingNode in nodesThatGetsVisible)
            {
                expandingNode.IsCollapsed = false;
            }
            expandedNodesCount = nodesThatGetsVisible.Count();

            return expandedNodesCount;
        }

        /// <summary>
        /// Returns the part of rootSubGraph that must stay visible. These are the nodes that lead
        /// back to the root, and any node with an incoming edge from a visible source outside the
        /// subgraph other than the root. Each of them brings along every subgraph node linked to it
        /// in either direction.
        /// </summary>
        private static IEnumerable<NetworkNodeNode> GetVisibleSubGraph(NetworkNodeNode root, HashSet<NetworkNodeNode> rootSubGraph, IEnumerable<NetworkNodeNode> rootAdjacentNodes, bool skipCollapsedNodes)
        {
            HashSet<NetworkNodeNode> visibleNodes = new HashSet<NetworkNodeNode>();

            // Nodes with an edge back to the root sit on a cycle through it, so they stay visible;
            // for R→A→R, A is kept and Collapse returns 0.
            foreach (var adjacentNode in rootAdjacentNodes)
            {
                visibleNodes.Add(adjacentNode);
                MarkAdjacentNodesVisible(adjacentNode, rootSubGraph, visibleNodes, skipCollapsedNodes);
            }

            foreach (var visibleNode in rootSubGraph)
            {
                foreach (NetworkNodeConnection inConnection in visibleNode.InConnections)
                {
                    NetworkNodeNode source = inConnection.Source;
                    if (inConnection.IsIncludedInLayout && source.IsVisible && (!(source.IsCollapsed && skipCollapsedNodes)) &&
                        !Object.ReferenceEquals(source, root) && !visibleNodes.Contains(visibleNode) && rootSubGraph.Contains(source) == false)
                    {
                        visibleNodes.Add(visibleNode);
                        MarkAdjacentNodesVisible(visibleNode, rootSubGraph, visibleNodes, skipCollapsedNodes);
                    }
                }
            }

            return visibleNodes;
        }

        /// <summary>
        /// Recursive flood fill over both edge directions, limited to rootSubGraph; the
        /// visibleSubGraph check stops it from revisiting nodes on cycles.
        /// </summary>
        private static void MarkAdjacentNodesVisible(NetworkNodeNode node, HashSet<NetworkNodeNode> rootSubGraph, HashSet<NetworkNodeNode> visibleSubGraph, bool skipCollapsedNodes)
        {
            foreach (NetworkNodeConnection outConnection in node.OutConnections)
            {
                NetworkNodeNode target = outConnection.Target;
                if (outConnection.IsIncludedInLayout && target.IsVisible && (!(target.IsCollapsed && skipCollapsedNodes)) && rootSubGraph.Contains(target) && !visibleSubGraph.Contains(target))
                {
                    visibleSubGraph.Add(target);
                    MarkAdjacentNodesVisible(target, rootSubGraph, visibleSubGraph, skipCollapsedNodes);
                }
            }

            foreach (NetworkNodeConnection inConnection in node.InConnections)
            {
                NetworkNodeNode source = inConnection.Source;
                if (inConnection.IsIncludedInLayout && source.IsVisible && (!(source.IsCollapsed && skipCollapsedNodes)) && rootSubGraph.Contains(source) && !visibleSubGraph.Contains(source))
                {
                    visibleSubGraph.Add(source);
                    MarkAdjacentNodesVisible(source, rootSubGraph, visibleSubGraph, skipCollapsedNodes);
                }
            }
        }

        /// <summary>
        /// Breadth-first walk from the root that collects collapsed targets to reopen.
        /// collapsedNodes gathers nodes that must stay hidden because they sit behind a node that
        /// is not expanded.
        /// </summary>
        private static HashSet<NetworkNodeNode> GetNodeExpandingSubGraph(NetworkNodeNode root)
        {
            HashSet<NetworkNodeNode> expandingNodes = new HashSet<NetworkNodeNode>();
            HashSet<NetworkNodeNode> collapsedNodes = new HashSet<NetworkNodeNode>();
            Queue<NetworkNodeNode> nodes = new Queue<NetworkNodeNode>();
            nodes.Enqueue(root);

            while (nodes.Count > 0)
            {
                NetworkNodeNode node = nodes.Dequeue();
                // The root is walked through even when its own IsExpanded is false. A non-root
                // node that is not expanded is itself shown, but its collapsing subgraph, computed
                // without skipping collapsed nodes, is kept out.
                if (!node.IsExpanded && (node != root))
                {
                    IEnumerable<NetworkNodeNode> affectedNodes = GetNodeCollapsingSubGraph(node, false);
                    foreach (NetworkNodeNode affectedNode in affectedNodes)
                    {
                        collapsedNodes.Add(affectedNode);
                    }
                }

                foreach (NetworkNodeConnection outConnection in node.OutConnections)
                {
                    NetworkNodeNode target = outConnection.Target;
                    // Only collapsed targets are queued, so the walk stops at nodes already shown.
                    if (outConnection.IsIncludedInLayout && target.IsVisible && !collapsedNodes.Contains(target) && target.IsCollapsed && !expandingNodes.Contains(target))
                    {
                        expandingNodes.Add(target);
                        nodes.Enqueue(target);
                    }
                }
            }
            return expandingNodes;
        }

        /// <summary>
        /// With skipCollapsedNodes, targets that are already collapsed are neither taken nor walked
        /// through.
        /// </summary>
        private static HashSet<NetworkNodeNode> GetNodeCollapsingSubGraph(NetworkNodeNode root, bool skipCollapsedNodes)
        {
            HashSet<NetworkNodeNode> collapsingNodes = new HashSet<NetworkNodeNode>();
            List<NetworkNodeNode> rootAdjacentNodes = new List<NetworkNodeNode>(3);
            Queue<NetworkNodeNode> nodes = new Queue<NetworkNodeNode>();

            nodes.Enqueue(root);
            while (nodes.Count > 0)
            {
                NetworkNodeNode node = nodes.Dequeue();
                foreach (NetworkNodeConnection outConnection in node.OutConnections)
                {
                    NetworkNodeNode target = outConnection.Target;
                    if (outConnection.IsIncludedInLayout && target.IsVisible && (!(target.IsCollapsed && skipCollapsedNodes)))
                    {
                        // An edge back to the root records its source instead of re-entering the
                        // root, which keeps the root out of the result.
                        if (target == root)
                        {
                            if (!rootAdjacentNodes.Contains(node))
                            {
                                rootAdjacentNodes.Add(node);
                            }
                        }
                        else if (!collapsingNodes.Contains(target))
                        {
                            collapsingNodes.Add(target);
                            nodes.Enqueue(target);
                        }
                    }
                }
            }
            IEnumerable<NetworkNodeNode> visibileSubGraph = GetVisibleSubGraph(root, collapsingNodes, rootAdjacentNodes, skipCollapsedNodes);
            // Removing the nodes that stay visible leaves only those reachable solely through the
            // root.
            collapsingNodes.ExceptWith(visibileSubGraph);
            return collapsingNodes;
        }
    }
}
