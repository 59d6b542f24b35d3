/*
 * Holds the font settings of a conditional grid style as a description object: family, size, style
 * and weight. Each setter stores its value and reports it to MarkDirty under the C# property name.
 * GridConditionalStylePropertyDescription refers to this type through its FontValue property, and
 * every property here carries NativePropertyAttribute beside its client name.
 */
using System;

#pragma warning disable 0169
#pragma warning disable 0649

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class GridConditionalStyleFontInfoDescription : Description
    {
		public GridConditionalStyleFontInfoDescription() { }
		/// <summary>
		/// The same name string that GridConditionalStyleFontInfoDescriptionMetadata uses as the
		/// registration key.
		/// </summary>
		public virtual string Type { get { return "GridConditionalStyleFontInfo"; } }


        /// <summary>
        /// Null until set, like the other string properties here.
        /// </summary>
        private string _fontFamily;
        /// <summary>Gets or sets the FontFamily property of the object.</summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontFamily")]
        public string FontFamily
        {
            get 
            {
                return _fontFamily;
            }
            set 
            {
                this._fontFamily = value;
                this.MarkDirty("FontFamily");
            }
        }

        /// <summary>
        /// A double that is 0 until set; the metadata describes it as Number:double.
        /// </summary>
        private double _fontSize;
        /// <summary>Gets or sets the FontSize property of the object.</summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontSize")]
        public double FontSize
        {
            get 
            {
                return _fontSize;
            }
            set 
            {
                this._fontSize = value;
                this.MarkDirty("FontSize");
            }
        }

        /// <summary>
        /// Style and weight are held as plain strings, not enums, matching the String base type
        /// that ends their metadata entries.
        /// </summary>
        private string _fontStyle;
        /// <summary>Gets or sets the FontStyle property of the object.</summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontStyle")]
        public string FontStyle
        {
            get 
            {
                return _fontStyle;
            }
            set 
            {
                this._fontStyle = value;
                this.MarkDirty("FontStyle");
            }
        }

        private string _fontWeight;
        /// <summary>Gets or sets the FontWeight property of the object.</summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontWeight")]
        public string FontWeight
        {
            get 
            {
                return _fontWeight;
            }
            set 
            {
                this._fontWeight = value;
                this.MarkDirty("FontWeight");
            }
        }

    }
}
