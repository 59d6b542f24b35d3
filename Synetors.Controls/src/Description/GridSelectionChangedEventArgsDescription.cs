/*
 * Describes a grid selection-changed event that carries no data; only Type is defined, and its
 * metadata class registers it with an empty property dictionary.
 */
using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

#region Synetors Namespaces
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public  class GridSelectionChangedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridSelectionChangedEventArgs";
            }
        }
        #endregion //Properties
    }
}
