namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSelectItem'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSelectItemDescription : WebBaseOptionLikeDescription
    {
        /// <summary>
        /// All properties come from the option-like base; only the type name differs.
        /// </summary>
        public override string Type => "WebSelectItem";
    }
}
