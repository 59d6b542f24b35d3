namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Function call node. The first argument is the subject; the second and third supply whatever
	/// extra operands the function needs.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class FunctionFilterExpression : FilterExpression, IFunctionFilterExpression, IFilterExpression
	{
		/// <summary>
		/// A default-constructed node evaluates as Ceiling until FunctionType is set.
		/// </summary>
		private FilterExpressionFunctionType _function = FilterExpressionFunctionType.Ceiling;

		private FilterExpressionCollection _functionArguments = new FilterExpressionCollection();

		public FunctionFilterExpression()
		{
		}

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
				FilterExpressionFunctionType functionType = this.FunctionType;
				switch (functionType)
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
				return this._functionArguments.All.Count > 0;
			}
		}

		public override object EvaluateWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			object obj = null;
			object obj2 = null;
			object obj3 = null;
			// Only the first three argument values are kept. Arguments at index 3 and 4 are still
			// evaluated and then discarded, and evaluation stops after index 4. A null argument
			// evaluates as null.
			System.Collections.Generic.IList<IFilterExpression> all = this.FunctionArguments.All;
			if (all.Count > 0)
			{
				int i = 0;
				while (i < all.Count)
				{
					object obj4 = null;
					if (all[i] != null)
					{
						obj4 = all[i].EvaluateWithEnvironment(item, dataProvider, schema, environment);
					}
					switch (i)
					{
					    case 0:
					        obj = obj4;
					        break;
					    case 1:
					        obj2 = obj4;
					        break;
					    case 2:
					        obj3 = obj4;
					        break;
					}
					if (i > 3)
					{
						break;
					}
					i++;
				}
			}
			FilterExpressionFunctionType functionType = this.FunctionType;
			switch (functionType)
			{
				// String functions treat null as empty text, so Length of null is 0. A non-string
				// value makes the string cast throw.
				case FilterExpressionFunctionType.Length:
					if (obj == null)
					{
                        obj = "";
					}
					return ((string)obj).Length;
				case FilterExpressionFunctionType.IndexOf:
					if (obj == null)
					{
                        obj = "";
					}
					if (obj2 == null)
					{
                        obj2 = "";
					}
					return ((string)obj).IndexOf((string)obj2);
				case FilterExpressionFunctionType.Replace:
					if (obj == null)
					{
                        obj = "";
					}
					if (obj2 == null)
					{
                        obj2 = "";
					}
					if (obj3 == null)
					{
                        obj3 = "";
					}
					return ((string)obj).Replace((string)obj2, (string)obj3);
				// Start defaults to 0 and length is optional. Both must be boxed ints, and
				// out-of-range values make Substring throw.
				case FilterExpressionFunctionType.Substring:
					if (obj == null)
					{
                        obj = "";
					}
					if (obj2 == null)
					{
                        obj2 = 0;
					}
					if (obj3 != null)
					{
						return ((string)obj).Substring((int)obj2, (int)obj3);
					}
					return ((string)obj).Substring((int)obj2);
				case FilterExpressionFunctionType.Contains:
					if (obj == null)
					{
                        obj = "";
					}
					if (obj2 == null)
					{
                        obj2 = "";
					}
					return ((string)obj).Contains((string)obj2);
				// ToLower and ToUpper follow the current culture.
				case FilterExpressionFunctionType.ToLower:
					if (obj == null)
					{
                        obj = "";
					}
					return ((string)obj).ToLower();
				case FilterExpressionFunctionType.ToUpper:
					if (obj == null)
					{
                        obj = "";
					}
					return ((string)obj).ToUpper();
				case FilterExpressionFunctionType.Trim:
					if (obj == null)
					{
                        obj = "";
					}
					return ((string)obj).Trim();
				case FilterExpressionFunctionType.Concat:
					if (obj == null)
					{
                        obj = "";
					}
					if (obj2 == null)
					{
                        obj2 = "";
					}
					return (string)obj + (string)obj2;
				// Date parts of null are 0. A DateTimeOffset reports parts in its own offset, not
				// converted to local time.
				case FilterExpressionFunctionType.Day:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)obj).Day;
					}
					return ((System.DateTime)obj).Day;
				case FilterExpressionFunctionType.Hour:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)obj).Hour;
					}
					return ((System.DateTime)obj).Hour;
				case FilterExpressionFunctionType.Minute:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)obj).Minute;
					}
					return ((System.DateTime)obj).Minute;
				case FilterExpressionFunctionType.Month:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)obj).Month;
					}
					return ((System.DateTime)obj).Month;
				case FilterExpressionFunctionType.Year:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)obj).Year;
					}
					return ((System.DateTime)obj).Year;
				case FilterExpressionFunctionType.Second:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)obj).Second;
					}
					return ((System.DateTime)obj).Second;
				case FilterExpressionFunctionType.Date:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return ((System.DateTimeOffset)obj).Date;
					}
					return ((System.DateTime)obj).Date;
				case FilterExpressionFunctionType.Time:
					if (obj == null)
					{
						return 0;
					}
					if (obj is System.DateTimeOffset)
					{
						return (System.DateTimeOffset)obj;
					}
					return (System.DateTime)obj;
				// Math.Round without a mode rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
				// Null counts as 0. A decimal stays decimal; other values become double, a
				// DateTime as its tick count.
				case FilterExpressionFunctionType.Round:
				{
					if (obj == null)
					{
						obj = 0.0;
					}
					if (obj is decimal)
					{
						decimal val = (decimal)obj;
						return System.Math.Round(val);
					}
					if (!(obj is double))
					{
						obj = OperationFilterExpression.ConvertToDouble(obj);
					}
					double val2 = (double)obj;
					return System.Math.Round(val2);
				}
				case FilterExpressionFunctionType.Ceiling:
				{
					if (obj == null)
					{
						obj = 0.0;
					}
					if (obj is decimal)
					{
						decimal val3 = (decimal)obj;
						return System.Math.Ceiling(val3);
					}
					if (!(obj is double))
					{
						obj = OperationFilterExpression.ConvertToDouble(obj);
					}
					double val4 = (double)obj;
					return System.Math.Ceiling(val4);
				}
				case FilterExpressionFunctionType.Floor:
				{
					if (obj == null)
					{
						obj = 0.0;
					}
					if (obj is decimal)
					{
						decimal val5 = (decimal)obj;
						return System.Math.Floor(val5);
					}
					if (!(obj is double))
					{
						obj = OperationFilterExpression.ConvertToDouble(obj);
					}
					double val6 = (double)obj;
					return System.Math.Floor(val6);
				}
				// The nested switches continue the dispatch. A function type matched by none of
				// them throws at the end.
				default:
					switch (functionType)
					{
						case FilterExpressionFunctionType.EndsWith:
							if (obj == null)
							{
								obj = "";
							}
							if (obj2 == null)
							{
								obj2 = "";
							}
							return ((string)obj).EndsWith((string)obj2);
						case FilterExpressionFunctionType.StartsWith:
							if (obj == null)
							{
								obj = "";
							}
							if (obj2 == null)
							{
								obj2 = "";
							}
							return ((string)obj).StartsWith((string)obj2);
						default:
							switch (functionType)
							{
								// A null value or an unresolved target type gives null. Target
								// types that CoerceType does not list return the value unchanged.
								case FilterExpressionFunctionType.Cast:
								{
									System.Type targetType = this.GetTargetType(obj2, obj);
									object obj5 = obj;
									if (obj5 == null)
									{
										return null;
									}
									if (targetType == null)
									{
										return null;
									}
									return this.CoerceType(obj5, targetType);
								}
								// True when the value's runtime type is assignable to the target.
								// An unrecognised type name resolves to object and so matches any
								// non-null value.
								case FilterExpressionFunctionType.IsOf:
								{
									System.Type targetType2 = this.GetTargetType(obj2, obj3);
									object obj6 = obj;
									if (obj6 == null)
									{
										return true;
									}
									if (targetType2 == null)
									{
										return false;
									}
									if (targetType2.IsAssignableFrom(obj6.GetType()))
									{
										return true;
									}
									return false;
								}
								// Read on every evaluation, so items filtered at different moments
								// see different times.
								case FilterExpressionFunctionType.Now:
								{
									return System.DateTime.Now;
								}
								// Without an environment, or without the named variable, the
								// result is null.
								case FilterExpressionFunctionType.Env:
									if (obj == null)
									{
										obj = "";
									}
									if (environment != null && environment.HasVariable((string)obj))
									{
										return environment.GetVariableValue((string)obj);
									}
									return null;
							}
							break;
					}
					break;
			}
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// IsOf ranks with the comparisons, Cast between Not and Multiply, and every other function
		/// at 2.
		/// </summary>
		public override int Precedence
		{
			get
			{
				FilterExpressionFunctionType functionType = this.FunctionType;
				switch (functionType)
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
		/// Conversions go through System.Convert and throw for values that cannot convert. A
		/// DateTime turned into a DateTimeOffset takes the local offset unless its Kind is Utc.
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

		/// <summary>
		/// The type may come as the schema enum or as its boxed int value. An int outside the
		/// listed members resolves to object, and ObjectValue with a type name falls back to name
		/// lookup.
		/// </summary>
		private System.Type GetTargetType(object propertyType, object literalValue)
		{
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

		/// <summary>
		/// Names are case-sensitive and include OData Edm names. Anything unrecognised, null
		/// included, resolves to object.
		/// </summary>
		private System.Type GetLiteralTargetType(string literalValue)
		{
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
