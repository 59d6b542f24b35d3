/*
 * Prepares a drag that starts from a XamDataTree node and reports its end to the pivot host.
 * Invoke turns a node holding a HierarchicalItem into its data object. It opens drag channels on
 * the dragged element's DragSource according to that object's type. It then lets an IPivotDragDrop
 * found among the templated parents veto the drag. The DragEnd handler sends the drop target's
 * PivotPartType back to that host, and OnDetaching releases the last DropAction.
 */
using System.Windows;
using Synetors.Controls.Menus;
using Synetors.DragDrop;
using Synetors.Olap;
using Synetors.Olap.Data;
using IOlapElement = Synetors.Olap.Data.IOlapElement;

namespace Synetors.Controls.Grids
{
	public class DragStartXamDataTreeTriggerAction : XamTriggerAction<XamDataTree>
	{
		private DropAction _action;
		private IPivotDragDrop _pivotDragDrop;

        protected override void Invoke(object parameter)
		{
			DragDropStartEventArgs args = (DragDropStartEventArgs)parameter;

			args.DragTemplate = PivotGridDataTemplates.DragTemplate;


			object data = args.Data;

			
			if (data != null)
			{
				// Verifying drag object is loaded item now.
				if (((XamDataTreeNode)args.Data).Data is HierarchicalItem)
				{
					// The converter maps the item to its data object; UnsetValue means no object
					// is available, so the drag is cancelled.
					var hierarchialItem = (args.Data as XamDataTreeNode).Data as HierarchicalItem;
					ObjectTypeToDataObjectConverter converter = new ObjectTypeToDataObjectConverter();
					data = converter.Convert(hierarchialItem, null, null, null);
					if (data == DependencyProperty.UnsetValue)
					{
						args.Cancel = true;
						return;
					}
			        args.Data = data;
			    }
			}
            else
            {
                // With no data the drag is left untouched: no channels are reset and no DropAction
                // is made.
                return;
            }
    
			if (_action != null)
			{
				_action.Detach();
			}

			DragSource source =  DragDropManager.GetDragSource(args.DragSource);

			_action = new DropAction(source);
			// Channels are cleared after the DropAction is made. Measures match only IMeasure
			// here, and filter-like items get Rows, Columns and Filters, without RowsGroups.
			source.DragChannels.Clear();

			// Measures drag.
			if (data is IMeasure)
			{
				source.DragChannels.Add("Measures");
			}
			// Filter/Hierarchy/Calculated items drag.
			else if (data is IFilterViewModel || data is ICalculatedItemViewModel || data is IHierarchy)
			{
				source.DragChannels.Add("Rows");
				source.DragChannels.Add("Columns");
				source.DragChannels.Add("Filters");
			}
			// Measure list cue drag.
			else if (data is IMeasureListViewModel)
			{
				source.DragChannels.Add("MeasureList");
			}
			else
			{
				// Item is unsupportable.
				args.Cancel = true;
			}

			// An unsupported type sets Cancel without returning, so the pivot host is still asked
			// below.
			_pivotDragDrop = TemplatedParentHelper.GetTemplatedParentInstance<IPivotDragDrop>(args.DragSource);
			if (_pivotDragDrop != null)
			{
				DragSource pivotItemDragSource = DragDropManager.GetDragSource(args.DragSource);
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
				catch 
				{
					// Unsubscribing before rethrowing leaves no DragEnd handler from a failed
					// start.
					pivotItemDragSource.DragEnd -= PivotItemDragSource_DragEnd;
					_pivotDragDrop = null;
					throw;
				}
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
				catch 
				{
					// Failures are swallowed unless the DropAction holds a DragDropException,
					// which is rethrown instead.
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

		public override void OnDetaching()
		{
			base.OnDetaching();
			if (_action != null)
			{
				_action.Detach();
				_action = null;
			}
		}
	}
}
