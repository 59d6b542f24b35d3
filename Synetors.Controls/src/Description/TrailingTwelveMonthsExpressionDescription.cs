/*
 * Describes a TrailingTwelveMonthsExpression as a WrapperExpressionDescription that adds no
 * properties. It overrides the type name and declares two static marshalling fields.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows;

    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class TrailingTwelveMonthsExpressionDescription : WrapperExpressionDescription
    {
		/// <summary>
		/// gets the type name for this object
		/// </summary>
        public override string Type 
        { 
            // Overrides the base Type, so code holding a WrapperExpressionDescription reference
            // also gets this name.
            get 
            { 
                return "TrailingTwelveMonthsExpression"; 
            } 
        }
        
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;
        
        /// <summary>
        /// The alias string equals the value returned by Type.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TrailingTwelveMonthsExpression";
    }
}
