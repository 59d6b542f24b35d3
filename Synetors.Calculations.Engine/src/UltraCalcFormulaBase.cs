using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// A compiled formula: its postfix tokens, the references they use, and their evaluation.
	/// UltraCalcFormula compiles the text; the engine orders formulas by DependancySortNumber.
	/// </summary>
	internal abstract class UltraCalcFormulaBase : ICalculationFormula
	{
		#region Members

		private UltraCalcFormulaReferenceCollection references;

		#endregion // Members

		#region Abstract Members

		public abstract ICalculationReference BaseReference { get; }

		public abstract string FormulaString { get; }

		public abstract bool HasAlwaysDirty { get; }

		public abstract bool HasSyntaxError { get; }

		public abstract string SyntaxError { get; }

		internal abstract UltraCalcFormulaTokenCollection Tokens { get; }

		#endregion // Abstract Members

		#region Properties

		/// <summary>
		/// The references the tokens use, gathered once.
		/// </summary>
		public ICalculationReferenceCollection References
		{
			get
			{
				if ( this.references == null )
					this.references = new UltraCalcFormulaReferenceCollection( this );

				return this.references;
			}
		}

		/// <summary>
		/// Set by the engine: a formula comes after every formula whose result it uses.
		/// </summary>
		internal int DependancySortNumber { get; set; }

		/// <summary>
		/// Row formulas over enumerable references are not grouped by this engine: every formula
		/// is its own group (-1), reads its own row (offset 0) in any direction.
		/// </summary>
		internal int EvaluationGroupNumber { get { return -1; } }

		internal int EvaluationRowOffset { get { return 0; } }

		internal RowIterationType RowIterationTypeResolved { get { return RowIterationType.Any; } }

		#endregion // Properties

		#region Evaluate

		/// <summary>
		/// Runs the postfix tokens on a number stack. The references are read in the context of
		/// the given reference, or of the base reference when it is null. A result that is a
		/// single reference gives that reference's value; a formula that did not compile gives a
		/// #VALUE! error holding the syntax error.
		/// </summary>
		public CalculationValue Evaluate( ICalculationReference reference )
		{
			if ( this.HasSyntaxError )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Value, this.SyntaxError ) );

			ICalculationReference context = reference ?? this.BaseReference;
			CalculationNumberStack numberStack = new CalculationNumberStack( );

			try
			{
				foreach ( UltraCalcFormulaToken token in this.Tokens )
				{
					if ( token.Type == UltraCalcFormulaTokenType.Value )
					{
						CalculationValue value = ( (UltraCalcValueToken)token ).Value;
						if ( value.IsReference && context != null && context != this.BaseReference )
							value = new CalculationValue( context.ResolveReference( value.ToReference( ), ResolveReferenceType.RightHandSide ) );

						numberStack.Push( value );
					}
					else
						( (UltraCalcFunctionToken)token ).Evaluate( numberStack );
				}

				CalculationValue result = numberStack.Pop( );
				if ( result.IsReference && !result.ToReference( ).IsEnumerable )
					result = result.ToReference( ).Value;

				return result;
			}
			catch ( Exception e )
			{
				return new CalculationValue( e );
			}
		}

		#endregion // Evaluate
	}
}
