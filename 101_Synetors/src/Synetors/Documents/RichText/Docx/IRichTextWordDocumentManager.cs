/*
 * Exposes a document root node through one read-only property.
 */
namespace Synetors.Documents.RichText.Docx
{
	internal interface IRichTextWordDocumentManager
	{
		DocumentRootNode DocumentRootNode { get; }
	}
}
