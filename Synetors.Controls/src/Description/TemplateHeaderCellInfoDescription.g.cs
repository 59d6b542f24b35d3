using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TemplateHeaderCellInfo"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TemplateHeaderCellInfoDescription : TemplateCellInfoDescription 
    {
        #region Members

        bool _isFilterUIVisible;

        #endregion // Members

        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "TemplateHeaderCellInfo"; }
        }

        #endregion // Properties

        #region Public Properties

        #region IsFilterUIVisible

        /// <summary>
        /// Returns the IsFilterUIVisible Boolean.
        /// </summary>
        [ClientName("isFilterUIVisible")]
        public bool IsFilterUIVisible
        {
            get
            {
                return this._isFilterUIVisible;
            }
            set
            {
                this._isFilterUIVisible = value;
                this.MarkDirty("IsFilterUIVisible");
            }
            
        }
        #endregion // IsFilterUIVisible
        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TemplateHeaderCellInfoDescription"/> instance.
        /// </summary>
        public TemplateHeaderCellInfoDescription()
        {
        }

        #endregion // Constructor
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "TemplateHeaderCellModel";
    }
}
