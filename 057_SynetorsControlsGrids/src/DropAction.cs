/*
 * Connects one DragSource's drag events to the pivot control under the pointer. The constructor
 * subscribes five handlers, and Detach removes them. DragOver decides whether a drop is allowed
 * and shows the insertion separator. Enter and Leave forward to the templated parent's
 * IPivotDragDrop. Drop works out an insertion index, a change action and the item, then raises the
 * pivot drop. Leave and End unhook and hide the separator. Exceptions from any pivot callback are
 * caught, and only the first is kept in DragDropException.
 */
using System;
using Synetors.Olap;
using Synetors.Olap.Data;
using Synetors.DragDrop;
using System.Windows;

namespace Synetors.Controls.Grids
{
	internal class DropAction
    {
		/// <summary>
		/// A null source leaves the action unsubscribed. Detach then does nothing, so it is safe to
		/// call.
		/// </summary>
		public DropAction(DragSource dargSource)
        {
			this.AssociatedObject = dargSource;

			if (this.AssociatedObject != null)
            {
				this.AssociatedObject.DragOver += new EventHandler<DragDropMoveEventArgs>(this.AssociatedObject_DragOver);
				this.AssociatedObject.Drop += new EventHandler<DropEventArgs>(this.AssociatedObject_Drop);
				this.AssociatedObject.DragEnter += new EventHandler<DragDropCancelEventArgs>(this.AssociatedObject_DragEnter);
				this.AssociatedObject.DragLeave += new EventHandler<DragDropEventArgs>(this.AssociatedObject_DragLeave);
				this.AssociatedObject.DragEnd += new EventHandler<DragDropEventArgs>(this.AssociatedObject_DragEnd);
            }
        }

		public DragSource AssociatedObject { get; set; }

		/// <summary>
		/// Only the first exception thrown by a pivot callback is stored. Later ones are swallowed,
		/// and the property is never reset here.
		/// </summary>
		public Exception DragDropException { get; private set; }

		/// <summary>
		/// Removing with newly built delegates still works, because delegates that share a target
		/// and method compare equal.
		/// </summary>
		internal void Detach()
        {
			if (this.AssociatedObject != null)
            {
				this.AssociatedObject.DragOver -= new EventHandler<DragDropMoveEventArgs>(this.AssociatedObject_DragOver);
				this.AssociatedObject.Drop -= new EventHandler<DropEventArgs>(this.AssociatedObject_Drop);
				this.AssociatedObject.DragEnter -= new EventHandler<DragDropCancelEventArgs>(this.AssociatedObject_DragEnter);
				this.AssociatedObject.DragLeave -= new EventHandler<DragDropEventArgs>(this.AssociatedObject_DragLeave);
				this.AssociatedObject.DragEnd -= new EventHandler<DragDropEventArgs>(this.AssociatedObject_DragEnd);
            }
        }

		/// <summary>
		/// The static SeparatorPropertyChanged handler hooked here is removed again in DragLeave or
		/// DragEnd.
		/// </summary>
		private void AssociatedObject_DragEnter(object sender, DragDropCancelEventArgs e)
        {
            IItemSeparator separator = ItemsSeparatorProvider.GetSeparator(e.DropTarget);
            if (separator != null)
            {
                separator.PropertyChanged += SeparatorPropertyChanged;
            }

            IPivotDragDrop pivotDragDrop = TemplatedParentHelper.GetTemplatedParentInstance<IPivotDragDrop>(e.DropTarget);

            if (pivotDragDrop != null)
            {
				PivotPartType pivotPartType = XamPivotGrid.GetPivotPartType(e.DropTarget);

				try
				{
					pivotDragDrop.RaisePivotItemDragEnter(e, pivotPartType, e.Data);
				}
				catch (Exception ex)
				{
					if (this.DragDropException == null)
					{
						this.DragDropException = ex;
					}
				}
            }
        }

		private void AssociatedObject_DragEnd(object sender, DragDropEventArgs e)
        {
			// A null target skips all cleanup, including the separator.
			if (e.DropTarget != null)
            {
                var separator = ItemsSeparatorProvider.GetSeparator(e.DropTarget);
                if (separator != null)
                {
                    separator.PropertyChanged -= SeparatorPropertyChanged;
                    // Hide if not already hidden
                    separator.Hide();
                }

				PivotPartType pivotPartType = XamPivotGrid.GetPivotPartType(e.DropTarget);

				// Only an area item dropped on the delete area has its source and target
				// registrations, collection info and event triggers cleared. Setting the triggers
				// to null makes XamTriggers detach the old collection.
				if (pivotPartType == PivotPartType.DeleteArea)
				{
					if (e.Data is IAreaItemViewModel)
					{
						// if an area item is dropped (not FieldMember) in triage multi cell, the event is not raised so we should remove DragSource and DropTarget for the associatedObject
						DragDropManager.SetDragSource(e.DragSource, null);
						DragDropManager.SetDropTarget(e.DragSource, null);
						PivotCollectionModifier.SetCollectionInfo(this.AssociatedObject, null);
						this.AssociatedObject.SetValue(XamTriggers.EventTriggersProperty, null);
					}
				}
            }
        }

		private void AssociatedObject_DragLeave(object sender, DragDropEventArgs e)
        {
            var separator = ItemsSeparatorProvider.GetSeparator(e.DropTarget);
            if (separator != null)
            {
                separator.PropertyChanged -= SeparatorPropertyChanged;
                // Hide if not already hidden
                separator.Hide();
            }

			// Clears the None state and the remove cursor that DragOver may have set, so they do
			// not carry over to the next target.
			e.DropNotAllowedCursorTemplate = null;
			e.OperationType = null;

			IPivotDragDrop pivotDragDrop = TemplatedParentHelper.GetTemplatedParentInstance<IPivotDragDrop>(e.DropTarget);

            if (pivotDragDrop != null)
            {
				PivotPartType pivotPartType = XamPivotGrid.GetPivotPartType(e.DropTarget);

				try
				{
					pivotDragDrop.RaisePivotItemDragLeave(e, pivotPartType, e.Data);
				}
				catch (Exception ex)
				{
					if (this.DragDropException == null)
					{
						this.DragDropException = ex;
					}
				}
            }
        }

		private void AssociatedObject_DragOver(object sender, DragDropMoveEventArgs e)
        {
            UIElement rootVisual = PlatformProxy.GetRootVisual(e.DragSource);

			PivotPartType pivotPartType = XamPivotGrid.GetPivotPartType(e.DropTarget);
			var pivotViewModelDrop = TemplatedParentHelper.GetTemplatedParentInstance<IPivotViewModel>(e.DropTarget);
			var pivotViewModelDrag = TemplatedParentHelper.GetTemplatedParentInstance<IPivotViewModel>(e.DragSource);

			// If either side has no pivot view model, or the two use different data sources, the
			// drop is refused before any separator is shown.
			if (pivotViewModelDrop == null || pivotViewModelDrag == null ||
				pivotViewModelDrop.DataSource != pivotViewModelDrag.DataSource)
			{
				e.OperationType = OperationType.None;
				return;
			}

			// The delete area always reports None. For area items it swaps the not-allowed cursor
			// for the remove template, so the refusal reads as a removal.
			if (pivotPartType == PivotPartType.DeleteArea)
			{
				e.OperationType = OperationType.None;
				var areaItem = e.Data as IAreaItemViewModel;
				if (areaItem != null)
				{
					e.DropNotAllowedCursorTemplate = PivotGridDataTemplates.RemoveItemDragCursorTemplate;
				}
			}
			else
			{
				// Any other part resets the operation to the default. It also places the separator
				// at the pointer position relative to the root visual.
				e.DropNotAllowedCursorTemplate = null;
				e.OperationType = null;

				var separator = ItemsSeparatorProvider.GetSeparator(e.DropTarget);
				if (separator != null)
				{
					ItemsSeparatorProvider.ShowSeparator((FrameworkElement)e.DropTarget, e.GetPosition(rootVisual), separator);
				}
            }
        }

        /// <summary>
        /// When the separator's DropIndex moves, the drag layout is refreshed.
        /// </summary>
        private static void SeparatorPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DropIndex")
            {
                DragDropManager.RefreshDragLayout();
            }
        }

		private void RaisePivotItemDrop(DragDropEventArgs dragDropEventArgs, IPivotDragDrop pivotDragDrop, PivotPartType partType, Int32 index, NeedChangeAction? changeAction, Object data)
		{
			if (pivotDragDrop != null)
			{
				try
				{
					pivotDragDrop.RaisePivotItemDrop(dragDropEventArgs, partType, index, changeAction, data);
				}
				catch (Exception ex)
				{
					if (this.DragDropException == null)
					{
						this.DragDropException = ex;
					}
				}
			}

		}

		private void AssociatedObject_Drop(object sender, DropEventArgs e)
		{
			PivotPartType pivotPartType = XamPivotGrid.GetPivotPartType(e.DropTarget);

			// The None check is skipped on the delete area. DragOver always sets None there, so
			// without this skip a delete drop would never be raised.
			if (pivotPartType != PivotPartType.DeleteArea)
			{
				if (e.OperationType != null && e.OperationType.Value == OperationType.None)
				{
					return;
				}
			}

            var templatedParentPivotDragDrop = TemplatedParentHelper.GetTemplatedParentInstance<IPivotDragDrop>(e.DropTarget);

			NeedChangeAction? prompt = null;
			// The early exits pass index -1 and a null change action. These mean nothing was
			// resolved, because there is no view model, no data source, or a hierarchy was dropped
			// on the delete area.
			int index = -1;

            var templatedParentPivot = TemplatedParentHelper.GetTemplatedParentInstance<IPivotViewModel>(e.DropTarget);
            if (templatedParentPivot == null)
            {
                RaisePivotItemDrop(e, templatedParentPivotDragDrop, pivotPartType, index, prompt, e.Data);
                return;
            }
            
            var model = templatedParentPivot.DataSource;
            if (model == null)
            {
                RaisePivotItemDrop(e, templatedParentPivotDragDrop, pivotPartType, index, prompt, e.Data);
                return;
            }

			if (e.Data as IHierarchy != null && pivotPartType == PivotPartType.DeleteArea)
			{
				RaisePivotItemDrop(e, templatedParentPivotDragDrop, pivotPartType, index, prompt, e.Data);
				return;
			}

			// The separator's DropIndex becomes the insertion index, and the separator is then
			// hidden. Without a separator the index is 0.
			var separator = ItemsSeparatorProvider.GetSeparator(e.DropTarget);
			if (separator != null)
			{
				index = separator.DropIndex;
				separator.Hide();
			}
			else
			{
				index = 0;
			}

			// The data raised may be the area item resolved from the model rather than the raw
			// dragged object.
			prompt = PivotExtensions.ResolveDropChangeAction(model, e.DropTarget, e.Data, pivotPartType);
			var data = PivotExtensions.ResolveAreaItem(model, e.Data);

			RaisePivotItemDrop(e, templatedParentPivotDragDrop, pivotPartType, index, prompt, data);            
		}
	}
}
