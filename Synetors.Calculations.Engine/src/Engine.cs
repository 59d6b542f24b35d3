using System;
using System.Collections;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{                
    #region UltraCalcReferenceCollection

    /// <summary>
    /// Identity is decided by UltraCalcEngine.CompareReferences, not by object reference. Add and
    /// Insert accept duplicates; only Merge filters them.
    /// </summary>
    internal class UltraCalcReferenceCollection : ICalculationReferenceCollection
    {
        #region Private Vars

        private List<ICalculationReference> references;

        #endregion Private Vars

        public UltraCalcReferenceCollection()
        {
            this.references = new List<ICalculationReference>( );
        }

        public UltraCalcReferenceCollection( UltraCalcReferenceCollection copy ) : this()
        {
            foreach ( ICalculationReference reference in copy )
                this.Add( reference );
        }

        public ICalculationReference this[ int pos ]
        {
            get
            {
                // The explicit check makes a bad index raise IndexOutOfRangeException instead of
                // List's ArgumentOutOfRangeException.
                if ( pos >= 0 && pos < this.references.Count )
                    return this.references[ pos ];
                else
                    throw new IndexOutOfRangeException( "Index out of range" );
            }

            set
            {
                this.references[ pos ] = value;
            }
        }
        
        public void Merge( UltraCalcReferenceCollection merge )
        {
            foreach ( ICalculationReference reference in merge )
            {
                // Merge is a linear scan per item, so it costs about Count times merge.Count
                // comparisons.
                if ( this.IndexOf( reference ) == -1 )
                    this.Add( reference );
            }
        }

        public int Add( ICalculationReference reference )
        {
            this.references.Add( reference );
            return this.references.Count - 1;
        }

        public void Insert( int pos, ICalculationReference reference )
        {
            this.references.Insert( pos, reference );
        }

        /// <summary>
        /// Removes only the first matching entry; a missing reference is ignored.
        /// </summary>
        public void Remove( ICalculationReference reference )
        {
            int findPos = this.IndexOf( reference );
            if ( findPos != -1 )
                this.references.RemoveAt( findPos );
        }

        public void RemoveAt( int pos )
        {
            this.references.RemoveAt( pos );
        }

        public int IndexOf( ICalculationReference reference )
        {
            for ( int pos = 0; pos < this.references.Count; pos++ )
            {
                if ( UltraCalcEngine.CompareReferences( this.references[ pos ], reference ) )
                    return pos;
            }

            return -1;  // didn't find our element
        }

        #region ICollection Members

        public void CopyTo( Array array, int index )
        {
            this.references.CopyTo( array as ICalculationReference[], index );
        }

        public bool IsSynchronized
        {
            get
            {
                return CalcManagerUtilities.IsSynchronized( this.references );
            }
        }

        public int Count
        {
            get
            {
                return this.references.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return CalcManagerUtilities.SyncRoot( this.references );
            }
        }

        #endregion // ICollection Members

        #region IEnumerable

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.references.GetEnumerator();            
        }

        #endregion // IEnumerable
    }

    #endregion UltraCalcReferenceCollection

    #region RecalcChainSortComparer

    /// <summary>
    /// Sorts references by their formula's DependancySortNumber, ascending.
    /// </summary>
    internal class RecalcChainSortComparer : IComparer
    {
        #region IComparer Members

        int IComparer.Compare( object xVal, object yVal )
        {
            UltraCalcFormulaBase x = xVal is ICalculationReference ? (UltraCalcFormulaBase)(((ICalculationReference)xVal).Formula) : null;
            UltraCalcFormulaBase y = yVal is ICalculationReference ? (UltraCalcFormulaBase)(((ICalculationReference)yVal).Formula) : null;

            // Items that are not references, or that have no formula, get -1 and so sort ahead of
            // every formula with a non-negative sort number.
            int formulaX = x == null ? -1 : x.DependancySortNumber;
            int formulaY = y == null ? -1 : y.DependancySortNumber;

            // Comparing rather than subtracting means extreme sort numbers cannot overflow the
            // result.
            if ( formulaX < formulaY )
                return -1;
            else if ( formulaX > formulaY )
                return 1;
            else
                return 0;
        }

        #endregion // IComparer Members
    }

    #endregion // RecalcChainSortComparer
    
    #region ReferenceHolder

    /// <summary>
    /// Pairs a reference with the formula used for it.
    /// </summary>
    internal class ReferenceHolder
    {
        #region Private Members

        private ICalculationReference reference;

        private UltraCalcFormulaBase referenceFormula;

        #endregion // Private Members

        #region Internal Members

        internal bool refersBackToItself;

        internal bool origRecalcDeferred;
        #endregion // Internal Members

        #region Constructor

        internal ReferenceHolder( ICalculationReference reference, UltraCalcFormulaBase referenceFormula )
        {
            if ( null == reference )
                throw new ArgumentNullException( "reference" );

            this.reference = reference;
            // When no formula is given, the reference's own formula is used.
            this.referenceFormula = referenceFormula != null ? referenceFormula : (UltraCalcFormulaBase)reference.Formula;
        }

        #endregion // Constructor

        #region Internal Properties

        internal ICalculationReference Reference
        {
            get
            {
                return this.reference;
            }
        }

        internal UltraCalcFormulaBase Formula
        {
            get
            {
                return this.referenceFormula;
            }
        }

        #endregion // Internal Properties

        #region Base class overrides

        /// <summary>
        /// The hash comes from the reference while Equals uses CompareReferences, so in hashed
        /// collections, references that compare equal must also hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return this.reference.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            ReferenceHolder other = obj as ReferenceHolder;
            return other != null && UltraCalcEngine.CompareReferences( this.reference, other.reference );
        }

        #endregion // Base Class Overrides

        #region Methods

        /// <summary>
        /// Not symmetric: this asks whether reference1 contains reference2.
        /// </summary>
        internal static bool IsSameBaseReference( ICalculationReference reference1, ICalculationReference reference2 )
        {
            return reference1.ContainsReference( reference2 );
        }

        #endregion // Methods
    }

    #endregion // ReferenceHolder

    #region RangeCalcInfo

    /// <summary>
    /// Evaluates a run of sibling formulas at the head of a recalc chain together, one row at a
    /// time. A ring buffer of recent rows lets a formula read a row at an offset from the current
    /// one.
    /// </summary>
    internal class RangeCalcInfo
    {
        /////////////////////////////////////////////////////////////////////////
        //Private Members
        /////////////////////////////////////////////////////////////////////////
        
        private   Object[]                 backTrackRows;
        private   int                      backTrackRowCount;
        private   int                      index;

        private   System.Collections.IEnumerator referenceEnumerator;
        private   int                      referenceEnumeratorExhaustedCounter;

        private   int                      recalcChainVersion                 = -1;
        private   int                      ancestorMapVersion                 = -1;

        /////////////////////////////////////////////////////////////////////////
        //Internal Members
        /////////////////////////////////////////////////////////////////////////

        internal  ICalculationReference[]   referencesBeingEvaluated;
        private   UltraCalcFormulaBase[]    formulasBeingEvaluated;

        private   UCRecalcChain            recalcChain;
        private   UltraCalcEngine          calcEngine;
        /////////////////////////////////////////////////////////////////////////
        // Constructor
        /////////////////////////////////////////////////////////////////////////

        private RangeCalcInfo()
        {            
        }

        /// <summary>
        /// Null tells the caller to use ordinary recalc. Initialize only removes entries from the
        /// chain when it succeeds, so a null result leaves the chain untouched.
        /// </summary>
        internal static RangeCalcInfo CreateNew( UCRecalcChain recalcChain )
        {
            RangeCalcInfo newRangeCalcInfo = new RangeCalcInfo();

            if ( newRangeCalcInfo.Initialize( recalcChain ) == false )
            {
                // Range formula recalc not possible - revert to old recalc logic...
                return null;
            }

            return newRangeCalcInfo;
        }

        ///Return true if range formula recalc was successfully initialized
        ///Return false on failure. This indicates we should revert back to old recalc logic. 
        private bool Initialize( UCRecalcChain recalcChain )
        {
            this.recalcChain = recalcChain;
            this.calcEngine  = recalcChain.CalcEngine;
            
            // Compiled away, with its arguments, unless DEBUG_OUTPUT_INFO is defined.
            DEBUG_OUTPUT_RecalcChain( recalcChain );
            
            //Find all the formulas that need to be evaluated.  
            ICalculationReference firstRef         = recalcChain[0];
            UltraCalcFormulaBase  firstFormula     = (UltraCalcFormulaBase)firstRef.Formula;

            if ( firstFormula == null )
            {
                // Must be a broadcast cilent...defered caclc not supported...revert back to old recalc logic...
                return false;
            }
            
            int formulasEvaluateCount              = 1;

            if ( false == firstRef.IsEnumerable )
            {                
                // Need to confirm - Collections.Count of 1 doesn't ne3cessarily mean that we have a enumerable object
                // return false so error isn't thrown...just revert to old recalc logic...                             
                return false;
            }

            this.referenceEnumerator = firstRef.References.GetEnumerator();

            // A backward iteration materializes every row into a list and walks it reversed, so
            // the whole collection is held in memory.
            if ( RowIterationType.Backward == firstFormula.RowIterationTypeResolved )
                referenceEnumerator = GetReverseEnumerator(referenceEnumerator);

            // Seeded from the first formula. The loop below takes only an unbroken prefix of the
            // chain: the first non-sibling or group mismatch ends the group.
            int maxEvaluationRowOffset = System.Math.Abs( firstFormula.EvaluationRowOffset );

            //Find all the formulas that need to be evaluated.  We only evaluate those formulas
            //which are tied to an element that is a sibling of the first element. NOTE: We do not 
            //test the formula at all.
            while ( formulasEvaluateCount < recalcChain.Count )
            {                
                ICalculationReference nextRef = recalcChain[formulasEvaluateCount];

                #region Check to see if the next formula should be included in the group 

                //We only recalc those formula that agregate over a compatible collection of references.
                if ( nextRef.IsSiblingReference( firstRef ) == false )
                    break;

                UltraCalcFormulaBase nextFormula = (UltraCalcFormulaBase)nextRef.Formula;

                // [BEG] Dataset group evaluation test ////////////////////////////////////////////
                //If GroupEvaluation is not set for that particular formula then should not be a candidate for range recalc.
                //If formula specifies a member for this property it then must match the other formulas in the group as well.
                if ( nextFormula != null && ( 
                     ( nextFormula.EvaluationGroupNumber < 0 ) ||
                     ( firstFormula.EvaluationGroupNumber != nextFormula.EvaluationGroupNumber ) ) )
                    break;
                // [END] Dataset group evaluation test ////////////////////////////////////////////

                #endregion // Check to see if the next formula should be included in the group 

                ++formulasEvaluateCount;

                //Track the number of elements in the collection that must be traversed more than once for evaluation.
                //This is the maximum distance between the current element and the backtrackElement which is executing
                //a formula that reference one or more siblings that we are traversing.  So we need to maintain an array
                //that stores up to this many elements along with a mechanism which allows a recalc formula implementation
                //to access the current element as well as elements whose location is indicated by an index into the 
                //array.
                if ( nextFormula != null )
                    maxEvaluationRowOffset = System.Math.Max( maxEvaluationRowOffset, Math.Abs( nextFormula.EvaluationRowOffset ) );
            }
            DEBUG_OUTPUT_Reference( firstRef );

            //Populate the execution list with the element/formula pairs being evaluated
            referencesBeingEvaluated = new ICalculationReference[ formulasEvaluateCount ];
            formulasBeingEvaluated   = new UltraCalcFormulaBase[ formulasEvaluateCount ];
            
            for ( int i = 0; i < formulasEvaluateCount; i++ )
            {
                this.referencesBeingEvaluated[ i ] = recalcChain[ i ];
                this.formulasBeingEvaluated[ i ]   = (UltraCalcFormulaBase)this.referencesBeingEvaluated[ i ].Formula;
            }

            // The grouped entries leave the chain here. CancelRangeRecalc puts back the ones that
            // still need work.
            recalcChain.RemoveRange( 0, formulasEvaluateCount ); 
            
            // Example: a largest offset of 2 gives 3 slots, holding the current row and the two
            // rows before it.
            this.backTrackRowCount = 1 + maxEvaluationRowOffset;
            this.backTrackRows = new Object[ backTrackRowCount ];                        
            // Starting at backTrackRowCount keeps index plus a negative offset non-negative even
            // on the first row. For example, with 3 slots the first Add makes index 4, and an
            // offset of -2 reads slot (4 - 2) % 3 = 2. A negative operand would give a negative
            // remainder and an invalid array index.
            this.index = backTrackRowCount;
            
            // These snapshots let ChangeDetected see changes made while rows are being evaluated.
            this.recalcChainVersion = recalcChain.RecalcChainVersion;
            this.ancestorMapVersion = CalcEngine.AncestorMapVersion;
            return true;
        }
       

        /////////////////////////////////////////////////////////////////////////
        // Debugging support
        /////////////////////////////////////////////////////////////////////////

        [System.Diagnostics.Conditional("DEBUG_OUTPUT_INFO")]
        private void DEBUG_OUTPUT_RecalcChain( UCRecalcChain recalcChain )
        {
            for ( int i = 0; i < recalcChain.Count; i++ )
            {
                ICalculationReference reference = this.recalcChain[i];
            }
        }

        [System.Diagnostics.Conditional("DEBUG_OUTPUT_INFO")]
        private void DEBUG_OUTPUT_Reference( ICalculationReference reference )
        { 
            ICalculationFormula baseFormula = reference.Formula;
        }
                
        /////////////////////////////////////////////////////////////////////////
        // Internal properties
        /////////////////////////////////////////////////////////////////////////

        internal UltraCalcEngine CalcEngine
        {
            get 
            { 
                return this.calcEngine; 
            }
        }

        /// <summary>
        /// Returns false when the rows are done or a change is detected. After the source runs out,
        /// null rows are still pushed for backTrackRowCount - 1 more calls. For example, with 3
        /// slots, two extra passes let formulas looking back up to two rows reach the final rows.
        /// </summary>
        internal bool EvaluateNextRow()        
        {
            object next = null;
            // Once the enumerator has reported its end, the counter keeps MoveNext from being
            // called on it again.
            if ( referenceEnumeratorExhaustedCounter == 0 && referenceEnumerator.MoveNext() )
            {
                next = referenceEnumerator.Current;
            }
            else
            {
                referenceEnumeratorExhaustedCounter++;
            }

            if ( referenceEnumeratorExhaustedCounter >= backTrackRowCount ) 
                return false;            

            this.Add( next );

            for ( int i = 0; i < referencesBeingEvaluated.Length; i++ )
            {
                ICalculationReference referenceBeingEvaluated = referencesBeingEvaluated[i];
                UltraCalcFormulaBase  formulaBeingEvaluated   = formulasBeingEvaluated[i];
            
                // Checked before each formula, so evaluation can stop partway through a row.
                if ( this.ChangeDetected )
                    return false;

                if ( null != formulaBeingEvaluated )
                {
                    // A slot that has not been filled yet, or that holds a padding row, gives
                    // null, and the formula is skipped for this row.
                    ICalculationReference currentReference = this[ formulaBeingEvaluated.EvaluationRowOffset ];
                    if ( null != currentReference )
                    {
                        // Rows come from the first reference's own collection, so they are used as
                        // they are for i == 0. The other formulas resolve the row to their own
                        // sibling reference.
                        if ( i != 0)
                            currentReference = currentReference.ResolveReference( referenceBeingEvaluated, ResolveReferenceType.RightHandSide );

                        if ( null != currentReference )
                        {
                            currentReference.Value = formulaBeingEvaluated.Evaluate( currentReference );
                            CalcEngine.RaiseRecalcValueEvent( currentReference );
                            if ( CalcEngine.EnableMarkedColumns )
                                currentReference.RecalcVisible = false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Calls Reset first so that rows already consumed from the enumerator are included.
        /// </summary>
        private System.Collections.IEnumerator GetReverseEnumerator( System.Collections.IEnumerator enumerator )
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            enumerator.Reset( );
            while( enumerator.MoveNext() )
                arrayList.Add( enumerator.Current );

            arrayList.Reverse();
            return arrayList.GetEnumerator();
        }

        internal bool ChangeDetected
        {
            get
            {
                // A changed ancestor map or any queued event ends range recalc outright.
                if ( ancestorMapVersion != CalcEngine.AncestorMapVersion    ||
                     CalcEngine.EventQueue.Count > 0 )
                    return true;

                // When the chain changed, grouped references that have been listed in it again are
                // dropped from the group so that the chain evaluates them. The group only ends
                // when none remain.
                if ( recalcChainVersion != recalcChain.RecalcChainVersion )
                {
                    int elementCount = referencesBeingEvaluated.Length;

                    for ( int i = 0; i < referencesBeingEvaluated.Length; i++ )
                    {
                        if ( recalcChain.IsRecalcListed( referencesBeingEvaluated[ i ] ) )
                        {
                            referencesBeingEvaluated[ i ] = null;
                            formulasBeingEvaluated[ i ]   = null;
                            --elementCount;
                        }
                    }

                    if ( elementCount == 0 )
                    {
                        return true;
                    }
                
                    // Adopting the new version means the same chain change is not examined twice.
                    recalcChainVersion = recalcChain.RecalcChainVersion;
                }
                
                return false;
            }
        }

        /////////////////////////////////////////////////////////////////////////
        // Internal operations
        /////////////////////////////////////////////////////////////////////////

        internal void Add( object item )
        {
            // Pre-increment: index always points at the newest row.
            backTrackRows[ ++this.index % backTrackRowCount] = item;
        }

        internal ICalculationReference this[ int negativeIndex ]
        {
            get 
            {
                // Offset 0 is the newest row; -1 is the row before it.
                return (ICalculationReference)backTrackRows[ ( this.index + negativeIndex ) % backTrackRowCount ];
            }
        }

        internal bool IsBeingEvaluated( ICalculationReference reference )
        {
            for ( int i = 0; i < referencesBeingEvaluated.Length; i++ )
            {
                if ( UltraCalcEngine.CompareReferences( reference, referencesBeingEvaluated[ i ] ) )
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the unfinished references to the chain for ordinary recalc. Dropped (null),
        /// formula-less and disposed references are left out.
        /// </summary>
        internal void CancelRangeRecalc()
        {
            for ( int i = 0; i < this.referencesBeingEvaluated.Length; i++ )
            {
                ICalculationReference reference = this.referencesBeingEvaluated[ i ];
                if ( ( null != reference ) && ( null != reference.Formula ) && ( false == reference.IsDisposedReference ) )
                    this.recalcChain.Add( reference );
            }
        }
        
        internal void Dump()
        {                    
            foreach( UltraCalcFormulaBase formula in formulasBeingEvaluated )
            {
                ICalculationReference test = (ICalculationReference)formula;
            }
        }
    }

    #endregion RangeCalcInfo

    #region AncestorMapCache

    /// <summary>
    /// Represents an instance holding an engine's ancestor tracking cache
    /// </summary>
    /// <seealso cref="CalcEngine"/>
    internal class AncestorMapCache
    {
        /// <summary>
        /// Gets the caches of token to hash set mappings
        /// </summary>
        /// <seealso cref="AncestorMapCache"/>
        internal Dictionary<TokenInfo, HashSet<ICalculationReference>> tokensCache = new Dictionary<TokenInfo, HashSet<ICalculationReference>>( );

        /// <summary>
        /// Initializes a new <see cref="AncestorMapCache"/>
        /// </summary>
        /// <param name="calcEngine"></param>
        internal AncestorMapCache( UltraCalcEngine calcEngine )
        {

        }
    } // class AncestorMapCache

    #endregion // AncestorMapCache

    #region SubListEnumerable

    /// <summary>
    /// An <see cref="IEnumerable"/> over a list and an index range.  Also
    /// provides a static method to create and return an enumerable over a 
    /// list. 
    /// </summary>
    internal class SubListEnumerable : System.Collections.IEnumerable
    {
        /// <summary>
        /// An enumerator over a list and an index range.
        /// </summary> 
        public class Enumerator : System.Collections.IEnumerator
        {
            /// <summary>
            /// The list being iterated over.
            /// </summary> 
            private System.Collections.IList list;

            /// <summary>
            /// The index at which to start the iteration.
            /// </summary>
            private int startIndex;

            /// <summary>
            /// The index at which to end the iteration.
            /// </summary> 
            private int endIndex;

            /// <summary>
            /// The current position in the list.
            /// </summary> 
            private int ii;

            /// <summary>
            /// Creates a new <see cref="SubListEnumerable.Enumerator"/>.
            /// </summary>
            /// <param name="list">The list to create and return an enumerable
            /// over.</param>
            /// <param name="startIndex">The index at which to start the 
            /// enumeration.</param>
            /// <param name="endIndex">The index at which to end the
            /// enumeration.
            /// </param>
            public Enumerator(System.Collections.IList list, int startIndex, int endIndex)
            {
                this.list = list;
                this.startIndex = startIndex;
                this.endIndex = endIndex;
                Reset();
            }

            /// <summary>
            /// Gets the current element in the collection.
            /// </summary>
            public object Current
            {
                get
                {
                    // No bounds check: reading Current before MoveNext, or after it returns false,
                    // indexes outside the range.
                    return list[ii];
                }
            }

            /// <summary>
            /// Advances the enumerator to the next element of the
            /// collection.
            /// </summary>
            public bool MoveNext()
            {
                ii++;
                // endIndex is inclusive. For example, a start of 2 and an end of 4 yield items 2,
                // 3 and 4.
                return ii <= endIndex;
            }

            /// <summary>
            /// Sets the enumerator to its initial position, which is before 
            /// the first element in the collection.
            /// </summary>
            public void Reset()
            {
                // Positions the enumerator one before startIndex, so the first MoveNext lands on
                // startIndex.
                ii = startIndex - 1;
            }

            /// <summary>
            /// Create a clone of this enumerator.
            /// </summary>
            /// <returns>The copied <see cref="SubListEnumerable.Enumerator"/>
            /// </returns>
            public SubListEnumerable.Enumerator Clone()
            {
                // A shallow copy: it has its own position but shares the list.
                return (SubListEnumerable.Enumerator)MemberwiseClone();
            }
        }

        /// <summary>
        /// The enumerator.
        /// </summary>
        private SubListEnumerable.Enumerator ee;

        /// <summary>
        /// Create a new <see cref="SubListEnumerable"/>
        /// </summary>
        /// <param name="list">The list to enumerate or subenumerate over.
        /// </param>
        /// <param name="startIndex">The index at which to start the 
        /// enumeration.</param>
        /// <param name="endIndex">The index at which to end the
        /// enumeration.
        /// </param>
        public SubListEnumerable( System.Collections.IList list, int startIndex, int endIndex )
        {
            this.ee = new SubListEnumerable.Enumerator(list, startIndex, endIndex);
        }

        /// <summary>
        /// Returns an enumerator that iterates over collection.
        /// </summary>
        /// <returns>An enumerator.</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Each caller gets a fresh clone of an enumerator that is never advanced itself, so
            // every enumeration starts at startIndex.
            return this.ee.Clone(); 
        }

        /// <summary>
        /// Returns an enumerable over the specified list and index range.
        /// </summary>
        /// <param name="list">The list to enumerate or subenumerate over.
        /// </param>
        /// <param name="startIndex">The index at which to start the 
        /// enumeration.</param>
        /// <param name="endIndex">The index at which to end the
        /// enumeration.
        /// </param>
        /// <returns>An <see cref="IEnumerable"/> instance.</returns>
        public static System.Collections.IEnumerable SubElements(System.Collections.IList list, int startIndex, int endIndex)
        {
            return new SubListEnumerable(list, startIndex, endIndex);
        }
    } // class SubListEnumerable

    #endregion // SubListEnumerable
} // namespace Synetors.Calculations.Engine
