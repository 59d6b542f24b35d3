/*
 * Phases of a loaded field: instructions, displayed content, then finished.
 */
namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed partial class RichTextDocumentPartManager
	{
		private enum FieldInfoSection : byte
		{
			Header = 0,
			Content = 1,
			End = 2
		}
	}
}
