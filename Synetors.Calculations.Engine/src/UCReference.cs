/*
 * Represents a calculation reference that can exist unconnected, holding only a normalized name or
 * a from/to pair for a range, and later be bound to a live reference. Connect asks a supplied
 * reference to create the live target, and Disconnect drops it again. While connected, members
 * forward to the live reference. While unconnected, they return null, false, a reference-error
 * value or the plain name, and the two recalc flags are emulated in a local state object. Hashing
 * uses the normalized absolute name so connected and unconnected instances can share hash-based
 * collections.
 */
#region Using directives

using System;
using Synetors.Calculations;

#endregion // Using directives

namespace Synetors.Calculations.Engine
{
	internal class UCReference : ICalculationReference
    {
        #region Private Members

		// Emulates formula states between disconnects and connects.
		//
		private UltraCalcFormulaStates formulaStates;

        private string referenceName;
        private ICalculationReference reference;
        private bool connected;
        private bool isRange;
        private string fromName;
        private string toName;
		/// <summary>
		/// Lazily filled from referenceName by ElementName while unconnected; cleared whenever
		/// referenceName changes in Connect.
		/// </summary>
		private string cachedUnconnectedElementName;
		/// <summary>
		/// The normalized name given at construction. Connect restores referenceName to it first,
		/// because a previous successful connect overwrote referenceName with the live reference's
		/// absolute name.
		/// </summary>
		private string originalReferenceName;

		// Caches the normalized name instead of recomputing it from the absolute name every time
		// NormalizedAbsoluteName is consulted. It isn't cached in the reference property because the
		// reference may change and we want the UCReference to return correct absolute and normalized
		// absolute names as the reference changes.
		//
		private string lastAbsoluteName;
		/// <summary>
		/// Valid only while lastAbsoluteName equals the current AbsoluteName;
		/// NormalizedAbsoluteName recomputes both when the name differs.
		/// </summary>
		private string lastNormalizedAbsoluteName;

        #endregion

        #region Constructor

		/// <summary>
		/// All public constructors funnel through here, so every instance starts with fresh
		/// emulated formula states.
		/// </summary>
		private UCReference( bool isConnected, bool isRange )
        {
            this.connected = isConnected;
            this.isRange = isRange;
			this.formulaStates = new UltraCalcFormulaStates( );
        }

		/// <summary>
		/// Unconnected reference.
		/// </summary>
		public UCReference( )
			: this( false, false )
		{
		}

		/// <summary>
		/// Unconnected reference.
		/// </summary>
		/// <param name="referenceName"></param>
		public UCReference( string referenceName )
			: this( false, false )
		{
			// Parsing and re-serializing stores the name in the parser's normalized form, so later
			// string comparisons see one spelling.
			RefParser refParser = new RefParser( referenceName );
			this.referenceName = refParser.ToString( );
			this.originalReferenceName = this.referenceName;
		}

		/// <summary>
		/// Unconnected range reference.
		/// </summary>
		/// <param name="fromName"></param>
		/// <param name="toName"></param>
		public UCReference( string fromName, string toName )
            : this( false, true )
        {
			RefParser refParser = new RefParser( fromName );
            this.fromName = refParser.ToString( );

			refParser = new RefParser( toName );
            this.toName = refParser.ToString( );

			// The range name is the normalized from-name, a space-colon-space separator, then the
			// normalized to-name.
			this.referenceName = this.fromName + " : " + this.toName;
			this.originalReferenceName = this.referenceName;
        }

		/// <summary>
		/// Internal constructor for being able to wrap a resolved reference in UCReference object.
		/// </summary>
		/// <param name="reference"></param>
		internal UCReference( ICalculationReference reference )
            : this( true, false )
        {
            // Starts connected with no stored name, so AbsoluteName and ElementName come entirely
            // from the wrapped reference.
            this.reference = reference;
        }

        #endregion

        #region ICalculationReference Members

        public object Context
        {
            get { return null; }
        }

        public ICalculationReference CreateReference(string reference)
        {
            if ( this.connected )
                return this.reference.CreateReference( reference );

			// An unconnected reference can only produce another unconnected one carrying the given
			// name.
			return new UCReference( reference );
        }

        public ICalculationReference CreateRange(string fromReference, string toReference)
        {
			if ( this.connected )
				return this.reference.CreateRange( fromReference, toReference );

			return new UCReference( fromReference, toReference );
        }

        public ICalculationReference ResolveReference(ICalculationReference reference, ResolveReferenceType referenceType)
        {
			if ( this.connected )
				return this.reference.ResolveReference( reference, referenceType );

			// With no live reference to resolve against, the argument is returned unchanged.
			return reference;
        }

        public string AbsoluteName
        {
            get 
			{
				if ( this.connected )
					return this.reference.AbsoluteName;

				return this.referenceName;
			}
        }

		public string NormalizedAbsoluteName
		{
			get
			{
				string absoluteName = this.AbsoluteName;

				// The cache keys on the current absolute name, so a connected reference whose name
				// changes still yields a matching normalized name.
				if ( this.lastAbsoluteName == absoluteName )
					return this.lastNormalizedAbsoluteName;

				this.lastAbsoluteName = absoluteName;

				// Ranges rebuild from fromName and toName rather than reparsing the combined
				// string, matching how the range constructor formed referenceName.
				this.lastNormalizedAbsoluteName = !this.isRange 
					? new RefParser( absoluteName ).ToString( )
					: new RefParser( this.fromName ).ToString( ) + " : " + new RefParser( this.toName ).ToString( );

				return this.lastNormalizedAbsoluteName;
				
			}
		}

        public string ElementName
        {
            get 
			{
				if ( this.connected )
					return this.reference.ElementName;

				// Parsed once and cached; the element name is the name of the last tuple in the
				// stored reference name.
				if ( null == this.cachedUnconnectedElementName )
				{
					RefParser refParser = new RefParser( this.referenceName );
					this.cachedUnconnectedElementName = refParser.LastTuple.Name;
				}

				return this.cachedUnconnectedElementName;
			}
        }

        public CalculationValue Value
        {
            get 
			{
				if ( this.connected )
					return this.reference.Value;

				// Reading an unconnected reference yields a Reference error value, and writes are
				// silently ignored.
				return new CalculationValue(	new CalculationErrorValue( CalculationErrorCode.Reference ) );
			}
            set 
			{
				if ( this.connected )
					this.reference.Value = value;
			}
        }

        public ICalculationFormula Formula
        {
            get 
			{
				if ( this.connected )
					return this.reference.Formula;

				return null;
			}
        }

        public bool HasRelativeIndex
        {
			get { return this.connected && this.reference.HasRelativeIndex; }
        }

        public bool HasAbsoluteIndex
        {
			get { return this.connected && this.reference.HasAbsoluteIndex; }
        }

        public bool HasScopeAll
        {
			get { return this.connected && this.reference.HasScopeAll; }
        }

        public void MarkRelativeIndices(ICalculationReference reference)
        {
			if ( this.connected )
				this.reference.MarkRelativeIndices( reference);
        }

        public bool RecalcDeferred
        {
			get 
			{
				if ( this.connected )
					return this.reference.RecalcDeferred;

				// While unconnected, the recalc flags live in formulaStates; Connect resets them
				// and Disconnect replaces them.
				return this.formulaStates.RecalcDeferred;
			}
            set
			{
				if ( this.connected )
					this.reference.RecalcDeferred = value;
				else
					this.formulaStates.RecalcDeferred = value;
			}
        }

        public bool RecalcVisible
        {
			get 
			{
				if ( this.connected )
					return this.reference.RecalcVisible;

				return this.formulaStates.RecalcVisible;
			}
			set
			{
				if ( this.connected )
					this.reference.RecalcVisible = value;
				else
					this.formulaStates.RecalcVisible = value;
			}
        }

        public ICalculationReferenceCollection References
        {
            get 
			{
				if ( this.connected )
					return this.reference.References;

				return null;
			}
        }

        public bool IsEnumerable
        {
			get { return this.connected && this.reference.IsEnumerable; }
        }

        public bool IsDataReference
        {
			get { return this.connected && this.reference.IsDataReference; }
        }

        #endregion

        #region ICalculationReference Members

        public ICalculationReference Parent
        {
            get 
			{
				if ( this.connected )
					return this.reference.Parent;

				return null;
			}
        }

        public bool ContainsReference(ICalculationReference reference)
        {
            if ( this.connected )
				return this.reference.ContainsReference( reference );

			// Unconnected containment is plain equality of normalized names.
			return this.NormalizedAbsoluteName == reference.NormalizedAbsoluteName;
        }

        public bool IsSubsetReference(ICalculationReference reference)
        {
			if ( this.connected )
				return this.reference.IsSubsetReference( reference );

			// Compares the stored name against the other reference's absolute name with
			// culture-sensitive, case-sensitive string.Compare, not the normalized form.
			return 0 == string.Compare( this.referenceName, reference.AbsoluteName );
        }

        public bool IsSiblingReference(ICalculationReference reference)
        {
			return this.connected && this.reference.IsSiblingReference( reference );
        }

        public bool IsDisposedReference
        {
			get { return this.connected && this.reference.IsDisposedReference; }
        }

		/// <summary>
		/// Returns null when unconnected or when no live reference is held.
		/// </summary>
		ICalculationReference[] ICalculationReference.GetChildReferences( ChildReferenceType referenceType )
		{
			if ( !this.connected || null == this.reference )
				return null;

			return this.reference.GetChildReferences( referenceType );
		}

        #endregion

        #region Reference

		/// <summary>
		/// Returns the live reference when connected, otherwise this instance, so callers always
		/// receive something usable as a reference.
		/// </summary>
		public virtual ICalculationReference Reference
		{
			get
			{
				if ( this.connected )
					return this.reference;

				return this;
			}
		}

        /// <summary>
        /// For a name starting with "//", returns the text up to the next slash. For example,
        /// "//Root/Child" gives end 6 and Substring(2, 4) = "Root", and "//Root" gives end -1 and
        /// Substring(2, 4) = "Root".
        /// </summary>
        public virtual string RootName
        {
            get 
            {
                if (!AbsoluteName.StartsWith("//")) 
			        return null;

			    int end = AbsoluteName.IndexOf('/', 2);
			    return AbsoluteName.Substring(2, end == -1 ? AbsoluteName.Length - 2: end - 2);
            }
        }

        public bool IsConnected
        {
            get { return this.connected; }
        }

        /// <summary>
        /// Does nothing when already connected. It rebuilds the target from the original name, or
        /// from the from/to pair for a range, using the supplied reference's factory methods.
        /// Success requires a non-null result that is not a CalculationReferenceError. On failure
        /// it returns false and stays unconnected, but the failed result is still held in the
        /// reference field.
        /// </summary>
        public bool Connect(ICalculationReference reference)
        {
			if ( false == this.connected )
			{
				this.referenceName = this.originalReferenceName;
				this.cachedUnconnectedElementName = null;

				if ( this.isRange )
				{
					this.reference = reference.CreateRange( this.fromName, this.toName );
				}
				else
				{
					this.reference = reference.CreateReference( this.referenceName );

					if ( null != this.reference 
						&& !( this.reference is CalculationReferenceError ) )
					{
						// A single reference adopts the live reference's absolute name, so it
						// keeps reporting that name after a later Disconnect.
						this.referenceName = this.reference.AbsoluteName;
						this.cachedUnconnectedElementName = null;
					}
				}

				if ( null != this.reference 
					&& !( this.reference is CalculationReferenceError ) )
				{
					// The live reference now owns the recalc flags, so the emulated ones are
					// reset.
					this.formulaStates.Reset( );
					this.connected = true;
					return true;
				}
			}

			return false;
        }

        public bool Disconnect()
        {
			if ( this.connected )
			{
				// Fresh states mean recalc flags set before or during connection do not carry into
				// the unconnected period; referenceName is kept.
				this.formulaStates = new UltraCalcFormulaStates( );
				this.reference = null;
				this.connected = false;

				return true;
			}

			return false;
        }

        /// <summary>
        /// Always disconnects, then attempts a connect. Returns true when the connected state
        /// flipped, or when the new live reference is a different instance that is not Equals to
        /// the previous one.
        /// </summary>
        public bool Reconnect(ICalculationReference reference)
        {
            bool wasConnected = this.connected;
            ICalculationReference prevReference = this.reference;

            this.Disconnect();
            this.Connect(reference);

			return ( wasConnected != this.connected ) || ( prevReference != this.reference && ( null == prevReference || null == this.reference || !prevReference.Equals( this.reference ) ) );
        }

        #endregion

		// The hash code of the UCReference must not change after the reference is connected,
		// so it is always based on the normalized absolute name, and unconnected references
		// need to be comparable with connected ones.
		// 
		#region Equals, GetHashCode

		/// <summary>
		/// </summary>
		/// <returns>The hash code of the normalized absolute name.</returns>
		public override int GetHashCode( )
		{
			// Depends only on the normalized name, so the hash stays the same across connect and
			// disconnect as long as the name does.
			return this.NormalizedAbsoluteName.GetHashCode( );
		}

		/// <summary>
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals( object obj )
		{
			// Two connected UCReferences compare their live references. A connected instance
			// against a non-UCReference defers to its live reference's Equals. Every other
			// pairing, including any unconnected side, compares normalized absolute names.
			if ( !( obj is ICalculationReference ) )
				return false;
			
			UCReference ucrObj = obj as UCReference;

			if ( null != ucrObj && ucrObj.connected && this.connected )
			{
				ICalculationReference thisRef = this.reference;
				ICalculationReference objRef = ucrObj.reference;

				return thisRef == objRef || ( null != thisRef && null != objRef && thisRef.Equals( objRef ) );
			}
			else if ( null == ucrObj && this.connected && null != this.Reference )
			{
				return this.Reference.Equals( obj );
			}
			else
			{
				return this.NormalizedAbsoluteName == ( (ICalculationReference)obj ).NormalizedAbsoluteName;
			}
		}

		#endregion // Equals, GetHashCode
    }
}
