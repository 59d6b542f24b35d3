using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText.Docx;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// A class that supports writing a <see cref="RichText.DocumentRootNode"/> object graph to an RTF file.
	/// </summary>
	internal class RtfSerializer : IDisposable
	{
	#region Constants

		#region DefaultAsciiFont

		/// <summary>
		/// Theme font used for low-ANSI text when neither the run nor the document defaults name
		/// one. GetDefaultFont also returns it, and WriteFont falls back to it when the current
		/// group has no font for a script.
		/// </summary>
		private const ThemeFontType DefaultAsciiFont = ThemeFontType.MinorLatin;

		#endregion Constants
	
		#region DefaultComplexScriptFontName

		/// <summary>
		/// The only built-in default given as a font name rather than a theme font, so
		/// complex-script fallbacks are keyed in the font table by name. GenerateTables adds it up
		/// front so that key exists.
		/// </summary>
		private const string DefaultComplexScriptFontName = "Arial";

		#endregion Constants
	
		#region DefaultEastAsiaFont

		/// <summary>
		/// Theme font used for East Asian text when no font is given. As a theme font, it resolves
		/// through the MinorDoubleByte entries that Initialize adds.
		/// </summary>
		private const ThemeFontType DefaultEastAsiaFont = ThemeFontType.MinorLatin;

		#endregion Constants
	
		#region DefaultHighAnsiFont

		/// <summary>
		/// Theme font used for high-ANSI text when no font is given. The header also uses it to
		/// look up the adeff, stshfbi and stshfhich font indices.
		/// </summary>
		private const ThemeFontType DefaultHighAnsiFont = ThemeFontType.MinorLatin;

		#endregion Constants
	
		#region DefaultCharSet

		/// <summary>
		/// Character set 0, which RtfSpec.GetCodePage turns into the code page used for the
		/// header's default font lookups.
		/// </summary>
		private const int DefaultCharSet = 0;

		#endregion Constants

		#region DefaultSampleCharacter

		/// <summary>
		/// Sample character used to pick a script, and so a font and code page, when no real text
		/// is available, as for document defaults, styles, list indicators and runs without text.
		/// </summary>
		private const char DefaultSampleCharacter = 'a';

		#endregion Constants

		#region ColorSchemeMappingRaw

		/// <summary>
		/// XML text that WriteColorSchemeMapping encodes as UTF-8 and writes as hex digits into the
		/// ignorable colorschememapping destination.
		/// </summary>
		public const string ColorSchemeMappingRaw = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n<a:clrMap xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>";

		#endregion Constants

	#endregion Constants

	#region Member Variables

		/// <summary>
		/// Color table in output order. Index 0 is always ColorInfo.Automatic because
		/// InitializeColorTable adds it before anything else, and GetColorIndex uses 0 for colors
		/// it cannot find.
		/// </summary>
		private readonly List<ColorInfo> _colorTable;
		/// <summary>
		/// Reverse lookup for _colorTable. It relies on ColorInfo equality, so colors that compare
		/// equal share one table entry and one index.
		/// </summary>
		private readonly Dictionary<ColorInfo, int> _colorTableIndexByColor;
		/// <summary>
		/// Formatting state of the innermost open group. WriteGroupStart pushes a copy of it and
		/// WriteGroupEnd replaces it with the popped copy, so changes made inside a group never
		/// leak out of it.
		/// </summary>
		private GroupInfo _currentGroupInfo;
		/// <summary>
		/// Fonts and code pages taken from the document default character settings.
		/// PopulateTables(DocumentSettings) creates it during GenerateTables; it becomes the group
		/// state again after every \pard\plain and at the start of writing.
		/// </summary>
		private FontCharSetInfo _defaultFontSettings;
		/// <summary>
		/// Names already expanded into font table entries by AddToFontTable, so a named font is
		/// added once however many settings refer to it.
		/// </summary>
		private readonly HashSet<String> _fontsInFontTable;
		/// <summary>
		/// Font table in output order. A font produces one entry per character set it reports, and
		/// each entry has its own \f index.
		/// </summary>
		private readonly List<FontTableEntry> _fontTable;
		/// <summary>
		/// Maps a font name or theme slot plus a code page to the \f index to write. When a later
		/// entry has an equal key, it overwrites the earlier mapping.
		/// </summary>
		private readonly Dictionary<FontCodePagePair, Int32> _fontTableIndexByFontNameAndCodePage;
		/// <summary>
		/// Saved outer GroupInfo values. Every WriteGroupStart push must be matched by a
		/// WriteGroupEnd pop.
		/// </summary>
		private readonly Stack<GroupInfo> _groupInfoStack;
		/// <summary>
		/// Source of the random ids that Initialize gives to list templates.
		/// </summary>
		private readonly Random _idGenerator;
		/// <summary>
		/// List templates keyed by their assigned AbstractNumId. Initialize also uses it to reject
		/// an id that was drawn twice.
		/// </summary>
		private readonly Dictionary<int, ListTemplateWrapper> _listTemplateByListId;
		/// <summary>
		/// List templates keyed by the list style they define, used by WriteList to resolve a
		/// template's NumStyleLink.
		/// </summary>
		private readonly Dictionary<string, ListTemplateWrapper> _listTemplateByListStyleId;
		/// <summary>
		/// Template wrappers from SerializationUtilities.GetListInformation, written to \listtable
		/// in this order.
		/// </summary>
		private IEnumerable<ListTemplateWrapper> _listTemplateWrappers;
		/// <summary>
		/// Lists keyed by model list id, so WriteParagraphSettings can turn a paragraph's ListId
		/// into the \ls number.
		/// </summary>
		private readonly Dictionary<string, ListWrapper> _listWrapperByListId;
		/// <summary>
		/// List wrappers from SerializationUtilities.GetListInformation, written to
		/// \listoverridetable in this order.
		/// </summary>
		private IEnumerable<ListWrapper> _listWrappers;
		/// <summary>
		/// Next free \f index. It counts from 0 for named fonts during GenerateTables, then
		/// Initialize sets it to 31500 for the theme font entries.
		/// </summary>
		private Int32 _nextFontIndex;
		/// <summary>
		/// Kind of the last thing written. WriteText and WriteHexValue read it to decide whether a
		/// space must separate a control word from what follows; WriteNewLine reads it to avoid
		/// doubled newlines.
		/// </summary>
		private RtfCharacterType _previousCharacterType;
		/// <summary>
		/// Arguments of the last paragraph-area call to WriteParagraphSettings. An identical
		/// following call returns early instead of writing \pard and the same properties again.
		/// </summary>
		private Tuple<ParagraphSettings, ParagraphSettingsArea, Int32, String, String> _previouslyWrittenParagraphSettings;
		private readonly DocumentRootNode _rootNode;
		/// <summary>
		/// Styles written to the stylesheet, with list styles left out. Their positions are the
		/// indices that Initialize assigns.
		/// </summary>
		private readonly List<RichTextStyleBase> _styles;
		/// <summary>
		/// Maps a style id to the number written in \s, \cs, \ts, \sbasedon and similar references.
		/// Ids of list-linked styles map to their template's AbstractNumId instead.
		/// </summary>
		private readonly Dictionary<string, int> _stylesIndexById;
		/// <summary>
		/// Scratch buffers that WriteCharacter reuses to encode one char at a time without
		/// allocating.
		/// </summary>
		private readonly Byte[] _writeCharacterByteBuffer;
		private readonly Char[] _writeCharacterCharBuffer;
		/// <summary>
		/// Wraps the output writer and counts write calls, so WriteStyleHelper can tell whether a
		/// section produced any output.
		/// </summary>
		private readonly TextWriterHelper _writer;

	#endregion // Member Variables

	#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RtfSerializer"/> class.
		/// </summary>
		/// <param name="documentRootNode">The document root node.</param>
		/// <param name="writer">The writer.</param>
		public RtfSerializer( DocumentRootNode documentRootNode, TextWriter writer )
		{
			// The constructor only builds empty tables; nothing is written and no ids are assigned
			// until Save runs Initialize.
			_rootNode = documentRootNode;
            _writer = new TextWriterHelper( writer );
			// The capacity matches the automatic entry plus the sixteen fixed colors that
			// InitializeColorTable adds.
			_colorTable = new List<ColorInfo>( 17 );
			_colorTableIndexByColor = new Dictionary<ColorInfo, int>();
			_currentGroupInfo = new GroupInfo();
			_fontsInFontTable = new HashSet<string>();
			_fontTable = new List<FontTableEntry>();
			_fontTableIndexByFontNameAndCodePage = new Dictionary<FontCodePagePair, int>();
			_groupInfoStack = new Stack<GroupInfo>();
			_idGenerator = new Random();
			_listTemplateByListId = new Dictionary<int, ListTemplateWrapper>();
			_listTemplateByListStyleId = new Dictionary<string, ListTemplateWrapper>();
			_listWrapperByListId = new Dictionary<string, ListWrapper>();
			_stylesIndexById = new Dictionary<string, int>();
			// List styles are left out of the stylesheet. Initialize maps their ids to list
			// template ids instead, through each template's StyleLink.
			_styles = _rootNode.Styles.Where( s => !( s is ListStyle ) ).ToList();
			_writeCharacterByteBuffer = new Byte[ 10 ];
			_writeCharacterCharBuffer = new Char[ 1 ];
		}

	#endregion // Constructor

	#region Interfaces

		#region IDisposable

		/// <summary>
		/// Flushes buffered output to the wrapped writer without closing it, and resets the
		/// delimiter state.
		/// </summary>
		void IDisposable.Dispose()
		{
			_writer.Flush();
			// Resetting to Other means nothing written later depends on the last tag written
			// before disposal.
			_previousCharacterType = RtfCharacterType.Other;
		}

		#endregion // IDisposable

	#endregion // Interfaces

	#region Methods

		#region Save

		/// <summary>
		/// Writes the document to the RTF output.
		/// </summary>
		public void Save()
		{
			// Initialize must come first. It assigns style and list ids and fills the font and
			// color tables that every later write looks up by index.
			this.Initialize();

			// Everything goes inside one {\rtf1 ...} group. Inside it, the header is written
			// before the body, because body tags refer to the table indices the header defines.
			this.WriteGroup( "rtf", 1, () =>
			{
				this.WriteHeader();
				this.WriteDocument();
				this.WriteThemeData();
				this.WriteColorSchemeMapping();
			} );
		}

		#endregion // Save

		#region AddToColorTable

		/// <summary>
		/// Appends a color only when it is not already known. The new index is the list count
		/// before the add, so the dictionary and the list stay in step. Null is ignored.
		/// </summary>
		private void AddToColorTable( ColorInfo colorInfo )
		{
			if ( colorInfo == null )
				return;

			Int32 index;
			if ( _colorTableIndexByColor.TryGetValue( colorInfo, out index ) )
				return;

			// For example, the first color after the seventeen fixed ones gets index 17.
			_colorTableIndexByColor[ colorInfo ] = _colorTable.Count;
			_colorTable.Add( colorInfo );
		} 

		#endregion // AddToColorTable

		#region AddToFontTable

		/// <summary>
		/// Adds a named font's entries. Null fonts and fonts without a name, such as theme fonts,
		/// are ignored; a repeated name is a no-op because HashSet.Add returns false.
		/// </summary>
		private void AddToFontTable( RichTextFont? font )
		{
			if ( font == null )
				return;

			var fontName = font.Value.Name;
			if ( fontName == null )
				return;

			// The name is recorded before the entries are created, so a name is never expanded
			// twice.
			if ( !_fontsInFontTable.Add( fontName ) )
				return;

			this.AddToFontTableHelper( fontName );
		}

		#endregion AddToFontTable

		#region AddToFontTableHelper

		/// <summary>
		/// Adds one font table entry per character set the font reports, each with the next index.
		/// A font reporting two character sets, added when _nextFontIndex is 4, gets entries 4 and
		/// 5.
		/// </summary>
		private void AddToFontTableHelper(string fontName, RtfThemeFontType themeFontType = RtfThemeFontType.None)
		{
			var fontInfo = SerializationUtilities.GetExtendedFontInfo(fontName, true);
			foreach (int charSet in fontInfo.CharSets)
			{
				var fontEntry = new FontTableEntry(fontName, themeFontType, fontInfo, charSet, _nextFontIndex++);
				_fontTable.Add(fontEntry);
				FontCodePagePair fontKey;
				// Named fonts are keyed by name and code page, theme slots by slot and code page.
				// Several theme fonts can share a slot, as the double-byte slots do, and then the
				// last one added keeps each shared key.
				if (themeFontType == RtfThemeFontType.None)
					fontKey = new FontCodePagePair(fontName, Itenso.Rtf.RtfSpec.GetCodePage(charSet));
				else
					fontKey = new FontCodePagePair(themeFontType, Itenso.Rtf.RtfSpec.GetCodePage(charSet));

				// Plain assignment rather than Add, so a duplicate key replaces the earlier index
				// instead of throwing.
				_fontTableIndexByFontNameAndCodePage[fontKey] = fontEntry.FontIndex;
			}
		} 

        #endregion //AddToFontTableHelper

		#region CreateFontCharSetInfo

		/// <summary>
		/// Resolves the four script fonts of some character settings and picks a code page for
		/// each. The returned FontCharSetInfo is what WriteFont and WriteCharacter use to map text
		/// to font indices and encodings.
		/// </summary>
		private FontCharSetInfo CreateFontCharSetInfo( CharacterSettings characterSettings = null, Char sampleCharacter = DefaultSampleCharacter, bool canUseDefaultsSettings = true )
		{
			var fontSettings = characterSettings == null
								? null
								: characterSettings.FontSettings;

			// With no settings, an empty FontSettings makes all four fonts take the fallbacks
			// below.
			fontSettings = fontSettings ?? new FontSettings();

			var asciiFont = fontSettings.Ascii;
			var complexScriptFont = fontSettings.ComplexScript;
			var eastAsiaFont = fontSettings.EastAsia;
			var highAnsiFont = fontSettings.HighAnsi;

			// With defaults allowed, gaps are filled from the document defaults, so
			// _defaultFontSettings must already exist. The false branch, with built-in fonts, is
			// how those defaults get created.
			if ( canUseDefaultsSettings )
			{
				if ( asciiFont == null )
					asciiFont = _defaultFontSettings.FontSettings.Ascii;

				if ( complexScriptFont == null )
					complexScriptFont = _defaultFontSettings.FontSettings.ComplexScript;

				if ( eastAsiaFont == null )
					eastAsiaFont = _defaultFontSettings.FontSettings.EastAsia;

				if ( highAnsiFont == null )
					highAnsiFont = _defaultFontSettings.FontSettings.HighAnsi;
			}
			else
			{
				if ( asciiFont == null )
					asciiFont = DefaultAsciiFont;

				if ( complexScriptFont == null )
					complexScriptFont = DefaultComplexScriptFontName;

				if ( eastAsiaFont == null )
					eastAsiaFont = DefaultEastAsiaFont;

				if ( highAnsiFont == null )
					highAnsiFont = DefaultHighAnsiFont;
			}

			// Each script starts with a built-in representative character. Only the slot that
			// matches the sample character's script is replaced; if the sample is classified as
			// EastAsian, eastAsianCharacter takes it and the other three keep their built-ins.
			Char latinCharacter = DefaultSampleCharacter;
			Char complexScriptCharacter = 'ر';
			Char eastAsianCharacter = '善';
			Char highAnsiCharacter = '“';
			switch ( SerializationUtilities.GetCharacterType( sampleCharacter ) )
			{
				case CharacterType.Ascii:
					latinCharacter = sampleCharacter;
					break;
				case CharacterType.ComplexScript:
					complexScriptCharacter = sampleCharacter;
					break;
				case CharacterType.EastAsian:
					eastAsianCharacter = sampleCharacter;
					break;
				case CharacterType.HighAnsi:
					highAnsiCharacter = sampleCharacter;
					break;
			}

			// Theme fonts and named fonts are resolved to concrete font names for each script's
			// character, because the code page depends on the character sets of the actual font.
			string asciiFontNameToUse = asciiFont.Value.GetResolvedFontName( _rootNode, characterSettings, latinCharacter );
			string complexScriptFontNameToUse = complexScriptFont.Value.GetResolvedFontName( _rootNode, characterSettings, complexScriptCharacter );
			string eastAsiaFontNameToUse = eastAsiaFont.Value.GetResolvedFontName( _rootNode, characterSettings, eastAsianCharacter );
			string highAnsiFontNameToUse = highAnsiFont.Value.GetResolvedFontName( _rootNode, characterSettings, highAnsiCharacter );

			// Font information is looked up for the resolved names, since its CharSets list drives
			// the code page choice below.
			ExtendedFontInfo asciiFontInfo = SerializationUtilities.GetExtendedFontInfo(asciiFontNameToUse, true);
			ExtendedFontInfo complexScriptFontInfo = SerializationUtilities.GetExtendedFontInfo(complexScriptFontNameToUse, true);
			ExtendedFontInfo eastAsiaFontInfo = SerializationUtilities.GetExtendedFontInfo(eastAsiaFontNameToUse, true);
			ExtendedFontInfo highAnsiFontInfo = SerializationUtilities.GetExtendedFontInfo(highAnsiFontNameToUse, true);

			// Each script's code page is chosen from its resolved font's character sets for that
			// script's character, with 1252 passed as the fallback.
			int codePageForAscii = RtfUtilities.GetCodePageForCharacter(latinCharacter, asciiFontInfo.CharSets, CharacterType.Ascii, 1252);
			int codePageForComplexScript = RtfUtilities.GetCodePageForCharacter(complexScriptCharacter, complexScriptFontInfo.CharSets, CharacterType.ComplexScript, 1252);
			int codePageForEastAsia = RtfUtilities.GetCodePageForCharacter(eastAsianCharacter, eastAsiaFontInfo.CharSets, CharacterType.EastAsian, 1252);
			int codePageForHighAnsi = RtfUtilities.GetCodePageForCharacter(highAnsiCharacter, highAnsiFontInfo.CharSets, CharacterType.HighAnsi, 1252);

			// The stored FontSettings keep the unresolved fonts, so later font table lookups use
			// theme keys for theme fonts and name keys for named ones.
			return new FontCharSetInfo(
				new FontSettings
				{
					Ascii = asciiFont,
					ComplexScript = complexScriptFont,
					EastAsia = eastAsiaFont,
					HighAnsi = highAnsiFont,
				},
				codePageForAscii, codePageForComplexScript, codePageForEastAsia, codePageForHighAnsi );
		}

		#endregion CreateFontCharSetInfo

        #region CreateHyperlinkField

        /// <summary>
        /// Builds the field that carries a hyperlink node, with the node's tooltip as the screen
        /// tip. SaveVisitor writes it through WriteField.
        /// </summary>
        private static HyperlinkField CreateHyperlinkField( HyperlinkNode node )
		{
			return new HyperlinkField( node.Uri ) { ScreenTip = node.Tooltip, };
		}

		#endregion // GetHyperlinkField

		#region CreateIncludePictureField

		/// <summary>
		/// Builds an INCLUDEPICTURE field with character formatting. The caller sets
		/// excludeGraphicsData when no image data can be embedded next to the URI.
		/// </summary>
		private static IncludePictureField CreateIncludePictureField(string imageUri, bool excludeGraphicsData)
		{
			return new IncludePictureField( imageUri ) { ExcludeGraphicsData = excludeGraphicsData, FormattingType = FormattingType.CharacterFormatting, };
		} 

		#endregion // CreateIncludePictureField

		#region GenerateTables

		/// <summary>
		/// Builds the font and color tables from every place a font or color can be referenced, so
		/// later writes only look indices up. It runs inside Initialize after list ids are assigned
		/// and before the theme font entries.
		/// </summary>
		private void GenerateTables()
		{
			// These are added first, so they get the lowest \f indices; the header's deff lookup
			// finds Times New Roman by name.
			AddToFontTable( "Times New Roman" );
			AddToFontTable( DefaultComplexScriptFontName );

			// The fixed colors go in before any document color, so their indices never depend on
			// the document. The settings pass that follows also creates _defaultFontSettings.
			InitializeColorTable();

			// Populate from DocumentSettings and BasedOnStyles
			PopulateTables( _rootNode.Settings );

			// Iterates all styles, including list styles, unlike _styles. PopulateTables resolves
			// each style and registers only the settings of its kind.
			foreach ( RichTextStyleBase style in _rootNode.Styles )
				PopulateTables( style );

			// Populate from ListWrappers
			foreach ( ListTemplateWrapper listTemplateWrapper in _listTemplateWrappers )
				this.PopulateTables( listTemplateWrapper.ListTemplate );

			// Level overrides of each list can carry their own number and paragraph settings, so
			// they are registered too.
			foreach ( ListWrapper lw in _listWrappers )
				this.PopulateTables( lw.List );

			// Populate from Nodes
			TableGenerationVisitor visitor = new TableGenerationVisitor( this );
			// Node-level settings last: runs, paragraphs, list indicators, tables, rows and cells.
			_rootNode.Accept( visitor );
		} 

		#endregion // GenerateTables

		#region GetColorIndex

		/// <summary>
		/// Colors that were never registered map to 0, the automatic entry, rather than causing an
		/// error.
		/// </summary>
		private int GetColorIndex( ColorInfo color )
		{
			int index;
			if ( _colorTableIndexByColor.TryGetValue( color, out index ) )
				return index;

			return 0;
		} 

		#endregion //GetColorIndex

        #region GetCurrentCodePageForCharacterType

        /// <summary>
        /// Reads the code page of the innermost group for one script. WriteCharacter and WriteFont
        /// use it to encode text and to build font table keys.
        /// </summary>
        private int GetCurrentCodePageForCharacterType( CharacterType characterFormatType )
		{
			switch ( characterFormatType )
			{
					case CharacterType.Ascii:
						return _currentGroupInfo.FontCharSetInfo.CodePageForAscii;

					case CharacterType.HighAnsi:
						return _currentGroupInfo.FontCharSetInfo.CodePageForHighAnsi;

					case CharacterType.ComplexScript:
						return _currentGroupInfo.FontCharSetInfo.CodePageForComplexScript;

					// Anything other than Ascii, HighAnsi or ComplexScript is treated as East
					// Asian here.
					default: // CharacterType.EastAsian:
						return _currentGroupInfo.FontCharSetInfo.CodePageForEastAsia;
			}
		} 

		#endregion //GetCodePageForCharacterType

        #region GetCurrentFontForCharacterType

        /// <summary>
        /// Reads the current group's font for one script; the result can be null when the settings
        /// left that script unset.
        /// </summary>
        private RichTextFont? GetCurrentFontForCharacterType( CharacterType characterType )
		{
			switch ( characterType )
			{
				case CharacterType.Ascii:
					return _currentGroupInfo.FontCharSetInfo.FontSettings.Ascii;

				case CharacterType.HighAnsi:
					return _currentGroupInfo.FontCharSetInfo.FontSettings.HighAnsi;

				case CharacterType.EastAsian:
					return _currentGroupInfo.FontCharSetInfo.FontSettings.EastAsia;

				// The fallback branch here is complex script, unlike the code page lookup above,
				// where it is East Asian.
				default: // CharacterType.ComplexScript:
					return _currentGroupInfo.FontCharSetInfo.FontSettings.ComplexScript;
			}
		} 

		#endregion GetCurrentFontInfoForCharacterType

        #region GetDefaultFont

        /// <summary>
        /// Built-in fallback fonts by script. FontCodePagePair.Create uses them when a theme font
        /// has no RTF theme slot.
        /// </summary>
        private static RichTextFont GetDefaultFont( CharacterType characterType )
		{
			switch ( characterType )
			{
					case CharacterType.Ascii:
						return DefaultAsciiFont;

					case CharacterType.HighAnsi:
						return DefaultHighAnsiFont;

					case CharacterType.ComplexScript:
						return DefaultComplexScriptFontName;

					default: // CharacterType.EastAsian:
						return DefaultEastAsiaFont;
			}
		} 

		#endregion //GetDefaultFont

        #region GetFontName

        /// <summary>
        /// Picks a font name from a theme font set for one script. A non-empty script-code mapping
        /// wins, then the per-script name, then the Latin name, then Times New Roman. A null set
        /// yields null.
        /// </summary>
        private static string GetFontName( RichTextThemeFontSet fontSet, CharacterType characterType, string scriptCode = null )
		{
			if ( fontSet == null )
				return null;

			// Initialize passes script codes such as "Jpan" or "Arab" to pick script-specific
			// theme fonts.
			if ( scriptCode != null )
			{
				RichTextScriptCodeMappings scriptCodeMappings = fontSet.ScriptCodeMappings;
				if ( scriptCodeMappings != null )
				{
					string fontName = scriptCodeMappings.GetFontName( scriptCode );
					if ( !string.IsNullOrEmpty( fontName ) )
						return fontName;
				}
			}

			// Ascii and HighAnsi share the Latin name; the other scripts fall back to it when they
			// have no name of their own.
			switch ( characterType )
			{
				case CharacterType.Ascii:
				case CharacterType.HighAnsi:
					return fontSet.LatinFontName ?? "Times New Roman";

				case CharacterType.EastAsian:
					return fontSet.EastAsianFontName ?? fontSet.LatinFontName ?? "Times New Roman";

				default: // CharacterType.ComplexScript:
					return fontSet.ComplexScriptFontName ?? fontSet.LatinFontName ?? "Times New Roman";
			}
		} 

		#endregion // GetFontName

        #region GetHalfRowGap

        /// <summary>
        /// Half the sum of the start and end margins in twips, using integer division: 108 and 108
        /// give 108, 100 and nothing give 50, 101 and nothing give 50. The result is null when
        /// there are no margins or neither side is set.
        /// </summary>
        private static int? GetHalfRowGap(TableCellMargins cellMargins)
		{
			if ( cellMargins == null )
				return null;

			if ( cellMargins.Start == null && cellMargins.End == null )
				return null;

			// A missing side counts as zero twips, so one given side still produces a value.
			Extent start = cellMargins.Start ?? new Extent( 0, ExtentUnitType.Twip );
			Extent end = cellMargins.End ?? new Extent( 0, ExtentUnitType.Twip );
			return ( RtfUtilities.GetTwipsAsInt( start ) + RtfUtilities.GetTwipsAsInt( end ) ) / 2;
		} 

		#endregion // GetHalfRowGap

        #region GetNextId

        /// <summary>
        /// Draws random non-negative ints until one falls outside the inclusive exclusion range.
        /// With the defaults, 0 to -1, the range is empty and the first draw is returned.
        /// </summary>
        private int GetNextId( int exclusionRangeStart = 0, int exclusionRangeEnd = -1 )
		{
			int nextId;
			do
			{
				nextId = _idGenerator.Next();
			} while ( exclusionRangeStart <= nextId && nextId <= exclusionRangeEnd );

			return nextId;
		} 

		#endregion // GetNextId

        #region GetRtfThemeFontType

        /// <summary>
        /// Maps a theme font and script to an RTF theme slot. Only MajorLatin and MinorLatin map,
        /// one slot per script; anything else yields None, which makes FontCodePagePair.Create fall
        /// back to a default font.
        /// </summary>
        private static RtfThemeFontType GetRtfThemeFontType( ThemeFontType themeFontType, CharacterType characterType )
		{
			switch ( themeFontType )
			{
				case ThemeFontType.MajorLatin:
					switch ( characterType )
					{
						case CharacterType.Ascii:
							return RtfThemeFontType.MajorLowAnsi;
						case CharacterType.HighAnsi:
							return RtfThemeFontType.MajorHighAnsi;
						case CharacterType.EastAsian:
							return RtfThemeFontType.MajorDoubleByte;
						case CharacterType.ComplexScript:
							return RtfThemeFontType.MajorComplexScript;
					}
					break;
				case ThemeFontType.MinorLatin:
					switch ( characterType )
					{
						case CharacterType.Ascii:
							return RtfThemeFontType.MinorLowAnsi;
						case CharacterType.HighAnsi:
							return RtfThemeFontType.MinorHighAnsi;
						case CharacterType.EastAsian:
							return RtfThemeFontType.MinorDoubleByte;
						case CharacterType.ComplexScript:
							return RtfThemeFontType.MinorComplexScript;
					}
					break;
			}

			return RtfThemeFontType.None;
		} 

		#endregion // GetRtfThemeFontType

        #region GetShadingXXXTagName

        /// <summary>
        /// Each lookup in this group maps the kind of element to the control word for one shading
        /// aspect. Unknown kinds trip Debug.Fail in debug builds and fall back to the character
        /// variant.
        /// </summary>
        private static string GetShadingBackgroundColorTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chcbpat";
				case ShadingType.Paragraph:
					return "cbpat";
				case ShadingType.TableCell:
					return "clcbpat";
				case ShadingType.TableCellRaw:
					return "clcbpatraw";
				case ShadingType.TableStyleCell:
					return "tscellcbpat";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chcbpat";
			}
		}

		private static string GetShadingBackwardDiagonalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgbdiag";
				case ShadingType.Paragraph:
					return "bgbdiag";
				case ShadingType.TableCell:
					return "clbgbdiag";
				case ShadingType.TableCellRaw:
					return "rawclbgbdiag";
				case ShadingType.TableStyleCell:
					return "tsbgbdiag";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgbdiag";
			}
		}

		private static string GetShadingCrossTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgcross";
				case ShadingType.Paragraph:
					return "bgcross";
				case ShadingType.TableCell:
					return "clbgcross";
				case ShadingType.TableCellRaw:
					return "rawclbgcross";
				case ShadingType.TableStyleCell:
					return "tsbgcross";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgcross";
			}
		}

		private static string GetShadingDarkBackwardDiagonalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgdkbdiag";
				case ShadingType.Paragraph:
					return "bgdkbdiag";
				case ShadingType.TableCell:
					return "clbgdkbdiag";
				case ShadingType.TableCellRaw:
					return "rawclbgdkbdiag";
				case ShadingType.TableStyleCell:
					return "tsbgdkbdiag";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgdkbdiag";
			}
		}

		private static string GetShadingDarkCrossTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgdkcross";
				case ShadingType.Paragraph:
					return "bgdkcross";
				case ShadingType.TableCell:
					return "clbgdkcross";
				case ShadingType.TableCellRaw:
					return "rawclbgdkcross";
				case ShadingType.TableStyleCell:
					return "tsbgdkcross";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgdkcross";
			}
		}

		private static string GetShadingDarkDiagonalCrossTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgdkdcross";
				case ShadingType.Paragraph:
					return "bgdkdcross";
				case ShadingType.TableCell:
					return "clbgdkdcross";
				case ShadingType.TableCellRaw:
					return "rawclbgdkdcross";
				case ShadingType.TableStyleCell:
					return "tsbgdkdcross";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgdkdcross";
			}
		}

		private static string GetShadingDarkForwardDiagonalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgdkfdiag";
				case ShadingType.Paragraph:
					return "bgdkfdiag";
				case ShadingType.TableCell:
					return "clbgdkfdiag";
				case ShadingType.TableCellRaw:
					return "rawclbgdkfdiag";
				case ShadingType.TableStyleCell:
					return "tsbgdkfdiag";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgdkfdiag";
			}
		}

		private static string GetShadingDarkHorizontalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgdkhoriz";
				case ShadingType.Paragraph:
					return "bgdkhoriz";
				case ShadingType.TableCell:
					return "clbgdkhoriz";
				case ShadingType.TableCellRaw:
					return "rawclbgdkhoriz";
				case ShadingType.TableStyleCell:
					return "tsbgdkhor";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgdkhoriz";
			}
		}

		private static string GetShadingDarkVerticalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgdkvert";
				case ShadingType.Paragraph:
					return "bgdkvert";
				case ShadingType.TableCell:
					return "clbgdkvert";
				case ShadingType.TableCellRaw:
					return "rawclbgdkvert";
				case ShadingType.TableStyleCell:
					return "tsbgdkvert";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgdkvert";
			}
		}

		private static string GetShadingDiagonalCrossTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgdcross";
				case ShadingType.Paragraph:
					return "bgdcross";
				case ShadingType.TableCell:
					return "clbgdcross";
				case ShadingType.TableCellRaw:
					return "rawclbgdcross";
				case ShadingType.TableStyleCell:
					return "tsbgdcross";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgdcross";
			}
		}

		private static string GetShadingForwardDiagonalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgfdiag";
				case ShadingType.Paragraph:
					return "bgfdiag";
				case ShadingType.TableCell:
					return "clbgfdiag";
				case ShadingType.TableCellRaw:
					return "rawclbgfdiag";
				case ShadingType.TableStyleCell:
					return "tsbgfdiag";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgfdiag";
			}
		}

		private static string GetShadingHorizontalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbghoriz";
				case ShadingType.Paragraph:
					return "bghoriz";
				case ShadingType.TableCell:
					return "clbghoriz";
				case ShadingType.TableCellRaw:
					return "rawclbghoriz";
				case ShadingType.TableStyleCell:
					return "tsbghoriz";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbghoriz";
			}
		}

		/// <summary>
		/// Foreground pattern color tag, the counterpart of the background tag. Both take a color
		/// table index.
		/// </summary>
		private static string GetShadingPatternColorTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chcfpat";
				case ShadingType.Paragraph:
					return "cfpat";
				case ShadingType.TableCell:
					return "clcfpat";
				case ShadingType.TableCellRaw:
					return "clcfpatraw";
				case ShadingType.TableStyleCell:
					return "tscellcfpat";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chcfpat";
			}
		}

		/// <summary>
		/// The percent tags take values in hundredths of a percent, supplied by
		/// WriteShadingPattern: Percent25 is written as 2500.
		/// </summary>
		private static string GetShadingPercentTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chshdng";
				case ShadingType.Paragraph:
					return "shading";
				case ShadingType.TableCell:
					return "clshdng";
				case ShadingType.TableCellRaw:
					return "clshdngraw";
				case ShadingType.TableStyleCell:
					return "tscellpct";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chshdng";
			}
		}

		private static string GetShadingVerticalTagName(ShadingType shadingType)
		{
			switch ( shadingType )
			{
				case ShadingType.Character:
					return "chbgvert";
				case ShadingType.Paragraph:
					return "bgvert";
				case ShadingType.TableCell:
					return "clbgvert";
				case ShadingType.TableCellRaw:
					return "rawclbgvert";
				case ShadingType.TableStyleCell:
					return "tsbgvert";
				default:
					Debug.Fail( "Undefined ShadingType" );
					return "chbgvert";
			}
		}

		#endregion //GetShadingXXXTagName

        #region Initialize

        /// <summary>
        /// Prepares all lookup state and must run once before anything is written. Its steps depend
        /// on each other: style indices, then list ids, then the tables, then theme fonts, then the
        /// starting group state.
        /// </summary>
        private void Initialize()
		{
			// Layout metrics are checked before anything reads sizes from the tree.
			_rootNode.VerifyLayoutMetrics();

			HashSet<int> usedIds = new HashSet<int>();
			// Styles get 0, 1, 2 in _styles order; usedIds keeps list template ids from colliding
			// with them.
			short nextId = 0;
			foreach ( RichTextStyleBase style in _styles )
			{
				short id = nextId++;
				_stylesIndexById[ style.Id ] = id;
				usedIds.Add( id );
			} // !Loop

			// Fills _listWrappers and _listTemplateWrappers, which the rest of Initialize and the
			// list tables need.
			SerializationUtilities.GetListInformation( _rootNode, out _listWrappers, out _listTemplateWrappers );

			// Each template gets a random id that is neither a style index nor already used by
			// another template; the do-while repeats until both checks pass.
			foreach ( ListTemplateWrapper listTemplateWrapper in _listTemplateWrappers )
			{
				int id;
				do
				{
					id = this.GetNextId( -5 );
				} while ( usedIds.Contains( id ) || _listTemplateByListId.ContainsKey( id ) );

				listTemplateWrapper.AbstractNumId = id;
				_listTemplateByListId.Add( id, listTemplateWrapper );
				// A template linked to a list style makes that style id resolve to the template
				// id, so style references to the list style write the list's id.
				if ( listTemplateWrapper.StyleLink != null )
				{
					_listTemplateByListStyleId[ listTemplateWrapper.StyleLink ] = listTemplateWrapper;
					_stylesIndexById[ listTemplateWrapper.StyleLink ] = listTemplateWrapper.AbstractNumId;
				}
			} // !Loop

			// Lists get \ls numbers 1, 2, 3 in enumeration order. Only lists with an id can be
			// found later from a paragraph's ListId.
			int nextNumId = 1;
			foreach ( ListWrapper listWrapper in _listWrappers )
			{
				listWrapper.NumId = nextNumId++;
				if ( listWrapper.List.Id != null )
					_listWrapperByListId[ listWrapper.List.Id ] = listWrapper;
			} // !Loop

			// Table generation reads the list wrappers built above, so it cannot move earlier.
			this.GenerateTables();

			// Theme font entries are numbered from 31500 upward, separate from the named fonts
			// numbered from 0 by GenerateTables.
			_nextFontIndex = 31500;
			RichTextThemeFontSet majorFonts = _rootNode.ThemeInfoResolved.FontScheme.MajorFonts;
			RichTextThemeFontSet minorFonts = _rootNode.ThemeInfoResolved.FontScheme.MinorFonts;

			// Adds one set of entries per theme slot and script. The double-byte slots get several
			// candidate fonts, and for any code page they share, the last one added keeps the key.
			AddToFontTableHelper("Times New Roman", RtfThemeFontType.MajorLowAnsi);
			AddToFontTableHelper(GetFontName( majorFonts, CharacterType.EastAsian, "Hang" ), RtfThemeFontType.MajorDoubleByte);
			AddToFontTableHelper(GetFontName( majorFonts, CharacterType.EastAsian, "Hant" ), RtfThemeFontType.MajorDoubleByte);
			AddToFontTableHelper(GetFontName( majorFonts, CharacterType.EastAsian, "Jpan" ), RtfThemeFontType.MajorDoubleByte);
			AddToFontTableHelper("SimSun", RtfThemeFontType.MajorDoubleByte);
			AddToFontTableHelper( GetFontName( majorFonts, CharacterType.HighAnsi ), RtfThemeFontType.MajorHighAnsi );
			AddToFontTableHelper( GetFontName( majorFonts, CharacterType.ComplexScript, "Arab" ), RtfThemeFontType.MajorComplexScript );
			AddToFontTableHelper("Times New Roman", RtfThemeFontType.MinorLowAnsi);
			AddToFontTableHelper( GetFontName( minorFonts, CharacterType.EastAsian, "Hang" ), RtfThemeFontType.MinorDoubleByte );
			AddToFontTableHelper( GetFontName( minorFonts, CharacterType.EastAsian, "Hant" ), RtfThemeFontType.MinorDoubleByte );
			AddToFontTableHelper( GetFontName( minorFonts, CharacterType.EastAsian, "Jpan" ), RtfThemeFontType.MinorDoubleByte );
			AddToFontTableHelper("SimSun", RtfThemeFontType.MinorDoubleByte);
			AddToFontTableHelper( GetFontName( minorFonts, CharacterType.HighAnsi ), RtfThemeFontType.MinorHighAnsi );
			AddToFontTableHelper( GetFontName( minorFonts, CharacterType.ComplexScript, "Arab" ), RtfThemeFontType.MinorComplexScript );
			// The outermost group starts from the document defaults, so text written before any
			// character settings still resolves fonts and code pages.
			_currentGroupInfo.FontCharSetInfo = _defaultFontSettings;
		} 

		#endregion // Initialize

		#region InitializeColorTable

		/// <summary>
		/// The fixed leading colors have stable indices: 0 automatic, 1 black, 2 blue, 3 cyan, 4
		/// lime, 5 magenta, 6 red, 7 yellow, 8 white, 9 navy, 10 teal, 11 green, 12 purple, 13
		/// maroon, 14 olive, 15 gray, 16 silver.
		/// </summary>
		private void InitializeColorTable()
		{
			this.AddToColorTable( ColorInfo.Automatic );
			this.AddToColorTable( new ColorInfo( Colors.Black ) );
			this.AddToColorTable( new ColorInfo( Colors.Blue ) );
			this.AddToColorTable( new ColorInfo( Colors.Cyan ) );
			this.AddToColorTable( new ColorInfo( Color.FromArgb( 255, 0, 255, 0 ) ) ); // Color.Lime );
			this.AddToColorTable( new ColorInfo( Colors.Magenta ) );
			this.AddToColorTable( new ColorInfo( Colors.Red ) );
			this.AddToColorTable( new ColorInfo( Colors.Yellow ) );
			this.AddToColorTable( new ColorInfo( Colors.White ) );
			this.AddToColorTable( new ColorInfo( Color.FromArgb( 255, 0, 0, 128 ) ) ); // Color.Navy );
			this.AddToColorTable( new ColorInfo( Color.FromArgb( 255, 0, 128, 128 ) ) ); // Color.Teal );
			this.AddToColorTable( new ColorInfo( Colors.Green ) );
			this.AddToColorTable( new ColorInfo( Colors.Purple ) );
			this.AddToColorTable( new ColorInfo( Color.FromArgb( 255, 128, 0, 0 ) ) ); // Color.Maroon );
			this.AddToColorTable( new ColorInfo( Color.FromArgb( 255, 128, 128, 0 ) ) ); // Color.Olive );
			this.AddToColorTable( new ColorInfo( Colors.Gray ) );
			this.AddToColorTable( new ColorInfo( Color.FromArgb( 255, 192, 192, 192 ) ) ); // Color.Silver 
		}

		#endregion // InitializeColorTable

		#region PopulateTables

		#region AreaSpecificSettings

		/// <summary>
		/// The PopulateTables overloads walk settings objects and register every color and font
		/// they refer to, returning at once on null. This one visits all thirteen table areas of a
		/// table style.
		/// </summary>
		private void PopulateTables( AreaSpecificSettings settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.BottomLeftCell );
			this.PopulateTables( settings.BottomRightCell );
			this.PopulateTables( settings.EvenColumnBanding );
			this.PopulateTables( settings.EvenRowBanding );
			this.PopulateTables( settings.FirstColumn );
			this.PopulateTables( settings.FirstRow );
			this.PopulateTables( settings.LastColumn );
			this.PopulateTables( settings.LastRow );
			this.PopulateTables( settings.OddColumnBanding );
			this.PopulateTables( settings.OddRowBanding );
			this.PopulateTables( settings.TopLeftCell );
			this.PopulateTables( settings.TopRightCell );
			this.PopulateTables( settings.WholeTable );
		}

		#endregion // AreaSpecificSettings

		#region RichTextBorder

		/// <summary>
		/// Registers a border's color, the only table entry a border needs.
		/// </summary>
		private void PopulateTables( RichTextBorder border )
		{
			if ( border == null )
				return;

			this.AddToColorTable( border.Color );
		}

		#endregion // RichTextBorder

		#region CharacterSettings

		/// <summary>
		/// Registers a run's border, fonts and shading, plus its text and underline colors.
		/// </summary>
		private void PopulateTables( CharacterSettings settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Border );
			this.PopulateTables( settings.FontSettings );
			this.PopulateTables( settings.Shading );
			this.AddToColorTable( settings.Color );
			this.AddToColorTable( settings.UnderlineColor );

			// A highlight is added only when it resolves to a color, which matches the check
			// WriteCharacterSettings makes before writing \highlight.
			var highlightColor = ColorUtilities.ResolveHighlightColor( settings.HighlightColor );
			if ( highlightColor != null )
				this.AddToColorTable( highlightColor.Value );
		}

		#endregion // CharacterSettings

		#region DocumentSettings

		/// <summary>
		/// Registers the document defaults and creates _defaultFontSettings from the default
		/// character settings, or from the built-in fonts when there are none. In both cases the
		/// built-in fallbacks, not earlier defaults, fill the gaps.
		/// </summary>
		private void PopulateTables( DocumentSettings settings )
		{
			if ( settings != null )
			{
				this.PopulateTables( settings.DefaultCharacterSettings );
				this.PopulateTables( settings.DefaultParagraphSettings );

				// canUseDefaultsSettings must be false here, since _defaultFontSettings is what is
				// being built.
				if ( settings.DefaultCharacterSettings != null )
					_defaultFontSettings = this.CreateFontCharSetInfo( settings.DefaultCharacterSettings, canUseDefaultsSettings: false );
			}

			// Reached with null settings or no default character settings, so the group state
			// always ends up with some default font set.
			if ( _defaultFontSettings == null )
				_defaultFontSettings = this.CreateFontCharSetInfo( canUseDefaultsSettings: false );

			// Registers the resolved default fonts as well, which can include fallback fonts not
			// named in the settings.
			this.PopulateTables( _defaultFontSettings.FontSettings );
		}

		#endregion // DocumentSettings		
		
		#region FontSettings

		/// <summary>
		/// Theme fonts among these are skipped by AddToFontTable; their entries come from the theme
		/// pass in Initialize.
		/// </summary>
		private void PopulateTables( FontSettings settings )
		{
			if ( settings == null )
				return;

			this.AddToFontTable( settings.Ascii );
			this.AddToFontTable( settings.ComplexScript );
			this.AddToFontTable( settings.EastAsia );
			this.AddToFontTable( settings.HighAnsi );
		}

		#endregion // FontSettings

		#region ListLevelDefinition

		private void PopulateTables( ListLevelDefinition listLevelDefinition )
		{
			if ( listLevelDefinition == null )
				return;

			this.PopulateTables( listLevelDefinition.NumberSettings );
			this.PopulateTables( listLevelDefinition.ParagraphSettings );
		}

		#endregion // ListLevelDefinition

		#region ListLevelOverride

		private void PopulateTables( ListLevelOverride levelOverride )
		{
			if ( levelOverride == null )
				return;

			this.PopulateTables( levelOverride.LevelDefinition );
		}

		#endregion // ListLevelOverride

		#region ListTemplate

		private void PopulateTables( ListTemplate listTemplate )
		{
			if ( listTemplate == null )
				return;

			// Method group conversion picks the ListLevelDefinition overload for each level.
			listTemplate.LevelDefinitions.ForEach( this.PopulateTables );
		}

		#endregion // ListTemplate
		
		#region ParagraphSettings

		private void PopulateTables( ParagraphSettings settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Borders );
			this.PopulateTables( settings.Shading );
		}

		#endregion // ParagraphSettings

		#region ParagraphBorderSettings

		private void PopulateTables( ParagraphBorderSettings settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Between );
			this.PopulateTables( settings.Bottom );
			this.PopulateTables( settings.Left );
			this.PopulateTables( settings.Right );
			this.PopulateTables( settings.Top );
		}

		#endregion // ParagraphBorderSettings

		#region RichTextList

		private void PopulateTables( RichTextList list )
		{
			if ( list == null )
				return;

			// Each level override is registered through its own level definition, if it has one.
			list.LevelOverrides.ForEach( this.PopulateTables );
		}

		#endregion // RichTextList		

		#region Shading

		/// <summary>
		/// Shading is a nullable struct; both its background and pattern colors are registered.
		/// </summary>
		private void PopulateTables( Shading? shading )
		{
			if ( shading == null )
				return;

			this.AddToColorTable( shading.Value.Background );
			this.AddToColorTable( shading.Value.PatternColor );
		}

		#endregion // Shading

		#region TableLevelSettings

		private void PopulateTables( TableLevelSettingsBase settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Borders );
			this.PopulateTables( settings.Shading );
		}

		#endregion // TableLevelSettings

		#region TableAreaSettings

		private void PopulateTables( TableAreaSettings settings )
		{
			if ( settings == null )
				return;

			// The casts pick the base-class overloads, so cell and table settings go through the
			// general TableCellSettingsBase and TableLevelSettingsBase walks.
			this.PopulateTables( (TableCellSettingsBase)settings.CellSettings );
			this.PopulateTables( settings.CharacterSettings );
			this.PopulateTables( settings.ParagraphSettings );
			this.PopulateTables( (TableLevelSettingsBase)settings.TableSettings );
		}

		#endregion // TableAreaSettings

		#region TableBorderSettings

		private void PopulateTables( TableBorderSettings settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Bottom );
			this.PopulateTables( settings.End );
			this.PopulateTables( settings.InsideHorizontal );
			this.PopulateTables( settings.InsideVertical );
			this.PopulateTables( settings.Start );
			this.PopulateTables( settings.Top );
		}

		#endregion // TableBorderSettings

		#region TableCellBorderSettings

		private void PopulateTables( TableCellBorderSettings settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Bottom );
			this.PopulateTables( settings.BottomLeftToTopRight );
			this.PopulateTables( settings.BottomRightToTopLeft );
			this.PopulateTables( settings.End );
			this.PopulateTables( settings.InsideHorizontal );
			this.PopulateTables( settings.InsideVertical );
			this.PopulateTables( settings.Start );
			this.PopulateTables( settings.Top );
		}

		#endregion // TableCellBorderSettings

		#region TableCellSettingsBase

		private void PopulateTables( TableCellSettingsBase settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Borders );
			this.PopulateTables( settings.Shading );
		}

		#endregion // TableCellSettingsBase

		#region TableSettings

		private void PopulateTables( TableSettings settings )
		{
			if ( settings == null )
				return;

			this.PopulateTables( settings.Borders );
			this.PopulateTables( settings.Shading );
		}

		#endregion // TableSettingsBase

		#region RichTextStyleBase

		/// <summary>
		/// Registers the settings of one style by kind. Each kind registers only what WriteStyle
		/// and WriteList later write for it.
		/// </summary>
		private void PopulateTables( RichTextStyleBase style )
		{
			// The resolved style is used so settings inherited through BasedOn contribute too.
			style = RichTextStyleBase.GetResolvedStyle( style );

			CharacterStyle characterStyle = style as CharacterStyle;
			if ( characterStyle != null )
			{
				this.PopulateTables( characterStyle.CharacterSettings );
				return;
			}

			ParagraphStyle paragraphStyle = style as ParagraphStyle;
			if ( paragraphStyle != null )
			{
				this.PopulateTables( paragraphStyle.ParagraphSettings );
				this.PopulateTables( paragraphStyle.CharacterSettings );
				return;
			}

			// For list styles, only the number and paragraph settings of the template's level
			// definitions matter.
			ListStyle listStyle = style as ListStyle;
			if ( listStyle != null )
			{
				if ( listStyle.Template != null )
				{
					foreach ( ListLevelDefinition levelDefinition in listStyle.Template.LevelDefinitions )
					{
						this.PopulateTables( levelDefinition.ParagraphSettings );
						this.PopulateTables( levelDefinition.NumberSettings );
					}
				}
				return;
			}

			TableStyle tableStyle = style as TableStyle;
			if ( tableStyle != null )
				this.PopulateTables( tableStyle.AreaSpecificSettings );
		}

		#endregion // RichTextStyleBase

		#endregion // PopulateTables

		#region SetCurrentUnicodeSkipCount

		private void SetCurrentUnicodeSkipCount( int skipCount )
		{
			if ( _currentGroupInfo.UnicodeSkipCount == skipCount )
				return;

			_currentGroupInfo.UnicodeSkipCount = skipCount;
			this.WriteTag( "uc", _currentGroupInfo.UnicodeSkipCount );
		}

		#endregion // SetCurrentUnicodeSkipCount

		#region TryWriteFont

		/// <summary>
		/// Like WriteFont, but reports whether the key was found. Nothing is written when it was
		/// not.
		/// </summary>
		private bool TryWriteFont( string tagName, RichTextFont font, CharacterType characterType, int codePage )
		{
			FontCodePagePair fontKey = FontCodePagePair.Create( font, characterType, codePage );

			int index;
			if ( !_fontTableIndexByFontNameAndCodePage.TryGetValue( fontKey, out index ) )
				return false;

			this.WriteTag( tagName, index );
			return true;
		}

		#endregion // TryWriteFont

		#region TryWriteStyleReference

		/// <summary>
		/// A null or unknown style id writes nothing instead of failing, which lets callers pass
		/// ids that might not be in the stylesheet.
		/// </summary>
		private void TryWriteStyleReference( string tagName, string styleId )
		{
			if ( styleId == null )
				return;

			int styleIndex;
			if ( _stylesIndexById.TryGetValue( styleId, out styleIndex ) )
				this.WriteTag( tagName, styleIndex );
		}

		#endregion // TryWriteStyleReference

		#region WriteBackground

		/// <summary>
		/// Writes the page background as a filled background shape inside ignorable destinations.
		/// It returns early when there is no background or the color cannot be encoded as an Escher
		/// fill color.
		/// </summary>
		private void WriteBackground()
		{
			var settings = _rootNode.Settings;
			if ( settings == null || settings.Background == null )
				return;

			// Resolves the stored color against the document, with automatic treated as a
			// background color.
			Color resolvedColor = settings.Background.GetResolvedColor( _rootNode, AutomaticColorUsageType.Background );

			uint? fillColor, fillOpacity;
			// Produces the packed fill color and, when the color carries transparency, a separate
			// opacity value.
			Utilities.EncodeEscherColor( resolvedColor, null, null, null, out fillColor, out fillOpacity );
			if ( !fillColor.HasValue )
				return;

			var properties = new List<ShapeProperty>
			{
				new ShapeProperty { Name = "shapeType", ValueText = 1.ToString(), },
				new ShapeProperty { Name = "fFlipH", ValueText = ST_OnOff.False.ToString(), },
				new ShapeProperty { Name = "fFlipV", ValueText = ST_OnOff.False.ToString(), },
				new ShapeProperty { Name = "fillColor", ValueText = fillColor.Value.ToString(), },
				new ShapeProperty { Name = "fFilled", ValueText = ST_OnOff.True.ToString(), },
				new ShapeProperty { Name = "lineWidth", ValueText = ST_OnOff.False.ToString(), },
				new ShapeProperty { Name = "fLine", ValueText = ST_OnOff.False.ToString(), },
				new ShapeProperty { Name = "bWMode", ValueText = "9", },
				new ShapeProperty { Name = "fBackground", ValueText = ST_OnOff.True.ToString(), },
				new ShapeProperty { Name = "fLayoutInCell", ValueText = ST_OnOff.True.ToString(), },
				new ShapeProperty { Name = "fLayoutInCell", ValueText = ST_OnOff.True.ToString(), },
			};

			// Opacity is added only when the encoder produced one.
			if ( fillOpacity.HasValue )
				properties.Add( new ShapeProperty { Name = "fillOpacity", ValueText = fillOpacity.Value.ToString(), } );

			// Nesting: background, then shp, then shpinst holding one sp group per property.
			this.WriteGroup( "background", isDestinationIgnorable: true,
				saveGroupContents: () =>
				{
					this.WriteGroup( "shp",
						saveGroupContents: () =>
						{
							this.WriteGroup( "shpinst", isDestinationIgnorable: true,
								saveGroupContents: () =>
								{
									properties.ForEach( this.WriteShapeProperty );
								} );
						} );
				} );
		}

		#endregion //WriteBackground

		#region WriteBoolean

		/// <summary>
		/// Writes tag1 for true and tag0 for false; null writes nothing. WriteToggleProperty
		/// differs by writing a bare tag for true.
		/// </summary>
		private void WriteBooleanTag( string tagName, bool? tagValue )
		{
			if ( tagValue == null )
				return;

			this.WriteTag( tagName, tagValue.Value ? 1 : 0 );
		}

		#endregion // WriteBoolean

		#region WriteBorder

		/// <summary>
		/// The side tag comes first, so the border attributes that follow apply to that side.
		/// </summary>
		private void WriteBorder( String borderSideTagName, RichTextBorder border )
		{
			if ( border == null )
				return;

			this.WriteTag( borderSideTagName );
			this.WriteBorder( border );
		}

		#endregion // WriteBorder

		#region WriteBorder

		/// <summary>
		/// Writes the border style, then width and spacing in twips, then the color index; an unset
		/// size or spacing is left out.
		/// </summary>
		private void WriteBorder( RichTextBorder border )
		{
			if ( border == null )
				return;

			// RtfUtilities supplies the style control word, for example a single or double line.
			this.WriteTag( RtfUtilities.GetBorderTypeTagName( border.BorderType ) );

			if ( border.Size != null )
				this.WriteTag( "brdrw", RtfUtilities.GetTwipsAsInt( border.Size.Value ) );

			if ( border.Spacing != null )
				this.WriteTag( "brsp", RtfUtilities.GetTwipsAsInt( border.Spacing.Value ) );

			this.WriteColor( "brdrcf", border.Color );
		}

		#endregion // WriteBorder

		#region WriteBorders

		private void WriteBorders( ParagraphBorderSettings borders )
		{
			if ( borders == null )
				return;

			// Paragraph border sides in a fixed order; absent sides write nothing.
			this.WriteBorder( "brdrbtw", borders.Between );
			this.WriteBorder( "brdrb", borders.Bottom );
			this.WriteBorder( "brdrl", borders.Left );
			this.WriteBorder( "brdrr", borders.Right );
			this.WriteBorder( "brdrt", borders.Top );
		}

		#endregion // WriteBorders

		#region WriteCharacter

		/// <summary>
		/// Writes one character with RTF escaping and encoding. It returns false only when
		/// forceWriteOtherFormatCharacters is false and the character needs fonts other than the
		/// current group's, leaving the caller to open a better group.
		/// </summary>
		private bool WriteCharacter(Char c, bool canWriteQuotedHexNumber = true, bool forceWriteOtherFormatCharacters = true)
		{
			// Characters with their own control words or escapes are handled first and never go
			// through encoding.
			switch ( c )
			{
				case '\t':
					this.WriteTag( "tab" );
					return true;

				// The escaped backslash and braces set the state to Other, so WriteText adds no
				// space after them; the named cases stay TagName, so a following letter gets its
				// delimiter.
				case '\\':
					this.WriteTag( "\\" );
					_previousCharacterType = RtfCharacterType.Other;
					return true;

				// These symbols are written as control words whatever the current code page is.
				case '—': // EmDash
					this.WriteTag( "emdash" );

					return true;

				case '–': // EnDash
					this.WriteTag( "endash" );
					return true;

				case '•': // Bullet
					this.WriteTag( "bullet" );
					return true;

				case '‘': // Left Quote
					this.WriteTag( "lquote" );
					return true;

				case '’': // Right Quote
					this.WriteTag( "rquote" );
					return true;

				case '“': // Left double quote
					this.WriteTag( "ldblquote" );
					return true;

				case '”': // Right double quote
					this.WriteTag( "rdblquote" );
					return true;

				case '{':
					this.WriteTag( "{" );
					_previousCharacterType = RtfCharacterType.Other;
					return true;

				case '}':
					this.WriteTag( "}" );
					_previousCharacterType = RtfCharacterType.Other;
					return true;
			}

			// The character's script, judged with the group's settings, decides whether it fits
			// the group's current format type.
			CharacterType charType = SerializationUtilities.GetCharacterType( c, _currentGroupInfo.CharacterSettings );

			// When writing the characters to word ( http://msdn.microsoft.com/en-us/library/ee909049(v=office.12).aspx ) it is not 
			// recommended to mix different languages in the same run.
			// We are creating separate group info for the font to handle just the text segment which we are
			// going to create, and then when the writing of that text segment is done, the curretn group info is poped off the stack.

			if ( _currentGroupInfo.CharacterFormatType != charType )
			{
				// If the character format type has been already set for this group info,
				// but the character is a different one, we separate the character from the string
				// and then we encode it using double byte characters.
				// EXAMPLE: If the paragraph is marked for Low Ansi and we have a character that belongs to complex script language
				// we will not double the paragraph settings but instead we will use double byte characters.

				if ( forceWriteOtherFormatCharacters == true )
					canWriteQuotedHexNumber = false;
				else
					return false;
			}

			// ASCII goes out as is. Any delimiter space it needs was already written by WriteText.
			if ( charType == CharacterType.Ascii )
			{
				_writer.Write( c );
			}
			else
			{
				// Code points 0x80 to 0x9F are treated as raw single bytes when they are
				// classified as high-ANSI.
				bool isExtendedAscii = 0x80 <= c && c <= 0x9F;
				int codePage = this.GetCurrentCodePageForCharacterType( charType );

				if ( isExtendedAscii == false && forceWriteOtherFormatCharacters == false )
				{
					// Check if character is already supported (in some of the fonts)
					if ( RtfUtilities.CanCodePageEncodeCharacter( codePage, c ) == false )
					{
						// If not, check if character cant be supported it in font (additional characters)
						var fontToCheck = this.GetCurrentFontForCharacterType(charType).GetValueOrDefault();
						// The font is resolved for this very character to see which character sets
						// the real font covers.
						string resolvedFontName = fontToCheck.GetResolvedFontName(_rootNode, _currentGroupInfo.CharacterSettings, c);
						ExtendedFontInfo fontInfo = SerializationUtilities.GetExtendedFontInfo( resolvedFontName, true);
						List<int> charSets = fontInfo.CharSets;
						int? charSet = RtfUtilities.GetCharSetForCharacterSimple(c, charSets);

						// Returning false leaves the caller's index on this character;
						// WriteRawTextFromBuffer closes the group and opens one with settings
						// chosen for it.
						if ( charSet != null )
						{
							// Since extended character is not supported, create new group info, and check that for the character, if false, write quotedhex
							return false;
						}
					}
				}
				// The encoding of the current script's code page turns the char into the bytes for
				// \' escapes.
				Encoding encoding = RtfUtilities.GetEncoding( codePage );
				bool isHighAnsi = false;
				int length;

				// A high-ANSI char in 0x80 to 0x9F is written as its own low byte, without
				// encoding.
				if ( charType == CharacterType.HighAnsi && isExtendedAscii == true )
				{
					isHighAnsi = true;
					length = 1;
					this._writeCharacterByteBuffer[ 0 ] = (byte)c;
				}
				else
				{
					this._writeCharacterCharBuffer[ 0 ] = c;
					// Encodes the single char into the code page's bytes; a double-byte code page
					// yields two bytes.
					length = encoding.GetBytes( this._writeCharacterCharBuffer, 0, 1, this._writeCharacterByteBuffer, 0 );
				}
				if ( isHighAnsi || canWriteQuotedHexNumber == false || encoding.IsSingleByte == false || length != 1 )
				{
					this.SetCurrentUnicodeSkipCount( canWriteQuotedHexNumber
															? length
															: 1 );
					this.WriteTag( "u", (short)c );
				}

				if ( canWriteQuotedHexNumber )
				{
					for ( int i = 0; i < length; i++ )
						this.WriteHexValueTag( this._writeCharacterByteBuffer[ i ] );
				}
				else
				{
					_writer.Write( '?' );
				}
			}

			// After text or hex, a following control word needs no space.
			_previousCharacterType = RtfCharacterType.Other;
			return true;

		} // end of WriteCharacter() 

		#endregion // WriteCharacter

		#region WriteCharacterSettings

		/// <summary>
		/// Writes run-level formatting into the current group and updates its GroupInfo, which
		/// WriteCharacter then relies on to pick code pages. Either settings or styleId may be
		/// null; with both null nothing is written.
		/// </summary>
		private void WriteCharacterSettings(CharacterSettings settings, string styleId = null, bool shouldWriteSingleFont = false, Char sampleCharacter = DefaultSampleCharacter)
		{
			// A style reference alone still gets written below even when there are no direct
			// settings.
			if ( settings == null && styleId == null )
			{
				// Nothing to write here
				return;
			}

			if ( settings != null )
			{
				_currentGroupInfo.CharacterSettings = settings;
				// Fonts and code pages are recomputed only when the settings name fonts; otherwise
				// the group keeps the ones it inherited.
				if ( settings.FontSettings != null )
				{
					_currentGroupInfo.FontCharSetInfo = this.CreateFontCharSetInfo( settings, sampleCharacter );
				}

				// The format type comes from the sample character, usually the run's first
				// character, so that script's font is selected with \f and the others become
				// associated fonts.
				_currentGroupInfo.CharacterFormatType = SerializationUtilities.GetCharacterType( sampleCharacter, settings );

				// Single-font mode, used for list level number settings, writes only the font for
				// the sample's script.
				if ( shouldWriteSingleFont )
				{
					if ( settings.UseComplexScriptFormatting == true )
					{
						// If there IS any complexscript text and the ALL text uses complex script settings
						this.WriteTag( "ltrch" );
						this.WriteTag( "fcs", 0 );
						this.WriteFont( "af", _currentGroupInfo.CharacterFormatType );
						this.WriteTag( "ltrch" );
						this.WriteTag( "fcs", 1 );
					}
					else
					{
						// If there is no ComplexScript in the params, or the ComplexScript is disabled, we write the [RTF spec] f control word
						this.WriteFont( "f", _currentGroupInfo.CharacterFormatType );
					}
				}
				else
				{
					this.WriteCharacterSettingsPrefixInfo( settings );
					this.WriteCharacterSettingsFont();

					this.WriteNewLine(); // For readability.
				}

				// Toggle properties write nothing when the value is null, so only explicit
				// settings appear.
				this.WriteToggleProperty( "cgrid", settings.SnapToGrid );

				// Character scaling is written as a whole percent, truncated.
				if ( settings.ExpandPercent != null )
					this.WriteTag( "charscalex", (int)settings.ExpandPercent.Value );

				if ( settings.Border != null )
				{
					this.WriteTag( "chbrdr" );
					this.WriteBorder( settings.Border );
				}

				this.WriteShading( settings.Shading, ShadingType.Character );

				// The emphasis tag comes from a lookup; a null tag name is skipped by WriteTag.
				this.WriteTag( RtfUtilities.GetEmphasisTagName( settings.Emphasis ) );

				this.WriteToggleProperty( "b", settings.Bold );

				this.WriteToggleProperty( "caps", settings.AllCaps );

				this.WriteToggleProperty( "scaps", settings.SmallCaps );
			}

			// The character style reference sits between the font block and the remaining
			// properties.
			this.TryWriteStyleReference( "cs", styleId );
			if ( settings != null )
			{
				this.WriteColor( "cf", settings.Color );

				if ( settings.Spacing != null )
				{
					this.WriteQuarterPointExtent( "expnd", settings.Spacing );
					this.WriteTag( "expndtw", RtfUtilities.GetTwipsAsInt( settings.Spacing.Value ) );
				}

				if ( settings.VerticalOffset != null && settings.VerticalOffset.Value.Emus >= 0 )
					this.WriteHalfPointExtent( "up", settings.VerticalOffset, false );
				else
					this.WriteHalfPointExtent( "dn", settings.VerticalOffset, true );

				this.WriteToggleProperty( "embo", settings.Emboss );
				// Font size is in half points: 10.5 pt becomes \fs21.
				this.WriteHalfPointExtent( "fs", settings.FontSize );

				// Resolved the same way as in PopulateTables, so the color index written here
				// exists.
				var highlightColor = ColorUtilities.ResolveHighlightColor( settings.HighlightColor );
				if ( highlightColor != null )
					this.WriteColor( "highlight", highlightColor.Value );

				this.WriteToggleProperty( "i", settings.Italics );
				this.WriteToggleProperty( "impr", settings.Engrave );
				this.WriteHalfPointExtent( "kerning", settings.FontKerning );

				// Proofing suppression is written only when true; false and null write nothing.
				if ( settings.SuppressProofing == true )
					this.WriteTag( "noproof" );

				this.WriteTag( RtfUtilities.GetRunVerticalAlignmentTagName( settings.VerticalAlignment ) );
				this.WriteToggleProperty( "outl", settings.Outline );
				this.WriteToggleProperty( "shad", settings.Shadow );
				this.WriteToggleProperty( "strike", settings.StrikeThrough );
				this.WriteBooleanTag( "striked", settings.DoubleStrikeThrough );
				this.WriteTag( RtfUtilities.GetUnderlineTypeTagName( settings.UnderlineType ) );
				this.WriteColor( "ulc", settings.UnderlineColor );
				this.WriteToggleProperty( "v", settings.Hidden );

				if ( settings.WebHidden == true )
					this.WriteTag( "webhidden" );
			}
		} // end WriteCharacterSettings

		/// <summary>
		/// Writes the fonts of the scripts other than the current one as associated fonts after
		/// their script switches, then the current script's font last with \f so it is the one in
		/// effect. Complex script writes nothing here because the prefix block already handles it.
		/// </summary>
		private void WriteCharacterSettingsFont()
		{
			switch (_currentGroupInfo.CharacterFormatType)
			{
				case CharacterType.Ascii:
					this.WriteTag( "hich" );
					this.WriteFont( "af", CharacterType.HighAnsi );
					this.WriteTag( "dbch" );
					this.WriteFont( "af", CharacterType.EastAsian );
					this.WriteTag( "loch" );
					this.WriteFont( "f", CharacterType.Ascii );

					break;
				case CharacterType.HighAnsi:
					this.WriteTag( "loch" );
					this.WriteFont( "af", CharacterType.Ascii );
					this.WriteTag( "dbch" );
					this.WriteFont( "af", CharacterType.EastAsian );
					this.WriteTag( "hich" );
					this.WriteFont( "f", CharacterType.HighAnsi );

					break;
				case CharacterType.EastAsian:
					this.WriteTag( "loch" );
					this.WriteFont( "af", CharacterType.Ascii );
					this.WriteTag( "hich" );
					this.WriteFont( "af", CharacterType.HighAnsi );
					this.WriteTag( "dbch" );
					this.WriteFont( "f", CharacterType.EastAsian );
					break;

				case CharacterType.ComplexScript:
					break;
			}
		}

		/// <summary>
		/// Writes the direction, the complex-script font and the language tags that come before the
		/// font block. The two branches differ in which \fcs value carries the low-ANSI languages.
		/// </summary>
		private void WriteCharacterSettingsPrefixInfo( CharacterSettings settings )
		{
			// If the ComplexScript is Enabled
			LanguageSettings languageSettings = settings.LanguageSettings;
			if ( settings.UseComplexScriptFormatting == true )
			{
				// The language tags specify the language for the Low ansi (English), East Asian, and Complex Script text
				this.WriteTag( "ltrch" ); // Write the ltrch control word to make the text lefttoright
				this.WriteTag( "fcs", 0 ); // Reset the font indicator into 0, to specify the text being low ansi (english)
				// Write the language settings only if we have them
				if ( languageSettings != null )
				{
					this.WriteLanguage( "lang", languageSettings.Language ); // Language value for the low ansi is written under lang tag
					this.WriteLanguage( "langfe", languageSettings.EastAsia ); // EastAsia is stored in langfe
				}

				// Set the second fcs control word to 1, to mark the complex script text
				this.WriteTag( "ltrch" ); // Make the text lefttoright again
				this.WriteTag( "fcs", 1 ); // Font indicator 0 is for Low Ansi, we want the complex script text, so we set font indicator into 1
				this.WriteFont( "af", CharacterType.ComplexScript );

				// Write the language for complexscript if we have one
				if ( languageSettings != null )
					this.WriteLanguage( "lang", languageSettings.ComplexScript );

				// Complex script bold, fontsize (afs, this is the huge space in msword, when typing english text after arabic text), italics 
				this.WriteToggleProperty( "ab", settings.ComplexScriptBold );
				this.WriteHalfPointExtent( "afs", settings.ComplexScriptFontSize );
				this.WriteToggleProperty( "ai", settings.ComplexScriptItalics );
			}
			else
			{
				// If the ComplexScript is Disabled, we would write the Low Ansi text and complex script text with the same properties

				// Check the RightToLeft, and write the rght tag we need
				bool isRightToLeft = settings.RightToLeft == true;

				// This will tell the msword to make the text from right to left
				this.WriteTag( isRightToLeft
								? "ltrch"
								: "rtlch" );
				this.WriteTag( "fcs", 1 ); // Since ComplexScript is Disabled, we use the same fcs, where langs is written

				// The complex-script font is written as an associated font in both branches.
				this.WriteFont( "af", CharacterType.ComplexScript );
				if (languageSettings != null)
					this.WriteLanguage( "lang", languageSettings.ComplexScript );
				

				// Complex script bold, fontsize (afs, this is the huge space in msword, when typing english text after arabic text), italics 
				this.WriteToggleProperty( "ab", settings.ComplexScriptBold );
				this.WriteHalfPointExtent( "afs", settings.ComplexScriptFontSize );
				this.WriteToggleProperty( "ai", settings.ComplexScriptItalics );
				this.WriteTag( isRightToLeft
								? "rtlch"
								: "ltrch" );
				this.WriteTag( "fcs", 0 );

				// For right-to-left text, the complex-script font also becomes the main \f font.
				if ( isRightToLeft )
					this.WriteFont( "f", CharacterType.ComplexScript );

				if ( languageSettings != null )
				{
					this.WriteLanguage( "lang", languageSettings.Language );
					this.WriteLanguage( "langfe", languageSettings.EastAsia );
				}
			}

		} // end WriteCharacterSettingsPrefixInfo()

        #endregion //WriteCharacterSettings

        #region WriteColor

        /// <summary>
        /// Null colors write nothing; colors missing from the table write index 0.
        /// </summary>
        private void WriteColor( String tagName, ColorInfo color )
		{
			if ( color == null )
				return;

			this.WriteTag( tagName, this.GetColorIndex( color ) );
		} 

		#endregion // WriteColor

		#region WriteColorSchemeMapping

		/// <summary>
		/// Writes the fixed scheme mapping as hex inside an ignorable destination; it runs after
		/// the theme data at the end of the document.
		/// </summary>
		private void WriteColorSchemeMapping()
		{
			this.WriteGroup( "colorschememapping", isDestinationIgnorable: true, saveGroupContents: () =>
			{
				// The mapping text is encoded as UTF-8 bytes before hex encoding.
				byte[] themeData = Encoding.UTF8.GetBytes( ColorSchemeMappingRaw );
				this.WriteHexEncodedByteArray( themeData );
			} );
		}

		#endregion // WriteColorSchemeMapping

		#region WriteColorTable

		/// <summary>
		/// Entries are written in table order, so each entry's position matches the index
		/// GetColorIndex returns.
		/// </summary>
		private void WriteColorTable()
		{
			this.WriteGroup( "colortbl", saveGroupContents: () => _colorTable.ForEach( this.WriteColorTableColor ) );
		}

		/// <summary>
		/// The automatic color is written as a bare ';', an empty entry. Other colors get their
		/// theme tag, an optional tint or shade, then red, green and blue.
		/// </summary>
		private void WriteColorTableColor( ColorInfo color )
		{
			if ( !color.IsAutomatic )
			{
				// Non-theme colors get a null tag name here, which WriteTag skips.
				this.WriteTag( RtfUtilities.GetThemeColorTypeTagName( color.ThemeColorType ) );

				// Add tint and shade values, if they are present, to the color table.
				byte? tintValue;
				byte? shadeValue;
				// Splits the color's tint into a tint byte or a shade byte; whichever is null is
				// not written.
				SerializationUtilities.GetTintAndShadeValues( color.Tint, out tintValue, out shadeValue );
				if ( tintValue != null )
					this.WriteTag( "ctint", tintValue.Value );

				if ( shadeValue != null )
					this.WriteTag( "cshade", shadeValue.Value );

				//If a theme color modifier exists, then it is followed immediately by the actual color definition as well.
				Color actualColor = color.Color ?? color.GetResolvedColor( _rootNode, AutomaticColorUsageType.Foreground );
				this.WriteTag( "red", actualColor.R );
				this.WriteTag( "green", actualColor.G );
				this.WriteTag( "blue", actualColor.B );
			}

			// The ';' ends the entry and, after a numeric tag, also ends that control word.
			this.WriteCharacter( ';', canWriteQuotedHexNumber: true, forceWriteOtherFormatCharacters: true );
			this.WriteNewLine(); // For readability.
		}

		#endregion // WriteColorTable

		#region WriteCompatibilitySettings

		private void WriteCompatibilitySettings()
		{
			// The "Don't use HTML paragraph auto spacing" option is enabled by default if you save files in .RTF file format.
			// If you do not want to enable this option by default please import the following line to RTF files: (This works only for 
			// paragraphs, for tables you should set for each paragraph in a table a sa and sb.) {\rtf1{\fonttbl}\nocxsptable}
			this.WriteTag( "nocxsptable" );

			// The "Show Tab, Space, and Return formatting Marks" in WORD UI is enabled by default.
			// Ff you do not want this symbols enabled by default, or you want a solution when you open the document with World UI version that does not support the uicomat option, you can add "plain" or "pard" in the end of each RichText nodes or root node.
			this.WriteTag( "nouicompat" );
		} 

		#endregion // WriteCompatibilitySettings

		#region WriteDefaultSettings

		/// <summary>
		/// Document defaults go into the ignorable defchp and defpap destinations, each only when
		/// set.
		/// </summary>
		private void WriteDefaultSettings()
		{
			if ( _rootNode.Settings != null )
			{
				if ( _rootNode.Settings.DefaultCharacterSettings != null )
				{
					this.WriteGroup( "defchp", isDestinationIgnorable: true, saveGroupContents: () =>
					{
						this.WriteCharacterSettings( _rootNode.Settings.DefaultCharacterSettings, sampleCharacter: DefaultSampleCharacter );
					} );
				}

				if ( _rootNode.Settings.DefaultParagraphSettings != null )
				{
					this.WriteGroup( "defpap", isDestinationIgnorable: true, saveGroupContents: () =>
					{
						this.WriteParagraphSettings( _rootNode.Settings.DefaultParagraphSettings, ParagraphSettingsArea.DocumentDefaults );
					} );
				}
			}
		}

		#endregion // WriteDefaultSettings		

		#region WriteDisplayMode

		/// <summary>
		/// Show writes nothing; hidden styles get \shidden, and styles shown only in the
		/// recommended list get \ssemihidden1.
		/// </summary>
		private void WriteDisplayMode( StyleDisplayMode displayMode )
		{
			switch ( displayMode )
			{
				case StyleDisplayMode.Show:
					break;
				case StyleDisplayMode.Hide:
					this.WriteTag( "shidden" );
					break;
				case StyleDisplayMode.OnlyInRecommendedList:
					this.WriteTag( "ssemihidden", 1 );
					break;
			}
		} 

		#endregion // WriteDisplayMode

		#region WriteDocument

		/// <summary>
		/// The body is written entirely by SaveVisitor, which calls back into this serializer's
		/// private members.
		/// </summary>
		private void WriteDocument()
		{
			SaveVisitor visitor = new SaveVisitor( this );
			_rootNode.Accept( visitor );
		} 

		#endregion // WriteDocument

		#region WriteDocumentInfo

		/// <summary>
		/// Writes the info group: text properties, the creation and revision times, then manager,
		/// company and category as ignorable destinations.
		/// </summary>
		private void WriteDocumentInfo()
		{
			this.WriteGroup( "info", saveGroupContents: () =>
			{
				// Both times default to the current local time when the properties or their dates
				// are missing.
				DateTime created = DateTime.Now;
				DateTime modified = DateTime.Now;

				DocumentProperties properties = _rootNode.DocumentProperties;
				if ( properties != null )
				{
					// Filled in from the author or the user name below when blank.
					String lastModifiedBy = properties.LastModifiedBy;

					if ( !String.IsNullOrEmpty( properties.Title ) )
						this.WriteGroup( "title", saveGroupContents: () => this.WriteText( properties.Title ) );

					if ( !String.IsNullOrEmpty( properties.Subject ) )
						this.WriteGroup( "subject", saveGroupContents: () => this.WriteText( properties.Subject ) );

					if ( !String.IsNullOrWhiteSpace( properties.Author ) )
					{
						if ( String.IsNullOrWhiteSpace( lastModifiedBy ) )
							lastModifiedBy = properties.Author;

						this.WriteGroup( "author", saveGroupContents: () => this.WriteText( properties.Author.Trim() ) );
					}

					if ( !String.IsNullOrEmpty( properties.Keywords ) )
						this.WriteGroup( "keywords", saveGroupContents: () => this.WriteText( properties.Keywords ) );

					if ( !String.IsNullOrEmpty( properties.Comments ) )
						this.WriteGroup( "doccomm", saveGroupContents: () => this.WriteText( properties.Comments ) );

					// The operator falls back from LastModifiedBy to the author and then to the
					// current user name; it is written trimmed and only when not blank.
					if ( String.IsNullOrWhiteSpace( lastModifiedBy ) )
						lastModifiedBy = Environment.UserName;

					if ( !String.IsNullOrWhiteSpace( lastModifiedBy ) )
						this.WriteGroup( "operator", saveGroupContents: () => this.WriteText( lastModifiedBy.Trim() ) );

					if ( properties.Created != null )
						created = properties.Created.Value;

					if ( properties.LastModified != null )
						modified = properties.LastModified.Value;
				}

				// Each time is written as yr, mo, dy, hr, min and sec fields, seconds included.
				this.WriteGroup( "creatim", saveGroupContents: () =>
				{
					this.WriteTag( "yr", created.Year );
					this.WriteTag( "mo", created.Month );
					this.WriteTag( "dy", created.Day );
					this.WriteTag( "hr", created.Hour );
					this.WriteTag( "min", created.Minute );
					this.WriteTag( "sec", created.Second );
				} );
				this.WriteGroup( "revtim", saveGroupContents: () =>
				{
					this.WriteTag( "yr", modified.Year );
					this.WriteTag( "mo", modified.Month );
					this.WriteTag( "dy", modified.Day );
					this.WriteTag( "hr", modified.Hour );
					this.WriteTag( "min", modified.Minute );
					this.WriteTag( "sec", modified.Second );
				} );

				// These three are ignorable destinations, so readers that do not know them skip
				// them.
				if ( properties != null )
				{
					if ( !String.IsNullOrWhiteSpace( properties.Manager ) )
						this.WriteGroup( "manager", isDestinationIgnorable: true, saveGroupContents: () => this.WriteText( properties.Manager.Trim() ) );

					if ( !String.IsNullOrEmpty( properties.Company ) )
						this.WriteGroup( "company", isDestinationIgnorable: true, saveGroupContents: () => this.WriteText( properties.Company ) );

					if ( !String.IsNullOrEmpty( properties.Category ) )
						this.WriteGroup( "category", isDestinationIgnorable: true, saveGroupContents: () => this.WriteText( properties.Category ) );
				}
			} );
		} 

		#endregion // WriteDocumentInfo

		#region WriteDocumentSettings

		/// <summary>
		/// The default tab stop is written in twips when settings exist; \viewbksp1 is always
		/// written.
		/// </summary>
		private void WriteDocumentSettings()
		{
			DocumentSettings settings = _rootNode.Settings;
			if ( settings != null )
				this.WriteTag( "deftab", RtfUtilities.GetTwipsAsInt( settings.DefaultTabStop ) );

			// Written even when the document has no settings.
			this.WriteTag( "viewbksp", 1 );
		} 

		#endregion // WriteDocumentSettings

		#region WriteFloatingTableSettings

		/// <summary>
		/// Writes the position and spacing of a floating table; each unset property writes nothing.
		/// </summary>
		private void WriteFloatingTableSettings(FloatingTableSettings floatingSettings)
		{
			if ( floatingSettings == null )
				return;

			// Unrecognised anchors fall back to the paragraph or column variants in the default
			// branches.
			if ( floatingSettings.VerticalAnchor != null )
			{
				switch ( floatingSettings.VerticalAnchor.Value )
				{
					case TextFrameAnchor.Page:
						this.WriteTag( "tpvpg" );
						break;
					case TextFrameAnchor.Margins:
						this.WriteTag( "tpvmrg" );
						break;
					default:
						//case TextFrameAnchor.ColumnText:
						this.WriteTag( "tpvpara" );
						break;
				}
			}

			if ( floatingSettings.VerticalAlignment != null )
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
					default:
						//case TextFrameVerticalAlignment.Top:
						this.WriteTag("tposyt");
						break;
				}
			}

			if ( floatingSettings.HorizontalAnchor != null )
			{
				switch ( floatingSettings.HorizontalAnchor.Value )
				{
					case TextFrameAnchor.Page:
						this.WriteTag( "tphpg" );
						break;
					case TextFrameAnchor.Margins:
						this.WriteTag( "tphmrg" );
						break;
					default:
						// case TextFrameAnchor.ColumnText:
						this.WriteTag( "tphcol" );
						break;
				}
			}

			if (floatingSettings.HorizontalAlignment != null)
			{
				switch ( floatingSettings.HorizontalAlignment.Value )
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
					default:
						//case TextFrameHorizontalAlignment.Right:
						this.WriteTag("tposxr");
						break;
				}
			}

			// Negative offsets use the tposneg variants and still carry the negative value.
			if ( floatingSettings.X != null )
			{
				var x = RtfUtilities.GetTwipsAsInt( floatingSettings.X.Value );
				if ( x < 0 )
					this.WriteTag( "tposnegx", x );
				else
					this.WriteTag( "tposx", x );
			}
				
			if ( floatingSettings.Y != null )
			{
				var y = RtfUtilities.GetTwipsAsInt( floatingSettings.Y.Value );
				if ( y < 0 )
					this.WriteTag( "tposnegy", y );
				else
					this.WriteTag( "tposy", y );
			}
				
            // Distances from the surrounding text are each converted to twips on their own.
            if ( floatingSettings.LeftFromText != null )
                this.WriteTag( "tdfrmtxtLeft", RtfUtilities.GetTwipsAsInt( floatingSettings.LeftFromText.Value ) );

            if ( floatingSettings.TopFromText != null )
                this.WriteTag( "tdfrmtxtTop", RtfUtilities.GetTwipsAsInt( floatingSettings.TopFromText.Value ) );

            if ( floatingSettings.RightFromText != null )
                this.WriteTag( "tdfrmtxtRight", RtfUtilities.GetTwipsAsInt( floatingSettings.RightFromText.Value ) );

            if ( floatingSettings.BottomFromText != null )
                this.WriteTag( "tdfrmtxtBottom", RtfUtilities.GetTwipsAsInt( floatingSettings.BottomFromText.Value ) );
        }

		#endregion // WriteFloatingTableSettings

		#region WriteFont

		/// <summary>
		/// Writes the font index for one script of the current group, falling back to the default
		/// theme font.
		/// </summary>
		private void WriteFont( String tagName, CharacterType characterType )
		{
			RichTextFont font =
				this.GetCurrentFontForCharacterType( characterType )
				??
				DefaultAsciiFont;

			// The code page is read before the script switch below, so a theme font's key pairs
			// the high-ANSI slot with the ASCII code page.
			int codePage = this.GetCurrentCodePageForCharacterType( characterType );

			// Convert theme fonts appropriately. Otherwise, if this is a Low Ansi code point where we need the 
			// Non theme font name, writing the theme font will not find the corresponding font on the table and stop the writing
			if ( font.ThemeType != ThemeFontType.None && characterType == CharacterType.Ascii )
				characterType = CharacterType.HighAnsi;
			 
			// The lookup goes through FontCodePagePair.Create, the same key scheme used when the
			// table was built.
			this.WriteFont( tagName, font, characterType, codePage );
		}

		/// <summary>
		/// When no entry matches the key, the control word is left out rather than written with a
		/// wrong index.
		/// </summary>
		private void WriteFont( string tagName, RichTextFont font, CharacterType characterType, int codePage )
		{
			FontCodePagePair fontKey = FontCodePagePair.Create( font, characterType, codePage );

			int index;
			if ( !_fontTableIndexByFontNameAndCodePage.TryGetValue( fontKey, out index ) )
				return;

			this.WriteTag( tagName, index );
		} 

		#endregion // WriteFont

		#region WriteFontTable

		/// <summary>
		/// Writes every collected font entry, in index order, inside the fonttbl group.
		/// </summary>
		private void WriteFontTable()
		{
			this.WriteNewLine();
			this.WriteGroup( "fonttbl", () => _fontTable.ForEach( this.WriteFontTableEntry ) );
		}

		/// <summary>
		/// Each entry is its own group: the theme slot flag if any, \f index, \fbidi, family,
		/// charset, pitch, then the name with an optional charset suffix, ending with ';'.
		/// </summary>
		private void WriteFontTableEntry( FontTableEntry fontTableEntry )
		{
			this.WriteGroup( () =>
			{
				// Named fonts have ThemeType None and write no slot flag.
				switch ( fontTableEntry.ThemeType )
				{
					case RtfThemeFontType.MajorLowAnsi:
						this.WriteTag( "flomajor" ); // Major theme font for the low-ANSI character set.
						break;

					case RtfThemeFontType.MajorHighAnsi:
						this.WriteTag( "fhimajor" ); // Major theme font for the high-ANSI character set.
						break;

					case RtfThemeFontType.MajorDoubleByte:
						this.WriteTag( "fdbmajor" ); // Major theme font for the double-byte character set.
						break;

					case RtfThemeFontType.MajorComplexScript:
						this.WriteTag( "fbimajor" ); // Major theme font for the complex script character set.
						break;

					case RtfThemeFontType.MinorLowAnsi:
						this.WriteTag( "flominor" ); // Minor theme font for the low-ANSI character set.
						break;

					case RtfThemeFontType.MinorHighAnsi:
						this.WriteTag( "fhiminor" ); // Minor theme font for the high-ANSI character set.
						break;

					case RtfThemeFontType.MinorDoubleByte:
						this.WriteTag( "fdbminor" ); // Minor theme font for the double-byte character set.
						break;

					case RtfThemeFontType.MinorComplexScript:
						this.WriteTag( "fbiminor" ); // Minor theme font for the complex script character set.
						break;
				}
				// This index is what the lookups in _fontTableIndexByFontNameAndCodePage return.
				this.WriteTag( "f", fontTableEntry.FontIndex );
				this.WriteTag( "fbidi" );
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
				} // end of switch

				// The entry's own character set, one of the sets its font reports.
				this.WriteTag( "fcharset", fontTableEntry.CharSet );
				switch (fontTableEntry.FontInfo.FontPitch)
				{
					case Itenso.Rtf.RtfFontPitch.Default:
						this.WriteTag("fprq", 0);
						break;
					case Itenso.Rtf.RtfFontPitch.Fixed:
						this.WriteTag("fprq", 1);
						break;
					case Itenso.Rtf.RtfFontPitch.Variable:
						this.WriteTag("fprq", 2);
						break;
				} // end of switch
				// The safe name is then escaped character by character by WriteText.
				this.WriteText( SerializationUtilities.GetSafeFontName( fontTableEntry.Name ) );
				// The suffix lets a reader tell apart entries of one font that differ only in
				// character set.
				string suffix = RtfUtilities.GetCharSetFontNameSuffixes( fontTableEntry.CharSet );
				if ( suffix != null )
					this.WriteText( suffix );
				this.WriteCharacter( ';', true, true );
			} );
		} 

		#endregion // WriteFontTableEntry

		#region WriteGenerator

		/// <summary>
		/// Records the assembly's name and version, separated by a comma and ending with ';', in an
		/// ignorable generator destination.
		/// </summary>
		private void WriteGenerator()
		{
			Assembly assembly = typeof( RtfSerializer ).Assembly;
			AssemblyName assemblyName = assembly.GetName();
			// WriteDestination
			string generator = String.Concat( assemblyName.Name, ", ", assemblyName.Version );
			this.WriteGroup( "generator", isDestinationIgnorable: true, saveGroupContents: () =>
			{
				this.WriteText( generator );
				this.WriteCharacter( ';', canWriteQuotedHexNumber: true, forceWriteOtherFormatCharacters: true );
			} );
		} 

		#endregion // WriteGenerator

		#region WriteGroup

		#region Without tagValue And Without isDestinationIgnorable

		/// <summary>
		/// All WriteGroup overloads lead to the four-argument form; a null tag name makes an
		/// unnamed group.
		/// </summary>
		private void WriteGroup(Action saveGroupContents)
		{
			this.WriteGroup( null, null, false, saveGroupContents );
		}

		#endregion

		#region Without tagValue

		private void WriteGroup(String tagName, Action saveGroupContents)
		{
			this.WriteGroup( tagName, null, false, saveGroupContents );
		}

		private void WriteGroup(String tagName, bool isDestinationIgnorable, Action saveGroupContents)
		{
			this.WriteGroup( tagName, null, isDestinationIgnorable, saveGroupContents );
		}

		private void WriteGroup( String tagName, Int32 tagValue, Action saveGroupContents )
		{
			this.WriteGroup( tagName, tagValue, false, saveGroupContents );
		}

		#endregion // Without tagValue

		#region Main

		/// <summary>
		/// Start and end must stay paired: the start pushes the group info and the end pops it. The
		/// contents run between them, so anything they change in _currentGroupInfo is undone when
		/// the group closes.
		/// </summary>
		private void WriteGroup(String tagName, Int32? tagValue, Boolean isDestinationIgnorable, Action saveGroupContents)
		{
			this.WriteGroupStart( tagName, tagValue, isDestinationIgnorable );

			// Write the actual group contents.
			saveGroupContents();

			this.WriteGroupEnd();
		}

		#endregion //Main		

		#endregion // WriteGroup

		#region WriteGroupEnd

		private void WriteGroupEnd()
		{
			// The pop happens before the brace is written, so later writes already see the outer
			// state.
			_currentGroupInfo = _groupInfoStack.Pop();
			_writer.Write("}");
			_previousCharacterType = RtfCharacterType.Other;
			this.WriteNewLine(); // For readability.
		}

		#endregion // WriteGroupEnd

		#region WriteGroupStart

		/// <summary>
		/// Written right after the brace and before the tag, \* marks the destination as skippable
		/// for readers that do not know it.
		/// </summary>
		private void WriteGroupStart( String tagName = null, Int32? tagValue = null, Boolean isDestinationIgnorable = false )
		{
			_groupInfoStack.Push( _currentGroupInfo );

			// Write the group start character.
			_writer.Write("{");
			_previousCharacterType = RtfCharacterType.Other;

			// Write the tag information if any.
			if (tagName != null)
			{
				// Every group that has a tag name may be destination ignorable,
				// so write the destination ignorable flag.
				if ( isDestinationIgnorable )
					_writer.Write("\\*");

				// Write the tag name and tag value if any.
				if ( tagValue != null )
					this.WriteTag(tagName, tagValue.Value);
				else
					this.WriteTag(tagName);
			}
		}

		#endregion // WriteGroupStart

		#region WriteHalfPointExtent

		/// <summary>
		/// Rounds half away from zero: 10.25 pt is 20.5 half points and is written as 21. With
		/// shouldNegate the sign flips, so -3 pt becomes 6.
		/// </summary>
		private void WriteHalfPointExtent( String tagName, Extent? extent, Boolean shouldNegate = false )
		{
			if ( extent == null )
				return;

			Int32 extentHalfPoints = (int)Utilities.MidpointRoundingAwayFromZero( extent.Value.Points * 2 );
			if ( shouldNegate )
				extentHalfPoints *= -1;

			this.WriteTag( tagName, extentHalfPoints );
		} 

		#endregion // WriteHalfPointExtent

		#region WriteHeader

		/// <summary>
		/// Tables come before the stylesheet and the lists, because both refer to font and color
		/// indices; the document info, settings and background follow.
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

		#region WriteHeaderDefaultInfo

		private void WriteHeaderDefaultInfo()
		{
			// Missing settings are replaced by empty objects, so every lookup below just yields
			// null ids.
			DocumentSettings docSettings = _rootNode.Settings ?? new DocumentSettings();
			CharacterSettings charSettings = docSettings.DefaultCharacterSettings ?? new CharacterSettings();
			LanguageSettings localLanguageSettings = charSettings.LanguageSettings ?? new LanguageSettings();
			LanguageSettings themeLanguageSettings = docSettings.ThemeFontLanguageSettings ?? new LanguageSettings();

			// Unknown language names give null ids, and their tags are not written.
			int? adeflang = RtfUtilities.GetLanguageId( localLanguageSettings.ComplexScript );
			int? deflangfe = RtfUtilities.GetLanguageId( localLanguageSettings.EastAsia );
			int? deflang = RtfUtilities.GetLanguageId( localLanguageSettings.Language );
			int? themelangcs = RtfUtilities.GetLanguageId( themeLanguageSettings.ComplexScript );
			int? themelangfe = RtfUtilities.GetLanguageId( themeLanguageSettings.EastAsia );
			int? themelang = RtfUtilities.GetLanguageId( themeLanguageSettings.Language );

			if ( adeflang != null )
				this.WriteTag( "adeflang", adeflang.Value );
			// \ansicpg1252 is the document code page; CreateFontCharSetInfo also passes 1252 as
			// its fallback.
			this.WriteTag( "ansi" );
			this.WriteTag( "ansicpg", 1252 );

			this.SetCurrentUnicodeSkipCount( 1 );

			// These lookups use the same keys the font table was built with; a key missing from
			// the table writes nothing for that tag.
			this.WriteFont("adeff", DefaultHighAnsiFont, CharacterType.ComplexScript, Itenso.Rtf.RtfSpec.GetCodePage(DefaultCharSet));

			string fontName = "Times New Roman";
			this.WriteFont("deff", fontName, CharacterType.Ascii, Itenso.Rtf.RtfSpec.GetCodePage(DefaultCharSet));

			this.WriteFont("stshfloch", DefaultAsciiFont, CharacterType.HighAnsi, Itenso.Rtf.RtfSpec.GetCodePage(DefaultCharSet));
			this.WriteFont("stshfbi", DefaultHighAnsiFont, CharacterType.ComplexScript, Itenso.Rtf.RtfSpec.GetCodePage(DefaultCharSet));
			// TryWriteFont is used for the East Asian default, looked up with the code page for
			// character set 136.
			this.TryWriteFont("stshfdbch", DefaultEastAsiaFont, CharacterType.EastAsian, Itenso.Rtf.RtfSpec.GetCodePage(136));
			this.WriteFont("stshfhich", DefaultHighAnsiFont, CharacterType.HighAnsi, Itenso.Rtf.RtfSpec.GetCodePage(DefaultCharSet));
			if ( deflang != null )
				this.WriteTag( "deflang", deflang.Value );

			if ( deflangfe != null )
				this.WriteTag( "deflangfe", deflangfe.Value );

			if ( themelang != null )
				this.WriteTag( "themelang", themelang.Value );

			if ( themelangfe != null )
				this.WriteTag( "themelangfe", themelangfe.Value );

			if ( themelangcs != null )
				this.WriteTag( "themelangcs", themelangcs.Value );
		} 

		#endregion WriteHeaderDefaultInfo		

		#endregion // WriteHeader

		#region WriteHexDigit

		/// <summary>
		/// Writes one lowercase hex digit for a value from 0 to 15, so 11 becomes 'b'.
		/// </summary>
		private void WriteHexDigit( int value )
		{
			if ( value < 10 )
			{
				_writer.Write((char)( '0' + value ) );
			}
			else
			{
				_writer.Write((char)( 'a' + ( value - 10 ) ) );
			}
		}

		#endregion // WriteHexDigit

		#region WriteHexEncodedByteArray

		/// <summary>
		/// Streams the data in 4 KB chunks and breaks lines every 64 bytes, that is 128 hex digits.
		/// </summary>
		private void WriteHexEncodedByteArray( Stream stream )
		{
			int writeCounter = 0;
			byte[] buffer = new byte[ 4 * 1024 ];
			while ( true )
			{
				int bytesCount = stream.Read( buffer, 0, buffer.Length );
				if ( bytesCount == 0 )
					break;

				for ( int i = 0; i < bytesCount; i++ )
				{
					// writeCounter runs across chunks, so the line breaks fall after every 64th
					// byte overall, just as in the array overload.
					if ( writeCounter != 0 && writeCounter % 64 == 0 )
						this.WriteNewLine();

					this.WriteHexValue( buffer[ i ] );
					writeCounter++;
				} // End of the loop
			}
		} 

		#endregion // WriteHexEncodedByteArray

		#region WriteHexEncodedByteArray

		/// <summary>
		/// Same format for an array already in memory: a newline goes before bytes 64, 128 and so
		/// on.
		/// </summary>
		private void WriteHexEncodedByteArray( Byte[] bytes )
		{
			for ( int i = 0; i < bytes.Length; i++ )
			{
				if ( i != 0 && i % 64 == 0 )
					this.WriteNewLine();

				this.WriteHexValue( bytes[ i ] );
			} // End of the loop
		} 

		#endregion // WriteHexEncodedByteArray

		#region WriteHexValue

		/// <summary>
		/// Raw hex digits right after a control word need a separating space, or they would be read
		/// as part of that word or its number.
		/// </summary>
		private void WriteHexValue( byte value )
		{
			if ( ( _previousCharacterType & ( RtfCharacterType.TagValue | RtfCharacterType.TagName ) ) != 0 )
				this.WriteSpace();

			// Write the actual hex value.
			this.WriteHexValueRaw( value );
			_previousCharacterType = RtfCharacterType.Other;
		} 

		#endregion // WriteHexValue

		#region WriteHexValueRaw

		/// <summary>
		/// High nibble first, then low, so 0x5C becomes '5' then 'c'.
		/// </summary>
		private void WriteHexValueRaw( Byte value )
		{
			this.WriteHexDigit((value & 0xf0) >> 4);
			this.WriteHexDigit(value & 0xf);
		} 

		#endregion // WriteHexValueRaw

		#region WriteHexValueTag

		/// <summary>
		/// A quoted hex escape such as \'5c. It is marked TagValue, which WriteText treats like a
		/// numeric control word.
		/// </summary>
		private void WriteHexValueTag( Byte value )
		{
			// Write the quoted hex number tag name ( \'5c ).
			_writer.Write("\\'");

			// Write the hex value directly to the Rtf file.
			this.WriteHexValueRaw( value );
			_previousCharacterType = RtfCharacterType.TagValue;
		} 

		#endregion // WriteHexValueTag

		#region WriteIndentation

		/// <summary>
		/// Writes one indentation in twips, or in character units, negated when isNegative is set.
		/// </summary>
		private void WriteIndentation( Indentation indentation, String twipsTagName, String characterUnitsTagName, Boolean isNegative = false )
		{
			int charUnitMultiplier = isNegative
										? -1
										: 1;

			// Character-unit indentation writes a twips value of 22 per unit and the
			// character-unit tag: CharacterPercent 100 gives 2200 in the twips tag and 100 in the
			// character tag. Hanging first lines skip the twips tag and write only the negated
			// character value.
			if ( indentation.CharacterPercent != null )
			{
				// This is true only when we have margin stored in Character unit, because they are taking the average 
				// size of the character to make the calculation not negative number, for example 0.75cm - 0.50 Chars (22 * 0.50)
				if ( isNegative == false )
				{
					int charWidth = 22;
					int indentationAmountInTwips = charWidth * indentation.CharacterPercent.Value;
					this.WriteTag( twipsTagName, charUnitMultiplier * indentationAmountInTwips );
				}

				this.WriteTag( characterUnitsTagName, charUnitMultiplier * indentation.CharacterPercent.Value );
			}
			else
			{
				// A missing extent counts as zero, so the twips tag is still written.
				Extent indentationAmount = indentation.Extent ?? new Extent();
				this.WriteTag( twipsTagName, charUnitMultiplier * RtfUtilities.GetTwipsAsInt( indentationAmount ) );
			}
		} 

		#endregion // WriteIndentation

		#region WriteIndentationSettings

		/// <summary>
		/// \li and \ri are visual sides: for right-to-left paragraphs the model's end goes to \li
		/// and its start to \ri, while \lin and \rin always take start and end.
		/// </summary>
		private void WriteIndentationSettings( ParagraphIndentationSettings settings, Boolean isRightToLeft )
		{
			if ( settings == null )
				return;

			Indentation rightIndentation = settings.End ?? new Indentation();
			FirstLineIndentation? firstLineIndentation = settings.FirstLine;
			Indentation leftIndentation = settings.Start ?? new Indentation();

			// Hanging first lines are written negated through \fi and \cufi.
			if ( firstLineIndentation != null )
				this.WriteIndentation( firstLineIndentation.Value.Indentation, "fi", "cufi", firstLineIndentation.Value.IsHanging );

			// The swap only concerns \li and \ri; \lin and \rin below do not swap.
			Indentation leftIndentationToWrite = isRightToLeft
													? rightIndentation
													: leftIndentation;
			if ( leftIndentationToWrite.Extent != null )
				this.WriteTag( "li", RtfUtilities.GetTwipsAsInt( leftIndentationToWrite.Extent.Value ) );

			Indentation rightIndentationToWrite = isRightToLeft
													? leftIndentation
													: rightIndentation;
			if ( rightIndentationToWrite.Extent != null )
				this.WriteTag( "ri", RtfUtilities.GetTwipsAsInt( rightIndentationToWrite.Extent.Value ) );

			// These two are always written, so a missing start or end gives \lin0 or \rin0.
			this.WriteIndentation( leftIndentation, "lin", "culi" );
			this.WriteIndentation( rightIndentation, "rin", "curi" );
		} 

		#endregion // WriteIndentationSettings

		#region WriteLanguage

		/// <summary>
		/// Writes the numeric language id for a language name; null or unknown names write nothing.
		/// </summary>
		private void WriteLanguage( String tagName, String language )
		{
			if ( language == null )
				return;

			int? languageId = RtfUtilities.GetLanguageId( language );
			if ( languageId == null )
				return;

			this.WriteTag( tagName, languageId.Value );
		} 

		#endregion // WriteLanguage

		#region WriteLevelTextAndNumbers

		/// <summary>
		/// Writes the leveltext and levelnumbers groups of a list level and reports the first
		/// literal character of the level text, which later picks the number's font. A null or
		/// over-long text writes nothing.
		/// </summary>
		private void WriteLevelTextAndNumbers( String levelText, out Char? firstLiteralCharInLevelText )
		{
			firstLiteralCharInLevelText = null;

			if ( levelText == null )
				return;

			// The first pass counts output units: each %1 to %9 placeholder counts once and every
			// other character once, so "%1.%2." has length 4 and first literal '.'.
			int length = 0;
			for ( int i = 0; i < levelText.Length; i++ )
			{
				char c = levelText[ i ];
				// A '%' not followed by 1 to 9 is kept as a literal character.
				if ( c == '%' && i + 1 < levelText.Length )
				{
					char digit = levelText[ i + 1 ];
					if ( '1' <= digit && digit <= '9' )
						i++;
				}
				else if ( firstLiteralCharInLevelText == null )
				{
					firstLiteralCharInLevelText = c;
				}
				length++;
			}

			// Lengths over 255 cannot fit the one-byte prefix, so neither group is written.
			if ( 255 < length )
				return;

			// This is the column number of the character after the placeholder
			List<int> levelNumberPositions = new List<int>();

			// leveltext holds the length byte, then each placeholder as a byte with its level
			// index (%1 gives 0) and each literal as text; levelnumbers lists the 1-based
			// positions of the placeholders, so "%1.%2." gives positions 1 and 3.
			this.WriteGroup("leveltext", saveGroupContents: () =>
				{
					// WriteDestination the level text length (excluding the potential terminating zero).
					this.WriteHexValueTag( (byte)length );

					// WriteDestination the remaining part of the level text.
					int originalCharCounter = 0;
					// levelNumberCounter is the 1-based output position; it advances once per
					// unit, including after a skipped digit.
					int levelNumberCounter = 1;
					for (; originalCharCounter < levelText.Length; originalCharCounter++, levelNumberCounter++ )
					{
						char c = levelText[ originalCharCounter ];
						if ( c == '%' && originalCharCounter + 1 < levelText.Length )
						{
							char digit = levelText[ originalCharCounter + 1 ];
							if ( '1' <= digit && digit <= '9' )
							{
								// Skip next char
								originalCharCounter++;
								// The position is recorded before the placeholder byte is written,
								// with the current counter value.
								levelNumberPositions.Add( levelNumberCounter );

								// The byte is the zero-based level of the placeholder's number.
								Byte val = (byte)( digit - '1' );
								this.WriteHexValueTag( val ); // Place holder for the number
								continue;
							}
						}
						this.WriteCharacter( c, false, true );
					}
					this.WriteCharacter( ';', canWriteQuotedHexNumber: true, forceWriteOtherFormatCharacters: true );
				} );

			// Runs after the leveltext contents have filled levelNumberPositions, since the groups
			// are written in sequence.
			this.WriteGroup( "levelnumbers", saveGroupContents: () =>
			{
				for ( int i = 0; i < levelNumberPositions.Count; i++ )
					this.WriteHexValueTag( (byte)levelNumberPositions[ i ] );

				this.WriteCharacter( ';', canWriteQuotedHexNumber: true, forceWriteOtherFormatCharacters: true );
			} );
		} 

		#endregion // WriteLevelTextAndNumbers

        #region WriteList

		/// <summary>
		/// Writes one list definition. Type and levels can come from a template linked through
		/// NumStyleLink, while \listid stays this template's id.
		/// </summary>
		private void WriteList( ListTemplateWrapper listTemplateWrapper )
		{
			this.WriteGroup( "list", saveGroupContents: () =>
				{
					// In case we are creating lists with different styles, we create different ListTemplates but sharing the same AbstractNumId.
					// We only write the AbstractNumId once, as otherwise when loading the file we would overwrite the first ListTemplates.
					int stlPopAbstractId = listTemplateWrapper.AbstractNumId;
					int? stlPopAbstractNumStyleLinkId = null;
					ListTemplateWrapper resolver = listTemplateWrapper;
					ListTemplateWrapper numStyleLinkResolver;
					// A NumStyleLink that names a known list style makes the linked template
					// supply the list type and level definitions; the linked template's id goes
					// out as \liststyleid.
					if ( listTemplateWrapper.NumStyleLink != null && _listTemplateByListStyleId.TryGetValue( listTemplateWrapper.NumStyleLink, out numStyleLinkResolver ) )
					{
						resolver = numStyleLinkResolver;
						stlPopAbstractNumStyleLinkId = numStyleLinkResolver.AbstractNumId;
					}

					// Multi-level and simple lists are told apart by \listsimple0 and
					// \listsimple1; hybrid lists get \listhybrid.
					switch ( resolver.ListTemplate.ListType )
					{
						case ListType.Hybrid:
							this.WriteTag( "listhybrid" );
							break;

						case ListType.MultiLevel:
							this.WriteBooleanTag( "listsimple", false );
							break;

						case ListType.Simple:
							this.WriteBooleanTag( "listsimple", true );
							break;
					}

					this.WriteListLevelDefinitions( resolver.ListTemplate.LevelDefinitions );
					// The id written here is the one that \listoverride refers to through
					// ListTemplateWrapper.AbstractNumId.
					this.WriteTag( "listid", stlPopAbstractId );

					if ( stlPopAbstractNumStyleLinkId != null )
						this.WriteTag( "liststyleid", stlPopAbstractNumStyleLinkId.Value );

					// A template that defines a list style carries that style's name and
					// properties, with IGStyleId, inside the list.
					if ( listTemplateWrapper.StyleLink != null )
					{
						RichTextStyleBase listStyle = _rootNode.Styles[ listTemplateWrapper.StyleLink ];
						if ( listStyle != null )
						{
							this.WriteGroup( "liststylename", isDestinationIgnorable: true, saveGroupContents: () => this.WriteStyleName( listStyle ) );
							this.WriteStyleProperties( listStyle, writeStyleId: true );
						}
					}
				} );
		} 

		#endregion // WriteList

        #region WriteListLevelDefinition

        /// <summary>
        /// Writes one listlevel group: number format, alignment, suffix, start, restart, level
        /// text, then number and paragraph settings.
        /// </summary>
        private void WriteListLevelDefinition( ListLevelDefinition levelDefinition, Int32? startOverride = null )
		{
			this.WriteGroup( "listlevel", saveGroupContents: () =>
				{
					// WriteDestination the number format (GeneralNumericFormatKind).
					this.WriteNumberFormat( "levelnfc", levelDefinition.NumberFormat );
					this.WriteNumberFormat( "levelnfcn", levelDefinition.NumberFormat );

					// WriteDestination the number number alignment.
					this.WriteNumberAlignment( "leveljc", levelDefinition.NumberAlignment );
					this.WriteNumberAlignment( "leveljcn", levelDefinition.NumberAlignment );

					// WriteDestination the suffix character to use after the number in the text.
					this.WriteNumberSuffix( levelDefinition.NumberSuffix );

					// WriteDestination the start value (\levelstartat).
					int start = levelDefinition.Start ?? startOverride ?? 1;
					// The start falls back to the override passed from an lfolevel, then to 1.
					this.WriteTag( "levelstartat", start );

					// WriteDestination the restart information (\levelnorestart).
					if ( levelDefinition.RestartAtLevel != null &&
						( levelDefinition.RestartAtLevel.Value == -1 || levelDefinition.RestartAtLevel.Value != levelDefinition.Level - 1 ) )
					{
						// \levelnorestart is written when restart is disabled (-1) or set to a
						// level other than the previous one. Level 2 restarting after level 1
						// writes nothing; level 2 restarting after level 0 writes the tag.
						this.WriteToggleProperty( "levelnorestart", true );
					}

					// WriteDestination the legal number format (\levellegal).
					this.WriteToggleProperty( "levellegal", levelDefinition.UseLegalNumberFormat );

					// WriteDestination the text for this list level.
					Char? firstLiteralCharInLevelText;
					// The first literal of the level text becomes the sample character, so the
					// number font matches the script of the text around the number.
					this.WriteLevelTextAndNumbers( levelDefinition.LevelText, out firstLiteralCharInLevelText );

					// WriteDestination the number and paragraph settings if any.
					this.WriteCharacterSettings( levelDefinition.NumberSettings, shouldWriteSingleFont: true, sampleCharacter: firstLiteralCharInLevelText ?? DefaultSampleCharacter );
					// The ListLevelDefinition area makes WriteParagraphSettings leave out the
					// table tags.
					this.WriteParagraphSettings( levelDefinition.ParagraphSettings, ParagraphSettingsArea.ListLevelDefinition, styleId: levelDefinition.ParagraphStyleId );
				} );
		}

        #endregion //WriteListLevelDefinition
        #region WriteListLevelDefinitions

        /// <summary>
        /// Levels outside 0 to 8 are dropped. Only slots up to the highest defined level are
        /// written, with gaps filled by empty definitions, so levels 0 and 2 give three listlevel
        /// groups.
        /// </summary>
        private void WriteListLevelDefinitions( ListLevelDefinitionCollection collection )
		{
			// There always needs to be 9 level definitions.
			ListLevelDefinition[] levelDefinitions = new ListLevelDefinition[9];
			int largestDefinedLevel = -1;
			foreach ( ListLevelDefinition levelDefinition in collection )
			{
				// Out-of-range levels are skipped instead of throwing on the array index.
				if ( levelDefinition.Level < 0 || 9 <= levelDefinition.Level )
					continue;

				levelDefinitions[ levelDefinition.Level ] = levelDefinition;
				largestDefinedLevel = Math.Max( largestDefinedLevel, levelDefinition.Level );
			}

			// No level defined leaves largestDefinedLevel at -1, and the loop writes nothing.
			for ( int level = 0; level <= largestDefinedLevel; level++ )
			{
				ListLevelDefinition levelDefinition = levelDefinitions[ level ] ?? new ListLevelDefinition { Level = level, };
				this.WriteListLevelDefinition( levelDefinition );
			}
		}

		#endregion // WriteListLevelDefinitions

		#region WriteListOverride

		/// <summary>
		/// Writes one listoverride entry, which links an \ls number to its template id and carries
		/// any level overrides.
		/// </summary>
		private void WriteListOverride( ListWrapper listWrapper )
		{
			this.WriteGroup( "listoverride", saveGroupContents: () =>
				{
					// The count of the collection, which is written as \listoverridecount.
					int overrideCount = listWrapper.List.LevelOverrides.Count;

					// WriteDestination the list this override refers to.		
					this.WriteTag( "listid", listWrapper.ListTemplateWrapper.AbstractNumId );

					// WriteDestination the number of level overrides.
					this.WriteTag( "listoverridecount", overrideCount );

					// WriteDestination the id of the list style.
					this.WriteTag( "ls", listWrapper.NumId );

					if ( listWrapper.List.Id != null )
					{
						int number;
						// A list id of "7" with NumId 7 needs no IGStyleId; an id that is not that
						// number, such as "abc", is kept there.
						if ( !Int32.TryParse( listWrapper.List.Id, out number ) || number != listWrapper.NumId )
						{
							this.WriteGroup( "IGStyleId", isDestinationIgnorable: true, saveGroupContents: () => this.WriteText( listWrapper.List.Id ) );
						}
					}

					// Writes the level overrides of this list as lfolevel groups, one per written
					// slot.
					this.WriteListLevelOverrides( listWrapper.List.LevelOverrides );
				} );
		} 

		#endregion // WriteListOverride
		
		#region WriteListLevelOverride

		/// <summary>
		/// Each lfolevel reports overrideCount, the number of slots written. A start override
		/// without a level definition carries its own \levelstartat; with a definition, the start
		/// goes into the embedded listlevel instead.
		/// </summary>
		private void WriteListLevelOverride( ListLevelOverride levelOverride, Int32 overrideCount )
		{
			this.WriteGroup( "lfolevel", saveGroupContents: () =>
			{
				// \listoverrideformat is written only when this override replaces the level's
				// formatting.
				if (levelOverride.LevelDefinition != null)
					this.WriteTag("listoverrideformat", overrideCount);

				// WriteDestination the start override if any.
				if ( levelOverride.StartOverride != null )
				{
					// The bare start flag comes first, before any value.
					this.WriteTag( "listoverridestartat" );
					if ( levelOverride.LevelDefinition == null )
						this.WriteTag( "levelstartat", levelOverride.StartOverride.Value );
				}

				if ( levelOverride.LevelDefinition != null )
					this.WriteListLevelDefinition( levelOverride.LevelDefinition, levelOverride.StartOverride );
			} );
		}

		#endregion // WriteListLevelOverride

		#region WriteListLevelOverrides

		/// <summary>
		/// Uses the same slot scheme as level definitions: overrides for levels 0 and 3 give four
		/// lfolevel groups, each told the count 4.
		/// </summary>
		private void WriteListLevelOverrides( ListLevelOverrideCollection collection )
		{
			// There always need to be 9 overrides. We set the overrides that we don't set ourselves to an empty one.
			ListLevelOverride[] levelOverrides = new ListLevelOverride[9];
			int largestDefinedLevel = -1;
			foreach ( ListLevelOverride levelOverride in collection )
			{
				if ( levelOverride.Level < 0 || 9 <= levelOverride.Level )
					continue;

				levelOverrides[ levelOverride.Level ] = levelOverride;
				largestDefinedLevel = Math.Max( largestDefinedLevel, levelOverride.Level );
			}

			// The count is the number of slots written, including gaps, not the size of the
			// collection.
			int overrideCount = largestDefinedLevel + 1;
			for ( int level = 0; level <= largestDefinedLevel; level++ )
			{
				ListLevelOverride levelOverride = levelOverrides[ level ] ?? new ListLevelOverride { Level = level, };
				this.WriteListLevelOverride( levelOverride, overrideCount );
			}
		} 

		#endregion // WriteListLevelOverrides

		#region WriteListOverrideTable

		private void WriteListOverrideTable()
		{
			// The ignorable override table is left out entirely when there are no lists.
			if ( _listWrappers.Any() )
				this.WriteGroup( "listoverridetable", isDestinationIgnorable: true, saveGroupContents: () => _listWrappers.ForEach( this.WriteListOverride ) );
		}

		#endregion // WriteListOverrideTable

		#region WriteListTable

		private void WriteListTable()
		{
			// The ignorable list table is left out entirely when there are no templates.
			if ( _listTemplateWrappers.Any() )
				this.WriteGroup( "listtable", isDestinationIgnorable: true, saveGroupContents: () => _listTemplateWrappers.ForEach( this.WriteList ) );
		}

		#endregion // WriteListTable

		#region WriteParagraphSettings

		/// <summary>
		/// Writes paragraph formatting for one area. In the Paragraph area it first resets with
		/// \pard\plain and skips writing entirely when the arguments equal the previous call's.
		/// </summary>
		private void WriteParagraphSettings(ParagraphSettings settings, ParagraphSettingsArea area, Int32 nestedTableLevel = 0, String styleId = null, String tableStyleId = null, Boolean saveListInfo = true)
		{
			// For cells in list settings, their style generaly overrides the list.
			// However in style with has a list item specific settings, we should not ignore this
			if ( !saveListInfo && styleId == "ListParagraph" )
				styleId = null;

			// Nothing is written only when there are no settings, no style and no table. Inside a
			// table, \intbl and \itap are still needed.
			if ( settings == null && styleId == null && nestedTableLevel == 0 )
			{
				// Nothing to write here
				return;
			}

			// Only real paragraphs reset formatting; defaults, styles and list levels write their
			// tags without \pard.
			if ( area == ParagraphSettingsArea.Paragraph )
			{
				// Consecutive paragraphs with equal settings, style, nesting level and table style
				// reuse the previous \pard block.
				if ( _previouslyWrittenParagraphSettings != null &&
					_previouslyWrittenParagraphSettings.Item2 == area &&
					_previouslyWrittenParagraphSettings.Item3 == nestedTableLevel &&
					_previouslyWrittenParagraphSettings.Item4 == styleId &&
					_previouslyWrittenParagraphSettings.Item5 == tableStyleId &&
					RichTextObjectEqualityComparer<ParagraphSettings>.Instance.Equals(
						_previouslyWrittenParagraphSettings.Item1, settings ) )
				{
					// We haven't changed anything new, and this value was written before, so just return
					return;
				}

				_previouslyWrittenParagraphSettings = Tuple.Create( settings, area, nestedTableLevel, styleId, tableStyleId );
				// \pard\plain resets paragraph and character formatting in the reader, so the
				// group info is reset to match.
				this.WriteTag( "pard" );
				this.WriteTag( "plain" );
				// Default fonts and the ASCII format type mirror what \plain leaves in effect.
				_currentGroupInfo.FontCharSetInfo = _defaultFontSettings;
				_currentGroupInfo.CharacterFormatType = CharacterType.Ascii;
			}

			if ( settings != null )
			{
				// Direction is written only when set, before the style reference.
				if ( settings.RightToLeft.HasValue )
				{
					bool isTrue = settings.RightToLeft == true;
					this.WriteTag( isTrue
										? "rtlpar"
										: "ltrpar" );
				}
			}

			this.TryWriteStyleReference( "s", styleId );
			if ( settings != null )
			{
				this.WriteTag( RtfUtilities.GetParagraphAlignmentTagName( settings.ParagraphAlignment ) );
				this.WriteIndentationSettings( settings.Indentation, settings.RightToLeft ?? false );
				this.WriteSpacingSettings( settings.Spacing );

				ListWrapper listWrapper;
				// \ls is written only when list info is wanted and the list id is known.
				if ( saveListInfo && !String.IsNullOrEmpty( settings.ListId ) && _listWrapperByListId.TryGetValue( settings.ListId, out listWrapper ) )
				{
					this.WriteTag( "ls", listWrapper.NumId );
					// A negative list level is written as level 0.
					this.WriteTag( "ilvl", Math.Max( settings.ListLevel, 0 ) );
				}

				this.WriteTag( RtfUtilities.GetParagraphTextAlignmentTagName( settings.TextAlignment ) );

				// \adjustright is written unless the value is explicitly false, so null counts as
				// on.
				if ( settings.AdjustRightIndent != false )
					this.WriteTag( "adjustright" );

				if ( settings.ContextualSpacing == true )
					this.WriteTag( "contextualspace" );

				if ( settings.KeepLinesOnOnePage == true )
					this.WriteTag( "keep" );

				if ( settings.KeepWithNext == true )
					this.WriteTag( "keepn" );

				if ( settings.MirrorIndents == true )
					this.WriteTag( "indmirror" );

				if ( settings.OverflowPunctuation == false )
					this.WriteTag( "nooverflow" );

				// \nosnaplinegrid is written unless snapping is explicitly true, so null counts as
				// off.
				if ( settings.SnapToGrid != true )
					this.WriteTag( "nosnaplinegrid" );

				if ( settings.StartOnNextPage == true )
					this.WriteTag( "pagebb" );

				// The hyphenation toggle is the inverse of SuppressAutoHyphens, and null stays
				// null and writes nothing.
				this.WriteToggleProperty( "hyphpar", !settings.SuppressAutoHyphens );

				if ( settings.SuppressLineNumbers == true )
					this.WriteTag( "noline" );

				if ( settings.TopLinePunctuation == true )
					this.WriteTag( "toplinepunct" );

				if ( settings.WordWrap == false )
					this.WriteTag( "nowwrap" );

				// Widow control writes one of two tags only when it is set.
				if ( settings.WidowControl != null )
				{
					if ( settings.WidowControl == true )
						this.WriteTag( "widctlpar" );
					else
						this.WriteTag( "nowidctlpar" );
				}
			}

			// Inside tables this writes \intbl, \itap only for nesting deeper than 1, and the
			// table style reference; outside tables it writes \itap0. List level definitions get
			// neither.
			switch ( area )
			{
				case ParagraphSettingsArea.ListLevelDefinition:
					// Do nothing;
					break;

				default:
					// The nesting level comes from SaveVisitor's table counter.
					if ( nestedTableLevel > 0 )
					{
						this.WriteTag( "intbl" );

						if ( nestedTableLevel != 1 )
							this.WriteTag( "itap", nestedTableLevel );

						if ( tableStyleId != null )
							this.TryWriteStyleReference( "yts", tableStyleId );
					}
					else
						this.WriteTag( "itap", nestedTableLevel );
					break;
			}

			if ( settings != null )
			{
				// Tab stops are written in collection order, each through WriteTabStop.
				if ( settings.HasTabStops )
					settings.TabStops.ForEach( this.WriteTabStop );

				this.WriteNewLine(); // For readability.

				this.WriteBorders( settings.Borders );
				this.WriteShading( settings.Shading, ShadingType.Paragraph );

				this.WriteTextFrameSettings( settings.Frame );

				this.WriteBooleanTag( "absnoovrlp", settings.SuppressOverlap );
			}
		}

		#endregion // WriteParagraphSettings

        #region WriteRun

        /// <summary>
        /// Wraps a run in its own group, so its character formatting ends when the group closes and
        /// the enclosing group's state returns.
        /// </summary>
        private void WriteRun(CharacterSettings characterSettings, String styleId, String nodeId, Action saveRunContents, Char sampleCharacter = DefaultSampleCharacter)
		{
			this.WriteGroup(saveGroupContents: () =>
				{
					this.WriteRunHeader(characterSettings, styleId, nodeId, sampleCharacter);

					this.WriteNewLine(); // For readability.

					// Write the actual run contents.
					saveRunContents();
				} );
		}

		#endregion // WriteRun

		#region WriteRunHeader

		/// <summary>
		/// Also used by WriteRawTextFromBuffer when it reopens a group partway through a run's
		/// text.
		/// </summary>
		private void WriteRunHeader( CharacterSettings characterSettings, String styleId, String nodeId, Char sampleCharacter )
		{
			this.WriteCharacterSettings( characterSettings, styleId, sampleCharacter: sampleCharacter );

			this.WriteNodeId( "IGRunNodeId", nodeId );
		}

		#endregion // WriteRunHeader

		#region WriteNewLine

		/// <summary>
		/// Skips a second consecutive newline; a newline is only written when the last thing
		/// written was not one.
		/// </summary>
		private void WriteNewLine()
		{
			// Only write a NewLine if the last character wasn't already a NewLine.
			if ( _previousCharacterType == RtfCharacterType.NewLine )
				return;

			_writer.Write('\n');
			_previousCharacterType = RtfCharacterType.NewLine;
		}

		#endregion // WriteNewLine

		#region WriteNodeId

		/// <summary>
		/// Node ids go into ignorable IG destinations; a null id writes nothing.
		/// </summary>
		private void WriteNodeId( String nodeIdTagName, String id )
		{
			if ( id != null )
				this.WriteGroup( nodeIdTagName, isDestinationIgnorable: true, saveGroupContents: () => this.WriteText( id ) );
		}

		#endregion // WriteNodeId

		#region WriteNumberAlignment

		/// <summary>
		/// Left, center and right are written as 0, 1 and 2; a null alignment writes nothing.
		/// </summary>
		private void WriteNumberAlignment( string tagName, NumberAlignment? numberAlignment )
		{
			// Otherwise, write down the corresponding value.
			if ( numberAlignment == null )
				return;

			switch ( numberAlignment.Value )
			{
				case NumberAlignment.Left:
					this.WriteTag( tagName, 0 );
					break;
				case NumberAlignment.Center:
					this.WriteTag( tagName, 1 );
					break;
				case NumberAlignment.Right:
					this.WriteTag( tagName, 2 );
					break;
			}
		}

		#endregion // WriteNumberAlignment

		#region WriteNumberFormat

		/// <summary>
		/// Converts the model's number format type to RTF's numeric code and writes it as a byte
		/// value.
		/// </summary>
		private void WriteNumberFormat( String tagName, NumberFormat numberFormat )
		{
			if ( numberFormat == null )
				return;

			RtfNumberType type = RtfUtilities.RtfNumberTypeFromNumberFormatType( numberFormat.Type );
			// A null format writes nothing, so the level keeps the reader's default format.
			this.WriteTag( tagName, (byte)type );
		} 

		#endregion // WriteNumberFormat

		#region WriteNumberSuffix

		/// <summary>
		/// A missing suffix is treated as a tab, which is written as \levelfollow0.
		/// </summary>
		private void WriteNumberSuffix( NumberSuffix? numberSuffix )
		{
			// Otherwise, write down the corresponding value.
			switch ( numberSuffix ?? NumberSuffix.Tab )
			{
				case NumberSuffix.Tab:
					this.WriteTag( "levelfollow", 0 );
					break;
				case NumberSuffix.Space:
					this.WriteTag( "levelfollow", 1 );
					break;
				case NumberSuffix.Nothing:
					this.WriteTag( "levelfollow", 2 );
					break;
			}
		} 

		#endregion // WriteNumberSuffix

		#region WritePicture

		/// <summary>
		/// Writes the picture twice: a \shppict version in the image's own format and a \nonshppict
		/// WMF version.
		/// </summary>
		private void WritePicture( ImageNode imageNode )
		{
			this.WriteGroup( "shppict", isDestinationIgnorable: true, saveGroupContents: () =>
			{
				this.WritePictureHelper( imageNode );
			} );

			// The second copy always goes through the WMF conversion path.
			this.WriteGroup( "nonshppict", saveGroupContents: () =>
			{
				this.WritePictureHelper( imageNode, true );
			} );
		}

		/// <summary>
		/// Writes one pict group: ids, shape properties, scale, crop, goal size, format tag and the
		/// hex image data. It returns without writing when the image cannot be obtained or
		/// converted.
		/// </summary>
		private void WritePictureHelper( ImageNode imageNode, bool isForLegacyPicture = false )
		{
			// Local images are dropped and the transform is applied here, so a null result means
			// there is nothing to embed.
			RichTextImage image = SerializationUtilities.GetImageToSerialize( imageNode, removeLocalImagesAsSuch: true, resolveTransform: true );
			if ( image == null )
				return;

			string formatTag;
			int? formatTagValue = null;
			Size? imageSize;
			// The WMF copy measures the size on the original data before conversion.
			if ( isForLegacyPicture )
			{
				imageSize = ImageDimensionsHelper.GetDimensions( image.GetData() );

				image = RtfUtilities.ConvertToWmf( image );
				formatTag = "wmetafile";
				formatTagValue = 8;
				if ( image == null )
					return;
			}
			else
			{
				// Formats RTF can hold directly keep their data; GIF and TIFF are converted to
				// PNG.
				switch ( image.Format )
				{
					case RichTextImageFormat.Bmp:
						formatTag = "wbitmap";
						break;
					case RichTextImageFormat.Dib:
						formatTag = "dibitmap";
						break;
					case RichTextImageFormat.Emf:
						formatTag = "emfblip";
						break;
					case RichTextImageFormat.Gif:
						// A conversion returning null is caught by the check after the switch, and
						// nothing is written.
						image = RtfUtilities.ConvertGifToPng( image );
						formatTag = "pngblip";
						break;
					case RichTextImageFormat.Jpeg:
						formatTag = "jpegblip";
						break;
					case RichTextImageFormat.Png:
						formatTag = "pngblip";
						break;
					case RichTextImageFormat.Tiff:
						image = RtfUtilities.ConvertTiffToPng( image );
						formatTag = "pngblip";
						break;
					case RichTextImageFormat.Wmf:
						formatTag = "wmetafile";
						formatTagValue = 8;
						break;
					default:
						// Undefined enum value.
						Debug.Fail("Unhandled switch statement for enum type: " + image.Format.GetType());
						return;
				}

				// Covers the PNG conversions above; the formats that are not converted keep their
				// image.
				if ( image == null )
					return;

				imageSize = ImageDimensionsHelper.GetDimensions( image.GetData() );
			}

			// Unknown dimensions default to 100 by 100 pixels.
			if ( imageSize == null )
				imageSize = new Size( 100, 100 );

			// The group is written only after the format and size are known, so no empty pict
			// group appears.
			this.WriteGroup( "pict", saveGroupContents: () =>
			{
				this.WriteNodeId( "IGImageNodeId", imageNode.Id );

				// Build up a list of the shape properties.
				List<ShapeProperty> properties = new List<ShapeProperty>
				{
					new ShapeProperty
					{
						Name = "shapeType",
						ValueText = 75.ToString(),
					},
				};

				// Flips and rotation come from the node's transform; without a transform only the
				// shape type is written.
				if ( imageNode.Transform != null )
				{
					properties.Add( new ShapeProperty { Name = "fFlipH", ValueText = ST_OnOff.ToString( imageNode.Transform.FlipHorizontally ), } );
					properties.Add( new ShapeProperty { Name = "fFlipV", ValueText = ST_OnOff.ToString( imageNode.Transform.FlipVertically ), } );

					// Rotation is negated and converted to the fixed-point form used by shape
					// properties.
					if ( imageNode.Transform.RotationAngle != 0 )
					{
						properties.Add( new ShapeProperty
						{
							Name = "rotation",
							ValueText = RtfUtilities.CreateFixedPointNumber( -imageNode.Transform.RotationAngle ).ToString(),
						} );
					}
				}

				this.WriteGroup("picprop", isDestinationIgnorable: true, saveGroupContents: () => properties.ForEach(this.WriteShapeProperty));

				// Figure out the units for the image's scale and crop.
				int imageHeight = (int)Utilities.MidpointRoundingAwayFromZero( RtfUtilities.TwipsFromPixels( imageSize.Value.Height ) );
				int imageWidth = (int)Utilities.MidpointRoundingAwayFromZero( RtfUtilities.TwipsFromPixels( imageSize.Value.Width ) );

				// If there is no transform but a render size is known, use the render size as the stretch size.
				RichTextImageTransform transform = imageNode.Transform;
				// A render size with no transform acts as a stretch size.
				if ( transform == null && imageNode.RenderSize != null )
					transform = new RichTextImageTransform { StretchSize = imageNode.RenderSize };

				// The natural size after cropping, which the scale ratios divide by.
				Size renderSizeNoImageMetrics = RichTextObjectHelpers.CalculateRenderSize( imageSize.Value, imageNode.Cropping, null );
				
				Size renderSizeAfterImageMetrics;
				if ( imageNode.RenderSize != null )
				{
					// Manual overrides due to the inherent drawbacks in the RichTextSize and how extents are interpreted
					// The issue is that the UI displays sizes as requested, but when resolving the layout we need to resolve
					// possibly 0 values and magically correct for that, which in turn affects the size we load in the app
					// which in turn affects us debugging it; we need to break that circle for now so the debugging becomes correct
					// although once that change is in, display will need to correct for 0 values into full image size.
					renderSizeAfterImageMetrics = new Size( imageNode.RenderSize.Value.Width.LogicalPixels, imageNode.RenderSize.Value.Height.LogicalPixels );
				}
				else if ( transform != null && transform.StretchSize != null )
				{
					renderSizeAfterImageMetrics = new Size( transform.StretchSize.Value.Width.LogicalPixels, transform.StretchSize.Value.Height.LogicalPixels );
				}
				else
				{
					renderSizeAfterImageMetrics = RichTextObjectHelpers.CalculateRenderSize( imageSize.Value, imageNode.Cropping, transform );
				}

				// Scale is the requested size over the cropped natural size, in percent: an
				// uncropped image 200 px wide shown at 100 px gives \picscalex50.
				int imageScaleY = (int)Utilities.MidpointRoundingAwayFromZero( 100.0 * ( renderSizeAfterImageMetrics.Height / renderSizeNoImageMetrics.Height ) );
				int imageScaleX = (int)Utilities.MidpointRoundingAwayFromZero( 100.0 * ( renderSizeAfterImageMetrics.Width / renderSizeNoImageMetrics.Width ) );

				int imageCropLeft = 0;
				int imageCropTop = 0;
				int imageCropRight = 0;
				int imageCropBottom = 0;
				// Crop stays zero on every side unless the node has cropping.
				if ( imageNode.Cropping != null )
				{
					var cropping = imageNode.Cropping.Value;
					// Crop values are percentages of the goal size: 10 on a 3000-twip width gives
					// 300.
					imageCropLeft = (int)Utilities.MidpointRoundingAwayFromZero( imageWidth * ( cropping.Left / 100.0 ) );
					imageCropTop = (int)Utilities.MidpointRoundingAwayFromZero( imageHeight * ( cropping.Top / 100.0 ) );
					imageCropRight = (int)Utilities.MidpointRoundingAwayFromZero( imageWidth * ( cropping.Right / 100.0 ) );
					imageCropBottom = (int)Utilities.MidpointRoundingAwayFromZero( imageHeight * ( cropping.Bottom / 100.0 ) );
				}

				this.WriteTag( "picscalex", imageScaleX );
				this.WriteTag( "picscaley", imageScaleY );
				this.WriteTag( "piccropl", imageCropLeft );
				this.WriteTag( "piccropr", imageCropRight );
				this.WriteTag( "piccropt", imageCropTop );
				this.WriteTag( "piccropb", imageCropBottom );
				this.WriteTag( "picwgoal", imageWidth );
				this.WriteTag( "pichgoal", imageHeight );
				// Formats with a type number, such as \wmetafile8, write it as the tag value.
				if ( formatTagValue == null )
					this.WriteTag( formatTag );
				else
					this.WriteTag( formatTag, formatTagValue.Value );

				this.WriteHexEncodedByteArray( image.GetData() );
			} );
		}

		#endregion // WritePicture

		#region WriteQualifiedExtent

		/// <summary>
		/// Writes a height-like extent with a rule. Auto becomes 0, at-least stays positive and
		/// exact is negated.
		/// </summary>
		private void WriteQualifiedExtent(String tagName, Extent? extent, ExtentRule rule)
		{

			// Auto returns before the extent is read, so its value does not matter.
			if ( rule == ExtentRule.Auto )
			{
				// According to tests in Word, if you want to specify Auto the way to do it is with a value of 0
				this.WriteTag( tagName, 0 );
				return;
			}

			// A null extent counts as zero; exactly 400 twips is written as -400.
			int twips = RtfUtilities.GetTwipsAsInt( extent.GetValueOrDefault() );

			switch ( rule )
			{
				case ExtentRule.ExactLeast:
					this.WriteTag( tagName, twips );
					break;
				case ExtentRule.Exact:
					this.WriteTag( tagName, -twips );
					break;
			}
		}

		#endregion // WriteQualifiedExtent

		#region WriteQuarterPointExtent

		/// <summary>
		/// Rounds half away from zero: 1.25 pt is written as 5 quarter points, and 0.125 pt as 1.
		/// </summary>
		private void WriteQuarterPointExtent( String tagName, Extent? extent )
		{
			if ( extent == null )
				return;

			Int32 extentQuarterPoints = (int)Utilities.MidpointRoundingAwayFromZero( extent.Value.Points * 4 );

			this.WriteTag( tagName, extentQuarterPoints );
		} 

		#endregion // WriteQuarterPointExtent

		#region WriteShading

		/// <summary>
		/// Writes the pattern first, then the background and pattern color indices, each with tag
		/// names chosen for the element kind.
		/// </summary>
		private void WriteShading( Shading? shading, ShadingType shadingType )
		{
			if ( shading == null )
				return;

			Shading shadingInfo = shading.Value;
			this.WriteShadingPattern( shadingInfo.Pattern, shadingType );
			this.WriteColor( GetShadingBackgroundColorTagName( shadingType ), shadingInfo.Background );
			this.WriteColor( GetShadingPatternColorTagName( shadingType ), shadingInfo.PatternColor );
		}

		#endregion // WriteShading

		#region WriteShadingPattern

		/// <summary>
		/// Percent patterns go out in hundredths of a percent (Percent12 as 1200), Clear as 0 and
		/// Solid as 10000; the other patterns have their own control words. Unknown values trip
		/// Debug.Fail and write nothing.
		/// </summary>
		private void WriteShadingPattern( ShadingPattern? shadingPattern, ShadingType shadingType )
		{
			if ( shadingPattern == null )
				return;

			switch ( shadingPattern.Value )
			{
				case ShadingPattern.Clear:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 0 );
					break;

				case ShadingPattern.Solid:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 10000 );
					break;

				case ShadingPattern.DarkHorizontal:
					this.WriteTag( GetShadingDarkHorizontalTagName( shadingType ) );
					break;

				case ShadingPattern.DarkVertical:
					this.WriteTag( GetShadingDarkVerticalTagName( shadingType ) );
					break;

				case ShadingPattern.DarkForwardDiagonal:
					this.WriteTag( GetShadingDarkForwardDiagonalTagName( shadingType ) );
					break;

				case ShadingPattern.DarkBackwardDiagonal:
					this.WriteTag( GetShadingDarkBackwardDiagonalTagName( shadingType ) );
					break;

				case ShadingPattern.DarkCross:
					this.WriteTag( GetShadingDarkCrossTagName( shadingType ) );
					break;

				case ShadingPattern.DarkDiagonalCross:
					this.WriteTag( GetShadingDarkDiagonalCrossTagName( shadingType ) );
					break;

				case ShadingPattern.Horizontal:
					this.WriteTag( GetShadingHorizontalTagName( shadingType ) );
					break;

				case ShadingPattern.Vertical:
					this.WriteTag( GetShadingVerticalTagName( shadingType ) );
					break;

				case ShadingPattern.ForwardDiagonal:
					this.WriteTag( GetShadingForwardDiagonalTagName( shadingType ) );
					break;

				case ShadingPattern.BackwardDiagonal:
					this.WriteTag( GetShadingBackwardDiagonalTagName( shadingType ) );
					break;

				case ShadingPattern.Cross:
					this.WriteTag( GetShadingCrossTagName( shadingType ) );
					break;

				case ShadingPattern.DiagonalCross:
					this.WriteTag( GetShadingDiagonalCrossTagName( shadingType ) );
					break;

				case ShadingPattern.Percent5:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 500 );
					break;

				case ShadingPattern.Percent10:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 1000 );
					break;

				case ShadingPattern.Percent12:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 1200 );
					break;

				case ShadingPattern.Percent15:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 1500 );
					break;

				case ShadingPattern.Percent20:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 2000 );
					break;

				case ShadingPattern.Percent25:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 2500 );
					break;

				case ShadingPattern.Percent30:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 3000 );
					break;

				case ShadingPattern.Percent35:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 3500 );
					break;

				case ShadingPattern.Percent37:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 3700 );
					break;

				case ShadingPattern.Percent40:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 4000 );
					break;

				case ShadingPattern.Percent45:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 4500 );
					break;

				case ShadingPattern.Percent50:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 5000 );
					break;

				case ShadingPattern.Percent55:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 5500 );
					break;

				case ShadingPattern.Percent60:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 6000 );
					break;

				case ShadingPattern.Percent62:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 6200 );
					break;

				case ShadingPattern.Percent65:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 6500 );
					break;

				case ShadingPattern.Percent70:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 7000 );
					break;

				case ShadingPattern.Percent75:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 7500 );
					break;

				case ShadingPattern.Percent80:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 8000 );
					break;

				case ShadingPattern.Percent85:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 8500 );
					break;

				case ShadingPattern.Percent87:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 8700 );
					break;

				case ShadingPattern.Percent90:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 9000 );
					break;

				case ShadingPattern.Percent95:
					this.WriteTag( GetShadingPercentTagName( shadingType ), 9500 );
					break;

				default:
					// Undefined enum value.
					Debug.Fail( "Unhandled switch statement for enum type: " + shadingPattern.Value.GetType() );
					break;
			} // End of the switch statement
		}

		#endregion // WriteShadingPattern

		#region WriteShapeProperty

		/// <summary>
		/// Only simple text values are written, each as an sp group holding an sn name and an sv
		/// value.
		/// </summary>
		private void WriteShapeProperty( ShapeProperty property )
		{
			// For now, never support complex values.
			if ( property.Value != null )
				return;

			// Properties with a complex Value were skipped above, so each one written here has a
			// text value.
			this.WriteGroup( "sp", saveGroupContents: () =>
				{
					this.WriteGroup( "sn", () => WriteText( property.Name ) );
					this.WriteGroup( "sv", () => WriteText( property.ValueText ) );
				} );
		}

		#endregion // WriteShapeProperty

		#region WriteSpace

		private void WriteSpace()
		{
			_writer.Write(' ');
			_previousCharacterType = RtfCharacterType.Other;
		} 

		#endregion // WriteSpace

		#region WriteSpacingSettings

		/// <summary>
		/// Writes spacing before and after the paragraph, then line spacing; each unset part writes
		/// nothing.
		/// </summary>
		private void WriteSpacingSettings( ParagraphSpacingSettings spacingSettings )
		{
			if ( spacingSettings == null )
				return;

			this.WriteVerticalSpacing( spacingSettings.BeforeParagraph, "sb", "lisb" );
			this.WriteVerticalSpacing( spacingSettings.AfterParagraph, "sa", "lisa" );

			// If the LineSpacing is unspecified, do nothing.
			if ( spacingSettings.LineSpacing != null )
			{
				// Exact line spacing is written negative and at-least spacing positive, both with
				// \slmult0, and only when an extent is given.
				LineSpacing spacing = spacingSettings.LineSpacing.Value;
				switch ( spacing.Rule )
				{
					case ExtentRule.ExactLeast:
					case ExtentRule.Exact:
						if (spacing.Extent != null)
						{
							int twips = RtfUtilities.GetTwipsAsInt(spacing.Extent.Value);

							// Undocumented method for Multiple-Spacing
							if ( spacing.Rule == ExtentRule.Exact )
								twips *= -1;

							this.WriteTag( "sl", twips );
							this.WriteBooleanTag( "slmult", false );
						}
						// Multiple line spacing. Why Microsoft has chosen to handle Based-On-Lines settings
						// this way and not with separate ruleType is beyond reason. Microsoft has the final
						// word here - using negative ST_LineSpacing values and the ST_LineSpacingRule
						// attribute simultaneously is an incorrect settings
						break;
					// Auto spacing uses a multiple of 240: a line factor of 1.5 gives
					// \sl360\slmult1.
					case ExtentRule.Auto:
						if ( spacing.LineFactor != null )
						{
							// The spacing will be equal to the \\sl number fors lines divided by 240 times the usual line height.
							this.WriteTag( "sl", (int)Utilities.MidpointRoundingAwayFromZero( 240 * spacing.LineFactor.Value ) );
							this.WriteBooleanTag( "slmult", true );
						}
						break;
				}
			}
		}

		#endregion // WriteSpacingSettings

		#region WriteStyle

		/// <summary>
		/// Writes one stylesheet entry, or several for a table style: one for the whole table and
		/// one per other area that has settings.
		/// </summary>
		private void WriteStyle( RichTextStyleBase style )
		{
			// List styles are written inside the list table instead.
			if ( style is ListStyle )
				return;

			// The resolved style supplies the settings, including inherited ones; its id is used
			// to find the index.
			style = RichTextStyleBase.GetResolvedStyle( style );

			ParagraphStyle paragraphStyle = style as ParagraphStyle;
			CharacterStyle characterStyle = style as CharacterStyle;
			TableStyle tableStyle = style as TableStyle;
			int styleId = _stylesIndexById[ style.Id ];

			if ( paragraphStyle != null )
			{
				this.WriteStyleHelper( style, "s", styleId, isIgnorable: false, paragraphSettings: paragraphStyle.ParagraphSettings, characterSettings: paragraphStyle.CharacterSettings, nextStyleId: paragraphStyle.NextParagraphStyleId );
			}
			else if ( characterStyle != null )
			{
				this.WriteStyleHelper( style, "cs", styleId, isIgnorable: true, characterSettings: characterStyle.CharacterSettings );
			}
			else if ( tableStyle != null )
			{
				// Whole-table settings go into the main \ts group, with the banding counts; every
				// other area with settings gets its own \ts group with the same index and an area
				// tag.
				AreaSpecificSettings areaSpecificSettings = tableStyle.AreaSpecificSettings ?? new AreaSpecificSettings();

				TableAreaSettings wholeTableAreaSettings = areaSpecificSettings.GetAreaSettings( TableArea.WholeTable ) ?? new TableAreaSettings();
				this.WriteStyleHelper( style, "ts", styleId, isIgnorable: true, paragraphSettings: wholeTableAreaSettings.ParagraphSettings, characterSettings: wholeTableAreaSettings.CharacterSettings, tableSettings: wholeTableAreaSettings.TableSettings, tableRowSettings: wholeTableAreaSettings.RowSettings, tableCellSettings: wholeTableAreaSettings.CellSettings, nextStyleId: tableStyle.Id, rowsInBandCount: tableStyle.RowsInBand, columnsInBandCount: tableStyle.ColumnsInBand );
				// Iterates every TableArea value and skips the whole table, which was written just
				// above.
				foreach ( TableArea tableArea in SerializationUtilities.GetEnumValues<TableArea>() )
				{
					if ( tableArea == TableArea.WholeTable )
						continue;

					TableAreaSettings areaSettings = areaSpecificSettings.GetAreaSettings( tableArea );
					if ( areaSettings == null )
						continue;

					this.WriteStyleHelper( style, "ts", styleId, isIgnorable: true, paragraphSettings: areaSettings.ParagraphSettings, characterSettings: areaSettings.CharacterSettings, tableSettings: areaSettings.TableSettings, tableRowSettings: areaSettings.RowSettings, tableCellSettings: areaSettings.CellSettings, tableArea: tableArea );
				}
			}
		}

		/// <summary>
		/// Writes a style group whose sections come in a fixed order: table, row, cell, paragraph,
		/// then character settings, followed by the area tag or style properties, and the name.
		/// </summary>
		private void WriteStyleHelper( RichTextStyleBase style, string tagName, int styleIndex, bool isIgnorable, ParagraphSettings paragraphSettings = null, CharacterSettings characterSettings = null, TableAreaTableSettings tableSettings = null, TableAreaRowSettings tableRowSettings = null, TableAreaCellSettings tableCellSettings = null, String nextStyleId = null, TableArea? tableArea = null, int? rowsInBandCount = null, int? columnsInBandCount = null )
		{
			this.WriteGroup( tagName, styleIndex, isIgnorable, saveGroupContents: () =>
				{
					// Check the position of the stream in order to determine if we have wrote something here.
					int version = _writer.Version;

					if ( style is TableStyle )
					{
						this.WriteTableSettings( tableSettings, isStyle: true, rowsInBandCount: rowsInBandCount, columnsInBandCount: columnsInBandCount );
						if ( version != _writer.Version )
						{
							this.WriteNewLine(); // For readability.
							version = _writer.Version;
						}
					}

					if ( tableRowSettings != null )
					{
						this.WriteTableRowSettings( tableRowSettings );
						if ( version != _writer.Version )
						{
							this.WriteNewLine(); // For readability.
							version = _writer.Version;
						}
					}

					if ( tableCellSettings != null )
					{
						this.WriteTableCellSettings( tableCellSettings, true, tableCellSettings.Margins != null );
						if ( version != _writer.Version )
						{
							this.WriteNewLine(); // For readability.
							version = _writer.Version;
						}
					}

					if ( paragraphSettings != null )
					{
						this.WriteParagraphSettings( paragraphSettings, ParagraphSettingsArea.Style );
						if ( version != _writer.Version )
						{
							this.WriteNewLine(); // For readability.
							version = _writer.Version;
						}
					}

					if ( characterSettings != null )
					{
						this.WriteCharacterSettings( characterSettings );
						if ( version != _writer.Version )
						{
							this.WriteNewLine(); // For readability.
							version = _writer.Version;
						}
					}

					// Area entries carry only their area tag; the main entry carries the style
					// properties.
					if ( tableArea != null )
						this.WriteTableAreaTag( tableArea );
					else
						this.WriteStyleProperties( style, style.Id != styleIndex.ToString(), nextParagraphStyleId: nextStyleId );

					this.WriteStyleName( style );
				} );
		}

		#endregion // WriteStyle

		#region WriteStyleName

		/// <summary>
		/// Writes the style name, then a comma and the aliases when there are any, ending with ';'.
		/// </summary>
		private void WriteStyleName(RichTextStyleBase style)
		{
			// WriteDestination the style-name.
			this.WriteText( style.Name );

			// WriteDestination any aliases.
			if ( style.Aliases != null )
			{
				this.WriteCharacter( ',', canWriteQuotedHexNumber: true, forceWriteOtherFormatCharacters: true );
				this.WriteText( style.Aliases );
			}

			this.WriteCharacter( ';', canWriteQuotedHexNumber: true, forceWriteOtherFormatCharacters: true );
		}

		#endregion // WriteStyleName

		#region WriteStyleProperties

		/// <summary>
		/// Writes the reference and flag tags of a style. Unknown referenced ids are dropped by
		/// TryWriteStyleReference.
		/// </summary>
		private void WriteStyleProperties(RichTextStyleBase style, bool writeStyleId, String nextParagraphStyleId = null)
		{
			// Write the style information.
			this.TryWriteStyleReference( "sbasedon", style.BasedOn );
			this.TryWriteStyleReference( "snext", nextParagraphStyleId );

			if ( style.AutoRedefine )
				this.WriteTag( "sautoupd" );

			this.TryWriteStyleReference( "slink", style.LinkedStyle );

			if ( style.IsPrimary )
				this.WriteTag( "sqformat" );

			// \spriority is always written; \sunhideused only when true.
			this.WriteTag( "spriority", style.SortPriority );

			if ( style.UnhideWhenUsed )
				this.WriteBooleanTag( "sunhideused", style.UnhideWhenUsed );

			if ( style.IsLocked )
				this.WriteTag( "slocked" );

			this.WriteDisplayMode( style.DisplayMode );

			if ( writeStyleId )
				this.WriteGroup( "IGStyleId", isDestinationIgnorable: true, saveGroupContents: () => this.WriteText( style.Id ) );
		}

		#endregion // WriteStyleProperties

		#region WriteStyleSheet

		/// <summary>
		/// An empty stylesheet is left out rather than written as an empty group.
		/// </summary>
		private void WriteStyleSheet()
		{
			if ( _styles.Count == 0 )
				return;

			this.WriteGroup( "stylesheet", saveGroupContents: () => _styles.ForEach( this.WriteStyle ) );
		} 

		#endregion // WriteStyleSheet

		#region WriteTableAlignment

		/// <summary>
		/// A null alignment writes nothing, leaving the row's alignment to the reader.
		/// </summary>
		private void WriteTableAlignment( TableAlignment? tableAlignment )
		{
			if ( tableAlignment == null )
				return;

			switch ( tableAlignment.Value )
			{
				case TableAlignment.Center:
					this.WriteTag( "trqc" );
					break;
				case TableAlignment.Left:
					this.WriteTag( "trql" );
					break;
				case TableAlignment.Right:
					this.WriteTag( "trqr" );
					break;
			}
		}

		#endregion // WriteTableAlignment

		#region WriteTableAreaTag

		/// <summary>
		/// Maps each conditional area to its control word; the whole table has none and writes
		/// nothing.
		/// </summary>
		private void WriteTableAreaTag( TableArea? tableArea )
		{
			if ( tableArea == null )
				return;

			switch ( tableArea.Value )
			{
				case TableArea.FirstColumn:
					this.WriteTag( "tscfirstcol" );
					break;
				case TableArea.FirstRow:
					this.WriteTag( "tscfirstrow" );
					break;
				case TableArea.LastColumn:
					this.WriteTag( "tsclastcol" );
					break;
				case TableArea.LastRow:
					this.WriteTag( "tsclastrow" );
					break;
				case TableArea.EvenColumnBanding:
					this.WriteTag( "tscbandverteven" );
					break;
				case TableArea.EvenRowBanding:
					this.WriteTag( "tscbandhorzeven" );
					break;
				case TableArea.OddColumnBanding:
					this.WriteTag( "tscbandvertodd" );
					break;
				case TableArea.OddRowBanding:
					this.WriteTag( "tscbandhorzodd" );
					break;
				case TableArea.BottomLeftCell:
					this.WriteTag( "tscswcell" );
					break;
				case TableArea.BottomRightCell:
					this.WriteTag( "tscsecell" );
					break;
				case TableArea.TopLeftCell:
					this.WriteTag( "tscnwcell" );
					break;
				case TableArea.TopRightCell:
					this.WriteTag( "tscnecell" );
					break;
			}
		}

		#endregion // WriteTableAreaTag

		#region WriteTableAreaUsageFlags

		/// <summary>
		/// Flags that are present write their tags, and banding writes its tags when absent.
		/// FirstRow alone gives \tbllkhdrrows, \tbllknorowband and \tbllknocolband.
		/// </summary>
		private void WriteTableAreaUsageFlags(TableAreaSettingsUsageFlags? areaUsageFlags)
		{
			// A missing value means banded rows and columns only, which writes no tags.
			TableAreaSettingsUsageFlags flags = areaUsageFlags ?? ( TableAreaSettingsUsageFlags.BandedRows | TableAreaSettingsUsageFlags.BandedColumns );

			if ( (flags & TableAreaSettingsUsageFlags.FirstRow ) == TableAreaSettingsUsageFlags.FirstRow )
				this.WriteTag( "tbllkhdrrows" );

			if ( ( flags & TableAreaSettingsUsageFlags.LastRow ) == TableAreaSettingsUsageFlags.LastRow )
				this.WriteTag( "tbllklastrow" );

			if ( ( flags & TableAreaSettingsUsageFlags.FirstColumn ) == TableAreaSettingsUsageFlags.FirstColumn )
				this.WriteTag( "tbllkhdrcols" );

			if ( ( flags & TableAreaSettingsUsageFlags.LastColumn ) == TableAreaSettingsUsageFlags.LastColumn )
				this.WriteTag( "tbllklastcol" );

			if ( ( flags & TableAreaSettingsUsageFlags.BandedRows ) != TableAreaSettingsUsageFlags.BandedRows )
				this.WriteTag( "tbllknorowband" );

			if ( ( flags & TableAreaSettingsUsageFlags.BandedColumns ) != TableAreaSettingsUsageFlags.BandedColumns )
				this.WriteTag( "tbllknocolband" );
		}

		#endregion // WriteTableAreaUsageFlags

		#region WriteTableCellBorders

		/// <summary>
		/// Style borders use the \ts family and include the inside borders; cell borders use the
		/// \cl family and have no inside borders.
		/// </summary>
		private void WriteTableCellBorders( TableCellBorderSettings borders, Boolean isStyle )
		{
			if ( borders == null )
				return;

			if ( isStyle )
			{
				this.WriteBorder( "tsbrdrt", borders.Top );
				this.WriteBorder( "tsbrdrl", borders.Start );
				this.WriteBorder( "tsbrdrb", borders.Bottom );
				this.WriteBorder( "tsbrdrr", borders.End );
				this.WriteBorder( "tsbrdrdgr", borders.BottomLeftToTopRight );
				this.WriteBorder( "tsbrdrdgl", borders.BottomRightToTopLeft );
				this.WriteBorder( "tsbrdrh", borders.InsideHorizontal );
				this.WriteBorder( "tsbrdrv", borders.InsideVertical );
			}
			else
			{
				this.WriteBorder( "clbrdrt", borders.Top );
				this.WriteBorder( "clbrdrl", borders.Start );
				this.WriteBorder( "clbrdrb", borders.Bottom );
				this.WriteBorder( "clbrdrr", borders.End );
				this.WriteBorder( "cldgll", borders.BottomLeftToTopRight );
				this.WriteBorder( "cldglu", borders.BottomRightToTopLeft );
			}
		}

		#endregion // WriteTableCellBorders

		#region WriteTableCellDefinition

		/// <summary>
		/// Writes a cell's settings, then \cellx at the cell's right edge, which the row context
		/// advances as each cell is reported.
		/// </summary>
		private void WriteTableCellDefinition( TableCellNode cellNode, TableRowSerializationContext rowSerializationContext )
		{
			// Write the cell information.
			this.WriteTableCellSettings( cellNode.SettingsResolved, false, cellNode.Settings != null && cellNode.Settings.Margins != null );
			int cellPadding;
			// OnCellSerialized must come before \cellx, because it moves NextCellLeftEdge past
			// this cell.
			rowSerializationContext.OnCellSerialized( cellNode, out cellPadding );
			this.WriteTag( "cellx", RtfUtilities.GetTwipsAsInt( rowSerializationContext.NextCellLeftEdge ) );
		} 

		#endregion

		#region WriteTableCellLineFlowDirection

		/// <summary>
		/// Default and left-to-right-top-to-bottom both write \cltxlrtb; a null direction writes
		/// nothing.
		/// </summary>
		private void WriteTableCellLineFlowDirection( LineFlowDirection? flowDirection )
		{
			if ( flowDirection == null )
				return;

			switch ( flowDirection.Value )
			{
				case LineFlowDirection.Default:
				case LineFlowDirection.LeftToRightTopToBottom:
					this.WriteTag( "cltxlrtb" );
					break;
				case LineFlowDirection.LeftToRightTopToBottomVertical:
					this.WriteTag( "cltxlrtbv" );
					break;
				case LineFlowDirection.BottomToTopLeftToRight:
					this.WriteTag( "cltxbtlr" );
					break;
				case LineFlowDirection.RightToLeftTopToBottom:
					this.WriteTag( "cltxtbrl" );
					break;
				case LineFlowDirection.RightToLeftTopToBottomVertical:
					this.WriteTag( "cltxtbrlv" );
					break;
			}
		}

		#endregion // WriteTableCellLineFlowDirection

		#region WriteTableCellMargins

		/// <summary>
		/// Table-level padding uses \trpadd tags and cell-level padding \clpad tags. Each side's
		/// unit tag is written as twips even when that side has no value.
		/// </summary>
		private void WriteTableCellMargins( TableCellMargins cellMargins, Boolean isAtTableLevel )
		{
			if ( cellMargins == null )
				return;

			if ( isAtTableLevel )
			{
				// The second character in these tagnames is the padding type indicator, which is either:
				//		l = left
				//		t = top
				//		r = right
				//		b = bottom
				this.WriteTableExtent( cellMargins.Start, "trpaddl", "trpaddfl", true );
				this.WriteTableExtent( cellMargins.Top, "trpaddt", "trpaddft", true );
				this.WriteTableExtent( cellMargins.End, "trpaddr", "trpaddfr", true );
				this.WriteTableExtent( cellMargins.Bottom, "trpaddb", "trpaddfb", true );
			}
			else
			{
				// The second character in these tagnames is the padding type indicator, which is either:
				//		l = left
				//		t = top
				//		r = right
				//		b = bottom
				this.WriteTableExtent( cellMargins.Start, "clpadl", "clpadfl", true );
				this.WriteTableExtent( cellMargins.Top, "clpadt", "clpadft", true );
				this.WriteTableExtent( cellMargins.End, "clpadr", "clpadfr", true );
				this.WriteTableExtent( cellMargins.Bottom, "clpadb", "clpadfb", true );
			}
		}
		#endregion // WriteTableCellMargins		
		
		#region WriteTableCellSettings		

		/// <summary>
		/// Writes cell-level properties for a cell or a table style. The isStyle flag selects the
		/// shading and border tag families.
		/// </summary>
		private void WriteTableCellSettings( TableCellSettingsBase tableCellSettingsBase, Boolean isStyle, Boolean hasExplicitCellMargins )
		{
			if ( tableCellSettingsBase == null )
				return;

			TableCellSettings tableCellSettings = tableCellSettingsBase as TableCellSettings;

			// If this is a style and we are setting cell margins, we need to expressly state that we are not
			// going to use the default, so pad left, pad top, pad right and pad bottom are set to explicit
			// values below
			bool forceCellMarginDefaults = false;
			// For styles the margins go out as row-level \trpadd tags; for cells, as \clpad tags.
			if ( isStyle )
				forceCellMarginDefaults = true;

			// Write the cell information.
			if ( tableCellSettingsBase.Wrap == false )
				this.WriteTag( "tsnowrap" );

			if ( tableCellSettings != null )
				this.WriteTableCellVerticalMerge( tableCellSettings.VerticalMerge );

			this.WriteTableCellBorders( tableCellSettingsBase.Borders, isStyle );
			this.WriteShading( tableCellSettingsBase.Shading, isStyle
																? ShadingType.TableStyleCell
																: ShadingType.TableCell );

			// Margins are written only when the caller found explicit ones, so inherited values
			// are not repeated for each cell.
			if ( hasExplicitCellMargins )
				this.WriteTableCellMargins( tableCellSettingsBase.Margins, forceCellMarginDefaults );

			this.WriteTableCellVerticalAlignment( tableCellSettingsBase.VerticalAlignment );

			if ( tableCellSettings != null )
			{
				this.WriteTableCellLineFlowDirection( tableCellSettings.FlowDirection );
				this.WriteTableExtent( tableCellSettings.PreferredWidth, "clwWidth", "clftsWidth" );

				if ( tableCellSettings.FitText == true )
					this.WriteTag( "clFitText" );

				if ( tableCellSettings.HideMark == true )
					this.WriteTag( "clhidemark" );
			}
		}

		#endregion

		#region WriteTableCellSpacing

		/// <summary>
		/// One spacing value is written for all four sides, each with a twips unit tag.
		/// </summary>
		private void WriteTableCellSpacing( Extent? cellSpacing )
		{
			// If CellSpacing is null, nothing to do.
			if ( cellSpacing == null )
				return;

			// WriteDestination the cell spacing.
			int cellSpacingTwips = RtfUtilities.GetTwipsAsInt( cellSpacing.Value );
			this.WriteTag( "trspdl", cellSpacingTwips );
			this.WriteTag( "trspdt", cellSpacingTwips );
			this.WriteTag( "trspdb", cellSpacingTwips );
			this.WriteTag( "trspdr", cellSpacingTwips );

			// WriteDestination the cell spacing unit type.
			this.WriteTag( "trspdfl", (int)RtfTableExtentType.Twip );
			this.WriteTag( "trspdft", (int)RtfTableExtentType.Twip );
			this.WriteTag( "trspdfb", (int)RtfTableExtentType.Twip );
			this.WriteTag( "trspdfr", (int)RtfTableExtentType.Twip );
		} 

		#endregion // WriteTableCellSpacing

		#region WriteTableCellVerticalAlignment

		/// <summary>
		/// Writes a cell's vertical alignment; a null value writes nothing.
		/// </summary>
		private void WriteTableCellVerticalAlignment( TableCellVerticalAlignment? cellVerticalAlignment )
		{
			if ( cellVerticalAlignment == null )
				return;

			switch ( cellVerticalAlignment.Value )
			{
				case TableCellVerticalAlignment.Center:
					this.WriteTag( "clvertalc" );
					break;
				case TableCellVerticalAlignment.Top:
				// JustifyCell has no tag of its own and is written as top.
				case TableCellVerticalAlignment.JustifyCell:
					this.WriteTag( "clvertalt" );
					break;
				case TableCellVerticalAlignment.Bottom:
					this.WriteTag( "clvertalb" );
					break;
			}
		}

		#endregion // WriteTableCellVerticalAlignment

		#region WriteTableCellVerticalMerge

		/// <summary>
		/// The first cell of a vertical merge writes \clvmgf and the cells that continue it write
		/// \clvmrg; other values write nothing.
		/// </summary>
		private void WriteTableCellVerticalMerge( TableCellVerticalMerge? verticalMerge )
		{
			if ( verticalMerge == null )
				return;

			switch ( verticalMerge.Value )
			{
				case TableCellVerticalMerge.Start:
					this.WriteTag( "clvmgf" );
					break;
				case TableCellVerticalMerge.Continue:
					this.WriteTag( "clvmrg" );
					break;
			}
		}

		#endregion // WriteTableCellVerticalMerge

		#region WriteTableDefinition

		/// <summary>
		/// Writes a row's definition: table settings, row settings, then one cell definition per
		/// cell child.
		/// </summary>
		private void WriteTableDefinition( TableGrid grid, TableInstanceSettingsBase tableInstanceSettings, string styleId, TableRowNode rowForSettingsAndCellDefinitons, int currentRowIndex, bool isLastRow, bool isTableHeader, ref Extent? tableLeftOffset )
		{
			// Prepare the table grid handler that will be used to calculate the cell dimensions.
			TableNode table = rowForSettingsAndCellDefinitons.Parent as TableNode;

			// A new row context is built for each row, starting from the offset of earlier rows.
			TableRowSerializationContext serializationContext = new TableRowSerializationContext( table, rowForSettingsAndCellDefinitons, tableLeftOffset );
			// The context may compute the left offset; passing it back through ref lets later rows
			// of the same table share it.
			tableLeftOffset = serializationContext.TableLeftOffset;

			// Write the table settings which start the table rows.
			this.WriteTableSettings( tableInstanceSettings, styleId, currentRowIndex: currentRowIndex, isLastRow: isLastRow, isTableHeader: isTableHeader, rowSerializationContext: serializationContext );
			this.WriteTableRowSettings( rowForSettingsAndCellDefinitons.Settings );
			this.WriteNewLine(); // For readability.

			// Write the cell definitions.
			foreach ( NodeBase childNode in rowForSettingsAndCellDefinitons.ChildNodes )
			{
				// Only cell children get a definition; other child nodes are skipped.
				TableCellNode cellNode = childNode as TableCellNode;
				if ( cellNode == null )
					continue;

				this.WriteTableCellDefinition( cellNode, serializationContext );
				this.WriteNewLine(); // For readability. This method will ignore the newline if it is already there.
			}
		}

		#endregion //WriteTableDefinition

		#region WriteTableExtent

		#region 2 params

		/// <summary>
		/// Writes an optional plain extent as twips. With forceWrite, a missing extent still writes
		/// the unit tag as twips, with no value.
		/// </summary>
		private void WriteTableExtent( Extent? extent, String valueTagName, String unitTypeTagName, bool forceWrite = false )
		{
			if ( extent == null )
			{
				// Used by the padding tags, so each side always states its unit.
				if ( forceWrite )
					this.WriteTag( unitTypeTagName, (int)RtfTableExtentType.Twip );
				return;
			}

			this.WriteTableExtentTwips( extent.Value, valueTagName, unitTypeTagName );
		}

		#endregion // 2 params

		#region TableExtent

		/// <summary>
		/// A null table extent writes nothing at all.
		/// </summary>
		private void WriteTableExtent( TableExtent? tableExtent, String valueTagName, String unitTypeTagName )
		{
			if ( tableExtent == null )
				return;

			this.WriteTableExtent( tableExtent.Value, valueTagName, unitTypeTagName );
		}

		/// <summary>
		/// Auto, twips, nil and proportional units each choose a different unit tag value.
		/// </summary>
		private void WriteTableExtent( TableExtent tableExtent, String valueTagName, String unitTypeTagName )
		{
			switch ( tableExtent.UnitType )
			{
				case TableExtentUnitType.Auto:
					this.WriteTag( unitTypeTagName, (int)RtfTableExtentType.Auto );
					break;
				case TableExtentUnitType.Twips:
					this.WriteTableExtentTwips( tableExtent.GetExtent().Value, valueTagName, unitTypeTagName );
					break;
				// Nil writes unit type 0 with no value.
				case TableExtentUnitType.Nil:
					this.WriteTag( unitTypeTagName, 0 );
					break;
				case TableExtentUnitType.Proportional:
					this.WriteTag( unitTypeTagName, (int)RtfTableExtentType.Proportional );

					// From the spec:
					// "The absolute value of the preferred width fifieth-percent of the containing table's width. 
					// A value of 5,000 should be preferred width of 100%, with the direction of the negative 
					// specifying whether the percent width should be overridden by alignment of the row in the 
					// table."
					this.WriteTag( valueTagName, (int)Utilities.MidpointRoundingAwayFromZero( tableExtent.Value * 50 ) );
					break;
			}
		}

		#endregion // TableExtent

		#region WriteTableExtentTwips

		/// <summary>
		/// Writes the twips unit tag before the value tag.
		/// </summary>
		private void WriteTableExtentTwips( Extent tableExtent, String valueTagName, String unitTypeTagName )
		{
			this.WriteTag( unitTypeTagName, (int)RtfTableExtentType.Twip );
			this.WriteTag( valueTagName, RtfUtilities.GetTwipsAsInt( tableExtent ) );
		} 

		#endregion // WriteTableExtentTwips

		#endregion // WriteTableExtent

		#region WriteTableFlowDirection

		/// <summary>
		/// Anything other than left-to-right writes \rtlrow.
		/// </summary>
		private void WriteTableFlowDirection( FlowDirection flowDirection )
		{
			this.WriteTag( flowDirection == FlowDirection.LeftToRight
					? "ltrrow"
					: "rtlrow" );
		}

		#endregion // WriteTableFlowDirection

		#region WriteTableRowHeight

		/// <summary>
		/// Row heights go through WriteQualifiedExtent, so an exact height is written negative.
		/// </summary>
		private void WriteTableRowHeight( TableRowHeight? height )
		{
			if ( height == null )
				return;

			this.WriteQualifiedExtent( "trrh", height.Value.Extent, height.Value.Rule );
		}

		#endregion // WriteTableRowHeight

		#region WriteTableRowSettings

		/// <summary>
		/// Writes row height, alignment, \trkeep when splitting is disallowed, and cell spacing.
		/// </summary>
		private void WriteTableRowSettings( TableRowSettingsBase tableRowSettingsBase )
		{
			if ( tableRowSettingsBase == null )
				return;

			TableRowSettings tableRowSettings = tableRowSettingsBase as TableRowSettings;

			if ( tableRowSettings != null )
				// Write the table settings info.
				this.WriteTableRowHeight( tableRowSettings.Height );

			this.WriteTableAlignment( tableRowSettingsBase.Alignment );

			// \trkeep is written only for an explicit false; null allows splitting.
			if ( tableRowSettingsBase.AllowSplit == false )
				this.WriteTag( "trkeep" );

			this.WriteTableCellSpacing( tableRowSettingsBase.CellSpacing );
		}

		#endregion // WriteTableRowSettings

		#region WriteTableSettings

		/// <summary>
		/// Writes the table-level part of a row definition, starting at \trowd. The casts to
		/// instance settings and TableSettings decide which optional parts exist.
		/// </summary>
		private void WriteTableSettings( TableLevelSettingsBase tableLevelSettings, string styleId = null, int? currentRowIndex = null, bool isLastRow = false, bool isTableHeader = false, bool isStyle = false, int? rowsInBandCount = null, int? columnsInBandCount = null, TableRowSerializationContext rowSerializationContext = null)
		{
			TableInstanceSettingsBase tableInstanceSettings = tableLevelSettings as TableInstanceSettingsBase;

			TableSettings tableSettings = tableLevelSettings as TableSettings;
			FloatingTableSettings floatingSettings = tableSettings == null
														? null
														: tableSettings.FloatingSettings;
			// Left-to-right is assumed unless TableSettings gives a direction.
			FlowDirection flowDirection = FlowDirection.LeftToRight;
			if ( tableSettings != null )
			{
				FlowDirection? tableSettingsFlowDirection = tableSettings.FlowDirection;
				if ( tableSettingsFlowDirection != null )
					flowDirection = tableSettings.FlowDirection.Value;
			}

			// Header definitions repeat the direction tag ahead of \trowd.
			if ( isTableHeader )
				this.WriteTableFlowDirection( flowDirection );

			// Start each table.
			this.WriteTag( "trowd" );

			// WriteDestination the row index and whether it is the last row, if specified.
			if ( currentRowIndex != null )
			{
				// \irowband gets the same index as \irow.
				this.WriteTag( "irow", currentRowIndex.Value );
				this.WriteTag( "irowband", currentRowIndex.Value );
			}

			if ( isLastRow )
				this.WriteTag( "lastrow" );

			this.WriteTableFlowDirection(flowDirection);

			// WriteDestination the style.
			this.TryWriteStyleReference( "ts", styleId );

			// WriteDestination the number of rows to a band, if specified.
			if ( rowsInBandCount != null )
				this.WriteTag( "tscbandsh", rowsInBandCount.Value );

			// WriteDestination the number of columns to a band, if specified.
			if ( columnsInBandCount != null )
				this.WriteTag( "tscbandsv", columnsInBandCount.Value );

			if ( tableLevelSettings != null )
			{
				// WriteDestination the main table information.
				this.WriteTableAlignment( tableLevelSettings.Alignment );

				// WriteDestination the half the normal row gap, if set.
				int? halfRowGap = GetHalfRowGap( tableLevelSettings.CellMargins );
				// \trgaph is written only when GetHalfRowGap finds a start or end margin.
				if ( halfRowGap != null )
					this.WriteTag( "trgaph", halfRowGap.Value );
			}

			// \trleft is the row context's edge before any cell has been reported, which is where
			// the row starts.
			if ( rowSerializationContext != null )
				this.WriteTag( "trleft", RtfUtilities.GetTwipsAsInt( rowSerializationContext.NextCellLeftEdge ) );

			if ( tableLevelSettings != null )
			{
				this.WriteTableCellSpacing( tableLevelSettings.CellSpacing );
				// Table-level shading uses the cell shading tags, or the style variants for
				// styles.
				this.WriteShading( tableLevelSettings.Shading, isStyle
																? ShadingType.TableStyleCell
																: ShadingType.TableCell );

				// WriteDestination the table borders, if any are specified.
				TableBorderSettings borders = tableLevelSettings.Borders;
				if ( borders != null )
				{
					this.WriteBorder( "trbrdrt", borders.Top );
					this.WriteBorder( "trbrdrl", borders.Start );
					this.WriteBorder( "trbrdrb", borders.Bottom );
					this.WriteBorder( "trbrdrr", borders.End );
					this.WriteBorder( "trbrdrh", borders.InsideHorizontal );
					this.WriteBorder( "trbrdrv", borders.InsideVertical );
				}
			}

			this.WriteFloatingTableSettings( floatingSettings );

			if ( tableSettings != null )
				this.WriteTableExtent( tableSettings.PreferredWidth, "trwWidth", "trftsWidth" );

			if ( rowSerializationContext != null )
			{
				this.WriteTableExtent( rowSerializationContext.LeadingEmptyAreaPreferredWidth, "trwWidthB", "trftsWidthB" );
				this.WriteTableExtent( rowSerializationContext.TrailingEmptyAreaPreferredWidth, "trwWidthA", "trftsWidthA" );
			}

			if ( tableInstanceSettings != null )
			{
				// A missing layout counts as AutoFit, written as \trautofit1; a fixed layout
				// writes \trautofit0.
				TableLayout tableLayout = tableInstanceSettings.TableLayout ?? TableLayout.AutoFit;

				// There are two modes that determine the layout algorithm that will be used to
				// split up the column space to fit the data.
				//
				// TblLayout = 0
				//
				// "Cell widths are ignored when the table is laid out. Columns will be set to the 
				// contents' natural size to the extent possible. The table will be set to its 
				// preferred width only if the content is wider."
				//
				// TblLayout = 1
				//
				// "Table properties are honored when laying out the table. Columns widths will then 
				// try to take into account the specified preferred width of each cell."
				this.WriteTag( "trautofit", tableLayout == TableLayout.AutoFit ? 1 : 0 );
			}

			if ( tableLevelSettings != null )
				this.WriteTableCellMargins( tableLevelSettings.CellMargins, true );

			// \tabsnoovrlp is the inverse of AllowOverlap; a null AllowOverlap writes nothing.
			if ( floatingSettings != null )
				this.WriteBooleanTag( "tabsnoovrlp", (tableSettings.FloatingSettings.AllowOverlap == null) ? (bool?)null : !tableSettings.FloatingSettings.AllowOverlap.Value );

			if ( tableInstanceSettings != null )
				this.WriteTableAreaUsageFlags( tableInstanceSettings.AreaUsageFlags );

			if ( tableLevelSettings != null )
				this.WriteTableExtent( tableLevelSettings.TableIndent, "tblind", "tblindtype", false );
		}

		#endregion //WriteTableSettings

		#region WriteTabStop

		/// <summary>
		/// Writes one tab stop: an alignment tag where needed, then the leader, then the position.
		/// Bar tabs use \tb instead of \tx.
		/// </summary>
		private void WriteTabStop( TabStop tabStop )
		{
			int position = RtfUtilities.GetTwipsAsInt( tabStop.Position );

			switch ( tabStop.Alignment )
			{
				// Left tabs have no alignment tag; bar tabs write only the leader and \tb.
				case TabStopAlignment.Bar:
					this.WriteTabStopLeader( tabStop.Leader );
					this.WriteTag( "tb", position );
					break;
				case TabStopAlignment.Center:
					this.WriteTag( "tqc" );
					this.WriteTabStopLeader( tabStop.Leader );
					this.WriteTag( "tx", position );
					break;
				case TabStopAlignment.Decimal:
					this.WriteTag( "tqdec" );
					this.WriteTabStopLeader( tabStop.Leader );
					this.WriteTag( "tx", position );
					break;
				case TabStopAlignment.Left:
					this.WriteTabStopLeader( tabStop.Leader );
					this.WriteTag( "tx", position );
					break;
				case TabStopAlignment.Right:
					this.WriteTag( "tqr" );
					this.WriteTabStopLeader( tabStop.Leader );
					this.WriteTag( "tx", position );
					break;
			}
		}

		#endregion // WriteTabStop

		#region WriteTabStopLeader

		/// <summary>
		/// A leader with no tag of its own writes nothing.
		/// </summary>
		private void WriteTabStopLeader( TabStopLeader leader )
		{
			switch ( leader )
			{
				case TabStopLeader.Dot:
					this.WriteTag( "tldot" );
					break;
				case TabStopLeader.Hyphen:
					this.WriteTag( "tlhyph" );
					break;
				case TabStopLeader.MiddleDot:
					this.WriteTag( "tlmdot" );
					break;
				case TabStopLeader.UnderscoreLine:
					this.WriteTag( "tlul" );
					break;
			}
		}

		#endregion // WriteTabStopLeader

		#region WriteTag

		#region WriteTagName

		/// <summary>
		/// Null tag names are skipped, so callers can pass lookup results that have no tag. The
		/// TagName state makes WriteText put a space before following text.
		/// </summary>
		private void WriteTag(String tagName)
		{
			// Do not write empty tag names.
			if (tagName == null)
				return;

			_writer.Write('\\');
			_writer.Write(tagName);
			_previousCharacterType = RtfCharacterType.TagName;
		}

		#endregion // WriteTagName

		#region WriteTagValue

		/// <summary>
		/// The number follows the name directly, as in \fs24 or \li-360. The TagValue state makes
		/// WriteText add a space only before a digit or a space.
		/// </summary>
		private void WriteTag(String tagName, Int32 tagValue)
		{
			// Do not write empty tag names.
			if (tagName == null)
				return;

			_writer.Write('\\');
			_writer.Write(tagName);
			_writer.Write(tagValue);
			_previousCharacterType = RtfCharacterType.TagValue;
		}

		#endregion // WriteTagValue

		#endregion // WriteTag

		#region WriteText

		#region WithoutForceWrite

		/// <summary>
		/// Writes a whole string in forcing mode, so it always writes every character and never
		/// returns early.
		/// </summary>
		private void WriteText( String text )
		{
			int startIndex = 0;
			this.WriteText( text, ref startIndex, true );
		} 

		#endregion

		#region Main

		/// <summary>
		/// This method returns false if the character should be encoded with double byte chars (some extended ASCII chars)
		/// </summary>
		private bool WriteText( String text, ref int startIndex, bool forceWriteOtherFormatCharacters )
		{
			// Writes from startIndex and, on false, leaves it at the first character not written.
			// The first character of each call is always forced, so a call made after a group
			// restart always makes progress.
			char c;
			if ( text == null )
				return true;

			// Only the first character uses this forced value; later characters follow the
			// caller's flag.
			var forceWriteOtherFormatCharactersToSend = true;
			int length = text.Length;
			for ( ; startIndex < length; startIndex++ )
			{
				// The delimiter is decided per character, because WriteCharacter may have written
				// a control word just before.
				switch ( this._previousCharacterType )
				{
					case RtfCharacterType.TagValue:
						c = text[ startIndex ];

						// After a number, a digit would extend it and a space would be taken as
						// the delimiter, so an extra space is written first. Letters and other
						// characters already end the number.
						if ( c == ' ' ||
							 '0' <= c && c <= '9' )
						{
							_writer.Write( ' ' );
						}
						break;

					// After a control word name, a space is always written, so a following letter
					// is not read as part of the name.
					case RtfCharacterType.TagName:
						_writer.Write( ' ' );
						break;
				}

				// A false return stops here with startIndex on the character that did not fit.
				if ( !this.WriteCharacter(text[startIndex], canWriteQuotedHexNumber: true, forceWriteOtherFormatCharacters: forceWriteOtherFormatCharactersToSend) )
					return false;

				// From the second character on, the caller's forcing choice applies.
				forceWriteOtherFormatCharactersToSend = forceWriteOtherFormatCharacters;
			}

			return true;
		}

        #endregion //Main

        #endregion // WriteText

        #region WriteTextFrameHeight

        /// <summary>
        /// Frame heights go through WriteQualifiedExtent, so an exact height is written negative.
        /// </summary>
        private void WriteTextFrameHeight(TextFrameHeight? height)
		{
			if ( height == null )
				return;

			this.WriteQualifiedExtent( "absh", height.Value.Extent, height.Value.Rule );
		} 

		#endregion // WriteTextFrameHeight

		#region WriteTextFrameSettings

		/// <summary>
		/// Writes a text frame's anchor lock, drop cap, size, alignment, anchors, padding, wrap and
		/// position. Missing anchors default to the page and missing paddings to zero.
		/// </summary>
		private void WriteTextFrameSettings(TextFrameSettings settings)
		{
			if ( settings == null )
				return;

			this.WriteBooleanTag( "abslock", settings.AnchorLock );

			// A missing drop cap counts as none, which writes no drop cap tags.
			TextFrameDropCap dropCapType = settings.DropCap ?? TextFrameDropCap.None;
			int dropCapLineWidth = settings.DropCapLines ?? 3;
			switch ( dropCapType )
			{
				case TextFrameDropCap.Drop:
					this.WriteTag( "dropcapli", dropCapLineWidth );
					this.WriteTag( "dropcapt", 1 );
					break;
				case TextFrameDropCap.Margin:
					this.WriteTag( "dropcapli", dropCapLineWidth );
					this.WriteTag( "dropcapt", 2 );
					break;
			}

			this.WriteTextFrameHeight( settings.Height );

			// Tag lookups that return null for an unset value are skipped by WriteTag.
			this.WriteTag( RtfUtilities.GetTextFrameHorizontalAlignmentTagName( settings.HorizontalAlignment ) );
			this.WriteTag( RtfUtilities.GetTextFrameAnchorTagName( settings.HorizontalAnchor ?? TextFrameAnchor.Page, true ) );

			this.WriteTag( RtfUtilities.GetTextFrameVerticalAlignmentTagName( settings.VerticalAlignment ) );
			this.WriteTag( RtfUtilities.GetTextFrameAnchorTagName( settings.VerticalAnchor ?? TextFrameAnchor.Page, false ) );

			// Missing padding counts as zero; the horizontal padding goes into both \dxfrtext and
			// \dfrmtxtx.
			int horizontalPadding = RtfUtilities.GetTwipsAsInt( settings.HorizontalPadding ?? new Extent( 0, ExtentUnitType.Twip ) );
			this.WriteTag( "dxfrtext", horizontalPadding );
			this.WriteTag( "dfrmtxtx", horizontalPadding );

			int verticalPadding = RtfUtilities.GetTwipsAsInt( settings.VerticalPadding ?? new Extent( 0, ExtentUnitType.Twip ) );
			this.WriteTag( "dfrmtxty", verticalPadding );

			// The width is written only when set.
			if ( settings.Width != null )
				this.WriteTag( "absw", RtfUtilities.GetTwipsAsInt( settings.Width.Value ) );

			this.WriteTag( RtfUtilities.GetTextFrameWrapTagName( settings.Wrap ) );

			// Negative positions use the \posneg tags and keep the negative value.
			if ( settings.X != null )
			{
				int posx = RtfUtilities.GetTwipsAsInt( settings.X.Value );
				if ( posx < 0 )
					WriteTag( "posnegx", posx );
				else
					this.WriteTag( "posx", posx );
			}

			if ( settings.Y != null )
			{
				var posy = RtfUtilities.GetTwipsAsInt( settings.Y.Value );
				if ( posy < 0 )
					WriteTag( "posnegy", posy );
				else
					this.WriteTag( "posy", posy );
			}

			this.WriteNewLine(); // For readability.
		}

		#endregion // WriteTextFrameSettings

		#region WriteThemeData

		/// <summary>
		/// Serializes the document theme into memory and writes it hex-encoded in the ignorable
		/// themedata destination.
		/// </summary>
		private void WriteThemeData()
		{
			this.WriteGroup( "themedata", isDestinationIgnorable: true, saveGroupContents: () =>
				{
					using ( MemoryStream stream = new MemoryStream() )
					{
						// The theme part is saved synchronously, so the stream is complete before
						// it is rewound and read.
						using ( RtfThemeDataDocumentManager manager = new RtfThemeDataDocumentManager( _rootNode, stream, false, null ) )
							WorkItemScheduler.Synchronous().Execute( manager.Save() );

						stream.Flush();
						// The stream is rewound before reading, so hex encoding starts at the
						// first byte.
						stream.Position = 0;

						this.WriteHexEncodedByteArray( stream );
					}
				} );
		} 

		#endregion // WriteThemeData

		#region WriteToggleProperty

		/// <summary>
		/// True writes the bare tag, false writes tag0, and null writes nothing.
		/// </summary>
		private void WriteToggleProperty( string tagName, bool? toggleValue )
		{
			if ( toggleValue == null )
				return;

			if ( toggleValue.Value )
				this.WriteTag( tagName );
			else
				this.WriteTag( tagName, 0 );
		}

		#endregion //WriteToggleProperty

		#region WriteVerticalSpacing

		/// <summary>
		/// LinePercent wins over Extent: a value of 2 gives 480 in the twips tag and 2 in the line
		/// tag, the product truncated toward zero. Without either, nothing is written.
		/// </summary>
		private void WriteVerticalSpacing( ParagraphVerticalSpacing? verticalSpacing, String twipsTagName, String linePercentTagName )
		{
			if ( verticalSpacing == null )
				return;

			ParagraphVerticalSpacing spacing = verticalSpacing.Value;
			if ( spacing.LinePercent != null )
			{
				// The cast truncates toward zero, so 1.25 lines gives 300 and 0.999 gives 239.
				int twips = (int)( 240 * spacing.LinePercent.Value );
				this.WriteTag( twipsTagName, twips );
				this.WriteTag( linePercentTagName, spacing.LinePercent.Value );
			}
			else if ( spacing.Extent != null )
			{
				this.WriteTag( twipsTagName, RtfUtilities.GetTwipsAsInt( spacing.Extent.Value ) );
			}
		}

		#endregion // WriteVerticalSpacing

	#endregion // Methods

	#region Nested Types

		#region FontCharSetInfo

		/// <summary>
		/// Fonts and code pages of one formatting context. It is immutable, so groups can share an
		/// instance and replacing it is how their state changes.
		/// </summary>
		private class FontCharSetInfo
		{
			public readonly int CodePageForAscii;

			public readonly int CodePageForComplexScript;

			public readonly int CodePageForEastAsia;

			public readonly int CodePageForHighAnsi;

			public readonly FontSettings FontSettings;

			public FontCharSetInfo( FontSettings fontSettings, int codePageForAscii, int codePageForComplexScript, int codePageForEastAsia, int codePageForHighAnsi )
			{
				this.CodePageForAscii = codePageForAscii;
				this.CodePageForComplexScript = codePageForComplexScript;
				this.CodePageForEastAsia = codePageForEastAsia;
				this.CodePageForHighAnsi = codePageForHighAnsi;
				this.FontSettings = fontSettings;
			}
		}

		#endregion // FontCharSetInfo

		#region FontTableEntry

		/// <summary>
		/// One font table row: a font name or theme slot, its font info and one character set, with
		/// the \f index written for it.
		/// </summary>
		private struct FontTableEntry
		{
			public readonly int CharSet;

			public readonly int FontIndex;

			public readonly ExtendedFontInfo FontInfo;

			public readonly string Name;

			public readonly RtfThemeFontType ThemeType;

			public FontTableEntry( string name, RtfThemeFontType themeType, ExtendedFontInfo fontInfo, int charSet, int fontIndex )
			{
				this.CharSet = charSet;
				this.FontIndex = fontIndex;
				this.FontInfo = fontInfo;
				this.Name = name;
				this.ThemeType = themeType;
			}
		}

		#endregion // FontTableEntry

		#region GroupInfo

		/// <summary>
		/// Per-group formatting state. As a struct, each push copies it, which is what lets
		/// WriteGroupEnd restore the outer state by popping.
		/// </summary>
		private struct GroupInfo
		{
			public CharacterType CharacterFormatType;

			public CharacterSettings CharacterSettings;

			public FontCharSetInfo FontCharSetInfo;

			public Int32 UnicodeSkipCount;
		}

        #endregion //GroupInfo

        #region FontCodePagePair

        /// <summary>
        /// Key of the font index lookup: a font name or an RTF theme slot, combined with a code
        /// page.
        /// </summary>
        private struct FontCodePagePair
		{
			#region Member Variables

			public readonly int CodePage;
			public readonly string Name;
			public readonly RtfThemeFontType ThemeType;

			#endregion Member Variables

			#region Constructor

			public FontCodePagePair( string name, int codePage )
			{
				this.CodePage = codePage;
				this.Name = name;
				this.ThemeType = RtfThemeFontType.None;
			}

			public FontCodePagePair( RtfThemeFontType themeType, int codePage )
			{
				this.CodePage = codePage;
				this.Name = null;
				this.ThemeType = themeType;
			}

			#endregion Constructor

			#region Base Class Overrides

			#region Equals

			/// <summary>
			/// Keys are equal only when code page, name and slot all match; named keys have slot
			/// None and theme keys a null name, so the two kinds never collide.
			/// </summary>
			public override bool Equals( object obj )
			{
				FontCodePagePair? pair = obj as FontCodePagePair?;
				if ( pair == null )
					return false;

				return this.CodePage == pair.Value.CodePage && this.Name == pair.Value.Name && this.ThemeType == pair.Value.ThemeType;
			}

			#endregion // Equals

			#region GetHashCode

			/// <summary>
			/// Named keys hash the name, while theme keys shift the slot into the upper bits; the
			/// code page is XORed into both.
			/// </summary>
			public override int GetHashCode()
			{
				if ( this.Name != null )
					return this.Name.GetHashCode() ^ this.CodePage;

				return ( (int)this.ThemeType ).GetHashCode() << 16 ^ this.CodePage;
			}

			#endregion // GetHashCode

			#region ToString

			public override string ToString()
			{
				if ( this.Name != null )
					return string.Format( "{0} ({1})", this.Name, this.CodePage );

				return string.Format( "{0}: {1} ({2})", this.ThemeType, this.Name, this.CodePage );
			}

			#endregion // ToString

			#endregion // Base Class Overrides

			#region Create

			/// <summary>
			/// Named fonts key by name, theme fonts by the RTF slot for the script. A theme with no
			/// slot falls back to the script's default font, which is either a name or a MinorLatin
			/// theme with a slot, so the recursion stops after one step.
			/// </summary>
			public static FontCodePagePair Create( RichTextFont font, CharacterType characterType, int codePage )
			{
				if ( font.Name != null )
					return new FontCodePagePair( font.Name, codePage );

				// The slot depends on the script, so one theme font gives different keys for ASCII
				// and East Asian text.
				RtfThemeFontType themeType = GetRtfThemeFontType( font.ThemeType, characterType );
				if ( themeType == RtfThemeFontType.None )
					return FontCodePagePair.Create( GetDefaultFont( characterType ), characterType, codePage );

				return new FontCodePagePair( themeType, codePage );
			}

			#endregion // Create
		}

		#endregion // FontCodePagePair

		#region ParagraphSettingsArea

		/// <summary>
		/// Codes representing the various types of areas in the document that can have paragraph settings.
		/// </summary>
		private enum ParagraphSettingsArea : byte
		{
			/// <summary>
			/// The paragraph is part of the normal document in the paragraphs area at the top semantic level.
			/// </summary>
			Paragraph = 0,

			/// <summary>
			/// The paragraph settings are part of the document defaults.
			/// </summary>
			DocumentDefaults = 1,

			/// <summary>
			/// The paragraph settings are at the style level.
			/// </summary>
			Style = 2,

			/// <summary>
			/// The paragraph settings are at the list level.
			/// </summary>
			ListLevelDefinition = 3,
		}

		#endregion // ParagraphSettingsArea

		#region RtfCharacterType

		/// <summary>
		/// Flags that describe the most recently processed RTF character or group.
		/// </summary>
		[Flags]
		private enum RtfCharacterType : byte
		{
			/// <summary>
			/// The last group or character did not fall into one of the specified categories.
			/// </summary>
			Other = 0x01,

			/// <summary>
			/// The last character was a newline character.
			/// </summary>
			NewLine = 0x02,

			/// <summary>
			/// The last group or character was part of a tag value.
			/// </summary>
			TagValue = 0x04,

			/// <summary>
			/// The last group or character was part of a tag name.
			/// </summary>
			TagName = 0x08,

			/// <summary>
			/// The last group or character was part of either a tag value or a tag name.
			/// </summary>
			TagValueOrName = TagValue | TagName,
		}

		#endregion // RtfCharacterType

		#region ShadingType

		/// <summary>
		/// The kinds of elements whose shading can be written.
		/// </summary>
		private enum ShadingType : byte
		{
			/// <summary>
			/// Each value selects one row in the GetShading tag name lookups; the Raw and style
			/// variants use their own control words.
			/// </summary>
			Character = 0,
			Paragraph = 1,
			TableCell = 2,
			TableCellRaw = 3,
			TableStyleCell = 4,
		}

		#endregion // ShadingType

		#region SaveVisitor

		/// <summary>
		/// Walks the document tree and writes the body. Table nesting, row index, left offset and
		/// table style are kept as state, which VisitTableNode saves on stacks and restores on
		/// exit.
		/// </summary>
		private class SaveVisitor : NodeTreeWalker
		{
		#region Member Variables

			private RunNode _currentRun;
			private int _currentRowIndex;
			private Extent? _currentTableLeftOffset;
			private int _currentTableNestingLevel;
			private String _currentTableStyle;
			/// <summary>
			/// Built lazily, only when a field occurs outside any run.
			/// </summary>
			private readonly Lazy<ParagraphNode> _paragraphWithFieldRun = new Lazy<ParagraphNode>( GetParagraphWithFieldRun );
			/// <summary>
			/// These stacks hold the outer table's values while a nested table is written.
			/// </summary>
			private readonly Stack<Int32> _rowIndexStack;
			private readonly RtfSerializer _serializer;
			private readonly Stack<Extent?> _tableLeftOffsetStack;
			private readonly Stack<String> _tableStyleStack;
			private readonly StringBuilder _textNodeBuffer;

		#endregion // Member Variables

		#region Constructor

			public SaveVisitor( RtfSerializer serializer )
			{
				_rowIndexStack = new Stack<Int32>();
				_serializer = serializer;
				_tableLeftOffsetStack = new Stack<Extent?>();
				_tableStyleStack = new Stack<String>();
				_textNodeBuffer = new StringBuilder();
			}

		#endregion // Constructor

		#region Methods

			/// <summary>
			/// Builds a paragraph whose single run uses the default theme font for every script,
			/// giving WriteField run settings when no run is current.
			/// </summary>
			private static ParagraphNode GetParagraphWithFieldRun()
			{
				ParagraphNode paragraphNode = new ParagraphNode();
				paragraphNode.ChildNodes = new NodeCollection
				{
					new RunNode
					{
						Settings = new CharacterSettings
						{
							FontSettings = new FontSettings
							{
								Ascii = DefaultAsciiFont,
								ComplexScript = DefaultAsciiFont,
								EastAsia = DefaultAsciiFont,
								HighAnsi = DefaultAsciiFont,
							},
						},
					},
				};
				return paragraphNode;
			}

			/// <summary>
			/// Finishes a nested table inside a parent cell. It writes a paragraph, closes the
			/// parent cell when the table is the cell's last child, and for a top-level parent
			/// writes the parent row's definition again.
			/// </summary>
			private void ReWriteParentTableSettings(TableNode nestedTable)
			{
				// The parent table needs to be rewritten down the row settings 
				// becuase row can be split up into multiple rows
				// This will be done after we close the nested table and cell
				NodeBase parentNode = nestedTable.Parent;

				// We need to write a paragraph because different from Word UI
				this._serializer.WriteParagraphSettings( null, ParagraphSettingsArea.Paragraph, this._currentTableNestingLevel );

				// Without a parent only the paragraph above is written.
				if ( parentNode == null )
					return;

				// If nested table is the last in the sequence, we can write the previous table settings,
				bool isLastChild = parentNode.ChildNodes[ parentNode.ChildNodes.Count - 1 ] == nestedTable;

				// If nested table is not the last child of the parent, we cant do that yet, we need at least on more nested table definition
				if ( !isLastChild )
					return;

				// Only the last child of a cell closes that cell.
				this._serializer.WriteRun( null, null, null, () => this.WriteCloseOfCurrentCell( parentNode ) );

				// If it is not the top level table, continue up
				if ( this._currentTableNestingLevel != 1 )
					return;

				// The nesting counter has already been decremented, so 1 here means the parent
				// table is top-level.
				TableRowNode parentRow = parentNode.Parent as TableRowNode;
				if ( parentRow == null )
					return;

				TableNode rootTable = parentRow.Parent as TableNode;
				if ( rootTable == null )
					return;

				// Tells the repeated definition whether the parent row is the root table's last
				// row.
				bool isLastRow = parentRow == rootTable.ChildNodes[ rootTable.ChildNodes.Count - 1 ];

				// The header flag is passed as true for this repeated definition, so it also
				// writes the direction tag before \trowd.
				this._serializer.WriteTableDefinition( rootTable.Grid, parentRow.TableSettingsResolved, this._currentTableStyle, parentRow, this._currentRowIndex, isLastRow, true, ref this._currentTableLeftOffset );
			}

			/// <summary>
			/// Writes the cell id, then \cell at the top level or \nestcell inside nested tables,
			/// followed there by a nonesttables group with \par.
			/// </summary>
			private void WriteCloseOfCurrentCell(NodeBase cellNode)
			{
				this._serializer.WriteNodeId("IGTableCellNodeId", cellNode.Id);

				if (this._currentTableNestingLevel > 1)
				{
					// If we are in nested table, nestcell should be used
					this._serializer.WriteTag("nestcell");
					// Nested cells usually write empty paragraphs
					this._serializer.WriteGroup("nonesttables", () => this._serializer.WriteTag("par"));
				}
				else
					this._serializer.WriteTag("cell");
			}

			/// <summary>
			/// Writes a field group with instructions in the ignorable fldinst and the cached
			/// content from the callback in fldrslt.
			/// </summary>
			private void WriteField( Field field, Action writeCachedContentCallback )
			{
				this._serializer.WriteGroup( "field", () =>
					{
						this._serializer.WriteGroup( "fldinst", isDestinationIgnorable: true, saveGroupContents: () =>
							{
								// First we must make sure that we have a RunNode, otherwise
								// Microsoft Word won't load the image except the first time
								bool runCreated = false;
								// Without a current run, the lazily built run supplies default
								// fonts; it is cleared again after use.
								if ( this._currentRun == null )
								{
									_currentRun = (RunNode)this._paragraphWithFieldRun.Value.ChildNodes[ 0 ];
									runCreated = true;
								}

								// After that we can write the field instruction (image details)
								this._serializer.WriteRun(
									characterSettings: this._currentRun.SettingsResolved,
									styleId: this._currentRun.StyleId,
									nodeId: null,
									saveRunContents: () => this.WriteTextNodeHelper( null, field.FieldInstructions ) );

								// We created the temporary run, and its reference is no longer needed
								if ( runCreated )
									_currentRun = null;
							} );
						// The cached result is written after the instructions, within the same
						// field group.
						this._serializer.WriteGroup( "fldrslt", () => writeCachedContentCallback() );
					} );
			}

			/// <summary>
			/// Writes the listtext group that shows a list item's number: a reset, the indicator
			/// settings, the indicator text, then the suffix.
			/// </summary>
			private void WriteListTextGroup( ParagraphNode node )
			{
				this._serializer.WriteGroup( "listtext", () =>
					{
						RichTextListItemInfo listItemInfo = node.ListItemInfoResolved;

						String stListText = listItemInfo.Indicator as String;
						// The first character of the indicator picks the script of the number's
						// font; an empty or missing indicator uses the default sample.
						char stListNumberChar = string.IsNullOrEmpty( stListText ) ? DefaultSampleCharacter : stListText[ 0 ];

						this._serializer.WriteTag( "pard" );
						this._serializer.WriteTag( "plain" );

						this._serializer.WriteCharacterSettings( listItemInfo.IndicatorSettingsResolved, sampleCharacter: stListNumberChar );
						this._serializer.WriteText( stListText );

						// The suffix defaults to a tab when the level leaves it unset, which
						// matches WriteNumberSuffix.
						switch ( listItemInfo.LevelDefinition.NumberSuffix ?? NumberSuffix.Tab )
						{
							case NumberSuffix.Tab:
								this._serializer.WriteTag( "tab" );
								break;

							case NumberSuffix.Space:
								this._serializer.WriteText( " " );
								break;

							case NumberSuffix.Nothing:
								break;
						}
					} );
			}

			/// <summary>
			/// Flushes buffered text into the current run group. Each time WriteText cannot fit a
			/// character, it closes the group, opens a new one with settings recomputed for that
			/// character, and continues from where it stopped.
			/// </summary>
			private void WriteRawTextFromBuffer(TextNode textNode)
			{
				// If there's no buffered text, there's nothing to write
				if ( this._textNodeBuffer.Length == 0 )
					return;

				// Get the und reset the contents of the text node buffer
				string textToWrite = this._textNodeBuffer.ToString();
				// The buffer is cleared before writing, so a text node starts with an empty
				// buffer.
				this._textNodeBuffer.Clear();

				var textIndex = 0;
				// Write the contents of the node to the RTF file
				while ( !this._serializer.WriteText( textToWrite, ref textIndex, false ) )
				{
					// The node id is written before each group closes, so every piece of a split
					// text node carries the id.
					if ( textNode != null )
						this._serializer.WriteNodeId( "IGTextNodeId", textNode.Id );  
					// Closing restores the outer state; the new group then starts from the run's
					// enclosing settings.
					this._serializer.WriteGroupEnd();  // Close the current run group
					this._serializer.WriteGroupStart(); // and start a new one for the remaining text

					// The new group gets a run header only when a run is current; the header uses
					// the next character as its sample.
					if ( this._currentRun != null && textIndex < textToWrite.Length )
					{
						this._serializer.WriteRunHeader(
							characterSettings: this._currentRun.SettingsResolved,
							styleId: this._currentRun.StyleId,
							nodeId: this._currentRun.Id,
							sampleCharacter: textToWrite[ textIndex ] );
					}
				}

				if ( textNode != null )
					this._serializer.WriteNodeId( "IGTextNodeId", textNode.Id );
			}

			/// <summary>
			/// Buffers text and writes runs of tabs as \tab tags, flushing the buffer before them
			/// so tabs keep their place in the text.
			/// </summary>
			private void WriteTextNodeHelper(TextNode node, String text)
			{
				int textLength = text.Length;
				for ( int i = 0; i < textLength; i++ )
				{
					char c = text[ i ];
					if ( c == '\t' )
					{
						// If we encounter a tab, we first write the buffer
						// so the previous text is the run subtext matches the
						// properties of the run. Otherwise the following text
						// would be styled as the previous one, because the tab "\" has been written
						this.WriteRawTextFromBuffer( node );

						// Write the tab and any other tabs, if any exist.
						while ( i < textLength && text[ i ] == '\t' )
						{
							this._serializer.WriteTag( "tab" );
							i++;
						}
						// i is left on the last tab, because the for loop increments it again.
						i--;
					}
					else
						this._textNodeBuffer.Append( c );
				}

				// Any buffered data that wasn't handled above should be written to the rtf file
				this.WriteRawTextFromBuffer(node);
			}

		#endregion // Methods

		#region Base Class Overrides

			/// <summary>
			/// Writes the body id, then the body content.
			/// </summary>
			public override void VisitBodyNode(DocumentBodyNode node)
			{
				this._serializer.WriteNodeId("IGBodyNodeId", node.Id);

				this.VisitChildren(node);
			}

			/// <summary>
			/// Writes a node id and a column, page or line break.
			/// </summary>
			public override void VisitBreakNode(BreakNode node)
			{
				this._serializer.WriteNodeId("IGBreakNodeId", node.Id);

				// Write the break type.
				switch ( node.BreakType )
				{
					case LineBreakType.Column:
						this._serializer.WriteTag( "column" );
						break;
					case LineBreakType.Page:
						this._serializer.WriteTag( "page" );
						break;
					case LineBreakType.Line:
						LineBreakClearMode breakClearMode = node.BreakClearMode;

						// \lbr is written only when the clear mode is not normal, before \line.
						if ( breakClearMode != LineBreakClearMode.Normal )
							this._serializer.WriteTag( "lbr", RtfUtilities.ToLbrValue( breakClearMode ) );

						this._serializer.WriteTag( "line" );
						break;
				}
			}

			public override void VisitCellNode(TableCellNode node)
			{
				this.VisitChildren( node );
			}

			/// <summary>
			/// Hyperlinks become fields whose cached result holds the link's visited children.
			/// </summary>
			public override void VisitHyperlinkNode(HyperlinkNode node)
			{
				// WriteDestination a field to write the hyperlink.
				HyperlinkField field = RtfSerializer.CreateHyperlinkField( node );
				this.WriteField( field, () =>
					{
						this._serializer.WriteNodeId( "IGHyperlinkNodeId", node.Id );
						this.VisitChildren( node );
					} );
			}

			/// <summary>
			/// Images with a URI become an INCLUDEPICTURE field with the picture as its cached
			/// result; images without one are written directly.
			/// </summary>
			public override void VisitImageNode(ImageNode node)
			{
				// Both calls resolve the image the same way, so the URI and the data agree.
				string imageUri = SerializationUtilities.GetImageUriToSerialize( node, removeLocalImagesAsSuch: true, resolveTransform: true );
				if ( imageUri != null )
				{
					// WriteDestination a field to write the image uri.
					IncludePictureField field = RtfSerializer.CreateIncludePictureField( imageUri, SerializationUtilities.GetImageToSerialize( node, removeLocalImagesAsSuch: true, resolveTransform: true ) == null );
					// The cached picture is wrapped in a run that uses the current run's settings
					// and style.
					this.WriteField( field, () => this._serializer.WriteRun( this._currentRun.SettingsResolved, this._currentRun.StyleId, null, () => this._serializer.WritePicture( node ) ) );
				}
				else
				{
					// Without a URI, only the embedded picture is written.
					this._serializer.WritePicture( node );
				}
			}

			/// <summary>
			/// Writes list text, paragraph settings, the list indicator's settings, the children
			/// and the id, then the paragraph mark.
			/// </summary>
			public override void VisitParagraphNode(ParagraphNode node)
			{
				// The list text is written first so the itap value gets written after the list information.
				if ( node.IsListItemResolved )
					this.WriteListTextGroup( node );

				// Determined before writing, for the end-of-cell check below.
				bool isTableCell = node.Parent is TableCellNode;

				// Always write paragraph mark that marks the end of the previous paragraph
				bool isParagraphMarkSelected = SerializationUtilities.IsParagraphMarkSelected( node );
				// The paragraph-mark flag also serves as saveListInfo, so list tags are written
				// only for paragraphs whose mark is selected.
				this._serializer.WriteParagraphSettings(
					node.SettingsResolved,
					ParagraphSettingsArea.Paragraph,
					_currentTableNestingLevel,
					node.StyleId,
					_currentTableStyle,
					isParagraphMarkSelected );

				// WriteDestination the list item indicator if any.
				if ( node.IsListItemResolved )
					this._serializer.WriteCharacterSettings( node.ListItemInfoResolved.IndicatorSettingsResolved, sampleCharacter: DefaultSampleCharacter );

				this._serializer.WriteNewLine(); // For readability.

				// WriteDestination the contents of the paragraph.
				this.VisitChildren( node );

				// WriteDestination the id of the paragraph.
				this._serializer.WriteNodeId( "IGParagraphNodeId", node.Id );

				if ( isParagraphMarkSelected )
				{
					NodeBase parentNode = node.Parent;
					// The last paragraph of a cell closes the cell in place of \par.
					bool isEndOfTableCell = isTableCell && parentNode.ChildNodes[ parentNode.ChildNodes.Count - 1 ] == node;

					// The mark is its own run with the paragraph mark settings, so its formatting
					// does not leak into the next paragraph.
					this._serializer.WriteRun( node.ParagraphMarkSettingsResolved, null, null, () =>
						{
							if ( isEndOfTableCell )
								this.WriteCloseOfCurrentCell( parentNode );
							else
								this._serializer.WriteTag( "par" );
						} );
				}
			}

			/// <summary>
			/// Writes the root id, then all top-level content.
			/// </summary>
			public override void VisitRootNode(DocumentRootNode node)
			{
				this._serializer.WriteNodeId("IGRootNodeId", node.Id);
				this.VisitChildren(node);
			}

			/// <summary>
			/// Writes a row's cells first, then its definition: \row for top-level rows, or an
			/// ignorable nesttableprops group ending in \nestrow for nested rows.
			/// </summary>
			public override void VisitRowNode(TableRowNode node)
			{
				// The row index is incremented in finally, so it advances even if writing throws.
				try
				{
					// Always write default paragraph settings for row (since:
					// When we split a table into several rows or tables, 
					// the changed row-level formatting can stay applied and may result 
					// in what appears to be lost formatting.
					this._serializer.WriteParagraphSettings( null, ParagraphSettingsArea.Paragraph, this._currentTableNestingLevel );

					// Visit cell contents and nested tables
					this.VisitChildren( node );

					// Write the table information.
					this._serializer.WriteGroup( () =>
						{
							// A row without a table parent gets an empty grid and no style.
							TableNode table = node.Parent as TableNode;

							TableGrid grid;
							string styleId = null;
							bool isLastRow = false;

							if ( table != null )
							{
								grid = table.Grid;
								styleId = table.StyleId;
								isLastRow = table.ChildNodes[ table.ChildNodes.Count - 1 ] == node;
							}
							else
								grid = new TableGrid();

							// Hidden rows toggle \v inside the definition group.
							if ( node.Settings != null )
								this._serializer.WriteToggleProperty( "v", node.Settings.Hidden );

							// Top-level rows write their definition and \row directly; nested rows
							// wrap them in nesttableprops followed by a nonesttables \par.
							if ( this._currentTableNestingLevel == 1 )
							{
								// We're in the primary table. Write the table definitions.
								this._serializer.WriteTableDefinition( grid, node.TableSettingsResolved, styleId, node, this._currentRowIndex, isLastRow, false, ref _currentTableLeftOffset );
								this._serializer.WriteNodeId( "IGTableRowNodeId", node.Id );
								this._serializer.WriteTag( "row" );
								return;
							}

							// We're in a nested table. Write the nested table definitions.
							this._serializer.WriteGroup( "nesttableprops", isDestinationIgnorable: true, saveGroupContents: () =>
								{
									this._serializer.WriteTableDefinition( grid, node.TableSettingsResolved, styleId, node, this._currentRowIndex, isLastRow, false, ref _currentTableLeftOffset );

									if ( isLastRow )
										// WriteDestination the table id.
										this._serializer.WriteNodeId( "IGTableNodeId", node.Id );

									// WriteDestination the table row id.
									this._serializer.WriteNodeId( "IGTableRowNodeId", node.Id );

									this._serializer.WriteTag( "nestrow" );
								} );

							// The nested table row is followed by a \nonesttables group holding a \par for readers that do not support nested tables.
							this._serializer.WriteGroup( "nonesttables", () => this._serializer.WriteTag( "par" ) );
						} );
				}
				finally
				{
					// Make sure we're incrementing this
					this._currentRowIndex++;
				}
			}

			/// <summary>
			/// Writes a run group whose character settings are chosen for the first character of
			/// its first non-empty text node.
			/// </summary>
			public override void VisitRunNode(RunNode node)
			{
				_currentRun = node;
				// The sample character picks the run's script, and so the font selected with \f.
				TextNode firstNonEmptyTextNode = node.ChildNodes.OfType<TextNode>().Where( t => string.IsNullOrEmpty( t.Text ) == false ).FirstOrDefault();
				char sampleCharacter = DefaultSampleCharacter;
				if ( firstNonEmptyTextNode != null )
					sampleCharacter = firstNonEmptyTextNode.Text[ 0 ];

				this._serializer.WriteRun(
					characterSettings: node.SettingsResolved,
					styleId: node.StyleId,
					nodeId: node.Id,
					saveRunContents: () => this.VisitChildren( node ),
					sampleCharacter: sampleCharacter );

				// Cleared after the run, so later fields outside any run fall back to the built-in
				// run.
				_currentRun = null;
			}

			/// <summary>
			/// Writes a table. The outer table's state is saved here and restored in finally, so a
			/// nested table counts its rows from 0 and the outer table then resumes its own count.
			/// </summary>
			public override void VisitTableNode(TableNode node)
			{
				// Pushed before the counters change, so the pops in finally restore the outer
				// values exactly.
				this._rowIndexStack.Push(this._currentRowIndex);
				this._tableLeftOffsetStack.Push(this._currentTableLeftOffset);
				this._tableStyleStack.Push(this._currentTableStyle);

				this._currentRowIndex = 0;
				this._currentTableStyle = node.StyleId;
				this._currentTableNestingLevel++;
				// Depth is counted after the increment, so a top-level table is at 1.
				bool isNestedTable = this._currentTableNestingLevel > 1;
				try
				{
					TableRowNode firstChildRow = null;
					if ( node.ChildNodes.Count != 0 )
						firstChildRow = node.ChildNodes[ 0 ] as TableRowNode;

					TableSettings tableSettings = node.Settings;
					// The first row's resolved settings take the place of the table's own settings
					// when there is a row.
					if ( firstChildRow != null )
						tableSettings = firstChildRow.TableSettingsResolved;

					// A single-row table marks its first row as the last row.
					bool isLastRow = node.ChildNodes.Count == 1;
					// Only top-level tables write the first row's definition up front; nested
					// tables rely on VisitRowNode and ReWriteParentTableSettings.
					if ( isNestedTable == false )
					{
						// WriteDestination the tables settings.
						this._serializer.WriteTableDefinition( node.Grid, tableSettings, this._currentTableStyle, firstChildRow, this._currentRowIndex, isLastRow, true, ref this._currentTableLeftOffset );

						// WriteDestination the table id.
						this._serializer.WriteNodeId( "IGTableNodeId", node.Id );
					}

					// Rows are visited inside try, so the state is restored even on an exception.
					this.VisitChildren( node );
				}
				finally
				{
					this._currentRowIndex = this._rowIndexStack.Pop();
					this._currentTableLeftOffset = this._tableLeftOffsetStack.Pop();
					this._currentTableStyle = _tableStyleStack.Pop();
					this._currentTableNestingLevel--;
				}

				// Runs after the state is restored, so ReWriteParentTableSettings sees the parent
				// table's values.
				if ( isNestedTable )
				{
					// nested table must be terminated with \nesttables, paragrapf and aggregated when parent table specify settings
					ReWriteParentTableSettings( node );
				}
			}

			/// <summary>
			/// Writes a text node's text; null text writes nothing and the node id is skipped.
			/// </summary>
			public override void VisitTextNode(TextNode node)
			{
				String text = node.Text;
				if ( text == null )
					return;

				// Escape the text.
				this.WriteTextNodeHelper(node, text);
			}

		#endregion // Base Class Overrides
		}

		#endregion // SaveVisitor

		#region TableGenerationVisitor

		/// <summary>
		/// A subclass of the <see cref="NodeTreeWalker"/> visitor
		/// that is used to walk a document tree and populate the
		/// fonts and color tables in an RTF document.
		/// </summary>
		private class TableGenerationVisitor : NodeTreeWalker
		{
		#region Member Variables

			/// <summary>
			/// Serializer whose tables are filled; the visitor only calls PopulateTables and writes
			/// no output.
			/// </summary>
			private readonly RtfSerializer _serializer;

		#endregion // Member Variables

		#region Constructor

			/// <summary>
			/// Used once per Save, from GenerateTables.
			/// </summary>
			public TableGenerationVisitor( RtfSerializer serializer )
			{
				_serializer = serializer;
			}

		#endregion // Constructor

		#region Base Class Overrides

			/// <summary>
			/// Registers cell settings, then visits the cell's content.
			/// </summary>
			public override void VisitCellNode( TableCellNode node )
			{
				// The cast selects the TableCellSettingsBase overload.
				this._serializer.PopulateTables( (TableCellSettingsBase)node.Settings );
				base.VisitCellNode( node );
			}

			/// <summary>
			/// Registers paragraph mark, paragraph and list indicator settings, then visits the
			/// children.
			/// </summary>
			public override void VisitParagraphNode( ParagraphNode node )
			{
				// Mark settings are registered as they are stored, unlike the paragraph settings
				// that follow.
				this._serializer.PopulateTables( node.MarkSettings );
				this._serializer.PopulateTables( node.SettingsResolved );
				if ( node.IsListItemResolved )
					this._serializer.PopulateTables( node.ListItemInfoResolved.IndicatorSettingsResolved );
				base.VisitParagraphNode( node );
			}

			/// <summary>
			/// Only the row's table-settings exceptions are registered here; the cells are reached
			/// through the base visit.
			/// </summary>
			public override void VisitRowNode( TableRowNode node )
			{
				// The cast selects the TableLevelSettingsBase overload.
				this._serializer.PopulateTables( (TableLevelSettingsBase)node.TableSettingsExceptions );
				base.VisitRowNode( node );
			}

			/// <summary>
			/// Resolved run settings are registered, so inherited colors and fonts also get table
			/// entries.
			/// </summary>
			public override void VisitRunNode( RunNode node )
			{
				this._serializer.PopulateTables( node.SettingsResolved );
				base.VisitRunNode( node );
			}

			/// <summary>
			/// Registers the table's own settings before its rows.
			/// </summary>
			public override void VisitTableNode( TableNode node )
			{
				this._serializer.PopulateTables( node.Settings );
				base.VisitTableNode( node );
			}

		#endregion // Base Class Overrides
		}

		#endregion // TableGenerationVisitor

		#region TextWriterHelper

		/// <summary>
		/// Thin wrapper that forwards writes and counts them, so the serializer can detect whether
		/// anything was written.
		/// </summary>
		private class TextWriterHelper
		{
			#region Member Variables

			/// <summary>
			/// The wrapped writer, owned by the caller and only flushed here.
			/// </summary>
			private readonly TextWriter _writer;

			#endregion Member Variables

			#region Constructor

			public TextWriterHelper( TextWriter writer )
			{
				this._writer = writer;
			}

			#endregion Constructor

			#region Methods

			#region Flush

			/// <summary>
			/// Flushes the wrapped writer; Dispose calls it when serialization ends.
			/// </summary>
			public void Flush()
			{
				_writer.Flush();
			}

			#endregion Flush

			#region Write

			/// <summary>
			/// Version grows by one per call, whatever the length, so only changes to it matter,
			/// not its value.
			/// </summary>
			public void Write( int value )
			{
				this._writer.Write( value );
				this.Version++;
			}

			/// <summary>
			/// A single char also counts as one write.
			/// </summary>
			public void Write( char value )
			{
				this._writer.Write( value );
				this.Version++;
			}

			/// <summary>
			/// A string also counts as one write, even when it is empty.
			/// </summary>
			public void Write( String text )
			{
				this._writer.Write( text );
				this.Version++;
			}

			#endregion Write

			#endregion Methods

			#region Properties

			#region Public

			#region Version

			/// <summary>
			/// Gets a value that will be different if any writes to this text writer are performed.
			/// </summary>
			public int Version { get; private set; }

			#endregion Version

			#endregion Public

			#endregion Properties
		}

		#endregion TextWriterHelper
	#endregion // Nested Types
	}
}
