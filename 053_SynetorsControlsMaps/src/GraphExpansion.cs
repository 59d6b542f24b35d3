/*
 * Chooses which nodes to hide or reveal when a node is collapsed or expanded, sets IsCollapsed on
 * that set and returns its size; the root itself is never in the set. Collapse walks downstream
 * from the root along included connections to visible nodes. It then drops every node linked,
 * inside that set, to a node that points back at the root or has an in-connection from outside, so
 * only nodes reached through the root are hidden. Expand walks downstream through collapsed nodes
 * and holds back branches owned by nodes that are not expanded. Queues and hash sets keep the
 * walks from looping on cycles.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Maps
{
    #region GraphExpansion

    internal class GraphExpansion
    {
        #region Public Methods

        /// <summary>
        /// Passes skipCollapsedNodes true, so nodes already collapsed are neither crossed nor
        /// counted, and the count covers only nodes hidden by this call.
        /// </summary>
        public int Collapse( NetworkNodeNode root )
        {
            HashSet<NetworkNodeNode> nodes = GetNodeCollapsingSubGraph( root, true );
            foreach ( NetworkNodeNode node in nodes )
            {
                node.IsCollapsed = true;
            }

            return nodes.Count;
        }

        /// <summary>
        /// Returns how many nodes were reopened; the nodes of branches under non-expanded nodes are
        /// skipped and stay collapsed.
        /// </summary>
        public int Expand( NetworkNodeNode root )
        {
            HashSet<NetworkNodeNode> nodes = GetNodeExpandingSubGraph( root );
            foreach ( NetworkNodeNode node in nodes )
            {
                node.IsCollapsed = false;
            }

            return nodes.Count;
        }

        #endregion // Public Methods

        #region Private Methods

        #region GetVisibleSubGraph

        /// <summary>
        /// Returns the members of rootSubGraph that must stay visible. It seeds from the nodes that
        /// point at the root and from subgraph nodes with a visible in-connection from outside the
        /// subgraph. From each seed it floods across connections in both directions, staying inside
        /// the subgraph.
        /// </summary>
        private static IEnumerable<NetworkNodeNode> GetVisibleSubGraph( NetworkNodeNode root,
                                                                        HashSet<NetworkNodeNode> rootSubGraph, IEnumerable<NetworkNodeNode> rootAdjacentNodes,
                                                                        bool skipCollapsedNodes )
        {
            HashSet<NetworkNodeNode> visibleSubGraph = new HashSet<NetworkNodeNode>();

            // These nodes sit on a cycle back to the root, so they and everything tied to them
            // remain reachable without the root.
            foreach ( NetworkNodeNode rootAdjacentNode in rootAdjacentNodes )
            {
                visibleSubGraph.Add( rootAdjacentNode );
                MarkAdjacentNodesVisible( rootAdjacentNode, rootSubGraph, visibleSubGraph, skipCollapsedNodes );
            }

            foreach ( NetworkNodeNode rootSubGraphNode in rootSubGraph )
            {
                foreach ( NetworkNodeConnection inConnection in rootSubGraphNode.InConnections )
                {
                    NetworkNodeNode sourceNode = inConnection.Source;
                    if ( inConnection.IsIncludedInLayout && sourceNode.IsVisible )
                    {
                        if ( !sourceNode.IsCollapsed || !skipCollapsedNodes )
                        {
                            // Skips sources that are the root or inside the subgraph, because only
                            // an outside entry keeps a node visible. A node already marked is not
                            // flooded twice.
                            if ( sourceNode != root && !visibleSubGraph.Contains( rootSubGraphNode ) && !rootSubGraph.Contains( sourceNode ) )
                            {
                                visibleSubGraph.Add( rootSubGraphNode );
                                MarkAdjacentNodesVisible( rootSubGraphNode, rootSubGraph, visibleSubGraph, skipCollapsedNodes );
                            }
                        }
                    }
                }
            }

            return visibleSubGraph;
        }
        #endregion // GetVisibleSubGraph

        #region MarkAdjacentNodesVisible

        /// <summary>
        /// Adds a neighbour before recursing into it, so each node is expanded at most once and
        /// cycles end. Neighbours outside rootSubGraph are ignored, which confines the flood to
        /// nodes Collapse would otherwise hide.
        /// </summary>
        private static void MarkAdjacentNodesVisible( NetworkNodeNode node, HashSet<NetworkNodeNode> rootSubGraph,
                                                      HashSet<NetworkNodeNode> visibleSubGraph, bool skipCollapsedNodes )
        {
            foreach ( NetworkNodeConnection outConnection in node.OutConnections )
            {
                NetworkNodeNode targetNode = outConnection.Target;
                if ( outConnection.IsIncludedInLayout && targetNode.IsVisible)
                {
                    if ( !targetNode.IsCollapsed || !skipCollapsedNodes )
                    {
                        if ( rootSubGraph.Contains( targetNode ) && !visibleSubGraph.Contains( targetNode ) )
                        {
                            visibleSubGraph.Add( targetNode );
                            MarkAdjacentNodesVisible( targetNode, rootSubGraph, visibleSubGraph, skipCollapsedNodes );
                        }
                    }
                }
            }

            foreach ( NetworkNodeConnection inConnection in node.InConnections )
            {
                NetworkNodeNode sourceNode = inConnection.Source;
                if ( inConnection.IsIncludedInLayout && sourceNode.IsVisible )
                {
                    if ( !sourceNode.IsCollapsed || !skipCollapsedNodes )
                    {
                        if ( rootSubGraph.Contains( sourceNode ) && !visibleSubGraph.Contains( sourceNode ) )
                        {
                            visibleSubGraph.Add( sourceNode );
                            MarkAdjacentNodesVisible( sourceNode, rootSubGraph, visibleSubGraph, skipCollapsedNodes );
                        }
                    }
                }
            }
        }
        #endregion // MarkAdjacentNodesVisible

        #region GetNodeExpandingSubGraph

        /// <summary>
        /// A breadth-first walk from the root that follows out-connections into collapsed, visible
        /// targets. When it reaches a non-root node that is not expanded, it computes that node's
        /// own collapsing set, collapsed members included. Those nodes are then refused, so a
        /// collapsed branch nested under the root stays closed. The refusal affects only nodes met
        /// later, not ones already added.
        /// </summary>
        private static HashSet<NetworkNodeNode> GetNodeExpandingSubGraph( NetworkNodeNode root )
        {
            HashSet<NetworkNodeNode> resultNodes = new HashSet<NetworkNodeNode>();
            HashSet<NetworkNodeNode> potentialyCollapsingNodes = new HashSet<NetworkNodeNode>();


            Queue<NetworkNodeNode> processingQueue = new Queue<NetworkNodeNode>();
            processingQueue.Enqueue( root );

            while ( processingQueue.Count > 0 )
            {
                NetworkNodeNode processNode = processingQueue.Dequeue();

                // The root is exempt, so its own direct branch is always opened even if its
                // IsExpanded is false.
                if ( !processNode.IsExpanded && processNode != root )
                {
                    foreach ( NetworkNodeNode node in GetNodeCollapsingSubGraph( processNode, false ) )
                    {
                        potentialyCollapsingNodes.Add( node );
                    }
                }

                foreach ( NetworkNodeConnection outConnection in processNode.OutConnections )
                {
                    NetworkNodeNode targetNode = outConnection.Target;
                    if ( outConnection.IsIncludedInLayout && targetNode.IsVisible && !potentialyCollapsingNodes.Contains(targetNode) && targetNode.IsCollapsed && !resultNodes.Contains( targetNode ))
                    {
                        resultNodes.Add( targetNode );
                        processingQueue.Enqueue( targetNode );
                    }
                }
            }

            return resultNodes;
        }
        #endregion // GetNodeExpandingSubGraph

        #region GetNodeCollapsingSubGraph

        /// <summary>
        /// A breadth-first walk downstream from the root; the root itself is never added. A
        /// connection leading back to the root records its source once in rootAdjacencies instead
        /// of re-entering the root. The list's capacity of 3 is only an initial size.
        /// </summary>
        private static HashSet<NetworkNodeNode> GetNodeCollapsingSubGraph( NetworkNodeNode root, bool skipCollapsedNodes )
        {
            HashSet<NetworkNodeNode> resultSubGraph = new HashSet<NetworkNodeNode>();
            List<NetworkNodeNode> rootAdjacencies = new List<NetworkNodeNode>( 3 );

            Queue<NetworkNodeNode> processingQueue = new Queue<NetworkNodeNode>();
            processingQueue.Enqueue( root );

            while ( processingQueue.Count > 0 )
            {
                NetworkNodeNode processNode = processingQueue.Dequeue();

                foreach ( NetworkNodeConnection outConnection in processNode.OutConnections )
                {
                    NetworkNodeNode targetNode = outConnection.Target;
                    if ( outConnection.IsIncludedInLayout && targetNode.IsVisible)
                    {
                        if ( !targetNode.IsCollapsed || !skipCollapsedNodes )
                        {
                            if ( targetNode == root )
                            {
                                if ( !rootAdjacencies.Contains( processNode ) )
                                {
                                    rootAdjacencies.Add( processNode );
                                }
                            }
                            else if ( !resultSubGraph.Contains( targetNode ) )
                            {
                                resultSubGraph.Add( targetNode );
                                processingQueue.Enqueue( targetNode );
                            }
                        }
                    }
                }
            }

            // Removing the nodes reachable by other paths leaves only those that the root alone
            // leads to.
            IEnumerable<NetworkNodeNode> visibleSubGraph = GetVisibleSubGraph( root, resultSubGraph, rootAdjacencies, skipCollapsedNodes );
            resultSubGraph.ExceptWith( visibleSubGraph );
            return resultSubGraph;
        }
        #endregion // GetNodeCollapsingSubGraph

        #endregion // Private Methods
    }
    #endregion // GraphExpansion
}
