namespace Synetors.Calculations.Engine
{
	using System;

	/// <summary>
	/// Packs two booleans into one int: bit 1 is RecalcVisible and bit 2 is RecalcDeferred. Each
	/// setter changes only its own bit, so with states 3, setting RecalcVisible false gives 3 &amp;
	/// ~1 = 2 and RecalcDeferred stays true.
	/// </summary>
	internal struct UltraCalcFormulaStates
	{
		private int formulaStates;

		public bool RecalcVisible
		{
			get { return 0 != (this.formulaStates & 1); }
			set { if (value) this.formulaStates |= 1; else this.formulaStates &= ~1;}
		}

		public bool RecalcDeferred
		{
			get { return 0 != (this.formulaStates & 2); }
			set { if (value) this.formulaStates |= 2; else this.formulaStates &= ~2; }
		}

		public void Reset()
		{
			this.formulaStates = 0;
		}
	}

	// NOTE: This is just a simple wrapper for an ICalculationReference that provides the ability to 
	//		 capture the text that would have created a reference object that in fact could not be created
	//		 because the underlying engine object is disposed or otherwise unable to create one for 
	//		 whatever reason
	public class CalculationReferenceError : ICalculationReference
	{
		private UltraCalcFormulaStates formulaStates;
		private string message;
		private string reference;

		public CalculationReferenceError(string reference) : this(reference, (string)null)
		{
		}

		/// <summary>
		/// A null exception gives a null message; otherwise the exception's Message text is kept.
		/// </summary>
		public CalculationReferenceError(string reference, Exception exception) : this(reference, exception == null ? null : exception.Message)
		{
		}

		public CalculationReferenceError(string reference, string message)
		{
			this.message = message;
			this.reference = reference;

			// A new struct has formulaStates 0, so both flags start false.
			this.formulaStates = new UltraCalcFormulaStates();
		}

		public string Message
		{
			get { return this.message; }
		}

		#region ICalculationReference Members

		object ICalculationReference.Context
		{
			get { return null; }
		}

		ICalculationReference ICalculationReference.CreateReference( string reference )
		{ return null; }

		ICalculationReference ICalculationReference.CreateRange( string fromReference, string toReference )
		{ return null; }

		/// <summary>
		/// Nothing is resolved; the reference passed in is handed back unchanged.
		/// </summary>
		ICalculationReference ICalculationReference.ResolveReference( ICalculationReference reference,
			ResolveReferenceType referenceType )
		{ return reference; }

		bool ICalculationReference.IsDisposedReference { get { return false; } }

		string ICalculationReference.AbsoluteName
		{
			get { return this.reference; }
		}

		string ICalculationReference.ElementName
		{
			get { return this.reference; }
		}

		/// <summary>
		/// Each read builds a new error value with the Reference code, and the setter ignores any
		/// value assigned to it.
		/// </summary>
		CalculationValue ICalculationReference.Value
		{
			get { return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Reference ) ); }
			set {  }
		}

		bool ICalculationReference.HasRelativeIndex { get { return false; } }

		bool ICalculationReference.HasAbsoluteIndex { get { return false; } }

		bool ICalculationReference.HasScopeAll { get { return false; } }

		void ICalculationReference.MarkRelativeIndices( ICalculationReference reference ) {}

		ICalculationFormula ICalculationReference.Formula { get { return null; } }

		bool ICalculationReference.RecalcDeferred { get { return this.formulaStates.RecalcDeferred; } set { this.formulaStates.RecalcDeferred = value; } }

		bool ICalculationReference.RecalcVisible { get { return this.formulaStates.RecalcVisible; } set { this.formulaStates.RecalcVisible = value; } }

		ICalculationReferenceCollection ICalculationReference.References { get { return null; } }

		bool ICalculationReference.IsEnumerable { get { return false; } }

		bool ICalculationReference.IsDataReference { get { return false; } }

		ICalculationReference ICalculationReference.Parent { get { return null; } }

		/// <summary>
		/// The only reference this one contains is itself, compared by object identity.
		/// </summary>
		bool ICalculationReference.ContainsReference( ICalculationReference reference ) { return (object) this == reference; }

		bool ICalculationReference.IsSubsetReference( ICalculationReference reference ) { return false; }

		bool ICalculationReference.IsSiblingReference( ICalculationReference reference ) { return false; }

		ICalculationReference[] ICalculationReference.GetChildReferences( ChildReferenceType referenceType ) { return null; }

		string ICalculationReference.NormalizedAbsoluteName { get { return string.Empty; } }

		#endregion
	}
}
