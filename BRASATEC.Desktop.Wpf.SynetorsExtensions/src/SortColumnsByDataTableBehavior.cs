/*
 * Keeps the first field layout of a grid whose source is a DataView in the column order of the
 * view's DataTable. The field named LastColumnKey goes right after the matched columns. The pass
 * runs on every LayoutUpdated and FieldLayoutInitialized, with _isUpdatingLayout preventing
 * re-entry while it runs.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using Extensions.Core;
    using Synetors.Windows.DataPresenter;
    using Synetors.Windows.DataPresenter.Events;
    using System.Windows.Interactivity;

    #region Code Coverage

    [ExcludeFromCodeCoverage]
    #endregion
    public class SortColumnsByDataTableBehavior : Behavior<XamDataGrid>
    {
        #region Fields

        /// <summary>
        /// True only while a reorder pass runs; events raised during that pass return at once.
        /// </summary>
        private bool _isUpdatingLayout;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Name of the field placed right after the table's columns; a name not found among the
        /// fields leaves the order unchanged.
        /// </summary>
        public static readonly DependencyProperty LastColumnKeyProperty =
            DependencyProperty.Register("LastColumnKey", typeof(string), typeof(SortColumnsByDataTableBehavior), new PropertyMetadata(string.Empty));

        public string LastColumnKey
        {
            get => (string)this.GetValue(LastColumnKeyProperty);
            set => this.SetValue(LastColumnKeyProperty, value);
        }

        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.LayoutUpdated += this.LayoutUpdated;
            this.AssociatedObject.FieldLayoutInitialized += LayoutUpdated;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.LayoutUpdated -= this.LayoutUpdated;
            this.AssociatedObject.FieldLayoutInitialized -= LayoutUpdated;
        }

        private void LayoutUpdated(object sender, EventArgs e)
        {
            if (this._isUpdatingLayout) return;

            var view = this.AssociatedObject.DataSource as DataView;
            if (view == null) return;

            this._isUpdatingLayout = true;

            string[] sort = view.Table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
            // Reordering needs at least two table columns and more than two fields in the first
            // layout; otherwise nothing moves.
            if (sort.Length > 1 && this.AssociatedObject.FieldLayouts.Count > 0 && this.AssociatedObject.FieldLayouts[0].Fields.Count > 2)
            {
                // Batches the moves between BeginUpdate and EndUpdate.
                this.AssociatedObject.FieldLayouts[0].Fields.BeginUpdate();

                // Scan and sort Fields one at a time
                int n = 0;
                // n counts matched columns and is where the next one belongs. Columns [A,B,C] with
                // fields [C,X,A,B]: A moves 2→0 giving [A,C,X,B]; B moves 3→1 giving [A,B,C,X]; C
                // is already at 2; n ends at 3. Fields not in the table end up after the columns.
                for (int i = 0; i < sort.Length; i++)
                {
                    // Find index of field in the list
                    var column = sort[i];
                    var idx = this.AssociatedObject.FieldLayouts[0].Fields.IndexOf(f => f.Name == column);

                    // Skip missing fields
                    if (idx == -1)
                        continue;

                    // Move field if necessary
                    if (idx != n)
                        this.AssociatedObject.FieldLayouts[0].Fields.Move(idx, n);

                    // Update counter
                    n++;
                }

                // The field named LastColumnKey goes to index n; in the example above it is X,
                // already at 3, so it stays.
                var idx2 = this.AssociatedObject.FieldLayouts[0].Fields.IndexOf(f => f.Name == this.LastColumnKey);
                if (idx2 != -1 && idx2 != n)
                    this.AssociatedObject.FieldLayouts[0].Fields.Move(idx2, n);

                this.AssociatedObject.FieldLayouts[0].Fields.EndUpdate();
            }

            // The flag is cleared even when no reordering happened, so the next event is handled
            // again.
            this._isUpdatingLayout = false;
        }
    }
}
