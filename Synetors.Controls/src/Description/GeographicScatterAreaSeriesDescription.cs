#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;
using Synetors.Shared;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Quartz;
    using Synetors.Shared;

    /// <summary>
    /// Generated html value converter type for the GeographicScatterAreaSeries class
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class GeographicScatterAreaSeriesDescription : GeographicXYTriangulatingSeriesDescription {
        /// <summary>
        /// Every field is null until it is set.
        /// </summary>
        private string _colorMemberPath;
        /// <summary>
        /// A nested description; replacing it calls MarkDirty, but changes inside it do not.
        /// </summary>
        private ColorScaleDescription _colorScale;
        private ColorScaleDescription _actualColorScale;
        private string _triangulationStatusChanged;

        /// <summary>
        /// Type specifier for JavaScript projections
        /// </summary>
        public override string Type { get { return "GeographicScatterAreaSeries"; } }


        /// <summary>
        /// Returns the property value for ColorMemberPath 
        /// </summary>
        [ClientName("colorMemberPath")]
        public string ColorMemberPath {
            // Names the member whose values ColorScale maps to colors.
            get { return _colorMemberPath; }
            set { _colorMemberPath = value; MarkDirty("ColorMemberPath"); }
        }


        /// <summary>
        /// Returns the property value for ColorScale 
        /// </summary>
        [ClientName("colorScale")]
        public ColorScaleDescription ColorScale {
            get { return _colorScale; }
            set { _colorScale = value; MarkDirty("ColorScale"); }
        }


        /// <summary>
        /// Returns the property value for ActualColorScale 
        /// </summary>
        [ClientName("actualColorScale")]
        public ColorScaleDescription ActualColorScale {
            // Set independently of ColorScale; this class does not derive one from the other.
            get { return _actualColorScale; }
            set { _actualColorScale = value; MarkDirty("ActualColorScale"); }
        }


        /// <summary>
        /// Returns the action reference for TriangulationStatusChanged 
        /// </summary>
        [NativeProperty]
        [ClientName("triangulationStatusChangedRef")]
        public string TriangulationStatusChangedRef {
            get { return _triangulationStatusChanged; }
            // The key passed to MarkDirty includes the "Ref" suffix, unlike the name of the
            // backing field.
            set { _triangulationStatusChanged = value; MarkDirty("TriangulationStatusChangedRef"); }
        }
    }
}
