/*
 * Makes the grid record under a mouse click the active, selected record. The handler walks up from
 * the event's original source to the nearest DataRecordPresenter. It then queues the selection
 * change at ApplicationIdle priority, so it runs only when the dispatcher has no higher-priority
 * work left.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;
    using Synetors.Windows.DataPresenter;
    using System.Windows.Interactivity;
    using static Synetors.Windows.Utilities;

    #region Code Coverage

    [ExcludeFromCodeCoverage]
    #endregion
    public class RecordActivationAction : TargetedTriggerAction<XamDataGridEx>
    {
        protected override void Invoke(object parameter)
        {
            // Clicks that land outside any record row find no presenter, and nothing is queued.
            DependencyObject ancestor = GetAncestorFromType((parameter as MouseButtonEventArgs).OriginalSource as DependencyObject, typeof(DataRecordPresenter), true);
            DataRecordPresenter recordPresenter = ancestor as DataRecordPresenter;
            if (recordPresenter != null)
            {
                Action method = new Action(() =>
                {
                    // Clicking a record outside the current selection replaces the selection;
                    // clicking one already selected keeps the whole multi-selection.
                    if (!recordPresenter.DataPresenter.SelectedItems.Records.Contains(recordPresenter.Record))
                    {
                        recordPresenter.DataPresenter.SelectedItems.Records.Clear();
                    }
                    recordPresenter.DataPresenter.ActiveRecord = recordPresenter.Record;
                    recordPresenter.DataPresenter.ActiveRecord.IsSelected = true;
                });
                Dispatcher.BeginInvoke(method, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }
    }
}
