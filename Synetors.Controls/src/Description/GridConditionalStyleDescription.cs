/*
 * Holds a conditional grid style's settings as a description object, including nested
 * GridConditionalStylePropertyDescription and FilterExpressionDescription values and string ids
 * for two events. Each setter stores its value and then calls MarkDirty with the C# property name,
 * which is also the key that GridConditionalStyleDescriptionMetadata uses for that property.
 * Setters neither validate nor compare, so assigning an equal value marks the property again.
 */
using System;

#pragma warning disable 0169
#pragma warning disable 0649

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class GridConditionalStyleDescription : Description
    {
		public GridConditionalStyleDescription() { }
		/// <summary>
		/// This fixed name is the key GridConditionalStyleDescriptionMetadata uses for this type's
		/// constructor and dictionary; it is not derived from the class name at run time.
		/// </summary>
		public virtual string Type { get { return "GridConditionalStyle"; } }


        private string _styleKey;
        /// <summary>Gets or sets the StyleKey property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("styleKey")]
        public string StyleKey
        {
            get 
            {
                return _styleKey;
            }
            set 
            {
                this._styleKey = value;
                this.MarkDirty("StyleKey");
            }
        }

        private bool _isTransitionInEnabled;
        /// <summary>Gets or sets the IsTransitionInEnabled property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isTransitionInEnabled")]
        public bool IsTransitionInEnabled
        {
            get 
            {
                return _isTransitionInEnabled;
            }
            set 
            {
                this._isTransitionInEnabled = value;
                this.MarkDirty("IsTransitionInEnabled");
            }
        }

        /// <summary>
        /// Stores the array reference as given; replacing or editing elements inside the array
        /// later does not pass through this setter, so only assigning a new array reaches
        /// MarkDirty.
        /// </summary>
        private GridConditionalStylePropertyDescription[] _properties;
        /// <summary>Gets or sets the Properties property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("properties")]
        public GridConditionalStylePropertyDescription[] Properties
        {
            get 
            {
                return _properties;
            }
            set 
            {
                this._properties = value;
                this.MarkDirty("Properties");
            }
        }

        /// <summary>
        /// The text form of the condition is kept apart from Condition below, and neither setter
        /// touches the other.
        /// </summary>
        private string _conditionString;
        /// <summary>Gets or sets the ConditionString property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("conditionString")]
        public string ConditionString
        {
            get 
            {
                return _conditionString;
            }
            set 
            {
                this._conditionString = value;
                this.MarkDirty("ConditionString");
            }
        }

        /// <summary>
        /// Stores a reference to the nested description; later edits made through that object's own
        /// setters call its MarkDirty, not this object's.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _condition;
        /// <summary>Gets or sets the Condition property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("condition")]
        public Synetors.Controls.Description.FilterExpressionDescription Condition
        {
            get 
            {
                return _condition;
            }
            set 
            {
                this._condition = value;
                this.MarkDirty("Condition");
            }
        }

        /// <summary>
        /// Like the other two field flags below, it is false until set, and the metadata describes
        /// all three as Boolean.
        /// </summary>
        private bool _isFieldMinimumNeeded;
        /// <summary>Gets or sets the IsFieldMinimumNeeded property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isFieldMinimumNeeded")]
        public bool IsFieldMinimumNeeded
        {
            get 
            {
                return _isFieldMinimumNeeded;
            }
            set 
            {
                this._isFieldMinimumNeeded = value;
                this.MarkDirty("IsFieldMinimumNeeded");
            }
        }

        private bool _isFieldMaximumNeeded;
        /// <summary>Gets or sets the IsFieldMaximumNeeded property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isFieldMaximumNeeded")]
        public bool IsFieldMaximumNeeded
        {
            get 
            {
                return _isFieldMaximumNeeded;
            }
            set 
            {
                this._isFieldMaximumNeeded = value;
                this.MarkDirty("IsFieldMaximumNeeded");
            }
        }

        private bool _isFieldSumNeeded;
        /// <summary>Gets or sets the IsFieldSumNeeded property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isFieldSumNeeded")]
        public bool IsFieldSumNeeded
        {
            get 
            {
                return _isFieldSumNeeded;
            }
            set 
            {
                this._isFieldSumNeeded = value;
                this.MarkDirty("IsFieldSumNeeded");
            }
        }

        /// <summary>
        /// The field _propertyUpdated backs PropertyUpdatedRef; the metadata entry for this key is
        /// an EventRef naming PropertyUpdatedEventHandler and the propertyUpdated event, with
        /// PropertyUpdatedEventArgs as its args type.
        /// </summary>
        private string _propertyUpdated;
        /// <summary>Gets or sets the PropertyUpdated event id</summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("propertyUpdatedRef")]
        public string PropertyUpdatedRef
        {
            get 
            {
                return _propertyUpdated;
            }
            set 
            {
                this._propertyUpdated = value;
                this.MarkDirty("PropertyUpdatedRef");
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
