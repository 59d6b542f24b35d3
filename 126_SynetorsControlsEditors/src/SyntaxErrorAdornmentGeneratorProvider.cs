/*
 * Plugs syntax-error squiggles into the editor by creating a new SyntaxErrorAdornmentGenerator for
 * each document view it is given; the view is passed through without a type check.
 */
namespace Synetors.Controls.Editors
{
	internal class SyntaxErrorAdornmentGeneratorProvider : AdornmentGeneratorProvider
	{
        #region Constructor

        internal SyntaxErrorAdornmentGeneratorProvider()
        {
        }
        #endregion //Constructor

        #region Base Class Overrides

        #region CreateAdornmentGenerator
        public override SyntaxEditorAdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView)
        {
            return new SyntaxErrorAdornmentGenerator(documentView);
        }
        #endregion //CreateAdornmentGenerator

        #endregion //Base Class Overrides
	}
}
