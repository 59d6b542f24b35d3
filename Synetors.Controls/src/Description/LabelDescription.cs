using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for LabelDescription
	/// </summary>
    [DontHide]
    [DontObfuscate]
	public class LabelDescription : InputGroupItemDescription 
	{
		/// <summary>
		/// Each field backs one property. Strings stay null until set, while FontSize and TabIndex
		/// default to 0 and the flags to false, so a zero or false value cannot be told apart from
		/// an unset one here.
		/// </summary>
		private string _baseTheme;
		private string _density;
		private string _actualDensity;
		private string _actualTextColor;
		private string _actualHighlightTextColor;
		private string _actualHoverHighlightTextColor;
		private string _actualHoverTextColor;
		private string _textColor;
		private string _highlightTextColor;
		private string _hoverHighlightTextColor;
		private string _fontFamily;
		private double _fontSize;
		private string _fontStyle;
		private string _fontWeight;
		private string _hoverTextColor;
		private string _id;
		private string _display;
		private string _flexDirection;
		private string _flexGrow;
		private string _alignItems;
		private string _alignSelf;
		private int _tabIndex;
		private string _for;
		private string _ariaLabel;
		private string _text;
		private bool _isHover;
		private bool _value;
		private bool _disabled;

		/// <summary>
		/// Returns the Type string for this description
		/// </summary>
		public override string Type
        {
			// Overrides the base item type so that labels are resolved as "Label" rather than
			// "InputGroupItem".
			get { return "Label"; }
		}		 
		/// <summary>
		/// Gets/Sets the value of the ActualDensity property
		/// </summary>
		[ClientName("actualDensity")]
		public string ActualDensity
		{
			get
			{
				return this._actualDensity;
			}
			set
			{
				// Every setter stores the value before calling MarkDirty, so anything that reads
				// on the dirty notice sees the new value.
				this._actualDensity = value;
				// The name passed to MarkDirty is the C# property name, not the ClientName; both
				// must be kept in step when a property is renamed.
				this.MarkDirty("ActualDensity");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the ActualHighlightTextColor property
		/// </summary>
		[ClientName("actualHighlightTextColor")]
		public string ActualHighlightTextColor
		{
			get
			{
				return this._actualHighlightTextColor;
			}
			set
			{
				this._actualHighlightTextColor = value;
				this.MarkDirty("ActualHighlightTextColor");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the ActualHoverHighlightTextColor property
		/// </summary>
		[ClientName("actualHoverHighlightTextColor")]
		public string ActualHoverHighlightTextColor
		{
			get
			{
				return this._actualHoverHighlightTextColor;
			}
			set
			{
				this._actualHoverHighlightTextColor = value;
				this.MarkDirty("ActualHoverHighlightTextColor");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the ActualHoverTextColor property
		/// </summary>
		[ClientName("actualHoverTextColor")]
		public string ActualHoverTextColor
		{
			get
			{
				return this._actualHoverTextColor;
			}
			set
			{
				this._actualHoverTextColor = value;
				this.MarkDirty("ActualHoverTextColor");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the ActualTextColor property
		/// </summary>
		[ClientName("actualTextColor")]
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
		/// <summary>
		/// Gets/Sets the value of the Density property
		/// </summary>
		[ClientName("density")]
		public string Density
		{
			get
			{
				return this._density;
			}
			set
			{
				this._density = value;
				this.MarkDirty("Density");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the BaseTheme property
		/// </summary>
		[ClientName("baseTheme")]
		public string BaseTheme
		{
			get
			{
				return this._baseTheme;
			}
			set
			{
				this._baseTheme = value;
				this.MarkDirty("BaseTheme");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the TextColor property
		/// </summary>
		[ClientName("textColor")]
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
		/// <summary>
		/// Gets/Sets the value of the HighlightTextColor property
		/// </summary>
		[ClientName("highlightTextColor")]
		public string HighlightTextColor
		{
			get
			{
				return this._highlightTextColor;
			}
			set
			{
				this._highlightTextColor = value;
				this.MarkDirty("HighlightTextColor");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the HoverHighlightTextColor property
		/// </summary>
		[ClientName("hoverHighlightTextColor")]
		public string HoverHighlightTextColor
		{
			get
			{
				return this._hoverHighlightTextColor;
			}
			set
			{
				this._hoverHighlightTextColor = value;
				this.MarkDirty("HoverHighlightTextColor");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the FontFamily property
		/// </summary>
		[NativeProperty()]
		[ClientName("fontFamily")]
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
		/// <summary>
		/// Gets/Sets the value of the FontSize property
		/// </summary>
		[NativeProperty()]
		[ClientName("fontSize")]
		public double FontSize
		{
			get
			{
				return this._fontSize;
			}
			set
			{
				// No range check is made, so a zero or negative size is stored and marked dirty as
				// given.
				this._fontSize = value;
				this.MarkDirty("FontSize");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the FontStyle property
		/// </summary>
		[NativeProperty()]
		[ClientName("fontStyle")]
		public string FontStyle
		{
			get
			{
				return this._fontStyle;
			}
			set
			{
				this._fontStyle = value;
				this.MarkDirty("FontStyle");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the FontWeight property
		/// </summary>
		[NativeProperty()]
		[ClientName("fontWeight")]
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
		/// <summary>
		/// Gets/Sets the value of the HoverTextColor property
		/// </summary>
		[ClientName("hoverTextColor")]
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
		/// <summary>
		/// Gets/Sets the value of the Id property
		/// </summary>
		[ClientName("id")]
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
		/// <summary>
		/// Gets/Sets the value of the Display property
		/// </summary>
		[ClientName("display")]
		public string Display
		{
			get
			{
				return this._display;
			}
			set
			{
				this._display = value;
				this.MarkDirty("Display");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the FlexDirection property
		/// </summary>
		[ClientName("flexDirection")]
		public string FlexDirection
		{
			get
			{
				return this._flexDirection;
			}
			set
			{
				this._flexDirection = value;
				this.MarkDirty("FlexDirection");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the FlexGrow property
		/// </summary>
		[ClientName("flexGrow")]
		public string FlexGrow
		{
			get
			{
				return this._flexGrow;
			}
			set
			{
				this._flexGrow = value;
				this.MarkDirty("FlexGrow");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the AlignItems property
		/// </summary>
		[ClientName("alignItems")]
		public string AlignItems
		{
			get
			{
				return this._alignItems;
			}
			set
			{
				this._alignItems = value;
				this.MarkDirty("AlignItems");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the AlignSelf property
		/// </summary>
		[ClientName("alignSelf")]
		public string AlignSelf
		{
			get
			{
				return this._alignSelf;
			}
			set
			{
				this._alignSelf = value;
				this.MarkDirty("AlignSelf");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the TabIndex property
		/// </summary>
		[ClientName("tabIndex")]
		public int TabIndex
		{
			get
			{
				return this._tabIndex;
			}
			set
			{
				// Any int is accepted, including negative values.
				this._tabIndex = value;
				this.MarkDirty("TabIndex");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the For property
		/// </summary>
		[ClientName("for")]
		public string For
		{
			get
			{
				return this._for;
			}
			set
			{
				this._for = value;
				this.MarkDirty("For");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the AriaLabel property
		/// </summary>
		[ClientName("ariaLabel")]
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
		/// <summary>
		/// Gets/Sets the value of the Text property
		/// </summary>
		[ClientName("text")]
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
				this.MarkDirty("Text");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the IsHover property
		/// </summary>
		[ClientName("isHover")]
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
		/// <summary>
		/// Gets/Sets the value of the Value property
		/// </summary>
		[ClientName("value")]
		public bool Value
		{
			get
			{
				return this._value;
			}
			set
			{
				// Value is a bool even on a label; it is stored and marked dirty like every other
				// property.
				this._value = value;
				this.MarkDirty("Value");
			}
		}
		/// <summary>
		/// Gets/Sets the value of the Disabled property
		/// </summary>
		[ClientName("disabled")]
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
	}
}
