/*
 * Shared serialization helpers: classify characters into the Ascii, HighAnsi, EastAsian or
 * ComplexScript font slots, look up family, pitch and character-set data per font, decide whether
 * an image node writes its image, its URI or both, and create missing settings objects on document
 * nodes. Font data lives in one static dictionary built during type initialization, first from a
 * hardcoded table and then merged with the faces that the Windows GDI font enumeration reports.
 * After that, GetExtendedFontInfo only reads it. GetCharacterType checks fixed code-point ranges
 * first and then binary-searches a static list of East Asian ranges. The remaining helpers stand
 * alone: paired tint/shade conversions, custom-attribute lookups by exact name, list wrapper
 * assembly for saving, and a fixed-point closure over style references.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Serialization
{
    /// <summary>
    /// Static and internal. Its only state is the static fields, each set once during type
    /// initialization, and the nested helper and attribute classes are private to it.
    /// </summary>
    internal static class SerializationUtilities
    {
        #region Declaration
        /// <summary>
        /// Process-wide and writable. On .NET Framework Encoding.Default is the system ANSI code
        /// page, while on .NET Core and later it is UTF-8, so anything that reads it can behave
        /// differently between runtimes and machines. Assigning it affects every later reader.
        /// </summary>
        public static System.Text.Encoding DefaultEncoding = System.Text.Encoding.Default;

        /// <summary>
        /// Fixed style identifiers exposed to other code as plain strings; nothing in this class
        /// looks styles up by them.
        /// </summary>
        public const string HYPERLINK_STYLE = "Hyperlink";
        public const string LIST_PARAGRAPH_STYLE = "ListParagraph";
        /// <summary>
        /// Also used as a key in PrePopulateFontInfoMappings, so its value must not equal any other
        /// key added there, or Dictionary.Add throws during static initialization.
        /// </summary>
        public const string DefualtFontName = "Times New Roman";
        /// <summary>
        /// Like DefualtFontName, this is a key in the prepopulated font table, so it is subject to
        /// the same uniqueness rule for keys.
        /// </summary>
        public const string DefualtEastAsianThemeFontName = "SimSun";

        /// <summary>
        /// Names of custom attributes stored on nodes. GetCustomAttribute and HasCustomAttribute
        /// compare them with string ==, which is ordinal and case-sensitive, so the exact spelling,
        /// including any prefix, has to match.
        /// </summary>
        public const string HadCapitalizedTextCustomAttributeName = "IG_HadCapitalizedText";
        /// <summary>
        /// HasMultipleSelections checks for this on the document root; only its presence counts.
        /// </summary>
        public const string HasMultipleSelectionsCustomAttributeName = "IG_HasMultipleSelections";
        public const string HighlightAsUnsupportedCustomAttributeName = "HighlightAsUnsupported";
        public const string IsClipboardRootNodeCloneCustomAttributeName = "IsClipboardRootNodeClone";
        public const string IsUnsupportedCustomAttributeName = "IG_IsUnsupported";
        public const string LoadedFromPlainTextAttributeName = "IG_LoadedFromPlainText";
        /// <summary>
        /// If this attribute is on a paragraph, IsParagraphMarkSelected returns false, whatever the
        /// attribute's value.
        /// </summary>
        public const string ParagraphMarkUnselectedCustomAttributeName = "IG_ParagraphMarkUnselected";
        public const string PrecedingListIndicatorTextCustomAttributeName = "IG_PrecedingListIndicatorText";

        /// <summary>
        /// Several entries in the prepopulated font table use this same value as their only
        /// character set.
        /// </summary>
        public const int SymbolCharSet = 2;

        /// <summary>
        /// GetExtendedFontInfo returns this when getDefaultFontInfo is true and no mapping matches.
        /// Every such caller gets the same instance, so any change made through it, such as
        /// AddCharSet, would be seen by all of them.
        /// </summary>
        private static readonly ExtendedFontInfo _defaultExtendedFontInfo = new ExtendedFontInfo( FontFamilyInternal.DontCare, RtfFontPitch.Default, 0 );
        #endregion Declaration

        #region Methods

        /// <summary>
        /// Binary search over a list of character ranges, read through rangeGetter so that any
        /// element type can carry a range. The list must be ordered by position with no overlaps,
        /// or the halving step can skip the range that holds c. Returns the index of the range
        /// containing c. If no range contains it, returns the bitwise complement of the insertion
        /// index, which is always negative. Example with ranges [a-c] and [m-p]: 'n' returns 1. For
        /// 'e', min moves to 1, then max to 0, and the result is ~1 = -2. An empty list returns ~0
        /// = -1.
        /// </summary>
        public static int BinarySearchCharacterRanges<C>( char c, System.Collections.Generic.IList<C> list, Func<C, CharacterRange> rangeGetter )
        {
            int min = 0;
            int max = list.Count - 1;

            while ( min <= max )
            {
                // Taking min plus half the distance keeps the midpoint from overflowing, which
                // computing min + max could do on very large lists.
                var pivot = min + ( max - min ) / 2;
                var pivotRange = rangeGetter( list[ pivot ] );

                if ( pivotRange.Contains( c ) )
                    return pivot; // found it!

                // If c lies past this range's end, only later ranges can hold it; otherwise the
                // search continues to the left.
                if ( pivotRange.End < c )
                    min = pivot + 1;
                else
                    max = pivot - 1;
            }

            // When the loop ends, min is the first index whose range lies after c. Its complement
            // lets callers test for a hit with >= 0 and recover the insertion point with ~result.
            return ~min;
        }

        /// <summary>
        /// Builds the minimal tree of root, then body, then one empty paragraph, so code that walks
        /// down to a first paragraph always finds one. Each call returns a new tree that nothing
        /// else shares.
        /// </summary>
        public static DocumentRootNode CreateEmptyRootNode()
        {
            DocumentRootNode document = new DocumentRootNode();

            document.ChildNodes = new NodeCollection()
            {
                new DocumentBodyNode()
                {
                    ChildNodes = new NodeCollection()
                    {
                        new ParagraphNode()
                    }
                }
            };

            return document;
        }

        /// <summary>
        /// Because of [Conditional("DEBUG")], builds without the DEBUG symbol drop every call
        /// entirely, including evaluation of the argument. The argument expression must therefore
        /// have no side effects the program depends on.
        /// </summary>
        [Conditional( "DEBUG" )]
        public static void DebugVerifyNotNull<T>([ValidatedNotNull]T instance)
            where T : class
        {
            // This method does nothing if not in the DEBUG configuration. 
            // If you pass a non-null instance, the Code Analysis warning will
            // not appear anyway.

            System.Diagnostics.Debug.Assert(instance != null, "DebugVerifyNotNull() was called with a null instance.");
        }

        /// <summary>
        /// Maps a path's extension to an image format, ignoring case, and returns null for a
        /// missing or unlisted extension. Examples: "photo.JPG" gives Jpeg, "scan.tiff" gives Tiff,
        /// and both "image.webp" and "README" give null. GetImageToSerialize also applies it to
        /// image URIs, where only the trailing extension matters.
        /// </summary>
        public static RichTextImageFormat? GetImageFormatFromFilePath(string filepath)
        {
            // Path.GetExtension includes the leading dot. It returns an empty string when there is
            // no extension and null for a null path, and both of those reach the final return
            // null.
            string extension = System.IO.Path.GetExtension(filepath);

            if (extension != null)
            {
                // ToLowerInvariant keeps the match independent of the current culture, so ".JPG"
                // and ".Jpg" both reach the .jpg case.
                switch (extension.ToLowerInvariant())
                {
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
                        return RichTextImageFormat.Bmp;
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses which image object, if any, an ImageNode should write.
        /// canSerialiazeBothUriAndImage says whether the output may carry a URI and an image
        /// together; preferUri decides which wins when only one is allowed. GetImageUriToSerialize
        /// calls this with the same flags to choose the URI side, so the two answers are meant to
        /// be read together. When an explicit Image exists, ImageResolved is written in its place
        /// only if the two have the same format.
        /// </summary>
        public static RichTextImage GetImageToSerialize(this ImageNode node, bool canSerialiazeBothUriAndImage = true, bool preferUri = true)
        {
            string imageUri = node.ImageUri;
            RichTextImage image = node.Image;
            RichTextImage imageResolved = node.ImageResolved;

            if (image == null)
            {
                // With the default flags (both allowed), this branch always returns null, so only
                // the URI is written.
                if (imageResolved == null || canSerialiazeBothUriAndImage)
                    return null;

                if (imageUri != null)
                {
                    // Only one of the two may be written and a URI exists; when the URI is
                    // preferred, no image is output.
                    if (preferUri)
                        return null;

                    RichTextImageFormat? format = SerializationUtilities.GetImageFormatFromFilePath(imageUri);

                    // If the URI names a known format that differs from the resolved image's
                    // format, the image is withheld. Example: URI "pic.jpg" (Jpeg) with a resolved
                    // Png returns null, so the URI is kept; with "pic.png" the Png image is
                    // returned instead. An unrecognized extension yields a null format and does
                    // not block the image.
                    if (format != null && format.Value != imageResolved.Format)
                        return null;
                }

                return imageResolved;
            }

            // An explicit image exists. A resolved image with the same format is written in its
            // place; otherwise the explicit image is written.
            if (imageResolved.Format == image.Format)
                return imageResolved;

            return image;
        }

        /// <summary>
        /// Returns the URI to write, using the same flags as GetImageToSerialize. The URI is
        /// dropped only when both outputs cannot be written, the URI is not preferred, and
        /// GetImageToSerialize would return an image. A node with a URI therefore never ends up
        /// with nothing written. Example: both disallowed, preferUri false, explicit Png present:
        /// the image is returned there and null is returned here.
        /// </summary>
        public static string GetImageUriToSerialize(this ImageNode node, bool canSerialiazeBothUriAndImage = true, bool preferUri = true)
        {
            string imageUri = node.ImageUri;

            // A missing URI comes back as null. When both outputs are allowed, the URI is always
            // kept.
            if (imageUri == null || canSerialiazeBothUriAndImage)
                return imageUri;

            if (preferUri)
                return imageUri;

            // Keep the URI whenever no image would be written in its place.
            if (node.GetImageToSerialize(canSerialiazeBothUriAndImage, preferUri) == null)
                return imageUri;

            return null;
        }

        /// <summary>
        /// Classifies a character into a font slot, letting run formatting override the character
        /// itself. When ShouldForceComplexScript is true (complex-script formatting or
        /// right-to-left is on), every character, even 'A', is ComplexScript. Null
        /// characterSettings falls through to the plain classification.
        /// </summary>
        public static CharacterType GetCharacterType( char c, CharacterSettings characterSettings )
        {
            if ( SerializationUtilities.ShouldForceComplexScript(characterSettings))
                return CharacterType.ComplexScript;

            return SerializationUtilities.GetCharacterType(c);
        }

        /// <summary>
        /// Classifies by code point; the first matching test wins. Below U+0080 is Ascii.
        /// U+2100-U+214F, a fixed list of single code points, and the ranges U+0080-U+00FF,
        /// U+0400-U+04FF and U+F020-U+F0FF are HighAnsi. Code points in _eastAsianCharacterRanges
        /// are EastAsian; everything else is ComplexScript. Examples: U+0041 is Ascii, U+00E9 is
        /// HighAnsi, U+4E2D is EastAsian via U+4E00-U+9FCC, and U+0627 is ComplexScript. Input is
        /// one UTF-16 unit, so each surrogate half is classified alone and ends up ComplexScript.
        /// </summary>
        public static CharacterType GetCharacterType(char c)
        {
            // If character is less than (<) 0x0080, it uses the RTF ascii font setting.
            if (c < 0x80)
                return CharacterType.Ascii;

            // Checked before the switch. The block does not overlap any later test, so moving it
            // would not change any result.
            if (IsLetterlikeSymbol(c))
                return CharacterType.HighAnsi;

            // Single code points above U+00FF that are treated like the HighAnsi ranges; anything
            // not listed here or in the ranges below goes on to the East Asian search.
            switch (c)
            {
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

            if ('\x0080' <= c && c <= '\x00ff')
                return CharacterType.HighAnsi;

            if ('\x0400' <= c && c <= '\x04ff')
                return CharacterType.HighAnsi;

            // This range lies inside the Unicode Private Use Area; characters in it are HighAnsi
            // instead of falling through to ComplexScript.
            if (0xf020 <= c && c <= 0xf0ff)
                return CharacterType.HighAnsi;

            // A non-negative index means some range holds c. The identity getter r => r is used
            // because the list already stores CharacterRange values.
            if (SerializationUtilities.BinarySearchCharacterRanges<CharacterRange>(c, _eastAsianCharacterRanges, r => r) >= 0)
                return CharacterType.EastAsian;

            // Default for everything unmatched, including surrogate halves and code points such as
            // U+0627.
            return CharacterType.ComplexScript;
        }

        /// <summary>
        /// 22 ranges, read only through BinarySearchCharacterRanges from GetCharacterType; the list
        /// is private, and the shown code never changes it after initialization.
        /// </summary>
        private static System.Collections.Generic.List<CharacterRange> _eastAsianCharacterRanges = new System.Collections.Generic.List<CharacterRange>()
        {
            new CharacterRange( '\u1100', '\u11FF' ),
            new CharacterRange( '\u2E80', '\u2EF3' ),
            new CharacterRange( '\u2F00', '\u2FD5' ),
            new CharacterRange( '\u2FF0', '\u303F' ),
            new CharacterRange( '\u3041', '\u309F' ),
            new CharacterRange( '\u30A0', '\u30FF' ),
            new CharacterRange( '\u3105', '\u312D' ),
            new CharacterRange( '\u3131', '\u318E' ),
            new CharacterRange( '\u3190', '\u319F' ),
            new CharacterRange( '\u31A0', '\u31BA' ),
            new CharacterRange( '\u31C0', '\u31E3' ),
            new CharacterRange( '\u31F0', '\u31FF' ),
            new CharacterRange( '\u3400', '\u4DB5' ),
            new CharacterRange( '\u4E00', '\u9FCC' ),
            new CharacterRange( '\uA000', '\uA48C' ),
            new CharacterRange( '\uA4D0', '\uA4FF' ),
            new CharacterRange( '\uA490', '\uA4C6' ),
            new CharacterRange( '\uA960', '\uA97C' ),
            new CharacterRange( '\uAC00', '\uD7A3' ),
            new CharacterRange( '\uD7B0', '\uD7FB' ),
            new CharacterRange( '\uF900', '\uFA6D' ),
            new CharacterRange( '\uFF01', '\uFFEE' ),
        };

        /// <summary>
        /// Starts without a value and is filled on the first IsLetterlikeSymbol call.
        /// </summary>
        private static CharacterRange? _letterlikeCharRange = new CharacterRange?();

        /// <summary>
        /// Tests c against the range U+2100-U+214F, creating that range on first use.
        /// </summary>
        private static bool IsLetterlikeSymbol(char c)
        {
            if ( !_letterlikeCharRange.HasValue )
                _letterlikeCharRange = new CharacterRange('\u2100', '\u214F');

            return _letterlikeCharRange.Value.Contains(c);
        }

        /// <summary>
        /// Picks the font for run text from FontSettings. The Hint puts EastAsia or ComplexScript
        /// first when that slot is set; otherwise the first set slot in the order Ascii, HighAnsi,
        /// EastAsia, ComplexScript is used. Example: Hint ComplexScript with only HighAnsi and
        /// EastAsia set returns HighAnsi. Returns null when settings is null or no slot is set.
        /// </summary>
        public static RichTextFont? GetDefaultFont(FontSettings settings)
        {
            if ( settings == null )
                return null;

            // Any other hint, including none, goes straight to the fallback chain.
            switch ( settings.Hint )
            {
                case FontUsageHint.EastAsian:
                    {
                        if ( settings.EastAsia != null )
                            return settings.EastAsia;

                        break;
                    }

                case FontUsageHint.ComplexScript:
                    {
                        if ( settings.ComplexScript != null )
                            return settings.ComplexScript;

                        break;
                    }
            }

            return settings.Ascii ?? settings.HighAnsi ?? settings.EastAsia ?? settings.ComplexScript;
        }

        /// <summary>
        /// Lists the values of T's public static constant fields, which for an enum are its
        /// members. An alias member that shares a value with another yields that value twice. The
        /// query is deferred, so the reflection runs again on each enumeration.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<T> GetEnumValues<T>()
            where T : struct
        {
            // IsLiteral selects const fields. GetValue(null) works because they are static, and
            // the cast unboxes the result to T.
            return typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Where(f => f.IsLiteral).Select(f => (T)f.GetValue(null));
        }

        /// <summary>
        /// Looks up family, pitch and character-set data for a font name. The exact key is tried
        /// first, then the name from GetSafeFontName, which may be an ASCII family name of the same
        /// font. Keys compare case-sensitively because the dictionary uses the default comparer.
        /// With no match, it returns the shared default info if getDefaultFontInfo is true, else
        /// null; a null fontName goes straight to that choice. Results are the dictionary's own
        /// entry objects, not copies.
        /// </summary>
        public static ExtendedFontInfo GetExtendedFontInfo(string fontName, bool getDefaultFontInfo = false)
        {
            if (fontName != null)
            {
                ExtendedFontInfo extra;

                if (_fontInfoMappings.TryGetValue(fontName, out extra))
                {
                    return extra;
                }
                else
                {
                    // Tried only after the exact key misses, because GetSafeFontName may construct
                    // a WPF FontFamily.
                    string safeFontName = GetSafeFontName(fontName);

                    if (_fontInfoMappings.TryGetValue(safeFontName, out extra))
                    {
                        return extra;
                    }
                }
            }

            if (getDefaultFontInfo)
                return _defaultExtendedFontInfo;

            return null;
        }

        /// <summary>
        /// Returns a name made only of characters below U+0080. Such a name comes back unchanged,
        /// including an empty name. Otherwise the WPF FontFamily for the name is asked for its
        /// family names in every language, and the first ASCII-only one is returned. fontName must
        /// not be null, since IsFontNameSafe reads its Length.
        /// </summary>
        public static string GetSafeFontName(string fontName)
        {
            if (IsFontNameSafe(fontName))
                return fontName;

            try
            {
                // FamilyNames is keyed by language, so one font can report several names;
                // iteration order decides which ASCII name wins.
                System.Windows.Media.FontFamily fontFamily = new System.Windows.Media.FontFamily(fontName);

                foreach (var familyName in fontFamily.FamilyNames)
                {
                    if (IsFontNameSafe(familyName.Value))
                        return familyName.Value;
                }
            }
            catch { }

            // Reached when no ASCII alternative exists or when the FontFamily work threw, since
            // the empty catch discards every exception.
            return fontName;
        }

        /// <summary>
        /// A character passes when (c &amp; 0xFF80) == 0, that is, c &lt;= 0x7F. Example: 'A'
        /// (0x41) passes; U+00E9 gives 0x80 and fails.
        /// </summary>
        private static bool IsFontNameSafe(string fontName)
        {
            for (int i = 0; i < fontName.Length; i++)
            {
                // One non-ASCII character is enough to reject the whole name.
                if ((fontName[i] & 0xFF80) != 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Built once during the class's static initialization, before this field is first read:
        /// PopulateFontInfoMappings fills it from the fixed table and then from the system fonts.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, ExtendedFontInfo> _fontInfoMappings = SerializationUtilities.PopulateFontInfoMappings();

        /// <summary>
        /// The order matters. The fixed table goes in first, so the system enumeration that follows
        /// can only add character sets to existing entries or insert faces the table lacks; it
        /// never replaces a listed family or pitch.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, ExtendedFontInfo> PopulateFontInfoMappings()
        {
            var fontInfoMappings = new System.Collections.Generic.Dictionary<string, ExtendedFontInfo>();

            // Not inside the try. A duplicate key here throws from Dictionary.Add and fails type
            // initialization, and every later use of SerializationUtilities then throws
            // TypeInitializationException.
            PrePopulateFontInfoMappings(fontInfoMappings);

            // then modified by actually querying the fonts on the system ... since this
            // could fail (gdi32 etc.) we allow this to fail
            try
            {
                // A failure part way through keeps whatever the callback had already merged before
                // the exception.
                PopulateFontInfoMappingsUnsafe(fontInfoMappings);
            }
            catch { }

            return fontInfoMappings;
        }

        /// <summary>
        /// Enumerates installed font faces through GDI and feeds them into fontInfoMappings via
        /// PopulateFontInfoMappingsHelper. It borrows a screen device context and allocates native
        /// memory for a LOGFONT, and the finally block returns both even when the enumeration
        /// throws.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private static void PopulateFontInfoMappingsUnsafe(System.Collections.Generic.Dictionary<string, ExtendedFontInfo> fontInfoMappings)
        {
            System.IntPtr hdc = System.IntPtr.Zero;
            System.IntPtr plf = System.IntPtr.Zero;

            try
            {
                // GetDC with a zero window handle asks for the device context of the whole screen;
                // ReleaseDC in the finally block passes the same zero handle back.
                hdc = NativeWindowMethods.GetDC(System.IntPtr.Zero);

                NativeWindowMethods.LOGFONT lf = new NativeWindowMethods.LOGFONT();
                lf.lfCharSet = 1; // windows sdk: '1' is the DEFAULT_CHARSET i.e. ask for all charsets

                // EnumFontFamiliesEx takes a pointer to the LOGFONT, so the struct is copied into
                // unmanaged memory sized with Marshal.SizeOf.
                plf = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(lf));
                System.Runtime.InteropServices.Marshal.StructureToPtr(lf, plf, true);

                // The helper instance carries the dictionary into the callback; passing its
                // instance method creates the delegate that the native code calls. The enumeration
                // is synchronous, so all additions are done by the time the call returns.
                PopulateFontInfoMappingsHelper helper = new PopulateFontInfoMappingsHelper(fontInfoMappings);

                // The last two arguments are the lParam handed back to each callback and the
                // reserved flags, both zero. Results arrive only through the callback's side
                // effects.
                NativeWindowMethods.EnumFontFamiliesEx(hdc, plf, helper.EnumFontFamExProc, System.IntPtr.Zero, 0);
            }
            finally
            {
                // Runs even if GetDC or the enumeration failed; the native buffer is freed only if
                // it was actually allocated.
                NativeWindowMethods.ReleaseDC(System.IntPtr.Zero, hdc);

                if (plf != System.IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(plf);
            }
        }

        /// <summary>
        /// Hardcoded family, pitch and character-set values keyed by face name. Arguments from the
        /// third on are character-set values, the same kind that the enumeration callback passes to
        /// AddCharSet later. The order of entries has no effect, because all lookups go by key.
        /// </summary>
        private static void PrePopulateFontInfoMappings(System.Collections.Generic.Dictionary<string, ExtendedFontInfo> fontInfoMappings)
        {
            // Keys with a leading '@' repeat the settings of the entries with the same plain name
            // further down, so a face name reported with that prefix resolves to the same data.
            fontInfoMappings.Add(@"@Arial Unicode MS", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238));
            fontInfoMappings.Add(@"@Batang", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@BatangChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@DengXian", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add(@"@DFKai-SB", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 136));
            fontInfoMappings.Add(@"@Dotum", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@DotumChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@FangSong", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add(@"@Gulim", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@GulimChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@Gungsuh", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@GungsuhChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGGothicE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add(@"@HGGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add(@"@HGKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add(@"@HGMaruGothicMPRO", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add(@"@HGMinchoE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGPGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGPGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGPGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGPKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGPMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGPMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGPSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGPSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGPSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGSeikaishotaiPRO", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGSGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGSGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGSGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGSKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGSMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@HGSMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add(@"@HGSSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGSSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@HGSSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add(@"@KaiTi", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add(@"@Malgun Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 186, 204));
            fontInfoMappings.Add(@"@Meiryo", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@Meiryo UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@Microsoft JhengHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161));
            fontInfoMappings.Add(@"@Microsoft JhengHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161));
            fontInfoMappings.Add(@"@Microsoft MHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@Microsoft NeoGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@Microsoft YaHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238));
            fontInfoMappings.Add(@"@Microsoft YaHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238));
            fontInfoMappings.Add(@"@MingLiU", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 136));
            fontInfoMappings.Add(@"@MingLiU_HKSCS", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add(@"@MingLiU_HKSCS-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add(@"@MingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add(@"@MS Gothic", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@MS Mincho", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@MS PGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@MS PMincho", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@MS UI Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add(@"@NSimSun", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add(@"@PMingLiU", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add(@"@PMingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add(@"@SimHei", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add(@"@SimSun", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 134));
            fontInfoMappings.Add(@"@SimSun-ExtB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add(@"@Yu Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 204));
            fontInfoMappings.Add( "Agency FB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Aharoni", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 177));
            fontInfoMappings.Add( "Aldhabi", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 178));
            fontInfoMappings.Add( "Algerian", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Andalus", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 178));
            fontInfoMappings.Add( "Andy", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Angsana New", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "AngsanaUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Aparajita", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Arabic Typesetting", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 162, 178, 186, 238));
            fontInfoMappings.Add( "Arial", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "Arial Black", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Arial Narrow", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Arial Rounded MT Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add("Arial Unicode MS", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238));
            fontInfoMappings.Add( "Arimo", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 186, 204, 238));
            fontInfoMappings.Add( "Baskerville Old Face", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add("Batang", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add("BatangChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Bauhaus 93", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Bell MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Berlin Sans FB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Berlin Sans FB Demi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Bernard MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Blackadder ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Bodoni MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Bodoni MT Black", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Bodoni MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Bodoni MT Poster Compressed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 162));
            fontInfoMappings.Add( "Book Antiqua", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Bookman Old Style", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Bookshelf Symbol 7", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "Bradley Hand ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Britannic Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Broadway", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Browallia New", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "BrowalliaUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Brush Script MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Buxton Sketch", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Calibri", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Calibri Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Californian FB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Calisto MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Cambria", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Cambria Math", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Candara", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Castellar", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Centaur", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Century", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Century Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Century Schoolbook", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Chiller", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Colonna MT", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Comic Sans MS", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Consolas", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Constantia", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Cooper Black", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Copperplate Gothic Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Copperplate Gothic Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Corbel", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Cordia New", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "CordiaUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Courier", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            fontInfoMappings.Add( "Courier New", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "Curlz MT", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "DaunPenh", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "David", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            fontInfoMappings.Add( "DejaVu Sans", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "DejaVu Sans Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "DejaVu Sans Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "DejaVu Sans Mono", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 163, 178, 186, 204, 238));
            fontInfoMappings.Add( "DejaVu Serif", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "DejaVu Serif Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "DengXian", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add( "DFKai-SB", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 0, 136));
            fontInfoMappings.Add( "DilleniaUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "DokChampa", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add("Dotum", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add("DotumChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Ebrima", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 186, 238));
            fontInfoMappings.Add( "Edwardian Script ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Elephant", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Engravers MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Eras Bold ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Eras Demi ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Eras Light ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Eras Medium ITC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Estrangelo Edessa", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "EucrosiaUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Euphemia", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "FangSong", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add( "Felix Titling", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Fixedsys", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            fontInfoMappings.Add( "Footlight MT Light", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Forte", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Franklin Gothic Book", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Franklin Gothic Demi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Franklin Gothic Demi Cond", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Franklin Gothic Heavy", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Franklin Gothic Medium", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Franklin Gothic Medium Cond", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "FrankRuehl", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            fontInfoMappings.Add( "FreesiaUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Freestyle Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "French Script MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Gabriola", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Gadugi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Garamond", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Gautami", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Gentium Basic", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 238));
            fontInfoMappings.Add( "Gentium Book Basic", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 238));
            fontInfoMappings.Add( "Georgia", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Gigi", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Gill Sans MT", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Gill Sans MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Gill Sans MT Ext Condensed Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Gill Sans Ultra Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Gill Sans Ultra Bold Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Gisha", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 177));
            fontInfoMappings.Add( "Gloucester MT Extra Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Goudy Old Style", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Goudy Stout", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Gulim", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "GulimChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Gungsuh", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "GungsuhChe", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Haettenschweiler", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Harlow Solid Italic", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Harrington", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "HGGothicE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add( "HGGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add( "HGKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add( "HGMaruGothicMPRO", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add( "HGMinchoE", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGPGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGPGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGPGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGPKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGPMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGPMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGPSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGPSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGPSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGSeikaishotaiPRO", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGSGothicE", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGSGothicM", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGSGyoshotai", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGSKyokashotai", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGSMinchoB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "HGSMinchoE", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Fixed, 128));
            fontInfoMappings.Add( "HGSSoeiKakugothicUB", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGSSoeiKakupoptai", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "HGSSoeiPresenceEB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 128));
            fontInfoMappings.Add( "High Tower Text", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Impact", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Imprint MT Shadow", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Informal Roman", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "IrisUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Iskoola Pota", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "JasmineUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Jing Jing", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Jokerman", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Juice ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "KaiTi", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add( "Kalinga", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Kartika", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Khmer UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "KodchiangUPC", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Kokila", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Kootenay", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Kristen ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Kunstler Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Lao UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Latha", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Leelawadee", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Levenim MT", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 177));
            fontInfoMappings.Add( "LilyUPC", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 222));
            fontInfoMappings.Add( "Lindsey", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Lucida Bright", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Lucida Calligraphy", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Lucida Console", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 161, 162, 204, 238));
            fontInfoMappings.Add( "Lucida Fax", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Lucida Handwriting", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Lucida Sans", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Lucida Sans Typewriter", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            fontInfoMappings.Add( "Lucida Sans Unicode", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 177, 186, 204, 238));
            fontInfoMappings.Add( "Magneto", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Maiandra GD", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Malgun Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 186, 204));
            fontInfoMappings.Add( "Mangal", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Marlett", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "Matura MT Script Capitals", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Meiryo", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Meiryo UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Microsoft Himalaya", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Microsoft JhengHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161));
            fontInfoMappings.Add( "Microsoft JhengHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161));
            fontInfoMappings.Add( "Microsoft MHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 136, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Microsoft NeoGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 129, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Microsoft New Tai Lue", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Microsoft PhagsPa", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Microsoft Sans Serif", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 222, 238));
            fontInfoMappings.Add( "Microsoft Tai Le", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Microsoft Uighur", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 178));
            fontInfoMappings.Add( "Microsoft YaHei", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238));
            fontInfoMappings.Add( "Microsoft YaHei UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 134, 161, 162, 204, 238));
            fontInfoMappings.Add( "Microsoft Yi Baiti", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add("MingLiU", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 136));
            fontInfoMappings.Add("MingLiU_HKSCS", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add("MingLiU_HKSCS-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add("MingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add("MS Gothic", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add("MS Mincho", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add("MS PGothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add("MS PMincho", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add("MS UI Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Miramonte", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Miriam", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            fontInfoMappings.Add( "Miriam Fixed", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 177));
            fontInfoMappings.Add( "Mistral", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Modern", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 255));
            fontInfoMappings.Add( "Modern No. 20", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Moire", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Moire ExtraBold", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Moire Light", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Mongolian Baiti", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Monotype Corsiva", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "MoolBoran", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Motorwerk", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "MS Outlook", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "MS Reference Sans Serif", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "MS Reference Specialty", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "MS Sans Serif", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "MS Serif", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "MT Extra", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "MV Boli", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Myanmar Text", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Narkisim", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 177));
            fontInfoMappings.Add( "News Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Niagara Engraved", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Niagara Solid", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Nina", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Nirmala UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add("NSimSun", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add( "Nyala", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 186, 238));
            fontInfoMappings.Add( "OCR A Extended", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "OCRB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            fontInfoMappings.Add( "Old English Text MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Onyx", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "OpenSymbol", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Palace Script MT", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Palatino Linotype", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Papyrus", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Parchment", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Pericles", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Pericles Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Perpetua", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Perpetua Titling MT", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Pescadero", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Plantagenet Cherokee", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Playbill", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "PMingLiU", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add( "PMingLiU-ExtB", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 136));
            fontInfoMappings.Add( "Poor Richard", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Pristina", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Quartz MS", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Raavi", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Rage Italic", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Ravie", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Rockwell", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Rockwell Condensed", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Rockwell Extra Bold", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Rod", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 177));
            fontInfoMappings.Add( "Roman", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 255));
            fontInfoMappings.Add( "Sakkal Majalla", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 178, 186, 238));
            fontInfoMappings.Add( "Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 255));
            fontInfoMappings.Add( "Script MT Bold", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Segoe Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Segoe Keycaps", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Segoe Marker", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Segoe Print", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Segoe Script", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Segoe UI", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "Segoe UI Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "Segoe UI Mono", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0));
            fontInfoMappings.Add( "Segoe UI Semibold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "Segoe UI Semilight", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "Segoe UI Symbol", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Segoe WP", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Segoe WP Black", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Segoe WP Light", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Segoe WP Semibold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Segoe WP SemiLight", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Shonar Bangla", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Showcard Gothic", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Shruti", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "SimHei", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add( "Simplified Arabic", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 178));
            fontInfoMappings.Add( "Simplified Arabic Fixed", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 178));
            fontInfoMappings.Add( DefualtEastAsianThemeFontName, new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 134));
            fontInfoMappings.Add( "SimSun-ExtB", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 0, 134));
            fontInfoMappings.Add( "SketchFlow Print", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 0, 162, 163, 186, 238));
            fontInfoMappings.Add( "Small Fonts", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Snap ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Stencil", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Sylfaen", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add("Symbol", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "System", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Tahoma", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 222, 238));
            fontInfoMappings.Add( "Tempus Sans ITC", new ExtendedFontInfo(FontFamilyInternal.Decorative, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Terminal", new ExtendedFontInfo(FontFamilyInternal.Modern, RtfFontPitch.Fixed, 255));
            fontInfoMappings.Add(DefualtFontName, new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 161, 162, 163, 177, 178, 186, 204, 238));
            fontInfoMappings.Add( "Traditional Arabic", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0, 178));
            fontInfoMappings.Add( "Trebuchet MS", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 186, 204, 238));
            fontInfoMappings.Add( "Tunga", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Tw Cen MT", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Tw Cen MT Condensed", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Tw Cen MT Condensed Extra Bold", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 238));
            fontInfoMappings.Add( "Urdu Typesetting", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0, 162, 178, 186, 238));
            fontInfoMappings.Add( "Utsaah", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Vani", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Verdana", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 161, 162, 163, 186, 204, 238));
            fontInfoMappings.Add( "Vijaya", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Viner Hand ITC", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Vivaldi", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Vladimir Script", new ExtendedFontInfo(FontFamilyInternal.Script, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Vrinda", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Wasco Sans", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Webdings", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "Wide Latin", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 0));
            fontInfoMappings.Add( "Wingdings", new ExtendedFontInfo(FontFamilyInternal.DontCare, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "Wingdings 2", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "Wingdings 3", new ExtendedFontInfo(FontFamilyInternal.Roman, RtfFontPitch.Variable, 2));
            fontInfoMappings.Add( "Yu Gothic", new ExtendedFontInfo(FontFamilyInternal.Swiss, RtfFontPitch.Variable, 0, 128, 204));
        }

        /// <summary>
        /// Holds the target dictionary so that the instance callback handed to EnumFontFamiliesEx
        /// can reach it; one instance serves a whole enumeration.
        /// </summary>
        private class PopulateFontInfoMappingsHelper
        {
            /// <summary>
            /// The same dictionary object that PopulateFontInfoMappings returns, so additions made
            /// here land directly in the static table.
            /// </summary>
            System.Collections.Generic.Dictionary<string, ExtendedFontInfo> _fontInfoMappings;

            public PopulateFontInfoMappingsHelper(System.Collections.Generic.Dictionary<string, ExtendedFontInfo> fontInfoMappings)
            {
                _fontInfoMappings = fontInfoMappings;
            }

            /// <summary>
            /// Called for each entry GDI reports. It splits lfPitchAndFamily into a family and a
            /// pitch and records the entry's character set under its face name.
            /// </summary>
            [System.Security.SecuritySafeCritical]
            public int EnumFontFamExProc(ref NativeWindowMethods.ENUMLOGFONT lpelf, ref NativeWindowMethods.NEWTEXTMETRIC lpntm, uint FontType, System.IntPtr lParam)
            {
                string faceName = lpelf.elfLogFont.lfFaceName;

                // An entry without a face name cannot be keyed, so it is skipped and the
                // enumeration continues.
                if (string.IsNullOrEmpty(faceName))
                    return 1;

                // The 0x70 mask keeps the family bits in pitch_lower; the complement keeps every
                // other bit in pitch_higher, which is then matched against the pitch values. Any
                // extra bit outside the family bits makes pitch_higher match none of its cases, so
                // it falls to RtfFontPitch.Default.
                NativeWindowMethods.FontPitchAndFamily pitch_lower = (NativeWindowMethods.FontPitchAndFamily)(lpelf.elfLogFont.lfPitchAndFamily & 0x70);
                NativeWindowMethods.FontPitchAndFamily pitch_higher = (NativeWindowMethods.FontPitchAndFamily)(lpelf.elfLogFont.lfPitchAndFamily & ~0x70);

                FontFamilyInternal family;

                // Unrecognized family bits take the default label and map to DontCare, the same as
                // DEFAULT_PITCH.
                switch (pitch_lower)
                {
                    default:
                    case NativeWindowMethods.FontPitchAndFamily.DEFAULT_PITCH:
                        family = FontFamilyInternal.DontCare;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_DECORATIVE:
                        family = FontFamilyInternal.Decorative;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_MODERN:
                        family = FontFamilyInternal.Modern;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_ROMAN:
                        family = FontFamilyInternal.Roman;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_SCRIPT:
                        family = FontFamilyInternal.Script;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FF_SWISS:
                        family = FontFamilyInternal.Swiss;
                        break;
                }

                RtfFontPitch pitch;

                // FIXED_PITCH and VARIABLE_PITCH map directly; any other value becomes Default.
                switch (pitch_higher)
                {
                    default:
                    case NativeWindowMethods.FontPitchAndFamily.DEFAULT_PITCH:
                        pitch = RtfFontPitch.Default;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.FIXED_PITCH:
                        pitch = RtfFontPitch.Fixed;
                        break;
                    case NativeWindowMethods.FontPitchAndFamily.VARIABLE_PITCH:
                        pitch = RtfFontPitch.Variable;
                        break;
                }

                // The third LOGFONT field used; together with the face name, it is all that
                // distinguishes repeated reports of one face.
                byte charSet = lpelf.elfLogFont.lfCharSet;

                ExtendedFontInfo info;

                // A face already present, from the fixed table or an earlier callback, only gains
                // this character set; its family and pitch stay as first recorded. Example: a new
                // face reported twice with different character sets ends up with both, using the
                // family and pitch from the first report.
                if (_fontInfoMappings.TryGetValue(faceName, out info))
                {
                    info.AddCharSet(charSet);
                }
                else
                {
                    // A new face starts with this entry's family, pitch and character set;
                    // TryGetValue has just missed, so the indexer adds rather than replaces.
                    _fontInfoMappings[faceName] = new ExtendedFontInfo(family, pitch, charSet);
                }

                // Any nonzero return tells EnumFontFamiliesEx to continue; returning 0 would stop
                // after this entry.
                return 1;
            }
        }

        /// <summary>
        /// The *Allocated helpers here and below follow one pattern: if the property is null, they
        /// create a new instance and assign it, then return what the property holds. Calling one
        /// therefore changes the owner even when the caller only wants to read, so afterwards the
        /// owner reports a non-null object for that property.
        /// </summary>
        public static AreaSpecificSettings GetAreaSpecificSettingsAllocated(this TableStyle tableStyle)
        {
            AreaSpecificSettings areaSpecificSettings = tableStyle.AreaSpecificSettings;

            if (areaSpecificSettings == null)
            {
                areaSpecificSettings = new AreaSpecificSettings();
                tableStyle.AreaSpecificSettings = areaSpecificSettings;
            }

            return areaSpecificSettings;
        }

        /// <summary>
        /// Allocates at two levels: first the style's AreaSpecificSettings, then the
        /// TableAreaSettings for the given area. SetAreaSettings stores the new object so that
        /// later GetAreaSettings calls for that area find it.
        /// </summary>
        public static TableAreaSettings GetAreaSettingsAllocated(this TableStyle tableStyle, TableArea area)
        {
            AreaSpecificSettings areaSpecificSettings = tableStyle.GetAreaSpecificSettingsAllocated();

            TableAreaSettings areaSettings = areaSpecificSettings.GetAreaSettings(area);
            if (areaSettings == null)
            {
                areaSettings = new TableAreaSettings();
                areaSpecificSettings.SetAreaSettings(area, areaSettings);
            }

            return areaSettings;
        }

        public static TableCellBorderSettings GetBordersAllocated( this TableCellSettingsBase tableCellSettings )
        {
            if (tableCellSettings.Borders == null)
                tableCellSettings.Borders = new TableCellBorderSettings();

            return tableCellSettings.Borders;
        }

        /// <summary>
        /// Allocates CellMargins on table-level settings. GetMarginsAllocated does the same for a
        /// cell's own Margins property, which is a different property.
        /// </summary>
        public static TableCellMargins GetCellMarginsAllocated( this TableLevelSettingsBase tableSettings )
        {
            if (tableSettings.CellMargins == null)
                tableSettings.CellMargins = new TableCellMargins();

            return tableSettings.CellMargins;
        }

        /// <summary>
        /// Counts both all caps and small caps as capitalized; a null value for either counts as
        /// false because of the == true comparisons.
        /// </summary>
        public static bool AreAllCharactersCapitalized(this CharacterSettings settings)
        {
            return settings.AllCaps == true || settings.SmallCaps == true;
        }

        /// <summary>
        /// Returns the Value of the first custom attribute whose Name equals attributeName exactly
        /// (ordinal, case-sensitive). Null means either that no such attribute exists or that its
        /// value is null; HasCustomAttribute tells these apart.
        /// </summary>
        public static string GetCustomAttribute(this NodeBase node, string attributeName)
        {
            // HasCustomAttributes is checked first, so CustomAttributes is never read on a node
            // that has none.
            if (node.HasCustomAttributes == false)
                return null;

            foreach (NodeAttribute attribute in node.CustomAttributes)
            {
                if (attribute.Name == attributeName)
                    return attribute.Value;
            }

            return null;
        }

        public static DocumentProperties GetDocumentPropertiesAllocated(this DocumentRootNode rootNode)
        {
            if (rootNode.DocumentProperties == null)
                rootNode.DocumentProperties = new DocumentProperties();

            return rootNode.DocumentProperties;
        }

        public static FloatingTableSettings GetFloatingSettingsAllocated(this TableSettings tableSettings)
        {
            if (tableSettings.FloatingSettings == null)
                tableSettings.FloatingSettings = new FloatingTableSettings();

            return tableSettings.FloatingSettings;
        }

        public static FontSettings GetFontSettingsAllocated(this CharacterSettings characterSettings)
        {
            if (characterSettings.FontSettings == null)
                characterSettings.FontSettings = new FontSettings();

            return characterSettings.FontSettings;
        }

        /// <summary>
        /// Unlike the other allocators, this one also sets a default value on the new object.
        /// </summary>
        public static TextFrameSettings GetFrameAllocated( this ParagraphSettings paragraphSettings )
        {
            if ( paragraphSettings.Frame == null )
            {
                paragraphSettings.Frame = new TextFrameSettings();
                // A new frame starts with Wrap set to Around. An existing frame keeps its Wrap,
                // even if that is null.
                paragraphSettings.Frame.Wrap = new TextFrameWrap?(TextFrameWrap.Around);
            }

            return paragraphSettings.Frame;
        }

        public static TableGrid GetGridAllocated(this TableNode tableNode)
        {
            if (tableNode.Grid == null)
                tableNode.Grid = new TableGrid();

            return tableNode.Grid;
        }

        /// <summary>
        /// Maps the four outer sides to their IgnoreTableAreaCellSettings flags. Diagonal and
        /// inside borders, and any other value, map to None, which
        /// ShouldIgnoreTableAreaCellSettings treats as never ignored.
        /// </summary>
        public static TableCellBorderResolutionFlags GetIgnoreTableAreaCellSettingsBorderResolutionFlag(BorderSide borderSide)
        {
            switch (borderSide)
            {
                case BorderSide.Start:
                    return TableCellBorderResolutionFlags.IgnoreTableAreaCellSettingsStart;

                case BorderSide.Top:
                    return TableCellBorderResolutionFlags.IgnoreTableAreaCellSettingsTop;

                case BorderSide.End:
                    return TableCellBorderResolutionFlags.IgnoreTableAreaCellSettingsEnd;

                case BorderSide.Bottom:
                    return TableCellBorderResolutionFlags.IgnoreTableAreaCellSettingsBottom;

                case BorderSide.BottomRightToTopLeft:
                case BorderSide.BottomLeftToTopRight:
                    return TableCellBorderResolutionFlags.None;

                case BorderSide.InsideHorizontal:
                case BorderSide.InsideVertical:
                    return TableCellBorderResolutionFlags.None;

                default:
                    return TableCellBorderResolutionFlags.None;
            }
        }

        public static ParagraphIndentationSettings GetIndentationAllocated(this ParagraphSettings paragraphSettings)
        {
            if (paragraphSettings.Indentation == null)
                paragraphSettings.Indentation = new ParagraphIndentationSettings();

            return paragraphSettings.Indentation;
        }

        public static LanguageSettings GetLanguageSettingsAllocated(this CharacterSettings characterSettings)
        {
            if (characterSettings.LanguageSettings == null)
                characterSettings.LanguageSettings = new LanguageSettings();

            return characterSettings.LanguageSettings;
        }

        /// <summary>
        /// Prepares list data for saving. Each distinct non-null template among rootNode.Lists gets
        /// one ListTemplateWrapper, shared through sharedTemplateWrappers by every list that uses
        /// it. Each ListStyle with a template gets a synthetic RichTextList whose Id is
        /// "$ListStyle_Num$." plus the style id, made unique against the document list ids. In the
        /// output, the list-style wrappers come before the document-list wrappers, and
        /// listTemplateWrappers holds each wrapper's template wrapper once.
        /// </summary>
        public static void GetListInformation(DocumentRootNode rootNode, out System.Collections.Generic.IEnumerable<ListWrapper> listWrappers, out System.Collections.Generic.IEnumerable<ListTemplateWrapper> listTemplateWrappers)
        {
            System.Collections.Generic.IEnumerable<RichTextStyleBase> styles = rootNode.Styles;

            // A null style collection counts as empty, so only document lists are produced.
            if (styles == null)
                styles = Enumerable.Empty<RichTextStyleBase>();

            // Null templates are filtered out before Distinct, so lists without a template add no
            // entry to the shared map.
            System.Collections.Generic.Dictionary<ListTemplate, ListTemplateWrapper> sharedTemplateWrappers =
                rootNode.Lists
                        .Select(list => new { list, template = list.Template })
                        .Where(a => a.template != null)
                        .Select(a => a.template)
                        .Distinct()
                        .Select(t => new ListTemplateWrapper(t))
                        .ToDictionary(w => w.ListTemplate);

            var listsFromDocument = rootNode.Lists.Select(l => ListWrapper.CreateForSaving(l, rootNode, null, sharedTemplateWrappers));
            // Keyed by list id for the uniqueness check in GetUniqueIdForListWrapper, so
            // ToDictionary throws on a null or repeated Id; document lists need distinct, non-null
            // ids. listsFromDocument is a deferred query, so this enumeration and the Concat below
            // each call CreateForSaving and produce separate wrapper objects.
            var listsFromDocumentById = listsFromDocument.ToDictionary(w => w.List.Id);

            // Only list styles that carry a template produce a wrapper; the template is passed in
            // explicitly because the synthetic list is created without one.
            var listsForListStyles = styles.OfType<ListStyle>()
                .Where(listStyle => listStyle.Template != null) // DEVNOTE: this library doesn't support named list styles, so we have to fake a list here ... this should be updated if we ever get around to supporting named list styles
                .Select(listStyle => ListWrapper.CreateForSaving(
                    new RichTextList()
                    {
                        ListStyleId = listStyle.Id,
                        Id = GetUniqueIdForListWrapper("$ListStyle_Num$." + listStyle.Id, listsFromDocumentById)
                    },
                    rootNode,
                    listStyle.Template,
                    null));

            // ToList runs both deferred queries here, building the list-style wrappers first and
            // the document-list wrappers after them.
            listWrappers = listsForListStyles.Concat(listsFromDocument).ToList();

            // Distinct removes repeated template wrappers, such as a shared wrapper used by
            // several lists.
            listTemplateWrappers = listWrappers.Select(l => l.ListTemplateWrapper).Distinct().ToList();
        }

        public static ParagraphSettings GetParagraphSettingsAllocated(this ParagraphStyle paragraphStyle)
        {
            if (paragraphStyle.ParagraphSettings == null)
                paragraphStyle.ParagraphSettings = new ParagraphSettings();

            return paragraphStyle.ParagraphSettings;
        }

        public static RichTextScriptCodeMappings GetScriptCodeMappingsAllocated( this RichTextThemeFontSet fontSet )
        {
            if (fontSet.ScriptCodeMappings == null)
                fontSet.ScriptCodeMappings = new RichTextScriptCodeMappings();

            return fontSet.ScriptCodeMappings;
        }

        /// <summary>
        /// Overloads by owner type: DocumentRootNode, ParagraphNode, TableCellNode, TableRowNode
        /// and TableNode each get a Settings object of the matching type on demand.
        /// </summary>
        public static DocumentSettings GetSettingsAllocated(this DocumentRootNode rootNode)
        {
            if (rootNode.Settings == null)
                rootNode.Settings = new DocumentSettings();

            return rootNode.Settings;
        }

        public static ParagraphSettings GetSettingsAllocated(this ParagraphNode paragraphNode)
        {
            if (paragraphNode.Settings == null)
                paragraphNode.Settings = new ParagraphSettings();

            return paragraphNode.Settings;
        }

        public static TableCellSettings GetSettingsAllocated(this TableCellNode cellNode)
        {
            if (cellNode.Settings == null)
                cellNode.Settings = new TableCellSettings();

            return cellNode.Settings;
        }

        public static TableRowSettings GetSettingsAllocated(this TableRowNode rowNode)
        {
            if (rowNode.Settings == null)
                rowNode.Settings = new TableRowSettings();

            return rowNode.Settings;
        }

        public static TableSettings GetSettingsAllocated(this TableNode tableNode)
        {
            if (tableNode.Settings == null)
                tableNode.Settings = new TableSettings();

            return tableNode.Settings;
        }

        public static TableCellMargins GetMarginsAllocated(this TableCellSettingsBase tableCellSettings)
        {
            if (tableCellSettings.Margins == null)
                tableCellSettings.Margins = new TableCellMargins();

            return tableCellSettings.Margins;
        }

        public static ParagraphSpacingSettings GetSpacingAllocated(this ParagraphSettings paragraphSettings)
        {
            if (paragraphSettings.Spacing == null)
                paragraphSettings.Spacing = new ParagraphSpacingSettings();

            return paragraphSettings.Spacing;
        }

        public static TableAreaTableSettings GetTableSettingsAllocated(this TableAreaSettings tableAreaSettings)
        {
            if (tableAreaSettings.TableSettings == null)
                tableAreaSettings.TableSettings = new TableAreaTableSettings();

            return tableAreaSettings.TableSettings;
        }

        public static LanguageSettings GetThemeFontLanguageSettingsAllocated(this DocumentSettings settings)
        {
            if (settings.ThemeFontLanguageSettings == null)
                settings.ThemeFontLanguageSettings = new LanguageSettings();

            return settings.ThemeFontLanguageSettings;
        }

        /// <summary>
        /// Splits a merged tint/shade value into a tint or shade byte, the reverse direction of
        /// MergeTintAndShadeValues. At most one output is set: values at or below 0 give a shade,
        /// values above 0 give a tint, and null gives neither.
        /// </summary>
        public static void GetTintAndShadeValues(double? tintMerged, out byte? tint, out byte? shade)
        {
            tint = null;
            shade = null;

            if (tintMerged.HasValue == false)
                return;

            double value = tintMerged.Value;

            if (value <= 0)
            {
                // shade = (1 + value) * 255, truncated by the byte cast. Example: -0.5 gives 127,
                // -1 gives 0, and 0 gives 255, so a merged 0 always comes back as a shade, never
                // as a tint.
                shade = (byte)((-1d - value) * -255d);
                return;
            }

            // tint = (1 - value) * 255, truncated by the byte cast. Example: 0.5 gives 127, 0.75
            // gives 63, and 1 gives 0.
            tint = (byte)((1d - value) * 255d);
        }

        /// <summary>
        /// Appends _1, _2 and so on to baseId until the id is not a key of listWrappers. Example:
        /// if "$ListStyle_Num$.S" and "$ListStyle_Num$.S_1" are both taken, the result is
        /// "$ListStyle_Num$.S_2".
        /// </summary>
        private static string GetUniqueIdForListWrapper(string baseId, System.Collections.Generic.Dictionary<string, ListWrapper> listWrappers)
        {
            string id = baseId;
            int counter = 1;

            // counter++ yields its old value, so the first suffix tried is _1.
            while (listWrappers.ContainsKey(id))
                id = baseId + "_" + counter++;

            return id;
        }

        /// <summary>
        /// Tests presence by exact name and ignores the value, so an attribute whose value is null
        /// or empty still counts.
        /// </summary>
        public static bool HasCustomAttribute(this NodeBase node, string attributeName)
        {
            return node.HasCustomAttributes && node.CustomAttributes.Any(n => n.Name == attributeName);
        }

        /// <summary>
        /// True when the root carries the multiple-selections attribute with any value.
        /// </summary>
        public static bool HasMultipleSelections(DocumentRootNode rootNode)
        {
            return rootNode.HasCustomAttribute(HasMultipleSelectionsCustomAttributeName);
        }

        /// <summary>
        /// A paragraph mark counts as selected unless the unselected marker is present.
        /// </summary>
        public static bool IsParagraphMarkSelected(ParagraphNode node)
        {
            return node.HasCustomAttribute(ParagraphMarkUnselectedCustomAttributeName) == false;
        }

        /// <summary>
        /// Combines tint and shade bytes into one double in [-1, 1]. A tint gives 1 - tint/255
        /// (tint 0 gives 1, tint 255 gives 0); a shade gives shade/255 - 1 (shade 0 gives -1, shade
        /// 255 gives 0). When both are present the tint wins, except that tint 255 with a shade
        /// uses the shade, because that tint alone would merge to 0 and the shade would be lost.
        /// With neither present, the result is null.
        /// </summary>
        public static double? MergeTintAndShadeValues(byte? tint, byte? shade)
        {
            if (tint.HasValue)
            {
                // Division binds first: shade / -255 is negative, so the result is -1 plus
                // shade/255. Example: tint 255 with shade 128 gives about -0.498.
                if (tint == 255 && shade.HasValue)
                    return -1d - shade.Value / -255d;

                return 1d - tint.Value / 255d;
            }

            if (shade.HasValue)
                return -1d - shade.Value / -255d;

            return null;
        }

        /// <summary>
        /// Null settings, or flags that are null, count as not forced.
        /// </summary>
        public static bool ShouldForceComplexScript(CharacterSettings characterSettings)
        {
            if (characterSettings == null)
                return false;

            return characterSettings.UseComplexScriptFormatting == true || characterSettings.RightToLeft == true;
        }

        /// <summary>
        /// True only when the side has an ignore flag and all of that flag's bits are set in
        /// tableCellResolutionFlags. Example: Top with flags that include
        /// IgnoreTableAreaCellSettingsTop gives true; InsideHorizontal gives false whatever the
        /// flags are.
        /// </summary>
        public static bool ShouldIgnoreTableAreaCellSettings(BorderSide borderSide, TableCellBorderResolutionFlags tableCellResolutionFlags)
        {
            TableCellBorderResolutionFlags flag = GetIgnoreTableAreaCellSettingsBorderResolutionFlag(borderSide);

            // Sides mapped to None always answer false here; if None is zero, the mask test below
            // would otherwise match any flags.
            if (flag == TableCellBorderResolutionFlags.None)
                return false;

            return (tableCellResolutionFlags & flag) == flag;
        }

        /// <summary>
        /// Grows usedStyleIdsFromNodes in place until it contains every style reachable through
        /// BasedOn, LinkedStyle and, for paragraph styles, NextParagraphStyleId. Whole-collection
        /// passes repeat until one adds nothing; each pass can only add ids, so the loop ends.
        /// Example: used {A}, with A based on B and B linked to C. B is added, and C is added in
        /// the same pass or the next depending on order; then a final pass adds nothing. Ids that
        /// name no style stay in the set but lead nowhere.
        /// </summary>
        public static void TransitiveClosureOfUsedStyles(RichTextStyleCollection styles, System.Collections.Generic.HashSet<string> usedStyleIdsFromNodes)
        {
            bool addedSomeStyle;

            do
            {
                addedSomeStyle = false;

                foreach (RichTextStyleBase style in styles)
                {
                    // Only styles already marked as used contribute their references, so unused
                    // chains are never pulled in.
                    if (usedStyleIdsFromNodes.Contains(style.Id))
                    {
                        // HashSet.Add returns false for an id already present, so only new ids set
                        // addedSomeStyle. Changing the set during the loop is allowed because the
                        // loop iterates styles, not the set.
                        if (style.BasedOn != null)
                            addedSomeStyle |= usedStyleIdsFromNodes.Add(style.BasedOn);

                        if (style.LinkedStyle != null)
                            addedSomeStyle |= usedStyleIdsFromNodes.Add(style.LinkedStyle);

                        // NextParagraphStyleId exists only on paragraph styles, so other style
                        // kinds follow just BasedOn and LinkedStyle.
                        var paragraphStyle = style as ParagraphStyle;
                        if (paragraphStyle != null && paragraphStyle.NextParagraphStyleId != null)
                            addedSomeStyle |= usedStyleIdsFromNodes.Add(paragraphStyle.NextParagraphStyleId);
                    }
                }
            } while (addedSomeStyle);
        }

        /// <summary>
        /// Appends childNode to parentNode.ChildNodes unless it is null, so callers can pass the
        /// result of a builder that may return nothing.
        /// </summary>
        public static void TryAddChildNode(this NodeBase parentNode, NodeBase childNode)
        {
            if (childNode != null)
                parentNode.ChildNodes.Add(childNode);
        }

        /// <summary>
        /// Unlike DebugVerifyNotNull, this check runs in every build and throws an
        /// ArgumentNullException that names paramName.
        /// </summary>
        public static void VerifyNotNull(object value, string paramName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }

        #endregion Methods

        #region ValidatedNotNullAttribute Class

        /// <summary>
        /// Marker with no members, applied to DebugVerifyNotNull's parameter. It has no runtime
        /// effect; it matters only to analysis tools that recognize an attribute by this name.
        /// </summary>
        private sealed class ValidatedNotNullAttribute : Attribute
        {
        }

        #endregion ValidatedNotNullAttribute Class
    }
}
