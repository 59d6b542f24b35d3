using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Describes the StackedSplineSeries clientType class
    /// </summary>
    #pragma warning disable 108, 1720
    #pragma warning disable 419, 419, 1574, 1584, 1591, 1573
    [DontHide()]
    [System.Runtime.CompilerServices.DontObfuscate()]
    public class StackedSplineSeriesDescription : HorizontalStackedSeriesBaseDescription
    {
        /// <summary>
        /// Holds the value for the IsSplineShapePartOfRange member
        /// </summary>
        private bool _isSplineShapePartOfRange;
        
        /// <summary>
        /// Gets the type for this StackedSplineSeries
        /// </summary>
        public override string Type
        {
            // Must stay the same as the name registered in StackedSplineSeriesDescriptionMetadata.
            get
            {
                return "StackedSplineSeries";
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSplineSeries
        /// </summary>
        [ClientName("isSplineShapePartOfRange")]
        public bool IsSplineShapePartOfRange
        {
            // Defaults to false. The metadata declares it as Boolean.
            get
            {
                return this._isSplineShapePartOfRange;
            }
            set
            {
                this._isSplineShapePartOfRange = value;
                this.MarkDirty("IsSplineShapePartOfRange");
            }
        }
    }
}
