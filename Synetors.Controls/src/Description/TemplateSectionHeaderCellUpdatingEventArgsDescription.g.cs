using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TemplateSectionHeaderCellUpdatingEventArgs"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TemplateSectionHeaderCellUpdatingEventArgsDescription : Description 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public virtual string Type
        {
            get { return "TemplateSectionHeaderCellUpdatingEventArgs"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TemplateSectionHeaderCellUpdatingEventArgsDescription"/> instance.
        /// </summary>
        public TemplateSectionHeaderCellUpdatingEventArgsDescription()
        {
        }

        #endregion // Constructor
    }
}
