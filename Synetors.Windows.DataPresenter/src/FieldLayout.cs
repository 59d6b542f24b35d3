/*
 * Resolves layout-level settings, lazily builds the template records and caches the layout needs,
 * and bumps the version counters that other parts of the presenter watch to regenerate styles,
 * indentation and column widths. Most GetDefault methods walk a cascade: the layout's own cached
 * field settings, then the presenter's field settings, sometimes a view default, and finally a
 * fixed fallback value. Version bumps either run at once or are queued a single time on a
 * dispatcher, with a stored pending operation that stops a second queue until the first one has
 * run. Customization clearing and the field enumerators walk copies or filtered views of the field
 * collections, and the tree and chooser paths use mapped fields from the default or alignment
 * layout.
 */
namespace Synetors.Windows.DataPresenter
{
    #region Using directives

    using System;
    using System.Windows.Markup;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Controls;
    using Synetors.Windows.Internal;
    using System.Text;
    using Synetors.Windows.DataPresenter.Internal;
    using System.Xml;
    using System.Windows.Automation.Peers;
    using System.Linq;
    using System.Windows.Media.Animation;
    using System.Windows.Input;
    using System.Collections;
    using System.Windows.Automation.Provider;
    using Synetors.Windows.Controls;
    using System.Reflection;

    #endregion // Using directives

    /// <summary>
    /// A class that describes the layout of a collection of fields on a <see cref="DataRecord"/>, <see cref="FilterRecord"/> or <see cref="GroupByRecord"/> object.
    /// </summary>
    public partial class FieldLayout : DependencyObjectNotifier
    {
        #region Private Members

        #region Member Variables
        /// <summary>
        /// Resolved once and cached in a nullable field, so later reads skip the settings lookup;
        /// GetResolvedValue is given SummaryEvaluationMode.Default and SummaryEvaluationMode.Auto
        /// as its two fallback arguments.
        /// </summary>
        internal SummaryEvaluationMode SummaryEvaluationModeResolved
        {
            get
            {
                if (this._cachedSummaryEvaluationModeResolved == null)
                    this._cachedSummaryEvaluationModeResolved = new SummaryEvaluationMode?(this.GetResolvedValue<SummaryEvaluationMode>(FieldLayoutSettings.SummaryEvaluationModeProperty, SummaryEvaluationMode.Default, SummaryEvaluationMode.Auto));

                return this._cachedSummaryEvaluationModeResolved.Value;
            }
        }

        /// <summary>
        /// Maps an unresolved Default to None and passes any other value through unchanged; for
        /// example, a resolved default of Default yields None.
        /// </summary>
        internal SupportDataErrorInfo SupportDataErrorInfoResolved
        {
            get
            {
                SupportDataErrorInfo value = this.SupportDataErrorInfoResolvedDefault;
                if (value != SupportDataErrorInfo.Default)
                    return value;

                return SupportDataErrorInfo.None;
            }
        }

        /// <summary>
        /// Both fallback arguments are SupportDataErrorInfo.Default, so this cached value can
        /// itself be Default; SupportDataErrorInfoResolved converts that case to None.
        /// </summary>
        internal SupportDataErrorInfo SupportDataErrorInfoResolvedDefault
        {
            get
            {
                if (this._cachedSupportDataErrorInfoResolvedDefault == null)
                    this._cachedSupportDataErrorInfoResolvedDefault = new SupportDataErrorInfo?(this.GetResolvedValue<SupportDataErrorInfo>(FieldLayoutSettings.SupportDataErrorInfoProperty, SupportDataErrorInfo.Default, SupportDataErrorInfo.Default));

                return this._cachedSupportDataErrorInfoResolvedDefault.Value;
            }
        }

        internal FieldLayoutTemplateGenerator StyleGenerator
        {
            get { return this._styleGenerator; }
        }

        /// <summary>
        /// Created on first read through an out parameter that writes straight into the backing
        /// field, after which the same record is returned every time.
        /// </summary>
        internal DataRecord TemplateDataRecord
        {
            get
            {
                if (this._templateDataRecord == null)
                {
                    DataRecord.CreateTemplateDataRecord(this, out this._templateDataRecord);
                }

                return this._templateDataRecord;
            }
        }

        /// <summary>
        /// Returns null until the layout has a presenter; once one exists, a single group-by record
        /// is created, expanded and added to the presenter's shared collection of template group-by
        /// records.
        /// </summary>
        internal GroupByRecord TemplateGroupByRecord
        {
            get
            {
                if (this._templateGroupByRecord == null && null != this._presenter)
                {
                    var recordCollection = this._presenter.FieldLayouts.TemplateGroupByRecords;

                    this._templateGroupByRecord = new GroupByRecord(this, recordCollection);
                    // The record is marked expanded before it is added to the collection.
                    this._templateGroupByRecord.SetIsExpanded(true, null);

                    // The add is bracketed by BeginUpdate and EndUpdate so the collection sees one
                    // batched change.
                    recordCollection.BeginUpdate();
                    recordCollection.AddRecord(this._templateGroupByRecord);
                    recordCollection.EndUpdate(true);
                }

                return this._templateGroupByRecord;
            }
        }

        /// <summary>
        /// Created on first access; BumpTemplateVersion reads this property, so a template bump
        /// also creates the cache if it does not exist yet.
        /// </summary>
        internal TemplateDataRecordCache TemplateDataRecordCache
        {
            get
            {
                if (this._templateDataRecordCache == null)
                    this._templateDataRecordCache = new TemplateDataRecordCache(this);

                return this._templateDataRecordCache;
            }
        }

        /// <summary>
        /// Property-changed callback for the template version dependency property; it mirrors the
        /// new value into a plain int field that TemplateVersion returns, and raises a change
        /// notification for LayoutManagerVersion.
        /// </summary>
        private static void OnTemplateVersion(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FieldLayout _this = (FieldLayout)d;
            _this._templateVersion = (int)e.NewValue;

            _this.RaisePropertyChangedEvent("LayoutManagerVersion");
        }

        internal int TemplateVersion
        {
            get { return this._templateVersion; }
        } 

        /// <summary>
        /// Gets a <see cref="Field"/> object that represents the <see cref="FieldLayoutSettings.TreeField"/> in the containing <see cref="DataPresenterBase.FieldLayouts"/>.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> This property will return <b>null</b> if the <see cref="DataPresenterBase.ViewType"/> is not <see cref="Synetors.Windows.DataPresenter.ViewType.TreeView"/>.</para>
        /// </remarks>
        /// <seealso cref="Field.IsTreeField"/>
        /// <seealso cref="FieldLayoutSettings.TreeField"/>
        /// <seealso cref="DataPresenterBase.ViewType"/>
        /// <seealso cref="DataPresenterBase.FieldLayouts"/>
        internal Field TreeField
        {
            // The checks run from cheapest to most expensive: no fields or not a tree view gives
            // null, a cached field is returned as is, and an uninitialized layout or one without a
            // presenter gives null without caching.
            get
            {
                if ((this._fields == null || this._fields.Count == 0))
                {
                    return null;
                }

                if (this.IsTreeView == false)
                    return null;

                if (null != this._treeField)
                    return this._treeField;

                if (null == this._presenter || !this.IsInitialized)
                    return null;									 

                // A non-default layout takes its tree field from the default layout's tree field
                // by way of the field mapping, so the default layout must resolve its own tree
                // field first.
                if (this.IsDefault == false)
                {
                    // Tree mappings are verified before GetFieldFromMappedField is asked for the
                    // counterpart of the primary tree field.
                    this.VerifyTreeMappings();

                    FieldLayout primaryFL = this._presenter.DefaultFieldLayout;

                    if (null == primaryFL)
                        return null;

                    Field primaryTreeField = primaryFL.TreeField;

                    if (null == primaryTreeField)
                        return null;

                    this._treeField = this.GetFieldFromMappedField(primaryTreeField) as Field;

					// When a mapped field is found it is flagged as the tree field and cached, so
					// the next call returns early at the cached-field check.
					if (this._treeField != null)
					{
						this._treeField.IsTreeField = true;
						return this._treeField;
					}

					// When no mapped field exists, a diagnostic is written to the debugger and
					// null is returned without caching, so every later call repeats the lookup and
					// the message.
					StringBuilder b = new StringBuilder();
					b.Append(string.Format("There is no field in FieldLayout: '{0}'", this));
					if (this.ParentField != null)
						b.Append(string.Format(" (from parent field: '{0}')", this.ParentField));

					b.Append(" that maps to the tree field in the default FieldLayout. ");
					b.Append(Environment.NewLine);
					b.Append("  - To map a tree field from this FieldLayout set its 'Label' property to '");
					b.Append(primaryTreeField.Name);
					b.Append("'.");
					b.Append(Environment.NewLine);
					GridUtilities.LogDebuggerError(b.ToString());
					
					return null;
                }

                // The default layout resolves its own tree field through UpdateTreeField and
                // returns whatever that leaves in the cached field.
                this.UpdateTreeField();

                return this._treeField;
            }
        }


        /// <summary>
        /// Once a style generator exists it decides; before that, cell presenters are used only
        /// when the layout has no separate header and its labels are resolved to appear in the
        /// cells.
        /// </summary>
        internal bool UseCellPresenters
        {
            get
            {
				if (this._styleGenerator != null)
					return this._styleGenerator.UseCellPresenters;

                return this.HasSeparateHeader == false && this.LabelLocationResolved == LabelLocation.InCells;
            }
        }

        /// <summary>
        /// The removed flag clears itself once Index is zero or greater again, so a layout that has
        /// been put back into a collection stops reporting removal.
        /// </summary>
        internal bool WasRemovedFromCollection
        {
            get
            {
                if (this._wasRemovedFromCollection && this.Index >= 0)
                {
                    this._wasRemovedFromCollection = false;
                }

                return this._wasRemovedFromCollection;
            }
        }

        internal bool WrapsEnumerableObject
        {
            get { return this._wrapsEnumerableObject; }
        } 
        #endregion //Member Variables

        #region Properties

        /// <summary>
        /// The list is created with a capacity of three on first access;
        /// GetHeaderPresenterFromCache reads the backing field directly, so taking from an empty
        /// cache does not allocate the list.
        /// </summary>
        List<HeaderPresenter> HeaderPresenterCache
        {
            get
            {
                if (this._headerPresenterCache == null)
                    this._headerPresenterCache = new List<HeaderPresenter>(3);

                return this._headerPresenterCache;
            }
        }

        #endregion //Properties

        #endregion //Private Members

        #region Internal Methods

        /// <summary>
        /// Bumps the filter version only when either the record filters field or the cross-field
        /// record filters field is already set; when both are null nothing happens.
        /// </summary>
        internal void BumpRecordFilterVersion()
        {
            if (this._recordFilters != null || null != this._crossFieldRecordFilters)
            {
                this.RecordFilters.BumpVersion();
            }
        }

        internal void BumpGridColumnWidthVersion()
        {
            this.GridColumnWidthVersion++;
        }

        /// <summary>
        /// Increments and announces the group-by version, then, only when a presenter is attached,
        /// invalidates the generated styles and the items host and requests a record indent version
        /// bump.
        /// </summary>
        internal void BumpGroupByVersion()
        {
            this._groupByVersion++;
            this.RaisePropertyChangedEvent("GroupByVersion");

            if (null != this._presenter)
            {
                this._presenter.InvalidateGeneratedStyles(true, false, false);

                this._presenter.InvalidateItemsHost();

                this.BumpRecordIndentVersionAsync();
            }
        }

        /// <summary>
        /// Clears the pending dispatcher operation first so a later BumpRecordIndentVersionAsync
        /// can queue again, then bumps the indent version, raises its change notification and bumps
        /// the grid column width version.
        /// </summary>
        internal void BumpRecordIndentVersion()
        {
            this._bumpRecordIndentVersionPending = null;
            this._indentOffsetVersion++;

            this.RaisePropertyChangedEvent("RecordIndentVersion");

            this.BumpGridColumnWidthVersion();
        }

        /// <summary>
        /// Does nothing without a presenter and runs at once for a synchronous control; otherwise
        /// the bump is queued at Render priority, and further calls before it runs are merged into
        /// that one queued call.
        /// </summary>
        internal void BumpRecordIndentVersionAsync()
        {
            if (null == this._presenter)
                return;

            if (this._presenter.IsSynchronousControl)
            {
                this.BumpRecordIndentVersion();
                return;
            }

            if (null == this._bumpRecordIndentVersionPending)
            {
                this._bumpRecordIndentVersionPending = this._presenter.Dispatcher.BeginInvoke(DispatcherPriority.Render, (GridUtilities.MethodDelegate)this.BumpRecordIndentVersion);
            }
        }

        internal void BumpLayoutItemVersion()
        {
            this.BumpLayoutItemVersion(true);
        }

        /// <summary>
        /// A direct call aborts any still-pending queued bump so the work is not done twice; when
        /// the queued call itself is running its status is no longer Pending, so the reference is
        /// only cleared.
        /// </summary>
        internal void BumpLayoutItemVersion(bool bumpFieldLayoutVersion)
        {
            if (null != this._bumpLayoutItemOp)
            {
                if (this._bumpLayoutItemOp.Status == DispatcherOperationStatus.Pending)
                {
                    this._bumpLayoutItemOp.Abort();
                }

                this._bumpLayoutItemOp = null;
            }

            // With bumpFieldLayoutVersion false, the layout item version stays the same and only
            // the grid column width version and the cells-in-view notification are updated.
            if (bumpFieldLayoutVersion)
                this._layoutItemVersion++;

            this.BumpGridColumnWidthVersion();

            if (null != this._presenter)
                this._presenter.RaiseCellsInViewChangedAsyncHelper();
        }

        /// <summary>
        /// Queued at Send priority on the layout's own dispatcher at most once; the reference is
        /// cleared by BumpLayoutItemVersion when the queued call runs or when a direct call
        /// supersedes it.
        /// </summary>
        internal void BumpLayoutItemVersionAsync()
        {
            if (null == this._bumpLayoutItemOp)
            {
                this._bumpLayoutItemOp = this.Dispatcher.BeginInvoke(DispatcherPriority.Send, (GridUtilities.MethodDelegate)this.BumpLayoutItemVersion);
            }
        }

        /// <summary>
        /// While PreventBumpLayoutManagerVersionRequired is true the whole bump is skipped;
        /// otherwise the layout item version is bumped as well before the change notification is
        /// raised.
        /// </summary>
        internal void BumpLayoutManagerVersion()
        {
            if (this.PreventBumpLayoutManagerVersionRequired)
                return;

            this._layoutManagerVersion++;
            this.BumpLayoutItemVersion();

            this.RaisePropertyChangedEvent("LayoutManagerVersion");
        }

        /// <summary>
        /// The pending operation is cleared first, then the version is set through the read-only
        /// dependency property key, so bindings on RecordSelectorNumberSizeVersion are notified.
        /// </summary>
        internal void BumpRecordSelectorNumberSizeVersion()
        {
            this._bumpRecordNumberSizeVersionPending = null;
            this.SetValue(FieldLayout.RecordSelectorNumberSizeVersionPropertyKey, this.RecordSelectorNumberSizeVersion + 1);
        }

        /// <summary>
        /// Same pattern as the indent bump: skipped without a presenter, immediate for a
        /// synchronous control, otherwise queued once at Send priority on the presenter's
        /// dispatcher.
        /// </summary>
        internal void BumpRecordSelectorNumberSizeVersionAsync()
        {
            if (null == this._presenter)
                return;

            if (this._presenter.IsSynchronousControl)
            {
                this.BumpRecordSelectorNumberSizeVersion();
                return;
            }

            if (null == this._bumpRecordNumberSizeVersionPending)
            {
                this._bumpRecordNumberSizeVersionPending = this._presenter.Dispatcher.BeginInvoke(DispatcherPriority.Send, (GridUtilities.MethodDelegate)this.BumpRecordSelectorNumberSizeVersion);
            }
        }

        /// <summary>
        /// Summaries that depend on sort order are refreshed after the increment and before the
        /// SortVersion notification and the presenter's sort-changed call, so those listeners run
        /// after the refresh.
        /// </summary>
        internal void BumpSortVersion()
        {
            this._sortVersion++;
            if (this._summaryDefinitions != null)
                this._summaryDefinitions.RefreshSummariesAffectedBySort();

            this.RaisePropertyChangedEvent("SortVersion");
            if (this.DataPresenter != null)
                this.DataPresenter.OnSortCriteriaChanged(this);
        }

        /// <summary>
        /// Runs either directly or from the operation queued by BumpSortOperationVersionAsync;
        /// clearing the pending field allows the next async request to queue again.
        /// </summary>
        internal void BumpSortOperationVersion()
        {
            this.SortOperationVersion++;

            // Clear the pending flag
            this._sortOperationVersionPending = null;
        }

        /// <summary>
        /// Unlike the other async bumps, this one queues on the dispatcher of the calling thread at
        /// Loaded priority, and only when no earlier request is still pending.
        /// </summary>
        internal void BumpSortOperationVersionAsync()
        {
            if (null == this._sortOperationVersionPending)
            {
                this._sortOperationVersionPending = Dispatcher.CurrentDispatcher.BeginInvoke(
                    (Action)(() =>
                    {
                        this.BumpSortOperationVersion();
                    }),
                    DispatcherPriority.Loaded);
            }
        }

        internal void BumpSpecialRecordsVersion()
        {
            this.SpecialRecordsVersion++;
        }

        /// <summary>
        /// Setting the dependency property triggers OnTemplateVersion, which copies the new value
        /// into the backing field; the cache version is then bumped unless the cache is in the
        /// middle of initializing.
        /// </summary>
        internal void BumpTemplateVersion( bool releaseTemplateCache )
        {
            this.SetValue(FieldLayout.TemplateVersionProperty, this._templateVersion + 1);

            if ( this.TemplateDataRecordCache.IsInitializingCache == false )
                this.TemplateDataRecordCache.BumpCacheVersion( releaseTemplateCache );
        }

        /// <summary>
        /// Copies drag-arranged layout info to a clone by matching items by position, so both
        /// layouts must list their items in the same order; if either the source info is empty or
        /// the item counts differ, the clone is left unchanged.
        /// </summary>
        internal void CloneDragFieldLayoutInfo(FieldLayout clonedLayout)
        {
            if (this._fieldLayoutInfo == null ||
                this._fieldLayoutInfo.Count == 0)
                return;

            List<FieldItem> sourceItems = new List<FieldItem>(this.FieldItems.GetFieldItems(true, true, true));
            List<FieldItem> clonedItems = new List<FieldItem>(clonedLayout.FieldItems.GetFieldItems(true, true, true));

            int count;

            if ((count = sourceItems.Count) != clonedItems.Count)
                return;

            // The clone's existing layout info is replaced with a new one before entries are
            // added.
            clonedLayout._fieldLayoutInfo = new LayoutInfo(clonedLayout);

            // Only items that have an entry are copied, each as a clone; for example, with entries
            // for source items 0 and 2 out of 3, the clone gets entries for its items 0 and 2.
            for (int i = 0; i < count; i++)
            {
                FieldItem sourceItem = sourceItems[i];

                if (this._fieldLayoutInfo.ContainsKey(sourceItem))
                {
                    FieldItem clonedItem = clonedItems[i];

                    clonedLayout._fieldLayoutInfo.Add(clonedItem, this._fieldLayoutInfo[sourceItem].Clone());
                }
            }
        }

        /// <summary>
        /// Each flag in customizations resets one kind of user change; fields, summaries and record
        /// filters are iterated over copied lists rather than the live collections. Only the
        /// field-size and fixed-field flags cause a delayed layout invalidation, and the history is
        /// told about every flag passed in.
        /// </summary>
        internal void ClearCustomizations(CustomizationType customizations)
        {
            bool invalidateLayout = false;
            List<Field> fieldsCopy = null;

            if (this._fields != null)
                fieldsCopy = new List<Field>(this._fields);

            // invalidateLayout is set inside the loop, so clearing field sizes on a layout with no
            // fields does not invalidate the layout.
            if (null != fieldsCopy && (CustomizationType.FieldSizes & customizations) != 0)
            {
                foreach (Field field in fieldsCopy)
                {
                    field.ClearUserResize();
                    invalidateLayout = true;
                }
            }

            if ((CustomizationType.SummaryCalculations & customizations) != 0)
            {
                if (null != fieldsCopy)
                {
                    foreach (Field field in fieldsCopy)
                    {
                        field.CalculationSettings = null;
                    }
                }

                if (this._summaryDefinitions != null)
                {
                    List<SummaryDefinition> summariesCopy = new List<SummaryDefinition>(this._summaryDefinitions);

                    foreach (SummaryDefinition summaryDefinition in summariesCopy)
                    {
                        summaryDefinition.CalculationSettings = null;
                    }
                }
            }

            if ((CustomizationType.FixedFields & customizations) != 0)
            {
                if (null != fieldsCopy)
                {
                    foreach (Field field in fieldsCopy)
                    {
                        field.FixedLocation = FixedFieldLocation.Scrollable;
                        field.IgnoreFieldVisibilityOverrides = false;
                    }
                }

                this._createDragFieldLayout = false;
                this._fieldLayoutInfo = null;
                this._autoGeneratedPositions = null;
                invalidateLayout = true;
            }

            // The SortFilter flag only empties the sorted field list; record filters are handled
            // by the separate Filtering flag.
            if ((CustomizationType.SortFilter & customizations) != 0)
            {
                if (this._sortedFields != null)
                    this._sortedFields.Clear();
            }

            if ((CustomizationType.Filtering & customizations) != 0)
            {
                if (this._recordFilters != null)
                {
                    List<RecordFilter> recordFilterCopy = new List<RecordFilter>(this._recordFilters);

                    foreach (RecordFilter recordFilter in recordFilterCopy)
                    {
                        recordFilter.Clear();
                    }
                }

                if (null != fieldsCopy)
                {
                    foreach (Field field in fieldsCopy)
                    {
                        // Reset the LastFilterOperator.
                        field.SetLastFilterOperator(null);
                    }
                }
            }

            // Cross-field filters are cleared by assigning null through the property rather than
            // clearing the backing field.
            if ((CustomizationType.CrossFieldFiltering & customizations) != 0)
            {
                this.CrossFieldRecordFilters = null;
            }

            if ((CustomizationType.Summaries & customizations) != 0)
            {
                if (this._summaryDefinitions != null)
                    this._summaryDefinitions.Clear();
            }

            if ((CustomizationType.ColumnChooserVisibility & customizations) != 0)
            {
                if (null != fieldsCopy)
                {
                    foreach (Field field in fieldsCopy)
                    {
                        field.Visibility = Visibility.Visible;
                    }
                }
            }

            if (null != this._presenter)
            {
                this._presenter.History.OnCustomizationsChanged(this, customizations);
            }

            if (invalidateLayout)
            {
                // The delayed invalidation is posted only when a presenter is attached; with no
                // presenter the layout flag has no effect.
                if (null != this._presenter)
                    this.PostDelayedInvalidation(false);
            }
        }

        internal void ClearFieldIdMap()
        {
            this._fieldIdMap = null;
        }

        internal void ClearFieldLayoutInfos()
        {
            this._fieldLayoutInfo = null;
            this._fixedFieldInfo = null;
            this._autoSizeInfo = null;
            this._autoGeneratedPositions = null;
        }

        /// <summary>
        /// The fixed-field version is incremented even when the layout manager bump that follows is
        /// suppressed by PreventBumpLayoutManagerVersionRequired.
        /// </summary>
        internal void DirtyFixedState()
        {
            this._fixedFieldVersion++;
            this.BumpLayoutManagerVersion();
        }

        /// <summary>
        /// Returns true if the ParentFieldLayoutKey exactly matches the key of the specified parent FieldLayout
        /// </summary>
        internal bool DoesKeyMatchExplicitParentKey(FieldLayout parentFieldLayout)
        {
            // Gives false for a null parent, a null key, or a key still at its default value
            // source, so only an explicitly set ParentFieldLayoutKey can match; the comparison
            // uses Equals against the parent's Key.
            if (null == parentFieldLayout)
                return false;

            object parentFieldLayoutKey = this.ParentFieldLayoutKey;

            if (parentFieldLayoutKey == null)
                return false;

            if (DependencyPropertyHelper.GetValueSource(this, FieldLayout.ParentFieldLayoutKeyProperty).BaseValueSource == BaseValueSource.Default)
                return false;

            return parentFieldLayoutKey.Equals(parentFieldLayout.Key);
        }

        /// <summary>
        /// Returns true if the ParentField property matches parentField
        /// </summary>
        internal bool DoesParentFieldMatch( Field fieldToTest )
        {
            // A non-null field matches only when it is this layout's ParentField and is owned by
            // another layout; a null field stands for a root layout and matches only when neither
            // a parent layout nor a parent key is set.
            if (null != fieldToTest)
            {
                // Do not include a field from the same layout as this one.
                if (fieldToTest.Owner == this)
                    return false;

                return this.ParentField == fieldToTest;
            }
            else
            {
                if (null != this._parentFieldLayout)
                    return false;

                return this.ParentFieldLayoutKey == null;
            }
        }

        /// <summary>
        /// Returns true if the ParentFieldLayout property matches layoutToTest
        /// </summary>
        internal bool DoesParentFieldLayoutMatch( FieldLayout layoutToTest )
        {
            // A layout never matches itself; a null argument matches only when neither a parent
            // layout field nor a parent key is set.
            if (null != layoutToTest)
            {
                if (layoutToTest == this)
                    return false;

                return layoutToTest == this.ParentFieldLayout;
            }
            else
            {
                if (null != this._parentFieldLayout)
                    return false;

                return this.ParentFieldLayoutKey == null;
            }
        }

        /// <summary>
        /// Returns true if the Key property matches propertyDescriptorprovider by name
        /// </summary>
        internal bool DoesProviderMatchKeyByName(PropertyDescriptorProvider propertyDescriptorProvider)
        {
            // Works only for a non-empty string Key, which must equal the provider's Name exactly
            // under ordinal, case-sensitive string comparison.
            string key = this.Key as string;
            if (key == null || key.Length == 0 || propertyDescriptorProvider == null)
                return false;

            string propName = propertyDescriptorProvider.Name;
            if (propName == null)
                return false;

            if (propName != key)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true if the Key property matches propertyDescriptorprovider exactly
        /// </summary>
        internal bool DoesProviderMatchKeyExactly(PropertyDescriptorProvider propertyDescriptorProvider)
        {
            // Matches on reference equality with the provider's source first; for two XML nodes,
            // identical schema info matches, and if that does not match it falls back to comparing
            // local names, so nodes with different schema info but the same local name still
            // match.
            object key = this.Key;

            if (key == null || propertyDescriptorProvider == null)
                return false;

            if (key == propertyDescriptorProvider.Source)
                return true;

            XmlNode keyNode = key as XmlNode;
            XmlNode providerNode = propertyDescriptorProvider.Source as XmlNode;

            if (keyNode != null && providerNode != null)
            {
                if (keyNode.SchemaInfo != null || providerNode.SchemaInfo != null)
                {
                    if (keyNode.SchemaInfo == providerNode.SchemaInfo)
                        return true;
                }

                return keyNode.LocalName == providerNode.LocalName;
            }

            return false;
        }

        /// <summary>
        /// Creates the style generator on first need by asking the presenter's current view for one
        /// and passing it to Initialize; this path reads CurrentViewInternal from DataPresenter
        /// without a null check.
        /// </summary>
        internal void EnsureStyleGeneratorInitialized()
        {
            if (null == this.StyleGenerator)
            {
				DataPresenterBase dp = this.DataPresenter;
				this.Initialize(dp.CurrentViewInternal.GetFieldLayoutTemplateGenerator(this));
			}
        }

        /// <summary>
        /// Walks the top-level field items, returning group items when includeGroups is set; fields
        /// are left out when includeFields is false.
        /// </summary>
        internal IEnumerable<FieldItem> GetAllFieldItems(bool includeFieldsNotInLayout = false,
            bool includeGroups = true, bool includeFields = true)
        {
            if (false == this.IsFieldItems || null == this._fieldItems.Items)
                yield break;

            var groupByManager = this.GroupByManager;

            foreach (FieldItem fieldItem in this._fieldItems.Items)
            {
                GroupFieldItem group = fieldItem as GroupFieldItem;
                if (null != group)
                {
                    // include group fields if desired
                    if (includeGroups)
                        yield return fieldItem;

                    // recurse
                    foreach (var item in this.GetAllFieldItems(includeFieldsNotInLayout, includeGroups, includeFields))
                        yield return item;
                }
                else
                {
                    Field field = fieldItem as Field;
                    if (null != field)
                    {
                        if (false == includeFields)
                            continue;
                    }

                    // Without includeFieldsNotInLayout, design-time special fields and this
                    // layout's own fields with a negative visible position are skipped; all other
                    // items are returned.
                    if (includeFieldsNotInLayout)
                    {
                        yield return fieldItem;
                    }
                    else if (groupByManager.IsDesignTimeSpecialField(fieldItem))
                    {
                        // skip designtime specialfields since they are not part of the external fieldlayout

                    }
                    else if (field != null && field.VisiblePositionInCollection < 0 && field.ParentFieldLayout == this)
                    {
                        // skip fields not in the layout if not specifically requested to be included
                    }
                    else
                        yield return fieldItem;
                }

            }
        }

        /// <summary>
        /// Unlike GetAllFieldItems, design-time special fields are always returned here, and any
        /// field with a negative visible position is dropped unless includeFieldsNotInLayout is
        /// set.
        /// </summary>
        internal IEnumerable<Field> GetAllFields(bool includeFieldsNotInLayout = false)
        {
            if (false == this.IsFieldItems || null == this._fieldItems.Items)
                yield break;

            var groupByManager = this.GroupByManager;

            foreach (FieldItem fieldItem in this._fieldItems.Items)
            {
                Field field = fieldItem as Field;
                if (null != field)
                {
                    if (includeFieldsNotInLayout || groupByManager.IsDesignTimeSpecialField(fieldItem))
                        yield return field;
                    else
                    {
                        int pos = field.VisiblePositionInCollection;

                        // skip hidden fields and fields not in the layout if not specifically requested to be included
                        if (pos >= 0)
                            yield return field;
                    }

                    continue;
                }

                GroupFieldItem group = fieldItem as GroupFieldItem;
                if (null != group)
                {
                    foreach (var item in this.GetAllFields(includeFieldsNotInLayout))
                        yield return item;
                }
            }
        }

        /// <summary>
        /// For a tree view the mappings are verified first, and when an alignment layout is set the
        /// field chooser lists that layout's items instead of this one's.
        /// </summary>
        internal IEnumerable<FieldItem> GetAllFieldItemsForFieldChooser(bool includeFieldsNotInLayout = false,
            bool includeGroups = true, bool includeFields = true)
        {
            bool isTreeView = this.IsTreeView;

            // Only check for mappings if this is a treeview since only then
            // are mapped fields relevant
            if (isTreeView)
                this.VerifyTreeMappings();

            if (isTreeView && null != this._alignmentFieldLayout)
                return this._alignmentFieldLayout.GetAllFieldItemsForFieldChooserImpl(includeFieldsNotInLayout, includeGroups, includeFields);

            return this.GetAllFieldItemsForFieldChooserImpl(includeFieldsNotInLayout, includeGroups, includeFields);
        }

        /// <summary>
        /// Applies the same filters as GetAllFieldItems, plus it skips group-by-only bound fields
        /// whose source type the data source's manufactured type cannot be assigned to.
        /// </summary>
        private IEnumerable<FieldItem> GetAllFieldItemsForFieldChooserImpl(bool includeFieldsNotInLayout = false, bool includeGroups = true, bool includeFields = true)
        {
            if (false == this.IsFieldItems || null == this._fieldItems.Items)
                yield break;

            var groupByManager = this.GroupByManager;
            // Reads DataPresenter without a null check, so this enumeration needs a
            // presenter-attached layout once iteration starts.
            var ddm = this.DataPresenter.DataSourceManager;
            Type manufacturedType = ddm.GetManufacturedType(true);

            foreach (FieldItem fieldItem in this._fieldItems.Items)
            {
                GroupFieldItem group = fieldItem as GroupFieldItem;
                if (null != group)
                {
                    // include group fields if desired
                    if (includeGroups)
                        yield return fieldItem;

                    // recurse
                    foreach (var item in this.GetAllFieldItemsForFieldChooser(includeFieldsNotInLayout, includeGroups, includeFields))
                        yield return item;
                }
                else
                {
                    Field field = fieldItem as Field;
                    if (null != field)
                    {
                        if (false == includeFields)
                            continue;
                    }

                    if (includeFieldsNotInLayout)
                    {
                        yield return fieldItem;
                    }
                    else if (groupByManager.IsDesignTimeSpecialField(fieldItem))
                    {
                        // skip designtime specialfields since they are not part of the external fieldlayout

                    }
                    else if (field != null && field.VisiblePositionInCollection < 0 && field.ParentFieldLayout == this)
                    {
						// skip fields not in the layout if not specifically requested to be included
					}
                    else if (isGroupByOnlyAndActuallyUnbound(field, manufacturedType))
                    {
                    }
                    else
                        yield return fieldItem;
                }

            }
        }

        /// <summary>
        /// Returns true only for a bound, group-by-only field with a known source type that the
        /// manufactured type does not derive from or implement; for example, a source type the
        /// manufactured type does not implement returns true, and a null manufactured type also
        /// returns true because IsAssignableFrom(null) is false.
        /// </summary>
        private static bool isGroupByOnlyAndActuallyUnbound(Field field, Type manufacturedType)
        {
            if (field == null || 
                field.IsGroupByOnly == false ||
                field.IsBoundField == false)
                return false;

            Type sourceType = field.SourceType;

            if (sourceType == null)
                return false;

            return !sourceType.IsAssignableFrom(manufacturedType);
        }

        /// <summary>
        /// Returns an empty array until a style generator exists, so callers can loop over the
        /// result without a null check.
        /// </summary>
        internal ColumnDefinition[] GetCellAreaColumnDefinitions()
        {
            if (null == this._styleGenerator)
                return new ColumnDefinition[0];

            return this._styleGenerator.GetCellAreaColumnDefinitions();
        }

        internal RowDefinition[] GetCellAreaRowDefinitions()
        {
            if (null == this._styleGenerator)
                return new RowDefinition[0];

            return this._styleGenerator.GetCellAreaRowDefinitions();
        }

        /// <summary>
        /// Unlike most resolvers here, there is no fixed fallback: if neither the layout's nor the
        /// presenter's field settings give a value, Default is returned.
        /// </summary>
        internal AllowFieldFixing GetDefaultAllowFieldFixing()
        {
            AllowFieldFixing value = AllowFieldFixing.Default;

            if (this._cachedFieldSettings != null)
                value = this._cachedFieldSettings.AllowFixing;

            if (value == AllowFieldFixing.Default && this._presenter != null)
            {
                FieldSettings fs = this._presenter.FieldSettingsIfAllocated;
                if (fs != null)
                    value = fs.AllowFixing;
            }

            return value;
        }

        /// <summary>
        /// After the layout and presenter settings, the caller's defaultValue wins; failing that, a
        /// field with no sort comparer is groupable only if its underlying type implements
        /// IComparable, so an int field gives true and an object field gives false.
        /// </summary>
        internal bool GetDefaultAllowGroupBy(Field fld, bool? defaultValue)
        {
            bool? value = null;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.AllowGroupBy;
                if (value != null)
                    return value.Value;
            }


            if (this._presenter != null && this._presenter.HasFieldSettings)
            {
                value = this._presenter.FieldSettings.AllowGroupBy;
                if (value != null)
                    return value.Value;
            }

            if (defaultValue != null)
                return defaultValue.Value;

            if (fld != null)
            {
                if (fld.HasSettings == false || fld.Settings.SortComparer == null)
                {
                    if (!typeof(IComparable).IsAssignableFrom(fld.DataTypeUnderlying))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the layout's cached field settings, then the presenter's field settings, and
        /// defaults to true; the field argument is not read.
        /// </summary>
        internal bool GetDefaultAllowResize(FieldItem fld)
        {
            bool? value = null;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.AllowResize;

                if (value != null)
                    return value.Value;
            }


            if (this._presenter != null && this._presenter.HasFieldSettings)
            {
                value = this._presenter.FieldSettings.AllowResize;

                if (value != null)
                    return value.Value;
            }

            return true;
        }

        /// <summary>
        /// The numeric-only summary UI types rule out non-numeric fields before any settings are
        /// read; otherwise the layout, then the allocated presenter field settings are checked, and
        /// the default is false.
        /// </summary>
        internal bool GetDefaultAllowSummaries(Field fld)
        {
            SummaryUIType summaryUIType = fld.SummaryUITypeResolved;

            if (SummaryUIType.MultiSelectForNumericsOnly == summaryUIType ||
                SummaryUIType.SingleSelectForNumericsOnly == summaryUIType)
            {
                if (false == fld.IsEditAsTypeNumeric)
                    return false;
            }

            bool? value = null;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.AllowSummaries;

                if (value != null)
                    return value.Value;
            }

            FieldSettings fs = this._presenter != null ? this._presenter.FieldSettingsIfAllocated : null;
            if (fs != null)
            {
                value = fs.AllowSummaries;

                if (value != null)
                    return value.Value;
            }

            return false;
        }

        /// <summary>
        /// When neither settings level decides, the current view's default is used, and
        /// EnterEditModeIfAllowed is returned only when there is no presenter or the view default
        /// is also Default.
        /// </summary>
        internal CellClickAction GetDefaultCellClickAction(Field fld)
        {
            CellClickAction value = CellClickAction.Default;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.CellClickAction;

                if (value != CellClickAction.Default)
                    return value;
            }

            if (this._presenter != null)
            {
                if (this._presenter.HasFieldSettings)
                {
                    value = this._presenter.FieldSettings.CellClickAction;

                    if (value != CellClickAction.Default)
                        return value;
                }

                if ( this._presenter.CurrentViewInternal.DefaultCellClickAction != CellClickAction.Default )
                    return this._presenter.CurrentViewInternal.DefaultCellClickAction;
            }

            return CellClickAction.EnterEditModeIfAllowed;
        }

        /// <summary>
        /// With a presenter, hidden labels force ValueOnly ahead of the view default; after that
        /// the style generator supplies separate defaults for the primary field and other fields,
        /// and LabelAboveValueStretch applies only when no generator exists.
        /// </summary>
        internal CellContentAlignment GetDefaultCellContentAlignment(Field fld)
        {
            CellContentAlignment value = CellContentAlignment.Default;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.CellContentAlignment;
                if (value != CellContentAlignment.Default)
                    return value;
            }


            if (this._presenter != null)
            {
                if (this._presenter.HasFieldSettings)
                {
                    value = this._presenter.FieldSettings.CellContentAlignment;
                    if (value != CellContentAlignment.Default)
                        return value;
                }

                if (this.LabelLocationResolved == LabelLocation.Hidden)
                    return CellContentAlignment.ValueOnly;

                if (this._presenter.CurrentViewInternal.DefaultCellContentAlignment != CellContentAlignment.Default)
                    return this._presenter.CurrentViewInternal.DefaultCellContentAlignment;
            }

            if (this._styleGenerator != null)
            {
                bool isPrimary = fld != null && fld.IsPrimary;
                if (isPrimary)
                    return this._styleGenerator.PrimaryFieldDefaultCellContentAlignment;
                else
                    return this._styleGenerator.DefaultCellContentAlignment;
            }

            return CellContentAlignment.LabelAboveValueStretch;
        }

        /// <summary>
        /// Falls back to showing the expansion indicator only when siblings exist if neither
        /// settings level sets a mode.
        /// </summary>
        internal ExpandableFieldRecordExpansionMode GetDefaultExpandableFieldRecordExpansionMode(Field fld)
        {
            ExpandableFieldRecordExpansionMode value = ExpandableFieldRecordExpansionMode.Default;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.ExpandableFieldRecordExpansionMode;

                if (value != ExpandableFieldRecordExpansionMode.Default)
                    return value;
            }


            if (this._presenter != null && this._presenter.HasFieldSettings)
            {
                value = this._presenter.FieldSettings.ExpandableFieldRecordExpansionMode;

                if (value != ExpandableFieldRecordExpansionMode.Default)
                    return value;
            }

            return ExpandableFieldRecordExpansionMode.ShowExpansionIndicatorIfSiblingsExist;
        }

        /// <summary>
        /// The fallback depends on how many expandable fields the layout has: two or more always
        /// display the header, and zero or one never do.
        /// </summary>
        internal ExpandableFieldRecordHeaderDisplayMode GetDefaultExpandableFieldRecordHeaderDisplayMode(Field fld)
        {
            ExpandableFieldRecordHeaderDisplayMode value = ExpandableFieldRecordHeaderDisplayMode.Default;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.ExpandableFieldRecordHeaderDisplayMode;

                if (value != ExpandableFieldRecordHeaderDisplayMode.Default)
                    return value;
            }


            if (this._presenter != null && this._presenter.HasFieldSettings)
            {
                value = this._presenter.FieldSettings.ExpandableFieldRecordHeaderDisplayMode;

                if (value != ExpandableFieldRecordHeaderDisplayMode.Default)
                    return value;
            }

            return this.Fields.ExpandableFieldsCount >= 2
                ? ExpandableFieldRecordHeaderDisplayMode.AlwaysDisplayHeader
                : ExpandableFieldRecordHeaderDisplayMode.NeverDisplayHeader;
        }

        /// <summary>
        /// A field with no sort comparer whose type is not IComparable resolves to Nothing before
        /// the view default is consulted, so sorting is never offered for it by default.
        /// </summary>
        internal LabelClickAction GetDefaultLabelClickAction(Field fld)
        {
            LabelClickAction value = LabelClickAction.Default;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.LabelClickAction;

                if (value != LabelClickAction.Default)
                    return value;
            }

            if (this._presenter != null && this._presenter.HasFieldSettings)
            {
                value = this._presenter.FieldSettings.LabelClickAction;

                if (value != LabelClickAction.Default)
                    return value;
            }

            if (fld != null)
            {
                if (fld.HasSettings == false || fld.Settings.SortComparer == null)
                {
                    if (!typeof(IComparable).IsAssignableFrom(fld.DataTypeUnderlying))
                        return LabelClickAction.Nothing;
                }
            }

            if (null != this._presenter && this._presenter.CurrentViewInternal.DefaultLabelClickAction != LabelClickAction.Default)
                return this._presenter.CurrentViewInternal.DefaultLabelClickAction;

            return LabelClickAction.SortByMultipleFields;
        }

        /// <summary>
        /// Layout field settings, then presenter field settings, then left alignment; the field
        /// argument is not read.
        /// </summary>
        internal TextAlignment GetDefaultLabelTextAlignment(FieldItem fld)
        {
            TextAlignment? value = null;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.LabelTextAlignment;

                if (value != null)
                    return value.Value;
            }


            if (this._presenter != null && this._presenter.HasFieldSettings)
            {
                value = this._presenter.FieldSettings.LabelTextAlignment;

                if (value != null)
                    return value.Value;
            }

            return TextAlignment.Left;
        }

        /// <summary>
        /// Layout field settings, then presenter field settings, then no trimming.
        /// </summary>
        internal TextTrimming GetDefaultLabelTextTrimming(FieldItem fld)
        {
            TextTrimming? value = null;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.LabelTextTrimming;

                if (value != null)
                    return value.Value;
            }


            if ( this._presenter != null && this._presenter.HasFieldSettings )
            {
                value = this._presenter.FieldSettings.LabelTextTrimming;

                if ( value != null )
                    return value.Value;
            }

            return TextTrimming.None;
        }

        /// <summary>
        /// When neither settings level sets wrapping, a report control wraps label text and any
        /// other presenter, or no presenter, uses NoWrap.
        /// </summary>
        internal TextWrapping GetDefaultLabelTextWrapping(FieldItem fld)
        {
            TextWrapping? value = null;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.LabelTextWrapping;

                if (value != null)
                    return value.Value;
            }


            if (this._presenter != null)
            {
                if (this._presenter.HasFieldSettings)
                {
                    value = this._presenter.FieldSettings.LabelTextWrapping;

                    if (value != null)
                        return value.Value;
                }

                if (this._presenter.IsReportControl)
                    return TextWrapping.Wrap;
            }

            return TextWrapping.NoWrap;
        }

        /// <summary>
        /// Reads the presenter's settings only if already allocated; with nothing set the result is
        /// MultiSelectForNumericsOnly, which GetDefaultAllowSummaries then limits to numeric
        /// fields.
        /// </summary>
        internal SummaryUIType GetDefaultSummaryUIType(Field fld)
        {
            SummaryUIType value;

            if (this._cachedFieldSettings != null)
            {
                value = this._cachedFieldSettings.SummaryUIType;

                if (value != SummaryUIType.Default)
                    return value;
            }

            FieldSettings fs = this._presenter != null ? this._presenter.FieldSettingsIfAllocated : null;
            if (fs != null)
            {
                value = fs.SummaryUIType;

                if (value != SummaryUIType.Default)
                    return value;
            }

            return SummaryUIType.MultiSelectForNumericsOnly;
        }

        internal LayoutInfo GetFieldLayoutInfo(bool fallbackToAutogenerated, bool createNewIfNecessary)
        {
            if ( this._fieldLayoutInfo != null )
                return this._fieldLayoutInfo;

            if ( fallbackToAutogenerated && this._autoGeneratedPositions != null )
                return this._autoGeneratedPositions;

            if ( createNewIfNecessary )
                return LayoutInfo.Create(this);

            return null;
        }

        /// <summary>
        /// The fixed-field info is created once and kept; with verifyTemplate, templates are
        /// regenerated first unless generation is already in progress, so the info reflects current
        /// templates.
        /// </summary>
        internal FixedFieldLayoutInfo GetFixedFieldInfo(bool verifyTemplate)
        {
            if (this._fixedFieldInfo == null)
                this._fixedFieldInfo = new FixedFieldLayoutInfo(this);

            if (verifyTemplate)
            {
                FieldLayoutTemplateGenerator styleGenerator = this.StyleGenerator;

                if (null != styleGenerator && !styleGenerator.IsGeneratingTemplates)
                {
                    styleGenerator.GenerateTemplates();
                }
            }

            return this._fixedFieldInfo;
        }

        /// <summary>
        /// Returns the resolved value of the FixedFieldUIType property
        /// </summary>
        /// <param name="hasFixed">Indicates whether this layout has fixed fields</param>
        /// <param name="hasFixable">Indicates whether this layout has fixable fields</param>
        /// <returns>The resolved value of the FixedFieldUIType property</returns>
        internal FixedFieldUIType GetFixedFieldUITypeResolved(bool hasFixed, bool hasFixable)
        {
            // Returns None when fixed fields are not supported or for a report control; otherwise
            // layout settings, then presenter layout settings, then the flags decide, where
            // fixable fields give ButtonAndSplitter, only fixed fields give Splitter, and neither
            // gives None.
            FixedFieldUIType value = FixedFieldUIType.Default;

            DataPresenterBase dp = this._presenter;

            if (dp != null && dp.IsFixedFieldsSupportedResolved)
            {
                if (dp.IsReportControl)
                    return FixedFieldUIType.None;

                if (this._settings != null)
                    value = this._settings.FixedFieldUIType;

                if (value == FixedFieldUIType.Default && this._presenter.HasFieldLayoutSettings)
                    value = this._presenter.FieldLayoutSettings.FixedFieldUIType;

                if (value == FixedFieldUIType.Default)
                {
                    if (hasFixable)
                        value = FixedFieldUIType.ButtonAndSplitter;
                    else if (hasFixed)
                        value = FixedFieldUIType.Splitter;
                }
            }

            if (value != FixedFieldUIType.Default)
                return value;

            return FixedFieldUIType.None;
        }

        /// <summary>
        /// Returns an initialized HeaderPresenter cached within this layout or a new instance depending upon the cache's current contents
        /// </summary>
        /// <returns>The initialized HeaderPresenter</returns>
        internal HeaderPresenter GetHeaderPresenterFromCache()
        {
            // Reuses the oldest cached presenter, removing it from the front of the cache, or
            // creates a new one; either way it is initialized for this layout before being
            // returned.
            HeaderPresenter hp = null;

            if (null != this._headerPresenterCache && this._headerPresenterCache.Count > 0)
            {
                hp = this._headerPresenterCache[0];

                this._headerPresenterCache.RemoveAt(0);

                this.InitializeHeaderPresenter(hp);
            }
            else
            {
                hp = new HeaderPresenter();
                this.InitializeHeaderPresenter(hp);
            }

            return hp;
        }

        #endregion //Internal Methods
    }
}
