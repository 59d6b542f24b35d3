/*
 * Supplies the editor with IME clause underlining by creating a new ImeClauseAdornmentGenerator
 * for each document view it is given.
 */
namespace Synetors.Controls.Editors
{
	internal class ImeClauseAdornmentGeneratorProvider : AdornmentGeneratorProvider
	{
		/// <summary>
        /// Initializes a new <see cref="ImeClauseAdornmentGeneratorProvider"/>
        /// </summary>
		public ImeClauseAdornmentGeneratorProvider()
		{
		}

		public override SyntaxEditorAdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView)
		{
			var memoAdorner = new ImeClauseAdornmentGenerator(documentView);
            return memoAdorner;
		}
	}
}
