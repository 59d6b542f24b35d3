/*
 * Holds the settable state of a tool action info entry: command wiring, padding, title text, icon
 * geometry and colours, row and item heights, state flags, density, and nested child actions and
 * context bindings. The label, number-input and icon-button info descriptions extend it. Type is
 * virtual so each of them reports its own name. Every property follows one pattern: a backing
 * field with a zero, false or null default, a getter that returns it, and a setter that stores the
 * new value and then calls MarkDirty with the property's C# name.
 */
namespace Synetors.Controls.Description
{
    using System;
	using System.Runtime.CompilerServices;


    [DontHideAttribute]
    [DontObfuscateAttribute]
	
    public class ToolActionInfoDescription : Description
    {
        [DontObfuscateAttribute]
        private static Boolean __marshalByValue = true;
        /// <summary>
        /// Matches the Type text; each derived info class declares its own private copy holding its
        /// own name.
        /// </summary>
        [DontObfuscateAttribute]
        private static String __marshalByValueAlias = "ToolActionInfo";
        /// <summary>
        /// Identifiers of the parent entry and of the command to run; null until assigned.
        /// </summary>
        private String _parentId= null;
        private String _commandId= null;
        /// <summary>
        /// CommandArgument is typed in metadata as a plain string, while CommandArgumentValueRef is
        /// typed as a data reference.
        /// </summary>
        private String _commandArgument= null;
        private String _commandArgumentValueRef= null;
        /// <summary>
        /// The four paddings default to 0.0 and are independent; setting one marks only that side
        /// dirty.
        /// </summary>
        private Double _paddingLeft = 0.0;
        private Double _paddingRight = 0.0;
        private Double _paddingBottom = 0.0;
        private Double _paddingTop = 0.0;
        private String _title= null;
        private String _subtitle= null;
        private String _iconName= null;
        private String _iconCollectionName= null;
        /// <summary>
        /// Icon view box origin and size, plus the drawn icon size, are all doubles starting at
        /// 0.0. A view box therefore stays zero-sized until its width and height are set.
        /// </summary>
        private Double _iconViewBoxLeft = 0.0;
        private Double _iconViewBoxTop = 0.0;
        private Double _iconViewBoxWidth = 0.0;
        private Double _iconViewBoxHeight = 0.0;
        private Double _iconWidth = 0.0;
        private Double _iconHeight = 0.0;
        /// <summary>
        /// Fill and stroke are strings here, and the metadata types them as String too; stroke
        /// width is a double.
        /// </summary>
        private String _iconFill= null;
        private String _iconStroke= null;
        private Double _iconStrokeWidth = 0.0;
        /// <summary>
        /// Integer row height, unlike Height below, which is a double; the metadata types them
        /// Number:int and Number:double.
        /// </summary>
        private Int32 _subPanelRowHeight = 0;
        private Double _height = 0.0;
        /// <summary>
        /// State flags default to false, so a new entry starts enabled, not highlighted, and not
        /// closing on execute.
        /// </summary>
        private Boolean _isDisabled = false;
        private Boolean _isHighlighted = false;
        private String _textColor= null;
        private String _disabledTextColor= null;
        private Boolean _closeOnExecute = false;
        /// <summary>
        /// Density is a free string. The setter accepts any value, while the metadata lists Auto,
        /// Comfortable, Cosy, Compact and Minimal as its names.
        /// </summary>
        private String _density= null;
        /// <summary>
        /// Child actions of this same type, so entries can nest; null, not empty, until assigned.
        /// </summary>
        private ToolActionInfoDescription[] _actions= null;
        private ToolContextBindingInfoDescription[] _contextBindings= null;
        /// <summary>
        /// Overridden by each derived info description to return the name its metadata class
        /// registers under.
        /// </summary>
        public virtual String Type
        { 
            get
            {
                return "ToolActionInfo";
            }
        }

        /// <summary>
        /// Leaves every field at its default; values arrive only through the setters.
        /// </summary>
        public ToolActionInfoDescription() { }

        [ClientNameAttribute("parentId")]
        public String ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                // Stores first, then calls MarkDirty with the C# property name, which matches the
                // ParentId metadata key rather than the client name parentId.
                _parentId = value;
                MarkDirty("ParentId");
            }
        }
        [ClientNameAttribute("commandId")]
        public String CommandId
        {
            get
            {
                return _commandId;
            }
            set
            {
                _commandId = value;
                MarkDirty("CommandId");
            }
        }
        [ClientNameAttribute("commandArgument")]
        public String CommandArgument
        {
            get
            {
                return _commandArgument;
            }
            set
            {
                _commandArgument = value;
                MarkDirty("CommandArgument");
            }
        }
        [ClientNameAttribute("commandArgumentValueRef")]
        public String CommandArgumentValueRef
        {
            get
            {
                return _commandArgumentValueRef;
            }
            set
            {
                // The reference string is stored as given; nothing here resolves or checks it.
                _commandArgumentValueRef = value;
                MarkDirty("CommandArgumentValueRef");
            }
        }
        [ClientNameAttribute("paddingLeft")]
        public Double PaddingLeft
        {
            get
            {
                return _paddingLeft;
            }
            set
            {
                _paddingLeft = value;
                MarkDirty("PaddingLeft");
            }
        }
        [ClientNameAttribute("paddingRight")]
        public Double PaddingRight
        {
            get
            {
                return _paddingRight;
            }
            set
            {
                _paddingRight = value;
                MarkDirty("PaddingRight");
            }
        }
        [ClientNameAttribute("paddingBottom")]
        public Double PaddingBottom
        {
            get
            {
                return _paddingBottom;
            }
            set
            {
                _paddingBottom = value;
                MarkDirty("PaddingBottom");
            }
        }
        [ClientNameAttribute("paddingTop")]
        public Double PaddingTop
        {
            get
            {
                return _paddingTop;
            }
            set
            {
                _paddingTop = value;
                MarkDirty("PaddingTop");
            }
        }
        [ClientNameAttribute("title")]
        public String Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                MarkDirty("Title");
            }
        }
        [ClientNameAttribute("subtitle")]
        public String Subtitle
        {
            get
            {
                return _subtitle;
            }
            set
            {
                _subtitle = value;
                MarkDirty("Subtitle");
            }
        }
        [ClientNameAttribute("iconName")]
        public String IconName
        {
            get
            {
                return _iconName;
            }
            set
            {
                // Icon name and collection name are stored independently; nothing here checks one
                // against the other.
                _iconName = value;
                MarkDirty("IconName");
            }
        }
        [ClientNameAttribute("iconCollectionName")]
        public String IconCollectionName
        {
            get
            {
                return _iconCollectionName;
            }
            set
            {
                _iconCollectionName = value;
                MarkDirty("IconCollectionName");
            }
        }
        [ClientNameAttribute("iconViewBoxLeft")]
        public Double IconViewBoxLeft
        {
            get
            {
                return _iconViewBoxLeft;
            }
            set
            {
                _iconViewBoxLeft = value;
                MarkDirty("IconViewBoxLeft");
            }
        }
        [ClientNameAttribute("iconViewBoxTop")]
        public Double IconViewBoxTop
        {
            get
            {
                return _iconViewBoxTop;
            }
            set
            {
                _iconViewBoxTop = value;
                MarkDirty("IconViewBoxTop");
            }
        }
        [ClientNameAttribute("iconViewBoxWidth")]
        public Double IconViewBoxWidth
        {
            get
            {
                return _iconViewBoxWidth;
            }
            set
            {
                // Nothing requires a positive width; zero or a negative value is stored and marked
                // dirty like any other.
                _iconViewBoxWidth = value;
                MarkDirty("IconViewBoxWidth");
            }
        }
        [ClientNameAttribute("iconViewBoxHeight")]
        public Double IconViewBoxHeight
        {
            get
            {
                return _iconViewBoxHeight;
            }
            set
            {
                _iconViewBoxHeight = value;
                MarkDirty("IconViewBoxHeight");
            }
        }
        [ClientNameAttribute("iconWidth")]
        public Double IconWidth
        {
            get
            {
                return _iconWidth;
            }
            set
            {
                _iconWidth = value;
                MarkDirty("IconWidth");
            }
        }
        [ClientNameAttribute("iconHeight")]
        public Double IconHeight
        {
            get
            {
                return _iconHeight;
            }
            set
            {
                _iconHeight = value;
                MarkDirty("IconHeight");
            }
        }
        [ClientNameAttribute("iconFill")]
        public String IconFill
        {
            get
            {
                return _iconFill;
            }
            set
            {
                _iconFill = value;
                MarkDirty("IconFill");
            }
        }
        [ClientNameAttribute("iconStroke")]
        public String IconStroke
        {
            get
            {
                return _iconStroke;
            }
            set
            {
                _iconStroke = value;
                MarkDirty("IconStroke");
            }
        }
        [ClientNameAttribute("iconStrokeWidth")]
        public Double IconStrokeWidth
        {
            get
            {
                return _iconStrokeWidth;
            }
            set
            {
                _iconStrokeWidth = value;
                MarkDirty("IconStrokeWidth");
            }
        }
        [ClientNameAttribute("subPanelRowHeight")]
        public Int32 SubPanelRowHeight
        {
            get
            {
                return _subPanelRowHeight;
            }
            set
            {
                // Any Int32 is accepted, including zero and negative values.
                _subPanelRowHeight = value;
                MarkDirty("SubPanelRowHeight");
            }
        }
        [ClientNameAttribute("height")]
        public Double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                MarkDirty("Height");
            }
        }
        [ClientNameAttribute("isDisabled")]
        public Boolean IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                // The setter does not compare with the old value, so assigning false to a flag
                // that is already false still marks IsDisabled dirty.
                _isDisabled = value;
                MarkDirty("IsDisabled");
            }
        }
        [ClientNameAttribute("isHighlighted")]
        public Boolean IsHighlighted
        {
            get
            {
                return _isHighlighted;
            }
            set
            {
                _isHighlighted = value;
                MarkDirty("IsHighlighted");
            }
        }
        [ClientNameAttribute("textColor")]
        public String TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                // Text colours are plain strings. DisabledTextColor is kept separately from
                // TextColor, and this class does not choose between them based on IsDisabled.
                _textColor = value;
                MarkDirty("TextColor");
            }
        }
        [ClientNameAttribute("disabledTextColor")]
        public String DisabledTextColor
        {
            get
            {
                return _disabledTextColor;
            }
            set
            {
                _disabledTextColor = value;
                MarkDirty("DisabledTextColor");
            }
        }
        [ClientNameAttribute("closeOnExecute")]
        public Boolean CloseOnExecute
        {
            get
            {
                return _closeOnExecute;
            }
            set
            {
                // CloseOnExecute is only stored and marked; nothing in this class acts on it.
                _closeOnExecute = value;
                MarkDirty("CloseOnExecute");
            }
        }
        [ClientNameAttribute("density")]
        public String Density
        {
            get
            {
                return _density;
            }
            set
            {
                // Stored as given, so a value outside the metadata's listed names is kept here
                // without error.
                _density = value;
                MarkDirty("Density");
            }
        }
        [ClientNameAttribute("actions")]
        public ToolActionInfoDescription[] Actions
        {
            get
            {
                return _actions;
            }
            set
            {
                // Only the array reference is stored. Replacing elements inside an array already
                // assigned does not call MarkDirty, so reassign the property to flag the change.
                _actions = value;
                MarkDirty("Actions");
            }
        }
        [ClientNameAttribute("contextBindings")]
        public ToolContextBindingInfoDescription[] ContextBindings
        {
            get
            {
                return _contextBindings;
            }
            set
            {
                // Same reference rule as Actions: ContextBindings is marked only when a new array
                // is assigned.
                _contextBindings = value;
                MarkDirty("ContextBindings");
            }
        }
    }
}
