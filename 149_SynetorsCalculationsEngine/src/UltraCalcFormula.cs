/*
 * Compiles a formula string into a postfix token sequence and exposes the tokens, the references
 * they mention and any compilation error. UltraCalcFormula hands the text to a UCCompilation,
 * which parses it and then tokenizes it; a non-null error string marks failure. Value tokens wrap
 * a CalculationValue, while function tokens carry a CalculationFunction and the count of stacked
 * arguments it consumes. UltraCalcFormulaReferenceCollection replays that postfix sequence on a
 * stack to collect each operand that holds a reference.
 */
using System;
using System.Collections.Generic;
using PerCederberg.Grammatica.Runtime;
using Node = PerCederberg.Grammatica.Runtime.Node;
using Token = Synetors.Calculations.Engine.UltraCalcFormulaToken;
using TokenCollection = Synetors.Calculations.Engine.UltraCalcFormulaTokenCollection;



namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFormula : UltraCalcFormulaBase
	{
		UCCompilation comp;
		string error;
		ICalculationReference reference;

		public UltraCalcFormula(ICalculationReference formulaReference, string formula)
			: this(formulaReference, formula, null)
		{

		}

		/// <summary>
		/// comp must exist before Compile runs, since Compile, FormulaString and Tokens all read
		/// it; the two-argument overload passes a null factory.
		/// </summary>
		public UltraCalcFormula(ICalculationReference formulaReference, string formula, UltraCalcFunctionFactory functionFactory)
		{
			this.comp = new UCCompilation(functionFactory);
			this.Compile(formulaReference, formula);
		}

		public override ICalculationReference BaseReference
		{
			get { return reference; }
		}

		public override string FormulaString
		{
			get { return comp.FormulaString; }
		}

		public override bool HasAlwaysDirty
		{
			get { return comp.HasAlwaysDirty; }
		}

		public override bool HasSyntaxError
		{
			get { return this.error != null; }
		}

		public override string SyntaxError
		{
			get { return this.error; }
		}

		internal override UltraCalcFormulaTokenCollection Tokens
		{
			get { return comp.Tokens; }
		}

		/// <summary>
		/// The reference is stored first, so BaseReference is set even when compilation fails.
		/// Tokenize runs only after a successful Parse, and either failure copies comp.Error. A
		/// thrown exception becomes its message, and the second catch also takes thrown objects not
		/// derived from System.Exception, so nothing escapes Compile and HasSyntaxError reports the
		/// outcome.
		/// </summary>
		private bool Compile(ICalculationReference formulaReference, string formula)
		{
			this.reference = formulaReference;
			bool success = false;
			try
			{
				success = this.comp.Parse(this.reference, formula);
				if (success)
				{
					success = this.comp.Tokenize();
					this.error = null;
				}
				if (!success)
					this.error = this.comp.Error;

			}
			catch (System.Exception e)
			{
				this.error = e.Message;
				return false; // Always return false
			}
			catch
			{
				this.error = "Unknown Exception";
				return false;
			}

			return success;
		}

		internal PerCederberg.Grammatica.Runtime.Node DebugRootNode
		{
			get
			{
				return this.comp.RootNode;
			}
		}

		public System.Exception ParseException
		{
			get { return this.comp.ParseException; }
		}
	}

	internal class UltraCalcFormulaReferenceCollection : ICalculationReferenceCollection
	{
		#region Instance Data


		List<ICalculationReference> tokenArray;

		#endregion //Instance Data

		#region Constructors

		public UltraCalcFormulaReferenceCollection()
		{
			this.tokenArray = new List<ICalculationReference>();
		}

		/// <summary>
		/// Tokens are in postfix order. Value tokens are pushed, and a function token pops its
		/// ArgumentCount operands, recording those that are references, then is pushed in their
		/// place. For A1 B1 + the function pops B1 then A1 and adds both in that order; the final
		/// drain pops only the + token, which TryAdd ignores. Any token that is not a value is cast
		/// to UltraCalcFunctionToken.
		/// </summary>
		public UltraCalcFormulaReferenceCollection(UltraCalcFormulaBase formula) :
			this()
		{
			if (formula.Tokens != null)
			{
				// Add to a stack first, so eventually may need to remove (e.g. with evaluators)
				Stack<Token> tokens = new Stack<Token>();
				UltraCalcFunctionToken funcToken;

				foreach (Token token in formula.Tokens)
				{
					if (token.Type == UltraCalcFormulaTokenType.Value)
					{
						tokens.Push(token);
					}
					else
					{
						funcToken = (UltraCalcFunctionToken)token;
						for (int k = funcToken.ArgumentCount - 1; k >= 0; k--)
						{
							TryAdd(formula, tokens.Pop());
						}
						tokens.Push(funcToken);
					}
				}

				// Now pop remaining elements off the stack
				while (tokens.Count > 0)
				{
					TryAdd(formula, tokens.Pop());
				}
			}
		}

		#endregion //Constructors

		#region Methods

		#region Public

		public void Add(ICalculationReference reference)
		{
			tokenArray.Add(reference);
		}

		#endregion //Public

		#region Internal

		/// <summary>
		/// With checkEquality the test is Equals; otherwise the argument's ContainsReference is
		/// asked about each stored reference in turn. An empty collection gives false.
		/// </summary>
		internal bool Contains(ICalculationReference reference, bool checkEquality)
		{
			foreach (ICalculationReference formulaReference in this.tokenArray)
			{
				if (checkEquality)
				{
					if (reference.Equals(formulaReference))
						return true;
				}
				else
				{
					if (reference.ContainsReference(formulaReference))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes only the first stored reference equal to the argument; further duplicates from
		/// repeated operands remain.
		/// </summary>
		internal void Remove(ICalculationReference reference)
		{
			for (int i = 0; i < this.tokenArray.Count; i++)
			{
				ICalculationReference formulaReference = this.tokenArray[i];
				if (formulaReference.Equals(reference) == true)
				{
					tokenArray.RemoveAt(i);
					break;
				}
			}
		}

		#endregion //Internal

		#region Private


		/// <summary>
		/// Function tokens and non-reference values are skipped; for a reference value the
		/// underlying object is cast to ICalculationReference.
		/// </summary>
		private void TryAdd(UltraCalcFormulaBase formula, UltraCalcFormulaToken currentArgument)
		{
			if (currentArgument.Type != UltraCalcFormulaTokenType.Value)
				return;

			UltraCalcValueToken valueToken = (UltraCalcValueToken)currentArgument;

			if (valueToken.Value.IsReference == false)
				return;

			ICalculationReference reference = (ICalculationReference)valueToken.Value.Value;
			Add(reference);
		}

		#endregion //Private

		#endregion //Methods

		#region ICalculationReferenceCollection Members

		/// <summary>
		/// The as cast turns any array that is not an ICalculationReference[] into null, which
		/// List.CopyTo rejects with ArgumentNullException.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			this.tokenArray.CopyTo(array as ICalculationReference[], index);
		}

		public bool IsSynchronized
		{
			get { return CalcManagerUtilities.IsSynchronized(this.tokenArray); }
		}

		public int Count
		{
			get { return this.tokenArray.Count; }
		}

		public object SyncRoot
		{
			get { return CalcManagerUtilities.SyncRoot(this.tokenArray); }
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.tokenArray.GetEnumerator();
		}

		#endregion
	}
	abstract class UltraCalcFormulaToken : IUltraCalcFormulaToken
	{
		UltraCalcFormulaTokenType tokenType;
		protected UltraCalcFormulaToken(UltraCalcFormulaTokenType type)
		{
			this.tokenType = type;
		}

		public UltraCalcFormulaTokenType Type
		{
			get { return tokenType; }
		}
	}

/// <summary>
/// UltraCalcValueToken contains the token for values.
/// </summary>
	class UltraCalcValueToken : UltraCalcFormulaToken, IUltraCalcValueToken
	{
		CalculationValue value;

		internal UltraCalcValueToken(CalculationValue value)
			: base(UltraCalcFormulaTokenType.Value)
		{
			this.value = value;
		}

		public CalculationValue Value
		{
			get
			{
				return this.value;
			}
		}
	}

	/// <summary>
	/// Holds the function to run and the number of stack entries it consumes; the operator kind is
	/// null when built through the two-argument constructor.
	/// </summary>
	class UltraCalcFunctionToken : UltraCalcFormulaToken, IUltraCalcFunctionToken
	{
		int argumentCount;
		CalculationFunction function;
		UltraCalcOperatorFunction? ultraCalcOperatorFunction;

		internal UltraCalcFunctionToken(CalculationFunction function, int argumentCount)
			: this(function, argumentCount, null)
		{

		}

		internal UltraCalcFunctionToken(CalculationFunction function, int argumentCount, UltraCalcOperatorFunction? ultraCalcOperatorFunction)
			: base(UltraCalcFormulaTokenType.Function)
		{
			this.argumentCount = argumentCount;
			this.function = function;
			this.ultraCalcOperatorFunction = ultraCalcOperatorFunction;
		}

		/// <summary>
		/// PerformEvaluation resets the stack to its height minus argumentCount and pushes one
		/// result, or an error value if Evaluate threw or returned null.
		/// </summary>
		internal void Evaluate(CalculationNumberStack numberStack)
		{
			this.function.PerformEvaluation(numberStack, this.argumentCount);
		}

		internal CalculationFunction Function
		{
			get { return this.function; }
		}

		#region IUltraCalcFormulaToken Members

		public int ArgumentCount
		{
			get { return this.argumentCount; }
		}

		string IUltraCalcFunctionToken.FunctionName
		{
			get { return this.Function.Name; }
		}

		UltraCalcOperatorFunction? IUltraCalcFunctionToken.FunctionOperator
		{
			get { return this.ultraCalcOperatorFunction; }
		}

		#endregion


	}

	class UltraCalcFormulaTokenCollection : System.Collections.ICollection
	{
		List<IUltraCalcFormulaToken> TokenArray;

		public UltraCalcFormulaTokenCollection()
		{
			this.TokenArray = new List<IUltraCalcFormulaToken>();
		}

		public void Add(IUltraCalcFormulaToken token)
		{
			this.TokenArray.Add(token);
		}


		/// <summary>
		/// Releases spare list capacity once the token list is complete.
		/// </summary>
		public void TrimToSize()
		{
			this.TokenArray.TrimExcess();
		}

		public object[] ToArray()
		{
			return this.TokenArray.ToArray();
		}

		#region ICollection Members

		public void CopyTo(Array array, int index)
		{
			// As in the reference collection, only an IUltraCalcFormulaToken[] survives the as
			// cast; other array types reach List.CopyTo as null.
			this.TokenArray.CopyTo(array as IUltraCalcFormulaToken[], index);
		}

		public bool IsSynchronized
		{
			get { return CalcManagerUtilities.IsSynchronized(this.TokenArray); }
		}

		public int Count
		{
			get { return this.TokenArray.Count; }
		}

		public object SyncRoot
		{
			get { return CalcManagerUtilities.SyncRoot(this.TokenArray); }
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.TokenArray.GetEnumerator();
		}

		#endregion
	}
}
