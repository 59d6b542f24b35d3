/*
 * Extension methods on IOlapViewModel that carry a drag-and-drop edit into its four area
 * collections: Rows, Columns, Filters and Measures. ResolveAreaItem turns a dragged hierarchy or
 * measure into an area item view model, and ResolveDropChangeAction picks Add, Swap or Remove from
 * the drop target. ModifyCollections applies that action to the collection that GetItemCollection
 * returns for a part type. For Add and Insert outside Measures, RemoveItems first takes the items
 * out of every collection in the target's unique group, so an item moved between areas does not
 * stay in its old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Controls;
using Synetors.Olap;
using Synetors.Olap.Data;

namespace Synetors.Controls.Grids
{
    public static class PivotExtensions
    {
        #region IsItemsAlreadyAdded

        /// <summary>
        /// Returns true as soon as a filter view model in items shares a hierarchy unique name with
        /// one in Columns, Rows or Filters, checked in that order, or a measure view model shares a
        /// measure unique name with one in Measures. Other item types are ignored, so an empty or
        /// unrelated sequence returns false. items is enumerated once per pass, up to four times,
        /// so a lazy sequence is re-evaluated each time. Example: a filter whose hierarchy already
        /// sits in Rows returns true on the second pass.
        /// </summary>
        public static bool IsItemsAlreadyAdded(this IOlapViewModel viewModel, IEnumerable<object> items)
        {
            foreach (object item in items)
            {
                IFilterViewModel filterViewModel = item as IFilterViewModel;
                if (filterViewModel != null)
                {
                    foreach (IFilterViewModel itemColumn in viewModel.Columns)
                    {
                        if (itemColumn.Hierarchy.UniqueName == filterViewModel.Hierarchy.UniqueName)
                        {                            
                            return true;
                        }
                    }
                }
            }

            foreach (object item in items)
            {
                IFilterViewModel filterViewModel = item as IFilterViewModel;
                if (filterViewModel != null)
                {
                    foreach (IFilterViewModel itemRow in viewModel.Rows)
                    {
                        if (itemRow.Hierarchy.UniqueName == filterViewModel.Hierarchy.UniqueName)
                        {                            
                            return true;
                        }
                    }
                }
            }

            foreach (object item in items)
            {
                IFilterViewModel filterViewModel = item as IFilterViewModel;
                if (filterViewModel != null)
                {
                    foreach (IFilterViewModel itemFilter in viewModel.Filters)
                    {
                        if (itemFilter.Hierarchy.UniqueName == filterViewModel.Hierarchy.UniqueName)
                        {                            
                            return true;
                        }
                    }
                }
            }

            foreach (object item in items)
            {
                IMeasureViewModel measureViewModel = item as IMeasureViewModel;
                if (measureViewModel != null)
                {
                    foreach (IMeasureViewModel itemMeasureViewModel in viewModel.Measures)
                    {
                        if (itemMeasureViewModel.Measure.UniqueName == measureViewModel.Measure.UniqueName)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion

        #region ResolveDropChangeAction

        /// <summary>
        /// A drop on DeleteArea always gives Remove. Otherwise, a drop onto an ItemsControl gives
        /// Swap when its Items already contain data, and Add when they do not. For any other
        /// target, the panel from PanelItemsSeparator.GetPanel is searched for a child bound to
        /// data, which gives Swap; when there is none the result is Add. The return type is
        /// nullable, but every path sets a value.
        /// </summary>
        public static NeedChangeAction? ResolveDropChangeAction(this IOlapViewModel olapViewModel, UIElement dropTarget, object data, PivotPartType partType)
        {
            NeedChangeAction? actionToPerform = null;

            if (partType == PivotPartType.DeleteArea)
            {
                actionToPerform = NeedChangeAction.Remove;
            }
            else
            {
                ItemsControl itemsControl = dropTarget as ItemsControl;
                if (itemsControl != null)
                {
                    actionToPerform = itemsControl.Items.Contains(data) ? NeedChangeAction.Swap : NeedChangeAction.Add;
                }
                else
                {
                    Panel presenter = PanelItemsSeparator.GetPanel(dropTarget);

                    bool dataExits = false;
                    if (presenter != null)
                    {                        
                        foreach (UIElement uiElement in presenter.Children)
                        {
                            FrameworkElement frameworkElement = uiElement as FrameworkElement;
                            // Children that are not FrameworkElements, or that have a null
                            // DataContext, are skipped; the first equal DataContext ends the scan.
                            if (frameworkElement != null && frameworkElement.DataContext != null)
                            {
                                if (frameworkElement.DataContext.Equals(data))
                                {
                                    actionToPerform = NeedChangeAction.Swap;
                                    dataExits = true;
                                    break;
                                }
                            }
                        }
                    }

                    // A missing panel, or no child bound to data, means the item is new to this
                    // area.
                    if (!dataExits)
                    {
                        actionToPerform = NeedChangeAction.Add;
                    }
                }
            }
            return actionToPerform;
        }
        #endregion

        #region ResolveAreaItem

        /// <summary>
        /// A hierarchy with at least one level reuses the data source's filter view model only
        /// while that view model is in none of Columns, Rows or Filters; otherwise a fresh one is
        /// created, so an instance already placed is not put in a second area. A raw IMeasure that
        /// is not a measure view model gets a new measure view model. Anything else, including a
        /// hierarchy with null or empty Levels, is cast straight to IAreaItemViewModel. That cast
        /// throws for other types and gives null for null.
        /// </summary>
        public static IAreaItemViewModel ResolveAreaItem(this IOlapViewModel olapViewModel, object item)
        {
            IAreaItemViewModel areaItem = null;

            IHierarchy hierarchy = item as IHierarchy;
            if (hierarchy != null && hierarchy.Levels != null && hierarchy.Levels.Count > 0)
            {
                // The view model must derive from DataSourceBase; any other IOlapViewModel makes
                // this cast throw InvalidCastException.
                areaItem = ((DataSourceBase)olapViewModel).GetFilterViewModelFromHierarchy(hierarchy);
                bool itemExists = false;

                if (areaItem != null)
                {
                    //The current item exists in another location so a new one will be created.
                    itemExists = olapViewModel.Columns.Contains(areaItem) || 
                        olapViewModel.Rows.Contains(areaItem) ||
                        olapViewModel.Filters.Contains(areaItem);
                }
                
                if (areaItem == null || itemExists)
                {
                    areaItem = olapViewModel.CreateFilterViewModel(hierarchy);
                }
            }
            else
            {
                IMeasureViewModel measureViewModel = item as IMeasureViewModel;
                IMeasure measure = item as IMeasure;
                if (measure != null && measureViewModel == null)
                {
                    areaItem = olapViewModel.CreateMeasureViewModel(measure);
                }
                else
                {
                    areaItem = (IAreaItemViewModel)item;
                }
            }
            
            return areaItem;
        }

        #endregion

        #region RemoveItems

        /// <summary>
        /// For each collection in the unique group, gathers the members found in items and removes
        /// them with one RemoveRange call. Matching is finished before removal, so the collection
        /// is not changed while it is being enumerated. IsSwitchingAreaItemLocation is set only
        /// before a removal that has matches, and it is not reset here; ModifyCollections clears it
        /// in its finally block.
        /// </summary>
        public static void RemoveItems(this IOlapViewModel viewModel, UniqueItemsCollectionsGroup<AreaItemsCollection> uniqueItemsGroups, IEnumerable<object> items, bool isSwitchingAreaItemPosition = false)
        {
            foreach (AreaItemsCollection areaItemsCollection in uniqueItemsGroups.Collections)
            {
                List<IAreaItemViewModel> itemToRemove = new List<IAreaItemViewModel>();
                foreach (IAreaItemViewModel item in areaItemsCollection)
                {
                    //Find items to remove.
                    if (items.Contains(item))
                    {
                        itemToRemove.Add(item);                        
                    }
                }

                if (itemToRemove.Count > 0)
                {
                    viewModel.IsSwitchingAreaItemLocation = isSwitchingAreaItemPosition;
                    areaItemsCollection.RemoveRange(itemToRemove);
                }                
            }
        }
        #endregion
        
        #region GetItemCollection

        /// <summary>
        /// Maps a part type to its collection; None and DeleteArea return null.
        /// </summary>
        public static AreaItemsCollection GetItemCollection(this IOlapViewModel olapViewModel, PivotPartType pivotPartType)
        {               
            switch (pivotPartType)
            { 
                case PivotPartType.Rows:
                    return olapViewModel.Rows;
                case PivotPartType.Columns:
                    return olapViewModel.Columns;
                case PivotPartType.Filters:
                    return olapViewModel.Filters;
                case PivotPartType.Measures:
                    return olapViewModel.Measures;
            }
            return null;
        }

        /// <summary>
        /// Checks Rows, Columns, Filters and then Measures; the first collection that holds item
        /// wins, and null means none of them holds it.
        /// </summary>
        public static AreaItemsCollection GetItemsCollectionFromItem(this IOlapViewModel olapViewModel, IAreaItemViewModel item)
        {
            if (olapViewModel.Rows.Contains(item))
            {
                return olapViewModel.Rows;
            }
            else if (olapViewModel.Columns.Contains(item))
            {
                return olapViewModel.Columns;
            }
            else if (olapViewModel.Filters.Contains(item))
            {
                return olapViewModel.Filters;
            }
            else if (olapViewModel.Measures.Contains(item))
            {
                return olapViewModel.Measures;
            }
            return null;
        }
        #endregion
        
        #region ModifyCollections

        /// <summary>
        /// Applies the index, part type, action and items from the ModifyCollectionInfo to
        /// targetItemsCollection while layout updates are deferred. Items are cast to
        /// IAreaItemViewModel lazily through Cast.
        /// </summary>
        public static void ModifyCollections(this IOlapViewModel viewModel, ModifyCollectionInfo modifyCollectionInfo, AreaItemsCollection targetItemsCollection)
        {
            int index = modifyCollectionInfo.Index;
            PivotPartType partType = modifyCollectionInfo.PivotPartType;
            NeedChangeAction actionToPerform = modifyCollectionInfo.ChangeAction;
            IEnumerable<IAreaItemViewModel> items = modifyCollectionInfo.Items.Cast<IAreaItemViewModel>();
            // The earlier DeferredLayoutUpdate value is saved so that the finally block puts it
            // back, which keeps an outer deferral in force.
            bool deferredLayoutUpdate = viewModel.DeferredLayoutUpdate;
            viewModel.DeferredLayoutUpdate = true;
            try
            {
                if (partType != PivotPartType.DeleteArea)
                {
                    switch (actionToPerform)
                    {
                        case NeedChangeAction.Add:
                        case NeedChangeAction.Insert:

                            //Measures can appear as part of the both Columns and the Rows axis.
                            if (partType != PivotPartType.Measures)
                            {
                                //Removes existing items / measures from all collections.
                                viewModel.RemoveItems(targetItemsCollection.UniqueGroup, items, isSwitchingAreaItemPosition: true);                                  
                            }

                            // Count is read after the removal above, so an index computed before
                            // items left this same collection may now fall past the end. Example:
                            // with 3 items left, index 3 inserts at the end, while index 5 or -1
                            // appends.
                            if (index > -1 && index <= targetItemsCollection.Count)
                            {
                                targetItemsCollection.InsertRange(index, items);                                
                            }
                            else
                            {
                                targetItemsCollection.AddRange(items);
                            }                                
                            break;
                        case NeedChangeAction.Remove:
                            targetItemsCollection.RemoveRange(items);
                            break;
                        case NeedChangeAction.Swap:
                            // Flags the change as a location switch before reordering the items
                            // relative to index.
                            viewModel.IsSwitchingAreaItemLocation = true;
                            targetItemsCollection.SwapItems(items, index);                            
                            break;
                    }
                }
                else
                {
                    // A drop on DeleteArea removes the items whatever action was resolved.
                    targetItemsCollection.RemoveRange(items);
                }
            }
            catch(Exception exeption)
            {
                MessageBox.Show(exeption.Message);
            }
            finally
            {
                // Restores the saved defer setting and clears the switching flag, including a flag
                // that RemoveItems set.
                viewModel.DeferredLayoutUpdate = deferredLayoutUpdate;
                viewModel.IsSwitchingAreaItemLocation = false;
            }
        }
        #endregion
    }
}
