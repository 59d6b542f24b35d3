using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides description object with minimal knowledge of radial pie series runtime properties passed to a client library to 
	/// allow rapid initialization of the client-side object.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RadialPieSeriesDescription : AnchoredRadialSeriesDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RadialPieSeries";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadialPieSeriesDescription class.
        /// </summary>
        public RadialPieSeriesDescription()
        {

        }
    #endregion

    #region Properties

        /// <summary>
        /// The X and Y corner radii default to 0 until they are set.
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

        /// <summary>
        /// Name of the data member used for legend labels; null when not set.
        /// </summary>
        private string _legendLabelMemberPath;

        /// <summary>
        /// Gets or sets the legendLabelMemberPath of the series
        /// </summary>
        [ClientName("legendLabelMemberPath")]
        public string LegendLabelMemberPath
        {
            get
            {
                return _legendLabelMemberPath;
            }
            set
            {
                _legendLabelMemberPath = value;
                this.MarkDirty("LegendLabelMemberPath");
            }
        }

        /// <summary>
        /// Held as a string; metadata allows "AlwaysHidden", "AlwaysVisible" or
        /// "ShowWhenNoOthersCategory".
        /// </summary>
        private string _legendEmptyValuesMode;

        /// <summary>
        /// Gets or sets the legendEmptyValuesMode of the series
        /// </summary>
        [ClientName("legendEmptyValuesMode")]
        public string LegendEmptyValuesMode
        {
            get
            {
                return _legendEmptyValuesMode;
            }
            set
            {
                _legendEmptyValuesMode = value;
                this.MarkDirty("LegendEmptyValuesMode");
            }
        }

        /// <summary>
        /// A false value reaches the client only once assigned, because the setter is what marks
        /// the property dirty.
        /// </summary>
        private bool _useInsetOutlines;

        /// <summary>
        /// Gets or sets the useInsetOutlines of the series
        /// </summary>
        [ClientName("useInsetOutlines")]
        public bool UseInsetOutlines
        {
            get
            {
                return _useInsetOutlines;
            }
            set
            {
                _useInsetOutlines = value;
                this.MarkDirty("UseInsetOutlines");
            }
        }
    #endregion
    }
}
