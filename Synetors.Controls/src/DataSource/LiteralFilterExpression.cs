/*
 * Holds a constant value that EvaluateWithEnvironment returns unchanged for every item, ignoring
 * provider, schema and environment, and reports a boolean return only when that value is a bool.
 */
namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class LiteralFilterExpression : FilterExpression, ILiteralFilterExpression, IFilterExpression
	{
		private System.Object _literalValue;

		/// <summary>
		/// Set only by the string constructor or LeaveUnquoted; evaluation does not read it.
		/// </summary>
		private bool _leaveUnquoted;

		public LiteralFilterExpression()
		{
		}

		public LiteralFilterExpression(System.Object literalValue)
		{
			this._literalValue = literalValue;
		}

		public LiteralFilterExpression(string stringLiteral, bool leaveUnquoted)
		{
			this._literalValue = stringLiteral;
			this._leaveUnquoted = leaveUnquoted;
		}

		public override int Precedence
		{
			get
			{
				return 99;
			}
		}

		public override bool IsLiteral
		{
			get
			{
				return true;
			}
		}

		public override bool IsNull
		{
			get
			{
				// A literal built with no value or with null counts as null;
				// OperationFilterExpression.Value reads this to return null.
				return this.LiteralValue == null;
			}
		}

	    [System.Runtime.CompilerServices.JsonAPIPrimitiveValue]
		public object LiteralValue
		{
			get
			{
				return this._literalValue;
			}
			set
			{
				this._literalValue = value;
			}
		}

		public bool LeaveUnquoted
		{
			get
			{
				return this._leaveUnquoted;
			}
			set
			{
				this._leaveUnquoted = value;
			}
		}

	     protected override bool ResolveHasBooleanReturn()
	    {
	        return this.LiteralValue is bool;
	    }
		
		public override object EvaluateWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			return this.LiteralValue;
		}
	}
}
