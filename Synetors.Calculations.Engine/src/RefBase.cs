namespace Synetors.Calculations.Engine
{
	using System;
	using System.Collections;

	/// <summary>
	/// Base implementation of the <see cref="ICalculationReference"/> class.
	/// </summary>
	public abstract class RefBase: ICalculationReference
	{
		/// <summary>
		/// Recalculation flags live here so RecalcDeferred and RecalcVisible share one state object
		/// per reference.
		/// </summary>
		UltraCalcFormulaStates formulaStates;
		/// <summary>
		/// Built lazily by ParsedReference through CreateParsedReference, or assigned directly;
		/// once set it is never rebuilt.
		/// </summary>
		RefParser rp;	//parser for this reference

		#region Abstract Members

		/// <summary>
		/// Returns the parent reference of this reference.
		/// </summary>
		public abstract RefBase BaseParent
		{
			get;
		}

		/// <summary>
		/// Finds the named item.
		/// </summary>
		public abstract ICalculationReference FindItem(string name);

		/// <summary>
		/// Finds all items with the specified name.
		/// </summary>
		public abstract ICalculationReference FindAll(string name);

		/// <summary>
		/// Finds the named summary item.
		/// </summary>
		public abstract ICalculationReference FindSummaryItem(string name);

		/// <summary>
		/// Finds the named item with the specified identifier index.
		/// </summary>
		public abstract ICalculationReference FindItem(string name, string index);

		/// <summary>
		/// Finds the named item at the specified absolute or relative index.
		/// </summary>
		public abstract ICalculationReference FindItem(string name, int index, bool isRelative);

		/// <summary>
		/// Returns the name of this element.
		/// </summary>
		public abstract string ElementName
		{
			get;
		}

		#endregion //Abstract Members

		/// <summary>
		/// Default constructor, creates an instance of a reference
		/// </summary>
        public RefBase()
		{
			this.formulaStates = new UltraCalcFormulaStates();
		}

		/// <summary>
		/// Returns the context of the reference, options available include a Row, WorksheetRow, WorksheetRegion or a ReferenceCollection
		/// </summary>
		public virtual object Context
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns true if the Formula editor should include the index for this type of scope.
		/// </summary>
		public virtual bool ShouldFormulaEditorIncludeIndex
		{
			get
			{
				return false;
			}
		}

		#region IsAnchored

		/// <summary>
		/// Returns true if the ICalculationReference is anchored to a root (worksheet)
		/// </summary>
		public virtual bool IsAnchored
		{
			get
			{
				return true;
			}
		}

		#endregion //IsAnchored

		#region IsRange

		/// <summary>
		/// Returns true if this is a range reference
		/// </summary>
		public virtual bool IsRange
		{
			get
			{
				return false;
			}
		}

		#endregion //IsRange

		#region WrappedReference

		/// <summary>
		/// Returns the non-dereferenced reference.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property provides a convenient way to ensure that the reference object is not a <see cref="RefDereference"/> instance. 
		/// If the instance is <C>RefDereference</C> the property returns the wrapped reference, if it is any other <see cref="RefBase"/>, it returns itself.</p>
		/// 
		/// <p class="body">The property will return null only if the reference is a <see cref="RefDereference"/> and the referenced value is not a reference.</p>
		/// </remarks>
		public virtual RefBase WrappedReference
		{
			get
			{
				return this;
			}
		}

		#endregion //WrappedReference

		#region ParsedReference

		public virtual RefParser ParsedReference
		{
			get
			{
				// Parsing is deferred until first use, so a subclass can override
				// CreateParsedReference and still get a cached result.
				if (rp == null)
				{
					rp = CreateParsedReference();
				}

				return rp;
			}
			set
			{
				rp = value;
			}
		}

		#endregion //ParsedReference

		#region RelativeReference

		public virtual RefParser RelativeReference
		{
			get
			{
				return ParsedReference;
			}
			// Anchored references never accept a relative path; CreateReference and
			// ResolveReference wrap them in RefUnAnchored before assigning one.
			set
			{
				// only allow SetRelativeReference to apply to unanchored references
				throw new CalculationException(SR.GetString("Error_AnchoredReference", this.GetType().ToString() + " " + ElementName));
			} 
		}

		#endregion //RelativeReference

		#region FindRoot

		/// <summary>
		/// Walks up through BaseParent until a subclass overrides this to return itself; a
		/// reference with a null BaseParent that does not override it throws here.
		/// </summary>
		protected virtual RefBase FindRoot()
		{
			return BaseParent.FindRoot();
		}

		#endregion //FindRoot

		#region FindParent

		public virtual RefBase FindParent()
		{
			return BaseParent; 
		}

		#endregion //FindParent

		#region ScopedReferences

		/// <summary>
		/// Only enumerable subclasses override this; the base reports an error instead of returning
		/// an empty collection.
		/// </summary>
		public virtual ICalculationReferenceCollection ScopedReferences(RefParser scopeRP)
		{
			throw new CalculationException(SR.GetString("Error_ReferenceNotEumerable", this.GetType().ToString() + " " + ElementName));
		}

		#endregion //ScopedReferences

		#region BuildReference, RefLoop

		/// <summary>
		/// Walking starts at this reference, so a relative path is resolved against it; callers
		/// pass the root for fully qualified paths.
		/// </summary>
		protected virtual ICalculationReference BuildReference(RefParser buildRP, bool forceDataRef)
		{
			IEnumerator rpEnum = buildRP.GetEnumerator();
			return RefLoop(this, rpEnum, forceDataRef);
		}

		/// <summary>
		/// Consumes tuples in order; each step uses the reference found by the previous step, so
		/// the first error stops the walk and is returned as is.
		/// </summary>
		protected ICalculationReference RefLoop(RefBase start, IEnumerator tupleEnum, bool forceDataRef)
		{
			RefTuple rt = null;				// tuple from ParsedReference
			ICalculationReference current = start;	// currently found reference

			// An empty enumerator returns start unchanged.
			while (tupleEnum.MoveNext())
			{
				// A step that lands on a reference that is not a RefBase leaves rCurrent null, so
				// the next step fails with an exception, which the callers catch.
				RefBase rCurrent = current as RefBase;
				rt = (RefTuple)tupleEnum.Current;

				switch (rt.Type)
				{
					case RefTuple.RefType.Parent:
						// A parent step has no index or scope; any scope other than Any is
						// rejected rather than ignored.
						if (rt.Scope != RefTuple.RefScope.Any)
						{
							return new CalculationReferenceError(null, SR.GetString("Error_UnexpectedScope", this.GetType().ToString() + " " + ElementName, rt.Scope));
						}

						current = rCurrent.FindParent();
						break;

					case RefTuple.RefType.ExplicitThis:
						return new CalculationReferenceError(null, SR.GetString("Error_ExplicitThis", this.GetType().ToString() + " " + ElementName));

					case RefTuple.RefType.Identifier:
						switch (rt.Scope)
						{
							case RefTuple.RefScope.Any:
								current = rCurrent.FindItem(rt.Name);
								break;

							case RefTuple.RefScope.All:
								// A scope-all lookup yields a set of items, so it may only appear
								// as the final tuple; nothing can be resolved beneath it.
								if (rt.Last)
								{
									current = rCurrent.FindAll(rt.Name);
								}
								else
								{
									return new CalculationReferenceError(null, SR.GetString("Error_ScopeAllNotLast", this.GetType().ToString() + " " + ElementName, rt.Name));
								}
								break;

							case RefTuple.RefScope.SummaryValue:
								current = rCurrent.FindSummaryItem(rt.Name);
								break;

							case RefTuple.RefScope.Identifier:
								current = rCurrent.FindItem(rt.Name, rt.ScopeID);
								break;

							case RefTuple.RefScope.Index:
								current = rCurrent.FindItem(rt.Name, rt.ScopeIndex, false);
								break;

							case RefTuple.RefScope.RelativeIndex:
								current = rCurrent.FindItem(rt.Name, rt.ScopeIndex, true);
								break;

							default:
								return new CalculationReferenceError(null, SR.GetString("Error_UnknownScope", this.GetType().ToString() + " " + ElementName, rt.Scope));
						}
						break;

					default:
						return new CalculationReferenceError(null, SR.GetString("Error_UnknownRefType", this.GetType().ToString() + " " + ElementName, rt.Type));
				}

				// if a data reference is required and the found item isn't one, retry ignoring the index
				if (forceDataRef && !current.IsDataReference && !(current is CalculationReferenceError))
				{
					// Retries with absolute index 0 under the same name when a data reference is
					// required but the scoped lookup returned something else, such as a summary
					// item.
					current = rCurrent.FindItem(rt.Name, 0, false);
				}

				// Errors from either the scoped lookup or the retry end the walk immediately.
				if (current is CalculationReferenceError)
				{
					return current;
				}
			}

			return current;
		}

		#endregion //BuildReference, RefLoop

		#region AbsoluteName

		public virtual string AbsoluteName
		{
			// Paths are built recursively from the root, e.g. a parent "//Sheet" and element
			// "Value" give "//Sheet/Value".
			get
			{
				return BaseParent.AbsoluteName + "/" + ElementName;
			}
		}

		#endregion //AbsoluteName

		#region NormalizedAbsoluteName

		public virtual string NormalizedAbsoluteName
		{
			// Equality and hashing depend on this string, so overrides must keep it stable for
			// references that should compare equal.
			get
			{				
				// by default just use our normalized parsed reference
				return ParsedReference.ToString();
			}
		}

		#endregion //NormalizedAbsoluteName

		#region Value

		public virtual CalculationValue Value
		{
			// A plain reference holds no value, so reading it yields a #VALUE error value instead
			// of throwing.
			get
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			}
			set
			{
				// we can't do this - to be read-only
				throw new CalculationException(SR.GetString("Error_ReadOnlyReference", this.GetType().ToString() + " " + ElementName));
			} 
		}

		#endregion //Value

		#region Formula

		public virtual ICalculationFormula Formula
		{
			get
			{
				// default is a reference without a formula
				return null;
			}
		}

		#endregion //Formula

		#region RecalcDeferred

		/// <summary>
		/// Returns true if the reference currently has a deferred volatility
		/// </summary>
		public virtual bool RecalcDeferred
		{
			get
			{
				return formulaStates.RecalcDeferred;
			}
			set
			{
				formulaStates.RecalcDeferred = value;
			}
		}

		#endregion //RecalcDeferred

		#region RecalcOnVisible

		/// <summary>
		/// Indicates whether the reference is in a visible state.
		/// </summary>
		public virtual bool RecalcVisible
		{
			get
			{
				return formulaStates.RecalcVisible;
			}
			set
			{
				formulaStates.RecalcVisible = value;
			}
		}
		
		#endregion //RecalcOnVisible

		#region HasIndex

		#region HasRelativeIndex

		public virtual bool HasRelativeIndex
		{
			get
			{
				return false;
			}
		}

		#endregion //HasRelativeIndex

		#region HasAbsoluteIndex

		public virtual bool HasAbsoluteIndex
		{
			get
			{
				return false;
			}
		}

		#endregion //HasAbsoluteIndex	
		#endregion //HasIndex

		#region HasScopeAll

		public virtual bool HasScopeAll
		{
			get
			{
				return false;
			}
		}

		#endregion //HasScopeAll

		#region MarkRelativeIndices

		public virtual void MarkRelativeIndices(ICalculationReference inReference)
		{
			if (!(inReference is RefBase))
			{
				return;
			}

			// The false flag marks this as a single reference; RefRange passes true.
			ParsedReference.MarkRelativeIndices(((RefBase)inReference).ParsedReference, false);
		}

		#endregion //MarkRelativeIndices

		#region CreateReference

		/// <summary>
		/// Every failure, including parser exceptions, is returned as a CalculationReferenceError
		/// carrying the input text rather than thrown.
		/// </summary>
		public virtual ICalculationReference CreateReference(string inReference)
		{
			try
			{
                RefParser parsedRelative = new RefParser( inReference );
			
				// A string that parses to no tuples names nothing and is treated as malformed.
				if (parsedRelative.TupleCount == 0)
				{
					throw new CalculationException(SR.GetString("Error_RefMalformed", this.GetType().ToString() + " " + ElementName, inReference));
				}

				ICalculationReference refReference;

				// Absolute paths are delegated to the root so they resolve the same way no matter
				// which reference creates them.
				if (parsedRelative.IsFullyQualified || parsedRelative.IsRoot)
				{
					RefBase rbRoot = FindRoot();

					// Stops the recursion once the root itself is handling the request.
					if (rbRoot != this)
					{
						return rbRoot.CreateReference(inReference);
					}
				}

				refReference = BuildReference(parsedRelative, false);

				if (refReference is CalculationReferenceError)
				{
					return new CalculationReferenceError(inReference, ((CalculationReferenceError)refReference).Message);
				}
				
				// A walk that found nothing is reported as an error with no message.
				if (refReference == null)
				{
					return new CalculationReferenceError(inReference);
				}

                RefBase rBase = refReference as RefBase;

				// Wrapping lets the result carry the relative path, since anchored references
				// reject RelativeReference assignment.
				if ( rBase != null && rBase.IsAnchored )
				{
					rBase = new RefUnAnchored( rBase );
				}

				// If the found reference is not a RefBase, rBase is null here and the resulting
				// exception is turned into an error by the catch below.
				rBase.RelativeReference = parsedRelative;
				return rBase;
			}
			catch (Exception e)
			{
				return new CalculationReferenceError(inReference, e.Message);
			}
		}

		#endregion //CreateReference

        #region CreateRange

        public virtual ICalculationReference CreateRange(string fromReference, string toReference)
        {
            try
            {                
                ICalculationReference from = CreateReference(fromReference);

                // if we get an unanchored reference that isn't a RefBase instance then
                // have that object create the range for us.
                if (from is CalculationReferenceError)
                {
                    return from;
                }

                // A non-RefBase start reference builds the whole range itself, so the end
                // reference is never parsed here.
                if (!(from is RefBase))
                {
                    return from.CreateRange(fromReference, toReference);
                }

                ICalculationReference to = CreateReference(toReference);

                if (to is CalculationReferenceError)
                {
                    return to;
                }

                // Both endpoints must be RefBase because RefRange works on their parsed tuples.
                if (!(to is RefBase))
                {
                    return new CalculationReferenceError(toReference, SR.GetString("Error_ExternalRange"));
                }

                // The RefRange constructor validates the endpoints and may throw; the catch
                // reports that under "from:to".
                return new RefRange((RefBase)from, (RefBase)to);
            }
            catch (Exception e)
            {
                return new CalculationReferenceError(fromReference + ":" + toReference, e.Message);
            }
        }

        #endregion //CreateRange

		#region ResolveReference

		public virtual ICalculationReference ResolveReference(ICalculationReference inReference, ResolveReferenceType referenceType)
		{
			ICalculationReference rResult;

			try
			{
				if (inReference is RefBase)
				{
					// Only RefRange is known to hold resolvable endpoints; any other range type is
					// reported as unknown.
					if ( ((RefBase)inReference).IsRange && !(inReference is RefRange) )
					{
						rResult = new CalculationReferenceError(inReference.ToString(), SR.GetString("Error_UnknownRange"));
					}
					else
					{
						ICalculationReference from, to;

						// The range tree may not actually contain the references since
						// we're just passing it back - we need to generate actual 
						// references.
						if (((RefBase)inReference).IsRange)
						{
							// Each endpoint is resolved separately against this reference, then a
							// new range is built from the results.
							from = ResolveReference(((RefRange)inReference).FromRef, referenceType);
							to = ResolveReference(((RefRange)inReference).ToRef, referenceType);

							if (!(from is RefBase))
							{
								return new CalculationReferenceError(inReference.ToString(), SR.GetString("Error_RangeFromRefBase", from.ToString()));
							}

							if (!(to is RefBase))
							{
								return new CalculationReferenceError(inReference.ToString(), SR.GetString("Error_RangeFromRefBase", to.ToString()));
							}

							return new RefRange((RefBase)from, (RefBase)to);
						}

						RefParser newRP;
						ICalculationReference rRef;

						newRP = new RefParser();
						// Combines this reference's path with the incoming one, so a relative
						// input is resolved in this reference's context.
						newRP.Merge(ParsedReference, ((RefBase)inReference).RelativeReference, true);

						// A data reference resolving a path with a summary scope asks RefLoop to
						// fall back from summary items to data items.
						bool needDataRef = this.IsDataReference && newRP.HasSummaryScope;

						if (newRP.IsFullyQualified || newRP.IsRoot)
						{
							rRef = FindRoot().BuildReference(newRP, needDataRef);
						}
						else
						{
							rRef = BuildReference(newRP, needDataRef);
						}

						if (rRef is CalculationReferenceError)
						{
							rResult = new CalculationReferenceError(inReference.ToString(), ((CalculationReferenceError)rRef).Message);
						}
						else if (rRef == null)
						{
							rResult = new CalculationReferenceError(inReference.ToString());
						}
						else
						{

							RefBase rb = rRef as RefBase;

                            // rb is null if the walk ended on a non-RefBase; the catch reports
                            // that as an error.
                            if (rb.IsAnchored)
                                rb = new RefUnAnchored(rb);

                            rb.RelativeReference = newRP;
                            rResult = rb;
						}
					}
				}
				else
				{
					// References this engine cannot parse are passed back unchanged.
					rResult = inReference;
				}
			}
			catch (Exception e)
			{
				rResult = new CalculationReferenceError(inReference.ToString(), e.Message);
			}

			return rResult;
		}

		#endregion //ResolveReference

		#region References

		public virtual ICalculationReferenceCollection References
		{
			get
			{
				return null;
			}
		}

		#endregion //References

		#region ContainsReference

		public virtual bool ContainsReference(ICalculationReference inReference)
		{
			// Only RefBase and UCReference expose a parsed path to compare; anything else is never
			// contained.
			if (!(inReference is RefBase) &&
				!(inReference is UCReference))
			{
				return false;
			}

			RefParser rp = null;

			if ( inReference is UCReference )
			{
				UCReference ucRef = (UCReference)inReference;

				// A UCReference from a different root can never be contained; the root names are
				// compared case-insensitively.
				if ( !RefParser.AreStringsEqual( FindRoot().ElementName, ucRef.RootName, true ) )
				{
					return false;
				}

				ICalculationReference r = ucRef.Reference;

				if ( r is RefBase )
				{
					rp = ((RefBase)r).ParsedReference;
				}
				else if ( r is UCReference )
				{
					// A nested UCReference is compared by re-parsing its absolute name.
					rp = new RefParser( r.AbsoluteName );
				}
			}
			else
			{
				rp = ((RefBase)inReference).ParsedReference;
			}

			// we can't contain ourselves a reference that doesn't exist
			if ( rp == null )
			{
				return false;
			}

			return ParsedReference.Contains (rp);
		}

		#endregion //ContainsReference

		#region IsSubsetReference

		public virtual bool IsSubsetReference(ICalculationReference inReference)
		{
			// Same path extraction as ContainsReference; only the final comparison differs.
			if (!(inReference is RefBase) &&
				!(inReference is UCReference))
			{
				return false;
			}

			RefParser rp = null;

			if ( inReference is UCReference )
			{
				UCReference ucRef = (UCReference)inReference;

				// References under another root are never a subset.
				if ( !RefParser.AreStringsEqual( FindRoot().ElementName, ucRef.RootName, true ) )
				{
					return false;
				}

				ICalculationReference r = ucRef.Reference;

				if ( r is RefBase )
				{
					rp = ((RefBase)r).ParsedReference;
				}
				else if ( r is UCReference )
				{
					rp = new RefParser( r.AbsoluteName );
				}
			}
			else
			{
				rp = ((RefBase)inReference).ParsedReference;
			}

			// we can't contain ourselves a reference that doesn't exist
			if ( rp == null )
			{
				return false;
			}

			return ParsedReference.IsSubset (rp);
		}

		#endregion //IsSubsetReference

		#region IsEnumerable

		public virtual bool IsEnumerable
		{
			get
			{
				return false;
			}
		}

		#endregion //IsEnumerable

		#region Parent

		public virtual ICalculationReference Parent
		{
			get
			{
				return BaseParent;
			}
		}

		#endregion //Parent

		#region IsDataReference

		public virtual bool IsDataReference
		{
			get
			{
				return false;
			}
		}

		#endregion //IsDataReference

		#region IsSiblingReference

		public virtual bool IsSiblingReference (ICalculationReference reference)
		{
			return false;
		}

		#endregion //IsSiblingReference

		#region IsDisposedReference

		public virtual bool IsDisposedReference
		{
			get
			{
				return false;
			}
		}

		#endregion //IsDisposedReference

		#region ToString

		public override string ToString()
		{
			return this.GetType().ToString() + "-" + AbsoluteName;							
		}

		#endregion //ToString

		#region GetChildReferences( ChildReferenceType referenceType )

		public virtual ICalculationReference[] GetChildReferences( ChildReferenceType referenceType )
		{
			return null;
		}

		#endregion //GetChildReferences( ChildReferenceType referenceType )

		#region CreateParsedReference

		/// <summary>
		/// The default parse is of AbsoluteName, which recurses to the root, so it needs a full
		/// parent chain.
		/// </summary>
		protected virtual RefParser CreateParsedReference()
		{
			return new RefParser(AbsoluteName);
		}
		#endregion //CreateParsedReference

		#region GetHashCode

		// The hash code is based on the normalized absolute name so that it matches Equals.
		public override int GetHashCode()
		{
			return this.NormalizedAbsoluteName.GetHashCode();
		} 
		#endregion 
 
		#region Equals

		/// <summary>
		/// Two references are equal when their normalized absolute names match, whatever their
		/// types; GetHashCode uses the same string.
		/// </summary>
		public override bool Equals(object obj)
		{
			ICalculationReference other = obj as ICalculationReference;
			return other != null && other.NormalizedAbsoluteName.Equals(this.NormalizedAbsoluteName);
		}

		#endregion //Equals
	}
}
