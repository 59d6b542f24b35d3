using System;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides data for the <see cref="XamPropertyGrid.SelectedObjectsChanged"/> event.
    /// </summary>
    /// <remarks>
    /// <para class="body">Use the <see cref="XamPropertyGrid.SelectedObjectsChanged"/> event to inform the application when the objects being edited in the <see cref="XamPropertyGrid"/> have changed.</para>
    /// </remarks>
    public class SelectedObjectsChangedEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedObjectsChangedEventArgs"/> class.
        /// </summary>
        public SelectedObjectsChangedEventArgs()
        {
        }
        #endregion //Constructor
    }
}
