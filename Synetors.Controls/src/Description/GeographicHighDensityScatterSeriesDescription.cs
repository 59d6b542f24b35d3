namespace Synetors.Controls.Description
{
    using System;

    /// <summary>
    /// An object that has been described in Javascript.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GeographicHighDensityScatterSeriesDescription : GeographicMapSeriesHostDescription
    {
        #region Members
        /// <summary>
        /// Fields start at their defaults, null, false or 0, until a setter runs.
        /// </summary>
        private String _latitudeMemberPath;
        private String _longitudeMemberPath;
        private bool _useBruteForce;
        private bool _progressiveLoad;
        /// <summary>
        /// HeatMinimum and HeatMaximum are stored separately; nothing here checks that the minimum
        /// is below the maximum.
        /// </summary>
        private double _heatMinimum;
        private double _heatMaximum;
        private String _heatMinimumColor;
        private String _heatMaximumColor;
        /// <summary>
        /// PointExtent and ProgressiveStatus are int, sent as "Number:int".
        /// </summary>
        private int _pointExtent;
        private int _progressiveStatus;
        /// <summary>
        /// Holds the event reference string for progressiveLoadStatusChanged.
        /// </summary>
        private String _progressiveLoadStatusChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Type of Description in Javascript.
        /// </summary>
        public override string Type { get { return "GeographicHighDensityScatterSeries"; } }


        /// <summary>
        /// Gets or sets the value of 'LatitudeMemberPath' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("latitudeMemberPath")]
        public String LatitudeMemberPath
        {
            get
            {
                // Returns the member path as stored; it is not checked against the data.
                return _latitudeMemberPath;
            }

            set
            {
                _latitudeMemberPath = value;
                // The dirty key must match the "LatitudeMemberPath" metadata entry.
                MarkDirty("LatitudeMemberPath");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'LongitudeMemberPath' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("longitudeMemberPath")]
        public String LongitudeMemberPath
        {
            get
            {
                return _longitudeMemberPath;
            }

            set
            {
                _longitudeMemberPath = value;
                // Latitude and longitude paths are marked dirty independently.
                MarkDirty("LongitudeMemberPath");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'UseBruteForce' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("useBruteForce")]
        public bool UseBruteForce
        {
            get
            {
                return _useBruteForce;
            }

            set
            {
                _useBruteForce = value;
                // The flag is marked dirty even when set to its current value.
                MarkDirty("UseBruteForce");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ProgressiveLoad' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("progressiveLoad")]
        public bool ProgressiveLoad
        {
            get
            {
                return _progressiveLoad;
            }

            set
            {
                _progressiveLoad = value;
                // The dirty key must match the "ProgressiveLoad" metadata entry.
                MarkDirty("ProgressiveLoad");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'HeatMinimum' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("heatMinimum")]
        public double HeatMinimum
        {
            get
            {
                // Any double is accepted, including NaN or infinities; no range is enforced here.
                return _heatMinimum;
            }

            set
            {
                _heatMinimum = value;
                // Marked dirty on every assignment.
                MarkDirty("HeatMinimum");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'HeatMaximum' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("heatMaximum")]
        public double HeatMaximum
        {
            get
            {
                return _heatMaximum;
            }

            set
            {
                _heatMaximum = value;
                // Kept apart from HeatMinimum; setting one never adjusts the other.
                MarkDirty("HeatMaximum");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'HeatMinimumColor' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("heatMinimumColor")]
        public String HeatMinimumColor
        {
            get
            {
                // Stored as a string although the metadata declares the value type Color.
                return _heatMinimumColor;
            }

            set
            {
                _heatMinimumColor = value;
                // The dirty key must match the "HeatMinimumColor" metadata entry.
                MarkDirty("HeatMinimumColor");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'HeatMaximumColor' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("heatMaximumColor")]
        public String HeatMaximumColor
        {
            get
            {
                return _heatMaximumColor;
            }

            set
            {
                _heatMaximumColor = value;
                // The dirty key must match the "HeatMaximumColor" metadata entry.
                MarkDirty("HeatMaximumColor");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'PointExtent' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("pointExtent")]
        public int PointExtent
        {
            get
            {
                // Any int is accepted here, including zero or negative values.
                return _pointExtent;
            }

            set
            {
                _pointExtent = value;
                // The dirty key must match the "PointExtent" metadata entry.
                MarkDirty("PointExtent");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ProgressiveStatus' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("progressiveStatus")]
        public int ProgressiveStatus
        {
            get
            {
                // Stored as an int; no range is checked here.
                return _progressiveStatus;
            }

            set
            {
                _progressiveStatus = value;
                // The dirty key must match the "ProgressiveStatus" metadata entry.
                MarkDirty("ProgressiveStatus");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'ProgressiveLoadStatusChanged' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("progressiveLoadStatusChangedRef")]
        public String ProgressiveLoadStatusChangedRef
        {
            get
            {
                return _progressiveLoadStatusChanged;
            }

            set
            {
                _progressiveLoadStatusChanged = value;
                // The key keeps the Ref suffix to match the metadata entry.
                MarkDirty("ProgressiveLoadStatusChangedRef");
            }
        }
        #endregion
    }
}
