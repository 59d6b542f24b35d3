/*
 * Holds one styled property of a conditional grid style as a description object: the property it
 * targets, how it is styled, bound settings, filter expressions with their text forms, typed value
 * slots, colors and data references. Each setter stores its value and then calls MarkDirty with
 * the C# property name, the same key under which GridConditionalStylePropertyDescriptionMetadata
 * describes that property. The expressions come in groups of three for input, minimum, maximum and
 * sum: an expression, its text, and an Actual expression, all set independently. Setters neither
 * validate nor compare with the old value.
 */
using System;

#pragma warning disable 0169
#pragma warning disable 0649

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class GridConditionalStylePropertyDescription : Description
    {
		public GridConditionalStylePropertyDescription() { }
		/// <summary>
		/// This fixed name is the key the metadata class uses for this type's constructor and
		/// dictionary, so changing it here alone leaves the two out of step.
		/// </summary>
		public virtual string Type { get { return "GridConditionalStyleProperty"; } }


        /// <summary>
        /// Held as a plain string; the metadata gives it the exported type
        /// GridConditionalStylePropertyStylingType with the names DirectSet, ScaledValue,
        /// ValueColorGradient and ValueSelector.
        /// </summary>
        private string _stylingType;
        /// <summary>Gets or sets the StylingType property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("stylingType")]
        public string StylingType
        {
            get 
            {
                return _stylingType;
            }
            set 
            {
                // Any string is accepted, including null or one outside those four names; the
                // setter checks nothing before storing.
                this._stylingType = value;
                // MarkDirty runs after the store, as in every setter here, so the getter already
                // returns the new value by the time MarkDirty is called.
                this.MarkDirty("StylingType");
            }
        }

        /// <summary>
        /// Like MaximumType, the metadata types it as GridConditionalStyleBoundType with the names
        /// Value and Percent, yet it is stored as a string.
        /// </summary>
        private string _minimumType;
        /// <summary>Gets or sets the MinimumType property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumType")]
        public string MinimumType
        {
            get 
            {
                return _minimumType;
            }
            set 
            {
                this._minimumType = value;
                this.MarkDirty("MinimumType");
            }
        }

        /// <summary>
        /// Shares the GridConditionalStyleBoundType descriptor with MinimumType, so the metadata
        /// lists the same two names for both.
        /// </summary>
        private string _maximumType;
        /// <summary>Gets or sets the MaximumType property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumType")]
        public string MaximumType
        {
            get 
            {
                return _maximumType;
            }
            set 
            {
                this._maximumType = value;
                this.MarkDirty("MaximumType");
            }
        }

        /// <summary>
        /// Has the same C# name and client name as PropertyName on
        /// GridConditionFilterStringErrorsParsingEventArgsDescription, but it is a separate field
        /// on a separate object, and nothing here copies between them.
        /// </summary>
        private string _propertyName;
        /// <summary>Gets or sets the PropertyName property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("propertyName")]
        public string PropertyName
        {
            get 
            {
                return _propertyName;
            }
            set 
            {
                this._propertyName = value;
                this.MarkDirty("PropertyName");
            }
        }

        /// <summary>
        /// First of the input group: a nested expression description stored by reference, so later
        /// edits inside it call that object's MarkDirty rather than this one's.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _inputValueExpression;
        /// <summary>Gets or sets the InputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("inputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription InputValueExpression
        {
            get 
            {
                return _inputValueExpression;
            }
            set 
            {
                // Assigning null stores null and still calls MarkDirty, so clearing a value is
                // marked like any other change.
                this._inputValueExpression = value;
                this.MarkDirty("InputValueExpression");
            }
        }

        /// <summary>
        /// The text form is kept apart from InputValueExpression; setting one does not clear, parse
        /// or update the other.
        /// </summary>
        private string _inputValueExpressionString;
        /// <summary>Gets or sets the InputValueExpressionString property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("inputValueExpressionString")]
        public string InputValueExpressionString
        {
            get 
            {
                return _inputValueExpressionString;
            }
            set 
            {
                // Null or an empty string is stored as given and still marks the property; the
                // setter does not fall back to the expression object.
                this._inputValueExpressionString = value;
                this.MarkDirty("InputValueExpressionString");
            }
        }

        /// <summary>
        /// Has its own field and setter like the other two in the group; no code here derives it
        /// from InputValueExpression or InputValueExpressionString.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _actualInputValueExpression;
        /// <summary>Gets or sets the ActualInputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("actualInputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription ActualInputValueExpression
        {
            get 
            {
                return _actualInputValueExpression;
            }
            set 
            {
                this._actualInputValueExpression = value;
                this.MarkDirty("ActualInputValueExpression");
            }
        }

        /// <summary>
        /// The minimum group follows the input group's layout of expression, text, then Actual
        /// expression, with metadata descriptors ExportedType:IFilterExpression or String.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _minimumInputValueExpression;
        /// <summary>Gets or sets the MinimumInputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumInputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription MinimumInputValueExpression
        {
            get 
            {
                return _minimumInputValueExpression;
            }
            set 
            {
                this._minimumInputValueExpression = value;
                this.MarkDirty("MinimumInputValueExpression");
            }
        }

        /// <summary>
        /// Null until set; the metadata types it as String, like the other expression strings.
        /// </summary>
        private string _minimumInputValueExpressionString;
        /// <summary>Gets or sets the MinimumInputValueExpressionString property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumInputValueExpressionString")]
        public string MinimumInputValueExpressionString
        {
            get 
            {
                return _minimumInputValueExpressionString;
            }
            set 
            {
                this._minimumInputValueExpressionString = value;
                this.MarkDirty("MinimumInputValueExpressionString");
            }
        }

        /// <summary>
        /// No code here ties this value to MinimumInputValueExpression; each holds whatever was
        /// last assigned to it.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _actualMinimumInputValueExpression;
        /// <summary>Gets or sets the ActualMinimumInputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMinimumInputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription ActualMinimumInputValueExpression
        {
            get 
            {
                return _actualMinimumInputValueExpression;
            }
            set 
            {
                this._actualMinimumInputValueExpression = value;
                this.MarkDirty("ActualMinimumInputValueExpression");
            }
        }

        /// <summary>
        /// The maximum group has the same three-part layout as the minimum group.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _maximumInputValueExpression;
        /// <summary>Gets or sets the MaximumInputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumInputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription MaximumInputValueExpression
        {
            get 
            {
                return _maximumInputValueExpression;
            }
            set 
            {
                this._maximumInputValueExpression = value;
                this.MarkDirty("MaximumInputValueExpression");
            }
        }

        /// <summary>
        /// Null until set; this setter does not parse the text into MaximumInputValueExpression.
        /// </summary>
        private string _maximumInputValueExpressionString;
        /// <summary>Gets or sets the MaximumInputValueExpressionString property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumInputValueExpressionString")]
        public string MaximumInputValueExpressionString
        {
            get 
            {
                return _maximumInputValueExpressionString;
            }
            set 
            {
                this._maximumInputValueExpressionString = value;
                this.MarkDirty("MaximumInputValueExpressionString");
            }
        }

        /// <summary>
        /// Assigned independently of MaximumInputValueExpression and
        /// MaximumInputValueExpressionString.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _actualMaximumInputValueExpression;
        /// <summary>Gets or sets the ActualMaximumInputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("actualMaximumInputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription ActualMaximumInputValueExpression
        {
            get 
            {
                return _actualMaximumInputValueExpression;
            }
            set 
            {
                this._actualMaximumInputValueExpression = value;
                this.MarkDirty("ActualMaximumInputValueExpression");
            }
        }

        /// <summary>
        /// The sum group has the same three-part layout, and its metadata entries use the same
        /// descriptors as the other groups.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _sumInputValueExpression;
        /// <summary>Gets or sets the SumInputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sumInputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription SumInputValueExpression
        {
            get 
            {
                return _sumInputValueExpression;
            }
            set 
            {
                this._sumInputValueExpression = value;
                this.MarkDirty("SumInputValueExpression");
            }
        }

        /// <summary>
        /// The text form of the sum expression; null and empty strings are stored as given.
        /// </summary>
        private string _sumInputValueExpressionString;
        /// <summary>Gets or sets the SumInputValueExpressionString property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sumInputValueExpressionString")]
        public string SumInputValueExpressionString
        {
            get 
            {
                return _sumInputValueExpressionString;
            }
            set 
            {
                this._sumInputValueExpressionString = value;
                this.MarkDirty("SumInputValueExpressionString");
            }
        }

        /// <summary>
        /// Last of the sum group; a null assignment is accepted and stored.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _actualSumInputValueExpression;
        /// <summary>Gets or sets the ActualSumInputValueExpression property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("actualSumInputValueExpression")]
        public Synetors.Controls.Description.FilterExpressionDescription ActualSumInputValueExpression
        {
            get 
            {
                return _actualSumInputValueExpression;
            }
            set 
            {
                this._actualSumInputValueExpression = value;
                this.MarkDirty("ActualSumInputValueExpression");
            }
        }

        /// <summary>
        /// First of the typed value slots. Each slot has its own field, so setting one leaves the
        /// others at their current values, here 0 until set.
        /// </summary>
        private double _doubleValue;
        /// <summary>Gets or sets the DoubleValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("doubleValue")]
        public double DoubleValue
        {
            get 
            {
                return _doubleValue;
            }
            set 
            {
                // NaN and infinities are stored as given; no range check is made.
                this._doubleValue = value;
                this.MarkDirty("DoubleValue");
            }
        }

        /// <summary>
        /// Described as Number:int in the metadata, against Number:double for DoubleValue; the
        /// field is a 32-bit int.
        /// </summary>
        private int _intValue;
        /// <summary>Gets or sets the IntValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("intValue")]
        public int IntValue
        {
            get 
            {
                return _intValue;
            }
            set 
            {
                this._intValue = value;
                this.MarkDirty("IntValue");
            }
        }

        /// <summary>
        /// False until set; the metadata describes it as Boolean.
        /// </summary>
        private bool _boolValue;
        /// <summary>Gets or sets the BoolValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("boolValue")]
        public bool BoolValue
        {
            get 
            {
                return _boolValue;
            }
            set 
            {
                this._boolValue = value;
                this.MarkDirty("BoolValue");
            }
        }

        /// <summary>
        /// Holds default(DateTime), which is DateTime.MinValue, until set; the metadata type is
        /// Date.
        /// </summary>
        private DateTime _dateValue;
        /// <summary>Gets or sets the DateValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dateValue")]
        public DateTime DateValue
        {
            get 
            {
                return _dateValue;
            }
            set 
            {
                // No time zone or Kind conversion is applied before storing.
                this._dateValue = value;
                this.MarkDirty("DateValue");
            }
        }

        /// <summary>
        /// A nested font description of the type that
        /// GridConditionalStyleFontInfoDescriptionMetadata registers; this property's own metadata
        /// is ExportedType:GridConditionalStyleFontInfo.
        /// </summary>
        private Synetors.Controls.Description.GridConditionalStyleFontInfoDescription _fontValue;
        /// <summary>Gets or sets the FontValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("fontValue")]
        public Synetors.Controls.Description.GridConditionalStyleFontInfoDescription FontValue
        {
            get 
            {
                return _fontValue;
            }
            set 
            {
                // Stores the reference, so several property descriptions can share one font
                // description, and edits to it are seen by all of them.
                this._fontValue = value;
                this.MarkDirty("FontValue");
            }
        }

        /// <summary>
        /// Declared as object and described as Unknown in the metadata, so it accepts any value,
        /// with value types boxed on assignment.
        /// </summary>
        private object _objectValue;
        /// <summary>Gets or sets the ObjectValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("objectValue")]
        public object ObjectValue
        {
            get 
            {
                return _objectValue;
            }
            set 
            {
                this._objectValue = value;
                this.MarkDirty("ObjectValue");
            }
        }

        /// <summary>
        /// Null until set; this setter does not update ObjectValue.
        /// </summary>
        private string _stringValue;
        /// <summary>Gets or sets the StringValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("stringValue")]
        public string StringValue
        {
            get 
            {
                return _stringValue;
            }
            set 
            {
                this._stringValue = value;
                this.MarkDirty("StringValue");
            }
        }

        /// <summary>
        /// A string in C# but described as Brush in the metadata, like MinimumColor and
        /// MaximumColor below.
        /// </summary>
        private string _brushValue;
        /// <summary>Gets or sets the BrushValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("brushValue")]
        public string BrushValue
        {
            get 
            {
                return _brushValue;
            }
            set 
            {
                this._brushValue = value;
                this.MarkDirty("BrushValue");
            }
        }

        /// <summary>
        /// False until set, and stored with no link to any of the value slots above.
        /// </summary>
        private bool _shouldSetValue;
        /// <summary>Gets or sets the ShouldSetValue property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("shouldSetValue")]
        public bool ShouldSetValue
        {
            get 
            {
                return _shouldSetValue;
            }
            set 
            {
                this._shouldSetValue = value;
                this.MarkDirty("ShouldSetValue");
            }
        }

        /// <summary>
        /// Null until set; the metadata types both color bounds as Brush while the fields are
        /// strings.
        /// </summary>
        private string _minimumColor;
        /// <summary>Gets or sets the MinimumColor property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumColor")]
        public string MinimumColor
        {
            get 
            {
                return _minimumColor;
            }
            set 
            {
                this._minimumColor = value;
                this.MarkDirty("MinimumColor");
            }
        }

        private string _maximumColor;
        /// <summary>Gets or sets the MaximumColor property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumColor")]
        public string MaximumColor
        {
            get 
            {
                return _maximumColor;
            }
            set 
            {
                this._maximumColor = value;
                this.MarkDirty("MaximumColor");
            }
        }

        /// <summary>
        /// An id string for a data reference; its metadata entry is DataRef, preceded by a
        /// parenthesized list of prefix:target pairs that both name MinimumInputValue.
        /// </summary>
        private string _minimumInputValueRef;
        /// <summary>Gets or sets the MinimumInputValueRef property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumInputValueRef")]
        public string MinimumInputValueRef
        {
            get 
            {
                return _minimumInputValueRef;
            }
            set 
            {
                // The value is stored as an opaque string; the setter does not look it up or
                // resolve it.
                this._minimumInputValueRef = value;
                this.MarkDirty("MinimumInputValueRef");
            }
        }

        /// <summary>
        /// Same shape as MinimumInputValueRef, with MaximumInputValue as the target in both pairs.
        /// </summary>
        private string _maximumInputValueRef;
        /// <summary>Gets or sets the MaximumInputValueRef property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumInputValueRef")]
        public string MaximumInputValueRef
        {
            get 
            {
                return _maximumInputValueRef;
            }
            set 
            {
                this._maximumInputValueRef = value;
                this.MarkDirty("MaximumInputValueRef");
            }
        }

        /// <summary>
        /// Same shape again, targeting SumInputValue.
        /// </summary>
        private string _sumInputValueRef;
        /// <summary>Gets or sets the SumInputValueRef property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sumInputValueRef")]
        public string SumInputValueRef
        {
            get 
            {
                return _sumInputValueRef;
            }
            set 
            {
                this._sumInputValueRef = value;
                this.MarkDirty("SumInputValueRef");
            }
        }

        /// <summary>
        /// Stores the array reference, so changing elements afterward bypasses the setter and only
        /// assigning a new array calls MarkDirty; the metadata describes it as
        /// BrushCollection:string.
        /// </summary>
        private string[] _colorCollection;
        /// <summary>Gets or sets the ColorCollection property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("colorCollection")]
        public string[] ColorCollection
        {
            get 
            {
                return _colorCollection;
            }
            set 
            {
                // A null array is accepted and stored.
                this._colorCollection = value;
                this.MarkDirty("ColorCollection");
            }
        }

        /// <summary>
        /// Differs from the other Ref strings in that its DataRef descriptor carries an extra
        /// :object suffix.
        /// </summary>
        private string _valueCollectionRef;
        /// <summary>Gets or sets the ValueCollectionRef property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("valueCollectionRef")]
        public string ValueCollectionRef
        {
            get 
            {
                return _valueCollectionRef;
            }
            set 
            {
                this._valueCollectionRef = value;
                this.MarkDirty("ValueCollectionRef");
            }
        }

        private string _filterStringErrorsParsing;
        /// <summary>Gets or sets the FilterStringErrorsParsing event id</summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("filterStringErrorsParsingRef")]
        public string FilterStringErrorsParsingRef
        {
            get 
            {
                return _filterStringErrorsParsing;
            }
            set 
            {
                this._filterStringErrorsParsing = value;
                this.MarkDirty("FilterStringErrorsParsingRef");
            }
        }

    }
}
