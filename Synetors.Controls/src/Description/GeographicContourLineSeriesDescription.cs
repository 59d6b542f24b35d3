namespace Synetors.Controls.Description
{
    using System;

    /// <summary>
    /// An object that has been described in Javascript.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GeographicContourLineSeriesDescription : GeographicXYTriangulatingSeriesDescription
    {
        #region Members
        /// <summary>
        /// Fields start at their defaults, null or false, and are sent only once a setter marks
        /// them dirty.
        /// </summary>
        private String _valueMemberPath;
        private ValueBrushScaleDescription _fillScale;
        private ValueBrushScaleDescription _actualFillScale;
        private ContourValueResolverDescription _valueResolver;
        /// <summary>
        /// Holds the event reference string for triangulationStatusChanged.
        /// </summary>
        private String _triangulationStatusChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Type of Description in Javascript.
        /// </summary>
        public override string Type { get { return "GeographicContourLineSeries"; } }


        /// <summary>
        /// Gets or sets the value of 'ValueMemberPath' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("valueMemberPath")]
        public String ValueMemberPath
        {
            get
            {
                // Plain read; the value is a member path string and is not checked against the
                // data.
                return _valueMemberPath;
            }

            set
            {
                _valueMemberPath = value;
                // Each setter marks its own property name dirty; the names must match the metadata
                // keys exactly.
                MarkDirty("ValueMemberPath");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'FillScale' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("fillScale")]
        public ValueBrushScaleDescription FillScale
        {
            get
            {
                return _fillScale;
            }

            set
            {
                _fillScale = value;
                // FillScale and ActualFillScale are stored apart, so setting one never changes the
                // other.
                MarkDirty("FillScale");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ActualFillScale' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("actualFillScale")]
        public ValueBrushScaleDescription ActualFillScale
        {
            get
            {
                return _actualFillScale;
            }

            set
            {
                _actualFillScale = value;
                // ActualFillScale can be set and marked dirty on its own, like any other property
                // here.
                MarkDirty("ActualFillScale");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ValueResolver' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("valueResolver")]
        public ContourValueResolverDescription ValueResolver
        {
            get
            {
                return _valueResolver;
            }

            set
            {
                _valueResolver = value;
                // A null resolver is stored and marked dirty like any other value.
                MarkDirty("ValueResolver");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'TriangulationStatusChanged' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("triangulationStatusChangedRef")]
        public String TriangulationStatusChangedRef
        {
            get
            {
                return _triangulationStatusChanged;
            }

            set
            {
                _triangulationStatusChanged = value;
                // The dirty key keeps the Ref suffix to match "TriangulationStatusChangedRef" in
                // the metadata.
                MarkDirty("TriangulationStatusChangedRef");
            }
        }
        #endregion
    }
}
