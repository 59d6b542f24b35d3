/*
 * Exposes a data presenter field layout as a calculation reference. Per-field and per-summary
 * reference managers are created lazily through two caches, keyed by the field or summary
 * definition and searchable by element name. Two property trackers watch the layout's summaries
 * version and group-by version and call back into the Process methods. Those methods keep the
 * caches in step with the layout and rebuild the group-level summary references, one per summary
 * for each leading group-by field. Name lookup in FindItem tries fields, then summaries, then
 * child field layouts, and GetChildReferences registers and returns everything that is still live.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Text;
using Synetors.Calculations;
using Synetors.Calculations.Engine;
using Synetors.Windows.DataPresenter;
using System.Linq;

namespace Synetors.Windows.DataPresenter.Calculations
{
	/// <summary>
	/// Equality and hashing depend only on the wrapped field layout, so two instances over the same
	/// layout compare equal and hash alike.
	/// </summary>
	internal class FieldLayoutReference : DataPresenterRefBase
	{
		#region Private Members

		/// <summary>
		/// IsDisposedReference reports this reference as disposed whenever this is null.
		/// </summary>
		Synetors.Windows.DataPresenter.FieldLayout _fieldLayout;

		/// <summary>
		/// Builds a ReferenceManager for a field on its first GetItem and runs Initialize on it;
		/// the element-name selector lets GetItem(string) find a manager by name.
		/// </summary>
		internal readonly ItemCache<Synetors.Windows.DataPresenter.Field, ReferenceManager> _fieldReferences;

		/// <summary>
		/// Same pattern as the field cache, keyed by SummaryDefinition.
		/// </summary>
		internal readonly ItemCache<Synetors.Windows.DataPresenter.SummaryDefinition, ReferenceManager> _summaryReferences;

		readonly FieldLayoutReference _parentFieldLayoutReference;
		Synetors.Windows.Internal.PropertyValueTracker _summaryDefinitionsTracker;
		Synetors.Windows.Internal.PropertyValueTracker _groupByVersionTracker;
		/// <summary>
		/// Null means the value must be recomputed on the next read of AreAllFieldsDeferred.
		/// </summary>
		bool? _areAllFieldsDeferred;
		/// <summary>
		/// One entry per summary for each leading group-by field; null when there is no grouping or
		/// nothing was created.
		/// </summary>
		List<GroupLevelSummaryDefinitionReference> _groupLevelRelatedReferences;
		/// <summary>
		/// Nesting count; verification of group-level formulas is blocked while it is above zero.
		/// </summary>
		int _suspendVerifyGroupLevelSummaryFormulas_Counter;

		int verifiedColumnsVersion = -1;		
		/// <summary>
		/// Both start at -1, so the first verification does not take the early return unless a
		/// current version also equals -1.
		/// </summary>
		internal int _verifiedSummariesVersion = -1;
		int _verifiedGroupByHierarchyVersion = -1;

		#endregion //Private Members	
	
		#region Constructors

		internal FieldLayoutReference( DataPresenterReference rootRef, Synetors.Windows.DataPresenter.FieldLayout fieldLayout, FieldLayoutReference parentFieldLayoutReference )
			: base( rootRef, ReferenceManager.ResolveElementName( rootRef, fieldLayout, false ), fieldLayout )
		{
			_fieldLayout = fieldLayout;
			_parentFieldLayoutReference = parentFieldLayoutReference;

			_fieldReferences = new ItemCache<Synetors.Windows.DataPresenter.Field, ReferenceManager>( 
				_rootReference,
				field => new ReferenceManager( this, field ),
				rm => rm.Initialize(), 
				rm=> rm._elementName );

			_summaryReferences = new ItemCache<Synetors.Windows.DataPresenter.SummaryDefinition, ReferenceManager>(
				_rootReference,
				summary => new ReferenceManager( this, summary ),
				rm => rm.Initialize(),
				rm => rm._elementName );

			// Follows the nested SummaryDefinitions.SummariesVersion path, so adding or removing
			// summaries runs ProcessSummaryDefinitionsChanged.
			_summaryDefinitionsTracker =  new Synetors.Windows.Internal.PropertyValueTracker(
				fieldLayout, "SummaryDefinitions.SummariesVersion",
				ProcessSummaryDefinitionsChanged,
				true );

			// A change to the layout's GroupByVersion runs ProcessGroupByVersionChanged, which
			// rebuilds the group-level references.
			_groupByVersionTracker = new Synetors.Windows.Internal.PropertyValueTracker(
				fieldLayout, "GroupByVersion",
				ProcessGroupByVersionChanged,
				true );
		}
		#endregion //Constructors

		#region AreAllFieldsDeferred

		internal bool AreAllFieldsDeferred
		{
			get
			{
				if ( _areAllFieldsDeferred == null )
					_areAllFieldsDeferred = CalcAreAllFieldsDeferred();

				return _areAllFieldsDeferred.Value;
			}
		}

		/// <summary>
		/// Returns true only when at least one field has a formula, every such field's reference is
		/// recalc-deferred, and no summary has a formula. Example: two deferred formula fields and
		/// no summary formula give true; one non-deferred field returns false at once; no formulas
		/// anywhere gives false.
		/// </summary>
		private bool CalcAreAllFieldsDeferred()
		{
			var fields = _fieldLayout.Fields;
			int countFieldsWithFormulas = 0;
			for ( int i = 0, count = fields.Count; i < count; i++ )
			{
				var field = fields[ i ];
				if ( field.HasFormula )
				{
					// GetItem creates the field's reference manager if it does not exist yet.
					var fieldRef = _fieldReferences.GetItem( field );
					if ( !fieldRef.CalcReference.RecalcDeferred )
						return false;
					else
						countFieldsWithFormulas++;
				}
			}

			// Per above check, all fields with formulas recalc deferred at this point, so return
			// whether we have any field formulas and no summary formulas.
			foreach ( var summary in _fieldLayout.SummaryDefinitions )
			{
				if ( summary.HasFormula )
					return false;
			}

			// If there aren't any formulas, then we shouldn't force a deferral.
			//
			return countFieldsWithFormulas > 0;
		}

		/// <summary>
		/// Called when fields change or the summary set changes, so the next read recounts.
		/// </summary>
		internal void DirtyAreAllFieldsDeferred()
		{
			_areAllFieldsDeferred = null;
		}
		#endregion //AreAllFieldsDeferred

		#region FieldLayout
		internal Synetors.Windows.DataPresenter.FieldLayout FieldLayout
		{
			get { return _fieldLayout; }
		} 
		#endregion //FieldLayout	
    
		#region ParentFieldLayoutReference
		internal FieldLayoutReference ParentFieldLayoutReference
		{
			get { return _parentFieldLayoutReference; }
		} 
		#endregion //ParentFieldLayoutReference

		#region Methods

		#region Public

		#region SuspendVerifyGroupLevelSummaryFormulas / ResumeVerifyGroupLevelSummaryFormulas

		internal void SuspendVerifyGroupLevelSummaryFormulas()
		{
			_suspendVerifyGroupLevelSummaryFormulas_Counter++;
		}
		bool IsVerifyGroupLevelSummaryFormulasSuspended
		{
			get { return _suspendVerifyGroupLevelSummaryFormulas_Counter > 0; }
		}

		/// <summary>
		/// A resume without an outstanding suspend does nothing. Example: two suspends followed by
		/// two resumes take the counter 2→1→0, and only the second resume can verify, and only if
		/// verifyOnResume is true.
		/// </summary>
		internal void ResumeVerifyGroupLevelSummaryFormulas( bool verifyOnResume )
		{
			if ( IsVerifyGroupLevelSummaryFormulasSuspended )
			{
				_suspendVerifyGroupLevelSummaryFormulas_Counter--;

				if ( !IsVerifyGroupLevelSummaryFormulasSuspended && verifyOnResume )
					this.VerifyGroupLevelSummaryFormulas();
			}
		}

		#endregion //SuspendVerifyGroupLevelSummaryFormulas / ResumeVerifyGroupLevelSummaryFormulas		
    
		#region VerifyGroupLevelSummaryFormulas
		/// <summary>
		/// Rebuilds the group-level summary references after the group-by hierarchy or the
		/// summaries change. When the hierarchy is unchanged, an old reference is reused if its
		/// summary still exists and its formula text still matches. Otherwise the old reference's
		/// formula is removed, it is disposed and it is removed from the calculation manager.
		/// </summary>
		internal void VerifyGroupLevelSummaryFormulas()
		{
			int currentGroupByHierarchyVersion = _fieldLayout.GroupByVersion;
			var ss = _fieldLayout.SummaryDefinitionsIfAllocated;
			// A layout without an allocated summaries collection counts as version 0, and reading
			// it this way does not allocate one.
			int currentSummariesVersion = ss == null ? 0 : ss.SummariesVersion;

			if ( _verifiedGroupByHierarchyVersion == currentGroupByHierarchyVersion
				&& _verifiedSummariesVersion == currentSummariesVersion )
			{
				return;
			}

			// The check comes after the version comparison and before the versions are stored. A
			// suspended call therefore leaves them untouched, and a later call still sees the
			// change.
			if ( this.IsVerifyGroupLevelSummaryFormulasSuspended )
				return;

			// Compares the group-by hierarchy versions; old references can be kept only when the
			// hierarchy did not change.
			bool isSummariesVersionSame = _verifiedGroupByHierarchyVersion == currentGroupByHierarchyVersion;
			_verifiedGroupByHierarchyVersion = currentGroupByHierarchyVersion;
			_verifiedSummariesVersion = currentSummariesVersion;

			var mgr = this.CalcManager;
			// With no manager, or while root notifications are suspended, references are discarded
			// and created without touching the manager.
			bool isMgrNull = mgr == null || this.RootReference.CalcManagerNotificationsSuspended;

			List<GroupLevelSummaryDefinitionReference> oldSummaries = new List<GroupLevelSummaryDefinitionReference>( );

			if ( _groupLevelRelatedReferences != null )
			{
				// The field is cleared first and rebuilt below from the kept references plus new
				// ones.
				var tmp = _groupLevelRelatedReferences;
				_groupLevelRelatedReferences = null;

				foreach ( var item in tmp )
				{
					if ( item != null )
					{
						// A null formula on either side counts as an empty string. A reference is
						// kept only when both formula texts match.
						if ( isSummariesVersionSame &&
							_fieldLayout.SummaryDefinitions.Contains( item.Summary ) )
						{
							string f1 = item.Formula != null ? item.Formula.FormulaString : string.Empty;
							string f2 = _summaryReferences.GetItem( item.Summary, false )?._formula ?? string.Empty;

							if ( f1 == f2 )
							{
								// keep this reference
								oldSummaries.Add( item );
								continue;
							}
						}

						// Discarded references lose their registered formula, are marked disposed
						// and are removed from the manager.
						if ( item.Formula != null && !isMgrNull )
							RefUtils.RemoveFormulaHelper( item, item.Formula );

						item.InternalSetIsDisposed( true );
					}

					if ( !isMgrNull )
						mgr.RemoveReference( item );
				}
			}

			// Without group-by sort fields the list stays null, which drops all group-level
			// references.
			if ( _fieldLayout.HasGroupBySortFields )
			{
				_groupLevelRelatedReferences = new List<GroupLevelSummaryDefinitionReference>( );

				foreach ( var summary in _fieldLayout.SummaryDefinitions )
				{
					var sdr = GetSummaryDefinitionReference( summary, false ) as SummaryDefinitionReference;

					if ( sdr == null )
						continue;

					// Each newly created level is parented to the previous one. Example: for
					// group-by fields A then B and summary S, the first level is GroupLevel(this,
					// A) and the second is GroupLevel(level A, B), each holding a reference for S.
					DataPresenterRefBase parentRef = this;
					var sorted = _fieldLayout.SortedFields;

					// Group-by fields lead SortedFields, so the loop stops at the first field that
					// is not grouped by.
					for ( int i = 0; i < sorted.Count; i++ )
					{
						var field = sorted[ i ].Field;

						if ( !field.IsGroupBy )
							break;

						GroupLevelSummaryDefinitionReference foundItem = null;

						if ( isSummariesVersionSame && oldSummaries != null )
						{
							for ( int j = 0; j < oldSummaries.Count; j++ )
							{
								var item = oldSummaries[ j ];

								if ( item != null && item.Summary == summary && item.GroupByField == field )
								{
									// Nulling the slot ensures each old reference is reused at
									// most once.
									oldSummaries[ j ] = null;
									foundItem = item;
									break;
								}
							}
						}

						if ( foundItem == null )
						{
							GroupLevelReference newParentRef = new GroupLevelReference( parentRef,
								GetFieldReference( field, false ) as FieldReference );

							parentRef = newParentRef;

							foundItem = new GroupLevelSummaryDefinitionReference( newParentRef, sdr );
						}

						_groupLevelRelatedReferences.Add( foundItem );
					}
				}

				// Registers every reference in the list, reused or new, and then registers the
				// formula from the summary's CalculationSettings, which is null when there are no
				// settings.
				if ( !isMgrNull )
				{
					foreach ( var item in _groupLevelRelatedReferences )
					{
						var gSummaryRef = item as GroupLevelSummaryDefinitionReference;

						if ( gSummaryRef != null )
						{
							mgr.AddReference( gSummaryRef );
							var settings = gSummaryRef.Summary.CalculationSettings;
							string formula = settings?.Formula;
							gSummaryRef.EnsureFormulaRegistered( formula );
						}
					}
				}

				// An empty list goes back to null, so callers' null checks also cover the case
				// with no entries.
				if ( _groupLevelRelatedReferences.Count <= 0 )
					_groupLevelRelatedReferences = null;
			}
		}
		#endregion //VerifyGroupLevelSummaryFormulas

		#region GetFieldHelper
		/// <summary>
		/// First tries the collection's IndexOf by name. It then compares the name against each
		/// field's resolved element name through RefParser.AreStringsEqual and takes the first
		/// match, or returns null.
		/// </summary>
		internal Synetors.Windows.DataPresenter.Field GetFieldHelper( string name )
		{
			var fields = _fieldLayout.Fields;
			int index = fields.IndexOf( name );

			if ( index < 0 )
			{
				for ( int i = 0, count = fields.Count; i < count; i++ )
				{
					if ( RefParser.AreStringsEqual( ReferenceManager.ResolveElementName( fields[i], false ), name, true ) )
					{
						index = i;
						break;
					}
				}
			}

			if ( index < 0 )
				return null;

			return fields[ index ];
		}
		#endregion //GetFieldHelper

		#region GetFieldReference
		/// <summary>
		/// Creates the manager on demand. An error reference replaces null only when returnErrorRef
		/// is set.
		/// </summary>
		internal ICalculationReference GetFieldReference( Synetors.Windows.DataPresenter.Field field, bool returnErrorRef )
		{
			var fieldRM = _fieldReferences.GetItem( field );

			var fieldRef = fieldRM?.CalcReference as FieldReference;

			if ( fieldRef == null && returnErrorRef )
				return new CalculationReferenceError( field.Name,
					RefUtils.GetString( "LER_Calc_InvalidField", new object[] { this.ElementName, field.Name } ) );

			return fieldRef;
		}
		
		/// <summary>
		/// The cached element-name lookup comes first. Only on a miss is the field resolved by
		/// name, which may create its manager.
		/// </summary>
		internal ICalculationReference GetFieldReference( string name, bool returnErrorRef )
		{
			var rm = _fieldReferences.GetItem( name );
			ICalculationReference reference = rm != null ? rm.CalcReference : null;

			if ( reference != null )
				return reference;

			var field = GetFieldHelper( name );

			if ( field != null )
				return this.GetFieldReference( field, returnErrorRef );

			if ( returnErrorRef )
				return new CalculationReferenceError( name,
					RefUtils.GetString( "LER_Calc_FieldNotFound", new object[] { this.ElementName, name } ) );

			return null;
		} 
		#endregion //GetFieldReference

		#region GetSummaryDefinitionHelper
		/// <summary>
		/// Searches only an already allocated summaries collection and matches summaries by their
		/// resolved element name.
		/// </summary>
		internal Synetors.Windows.DataPresenter.SummaryDefinition GetSummaryDefinitionHelper(string name)
		{
			var summaries = _fieldLayout.SummaryDefinitionsIfAllocated;

			if (summaries != null)
				return summaries.FirstOrDefault(summary => RefParser.AreStringsEqual(ReferenceManager.ResolveElementName(this._rootReference, summary, false), name, true));

			return null;
		}
		#endregion //GetSummaryDefinitionHelper

		#region GetSummaryDefinitionReference & GetSummaryDefinitionReference

		/// <summary>
		/// The error reference produced here carries only a message and no element name.
		/// </summary>
		internal ICalculationReference GetSummaryDefinitionReference( string name, bool returnRefError )
		{
			var info = GetSummaryDefinitionHelper( name );
			ICalculationReference reference = info != null ? this.GetSummaryDefinitionReference( info, false ) : null;
			if ( reference == null && returnRefError )
				return new CalculationReferenceError( string.Format("Summary {0} not found.", name ) );

			return reference;
		}

		internal ICalculationReference GetSummaryDefinitionReference( Synetors.Windows.DataPresenter.SummaryDefinition summaryDefinition, bool returnRefError )
		{
			var rm = _summaryReferences.GetItem( summaryDefinition );
			var reference = rm?.CalcReference as SummaryDefinitionReference;

			if ( reference == null && returnRefError )
				return new CalculationReferenceError( summaryDefinition.Key,
					string.Format("Cannot create reference for summary with the key of '{0}'.", summaryDefinition.Key) );

			return reference;
		}

		/// <summary>
		/// Finds the group-by record that owns the result's record collection. At the top level
		/// there is no such record, the field is null, and the summary's own reference is returned.
		/// </summary>
		internal SummaryDefinitionReference GetSummaryDefinitionReference( Synetors.Windows.DataPresenter.SummaryResult summaryResult )
		{
			var group = RefUtils.GetParentRecord( summaryResult.ParentCollection.Records ) as Synetors.Windows.DataPresenter.GroupByRecord;
			var field = group != null ? group.GroupByField : null;
			return this.GetSummaryDefinitionReference(summaryResult.SummaryDefinition, field);
		}

		/// <summary>
		/// Verifies first so the group-level list is current. Returns the entry matching both
		/// summary and group-by field. With no group-by field it returns the summary's own
		/// reference, and with an unmatched group-by field it returns null.
		/// </summary>
		internal SummaryDefinitionReference GetSummaryDefinitionReference(Synetors.Windows.DataPresenter.SummaryDefinition summary, Synetors.Windows.DataPresenter.Field groupByField)
		{
			VerifyGroupLevelSummaryFormulas();

			if (_groupLevelRelatedReferences != null)
			{
				foreach (var groupLevelRef in _groupLevelRelatedReferences)
				{
					if (groupLevelRef.Summary == summary)
					{
						if (groupByField == groupLevelRef.GroupByField)
							return groupLevelRef;
					}
				}
			}

			// Without a group-by field, return the reference for the SummaryDefinition itself.
			//
			if (groupByField == null)
				return this.GetSummaryDefinitionReference(summary, false) as SummaryDefinitionReference;

			return null;
		}
		#endregion //GetSummaryDefinitionReference & GetSummaryDefinitionReference

		#region OnRecordRemoved
		/// <summary>
		/// Enumerating the cache yields the fields, and the call is forwarded to each field's
		/// reference.
		/// </summary>
		internal void OnRecordRemoved( DataRecordReference rcdRefRemoved )
		{
			foreach ( var field in _fieldReferences )
			{
				var fieldRef = GetFieldReference( field, false ) as FieldReference;
				if ( fieldRef != null )
					fieldRef.OnRecordRemoved( rcdRefRemoved );
			}
		} 
		#endregion //OnRecordRemoved

		#region ProcessFieldsChanged
		/// <summary>
		/// Both differences are copied with ToArray before the cache is changed, so the Except
		/// queries never run over a collection being modified.
		/// </summary>
		internal void ProcessFieldsChanged()
		{
			this.DirtyAreAllFieldsDeferred();

			var added = this._fieldLayout.Fields.Except(_fieldReferences).ToArray();
			var removed = this._fieldReferences.Except(_fieldLayout.Fields).ToArray();

			foreach (var item in removed)
			{
				var rm = _fieldReferences.GetItem(item, false);
				if (rm != null)
				{
					// Unregisters from the calculation manager before the cache entry is dropped.
					rm.UnregisterFromCalcManager();
					_fieldReferences.Remove(item);
				}
			}

			foreach (var item in added)
				_fieldReferences.GetItem(item);
		} 
		#endregion //ProcessFieldsChanged

		#region ProcessGroupByVersionChanged
		internal void ProcessGroupByVersionChanged()
		{
			// Changes that arrive while the root reference is not valid are ignored here. The
			// stored versions stay stale, so the next verification still rebuilds.
			if (_rootReference.IsValid)
				VerifyGroupLevelSummaryFormulas();
		}
		#endregion //ProcessGroupByVersionChanged

		#region ProcessSummaryDefinitionsChanged
		internal void ProcessSummaryDefinitionsChanged()
		{
			var added = this._fieldLayout.SummaryDefinitions.Except(_summaryReferences).ToArray();
			var removed = this._summaryReferences.Except(_fieldLayout.SummaryDefinitions).ToArray();

			foreach (var item in removed)
			{
				var reference = this._summaryReferences.GetItem(item, false);
				if (reference != null)
				{
					reference.UnregisterFromCalcManager();
					_summaryReferences.Remove(item);
				}
			}

			foreach (var item in added)
				_summaryReferences.GetItem(item);

			// The deferral flag is reset only when the summary set actually changed. Verification
			// still runs every time, with its own version check.
			if ( added.Length > 0 || removed.Length > 0 )
				this.DirtyAreAllFieldsDeferred();

			VerifyGroupLevelSummaryFormulas();
		} 
		#endregion //ProcessSummaryDefinitionsChanged

		#endregion //Public

		#endregion //Methods

		#region Base class overrides

		public override RefBase BaseParent
		{
			get
			{
				// The enclosing layout's reference for nested layouts, or the root reference for a
				// top-level one.
				return _parentFieldLayoutReference ?? (RefBase)_rootReference;
			}
		}

		#region FindItem( string name, RecordCollectionBase scope )
		/// <summary>
		/// Turns a result found on this layout into the matching nested field, summary or records
		/// reference for the given scope. Other results, including error references, pass through
		/// unchanged.
		/// </summary>
		internal ICalculationReference FindItem_Nested( string name, RecordCollectionBase scope )
		{
			var result = this.FindItem( name );

			if ( result is FieldReference )
				result = _rootReference._utils.GetNestedFieldReference( scope, (FieldReference)result );
			else if ( result is SummaryDefinitionReference )
				result = _rootReference._utils.GetNestedSummaryDefinitionReference( scope, (SummaryDefinitionReference)result );
			else if ( result is FieldLayoutReference )
				result = _rootReference._utils.GetNestedRecordsReference( scope, (FieldLayoutReference)result );

			return result;
		}
		#endregion //FindItem

		#region FindItem

		/// <summary>
		/// Lookup order is field by name, then summary, then a child field layout of that name, and
		/// finally an error reference from the field lookup. A found field that is chaptered
		/// resolves to the field layout reference of that name instead of the field.
		/// </summary>
		public override ICalculationReference FindItem( string name )
		{
			ICalculationReference baseReference = GetFieldReference( name, false );

			if (baseReference == null)
			{
				ICalculationReference baseReference2 = GetSummaryDefinitionReference(name, false);

				if (baseReference2 != null)
					return baseReference2;

				var summaryRef = _rootReference.GetFieldLayoutReference(_fieldLayout, name, false);

				if ( summaryRef is FieldLayoutReference )
					return summaryRef;

				baseReference = GetFieldReference(name, true);
			}

			if ( !( baseReference is FieldReference ) )
				return baseReference;

			var field = ( (FieldReference)baseReference ).Field;

			return _rootReference._utils.IsChaptered( field ) ?
				this._rootReference.GetFieldLayoutReference( this.FieldLayout, name, true ) :
				this.GetFieldReference( field, true );
		} 
		#endregion //FindItem

		#region FindSummaryItem
		public override ICalculationReference FindSummaryItem( string name )
		{
			return GetSummaryDefinitionReference(name, true);
		} 
		#endregion //FindSummaryItem

		#region FindItem( string name, string index )
		/// <summary>
		/// The index is ignored; lookup is by name only.
		/// </summary>
		public override ICalculationReference FindItem( string name, string index )
		{
			return FindItem( name );
		} 
		#endregion //FindItem( string name, string index )

		#region FindItem( string name, int index, bool isRelative )

		/// <summary>
		/// The index and relative flag are ignored; lookup is by name only.
		/// </summary>
		public override ICalculationReference FindItem( string name, int index, bool isRelative )
		{
			return FindItem( name );
		} 
		#endregion //FindItem( string name, int index, bool isRelative )

		#region FindAll
		/// <summary>
		/// Returns the same single result as FindItem.
		/// </summary>
		public override ICalculationReference FindAll( string name )
		{
			return FindItem( name );
		} 
		#endregion //FindAll

		#region IsDisposedReference
		public override bool IsDisposedReference
		{
			get
			{
				return _fieldLayout == null;
			}
		}
		#endregion //IsDisposedReference	

		#region GetChildReferences
		/// <summary>
		/// Each live field and summary reference is registered with the calculation manager before
		/// it is added. Group-level references come last, after verification, and the method
		/// returns null rather than an empty array when nothing was collected.
		/// </summary>
		public override ICalculationReference[] GetChildReferences( ChildReferenceType referenceType )
		{
			List<ICalculationReference> refs = new List<ICalculationReference>( );

			if ( !this.IsDisposedReference )
			{
				foreach ( var field in this.FieldLayout.Fields )
				{
					var fieldRef = this.GetFieldReference( field, false ) as FieldReference;
					if ( fieldRef != null && !fieldRef.IsDisposedReference )
					{
						fieldRef._referenceManager.RegisterWithCalcManager( false );
						refs.Add( fieldRef );
					}
				}

				var ss = this.FieldLayout.SummaryDefinitionsIfAllocated;

				if ( ss != null )
				{
					foreach ( var summary in ss )
					{
						var summaryRef = this.GetSummaryDefinitionReference( summary, false ) as SummaryDefinitionReference;
						if ( summaryRef != null && !summaryRef.IsDisposedReference )
						{
							summaryRef._referenceManager.RegisterWithCalcManager( false );
							refs.Add( summaryRef );
						}
					}
				}

				this.VerifyGroupLevelSummaryFormulas();

				if ( _groupLevelRelatedReferences != null )
					refs.AddRange( _groupLevelRelatedReferences.Where( r => !r.IsDisposedReference ) );
			}

			return refs.Count > 0 ? refs.ToArray( ) : null;
		}
		#endregion //GetChildReferences

		#region GetHashCode

		public override int GetHashCode()
		{
			return _fieldLayout.GetHashCode();
		}
		#endregion //GetHashCode	
	
		#region Equals
		/// <summary>
		/// Unanchored and nested field layout references decide equality themselves. Otherwise two
		/// references are equal when they wrap the same field layout.
		/// </summary>
		public override bool Equals( object obj )
		{
			if ( obj is RefUnAnchored || obj is NestedFieldLayoutReference )
				return obj.Equals( this );

			FieldLayoutReference r = obj as FieldLayoutReference;
			return r != null && _fieldLayout == r._fieldLayout;
		} 
		#endregion //Equals

		public override bool ShouldFormulaEditorIncludeIndex
		{
			get { return true; }
		}

		#endregion //Base class overrides
	}
}
