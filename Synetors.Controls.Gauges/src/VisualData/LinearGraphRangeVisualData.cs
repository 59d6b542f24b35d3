namespace Synetors.Controls.Gauges.VisualData
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Note that these types are for internal use only and not intended to be used directly outside of the gauges engine.
    /// </summary>
    [DontObfuscate]
    public class LinearGraphRangeVisualData : ToolTipItemVisualData
    {
        #region Properties
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public PrimitiveVisualData RangePath { get; set; }
        #endregion // Properties
        #region Methods
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public override string Serialize()
        {
            // The type tag lets the engine tell a range apart from other tooltip items. RangePath
            // must be set.
            return "{ rangePath: " + RangePath.Serialize() + ", type: '" + this.Type + "'}";
        }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public override string Type
        {
            get { return "range"; }
        }
        #endregion
    }
}
