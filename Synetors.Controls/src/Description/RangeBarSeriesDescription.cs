using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Range bar series description, built on the vertical range base, adding corner radii.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RangeBarSeriesDescription : VerticalRangeCategorySeriesDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RangeBarSeries";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RangeBarSeriesDescription class.
        /// </summary>
        public RangeBarSeriesDescription()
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
