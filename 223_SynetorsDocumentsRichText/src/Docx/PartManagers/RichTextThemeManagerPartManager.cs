/*
 * Singleton part manager for the DrawingML themeManager part used by RtfThemeDataDocumentManager.
 * On save it writes the themeManager element, ends it, and returns the work item that creates the
 * theme part, so saving the manager part leads on to the theme. On load, an unknown structure
 * whose isSupported attribute is not a true value is reported as unsupported content.
 */
using System.Linq;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.RichText.Docx;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed class RichTextThemeManagerPartManager : ThemeManagerPartManager
	{
		#region Constructor

		private RichTextThemeManagerPartManager()
		{
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/themeManager", LoadThemeManagerElement, true);
		} 

		#endregion //Constructor

		public override void OnUnknownStructureLoaded(OfficeOpenXml.Core.UnknownStructure unknownStructure)
		{
			var unknownStructureIsSupportedAttribute = unknownStructure.RootElement.Attributes.FirstOrDefault(v => v.AttributeName.GetStrictQualifiedName(this.DocumentManager) == "http://schemas.synetors.com/officeExtensions/isSupported");

			if (unknownStructureIsSupportedAttribute.Value == null || ST_OnOff.ParseBool(unknownStructureIsSupportedAttribute.Value) == false)
				this.DocumentManager.OnUnsupportedContentDetected();
		}

		/// <summary>
		/// The context argument is not read here; the current element is ended after
		/// WriteThemeManagerElement, and then the theme part's creation work item is returned for
		/// the caller to run.
		/// </summary>
		protected override WorkItem SaveCore(object context)
		{
			DrawingMLMain.WriteThemeManagerElement(this);
			this.XmlWriteManager.WriteEndElement();

			return this.DocumentManager.CreatePart(RichTextThemePartManager.ThemeManagerInstance);
		}

		#region LoadThemeManagerElement
		private static void LoadThemeManagerElement(OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
		}

		#endregion //LoadThemeManagerElement

		#region Properties
		public IRichTextWordDocumentManager WordDocumentManager { get { return GetWordDocumentManager(this); } }
		#endregion //Properties

		#region Private/Internal Methods
		/// <summary>
		/// The cast is unchecked, so this manager must only be used under a document manager that
		/// implements IRichTextWordDocumentManager.
		/// </summary>
		private static IRichTextWordDocumentManager GetWordDocumentManager(OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
			return (IRichTextWordDocumentManager)partManager.DocumentManager;
		}

		#endregion //Private/Internal Methods

		#region Fields

		/// <summary>
		/// Gets the RichTextThemeManagerPartManager singleton
		/// </summary>
		public static readonly RichTextThemeManagerPartManager Instance = new RichTextThemeManagerPartManager();

		#endregion //Fields
	}
}
