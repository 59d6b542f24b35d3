/*
 * Reads and writes the WordprocessingML numbering part for rich-text documents. The constructor
 * registers one load callback per numbering element name, and each callback fills the nearest
 * matching object on the part manager's context stack: a ListTemplateWrapper for abstractNum, a
 * ListWrapper for num, a ListLevelDefinition for lvl and a ListLevelOverride for lvlOverride.
 * Because of this, parent objects must be pushed before their children are read. Templates and
 * lists are cached in the document manager by their numeric ids, and num resolves its
 * abstractNumId through that cache, so an abstractNum has to be loaded before the num that names
 * it. Saving writes every cached template and then every list, and each Write...Element call is
 * closed by a matching WriteEndElement.
 */
using System;
using System.Linq;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal sealed partial class RichTextNumberingPartManager : NumberingPartManager
    {
        /// <summary>
        /// Qualified name of an extra attribute on num that carries the list's string Id whenever
        /// that Id differs from the numeric numId. LoadNumElement matches it against each
        /// attribute's strict qualified name, and SaveList writes it.
        /// </summary>
        private const string ListIdAttributeName = "http://schemas.docsvendor.example/officeExtensions/listId";

        /// <summary>
        /// The single shared instance; the private constructor means the callbacks below are
        /// registered once.
        /// </summary>
        public static readonly RichTextNumberingPartManager Instance = new RichTextNumberingPartManager();

        /// <summary>
        /// Each registration keys a static handler by the namespace-qualified element name, so the
        /// reader dispatches to it whenever that element is loaded.
        /// </summary>
        private RichTextNumberingPartManager()
        {
            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/abstractNum",
                LoadAbstractNumElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/abstractNumId",
                LoadAbstractNumIdElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/isLgl",
                LoadIsLglElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/lvl",
                LoadLvlElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlJc",
                LoadLvlJcElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlOverride",
                LoadLvlOverrideElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlRestart",
                LoadLvlRestartElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlText",
                LoadLvlTextElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/multiLevelType",
                LoadMultiLevelTypeElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/num",
                LoadNumElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/numbering",
                LoadNumberingElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/numFmt",
                LoadNumFmtElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/numStyleLink",
                LoadNumStyleLinkElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/pStyle",
                LoadPStyleElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/start",
                LoadStartElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/startOverride",
                LoadStartOverrideElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/styleLink",
                LoadStyleLinkElement, true);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/wordprocessingml/main/suff",
                LoadSuffElement, true);

            // Adds the shared paragraph- and run-property load callbacks from
            // RichTextCommonPartHelpers, so pPr and rPr content in this part is read by the same
            // helpers.
            RichTextCommonPartHelpers.RegisterPPrLoadCallbacks(this);

            RichTextCommonPartHelpers.RegisterRPrLoadCallbacks(this);
        }

        /// <summary>
        /// Writes the numbering root, then all list templates (abstractNum) and then all lists
        /// (num), in that order. The final WriteEndElement closes the numbering element opened by
        /// WriteNumberingElement.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            WordProcessingMLMain.WriteNumberingElement(this);

            foreach (ListTemplateWrapper listTemplateWrapper in WordDocumentManager.ListTemplateWrappers)
                SaveListTemplate(listTemplateWrapper);

            foreach (ListWrapper listWrapper in WordDocumentManager.ListWrappers)
                SaveList(listWrapper);

            this.XmlWriteManager
                .WriteEndElement();

            return null;
        }

        /// <summary>
        /// Maps a numFmt value to a NumberFormat and returns null for none, for any value without a
        /// case, and for custom when no format string was read. For example, a level whose numFmt
        /// is none keeps a null NumberFormat, and SaveLevelDefinition then writes no numFmt for it.
        /// </summary>
        private static NumberFormat ParseNumberFormatValues(ST_NumberFormat val, string format)
        {
            switch (val)
            {
                case ST_NumberFormat.none:
                    return null;

                case ST_NumberFormat.bullet:
                    return NumberFormat.Bullet;

                // A custom format carries its own text in the format attribute, which becomes the
                // NumberFormat's content.
                case ST_NumberFormat.custom:
                    if (format == null)
                        return null;

                    return new NumberFormat(format);

                case ST_NumberFormat.@decimal:
                    return NumberFormat.Decimal;

                case ST_NumberFormat.decimalEnclosedFullstop:
                    return NumberFormat.DecimalEnclosedFullstop;

                case ST_NumberFormat.decimalEnclosedParen:
                    return NumberFormat.DecimalEnclosedParen;

                case ST_NumberFormat.upperRoman:
                    return NumberFormat.UpperRoman;

                case ST_NumberFormat.lowerRoman:
                    return NumberFormat.LowerRoman;

                case ST_NumberFormat.upperLetter:
                    return NumberFormat.UpperLetter;

                case ST_NumberFormat.lowerLetter:
                    return NumberFormat.LowerLetter;

                case ST_NumberFormat.ordinal:
                    return NumberFormat.Ordinal;

                case ST_NumberFormat.cardinalText:
                    return NumberFormat.CardinalText;

                case ST_NumberFormat.ordinalText:
                    return NumberFormat.OrdinalText;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates an empty template, caches it under the file's abstractNumId, and pushes it so
        /// that the lvl, styleLink and numStyleLink callbacks for its children can find it on the
        /// stack.
        /// </summary>
        private static void LoadAbstractNumElement(XmlPartManagerBase partManager)
        {
            RichTextWordDocumentManager docMgr = GetWordDocumentManager(partManager);

            ST_DecimalNumber abstractNumId;
            WordProcessingMLMain.ReadAbstractNumElement(partManager, out abstractNumId);

            ListTemplateWrapper listTemplateWrapper = new ListTemplateWrapper(new ListTemplate());
            docMgr.CacheListTemplate(listTemplateWrapper, (int)abstractNumId);

            partManager.ContextStack.Push(listTemplateWrapper);
        }

        /// <summary>
        /// Runs inside num. It links the list to the cached template with the same abstractNumId
        /// and decides how the list refers to that template. With a styleLink, the list only gets a
        /// ListStyleId and is not added to the document. With a numStyleLink, it gets that style id
        /// and is added. Otherwise it takes the template itself and is added. Example: num 3
        /// pointing at abstractNum 7 that has numStyleLink "X" ends with ListStyleId "X" and is
        /// added to DocumentRootNode.Lists.
        /// </summary>
        private static void LoadAbstractNumIdElement(XmlPartManagerBase partManager)
        {
            ListWrapper listWrapper = partManager.ContextStack.Get<ListWrapper>();

            if (listWrapper == null)
                return;

            ST_DecimalNumber abstractNumId;
            WordProcessingMLMain.ReadAbstractNumIdElement(partManager, out abstractNumId);

            RichTextWordDocumentManager docMgr = GetWordDocumentManager(partManager);
            // The lookup only succeeds if the abstractNum with this id was loaded earlier, because
            // templates are cached as they are read.
            ListTemplateWrapper listTemplateWrapper = docMgr.GetListTemplateWrapper((int)abstractNumId);
            listWrapper.ListTemplateWrapper = listTemplateWrapper;

            // An unknown id leaves ListTemplateWrapper null, and the list is never added to the
            // document's Lists.
            if (listTemplateWrapper == null)
                return;

            // StyleLink and NumStyleLink were set by the template's own child callbacks, so the
            // abstractNum must have been read completely before this point.
            if (listTemplateWrapper.StyleLink != null)
            {
                listWrapper.List.ListStyleId = listTemplateWrapper.StyleLink;
                return;
            }

            if (listTemplateWrapper.NumStyleLink != null)
                listWrapper.List.ListStyleId = listTemplateWrapper.NumStyleLink;
            else
                listWrapper.List.Template = listTemplateWrapper.ListTemplate;

            docMgr.DocumentRootNode.Lists.Add(listWrapper.List);
        }

        /// <summary>
        /// Ignored unless a level definition is on the stack.
        /// </summary>
        private static void LoadIsLglElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (levelDefinition == null)
                return;

            bool isLgl;
            WordProcessingMLMain.ReadIsLglElement(partManager, out isLgl);

            levelDefinition.UseLegalNumberFormat = isLgl;
        }

        /// <summary>
        /// Pushes the new level definition first, so that its children (start, numFmt, lvlText and
        /// the others) attach to it. It is then attached to the enclosing abstractNum template if
        /// one is on the stack, and otherwise to the enclosing lvlOverride. When both are present,
        /// the template wins. The tplc and tentative values are read but not kept.
        /// </summary>
        private static void LoadLvlElement(XmlPartManagerBase partManager)
        {
            ST_DecimalNumber ilvl;
            ST_LongHexNumber? tplc;
            bool? tentative;
            WordProcessingMLMain.ReadLvlElement(partManager, out ilvl, out tplc, out tentative);

            ListLevelDefinition listLevelDefinition = new ListLevelDefinition();
            listLevelDefinition.Level = (int)ilvl;
            partManager.ContextStack.Push(listLevelDefinition);

            ListTemplateWrapper listTemplateWrapper = partManager.ContextStack.Get<ListTemplateWrapper>();

            if (listTemplateWrapper != null)
            {
                listTemplateWrapper.ListTemplate.LevelDefinitions.Add(listLevelDefinition);
                return;
            }

            ListLevelOverride listLevelOverride = partManager.ContextStack.Get<ListLevelOverride>();

            if (listLevelOverride != null)
                listLevelOverride.LevelDefinition = listLevelDefinition;
        }

        /// <summary>
        /// The ST_Jc value is converted with DocXUtilities; only level definitions take it.
        /// </summary>
        private static void LoadLvlJcElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition listLevelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (listLevelDefinition == null)
                return;

            ST_Jc val;
            WordProcessingMLMain.ReadLvlJcElement(partManager, out val);

            listLevelDefinition.NumberAlignment = DocXUtilities.ToNumberAlignment(val);
        }

        /// <summary>
        /// Only counts inside num. It pushes the override so that a nested startOverride or lvl can
        /// fill it, and appends it to the list's LevelOverrides in file order.
        /// </summary>
        private static void LoadLvlOverrideElement(XmlPartManagerBase partManager)
        {
            ListWrapper listWrapper = partManager.ContextStack.Get<ListWrapper>();

            if (listWrapper == null)
                return;

            ST_DecimalNumber ilvl;
            WordProcessingMLMain.ReadLvlOverrideElement(partManager, out ilvl);

            ListLevelOverride listLevelOverride = new ListLevelOverride();
            listLevelOverride.Level = (int)ilvl;
            partManager.ContextStack.Push(listLevelOverride);

            listWrapper.List.LevelOverrides.Add(listLevelOverride);
        }

        private static void LoadLvlRestartElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition listLevelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (listLevelDefinition == null)
                return;

            ST_DecimalNumber val;
            WordProcessingMLMain.ReadLvlRestartElement(partManager, out val);

            // lvlRestart is one-based in the file, but RestartAtLevel is held zero-based. For
            // example, val 2 is stored as 1, and SaveLevelDefinition adds the 1 back when writing.
            listLevelDefinition.RestartAtLevel = (int)val - 1;
        }

        private static void LoadLvlTextElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition listLevelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (listLevelDefinition == null)
                return;

            string val;
            WordProcessingMLMain.ReadLvlTextElement(partManager, out val);

            listLevelDefinition.LevelText = val;
        }

        /// <summary>
        /// Takes no data from multiLevelType; on save, the value written comes from
        /// ListTemplate.ListType.
        /// </summary>
        private static void LoadMultiLevelTypeElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// The numbering root carries nothing to read; its children are handled by their own
        /// callbacks.
        /// </summary>
        private static void LoadNumberingElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Creates the list for a num element, pushes it for the abstractNumId and lvlOverride
        /// children, and caches it under numId. The list Id comes from the extra list-id attribute
        /// when present and from numId otherwise, so a num with numId 5 and no such attribute gets
        /// Id "5".
        /// </summary>
        private static void LoadNumElement(XmlPartManagerBase partManager)
        {
            RichTextWordDocumentManager documentManager = GetWordDocumentManager(partManager);
            ST_DecimalNumber numId;
            WordProcessingMLMain.ReadNumElement(partManager, out numId);

            // FirstOrDefault yields a default attribute when none matches, and its IsEmpty flag is
            // what selects the numId fallback below.
            var attribute = partManager.XmlReadManager.CurrentElementAttributes
                .FirstOrDefault(a => a.AttributeName.GetStrictQualifiedName(documentManager) == ListIdAttributeName);

            ListWrapper listWrapper = ListWrapper.CreateForLoading(
                new RichTextList { Id = attribute.IsEmpty ? numId.ToString() : attribute.Value });

            partManager.ContextStack.Push(listWrapper);
            documentManager.CacheList(listWrapper, (int)numId);
        }

        /// <summary>
        /// Leaves NumberFormat null for formats that ParseNumberFormatValues does not map.
        /// </summary>
        private static void LoadNumFmtElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition listLevelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (listLevelDefinition == null)
                return;

            ST_NumberFormat val;
            string format;
            WordProcessingMLMain.ReadNumFmtElement(partManager, out val, out format);

            listLevelDefinition.NumberFormat = ParseNumberFormatValues(val, format);
        }

        /// <summary>
        /// Stored on the template wrapper and consulted later by LoadAbstractNumIdElement when a
        /// num refers to this template.
        /// </summary>
        private static void LoadNumStyleLinkElement(XmlPartManagerBase partManager)
        {
            ListTemplateWrapper listTemplateWrapper = partManager.ContextStack.Get<ListTemplateWrapper>();

            if (listTemplateWrapper == null)
                return;

            string styleLink;
            WordProcessingMLMain.ReadNumStyleLinkElement(partManager, out styleLink);

            listTemplateWrapper.NumStyleLink = styleLink;
        }

        /// <summary>
        /// The paragraph style id is kept on the level and written back inside pPr by
        /// SaveLevelDefinition.
        /// </summary>
        private static void LoadPStyleElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition listLevelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (listLevelDefinition == null)
                return;

            string pStyle;
            WordProcessingMLMain.ReadPStyleElement(partManager, out pStyle);

            listLevelDefinition.ParagraphStyleId = pStyle;
        }

        /// <summary>
        /// Start is written back by SaveLevelDefinition, which falls back to 1 when it is null.
        /// </summary>
        private static void LoadStartElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition listLevelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (listLevelDefinition == null)
                return;

            ST_DecimalNumber val;
            WordProcessingMLMain.ReadStartElement(partManager, out val);

            listLevelDefinition.Start = (int)val;
        }

        /// <summary>
        /// Only applies inside a level override; a startOverride anywhere else is skipped.
        /// </summary>
        private static void LoadStartOverrideElement(XmlPartManagerBase partManager)
        {
            ListLevelOverride listLevelOverride = partManager.ContextStack.Get<ListLevelOverride>();

            if (listLevelOverride == null)
                return;

            ST_DecimalNumber startOverride;
            WordProcessingMLMain.ReadStartOverrideElement(partManager, out startOverride);

            listLevelOverride.StartOverride = (int)startOverride;
        }

        /// <summary>
        /// A styleLink makes lists that use this template refer to it by style id only, and they
        /// are not added to the document's Lists.
        /// </summary>
        private static void LoadStyleLinkElement(XmlPartManagerBase partManager)
        {
            ListTemplateWrapper listTemplateWrapper = partManager.ContextStack.Get<ListTemplateWrapper>();

            if (listTemplateWrapper == null)
                return;

            string styleLink;
            WordProcessingMLMain.ReadStyleLinkElement(partManager, out styleLink);

            listTemplateWrapper.StyleLink = styleLink;
        }

        /// <summary>
        /// The suffix is converted from ST_LevelSuffix with DocXUtilities.
        /// </summary>
        private static void LoadSuffElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition listLevelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();

            if (listLevelDefinition == null)
                return;

            ST_LevelSuffix val;
            WordProcessingMLMain.ReadSuffElement(partManager, out val);

            listLevelDefinition.NumberSuffix = DocXUtilities.ToNumberSuffix(val);
        }

        /// <summary>
        /// Writes one lvl element and does nothing for a null definition. The level argument
        /// replaces levelDefinition.Level, which SaveLevelOverride uses so the written ilvl matches
        /// the override. start is always written, defaulting to 1. Every other child is written
        /// only when its value is set, and each is closed right after it is opened so that the
        /// final WriteEndElement closes lvl itself.
        /// </summary>
        private void SaveLevelDefinition(ListLevelDefinition levelDefinition, int? level = null)
        {
            if (levelDefinition == null)
                return;

            WordProcessingMLMain.WriteLvlElement(this, (ST_DecimalNumber)(level ?? levelDefinition.Level), null, null);

            // <w:start w:val="(num)" />
            WordProcessingMLMain.WriteStartElement(this, (ST_DecimalNumber)(levelDefinition.Start ?? 1));
            this.XmlWriteManager
                .WriteEndElement();

            // <w:numFmt w:val="(NumberFormat)" />
            if (levelDefinition.NumberFormat != null)
            {
                ST_NumberFormat standardListFormat;
                string format2;
                GetNumberFormatValues(levelDefinition.NumberFormat, out standardListFormat, out format2);

                WordProcessingMLMain.WriteNumFmtElement(this, standardListFormat, format2);
                this.XmlWriteManager
                    .WriteEndElement();
            }

            // <w:lvlRestart w:val="(restart)" />
            if (levelDefinition.RestartAtLevel != null)
            {
                // Turns the zero-based RestartAtLevel back into the one-based file value, so a
                // stored 0 is written as 1.
                WordProcessingMLMain.WriteLvlRestartElement(this, (ST_DecimalNumber)(levelDefinition.RestartAtLevel.Value + 1));
                this.XmlWriteManager
                    .WriteEndElement();
            }

            // <w:isLgl w:val="..." />
            if (levelDefinition.UseLegalNumberFormat != null)
            {
                WordProcessingMLMain.WriteIsLglElement(this, levelDefinition.UseLegalNumberFormat.Value);
                this.XmlWriteManager
                    .WriteEndElement();
            }

            // <w:suff w:val="(Suffix)" />
            if (levelDefinition.NumberSuffix != null)
            {
                WordProcessingMLMain.WriteSuffElement(this, DocXUtilities.ToST_LevelSuffix(levelDefinition.NumberSuffix.Value));
                this.XmlWriteManager.WriteEndElement();
            }

            // <w:lvlText w:val="(format)" />
            if (levelDefinition.LevelText != null)
            {
                WordProcessingMLMain.WriteLvlTextElement(this, levelDefinition.LevelText);
                this.XmlWriteManager
                    .WriteEndElement();
            }

            // <w:lvlJc w:val="..." />
            if (levelDefinition.NumberAlignment != null)
            {
                WordProcessingMLMain.WriteLvlJcElement(this, DocXUtilities.ToST_Jc(levelDefinition.NumberAlignment.Value));
                this.XmlWriteManager
                    .WriteEndElement();
            }

            // organize our paragraph settings into the pPr tag, including pStyle and indentation settings
            RichTextCommonPartHelpers.SaveParagraphSettings(this, levelDefinition.ParagraphSettings, levelDefinition.ParagraphStyleId, (CharacterSettings)null, true);

            // NumberSettings holds the run properties for the number text, written after pPr and
            // inside lvl.
            RichTextCommonPartHelpers.SaveCharacterSettings(this, levelDefinition.NumberSettings, null);

            // Closes the lvl element opened by WriteLvlElement.
            this.XmlWriteManager
                .WriteEndElement();
        }

        /// <summary>
        /// Writes lvlOverride with an optional startOverride and an optional nested lvl. The nested
        /// lvl is given the override's Level, so its ilvl matches the override's level whatever the
        /// definition's own Level is.
        /// </summary>
        private void SaveLevelOverride(ListLevelOverride listLevelOverride)
        {
            WordProcessingMLMain.WriteLvlOverrideElement(this, (ST_DecimalNumber)listLevelOverride.Level);

            // <w:startOverride w:val="(num)" />
            if (listLevelOverride.StartOverride != null)
            {
                WordProcessingMLMain.WriteStartOverrideElement(this, (ST_DecimalNumber)listLevelOverride.StartOverride.Value);
                this.XmlWriteManager
                    .WriteEndElement();
            }

            // save level definition
            SaveLevelDefinition(listLevelOverride.LevelDefinition, listLevelOverride.Level);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one num element. The list-id attribute is written only when Id is not the decimal
        /// text of NumId: Id "5" with NumId 5 omits it, while Id "5" with NumId 6, or Id "a1",
        /// writes it. On load, a missing attribute makes Id the numId text again.
        /// </summary>
        private void SaveList(ListWrapper listWrapper)
        {
            WordProcessingMLMain.WriteNumElement(this, (ST_DecimalNumber)listWrapper.NumId);

            if (listWrapper.List.Id != null)
            {
                int id;

                // The attribute is written before any child element, because after WriteNumElement
                // the num start tag is still open.
                if (!int.TryParse(listWrapper.List.Id, out id) || (id != listWrapper.NumId))
                    this.XmlWriteManager.WriteAttribute(ListIdAttributeName, listWrapper.List.Id);
            }

            // Reads AbstractNumId from the list's template wrapper, so the list needs a non-null
            // ListTemplateWrapper here.
            WordProcessingMLMain.WriteAbstractNumIdElement(this, (ST_DecimalNumber)listWrapper.ListTemplateWrapper.AbstractNumId);
                
            this.XmlWriteManager
                .WriteEndElement();

            // Level overrides follow abstractNumId inside num, each written by SaveLevelOverride.
            Utilities.ForEach(listWrapper.List.LevelOverrides, SaveLevelOverride);

            // Closes the num element.
            this.XmlWriteManager
                .WriteEndElement();
        }

        /// <summary>
        /// Writes one abstractNum in this order: multiLevelType, then the optional styleLink and
        /// numStyleLink, then each level definition, then the closing tag. Each child is closed
        /// right after it is written.
        /// </summary>
        private void SaveListTemplate(ListTemplateWrapper listTemplateWrapper)
        {
            WordProcessingMLMain.WriteAbstractNumElement(this, (ST_DecimalNumber)listTemplateWrapper.AbstractNumId);

            // save multi level type
            WordProcessingMLMain.WriteMultiLevelTypeElement(this, DocXUtilities.ToST_MultiLevelType(listTemplateWrapper.ListTemplate.ListType));
            this.XmlWriteManager.WriteEndElement();
            
            if (listTemplateWrapper.StyleLink != null)
            {
                WordProcessingMLMain.WriteStyleLinkElement(this, listTemplateWrapper.StyleLink);
                this.XmlWriteManager.WriteEndElement();
            }

            if (listTemplateWrapper.NumStyleLink != null)
            {
                WordProcessingMLMain.WriteNumStyleLinkElement(this, listTemplateWrapper.NumStyleLink);
                this.XmlWriteManager.WriteEndElement();
            }

            foreach (ListLevelDefinition levelDefinition in listTemplateWrapper.ListTemplate.LevelDefinitions)
                SaveLevelDefinition(levelDefinition);

            this.XmlWriteManager
                .WriteEndElement();
        }

        /// <summary>
        /// Casts the owning DocumentManager, so a manager of any other type throws
        /// InvalidCastException.
        /// </summary>
        public RichTextWordDocumentManager WordDocumentManager => GetWordDocumentManager(this);

        private static RichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
        {
            return (RichTextWordDocumentManager)partManager.DocumentManager;
        }
    }
}
