/*
 * Exposes, read-only, the document root node held by a Word document manager.
 */
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Utilities;

namespace Synetors.Documents.RichText.Docx
{
    internal interface IRichTextWordDocumentManager
    {
        DocumentRootNode DocumentRootNode { get; }
    }
}
