namespace Synetors.Controls.Description
{
    using Synetors.Controls.Interactions;
    using Synetors.Description;
    using Synetors.Controls.Layouts;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.ComponentModel;
    using System.Windows.Automation.Peers;
    using System.Runtime.CompilerServices;
    using Synetors;
    using Synetors.Controls.Schedules;
    using Synetors.Controls.Primitives;
    using Synetors.Controls.Charts;
    /// <summary>
    /// Default description for the PropertyEditorPropertyDescription type.
    /// </summary>
    [DontHide]
    [DontObfuscateAttribute]
    public class PropertyEditorPropertyDescriptionDescription : Description
    {
        /// <summary>
        /// Raw storage for each property; changes happen only through the setters so MarkDirty is
        /// never skipped.
        /// </summary>
        string _propertyPath;
        string _label;
        string _subtitle;
        string _valueType;
        string _coercedValueType;
        string _propertyDescriptionType;
        bool _shouldOverrideDefaultEditor;
        string _elementDescriptionType;
        string[] _dropDownNames;
        string[] _dropDownValues;
        object _primitiveValue;
        object _coercedPrimitiveValue;
        double _min;
        double _editorWidth;
        double _labelWidth;
        double _max;
        double _step;
        /// <summary>
        /// ManuallyReleased marks these nested description references, including the recursive
        /// Properties array.
        /// </summary>
        [ManuallyReleased]
        PropertyEditorDescriptionObjectDescription _complexValue;
        [ManuallyReleased]
        PropertyEditorDescriptionObjectDescription _coercedComplexValue;
        [ManuallyReleased]
        PropertyEditorDescriptionObjectDescription[] _complexValues;
        [ManuallyReleased]
        PropertyEditorDescriptionObjectDescription[] _coercedComplexValues;
        bool _useCoercedValue;
        [ManuallyReleased]
        PropertyEditorPropertyDescriptionDescription[] _properties;
        string _buttonClicked;
        string _changed;
        string _targetPropertyUpdating;
        string _coercingValue;
        #region Type Property

        // leaf type

        /// <summary>Gets the type of this description.</summary>
		/// <value>The type of this description, which is PropertyEditorPropertyDescription.</value>
		public virtual string Type
        {
            // Used as the registration key in
            // PropertyEditorPropertyDescriptionDescriptionMetadata; both must match.
            get { return "PropertyEditorPropertyDescription"; }
        }

        #endregion
        #region Properties 

        ///<ignore />
		public PropertyEditorPropertyDescriptionDescription()
        {
        }
        /// <summary>Gets or sets the path to the source property.</summary>
		[ClientName("propertyPath")]
        public string PropertyPath
        {
            get { return _propertyPath; }
            set
            {
                _propertyPath = value;
				MarkDirty("PropertyPath");
            }
        }
        /// <summary>Gets or sets the label for this property.</summary>
		[ClientName("label")]
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
				MarkDirty("Label");
            }
        }
        /// <summary>Gets or sets the subtitle for this property.</summary>
		[ClientName("subtitle")]
        public string Subtitle
        {
            get { return _subtitle; }
            set
            {
                _subtitle = value;
				MarkDirty("Subtitle");
            }
        }
        /// <summary>Gets or sets the type of the value.</summary>
		[ClientName("valueType")]
        public string ValueType
        {
            get { return _valueType; }
            set
            {
                // Expected to be a name listed under ValueType@names, though any string is
                // accepted.
                _valueType = value;
				MarkDirty("ValueType");
            }
        }
        /// <summary>Gets or sets the type of the the coerced value.</summary>
		[ClientName("coercedValueType")]
        public string CoercedValueType
        {
            get { return _coercedValueType; }
            set
            {
                _coercedValueType = value;
				MarkDirty("CoercedValueType");
            }
        }
        /// <summary>Gets or sets the property description type.</summary>
		[ClientName("propertyDescriptionType")]
        public string PropertyDescriptionType
        {
            get { return _propertyDescriptionType; }
            set
            {
                _propertyDescriptionType = value;
				MarkDirty("PropertyDescriptionType");
            }
        }
        /// <summary>Get or sets a value indication whether to override the default editor.</summary>
		[ClientName("shouldOverrideDefaultEditor")]
        public bool ShouldOverrideDefaultEditor
        {
            get { return _shouldOverrideDefaultEditor; }
            set
            {
                _shouldOverrideDefaultEditor = value;
				MarkDirty("ShouldOverrideDefaultEditor");
            }
        }
        /// <summary>Gets or sets the type of the element description to reference nested members of this property editor property.</summary>
		[ClientName("elementDescriptionType")]
        public string ElementDescriptionType
        {
            get { return _elementDescriptionType; }
            set
            {
                _elementDescriptionType = value;
				MarkDirty("ElementDescriptionType");
            }
        }
        /// <summary>Gets or sets the collection of names for drop down.</summary>
		[ClientName("dropDownNames")]
        public string[] DropDownNames
        {
            get { return _dropDownNames; }
            set
            {
                // Names and values are separate arrays; nothing here requires them to have the
                // same length.
                _dropDownNames = value;
				MarkDirty("DropDownNames");
            }
        }
        /// <summary>Gets or sets the collection of values for drop down.</summary>
		[ClientName("dropDownValues")]
        public string[] DropDownValues
        {
            get { return _dropDownValues; }
            set
            {
                _dropDownValues = value;
				MarkDirty("DropDownValues");
            }
        }
        /// <summary>Gets or sets the value of this property if it is a primitive.</summary>
		[ClientName("primitiveValue")]
        public object PrimitiveValue
        {
            get { return _primitiveValue; }
            set
            {
                // Held as object and described as Unknown, so any value type can pass through.
                _primitiveValue = value;
				MarkDirty("PrimitiveValue");
            }
        }
        /// <summary>Gets or sets the coerced to primitive value.</summary>
		[ClientName("coercedPrimitiveValue")]
        public object CoercedPrimitiveValue
        {
            get { return _coercedPrimitiveValue; }
            set
            {
                _coercedPrimitiveValue = value;
				MarkDirty("CoercedPrimitiveValue");
            }
        }
        /// <summary>Gets or sets the minimum value for a slider editor.</summary>
		[ClientName("min")]
        public double Min
        {
            get { return _min; }
            set
            {
                // Min, Max and Step are stored independently; no check keeps Min at or below Max
                // or Step positive.
                _min = value;
				MarkDirty("Min");
            }
        }
        /// <summary>Gets or sets the width of the editor.</summary>
		[ClientName("editorWidth")]
        public double EditorWidth
        {
            get { return _editorWidth; }
            set
            {
                _editorWidth = value;
				MarkDirty("EditorWidth");
            }
        }
        /// <summary>Gets or sets the width of the label.</summary>
		[ClientName("labelWidth")]
        public double LabelWidth
        {
            get { return _labelWidth; }
            set
            {
                _labelWidth = value;
				MarkDirty("LabelWidth");
            }
        }
        /// <summary>Gets or sets the maximum value for a slider editor.</summary>
		[ClientName("max")]
        public double Max
        {
            get { return _max; }
            set
            {
                _max = value;
				MarkDirty("Max");
            }
        }
        /// <summary>Gets or sets the slider step.</summary>
		[ClientName("step")]
        public double Step
        {
            get { return _step; }
            set
            {
                _step = value;
				MarkDirty("Step");
            }
        }
        /// <summary>Gets or sets the complex value of this property.</summary>
		[ClientName("complexValue")]
        public PropertyEditorDescriptionObjectDescription ComplexValue
        {
            get { return _complexValue; }
            set
            {
                // Single complex value; the ComplexValues array below holds the collection form.
                _complexValue = value;
				MarkDirty("ComplexValue");
            }
        }
        /// <summary>Gets or sets the coerced value to complex.</summary>
		[ClientName("coercedComplexValue")]
        public PropertyEditorDescriptionObjectDescription CoercedComplexValue
        {
            get { return _coercedComplexValue; }
            set
            {
                _coercedComplexValue = value;
				MarkDirty("CoercedComplexValue");
            }
        }
        /// <summary>Gets or sets the collection the complex value of this property.</summary>
		[ClientName("complexValues")]
        public PropertyEditorDescriptionObjectDescription[] ComplexValues
        {
            get { return _complexValues; }
            set
            {
                _complexValues = value;
				MarkDirty("ComplexValues");
            }
        }
        /// <summary>Gets or sets the collection of the coerced complex values.</summary>
		[ClientName("coercedComplexValues")]
        public PropertyEditorDescriptionObjectDescription[] CoercedComplexValues
        {
            get { return _coercedComplexValues; }
            set
            {
                _coercedComplexValues = value;
				MarkDirty("CoercedComplexValues");
            }
        }
        /// <summary>Gets or sets a value indicating whether the coersion description is used as a value.</summary>
		[ClientName("useCoercedValue")]
        public bool UseCoercedValue
        {
            get { return _useCoercedValue; }
            set
            {
                // Selects between the coerced and the original value fields; the setter does not
                // touch either of them.
                _useCoercedValue = value;
				MarkDirty("UseCoercedValue");
            }
        }
        /// <summary>Gets or sets the sub properties of this property.</summary>
		[ClientName("properties")]
        public PropertyEditorPropertyDescriptionDescription[] Properties
        {
            get { return _properties; }
            set
            {
                // Nested property descriptions of the same type allow trees of any depth.
                _properties = value;
				MarkDirty("Properties");
            }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("buttonClickedRef")]
        public string ButtonClickedRef
        {
            // The backing field name drops the Ref suffix, while the dirty name and metadata key
            // keep it.
            get { return _buttonClicked; }
            set
                {
                    // Holds the name of a handler, which the metadata maps to the buttonClicked
                    // event.
                    _buttonClicked = value;
                    MarkDirty("ButtonClickedRef");
                }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("changedRef")]
        public string ChangedRef
        {
            get { return _changed; }
            set
                {
                    _changed = value;
                    MarkDirty("ChangedRef");
                }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("targetPropertyUpdatingRef")]
        public string TargetPropertyUpdatingRef
        {
            get { return _targetPropertyUpdating; }
            set
                {
                    _targetPropertyUpdating = value;
                    MarkDirty("TargetPropertyUpdatingRef");
                }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("coercingValueRef")]
        public string CoercingValueRef
        {
            get { return _coercingValue; }
            set
                {
                    _coercingValue = value;
                    MarkDirty("CoercingValueRef");
                }
        }
        #endregion
    }
}
