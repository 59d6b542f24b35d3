#region Using Directives

using System;
using System.Collections;
using System.Text;

#endregion

namespace Synetors.Calculations.Engine
{
    #region RefBase

    /// <summary>
    /// <b>Class exposing end-user access to the calculation engine</b>
    /// </summary>
    public abstract class RefBase: ICalculationReference
	{

        #region Member Variables

        /// <summary>
        /// Holds the per-reference recalculation flags behind RecalcDeferred and RecalcVisible.
        /// </summary>
        private UltraCalcFormulaStates formulaStates;
        
        /// <summary>
        /// Cached parse of this reference. It is created on first use by ParsedReference.
        /// </summary>
        private RefParser rp;

		#endregion Member Variables
		
		#region Constructor

		/// <summary>
		/// Creates a new instance of the RefBase class.
		/// </summary>
		public RefBase()
		{
            this.formulaStates = new UltraCalcFormulaStates();

		}

		#endregion Constructor

        #region Abstract Properties

        /// <summary>
        /// The RefBase based parent of this reference.
        /// </summary>
        public abstract RefBase BaseParent
        {
            get;
        }

        #endregion Abstract Properties

        #region Abstract Methods

        /// <summary>
        /// Returns a ICalculationReference for the specified item.  Note: All scope logic is handled by this method.
        /// </summary>
        /// <param name="name">The name of the child item</param>
        /// <returns>An ICalculationReference that describes the specified item.</returns>
        public abstract ICalculationReference FindItem( string name );

        /// <summary>
        /// Returns an ICalculationReference section that consists of all children for the specified item.
        /// </summary>
        /// <param name="name">The name of the children items to find.</param>
        /// <returns>An ICalculationReference that describes the specified items.</returns>
        public abstract ICalculationReference FindAll( string name );

        /// <summary>
        /// Returns an ICalculationReference that represents the value of the specific item where this
        /// item already represents the summary item.
        /// </summary>
        /// <param name="name">The name of the child (summary) item.</param>
        /// <returns></returns>
        public abstract ICalculationReference FindSummaryItem( string name );

		/// <summary>
		/// Resolves a child by a textual index (the Identifier scope in RefLoop).
		/// </summary>
		public abstract ICalculationReference FindItem( string name, string index );

		/// <summary>
		/// Resolves a child by a numeric index. isRelative is true only for the RelativeIndex
		/// scope. RefLoop's data-reference fallback calls this with index 0 and isRelative false.
		/// </summary>
		public abstract ICalculationReference FindItem( string name, int index, bool isRelative );

        public abstract string ElementName{ get; }

        #endregion

        #region Virtual Properties

        /// <summary>
        /// Returns the context for the instance.  Note: For a CalculationError, this will be the rooted reference string; for others, this will be null.
        /// </summary>
        public virtual object Context
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Used by the formula editor to determine whether the index should be included
        /// when scope is set to "Any".
        /// </summary>
        public virtual bool ShouldFormulaEditorIncludeIndex 
        {
            get { return false; }
        }

        /// <summary>
        /// indicates that the reference is anchored (vs. relative).
        /// </summary>
        public virtual bool IsAnchored
        {
            get { return true; }
        }

        public virtual bool IsRange
        {
            get { return false; }
        }

        public virtual RefBase WrappedReference
        {
            get { return this; }
        }

        public virtual RefParser ParsedReference
        {
            get
            {
                // The parse is built once from CreateParsedReference and then reused. Assigning a
                // value replaces it, and assigning null makes the next read parse again.
                if (this.rp == null)
                {
                    this.rp = this.CreateParsedReference();                    
                }

                return this.rp;
            }
            set
            {
                this.rp = value;
            }
        }

        public virtual RefParser RelativeReference
        {
            get
            {
                return this.ParsedReference;
            }
            // Always throws here, because a RefBase is treated as anchored. CreateReference and
            // ResolveReference wrap anchored results in RefUnAnchored before they assign this
            // property.
            set
            {
                // it is valid to set this reference if this is not an anchored reference;
                // RefBase cannot be unanchored
                throw new CalculationException( SR.GetString( "Error_AnchoredReference",
                    this.GetType().ToString() + " " + this.ElementName ) );
            }
        }

        #endregion Virtual Properties

        #region Virtual Methods

        /// <summary>
        /// Finds the root of the reference from this reference.
        /// </summary>
        /// <returns></returns>
        protected virtual RefBase FindRoot()
        {
            // Each step defers to BaseParent. The root type has to override this, or the walk
            // reaches a null BaseParent and throws.
            return BaseParent.FindRoot();
        }

		/// <summary>
		/// Returns the logical parent for this reference.
		/// </summary>
		/// <returns></returns>
		public virtual RefBase FindParent()
		{
			return this.BaseParent;
		}

		/// <summary>
		/// Returns an ICalculationReferenceCollection that consists of all references for the scope defined by the RefParser.
		/// </summary>
		public virtual ICalculationReferenceCollection ScopedReferences( RefParser scopeRP )
		{
			throw new CalculationException( SR.GetString( "Error_ReferenceNotEumerable", this.GetType().ToString() + " " + this.ElementName ) );
		}

		/// <summary>
		/// Converts a RefParser into an ICalculationReference.
		/// </summary>
		/// <param name="buildRP">The RefParser containing the parsed reference.</param>
		protected virtual ICalculationReference BuildReference( RefParser buildRP, bool forceDataRef )
		{
			// The tuples are resolved left to right, starting from this reference.
			IEnumerator tupleEnum = buildRP.GetEnumerator();
			return RefLoop( this, tupleEnum, forceDataRef );
		}

		/// <summary>
		/// Each tuple is resolved against the result of the previous one. The first
		/// CalculationReferenceError ends the walk and is returned as is. If there are no tuples,
		/// start itself is returned. The error texts name this reference, not the current step.
		/// </summary>
		protected ICalculationReference RefLoop( RefBase start, IEnumerator tupleEnum, bool forceDataRef )
		{
			RefTuple current = null;
			ICalculationReference currentCR = start;

			while ( tupleEnum.MoveNext() )
			{
                // This is taken again on every pass because currentCR changes with each tuple.
                RefBase current_as_refbase = currentCR as RefBase;


				current = (RefTuple)tupleEnum.Current;

				switch ( current.Type )
				{
					case RefTuple.RefType.Parent:
						// A parent step is accepted only with scope Any.
						if ( current.Scope != RefTuple.RefScope.Any )
						{
							return new CalculationReferenceError(null, SR.GetString( "Error_UnexpectedScope", this.GetType().ToString() + " " + this.ElementName, current.Scope ) );
						}

						currentCR	= current_as_refbase.FindParent();
						break;

					case RefTuple.RefType.ExplicitThis:
						return new CalculationReferenceError(null, SR.GetString( "Error_ExplicitThis", this.GetType().ToString() + " " + this.ElementName ) );

					case RefTuple.RefType.Identifier:
						switch ( current.Scope )
						{
							case RefTuple.RefScope.Any:
								currentCR = current_as_refbase.FindItem( current.Name );
								break;

							case RefTuple.RefScope.All:
								// Scope All is allowed only on the final tuple. Anywhere else the
								// walk stops with Error_ScopeAllNotLast.
								if ( current.Last )
								{
									currentCR = current_as_refbase.FindAll( current.Name );
								}
								else
								{
									return new CalculationReferenceError(null, SR.GetString( "Error_ScopeAllNotLast", this.GetType().ToString() + " " + this.ElementName, current.Name ) );
								}

								break;

							case RefTuple.RefScope.SummaryValue:
								currentCR = current_as_refbase.FindSummaryItem( current.Name );
								break;

							case RefTuple.RefScope.Identifier:
								currentCR = current_as_refbase.FindItem( current.Name, current.ScopeID );
								break;

							case RefTuple.RefScope.Index:
								currentCR = current_as_refbase.FindItem( current.Name, current.ScopeIndex, false );
								break;

							case RefTuple.RefScope.RelativeIndex:
								currentCR = current_as_refbase.FindItem( current.Name, current.ScopeIndex, true );
								break;

							default:
								return new CalculationReferenceError(null, SR.GetString( "Error_UnknownScope", this.GetType().ToString() + " " + this.ElementName, current.Scope ) );
						}

						break;

					default:
						return new CalculationReferenceError(null, SR.GetString( "Error_UnknownRefType", this.GetType().ToString() + " " + this.ElementName, current.Type ) );
				}


				// If the caller demands a data reference and this step gave something else (for
				// example a summary), the step is redone against the previous reference as index 0
				// of the same name. An error result is left alone so it can be returned below.
				if ( forceDataRef && !currentCR.IsDataReference && 
                    !(currentCR is CalculationReferenceError) )
				{
					currentCR = current_as_refbase.FindItem( current.Name, 0, false );
				}

				// Stops at the first error, so the remaining tuples are never resolved.
				if ( ( currentCR ) is CalculationReferenceError )
				{
					return currentCR;
				}
			}

			return currentCR;
		}

        /// <summary>
        /// Hashing and Equals both use NormalizedAbsoluteName, so references spelled differently
        /// that parse to the same path are equal and hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.NormalizedAbsoluteName.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any ICalculationReference can compare equal, not only a RefBase.
            ICalculationReference oicr = obj as ICalculationReference;
            return oicr != null && oicr.NormalizedAbsoluteName.Equals(this.NormalizedAbsoluteName);
        }

        #endregion Virtual Methods

        #region Public Virtual Methods

		#region AbsoluteName

		/// <summary>
		/// Returns the name of the referenced cell from the root table.
		/// </summary>
		public virtual string AbsoluteName
		{
			// Built recursively through BaseParent with '/' between levels. For example, a parent
			// "/Sheet" and the element "A" give "/Sheet/A". The root type has to override this.
			get { return this.BaseParent.AbsoluteName + '/' + this.ElementName; }
		}

		#endregion AbsoluteName

		#region NormalizedAbsoluteName

		/// <summary>
		/// Returns a reformatted version of the AbsoluteName.
        /// The NormalizedAbsoluteName is used because the use of column names (in particular) is
        /// permitted in different formats when building references:
        /// E.g.: if you create 2 columns: Column 1 and Column2, you can create / use them in
        /// references as "/ParentRow/Column 1", "/ParentRow/Column1", or "/ParentRow/Column+1".
        /// They are all the same reference, though. The normalized name is used to test two
        /// references to see if the target is the same.
		/// </summary>
		public virtual string NormalizedAbsoluteName
		{
			get
            {
                return this.ParsedReference.ToString();
            }
		}

		#endregion NormalizedAbsoluteName

		#region Value

		/// <summary>
		/// Returns/Sets the CalculationValue for the reference.  References other than RefHandle
        /// are read-only.
		/// </summary>
		public virtual CalculationValue Value
		{
			get
			{
                // Base references have no value of their own, so every read yields a new #VALUE
                // error. Assigning throws.
                return new CalculationValue(
                           new CalculationErrorValue(CalculationErrorCode.Value)
                           );
			}

			set
			{
				throw new CalculationException( SR.GetString( "Error_ReadOnlyReference", this.GetType().ToString() + " " + this.ElementName ) );
			}
		}

		#endregion Value

		#region Formula

        /// <summary>
        /// Returns the formula associated with the member represented by the reference.
        /// </summary>
        public virtual ICalculationFormula Formula
        {
            get
            {
                return null;
            }
        }

		#endregion Formula

        #region RecalcDeferred

        public virtual bool RecalcDeferred
        {
            get
            {
                // The flags live in formulaStates, so each reference instance keeps its own
                // settings.
                return this.formulaStates.RecalcDeferred;
            }
            set
            {
                this.formulaStates.RecalcDeferred = value;
            }
        }

        public virtual bool RecalcVisible
        {
            get
            {
                return this.formulaStates.RecalcVisible;
            }
            set
            {
                this.formulaStates.RecalcVisible = value;
            }
        }

        #endregion

        #region HasRelativeIndex

        /// <summary>
        /// Returns true if the current reference has a relative index.
        /// </summary>
        /// <returns></returns>
        public virtual bool HasRelativeIndex
        {
            get { return false; }
        }

        #endregion HasRelativeIndex

        #region HasAbsoluteIndex

        /// <summary>
        /// Returns true if this reference has an absolute index.
        /// </summary>
        /// <returns></returns>
        public virtual bool HasAbsoluteIndex
        {
            get { return false; }
        }
        #endregion HasAbsoluteIndex

        #region HasScopeAll

        /// <summary>
        /// Returns true if the reference has scope A (ALL).
        /// </summary>
        /// <returns></returns>
        public virtual bool HasScopeAll
        {
            get { return false; }
        }
        #endregion HasScopeAll

        #region MarkRelativeIndices

        /// <summary>
        /// Resolves relative indices on reference path/
        /// </summary>
        /// 
        /// <param name="inReference"></param>
        public virtual void MarkRelativeIndices( ICalculationReference inReference )
        {
            // Only a RefBase carries a ParsedReference, so any other reference is ignored.
            if ( inReference is RefBase == false )
            {
                return;
            }
            
			this.ParsedReference.MarkRelativeIndices( ((RefBase)inReference).ParsedReference, false );
		}

		#endregion MarkRelativeIndices

        #region CreateReference

		/// <summary>
		/// Attempts to create a the ICalculationReference that represents the data specified
		/// using the inReference string as a reference to data related to this ICalculationReference.
		/// </summary>
		/// <param name="inReference">A string that contains a reference relative to the ICalculationReferene.</param>
		/// <returns>An ICalculationReference.  If the reference is not valid, CalculationReferenceError is returned.</returns>
		public virtual ICalculationReference CreateReference( string inReference )
		{
            
			// Every failure, including exceptions from parsing or lookup, is returned as a
			// CalculationReferenceError carrying inReference. This method does not throw.
			try
			{
				RefParser rp = new RefParser( inReference );

				// Text that parses to no tuples is thrown and then reported through the catch
				// below.
				if ( rp.TupleCount == 0 )
				{
                    throw new CalculationException( SR.GetString( "Error_RefMalformed", this.GetType().ToString() + " " + this.ElementName, inReference ) );
				}

				// Fully qualified and root references are resolved from the root. When this
				// reference is already the root, it continues here, which stops the call from
				// recursing forever.
				if ( rp.IsFullyQualified || rp.IsRoot  )
				{
					RefBase refBase		= this.FindRoot();

					if ( refBase != this )
					{
						return refBase.CreateReference( inReference );
					}
				}

				ICalculationReference calcRef = this.BuildReference( rp, false );

				if ( calcRef is CalculationReferenceError )
				{
					// The error is rebuilt so that it carries the text the caller passed in.
					return new CalculationReferenceError( inReference, ((CalculationReferenceError)calcRef).Message );
				}

				if ( calcRef == null )
				{
					return new CalculationReferenceError( inReference );
				}

                // An anchored result is wrapped in RefUnAnchored, because RelativeReference cannot
                // be set on an anchored RefBase.
                RefBase refBaseCalcRef = calcRef as RefBase;
                if (refBaseCalcRef.IsAnchored)
                {
                    refBaseCalcRef = new RefUnAnchored(refBaseCalcRef);
                }
                // The parse of the text as written is kept as the relative form, not the resolved
                // absolute path.
                refBaseCalcRef.RelativeReference = rp;
                return refBaseCalcRef;
			}

			catch ( Exception e )
			{
				return new CalculationReferenceError( inReference, e.Message );
			}

		}
        #endregion CreateReference

		#region CreateRange

		/// <summary>
		/// Attempts to create a RefRange from the two separate reference strings.
		/// </summary>
		/// <param name="fromReference">A string that contains a reference relative to the ICalculationReferene.</param>
		/// <param name="toReference">A string that contains a reference relative to the ICalculationReferene.</param>
		/// <returns>An ICalculationReference.  If the reference is not valid, CalculationReferenceError is returned.</returns>
		public virtual ICalculationReference CreateRange( string fromReference, string toReference )
		{
			try
			{
				// The from endpoint is resolved first. If it fails, that error is returned and
				// toReference is never parsed.
				ICalculationReference fromRef = this.CreateReference( fromReference );

                if (fromRef is CalculationReferenceError)
				{
					return fromRef;
				}

                // If the from endpoint is not a RefBase, building the whole range is left to that
                // reference's own CreateRange, with both strings.
                if (!(fromRef is RefBase))
                {
                    return fromRef.CreateRange(fromReference, toReference);
                }

                ICalculationReference toRef = this.CreateReference(toReference);

				if ( toRef is CalculationReferenceError )
				{
					return toRef;
				}

				// A range can only join two RefBase endpoints. An endpoint that resolves outside
				// this model is rejected.
				if ( toRef is RefBase == false )
				{
					return new CalculationReferenceError( toReference, SR.GetString( "Error_ExternalRange") );
				}
				
				return new RefRange( (RefBase)fromRef, (RefBase)toRef );
				
			}

            catch (Exception e)
			{
				// Exceptions are reported against the combined text "from:to".
				return new CalculationReferenceError(fromReference + ":" + toReference, e.Message );
			}
		}
        #endregion CreateReference

		#region ResolveReference

		/// <summary>
		/// Combines the inReference string with this reference to produce an ICalculationReference that represents
		/// a different piece of data than this ICalculationReference.
		/// </summary>
		/// <param name="inReference">A string that contains a reference relative to the ICalculationReference.</param>
		/// <returns>An ICalculationReference.  If the reference is not valid, CalculationReferenceError is returned.</returns>
		public virtual ICalculationReference ResolveReference( ICalculationReference inReference, ResolveReferenceType referenceType )
		{
            

			try
			{
                // A reference that is not a RefBase cannot be merged with this one, so it is
                // returned unchanged.
                if (inReference is RefBase == false)
                {
                    return inReference;
                }

                // A range is resolved one endpoint at a time, and the resolved endpoints are then
                // joined again. Both endpoints have to stay RefBase. Any other IsRange type gives
                // Error_UnknownRange.
                if (((RefBase)inReference).IsRange)
                {
                    if (inReference is RefRange )
                    {
                        ICalculationReference fromRef = ResolveReference(((RefRange)inReference).FromRef, referenceType);

                        ICalculationReference toRef = ResolveReference(((RefRange)inReference).ToRef, referenceType);

                        if (fromRef is RefBase == false)
                        {
                            return new CalculationReferenceError(inReference.ToString( ), SR.GetString("Error_RangeFromRefBase", fromRef.ToString( )) );
                        }

                        if (toRef is RefBase == false)
                        {
                            return new CalculationReferenceError(inReference.ToString( ), SR.GetString("Error_RangeFromRefBase", toRef.ToString( )) );
                        }
                       
                        return new RefRange((RefBase)fromRef, (RefBase)toRef);
                    }
                    else
                    {
                        return new CalculationReferenceError(inReference.ToString(), SR.GetString("Error_UnknownRange"));
                    }
                }

                // Work on a RefParser (that will build our reference) that is a copy of the initial
                // reference we are using as a base from which we are extended this. Then
                // merge the relativeReference with the parser.
                RefParser buildRP = new RefParser();

                buildRP.Merge( this.ParsedReference, ((RefBase)inReference).ParsedReference, true);

                // We should not generate a scoped reference when we are adding to a data
                // reference. E.g. this is /ParentRow/R12345 and we are combining it with
                // {Row@.SummaryValue(Cell)} we should not get back a summary value reference
                // because the base is a data reference (though we do want to return 
                // summary values if we call FindSummaryItem on that reference).
                bool forceDataRef = this.IsDataReference && buildRP.HasSummaryScope;
                
                ICalculationReference absoluteReference = null;
            
	            // Routes to the root the same way CreateReference does. Here BuildReference is
	            // called directly, so no self-check is needed to stop recursion.
	            if ( buildRP.IsFullyQualified || buildRP.IsRoot )
	            {
                    absoluteReference = this.FindRoot( ).BuildReference( buildRP, forceDataRef );
	            }
	            else
	            {   
                    absoluteReference = this.BuildReference( buildRP, forceDataRef );
	            }

                if ( absoluteReference is CalculationReferenceError )
				{
                    return new CalculationReferenceError( inReference.ToString(), ((CalculationReferenceError)absoluteReference).Message );
				}

                if ( absoluteReference == null )
				{
					return new CalculationReferenceError( inReference.ToString() );
				}

                // Cast the return value as a RefBase.
                RefBase newRefBaseRef = absoluteReference as RefBase;

				// If the reference is Anchored, copy the reference, and return
				// it as anchored, otherwise return the reference.

                if (newRefBaseRef.IsAnchored)
                {
                    newRefBaseRef = new RefUnAnchored(newRefBaseRef);
                }

                // The merged parse, not inReference's own parse, becomes the relative form of the
                // result.
                newRefBaseRef.RelativeReference = buildRP;

				return newRefBaseRef;
			}

			catch ( Exception e )
			{
				// As in CreateReference, failures are returned as errors carrying inReference's
				// text. This method does not throw.
				return new CalculationReferenceError( inReference.ToString( ), e.Message );
			}

		}
        #endregion ResolveReference

        #region References

        /// <summary>
		/// Returns an ICalculationReference that contains each ICalculationReference that the formula references.
		/// </summary>
		public virtual ICalculationReferenceCollection References
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Analyzes the formula, and returns true if the formula references the specified ICalculationReference.
		/// </summary>
		/// <param name="inReference">The ICalculationReference that should be checked to see if it is in the formula.</param>
		public virtual bool ContainsReference( ICalculationReference inReference )
		{
            // If it's not a refbase or UCReference, return false.
            //
            if ( !(inReference is RefBase) && !(inReference is UCReference) )
			{
				return false;
			}
			
			// Stays null when a UCReference names another root or wraps an unsupported reference
			// type. In that case the result is false.
			RefParser refRP = null;
			
            if (inReference is UCReference)
            {
                // A UCReference is compared only when its RootName matches this reference's root
                // ElementName according to RefParser.AreStringsEqual.
                if (RefParser.AreStringsEqual(this.FindRoot().ElementName,
                                                ((UCReference)inReference).RootName, true))
                {
                    ICalculationReference absoluteReference = ((UCReference)inReference).Reference;
                    if (absoluteReference is RefBase)
                    {
                        refRP = ((RefBase)absoluteReference).ParsedReference;
                    }
                    else if (absoluteReference is UCReference)
                    {
                        // A nested UCReference has no parse of its own, so one is built from its
                        // AbsoluteName text.
                        refRP = new RefParser(absoluteReference.AbsoluteName);
                    }
                }
            }
            else
            {
                refRP = ((RefBase)inReference).ParsedReference;
            }
             
            // Analyze the supplied reference, and compare it with the 
            // RefParser contained in the reference (this).

            // If the references are null or not valid RefBase
            // references, return false.
            if (refRP != null)
            {
                RefParser thisRP = this.ParsedReference;

                return thisRP.Contains(refRP);
            }

			return false;
		}

		/// <summary>
		/// Analyzes the formula, and returns true if the formula references the specified ICalculationReference.
		/// </summary>
		/// <param name="inReference">The ICalculationReference that should be checked to see if it is in the formula.</param>
		public virtual bool IsSubsetReference( ICalculationReference inReference )
        {
           // Accepts the same inputs as ContainsReference and resolves them the same way. Only the
           // final test differs: IsSubset instead of Contains.
           if (inReference is RefBase == false && inReference is UCReference == false)
            {
                return false;
            }

            RefParser refRP = null;

            if (inReference is UCReference)
            {
                if (RefParser.AreStringsEqual(this.FindRoot().ElementName,
                    ((UCReference)inReference).RootName, true))
                {
                    ICalculationReference absoluteReference =
                        ((UCReference)inReference).Reference;

                    if (absoluteReference is RefBase)
                    {
                        refRP = ((RefBase)absoluteReference).ParsedReference;
                    }
                    else if (absoluteReference is UCReference)
                    {
                        refRP = new RefParser(absoluteReference.AbsoluteName);
                    }
                }
            }
            else
            {
                refRP = ((RefBase)inReference).ParsedReference;
            }

            if (refRP != null)
            {
                RefParser thisRP = this.ParsedReference;

                return thisRP.IsSubset(refRP);
            }

            return false;
		}
        

        #endregion References

        public virtual bool IsEnumerable
        {
            get { return false; }
        }

        public virtual ICalculationReference Parent
        {
            get { return this.BaseParent; }
        }

        public virtual bool IsDataReference
        {
            get { return false; }
        }

        public virtual bool IsSiblingReference(ICalculationReference reference)
        {
            return false;
        }

        public virtual bool IsDisposedReference
        {
            get { return false; }
        }

        public override string ToString()
        {
            // Type name and absolute path joined by '-', for example "<type>-/Sheet/A".
            return this.GetType().ToString() + "-" + this.AbsoluteName;
        }

        public virtual ICalculationReference[] GetChildReferences(ChildReferenceType referenceType)
        {
            return null;
        }

        #endregion Public Virtual Methods

        #region Private Virtual Methods

        /// <summary>
        /// The default parse comes from AbsoluteName. NormalizedAbsoluteName re-renders this parse,
        /// which is why spellings that parse the same compare equal.
        /// </summary>
        protected virtual RefParser CreateParsedReference()
        {
            return new RefParser(this.AbsoluteName);
        }

        #endregion Private Virtual Methods
    }

    #endregion

}
