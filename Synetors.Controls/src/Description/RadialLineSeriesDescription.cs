using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description of a radial line series, adding how unknown values are plotted.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RadialLineSeriesDescription : AnchoredRadialSeriesDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RadialLineSeries";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadialLineSeriesDescription class.
        /// </summary>
        public RadialLineSeriesDescription()
        {

        }
    #endregion

    #region Properties

        /// <summary>
        /// Held as a string; the metadata allows only "LinearInterpolate" or "DontPlot".
        /// </summary>
        private string _unknownValuePlotting;

        /// <summary>
        /// Gets or sets a value specifying how unknown values are plotted.
        /// </summary>
        [ClientName("unknownValuePlotting")]
        public string UnknownValuePlotting
        {
            get
            {
                return _unknownValuePlotting;
            }
            set
            {
                _unknownValuePlotting = value;
                this.MarkDirty("UnknownValuePlotting");
            }
        }
    #endregion
    }
}
