using System.Collections.Generic;
using System;
using System.Text;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// A custom attribute that is used on an enum field, this
	/// attribute will be used to set which argument list to be a 1 based list.
	/// This attribute was created so that UltraCalc formula could get
	/// the Help URL with 1 based indexing
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class OneBasedArgumentNumberingAttribute : System.Attribute
	{
		#region Member Variables

		int argumentIndex;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="OneBasedArgumentNumberingAttribute"/>
		/// class with the given argument index.
		/// </summary>
		/// <param name="argumentIndex">The argument index.</param>
		public OneBasedArgumentNumberingAttribute(int argumentIndex)
		{
			this.argumentIndex = argumentIndex;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Gets the index of the argument.
		/// </summary>
		/// <value>The index of the argument.</value>
		public int ArgumentIndex
		{
			get { return this.argumentIndex; }
		}

		#endregion Properties
	}

	/// <summary>
    /// Use to add a function to the UltraCalcManager.  This class is abstract so it must be
    /// immediately inherited.  All inherited classes must be public.  If you simply want to add
    /// a few functions to UltraCalcManager that are 'stateless', use a UltraCalcCustomFunction
    /// instead.  If however the function needs to hold state (i.e. state of the workbook at the time
    /// it was created or current state of calculation process, etc.) then use this class - but
    /// make sure to set <see cref="UltraCalcFunctionFactory.CreatesInstancePerUltraCalcManager"/>
    /// on the function factory that is adding the function.  An example use of this class would be
    /// for those functions that work on a list of ranges.  Since the list of ranges is not known
    /// until execution time, an object that know how to determine the list of ranges would be
    /// passed to your instance of this class so that it can determine the list of ranges to work on.
    /// </summary>
    public abstract class CalculationFunction
    {
    	#region Member Variables

        #endregion //Member Variables

        #region Constructors

        #endregion //Constructors

        #region Methods

        #region Public

        #region Abstract

        /// <summary>
        /// Gets the function Name that will be used to register the function and used in the formula text.
        /// </summary>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Gets the minimum number of arguments this function accepts.
        /// </summary>
        public abstract int MinArgs
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of arguments this function accepts.
        /// </summary>
        public abstract int MaxArgs
        {
            get;
        }

        /// <summary>
        /// Gets the description of the function.
        /// </summary>
        public abstract string Description
        {
            get;
        }

        /// <summary>
        /// Gets a classification of this function.
        /// </summary>
        public abstract string Category
        {
            get;
        }

        /// <summary>
        /// Gets an array of the name of the function arguments.
        /// </summary>
        /// <remarks>
        /// The size of the array must match that that returned by <see cref="MaxArgs"/>.
        /// </remarks>
        public abstract string[] ArgList
        {
            get;
        }

        /// <summary>
        /// Gets an array of descriptions for the function arguments.
        /// </summary>
        /// <remarks>
        /// The size of the array must match that that returned by <see cref="MaxArgs"/>.
        /// </remarks>
        public abstract string[] ArgDescriptors
        {
            get;
        }

        /// <summary>
        /// Evaluates the function using the specified number of arguments from the stack.
        /// </summary>
        protected abstract CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount);
        #endregion //Abstract

        #region Virtual

        /// <summary>
        /// Gets a value indicating whether this function must 
        /// always be evaluated, regardless of dependency analysis.
        /// </summary>
        public virtual bool IsAlwaysDirty { get { return false; } }

        #endregion //Virtual

        #region Internal


        internal virtual string HelpURL
        {
            get { return string.Empty; }
        }

        #endregion

        #endregion //Public

        #region Internal
        public void PerformEvaluation(CalculationNumberStack numberStack, int argumentCount)
        {
            PerformEvaluationInternal(numberStack, argumentCount);

        }
        /// <summary>
        /// Runs Evaluate under a fixed stack contract. Whatever Evaluate pops, the stack is reset
        /// to just below this call's arguments and exactly one result is pushed. An exception
        /// becomes an error value and a null result becomes an NA error, so a failing function
        /// neither throws to the caller nor leaves the stack unbalanced.
        /// </summary>
        internal void PerformEvaluationInternal(CalculationNumberStack numberStack, int argumentCount)
        {
            // Example: with three arguments on a stack of ten, the reset below leaves seven items,
            // then the result makes eight.
            int top = numberStack.Count();
            CalculationValue result;
            try
            {
                try
                {
                    result = Evaluate(numberStack, argumentCount);
                }
                catch (Exception caughtEx)
                {
                    result = new CalculationValue(caughtEx);
                }
            }
            finally
            {
                // Runs in finally so the arguments are gone even if Evaluate popped fewer or more
                // than argumentCount.
                numberStack.Reset(top - argumentCount);
            }
            if (result == null)
            {
                // The concrete type name goes into the message so the function that returned null
                // can be identified.
                result = new CalculationValue(new CalculationErrorValue(CalculationErrorCode.NA, Utilities.GetString("Error_NullFunctionResult", new object[] { this.GetType().Name })));
            }
            
            numberStack.Push(result);
        }

        /// <summary>
        /// Pops argumentCount values and converts them to doubles, expanding enumerable references
        /// cell by cell. Values are added from the last argument to the first. Returns false at the
        /// first value that is an error (when checkForExceptions is true) or cannot be converted; a
        /// value that cannot be converted gives a Num error. Values added before that point stay in
        /// valueArray. Either way the stack ends just below the arguments, and on failure the error
        /// value is left on top of it.
        /// </summary>
        internal static bool PopArrayList(CalculationNumberStack numberStack, int argumentCount, List<double> valueArray, bool ignoreEmptyValues, bool checkForExceptions)
        {
            int top = numberStack.Count();
            CalculationErrorValue error = null;
            double value;
			int i;
			CalculationValue cell;
			ICalculationReferenceCollection references;
			CalculationValue resolvedValue;

            try
            {
                for (i = 0; i < argumentCount; i++)
                {
                    cell = numberStack.Pop();

                    if (cell.IsReference && cell.ToReference().IsEnumerable == true)
                    {
                        references = cell.ToReference().References;
                        foreach (ICalculationReference cellReference in references)
                        {
                            resolvedValue = cellReference.Value;
                            // Empty cells are skipped before the error and conversion checks, so
                            // with ignoreEmptyValues true an empty cell never causes Num.
                            if (ignoreEmptyValues && resolvedValue.IsNull)
                                continue;
                            if (checkForExceptions == true && resolvedValue.IsError)
                            {
                                error = resolvedValue.ToErrorValue();
                                return false;
                            }
                            else if (!resolvedValue.ToDouble(out value))
                            {
                                error = new CalculationErrorValue(CalculationErrorCode.Num);
                                return false;
                            }
                            else
                                valueArray.Add(value);
                        }
                    }
                    else
                    {
                        // A single reference is read as its current value, then checked like a
                        // literal.
                        if (cell.IsReference)
                            cell = cell.ToReference().Value;
                        if (ignoreEmptyValues && cell.IsNull)
                            continue;
                        if (checkForExceptions == true && cell.IsError)
                        {
                            error = cell.ToErrorValue();
                            return false;
                        }
                        else if (!cell.ToDouble(out value))
                        {
                            error = new CalculationErrorValue(CalculationErrorCode.Num);
                            return false;
                        }
                        else
                            valueArray.Add(value);

                    }
                }
                return true;

            }
            finally
            {
                numberStack.Reset(top - argumentCount);
                if (error != null)
                    numberStack.Push(new CalculationValue(error));
            }

        }

        /// <summary>
        /// One list per thread, reused across calls instead of being reallocated. The finally block
        /// clears it, so every call starts with it empty.
        /// </summary>
        [ThreadStatic]
        private static List<CalculationValue> argumentsListTemp;

        /// <summary>
        /// Reads the specified number of items off the top of the stack.
        /// If any given value is a Reference enumearble, the references are evaluated
        /// and placed into the list.  If there is a reference, the referenced value
        /// is used unless it is null and <paramref name="skipEmptyValues"/> is <c>true</c>.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <param name="skipEmptyValues">if <c>true</c> null values will not be added to the result</param>
        protected CalculationValue[] GetArguments(CalculationNumberStack numberStack, int argumentCount, bool skipEmptyValues)
        {
            // The capacity hint applies only to the first call on each thread; later calls let the
            // list grow.
            if (argumentsListTemp == null)
                argumentsListTemp = new List<CalculationValue>(argumentCount);

            try
            {
                for (int i = 0; i < argumentCount; i++)
                {
                    CalculationValue arg = numberStack.Pop();
                    this.GetArguments(argumentsListTemp, arg, skipEmptyValues);
                }

                // ToArray copies the values before the finally block clears the shared list. The
                // top of the stack is popped first, so the result runs from the last argument to
                // the first: for f(a, b) it holds b's values, then a's.
                return argumentsListTemp.ToArray();
            }
            finally
            {
                argumentsListTemp.Clear();
            }
        }

        /// <summary>
        /// Expands like GetArguments, but reverses after popping so the list receives arguments
        /// left to right. For f(a, b) it gets a's values, then b's. Values are appended to the
        /// caller's list, which is not cleared first.
        /// </summary>
        internal void GetArgumentsInOrder(List<CalculationValue> list, CalculationNumberStack numberStack, int argumentCount, bool skipEmptyValues)
        {
            List<CalculationValue> arguments = new List<CalculationValue>(argumentCount);

            for (int i = 0; i < argumentCount; i++)
            {
                arguments.Add(numberStack.Pop());
            }

            arguments.Reverse();

            for (int i = 0; i < argumentCount; i++)
            {
                this.GetArguments(list, arguments[i], skipEmptyValues);
            }
        }

        /// <summary>
        /// Expands one value into the list. An enumerable reference adds each cell's value and a
        /// single reference adds its value, and resolution repeats while the value found is itself
        /// a reference. skipEmptyValues drops only null values reached after resolving.
        /// </summary>
        internal void GetArguments(List<CalculationValue> list, CalculationValue val, bool skipEmptyValues)
        {

            if (val.IsReference)
            {
                ICalculationReference reference = val.ToReference();
                if (reference.IsEnumerable)
                {
                    foreach (ICalculationReference cellReference in reference.References)
                        GetArguments(list, cellReference.Value, skipEmptyValues);
                }
                else GetArguments(list, reference.Value, skipEmptyValues);
            }
            else if (skipEmptyValues && val.IsNull) { }
            else
                list.Add(val);
        }

        /// <summary>
        /// A range counts as not a date even if its cells hold dates; only a single resolved value
        /// is tested.
        /// </summary>
        internal static bool IsDateTime(CalculationValue value)
        {
            if (value == null)
                return false;

            if (value.IsReference && value.ToReference().IsEnumerable == true)
                return false;

            return (value.GetResolvedValue() is System.DateTime);
        }

        /// <summary>
        /// Whether a parameter can be an enumerable range.  If this function 
        /// returns <c>false</c> and an enumerable range is passed in instead, 
        /// the first value in the range is used for calculation.  
        /// For example, combining columns A & B in a CONCATENATE function 
        /// won't yield the expected result - only column A will be evaluated.
        /// </summary>
        /// <param name="parameterIndex"></param>
        /// <returns></returns>
        public virtual bool CanParameterBeEnumerable(int parameterIndex)
        {
            // By default no parameter takes a range; functions that accept ranges override this.
            return false;
        }

        #endregion
        #region Dependent Library Methods

        #region addition
        internal static CalculationValue Add(CalculationValue left, CalculationValue right)
        {
            double lvalue, rvalue;
            // These helpers do not test IsError; UltraCalcBinaryOperatorBase returns operand
            // errors before calling them. An operand that cannot be converted gives a Value error.
            if (!left.ToDouble(out lvalue) || !right.ToDouble(out rvalue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(lvalue + rvalue);
        }
        #endregion // addition

        #region division
        internal static CalculationValue Divide(CalculationValue left, CalculationValue right)
        {
            double lvalue, rvalue;
            if (!left.ToDouble(out lvalue) || !right.ToDouble(out rvalue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // An exact zero divisor gives a Div error instead of an infinite or NaN double.
            if (rvalue == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

            return new CalculationValue(lvalue / rvalue);
        }
        #endregion // division

        #region multiplication
        internal static CalculationValue Multiply(CalculationValue left, CalculationValue right)
        {
            double lvalue, rvalue;
            if (!left.ToDouble(out lvalue) || !right.ToDouble(out rvalue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(lvalue * rvalue);
        }
        #endregion // multiplication

        #region subtraction
        internal static CalculationValue Subtract(CalculationValue left, CalculationValue right)
        {
            double lvalue, rvalue;
            if (!left.ToDouble(out lvalue) || !right.ToDouble(out rvalue))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(lvalue - rvalue);
        }
        #endregion // subtraction

        #endregion // Dependent Library Methods

        #endregion
    }

	/// <summary>
	/// Base class for Synetors built-in functions
	/// </summary>
	abstract class BuiltInFunctionBase : CalculationFunction
	{
		internal BuiltInFunctionBase()
		{
		}

		public override string Description
		{
			get
			{
				// The resource key is built from Name, for example "Func_sum_Desc" for sum.
				return global::SR.GetString(string.Format("Func_{0}_Desc", Name));
			}
		}

		public override string Category
		{
			get
			{
				return global::SR.GetString(string.Format("Func_{0}_Category", Name));
			}
		}

		/// <summary>
		/// The number of arguments as displayed in the formula builder; will return MinArgs if MaxArgs is inifinite
		/// </summary>
		internal virtual int ArgCount
		{
 			get 
			{ 
				// int.MaxValue marks an unbounded argument list. Sum, with MinArgs 1, therefore
				// shows one argument.
				return (MaxArgs != int.MaxValue ? MaxArgs : MinArgs); 
			}
		}

		public override string[] ArgList
		{
			get
			{
				int argCount = this.ArgCount;

				// A function without arguments still yields a one-element array holding an empty
				// string, never an empty array.
				if (0 == argCount)
					return new string[] { string.Empty };

				string[] argList = new string[argCount];
				for (int i=0; i<argCount; i++)
				{
					// Keys are zero-based, for example "Func_sum_Arg_0" for the first argument of
					// sum.
					string key = string.Format("Func_{0}_Arg_{1}", Name, i);
					argList[i] = global::SR.GetString(key);
				}

				return argList;
			}
		}

		public override string[] ArgDescriptors
		{
			get
			{
				int argCount = this.ArgCount;

				if (0 == argCount)
					return new string[] { string.Empty };

				string[] argDescriptors = new string[argCount];
				for (int i = 0; i < argCount; i++)
				{
					string key = string.Format("Func_{0}_ArgDesc_{1}", Name, i);
					argDescriptors[i] = global::SR.GetString(key);
				}

				return argDescriptors;
			}
		}

		internal override string HelpURL
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				string funcName = this.Name;
				string categoryFunc = global::SR.GetString(string.Format("Func_{0}_CategoryURL", funcName));
				System.Reflection.Assembly asm = typeof(BuiltInFunctionBase).Assembly;
				System.Reflection.AssemblyName asmName = new System.Reflection.AssemblyName(asm.FullName);
				// Fills the help template with the category key, the function name, and this
				// assembly's major and minor version.
				return global::SR.GetString("Func_CategoryURL_Template", categoryFunc, funcName, asmName.Version.Major, asmName.Version.Minor);
			}
		}
	}
}
