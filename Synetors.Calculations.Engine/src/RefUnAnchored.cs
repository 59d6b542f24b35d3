/*
 * Wraps another reference (baseRef) and forwards nearly every member to it. The exceptions are the
 * names and the scope, which come from a merged parsed reference. That merged reference is built
 * when RelativeReference is set: baseRef's parsed reference plus the relative part. Equality and
 * hashing combine baseRef's identity with a lazily cached flag that records whether the merged
 * normalized name matches baseRef's own.
 */
#region Using directives

using System;

using Synetors.Calculations.Engine;
using Synetors.Calculations;

#endregion // Using directives


namespace Synetors.Calculations.Engine
{
    public class RefUnAnchored : RefBase
    {
    	#region Private Members

    	// By caching the result of comparing our absolute name and baseRef's absolute
    	// name, we can make this reference's Equals and GetHashCode calls almost on 
    	// par with regular reference (non-RefUnAnchored). The results are mostly 
    	// used by calculation manager and is extremely performance sensitive.
    	// 
    	private int hasSameAbsoluteNameAsBaseRef = -1;

    	#endregion // Private Members
    
        /// <summary>
        /// The wrapped reference that almost every member forwards to; identity checks in Equals
        /// and GetHashCode start from it.
        /// </summary>
        protected RefBase baseRef;
        /// <summary>
        /// Null after construction; HasRelativeIndex, HasScopeAll, HasAbsoluteIndex and
        /// IsUnQualifiedReference dereference it, so RelativeReference must be assigned before they
        /// are read.
        /// </summary>
        protected RefParser relativeRP;

    	#region Constructor
    
        public RefUnAnchored( RefBase baseRef )
        {
            this.baseRef = baseRef;
            this.relativeRP = null;
        }

    	#endregion // Constructor

        #region IsUnqualifiedReference

        /// <summary>
        /// True when the relative part has exactly one tuple, meaning it named a single element
        /// with no further qualification.
        /// </summary>
        public virtual bool IsUnQualifiedReference
        {
            get { return this.RelativeReference.TupleCount == 1; }
        }

        #endregion // IsUnqualifiedReference

        public override string ElementName
        {
            get { return baseRef.ElementName; }
        }

        public override RefBase BaseParent
        {
            get { return baseRef.BaseParent; }
        }

        public override bool IsRange
        {
            get { return baseRef.IsRange; }
        }
        /// <summary>
        /// Always false, whatever baseRef reports, since this reference is defined relative to
        /// baseRef rather than pinned to a position.
        /// </summary>
        public override bool IsAnchored
        {
            get { return false; }
        }
        public override bool IsDataReference
        {
            get { return baseRef.IsDataReference; }
        }
        public override RefBase WrappedReference
        {
            get { return baseRef.WrappedReference; }
        }

        /// <summary>
        /// Overridden only to pass through to the base class; the RelativeReference setter is what
        /// assigns it.
        /// </summary>
        public override RefParser ParsedReference
        {
            get { return base.ParsedReference; }
            set { base.ParsedReference = value; }
        }

        /// <summary>
        /// Built from the merged parsed reference, not from baseRef, so it includes any scope the
        /// relative part adds.
        /// </summary>
        public override string AbsoluteName
        {
            get { return this.ParsedReference.ToString(); }
        }

        public override RefParser RelativeReference
        {
            get { return this.relativeRP; }
            // The setter stores the relative part, then merges it onto a copy of baseRef's parsed
            // reference; the result becomes ParsedReference and so drives AbsoluteName and
            // References.
            set
            {
                this.relativeRP = value;
                RefParser mergedRP = new RefParser();
                mergedRP.Merge(baseRef.ParsedReference, this.relativeRP, false);
				
                // If last tuple is RelativeIndex and the tuple next to last is an index, substitute the absolute index
                // WRT to the tuple before the index
                //
                if (mergedRP.NextToLastTuple != null && this.relativeRP.IsRelative && mergedRP.LastTuple.Scope == RefTuple.RefScope.RelativeIndex && mergedRP.NextToLastTuple.Scope == RefTuple.RefScope.Index)
                    mergedRP.NextToLastTuple.ScopeIndex = mergedRP.NextToLastTuple.ScopeIndex + mergedRP.LastTuple.ScopeIndex;

                // From here on, AbsoluteName, NormalizedAbsoluteName, References and ToString
                // reflect the merged reference.
                this.ParsedReference = mergedRP;
            }
        }

        public override ICalculationReference FindItem(string name)
        {
            return baseRef.FindItem(name);
        }
        public override ICalculationReference FindAll(string name)
        {
            return baseRef.FindAll( name );
        }
        public override ICalculationReference FindSummaryItem(string name)
        {
            return baseRef.FindSummaryItem(name);
        }
        public override ICalculationReference FindItem(string name, string index)
        {
            return baseRef.FindItem(name, index);
        }
        public override ICalculationReference FindItem(string name, int index, bool isRelative)
        {
            return baseRef.FindItem(name, index, isRelative);
        }

        public override RefBase FindParent()
        {
            return baseRef.FindParent();
        }

        public override ICalculationReferenceCollection ScopedReferences(RefParser scopeRP)
        {
            return baseRef.ScopedReferences(scopeRP);
        }

        public override bool ShouldFormulaEditorIncludeIndex
        {
            get { return baseRef.ShouldFormulaEditorIncludeIndex; }
        }

        public override object Context
        {
            get { return baseRef.Context; }
        }

        public override CalculationValue Value
        {
            get { return baseRef.Value; }
            set { baseRef.Value = value; }
        }
        public override ICalculationFormula Formula
        {
            get { return baseRef.Formula; }
        }

        public override bool RecalcVisible
        {
            get { return baseRef.RecalcVisible; }
            set { baseRef.RecalcVisible = value; }
        }

        public override bool RecalcDeferred
        {
            get { return baseRef.RecalcDeferred; }
            set { baseRef.RecalcDeferred = value; }
        }

        public override bool HasRelativeIndex
        {
            get { return this.relativeRP.HasRelativeIndex; }
        }
        public override bool HasScopeAll
        {
            get { return this.relativeRP.HasScopeAll; }
        }
        public override bool HasAbsoluteIndex
        {
            get { return this.relativeRP.HasAbsoluteIndex; }
        }
        /// <summary>
        /// Unlike the other forwarding members, this passes the merged reference as the scope, so
        /// the collection reflects the relative part rather than baseRef alone.
        /// </summary>
        public override ICalculationReferenceCollection References
        {
            get { return baseRef.ScopedReferences(this.ParsedReference); }
        }
        public override ICalculationReference ResolveReference(ICalculationReference reference, ResolveReferenceType referenceType)
        {
            return baseRef.ResolveReference(reference, referenceType);
        }
        public override bool ContainsReference(ICalculationReference reference)
        {
            return baseRef.ContainsReference(reference);
        }
        public override bool IsSubsetReference(ICalculationReference reference)
        {
            return baseRef.IsSubsetReference(reference);
        }
        public override bool IsSiblingReference(ICalculationReference reference)
        {
            return baseRef.IsSiblingReference(reference);
        }

        public override bool IsEnumerable
        {
            get { return baseRef.IsEnumerable; }
        }

        /// <summary>
        /// Produces this type's name, baseRef's type name in parentheses, a hyphen, and the merged
        /// parsed reference.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1}) -{2}", this.GetType(), baseRef.GetType(), this.ParsedReference);
        }

        /// <summary>
        /// Starts from baseRef's hash. On the first call it records in the flag whether the
        /// normalized names match (1) or not (0). When they match, the hash equals baseRef's, which
        /// keeps it consistent with the Equals path that defers to baseRef. When they differ, the
        /// name's hash is XORed in so references with different relative parts spread out.
        /// </summary>
        public override int GetHashCode()
        {
			// Caches the result of comparing this reference's absolute name with
			// baseRef's absolute name and uses that to improve performance.
			// 
			int hash = this.baseRef.GetHashCode( );

			if ( -1 == this.hasSameAbsoluteNameAsBaseRef )
				this.hasSameAbsoluteNameAsBaseRef = this.NormalizedAbsoluteName == this.baseRef.NormalizedAbsoluteName ? 1 : 0;

			if ( 0 == this.hasSameAbsoluteNameAsBaseRef )
				hash ^= this.NormalizedAbsoluteName.GetHashCode( );

			return hash;
        }

        /// <summary>
        /// Two RefUnAnchored instances are equal when their baseRefs are equal and either both
        /// flags are 1 or their normalized names match. A flag still at -1 simply falls through to
        /// the name comparison. Any other reference compares equal only if the flag is already 1,
        /// which happens once GetHashCode has run and found the names identical. It then defers to
        /// baseRef.Equals; before that, this path returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
			// Uses the cached result of comparing this reference's absolute name with
			// baseRef's absolute name to improve performance.
			// 
			RefUnAnchored ucrObj = obj as RefUnAnchored;
			if ( null != ucrObj )
			{
				return this.baseRef.Equals( ucrObj.baseRef )
					&& ( ( 1 == this.hasSameAbsoluteNameAsBaseRef
						   && 1 == ucrObj.hasSameAbsoluteNameAsBaseRef ) 
					       || this.NormalizedAbsoluteName == ucrObj.NormalizedAbsoluteName );
			}

			// Non-RefUnAnchored references.
			// 
			ICalculationReference calculationReference = obj as ICalculationReference;
			if ( null != calculationReference && 1 == this.hasSameAbsoluteNameAsBaseRef )
				return this.baseRef.Equals( calculationReference );

			return false;
        }

        public override bool IsDisposedReference
        {
            get { return baseRef.IsDisposedReference; }
        }
    }
}
