using System;

using Synetors.Calculations;

namespace Synetors.Calculations.Engine
{
	#region UltraCalcFormula

	/// <summary>
	/// Base class that represents a formula and its tokens.
	/// </summary>
	/// <remarks>
	/// <p class="body">The result of calling <b>UltraCalcWorkbook.ParseFormula</b> and a <b>UltraCalcReference.Formula</b> in en expression.</p>
	/// <p class="body">Contains the original formula string and an array of <b>UltraCalcToken</b> that represents the tokens parsed from the formula.</p>
	/// </remarks>
	/// <seealso cref="UltraCalcFormulaToken"/>
	/// <seealso cref="UltraCalcValueToken"/>
	/// <seealso cref="UltraCalcFunctionToken"/>
	/// <seealso cref="UltraCalcFormulaBase"/>
	/// <seealso cref="UltraCalcFormulaCollection"/>
	/// <seealso cref="UltraCalcFormulaTokenCollection"/>
	internal class UltraCalcFormula : UltraCalcFormulaBase
	{
		#region Private Members

		private UCCompilation					comp = null;
		private string							error = null;
		private ICalculationReference reference = null;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Passes a null function factory on to UCCompilation.
		/// </summary>
		public UltraCalcFormula(ICalculationReference formulaReference, string formula) : this(formulaReference, formula, null)
		{
		}

		/// <summary>
		/// Compiles immediately. Parse and tokenize failures are not thrown from here; they are
		/// recorded in SyntaxError.
		/// </summary>
		public UltraCalcFormula(ICalculationReference formulaReference, string formula, UltraCalcFunctionFactory functionFactory)
		{
			comp = new UCCompilation(functionFactory);
			this.Compile(formulaReference, formula);
		}

		#endregion //Constructor	
    
		#region Base Class Overrides

		#region BaseReference

		/// <summary>
		/// Returns the basereference of the formula
		/// </summary>
		public override ICalculationReference BaseReference
		{
			get { return this.reference; }				
		}

		#endregion // BaseReference

		#region FormulaString

		/// <summary>
		/// Returns the string that represents the formula
		/// </summary>
		public override string FormulaString
		{
			get { return this.comp.FormulaString; }
		}

		#endregion //FormulaString	
    
		#region HasAlwaysDirty

		/// <summary>
		/// Returns a boolean that indicates if the formula contains a token
		/// that should always be evaluated for a calculation.
		/// </summary>
		public override bool HasAlwaysDirty
		{
			get { return this.comp.HasAlwaysDirty;}
		}

		#endregion //HasAlwaysDirty

		#region HasSyntaxError

		/// <summary>
		/// Returns a boolean indicating if there was a syntax error when parsing the formula
		/// </summary>
		public override bool HasSyntaxError
		{
			// Derived only from error being non-null, so each failure path in Compile has to leave
			// a message in error.
			get { return error != null; }
		}

		#endregion //HasSyntaxError	
    
		#region SyntaxError

		/// <summary>
		/// Returns the Syntax Error(if any) encountered during parsing.
		/// </summary>
		public override string SyntaxError
		{
			get { return this.error; }
		}

		#endregion //SyntaxError	

		#region Tokens

		/// <summary>
		/// Returns a <see cref="UltraCalcFormulaTokenCollection"/> that contains the UltraCalcToken objects generated when parsing the formula.
		/// </summary>
		/// <value>A <see cref="UltraCalcFormulaTokenCollection"/> object.</value>
        /// <remarks>
        /// This is an immutable collection.
        /// </remarks>
		internal override UltraCalcFormulaTokenCollection Tokens
		{
			get { return this.comp.Tokens;}
		}

		#endregion
		
        #endregion //Base Class Overrides	

        #region Methods

        #region Private Methods

        #region Compile

        /// <summary>
        /// Tokenize runs only after Parse succeeds. A failure at either step takes its message from
        /// comp.Error.
        /// </summary>
        private bool Compile(ICalculationReference formulaReference, string formula)
        {
            // Assigned before parsing, so BaseReference is available even when parsing throws.
            this.reference = formulaReference;

            bool success = false;
            try
            {
                success = this.comp.Parse(this.reference, formula);
                if (success)
                {
                    success = this.comp.Tokenize();
                    // Cleared after a successful parse. If Tokenize then fails, the check below
                    // overwrites it with comp.Error.
                    this.error = null;
                }
                if (!success)
                    this.error = this.comp.Error;
            }
            catch (Exception exc)
            {
                // An exception thrown while parsing or tokenizing becomes the syntax error text
                // instead of escaping the constructor.
                this.error = exc.Message;
                return false;
            }
            catch
            {
                // This general clause only sees thrown objects that do not derive from
                // System.Exception.
                this.error = "Unknown Exception";
                return false;
            }

            return success;
        }

        #endregion		//	Compile

        internal PerCederberg.Grammatica.Runtime.Node DebugRootNode{ get { return this.comp.RootNode; } }

        #endregion //Private Methods		

        public Exception ParseException { get { return this.comp.ParseException; } }
        #endregion //Methods
	
    }

	#endregion //UltraCalcFormula

	#region UltraCalcFormulaReferenceCollection

	/// <summary>
	/// Collection used to hold references in a formula
	/// </summary>
	internal class UltraCalcFormulaReferenceCollection : ICalculationReferenceCollection, System.Collections.IEnumerable
	{
		#region Private Members

		private System.Collections.Generic.List<ICalculationReference> tokenArray;
		#endregion //Private Members		
    
		#region Infrastructure

		#region Constructor & Destructor

		/// <summary>
		/// Constructor for the <b>UltraCalcFormulaReferenceCollection</b> class.
		/// </summary>
		public UltraCalcFormulaReferenceCollection()
		{
			this.tokenArray = new System.Collections.Generic.List<ICalculationReference>();
		}

		/// <summary>
		/// Constructor for the <RCode>UltraCalcFormulaReferenceCollection</RCode> class.
		/// </summary>
		/// <param name="formula"></param>
		public UltraCalcFormulaReferenceCollection(UltraCalcFormulaBase formula) : this()
		{
			// Tokens are read as postfix. A value token is pushed. A function token pops its
			// ArgumentCount operands, recording each operand that holds a reference, and is then
			// pushed in place of its result. For A1 2 +, the + pops 2, which is skipped, then A1,
			// which is added, and then pushes itself. Whatever remains on the stack at the end is
			// checked the same way. References come out in reverse argument order, so SUM(A1,B1)
			// adds B1 before A1. Duplicates are kept: A1+A1 adds A1 twice.
			if (formula.Tokens != null)
			{
				System.Collections.Generic.Stack<UltraCalcFormulaToken> formulaStack = new System.Collections.Generic.Stack<UltraCalcFormulaToken>();

				foreach (UltraCalcFormulaToken currentToken in formula.Tokens)
				{
					if (currentToken.Type == UltraCalcFormulaTokenType.Value)
						formulaStack.Push(currentToken);
					else
					{
						UltraCalcFunctionToken func = (UltraCalcFunctionToken)currentToken;
						for (int i = func.ArgumentCount - 1; i >= 0; i--)
						{
							// Assumes well-formed postfix. Stack.Pop throws
							// InvalidOperationException if fewer operands than ArgumentCount were
							// pushed.
							TryAdd(formula, formulaStack.Pop());
						}

						// The function token stands in for its result, so an enclosing function
						// pops the right number of operands. TryAdd later skips it because it is
						// not a value token.
						formulaStack.Push(func);
					}
				}
				
				while (formulaStack.Count > 0)
				{
					TryAdd(formula, formulaStack.Pop());
				}
			}
		}

		#endregion //Constructor

		#region Base class overrides

		#region CopyTo

		/// <summary>
		/// Infrastructure.	Used to copy the contents of this list to an array
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			// The array must be an ICalculationReference[]. With the 'as' cast, any other array
			// type arrives at List.CopyTo as null.
			this.tokenArray.CopyTo(array as ICalculationReference[], index);
		}

		#endregion // CopyTo

		#region IsSynchronized

		/// <summary>
		/// Infrastructure.
		/// </summary>
		public bool IsSynchronized
		{
			get { return CalcManagerUtilities.IsSynchronized(this.tokenArray); }
		}

		#endregion //IsSynchronized

		#region Count

		/// <summary>
		/// Infrastructure.
		/// </summary>
		public int Count
		{
			get { return this.tokenArray.Count; }
		}

		#endregion //Count	
		
		#region SyncRoot

		/// <summary>
		/// Infrastructure.
		/// </summary>
		public object SyncRoot
		{
			get { return CalcManagerUtilities.SyncRoot(this.tokenArray); }
		}

		#endregion // SyncRoot

		#endregion //Base class overrides

		#region Methods

		#region Public Methods

		#region Add
		
		/// <summary>
		/// Infrastructure.	Used to add a reference to this collection.
		/// </summary>
		public void Add(ICalculationReference reference)
		{
			this.tokenArray.Add(reference);
        }

		#endregion //Add

		#region GetEnumerator

		/// <summary>
		/// Infrastructure. Returns an enumerator over the references.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.tokenArray.GetEnumerator();
		}

		#endregion //GetEnumerator

		#endregion //Public Methods		

		#region Internal Methods

		/// <summary>
		/// INTERNAL - Indicates if the specified reference is contained within this collection
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="checkEquality"></param>
		internal bool Contains(ICalculationReference reference, bool checkEquality)
		{
			// With checkEquality, a match is by Equals. Otherwise the given reference is asked
			// whether it contains each stored entry. An empty collection returns false.
			foreach (ICalculationReference currentReference in this.tokenArray)
			{
				if (checkEquality)
				{
					if (reference.Equals(currentReference))
						return true;
				}
				else
				{
					if (reference.ContainsReference(currentReference))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes an object from the collection using the Equals method.
		/// </summary>
		/// <param name="reference"></param>
		internal void Remove(ICalculationReference reference)
		{
			// Removes only the first equal entry. Duplicates added by the constructor stay, and a
			// missing reference is a no-op.
			for (int i = 0; i < this.tokenArray.Count; i++)
			{
				if (tokenArray[i].Equals(reference))
				{
					tokenArray.RemoveAt(i);
					return;
				}
			}
		}

		#endregion //Internal Methods	
    
		#region Private Methods

		/// <summary>
		/// Only value tokens whose value is a reference are added. Literals and function tokens are
		/// ignored.
		/// </summary>
		private void TryAdd(UltraCalcFormulaBase formula, UltraCalcFormulaToken currentArgument)
		{
			if (currentArgument.Type != UltraCalcFormulaTokenType.Value)
				return;

			UltraCalcValueToken valueToken = (UltraCalcValueToken)currentArgument;
			if (!valueToken.Value.IsReference)
				return;

			ICalculationReference reference = (ICalculationReference)valueToken.Value.Value;

			Add(reference);
		}

		#endregion //Private Methods		
    
		#endregion //Methods

		#endregion
	}

	#endregion //UltraCalcFormulaReferenceCollection	
}
