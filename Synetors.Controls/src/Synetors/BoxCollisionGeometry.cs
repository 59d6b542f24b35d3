using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// A box
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class BoxCollisionGeometry : CollisionGeometry
    {
        /// <summary>
        /// The shape is its own bounding box, so no further test is needed once the boxes
        /// intersect.
        /// </summary>
        private CollisionRect _boundingBox;
        
        /// <summary>
        /// The type of this geometry.
        /// </summary>
        public override CollisionGeometryType Type
        {
            get { return CollisionGeometryType.Box; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoxCollisionGeometry"/> class.
        /// </summary>
        /// <param name="box">The box.</param>
        public BoxCollisionGeometry(CollisionRect box)
        {
            _boundingBox = box;
        }

        /// <summary>
        /// Gets the ones axis aligned bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public override CollisionRect BoundingBox
        {
            get
            {
                return _boundingBox;
            }
        }

        /// <summary>
        /// Determines whether the specified box collides with this instance.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns></returns>
        protected override bool CollidesWithCore(CollisionRect box)
        {
            // The base class has already checked the bounding box, which for a plain box is the
            // exact shape.
            return true;
        }
    }
}
