using System;
using System.Collections;

using Synetors.Calculations;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// INTERNAL - Used to hold an array of tokens
	/// </summary>
	internal class UltraCalcFormulaTokenCollection : System.Collections.ICollection
	{
		#region Private Members

		/// <summary>
		/// Tokens are kept in the order added. UltraCalcFormulaReferenceCollection reads this order
		/// as postfix.
		/// </summary>
		private System.Collections.Generic.List<IUltraCalcFormulaToken> TokenArray;		
		#endregion //Private Members

		#region Constructor

		public UltraCalcFormulaTokenCollection()
		{
			this.TokenArray = new System.Collections.Generic.List<IUltraCalcFormulaToken>();
		}

		#endregion //Constructor
		
		#region Methods

		#region Public Methods

		#region Add

		/// <summary>
		/// INTERNAL - Used to add a token to the underlying array
		/// </summary>
		public void Add(IUltraCalcFormulaToken token)
		{
			this.TokenArray.Add(token);
		}

		#endregion //Add

		#region TrimToSize

		/// <summary>
		/// INTERNAL - Use to release the extra memory allocated internally for the underlying TokenArray.
		/// </summary>
		public void TrimToSize()
		{
			// List.TrimExcess leaves the capacity unchanged when the list already uses about 90%
			// or more of it.
			this.TokenArray.TrimExcess();
		}
		
		#endregion //TrimToSize

		#region ToArray

		/// <summary>
		/// INTERNAL - Use to copy the underlying array to an Array
		/// </summary>
		public object[] ToArray()
		{
			// The array returned is really an IUltraCalcFormulaToken[] seen as object[]. Storing a
			// non-token into it throws ArrayTypeMismatchException.
			return this.TokenArray.ToArray();
		}
		
		#endregion //ToArray
    
		#region CopyTo

		/// <summary>
		/// INTERNAL - Fills the passed in array.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			// The direct cast throws InvalidCastException unless the array is an
			// IUltraCalcFormulaToken[].
			this.TokenArray.CopyTo((IUltraCalcFormulaToken[])array, index);
		}

		#endregion //CopyTo

		#region GetEnumerator

		/// <summary>
		/// INTERNAL - Returns an enumerator over the tokens.
		/// </summary>
		public System.Collections.Generic.List<IUltraCalcFormulaToken>.Enumerator GetEnumerator()
		{
			// Returns the struct enumerator, so foreach over this type does not box. The
			// non-generic version below boxes it.
			return this.TokenArray.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion //GetEnumerator

		#endregion //Public Methods		

		#endregion //Methods	
		
		#region Properties

		#region IsSynchronized

		/// <summary>
		/// INTERNAL
		/// </summary>
		public bool IsSynchronized
		{
			get { return CalcManagerUtilities.IsSynchronized(this.TokenArray); }
		}

		#endregion //IsSynchronized	
		
		#region Count

		/// <summary>
		/// INTERNAL
		/// </summary>
		public int Count
		{
			get { return this.TokenArray.Count; }
		}

		#endregion //Count	
		
		#region SyncRoot

		/// <summary>
		/// INTERNAL
		/// </summary>
		public object SyncRoot
		{
			get { return CalcManagerUtilities.SyncRoot(this.TokenArray); }
		}

		#endregion //SyncRoot	
		
		#endregion //Properties
	}
}
