/*
 * Describes a color editor control as a Description object whose properties cover the value, label
 * and text fonts, colors, display options and event handler references. Each setter stores the
 * value and passes the C# property name to MarkDirty. ColorEditorDescriptionMetadata builds one
 * static dictionary that maps those property names to type descriptor strings, plus "@names",
 * "@args" and "_qualifiedName" companion entries. Register calls EnsureMetadata before
 * registering. On a context that has not yet reported the dictionary, EnsureMetadata marks it seen
 * and registers the metadata of the three event argument types that the "@args" entries name.
 * Register then registers a constructor lambda and the dictionary under "ColorEditor".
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
    /// XamColorEditor
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ColorEditorDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Type
        /// </summary>
        public virtual string Type 
        {
            get 
            {
                // This string matches the "ColorEditor" key passed to
                // RegisterDescriptionConstructor and Register, so change both together.
                return "ColorEditor";
            }
        }
        
        /// <summary>
        /// The properties are stored as strings here, while FillMetadata types Value,
        /// LabelTextColor, TextColor and IconColor as Brush.
        /// </summary>
        private string _value;
        private string _label;
        private string _labelTextColor;
        private string _labelFontFamily;
        /// <summary>
        /// Font sizes are doubles and default to 0 until set. FillMetadata types them as
        /// Number:double.
        /// </summary>
        private double _labelFontSize;
        private string _labelFontStyle;
        private string _labelFontWeight;
        private string _density;
        private string _baseTheme;
        private string _textFontFamily;
        private double _textFontSize;
        private string _textFontStyle;
        private string _textFontWeight;
        private string _textColor;
        private string _iconColor;
        /// <summary>
        /// These flags default to false and map one to one to the Boolean entries in FillMetadata.
        /// </summary>
        private bool _showClearButton;
        private bool _allowTextInput;
        private bool _openOnFocus;
        private bool _isDisabled;
        private bool _isFixed;
        private bool _openAsChild;
        private bool _useTopLayer;
        /// <summary>
        /// The four event fields drop the "Ref" suffix of the properties they back, so
        /// _valueChanged backs ValueChangedRef.
        /// </summary>
        private string _valueChanged;
        private string _valueChanging;
        private string _gotFocus;
        private string _lostFocus;

        /// <summary>
        /// Constructor for creating a new ColorEditorDescription without an associated Component.
        /// </summary>
        public ColorEditorDescription() : base()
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
                // MarkDirty receives "Value", the C# name, and not the client name "value". No
                // setter here compares the old value with the new one before calling it.
                MarkDirty("Value");
            }
        }
        /// <summary>
        /// Label
        /// </summary>
        [ClientName("label")]
        public string Label 
        { 
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                MarkDirty("Label");
            }
        }
        /// <summary>
        /// LabelTextColor
        /// </summary>
        [ClientName("labelTextColor")]
        public string LabelTextColor 
        { 
            get
            {
                return _labelTextColor;
            }
            set
            {
                _labelTextColor = value;
                MarkDirty("LabelTextColor");
            }
        }
        
        /// <summary>
        /// LabelFontFamily
        /// </summary>
        [NativeProperty]
        [ClientName("labelFontFamily")]
        public string LabelFontFamily 
        { 
            // Only the font properties and the four event reference properties carry
            // NativeProperty. The color and flag properties do not.
            get
            {
                return _labelFontFamily;
            }
            set
            {
                _labelFontFamily = value;
                MarkDirty("LabelFontFamily");
            }
        }
        
        /// <summary>
        /// LabelFontSize
        /// </summary>
        [NativeProperty]
        [ClientName("labelFontSize")]
        public double LabelFontSize 
        { 
            get
            {
                return _labelFontSize;
            }
            set
            {
                _labelFontSize = value;
                MarkDirty("LabelFontSize");
            }
        }
        
        /// <summary>
        /// LabelFontStyle
        /// </summary>
        [NativeProperty]
        [ClientName("labelFontStyle")]
        public string LabelFontStyle 
        { 
            get
            {
                return _labelFontStyle;
            }
            set
            {
                _labelFontStyle = value;
                MarkDirty("LabelFontStyle");
            }
        }
        
        /// <summary>
        /// LabelFontWeight
        /// </summary>
        [NativeProperty]
        [ClientName("labelFontWeight")]
        public string LabelFontWeight 
        { 
            get
            {
                return _labelFontWeight;
            }
            set
            {
                _labelFontWeight = value;
                MarkDirty("LabelFontWeight");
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
        /// TextFontFamily
        /// </summary>
        [NativeProperty]
        [ClientName("textFontFamily")]
        public string TextFontFamily 
        { 
            get
            {
                return _textFontFamily;
            }
            set
            {
                _textFontFamily = value;
                MarkDirty("TextFontFamily");
            }
        }
        
        /// <summary>
        /// TextFontSize
        /// </summary>
        [NativeProperty]
        [ClientName("textFontSize")]
        public double TextFontSize 
        { 
            get
            {
                return _textFontSize;
            }
            set
            {
                _textFontSize = value;
                MarkDirty("TextFontSize");
            }
        }
        
        /// <summary>
        /// TextFontStyle
        /// </summary>
        [NativeProperty]
        [ClientName("textFontStyle")]
        public string TextFontStyle 
        { 
            get
            {
                return _textFontStyle;
            }
            set
            {
                _textFontStyle = value;
                MarkDirty("TextFontStyle");
            }
        }
        
        /// <summary>
        /// TextFontWeight
        /// </summary>
        [NativeProperty]
        [ClientName("textFontWeight")]
        public string TextFontWeight 
        { 
            get
            {
                return _textFontWeight;
            }
            set
            {
                _textFontWeight = value;
                MarkDirty("TextFontWeight");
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
        /// IconColor
        /// </summary>
        [ClientName("iconColor")]
        public string IconColor 
        { 
            get
            {
                return _iconColor;
            }
            set
            {
                _iconColor = value;
                MarkDirty("IconColor");
            }
        }
        /// <summary>
        /// ShowClearButton
        /// </summary>
        [ClientName("showClearButton")]
        public bool ShowClearButton 
        { 
            get
            {
                return _showClearButton;
            }
            set
            {
                _showClearButton = value;
                MarkDirty("ShowClearButton");
            }
        }
        /// <summary>
        /// AllowTextInput
        /// </summary>
        [ClientName("allowTextInput")]
        public bool AllowTextInput 
        { 
            get
            {
                return _allowTextInput;
            }
            set
            {
                _allowTextInput = value;
                MarkDirty("AllowTextInput");
            }
        }
        /// <summary>
        /// OpenOnFocus
        /// </summary>
        [ClientName("openOnFocus")]
        public bool OpenOnFocus 
        { 
            get
            {
                return _openOnFocus;
            }
            set
            {
                _openOnFocus = value;
                MarkDirty("OpenOnFocus");
            }
        }
        /// <summary>
        /// IsDisabled
        /// </summary>
        [ClientName("isDisabled")]
        public bool IsDisabled 
        { 
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                MarkDirty("IsDisabled");
            }
        }
        /// <summary>
        /// IsFixed
        /// </summary>
        [ClientName("isFixed")]
        public bool IsFixed 
        { 
            get
            {
                return _isFixed;
            }
            set
            {
                _isFixed = value;
                MarkDirty("IsFixed");
            }
        }
        /// <summary>
        /// OpenAsChild
        /// </summary>
        [ClientName("openAsChild")]
        public bool OpenAsChild 
        { 
            get
            {
                return _openAsChild;
            }
            set
            {
                _openAsChild = value;
                MarkDirty("OpenAsChild");
            }
        }
        /// <summary>
        /// UseTopLayer
        /// </summary>
        [ClientName("useTopLayer")]
        public bool UseTopLayer 
        { 
            get
            {
                return _useTopLayer;
            }
            set
            {
                _useTopLayer = value;
                MarkDirty("UseTopLayer");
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
                // The value is stored as an opaque string. The event itself is identified by the
                // EventRef entry for "ValueChangedRef" in FillMetadata.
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
        
        /// <summary>
        /// GotFocusRef
        /// </summary>
        [NativeProperty]
        [ClientName("gotFocusRef")]
        public string GotFocusRef 
        { 
            get
            {
                return _gotFocus;
            }
            set
            {
                _gotFocus = value;
                MarkDirty("GotFocusRef");
            }
        }
        
        /// <summary>
        /// LostFocusRef
        /// </summary>
        [NativeProperty]
        [ClientName("lostFocusRef")]
        public string LostFocusRef 
        { 
            get
            {
                return _lostFocus;
            }
            set
            {
                _lostFocus = value;
                MarkDirty("LostFocusRef");
            }
        }
        #endregion
        
    }
    
    /// <summary>
    /// ColorEditorDescriptionMetadata
    /// </summary>
    public class ColorEditorDescriptionMetadata
    {
        /// <summary>
        /// Shared across all contexts. It is built on the first EnsureMetadata call and reused
        /// afterwards.
        /// </summary>
        static Dictionary<string, string> _metadata;
        

        /// <summary>
        /// Adds a key that is not a property name. Its leading underscore keeps it from clashing
        /// with the property keys in the same dictionary.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            metadata["_qualifiedName"] = "String:Synetors.Controls.Inputs.XamColorEditor";
        }

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                // The dictionary is created and filled only while the field is null, so
                // FillMetadata and RegisterOtherMetadata run once per process.
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

		    // When the context already reports this dictionary, the method returns before MarkSeen
		    // and before any of the three dependent registrations.
		    if (context.HasMetadata(_metadata))
		    {
			    return;
		    }

            // MarkSeen runs before the dependent Register calls. If one of them leads back here
            // with the same context, HasMetadata can then stop at the early return.
            context.MarkSeen(_metadata);
            // These three registrations correspond to the argument types named by the "@args"
            // entries for the value, focus and blur events.
            ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata.Register(context);
            ColorEditorGotFocusEventArgsDescriptionMetadata.Register(context);
            ColorEditorLostFocusEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Value is typed as Brush even though the C# property is a string.
            metadata["Value"] = "Brush";

            metadata["Label"] = "String";

            metadata["LabelTextColor"] = "Brush";

            // The parenthesized list holds comma-separated prefix:target pairs, and some targets
            // add a "/Transform" suffix. Here w, s and web name a transform, while xam and wf name
            // LabelFontFamily directly.
            metadata["LabelFontFamily"] = "(w:LabelFontFamily/FontFamilyTransform,s:LabelTextStyle/FontFamilyTransform,xam:LabelFontFamily,wf:LabelFontFamily,web:labelTextStyle/FontFamilyTransform)String";

            metadata["LabelFontSize"] = "(w:LabelFontSize,s:LabelTextStyle/FontSizeTransform,xam:LabelFontSize,wf:LabelFontSize,web:labelTextStyle/FontSizeTransform)Number:double";

            // Unlike the font family and size entries, the style and weight entries have a p entry
            // and no xam entry.
            metadata["LabelFontStyle"] = "(w:LabelFontStyle/FontStyleTransform,p:LabelFontStyle/FontStyleTransform,wf:LabelTextStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,web:labelTextStyle/FontStyleTransform)String";

            metadata["LabelFontWeight"] = "(w:LabelFontWeight/FontWeightTransform,p:LabelFontWeight/FontWeightTransform,wf:LabelTextStyle/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,web:labelTextStyle/FontWeightTransform)String";
            // Density is an ExportedType with a string form. The "Density@names" entry lists its
            // five allowed names, separated by semicolons.
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            // The same pattern as Density: a type entry plus a semicolon-separated list of seven
            // theme names under "BaseTheme@names".
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";

            // The text font entries follow the label font layout, with TextStyle and textStyle in
            // place of LabelTextStyle and labelTextStyle.
            metadata["TextFontFamily"] = "(w:TextFontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:TextFontFamily,wf:TextFontFamily,web:textStyle/FontFamilyTransform)String";

            metadata["TextFontSize"] = "(w:TextFontSize,s:TextStyle/FontSizeTransform,xam:TextFontSize,wf:TextFontSize,web:textStyle/FontSizeTransform)Number:double";

            metadata["TextFontStyle"] = "(w:TextFontStyle/FontStyleTransform,p:TextFontStyle/FontStyleTransform,wf:TextTextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";

            metadata["TextFontWeight"] = "(w:TextFontWeight/FontWeightTransform,p:TextFontWeight/FontWeightTransform,wf:TextTextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";

            metadata["TextColor"] = "Brush";

            metadata["IconColor"] = "Brush";

            metadata["ShowClearButton"] = "Boolean";

            metadata["AllowTextInput"] = "Boolean";

            metadata["OpenOnFocus"] = "Boolean";

            metadata["IsDisabled"] = "Boolean";

            metadata["IsFixed"] = "Boolean";

            metadata["OpenAsChild"] = "Boolean";

            metadata["UseTopLayer"] = "Boolean";

            // An event entry has three colon-separated parts: EventRef, a handler type name and a
            // lowercase event name. The matching "@args" key names the argument description.
            metadata["ValueChangedRef"] = "EventRef:ColorEditorPanelSelectedValueChanged:valueChanged";
            metadata["ValueChangedRef@args"] = "ColorEditorPanelSelectedValueChangedEventArgs";

            // The changing and changed entries share the handler type and the argument type. They
            // differ only in the final segment, valueChanging versus valueChanged.
            metadata["ValueChangingRef"] = "EventRef:ColorEditorPanelSelectedValueChanged:valueChanging";
            metadata["ValueChangingRef@args"] = "ColorEditorPanelSelectedValueChangedEventArgs";

            // The focus entries each name their own handler and argument types, and EnsureMetadata
            // registers both argument types.
            metadata["GotFocusRef"] = "EventRef:ColorEditorGotFocusEventHandler:gotFocus";
            metadata["GotFocusRef@args"] = "ColorEditorGotFocusEventArgs";

            metadata["LostFocusRef"] = "EventRef:ColorEditorLostFocusEventHandler:lostFocus";
            metadata["LostFocusRef@args"] = "ColorEditorLostFocusEventArgs";

            // Runs last, after all property entries, so "_qualifiedName" is present in the
            // dictionary by the time EnsureMetadata finishes the fill.
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Call when you need to ensure the ColorEditorDescriptionMetadata descriptions are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // The lambda creates a new ColorEditorDescription on each call. These two
            // registrations run on every Register call, even when EnsureMetadata returned early.
            context.RegisterDescriptionConstructor("ColorEditor", () => { return new ColorEditorDescription(); });
            context.Register("ColorEditor", _metadata);
        }
        
        
        /// <summary>
        ///  ColorEditorDescriptionMetadata
        /// </summary>
        public ColorEditorDescriptionMetadata() 
        {
        }
    }
}
