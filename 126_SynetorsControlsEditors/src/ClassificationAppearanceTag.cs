using Synetors.Controls.Editors;
using Synetors.Documents;
using Synetors.Documents.Parsing;
using Synetors.Documents.Lexing;
using Synetors.Documents.Tagging;

namespace Synetors.Controls.Editors
{
    #region ClassificationAppearanceTag

    /// <summary>
    /// A <see cref="ClassificationTag"/> with a <see cref="ClassificationAppearanceMap"/> property.
    /// </summary>
    public class ClassificationAppearanceTag : ClassificationTag
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClassificationAppearanceTag"/> class.
        /// </summary>
        /// <param name="classificationType">The type of classification.</param>
        /// <param name="classificationAppearanceMap">A <see cref="ClassificationAppearanceMap"/> object that holds the appearance definitions.</param>
        public ClassificationAppearanceTag(ClassificationType classificationType, ClassificationAppearanceMap classificationAppearanceMap)
            : base(classificationType)
        {
            // The map is required; a null map is rejected when the tag is built, so the property
            // never returns null.
            CoreUtilities.ValidateNotNull(classificationAppearanceMap, "classificationAppearanceMap");
            // The setter is private, so a tag keeps the map it was built with for its whole life.
            this.ClassificationAppearanceMap = classificationAppearanceMap;
        }

        /// <summary>
        /// Gets the <see cref="ClassificationAppearanceMap"/>.
        /// </summary>
        public ClassificationAppearanceMap ClassificationAppearanceMap { get; private set; }
    }
    #endregion ClassificationAppearanceTag
}
