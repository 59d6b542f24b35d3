using System.ComponentModel;

namespace BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion
{
    /// <summary>
    /// This enum is used to specify utility scaling methods.
    /// </summary>
    public enum ConjointUtilityScalingMethod
    {
        /// <summary>
        /// No rescaling
        /// </summary>
        [Description("Raw")]
        Raw,
        None = Raw,

        /// <summary>
        /// Calculate utilities that when summed for each attribute, or levels within an attribute, result in 0.   Compared to "Raw" (i.e., no conversion), The relative size of utilities connected within each variable type are preserved. The interpretation of Raw utilities is preserved.  This may be the best approach for variables with no common scale (e.g., price and continuous attributes) because it allows ranking those variables without advantaging variables whose coefficients will be larger in absolute value, e.g., price.
        /// </summary>
        [Description("Zero-Centered")]
        ZeroCentered,
        ZeroCenter = ZeroCentered,

        /// <summary>
        /// Calculate utilities with an intercept for each variable type of zero. The relative size of level utilities within each variable is preserved.
        /// </summary>
        [Description("Zero-Floored")]
        ZeroFloored,

        /// <summary>
        /// Zero-floor the utilities and scale them so that the utilities of the summative attributes sum to 100 points per attribute. All utilities remain proportional.
        /// </summary>
        [Description("Points")]
        Points,

        /// <summary>
        /// Compute Diffs. Utilities are proportional to the importance variable types to each other and can be used to compute their relative importance. Again, interpretation of the original utilities is not impacted.
        /// </summary>
        [Description("Differences")]
        Diffs,

        /// <summary>
        /// Zero-Center the utilities and scale them as in Diffs. Parenthetically, any Diffs solution is the sum of the zero-centered utility plus a constant for each variable type. If one is subtracted from the other, they are equivalent.
        /// </summary>
        [Description("Zero-Centered Differences")]
        ZeroCenteredDiffs
    }
}
