/*
 * Static helpers used by the rich-text readers and writers. They sort characters into script
 * buckets, look up family, pitch and character-set data for font names, convert between tint/shade
 * bytes and one merged double, collect list and list-template wrappers for saving, and create
 * missing settings objects on nodes and styles. The font table is built once, when the class is
 * first used. A hard-coded list goes in first, then fonts that GDI enumerates on the machine are
 * added, and any failure in that second step is swallowed. Character classification runs fixed
 * range checks and ends in a binary search over the East Asian ranges, so that list's order
 * matters. The allocator and custom-attribute extension methods read or change only the object
 * passed to them.
 */
namespace Synetors.Documents.RichText.Serialization
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Markup;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using System.Windows.Media;
    using System.Text;
    using System.IO;
    using System.Resources;
	using Synetors.Documents.RichText;

    #endregion

    /// <summary>
    /// Every member is static, and many are extension methods on document nodes, styles and
    /// settings. The static state is the font table, the character-range data and the public
    /// DefaultEncoding field. The font table is filled during type initialization and is only read
    /// afterwards.
    /// </summary>
    internal static class SerializationUtilities
    {
       
        public const string HYPERLINK_STYLE = "Hyperlink";
        public const string LIST_PARAGRAPH_STYLE = "ListParagraph";
        /// <summary>
        /// Also used as the key of the Roman entry in the hard-coded font table. A lookup of this
        /// default name therefore finds data even when the GDI enumeration fails, because that
        /// entry is added outside the try block.
        /// </summary>
        public const string DefualtFontName = "Times New Roman";
        /// <summary>
        /// Also used as the key of the SimSun entry in the hard-coded font table, so looking up
        /// this theme default always finds an entry.
        /// </summary>
        public const string DefualtEastAsianThemeFontName = "SimSun";

		/// <summary>
		/// <see cref="TextDocumentHasCapitalizedTextPropertyKey"/>
		/// </summary>
		public const string HadCapitalizedTextCustomAttributeName = "IG_HadCapitalizedText";

		/// <summary>
		/// <see cref="TextDocumentHasMultipleSelectionsPropertyKey"/>
		/// </summary>
		public const string HasMultipleSelectionsCustomAttributeName = "IG_HasMultipleSelections";

		/// <summary>
		/// <see cref="RichTextNodePropertiesBase.HighlightAsUnsupportedKey"/>
		/// </summary>
		public const string HighlightAsUnsupportedCustomAttributeName = "HighlightAsUnsupported";

		/// <summary>
		/// If encountered on the root node, then the node should not be checked for 
		/// <see cref="TextDocumentHasMultipleSelections"/> or have attributes removed
		/// because it is simply a clone of another node.
		/// </summary>
		public const string IsClipboardRootNodeCloneCustomAttributeName = "IsClipboardRootNodeClone";

		/// <summary>
		/// <see cref="TextDocumentHasUnsupportedPropertyKey"/>
		/// </summary>
		public const string IsUnsupportedCustomAttributeName = "IG_IsUnsupported";

        /// <summary>
        /// <see cref="TextDocumentLoadedFromPlainTextPropertyKey"/>
        /// </summary>
        public const string LoadedFromPlainTextAttributeName = "IG_LoadedFromPlainText";

		/// <summary>
		/// <see cref="RichTextNodePropertiesBase.ParagraphMarkUnselectedKey"/>
		/// </summary>
		public const string ParagraphMarkUnselectedCustomAttributeName = "IG_ParagraphMarkUnselected";

        /// <summary>
        /// <see cref="TextDocumentHasPrecedingListIndicatorTextPropertyKey"/>
        /// </summary>
        public const string PrecedingListIndicatorTextCustomAttributeName = "IG_PrecedingListIndicatorText";

        /// <summary>
        /// Several entries in the hard-coded font table pass this same value as their single
        /// character set. Nothing else in this class reads the constant.
        /// </summary>
        public const int SymbolCharSet = 2;

        /// <summary>
        /// The default encoding used for binary operations for when the 
        /// corresponding property hasn't been set or cannot be accessed.
        /// </summary>
        public static Encoding DefaultEncoding = Encoding.Default;

        #region Members

        /// <summary>
        /// GetExtendedFontInfo returns this object when asked for default info. Every such caller
        /// gets the same instance, not a fresh copy, so anything done to it is seen by later
        /// callers.
        /// </summary>
        private static readonly ExtendedFontInfo _defaultExtendedFontInfo = new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Default, 0);

        /// <summary>
        /// Ranges searched by BinarySearchCharacterRanges in GetCharacterType; a character found in
        /// one is classed EastAsian. The search decides which half to keep by comparing c with each
        /// probed range's End. It can only find a range reliably when the entries are in ascending
        /// order and don't overlap, so a new range must go in its ascending position.
        /// </summary>
        private static List<CharacterRange> _eastAsianCharacterRanges = new List<CharacterRange>()
            {
                new CharacterRange('\u1100', '\u11FF'),
                new CharacterRange('\u2E80', '\u2EF3'),
                new CharacterRange('\u2F00', '\u2FD5'),
                new CharacterRange('\u2FF0', '\u3003'), // CJK Ideographic Description Characters
                new CharacterRange('\u3041', '\u309F'),
                new CharacterRange('\u30A0', '\u30FF'),
                new CharacterRange('\u3105', '\u312D'),
                new CharacterRange('\u3131', '\u318E'),
                new CharacterRange('\u3190', '\u319F'),
                new CharacterRange('\u31A0', '\u31BA'),
                new CharacterRange('\u31C0', '\u31E3'),
                new CharacterRange('\u31F0', '\u31FF'),
                new CharacterRange('\u3400', '\u4DB5'),
                new CharacterRange('\u4E00', '\u9FCC'),
                new CharacterRange('\uA000', '\uA48C'),
                new CharacterRange('\uA4D0', '\uA4FF'),
                new CharacterRange('\uA490', '\uA4C6'),
                new CharacterRange('\uA960', '\uA97C'),
                new CharacterRange('\uAC00', '\uD7A3'), // Hangul Syllables
                new CharacterRange('\uD7B0', '\uD7FB'),
                new CharacterRange('\uF900', '\uFAD9'), 
                new CharacterRange('\uFF01', '\uFFEE')  // Halfwidth and Fullwidth Forms
            };

        /// <summary>
        /// Null until the first call to IsLetterlikeSymbol, which builds the range on demand
        /// instead of at type load.
        /// </summary>
        private static CharacterRange? _letterlikeCharRange = null;

        /// <summary>
        /// Built during static initialization by PopulateFontInfoMappings. C# runs static field
        /// initializers in textual order, so this one runs after the fields above; the builder
        /// reads only constants. Keys use the dictionary's default ordinal, case-sensitive
        /// comparer, so "arial" does not find "Arial".
        /// </summary>
        private static Dictionary<string, ExtendedFontInfo> _fontInfoMappings = PopulateFontInfoMappings();
        #endregion //Members

        #region BinarySearchCharacterRanges

        /// <summary>
        /// Finds the list element whose range contains c. rangeGetter lets the same search work on
        /// any element type that carries a CharacterRange. The list must be sorted ascending by
        /// range with no overlaps. On a hit it returns the index; on a miss it returns the bitwise
        /// complement of the insertion point, the same convention as List.BinarySearch. Example
        /// with ranges [A–C] and [X–Z] and c = 'M': probe 0 ends at C, below M, so start becomes 1.
        /// Probe 1 does not contain M and Z is not below M, so end becomes 0. The loop stops and
        /// returns ~1, which is -2.
        /// </summary>
        public static int BinarySearchCharacterRanges<C>(char c, IList<C> list,
            Func<C, CharacterRange> rangeGetter)
        {
            int startIndex = 0;
            // For an empty list endIndex is -1, the loop never runs, and the result is ~0 = -1, a
            // miss.
            int endIndex = list.Count - 1;
            while (startIndex <= endIndex)
            {
                // Note: This is equivalent to (startIndex + endIndex) / 2, but doesn't risk overflow
                // error if the indices are very large.
                int currentIndex = startIndex + (endIndex - startIndex) / 2;
                // rangeGetter runs once per probe, so it runs about log2(n) + 1 times at most, not
                // once per element.
                CharacterRange range = rangeGetter(list[currentIndex]);
                if (range.Contains(c))
                    return currentIndex;

                // Contains has already failed here. If the probed range ends before c, a match can
                // only lie to the right; otherwise c lies before the range's start, so the search
                // moves left.
                if (range.End < c)
                    startIndex = currentIndex + 1;
                else
                    endIndex = currentIndex - 1;
            } // end of while (startIndex <= endIndex)
            // ~startIndex is negative for every startIndex of zero or more, so callers test index
            // >= 0 for a hit. Applying ~ to the result again gives the position where a range
            // covering c would be inserted.
            return ~startIndex;
        } // end of BinarySearchCharacterRanges

        #endregion //BinarySearchCharacterRanges
        
        #region CreateEmptyRootNode

        /// <summary>
        /// Builds the smallest valid document tree: a root holding one body, which holds one empty
        /// paragraph. Each call creates new nodes, so the result can be filled in without touching
        /// any other document.
        /// </summary>
        public static DocumentRootNode CreateEmptyRootNode()
        {
            DocumentRootNode root = new DocumentRootNode();
            // Object and collection initializers build the nested children in one expression; the
            // body node gets its own NodeCollection before it is added to the root's.
            root.ChildNodes = new NodeCollection
            {
                new DocumentBodyNode
                {
                    ChildNodes = new NodeCollection
                    {
                        new ParagraphNode()
                    }
                }
            };
            return root;
        } // end of CreateEmptyRootNode

        #endregion //CreateEmptyRootNode
        
		#region DebugVerifyNotNull

		/// <summary>
		/// Because of Conditional("DEBUG"), call sites are dropped, argument expression and all,
		/// unless the DEBUG symbol is defined. Even in DEBUG builds the empty body checks nothing
		/// at run time. Only the attribute on the parameter gives it meaning, for the static
		/// checker.
		/// </summary>
		[Conditional("DEBUG")]
		public static void DebugVerifyNotNull<T>([ValidatedNotNull] T instance)
			where T : class
		{
			// Note: This attribute is required to get the code contracts compiler to track not null
			// status.
		} // end of DebugVerifyNotNull

		// Add this attribute to a parameter or field of a class then you can use Contract.Requires
		// to verify that the value is not null and that will get properly recognized by the code
		// contract checker.
		private sealed class ValidatedNotNullAttribute : Attribute { }

		#endregion // DebugVerifyNotNull

		#region GetCharacterType

		/// <summary>
		/// Run formatting can override the character's own class. When the settings ask for
		/// complex-script formatting or right-to-left, every character is ComplexScript whatever
		/// its code point. Null settings never force this, and the call falls through to the
		/// code-point rules.
		/// </summary>
		public static CharacterType GetCharacterType(char c, CharacterSettings characterSettings)
        {
            if (ShouldForceComplexScript(characterSettings))
                return CharacterType.ComplexScript;
            
            return GetCharacterType(c);
        }

        /// <summary>
        /// Classifies one UTF-16 code unit by a fixed sequence of checks, and the first match wins.
        /// The order is: ASCII, the letterlike block, a short list of single code points,
        /// U+0080–U+00FF, Cyrillic, part of the private use area, then the East Asian ranges, with
        /// ComplexScript as the catch-all. Example: U+00E9 misses the first three checks and lands
        /// in U+0080–U+00FF as HighAnsi, and U+4E00 falls in an East Asian range. Surrogate halves
        /// are classed one at a time and match no range, so they end up ComplexScript.
        /// </summary>
        public static CharacterType GetCharacterType(char c)
        {
            if (c < '\u0080') // 127 is the last ASCII value
                return CharacterType.Ascii;

            // Checked before the switch so that the whole U+2100–U+214F block counts as HighAnsi
            // without listing each member.
            if (IsLetterlikeSymbol(c))
                return CharacterType.HighAnsi;

            switch (c)
            {
                // These single code points lie above U+00FF but are classed with the U+0080–U+00FF
                // half as HighAnsi; every case falls through to the one return below.
                case '\u0152':
                case '\u0153':
                case '\u0160':
                case '\u0161':
                case '\u0178':
                case '\u017d':
                case '\u017e':
                case '\u0192':

                case '\u02c6':
                case '\u02dc':
                case '\u2013':
                case '\u2014':
                case '\u2018':
                case '\u2019':
                case '\u201a':
                case '\u201c':
                case '\u201d':
                case '\u201e':
                case '\u2020':
                case '\u2022':
                case '\u2026':

                case '\u2030':
                case '\u2039':
                case '\u203a':
                case '\u20ac':
                    return CharacterType.HighAnsi;
            }
            // 128 - 255 is the ANSI char set
            if ('\u0080' <= c && c <= '\u00FF')
                return CharacterType.HighAnsi;
            // 0400 - 04ff is the Cyrillic char set
            if ('\u0400' <= c && c <= '\u04FF')
                return CharacterType.HighAnsi;

            // In Pua area(Private Use Area) used by symbol method
            if ('\uF020' <= c && c <= '\uf0ff')
                return CharacterType.HighAnsi;

            // The getter is the identity because this list already holds CharacterRange values.
            // Only the sign of the result is used; the insertion point of a miss is ignored.
            int index = SerializationUtilities.BinarySearchCharacterRanges<CharacterRange>(c, _eastAsianCharacterRanges, (r) => r);
            if (index >= 0)
                return CharacterType.EastAsian;

            // Anything not caught above lands here, for example Arabic or Hebrew letters, since no
            // range above covers U+0590–U+06FF.
            return CharacterType.ComplexScript;
        } // end of GetCharacterType

	    /// <summary>
	    /// Builds the nullable range on first use and then reads .Value. Once the field is set,
	    /// later calls skip the construction.
	    /// </summary>
	    private static bool IsLetterlikeSymbol(char c)
	    {
		    if (_letterlikeCharRange == null)
			    _letterlikeCharRange = new CharacterRange('\u2100', '\u214F');

		    return _letterlikeCharRange.Value.Contains(c);
	    } // end of IsLetterlikeSymbol

        #endregion //GetCharacterType

		#region GetDefaultFont

		/// <summary>
		/// Picks one font from the four slots of a FontSettings. A ComplexScript or EastAsia hint
		/// returns that slot when it is set. Any other hint, or a hinted slot that is empty, falls
		/// back to Ascii, then HighAnsi, then EastAsia, then ComplexScript. Example: hint EastAsia
		/// with EastAsia and Ascii unset and HighAnsi set returns HighAnsi. Null settings, or four
		/// empty slots, give null.
		/// </summary>
		public static RichTextFont? GetDefaultFont(FontSettings settings) 
		{
			if (settings == null)
				return null;

			switch(settings.Hint)
			{
				case FontUsageHint.ComplexScript:
					if (settings.ComplexScript != null)
						return settings.ComplexScript;
					break;
				case FontUsageHint.EastAsia:
					if (settings.EastAsia != null)
						return settings.EastAsia;
					break;
			}

			// The ?? chain returns the first non-null slot. EastAsia and ComplexScript appear
			// again so that a hint whose own slot is empty can still return the other one.
			return settings.Ascii ?? settings.HighAnsi ?? settings.EastAsia ?? settings.ComplexScript;
		} // end of GetDefaultFont

		#endregion // GetDefaultFont

		#region GetEnumValues

		/// <summary>
		/// Lists the members of an enum by reflection. GetFields with no binding flags returns
		/// public fields, including an enum's instance value__ field. The IsLiteral filter removes
		/// that field and keeps the constants, each read with GetValue(null) and unboxed to T. The
		/// query is deferred, so the reflection runs again every time the result is enumerated.
		/// </summary>
		internal static IEnumerable<T> GetEnumValues<T>() where T : struct
        {
            return typeof(T).GetFields()
                            .Where(f => f.IsLiteral)
                            .Select(f => (T)f.GetValue(null));
        }
        #endregion

		#region GetExtendedFontInfo

		/// <summary>
		/// Looks the name up in two steps: first as given, then as the all-ASCII name
		/// GetSafeFontName finds for the same family. A family given under a non-ASCII name can
		/// therefore still match an entry stored under an ASCII one. Example: "Arial" hits at once.
		/// When both lookups miss, or the name is null, getDefaultFontInfo chooses between the
		/// shared default object and null.
		/// </summary>
		public static ExtendedFontInfo GetExtendedFontInfo(string fontName, bool getDefaultFontInfo = false)
        {
            if (fontName != null)
			{
				ExtendedFontInfo extendedFontInfo;
				if (_fontInfoMappings.TryGetValue(fontName, out extendedFontInfo))
					return extendedFontInfo;

				// Reached only on a miss. For a name that is already all ASCII, GetSafeFontName
				// returns the same string, and the second lookup just repeats the first.
				string safeFontName = GetSafeFontName(fontName);
				if (_fontInfoMappings.TryGetValue(safeFontName, out extendedFontInfo))
					return extendedFontInfo;
            }

            // Callers that cannot handle null pass true and get the shared DontCare/Default entry,
            // which has a single character set.
            if (getDefaultFontInfo)
            {
                return _defaultExtendedFontInfo;
            }
            return null;
        } // end of GetExtendedFontInfo

        #endregion //GetExtendedFontInfo
		
		#region PopulateFontInfoMappings

        /// <summary>
        /// Builds the font table during type initialization. The hard-coded entries go in first,
        /// outside the try, so they are present whatever happens next. The enumeration of installed
        /// fonts then adds to, or extends, the same dictionary. An exception from the enumeration
        /// is swallowed, and any entries it added before failing stay. An exception from the
        /// hard-coded step is not caught, so it would fail the class's type initialization.
        /// </summary>
        private static Dictionary<string, ExtendedFontInfo> PopulateFontInfoMappings()
        {
            Dictionary<string, ExtendedFontInfo> fontInfoMappings = new Dictionary<string, ExtendedFontInfo>();
            // Must run before the enumeration: the GDI callback only adds character sets to names
            // already present, so hard-coded family and pitch values win over what GDI reports.
            PrePopulateFontInfoMappings(fontInfoMappings);
            try
            {
                // Note: This is a permission demand, so putting it into the try block will allow the failure
                // to be caught and the pre-populated mappings to be used instead.
                PopulateFontInfoMappingsUnsafe(fontInfoMappings);
            }
            catch
            {
            }
            return fontInfoMappings;
        } // end of PopulateFontInfoMappings

        /// <summary>
        /// Each key must be unique. Add throws on a duplicate, and since this runs during type
        /// initialization outside any try, one repeated name would make every use of the class
        /// fail. ExtendedFontInfo is built from a family, a pitch, and either one character-set
        /// value or an array of them. Names with a leading @ are separate keys, and no lookup here
        /// strips the prefix.
        /// </summary>
        private static void PrePopulateFontInfoMappings(Dictionary<string, ExtendedFontInfo> m)
        {
            // Prepopulate the list of font names with associated char sets based on data we have observed in various RTF's.
            m.Add("@Arial Unicode MS", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238 }));
            m.Add("@Batang", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@BatangChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@DengXian", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("@DFKai-SB", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, new int[] { 0, 136 }));
            m.Add("@Dotum", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@DotumChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@FangSong", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("@Gulim", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@GulimChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@Gungsuh", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@GungsuhChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@HGGothicE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 128));
            m.Add("@HGGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 128));
            m.Add("@HGKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            m.Add("@HGMaruGothicMPRO", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            m.Add("@HGMinchoE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGPGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGPGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            m.Add("@HGPGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            m.Add("@HGPKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("@HGPMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("@HGPMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGPSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGPSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGPSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("@HGSeikaishotaiPRO", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            m.Add("@HGSGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGSGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            m.Add("@HGSGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            m.Add("@HGSKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("@HGSMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("@HGSMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            m.Add("@HGSSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGSSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@HGSSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("@KaiTi", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("@Malgun Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 186, 204 }));
            m.Add("@Meiryo", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@Meiryo UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@Microsoft JhengHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 136, 161 }));
            m.Add("@Microsoft JhengHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 136, 161 }));
            m.Add("@Microsoft MHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 136, 161, 162, 186, 204, 238 }));
            m.Add("@Microsoft NeoGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("@Microsoft YaHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 134, 161, 162, 204, 238 }));
            m.Add("@Microsoft YaHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 134, 161, 162, 204, 238 }));
            m.Add("@MingLiU", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 136 }));
            m.Add("@MingLiU_HKSCS", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("@MingLiU_HKSCS-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("@MingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("@MS Gothic", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@MS Mincho", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@MS PGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@MS PMincho", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@MS UI Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("@NSimSun", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("@PMingLiU", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("@PMingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("@SimHei", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("@SimSun", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 134 }));
            m.Add("@SimSun-ExtB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("@Yu Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 204 }));
            // Entries without the @ prefix start here; several repeat the data of an @-prefixed
            // entry above under the plain name.
            m.Add("Agency FB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Aharoni", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 177));
            m.Add("Aldhabi", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 178 }));
            m.Add("Algerian", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Andalus", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 178 }));
            m.Add("Andy", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Angsana New", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("AngsanaUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Aparajita", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Arabic Typesetting", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, new int[] { 0, 162, 178, 186, 238 }));
            m.Add("Arial", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("Arial Black", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Arial Narrow", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Arial Rounded MT Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Arial Unicode MS", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238 }));
            m.Add("Arimo", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 186, 204, 238 }));
            m.Add("Baskerville Old Face", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Batang", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("BatangChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("Bauhaus 93", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Bell MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Berlin Sans FB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Berlin Sans FB Demi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Bernard MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Blackadder ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Bodoni MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Bodoni MT Black", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Bodoni MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Bodoni MT Poster Compressed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 162 }));
            m.Add("Book Antiqua", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Bookman Old Style", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Bookshelf Symbol 7", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            m.Add("Bradley Hand ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Britannic Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Broadway", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Browallia New", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("BrowalliaUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Brush Script MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Buxton Sketch", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Calibri", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Calibri Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Californian FB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Calisto MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Cambria", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Cambria Math", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Candara", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Castellar", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Centaur", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Century", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Century Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Century Schoolbook", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Chiller", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Colonna MT", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Comic Sans MS", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Consolas", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Constantia", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Cooper Black", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Copperplate Gothic Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Copperplate Gothic Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Corbel", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Cordia New", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("CordiaUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Courier", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            m.Add("Courier New", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("Curlz MT", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("DaunPenh", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("David", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            m.Add("DejaVu Sans", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("DejaVu Sans Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("DejaVu Sans Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("DejaVu Sans Mono", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 161, 162, 163, 178, 186, 204, 238 }));
            m.Add("DejaVu Serif", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("DejaVu Serif Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("DengXian", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("DFKai-SB", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, new int[] { 0, 136 }));
            m.Add("DilleniaUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("DokChampa", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Dotum", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("DotumChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("Ebrima", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 162, 186, 238 }));
            m.Add("Edwardian Script ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Elephant", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Engravers MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Eras Bold ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Eras Demi ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Eras Light ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Eras Medium ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Estrangelo Edessa", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("EucrosiaUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Euphemia", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("FangSong", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("Felix Titling", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Fixedsys", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            m.Add("Footlight MT Light", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Forte", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Franklin Gothic Book", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Franklin Gothic Demi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Franklin Gothic Demi Cond", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Franklin Gothic Heavy", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Franklin Gothic Medium", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Franklin Gothic Medium Cond", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("FrankRuehl", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            m.Add("FreesiaUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Freestyle Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("French Script MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Gabriola", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Gadugi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Garamond", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Gautami", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Gentium Basic", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 162, 238 }));
            m.Add("Gentium Book Basic", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 162, 238 }));
            m.Add("Georgia", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Gigi", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Gill Sans MT", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Gill Sans MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Gill Sans MT Ext Condensed Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Gill Sans Ultra Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Gill Sans Ultra Bold Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Gisha", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 177 }));
            m.Add("Gloucester MT Extra Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Goudy Old Style", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Goudy Stout", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Gulim", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("GulimChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("Gungsuh", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("GungsuhChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("Haettenschweiler", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Harlow Solid Italic", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Harrington", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("HGGothicE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 128));
            m.Add("HGGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 128));
            m.Add("HGKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            m.Add("HGMaruGothicMPRO", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            m.Add("HGMinchoE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGPGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGPGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            m.Add("HGPGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            m.Add("HGPKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("HGPMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("HGPMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGPSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGPSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGPSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("HGSeikaishotaiPRO", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            m.Add("HGSGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGSGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            m.Add("HGSGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            m.Add("HGSKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("HGSMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("HGSMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            m.Add("HGSSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGSSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("HGSSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            m.Add("High Tower Text", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Impact", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Imprint MT Shadow", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Informal Roman", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("IrisUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Iskoola Pota", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("JasmineUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Jing Jing", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Jokerman", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Juice ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("KaiTi", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("Kalinga", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Kartika", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Khmer UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("KodchiangUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Kokila", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Kootenay", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Kristen ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Kunstler Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Lao UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Latha", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Leelawadee", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Levenim MT", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 177));
            m.Add("LilyUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 222 }));
            m.Add("Lindsey", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Lucida Bright", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Lucida Calligraphy", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Lucida Console", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 161, 162, 204, 238 }));
            m.Add("Lucida Fax", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Lucida Handwriting", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Lucida Sans", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Lucida Sans Typewriter", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            m.Add("Lucida Sans Unicode", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 177, 186, 204, 238 }));
            m.Add("Magneto", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Maiandra GD", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Malgun Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 186, 204 }));
            m.Add("Mangal", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Marlett", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            m.Add("Matura MT Script Capitals", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Meiryo", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("Meiryo UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("Microsoft Himalaya", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Microsoft JhengHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 136, 161 }));
            m.Add("Microsoft JhengHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 136, 161 }));
            m.Add("Microsoft MHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 136, 161, 162, 186, 204, 238 }));
            m.Add("Microsoft NeoGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 129, 161, 162, 186, 204, 238 }));
            m.Add("Microsoft New Tai Lue", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Microsoft PhagsPa", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Microsoft Sans Serif", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 222, 238 }));
            m.Add("Microsoft Tai Le", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Microsoft Uighur", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 178 }));
            m.Add("Microsoft YaHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 134, 161, 162, 204, 238 }));
            m.Add("Microsoft YaHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 134, 161, 162, 204, 238 }));
            m.Add("Microsoft Yi Baiti", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("MingLiU", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 136 }));
            m.Add("MingLiU_HKSCS", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("MingLiU_HKSCS-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("MingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("Miramonte", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Miriam", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            m.Add("Miriam Fixed", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 177));
            m.Add("Mistral", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Modern", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 255));
            m.Add("Modern No. 20", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Moire", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Moire ExtraBold", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Moire Light", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Mongolian Baiti", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Monotype Corsiva", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("MoolBoran", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Motorwerk", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("MS Gothic", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("MS Mincho", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("MS Outlook", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            m.Add("MS PGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("MS PMincho", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("MS Reference Sans Serif", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("MS Reference Specialty", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            m.Add("MS Sans Serif", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("MS Serif", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("MS UI Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 161, 162, 186, 204, 238 }));
            m.Add("MT Extra", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            m.Add("MV Boli", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Myanmar Text", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Narkisim", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            m.Add("News Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Niagara Engraved", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Niagara Solid", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Nina", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Nirmala UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("NSimSun", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("Nyala", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 162, 186, 238 }));
            m.Add("OCR A Extended", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 0));
            m.Add("OCRB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            m.Add("Old English Text MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Onyx", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("OpenSymbol", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Palace Script MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Palatino Linotype", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Papyrus", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Parchment", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Pericles", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Pericles Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Perpetua", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Perpetua Titling MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Pescadero", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Plantagenet Cherokee", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Playbill", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("PMingLiU", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("PMingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 136 }));
            m.Add("Poor Richard", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Pristina", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Quartz MS", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            m.Add("Raavi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Rage Italic", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Ravie", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Rockwell", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Rockwell Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Rockwell Extra Bold", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Rod", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 177));
            m.Add("Roman", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 255));
            m.Add("Sakkal Majalla", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 162, 178, 186, 238 }));
            m.Add("Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 255));
            m.Add("Script MT Bold", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Segoe Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Segoe Keycaps", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Segoe Marker", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Segoe Print", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Segoe Script", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Segoe UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("Segoe UI Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("Segoe UI Mono", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            m.Add("Segoe UI Semibold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("Segoe UI Semilight", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("Segoe UI Symbol", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Segoe WP", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Segoe WP Black", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Segoe WP Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Segoe WP Semibold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Segoe WP SemiLight", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Shonar Bangla", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Showcard Gothic", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Shruti", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("SimHei", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("Simplified Arabic", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 178 }));
            m.Add("Simplified Arabic Fixed", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 178 }));
            // Keyed through the constant, so the entry and DefualtEastAsianThemeFontName can't
            // differ. Its data matches the @SimSun entry.
            m.Add(DefualtEastAsianThemeFontName, new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 134 }));
            m.Add("SimSun-ExtB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, new int[] { 0, 134 }));
            m.Add("SketchFlow Print", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, new int[] { 0, 162, 163, 186, 238 }));
            m.Add("Small Fonts", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Snap ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Stencil", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Sylfaen", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Symbol", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            m.Add("System", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Tahoma", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 222, 238 }));
            m.Add("Tempus Sans ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            m.Add("Terminal", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 255));
            // Keyed through DefualtFontName, so GetExtendedFontInfo for the default font name
            // finds this hard-coded data even when GDI enumeration fails.
            m.Add(DefualtFontName, new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 177, 178, 186, 204, 238 }));
            m.Add("Traditional Arabic", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, new int[] { 0, 178 }));
            m.Add("Trebuchet MS", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 186, 204, 238 }));
            m.Add("Tunga", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Tw Cen MT", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Tw Cen MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Tw Cen MT Condensed Extra Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 238 }));
            m.Add("Urdu Typesetting", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, new int[] { 0, 162, 178, 186, 238 }));
            m.Add("Utsaah", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Vani", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Verdana", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 161, 162, 163, 186, 204, 238 }));
            m.Add("Vijaya", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Viner Hand ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Vivaldi", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Vladimir Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            m.Add("Vrinda", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Wasco Sans", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            m.Add("Webdings", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            m.Add("Wide Latin", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            m.Add("Wingdings", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            m.Add("Wingdings 2", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            m.Add("Wingdings 3", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            m.Add("Yu Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, new int[] { 0, 128, 204 }));
        }

        /// <summary>
        /// Enumerates installed fonts through GDI against the screen device context, which GetDC
        /// returns for a null window. The LOGFONT asks for every character set and leaves the face
        /// name unset, so EnumFontFamiliesEx reports each face once per supported character set. It
        /// calls the helper's callback synchronously for each report. The LOGFONT is copied to
        /// unmanaged memory because the native call takes a pointer. The finally block releases the
        /// DC and frees that memory even if the call throws.
        /// </summary>
        [SecuritySafeCritical]
        private static void PopulateFontInfoMappingsUnsafe(Dictionary<string, ExtendedFontInfo> fontInfoMappings)
        {
            IntPtr pDC = IntPtr.Zero;
		    IntPtr pLogFont = IntPtr.Zero;
			// The helper object brings the target dictionary into the callback. The callback gets
			// no managed state from GDI, and lParam is passed as IntPtr.Zero here.
			SerializationUtilities.PopulateFontInfoMappingsHelper populateFontInfoMappingsHelper = new SerializationUtilities.PopulateFontInfoMappingsHelper(fontInfoMappings);
		    try
		    {
			    // Lock onto the DC
			    pDC = NativeWindowMethods.GetDC(IntPtr.Zero);
			    NativeWindowMethods.LOGFONT lFont = new NativeWindowMethods.LOGFONT();
			    lFont.lfCharSet = 1; // DEFAULT_CHARSET
			    pLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(lFont));
			    Marshal.StructureToPtr(lFont, pLogFont, true);
			    // The call returns only after every callback has run, so the dictionary is
			    // complete when this method returns.
			    NativeWindowMethods.EnumFontFamiliesEx(pDC, pLogFont,
				    new NativeWindowMethods.FONTENUMPROC(populateFontInfoMappingsHelper.EnumFontFamExProc), IntPtr.Zero, 0);
		    }
		    finally
		    {
			    // Release the DC
			    NativeWindowMethods.ReleaseDC(IntPtr.Zero, pDC);

			    if (pLogFont != IntPtr.Zero)
				    Marshal.FreeHGlobal(pLogFont);
		    }
		} // end of PopulateFontInfoMappingsUnsafe

		/// <summary>
		/// Holds the dictionary being filled, so that its instance method EnumFontFamExProc can be
		/// wrapped in a FONTENUMPROC delegate.
		/// </summary>
		private class PopulateFontInfoMappingsHelper
		{
			private readonly Dictionary<string, ExtendedFontInfo> _fontInfoMappings;

			public PopulateFontInfoMappingsHelper(Dictionary<string, ExtendedFontInfo> fontInfoMappings)
			{
				this._fontInfoMappings = fontInfoMappings;
			} // end of constructor

			/// <summary>
			/// Runs once per enumerated face and character set. It skips faces with no name and
			/// splits lfPitchAndFamily into a family part and a pitch part. It then either adds the
			/// reported character set to an existing entry or creates a new entry from GDI's data.
			/// Returning 1, which is non-zero, tells GDI to go on enumerating, and every path here
			/// returns 1.
			/// </summary>
			[SecuritySafeCritical]
			public int EnumFontFamExProc(ref NativeWindowMethods.ENUMLOGFONT lpelf, ref NativeWindowMethods.NEWTEXTMETRIC lpntm, uint FontType, IntPtr lParam)
			{
				string fontName = lpelf.elfLogFont.lfFaceName;
				// Nameless faces can't become dictionary keys, so they are skipped and enumeration
				// continues.
				if (string.IsNullOrEmpty(fontName))
					return 1;

				// 112 is 0x70, which keeps bits 4–6 of the byte. -113 is ~0x70; cast to byte it
				// keeps 0x8F, every other bit. Example: a byte of 0x22 gives family bits 0x20 and
				// pitch bits 0x02.
				NativeWindowMethods.FontPitchAndFamily familyBits = (NativeWindowMethods.FontPitchAndFamily)(byte)(lpelf.elfLogFont.lfPitchAndFamily & 112);
				NativeWindowMethods.FontPitchAndFamily pitchBits = (NativeWindowMethods.FontPitchAndFamily)(byte)(lpelf.elfLogFont.lfPitchAndFamily & -113);
				FontFamilyInternal fontFamilyInternal;
				RtfFontPitch rtfFontPitch;
				// The family part is first compared with DEFAULT_PITCH, and values that match none
				// of the listed constants also map to DontCare. Any unrecognized family value
				// therefore reads as DontCare.
				if (familyBits == NativeWindowMethods.FontPitchAndFamily.DEFAULT_PITCH)
				{
					fontFamilyInternal = FontFamilyInternal.DontCare;
				}
				else if (familyBits == NativeWindowMethods.FontPitchAndFamily.FF_ROMAN)
				{
					fontFamilyInternal = FontFamilyInternal.Roman;
				}
				else if (familyBits == NativeWindowMethods.FontPitchAndFamily.FF_SWISS)
				{
					fontFamilyInternal = FontFamilyInternal.Swiss;
				}
				else if (familyBits == NativeWindowMethods.FontPitchAndFamily.FF_MODERN)
				{
					fontFamilyInternal = FontFamilyInternal.Modern;
				}
				else if (familyBits == NativeWindowMethods.FontPitchAndFamily.FF_SCRIPT)
				{
					fontFamilyInternal = FontFamilyInternal.Script;
				}
				else if (familyBits == NativeWindowMethods.FontPitchAndFamily.FF_DECORATIVE)
				{
					fontFamilyInternal = FontFamilyInternal.Decorative;
				}
				else
				{
					fontFamilyInternal = FontFamilyInternal.DontCare;
				}
				// Pitch bits that equal none of the three named values, for example because other
				// bits outside the family mask are set, fall back to Default.
				if (pitchBits == NativeWindowMethods.FontPitchAndFamily.DEFAULT_PITCH)
				{
					rtfFontPitch = RtfFontPitch.Default;
				}
				else if (pitchBits == NativeWindowMethods.FontPitchAndFamily.FIXED_PITCH)
				{
					rtfFontPitch = RtfFontPitch.Fixed;
				}
				else if (pitchBits == NativeWindowMethods.FontPitchAndFamily.VARIABLE_PITCH)
				{
					rtfFontPitch = RtfFontPitch.Variable;
				}
				else
				{
					rtfFontPitch = RtfFontPitch.Default;
				}
				// The character set of this one report. The same face arrives once per set, and
				// that is how a single entry gathers several sets.
				byte charSet = lpelf.elfLogFont.lfCharSet;
				ExtendedFontInfo extendedFontInfo;
				// An existing entry keeps its family and pitch, whether it was hard-coded or
				// created by an earlier callback for another character set of the same face. Only
				// the new character set is added. Example: Arial reported under a further
				// character set extends the hard-coded Arial entry. A new name gets an entry with
				// a single character set, built from GDI's family and pitch.
				if (this._fontInfoMappings.TryGetValue(fontName, out extendedFontInfo))
				{
					extendedFontInfo.AddCharSet(charSet);
				}
				else
				{
					// Assignment through the indexer; TryGetValue has just shown that the key is
					// absent.
					this._fontInfoMappings[fontName] = new ExtendedFontInfo(fontFamilyInternal, rtfFontPitch, charSet);
				}
				return 1;
			}

		} // end of nested class

		#endregion //PopulateFontInfoMappings

		#region GetListInformation

		/// <summary>
		/// Builds the wrappers needed for saving: one ListWrapper per document list, one per list
		/// style that has a template, and the distinct ListTemplateWrappers they refer to.
		/// Templates used by document lists are wrapped once each and shared, so several lists on
		/// one template reach the same ListTemplateWrapper. Style-derived wrappers come first in
		/// the output, followed by the document ones. Document list Ids must be unique, because
		/// they key a dictionary and ToDictionary throws on a repeated key.
		/// </summary>
		public static void GetListInformation(DocumentRootNode rootNode,
            out IEnumerable<ListWrapper> listWrappers, out IEnumerable<ListTemplateWrapper> listTemplateWrappers)
        {
            // Treated as empty when the root has no style collection, so the OfType query below
            // still works.
            var stylesList = rootNode.Styles ?? Enumerable.Empty<RichTextStyleBase>();

            // Ensure that the list format gets created first followed by the templates to ensure correct binary file format numbering.

            // Only one Word "ListTemplate" gets written per unique ListTemplate even if multiple RichTextLists use it, but we do gather the distinct ListTemplate's for each ListWrapper we create and "upgrade" the ListTemplate for each group of ListWrapper's using the same ListTemplate.
            // ListWrapper sprmPListId is replaced by ListId from Id

            var sharedTemplateWrappers = rootNode.Lists.Select(list => new { list, template = list.Template })
                                                       .Where(a => a.template != null)
                                                       .Select(a => a.template)
                                                       .Distinct()
                                                       .Select(t => new ListTemplateWrapper(t))
                                                       .ToDictionary(w => w.ListTemplate);

            // Each document list is wrapped with the shared template dictionary, so lists on one
            // template get one wrapper. That dictionary was built after Distinct and with null
            // templates filtered out, so no key repeats in it.
            var listWrappersFromDocument = rootNode.Lists.Select(l => ListWrapper.CreateForSaving(l, rootNode, sharedTemplateWrappers: sharedTemplateWrappers));
            // Indexed by list Id so that the Ids generated for style lists below can be chosen not
            // to clash with any document list.
            var listsFromDocumentById = listWrappersFromDocument.ToDictionary(w => w.List.Id);

            // Generate a ListWrapper for each ListStyle in the Style collection that has a list.
            // We do not want to add a ListWrapper for every list here because lists can be grouped by style,
            // so we must look in the current lists to see if the style is already there. 
            var listWrappersFromStyles = (stylesList.OfType<ListStyle>())
                .Where(listStyle => listStyle.Template != null)
                .Select(listStyle =>
                    {
                        // Creates a list just for the save output, carrying the list style's Id
                        // and a generated Id. Example: a style with Id "Bullets" gets
                        // "$ListStyle_Num$.Bullets", or "$ListStyle_Num$.Bullets_1" if a document
                        // list already uses that Id.
                        RichTextList list = new RichTextList()
                        {
                            ListStyleId = listStyle.Id,
                            Id = SerializationUtilities.GetUniqueIdForListWrapper("$ListStyle_Num$." + listStyle.Id, listsFromDocumentById),
                        };

                        // Passes the style's own template as listStyle, and no shared dictionary,
                        // unlike the wrappers for document lists.
                        return ListWrapper.CreateForSaving(
                            list: list, 
                            rootNode: rootNode, 
                            listStyle: listStyle.Template, 
                            sharedTemplateWrappers: null);
                    });

            // Combine list wrappers from style and list wrappers from the document. The list wrapper from the 
            // document will upgrade the created style's list format if they both point to the same style.
            listWrappers = listWrappersFromStyles.Concat(listWrappersFromDocument).ToList();

            // We need to associate the list wrapper with it's respective list template wrapper
            // so we can write out the information
            // NOTE: using a reference type because it is later used in other places. This makes it so we can do the calculation once in one place and
            // assume the values are set later in another.
            listTemplateWrappers = listWrappers.Select(l => l.ListTemplateWrapper).Distinct().ToList();
        } // end of GetListInformation

		#endregion // GetListInformation

		#region GetTableCellBorderResolutionFlags

		/// <summary>
		/// Maps a border side to the flag that marks it. Start maps to Left and End to Right, and
		/// any other side returns 0, meaning no flag. ShouldIgnoreTableAreaCellSettings depends on
		/// that 0.
		/// </summary>
		public static TableCellBorderResolutionFlags GetIgnoreTableAreaCellSettingsBorderResolutionFlag(BorderSide borderSide)
        {
            switch (borderSide)
            {
                case BorderSide.Start: return TableCellBorderResolutionFlags.Left;
                case BorderSide.Top: return TableCellBorderResolutionFlags.Top;
                case BorderSide.End: return TableCellBorderResolutionFlags.Right;
                case BorderSide.Bottom: return TableCellBorderResolutionFlags.Bottom;
                default:
                    return 0;
            }
        } // end of GetIgnoreTableAreaCellSettingsBorderResolutionFlag

        #endregion //GetTableCellBorderResolutionFlags

		#region GetImageFormatFromFilePath
        /// <summary>
		/// Returns the RichTextImageFormat matching the extension of the file path, or null if the extension is not recognized.
        /// </summary>
        /// <param name="filepath">The file path whose extension is examined.</param>
		public static RichTextImageFormat? GetImageFormatFromFilePath(string filepath)
        {
            // Path.GetExtension returns the text from the last dot, dot included. It returns an
            // empty string when there is no dot and null for a null path.
            string extension = Path.GetExtension(filepath);
            // Lowercasing with the invariant culture makes ".JPG" match. A null extension is
            // passed through unchanged, matches no case, and like an empty or unknown extension
            // gives null. Example: "photo.JFIF" gives ".jfif" and so JpegExif.
            switch (extension == null ? extension : extension.ToLowerInvariant())
            {
                case ".jpeg":
                case ".jpg":
                case ".jpe":
                case ".jfif":
                    // Four spellings of the extension share the one JPEG format.
                    return RichTextImageFormat.JpegExif;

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
                    // Device-independent bitmap.
                    return RichTextImageFormat.Dib;
                case ".bmp":
                    return RichTextImageFormat.Bmp;
            }

            return null;
        } // end of GetImageFormatFromFilePath
		#endregion // GetImageFormatFromFilePath

		#region GetImageToSerialize

		/// <summary>
		/// Chooses the image object to write beside, or instead of, ImageUri. When Image is not
		/// set, ImageResolved is written only if writing both is disallowed, it exists, and either
		/// there is no URI or the URI is not preferred and its extension names no other format.
		/// When Image is set, the resolved image is written unless resolution changed its format;
		/// in that case the original Image is written. Example with both flags false and URI
		/// "a.png": a Png resolved image is returned, and a Jpeg one gives null.
		/// </summary>
		public static RichTextImage GetImageToSerialize(this ImageNode node, bool canSerialiazeBothUriAndImage = true, bool preferUri = true)
        {
            var imageUri = node.ImageUri;
            var image = node.Image;
            var resolvedImage = node.ImageResolved;

            if (image == null)
            {
                // Likely the image was resolved to be the actual bytes of the image (could not have
                // been resolved unless it was never a URI at first).  
                // Simply go ahead and serialize the ImageResolved here instead.
                if (resolvedImage == null || canSerialiazeBothUriAndImage)
                    return null;

                if (imageUri != null)
                {
                    // The URI wins, so the image is left out of the output.
                    if (preferUri)
                        return null;

                    // An unrecognized extension gives null and does not count as a mismatch, so
                    // the resolved image is still returned.
                    var imageFormat = SerializationUtilities.GetImageFormatFromFilePath(imageUri);
                    if (imageFormat.HasValue && imageFormat.Value != resolvedImage.Format)
                        return null;
                }

                return resolvedImage;
            }

            // This path reads ImageResolved.Format, so it expects ImageResolved to be set whenever
            // Image is.
            if (resolvedImage.Format != image.Format)
			{
				// Conversion happened during resolution of URI.
				// Normally this shouldn't happen since we only allow one or the other to be set.
	            return image;
			}

            // Formats agree, so the resolved image, not the Image property, is the one written.
            return resolvedImage;
        } // end of GetImageToSerialize

        #endregion //GetImageToSerialize

		#region GetImageUriToSerialize

		/// <summary>
		/// Counterpart of GetImageToSerialize. It returns ImageUri unless writing both is
		/// disallowed, the URI is not preferred, and GetImageToSerialize with the same flags picks
		/// an image. Example with both flags false: URI "a.png" with a Png resolved image returns
		/// null here, since the image is written instead. With a Jpeg resolved image it returns the
		/// URI. A null URI always gives null.
		/// </summary>
		public static string GetImageUriToSerialize(this ImageNode node, bool canSerialiazeBothUriAndImage = true, bool preferUri = true)
        {
            var imageUri = node.ImageUri;

            // When writing both is allowed, the URI is returned unchanged, whatever image is
            // present.
            if (imageUri == null || canSerialiazeBothUriAndImage)
                return imageUri;

            if (preferUri)
                return imageUri;

            // Same flags as the caller, so both methods judge the same node the same way.
            var image = node.GetImageToSerialize(canSerialiazeBothUriAndImage, preferUri);
            if (image != null)
                return null;

            return imageUri;
        } // end of GetImageUriToSerialize

        #endregion //GetImageUriToSerialize

		#region GetSafeFontName

		/// <summary>
		/// Returns a name made only of ASCII characters when it can find one. That is the input
		/// itself if it is already ASCII, otherwise the first all-ASCII value among the WPF
		/// FontFamily's FamilyNames. If there is none, or FontFamily throws, the input comes back
		/// unchanged. fontName must not be null, since IsFontNameSafe reads its Length first. When
		/// several names are ASCII, the enumeration order of FamilyNames decides which one is
		/// returned.
		/// </summary>
		public static string GetSafeFontName(string fontName)
        {
            if (IsFontNameSafe(fontName))
                return fontName;

			try
			{
				var fontFamily = new FontFamily(fontName);
				// FamilyNames maps each XmlLanguage to the family's name in that language;
				// enumerating it gives key/value pairs, hence .Value.
				foreach (var language in fontFamily.FamilyNames)
				{
					if (IsFontNameSafe(language.Value))
						return language.Value;
				}
			}
			catch
			{
				// Ignore any exceptions thrown trying to find a safe name, just use the original string.
			}

			// Reached when no family name is pure ASCII or the family could not be built; callers
			// then look up the original string.
			return fontName;
		} // end of GetSafeFontName
		#endregion //GetSafeFontName

		#region GetTintAndShadeValues

		// See MergeTintAndShadeValues for more details about how the following values can range.
		// The "tintMerged" will be mapped to the 2 possible arguments: "tint" and "shade".
		public static void GetTintAndShadeValues(double? tintMerged, 
												  out byte? tint, out byte? shade)
		{
			// Both outputs start as null. A null input leaves both null, and for any value exactly
			// one of them is set.
			tint = null;
			shade = null;
			if (!tintMerged.HasValue) 
				return;

			var val = tintMerged.Value;

			// tint value is [0...255], where 255 will remove the color.
			// Shade value is [-1...-255], where -1 will not alter the color, and -255 will make it black.

			// We need to take 0 and put it in the shade property since the value of -1 is stored in the shade property.
			// Only the shade values can cause -1 to be written.
			if (val <= 0)
			{
				// Note the 'negative' there - because of the setter behavior listed previously.
				// Certain shade values create tints.
				var calculatedNegativeShadeAsByte = (byte)((-1d - val) * -255);
				// (byte)((-1 - val) * -255) equals (1 + val) * 255, with the fraction dropped. So
				// -1.0 gives shade 0, -0.5 gives 127 and 0.0 gives 255. Zero lands here, so a tint
				// of 255, which merges to 0.0, comes back as a shade of 255.
				shade = calculatedNegativeShadeAsByte;
				return;
			}
			// (1 - val) * 255 with the fraction dropped: 1.0 gives tint 0 and 0.5 gives 127.
			var calculatedTintAsByte = (byte)((1d - val) * 255);
			tint = calculatedTintAsByte;
		} // end of GetTintAndShadeValues

		#endregion //GetTintAndShadeValues

		#region GetUniqueIdForListWrapper

		/// <summary>
		/// Appends _1, _2 and so on to baseId until the result is not a key of listWrappers.
		/// Example: with "x" and "x_1" taken, it returns "x_2". An unused baseId is returned as is.
		/// </summary>
		private static string GetUniqueIdForListWrapper(string baseId, Dictionary<string, ListWrapper> listWrappers)
        {
            string id = baseId;
            var idKeyCounter = 1;
            while (listWrappers.ContainsKey(id))
            {
                // Post-increment, so the first candidate tried ends in _1 and the counter is ready
                // for the next try.
                id = baseId + '_' + idKeyCounter++;
            }
            return id;
        } // end of GetUniqueIdForListWrapper

		#endregion // GetUniqueIdForListWrapper

		#region HasMultipleSelections

		/// <summary>
		/// A presence test only; the attribute's value is ignored.
		/// </summary>
		public static bool HasMultipleSelections(DocumentRootNode rootNode)
        {
            return rootNode.HasCustomAttribute(HasMultipleSelectionsCustomAttributeName);
        } // end of HasMultipleSelections

        #endregion //HasMultipleSelections

		#region IsFontNameSafe

		/// <summary>
		/// True when every char is below U+0080. Masking with ~0x7F keeps only the bits above the
		/// low seven, and those are all zero only for ASCII. Example: 'é', U+00E9, leaves 0x80, so
		/// the result is false. An empty string gives true.
		/// </summary>
		private static bool IsFontNameSafe(string fontName) 
		{
			for (var i = 0; i < fontName.Length; i++)
				if ((fontName[i] & (~0x007f)) != 0)
					return false;

			return true;
		} // end of IsFontNameSafe

		#endregion //IsFontNameSafe

		#region IsParagraphMarkSelected

		/// <summary>
		/// Selected unless the node carries the unselected marker, so a node with no custom
		/// attributes counts as selected.
		/// </summary>
		public static bool IsParagraphMarkSelected(ParagraphNode node)
        {
            return !node.HasCustomAttribute(ParagraphMarkUnselectedCustomAttributeName);
        } // end of IsParagraphMarkSelected

        #endregion //IsParagraphMarkSelected

		#region MergeTintAndShadeValues

		// Note: The "tint" property has never thrown an exception during set.
		public static double? MergeTintAndShadeValues(byte? tint, byte? shade)
		{
			// These values can range as follows:
			// tint value is [0...255], where 255 will remove the color.
			// Shade value is [-1...-255], where -1 will not alter the color, and -255 will make it black.

			if (tint != null && tint == 255 && shade != null)
			{
				// We normally do not store values this way (theoretically only one should be set), but I'll
				// retain this functionality anyway. In reality, this would normally cause weird behavior.
				// Setting both will give "shade" priority.
				return -1d - shade.GetValueOrDefault() / -255d;
			}

			// A tint alone maps 0..255 onto 1.0..0.0: tint 0 gives 1.0, 51 gives about 0.8 and 255
			// gives 0.0. Positive results therefore stand for a tint.
			if (tint != null)
			{
				// Take the tint value from -255..255, and place it on a 
				// 0.0..1.0 scale.  Then invert the tint, to generate the
				// ShadingTintAndShade value that word understands.
				return 1d - tint.GetValueOrDefault() / 255d;
			}

			// -1 - shade / -255 equals shade / 255 - 1, so shade 0 gives -1.0 and 255 gives 0.0.
			// Results from -1.0 to 0.0 stand for a shade, which is how GetTintAndShadeValues
			// splits them again. A tint of 255 and a shade of 255 both give 0.0.
			if (shade != null)
			{
				// Note: This calculation is identical to the shade code above.
				// Take the shade value from -255..255, and place it on a 
				// 0.0..1.0 scale.  Then invert the tint, to generate the
				// ShadingTintAndShade value that word understands.
				return -1d - shade.GetValueOrDefault() / -255d;
			}

			// With neither set the result is null, which GetTintAndShadeValues turns back into two
			// nulls.
			return null;
		} // end of MergeTintAndShadeValues

		#endregion //MergeTintAndShadeValues

		#region ShouldForceComplexScript

		/// <summary>
		/// True only for non-null settings whose UseComplexScriptFormatting or RightToLeft is
		/// exactly true. Because of the nullable comparison, an unset value counts the same as
		/// false.
		/// </summary>
		public static bool ShouldForceComplexScript(CharacterSettings characterSettings)
		{
			return characterSettings != null &&
				   (characterSettings.UseComplexScriptFormatting == true ||
					characterSettings.RightToLeft == true);
		} // end of ShouldForceComplexScript

		#endregion //ShouldForceComplexScript

		#region ShouldIgnoreTableAreaCellSettings

		/// <summary>
		/// True when the flag for this side is set in tableCellResolutionFlags. A side with no flag
		/// returns false early; without that guard, (x &amp; 0) == 0 would make every such side
		/// test true.
		/// </summary>
		public static bool ShouldIgnoreTableAreaCellSettings(BorderSide borderSide, TableCellBorderResolutionFlags tableCellResolutionFlags)
        {
            TableCellBorderResolutionFlags borderResolutionFlag = GetIgnoreTableAreaCellSettingsBorderResolutionFlag(borderSide);
            if (borderResolutionFlag == 0)
                return false;

            return (tableCellResolutionFlags & borderResolutionFlag) == borderResolutionFlag;
        }

        #endregion //ShouldIgnoreTableAreaCellSettings

		#region TransitiveClosureOfUsedStyles

		/// <summary>
		/// Populates the usedStyleIdsFromNodes collection with any styles that are derived from other styles.
		/// </summary>
		/// <param name="styles">The style collection from the root node.</param>
		/// <param name="usedStyleIdsFromNodes">Collection of style ids that are in use based on the formatting on nodes in the document.</param>
		public static void TransitiveClosureOfUsedStyles(RichTextStyleCollection styles, HashSet<string> usedStyleIdsFromNodes)
        {
            // Finds every style reached from the used set, by repeated passes instead of
            // recursion. Each pass walks every style and, for each one already in the set, adds
            // its BasedOn and LinkedStyle, plus NextParagraphStyleId for paragraph styles. Passes
            // repeat until one adds nothing, since HashSet.Add returns false for ids already
            // present; that also stops cycles. Example with styles in the order A, B, C, where A
            // is based on B and B on C, starting from {A}: one pass adds B and then C, and the
            // next pass adds nothing. Ids that name no style are added but never followed.
            bool anyChanges;
            do
            {
                anyChanges = false;
                // Only the HashSet changes during this loop, not the style collection being
                // enumerated, so adding ids here cannot break the enumeration.
                foreach (var style in styles)
                {
                    if (usedStyleIdsFromNodes.Contains(style.Id))
                    {
                        if (style.BasedOn != null)
                        {
                            // |= keeps anyChanges true for the rest of the pass once any Add
                            // succeeds.
                            anyChanges |= usedStyleIdsFromNodes.Add(style.BasedOn);
                        }

                        if (style.LinkedStyle != null)
                        {
                            anyChanges |= usedStyleIdsFromNodes.Add(style.LinkedStyle);
                        }

                        // The 'as' cast gives null for other style kinds, so only paragraph styles
                        // add a next style.
                        var paragraphStyle = style as ParagraphStyle;
                        if (paragraphStyle != null && paragraphStyle.NextParagraphStyleId != null)
                        {
                            anyChanges |= usedStyleIdsFromNodes.Add(paragraphStyle.NextParagraphStyleId);
                        }
                    }
                }
            } while (anyChanges);
        } // end of TransitiveClosureOfUsedStyles

        #endregion // TransitiveClosureOfUsedStyles

		#region VerifyNotNull

		/// <summary>
		/// Throws ArgumentNullException naming paramName when value is null, and otherwise does
		/// nothing. Unlike DebugVerifyNotNull, it runs in every build.
		/// </summary>
		public static void VerifyNotNull(object value, string paramName)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}
		#endregion // VerifyNotNull

        /// <summary>
        /// Determine true on the property if all text is capitalized by merging AllCaps and SmallCaps settings.
        /// </summary>
		public static bool AreAllCharactersCapitalized(this CharacterSettings settings)
        {
            // Nullable comparison, so an unset AllCaps or SmallCaps counts as not capitalized;
            // settings itself must not be null.
            return (settings.AllCaps == true || settings.SmallCaps == true);
        }  // AreAllCharactersCapitalized
        
        #region Allocators (forward)
        
        /// <summary>
        /// Get-or-create across two levels. It first makes sure the style has AreaSpecificSettings,
        /// then the settings for this area, creating and storing an empty TableAreaSettings if
        /// there is none. So one call may attach two new objects to the style.
        /// </summary>
        public static TableAreaSettings GetAreaSettingsAllocated(this TableStyle tableStyle, TableArea area)
        {
            var areaSpecific = tableStyle.GetAreaSpecificSettingsAllocated();
            var areaSettings = areaSpecific.GetAreaSettings(area);
            if (areaSettings == null)
            {
                areaSettings = new TableAreaSettings();
                // Stored right away so that later reads for this area don't build another empty
                // object.
                areaSpecific.SetAreaSettings(area, areaSettings);
            }
            return areaSettings;
        } // end of GetAreaSettings

        /// <summary>
        /// Every allocator below follows the same pattern: read the property, and if it is null,
        /// create a default object and assign it back, then return it. Callers can then set
        /// sub-properties without null checks. The cost is an empty object left on the owner even
        /// when nothing is written to it.
        /// </summary>
        public static AreaSpecificSettings GetAreaSpecificSettingsAllocated(this TableStyle tableStyle)
        {
            var areaSpecific = tableStyle.AreaSpecificSettings;
            if (areaSpecific == null)
            {
                areaSpecific = new AreaSpecificSettings();
                tableStyle.AreaSpecificSettings = areaSpecific;
            }
            return areaSpecific;
        } // end of GetAreaSpecificSettings

        public static TableCellBorderSettings GetBordersAllocated(this TableCellSettingsBase tableCellSettings)
        {
            var borders = tableCellSettings.Borders;
            if (borders == null)
            {
                // The chained assignment stores the new object in the property and in the local at
                // once.
                tableCellSettings.Borders = borders = new TableCellBorderSettings();
            }
            return borders;
        } 
        /// <summary>
        /// Works on TableLevelSettingsBase and its CellMargins property. GetMarginsAllocated below
        /// works on TableCellSettingsBase and its Margins property; both create TableCellMargins.
        /// </summary>
        public static TableCellMargins GetCellMarginsAllocated(this TableLevelSettingsBase tableSettings)
        {
            var margins = tableSettings.CellMargins;
            if (margins == null)
            {
                margins = new TableCellMargins();
                tableSettings.CellMargins = margins;
            }
            return margins;
        } // end of GetCellMargins

        public static DocumentProperties GetDocumentPropertiesAllocated(this DocumentRootNode rootNode)
        {
            var properties = rootNode.DocumentProperties;
            if (properties == null)
            {
                // Only a missing DocumentProperties is replaced; an existing one is returned
                // untouched.
                rootNode.DocumentProperties = properties = new DocumentProperties();
            }
            return properties;
        } // end of GetDocumentProperties

		/// <summary>
		/// Retrieves existing floating settings if they are set, or constructs new default settings
		/// and sets them on the specified settings object and returns them from this method.
		/// </summary>
		public static FloatingTableSettings GetFloatingSettingsAllocated(this TableSettings tableSettings)
        {
            var floatingSettings = tableSettings.FloatingSettings;
            if (floatingSettings == null)
            {
                tableSettings.FloatingSettings = floatingSettings = new FloatingTableSettings();
            }
            return floatingSettings;
        } // end of GetFloatingSettings
        
        /// <summary>
        /// After this call, GetDefaultFont no longer sees null settings. An empty FontSettings
        /// still gives null there, because all four slots are unset.
        /// </summary>
        public static FontSettings GetFontSettingsAllocated(this CharacterSettings characterSettings)
        {
            var fontSettings = characterSettings.FontSettings;
            if (fontSettings == null)
            {
                characterSettings.FontSettings = fontSettings = new FontSettings();
            }
            return fontSettings;
        } // end of GetFontSettings

		/// <summary>
		/// Retrieves the frame settings or constructs new frame settings if they are not already set.
		/// </summary>
		public static TextFrameSettings GetFrameAllocated(this ParagraphSettings paragraphSettings)
        {
            var textFrameSettings = paragraphSettings.Frame;
            if (textFrameSettings == null)
            {
                // Only a newly created frame gets Wrap set to Around; an existing frame keeps its
                // own wrap value.
                paragraphSettings.Frame = textFrameSettings = new TextFrameSettings();
                textFrameSettings.Wrap = TextFrameWrap.Around;
            }
            return textFrameSettings;
        } // end of GetFrameSettings

        public static TableGrid GetGridAllocated(this TableNode tableNode)
        {
            var grid = tableNode.Grid;
            if (grid == null)
            {
                // A new TableGrid starts empty; this method adds no columns.
                tableNode.Grid = grid = new TableGrid();
            }
            return grid;
        } // end of GetGrid
        
        public static ParagraphIndentationSettings GetIndentationAllocated(this ParagraphSettings paragraphSettings)
        {
            var indentation = paragraphSettings.Indentation;
            if (indentation == null)
            {
                paragraphSettings.Indentation = indentation = new ParagraphIndentationSettings();
            }
            return indentation;
        } // end of GetIndentation
        
        /// <summary>
        /// Language settings of a run. GetThemeFontLanguageSettingsAllocated below fills the same
        /// type into a different property of DocumentSettings.
        /// </summary>
        public static LanguageSettings GetLanguageSettingsAllocated(this CharacterSettings characterSettings)
        {
            var languageSettings = characterSettings.LanguageSettings;
            if (languageSettings == null)
            {
                characterSettings.LanguageSettings = languageSettings = new LanguageSettings();
            }
            return languageSettings;
        } // end of GetLanguageSettings
        
        public static TableCellMargins GetMarginsAllocated(this TableCellSettingsBase tableCellSettings)
        {
            var margins = tableCellSettings.Margins;
            if (margins == null)
            {
                tableCellSettings.Margins = margins = new TableCellMargins();
            }
            return margins;
        } // end GetMarginsSettings

        /// <summary>
        /// Works on a paragraph style. The GetSettingsAllocated overload for ParagraphNode fills
        /// the same ParagraphSettings type on a node.
        /// </summary>
        public static ParagraphSettings GetParagraphSettingsAllocated(this ParagraphStyle paragraphStyle)
        {
            var paragraphSettings = paragraphStyle.ParagraphSettings;
            if (paragraphSettings == null)
            {
                paragraphStyle.ParagraphSettings = paragraphSettings = new ParagraphSettings();
            }
            return paragraphSettings;
        } // end of GetParagraphSettings

        public static RichTextScriptCodeMappings GetScriptCodeMappingsAllocated(this RichTextThemeFontSet fontSet)
        {
            var scriptCodeMappings = fontSet.ScriptCodeMappings;
            if (scriptCodeMappings == null)
            {
                // Script-code mappings of a theme font set, created empty when missing.
                fontSet.ScriptCodeMappings = scriptCodeMappings = new RichTextScriptCodeMappings();
            }
            return scriptCodeMappings;
        } // end of GetScriptCodeMappings

        /// <summary>
        /// GetSettingsAllocated is overloaded on the receiver type: document root, paragraph, table
        /// cell, row and table. Each overload returns that node's own settings type, and C# picks
        /// the overload from the static type at the call site.
        /// </summary>
        public static DocumentSettings GetSettingsAllocated(this DocumentRootNode rootNode)
        {
            var settings = rootNode.Settings;
            if (settings == null)
            {
                rootNode.Settings = settings = new DocumentSettings();
            }
            return settings;
        } // end of GetDocumentSettings

        public static ParagraphSettings GetSettingsAllocated(this ParagraphNode paragraphNode)
        {
            var paragraphSettings = paragraphNode.Settings;
            if (paragraphSettings == null)
            {
                paragraphNode.Settings = paragraphSettings = new ParagraphSettings();
            }
            return paragraphSettings;
        } // end of GetParagraphSettings

        public static TableCellSettings GetSettingsAllocated(this TableCellNode cellNode)
        {
            var cellSettings = cellNode.Settings;
            if (cellSettings == null)
            {
                cellNode.Settings = cellSettings = new TableCellSettings();
            }
            return cellSettings;
        } // end of GetCellSettings

        public static TableRowSettings GetSettingsAllocated(this TableRowNode rowNode)
        {
            var rowSettings = rowNode.Settings;
            if (rowSettings == null)
            {
                rowNode.Settings = rowSettings = new TableRowSettings();
            }
            return rowSettings;
        } // end of GetRowSettings

        public static TableSettings GetSettingsAllocated(this TableNode tableNode)
        {
            var tableSettings = tableNode.Settings;
            if (tableSettings == null)
            {
                tableNode.Settings = tableSettings = new TableSettings();
            }
            return tableSettings;
        } // end of GetSettings

        /// <summary>
        /// The spacing object of a paragraph's settings. Call GetSettingsAllocated on the paragraph
        /// first when its settings may be null, since this extension reads paragraphSettings
        /// directly.
        /// </summary>
        public static ParagraphSpacingSettings GetSpacingAllocated(this ParagraphSettings paragraphSettings)
        {
            var spacing = paragraphSettings.Spacing;
            if (spacing == null)
            {
                paragraphSettings.Spacing = spacing = new ParagraphSpacingSettings();
            }
            return spacing;
        } // end of GetSpacing

        /// <summary>
        /// Retrieves the area table settings, or constructs a new set of area settings if none have been assigned yet.
        /// </summary>
        public static TableAreaTableSettings GetTableSettingsAllocated(this TableAreaSettings tableAreaSettings)
        {
            // Table-level settings of a table area; pairs with GetAreaSettingsAllocated to reach
            // them from a style.
            var tableSettings = tableAreaSettings.TableSettings;
            if (tableSettings == null)
            {
                tableAreaSettings.TableSettings = tableSettings = new TableAreaTableSettings();
            }
            return tableSettings;
        } // end of GetTableSettings

        /// <summary>
        /// The theme-font language settings of the document, kept apart from the per-run
        /// LanguageSettings.
        /// </summary>
        public static LanguageSettings GetThemeFontLanguageSettingsAllocated(this DocumentSettings settings)
        {
            var languageSettings = settings.ThemeFontLanguageSettings;
            if (languageSettings == null)
            {
                settings.ThemeFontLanguageSettings = languageSettings = new LanguageSettings();
            }
            return languageSettings;
        } // end of GetThemeFontLanguageSettings


        #endregion // Allocators (forward)

        #region Custom Attributes
		/// <summary>
		/// Scans the attributes in order and returns the Value of the first one whose Name equals
		/// attributeName under ordinal, case-sensitive ==; later duplicates are never seen. It
		/// returns null when there is no match, and also when the match's Value is null. Use
		/// HasCustomAttribute to test presence.
		/// </summary>
		public static string GetCustomAttribute(this NodeBase node, string attributeName)
        {
            // Checks HasCustomAttributes before enumerating CustomAttributes, so nodes without
            // attributes return at once.
            if (!node.HasCustomAttributes)
                return null;

            foreach (var attr in node.CustomAttributes)
            {
                if (attr.Name == attributeName)
                {
                    return attr.Value;
                }
            }
            return null;
        } // end of GetCustomAttribute

		public static bool HasCustomAttribute(this NodeBase node, string attributeName)
        {
            // Same name matching as GetCustomAttribute, but as a presence test; Any stops at the
            // first match.
            return node.HasCustomAttributes && node.CustomAttributes.Any(n => n.Name == attributeName);
        } // end of HasCustomAttribute
        #endregion //Custom Attributes

		#region TryAddChildNode

		/// <summary>
		/// A null child is skipped silently. parentNode.ChildNodes must already exist, since
		/// nothing here creates it.
		/// </summary>
		public static void TryAddChildNode(this NodeBase parentNode, NodeBase childNode)
        {
            // Make sure the child is not null before adding it.
            if (childNode != null)
                parentNode.ChildNodes.Add(childNode);
        }

        #endregion //TryAddChildNode
    }
	
}
