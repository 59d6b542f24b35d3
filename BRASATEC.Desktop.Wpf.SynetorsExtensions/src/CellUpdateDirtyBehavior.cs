/*
 * After each CellUpdated event of the attached grid, sets a public, writable instance property
 * named IsDirty on the grid's DataContext to true, found by reflection so any view-model type with
 * such a property works.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using Synetors.Windows.DataPresenter.Events;
    using System.Windows.Interactivity;

    [ExcludeFromCodeCoverage]
    public class CellUpdateDirtyBehavior : Behavior<XamDataGridEx>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.CellUpdated += this.CellUpdated;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.CellUpdated -= this.CellUpdated;
        }

        private void CellUpdated(object sender, CellUpdatedEventArgs e)
        {
            var vm = this.AssociatedObject.DataContext;
            // If the DataContext has no such property or it has no setter, the update leaves the
            // view-model unchanged.
            var prop = vm.GetType().GetProperty("IsDirty", BindingFlags.Instance | BindingFlags.Public);
            if (null != prop && prop.CanWrite)
            {
                prop.SetValue(vm, true, null);
            }
        }
    }
}
