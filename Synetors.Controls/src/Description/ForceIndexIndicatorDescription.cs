using System;
using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create objects array with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class ForceIndexIndicatorDescription : Synetors.Controls.Description.StrategyBasedIndicatorDescription
    {
        #region Members
        /// <summary>
        /// Defaults to 0 until set; a value of 0 is still recorded as unset because only the setter
        /// marks the property dirty.
        /// </summary>
        private Int32 _period;
        #endregion //Members

        /// <summary>
        /// The constructor that facilitates proper description reading
        /// </summary>
        public ForceIndexIndicatorDescription()
        { }
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public override string Type
		{ get { return "ForceIndexIndicator"; } }

        #region Properties

        #region Period
        /// <summary>
        /// Gets/sets the Period
        /// </summary>
        [ClientName("period")]
        public Int32 Period
        {
            get
            {
                return this._period;
            }
            set
            {
                this._period = value;
                // Marks the property as changed even when the new value equals the old one, so any
                // assignment is serialized.
                this.MarkDirty("Period");
            }
        }
        #endregion // Period
		#endregion //Properties
    }
}
