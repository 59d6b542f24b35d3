/*
 * Supplies the rich-text serializers with shared helpers. It sorts each character into an ASCII,
 * high-ANSI, East Asian or complex-script bucket and looks up RTF family, pitch and character-set
 * data for a font name. It gathers list and template wrappers, widens the set of style ids a save
 * must keep, chooses whether an image node's URI or its embedded data is written, and converts
 * between one signed tint value and separate tint/shade bytes. The font table is built once, at
 * class initialization: a fixed list is added first, then faces reported by native GDI enumeration
 * are merged in, so GetExtendedFontInfo sees both. The many *Allocated extensions create a missing
 * settings object, store it on its owner and return it, so callers can fill it in place.
 */
using System;
using Synetors.Documents.RichText;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Collections;
using System.Diagnostics;

using System.Windows;

using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using Itenso.Rtf;



namespace Synetors.Documents.RichText.Serialization
{
    /// <summary>
    /// Static, so every member is a process-wide helper. Its shared state lives in static fields
    /// set up by field initializers the first time the class is used: the font table (whose
    /// construction can call into native font enumeration), the East Asian range list, the lazily
    /// built letterlike range and the writable DefaultEncoding.
    /// </summary>
    internal static class SerializationUtilities
    {
        #region Constants

        /// <summary>
        /// Style id applied as a character style on Hyperlink nodes.
        /// </summary>
        public const string HYPERLINK_STYLE = "Hyperlink";

        /// <summary>
        /// Style id applied as a paragraph style on list paragraphs.
        /// </summary>
        public const string LIST_PARAGRAPH_STYLE = "ListParagraph";

        #endregion // Constants

        #region Temp For JFont

        /// <summary>
        /// Public so other serializer code can share the name. It is also the key
        /// PrePopulateFontInfoMappings uses for a Roman, variable-pitch entry, so changing this
        /// string moves that entry to a different key.
        /// </summary>
        public const string DefualtFontName = "Times New Roman";
        /// <summary>
        /// Also the key of a DontCare, variable-pitch entry in the font table. The '@'-prefixed
        /// form of the same name is a separate key there, because lookups match names exactly.
        /// </summary>
        public const string DefualtEastAsianThemeFontName = "SimSun";
        #endregion // Temp For JFont

        #region Constants

        /// <summary>
        /// The charset value for a font that is explicitly using the Symbol character set.
        /// </summary>
        public const int SymbolCharSet = 2;

        /// <summary>
        /// Custom attribute name for storing the "had capitalized text" state of a node. The value must be a valid Bool.
        /// </summary>
        public const string HadCapitalizedTextCustomAttributeName = "IG_HadCapitalizedText";

        /// <summary>
        /// Custom attribute name for storing the "has multiple selections" state of the root node. The value must be a valid Bool.
        /// </summary>
        public const string HasMultipleSelectionsCustomAttributeName = "IG_HasMultipleSelections";

        /// <summary>
        /// Custom attribute name for storing the "should be highlighted unsupported" state of a node. The value must be a valid Bool.
        /// </summary>
        public const string HighlightAsUnsupportedCustomAttributeName = "HighlightAsUnsupported";

        /// <summary>
        /// Custom attribute name for storing whether a root node is a clone of the original document for clipboard purposes.
        /// </summary>
        public const string IsClipboardRootNodeCloneCustomAttributeName = "IsClipboardRootNodeClone";

        /// <summary>
        /// Custom attribute name for storing the "is unsupported" state of a node. The value must be a valid Bool.
        /// </summary>
        public const string IsUnsupportedCustomAttributeName = "IG_IsUnsupported";

        /// <summary>
        /// Custom attribute name for storing whether a document was loaded from plain text. The value must be a valid Bool.
        /// </summary>
        public const string LoadedFromPlainTextAttributeName = "IG_LoadedFromPlainText";

        /// <summary>
        /// Custom attribute name for storing the "paragraph mark is unselected" state of a node. The value must be a valid Bool.
        /// </summary>
        public const string ParagraphMarkUnselectedCustomAttributeName = "IG_ParagraphMarkUnselected";

        /// <summary>
        /// Custom attribute name for storing the text following the list indicator for a list paragraph. The value must be valid, unescaped text.
        /// </summary>
        public const string PrecedingListIndicatorTextCustomAttributeName = "IG_PrecedingListIndicatorText";

        #endregion // Constants

        #region Fields

        /// <summary>
        /// Public, static and writable: any code that reassigns it changes the encoding for every
        /// later user in the process. Encoding.Default is the system ANSI code page on .NET
        /// Framework and UTF-8 on .NET Core and later.
        /// </summary>
        public static Encoding DefaultEncoding = Encoding.Default;

        #endregion // Fields

        #region Methods

        #region BinarySearchCharacterRanges

        /// <summary>
        /// Applies a binary search. When the specified character is not found, returns the bitwise complement of the index of the first element with a higher lower range.
        /// </summary>
        public static int BinarySearchCharacterRanges<C>( char c, IList<C> list, Func<C, CharacterRange> rangeGetter )
        {
            // Searches the inclusive index window [lo, hi]. The list must be sorted by range with
            // no overlaps, because on a miss only End decides which half to discard. An empty list
            // makes hi -1, skips the loop and returns ~0, which is -1.
            int lo = 0;
            int hi = list.Count - 1; // we'll probably be called more often when we do match than if we don't
            while ( lo <= hi )
            {
                // Written as lo + (hi - lo) / 2 rather than (lo + hi) / 2 so the sum cannot
                // overflow int, and the midpoint always stays within [lo, hi].
                int index = lo + ( hi - lo ) / 2;

                // rangeGetter lets the same search run over any element type that carries a
                // CharacterRange. GetCharacterType passes the identity r => r over a plain
                // List<CharacterRange>.
                var range = rangeGetter( list[index] );

                if ( range.Contains( c ) )
                    return index;

                // A range wholly below c sends the search right. Otherwise, since Contains already
                // failed, c lies below this range and the search goes left. Trace with ranges
                // [0x41-0x5A, 0x61-0x7A] and c = 0x5F: index 0 ends at 0x5A < 0x5F, so lo = 1.
                // Index 1 misses and ends above c, so hi = 0, and the loop stops with lo = 1.
                if ( range.End < c )
                    lo = index + 1;
                else
                    hi = index - 1;
            }
            // On a miss lo is the index of the first range lying above c, so the complement is
            // always negative and ~result recovers the insertion point. In the trace above this
            // returns ~1 = -2. Callers that need only membership, as GetCharacterType does, test
            // result >= 0.
            return ~lo;
        }

        #endregion // BinarySearchCharacterRanges

        #region CreateEmptyRootNode

        /// <summary>
        /// Creates a root node with the original structure (with one paragraph in the body).
        /// </summary>
        /// <returns>A new root node with a body node containing a paragraph.</returns>
        public static DocumentRootNode CreateEmptyRootNode()
        {
            // Each call builds a new tree, so callers may change it freely. The nested collection
            // initializers rely on NodeCollection accepting Add.
            return new DocumentRootNode()
            {
                ChildNodes = new NodeCollection()
                {
                    new DocumentBodyNode() {
                          // The body gets exactly one ParagraphNode with no settings or content,
                          // rather than being left empty.
                          ChildNodes = new NodeCollection()
                          {
                              new ParagraphNode()
                          }
                    }
                }
            };
        }

        #endregion // CreateEmptyRootNode

        #region DebugVerifyNotNull

        /// <summary>
        /// Verifies that a given object instance is not null.
        /// </summary>
        /// <typeparam name="T">The type of the instance.</typeparam>
        /// <param name="instance">The instance itself that is to be checked.</param>
        [Conditional( "DEBUG" )]
        public static void DebugVerifyNotNull<T>( [ValidatedNotNull] T instance ) where T : class
        {
            // Because of Conditional("DEBUG"), the compiler removes every call to this method from
            // builds without DEBUG defined, and that includes evaluating its argument. The check
            // therefore never runs in release builds and no behavior may depend on it.
            Debug.Assert( instance != null );
        }

        #region ValidatedNotNullAttribute Class
        /// <summary>
        /// Marker attribute with no members, placed on DebugVerifyNotNull's parameter so that
        /// null-analysis tools looking for an attribute of this name treat the argument as checked.
        /// It is private, and no code here reads it.
        /// </summary>
        private sealed class ValidatedNotNullAttribute : Attribute { }
        #endregion ValidatedNotNullAttribute Class

        #endregion // DebugVerifyNotNull

        #region GetCharacterType

        /// <summary>
        /// Overload for runs whose formatting is known, where character settings can override the
        /// per-character rules. For example, 'A' normally classifies as Ascii but comes back as
        /// ComplexScript when the settings have RightToLeft == true. A null characterSettings falls
        /// through to the plain classification.
        /// </summary>
        public static CharacterType GetCharacterType( char c, CharacterSettings characterSettings )
        {
            // Checked first so that the settings win even over the ASCII rule.
            if ( ShouldForceComplexScript( characterSettings ) )
                return CharacterType.ComplexScript;

            return GetCharacterType( c );
        }

        /// <summary>
        /// Classifies one UTF-16 code unit, testing in this order: ASCII, the Letterlike Symbols
        /// block, an explicit list of code points, three whole blocks, then the East Asian range
        /// table, with ComplexScript as the catch-all. Worked cases: 'A' (0x41) is Ascii, 'é'
        /// (0xE9) HighAnsi, 'Ж' (0x416) HighAnsi, '中' (0x4E2D) EastAsian through the 0x4E00-0x9FCC
        /// range, and an Arabic letter such as 0x627 ComplexScript.
        /// </summary>
        public static CharacterType GetCharacterType( char c )
        {
            // Every code unit below 128 is Ascii, whatever the later rules say.
            if ( c < 128 )
                return CharacterType.Ascii;

            // Tested before the switch so that the whole U+2100-U+214F block, for example the
            // trade mark sign U+2122, is HighAnsi even though none of it appears in the case list.
            if ( IsLetterlikeSymbol( c ) )
                return CharacterType.HighAnsi;

            // All cases below share the one return at the end of the group: each listed code point
            // above Latin-1 is HighAnsi, for example the euro sign 0x20AC or the en dash 0x2013.
            // An unlisted neighbor such as 0x2015 falls past the later block tests and ends as
            // ComplexScript.
            switch ( (int)c )
            {
                // Latin Extended-A, but we just map them onto Ansi cp1252
                case 0x0152: // LATIN CAPITAL LIGATURE OE
                case 0x0153: // LATIN SMALL LIGATURE OE
                case 0x0160: // LATIN CAPITAL LETTER S WITH CARON
                case 0x0161: // LATIN SMALL LETTER S WITH CARON
                case 0x0178: // LATIN CAPITAL LETTER Y WITH DIAERESIS
                case 0x017d: // LATIN CAPITAL LETTER Z WITH CARON
                case 0x017e: // LATIN SMALL LETTER Z WITH CARON
            // Latin Extended-B, just a weird character
                case 0x0192: // LATIN SMALL LETTER F WITH HOOK
            // modifier letters in cp1252
                case 0x02c6: // MODIFIER LETTER CIRCUMFLEX ACCENT
                case 0x02dc: // SMALL TILDE
            // general punctutation in cp1252
                case 0x2013: // EN DASH
                case 0x2014: // EM DASH
                case 0x2018: // LEFT SINGLE QUOTATION MARK
                case 0x2019: // RIGHT SINGLE QUOTATION MARK  
                case 0x201a: // SINGLE LOW-9 QUOTATION MARK
                case 0x201c: // LEFT DOUBLE QUOTATION MARK
                case 0x201d: // RIGHT DOUBLE QUOTATION MARK
                case 0x201e: // DOUBLE LOW-9 QUOTATION MARK
                case 0x2020: // DAGGER
                case 0x2022: // BULLET
                case 0x2026: // HORIZONTAL ELLIPSIS
                case 0x2030: // PER MILLE SIGN
                case 0x2039: // SINGLE LEFT-POINTING ANGLE QUOTATION MARK
                case 0x203a: // SINGLE RIGHT-POINTING ANGLE QUOTATION MARK
            // more currency in cp1252
                case 0x20ac: // EURO SIGN
                    return CharacterType.HighAnsi;
            }

            // cp1252 is mostly latin-1
            if ( 0x80 <= c && c <= 0xff )
                return CharacterType.HighAnsi;

            // ... but the symbols in Cyrillic unicode block claim to be eastern asian for some reason
            if ( 0x0400 <= c && c <= 0x04ff )
                return CharacterType.HighAnsi;

            // but the symbols in Private Use Area unicode block do not
            if ( 0xf020 <= c && c <= 0xf0ff )
                return CharacterType.HighAnsi;

            // Runs the binary search over _eastAsianCharacterRanges; any non-negative index means
            // c is inside one of them. Characters are classified one code unit at a time, so each
            // half of a surrogate pair (0xD800-0xDFFF) lies outside every range here and ends as
            // ComplexScript.
            if ( BinarySearchCharacterRanges( c, _eastAsianCharacterRanges, r => r ) >= 0 )
                return CharacterType.EastAsian;

            // unicode block names roughly drive these ranges - lots of scripts we don't support explicitly
            return CharacterType.ComplexScript;
        }

        /// <summary>
        /// Inclusive ranges searched by BinarySearchCharacterRanges, so an entry added here must
        /// keep the list in ascending, non-overlapping order for the search to find it. The list is
        /// shared by all callers and is only read after initialization.
        /// </summary>
        private static List<CharacterRange> _eastAsianCharacterRanges = new List<CharacterRange>
        {
            new CharacterRange( '\u1100', '\u11ff' ), // hangul jamo
            new CharacterRange( '\u2e80', '\u2ef3' ), // cjk radicals supp
            new CharacterRange( '\u2f00', '\u2fd5' ), // kangxi radicals
            new CharacterRange( '\u2ff0', '\u3003' ), // ideographic description characters
            new CharacterRange( '\u3041', '\u309f' ), // hiragana
            new CharacterRange( '\u30a0', '\u30ff' ), // katakana
            new CharacterRange( '\u3105', '\u312d' ), // bopomofo
            new CharacterRange( '\u3131', '\u318e' ), // hangul compatibility jamo
            new CharacterRange( '\u3190', '\u319f' ), // kanbun
            new CharacterRange( '\u31a0', '\u31ba' ), // bopomofo extended
            new CharacterRange( '\u31c0', '\u31e3' ), // cjk strokes
            new CharacterRange( '\u31f0', '\u31ff' ), // katakana phonetic extenstions
            new CharacterRange( '\u3400', '\u4db5' ), // cjk extension a
            new CharacterRange( '\u4e00', '\u9fcc' ), // cjk
            new CharacterRange( '\ua000', '\ua48c' ), // yi syllables
            new CharacterRange( '\ua4d0', '\ua4ff' ), // lisu
            new CharacterRange( '\ua490', '\ua4c6' ), // yi radicals
            new CharacterRange( '\ua960', '\ua97c' ), // hangul jamo extended-a
            new CharacterRange( '\uac00', '\ud7a3' ), // hangul syllables
            new CharacterRange( '\ud7b0', '\ud7fb' ), // hangul jamo extended-b
            new CharacterRange( '\uf900', '\ufad9' ), // cjk compatibility ideographs
            new CharacterRange( '\uff01', '\uffee' ), // halfwidth and fullwidth forms
        };

        /// <summary>
        /// Builds the U+2100-U+214F range the first time it is needed and keeps it in
        /// _letterlikeCharRange. Later calls only test containment.
        /// </summary>
        private static bool IsLetterlikeSymbol( char c )
        {
            if ( !_letterlikeCharRange.HasValue )
                _letterlikeCharRange = new CharacterRange( '\u2100', '\u214f' );
            return _letterlikeCharRange.Value.Contains( c );
        }

        /// <summary>
        /// Null until IsLetterlikeSymbol first runs. The field holds a nullable struct, so HasValue
        /// is what marks it as built.
        /// </summary>
        private static CharacterRange? _letterlikeCharRange = null;

        #endregion // GetCharacterType

        #region GetDefaultFont

        /// <summary>
        /// Picks one font from a FontSettings. The slot named by Hint wins when it is set;
        /// otherwise the first set slot in the order Ascii, HighAnsi, EastAsia, ComplexScript is
        /// used. Example: Hint = EastAsia with EastAsia null and only HighAnsi set returns
        /// HighAnsi. Returns null for null settings or when all four slots are empty.
        /// </summary>
        public static RichTextFont? GetDefaultFont( FontSettings settings )
        {
            if ( settings == null )
                return null;

            // Only the ComplexScript and EastAsia hints are special-cased. Any other hint goes
            // straight to the fallback chain, which returns Ascii whenever that slot is set.
            switch ( settings.Hint )
            {
                // With this hint and a ComplexScript font present, that font wins even over a set
                // Ascii slot. With the slot empty, break drops to the fallback chain.
                case FontUsageHint.ComplexScript:
                    if ( settings.ComplexScript != null )
                        return settings.ComplexScript;
                    break;
                case FontUsageHint.EastAsia:
                    if ( settings.EastAsia != null )
                        return settings.EastAsia;
                    break;
            }

            return settings.Ascii ?? settings.HighAnsi ?? settings.EastAsia ?? settings.ComplexScript;
        }

        #endregion // GetDefaultFont

        #region GetEnumValues

        /// <summary>
        /// Lists the values of T by reflecting over its public static fields and keeping the
        /// literal ones, which for an enum are exactly its declared members. The query is deferred,
        /// so reflection reruns on every enumeration, and members that share a value appear once
        /// per name.
        /// </summary>
        internal static IEnumerable<T> GetEnumValues<T>()
            where T : struct
        {
            // The Static flag excludes an enum's instance field that holds the underlying value,
            // so only the named members are read.
            return typeof( T ).GetFields( System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public )
                .Where( f => f.IsLiteral )
                .Select( f => (T)f.GetValue( null ) );
        }

        #endregion // GetEnumValues

        #region GetExtendedFontInfo

        /// <summary>
        /// Built once by this static initializer and afterwards only read by GetExtendedFontInfo.
        /// Keys use the dictionary's default case-sensitive comparison, so a name that differs only
        /// in letter case from a stored key finds nothing. An exception escaping
        /// PopulateFontInfoMappings would surface as a TypeInitializationException on first use of
        /// the class.
        /// </summary>
        private static Dictionary<string, ExtendedFontInfo> _fontInfoMappings = PopulateFontInfoMappings();
        // ReSharper disable InconsistentNaming

        private static readonly ExtendedFontInfo _defaultExtendedFontInfo = new ExtendedFontInfo(
            FontFamilyInternal.DontCare,
            RtfFontPitch.Default, 0 );

        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Gets the extended font info for the font. First checks the real font name. If no mapping was found
        /// for that name, it uses the safe font name, if it is different from the real font name.
        /// </summary>
        /// <param name="fontName">Font name to search for.</param>
        /// <param name="getDefaultFontInfo">True if the default font info should be returned when no matching font was found.</param>
        /// <returns>The extended font info found. Null, if no corresponding font info was found for the font family.</returns>
        public static ExtendedFontInfo GetExtendedFontInfo( string fontName, bool getDefaultFontInfo = false )
        {
            // A null name skips both lookups and goes straight to the default-or-null choice at
            // the end.
            if ( fontName != null )
            {
                ExtendedFontInfo result;
                // first search the real font name
                if ( _fontInfoMappings.TryGetValue( fontName, out result ) )
                    return result;

                // then look for a replacement
                var safeName = GetSafeFontName( fontName );
                // GetSafeFontName returns the name itself when it is already ASCII-only, so this
                // second lookup differs from the first only for names with non-ASCII characters.
                // An example is a localized family name whose FontFamily also lists an ASCII name
                // present in the table.
                if ( _fontInfoMappings.TryGetValue( safeName, out result ) )
                    return result;
            }

            // A non-null result is the object stored in the table, or the one shared
            // _defaultExtendedFontInfo, not a copy. Callers that change it therefore change what
            // every later lookup returns. The default has DontCare family, Default pitch and
            // character set 0.
            return getDefaultFontInfo ? _defaultExtendedFontInfo : null;
        }

        /// <summary>
        /// Builds the table in two stages, fixed entries first, then whatever native enumeration
        /// adds. The order matters: the enumeration callback only adds a character set to a name
        /// that already exists, so a fixed entry keeps its family and pitch while gaining any extra
        /// character sets the system reports.
        /// </summary>
        private static Dictionary<string, ExtendedFontInfo> PopulateFontInfoMappings()
        {
            var fontInfoMappings = new Dictionary<string, ExtendedFontInfo>();

            // "prepopulate" font infos of special fonts, that cannot correctly be read out on non-Windows OS
            PrePopulateFontInfoMappings( fontInfoMappings );

            // Only the native stage is guarded. If it throws, the table keeps the fixed entries
            // plus any names added before the failure. The fixed stage runs outside the try, so a
            // duplicate key there would make Dictionary.Add throw out of the static initializer.
            try
            {
                PopulateFontInfoMappingsUnsafe( fontInfoMappings );
            }
            catch
            {
                // unable to populate font info mappings!
            }

            return fontInfoMappings;
        }

        /// <summary>
        /// Each entry maps a face name to its family, its pitch and one or more character-set
        /// values of the same kind the enumeration callback reads from lfCharSet. Names are unique
        /// keys: adding a name a second time throws. '@'-prefixed names are keys separate from
        /// their unprefixed forms.
        /// </summary>
        private static void PrePopulateFontInfoMappings( Dictionary<string, ExtendedFontInfo> fontInfoMappings )
        {
            // The '@'-prefixed block, the form GDI uses for the vertical-writing variants of
            // faces, repeats the family, pitch and character sets given to the matching unprefixed
            // names further down. A lookup must include the prefix to hit these entries.
            fontInfoMappings.Add( "@Arial Unicode MS", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238 ) );
            fontInfoMappings.Add( "@Batang", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@BatangChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@DengXian", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "@DFKai-SB", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 136 ) );
            fontInfoMappings.Add( "@Dotum", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@DotumChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@FangSong", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "@Gulim", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@GulimChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@Gungsuh", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@GungsuhChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGGothicE", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGGothicM", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "@HGGyoshotai", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "@HGKyokashotai", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "@HGMaruGothicMPRO", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGMinchoB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "@HGMinchoE", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGPGothicE", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGPGothicM", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGPGyoshotai", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGPKyokashotai", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGPMinchoB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGPMinchoE", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGPSoeiKakugothicUB", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGPSoeiKakupoptai", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGPSoeiPresenceEB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGSeikaishotaiPRO", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGSGothicE", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGSGothicM", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGSGyoshotai", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGSKyokashotai", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGSMinchoB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@HGSMinchoE", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGSoeiKakugothicUB", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGSoeiKakupoptai", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGSoeiPresenceEB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "@HGSSoeiKakugothicUB", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGSSoeiKakupoptai", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@HGSSoeiPresenceEB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "@KaiTi", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "@Malgun Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 186, 204 ) );
            fontInfoMappings.Add( "@Meiryo", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@Meiryo UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@Microsoft JhengHei", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161 ) );
            fontInfoMappings.Add( "@Microsoft JhengHei UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161 ) );
            fontInfoMappings.Add( "@Microsoft MHei", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@Microsoft NeoGothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@Microsoft YaHei", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238 ) );
            fontInfoMappings.Add( "@Microsoft YaHei UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238 ) );
            fontInfoMappings.Add( "@MingLiU", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 136 ) );
            fontInfoMappings.Add( "@MingLiU_HKSCS", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "@MingLiU_HKSCS-ExtB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "@MingLiU-ExtB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "@MS Gothic", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@MS Mincho", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@MS PGothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@MS PMincho", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@MS UI Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "@NSimSun", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "@PMingLiU", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "@PMingLiU-ExtB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "@SimHei", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "@SimSun", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 134 ) );
            fontInfoMappings.Add( "@SimSun-ExtB", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "@Yu Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 204 ) );

            // Unprefixed entries in roughly alphabetical order, which has no effect on lookups.
            // Most start with character set 0 and add further values for faces covering more
            // scripts. A few give a single value other than 0.
            fontInfoMappings.Add( "Agency FB", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Aharoni", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 177 ) );
            fontInfoMappings.Add( "Aldhabi", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 178 ) );
            fontInfoMappings.Add( "Algerian", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Andalus", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 178 ) );
            fontInfoMappings.Add( "Andy", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Angsana New", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "AngsanaUPC", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Aparajita", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Arabic Typesetting", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 162, 178, 186, 238 ) );
            fontInfoMappings.Add( "Arial", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "Arial Black", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Arial Narrow", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Arial Rounded MT Bold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Arial Unicode MS", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238 ) );
            fontInfoMappings.Add( "Arimo", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 186, 204, 238 ) );
            fontInfoMappings.Add( "Baskerville Old Face", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Batang", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "BatangChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Bauhaus 93", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Bell MT", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Berlin Sans FB", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Berlin Sans FB Demi", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Bernard MT Condensed", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Blackadder ITC", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Bodoni MT", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Bodoni MT Black", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Bodoni MT Condensed", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Bodoni MT Poster Compressed", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 162 ) );
            fontInfoMappings.Add( "Book Antiqua", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Bookman Old Style", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            // Like the other entries whose only character-set value is 2, this matches
            // SymbolCharSet.
            fontInfoMappings.Add( "Bookshelf Symbol 7", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "Bradley Hand ITC", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Britannic Bold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Broadway", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Browallia New", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "BrowalliaUPC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Brush Script MT", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Buxton Sketch", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Calibri", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Calibri Light", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Californian FB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Calisto MT", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Cambria", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Cambria Math", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Candara", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Castellar", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Centaur", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Century", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Century Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Century Schoolbook", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Chiller", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Colonna MT", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Comic Sans MS", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Consolas", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Constantia", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Cooper Black", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Copperplate Gothic Bold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Copperplate Gothic Light", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Corbel", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Cordia New", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "CordiaUPC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Courier", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0 ) );
            fontInfoMappings.Add( "Courier New", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "Curlz MT", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "DaunPenh", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "David", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177 ) );
            fontInfoMappings.Add( "DejaVu Sans", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "DejaVu Sans Condensed", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "DejaVu Sans Light", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "DejaVu Sans Mono", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 163, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "DejaVu Serif", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "DejaVu Serif Condensed", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "DengXian", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "DFKai-SB", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 136 ) );
            fontInfoMappings.Add( "DilleniaUPC", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "DokChampa", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Dotum", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "DotumChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Ebrima", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 186, 238 ) );
            fontInfoMappings.Add( "Edwardian Script ITC", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Elephant", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Engravers MT", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Eras Bold ITC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Eras Demi ITC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Eras Light ITC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Eras Medium ITC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Estrangelo Edessa", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "EucrosiaUPC", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Euphemia", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "FangSong", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "Felix Titling", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Fixedsys", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0 ) );
            fontInfoMappings.Add( "Footlight MT Light", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Forte", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Franklin Gothic Book", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Franklin Gothic Demi", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Franklin Gothic Demi Cond", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Franklin Gothic Heavy", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Franklin Gothic Medium", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Franklin Gothic Medium Cond", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "FrankRuehl", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177 ) );
            fontInfoMappings.Add( "FreesiaUPC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Freestyle Script", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "French Script MT", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Gabriola", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Gadugi", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Garamond", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Gautami", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Gentium Basic", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 238 ) );
            fontInfoMappings.Add( "Gentium Book Basic", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 238 ) );
            fontInfoMappings.Add( "Georgia", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Gigi", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Gill Sans MT", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Gill Sans MT Condensed", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Gill Sans MT Ext Condensed Bold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Gill Sans Ultra Bold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Gill Sans Ultra Bold Condensed", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Gisha", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 177 ) );
            fontInfoMappings.Add( "Gloucester MT Extra Condensed", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Goudy Old Style", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Goudy Stout", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Gulim", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "GulimChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Gungsuh", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "GungsuhChe", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Haettenschweiler", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Harlow Solid Italic", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Harrington", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "HGGothicE", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGGothicM", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "HGGyoshotai", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "HGKyokashotai", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "HGMaruGothicMPRO", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGMinchoB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "HGMinchoE", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGPGothicE", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGPGothicM", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGPGyoshotai", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGPKyokashotai", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGPMinchoB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGPMinchoE", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGPSoeiKakugothicUB", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGPSoeiKakupoptai", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGPSoeiPresenceEB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGSeikaishotaiPRO", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGSGothicE", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGSGothicM", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGSGyoshotai", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGSKyokashotai", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGSMinchoB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "HGSMinchoE", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGSoeiKakugothicUB", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGSoeiKakupoptai", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGSoeiPresenceEB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128 ) );
            fontInfoMappings.Add( "HGSSoeiKakugothicUB", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGSSoeiKakupoptai", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "HGSSoeiPresenceEB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 128 ) );
            fontInfoMappings.Add( "High Tower Text", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Impact", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Imprint MT Shadow", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Informal Roman", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "IrisUPC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Iskoola Pota", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "JasmineUPC", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Jing Jing", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Jokerman", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Juice ITC", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "KaiTi", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "Kalinga", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Kartika", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Khmer UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "KodchiangUPC", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Kokila", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Kootenay", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Kristen ITC", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Kunstler Script", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Lao UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Latha", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Leelawadee", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Levenim MT", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 177 ) );
            fontInfoMappings.Add( "LilyUPC", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222 ) );
            fontInfoMappings.Add( "Lindsey", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Lucida Bright", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Lucida Calligraphy", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Lucida Console", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 204, 238 ) );
            fontInfoMappings.Add( "Lucida Fax", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Lucida Handwriting", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Lucida Sans", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Lucida Sans Typewriter", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0 ) );
            fontInfoMappings.Add( "Lucida Sans Unicode", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 177, 186, 204, 238 ) );
            fontInfoMappings.Add( "Magneto", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Maiandra GD", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Malgun Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 186, 204 ) );
            fontInfoMappings.Add( "Mangal", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Marlett", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "Matura MT Script Capitals", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Meiryo", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Meiryo UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Microsoft Himalaya", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Microsoft JhengHei", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161 ) );
            fontInfoMappings.Add( "Microsoft JhengHei UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161 ) );
            fontInfoMappings.Add( "Microsoft MHei", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Microsoft NeoGothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Microsoft New Tai Lue", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Microsoft PhagsPa", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Microsoft Sans Serif", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 222, 238 ) );
            fontInfoMappings.Add( "Microsoft Tai Le", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Microsoft Uighur", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 178 ) );
            fontInfoMappings.Add( "Microsoft YaHei", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238 ) );
            fontInfoMappings.Add( "Microsoft YaHei UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238 ) );
            fontInfoMappings.Add( "Microsoft Yi Baiti", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "MingLiU", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 136 ) );
            fontInfoMappings.Add( "MingLiU_HKSCS", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "MingLiU_HKSCS-ExtB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "MingLiU-ExtB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "Miramonte", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Miriam", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177 ) );
            fontInfoMappings.Add( "Miriam Fixed", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 177 ) );
            fontInfoMappings.Add( "Mistral", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Modern", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Variable, 255 ) );
            fontInfoMappings.Add( "Modern No. 20", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Moire", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Moire ExtraBold", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Moire Light", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Mongolian Baiti", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Monotype Corsiva", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "MoolBoran", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Motorwerk", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "MS Gothic", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "MS Mincho", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "MS Outlook", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "MS PGothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "MS PMincho", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "MS Reference Sans Serif", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "MS Reference Specialty", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "MS Sans Serif", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "MS Serif", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "MS UI Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "MT Extra", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "MV Boli", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Myanmar Text", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Narkisim", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177 ) );
            fontInfoMappings.Add( "News Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Niagara Engraved", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Niagara Solid", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Nina", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Nirmala UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "NSimSun", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "Nyala", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 186, 238 ) );
            fontInfoMappings.Add( "OCR A Extended", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "OCRB", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0 ) );
            fontInfoMappings.Add( "Old English Text MT", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Onyx", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "OpenSymbol", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Palace Script MT", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Palatino Linotype", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Papyrus", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Parchment", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Pericles", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Pericles Light", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Perpetua", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Perpetua Titling MT", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Pescadero", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Plantagenet Cherokee", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Playbill", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "PMingLiU", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "PMingLiU-ExtB", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136 ) );
            fontInfoMappings.Add( "Poor Richard", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Pristina", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Quartz MS", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Raavi", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Rage Italic", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Ravie", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Rockwell", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Rockwell Condensed", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Rockwell Extra Bold", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Rod", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 177 ) );
            fontInfoMappings.Add( "Roman", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 255 ) );
            fontInfoMappings.Add( "Sakkal Majalla", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 178, 186, 238 ) );
            fontInfoMappings.Add( "Script", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 255 ) );
            fontInfoMappings.Add( "Script MT Bold", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Segoe Condensed", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe Keycaps", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Segoe Marker", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Segoe Print", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe Script", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe UI", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe UI Light", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe UI Mono", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0 ) );
            fontInfoMappings.Add( "Segoe UI Semibold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe UI Semilight", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe UI Symbol", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Segoe WP", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe WP Black", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe WP Light", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe WP Semibold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Segoe WP SemiLight", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Shonar Bangla", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Showcard Gothic", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Shruti", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "SimHei", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "Simplified Arabic", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 178 ) );
            fontInfoMappings.Add( "Simplified Arabic Fixed", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 178 ) );
            // Keyed by the DefualtEastAsianThemeFontName constant rather than a literal, so this
            // entry follows any change to that constant.
            fontInfoMappings.Add( DefualtEastAsianThemeFontName, new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 134 ) );
            fontInfoMappings.Add( "SimSun-ExtB", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134 ) );
            fontInfoMappings.Add( "SketchFlow Print", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 163, 186, 238 ) );
            fontInfoMappings.Add( "Small Fonts", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Snap ITC", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Stencil", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Sylfaen", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Symbol", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "System", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Tahoma", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 222, 238 ) );
            fontInfoMappings.Add( "Tempus Sans ITC", new ExtendedFontInfo( FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Terminal", new ExtendedFontInfo( FontFamilyInternal.Modern, RtfFontPitch.Fixed, 255 ) );
            // Keyed by DefualtFontName in the same way, so GetExtendedFontInfo finds this Roman,
            // variable-pitch entry under whatever that constant holds.
            fontInfoMappings.Add( DefualtFontName, new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238 ) );
            fontInfoMappings.Add( "Traditional Arabic", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 178 ) );
            fontInfoMappings.Add( "Trebuchet MS", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238 ) );
            fontInfoMappings.Add( "Tunga", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Tw Cen MT", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Tw Cen MT Condensed", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Tw Cen MT Condensed Extra Bold", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238 ) );
            fontInfoMappings.Add( "Urdu Typesetting", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 162, 178, 186, 238 ) );
            fontInfoMappings.Add( "Utsaah", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Vani", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Verdana", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238 ) );
            fontInfoMappings.Add( "Vijaya", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Viner Hand ITC", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Vivaldi", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Vladimir Script", new ExtendedFontInfo( FontFamilyInternal.Script, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Vrinda", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Wasco Sans", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Webdings", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "Wide Latin", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 0 ) );
            fontInfoMappings.Add( "Wingdings", new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "Wingdings 2", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "Wingdings 3", new ExtendedFontInfo( FontFamilyInternal.Roman, RtfFontPitch.Variable, 2 ) );
            fontInfoMappings.Add( "Yu Gothic", new ExtendedFontInfo( FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 204 ) );
        }

        /// <summary>
        /// Enumerates installed font families through GDI and merges each reported face into the
        /// dictionary passed in. SecuritySafeCritical lets transparent callers reach these native
        /// calls. Any exception propagates to PopulateFontInfoMappings, which swallows it.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private static void PopulateFontInfoMappingsUnsafe( Dictionary<string, ExtendedFontInfo> fontInfoMappings )
        {
            // Both handles start at zero; only logFontPtr is checked before it is freed.
            IntPtr hdc = IntPtr.Zero;
            IntPtr logFontPtr = IntPtr.Zero;
            try
            {
                // GetDC with a zero window handle returns the screen's device context, which
                // EnumFontFamiliesEx enumerates against.
                hdc = NativeWindowMethods.GetDC( IntPtr.Zero );

                // Only the LOGFONT's character-set field is assigned; the face-name field is left
                // at its default.
                var logFont = new NativeWindowMethods.LOGFONT();
                logFont.lfCharSet = 1;

                // The enumeration call takes the LOGFONT by pointer, so the struct is copied into
                // unmanaged memory sized by Marshal.SizeOf. The block is released in the finally.
                logFontPtr = Marshal.AllocHGlobal( Marshal.SizeOf( logFont ) );
                Marshal.StructureToPtr( logFont, logFontPtr, true );

                // The helper carries the dictionary into the callback, whose signature passes only
                // font data. Wrapping its instance method in a FONTENUMPROC delegate lets native
                // code call back into managed code for each face reported during this synchronous
                // call.
                var helper = new PopulateFontInfoMappingsHelper( fontInfoMappings );
                // Flags and lParam are zero, so no extra data goes to the callback; the helper
                // instance already holds the target dictionary.
                NativeWindowMethods.EnumFontFamiliesEx( hdc, logFontPtr, new NativeWindowMethods.FONTENUMPROC( helper.EnumFontFamExProc ), IntPtr.Zero, 0 );
            }
            finally
            {
                // Releases the screen DC and the unmanaged LOGFONT copy whether or not the
                // enumeration threw.
                NativeWindowMethods.ReleaseDC( IntPtr.Zero, hdc );
                if ( logFontPtr != IntPtr.Zero )
                    Marshal.FreeHGlobal( logFontPtr );
            }
        }

        // ReSharper disable InconsistentNaming
        /// <summary>
        /// A helper class for caching external fonts and their styles and character sets.
        /// </summary>
        private class PopulateFontInfoMappingsHelper
        {
            private readonly Dictionary<string, ExtendedFontInfo> _fontInfoMappings;

            /// <summary>
            /// Stores a reference to the caller's dictionary, not a copy, so each callback writes
            /// straight into the table being built.
            /// </summary>
            public PopulateFontInfoMappingsHelper( Dictionary<string, ExtendedFontInfo> fontInfoMappings )
            {
                _fontInfoMappings = fontInfoMappings;
            }

            // ReSharper restore InconsistentNaming

            // ReSharper disable InconsistentNaming

            [System.Security.SecuritySafeCritical]
            public int EnumFontFamExProc( ref NativeWindowMethods.ENUMLOGFONT lpelf, ref NativeWindowMethods.NEWTEXTMETRIC lpntm, uint FontType, IntPtr lParam )
            {
                // Called once per reported font. Returning 1, a non-zero value, tells the
                // enumeration to continue, which is why both the skip path and the normal path
                // return it. Faces with no name are ignored.
                var fontName = lpelf.elfLogFont.lfFaceName;
                if ( string.IsNullOrEmpty( fontName ) )
                    return 1;

                // lfPitchAndFamily packs two fields into one byte. Masking with 0x70 keeps bits 4
                // to 6 for the family; masking with ~0x70 keeps the remaining bits for the pitch.
                // For example, a byte of 0x22 splits into a family part of 0x20 and a pitch part
                // of 0x02.
                var fontFamilyAndPitch = (NativeWindowMethods.FontPitchAndFamily)( lpelf.elfLogFont.lfPitchAndFamily & 0x70 );
                var fontPitch = (NativeWindowMethods.FontPitchAndFamily)( lpelf.elfLogFont.lfPitchAndFamily & ~0x70 );

                FontFamilyInternal fontFamily;
                RtfFontPitch rtfPitch;

                // Maps the family part onto FontFamilyInternal; any family part not listed becomes
                // DontCare.
                switch ( fontFamilyAndPitch )
                {
                    case NativeWindowMethods.FontPitchAndFamily.DEFAULT_PITCH:
                        fontFamily = FontFamilyInternal.DontCare;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_ROMAN:
                        fontFamily = FontFamilyInternal.Roman;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_SWISS:
                        fontFamily = FontFamilyInternal.Swiss;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_MODERN:
                        fontFamily = FontFamilyInternal.Modern;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_SCRIPT:
                        fontFamily = FontFamilyInternal.Script;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_DECORATIVE:
                        fontFamily = FontFamilyInternal.Decorative;
                        break;
                    default:
                        fontFamily = FontFamilyInternal.DontCare;
                        break;
                }

                // Maps the pitch part onto the RTF pitch values; anything other than the fixed or
                // variable value becomes Default.
                switch ( fontPitch )
                {
                    case NativeWindowMethods.FontPitchAndFamily.DEFAULT_PITCH:
                        rtfPitch = RtfFontPitch.Default;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FIXED_PITCH:
                        rtfPitch = RtfFontPitch.Fixed;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.VARIABLE_PITCH:
                        rtfPitch = RtfFontPitch.Variable;
                        break;
                    default:
                        rtfPitch = RtfFontPitch.Default;
                        break;
                }

                var charSet = lpelf.elfLogFont.lfCharSet;

                ExtendedFontInfo extendedFontInfo;
                // The same face name can arrive more than once, and it may already exist from the
                // fixed entries. In that case only the reported character set is added to the
                // existing object, which keeps its family and pitch. Otherwise a new entry is
                // created from the values derived above.
                if ( _fontInfoMappings.TryGetValue( fontName, out extendedFontInfo ) )
                    extendedFontInfo.AddCharSet( charSet );
                else
                    _fontInfoMappings[fontName] = new ExtendedFontInfo( fontFamily, rtfPitch, charSet );

                return 1;
            }

            // ReSharper restore InconsistentNaming
        }

        #endregion // GetExtendedFontInfo

        #region GetListInformation

        /// <summary>
        /// Builds the two collections a serializer needs to write list definitions: one ListWrapper
        /// per list in rootNode.Lists, one per ListStyle that has a template, and the distinct
        /// template wrappers they use. rootNode.Lists must be non-null and its list ids unique and
        /// non-null, because the ids become dictionary keys. A null Styles collection is treated as
        /// empty.
        /// </summary>
        public static void GetListInformation( DocumentRootNode rootNode, out IEnumerable<ListWrapper> listWrappers, out IEnumerable<ListTemplateWrapper> listTemplateWrappers )
        {
            var styles = rootNode.Styles ?? Enumerable.Empty<RichTextStyleBase>();

            // Get the list templates used in the list nodes. Note that multiple list nodes could be using the same template.
            var sharedTemplateWrappers = rootNode.Lists
                .Select( list => new
                {
                    list,
                    template = list.Template
                } )
                .Where( a => a.template != null )
                .Select( a => a.template )
                .Distinct()
                .Select( t => new ListTemplateWrapper( t ) )
                .ToDictionary( w => w.ListTemplate );

            // Get the list wrappers corresponding to the list nodes in the document.
            var listsFromDocument = rootNode.Lists.Select( l => ListWrapper.CreateForSaving( l, rootNode, null, sharedTemplateWrappers ) );
            // The template dictionary built above lets document lists that share a template share
            // one ListTemplateWrapper. listsFromDocument is a deferred query: ToDictionary runs
            // CreateForSaving once here to index the ids, and the Concat below runs it again,
            // creating new wrappers. Only the ids of this first set are used, by
            // GetUniqueIdForListWrapper.
            var listsFromDocumentById = listsFromDocument.ToDictionary( w => w.List.Id );

            // Get the list wrappers that correspond to the list styles with shared templates.
            // We first look to see if there is a list node in the document corresponding to the list style. If there isn't,
            // then we make up an id for a new list that will correspond to the list style. We ensure that the id we make up
            // is unique by combining it with an increasing int value as needed until we get something that isn't in use.
            var listStylesFromDocument = styles.OfType<ListStyle>()
                .Where( listStyle => listStyle.Template != null )
                .Select( listStyle => ListWrapper.CreateForSaving( new RichTextList() { ListStyleId = listStyle.Id, Id = GetUniqueIdForListWrapper( "$ListStyle_Num$." + listStyle.Id, listsFromDocumentById ) }, rootNode, listStyle.Template, null ) );

            // Return all of the list wrappers and the list template wrappers.
            listWrappers = listStylesFromDocument.Concat( listsFromDocument ).ToList();
            // List-style wrappers come first, then the document's lists. The template list keeps
            // one entry per distinct ListTemplateWrapper object, so wrappers that return the same
            // template wrapper contribute it once. Both results are materialized with ToList, so
            // the deferred queries do not rerun when callers enumerate them.
            listTemplateWrappers = listWrappers.Select( l => l.ListTemplateWrapper ).Distinct().ToList();
        }

        /// <summary>
        /// Returns baseId when no document list uses it; otherwise appends _1, _2 and so on until
        /// the id is free. Example: if "$ListStyle_Num$.Bullets" is already a document list's id,
        /// the result is "$ListStyle_Num$.Bullets_1", or "_2" if _1 is taken as well. Only the
        /// document's lists are checked, not ids generated for other list styles.
        /// </summary>
        private static string GetUniqueIdForListWrapper( string baseId, Dictionary<string, ListWrapper> listWrappers )
        {
            string result = baseId;
            int i = 1;
            while ( listWrappers.ContainsKey( result ) )
            {
                result = string.Concat( baseId, '_', i++ );
            }
            return result;
        }

        #endregion // GetListInformation

        #region GetTableCellBorderResolution

        /// <summary>
        /// Turns one outer border side into the flag saying cell settings on that side are ignored.
        /// Only Start, Top, End and Bottom have flags. Diagonal and inside sides, and any unlisted
        /// value, trip the debug assertion and return None, which ShouldIgnoreTableAreaCellSettings
        /// reads as "do not ignore".
        /// </summary>
        public static TableCellBorderResolutionFlags GetIgnoreTableAreaCellSettingsBorderResolutionFlag( BorderSide borderSide )
        {
            switch ( borderSide )
            {
                case BorderSide.Start:
                    return TableCellBorderResolutionFlags.IgnoreStartCellSettings;
                case BorderSide.Top:
                    return TableCellBorderResolutionFlags.IgnoreTopCellSettings;
                case BorderSide.End:
                    return TableCellBorderResolutionFlags.IgnoreEndCellSettings;
                case BorderSide.Bottom:
                    return TableCellBorderResolutionFlags.IgnoreBottomCellSettings;
                case BorderSide.BottomRightToTopLeft:
                case BorderSide.BottomLeftToTopRight:
                case BorderSide.InsideHorizontal:
                case BorderSide.InsideVertical:
                default:
                    // In release builds the assertion is compiled out and only the None return
                    // remains.
                    System.Diagnostics.Debug.Assert( false, "BorderSide does not correspond to a resolution flag" );
                    return TableCellBorderResolutionFlags.None;
            }
        }

        #endregion // GetTableCellBorderResolution

        #region GetImageFormatFromFilePath

        /// <summary>
        /// Maps a path's extension, lowered with ToLowerInvariant so case does not matter, to an
        /// image format. Returns null when the extension is absent or unknown. For example
        /// "Logo.PNG" gives Png and "scan.TIFF" gives Tiff, while "notes.txt" or a name with no dot
        /// gives null.
        /// </summary>
        public static RichTextImageFormat? GetImageFormatFromFilePath( string filepath )
        {
            string ext = Path.GetExtension( filepath );
            // Path.GetExtension returns null for a null path and an empty string when there is no
            // extension. The null check avoids calling ToLowerInvariant on null, and both cases
            // reach the default branch.
            switch ( ext == null ? null : ext.ToLowerInvariant() )
            {
                // Four spellings share the JPEG format. Only the last extension counts, so
                // "photo.jpg.bak" yields null.
                case ".jpeg":
                case ".jpg":
                case ".jpe":
                case ".jfif":
                    return RichTextImageFormat.Jpeg;
               
                case ".png":
                    return RichTextImageFormat.Png;
                    

                case ".gif":
                    return RichTextImageFormat.Gif;
                    

                case ".tif":
                case ".tiff":
                    return RichTextImageFormat.Tiff;
                   

                case ".emf":
                    return RichTextImageFormat.Emf;
                   

                case ".wmf":
                    return RichTextImageFormat.Wmf;
                   

                case ".dib":
                    return RichTextImageFormat.Dib;
                    

                case ".bmp":
                    return RichTextImageFormat.Bitmap;
                    

                default:
                    return null;
            }
        }

        #endregion // GetImageFormatFromFilePath

        #region GetImageToSerialize

        /// <summary>
        /// Gets a valid image to serialize taking into account that serializers may not support serializing both an image URI and an embedded image.
        /// </summary>
        /// <remarks>
        /// Image nodes in a document may reference an image via a URI that represents some external image,
        /// have that image embedded directly, or both. Ideally we shouldn't need to serialize both to represent this.
        /// Functinally, most of the time simply preferring the URI is more likely to represent the actual content of
        /// the image but serializers do vary in what they can represent. This method can be used to result the right
        /// image to save in cases where the serializer can only handle saving either the URI or the image.
        /// </remarks>
        /// <param name="node">The image node to resolve the image to save on.</param>
        /// <param name="canSerialiazeBothUriAndImage">Whether the serializer supports serializing both an Image URI and the actual embedded image.</param>
        /// <param name="preferUri">Whether to prefer the URI when a URI and a valid image are available.</param>
        public static RichTextImage GetImageToSerialize( this ImageNode node, bool canSerialiazeBothUriAndImage = true, bool preferUri = true )
        {
            // Decides which embedded image, if any, a serializer should write. With no explicit
            // Image it returns null when nothing was resolved, when both URI and image can be
            // written (leaving the URI to carry it), when a URI exists and preferUri is set, or
            // when the URI's extension names a format different from the resolved image. Otherwise
            // it returns the resolved image. With an explicit Image it returns Image or
            // ImageResolved.
            string imageUri = node.ImageUri;
            RichTextImage image = node.Image;
            RichTextImage imageResolved = node.ImageResolved;
            // When Image is set, the branches below read imageResolved.Format, so ImageResolved
            // must be populated whenever Image is.
            if ( image == null )
            {
                // if there isn't an explicit image in the node, we may have resolved one from the image uri
                if ( imageResolved == null || canSerialiazeBothUriAndImage )
                    return null;

                // Without a URI there is nothing to compare against, so a resolved image is
                // returned at this point.
                if ( imageUri != null )
                {
                    if ( preferUri )
                        return null;

                    // Worked case with both flags false: URI "pic.png" with a resolved Png image
                    // returns the resolved image, and the same URI with a resolved Jpeg returns
                    // null. A URI with an unrecognized extension such as "pic.dat" skips the check
                    // and returns the resolved image.
                    var resolvedUriFormat = GetImageFormatFromFilePath( imageUri );
                    if ( resolvedUriFormat.HasValue && resolvedUriFormat.Value != imageResolved.Format )
                    {
                        // if the uri supplies the image in a different format, we can't represent the Image in the uri format
                        return null;
                    }
                }
                return imageResolved;
            }
            else if ( imageResolved.Format != image.Format )
            {
                // if the Image in the document has a different format than the resolved one from the Uri, choose the doc one, as otherwise
                // it could appear up on save/load as if the the user had changed the Image when they hadn't.
                return image;
            }
            else
            {
                // Same format on both sides, so ImageResolved is returned rather than Image.
                return imageResolved;
            }
        }

        /// <summary>
        /// Gets a valid image uri suitable for serializing taking into account that serializers may not support serializing both an image URI and an embedded image.
        /// </summary>
        /// <remarks>
        /// Image nodes in a document may reference an image via a URI that represents some external image,
        /// have that image embedded directly, or both. Ideally we shouldn't need to serialize both to represent this.
        /// Functinally, most of the time simply preferring the URI is more likely to represent the actual content of
        /// the image but serializers do vary in what they can represent. This method can be used to result the right
        /// image to save in cases where the serializer can only handle saving either the URI or the image.
        /// </remarks>
        /// <param name="node">The image node to resolve the image to save on.</param>
        /// <param name="canSerialiazeBothUriAndImage">Whether the serializer supports serializing both an Image URI and the actual embedded image.</param>
        /// <param name="preferUri">Whether to prefer the URI when a URI and a valid image are available.</param>
        public static string GetImageUriToSerialize( this ImageNode node, bool canSerialiazeBothUriAndImage = true, bool preferUri = true )
        {
            // Companion to GetImageToSerialize that decides whether the URI is written. The URI is
            // kept when it is null, when both can be written, or when preferUri is set. Only when
            // a serializer can write just one and preferUri is false does the choice defer to
            // GetImageToSerialize. In that case exactly one of the two methods returns a value:
            // the URI when no image was chosen, otherwise the image.
            var imageUri = node.ImageUri;
            if ( imageUri == null || canSerialiazeBothUriAndImage )
                return imageUri;

            if ( preferUri )
                return imageUri;

            // Passes the same flags through so both methods reach the same decision. For example,
            // a node with only a URI and a resolved image in the URI's own format gets null here,
            // because that image is written instead.
            var image = GetImageToSerialize( node, canSerialiazeBothUriAndImage, preferUri );
            if ( image == null )
                return imageUri;

            // Reached only when one of the two can be written, preferUri is false and an image was
            // chosen. Returning null keeps the URI from being written alongside it.
            return null;
        }

        #endregion // GetImageToSerialize

        #region GetTintAndShadeValues

        /// <summary>
        /// Splits one signed value into a tint byte for positive input or a shade byte for zero or
        /// negative input. The other output stays null, and null input leaves both null. tint = (1
        /// - d) * 255 and shade = (1 + d) * 255, truncated by the byte cast, so input in [-1, 1]
        /// gives bytes 0 to 255. Examples: d = 0.25 gives tint 191, d = -0.25 gives shade 191, d =
        /// 1 gives tint 0.
        /// </summary>
        public static void GetTintAndShadeValues( double? tintMerged, out byte? tint, out byte? shade )
        {
            tint = null;
            shade = null;
            if ( !tintMerged.HasValue )
                return;

            var d = tintMerged.Value;

            // Zero takes the shade branch and yields shade 255, which MergeTintAndShadeValues
            // turns back into 0.
            if ( d > 0 )
            {
                // The cast truncates rather than rounds: d = 0.5 gives 127.5, stored as 127.
                tint = (byte)( ( 1 - d ) * 255 );
            }
            else
            {
                // (-1 - d) * -255 is algebraically (1 + d) * 255, the mirror of the tint formula
                // around zero.
                shade = (byte)( ( -1 - d ) * -255 );
            }
        }

        #endregion // GetTintAndShadeValues

        #region MergeTintAndShadeValues

        /// <summary>
        /// Inverse of GetTintAndShadeValues: tint t maps to 1 - t/255 (range 0 to 1) and shade s to
        /// -1 + s/255 (range -1 to 0). Examples: tint 191 gives about 0.251, shade 191 about
        /// -0.251, and both null gives null. Because the split truncates, a round trip is only
        /// accurate to within 1/255: 0.25 comes back as about 0.251.
        /// </summary>
        public static double? MergeTintAndShadeValues( byte? tint, byte? shade )
        {
            // A tint of 255 encodes 0, so it gives way to any shade that is present; with no shade
            // it still returns 0. For example, tint 255 with shade 128 gives about -0.498.
            if ( tint != null && ( tint != byte.MaxValue || shade == null ) )
                return 1 - (double)( tint ?? 0 ) / byte.MaxValue;

            // Shade alone, or a shade beside a tint of 255: s = 0 gives -1 and s = 255 gives 0.
            if ( shade != null )
                return -1 - (double)( shade ?? 0 ) / -byte.MaxValue;

            return null;
        }

        #endregion // MergeTintAndShadeValues

        #region ShouldForceComplexScript

        /// <summary>
        /// True only when settings exist and UseComplexScriptFormatting or RightToLeft is
        /// explicitly true; null and false both count as not set. GetCharacterType uses this to
        /// send every character of such a run to ComplexScript.
        /// </summary>
        public static bool ShouldForceComplexScript( CharacterSettings characterSettings )
        {
            return characterSettings != null
                && ( characterSettings.UseComplexScriptFormatting == true || characterSettings.RightToLeft == true );
        }

        #endregion // ShouldForceComplexScript

        #region ShouldIgnoreTableAreaCellSettings

        /// <summary>
        /// Tests whether cell settings on one border side should be ignored. The side is converted
        /// to its flag, and every bit of that flag must be set in tableCellResolutionFlags.
        /// Example: Top with IgnoreTopCellSettings | IgnoreStartCellSettings gives true, Bottom
        /// with the same flags gives false, and an inside or diagonal side gives false after the
        /// debug assertion in the lookup.
        /// </summary>
        public static bool ShouldIgnoreTableAreaCellSettings( BorderSide borderSide, TableCellBorderResolutionFlags tableCellResolutionFlags )
        {
            var flag = GetIgnoreTableAreaCellSettingsBorderResolutionFlag( borderSide );
            if ( flag == TableCellBorderResolutionFlags.None )
                return false;

            return ( tableCellResolutionFlags & flag ) == flag;
        }

        #endregion // ShouldIgnoreTableAreaCellSettings

        #region GetSafeFontName

        /// <summary>
        /// Returns an ASCII-only name for the face when it can find one: the name itself if already
        /// ASCII-only, else the first ASCII-only entry in the WPF FontFamily's FamilyNames, else
        /// the original name unchanged. GetExtendedFontInfo uses this for its second lookup. An
        /// empty string counts as ASCII-only. fontName must be non-null, because IsFontNameSafe
        /// reads its Length.
        /// </summary>
        public static string GetSafeFontName( string fontName )
        {
            if ( IsFontNameSafe( fontName ) )
                return fontName;

            // The System.Windows.Media FontFamily constructor can throw, for example on an empty
            // name. The empty catch sends every such case to the final return.
            try
            {
                var font = new FontFamily( fontName );
                // FamilyNames holds the family name in several languages. The loop stops at the
                // first ASCII-only one in enumeration order, so the result depends on which
                // localized names the font supplies.
                foreach ( var name in font.FamilyNames )
                {
                    if ( IsFontNameSafe( name.Value ) )
                        // use the first name found
                        return name.Value;
                }
            }
            catch { }

            // couldn't find any name, just return the original
            return fontName;
        }

        #endregion // GetSafeFontName

        #region IsFontNameSafe

        /// <summary>
        /// ASCII test: masking with 0xFF80 keeps every bit above the low seven, so the result is
        /// non-zero exactly when the character is 0x80 or higher. For example, 'A' (0x41) passes,
        /// while 'Ä' (0xC4) masks to 0x80 and fails the whole name.
        /// </summary>
        private static bool IsFontNameSafe( string fontName )
        {
            for ( int i = 0; i < fontName.Length; i++ )
            {
                if ( ( fontName[i] & 0xFF80 ) != 0 )
                    return false;
            }
            return true;
        }

        #endregion IsFontNameSafe

        #region TransitiveClosureOfUsedStyles

        /// <remarks>
        /// The algorithm here is pretty straightforward, but it sort of reverses how you normally visit all the things that need to be visited.
        /// Basically, any time we add an item to the styles that needs to be saved, we need to ensure that any of the related styles that
        /// style needs are also included in this "closure". This could be an arbitrary nesting, but we'll just repeatedly go back through
        /// them all until we haven't added any new styles, at which point we should be finished.
        /// </remarks>
        public static void TransitiveClosureOfUsedStyles( RichTextStyleCollection styles, HashSet<string> usedStyleIdsFromNodes )
        {
            // Grows usedStyleIdsFromNodes in place until it is closed under BasedOn, LinkedStyle
            // and, for paragraph styles, NextParagraphStyleId. HashSet.Add returns true only for a
            // new id, so addedNewStyle records whether the set grew, and the loop ends after a
            // pass adds nothing. This also ends cycles, such as two styles based on each other.
            bool addedNewStyle;
            do
            {
                addedNewStyle = false;

                // The loop walks styles, not the set, so adding to the set inside it is allowed.
                // Example: starting from {Heading1}, with Heading1 based on Normal and Normal
                // linked to NormalChar, a pass adds Normal and also NormalChar if Normal comes
                // later in styles. Otherwise a second pass adds NormalChar, and a last pass
                // confirms nothing new.
                foreach ( var style in styles )
                {
                    // Styles not yet reached are skipped this pass; a later pass revisits them
                    // once a reference brings their id in. Ids with no matching style stay in the
                    // set but are never expanded.
                    if ( !usedStyleIdsFromNodes.Contains( style.Id ) )
                        continue;

                    // Each reference is added only when non-null. The |= keeps addedNewStyle true
                    // once any Add in the pass has returned true.
                    if ( style.BasedOn != null )
                        addedNewStyle |= usedStyleIdsFromNodes.Add( style.BasedOn );

                    if ( style.LinkedStyle != null )
                        addedNewStyle |= usedStyleIdsFromNodes.Add( style.LinkedStyle );

                    // Only ParagraphStyle carries a next-paragraph style id; other style types are
                    // covered by the two checks above.
                    var paragraphStyle = style as ParagraphStyle;
                    if ( paragraphStyle != null && paragraphStyle.NextParagraphStyleId != null )
                        addedNewStyle |= usedStyleIdsFromNodes.Add( paragraphStyle.NextParagraphStyleId );
                }
            } while ( addedNewStyle );
        }

        #endregion // TransitiveClosureOfUsedStyles

        #region VerifyNotNull

        /// <summary>
        /// Throws ArgumentNullException naming paramName for a null value and does nothing
        /// otherwise. Unlike DebugVerifyNotNull, it runs in every build.
        /// </summary>
        public static void VerifyNotNull( object value, string paramName )
        {
            if ( value == null )
                throw new ArgumentNullException( paramName );
        }

        #endregion // VerifyNotNull

        #endregion // Methods

        #region RichText Extensions

        #region CharacterSettings

        /// <summary>
        /// AllCaps and SmallCaps are nullable, and only an explicit true counts, so null values
        /// give false. The settings object itself must be non-null, since it is dereferenced
        /// directly.
        /// </summary>
        public static bool AreAllCharactersCapitalized( this CharacterSettings settings )
        {
            return settings.AllCaps == true || settings.SmallCaps == true;
        }

        #endregion // CharacterSettings

        #region NodeBase Extensions

        /// <summary>
        /// Returns the Value of the first custom attribute whose Name equals attributeName, or null
        /// when the node has no custom attributes or none matches.
        /// </summary>
        public static string GetCustomAttribute( this NodeBase node, string attributeName )
        {
            if ( !node.HasCustomAttributes )
                return null;

            foreach ( var item in node.CustomAttributes )
            {
                // Compared with ==, so matching is ordinal and case-sensitive. If the same name
                // occurs twice, only the first value is returned.
                if ( item.Name == attributeName )
                    return item.Value;
            }

            return null;
        }

        /// <summary>
        /// Presence test only: the value is not parsed, so an attribute present with the text
        /// "False" still returns true. HasMultipleSelections and IsParagraphMarkSelected build on
        /// this.
        /// </summary>
        public static bool HasCustomAttribute( this NodeBase node, string attributeName )
        {
            return node.HasCustomAttributes && node.CustomAttributes.Any( n => n.Name == attributeName );
        }

        /// <summary>
        /// A null childNode is skipped rather than added; parentNode.ChildNodes must exist.
        /// </summary>
        public static void TryAddChildNode( this NodeBase parentNode, NodeBase childNode )
        {
            if ( childNode != null )
                parentNode.ChildNodes.Add( childNode );
        }

        #endregion // NodeBase Extensions

        #region Table Object Model Extensions

        /// <summary>
        /// Returns the TableAreaSettings for one area of a table style, creating and storing the
        /// AreaSpecificSettings container and the area entry when they are absent. Properties set
        /// on the result therefore land on the style. Repeated calls for the same area return the
        /// same stored object.
        /// </summary>
        public static TableAreaSettings GetAreaSettingsAllocated( this TableStyle tableStyle, TableArea area )
        {
            var areaSpecificSettings = tableStyle.GetAreaSpecificSettingsAllocated();
            TableAreaSettings tableAreaSettings = areaSpecificSettings.GetAreaSettings( area );
            if ( tableAreaSettings == null )
            {
                tableAreaSettings = new TableAreaSettings();
                // SetAreaSettings stores the new object, so later reads through GetAreaSettings
                // return it.
                areaSpecificSettings.SetAreaSettings( area, tableAreaSettings );
            }
            return tableAreaSettings;
        }

        /// <summary>
        /// The *Allocated getters that follow share one pattern: if the child object is null,
        /// create a default instance, assign it to the owner and return the stored instance. The
        /// owner is changed as a side effect, so calling one of these just to read values still
        /// attaches an empty settings object.
        /// </summary>
        public static AreaSpecificSettings GetAreaSpecificSettingsAllocated( this TableStyle tableStyle )
        {
            var areaSpecificSettings = tableStyle.AreaSpecificSettings;
            if ( areaSpecificSettings == null )
            {
                areaSpecificSettings = new AreaSpecificSettings();
                // Assigned back to the style before returning; this is what makes later edits
                // through the returned object visible on tableStyle.
                tableStyle.AreaSpecificSettings = areaSpecificSettings;
            }
            return areaSpecificSettings;
        }

        /// <summary>
        /// Attaches an empty TableCellBorderSettings to the cell settings on first use; later calls
        /// return that same object.
        /// </summary>
        public static TableCellBorderSettings GetBordersAllocated( this TableCellSettingsBase tableCellSettings )
        {
            if ( tableCellSettings.Borders == null )
                tableCellSettings.Borders = new TableCellBorderSettings();

            return tableCellSettings.Borders;
        }

        /// <summary>
        /// Declared on TableLevelSettingsBase, so it serves every settings type derived from it.
        /// CellMargins here is a different property from the per-cell Margins handled by
        /// GetMarginsAllocated.
        /// </summary>
        public static TableCellMargins GetCellMarginsAllocated( this TableLevelSettingsBase tableSettings )
        {
            if ( tableSettings.CellMargins == null )
                tableSettings.CellMargins = new TableCellMargins();

            return tableSettings.CellMargins;
        }

        /// <summary>
        /// Calling this on a table with no FloatingSettings leaves a default FloatingTableSettings
        /// attached to it.
        /// </summary>
        public static FloatingTableSettings GetFloatingSettingsAllocated( this TableSettings tableSettings )
        {
            if ( tableSettings.FloatingSettings == null )
                tableSettings.FloatingSettings = new FloatingTableSettings();

            return tableSettings.FloatingSettings;
        }

        public static TableCellMargins GetMarginsAllocated( this TableCellSettingsBase tableCellSettings )
        {
            if ( tableCellSettings.Margins == null )
                tableCellSettings.Margins = new TableCellMargins();

            return tableCellSettings.Margins;
        }

        #endregion // Table Object Model Extensions

        #region DocumentRootNode Extensions

        /// <summary>
        /// Creates an empty DocumentProperties on the root the first time it is requested; the root
        /// keeps it afterwards.
        /// </summary>
        public static DocumentProperties GetDocumentPropertiesAllocated( this DocumentRootNode rootNode )
        {
            if ( rootNode.DocumentProperties == null )
                rootNode.DocumentProperties = new DocumentProperties();

            return rootNode.DocumentProperties;
        }

        /// <summary>
        /// One of several GetSettingsAllocated overloads. The compiler picks among them by the
        /// receiver's static type: root, paragraph, cell, row or table.
        /// </summary>
        public static DocumentSettings GetSettingsAllocated( this DocumentRootNode rootNode )
        {
            if ( rootNode.Settings == null )
                rootNode.Settings = new DocumentSettings();

            return rootNode.Settings;
        }

        /// <summary>
        /// Declared without 'this', so it is called as
        /// SerializationUtilities.HasMultipleSelections(root). It returns true whenever the root
        /// carries the IG_HasMultipleSelections attribute, whatever its value.
        /// </summary>
        public static bool HasMultipleSelections( DocumentRootNode rootNode )
        {
            return rootNode.HasCustomAttribute( HasMultipleSelectionsCustomAttributeName );
        }

        #endregion // DocumentRootNode Extensions

        #region CharacterSettings Extensions

        /// <summary>
        /// Creates an empty FontSettings on first use. GetDefaultFont returns null for such an
        /// object until one of its font slots is filled.
        /// </summary>
        public static FontSettings GetFontSettingsAllocated( this CharacterSettings characterSettings )
        {
            if ( characterSettings.FontSettings == null )
                characterSettings.FontSettings = new FontSettings();
            return characterSettings.FontSettings;
        }

        /// <summary>
        /// Same on-demand pattern for the per-character LanguageSettings.
        /// </summary>
        public static LanguageSettings GetLanguageSettingsAllocated( this CharacterSettings characterSettings )
        {
            if ( characterSettings.LanguageSettings == null )
                characterSettings.LanguageSettings = new LanguageSettings();
            return characterSettings.LanguageSettings;
        }

        #endregion // CharacterSettings Extensions

        #region DocumentSettings Extensions

        /// <summary>
        /// The receiver is a RichTextThemeFontSet, not a DocumentSettings; its ScriptCodeMappings
        /// collection is created empty on first request.
        /// </summary>
        public static RichTextScriptCodeMappings GetScriptCodeMappingsAllocated( this RichTextThemeFontSet fontSet )
        {
            if ( fontSet.ScriptCodeMappings == null )
                fontSet.ScriptCodeMappings = new RichTextScriptCodeMappings();

            return fontSet.ScriptCodeMappings;
        }

        /// <summary>
        /// Creates the document-wide theme-font LanguageSettings on demand. It is a separate object
        /// from the per-character LanguageSettings allocated above.
        /// </summary>
        public static LanguageSettings GetThemeFontLanguageSettingsAllocated( this DocumentSettings settings )
        {
            if ( settings.ThemeFontLanguageSettings == null )
                settings.ThemeFontLanguageSettings = new LanguageSettings();

            return settings.ThemeFontLanguageSettings;
        }

        #endregion // DocumentSettings Extensions

        #region ParagraphNode Extensions

        /// <summary>
        /// Paragraph overload of GetSettingsAllocated. GetFrameAllocated, GetIndentationAllocated
        /// and GetSpacingAllocated can be chained on its result.
        /// </summary>
        public static ParagraphSettings GetSettingsAllocated( this ParagraphNode paragraphNode )
        {
            if ( paragraphNode.Settings == null )
                paragraphNode.Settings = new ParagraphSettings();

            return paragraphNode.Settings;
        }

        /// <summary>
        /// Not an extension method. The paragraph mark counts as selected unless the
        /// IG_ParagraphMarkUnselected attribute is present, so a node with no custom attributes at
        /// all is selected.
        /// </summary>
        public static bool IsParagraphMarkSelected( ParagraphNode node )
        {
            return !node.HasCustomAttribute( ParagraphMarkUnselectedCustomAttributeName );
        }

        #endregion // ParagraphNode Extensions

        #region ParagraphSettings Extensions

        /// <summary>
        /// The Auto wrap default is applied only when the frame is created here. An existing
        /// frame's Wrap is returned untouched, and a frame created elsewhere does not get this
        /// default.
        /// </summary>
        public static TextFrameSettings GetFrameAllocated( this ParagraphSettings paragraphSettings )
        {
            if ( paragraphSettings.Frame == null )
            {
                paragraphSettings.Frame = new TextFrameSettings();
                paragraphSettings.Frame.Wrap = TextFrameWrap.Auto;
            }

            return paragraphSettings.Frame;
        }

        /// <summary>
        /// Attaches an empty indentation object on first use, so later reads of Indentation on
        /// these settings are non-null.
        /// </summary>
        public static ParagraphIndentationSettings GetIndentationAllocated( this ParagraphSettings paragraphSettings )
        {
            if ( paragraphSettings.Indentation == null )
                paragraphSettings.Indentation = new ParagraphIndentationSettings();
            return paragraphSettings.Indentation;
        }

        /// <summary>
        /// Same pattern for spacing; the returned object is the one stored on paragraphSettings.
        /// </summary>
        public static ParagraphSpacingSettings GetSpacingAllocated( this ParagraphSettings paragraphSettings )
        {
            if ( paragraphSettings.Spacing == null )
                paragraphSettings.Spacing = new ParagraphSpacingSettings();

            return paragraphSettings.Spacing;
        }

        #endregion // ParagraphSettings Extensions

        #region ParagraphStyle Extensions

        /// <summary>
        /// Allocates on the style, not on a paragraph node, so values set through the result become
        /// part of the style definition.
        /// </summary>
        public static ParagraphSettings GetParagraphSettingsAllocated( this ParagraphStyle paragraphStyle )
        {
            if ( paragraphStyle.ParagraphSettings == null )
                paragraphStyle.ParagraphSettings = new ParagraphSettings();

            return paragraphStyle.ParagraphSettings;
        }

        #endregion // ParagraphStyle Extensions

        #region TableCellNode Extensions

        /// <summary>
        /// Cell overload; the new TableCellSettings can then be passed to GetBordersAllocated or
        /// GetMarginsAllocated.
        /// </summary>
        public static TableCellSettings GetSettingsAllocated( this TableCellNode cellNode )
        {
            if ( cellNode.Settings == null )
                cellNode.Settings = new TableCellSettings();
            return cellNode.Settings;
        }

        #endregion // TableCellNode Extensions

        #region TableRowNode Extensions

        /// <summary>
        /// Row overload; attaches an empty TableRowSettings on first use.
        /// </summary>
        public static TableRowSettings GetSettingsAllocated( this TableRowNode rowNode )
        {
            if ( rowNode.Settings == null )
                rowNode.Settings = new TableRowSettings();
            return rowNode.Settings;
        }

        #endregion // TableRowNode Extensions

        #region TableNode Extensions

        /// <summary>
        /// The grid object is attached empty; the caller fills it.
        /// </summary>
        public static TableGrid GetGridAllocated( this TableNode tableNode )
        {
            if ( tableNode.Grid == null )
                tableNode.Grid = new TableGrid();

            return tableNode.Grid;
        }

        /// <summary>
        /// Table overload; its result can be passed to GetFloatingSettingsAllocated and, through
        /// its base type, GetCellMarginsAllocated.
        /// </summary>
        public static TableSettings GetSettingsAllocated( this TableNode tableNode )
        {
            if ( tableNode.Settings == null )
                tableNode.Settings = new TableSettings();
            return tableNode.Settings;
        }

        #endregion // TableNode Extensions

        #region TableAreaSettings Extensions

        /// <summary>
        /// Used after GetAreaSettingsAllocated to reach the table-level settings of one conditional
        /// area, creating them when absent.
        /// </summary>
        public static TableAreaTableSettings GetTableSettingsAllocated( this TableAreaSettings tableAreaSettings )
        {
            if ( tableAreaSettings.TableSettings == null )
                tableAreaSettings.TableSettings = new TableAreaTableSettings();
            return tableAreaSettings.TableSettings;
        }

        #endregion // TableAreaSettings Extensions

        #endregion // RichText Extensions
    }
}
