using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: A color scale with user defined minimum and maximum values and color palette.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomPaletteColorScaleDescription : ColorScaleDescription {
        /// <summary>
        /// Both bounds default to 0; neither setter checks that the minimum is below the maximum.
        /// </summary>
        private double _minimumValue;
        private double _maximumValue;
        /// <summary>
        /// Palette entries are color strings; the metadata registers the property as
        /// "ColorCollection:string".
        /// </summary>
        private string[] _palette;
        private string _interpolationMode;

        /// <summary>
        /// Type name for description and assoiciation of legacy properties with presentation.
        /// </summary>
        public override string Type {
            get {
                return "CustomPaletteColorScale";
            }
        }

        /// <summary>
        /// Creates an instance of the CustomPaletteColorScaleDescription class.
        /// </summary>
        public CustomPaletteColorScaleDescription() {
        }

        /// <summary>
        /// Gets or sets the minimum value of the color scale.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumValue")]
        public double MinimumValue {
            get {
                return this._minimumValue;
            }
            set {
                this._minimumValue = value;
                // No check is made against MaximumValue here, so an inverted range is stored as
                // given.
                this.MarkDirty("MinimumValue");
            }
        }

        /// <summary>
        /// Gets or sets the maximum value of the color scale.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumValue")]
        public double MaximumValue {
            get {
                return this._maximumValue;
            }
            set {
                this._maximumValue = value;
                this.MarkDirty("MaximumValue");
            }
        }

        /// <summary>
        /// Gets or sets the palette, defining the color scale.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("palette")]
        public string[] Palette {
            get {
                return this._palette;
            }
            set {
                this._palette = value;
                // The array is stored by reference; later in-place edits to its elements are not
                // marked dirty.
                this.MarkDirty("Palette");
            }
        }

        /// <summary>
        /// Gets or sets the interpolation mode defining the calculation of intermediate colors between palette swatches.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("interpolationMode")]
        public string InterpolationMode {
            get {
                return this._interpolationMode;
            }
            set {
                this._interpolationMode = value;
                // Expected names are "Select", "InterpolateRGB" and "InterpolateHSV", as listed in
                // the metadata.
                this.MarkDirty("InterpolationMode");
            }
        }
    }
}
