using System;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides data for the <see cref="XamPropertyGrid.SelectedItemChanged"/> event.
    /// </summary>
    /// <remarks>
    /// <para class="body">Use the <see cref="XamPropertyGrid.SelectedItemChanged"/> event to inform the application when the <see cref="PropertyGridItem"/> selected changes.</para>
    /// </remarks>
    public class SelectedItemChangedEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedItemChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldSelectedItem">The <see cref="PropertyGridItem"/> that was previously selected.</param>
        /// <param name="newSelectedItem">The <see cref="PropertyGridItem"/> that has just been selected.</param>
        public SelectedItemChangedEventArgs(PropertyGridItem oldSelectedItem, PropertyGridItem newSelectedItem)
        {
            // Either item may be null, for example when nothing was selected before or nothing is
            // selected after the change.
            this.OldSelectedItem = oldSelectedItem;
            this.NewSelectedItem = newSelectedItem;
        }
        #endregion //Constructor

        #region Properties
        /// <summary>
        /// Gets the item that has been selected.
        /// </summary>
        public PropertyGridItem NewSelectedItem
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the item that was previously selected.
        /// </summary>
        public PropertyGridItem OldSelectedItem
        {
            get;
            private set;
        }
        #endregion //Properties
    }
}
