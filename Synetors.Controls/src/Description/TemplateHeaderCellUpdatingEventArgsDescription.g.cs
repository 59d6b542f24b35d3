using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TemplateHeaderCellUpdatingEventArgs"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TemplateHeaderCellUpdatingEventArgsDescription : Description 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public virtual string Type
        {
            get { return "TemplateHeaderCellUpdatingEventArgs"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TemplateHeaderCellUpdatingEventArgsDescription"/> instance.
        /// </summary>
        public TemplateHeaderCellUpdatingEventArgsDescription()
        {
        }

        #endregion // Constructor
    }
}
