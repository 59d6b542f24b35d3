/*
 * Holds two strings, PropertyName and Errors, for a filter-string errors-parsing event as a
 * description object; each setter stores its value and then reports the change through MarkDirty
 * from the Description base.
 */
using System;

#pragma warning disable 0169
#pragma warning disable 0649

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class GridConditionFilterStringErrorsParsingEventArgsDescription : Description
    {
		public GridConditionFilterStringErrorsParsingEventArgsDescription() { }
		/// <summary>
		/// Returns the same name that
		/// GridConditionFilterStringErrorsParsingEventArgsDescriptionMetadata uses as the key for
		/// this type's constructor and metadata.
		/// </summary>
		public virtual string Type { get { return "GridConditionFilterStringErrorsParsingEventArgs"; } }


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
                // The key passed is the C# property name, not the client name "propertyName", and
                // it matches the key in the metadata dictionary; nothing compares old and new
                // values, so assigning the same value again still marks the property.
                this.MarkDirty("PropertyName");
            }
        }

        private string _errors;
        /// <summary>Gets or sets the Errors property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("errors")]
        public string Errors
        {
            get 
            {
                return _errors;
            }
            set 
            {
                this._errors = value;
                this.MarkDirty("Errors");
            }
        }
    }
}
