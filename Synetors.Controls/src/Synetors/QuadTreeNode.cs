/*
 * Node of a region quadtree. A leaf keeps QuadTreeBoundingBox items in Points until it holds
 * Owner.Capacity of them, then splits into four half-size square children. Splitting stops at
 * Owner.MaxDepth, where leaves grow without limit. An item goes into every child whose box it
 * intersects, so it can sit in several leaves. UpdateCenterOfMass aggregates counts and positions
 * bottom-up; GetForceVectorForPoint then reads those cached values and treats a node as one mass
 * when it is small relative to its distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Synetors
{
    internal class QuadTreeNode
    {
        /// <summary>
        /// Box starts as a zero-sized box that SubDivide or the QuadTree constructor fills in.
        /// Owner must be set before Insert, because Insert reads Owner.Capacity and Owner.MaxDepth.
        /// </summary>
        public QuadTreeNode()
        {
            this.CenterOfMassX = 0;
            this.CenterOfMassY = 0;
            this.Mass = 0;
            this.Points = new LinkedList<QuadTreeBoundingBox>();

            this.Children = new QuadTreeNode[4];
            this.Box = new QuadTreeBoundingBox();
            for (int i = 0; i < ChildrenCount; i++)
            {
                this.Children[i] = null;
            }
        }

        [Weak]
        public QuadTree Owner;
        
        public LinkedList<QuadTreeBoundingBox> Points;
        
        /// <summary>
        /// Kept equal to the number of entries in Points by Insert, Remove and SubDivide;
        /// CheckEmpty and UpdateCenterOfMass rely on it.
        /// </summary>
        public int PointsCount;

        public QuadTreeBoundingBox Box;
        
        /// <summary>
        /// Slots in Children; per SubDivide, NW and SW have the smaller X center, and NW and NE the
        /// smaller Y center.
        /// </summary>
        public const int NWIndex = 0;

        public const int NEIndex = 1;

        public const int SWIndex = 2;
        
        public const int SEIndex = 3;

        public const int ChildrenCount = 4;

		/// <summary>
		/// Zero for the root and one more than the parent for each child; Insert compares it with
		/// Owner.MaxDepth.
		/// </summary>
		public int Depth;

		public QuadTreeNode[] Children;

        public double CenterOfMassX;

        public double CenterOfMassY;

        /// <summary>
        /// Count of items under this node, with an item held in several leaves counted once per
        /// leaf.
        /// </summary>
        public double Mass;

		#region Child Accessors

		public QuadTreeNode NW
		{
			get 
			{
				return Children[NWIndex];
			}
			set 
			{
				Children[NWIndex] = value;
			}
		}

		public QuadTreeNode NE
		{
			get 
			{ 
				return Children[NEIndex]; 
			}
			set 
			{ 
				Children[NEIndex] = value; 
			}
		}
		public QuadTreeNode SW
		{
			get 
			{
				return Children[SWIndex]; 
			}
			set 
			{
				Children[SWIndex] = value; 
			}
		}

		public QuadTreeNode SE
		{
			get 
			{
				return Children[SEIndex];
			}
			set 
			{
				Children[SEIndex] = value;
			}
		}

		#endregion
		
		/// <summary>
		/// Items are matched by reference, and only the first match in a leaf is removed.
		/// </summary>
		public bool Remove(QuadTreeBoundingBox p)
		{
			if (!Box.Intersect(p))
				return false;

            if (this.NW == null && this.NE == null && this.SW == null && this.SE == null)
			{
				LinkedListNode<QuadTreeBoundingBox> current;

				for (current = Points.First; current != null; current = current.Next)
				{
					if (current.Value == p)
					{
						Points.Remove(current);
						PointsCount--;
						return true;
					}
				}

				return false;
			}
			else
			{
				// Every child is searched, because Insert may have placed the same item in several
				// quadrants.
				NW.Remove(p);
                NE.Remove(p);
                SW.Remove(p);
                SE.Remove(p);

				return false;
			}
		}

        public bool IsLeaf
        {
            get
            {
                return this.NW == null && this.NE == null && this.SW == null && this.SE == null;
            }
        }

        public void FindLeaves(QuadTreeBoundingBox bbox, List<QuadTreeNode> leaves)
        {
            if (!Box.Intersect(bbox))
                return;

            if (this.IsLeaf)
            {
                leaves.Add(this);                
            }
            else
            {
                this.NW.FindLeaves(bbox, leaves);
                this.NE.FindLeaves(bbox, leaves);
                this.SW.FindLeaves(bbox, leaves);
                this.SE.FindLeaves(bbox, leaves);
            }
        }

        /// <summary>
        /// Works bottom-up so empty subtrees collapse in one pass: if NW was split into four empty
        /// leaves, NW collapses first into an empty leaf, which then lets this node collapse too
        /// when its other three children are also empty leaves.
        /// </summary>
        internal void CheckEmpty()
        {
            if (this.IsLeaf)
            {
                return;
            }

            if (this.NW != null)
            {
                this.NW.CheckEmpty();
            }
            if (this.NE != null)
            {
                this.NE.CheckEmpty();
            }
            if (this.SW != null)
            {
                this.SW.CheckEmpty();
            }
            if (this.SE != null)
            {
                this.SE.CheckEmpty();
            }

            // Relies on a split node always having all four children, since SubDivide creates them
            // together.
            if (this.NW.IsLeaf && this.NW.PointsCount == 0 &&
                this.NE.IsLeaf && this.NE.PointsCount == 0 &&
                this.SW.IsLeaf && this.SW.PointsCount == 0 &&
                this.SE.IsLeaf && this.SE.PointsCount == 0)
            {
                this.NW = null;
                this.NE = null;
                this.SW = null;
                this.SE = null;
            }
        }

        
        public bool Insert(QuadTreeBoundingBox p)
        {
            if (!Box.Intersect(p))
                return false;      
            
            bool isLeaf = (this.NW == null && this.NE == null && this.SW == null && this.SE == null);

            if (isLeaf && this.PointsCount < Owner.Capacity)
            {
                this.Points.AddLast(p);
                this.PointsCount++;
                return true;
            }

            // A full leaf above MaxDepth splits and falls through to insert into the children; a
            // full leaf at MaxDepth keeps the item beyond Capacity.
            if (isLeaf && this.Depth < Owner.MaxDepth)
            {
                    this.SubDivide();
            }
            else if (isLeaf)
            {
                this.Points.AddLast(p);
                this.PointsCount++;
                return true;
            }

            bool result = NW.Insert(p);
            // The Insert call sits to the left of ||, so every child is tried even after one has
            // accepted the item; with the operands swapped, later children would be skipped.
            result = NE.Insert(p) || result;
            result = SW.Insert(p) || result;
            result = SE.Insert(p) || result;
            return result;
        }

		/// <summary>
		/// A parent centered at (400, 400) with half width 400 yields children of half width 200,
		/// centered at (200, 200) NW, (600, 200) NE, (200, 600) SW and (600, 600) SE. The split
		/// happens only when the leaf holds exactly Capacity items, so during redistribution no
		/// child receives more than Capacity and none splits again.
		/// </summary>
		private void SubDivide()
		{ 
			this.NW = new QuadTreeNode();
			this.NE = new QuadTreeNode();
			this.SW = new QuadTreeNode();
			this.SE = new QuadTreeNode();

            double childHalfWidth = this.Box.HalfWidth / 2.0;

            this.NW.Box.CenterX = this.Box.CenterX - childHalfWidth;
            this.NW.Box.CenterY = this.Box.CenterY - childHalfWidth;

            this.NE.Box.CenterX = this.Box.CenterX + childHalfWidth;
            this.NE.Box.CenterY = this.Box.CenterY - childHalfWidth;

            this.SW.Box.CenterX = this.Box.CenterX - childHalfWidth;
            this.SW.Box.CenterY = this.Box.CenterY + childHalfWidth;

            this.SE.Box.CenterX = this.Box.CenterX + childHalfWidth;
            this.SE.Box.CenterY = this.Box.CenterY + childHalfWidth;

            for (int i = 0; i < ChildrenCount; i++)
            {
                this.Children[i].Depth = this.Depth + 1;

                this.Children[i].Box.HalfWidth = childHalfWidth;
                this.Children[i].Box.HalfHeight = childHalfWidth;
                // Owner is set before the redistribution below, because the children's Insert
                // reads it.
                this.Children[i].Owner = this.Owner;
            }

			LinkedListNode<QuadTreeBoundingBox> current;

			for (current = Points.First; current != null; current = current.Next)
			{
				QuadTreeBoundingBox p = current.Value;

                this.NW.Insert(p);
                this.NE.Insert(p);
                this.SW.Insert(p);
                this.SE.Insert(p);
			}
			Points.Clear();			
			this.PointsCount = 0;
		}
        

        /// <summary>
        /// A leaf averages its item centers: (10, 0) and (30, 20) give (20, 10) with mass 2. An
        /// inner node weights each child by its mass: mass 2 at (20, 10) plus mass 1 at (50, 40)
        /// gives mass 3 at (30, 20).
        /// </summary>
        public void UpdateCenterOfMass()
        {
            double totalX, totalY;

            if (this.IsLeaf)
            {
                totalX = 0.0;
                totalY = 0.0;

                for (LinkedListNode<QuadTreeBoundingBox> current = Points.First; current != null; current = current.Next)
                {
                    QuadTreeBoundingBox p = current.Value;
                    totalX += p.CenterX;
                    totalY += p.CenterY;
                }

                if (this.PointsCount == 0)
                {
                    this.CenterOfMassX = 0.0;
                    this.CenterOfMassY = 0.0;                    
                    this.Mass = 0.0;
                }
                else
                {
                    this.CenterOfMassX = totalX / this.PointsCount;
                    this.CenterOfMassY = totalY / this.PointsCount;
                    this.Mass = this.PointsCount;
                }
                return;
            }


            this.NW.UpdateCenterOfMass();
            this.SW.UpdateCenterOfMass();
            this.NE.UpdateCenterOfMass();
            this.SE.UpdateCenterOfMass();

            totalX = 0.0;
            totalY = 0.0;

            double totalMass = 0.0;

            for (int i = 0; i < ChildrenCount; i++)
            {
                totalMass += this.Children[i].Mass;
                totalX += this.Children[i].CenterOfMassX * this.Children[i].Mass;
                totalY += this.Children[i].CenterOfMassY * this.Children[i].Mass;
            }

            // With zero total mass the previous center stays as it was, and it adds nothing to
            // forces because Mass becomes 0.
            if (totalMass > 0)
            {
                this.CenterOfMassX = totalX / totalMass;
                this.CenterOfMassY = totalY / totalMass;
            } 
            
            this.Mass = totalMass;
        }
        
        internal QuadTreeForceVector GetForceVectorForPoint(double targetX, double targetY, double ratio)
        {
            // When the target sits exactly on the center of mass the distance is 0, and the node
            // then contributes no force.
            double distance = Math.Sqrt((targetX - this.CenterOfMassX) * (targetX - this.CenterOfMassX)
                                         + (targetY - this.CenterOfMassY) * (targetY - this.CenterOfMassY));
            
            // A node counts as one mass when its side divided by the distance is below ratio, or
            // when it is a leaf; otherwise its four children are summed. A zero distance makes the
            // quotient not below ratio, so such a node is opened unless it is a leaf.
            if (this.Box.HalfWidth * 2.0 / distance < ratio || this.IsLeaf)
            {
                if (distance == 0.0)
                {
                    return new QuadTreeForceVector()
                    {
                        X = 0.0,
                        Y = 0.0
                    };
                }

                // The force points from the center of mass toward the target with magnitude Mass /
                // distance: target (3, 4), center (0, 0) and mass 2 give (0.24, 0.32).
                double gravityFactor = (targetX - this.CenterOfMassX) * this.Mass / (distance * distance);

                double gravityFactorY = (targetY - this.CenterOfMassY) * this.Mass / (distance * distance);

                return new QuadTreeForceVector()
                {
                    X = gravityFactor,
                    Y = gravityFactorY
                };
            }
            else
            {
				double totalForceX = 0;
				double totalForceY = 0;

                for (int i = 0; i < ChildrenCount; i++)
                {
                    QuadTreeForceVector result = Children[i].GetForceVectorForPoint(targetX, targetY, ratio);

                    totalForceX += result.X;
                    totalForceY += result.Y;
                }

                return new QuadTreeForceVector()
                {
                    X = totalForceX,
                    Y = totalForceY
                };
            }            
        }
    }
}
