using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description of a radial column series, adding corner radii to the anchored radial series
    /// properties.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RadialColumnSeriesDescription : AnchoredRadialSeriesDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RadialColumnSeries";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadialColumnSeriesDescription class.
        /// </summary>
        public RadialColumnSeriesDescription()
        {

        }
    #endregion

    #region Properties

        /// <summary>
        /// Defaults to 0 until set; MarkDirty records the change so only properties that were set
        /// are sent to the client.
        /// </summary>
        private double _radiusX;

        /// <summary>
        /// Gets or sets a double that determines the X axis radius value of 
        /// the series.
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
        /// Gets or sets a double that determines the Y axis radius value of 
        /// the series.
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
