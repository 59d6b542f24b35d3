/*
 * Holds a font family, a pitch and the list of character sets seen for one font. Either
 * constructor seeds the list, and AddCharSet appends sets not already present.
 */
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Serialization
{
	internal class ExtendedFontInfo
	{
        public readonly List<int> CharSets;
        public readonly FontFamilyInternal FontFamilyInternal;
        public readonly RtfFontPitch FontPitch;

        public ExtendedFontInfo( FontFamilyInternal fontFamilyInternal, RtfFontPitch fontPitch, int charSet )
        {
            this.CharSets = new List<int> { charSet };
            this.FontFamilyInternal = fontFamilyInternal;
            this.FontPitch = fontPitch;
        }

        /// <summary>
        /// A call with exactly one int binds to the single-value constructor above, so this one
        /// serves zero or several sets.
        /// </summary>
        public ExtendedFontInfo( FontFamilyInternal fontFamilyInternal, RtfFontPitch fontPitch, params int[] charSets )
        {
            this.CharSets = new List<int>( charSets );
            this.FontFamilyInternal = fontFamilyInternal;
            this.FontPitch = fontPitch;
        }

        public void AddCharSet( int charSet )
        {
            // A value already in the list is skipped, and a new one goes to the end.
            if ( !this.CharSets.Contains( charSet ) )
                this.CharSets.Add( charSet );
        }
	}
}
