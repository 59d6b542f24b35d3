/*
 * Describes the arguments of an overlay-text updating event as a flat bag of settable values, plus
 * the metadata that tells a TypeDescriptionContext how to read each one. Each setter stores the
 * value and reports the property's C# name through MarkDirty, and the metadata dictionary uses
 * those same names as keys. Register builds the shared metadata once, marks it seen for the given
 * context, then binds the type name to a constructor and to the metadata. The type name string
 * must match in the Type getter, the constructor registration and the metadata registration.
 */
using Synetors.Controls;
using System.Collections.Generic;
using System;
using Synetors;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Holds every overlay-text value as a plain field; no setter checks ranges, names or nulls, so
    /// any value is accepted and later read through the metadata below.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class OverlayTextUpdatingEventArgsDescription : Synetors.Controls.Description.Description
    {
        private int _dataIndex;
        private double _horizontalMargin;
        private double _horizontalPadding;
        private double _verticalPadding;
        private double _verticalMargin;
        private double _borderRadius;
        private double _borderThickness;
        private double _borderShift;
        private double _backgroundShift;
        private double _textColorShift;
        private string _borderMode;
        private string _backgroundMode;
        private string _textColorMode;
        private string _textContent;
        private double _textAngle;
        private bool _textVisible;
        private bool _textEmpty;
        /// <summary>
        /// Stored as a string even though its metadata lists a fixed set of nineteen allowed names,
        /// from Auto through Hidden.
        /// </summary>
        private string _textLocation;
        /// <summary>
        /// These five colour fields are strings, and their metadata marks each of them as "Brush".
        /// </summary>
        private string _textColor;
        private string _background;
        private string _borderStroke;
        private string _shapeBrush;
        private string _shapeOutline;
        /// <summary>
        /// Returns the same key that Register uses for the constructor and the metadata, so a
        /// context can map a description back to its registration.
        /// </summary>
        public virtual string Type
        {
            get { return "OverlayTextUpdatingEventArgs"; }
        }
        public OverlayTextUpdatingEventArgsDescription() { }
        [System.Runtime.CompilerServices.ClientNameAttribute("dataIndex")]
        public int DataIndex
        {
            get { return _dataIndex; }
            // Every setter follows this pattern: store first, then call MarkDirty with the exact
            // metadata key. The call is made even when the new value equals the old one, so
            // assigning 0 to a DataIndex that is already 0 still marks "DataIndex" dirty.
            set { _dataIndex = value; this.MarkDirty("DataIndex"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("horizontalMargin")]
        public double HorizontalMargin
        {
            get { return _horizontalMargin; }
            set { _horizontalMargin = value; this.MarkDirty("HorizontalMargin"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("horizontalPadding")]
        public double HorizontalPadding
        {
            get { return _horizontalPadding; }
            set { _horizontalPadding = value; this.MarkDirty("HorizontalPadding"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("verticalPadding")]
        public double VerticalPadding
        {
            get { return _verticalPadding; }
            set { _verticalPadding = value; this.MarkDirty("VerticalPadding"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("verticalMargin")]
        public double VerticalMargin
        {
            get { return _verticalMargin; }
            set { _verticalMargin = value; this.MarkDirty("VerticalMargin"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("borderRadius")]
        public double BorderRadius
        {
            get { return _borderRadius; }
            set { _borderRadius = value; this.MarkDirty("BorderRadius"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("borderThickness")]
        public double BorderThickness
        {
            get { return _borderThickness; }
            set { _borderThickness = value; this.MarkDirty("BorderThickness"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("borderShift")]
        public double BorderShift
        {
            get { return _borderShift; }
            set { _borderShift = value; this.MarkDirty("BorderShift"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("backgroundShift")]
        public double BackgroundShift
        {
            get { return _backgroundShift; }
            set { _backgroundShift = value; this.MarkDirty("BackgroundShift"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("textColorShift")]
        public double TextColorShift
        {
            get { return _textColorShift; }
            set { _textColorShift = value; this.MarkDirty("TextColorShift"); }
        }
        /// <summary>
        /// The same five-name mode list applies here, to BackgroundMode and to TextColorMode.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("borderMode")]
        public string BorderMode
        {
            get { return _borderMode; }
            set { _borderMode = value; this.MarkDirty("BorderMode"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("backgroundMode")]
        public string BackgroundMode
        {
            get { return _backgroundMode; }
            set { _backgroundMode = value; this.MarkDirty("BackgroundMode"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("textColorMode")]
        public string TextColorMode
        {
            get { return _textColorMode; }
            set { _textColorMode = value; this.MarkDirty("TextColorMode"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("textContent")]
        public string TextContent
        {
            get { return _textContent; }
            set { _textContent = value; this.MarkDirty("TextContent"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("textAngle")]
        public double TextAngle
        {
            get { return _textAngle; }
            set { _textAngle = value; this.MarkDirty("TextAngle"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("textVisible")]
        public bool TextVisible
        {
            get { return _textVisible; }
            set { _textVisible = value; this.MarkDirty("TextVisible"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("textEmpty")]
        public bool TextEmpty
        {
            get { return _textEmpty; }
            set { _textEmpty = value; this.MarkDirty("TextEmpty"); }
        }
        /// <summary>
        /// If this is renamed, the "TextLocation" and "TextLocation@names" metadata keys must be
        /// renamed too, or the dirty name will stop matching the metadata.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("textLocation")]
        public string TextLocation
        {
            get { return _textLocation; }
            set { _textLocation = value; this.MarkDirty("TextLocation"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("textColor")]
        public string TextColor
        {
            get { return _textColor; }
            set { _textColor = value; this.MarkDirty("TextColor"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("background")]
        public string Background
        {
            get { return _background; }
            set { _background = value; this.MarkDirty("Background"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("borderStroke")]
        public string BorderStroke
        {
            get { return _borderStroke; }
            set { _borderStroke = value; this.MarkDirty("BorderStroke"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("shapeBrush")]
        public string ShapeBrush
        {
            get { return _shapeBrush; }
            set { _shapeBrush = value; this.MarkDirty("ShapeBrush"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("shapeOutline")]
        public string ShapeOutline
        {
            get { return _shapeOutline; }
            set { _shapeOutline = value; this.MarkDirty("ShapeOutline"); }
        }
    }
    /// <summary>
    /// Keeps one process-wide metadata dictionary for the event-args description and registers it
    /// with a context on request.
    /// </summary>
    public class OverlayTextUpdatingEventArgsDescriptionMetadata {
        /// <summary>
        /// Static and built lazily, so every context shares this one dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// Fills the dictionary only on the first call. Later calls reuse it and only check or
        /// record whether this context has already seen it.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already reports this dictionary gets no second MarkSeen.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Writes one entry per property, keyed by the C# property name. An enum-like string
        /// property gets a second "Name@names" entry that lists its allowed values separated by
        /// semicolons.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["DataIndex"] = "Number:int";
            metadata["HorizontalMargin"] = "Number:double";
            metadata["HorizontalPadding"] = "Number:double";
            metadata["VerticalPadding"] = "Number:double";
            metadata["VerticalMargin"] = "Number:double";
            metadata["BorderRadius"] = "Number:double";
            metadata["BorderThickness"] = "Number:double";
            metadata["BorderShift"] = "Number:double";
            metadata["BackgroundShift"] = "Number:double";
            metadata["TextColorShift"] = "Number:double";
            // "ExportedType:string:AnnotationAppearanceMode" marks a string-held value that is
            // named after an exported type; the list of allowed names follows on the next key.
            metadata["BorderMode"] = "ExportedType:string:AnnotationAppearanceMode";
            // Five names, and the same list is repeated for BackgroundMode and TextColorMode
            // below.
            metadata["BorderMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["BackgroundMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["BackgroundMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["TextColorMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["TextColorMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["TextContent"] = "String";
            metadata["TextAngle"] = "Number:double";
            metadata["TextVisible"] = "Boolean";
            metadata["TextEmpty"] = "Boolean";
            metadata["TextLocation"] = "ExportedType:string:OverlayTextLocation";
            // The order of the names is kept as written, with Auto first and Hidden last.
            metadata["TextLocation@names"] = "Auto;InsideMiddleCenter;InsideMiddleLeft;InsideMiddleRight;InsideTopLeft;InsideTopCenter;InsideTopRight;InsideBottomLeft;InsideBottomCenter;InsideBottomRight;OutsideTopLeft;OutsideTopCenter;OutsideTopRight;OutsideMiddleLeft;OutsideMiddleRight;OutsideBottomLeft;OutsideBottomCenter;OutsideBottomRight;Hidden";
            // Brush entries describe the string fields above, not a separate brush object type.
            metadata["TextColor"] = "Brush";
            metadata["Background"] = "Brush";
            metadata["BorderStroke"] = "Brush";
            metadata["ShapeBrush"] = "Brush";
            metadata["ShapeOutline"] = "Brush";
        }
        /// <summary>
        /// Callers should register through this method and not call FillMetadata directly, so the
        /// seen-marking in EnsureMetadata runs first.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // The lambda creates a fresh, empty description on each call, with every field at its
            // default (0, false or null).
            context.RegisterDescriptionConstructor("OverlayTextUpdatingEventArgs", () => { return new OverlayTextUpdatingEventArgsDescription(); });
            // Registers the shared static dictionary itself, so later changes to it would be
            // visible through every context that holds it.
            context.Register("OverlayTextUpdatingEventArgs", _metadata);
        }    }
}
