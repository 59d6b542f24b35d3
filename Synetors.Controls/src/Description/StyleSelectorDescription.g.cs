using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="StyleSelector"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class StyleSelectorDescription : Description 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public virtual string Type
        {
            get { return "StyleSelector"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="StyleSelectorDescription"/> instance.
        /// </summary>
        public StyleSelectorDescription()
        {
        }

        #endregion // Constructor
    }
}
