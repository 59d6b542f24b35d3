using System;
using Runtime = System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Abstract base for every toolbar action description; each property is plain data whose setter
    /// stores the value and then records its own name through MarkDirty, so only properties that
    /// were actually assigned are treated as changed.
    /// </summary>
    [Runtime::DontHide]
    [Runtime::DontObfuscate]
    public abstract class ToolActionDescription : Description
    {
        /// <summary>
        /// Held as a plain array: replacing the array marks the property dirty, but changing an
        /// element inside it does not.
        /// </summary>
        private ToolContextBindingDescription[] _contextBindings;

        // ContextBindings : ToolContextBindingCollection
        // Gets or sets the collection of context bindings.
        [Runtime::ClientName("contextBindings")]
        public ToolContextBindingDescription[] ContextBindings
        {
            get
            {
                return this._contextBindings;
            }

            set
            {
                // The field is assigned before MarkDirty so anything reacting to the dirty mark
                // reads the new value.
                this._contextBindings = value;
                MarkDirty("ContextBindings");
            }
        }

        /// <summary>
        /// Child actions use this same abstract type, so an action can nest other actions to any
        /// depth; the array is stored as given, with no copy and no null check.
        /// </summary>
        private ToolActionDescription[] _actions;

        // Actions : ToolActionCollection
        // Gets or sets the collection of child actions.
        [Runtime::ClientName("actions")]
        public ToolActionDescription[] Actions
        {
            get
            {
                return this._actions;
            }

            set
            {
                // Null is accepted and stored as is, and it still marks the property dirty.
                this._actions = value;
                MarkDirty("Actions");
            }
        }

        /// <summary>
        /// Zero is the unset default for every double here, so a value assigned as zero only
        /// differs from an untouched one by being marked dirty.
        /// </summary>
        private double _width;

        // Width : double
        // Gets the requested width of the item.
        [Runtime::ClientName("width")]
        public double Width
        {
            get
            {
                return this._width;
            }

            set
            {
                // No range check: negative, NaN or infinite values are stored and marked dirty
                // unchanged.
                this._width = value;
                MarkDirty("Width");
            }
        }

        private double _height;

        // Height : double
        // Gets the requested height of the item.
        [Runtime::ClientName("height")]
        public double Height
        {
            get
            {
                return this._height;
            }

            set
            {
                this._height = value;
                MarkDirty("Height");
            }
        }

        /// <summary>
        /// Integer, unlike the double Width and Height, matching the "Number:int" entry in the
        /// metadata table.
        /// </summary>
        private int _subPanelRowHeight;

        // SubPanelRowHeight : int
        // Gets the row height when displaying child actions as multiple rows.
        [Runtime::ClientName("subPanelRowHeight")]
        public int SubPanelRowHeight
        {
            get
            {
                return this._subPanelRowHeight;
            }

            set
            {
                this._subPanelRowHeight = value;
                MarkDirty("SubPanelRowHeight");
            }
        }

        /// <summary>
        /// The Actual* properties pair with a requested property of the same name; both are plain
        /// settable fields here and neither is derived from the other in this class.
        /// </summary>
        private int _actualSubPanelRowHeight;

        // ActualSubPanelRowHeight : int
        // Gets the actual row height when displaying child actions as multiple rows.
        [Runtime::ClientName("actualSubPanelRowHeight")]
        public int ActualSubPanelRowHeight
        {
            get
            {
                return this._actualSubPanelRowHeight;
            }

            set
            {
                this._actualSubPanelRowHeight = value;
                MarkDirty("ActualSubPanelRowHeight");
            }
        }

        /// <summary>
        /// ParentId, BeforeId, AfterId and OverlayId refer to other actions only by string ID;
        /// nothing here checks that the ID exists or that the references form no cycle.
        /// </summary>
        private string _parentId;

        // ParentId : string
        // Gets the parent action ID for this action.
        [Runtime::ClientName("parentId")]
        public string ParentId
        {
            get
            {
                return this._parentId;
            }

            set
            {
                this._parentId = value;
                MarkDirty("ParentId");
            }
        }

        private string _beforeId;

        // BeforeId : string
        // Gets the ID for the action that must come before this action.
        [Runtime::ClientName("beforeId")]
        public string BeforeId
        {
            get
            {
                return this._beforeId;
            }

            set
            {
                this._beforeId = value;
                MarkDirty("BeforeId");
            }
        }

        private string _afterId;

        // AfterId : string
        // Gets the ID for the action that must come after this action.
        [Runtime::ClientName("afterId")]
        public string AfterId
        {
            get
            {
                return this._afterId;
            }

            set
            {
                this._afterId = value;
                MarkDirty("AfterId");
            }
        }

        private string _overlayId;

        // OverlayId : string
        // Gets the ID for the action that this action must overlay.
        [Runtime::ClientName("overlayId")]
        public string OverlayId
        {
            get
            {
                return this._overlayId;
            }

            set
            {
                this._overlayId = value;
                MarkDirty("OverlayId");
            }
        }

        /// <summary>
        /// Stored as a plain string; no lookup of the command happens in this class.
        /// </summary>
        private string _commandId;

        // CommandId : string
        // Gets or sets the command identifier.
        [Runtime::ClientName("commandId")]
        public string CommandId
        {
            get
            {
                return this._commandId;
            }

            set
            {
                this._commandId = value;
                MarkDirty("CommandId");
            }
        }

        private string _commandArgument;

        // CommandArgument : string
        // Gets the argument name for this action.
        [Runtime::ClientName("commandArgument")]
        public string CommandArgument
        {
            get
            {
                return this._commandArgument;
            }

            set
            {
                this._commandArgument = value;
                MarkDirty("CommandArgument");
            }
        }

        /// <summary>
        /// Typed as object and described as "Unknown" in the metadata, so any value can be assigned
        /// and it is kept without conversion.
        /// </summary>
        private object _commandArgumentValue;

        // CommandArgumentValue : object
        // Gets the argument value for this action. Note that the value will be passed to the command argument in the native format.
        [Runtime::ClientName("commandArgumentValue")]
        public object CommandArgumentValue
        {
            get
            {
                return this._commandArgumentValue;
            }

            set
            {
                this._commandArgumentValue = value;
                MarkDirty("CommandArgumentValue");
            }
        }

        private double _paddingLeft;

        // PaddingLeft : double
        // Gets the padding at the left of the button content.
        [Runtime::ClientName("paddingLeft")]
        public double PaddingLeft
        {
            get
            {
                return this._paddingLeft;
            }

            set
            {
                this._paddingLeft = value;
                MarkDirty("PaddingLeft");
            }
        }

        private double _actualPaddingLeft;

        // ActualPaddingLeft : double
        // Gets the padding at the left of the button content.
        [Runtime::ClientName("actualPaddingLeft")]
        public double ActualPaddingLeft
        {
            get
            {
                return this._actualPaddingLeft;
            }

            set
            {
                this._actualPaddingLeft = value;
                MarkDirty("ActualPaddingLeft");
            }
        }

        private double _paddingRight;

        // PaddingRight : double
        // Gets the padding at the right of the button content.
        [Runtime::ClientName("paddingRight")]
        public double PaddingRight
        {
            get
            {
                return this._paddingRight;
            }

            set
            {
                this._paddingRight = value;
                MarkDirty("PaddingRight");
            }
        }

        private double _actualPaddingRight;

        // ActualPaddingRight : double
        // Gets the padding at the right of the button content.
        [Runtime::ClientName("actualPaddingRight")]
        public double ActualPaddingRight
        {
            get
            {
                return this._actualPaddingRight;
            }

            set
            {
                this._actualPaddingRight = value;
                MarkDirty("ActualPaddingRight");
            }
        }

        private double _paddingBottom;

        // PaddingBottom : double
        // Gets the padding at the bottom of the button content.
        [Runtime::ClientName("paddingBottom")]
        public double PaddingBottom
        {
            get
            {
                return this._paddingBottom;
            }

            set
            {
                this._paddingBottom = value;
                MarkDirty("PaddingBottom");
            }
        }

        private double _actualPaddingBottom;

        // ActualPaddingBottom : double
        // Gets the padding at the bottom of the button content.
        [Runtime::ClientName("actualPaddingBottom")]
        public double ActualPaddingBottom
        {
            get
            {
                return this._actualPaddingBottom;
            }

            set
            {
                this._actualPaddingBottom = value;
                MarkDirty("ActualPaddingBottom");
            }
        }

        private double _paddingTop;

        // PaddingTop : double
        // Gets the padding at the top of the button content.
        [Runtime::ClientName("paddingTop")]
        public double PaddingTop
        {
            get
            {
                return this._paddingTop;
            }

            set
            {
                this._paddingTop = value;
                MarkDirty("PaddingTop");
            }
        }

        private double _actualPaddingTop;

        // ActualPaddingTop : double
        // Gets the padding at the top of the button content.
        [Runtime::ClientName("actualPaddingTop")]
        public double ActualPaddingTop
        {
            get
            {
                return this._actualPaddingTop;
            }

            set
            {
                this._actualPaddingTop = value;
                MarkDirty("ActualPaddingTop");
            }
        }

        /// <summary>
        /// Brushes are held as strings rather than brush objects, matching the "Brush" type in the
        /// metadata table.
        /// </summary>
        private string _actualHoverBackground;

        // ActualHoverBackground : Brush (SolidColorBrush)
        // Gets the actual hover background brush to use.
        [Runtime::ClientName("actualHoverBackground")]
        public string ActualHoverBackground
        {
            get
            {
                return this._actualHoverBackground;
            }

            set
            {
                this._actualHoverBackground = value;
                MarkDirty("ActualHoverBackground");
            }
        }

        private string _hoverBackground;

        // HoverBackground : Brush (SolidColorBrush)
        // Gets the hover background brush to use.
        [Runtime::ClientName("hoverBackground")]
        public string HoverBackground
        {
            get
            {
                return this._hoverBackground;
            }

            set
            {
                this._hoverBackground = value;
                MarkDirty("HoverBackground");
            }
        }

        private string _actualBackground;

        // ActualBackground : Brush (SolidColorBrush)
        // Gets the actual background brush to use.
        [Runtime::ClientName("actualBackground")]
        public string ActualBackground
        {
            get
            {
                return this._actualBackground;
            }

            set
            {
                this._actualBackground = value;
                MarkDirty("ActualBackground");
            }
        }

        private string _background;

        // Background : Brush (SolidColorBrush)
        // Gets or sets the background brush to use.
        [Runtime::ClientName("background")]
        public string Background
        {
            get
            {
                return this._background;
            }

            set
            {
                this._background = value;
                MarkDirty("Background");
            }
        }

        private string _actualTextColor;

        // ActualTextColor : Brush (SolidColorBrush)
        // Gets the actual color of the text.
        [Runtime::ClientName("actualTextColor")]
        public string ActualTextColor
        {
            get
            {
                return this._actualTextColor;
            }

            set
            {
                this._actualTextColor = value;
                MarkDirty("ActualTextColor");
            }
        }

        private string _textColor;

        // TextColor : Brush (SolidColorBrush)
        // Gets or sets the color of the text.
        [Runtime::ClientName("textColor")]
        public string TextColor
        {
            get
            {
                return this._textColor;
            }

            set
            {
                this._textColor = value;
                MarkDirty("TextColor");
            }
        }

        private string _actualSubtitleTextColor;

        // ActualSubtitleTextColor : Brush (SolidColorBrush)
        // Gets the actual color of the subtitle text.
        [Runtime::ClientName("actualSubtitleTextColor")]
        public string ActualSubtitleTextColor
        {
            get
            {
                return this._actualSubtitleTextColor;
            }

            set
            {
                this._actualSubtitleTextColor = value;
                MarkDirty("ActualSubtitleTextColor");
            }
        }

        private string _subtitleTextColor;

        // SubtitleTextColor : Brush (SolidColorBrush)
        // Gets or sets the color of the subtitle text.
        [Runtime::ClientName("subtitleTextColor")]
        public string SubtitleTextColor
        {
            get
            {
                return this._subtitleTextColor;
            }

            set
            {
                this._subtitleTextColor = value;
                MarkDirty("SubtitleTextColor");
            }
        }

        private string _actualDisabledTextColor;

        // ActualDisabledTextColor : Brush (SolidColorBrush)
        // Gets the actual color of the text when disabled.
        [Runtime::ClientName("actualDisabledTextColor")]
        public string ActualDisabledTextColor
        {
            get
            {
                return this._actualDisabledTextColor;
            }

            set
            {
                this._actualDisabledTextColor = value;
                MarkDirty("ActualDisabledTextColor");
            }
        }

        private string _disabledTextColor;

        // DisabledTextColor : Brush (SolidColorBrush)
        // Gets or sets the color of the text when disabled.
        [Runtime::ClientName("disabledTextColor")]
        public string DisabledTextColor
        {
            get
            {
                return this._disabledTextColor;
            }

            set
            {
                this._disabledTextColor = value;
                MarkDirty("DisabledTextColor");
            }
        }

        /// <summary>
        /// NativeProperty marks the font properties; the metadata entries for them carry
        /// per-platform mappings to font or text-style members.
        /// </summary>
        private string _fontFamily;

        // FontFamily : string
        // Gets or sets the font family to use for the icon and text.
        [Runtime::ClientName("fontFamily")]
        [Runtime::NativeProperty]
        public string FontFamily
        {
            get
            {
                return this._fontFamily;
            }

            set
            {
                this._fontFamily = value;
                MarkDirty("FontFamily");
            }
        }

        private double _fontSize;

        // FontSize : double
        // Gets or sets the font size to use for the text.
        [Runtime::ClientName("fontSize")]
        [Runtime::NativeProperty]
        public double FontSize
        {
            get
            {
                return this._fontSize;
            }

            set
            {
                this._fontSize = value;
                MarkDirty("FontSize");
            }
        }

        /// <summary>
        /// Kept as a string; the metadata lists the platform targets for this property but no
        /// allowed names.
        /// </summary>
        private string _fontStyle;

        // FontStyle : string:ToolActionFontStyle
        // Gets or sets the font style to use for the text.
        [Runtime::ClientName("fontStyle")]
        [Runtime::NativeProperty]
        public string FontStyle
        {
            get
            {
                return this._fontStyle;
            }

            set
            {
                this._fontStyle = value;
                MarkDirty("FontStyle");
            }
        }

        private string _fontWeight;

        // FontWeight : string:ToolActionFontWeight
        // Gets or sets the font weight to use for the text.
        [Runtime::ClientName("fontWeight")]
        [Runtime::NativeProperty]
        public string FontWeight
        {
            get
            {
                return this._fontWeight;
            }

            set
            {
                this._fontWeight = value;
                MarkDirty("FontWeight");
            }
        }

        private string _subtitleFontFamily;

        // SubtitleFontFamily : string
        // Gets or sets the font family to use for the subtitle text.
        [Runtime::ClientName("subtitleFontFamily")]
        [Runtime::NativeProperty]
        public string SubtitleFontFamily
        {
            get
            {
                return this._subtitleFontFamily;
            }

            set
            {
                this._subtitleFontFamily = value;
                MarkDirty("SubtitleFontFamily");
            }
        }

        private double _subtitleFontSize;

        // SubtitleFontSize : double
        // Gets or sets the font size to use for the subtitle text.
        [Runtime::ClientName("subtitleFontSize")]
        [Runtime::NativeProperty]
        public double SubtitleFontSize
        {
            get
            {
                return this._subtitleFontSize;
            }

            set
            {
                this._subtitleFontSize = value;
                MarkDirty("SubtitleFontSize");
            }
        }

        private string _subtitleFontStyle;

        // SubtitleFontStyle : string:ToolActionFontStyle
        // Gets or sets the font style to use for the subtitle text.
        [Runtime::ClientName("subtitleFontStyle")]
        [Runtime::NativeProperty]
        public string SubtitleFontStyle
        {
            get
            {
                return this._subtitleFontStyle;
            }

            set
            {
                this._subtitleFontStyle = value;
                MarkDirty("SubtitleFontStyle");
            }
        }

        private string _subtitleFontWeight;

        // SubtitleFontWeight : string:ToolActionFontWeight
        // Gets or sets the font weight to use for the subtitle text.
        [Runtime::ClientName("subtitleFontWeight")]
        [Runtime::NativeProperty]
        public string SubtitleFontWeight
        {
            get
            {
                return this._subtitleFontWeight;
            }

            set
            {
                this._subtitleFontWeight = value;
                MarkDirty("SubtitleFontWeight");
            }
        }

        private bool _isDisabled;

        // IsDisabled : bool
        // Gets or sets whether the button is clickable.
        [Runtime::ClientName("isDisabled")]
        public bool IsDisabled
        {
            get
            {
                return this._isDisabled;
            }

            set
            {
                this._isDisabled = value;
                MarkDirty("IsDisabled");
            }
        }

        private bool _isHighlighted;

        // IsHighlighted : bool
        // Gets or sets whether the button should render a highlight.
        [Runtime::ClientName("isHighlighted")]
        public bool IsHighlighted
        {
            get
            {
                return this._isHighlighted;
            }

            set
            {
                this._isHighlighted = value;
                MarkDirty("IsHighlighted");
            }
        }

        private string _actualAccentColor;

        // ActualAccentColor : Brush (SolidColorBrush)
        // Gets the actual color used when rendering accented content.
        [Runtime::ClientName("actualAccentColor")]
        public string ActualAccentColor
        {
            get
            {
                return this._actualAccentColor;
            }

            set
            {
                this._actualAccentColor = value;
                MarkDirty("ActualAccentColor");
            }
        }

        private string _accentColor;

        // AccentColor : Brush (SolidColorBrush)
        // Gets or sets the color used when rendering accented content.
        [Runtime::ClientName("accentColor")]
        public string AccentColor
        {
            get
            {
                return this._accentColor;
            }

            set
            {
                this._accentColor = value;
                MarkDirty("AccentColor");
            }
        }

        /// <summary>
        /// Kept as the raw density string so that an unset or Auto value can be resolved later; the
        /// allowed names are listed in the metadata as Auto, Comfortable, Cosy, Compact and
        /// Minimal.
        /// </summary>
        private string _density;

        // Density : ExportedType:string:ControlDisplayDensity
        // Gets or sets the display density for the button. This is a raw value rather than using the resolved control display density so that a button can participate in the display density cascading logic.
        [Runtime::ClientName("density")]
        public string Density
        {
            get
            {
                return this._density;
            }

            set
            {
                this._density = value;
                MarkDirty("Density");
            }
        }

        /// <summary>
        /// Allowed names are the same five values as Density.
        /// </summary>
        private string _actualDensity;

        // ActualDensity : ExportedType:string:ControlDisplayDensity
        // Gets the actual display density for the toolbar.
        [Runtime::ClientName("actualDensity")]
        public string ActualDensity
        {
            get
            {
                return this._actualDensity;
            }

            set
            {
                this._actualDensity = value;
                MarkDirty("ActualDensity");
            }
        }

        private string _title;

        // Title : string
        // Gets or sets the title of this item.
        [Runtime::ClientName("title")]
        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                this._title = value;
                MarkDirty("Title");
            }
        }

        private string _subtitle;

        // Subtitle : string
        // Gets or sets the subtitle to display for the action.
        [Runtime::ClientName("subtitle")]
        public string Subtitle
        {
            get
            {
                return this._subtitle;
            }

            set
            {
                this._subtitle = value;
                MarkDirty("Subtitle");
            }
        }

        /// <summary>
        /// The metadata limits the names to Left, Center, Right and Stretch.
        /// </summary>
        private string _titleHorizontalAlignment;

        // TitleHorizontalAlignment : ExportedType:string:HorizontalAlignment
        // Gets or sets the horizontal alignment of the title text.
        [Runtime::ClientName("titleHorizontalAlignment")]
        public string TitleHorizontalAlignment
        {
            get
            {
                return this._titleHorizontalAlignment;
            }

            set
            {
                this._titleHorizontalAlignment = value;
                MarkDirty("TitleHorizontalAlignment");
            }
        }

        private string _iconName;

        // IconName : string
        // Gets or sets the name of the icon to display for the action.
        [Runtime::ClientName("iconName")]
        public string IconName
        {
            get
            {
                return this._iconName;
            }

            set
            {
                this._iconName = value;
                MarkDirty("IconName");
            }
        }

        private string _iconCollectionName;

        // IconCollectionName : string
        // Gets the custom icon collection name for this action.
        [Runtime::ClientName("iconCollectionName")]
        public string IconCollectionName
        {
            get
            {
                return this._iconCollectionName;
            }

            set
            {
                this._iconCollectionName = value;
                MarkDirty("IconCollectionName");
            }
        }

        private double _iconViewBoxLeft;

        // IconViewBoxLeft : double
        // Gets the left point of the view box for the button icon.
        [Runtime::ClientName("iconViewBoxLeft")]
        public double IconViewBoxLeft
        {
            get
            {
                return this._iconViewBoxLeft;
            }

            set
            {
                this._iconViewBoxLeft = value;
                MarkDirty("IconViewBoxLeft");
            }
        }

        private double _iconViewBoxTop;

        // IconViewBoxTop : double
        // Gets the top point of the view box for the button icon.
        [Runtime::ClientName("iconViewBoxTop")]
        public double IconViewBoxTop
        {
            get
            {
                return this._iconViewBoxTop;
            }

            set
            {
                this._iconViewBoxTop = value;
                MarkDirty("IconViewBoxTop");
            }
        }

        private double _iconViewBoxWidth;

        // IconViewBoxWidth : double
        // Gets the width of the view box for the button icon.
        [Runtime::ClientName("iconViewBoxWidth")]
        public double IconViewBoxWidth
        {
            get
            {
                return this._iconViewBoxWidth;
            }

            set
            {
                this._iconViewBoxWidth = value;
                MarkDirty("IconViewBoxWidth");
            }
        }

        private double _iconViewBoxHeight;

        // IconViewBoxHeight : double
        // Gets the height of the view box for the button icon.
        [Runtime::ClientName("iconViewBoxHeight")]
        public double IconViewBoxHeight
        {
            get
            {
                return this._iconViewBoxHeight;
            }

            set
            {
                this._iconViewBoxHeight = value;
                MarkDirty("IconViewBoxHeight");
            }
        }

        private string _iconFill;

        // IconFill : Brush (SolidColorBrush)
        // Gets or sets the fill brush for the icon.
        [Runtime::ClientName("iconFill")]
        public string IconFill
        {
            get
            {
                return this._iconFill;
            }

            set
            {
                this._iconFill = value;
                MarkDirty("IconFill");
            }
        }

        private string _actualIconFill;

        // ActualIconFill : Brush (SolidColorBrush)
        // Gets the actual fill brush for the icon.
        [Runtime::ClientName("actualIconFill")]
        public string ActualIconFill
        {
            get
            {
                return this._actualIconFill;
            }

            set
            {
                this._actualIconFill = value;
                MarkDirty("ActualIconFill");
            }
        }

        /// <summary>
        /// A plain string array, as in "BrushCollection:string"; an empty or null array is stored
        /// as given.
        /// </summary>
        private string[] _iconFillColors;

        // IconFillColors : BrushCollection (String)
        // Gets or sets the fill color overrides to use for supported OfficeUI icons.
        [Runtime::ClientName("iconFillColors")]
        public string[] IconFillColors
        {
            get
            {
                return this._iconFillColors;
            }

            set
            {
                this._iconFillColors = value;
                MarkDirty("IconFillColors");
            }
        }

        private string _iconStroke;

        // IconStroke : Brush (SolidColorBrush)
        // Gets or sets the stroke brush for the icon.
        [Runtime::ClientName("iconStroke")]
        public string IconStroke
        {
            get
            {
                return this._iconStroke;
            }

            set
            {
                this._iconStroke = value;
                MarkDirty("IconStroke");
            }
        }

        private string _actualIconStroke;

        // ActualIconStroke : Brush (SolidColorBrush)
        // Gets the actual stroke brush for the icon.
        [Runtime::ClientName("actualIconStroke")]
        public string ActualIconStroke
        {
            get
            {
                return this._actualIconStroke;
            }

            set
            {
                this._actualIconStroke = value;
                MarkDirty("ActualIconStroke");
            }
        }

        private string[] _iconStrokeColors;

        // IconStrokeColors : BrushCollection (String)
        // Gets or sets the stroke color overrides to use for supported OfficeUI icons.
        [Runtime::ClientName("iconStrokeColors")]
        public string[] IconStrokeColors
        {
            get
            {
                return this._iconStrokeColors;
            }

            set
            {
                this._iconStrokeColors = value;
                MarkDirty("IconStrokeColors");
            }
        }

        private double _iconStrokeWidth;

        // IconStrokeWidth : double
        // Gets or sets the stroke width to use for supported OfficeUI icons.
        [Runtime::ClientName("iconStrokeWidth")]
        public double IconStrokeWidth
        {
            get
            {
                return this._iconStrokeWidth;
            }

            set
            {
                this._iconStrokeWidth = value;
                MarkDirty("IconStrokeWidth");
            }
        }

        private double _iconWidth;

        // IconWidth : double
        // Gets or sets the width of the icon.
        [Runtime::ClientName("iconWidth")]
        public double IconWidth
        {
            get
            {
                return this._iconWidth;
            }

            set
            {
                this._iconWidth = value;
                MarkDirty("IconWidth");
            }
        }

        private double _actualIconWidth;

        // ActualIconWidth : double
        // Gets the actual width for the button icon.
        [Runtime::ClientName("actualIconWidth")]
        public double ActualIconWidth
        {
            get
            {
                return this._actualIconWidth;
            }

            set
            {
                this._actualIconWidth = value;
                MarkDirty("ActualIconWidth");
            }
        }

        private double _iconHeight;

        // IconHeight : double
        // Gets or sets the height of the icon.
        [Runtime::ClientName("iconHeight")]
        public double IconHeight
        {
            get
            {
                return this._iconHeight;
            }

            set
            {
                this._iconHeight = value;
                MarkDirty("IconHeight");
            }
        }

        private double _actualIconHeight;

        // ActualIconHeight : double
        // Gets the actual height for the button icon.
        [Runtime::ClientName("actualIconHeight")]
        public double ActualIconHeight
        {
            get
            {
                return this._actualIconHeight;
            }

            set
            {
                this._actualIconHeight = value;
                MarkDirty("ActualIconHeight");
            }
        }

        /// <summary>
        /// The metadata allows only Visible and Collapsed; no check is made here.
        /// </summary>
        private string _visibility;

        // Visibility : ExportedType:string:Visibility
        // Gets or sets the visibility of this action.
        [Runtime::ClientName("visibility")]
        public string Visibility
        {
            get
            {
                return this._visibility;
            }

            set
            {
                this._visibility = value;
                MarkDirty("Visibility");
            }
        }

        private bool _closeOnExecute;

        // CloseOnExecute : bool
        // Gets or sets whether the toolbar should close when the action is executed.
        [Runtime::ClientName("closeOnExecute")]
        public bool CloseOnExecute
        {
            get
            {
                return this._closeOnExecute;
            }

            set
            {
                this._closeOnExecute = value;
                MarkDirty("CloseOnExecute");
            }
        }

        /// <summary>
        /// The property comment says this may be absolute or a percentage, while
        /// ActualHighlightWidth is described as absolute; the two are independent fields here.
        /// </summary>
        private double _highlightWidth;

        // HighlightWidth : double
        // Gets or sets the width of the highlight absolute or as a percentage.
        [Runtime::ClientName("highlightWidth")]
        public double HighlightWidth
        {
            get
            {
                return this._highlightWidth;
            }

            set
            {
                this._highlightWidth = value;
                MarkDirty("HighlightWidth");
            }
        }

        private double _actualHighlightWidth;

        // ActualHighlightWidth : double
        // Gets the actual width (absolute) of the highlight to render.
        [Runtime::ClientName("actualHighlightWidth")]
        public double ActualHighlightWidth
        {
            get
            {
                return this._actualHighlightWidth;
            }

            set
            {
                this._actualHighlightWidth = value;
                MarkDirty("ActualHighlightWidth");
            }
        }

        private double _highlightRadius;

        // HighlightRadius : double
        // Gets or sets the radius of the highlight absolute or as a percentage.
        [Runtime::ClientName("highlightRadius")]
        public double HighlightRadius
        {
            get
            {
                return this._highlightRadius;
            }

            set
            {
                this._highlightRadius = value;
                MarkDirty("HighlightRadius");
            }
        }

        private double _actualHighlightRadius;

        // ActualHighlightRadius : double
        // Gets the actual radius of the highlight to render.
        [Runtime::ClientName("actualHighlightRadius")]
        public double ActualHighlightRadius
        {
            get
            {
                return this._actualHighlightRadius;
            }

            set
            {
                this._actualHighlightRadius = value;
                MarkDirty("ActualHighlightRadius");
            }
        }

        private string _highlightColor;

        // HighlightColor : Brush : HighlightColorTransform (SolidColorBrush)
        // Gets or sets the brush to use for the command highlight rendering.
        [Runtime::ClientName("highlightColor")]
        public string HighlightColor
        {
            get
            {
                return this._highlightColor;
            }

            set
            {
                this._highlightColor = value;
                MarkDirty("HighlightColor");
            }
        }

        private string _actualHighlightColor;

        // ActualHighlightColor : Brush (SolidColorBrush)
        // Gets the actual brush to use for command highlights.
        [Runtime::ClientName("actualHighlightColor")]
        public string ActualHighlightColor
        {
            get
            {
                return this._actualHighlightColor;
            }

            set
            {
                this._actualHighlightColor = value;
                MarkDirty("ActualHighlightColor");
            }
        }

        /// <summary>
        /// The backing field name omits the "Ref" suffix; the client name and the dirty key both
        /// use OnCommandRef.
        /// </summary>
        private string _onCommand;

        // OnCommandRef : EventRef
        // Fires when the tool action command is invoked.
        [Runtime::ClientName("onCommandRef")]
        [Runtime::NativeProperty]
        public string OnCommandRef
        {
            // Holds an event reference as a string; the metadata links it to the client event name
            // onCommand.
            get
            {
                return this._onCommand;
            }

            set
            {
                this._onCommand = value;
                MarkDirty("OnCommandRef");
            }
        }

        /// <summary>
        /// Links to the client event name performed through the "EventRef" metadata entry.
        /// </summary>
        private string _performed;

        // PerformedRef : EventRef
        // Fires when the tool action is performed.
        [Runtime::ClientName("performedRef")]
        [Runtime::NativeProperty]
        public string PerformedRef
        {
            get
            {
                return this._performed;
            }

            set
            {
                this._performed = value;
                MarkDirty("PerformedRef");
            }
        }

        /// <summary>
        /// Type name used as the registration key; subclasses override it so each description
        /// reports its own key, for example "ToolActionButton".
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "ToolAction";
            }
        }
    }
}
