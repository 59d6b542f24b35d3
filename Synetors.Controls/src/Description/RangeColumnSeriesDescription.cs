using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Range column series description, adding corner radii on top of the horizontal range category
    /// properties.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RangeColumnSeriesDescription : HorizontalRangeCategorySeriesDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RangeColumnSeries";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RangeColumnSeriesDescription class.
        /// </summary>
        public RangeColumnSeriesDescription()
        {

        }
    #endregion

    #region Properties

        /// <summary>
        /// RadiusX and RadiusY default to 0 and are sent only after being set.
        /// </summary>
        private double _radiusX;

        /// <summary>
        /// Gets or sets the radiusX of the series
        /// </summary>
        [ClientName("radiusX")]
        public double RadiusX
        {
            get
            {
                return _radiusX;
            }
            set
            {
                _radiusX = value;
                this.MarkDirty("RadiusX");
            }
        }

        private double _radiusY;

        /// <summary>
        /// Gets or sets the radiusY of the series
        /// </summary>
        [ClientName("radiusY")]
        public double RadiusY
        {
            get
            {
                return _radiusY;
            }
            set
            {
                _radiusY = value;
                this.MarkDirty("RadiusY");
            }
        }
    #endregion
    }
}
