/*
 * Describes a filter expression that refers to a property by a string, PropertyReference. The
 * string starts null and is reported by name to MarkDirty whenever it is assigned. Type reports
 * "PropertyReferenceFilterExpression".
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PropertyReferenceFilterExpressionDescription : FilterExpressionDescription
    {
        /// <summary>
        /// Null until set. Any string, null included, is stored without validation.
        /// </summary>
        private string _propertyReference = null;

        public override string Type
        {
            get
            {
                return "PropertyReferenceFilterExpression";
            }
        }

        public PropertyReferenceFilterExpressionDescription()
        {
        }

        [ClientNameAttribute("propertyReference")]
        public string PropertyReference
        {
            get
            {
                return _propertyReference;
            }
            set
            {
                _propertyReference = value;

                MarkDirty("PropertyReference");
            }
        }

        /// <summary>
        /// Static and shared by all instances. The alias repeats the Type string
        /// "PropertyReferenceFilterExpression".
        /// </summary>
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "PropertyReferenceFilterExpression";
    }
}
