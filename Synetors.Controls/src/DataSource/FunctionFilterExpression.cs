/*
 * Evaluates a function call over argument expressions for one data item. EvaluateWithEnvironment
 * first evaluates the arguments in order against the same item, data provider, schema and
 * environment, and keeps the first three results. It then switches on FunctionType to run a
 * string, date, rounding, type or environment operation on them, and most cases replace a null
 * argument with an empty string, 0 or 0.0 first. Cast and IsOf resolve a System.Type through
 * GetTargetType, which accepts a schema property type code or a type name handled by
 * GetLiteralTargetType; Cast then converts with CoerceType. Changing FunctionType calls
 * UpdateBooleanReturn, and ResolveHasBooleanReturn answers from IsBooleanFunction.
 */
namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class FunctionFilterExpression : FilterExpression, IFunctionFilterExpression, IFilterExpression
	{
		/// <summary>
		/// Ceiling is the function a parameterless instance evaluates until FunctionType is set.
		/// </summary>
		private FilterExpressionFunctionType _function = FilterExpressionFunctionType.Ceiling;

		/// <summary>
		/// Argument slots in order: slots 0, 1 and 2 become the first, second and third values in
		/// EvaluateWithEnvironment, and a null slot evaluates as a null argument.
		/// </summary>
		private FilterExpressionCollection _functionArguments = new FilterExpressionCollection();

		public FunctionFilterExpression()
		{
		}

		/// <summary>
		/// Arguments are appended in the given order, so position decides role, e.g.
		/// Substring(text, start, length).
		/// </summary>
		public FunctionFilterExpression(FilterExpressionFunctionType functionExpression, params IFilterExpression[] args)
		{
			this._function = functionExpression;
			for (int i = 0; i < args.Length; i++)
			{
				this._functionArguments.Add(args[i]);
			}
		}

		public override bool IsFunction
		{
			get
			{
				return true;
			}
		}

	    /// <summary>
	    /// Only Contains, EndsWith and StartsWith count as boolean here, whatever the arguments
	    /// are.
	    /// </summary>
	    protected override bool ResolveHasBooleanReturn()
	    {
	        return IsBooleanFunction;
	    }

		public FilterExpressionFunctionType FunctionType
		{
			get
			{
				return this._function;
			}
			set
			{
				this._function = value;
                this.UpdateBooleanReturn();
			}
		}

		protected bool IsBooleanFunction
		{
			get
			{
				switch (this.FunctionType)
				{
				    case FilterExpressionFunctionType.Contains:
				    case FilterExpressionFunctionType.EndsWith:
				    case FilterExpressionFunctionType.StartsWith:
				        return true;
				    default:
				        return false;
				}
			}
		}


		public FilterExpressionCollection FunctionArguments
		{
			get
			{
				return this._functionArguments;
			}
		}

		public bool HasFunctionArguments
		{
			get
			{
				// Counts slots including null ones, so a collection holding a single null entry
				// still reports arguments.
				return this._functionArguments.All.Count > 0;
			}
		}

		public override object EvaluateWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			object firstValue = null;
			object secondValue = null;
			object thirdValue = null;
			// At most indexes 0 to 4 are evaluated, because the break runs after index 4 has been
			// evaluated, and only indexes 0 to 2 are stored. With six arguments, 3 and 4 are
			// evaluated and dropped, and 5 is never evaluated.
			System.Collections.Generic.IList<IFilterExpression> all = this.FunctionArguments.All;
			if (all.Count > 0)
			{
				int i = 0;
				while (i < all.Count)
				{
					object argumentValue = null;
					if (all[i] != null)
					{
						argumentValue = all[i].EvaluateWithEnvironment(item, dataProvider, schema, environment);
					}
					switch (i)
					{
					    case 0:
					        firstValue = argumentValue;
					        break;
					    case 1:
					        secondValue = argumentValue;
					        break;
					    case 2:
					        thirdValue = argumentValue;
					        break;
					}
					if (i > 3)
					{
						break;
					}
					i++;
				}
			}
			// String cases unbox with (string), so a non-string argument such as an int throws
			// InvalidCastException instead of being converted.
			FilterExpressionFunctionType functionType = this.FunctionType;
			switch (functionType)
			{
				case FilterExpressionFunctionType.Length:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					// Example: "abc" gives 3; a missing or null argument gives 0.
					return ((string)firstValue).Length;
				case FilterExpressionFunctionType.IndexOf:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					if (secondValue == null)
					{
                        secondValue = "";
					}
					// Example: "hello" and "l" give 2; no match gives -1, and an empty search
					// string gives 0.
					return ((string)firstValue).IndexOf((string)secondValue);
				case FilterExpressionFunctionType.Replace:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					if (secondValue == null)
					{
                        secondValue = "";
					}
					if (thirdValue == null)
					{
                        thirdValue = "";
					}
					// A missing search string becomes empty, which string.Replace rejects with
					// ArgumentException. A missing replacement removes matches, e.g. ("a-b", "-",
					// null) gives "ab".
					return ((string)firstValue).Replace((string)secondValue, (string)thirdValue);
				case FilterExpressionFunctionType.Substring:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					if (secondValue == null)
					{
                        secondValue = 0;
					}
					// The (int) unboxing needs boxed ints, so a long or double start throws
					// InvalidCastException. Example: ("abcdef", 2, 3) gives "cde" and ("abcdef",
					// 2) gives "cdef"; a start past the end throws ArgumentOutOfRangeException.
					if (thirdValue != null)
					{
						return ((string)firstValue).Substring((int)secondValue, (int)thirdValue);
					}
					return ((string)firstValue).Substring((int)secondValue);
				case FilterExpressionFunctionType.Contains:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					if (secondValue == null)
					{
                        secondValue = "";
					}
					// An empty search string is contained in every string, so a missing second
					// argument makes this true.
					return ((string)firstValue).Contains((string)secondValue);
				case FilterExpressionFunctionType.ToLower:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					// ToLower and ToUpper without arguments use the current culture's casing
					// rules.
					return ((string)firstValue).ToLower();
				case FilterExpressionFunctionType.ToUpper:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					return ((string)firstValue).ToUpper();
				case FilterExpressionFunctionType.Trim:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					return ((string)firstValue).Trim();
				case FilterExpressionFunctionType.Concat:
					if (firstValue == null)
					{
                        firstValue = "";
					}
					if (secondValue == null)
					{
                        secondValue = "";
					}
					// Only two arguments are joined and a third is ignored, e.g. ("ab", null)
					// gives "ab".
					return (string)firstValue + (string)secondValue;
				// Date parts return int 0 for null. DateTimeOffset is tested first because
				// unboxing it as DateTime throws, and any other type throws InvalidCastException.
				// The offset's own clock time is used, not UTC.
				case FilterExpressionFunctionType.Day:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)firstValue).Day;
					}
					return ((System.DateTime)firstValue).Day;
				case FilterExpressionFunctionType.Hour:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)firstValue).Hour;
					}
					return ((System.DateTime)firstValue).Hour;
				case FilterExpressionFunctionType.Minute:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)firstValue).Minute;
					}
					return ((System.DateTime)firstValue).Minute;
				case FilterExpressionFunctionType.Month:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)firstValue).Month;
					}
					return ((System.DateTime)firstValue).Month;
				case FilterExpressionFunctionType.Year:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)firstValue).Year;
					}
					return ((System.DateTime)firstValue).Year;
				case FilterExpressionFunctionType.Second:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)firstValue).Second;
					}
					return ((System.DateTime)firstValue).Second;
				// Returns the date portion as a midnight DateTime for either input type, but int 0
				// for null, so callers can receive two different result types.
				case FilterExpressionFunctionType.Date:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)firstValue).Date;
					}
					return ((System.DateTime)firstValue).Date;
				// The whole value is returned unchanged, date part included.
				case FilterExpressionFunctionType.Time:
					if (firstValue == null)
					{
						return 0;
					}
					if (firstValue is System.DateTimeOffset)
					{
						return (System.DateTimeOffset)firstValue;
					}
					return (System.DateTime)firstValue;
				case FilterExpressionFunctionType.Round:
				{
					// Decimal input keeps decimal arithmetic. Everything else goes through
					// ConvertToDouble, so a DateTime is rounded as its tick count. Math.Round
					// sends halves to even: 2.5 gives 2.0 and 3.5 gives 4.0.
					if (firstValue == null)
					{
						firstValue = 0.0;
					}
					if (firstValue is decimal)
					{
						return System.Math.Round((decimal)firstValue);
					}
					if (!(firstValue is double))
					{
						firstValue = OperationFilterExpression.ConvertToDouble(firstValue);
					}
					return System.Math.Round((double)firstValue);
				}
				case FilterExpressionFunctionType.Ceiling:
				{
					// Example: 1.2 gives 2.0, -1.2 gives -1.0, and a null argument gives 0.0.
					if (firstValue == null)
					{
						firstValue = 0.0;
					}
					if (firstValue is decimal)
					{
						return System.Math.Ceiling((decimal)firstValue);
					}
					if (!(firstValue is double))
					{
						firstValue = OperationFilterExpression.ConvertToDouble(firstValue);
					}
					return System.Math.Ceiling((double)firstValue);
				}
				case FilterExpressionFunctionType.Floor:
				{
					// Example: -1.2 gives -2.0 and 1.9 gives 1.0.
					if (firstValue == null)
					{
						firstValue = 0.0;
					}
					if (firstValue is decimal)
					{
						return System.Math.Floor((decimal)firstValue);
					}
					if (!(firstValue is double))
					{
						firstValue = OperationFilterExpression.ConvertToDouble(firstValue);
					}
					return System.Math.Floor((double)firstValue);
				}
				// Nested switches split the remaining cases; a function type none of them handles
				// breaks out to the NotImplementedException at the end.
				default:
					switch (functionType)
					{
						case FilterExpressionFunctionType.EndsWith:
							if (firstValue == null)
							{
								firstValue = "";
							}
							if (secondValue == null)
							{
								secondValue = "";
							}
							return ((string)firstValue).EndsWith((string)secondValue);
						case FilterExpressionFunctionType.StartsWith:
							if (firstValue == null)
							{
								firstValue = "";
							}
							if (secondValue == null)
							{
								secondValue = "";
							}
							return ((string)firstValue).StartsWith((string)secondValue);
						default:
							switch (functionType)
							{
								case FilterExpressionFunctionType.Cast:
								{
									// The second argument names the target type, and the first is
									// also passed as the literal, so with ObjectValue a string
									// first value is itself read as a type name. GetTargetType
									// falls back to typeof(object), and CoerceType returns the
									// value unchanged for an object target.
									System.Type targetType = this.GetTargetType(secondValue, firstValue);
									if (firstValue == null)
									{
										return null;
									}
									if (targetType == null)
									{
										return null;
									}
									return this.CoerceType(firstValue, targetType);
								}
								case FilterExpressionFunctionType.IsOf:
								{
									// Here the third argument supplies the type name used with
									// ObjectValue, and a null value matches any type.
									// IsAssignableFrom does no numeric widening: 5 with "Int32"
									// gives true, 5 with "long" gives false, and an object target
									// accepts everything.
									System.Type targetType = this.GetTargetType(secondValue, thirdValue);
									if (firstValue == null)
									{
										return true;
									}
									if (targetType == null)
									{
										return false;
									}
									if (targetType.IsAssignableFrom(firstValue.GetType()))
									{
										return true;
									}
									return false;
								}
								case FilterExpressionFunctionType.Now:
								{
									// Arguments are evaluated but ignored, and local time is read
									// again on each evaluation, so it can differ between items.
									return System.DateTime.Now;
								}
								// The first argument is the variable name; with no environment or
								// no such variable the result is null rather than an error.
								case FilterExpressionFunctionType.Env:
									if (firstValue == null)
									{
										firstValue = "";
									}
									if (environment != null && environment.HasVariable((string)firstValue))
									{
										return environment.GetVariableValue((string)firstValue);
									}
									return null;
							}
							break;
					}
					break;
			}
			throw new System.NotImplementedException();
		}

		public override int Precedence
		{
			get
			{
				// Against the operator table in OperationFilterExpression, IsOf (15) sits between
				// GreaterThanOrEqual (14) and Equal (16), Cast (5) sits between Not (4) and
				// Multiply (6), and every other function gets 2.
				switch (this.FunctionType)
				{
					case FilterExpressionFunctionType.IsOf:
						return 15;
					case FilterExpressionFunctionType.Cast:
						return 5;
					default:
						return 2;
				}
			}
		}

		/// <summary>
		/// A short target also goes through Convert.ToInt32 and yields a boxed int, while double,
		/// float, object and any unlisted target return the value as given. Null becomes "" for
		/// string targets. The Convert methods throw FormatException or OverflowException on bad
		/// input, and Convert.ToInt32 rounds halves to even, so 3.5 gives 4 and 2.5 gives 2.
		/// </summary>
		private object CoerceType(object val, System.Type targetType)
		{
			if (targetType == typeof(string))
			{
				if (val == null)
				{
					return "";
				}
				return val.ToString();
			}
			else if (targetType == typeof(int) || targetType == typeof(short) || targetType == typeof(int))
			{
				return System.Convert.ToInt32(val);
			}
			else if (targetType == typeof(bool))
			{
				return System.Convert.ToBoolean(val);
			}
			else if (targetType == typeof(byte))
			{
				return System.Convert.ToByte(val);
			}
			else if (targetType == typeof(System.DateTime))
			{
				return System.Convert.ToDateTime(val);
			}
			else if (targetType == typeof(System.DateTimeOffset))
			{
				if (val is System.DateTimeOffset)
				{
					return (System.DateTimeOffset)val;
				}
				// A DateTime goes through the implicit DateTimeOffset conversion, which takes the
				// local offset unless its Kind is Utc.
				return (System.DateTimeOffset)System.Convert.ToDateTime(val);
			}
			else if (targetType == typeof(long) || targetType == typeof(long))
			{
				return System.Convert.ToInt64(val);
			}
			else if (targetType == typeof(decimal))
			{
				return System.Convert.ToDecimal(val);
			}
			else if (targetType == typeof(sbyte))
			{
				return System.Convert.ToSByte(val);
			}
			return val;
		}

		private System.Type GetTargetType(object propertyType, object literalValue)
		{
			// propertyType is checked first: a DataSourceSchemaPropertyType, or an int taken as
			// its code, maps to a CLR type, and an unmatched code falls through to object. A
			// string is treated as a type name. literalValue matters only for ObjectValue.
			if (propertyType is DataSourceSchemaPropertyType || propertyType is int)
			{
				switch ((DataSourceSchemaPropertyType)propertyType)
				{
				    case DataSourceSchemaPropertyType.BooleanValue:
				        return typeof(bool);
				    case DataSourceSchemaPropertyType.ByteValue:
				        return typeof(byte);
				    case DataSourceSchemaPropertyType.DateTimeOffsetValue:
				        return typeof(System.DateTimeOffset);
				    case DataSourceSchemaPropertyType.DateTimeValue:
				        return typeof(System.DateTime);
				    case DataSourceSchemaPropertyType.DecimalValue:
				        return typeof(decimal);
				    case DataSourceSchemaPropertyType.DoubleValue:
				        return typeof(double);
				    case DataSourceSchemaPropertyType.IntValue:
				        return typeof(int);
				    case DataSourceSchemaPropertyType.LongValue:
				        return typeof(long);
				    case DataSourceSchemaPropertyType.ObjectValue:
				        if (literalValue != null && literalValue is string)
				        {
				            return this.GetLiteralTargetType((string)literalValue);
				        }
				        return typeof(object);
				    case DataSourceSchemaPropertyType.ShortValue:
				        return typeof(short);
				    case DataSourceSchemaPropertyType.SingleValue:
				        return typeof(float);
				    case DataSourceSchemaPropertyType.StringValue:
				        return typeof(string);
				}
			}
			if (propertyType is string)
			{
				return this.GetLiteralTargetType((string)propertyType);
			}
			return typeof(object);
		}

		private System.Type GetLiteralTargetType(string literalValue)
		{
			// Matching is exact and case-sensitive, so "INT32" gives object. The SByte names map
			// to byte, the Time names map to DateTime, and any unknown name gives object.
			switch (literalValue)
			{
			    case "Edm.Boolean":
			    case "Boolean":
			    case "bool":
			    case "boolean":
			        return typeof(bool);
			    case "Edm.Byte":
			    case "Byte":
			    case "byte":
			    case "Edm.SByte":
			    case "SByte":
			        return typeof(byte);
			    case "Edm.DateTimeOffset":
			    case "DateTimeOffset":
			        return typeof(System.DateTimeOffset);
			    case "Edm.DateTime":
			    case "DateTime":
			    case "Calendar":
			    case "datetime":
			    case "calendar":
			    case "Edm.Time":
			    case "Time":
			    case "time":
			        return typeof(System.DateTime);
			    case "Edm.Decimal":
			    case "Decimal":
			    case "decimal":
			        return typeof(decimal);
			    case "Edm.Double":
			    case "Double":
			    case "double":
			        return typeof(double);
			    case "Edm.Float":
			    case "Float":
			    case "float":
			    case "Edm.Single":
			    case "Single":
			    case "single":
			        return typeof(float);
			    case "Edm.Int16":
			    case "Int16":
			    case "Short":
			    case "short":
			        return typeof(short);
			    case "Edm.Int32":
			    case "Int32":
			    case "int":
			    case "Integer":
			        return typeof(int);
			    case "Edm.Int64":
			    case "Int64":
			    case "long":
			    case "Long":
			        return typeof(long);
			    case "Edm.String":
			    case "String":
			    case "string":
			        return typeof(string);
			}
			return typeof(object);
		}
	}
}
