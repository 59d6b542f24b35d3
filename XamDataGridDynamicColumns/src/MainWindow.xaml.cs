/*
 * Adds one read-only integer column per period to the staff grid, naming each column from the
 * first staff member's period titles and binding it by index into each row's Periods list. The
 * columns are added once when the field layout initializes. The button handler strips the earlier
 * period columns, asks the view model for new data, then rebuilds the columns to match it.
 */
using System.Linq;
using System.Windows;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;

namespace XamDataGridDynamicColumns
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        public StaffMemberViewModel ViewModel
        {
            get { return DataContext as StaffMemberViewModel; }
        }

        private void xamDataGrid_FieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            // Column count and titles come from the first member only, so every row is expected to
            // have at least as many periods, in the same order.
            var staffMember = ViewModel.StaffMembers.First();
            for (var i = 0; i < staffMember.Periods.Count; i++)
            {
                var unboundField = new UnboundField
                {
                    Name = staffMember.Periods[i].Title,
                    BindingPath = new System.Windows.PropertyPath(string.Format("Periods[{0}].Hours", i)),
                    AllowEdit = false
                };
                unboundField.Settings.EditAsType = typeof(int);
                unboundField.Settings.EditorStyle = (Style)Resources["HoursFieldStyle"];
                e.FieldLayout.Fields.Add(unboundField);
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Counts down from the end so that removing a field does not shift the indexes still
            // to be visited; the first two fields are kept.
            for (var i = Values.FieldLayouts[0].Fields.Count - 1; i >= 2; i--)
            {
                Values.FieldLayouts[0].Fields.RemoveAt(i);
            }
            ViewModel.changeStaffMembers();
            // The period columns are those of the new data.
            var staffMember = ViewModel.StaffMembers.First();
            for (var i = 0; i < staffMember.Periods.Count; i++)
            {
                var unboundField = new UnboundField
                {
                    Name = staffMember.Periods[i].Title,
                    BindingPath = new System.Windows.PropertyPath(string.Format("Periods[{0}].Hours", i)),
                    AllowEdit = false
                };
                unboundField.Settings.EditAsType = typeof(int);
                unboundField.Settings.EditorStyle = (Style)Resources["HoursFieldStyle"];
                Values.FieldLayouts[0].Fields.Add(unboundField);
            }
        }
    }
}
