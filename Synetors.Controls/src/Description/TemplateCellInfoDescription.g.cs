using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TemplateCellInfo"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TemplateCellInfoDescription : CellInfoDescription 
    {
        #region Members

        string _valueRef;

        #endregion // Members

        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "TemplateCellInfo"; }
        }

        #endregion // Properties

        #region Public Properties

        #region ValueRef

        /// <summary>
        /// Returns the ValueRef data.
        /// </summary>
        [ClientName("valueRef")]
        public string ValueRef
        {
            get
            {
                return this._valueRef;
            }
            set
            {
                this._valueRef = value;
                this.MarkDirty("ValueRef");
            }
            
        }
        #endregion // ValueRef
        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TemplateCellInfoDescription"/> instance.
        /// </summary>
        public TemplateCellInfoDescription()
        {
        }

        #endregion // Constructor
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "TemplateCellModel";
    }
}
