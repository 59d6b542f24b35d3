/*
 * Turns a parsed reference into a chain of iterators, one per level of the reference. The first
 * iterator walks the root records. Whenever a parent iterator lands on a record, it hands its
 * child that record's immediate child records of the child's layout and resets it. Current and
 * CurrentRecordCollection therefore report the deepest level. At each level the tuple's scope
 * (Any/All, Identifier, Index) and the layout's calculation scope decide which records are
 * produced. Range-scoped leaf levels walk a snapshot array sorted by list index. Deferred-recalc
 * chains walk the currently visible records instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Windows.DataPresenter;
using Synetors.Calculations.Engine;
using RefTuple = Synetors.Calculations.Engine.RefTuple;

namespace Synetors.Windows.DataPresenter.Calculations
{
	internal class RefRecordIterator
	{
		private Synetors.Windows.DataPresenter.Calculations.DataPresenterReference _rootRef;
		private Synetors.Windows.DataPresenter.FieldLayout _fieldLayout;
		private DataPresenterRefBase _refBeingEnumerated;
		private RefTuple _tuple;
		private RefTuple _childTuple;
		private RefRecordIterator _child;
		private Synetors.Windows.DataPresenter.RecordCollectionBase _records;
		private Synetors.Windows.DataPresenter.Record _record;
		/// <summary>
		/// True until the first MoveNext after construction or Reset. It decides between
		/// GetFirstRecord and GetNextRecord.
		/// </summary>
		private bool _firstTime = true;
		private bool _recalcDeferredIterator;
		private bool _usedInRangeRecalc = false;
		/// <summary>
		/// Cursor into _recordsSortedByListIndex. -1 means no snapshot position has been taken yet.
		/// </summary>
		private int _recordIndexInRecordsSortedByListIndex = -1;
		private Record[] _recordsSortedByListIndex;
		private CalculationScope _calcScope;
		/// <summary>
		/// Orders data records by DataItemIndex, so 3 sorts before 7. Any pair involving a non-data
		/// record compares as equal.
		/// </summary>
		internal readonly static IComparer<Record> g_listIndexComparer =
			CoreUtilities.CreateComparer<Record>((x,y) =>
				{
					DataRecord dr1 = x as DataRecord;
					DataRecord dr2 = y as DataRecord;
					if (dr1 == null || dr2 == null)
						return 0;
					return dr1.DataItemIndex.CompareTo(dr2.DataItemIndex);
				});
		private RefRecordIterator( FieldLayout fieldLayout, RefTuple tuple, DataPresenterRefBase referenceBeingEnumerated )
		{
			_fieldLayout = fieldLayout;
			_refBeingEnumerated = referenceBeingEnumerated;
			_tuple = tuple;			
			// The calculation scope is read once here. Later changes to the layout's scope do not
			// affect this iterator.
			_calcScope = fieldLayout.CalculationScopeResolved;
		}
		/// <summary>
		/// Returns the head of the chain, or null when no tuples result from the parser.
		/// </summary>
		internal static RefRecordIterator CreateRecordIterator( Synetors.Windows.DataPresenter.Calculations.DataPresenterReference rootRef, RefParser rp, DataPresenterRefBase referenceBeingEnumerated )
		{
			RefUtils utils = rootRef._utils;
			FieldLayout fl = null;

			// If we are counting all the records/fields for a summary, we need to make sure we include the matched 
			// records/fields when the fl scope is record based. Note, we only have to do this for immediate child 
			// references.
			// 
			SummaryDefinitionReference sdRef = referenceBeingEnumerated as SummaryDefinitionReference;

			// Only summary references supply a layout to InsertGroupByFieldTuples. Every other
			// reference passes null.
			if (sdRef != null)
				fl = sdRef.Summary.FieldLayout;
			else
			{
				NestedSummaryDefinitionReference nsdRef = referenceBeingEnumerated as NestedSummaryDefinitionReference;
				if (nsdRef != null)
					fl = nsdRef.Summary.FieldLayout;
			}

			bool usedInRangeRecalc = false;

			if (referenceBeingEnumerated is FieldReference || referenceBeingEnumerated is NestedFieldReference)
			{
				Field fieldCtx = referenceBeingEnumerated.FieldContext;

				// Range recalculation applies when the field's owner layout is Range-scoped and
				// the scope collection either belongs to a different layout or is top level.
				if (fieldCtx != null && CalculationScope.Range == fieldCtx.Owner.CalculationScopeResolved)
				{
					RecordCollectionBase scope = referenceBeingEnumerated is FieldReference 
						? rootRef.RootRecords as RecordCollectionBase
						: ((NestedFieldReference)referenceBeingEnumerated).Scope as RecordCollectionBase;

					if (scope != null)
					{
						if (scope.FieldLayout != fieldCtx.Owner || scope.IsTopLevel)
							usedInRangeRecalc = true;
					}
				}
			}

			List<RefTuple> tupleList = utils.InsertGroupByFieldTuples(rp, fl);


			if (tupleList == null || tupleList.Count == 0)
				return null;

			// we can only do range calcs on records that are
			// getting recalced due to dirty values
			bool recalcDeferredIterator = referenceBeingEnumerated.RecalcDeferred;

			FieldLayout lastFL = null;
			RefTuple lastFLVMCtx = null;
			RefRecordIterator firstIterator = null;
			RefRecordIterator lastIt = null;

			bool usedRoot = false;
			foreach (var tpl in tupleList)
			{
				// we can only do range calcs on records that are
				// getting recalced due to dirty values
				recalcDeferredIterator = recalcDeferredIterator &&
					( tpl.Scope == RefTuple.RefScope.Any || RefTuple.RefScope.Index == tpl.Scope );


				// Looked up in the previous level's layout, which is why the first tuple never has
				// one.
				FieldReference fieldRef = lastFL != null && RefTuple.RefScope.SummaryValue != tpl.Scope
					? utils.GetFieldReference(lastFL, tpl.Name, false) as FieldReference
					: null;

				// Non-null when the tuple names a field layout, which starts a new level in the
				// chain.
				FieldLayoutReference flRef = RefTuple.RefScope.SummaryValue != tpl.Scope
					? rootRef.GetFieldLayoutReference(lastFL, tpl.Name, false) as FieldLayoutReference
					: null;

				RefRecordIterator it = null;

				// We only want to return the record that doesn't have any child fields, or the last one in 
				// the list.
				//
				if (lastFL == null || flRef != null)
				{
					lastFL = rootRef.GetFieldLayout(lastFL, tpl.Name);
					lastFLVMCtx = tpl;
					usedRoot = false;

					if (!lastFL.HasGroupBySortFields)
					{
						it = new RefRecordIterator(lastFL, tpl, referenceBeingEnumerated);
						usedRoot = true;
					}
				}
				else if (!usedRoot)
				{
					// The tuple names the current layout itself, so the root iterator for that
					// layout is created from it.
					if ( RefTuple.RefScope.SummaryValue != tpl.Scope &&
						RefParser.AreStringsEqual(ReferenceManager.ResolveElementName(rootRef, lastFL, false), tpl.Name, true))
					{
						usedRoot = true;
						it = new RefRecordIterator(lastFL, tpl, null);
					}
					else if (fieldRef != null && fieldRef.Field.IsGroupBy)
					{
						// A group-by field tuple gets its own iterator over the same layout, so
						// each group-by level is walked separately.
						it = new RefRecordIterator(lastFL, tpl, null);
					}
					else
					{
						// Otherwise the layout's own tuple drives iteration, and this tuple is
						// only kept as its child tuple.
						usedRoot = true;
						it = new RefRecordIterator( lastFL, lastFLVMCtx, null );
						it._childTuple = tpl;
					}
				}
				else
				{
					// Once the level's iterator exists, later tuples only replace the last
					// iterator's child tuple, which MoveNext checks for All or SummaryValue.
					lastIt._childTuple = tpl;
				}

				if (it != null)
				{
					it._rootRef = rootRef;

					if (null == firstIterator)
						firstIterator = it;

					if (lastIt != null)
					{
						lastIt._child = it;
						// The parent sees its child's tuple so MoveNext can react to a child scope
						// of All or SummaryValue.
						lastIt._childTuple = it._tuple;
					}

					lastIt = it;
				}
			}

			// The flags are copied down the chain only now, because recalcDeferredIterator is
			// final only after every tuple has been seen.
			lastIt = firstIterator;
			while (lastIt != null)
			{
				lastIt._usedInRangeRecalc = usedInRangeRecalc;
				// we can only do range calcs on records that are
				// getting recalced due to dirty values
				lastIt._recalcDeferredIterator = recalcDeferredIterator;
				lastIt = lastIt._child;
			}

			// Only the head gets records here. Each child receives its records through
			// InitRecordsCollection during its parent's MoveNext.
			firstIterator._records = rootRef.RootRecords as RecordCollectionBase;
			return firstIterator;
		}

		/// <summary>
		/// Delegates down the chain, so the leaf's record is returned.
		/// </summary>
		public Record Current
		{
			get
			{
				if (null == _child)
				{
					return _record;
				}
				else
				{
					return _child.Current;
				}
			}
		}

		public Synetors.Windows.DataPresenter.RecordCollectionBase CurrentRecordCollection
		{
			get
			{
				if (null == _child)
				{
					return _records;
				}
				else
				{
					return _child.CurrentRecordCollection;
				}
			}
		}
		/// <summary>
		/// For a Range-scoped leaf in range recalculation, the parent record manager's unsorted
		/// list is used. It gives no record when its first item is not under _records. A plain
		/// collection is copied and merge-sorted by DataItemIndex. A group-by collection builds no
		/// array and falls through to Records scope.
		/// </summary>
		private Record GetFirstRecord()
		{
			CalculationScope scope = _calcScope;

			if (CalculationScope.Range == scope)
			{
				if (null == _child)
				{
					_recordsSortedByListIndex = null;
					_recordIndexInRecordsSortedByListIndex = -1;

					if (_usedInRangeRecalc)
					{
						Record firstRecord = RefUtils.SafeItemAt(_records.ParentRecordManager.Unsorted, 0);

						if (null == firstRecord || !RefUtils.IsDescendantOf(firstRecord, _records))
							return null;

						_recordsSortedByListIndex = _records.ParentRecordManager.Unsorted.ToArray();

					}
					else if (!_rootRef._utils.IsGroupByRecords(_records))
					{
						_recordsSortedByListIndex = _records.ToArray();

						CoreUtilities.SortMergeGeneric(_recordsSortedByListIndex, g_listIndexComparer);
					}

					if (_recordsSortedByListIndex != null)
					{
						// An empty snapshot is dropped and gives no record.
						if (_recordsSortedByListIndex.Length > 0)
							return _recordsSortedByListIndex[_recordIndexInRecordsSortedByListIndex = 0];

						_recordsSortedByListIndex = null;
						return null;
					}
				}

				// Range levels that are not leaves, or that hold group-by records, are walked like
				// Records scope.
				scope = CalculationScope.Records;
			}

			if ( null == _records )
				return null;

			return _rootRef._utils.GetRecord( _records, 0, scope );
		}

		List<Record> _recalcDeferredRecordsList;

		/// <summary>
		/// For a Range leaf on a data record, the snapshot cursor advances. Otherwise the current
		/// record's calc index is looked up and the next one is fetched, so calc index 4 leads to
		/// GetRecord(_records, 5, scope).
		/// </summary>
		private Record GetNextRecord()
		{
			CalculationScope scope = _calcScope;

			if (CalculationScope.Range == scope)
			{
				if ( null == _child && _record.IsDataRecord )
				{
					++_recordIndexInRecordsSortedByListIndex;

					if ( null == _recordsSortedByListIndex || _recordIndexInRecordsSortedByListIndex >= _recordsSortedByListIndex.Length )
						return null;

					return _recordsSortedByListIndex[_recordIndexInRecordsSortedByListIndex];
				}

				scope = CalculationScope.Records;
			}

			int index = this._rootRef._utils.GetRecordCalcIndex(_record, scope);

			// A negative calc index means the current record could not be placed, so iteration
			// ends.
			if (index < 0)
				return null;

			return _rootRef._utils.GetRecord(_records, ++index, scope);
		}

		/// <summary>
		/// Collects visible data and group-by field records together with all their ancestors. It
		/// keeps only those directly in _records and orders them by OverallSelectionPosition.
		/// </summary>
		private List<Record> GetVisibleRecordsHelper()
		{
			var enumerable = _rootRef._adapter.GetVisibleRecords(_refBeingEnumerated);

			var hashSet = new HashSet<Record>();

			while (enumerable.MoveNext())
			{
				Record r = enumerable.Current;

				if (null != r)
				{
					RecordType rt = r.RecordType;

					if (rt == RecordType.DataRecord || rt == RecordType.GroupByField)
						hashSet.Add(r);
				}
			}

			// Iterates a copy because ancestors are added to the set inside the loop. Climbing
			// stops at the first ancestor already present.
			foreach (var r in hashSet.ToArray())
			{
				// we should add any parent group by records as well
				Record parentGBR = r;

				while (null != parentGBR)
				{
					parentGBR = parentGBR.ParentRecord;

					if (null != parentGBR)
					{
						if (hashSet.Contains(parentGBR))
							break;

						hashSet.Add(parentGBR);
					}
				}
			}

			// filter out any hashed records that didn't have the same parent collection
			var filteredList = hashSet.Where(ii => ii.ParentCollection == _records).ToList();

			// and then sort by overall position
			CoreUtilities.SortMergeGeneric(filteredList, 
				CoreUtilities.CreateComparer<Record>((x,y)=>x.OverallSelectionPosition.CompareTo(y.OverallSelectionPosition)));


			return filteredList;
		}

		/// <summary>
		/// When a child exists, it is advanced first. Only when the child runs dry does this level
		/// move to its next record, re-seed the child and try again.
		/// </summary>
		public bool MoveNext()
		{
			if ( null != _child && !_firstTime && _child.MoveNext() )
				return true;

			do
			{
				bool firstTime = _firstTime;
				_firstTime = false;

				// we now need to do an extra check in case we are only 
				// recalcing deferred records.
				if ( _recalcDeferredIterator )
				{
					if (firstTime)
						_recalcDeferredRecordsList = GetVisibleRecordsHelper();

					do
					{
						// get the next record after the current on in the collection of sorted view records
						int index = _record != null ? 1 + _recalcDeferredRecordsList.IndexOf(_record) : 0;

						_record = RefUtils.SafeItemAt(_recalcDeferredRecordsList, index);

						// break out if we don't have a calc index or the record isn't dirty
						if (_record == null || RefTuple.RefScope.Index != _tuple.Scope)
							break;

						// within the loop check to see if the new Record has the calc index 
						// we are looking for and break out if we do; otherwise continue the loop
						// since the record needs to get recalced
					} while (_tuple.ScopeIndex != _rootRef._utils.GetRecordCalcIndex(_record));
				}
				else
				{
					RefTuple.RefScope newScope = _tuple.Scope;

					if (null != _childTuple)
					{
						// A child tuple of All widens this level to All, whatever its own scope.
						if (RefTuple.RefScope.All == _childTuple.Scope)
						{
							newScope = RefTuple.RefScope.All;
						}
						else if (RefTuple.RefScope.SummaryValue == _childTuple.Scope && !firstTime)
						{
							// stop the looping
							_record = null;
							return false;
						}
					}

					switch (newScope)
					{
						case RefTuple.RefScope.Any:
						case RefTuple.RefScope.All:
							if (firstTime)
							{
								_record = GetFirstRecord();

								// With a SummaryValue child and no first record, this reports
								// success once even though no record was found.
								if (null == _record && null != _childTuple && RefTuple.RefScope.SummaryValue == _childTuple.Scope)
									return true;
							}
							else
								_record = GetNextRecord();

							break;
						case RefTuple.RefScope.Identifier:
							_record = firstTime ? GetFirstRecord() : GetNextRecord();

							RefParser.NameValuePair[] nvpCriteria = null;

							if (null != _record)
							{
								// A group-by record is matched by pairing its group-by field's
								// name with the whole ScopeID.
								if (_record is GroupByRecord)
								{
									string name = ReferenceManager.ResolveElementName(((GroupByRecord)_record).GroupByField, false);

									nvpCriteria = new RefParser.NameValuePair[] { new RefParser.NameValuePair(name, _tuple.ScopeID) };
								}
								else
								{
									string errorString = null;

									// For other records, ScopeID is parsed as name/value pairs,
									// and a parse error becomes a CalculationException.
									nvpCriteria = RefParser.ParseNameValuePairs(_tuple.ScopeID, ref errorString);

									if (null != errorString)
										throw new CalculationException(errorString);
								}

								// Records that fail the criteria are skipped until one matches or
								// the records run out.
								while (null != _record && !_rootRef._utils.DoesRecordMatchCriteria(_record, nvpCriteria))
									_record = GetNextRecord();
							}

							break;
						// Index scope yields at most one record, on the first call. In Range scope
						// it is rejected unless it sits directly in _records.
						case RefTuple.RefScope.Index:
							if (firstTime)
							{
								_record = _rootRef._utils.GetRecord(_records, _tuple.ScopeIndex);

								if (CalculationScope.Range == _calcScope &&
									null != _record && _records != _record.ParentCollection)
								{
									_record = null;
								}
							}
							else
								_record = null;
							break;

						default:
							throw new CalculationException(RefUtils.GetString("LER_Calc_InvalidReference_InvalidScope", _tuple.ToString()));
					}
				}

				if (null != _record && null != _child)
				{
					// The child is given this record's immediate child records of the child's
					// layout. InitRecordsCollection also resets the child.
					Synetors.Windows.DataPresenter.RecordCollectionBase childRecords = RefUtils.GetImmediateChildRecordsMatchingFieldLayout(_record, _child._fieldLayout);
					_child.InitRecordsCollection(childRecords);
					
				}
			}
			while (null != _record && null != _child && !_child.MoveNext());

			return null != _record;
		}

		/// <summary>
		/// Children are not reset here. Each child is reset when its parent re-seeds it with
		/// InitRecordsCollection.
		/// </summary>
		public void Reset()
		{
			_record = null;
			_firstTime = true;
		}

		private void InitRecordsCollection(Synetors.Windows.DataPresenter.RecordCollectionBase records)
		{
			_records = records;
			this.Reset();
		}
	}
}
