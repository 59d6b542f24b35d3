/*
 * Extends the data selector with a row-groups drop area taken from the template. When a filter or
 * hierarchy item starts to drag, its drag source gets an extra "RowsGroups" channel. A data drop
 * whose target lies inside the "RowsGroupsDropArea" element inserts the item into the grouping
 * data source's RowsGroups at the separator's drop index. A drop on the trash removes the item
 * from RowsGroups if it is there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Grids;
using Synetors.Olap;
using System.Windows.Media;
using Synetors.Olap.Core;
using Synetors.Controls.Grids.Grouping;

namespace Synetors.Controls.Grids
{
	public class XamDataSelectorGrouping:XamPivotDataSelector
	{
        #region Members

        /// <summary>
        /// The "RowsGroupsDropArea" template part, or null if the template has none.
        /// </summary>
        private FieldsDropAreaControl _rowGroupsDropArea;
        #endregion //Members

        #region Constructor

        public XamDataSelectorGrouping()
        {
            this.DefaultStyleKey = typeof(XamDataSelectorGrouping);
        } 
        #endregion

        #region Methods

        #region Public

        #region OnApplyTemplate

        public override void OnApplyTemplate()
        {
            this._rowGroupsDropArea = this.GetTemplateChild("RowsGroupsDropArea") as FieldsDropAreaControl;

            InitializeDropArea(_rowGroupsDropArea);            

            base.OnApplyTemplate();
        }

        #endregion //OnApplyTemplate	

        #region OnPivotItemDragDrop

        protected override void OnPivotItemDrop(PivotItemDragDropEventArgs args)
        {
            base.OnPivotItemDrop(args);

            var eventArgs = args.DragDropEventArgs;
            var dropTarget = eventArgs.DropTarget;

            // Base handling runs first; this override adds handling only for drops on the data
            // area and the trash.
            if (args.PivotPartType == PivotPartType.Data)
            {
                // Climbs from the drop target to find out whether it lies inside the row-groups
                // area; other data-area drops are left to the base.
                var rowGroupsDropArea = this.FindVisualParent<FieldsDropAreaControl>(dropTarget, "RowsGroupsDropArea");

                if (rowGroupsDropArea != null)
                {

                    // A null change action means the drop cannot be applied, so nothing is
                    // modified.
                    var changeActionResult = this.DataSource.ResolveDropChangeAction(eventArgs.DropTarget, eventArgs.Data, PivotPartType.Data);
                    if (changeActionResult == null)
                        return;

                    int index;
                    // The separator under the drop target supplies the insertion index and is
                    // hidden afterward; without one the item goes in at index 0, the front.
                    var separator = ItemsSeparatorProvider.GetSeparator(eventArgs.DropTarget);
                    if (separator != null)
                    {
                        index = separator.DropIndex;
                        separator.Hide();
                    }
                    else
                    {
                        index = 0;
                    }

                    var areaItem = this.DataSource.ResolveAreaItem(eventArgs.Data);


                    ModifyCollectionInfo info = new ModifyCollectionInfo();
                    info.Index = index;
                    info.ChangeAction = changeActionResult.Value;
                    info.Items.Add(areaItem);

                    // The data source is taken as a GroupingFlatDataSource, and the change is
                    // applied to its RowsGroups instead of the regular rows collection.
                    var gridDataSource = this.DataSource as GroupingFlatDataSource;
                    this.DataSource.ModifyCollections(info, gridDataSource.RowsGroups);
                    args.Handled = true;
                }
            }
            else if (args.PivotPartType == PivotPartType.Trash)
            {
                IAreaItemViewModel areaItem = eventArgs.Data as IAreaItemViewModel;
                if (areaItem != null)
                {
                    var gridDataSource = this.DataSource as GroupingFlatDataSource;
                    AreaItemsCollection items = gridDataSource.RowsGroups;

                    // Only items already in RowsGroups are removed and marked handled; any other
                    // item leaves the event unhandled.
                    if (items.Contains(areaItem))
                    {
                        items.Remove(areaItem);
                        args.Handled = true;
                    }                

                }
            }
        }	
	    #endregion //OnPivotItemDragDrop	

        #region OnPivotItemDragStart

        protected override bool OnPivotItemDragStart(PivotItemDragDropStartEventArgs args)
        {
            bool result = base.OnPivotItemDragStart(args);

            if (result)
            {
                // Only filter view models and hierarchies get the extra channel, and only when the
                // base allowed the drag.
                if (args.PivotItem is IFilterViewModel || 
                    args.PivotItem is Synetors.Olap.Data.IHierarchy)
                {
                    var dragSource = Synetors.DragDrop.DragDropManager.GetDragSource(args.DragDropEventArgs.DragSource);
                    // Adds "RowsGroups" to the drag source's channels, alongside any set by the
                    // base.
                    dragSource.DragChannels.Add("RowsGroups");
                }
            }

            return result;
        }	
	    #endregion //OnPivotItemDragStart		

        #endregion //Public

	    #region Private

        /// <summary>
        /// Walks up the visual tree recursively, starting at the parent of reference, and returns
        /// the first ancestor of type T whose Name matches, or null at the root. The reference
        /// itself is never checked.
        /// </summary>
        private T FindVisualParent<T>(DependencyObject reference, string elementName) where T : FrameworkElement
        {
            var parent = VisualTreeHelper.GetParent(reference);
            if (parent == null)
                return null;
            T result = parent as T;
            if (result != null && result.Name == elementName)
                return result;

            return FindVisualParent<T>(parent, elementName);
        }

        #endregion //Private
        #endregion //Methods
    }
}
