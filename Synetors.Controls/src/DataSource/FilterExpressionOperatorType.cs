using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Operators that combine or compare filter expressions. The values are implicit, so inserting
	/// an operator changes the values of all later ones.
	/// </summary>
	[JsonAPIWidget]
	[DontHide]
	[DontObfuscate]
	public enum FilterExpressionOperatorType
	{
		/// <summary>
		/// No operator; the first value, equal to 0.
		/// </summary>
		None,
		Equal,
		NotEqual,
		GreaterThan,
		GreaterThanOrEqual,
		LessThan,
		LessThanOrEqual,
		And,
		Or,
		Not,
		Add,
		Subtract,
		Multiply,
		Divide,
		Modulo,
		/// <summary>
		/// Groups a sub-expression.
		/// </summary>
		Grouping,
		// Other names the DataPresenter's filter translation (186) uses for the same operators.
		Equals = Equal,
		NotEquals = NotEqual,
		GreaterThanOrEquals = GreaterThanOrEqual,
		LessThanOrEquals = LessThanOrEqual
	}
}
