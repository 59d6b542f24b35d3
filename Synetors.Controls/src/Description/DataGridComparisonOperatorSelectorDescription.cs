using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Settings description for the comparison-operator selector; every setter records the property
    /// name through MarkDirty, so only changed settings are marked.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class DataGridComparisonOperatorSelectorDescription : Description
    {
        /// <summary>
        /// The type name must match the name used with RegisterDescriptionConstructor and Register
        /// in the metadata class.
        /// </summary>
        public virtual string Type { get { return "DataGridComparisonOperatorSelector"; } }

		string _value;
		string _customFilterID;
		int _customFilterIndex;
		string _dataType;
		int _maxHeight;
		string _textColor;
		string _background;
		/// <summary>
		/// The event handler fields keep the event name without the "Ref" suffix, while each
		/// property and dirty key keeps the suffix.
		/// </summary>
		string _valueChanged;
		string _opening;
		string _opened;
		string _closing;

		/// <summary>
        /// Gets/sets the Value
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
				this._value = value;
				// The dirty key must match the property's key in the metadata dictionary.
				base.MarkDirty("Value");
			}
		}

		/// <summary>
        /// Gets/sets the CustomFilterID
        /// </summary>
		[ClientName("customFilterID")]
		public string CustomFilterID
		{
			get
			{
				return _customFilterID;
			}
			set
			{
				this._customFilterID = value;
				base.MarkDirty("CustomFilterID");
			}
		}

		/// <summary>
        /// Gets/sets the CustomFilterIndex
        /// </summary>
		[ClientName("customFilterIndex")]
		public int CustomFilterIndex
		{
			get
			{
				return _customFilterIndex;
			}
			set
			{
				this._customFilterIndex = value;
				base.MarkDirty("CustomFilterIndex");
			}
		}

		/// <summary>
        /// Gets/sets the DataType
        /// </summary>
		[ClientName("dataType")]
		public string DataType
		{
			get
			{
				return _dataType;
			}
			set
			{
				this._dataType = value;
				base.MarkDirty("DataType");
			}
		}

		/// <summary>
        /// Gets/sets the MaxHeight
        /// </summary>
		[ClientName("maxHeight")]
		public int MaxHeight
		{
			get
			{
				return _maxHeight;
			}
			set
			{
				this._maxHeight = value;
				base.MarkDirty("MaxHeight");
			}
		}

		/// <summary>
        /// Gets/sets the TextColor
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
				this._textColor = value;
				base.MarkDirty("TextColor");
			}
		}

		/// <summary>
        /// Gets/sets the Background
        /// </summary>
		[ClientName("background")]
		public string Background
		{
			get
			{
				return _background;
			}
			set
			{
				this._background = value;
				base.MarkDirty("Background");
			}
		}

		/// <summary>
        /// Gets/sets the reference to ValueChanged event handler for this DataGridComparisonOperatorSelector.
        /// </summary>
		[NativeProperty]
		[ClientName("valueChangedRef")]
		public string ValueChangedRef
		{
			// Holds the name of a handler reference, not a delegate; it is marked as native.
			get
			{
				return _valueChanged;
			}
			set
			{
				this._valueChanged = value;
				base.MarkDirty("ValueChangedRef");
			}
		}

		/// <summary>
        /// Gets/sets the reference to Opening event handler for this DataGridComparisonOperatorSelector.
        /// </summary>
		[NativeProperty]
		[ClientName("openingRef")]
		public string OpeningRef
		{
			get
			{
				return _opening;
			}
			set
			{
				this._opening = value;
				base.MarkDirty("OpeningRef");
			}
		}

		/// <summary>
        /// Gets/sets the reference to Opened event handler for this DataGridComparisonOperatorSelector.
        /// </summary>
		[NativeProperty]
		[ClientName("openedRef")]
		public string OpenedRef
		{
			get
			{
				return _opened;
			}
			set
			{
				this._opened = value;
				base.MarkDirty("OpenedRef");
			}
		}

		/// <summary>
        /// Gets/sets the reference to Closing event handler for this DataGridComparisonOperatorSelector.
        /// </summary>
		[NativeProperty]
		[ClientName("closingRef")]
		public string ClosingRef
		{
			get
			{
				return _closing;
			}
			set
			{
				this._closing = value;
				base.MarkDirty("ClosingRef");
			}
		}
    }
}
