using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.DataSources;
using Synetors.Windows.Internal;
using Synetors.Windows.Helpers;
using System.Xml;
using Synetors.Windows.DataPresenter.Calculations;
using Synetors.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;

namespace Synetors.Windows.DataPresenter
{
	/// <summary>
	/// Object that represents a DataItem object in the DataPresenter.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <see cref="DataRecord"/> object encapsulates a data item that is to be displayed as a record in the <see cref="DataPresenterBase"/>. The data item that is wrapped in a <see cref="DataRecord" /> object can be of any type.
	/// </para>
	/// <para class="note"><b>Note:</b> When the data source is a dataset, the <see cref="DataItem"/> property of the <see cref="DataRecord"/> will be a <see cref="DataRowView"/>.</para>
	/// </remarks>
	/// <seealso cref="DataPresenterBase"/>
	/// <seealso cref="Cell"/>
	/// <seealso cref="Field"/>
	/// <seealso cref="FieldLayout"/>
	/// <seealso cref="Record"/>
	/// <seealso cref="UnboundCell"/>
	public class DataRecord : Record, System.Windows.IWeakEventListener
	{
		#region Private Members

		private static MethodInfo	_OnErrorsChangedMethod;
		private Delegate			_errorsChangedDelegate;
		private FieldLayout.LayoutPropertyDescriptorProvider _propertyDescriptorProvider;

		private ExpandableFieldRecordCollection	_expandableFieldRecords;
		private CellCollection					_cells;

		// object representing the data item that is wrapped by this DataRecord
		private object _dataItem;

		// Cached comparison object of the data item.
		private object _dataItemForComparison;

		// version of the underlying data the data item was retrieved for
		private int _underlyingDataVersion;

		// Cached index of the data item in the unsorted data record collection.
		private int _dataItemIndex;

		// "special" DataRecords do not represent data items. Rather, they are special records used
		// for functionality such as adding a new record.
		private bool _isAddRecord;

		// records whether data has been changed for this record.
		private bool _isDataChanged;

		// Indicates that the data was changed other than through a cell edit.
		private bool _isDataChangedNotThruCellEdit;

		// This flag is only reset when the changes have been committed.
		private bool _isDataChangedSinceLastCommitAttempt;

		private bool _isDeleted;

		private bool _beginEditCalled;

		internal RecordManager.SameFieldRecordsSortComparer.CellInfo _cachedSortCellInfo;

		private bool _isInUpdate;

		private bool _isHookedToDataItemPropertyChangedEvent;

		private bool? _areAllUnboundFormulaCellsSet = null;

		private Field _ignoreChangeNotificationsForField;

		private RecordManager.SortGroupVersionTracker _sortGroupVersionTracker = null;

		private ExpandableFieldRecord.ChildDataTrackingInfo[] _trackingInfos;

		private bool _isDynamicDataPending;

		#endregion // Private Members

		#region Create

		/// <summary>
		/// Returns a cached record for a list object that was seen before, reused rather than
		/// recreated. Otherwise it resolves the field layout and provider and builds a new record.
		/// Returns null when there is no presenter, data source, provider or layout;
		/// newRecordCreated is true only when a new record was built.
		/// </summary>
		internal static DataRecord Create( RecordCollectionBase parentCollection, 
			object listObject, bool isAddRecord, int listIndex, 
			out bool newRecordCreated )
		{
			RecordManager rm = parentCollection.ParentRecordManager;
			newRecordCreated = false;
			IEnumerable dataSource = rm.DataSource;
			DataPresenterBase dp = parentCollection.DataPresenter;
			if ( null == dp || null == dataSource )
				return null;

			dp.VerifyAccess( );

			if ( null != listObject )
			{
				DataRecord cachedRecord = rm.GetPreviouslyCachedDataRecord( listObject );
				if ( null != cachedRecord )
				{
					// Records under a group-by record may have moved to another group collection,
					// so the parent collection is reset.
					if ( parentCollection.ParentRecord is GroupByRecord )
						cachedRecord.InitializeParentCollection( parentCollection );

					// The cached record may be matched by a comparison object while holding a
					// different instance, so the instance is swapped in.
					if ( ! rm.DataItemComparer.Equals( listObject, cachedRecord._dataItem ) )
						cachedRecord.SetDataItemHelper( listObject );

					if ( cachedRecord.IsDeleted )
						cachedRecord.UnDelete( );

					cachedRecord.FieldLayout.OnDataRecordLoaded( );

					return cachedRecord;
				}
			}

			// find the correct field layout
			FieldLayout fieldLayout = null;
			FieldLayoutCollection flc = dp.FieldLayouts;

			// Wrap enumerable items of the root level so they are not treated as lists.
			bool wrapInEnumerableObjectWrapper = false;
			// Only root level items are wrapped; strings and XML nodes are enumerable but are kept
			// as values.
			if ( ! isAddRecord && null == parentCollection.ParentDataRecord 
				&& listObject is IEnumerable && ! ( listObject is string ) && ! ( listObject is XmlNode ) )
				wrapInEnumerableObjectWrapper = true;

			if ( wrapInEnumerableObjectWrapper )
				listObject = new Synetors.Windows.Helpers.EnumerableObjectWrapper( listObject as IEnumerable );

			// For an add record without an item, use the first existing item to get the properties.
			object itemForProvider = listObject;
			// Without a data item, an add record borrows the first existing item so the provider
			// can find the properties, unless the source exposes them without items.
			if ( null == itemForProvider && isAddRecord && null != rm 
				&& ! rm.CanGetPropertiesFromDataSourceWithoutItems && rm.Unsorted.Count > 0 )
				itemForProvider = rm.Unsorted[0].DataItem;

			Synetors.Windows.Internal.PropertyDescriptorProvider itemProvider = 
				flc.GetPropertyDescriptorProvider( itemForProvider, dataSource );
			if ( null == itemProvider )
				return null;

			if( 0 == flc.Count )
			{
				fieldLayout = flc.GetDefaultLayoutForItem( listObject, dataSource, 
					parentCollection, itemProvider );

				// If there are no field layouts in the collection then use the parent
				// collection's field layout.
				// 
				if ( null == fieldLayout && isAddRecord )
					fieldLayout = parentCollection.FieldLayout;
			}

			// Raise the AssigningFieldLayoutToItem event and give the app a chance to set the
			// FieldLayout.
			// 
			AssigningFieldLayoutToItemEventArgs assigningFieldLayoutArgs = 
				new AssigningFieldLayoutToItemEventArgs( listObject, dataSource, fieldLayout, 
					isAddRecord, dp, parentCollection, itemProvider, listIndex );
			dp.RaiseAssigningFieldLayoutToItem( assigningFieldLayoutArgs );
			fieldLayout = assigningFieldLayoutArgs.FieldLayout;
			// A handler of AssigningFieldLayoutToItem may clear the layout, in which case no
			// record is created.
			if ( null == fieldLayout )
				return null;

			// If the fields of the field layout haven't been initialized, then initialize them.
			// 
			if ( ! fieldLayout.AreFieldsInitialized )
				fieldLayout.InitializeFields( listObject, dataSource, parentCollection, itemProvider );

			FieldLayout.LayoutPropertyDescriptorProvider provider = fieldLayout.GetProvider( itemProvider );

			// Fall back on the provider of the first data record in the parent collection for 
			// an add record.
			// 
			if ( null == provider && isAddRecord && parentCollection.SparseArray.Count > 0 )
			{
				DataRecord firstRecord = parentCollection.SparseArray.GetItem( 0, true ) as DataRecord;
				if ( null != firstRecord )
					provider = firstRecord._propertyDescriptorProvider;
			}

			if ( null == provider )
				return null;

			// Verify that an explicitly assigned layout is compatible with the item.
			// 
			if ( assigningFieldLayoutArgs.IsFieldLayoutExplicitlySet 
				&& ! fieldLayout.IsProviderCached( itemProvider ) 
				&& ! assigningFieldLayoutArgs.FieldLayout.IsListObjectCompatible( 
				listObject, dataSource, true, itemProvider, null ) )
				throw new ArgumentException( DataPresenterBase.GetString( "LE_ArgumentException_27" ), "FieldLayout" );

			fieldLayout.OnDataRecordLoaded( );

			// Merge the properties of xml nodes into the provider.
			// 
			XmlNodePropertyDescriptorProvider xmlNodeProvider = provider.Provider as XmlNodePropertyDescriptorProvider;
			if ( null != xmlNodeProvider )
			{
				XmlNode node = listObject as XmlNode;
				if ( null != node )
					xmlNodeProvider.MergePropertiesFromNode( node );
			}

			RecordManager.SortGroupVersionTracker sortGroupVersionTracker = 
				rm.TrackSortGroupVersionNumberChanges( fieldLayout );

			// Create new DataRecord that will wrap the data item
			//
			DataRecord record = new DataRecord( fieldLayout, provider, parentCollection, 
				listObject, isAddRecord, sortGroupVersionTracker );

			IDynamicDataItem dynamicDataItem = listObject as IDynamicDataItem;
			if ( null != dynamicDataItem )
			{
				// A dynamic item whose data has not arrived yet is flagged pending until its first
				// property change notification.
				record._isDynamicDataPending = ! dynamicDataItem.IsDataAvailable;
				record.RaisePropertyChangedEventInternal( "IsDynamicDataPending" );
			}

			newRecordCreated = true;

			if ( isAddRecord )
				dp.RaiseInitializeTemplateAddRecord( record );

			// Send out the notifications when the record has been constructed and fully initialized.
			// 
			if ( null != rm )
				rm.OnDataRecordCreated( record );

			return record;
		}

		#endregion // Create

		#region CreateTemplateDataRecord

		internal static void CreateTemplateDataRecord( FieldLayout fieldLayout, out DataRecord createdTemplateRecord )
		{
			RecordCollectionBase templateRecordsCollection = fieldLayout.DataPresenter.FieldLayouts.TemplateDataRecords;
			createdTemplateRecord = new TemplateDataRecord( fieldLayout, templateRecordsCollection );
			createdTemplateRecord._cachedFilterState = Record.FilterState.NeverFilter;
			templateRecordsCollection.AddRecord( createdTemplateRecord );
		}

		#endregion // CreateTemplateDataRecord

		#region Constructor

		/// <summary>
		/// Takes the data version at construction, so the DataItem getter refetches once the
		/// underlying data changes.
		/// </summary>
		private DataRecord( FieldLayout layout, 
			FieldLayout.LayoutPropertyDescriptorProvider provider,
			RecordCollectionBase parentCollection, object listObject, 
			bool isAddRecord, RecordManager.SortGroupVersionTracker sortGroupVersionTracker )
			: base( layout, parentCollection )
		{
			this._underlyingDataVersion = this.ParentCollection.ParentRecordManager.UnderlyingDataVersion;

			this._propertyDescriptorProvider = provider;
			this._isAddRecord = isAddRecord;

			this._sortGroupVersionTracker = sortGroupVersionTracker;

			// Use method that doesn't raise any property notifications
			this.SetDataItemHelper(listObject);
		}

		internal DataRecord( FieldLayout layout, RecordCollectionBase parentCollection, FieldLayout.LayoutPropertyDescriptorProvider provider = null )
			: this( layout, provider, parentCollection, null, false, null )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override bool CanDelete
		{
			get
			{
				// an add record can only be deleted once it has a data item
				if ( this.IsAddRecord )
					return this._dataItem != null;

				// get the fieldLayout and record manager
				FieldLayout fieldLayout = this.FieldLayout;

				if ( fieldLayout == null )
					return false;

				RecordManager recordManager = null;

				if ( this.ParentCollection != null )
					recordManager = this.ParentCollection.ParentRecordManager;

				if ( recordManager == null )
					return false;

				// both the field layout and the parent's data source must permit the deletion of records
				return fieldLayout.AllowDeleteResolved && recordManager.DataSourceAllowsDelete;
			}
		}

		internal override RecordCollectionBase ChildRecordsIfNeeded
		{
			get
			{
				return this.GetChildRcdCollection( false );
			}
		}

		internal override RecordCollectionBase ChildRecordsInternal
		{
			get
			{
				return this.ChildRecords;
			}
		}

		internal override void CloneAssociatedRecordSettings( Record associatedRecord, IExportOptions options )
		{
			base.CloneAssociatedRecordSettings( associatedRecord, options );

			DataRecord associatedDr = associatedRecord as DataRecord;
			this.CloneAssociatedCellSettings( associatedDr );
		}

		internal override RecordPresenter CreateRecordPresenter( )
		{
			return new DataRecordPresenter( );
		}

		internal override void EnsureFiltersEvaluated( )
		{
			if ( Record.FilterState.NeverFilter != this._cachedFilterState )
			{
				RecordCollectionBase parentCollection = this.ParentCollection;
				if ( null != parentCollection )
				{
					ViewableRecordCollection viewableRecords = parentCollection.ViewableRecords;
					if ( null != viewableRecords && ! viewableRecords.IsBetweenTimeSlices )
					{
						if ( viewableRecords.EnsureFiltersEvaluated( ) )
						{
							// Bit 0x1 of the cached filter state marks a pending evaluation;
							// filters are reapplied only then, and only after the viewable
							// collection reports that it evaluated its filters.
							if ( 0 != ( 0x1 & (int)this._cachedFilterState ) )
								this.ApplyFiltersHelper( );
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the associated <see cref="Record"/> for this <see cref="DataRecord"/>.
		/// </summary>
		public override Record GetAssociatedRecord( )
		{
			return this.ParentCollection.ParentRecordManager.GetAssociatedRecordInternal( this );
		}

		/// <summary>
		/// Whether the record has child records underneath it.
		/// </summary>
		public override bool HasChildren
		{
			get
			{
				// The only children a data record can have are expandable field records.
				bool hasExpandableFieldRecords = this.HasExpandableFieldRecords;
				// A field that is not expandable by default always counts as a child; an
				// expandable one counts only when it actually has children.
				if ( false == hasExpandableFieldRecords )
					return false;

				ExpandableFieldRecordCollection efrs = ChildRecordsIfNeeded as ExpandableFieldRecordCollection;
				if ( null == efrs )
					return false;

				for ( int i = 0; i < efrs.Count; i++ )
				{
					ExpandableFieldRecord efr = efrs[i];
					if ( false == efr.Field.IsExpandableByDefault || efr.HasChildrenInternal )
						return true;
				}

				return false;
			}
		}

		internal override bool HasChildrenInternal
		{
			get
			{
				return this.HasExpandableFieldRecords;
			}
		}

		internal override bool HasChildData
		{
			get
			{
				// A collapsed record reports child data from its expandable fields alone, without
				// creating child collections.
				if ( ! this.IsExpanded )
					return this.HasExpandableFieldRecords;

				return base.HasChildData;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the <see cref="Record"/> represents data.
		/// </summary>
		/// <remarks>
		/// <para class="body">An add record template that has no data item yet returns false.</para>
		/// </remarks>
		public override bool IsDataRecord 
		{ 
			get 
			{
				return ! this.IsAddRecordTemplate;
			}
		}

		internal override bool IsIndexValid
		{
			get
			{
				// The index of the add record template is always considered valid.
				// 
				if ( this.IsAddRecordTemplate )
					return true;

				return base.IsIndexValid;
			}
		}

		internal override bool IsOnTopWhenFixed
		{
			get
			{
				if ( this.IsAddRecord )
					return this.ParentCollection.ViewableRecords.IsAddRecordOnTop;

				return base.IsOnTopWhenFixed;
			}
		}

		/// <summary>
		/// Indicates whether this record can be selected by the user.
		/// </summary>
		protected internal override bool IsSelectable
		{
			get { return this.IsAddRecordTemplate ? false : base.IsSelectable; }
		}

		/// <summary>
		/// Returns boolean indicating whether record is a "special" record.
		/// </summary>
		/// <remarks>
		/// <para class="body">A data record is a special record when it is an add record.</para>
		/// </remarks>
		/// <seealso cref="IsDataRecord"/>
		/// <seealso cref="RecordType"/>
		public override bool IsSpecialRecord
		{
			get
			{
				return this._isAddRecord;
			}
		}

		internal override bool IsStillValid 
		{
			get 
			{
				// Data records representing deleted items are not valid.
				// 
				if ( this._isDeleted )
					return false;

				return base.IsStillValid;
			}
		}

		internal override void OnAssociatedRecordPresenterChanged()
		{
			this.HookNotifyDataErrorInfoConditionally( );
		}

		/// <summary>
		/// Gets the <see cref="RecordType"/> of this record.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override RecordType RecordType 
		{ 
			get { return RecordType.DataRecord; } 
		}

		internal override bool ShouldCollapseCell( FieldItem fieldItem )
		{
			Field field = fieldItem as Field;
			if ( null == field || ! fieldItem.IsValid )
				return false;

			// Don't do this for add-record.
			// 
			if ( this.IsAddRecord )
				return false;

			FieldLayout fl = fieldItem.Owner;
			if ( null == fl || ! fl.IsEmptyCellCollapsingSupportedByView )
				return false;

			if ( ! this.ShouldCollapseEmptyCellsResolved )
				return false;

			if ( ! field.CollapseWhenEmptyResolved )
				return false;

			bool collapse = false;

			object cv = this.GetCellValue( field, CellValueType.EditAsType );

			// Null, DBNull, zero, NaN and text that is only white space count as empty. Nullable
			// wrapper types are left uncollapsed.
			if ( null == cv || cv is DBNull )
			{
				collapse = true;
			}
			else
			{
				Type cvType = cv.GetType();
				Type cvUnderlyingType = Nullable.GetUnderlyingType(cvType) ?? cvType;

				if (cvType == cvUnderlyingType)
				{
					if ( cvUnderlyingType == typeof( double ) || cvUnderlyingType == typeof( float ) )
					{
						double doubleVal = (double)Synetors.CoreUtilities.ConvertDataValue(cv, typeof(double), null, null);
						collapse = 0.0 == doubleVal || double.IsNaN(doubleVal);
					}
					else if (Utilities.IsNumericType(cvUnderlyingType))
					{
						// Every numeric type is compared as a decimal, so a value of 0 of any
						// integer type counts as empty.
						collapse = Object.Equals(decimal.Zero, Synetors.CoreUtilities.ConvertDataValue(cv, typeof(decimal), null, null));
					}
					else
					{
						string cvStr = cv as string;
						if (null == cvStr)
							cvStr = cv.ToString();

						if (null != cvStr)
							collapse = 0 == cvStr.Trim().Length;
					}
				}
			}

			return collapse;
		}

		/// <summary>
		/// Indicates whether empty cells should be collapsed if conditions are met.
		/// </summary>
		/// <remarks>
		/// <para class="body">This is the resolved value of the <see cref="Record.ShouldCollapseEmptyCells"/> property. When that is not set, the view's default is used.</para>
		/// </remarks>
		public override bool ShouldCollapseEmptyCellsResolved
		{
			get
			{
				// If the data record belongs to a field layout that doesn't support empty cell collapsing, then
				// just return false right away.
				// 
				FieldLayout fl = this.FieldLayout;
				if ( null == fl )
					return false;

				if ( ! fl.IsEmptyCellCollapsingSupportedByView )
					return false;

				if ( this.IsSpecialRecord )
					return false;

				bool shouldCollapse = false;
				if ( this.ShouldCollapseEmptyCells.HasValue )
					shouldCollapse = this.ShouldCollapseEmptyCells.Value;
				else if ( null != fl.DataPresenter )
				{
					// fall back on the view's default
					ViewBase view = fl.DataPresenter.CurrentViewInternal;
					if ( null != view )
						shouldCollapse = view.DefaultShouldCollapseEmptyCells;
				}

				return shouldCollapse;
			}
		}

		internal override void SortChildren( )
		{
		}

		internal override bool ToggleContainingCardCollapsedState( bool addToUndo )
		{
			DataPresenterBase dp = this.DataPresenter;
			if ( null == dp )
				return false;

			// With no explicit state, the toggle takes the opposite of the view default; without a
			// view the state is cleared.
			if ( this.IsContainingCardCollapsed.HasValue )
				this.IsContainingCardCollapsed = ! this.IsContainingCardCollapsed.Value;
			else if ( null != this.FieldLayout && null != this.FieldLayout.DataPresenter && null != this.FieldLayout.DataPresenter.CurrentViewInternal )
				this.IsContainingCardCollapsed = ! this.FieldLayout.DataPresenter.CurrentViewInternal.DefaultShouldCollapseCards;
			else
				this.IsContainingCardCollapsed = null;

			return true;
		}

		internal override bool ToggleContainingCardEmptyCellsCollapsedState( bool addToUndo )
		{
			DataPresenterBase dp = this.DataPresenter;
			if ( null == dp )
				return false;

			// An explicit value is cleared back to the default rather than inverted.
			if ( this.ShouldCollapseEmptyCells.HasValue )
				this.ShouldCollapseEmptyCells = null;
			else if ( null != this.FieldLayout && null != this.FieldLayout.DataPresenter && null != this.FieldLayout.DataPresenter.CurrentViewInternal )
				this.ShouldCollapseEmptyCells = ! this.FieldLayout.DataPresenter.CurrentViewInternal.DefaultShouldCollapseEmptyCells;
			else
				this.ShouldCollapseEmptyCells = null;

			return true;
		}

		/// <summary>
		/// Returns text value of record for diagnostics.
		/// </summary>
		/// <returns>The data item index and, if a primary field is defined, its value.</returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("DataRecord- ");
			sb.Append(this.DataItemIndex.ToString());

			// If the record is deleted, then don't attempt to get its value.
			// 
			if ( this._isDeleted )
			{
				sb.Append( " --- Deleted --- " );
			}			
			else
			{
				Field field = null;
				FieldLayout fieldLayout = this.FieldLayout;
				if ( fieldLayout != null )
					field = fieldLayout.PrimaryField;

				if ( field != null )
				{
					sb.Append( " " );
					sb.Append( field.Name );
					sb.Append( ": " );

					object value = GetCellValue( field, true );
					if ( value == null )
						sb.Append("[null]");
					else
						sb.Append(value.ToString());
				}
			}

			return sb.ToString();
		}

		internal override ViewableRecordCollection ViewableChildRecordsIfNeeded
		{
			get
			{
				// Only when no child collection exists is the field count checked, which avoids
				// creating the collection for layouts without expandable fields.
				if ( null == this._expandableFieldRecords )
				{
					FieldCollection fields = this.FieldLayout.Fields;
					int expandableFieldsCount = fields.ExpandableFieldsCount;
					if ( expandableFieldsCount < 1 )
						return null;
				}

				return this.ViewableChildRecords;
			}
		}

		#endregion // Base Class Overrides

		#region Properties

		#region Public Properties

		#region Cells
		/// <summary>
		/// Returns the collection of <see cref="Cell"/> objects that represent the individual cells within the data record.
		/// </summary>
		/// <seealso cref="Cell"/>
		/// <seealso cref="Field"/>
		/// <seealso cref="UnboundCell"/>
		public CellCollection Cells
		{
			get
			{
				if ( null == this._cells )
					this._cells = this.CreateCellCollection( );

				return this._cells;
			}
		} 
		#endregion 

		#region ChildRecords
		/// <summary>
		/// Returns the collection of <see cref="ExpandableFieldRecord"/> objects underneath this record.
		/// </summary>
		/// <seealso cref="DataRecord.HasChildren"/>
		/// <seealso cref="DataRecord.HasExpandableFieldRecords"/>
		/// <seealso cref="Record.ParentRecord"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ExpandableFieldRecordCollection ChildRecords
		{
			get
			{
				return GetChildRcdCollection( true );
			}
		}

		#endregion // ChildRecords

		#region DataItem

		/// <summary>
		/// The data item represented by this data record.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object DataItem
		{
			get
			{
				// The item is refetched when none is cached or when the underlying data version
				// moved on since it was fetched, for example after RefreshDataItem decremented the
				// cached version.
				if ( this._dataItem == null 
					|| this._underlyingDataVersion != this.ParentCollection.ParentRecordManager.UnderlyingDataVersion )
				{
					// Data items of add records and deleted records are not refetched from the list.
					// 
					if ( ! this._isAddRecord && ! this._isDeleted )
					{
						IList list = this.ParentCollection.ParentRecordManager.List;
						if ( list != null )
						{
							int i = this.DataItemIndex;
							// The version is stored before the fetch so that an index outside the
							// list still counts as up to date and is not retried on every read;
							// the previous item is then kept.
							this._underlyingDataVersion = this.ParentCollection.ParentRecordManager.UnderlyingDataVersion;

							if (i >= 0 && i < list.Count)
								this.SetDataItemHelper(list[i]);
						}
					}
				}

				return this._dataItem;
			}
		}

		/// <summary>
		/// Gets the index of the data item in the underlying data source.
		/// </summary>
		/// <remarks>
		/// <para class="body">This value will be -1 if the record is deleted or is an add record without a data item.</para>
		/// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int DataItemIndex
		{
			get
			{
				if (this._isDeleted)
					return -1;
								
				if (this.IsAddRecord && this._dataItem == null )
					return -1;
				
				// Use the cached index if it's still valid.
				// 
				DataRecordCollection items = this.ParentCollection.ParentRecordManager.UnsortedInternalVerify;
				
				// The cached index is trusted only while it is within range and the sparse array
				// still holds this record at that slot; otherwise a linear IndexOf recomputes it.
				// A deleted record or an add record with no item never reaches this and reports
				// -1.
				if ( this._dataItemIndex < 0 || this._dataItemIndex >= items.Count
					|| this != items.SparseArray.GetItem( this._dataItemIndex, false) )
				{
					this._dataItemIndex = items.IndexOf( this );
				}

				return this._dataItemIndex;
			}
		}
		#endregion // DataItem

		#region DataError
		/// <summary>
		/// Indicates a validation error in the associated data item
		/// </summary>
		/// <remarks>
		/// <para class="body">This property returns the errors of the underlying data item. The underlying data item must implement the <see cref="IDataErrorInfo"/> interface or the INotifyDataErrorInfo interface.</para>
		/// <para class="note"><b>Note: </b>The record's data error info support can be configured via the <see cref="FieldLayoutSettings.SupportDataErrorInfo"/> property.</para>
		/// </remarks>
		/// <seealso cref="Cell.DataError"/>
		/// <seealso cref="HasDataError"/>
		/// <seealso cref="FieldLayoutSettings.SupportDataErrorInfo"/>
		public object DataError
		{
			get
			{
				if ( this.IsRecordDataErrorInfoSupported )
				{
					// Check for INotifyDataErrorInfo first and then for IDataErrorInfo.
					// 
					object nidei = null;
					// INotifyDataErrorInfo is found through reflection because that type may not
					// exist on the running framework. An empty property name asks for errors of
					// the whole item.
					if ( null != this.DataItem && null != GridUtilities.INotifyDataErrorInfo_Type
						&& GridUtilities.INotifyDataErrorInfo_Type.IsAssignableFrom( this.DataItem.GetType( ) ) )
					{
						nidei = GridUtilities.INotifyDataErrorInfo_GetErrors.Invoke( this.DataItem, new object[] { string.Empty } ) as IEnumerable;
						return GridUtilities.ConcatenateErrors( nidei as IEnumerable );
					}

					IDataErrorInfo dei = this.GetDataErrorInfo( );
					if ( null != dei )
						return dei.Error;
				}

				return null;
			}
		}

		#endregion // DataError

		#region HasDataError
		/// <summary>
		/// Determines if there is a data error
		/// </summary>
		/// <seealso cref="Cell.DataError"/>
		/// <seealso cref="DataRecord.DataError"/>
		/// <seealso cref="FieldLayoutSettings.SupportDataErrorInfo"/>
		public bool HasDataError
		{
			get
			{
				return false == GridUtilities.IsNullOrEmpty( this.DataError );
			}
		}

		#endregion // HasDataError

		#region HasExpandableFieldRecords

		/// <summary>
		/// Indicates if there are <see cref="ExpandableFieldRecord"/> objects associated with this record.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property will return true if there are expandable <see cref="Field"/> objects in the <see cref="FieldLayout"/>, or if there are already <see cref="ExpandableFieldRecord"/> objects associated with this record.</para>
		/// </remarks>
		/// <seealso cref="DataRecord.ChildRecords"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasExpandableFieldRecords
		{
			get
			{
				if ( null != this._expandableFieldRecords && this._expandableFieldRecords.Count > 0 )
					return true;

				// Instead of creating a child record collection just look at the fields.
				//
				return this.FieldLayout.Fields.ExpandableFieldsCount > 0;
			}
		}

		#endregion // HasExpandableFieldRecords

		#region IsAddRecord
		/// <summary>
		/// Indicates whether the record is used for adding new items via the UI.
		/// </summary>
		public bool IsAddRecord
		{
			get
			{
				return _isAddRecord;
			}
		}
		#endregion // IsAddRecord

		#region IsCellAllocated

		/// <summary>
		/// Indicates whether the cell associated with specified field has been allocated.
		/// </summary>
		public bool IsCellAllocated( Field fld )
		{
			if ( null == _cells )
				return false;

			return 
				_cells.IsCellAllocated( fld );
		}

		/// <summary>
		/// Indicates whether the cell at the specified index has been allocated.
		/// </summary>
		public bool IsCellAllocated( int index)
		{
			if ( null == _cells )
				return false;

			return 
				_cells.IsCellAllocated( index );
		}
		#endregion // IsCellAllocated

		#region IsDataChanged
		/// <summary>
		/// Indicates whether any cell in the record has been edited.
		/// </summary>
		public bool IsDataChanged
		{
			get 
			{
				if ( this._isDataChanged )
					return true;

				// While updating, don't consider the active cell's pending changes.
				// 
				if ( this._isInUpdate )
					return false;

				Cell activeCell = this.DataPresenter.ActiveCell;
				return null != activeCell && activeCell.Record == this && activeCell.IsDataChanged;
			}
		}
		#endregion // IsDataChanged

		#region IsDataItemDynamic

		/// <summary>
		/// Whether the <see cref="DataRecord.DataItem"/> is a <see cref="IDynamicDataItem"/>.
		/// </summary>
		public bool IsDataItemDynamic
		{
			get
			{
				return null != this._dataItem && this._dataItem is IDynamicDataItem;
			}
		}

		#endregion // IsDataItemDynamic

		#region IsDynamicDataPending

		/// <summary>
		/// Whether the data of a dynamic data item has not been received yet.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the data item does not implement the <see cref="IDynamicDataItem"/> interface, this property always returns false.</para>
		/// </remarks>
		/// <seealso cref="DataRecord.DataItem"/> 
		public bool IsDynamicDataPending
		{
			get
			{
				return this._isDynamicDataPending;
			}
		}
		#endregion // IsDynamicDataPending

		#region IsDeleted

		/// <summary>
		/// Returns true if the underlying data item has been deleted.
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				return this._isDeleted;
			}
		}

		#endregion // IsDeleted

		#region IsFilteredOut

		/// <summary>
		/// Returns true if the record has been filtered out (i.e. is not showing in the view).
		/// </summary>
		public bool? IsFilteredOut
		{
			get { return this.InternalIsFilteredOutNullable_Verify; }
		} 

		#endregion // IsFilteredOut

		#endregion // Public Properties

		#region Non-Public Properties

		#region AreAllUnboundFormulaCellsSet

		// Verifies if all the unbound formula cells have had their data set. 
		// 
		internal bool AreAllUnboundFormulaCellsSet
		{
			get
			{
				if ( null == this._areAllUnboundFormulaCellsSet )
					this._areAllUnboundFormulaCellsSet = this.GetAreAllUnboundFormulaCellsSet( true );

				return this._areAllUnboundFormulaCellsSet.Value;
			}
		}

		internal bool GetAreAllUnboundFormulaCellsSet( bool fieldsWithFiltersOnly )
		{
			FieldCollection fields = this.FieldLayout.Fields;
			int numUnboundFormulaFields = fields.UnboundFieldsWithFormulasCount;

			// Only do this check if the there are unbound fields with formulas and the records
			// are filtered pending calculations.
			// 
			if ( numUnboundFormulaFields > 0 
				&& ( this.FieldLayout.CalculationScopeResolved == CalculationScope.FilteredSortedList 
					|| this.FieldLayout.AssumeFilteredOutUntilInitialCalculationsCompleteResolved ) )
			{
				CellCollection cells = this.CellsIfAllocated;

				RecordManager rm = this.RecordManager;
				
				foreach ( Field fld in fields.UnboundFields )
				{
					FieldCalculationSettings fcs = fld.CalculationSettings;

					if ( null != fcs && fcs.HasFormula )
					{
						// Counting down over the formula fields lets the loop stop early once the
						// last of them has been checked.
						--numUnboundFormulaFields;

						// With fieldsWithFiltersOnly set, only formula fields used in the filter
						// criteria must have had a value set; any other field must be set too when
						// the flag is off.
						if ( ! fieldsWithFiltersOnly || rm.IsFieldUsedinFilterCriteria( fld ) )
						{
							if ( null == cells )
								return false;

							UnboundCell cell = cells.GetCellIfAllocated( fld ) as UnboundCell;
							if ( null == cell || ! cell.HasUnboundDataEverBeenSet )
								return false;

							if ( numUnboundFormulaFields < 1 )
								break;
						}
					}
				}
			}

			// The full check, which covers every formula field, is the point at which the record
			// stops being one that is assumed filtered out.
			if ( ! fieldsWithFiltersOnly )
				this.DataPresenter.RemoveAssumedFilteredOutRecord( this );

			return true;
		}

		#endregion // AreAllUnboundFormulaCellsSet

		#region CellsIfAllocated

		internal CellCollection CellsIfAllocated
		{
			get
			{
				return this._cells;
			}
		}

		#endregion // CellsIfAllocated

		#region ChildRecordsIfAllocated

		internal ExpandableFieldRecordCollection ChildRecordsIfAllocated
		{
			get
			{
				return this._expandableFieldRecords;
			}
		}

		#endregion // ChildRecordsIfAllocated

		#region DataItemForComparison

		internal object DataItemForComparison
		{
			get
			{
				if ( null == this._dataItem )
					return null;

				if ( null != this._dataItemForComparison )
					return this._dataItemForComparison;

				this._dataItemForComparison = DataRecord.GetObjectForRecordComparision( this._dataItem );
				return this._dataItemForComparison;
			}
		}

		#endregion // DataItemForComparison

		#region DataItemInternal

		internal object DataItemInternal
		{
			// Returns the raw cached item, without the version check and refetch that the DataItem
			// getter performs.
			get
			{
				return this._dataItem;
			}
		}

		#endregion // DataItemInternal

		#region FirstDisplayedCell

		internal Cell FirstDisplayedCell
		{
			get
			{
				Field field = this.FirstDisplayedField;
				if ( null == field || null == this.Cells )
					return null;

				return this.Cells[field];
			}
		}

		#endregion // FirstDisplayedCell

		#region FirstDisplayedField

		internal Field FirstDisplayedField
		{
			get
			{
				FieldLayoutTemplateGenerator generator = this.FieldLayout.StyleGenerator;
				if ( null == generator )
					return null;

				return generator.GridFieldMap.GetFirstField( );
			}
		}

		#endregion // FirstDisplayedField

		#region HasAtLeastOneCellWithDataChanged

		internal bool HasAtLeastOneCellWithDataChanged
		{
			get
			{
				CellCollection cells = this.CellsIfAllocated;
				if ( null == cells )
					return false;

				FieldCollection fields = this.FieldLayout.Fields;
				for ( int count = null != fields ? fields.Count : 0, i = 0; i < count; i++ )
				{
					Cell cell = cells.GetCellIfAllocated( fields[i] );
					if ( null != cell && cell.IsDataChanged )
						return true;
				}

				return false;
			}
		}

		#endregion // HasAtLeastOneCellWithDataChanged

		#region HasSelectedCells

		internal bool HasSelectedCells
		{
			get
			{
				return null != this._cells && this._cells.HasSelectedCells;
			}
		}

		#endregion // HasSelectedCells

		#region IgnoreChangeNotificationsForField

		internal Field IgnoreChangeNotificationsForField
		{
			set
			{
				this._ignoreChangeNotificationsForField = value;
			}
		}

		#endregion // IgnoreChangeNotificationsForField

		#region IsAddRecordTemplate

		internal bool IsAddRecordTemplate
		{
			get
			{
				if ( ! this._isAddRecord )
					return false;

				return null == this._dataItem;
			}
		}

		#endregion // IsAddRecordTemplate

		#region IsRecordDataErrorInfoSupported

		internal bool IsRecordDataErrorInfoSupported
		{
			get
			{
				FieldLayout fieldLayout = this.FieldLayout;
				if ( null != fieldLayout )
				{
					SupportDataErrorInfo supportDataErrorInfo = fieldLayout.SupportDataErrorInfoResolved;
					if ( SupportDataErrorInfo.RecordsOnly == supportDataErrorInfo 
						|| SupportDataErrorInfo.RecordsAndCells == supportDataErrorInfo )
						return true;
				}

				return false;
			}
		}

		#endregion // IsRecordDataErrorInfoSupported

		#region LastDisplayedCell

		internal Cell LastDisplayedCell
		{
			get
			{
				Field field = this.LastDisplayedField;
				if ( null == field || null == this.Cells )
					return null;

				return this.Cells[field];
			}
		}

		#endregion // LastDisplayedCell

		#region LastDisplayedField

		internal Field LastDisplayedField
		{
			get
			{
				FieldLayoutTemplateGenerator generator = this.FieldLayout.StyleGenerator;
				if ( null == generator )
					return null;

				return generator.GridFieldMap.GetLastField( );
			}
		}

		#endregion // LastDisplayedField

		#region PropertyDescriptorProvider

		internal FieldLayout.LayoutPropertyDescriptorProvider PropertyDescriptorProvider
		{
			get
			{
				return this._propertyDescriptorProvider;
			}
		}

		#endregion // PropertyDescriptorProvider

		#region RecordSelectorNumber

		internal string RecordSelectorNumber
		{
			get
			{
				if ( null == this._dataItem )
					return null;

				FieldLayout fieldLayout = this.FieldLayout;
				if ( null == fieldLayout )
					return null;

				int number = -1;

				switch ( fieldLayout.RecordSelectorNumberTypeResolved )
				{
					case RecordSelectorNumberType.DataItemIndex:
						number = this.DataItemIndex;
						break;
					case RecordSelectorNumberType.RecordIndex:
						number = this.Index;
						break;
					case RecordSelectorNumberType.VisibleIndex:
						number = this.VisibleIndex;

						// don't count the special records on top
						if ( number > 0 )
						{
							ViewableRecordCollection viewableRecords = this.ParentCollection.ViewableRecords;
							number -= viewableRecords.CountOfSpecialRecordsOnTop;
						}
						break;
				}

				if ( number < 0 )
					return null;

				// Example: with a start of 1, visible index 3 and one special record on top, the
				// number shown is 3.
				number += fieldLayout.RecordSelectorNumberStartResolved;
				string numberText = number.ToString( );

				DataRecord parentDataRecord = this.ParentDataRecord;
				if ( null != parentDataRecord 
					&& fieldLayout.RecordSelectorNumberFormatResolved == RecordSelectorNumberFormat.IncludeParentRecordNumber )
				{
					// A parent without a number leaves the child showing its own number only.
					string parentNumberText = parentDataRecord.RecordSelectorNumber;
					if ( null != parentNumberText )
					{
						StringBuilder sb = new StringBuilder( );
						sb.Append( parentNumberText );

						if ( null != fieldLayout.DataPresenter )
							sb.Append( fieldLayout.DataPresenter.RecordNumberSeparator );
						else
							sb.Append( "." );

						sb.Append( numberText );
						return sb.ToString( );
					}
				}

				return numberText;
			}
		}

		#endregion // RecordSelectorNumber

		#region SortIndex

		internal int SortIndex
		{
			get
			{
				return this.ParentCollection.ParentRecordManager.Sorted.IndexOf( this );
			}
		}

		#endregion // SortIndex

		#endregion // Non-Public Properties

		#endregion // Properties
		
		#region Methods

		#region Public Methods

		#region CancelUpdate

		/// <summary>
		/// Cancels the changes made to the record. If the changes are cancelled, the data item will be the way it was before any changes were made to the record.
		/// </summary>
		/// <returns>True if the changes are reverted back to start of edit.</returns>
		public bool CancelUpdate( )
		{
			// only allow this if it is dirty
			if ( false == this.IsDataChanged )
				return true;

			RecordUpdateCancelingEventArgs updateArgs = new RecordUpdateCancelingEventArgs( this );
			this.DataPresenter.RaiseRecordUpdateCanceling( updateArgs );

			if ( updateArgs.Cancel )
				return false;

			this.CancelEdit( );

			this.DataPresenter.RaiseRecordUpdateCanceled( new RecordUpdateCanceledEventArgs( this ) );

			return true;
		}

		#endregion // CancelUpdate

		#region GetCellIfAllocated

		/// <summary>
		/// Returns the <see cref="Cell"/> corresponding to the specified field if it has been allocated. Otherwise returns null.
		/// </summary>
		/// <param name="fld"><see cref="Field"/> whose associated <see cref="Cell"/> is requested.</param>
		/// <returns>The <see cref="Cell"/> corresponding to the specified field or null if the cell has not been allocated already.</returns>
		public Cell GetCellIfAllocated( Field fld )
		{
			if ( null == _cells )
				return null;

			return _cells.GetCellIfAllocated( fld );
		}
		#endregion // GetCellIfAllocated

		#region GetCellText

		/// <summary>
		/// Returns the text of the cell that will be displayed for the specified <see cref="Field"/>.
		/// </summary>
		/// <param name="fld"><see cref="Field"/> instance for which to generate the text.</param>
		/// <returns>The text of a field</returns>
		public string GetCellText( Field fld )
		{
			return CellTextConverterInfo.ConvertCellValue( this, fld );
		}

		#endregion // GetCellText

		#region GetCellValue

		/// <summary>
		/// Allows cell values to be retrieved
		/// </summary>
		/// <param name="fld">The cell to retrieve</param>
		/// <returns>The value of the cell</returns>
		public object GetCellValue( Field fld )
		{
			return this.GetCellValue( fld, false );
		}

		/// <summary>
		/// Allows cell values to be retrieved
		/// </summary>
		/// <param name="fld">The cell to retrieve</param>
		/// <param name="useConverter">true if we should attempt to use any converter</param>
		/// <returns>If true, the value is converted with the converter, otherwise the value is returned as is</returns>
		public virtual object GetCellValue( Field fld, bool useConverter )
		{
			if ( null == fld )
				throw new ArgumentNullException( "Field" );

			FieldLayout fieldLayout = this.FieldLayout;

			if ( fld.Owner != fieldLayout )
				throw new ArgumentException( DataPresenterBase.GetString("LE_ArgumentException_28") );

			object value = this.GetCellValueHelper( fld );

			return useConverter
				? fld.ConvertValue( value, this )
				: value;
		}

		private object GetCellValueHelper( Field fld )
		{
			try
			{
				// Placeholder fields have no data.
				// 
				if ( fld is PlaceholderField )
					return null;

				// if record is the "add-new" template, then delegate to record manager to get value.
				if ( this.IsAddRecordTemplate )
					return this.ParentCollection.ParentRecordManager.GetAddRecordCellData( fld );

				// Unbound values live in the cell, so reading one allocates the cell.
				if ( FieldBindingType.Unbound == fld.BindingType )
					return ( (UnboundCell)this.Cells[fld] ).ValueInternal;

				FieldLayout.LayoutPropertyDescriptorProvider propertyDescriptorProvider = this.PropertyDescriptorProvider;
				FieldLayout.FieldDescriptor fieldDescriptor = null;
				if ( null != propertyDescriptorProvider )
					fieldDescriptor = propertyDescriptorProvider.GetFieldDescriptor( fld );

				if ( null != fieldDescriptor )
				{
					return fieldDescriptor.PropertyDescriptor.GetValue( this.DataItem );
				}

				return null;
			}
			catch ( System.Exception exc )
			{
				// Notify the data error.
				// 
				this.DataPresenter.RaiseDataError( this, fld, exc, DataErrorOperation.CellValueGet, 
					DataPresenterBase.GetString( "DataError_GetCellValue" ), true );

				if ( Debugger.IsAttached && Debugger.IsLogging( ) )
				{
					string message;
					if ( null == this.DataItem )
						message = string.Format( 
							"GetCellValue failed because DataItem was null, can not bind to a list that contains null items, item index: {0}{1}",
							this.Index, Environment.NewLine );
					else
						message = string.Format( 
							"GetCellValue failed, exception type: {0}, exception msg: {1}, item index: {2}, DataItem: {3}{4}",
							exc.GetType( ), exc.Message, this.Index, this.DataItem, Environment.NewLine );

					GridUtilities.LogDebuggerError( message );
				}
				
				return null;
			}
		}

		/// <summary>
		/// Allows cell values to be retrieved.
		/// </summary>
		/// <param name="fld">Field whose associated value is to be obtained.</param>
		/// <param name="cellValueType">Value type.</param>
		/// <returns>Value of the cell based on the specified <paramref name="cellValueType"/>.</returns>
		public virtual object GetCellValue( Field fld, CellValueType cellValueType )
		{
			if ( null == fld )
				throw new ArgumentNullException( "Field" );

			if ( fld.Owner != this.FieldLayout )
			{
				bool exceptionRequired = true;

				// The field may be the mapped equivalent of one of our fields in a tree view.
				// 
				if ( null != fld.Owner && fld.Owner.IsTreeView )
				{
					Field mappedField = fld.GetMappedFieldInTree( this.FieldLayout );
					if ( null != mappedField && mappedField.Owner == this.FieldLayout )
					{
						fld = mappedField;
						exceptionRequired = false;
					}
				}

				if ( exceptionRequired )
					throw new ArgumentException( DataPresenterBase.GetString( "LE_ArgumentException_28" ) );
			}

			switch ( cellValueType )
			{
				case CellValueType.Raw:
					return this.GetCellValue( fld, false );
				case CellValueType.Converted:
					return this.GetCellValue( fld, true );
				case CellValueType.EditAsType:
					Type editAsType = fld.EditAsTypeResolvedUnderlying;
					object value = this.GetCellValue( fld, true );

					// No conversion is done when the edit type equals the field's data type.
					if ( editAsType == fld.DataTypeUnderlying )
						return value;

					return Synetors.CoreUtilities.ConvertDataValue( value, editAsType, fld.ConverterCultureResolved, 
						null );
				default:
					throw new ArgumentOutOfRangeException( "cellValueType" );
			}
		}

		/// <summary>
		/// Allows cell DataError to be retrieved
		/// </summary>
		/// <param name="fld">The cell to retrieve</param>
		/// <returns>The DataError of the cell</returns>
		public object GetCellDataError( Field fld )
		{
			if ( fld.SupportDataErrorInfoResolved )
			{
				if ( FieldBindingType.Unbound != fld.BindingType )
				{
					object nidei = null;
					if ( null != this.DataItem && null != GridUtilities.INotifyDataErrorInfo_Type
						&& GridUtilities.INotifyDataErrorInfo_Type.IsAssignableFrom( this.DataItem.GetType( ) ) )
					{
						nidei = GridUtilities.INotifyDataErrorInfo_GetErrors.Invoke( this.DataItem, new object[] { fld.Name } ) as IEnumerable;
						return GridUtilities.ConcatenateErrors( nidei as IEnumerable );
					}

					IDataErrorInfo dei = this.GetDataErrorInfo( );
					if ( null != dei )
						return dei[ fld.Name ];
				}
				else if ( this.IsDataRecord )
				{
					UnboundCell cell = this.Cells[ fld ] as UnboundCell;
					if ( null != cell )
						return cell.DataErrorInternal;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns whether the <see cref="Cell"/> associated with the specified field has a validation error in the associated underlying data item.
		/// </summary>
		/// <param name="fld">The <see cref="Field"/> object whose associated cell is to be queried for a data error.</param>
		/// <returns>A boolean indicating a validation error in the value of the <see cref="Cell"/> object corresponding to the specified <see cref="Field"/>.</returns>
		public bool GetCellHasDataError( Field fld )
		{
			object dataError = GetCellDataError( fld );
			return false == GridUtilities.IsNullOrEmpty( dataError );
		}

		/// <summary>
		/// Returns the history of data values associated with the cell in this record for the field. This will return null if the field's <see cref="Field.DataValueChangedNotificationsActiveResolved"/> is false.
		/// </summary>
		/// <param name="fieldName">The name of the field for which to retrieve the history.</param>
		/// <seealso cref="Field.DataValueChangedNotificationsActiveResolved"/>
		public IList<DataValueInfo> GetDataValueHistory( string fieldName )
		{
			// A null or empty name throws ArgumentNullException, even when it is empty rather than
			// null.
			if ( string.IsNullOrEmpty( fieldName ) )
				throw new ArgumentNullException( "fieldName" );

			if ( null == this.FieldLayout )
				return null;

			Field field = this.FieldLayout.Fields[fieldName];

			if ( null != field )
				return this.GetDataValueHistory( field );

			return null;
		}

		/// <summary>
		/// Returns the history of data values associated with the cell in this record for the field. This will return null if the field's <see cref="Field.DataValueChangedNotificationsActiveResolved"/> is false.
		/// </summary>
		/// <seealso cref="Field.DataValueChangedNotificationsActiveResolved"/>
		public IList<DataValueInfo> GetDataValueHistory( Field fld )
		{
			if ( null == fld )
				throw new ArgumentNullException( "fld" );

			Cell cell = this.GetCellIfAllocated( fld );
			if ( null != cell && fld.DataValueChangedNotificationsActiveResolved )
				return cell.DataValueInfoHistoryCache;

			return null;
		}

		/// <summary>
		/// Allows cell values to be retrieved for exporting
		/// </summary>
		/// <param name="fld">The cell to retrieve</param>
		/// <returns>The export value of the cell</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public object GetExportValue( Field fld )
		{
			CellTextConverterInfo converterInfo = 
				CellTextConverterInfo.GetCachedConverter( fld );

			if ( null != converterInfo && converterInfo.ShouldExportText )
				return converterInfo.ConvertCellValue( this );
			else
				return this.GetCellValue( fld, CellValueType.EditAsType );
		}
		#endregion // GetCellValue

		#region RefreshCellValue
		/// <summary>
		/// Causes a record to refresh its value for the field based on the associated value in the underlying data item. 
		/// </summary>
		/// <param name="fld">Field whose value is to be refreshed.</param>
		public void RefreshCellValue( Field fld )
		{
			GridUtilities.ValidateNotNull( fld, "fld" );

			// Just return when the field doesn't belong to this record.
			// 
			if ( null == fld.Owner || fld.Owner != this.FieldLayout )
				return;

			this.RefreshCellValue(fld, false, false);
		}

		/// <summary>
		/// Causes a record to refresh the value for all cells based on the associated value in the underlying data item. 
		/// </summary>
		public void RefreshCellValues( )
		{
			this.RefreshCellValues( false, true, true, false );
		}

		/// <summary>
		/// Applies the grid and field layout level filters associated with this record.
		/// </summary>
		public void RefreshFilters( )
		{
			this.ApplyFiltersHelper( );
		}

		/// <summary>
		/// Resets historical data stored for the record or all child data records if recursive parameter is true.
		/// </summary>
		public void ResetDataValueHistory( bool recursive )
		{
			if ( null == this.FieldLayout )
				return;

			FieldCollection fields = this.FieldLayout.Fields;

			// Only cells that have been allocated hold history; others are skipped.
			foreach ( Field fld in fields )
				this.ResetDataValueHistory( fld );

			if ( recursive && null != this.ChildRecords )
			{
				ExpandableFieldRecordCollection expObjs = this.ChildRecords;

				foreach ( ExpandableFieldRecord efr in expObjs )
				{
					RecordManager rm = efr.ChildRecordManagerIfAllocated;
					if ( null != rm )
						rm.ResetDataValueHistory( recursive );
				}
			}
		}

		/// <summary>
		/// Resets historical data stored for the field
		/// </summary>
		/// <param name="fieldName">The name of the field for which we want to reset the history.</param>
		public void ResetDataValueHistory( string fieldName )
		{
			if ( string.IsNullOrEmpty( fieldName ) )
				throw new ArgumentNullException( "fieldName" );

			if ( null == this.FieldLayout )
				return;

			Field field = this.FieldLayout.Fields[fieldName];

			if ( null != field )
				this.ResetDataValueHistory( field );
		}

		/// <summary>
		/// Resets historical data stored for the specified <see cref="Field"/>.
		/// </summary>
		public void ResetDataValueHistory( Field fld )
		{
			if ( null == fld )
				throw new ArgumentNullException( "fld" );

			Cell cell = this.GetCellIfAllocated( fld );
			if ( null != cell )
				cell.ClearDataValueChangedHistory( ! fld.DataValueChangedNotificationsActiveResolved );
		}
		#endregion // RefreshCellValue

		#region SetCellValue

		/// <summary>
		/// Sets value of the specified field in this data record without using any converter.
		/// </summary>
		/// <param name="fld"><see cref="Field"/> whose value to set.</param>
		/// <param name="value">The value that the field should take on.</param>
		public void SetCellValue( Field fld, object value )
		{
			this.SetCellValue( fld, value, false );
		}

		/// <summary>
		/// Sets value of the specified field in this data record.
		/// </summary>
		/// <param name="fld"><see cref="Field"/> whose value to set.</param>
		/// <param name="value">The value that the field should take on.</param>
		/// <param name="useConverter">Determines whether the field's converter should be used to convert the <paramref name="value"/> into the appropriate type when setting the field.</param>
		/// <seealso cref="CancelUpdate"/>
		/// <seealso cref="Update"/>
		public bool SetCellValue( Field fld, object value, bool useConverter )
		{
			return this.SetCellValue( fld, value, useConverter, false );
		}

		/// <summary>
		/// Sets value of the specified field in this data record.
		/// </summary>
		/// <param name="fld"><see cref="Field"/> whose value to set.</param>
		/// <param name="value">The value that the field should take on.</param>
		/// <param name="useConverter">Determines whether the field's converter should be used to convert the <paramref name="value"/> into the appropriate type when setting the field.</param>
		/// <param name="addToUndo">Determines if the action should be added to the undo history.</param>
		/// <seealso cref="CancelUpdate"/>
		/// <seealso cref="Update"/>
		public bool SetCellValue( Field fld, object value, bool useConverter, bool addToUndo )
		{
			return this.SetCellValue( fld, value, useConverter, addToUndo, false,
				UndoValueMissing, false );
		}

		internal bool SetCellValue( Field fld, object value, bool useConverter, 
			bool addToUndo, bool suppressErrorDialog, object undoValue,
			bool isCommittingEdit )
		{
			return this.SetCellValue( fld, value, useConverter, addToUndo, suppressErrorDialog, undoValue, isCommittingEdit, false );
		}

		internal bool SetCellValue( Field fld, object value, bool useConverter, 
			bool addToUndo, bool suppressErrorDialog, object undoValue,
			bool isCommittingEdit, bool dontSetDataChanged )
		{
			// When undo is on, the change is routed through an undo action that performs the set
			// itself, so the direct path below is skipped and its result comes from the history.
			if ( addToUndo )
			{
				DataPresenterBase dataPresenter = this.DataPresenter;
				if ( null != dataPresenter && dataPresenter.IsUndoEnabled )
				{
					SingleCellValueAction action = new SingleCellValueAction( value,
						useConverter, this, fld, undoValue, isCommittingEdit );

					return dataPresenter.History.PerformAction( action, null );
				}
			}

			DataErrorInfo errorInfo;

			bool retVal = this.SetCellValue( fld, value, useConverter, out errorInfo, dontSetDataChanged );

			if ( null != errorInfo )
			{
				DataPresenterBase dataPresenter = this.DataPresenter;
				if ( null != dataPresenter )
					dataPresenter.RaiseDataError( errorInfo, suppressErrorDialog );
			}

			return retVal;
		}

		internal bool SetCellValue( Field fld, object value, bool useConverter, out DataErrorInfo errorInfo )
		{
			return this.SetCellValue( fld, value, useConverter, out errorInfo, false );
		}

		internal virtual bool SetCellValue( Field fld, object value, bool useConverter, out DataErrorInfo errorInfo, bool dontSetDataChanged )
		{
			if ( null == fld )
				throw new ArgumentNullException( "Field" );

			if ( fld.Owner != this.FieldLayout )
				throw new ArgumentException( DataPresenterBase.GetString("LE_ArgumentException_28") );

			// Placeholder fields have no data item associated with them.
			// 
			if ( fld is PlaceholderField )
				throw new ArgumentException( DataPresenterBase.GetString( "LE_ArgumentException_39" ) );

			errorInfo = null;

			// first convert the value if it is needed
			object convertedValue = value;
			if ( useConverter && fld.Converter != null )
			{
				convertedValue = fld.Converter.ConvertBack( value, fld.DataType, fld.GetConverterParameterResolved( this ), fld.ConverterCultureResolved );
			}
			else
			{
				convertedValue = Synetors.CoreUtilities.ConvertDataValue( convertedValue, fld.DataType, fld.ConverterCultureResolved, null );
			}

			object currentValue = this.GetCellValue( fld, false );

			// An unchanged value is reported as success without raising CellUpdating, setting the
			// data changed flag or adding history.
			if ( Object.Equals( convertedValue, currentValue ) )
				return true;

			Cell cell = this.GetCellIfAllocated( fld );

			object oldCellValue = currentValue;
			bool suspendedInitializeRecord = false;
			DataPresenterBase dataPresenter = fld.Owner.DataPresenter;

			try
			{
				if ( null != this.DataItem )
				{
					CellUpdatingEventArgs updatingArgs = new CellUpdatingEventArgs( this, fld );
					dataPresenter.RaiseCellUpdating( updatingArgs );

					// The listener can cancel the setting of the new value.
					// 
					if ( updatingArgs.Cancel )
						return false;
				}

				// Set IgnoreChangeNotificationsForField so we don't reprocess notifications
				IgnoreChangeNotificationsForField = fld;

				// if the record is the "add-new template" then delegate to the record manager.
				if (this.IsAddRecordTemplate)
				{
					this.ParentCollection.ParentRecordManager.SetAddRecordCellData(fld, convertedValue);
				}
				else
				{
					// The return value is true when initialization was already suspended; only a
					// suspension started here is resumed later, and InitializeRecord is raised
					// again then.
					if( !dataPresenter.SuspendInitializeRecordFor( this ) )
					{
						suspendedInitializeRecord = true;
					}

					if ( FieldBindingType.Unbound == fld.BindingType )
					{
						if ( null == cell )
							cell = this.Cells[fld];

						bool isActive = cell.IsActive;

						((UnboundCell)cell).ValueInternal = convertedValue;

						if ( isActive && ! dontSetDataChanged  )
							cell.InternalSetDataChanged( true );

						// If the record was waiting for unbound formula cells to be set, check 
						// again and force filter evaluation once they are all set.
						// 
						if ( false == this._areAllUnboundFormulaCellsSet )
						{
							FieldCalculationSettings fcs = fld.CalculationSettings;
							if ( null != fcs && fcs.HasFormula )
							{
								this._areAllUnboundFormulaCellsSet = null;
								// Once the last pending formula cell is set, filters are forced to
								// run again so the assumed filter state is replaced by a real one.
								if ( this.AreAllUnboundFormulaCellsSet )
									this._cachedFilterState |= Record.FilterState.ForceFilterEvaluation;
							}
						}
					}
					else
					{
						FieldLayout.FieldDescriptor fieldDescriptor = this.PropertyDescriptorProvider.GetFieldDescriptor( fld );

						if (fieldDescriptor != null)
						{
							this.BeginEdit();

							PropertyDescriptor pd = fieldDescriptor.PropertyDescriptor;

							// A ValuePropertyDescriptor stands for the list item itself, so the
							// new value replaces the item in the list and the cached item is
							// invalidated so it is refetched.
							if ( pd is ValuePropertyDescriptor )
							{
								IList list = this.ParentCollection.ParentRecordManager.List;

								if ( null != list && ! list.IsReadOnly )
								{
									int dataItemIndex = this.DataItemIndex;

									if ( dataItemIndex >= 0 && dataItemIndex < list.Count )
									{
										// Assigning through the list indexer replaces the data
										// item, so the record's cached item is stale until
										// RefreshDataItem forces a refetch.
										list[dataItemIndex] = convertedValue;	
										this.RefreshDataItem( );
									}
									else
									{
										errorInfo = new DataErrorInfo( this, fld, null, DataErrorOperation.CellValueSet, 
											DataPresenterBase.GetString( "LE_ValueProperty_InvalidIndex" ) );
										return false;
									}
								}
								else
								{
									if ( null != list && list.IsReadOnly )
										errorInfo = new DataErrorInfo( this, fld, null, DataErrorOperation.CellValueSet,
											DataPresenterBase.GetString( "LE_ValueProperty_ListIsReadOnly" ) );

									return false;
								}
							}
							else
							{
								pd.SetValue( this.DataItem, convertedValue );
							}

							if ( ! dontSetDataChanged )
							{
								if ( null != cell )
									cell.InternalSetDataChanged( true );
								else
									this.InternalSetDataChanged( true, false );
							}
						}
						else
						{
							return false;
						}
					}
				}

				RecordManager recordManager = this.RecordManager;
				if ( null != recordManager )
					recordManager.OnDataChanged( DataChangeType.CellDataChange, this, fld );

				if ( null != cell )
				{
					cell.RaiseAutomationValueChanged( oldCellValue, cell.ConvertedValue );

					if ( ! cell.IsUnbound )
						cell.RaiseValueChangedNotifications( );
				}

				CellValuePresenter cvp = CellValuePresenter.FromRecordAndField( this, fld );
				if ( null != cvp )
					cvp.SetValueInternal( this.GetCellValue( fld, CellValueType.EditAsType ), false );

				this.RefreshDataErrorInfo( fld, false, true );

				if ( null != this.DataItem )
					dataPresenter.RaiseCellUpdated( new CellUpdatedEventArgs( this, fld ) );

				if ( null != cvp && null != fld && fld.IsMergingCells )
				{
					Panel panel = MergedCellOverlayPanel.GetMergedCellOverlayPanel( cvp );
					if ( null != panel )
						panel.InvalidateMeasure( );
				}
				return true;
			}
			catch ( System.Exception ex )
			{
				this.IgnoreChangeNotificationsForField = null;

				// The suspension is resumed here and the flag cleared so that the finally block
				// resumes it no second time and raises no InitializeRecord after a failure.
				if ( suspendedInitializeRecord )
				{
					dataPresenter.ResumeInitializeRecordFor( this );
					suspendedInitializeRecord = false;
				}

				errorInfo = new DataErrorInfo( this, fld, ex, DataErrorOperation.CellValueSet, 
					DataPresenterBase.GetString( "DataError_UpdateCellValue" ) );

				return false;
			}
			finally
			{
				this.IgnoreChangeNotificationsForField = null;

				if ( suspendedInitializeRecord )
				{
					dataPresenter.ResumeInitializeRecordFor( this );
					// InitializeRecord is raised again once the set has finished, after
					// initialization is resumed.
					this.FireInitializeRecord( true, fld.IsSortOrGroupBy );
				}

				// Add to the data value history.
				//
				this.DataValueChangedHelper( fld );
			}
		}

		#endregion // SetCellValue

		#region Update
		/// <summary>
		/// Commits any changes to the record that have been made back to the underlying data item.
		/// </summary>
		/// <returns>True if the data was committed to the underlying.</returns>
		public bool Update( )
		{
			// Set for the duration of the commit so that IsDataChanged ignores the active cell's
			// pending edit.
			_isInUpdate = true;
			bool retVal = false;

			try
			{
				DataErrorInfo errorInfo;
				retVal = this.Update( out errorInfo );

				if ( null != errorInfo )
				{
					DataPresenterBase dataPresenter = this.DataPresenter;
					if ( null != dataPresenter )
						dataPresenter.RaiseDataError( errorInfo );
				}
			}
			finally
			{
				_isInUpdate = false;
			}

			return retVal;
		}
		#endregion // Update

		#endregion // Public Methods

		#region Non-Public Methods

		#region ApplyFiltersHelper

		internal void ApplyFiltersHelper( )
		{
			// The record manager might be null if the record is not in the context of a control.
			// 
			RecordManager rm = this.RecordManager;
			this.ApplyFiltersHelper( null == rm ? null : rm.RecordFiltersResolved, true );
		}

		internal void ApplyFiltersHelper( ResolvedRecordFilterCollection filters, bool raiseNotifications )
		{
			// Records marked NeverFilter and add records are never filtered. A record that is not
			// a data record is switched to NeverFilter so later calls return at once.
			if ( FilterState.NeverFilter != this._cachedFilterState && !this.IsAddRecord && !this.IsAddRecordTemplate )
			{
				if ( this.IsDataRecord )
				{
					bool? meetsFilter;
					// Until every unbound formula cell that filters depend on has a value, the
					// filter result is assumed: filtered out when the layout assumes so until the
					// first calculations finish, otherwise filtered in.
					if ( this.AreAllUnboundFormulaCellsSet )
						meetsFilter = null == filters ? (bool?)null : filters.MeetsCriteria( this );
					else
					{
						meetsFilter = ! this.FieldLayout.AssumeFilteredOutUntilInitialCalculationsCompleteResolved;

						if ( false == meetsFilter )
						{
							DataPresenterBase dataPresenter = this.DataPresenter;
							if ( null != dataPresenter )
								dataPresenter.AddAssumedFilteredOutRecord( this );
						}
					}

					// No filters, or criteria that give no answer, produce the default filter
					// state rather than FilteredIn or FilteredOut.
					FilterState filterState = ! meetsFilter.HasValue 
						? default( FilterState )
						: ( meetsFilter.Value ? FilterState.FilteredIn : FilterState.FilteredOut );

					this.InternalSetFilterState( filterState, raiseNotifications );
					return;
				}

				this._cachedFilterState = FilterState.NeverFilter;
			}
		}
		#endregion // ApplyFiltersHelper

		#region BeginEdit

		// Calls BeginEdit on the underlying data item when any of the cells get edited.
		// 
		internal void BeginEdit( )
		{
			object dataItem = this.DataItem;

			if ( null != dataItem )
			{
				// Use the editable collection view if the record manager is bound via one.
				// 
				EditableCollectionViewProxy ecv = this.ParentCollection.ParentRecordManager.EditableCollectionView;
				if ( null != ecv )
				{
					// Only call EditItem when not already editing the item.
					// 
					if ( ! ecv.IsEditingItem
						|| ! this.ParentCollection.ParentRecordManager.DataItemComparer.Equals(
							Synetors.Windows.Internal.DataBindingUtilities.GetObjectForComparison( dataItem ),
							ecv.CurrentEditItem ) )
						ecv.EditItem( dataItem );
				}
				else
				{
					IEditableObject eo = dataItem as IEditableObject;
					if ( null != eo )
						eo.BeginEdit( );
				}
			}

			// Marked even when no item supports editing, so a later cancel knows BeginEdit ran.
			_beginEditCalled = true;
		}

		#endregion // BeginEdit

		#region CancelEdit
		// cancels the changes made in cells to the underlying data item
		internal void CancelEdit( )
		{
			// Exit the edit mode of the active cell before cancelling the edits.
			// 
			bool wasActive = this.IsActive;

			if ( wasActive )
			{
				Cell activeCell = this.DataPresenter.ActiveCell;
				if ( null != activeCell && activeCell.IsInEditMode )
					activeCell.EndEditMode( false, true );
			}

			// If the record is an add record that has a data item, the item is removed again.
			//
			object dataItem = this._dataItem;
			// Index and item are taken before the item is cleared, since DataItemIndex returns -1
			// once an add record has no item.
			bool removeDataItemFromList = this._isAddRecord && null != _dataItem;
			IEditableObject ieo = this.DataItem as IEditableObject;
			int dataItemIndex = this.DataItemIndex;

			if ( removeDataItemFromList )
				this.SetDataItemHelper( null );

			EditableCollectionViewProxy ecv = this.ParentCollection.ParentRecordManager.EditableCollectionView;
			if ( null != ecv )
			{
				if ( ecv.IsAddingNew && ecv.CurrentAddItem == dataItem )
					ecv.CancelNew( );
				else if ( ecv.CanCancelEdit && ecv.IsEditingItem && ecv.CurrentEditItem == dataItem )
					ecv.CancelEdit( );
			}
			else
			{
				bool handled = false;

				if ( removeDataItemFromList )
				{
					IList sourceList = this.ParentCollection.ParentRecordManager.List;
					ICancelAddNew ican = sourceList as ICancelAddNew;
					// A list supporting ICancelAddNew discards the new item itself, so the later
					// IEditableObject cancel is skipped.
					if ( null != ican && dataItemIndex >= 0 && dataItemIndex < sourceList.Count )
					{
						ican.CancelNew( dataItemIndex );
						handled = true;
					}
				}

				// Only call cancel edit if we've called begin edit on the underlying data item.
				// 
				if ( ! handled && null != ieo && _beginEditCalled )
					ieo.CancelEdit( );
			}

			RecordManager rm = this.RecordManager;

			if ( removeDataItemFromList && null != dataItem )
			{
				// If the data item is still in the underlying list then remove it.
				// 
				if ( ieo == null || ParentCollection.SparseArray.Contains( this ) )
				{
					IList list = this.ParentCollection.ParentRecordManager.List;
					if ( null != list )
					{
						int listIndex = list.IndexOf( dataItem );
						if ( listIndex >= 0 )
							list.RemoveAt( listIndex );

						if ( null != rm )
							rm.OnDataItemRemoved( this, dataItem );
					}
				}
			}

			if ( removeDataItemFromList && null != rm )
				rm.PrepareForNewCurrentAddRecord( );

			// Flags are reset before cell values are refreshed, so the refresh reads the reverted
			// item.
			this._beginEditCalled = false;

			this.InternalSetDataChanged( false );

			this.RefreshCellValues( false, false, false );

			if ( removeDataItemFromList )
			{
				this.DirtyScrollCount( );

				// Make the current add record active again.
				// 
				DataPresenterBase dataPresenter = this.DataPresenter;
				// The current add record becomes active only when this record was active and no
				// other record took over.
				if ( removeDataItemFromList
					&& wasActive 
					&& null != rm 
					&& ( null == dataPresenter.ActiveRecordInternal || dataPresenter.ActiveRecordInternal == this ) )
				{
					DataRecord add = rm.CurrentAddRecordInternal;
					if ( null != add )
						add.IsActive = true;
				}
			}		
		}
		#endregion // CancelEdit

		#region CloneAssociatedCellSettings

		internal void CloneAssociatedCellSettings( DataRecord associatedDr )
		{
			if ( null != associatedDr && null != associatedDr._cells )
			{
				this.Cells.CloneAssociatedCellSettings( associatedDr.Cells );
			}
		}

		#endregion // CloneAssociatedCellSettings

		#region CoerceNullEditValue

		internal void CoerceNullEditValue( Field fld, ref object editedValue )
		{
			// A null edit is replaced by the source's null value when there is one. DBNull becomes
			// null only for nullable field types, where DataType differs from its underlying type.
			if ( null == editedValue || DBNull.Value == editedValue )
			{
				// Use the data source's null value if there is one.
				// 
				PropertyDescriptor pd = fld.IsPlaceholderForTreeView ? null : this.GetPropertyDescriptor( fld );
				object dataSourceNullValue;
				if ( null != pd && Synetors.Windows.Internal.DataBindingUtilities.GetDataSourceNullValue( pd, out dataSourceNullValue ) )
				{
					editedValue = dataSourceNullValue;
					return;
				}

				// If the value is DBNull and the data type of the field is nullable then 
				// convert the value to native null.
				// 
				if ( DBNull.Value == editedValue )
				{
					bool convertToNull = fld.DataType != fld.DataTypeUnderlying;
					if ( convertToNull )
						editedValue = null;
				}
			}
		}

		#endregion // CoerceNullEditValue

		#region CommitChanges

		internal bool CommitChanges( out DataErrorInfo errorInfo )
		{
			errorInfo = null;

			try
			{
				// Let the record manager commit the record.
				if ( false == this.ParentCollection.ParentRecordManager.CommitRecord( this ) )
				{
					// A false return from the record manager leaves the edit flags as they are, so
					// the changes can still be committed or cancelled.
					return false;
				}
			}
			catch ( Exception ex )
			{
				// Don't re-throw the exception; report it as a data error instead.
				// 
				errorInfo = new DataErrorInfo( this, null, ex, DataErrorOperation.RecordUpdate, 
					DataPresenterBase.GetString( "DataError_UpdateRecord" ) );
				
				return false;
			}

			this._beginEditCalled = false;

			// A committed add record with a data item becomes a regular data record.
			// 
			bool switchToSaveAsAddRecord = this._isAddRecord && null != _dataItem;

			if ( switchToSaveAsAddRecord )
			{
				_isAddRecord = false;

				foreach ( Field fld in this.FieldLayout.Fields )
				{
					if ( fld.IsEnabled != fld.IsEnabledInAddRecord )
					{
						Cell cell = this.GetCellIfAllocated( fld );
						CellValuePresenter cvp;
						if ( null != cell )
							cvp = CellValuePresenter.FromCell( cell );
						else
							cvp = CellValuePresenter.FromRecordAndField( this, fld );

						if ( null != cvp )
							cvp.CoerceValue( UIElement.IsEnabledProperty );
					}
				}

				this.ParentCollection.ParentRecordManager.PrepareForNewCurrentAddRecord( );

				// Initialize the data sources of the child record managers now that the record 
				// has been committed.
				// 
				if ( this.HasExpandableFieldRecords )
				{
					foreach ( ExpandableFieldRecord efr in this.ChildRecords )
					{
						RecordManager eChildRM = efr.ChildRecordManagerIfNeeded;
						// Child managers created while the record was being added had no source;
						// they now bind to the committed value.
						if ( null != eChildRM && null == eChildRM.DataSource )
							eChildRM.DataSource = this.GetCellValue( efr.Field, true ) as IEnumerable;
					}
				}

				this.ParentCollection.ViewableRecords.RecordCollectionSparseArray.NotifyItemScrollCountChanged( this );

				if ( this.ParentCollection.SparseArray != this.ParentCollection.ViewableRecords.RecordCollectionSparseArray )
					this.DirtyScrollCount( );

				this.RaisePropertyChangedEvent( "IsAddRecord" );
				this.RaisePropertyChangedEvent( "ExpansionIndicatorVisibility" );
				this.RaisePropertyChangedEvent( "IsSpecialRecord" );
			}

			this.InternalSetDataChanged( false );

			this.ParentCollection.ParentRecordManager.SetCurrentItemFromActiveRecord( );

			// If this was an add record template then there is no
			// need to do any more processing
			if (this._isAddRecord && this._dataItem == null)
				return false;

			DataPresenterBase dp = this.DataPresenter;

			// re-evaluate the filtering now that the record is no longer in edit mode
			if ( dp != null )
			{
				dp.ProcessRecordWithPendingFilterHelper( this );

				if ( switchToSaveAsAddRecord )
					GridUtilities.NotifyCalcAdapter( dp, this, "IsAddRecord", null );
			}

			return true;
		}
		#endregion // CommitChanges

		#region CreateCellCollection

		/// <summary>
		/// Creates the <see cref="CellCollection"/> instance associated with this record.
		/// </summary>
		/// <returns>The created instance of the cell collection</returns>
		internal virtual CellCollection CreateCellCollection( )
		{
			return new CellCollection( this );
		}

		#endregion // CreateCellCollection

		#region DeleteHelper

		internal void DeleteHelper()
		{
			if (this.ParentCollection == null)
				return;

			// Let the RecordManager handle the deletion.
			this.ParentCollection.ParentRecordManager.DeleteRecord(this);
		}

		#endregion // DeleteHelper

		#region GetCellClickActionResolved

		internal virtual CellClickAction GetCellClickActionResolved( Field fld )
		{
			return fld.CellClickActionResolved;
		}

		#endregion // GetCellClickActionResolved

		#region GetEditAsTypeResolved

		internal virtual Type GetEditAsTypeResolved( Field fld )
		{
			if ( null == fld )
				return null;

			Cell cell = this.GetCellIfAllocated( fld );
			if ( null != cell )
				return cell.EditAsTypeResolved;

			return fld.EditAsTypeResolved;
		}

		#endregion // GetEditAsTypeResolved

		#region GetEditorTypeResolved

		internal virtual Type GetEditorTypeResolved( Field fld )
		{
			if ( null == fld )
				return null;

			Cell cell = this.GetCellIfAllocated( fld );
			if ( null != cell )
				return cell.EditorTypeResolved;

			return fld.EditorTypeResolved;
		}

		#endregion // GetEditorTypeResolved

		#region GetFieldForPropertyDescriptor

		internal Field GetFieldForPropertyDescriptor( string propertyDescriptorName )
		{
			FieldLayout fl = this.FieldLayout;
			FieldCollection fields = GridUtilities.GetFields( fl );

			if ( null != fields )
			{
				int i = fields.IndexOf( propertyDescriptorName );

				if ( i >= 0 )
					return fields[i];

				// Fall back on the unbound fields if a regular field doesn't exist for the specified 
				// property name.
				// 
				return Synetors.Windows.DataPresenter.FieldLayout.LayoutPropertyDescriptorProvider.GetUnboundFieldWithPropertyDescriptor( 
					this, propertyDescriptorName );
			}

			return null;
		}

		#endregion // GetFieldForPropertyDescriptor

		#region GetIsEditingAllowed

		internal virtual bool GetIsEditingAllowed( Field fld )
		{
			if (fld == null)
				return false;

			if ( false == fld.AllowEditResolved )
				return false;

			// there must be an editor to edit with
			//
			Type editorType = this.GetEditorTypeResolved( fld );
			if ( null == editorType ) 
				return false;

			if ( ! this.IsEnabledResolved)
				return false;

			// check whether the property descriptor supports it
			//
			FieldLayout.LayoutPropertyDescriptorProvider fldLayoutProvider = this.PropertyDescriptorProvider;
			FieldLayout.FieldDescriptor fieldDescriptor = null;
			if ( null != fldLayoutProvider )
			{
				fieldDescriptor = fldLayoutProvider.GetFieldDescriptor( fld );

				if ( fieldDescriptor != null )
				{
					// get the underlying PropertyDescriptor which will do the editing
					PropertyDescriptor basePropertyDescriptor = fieldDescriptor.PropertyDescriptor;

					if ( null != basePropertyDescriptor )
					{
						if ( basePropertyDescriptor is ValuePropertyDescriptor )
						{
							RecordManager rm = this.ParentCollection.ParentRecordManager;

							if ( this.IsAddRecordTemplate || this.IsAddRecord )
							{
								if ( ! rm.DataSourceAllowsAddNew )
									return false;
							}
							else
							{
								if ( ! rm.DataSourceAllowsEdit )
									return false;
							}
						}
						else
						{
							if ( basePropertyDescriptor.IsReadOnly )
								return false;
						}
					}

					// Don't permit editing columns that have an expression.
					//
					DataColumn dataColumn = fieldDescriptor.DataColumn;
					// Columns computed by an expression are read only.
					if ( null != dataColumn
						&& null != dataColumn.Expression
						&& dataColumn.Expression.Length > 0 )
						return false;
				}
			}

			// check the datasource to see if it permits editing
			// 
			if ( this.IsAddRecord )
				return true;
			else
				return this.ParentCollection.ParentRecordManager.DataSourceAllowsEdit;
		}

		#endregion // GetIsEditingAllowed

		#region GetObjectForRecordComparison

		internal static object GetObjectForRecordComparision( object listObject )
		{
			return Synetors.Windows.Internal.DataBindingUtilities.GetObjectForComparison( listObject );
		}

		#endregion // GetObjectForRecordComparison

		#region GetPropertyDescriptor

		internal PropertyDescriptor GetPropertyDescriptor( Field fld )
		{
			FieldLayout.LayoutPropertyDescriptorProvider propertyProvider = this.PropertyDescriptorProvider;

			if ( null != propertyProvider )
			{
				FieldLayout.FieldDescriptor fldDescriptor = propertyProvider.GetFieldDescriptor( fld );
				if ( null != fldDescriptor )
				{
					return fldDescriptor.PropertyDescriptor;
				}
			}

			return null;
		}

		#endregion // GetPropertyDescriptor

		#region InitializeDataItem

		internal void InitializeDataItem( object dataItem, int dataItemIndex )
		{
			// A provider that does not fit the new item is replaced before the item is set, so
			// fields resolve against the right properties.
			if ( null != this.PropertyDescriptorProvider 
				&& ! this.PropertyDescriptorProvider.Provider.IsCompatibleItem( dataItem, this.RecordManager.DataSource ) )
				this._propertyDescriptorProvider = this.FieldLayout.GetProvider( 
					this.DataPresenter.FieldLayouts.GetPropertyDescriptorProvider( dataItem, this.RecordManager.DataSource ) );

			this._dataItemIndex = dataItemIndex;
			this.SetDataItemHelper( dataItem );
		}
		#endregion // InitializeDataItem

		#region InternalSetDataChanged

		internal void InternalSetDataChanged( bool value, bool calledFromCellEditValueChanged = false )
		{
			// The commit attempt flag follows every call, even when the main flag is unchanged.
			if ( this._isDataChangedSinceLastCommitAttempt != value )
			{
				this._isDataChangedSinceLastCommitAttempt = value;
			}

			if ( this._isDataChanged != value )
			{
				this._isDataChanged = value;

				// Unless the change is coming from a cell edit, remember that the data was 
				// changed other than through a cell.
				// 
				if ( this._isDataChanged )
				{
					if ( ! this._isDataChangedNotThruCellEdit )
						this._isDataChangedNotThruCellEdit = ! calledFromCellEditValueChanged;
				}
				else
					this._isDataChangedNotThruCellEdit = false;

				// when the data changed flag is turned off reset the cells
				if ( false == value && null != this._cells )
				{
					int count = this._cells.Count;
					for ( int i = 0; i < count; i++ )
					{
						Cell cell = this._cells.GetCellIfAllocated( i );
						if ( null != cell )
							cell.InternalSetDataChanged( false );
					}
				}

				this.RaisePropertyChangedEvent( "IsDataChanged" );
			}
		}

		#endregion // InternalSetDataChanged

		#region InternalSetIsDeleted
		internal void InternalSetIsDeleted()
		{
			this._isDeleted = true;
		}
		#endregion // InternalSetIsDeleted

		#region IsCellEnabled

		internal bool IsCellEnabled( Field fld, Cell cell, bool calledFromIsEnabledCore = false )
		{
			if ( ! this.IsEnabledResolved )
				return false;

			// Special case filter records
			//
			bool isFilterRecord = this.RecordType == RecordType.FilterRecord;
			if (isFilterRecord)
			{
				FilterOperandUIType uiType = fld.FilterOperandUITypeResolved;

				if (uiType == FilterOperandUIType.None ||
					uiType == FilterOperandUIType.Disabled)
					return false;
			}

			// Don't allocate cells that are not allocated yet.
			// 
			if ( null == cell )
				cell = this.GetCellIfAllocated( fld );

			CellValuePresenter cvp = null;

			if ( fld.HasCellBindings )
				cvp = CellValuePresenter.FromRecordAndField( this, fld );
			else if ( null != cell )
				cvp = cell.AssociatedCellValuePresenterInternal;

			if ( null != cvp )
			{
				// If the cell value presenter is not being displayed then 
				// don't allow editing.
				if ( ! calledFromIsEnabledCore && Visibility.Visible != cvp.Visibility )
					return false;

				if ( ! calledFromIsEnabledCore && ! cvp.IsEnabled )
					return false;
			}

			if ( null != cell )
			{
				if ( cell.IsEnabled.HasValue )
					return cell.IsEnabled.Value;
			}

			// Without a presenter, the cell bindings decide the enabled state.
			if ( null == cvp && ! calledFromIsEnabledCore && fld.HasCellBindings 
				&& ! fld.CellBindings.IsCvpEnabled( this ) )
				return false;

			if (isFilterRecord)
				return true;

			// Cells of an add record use the IsEnabledInAddRecord setting.
			//
			if ( !this._isAddRecord )
				return fld.IsEnabled;
			else
				return fld.IsEnabledInAddRecord;
		}

		#endregion IsCellEnabled

		#region IsCellTabStop

		internal bool IsCellTabStop( Field fld, Cell cell = null )
		{
			if ( ! this.IsEnabledResolved )
				return false;

			// Don't allocate cells that are not allocated yet.
			// 
			if ( null == cell )
				cell = this.GetCellIfAllocated( fld );

			if ( ! this.IsCellEnabled( fld, cell, false ) )
				return false;

			CellValuePresenter cvp = null;

			// Prefer the cell's own IsTabStop setting.
			// 
			if ( null != cell )
			{
				if ( cell.IsTabStop.HasValue )
					return cell.IsTabStop.Value;

				if ( fld.HasCellBindings )
					cvp = cell.AssociatedCellValuePresenterInternal;
			}
			else if ( fld.HasCellBindings )
			{
				cvp = CellValuePresenter.FromRecordAndField( this, fld );
			}

			if ( fld.HasCellBindings )
			{
				if ( null != cvp )
				{
					if ( ! cvp.IsTabStop )
						return false;
				}
				else
				{
					if ( ! fld.CellBindings.IsCvpTabStop( this ) )
						return false;
				}
			}

			if (this.RecordType == RecordType.FilterRecord)
				return true;

			// Cells of an add record use the IsTabStopInAddRecord setting.
			//
			if ( ! this._isAddRecord )
				return fld.IsTabStop;
			else
				return fld.IsTabStopInAddRecord;
		}

		#endregion // IsCellTabStop

		#region IsDataChangedSinceLastCommitAttempt

		internal bool IsDataChangedSinceLastCommitAttempt
		{
			get
			{
				return this._isDataChangedSinceLastCommitAttempt;
			}
			set
			{
				this._isDataChangedSinceLastCommitAttempt = value;
			}
		}

		#endregion // IsDataChangedSinceLastCommitAttempt

		#region IsDataItemEqual

		internal bool IsDataItemEqual( object dataItem, IEqualityComparer<object> comparer )
		{
			return comparer.Equals( this.DataItemForComparison, DataRecord.GetObjectForRecordComparision( dataItem ) );
		}

		#endregion // IsDataItemEqual

		#region IsFirstDisplayedCell

		internal bool IsFirstDisplayedCell( Cell cell )
		{
			return null != cell 
				&& null != this._cells
				&& cell.Record == this
				&& cell.Field == this.FirstDisplayedField;
		}

		#endregion // IsFirstDisplayedCell

		#region IsLastDisplayedCell

		internal bool IsLastDisplayedCell( Cell cell )
		{
			return null != cell 
				&& null != this._cells
				&& cell.Record == this
				&& cell.Field == this.LastDisplayedField;
		}

		#endregion // IsLastDisplayedCell

		#region OnEditValueChanged
		// Checks for a new add record and then sets the data changed flag.
		// 
		internal bool OnEditValueChanged( bool addToUndo, bool calledFromCellEditValueChanged = false )
		{
			return this.OnEditValueChanged( addToUndo, 0, calledFromCellEditValueChanged );
		}

		internal bool OnEditValueChanged( bool addToUndo, int recordOnTopOffset, bool calledFromCellEditValueChanged = false )
		{
			// Only evaluate when the data changed flag changes from false to true.
			// 
			if ( !this._isDataChanged )
			{
				// Guards against re-entry while the add record raises events or creates its item.
				if ( !GridUtilities.Antirecursion.Enter( this, "OnEditValueChanged", true ) )
					return false;

				try
				{
					bool recordAdded = false;

					// The first edit of an add template raises RecordAdding and, when not
					// cancelled, creates the item in the data source.
					if ( IsAddRecord && null == this._dataItem )
					{
						RecordAddingEventArgs args = new RecordAddingEventArgs( this );
						DataPresenterBase dataPresenter = this.DataPresenter;

						dataPresenter.RaiseRecordAdding( args );

						if ( args.Cancel )
						{
							// Exit the cell edit mode when the adding is cancelled.
							// 
							Cell cell = dataPresenter.ActiveCell;
							if ( null != cell && cell.Record == this && cell.IsInEditMode )
								cell.EndEditMode( false, true );

							return false;
						}

						RecordManager recordManager = this.ParentCollection.ParentRecordManager;
						bool suspendedInitializeRecord = dataPresenter.SuspendInitializeRecordFor( this );
						try
						{
							this.SetDataItemHelper( recordManager.AddNew( recordOnTopOffset ) );

							recordManager.InitializeAddRecordCellValuesFromCache( this );

							// create undo data for the addition
							if ( addToUndo && dataPresenter.IsUndoEnabled )
								dataPresenter.History.AddUndoActionInternal( new DeleteRecordsAction( dataPresenter, new Record[] { this }, false ) );

							this.RefreshCellValues( false, false );	

							// Reset the underlying data version number so the data of the record is up-to-date.
							// 
							this._underlyingDataVersion = recordManager.UnderlyingDataVersion;
						}
						finally
						{
							// The return value is true when initialization was already suspended;
							// only a suspension started here is resumed, and InitializeRecord is
							// raised then.
							if ( ! suspendedInitializeRecord )
							{
								dataPresenter.ResumeInitializeRecordFor( this );
								this.FireInitializeRecord( false, false );
							}
						}

						recordAdded = true;
					}

					this.InternalSetDataChanged( true, calledFromCellEditValueChanged );

					if ( recordAdded )
					{
						this.DirtyScrollCount( );

						this.DataPresenter.RaiseRecordAdded( new RecordAddedEventArgs( this ) );
					}
				}
				finally
				{
					GridUtilities.Antirecursion.Exit( this, "OnEditValueChanged" );
				}
			}

			return true;
		}
		#endregion // OnEditValueChanged

		#region OnIsNestedDataDisplayEnabledChanged
		// When nested data display gets disabled, collapse the record.
		//
		internal void OnIsNestedDataDisplayEnabledChanged( )
		{
			if ( this.IsExpanded && !this.DataPresenter.IsNestedDataDisplayEnabled )
				this.IsExpanded = false;

			this.DirtyScrollCount( );

			this.RaisePropertyChangedEvent( "ExpansionIndicatorVisibility" );

			this.RaisePropertyChangedEvent("IsExpanded");
		}
		#endregion // OnIsNestedDataDisplayEnabledChanged

		#region ProcessPendingChanges

		internal void ProcessPendingChanges( bool discardChanges, bool recursive )
		{
			// Only records with an open edit or an add record holding an item have changes to
			// commit or discard.
			if ( this._beginEditCalled || ( this._isAddRecord && null != this._dataItem ) )
			{
				if ( discardChanges )
					this.CancelUpdate( );
				else
					this.Update( );
			}

			if ( ! recursive || ! this.HasExpandableFieldRecords )
				return;

			foreach ( ExpandableFieldRecord efr in this.ChildRecords.SparseArray.NonNullItems )
			{
				RecordManager childRM = efr.ChildRecordManagerIfNeeded;
				if ( null != childRM )
					childRM.UpdateRecordsWithPendingChanges( discardChanges, true );
			}
		}

		#endregion // ProcessPendingChanges

		#region RefreshCellValue
		internal void RefreshCellValue(string propertyDescriptorName, bool raiseInitializeRecord, bool isRecordPresenterDeactivated)
		{
			Field field = GetFieldForPropertyDescriptor(propertyDescriptorName);
			if (field == null)
				return;

			RefreshCellValue( field, raiseInitializeRecord, isRecordPresenterDeactivated );
		}

		internal void RefreshCellValue( Field fld, bool raiseInitializeRecord, bool isRecordPresenterDeactivated )
		{
			FieldLayout fieldLayout = this.FieldLayout;

			if ( null == fieldLayout )
				return;

			// Only unbound cells cache values.
			// 
			if ( FieldBindingType.Unbound == fld.BindingType )
			{
				UnboundCell cell = this.GetCellIfAllocated( fld ) as UnboundCell;
				if ( null != cell )
					cell.RefreshCellValue( );
			}

			RecordManager rm = this.RecordManager;
			if ( null != rm )
				rm.OnDataChanged( DataChangeType.CellDataChange, this, fld );

			CellValuePresenter editableControl = CellValuePresenter.FromRecordAndField( this, fld );

			object cellValue = null;
			if ( null != editableControl )
			{
				cellValue = this.GetCellValue( fld, CellValueType.EditAsType );

				if ( fld.IsMergingCells )
				{
					Panel panel = MergedCellOverlayPanel.GetMergedCellOverlayPanel( editableControl );
					if ( null != panel )
						panel.InvalidateMeasure( );
				}

				if ( isRecordPresenterDeactivated )
					editableControl.MarkValueDirty( );
				else
					editableControl.SetValueInternal( cellValue, false );
			}

			// The field being written is skipped, since SetCellValue updates it itself.
			if ( fld != this._ignoreChangeNotificationsForField )
			{
				this.RefreshCellValueHelper( fld, cellValue );

				this.RefreshDataErrorInfo( fld, false, true );
			}

			if ( raiseInitializeRecord )
				FireInitializeRecord( true, fld.IsSortOrGroupBy );
		}

		internal void RefreshCellValueHelper( Field fld, object cellValue )
		{
			// For expandable fields, child managers rebind to the new value; when no child records
			// exist, only the tracking cache is dropped.
			if ( fld.IsExpandableByDefault && fld.IsExpandableResolved )
			{
				if ( null != this.ChildRecordsIfAllocated )
				{
					ExpandableFieldRecordCollection expFieldRcds = this.ChildRecords;

					int index = expFieldRcds.IndexOf( fld );
					if ( index >= 0 )
					{
						ExpandableFieldRecord efr = expFieldRcds[index];
						RecordManager eRM = efr.ChildRecordManagerIfAllocated;
						if ( null != eRM )
						{
							if ( null == cellValue )
								cellValue = this.GetCellValue( efr.Field, true );

							eRM.DataSource = cellValue as IEnumerable;
						}
						else
						{
							efr.OnDataChanged( );
						}
					}
				}
				else
				{
					this.OnEnumerableCellDataChanged( );
				}
			}
			else
			{
				if ( FieldBindingType.Unbound != fld.BindingType )
				{
					Cell cell = this.GetCellIfAllocated( fld );
					if ( null != cell )
						cell.RaiseValueChangedNotifications( );
				}

				// Don't raise the data value changed again for the cell that raised it last and
				// is still in edit mode.
				//
				if ( null == this.DataPresenter.CellRaisedDataValueChanged 
					|| false == object.Equals( this.DataPresenter.CellRaisedDataValueChanged, this.GetCellIfAllocated( fld ) )
					|| ! this.DataPresenter.CellRaisedDataValueChanged.IsInEditMode )
				{
					this.DataValueChangedHelper( fld );
				}
				else
				{
					this.DataPresenter.CellRaisedDataValueChanged = null;
				}
			}
		}
		#endregion // RefreshCellValue

		#region RefreshCellValues

		internal void RefreshCellValues( bool excludeUnboundFields, bool raiseInitializeRecord )
		{
			this.RefreshCellValues( excludeUnboundFields, raiseInitializeRecord, true );
		}

		internal void RefreshCellValues( List<Field> fields, bool raiseInitializeRecord )
		{
			bool hasChanged = false;

			RecordPresenter rp = this.AssociatedRecordPresenter;
			bool isRecordPresenterInactive = null != rp && rp.IsDeactivated;

			foreach ( Field fld in fields )
			{
				hasChanged = hasChanged || fld.IsSortOrGroupBy;

				this.RefreshCellValue( fld, false, isRecordPresenterInactive );
			}

			if ( raiseInitializeRecord )
				this.FireInitializeRecord( true, hasChanged );
		}

		internal void RefreshCellValues( bool excludeUnboundFields, bool raiseInitializeRecord,
			bool reinitializeExpandableFields )
		{
			this.RefreshCellValues( excludeUnboundFields, raiseInitializeRecord, reinitializeExpandableFields, false );
		}

		internal void RefreshCellValues( bool excludeUnboundFields, bool raiseInitializeRecord,
			bool reinitializeExpandableFields, bool fromDataSourceReset )
		{
			RecordPresenter rp = this.AssociatedRecordPresenter;
			bool rpInactive = null != rp && rp.IsDeactivated;
			bool rpMaterialized = null != rp;

			bool hasExpandableFields = false;
			bool hasChanged = false;

			// Data value changed notifications are not raised for the record whose changes are being discarded.
			DataPresenterBase dp = this.DataPresenter;
			// A record whose changes are being discarded raises no data value changed events.
			bool raiseDataValueChanged = null != dp && this != dp._recordWhoseChangesAreBeingDiscarded;
			RecordManager rm = this.RecordManager;

			// iterate thru all the fields and refresh the cell values
			foreach ( Field fld in this.FieldLayout.Fields )
			{
				// Collapsed fields not used for sorting, grouping or filtering are skipped
				// entirely, so they receive no refresh or notification.
				if ( fld.VisibilityResolved == Visibility.Collapsed
					&& ! fld.IsSortOrGroupBy
					&& ( null == rm || ! rm.IsFieldUsedinFilterCriteria( fld ) ) )
					continue;

				if ( fld.IsExpandableResolved )
				{
					if ( fld.IsExpandableByDefault )
						hasExpandableFields = true;
				}
				else
				{
					// Don't notify the record manager during a data source reset or for an add record.
					// 
					if ( null != rm && ! fromDataSourceReset && ! this.IsAddRecord )
					{
						if ( ! excludeUnboundFields || FieldBindingType.Unbound != fld.BindingType )
							rm.OnDataChanged( DataChangeType.CellDataChange, this, fld );
					}

					if ( FieldBindingType.Unbound == fld.BindingType )
					{
						if ( fromDataSourceReset || ! excludeUnboundFields )
						{
							UnboundCell unboundCell = this.GetCellIfAllocated( fld ) as UnboundCell;
							if ( null != unboundCell )
							{
								// Refresh the unbound cell's bindings
								unboundCell.RefreshBindings( );

								CellValuePresenter.SyncValueWithCellValue( this, fld, rpInactive );
							}
						}

						if ( excludeUnboundFields )
							continue;
					}

					if ( fld != this._ignoreChangeNotificationsForField )
					{
						Cell cell = this.GetCellIfAllocated( fld );
						if ( null != cell )
							cell.RaiseValueChangedNotifications( );
					}

					if ( rpMaterialized )
						CellValuePresenter.SyncValueWithCellValue( this, fld, rpInactive );

					if ( raiseDataValueChanged )
						this.DataValueChangedHelper( fld );

					hasChanged = hasChanged || fld.IsSortOrGroupBy;
				}
			}

			if ( hasExpandableFields
				&& reinitializeExpandableFields
				&& null != this.ChildRecordsIfAllocated
				&& this.DataPresenter.IsNestedDataDisplayEnabled )
			{
				foreach ( ExpandableFieldRecord child in this.ChildRecords )
				{
					RecordManager childRecordManager = 
						child.ChildRecordManagerIfAllocated;

					if ( null != childRecordManager )
					{
						// The child's notification setting decides whether a non-specific change
						// rebinds its manager.
						switch (child.Field.NonSpecificNotificationBehaviorResolved)
						{
							case NonSpecificNotificationBehavior.BypassIfEnumerable:
								continue;
							case NonSpecificNotificationBehavior.BypassIfBindingList:
								if (childRecordManager.BindingList != null)
									continue;
								break;
							case NonSpecificNotificationBehavior.BypassIfObservable:
								if (childRecordManager.IsObservable)
									continue;
								break;
							case NonSpecificNotificationBehavior.RefreshValue:
								break;
						}

						childRecordManager.DataSource = 
							this.GetCellValue( child.Field, true ) as IEnumerable;
					}
					else
					{
						child.OnDataChanged( );
					}
				}
			}
			else
			{
				this.OnEnumerableCellDataChanged( );
			}

			this.RefreshDataErrorInfo( (Field)null, false );

			this.ClearSizeToContentManager( (Cell)null );

			if ( raiseInitializeRecord )
				this.FireInitializeRecord( true, hasChanged );
		}
		#endregion // RefreshCellValues

		#region RefreshDataErrorInfo

		internal void RefreshDataErrorInfo( Field fld, bool excludeUnboundFields )
		{
			this.RefreshDataErrorInfo( fld, excludeUnboundFields, null );
		}

		internal void RefreshDataErrorInfo( Field fld, bool excludeUnboundFields, bool? raiseRecordError )
		{
			if ( null != fld )
			{
				if ( ! excludeUnboundFields || FieldBindingType.Unbound != fld.BindingType )
				{
					Cell cell = this.GetCellIfAllocated( fld );
					if ( null != cell )
					{
						cell.RaiseDataErrorNotifications( );
					}
					else
					{
						CellValuePresenter cvp = CellValuePresenter.FromRecordAndField( this, fld );
						if ( null != cvp )
							cvp.UpdateDataError( );
					}
				}
			}

			// By default the record level error is refreshed only when all fields are refreshed.
			// 
			if ( raiseRecordError.HasValue ? raiseRecordError.Value : null == fld )
			{
				if ( this.HasListeners && this.IsRecordDataErrorInfoSupported )
				{
					this.RaisePropertyChangedEvent( "DataError" );
					this.RaisePropertyChangedEvent( "HasDataError" );
				}

				DataRecordPresenter drp = this.AssociatedRecordPresenter as DataRecordPresenter;
				if ( null != drp )
				{
					if ( this.IsRecordDataErrorInfoSupported )
						drp.UpdateDataError( );

					if ( null == fld )
					{
						FieldCollection fields = GridUtilities.GetFields( this.FieldLayout );
						if ( null != fields )
						{
							foreach ( Field field in fields )
							{
								if ( null != field )
									this.RefreshDataErrorInfo( field, excludeUnboundFields );
							}
						}
					}
				}
			}
		}

		#endregion // RefreshDataErrorInfo

		#region RefreshDataItem

		// Invalidates the cached data item so it gets refetched from the list.
		internal void RefreshDataItem( )
		{
			// Decrementing the cached version makes it differ from the record manager's current
			// version, so the next DataItem read refetches the item from the list by
			// DataItemIndex.
			this._underlyingDataVersion--;
		}

		#endregion // RefreshDataItem

		#region ResetAreAllUnboundFormulaCellsSetFlag

		internal void ResetAreAllUnboundFormulaCellsSetFlag()
		{
			this._areAllUnboundFormulaCellsSet = null;
		}

		#endregion //ResetAreAllUnboundFormulaCellsSetFlag

		#region UnDelete

		internal void UnDelete( )
		{
			if ( this._isDeleted )
			{
				this._isDeleted = false;
				if (this.DataItem != null)
				{
					this.RefreshCellValues(false, false);
					this.OnPropertyChanged("IsDeleted");
				}
			}
		} 

		#endregion // UnDelete

		#region Update

		internal virtual bool Update( out DataErrorInfo errorInfo )
		{
			errorInfo = null;

			if ( ! this.IsDataChanged )
				return true;

			// If the changes were made through cells and none of the cells hold a change 
			// anymore, there is nothing to commit.
			// 
			if ( ! this._isDataChangedNotThruCellEdit && ! this.HasAtLeastOneCellWithDataChanged )
			{
				this.CancelEdit( );
				return true;
			}

			RecordUpdatingEventArgs updatingArgs = new RecordUpdatingEventArgs( this );
			this.DataPresenter.RaiseRecordUpdating( updatingArgs );

			// A handler may keep the changes uncommitted or discard them; either way the result is
			// false.
			switch ( updatingArgs.Action )
			{
				case RecordUpdatingAction.CancelUpdateRetainChanges:
					return false;
				case RecordUpdatingAction.CancelUpdateDiscardChanges:
					this.CancelUpdate( );
					return false;
				default:
					bool committed = this.CommitChanges( out errorInfo );
					if ( committed )
						this.DataPresenter.RaiseRecordUpdated( new RecordUpdatedEventArgs( this ) );

					return committed;
			}
		}

		#endregion // Update

		#region VerifyHookedINPC

		internal void VerifyHookedINPC()
		{
			if (!this._isHookedToDataItemPropertyChangedEvent)
				VerifyDataItemNotifyChangeStatus();
		}

		#endregion //VerifyHookedINPC

		#region WasBeginEditCalled
		internal bool WasBeginEditCalled
		{
			get
			{
				return this._beginEditCalled;
			}
		} 
		#endregion // WasBeginEditCalled

		#region ClearChildDataCache

		private void ClearChildDataCache( bool unwireEvents )
		{
			if ( null == this._trackingInfos )
				return;

			if ( unwireEvents )
			{
				foreach ( ExpandableFieldRecord.ChildDataTrackingInfo trackingInfo in this._trackingInfos )
				{
					if ( null != trackingInfo )
						trackingInfo.Unwire( this );
				}
			}

			this._trackingInfos = null;
		} 
		#endregion // ClearChildDataCache

		#region DataValueChangedHelper

		private void DataValueChangedHelper(Field fld)
		{
			if ( fld.DataValueChangedNotificationsActiveResolved == false )
				return;

			if ( fld.DataValueChangedScopeResolved  == DataValueChangedScope.OnlyRecordsInView && null == this.AssociatedRecordPresenter )
				return;

			Cell cell = this.Cells[fld];
			DataPresenterBase dataPresenter = this.DataPresenter;

			cell.AddDataValueChangedHistoryEntryForCurrentValue( );

			if ( null != dataPresenter )
			{
				dataPresenter.CellRaisedDataValueChanged = cell;

				DataValueChangedEventArgs args =
					new DataValueChangedEventArgs( this, fld, cell.AssociatedCellValuePresenter, cell.DataValueInfoHistoryCache );
				dataPresenter.RaiseDataValueChanged( args );
			}
		}
		#endregion // DataValueChangedHelper

		#region GetChildRcdCollection

		private ExpandableFieldRecordCollection GetChildRcdCollection( bool alwaysCreateIfEnumerable )
		{
			if ( null == this._expandableFieldRecords )
			{
				FieldCollection flds = this.FieldLayout.Fields;
				int cnt = flds.ExpandableFieldsCount;

				// A collection is always created for DataRowView items or when asked for.
				// Otherwise it is created only when some child data wants it, and until then child
				// lists are tracked.
				if ( cnt < 1 && ! alwaysCreateIfEnumerable )
					return null;

				bool hasExpandableFieldRecord = false;
				bool forceCreate = alwaysCreateIfEnumerable;

				if ( this._dataItem is DataRowView )
				{
					forceCreate = true;
				}
				else if ( ! alwaysCreateIfEnumerable )
				{
					if ( null != this._trackingInfos )
					{
						// Tracking that already covers every expandable field means the children
						// have been checked and there is still no collection.
						if ( this._trackingInfos.Length == cnt )
							return null;

						this.ClearChildDataCache( true );
					}

					if ( null == this._trackingInfos )
					{
						this._trackingInfos = new ExpandableFieldRecord.ChildDataTrackingInfo[ cnt ];

						// Iterate over a local reference; if the tracking infos get reset while 
						// initializing, stop.
						// 
						ExpandableFieldRecord.ChildDataTrackingInfo[] localTrackingInfos = this._trackingInfos;

						int i = 0;
						for ( int j = this.FieldLayout.Fields.Count, n = 0; n < j; n++ )
						{
							if ( flds[n].IsExpandableResolved )
							{
								ExpandableFieldRecord.ChildDataTrackingInfo trackingInfo = new ExpandableFieldRecord.ChildDataTrackingInfo(
									this.GetCellValue( flds[ n ], true ) as IEnumerable );

								if ( null != trackingInfo._childData )
								{
									hasExpandableFieldRecord  = true;
									forceCreate = trackingInfo.Initialize( this.DataPresenter, alwaysCreateIfEnumerable ) || forceCreate;
								}

								// Work done while initializing can clear the tracking array; the
								// loop then stops and the result is dropped.
								if ( localTrackingInfos != this._trackingInfos )
									break;

								this._trackingInfos[ i ] = trackingInfo;									

								if ( ++i == cnt )
									break;
							}
						}

						if ( localTrackingInfos != this._trackingInfos )
							hasExpandableFieldRecord = false;
					}
				}

				if ( forceCreate )	
				{
					this._expandableFieldRecords = new ExpandableFieldRecordCollection( this, 
						this.ParentCollection.ParentRecordManager, this.FieldLayout );
					// After creation, the tracking handlers are unwired only when no child data
					// was tracked.
					this.ClearChildDataCache( ! hasExpandableFieldRecord );
				}
				else if ( hasExpandableFieldRecord && null != this._trackingInfos )
				{
					// No expandable field records were created, so wire to the underlying
					// children in case their data get populated.
					// 
					foreach ( ExpandableFieldRecord.ChildDataTrackingInfo trackingInfo in this._trackingInfos )
					{
						trackingInfo.Wire( this );
					}
				}

				if ( null != this._expandableFieldRecords )
				{
					this._expandableFieldRecords.VerifyChildren();
				}
			}

			return this._expandableFieldRecords;
		}

		#endregion //GetChildRcdCollection

		#region GetDataErrorInfo

		private IDataErrorInfo GetDataErrorInfo( )
		{
			return this.DataItem as IDataErrorInfo;
		}

		#endregion //GetDataErrorInfo
		
		#region HookNotifyDataErrorInfoConditionally

		private void HookNotifyDataErrorInfoConditionally()
		{		
			if ( null != this.DataItem && null != GridUtilities.ErrorsChangedEventManager_Type
				&& null != GridUtilities.INotifyDataErrorInfo_Type
				&& GridUtilities.INotifyDataErrorInfo_Type.IsAssignableFrom( this.DataItem.GetType( ) ) )
			{
				// ErrorsChanged is handled only while a presenter shows the record; when the
				// presenter goes away, the handler is removed.
				if (this.AssociatedRecordPresenter != null)
				{
					if (this._errorsChangedDelegate == null)
					{
						// The method info is cached once for all records; each record gets its own
						// delegate of the event's handler type.
						if ( _OnErrorsChangedMethod == null )
						{					
							Action<object, EventArgs> act			= this.OnErrorsChanged;
							_OnErrorsChangedMethod	= act.Method;
						}

						this._errorsChangedDelegate = Delegate.CreateDelegate(GridUtilities.INotifyDataErrorInfo_EventHandler_Type, this, _OnErrorsChangedMethod);
					}

					GridUtilities.AddErrorsChangedHandler.Invoke( null, new object[] { this.DataItem, this._errorsChangedDelegate } );
				}
				// Unhook the delegate if the record presenter has been disassociated.
				// 
				else if ( null != this._errorsChangedDelegate )
				{
					GridUtilities.RemoveErrorsChangedHandler.Invoke( null, new object[] { this.DataItem, this._errorsChangedDelegate } );
				}
			}
		}

		private void UnhookNotifyDataErrorInfo()
		{
			if ( null != this._errorsChangedDelegate && null != this.DataItem
				&& null != GridUtilities.INotifyDataErrorInfo_Type
				&& GridUtilities.INotifyDataErrorInfo_Type.IsAssignableFrom(this.DataItem.GetType()) )
			{
				GridUtilities.RemoveErrorsChangedHandler.Invoke( null, new object[] { this.DataItem, this._errorsChangedDelegate } );
			}
		}

		#endregion //HookNotifyDataErrorInfoConditionally

		#region OnEnumerableCellDataChanged
		internal void OnEnumerableCellDataChanged( )
		{
			// Clear out the tracking infos cache.
			// 
			if ( null != this._trackingInfos )
			{
				this.ClearChildDataCache( true );

				if ( this.IsExpanded )
				{
					ViewableRecordCollection vr = this.ViewableChildRecordsIfNeeded;
					if ( null != vr )
						this.DirtyScrollCount( );
				}
			}
		} 
		#endregion // OnEnumerableCellDataChanged

		#region OnErrorsChanged

		private void OnErrorsChanged(object sender, EventArgs e)
		{
			FieldLayout fieldLayout = this.FieldLayout;

			if ( null != fieldLayout )
			{
				SupportDataErrorInfo supportDataErrorInfo =
					fieldLayout.SupportDataErrorInfoResolved;

				if ( supportDataErrorInfo == SupportDataErrorInfo.RecordsOnly
					|| supportDataErrorInfo == SupportDataErrorInfo.RecordsAndCells )
				{
					if ( this.HasListeners )
					{
						this.RaisePropertyChangedEvent( "DataError" );
						this.RaisePropertyChangedEvent( "HasDataError" );

						// Update the error properties of the record selector
						RecordSelector.UpdateDataErrorDisplayModeProperties(this, this.AssociatedRecordPresenter);
					}
				}

				if ( supportDataErrorInfo == SupportDataErrorInfo.CellsOnly
					|| supportDataErrorInfo == SupportDataErrorInfo.RecordsAndCells )
				{
					CellCollection cells = this.CellsIfAllocated;

					if ( null != cells )
					{
						string propName = GridUtilities.DataErrorsChangedEventArgs_PropertyName_Get.Invoke( e, null ) as string;
						// A blank property name means errors for the whole item, so every
						// allocated cell is refreshed.
						if ( !String.IsNullOrWhiteSpace( propName ) )
						{
							int fldIndex = fieldLayout.Fields.IndexOf( propName );
							if ( fldIndex >= 0 )
							{
								Cell cell = cells.GetCellIfAllocated( fldIndex );

								if ( null != cell )
									cell.RaiseDataErrorNotifications();
							}
						}
						else
						{
							Cell cell = null;
							for ( int i = 0, count = cells.Count; i < count; i++ )
							{
								cell = cells.GetCellIfAllocated( i );
								if ( null != cell )
									cell.RaiseDataErrorNotifications();
							}
						}
					}
				}
			}
		}

		#endregion //OnErrorsChanged

		#region SetDataItemForExternalGroupingTemplate

		internal void SetDataItemForExternalGroupingTemplate( object dataItem )
		{
			this._dataItem				= dataItem;
			this._dataItemForComparison	= DataRecord.GetObjectForRecordComparision( dataItem );
		}

		#endregion //SetDataItemForExternalGroupingTemplate

		#region SetDataItemHelper

		internal void SetDataItemHelper(object dataItem)
		{
			// If the current data item is a wrapper of the new item, then there is nothing to do.
			// Otherwise wrap enumerable items as well.
			//
			if ( this._dataItem is Synetors.Windows.Helpers.EnumerableObjectWrapper )
			{
				if ( ((Synetors.Windows.Helpers.EnumerableObjectWrapper)this._dataItem).Items == dataItem )
					return;

				if ( dataItem is System.Collections.IEnumerable && ! ( dataItem is string ) )
					dataItem = new Synetors.Windows.Helpers.EnumerableObjectWrapper( (System.Collections.IEnumerable)dataItem );
			}

			if (_dataItem != dataItem)
			{
				bool hadDataItem = null != this._dataItem;

				// Error and property change handlers are removed from the old item before it is
				// replaced; removing them later would target the new item.
				if ( null != this._dataItem )
					UnhookNotifyDataErrorInfo();

				if ( hadDataItem && this._isHookedToDataItemPropertyChangedEvent )
				{
					this._isHookedToDataItemPropertyChangedEvent = false;
					PropertyChangedEventManager.RemoveListener( (INotifyPropertyChanged)this._dataItem, this, string.Empty );
				}

				this._dataItem = dataItem;

				this.VerifyDataItemNotifyChangeStatus( );

				// If this wasn't the first set then refresh cell values and 
				// notify the record manager.
				if ( hadDataItem )
				{
					this.RefreshCellValues( false, false );

					this.RaisePropertyChangedEvent("DataItem");

					RecordManager rm = this.RecordManager;
					if ( null != rm )
						rm.OnDataChanged( DataChangeType.RecordDataChange, this, null );

					// For the active record the presenter's active data item is updated and the
					// method returns early. The errors-changed handler is then not hooked for the
					// new item here; the comparison object is set before returning.
					if ( this.IsActive )
					{
						this._dataItemForComparison = DataRecord.GetObjectForRecordComparision( dataItem );

						DataPresenterBase dp = this.DataPresenter;
						if ( null != dp )
							dp.ActiveDataItem = dataItem;

						return;
					}
				}
				else if ( this.IsAddRecord )
				{
					this.RaisePropertyChangedEvent( "DataItem" );
				}

				if ( null != this._dataItem )
					this.HookNotifyDataErrorInfoConditionally( );
			}
			else if ( null != this._dataItem && null != this.AssociatedRecordPresenter )
			{
				this.RaisePropertyChangedEvent( "DataItem" );
			}

			// The comparison object is always recomputed so equality checks and lookups follow the
			// current item.
			this._dataItemForComparison = DataRecord.GetObjectForRecordComparision( dataItem );
		}

		#endregion // SetDataItemHelper

		#region VerifyDataItemNotifyChangeStatus

		private void VerifyDataItemNotifyChangeStatus()
		{
			bool isDynamic = false;
			FieldLayout fl = this.FieldLayout;

			INotifyPropertyChanged npc = this._dataItem as INotifyPropertyChanged;

			if (npc != null && fl != null)
			{
				FieldCollection flds = fl.Fields;

				// Property change events are listened for only when at least one field can read
				// from the item, and only when the data source does not already raise cell value
				// change events; otherwise the record is counted as having skipped listening.
				if ( flds.Count > flds.UnboundFieldsCount 
					|| FieldLayout.LayoutPropertyDescriptorProvider.HasUnboundFieldWithPropertyDescriptor( this ) )
				{
					RecordCollectionBase pc = this.ParentCollection;
					RecordManager rm = null == pc ? null : pc.ParentRecordManager;

					if ( null != rm && ! rm.DataSourceRaisesCellValueChangeEvents )
						isDynamic = true;
				}
				else
				{
					flds.RecordsThatSkippedINPC++;
				}
			}

			// The listener is added or removed only when the wanted state differs from the current
			// one, so it is never registered twice.
			if (isDynamic == this._isHookedToDataItemPropertyChangedEvent)
				return;

			this._isHookedToDataItemPropertyChangedEvent = isDynamic;

			if (isDynamic)
				PropertyChangedEventManager.AddListener(npc, this, string.Empty);
			else
				PropertyChangedEventManager.RemoveListener(npc, this, string.Empty);
		}

		#endregion // VerifyDataItemNotifyChangeStatus

		#region IWeakEventListener implementation

		/// <summary>
		/// Property change notifications are forwarded to the record manager. The first one from a
		/// dynamic item also marks its data as no longer pending.
		/// </summary>
		bool System.Windows.IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(PropertyChangedEventManager))
			{
				PropertyChangedEventArgs ea = e as PropertyChangedEventArgs;

				if (ea != null)
				{
					// The record may have been detached from its record manager.
					// 
					RecordCollectionBase rcb = this.ParentCollection;
					if ( null != rcb )
					{
						RecordManager rm = rcb.ParentRecordManager;
						if ( null != rm )
							rm.OnCellValueChangeNotification( this, ea );
					}

					if ( this.IsDataItemDynamic && this._isDynamicDataPending )
					{
						this._isDynamicDataPending = false;
						this.RaisePropertyChangedEventInternal( "IsDynamicDataPending" );
					}

					return true;
				}
			}

			// A change in a child list can alter which expandable fields have data, so the cached
			// child tracking is dropped.
			if (managerType == typeof(CollectionChangedEventManager) ||
				managerType == typeof(BindingListChangedEventManager))
			{
				// Refresh child records if the underlying list changes.
				// 
				this.OnEnumerableCellDataChanged( );

				return true;
			}

			return false;
		}

		#endregion //IWeakEventListener implementation

		#endregion // Non-Public Methods

		#endregion // Methods

		#region UndoValueMissing

		/// <summary>
		/// A sentinel meaning that no undo value was passed, distinct from null.
		/// </summary>
		internal static object UndoValueMissing = new object( );

		#endregion // UndoValueMissing
	}
}
