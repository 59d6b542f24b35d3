namespace Synetors.Calculations.Engine
{
	using System;
	using System.Collections;
	using System.Globalization;

	/// <summary>
	/// Defines a range reference.
	/// </summary>
	/// <remarks>
	/// <p class="body">Examples of ranges: "Data/Value&lt;1&gt; : Data/Value&lt;4&gt;" or "Data/Value&lt;1&gt; : Data/Value&lt;-5&gt;@RowList"</p>
	/// </remarks>
	public class RefRange: RefBase, ICalculationReferenceCollection, IEnumerable
	{
		#region Private Members

		// This is the fully qualified from reference. This means the reference passed in to the constructor.
		//
		protected RefBase from = null;

		// This is the fully qualified to reference. This means the reference passed in to the constructor.
		//
		protected RefBase to = null;

		// This is the fully qualified from reference normalized so the range enumerator can go from any to
		// any and catch all of the references in between.
		//
		protected RefBase normalizedFrom = null;

		// This is the fully qualified to reference normalized so the range enumerator can go from any to
		// any and catch all of the references in between.
		//
		protected RefBase normalizedTo = null;

		// Once the normalized references are created the object is marked as normalized. This
		// way if someone calls Normalize again it is ignored. This is important since the 
		// normalization could throw an exception and we want the exception to only be thrown
		// once.
		//
		bool isNormalized = false;
		#endregion //Private Members

		#region Constructors


		/// <summary>
		/// Constructor with a start and end member specified
		/// </summary>
		/// <param name="from">First RefBase reference in the range</param>
		/// <param name="to">Second RefBase reference in the range</param>
		public RefRange(RefBase from, RefBase to)
		{
			if (from == null)
			{
				throw new CalculationException(SR.GetString("Error_RangeFromNull"));
			}

			if (to == null)
			{
				throw new CalculationException(SR.GetString("Error_RangeToNull"));
			}

			this.from = from;
			this.to = to;

			// Runs at construction, so endpoints with mismatched structure throw before a range
			// ever exists.
			Validate();
		}

		#endregion //Constructors

		#region Properties

		#region VerifyNormalized

		// Performs normalization first.
		//
		private void VerifyNormalized()
		{
			// On failure isNormalized stays false, so a later call tries again and the normalized
			// endpoints stay null.
			if (!this.isNormalized)
			{
				RefParser fromRP = this.from.ParsedReference;
				RefParser toRP = this.to.ParsedReference;

				// Catch the exception. This is not a robust method of exceptions not handled, so just
				// don't do anything.
				//
				try
				{
					this.Normalize(fromRP, toRP);
				}				
				catch
				{
				}
			}		
		}

		#endregion //VerifyNormalized

		#region FromBase

		/// <summary>
		/// Gets a RefBase of the first element of the range (i.e. from 'Data')
		/// </summary>
		public RefBase FromBase
		{
			get
			{
				return this.from;
			}
		}

		#endregion //FromBase

		#region NormalizedFromBase

		/// <summary>
		/// Gets a RefBase of the normalized first element of the range
		/// </summary>
		public RefBase NormalizedFromBase
		{
			get
			{
				VerifyNormalized();
				return this.normalizedFrom;
			}
		}

		#endregion //NormalizedFromBase

		#region FromRef

		/// <summary>
		/// Gets an ICalculationReference of the first element of the range (i.e. from 'Data')
		/// </summary>
		public ICalculationReference FromRef
		{
			get
			{
				return this.from;
			}
		}

		#endregion //FromRef

		#region NormalizedFromRef

		/// <summary>
		/// Gets an ICalculationReference of the normalized first element of the range
		/// </summary>
		public ICalculationReference NormalizedFromRef
		{
			get
			{
				VerifyNormalized();
				return this.normalizedFrom;
			}
		}

		#endregion //NormalizedFromRef

		#region ToBase

		/// <summary>
		/// Gets a RefBase of the second element of the range (i.e. to 'Value&lt;4&gt;')
		/// </summary>
		public RefBase ToBase
		{
			get
			{
				return this.to;
			}
		}

		#endregion //ToBase

		#region NormalizedToBase

		/// <summary>
		/// Gets a RefBase of the normalized second element of the range
		/// </summary>
		public RefBase NormalizedToBase
		{
			get
			{
				VerifyNormalized();
				return this.normalizedTo;
			}
		}

		#endregion //NormalizedToBase

		#region ToRef

		/// <summary>
		/// Returns an ICalculationReference of the second element of the range (i.e. to 'Value&lt;4&gt;')
		/// </summary>
		public ICalculationReference ToRef
		{
			get
			{
				return this.to;
			}
		}

		#endregion //ToBase

		#region NormalizedToRef

		/// <summary>
		/// Gets an ICalculationReference of the normalized second element of the range
		/// </summary>
		public ICalculationReference NormalizedToRef
		{
			get
			{
				VerifyNormalized();
				return this.normalizedTo;
			}
		}

		#endregion //NormalizedToBase

		#endregion //Properties

		#region Private/Internal Methods

		#region Validate

		/// <summary>
		/// Ensures that the familial nature of the '*to*' member is consistent with its parent '*from*' member
		/// </summary>
		protected virtual void Validate()
		{
			RefParser fromRP = this.from.ParsedReference;
			RefParser toRP = this.to.ParsedReference;

			// The | operator evaluates both sides; with either endpoint scope-all, full tuple
			// equality is skipped for every tuple.
			bool haveScopeAll = fromRP.HasScopeAll | toRP.HasScopeAll;

			// Endpoints must have the same depth so their tuples can be paired by position.
			if (fromRP.TupleCount != toRP.TupleCount)
			{
				throw new CalculationException(SR.GetString("Error_RangeValidateCount", fromRP.TupleCount, toRP.TupleCount));
			}

			int index = 0;

			foreach (RefTuple rtFromCollection in fromRP)
			{
				RefTuple rtTo = toRP[index];

				// RefTuple's that are marked as fromRP.Last are the main difference between a last tuple and 
				// the rest of the tuples is that the identifier has to match and the scope can be different. This
				// leaves very basic range references intact.
				//
				if (rtFromCollection.Last)
				{
					// Due to the structure of ranges a last tuple can only match up against 
					// another last tuple.
					if (rtFromCollection.IsSameIdentifier(rtTo))
					{
						// Reaching the matching last tuple finishes validation; its scope and
						// index may differ between the endpoints.
						return;
					}
					else
					{
						string message = SR.GetString("Error_RangeLast", rtFromCollection.ToString(), rtTo.ToString());
						throw new CalculationException(message);
					}				
				}

					// Ranges with a ScopeAll delimiter should not check for full tuple
					// equality 
				else if ( toRP[index + 1].Last | haveScopeAll)
				{
					if (!rtFromCollection.IsSameIdentifier(rtTo))
					{
						string message = SR.GetString("Error_RangeTuple", rtFromCollection.ToString(), rtTo.ToString());
						throw new CalculationException(message);
					}
				}
					// Do proper tuple checking, this checks the identifier, scope and index to make sure the ranges are identical.
					// A range can't currently span a sibling collection without specifying the full tuple otherwise a throw will
					// be made.
					//
				else if (!rtFromCollection.IsSameTuple(rtTo))
				{
					string message = SR.GetString("Error_RangeTuple", rtFromCollection.ToString(), rtTo.ToString());
					throw new CalculationException(message);
				}

				index++;
			}
		}

		#endregion //Validate

		#region Normalize

		/// <summary>
		/// Orders the endpoints so enumeration can always move forward from normalizedFrom to
		/// normalizedTo.
		/// </summary>
		private void Normalize(RefParser fromRP, RefParser toRP)
		{
			RefParser fromNormalizedRP = null;
			NormalizeOne(fromRP, out fromNormalizedRP);

			RefParser toNormalizedRP = null;
			NormalizeOne(toRP, out toNormalizedRP);

			// Built through this range's CreateReference, which starts from the from endpoint and
			// the root.
			ICalculationReference oneRef = CreateReference(fromNormalizedRP.ToString());

			if (!(oneRef is RefBase))
			{
				throw new CalculationException(SR.GetString("Error_RangeFromRefBase", oneRef.ToString()));
			}

			ICalculationReference twoRef = CreateReference(toNormalizedRP.ToString());

			if (!(twoRef is RefBase))
			{
				throw new CalculationException(SR.GetString("Error_RangeFromRefBase", twoRef.ToString()));
			}

			if (fromRP.HasScopeAll || toRP.HasScopeAll)
			{			
				// The condition reduces to toRP.HasScopeAll: when only from is scope-all the
				// endpoints are swapped so the open-ended one is normalizedTo.
				if ((fromRP.HasScopeAll && toRP.HasScopeAll) || toRP.HasScopeAll)
				{
					normalizedFrom = (RefBase)oneRef;
					normalizedTo = (RefBase)twoRef;
				}
				else
				{
					normalizedFrom = (RefBase)twoRef;
					normalizedTo = (RefBase)oneRef;
				}
			}
			else
			{
				// Single-tuple ranges keep the given order.
				if (fromRP.TupleCount <= 1)
				{
					normalizedFrom = (RefBase)oneRef;
					normalizedTo = (RefBase)twoRef;
				}
				else
				{
                    // The compared tuple is the one holding the index: the last for relative
                    // indices, otherwise its parent, where NormalizeOne moved it.
                    int lastFromIndex = fromRP.TupleCount - 1;

					if (fromNormalizedRP.LastTuple.Scope != RefTuple.RefScope.RelativeIndex)
					{
						lastFromIndex--;
					}
					
					// The endpoint with the smaller or equal numeric scope becomes normalizedFrom,
					// e.g. Value<4> : Value<1> is ordered 1 to 4.
					if (fromNormalizedRP[lastFromIndex].IsNumericScopeLTE(toNormalizedRP[lastFromIndex]))
					{
						normalizedFrom = (RefBase)oneRef;
						normalizedTo = (RefBase)twoRef;
					}
					else
					{
						normalizedFrom = (RefBase)twoRef;
						normalizedTo = (RefBase)oneRef;
					}
				}
			}

			// Set only after both endpoints are built, so a throw above leaves the range
			// unnormalized.
			isNormalized = true;
		}

		/// <summary>
		/// Works on a copy so the endpoints' cached parsers are left unchanged.
		/// </summary>
		private static void NormalizeOne(RefParser inRP, out RefParser outRP)
		{
			RefParser rpClone = new RefParser(inRP);

			// Single-tuple and scope-all paths have no parent index to move and are returned as
			// copies.
			if (inRP.TupleCount <= 1 || rpClone.HasScopeAll)
			{
				outRP = rpClone;
				return;
			}

			RefTuple parentRT = rpClone[rpClone.TupleCount - 2];
			RefTuple.RefScope scopeType = parentRT.Scope;

			switch (scopeType)
			{
				case RefTuple.RefScope.Any:
					// Moves the last tuple's absolute index up to its parent, e.g. Data/Value<3>
					// becomes Data<3>/Value, so ranges step over the parent collection.
					if (rpClone.LastTuple.Scope == RefTuple.RefScope.Index)
					{
						parentRT.Scope = RefTuple.RefScope.Index;
						parentRT.ScopeIndex = rpClone.LastTuple.ScopeIndex;
						rpClone.LastTuple.Scope = RefTuple.RefScope.Any;
					}
					break;

				case RefTuple.RefScope.Index:
					if (rpClone.LastTuple.Scope == RefTuple.RefScope.Index)
					{
						// The last tuple's index replaces the parent's existing one.
						parentRT.ScopeIndex = rpClone.LastTuple.ScopeIndex;
						rpClone.LastTuple.Scope = RefTuple.RefScope.Any;
					}
					break;

				default:
					// Any other parent scope, such as an identifier or relative index, cannot be
					// normalized and fails the range.
					throw new CalculationException(SR.GetString("Error_RangeNormalizeScope", parentRT.ToString(), rpClone.LastTuple.ToString()));
			}

			outRP = rpClone;
		}

		#region IsNormalized

		/// <summary>
		/// Method to check to see if the change to the RefRange object is valid, the method 
		/// was made public since ideally we would have always created a RefRange that was never 
		/// unnormalized, however this is not the case. Use this method to validate this condition. 
		/// 
		/// Remark:
		/// 
		/// As a good response to this check, one should create a new instance of the RefRange 
		/// with the two references forming the RefRange. This will take advantage of the logic 
		/// in normalization the range.
		/// </summary>
		/// <param name="targetRP">A parsed reference that represents the 'middle' part of the 
		/// RefRange that should be tested if it falls inside of the range.</param>
		public bool Contains(RefParser targetRP)
		{
			// A range whose normalization failed contains nothing.
			VerifyNormalized();

			// If the range is not normalized the is nothing to do.
			//
			if (!isNormalized)
				return false;

			// Make sure both reference parsers can be used.
			//
			RefParser fromRP = this.normalizedFrom.ParsedReference;
			RefParser toRP = this.normalizedTo.ParsedReference;

			// Test if the counts are identical. Lets just get the simple things out of the way first.
			//
			if (fromRP.TupleCount != targetRP.TupleCount)
			{
				return false;
			}

			// Remember the loop we are in.
			//
			int index = 0;

			// Normalization stipulates that the last tuple might not be the last item, due to the
			// way indices that are relative are handled. Remember to figure this out when determining
			// if we have arrived at the last tuple in the collection.
			//
			int lastIndex = fromRP.TupleCount - 1;			
			// Matches the choice of indexed tuple in Normalize; a single-tuple path compares the
			// tuple itself.
			if (fromRP.LastTuple.Scope != RefTuple.RefScope.RelativeIndex && lastIndex > 0)
			{
				lastIndex--;
			}

			// Loop through each tuple.
			//
			foreach (RefTuple normalizedFromTuple in fromRP)
			{
				// First make sure the references are in the same structure. Ugly but true. Remembering which
				// target tuple matches the from and to collections. If no match is found something important
				// changed which has broken the aforementioned contract. No exceptions are made to this.
				//
				RefTuple targetTuple = targetRP[index];

				//now we test for equality and determine our range
				//
				if (!normalizedFromTuple.IsSameIdentifier(targetTuple))
				{
					return false;
				}

				if (index == lastIndex)
				{
					// if the target tuple isn't the last one, the last identifiers must match
					if (!targetTuple.Last && !fromRP.LastTuple.IsSameIdentifier(targetRP.LastTuple))
					{
						return false;
					}

					// Lower bound is inclusive; a scope-all end has no upper bound.
					return targetTuple.IsNumericScopeGTE(normalizedFromTuple)
							&& (toRP.HasScopeAll || targetTuple.IsNumericScopeLTE(toRP[index]));
				}

				index++;
			}

			// Something went wrong, the tuple should have ended / returned before this underneath.
			// Throw an exception which is a little ugly, but better than unknown borkage.
			//
			throw new CalculationException(SR.GetString("Error_RangeFromLast")); 
		}
		#endregion //IsNormalized

		#endregion //Normalize

		#endregion //Private/Internal Methods

		#region RefBase Overrides

		#region IsRange

		/// <summary>
		/// Returns true if this is a range reference
		/// </summary>
		public override bool IsRange
		{
			get
			{
				return true;
			}
		}

		#endregion //IsRange

		#region ElementName

		public override string ElementName
		{
			get
			{
				string strFrom = from != null ? from.ElementName : "???";
				string strTo = to != null ? to.ElementName : "???";
				return strFrom + " : " + strTo;
			}
		}

		#endregion //ElementName

		#region BaseParent

		public override RefBase BaseParent
		{
			get
			{
				// The range resolves and parses relative to its from endpoint.
				return this.from;
			}
		}

		#endregion //BaseParent

		#region IsDataReference

		public override bool IsDataReference
		{
			get
			{
				return true;
			}
		}

		#endregion //IsDataReference

		#region CreateParsedReference

		protected override RefParser CreateParsedReference()
		{
			// Shares the from endpoint's parser object, so the range's path is the from path.
			return from.ParsedReference;
		}

		#endregion //CreateParsedReference

		#region FindXxxx Functions

		public override ICalculationReference FindItem(string name)
		{
			return new CalculationReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindItem( " + name + " )"));
		}

		public override ICalculationReference FindAll(string name)
		{
			return new CalculationReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindAll( " + name + " )"));
		}
		
		public override ICalculationReference FindSummaryItem(string name)
		{
			return new CalculationReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindSummaryItem( " + name + " )"));
		}


		public override ICalculationReference FindItem(string name, string index)
		{
			return new CalculationReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindItem( " + name + "," + index + " )"));
		}

		public override ICalculationReference FindItem(string name, int index, bool isRelative)
		{
			string strRelative = "";
			if (isRelative)
			{
				if (index < 0)
					strRelative = "-";
				else
					strRelative = "+";
			}

			return new CalculationReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindItem( " + name + "," + strRelative + index + " )"));
		}

		#endregion //FindXxx Functions

		#region ScopedReferences

		public override ICalculationReferenceCollection ScopedReferences(RefParser scopeRP)
		{
			return this;
		}

		#endregion //ScopedReferences

		#region AbsoluteName

		public override string AbsoluteName
		{
			get
			{
				return from.AbsoluteName + " : " + to.AbsoluteName;
			}
		}

		#endregion //AbsoluteName

		#region NormalizedAbsoluteName

		public override string NormalizedAbsoluteName
		{
			get
			{
				// Equality and hashing for ranges depend on both endpoints in the given order, not
				// the normalized order.
				return from.NormalizedAbsoluteName + " : " + to.NormalizedAbsoluteName;
			}
		}

		#endregion //NormalizedAbsoluteName

		#region HasRelativeIndex

		public override bool HasRelativeIndex
		{
			get
			{
				return true;
			}
		}

		#endregion //HasRelativeIndex

		#region MarkRelativeIndices

		public override void MarkRelativeIndices(ICalculationReference inReference)
		{
			if (!(inReference is RefBase))
			{
				return;
			}

			// The true flag marks the paths as belonging to a range.
			ParsedReference.MarkRelativeIndices(((RefBase)inReference).ParsedReference, true);
		}

		#endregion //MarkRelativeIndices

		#region ResolveReference

		public override ICalculationReference ResolveReference(ICalculationReference inReference, ResolveReferenceType referenceType)
		{
            // Resolution is delegated to the from endpoint, so inputs resolve in its context.
            return from.ResolveReference(inReference, referenceType);
		}

		#endregion //ResolveReference

		#region References

		public override ICalculationReferenceCollection References
		{
			get
			{
				return this;
			}
		}

		#endregion //References

		#region ContainsReference

		public override bool ContainsReference(ICalculationReference inReference)
		{
			if ( !(inReference is RefBase) &&
				!(inReference is UCReference) )
			{
				return false;
			}

			RefBase rBase = null;

			UCReference ucRef = inReference as UCReference;

			if ( ucRef != null )
			{
				if ( !RefParser.AreStringsEqual( FindRoot().ElementName, ucRef.RootName, true ) )
				{
					return false;
				}

				if ( ucRef.Reference is RefBase )
				{
					rBase = (RefBase)ucRef.Reference;
				}
			}
			else
			{
				rBase = (RefBase)inReference;
			}

			// we can't contain ourselves a reference that doesn't exist
			if ( rBase == null )
			{
				return false;
			}

			// Containment is tested against the normalized bounds, not the raw endpoints.
			return this.Contains(rBase.ParsedReference);
		}

		#endregion //ContainsReference

		#region IsEnumerable

		public override bool IsEnumerable
		{
			get
			{
				return true;
			}
		}

		#endregion //IsEnumerable

		#region ToString

		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}-\n  from = {1}\n  to ={2}", this.GetType(), this.from, this.to);
		}

		#endregion //ToString

		#endregion //RefBase Overrides

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new RefRangeEnumerator(this);
		}

		#endregion //IEnumerable Members

		#region RefRangeEnumerator

		/// <summary>
		/// Enumerator over a RefRange instance.
		/// </summary>
		protected class RefRangeEnumerator: IEnumerator
		{
			#region Private Members

			RefBase current;

			RefRange range;

			#endregion //Private Members

			#region Constructors

			public RefRangeEnumerator(RefRange range)
			{
				this.range = range;
			}

			#endregion //Constructors

			#region IEnumerator Members

			#region Current

			public object Current
			{
				get
				{
					if (null == current)
					{
						throw new CalculationException(SR.GetString("Error_NoCurrentRangeElement"));
					}

					return current;
				}
			}

			#endregion //Current

			#region MoveNext

			public bool MoveNext()
			{
				if (null == current)
				{
					// The first step yields the lower bound; a failed normalization gives null and
					// an empty enumeration.
					current = this.range.NormalizedFromBase;

					return current != null;
				}

				// Works on a copy so incrementing does not change the current reference's cached
				// parser.
				RefParser currentRP = new RefParser(current.ParsedReference);

				int lastIndex = currentRP.TupleCount - 1;
				// Steps the same tuple that Normalize compared.
				if (currentRP.LastTuple.Scope != RefTuple.RefScope.RelativeIndex && lastIndex > 0)
				{
					lastIndex--;
				}

				// Stops when the scope cannot be incremented or the next position passes the upper
				// bound.
				if (currentRP[lastIndex].IncrementScope() && this.range.Contains(currentRP))
				{
					ICalculationReference rRef = current.CreateReference(currentRP.ToString());
					if (rRef is RefBase)
					{
						current = (RefBase)rRef;
						return true;
					}
				}

				// Clearing current makes a later MoveNext restart from the lower bound, as Reset
				// does.
				current = null;
				return false;
			}

			#endregion //MoveNext

			#region Reset

			public void Reset()
			{
				current = null;
			}

			#endregion //Reset

			#endregion //IEnumerator Members
		}

		#endregion
	}
}
