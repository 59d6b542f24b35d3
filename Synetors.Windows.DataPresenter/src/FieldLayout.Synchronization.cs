using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Synetors.Collections;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.Internal;
using Synetors.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Synetors.Windows.DataPresenter
{
	/// <summary>
	/// A class that describes the <see cref="Field"/>s that are associated with a set of data records.
	/// </summary>
	public partial class FieldLayout : Synetors.DependencyObjectNotifier
	{
		#region Methods

		#region Public Methods

		#region EnsureUniqueFieldPositions

		/// <summary>
		/// Ensures that all fields are assigned unique row/column positions to accomodate situations where fields were loaded
		/// dynamically and left with default positions
		/// </summary>
		public void EnsureUniqueFieldPositions()
		{
			LayoutInfo layoutInfo = this.GetFieldLayoutInfo(false, false);

			if (layoutInfo != null)
			{
				// Positions are resolved and written back even when nothing moved. Generated
				// styles are invalidated only when EnsureItemsDontOverlap reported a change.
				bool areChangesMade = layoutInfo.EnsureItemsDontOverlap(true);

				this.SetFieldLayoutInfo(layoutInfo, true, false);

				if ( areChangesMade )
					this.InvalidateGeneratedStylesAsnyc(false, false);
			}
		}

		#endregion //EnsureUniqueFieldPositions	
    
		#region InvalidateGroupByCriteria

		/// <summary>
		/// Invalidates the group by criteria so the record manager updates its sorting and placement of records.
		/// </summary>
		public void InvalidateGroupByCriteria()
		{
			// A version bump happens only when there are group-by sort fields; otherwise nothing
			// changes.
			if ( this.HasGroupBySortFields )
				this.BumpGroupByVersion();
		}
		#endregion //InvalidateGroupByCriteria
    
		#region InvalidateSortCriteria

		/// <summary>
		/// Invalidates the sort criteria so the record manager updates its sorting of records.
		/// </summary>
		public void InvalidateSortCriteria()
		{
			this.BumpSortVersion();
		}
		#endregion //InvalidateSortCriteria

		#region ShowCustomFilterSelectionControl

		/// <summary>
		/// Displays a modal ToolWindow that contains a <see cref="CustomFilterSelectionControl"/> that allows the customization of a <see cref="RecordFilter"/>.
		/// </summary>
		/// <param name="recordFilter"><see cref="RecordFilter"/> to be customized.</param>
		/// <param name="recordManager"><see cref="RecordManager"/> whose layout filters should be evaluated to present the list of <see cref="RecordFilter.AvailableValues"/>.</param>
		public void ShowCustomFilterSelectionControl(RecordFilter recordFilter, RecordManager recordManager)
		{
			this.ShowCustomFilterSelectionControlImpl(recordFilter, recordManager);
		}

		/// <summary>
		/// Displays a modal ToolWindow that contains a <see cref="CustomFilterSelectionControl"/> that allows the customization of a cross-field filter in <see cref="CrossFieldRecordFilters"/>.
		/// </summary>
		/// <param name="recordManager"><see cref="RecordManager"/> whose layout filters should be evaluated to present the list of <see cref="RecordFilter.AvailableValues"/>.</param>
		public void ShowCustomFilterSelectionControl(RecordManager recordManager)
		{
			this.ShowCustomFilterSelectionControlImpl(null, recordManager);
		}

		private void ShowCustomFilterSelectionControlImpl(RecordFilter recordFilter, RecordManager recordManager)
		{
			// A RecordFilter must belong to this layout's Fields. Passing null opens the dialog
			// for the cross-field filter group instead.
			if (recordFilter != null && !this.Fields.Contains(recordFilter.Field))
				throw new ArgumentException(DataPresenterBase.GetString("LE_MismatchedFieldLayoutInRecordFilter", recordFilter.Field.Name));

			if (recordManager == null)
				recordManager = DataPresenter.RecordManager;

			CustomFilterSelectionControl customFilterSelectionControl = recordFilter != null
				? new CustomFilterSelectionControl(recordFilter, recordManager)
				: new CustomFilterSelectionControl(this, recordManager);

			CustomFilterSelectionControlOpeningEventArgs args = new CustomFilterSelectionControlOpeningEventArgs(recordFilter, customFilterSelectionControl,
				customFilterSelectionControl.FilterType, this, recordManager);

			DataPresenter.RaiseCustomFilterSelectionControlOpening(args);

			// A handler that sets Cancel prevents the window from ever being created.
			if (args.Cancel)
				return;

			ToolWindow toolWindow = new ToolWindow();
			FrameworkElement owner = DataPresenter;

			toolWindow.Content = customFilterSelectionControl;
			toolWindow.ResizeMode = ResizeMode.CanResizeWithGrip;
			toolWindow.Height = 380;
			toolWindow.SetBinding(ToolWindow.TitleProperty, Utilities.CreateBindingObject(CustomFilterSelectionControl.TitleDescriptionProperty, BindingMode.OneWay, customFilterSelectionControl));
			// Sharing the presenter's resources lets the dialog content resolve the same styles as
			// the grid.
			toolWindow.Resources = DataPresenter.Resources;

			toolWindow.WindowStartupLocation = ToolWindowStartupLocation.CenterOwnerWindow;

			toolWindow.Loaded += (sender, e) =>
				{
					// Focus is moved at Loaded priority, after layout. The measured size is then
					// fixed as an explicit Width and Height so later content changes do not resize
					// the window.
					DispatcherOperationCallback mergedFiltersHandler = (param) =>
						{
							((ToolWindow)param).MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
							return null;
						};

					((ToolWindow)sender).Dispatcher.BeginInvoke(DispatcherPriority.Loaded, mergedFiltersHandler, sender);


					((ToolWindow)sender).Width = ((ToolWindow)sender).ActualWidth;
					((ToolWindow)sender).Height = ((ToolWindow)sender).ActualHeight;
				};

			toolWindow.Closing += (sender, e) =>
				{
					ToolWindow tw = (ToolWindow)sender;
					CustomFilterSelectionControl control = toolWindow.Content as CustomFilterSelectionControl;

					// Confirmation is asked only when the window closes without a dialog result,
					// such as from the close button, and there are edits. Answering No keeps the
					// window open.
					if (!tw.DialogResult.HasValue && control != null && control.IsDirty)
					{
						MessageBoxResult result = Utilities.ShowMessageBox(this, control.CancelMessageText, control.CancelMessageTitle,
							MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

						if (result == MessageBoxResult.No)
							e.Cancel = true;
					}
				};

			toolWindow.ShowDialog(owner, this.OnCustomFilterDialogClosed);
		}

		#endregion // ShowCustomFilterSelectionControl

		#endregion // Public Methods

		#region Private Methods

		#region SynchronizeFieldsFromFieldItems

		/// <summary>
		/// Synchronizes the Fields collection from changes in the FieldItems collection
		/// </summary>
		/// <param name="e"></param>
		/// <returns>True if the Fields collection was updated</returns>
		private bool SynchronizeFieldsFromFieldItems(NotifyCollectionChangedEventArgs e)
		{
			// If we are in the middle of cloning the source FieldLayout simply return
			if (this._isSynchronizingFields || 
				DataPresenterExportControlBase.FieldLayoutBeingCloned != null &&
				!this._areFieldsInitialized)
				return false;

			// we can't access the Fields collection before the
			// field layout initialized event is raised
			if (this._isInFieldInitialization && !this._fieldLayoutInitializedEventRaised)
				return false;

			// initialize a flag to determine if we should synchronize based on activity
			// in the associated FieldItemCollection
			bool synchronizeAllFields = true;

			switch (e.Action)
			{
				#region Add

				case NotifyCollectionChangedAction.Add:
					{
						if (e.NewItems != null)
						{
							synchronizeAllFields = false;

							this._isSynchronizingFields = true;

							// The index carries from one reslotted field to the next. Fields added
							// together, including those inside added groups, are therefore placed
							// relative to one another rather than each from scratch.
							int index = -1;

							foreach (object o in e.NewItems)
							{
								Field field = o as Field;

								if (field != null)
									index = this.ReslotFieldInFieldsCollection(index, field);
								else
								{
									FieldGroup group = o as FieldGroup;

									foreach (FieldItem childItem in group.Children.GetFieldItems(true, false, true))
									{
										field = childItem as Field;

										if (field != null)
											index = this.ReslotFieldInFieldsCollection(index, field);
									}
								}
							}

							this._isSynchronizingFields = false;
						}
						break;
					}
				#endregion //Add	
    
				#region Remove

				case NotifyCollectionChangedAction.Remove:
					{
						if (e.OldItems != null)
						{
							synchronizeAllFields = false;

							this._isSynchronizingFields = true;

							foreach (object o in e.OldItems)
							{
								Field field = o as Field;

								if (field != null)
								{
									// The index is read before removal; a field already gone from
									// Fields (index -1) is skipped. Each RemoveAt shifts later
									// indexes, but each field's Index is read fresh.
									int index = field.Index;

									if (index >= 0)
										this.Fields.RemoveAt(index);
								}
								else
								{
									FieldGroup group = o as FieldGroup;

									foreach (FieldItem childItem in group.Children.GetFieldItems(true, false, true))
									{
										field = childItem as Field;

										if (field != null)
										{
											int index = field.Index;

											if (index >= 0)
												this.Fields.RemoveAt(index);
										}
									}
								}
							}

							this._isSynchronizingFields = false;
						}
						break;
					}

				#endregion //Remove	
			}

			// The full pass runs for Reset, Move, Replace, or any Add/Remove without item lists.
			// It removes fields no longer in the item tree, inserts missing ones, and then
			// reorders to match the tree.
			if (synchronizeAllFields)
			{
				this._isSynchronizingFields = true;

				List<Field> currentFields = new List<Field>(this.Fields);
				List<FieldItem> currentFieldItems = new List<FieldItem>(this._fieldItems.GetFieldItems(true, false, true));

				HashSet<FieldItem> currentFieldItemSet = new HashSet<FieldItem>(currentFieldItems);

				// Remove any fields that aren't in the FieldItems collection
				// (iterate backwards)
				for (int i = currentFields.Count - 1; i >= 0; i--)
				{
					Field field = currentFields[i];

					if (!currentFieldItemSet.Contains(field))
						this.Fields.RemoveAt(i);
				}

				// initialize a hash using the fields list
				var currentFieldsSet = new HashSet<FieldItem>(this.Fields);

				int itemCount = currentFieldItems.Count;

				// Insertion runs only when the tree has more items than Fields. Inserting at the
				// item's tree position gives SynchronizeOrder a near-correct starting order.
				if ( itemCount > this.Fields.Count)
				{
					for (int i = 0; i < itemCount; i++)
					{
						Field field = currentFieldItems[i] as Field;

						if (field != null && !currentFieldsSet.Contains(field))
							this.Fields.Insert(i, field);
					}
				}

				// iterate over the fields and maintain the order from the fielditems collection
				this.Fields.SynchronizeOrder(currentFieldItems);

				this._isSynchronizingFields = false;
			}

			// Once initialized, any root item that has a parent group makes VerifyRootFieldItems
			// throw InvalidOperationException.
			if ( this.IsInitialized )
				this.VerifyRootFieldItems();      

			return true;
		}

		#endregion // SynchronizeFieldsFromFieldItems

		#region SynchronizeSortedFields

		private void SynchronizeSortedFields()
		{
			if (this._alignmentFieldLayout == null)
				return;
			
			FieldSortDescriptionCollection alignmentSorted = this._alignmentFieldLayout.SortedFields;

			// An empty or unallocated sort on the alignment layout clears the local sort without
			// allocating it.
			if (alignmentSorted == null || alignmentSorted.Count == 0)
			{
				if ( this._sortedFields != null )
					this._sortedFields.Clear();
				return;
			}

			// see if any of the sort properties are different
			bool areEqual = alignmentSorted.Count == this.SortedFields.Count;

			if (areEqual)
			{
				for (int i = 0; i < alignmentSorted.Count; i++)
				{
					FieldSortDescription alignmentSortItem = alignmentSorted[i];
					FieldSortDescription thisSortItem = _sortedFields[i];

					if ( alignmentSortItem.Direction != thisSortItem.Direction ||
						alignmentSortItem.IsGroupBy != thisSortItem.IsGroupBy )
					{
						areEqual = false;
						break;
					}

					// Use the Field if it is already resolved and only fall back to the FieldName
					Field sourceField = alignmentSortItem.Field;
					if (sourceField == null)
						sourceField = GetFieldFromMappedField(alignmentSortItem.FieldName);

					Field myField = thisSortItem.Field;
					if (myField == null)
						myField = GetFieldFromMappedField(thisSortItem.FieldName);

					if ( myField == null || sourceField == null || myField.MappedTreeField != sourceField)
					{
						areEqual = false;
						break;
					}
				}

				if (areEqual)
					return;
			}

			// otherwise clear it out and recreate it using the alignment field layout's sort
			FieldSortDescriptionCollection sortedFields = this.SortedFields;

			// wrap the changes in an update
			sortedFields.BeginUpdate();
			sortedFields.Clear();

			// Without a field map, the sort is left cleared. Entries whose mapped item is a
			// FieldGroup, or that have no mapping, are dropped.
			if (this._fieldMap != null && this._fieldMap.Count > 0)
			{
				foreach (FieldSortDescription alignmentSortItem in alignmentSorted)
				{
					FieldItem alignmentField;

					if (this._fieldMap.TryGetValue(alignmentSortItem.Field, out alignmentField) && alignmentField is Field)
					{
						sortedFields.Add(new FieldSortDescription(
							alignmentField.Name, alignmentSortItem.Direction, alignmentSortItem.IsGroupBy));
					}
				}
			}

			sortedFields.EndUpdate();
		}

		#endregion //SynchronizeSortedFields

		#region SynchronizeSummaryDefinitions
		private void SynchronizeSummaryDefinitions()
		{
			if (this._alignmentFieldLayout == null)
				return;
			
			SummaryDefinitionCollection alignmentSummaryDefs = this._alignmentFieldLayout.SummaryDefinitionsIfAllocated;

			if (alignmentSummaryDefs == null || alignmentSummaryDefs.Count == 0)
			{
				if (this._summaryDefinitions != null && this._summaryDefinitions.Count > 0)
					this._summaryDefinitions.Clear();

				return;
			}

			SummaryDefinitionCollection summaryDefs = this.SummaryDefinitions;
			// Keep the current summary definition objects and just update their properties
			// when they still match the alignment definitions.
			//
			bool areEqual = alignmentSummaryDefs.Count == summaryDefs.Count;

			if (areEqual)
			{
				for (int i = 0; i < summaryDefs.Count; i++)
				{
					SummaryDefinition alignmentSummaryDef = alignmentSummaryDefs[i];
					SummaryDefinition myDef = summaryDefs[i];

					if (alignmentSummaryDef.Calculator != myDef.Calculator ||
						alignmentSummaryDef.Key != myDef.Key)
					{
						areEqual = false;
						break;
					}

					Field alignmentSummaryField = GetFieldFromMappedField(alignmentSummaryDef.SourceFieldName);

					if (alignmentSummaryField == null || alignmentSummaryField.Name != myDef.SourceFieldName)
					{
						areEqual = false;
						break;
					}

					string otherPosField = alignmentSummaryDef.PositionFieldName;
					string myPosField = myDef.PositionFieldName;

					if (otherPosField != myPosField)
					{
						// if one or the other was null then they can't be equal
						if (string.IsNullOrEmpty(otherPosField) || string.IsNullOrEmpty(myPosField))
						{
							areEqual = false;
							break;
						}

						// otherwise, resolve both of the field names so we can 
						// compare the fields
						Field otherField = GetFieldFromMappedField(otherPosField);
						Field myField = GetFieldFromMappedField(myPosField);

						if (otherField == null || myField == null || otherField != myField.MappedTreeField)
						{
							areEqual = false;
							break;
						}
					}

					// keep it in sync
					if (alignmentSummaryDef.IsVisible != myDef.IsVisible)
						myDef.IsVisible = alignmentSummaryDef.IsVisible;
				}

				if (areEqual)
					return;
			}


			// otherwise clear out the current summaries and refill them with clones of
			// the alignment definitions
			summaryDefs.Clear();

			if (this._fieldMap != null && this._fieldMap.Count > 0)
			{
				foreach (SummaryDefinition alignmentSummaryDef in alignmentSummaryDefs)
				{
					// use the sourcefieldname directly
					Field alignmentSummaryField = GetFieldFromMappedField(alignmentSummaryDef.SourceFieldName);

					if (alignmentSummaryField != null)
					{
						SummaryDefinition mySummaryDef = DataPresenterExportControlBase.CloneHelper(alignmentSummaryDef, false) as SummaryDefinition;
						mySummaryDef.SourceFieldName = alignmentSummaryField.Name;

						string posFieldName = alignmentSummaryDef.PositionFieldName;

						if (!string.IsNullOrEmpty(posFieldName))
						{
							if (posFieldName == alignmentSummaryField.Name)
							{
								mySummaryDef.PositionFieldName = alignmentSummaryField.Name;
							}
							else
							{
								Field posField = GetFieldFromMappedField(posFieldName);

								if (posField != null)
									mySummaryDef.PositionFieldName = posField.Name;
							}
						}

						summaryDefs.Add(mySummaryDef);
					}
				}
			}

		}
		#endregion //SynchronizeSummaryDefinitions

		#region VerifyActiveCell

		private void VerifyActiveCell()
		{
			if (this._presenter != null)
			{
				Cell activeCell = this._presenter.ActiveCell;

				if (activeCell != null && !activeCell.Field.IsValid)
					this._presenter.ActiveCell = null;
			}
		}

		#endregion //VerifyActiveCell	
    
		#region VerifyFiltersAreSynchronized

		private void VerifyFiltersAreSynchronized()
		{
			FieldLayout alignmentFieldLayout = this.AlignmentFieldLayout;

			// Runs at most once until _areFiltersSynchronized is reset elsewhere. A null alignment
			// group clears the local cross-field filters; otherwise a clone is stored so the two
			// layouts do not share filter objects.
			if (this._areFiltersSynchronized || alignmentFieldLayout == null)
				return;

			this._areFiltersSynchronized = true;

			this.RecordFilters.SynchronizeTreeFilters();

			CrossFieldRecordFilterGroup groupFilter = alignmentFieldLayout.CrossFieldRecordFilters;

			if (groupFilter == null)
			{
				this.CrossFieldRecordFilters = null;
				return;
			}

			this.CrossFieldRecordFilters = groupFilter.Clone(true) as CrossFieldRecordFilterGroup;
		}

		#endregion //VerifyFiltersAreSynchronized	
    
		#region VerifyLayoutManagers

		private void VerifyLayoutManagers()
		{
			// The layout managers are created lazily the first time the version changes. Both are
			// then verified on every call, label first and then cell.
			if (this._verifiedLayoutManagerVersion != this.LayoutManagerVersion)
			{
				this._verifiedLayoutManagerVersion = this.LayoutManagerVersion;

				if (this._cellLayoutManager == null)
					this._cellLayoutManager = GridUtilities.CreateGridBagLayoutManager(
						this, LayoutManagerType.Record);

				if (this._labelLayoutManager == null)
					this._labelLayoutManager = GridUtilities.CreateGridBagLayoutManager(
						this, LayoutManagerType.Header);
			}

			this._labelLayoutManager.VerifyLayout();
			this._cellLayoutManager.VerifyLayout();
		}

		#endregion //VerifyLayoutManagers

		#region VerifyRootFieldItems 

		private void VerifyRootFieldItems()
		{
			foreach (FieldItem fi in this.FieldItems)
			{
				if (fi.ParentFieldGroup != null)
				{
					throw new System.InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_33", fi));
				}
			}
 
		}
		#endregion //VerifyRootFieldItems
 
		#endregion // Private Methods

		#endregion //Methods

		#region LabelComparer

		// Since we might have fields bound to PD's with the same name that 
		// are of differing cases we need to consider them non-equal.
		//
		private class LabelComparer : IEqualityComparer<object>
		{		
			#region IEqualityComparer Members

			bool IEqualityComparer<object>.Equals(object x, object y)
			{
				string strX = x as string;
				string strY = y as string;

				// if one was a string we need to consider it non-matching
				if (strX != null)
				{
					if (strY == null)
						return false;
					else
						return string.Compare(strX, strY, false) == 0;
				}

				// For non-strings we want to make sure we consider the
				// instance of the object rather than calling external code.
				//
				return x == y;
			}

			int IEqualityComparer<object>.GetHashCode(object obj)
			{
				// GetHashCode throws on null; callers must not pass null keys.
				return obj.GetHashCode();
			}

			#endregion
		}
		#endregion // LabelComparer

		#region LayoutPropertyDescriptorProvider class

		internal class LayoutPropertyDescriptorProvider
		{		
			#region Constructor

			internal LayoutPropertyDescriptorProvider(FieldLayout fieldLayout, PropertyDescriptorProvider provider)
			{
				this._fieldLayout = fieldLayout;
				this._provider = provider;
			} 

			#endregion //Constructor		
    
			#region Properties

			internal FieldLayout FieldLayout
			{
				get { return this._fieldLayout; }
			}

			internal PropertyDescriptorProvider Provider
			{
				get { return this._provider; }
			}

			private FieldDescriptor[] FieldDescriptors
			{
				get
				{
					this.VerifyFieldDescriptors();
					return this._fieldDescriptors;
				}
			}
			#endregion //Properties

			#region Methods		
    
			#region Dirty
			internal void Dirty()
			{
				this._fieldDescriptorVersion--;
			}
			#endregion //Dirty
    
			#region GetFieldDescriptor
			internal FieldDescriptor GetFieldDescriptor(Field fld)
			{
				int index = fld.Index;

				// A field removed from its collection (index -1) or owned by another layout has no
				// descriptor here.
				if (index < 0 || fld.Owner != this._fieldLayout)
					return null;

				return this.FieldDescriptors[index];
			} 
			#endregion //GetFieldDescriptor
    
			#region HasPropertyDescriptorFor

			internal bool HasPropertyDescriptorFor(Field fld)
			{
				this.VerifyFieldDescriptors();

				int index = fld.Index;


				return this._unboundFieldsWithPropertyDescriptor != null &&
					index >= 0 && 
					index < this._unboundFieldsWithPropertyDescriptor.Length &&
					this._unboundFieldsWithPropertyDescriptor[index] != null;
			}

			internal static bool HasPropertyDescriptorFor(UnboundCell cell)
			{
				Field field = cell.Field;
				DataRecord record = cell.Record;

				LayoutPropertyDescriptorProvider provider = record != null ? record.PropertyDescriptorProvider : null;

				return provider != null && provider.HasPropertyDescriptorFor(field);
			}

			internal static Field GetUnboundFieldWithPropertyDescriptor(DataRecord record, string propertyDescriptorName)
			{
				LayoutPropertyDescriptorProvider provider = record.PropertyDescriptorProvider;
				
				if (provider != null)
				{
					provider.VerifyFieldDescriptors();
					
					Dictionary<string, Field> map = provider._unboundFieldsWithPropertyDescriptorMap;

					Field result;
					if (map != null && map.TryGetValue(propertyDescriptorName, out result))
						return result;
				}

				return null;
			}

			internal static bool HasUnboundFieldWithPropertyDescriptor(DataRecord record)
			{
				LayoutPropertyDescriptorProvider provider = record.PropertyDescriptorProvider;
				
				if (provider != null)
				{
					provider.VerifyFieldDescriptors();

					Dictionary<string, Field> map = provider._unboundFieldsWithPropertyDescriptorMap;

					return map != null && map.Count > 0;
				}

				return false;
			}
			#endregion //HasPropertyDescriptorFor

			#region HasComparablePropertyDescriptor
			internal bool HasComparablePropertyDescriptor(string name)
			{
				if (this._provider != null)
				{
					foreach (PropertyDescriptor pd in this._provider.GetProperties())
					{
						// The first descriptor with a matching name decides the result; a property
						// whose type is not IComparable reports false.
						if (pd.Name == name)
						{
							return typeof(IComparable).IsAssignableFrom(pd.PropertyType);
						}
					}
				}

				return false;
			}
			#endregion //HasComparablePropertyDescriptor

			#region VerifyTypedListProviderProperties
			internal void VerifyTypedListProviderProperties()
			{
				// verify the typed list provider's properties against the property descriptors
				// of the field descriptors
				if (this._provider is TypedListPropertyDescriptorProvider && this._fieldDescriptors != null)
				{
					TypedListPropertyDescriptorProvider provider = (TypedListPropertyDescriptorProvider)this._provider;

					// only verify when the provider doesn't raise the property descriptors
					// changed event itself
					if (!provider.RaisesPropertyDescriptorsChangedEvent)
					{
						// hook the PropertyDescriptorsChanged event on the provider only for
						// the duration of the verification
						EventHandler<PropertyDescriptorsChangedEventArgs> listener = delegate(object o, PropertyDescriptorsChangedEventArgs e)
						{
							this._fieldLayout.OnProviderPropertyDescriptorsChanged(e);
						};

						// The listener is attached only for the duration of VerifyProperties, so
						// changes it detects are forwarded to the layout without leaving a
						// permanent subscription.
						provider.PropertyDescriptorsChanged += listener;
						provider.VerifyProperties(new PropertyDescriptorCollection(
							this._fieldDescriptors
							.Select(x => x.PropertyDescriptor)
							.Where(x => x != null)
							.ToArray()));

						// unhook.
						provider.PropertyDescriptorsChanged -= listener;
					}
				}
			}
			#endregion //VerifyTypedListProviderProperties
    
			#region VerifyPropertyDescriptors
			internal void VerifyFieldDescriptors()
			{
				FieldCollection fields = this._fieldLayout.Fields;

				// Rebuilds only when the Fields collection version has changed. Dirty() decrements
				// the stored version so the next call always rebuilds, even though the collection
				// itself is unchanged.
				if (this._fieldDescriptors != null && this._fieldDescriptorVersion == fields.Version)
					return;

				this._fieldDescriptorVersion = fields.Version;

				int fieldCount = fields.Count;

				
				// Working copy of the fields; each field matched to a property descriptor is
				// nulled out here, so after the matching loop only unmatched fields remain for the
				// unbound binding-path pass below.
				Field[] tempFields = new Field[fieldCount];

				( fields as ICollection<Field> ).CopyTo(tempFields, 0);

				FieldDescriptor[] oldFieldDescriptors = this._fieldDescriptors;

				this._fieldDescriptors = new FieldDescriptor[fieldCount];

				var isAnyPropertyDescriptorInitialized = false;
				PropertyDescriptorCollection pdc = null;
				try
				{
					// A provider that throws while listing its properties is treated as having
					// none. Every field then stays unmatched and gets a null descriptor slot,
					// rather than the exception escaping.
					pdc = this._provider.GetProperties();
				}
				catch(Exception)
				{
					pdc = new PropertyDescriptorCollection(null);
				}
				int count = pdc.Count;

				for (int i = 0; i < count; i++)
				{
					PropertyDescriptor pd = pdc[i];

					FieldDescriptor oldFieldDescriptor;

					if (oldFieldDescriptors != null && oldFieldDescriptors.Length > i)
						oldFieldDescriptor = oldFieldDescriptors[i];
					else
						oldFieldDescriptor = null;

					FieldDescriptor fd;
					Field matchedField;

					// try a quick match first (since field descriptors are stored
					// in order)
					if ( oldFieldDescriptor != null && 
						oldFieldDescriptor.PropertyDescriptor == pd && 
						oldFieldDescriptor.Field != null && 
						oldFieldDescriptor.Field.Index >= 0)
					{
						fd = oldFieldDescriptors[i];
						matchedField = fd.Field;
						// Clearing the slot by the field's current index, not by i, keeps the
						// field out of both the slow-path scan and the unbound pass.
						tempFields[matchedField.Index] = null;
					}
					else
					{
						// do another go around to find a field that is associated with the
						// property descriptor
						fd = null;
						matchedField = null;

						for (int fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++)
						{
							Field fld = tempFields[fieldIndex];

							if (fld == null)
								continue;

							if (fld.DoesPropertyMatch(pd))
							{
								matchedField = fld;

								// null-out the temp field so we don't throw it out
								tempFields[fieldIndex] = null;

								break;
							}
						}
					}

					if (fd == null && matchedField != null)
					{
						fd = new FieldDescriptor(matchedField, pd, this._provider);

						// If fields are not auto generated and the field layout has already been
						// initialized then initialize the property descriptor of a field bound
						// to an item property that hasn't been initialized yet
						if (!this._fieldLayout.AutoGenerateFieldsResolved &&
							this._fieldLayout._fieldLayoutInitializedEventRaised &&
							matchedField.BindingType == UnboundFieldBindingType.Item &&
							!matchedField.IsPropertyDescriptorInitialized)
						{
							matchedField.DataType = pd.PropertyType;
							matchedField.InitializePropertyDescriptor(pd, true);
							isAnyPropertyDescriptorInitialized = true; 
						}

						// initialize the default label
						matchedField.InitializeDefaultLabel(this._fieldLayout.GetLabelFromPropertyDescriptor(pd, this.Provider.Source));
					}

					if (fd != null)
						this._fieldDescriptors[matchedField.Index] = fd;
				}

				// Both unbound lookups are rebuilt from scratch on every rebuild. They stay null
				// when no unbound field qualifies, and HasPropertyDescriptorFor and
				// HasUnboundFieldWithPropertyDescriptor read that as "none".
				this._unboundFieldsWithPropertyDescriptor = null;
				this._unboundFieldsWithPropertyDescriptorMap = null;

				for (int i = 0; i < fieldCount; i++)
				{
					Field fld = tempFields[i];

					if (fld != null)
					{
						if (fld.BindingType != UnboundFieldBindingType.Item)
						{
							PropertyPath bindingPath = fld.GetValue(UnboundField.BindingPathProperty) as PropertyPath;

							// If the name of a property descriptor matches the binding path then
							// we'll associate this field with the property descriptor.
							// If the BindingPath is null, there's nothing to do. We also do 
							// not want to do anything if there is an AlternateBinding.
							//
							if (bindingPath != null && fld.AlternateBinding == null)
							{
								string bindingPathString = bindingPath.Path;
								PropertyDescriptor pd = pdc.Find(bindingPathString, false);

								if (pd != null)
								{
									// The first unbound field claiming a given binding path wins.
									// A path that is also the name of a real field is skipped, so
									// it cannot shadow that field.
									if ( ( null == this._unboundFieldsWithPropertyDescriptorMap ) || ( false == this._unboundFieldsWithPropertyDescriptorMap.ContainsKey( bindingPathString ) ) )
									{
										if (fields.IndexOf( bindingPathString ) < 0)
										{
											if ( null == this._unboundFieldsWithPropertyDescriptorMap)
											{
												// The array is sized by field count so it can be
												// indexed by field index. For example, with 5 fields
												// and field 3 bound to "Total", slot 3 holds "Total"
												// and the map holds "Total" pointing to that field.
												this._unboundFieldsWithPropertyDescriptor = new string[fieldCount];
												this._unboundFieldsWithPropertyDescriptorMap = new Dictionary<string, Field>();
											}

											// Keep a list of the fields that have property descriptors
											// so we can quickly loop over those.
											this._unboundFieldsWithPropertyDescriptor[i] = bindingPathString;
											this._unboundFieldsWithPropertyDescriptorMap[bindingPathString] = fld;
										} 
									}
								}
							}
						}
					}
				}

				if (isAnyPropertyDescriptorInitialized)
				{
					var dataPresenter = this._fieldLayout != null ? this._fieldLayout.DataPresenter : null;

					if (dataPresenter != null)
						dataPresenter.CustomizationsManager.ApplyCustomizations();
				}
			}

			#endregion //VerifyPropertyDescriptors
    
			#endregion // Methods
		
			#region Private Members

			// The following fields are used to indicate which of our unbound fields
			// have a PropertyDescriptor from the provider
			//

			private FieldLayout _fieldLayout;
			private PropertyDescriptorProvider _provider;

			private FieldDescriptor[] _fieldDescriptors;
			private int _fieldDescriptorVersion;

			// Used to keep track of unbound fields that have a property descriptor with
			// the same name as the binding path
			private string[] _unboundFieldsWithPropertyDescriptor;

			// Initialized to a map of property descriptor names to unbound fields
			// whose binding paths match one of the property descriptors
			private Dictionary<string, Field> _unboundFieldsWithPropertyDescriptorMap;

			#endregion //Private Members				
		}

		#endregion LayoutPropertyDescriptorProvider class

		#region FieldDescriptor class

		internal class FieldDescriptor
		{
			internal FieldDescriptor(Field fld, PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider)
			{
				this._field = fld;
				this._propertyDescriptor = propertyDescriptor;

				DataColumnPropertyDescriptor dcpd = this._propertyDescriptor as DataColumnPropertyDescriptor;

				if (dcpd != null)
				{
					this._column = dcpd.Column;
				}
				else
				{
					// Property descriptors that are not DataColumnPropertyDescriptor can still map
					// to a column when the source is a DataView whose table has a column of the
					// same name. Otherwise _column stays null.
					DataViewPropertyDescriptorProvider dvpdp = provider as DataViewPropertyDescriptorProvider;

					if ( dvpdp != null && dvpdp.View != null && dvpdp.View.Table != null )
					{
						DataColumnCollection columns = dvpdp.View.Table.Columns;
						if ( columns != null && columns.Contains( propertyDescriptor.Name ) )
							this._column = columns[propertyDescriptor.Name];
					}
				}
			}

			#region Properties

			internal DataColumn DataColumn
			{
				get { return this._column; }
			}

			internal Field Field
			{
				get { return this._field; }
			}

			internal PropertyDescriptor PropertyDescriptor
			{
				get { return this._propertyDescriptor; }
			}

			#endregion //Properties			

			#region Private Members

			private Field _field;
			private PropertyDescriptor _propertyDescriptor;
			private DataColumn _column;

			#endregion //Private Members			
		}

		#endregion FieldDescriptor class
	}
}
