using System;

namespace Synetors.Documents.Tagging
{
    /// <summary>
    /// Base class for a tag which stores an association with a <see cref="ClassificationType"/>.
    /// </summary>
    public class ClassificationTag : IClassificationTag
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClassificationTag"/> class.
        /// </summary>
        /// <param name="classificationType">Type of the classification.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="classificationType"/> is null.</exception>
        public ClassificationTag(ClassificationType classificationType)
        {
            // A tag always has a classification type, so consumers never see null here.
            if (classificationType == null)
                throw new ArgumentNullException("classificationType");

            this.ClassificationType = classificationType;
        }

        /// <summary>
        /// Returns the type of the classification that applies to the span associated with this tag.
        /// </summary>
        public ClassificationType ClassificationType { get; private set; }
    }
}
