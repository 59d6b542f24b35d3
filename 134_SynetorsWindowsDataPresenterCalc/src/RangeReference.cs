/*
 * Represents a range of cells in one field, written as two endpoint references joined by a colon,
 * and resolves it against a concrete record collection. GetResolvedRangeReference checks that the
 * records and the optional context record share this range's field layout and are not group-by
 * records. It then turns each endpoint tuple into a calculation index through GetIndexFromTuple.
 * The resulting ResolvedRangeReference holds the from and to indices and acts as its own reference
 * collection. Enumerating it creates a RangeEnumerator that walks the indices in order and yields
 * a cell reference in the field for each data record. Formula and containment queries are passed
 * on to the owning field reference.
 */
namespace Synetors.Windows.DataPresenter.Calculations
{
    using System;
    using System.Collections.Generic;
    using Synetors.Calculations.Engine;

    internal class RangeReference : DataPresenterRefBase
    {
        #region private data members

        /// <summary>
        /// The owning field reference supplies the field, the parent layout, the formula, and the
        /// field used for cell lookup during enumeration.
        /// </summary>
        internal readonly FieldReference _fieldReference;
        /// <summary>
        /// Built once in the constructor and used as the name on every error this class returns.
        /// </summary>
        string _referenceName;
        RefParser _fromRP;
        RefParser _toRP;
        RefTuple _fromTuple;
        RefTuple _toTuple;

        #endregion private data members

        #region ctor
        
        internal RangeReference(FieldReference fieldReference, RefParser fromRP, RefParser toRP,
            RefTuple fromTuple, RefTuple toTuple)
            : base(fieldReference._rootReference, null, fieldReference.Context)
        {
            // A null fieldReference fails earlier, in the base call, because its members are read
            // before this check runs.
            if (fromTuple == null || toTuple == null || fromRP == null || toRP == null)
                throw new ArgumentNullException();

            _fieldReference = fieldReference;
            _fromRP = fromRP;
            _toRP = toRP;
            _fromTuple = fromTuple;
            _toTuple = toTuple;

            _referenceName = _fromRP.ToString() + ":" + _toRP.ToString();
        }
        #endregion // ctor

        #region Base Class Overrides

        #region FieldContext
        
        internal override Field FieldContext
        {
            get
            {
                return _fieldReference.Field;
            }
        }
        #endregion // FieldContext

        #region BaseParent

        public override RefBase BaseParent
        {
            get { return _fieldReference._fieldLayoutReference; }
        }
        #endregion // BaseParent

        #region ElementName

        public override string ElementName
        {
            get
            {
                // The tuple form is used here and the parser form in AbsoluteName; both are joined
                // by ":" with no spaces, unlike the resolved range's " : ".
                return this._fromTuple.ToString() + ":" + this._toTuple.ToString();
            }
        }
        #endregion // ElementName

        #region AbsoluteName

        public override string AbsoluteName
        {
            get
            {
                return this._fromRP.ToString() + ":" + this._toRP.ToString();
            }
        }
        #endregion // AbsoluteName

        #region NormalizedAbsoluteName

        public override string NormalizedAbsoluteName
        {
            get
            {
                return this.AbsoluteName;
            }
        }
        #endregion // NormalizedAbsoluteName

        #region ParsedReference
        
        public override RefParser ParsedReference
        {
            // Only the start endpoint is exposed, so callers that parse the range see its first
            // reference.
            get { return _fromRP; }
        }
        #endregion // ParsedReference

        #region ContainsReference        
        public override bool ContainsReference(ICalculationReference reference)
        {
            return _fieldReference.ContainsReference(reference);
        }
        #endregion // ContainsReference

        #region IsEnumerable
        
        public override bool IsEnumerable
        {
            // Always true, whatever the tuple scopes are.
            get { return true; }
        }
        #endregion // IsEnumerable

        #region HasRelativeIndex

        public override bool HasRelativeIndex
        {
            get
            {
                return true;
            }
        }
        #endregion // HasRelativeIndex

        #region MarkRelativeIndices

        public override void MarkRelativeIndices(ICalculationReference formulaReference)
        {
            if (formulaReference is DataPresenterRefBase)
            {
                RefParser formulaRP = _fromRP;
                RefParser otherRP = ((DataPresenterRefBase)formulaReference).ParsedReference;
                if (formulaRP != null && otherRP != null)
                {
                    // Both endpoints are marked against the formula's reference so that relative
                    // tuples at either end are handled; _toRP needs no null test because the
                    // constructor rejects null.
                    formulaRP.MarkRelativeIndices(otherRP, true);
                    _toRP.MarkRelativeIndices(otherRP, true);
                }
            }
        }
        #endregion // MarkRelativeIndices

        #region Formula

        public override ICalculationFormula Formula
        {
            get { return _fieldReference.Formula; }
        }
        #endregion // Formula
        #endregion // Base Class Overrides

        #region Methods

        #region GetIndexFromTuple
        private int GetIndexFromTuple(RefTuple tuple, RecordCollectionReference recordsReference, RecordReferenceBase recordReferenceContext, out CalculationReferenceError error)
        {
            error = null;
            // Stays 0 for a scope that none of the branches below handle.
            int index = 0;
            if (RefTuple.RefScope.Relative == tuple.Scope)
            {
                // A relative index is an offset from the context record; for example, context
                // index 5 with ScopeIndex -2 gives 3. With no context, or a negative context
                // index, the result is -1, which the final check turns into an error.
                int recordContext = recordReferenceContext != null ?
                            _rootReference._utils.GetRecordCalcIndex(recordReferenceContext.Record) :
                            -1;
                index = recordContext >= 0 ? recordContext + tuple.ScopeIndex : -1;
            }
            else
            {
                if (RefTuple.RefScope.Absolute == tuple.Scope)
                {
                    index = tuple.ScopeIndex;
                }
                else
                {
                    if (tuple.Scope == RefTuple.RefScope.Default)
                    {
                        // Default scope takes the context record's own index and ignores
                        // ScopeIndex.
                        index = recordReferenceContext != null ? _rootReference._utils.GetRecordCalcIndex(recordReferenceContext.Record) : -1;
                    }
                    else
                    {
                        if (RefTuple.RefScope.Last == tuple.Scope)
                        {
                            // Which end is meant is decided by reference identity with _fromTuple:
                            // at the start, Last means index 0; at the end, it means the records'
                            // maximum index.
                            index = tuple == _fromTuple ? 0 : _rootReference._utils.GetMaxCalcIndex(recordsReference.Records);
                        }
                    }
                }
            }

            // Every result must lie between 0 and the maximum calc index; for example, with a
            // maximum of 9, a result of 12 sets the error, though 12 is still returned.
            if (index < 0 || index > _rootReference._utils.GetMaxCalcIndex(recordsReference.Records))
                error = new CalculationReferenceError(_referenceName, "Invalid range for the cell.");
            return index;
        }
        #endregion //GetIndexFromTuple	
  
        #region GetResolvedRangeReference
        internal ICalculationReference GetResolvedRangeReference(
            RecordCollectionReference recordsReference, RecordReferenceBase recordReferenceContext)
        {
            // Returns an error value rather than throwing, so the formula evaluates to a reference
            // error.
            if (recordsReference.FieldLayoutContext != this.FieldLayoutContext ||
                (recordReferenceContext != null && recordReferenceContext.FieldLayoutContext != this.FieldLayoutContext))
            {
                return new CalculationReferenceError(_referenceName, "Formula not from the same band as the columns in the range reference.");
            }

            if ((recordReferenceContext is GroupByRecordReference) || recordsReference.IsGroupByRecords)
            {
                return new CalculationReferenceError(_referenceName, "Invalid context of group-by row.");
            }

            // Checked before index work because a relative endpoint without context would
            // otherwise only produce the generic invalid-range error.
            if (recordReferenceContext == null &&
                (RefTuple.RefScope.Relative == _fromTuple.Scope || RefTuple.RefScope.Relative == _toTuple.Scope))
            {
                return new CalculationReferenceError(_referenceName, "Range refernece doesn't have any context of row.");
            }

            CalculationReferenceError error;
            // A failing start endpoint returns at once, so the end endpoint is not evaluated.
            int from = GetIndexFromTuple(_fromTuple, recordsReference, recordReferenceContext, out error);
            if (error != null)
                return error;

            int to = GetIndexFromTuple(_toTuple, recordsReference, recordReferenceContext, out error);
            if (error != null)
                return error;

            // If from exceeds to, this still succeeds, but enumeration yields no cells because the
            // first MoveNext already passes _to.
            return new ResolvedRangeReference(recordsReference, from, to, this);
        }
        #endregion //GetResolvedRangeReference	
    #endregion // Methods

        #region ResolvedRangeReference Class

        private class ResolvedRangeReference : DataPresenterRefBase, ICalculationReferenceCollection, System.Collections.IEnumerable
        {
            #region private data members

            internal readonly RecordCollectionReference _recordsReference;
            internal readonly RangeReference _range;
            /// <summary>
            /// Inclusive calc-index bounds read by RangeEnumerator.
            /// </summary>
            internal int _from;
            internal int _to;
            RefParser _fromRP;
            RefParser _toRP;
            #endregion private data members

            #region ctor
            internal ResolvedRangeReference(
                    RecordCollectionReference recordsReference,
                    int from, int to,
                    RangeReference range)
                : base(recordsReference._rootReference, null, range.FieldContext)
            {
                _recordsReference = recordsReference;
                // Repeats the caller's layout and group-by checks, but throws instead of returning
                // an error value.
                if (_recordsReference.FieldLayout != range.FieldContext.Owner ||
                    _recordsReference.IsGroupByRecords)
                    throw new ArgumentException("Invalid rows collection. Rows must be from the same band as the columns in the range reference.");

                _range = range;
                _from = from;
                _to = to;
            }
            #endregion // ctor

            #region Base Class Overrides

            #region References

            public override ICalculationReferenceCollection References
            {
                get
                {
                    // The resolved range is its own collection, so the engine enumerates it
                    // through GetEnumerator.
                    return this;
                }
            }
            #endregion // References

            #region ICalculationReferenceCollection Members

            #region GetEnumerator
            public System.Collections.IEnumerator GetEnumerator()
            {
                return new RangeEnumerator(this);
            }
            #endregion // GetEnumerator

            #endregion //ICalculationReferenceCollection Members

            #region BaseParent

            public override RefBase BaseParent
            {
                get { return _range; }
            }
            #endregion // BaseParent

            #region ElementName

            public override string ElementName
            {
                get
                {
                    return this._range.ElementName;
                }
            }
            #endregion // ElementName

            #region AbsoluteName

            public override string AbsoluteName
            {
                get
                {
                    // Both parsers are built lazily here, so they must exist before they are read.
                    this.CreateParsedReference();
                    return this._fromRP.ToString() + " : " + this._toRP.ToString();
                }
            }
            #endregion // AbsoluteName

            #region CreateParsedReference

            protected override RefParser CreateParsedReference()
            {
                if (this._fromRP == null)
                {
                    // Both endpoint names share the records' absolute name as a prefix; for prefix
                    // P with from 2 and to 7 the results are "P(2)" and "P(7)". The builder is cut
                    // back to the prefix length between the two.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(_recordsReference.AbsoluteName);
                    int pos = sb.Length;
                    sb.Append('(').Append(_from).Append(')');
                    _fromRP = new RefParser(sb.ToString());
                    sb.Remove(pos, sb.Length - pos);
                    sb.Append('(').Append(_to).Append(')');
                    _toRP = new RefParser(sb.ToString());
                }

                return _fromRP;
            }
            #endregion // CreateParsedReference

            #region NormalizedAbsoluteName

            public override string NormalizedAbsoluteName
            {
                get
                {
                    return this.AbsoluteName;
                }
            }
            #endregion // NormalizedAbsoluteName

            #region IsEnumerable

            public override bool IsEnumerable
            {
                get { return true; }
            }
            #endregion // IsEnumerable

            #endregion // Base Class Overrides
        }
        #endregion // ResolvedRangeReference Class

        #region RangeEnumerator Class

        private class RangeEnumerator : System.Collections.IEnumerator
        {
            #region private data members

            ResolvedRangeReference _resolvedRange;
            int _index;
            ICalculationReference _currentCell;
            RefUtils _utils;
            #endregion private data members

            #region ctor
            internal RangeEnumerator(ResolvedRangeReference resolvedRange)
            {
                _resolvedRange = resolvedRange;
                _utils = resolvedRange._rootReference._utils;
                this.Reset();
            }
            #endregion // ctor

            #region Methods

            #region Reset

            public void Reset()
            {
                _currentCell = null;
                // Starts one before _from so that the first MoveNext lands on _from.
                _index = _resolvedRange._from - 1;
            }
            #endregion // Reset

            #region MoveNext
            public bool MoveNext()
            {
                ++_index;
                _currentCell = null;
                // Past _to, Current stays null and MoveNext returns false.
                if (_index <= _resolvedRange._to)
                {
                    // A record that is not a DataRecordReference leaves the cell null.
                    DataRecordReference dataRecordReference = 
                        _utils.GetRecordReference(_resolvedRange._recordsReference._records, _index, false) as DataRecordReference;
                    if (dataRecordReference != null)
                        _currentCell = _utils.GetCellReference(dataRecordReference, _resolvedRange._range._fieldReference, true);
                }

                // Enumeration stops at the first index that has no data record or cell, even if
                // later indices in the range would have one.
                return _currentCell != null;
            }
            #endregion // MoveNext

            #region Current
            public object Current
            {
                get
                {
                    // Null before the first MoveNext and after enumeration ends.
                    return _currentCell;
                }
            }
            #endregion // Current
            #endregion // Methods
        }
        #endregion // RangeEnumerator Class
    }
}
