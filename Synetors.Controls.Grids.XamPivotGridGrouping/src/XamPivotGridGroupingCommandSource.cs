/*
 * Replaces two command types with grouping-aware commands, removing a field cell and hiding an
 * axis cell, and resolves every other type through the base. The removal command takes data-area
 * items out of the grouping source's RowsGroups, and the hide command hides the column of a column
 * group-by cell.
 */
using System.Linq;
using System.Windows.Input;
using Synetors.Controls.Grids.Primitives;
using Synetors.Olap;
using Synetors.Controls.Grids.Grouping;
using Synetors.Olap.Core;

namespace Synetors.Controls.Grids
{
    public class XamPivotGridGroupingCommandSource : XamPivotGridCommandSource
    {
        protected override ICommand ResolveCommand()
        {
            // A new command instance is created on each resolve.
            if (this.CommandType == PivotGridCommandType.RemoveFieldCell)
            {                
                return new RemoveFilterCellOnCenterCommand();
            }
            else if (this.CommandType == PivotGridCommandType.HideAxisCell)
            {
                return new HideAxisCommandGroupping();
            }

            return base.ResolveCommand();
        }
    }

    public class HideAxisCommandGroupping : HideAxisCommand
    {


        public override void Execute(object parameter)
        {
            // Other parameter types are ignored but still marked handled.
            if (parameter is PivotColumnGroupByCell)
            {
                PivotColumnGroupByCell cell = parameter as PivotColumnGroupByCell;
                var grid = cell.Grid;
                PivotDataColumn col = cell.Column as PivotDataColumn;
                col.IsVisible = false;
            }
            CommandSource.Handled = true;
        }


    }

    public class RemoveFilterCellOnCenterCommand : RemoveFilterCellCommand
    {



        public override void Execute(object parameter)
        {
            var fieldItemControl = (FieldItemControl)parameter;

            // Cells whose owner is not the data area use the base removal.
            if (fieldItemControl.Owner.DropTargetType != PivotPartType.Data)
            {
                base.Execute(parameter);
                return;
            }
            var item = fieldItemControl.Content as IAreaItemViewModel;

            // Wraps the single item in a sequence so RemoveRange can take it.
            object[] itemsToRemove = { item };

            var list = itemsToRemove.Cast<IAreaItemViewModel>();

            var ds = fieldItemControl.Owner.PivotViewModel.DataSource as GroupingFlatDataSource;

            ds.RowsGroups.RemoveRange(list);
            CommandSource.Handled = true;
        }

    }
}
