/*
 * Describes a month-to-date expression that adds no properties to WrapperExpressionDescription. It
 * overrides Type to return MonthToDateExpression. It also sets a static __marshalByValue flag to
 * true, with an alias equal to that type name.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class MonthToDateExpressionDescription : WrapperExpressionDescription
    { 
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static bool __marshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static string __marshalByValueAlias = "MonthToDateExpression";
       public override string Type
        {
            get
            {
                return "MonthToDateExpression";
            }
        }

        public MonthToDateExpressionDescription() 
        {
			
        }
	}
}
