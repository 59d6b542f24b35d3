/*
 * Abstract description that takes its type name from the static alias field rather than a literal,
 * so changing that field changes what Type returns.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.QueryBuilder;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public abstract class OffsettableWeekExpressionDescription : WrapperExpressionDescription
	{
		
		
		[DontObfuscate]
		private static bool __marshalByValue = true;
		
		[DontObfuscate]
		private static string __marshalByValueAlias = "OffsettableWeekExpression";
		public override string Type { get { return __marshalByValueAlias; } }
	}
}
