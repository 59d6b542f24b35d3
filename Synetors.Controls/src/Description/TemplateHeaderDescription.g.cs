using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TemplateHeader"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TemplateHeaderDescription : HeaderDescription 
    {
        #region Members

        string _cellUpdating;

        #endregion // Members

        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "TemplateHeader"; }
        }

        #endregion // Properties

        #region Public Properties

        #region CellUpdatingRef

        /// <summary>
        /// Returns the CellUpdating key for this instance.
        /// </summary>
        [NativeProperty]
        [ClientName("cellUpdatingRef")]
        public string CellUpdatingRef
        {
            get
            {
                return this._cellUpdating;
            }
            set
            {
                this._cellUpdating = value;
                this.MarkDirty("CellUpdatingRef");
            }
            
        }
        #endregion // CellUpdatingRef
        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TemplateHeaderDescription"/> instance.
        /// </summary>
        public TemplateHeaderDescription()
        {
        }

        #endregion // Constructor
        [DontObfuscate]
        private static bool __canMarshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "TemplateHeader";
    }
}
