using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="Style"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class StyleDescription : Description 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public virtual string Type
        {
            get { return "Style"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="StyleDescription"/> instance.
        /// </summary>
        public StyleDescription()
        {
        }

        #endregion // Constructor
    }
}
