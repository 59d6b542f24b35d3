/*
 * Reads and writes the WordprocessingML numbering part, turning abstractNum and num elements into
 * rich-text list templates and lists and back again. The constructor maps element names to static
 * load callbacks. While a file is read, those callbacks push a ListTemplateWrapper, ListWrapper,
 * ListLevelOverride or ListLevelDefinition on the part manager's ContextStack, and callbacks for
 * nested elements find the nearest one with ContextStack.Get and fill it in. Templates and lists
 * are cached in the RichTextWordDocumentManager under their numeric ids, so a num can look up the
 * abstractNum it references. On save, SaveCore walks the document manager's template and list
 * wrappers and writes each one back through the save helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Synetors.Documents.OfficeOpenXml;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetML;
using Synetors.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.DrawingML;
using Synetors.Documents.Core.Text;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using Synetors.Documents.RichText;
using DOC = Synetors.Documents.OfficeOpenXml;
using Synetors.Documents.OfficeOpenXml;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.Core;
using Synetors.Documents.Core.OfficePropertySets;
using ListWrapper = Synetors.Documents.RichText.Serialization.ListWrapper;
using ListTemplateWrapper = Synetors.Documents.RichText.Serialization.ListTemplateWrapper;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.FontTable;

using Synetors.Documents.Word;

using Synetors.Documents.Core.CustomOfficeProperties;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    #region RichTextNumberingPartManager Class
    /// <summary>
    /// Part manager for the numbering part of a rich-text DOCX package, used through the shared
    /// Instance.
    /// </summary>
    internal sealed class RichTextNumberingPartManager : NumberingPartManager
    {
        #region Constructor
        /// <summary>
        /// Private so that the static Instance is the only object, and the callbacks are registered
        /// once for it.
        /// </summary>
        private RichTextNumberingPartManager()
            : base()
        {
            // Each registration ties one WordprocessingML element name to a static loader;
            // elements with no registration here or in the helpers below get no numbering-specific
            // handling.
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.AbstractNumElement.QualifiedNameInfo.QualifiedName, LoadAbstractNumElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.AbstractNumIdElement.QualifiedNameInfo.QualifiedName, LoadAbstractNumIdElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.IsLglElement.QualifiedNameInfo.QualifiedName, LoadIsLglElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.LvlElement.QualifiedNameInfo.QualifiedName, LoadLvlElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.LvlJcElement.QualifiedNameInfo.QualifiedName, LoadLvlJcElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.LvlOverrideElement.QualifiedNameInfo.QualifiedName, LoadLvlOverrideElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.LvlRestartElement.QualifiedNameInfo.QualifiedName, LoadLvlRestartElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.LvlTextElement.QualifiedNameInfo.QualifiedName, LoadLvlTextElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.MultiLevelTypeElement.QualifiedNameInfo.QualifiedName, LoadMultiLevelTypeElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.NumElement.QualifiedNameInfo.QualifiedName, LoadNumElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.NumberingElement.QualifiedNameInfo.QualifiedName, LoadNumberingElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.NumFmtElement.QualifiedNameInfo.QualifiedName, LoadNumFmtElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.NumStyleLinkElement.QualifiedNameInfo.QualifiedName, LoadNumStyleLinkElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.PStyleElement.QualifiedNameInfo.QualifiedName, LoadPStyleElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.StartElement.QualifiedNameInfo.QualifiedName, LoadStartElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.StartOverrideElement.QualifiedNameInfo.QualifiedName, LoadStartOverrideElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.StyleLinkElement.QualifiedNameInfo.QualifiedName, LoadStyleLinkElement);
            this.RegisterOnElementLoadedCallback(NamespaceDefinitions.WordProcessingMLMain.SuffElement.QualifiedNameInfo.QualifiedName, LoadSuffElement);

            // Paragraph and run property elements inside a w:lvl are handled by the shared
            // rich-text helpers rather than by this class.
            RichTextCommonPartHelpers.RegisterPPrLoadCallbacks(this);
            RichTextCommonPartHelpers.RegisterRPrLoadCallbacks(this);
        }

        #region Overrides of NumberingPartManagerBase

        /// <summary>
        /// Writes the whole numbering part: opens the root numbering element, writes every list
        /// template as abstractNum and every list as num, then closes the root. Each Write*Element
        /// call opens an element that stays open until the matching
        /// XmlWriteManager.WriteEndElement, so nesting is controlled entirely by where those end
        /// calls sit.
        /// </summary>
        protected override WorkItem SaveCore(Object context)
        {
            NamespaceDefinitions.WordProcessingMLMain.WriteNumberingElement(this);
            // Templates are written before lists, because the numbering schema puts every
            // abstractNum before any num, and each num points back to a template by its
            // AbstractNumId.
            foreach (ListTemplateWrapper listTemplateWrapper in this.WordDocumentManager.ListTemplateWrappers)
                this.SaveListTemplate(listTemplateWrapper);

            foreach (ListWrapper listWrapper in this.WordDocumentManager.ListWrappers)
                this.SaveList(listWrapper);
            
            this.XmlWriteManager.WriteEndElement();
            // No follow-up work item is produced for this part.
            return null;
        }

        /// <summary>
        /// Maps a file number format to the rich-text NumberFormat, returning null when there is
        /// nothing to map. Only Bullet, Custom, Decimal, the two enclosed decimals, the Roman and
        /// letter forms, Ordinal, CardinalText and OrdinalText produce a value. Because
        /// SaveLevelDefinition skips numFmt when NumberFormat is null, a level read with an
        /// unmapped format is saved with no numFmt element at all.
        /// </summary>
        private static NumberFormat ParseNumberFormatValues(ST_NumberFormat val, String format)
        {
            switch (val)
            {
                case ST_NumberFormat.None:
                    return null;
                case ST_NumberFormat.Bullet:
                    return NumberFormat.Bullet;
                // A custom format keeps the format string read from the same element; without that
                // string there is nothing to build from, so the result is null.
                case ST_NumberFormat.Custom:
                    if (format == null)
                        return null;
                    return new NumberFormat(format);
                case ST_NumberFormat.Decimal:
                    return NumberFormat.Decimal;
                case ST_NumberFormat.DecimalEnclosedFullstop:
                    return NumberFormat.DecimalEnclosedFullstop;
                case ST_NumberFormat.DecimalEnclosedParen:
                    return NumberFormat.DecimalEnclosedParen;
                case ST_NumberFormat.UpperRoman:
                    return NumberFormat.UpperRoman;
                case ST_NumberFormat.LowerRoman:
                    return NumberFormat.LowerRoman;
                case ST_NumberFormat.UpperLetter:
                    return NumberFormat.UpperLetter;
                case ST_NumberFormat.LowerLetter:
                    return NumberFormat.LowerLetter;
                case ST_NumberFormat.Ordinal:
                    return NumberFormat.Ordinal;
                case ST_NumberFormat.CardinalText:
                    return NumberFormat.CardinalText;
                case ST_NumberFormat.OrdinalText:
                    return NumberFormat.OrdinalText;

                // Every format listed here, and any value not named, falls through to null like
                // None.
                case ST_NumberFormat.Chicago:
                case ST_NumberFormat.ChineseCounting:
                case ST_NumberFormat.ChineseCountingThousand:
                case ST_NumberFormat.ChineseLegalSimplified:
                case ST_NumberFormat.Chosung:
                case ST_NumberFormat.Ideograph:
                case ST_NumberFormat.Ideograph_Traditional:
                case ST_NumberFormat.IdeographDigital:
                case ST_NumberFormat.IdeographEnclosedCircle:
                case ST_NumberFormat.IdeographLegalTraditional:
                case ST_NumberFormat.IdeographZodiac:
                case ST_NumberFormat.IdeographZodiacTraditional:
                case ST_NumberFormat.Iroha:
                case ST_NumberFormat.IrohaFullWidth:
                case ST_NumberFormat.JapaneseCounting:
                case ST_NumberFormat.JapaneseDigitalTenThousand:
                case ST_NumberFormat.JapaneseLegal:
                case ST_NumberFormat.Kanji:
                case ST_NumberFormat.KanjiTraditional:
                case ST_NumberFormat.KanjiTraditional3:
                case ST_NumberFormat.NumberInDash:
                case ST_NumberFormat.Ganada:
                case ST_NumberFormat.DecimalZero:
                case ST_NumberFormat.BahtText:
                case ST_NumberFormat.DollarText:
                case ST_NumberFormat.RussianLower:
                case ST_NumberFormat.RussianUpper:
                case ST_NumberFormat.KoreanCounting:
                case ST_NumberFormat.KoreanDigital:
                case ST_NumberFormat.KoreanDigital2:
                case ST_NumberFormat.KoreanLegal:
                case ST_NumberFormat.CharacterCount:
                case ST_NumberFormat.TaiwaneseCountingThousand:
                case ST_NumberFormat.TaiwaneseCountingThousend:
                case ST_NumberFormat.TaiwaneseDigital:
                case ST_NumberFormat.ArabicAbjad:
                case ST_NumberFormat.ArabicAlpha:
                case ST_NumberFormat.HebrewOne:
                case ST_NumberFormat.HebrewTwo:
                case ST_NumberFormat.HindiNumbers:
                case ST_NumberFormat.HindiConsonants:
                case ST_NumberFormat.HindiVowels:
                case ST_NumberFormat.ThaiCount:
                case ST_NumberFormat.ThaiLetters:
                case ST_NumberFormat.ThaiNumbers:
                case ST_NumberFormat.VietnameseCounting:
                case ST_NumberFormat.NumberInCircle:
                case ST_NumberFormat.RussianCardinalText:
                case ST_NumberFormat.PictureBullet:
                default:
                    return null;
            }
        }
        #endregion //Overrides of NumberingPartManagerBase
        #endregion //Constructor

        #region Methods

            #region Private Methods

                #region LoadNumberingElement method

        /// <summary>
        /// Runs for each abstractNum: creates an empty template and its wrapper, and caches the
        /// wrapper under the abstractNumId so a later abstractNumId lookup from a num can find it.
        /// The wrapper is pushed on the context stack so nested lvl, styleLink and numStyleLink
        /// callbacks can reach it.
        /// </summary>
        private static void LoadAbstractNumElement(XmlPartManagerBase partManager)
        {
            RichTextWordDocumentManager wordDocumentManager = (RichTextWordDocumentManager)partManager.DocumentManager;
            ST_DecimalNumber abstractNumId;
            NamespaceDefinitions.WordProcessingMLMain.ReadAbstractNumElement(partManager, out abstractNumId);
            ListTemplate listTemplate = new ListTemplate();
            ListTemplateWrapper listTemplateWrapper = new ListTemplateWrapper(listTemplate);
            wordDocumentManager.CacheListTemplate(listTemplateWrapper, (int)abstractNumId);
            partManager.ContextStack.Push(listTemplateWrapper);
        }

        /// <summary>
        /// Links a num to its template. It only acts inside a num, where LoadNumElement has pushed
        /// a ListWrapper, and it depends on the referenced abstractNum having been loaded and
        /// cached first.
        /// </summary>
        private static void LoadAbstractNumIdElement(XmlPartManagerBase partManager)
        {
            ListWrapper listWrapper = partManager.ContextStack.Get<ListWrapper>();
            if (listWrapper == null)
                return;

            ST_DecimalNumber numId;
            NamespaceDefinitions.WordProcessingMLMain.ReadAbstractNumIdElement(partManager, out numId);
            RichTextWordDocumentManager wordDocumentManager = GetWordDocumentManager(partManager);
            ListTemplateWrapper listTemplateWrapper = wordDocumentManager.GetListTemplateWrapper((int)numId);
            // The wrapper is assigned even when the lookup returned null; in that case the list is
            // not attached to the document.
            listWrapper.ListTemplateWrapper = listTemplateWrapper;
            if (listTemplateWrapper == null)
                return;

            // A style link wins over a num-style link, and only when neither is present does the
            // list hold the template directly. For example, a template with StyleLink "ListA"
            // gives the list ListStyleId "ListA" and leaves Template unset.
            if (listTemplateWrapper.StyleLink != null)
                listWrapper.List.ListStyleId = listTemplateWrapper.StyleLink;
            else if (listTemplateWrapper.NumStyleLink != null)
                listWrapper.List.ListStyleId = listTemplateWrapper.NumStyleLink;
            else
                listWrapper.List.Template = listTemplateWrapper.ListTemplate;

            // Only lists whose template was found are added to the document root's Lists
            // collection.
            wordDocumentManager.DocumentRootNode.Lists.Add(listWrapper.List);
        }

        /// <summary>
        /// Sets legal numbering on the current level; outside a level definition the element is
        /// ignored.
        /// </summary>
        private static void LoadIsLglElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            Boolean isLgl;
            NamespaceDefinitions.WordProcessingMLMain.ReadIsLglElement(partManager, out isLgl);
            levelDefinition.UseLegalNumberFormat = isLgl;
        }

        /// <summary>
        /// Creates a level definition from ilvl and pushes it for the level's child elements. tplc
        /// and tentative are read but not kept. The level is attached to the enclosing template if
        /// one is found on the context stack; otherwise it becomes the LevelDefinition of the
        /// enclosing level override. If neither is found, it is still pushed but not attached
        /// anywhere.
        /// </summary>
        private static void LoadLvlElement(XmlPartManagerBase partManager)
        {
            ST_DecimalNumber ilvl;
            ST_LongHexNumber? tplc;
            Boolean? tentative;
            NamespaceDefinitions.WordProcessingMLMain.ReadLvlElement(partManager, out ilvl, out tplc, out tentative);
            ListLevelDefinition levelDefinition = new ListLevelDefinition();
            levelDefinition.Level = (int)ilvl;
            partManager.ContextStack.Push(levelDefinition);
            ListTemplateWrapper listTemplateWrapper = partManager.ContextStack.Get<ListTemplateWrapper>();
            if (listTemplateWrapper != null)
                listTemplateWrapper.ListTemplate.LevelDefinitions.Add(levelDefinition);

            else
            {
                ListLevelOverride levelOverride = partManager.ContextStack.Get<ListLevelOverride>();
                if (levelOverride != null)
                    levelOverride.LevelDefinition = levelDefinition;
            }
        }

        /// <summary>
        /// Converts the file's justification value to the level's NumberAlignment.
        /// </summary>
        private static void LoadLvlJcElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            ST_Jc val;
            NamespaceDefinitions.WordProcessingMLMain.ReadLvlJcElement(partManager, out val);
            levelDefinition.NumberAlignment = val.ToNumberAlignment();
        }

        /// <summary>
        /// Runs for a lvlOverride inside a num: creates an override for ilvl, adds it to the list,
        /// and pushes it so startOverride and a nested lvl can fill it in.
        /// </summary>
        private static void LoadLvlOverrideElement(XmlPartManagerBase partManager)
        {
            ListWrapper listWrapper = partManager.ContextStack.Get<ListWrapper>();
            if (listWrapper == null)
                return;

            ST_DecimalNumber ilvl;
            NamespaceDefinitions.WordProcessingMLMain.ReadLvlOverrideElement(partManager, out ilvl);
            ListLevelOverride listLevelOverride = new ListLevelOverride();
            listLevelOverride.Level = (int)ilvl;
            partManager.ContextStack.Push(listLevelOverride);
            listWrapper.List.LevelOverrides.Add(listLevelOverride);
        }

        /// <summary>
        /// The stored value is one less than the file value, and SaveLevelDefinition adds one back.
        /// For example, lvlRestart 2 is held as RestartAtLevel 1 and written out again as 2.
        /// </summary>
        private static void LoadLvlRestartElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            ST_DecimalNumber lvlRestart;
            NamespaceDefinitions.WordProcessingMLMain.ReadLvlRestartElement(partManager, out lvlRestart);
            levelDefinition.RestartAtLevel = (int)lvlRestart - 1;
        }

        /// <summary>
        /// Copies the level text unchanged into LevelText.
        /// </summary>
        private static void LoadLvlTextElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            String val;
            NamespaceDefinitions.WordProcessingMLMain.ReadLvlTextElement(partManager, out val);
            levelDefinition.LevelText = val;
        }

        /// <summary>
        /// Registered but reads nothing; on save, multiLevelType is written from the template's
        /// ListType.
        /// </summary>
        private static void LoadMultiLevelTypeElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Registered but does nothing for the root element.
        /// </summary>
        private static void LoadNumberingElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Runs for each num: reads its numId and looks among the element's attributes for the
        /// extension list-id attribute, comparing strict qualified names so the prefix used in the
        /// file does not matter.
        /// </summary>
        private static void LoadNumElement(XmlPartManagerBase partManager)
        {
            var documentManager = GetWordDocumentManager(partManager);
            ST_DecimalNumber decimalNumber;
            NamespaceDefinitions.WordProcessingMLMain.ReadNumElement(partManager, out decimalNumber);
            var attributeValue = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault(
                a =>
                {
                    QualifiedNameInfo qualifiedName = a.AttributeName;
                    return qualifiedName.GetStrictQualifiedName(documentManager) == NamespaceDefinitions.SchemasSynetorsComOfficeExtensions.ListIdAttribute.QualifiedNameInfo.QualifiedName;
                });


            // Without the extension attribute, the list id is the numId as text. For example,
            // numId 3 gives Id "3". With the attribute, its value is used instead.
            var list = new RichTextList { Id = attributeValue.IsEmpty ? decimalNumber.ToString() : attributeValue.Value };
            var listWrapper = ListWrapper.CreateForLoading(list);

            partManager.ContextStack.Push(listWrapper);
            // The list is cached under its numId and pushed so that the abstractNumId and
            // lvlOverride callbacks can find it.
            documentManager.CacheList(listWrapper, (int)decimalNumber);
        }

        /// <summary>
        /// Stores the parsed format, which is null for None, for unsupported formats and for a
        /// custom format that has no format string.
        /// </summary>
        private static void LoadNumFmtElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            ST_NumberFormat val;
            String format;
            NamespaceDefinitions.WordProcessingMLMain.ReadNumFmtElement(partManager, out val, out format);
            levelDefinition.NumberFormat = ParseNumberFormatValues(val, format);
        }

        /// <summary>
        /// Stores the numStyleLink on the enclosing template; LoadAbstractNumIdElement consults it
        /// only when no styleLink is set.
        /// </summary>
        private static void LoadNumStyleLinkElement(XmlPartManagerBase partManager)
        {
            ListTemplateWrapper listTemplateWrapper = partManager.ContextStack.Get<ListTemplateWrapper>();
            if (listTemplateWrapper == null)
                return;

            String styleID;
            NamespaceDefinitions.WordProcessingMLMain.ReadNumStyleLinkElement(partManager, out styleID);
            listTemplateWrapper.NumStyleLink = styleID;
        }

        /// <summary>
        /// Stores the paragraph style of the current level. When saving, this id is passed to
        /// SaveParagraphSettings rather than written as a separate element here.
        /// </summary>
        private static void LoadPStyleElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            String styleId;
            NamespaceDefinitions.WordProcessingMLMain.ReadPStyleElement(partManager, out styleId);
            levelDefinition.ParagraphStyleId = styleId;
        }

        /// <summary>
        /// Sets the level's start number. When saving, a missing Start is written as 1.
        /// </summary>
        private static void LoadStartElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            ST_DecimalNumber val;
            NamespaceDefinitions.WordProcessingMLMain.ReadStartElement(partManager, out val);
            levelDefinition.Start = (int)val;
        }

        /// <summary>
        /// Sets the start override on the enclosing lvlOverride; it is ignored outside one.
        /// </summary>
        private static void LoadStartOverrideElement(XmlPartManagerBase partManager)
        {
            ListLevelOverride levelOverride = partManager.ContextStack.Get<ListLevelOverride>();
            if (levelOverride == null)
                return;

            ST_DecimalNumber val;
            NamespaceDefinitions.WordProcessingMLMain.ReadStartOverrideElement(partManager, out val);
            levelOverride.StartOverride = (int)val;
        }

        /// <summary>
        /// Stores the styleLink on the enclosing template; it takes priority over numStyleLink when
        /// a num is linked to the template.
        /// </summary>
        private static void LoadStyleLinkElement(XmlPartManagerBase partManager)
        {
            ListTemplateWrapper listTemplateWrapper = partManager.ContextStack.Get<ListTemplateWrapper>();
            if (listTemplateWrapper == null)
                return;

            String styleID;
            NamespaceDefinitions.WordProcessingMLMain.ReadStyleLinkElement(partManager, out styleID);
            listTemplateWrapper.StyleLink = styleID;
        }

        /// <summary>
        /// Converts the file's suffix value to the level's NumberSuffix.
        /// </summary>
        private static void LoadSuffElement(XmlPartManagerBase partManager)
        {
            ListLevelDefinition levelDefinition = partManager.ContextStack.Get<ListLevelDefinition>();
            if (levelDefinition == null)
                return;

            ST_LevelSuffix val;
            NamespaceDefinitions.WordProcessingMLMain.ReadSuffElement(partManager, out val);

            levelDefinition.NumberSuffix = val.ToNumberSuffix();
        }

                #endregion //LoadNumberingElement method

                #region Save helpers

        /// <summary>
        /// Writes one w:lvl and its children. A null definition writes nothing, which is the case
        /// for an override that has no level of its own. The optional level argument replaces
        /// levelDefinition.Level in the ilvl attribute, so an override's level number is used when
        /// the definition is saved through SaveLevelOverride.
        /// </summary>
        private void SaveLevelDefinition(ListLevelDefinition levelDefinition, int? level = null)
        {
            if (levelDefinition == null)
                return;

            NamespaceDefinitions.WordProcessingMLMain.WriteLvlElement(this, level ?? levelDefinition.Level);

            ST_NumberFormat numberFormatValue;
            String numberFormatText;
            // start is always written, using 1 when Start is null; every other child is written
            // only when its value is set.
            NamespaceDefinitions.WordProcessingMLMain.WriteStartElement(this, levelDefinition.Start ?? 1);
            this.XmlWriteManager.WriteEndElement();

            // The children are written in a fixed order; keep that order when adding elements,
            // because the schema defines w:lvl as a sequence.
            if (levelDefinition.NumberFormat != null)
            {
                GetNumberFormatValues(levelDefinition.NumberFormat, out numberFormatValue, out numberFormatText);
                NamespaceDefinitions.WordProcessingMLMain.WriteNumFmtElement(this, numberFormatValue, numberFormatText);
                this.XmlWriteManager.WriteEndElement();
            }

            if (levelDefinition.RestartAtLevel != null)
            {
                // Converts back from the stored value by adding one, the inverse of
                // LoadLvlRestartElement.
                NamespaceDefinitions.WordProcessingMLMain.WriteLvlRestartElement(this, levelDefinition.RestartAtLevel.Value + 1);
                this.XmlWriteManager.WriteEndElement();
            }

            if (levelDefinition.UseLegalNumberFormat != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteIsLglElement(this, levelDefinition.UseLegalNumberFormat.Value);
                this.XmlWriteManager.WriteEndElement();
            }

            if (levelDefinition.NumberSuffix != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteSuffElement(this, levelDefinition.NumberSuffix.Value.ToST_LevelSuffix());
                this.XmlWriteManager.WriteEndElement();
            }

            if (levelDefinition.LevelText != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteLvlTextElement(this, levelDefinition.LevelText);
                this.XmlWriteManager.WriteEndElement();
            }

            if (levelDefinition.NumberAlignment != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteLvlJcElement(this, levelDefinition.NumberAlignment.Value.ToST_Jc());
                this.XmlWriteManager.WriteEndElement();
            }

            // Paragraph and run settings, including the paragraph style id, come last, before the
            // w:lvl element is closed.
            RichTextCommonPartHelpers.SaveParagraphSettings(this, levelDefinition.ParagraphSettings, levelDefinition.ParagraphStyleId);
            RichTextCommonPartHelpers.SaveCharacterSettings(this, levelDefinition.NumberSettings);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes a lvlOverride for the override's level: an optional startOverride, then the
        /// override's level definition, if any, saved with the override's level number.
        /// </summary>
        private void SaveLevelOverride(ListLevelOverride listLevelOverride)
        {
            NamespaceDefinitions.WordProcessingMLMain.WriteLvlOverrideElement(this, listLevelOverride.Level);
            
            if (listLevelOverride.StartOverride != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteStartOverrideElement(this, listLevelOverride.StartOverride.Value);
                this.XmlWriteManager.WriteEndElement();
            }

            this.SaveLevelDefinition(listLevelOverride.LevelDefinition, listLevelOverride.Level);
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one num with its NumId, its abstractNumId link and its level overrides. The
        /// list-id attribute has to be written immediately after the num element is opened, before
        /// any child element.
        /// </summary>
        private void SaveList(ListWrapper listWrapper)
        {
            NamespaceDefinitions.WordProcessingMLMain.WriteNumElement(this, listWrapper.NumId);
            if (listWrapper.List.Id != null)
            {
                int listId;
                // The attribute is written only when the id would not come back from the numId
                // alone. For example, Id "3" with NumId 3 is skipped, while Id "7" with NumId 3 or
                // Id "intro" is written, which keeps LoadNumElement's fallback consistent.
                if (!int.TryParse(listWrapper.List.Id, out listId) || listId != listWrapper.NumId)
                    this.XmlWriteManager.WriteAttribute(NamespaceDefinitions.SchemasSynetorsComOfficeExtensions.ListIdAttribute.QualifiedNameInfo.QualifiedName, listWrapper.List.Id);
            }

            // The template is referenced by its AbstractNumId, matching the id SaveListTemplate
            // writes on the abstractNum.
            NamespaceDefinitions.WordProcessingMLMain.WriteAbstractNumIdElement(this, listWrapper.ListTemplateWrapper.AbstractNumId);
            this.XmlWriteManager.WriteEndElement();
            Utilities.ForEach(listWrapper.List.LevelOverrides, this.SaveLevelOverride);
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one abstractNum: its id, a multiLevelType taken from the template's ListType, the
        /// optional styleLink and numStyleLink, then each level definition in collection order.
        /// </summary>
        private void SaveListTemplate(ListTemplateWrapper listTemplateWrapper)
        {
            NamespaceDefinitions.WordProcessingMLMain.WriteAbstractNumElement(this, listTemplateWrapper.AbstractNumId);
            NamespaceDefinitions.WordProcessingMLMain.WriteMultiLevelTypeElement(this, listTemplateWrapper.ListTemplate.ListType.ToST_MultiLevelType());
            this.XmlWriteManager.WriteEndElement();

            if (listTemplateWrapper.StyleLink != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteStyleLinkElement(this, listTemplateWrapper.StyleLink);
                this.XmlWriteManager.WriteEndElement();
            }

            if (listTemplateWrapper.NumStyleLink != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteNumStyleLinkElement(this, listTemplateWrapper.NumStyleLink);
                this.XmlWriteManager.WriteEndElement();
            }

            foreach (ListLevelDefinition levelDefinition in listTemplateWrapper.ListTemplate.LevelDefinitions)
                this.SaveLevelDefinition(levelDefinition);

            this.XmlWriteManager.WriteEndElement();
        }

                #endregion //Save helpers

            #endregion Private Methods

        #endregion Methods

        #region Properties
            #region Public

        /// <summary>
        /// Shared instance; because the constructor is private, every caller gets this one object
        /// and its registered callbacks.
        /// </summary>
        public static readonly RichTextNumberingPartManager Instance = new RichTextNumberingPartManager();

        /// <summary>
        /// Resolved again on each access from the part manager's current DocumentManager.
        /// </summary>
        public RichTextWordDocumentManager WordDocumentManager
        {
            get
            {
                return GetWordDocumentManager(this);
            }
        }
            #endregion Public
        #endregion Properties

        #region Utilities

        /// <summary>
        /// Direct cast, so a document manager of any other type throws InvalidCastException instead
        /// of returning null.
        /// </summary>
        private static RichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
        {
            return (RichTextWordDocumentManager) partManager.DocumentManager;
        }

        #endregion
    }
    #endregion //RichTextNumberingPartManager Class

}
