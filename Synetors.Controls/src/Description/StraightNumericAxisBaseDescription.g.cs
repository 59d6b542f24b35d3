using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="StraightNumericAxisBase"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public abstract class StraightNumericAxisBaseDescription : NumericAxisBaseDescription 
    {
        #region Members

        string _scaleMode;

        #endregion // Members

        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "StraightNumericAxisBase"; }
        }

        #endregion // Properties

        #region Public Properties

        #region ScaleMode

        /// <summary>
        /// Returns the ScaleMode String.
        /// </summary>
        [ClientName("scaleMode")]
        public string ScaleMode
        {
            get
            {
                return this._scaleMode;
            }
            set
            {
                this._scaleMode = value;
                this.MarkDirty("ScaleMode");
            }
            
        }
        #endregion // ScaleMode
        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="StraightNumericAxisBaseDescription"/> instance.
        /// </summary>
        public StraightNumericAxisBaseDescription()
        {
        }

        #endregion // Constructor
    }
}
