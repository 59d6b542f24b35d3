using System;
using System.Linq;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// A box
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class BoxesCollisionGeometry : CollisionGeometry
    {
        /// <summary>
        /// Starts empty so the union below is computed lazily on first access.
        /// </summary>
        private CollisionRect _boundingBox = CollisionRect.Empty;

        private CollisionRect[] _boundingBoxes;
        
        /// <summary>
        /// The type of this geometry.
        /// </summary>
        public override CollisionGeometryType Type
        {
            // Reports Box, like BoxCollisionGeometry.
            get { return CollisionGeometryType.Box; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoxesCollisionGeometry"/> class.
        /// </summary>
        /// <param name="box">The box.</param>
        public BoxesCollisionGeometry(CollisionRect[] box)
        {
            _boundingBoxes = box;
        }

        /// <summary>
        /// Gets the ones axis aligned bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public override CollisionRect BoundingBox
        {
            get
            {
                // Cached after the first call; with an empty array the result stays empty and is
                // rebuilt on every access.
                if (_boundingBox.IsEmpty == true)
                {
                    CollisionRect result = CollisionRect.Empty;
                    for (int i = 0; i < _boundingBoxes.Length; i++)
                    {
                        // Union copies the first box into the empty rect, then grows it; for
                        // example (0,0,10,10) and (20,5,5,5) give (0,0,25,10).
                        result.Union(_boundingBoxes[i]);
                    }
                    _boundingBox = result;
                }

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
            // True as soon as any one box overlaps; the base class has already tested the overall
            // bounding box.
            for (int i = 0; i < _boundingBoxes.Length; i++)
            {
                if (box.IntersectsWith(_boundingBoxes[i]))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
