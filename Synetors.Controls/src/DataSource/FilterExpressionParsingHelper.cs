/*
 * Converts a filter string into an IFilterExpression in two stages: the syntax parser builds a
 * tree, then a conversion visitor walks it. Errors from either stage stop processing and are
 * returned as text.
 */
using System.Linq;

namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	[System.Runtime.CompilerServices.DontHideAttribute()]
	public class FilterExpressionParsingHelper
	{
		public static FilterExpressionParsingResult GetFilterExpression(string filterString)
		{
			var result = new FilterExpressionParsingResult();
			var p = new FilterSyntaxParser() ;
			var r = p.Parse(filterString);
			if(r.HasErrors){
				result.Errors = r.AllErrorsString;
				return result;
			}
			var visitor = new FilterExpressionConversionVisitor();
			visitor.Visit(r.Result);
			// Visitor errors are joined one per line with CRLF; parse errors use the parser's own
			// combined error string.
			if(visitor.Errors != null && visitor.Errors.Length > 0){
				result.Errors = string.Join("\r\n", visitor.Errors);
				return result;
			}
			result.Result = visitor.GetResult();
			return result;
		}
	}
}
