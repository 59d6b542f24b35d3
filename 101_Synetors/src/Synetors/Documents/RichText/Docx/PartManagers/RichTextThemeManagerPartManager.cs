/*
 * Part manager for the theme manager part of rich text documents, used through the single static
 * Instance. It registers a themeManager element handler that does nothing. It reports unknown
 * structures as unsupported unless their isSupported attribute parses as on. When saving, it
 * writes and closes the theme manager element, then creates the theme part through
 * RichTextThemePartManager.ThemeManagerInstance.
 */
using System.Linq;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal sealed class RichTextThemeManagerPartManager : ThemeManagerPartManager
    {
        private RichTextThemeManagerPartManager()
        {
            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/drawingml/main/themeManager",
                LoadThemeManagerElement);
        }

        public static readonly RichTextThemeManagerPartManager Instance = new RichTextThemeManagerPartManager();

        /// <summary>
        /// Casts on every access and throws InvalidCastException if the document manager does not
        /// implement IRichTextWordDocumentManager.
        /// </summary>
        public IRichTextWordDocumentManager WordDocumentManager { get { return GetWordDocumentManager(this); } }

        private static IRichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
        {
            return (IRichTextWordDocumentManager)partManager.DocumentManager;
        }

        public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
        {
            AttributeValue v = unknownStructure.RootElement.Attributes.FirstOrDefault(
                    v2 => v2.AttributeName.GetStrictQualifiedName(this.DocumentManager) == "http://schemas.synetors.com/officeExtensions/isSupported");

            // A null value, or one ST_OnOff parses as false, reports unsupported content.
            if (v.Value == null || !(bool)ST_OnOff.Parse(v.Value))
            {
                this.DocumentManager.OnUnsupportedContentDetected();
            }
        }

        protected override Core.WorkItem SaveCore(object context)
        {
            NamespaceDefinitions.DrawingMLMain.WriteThemeManagerElement(this);

            // The element is closed before the theme part is created.
            this.XmlWriteManager.WriteEndElement();

            OfficeDocumentManager document = this.DocumentManager;
            // Returns the work item for the new theme part, created without a context or
            // relationship type.
            return document.CreatePart(
                RichTextThemePartManager.ThemeManagerInstance,
                context: null,
                relationshipType: null);
        }

        /// <summary>
        /// Registered in the constructor but has an empty body, so loading the element has no
        /// effect here.
        /// </summary>
        private static void LoadThemeManagerElement(XmlPartManagerBase partManager)
        {

        }
    }
}
