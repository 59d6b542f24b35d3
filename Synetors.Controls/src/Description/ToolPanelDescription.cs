/*
 * Holds the settings of a ToolPanel as private fields behind public properties, each tagged with
 * the name the client side uses for it. Every setter, from Actions down to OnCommandRef, writes
 * its field first and then passes the C# property name to the inherited MarkDirty, so the base
 * Description is told of each assignment. Most colour, size and delay settings come as a plain
 * value and an Actual* value that are stored and marked apart, with no code linking them. No
 * setter checks, compares or converts its input, and the two callbacks are held only as JavaScript
 * function names in strings.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Description object that produce Javascript root elements of type ToolPanel .
    /// </summary>
    [DontHide, DontObfuscate]
    public class ToolPanelDescription : Description
    {
        #region Members

        // BEGIN MEMBERS
        private ToolActionDescription[] _actions;
        /// <summary>
        /// Backs ShowOnHover. This class's constructor assigns no field, so unless the property is
        /// set the flag reads as the bool default, false.
        /// </summary>
        private bool              _showOnHover;
        /// <summary>
        /// Backs ShowTooltipOnHover. It is a field of its own, so a panel can hold true here and
        /// false in _showOnHover, or the reverse.
        /// </summary>
        private bool              _showTooltipOnHover;
        /// <summary>
        /// Backs DropdownClickBuffer, an int that starts at 0. Unlike _dropdownDelay further down,
        /// it has no Actual* partner.
        /// </summary>
        private int               _dropdownClickBuffer;
        /// <summary>
        /// Backs StopPropagation. Like every bool field in this class, it starts false until the
        /// property is assigned.
        /// </summary>
        private bool              _stopPropagation;
        /// <summary>
        /// The cell, subtitle and group header fonts form three parallel sets of family, size,
        /// style and weight. In each set the size is a double starting at 0 and the other three are
        /// strings starting at null. None of the twelve has an Actual* partner.
        /// </summary>
        private string            _cellFontFamily;
        private double            _cellFontSize;
        private string            _cellFontStyle;
        private string            _cellFontWeight;
        private string            _subtitleFontFamily;
        private double            _subtitleFontSize;
        private string            _subtitleFontStyle;
        private string            _subtitleFontWeight;
        private string            _groupHeaderFontFamily;
        private double            _groupHeaderFontSize;
        private string            _groupHeaderFontStyle;
        private string            _groupHeaderFontWeight;
        /// <summary>
        /// Backs BaseTheme, a string that starts null. Nothing in this class reads it back to fill
        /// in any other field.
        /// </summary>
        private string            _baseTheme;
        /// <summary>
        /// From here, most settings come in pairs: a plain field and an _actual twin of the same
        /// type. Each field of a pair has its own property and its own dirty key, and neither is
        /// ever written by the other's setter.
        /// </summary>
        private string            _density;
        private string            _actualDensity;
        /// <summary>
        /// Colours are held as strings, so an unset colour reads as null rather than as any default
        /// colour value.
        /// </summary>
        private string            _backgroundColor;
        private string            _actualBackgroundColor;
        private string            _submenuBackgroundColor;
        private string            _actualSubmenuBackgroundColor;
        private string            _groupHeaderBackgroundColor;
        private string            _actualGroupHeaderBackgroundColor;
        private string            _separatorBackgroundColor;
        private string            _actualSeparatorBackgroundColor;
        private string            _groupHeaderSeparatorBackgroundColor;
        private string            _actualGroupHeaderSeparatorBackgroundColor;
        private string            _hoverBackgroundColor;
        private string            _actualHoverBackgroundColor;
        private string            _textColor;
        private string            _actualTextColor;
        /// <summary>
        /// Here the actual field is declared before its plain twin, as _actualAccentColor is
        /// further down. Field order has no effect on how either property behaves.
        /// </summary>
        private string            _actualSubtitleTextColor;
        private string            _subtitleTextColor;
        private string            _disabledTextColor;
        private string            _actualDisabledTextColor;
        private string            _groupHeaderTextColor;
        private string            _actualGroupHeaderTextColor;
        private string            _groupHeaderSubtitleTextColor;
        private string            _actualGroupHeaderSubtitleTextColor;
        private string            _toolTipTextColor;
        private string            _actualToolTipTextColor;
        private string            _toolTipBackgroundColor;
        private string            _actualToolTipBackgroundColor;
        /// <summary>
        /// Tooltip corner radius and elevation are doubles that start at 0, and each has an actual
        /// twin of the same type.
        /// </summary>
        private double            _toolTipCornerRadius;
        private double            _actualToolTipCornerRadius;
        private double            _toolTipElevation;
        private double            _actualToolTipElevation;
        private string            _iconFill;
        private string            _actualIconFill;
        private string            _iconStroke;
        private string            _actualIconStroke;
        /// <summary>
        /// The paddings are declared left, right, top, bottom for the vertical separator, then in
        /// the same order for the horizontal one. Every one is a double, so a fractional padding
        /// such as 1.5 is kept as given.
        /// </summary>
        private double            _separatorVerticalPaddingLeft;
        private double            _actualSeparatorVerticalPaddingLeft;
        private double            _separatorVerticalPaddingRight;
        private double            _actualSeparatorVerticalPaddingRight;
        private double            _separatorVerticalPaddingTop;
        private double            _actualSeparatorVerticalPaddingTop;
        private double            _separatorVerticalPaddingBottom;
        private double            _actualSeparatorVerticalPaddingBottom;
        private double            _separatorHorizontalPaddingLeft;
        private double            _actualSeparatorHorizontalPaddingLeft;
        private double            _separatorHorizontalPaddingRight;
        private double            _actualSeparatorHorizontalPaddingRight;
        private double            _separatorHorizontalPaddingTop;
        private double            _actualSeparatorHorizontalPaddingTop;
        private double            _separatorHorizontalPaddingBottom;
        private double            _actualSeparatorHorizontalPaddingBottom;
        /// <summary>
        /// Backs Orientation, a plain string that starts at null and has no Actual* twin.
        /// </summary>
        private string            _orientation;
        /// <summary>
        /// Both row heights are ints, while highlight width, radius and item spacing are doubles. A
        /// caller holding 24.5 needs an explicit cast before setting RowHeight or
        /// SubPanelRowHeight, and a C# cast truncates that to 24.
        /// </summary>
        private int               _rowHeight;
        private int               _subPanelRowHeight;
        /// <summary>
        /// Highlight width, radius and colour each keep a plain and an actual field. Width and
        /// radius start at 0, and colour starts at null.
        /// </summary>
        private double            _highlightWidth;
        private double            _actualHighlightWidth;
        private double            _highlightRadius;
        private double            _actualHighlightRadius;
        private string            _highlightColor;
        private string            _actualHighlightColor;
        /// <summary>
        /// _actualAccentColor is declared before _accentColor. The order changes nothing in either
        /// property.
        /// </summary>
        private string            _actualAccentColor;
        private string            _accentColor;
        private string            _menuArrowStroke;
        private string            _actualMenuArrowStroke;
        /// <summary>
        /// Four checkbox colour pairs follow: unchecked and checked background, then unchecked and
        /// checked border. Each field is a string that starts at null.
        /// </summary>
        private string            _uncheckedBackgroundColor;
        private string            _actualUncheckedBackgroundColor;
        private string            _checkedBackgroundColor;
        private string            _actualCheckedBackgroundColor;
        private string            _uncheckedBorderColor;
        private string            _actualUncheckedBorderColor;
        private string            _checkedBorderColor;
        private string            _actualCheckedBorderColor;
        /// <summary>
        /// The delay pair is int, unlike the double sizes around it, so neither field can hold a
        /// fraction. Both start at 0.
        /// </summary>
        private int               _dropdownDelay;
        private int               _actualDropdownDelay;
        /// <summary>
        /// The scrollbar style and the three checkbox-list scrollbar backgrounds have no actual
        /// twins. Each is a string that starts at null.
        /// </summary>
        private string            _scrollbarStyle;
        private string            _checkboxListScrollbarBackground;
        private string            _checkboxListScrollbarHoverBackground;
        private string            _checkboxListScrollbarActiveBackground;
        /// <summary>
        /// Backs ItemSpacing, a double that starts at 0 and has no actual twin.
        /// </summary>
        private double            _itemSpacing;
        /// <summary>
        /// Backs NestedActionMode, a string that starts at null.
        /// </summary>
        private string            _nestedActionMode;
        /// <summary>
        /// Backs ContentRefreshedRef. The field name lacks the Ref suffix that both the property
        /// name and the client name contentRefreshedRef carry.
        /// </summary>
        private string            _contentRefreshed;
        /// <summary>
        /// Backs OnCommandRef in the same way. Again, the suffix is missing only from the field
        /// name.
        /// </summary>
        private string            _onCommand;
        // END MEMBERS

        #endregion Members

        public virtual string Type { get { return "ToolPanel"; } }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolPanelDescription"/> class.
        /// </summary>
        public ToolPanelDescription() {}

        #endregion Constructor

        #region Properties

        // BEGIN PROPERTIES
        [ClientName("actions")]
        public ToolActionDescription[] Actions
        {
            // Returns null until Actions is assigned, because this class never creates an array of
            // its own. Code that indexes into the result should check for null first.
            get { return _actions; }
            // The array is kept by reference, so later changes to its elements or slots never mark
            // "Actions"; assign a new array to have the change recorded. Null is stored as given.
            set { _actions = value; MarkDirty("Actions"); }
        }

        /// <summary>
        /// In every ClientName here, the string is the property name with its first letter lowered,
        /// such as showOnHover for ShowOnHover. The attribute is written out on each property
        /// rather than derived, so a rename has to touch three strings: the property, the attribute
        /// and the MarkDirty literal.
        /// </summary>
        [ClientName("showOnHover")]
        public bool ShowOnHover
        {
            // Returns the flag as stored. Reading it has no side effect and calls no MarkDirty.
            get { return _showOnHover; }
            set
            {
                // There is no equality check, so assigning the current value still marks the
                // property as changed.
                _showOnHover = value;
                // Each setter stores the value first and then records the change under the C#
                // property name. The client name comes from the ClientName attribute, so the
                // string passed to MarkDirty must follow a property rename.
                MarkDirty("ShowOnHover");
            }
        }

        [ClientName("showTooltipOnHover")]
        public bool ShowTooltipOnHover
        {
            // Reads _showTooltipOnHover directly. When this is false, there is no fallback to
            // ShowOnHover.
            get { return _showTooltipOnHover; }
            set
            {
                // This is separate from ShowOnHover, and neither setter changes the other.
                _showTooltipOnHover = value;
                MarkDirty("ShowTooltipOnHover");
            }
        }

        [ClientName("dropdownClickBuffer")]
        public int DropdownClickBuffer
        {
            // Returns the stored int. It reads 0 unless the property has been assigned.
            get { return _dropdownClickBuffer; }
            set
            {
                // Any int is accepted, including zero and negative values, and there is no range
                // check.
                _dropdownClickBuffer = value;
                MarkDirty("DropdownClickBuffer");
            }
        }

        [ClientName("stopPropagation")]
        public bool StopPropagation
        {
            // Returns the stored flag with no other logic. Any effect on event handling happens
            // outside this class.
            get { return _stopPropagation; }
            set
            {
                // The flag is only stored and marked here. What it does is decided by the client.
                _stopPropagation = value;
                MarkDirty("StopPropagation");
            }
        }

        /// <summary>
        /// NativeProperty together with ClientName sits on all twelve font properties and on the
        /// two Ref callbacks at the end of the class, and on no other property.
        /// </summary>
        [NativeProperty]
        [ClientName("cellFontFamily")]
        public string CellFontFamily
        {
            get { return _cellFontFamily; }
            set
            {
                // This is one of the [NativeProperty] font settings. It still marks itself dirty
                // like the other properties.
                _cellFontFamily = value;
                MarkDirty("CellFontFamily");
            }
        }

        [NativeProperty]
        [ClientName("cellFontSize")]
        public double CellFontSize
        {
            // Returns the stored size. Until it is assigned this is 0.0, and the getter passes
            // that on rather than substituting a default size.
            get { return _cellFontSize; }
            set
            {
                // Font size is a double with no bounds, so NaN, zero or negative values are stored
                // and marked as they are.
                _cellFontSize = value;
                MarkDirty("CellFontSize");
            }
        }

        [NativeProperty]
        [ClientName("cellFontStyle")]
        public string CellFontStyle
        {
            get { return _cellFontStyle; }
            set
            {
                // Any string, including null or empty, is stored and marked the same way.
                _cellFontStyle = value;
                MarkDirty("CellFontStyle");
            }
        }

        [NativeProperty]
        [ClientName("cellFontWeight")]
        public string CellFontWeight
        {
            get { return _cellFontWeight; }
            set
            {
                // Weight is a string, so a value given as "700" or "bold" is held as text and not
                // parsed into a number.
                _cellFontWeight = value;
                MarkDirty("CellFontWeight");
            }
        }

        /// <summary>
        /// The subtitle font set mirrors the cell font set field for field, with its own four dirty
        /// keys. For example, setting CellFontSize to 14 leaves SubtitleFontSize at 0.
        /// </summary>
        [NativeProperty]
        [ClientName("subtitleFontFamily")]
        public string SubtitleFontFamily
        {
            get { return _subtitleFontFamily; }
            set
            {
                _subtitleFontFamily = value;
                MarkDirty("SubtitleFontFamily");
            }
        }

        [NativeProperty]
        [ClientName("subtitleFontSize")]
        public double SubtitleFontSize
        {
            get { return _subtitleFontSize; }
            set
            {
                // A size such as 12.5 is kept as a double exactly as given, with no rounding to
                // whole points.
                _subtitleFontSize = value;
                MarkDirty("SubtitleFontSize");
            }
        }

        [NativeProperty]
        [ClientName("subtitleFontStyle")]
        public string SubtitleFontStyle
        {
            get { return _subtitleFontStyle; }
            set
            {
                _subtitleFontStyle = value;
                MarkDirty("SubtitleFontStyle");
            }
        }

        [NativeProperty]
        [ClientName("subtitleFontWeight")]
        public string SubtitleFontWeight
        {
            get { return _subtitleFontWeight; }
            set
            {
                _subtitleFontWeight = value;
                MarkDirty("SubtitleFontWeight");
            }
        }

        /// <summary>
        /// The third font set is for group headers and is independent of the cell and subtitle
        /// sets. Setting GroupHeaderFontFamily leaves CellFontFamily unchanged.
        /// </summary>
        [NativeProperty]
        [ClientName("groupHeaderFontFamily")]
        public string GroupHeaderFontFamily
        {
            get { return _groupHeaderFontFamily; }
            set
            {
                _groupHeaderFontFamily = value;
                MarkDirty("GroupHeaderFontFamily");
            }
        }

        [NativeProperty]
        [ClientName("groupHeaderFontSize")]
        public double GroupHeaderFontSize
        {
            get { return _groupHeaderFontSize; }
            set
            {
                _groupHeaderFontSize = value;
                MarkDirty("GroupHeaderFontSize");
            }
        }

        [NativeProperty]
        [ClientName("groupHeaderFontStyle")]
        public string GroupHeaderFontStyle
        {
            get { return _groupHeaderFontStyle; }
            set
            {
                _groupHeaderFontStyle = value;
                MarkDirty("GroupHeaderFontStyle");
            }
        }

        [NativeProperty]
        [ClientName("groupHeaderFontWeight")]
        public string GroupHeaderFontWeight
        {
            get { return _groupHeaderFontWeight; }
            set
            {
                _groupHeaderFontWeight = value;
                MarkDirty("GroupHeaderFontWeight");
            }
        }

        [ClientName("baseTheme")]
        public string BaseTheme
        {
            // Returns the theme name as last assigned, or null if it was never set.
            get { return _baseTheme; }
            set
            {
                // The theme name is stored as text. No colours or Actual* values are derived from
                // it in this class.
                _baseTheme = value;
                MarkDirty("BaseTheme");
            }
        }

        [ClientName("density")]
        public string Density
        {
            // Returns only the stored Density. When Density is null, there is no fallback to
            // ActualDensity.
            get { return _density; }
            set
            {
                _density = value;
                // Setting Density leaves ActualDensity as it is. Each requested and "actual" pair
                // is stored and marked independently, and nothing in this class computes one from
                // the other.
                MarkDirty("Density");
            }
        }

        [ClientName("actualDensity")]
        public string ActualDensity
        {
            // Setting Density to "compact" on a new instance leaves this getter returning null.
            // Only a direct assignment to ActualDensity changes it.
            get { return _actualDensity; }
            set
            {
                // ActualDensity is written like any other input. Setting it here records a change
                // of its own and does not touch Density.
                _actualDensity = value;
                MarkDirty("ActualDensity");
            }
        }

        [ClientName("backgroundColor")]
        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                // Colours are free text, and no format is checked. A malformed value is recorded
                // exactly as given.
                _backgroundColor = value;
                MarkDirty("BackgroundColor");
            }
        }

        [ClientName("actualBackgroundColor")]
        public string ActualBackgroundColor
        {
            // Returns only what was last assigned to ActualBackgroundColor. With only
            // BackgroundColor set to "#fff", this still returns null.
            get { return _actualBackgroundColor; }
            set
            {
                // Each Actual* colour has its own dirty key, separate from the matching requested
                // colour. Setting only one of the pair records only that one.
                _actualBackgroundColor = value;
                MarkDirty("ActualBackgroundColor");
            }
        }

        [ClientName("submenuBackgroundColor")]
        public string SubmenuBackgroundColor
        {
            // The submenu background is a separate colour from BackgroundColor, with its own
            // actual twin directly below.
            get { return _submenuBackgroundColor; }
            set
            {
                _submenuBackgroundColor = value;
                MarkDirty("SubmenuBackgroundColor");
            }
        }

        [ClientName("actualSubmenuBackgroundColor")]
        public string ActualSubmenuBackgroundColor
        {
            get { return _actualSubmenuBackgroundColor; }
            set
            {
                _actualSubmenuBackgroundColor = value;
                MarkDirty("ActualSubmenuBackgroundColor");
            }
        }

        [ClientName("groupHeaderBackgroundColor")]
        public string GroupHeaderBackgroundColor
        {
            // This is the group header background pair. Like the other colour pairs, it is null
            // until set.
            get { return _groupHeaderBackgroundColor; }
            set
            {
                _groupHeaderBackgroundColor = value;
                MarkDirty("GroupHeaderBackgroundColor");
            }
        }

        [ClientName("actualGroupHeaderBackgroundColor")]
        public string ActualGroupHeaderBackgroundColor
        {
            get { return _actualGroupHeaderBackgroundColor; }
            set
            {
                _actualGroupHeaderBackgroundColor = value;
                MarkDirty("ActualGroupHeaderBackgroundColor");
            }
        }

        [ClientName("separatorBackgroundColor")]
        public string SeparatorBackgroundColor
        {
            // Separator and group header separator colours are two distinct pairs. Setting
            // SeparatorBackgroundColor does not change GroupHeaderSeparatorBackgroundColor.
            get { return _separatorBackgroundColor; }
            set
            {
                _separatorBackgroundColor = value;
                MarkDirty("SeparatorBackgroundColor");
            }
        }

        [ClientName("actualSeparatorBackgroundColor")]
        public string ActualSeparatorBackgroundColor
        {
            get { return _actualSeparatorBackgroundColor; }
            set
            {
                _actualSeparatorBackgroundColor = value;
                MarkDirty("ActualSeparatorBackgroundColor");
            }
        }

        [ClientName("groupHeaderSeparatorBackgroundColor")]
        public string GroupHeaderSeparatorBackgroundColor
        {
            get { return _groupHeaderSeparatorBackgroundColor; }
            set
            {
                _groupHeaderSeparatorBackgroundColor = value;
                MarkDirty("GroupHeaderSeparatorBackgroundColor");
            }
        }

        [ClientName("actualGroupHeaderSeparatorBackgroundColor")]
        public string ActualGroupHeaderSeparatorBackgroundColor
        {
            get { return _actualGroupHeaderSeparatorBackgroundColor; }
            set
            {
                _actualGroupHeaderSeparatorBackgroundColor = value;
                MarkDirty("ActualGroupHeaderSeparatorBackgroundColor");
            }
        }

        [ClientName("hoverBackgroundColor")]
        public string HoverBackgroundColor
        {
            get { return _hoverBackgroundColor; }
            set
            {
                // The hover colour is independent of HighlightColor and
                // ActualHoverBackgroundColor.
                _hoverBackgroundColor = value;
                MarkDirty("HoverBackgroundColor");
            }
        }

        [ClientName("actualHoverBackgroundColor")]
        public string ActualHoverBackgroundColor
        {
            get { return _actualHoverBackgroundColor; }
            set
            {
                _actualHoverBackgroundColor = value;
                MarkDirty("ActualHoverBackgroundColor");
            }
        }

        [ClientName("textColor")]
        public string TextColor
        {
            // Returns the stored text colour. This class never substitutes ActualTextColor or
            // DisabledTextColor when it is null.
            get { return _textColor; }
            set
            {
                _textColor = value;
                MarkDirty("TextColor");
            }
        }

        [ClientName("actualTextColor")]
        public string ActualTextColor
        {
            get { return _actualTextColor; }
            set
            {
                _actualTextColor = value;
                MarkDirty("ActualTextColor");
            }
        }

        [ClientName("actualSubtitleTextColor")]
        public string ActualSubtitleTextColor
        {
            // Returns null until assigned, even when SubtitleTextColor already holds a value.
            get { return _actualSubtitleTextColor; }
            set
            {
                _actualSubtitleTextColor = value;
                MarkDirty("ActualSubtitleTextColor");
            }
        }

        [ClientName("subtitleTextColor")]
        public string SubtitleTextColor
        {
            get { return _subtitleTextColor; }
            set
            {
                // Setting SubtitleTextColor does not mark ActualSubtitleTextColor, even though the
                // two fields sit next to each other.
                _subtitleTextColor = value;
                MarkDirty("SubtitleTextColor");
            }
        }

        [ClientName("disabledTextColor")]
        public string DisabledTextColor
        {
            // Nothing here switches between TextColor and DisabledTextColor. Both are simply held,
            // each with its own actual twin.
            get { return _disabledTextColor; }
            set
            {
                _disabledTextColor = value;
                MarkDirty("DisabledTextColor");
            }
        }

        [ClientName("actualDisabledTextColor")]
        public string ActualDisabledTextColor
        {
            get { return _actualDisabledTextColor; }
            set
            {
                _actualDisabledTextColor = value;
                MarkDirty("ActualDisabledTextColor");
            }
        }

        [ClientName("groupHeaderTextColor")]
        public string GroupHeaderTextColor
        {
            // The group header text colour pair is separate from TextColor. Setting one never
            // writes the other.
            get { return _groupHeaderTextColor; }
            set
            {
                _groupHeaderTextColor = value;
                MarkDirty("GroupHeaderTextColor");
            }
        }

        [ClientName("actualGroupHeaderTextColor")]
        public string ActualGroupHeaderTextColor
        {
            get { return _actualGroupHeaderTextColor; }
            set
            {
                _actualGroupHeaderTextColor = value;
                MarkDirty("ActualGroupHeaderTextColor");
            }
        }

        [ClientName("groupHeaderSubtitleTextColor")]
        public string GroupHeaderSubtitleTextColor
        {
            get { return _groupHeaderSubtitleTextColor; }
            set
            {
                // The group header subtitle colour is independent of SubtitleTextColor.
                _groupHeaderSubtitleTextColor = value;
                MarkDirty("GroupHeaderSubtitleTextColor");
            }
        }

        [ClientName("actualGroupHeaderSubtitleTextColor")]
        public string ActualGroupHeaderSubtitleTextColor
        {
            get { return _actualGroupHeaderSubtitleTextColor; }
            set
            {
                _actualGroupHeaderSubtitleTextColor = value;
                MarkDirty("ActualGroupHeaderSubtitleTextColor");
            }
        }

        [ClientName("toolTipTextColor")]
        public string ToolTipTextColor
        {
            // Tooltip text colour, background colour, corner radius and elevation make four pairs.
            // All of them are independent of the panel's own TextColor and BackgroundColor.
            get { return _toolTipTextColor; }
            set
            {
                _toolTipTextColor = value;
                MarkDirty("ToolTipTextColor");
            }
        }

        [ClientName("actualToolTipTextColor")]
        public string ActualToolTipTextColor
        {
            get { return _actualToolTipTextColor; }
            set
            {
                _actualToolTipTextColor = value;
                MarkDirty("ActualToolTipTextColor");
            }
        }

        [ClientName("toolTipBackgroundColor")]
        public string ToolTipBackgroundColor
        {
            get { return _toolTipBackgroundColor; }
            set
            {
                _toolTipBackgroundColor = value;
                MarkDirty("ToolTipBackgroundColor");
            }
        }

        [ClientName("actualToolTipBackgroundColor")]
        public string ActualToolTipBackgroundColor
        {
            get { return _actualToolTipBackgroundColor; }
            set
            {
                _actualToolTipBackgroundColor = value;
                MarkDirty("ActualToolTipBackgroundColor");
            }
        }

        [ClientName("toolTipCornerRadius")]
        public double ToolTipCornerRadius
        {
            // Returns 0 until set. Because a double cannot be null, the getter gives the same 0
            // for an unset radius and for one set to 0.
            get { return _toolTipCornerRadius; }
            set
            {
                // No clamping is done here, so a negative radius is stored unchanged.
                _toolTipCornerRadius = value;
                MarkDirty("ToolTipCornerRadius");
            }
        }

        [ClientName("actualToolTipCornerRadius")]
        public double ActualToolTipCornerRadius
        {
            get { return _actualToolTipCornerRadius; }
            set
            {
                _actualToolTipCornerRadius = value;
                MarkDirty("ActualToolTipCornerRadius");
            }
        }

        [ClientName("toolTipElevation")]
        public double ToolTipElevation
        {
            get { return _toolTipElevation; }
            set
            {
                // Elevation is a double with no bounds. Its actual value is kept in a separate
                // field.
                _toolTipElevation = value;
                MarkDirty("ToolTipElevation");
            }
        }

        [ClientName("actualToolTipElevation")]
        public double ActualToolTipElevation
        {
            // Returns the actual elevation alone. It stays 0 when only ToolTipElevation is set,
            // for example to 4.
            get { return _actualToolTipElevation; }
            set
            {
                _actualToolTipElevation = value;
                MarkDirty("ActualToolTipElevation");
            }
        }

        [ClientName("iconFill")]
        public string IconFill
        {
            get { return _iconFill; }
            set
            {
                // Icon fill and stroke are each paired with an actual value. All four are set and
                // marked on their own.
                _iconFill = value;
                MarkDirty("IconFill");
            }
        }

        [ClientName("actualIconFill")]
        public string ActualIconFill
        {
            get { return _actualIconFill; }
            set
            {
                _actualIconFill = value;
                MarkDirty("ActualIconFill");
            }
        }

        [ClientName("iconStroke")]
        public string IconStroke
        {
            get { return _iconStroke; }
            set
            {
                _iconStroke = value;
                MarkDirty("IconStroke");
            }
        }

        [ClientName("actualIconStroke")]
        public string ActualIconStroke
        {
            get { return _actualIconStroke; }
            set
            {
                _actualIconStroke = value;
                MarkDirty("ActualIconStroke");
            }
        }

        [ClientName("separatorVerticalPaddingLeft")]
        public double SeparatorVerticalPaddingLeft
        {
            // Returns the stored padding. After SeparatorVerticalPaddingLeft is set to 8, this
            // returns 8 while ActualSeparatorVerticalPaddingLeft still returns 0.
            get { return _separatorVerticalPaddingLeft; }
            set
            {
                // Vertical and horizontal separators each keep four paddings plus four actual
                // paddings. All sixteen are independent fields with independent dirty keys.
                _separatorVerticalPaddingLeft = value;
                MarkDirty("SeparatorVerticalPaddingLeft");
            }
        }

        [ClientName("actualSeparatorVerticalPaddingLeft")]
        public double ActualSeparatorVerticalPaddingLeft
        {
            get { return _actualSeparatorVerticalPaddingLeft; }
            set
            {
                _actualSeparatorVerticalPaddingLeft = value;
                MarkDirty("ActualSeparatorVerticalPaddingLeft");
            }
        }

        [ClientName("separatorVerticalPaddingRight")]
        public double SeparatorVerticalPaddingRight
        {
            // Right padding is independent of left padding. Setting both sides to the same value
            // takes two assignments and produces two dirty keys.
            get { return _separatorVerticalPaddingRight; }
            set
            {
                _separatorVerticalPaddingRight = value;
                MarkDirty("SeparatorVerticalPaddingRight");
            }
        }

        [ClientName("actualSeparatorVerticalPaddingRight")]
        public double ActualSeparatorVerticalPaddingRight
        {
            get { return _actualSeparatorVerticalPaddingRight; }
            set
            {
                _actualSeparatorVerticalPaddingRight = value;
                MarkDirty("ActualSeparatorVerticalPaddingRight");
            }
        }

        [ClientName("separatorVerticalPaddingTop")]
        public double SeparatorVerticalPaddingTop
        {
            // The top and bottom paddings of the vertical separator are stored apart from its left
            // and right paddings.
            get { return _separatorVerticalPaddingTop; }
            set
            {
                _separatorVerticalPaddingTop = value;
                MarkDirty("SeparatorVerticalPaddingTop");
            }
        }

        [ClientName("actualSeparatorVerticalPaddingTop")]
        public double ActualSeparatorVerticalPaddingTop
        {
            get { return _actualSeparatorVerticalPaddingTop; }
            set
            {
                _actualSeparatorVerticalPaddingTop = value;
                MarkDirty("ActualSeparatorVerticalPaddingTop");
            }
        }

        [ClientName("separatorVerticalPaddingBottom")]
        public double SeparatorVerticalPaddingBottom
        {
            get { return _separatorVerticalPaddingBottom; }
            set
            {
                _separatorVerticalPaddingBottom = value;
                MarkDirty("SeparatorVerticalPaddingBottom");
            }
        }

        [ClientName("actualSeparatorVerticalPaddingBottom")]
        public double ActualSeparatorVerticalPaddingBottom
        {
            get { return _actualSeparatorVerticalPaddingBottom; }
            set
            {
                _actualSeparatorVerticalPaddingBottom = value;
                MarkDirty("ActualSeparatorVerticalPaddingBottom");
            }
        }

        [ClientName("separatorHorizontalPaddingLeft")]
        public double SeparatorHorizontalPaddingLeft
        {
            get { return _separatorHorizontalPaddingLeft; }
            set
            {
                // Changing a horizontal padding does not change the vertical padding on the same
                // side, and the reverse is also true.
                _separatorHorizontalPaddingLeft = value;
                MarkDirty("SeparatorHorizontalPaddingLeft");
            }
        }

        [ClientName("actualSeparatorHorizontalPaddingLeft")]
        public double ActualSeparatorHorizontalPaddingLeft
        {
            get { return _actualSeparatorHorizontalPaddingLeft; }
            set
            {
                _actualSeparatorHorizontalPaddingLeft = value;
                MarkDirty("ActualSeparatorHorizontalPaddingLeft");
            }
        }

        [ClientName("separatorHorizontalPaddingRight")]
        public double SeparatorHorizontalPaddingRight
        {
            get { return _separatorHorizontalPaddingRight; }
            set
            {
                _separatorHorizontalPaddingRight = value;
                MarkDirty("SeparatorHorizontalPaddingRight");
            }
        }

        [ClientName("actualSeparatorHorizontalPaddingRight")]
        public double ActualSeparatorHorizontalPaddingRight
        {
            get { return _actualSeparatorHorizontalPaddingRight; }
            set
            {
                _actualSeparatorHorizontalPaddingRight = value;
                MarkDirty("ActualSeparatorHorizontalPaddingRight");
            }
        }

        [ClientName("separatorHorizontalPaddingTop")]
        public double SeparatorHorizontalPaddingTop
        {
            get { return _separatorHorizontalPaddingTop; }
            set
            {
                _separatorHorizontalPaddingTop = value;
                MarkDirty("SeparatorHorizontalPaddingTop");
            }
        }

        [ClientName("actualSeparatorHorizontalPaddingTop")]
        public double ActualSeparatorHorizontalPaddingTop
        {
            get { return _actualSeparatorHorizontalPaddingTop; }
            set
            {
                _actualSeparatorHorizontalPaddingTop = value;
                MarkDirty("ActualSeparatorHorizontalPaddingTop");
            }
        }

        [ClientName("separatorHorizontalPaddingBottom")]
        public double SeparatorHorizontalPaddingBottom
        {
            // This is the last of the padding pairs. Its getter, like the others, returns only its
            // own field.
            get { return _separatorHorizontalPaddingBottom; }
            set
            {
                _separatorHorizontalPaddingBottom = value;
                MarkDirty("SeparatorHorizontalPaddingBottom");
            }
        }

        [ClientName("actualSeparatorHorizontalPaddingBottom")]
        public double ActualSeparatorHorizontalPaddingBottom
        {
            get { return _actualSeparatorHorizontalPaddingBottom; }
            set
            {
                _actualSeparatorHorizontalPaddingBottom = value;
                MarkDirty("ActualSeparatorHorizontalPaddingBottom");
            }
        }

        [ClientName("orientation")]
        public string Orientation
        {
            // Returns whatever text was assigned. A value such as "sideways" reads back unchanged.
            get { return _orientation; }
            set
            {
                // Orientation is free text. An unknown value is still stored and marked dirty.
                _orientation = value;
                MarkDirty("Orientation");
            }
        }

        [ClientName("rowHeight")]
        public int RowHeight
        {
            // Returns 0 until set. The getter cannot tell an unset row height from one set to 0.
            get { return _rowHeight; }
            set
            {
                // Any int is accepted, so zero or a negative row height is recorded without error.
                _rowHeight = value;
                MarkDirty("RowHeight");
            }
        }

        [ClientName("subPanelRowHeight")]
        public int SubPanelRowHeight
        {
            // Returns only the sub-panel height. When this is 0, there is no fallback to
            // RowHeight.
            get { return _subPanelRowHeight; }
            set
            {
                // This is separate from RowHeight. Setting one never changes the other.
                _subPanelRowHeight = value;
                MarkDirty("SubPanelRowHeight");
            }
        }

        [ClientName("highlightWidth")]
        public double HighlightWidth
        {
            // Width is a double, so a value like 1.5 is kept without rounding.
            get { return _highlightWidth; }
            set
            {
                _highlightWidth = value;
                MarkDirty("HighlightWidth");
            }
        }

        [ClientName("actualHighlightWidth")]
        public double ActualHighlightWidth
        {
            get { return _actualHighlightWidth; }
            set
            {
                // Assigning the actual width marks only ActualHighlightWidth.
                _actualHighlightWidth = value;
                MarkDirty("ActualHighlightWidth");
            }
        }

        [ClientName("highlightRadius")]
        public double HighlightRadius
        {
            // Returns the stored radius. It still reads 0 if only HighlightWidth or HighlightColor
            // was set.
            get { return _highlightRadius; }
            set
            {
                _highlightRadius = value;
                MarkDirty("HighlightRadius");
            }
        }

        [ClientName("actualHighlightRadius")]
        public double ActualHighlightRadius
        {
            get { return _actualHighlightRadius; }
            set
            {
                _actualHighlightRadius = value;
                MarkDirty("ActualHighlightRadius");
            }
        }

        [ClientName("highlightColor")]
        public string HighlightColor
        {
            get { return _highlightColor; }
            set
            {
                // The highlight colour, width and radius are each marked separately. Setting one
                // leaves the others unmarked.
                _highlightColor = value;
                MarkDirty("HighlightColor");
            }
        }

        [ClientName("actualHighlightColor")]
        public string ActualHighlightColor
        {
            get { return _actualHighlightColor; }
            set
            {
                _actualHighlightColor = value;
                MarkDirty("ActualHighlightColor");
            }
        }

        [ClientName("actualAccentColor")]
        public string ActualAccentColor
        {
            get { return _actualAccentColor; }
            set
            {
                // ActualAccentColor and AccentColor are independent. Setting AccentColor does not
                // mark ActualAccentColor.
                _actualAccentColor = value;
                MarkDirty("ActualAccentColor");
            }
        }

        [ClientName("accentColor")]
        public string AccentColor
        {
            // Returns only AccentColor. ActualAccentColor has to be read through its own property.
            get { return _accentColor; }
            set
            {
                _accentColor = value;
                MarkDirty("AccentColor");
            }
        }

        [ClientName("menuArrowStroke")]
        public string MenuArrowStroke
        {
            get { return _menuArrowStroke; }
            set
            {
                // The menu arrow stroke is independent of IconStroke.
                _menuArrowStroke = value;
                MarkDirty("MenuArrowStroke");
            }
        }

        [ClientName("actualMenuArrowStroke")]
        public string ActualMenuArrowStroke
        {
            // The actual arrow stroke is read and written apart from MenuArrowStroke and from both
            // icon stroke fields.
            get { return _actualMenuArrowStroke; }
            set
            {
                _actualMenuArrowStroke = value;
                MarkDirty("ActualMenuArrowStroke");
            }
        }

        [ClientName("uncheckedBackgroundColor")]
        public string UncheckedBackgroundColor
        {
            get { return _uncheckedBackgroundColor; }
            set
            {
                // The checked and unchecked backgrounds and borders form four independent pairs,
                // each with its own actual value.
                _uncheckedBackgroundColor = value;
                MarkDirty("UncheckedBackgroundColor");
            }
        }

        [ClientName("actualUncheckedBackgroundColor")]
        public string ActualUncheckedBackgroundColor
        {
            // Returns null until assigned, whatever UncheckedBackgroundColor holds.
            get { return _actualUncheckedBackgroundColor; }
            set
            {
                _actualUncheckedBackgroundColor = value;
                MarkDirty("ActualUncheckedBackgroundColor");
            }
        }

        [ClientName("checkedBackgroundColor")]
        public string CheckedBackgroundColor
        {
            get { return _checkedBackgroundColor; }
            set
            {
                _checkedBackgroundColor = value;
                MarkDirty("CheckedBackgroundColor");
            }
        }

        [ClientName("actualCheckedBackgroundColor")]
        public string ActualCheckedBackgroundColor
        {
            get { return _actualCheckedBackgroundColor; }
            set
            {
                _actualCheckedBackgroundColor = value;
                MarkDirty("ActualCheckedBackgroundColor");
            }
        }

        [ClientName("uncheckedBorderColor")]
        public string UncheckedBorderColor
        {
            // Border colours are separate from background colours. Setting CheckedBackgroundColor
            // leaves CheckedBorderColor as it was.
            get { return _uncheckedBorderColor; }
            set
            {
                _uncheckedBorderColor = value;
                MarkDirty("UncheckedBorderColor");
            }
        }

        [ClientName("actualUncheckedBorderColor")]
        public string ActualUncheckedBorderColor
        {
            get { return _actualUncheckedBorderColor; }
            set
            {
                _actualUncheckedBorderColor = value;
                MarkDirty("ActualUncheckedBorderColor");
            }
        }

        [ClientName("checkedBorderColor")]
        public string CheckedBorderColor
        {
            get { return _checkedBorderColor; }
            set
            {
                _checkedBorderColor = value;
                MarkDirty("CheckedBorderColor");
            }
        }

        [ClientName("actualCheckedBorderColor")]
        public string ActualCheckedBorderColor
        {
            get { return _actualCheckedBorderColor; }
            set
            {
                _actualCheckedBorderColor = value;
                MarkDirty("ActualCheckedBorderColor");
            }
        }

        [ClientName("dropdownDelay")]
        public int DropdownDelay
        {
            // Returns the stored delay. A negative value such as -1 reads back as -1.
            get { return _dropdownDelay; }
            set
            {
                // This is an int with no unit conversion or range check. ActualDropdownDelay stays
                // unchanged when this is set.
                _dropdownDelay = value;
                MarkDirty("DropdownDelay");
            }
        }

        [ClientName("actualDropdownDelay")]
        public int ActualDropdownDelay
        {
            // Reads 0 until it is set directly, even after DropdownDelay is assigned 200.
            get { return _actualDropdownDelay; }
            set
            {
                // This records its own change even when it equals DropdownDelay.
                _actualDropdownDelay = value;
                MarkDirty("ActualDropdownDelay");
            }
        }

        [ClientName("scrollbarStyle")]
        public string ScrollbarStyle
        {
            // Returns the style text as assigned, or null. The getter does not derive it from any
            // of the scrollbar colours.
            get { return _scrollbarStyle; }
            set
            {
                // Scrollbar style and the three checkbox-list scrollbar colours are stored
                // separately. Changing the style does not clear or reset those colours.
                _scrollbarStyle = value;
                MarkDirty("ScrollbarStyle");
            }
        }

        [ClientName("checkboxListScrollbarBackground")]
        public string CheckboxListScrollbarBackground
        {
            get { return _checkboxListScrollbarBackground; }
            set
            {
                // Setting the normal background does not fill in the hover or active backgrounds.
                _checkboxListScrollbarBackground = value;
                MarkDirty("CheckboxListScrollbarBackground");
            }
        }

        [ClientName("checkboxListScrollbarHoverBackground")]
        public string CheckboxListScrollbarHoverBackground
        {
            // The hover and active backgrounds are each null until set on their own. Neither takes
            // the normal background as a fallback.
            get { return _checkboxListScrollbarHoverBackground; }
            set
            {
                _checkboxListScrollbarHoverBackground = value;
                MarkDirty("CheckboxListScrollbarHoverBackground");
            }
        }

        [ClientName("checkboxListScrollbarActiveBackground")]
        public string CheckboxListScrollbarActiveBackground
        {
            get { return _checkboxListScrollbarActiveBackground; }
            set
            {
                _checkboxListScrollbarActiveBackground = value;
                MarkDirty("CheckboxListScrollbarActiveBackground");
            }
        }

        [ClientName("itemSpacing")]
        public double ItemSpacing
        {
            // Returns 0 until set. The getter does not derive spacing from RowHeight or from any
            // padding.
            get { return _itemSpacing; }
            set
            {
                // This is a double with no bounds, so negative spacing is accepted.
                _itemSpacing = value;
                MarkDirty("ItemSpacing");
            }
        }

        [ClientName("nestedActionMode")]
        public string NestedActionMode
        {
            // Returns the mode text as given. This class keeps no list of accepted values.
            get { return _nestedActionMode; }
            set
            {
                // Mode text is passed through unchecked.
                _nestedActionMode = value;
                MarkDirty("NestedActionMode");
            }
        }

        /// <summary>
        /// Gets or sets the JS function name represented by an Object of type ContentRefreshedDescription that defines the callback to be executed whenever the ToolPanel content is refreshed
        /// </summary>
        [NativeProperty]
        [ClientName("contentRefreshedRef")]
        public string ContentRefreshedRef
        {
            // Returns the function name as last assigned, or null if none was given.
            get { return _contentRefreshed; }
            set
            {
                // The backing field is named _contentRefreshed while the property and its dirty
                // key are ContentRefreshedRef; the key must stay equal to the property name, not
                // the field name.
                _contentRefreshed = value;
                // The value is a JavaScript function name, not a delegate. Nothing here checks
                // that the function exists, and null or empty is stored unchanged.
                MarkDirty("ContentRefreshedRef");
            }
        }

        /// <summary>
        /// Gets or sets the JS function name represented by an Object of type OnCommandDescription that defines the callback to be executed whenever an action button is clicked or keyboard shortcut is invoked
        /// </summary>
        [NativeProperty]
        [ClientName("onCommandRef")]
        public string OnCommandRef
        {
            // Returns the stored callback name. This class only holds the name and invokes
            // nothing.
            get { return _onCommand; }
            set
            {
                // The backing field is _onCommand, but the recorded change name is OnCommandRef,
                // matching the property.
                _onCommand = value;
                // The value names a JavaScript callback for action clicks and keyboard shortcuts.
                // It is passed on as text, with no lookup or validation here.
                MarkDirty("OnCommandRef");
            }
        }
        // END PROPERTIES

        #endregion Properties
    }
}
