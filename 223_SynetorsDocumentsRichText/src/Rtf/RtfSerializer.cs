using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.RichText.Docx;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Holds all state for one serialization. No member ever clears the tables or index maps that
    /// Initialize fills, so an instance is built for a single Save. Disposing flushes the wrapped
    /// writer.
    /// </summary>
    internal class RtfSerializer : IDisposable
    {
        /// <summary>
        /// Default theme slot for the ASCII range. It is used when the font settings being resolved
        /// have no ASCII font and document defaults cannot be consulted. GetDefaultFont also uses
        /// it as the catch-all for unknown character types.
        /// </summary>
        private const ThemeFontType DefaultAsciiFont = ThemeFontType.MinorFont;
        /// <summary>
        /// The complex-script range defaults to a named font rather than a theme slot.
        /// GenerateTables adds this name to the font table up front, so lookups keyed on it find an
        /// entry.
        /// </summary>
        private const string DefaultComplexScriptFontName = "Arial";
        /// <summary>
        /// Default theme slot for East Asian text when neither the settings nor the document
        /// defaults name one.
        /// </summary>
        private const ThemeFontType DefaultEastAsiaFont = ThemeFontType.MinorFont;
        /// <summary>
        /// Default theme slot for the high-ANSI range, used in the same cases as the ASCII default.
        /// </summary>
        private const ThemeFontType DefaultHighAnsiFont = ThemeFontType.MinorFont;
        private const int DefaultCharSet = 0;
        /// <summary>
        /// 'a' is classed as an ASCII character, so any run or header written without real text
        /// starts in the ASCII format type and the ASCII code page.
        /// </summary>
        private const char DefaultSampleCharacter = 'a';

        /// <summary>
        /// XML payload of the colorschememapping destination. WriteColorSchemeMapping writes it as
        /// hex-encoded UTF-8 bytes. It maps the background and text slots to the light and dark
        /// theme colors, and each accent and hyperlink slot to itself.
        /// </summary>
        public const string ColorSchemeMappingRaw = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n<a:clrMap xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>";

        #region <Fields>

        /// <summary>
        /// Wraps the caller's writer so that every write bumps Version. WriteStyleHelper compares
        /// versions to learn whether a step produced any output.
        /// </summary>
        private readonly TextWriterHelper _writer;

        /// <summary>
        /// Colors in \colortbl order. A color's position is the number written after \cf, \cbpat,
        /// \brdrcf and similar tags. Position 0 is automatic, and positions 1 to 16 are fixed by
        /// InitializeColorTable.
        /// </summary>
        private readonly List<ColorInfo> _colorTable;

        /// <summary>
        /// Reverse lookup from color to its table position. It keeps AddToColorTable from adding a
        /// duplicate, and it lets GetColorIndex answer without scanning the list.
        /// </summary>
        private readonly Dictionary<ColorInfo, int> _colorTableIndexByColor;

        /// <summary>
        /// Formatting state of the innermost open group. It is a struct, so WriteGroupStart pushes
        /// a copy and WriteGroupEnd restores that copy, which discards any change made inside the
        /// group.
        /// </summary>
        private GroupInfo _currentGroupInfo;

        /// <summary>
        /// Fonts and code pages built from the document's default character settings by
        /// PopulateTables(DocumentSettings). CreateFontCharSetInfo uses it to fill missing script
        /// slots, and WriteParagraphSettings restores it after each \pard\plain.
        /// </summary>
        private FontCharSetInfo _defaultFontSettings;

        /// <summary>
        /// Font names already passed to AddToFontTable. HashSet.Add returns false on a repeat, so a
        /// name used by many runs gets its table entries only once.
        /// </summary>
        private readonly HashSet<string> _fontsInFontTable;

        /// <summary>
        /// Font table rows in output order. A font that supports several charsets gets one row per
        /// charset, each with its own \f number.
        /// </summary>
        private readonly List<FontTableEntry> _fontTable;

        /// <summary>
        /// Maps a font name or theme slot, paired with a code page, to the \f number written for
        /// it. WriteFont writes nothing when a key is missing, so every font referenced in the body
        /// must be registered here during Initialize.
        /// </summary>
        private readonly Dictionary<FontCodePagePair, int> _fontTableIndexByFontNameAndCodePage;

        /// <summary>
        /// Saved states of the enclosing groups, one per open brace.
        /// </summary>
        private readonly Stack<GroupInfo> _groupInfoStack;

        /// <summary>
        /// Random source for abstract list ids. Uniqueness is enforced by the retry loop in
        /// Initialize, not by the generator.
        /// </summary>
        private readonly System.Random _idGenerator;

        /// <summary>
        /// List templates keyed by their generated abstract id. Initialize checks it so that no two
        /// templates share an id.
        /// </summary>
        private readonly Dictionary<int, ListTemplateWrapper> _listTemplateByListId;

        /// <summary>
        /// List templates keyed by the id of the list style they define. WriteList uses it to
        /// follow a template's NumStyleLink to the style's own template.
        /// </summary>
        private readonly Dictionary<string, ListTemplateWrapper> _listTemplateByListStyleId;

        /// <summary>
        /// Templates produced by SerializationUtilities.GetListInformation. They are enumerated
        /// several times: for ids, for table population and for \listtable.
        /// </summary>
        private IEnumerable<ListTemplateWrapper> _listTemplateWrappers;

        /// <summary>
        /// List instances keyed by their model id, so that a paragraph's ListId resolves to the \ls
        /// number assigned in Initialize.
        /// </summary>
        private readonly Dictionary<string, ListWrapper> _listWrapperByListId;

        /// <summary>
        /// List instances in the order they are numbered and written to \listoverridetable.
        /// </summary>
        private IEnumerable<ListWrapper> _listWrappers;

        /// <summary>
        /// Next \f number to hand out. Ordinary fonts count up from 0, and Initialize restarts it
        /// at 31500 for the theme-font entries.
        /// </summary>
        private int _nextFontIndex;

        /// <summary>
        /// Kind of the last token written: tag name, tag value, newline or other. WriteText and
        /// WriteHexValue read it to decide whether a delimiting space is required.
        /// </summary>
        private RtfCharacterType _previousCharacterType;

        /// <summary>
        /// The settings, area, nesting level, style id and table style id of the last body
        /// paragraph whose properties were written. A following paragraph with identical values
        /// skips its \pard block.
        /// </summary>
        private Tuple<ParagraphSettings, ParagraphSettingsArea, int, string, string> _previouslyWrittenParagraphSettings;

        private readonly DocumentRootNode _rootNode;

        /// <summary>
        /// Styles that appear in \stylesheet. A style's position in this list becomes its \s, \cs
        /// or \ts number.
        /// </summary>
        private readonly List<RichTextStyleBase> _styles;

        /// <summary>
        /// Style id to the number written in \s, \cs, \sbasedon, \snext and similar references. Ids
        /// of list styles linked to templates map to the template's abstract list id instead.
        /// </summary>
        private readonly Dictionary<string, int> _stylesIndexById;

        /// <summary>
        /// Scratch output of Encoding.GetBytes for one character, reused so that WriteCharacter
        /// allocates nothing per character.
        /// </summary>
        private readonly byte[] _writeCharacterByteBuffer;

        /// <summary>
        /// One-character scratch used both as input to GetBytes and as output of the GetChars
        /// round-trip check.
        /// </summary>
        private readonly char[] _writeCharacterCharBuffer;

        #endregion <Fields>

        /// <summary>
        /// Only allocates collections and stores the inputs. Nothing is computed or written until
        /// Save runs Initialize.
        /// </summary>
        public RtfSerializer(DocumentRootNode documentRootNode, TextWriter writer)
        {
            this._rootNode = documentRootNode;
            this._writer = new TextWriterHelper(writer);

            // Capacity 17 covers the automatic entry plus the sixteen fixed colors that
            // InitializeColorTable always adds first.
            this._colorTable = new List<ColorInfo>(17);
            this._colorTableIndexByColor = new Dictionary<ColorInfo, int>();
            this._currentGroupInfo = new GroupInfo();
            this._fontsInFontTable = new HashSet<string>();
            this._fontTable = new List<FontTableEntry>();
            this._fontTableIndexByFontNameAndCodePage = new Dictionary<FontCodePagePair, int>();
            this._groupInfoStack = new Stack<GroupInfo>();
            this._idGenerator = new Random();
            this._listTemplateByListId = new Dictionary<int, ListTemplateWrapper>();
            this._listTemplateByListStyleId = new Dictionary<string, ListTemplateWrapper>();
            this._listWrapperByListId = new Dictionary<string, ListWrapper>();
            this._stylesIndexById = new Dictionary<string, int>();
            // List styles are left out because they are written inside \listtable entries;
            // WriteStyle also returns early for them.
            this._styles =
                this._rootNode.Styles.Where(s => !(s is ListStyle)).ToList();
            this._writeCharacterByteBuffer = new byte[10];
            this._writeCharacterCharBuffer = new char[1];
        }

        /// <summary>
        /// Flushes the wrapped writer but does not dispose it, so the caller keeps ownership of the
        /// TextWriter.
        /// </summary>
        void IDisposable.Dispose()
        {
            this._writer.Flush();
            this._previousCharacterType = RtfCharacterType.Other;
        }

        /// <summary>
        /// Initialize must run before any output, because the header and body look up font numbers,
        /// color numbers, style numbers and list numbers that only it computes.
        /// </summary>
        public void Save()
        {
            this.Initialize();

            // Produces "{\rtf1", runs the body of the lambda, and closes with "}", so every later
            // tag sits inside the document group.
            this.WriteGroup("rtf", 1, () =>
            {
                // The header comes first because it contains the font, color, style and list
                // tables that the body refers to by number.
                this.WriteHeader();
                this.WriteDocument();
                // Theme data and the color scheme mapping are written after the body but still
                // inside the rtf group.
                this.WriteThemeData();
                this.WriteColorSchemeMapping();
            });
        }

        /// <summary>
        /// Appends a color only when it is new. Its index is the list count before the add. For
        /// example, after the 17 initial colors the first document color gets index 17, and a later
        /// equal ColorInfo reuses 17.
        /// </summary>
        private void AddToColorTable(ColorInfo colorInfo)
        {
            if (colorInfo == null)
                return;

            int colorIndex;
            if (this._colorTableIndexByColor.TryGetValue(colorInfo, out colorIndex))
                return;

            this._colorTableIndexByColor[colorInfo] = this._colorTable.Count;
            this._colorTable.Add(colorInfo);
        }

        /// <summary>
        /// Registers a named font once. Fonts without a name, such as those given only as a theme
        /// slot, are skipped here; theme slots get their entries in Initialize instead.
        /// </summary>
        private void AddToFontTable(RichTextFont? font)
        {
            if (font == null)
                return;

            string fontName = font.Value.Name;
            if (fontName == null)
                return;

            if (!this._fontsInFontTable.Add(fontName))
                return;

            this.AddToFontTableHelper(fontName);
        }

        /// <summary>
        /// Adds one font-table row per charset the font reports, each with a fresh \f number. Plain
        /// fonts are keyed by name and theme entries by slot, in both cases paired with the code
        /// page of that charset. A font with charsets A and B therefore gets numbers n and n+1,
        /// findable under the code pages of A and B.
        /// </summary>
        private void AddToFontTableHelper(string fontName, RtfThemeFontType themeFontType = RtfThemeFontType.None)
        {
            ExtendedFontInfo extendedFontInfo = fontName.GetExtendedFontInfo(true);

            foreach (int charSet in extendedFontInfo.CharSets)
            {
                int fontIndex = this._nextFontIndex++;

                this._fontTable.Add(
                    new FontTableEntry(
                        fontName,
                        themeFontType,
                        extendedFontInfo,
                        charSet,
                        fontIndex));

                FontCodePagePair key;
                if (themeFontType == RtfThemeFontType.None)
                    key = new FontCodePagePair(fontName, RtfSpec.GetCodePage(charSet));
                else
                    key = new FontCodePagePair(themeFontType, RtfSpec.GetCodePage(charSet));

                // Assigning through the indexer means a repeated key replaces the earlier number
                // instead of throwing. The row added above stays in the font table either way.
                this._fontTableIndexByFontNameAndCodePage[key] = fontIndex;
            }
        }

        /// <summary>
        /// Builds the fonts and code pages for all four script ranges. Missing slots are filled
        /// from the document defaults, or from the hard-coded defaults when the defaults themselves
        /// are being built. Each slot is then resolved to a concrete font name, and its code page
        /// is chosen from that font's charsets, with 1252 as the fallback.
        /// </summary>
        private FontCharSetInfo CreateFontCharSetInfo(
            CharacterSettings characterSettings = null,
            char sampleCharacter = DefaultSampleCharacter,
            bool canUseDefaultsSettings = true)
        {
            FontSettings fontSettings = characterSettings == null ? null : characterSettings.FontSettings;
            if (fontSettings == null)
                fontSettings = new FontSettings();

            RichTextFont? ascii = fontSettings.Ascii;
            RichTextFont? complexScript = fontSettings.ComplexScript;
            RichTextFont? eastAsia = fontSettings.EastAsia;
            RichTextFont? highAnsi = fontSettings.HighAnsi;

            // This branch reads _defaultFontSettings, so it needs PopulateTables(DocumentSettings)
            // to have run already. That method itself calls in with false to create the defaults.
            if (canUseDefaultsSettings)
            {
                if (ascii == null)
                    ascii = this._defaultFontSettings.FontSettings.Ascii;
                if (complexScript == null)
                    complexScript = this._defaultFontSettings.FontSettings.ComplexScript;
                if (eastAsia == null)
                    eastAsia = this._defaultFontSettings.FontSettings.EastAsia;
                if (highAnsi == null)
                    highAnsi = this._defaultFontSettings.FontSettings.HighAnsi;
            }
            else
            {
                // Used while building the defaults: the ASCII, East Asian and high-ANSI slots fall
                // back to the minor theme font, and complex script falls back to the named
                // default.
                if (ascii == null)
                    ascii = DefaultAsciiFont;
                if (complexScript == null)
                    complexScript = DefaultComplexScriptFontName;
                if (eastAsia == null)
                    eastAsia = DefaultEastAsiaFont;
                if (highAnsi == null)
                    highAnsi = DefaultHighAnsiFont;
            }

            // Each range gets a representative character that steers font resolution and code-page
            // choice. Only the range the sample character belongs to uses the sample itself. For
            // instance, a run whose text starts with 'Z' replaces 'a' with 'Z' and leaves the
            // other three unchanged.
            char uValueAscii = 'a';
            char uValueComplexScript = '\u0631'; // Arabic Letter Reh
            char uValueEastAsia = '\u5584';      // CJK Unified Ideographs - 善
            char uValueHighAnsi = '\u201C';      // Left Double Quotation Mark

            switch (SerializationUtilities.GetCharacterType(sampleCharacter))
            {
                case CharacterType.Ascii:
                    uValueAscii = sampleCharacter;
                    break;
                case CharacterType.ComplexScript:
                    uValueComplexScript = sampleCharacter;
                    break;
                case CharacterType.EastAsian:
                    uValueEastAsia = sampleCharacter;
                    break;
                case CharacterType.HighAnsi:
                    uValueHighAnsi = sampleCharacter;
                    break;
            }

            // GetResolvedFontName turns a theme or named font into an actual font name, given the
            // document, the run settings and the representative character.
            string resolvedAscii = ascii.Value.GetResolvedFontName(this._rootNode, characterSettings, uValueAscii);
            string resolvedComplexScript = complexScript.Value.GetResolvedFontName(this._rootNode, characterSettings, uValueComplexScript);
            string resolvedEastAsia = eastAsia.Value.GetResolvedFontName(this._rootNode, characterSettings, uValueEastAsia);
            string resolvedHighAnsi = highAnsi.Value.GetResolvedFontName(this._rootNode, characterSettings, uValueHighAnsi);

            ExtendedFontInfo asciiFontInfo = resolvedAscii.GetExtendedFontInfo(true);
            ExtendedFontInfo complexScriptFontInfo = resolvedComplexScript.GetExtendedFontInfo(true);
            ExtendedFontInfo eastAsiaFontInfo = resolvedEastAsia.GetExtendedFontInfo(true);
            ExtendedFontInfo highAnsiFontInfo = resolvedHighAnsi.GetExtendedFontInfo(true);

            // The stored FontSettings keep the unresolved fonts, so theme slots stay theme slots.
            // That is why WriteFont later builds keys by theme slot. The code pages, on the other
            // hand, come from the resolved fonts' charsets.
            return new FontCharSetInfo(
                new FontSettings
                {
                    Ascii = ascii,
                    ComplexScript = complexScript,
                    EastAsia = eastAsia,
                    HighAnsi = highAnsi,
                },
                uValueAscii.GetCodePageForCharacter(
                    asciiFontInfo.CharSets, CharacterType.Ascii, 1252),
                uValueComplexScript.GetCodePageForCharacter(
                    complexScriptFontInfo.CharSets, CharacterType.ComplexScript, 1252),
                uValueEastAsia.GetCodePageForCharacter(
                    eastAsiaFontInfo.CharSets, CharacterType.EastAsian, 1252),
                uValueHighAnsi.GetCodePageForCharacter(
                    highAnsiFontInfo.CharSets, CharacterType.HighAnsi, 1252));
        }

        /// <summary>
        /// Hyperlink field for the node's URI, with the node tooltip as the field's screen tip.
        /// </summary>
        private static HyperlinkField CreateHyperlinkField(HyperlinkNode node)
        {
            return new HyperlinkField(node.Uri) { ScreenTip = node.Tooltip, };
        }

        /// <summary>
        /// The field keeps formatting on update and, when excludeGraphicsData is set, refers to the
        /// image by URI without embedding it. VisitImageNode sets it when no image data can be
        /// serialized.
        /// </summary>
        private static IncludePictureField CreateIncludePictureField(string imageUri, bool excludeGraphicsData)
        {
            return new IncludePictureField(imageUri)
            {
                ExcludeGraphicsData = excludeGraphicsData,
                FormattingType = FormattingType.PreserveFormattingDuringFieldUpdates,
            };
        }

        /// <summary>
        /// Fills the font and color tables before any output, because RTF requires the tables in
        /// the header ahead of the first reference. Order matters: the two named fonts take the
        /// lowest \f numbers, the color table starts with its fixed entries, the document defaults
        /// create _defaultFontSettings, and only then are styles, list templates, lists and finally
        /// every document node scanned.
        /// </summary>
        private void GenerateTables()
        {
            // Make sure we have these fonts in the table so that we can resolve the generic font names.
            this.AddToFontTable("Times New Roman");
            // The default complex-script font is registered early for the same reason as the serif
            // font above.
            this.AddToFontTable(DefaultComplexScriptFontName);

            // Has to precede every other color addition, so that automatic is index 0 and the
            // sixteen fixed colors take indices 1 to 16.
            this.InitializeColorTable();

            // document settings, which includes default paragraph settings.
            this.PopulateTables(this._rootNode.Settings);

            // Iterates all styles, list styles included, unlike _styles. Fonts and colors used
            // only by list styles are therefore still collected.
            foreach (var style in this._rootNode.Styles)
                this.PopulateTables(style);

            foreach (var lt in this._listTemplateWrappers)
                this.PopulateTables(lt.ListTemplate);

            foreach (var lw in this._listWrappers)
                this.PopulateTables(lw.List);

            // At the end, populate tables with the contents of the document nodes.
            var tableGenerationVisitor = new TableGenerationVisitor(this);
            this._rootNode.Accept(tableGenerationVisitor);
        }

        /// <summary>
        /// Colors that never reached the table during GenerateTables are written as index 0, the
        /// automatic color, rather than failing.
        /// </summary>
        private int GetColorIndex(ColorInfo color)
        {
            int result;
            if (this._colorTableIndexByColor.TryGetValue(color, out result))
                return result;

            return 0; // automatic color is index 0 in the color table.
        }

        /// <summary>
        /// Code page currently chosen for a script range in the innermost group, taken from its
        /// FontCharSetInfo. It returns 0 for character types outside the four ranges.
        /// </summary>
        private int GetCurrentCodePageForCharacterType(CharacterType characterFormatType)
        {
            switch (characterFormatType)
            {
                case CharacterType.Ascii:
                    return this._currentGroupInfo.FontCharSetInfo.CodePageForAscii;
                case CharacterType.HighAnsi:
                    return this._currentGroupInfo.FontCharSetInfo.CodePageForHighAnsi;
                case CharacterType.ComplexScript:
                    return this._currentGroupInfo.FontCharSetInfo.CodePageForComplexScript;
                case CharacterType.EastAsian:
                    return this._currentGroupInfo.FontCharSetInfo.CodePageForEastAsia;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Font currently assigned to a script range in the innermost group. Unknown types fall
        /// back to the ASCII slot, as the default label shares its case.
        /// </summary>
        private RichTextFont? GetCurrentFontForCharacterType(CharacterType characterType)
        {
            switch (characterType)
            {
                case CharacterType.HighAnsi:
                    return this._currentGroupInfo.FontCharSetInfo.FontSettings.HighAnsi;
                case CharacterType.ComplexScript:
                    return this._currentGroupInfo.FontCharSetInfo.FontSettings.ComplexScript;
                case CharacterType.EastAsian:
                    return this._currentGroupInfo.FontCharSetInfo.FontSettings.EastAsia;
                case CharacterType.Ascii:
                default:
                    return this._currentGroupInfo.FontCharSetInfo.FontSettings.Ascii;
            }
        }

        /// <summary>
        /// Default font for a range when a font carries neither a name nor a theme slot. The theme
        /// types and the string convert implicitly to RichTextFont.
        /// </summary>
        private static RichTextFont GetDefaultFont(CharacterType characterType)
        {
            switch (characterType)
            {
                case CharacterType.Ascii:
                    return DefaultAsciiFont;
                case CharacterType.HighAnsi:
                    return DefaultHighAnsiFont;
                case CharacterType.ComplexScript:
                    return DefaultComplexScriptFontName;
                case CharacterType.EastAsian:
                    return DefaultEastAsiaFont;
                default:
                    return DefaultAsciiFont;
            }
        }

        /// <summary>
        /// Picks a concrete font from a theme font set. A script-specific mapping such as "Jpan"
        /// wins when it is present and non-empty. Otherwise the range's own font name, then the
        /// Latin name, then "Times New Roman" is used. Example: East Asian with no East Asian name
        /// but Latin name "X" gives "X". A null set gives null.
        /// </summary>
        private static string GetFontName(RichTextThemeFontSet fontSet, CharacterType characterType, string scriptCode = null)
        {
            if (fontSet == null)
                return null;

            if (scriptCode != null)
            {
                var scriptCodeMappings = fontSet.ScriptCodeMappings;
                if (scriptCodeMappings != null)
                {
                    string result = scriptCodeMappings.GetFontName(scriptCode);
                    if (!string.IsNullOrEmpty(result))
                        return result;
                }
            }

            switch (characterType)
            {
                case CharacterType.EastAsian:
                    return fontSet.EastAsianFontName ?? fontSet.LatinFontName ?? "Times New Roman";
                case CharacterType.ComplexScript:
                    return fontSet.ComplexScriptFontName ?? fontSet.LatinFontName ?? "Times New Roman";
                default:
                    return fontSet.LatinFontName ?? "Times New Roman";
            }
        }

        /// <summary>
        /// Half the sum of the start and end cell margins in twips, using integer division. A
        /// missing side counts as 0. Example: Start 108 and End 109 give 217 / 2 = 108. Null when
        /// there are no margins at all.
        /// </summary>
        private static int? GetHalfRowGap(TableCellMargins cellMargins)
        {
            if (cellMargins == null)
                return null;

            if (cellMargins.Start == null && cellMargins.End == null)
                return null;

            var leftMargin = cellMargins.Start ?? new Extent(0, ExtentUnitType.Twips);
            var rightMargin = cellMargins.End ?? new Extent(0, ExtentUnitType.Twips);

            return (leftMargin.GetTwipsAsInt() + rightMargin.GetTwipsAsInt()) / 2;
        }

        /// <summary>
        /// Draws from Random.Next, which yields non-negative values, and retries while the value
        /// falls inside the inclusive exclusion range. The default range 0 to -1 is empty, so the
        /// first draw is accepted.
        /// </summary>
        private int GetNextId(int exclusionRangeStart = 0, int exclusionRangeEnd = -1)
        {
            int result;
            do
            {
                result = this._idGenerator.Next();
            }
            while (exclusionRangeStart <= result && result <= exclusionRangeEnd);

            return result;
        }

        /// <summary>
        /// Maps a theme font plus a script range to one of the eight RTF theme slots: ASCII becomes
        /// the low-ANSI slot and East Asian the double-byte slot. Non-theme fonts give None.
        /// </summary>
        private static RtfThemeFontType GetRtfThemeFontType(ThemeFontType themeFontType, CharacterType characterType)
        {
            switch (themeFontType)
            {
                case ThemeFontType.MajorFont:
                    switch (characterType)
                    {
                        case CharacterType.HighAnsi:
                            return RtfThemeFontType.MajorHighAnsi;
                        case CharacterType.EastAsian:
                            return RtfThemeFontType.MajorDoubleByte;
                        case CharacterType.ComplexScript:
                            return RtfThemeFontType.MajorComplexScript;
                        case CharacterType.Ascii:
                        default:
                            return RtfThemeFontType.MajorLowAnsi;
                    }
                case ThemeFontType.MinorFont:
                    switch (characterType)
                    {
                        case CharacterType.HighAnsi:
                            return RtfThemeFontType.MinorHighAnsi;
                        case CharacterType.EastAsian:
                            return RtfThemeFontType.MinorDoubleByte;
                        case CharacterType.ComplexScript:
                            return RtfThemeFontType.MinorComplexScript;
                        case CharacterType.Ascii:
                        default:
                            return RtfThemeFontType.MinorLowAnsi;
                    }
                default:
                    return RtfThemeFontType.None;
            }
        }

        /// <summary>
        /// This and the following GetShading*TagName helpers each return the control word for one
        /// shading property. The target decides the prefix: paragraph, table cell, raw table cell,
        /// table style cell, or, in the default branch, character. WriteShading and
        /// WriteShadingPattern pick the helper by property and pass the target.
        /// </summary>
        private static string GetShadingBackgroundColorTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "cbpat";
                case ShadingType.TableCell:
                    return "clcbpat";
                case ShadingType.TableCellRaw:
                    return "clcbpatraw";
                case ShadingType.TableStyleCell:
                    return "tscellcbpat";
                default:
                    return "chcbpat";
            }
        }

        private static string GetShadingBackwardDiagonalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgbdiag";
                case ShadingType.TableCell:
                    return "clbgbdiag";
                case ShadingType.TableCellRaw:
                    return "rawclbgbdiag";
                case ShadingType.TableStyleCell:
                    return "tsbgbdiag";
                default:
                    return "chbgbdiag";
            }
        }

        private static string GetShadingCrossTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgcross";
                case ShadingType.TableCell:
                    return "clbgcross";
                case ShadingType.TableCellRaw:
                    return "rawclbgcross";
                case ShadingType.TableStyleCell:
                    return "tsbgcross";
                default:
                    return "chbgcross";
            }
        }

        private static string GetShadingDarkBackwardDiagonalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgdkbdiag";
                case ShadingType.TableCell:
                    return "clbgdkbdiag";
                case ShadingType.TableCellRaw:
                    return "rawclbgdkbdiag";
                case ShadingType.TableStyleCell:
                    return "tsbgdkbdiag";
                default:
                    return "chbgdkbdiag";
            }
        }

        private static string GetShadingDarkCrossTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgdkcross";
                case ShadingType.TableCell:
                    return "clbgdkcross";
                case ShadingType.TableCellRaw:
                    return "rawclbgdkcross";
                case ShadingType.TableStyleCell:
                    return "tsbgdkcross";
                default:
                    return "chbgdkcross";
            }
        }

        private static string GetShadingDarkDiagonalCrossTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgdkdcross";
                case ShadingType.TableCell:
                    return "clbgdkdcross";
                case ShadingType.TableCellRaw:
                    return "rawclbgdkdcross";
                case ShadingType.TableStyleCell:
                    return "tsbgdkdcross";
                default:
                    return "chbgdkdcross";
            }
        }

        private static string GetShadingDarkForwardDiagonalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgdkfdiag";
                case ShadingType.TableCell:
                    return "clbgdkfdiag";
                case ShadingType.TableCellRaw:
                    return "rawclbgdkfdiag";
                case ShadingType.TableStyleCell:
                    return "tsbgdkfdiag";
                default:
                    return "chbgdkfdiag";
            }
        }

        private static string GetShadingDarkHorizontalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgdkhoriz";
                case ShadingType.TableCell:
                    return "clbgdkhoriz";
                case ShadingType.TableCellRaw:
                    return "rawclbgdkhoriz";
                case ShadingType.TableStyleCell:
                    return "tsbgdkhor";
                default:
                    return "chbgdkhoriz";
            }
        }

        private static string GetShadingDarkVerticalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgdkvert";
                case ShadingType.TableCell:
                    return "clbgdkvert";
                case ShadingType.TableCellRaw:
                    return "rawclbgdkvert";
                case ShadingType.TableStyleCell:
                    return "tsbgdkvert";
                default:
                    return "chbgdkvert";
            }
        }

        private static string GetShadingDiagonalCrossTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgdcross";
                case ShadingType.TableCell:
                    return "clbgdcross";
                case ShadingType.TableCellRaw:
                    return "rawclbgdcross";
                case ShadingType.TableStyleCell:
                    return "tsbgdcross";
                default:
                    return "chbgdcross";
            }
        }

        private static string GetShadingForwardDiagonalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgfdiag";
                case ShadingType.TableCell:
                    return "clbgfdiag";
                case ShadingType.TableCellRaw:
                    return "rawclbgfdiag";
                case ShadingType.TableStyleCell:
                    return "tsbgfdiag";
                default:
                    return "chbgfdiag";
            }
        }

        private static string GetShadingHorizontalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bghoriz";
                case ShadingType.TableCell:
                    return "clbghoriz";
                case ShadingType.TableCellRaw:
                    return "rawclbghoriz";
                case ShadingType.TableStyleCell:
                    return "tsbghoriz";
                default:
                    return "chbghoriz";
            }
        }

        private static string GetShadingPatternColorTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "cfpat";
                case ShadingType.TableCell:
                    return "clcfpat";
                case ShadingType.TableCellRaw:
                    return "clcfpatraw";
                case ShadingType.TableStyleCell:
                    return "tscellcfpat";
                default:
                    return "chcfpat";
            }
        }

        /// <summary>
        /// The percent tag takes its value in hundredths of a percent, as WriteShadingPattern
        /// passes 10000 for solid and 500 for 5 percent.
        /// </summary>
        private static string GetShadingPercentTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "shading";
                case ShadingType.TableCell:
                    return "clshdng";
                case ShadingType.TableCellRaw:
                    return "clshdngraw";
                case ShadingType.TableStyleCell:
                    return "tscellpct";
                default:
                    return "chshdng";
            }
        }

        private static string GetShadingVerticalTagName(ShadingType shadingType)
        {
            switch (shadingType)
            {
                case ShadingType.Paragraph:
                    return "bgvert";
                case ShadingType.TableCell:
                    return "clbgvert";
                case ShadingType.TableCellRaw:
                    return "rawclbgvert";
                case ShadingType.TableStyleCell:
                    return "tsbgvert";
                default:
                    return "chbgvert";
            }
        }

        /// <summary>
        /// The order of steps matters. Styles are numbered first, lists get ids that avoid those
        /// numbers, the tables are built (and they read the numbers), theme-font entries are
        /// appended, and finally the base group is given the default fonts.
        /// </summary>
        private void Initialize()
        {
            this._rootNode.VerifyLayoutMetrics();

            // Collects the style numbers so that generated abstract list ids never equal one of
            // them. That matters because linked list style ids are placed into _stylesIndexById
            // with the abstract id as their number.
            var historicalListIds = new HashSet<int>();

            // create style ids index
            {
                // Styles are numbered 0, 1, 2 and so on in _styles order, which is also their
                // order in \stylesheet.
                short styleIndex = 0;
                foreach (var style in this._styles)
                {
                    short index = styleIndex++;
                    this._stylesIndexById[style.Id] = index;
                    historicalListIds.Add(index);
                }
            }

            // List & Styles
            SerializationUtilities.GetListInformation(this._rootNode, out this._listWrappers, out this._listTemplateWrappers);

            // create abstract num ids
            foreach (var ltw in this._listTemplateWrappers)
            {
                // Retries until the id is used neither by a style number nor by an earlier
                // template.
                int abstractNumId;
                do
                {
                    // Only the values -5 to -1 are rejected by the generator itself; the
                    // surrounding loop handles clashes.
                    abstractNumId = this.GetNextId(-5, -1);
                }
                while (historicalListIds.Contains(abstractNumId) || this._listTemplateByListId.ContainsKey(abstractNumId));

                ltw.AbstractNumId = abstractNumId;
                this._listTemplateByListId.Add(abstractNumId, ltw);
                // When the template defines a list style, that style's id resolves to the
                // template's abstract id. References such as \sbasedon to the list style therefore
                // carry the list's id.
                if (ltw.StyleLink != null)
                {
                    this._listTemplateByListStyleId[ltw.StyleLink] = ltw;
                    this._stylesIndexById[ltw.StyleLink] = ltw.AbstractNumId;
                }
            }

            // create num ids
            {
                // \ls numbers are assigned 1, 2, 3 and so on in _listWrappers order. Lists without
                // an Id still get a number but cannot be found from a paragraph's ListId.
                int numId = 1;
                foreach (var lw in this._listWrappers)
                {
                    lw.NumId = numId++;
                    if (lw.List.Id != null)
                        this._listWrapperByListId[lw.List.Id] = lw;
                }
            }

            // Runs after numbering and before the theme entries, so ordinary fonts get the low \f
            // numbers starting at 0.
            this.GenerateTables();

            // Theme entries are numbered from 31500 upward, apart from the ordinary fonts. When
            // two double-byte fonts of one set produce the same code page, the later call's number
            // replaces the earlier one in the lookup, while both rows stay in the font table.
            this._nextFontIndex = 31500;
            var majorFontSet = this._rootNode.ThemeInfoResolved.FontScheme.MajorFonts;
            var minorFontSet = this._rootNode.ThemeInfoResolved.FontScheme.MinorFonts;
            // The major and minor low-ANSI slots are both registered with this fixed serif name
            // rather than the theme's Latin font.
            this.AddToFontTableHelper("Times New Roman", RtfThemeFontType.MajorLowAnsi);
            this.AddToFontTableHelper(GetFontName(majorFontSet, CharacterType.EastAsian, scriptCode: "Hang"), RtfThemeFontType.MajorDoubleByte); // Korean
            this.AddToFontTableHelper(GetFontName(majorFontSet, CharacterType.EastAsian, scriptCode: "Hant"), RtfThemeFontType.MajorDoubleByte); // Traditional Chinese
            this.AddToFontTableHelper(GetFontName(majorFontSet, CharacterType.EastAsian, scriptCode: "Jpan"), RtfThemeFontType.MajorDoubleByte); // Japanese
            this.AddToFontTableHelper("SimSun", RtfThemeFontType.MajorDoubleByte); // Simplified Chinese
            this.AddToFontTableHelper(GetFontName(majorFontSet, CharacterType.HighAnsi), RtfThemeFontType.MajorHighAnsi);
            this.AddToFontTableHelper(GetFontName(majorFontSet, CharacterType.ComplexScript, scriptCode: "Arab"), RtfThemeFontType.MajorComplexScript);
            this.AddToFontTableHelper("Times New Roman", RtfThemeFontType.MinorLowAnsi);
            this.AddToFontTableHelper(GetFontName(minorFontSet, CharacterType.EastAsian, scriptCode: "Hang"), RtfThemeFontType.MinorDoubleByte); // Korean
            this.AddToFontTableHelper(GetFontName(minorFontSet, CharacterType.EastAsian, scriptCode: "Hant"), RtfThemeFontType.MinorDoubleByte); // Traditional Chinese
            this.AddToFontTableHelper(GetFontName(minorFontSet, CharacterType.EastAsian, scriptCode: "Jpan"), RtfThemeFontType.MinorDoubleByte); // Japanese
            this.AddToFontTableHelper("SimSun", RtfThemeFontType.MinorDoubleByte); // Simplified Chinese
            this.AddToFontTableHelper(GetFontName(minorFontSet, CharacterType.HighAnsi), RtfThemeFontType.MinorHighAnsi);
            this.AddToFontTableHelper(GetFontName(minorFontSet, CharacterType.ComplexScript, scriptCode: "Arab"), RtfThemeFontType.MinorComplexScript);

            // Gives the outermost group the default fonts and code pages, so text written before
            // any run settings uses the document defaults.
            this._currentGroupInfo.FontCharSetInfo = this._defaultFontSettings;
        }

        private void InitializeColorTable()
        {
            // This ordering is required by http://www.microsoft.com/en-us/download/details.aspx?id=10725 (ECMA order of colors).
            // Using this ordering also simplifies color index lookup by allowing the index of the first 16 colors to be hard-coded.

            this.AddToColorTable(ColorInfo.Automatic); // 0 == Automatic Color.

            // First 8 alternative color indices (1 - 8).
            this.AddToColorTable(new ColorInfo(Colors.Black));
            this.AddToColorTable(new ColorInfo(Colors.Blue));
            this.AddToColorTable(new ColorInfo(Colors.Cyan));
            // Written as explicit ARGB because the WPF Colors.Green constant is (0,128,0), which
            // belongs in the second group of eight below.
            this.AddToColorTable(new ColorInfo(Color.FromArgb(255, 0, 255, 0)));
            this.AddToColorTable(new ColorInfo(Colors.Magenta));
            this.AddToColorTable(new ColorInfo(Colors.Red));
            this.AddToColorTable(new ColorInfo(Colors.Yellow));
            this.AddToColorTable(new ColorInfo(Colors.White));

            // Second 8 alternative color indices (9 - 16).
            this.AddToColorTable(new ColorInfo(Color.FromArgb(255, 0, 0, 128)));
            this.AddToColorTable(new ColorInfo(Color.FromArgb(255, 0, 128, 128)));
            this.AddToColorTable(new ColorInfo(Colors.Green));
            this.AddToColorTable(new ColorInfo(Colors.Purple));
            this.AddToColorTable(new ColorInfo(Color.FromArgb(255, 128, 0, 0)));
            this.AddToColorTable(new ColorInfo(Color.FromArgb(255, 128, 128, 0)));
            this.AddToColorTable(new ColorInfo(Colors.Gray));
            this.AddToColorTable(new ColorInfo(Color.FromArgb(255, 192, 192, 192)));
        }

        /// <summary>
        /// This overload family walks settings objects recursively and adds every color and named
        /// font it finds. A null at any level simply ends that branch.
        /// </summary>
        private void PopulateTables(AreaSpecificSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.BottomLeftCell);
            this.PopulateTables(settings.BottomRightCell);
            this.PopulateTables(settings.EvenColumnBanding);
            this.PopulateTables(settings.EvenRowBanding);
            this.PopulateTables(settings.FirstColumn);
            this.PopulateTables(settings.FirstRow);
            this.PopulateTables(settings.LastColumn);
            this.PopulateTables(settings.LastRow);
            this.PopulateTables(settings.OddColumnBanding);
            this.PopulateTables(settings.OddRowBanding);
            this.PopulateTables(settings.TopLeftCell);
            this.PopulateTables(settings.TopRightCell);
            this.PopulateTables(settings.WholeTable);
        }

        private void PopulateTables(RichTextBorder border)
        {
            if (border == null)
                return;

            // A border contributes only its color.
            this.AddToColorTable(border.Color);
        }

        /// <summary>
        /// Collects the fonts, border color, shading colors, text and underline colors, and the
        /// highlight color once converted from its highlight value.
        /// </summary>
        private void PopulateTables(CharacterSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Border);
            this.PopulateTables(settings.FontSettings);   // font table
            this.PopulateTables(settings.Shading);
            this.AddToColorTable(settings.Color);
            this.AddToColorTable(settings.UnderlineColor);

            // The highlight is resolved the same way WriteCharacterSettings resolves it, so the
            // later \highlight lookup finds the same color.
            Color? highlightColor = ColorUtilities.ResolveHighlightColor(settings.HighlightColor);
            if (highlightColor.HasValue)
                this.AddToColorTable(highlightColor.Value);
        }

        /// <summary>
        /// Besides collecting colors and fonts, this creates _defaultFontSettings with
        /// canUseDefaultsSettings false, since no defaults exist yet. When the document has no
        /// default character settings, empty settings are used, which yields the hard-coded
        /// defaults.
        /// </summary>
        private void PopulateTables(DocumentSettings settings)
        {
            if (settings != null)
            {
                this.PopulateTables(settings.DefaultCharacterSettings);
                this.PopulateTables(settings.DefaultParagraphSettings);

                if (settings.DefaultCharacterSettings != null)
                    this._defaultFontSettings = this.CreateFontCharSetInfo(settings.DefaultCharacterSettings, DefaultSampleCharacter, false);
            }

            if (this._defaultFontSettings == null)
                this._defaultFontSettings = this.CreateFontCharSetInfo(null, DefaultSampleCharacter, false);

            // Registers the fonts chosen for the defaults. Only named ones, such as the
            // complex-script default, add entries.
            this.PopulateTables(this._defaultFontSettings.FontSettings);
        }

        private void PopulateTables(FontSettings settings)
        {
            if (settings == null)
                return;

            this.AddToFontTable(settings.Ascii);
            this.AddToFontTable(settings.ComplexScript);
            this.AddToFontTable(settings.EastAsia);
            this.AddToFontTable(settings.HighAnsi);
        }

        /// <summary>
        /// A list level contributes the formatting of its number and of its paragraph.
        /// </summary>
        private void PopulateTables(ListLevelDefinition listLevelDefinition)
        {
            if (listLevelDefinition == null)
                return;

            this.PopulateTables(listLevelDefinition.NumberSettings);
            this.PopulateTables(listLevelDefinition.ParagraphSettings);
        }

        /// <summary>
        /// A level override contributes only through its replacement level definition, if any.
        /// </summary>
        private void PopulateTables(ListLevelOverride levelOverride)
        {
            if (levelOverride == null)
                return;

            this.PopulateTables(levelOverride.LevelDefinition);
        }

        private void PopulateTables(ListTemplate listTemplate)
        {
            if (listTemplate == null)
                return;

            listTemplate.LevelDefinitions.ForEach<ListLevelDefinition>(this.PopulateTables);
        }

        private void PopulateTables(ParagraphSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Borders);
            this.PopulateTables(settings.Shading);
        }

        private void PopulateTables(ParagraphBorderSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Between);
            this.PopulateTables(settings.Bottom);
            this.PopulateTables(settings.Left);
            this.PopulateTables(settings.Right);
            this.PopulateTables(settings.Top);
        }

        /// <summary>
        /// A list instance contributes through each of its level overrides.
        /// </summary>
        private void PopulateTables(RichTextList list)
        {
            if (list == null)
                return;

            list.LevelOverrides.ForEach<ListLevelOverride>(this.PopulateTables);
        }

        /// <summary>
        /// Shading contributes its background and pattern colors.
        /// </summary>
        private void PopulateTables(Shading? shading)
        {
            if (shading == null)
                return;

            this.AddToColorTable(shading.Value.Background);
            this.AddToColorTable(shading.Value.PatternColor);
        }

        private void PopulateTables(TableLevelSettingsBase settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Borders);
            this.PopulateTables(settings.Shading);
        }

        /// <summary>
        /// A table area contributes its cell, character, paragraph and table-level settings. The
        /// casts pick the matching overloads.
        /// </summary>
        private void PopulateTables(TableAreaSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables((TableCellSettingsBase)settings.CellSettings);
            this.PopulateTables(settings.CharacterSettings);
            this.PopulateTables(settings.ParagraphSettings);
            this.PopulateTables((TableLevelSettingsBase)settings.TableSettings);
        }

        private void PopulateTables(TableBorderSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Bottom);
            this.PopulateTables(settings.End);
            this.PopulateTables(settings.InsideHorizontal);
            this.PopulateTables(settings.InsideVertical);
            this.PopulateTables(settings.Start);
            this.PopulateTables(settings.Top);
        }

        private void PopulateTables(TableCellBorderSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Bottom);
            this.PopulateTables(settings.BottomLeftToTopRight);
            this.PopulateTables(settings.BottomRightToTopLeft);
            this.PopulateTables(settings.End);
            this.PopulateTables(settings.InsideHorizontal);
            this.PopulateTables(settings.InsideVertical);
            this.PopulateTables(settings.Start);
            this.PopulateTables(settings.Top);
        }

        private void PopulateTables(TableCellSettingsBase settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Borders);
            this.PopulateTables(settings.Shading);
        }

        private void PopulateTables(TableSettings settings)
        {
            if (settings == null)
                return;

            this.PopulateTables(settings.Borders);
            this.PopulateTables(settings.Shading);
        }

        /// <summary>
        /// Resolves inheritance first, so colors and fonts inherited from base styles are collected
        /// too. Then it dispatches on the concrete style type; other style types contribute
        /// nothing.
        /// </summary>
        private void PopulateTables(RichTextStyleBase style)
        {
            style = RichTextStyleBase.GetResolvedStyle(style, null);

            var characterStyle = style as CharacterStyle;
            if (characterStyle != null)
            {
                this.PopulateTables(characterStyle.CharacterSettings);
                return;
            }

            var paragraphStyle = style as ParagraphStyle;
            if (paragraphStyle != null)
            {
                this.PopulateTables(paragraphStyle.ParagraphSettings);
                this.PopulateTables(paragraphStyle.CharacterSettings);
                return;
            }

            var listStyle = style as ListStyle;
            if (listStyle != null)
            {
                if (listStyle.Template != null)
                {
                    foreach (var ld in listStyle.Template.LevelDefinitions)
                    {
                        this.PopulateTables(ld.ParagraphSettings);
                        this.PopulateTables(ld.NumberSettings);
                    }
                }
                return;
            }

            var tableStyle = style as TableStyle;
            if (tableStyle != null)
            {
                this.PopulateTables(tableStyle.AreaSpecificSettings);
                return;
            }
        }

        private void SetCurrentUnicodeSkipCount(int skipCount)
        {
            if (this._currentGroupInfo.UnicodeSkipCount == skipCount)
                return;

            this._currentGroupInfo.UnicodeSkipCount = skipCount;
            this.WriteTag("uc", this._currentGroupInfo.UnicodeSkipCount);
        }

        /// <summary>
        /// Same lookup as WriteFont but reports whether the key existed. A missing entry writes
        /// nothing.
        /// </summary>
        private bool TryWriteFont(string tagName, RichTextFont font, CharacterType characterType, int codePage)
        {
            var key = FontCodePagePair.Create(font, characterType, codePage);

            int fontIndex;
            if (!this._fontTableIndexByFontNameAndCodePage.TryGetValue(key, out fontIndex))
                return false;

            this.WriteTag(tagName, fontIndex);
            return true;
        }

        /// <summary>
        /// Writes a style reference such as \s3. A null id or an id without a number writes
        /// nothing.
        /// </summary>
        private void TryWriteStyleReference(string tagName, string styleId)
        {
            if (styleId == null)
                return;

            int styleIndex;
            if (this._stylesIndexById.TryGetValue(styleId, out styleIndex))
                this.WriteTag(tagName, styleIndex);
        }

        /// <summary>
        /// Writes the page background as a filled rectangle shape in \*\background. Nothing is
        /// written when there is no background or when EncodeEscherColor yields no fill color.
        /// Opacity is added only when the encoder returns one.
        /// </summary>
        private void WriteBackground()
        {
            DocumentSettings documentSettings = this._rootNode.Settings;
            if (documentSettings == null || documentSettings.Background == null)
                return;

            uint? shapeFillColor;
            uint? shapeOpacity;
            Utilities.EncodeEscherColor(
                documentSettings.Background.GetResolvedColor(this._rootNode, AutomaticColorUsageType.ShapeFill),
                null,
                null,
                null,
                out shapeFillColor,
                out shapeOpacity);

            if (!shapeFillColor.HasValue)
                return;

            var properties = new List<ShapeProperty>
            {
                new ShapeProperty { Name = "shapeType", ValueText = ((int)MSOSPT.sptRectangle).ToString(), },
                new ShapeProperty { Name = "fFlipH", ValueText = ST_OnOff.False.ToString(), },
                new ShapeProperty { Name = "fFlipV", ValueText = ST_OnOff.False.ToString(), },
                new ShapeProperty { Name = "fillColor", ValueText = shapeFillColor.Value.ToString(), },
                new ShapeProperty { Name = "fFilled", ValueText = ST_OnOff.True.ToString(), },
                new ShapeProperty { Name = "lineWidth", ValueText = ST_OnOff.False.ToString(), },
                new ShapeProperty { Name = "fLine", ValueText = ST_OnOff.False.ToString(), },
                new ShapeProperty { Name = "bWMode", ValueText = "9", },
                new ShapeProperty { Name = "fBackground", ValueText = ST_OnOff.True.ToString(), },
                new ShapeProperty { Name = "fLayoutInCell", ValueText = ST_OnOff.True.ToString(), },
                new ShapeProperty { Name = "fLayoutInCell", ValueText = ST_OnOff.True.ToString(), },
            };

            if (shapeOpacity.HasValue)
                properties.Add(new ShapeProperty { Name = "fillOpacity", ValueText = shapeOpacity.Value.ToString(), });

            // Nesting is {\*\background {\shp {\*\shpinst ... }}}, with the outer and inner
            // destinations marked ignorable.
            this.WriteGroup("background", true, () =>
                {
                    this.WriteGroup("shp", () =>
                        {
                            this.WriteGroup("shpinst", true, () =>
                                {
                                    properties.ForEach(this.WriteShapeProperty);
                                });
                        });
                });
        }

        /// <summary>
        /// Writes the tag with 1 or 0; null writes nothing. Unlike WriteToggleProperty, true is
        /// written explicitly as 1.
        /// </summary>
        private void WriteBooleanTag(string tagName, bool? tagValue)
        {
            if (tagValue == null)
                return;

            this.WriteTag(tagName, tagValue.GetValueOrDefault() ? 1 : 0);
        }

        /// <summary>
        /// Writes a side tag such as \brdrb followed by the border description. A null border
        /// writes neither, so the side keeps whatever it inherits.
        /// </summary>
        private void WriteBorder(string borderSideTagName, RichTextBorder border)
        {
            if (border == null)
                return;

            this.WriteTag(borderSideTagName);
            this.WriteBorder(border);
        }

        /// <summary>
        /// Writes border type, width in twips, spacing in twips and color index. A color absent
        /// from the table is written as 0, automatic.
        /// </summary>
        private void WriteBorder(RichTextBorder border)
        {
            if (border == null)
                return;

            this.WriteTag(RtfUtilities.GetBorderTypeTagName(border.BorderType));

            if (border.Size != null)
                this.WriteTag("brdrw", border.Size.Value.GetTwipsAsInt());

            if (border.Spacing != null)
                this.WriteTag("brsp", border.Spacing.Value.GetTwipsAsInt());

            this.WriteColor("brdrcf", border.Color);
        }

        /// <summary>
        /// Each present side is written with its own side tag; absent sides produce no output.
        /// </summary>
        private void WriteBorders(ParagraphBorderSettings borders)
        {
            if (borders == null)
                return;

            this.WriteBorder("brdrbtw", borders.Between);
            this.WriteBorder("brdrb", borders.Bottom);
            this.WriteBorder("brdrl", borders.Left);
            this.WriteBorder("brdrr", borders.Right);
            this.WriteBorder("brdrt", borders.Top);
        }

        /// <summary>
        /// Writes one character in RTF form. Characters of the current format type are
        /// ASCII-literal or code-page escaped, others are escaped or refused. It returns false only
        /// when forceWriteOtherFormatCharacters is false and the character needs a different format
        /// or font. The caller must then start a new run and retry the same character.
        /// </summary>
        private bool WriteCharacter(
            char c,
            bool canWriteQuotedHexNumber = true,
            bool forceWriteOtherFormatCharacters = true,
            bool forceQuotedHexNumber = false)
        {
            switch (c) // http://www.microsoft.com/en-us/download/confirmation.aspx?id=10725
            {
                // These control words leave TagName as the last token, so WriteText puts a
                // delimiting space before any following text.
                case '\u0009':
                    this.WriteTag("tab");
                    return true;
                case '\u2014':
                    this.WriteTag("emdash");
                    return true;
                case '\u2013':
                    this.WriteTag("endash");
                    return true;
                case '\u2022':
                    this.WriteTag("bullet");
                    return true;
                case '\u2018':
                    this.WriteTag("lquote");
                    return true;
                case '\u2019':
                    this.WriteTag("rquote");
                    return true;
                case '\u201C':
                    this.WriteTag("ldblquote");
                    return true;
                case '\u201D':
                    this.WriteTag("rdblquote");
                    return true;
                // Braces and the backslash are RTF syntax, so they go out as control symbols;
                // WriteTag supplies the leading backslash. A control symbol needs no delimiter,
                // hence Other.
                case '{':
                    this.WriteTag("{");
                    this._previousCharacterType = RtfCharacterType.Other;
                    return true;
                case '}':
                    this.WriteTag("}");
                    this._previousCharacterType = RtfCharacterType.Other;
                    return true;
                case '\u005C':
                    this.WriteTag("\\");
                    this._previousCharacterType = RtfCharacterType.Other;
                    return true;
            }

            CharacterType characterType = SerializationUtilities.GetCharacterType(c, this._currentGroupInfo.CharacterSettings);
            if (this._currentGroupInfo.CharacterFormatType != characterType)
            {
                if (forceWriteOtherFormatCharacters)
                    canWriteQuotedHexNumber = forceQuotedHexNumber;
                else
                    return false;
            }

            // ASCII characters go out literally. The RTF syntax characters were already handled
            // above.
            if (characterType == CharacterType.Ascii)
            {
                this._writer.Write(c);
            }
            else
            {
                // C1 control characters, U+0080 through U+009F.
                bool isC1Control = '\u0080' <= c && c <= '\u009F';
                bool forceUnicode = false;
                bool shouldAttemptedEscape = false;
                int currentCodePageForCharacterType = this.GetCurrentCodePageForCharacterType(characterType);
                // Checked only in the non-forced mode. If the current code page cannot encode the
                // character but the current font has a charset for it, the method refuses so that
                // a new run can pick a matching font and code page. If no charset fits, it falls
                // through and tries escaping.
                if (
                    !isC1Control &&
                    !forceWriteOtherFormatCharacters &&
                    !RtfUtilities.CanCodePageEncodeCharacter(currentCodePageForCharacterType, c))
                {
                    RichTextFont currentChosenFont = this.GetCurrentFontForCharacterType(characterType).GetValueOrDefault();
                    var fontCharSets = currentChosenFont.GetResolvedFontName(this._rootNode, this._currentGroupInfo.CharacterSettings, c).GetExtendedFontInfo(true).CharSets;
                    int? suggestedCharSet = RtfUtilities.GetCharSetForCharacterSimple(c, fontCharSets);
                    if (
                        suggestedCharSet != null)
                    {
                        // If the current code page can't encode the character but the current font
                        // has a charset for it, the run is split so that the font is preserved.
                        return false;
                    }
                    shouldAttemptedEscape = true;
                }

                var encoding = RtfUtilities.GetEncoding(currentCodePageForCharacterType);
                int byteCount;
                if (characterType == CharacterType.HighAnsi && isC1Control)
                {
                    // The C1 control codes can be escaped using the character's hex value.
                    // Avoid using the \u escape because otherwise the character could be
                    // skipped by being multiple bytes at the wrong code page.
                    forceUnicode = true;
                    byteCount = 1;
                    this._writeCharacterByteBuffer[0] = (byte)c;
                }
                else
                {
                    this._writeCharacterCharBuffer[0] = c;
                    // Encodes into the scratch buffer; byteCount is the number of bytes the code
                    // page produced for this character.
                    byteCount = encoding.GetBytes(this._writeCharacterCharBuffer, 0, 1, this._writeCharacterByteBuffer, 0);

                    // A lone '?' byte is treated as the encoder's substitution. Decoding it back
                    // shows whether the bytes really stand for the character; if not, hex output
                    // is dropped.
                    if (shouldAttemptedEscape || (byteCount == 1 && this._writeCharacterByteBuffer[0] == '?'))
                    {
                        // If we couldn't encode the character, check whether the bytes read back to the
                        // same character; if not, only the \u escape sequence is written.
                        encoding.GetChars(this._writeCharacterByteBuffer, 0, byteCount, this._writeCharacterCharBuffer, 0);
                        if (this._writeCharacterCharBuffer[0] != c)
                            canWriteQuotedHexNumber = false;
                    }
                }

                if (forceUnicode || !canWriteQuotedHexNumber || !encoding.IsSingleByte || byteCount != 1)
                {
                    this.SetCurrentUnicodeSkipCount(canWriteQuotedHexNumber ? byteCount : 1);
                    this.WriteTag("u", (short)c);
                }

                if (canWriteQuotedHexNumber)
                {
                    for (int byteIndex = 0; byteIndex < byteCount; byteIndex++)
                        this.WriteHexValueTag(this._writeCharacterByteBuffer[byteIndex]);
                }
                else
                {
                    this._writer.Write('?');
                }
            }

            // Set to Other even after a hex escape, since \'hh has exactly two digits and later
            // text cannot extend it.
            this._previousCharacterType = RtfCharacterType.Other;
            return true;
        }

        /// <summary>
        /// Updates group state before writing, because WriteFont and WriteCharacter read it. The
        /// state covers the settings, fonts and code pages (only when FontSettings exist) and the
        /// format type derived from the sample character. Single-font mode, used for list numbers,
        /// writes only \f or \af. Full mode writes the script prefixes and the \loch, \hich and
        /// \dbch font set. With null settings only the \cs reference is written.
        /// </summary>
        private void WriteCharacterSettings(
            CharacterSettings settings,
            string styleId = null,
            bool shouldWriteSingleFont = false,
            char sampleCharacter = DefaultSampleCharacter)
        {
            if (settings == null && styleId == null)
                return;

            if (settings != null)
            {
                this._currentGroupInfo.CharacterSettings = settings;

                // Without FontSettings the fonts and code pages stay those of the enclosing state,
                // for example the defaults restored by \pard\plain.
                if (settings.FontSettings != null)
                    this._currentGroupInfo.FontCharSetInfo = this.CreateFontCharSetInfo(settings, sampleCharacter);

                this._currentGroupInfo.CharacterFormatType = SerializationUtilities.GetCharacterType(sampleCharacter, settings);
                if (shouldWriteSingleFont)
                {
                    if (settings.UseComplexScriptFormatting == true)
                    {
                        this.WriteTag("ltrch");
                        this.WriteTag("fcs", 0);
                        this.WriteFont("af", this._currentGroupInfo.CharacterFormatType);
                        this.WriteTag("ltrch");
                        this.WriteTag("fcs", 1);
                    }
                    else
                    {
                        this.WriteFont("f", this._currentGroupInfo.CharacterFormatType);
                    }
                }
                else
                {
                    this.WriteCharacterSettingsPrefixInfo(settings);
                    this.WriteCharacterSettingsFont();
                    this.WriteNewLine();
                }

                this.WriteToggleProperty("cgrid", settings.SnapToGrid);

                // The percentage is truncated to an integer for \charscalex.
                if (settings.ExpandPercent != null)
                    this.WriteTag("charscalex", (int)settings.ExpandPercent.Value);

                if (settings.Border != null)
                {
                    this.WriteTag("chbrdr");
                    this.WriteBorder(settings.Border);
                }

                this.WriteShading(settings.Shading, ShadingType.Character);
                this.WriteTag(RtfUtilities.GetEmphasisTagName(settings.Emphasis));
                this.WriteToggleProperty("b", settings.Bold);
                this.WriteToggleProperty("caps", settings.AllCaps);
                this.WriteToggleProperty("scaps", settings.SmallCaps);
            }

            this.TryWriteStyleReference("cs", styleId);

            if (settings != null)
            {
                this.WriteColor("cf", settings.Color);

                if (settings.Spacing != null)
                {
                    // Character spacing is written twice: \expnd in quarter points and \expndtw in
                    // twips.
                    this.WriteQuarterPointExtent("expnd", settings.Spacing.Value);
                    this.WriteTag("expndtw", settings.Spacing.Value.GetTwipsAsInt());
                }

                if (settings.VerticalOffset != null)
                {
                    if (settings.VerticalOffset.Value.Emus >= 0)
                        this.WriteHalfPointExtent("up", settings.VerticalOffset);
                    else
                        this.WriteHalfPointExtent("dn", settings.VerticalOffset, true);
                }

                this.WriteToggleProperty("embo", settings.Emboss);
                // Half points rounded away from zero: 11 pt gives \fs22, and 10.25 pt gives 20.5,
                // written as \fs21.
                this.WriteHalfPointExtent("fs", settings.FontSize);

                Color? highlightColor = ColorUtilities.ResolveHighlightColor(settings.HighlightColor);
                if (highlightColor.HasValue)
                    this.WriteColor("highlight", highlightColor.Value);

                this.WriteToggleProperty("i", settings.Italics);
                this.WriteToggleProperty("impr", settings.Engrave);
                this.WriteHalfPointExtent("kerning", settings.FontKerning);

                if (settings.SuppressProofing == true)
                    this.WriteTag("noproof");

                this.WriteTag(RtfUtilities.GetRunVerticalAlignmentTagName(settings.VerticalAlignment));
                this.WriteToggleProperty("outl", settings.Outline);
                this.WriteToggleProperty("shad", settings.Shadow);
                this.WriteToggleProperty("strike", settings.StrikeThrough);
                this.WriteBooleanTag("striked", settings.DoubleStrikeThrough);
                this.WriteTag(RtfUtilities.GetUnderlineTypeTagName(settings.UnderlineType));
                this.WriteColor("ulc", settings.UnderlineColor);
                this.WriteToggleProperty("v", settings.Hidden);

                if (settings.WebHidden == true)
                    this.WriteTag("webhidden");
            }
        }

        /// <summary>
        /// Writes \af for the other script ranges and the current range's own font last with \f,
        /// after the selector for that range. For complex script, the complex-script font is given
        /// under both \loch and \hich. Format types outside the four cases write nothing.
        /// </summary>
        private void WriteCharacterSettingsFont()
        {
            switch (this._currentGroupInfo.CharacterFormatType)
            {
                default:
                    return;
                case CharacterType.Ascii:
                    this.WriteTag("hich");
                    this.WriteFont("af", CharacterType.HighAnsi);
                    this.WriteTag("dbch");
                    this.WriteFont("af", CharacterType.EastAsian);
                    this.WriteTag("loch");
                    this.WriteFont("f", CharacterType.Ascii);
                    return;
                case CharacterType.HighAnsi:
                    this.WriteTag("loch");
                    this.WriteFont("af", CharacterType.Ascii);
                    this.WriteTag("dbch");
                    this.WriteFont("af", CharacterType.EastAsian);
                    this.WriteTag("hich");
                    this.WriteFont("f", CharacterType.HighAnsi);
                    return;
                case CharacterType.EastAsian:
                    this.WriteTag("loch");
                    this.WriteFont("af", CharacterType.Ascii);
                    this.WriteTag("hich");
                    this.WriteFont("af", CharacterType.HighAnsi);
                    this.WriteTag("dbch");
                    this.WriteFont("f", CharacterType.EastAsian);
                    return;
                case CharacterType.ComplexScript:
                    this.WriteTag("loch");
                    this.WriteFont("af", CharacterType.ComplexScript);
                    this.WriteTag("dbch");
                    this.WriteFont("af", CharacterType.EastAsian);
                    this.WriteTag("hich");
                    this.WriteFont("f", CharacterType.ComplexScript);
                    return;
            }
        }

        /// <summary>
        /// Complex-script properties follow \rtlch\fcs1 and common properties follow \ltrch\fcs0.
        /// For right-to-left runs the two direction words are swapped, and the run's main \f is the
        /// complex-script font. With UseComplexScriptFormatting the common block comes first, so
        /// the complex-script block is the one in effect last.
        /// </summary>
        private void WriteCharacterSettingsPrefixInfo(CharacterSettings settings)
        {
            LanguageSettings characterLanguageSettings = settings.LanguageSettings;
            if (settings.UseComplexScriptFormatting == true)
            {
                this.WriteTag("ltrch");
                this.WriteTag("fcs", 0);
                if (characterLanguageSettings != null)
                {
                    this.WriteLanguage("lang", characterLanguageSettings.Language);
                    this.WriteLanguage("langfe", characterLanguageSettings.EastAsia);
                }

                this.WriteTag("ltrch");
                this.WriteTag("fcs", 1);
                this.WriteFont("af", CharacterType.ComplexScript);
                if (characterLanguageSettings != null)
                {
                    this.WriteLanguage("lang", characterLanguageSettings.ComplexScript);
                }

                this.WriteToggleProperty("ab", settings.ComplexScriptBold);
                this.WriteHalfPointExtent("afs", settings.ComplexScriptFontSize, false);
                this.WriteToggleProperty("ai", settings.ComplexScriptItalics);
            }
            else
            {
                bool isRightToLeft = settings.RightToLeft == true;

                // First, write the complex script information
                this.WriteTag(isRightToLeft ? "ltrch" : "rtlch");
                this.WriteTag("fcs", 1);
                this.WriteFont("af", CharacterType.ComplexScript);
                if (characterLanguageSettings != null)
                {
                    this.WriteLanguage("lang", characterLanguageSettings.ComplexScript);
                }

                this.WriteToggleProperty("ab", settings.ComplexScriptBold);
                this.WriteHalfPointExtent("afs", settings.ComplexScriptFontSize, false);
                this.WriteToggleProperty("ai", settings.ComplexScriptItalics);

                // Next, write the common information
                this.WriteTag(isRightToLeft ? "rtlch" : "ltrch");
                this.WriteTag("fcs", 0);
                if (isRightToLeft)
                {
                    this.WriteFont("f", CharacterType.ComplexScript);
                }
                if (characterLanguageSettings != null)
                {
                    this.WriteLanguage("lang", characterLanguageSettings.Language);
                    this.WriteLanguage("langfe", characterLanguageSettings.EastAsia);
                }
            }
        }

        /// <summary>
        /// Null colors write nothing; colors not in the table are written as index 0.
        /// </summary>
        private void WriteColor(string tagName, ColorInfo color)
        {
            if (color == null)
                return;

            this.WriteTag(tagName, this.GetColorIndex(color));
        }

        /// <summary>
        /// The mapping XML is written as UTF-8 bytes in hex, 64 bytes per line, inside an ignorable
        /// destination.
        /// </summary>
        private void WriteColorSchemeMapping()
        {
            this.WriteGroup(
                "colorschememapping",
                true,
                () =>
                {
                    this.WriteHexEncodedByteArray(Encoding.UTF8.GetBytes(ColorSchemeMappingRaw));
                });
        }

        /// <summary>
        /// Every table entry ends in ';'. The automatic entry writes only ';', which gives the
        /// empty first slot.
        /// </summary>
        private void WriteColorTable()
        {
            this.WriteGroup("colortbl", () => { this._colorTable.ForEach(this.WriteColorTableColor); });
        }

        /// <summary>
        /// For a real color it writes the theme-color tag (when the lookup gives one), tint or
        /// shade, then RGB. A color without a fixed value is resolved against the document as a
        /// text color.
        /// </summary>
        private void WriteColorTableColor(ColorInfo color)
        {
            if (!color.IsAutomatic)
            {
                this.WriteTag(RtfUtilities.GetThemeColorTypeTagName(color.ThemeColorType));
                byte? colorTint;
                byte? colorShade;
                SerializationUtilities.GetTintAndShadeValues(color.Tint, out colorTint, out colorShade);

                if (colorTint != null)
                    this.WriteTag("ctint", colorTint.Value);

                if (colorShade != null)
                    this.WriteTag("cshade", colorShade.Value);

                Color rgbColor = color.Color ?? color.GetResolvedColor(this._rootNode, AutomaticColorUsageType.Text);
                this.WriteTag("red", rgbColor.R);
                this.WriteTag("green", rgbColor.G);
                this.WriteTag("blue", rgbColor.B);
            }

            this.WriteCharacter(';', true, true, false);
            this.WriteNewLine();
        }

        /// <summary>
        /// These two tags are always written, regardless of document content.
        /// </summary>
        private void WriteCompatibilitySettings()
        {
            this.WriteTag("nocxsptable");
            this.WriteTag("nouicompat");
        }

        /// <summary>
        /// Document default character and paragraph formatting go into the ignorable \defchp and
        /// \defpap groups, each only when present.
        /// </summary>
        private void WriteDefaultSettings()
        {
            if (this._rootNode.Settings != null)
            {
                if (this._rootNode.Settings.DefaultCharacterSettings != null)
                {
                    this.WriteGroup(
                        "defchp",
                        true,
                        () =>
                        {
                            this.WriteCharacterSettings(this._rootNode.Settings.DefaultCharacterSettings);
                        });
                }

                if (this._rootNode.Settings.DefaultParagraphSettings != null)
                {
                    this.WriteGroup(
                        "defpap",
                        true,
                        () =>
                        {
                            this.WriteParagraphSettings(
                                this._rootNode.Settings.DefaultParagraphSettings,
                                ParagraphSettingsArea.DocumentDefaults);
                        });
                }
            }
        }

        /// <summary>
        /// Only hidden and hide-until-used styles produce a tag.
        /// </summary>
        private void WriteDisplayMode(StyleDisplayMode displayMode)
        {
            switch (displayMode)
            {
                case StyleDisplayMode.Hidden:
                    this.WriteTag("shidden");
                    break;
                case StyleDisplayMode.HideUntilUsed:
                    this.WriteTag("ssemihidden", 1);
                    break;
            }
        }

        /// <summary>
        /// Writes the body by walking the tree with SaveVisitor. It relies on the numbering and
        /// tables produced by Initialize.
        /// </summary>
        private void WriteDocument()
        {
            var saveVisitor = new SaveVisitor(this);
            this._rootNode.Accept(saveVisitor);
        }

        /// <summary>
        /// Writes \info. Creation and revision times default to the current local time when
        /// properties are missing. Author and manager are trimmed and skipped when blank. The
        /// operator falls back to the author, then to Environment.UserName.
        /// </summary>
        private void WriteDocumentInfo()
        {
            this.WriteGroup("info", () =>
                {
                    var created = DateTime.Now;
                    var modified = DateTime.Now;

                    DocumentProperties properties = this._rootNode.DocumentProperties;
                    if (properties != null)
                    {
                        var lastModifiedBy = properties.LastModifiedBy;

                        if (!string.IsNullOrEmpty(properties.Title))
                        {
                            this.WriteGroup("title", () => { this.WriteText(properties.Title); });
                        }

                        if (!string.IsNullOrEmpty(properties.Subject))
                        {
                            this.WriteGroup("subject", () => { this.WriteText(properties.Subject); });
                        }

                        if (!string.IsNullOrWhiteSpace(properties.Author))
                        {
                            if (string.IsNullOrWhiteSpace(lastModifiedBy))
                                lastModifiedBy = properties.Author;

                            this.WriteGroup("author", () => { this.WriteText(properties.Author.Trim()); });
                        }

                        if (!string.IsNullOrEmpty(properties.Keywords))
                        {
                            this.WriteGroup("keywords", () => { this.WriteText(properties.Keywords); });
                        }

                        if (!string.IsNullOrEmpty(properties.Comments))
                        {
                            this.WriteGroup("doccomm", () => { this.WriteText(properties.Comments); });
                        }

                        // Reached only when document properties exist, so documents without
                        // properties get no \operator.
                        if (string.IsNullOrWhiteSpace(lastModifiedBy))
                            lastModifiedBy = Environment.UserName;

                        if (!string.IsNullOrWhiteSpace(lastModifiedBy))
                        {
                            int startIndex = 0;
                            // Written with forced hex escaping: characters outside the current
                            // format type become \'hh bytes instead of refusing, since a run
                            // cannot be split inside \info.
                            this.WriteGroup("operator", () => { this.WriteText(lastModifiedBy.Trim(), ref startIndex, false, true); });
                        }

                        if (properties.Created != null)
                            created = properties.Created.Value;

                        if (properties.LastModified != null)
                            modified = properties.LastModified.Value;
                    }

                    // Each timestamp is written as its year, month, day, hour, minute and second
                    // components.
                    this.WriteGroup("creatim", () =>
                        {
                            this.WriteTag("yr", created.Year);
                            this.WriteTag("mo", created.Month);
                            this.WriteTag("dy", created.Day);
                            this.WriteTag("hr", created.Hour);
                            this.WriteTag("min", created.Minute);
                            this.WriteTag("sec", created.Second);
                        });
                    this.WriteGroup("revtim", () =>
                        {
                            this.WriteTag("yr", modified.Year);
                            this.WriteTag("mo", modified.Month);
                            this.WriteTag("dy", modified.Day);
                            this.WriteTag("hr", modified.Hour);
                            this.WriteTag("min", modified.Minute);
                            this.WriteTag("sec", modified.Second);
                        });

                    if (properties != null)
                    {
                        if (!string.IsNullOrWhiteSpace(properties.Manager))
                        {
                            this.WriteGroup("manager", true, () => { this.WriteText(properties.Manager.Trim()); });
                        }

                        if (!string.IsNullOrEmpty(properties.Company))
                        {
                            this.WriteGroup("company", true, () => { this.WriteText(properties.Company); });
                        }

                        if (!string.IsNullOrEmpty(properties.Category))
                        {
                            this.WriteGroup("category", true, () => { this.WriteText(properties.Category); });
                        }
                    }
                });
        }

        /// <summary>
        /// \deftab in twips when settings exist; \viewbksp1 is always written.
        /// </summary>
        private void WriteDocumentSettings()
        {
            var documentSettings = this._rootNode.Settings;
            if (documentSettings != null)
            {
                this.WriteTag("deftab", documentSettings.DefaultTabStop.GetTwipsAsInt());
            }

            this.WriteTag("viewbksp", 1);
        }

        /// <summary>
        /// Writes floating-table positioning: anchors, alignments, offsets in twips and distances
        /// from surrounding text. Negative X or Y offsets use the separate negative tags, for
        /// example -200 twips gives \tposnegx-200.
        /// </summary>
        private void WriteFloatingTableSettings(FloatingTableSettings floatingSettings)
        {
            if (floatingSettings == null)
                return;

            if (floatingSettings.VerticalAnchor != null)
            {
                switch (floatingSettings.VerticalAnchor.Value)
                {
                    case TextFrameAnchor.Page:
                        this.WriteTag("tpvpg");
                        break;
                    case TextFrameAnchor.Margin:
                        this.WriteTag("tpvmrg");
                        break;
                    case TextFrameAnchor.Text:
                        this.WriteTag("tpvpara");
                        break;
                }
            }

            if (floatingSettings.VerticalAlignment != null)
            {
                switch (floatingSettings.VerticalAlignment.Value)
                {
                    case TextFrameVerticalAlignment.Bottom:
                        this.WriteTag("tposyb");
                        break;
                    case TextFrameVerticalAlignment.Center:
                        this.WriteTag("tposyc");
                        break;
                    case TextFrameVerticalAlignment.Inline:
                        this.WriteTag("tposyil");
                        break;
                    case TextFrameVerticalAlignment.Inside:
                        this.WriteTag("tposyin");
                        break;
                    case TextFrameVerticalAlignment.Outside:
                        this.WriteTag("tposyout");
                        break;
                    case TextFrameVerticalAlignment.Top:
                        this.WriteTag("tposyt");
                        break;
                }
            }

            if (floatingSettings.HorizontalAnchor != null)
            {
                switch (floatingSettings.HorizontalAnchor.Value)
                {
                    case TextFrameAnchor.Page:
                        this.WriteTag("tphpg");
                        break;
                    case TextFrameAnchor.Margin:
                        this.WriteTag("tphmrg");
                        break;
                    case TextFrameAnchor.Text:
                        this.WriteTag("tphcol");
                        break;
                }
            }

            if (floatingSettings.HorizontalAlignment != null)
            {
                switch (floatingSettings.HorizontalAlignment.Value)
                {
                    case TextFrameHorizontalAlignment.Center:
                        this.WriteTag("tposxc");
                        break;
                    case TextFrameHorizontalAlignment.Inside:
                        this.WriteTag("tposxi");
                        break;
                    case TextFrameHorizontalAlignment.Left:
                        this.WriteTag("tposxl");
                        break;
                    case TextFrameHorizontalAlignment.Outside:
                        this.WriteTag("tposxo");
                        break;
                    case TextFrameHorizontalAlignment.Right:
                        this.WriteTag("tposxr");
                        break;
                }
            }

            if (floatingSettings.X != null)
            {
                int xTwips = floatingSettings.X.Value.GetTwipsAsInt();
                if (xTwips < 0)
                    this.WriteTag("tposnegx", xTwips);
                else
                    this.WriteTag("tposx", xTwips);
            }

            if (floatingSettings.Y != null)
            {
                int yTwips = floatingSettings.Y.Value.GetTwipsAsInt();
                if (yTwips < 0)
                    this.WriteTag("tposnegy", yTwips);
                else
                    this.WriteTag("tposy", yTwips);
            }

            if (floatingSettings.LeftFromText != null)
                this.WriteTag("tdfrmtxtLeft", floatingSettings.LeftFromText.Value.GetTwipsAsInt());

            if (floatingSettings.TopFromText != null)
                this.WriteTag("tdfrmtxtTop", floatingSettings.TopFromText.Value.GetTwipsAsInt());

            if (floatingSettings.RightFromText != null)
                this.WriteTag("tdfrmtxtRight", floatingSettings.RightFromText.Value.GetTwipsAsInt());

            if (floatingSettings.BottomFromText != null)
                this.WriteTag("tdfrmtxtBottom", floatingSettings.BottomFromText.Value.GetTwipsAsInt());
        }

        /// <summary>
        /// Takes the current group's font for the range (the minor theme font when none is set) and
        /// that range's code page. A theme font in the ASCII slot is looked up as high-ANSI, so the
        /// key becomes, for example, the minor high-ANSI slot with code page 1252.
        /// </summary>
        private void WriteFont(string tagName, CharacterType characterType)
        {
            var currentFontForCharType = this.GetCurrentFontForCharacterType(characterType) ?? (RichTextFont)ThemeFontType.MinorFont;
            int currentCodePage = this.GetCurrentCodePageForCharacterType(characterType);
            if (currentFontForCharType.ThemeType != ThemeFontType.None && characterType == CharacterType.Ascii)
            {
                // If a character has a theme font assigned to it, we treat the original character type as HighAnsi to preserve the right font value.
                characterType = CharacterType.HighAnsi;
            }

            this.WriteFont(tagName, currentFontForCharType, characterType, currentCodePage);
        }

        /// <summary>
        /// Builds the key from a named or theme font and writes its \f number. A font that was
        /// never registered writes nothing.
        /// </summary>
        private void WriteFont(string tagName, RichTextFont font, CharacterType characterType, int codePage)
        {
            var key = FontCodePagePair.Create(font, characterType, codePage);

            int fontIndex;
            if (!this._fontTableIndexByFontNameAndCodePage.TryGetValue(key, out fontIndex))
                return;

            this.WriteTag(tagName, fontIndex);
        }

        /// <summary>
        /// Rows are written in the order they were added, so \f numbers appear ascending within
        /// each numbering block.
        /// </summary>
        private void WriteFontTable()
        {
            this.WriteNewLine();

            this.WriteGroup(
                "fonttbl",
                () => { this._fontTable.ForEach(this.WriteFontTableEntry); });
        }

        /// <summary>
        /// Each row is a group containing the theme-slot tag, \fN, \fbidi, the family, \fcharset,
        /// the pitch, the name with any charset suffix, and a terminating ';'.
        /// </summary>
        private void WriteFontTableEntry(FontTableEntry fontTableEntry)
        {
            this.WriteGroup(() =>
                {
                    switch (fontTableEntry.ThemeType)
                    {
                        case RtfThemeFontType.MajorLowAnsi:
                            this.WriteTag("flomajor");
                            break;
                        case RtfThemeFontType.MajorHighAnsi:
                            this.WriteTag("fhimajor");
                            break;
                        case RtfThemeFontType.MajorDoubleByte:
                            this.WriteTag("fdbmajor");
                            break;
                        case RtfThemeFontType.MajorComplexScript:
                            this.WriteTag("fbimajor");
                            break;
                        case RtfThemeFontType.MinorLowAnsi:
                            this.WriteTag("flominor");
                            break;
                        case RtfThemeFontType.MinorHighAnsi:
                            this.WriteTag("fhiminor");
                            break;
                        case RtfThemeFontType.MinorDoubleByte:
                            this.WriteTag("fdbminor");
                            break;
                        case RtfThemeFontType.MinorComplexScript:
                            this.WriteTag("fbiminor");
                            break;
                        case RtfThemeFontType.None:
                            break;
                    }

                    this.WriteTag("f", fontTableEntry.FontIndex);
                    this.WriteTag("fbidi");

                    switch (fontTableEntry.FontInfo.FontFamilyInternal)
                    {
                        case FontFamilyInternal.DontCare:
                            this.WriteTag("fnil");
                            break;
                        case FontFamilyInternal.Roman:
                            this.WriteTag("froman");
                            break;
                        case FontFamilyInternal.Swiss:
                            this.WriteTag("fswiss");
                            break;
                        case FontFamilyInternal.Modern:
                            this.WriteTag("fmodern");
                            break;
                        case FontFamilyInternal.Script:
                            this.WriteTag("fscript");
                            break;
                        case FontFamilyInternal.Decorative:
                            this.WriteTag("fdecor");
                            break;
                    }

                    this.WriteTag("fcharset", fontTableEntry.CharSet);

                    switch (fontTableEntry.FontInfo.FontPitch)
                    {
                        case RtfFontPitch.Default:
                            this.WriteTag("fprq", 0);
                            break;
                        case RtfFontPitch.Fixed:
                            this.WriteTag("fprq", 1);
                            break;
                        case RtfFontPitch.Variable:
                            this.WriteTag("fprq", 2);
                            break;
                    }

                    // The name passes through GetSafeFontName. The charset suffix is appended
                    // directly, giving the charset-specific name variant.
                    this.WriteText(fontTableEntry.Name.GetSafeFontName());
                    string suffix = RtfUtilities.GetCharSetFontNameSuffixes(fontTableEntry.CharSet);
                    if (suffix != null)
                        this.WriteText(suffix);

                    this.WriteCharacter(';', true, true, false);
                });
        }

        /// <summary>
        /// Writes the assembly's name and version into the ignorable \generator destination.
        /// </summary>
        private void WriteGenerator()
        {
            string productName = typeof(RtfSerializer).Assembly.GetName().Name;
            string productVersion = typeof(RtfSerializer).Assembly.GetName().Version.ToString();
            string generator = productName + ", " + productVersion;

            this.WriteGroup("generator", true, () =>
                {
                    this.WriteText(generator);
                    this.WriteCharacter(';', true, true, false);
                });
        }

        /// <summary>
        /// The WriteGroup overloads all end in the last one, which runs the callback between a
        /// start and an end. Any group-state changes the callback makes are therefore undone
        /// afterwards.
        /// </summary>
        private void WriteGroup(Action saveGroupContents)
        {
            this.WriteGroup(null, null, false, saveGroupContents);
        }

        private void WriteGroup(string tagName, Action saveGroupContents)
        {
            this.WriteGroup(tagName, null, false, saveGroupContents);
        }

        private void WriteGroup(string tagName, bool isDestinationIgnorable, Action saveGroupContents)
        {
            this.WriteGroup(tagName, null, isDestinationIgnorable, saveGroupContents);
        }

        private void WriteGroup(string tagName, int tagValue, Action saveGroupContents)
        {
            this.WriteGroup(tagName, tagValue, false, saveGroupContents);
        }

        /// <summary>
        /// Core group writer: start, contents, end.
        /// </summary>
        private void WriteGroup(string tagName, int? tagValue, bool isDestinationIgnorable, Action saveGroupContents)
        {
            this.WriteGroupStart(tagName, tagValue, isDestinationIgnorable);
            saveGroupContents();
            this.WriteGroupEnd();
        }

        /// <summary>
        /// Pops the saved state before writing '}', so the formatting state matches the enclosing
        /// group again.
        /// </summary>
        private void WriteGroupEnd()
        {
            this._currentGroupInfo = this._groupInfoStack.Pop();
            this._writer.Write("}");
            this._previousCharacterType = RtfCharacterType.Other;
            this.WriteNewLine();
        }

        /// <summary>
        /// Pushes a copy of the current state, so changes inside the group modify only the live
        /// field. The \* prefix marks the destination word as ignorable for readers that do not
        /// know it.
        /// </summary>
        private void WriteGroupStart(string tagName = null, int? tagValue = null, bool isDestinationIgnorable = false)
        {
            this._groupInfoStack.Push(this._currentGroupInfo);
            this._writer.Write("{");
            this._previousCharacterType = RtfCharacterType.Other;

            if (tagName != null)
            {
                if (isDestinationIgnorable)
                    this._writer.Write("\\*");

                if (tagValue != null)
                    this.WriteTag(tagName, tagValue.Value);
                else
                    this.WriteTag(tagName);
            }
        }

        /// <summary>
        /// Converts points to half points, rounding away from zero, and negates when asked, as
        /// needed for \dn.
        /// </summary>
        private void WriteHalfPointExtent(string tagName, Extent? extent, bool shouldNegate = false)
        {
            if (extent == null)
                return;

            int value = (int)((extent.Value.Points * 2).MidpointRoundingAwayFromZero());

            if (shouldNegate)
                value *= -1;

            this.WriteTag(tagName, value);
        }

        /// <summary>
        /// Header order: default info, fonts and colors first because everything after refers to
        /// them, then defaults, styles, lists, generator, info, settings and background.
        /// </summary>
        private void WriteHeader()
        {
            this.WriteHeaderDefaultInfo();

            this.WriteFontTable();
            this.WriteColorTable();
            this.WriteDefaultSettings();
            this.WriteStyleSheet();
            this.WriteListTable();
            this.WriteListOverrideTable();
            this.WriteGenerator();
            this.WriteDocumentInfo();
            this.WriteDocumentSettings();
            this.WriteCompatibilitySettings();
            this.WriteBackground();
        }

        private void WriteHeaderDefaultInfo()
        {
            var documentSettings = this._rootNode.Settings
                ?? new DocumentSettings();

            LanguageSettings documentLanguageSettings = (documentSettings.DefaultCharacterSettings
                ?? new CharacterSettings()).LanguageSettings
                ?? new LanguageSettings();

            LanguageSettings themeLanguageSettings = documentSettings.ThemeFontLanguageSettings ?? new LanguageSettings();

            int? languageComplexScript = RtfUtilities.GetLanguageId(documentLanguageSettings.ComplexScript);
            int? languageEastAsia = RtfUtilities.GetLanguageId(documentLanguageSettings.EastAsia);
            int? languageLatin = RtfUtilities.GetLanguageId(documentLanguageSettings.Language);
            int? themeLanguageComplexScript = RtfUtilities.GetLanguageId(themeLanguageSettings.ComplexScript);
            int? themeLanguageEastAsia = RtfUtilities.GetLanguageId(themeLanguageSettings.EastAsia);
            int? themeLanguageLatin = RtfUtilities.GetLanguageId(themeLanguageSettings.Language);

            if (languageComplexScript != null)
            {
                this.WriteTag("adeflang", languageComplexScript.Value);
            }

            this.WriteTag("ansi");
            this.WriteTag("ansicpg", 1252);
            this.SetCurrentUnicodeSkipCount(1);

            this.WriteFont("adeff", ThemeFontType.MinorFont, CharacterType.ComplexScript, RtfSpec.GetCodePage(0));
            // Only a name-and-charset tuple is used; anything else falls back to the serif font
            // with charset 0. RtfSpec.GetCodePage turns the charset into the code page used in the
            // key.
            var docFont = this._rootNode?.GetDefaultFont() as Tuple<string, int>;
            if (docFont != null)
            {
                this.WriteFont("deff", docFont.Item1, CharacterType.Ascii, RtfSpec.GetCodePage(docFont.Item2));
            }
            else
            {
                this.WriteFont("deff", "Times New Roman", CharacterType.Ascii, RtfSpec.GetCodePage(0));
            }

            this.WriteFont("stshfloch", ThemeFontType.MinorFont, CharacterType.HighAnsi, RtfSpec.GetCodePage(0));
            this.WriteFont("stshfbi", ThemeFontType.MinorFont, CharacterType.ComplexScript, RtfSpec.GetCodePage(0));
            // The result is ignored: a missing East Asian entry for this code page simply writes
            // no \stshfdbch.
            this.TryWriteFont("stshfdbch", ThemeFontType.MinorFont, CharacterType.EastAsian, RtfSpec.GetCodePage(136));
            this.WriteFont("stshfhich", ThemeFontType.MinorFont, CharacterType.HighAnsi, RtfSpec.GetCodePage(0));

            if (languageLatin != null)
            {
                this.WriteTag("deflang", languageLatin.Value);
            }
            if (languageEastAsia != null)
            {
                this.WriteTag("deflangfe", languageEastAsia.Value);
            }
            if (themeLanguageLatin != null)
            {
                this.WriteTag("themelang", themeLanguageLatin.Value);
            }
            if (themeLanguageEastAsia != null)
            {
                this.WriteTag("themelangfe", themeLanguageEastAsia.Value);
            }
            if (themeLanguageComplexScript != null)
            {
                this.WriteTag("themelangcs", themeLanguageComplexScript.Value);
            }
        }

        /// <summary>
        /// Emits one lowercase hex digit for a value from 0 to 15.
        /// </summary>
        private void WriteHexDigit(int value)
        {
            if (value < 10)
                this._writer.Write((char)('0' + value));
            else
                this._writer.Write((char)('a' + (value - 10)));
        }

        /// <summary>
        /// Reads in 4096-byte chunks and writes two hex digits per byte, with a newline before
        /// every 64th byte. The counter survives across chunks, so 130 bytes give lines of 64, 64
        /// and 2 bytes however the reads split.
        /// </summary>
        private void WriteHexEncodedByteArray(Stream stream)
        {
            int hexDigitsWritten = 0;

            byte[] buffer = new byte[4096];

            while (true)
            {
                int bytesRead = stream.Read(buffer, 0, buffer.Length);
                if (bytesRead == 0)
                    break;

                for (int i = 0; i < bytesRead; i++)
                {
                    if (hexDigitsWritten != 0 && hexDigitsWritten % 64 == 0)
                        this.WriteNewLine();

                    this.WriteHexValue(buffer[i]);

                    hexDigitsWritten++;
                }
            }
        }

        /// <summary>
        /// Same layout as the stream version: 64 bytes, that is 128 hex digits, per line.
        /// </summary>
        private void WriteHexEncodedByteArray(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                if (i != 0 && i % 64 == 0)
                    this.WriteNewLine();

                this.WriteHexValue(bytes[i]);
            }
        }

        /// <summary>
        /// A space separates the digits from a preceding control word. Otherwise "\wmetafile8"
        /// followed by "01" would read as the parameter 801.
        /// </summary>
        private void WriteHexValue(byte value)
        {
            if ((this._previousCharacterType & RtfCharacterType.TagValueOrName) != 0)
                this.WriteSpace();

            this.WriteHexValueRaw(value);
            this._previousCharacterType = RtfCharacterType.Other;
        }

        /// <summary>
        /// High nibble first, so 0xA7 gives "a7".
        /// </summary>
        private void WriteHexValueRaw(byte value)
        {
            this.WriteHexDigit((value & 0xF0) >> 4);
            this.WriteHexDigit(value & 0x0F);
        }

        /// <summary>
        /// Writes \'hh and marks TagValue, so WriteText adds a space before following digits or
        /// spaces.
        /// </summary>
        private void WriteHexValueTag(byte value)
        {
            this._writer.Write("\\'");
            this.WriteHexValueRaw(value);
            this._previousCharacterType = RtfCharacterType.TagValue;
        }

        /// <summary>
        /// With CharacterPercent, writes 22 twips per unit to the twips tag (skipped when negative)
        /// and the signed value to the character-unit tag. For example, 200 gives \lin4400\culi200.
        /// Otherwise the extent is written in twips, negated for hanging; a 360-twip hanging indent
        /// gives \fi-360, and a missing extent gives 0.
        /// </summary>
        private void WriteIndentation(Indentation indentation, string twipsTagName, string characterUnitsTagName, bool isNegative = false)
        {
            int multiplier = isNegative ? -1 : 1;
            if (indentation.CharacterPercent != null)
            {
                if (!isNegative)
                {
                    const int WordTwipsToCharacterConversionFactor = 22;
                    WriteTag(twipsTagName, multiplier * (WordTwipsToCharacterConversionFactor * indentation.CharacterPercent.Value));
                }
                WriteTag(characterUnitsTagName, multiplier * indentation.CharacterPercent.Value);
                return;
            }

            Extent twipsExtentValue = indentation.Extent ?? new Extent();
            WriteTag(twipsTagName, multiplier * twipsExtentValue.GetTwipsAsInt());
        }

        /// <summary>
        /// \li and \ri are taken from the start or end side by paragraph direction and are written
        /// only when an extent exists. \lin and \rin always come from Start and End and are always
        /// written, as 0 when missing.
        /// </summary>
        private void WriteIndentationSettings(ParagraphIndentationSettings settings, bool isRightToLeft)
        {
            if (settings == null)
                return;

            Indentation rightIndent = settings.End ?? new Indentation();
            FirstLineIndentation? firstLineIndentation = settings.FirstLine;
            Indentation leftIndent = settings.Start ?? new Indentation();

            if (firstLineIndentation != null)
            {
                this.WriteIndentation(firstLineIndentation.Value.Indentation,
                    "fi",
                    "cufi",
                    firstLineIndentation.Value.IsHanging);
            }

            var startIndentation = isRightToLeft ? rightIndent : leftIndent;
            if (startIndentation.Extent != null)
                this.WriteTag("li", startIndentation.Extent.Value.GetTwipsAsInt());

            var endIndentation = isRightToLeft ? leftIndent : rightIndent;
            if (endIndentation.Extent != null)
                this.WriteTag("ri", endIndentation.Extent.Value.GetTwipsAsInt());

            this.WriteIndentation(leftIndent, "lin", "culi");
            this.WriteIndentation(rightIndent, "rin", "curi");
        }

        /// <summary>
        /// Writes nothing when the language is null or has no numeric id.
        /// </summary>
        private void WriteLanguage(string tagName, string language)
        {
            if (language == null)
                return;

            var languageId = RtfUtilities.GetLanguageId(language);
            if (languageId == null)
                return;

            this.WriteTag(tagName, languageId.Value);
        }

        /// <summary>
        /// Converts level text into \leveltext with a leading length byte, where placeholders %1 to
        /// %9 become \'00 to \'08, and \levelnumbers, which lists the 1-based positions of the
        /// placeholders. Example: "%1.%2." has length 4, giving \'04\'00.\'01.; and levelnumbers
        /// \'01\'03;. It also reports the first literal character.
        /// </summary>
        private void WriteLevelTextAndNumbers(string levelText, out char? firstLiteralCharInLevelText)
        {
            firstLiteralCharInLevelText = null;

            if (levelText == null)
                return;

            int byteCount = 0;

            for (int i = 0; i < levelText.Length; i++)
            {
                char ch = levelText[i];

                if (ch == '%' && i + 1 < levelText.Length)
                {
                    char next = levelText[i + 1];
                    if ('1' <= next && next <= '9')
                    {
                        // Note: 1 - 9 == 0 - 8; they are zero relative so we can translate directly.
                        i++;
                    }
                }
                else
                {
                    if (firstLiteralCharInLevelText == null)
                        firstLiteralCharInLevelText = ch;
                }

                byteCount++;
            }

            // The length must fit in one byte, so level text of more than 255 units writes neither
            // group.
            if (byteCount > byte.MaxValue)
                return;

            var levelNumberPositions = new List<int>();

            this.WriteGroup("leveltext", () =>
                {
                    this.WriteHexValueTag((byte)byteCount);
                    int levelTextPosition = 1;
                    for (int i = 0; i < levelText.Length; i++, levelTextPosition++)
                    {
                        char ch = levelText[i];

                        if (ch == '%' && i + 1 < levelText.Length)
                        {
                            char next = levelText[i + 1];

                            if ('1' <= next && next <= '9')
                            {
                                // Note: 1 - 9 == 0 - 8; they are zero relative so we can translate directly.
                                i++;
                                levelNumberPositions.Add(levelTextPosition);

                                byte representation = (byte)(next - '1');
                                this.WriteHexValueTag(representation);
                                continue;
                            }
                        }

                        this.WriteCharacter(ch, false, true, false);
                    }

                    this.WriteCharacter(';', true, true, false);
                });

            this.WriteGroup("levelnumbers", () =>
                {
                    for (int i = 0; i < levelNumberPositions.Count; i++)
                    {
                        this.WriteHexValueTag((byte)levelNumberPositions[i]);
                    }

                    this.WriteCharacter(';', true, true, false);
                });
        }

        /// <summary>
        /// Writes a \list entry with the abstract id as \listid. When the template points to a
        /// numbering style through NumStyleLink, the levels come from that style's template and
        /// \liststyleid names it. A template that defines a style also gets the style's name and
        /// properties.
        /// </summary>
        private void WriteList(ListTemplateWrapper listTemplateWrapper)
        {
            this.WriteGroup("list", () =>
                {
                    int abstractNumId = listTemplateWrapper.AbstractNumId;
                    int? liststyleID = null;
                    var listTemplateToSerialize = listTemplateWrapper;
                    ListTemplateWrapper styleTemplateWrapper;
                    if (
                        listTemplateWrapper.NumStyleLink != null &&
                        this._listTemplateByListStyleId.TryGetValue(listTemplateWrapper.NumStyleLink, out styleTemplateWrapper))
                    {
                        listTemplateToSerialize = styleTemplateWrapper;
                        liststyleID = styleTemplateWrapper.AbstractNumId;
                    }

                    switch (listTemplateToSerialize.ListTemplate.ListType)
                    {
                        case ListType.Hybrid:
                            this.WriteTag("listhybrid");
                            break;
                        case ListType.NumberedWithoutDecimalsAndSingleline:
                            this.WriteBooleanTag("listsimple", false);
                            break;
                        case ListType.NumberedWithDecimalsAndMultiLine:
                            this.WriteBooleanTag("listsimple", true);
                            break;
                    }

                    this.WriteListLevelDefinitions(listTemplateToSerialize.ListTemplate.LevelDefinitions);
                    this.WriteTag("listid", abstractNumId);

                    if (liststyleID != null)
                        this.WriteTag("liststyleid", liststyleID.Value);

                    if (listTemplateWrapper.StyleLink != null)
                    {
                        // Indexing Styles by id; a null result skips the name and properties.
                        var listStyle = this._rootNode.Styles[listTemplateWrapper.StyleLink];
                        if (listStyle != null)
                        {
                            this.WriteGroup("liststylename", true, () => { this.WriteStyleName(listStyle); });
                            this.WriteStyleProperties(listStyle, true);
                        }
                    }
                });
        }

        /// <summary>
        /// Writes one \listlevel. The start value is the level's own Start, then the override, then
        /// 1. \levelnorestart is written when RestartAtLevel is -1 or differs from the level just
        /// above: level 2 restarting at 1 writes nothing, while restarting at 0 writes the tag.
        /// </summary>
        private void WriteListLevelDefinition(ListLevelDefinition levelDefinition, int? startOverride = null)
        {
            this.WriteGroup("listlevel", () =>
                {
                    this.WriteNumberFormat("levelnfc", levelDefinition.NumberFormat);
                    this.WriteNumberFormat("levelnfcn", levelDefinition.NumberFormat);

                    this.WriteNumberAlignment("leveljc", levelDefinition.NumberAlignment);
                    this.WriteNumberAlignment("leveljcn", levelDefinition.NumberAlignment);
                    this.WriteNumberSuffix(levelDefinition.NumberSuffix);

                    int start = levelDefinition.Start ?? startOverride ?? 1;
                    this.WriteTag("levelstartat", start);

                    if (levelDefinition.RestartAtLevel != null && (levelDefinition.RestartAtLevel == -1 || levelDefinition.RestartAtLevel != levelDefinition.Level - 1))
                        this.WriteToggleProperty("levelnorestart", true);

                    this.WriteToggleProperty("levellegal", levelDefinition.UseLegalNumberFormat);

                    char? firstLiteralCharInLevelText;
                    this.WriteLevelTextAndNumbers(levelDefinition.LevelText, out firstLiteralCharInLevelText);

                    // Number formatting uses single-font mode, with the first literal character of
                    // the level text as sample, so the font and code page fit characters such as
                    // bullets.
                    this.WriteCharacterSettings(levelDefinition.NumberSettings, null, true, firstLiteralCharInLevelText ?? DefaultSampleCharacter);
                    this.WriteParagraphSettings(levelDefinition.ParagraphSettings, ParagraphSettingsArea.ListLevelDefinition, 0, levelDefinition.ParagraphStyleId);
                });
        }

        /// <summary>
        /// Places definitions by level in slots 0 to 8. Levels out of range are ignored and a
        /// repeated level keeps the last one. Gaps up to the highest level are filled with empty
        /// definitions, so levels 0 and 2 produce three \listlevel groups. An empty collection
        /// writes none.
        /// </summary>
        private void WriteListLevelDefinitions(ListLevelDefinitionCollection collection)
        {
            var levelDefLookup = new ListLevelDefinition[9];
            int maxLevelCount = -1;
            foreach (var levelDefinition in collection)
            {
                if (levelDefinition.Level >= 0 && 9 > levelDefinition.Level)
                {
                    levelDefLookup[levelDefinition.Level] = levelDefinition;
                    maxLevelCount = Math.Max(maxLevelCount, levelDefinition.Level);
                }
            }

            for (int i = 0; i <= maxLevelCount; i++)
            {
                ListLevelDefinition levelDefinition = levelDefLookup[i] ?? new ListLevelDefinition { Level = i };
                this.WriteListLevelDefinition(levelDefinition);
            }
        }

        /// <summary>
        /// Writes one \listoverride tying the \ls number to its template's abstract id.
        /// </summary>
        private void WriteListOverride(ListWrapper listWrapper)
        {
            this.WriteGroup("listoverride", () =>
                {
                    int overrideCount = listWrapper.List.LevelOverrides.Count;

                    this.WriteTag("listid", listWrapper.ListTemplateWrapper.AbstractNumId);
                    this.WriteTag("listoverridecount", overrideCount);
                    this.WriteTag("ls", listWrapper.NumId);

                    if (listWrapper.List.Id != null)
                    {
                        // If the list id isn't a number equal to the index it's assigned to,
                        // we write it out so that it can be restored.
                        int id;
                        // The model id is kept in \*\IGStyleId only when it is not the decimal
                        // form of the \ls number: Id "3" with number 3 is omitted, "abc" is
                        // written.
                        if (int.TryParse(listWrapper.List.Id, out id) == false || id != listWrapper.NumId)
                        {
                            this.WriteGroup("IGStyleId", true, () => { this.WriteText(listWrapper.List.Id); });
                        }
                    }

                    this.WriteListLevelOverrides(listWrapper.List.LevelOverrides);
                });
        }

        /// <summary>
        /// A replacement definition gets \listoverrideformat and its own \listlevel, which takes
        /// the start override when the definition has no Start. A start override without a
        /// definition is written as \listoverridestartat\levelstartatN.
        /// </summary>
        private void WriteListLevelOverride(ListLevelOverride levelOverride, int overrideCount)
        {
            this.WriteGroup("lfolevel", () =>
                {
                    if (levelOverride.LevelDefinition != null)
                        this.WriteTag("listoverrideformat", overrideCount);

                    if (levelOverride.StartOverride != null)
                    {
                        this.WriteTag("listoverridestartat");
                        if (levelOverride.LevelDefinition == null)
                        {
                            this.WriteTag("levelstartat", levelOverride.StartOverride.Value);
                        }
                    }

                    if (levelOverride.LevelDefinition != null)
                    {
                        this.WriteListLevelDefinition(levelOverride.LevelDefinition, levelOverride.StartOverride);
                    }
                });
        }

        /// <summary>
        /// Packs overrides by level like WriteListLevelDefinitions, filling gaps with empty
        /// overrides. It passes the highest level plus one as the count for each.
        /// </summary>
        private void WriteListLevelOverrides(ListLevelOverrideCollection collection)
        {
            var levelOverrideLookup = new ListLevelOverride[9];
            int maxLevelCount = -1;
            foreach (var levelOverride in collection)
            {
                if (levelOverride.Level >= 0 && 9 > levelOverride.Level)
                {
                    levelOverrideLookup[levelOverride.Level] = levelOverride;
                    maxLevelCount = Math.Max(maxLevelCount, levelOverride.Level);
                }
            }

            for (int i = 0; i <= maxLevelCount; i++)
            {
                ListLevelOverride levelOverride = levelOverrideLookup[i] ?? new ListLevelOverride { Level = i };
                this.WriteListLevelOverride(levelOverride, maxLevelCount + 1);
            }
        }

        /// <summary>
        /// The ignorable override table is omitted when there are no list instances.
        /// </summary>
        private void WriteListOverrideTable()
        {
            if (this._listWrappers.Any())
            {
                this.WriteGroup("listoverridetable", true, () => { this._listWrappers.ForEach(this.WriteListOverride); });
            }
        }

        /// <summary>
        /// The ignorable list table is omitted when there are no list templates.
        /// </summary>
        private void WriteListTable()
        {
            if (this._listTemplateWrappers.Any())
            {
                this.WriteGroup("listtable", true, () => { this._listTemplateWrappers.ForEach(this.WriteList); });
            }
        }

        /// <summary>
        /// Writes paragraph properties for body paragraphs, defaults, styles and list levels. For
        /// body paragraphs it skips a block identical to the last one, and otherwise starts with
        /// \pard\plain and resets group fonts to the defaults. The rest covers direction, style,
        /// alignment, indentation, spacing, list membership, flags, table nesting, tabs, borders,
        /// shading and frame.
        /// </summary>
        private void WriteParagraphSettings(
            ParagraphSettings settings,
            ParagraphSettingsArea area,
            int nestedTableLevel = 0,
            string styleId = null,
            string tableStyleId = null,
            bool saveListInfo = true)
        {
            // Without list info, the "ListParagraph" style reference is dropped along with \ls and
            // \ilvl.
            if (!saveListInfo && styleId == "ListParagraph")
                styleId = null;

            // A nested table level forces output even without settings or style, because \intbl
            // and \itap must still be written.
            if (settings == null && styleId == null && nestedTableLevel == 0)
                return;

            if (area == ParagraphSettingsArea.Paragraph)
            {
                // Paragraph properties persist in RTF until the next \pard. A paragraph matching
                // the previous one on all five values, with settings compared by
                // RichTextObjectEqualityComparer, therefore writes nothing.
                if (this._previouslyWrittenParagraphSettings != null
                     && this._previouslyWrittenParagraphSettings.Item2 == area
                     && this._previouslyWrittenParagraphSettings.Item3 == nestedTableLevel
                     && this._previouslyWrittenParagraphSettings.Item4 == styleId
                     && this._previouslyWrittenParagraphSettings.Item5 == tableStyleId
                     && RichTextObjectEqualityComparer<ParagraphSettings>.Instance.Equals(this._previouslyWrittenParagraphSettings.Item1, settings))
                {
                    return;
                }

                this._previouslyWrittenParagraphSettings = Tuple.Create(settings, area, nestedTableLevel, styleId, tableStyleId);

                this.WriteTag("pard");
                this.WriteTag("plain");
                // \plain resets character formatting, so the group's fonts and format type are
                // reset to the defaults to match.
                this._currentGroupInfo.FontCharSetInfo = this._defaultFontSettings;
                this._currentGroupInfo.CharacterFormatType = CharacterType.Ascii;
            }

            if (settings != null)
            {
                if (settings.RightToLeft != null)
                {
                    if (settings.RightToLeft == true)
                        this.WriteTag("rtlpar");
                    else
                        this.WriteTag("ltrpar");
                }
            }

            this.TryWriteStyleReference("s", styleId);

            if (settings != null)
            {
                this.WriteTag(RtfUtilities.GetParagraphAlignmentTagName(settings.ParagraphAlignment));
                this.WriteIndentationSettings(settings.Indentation, settings.RightToLeft == true);
                this.WriteSpacingSettings(settings.Spacing);

                ListWrapper listWrapper;
                if (saveListInfo && !string.IsNullOrEmpty(settings.ListId) && this._listWrapperByListId.TryGetValue(settings.ListId, out listWrapper))
                {
                    this.WriteTag("ls", listWrapper.NumId);
                    // A negative list level is clamped to 0 for \ilvl.
                    this.WriteTag("ilvl", Math.Max(settings.ListLevel, 0));
                }

                this.WriteTag(RtfUtilities.GetParagraphTextAlignmentTagName(settings.TextAlignment));

                // Null counts as enabled here, so only an explicit false suppresses \adjustright.
                // By contrast, \nosnaplinegrid is written unless SnapToGrid is explicitly true.
                if (settings.AdjustRightIndent != false)
                    this.WriteTag("adjustright");
                if (settings.ContextualSpacing == true)
                    this.WriteTag("contextualspace");
                if (settings.KeepLinesOnOnePage == true)
                    this.WriteTag("keep");
                if (settings.KeepWithNext == true)
                    this.WriteTag("keepn");
                if (settings.MirrorIndents == true)
                    this.WriteTag("indmirror");
                if (settings.OverflowPunctuation == false)
                    this.WriteTag("nooverflow");
                if (settings.SnapToGrid != true)
                    this.WriteTag("nosnaplinegrid");
                if (settings.StartOnNextPage == true)
                    this.WriteTag("pagebb");
                // Negating the nullable keeps null, which writes nothing; suppressed hyphenation
                // gives \hyphpar0.
                this.WriteToggleProperty("hyphpar", !settings.SuppressAutoHyphens);

                if (settings.SuppressLineNumbers == true)
                    this.WriteTag("noline");
                if (settings.TopLinePunctuation == true)
                    this.WriteTag("toplinepunct");
                if (settings.WordWrap == false)
                    this.WriteTag("nowwrap");

                if (settings.WidowControl != null)
                {
                    if (settings.WidowControl == true)
                        this.WriteTag("widctlpar");
                    else
                        this.WriteTag("nowidctlpar");
                }
            }

            // List-level definitions get no table tags. Inside tables it writes \intbl, plus
            // \itapN above level 1 and the \yts table style; outside tables it writes \itap0.
            if (area != ParagraphSettingsArea.ListLevelDefinition)
            {
                if (nestedTableLevel > 0)
                {
                    this.WriteTag("intbl");
                    if (nestedTableLevel != 1)
                        this.WriteTag("itap", nestedTableLevel);

                    if (tableStyleId != null)
                        this.TryWriteStyleReference("yts", tableStyleId);
                }
                else
                {
                    this.WriteTag("itap", nestedTableLevel);
                }
            }

            if (settings != null)
            {
                if (settings.HasTabStops)
                {
                    settings.TabStops.ForEach<TabStop>(this.WriteTabStop);
                }

                this.WriteNewLine();

                this.WriteBorders(settings.Borders);
                this.WriteShading(settings.Shading, ShadingType.Paragraph);

                this.WriteTextFrameSettings(settings.Frame);
                this.WriteBooleanTag("absnoovrlp", settings.SuppressOverlap);
            }
        }

        /// <summary>
        /// Each run is its own group, so its formatting ends with its closing brace. The header and
        /// a newline precede the contents.
        /// </summary>
        private void WriteRun(
            CharacterSettings characterSettings,
            string styleId,
            string nodeId,
            Action saveRunContents,
            char sampleCharacter = DefaultSampleCharacter)
        {
            this.WriteGroup(() =>
                {
                    this.WriteRunHeader(characterSettings, styleId, nodeId, sampleCharacter);
                    this.WriteNewLine();

                    // Save the actual run contents.
                    saveRunContents();
                });
        }

        private void WriteRunHeader(
            CharacterSettings characterSettings,
            string styleId,
            string nodeId,
            char sampleCharacter)
        {
            this.WriteCharacterSettings(characterSettings, styleId, false, sampleCharacter);
            this.WriteNodeId("IGRunNodeId", nodeId);
        }

        /// <summary>
        /// Repeated newlines collapse into one. The newline also ends a preceding control word, so
        /// NewLine stops WriteText from adding a space.
        /// </summary>
        private void WriteNewLine()
        {
            if (this._previousCharacterType == RtfCharacterType.NewLine)
                return;

            this._writer.Write('\n');
            this._previousCharacterType = RtfCharacterType.NewLine;
        }

        /// <summary>
        /// Writes the model node id into an ignorable destination named by the tag. Null ids write
        /// nothing.
        /// </summary>
        private void WriteNodeId(string nodeIdTagName, string id)
        {
            if (id != null)
            {
                this.WriteGroup(nodeIdTagName, true, () => { this.WriteText(id); });
            }
        }

        /// <summary>
        /// Alignment codes: left 0, center 1, right 2. Null writes nothing.
        /// </summary>
        private void WriteNumberAlignment(string tagName, NumberAlignment? numberAlignment)
        {
            if (numberAlignment == null)
                return;

            switch (numberAlignment.Value)
            {
                case NumberAlignment.Left:
                    this.WriteTag(tagName, 0);
                    break;
                case NumberAlignment.Center:
                    this.WriteTag(tagName, 1);
                    break;
                case NumberAlignment.Right:
                    this.WriteTag(tagName, 2);
                    break;
            }
        }

        /// <summary>
        /// The number type is converted by RtfUtilities and written as a byte value.
        /// </summary>
        private void WriteNumberFormat(string tagName, NumberFormat numberFormat)
        {
            if (numberFormat == null)
                return;

            var rtfNumberType = RtfUtilities.RtfNumberTypeFromNumberFormatType(numberFormat.Type);
            this.WriteTag(tagName, (byte)rtfNumberType);
        }

        /// <summary>
        /// A missing suffix is treated as a tab, so \levelfollow0 is always written at least.
        /// </summary>
        private void WriteNumberSuffix(NumberSuffix? numberSuffix)
        {
            switch (numberSuffix ?? NumberSuffix.Tab)
            {
                case NumberSuffix.Tab:
                    this.WriteTag("levelfollow", 0);
                    break;
                case NumberSuffix.Space:
                    this.WriteTag("levelfollow", 1);
                    break;
                case NumberSuffix.Nothing:
                    this.WriteTag("levelfollow", 2);
                    break;
            }
        }

        /// <summary>
        /// Wraps the picture, converted to WMF, in the ignorable \shppict destination.
        /// </summary>
        private void WritePicture(ImageNode imageNode)
        {
            this.WriteGroup("shppict", true, () =>
                {
                    this.WritePictureHelper(imageNode, isForLegacyPicture: true);
                });
        }

        /// <summary>
        /// Chooses an output format. The legacy path converts to WMF, taking the dimensions from
        /// the original data. Otherwise native formats map to their tags, GIF and TIFF become PNG,
        /// and unknown formats write nothing. A missing image or failed conversion writes nothing,
        /// and unknown dimensions fall back to 100 by 100.
        /// </summary>
        private void WritePictureHelper(ImageNode imageNode, bool isForLegacyPicture = false)
        {
            var image = imageNode.GetImageToSerialize(true, true);
            if (image == null)
                return;

            Size? imageSize;
            int? formatTagValue = null;
            string formatTag;
            if (isForLegacyPicture)
            {
                imageSize = ImageDimensionsHelper.GetDimensions(image.GetData());
                image = image.ConvertToWmf();
                formatTag = "wmetafile";
                formatTagValue = 8;
                if (image == null)
                    return;
            }
            else
            {
                switch (image.Format)
                {
                    case RichTextImageFormat.Bitmap:
                        formatTag = "wbitmap";
                        break;
                    case RichTextImageFormat.Dib:
                        formatTag = "dibitmap";
                        break;
                    case RichTextImageFormat.Emf:
                        formatTag = "emfblip";
                        break;
                    case RichTextImageFormat.Gif:
                        image = image.ConvertGifToPng();
                        formatTag = "pngblip";
                        break;
                    case RichTextImageFormat.Jpg:
                        formatTag = "jpegblip";
                        break;
                    case RichTextImageFormat.Png:
                        formatTag = "pngblip";
                        break;
                    case RichTextImageFormat.Tiff:
                        image = image.ConvertTiffToPng();
                        formatTag = "pngblip";
                        break;
                    case RichTextImageFormat.Wmf:
                        formatTag = "wmetafile";
                        formatTagValue = 8;
                        break;
                    default:
                        return;
                }

                if (image == null)
                    return;

                imageSize = ImageDimensionsHelper.GetDimensions(image.GetData());
            }

            if (imageSize == null)
                imageSize = new Size(100, 100);

            this.WriteGroup("pict", () =>
                {
                    this.WriteNodeId("IGImageNodeId", imageNode.Id);

                    var properties = new List<ShapeProperty>
                    {
                        new ShapeProperty { Name = "shapeType", ValueText = ((int)MSOSPT.sptPictureFrame).ToString(), },
                    };

                    if (imageNode.Transform != null)
                    {
                        properties.Add(new ShapeProperty { Name = "fFlipH", ValueText = ST_OnOff.ToString(imageNode.Transform.FlipHorizontally), });
                        properties.Add(new ShapeProperty { Name = "fFlipV", ValueText = ST_OnOff.ToString(imageNode.Transform.FlipVertically), });

                        if (imageNode.Transform.RotationAngle != 0)
                        {
                            properties.Add(new ShapeProperty { Name = "rotation", ValueText = RtfUtilities.CreateFixedPointNumber(-imageNode.Transform.RotationAngle).ToString(), });
                        }
                    }

                    this.WriteGroup("picprop", true, () => { properties.ForEach(this.WriteShapeProperty); });

                    // The goal size is the pixel size converted to twips, rounded away from zero.
                    int heightInTwips = (int)Utilities.MidpointRoundingAwayFromZero(RtfUtilities.TwipsFromPixels(imageSize.Value.Height));
                    int widthInTwips = (int)Utilities.MidpointRoundingAwayFromZero(RtfUtilities.TwipsFromPixels(imageSize.Value.Width));
                    var transform = imageNode.Transform;
                    if (transform == null)
                    {
                        if (imageNode.RenderSize != null)
                            transform = new RichTextImageTransform { StretchSize = imageNode.RenderSize };
                    }

                    var imageSizeWithCropping = RichTextObjectHelpers.CalculateRenderSize(imageSize.Value, imageNode.Cropping, null);
                    Size imageStretchSizeWithCropping;

                    // The target size is RenderSize, else the transform's stretch size, else one
                    // computed from cropping and transform. Scale is target over cropped natural
                    // size times 100, so 200 px cropped width shown at 100 gives \picscalex50.
                    if (imageNode.RenderSize != null)
                    {
                        imageStretchSizeWithCropping = new Size(
                            imageNode.RenderSize.Value.Width.LogicalPixels,
                            imageNode.RenderSize.Value.Height.LogicalPixels);
                    }
                    else if (transform != null && transform.StretchSize != null)
                    {
                        imageStretchSizeWithCropping = new Size(
                            transform.StretchSize.Value.Width.LogicalPixels,
                            transform.StretchSize.Value.Height.LogicalPixels);
                    }
                    else
                    {
                        imageStretchSizeWithCropping = RichTextObjectHelpers.CalculateRenderSize(imageSize.Value, imageNode.Cropping, transform);
                    }

                    int heightScale = (int)(100 * (imageStretchSizeWithCropping.Height / imageSizeWithCropping.Height)).MidpointRoundingAwayFromZero();
                    int widthScale = (int)(100 * (imageStretchSizeWithCropping.Width / imageSizeWithCropping.Width)).MidpointRoundingAwayFromZero();

                    int cropLeft = 0, cropTop = 0, cropRight = 0, cropBottom = 0;

                    // Crop edges are percentages of the goal size: 10 percent of a 1440-twip width
                    // gives \piccropl144.
                    if (imageNode.Cropping != null)
                    {
                        RectOffsets cropping = imageNode.Cropping.Value;
                        cropLeft = (int)(widthInTwips * (cropping.Left / 100)).MidpointRoundingAwayFromZero();
                        cropTop = (int)(heightInTwips * (cropping.Top / 100)).MidpointRoundingAwayFromZero();
                        cropRight = (int)(widthInTwips * (cropping.Right / 100)).MidpointRoundingAwayFromZero();
                        cropBottom = (int)(heightInTwips * (cropping.Bottom / 100)).MidpointRoundingAwayFromZero();
                    }

                    this.WriteTag("picscalex", widthScale);
                    this.WriteTag("picscaley", heightScale);
                    this.WriteTag("piccropl", cropLeft);
                    this.WriteTag("piccropr", cropRight);
                    this.WriteTag("piccropt", cropTop);
                    this.WriteTag("piccropb", cropBottom);
                    this.WriteTag("picwgoal", widthInTwips);
                    this.WriteTag("pichgoal", heightInTwips);

                    // WMF carries its mapping-mode parameter, giving \wmetafile8; the other
                    // formats are bare tags.
                    if (formatTagValue == null)
                        this.WriteTag(formatTag);
                    else
                        this.WriteTag(formatTag, formatTagValue.Value);

                    // The picture bytes follow as hex, 64 bytes per line.
                    this.WriteHexEncodedByteArray((Stream)image.GetData());
                });
        }

        /// <summary>
        /// Auto writes 0, at-least writes positive twips and exactly writes negative twips, so
        /// exactly 240 twips gives \trrh-240. A missing extent counts as 0, and other rules write
        /// nothing.
        /// </summary>
        private void WriteQualifiedExtent(string tagName, Extent? extent, ExtentRule rule)
        {
            if (rule == ExtentRule.Auto)
            {
                this.WriteTag(tagName, 0);
            }
            else
            {
                int twips = extent.GetValueOrDefault().GetTwipsAsInt();
                switch (rule)
                {
                    case ExtentRule.AtLeast:
                        this.WriteTag(tagName, twips);
                        break;
                    case ExtentRule.Exactly:
                        this.WriteTag(tagName, -twips);
                        break;
                }
            }
        }

        /// <summary>
        /// Converts points to quarter points, rounding away from zero: 1.5 pt gives 6.
        /// </summary>
        private void WriteQuarterPointExtent(string tagName, Extent? extent)
        {
            if (extent == null)
                return;

            int quarterPoints = (int)((extent.Value.Points * 4).MidpointRoundingAwayFromZero());
            this.WriteTag(tagName, quarterPoints);
        }

        /// <summary>
        /// Writes the pattern, then the background and pattern colors, with each tag name chosen by
        /// the shading target.
        /// </summary>
        private void WriteShading(Shading? shading, ShadingType shadingType)
        {
            if (shading == null)
                return;

            var resolvedShading = shading.Value;
            this.WriteShadingPattern(resolvedShading.Pattern, shadingType);
            this.WriteColor(
                RtfSerializer.GetShadingBackgroundColorTagName(shadingType),
                resolvedShading.Background);

            this.WriteColor(
                RtfSerializer.GetShadingPatternColorTagName(shadingType),
                resolvedShading.PatternColor);
        }

        /// <summary>
        /// None, Solid and the percentages go to the percent tag in hundredths, so Percent37 gives
        /// 3700. Hatch patterns use their own tags. Patterns without a case write nothing.
        /// </summary>
        private void WriteShadingPattern(ShadingPattern? shadingPattern, ShadingType shadingType)
        {
            if (shadingPattern == null)
                return;

            switch (shadingPattern.Value)
            {
                case ShadingPattern.None:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 0);
                    break;
                case ShadingPattern.Solid:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 10000);
                    break;
                case ShadingPattern.DarkHorizontal:
                    this.WriteTag(RtfSerializer.GetShadingDarkHorizontalTagName(shadingType));
                    break;
                case ShadingPattern.DarkVertical:
                    this.WriteTag(RtfSerializer.GetShadingDarkVerticalTagName(shadingType));
                    break;
                case ShadingPattern.DarkFDiagonal:
                    this.WriteTag(RtfSerializer.GetShadingDarkForwardDiagonalTagName(shadingType));
                    break;
                case ShadingPattern.DarkBDiagonal:
                    this.WriteTag(RtfSerializer.GetShadingDarkBackwardDiagonalTagName(shadingType));
                    break;
                case ShadingPattern.DarkCross:
                    this.WriteTag(RtfSerializer.GetShadingDarkCrossTagName(shadingType));
                    break;
                case ShadingPattern.DarkDCross:
                    this.WriteTag(RtfSerializer.GetShadingDarkDiagonalCrossTagName(shadingType));
                    break;
                case ShadingPattern.Horizontal:
                    this.WriteTag(RtfSerializer.GetShadingHorizontalTagName(shadingType));
                    break;
                case ShadingPattern.Vertical:
                    this.WriteTag(RtfSerializer.GetShadingVerticalTagName(shadingType));
                    break;
                case ShadingPattern.FDiagonal:
                    this.WriteTag(RtfSerializer.GetShadingForwardDiagonalTagName(shadingType));
                    break;
                case ShadingPattern.BDiagonal:
                    this.WriteTag(RtfSerializer.GetShadingBackwardDiagonalTagName(shadingType));
                    break;
                case ShadingPattern.Cross:
                    this.WriteTag(RtfSerializer.GetShadingCrossTagName(shadingType));
                    break;
                case ShadingPattern.DiagCross:
                    this.WriteTag(RtfSerializer.GetShadingDiagonalCrossTagName(shadingType));
                    break;
                case ShadingPattern.Percent5:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 500);
                    break;
                case ShadingPattern.Percent10:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 1000);
                    break;
                case ShadingPattern.Percent12:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 1200);
                    break;
                case ShadingPattern.Percent15:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 1500);
                    break;
                case ShadingPattern.Percent20:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 2000);
                    break;
                case ShadingPattern.Percent25:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 2500);
                    break;
                case ShadingPattern.Percent30:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 3000);
                    break;
                case ShadingPattern.Percent35:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 3500);
                    break;
                case ShadingPattern.Percent37:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 3700);
                    break;
                case ShadingPattern.Percent40:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 4000);
                    break;
                case ShadingPattern.Percent45:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 4500);
                    break;
                case ShadingPattern.Percent50:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 5000);
                    break;
                case ShadingPattern.Percent55:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 5500);
                    break;
                case ShadingPattern.Percent60:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 6000);
                    break;
                case ShadingPattern.Percent62:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 6200);
                    break;
                case ShadingPattern.Percent65:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 6500);
                    break;
                case ShadingPattern.Percent70:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 7000);
                    break;
                case ShadingPattern.Percent75:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 7500);
                    break;
                case ShadingPattern.Percent80:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 8000);
                    break;
                case ShadingPattern.Percent85:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 8500);
                    break;
                case ShadingPattern.Percent87:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 8700);
                    break;
                case ShadingPattern.Percent90:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 9000);
                    break;
                case ShadingPattern.Percent95:
                    this.WriteTag(RtfSerializer.GetShadingPercentTagName(shadingType), 9500);
                    break;
            }
        }

        /// <summary>
        /// Writes {\sp{\sn name}{\sv value}}. Properties carrying a Value object are skipped, so
        /// only text values are written.
        /// </summary>
        private void WriteShapeProperty(ShapeProperty property)
        {
            if (property.Value != null)
                return;

            this.WriteGroup("sp", () =>
                {
                    this.WriteGroup("sn", () => { this.WriteText(property.Name); });
                    this.WriteGroup("sv", () => { this.WriteText(property.ValueText); });
                });
        }

        private void WriteSpace()
        {
            this._writer.Write(' ');
            this._previousCharacterType = RtfCharacterType.Other;
        }

        /// <summary>
        /// Writes before and after spacing. Exact line spacing is negative and at-least is
        /// positive, both with \slmult0. Auto with a factor writes 240 times the factor with
        /// \slmult1, so 1.15 gives \sl276. A missing extent for exact or at-least ends the method.
        /// </summary>
        private void WriteSpacingSettings(ParagraphSpacingSettings spacingSettings)
        {
            if (spacingSettings == null)
                return;

            this.WriteVerticalSpacing(spacingSettings.BeforeParagraph, "sb", "lisb");
            this.WriteVerticalSpacing(spacingSettings.AfterParagraph, "sa", "lisa");

            if (spacingSettings.LineSpacing != null)
            {
                var lineSpacing = spacingSettings.LineSpacing.Value;
                switch (lineSpacing.Rule)
                {
                    case ExtentRule.AtLeast:
                    case ExtentRule.Exactly:
                        {
                            if (lineSpacing.Extent == null)
                                return;

                            int twips = lineSpacing.Extent.Value.GetTwipsAsInt();
                            if (lineSpacing.Rule == ExtentRule.Exactly)
                                twips *= -1;

                            this.WriteTag("sl", twips);
                            this.WriteBooleanTag("slmult", false);
                        }
                        break;
                    case ExtentRule.Auto:
                        if (lineSpacing.LineFactor != null)
                        {
                            this.WriteTag("sl", (int)Utilities.MidpointRoundingAwayFromZero(240 * lineSpacing.LineFactor.Value));
                            this.WriteBooleanTag("slmult", true);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Resolves inheritance so each stylesheet entry carries its full effective formatting.
        /// Paragraph styles use \s and character styles \*\cs. Table styles use \*\ts: once for the
        /// whole table, then once more per other area with settings, each with the same number plus
        /// an area tag.
        /// </summary>
        private void WriteStyle(RichTextStyleBase style)
        {
            if (style is ListStyle)
                return;

            style = RichTextStyleBase.GetResolvedStyle(style, null);

            var paragraphStyle = style as ParagraphStyle;
            var characterStyle = style as CharacterStyle;
            var tableStyle = style as TableStyle;

            int styleIndex = this._stylesIndexById[style.Id];
            if (paragraphStyle != null)
            {
                // paragraph style
                this.WriteStyleHelper(
                    style,
                    "s",
                    styleIndex,
                    false,
                    paragraphStyle.ParagraphSettings,
                    paragraphStyle.CharacterSettings,
                    nextStyleId: paragraphStyle.NextParagraphStyleId);
            }
            else if (characterStyle != null)
            {
                // character style
                this.WriteStyleHelper(
                    style,
                    "cs",
                    styleIndex,
                    true,
                    characterSettings: characterStyle.CharacterSettings);
            }
            else if (tableStyle != null)
            {
                // table style
                var areaSpecificSettings = tableStyle.AreaSpecificSettings ?? new AreaSpecificSettings();

                // firstly, write the whole table
                TableAreaSettings wholeTable = areaSpecificSettings.GetAreaSettings(TableArea.WholeTable) ?? new TableAreaSettings();
                this.WriteStyleHelper(
                    style,
                    "ts",
                    styleIndex,
                    true,
                    wholeTable.ParagraphSettings,
                    wholeTable.CharacterSettings,
                    wholeTable.TableSettings,
                    wholeTable.RowSettings,
                    wholeTable.CellSettings,
                    tableStyle.Id,
                    rowsInBandCount: tableStyle.RowsInBand,
                    columnsInBandCount: tableStyle.ColumnsInBand);

                // secondly, write each table area that should be overridden
                foreach (var area in SerializationUtilities.GetEnumValues<TableArea>())
                {
                    if (area == TableArea.WholeTable)
                        continue; // don't overwrite the settings we've already written.

                    TableAreaSettings areaSettings = areaSpecificSettings.GetAreaSettings(area);
                    if (areaSettings == null)
                        continue;

                    this.WriteStyleHelper(
                        style,
                        "ts",
                        styleIndex,
                        true,
                        areaSettings.ParagraphSettings,
                        areaSettings.CharacterSettings,
                        areaSettings.TableSettings,
                        areaSettings.RowSettings,
                        areaSettings.CellSettings,
                        tableArea: area);
                }
            }
        }

        /// <summary>
        /// Writes one style group, in order: table, row, cell, paragraph and character parts. Each
        /// part is followed by a newline only when it produced output, detected by comparing writer
        /// versions. Then comes either the area tag or the style properties, and finally the name.
        /// </summary>
        private void WriteStyleHelper(
            RichTextStyleBase style,
            string tagName,
            int styleIndex,
            bool isIgnorable,
            ParagraphSettings paragraphSettings = null,
            CharacterSettings characterSettings = null,
            TableAreaTableSettings tableSettings = null,
            TableAreaRowSettings tableRowSettings = null,
            TableAreaCellSettings tableCellSettings = null,
            string nextStyleId = null,
            TableArea? tableArea = null,
            int? rowsInBandCount = null,
            int? columnsInBandCount = null)
        {
            this.WriteGroup(tagName, styleIndex, isIgnorable, () =>
                {
                    // Some of the underlying methods make writes that are unconditional with
                    // respect to the input, so a new line is only written after regions
                    // that actually produced output.
                    int lastWriterVersion = this._writer.Version;

                    // WriteTableSettings is called even with null table settings, and it still
                    // writes \trowd and the row direction.
                    if (style is TableStyle)
                    {
                        // EXCEPTION: the table style is a bit of a hybrid that needs to be partially
                        // constructed from the table properties.
                        this.WriteTableSettings(
                            tableSettings,
                            isStyle: true,
                            rowsInBandCount: rowsInBandCount,
                            columnsInBandCount: columnsInBandCount);

                        if (lastWriterVersion != this._writer.Version)
                        {
                            this.WriteNewLine();
                            lastWriterVersion = this._writer.Version;
                        }
                    }

                    if (tableRowSettings != null)
                    {
                        this.WriteTableRowSettings(tableRowSettings);

                        if (lastWriterVersion != this._writer.Version)
                        {
                            this.WriteNewLine();
                            lastWriterVersion = this._writer.Version;
                        }
                    }

                    if (tableCellSettings != null)
                    {
                        this.WriteTableCellSettings(tableCellSettings, true, tableCellSettings.Margins != null);

                        if (lastWriterVersion != this._writer.Version)
                        {
                            this.WriteNewLine();
                            lastWriterVersion = this._writer.Version;
                        }
                    }

                    if (paragraphSettings != null)
                    {
                        this.WriteParagraphSettings(
                            paragraphSettings,
                            ParagraphSettingsArea.Style);

                        if (lastWriterVersion != this._writer.Version)
                        {
                            this.WriteNewLine();
                            lastWriterVersion = this._writer.Version;
                        }
                    }

                    if (characterSettings != null)
                    {
                        this.WriteCharacterSettings(characterSettings, null, false);

                        if (lastWriterVersion != this._writer.Version)
                        {
                            this.WriteNewLine();
                            lastWriterVersion = this._writer.Version;
                        }
                    }

                    if (tableArea != null)
                    {
                        this.WriteTableAreaTag(tableArea);
                    }
                    else
                    {
                        // \*\IGStyleId is written when the style id is not the decimal form of its
                        // number: id "Heading1" at number 5 is written, id "5" at number 5 is not.
                        this.WriteStyleProperties(style, styleIndex.ToString() != style.Id, nextStyleId);
                    }

                    this.WriteStyleName(style);
                });
        }

        /// <summary>
        /// Name, then aliases after a comma, then the ';' terminator.
        /// </summary>
        private void WriteStyleName(RichTextStyleBase style)
        {
            this.WriteText(style.Name);
            if (style.Aliases != null)
            {
                this.WriteCharacter(',');
                this.WriteText(style.Aliases);
            }

            this.WriteCharacter(';');
        }

        /// <summary>
        /// \spriority is always written. \sunhideused is written as 1 only when true, and
        /// references to unknown styles are skipped.
        /// </summary>
        private void WriteStyleProperties(RichTextStyleBase style, bool writeStyleId, string nextParagraphStyleId = null)
        {
            this.TryWriteStyleReference("sbasedon", style.BasedOn);
            this.TryWriteStyleReference("snext", nextParagraphStyleId);

            if (style.AutoRedefine)
                this.WriteTag("sautoupd");

            this.TryWriteStyleReference("slink", style.LinkedStyle);

            if (style.IsPrimary)
                this.WriteTag("sqformat");

            this.WriteTag("spriority", style.SortPriority);

            if (style.UnhideWhenUsed)
                this.WriteBooleanTag("sunhideused", style.UnhideWhenUsed);

            if (style.IsLocked)
                this.WriteTag("slocked");

            this.WriteDisplayMode(style.DisplayMode);

            if (writeStyleId)
            {
                this.WriteGroup("IGStyleId", true, () => { this.WriteText(style.Id); });
            }
        }

        /// <summary>
        /// An empty style list writes no \stylesheet group at all.
        /// </summary>
        private void WriteStyleSheet()
        {
            if (this._styles.Count == 0)
                return;

            this.WriteGroup("stylesheet", () => { this._styles.ForEach(this.WriteStyle); });
        }

        /// <summary>
        /// Null or unlisted alignments write nothing.
        /// </summary>
        private void WriteTableAlignment(TableAlignment? tableAlignment)
        {
            if (tableAlignment == null)
                return;

            switch (tableAlignment.Value)
            {
                case TableAlignment.Center:
                    this.WriteTag("trqc");
                    break;
                case TableAlignment.Left:
                    this.WriteTag("trql");
                    break;
                case TableAlignment.Right:
                    this.WriteTag("trqr");
                    break;
            }
        }

        /// <summary>
        /// Maps each non-whole-table area to its conditional-formatting tag; WholeTable and null
        /// write nothing.
        /// </summary>
        private void WriteTableAreaTag(TableArea? tableArea)
        {
            if (tableArea == null)
                return;

            switch (tableArea.Value)
            {
                case TableArea.FirstColumn:
                    this.WriteTag("tscfirstcol");
                    break;
                case TableArea.FirstRow:
                    this.WriteTag("tscfirstrow");
                    break;
                case TableArea.LastColumn:
                    this.WriteTag("tsclastcol");
                    break;
                case TableArea.LastRow:
                    this.WriteTag("tsclastrow");
                    break;
                case TableArea.EvenColumnBanding:
                    this.WriteTag("tscbandverteven");
                    break;
                case TableArea.EvenRowBanding:
                    this.WriteTag("tscbandhorzeven");
                    break;
                case TableArea.OddColumnBanding:
                    this.WriteTag("tscbandvertodd");
                    break;
                case TableArea.OddRowBanding:
                    this.WriteTag("tscbandhorzodd");
                    break;
                case TableArea.BottomLeftCell:
                    this.WriteTag("tscswcell");
                    break;
                case TableArea.BottomRightCell:
                    this.WriteTag("tscsecell");
                    break;
                case TableArea.TopLeftCell:
                    this.WriteTag("tscnwcell");
                    break;
                case TableArea.TopRightCell:
                    this.WriteTag("tscnecell");
                    break;
            }
        }

        /// <summary>
        /// Null flags are taken as DefaultForExplicitStyles. Header, last row and column flags
        /// write positive tags. Banding is written negatively: a missing banded-rows flag gives
        /// \tbllknorowband.
        /// </summary>
        private void WriteTableAreaUsageFlags(TableAreaSettingsUsageFlags? areaUsageFlags)
        {
            var flags = areaUsageFlags ?? TableAreaSettingsUsageFlags.DefaultForExplicitStyles;

            if ((flags & TableAreaSettingsUsageFlags.ApplyHeaderRowFormatting) == TableAreaSettingsUsageFlags.ApplyHeaderRowFormatting)
                this.WriteTag("tbllkhdrrows");

            if ((flags & TableAreaSettingsUsageFlags.ApplyLastRowFormatting) == TableAreaSettingsUsageFlags.ApplyLastRowFormatting)
                this.WriteTag("tbllklastrow");

            if ((flags & TableAreaSettingsUsageFlags.ApplyFirstColumnFormatting) == TableAreaSettingsUsageFlags.ApplyFirstColumnFormatting)
                this.WriteTag("tbllkhdrcols");

            if ((flags & TableAreaSettingsUsageFlags.ApplyLastColumnFormatting) == TableAreaSettingsUsageFlags.ApplyLastColumnFormatting)
                this.WriteTag("tbllklastcol");

            if ((flags & TableAreaSettingsUsageFlags.ApplyBandedRowFormatting) != TableAreaSettingsUsageFlags.ApplyBandedRowFormatting)
                this.WriteTag("tbllknorowband");

            if ((flags & TableAreaSettingsUsageFlags.ApplyBandedColumnFormatting) != TableAreaSettingsUsageFlags.ApplyBandedColumnFormatting)
                this.WriteTag("tbllknocolband");
        }

        /// <summary>
        /// Style borders use the \tsbrdr tags, including inside borders. Cell borders use \clbrdr
        /// for the sides and \cldgll and \cldglu for the diagonals.
        /// </summary>
        private void WriteTableCellBorders(TableCellBorderSettings borders, bool isStyle)
        {
            if (borders == null)
                return;

            if (isStyle)
            {
                this.WriteBorder("tsbrdrt", borders.Top);
                this.WriteBorder("tsbrdrl", borders.Start);
                this.WriteBorder("tsbrdrb", borders.Bottom);
                this.WriteBorder("tsbrdrr", borders.End);
                this.WriteBorder("tsbrdrdgr", borders.BottomLeftToTopRight);
                this.WriteBorder("tsbrdrdgl", borders.BottomRightToTopLeft);
                this.WriteBorder("tsbrdrh", borders.InsideHorizontal);
                this.WriteBorder("tsbrdrv", borders.InsideVertical);
            }
            else
            {
                this.WriteBorder("clbrdrt", borders.Top);
                this.WriteBorder("clbrdrl", borders.Start);
                this.WriteBorder("clbrdrb", borders.Bottom);
                this.WriteBorder("clbrdrr", borders.End);

                // NB: the inside vertical and horizontal borders are not written for cells.
                this.WriteBorder("cldgll", borders.BottomLeftToTopRight);
                this.WriteBorder("cldglu", borders.BottomRightToTopLeft);
            }
        }

        /// <summary>
        /// Writes the cell formatting and then \cellx, the cell's right boundary in twips, taken
        /// from the context's next left edge after it advances. Margins count as explicit only when
        /// the cell's own settings have them, not the resolved ones.
        /// </summary>
        private void WriteTableCellDefinition(TableCellNode cellNode, TableRowSerializationContext rowSerializationContext)
        {
            this.WriteTableCellSettings(
                cellNode.SettingsResolved,
                isStyle: false,
                hasExplicitCellMargins: cellNode.Settings != null && cellNode.Settings.Margins != null);

            int currentCellWidth;
            rowSerializationContext.OnCellSerialized(cellNode, out currentCellWidth);
            this.WriteTag("cellx", rowSerializationContext.NextCellLeftEdge.GetTwipsAsInt());
        }

        /// <summary>
        /// Auto is written the same as left-to-right, top-to-bottom.
        /// </summary>
        private void WriteTableCellLineFlowDirection(LineFlowDirection? flowDirection)
        {
            if (flowDirection == null)
                return;

            switch (flowDirection.Value)
            {
                case LineFlowDirection.Auto:
                case LineFlowDirection.LeftRightTopBottom:
                    this.WriteTag("cltxlrtb");
                    break;
                case LineFlowDirection.LeftRightTopBottomVertical:
                    this.WriteTag("cltxlrtbv");
                    break;
                case LineFlowDirection.BottomLeftTopRight90Clockwise:
                    this.WriteTag("cltxbtlr");
                    break;
                case LineFlowDirection.TopRightBottomLeft:
                    this.WriteTag("cltxtbrl");
                    break;
                case LineFlowDirection.TopRightBottomLeftVertical:
                    this.WriteTag("cltxtbrlv");
                    break;
            }
        }

        /// <summary>
        /// Table-level margins use \trpadd tags and cell-level ones use \clpad tags. A missing side
        /// still writes its unit tag as 3 (twips) without a value.
        /// </summary>
        private void WriteTableCellMargins(TableCellMargins cellMargins, bool isAtTableLevel)
        {
            if (cellMargins == null)
                return;

            if (isAtTableLevel)
            {
                this.WriteTableExtent(cellMargins.Start, "trpaddl", "trpaddfl", forceWrite: true);
                this.WriteTableExtent(cellMargins.Top, "trpaddt", "trpaddft", forceWrite: true);
                this.WriteTableExtent(cellMargins.End, "trpaddr", "trpaddfr", forceWrite: true);
                this.WriteTableExtent(cellMargins.Bottom, "trpaddb", "trpaddfb", forceWrite: true);
            }
            else
            {
                this.WriteTableExtent(cellMargins.Start, "clpadl", "clpadfl", forceWrite: true);
                this.WriteTableExtent(cellMargins.Top, "clpadt", "clpadft", forceWrite: true);
                this.WriteTableExtent(cellMargins.End, "clpadr", "clpadfr", forceWrite: true);
                this.WriteTableExtent(cellMargins.Bottom, "clpadb", "clpadfb", forceWrite: true);
            }
        }

        /// <summary>
        /// Vertical merge, text flow, preferred width, fit-text and hide-mark apply only to
        /// concrete cell settings. Style cells use table-level margin tags and style shading tags.
        /// </summary>
        private void WriteTableCellSettings(TableCellSettingsBase tableCellSettingsBase, bool isStyle, bool hasExplicitCellMargins)
        {
            if (tableCellSettingsBase == null)
                return;

            var tableCellSettings = tableCellSettingsBase as TableCellSettings;

            // NB: For cell setting exceptions at the array level, this value is always assumed to be false.
            bool isAtTableLevel = false;

            if (isStyle)
                isAtTableLevel = true;

            if (tableCellSettingsBase.Wrap == false)
                this.WriteTag("tsnowrap");

            if (tableCellSettings != null)
                this.WriteTableCellVerticalMerge(tableCellSettings.VerticalMerge);

            this.WriteTableCellBorders(tableCellSettingsBase.Borders, isStyle);
            this.WriteShading(tableCellSettingsBase.Shading, isStyle ? ShadingType.TableStyleCell : ShadingType.TableCell);

            if (hasExplicitCellMargins)
            {
                this.WriteTableCellMargins(tableCellSettingsBase.Margins, isAtTableLevel);
            }

            this.WriteTableCellVerticalAlignment(tableCellSettingsBase.VerticalAlignment);

            if (tableCellSettings != null)
            {
                this.WriteTableCellLineFlowDirection(tableCellSettings.FlowDirection);
                this.WriteTableExtent(tableCellSettings.PreferredWidth, "clwWidth", "clftsWidth");

                if (tableCellSettings.FitText == true)
                    this.WriteTag("clFitText");

                if (tableCellSettings.HideMark == true)
                    this.WriteTag("clhidemark");
            }
        }

        /// <summary>
        /// Writes the same twips value on all four sides, each with unit 3, meaning twips.
        /// </summary>
        private void WriteTableCellSpacing(Extent? cellSpacing)
        {
            if (cellSpacing == null)
                return;
            int tw = cellSpacing.Value.GetTwipsAsInt();

            // This setting actually only has the effect of putting a padding area around the outside of the row.
            // It does not actually affect the cells in the row.
            this.WriteTag("trspdl", tw);
            this.WriteTag("trspdt", tw);
            this.WriteTag("trspdb", tw);
            this.WriteTag("trspdr", tw);

            this.WriteTag("trspdfl", 3);
            this.WriteTag("trspdft", 3);
            this.WriteTag("trspdfb", 3);
            this.WriteTag("trspdfr", 3);
        }

        private void WriteTableCellVerticalAlignment(TableCellVerticalAlignment? cellVerticalAlignment)
        {
            if (cellVerticalAlignment == null)
                return;

            switch (cellVerticalAlignment.Value)
            {
                case TableCellVerticalAlignment.Center:
                    this.WriteTag("clvertalc");
                    break;
                case TableCellVerticalAlignment.Top:
                case TableCellVerticalAlignment.Auto:
                    this.WriteTag("clvertalt");
                    break;
                case TableCellVerticalAlignment.Bottom:
                    this.WriteTag("clvertalb");
                    break;
            }
        }

        /// <summary>
        /// First writes \clvmgf and Tail writes \clvmrg; other values write nothing.
        /// </summary>
        private void WriteTableCellVerticalMerge(TableCellVerticalMerge? verticalMerge)
        {
            if (verticalMerge == null)
                return;

            switch (verticalMerge.Value)
            {
                case TableCellVerticalMerge.First:
                    this.WriteTag("clvmgf");
                    break;
                case TableCellVerticalMerge.Tail:
                    this.WriteTag("clvmrg");
                    break;
            }
        }

        /// <summary>
        /// Writes a row definition: table-level row properties, then the row's own settings and one
        /// definition per cell. The row context computes the table's left offset and hands it back
        /// by ref, so later rows of the same table reuse it.
        /// </summary>
        private void WriteTableDefinition(
            TableGrid grid,
            TableNode table,
            TableInstanceSettingsBase tableInstanceSettings,
            string styleId,
            TableRowNode rowForSettingsAndCellDefinitons,
            int currentRowIndex,
            bool isLastRow,
            bool isTableHeader,
            ref Extent? tableLeftOffset)
        {
            if (table != null)
            {
                TableRowSerializationContext rowSerializationContext = null;
                if (rowForSettingsAndCellDefinitons != null)
                {
                    rowSerializationContext = new TableRowSerializationContext(
                        table,
                        rowForSettingsAndCellDefinitons,
                        tableLeftOffset);

                    tableLeftOffset = rowSerializationContext.TableLeftOffset;
                }

                this.WriteTableSettings(
                    tableInstanceSettings,
                    styleId,
                    currentRowIndex,
                    isLastRow,
                    isTableHeader,
                    isStyle: false,
                    rowSerializationContext: rowSerializationContext);

                if (rowForSettingsAndCellDefinitons != null)
                {
                    // Write the row settings
                    this.WriteTableRowSettings(rowForSettingsAndCellDefinitons.Settings);
                    this.WriteNewLine();

                    // Write the cell definitions 
                    foreach (var childNode in rowForSettingsAndCellDefinitons.ChildNodes)
                    {
                        var cellNode = childNode as TableCellNode;
                        if (cellNode != null)
                        {
                            this.WriteTableCellDefinition(cellNode, rowSerializationContext);
                            this.WriteNewLine();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the value in twips with unit 3. A null extent writes only the unit tag, and only
        /// when forced.
        /// </summary>
        private void WriteTableExtent(Extent? extent, string valueTagName, string unitTypeTagName, bool forceWrite = false)
        {
            if (extent == null)
            {
                if (forceWrite)
                    this.WriteTag(unitTypeTagName, 3);

                return;
            }

            this.WriteTableExtentTwips(extent.Value, valueTagName, unitTypeTagName);
        }

        private void WriteTableExtent(TableExtent? tableExtent, string valueTagName, string unitTypeTagName)
        {
            if (tableExtent == null)
                return;

            this.WriteTableExtent(tableExtent.Value, valueTagName, unitTypeTagName);
        }

        /// <summary>
        /// Unit codes: 0 nil, 1 auto, 2 percent, 3 twips. Percentages are written in fiftieths of a
        /// percent, so 50 percent gives 2500.
        /// </summary>
        private void WriteTableExtent(TableExtent tableExtent, string valueTagName, string unitTypeTagName)
        {
            switch (tableExtent.UnitType)
            {
                case TableExtentUnitType.Auto:
                    this.WriteTag(unitTypeTagName, 1);
                    break;
                case TableExtentUnitType.Length:
                    this.WriteTableExtentTwips(tableExtent.GetExtent().Value, valueTagName, unitTypeTagName);
                    break;
                case TableExtentUnitType.Nil:
                    this.WriteTag(unitTypeTagName, 0);
                    break;
                case TableExtentUnitType.Percent:
                    this.WriteTag(unitTypeTagName, 2);
                    this.WriteTag(valueTagName, (int)(tableExtent.Value * 50).MidpointRoundingAwayFromZero());
                    break;
            }
        }

        private void WriteTableExtentTwips(Extent tableExtent, string valueTagName, string unitTypeTagName)
        {
            this.WriteTag(unitTypeTagName, 3);
            this.WriteTag(valueTagName, tableExtent.GetTwipsAsInt());
        }

        /// <summary>
        /// Any direction other than left-to-right writes \rtlrow.
        /// </summary>
        private void WriteTableFlowDirection(FlowDirection flowDirection)
        {
            this.WriteTag(flowDirection == FlowDirection.LeftToRight
                              ? "ltrrow"
                              : "rtlrow");
        }

        private void WriteTableRowHeight(TableRowHeight? height)
        {
            if (height == null)
                return;

            this.WriteQualifiedExtent("trrh", height.Value.Extent, height.Value.Rule);
        }

        /// <summary>
        /// Height only applies to concrete row settings. \trkeep is written only when splitting is
        /// explicitly disallowed.
        /// </summary>
        private void WriteTableRowSettings(TableRowSettingsBase tableRowSettingsBase)
        {
            if (tableRowSettingsBase == null)
                return;

            var tableRowSettings = tableRowSettingsBase as TableRowSettings;

            if (tableRowSettings != null)
                this.WriteTableRowHeight(tableRowSettings.Height);

            this.WriteTableAlignment(tableRowSettingsBase.Alignment);

            if (tableRowSettingsBase.AllowSplit == false)
                this.WriteTag("trkeep");

            this.WriteTableCellSpacing(tableRowSettingsBase.CellSpacing);
        }

        /// <summary>
        /// Writes row-level table properties, starting with \trowd. Header calls put the direction
        /// tag before \trowd as well. \irow and \irowband both get the row index. \trleft comes
        /// from the context's left edge before any cell is counted. A null table layout is written
        /// as autofit.
        /// </summary>
        private void WriteTableSettings(
            TableLevelSettingsBase tableLevelSettings,
            string styleId = null,
            int? currentRowIndex = null,
            bool isLastRow = false,
            bool isTableHeader = false,
            bool isStyle = false,
            int? rowsInBandCount = null,
            int? columnsInBandCount = null,
            TableRowSerializationContext rowSerializationContext = null)
        {
            var tableInstanceSettings = tableLevelSettings as TableInstanceSettingsBase;
            var tableSettings = tableLevelSettings as TableSettings;
            FloatingTableSettings floatingSettings = tableSettings == null ? null : tableSettings.FloatingSettings;
            var flowDirection = FlowDirection.LeftToRight;
            if (tableSettings != null)
            {
                if (tableSettings.FlowDirection != null)
                    flowDirection = tableSettings.FlowDirection.Value;
            }

            if (isTableHeader)
                this.WriteTableFlowDirection(flowDirection);

            // Write any table level information
            this.WriteTag("trowd");

            if (currentRowIndex != null)
            {
                this.WriteTag("irow", currentRowIndex.Value);
                this.WriteTag("irowband", currentRowIndex.Value);
            }

            if (isLastRow)
                this.WriteTag("lastrow");

            this.WriteTableFlowDirection(flowDirection);
            this.TryWriteStyleReference("ts", styleId);

            if (rowsInBandCount != null)
                this.WriteTag("tscbandsh", rowsInBandCount.Value);

            if (columnsInBandCount != null)
                this.WriteTag("tscbandsv", columnsInBandCount.Value);

            if (tableLevelSettings != null)
            {
                this.WriteTableAlignment(tableLevelSettings.Alignment);

                int? halfRowGap = GetHalfRowGap(tableLevelSettings.CellMargins);
                if (halfRowGap != null)
                    this.WriteTag("trgaph", halfRowGap.Value);
            }

            if (rowSerializationContext != null)
            {
                this.WriteTag("trleft", rowSerializationContext.NextCellLeftEdge.GetTwipsAsInt());
            }

            if (tableLevelSettings != null)
            {
                this.WriteTableCellSpacing(tableLevelSettings.CellSpacing);
                this.WriteShading(tableLevelSettings.Shading, isStyle ? ShadingType.TableStyleCell : ShadingType.TableCell);

                TableBorderSettings borders = tableLevelSettings.Borders;
                if (borders != null)
                {
                    this.WriteBorder("trbrdrt", borders.Top);
                    this.WriteBorder("trbrdrl", borders.Start);
                    this.WriteBorder("trbrdrb", borders.Bottom);
                    this.WriteBorder("trbrdrr", borders.End);

                    this.WriteBorder("trbrdrh", borders.InsideHorizontal);
                    this.WriteBorder("trbrdrv", borders.InsideVertical);
                }
            }

            this.WriteFloatingTableSettings(floatingSettings);

            if (tableSettings != null)
            {
                this.WriteTableExtent(tableSettings.PreferredWidth, "trwWidth", "trftsWidth");
            }

            if (rowSerializationContext != null)
            {
                this.WriteTableExtent(rowSerializationContext.LeadingEmptyAreaPreferredWidth, "trwWidthB", "trftsWidthB");
                this.WriteTableExtent(rowSerializationContext.TrailingEmptyAreaPreferredWidth, "trwWidthA", "trftsWidthA");
            }

            if (tableInstanceSettings != null)
            {
                var tableLayout = tableInstanceSettings.TableLayout ?? TableLayout.Autofit;

                this.WriteTag("trautofit", tableLayout == TableLayout.Autofit ? 1 : 0);
            }

            if (tableLevelSettings != null)
            {
                this.WriteTableCellMargins(tableLevelSettings.CellMargins, true);
            }

            // Written as the inverse of AllowOverlap: false gives \tabsnoovrlp1, and null writes
            // nothing.
            if (floatingSettings != null)
                this.WriteBooleanTag("tabsnoovrlp", tableSettings.FloatingSettings.AllowOverlap == null ? default(bool?) : !tableSettings.FloatingSettings.AllowOverlap.GetValueOrDefault());

            if (tableInstanceSettings != null)
            {
                this.WriteTableAreaUsageFlags(tableInstanceSettings.AreaUsageFlags);
            }

            if (tableLevelSettings != null)
            {
                this.WriteTableExtent(tableLevelSettings.TableIndent, "tblind", "tblindtype", false);
            }
        }

        /// <summary>
        /// Bar tabs use \tb with no kind tag, and left tabs need only the leader and \tx. Other
        /// kinds put their kind tag before the leader and \tx.
        /// </summary>
        private void WriteTabStop(TabStop tabStop)
        {
            int position = tabStop.Position.GetTwipsAsInt();

            switch (tabStop.Alignment)
            {
                case TabStopAlignment.Bar:
                    this.WriteTabStopLeader(tabStop.Leader);
                    this.WriteTag("tb", position);
                    return;
                case TabStopAlignment.Center:
                    this.WriteTag("tqc");
                    this.WriteTabStopLeader(tabStop.Leader);
                    this.WriteTag("tx", position);
                    return;
                case TabStopAlignment.Decimal:
                    this.WriteTag("tqdec");
                    this.WriteTabStopLeader(tabStop.Leader);
                    this.WriteTag("tx", position);
                    return;
                case TabStopAlignment.Left:
                    this.WriteTabStopLeader(tabStop.Leader);
                    this.WriteTag("tx", position);
                    return;
                case TabStopAlignment.Right:
                    this.WriteTag("tqr");
                    this.WriteTabStopLeader(tabStop.Leader);
                    this.WriteTag("tx", position);
                    return;
            }
        }

        /// <summary>
        /// Only dotted, hyphen, middle-dot and underline leaders produce a tag.
        /// </summary>
        private void WriteTabStopLeader(TabStopLeader leader)
        {
            switch (leader)
            {
                case TabStopLeader.Dotted:
                    this.WriteTag("tldot");
                    return;
                case TabStopLeader.Hyphen:
                    this.WriteTag("tlhyph");
                    return;
                case TabStopLeader.MiddleDotted:
                    this.WriteTag("tlmdot");
                    return;
                case TabStopLeader.Underline:
                    this.WriteTag("tlul");
                    return;
            }
        }

        /// <summary>
        /// A null name writes nothing, so lookups that return null simply drop the tag. The result
        /// is marked TagName so following text gets a space.
        /// </summary>
        private void WriteTag(string tagName)
        {
            if (tagName == null)
                return;

            this._writer.Write('\\');
            this._writer.Write(tagName);
            this._previousCharacterType = RtfCharacterType.TagName;
        }

        /// <summary>
        /// The value is written in decimal, with a minus sign when negative, and marked TagValue.
        /// </summary>
        private void WriteTag(string tagName, int tagValue)
        {
            if (tagName == null)
                return;

            this._writer.Write('\\');
            this._writer.Write(tagName);
            this._writer.Write(tagValue);
            this._previousCharacterType = RtfCharacterType.TagValue;
        }

        private void WriteText(string text)
        {
            int startIndex = 0;
            this.WriteText(text, ref startIndex, true);
        }

        /// <summary>
        /// Writes from startIndex and returns false when a character is refused, leaving startIndex
        /// at it so the caller can restart the run and resume. The first character of each call is
        /// always forced, so every retry writes at least one character.
        /// </summary>
        private bool WriteText(string text, ref int startIndex, bool forceWriteOtherFormatCharacters, bool forceWriteQuotedHexNumber = false)
        {
            if (text == null)
                return true;

            bool writeAllOtherCharacters = true;

            int maxIndex = text.Length;
            while (startIndex < maxIndex)
            {
                switch (this._previousCharacterType)
                {
                    // For example "\fs22" followed by the text "10" becomes "\fs22 10".
                    case RtfCharacterType.TagValue:
                        // If we are after a numerical value and we have a space or a numeral, the character is part
                        // of the previous tag value unless we write a space. This also applies to hex numbers, which
                        // act just like integers.
                        char c = text[startIndex];
                        if (c == ' ' || ('0' <= c && c <= '9'))
                            this._writer.Write(' ');

                        break;
                    case RtfCharacterType.TagName:
                        // If we are after a tag name, we can't start with a character so write a space.
                        this._writer.Write(' ');
                        break;
                }

                if (forceWriteQuotedHexNumber)
                {
                    if (!this.WriteCharacter(text[startIndex], true, true, true))
                        return false;
                }
                else if (!this.WriteCharacter(text[startIndex], true, writeAllOtherCharacters))
                {
                    return false;
                }

                writeAllOtherCharacters = forceWriteOtherFormatCharacters;
                startIndex++;
            }

            return true;
        }

        /// <summary>
        /// Frame height uses the same qualified encoding as row height: exact heights are negative.
        /// </summary>
        private void WriteTextFrameHeight(TextFrameHeight? height)
        {
            if (height == null)
                return;

            this.WriteQualifiedExtent("absh", height.Value.Extent, height.Value.Rule);
        }

        /// <summary>
        /// A drop cap defaults to 3 lines, anchors default to the page, and missing padding counts
        /// as 0 twips. Negative positions use the \posneg tags, for example -100 twips gives
        /// \posnegx-100.
        /// </summary>
        private void WriteTextFrameSettings(TextFrameSettings settings)
        {
            if (settings == null)
                return;

            this.WriteBooleanTag("abslock", settings.AnchorLock);

            var dropcapType = settings.DropCap ?? TextFrameDropCap.None;
            int dropCapLines = settings.DropCapLines ?? 3;

            switch (dropcapType)
            {
                case TextFrameDropCap.Normal:
                    this.WriteTag("dropcapli", dropCapLines);
                    this.WriteTag("dropcapt", 1); // NB: the dropcap type of 1 indicates dropcap.
                    break;
                case TextFrameDropCap.Margin:
                    this.WriteTag("dropcapli", dropCapLines);
                    this.WriteTag("dropcapt", 2); // NB: the dropcap type of 2 indicates dropcap in margin.
                    break;
            }

            this.WriteTextFrameHeight(settings.Height);
            this.WriteTag(RtfUtilities.GetTextFrameHorizontalAlignmentTagName(settings.HorizontalAlignment));
            this.WriteTag(RtfUtilities.GetTextFrameAnchorTagName(settings.HorizontalAnchor ?? TextFrameAnchor.Page, isHorizontal: true));
            this.WriteTag(RtfUtilities.GetTextFrameVerticalAlignmentTagName(settings.VerticalAlignment));
            this.WriteTag(RtfUtilities.GetTextFrameAnchorTagName(settings.VerticalAnchor ?? TextFrameAnchor.Page, isHorizontal: false));

            int horizontalPaddingTw = (settings.HorizontalPadding ?? new Extent(0, ExtentUnitType.Twips)).GetTwipsAsInt();
            int verticalPaddingTw = (settings.VerticalPadding ?? new Extent(0, ExtentUnitType.Twips)).GetTwipsAsInt();

            // NB: The horizontal padding is written with both the dxfrtext and dfrmtxtx tags.
            this.WriteTag("dxfrtext", horizontalPaddingTw);
            this.WriteTag("dfrmtxtx", horizontalPaddingTw);
            this.WriteTag("dfrmtxty", verticalPaddingTw);

            if (settings.Width != null)
                this.WriteTag("absw", settings.Width.Value.GetTwipsAsInt());

            this.WriteTag(RtfUtilities.GetTextFrameWrapTagName(settings.Wrap));

            if (settings.X != null)
            {
                int xTwips = settings.X.Value.GetTwipsAsInt();
                if (xTwips < 0)
                    this.WriteTag("posnegx", xTwips);
                else
                    this.WriteTag("posx", xTwips);
            }

            if (settings.Y != null)
            {
                int yTwips = settings.Y.Value.GetTwipsAsInt();
                if (yTwips < 0)
                    this.WriteTag("posnegy", yTwips);
                else
                    this.WriteTag("posy", yTwips);
            }

            this.WriteNewLine();
        }

        /// <summary>
        /// Saves the theme into a memory stream synchronously, then rewinds the stream and
        /// hex-writes it inside \*\themedata.
        /// </summary>
        private void WriteThemeData()
        {
            this.WriteGroup("themedata", true, () =>
                {
                    using (var stream = new MemoryStream())
                    {
                        using (
                            var manager = new RtfThemeDataDocumentManager(
                                this._rootNode,
                                stream,
                                false,
                                null))
                        {
                            WorkItemScheduler.Synchronous().Execute(manager.Save());
                        }

                        stream.Flush();
                        stream.Position = 0;

                        this.WriteHexEncodedByteArray(stream);
                    }
                });
        }

        /// <summary>
        /// True writes the bare tag, as in \b; false writes it with 0, as in \b0; null writes
        /// nothing.
        /// </summary>
        private void WriteToggleProperty(string tagName, bool? toggleValue)
        {
            if (toggleValue == null)
                return;

            if (toggleValue.Value)
                this.WriteTag(tagName);
            else
                this.WriteTag(tagName, 0);
        }

        /// <summary>
        /// A line percentage is also written in twips at 240 per 100: 100 gives 240 together with
        /// the line tag at 100. The twips value is truncated. When a percentage is present the
        /// extent is ignored.
        /// </summary>
        private void WriteVerticalSpacing(ParagraphVerticalSpacing? verticalSpacing, string twipsTagName, string linePercentTagName)
        {
            if (verticalSpacing == null)
                return;

            var spacing = verticalSpacing.Value;
            if (spacing.LinePercent != null)
            {
                // NB: the line percent is also expressed in twips.
                int twips = (int)(240f * spacing.LinePercent.Value / 100f);
                this.WriteTag(twipsTagName, twips);
                this.WriteTag(linePercentTagName, spacing.LinePercent.Value);
                return;
            }

            if (spacing.Extent != null)
            {
                this.WriteTag(twipsTagName, spacing.Extent.Value.GetTwipsAsInt());
            }
        }

        /// <summary>
        /// Lookup key for the font table: either a font name or a theme slot, paired with a code
        /// page. The name constructor sets the slot to None and the slot constructor sets the name
        /// to null.
        /// </summary>
        private struct FontCodePagePair
        {
            public readonly int CodePage;
            public readonly string Name;
            public readonly RtfThemeFontType ThemeType;

            public FontCodePagePair(string name, int codePage)
            {
                this.CodePage = codePage;
                this.Name = name;
                this.ThemeType = RtfThemeFontType.None;
            }

            public FontCodePagePair(RtfThemeFontType themeType, int codePage)
            {
                this.CodePage = codePage;
                this.Name = null;
                this.ThemeType = themeType;
            }

            /// <summary>
            /// Compares all three fields. Names use string equality, so names differing only in
            /// case are different keys.
            /// </summary>
            public override bool Equals(object obj)
            {
                var thatOther = obj as FontCodePagePair?;
                if (thatOther == null)
                    return false;

                return
                    this.CodePage == thatOther.Value.CodePage
                    && this.Name == thatOther.Value.Name
                    && this.ThemeType == thatOther.Value.ThemeType;
            }

            /// <summary>
            /// Named keys hash the name with the code page; theme keys shift the slot into the high
            /// bits so slots with equal code pages spread apart.
            /// </summary>
            public override int GetHashCode()
            {
                if (this.Name != null)
                    return this.Name.GetHashCode() ^ this.CodePage;

                return (((int)this.ThemeType) << 16) ^ this.CodePage;
            }

            public override string ToString()
            {
                if (this.Name != null)
                    return $"{this.Name} ({this.CodePage})";

                return $"{this.ThemeType}: {this.Name} ({this.CodePage})";
            }

            /// <summary>
            /// Named fonts key by name, and theme fonts key by the slot for the script range. A
            /// font that is neither retries once with the range's default font, which is always a
            /// theme or named font, so the recursion ends.
            /// </summary>
            public static FontCodePagePair Create(RichTextFont font, CharacterType characterType, int codePage)
            {
                if (font.Name != null)
                    return new FontCodePagePair(font.Name, codePage);

                RtfThemeFontType rtfThemeType = GetRtfThemeFontType(font.ThemeType, characterType);
                if (rtfThemeType == RtfThemeFontType.None)
                    return Create(GetDefaultFont(characterType), characterType, codePage);

                return new FontCodePagePair(rtfThemeType, codePage);
            }
        }

        /// <summary>
        /// Fonts and code pages for all four ranges. It is never mutated after construction, so
        /// group states can share one instance by reference.
        /// </summary>
        private class FontCharSetInfo
        {
            public readonly int CodePageForAscii;
            public readonly int CodePageForComplexScript;
            public readonly int CodePageForEastAsia;
            public readonly int CodePageForHighAnsi;
            public readonly FontSettings FontSettings;

            public FontCharSetInfo(FontSettings fontSettings, int codePageForAscii, int codePageForComplexScript, int codePageForEastAsia, int codePageForHighAnsi)
            {
                this.CodePageForAscii = codePageForAscii;
                this.CodePageForComplexScript = codePageForComplexScript;
                this.CodePageForEastAsia = codePageForEastAsia;
                this.CodePageForHighAnsi = codePageForHighAnsi;
                this.FontSettings = fontSettings;
            }
        }

        /// <summary>
        /// One font-table row: name or theme slot, font info, charset and the \f number written for
        /// it.
        /// </summary>
        private struct FontTableEntry
        {
            public readonly int CharSet;
            public readonly int FontIndex;
            public readonly ExtendedFontInfo FontInfo;
            public readonly string Name;
            public readonly RtfThemeFontType ThemeType;

            public FontTableEntry(string name, RtfThemeFontType themeType, ExtendedFontInfo fontInfo, int charSet, int fontIndex)
            {
                this.CharSet = charSet;
                this.FontIndex = fontIndex;
                this.FontInfo = fontInfo;
                this.Name = name;
                this.ThemeType = themeType;
            }
        }

        /// <summary>
        /// Walks the document body, writing RTF through the serializer. It tracks the current run
        /// (used by images, fields and run restarts) and the table state: nesting level, row index,
        /// left offset and style. The table state is saved on stacks when nested tables begin.
        /// </summary>
        private class SaveVisitor : NodeTreeWalker
        {
            private RunNode _currentRun;

            private int _currentRowIndex;

            private Extent? _currentTableLeftOffset;

            private int _currentTableNestingLevel;

            private string _currentTableStyle;

            /// <summary>
            /// A paragraph holding one run set to minor theme fonts. WriteField borrows that run
            /// when a field appears outside any run.
            /// </summary>
            private readonly Lazy<ParagraphNode> _paragraphWithFieldRun = new Lazy<ParagraphNode>(GetParagraphWithFieldRun);

            private readonly Stack<int> _rowIndexStack;

            private readonly RtfSerializer _serializer;

            private readonly Stack<Extent?> _tableLeftOffsetStack;

            private readonly Stack<string> _tableStyleStack;

            private readonly StringBuilder _textNodeBuffer;

            public SaveVisitor(RtfSerializer serializer)
            {
                this._rowIndexStack = new Stack<int>();
                this._serializer = serializer;
                this._tableLeftOffsetStack = new Stack<Extent?>();
                this._tableStyleStack = new Stack<string>();
                this._textNodeBuffer = new StringBuilder();
            }

            public override void VisitBodyNode(DocumentBodyNode node)
            {
                this._serializer.WriteNodeId("IGBodyNodeId", node.Id);
                this.VisitChildren(node);
            }

            /// <summary>
            /// Column and page breaks get their own tags. Any other break is a \line, preceded by
            /// \lbr when a clear mode is set.
            /// </summary>
            public override void VisitBreakNode(BreakNode node)
            {
                this._serializer.WriteNodeId("IGBreakNodeId", node.Id);

                switch (node.BreakType)
                {
                    case LineBreakType.Column:
                        this._serializer.WriteTag("column");
                        break;
                    case LineBreakType.Page:
                        this._serializer.WriteTag("page");
                        break;
                    default:
                        var clearMode = node.BreakClearMode;
                        if (clearMode != LineBreakClearMode.None)
                            this._serializer.WriteTag("lbr", RtfUtilities.ToLbrValue(clearMode));

                        this._serializer.WriteTag("line");
                        break;
                }
            }

            public override void VisitCellNode(TableCellNode node)
            {
                this.VisitChildren(node);
            }

            /// <summary>
            /// A hyperlink becomes a field whose result holds the node id and the hyperlink's
            /// children.
            /// </summary>
            public override void VisitHyperlinkNode(HyperlinkNode node)
            {
                var field = RtfSerializer.CreateHyperlinkField(node);
                this.WriteField(field, () =>
                {
                    this._serializer.WriteNodeId("IGHyperlinkNodeId", node.Id);
                    this.VisitChildren(node);
                });
            }

            /// <summary>
            /// With a URI, the picture is wrapped in an INCLUDEPICTURE field whose result is a run
            /// using the current run's formatting. The run is read from _currentRun, so the image
            /// must sit inside a run. Without a URI the picture is written directly.
            /// </summary>
            public override void VisitImageNode(ImageNode node)
            {
                var imageNameWithUri = node.GetImageUriToSerialize(true, true);
                if (imageNameWithUri != null)
                {
                    // If we could write an image name then, write the field that allows
                    // the image to be linked back to.
                    var field = RtfSerializer.CreateIncludePictureField(
                        imageNameWithUri,
                        excludeGraphicsData: node.GetImageToSerialize(true, true) == null);

                    this.WriteField(field, () =>
                    {
                        this._serializer.WriteRun(
                            this._currentRun.SettingsResolved,
                            this._currentRun.StyleId,
                            null,
                            () => this._serializer.WritePicture(node));
                    });

                    return;
                }

                this._serializer.WritePicture(node);
            }

            /// <summary>
            /// Writes the list text group (for list items), the paragraph properties, the list
            /// indicator formatting, a newline, the children and the node id. When
            /// IsParagraphMarkSelected returns true it also writes a paragraph-mark run ending in
            /// \par, or in the cell close for the last paragraph of a cell. List membership is
            /// saved only in that case.
            /// </summary>
            public override void VisitParagraphNode(ParagraphNode node)
            {
                if (node.IsListItemResolved)
                {
                    this.WriteListTextGroup(node);
                }

                // Write the beginning of the paragraph
                bool isTableCell = node.Parent is TableCellNode;
                bool isParagraphMarkExplicitlySelected = node.IsParagraphMarkSelected();

                this._serializer.WriteParagraphSettings(
                    node.SettingsResolved,
                    ParagraphSettingsArea.Paragraph,
                    this._currentTableNestingLevel,
                    node.StyleId,
                    this._currentTableStyle,
                    saveListInfo: isParagraphMarkExplicitlySelected);

                // Write the actual run from the list item
                if (node.IsListItemResolved)
                {
                    this._serializer.WriteCharacterSettings(node.ListItemInfoResolved.IndicatorSettingsResolved, null, false);
                }

                this._serializer.WriteNewLine();

                this.VisitChildren(node);

                // Write the paragraph mark at the end
                this._serializer.WriteNodeId("IGParagraphNodeId", node.Id);

                if (isParagraphMarkExplicitlySelected)
                {
                    var parentNode = node.Parent;
                    // The last child of a cell ends the cell rather than the paragraph.
                    bool isEndOfTableCell = isTableCell && parentNode.ChildNodes[parentNode.ChildNodes.Count - 1] == node;

                    this._serializer.WriteRun(
                        node.ParagraphMarkSettingsResolved,
                        null,
                        null,
                        () =>
                        {
                            if (isEndOfTableCell)
                            {
                                this.WriteCloseOfCurrentCell(parentNode);
                            }
                            else
                            {
                                this._serializer.WriteTag("par");
                            }
                        });
                }
            }

            public override void VisitRootNode(DocumentRootNode node)
            {
                this._serializer.WriteNodeId("IGRootNodeId", node.Id);
                this.VisitChildren(node);
            }

            /// <summary>
            /// Resets paragraph formatting at the row's nesting level and writes the cells. Then a
            /// group holds the row definition followed by \row. For nested tables the definition
            /// goes in \*\nesttableprops ending with \nestrow, followed by {\nonesttables\par}. The
            /// finally block advances the row index even when writing throws.
            /// </summary>
            public override void VisitRowNode(TableRowNode node)
            {
                try
                {
                    // A paragraph reset is written at the beginning of every row so that the
                    // paragraph formatting is restored to the defaults.
                    this._serializer.WriteParagraphSettings(null, ParagraphSettingsArea.Paragraph, this._currentTableNestingLevel, null, null);

                    this.VisitChildren(node);
                    this._serializer.WriteGroup(() =>
                        {
                            TableGrid grid;
                            TableNode parentTable = node.Parent as TableNode;
                            bool isLastRow = false;
                            string styleId = null;
                            if (parentTable != null)
                            {
                                grid = parentTable.Grid;
                                styleId = parentTable.StyleId;

                                // Compared by reference against the table's last child.
                                isLastRow = parentTable.ChildNodes[parentTable.ChildNodes.Count - 1] == node;
                            }
                            else
                            {
                                grid = new TableGrid();
                            }

                            if (node.Settings != null)
                                this._serializer.WriteToggleProperty("v", node.Settings.Hidden);

                            if (this._currentTableNestingLevel == 1)
                            {
                                this._serializer.WriteTableDefinition(
                                    grid,
                                    parentTable,
                                    node.TableSettingsResolved,
                                    styleId,
                                    node,
                                    this._currentRowIndex,
                                    isLastRow,
                                    false,
                                    ref this._currentTableLeftOffset);

                                this._serializer.WriteNodeId("IGTableRowNodeId", node.Id);
                                this._serializer.WriteTag("row");
                            }
                            else
                            {
                                this._serializer.WriteGroup("nesttableprops", true, () =>
                                    {
                                        this._serializer.WriteTableDefinition(
                                            grid,
                                            parentTable,
                                            node.TableSettingsResolved,
                                            styleId,
                                            node,
                                            this._currentRowIndex,
                                            isLastRow,
                                            false,
                                            ref this._currentTableLeftOffset);

                                        if (isLastRow)
                                        {
                                            // For nested tables, the table node id is written with the last row.
                                            this._serializer.WriteNodeId("IGTableNodeId", node.Id);
                                        }

                                        this._serializer.WriteNodeId("IGTableRowNodeId", node.Id);
                                        this._serializer.WriteTag("nestrow");
                                    });
                                this._serializer.WriteGroup("nonesttables", () =>
                                    {
                                        this._serializer.WriteTag("par");
                                    });
                            }
                        });
                }
                finally
                {
                    this._currentRowIndex++;
                }
            }

            /// <summary>
            /// Uses the first character of the first non-empty text child as sample, so the run's
            /// initial font and code page fit its text. _currentRun is set while the children are
            /// written and cleared afterwards.
            /// </summary>
            public override void VisitRunNode(RunNode node)
            {
                this._currentRun = node;

                var firstTextNode = node.ChildNodes.OfType<TextNode>().Where(t => !string.IsNullOrEmpty(t.Text)).FirstOrDefault();
                char sampleCharacter = DefaultSampleCharacter;
                if (firstTextNode != null)
                    sampleCharacter = firstTextNode.Text[0];

                this._serializer.WriteRun(
                    node.SettingsResolved,
                    node.StyleId,
                    node.Id,
                    () =>
                    {
                        this.VisitChildren(node);
                    },
                    sampleCharacter);

                this._currentRun = null;
            }

            /// <summary>
            /// Saves the outer table state on the stacks, starts the row count at 0 and increases
            /// nesting. A top-level table writes its first row's definition and the table id before
            /// the rows; nested tables rely on per-row \nesttableprops. State is restored in
            /// finally, and after a nested table the parent row definition is rewritten.
            /// </summary>
            public override void VisitTableNode(TableNode node)
            {
                // Increment level for the new table to the stack
                this._rowIndexStack.Push(this._currentRowIndex);
                this._tableLeftOffsetStack.Push(this._currentTableLeftOffset);
                this._tableStyleStack.Push(this._currentTableStyle);

                this._currentRowIndex = 0;
                this._currentTableStyle = node.StyleId;

                this._currentTableNestingLevel++;

                bool isNestedTableInProgress = this._currentTableNestingLevel > 1;
                try
                {
                    TableRowNode firstChildNode = null;
                    if (node.ChildNodes.Count != 0)
                    {
                        firstChildNode = node.ChildNodes[0] as TableRowNode;
                    }

                    // At this level (going into the new table), the information relevant is that of the first row.
                    TableSettings tableSettingsToSave = node.Settings;
                    if (firstChildNode != null)
                    {
                        tableSettingsToSave = firstChildNode.TableSettingsResolved;
                    }

                    // A table with one row marks its leading definition as the last row.
                    bool isSingleRowTable = node.ChildNodes.Count == 1;
                    if (!isNestedTableInProgress)
                    {
                        this._serializer.WriteTableDefinition(
                            node.Grid,
                            node,
                            tableSettingsToSave,
                            this._currentTableStyle,
                            firstChildNode,
                            this._currentRowIndex,
                            isSingleRowTable,
                            true,
                            ref this._currentTableLeftOffset);

                        this._serializer.WriteNodeId("IGTableNodeId", node.Id);
                    }

                    this.VisitChildren(node);
                }
                finally
                {
                    // Decrement level and retrieve the previous rowIndex, tableLeftOffset and table style
                    this._currentRowIndex = this._rowIndexStack.Pop();
                    this._currentTableLeftOffset = this._tableLeftOffsetStack.Pop();
                    this._currentTableStyle = this._tableStyleStack.Pop();
                    this._currentTableNestingLevel--;
                }

                if (isNestedTableInProgress)
                {
                    // NB: rewrite parent table settings only when finishing nested tables.
                    this.ReWriteParentTableSettings(node);
                }
            }

            /// <summary>
            /// Text nodes with null text write nothing, including no node id.
            /// </summary>
            public override void VisitTextNode(TextNode node)
            {
                var text = node.Text;
                if (text == null)
                    return;

                this.WriteTextNodeHelper(node, text);
            }

            private static ParagraphNode GetParagraphWithFieldRun()
            {
                ParagraphNode paragraph = new ParagraphNode();

                paragraph.ChildNodes = new NodeCollection
                {
                    new RunNode
                    {
                        Settings = new CharacterSettings
                        {
                            FontSettings = new FontSettings
                            {
                                Ascii = ThemeFontType.MinorFont,
                                ComplexScript = ThemeFontType.MinorFont,
                                EastAsia = ThemeFontType.MinorFont,
                                HighAnsi = ThemeFontType.MinorFont,
                            },
                        },
                    },
                };

                return paragraph;
            }

            /// <summary>
            /// After a nested table ends, resets paragraph formatting at the outer level. If the
            /// nested table is the last element of its cell, it closes that cell. At top nesting
            /// level it then writes the outer row's definition again.
            /// </summary>
            private void ReWriteParentTableSettings(TableNode nestedTable)
            {
                // At this point, the nested table has been fully written and we are ready
                // to start writing the parent information.
                var parentNode = nestedTable.Parent;
                this._serializer.WriteParagraphSettings(null, ParagraphSettingsArea.Paragraph, this._currentTableNestingLevel, null, null);

                if (parentNode == null)
                    return;

                // We can only do stuff if the nested table is the last element of its parent.
                if (parentNode.ChildNodes[parentNode.ChildNodes.Count - 1] != nestedTable)
                    return;

                // Write the close cell tag, along with the cell node id.
                this._serializer.WriteRun(null, null, null, () => { this.WriteCloseOfCurrentCell(parentNode); });

                // At the first level, rewrite the table definition information.
                if (this._currentTableNestingLevel != 1)
                    return;

                TableRowNode parentRow = parentNode.Parent as TableRowNode;
                if (parentRow == null)
                    return;

                var parentTable = parentRow.Parent as TableNode;
                if (parentTable == null)
                    return;

                bool isLastRow = parentRow == parentTable.ChildNodes[parentTable.ChildNodes.Count - 1];
                this._serializer.WriteTableDefinition(
                    parentTable.Grid,
                    parentTable,
                    parentRow.TableSettingsResolved,
                    this._currentTableStyle,
                    parentRow,
                    this._currentRowIndex,
                    isLastRow,
                    true,
                    ref this._currentTableLeftOffset);
            }

            /// <summary>
            /// Writes the cell's node id, then \cell at top level, or \nestcell followed by
            /// {\nonesttables\par} inside nested tables.
            /// </summary>
            private void WriteCloseOfCurrentCell(NodeBase cellNode)
            {
                this._serializer.WriteNodeId("IGTableCellNodeId", cellNode.Id);

                if (this._currentTableNestingLevel > 1)
                {
                    this._serializer.WriteTag("nestcell");
                    this._serializer.WriteGroup("nonesttables", () => { this._serializer.WriteTag("par"); });
                }
                else
                {
                    this._serializer.WriteTag("cell");
                }
            }

            /// <summary>
            /// Writes {\field{\*\fldinst ...}{\fldrslt ...}}. The instructions are written as a run
            /// formatted like the current run, or like the borrowed theme-font run when there is
            /// none, which is released afterwards.
            /// </summary>
            private void WriteField(Field field, Action writeCachedContentCallback)
            {
                this._serializer.WriteGroup("field", () =>
                    {
                        this._serializer.WriteGroup("fldinst", true, () =>
                            {
                                bool mustTemporarilyAccessTextRun = false;
                                if (this._currentRun == null)
                                {
                                    this._currentRun = (RunNode)this._paragraphWithFieldRun.Value.ChildNodes[0];
                                    mustTemporarilyAccessTextRun = true;
                                }

                                var textRunSettings = this._currentRun.SettingsResolved;
                                var textRunStyleId = this._currentRun.StyleId;

                                this._serializer.WriteRun(textRunSettings, textRunStyleId, null, () => { this.WriteTextNodeHelper(null, field.FieldInstructions); });

                                if (mustTemporarilyAccessTextRun)
                                {
                                    this._currentRun = null;
                                }
                            });

                        this._serializer.WriteGroup("fldrslt", () => { writeCachedContentCallback(); });
                    });
            }

            /// <summary>
            /// Writes a \listtext group with \pard\plain, the indicator formatting with the
            /// indicator's first character as sample, the indicator text, and then a tab or space
            /// by suffix. The Nothing suffix adds neither.
            /// </summary>
            private void WriteListTextGroup(ParagraphNode node)
            {
                this._serializer.WriteGroup("listtext", () =>
                    {
                        var listItemInfo = node.ListItemInfoResolved;

                        string indicator = listItemInfo.Indicator as string;

                        char sampleChar = string.IsNullOrEmpty(indicator) ? RtfSerializer.DefaultSampleCharacter : indicator[0];

                        this._serializer.WriteTag("pard");
                        this._serializer.WriteTag("plain");

                        this._serializer.WriteCharacterSettings(listItemInfo.IndicatorSettingsResolved, null, false, sampleChar);

                        this._serializer.WriteText(indicator);

                        switch (listItemInfo.LevelDefinition.NumberSuffix ?? NumberSuffix.Tab)
                        {
                            case NumberSuffix.Tab:
                                this._serializer.WriteTag("tab");
                                break;
                            case NumberSuffix.Space:
                                this._serializer.WriteText(" ");
                                break;
                        }
                    });
            }

            /// <summary>
            /// Flushes buffered text. When WriteText refuses a character, it closes the run group
            /// (writing the text node id), opens a new group whose header uses that character as
            /// sample, and resumes at the same index. A node split into N pieces therefore writes
            /// its id N times.
            /// </summary>
            private void WriteRawTextFromBuffer(TextNode textNode)
            {
                if (this._textNodeBuffer.Length == 0)
                    return;

                var fullText = this._textNodeBuffer.ToString();
                this._textNodeBuffer.Clear();

                int index = 0;
                while (!this._serializer.WriteText(fullText, ref index, false))
                {
                    if (textNode != null)
                        this._serializer.WriteNodeId("IGTextNodeId", textNode.Id);

                    this._serializer.WriteGroupEnd();
                    this._serializer.WriteGroupStart();

                    if (this._currentRun != null && index < fullText.Length)
                        this._serializer.WriteRunHeader(this._currentRun.SettingsResolved, this._currentRun.StyleId, this._currentRun.Id, fullText[index]);
                }

                if (textNode != null)
                    this._serializer.WriteNodeId("IGTextNodeId", textNode.Id);
            }

            /// <summary>
            /// Tabs are written as \tab tags, one per tab, and other characters are buffered. The
            /// buffer is flushed before each tab sequence and at the end, and i-- undoes the extra
            /// step of the inner loop.
            /// </summary>
            private void WriteTextNodeHelper(TextNode node, string text)
            {
                for (int i = 0, count = text.Length; i < count; i++)
                {
                    char c = text[i];
                    if (c == '\t')
                    {
                        this.WriteRawTextFromBuffer(node);

                        while (i < count && text[i] == '\t')
                        {
                            this._serializer.WriteTag("tab");
                            i++;
                        }

                        i--;
                    }
                    else
                    {
                        this._textNodeBuffer.Append(c);
                    }
                }

                this.WriteRawTextFromBuffer(node);
            }
        }

        /// <summary>
        /// Collects fonts and colors from the settings of every node. Calls to the base methods
        /// continue the walk into children.
        /// </summary>
        private class TableGenerationVisitor : NodeTreeWalker
        {
            private readonly RtfSerializer _serializer;

            public TableGenerationVisitor(RtfSerializer serializer)
            {
                this._serializer = serializer;
            }

            public override void VisitCellNode(TableCellNode node)
            {
                this._serializer.PopulateTables((TableCellSettingsBase)node.Settings);
                base.VisitCellNode(node);
            }

            public override void VisitParagraphNode(ParagraphNode node)
            {
                this._serializer.PopulateTables(node.MarkSettings);
                this._serializer.PopulateTables(node.SettingsResolved);

                if (node.IsListItemResolved)
                {
                    this._serializer.PopulateTables(node.ListItemInfoResolved.IndicatorSettingsResolved);
                }

                base.VisitParagraphNode(node);
            }

            public override void VisitRowNode(TableRowNode node)
            {
                this._serializer.PopulateTables((TableLevelSettingsBase)node.TableSettingsExceptions);
                base.VisitRowNode(node);
            }

            public override void VisitRunNode(RunNode node)
            {
                this._serializer.PopulateTables(node.SettingsResolved);
                base.VisitRunNode(node);
            }

            public override void VisitTableNode(TableNode node)
            {
                this._serializer.PopulateTables(node.Settings);
                base.VisitTableNode(node);
            }
        }

        /// <summary>
        /// Counts write calls in Version. The count shows whether anything was written, not how
        /// much.
        /// </summary>
        private class TextWriterHelper
        {
            private readonly TextWriter _writer;

            public TextWriterHelper(TextWriter writer)
            {
                this._writer = writer;
            }

            public void Flush()
            {
                this._writer.Flush();
            }

            public void Write(char value)
            {
                this._writer.Write(value);
                this.Version++;
            }

            public void Write(int value)
            {
                this._writer.Write(value);
                this.Version++;
            }

            public void Write(string text)
            {
                this._writer.Write(text);
                this.Version++;
            }

            public int Version
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// A struct, so pushing it onto the group stack stores an independent copy.
        /// </summary>
        private struct GroupInfo
        {
            public CharacterType CharacterFormatType;
            public CharacterSettings CharacterSettings;
            public FontCharSetInfo FontCharSetInfo;
            public int UnicodeSkipCount;
        }

        /// <summary>
        /// Only Paragraph triggers the duplicate check and the \pard\plain reset;
        /// ListLevelDefinition suppresses the table nesting tags.
        /// </summary>
        private enum ParagraphSettingsArea : byte
        {
            Paragraph,
            DocumentDefaults,
            Style,
            ListLevelDefinition
        }

        /// <summary>
        /// Flags, so WriteHexValue can test tag name and tag value together through TagValueOrName.
        /// </summary>
        [Flags]
        private enum RtfCharacterType : byte
        {
            Other = 0x01,
            NewLine = 0x02,
            TagValue = 0x04,
            TagName = 0x08,
            TagValueOrName = TagValue | TagName,
        }

        /// <summary>
        /// Selects the prefix of shading tag names. Character is the one handled by the default
        /// branch of each helper.
        /// </summary>
        private enum ShadingType : byte
        {
            Character,
            Paragraph,
            TableCell,
            TableCellRaw,
            TableStyleCell
        }
    }
}
