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
    /// Generated html value converter type for the GeographicPolylineSeries class
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class GeographicPolylineSeriesDescription : GeographicShapeSeriesBaseDescription {
        /// <summary>
        /// Every value is stored as a string or a number; brushes and selectors are kept as text or
        /// reference strings, not as live objects.
        /// </summary>
        private string _shapeStyleSelectorRef;
        private string _shapeFill;
        private string _shapeStroke;
        /// <summary>
        /// Holds 0 until it is assigned.
        /// </summary>
        private double _shapeStrokeThickness;
        private double _shapeOpacity;
        /// <summary>
        /// Holds an event reference string; the client name adds the "Ref" suffix.
        /// </summary>
        private string _styleShape;

        /// <summary>
        /// Type specifier for JavaScript projections
        /// </summary>
        public override string Type { get { return "GeographicPolylineSeries"; } }


        /// <summary>
        /// Returns the property value for ShapeStyleSelectorRef 
        /// </summary>
        [ClientName("shapeStyleSelectorRef")]
        public string ShapeStyleSelectorRef {
            get { return _shapeStyleSelectorRef; }
            set { _shapeStyleSelectorRef = value; MarkDirty("ShapeStyleSelectorRef"); }
        }


        /// <summary>
        /// Returns the property value for ShapeFill 
        /// </summary>
        [ClientName("shapeFill")]
        public string ShapeFill {
            // The metadata maps this property to ShapeStyle.Fill for the "w" target.
            get { return _shapeFill; }
            set { _shapeFill = value; MarkDirty("ShapeFill"); }
        }


        /// <summary>
        /// Returns the property value for ShapeStroke 
        /// </summary>
        [ClientName("shapeStroke")]
        public string ShapeStroke {
            get { return _shapeStroke; }
            set { _shapeStroke = value; MarkDirty("ShapeStroke"); }
        }


        /// <summary>
        /// Returns the property value for ShapeStrokeThickness 
        /// </summary>
        [ClientName("shapeStrokeThickness")]
        public double ShapeStrokeThickness {
            get { return _shapeStrokeThickness; }
            // The metadata maps this to ShapeStyle.StrokeThickness for the "w" target.
            set { _shapeStrokeThickness = value; MarkDirty("ShapeStrokeThickness"); }
        }


        /// <summary>
        /// Returns the property value for ShapeOpacity 
        /// </summary>
        [ClientName("shapeOpacity")]
        public double ShapeOpacity {
            get { return _shapeOpacity; }
            set { _shapeOpacity = value; MarkDirty("ShapeOpacity"); }
        }


        /// <summary>
        /// Returns the action reference for StyleShape 
        /// </summary>
        [NativeProperty]
        [ClientName("styleShapeRef")]
        public string StyleShapeRef {
            get { return _styleShape; }
            // The string passed to MarkDirty is "StyleShapeRef", which matches the metadata key,
            // not the name of the backing field.
            set { _styleShape = value; MarkDirty("StyleShapeRef"); }
        }
    }
}
