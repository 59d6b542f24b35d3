/*
 * Holds the settable values of a description keyed "CalloutAnnotation" and tells the context what
 * kind each value is. Every property setter stores its value and then calls MarkDirty with the
 * property's own name, which is also the key FillMetadata uses for that property.
 * CalloutAnnotationDescriptionMetadata builds one static metadata dictionary on first use.
 * Register passes that dictionary and a parameterless factory to the context under the same key
 * that the Type property returns. Because the Series property holds a SeriesDescription,
 * EnsureMetadata also registers the series metadata when a context does not yet report this
 * dictionary.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using Synetors.Shared;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Unset values keep their language defaults: null strings, 0 for doubles and false for
    /// BadgeVisible. The empty constructor calls MarkDirty for none of them, so only assigned
    /// properties get marked.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public class CalloutAnnotationDescription : Description
    {
        /// <summary>
        /// Holds a name, not a value: FillMetadata types this entry as a DataRef whose bracketed
        /// list names XValue. YValueRef, KeyRef and ContentRef follow the same pattern.
        /// </summary>
        private string _xValueRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("xValueRef")]
        public string XValueRef { 
            get {
                return _xValueRef;
            }
             set {
                _xValueRef = value;
                // The name passed to MarkDirty must match both the C# property name and the
                // FillMetadata key; the lower-camel form in ClientNameAttribute is a separate
                // name. Every assignment marks the property, even when the new value equals the
                // old one.
                MarkDirty("XValueRef");
            }
        }

        private string _yValueRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("yValueRef")]
        public string YValueRef { 
            get {
                return _yValueRef;
            }
             set {
                _yValueRef = value;
                MarkDirty("YValueRef");
            }
        }

        private string _text;
        [System.Runtime.CompilerServices.ClientNameAttribute("text")]
        public string Text { 
            get {
                return _text;
            }
             set {
                _text = value;
                MarkDirty("Text");
            }
        }

        private string _keyRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("keyRef")]
        public string KeyRef { 
            get {
                return _keyRef;
            }
             set {
                _keyRef = value;
                MarkDirty("KeyRef");
            }
        }

        private string _contentRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("contentRef")]
        public string ContentRef { 
            get {
                return _contentRef;
            }
             set {
                _contentRef = value;
                MarkDirty("ContentRef");
            }
        }

        /// <summary>
        /// Typed as ExportedType:Series in the metadata, which is why EnsureMetadata registers
        /// SeriesDescriptionMetadata along with this type.
        /// </summary>
        private SeriesDescription _series;
        [System.Runtime.CompilerServices.ClientNameAttribute("series")]
        public SeriesDescription Series { 
            get {
                return _series;
            }
             set {
                _series = value;
                MarkDirty("Series");
            }
        }

        /// <summary>
        /// Stored as a plain string but declared as Brush in the metadata, as are TextColor,
        /// Background, Outline, LeaderBrush, BadgeOutline and BadgeBackground; this class does no
        /// parsing or checking of the text.
        /// </summary>
        private string _itemColor;
        [System.Runtime.CompilerServices.ClientNameAttribute("itemColor")]
        public string ItemColor { 
            get {
                return _itemColor;
            }
             set {
                _itemColor = value;
                MarkDirty("ItemColor");
            }
        }

        /// <summary>
        /// The only property whose metadata kind is MethodRef; the other properties ending in Ref
        /// are DataRef.
        /// </summary>
        private string _formatLabelRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("formatLabelRef")]
        public string FormatLabelRef { 
            get {
                return _formatLabelRef;
            }
             set {
                _formatLabelRef = value;
                MarkDirty("FormatLabelRef");
            }
        }

        private string _textColor;
        [System.Runtime.CompilerServices.ClientNameAttribute("textColor")]
        public string TextColor { 
            get {
                return _textColor;
            }
             set {
                _textColor = value;
                MarkDirty("TextColor");
            }
        }

        private string _background;
        [System.Runtime.CompilerServices.ClientNameAttribute("background")]
        public string Background { 
            get {
                return _background;
            }
             set {
                _background = value;
                MarkDirty("Background");
            }
        }

        private string _outline;
        [System.Runtime.CompilerServices.ClientNameAttribute("outline")]
        public string Outline { 
            get {
                return _outline;
            }
             set {
                _outline = value;
                MarkDirty("Outline");
            }
        }

        private string _leaderBrush;
        [System.Runtime.CompilerServices.ClientNameAttribute("leaderBrush")]
        public string LeaderBrush { 
            get {
                return _leaderBrush;
            }
             set {
                _leaderBrush = value;
                MarkDirty("LeaderBrush");
            }
        }

        /// <summary>
        /// Like the padding, corner and badge size values below, a double with no range check;
        /// negative or NaN values are stored and marked as given.
        /// </summary>
        private double _strokeThickness;
        [System.Runtime.CompilerServices.ClientNameAttribute("strokeThickness")]
        public double StrokeThickness { 
            get {
                return _strokeThickness;
            }
             set {
                _strokeThickness = value;
                MarkDirty("StrokeThickness");
            }
        }

        /// <summary>
        /// The four padding sides are separate properties, each marked on its own, so setting all
        /// four produces four MarkDirty calls.
        /// </summary>
        private double _backgroundPaddingLeft;
        [System.Runtime.CompilerServices.ClientNameAttribute("backgroundPaddingLeft")]
        public double BackgroundPaddingLeft { 
            get {
                return _backgroundPaddingLeft;
            }
             set {
                _backgroundPaddingLeft = value;
                MarkDirty("BackgroundPaddingLeft");
            }
        }

        private double _backgroundPaddingTop;
        [System.Runtime.CompilerServices.ClientNameAttribute("backgroundPaddingTop")]
        public double BackgroundPaddingTop { 
            get {
                return _backgroundPaddingTop;
            }
             set {
                _backgroundPaddingTop = value;
                MarkDirty("BackgroundPaddingTop");
            }
        }

        private double _backgroundPaddingRight;
        [System.Runtime.CompilerServices.ClientNameAttribute("backgroundPaddingRight")]
        public double BackgroundPaddingRight { 
            get {
                return _backgroundPaddingRight;
            }
             set {
                _backgroundPaddingRight = value;
                MarkDirty("BackgroundPaddingRight");
            }
        }

        private double _backgroundPaddingBottom;
        [System.Runtime.CompilerServices.ClientNameAttribute("backgroundPaddingBottom")]
        public double BackgroundPaddingBottom { 
            get {
                return _backgroundPaddingBottom;
            }
             set {
                _backgroundPaddingBottom = value;
                MarkDirty("BackgroundPaddingBottom");
            }
        }

        private double _backgroundCornerRadius;
        [System.Runtime.CompilerServices.ClientNameAttribute("backgroundCornerRadius")]
        public double BackgroundCornerRadius { 
            get {
                return _backgroundCornerRadius;
            }
             set {
                _backgroundCornerRadius = value;
                MarkDirty("BackgroundCornerRadius");
            }
        }

        /// <summary>
        /// The only bool here; it defaults to false, and the other badge properties are stored and
        /// marked whatever its value is.
        /// </summary>
        private bool _badgeVisible;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeVisible")]
        public bool BadgeVisible { 
            get {
                return _badgeVisible;
            }
             set {
                _badgeVisible = value;
                MarkDirty("BadgeVisible");
            }
        }

        private double _badgeWidth;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeWidth")]
        public double BadgeWidth { 
            get {
                return _badgeWidth;
            }
             set {
                _badgeWidth = value;
                MarkDirty("BadgeWidth");
            }
        }

        private double _badgeHeight;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeHeight")]
        public double BadgeHeight { 
            get {
                return _badgeHeight;
            }
             set {
                _badgeHeight = value;
                MarkDirty("BadgeHeight");
            }
        }

        private double _badgeThickness;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeThickness")]
        public double BadgeThickness { 
            get {
                return _badgeThickness;
            }
             set {
                _badgeThickness = value;
                MarkDirty("BadgeThickness");
            }
        }

        private string _badgeOutline;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeOutline")]
        public string BadgeOutline { 
            get {
                return _badgeOutline;
            }
             set {
                _badgeOutline = value;
                MarkDirty("BadgeOutline");
            }
        }

        private string _badgeBackground;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeBackground")]
        public string BadgeBackground { 
            get {
                return _badgeBackground;
            }
             set {
                _badgeBackground = value;
                MarkDirty("BadgeBackground");
            }
        }

        /// <summary>
        /// Unlike BadgeOutline and BadgeBackground, this string is declared as plain String rather
        /// than Brush in the metadata.
        /// </summary>
        private string _badgeImage;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeImage")]
        public string BadgeImage { 
            get {
                return _badgeImage;
            }
             set {
                _badgeImage = value;
                MarkDirty("BadgeImage");
            }
        }

        private double _badgeGap;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeGap")]
        public double BadgeGap { 
            get {
                return _badgeGap;
            }
             set {
                _badgeGap = value;
                MarkDirty("BadgeGap");
            }
        }

        private double _badgeCorner;
        [System.Runtime.CompilerServices.ClientNameAttribute("badgeCorner")]
        public double BadgeCorner { 
            get {
                return _badgeCorner;
            }
             set {
                _badgeCorner = value;
                MarkDirty("BadgeCorner");
            }
        }
        /// <summary>
        /// Returns the key under which Register stores both the factory and the metadata; changing
        /// it without changing those two strings would leave them out of step.
        /// </summary>
        public virtual string Type {
            get {
                return "CalloutAnnotation";
            }
        }
        public CalloutAnnotationDescription() {}
    }

    /// <summary>
    /// Keeps one dictionary in a static field, built on first use and shared by every context this
    /// type is registered with.
    /// </summary>
    public class CalloutAnnotationDescriptionMetadata {      private static Dictionary<string, string> _metadata;    
        private static void EnsureMetadata(TypeDescriptionContext context) {
            // Builds the dictionary only while the field is null, so FillMetadata runs once
            // however many contexts register this type.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>(); 
                FillMetadata(_metadata);
            }
            // When the context already reports this dictionary, the method returns before MarkSeen
            // and before the dependency registration below, so such a context gets neither step
            // again.
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);


	        // Registers the metadata for the type named by the Series entry; it runs after
	        // MarkSeen.
	        SeriesDescriptionMetadata.Register(context);
        }        
        /// <summary>
        /// Writes one entry per public property, keyed by property name. The value names its kind,
        /// such as String, Brush, Number:double, Boolean, ExportedType:Series, or a DataRef or
        /// MethodRef with a bracketed name list. Unlike the bubble series metadata, it starts from
        /// no base entries.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // A property added to the class needs a matching entry here, or the registered
            // dictionary will not contain it.
            metadata["XValueRef"] = "(w:XValue,p:XValue)DataRef";
            metadata["YValueRef"] = "(w:YValue,p:YValue)DataRef";
            metadata["Text"] = "String";
            metadata["KeyRef"] = "(w:Key,p:Key)DataRef";
            metadata["ContentRef"] = "(w:Content,p:Content)DataRef";
            metadata["Series"] = "ExportedType:Series";
            metadata["ItemColor"] = "Brush";
            metadata["FormatLabelRef"] = "(w:FormatLabel,p:FormatLabel)MethodRef";
            metadata["TextColor"] = "Brush";
            metadata["Background"] = "Brush";
            metadata["Outline"] = "Brush";
            metadata["LeaderBrush"] = "Brush";
            metadata["StrokeThickness"] = "Number:double";
            metadata["BackgroundPaddingLeft"] = "Number:double";
            metadata["BackgroundPaddingTop"] = "Number:double";
            metadata["BackgroundPaddingRight"] = "Number:double";
            metadata["BackgroundPaddingBottom"] = "Number:double";
            metadata["BackgroundCornerRadius"] = "Number:double";
            metadata["BadgeVisible"] = "Boolean";
            metadata["BadgeWidth"] = "Number:double";
            metadata["BadgeHeight"] = "Number:double";
            metadata["BadgeThickness"] = "Number:double";
            metadata["BadgeOutline"] = "Brush";
            metadata["BadgeBackground"] = "Brush";
            metadata["BadgeImage"] = "String";
            metadata["BadgeGap"] = "Number:double";
            metadata["BadgeCorner"] = "Number:double";
        }        
        /// <summary>
        /// EnsureMetadata must run first because it creates the static dictionary; before the first
        /// call the field is null, and that null is what context.Register would receive.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // Registers a factory lambda, so each call of it creates a fresh
            // CalloutAnnotationDescription instead of sharing one instance.
            context.RegisterDescriptionConstructor("CalloutAnnotation", () => { return new CalloutAnnotationDescription(); });
            // The key here matches the one on the factory line and the string returned by Type.
            context.Register("CalloutAnnotation", _metadata);
        }
    }
} // namespace Synetors.Controls.Description
    
#pragma warning restore 1591
