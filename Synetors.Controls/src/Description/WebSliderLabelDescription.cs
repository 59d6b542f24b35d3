namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSliderLabel'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSliderLabelDescription : Description
    {
        /// <summary>
        /// Only the type name is described; the label has no properties.
        /// </summary>
        public virtual string Type => "WebSliderLabel";
    
        public WebSliderLabelDescription()
        {
        }
    }
}
