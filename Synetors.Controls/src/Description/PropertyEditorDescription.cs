/*
 * Holds the settings of a property editor as plain fields behind properties whose setters store
 * the value and call MarkDirty with the C# property name, with no validation or conversion. Most
 * properties carry a ClientNameAttribute that gives the lower-camel-case client name. Width,
 * Height and Background carry none, and their metadata entries come from RegisterOtherMetadata in
 * PropertyEditorDescriptionMetadata. Type returns 'PropertyEditor', the key under which that
 * metadata class registers this type's factory.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PropertyEditorDescription : global::Synetors.Controls.Description.Description{
        
        /// <summary>
        /// Each element describes a single property; the metadata maps this field to a collection
        /// of PropertyEditorPropertyDescription.
        /// </summary>
        private global::Synetors.Controls.Description.PropertyEditorPropertyDescriptionDescription[] _actualDataSource;
        
        private global::Synetors.Controls.Description.PropertyEditorPropertyDescriptionDescription[] _properties;
        
        private string _filterPlaceholderText;
        
        private string _searchInputType;
        
        private int _rowHeight;
        
        private string _cellFontFamily;
        
        private double _cellFontSize;
        
        private string _cellFontStyle;
        
        private string _cellFontWeight;
        
        private string _baseTheme;
        
        private string _density;
        
        private string _descriptionContextRef;
        
        private string _componentRendererRef;
        
        private string _targetRef;
        
        private string _descriptionType;
        
        private bool _isHorizontal;
        
        private bool _isWrappingEnabled;
        
        private bool _isIndirectModeEnabled;
        
        /// <summary>
        /// Kept apart from _background: BackgroundColor and Background are separate properties with
        /// separate metadata entries, and both are typed Brush.
        /// </summary>
        private string _backgroundColor;
        
        private string _textColor;
        
        private string _width;
        
        private string _height;
        
        private string _background;
        
        
        public virtual string Type {
            get {
                return "PropertyEditor";
            }
        }

        
        /// <summary>
        /// The constructor itself marks nothing dirty, so every field keeps its default: null for
        /// strings and arrays, zero for numbers and false for flags.
        /// </summary>
        public PropertyEditorDescription() {
        }
        
        
        [ClientNameAttribute("actualDataSource")]
        public PropertyEditorPropertyDescriptionDescription[] ActualDataSource {
            get {
                return _actualDataSource;
            }
            // Stores the array reference itself; changing its elements in place later does not
            // call MarkDirty, so only assigning an array marks the property.
            set {
                _actualDataSource = value; 
                MarkDirty("ActualDataSource");
            }
        }
        
        
        [ClientNameAttribute("properties")]
        public PropertyEditorPropertyDescriptionDescription[] Properties {
            get {
                return _properties;
            }
            // The same rule as ActualDataSource applies: only an assignment marks the property
            // dirty, and a null assignment is stored and marked like any other value.
            set {
                _properties = value; 
                MarkDirty("Properties");
            }
        }
        
        
        [ClientNameAttribute("filterPlaceholderText")]
        public string FilterPlaceholderText {
            get {
                return _filterPlaceholderText;
            }
            set {
                _filterPlaceholderText = value; 
                MarkDirty("FilterPlaceholderText");
            }
        }
        
        
        /// <summary>
        /// Holds a name as text; the metadata lists Line, Box, Border and Search as the allowed
        /// names, but the setter accepts any string.
        /// </summary>
        [ClientNameAttribute("searchInputType")]
        public string SearchInputType {
            get {
                return _searchInputType;
            }
            set {
                _searchInputType = value; 
                MarkDirty("SearchInputType");
            }
        }
        
        
        /// <summary>
        /// A plain int with no range check; zero or negative values are stored and marked dirty as
        /// given.
        /// </summary>
        [ClientNameAttribute("rowHeight")]
        public int RowHeight {
            get {
                return _rowHeight;
            }
            set {
                _rowHeight = value; 
                MarkDirty("RowHeight");
            }
        }
        
        
        /// <summary>
        /// The four cell font properties carry NativePropertyAttribute, unlike every other property
        /// of this class.
        /// </summary>
        [NativePropertyAttribute()]
        [ClientNameAttribute("cellFontFamily")]
        public string CellFontFamily {
            get {
                return _cellFontFamily;
            }
            set {
                _cellFontFamily = value; 
                MarkDirty("CellFontFamily");
            }
        }
        
        
        [NativePropertyAttribute()]
        [ClientNameAttribute("cellFontSize")]
        public double CellFontSize {
            get {
                return _cellFontSize;
            }
            set {
                // A double with no check; zero and negative sizes pass through unchanged.
                _cellFontSize = value; 
                MarkDirty("CellFontSize");
            }
        }
        
        
        [NativePropertyAttribute()]
        [ClientNameAttribute("cellFontStyle")]
        public string CellFontStyle {
            get {
                return _cellFontStyle;
            }
            set {
                _cellFontStyle = value; 
                MarkDirty("CellFontStyle");
            }
        }
        
        
        [NativePropertyAttribute()]
        [ClientNameAttribute("cellFontWeight")]
        public string CellFontWeight {
            get {
                return _cellFontWeight;
            }
            set {
                _cellFontWeight = value; 
                MarkDirty("CellFontWeight");
            }
        }
        
        
        /// <summary>
        /// Accepts any string; the metadata names seven themes, from Default to RevealDark.
        /// </summary>
        [ClientNameAttribute("baseTheme")]
        public string BaseTheme {
            get {
                return _baseTheme;
            }
            set {
                _baseTheme = value; 
                MarkDirty("BaseTheme");
            }
        }
        
        
        /// <summary>
        /// The metadata lists Auto, Comfortable, Cosy, Compact and Minimal, but nothing here
        /// restricts the value.
        /// </summary>
        [ClientNameAttribute("density")]
        public string Density {
            get {
                return _density;
            }
            set {
                _density = value; 
                MarkDirty("Density");
            }
        }
        
        
        /// <summary>
        /// This property and the next two '...Ref' properties hold strings that the metadata types
        /// as a DataRef to an object.
        /// </summary>
        [ClientNameAttribute("descriptionContextRef")]
        public string DescriptionContextRef {
            get {
                return _descriptionContextRef;
            }
            set {
                _descriptionContextRef = value; 
                MarkDirty("DescriptionContextRef");
            }
        }
        
        
        [ClientNameAttribute("componentRendererRef")]
        public string ComponentRendererRef {
            get {
                return _componentRendererRef;
            }
            set {
                _componentRendererRef = value; 
                MarkDirty("ComponentRendererRef");
            }
        }
        
        
        [ClientNameAttribute("targetRef")]
        public string TargetRef {
            get {
                return _targetRef;
            }
            set {
                _targetRef = value; 
                MarkDirty("TargetRef");
            }
        }
        
        
        /// <summary>
        /// Has the same name and client name as on PropertyEditorDataSourceDescription, but it is a
        /// separate field on this class.
        /// </summary>
        [ClientNameAttribute("descriptionType")]
        public string DescriptionType {
            get {
                return _descriptionType;
            }
            set {
                _descriptionType = value; 
                MarkDirty("DescriptionType");
            }
        }
        
        
        [ClientNameAttribute("isHorizontal")]
        public bool IsHorizontal {
            get {
                return _isHorizontal;
            }
            // Setting the same value again still calls MarkDirty, as in every setter here.
            set {
                _isHorizontal = value; 
                MarkDirty("IsHorizontal");
            }
        }
        
        
        [ClientNameAttribute("isWrappingEnabled")]
        public bool IsWrappingEnabled {
            get {
                return _isWrappingEnabled;
            }
            set {
                _isWrappingEnabled = value; 
                MarkDirty("IsWrappingEnabled");
            }
        }
        
        
        [ClientNameAttribute("isIndirectModeEnabled")]
        public bool IsIndirectModeEnabled {
            get {
                return _isIndirectModeEnabled;
            }
            set {
                _isIndirectModeEnabled = value; 
                MarkDirty("IsIndirectModeEnabled");
            }
        }
        
        
        [ClientNameAttribute("backgroundColor")]
        public string BackgroundColor {
            get {
                return _backgroundColor;
            }
            set {
                _backgroundColor = value; 
                MarkDirty("BackgroundColor");
            }
        }
        
        
        [ClientNameAttribute("textColor")]
        public string TextColor {
            get {
                return _textColor;
            }
            set {
                _textColor = value; 
                MarkDirty("TextColor");
            }
        }
        
        
        /// <summary>
        /// Has no ClientNameAttribute; its metadata entry, added by RegisterOtherMetadata, gives a
        /// DimensionTransform mapping, as Height's does.
        /// </summary>
        public string Width {
            get {
                return _width;
            }
            set {
                _width = value; 
                MarkDirty("Width");
            }
        }
        
        
        public string Height {
            get {
                return _height;
            }
            set {
                _height = value; 
                MarkDirty("Height");
            }
        }
        
        
        /// <summary>
        /// Also has no ClientNameAttribute; its metadata entry is typed Brush with a ColorTransform
        /// mapping.
        /// </summary>
        public string Background {
            get {
                return _background;
            }
            set {
                _background = value; 
                MarkDirty("Background");
            }
        }
    }
}
