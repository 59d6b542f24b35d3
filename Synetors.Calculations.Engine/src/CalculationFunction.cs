using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Base for formula functions. A subclass supplies Evaluate and the registration properties.
    /// PerformEvaluation handles the stack bookkeeping.
    /// </summary>
    public abstract class CalculationFunction
    {
        /// <summary>
        /// Each thread gets its own scratch list. It starts null on every thread and is created on
        /// first use in GetArguments.
        /// </summary>
        [ThreadStatic]
        private static List<CalculationValue> argumentsListTemp;


		#region Abstract Properties for Registration

		public abstract string Name { get; }
		public abstract int MinArgs { get; }
		public abstract int MaxArgs { get; }
		public abstract string Description { get; }
		public abstract string Category { get; }
		public abstract string[] ArgList { get; }
		public abstract string[] ArgDescriptors { get; }

        #endregion



        #region Abstract Methods

        /// <summary>
        /// Reads the arguments from the stack. It does not have to pop all of them, because
        /// PerformEvaluationInternal resets the stack afterwards. A null result is turned into an
        /// NA error.
        /// </summary>
        protected abstract CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount);

        #endregion

        #region Constructor & Initialization

        /// <summary>
		/// Constructor
		/// </summary>
		protected CalculationFunction()
		{
			this.Initialize();

		}

		/// <summary>
		/// Initializes the function
		/// </summary>
		internal void Initialize()
		{
		}

        #endregion

		#region IsAlwaysDirty

		/// <summary>
		/// Returns a boolean indicating if the function is considered always dirty
		/// </summary>
		public virtual bool IsAlwaysDirty
		{
			get { return false; }
		}

		#endregion //IsAlwaysDirty	

		#region HelpURL

		internal virtual string HelpURL
		{
			get { return String.Empty; }
		}

		#endregion //HelpURL	


		#region PerformEvaluation

		/// <summary>
		/// Performs the evaulation of the function
		/// </summary>
		/// <param name="numberStack">The stack containing the arguments</param>
		/// <param name="argumentCount">Number of arguments</param>
		public void PerformEvaluation(CalculationNumberStack numberStack, int argumentCount)
        {
			try
			{
                this.PerformEvaluationInternal(numberStack, argumentCount);
			}
			finally 
			{
			}
		}

        internal void PerformEvaluationInternal(CalculationNumberStack numberStack, int argumentCount)
        {
            // The depth is recorded before evaluating, so the finally block can restore it to
            // exactly count - argumentCount. This holds whether Evaluate popped all, some or none
            // of its arguments, or threw. With 5 entries and 2 arguments the stack is reset to 3,
            // and pushing the result makes 4.
            int count = numberStack.Count();
            CalculationValue result = null;

            try
            {
                result = this.Evaluate(numberStack, argumentCount);
            }
            catch (System.Exception ex)
            {
                // A throwing function yields an error value as its result, so the exception never
                // reaches the formula evaluator.
                result = new CalculationValue(ex);
            }
            finally
            {
                numberStack.Reset(count - argumentCount);
            }

            // Protect against calculation function retrunings nulls as results
            if (result == null)
                result = new CalculationValue(new CalculationErrorValue(CalculationErrorCode.NA,
                    Utilities.GetString("Error_NullFunctionResult", this.GetType().Name)));

            // Exactly one value is pushed per call, which is what the enclosing function's operand
            // count assumes.
            numberStack.Push(result);
        }

        

        #endregion //PerformEvaluation

        #region PopArrayList

        /// <summary>
        /// Pops a list of values off the internal stack.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <param name="valueArray"></param>
        /// <param name="ignoreEmptyValues"></param>
        /// <param name="checkForExceptions"></param>
        internal static bool PopArrayList(CalculationNumberStack numberStack, int argumentCount, List<double> valueArray, bool ignoreEmptyValues, bool checkForExceptions)
        {
            // Values are appended in pop order, last argument first. An enumerable reference is
            // expanded into each referenced value. On the first error value (with
            // checkForExceptions) or unconvertible value, it returns false with the error already
            // pushed on the stack. Values appended before that point stay in valueArray.
            int count = numberStack.Count();
            CalculationErrorValue error = null;

            try
            {
                for (int i = 0; i < argumentCount; i++)
                {
                    double val;

                    CalculationValue cv = numberStack.Pop();

                    if (cv.IsReference && cv.ToReference().IsEnumerable)
                    {
                        foreach (ICalculationReference currentReference in cv.ToReference().References)
                        {
                            CalculationValue currentValue = currentReference.Value;
                            if (!ignoreEmptyValues || !currentValue.IsNull)
                            {
                                if (checkForExceptions && currentValue.IsError)
                                {
                                    error = currentValue.ToErrorValue();
                                    return false;
                                }
                                // An unconvertible value is reported as a Num error, not a Value
                                // error.
                                if (!currentValue.ToDouble(out val))
                                {
                                    error = new CalculationErrorValue(CalculationErrorCode.Num);
                                    return false;
                                }

                                valueArray.Add(val);
                            }
                        }
                    }
                    else
                    {
                        if (cv.IsReference)
                            cv = cv.ToReference().Value;

                        if (!ignoreEmptyValues || !cv.IsNull)
                        {
                            if (checkForExceptions && cv.IsError)
                            {
                                error = cv.ToErrorValue();
                                return false;
                            }

                            if (!cv.ToDouble(out val))
                            {
                                error = new CalculationErrorValue(CalculationErrorCode.Num);
                                return false;
                            }

                            valueArray.Add(val);
                        }
                    }
                }
            }
            finally
            {
                // On success the loop has popped exactly argumentCount values, so this is a no-op.
                // On an early return it discards the arguments not yet popped.
                numberStack.Reset(count - argumentCount);

                if (error != null)
                    numberStack.Push(new CalculationValue(error));
            }

            return true;
        }

        #endregion //PopArrayList
        
        #region GetArgumentList

        /// <summary>
        /// Pops the specified number of arguments from the stack in reverse order and returns 
        /// their values as an array.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <param name="skipEmptyValues"></param>
        protected CalculationValue[] GetArguments(CalculationNumberStack numberStack, int argumentCount, bool skipEmptyValues)
        {
            // The capacity comes from the first call on each thread only.
            if (argumentsListTemp == null)
                argumentsListTemp = new List<CalculationValue>(argumentCount);

            // The last argument is popped first, so for F(a,b,c) the array holds c, b, a, each
            // expanded in its own order. Clearing in finally empties the shared list even when Pop
            // or a reference throws.
            try
            {
                for (int i = 0; i < argumentCount; i++)
                    GetArguments(argumentsListTemp, numberStack.Pop(), skipEmptyValues);

                return argumentsListTemp.ToArray();
            }
            finally
            {
                // clear the collection
                argumentsListTemp.Clear();
            }
        }

        /// <summary>
        /// Pops the specified number of arguments from the stack and then adds the values 
        /// to the appropriate list in their original order (i.e. the first argument is added first).
        /// The individual items in the list maintain their original order (i.e. in the case of enumerables)
        /// but the outer items are ordered with the first popped value first and the last popped value last.
        /// i.e. 3 * 4 wll result in 3 followed by 4 whereas 4 * 3 will result in 4 followed by 3.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <param name="skipEmptyValues"></param>
        internal void GetArgumentsInOrder(List<CalculationValue> list, CalculationNumberStack numberStack, int argumentCount, bool skipEmptyValues)
        {
            // get the pooled list of values and pop the values off the stack in reverse order into that list
            List<CalculationValue> valueList = CalcFunctionUtilities.GetValueList(argumentCount);

            try
            {
                // pop off the arguments in reverse order into the value list
                for (int i = 0; i < argumentCount; i++)
                    valueList.Add(numberStack.Pop());

                // since they were popped in reverse order, iterate backwards through the list so we can 
                // pass them out in the right order.
				for(int i = valueList.Count - 1; i >= 0; --i)
                    GetArguments(list, valueList[i], skipEmptyValues);
            }
            finally
            {
                // The pooled list is returned even when popping or expansion throws.
                CalcFunctionUtilities.CacheValueList(valueList);
            }
        }

        /// <summary>
        /// Adds the specified value to the specified list. If the value is an enumerable, each value 
        /// of the enumerable is added to the list recursively.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="val"></param>
        /// <param name="skipEmptyValues"></param>
        internal static void GetArguments(List<CalculationValue> list, CalculationValue val, bool skipEmptyValues)
        {
            // References are resolved through Value recursively, and nested enumerables are
            // flattened depth-first. skipEmptyValues is applied only to the final non-reference
            // values.
            if (val.IsReference)
            {
                ICalculationReference reference = val.ToReference();

                if (reference.IsEnumerable)
                {
                    foreach (ICalculationReference currentReference in reference.References)
                        GetArguments(list, currentReference.Value, skipEmptyValues);
                }
                else
                    GetArguments(list, reference.Value, skipEmptyValues);
            }
            else
            {
                if (!skipEmptyValues || !val.IsNull)
                    list.Add(val);
            }
        }
        #endregion //GetArgumentList

        #region IsDateTime

        /// <summary>
        /// Null and enumerable references give false, even if every referenced value is a date.
        /// </summary>
        internal static bool IsDateTime(CalculationValue value)
        {
			if (value == null)
				return false;

            if (value.IsReference && value.ToReference().IsEnumerable)
                return false;

            return value.GetResolvedValue() is DateTime;
        }

        #endregion //IsDateTime
        
        #region CanParameterBeEnumerable
        /// <param name="parameterIndex"></param>
        public virtual bool CanParameterBeEnumerable(int parameterIndex)
        {
            // Defaults to false for every parameter. Overrides opt in by index.
            return false;
        }
        #endregion //CanParameterBeEnumerable

        #region Helper Mathmatic Functions

        #region Add

        /// <summary>
        /// Performs an add.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        internal static CalculationValue Add(CalculationValue left, CalculationValue right)
        {
            double leftValue, rightValue;

            // If either operand does not convert to a double, the result is a Value error. The
            // right operand is not converted once the left fails.
            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // Overflow follows double arithmetic: 1e308 + 1e308 gives +Infinity, not an error
            // value.
            return new CalculationValue(leftValue + rightValue);
        }

        #endregion //Add

        #region Divide

        /// <summary>
        /// Divdes two values
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        internal static CalculationValue Divide(CalculationValue left, CalculationValue right)
        {
            double leftValue, rightValue;

            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // An exact zero divisor gives a Div error instead of Infinity or NaN. Both 1/0 and 0/0
            // give Div.
            if (rightValue == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

            return new CalculationValue(leftValue / rightValue);
        }

        #endregion //Divide

        #region Multiply

        /// <summary>
        /// Multiplies two values
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        internal static CalculationValue Multiply(CalculationValue left, CalculationValue right)
        {
            double leftValue, rightValue;
            
            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(leftValue * rightValue);
        }

        #endregion //Multiply

        #region Subtract

        /// <summary>
        /// Subtracts two values
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        internal static CalculationValue Subtract(CalculationValue left, CalculationValue right)
        {
            double leftValue, rightValue;

            if (!left.ToDouble(out leftValue) || !right.ToDouble(out rightValue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(leftValue - rightValue);
        }

        #endregion //Subtract

        #endregion //Helper Mathmatic Functions
    }
}
