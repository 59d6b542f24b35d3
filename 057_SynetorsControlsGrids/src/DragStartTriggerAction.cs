/*
 * Prepares a drag from a pivot grid item and reports its end to the pivot host. Invoke takes the
 * dragged data, or the source element's DataContext when none is given. It lets an IPivotDragDrop
 * found among the templated parents veto the drag. It then opens drag channels chosen by the
 * data's type and cancels types it doesn't recognize. The DragEnd handler raises the host's end
 * notification with the drop target's PivotPartType.
 */
using System;
using System.Windows;
using Synetors.DragDrop;
using Synetors.Olap;
using Synetors.Olap.Data;
using IOlapElement = Synetors.Olap.Data.IOlapElement;
using Synetors.Controls.Menus;

namespace Synetors.Controls.Grids
{
	public class DragStartTriggerAction : XamTriggerAction<DragSource>
	{
		private DropAction _action;
		private IPivotDragDrop _pivotDragDrop;

	    protected override void Invoke(object parameter)
		{
			// Channels are cleared on every start, so a cancelled or unsupported drag leaves none
			// open.
			AssociatedObject.DragChannels.Clear();
			DragDropStartEventArgs args = (DragDropStartEventArgs)parameter;

			args.DragTemplate = PivotGridDataTemplates.DragTemplate;


			object data = args.Data;

			DragSource source = AssociatedObject;
			if (data == null)
			{
				FrameworkElement fe = source.AssociatedObject as FrameworkElement;
				if (fe != null)
				{
					data = fe.DataContext;
					args.Data = data;
				}
			}

			// This is null when no ancestor carries an IPivotDragDrop templated parent, and the
			// host steps are then skipped.
			_pivotDragDrop = TemplatedParentHelper.GetTemplatedParentInstance<IPivotDragDrop>(args.DragSource);
			if (_pivotDragDrop != null)
			{
				DragSource pivotItemDragSource = DragDropManager.GetDragSource(args.DragSource);
				// The handler removes this subscription itself, so each started drag gets one end
				// notification.
				pivotItemDragSource.DragEnd += PivotItemDragSource_DragEnd;

				try
				{
					bool isDragAllowed = _pivotDragDrop.RaisePivotItemDragStart(args, args.Data);
					if (!isDragAllowed)
					{
						args.Cancel = true;
						return;
					}
				}
				catch (Exception)
				{
					// Unsubscribing before rethrowing means a failed start leaves no handler
					// behind.
					pivotItemDragSource.DragEnd -= PivotItemDragSource_DragEnd;
					_pivotDragDrop = null;
					throw;
				}
			}


			if (_action != null)
			{
				// Only one DropAction is kept: the previous drag's one is detached before a new
				// one is made for this source.
				_action.Detach();
			}

			_action = new DropAction(source);

			// Measures drag
			if (data is IMeasureViewModel || data is IMeasure)
			{
				AssociatedObject.DragChannels.Add("Measures");
				return;
			}
			// Filter/Hierarchy/Calculated items drag
			if (data is IFilterViewModel || data is ICalculatedItemViewModel || data is IHierarchy)
			{
				AssociatedObject.DragChannels.Add("Rows");
				AssociatedObject.DragChannels.Add("Columns");
				AssociatedObject.DragChannels.Add("Filters");
				AssociatedObject.DragChannels.Add("RowsGroups");
				return;
			}
			// Measure list cue drag.
			if (data is IMeasureListViewModel)
			{
				AssociatedObject.DragChannels.Add("MeasureList");
				return;
			}

			// Item is unsupportable.
			args.Cancel = true;
		}


		public override void OnDetaching()
		{
			base.OnDetaching();
			if (_action != null)
			{
				_action.Detach();
				_action = null;
			}
		}

		private void PivotItemDragSource_DragEnd(object sender, DragDropEventArgs e)
		{
			DragSource pivotItemDragSource = (DragSource)sender;
			pivotItemDragSource.DragEnd -= PivotItemDragSource_DragEnd;

			if (_pivotDragDrop != null)
			{
				PivotPartType? pivotPartType = null;

				if (e.DropTarget != null)
				{
					pivotPartType = XamPivotGrid.GetPivotPartType(e.DropTarget);
				}
				
				try
				{
					if (!pivotPartType.HasValue)
					{
						pivotPartType = PivotPartType.None;
					}

					_pivotDragDrop.RaisePivotItemDragEnd(e, pivotPartType.Value, e.Data);
				}
				catch (Exception)
				{
					// A failure is swallowed unless the DropAction recorded a DragDropException,
					// which is thrown in its place.
					if (_action.DragDropException != null)
					{
						throw _action.DragDropException;
					}
				}
				finally
				{
					_pivotDragDrop = null;
				}
			}
		}
	}
}
