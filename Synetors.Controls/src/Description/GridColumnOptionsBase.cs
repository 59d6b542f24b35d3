/*
 * Describes the shared settings of a grid column options panel as a plain property bag, together
 * with the type metadata for it. GridColumnOptionsBaseDescription keeps one backing field per
 * property, and every setter stores the value and then passes the property name to MarkDirty.
 * GridColumnOptionsBaseDescriptionMetadata builds one static name-to-type-string dictionary on
 * first use. Register gives that dictionary to a TypeDescriptionContext under
 * "GridColumnOptionsBase". The first time a context sees the dictionary, it also registers the
 * DataGridColumn metadata that the Column property depends on. Derived section metadata classes
 * call FillMetadata to inherit these entries.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [DontHide]
    [DontObfuscate]
    public abstract class GridColumnOptionsBaseDescription : Description
    {
        /// <summary>
        /// Virtual so that each derived description can report its own name. The string matches the
        /// key that Register in the metadata class uses, "GridColumnOptionsBase", and derived
        /// classes keep the same match with their own keys.
        /// </summary>
        public virtual string Type { get { return "GridColumnOptionsBase"; } }

        /// <summary>
        /// Fields start at their language defaults until a setter runs, so an unset string property
        /// reads as null, AutoSize as false and the font sizes as 0.
        /// </summary>
        bool _autoSize;
        string _backgroundColor;
        string _baseTheme;
        string _actualBaseTheme;
        string _buttonDensity;
        string _actualButtonDensity;
        string _buttonFontFamily;
        double _buttonFontSize;
        string _buttonFontStyle;
        string _buttonFontWeight;
        DataGridColumnDescription _column;
        string _density;
        string _actualDensity;
        string _labelFontFamily;
        double _labelFontSize;
        string _labelFontStyle;
        string _labelFontWeight;
        string _textColor;

        /// <summary>
        /// Assigns nothing, so construction makes no MarkDirty call. Every property keeps its
        /// default until a setter is used.
        /// </summary>
        public GridColumnOptionsBaseDescription()
        {
        }
        [ClientName("autoSize")]
        public bool AutoSize
        {
            get
            {
                return _autoSize;
            }
            // Every setter in this class takes the same two steps and never compares against the
            // old value, so assigning the current value again still calls MarkDirty. The name
            // passed is the same string used as this property's key in FillMetadata.
            set
            {
                _autoSize = value;
                MarkDirty("AutoSize");
            }
        }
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
        ///  The base theme to use for buttons in the options panel.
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
        ///  The actual base theme used by buttons in the options panel.
        /// </summary>
        [ClientName("actualBaseTheme")]
        public string ActualBaseTheme
        {
            get
            {
                return _actualBaseTheme;
            }
            set
            {
                _actualBaseTheme = value;
                MarkDirty("ActualBaseTheme");
            }
        }
        ///<summary>
        /// The display density of the buttons in the options panel.
        ///</summary>
        [ClientName("buttonDensity")]
        public string ButtonDensity
        {
            get
            {
                return _buttonDensity;
            }
            set
            {
                _buttonDensity = value;
                MarkDirty("ButtonDensity");
            }
        }
        ///<summary>
        /// The actual display density of the buttons in the options panel.
        ///</summary>
        [ClientName("actualButtonDensity")]
        public string ActualButtonDensity
        {
            get
            {
                return _actualButtonDensity;
            }
            set
            {
                _actualButtonDensity = value;
                MarkDirty("ActualButtonDensity");
            }
        }
        [NativeProperty]
        [ClientName("buttonFontFamily")]
        public string ButtonFontFamily
        {
            get
            {
                return _buttonFontFamily;
            }
            set
            {
                _buttonFontFamily = value;
                MarkDirty("ButtonFontFamily");
            }
        }
        /// <summary>
        /// Stored as a plain double with no range check, so zero, negative or NaN values are kept
        /// as given. FillMetadata describes the value as Number:double.
        /// </summary>
        [NativeProperty]
        [ClientName("buttonFontSize")]
        public double ButtonFontSize
        {
            get
            {
                return _buttonFontSize;
            }
            set
            {
                _buttonFontSize = value;
                MarkDirty("ButtonFontSize");
            }
        }
        [NativeProperty]
        [ClientName("buttonFontStyle")]
        public string ButtonFontStyle
        {
            get
            {
                return _buttonFontStyle;
            }
            set
            {
                _buttonFontStyle = value;
                MarkDirty("ButtonFontStyle");
            }
        }
        [NativeProperty]
        [ClientName("buttonFontWeight")]
        public string ButtonFontWeight
        {
            get
            {
                return _buttonFontWeight;
            }
            set
            {
                _buttonFontWeight = value;
                MarkDirty("ButtonFontWeight");
            }
        }
        /// <summary>
        /// Holds a reference to another description object, not a copy. Because of this
        /// DataGridColumn-typed property, EnsureMetadata also registers
        /// DataGridColumnDescriptionMetadata.
        /// </summary>
        [ClientName("column")]
        public DataGridColumnDescription Column
        {
            get
            {
                return _column;
            }
            set
            {
                _column = value;
                MarkDirty("Column");
            }
        }
        ///<summary>
        /// The display density of the options panel.
        ///</summary>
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
        ///<summary>
        /// The actual display density of the options panel.
        ///</summary>
        [ClientName("actualDensity")]
        public string ActualDensity
        {
            get
            {
                return _actualDensity;
            }
            set
            {
                _actualDensity = value;
                MarkDirty("ActualDensity");
            }
        }
        [NativeProperty]
        [ClientName("labelFontFamily")]
        public string LabelFontFamily
        {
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

    }

    /// <summary>
    /// Static holder for the GridColumnOptionsBase metadata, with no instance state. Register
    /// serves contexts, and derived metadata classes call FillMetadata to copy the same entries
    /// into their own dictionaries.
    /// </summary>
    public class GridColumnOptionsBaseDescriptionMetadata
    {
        /// <summary>
        /// Built on first use and then kept for the life of the type. Every context passed to
        /// Register therefore receives this same dictionary instance, and HasMetadata and MarkSeen
        /// are checked against it.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Uses two separate guards. The null check builds the dictionary once. The
        /// HasMetadata/MarkSeen pair, asked of the context, decides whether this context still
        /// needs the dependent registration.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnOptionsBaseDescriptionMetadata.FillMetadata(_metadata);
            }
            // Returning here means a context that has already seen this dictionary repeats neither
            // MarkSeen nor the DataGridColumn registration below.
            if (context.HasMetadata(_metadata))
                return;
            // The mark is set before DataGridColumnDescriptionMetadata.Register runs. Any nested
            // call back into this method during that registration therefore already finds the
            // dictionary marked.
            context.MarkSeen(_metadata);

            // The Column entry is typed as DataGridColumn, so that type's description metadata is
            // registered with the same context.
            DataGridColumnDescriptionMetadata.Register(context);
        }
        /// <summary>
        /// Writes into the dictionary it is given instead of returning a new one, adding 24
        /// entries. Derived metadata classes call it first and then add their own keys to the same
        /// dictionary. A later assignment to an existing key replaces its value rather than adding
        /// a duplicate.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["AutoSize"] = "Boolean";
            metadata["BackgroundColor"] = "Brush";
            // The ExportedType:string:... form pairs a string-typed value with a named type. The
            // matching "@names" key lists the names that type allows, separated by semicolons, and
            // BaseTheme and ActualBaseTheme share the same seven names.
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata["ActualBaseTheme"] = "ExportedType:string:BaseControlTheme";
            metadata["ActualBaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata["ButtonDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["ButtonDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["ActualButtonDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["ActualButtonDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            // Each font entry puts a parenthesized, comma-separated list of prefix:Target pairs in
            // front of the value type. A /...Transform suffix names a transform for that target;
            // here the xam: and wf: targets have no suffix.
            metadata["ButtonFontFamily"] = "(w:ButtonFontFamily/FontFamilyTransform,s:ButtonTextStyle/FontFamilyTransform,xam:ButtonFontFamily,wf:ButtonFontFamily,web:buttonTextStyle/FontFamilyTransform)String";
            metadata["ButtonFontSize"] = "(w:ButtonFontSize,s:ButtonTextStyle/FontSizeTransform,xam:ButtonFontSize,wf:ButtonFontSize,web:buttonTextStyle/FontSizeTransform)Number:double";
            // The style and weight entries list a p: target where the family and size entries list
            // xam:. Their wf: target also goes through ButtonTextStyle with a transform rather
            // than straight to ButtonFontStyle.
            metadata["ButtonFontStyle"] = "(w:ButtonFontStyle/FontStyleTransform,p:ButtonFontStyle/FontStyleTransform,wf:ButtonTextStyle/FontStyleTransform,s:ButtonTextStyle/FontStyleTransform,web:buttonTextStyle/FontStyleTransform)String";
            metadata["ButtonFontWeight"] = "(w:ButtonFontWeight/FontWeightTransform,p:ButtonFontWeight/FontWeightTransform,wf:ButtonTextStyle/FontWeightTransform,s:ButtonTextStyle/FontWeightTransform,web:buttonTextStyle/FontWeightTransform)String";
            // Unlike the string-typed ExportedType entries above, Column has no @names companion.
            metadata["Column"] = "ExportedType:DataGridColumn";
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["ActualDensity"] = "ExportedType:string:ControlDisplayDensity";
            metadata["ActualDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            metadata["LabelFontFamily"] = "(w:LabelFontFamily/FontFamilyTransform,s:LabelTextStyle/FontFamilyTransform,xam:LabelFontFamily,wf:LabelFontFamily,web:labelTextStyle/FontFamilyTransform)String";
            metadata["LabelFontSize"] = "(w:LabelFontSize,s:LabelTextStyle/FontSizeTransform,xam:LabelFontSize,wf:LabelFontSize,web:labelTextStyle/FontSizeTransform)Number:double";
            metadata["LabelFontStyle"] = "(w:LabelFontStyle/FontStyleTransform,p:LabelFontStyle/FontStyleTransform,wf:LabelTextStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,web:labelTextStyle/FontStyleTransform)String";
            metadata["LabelFontWeight"] = "(w:LabelFontWeight/FontWeightTransform,p:LabelFontWeight/FontWeightTransform,wf:LabelTextStyle/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,web:labelTextStyle/FontWeightTransform)String";
            metadata["TextColor"] = "Brush";
        }
        /// <summary>
        /// EnsureMetadata runs first so that the dictionary exists before context.Register receives
        /// it. Reversing the order would pass null on the very first call.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Runs on every call, even when EnsureMetadata returned early, so one context can
            // receive this registration several times. The derived Register methods each call this
            // one before registering their own names.
            context.Register("GridColumnOptionsBase", _metadata);
        }
    }
}
