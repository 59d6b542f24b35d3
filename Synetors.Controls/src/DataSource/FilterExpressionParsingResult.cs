/*
 * Holds either the converted filter expression or the error text; when the helper sets Errors,
 * Result stays null.
 */
namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	[System.Runtime.CompilerServices.DontHideAttribute()]
	public class FilterExpressionParsingResult
	{
		public IFilterExpression Result
		{
			get;set;
		}

		public string Errors
		{
			get;set;
		}
	}
}
