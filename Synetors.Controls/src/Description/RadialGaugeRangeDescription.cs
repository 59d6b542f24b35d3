using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides description object with minimal knowledge of radial gauge range's runtime properties that can be passed to a client library to
    /// allow for rapid intialization of the client-side object.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RadialGaugeRangeDescription : Description
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public virtual string Type
        {
            // Virtual, unlike the series descriptions, so a derived range description can report a
            // different type name.
            get
            {
                return "RadialGaugeRange";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadialGaugeRangeDescription class.
        /// </summary>
        public RadialGaugeRangeDescription()
        {

        }
    #endregion

    #region Properties
        #region Brush

            /// <summary>
            /// Brush held as a string description; it is sent only after being set, because the
            /// setter marks it dirty.
            /// </summary>
            private string _brush;

            /// <summary>
            /// Gets or sets the brush description of the radial range
            /// </summary>
            [ClientName("brush")]
            public string Brush
            {
                get
                {
                    return _brush;
                }
                set
                {
                    _brush = value;
                    this.MarkDirty("Brush");
                }
            }
            #endregion // Brush

            #region Outline

            private string _outline;

            /// <summary>
            /// Gets or sets the Outline of the radial range.
            /// </summary>
            [ClientName("outline")]
            public string Outline
            {
                get
                {
                    return _outline;
                }
                set
                {
                    _outline = value;
                    this.MarkDirty("Outline");
                }
            }
            #endregion // Outline

            #region StartValue
            
            /// <summary>
            /// StartValue and EndValue bound the range in gauge value units; no order between them
            /// is enforced here.
            /// </summary>
            private double _startValue;

            /// <summary>
            /// Gets or sets the start of the range described by this range.
            /// </summary>
            [ClientName("startValue")]
            public double StartValue
            {
                get
                {
                    return _startValue;
                }
                set
                {
                    _startValue = value;
                    this.MarkDirty("StartValue");
                }
            }
            #endregion // StartValue

            #region EndValue

            private double _endValue;

            /// <summary>
            /// Gets or sets the end of the range described by this range.
            /// </summary>
            [ClientName("endValue")]
            public double EndValue
            {
                get
                {
                    return _endValue;
                }
                set
                {
                    _endValue = value;
                    this.MarkDirty("EndValue");
                }
            }
            #endregion // EndValue

            #region InnerStartExtent

            /// <summary>
            /// The four extents default to 0 and are passed on unchecked; the client decides what
            /// they mean.
            /// </summary>
            private double _innerStartExtent;
            /// <summary>
            /// Gets or sets the distance that the inner start of the range extends outside of the outer radius.
            /// </summary>
            [ClientName("innerStartExtent")]
            public double InnerStartExtent
            {
                get
                {
                    return _innerStartExtent;
                }
                set
                {
                    _innerStartExtent = value;
                    this.MarkDirty("InnerStartExtent");
                }
            }
            #endregion // InnerStartExtent

            #region InnerEndExtent

            private double _innerEndExtent;
            /// <summary>
            /// Gets or sets the distance that the inner end of the range extends outside of the outer radius.
            /// </summary>
            [ClientName("innerEndExtent")]
            public double InnerEndExtent
            {
                get
                {
                    return _innerEndExtent;
                }
                set
                {
                    _innerEndExtent = value;
                    this.MarkDirty("InnerEndExtent");
                }
            }
            #endregion // InnerEndExtent

            #region OuterStartExtent

            private double _outerStartExtent;
            /// <summary>
            /// Gets or sets the distance that the outer start of the range extends outside of the outer radius.
            /// </summary>
            [ClientName("outerStartExtent")]
            public double OuterStartExtent
            {
                get
                {
                    return _outerStartExtent;
                }
                set
                {
                    _outerStartExtent = value;
                    this.MarkDirty("OuterStartExtent");
                }
            }
            #endregion // OuterStartExtent

            #region OuterEndExtent

            private double _outerEndExtent;
            /// <summary>
            /// Gets or sets the distance that the outer end of the range extends outside of the outer radius.
            /// </summary>
            [ClientName("outerEndExtent")]
            public double OuterEndExtent
            {
                get
                {
                    return _outerEndExtent;
                }
                set
                {
                    _outerEndExtent = value;
                    this.MarkDirty("OuterEndExtent");
                }
            }
            #endregion // OuterEndExtent

            #region StrokeThickness

            /// <summary>
            /// Defaults to 0 until set; no range check is done, so negative values reach the client
            /// unchanged.
            /// </summary>
            private double _strokeThickness;
            /// <summary>
            /// Gets or sets the strokeThickness of the outline of the range.
            /// </summary>
            [ClientName("strokeThickness")]
            public double StrokeThickness
            {
                get
                {
                    return _strokeThickness;
                }
                set
                {
                    _strokeThickness = value;
                    this.MarkDirty("StrokeThickness");
                }
            }
            #endregion // StrokeThickness
        #endregion
    }
}
