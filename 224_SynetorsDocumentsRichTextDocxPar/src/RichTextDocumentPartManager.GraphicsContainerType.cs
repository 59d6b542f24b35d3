/*
 * Tells an inline drawing from an anchored one while it loads.
 */
namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed partial class RichTextDocumentPartManager
	{
		private enum GraphicsContainerType : byte
		{
			Inline,
			Anchor
		}
	}
}
