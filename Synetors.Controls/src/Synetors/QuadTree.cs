/*
 * Wraps a QuadTreeNode root that spatially indexes QuadTreeBoundingBox items over a square region,
 * and answers approximate force queries for a point once UpdateCenterOfMass has aggregated item
 * counts. Insert, Remove and FindLeaves delegate to the root. Every node reads Capacity and
 * MaxDepth through its Owner reference, so these two values decide when leaves split. One box can
 * be stored in several leaves, so DistinctCount deduplicates by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors
{
    internal class QuadTree
    {
        public QuadTree(double width, double height, int maxDepthValue, int nodeCapacity)
        {
            this.Root = new QuadTreeNode();
            this.Root.Owner = this;

            this.Root.Box = new QuadTreeBoundingBox();
            // The root is a square anchored at the origin: width 800 and height 600 give side 800,
            // center (400, 400) and half extents 400, covering 0 to 800 on both axes.
            double squareWidth = Math.Max(width, height);

            this.Root.Box.CenterX = squareWidth / 2.0;
            this.Root.Box.CenterY = squareWidth / 2.0;

            this.Root.Box.HalfWidth = squareWidth / 2.0;
            this.Root.Box.HalfHeight = squareWidth / 2.0;
            this.Capacity = nodeCapacity;
            this.MaxDepth = maxDepthValue;
        }

        private QuadTreeNode Root
        {
            get;
            set;
        }

        public int Capacity;

        public int MaxDepth;

        /// <summary>
        /// Add a point to the quad tree.
        /// Returns false if the point is not within the boundary.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
		public bool Insert(QuadTreeBoundingBox p)
		{
			return Root.Insert(p);
		}

		public bool Remove(QuadTreeBoundingBox p)
		{
			return Root.Remove(p);
		}
				

        public List<QuadTreeNode> FindLeaves(QuadTreeBoundingBox p)
        {
            List<QuadTreeNode> allLeaves = new List<QuadTreeNode>();
            Root.FindLeaves(p, allLeaves);

            return allLeaves;
        }


        public void Cleanup()
        {
            Root.CheckEmpty();            
        }
        
        /// <summary>
        /// Call after inserts and removals and before GetForceVectorForPoint, which reads the
        /// cached Mass and center-of-mass values.
        /// </summary>
        public void UpdateCenterOfMass()
        {
            Root.UpdateCenterOfMass();
        }

        public int DistinctCount()
        {
            return DistinctCountHelper(Root, new HashSet<QuadTreeBoundingBox>());
        }

        /// <summary>
        /// Walks only the leaves and counts each box the first time it is seen, so a box stored in
        /// three leaves counts once.
        /// </summary>
        public int DistinctCountHelper(QuadTreeNode node, HashSet<QuadTreeBoundingBox> seen)
        {
            if (node.IsLeaf)
            {
                int result = 0;
                for (LinkedListNode<QuadTreeBoundingBox> current = node.Points.First; current != null; current = current.Next)
                {
                    if (!seen.Contains(current.Value))
                    {
                        result++;
                        seen.Add(current.Value);
                    }
                }
                return result;
            }
            else
            {
                return DistinctCountHelper(node.NW, seen) + DistinctCountHelper(node.NE, seen) + DistinctCountHelper(node.SW, seen) + DistinctCountHelper(node.SE, seen);
            }
        }

        public QuadTreeForceVector GetForceVectorForPoint(double targetX, double targetY, double ratio)
        {
            return Root.GetForceVectorForPoint(targetX, targetY, ratio);
        }
    }
}
