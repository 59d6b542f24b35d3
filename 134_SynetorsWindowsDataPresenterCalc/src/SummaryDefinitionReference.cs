/*
 * Calculation reference for a summary definition, parented to the field layout reference held by
 * its reference manager. Item and summary lookups are delegated to that field layout reference. A
 * root summary is one that is not group-level and whose layout has no parent. It is not
 * enumerable, and its Value and ResolveReference go through the summary result reference of the
 * root records. Any other summary enumerates its results with RefSummaryResultCollection, one per
 * record collection. Two references are equal when they hold the same summary definition.
 */
using Synetors.Calculations.Engine;
using Synetors.Windows.DataPresenter;
using RefTuple = Synetors.Calculations.Engine.RefTuple;
using System;
using Synetors.Windows.DataPresenter.Calculations;

namespace Synetors.Windows.DataPresenter.Calculations
{
	internal class SummaryDefinitionReference : DataPresenterFormulaRefBase
	{
		#region Private Members

		internal readonly SummaryDefinition _summary;
		internal readonly ReferenceManager _referenceManager;

		internal readonly FieldLayoutReference _fieldLayoutReference;

		#endregion //Private Members

		#region Constructor
		/// <summary>
		/// The base receives the root reference reached through the manager's field layout
		/// reference, along with the summary as its context object.
		/// </summary>
		internal SummaryDefinitionReference(
			ReferenceManager referenceManager,
			string elementName,
			SummaryDefinition summary
			)
			: base(referenceManager._fieldLayoutReference._rootReference, elementName, summary)
		{
			_referenceManager = referenceManager;
			_fieldLayoutReference = referenceManager._fieldLayoutReference;
			_summary = summary;
		}
		#endregion //Constructor



		#region Properties
		#region Public Properties
		#region Summary
		internal SummaryDefinition Summary
		{
			get
			{
				return _summary;
			}
		}
		#endregion //Summary
		#endregion //Public Properties


		#region Private Properties
		#region FieldLayoutReference
		private FieldLayoutReference FieldLayoutReference
		{
			get
			{
				return _fieldLayoutReference;
			}
		}
		#endregion //FieldLayoutReference
		#endregion //Private Properties


		#endregion //Properties


		#region Overrides

		#region BaseParent

		public override RefBase BaseParent
		{
			get
			{
				return this.FieldLayoutReference;
			}
		} 
		#endregion //BaseParent

		#region FieldLayoutContext

		internal override FieldLayout FieldLayoutContext 
		{
			get { return this._fieldLayoutReference.FieldLayoutContext; }
		}

		#endregion //FieldLayoutContext

		#region FindItem
		/// <summary>
		/// Names resolve in the field layout's scope, not against summary results.
		/// </summary>
		public override Synetors.Calculations.Engine.ICalculationReference FindItem(string name)
		{
			return this._fieldLayoutReference.FindItem(name);
		}
		public override Synetors.Calculations.Engine.ICalculationReference FindSummaryItem(string name)
		{
			return this._fieldLayoutReference.FindSummaryItem(name);
		}

		public override ICalculationReference FindItem(string name, string index)
		{
			return this._fieldLayoutReference.FindItem(name, index);
		}

		public override ICalculationReference FindItem(string name, int index, bool isRelative)
		{
			return this._fieldLayoutReference.FindItem(name, index, isRelative);
		}

		/// <summary>
		/// FindAll gives the same single result as FindItem(name).
		/// </summary>
		public override ICalculationReference FindAll(string name)
		{
			return this.FindItem(name);
		}
		#endregion //FindItem

		#region ScopedReferences

		public override ICalculationReferenceCollection ScopedReferences(RefParser scopeRP)
		{
			// This reference is passed both as the reference being enumerated and as the summary
			// definition. CreateRecordIterator uses it to take the summary's field layout.
			return new RefSummaryResultCollection(this,this, scopeRP);
		}
		#endregion //ScopedReferences

		#region IsDisposedReference

		public override bool IsDisposedReference
		{
			// Counts as disposed when no summary is held or the summary is no longer valid.
			get { return null == this._summary || false == _rootReference._utils.IsStillValid(_summary); }
		} 
		#endregion //IsDisposedReference

		#region References

		public override ICalculationReferenceCollection References
		{
			// Enumerates using this reference's own parsed reference as the scope.
			get { return ScopedReferences(ParsedReference); }
		} 
		#endregion //References

		#region IsRootSummary

		private bool IsRootSummary
		{
			get
			{
				// Exclude the nested summary.
				return false == this is GroupLevelSummaryDefinitionReference && null == this.FieldLayoutContext.ParentFieldLayout;
			}
		}

		#endregion //IsRootSummary

		#region IsEnumerable

		public override bool IsEnumerable
		{
			get
			{
				return !this.IsRootSummary;
			}
		}

		#endregion //IsEnumerable

		#region Value

		public override CalculationValue Value
		{
			get
			{
				if (this.IsRootSummary)
				{
					// When no result reference is returned for the root records, the value is
					// null.
					SummaryResultReference recInst = (SummaryResultReference)_rootReference._utils.GetRecordCollectionReference(_rootReference.RootRecords, true).GetSummaryResultReference(this, false);

					if (null != recInst)
						return recInst.Value;

					return null;
				}
				else
					return base.Value;
			}
			set
			{
				if (this.IsRootSummary)
				{
					SummaryResultReference recInst = (SummaryResultReference)_rootReference._utils.GetRecordCollectionReference(_rootReference.RootRecords, true).GetSummaryResultReference(this, false);

					// With no result reference, the assignment is dropped.
					if (null != recInst)
						recInst.Value = value;
				}
				else
					base.Value = value;
			}
		}

		#endregion //Value

		#region ResolveReference

		public override ICalculationReference ResolveReference(ICalculationReference reference, ResolveReferenceType referenceType)
		{			
			if (this.IsRootSummary)
			{
				// A root summary resolves through its root-records summary result, which keeps the
				// records' context for nested references.
				SummaryResultReference recInst = (SummaryResultReference)_rootReference._utils.GetRecordCollectionReference(_rootReference.RootRecords, true).GetSummaryResultReference(this, false);
				if (null != recInst)
				{
					return recInst.ResolveReference(reference, referenceType);
				}
			}

			// Non-root summaries, or a root summary with no result, use the base resolution.
			return base.ResolveReference(reference, referenceType);
		}

		#endregion //ResolveReference

		#region Base Class Member Overrides

		#region GetHashCode

		public override int GetHashCode()
		{
			// Hashes the summary, matching Equals, which compares the summary alone.
			return _summary.GetHashCode();
		}

		#endregion //GetHashCode

		#region Equals

		public override bool Equals(object obj)
		{
			// we need to test for an unanchored reference first
			if (obj is RefUnAnchored || obj is NestedSummaryDefinitionReference || obj is GroupLevelSummaryDefinitionReference)
				return obj.Equals(this);

			SummaryDefinitionReference objSummaryDefinitionReference = obj as SummaryDefinitionReference;
			if (objSummaryDefinitionReference == null)
				return false;
			// Different summary definitions mean unequal references, even when both are
			// SummaryDefinitionReference objects.
			if (this._summary != objSummaryDefinitionReference._summary)
				return false;
			return true;
		}

		#endregion //Equals

		#endregion //Base Class Member Overrides

		#endregion //Overrides

	}
}
