/*
 * Empties the default field layout's fields each time the attached grid's data source changes,
 * subscribing on attach and unsubscribing on detach.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Synetors.Windows.DataPresenter;
    using System.Windows.Interactivity;

    #region Code Coverage

    [ExcludeFromCodeCoverage]
    #endregion
    public class ResetFieldLayoutBehavior : Behavior<XamDataGrid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            base.AssociatedObject.DataSourceChanged += DataSourceChanged;
        }

        /// <summary>
        /// The null-conditional chain makes this do nothing when the sender is not a XamDataGrid,
        /// or when it has no default layout or field collection.
        /// </summary>
        private void DataSourceChanged(object sender, EventArgs e)
        {
            (sender as XamDataGrid)
                ?.DefaultFieldLayout
                ?.Fields
                ?.Clear();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            base.AssociatedObject.DataSourceChanged -= DataSourceChanged;
        }
    }
}
