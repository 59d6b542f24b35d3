using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Describes the StackedLineSeries clientType class
    /// </summary>
    [DontHide()]
    #pragma warning disable 108, 1720
    #pragma warning disable 419, 419, 1574, 1584, 1591, 1573
    [System.Runtime.CompilerServices.DontObfuscate()]
    public  class StackedLineSeriesDescription : HorizontalStackedSeriesBaseDescription
    {
        
        /// <summary>
        /// Gets the type for this StackedLineSeries
        /// </summary>
        public override string Type
        {
            // The name returned here must match the name that StackedLineSeriesDescriptionMetadata
            // registers, or the type lookup breaks.
            get
            {
                return "StackedLineSeries";
            }
        }
    }
}
