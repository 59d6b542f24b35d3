namespace Synetors.Controls.Description
{
    /// <summary>
    /// Structure used to identify nodes within a description tree.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class DescriptionPath
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DescriptionPath"/> class.
        /// </summary>
        public DescriptionPath()
        {

        }

        /// <summary>
        /// The heiarchy for the root path elements.
        /// </summary>
        public DescriptionPathSegment[][] RootSegments
        {
            // The outer array holds one entry per '|'-separated alternative. Each inner array is
            // the chain of segments from the root downward.
            get;
            set;
        }

        /// <summary>
        /// The operator to apply if there are multiple parts of the path.
        /// </summary>
        [System.Runtime.CompilerServices.SwiftClientName("op")]
        public DescriptionPathOperatorType Operator
        {
            // Only meaningful when there is more than one root segment list. The parser sets
            // Combine in that case.
            get;
            set;
        }
    }
}
