/*
 * Kind of field recognised so far; only hyperlinks are told apart.
 */
namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed partial class RichTextDocumentPartManager
	{
		private enum FieldInfoType : byte
		{
			Unknown = 0,
			Hyperlink
		}
	}
}
