/*
 * Describes HoleDimensionsChangedEventArgs with no properties of its own; only its Type name is
 * defined.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class HoleDimensionsChangedEventArgsDescription : Description
    {
        public virtual string Type { get { return "HoleDimensionsChangedEventArgs"; } }

        #region Regular Properties

        

        #endregion
    }
}
