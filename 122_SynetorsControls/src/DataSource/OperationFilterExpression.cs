using System;


namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Node of the form Left operator Right. PropertyName wraps a name into a property reference on
	/// Left, and Value wraps an object into a literal on Right.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class OperationFilterExpression : FilterExpression, IOperationFilterExpression, IFilterExpression
	{
		private IFilterExpression _left;

		/// <summary>
		/// _hasLeft and _hasRight are set only by the Left and Right setters, and so by
		/// PropertyName and Value. Constructors that take an IFilterExpression write the fields
		/// directly and leave the flags false.
		/// </summary>
		private bool _hasLeft;

		private IFilterExpression _right;

		private bool _hasRight;

		private FilterExpressionOperatorType _operator;

		public OperationFilterExpression()
		{
		}

		public OperationFilterExpression(IFilterExpression left, FilterExpressionOperatorType op, IFilterExpression right)
		{
			this._left = left;
			this._operator = op;
			this._right = right;
		}

		public OperationFilterExpression(string propertyName, FilterExpressionOperatorType op, IFilterExpression right)
		{
			this.PropertyName = propertyName;
			this._operator = op;
			this._right = right;
		}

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

	    /// <summary>
	    /// The result is boolean for comparisons and logical operators. None evaluates as equality
	    /// but is not counted as boolean here.
	    /// </summary>
	    protected override bool ResolveHasBooleanReturn()
	    {
	        return IsBooleanOperation;
	    }

		public bool IsComparisonOperation
		{
			get
			{
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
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

		/// <summary>
		/// Only a literal Right is read back. A null literal, a non-literal Right or no Right all
		/// give null.
		/// </summary>
		public object Value
		{
			get
			{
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
				// Null is stored as a null literal, so Right stays non-null and HasValue is true
				// even after Value = null.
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
				// True for any Right, literal or not, while Value returns only literals.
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
				return (int)this._operator != 0;
			}
		}

		protected bool IsBooleanOperation
		{
			get
			{
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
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

		/// <summary>
		/// Ranks across node types: Grouping 0, functions 2, Not 4, Cast 5, arithmetic 6 to 10,
		/// comparisons 11 to 17, IsOf 15, And 18, Or 19. None, unknown operators, literals and
		/// property references all rank 99. Every operator has its own rank, so even Multiply and
		/// Divide differ.
		/// </summary>
		public override int Precedence
		{
			get
			{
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
			    // Grouping evaluates to its inner expression, preferring Left over Right. An empty
			    // group gives null.
			    case FilterExpressionOperatorType.Grouping:
			        if (this.Left != null)
			        {
			            return this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			        }
			        if (this.Right == null)
			        {
			            return null;
			        }
			        return this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			    // Operators outside the sets listed above throw.
			    default:
			        throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Compares Left to Right and reduces the result to num, read as the left side relative to
		/// the right (&lt;0, 0, &gt;0). The operator then maps num to a bool. A missing side
		/// evaluates as null.
		/// </summary>
		private object EvaluateComparisonWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			object obj = null;
			object obj2 = null;
			int num = -1;
			if (this.Left != null)
			{
				obj = this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (this.Right != null)
			{
				obj2 = this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (obj == null && obj2 == null)
			{
				num = 0;
			}
			// Any NaN operand makes every comparison false, NotEqual included.
			if ((obj is float && float.IsNaN((float)obj)) || (obj2 is float && float.IsNaN((float)obj2)) || (obj is double && double.IsNaN((double)obj)) || (obj2 is double && double.IsNaN((double)obj2)))
			{
				return false;
			}
			// When one side is double, the other goes through ConvertToDouble. So int 5 equals
			// 5.0, a DateTime becomes its tick count, and a null opposite a double becomes 0.
			if (obj is double && !(obj2 is double))
			{
				obj2 = OperationFilterExpression.ConvertToDouble(obj2);
			}
			if (obj2 is double && !(obj is double))
			{
				obj = OperationFilterExpression.ConvertToDouble(obj);
			}
			// A DateTimeOffset paired with a DateTime is reduced to a DateTime. A zero offset
			// gives the UTC value, and an offset that matches the local zone at that wall time
			// gives a Local value. Any other offset keeps the wall-clock time and drops the
			// offset. DateTime.CompareTo ignores Kind, so 10:00 +00:00 equals a DateTime of 10:00.
			if (obj is DateTime && obj2 is DateTimeOffset)
			{
				DateTimeOffset dateTimeOffset = (DateTimeOffset)obj2;
				if (dateTimeOffset.Offset.Equals(TimeSpan.Zero))
				{
					obj2 = dateTimeOffset.UtcDateTime;
				}
				else if (dateTimeOffset.Offset.Equals(TimeZoneInfo.Local.GetUtcOffset(dateTimeOffset.DateTime)))
				{
					obj2 = DateTime.SpecifyKind(dateTimeOffset.DateTime, DateTimeKind.Local);
				}
				else
				{
					obj2 = dateTimeOffset.DateTime;
				}
			}
			// Same reduction when the DateTimeOffset is on the left.
			if (obj is DateTimeOffset && obj2 is DateTime)
			{
				DateTimeOffset dateTimeOffset2 = (DateTimeOffset)obj;
				if (dateTimeOffset2.Offset.Equals(TimeSpan.Zero))
				{
					obj = dateTimeOffset2.UtcDateTime;
				}
				else if (dateTimeOffset2.Offset.Equals(TimeZoneInfo.Local.GetUtcOffset(dateTimeOffset2.DateTime)))
				{
					obj = DateTime.SpecifyKind(dateTimeOffset2.DateTime, DateTimeKind.Local);
				}
				else
				{
					obj = dateTimeOffset2.DateTime;
				}
			}
			IComparable comparable = null;
			IComparable comparable2 = null;
			if (obj is IComparable)
			{
				comparable = (IComparable)obj;
			}
			if (obj2 is IComparable)
			{
				comparable2 = (IComparable)obj2;
			}
			// When the left side is comparable, only its CompareTo is used, so the right value
			// must be a type that CompareTo accepts.
			if (comparable != null)
			{
				if (obj2 == null)
				{
					// A CompareTo(null) result of 0 is forced to -1, so a non-null comparable
					// never equals null.
					num = comparable.CompareTo(null);
					if (num == 0)
					{
						num = -1;
					}
				}
				else
				{
					num = comparable.CompareTo(obj2);
				}
			}
			else if (comparable2 != null)
			{
				// With a null left, num is -1 only when the right value reports itself greater
				// than null; otherwise it is 1.
				if (obj == null)
				{
					int num2 = comparable2.CompareTo(null);
					if (num2 == 0)
					{
						num = 1;
					}
					else
					{
						num = 1;
						if (num2 > 0)
						{
							num = -1;
						}
					}
				}
				else
				{
					int num3 = comparable2.CompareTo(obj);
					num = 1;
					if (num3 == 0)
					{
						num = 0;
					}
					if (num3 > 0)
					{
						num = -1;
					}
				}
			}
			else
			{
				// Neither side is IComparable, so both are compared as their ToString() text, with
				// null below any text.
				string text = null;
				string text2 = null;
				if (obj != null)
				{
					text = obj.ToString();
				}
				if (obj2 != null)
				{
					text2 = obj2.ToString();
				}
				if (text != null)
				{
					if (text2 == null)
					{
						num = 1;
					}
					else
					{
						num = text.CompareTo(text2);
					}
				}
				else if (text2 != null)
				{
					num = -1;
				}
				else
				{
					num = 0;
				}
			}
			switch (this.Operator)
			{
			    // None is treated as Equal.
			    case FilterExpressionOperatorType.None:
			    case FilterExpressionOperatorType.Equal:
			        return num == 0;
			    case FilterExpressionOperatorType.GreaterThan:
			        return num > 0;
			    case FilterExpressionOperatorType.GreaterThanOrEqual:
			        return num >= 0;
			    case FilterExpressionOperatorType.LessThan:
			        return num < 0;
			    case FilterExpressionOperatorType.LessThanOrEqual:
			        return num <= 0;
			    case FilterExpressionOperatorType.NotEqual:
			        return num != 0;
			    default:
			        throw new InvalidOperationException();
			}
		}

		internal static double ConvertToDouble(object x)
		{
			if (x is DateTime)
			{
				return ((DateTime)x).Ticks;
			}
			return Convert.ToDouble(x);
		}

		internal static float ConvertToFloat(object x)
		{
			if (x is DateTime)
			{
				return ((DateTime)x).Ticks;
			}
			return (float)Convert.ToDouble(x);
		}

		internal static int ConvertToInt(object x)
		{
			if (x is DateTime)
			{
                return (int)((DateTime)x).Ticks;
			}
			return Convert.ToInt32(x);
		}

		internal static short ConvertToShort(object x)
		{
			if (x is DateTime)
			{
				return (short)((DateTime)x).Ticks;
			}
			return (short)Convert.ToInt32(x);
		}

		internal static long ConvertToLong(object x)
		{
			if (x is DateTime)
			{
				return ((DateTime)x).Ticks;
			}
			return Convert.ToInt64(x);
		}

		/// <summary>
		/// A null side counts as false, and two null sides give false. Not negates Left when
		/// present, else Right. Both sides are always evaluated before combining, and a non-bool
		/// result makes the cast throw.
		/// </summary>
		private object EvaluateLogicalWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			object obj = null;
			object obj2 = null;
			if (this.Left != null)
			{
				obj = this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (this.Right != null)
			{
				obj2 = this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (obj2 == null && obj == null)
			{
				return false;
			}
			if (obj2 == null)
			{
				obj2 = false;
			}
			if (obj == null)
			{
				obj = false;
			}
			switch (this.Operator)
			{
			    case FilterExpressionOperatorType.And:
				    return (bool)obj && (bool)obj2;
			    case FilterExpressionOperatorType.Not:
			        if (this.Left == null)
			        {
			            return !(bool)obj2;
			        }
			        return !(bool)obj;
			    case FilterExpressionOperatorType.Or:
			        return (bool)obj || (bool)obj2;
			    default:
				    return false;
			}
		}

		/// <summary>
		/// If either side is null, the other is returned unchanged whatever the operator, so null *
		/// 4 gives 4.
		/// </summary>
		private object EvaluateArithmeticWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			object obj = null;
			object obj2 = null;
			if (this.Left != null)
			{
				obj = this.Left.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (this.Right != null)
			{
				obj2 = this.Right.EvaluateWithEnvironment(item, dataProvider, schema, environment);
			}
			if (obj == null)
			{
				return obj2;
			}
			if (obj2 == null)
			{
				return obj;
			}
			// The first of decimal, double, float, long, int and short found on either side
			// decides the arithmetic, and the other side is converted to it. So int + double gives
			// a double, and decimal + double gives a decimal.
			if (obj is decimal || obj2 is decimal)
			{
				obj = Convert.ToDecimal(obj);
				obj2 = Convert.ToDecimal(obj2);
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
				{
					case FilterExpressionOperatorType.Add:
						return (decimal)obj + (decimal)obj2;
					case FilterExpressionOperatorType.Subtract:
						return (decimal)obj - (decimal)obj2;
					case FilterExpressionOperatorType.Multiply:
						return (decimal)obj * (decimal)obj2;
					case FilterExpressionOperatorType.Divide:
						return (decimal)obj / (decimal)obj2;
					case FilterExpressionOperatorType.Modulo:
						return (decimal)obj % (decimal)obj2;
				}
			}
			// Double division by zero gives infinity or NaN, whereas the decimal, long and int
			// branches throw DivideByZeroException.
			if (obj is double || obj2 is double)
			{
				obj = OperationFilterExpression.ConvertToDouble(obj);
				obj2 = OperationFilterExpression.ConvertToDouble(obj2);
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
				{
					case FilterExpressionOperatorType.Add:
						return (double)obj + (double)obj2;
					case FilterExpressionOperatorType.Subtract:
						return (double)obj - (double)obj2;
					case FilterExpressionOperatorType.Multiply:
						return (double)obj * (double)obj2;
					case FilterExpressionOperatorType.Divide:
						return (double)obj / (double)obj2;
					case FilterExpressionOperatorType.Modulo:
						return (double)obj % (double)obj2;
				}
			}
			if (obj is float || obj2 is float)
			{
				obj = OperationFilterExpression.ConvertToFloat(obj);
				obj2 = OperationFilterExpression.ConvertToFloat(obj2);
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
				{
					case FilterExpressionOperatorType.Add:
						return (float)obj + (float)obj2;
					case FilterExpressionOperatorType.Subtract:
						return (float)obj - (float)obj2;
					case FilterExpressionOperatorType.Multiply:
						return (float)obj * (float)obj2;
					case FilterExpressionOperatorType.Divide:
						return (float)obj / (float)obj2;
					case FilterExpressionOperatorType.Modulo:
						return (float)obj % (float)obj2;
				}
			}
			if (obj is long || obj2 is long)
			{
				obj = OperationFilterExpression.ConvertToLong(obj);
				obj2 = OperationFilterExpression.ConvertToLong(obj2);
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
				{
					case FilterExpressionOperatorType.Add:
						return (long)obj + (long)obj2;
					case FilterExpressionOperatorType.Subtract:
						return (long)obj - (long)obj2;
					case FilterExpressionOperatorType.Multiply:
						return (long)obj * (long)obj2;
					case FilterExpressionOperatorType.Divide:
						return (long)obj / (long)obj2;
					case FilterExpressionOperatorType.Modulo:
						return (long)obj % (long)obj2;
				}
			}
			if (obj is int || obj2 is int)
			{
				obj = OperationFilterExpression.ConvertToInt(obj);
				obj2 = OperationFilterExpression.ConvertToInt(obj2);
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
				{
					case FilterExpressionOperatorType.Add:
						return (int)obj + (int)obj2;
					case FilterExpressionOperatorType.Subtract:
						return (int)obj - (int)obj2;
					case FilterExpressionOperatorType.Multiply:
						return (int)obj * (int)obj2;
					case FilterExpressionOperatorType.Divide:
						return (int)obj / (int)obj2;
					case FilterExpressionOperatorType.Modulo:
						return (int)obj % (int)obj2;
				}
			}
			// C# promotes short operands to int, so this branch returns a boxed int.
			if (obj is short || obj2 is short)
			{
				obj = OperationFilterExpression.ConvertToShort(obj);
				obj2 = OperationFilterExpression.ConvertToShort(obj2);
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
				{
					case FilterExpressionOperatorType.Add:
						return (short)obj + (short)obj2;
					case FilterExpressionOperatorType.Subtract:
						return (short)obj - (short)obj2;
					case FilterExpressionOperatorType.Multiply:
						return (short)obj * (short)obj2;
					case FilterExpressionOperatorType.Divide:
						return (short)obj / (short)obj2;
					case FilterExpressionOperatorType.Modulo:
						return (short)obj % (short)obj2;
				}
			}
			if (obj is byte || obj2 is byte)
			{
				FilterExpressionOperatorType @operator = this.Operator;
				switch (@operator)
				{
					case FilterExpressionOperatorType.Add:
						return (byte)obj + (byte)obj2;
					case FilterExpressionOperatorType.Subtract:
						return (byte)obj - (byte)obj2;
					case FilterExpressionOperatorType.Multiply:
						return (byte)obj * (byte)obj2;
					case FilterExpressionOperatorType.Divide:
						return (byte)obj / (byte)obj2;
					case FilterExpressionOperatorType.Modulo:
						return (byte)obj % (byte)obj2;
				}
			}
			// Operand types outside the chain above, such as two strings, throw.
			throw new NotImplementedException();
		}
	}
}
