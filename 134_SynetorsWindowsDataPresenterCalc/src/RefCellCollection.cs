/*
 * Enumerates calculation references by walking records through a RefRecordIterator chain, which is
 * built from the referencing object's root reference, a scope parser and the reference being
 * enumerated. RefCellCollection yields one cell reference per DataRecord of the field reference's
 * own field layout. RefSummaryResultCollection yields one summary result reference per record
 * collection the iterator reaches. Each enumerator keeps its owning collection and reads that
 * collection's fields, so it sees the collection's reference, field or summary and scope parser.
 * Current is only meaningful after MoveNext has returned true.
 */
using System;
using System.Collections;
using Synetors.Calculations.Engine;
using Synetors.Windows.DataPresenter;
using RefTuple = Synetors.Calculations.Engine.RefTuple;
using System.Collections.Generic;

namespace Synetors.Windows.DataPresenter.Calculations
{
	internal class RefCellCollection : ICalculationReferenceCollection
	{
		private FieldReference _fieldRef;
		private RefParser _scopeRP;
		DataPresenterRefBase _referenceBeingEnumerated;

		public RefCellCollection(DataPresenterRefBase referenceBeingEnumerated, FieldReference fieldRef, RefParser scopeRP)
		{
			_referenceBeingEnumerated = referenceBeingEnumerated;
			_fieldRef = fieldRef;
			_scopeRP = scopeRP;
		}

		#region IEnumerable Members


		public IEnumerator GetEnumerator()
		{
			// The lazy enumerator is created up front; on the snapshot path it is drained
			// completely before anything is handed back.
			RefCellCollectionEnumerator enumerator = new RefCellCollectionEnumerator(this);

			// If there is a potential circular reference, we need to change our semantics to work on a snapshot collection. we need to take into 
			// account the fact that we don't have any visibility into calculation references so we need to consider if there is any formula/group sort 
			// on this field layout - if there is then we're potentially in a circular reference for MoveNext returning 
			// nodes which have circular references.
			//
			if (_fieldRef != null && _fieldRef.Field != null &&
				_fieldRef.Field.Owner != null &&
				_fieldRef.Field.Owner.CalculationScopeResolved != CalculationScope.Range)
			{
				var fl = _fieldRef.Field.Owner;

				bool hasGBSWithFormula = false;

				// Any one sorted field with a formula is enough to switch to the snapshot, so the
				// scan stops at the first one found.
				for (int i = 0, count = fl.SortedFields.Count; i < count; i++)
				{
					var sd = fl.SortedFields[i];

					if (sd.Field != null && sd.Field.HasFormula)
					{
						hasGBSWithFormula = true;
						break;
					}
				}

				if (hasGBSWithFormula)
				{
					// Every cell reference is collected before enumeration starts. Records
					// reordered by the sort while the caller consumes the list cannot change what
					// is returned.
					var list = new List<object>();

					while (enumerator.MoveNext())
					{
						list.Add(enumerator.Current);
					}

					return list.GetEnumerator();
				}
			}

			// Otherwise records are read lazily, one MoveNext at a time.
			return enumerator;
		}

		class RefCellCollectionEnumerator : IEnumerator
		{
			private RefRecordIterator _recordIterator;
			private RefCellCollection _collection;
			private DataRecord _iiRecord;
			private FieldLayout _fieldLayoutToMatch;

			internal RefCellCollectionEnumerator(RefCellCollection collection)
			{
				_collection = collection;
				// CreateRecordIterator returns null when the parser yields no tuples. MoveNext
				// then returns false immediately.
				_recordIterator = RefRecordIterator.CreateRecordIterator(collection._referenceBeingEnumerated._rootReference, collection._scopeRP, collection._referenceBeingEnumerated as DataPresenterRefBase);
				// When this layout is set, MoveNext skips data records that belong to any other
				// layout.
				_fieldLayoutToMatch = collection._fieldRef._fieldLayoutReference.FieldLayout;
			}
			#region IEnumerator Members

			public object Current
			{
				get
				{
					// Before the first successful MoveNext, after Reset, or once enumeration has
					// ended, there is no record, so Current throws.
					if (null == _iiRecord)
						throw new InvalidOperationException();

					return _collection._referenceBeingEnumerated._rootReference._utils.GetCellReference(_iiRecord, _collection._fieldRef, true);
				}
			}

			public bool MoveNext()
			{
				do
				{
					if (null == _recordIterator || false == _recordIterator.MoveNext())
						return false;

					// A record that is not a DataRecord leaves _iiRecord null, which exits the
					// loop and makes MoveNext return false.
					_iiRecord = _recordIterator.Current as DataRecord;

					// varying the fieldlayouts is only valid in this scenario if the
					// fieldlayout is a child of the context layout
				} while (null != _fieldLayoutToMatch && ( null != _iiRecord && _fieldLayoutToMatch != _iiRecord.FieldLayout ) );
				
				return null != _iiRecord;
			}

			public void Reset()
			{
				_iiRecord = null;

				_recordIterator.Reset();
			}

			#endregion
		}

		#endregion
	}

	internal class RefSummaryResultCollection : ICalculationReferenceCollection
	{
		private SummaryDefinitionReference _summaryDefinitionReference;
		private SummaryDefinition _summaryDefinition;
		private RefParser _scopeRP;
		DataPresenterRefBase _referenceBeingEnumerated;

		public RefSummaryResultCollection(DataPresenterRefBase referenceBeingEnumerated, SummaryDefinitionReference summaryDefinitionReference, RefParser scopeRP)
		{
			_summaryDefinitionReference = summaryDefinitionReference;
			// The summary definition is cached from the reference at construction.
			_summaryDefinition = _summaryDefinitionReference._summary;
			_scopeRP = scopeRP;
			_referenceBeingEnumerated = referenceBeingEnumerated;
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new RefSummaryResultCollectionEnumerator(this);
		}

		class RefSummaryResultCollectionEnumerator : IEnumerator
		{
			private RefRecordIterator _recordIterator;
			private RefSummaryResultCollection _collection;
			internal RefSummaryResultCollectionEnumerator(RefSummaryResultCollection collection)
			{
				_collection = collection;
				_recordIterator = RefRecordIterator.CreateRecordIterator(_collection._summaryDefinitionReference._rootReference, _collection._scopeRP, _collection._referenceBeingEnumerated);
			}
			#region IEnumerator Members

			public object Current
			{
				get
				{
					// The value comes from the iterator's current record collection, taken from
					// its deepest level, not from a record.
					RecordCollectionBase rcb = _recordIterator.CurrentRecordCollection;
					return _collection._summaryDefinitionReference._rootReference._utils.GetRecordCollectionReference(rcb, true).GetSummaryResultReference(_collection._summaryDefinitionReference, true);
				}
			}

			public bool MoveNext()
			{
				// Ends when the iterator is null, is exhausted, or stops reporting a record
				// collection.
				return null != _recordIterator && _recordIterator.MoveNext() && _recordIterator.CurrentRecordCollection != null;
			}

			public void Reset()
			{
				_recordIterator.Reset();

			}

			#endregion
		}

		#endregion
	}
}
