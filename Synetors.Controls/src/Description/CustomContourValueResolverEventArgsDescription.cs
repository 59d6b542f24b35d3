using System.Runtime.CompilerServices;
using System;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: The args for the CustomContourValueResolver.GetCustomContourValues event.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomContourValueResolverEventArgsDescription : Description {
        /// <summary>
        /// Null means no values have been supplied; an empty array is stored as given.
        /// </summary>
        private double[] _contourValues;

        /// <summary>
        /// Type name for description and assoiciation of legacy properties with presentation.
        /// </summary>
        public virtual string Type {
            // Virtual rather than override because this class derives directly from Description;
            // the name must match the registration key.
            get {
                return "CustomContourValueResolverEventArgs";
            }
        }

        /// <summary>
        /// Creates an instance of the CustomContourValueResolverEventArgsDescription class.
        /// </summary>
        public CustomContourValueResolverEventArgsDescription() {
        }

        /// <summary>
        /// Gets or sets  The contour values.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("contourValues")]
        public double[] ContourValues {
            get {
                return this._contourValues;
            }
            set {
                this._contourValues = value;
                // Only reassigning the array marks the property dirty; changing its elements in
                // place is not recorded.
                this.MarkDirty("ContourValues");
            }
        }
    }
}
