/*
 * Holds the context key, property name and binding mode of a tool context binding, without the
 * event reference that ToolContextBindingDescription has. Each setter stores the value, then calls
 * MarkDirty with the property name, the same key the metadata dictionary uses.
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
	
    public class ToolContextBindingInfoDescription : Description
    {
        private string _contextKey;
        private string _propertyName;
        private string _bindingMode;
        

        public virtual string Type
        {
            get
			{
				return "ToolContextBindingInfo";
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
		/// Returns/sets bindingMode
		/// </summary>
        [ClientName("bindingMode")]
        public string BindingMode
		{
            get
			{
				return this._bindingMode;
			}
            // Accepts any string, null included; the metadata names OneWay and TwoWay, but this
            // setter does not compare against them.
            set
			{
				this._bindingMode = value;
				MarkDirty("BindingMode");
            }
        }

        /// <summary>
        /// The field name matches the "__marshalByValue" key listed as Boolean in the metadata.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "ToolContextBindingInfo";
	}
}
