/*
 * Property bag of per-label state used in collision handling: target point and half extents, label
 * half extents, current and actual centers in plain and World forms, the chosen placement,
 * QuadTreeBoundingBox regions, extra CollisionGeometry for tests, and the collision outcome. It
 * has no logic of its own; other code sets and reads every value.
 */
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors
{
    internal class LabelCollisionInfo
    {
        /// <summary>
        /// Node in a linked list of LabelCollisionInfo entries; the [Weak] attribute marks it as a
        /// non-owning reference.
        /// </summary>
        [Weak]
        public LinkedListNode<LabelCollisionInfo> LabelNode { get; set; }

        public double TargetX { get; set; }

        public double TargetY { get; set; }

        public double TargetHalfWidth { get; set; }

        public double TargetHalfHeight { get; set; }

        public QuadTreeBoundingBox TargetBox { get; set; }

        public double LabelHalfWidth { get; set; }

        public double LabelHalfHeight { get; set; }

        public double CurrentCenterX { get; set; }

        public double CurrentCenterY { get; set; }

        public double WorldCurrentCenterX { get; set; }

        public double WorldCurrentCenterY { get; set; }

        public double ActualCenterX { get; set; }

        public double ActualCenterY { get; set; }

        public double WorldActualCenterX { get; set; }

        public double WorldActualCenterY { get; set; }

        public LabelCollisionPlacementPositions ActualPosition { get; set; }

        public QuadTreeBoundingBox ActualLabelBox { get; set; }
        
        public object Data { get; internal set; }

        public bool Colliding { get; internal set; }

        public CollisionGeometry ExtraTargetGeometry { get; set; }

        public QuadTreeBoundingBox ExtraTargetGeometryBox { get; set; }

        public bool InsideSlice { get; set; }
        
        /// <summary>
        /// Like Data and Colliding, only assignable from inside the assembly.
        /// </summary>
        public List<LabelCollisionInfo> CollidesWith { get; internal set; }

        /// <summary>
        /// Indicates whether the label is to be hidden.
        /// </summary>
        public bool IsHidden { get; set; }
    }
}
