/*
 * Represents an operator applied to a left and a right child expression. EvaluateWithEnvironment
 * dispatches on Operator to the arithmetic, comparison or logical evaluator, each of which
 * evaluates both children against the same item, data provider, schema and environment before
 * combining them; Grouping passes one child through. The property-name and value constructors
 * build a property reference on the left and a literal on the right through the PropertyName and
 * Value setters. The Left, Right and Operator setters record HasLeft and HasRight and call
 * UpdateBooleanReturn. The static ConvertTo helpers turn DateTime into ticks for numeric work and
 * are also used by FunctionFilterExpression.
 */
using System;


namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class OperationFilterExpression : FilterExpression, IOperationFilterExpression, IFilterExpression
	{
		private IFilterExpression _left;

		/// <summary>
		/// _hasLeft and _hasRight are set only by the Left and Right setters, so constructors that
		/// assign _left or _right directly leave HasLeft or HasRight false even though a child is
		/// present.
		/// </summary>
		private bool _hasLeft;

		private IFilterExpression _right;

		private bool _hasRight;

		private FilterExpressionOperatorType _operator;

		public OperationFilterExpression()
		{
		}

		/// <summary>
		/// Assigns fields directly, so HasLeft and HasRight stay false and UpdateBooleanReturn is
		/// not called here.
		/// </summary>
		public OperationFilterExpression(IFilterExpression left, FilterExpressionOperatorType op, IFilterExpression right)
		{
			this._left = left;
			this._operator = op;
			this._right = right;
		}

		/// <summary>
		/// The PropertyName setter wraps the name with FilterExpression.Property and goes through
		/// the Left setter, so HasLeft becomes true.
		/// </summary>
		public OperationFilterExpression(string propertyName, FilterExpressionOperatorType op, IFilterExpression right)
		{
			this.PropertyName = propertyName;
			this._operator = op;
			this._right = right;
		}

		/// <summary>
		/// The Value setter stores a literal through the Right setter, with null becoming
		/// FilterExpression.NullLiteral(), so HasRight becomes true.
		/// </summary>
		public OperationFilterExpression(IFilterExpression left, FilterExpressionOperatorType op, object value)
		{
			this._left = left;
			this._operator = op;
			this.Value = value;
		}

		public OperationFilterExpression(string propertyName, FilterExpressionOperatorType op, object value)
		{
			this.PropertyName = propertyName;
			this._operator = op;
			this.Value = value;
		}

		public override bool IsOperation
		{
			get
			{
				return true;
			}
		}

	    protected override bool ResolveHasBooleanReturn()
	    {
	        return IsBooleanOperation;
	    }

		public bool IsComparisonOperation
		{
			get
			{
				// None counts as a comparison because EvaluateWithEnvironment evaluates it as
				// equality.
				switch (this.Operator)
				{
				    case FilterExpressionOperatorType.None:
				    case FilterExpressionOperatorType.Equal:
				    case FilterExpressionOperatorType.NotEqual:
				    case FilterExpressionOperatorType.GreaterThan:
				    case FilterExpressionOperatorType.GreaterThanOrEqual:
				    case FilterExpressionOperatorType.LessThan:
				    case FilterExpressionOperatorType.LessThanOrEqual:
				        return true;
				}
			    return false;
			}
		}

		public string PropertyName
		{
			get
			{
				// Returns a name only when the left child reports IsPropertyReference, then casts
				// it to PropertyReferenceFilterExpression; any other left child gives null.
				if (this._left == null || !this._left.IsPropertyReference)
				{
					return null;
				}
				return ((PropertyReferenceFilterExpression)this._left).PropertyReference;
			}
			set
			{
				this.Left = FilterExpression.Property(value);
			}
		}

		public bool HasPropertyName
		{
			get
			{
				return this._left != null && this._left.IsPropertyReference;
			}
		}

		public object Value
		{
			get
			{
				// Null comes back alike for a missing right child, a null literal and a
				// non-literal right child; use HasValue or Right to tell these apart.
				if (this._right == null)
				{
					return null;
				}
				if (this._right.IsNull)
				{
					return null;
				}
				if (!this._right.IsLiteral)
				{
					return null;
				}
				return ((LiteralFilterExpression)this._right).LiteralValue;
			}
			set
			{
				if (value == null)
				{
					this.Right = FilterExpression.NullLiteral();
					return;
				}
				this.Right = FilterExpression.Literal(value);
			}
		}

		public bool HasValue
		{
			get
			{
				// True for any right child, including a null literal or a non-literal expression.
				return this._right != null;
			}
		}

		public IFilterExpression Left
		{
			get
			{
				return this._left;
			}
			set
			{
				this._left = value;
				this._hasLeft = true;
                this.UpdateBooleanReturn();
			}
		}

		public bool HasLeft
		{
			get
			{
				return this._hasLeft;
			}
		}

		public IFilterExpression Right
		{
			get
			{
				return this._right;
			}
			set
			{
				this._right = value;
				this._hasRight = true;
                this.UpdateBooleanReturn();
			}
		}

		public bool HasRight
		{
			get
			{
				return this._hasRight;
			}
		}

		[System.Runtime.CompilerServices.KotlinClientNameAttribute("operation")]
		[System.Runtime.CompilerServices.SwiftClientNameAttribute("operation")]
		public FilterExpressionOperatorType Operator
		{
			get
			{
				return this._operator;
			}
			set
			{
				this._operator = value;
                this.UpdateBooleanReturn();
            }
		}

		public bool HasOperator
		{
			get
			{
				// None counts as no operator, even though it evaluates as equality.
				return this._operator != FilterExpressionOperatorType.None;
			}
		}

		protected bool IsBooleanOperation
		{
			get
			{
				// The six comparisons plus And, Or and Not count as boolean. None is not listed,
				// so a None node does not report a boolean return although it evaluates to a bool.
				switch (this.Operator)
				{
				    case FilterExpressionOperatorType.Equal:
				    case FilterExpressionOperatorType.NotEqual:
				    case FilterExpressionOperatorType.GreaterThan:
				    case FilterExpressionOperatorType.GreaterThanOrEqual:
				    case FilterExpressionOperatorType.LessThan:
				    case FilterExpressionOperatorType.LessThanOrEqual:
				    case FilterExpressionOperatorType.And:
				    case FilterExpressionOperatorType.Or:
				    case FilterExpressionOperatorType.Not:
				        return true;
				    default:
				        return false;
				}
			}
		}

		public override int Precedence
		{
			get
			{
				// Grouping gets 0, arithmetic 6 to 10 and comparisons 11 to 17, with IsOf at 15
				// from FunctionFilterExpression; And gets 18 and Or 19. None and any unlisted
				// operator get 99, the same as literals and property references.
				switch (this.Operator)
				{
				    case FilterExpressionOperatorType.None:
				        return 99;
				    case FilterExpressionOperatorType.Grouping:
				        return 0;
				    case FilterExpressionOperatorType.Not:
				        return 4;
				    case FilterExpressionOperatorType.Multiply:
				        return 6;
				    case FilterExpressionOperatorType.Divide:
				        return 7;
				    case FilterExpressionOperatorType.Modulo:
				        return 8;
				    case FilterExpressionOperatorType.Add:
				        return 9;
				    case FilterExpressionOperatorType.Subtract:
				        return 10;
				    case FilterExpressionOperatorType.LessThan:
				        return 11;
				    case FilterExpressionOperatorType.GreaterThan:
				        return 12;
				    case FilterExpressionOperatorType.LessThanOrEqual:
				        return 13;
				    case FilterExpressionOperatorType.GreaterThanOrEqual:
				        return 14;
				    case FilterExpressionOperatorType.Equal:
				        return 16;
				    case FilterExpressionOperatorType.NotEqual:
				        return 17;
				    case FilterExpressionOperatorType.And:
				        return 18;
				    case FilterExpressionOperatorType.Or:
				        return 19;
				    default:
				        return 99;
				}
			}
		}

		public override object EvaluateWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			// Add to Modulo go to arithmetic, None and the six comparisons go to comparison, and
			// And, Or and Not go to logical; any other operator throws NotImplementedException.
			switch (this.Operator)
			{
			    case FilterExpressionOperatorType.Add:
			    case FilterExpressionOperatorType.Subtract:
			    case FilterExpressionOperatorType.Multiply:
			    case FilterExpressionOperatorType.Divide:
			    case FilterExpressionOperatorType.Modulo:
			        return this.EvaluateArithmeticWithEnvironment(item, dataProvider, schema, environment);
			    case FilterExpressionOperatorType.None:
			    case FilterExpressionOperatorType.Equal:
			    case FilterExpressionOperatorType.NotEqual:
			    case FilterExpressionOperatorType.GreaterThan:
			    case FilterExpressionOperatorType.GreaterThanOrEqual:
			    case FilterExpressionOperatorType.LessThan:
			    case FilterExpressionOperatorType.LessThanOrEqual:
			        return this.EvaluateComparisonWithEnvironment(item, dataProvider, schema, environment);
			    case FilterExpressionOperatorType.And:
			    case FilterExpressionOperatorType.Or:
			    case FilterExpressionOperatorType.Not:
			        return this.EvaluateLogicalWithEnvironment(item, dataProvider, schema, environment);
			    case FilterExpressionOperatorType.Grouping:
			        // Grouping returns the left child's value when a left child exists, otherwise
			        // the right child's, otherwise null.
			        if (this.Left != null)
			        {
			            return this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			        }
			        if (this.Right == null)
			        {
			            return null;
			        }
			        return this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			    default:
			        throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Compares Left to Right and reduces the result to comparison, read as the left side relative to
		/// the right (&lt;0, 0, &gt;0). The operator then maps comparison to a bool. A missing side
		/// evaluates as null.
		/// </summary>
		private object EvaluateComparisonWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			object leftValue = null;
			object rightValue = null;
			// -1 is only a starting value: every path below assigns comparison before the operator
			// switch reads it, and two nulls also reach the text branch and end as 0 there.
			int comparison = -1;
			if (this.Left != null)
			{
				leftValue = this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (this.Right != null)
			{
				rightValue = this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (leftValue == null && rightValue == null)
			{
				comparison = 0;
			}
			// Any NaN float or double makes every operator false, NotEqual included: NaN != 1.0
			// gives false.
			if ((leftValue is float && float.IsNaN((float)leftValue)) || (rightValue is float && float.IsNaN((float)rightValue)) || (leftValue is double && double.IsNaN((double)leftValue)) || (rightValue is double && double.IsNaN((double)rightValue)))
			{
				return false;
			}
			// When one side is a double, the other is converted with ConvertToDouble, so null
			// becomes 0.0 and a DateTime becomes its tick count; 0.0 Equal null therefore gives
			// true. A non-numeric string throws FormatException here.
			if (leftValue is double && !(rightValue is double))
			{
				rightValue = OperationFilterExpression.ConvertToDouble(rightValue);
			}
			if (rightValue is double && !(leftValue is double))
			{
				leftValue = OperationFilterExpression.ConvertToDouble(leftValue);
			}
			// A DateTimeOffset compared with a DateTime is reduced to a DateTime. A zero offset
			// gives the UTC time, an offset matching the local zone at that clock time gives a
			// Local-kind time, and any other offset gives its clock time unconverted.
			// DateTime.CompareTo compares ticks and ignores Kind, so 10:00 against 10:00+02:00
			// compares equal.
			if (leftValue is DateTime && rightValue is DateTimeOffset)
			{
				DateTimeOffset rightDateTimeOffset = (DateTimeOffset)rightValue;
				if (rightDateTimeOffset.Offset.Equals(TimeSpan.Zero))
				{
					rightValue = rightDateTimeOffset.UtcDateTime;
				}
				else if (rightDateTimeOffset.Offset.Equals(TimeZoneInfo.Local.GetUtcOffset(rightDateTimeOffset.DateTime)))
				{
					rightValue = DateTime.SpecifyKind(rightDateTimeOffset.DateTime, DateTimeKind.Local);
				}
				else
				{
					rightValue = rightDateTimeOffset.DateTime;
				}
			}
			if (leftValue is DateTimeOffset && rightValue is DateTime)
			{
				DateTimeOffset leftDateTimeOffset = (DateTimeOffset)leftValue;
				if (leftDateTimeOffset.Offset.Equals(TimeSpan.Zero))
				{
					leftValue = leftDateTimeOffset.UtcDateTime;
				}
				else if (leftDateTimeOffset.Offset.Equals(TimeZoneInfo.Local.GetUtcOffset(leftDateTimeOffset.DateTime)))
				{
					leftValue = DateTime.SpecifyKind(leftDateTimeOffset.DateTime, DateTimeKind.Local);
				}
				else
				{
					leftValue = leftDateTimeOffset.DateTime;
				}
			}
			IComparable leftComparable = null;
			IComparable rightComparable = null;
			if (leftValue is IComparable)
			{
				leftComparable = (IComparable)leftValue;
			}
			if (rightValue is IComparable)
			{
				rightComparable = (IComparable)rightValue;
			}
			// Left CompareTo(null) is positive for ordinary values, and a zero is forced to -1 so
			// a non-null left never equals a null right. Implementations such as Int32 throw
			// ArgumentException for another type, so int 5 against long 5 throws rather than
			// comparing.
			if (leftComparable != null)
			{
				if (rightValue == null)
				{
					comparison = leftComparable.CompareTo(null);
					if (comparison == 0)
					{
						comparison = -1;
					}
				}
				else
				{
					comparison = leftComparable.CompareTo(rightValue);
				}
			}
			else if (rightComparable != null)
			{
				// With a null left, comparison is -1 only when the right value reports itself greater
				// than null; otherwise it is 1.
				if (leftValue == null)
				{
					int rightToNull = rightComparable.CompareTo(null);
					if (rightToNull == 0)
					{
						comparison = 1;
					}
					else
					{
						comparison = 1;
						if (rightToNull > 0)
						{
							comparison = -1;
						}
					}
				}
				else
				{
					// The right side compares itself to the left, so the sign is flipped: right
					// greater gives -1, equal gives 0, anything else 1.
					int rightToLeft = rightComparable.CompareTo(leftValue);
					comparison = 1;
					if (rightToLeft == 0)
					{
						comparison = 0;
					}
					if (rightToLeft > 0)
					{
						comparison = -1;
					}
				}
			}
			else
			{
				// Neither side is IComparable, so both are compared by their ToString texts with
				// culture-sensitive ordering, and a null text sorts below any text.
				string leftText = null;
				string rightText = null;
				if (leftValue != null)
				{
					leftText = leftValue.ToString();
				}
				if (rightValue != null)
				{
					rightText = rightValue.ToString();
				}
				if (leftText != null)
				{
					if (rightText == null)
					{
						comparison = 1;
					}
					else
					{
						comparison = leftText.CompareTo(rightText);
					}
				}
				else if (rightText != null)
				{
					comparison = -1;
				}
				else
				{
					comparison = 0;
				}
			}
			// The default case is reached only if this method runs for a non-comparison operator,
			// which the dispatch in EvaluateWithEnvironment does not do.
			switch (this.Operator)
			{
			    case FilterExpressionOperatorType.None:
			    case FilterExpressionOperatorType.Equal:
			        return comparison == 0;
			    case FilterExpressionOperatorType.GreaterThan:
			        return comparison > 0;
			    case FilterExpressionOperatorType.GreaterThanOrEqual:
			        return comparison >= 0;
			    case FilterExpressionOperatorType.LessThan:
			        return comparison < 0;
			    case FilterExpressionOperatorType.LessThanOrEqual:
			        return comparison <= 0;
			    case FilterExpressionOperatorType.NotEqual:
			        return comparison != 0;
			    default:
			        throw new InvalidOperationException();
			}
		}

		internal static double ConvertToDouble(object value)
		{
			if (value is DateTime)
			{
				return ((DateTime)value).Ticks;
			}
			return Convert.ToDouble(value);
		}

		internal static float ConvertToFloat(object value)
		{
			if (value is DateTime)
			{
				return ((DateTime)value).Ticks;
			}
			return (float)Convert.ToDouble(value);
		}

		internal static int ConvertToInt(object value)
		{
			if (value is DateTime)
			{
                // The tick count is narrowed by an unchecked cast, so only its low 32 bits survive
                // (16 in ConvertToShort) and the result does not track the date's size.
                return (int)((DateTime)value).Ticks;
			}
			return Convert.ToInt32(value);
		}

		internal static short ConvertToShort(object value)
		{
			if (value is DateTime)
			{
				return (short)((DateTime)value).Ticks;
			}
			return (short)Convert.ToInt32(value);
		}

		internal static long ConvertToLong(object value)
		{
			if (value is DateTime)
			{
				return ((DateTime)value).Ticks;
			}
			return Convert.ToInt64(value);
		}

		private object EvaluateLogicalWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			// Both children are evaluated before combining, so the right side runs even when the
			// left already decides And or Or.
			object leftValue = null;
			object rightValue = null;
			if (this.Left != null)
			{
				leftValue = this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (this.Right != null)
			{
				rightValue = this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			// Two nulls give false for every operator, Not included. A single null counts as
			// false, e.g. And(true, null) gives false and Or(null, true) gives true. Non-bool
			// values throw InvalidCastException at the casts below.
			if (rightValue == null && leftValue == null)
			{
				return false;
			}
			if (rightValue == null)
			{
				rightValue = false;
			}
			if (leftValue == null)
			{
				leftValue = false;
			}
			switch (this.Operator)
			{
			    case FilterExpressionOperatorType.And:
				    return (bool)leftValue && (bool)rightValue;
			    case FilterExpressionOperatorType.Not:
			        // Not negates the left child, or the right child when there is no left child.
			        if (this.Left == null)
			        {
			            return !(bool)rightValue;
			        }
			        return !(bool)leftValue;
			    case FilterExpressionOperatorType.Or:
			        return (bool)leftValue || (bool)rightValue;
			    default:
				    return false;
			}
		}

		private object EvaluateArithmeticWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			object leftValue = null;
			object rightValue = null;
			if (this.Left != null)
			{
				leftValue = this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (this.Right != null)
			{
				rightValue = this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			// A null side returns the other side unchanged, so 5 - null gives 5 and null - 3 gives
			// 3, not -3.
			if (leftValue == null)
			{
				return rightValue;
			}
			if (rightValue == null)
			{
				return leftValue;
			}
			// Types are tried in the order decimal, double, float, long, int, short, byte, and the
			// first that matches either side decides the arithmetic; int 7 plus double 0.5 gives
			// double 7.5. Decimal and integer division by zero throw DivideByZeroException, while
			// double and float give infinity or NaN.
			if (leftValue is decimal || rightValue is decimal)
			{
				leftValue = Convert.ToDecimal(leftValue);
				rightValue = Convert.ToDecimal(rightValue);
				switch (this.Operator)
				{
					case FilterExpressionOperatorType.Add:
						return (decimal)leftValue + (decimal)rightValue;
					case FilterExpressionOperatorType.Subtract:
						return (decimal)leftValue - (decimal)rightValue;
					case FilterExpressionOperatorType.Multiply:
						return (decimal)leftValue * (decimal)rightValue;
					case FilterExpressionOperatorType.Divide:
						return (decimal)leftValue / (decimal)rightValue;
					case FilterExpressionOperatorType.Modulo:
						return (decimal)leftValue % (decimal)rightValue;
				}
			}
			if (leftValue is double || rightValue is double)
			{
				leftValue = OperationFilterExpression.ConvertToDouble(leftValue);
				rightValue = OperationFilterExpression.ConvertToDouble(rightValue);
				switch (this.Operator)
				{
					case FilterExpressionOperatorType.Add:
						return (double)leftValue + (double)rightValue;
					case FilterExpressionOperatorType.Subtract:
						return (double)leftValue - (double)rightValue;
					case FilterExpressionOperatorType.Multiply:
						return (double)leftValue * (double)rightValue;
					case FilterExpressionOperatorType.Divide:
						return (double)leftValue / (double)rightValue;
					case FilterExpressionOperatorType.Modulo:
						return (double)leftValue % (double)rightValue;
				}
			}
			if (leftValue is float || rightValue is float)
			{
				leftValue = OperationFilterExpression.ConvertToFloat(leftValue);
				rightValue = OperationFilterExpression.ConvertToFloat(rightValue);
				switch (this.Operator)
				{
					case FilterExpressionOperatorType.Add:
						return (float)leftValue + (float)rightValue;
					case FilterExpressionOperatorType.Subtract:
						return (float)leftValue - (float)rightValue;
					case FilterExpressionOperatorType.Multiply:
						return (float)leftValue * (float)rightValue;
					case FilterExpressionOperatorType.Divide:
						return (float)leftValue / (float)rightValue;
					case FilterExpressionOperatorType.Modulo:
						return (float)leftValue % (float)rightValue;
				}
			}
			// Integer division truncates, so 7 / 2 gives 3. A DateTime paired with a long becomes
			// its tick count.
			if (leftValue is long || rightValue is long)
			{
				leftValue = OperationFilterExpression.ConvertToLong(leftValue);
				rightValue = OperationFilterExpression.ConvertToLong(rightValue);
				switch (this.Operator)
				{
					case FilterExpressionOperatorType.Add:
						return (long)leftValue + (long)rightValue;
					case FilterExpressionOperatorType.Subtract:
						return (long)leftValue - (long)rightValue;
					case FilterExpressionOperatorType.Multiply:
						return (long)leftValue * (long)rightValue;
					case FilterExpressionOperatorType.Divide:
						return (long)leftValue / (long)rightValue;
					case FilterExpressionOperatorType.Modulo:
						return (long)leftValue % (long)rightValue;
				}
			}
			if (leftValue is int || rightValue is int)
			{
				leftValue = OperationFilterExpression.ConvertToInt(leftValue);
				rightValue = OperationFilterExpression.ConvertToInt(rightValue);
				switch (this.Operator)
				{
					case FilterExpressionOperatorType.Add:
						return (int)leftValue + (int)rightValue;
					case FilterExpressionOperatorType.Subtract:
						return (int)leftValue - (int)rightValue;
					case FilterExpressionOperatorType.Multiply:
						return (int)leftValue * (int)rightValue;
					case FilterExpressionOperatorType.Divide:
						return (int)leftValue / (int)rightValue;
					case FilterExpressionOperatorType.Modulo:
						return (int)leftValue % (int)rightValue;
				}
			}
			// C# promotes short operands to int, so these results are boxed ints.
			if (leftValue is short || rightValue is short)
			{
				leftValue = OperationFilterExpression.ConvertToShort(leftValue);
				rightValue = OperationFilterExpression.ConvertToShort(rightValue);
				switch (this.Operator)
				{
					case FilterExpressionOperatorType.Add:
						return (short)leftValue + (short)rightValue;
					case FilterExpressionOperatorType.Subtract:
						return (short)leftValue - (short)rightValue;
					case FilterExpressionOperatorType.Multiply:
						return (short)leftValue * (short)rightValue;
					case FilterExpressionOperatorType.Divide:
						return (short)leftValue / (short)rightValue;
					case FilterExpressionOperatorType.Modulo:
						return (short)leftValue % (short)rightValue;
				}
			}
			// Bytes are cast without conversion: two bytes give an int result, and a byte paired
			// with a type not handled above throws InvalidCastException.
			if (leftValue is byte || rightValue is byte)
			{
				switch (this.Operator)
				{
					case FilterExpressionOperatorType.Add:
						return (byte)leftValue + (byte)rightValue;
					case FilterExpressionOperatorType.Subtract:
						return (byte)leftValue - (byte)rightValue;
					case FilterExpressionOperatorType.Multiply:
						return (byte)leftValue * (byte)rightValue;
					case FilterExpressionOperatorType.Divide:
						return (byte)leftValue / (byte)rightValue;
					case FilterExpressionOperatorType.Modulo:
						return (byte)leftValue % (byte)rightValue;
				}
			}
			// Pairs that match none of the numeric branches, such as two strings, throw
			// NotImplementedException.
			throw new NotImplementedException();
		}
	}
}
