/*
 * Describes a header row separator that adds no properties of its own. Its metadata class copies
 * the DefinitionBaseDescription entries and registers that base type first.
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
    public  class HeaderRowSeparatorDescription : DefinitionBaseDescription
    {
        #region Properties
        public override string Type
        {
            get
            {
                return "HeaderRowSeparator";
            }
        }

        #endregion //Properties
    }
}
