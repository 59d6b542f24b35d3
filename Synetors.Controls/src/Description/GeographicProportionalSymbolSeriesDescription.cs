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
    /// Generated html value converter type for the GeographicProportionalSymbolSeries class
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class GeographicProportionalSymbolSeriesDescription : GeographicMarkerSeriesDescription {
        /// <summary>
        /// Every field keeps its default (null, 0 or false) until it is assigned, and stays unsent
        /// until MarkDirty has been called.
        /// </summary>
        private string _latitudeMemberPath;
        private string _longitudeMemberPath;
        private string _radiusMemberPath;
        /// <summary>
        /// Holds a nested description object, not a string; it is registered as the ExportedType
        /// SizeScale.
        /// </summary>
        private SizeScaleDescription _radiusScale;
        private string _labelMemberPath;
        private string _fillMemberPath;
        /// <summary>
        /// A nested description, registered as the ExportedType BrushScale.
        /// </summary>
        private BrushScaleDescription _fillScale;
        /// <summary>
        /// False by default, like every bool here, until it is set.
        /// </summary>
        private bool _fillScaleUseGlobalValues;
        private bool _markerOutlineUsesFillScale;
        private double _markerOutlineBrightness;
        private double _markerBrushBrightness;
        private bool _radiusScaleUseGlobalValues;
        private bool _isCustomScatterStyleAllowed;
        private bool _isCustomScatterMarkerStyleAllowed;
        private string _itemSearchMode;
        /// <summary>
        /// Holds 0 until it is assigned.
        /// </summary>
        private int _itemSearchThreshold;
        /// <summary>
        /// The two event fields hold reference strings; their property names add a "Ref" suffix.
        /// </summary>
        private string _assigningScatterStyle;
        private string _assigningScatterMarkerStyle;

        /// <summary>
        /// Type specifier for JavaScript projections
        /// </summary>
        public override string Type { get { return "GeographicProportionalSymbolSeries"; } }


        /// <summary>
        /// Returns the property value for LatitudeMemberPath 
        /// </summary>
        [ClientName("latitudeMemberPath")]
        public string LatitudeMemberPath {
            get { return _latitudeMemberPath; }
            set { _latitudeMemberPath = value; MarkDirty("LatitudeMemberPath"); }
        }


        /// <summary>
        /// Returns the property value for LongitudeMemberPath 
        /// </summary>
        [ClientName("longitudeMemberPath")]
        public string LongitudeMemberPath {
            get { return _longitudeMemberPath; }
            set { _longitudeMemberPath = value; MarkDirty("LongitudeMemberPath"); }
        }


        /// <summary>
        /// Returns the property value for RadiusMemberPath 
        /// </summary>
        [ClientName("radiusMemberPath")]
        public string RadiusMemberPath {
            // Names the data member that supplies the radius, which RadiusScale then maps to a
            // size.
            get { return _radiusMemberPath; }
            set { _radiusMemberPath = value; MarkDirty("RadiusMemberPath"); }
        }


        /// <summary>
        /// Returns the property value for RadiusScale 
        /// </summary>
        [ClientName("radiusScale")]
        public SizeScaleDescription RadiusScale {
            // Replacing the object marks it dirty, but changes made inside the nested description
            // are not reported by this setter.
            get { return _radiusScale; }
            set { _radiusScale = value; MarkDirty("RadiusScale"); }
        }


        /// <summary>
        /// Returns the property value for LabelMemberPath 
        /// </summary>
        [ClientName("labelMemberPath")]
        public string LabelMemberPath {
            get { return _labelMemberPath; }
            set { _labelMemberPath = value; MarkDirty("LabelMemberPath"); }
        }


        /// <summary>
        /// Returns the property value for FillMemberPath 
        /// </summary>
        [ClientName("fillMemberPath")]
        public string FillMemberPath {
            // Names the member whose values FillScale turns into brushes.
            get { return _fillMemberPath; }
            set { _fillMemberPath = value; MarkDirty("FillMemberPath"); }
        }


        /// <summary>
        /// Returns the property value for FillScale 
        /// </summary>
        [ClientName("fillScale")]
        public BrushScaleDescription FillScale {
            // As with RadiusScale, only replacing the whole object calls MarkDirty here.
            get { return _fillScale; }
            set { _fillScale = value; MarkDirty("FillScale"); }
        }


        /// <summary>
        /// Returns the property value for FillScaleUseGlobalValues 
        /// </summary>
        [ClientName("fillScaleUseGlobalValues")]
        public bool FillScaleUseGlobalValues {
            // A boolean flag; its meaning comes from the control, not from this class.
            get { return _fillScaleUseGlobalValues; }
            set { _fillScaleUseGlobalValues = value; MarkDirty("FillScaleUseGlobalValues"); }
        }


        /// <summary>
        /// Returns the property value for MarkerOutlineUsesFillScale 
        /// </summary>
        [ClientName("markerOutlineUsesFillScale")]
        public bool MarkerOutlineUsesFillScale {
            get { return _markerOutlineUsesFillScale; }
            set { _markerOutlineUsesFillScale = value; MarkDirty("MarkerOutlineUsesFillScale"); }
        }


        /// <summary>
        /// Returns the property value for MarkerOutlineBrightness 
        /// </summary>
        [ClientName("markerOutlineBrightness")]
        public double MarkerOutlineBrightness {
            // Stored and sent as a number; this class does not check its range.
            get { return _markerOutlineBrightness; }
            set { _markerOutlineBrightness = value; MarkDirty("MarkerOutlineBrightness"); }
        }


        /// <summary>
        /// Returns the property value for MarkerBrushBrightness 
        /// </summary>
        [ClientName("markerBrushBrightness")]
        public double MarkerBrushBrightness {
            get { return _markerBrushBrightness; }
            set { _markerBrushBrightness = value; MarkDirty("MarkerBrushBrightness"); }
        }


        /// <summary>
        /// Returns the property value for RadiusScaleUseGlobalValues 
        /// </summary>
        [ClientName("radiusScaleUseGlobalValues")]
        public bool RadiusScaleUseGlobalValues {
            // Works together with RadiusScale.
            get { return _radiusScaleUseGlobalValues; }
            set { _radiusScaleUseGlobalValues = value; MarkDirty("RadiusScaleUseGlobalValues"); }
        }


        /// <summary>
        /// Returns the property value for IsCustomScatterStyleAllowed 
        /// </summary>
        [ClientName("isCustomScatterStyleAllowed")]
        public bool IsCustomScatterStyleAllowed {
            get { return _isCustomScatterStyleAllowed; }
            set { _isCustomScatterStyleAllowed = value; MarkDirty("IsCustomScatterStyleAllowed"); }
        }


        /// <summary>
        /// Returns the property value for IsCustomScatterMarkerStyleAllowed 
        /// </summary>
        [ClientName("isCustomScatterMarkerStyleAllowed")]
        public bool IsCustomScatterMarkerStyleAllowed {
            get { return _isCustomScatterMarkerStyleAllowed; }
            set { _isCustomScatterMarkerStyleAllowed = value; MarkDirty("IsCustomScatterMarkerStyleAllowed"); }
        }


        /// <summary>
        /// Returns the property value for ItemSearchMode (as an enum name)
        /// </summary>
        [ClientName("itemSearchMode")]
        public string ItemSearchMode {
            // Enum member name as text, one of the names under "ItemSearchMode@names", or null
            // when unset.
            get { return _itemSearchMode; }
            set { _itemSearchMode = value; MarkDirty("ItemSearchMode"); }
        }


        /// <summary>
        /// Returns the property value for ItemSearchThreshold 
        /// </summary>
        [ClientName("itemSearchThreshold")]
        public int ItemSearchThreshold {
            // An integer that is sent without any range check.
            get { return _itemSearchThreshold; }
            set { _itemSearchThreshold = value; MarkDirty("ItemSearchThreshold"); }
        }


        /// <summary>
        /// Returns the action reference for AssigningScatterStyle 
        /// </summary>
        [NativeProperty]
        [ClientName("assigningScatterStyleRef")]
        public string AssigningScatterStyleRef {
            get { return _assigningScatterStyle; }
            set { _assigningScatterStyle = value; MarkDirty("AssigningScatterStyleRef"); }
        }


        /// <summary>
        /// Returns the action reference for AssigningScatterMarkerStyle 
        /// </summary>
        [NativeProperty]
        [ClientName("assigningScatterMarkerStyleRef")]
        public string AssigningScatterMarkerStyleRef {
            get { return _assigningScatterMarkerStyle; }
            // The string passed to MarkDirty includes the "Ref" suffix so it matches the metadata
            // key.
            set { _assigningScatterMarkerStyle = value; MarkDirty("AssigningScatterMarkerStyleRef"); }
        }
    }
}
