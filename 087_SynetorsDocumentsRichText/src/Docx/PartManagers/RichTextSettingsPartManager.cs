/*
 * Reads and writes the WordprocessingML settings part for the rich-text document model. On load,
 * callbacks keyed by element name fire as elements are read. The settings element makes sure the
 * document root has a DocumentSettings and pushes it onto the context stack. The defaultTabStop
 * and themeFontLang loaders then take that object from the stack and fill it in. On save, the
 * DocumentSettings passed as context is written as a settings element holding defaultTabStop and,
 * when present, themeFontLang.
 */
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal sealed class RichTextSettingsPartManager : SettingsPartManager
    {
        #region Singleton

        public static readonly RichTextSettingsPartManager Instance = new RichTextSettingsPartManager();

        /// <summary>
        /// The child loaders depend on the settings callback having pushed a DocumentSettings
        /// first; without one on the stack they return without reading anything.
        /// </summary>
        private RichTextSettingsPartManager()
        {
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/defaultTabStop", LoadDefaultTabStopElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/settings", LoadSettingsElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/themeFontLang", LoadThemeFontLangElement);
        }

        #endregion Singleton

        #region Overrides

        /// <summary>
        /// Returns null on every path; a context that is null or not a DocumentSettings writes
        /// nothing at all.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            var documentSettings = context as DocumentSettings;
            if (documentSettings == null)
                return null;

            WordProcessingMLMain.WriteSettingsElement(this);

            // The Extent value is converted to a twips measure here, and DocXUtilities.ToExtent
            // reverses it on load.
            WordProcessingMLMain.WriteDefaultTabStopElement(this, DocXUtilities.ToST_TwipsMeasure(documentSettings.DefaultTabStop));

            // Closes only defaultTabStop; the settings element stays open so themeFontLang becomes
            // its sibling, and the last WriteEndElement closes settings.
            this.XmlWriteManager.WriteEndElement();

            if (documentSettings.ThemeFontLanguageSettings != null)
            {
                WordProcessingMLMain.WriteThemeFontLangElement(this, documentSettings.ThemeFontLanguageSettings.Language, documentSettings.ThemeFontLanguageSettings.EastAsia, documentSettings.ThemeFontLanguageSettings.ComplexScript);

                this.XmlWriteManager.WriteEndElement();
            }

            this.XmlWriteManager.WriteEndElement();

            return null;
        }

        #endregion Overrides

        #region Private methods

        #region Loaders

        private static void LoadDefaultTabStopElement(XmlPartManagerBase partManager)
        {
            var documentSettings = partManager.ContextStack.Get<DocumentSettings>();
            if (documentSettings == null)
                return;

            ST_TwipsMeasure defaultTabStop;
            WordProcessingMLMain.ReadDefaultTabStopElement(partManager, out defaultTabStop);
            documentSettings.DefaultTabStop = DocXUtilities.ToExtent(defaultTabStop);
        }

        private static void LoadSettingsElement(XmlPartManagerBase partManager)
        {
            var documentManager = GetWordDocumentManager(partManager);

            var rootNode = documentManager.DocumentRootNode;
            // An existing settings object is kept and filled in rather than replaced.
            if (rootNode.Settings == null)
                rootNode.Settings = new DocumentSettings();

            // Pushed so the later child callbacks can find it with ContextStack.Get.
            partManager.ContextStack.Push(rootNode.Settings);
        }

        private static void LoadThemeFontLangElement(XmlPartManagerBase partManager)
        {
            var documentSettings = partManager.ContextStack.Get<DocumentSettings>();
            if (documentSettings == null)
                return;

            string language;
            string eastAsia;
            string complexScript;

            WordProcessingMLMain.ReadThemeFontLangElement(partManager, out language, out eastAsia, out complexScript);

            // Replaces any earlier language settings as a whole instead of merging fields.
            documentSettings.ThemeFontLanguageSettings = new LanguageSettings
            {
                Language = language,
                EastAsia = eastAsia,
                ComplexScript = complexScript
            };
        }

        #endregion Loaders

        public IRichTextWordDocumentManager WordDocumentManager
        {
            get
            {
                return GetWordDocumentManager(this);
            }
        }

        private static IRichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
        {
            // The explicit cast throws InvalidCastException if the document manager is some other
            // non-null type.
            return (IRichTextWordDocumentManager)partManager.DocumentManager;
        }

        #endregion Private methods
    }
}
