using Synetors.Documents;
using Synetors.Documents.Tagging;
using Synetors.Controls.Editors;
using Synetors.ProofReading;
using Synetors.SyntaxParsing.LanguageInfo;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// A <see cref="ClassificationTag"/> that has an associated <see cref="ClassificationAppearanceMap"/>.
	/// </summary>
	public class ClassificationAppearanceTag : ClassificationTag
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ClassificationAppearanceTag"/> instance.
		/// </summary>
		/// <param name="classificationType">The classification type.</param>
		/// <param name="classificationAppearanceMap">The <see cref="ClassificationAppearanceMap"/> that should be associated with this tag.</param>
		public ClassificationAppearanceTag(ClassificationType classificationType, ClassificationAppearanceMap classificationAppearanceMap)
			: base(classificationType)
		{
			// The map is required; a null map is rejected so the appearance is always available to
			// consumers of the tag.
			CoreUtilities.ValidateNotNull(classificationAppearanceMap,"classificationAppearanceMap");

			// Set only here; the private setter keeps the map fixed for the tag's lifetime.
			this.ClassificationAppearanceMap = classificationAppearanceMap;
		}
		#endregion //Constructor

		#region Properties

		#region Public

		#region ClassificationAppearanceMap

		/// <summary>
		/// Returns the <see cref="ClassificationAppearanceMap"/> that should be used by this instance.
		/// </summary>
		public ClassificationAppearanceMap ClassificationAppearanceMap { get; private set; }

		#endregion //ClassificationAppearanceMap

		#endregion //Public

		#endregion //Properties
	}
}
