/*
 * Reads and writes the settings part of a rich-text Word package, mapping the default tab stop and
 * the theme font languages to and from a DocumentSettings object. On load, the callbacks
 * registered in the constructor run as elements are read. The settings callback pushes the root's
 * settings onto the context stack, and the child callbacks take that object from the stack to fill
 * it. On save, SaveCore writes the settings element and its children, closing each element it
 * opens.
 */
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.Word.Fields;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed class RichTextSettingsPartManager : SettingsPartManager
	{
		
		/// <summary>
		/// Shared instance; the constructor is private, so the callbacks are registered only here.
		/// </summary>
		public static readonly RichTextSettingsPartManager Instance = new RichTextSettingsPartManager();
		private RichTextSettingsPartManager()
		{
			base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/defaultTabStop", LoadDefaultTabStopElement, true);
			base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/settings", LoadSettingsElement, true);
			base.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/themeFontLang", LoadThemeFontLangElement, true);
		}

		
		/// <summary>
		/// Returns null both when the context is not DocumentSettings, in which case nothing is
		/// written, and after writing.
		/// </summary>
		protected override Synetors.Documents.Core.WorkItem SaveCore(object context)
		{
			Synetors.Documents.RichText.DocumentSettings settings = context as Synetors.Documents.RichText.DocumentSettings;

			if (settings == null)
				return null;

			WordProcessingMLMain.WriteSettingsElement(this);

			WordProcessingMLMain.WriteDefaultTabStopElement(this, DocXUtilities.ToST_TwipsMeasure(settings.DefaultTabStop));
			// Closes defaultTabStop so that themeFontLang is written as its sibling, not nested
			// inside it.
			this.XmlWriteManager.WriteEndElement();

			if (null != settings.ThemeFontLanguageSettings)
			{
				WordProcessingMLMain.WriteThemeFontLangElement(this, settings.ThemeFontLanguageSettings.Language, settings.ThemeFontLanguageSettings.EastAsia, settings.ThemeFontLanguageSettings.ComplexScript);
				this.XmlWriteManager.WriteEndElement();
			}

			// Closes the settings element opened by WriteSettingsElement.
			this.XmlWriteManager.WriteEndElement();

			return null;
		}

		private static void LoadDefaultTabStopElement(XmlPartManagerBase partManager)
		{
			Synetors.Documents.RichText.DocumentSettings settings = partManager.ContextStack.Get<Synetors.Documents.RichText.DocumentSettings>();
			if (settings == null)
				return;

			Synetors.Documents.OfficeOpenXml.Core.ST_TwipsMeasure defaultTabStop;

			WordProcessingMLMain.ReadDefaultTabStopElement(partManager, out defaultTabStop);

			settings.DefaultTabStop = DocXUtilities.ToExtent(defaultTabStop);
		}
		
		private static void LoadSettingsElement(XmlPartManagerBase partManager)
		{
			DocumentRootNode root = RichTextSettingsPartManager.GetWordDocumentManager(partManager).DocumentRootNode;
			// Reuses existing settings rather than replacing them, so values already set on the
			// root are kept.
			if (null == root.Settings)
				root.Settings = new Synetors.Documents.RichText.DocumentSettings();

			// Child callbacks find the settings only through this push; without it they return
			// without reading anything.
			partManager.ContextStack.Push(root.Settings);
		}
		
		private static void LoadThemeFontLangElement(XmlPartManagerBase partManager)
		{
			Synetors.Documents.RichText.DocumentSettings settings = partManager.ContextStack.Get<Synetors.Documents.RichText.DocumentSettings>();
			if (settings == null)
				return;

			string lang, eastAsia, bidi;

			WordProcessingMLMain.ReadThemeFontLangElement(partManager, out lang, out eastAsia, out bidi);

			settings.ThemeFontLanguageSettings = new Synetors.Documents.RichText.LanguageSettings()
			{
				Language = lang,
				EastAsia = eastAsia,
				ComplexScript = bidi,
			};
		}
		
		public IRichTextWordDocumentManager WordDocumentManager { get { return GetWordDocumentManager(this); } }
		
		private static IRichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
		{
			// The cast throws if the document manager does not implement
			// IRichTextWordDocumentManager.
			return (IRichTextWordDocumentManager)partManager.DocumentManager;
		}
	}
}
