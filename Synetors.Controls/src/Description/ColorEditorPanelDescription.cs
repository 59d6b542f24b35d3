/*
 * Describes a color editor panel as a Description object whose properties cover the value, theme
 * settings, several state colors, font settings, pixel scaling ratios and two value-change event
 * references. Each setter stores the value and passes the C# property name to MarkDirty.
 * ColorEditorPanelDescriptionMetadata fills one static dictionary with a type descriptor string
 * per property. Register calls EnsureMetadata, which marks the dictionary seen on a context that
 * does not yet report it and registers the metadata for the selected-value-changed argument type.
 * Register then registers a constructor lambda and the dictionary under "ColorEditorPanel".
 */
using Synetors.Controls.Description;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Dynamic;
using Synetors.Shared.Serialization;
namespace Synetors.Controls.Description 
{
    /// <summary>
    /// XamColorEditor_XamColorEditorPanel
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ColorEditorPanelDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Type
        /// </summary>
        public virtual string Type 
        {
            get 
            {
                // This string matches the "ColorEditorPanel" key used in
                // ColorEditorPanelDescriptionMetadata.Register.
                return "ColorEditorPanel";
            }
        }
        
        /// <summary>
        /// All color-valued fields are strings, while FillMetadata types them as Brush.
        /// </summary>
        private string _value;
        private string _density;
        private string _baseTheme;
        private string _backgroundColor;
        private string _selectedColorBorderColor;
        private string _selectedFocusDateBackgroundColor;
        private string _focusColorBorderColor;
        private string _hoverBackgroundColor;
        private string _textColor;
        private string _fontFamily;
        /// <summary>
        /// The font size and both scaling ratios are doubles that default to 0. FillMetadata types
        /// each of them as Number:double.
        /// </summary>
        private double _fontSize;
        private string _fontStyle;
        private string _fontWeight;
        /// <summary>
        /// Both ratios have public setters here, and each setter passes its own C# name to
        /// MarkDirty.
        /// </summary>
        private double _pixelScalingRatio;
        private double _actualPixelScalingRatio;
        /// <summary>
        /// These fields back ValueChangedRef and ValueChangingRef; the field names drop the "Ref"
        /// suffix.
        /// </summary>
        private string _valueChanged;
        private string _valueChanging;

        /// <summary>
        /// Constructor for creating a new ColorEditorPanelDescription without an associated Component.
        /// </summary>
        public ColorEditorPanelDescription() : base()
        {
            
        }
        
        #region Public properties
        /// <summary>
        /// Value
        /// </summary>
        [ClientName("value")]
        public string Value 
        { 
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // MarkDirty receives the C# name "Value", not the client name "value". It is
                // called even when the new value equals the old one.
                MarkDirty("Value");
            }
        }
        /// <summary>
        /// Density
        /// </summary>
        [ClientName("density")]
        public string Density 
        { 
            get
            {
                return _density;
            }
            set
            {
                _density = value;
                // The string is stored as given. The allowed names appear only in "Density@names"
                // in FillMetadata.
                MarkDirty("Density");
            }
        }
        /// <summary>
        /// BaseTheme
        /// </summary>
        [ClientName("baseTheme")]
        public string BaseTheme 
        { 
            get
            {
                return _baseTheme;
            }
            set
            {
                _baseTheme = value;
                MarkDirty("BaseTheme");
            }
        }
        /// <summary>
        /// BackgroundColor
        /// </summary>
        [ClientName("backgroundColor")]
        public string BackgroundColor 
        { 
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
                MarkDirty("BackgroundColor");
            }
        }
        /// <summary>
        /// SelectedColorBorderColor
        /// </summary>
        [ClientName("selectedColorBorderColor")]
        public string SelectedColorBorderColor 
        { 
            get
            {
                return _selectedColorBorderColor;
            }
            set
            {
                _selectedColorBorderColor = value;
                MarkDirty("SelectedColorBorderColor");
            }
        }
        /// <summary>
        /// SelectedFocusDateBackgroundColor
        /// </summary>
        [ClientName("selectedFocusDateBackgroundColor")]
        public string SelectedFocusDateBackgroundColor 
        { 
            get
            {
                return _selectedFocusDateBackgroundColor;
            }
            set
            {
                _selectedFocusDateBackgroundColor = value;
                // The property name is used as it stands in the client name, the MarkDirty call
                // and the metadata key.
                MarkDirty("SelectedFocusDateBackgroundColor");
            }
        }
        /// <summary>
        /// FocusColorBorderColor
        /// </summary>
        [ClientName("focusColorBorderColor")]
        public string FocusColorBorderColor 
        { 
            get
            {
                return _focusColorBorderColor;
            }
            set
            {
                _focusColorBorderColor = value;
                MarkDirty("FocusColorBorderColor");
            }
        }
        /// <summary>
        /// HoverBackgroundColor
        /// </summary>
        [ClientName("hoverBackgroundColor")]
        public string HoverBackgroundColor 
        { 
            get
            {
                return _hoverBackgroundColor;
            }
            set
            {
                _hoverBackgroundColor = value;
                MarkDirty("HoverBackgroundColor");
            }
        }
        /// <summary>
        /// TextColor
        /// </summary>
        [ClientName("textColor")]
        public string TextColor 
        { 
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                MarkDirty("TextColor");
            }
        }
        
        /// <summary>
        /// FontFamily
        /// </summary>
        [NativeProperty]
        [ClientName("fontFamily")]
        public string FontFamily 
        { 
            // NativeProperty marks the four font properties and the two event reference
            // properties. The color and ratio properties do not carry it.
            get
            {
                return _fontFamily;
            }
            set
            {
                _fontFamily = value;
                MarkDirty("FontFamily");
            }
        }
        
        /// <summary>
        /// FontSize
        /// </summary>
        [NativeProperty]
        [ClientName("fontSize")]
        public double FontSize 
        { 
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
                MarkDirty("FontSize");
            }
        }
        
        /// <summary>
        /// FontStyle
        /// </summary>
        [NativeProperty]
        [ClientName("fontStyle")]
        public string FontStyle 
        { 
            get
            {
                return _fontStyle;
            }
            set
            {
                _fontStyle = value;
                MarkDirty("FontStyle");
            }
        }
        
        /// <summary>
        /// FontWeight
        /// </summary>
        [NativeProperty]
        [ClientName("fontWeight")]
        public string FontWeight 
        { 
            get
            {
                return _fontWeight;
            }
            set
            {
                _fontWeight = value;
                MarkDirty("FontWeight");
            }
        }
        /// <summary>
        /// PixelScalingRatio
        /// </summary>
        [ClientName("pixelScalingRatio")]
        public double PixelScalingRatio 
        { 
            get
            {
                return _pixelScalingRatio;
            }
            set
            {
                _pixelScalingRatio = value;
                MarkDirty("PixelScalingRatio");
            }
        }
        /// <summary>
        /// ActualPixelScalingRatio
        /// </summary>
        [ClientName("actualPixelScalingRatio")]
        public double ActualPixelScalingRatio 
        { 
            get
            {
                return _actualPixelScalingRatio;
            }
            set
            {
                _actualPixelScalingRatio = value;
                MarkDirty("ActualPixelScalingRatio");
            }
        }
        
        /// <summary>
        /// ValueChangedRef
        /// </summary>
        [NativeProperty]
        [ClientName("valueChangedRef")]
        public string ValueChangedRef 
        { 
            get
            {
                return _valueChanged;
            }
            set
            {
                // The reference is stored as an opaque string. FillMetadata pairs it with an
                // EventRef entry and an "@args" entry.
                _valueChanged = value;
                MarkDirty("ValueChangedRef");
            }
        }
        
        /// <summary>
        /// ValueChangingRef
        /// </summary>
        [NativeProperty]
        [ClientName("valueChangingRef")]
        public string ValueChangingRef 
        { 
            get
            {
                return _valueChanging;
            }
            set
            {
                _valueChanging = value;
                MarkDirty("ValueChangingRef");
            }
        }
        #endregion
        
    }
    
    /// <summary>
    /// ColorEditorPanelDescriptionMetadata
    /// </summary>
    public class ColorEditorPanelDescriptionMetadata
    {
        /// <summary>
        /// A single dictionary shared by every context. It is filled on the first EnsureMetadata
        /// call.
        /// </summary>
        static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // FillMetadata runs only while the field is null, so the dictionary is built once and
            // reused.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

		    // A context that already reports this dictionary returns here, which skips MarkSeen
		    // and the dependent registration.
		    if (context.HasMetadata(_metadata))
		    {
			    return;
		    }

            // The dictionary is marked seen before the dependent Register call runs, so a later
            // call on this context can stop at the HasMetadata check.
            context.MarkSeen(_metadata);
            // This is the only dependent registration. It covers the argument type named by both
            // "@args" entries below.
            ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Unlike ColorEditorDescriptionMetadata, this fill adds no "_qualifiedName" entry;
            // every key is a property name or a companion key with "@names" or "@args".
            metadata["Value"] = "Brush";
            // The Density and BaseTheme entries use the same type strings and name lists as the
            // color editor's metadata.
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata["BackgroundColor"] = "Brush";

            metadata["SelectedColorBorderColor"] = "Brush";

            metadata["SelectedFocusDateBackgroundColor"] = "Brush";

            metadata["FocusColorBorderColor"] = "Brush";

            metadata["HoverBackgroundColor"] = "Brush";

            metadata["TextColor"] = "Brush";

            // The prefix list maps w to FontFamily with a transform, s and web to the text style,
            // and xam and wf directly to FontFamily.
            metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";

            metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";

            // The style and weight entries use a p entry and no xam entry. Their wf entry points
            // at TextStyle with a transform.
            metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";

            metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";

            metadata["PixelScalingRatio"] = "Number:double";

            metadata["ActualPixelScalingRatio"] = "Number:double";

            // Both event entries name the same handler type and argument type. They differ only in
            // the last segment, valueChanged versus valueChanging.
            metadata["ValueChangedRef"] = "EventRef:ColorEditorPanelSelectedValueChanged:valueChanged";
            metadata["ValueChangedRef@args"] = "ColorEditorPanelSelectedValueChangedEventArgs";

            metadata["ValueChangingRef"] = "EventRef:ColorEditorPanelSelectedValueChanged:valueChanging";
            metadata["ValueChangingRef@args"] = "ColorEditorPanelSelectedValueChangedEventArgs";
        }

        /// <summary>
        /// Call when you need to ensure the ColorEditorPanelDescriptionMetadata descriptions are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // A fresh ColorEditorPanelDescription is created on each constructor call. Both
            // registrations run on every Register call, whatever EnsureMetadata found.
            context.RegisterDescriptionConstructor("ColorEditorPanel", () => { return new ColorEditorPanelDescription(); });
            context.Register("ColorEditorPanel", _metadata);
        }
        
        
        /// <summary>
        ///  ColorEditorPanelDescriptionMetadata
        /// </summary>
        public ColorEditorPanelDescriptionMetadata() 
        {
        }
    }
}
