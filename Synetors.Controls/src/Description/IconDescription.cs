/*
 * Holds an icon's appearance, content, text, accessibility and view-box settings as private fields
 * behind public properties, matched by IconDescriptionMetadata. Each setter stores the value and
 * then calls the inherited MarkDirty with the property's PascalCase name, which is also its
 * metadata key. Nothing is derived or validated: each Actual property is set apart from its plain
 * counterpart, such as ActualFill and Fill. The hover, primary and secondary colours never fall
 * back to one another. Unset strings and arrays read null, numbers read 0 and flags read false,
 * and reassigning an unchanged value still calls MarkDirty.
 */
namespace Synetors.Controls.Description
{
    using System;
    using Synetors;
    using System.ComponentModel;
    
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class IconDescription : Description
    {
        /// <summary>
        /// Any string is accepted; the metadata names seven theme values for it, but the setter
        /// does not check membership.
        /// </summary>
        private string _baseTheme;
        
        /// <summary>
        /// Stored apart from _fill. Setting Fill does not change ActualFill or the reverse, and the
        /// same holds for the other Actual fields below.
        /// </summary>
        private string _actualFill;
        
        private string _actualStroke;
        
        private string _actualTextColor;
        
        /// <summary>
        /// Registered as Number:double like _strokeWidth; defaults to 0 until set.
        /// </summary>
        private double _actualStrokeWidth;
        
        /// <summary>
        /// Registered as Brush, as are all the single-colour strings here; this class does not
        /// parse the string's contents.
        /// </summary>
        private string _fill;
        
        private string _stroke;
        
        /// <summary>
        /// Defaults to 0; it shares the Number:double descriptor with ActualStrokeWidth and
        /// HoverStrokeThickness, and none of the three is copied into another.
        /// </summary>
        private double _strokeWidth;
        
        private string _textColor;
        
        /// <summary>
        /// The hover colours and thickness are stored alongside IsHover, but nothing in this class
        /// switches between them and the normal values.
        /// </summary>
        private string _hoverFill;
        
        private string _hoverStroke;
        
        /// <summary>
        /// Named Thickness while its normal counterpart is StrokeWidth; both are Number:double and
        /// independent.
        /// </summary>
        private double _hoverStrokeThickness;
        
        private string _hoverTextColor;
        
        /// <summary>
        /// Held by reference as given, so element changes made after assignment bypass MarkDirty;
        /// registered as BrushCollection:string.
        /// </summary>
        private string[] _fillColors;
        
        /// <summary>
        /// Same reference behaviour and descriptor as _fillColors.
        /// </summary>
        private string[] _strokeColors;
        
        /// <summary>
        /// The primary and secondary colours are four separate Brush strings, with no default taken
        /// from Fill or Stroke.
        /// </summary>
        private string _primaryFillColor;
        
        private string _primaryStrokeColor;
        
        private string _secondaryFillColor;
        
        private string _secondaryStrokeColor;
        
        /// <summary>
        /// Registered with a parenthesised DataRef descriptor. This field, _dataURL, _svgPath, _svg
        /// and _sVGPaths are independent, and setting one never clears another.
        /// </summary>
        private string _sourceRef;
        
        /// <summary>
        /// A plain String in the metadata; nothing checks that it holds a data URL.
        /// </summary>
        private string _dataURL;
        
        private string _svgPath;
        
        private string _svg;
        
        /// <summary>
        /// An array of strings (Array:string), unlike the single string held in _svgPath.
        /// </summary>
        private string[] _sVGPaths;
        
        private string _fontFamily;
        
        /// <summary>
        /// Defaults to 0, and any double is stored, including 0 or negatives.
        /// </summary>
        private double _fontSize;
        
        /// <summary>
        /// A free string with no mapping to a fixed set of styles in this class; _fontWeight is
        /// handled the same way.
        /// </summary>
        private string _fontStyle;
        
        private string _fontWeight;
        
        /// <summary>
        /// Stored as given with no uniqueness check; _ariaLabel is likewise a free string.
        /// </summary>
        private string _id;
        
        /// <summary>
        /// The only int field in this class, registered as Number:int; defaults to 0.
        /// </summary>
        private int _tabIndex;
        
        private string _ariaLabel;
        
        private bool _isHover;
        
        /// <summary>
        /// Defaults to false; setting it does not change IsHover or any colour.
        /// </summary>
        private bool _disabled;
        
        /// <summary>
        /// Defaults to 0 like every double here, so an instance whose Opacity was never assigned
        /// reads 0, not 1.
        /// </summary>
        private double _opacity;
        
        /// <summary>
        /// Each view-box edge and size has a separate Actual field. Assigning ViewBoxLeft leaves
        /// ActualViewBoxLeft as it was, and the same holds for Top, Width and Height.
        /// </summary>
        private double _actualViewBoxLeft;
        
        private double _viewBoxLeft;
        
        private double _actualViewBoxTop;
        
        private double _viewBoxTop;
        
        private double _actualViewBoxWidth;
        
        private double _viewBoxWidth;
        
        private double _actualViewBoxHeight;
        
        private double _viewBoxHeight;
        
        /// <summary>
        /// Width and Height are registered as Pixel:double, unlike the other doubles in this class,
        /// which use Number:double.
        /// </summary>
        private double _width;
        
        private double _height;
        
        /// <summary>
        /// Declared virtual here rather than as an override. It returns "Icon", the string
        /// IconDescriptionMetadata uses for both the constructor delegate and the metadata
        /// registration.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "Icon";
            }
        }
        
        #region BaseTheme
        [System.Runtime.CompilerServices.ClientNameAttribute("baseTheme")]
        public string BaseTheme
        {
            get
            {
                return this._baseTheme;
            }
            set
            {
                this._baseTheme = value;
                // The string matches the BaseTheme key in FillMetadata; the ClientName attribute
                // differs only in the case of its first letter.
                this.MarkDirty("BaseTheme");
            }
        }
        #endregion

        #region ActualFill
        [System.Runtime.CompilerServices.ClientNameAttribute("actualFill")]
        public string ActualFill
        {
            get
            {
                return this._actualFill;
            }
            set
            {
                this._actualFill = value;
                // Marks only "ActualFill"; the Fill field is not touched.
                this.MarkDirty("ActualFill");
            }
        }
        #endregion

        #region ActualStroke
        [System.Runtime.CompilerServices.ClientNameAttribute("actualStroke")]
        public string ActualStroke
        {
            get
            {
                return this._actualStroke;
            }
            set
            {
                this._actualStroke = value;
                this.MarkDirty("ActualStroke");
            }
        }
        #endregion

        #region ActualTextColor
        [System.Runtime.CompilerServices.ClientNameAttribute("actualTextColor")]
        public string ActualTextColor
        {
            get
            {
                return this._actualTextColor;
            }
            set
            {
                this._actualTextColor = value;
                this.MarkDirty("ActualTextColor");
            }
        }
        #endregion

        #region ActualStrokeWidth
        [System.Runtime.CompilerServices.ClientNameAttribute("actualStrokeWidth")]
        public double ActualStrokeWidth
        {
            get
            {
                return this._actualStrokeWidth;
            }
            set
            {
                this._actualStrokeWidth = value;
                this.MarkDirty("ActualStrokeWidth");
            }
        }
        #endregion

        #region Fill
        [System.Runtime.CompilerServices.ClientNameAttribute("fill")]
        public string Fill
        {
            get
            {
                return this._fill;
            }
            set
            {
                this._fill = value;
                this.MarkDirty("Fill");
            }
        }
        #endregion

        #region Stroke
        [System.Runtime.CompilerServices.ClientNameAttribute("stroke")]
        public string Stroke
        {
            get
            {
                return this._stroke;
            }
            set
            {
                this._stroke = value;
                this.MarkDirty("Stroke");
            }
        }
        #endregion

        #region StrokeWidth
        [System.Runtime.CompilerServices.ClientNameAttribute("strokeWidth")]
        public double StrokeWidth
        {
            get
            {
                return this._strokeWidth;
            }
            set
            {
                this._strokeWidth = value;
                this.MarkDirty("StrokeWidth");
            }
        }
        #endregion

        #region TextColor
        [System.Runtime.CompilerServices.ClientNameAttribute("textColor")]
        public string TextColor
        {
            get
            {
                return this._textColor;
            }
            set
            {
                this._textColor = value;
                this.MarkDirty("TextColor");
            }
        }
        #endregion

        #region HoverFill
        [System.Runtime.CompilerServices.ClientNameAttribute("hoverFill")]
        public string HoverFill
        {
            get
            {
                return this._hoverFill;
            }
            set
            {
                this._hoverFill = value;
                this.MarkDirty("HoverFill");
            }
        }
        #endregion

        #region HoverStroke
        [System.Runtime.CompilerServices.ClientNameAttribute("hoverStroke")]
        public string HoverStroke
        {
            get
            {
                return this._hoverStroke;
            }
            set
            {
                this._hoverStroke = value;
                this.MarkDirty("HoverStroke");
            }
        }
        #endregion

        #region HoverStrokeThickness
        [System.Runtime.CompilerServices.ClientNameAttribute("hoverStrokeThickness")]
        public double HoverStrokeThickness
        {
            get
            {
                return this._hoverStrokeThickness;
            }
            set
            {
                this._hoverStrokeThickness = value;
                this.MarkDirty("HoverStrokeThickness");
            }
        }
        #endregion

        #region HoverTextColor
        [System.Runtime.CompilerServices.ClientNameAttribute("hoverTextColor")]
        public string HoverTextColor
        {
            get
            {
                return this._hoverTextColor;
            }
            set
            {
                this._hoverTextColor = value;
                this.MarkDirty("HoverTextColor");
            }
        }
        #endregion

        #region FillColors
        [System.Runtime.CompilerServices.ClientNameAttribute("fillColors")]
        public string[] FillColors
        {
            get
            {
                return this._fillColors;
            }
            set
            {
                this._fillColors = value;
                this.MarkDirty("FillColors");
            }
        }
        #endregion

        #region StrokeColors
        [System.Runtime.CompilerServices.ClientNameAttribute("strokeColors")]
        public string[] StrokeColors
        {
            get
            {
                return this._strokeColors;
            }
            set
            {
                this._strokeColors = value;
                this.MarkDirty("StrokeColors");
            }
        }
        #endregion

        #region PrimaryFillColor
        [System.Runtime.CompilerServices.ClientNameAttribute("primaryFillColor")]
        public string PrimaryFillColor
        {
            get
            {
                return this._primaryFillColor;
            }
            set
            {
                this._primaryFillColor = value;
                this.MarkDirty("PrimaryFillColor");
            }
        }
        #endregion

        #region PrimaryStrokeColor
        [System.Runtime.CompilerServices.ClientNameAttribute("primaryStrokeColor")]
        public string PrimaryStrokeColor
        {
            get
            {
                return this._primaryStrokeColor;
            }
            set
            {
                this._primaryStrokeColor = value;
                this.MarkDirty("PrimaryStrokeColor");
            }
        }
        #endregion

        #region SecondaryFillColor
        [System.Runtime.CompilerServices.ClientNameAttribute("secondaryFillColor")]
        public string SecondaryFillColor
        {
            get
            {
                return this._secondaryFillColor;
            }
            set
            {
                this._secondaryFillColor = value;
                this.MarkDirty("SecondaryFillColor");
            }
        }
        #endregion

        #region SecondaryStrokeColor
        [System.Runtime.CompilerServices.ClientNameAttribute("secondaryStrokeColor")]
        public string SecondaryStrokeColor
        {
            get
            {
                return this._secondaryStrokeColor;
            }
            set
            {
                this._secondaryStrokeColor = value;
                this.MarkDirty("SecondaryStrokeColor");
            }
        }
        #endregion

        #region SourceRef
        [System.Runtime.CompilerServices.ClientNameAttribute("sourceRef")]
        public string SourceRef
        {
            get
            {
                return this._sourceRef;
            }
            set
            {
                this._sourceRef = value;
                this.MarkDirty("SourceRef");
            }
        }
        #endregion

        #region DataURL
        [System.Runtime.CompilerServices.ClientNameAttribute("dataURL")]
        public string DataURL
        {
            get
            {
                return this._dataURL;
            }
            set
            {
                this._dataURL = value;
                this.MarkDirty("DataURL");
            }
        }
        #endregion

        #region SvgPath
        [System.Runtime.CompilerServices.ClientNameAttribute("svgPath")]
        public string SvgPath
        {
            get
            {
                return this._svgPath;
            }
            set
            {
                this._svgPath = value;
                this.MarkDirty("SvgPath");
            }
        }
        #endregion

        #region Svg
        [System.Runtime.CompilerServices.ClientNameAttribute("svg")]
        public string Svg
        {
            get
            {
                return this._svg;
            }
            set
            {
                this._svg = value;
                this.MarkDirty("Svg");
            }
        }
        #endregion

        #region SVGPaths
        /// <summary>
        /// As with the others, the ClientName only lowers the first letter, which gives sVGPaths,
        /// while MarkDirty and the metadata key stay "SVGPaths".
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sVGPaths")]
        public string[] SVGPaths
        {
            get
            {
                return this._sVGPaths;
            }
            set
            {
                this._sVGPaths = value;
                this.MarkDirty("SVGPaths");
            }
        }
        #endregion

        #region FontFamily
        /// <summary>
        /// The four font properties are the only ones here marked with NativePropertyAttribute, and
        /// their metadata entries carry the longest parenthesised prefixes.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontFamily")]
        public string FontFamily
        {
            get
            {
                return this._fontFamily;
            }
            set
            {
                this._fontFamily = value;
                this.MarkDirty("FontFamily");
            }
        }
        #endregion

        #region FontSize
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontSize")]
        public double FontSize
        {
            get
            {
                return this._fontSize;
            }
            set
            {
                this._fontSize = value;
                // A double, while FontStyle and FontWeight are strings; no transform or unit
                // conversion is applied when the value is stored.
                this.MarkDirty("FontSize");
            }
        }
        #endregion

        #region FontStyle
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontStyle")]
        public string FontStyle
        {
            get
            {
                return this._fontStyle;
            }
            set
            {
                this._fontStyle = value;
                // The metadata descriptor names a FontStyleTransform in its prefix entries, but
                // this setter stores the string without any conversion.
                this.MarkDirty("FontStyle");
            }
        }
        #endregion

        #region FontWeight
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("fontWeight")]
        public string FontWeight
        {
            get
            {
                return this._fontWeight;
            }
            set
            {
                this._fontWeight = value;
                this.MarkDirty("FontWeight");
            }
        }
        #endregion

        #region Id
        [System.Runtime.CompilerServices.ClientNameAttribute("id")]
        public string Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                this.MarkDirty("Id");
            }
        }
        #endregion

        #region TabIndex
        /// <summary>
        /// Defaults to 0 until set; negative values are stored unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("tabIndex")]
        public int TabIndex
        {
            get
            {
                return this._tabIndex;
            }
            set
            {
                this._tabIndex = value;
                this.MarkDirty("TabIndex");
            }
        }
        #endregion

        #region AriaLabel
        [System.Runtime.CompilerServices.ClientNameAttribute("ariaLabel")]
        public string AriaLabel
        {
            get
            {
                return this._ariaLabel;
            }
            set
            {
                this._ariaLabel = value;
                this.MarkDirty("AriaLabel");
            }
        }
        #endregion

        #region IsHover
        /// <summary>
        /// A plain flag; setting it does not touch any of the Hover colour properties.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isHover")]
        public bool IsHover
        {
            get
            {
                return this._isHover;
            }
            set
            {
                this._isHover = value;
                this.MarkDirty("IsHover");
            }
        }
        #endregion

        #region Disabled
        /// <summary>
        /// The metadata descriptor for this property names IsDisabled in its prefix, while the
        /// property, its field, its ClientName and its MarkDirty string all use Disabled.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("disabled")]
        public bool Disabled
        {
            get
            {
                return this._disabled;
            }
            set
            {
                this._disabled = value;
                this.MarkDirty("Disabled");
            }
        }
        #endregion

        #region Opacity
        [System.Runtime.CompilerServices.ClientNameAttribute("opacity")]
        public double Opacity
        {
            get
            {
                return this._opacity;
            }
            set
            {
                this._opacity = value;
                // Values outside 0 to 1 are stored as given.
                this.MarkDirty("Opacity");
            }
        }
        #endregion

        #region ActualViewBoxLeft
        [System.Runtime.CompilerServices.ClientNameAttribute("actualViewBoxLeft")]
        public double ActualViewBoxLeft
        {
            get
            {
                return this._actualViewBoxLeft;
            }
            set
            {
                this._actualViewBoxLeft = value;
                // Written like any other property; nothing recomputes it when ViewBoxLeft changes.
                this.MarkDirty("ActualViewBoxLeft");
            }
        }
        #endregion

        #region ViewBoxLeft
        [System.Runtime.CompilerServices.ClientNameAttribute("viewBoxLeft")]
        public double ViewBoxLeft
        {
            get
            {
                return this._viewBoxLeft;
            }
            set
            {
                this._viewBoxLeft = value;
                this.MarkDirty("ViewBoxLeft");
            }
        }
        #endregion

        #region ActualViewBoxTop
        [System.Runtime.CompilerServices.ClientNameAttribute("actualViewBoxTop")]
        public double ActualViewBoxTop
        {
            get
            {
                return this._actualViewBoxTop;
            }
            set
            {
                this._actualViewBoxTop = value;
                this.MarkDirty("ActualViewBoxTop");
            }
        }
        #endregion

        #region ViewBoxTop
        [System.Runtime.CompilerServices.ClientNameAttribute("viewBoxTop")]
        public double ViewBoxTop
        {
            get
            {
                return this._viewBoxTop;
            }
            set
            {
                this._viewBoxTop = value;
                this.MarkDirty("ViewBoxTop");
            }
        }
        #endregion

        #region ActualViewBoxWidth
        [System.Runtime.CompilerServices.ClientNameAttribute("actualViewBoxWidth")]
        public double ActualViewBoxWidth
        {
            get
            {
                return this._actualViewBoxWidth;
            }
            set
            {
                this._actualViewBoxWidth = value;
                this.MarkDirty("ActualViewBoxWidth");
            }
        }
        #endregion

        #region ViewBoxWidth
        [System.Runtime.CompilerServices.ClientNameAttribute("viewBoxWidth")]
        public double ViewBoxWidth
        {
            get
            {
                return this._viewBoxWidth;
            }
            set
            {
                this._viewBoxWidth = value;
                this.MarkDirty("ViewBoxWidth");
            }
        }
        #endregion

        #region ActualViewBoxHeight
        [System.Runtime.CompilerServices.ClientNameAttribute("actualViewBoxHeight")]
        public double ActualViewBoxHeight
        {
            get
            {
                return this._actualViewBoxHeight;
            }
            set
            {
                this._actualViewBoxHeight = value;
                this.MarkDirty("ActualViewBoxHeight");
            }
        }
        #endregion

        #region ViewBoxHeight
        [System.Runtime.CompilerServices.ClientNameAttribute("viewBoxHeight")]
        public double ViewBoxHeight
        {
            get
            {
                return this._viewBoxHeight;
            }
            set
            {
                this._viewBoxHeight = value;
                this.MarkDirty("ViewBoxHeight");
            }
        }
        #endregion

        #region Width
        /// <summary>
        /// Independent of ViewBoxWidth and ActualViewBoxWidth; no ratio between them is computed
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("width")]
        public double Width
        {
            get
            {
                return this._width;
            }
            set
            {
                this._width = value;
                this.MarkDirty("Width");
            }
        }
        #endregion

        #region Height
        [System.Runtime.CompilerServices.ClientNameAttribute("height")]
        public double Height
        {
            get
            {
                return this._height;
            }
            set
            {
                this._height = value;
                this.MarkDirty("Height");
            }
        }
        #endregion

    }
}
