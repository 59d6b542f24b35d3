using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: SeriesViewerContourValueResolver which allows returning custom values from the "GetCustomContourValues" event.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomContourValueResolverDescription : ContourValueResolverDescription {
        /// <summary>
        /// Holds the name of an event reference, not the contour values themselves.
        /// </summary>
        private string _getCustomContourValues;

        /// <summary>
        /// Type name for description and assoiciation of legacy properties with presentation.
        /// </summary>
        public override string Type {
            get {
                // Must match the name used in
                // CustomContourValueResolverDescriptionMetadata.Register.
                return "CustomContourValueResolver";
            }
        }

        /// <summary>
        /// Creates an instance of the CustomContourValueResolverDescription class.
        /// </summary>
        public CustomContourValueResolverDescription() {
        }

        /// <summary>
        /// Gets or sets event referece which returns the custom values to use for contouring.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("getCustomContourValuesRef")]
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        public string GetCustomContourValuesRef {
            get {
                return this._getCustomContourValues;
            }
            set {
                this._getCustomContourValues = value;
                // The dirty key keeps the "Ref" suffix to match the metadata key, even though the
                // field does not.
                this.MarkDirty("GetCustomContourValuesRef");
            }
        }
    }
}
