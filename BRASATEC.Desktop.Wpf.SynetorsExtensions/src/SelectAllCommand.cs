using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using Synetors.Windows.Controls;
using Synetors.Windows.DataPresenter;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    /// <summary>
    /// A command that sets IsSelected to true for all visible records.
    ///
    /// See https://social.synetors.com/products/ig-wpf-grid-for-net/forum/4218472/selecting-records-in-the-grid
    /// Functionality is borred from https://stackoverflow.com/questions/6609102/high-performance-silverlight-datagrid-selectall-slow
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SelectAllCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// CanExecute is always true, so the event never fires and the accessors ignore
        /// subscribers.
        /// </summary>
        public event System.EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            IterateRecords(parameter);
        }

        /// <summary>
        /// The parameter must be a XamDataGrid, or the cast throws.
        /// </summary>
        public void IterateRecords(object sender)
        {
            XamDataGrid g = (XamDataGrid)sender;

            // Assign an active record so that there is one, otherwise there is no record selected. First find the records, avoid looping through them all, 
            //   break when the first finds is good enough
            if (g.ActiveRecord == null && g.Records.Count > 0)
            {
                g.ActiveRecord = g.Records[0];
                if (g.Records[0] is DataRecord)
                    g.ActiveCell = ((DataRecord)g.Records[0]).Cells[0];
            }

            // Temporarily switch the Selection mode of records, so that huge grids to not slow down
            var deferredSelectionMode = g.FieldLayoutSettings.SelectionTypeRecord;
            // Selection is forced to Extended so that several records can be selected together.
            // The original mode is restored at the end.
            if (deferredSelectionMode != SelectionType.Extended)
            {
                deferredSelectionMode = g.FieldLayoutSettings.SelectionTypeRecord;
                g.FieldLayoutSettings.SelectionTypeRecord = SelectionType.Extended;
            }

            // Cycle through all records, ensure that we are not selecting a record when we shouldn't, like the new, update, summary or
            //  filter rows, same check as in SelectAllAction... Cleaner then using the active record and using active record down/up for navigating
            var records = g.Records;
            foreach (var row in records)
            {
                // Every record is assigned, so special rows and filtered-out records are
                // deselected rather than left as they were. A null IsFilteredOut counts as not
                // filtered out. Only top-level Records are visited.
                row.IsSelected = row.IsDataRecord && !((DataRecord)row).IsFilteredOut.GetValueOrDefault();
            }

            // Restore just in case. Probably should restore back after xamDataGrid.RecordsCollectionChanged/StartEditMode
            g.FieldLayoutSettings.SelectionTypeRecord = deferredSelectionMode;
        }
    }
}
