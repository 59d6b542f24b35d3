using System;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides data for the <see cref="XamPropertyGrid.PropertiesGenerated"/> event.
    /// </summary>
    /// <remarks>
    /// <para class="body">Use the <see cref="XamPropertyGrid.PropertiesGenerated"/> event to perform operations after the <see cref="XamPropertyGrid"/> has completed the generation of property items.</para>
    /// </remarks>
    public class PropertiesGeneratedEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesGeneratedEventArgs"/> class.
        /// </summary>
        public PropertiesGeneratedEventArgs()
        { 
        }
        #endregion //Constructor
    }
}
