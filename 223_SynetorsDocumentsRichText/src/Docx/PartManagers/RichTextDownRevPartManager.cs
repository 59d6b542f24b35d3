/*
 * Singleton part manager that checks each structure the loader does not recognize. It looks for an
 * isSupported attribute on the structure's root element and reports unsupported content to the
 * owning document manager unless that attribute's value parses as a true on/off value.
 * RtfMetroBlobDocumentManager registers it as a prototype and decides where that report goes.
 */
using System.Linq;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText.Docx;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed class RichTextDownRevPartManager : DownRevPartManager
    {
        private RichTextDownRevPartManager()
        { }

		public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
		{
			// The attribute is matched by its strict qualified name, resolved through the document
			// manager, so the prefix used in the source XML does not affect the match.
			var unknownStructureIsSupportedAttribute = unknownStructure.RootElement.Attributes.FirstOrDefault(v => v.AttributeName.GetStrictQualifiedName(this.DocumentManager) == "http://schemas.synetors.com/officeExtensions/isSupported");
	
			// A null value and a value that parses as false are treated the same way, and both
			// report unsupported content.
			if (unknownStructureIsSupportedAttribute.Value == null || ST_OnOff.ParseBool(unknownStructureIsSupportedAttribute.Value) == false)
				this.DocumentManager.OnUnsupportedContentDetected();
		}

		public IRichTextWordDocumentManager WordDocumentManager { get { return GetWordDocumentManager(this); }}

        #region Private/Internal Methods

        /// <summary>
        /// The cast is unchecked, so this manager must only be used under a document manager that
        /// implements IRichTextWordDocumentManager; otherwise reading WordDocumentManager throws
        /// InvalidCastException.
        /// </summary>
        private static IRichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
		{
			return (IRichTextWordDocumentManager)partManager.DocumentManager;
		}

		#endregion //Private/Internal Methods

        #region Fields

        /// <summary>
        /// Gets the RichTextDownRevPartManager singleton
        /// </summary>
		public static readonly RichTextDownRevPartManager Instance = new RichTextDownRevPartManager();

        #endregion //Fields
    }
}
