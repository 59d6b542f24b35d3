/*
 * Replaces the grid's built-in delete confirmation with its own Yes/No message box, whose text
 * comes from two bindable prompts, and cancels the deletion when the user answers No.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using Synetors.Windows;
    using Synetors.Windows.Controls.Events;
    using Synetors.Windows.DataPresenter.Events;
    using System.Windows.Interactivity;

    [ExcludeFromCodeCoverage]
    public class CustomRecordsDeletingMessageBehavior : Behavior<XamDataGridEx>
    {
        public static readonly DependencyProperty DeleteSingleRecordPromptProperty =
            DependencyProperty.Register(
                nameof(DeleteSingleRecordPrompt),
                typeof(string),
                typeof(CustomRecordsDeletingMessageBehavior),
                new FrameworkPropertyMetadata("You have selected 1 record for deletion. Choose Yes to delete the record or No to exit."));

        /// <summary>
        /// {0} receives the number of records, so deleting 3 records shows "You have selected 3
        /// records for deletion." followed by the second line.
        /// </summary>
        public static readonly DependencyProperty DeleteMultipleRecordsPromptProperty =
            DependencyProperty.Register(
                nameof(DeleteMultipleRecordsPrompt),
                typeof(string),
                typeof(CustomRecordsDeletingMessageBehavior),
                new FrameworkPropertyMetadata("You have selected {0} records for deletion.\nChoose Yes to delete the records or No to exit."));

        /// <summary>
        /// Shown without formatting, so braces in it are printed as typed.
        /// </summary>
        public string DeleteSingleRecordPrompt
        {
            get => (string)this.GetValue(DeleteSingleRecordPromptProperty);
            set => this.SetValue(DeleteSingleRecordPromptProperty, value);
        }

        /// <summary>
        /// Passed to string.Format with the count, so literal braces must be doubled and a
        /// malformed placeholder throws FormatException when records are deleted.
        /// </summary>
        public string DeleteMultipleRecordsPrompt
        {
            get => (string)this.GetValue(DeleteMultipleRecordsPromptProperty);
            set => this.SetValue(DeleteMultipleRecordsPromptProperty, value);
        }

        protected override void OnAttached()
        {
            this.AssociatedObject.RecordsDeleting += this.RecordsDeleting;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.RecordsDeleting -= this.RecordsDeleting;
            base.OnDetaching();
        }

        private void RecordsDeleting(object sender, RecordsDeletingEventArgs e)
        {
            // Turning off the grid's own prompt keeps the user from being asked twice for one
            // deletion.
            e.DisplayPromptMessage = false;

            string message = this.DeleteSingleRecordPrompt;
            // Any count up to one uses the single-record prompt as is.
            if (e.Records.Count() > 1)
            {
                message = string.Format(this.DeleteMultipleRecordsPrompt, e.Records.Count());
            }

            // Only an explicit No cancels; any other result lets the grid go on deleting.
            if (MessageBoxResult.No == Utilities.ShowMessageBox(this.AssociatedObject, message, "Remove", MessageBoxButton.YesNo, MessageBoxImage.Question))
            {
                e.Cancel = true;
            }
        }
    }
}
