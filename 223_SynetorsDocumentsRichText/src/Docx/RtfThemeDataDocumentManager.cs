/*
 * Word document manager for RTF theme data packages. It registers the theme-manager and theme part
 * managers. Saving starts with the themeManager part for the document root node, and that part's
 * own save chains on to the theme part. Unsupported content is reported to the RTF interpreter
 * when one was given, otherwise to the root node's flag, and then passed to the base.
 */
using System.IO;
using System.IO.Packaging;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText.Docx.PartManagers;
using Synetors.Documents.RichText.Rtf;
using Synetors.Utilities;

namespace Synetors.Documents.RichText.Docx
{
    internal class RtfThemeDataDocumentManager : WordDocumentManager, IRichTextWordDocumentManager
    {
		private readonly DocumentRootNode _documentRootNode;
		private readonly RichTextDocumentInterpreter _rtfInterpreter;

		public RtfThemeDataDocumentManager(DocumentRootNode documentRootNode, Stream stream, bool isLoading, RichTextDocumentInterpreter rtfInterpreter = null)
			: base(DocXUtilities.DefaultPackageFactory, stream, isLoading)
		{
            this._documentRootNode = documentRootNode;
			this._rtfInterpreter = rtfInterpreter;
        }

		public override void Initialize()
		{
			base.Initialize();

			this.RegisterPartManagerPrototype(RichTextThemeManagerPartManager.Instance);
			this.RegisterPartManagerPrototype(RichTextThemePartManager.ThemeManagerInstance);
		}

		public override void OnUnsupportedContentDetected()
		{
			// Only one of the two targets is notified, and the base handler runs in either case.
			if (this._rtfInterpreter != null)
				this._rtfInterpreter.OnUnsupportedContentDetected();
			else
				this._documentRootNode.HasUnsupportedContent = true;
            
			base.OnUnsupportedContentDetected();
		}

		protected override WorkItem SaveCore()
		{
			// The root node is passed as the part's context, although
			// RichTextThemeManagerPartManager.SaveCore does not read it; the theme part is created
			// later through the work item that SaveCore returns.
			return this.CreatePart(RichTextThemeManagerPartManager.Instance, this._documentRootNode);
		}

		#region Properties

		public DocumentRootNode DocumentRootNode 
		{
			get { return this._documentRootNode; }
		}
		#endregion //Properties
	}
}
