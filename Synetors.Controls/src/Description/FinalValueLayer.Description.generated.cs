/*
 * Describes a FinalValueLayer for a TypeDescriptionContext. It adds a target series, a selection
 * mode and styling for the axis annotation to the AnnotationLayer properties. Register runs the
 * AnnotationLayer registration first. It then fills one static map with the base entries followed
 * by its own, registers a factory for new descriptions, and registers the map under the name Type
 * returns. Each property setter stores the value and calls MarkDirty with the property's metadata
 * key. Brush and enum values are held as strings.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class FinalValueLayerDescriptionMetadata {
        /// <summary>
        /// Filled once with the AnnotationLayer entries and then this layer's entries; the same
        /// instance is handed to every context.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already reports this map skips MarkSeen; Register still goes on to
            // register the factory and the map.
            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // The base entries go in first, so any key repeated below replaces the base type
            // string.
            AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
            metadata[ "TargetSeriesName" ] = "String";
            // The TargetSeriesRef property behind this entry is a string.
            metadata[ "TargetSeriesRef" ] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
            // The property is a string rather than an enum type, and the "@names" key that follows
            // lists its four names separated by semicolons.
            metadata[ "FinalValueSelectionMode" ] = "ExportedType:string:FinalValueSelectionMode";
            metadata[ "FinalValueSelectionMode@names" ] = "Auto;FinalVisible;FinalVisibleInterpolated;Final";
            // Each Brush entry is backed by a string property.
            metadata[ "AxisAnnotationTextColor" ] = "Brush";
            metadata[ "AxisAnnotationBackground" ] = "Brush";
            metadata[ "AxisAnnotationBackgroundCornerRadius" ] = "Number:double";
            // This is the only integer among the axis annotation settings; the padding, radius and
            // thickness entries are doubles.
            metadata[ "AxisAnnotationInterpolatedValuePrecision" ] = "Number:int";
            metadata[ "AxisAnnotationOutline" ] = "Brush";
            // The four padding sides are kept as separate doubles, each with its own key and dirty
            // mark.
            metadata[ "AxisAnnotationPaddingLeft" ] = "Number:double";
            metadata[ "AxisAnnotationPaddingTop" ] = "Number:double";
            metadata[ "AxisAnnotationPaddingRight" ] = "Number:double";
            metadata[ "AxisAnnotationPaddingBottom" ] = "Number:double";
            metadata[ "AxisAnnotationStrokeThickness" ] = "Number:double";
            // This is the only entry marked EventRef. Its last segment differs from the metadata
            // key and the ClientName, which both end in Ref.
            metadata[ "AxisAnnotationFormatLabelRef" ] = "EventRef:AxisFormatLabelHandler:axisAnnotationFormatLabel";
        }
        
        public static void Register(TypeDescriptionContext context) {
            // The base registration runs on every call, before the HasMetadata check in
            // EnsureMetadata.
            AnnotationLayerDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FinalValueLayer", () => { return new FinalValueLayerDescription(); });
            context.Register("FinalValueLayer", _metadata);
        }
    }

    [ DontHideAttribute ]
    [ DontObfuscateAttribute ]
    public class FinalValueLayerDescription :
        AnnotationLayerDescription {
        
        
        /// <summary>
        /// This literal must equal the name passed to RegisterDescriptionConstructor and
        /// context.Register.
        /// </summary>
        public override string Type { get { return "FinalValueLayer"; } }
        
        public FinalValueLayerDescription() {
        }
        
        
        private string _targetSeriesName;
        [ ClientName("targetSeriesName") ]
        public string TargetSeriesName {
            get {
                return _targetSeriesName;
            }
            set {
                _targetSeriesName = value;
                MarkDirty("TargetSeriesName");
            }
        }
        private string _targetSeriesRef;
        [ ClientName("targetSeriesRef") ]
        public string TargetSeriesRef {
            get {
                return _targetSeriesRef;
            }
            set {
                _targetSeriesRef = value;
                MarkDirty("TargetSeriesRef");
            }
        }
        /// <summary>
        /// The property accepts any string; nothing here checks it against the names listed in the
        /// metadata.
        /// </summary>
        private string _finalValueSelectionMode;
        [ ClientName("finalValueSelectionMode") ]
        public string FinalValueSelectionMode {
            get {
                return _finalValueSelectionMode;
            }
            set {
                _finalValueSelectionMode = value;
                MarkDirty("FinalValueSelectionMode");
            }
        }
        private string _axisAnnotationTextColor;
        [ ClientName("axisAnnotationTextColor") ]
        public string AxisAnnotationTextColor {
            get {
                return _axisAnnotationTextColor;
            }
            set {
                _axisAnnotationTextColor = value;
                MarkDirty("AxisAnnotationTextColor");
            }
        }
        private string _axisAnnotationBackground;
        [ ClientName("axisAnnotationBackground") ]
        public string AxisAnnotationBackground {
            get {
                return _axisAnnotationBackground;
            }
            set {
                _axisAnnotationBackground = value;
                MarkDirty("AxisAnnotationBackground");
            }
        }
        /// <summary>
        /// All the double-valued styling properties default to 0 until they are assigned.
        /// </summary>
        private double _axisAnnotationBackgroundCornerRadius;
        [ ClientName("axisAnnotationBackgroundCornerRadius") ]
        public double AxisAnnotationBackgroundCornerRadius {
            get {
                return _axisAnnotationBackgroundCornerRadius;
            }
            set {
                _axisAnnotationBackgroundCornerRadius = value;
                MarkDirty("AxisAnnotationBackgroundCornerRadius");
            }
        }
        private int _axisAnnotationInterpolatedValuePrecision;
        [ ClientName("axisAnnotationInterpolatedValuePrecision") ]
        public int AxisAnnotationInterpolatedValuePrecision {
            get {
                return _axisAnnotationInterpolatedValuePrecision;
            }
            set {
                _axisAnnotationInterpolatedValuePrecision = value;
                MarkDirty("AxisAnnotationInterpolatedValuePrecision");
            }
        }
        private string _axisAnnotationOutline;
        [ ClientName("axisAnnotationOutline") ]
        public string AxisAnnotationOutline {
            get {
                return _axisAnnotationOutline;
            }
            set {
                _axisAnnotationOutline = value;
                MarkDirty("AxisAnnotationOutline");
            }
        }
        private double _axisAnnotationPaddingLeft;
        [ ClientName("axisAnnotationPaddingLeft") ]
        public double AxisAnnotationPaddingLeft {
            get {
                return _axisAnnotationPaddingLeft;
            }
            set {
                _axisAnnotationPaddingLeft = value;
                MarkDirty("AxisAnnotationPaddingLeft");
            }
        }
        private double _axisAnnotationPaddingTop;
        [ ClientName("axisAnnotationPaddingTop") ]
        public double AxisAnnotationPaddingTop {
            get {
                return _axisAnnotationPaddingTop;
            }
            set {
                _axisAnnotationPaddingTop = value;
                MarkDirty("AxisAnnotationPaddingTop");
            }
        }
        private double _axisAnnotationPaddingRight;
        [ ClientName("axisAnnotationPaddingRight") ]
        public double AxisAnnotationPaddingRight {
            get {
                return _axisAnnotationPaddingRight;
            }
            set {
                _axisAnnotationPaddingRight = value;
                MarkDirty("AxisAnnotationPaddingRight");
            }
        }
        private double _axisAnnotationPaddingBottom;
        [ ClientName("axisAnnotationPaddingBottom") ]
        public double AxisAnnotationPaddingBottom {
            get {
                return _axisAnnotationPaddingBottom;
            }
            set {
                _axisAnnotationPaddingBottom = value;
                MarkDirty("AxisAnnotationPaddingBottom");
            }
        }
        private double _axisAnnotationStrokeThickness;
        [ ClientName("axisAnnotationStrokeThickness") ]
        public double AxisAnnotationStrokeThickness {
            get {
                return _axisAnnotationStrokeThickness;
            }
            set {
                _axisAnnotationStrokeThickness = value;
                MarkDirty("AxisAnnotationStrokeThickness");
            }
        }
        /// <summary>
        /// The backing field name lacks the Ref suffix, but the property, its ClientName and its
        /// MarkDirty key all keep it.
        /// </summary>
        private string _axisAnnotationFormatLabel;
        /// <summary>
        /// This is the only property here that carries NativeProperty in addition to ClientName.
        /// </summary>
        [ NativeProperty ]
        [ ClientName("axisAnnotationFormatLabelRef") ]
        public string AxisAnnotationFormatLabelRef {
            get {
                return _axisAnnotationFormatLabel;
            }
            set {
                _axisAnnotationFormatLabel = value;
                // The key passed here is the metadata key AxisAnnotationFormatLabelRef, not the
                // field name.
                MarkDirty("AxisAnnotationFormatLabelRef");
            }
        }
    }
    
    [ SwiftExposedToObjCAttribute ]
    [ DontObfuscateAttribute ]
    public class FinalValueLayerDescriptionModule {
        
        public static void Register(TypeDescriptionContext context) {
            FinalValueLayerDescriptionMetadata.Register(context);
        }
    }
}
