/*
 * Factory for the syntax-error adornment layer. Each CreateAdornmentGenerator call returns a new
 * SyntaxErrorAdornmentGenerator bound to the given document view.
 */
using Synetors.Documents;

namespace Synetors.Controls.Editors
{
	internal class SyntaxErrorAdornmentGeneratorProvider : AdornmentGeneratorProvider
	{
		#region Constructor

		internal SyntaxErrorAdornmentGeneratorProvider()
			: base()
		{
		}

		#endregion // Constructor

		#region SuperInterface AdornmentGeneratorProvider Implementation

		public override AdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView)
		{
			return new SyntaxErrorAdornmentGenerator(documentView);
		}

		#endregion // SuperInterface AdornmentGeneratorProvider Implementation
	}
}
