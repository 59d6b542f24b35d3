using System.Runtime.CompilerServices;
using System;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: Provides a palette brush scale backed by a user defined brush palette and value range.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomPaletteBrushScaleDescription : BrushScaleDescription {
        /// <summary>
        /// Kept as the enum member's name; the metadata accepts "Select" and "Interpolate".
        /// </summary>
        private string _brushSelectionMode;

        /// <summary>
        /// Type name for description and assoiciation of legacy properties with presentation.
        /// </summary>
        public override string Type {
            get {
                // Must match the name used in CustomPaletteBrushScaleDescriptionMetadata.Register.
                return "CustomPaletteBrushScale";
            }
        }

        /// <summary>
        /// Creates an instance of the CustomPaletteBrushScaleDescription class.
        /// </summary>
        public CustomPaletteBrushScaleDescription() {
        }

        /// <summary>
        /// Gets or sets the brush selection mode, which defines whether the brushes are to be selected and reused for values or are they to be animated to values during drill downs.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("brushSelectionMode")]
        public string BrushSelectionMode {
            get {
                return this._brushSelectionMode;
            }
            set {
                this._brushSelectionMode = value;
                // The dirty key must equal the metadata key "BrushSelectionMode" so the change is
                // applied.
                this.MarkDirty("BrushSelectionMode");
            }
        }
    }
}
