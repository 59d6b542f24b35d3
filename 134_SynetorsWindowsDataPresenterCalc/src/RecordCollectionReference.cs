/*
 * Exposes a record collection to the calculation engine as a reference that resolves names and
 * indexes against its records, group-by records and summary results. Lookups by name go through
 * the field layout reference, while indexed lookups on the group-by field name become record
 * references. ResolveReferenceHelper places field and summary definition references in the right
 * collection of the record hierarchy, then ResolveReferenceHelperHelper picks the concrete cell,
 * record, nested or summary result reference from the last parsed tuple's scope. Summary result
 * references are created on demand and kept in a per-collection cache.
 */
using System;
using Synetors.Windows.DataPresenter;
using Synetors.Calculations.Engine;


namespace Synetors.Windows.DataPresenter.Calculations
{
	/// <summary>
	/// Equality and hashing depend only on the wrapped collection, so two instances over the same
	/// collection count as the same reference.
	/// </summary>
	internal class RecordCollectionReference : DataPresenterRefBase
	{
		internal readonly RecordCollectionBase	_records;
		internal readonly FieldLayoutReference	_fieldLayoutReference;

		/// <summary>
		/// Local version counter; ParserInstanceVersion adds the counters of every ancestor
		/// collection, so bumping an ancestor also changes the version reported by its descendants.
		/// </summary>
		private int _parserInstanceVersion;

		internal int _resyncEventCounter;
		internal int _resyncEventSuspended;

		/// <summary>
		/// Caches SummaryResultReference objects per SummaryResult of this collection;
		/// GetSummaryResultReference(string) also looks them up by element name.
		/// </summary>
		internal ItemCache<SummaryResult, SummaryResultReference> _summaryResults;


		#region Constructor

		internal RecordCollectionReference(FieldLayoutReference fieldLayoutReference, RecordCollectionBase records)
			: base(fieldLayoutReference._rootReference, fieldLayoutReference.ElementName, records)
		{
			_records = records;
			_fieldLayoutReference = fieldLayoutReference;
			// The factory returns null when the field layout reference has no definition reference
			// for the result's summary, and the last delegate supplies the element name used as
			// the name key.
			_summaryResults = new ItemCache<SummaryResult, SummaryResultReference>(_rootReference, summaryResult =>
			{
				SummaryDefinitionReference summaryDefinitionReference = (SummaryDefinitionReference)_fieldLayoutReference.GetSummaryDefinitionReference(summaryResult.SummaryDefinition, false);

				if (summaryDefinitionReference == null)
					return null;

				return new SummaryResultReference(this, summaryDefinitionReference, summaryResult);
			}, null,
			 summaryResultRef =>
			 {
				 return summaryResultRef.ElementName;
			 });
		}

		#endregion // Constructor

		#region base overrides

		internal void BumpParserInstanceVersion()
		{
			_parserInstanceVersion++;
		}

		/// <summary>
		/// Walks up through parent records and adds each ancestor collection's counter; e.g. own
		/// counter 1, parent collection 3, top-level collection 0 gives 4.
		/// </summary>
		internal override int ParserInstanceVersion
		{
			get
			{
				int parserInstanceVersion = _parserInstanceVersion;
				RecordCollectionBase records = _records;
				Record record;
				while (null != (record = RefUtils.GetParentRecord(records)))
				{
					records = record.ParentCollection;

					RecordCollectionReference recordCollectionReference = _rootReference._utils.GetRecordCollectionReference(records, true);

					parserInstanceVersion += recordCollectionReference._parserInstanceVersion;
				}
				return parserInstanceVersion;
			}
		}
		#endregion // base overrides

		#region Properties

		internal RecordCollectionBase Records
		{
			get { return _records; }
		}

		internal FieldLayout FieldLayout
		{
			get { return _records.FieldLayout; }
		}

		internal override FieldLayout FieldLayoutContext
		{
			get { return this.FieldLayout; }
		}
		/// <summary>
		/// Null when the collection has no group-by field or the field layout reference has no
		/// reference for that field.
		/// </summary>
		string GroupByFieldReferenceName
		{
			get
			{
				Field field = _records.GroupByField;
				ICalculationReference reference = field != null ? _fieldLayoutReference.GetFieldReference(field, false) : null;
				return reference == null ? null : reference.ElementName;
			}
		}

		internal bool IsGroupByRecords
		{
			get
			{
				return _rootReference._utils.IsGroupByRecords(_records);
			}
		}
		#endregion // Properties

		#region RefBase overrides

		/// <summary>
		/// A top-level collection reports the root reference as its parent; a nested one reports
		/// its parent record's reference.
		/// </summary>
		public override RefBase BaseParent
		{
			get
			{
				Record record = RefUtils.GetParentRecord(_records);

				return record == null ? _rootReference : _rootReference._utils.GetRecordReference(record, true);
			}
		}
		#endregion // RefBase overrides

		#region ICalculationReference Members


		/// <summary>
		/// Names are resolved by the field layout reference, scoped to this collection's records.
		/// </summary>
		public override ICalculationReference FindItem(string name)
		{
			return _fieldLayoutReference.FindItem_Nested(name, this.Records);
		}

		public override ICalculationReference FindSummaryItem(string name)
		{
			return this.GetSummaryResultReference(name, true);
		}

		/// <summary>
		/// The string index only counts when this collection holds group-by records and the name is
		/// the group-by field's reference name; it selects the group-by record matching the
		/// criteria, or an error if none matches. Any other name drops the index.
		/// </summary>
		public override ICalculationReference FindItem(string name, string index)
		{
			if (_rootReference._utils.IsGroupByRecords(this.Records) &&
				RefParser.AreStringsEqual(GroupByFieldReferenceName, name, true))
			{
				GroupByRecord groupByRecord = _rootReference._utils.FindGroupByRecord(this.Records, index);
				if (null == groupByRecord)
					return new CalculationReferenceError(name, string.Format("Can not find reference with '{0}' criteria.", index));

				return _rootReference._utils.GetRecordReference(groupByRecord, true);
			}

			return this.FindItem(name);
		}

		/// <summary>
		/// For group-by records a numeric index is taken as an absolute position; a relative index
		/// gives an error. Any other name drops the index.
		/// </summary>
		public override ICalculationReference FindItem(string name, int index, bool isRelative)
		{
			if (_rootReference._utils.IsGroupByRecords(this.Records) &&
				RefParser.AreStringsEqual(GroupByFieldReferenceName, name, true))
			{
				if (isRelative)
					return new CalculationReferenceError(name, RefUtils.GetString("LER_Calc_RelativeIndexInvalid"));

				return _rootReference._utils.GetRecordReference(this.Records, index, name, true);
			}

			return this.FindItem(name);
		}

		public override ICalculationReference FindAll(string name)
		{
			return this.FindItem(name);
		}

		#endregion // ICalculationReference Members

		#region ResolveReferenceHelper
		/// <summary>
		/// Turns a field or summary definition reference into a concrete reference within the given
		/// records, using the last tuple's scope and an optional context record.
		/// </summary>
		private ICalculationReference ResolveReferenceHelperHelper(RefTuple referenceTuple,
			DataPresenterRefBase reference,
			ResolveReferenceType resolveReferenceType,
			RecordCollectionBase records,
			Record recordContext)
		{
			// The reference counts as marked if this tuple or any tuple of its parsed form is
			// marked.
			bool marked = referenceTuple.Marked;

			if (!marked)
				foreach (RefTuple rt in reference.ParsedReference)
					if (rt.Marked)
					{
						marked = true;
						break;
					}

			// When resolving the original reference and a tuple other than this one is marked, the
			// reference is returned unchanged.
			if (marked && !referenceTuple.Marked && resolveReferenceType == ResolveReferenceType.OriginalReference)
				return reference;

			{
				if (reference is FieldReference)
				{
					FieldReference fieldReference = (FieldReference)reference;
					Field field = fieldReference.Field;
					ICalculationReference result = null;

					// Resolving the original reference of a marked reference treats the scope as
					// unanchored, so it maps to the nested field reference over all records.
					RefTuple.RefScope refScope = resolveReferenceType == ResolveReferenceType.OriginalReference && marked ? RefTuple.RefScope.Unanchored : referenceTuple.Scope;

					switch (refScope)
					{
						case RefTuple.RefScope.Current:
							ICalculationReference rref1;

							// A cell is only taken from the context record when that record's
							// layout owns the field; otherwise the field is taken across the
							// records.
							if (recordContext != null && recordContext.FieldLayout == field.Owner)
							{
								rref1 = this._rootReference._utils.GetCellReference(
									this._rootReference._utils.GetRecordReference(recordContext, true) as DataRecordReference,
									fieldReference,
									true);
							}
							else
							{
								rref1 = this._rootReference._utils.GetNestedFieldReference(records, fieldReference);
							}

							result = rref1;

							break;
						case RefTuple.RefScope.Unanchored:
							ICalculationReference refRef1 = this._rootReference._utils.GetNestedFieldReference(records, fieldReference);
							result = refRef1;
							break;
						case RefTuple.RefScope.Relative:
							// Moves ScopeIndex records from the context record; a non-data-record
							// result, such as an error or a nested field reference, is returned as
							// it is instead of a cell.
							ICalculationReference rref = recordContext != null && recordContext.FieldLayout == field.Owner ? this._rootReference._utils.GetRecordRelativeReference(recordContext, referenceTuple.ScopeIndex, (string)null) : this._rootReference._utils.GetNestedFieldReference(records, fieldReference);

							if (!(rref is DataRecordReference))
								return rref;

							result = this._rootReference._utils.GetCellReference((DataRecordReference)rref, fieldReference, true);


							break;
						case RefTuple.RefScope.Absolute:
							// Counts the items of the nested field reference and returns the one
							// at ScopeIndex; e.g. ScopeIndex 2 returns the third item, and null if
							// there are fewer.
							RefBase parentReference = (RefBase)this._rootReference._utils.GetNestedFieldReference(records, fieldReference);
							int i = 0;
							ICalculationReference illRef = null;

							foreach (ICalculationReference record in parentReference.References)
							{
								if (i++ == referenceTuple.ScopeIndex)
								{
									illRef = record;
									break;
								}
							}

							return illRef;
						case RefTuple.RefScope.Scoped:
							// This dereferences recordContext, so the scoped form needs a context
							// record.
							ICalculationReference iref = this._rootReference._utils.GetRecordReference(records, recordContext.FieldLayout, referenceTuple.ScopeID, (string)null);


							if (!(iref is DataRecordReference))
								return iref;

							result = this._rootReference._utils.GetCellReference((DataRecordReference)iref, fieldReference, true);
							break;
					}

					return result;
				}
				else
				{
					// Callers only pass field or summary definition references, so anything that
					// is not a field reference is a summary definition.
					SummaryDefinitionReference summaryReference = (SummaryDefinitionReference)reference;

					if (resolveReferenceType == ResolveReferenceType.OriginalReference)
					{
						// The original reference of a summary is its nested definition over the
						// top-level collection of the records.
						RecordCollectionBase topLevelRecordCollection = RefUtils.GetTopLevelRecordCollection(records);

						return this._rootReference._utils.GetNestedSummaryDefinitionReference(topLevelRecordCollection, summaryReference);
					}

					RecordCollectionReference recordCollectionReference = this._rootReference._utils.GetRecordCollectionReference(records, true);

					// A summary from another layout resolves to a nested definition across these
					// records; one from the same layout resolves to that collection's own summary
					// result.
					if (records.FieldLayout != summaryReference.FieldLayoutContext)
					{
						ICalculationReference nestedSummaryReference = this._rootReference._utils.GetNestedSummaryDefinitionReference(records, summaryReference);
						return nestedSummaryReference;
					}
					else
					{
						return recordCollectionReference.GetSummaryResultReference(summaryReference, true);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the reference is not one this collection resolves (no parsed tuple, or
		/// not a field, summary definition or range), so ResolveReference falls back to the base
		/// class.
		/// </summary>
		internal ICalculationReference ResolveReferenceHelper(ICalculationReference inReference, ResolveReferenceType referenceType, RecordReferenceBase recordReferenceContext)
		{
			// verify that we can resolve this reference
			RefUnAnchored refUnAnchored = inReference as RefUnAnchored;
			DataPresenterRefBase dataPresenterRef = (refUnAnchored != null ? refUnAnchored.WrappedReference : inReference) as DataPresenterRefBase;

			if (dataPresenterRef is RangeReference)
			{
				RangeReference rangeReference = (RangeReference)dataPresenterRef;

				return rangeReference.GetResolvedRangeReference(this, recordReferenceContext);
			}

			// An unanchored wrapper supplies its relative parser; otherwise the reference's own
			// parsed form is used.
			RefParser refParser = refUnAnchored != null ? refUnAnchored.RelativeReference : dataPresenterRef != null ? dataPresenterRef.ParsedReference : null;

			// Without a record context, a Current-scoped field reference is widened like an
			// unanchored one further down.
			bool refContextCheck = null == recordReferenceContext;
			RefTuple refParserLastTuple = refParser != null ? refParser.LastTuple : null;
			try
			{
				if (refParserLastTuple != null)
				{
					if (dataPresenterRef is FieldReference || dataPresenterRef is SummaryDefinitionReference)
					{
						FieldLayout dataPresenterRefFieldLayout = dataPresenterRef.FieldLayoutContext;

						if (dataPresenterRefFieldLayout != this.FieldLayout)
						{
							// The target layout is an ancestor of this one: climb parent records
							// until one has that layout, then resolve in its collection with that
							// record as the context.
							if (RefUtils.IsDescendantOf(this.FieldLayout, dataPresenterRefFieldLayout))
							{
								Record parentRecord = RefUtils.GetParentRecord(_records);

								while (null != parentRecord)
								{
									if (dataPresenterRefFieldLayout == parentRecord.FieldLayout)
										break;

									parentRecord = RefUtils.GetParentRecord(parentRecord);
								}

								ICalculationReference nestedRef = ResolveReferenceHelperHelper(refParserLastTuple, dataPresenterRef, referenceType, 
									parentRecord.ParentCollection,
									parentRecord);

								// Errors are wrapped again with the full parsed reference text so
								// the message names the whole reference.
								if (nestedRef is CalculationReferenceError)
									return new CalculationReferenceError(refParser.ToString(),
										((CalculationReferenceError)nestedRef).Message);

								return nestedRef;
							}
							else
							{
								RecordCollectionBase targetRecords = null;

								// Target layout below this one: with a context record, climb from
								// the target layout to the child layout directly under this layout
								// (layouts A>B>C, this A, target C gives B) and use the context
								// record's child records of that layout.
								if (RefUtils.IsDescendantOf(dataPresenterRefFieldLayout, this.FieldLayout))
								{
									if (recordReferenceContext != null)
									{
										FieldLayout descLayout = dataPresenterRefFieldLayout;
										while (this.FieldLayout != descLayout.ParentFieldLayout)
											descLayout = descLayout.ParentFieldLayout;

										targetRecords = RefUtils.GetImmediateChildRecordsMatchingFieldLayout(recordReferenceContext.Record, descLayout);
									}
									else
									{
										targetRecords = Records;
									}
								}
								else
								{
									// A layout that is neither ancestor nor descendant is only
									// resolved under the same root; it climbs to the layout
									// sharing this layout's parent and takes the matching child
									// records of the top-level collection's parent record.
									if (dataPresenterRef._rootReference != this._rootReference)
										return null;

									FieldLayout ancestorLayout = dataPresenterRefFieldLayout;
									while (this.FieldLayout.ParentFieldLayout != ancestorLayout.ParentFieldLayout)
										ancestorLayout = ancestorLayout.ParentFieldLayout;

									targetRecords = RefUtils.GetImmediateChildRecordsMatchingFieldLayout(RefUtils.GetTopLevelRecordCollection(Records).ParentDataRecord, ancestorLayout);
								}

								ICalculationReference nestedRef = ResolveReferenceHelperHelper(refParserLastTuple, dataPresenterRef, referenceType, targetRecords, null);

								if (nestedRef is CalculationReferenceError)
									return new CalculationReferenceError(refParser.ToString(),
										((CalculationReferenceError)nestedRef).Message);

								return nestedRef;
							}
						}

						RecordCollectionBase recordCollectionContext = Records;

						// Unanchored field references, Current field references without a context
						// record, and all summary definitions need a wider collection than this
						// one.
						if ((dataPresenterRef is FieldReference && (RefTuple.RefScope.Unanchored == refParserLastTuple.Scope || refContextCheck && refParserLastTuple.Scope == RefTuple.RefScope.Current)) ||
							(dataPresenterRef is SummaryDefinitionReference))
						{
							if (refParser != null && refParser.IsRelative)
							{
								bool foundNonRelative = false;
								// Only leading Parent tuples count: the first one is skipped and
								// each further one moves up one collection; e.g. three leading
								// Parent tuples move up two levels.
								foreach (RefTuple rt in refParser)
								{
									if (rt.Type != RefTuple.RefType.Parent)
										break;

									if (!foundNonRelative)
										foundNonRelative = true;
									else
									{
										Record parentRec = RefUtils.GetParentRecord(recordCollectionContext);

										if (parentRec == null)
											return new CalculationReferenceError(inReference.AbsoluteName, "Invalid reference.");

										recordCollectionContext = parentRec.ParentCollection;
									}
								}

								// After climbing, the collection must still have this layout, or
								// the reference is an error.
								if (recordCollectionContext.FieldLayout != this.FieldLayout)
									return new CalculationReferenceError(refParser.ToString(), "Invalid reference.");
							}
							else if (dataPresenterRef is GroupLevelSummaryDefinitionReference)
							{
								GroupLevelSummaryDefinitionReference gdef = (GroupLevelSummaryDefinitionReference)dataPresenterRef;
								
								// we need to go up to the child records. since specifying a group level summary w/o qualification
								// will find the lowest match on the records used by the summary so we have to find out where the
								// "current" record collection is in case we're looking at some random summary result collection once level
								// down.
								RecordCollectionBase rcb = recordCollectionContext;
								Record rb;
								// Climbs past group-by records whose group-by field differs from
								// the one of the summary's parent reference.
								while (null != (rb = RefUtils.GetParentRecord(rcb)))
								{
									if (rb is GroupByRecord && gdef.ParentReference.GroupByField != ((GroupByRecord)rb).GroupByField)
									{
										rcb = rb.ParentCollection;
										continue;
									}
									break;
								}

								rb = RefUtils.GetParentRecord(rcb);

								// if its null then we can just continue since they aren't looking lower than this
								// if its not a groupby then they are looking at a summary result of a data record so
								// we'll allow the summary reference to be empty and we'll substitute the records with
								// all records for this field layout
								// if its a groupbyrecord then we need to start looking in its records.
								if (rb == null || !(rb is GroupByRecord))
									return _rootReference._utils.GetNestedSummaryDefinitionReference(_records, (GroupLevelSummaryDefinitionReference)dataPresenterRef);

								recordCollectionContext = rcb;
							}
							else
							{
								// Other widened references resolve from the top-level collection.
								recordCollectionContext = RefUtils.GetTopLevelRecordCollection(recordCollectionContext);
							}
						}

						ICalculationReference relRef = ResolveReferenceHelperHelper(refParserLastTuple, dataPresenterRef, referenceType, recordCollectionContext, recordReferenceContext != null ? recordReferenceContext.Record : null);

						if (relRef is CalculationReferenceError)
							return new CalculationReferenceError(refParser.ToString(), ((CalculationReferenceError)relRef).Message);

						return relRef;
					}
				}
			}
			catch (Exception)
			{
				// Any exception while resolving becomes an "Invalid reference." error carrying the
				// parsed reference text.
				return new CalculationReferenceError(refParser.ToString(), "Invalid reference.");
			}
			return null;
		} 
		#endregion ResolveReferenceHelper

		#region ResolveReference

		public override ICalculationReference ResolveReference(ICalculationReference reference, ResolveReferenceType referenceType)
		{
			// Only a null result hands the reference to the base class.
			ICalculationReference result = ResolveReferenceHelper(reference, referenceType, null);

			if (result != null)
				return result;

			return base.ResolveReference(reference, referenceType);
		}

		#endregion ResolveReference

		#region IsDisposedReference

		public override bool IsDisposedReference
		{
			// Reports disposed once the utilities no longer consider the records valid.
			get	{ return false == _rootReference._utils.IsStillValid(_records); }
		} 
		#endregion //IsDisposedReference

		public override int GetHashCode()
		{
			return this._records.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// An unanchored wrapper decides equality itself, so comparing in either order gives
			// the same answer.
			if (obj is RefUnAnchored)
				return obj.Equals(this);

			RecordCollectionReference rcr = obj as RecordCollectionReference;
			return rcr != null && _records == rcr._records;
		}

		protected override bool ContainsReferenceHelper(ICalculationReference inReference, bool isProperSubset)
		{
			RefBase refBase = inReference as RefBase;

			DataPresenterRefBase dpReference = RefUtils.GetUnderlyingReference(refBase) as DataPresenterRefBase;

			// Checked on the reference before unwrapping: a proper subset never contains a bare
			// field, field layout or summary definition reference.
			if (isProperSubset)
			{
				if (refBase is FieldReference || refBase is FieldLayoutReference || refBase is SummaryDefinitionReference)
					return false;
			}

			if (isProperSubset == false)
			{
				// A field or layout reference is contained when its layout is a trivial descendant
				// of this collection's layout.
				if (dpReference is FieldReference || dpReference is FieldLayoutReference)
				{
					FieldLayout fieldLayout = this.FieldLayout;
					FieldLayout dpFieldLayout = dpReference.FieldLayoutContext;
					return dpFieldLayout != null && fieldLayout != null && RefUtils.IsTrivialDescendantOf(dpFieldLayout, fieldLayout);
				}
			}

			if (dpReference is NestedSummaryDefinitionReference)
				return RefUtils.IsTrivialDescendantOf((dpReference as NestedSummaryDefinitionReference).Scope, this.Records);

			return base.ContainsReferenceHelper(inReference, isProperSubset);
		}

		public override bool ShouldFormulaEditorIncludeIndex { get { return true; } }

		#region get do get stuff

		internal ICalculationReference GetSummaryResultReference(SummaryDefinitionReference summaryDefinitionReference, bool returnErrorRef)
		{
			ICalculationReference calcRef = null;
			// The summary result is looked up in this collection, and its reference comes from the
			// cache.
			SummaryResult summaryResult = _records.SummaryResults.GetItem(summaryDefinitionReference._summary);

			if (summaryResult != null)
				calcRef = _summaryResults.GetItem(summaryResult, true);

			// The error names both the resolved layout name and the summary, and is only built
			// when the caller asks for one.
			if (calcRef == null && returnErrorRef)
				calcRef = new CalculationReferenceError(summaryDefinitionReference.ElementName,
					RefUtils.GetString("LER_Calc_SummaryNotFound",
					   ReferenceManager.ResolveName(summaryDefinitionReference._rootReference, this.FieldLayout),
					   summaryDefinitionReference.ElementName));

			return calcRef;
		}

		internal ICalculationReference GetSummaryResultReference(string name, bool returnErrorRef)
		{
			//we don't use the template field layout, 'cause we can 
			//have summary results in group by record collections that 
			//don't match the template field layout
			SummaryResultReference summaryResultReference = _summaryResults.GetItem(name);
			if (summaryResultReference == null)
			{
				var summaryDefinitionReference = _fieldLayoutReference.GetSummaryDefinitionReference(name, false) as SummaryDefinitionReference;
				summaryResultReference = summaryDefinitionReference != null ? GetSummaryResultReference(summaryDefinitionReference, false) as SummaryResultReference : null;
			}

			// don't add a CalculationReferenceError otherwise we will 
			// replace valid SummaryResult references stored in the items dictionary
			if (summaryResultReference == null && returnErrorRef)
				return new CalculationReferenceError(name, RefUtils.GetString("LER_Calc_SummaryNotFound", ReferenceManager.ResolveName(_rootReference, this.FieldLayout), name));

			return summaryResultReference;
		}
		#endregion
	}
}
