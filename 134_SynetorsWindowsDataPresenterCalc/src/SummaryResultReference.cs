using System;
using System.Linq;
using Synetors.Calculations.Engine;
using Synetors.Windows.DataPresenter;
using RefTuple = Synetors.Calculations.Engine.RefTuple;
using Synetors.Windows.DataPresenter.Calculations;

namespace Synetors.Windows.DataPresenter.Calculations
{
	internal class SummaryResultReference : DataPresenterFormulaTargetRefBase
	{
		private SummaryResult _summaryResult;
		private RecordCollectionReference _recordsReference;
		internal readonly SummaryDefinitionReference _summaryDefinitionReference;

		internal SummaryResultReference(RecordCollectionReference recordsReference, SummaryDefinitionReference summaryDefinitionReference, SummaryResult summaryResult)
			: base(recordsReference._rootReference, summaryDefinitionReference.ElementName, summaryDefinitionReference, summaryResult)
		{
			_summaryResult = summaryResult;
			_recordsReference = recordsReference;
			_summaryDefinitionReference = summaryDefinitionReference;
		}

		internal SummaryResult SummaryResult
		{
			get { return _summaryResult; }
		}

		internal override FieldLayout FieldLayoutContext
		{
			get { return _summaryDefinitionReference.FieldLayoutContext; }
		}


		internal override int ParserInstanceVersion { get { return _recordsReference.ParserInstanceVersion; } }
		public override bool IsDataReference { get { return true; } }

		public override RefBase BaseParent { get { return _recordsReference; } }


		#region FindItem
		public override ICalculationReference FindItem(string name)
		{
			return GetNestedFieldReferenceHelper(name);
		}
		public override ICalculationReference FindSummaryItem(string name)
		{
			return _recordsReference.GetSummaryResultReference(name, true);
		}
		#endregion //FindItem

		private ICalculationReference GetNestedFieldReferenceHelper(string name)
		{
			return _rootReference._utils.GetNestedFieldReference(_recordsReference.Records, name);
		}
		public override ICalculationReference FindItem(string name, string index)
		{
			ICalculationReference retVal = GetNestedFieldReferenceHelper(name);
			if (retVal is NestedFieldReference nfRef)
			{
				return nfRef.FindItem(name, index);
			}
			return retVal;
		}
		public override ICalculationReference FindItem(string name, int index, bool isRelative)
		{
			ICalculationReference retVal = GetNestedFieldReferenceHelper(name);
			if (retVal is NestedFieldReference nfRef)
			{
				return nfRef.FindItem(name, index, isRelative);
			}
			return retVal;
		}
		public override ICalculationReference FindAll(string name)
		{
			return FindItem(name);
		}
		public override bool IsDisposedReference
		{
			get
			{
				return _summaryDefinitionReference.IsDisposedReference ||
					_recordsReference.IsDisposedReference;
			}
		}

		/// <summary>
		/// A placeholder formula or a missing calculated value falls back to the live summary
		/// result.
		/// </summary>
		public override CalculationValue Value
		{
			get
			{
				// when a real formula is present its calculated value is returned;
				// otherwise the value comes directly from the SummaryResult
				if (ContainingFormulaRef._dummyFormula == false)
				{
					CalculationValue value = base.Value;

					if (value != null && HasFormula)
						return value;
				}

				return _summaryDefinitionReference._referenceManager.ToCalcValue(this.SummaryResult.Value);
			}
			set
			{
				// A placeholder formula never stores values, so writes are dropped.
				if (ContainingFormulaRef._dummyFormula == true)
					return;

				CalculationValue oldValue = base.Value;

				base.Value = value;

				// no point in synchronizing with RecordManagerReference if IsDisposedReference is true, 
				// since no change tracking will happen
				if (IsDisposedReference == false)
				{
					bool isFormulaError;
					object summaryValue = _summaryDefinitionReference._referenceManager.FromCalcValue(value, out isFormulaError);

					// Check if Formula is in error
					if (isFormulaError)
					{
						// We always store the error symbol a BaseDataErrorValueAsFormulaErrorValue,
						// unless a custom one was created from a previous error condition
						object valueToUse = this._formulaCalculatiorErrorStoreValue != null 
							? this._formulaCalculatiorErrorStoreValue
							: _summaryDefinitionReference._referenceManager.FormulaErrorValue;
						
						if (valueToUse != null)
							summaryValue = valueToUse;
					}

					this.SummaryResult.InternalSetNewValue(summaryValue);
				}
			}
		}

		public override ICalculationReference ResolveReference(ICalculationReference reference, ResolveReferenceType referenceType)
		{
			// Since we aren't pushing this through the formula infrastructure we must maintain the closest ancestor data layout context.
			// We'll consider the summary result definition with the generated results to maintain that context and not 
			// a nested field or record. Nested field/record are handled by the corresponding members in RecordCollectionReference.
			//
			if (!(reference is RefBase))
				return reference;

			var nestedFieldRef = this._recordsReference.ResolveReference(reference, referenceType);

			// Similar to RecordCollectionReference we need to reparent the nested references resolved against a referenced record. this is where we don't have a way 
			// to create a nestedfieldref that had a params that needed to be reparented according to its scope since we don't have an index with the 
			// summary result.
			//
			NestedFieldReference nfr = nestedFieldRef as NestedFieldReference;

			// A nested field whose scope parameter differs from its scope is rebuilt on that
			// parameter.
			if (nfr != null && null != nfr._scopeParameter && nfr._scopeParameter != nfr.Scope)
			{
				return new NestedFieldReference(nfr._scopeParameter, nfr._fieldRef, true);
			}

			return nestedFieldRef;
		}

		#region Base Class Member Overrides

		#region GetHashCode

		/// <summary>
		/// Identity follows the SummaryResult alone, which matches Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return _summaryResult.GetHashCode();
		}

		#endregion //GetHashCode

		#region Equals

		public override bool Equals(object obj)
		{
			// Unanchored references compare themselves, so the call is handed to them.
			if (obj is RefUnAnchored)
				return obj.Equals(this);

			SummaryResultReference objSummaryResultReference = obj as SummaryResultReference;
			if (objSummaryResultReference == null)
				return false;
			if (this._summaryResult != objSummaryResultReference._summaryResult)
				return false;
			return true;
		}

		#endregion //Equals

		#endregion //Base Class Member Overrides
	}
}
