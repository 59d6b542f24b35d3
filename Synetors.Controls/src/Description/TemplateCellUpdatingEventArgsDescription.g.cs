using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TemplateCellUpdatingEventArgs"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TemplateCellUpdatingEventArgsDescription : Description 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public virtual string Type
        {
            get { return "TemplateCellUpdatingEventArgs"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TemplateCellUpdatingEventArgsDescription"/> instance.
        /// </summary>
        public TemplateCellUpdatingEventArgsDescription()
        {
        }

        #endregion // Constructor
    }
}
