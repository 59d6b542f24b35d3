/*
 * Word document manager for a package blob embedded in RTF, used to load a graphic frame into a
 * single ImageNode. On top of the base part managers it registers the down-rev and graphic-frame
 * part managers. Unsupported-content notices go to the RTF interpreter, or to the document root
 * node when no interpreter was given, and then to the base.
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
	internal class RtfMetroBlobDocumentManager : WordDocumentManager, IRichTextWordDocumentManager
	{
		private readonly DocumentRootNode _documentRootNode;
		private readonly RichTextDocumentInterpreter _rtfInterpreter;

		/// <summary>
		/// rtfInterpreter may be null, and that choice decides where unsupported content is
		/// reported.
		/// </summary>
		public RtfMetroBlobDocumentManager(DocumentRootNode documentRootNode, Stream stream, bool isLoading, RichTextDocumentInterpreter rtfInterpreter = null)
			: base(DocXUtilities.DefaultPackageFactory, stream, isLoading)
		{
			this._documentRootNode = documentRootNode;
			this._rtfInterpreter = rtfInterpreter;
		}

		public override void Initialize()
		{
			base.Initialize();

			this.RegisterPartManagerPrototype(RichTextDownRevPartManager.Instance);
			this.RegisterPartManagerPrototype(RichTextGraphicFrameDocPartManager.Instance);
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

		#region Properties

		public DocumentRootNode DocumentRootNode
		{
			get { return this._documentRootNode; }
		}

		/// <summary>
		/// RichTextGraphicFrameDocPartManager sets this when an e2oholder element finishes loading;
		/// it stays null if no image node was produced.
		/// </summary>
		public ImageNode ImageNode { get; set; }

		#endregion //Properties
	}
}
