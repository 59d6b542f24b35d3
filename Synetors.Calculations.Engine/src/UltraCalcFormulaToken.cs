using System;

using Synetors.Calculations;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Provides an abstract base class for one element or token from a formula.
	/// </summary>
	/// <seealso cref="UltraCalcValueToken"/>
	/// <seealso cref="UltraCalcFunctionToken"/>
	internal abstract class UltraCalcFormulaToken : IUltraCalcFormulaToken
	{
		/// <summary>
		/// Fixed at construction. UltraCalcFormulaReferenceCollection casts every token whose Type
		/// is not Value to UltraCalcFunctionToken, so the type must match the subclass.
		/// </summary>
		private UltraCalcFormulaTokenType tokenType;

		protected UltraCalcFormulaToken(UltraCalcFormulaTokenType type)
		{
			this.tokenType = type;
		}

		public UltraCalcFormulaTokenType Type
		{
			get { return this.tokenType; }
		}
	}


    #region UltraCalcValueToken class

    /// <summary>
	/// INTERNAL - Use to holds a value for a particular formula.
	/// </summary>
	/// <remarks>
	/// <p>Derived from <see cref="UltraCalcFormulaToken"/>.</p>
	/// </remarks>
	/// <seealso cref="UltraCalcFunctionToken"/>
	internal class UltraCalcValueToken : UltraCalcFormulaToken, IUltraCalcValueToken
	{
		#region Private Members

		/// <summary>
		/// When this value IsReference, the reference collection records it as one of the formula's
		/// references.
		/// </summary>
		private CalculationValue value;
		#endregion //Private Members

		#region	Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value"></param>
		internal UltraCalcValueToken(CalculationValue value) : base(UltraCalcFormulaTokenType.Value)
		{			
			this.value = value;
		}

		#endregion //Constructor

		#region Properies

		#region Value

		/// <summary>
		/// Returns the value stored in the <b>UltraCalcValueToken</b> object.
		/// </summary>
		public CalculationValue Value
		{
			get
			{
				return this.value;
			}
		}

		#endregion //Value

		#endregion //Properies		
	}

	#endregion //UltraCalcValueToken class

	#region UltraCalcFunctionToken class

	/// <summary>
	/// INTERNAL - Used to hold a function call within a formula.
	/// </summary>
	/// <remarks>
	/// <p>Derived from <see cref="UltraCalcFormulaToken"/>.</p>
	/// </remarks>
	/// <seealso cref="UltraCalcValueToken"/>
	internal class UltraCalcFunctionToken : UltraCalcFormulaToken, IUltraCalcFunctionToken
	{
		#region Private Members

		private CalculationFunction function;
		/// <summary>
		/// The number of operands this call pops from the value stack, both when evaluating and
		/// when the reference collection walks the tokens.
		/// </summary>
		private int argumentCount;
		/// <summary>
		/// Null when built through the two-argument constructor.
		/// </summary>
		private UltraCalcOperatorFunction? ultraCalcOperatorFunction;
		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="function">Built-in function or user-defined function.</param>
		/// <param name="argumentCount">Number of arguments the function accepts.</param>
		internal UltraCalcFunctionToken(CalculationFunction function, int argumentCount) : this(function, argumentCount, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="function"></param>
		/// <param name="argumentCount"></param>
		/// <param name="ultraCalcOperatorFunction"></param>
		internal UltraCalcFunctionToken(CalculationFunction function, int argumentCount, UltraCalcOperatorFunction? ultraCalcOperatorFunction)
			: base(UltraCalcFormulaTokenType.Function)
		{
			this.argumentCount = argumentCount;
			this.function = function;
			this.ultraCalcOperatorFunction = ultraCalcOperatorFunction;
		}
        #endregion //Constructor

		#region Methods
		
		#region Internal Methods

		#region Evaluate

		/// <summary>
		/// PerformEvaluation consumes argumentCount values from the stack and always pushes exactly
		/// one result.
		/// </summary>
		internal void Evaluate(CalculationNumberStack numberStack)
		{
			this.function.PerformEvaluation(numberStack, this.argumentCount);
		}

		#endregion //Evaluate

		#endregion //Internal Members		
		
		#endregion //Methods

        #region Properties

		#region Function

		internal CalculationFunction Function
		{
			get { return function; }
		}
        
		#endregion Function	
        
		#region ArgumentCount

		public int ArgumentCount
		{
			get
			{
				return this.argumentCount;
			}
		}

		#endregion ArgumentCount
        
		#region IUltraCalcFunction Members

		string IUltraCalcFunctionToken.FunctionName
		{
			get { return this.Function.Name; }
		}

		UltraCalcOperatorFunction? IUltraCalcFunctionToken.FunctionOperator
		{
			get { return this.ultraCalcOperatorFunction; }
		}

		#endregion
		#endregion //Properties	
    

    }

	#endregion //UltraCalcFunctionToken
}
