/*
 * Records a font's family, pitch and the character sets it appears with. The list starts from the
 * constructor arguments and grows through AddCharSet, which skips values already present.
 */
using System;
using System.Collections.Generic;
using Synetors.Documents.Report.Text;
using Synetors.Documents.Reports;
using Synetors.Documents.Rendering;

namespace Synetors.Documents.RichText.Serialization
{
    internal class ExtendedFontInfo
    {
        /// <summary>
        /// The field is readonly but the list stays mutable, which is how AddCharSet extends it.
        /// </summary>
        public readonly List<int> CharSets;
        public readonly RtfFontPitch FontPitch;

        // Indicates the windows font family. This is the "family" font attribute (e.g. \fmodern, \fnil, etc.)
        public readonly FontFamilyInternal FontFamilyInternal;

        public ExtendedFontInfo(FontFamilyInternal fontFamilyInternal, RtfFontPitch fontPitch, int charSet)
        {
            CharSets = new List<int>() { charSet };
            this.FontFamilyInternal = fontFamilyInternal;
            this.FontPitch = fontPitch;
        }

        /// <summary>
        /// A single int argument binds to the non-params constructor instead. Duplicates passed
        /// here are kept as given, and an empty argument list leaves CharSets empty.
        /// </summary>
        public ExtendedFontInfo(FontFamilyInternal fontFamilyInternal, RtfFontPitch fontPitch, params int[] charSets)
        {
            CharSets = new List<int>(charSets);
            this.FontFamilyInternal = fontFamilyInternal;
            this.FontPitch = fontPitch;
        }

        public void AddCharSet(int charSet)
        {
            // The linear Contains check keeps each value once: adding 0 twice leaves a single 0.
            if (!this.CharSets.Contains(charSet))
                this.CharSets.Add(charSet);
        }
    }
}
