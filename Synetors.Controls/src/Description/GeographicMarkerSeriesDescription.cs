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
    /// Generated html value converter type for the GeographicMarkerSeries class
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public abstract class GeographicMarkerSeriesDescription : GeographicMapSeriesHostDescription {
        private string _markerType;
        private double _markerThickness;
        private string _markerOutlineMode;
        private string _markerFillMode;
        private string _markerTemplateRef;
        private string _markerBrush;
        private string _markerOutline;
        /// <summary>
        /// Holds 0 until it is assigned.
        /// </summary>
        private int _maximumMarkers;
        private string _actualMarkerTemplateRef;
        private string _actualMarkerBrush;
        private string _actualMarkerOutline;

        /// <summary>
        /// Type specifier for JavaScript projections
        /// </summary>
        public override string Type { get { return "GeographicMarkerSeries"; } }


        /// <summary>
        /// Returns the property value for MarkerType (as an enum name)
        /// </summary>
        [ClientName("markerType")]
        public string MarkerType {
            // Holds an enum member name as text, one of the names listed under "MarkerType@names",
            // or null when unset.
            get { return _markerType; }
            set { _markerType = value; MarkDirty("MarkerType"); }
        }


        /// <summary>
        /// Returns the property value for MarkerThickness 
        /// </summary>
        [ClientName("markerThickness")]
        public double MarkerThickness {
            get { return _markerThickness; }
            set { _markerThickness = value; MarkDirty("MarkerThickness"); }
        }


        /// <summary>
        /// Returns the property value for MarkerOutlineMode (as an enum name)
        /// </summary>
        [ClientName("markerOutlineMode")]
        public string MarkerOutlineMode {
            // Enum member name as text, one of "Auto;Normal;MatchMarkerBrush".
            get { return _markerOutlineMode; }
            set { _markerOutlineMode = value; MarkDirty("MarkerOutlineMode"); }
        }


        /// <summary>
        /// Returns the property value for MarkerFillMode (as an enum name)
        /// </summary>
        [ClientName("markerFillMode")]
        public string MarkerFillMode {
            // Enum member name as text, one of "Auto;Normal;MatchMarkerOutline".
            get { return _markerFillMode; }
            set { _markerFillMode = value; MarkDirty("MarkerFillMode"); }
        }


        /// <summary>
        /// Returns the property value for MarkerTemplateRef 
        /// </summary>
        [ClientName("markerTemplateRef")]
        public string MarkerTemplateRef {
            // A reference string, not a template object; the metadata describes it as a DataRef.
            get { return _markerTemplateRef; }
            set { _markerTemplateRef = value; MarkDirty("MarkerTemplateRef"); }
        }


        /// <summary>
        /// Returns the property value for MarkerBrush 
        /// </summary>
        [ClientName("markerBrush")]
        public string MarkerBrush {
            // Brushes are stored as strings here; the metadata gives their type as "Brush".
            get { return _markerBrush; }
            set { _markerBrush = value; MarkDirty("MarkerBrush"); }
        }


        /// <summary>
        /// Returns the property value for MarkerOutline 
        /// </summary>
        [ClientName("markerOutline")]
        public string MarkerOutline {
            get { return _markerOutline; }
            set { _markerOutline = value; MarkDirty("MarkerOutline"); }
        }


        /// <summary>
        /// Returns the property value for MaximumMarkers 
        /// </summary>
        [ClientName("maximumMarkers")]
        public int MaximumMarkers {
            get { return _maximumMarkers; }
            set { _maximumMarkers = value; MarkDirty("MaximumMarkers"); }
        }


        /// <summary>
        /// Returns the property value for ActualMarkerTemplateRef 
        /// </summary>
        [ClientName("actualMarkerTemplateRef")]
        public string ActualMarkerTemplateRef {
            // The Actual* properties mirror their unprefixed counterparts and can be set on their
            // own; nothing in this class keeps the two in step.
            get { return _actualMarkerTemplateRef; }
            set { _actualMarkerTemplateRef = value; MarkDirty("ActualMarkerTemplateRef"); }
        }


        /// <summary>
        /// Returns the property value for ActualMarkerBrush 
        /// </summary>
        [ClientName("actualMarkerBrush")]
        public string ActualMarkerBrush {
            get { return _actualMarkerBrush; }
            set { _actualMarkerBrush = value; MarkDirty("ActualMarkerBrush"); }
        }


        /// <summary>
        /// Returns the property value for ActualMarkerOutline 
        /// </summary>
        [ClientName("actualMarkerOutline")]
        public string ActualMarkerOutline {
            get { return _actualMarkerOutline; }
            // The string passed to MarkDirty has to stay equal to the property name, because it is
            // the metadata key.
            set { _actualMarkerOutline = value; MarkDirty("ActualMarkerOutline"); }
        }
    }
}
