/*
 * Describes a binding from a context key to a property name, with a binding mode string and a
 * reference for a property-updated event. Unlike ToolContextBindingInfoDescription, it has no
 * __marshalByValue fields but adds the event reference.
 */
using System;
using System.Xml.Serialization;
using Synetors.Controls;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
	[DontObfuscate]
	
    public class ToolContextBindingDescription : Description
    {
        private string _bindingMode;
        private string _contextKey;
        private string _propertyName;
        /// <summary>
        /// Backs PropertyUpdatedRef; the field name drops the Ref suffix that the property, its
        /// client name and its MarkDirty key all carry.
        /// </summary>
        private string _propertyUpdated;
        

        public virtual string Type
        {
            get
			{
				return "ToolContextBinding";
			}
        }

		/// <summary>
		/// Returns/sets bindingMode
		/// </summary>
        [ClientName("bindingMode")]
        public string BindingMode
		{
            get
			{
				return this._bindingMode;
			}
            // Kept as a plain string; the metadata lists OneWay and TwoWay as its names, and
            // nothing in this setter checks the value against them.
            set
			{
				this._bindingMode = value;
				MarkDirty("BindingMode");
            }
        }
        
		/// <summary>
		/// Returns/sets contextKey
		/// </summary>
        [ClientName("contextKey")]
        public string ContextKey
		{
            get
			{
				return this._contextKey;
			}
            set
			{
				this._contextKey = value;
				MarkDirty("ContextKey");
            }
        }
        
		/// <summary>
		/// Returns/sets propertyName
		/// </summary>
        [ClientName("propertyName")]
        public string PropertyName
		{
            get
			{
				return this._propertyName;
			}
            set
			{
				this._propertyName = value;
				MarkDirty("PropertyName");
            }
        }
        
		/// <summary>
		/// Returns/sets propertyUpdated
		/// </summary>
        [ClientName("propertyUpdatedRef")]
		[NativeProperty()]
        public string PropertyUpdatedRef
		{
            get
			{
				return this._propertyUpdated;
			}
            set
			{
				this._propertyUpdated = value;
				MarkDirty("PropertyUpdatedRef");
            }
        }
        
	}
}
