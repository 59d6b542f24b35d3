using System;
using System.Windows.Input;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.Controls;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// A command object which selects every data record of a grid that is not filtered out
    /// </summary>
    internal class SelectAllCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        // required
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// The parameter must be a XamDataGrid, or the cast throws.
        /// </summary>
        public void Execute(object parameter)
        {
            IterateRecords(parameter);
        }

        public void IterateRecords(object sender, RecordCollectionBase records = null)
        {
            XamDataGrid dataGrid = (XamDataGrid)sender;

            // Gives a grid with no active record its first record, and its first cell when that
            // record is a DataRecord. An empty grid is left as it is.
            if (dataGrid.ActiveRecord == null)
            {
                if (dataGrid.Records.Count > 0)
                {
                    dataGrid.ActiveRecord = dataGrid.Records[0];
                    if (dataGrid.Records[0] is DataRecord)
                        dataGrid.ActiveCell = ((DataRecord)dataGrid.Records[0]).Cells[0];
                }
            }

            SelectionType prevSelType = dataGrid.FieldLayoutSettings.SelectionTypeRecord;

            // Extended selection is needed so that more than one record can stay selected. The
            // earlier mode is put back after the loop.
            if (dataGrid.FieldLayoutSettings.SelectionTypeRecord != SelectionType.Extended)
            {
                prevSelType = dataGrid.FieldLayoutSettings.SelectionTypeRecord;
                dataGrid.FieldLayoutSettings.SelectionTypeRecord = SelectionType.Extended;
            }

            // Only the grid's top-level Records collection is visited.
            foreach (Record record in dataGrid.Records)
            {
                // Non-data records are deselected. Data records are selected unless IsFilteredOut
                // is true.
                record.IsSelected = record.IsDataRecord && ((DataRecord)record).IsFilteredOut != true;
            }

            dataGrid.FieldLayoutSettings.SelectionTypeRecord = prevSelType;
        }
    }

}
