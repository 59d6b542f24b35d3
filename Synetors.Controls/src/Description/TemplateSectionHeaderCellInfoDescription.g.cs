using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TemplateSectionHeaderCellInfo"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TemplateSectionHeaderCellInfoDescription : SectionHeaderCellInfoDescription 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "TemplateSectionHeaderCellInfo"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TemplateSectionHeaderCellInfoDescription"/> instance.
        /// </summary>
        public TemplateSectionHeaderCellInfoDescription()
        {
        }

        #endregion // Constructor
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "TemplateSectionHeaderCellModel";
    }
}
