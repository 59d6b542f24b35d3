/*
 * Implements the built-in arithmetic, aggregate, text and comparison operators that formulas
 * evaluate against a shared CalculationNumberStack. Each Evaluate pops its own arguments, with the
 * right-most argument on top. It passes error values through before doing any work and returns one
 * CalculationValue, which PerformEvaluation then pushes after resetting the stack. The binary
 * arithmetic operators share UltraCalcBinaryOperatorBase, which pops and checks both operands and
 * hands them to Add, Subtract, Multiply or Divide. Name is both the formula token and the prefix
 * of the resource keys for description, category and argument text.
 */
using System.Collections.Generic;
using System.Text;

namespace Synetors.Calculations.Engine
{
	#region UltraCalcBinaryOperatorBase
	/// <summary>
	/// Base class for binary operations.
	/// </summary>
	abstract class UltraCalcBinaryOperatorBase : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				/// <summary>
				/// Pops exactly two values, right operand first because it was pushed last, and
				/// returns the left operand's error ahead of the right's, so subclasses never
				/// receive an error value; for 7 - 2 the stack holds 7 then 2, so right is 2 and
				/// left is 7.
				/// </summary>
				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					CalculationValue right = numberStack.Pop();
					CalculationValue left = numberStack.Pop();
					if (left.IsError)
						return new CalculationValue(left.ToErrorValue());
					if (right.IsError)
						return new CalculationValue(right.ToErrorValue());

					return Evaluate(left, right);
				}
		#endregion Evaluate

		#region MinArgs

		/// <summary>
		/// Fixing both MinArgs and MaxArgs at 2 also makes ArgCount 2, so the formula builder shows
		/// two argument slots.
		/// </summary>
		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}

		#endregion MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get
			{
				return 2;
			}
		}

		#endregion MaxArgs

		#endregion Method Overrides

		#region Methods

		/// <summary>
		/// Receives two operands already known not to be errors; the shared CalculationFunction
		/// helpers return the Value error when an operand cannot be read as a number.
		/// </summary>
		protected abstract CalculationValue Evaluate(CalculationValue left, CalculationValue right);
		#endregion
	}
	#endregion UltraCalcBinaryOperatorBase

	#region UltraCalcFunctionAverage

	/// <summary>
	/// Arithmetic mean of the numeric arguments, with ranges expanded into their individual values.
	/// </summary>
	class UltraCalcFunctionAverage : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				/// <summary>
				/// GetArguments expands enumerable references and, with skipEmptyValues true, drops
				/// null values, so empty cells add neither to the sum nor to the count.
				/// </summary>
				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					CalculationValue[] args = this.GetArguments(numberStack, argumentCount, true);
					return UltraCalcFunctionAverage.EvaluateHelper(args);
				}
			#endregion Evaluate

			#region CanParameterBeEnumerable

				/// <summary>
				/// AVERAGE() accepts multiple values or attempts to combine a range's 
				/// values which can result in a misinterpretation by the user.
				/// </summary>
				/// <param name="parameterIndex"></param>
				/// <returns></returns>
				public override bool CanParameterBeEnumerable(int parameterIndex)
				{
					// Returning true for every index lets a range in any position be expanded by
					// GetArguments instead of being reduced to its first value.
					return true;
				}
			#endregion CanParameterBeEnumerable

			#region EvaluateHelper

				internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
				{
					int numberOfArguments = 0;
					double result = 0;
					double value;

					foreach (CalculationValue arg in args)
					{
						if (arg == null)
							continue;

						if (arg.IsError == true)
							return new CalculationValue(arg.ToErrorValue());
						else if (arg.IsBoolean == false && arg.ToDouble(out value) == true)
						{
							result += value;
							numberOfArguments++;
						}
					}

					// With nothing counted the division goes through Divide, whose zero-divisor
					// check yields the Div error instead of a NaN from 0 / 0.
					if (numberOfArguments == 0)
						return CalculationFunction.Divide(new CalculationValue(result), new CalculationValue((double)numberOfArguments));

					result = result / numberOfArguments;
					return new CalculationValue(result);
				}
			#endregion EvaluateHelper

			#region Name

				public override string Name
				{
					get { return "average"; }
				}

			#endregion Name

			#region MinArgs

				public override int MinArgs
				{
					get
					{
						return 1;
					}
				}

			#endregion MinArgs

			#region MaxArgs

				public override int MaxArgs
				{
					get
					{
						// int.MaxValue means no upper limit; ArgCount then falls back to MinArgs
						// for display.
						return int.MaxValue;
					}
				}

			#endregion MaxArgs

		#endregion Method Overrides
	}

	#endregion UltraCalcFunctionAverage

	#region UltraCalcFunctionSum

	/// <summary>
	/// Sums every argument that converts to a number, expanding ranges the same way AVERAGE does.
	/// </summary>
	class UltraCalcFunctionSum : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					CalculationValue[] args = this.GetArguments(numberStack, argumentCount, true);
					return UltraCalcFunctionSum.EvaluateHelper(args);
				}
			#endregion Evaluate

			#region CanParameterBeEnumerable

				/// <summary>
				/// SUM() accepts multiple values or a range and while some may expect that a range
				/// will automatically be expanded, they can't combine them.
				/// </summary>
				/// <param name="parameterIndex"></param>
				/// <returns></returns>
				public override bool CanParameterBeEnumerable(int parameterIndex)
				{
					return true;
				}
			#endregion CanParameterBeEnumerable

			#region EvaluateHelper

				internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
				{
					double result = 0;
					double value;

					foreach (CalculationValue arg in args)
					{
						if (arg == null)
							continue;

						if (arg.IsError == true)
							return new CalculationValue(arg.ToErrorValue());
						else if (arg.ToDouble(out value) == true)
							result += value;
					}

					return new CalculationValue(result);
				}
			#endregion EvaluateHelper

			#region Name

				public override string Name
				{
					get { return "sum"; }
				}

			#endregion Name

			#region MinArgs

				public override int MinArgs
				{
					get
					{
						return 1;
					}
				}

			#endregion MinArgs

			#region MaxArgs

				public override int MaxArgs
				{
					get
					{
						return int.MaxValue;
					}
				}

			#endregion MaxArgs

		#endregion Method Overrides
	}

	#endregion UltraCalcFunctionSum

	#region UltraCalcFunctionUnaryPlus

	/// <summary>
	/// Pops off a value, then pushes it back onto the stack.
	/// </summary>
	class UltraCalcFunctionUnaryPlus : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

			/// <summary>
			/// A reference operand is replaced by its resolved value, so the result no longer
			/// carries the reference; any other value, including an error or text, is returned
			/// unchanged without a numeric check.
			/// </summary>
			protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
			{
				CalculationValue value = numberStack.Pop();
				if (value.IsReference)
					value = new CalculationValue(value.GetResolvedValue());
				return value;
			}
			#endregion Evaluate

			#region Name

			public override string Name
			{
				get { return "+()"; }
			}

			#endregion Name

			#region MinArgs

			public override int MinArgs
			{
				get
				{
					return 1;
				}
			}

			#endregion MinArgs

			#region MaxArgs

			public override int MaxArgs
			{
				get
				{
					return 1;
				}
			}

			#endregion MaxArgs

		#endregion Method Overrides
	}
	#endregion UltraCalcFunctionUnaryPlus

	#region UltraCalcFunctionUnaryMinus

	/// <summary>
	/// Pops off a value, negates and pushes it onto the stack.
	/// </summary>
	class UltraCalcFunctionUnaryMinus : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					CalculationValue val = numberStack.Pop();
					if (val.IsError)
						return new CalculationValue(val.ToErrorValue());

					double lValue;
					if (!val.ToDouble(out lValue))
					{
						return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
					}

					return new CalculationValue(lValue * -1);
				}

			#endregion Evaluate

			#region Name

				public override string Name
				{
					get { return "-()"; }
				}

			#endregion Name

			#region MinArgs

				public override int MinArgs
				{
					get
					{
						return 1;
					}
				}

			#endregion MinArgs

			#region MaxArgs

				public override int MaxArgs
				{
					get
					{
						return 1;
					}
				}

			#endregion MaxArgs

		#endregion Method Overrides
	}

	#endregion UltraCalcFunctionUnaryMinus

	#region UltraCalcFunctionPlus

	/// <summary>
	/// Adds two number.
	/// </summary>
	class UltraCalcFunctionPlus : UltraCalcBinaryOperatorBase
	{
		#region Method Overrides

			#region Name

				public override string Name
				{
					get { return "+"; }
				}
			#endregion Name
		#endregion Method Overrides

		#region Methods

			#region Private
			#region Evaluate
			protected override CalculationValue Evaluate(CalculationValue left, CalculationValue right)
			{
				return CalculationFunction.Add(left, right);
			}
			#endregion Evaluate

			#endregion Private

		#endregion Methods
	}
	#endregion UltraCalcFunctionPlus

	#region UltraCalcFunctionMinus

	/// <summary>
	/// Subtracts two numbers.
	/// </summary>
	class UltraCalcFunctionMinus : UltraCalcBinaryOperatorBase
	{
		#region Method Overrides

			#region Name

				public override string Name
				{
					get { return "-"; }
				}

		#endregion Method Overrides
			#endregion Name

		#region Methods

			#region Private
			#region Evaluate
			protected override CalculationValue Evaluate(CalculationValue left, CalculationValue right)
			{
				return CalculationFunction.Subtract(left, right);
			}
			#endregion Evaluate
			#endregion Private

		#endregion Methods
	}
	#endregion UltraCalcFunctionMinus

	#region UltraCalcFunctionPercent

	class UltraCalcFunctionPercent : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				/// <summary>
				/// Same checks as unary minus, then scales by one hundredth, so 50 becomes 0.5.
				/// </summary>
				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					CalculationValue val = numberStack.Pop();
					if (val.IsError)
						return new CalculationValue(val.ToErrorValue());

					double lValue;
					if (!val.ToDouble(out lValue))
					{
						return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
					}

					return new CalculationValue(lValue / 100);
				}
			#endregion Evaluate

			#region Name

			public override string Name
				{
					get { return "%"; }
				}

			#endregion Name

			#region MinArgs

				public override int MinArgs
				{
					get
					{
						return 1;
					}
				}

			#endregion MinArgs

			#region MaxArgs

				public override int MaxArgs
				{
					get
					{
						return 1;
					}
				}

			#endregion MaxArgs

		#endregion Method Overrides
	}
	#endregion // UltraCalcFunctionPercent

	#region UltraCalcFunctionMultiply

	/// <summary>
	/// Multiplies two numbers.
	/// </summary>
	class UltraCalcFunctionMultiply : UltraCalcBinaryOperatorBase
	{
		#region Method Overrides

			#region Name

				public override string Name
				{
					get { return "*"; }
				}

		#endregion Method Overrides
			#endregion Name

		#region Methods

			#region Private
			#region Evaluate
			protected override CalculationValue Evaluate(CalculationValue left, CalculationValue right)
			{
				return CalculationFunction.Multiply(left, right);
			}
			#endregion Evaluate
			#endregion Private

		#endregion Methods
	}
	#endregion UltraCalcFunctionMultiply

	#region UltraCalcFunctionDivide
	/// <summary>
	/// Delegates to Divide, which reports a zero right operand as the Div error rather than
	/// returning an infinity.
	/// </summary>
	class UltraCalcFunctionDivide : UltraCalcBinaryOperatorBase
	{
		#region Method Overrides

			#region Name

				public override string Name
				{
					get { return "/"; }
				}

		#endregion Method Overrides
			#endregion Name

		#region Methods

			#region Private
			#region Evaluate
			protected override CalculationValue Evaluate(CalculationValue left, CalculationValue right)
			{
				return CalculationFunction.Divide(left, right);
			}
			#endregion Evaluate
			#endregion Private

		#endregion Methods
	}
	#endregion UltraCalcFunctionDivide

	#region UltraCalcFunctionConcat

	class UltraCalcFunctionConcat : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				/// <summary>
				/// Pops right before left for the same reason as the binary operators, then joins
				/// their ToString forms left to right, so "x" &amp; "y" gives "xy".
				/// </summary>
				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					CalculationValue right = numberStack.Pop();
					CalculationValue left = numberStack.Pop();
					if (left.IsError)
						return new CalculationValue(left.ToErrorValue());
					if (right.IsError)
						return new CalculationValue(right.ToErrorValue());
					string rValue = right.ToString();
					string lValue = left.ToString();
					return new CalculationValue(lValue + rValue);
				}
			#endregion Evaluate

			#region Name

				public override string Name
				{
					get { return "&"; }
				}

			#endregion Name

			#region MinArgs

				public override int MinArgs
				{
					get
					{
						return 2;
					}
				}

			#endregion MinArgs

			#region MaxArgs

				public override int MaxArgs
				{
					get
					{
						return 2;
					}
				}
			#endregion MaxArgs

		#endregion Method Overrides
	}
	#endregion UltraCalcFunctionConcat

	#region UltraCalcFunctionConcatenate

	class UltraCalcFunctionConcatenate : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				/// <summary>
				/// Arguments are popped last-first into argsList and then read from the end back to
				/// the start, which restores formula order. For CONCATENATE("a","b","c") the list
				/// holds c, b, a and the output is "abc". The first error in formula order stops
				/// the loop and is returned.
				/// </summary>
				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					StringBuilder sb = new StringBuilder();
					List<CalculationValue> argsList = new List<CalculationValue>();

					for (int i = 0; i < argumentCount; i++)
						argsList.Add(numberStack.Pop());
					for (int i = argsList.Count; i > 0; i--)
					{
						CalculationValue arg = argsList[i - 1];
					
						if (arg.IsError)
							return new CalculationValue(arg.ToErrorValue());

						sb.Append(arg.ToString());
					}
		
					return new CalculationValue(sb.ToString());
				}

				/// <summary>
				/// CONCATENATE() accepts multiple values or a range and will accept the range 
				/// as a series of values.
				/// </summary>
				/// <param name="parameterIndex"></param>
				/// <returns></returns>
				public override bool CanParameterBeEnumerable(int parameterIndex)
				{
					// Returns true so a range argument is not cut down to its first value.
					return true;
				}
			#endregion Evaluate

			#region Name

				public override string Name
				{
					get { return "concatenate"; }
				}

			#endregion Name

			#region MinArgs

				public override int MinArgs
				{
					get
					{
						return 1;
					}
				}

			#endregion MinArgs

			#region MaxArgs

				public override int MaxArgs
				{
					get
					{
						return int.MaxValue;
					}
				}

			#endregion MaxArgs

		#endregion Method Overrides
	}
	#endregion UltraCalcFunctionConcatenate

	#region UltraCalcFunctionEqual

	class UltraCalcFunctionEqual : BuiltInFunctionBase
	{
		#region Method Overrides

			#region Evaluate

				/// <summary>
				/// Error operands propagate before any comparison; otherwise the boolean from
				/// AreValuesEqual is wrapped as the result value.
				/// </summary>
				protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
				{
					CalculationValue right = numberStack.Pop();
					CalculationValue left = numberStack.Pop();
					if (left.IsError)
						return new CalculationValue(left.ToErrorValue());
					if (right.IsError)
						return new CalculationValue(right.ToErrorValue());

					bool isEqual = CalculationValue.AreValuesEqual(left, right);
					return new CalculationValue(isEqual);
				}

			#endregion Evaluate

			#region Name

				public override string Name
				{
					// Operator names such as "=", "&" and "%" also form the Name segment of the
					// Func_{Name}_... resource keys.
					get { return "="; }
				}

			#endregion Name

			#region MinArgs

				public override int MinArgs
				{
					get
					{
						return 2;
					}
				}

			#endregion MinArgs

			#region MaxArgs

				public override int MaxArgs
				{
					get
					{
						return 2;
					}
				}

			#endregion MaxArgs

		#endregion Method Overrides
	}
	#endregion UltraCalcFunctionEqual
}
