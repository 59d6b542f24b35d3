using System;
using System.Collections;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	#region UltraCalcEngine

	/// <summary>
	/// Keeps formulas up to date. The host adds formulas and tells the engine when a value
	/// changes; both are queued, and Recalc works the queue off: it connects each formula's
	/// references through the formula's base reference, maps every referenced token to the
	/// formulas that use it (the ancestor map), and re-evaluates the formulas whose inputs
	/// changed, each after the formulas whose results it reads. Formulas that read their own
	/// result through a chain of references get a circularity error.
	/// </summary>
	internal class UltraCalcEngine
	{
		#region Members

		private UltraCalcFunctionFactory functionFactory;
		private UCRecalcChain recalcChain;
		private Queue<KeyValuePair<ReferenceActionCode, object>> eventQueue = new Queue<KeyValuePair<ReferenceActionCode, object>>( );
		private AncestorMapCache ancestorMap;
		private List<UltraCalcFormulaBase> formulas = new List<UltraCalcFormulaBase>( );
		private List<UltraCalcFormulaBase> circularFormulas = new List<UltraCalcFormulaBase>( );
		private int ancestorMapVersion;
		private int sortedVersion = -1;

		#endregion // Members

		#region Constructor

		internal UltraCalcEngine( UltraCalcFunctionFactory functionFactory )
		{
			this.functionFactory = functionFactory ?? new UltraCalcFunctionFactory( );
			this.recalcChain = new UCRecalcChain( this );
			this.ancestorMap = new AncestorMapCache( this );
		}

		#endregion // Constructor

		#region Properties

		internal UltraCalcFunctionFactory FunctionFactory { get { return this.functionFactory; } }

		/// <summary>
		/// Formula and value changes not yet worked off by Recalc.
		/// </summary>
		internal Queue<KeyValuePair<ReferenceActionCode, object>> EventQueue { get { return this.eventQueue; } }

		/// <summary>
		/// Changes whenever a formula is added to or removed from the ancestor map.
		/// </summary>
		internal int AncestorMapVersion { get { return this.ancestorMapVersion; } }

		internal bool EnableMarkedColumns { get; set; }

		internal bool IsDirty { get { return this.eventQueue.Count > 0 || this.recalcChain.Count > 0; } }

		#endregion // Properties

		#region Events

		/// <summary>
		/// Raised after a formula's result has been stored in its reference.
		/// </summary>
		internal event Action<ICalculationReference> RecalcValue;

		internal void RaiseRecalcValueEvent( ICalculationReference reference )
		{
			Action<ICalculationReference> handler = this.RecalcValue;
			if ( handler != null )
				handler( reference );
		}

		#endregion // Events

		#region Public Methods

		/// <summary>
		/// Compiles formula text for a reference with this engine's functions.
		/// </summary>
		internal UltraCalcFormulaBase CompileFormula( ICalculationReference reference, string formula )
		{
			return new UltraCalcFormula( reference, formula, this.functionFactory );
		}

		internal void AddFormula( ICalculationFormula formula )
		{
			this.eventQueue.Enqueue( new KeyValuePair<ReferenceActionCode, object>( ReferenceActionCode.AddFormula, formula ) );
		}

		internal void DeleteFormula( ICalculationFormula formula )
		{
			this.eventQueue.Enqueue( new KeyValuePair<ReferenceActionCode, object>( ReferenceActionCode.DeleteFormula, formula ) );
		}

		/// <summary>
		/// The host tells the engine that a value it holds has changed (NA: no structural change).
		/// </summary>
		internal void NotifyValueChanged( ICalculationReference reference )
		{
			this.eventQueue.Enqueue( new KeyValuePair<ReferenceActionCode, object>( ReferenceActionCode.NA, reference ) );
		}

		/// <summary>
		/// Works off the queue and re-evaluates every formula whose inputs changed.
		/// </summary>
		internal void Recalc( )
		{
			while ( this.eventQueue.Count > 0 )
			{
				KeyValuePair<ReferenceActionCode, object> item = this.eventQueue.Dequeue( );
				if ( item.Key == ReferenceActionCode.AddFormula )
					this.OnAddFormula( (UltraCalcFormulaBase)item.Value );
				else if ( item.Key == ReferenceActionCode.DeleteFormula )
					this.OnDeleteFormula( (UltraCalcFormulaBase)item.Value );
				else
					this.DirtyAncestors( (ICalculationReference)item.Value );
			}

			if ( this.sortedVersion != this.ancestorMapVersion )
				this.SortFormulas( );

			this.recalcChain.Sort( );
			while ( this.recalcChain.Count > 0 )
			{
				ICalculationReference reference = this.recalcChain[ 0 ];
				this.recalcChain.RemoveRange( 0, 1 );

				UltraCalcFormulaBase formula = reference.Formula as UltraCalcFormulaBase;
				if ( formula == null || reference.IsDisposedReference )
					continue;

				reference.Value = this.circularFormulas.Contains( formula )
					? new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Circularity, SR.GetString( "Error_UCErrorCode_Circularity" ) ) )
					: formula.Evaluate( reference );
				this.RaiseRecalcValueEvent( reference );
			}
		}

		/// <summary>
		/// Two references are the same when they are one object or Equals says so.
		/// </summary>
		internal static bool CompareReferences( ICalculationReference x, ICalculationReference y )
		{
			return x == y || ( x != null && y != null && x.Equals( y ) );
		}

		#endregion // Public Methods

		#region Private Methods

		private void OnAddFormula( UltraCalcFormulaBase formula )
		{
			foreach ( ICalculationReference token in formula.References )
			{
				UCReference ucReference = token as UCReference;
				if ( ucReference != null && !ucReference.IsConnected )
					ucReference.Connect( formula.BaseReference );

				TokenInfo key = new TokenInfo( token );
				HashSet<ICalculationReference> ancestors;
				if ( !this.ancestorMap.tokensCache.TryGetValue( key, out ancestors ) )
					this.ancestorMap.tokensCache[ key ] = ancestors = new HashSet<ICalculationReference>( );

				ancestors.Add( formula.BaseReference );
			}

			this.formulas.Add( formula );
			this.ancestorMapVersion++;
			this.recalcChain.Add( formula.BaseReference );
			this.DirtyAncestors( formula.BaseReference );
		}

		private void OnDeleteFormula( UltraCalcFormulaBase formula )
		{
			foreach ( HashSet<ICalculationReference> ancestors in this.ancestorMap.tokensCache.Values )
				ancestors.Remove( formula.BaseReference );

			this.formulas.Remove( formula );
			this.ancestorMapVersion++;
			this.DirtyAncestors( formula.BaseReference );
		}

		/// <summary>
		/// Lists in the recalc chain every formula that reads the reference, and so on up.
		/// </summary>
		private void DirtyAncestors( ICalculationReference reference )
		{
			foreach ( KeyValuePair<TokenInfo, HashSet<ICalculationReference>> entry in this.ancestorMap.tokensCache )
			{
				if ( !entry.Key.RefersTo( reference ) )
					continue;

				foreach ( ICalculationReference ancestor in entry.Value )
				{
					if ( this.recalcChain.Add( ancestor ) )
						this.DirtyAncestors( ancestor );
				}
			}
		}

		/// <summary>
		/// Numbers each formula one past the highest number of the formulas it reads, and finds the
		/// formulas that read themselves.
		/// </summary>
		private void SortFormulas( )
		{
			Dictionary<UltraCalcFormulaBase, int> state = new Dictionary<UltraCalcFormulaBase, int>( );
			List<UltraCalcFormulaBase> path = new List<UltraCalcFormulaBase>( );
			this.circularFormulas.Clear( );

			foreach ( UltraCalcFormulaBase formula in this.formulas )
				this.Visit( formula, state, path );

			this.sortedVersion = this.ancestorMapVersion;
		}

		// state: absent = not seen, 1 = on the current path, 2 = numbered.
		private int Visit( UltraCalcFormulaBase formula, Dictionary<UltraCalcFormulaBase, int> state, List<UltraCalcFormulaBase> path )
		{
			int seen;
			if ( state.TryGetValue( formula, out seen ) )
			{
				if ( seen == 1 )
				{
					for ( int i = path.IndexOf( formula ); i < path.Count; i++ )
					{
						if ( !this.circularFormulas.Contains( path[ i ] ) )
							this.circularFormulas.Add( path[ i ] );
					}
				}
				return formula.DependancySortNumber;
			}

			state[ formula ] = 1;
			path.Add( formula );
			int number = 0;
			foreach ( UltraCalcFormulaBase other in this.formulas )
			{
				foreach ( ICalculationReference token in formula.References )
				{
					if ( new TokenInfo( token ).RefersTo( other.BaseReference ) )
					{
						number = Math.Max( number, this.Visit( other, state, path ) );
						break;
					}
				}
			}
			path.RemoveAt( path.Count - 1 );
			state[ formula ] = 2;
			formula.DependancySortNumber = number + 1;
			return formula.DependancySortNumber;
		}

		#endregion // Private Methods
	}

	#endregion // UltraCalcEngine

	#region UCRecalcChain

	/// <summary>
	/// The references whose formulas wait to be evaluated, each listed once.
	/// </summary>
	internal class UCRecalcChain
	{
		private ArrayList references = new ArrayList( );
		private UltraCalcEngine calcEngine;
		private int recalcChainVersion;

		internal UCRecalcChain( UltraCalcEngine calcEngine )
		{
			this.calcEngine = calcEngine;
		}

		internal UltraCalcEngine CalcEngine { get { return this.calcEngine; } }

		/// <summary>
		/// Changes whenever the chain changes.
		/// </summary>
		internal int RecalcChainVersion { get { return this.recalcChainVersion; } }

		internal int Count { get { return this.references.Count; } }

		internal ICalculationReference this[ int index ]
		{
			get { return (ICalculationReference)this.references[ index ]; }
		}

		/// <summary>
		/// False when the reference is already listed.
		/// </summary>
		internal bool Add( ICalculationReference reference )
		{
			if ( this.IsRecalcListed( reference ) )
				return false;

			this.references.Add( reference );
			this.recalcChainVersion++;
			return true;
		}

		internal bool IsRecalcListed( ICalculationReference reference )
		{
			foreach ( ICalculationReference listed in this.references )
			{
				if ( UltraCalcEngine.CompareReferences( listed, reference ) )
					return true;
			}
			return false;
		}

		internal void RemoveRange( int index, int count )
		{
			this.references.RemoveRange( index, count );
			this.recalcChainVersion++;
		}

		/// <summary>
		/// Orders the chain by the formulas' dependency numbers.
		/// </summary>
		internal void Sort( )
		{
			this.references.Sort( new RecalcChainSortComparer( ) );
			this.recalcChainVersion++;
		}
	}

	#endregion // UCRecalcChain

	#region TokenInfo

	/// <summary>
	/// A reference a formula uses, as a key of the ancestor map: two tokens naming the same
	/// element are one key.
	/// </summary>
	internal class TokenInfo
	{
		private ICalculationReference reference;

		internal TokenInfo( ICalculationReference reference )
		{
			this.reference = reference;
		}

		internal ICalculationReference Reference { get { return this.reference; } }

		/// <summary>
		/// Whether the token names the reference or an element that holds it.
		/// </summary>
		internal bool RefersTo( ICalculationReference other )
		{
			return UltraCalcEngine.CompareReferences( this.reference, other ) || this.reference.ContainsReference( other );
		}

		public override int GetHashCode( )
		{
			return this.reference.NormalizedAbsoluteName.GetHashCode( );
		}

		public override bool Equals( object obj )
		{
			TokenInfo other = obj as TokenInfo;
			return other != null && UltraCalcEngine.CompareReferences( this.reference, other.reference );
		}
	}

	#endregion // TokenInfo
}
