/*
 * Command classes for the pivot grid, plus a command source that creates one command for each
 * PivotGridCommandType. ResolveCommand returns a new command object for each mapped type and null
 * for the others. Every command's CanExecute returns true. Each Execute override checks the
 * parameter's type, acts on an IOlapViewModel, a FieldItemControl or a header cell, usually marks
 * the command source Handled, and then calls the base Execute. PivotChangedCommand links to
 * PivotExtensions by applying a ModifyCollectionInfo to the area collection for its part type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap;
using System.Windows.Input;

namespace Synetors.Controls.Grids
{
    public class XamPivotGridCommandSource : CommandSource
    {
        /// <summary>
        /// Chooses which command ResolveCommand builds.
        /// </summary>
        public PivotGridCommandType CommandType { get; set; }

        #region Overrides
        /// <summary>
        /// Resolves the command for the XamPivotGridCommandSource.
        /// </summary>
        /// <returns>The resolved command.</returns>
        protected override ICommand ResolveCommand()
        {
            // A new instance is built on each call; types without a case here, such as RemoveRows,
            // give null.
            switch (this.CommandType)
            {
                case PivotGridCommandType.NeedChangeSource:
                    return new NeedChangeSourceCommand();
                case PivotGridCommandType.RefreshGrid:
                    return new RefreshGridCommand();
                case PivotGridCommandType.RefreshGridImmediately:
                    return new RefreshGridImmediatelyCommand();
                case PivotGridCommandType.LoadCubes:
                    return new LoadCubesCommand();
                case PivotGridCommandType.PivotGrid:
                    return new PivotGridCommand();
                case PivotGridCommandType.RequestMembers:
                    return new RequestMembersCommand();
                case PivotGridCommandType.PivotChanged:
                    return new PivotChangedCommand();
                case PivotGridCommandType.RemoveFilterCell:
                    return new RemoveFilterCellCommand();
                case PivotGridCommandType.SwitchAxisMember:
                    return new SwitchAxisMemberCommand();
                case PivotGridCommandType.SortAxisMember:
                    return new SortAxisMemberCommand();
                case PivotGridCommandType.HideAxis:
                    return new HideAxisCommand();

                default:
                    return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Refreshes only when the data source is not deferring layout updates. During a deferred edit,
    /// such as one made by ModifyCollections, the refresh is skipped and Handled is left unset.
    /// </summary>
    public class RefreshGridCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            IOlapViewModel dataSource = parameter as IOlapViewModel;
            if (dataSource != null && !dataSource.DeferredLayoutUpdate)
            {
                dataSource.RefreshGrid();
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
        #endregion // Override Methods
    }

    /// <summary>
    /// Refreshes regardless of DeferredLayoutUpdate, unlike RefreshGridCommand.
    /// </summary>
    public class RefreshGridImmediatelyCommand : CommandBase
    {
        #region Override Methods

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            IOlapViewModel dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                dataSource.RefreshGrid();
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
        #endregion // Override Methods
    }

    /// <summary>
    /// Calls the data source's LoadSchemaAsync without awaiting any result.
    /// </summary>
    public class LoadCubesCommand : CommandBase
    {
        #region Override Methods

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            IOlapViewModel dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                dataSource.LoadSchemaAsync();
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
        #endregion // Override Methods
    }

    public class RemoveFilterCellCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The parameter is cast directly: any type other than FieldItemControl throws
        /// InvalidCastException, and null throws NullReferenceException at item.Content.
        /// </summary>
        public override void Execute(object parameter)
        {
            Grids.Primitives.FieldItemControl item = 
                    (Grids.Primitives.FieldItemControl)parameter;

            // This check must come first. A measure view model is also cast to IAreaItemViewModel,
            // so otherwise it would be routed by the owner's drop target type. Measures leave
            // Measures whatever area the owner shows, and the branch returns after the base
            // Execute.
            if (item.Content is IMeasureViewModel)
            {
                var items = new List<object>() { item.Content };
                var measuresResult = items.Cast<IAreaItemViewModel>();
                item.Owner.PivotViewModel.DataSource.Measures.RemoveRange(measuresResult);
                this.CommandSource.Handled = true;
                base.Execute(parameter);
                return;
            }           

            if (item.Content is IAreaItemViewModel)
            {
                var items = new List<object>() { item.Content };
                // Other area items leave the collection that matches the owner's DropTargetType.
                // For Measures, None or DeleteArea nothing is removed, yet Handled is still set.
                switch (item.Owner.DropTargetType)
                {
                    case PivotPartType.Rows:
                        var rows = items.Cast<IAreaItemViewModel>();
                        item.Owner.PivotViewModel.DataSource.Rows.RemoveRange(rows);
                        break;
                    case PivotPartType.Columns:
                        var columns = items.Cast<IAreaItemViewModel>();
                        item.Owner.PivotViewModel.DataSource.Columns.RemoveRange(columns);
                        break;
                    case PivotPartType.Filters:
                        var filters = items.Cast<IAreaItemViewModel>();
                        item.Owner.PivotViewModel.DataSource.Filters.RemoveRange(filters);
                        break;
                }
                
                this.CommandSource.Handled = true;               
            }

            base.Execute(parameter);
        }
        #endregion
    }

    public class PivotGridCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            IOlapViewModel dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                dataSource.PivotGrid();
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
        #endregion // Override Methods
    }

    /// <summary>
    /// Overrides only CanExecute, so Execute is whatever CommandBase provides.
    /// </summary>
    public class NeedChangeSourceCommand : CommandBase
    {
        #region Override Methods

        public override bool CanExecute(object parameter)
        {
            return true;
        }
        #endregion
    }

    public class RequestMembersCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Marks the source Handled for any IOlapViewModel parameter without calling anything on
        /// it.
        /// </summary>
        public override void Execute(object parameter)
        {
            IOlapViewModel dataSouce = parameter as IOlapViewModel;
            if (dataSouce != null)
            {
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
        #endregion
    }

    public class PivotChangedCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            IOlapViewModel olapViewModel = parameter as IOlapViewModel;
            // Takes the collection info from the resolved parameter when that is a
            // ModifyCollectionInfo, and otherwise from PivotCollectionModifier for the source
            // element. The view model and the info must both be non-null, because they are used
            // here, outside the error handling in ModifyCollections.
            ModifyCollectionInfo modifyCollectionInfo = this.CommandSource.ParameterResolved as ModifyCollectionInfo ?? PivotCollectionModifier.GetCollectionInfo(this.CommandSource.SourceElement);
            AreaItemsCollection itemCollection = PivotExtensions.GetItemCollection(olapViewModel, modifyCollectionInfo.PivotPartType);

            PivotExtensions.ModifyCollections(olapViewModel, modifyCollectionInfo, itemCollection);

            base.Execute(parameter);
        }
        #endregion
    }

    public class SwitchAxisMemberCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            // Toggles a header cell's expansion; other parameters are ignored, but the base
            // Execute still runs.
            PivotHeaderCell cell = parameter as PivotHeaderCell;
            if (cell != null)
            {
                cell.IsExpanded = !cell.IsExpanded;
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
        #endregion
    }

    public class SortAxisMemberCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            PivotHeaderCell cell = parameter as PivotHeaderCell;
            if (cell != null)
            {
                // Sorting needs a data source that implements ISortableOlapDatasource. A true
                // result from OnAxisHeaderSortChanging stops the sort; otherwise the member's
                // direction is switched and the changed notification follows. Handled is set
                // either way.
                if (cell.Grid.DataSource != null && cell.Grid.DataSource is ISortableOlapDatasource && !cell.Grid.OnAxisHeaderSortChanging(cell))
                {
                    (cell.Grid.DataSource as ISortableOlapDatasource).SwitchMemberSortDirection(cell.Member);
                    cell.Grid.OnAxisHeaderSrotChanged(cell);
                }

                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
        #endregion
    }
    
    public class HideAxisCommand : CommandBase
    {
        #region Override Methods
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Hides the data columns or rows that a header cell covers by setting IsVisible to false
        /// on each.
        /// </summary>
        public override void Execute(object parameter)
        {
            if (parameter is PivotColumnHeaderCell)
            {
                PivotColumnHeaderCell cell = parameter as PivotColumnHeaderCell;
                XamPivotGrid grid = cell.Grid as XamPivotGrid;

                // The range starts at the cell's real column index and covers RealColumnSpan
                // columns, end excluded. Example: index 4 with span 3 hides columns 4, 5 and 6.
                int columnStart = cell.RealColumn.Index;
                int columnEnd = cell.RealColumn.Index + cell.RealColumnSpan;
                for (int i = columnStart; i < columnEnd; i++)
                {
                    grid.DataColumns[i].IsVisible = false;
                }
            }
            if (parameter is PivotRowHeaderCell)
            {
                var cell = parameter as PivotRowHeaderCell;
                XamPivotGrid grid = cell.Grid as XamPivotGrid;

                // With compact layout and parents not in front, the loop walks backward from the
                // cell's row. Example: index 10 with RealRowSpanSelect 3 gives a limit of 7 and
                // hides rows 10, 9 and 8.
                if (grid.AllowCompactLayout && !grid.ParentInFrontForRows)
                {
                    var lastLevel = (int)(cell.RealRow.Index - cell.RealRowSpanSelect);
                    for (int i = cell.RealRow.Index; i > lastLevel; i--)
                    {
                        grid.DataRows[i].IsVisible = false;
                    }
                }
                else
                {
                    // Otherwise it walks forward; for example, index 2 with RealRowSpanSelect 3
                    // hides rows 2, 3 and 4.
                    var lastLevel = cell.RealRow.Index + cell.RealRowSpanSelect;
                    for (int i = cell.RealRow.Index; i < lastLevel; i++)
                    {
                        grid.DataRows[i].IsVisible = false;
                    }
                }
            }

            // Handled is set for any parameter, even one that is neither header cell type.
            this.CommandSource.Handled = true;
            base.Execute(parameter);
        }
        #endregion
    }
}
