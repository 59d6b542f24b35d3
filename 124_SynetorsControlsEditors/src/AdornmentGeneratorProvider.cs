/*
 * Abstract factory: each subclass builds an adornment generator for a given document view.
 */
namespace Synetors.Controls.Editors
{
    public abstract class AdornmentGeneratorProvider
    {
        public AdornmentGeneratorProvider()
        {
        }

        public abstract AdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView);
    }
}
