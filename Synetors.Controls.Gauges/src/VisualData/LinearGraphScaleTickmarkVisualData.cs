namespace Synetors.Controls.Gauges.VisualData
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Note that these types are for internal use only and not intended to be used directly outside of the gauges engine.
    /// </summary>
    [DontObfuscate]
    public class LinearGraphScaleTickmarkVisualData
    {
        #region Properties
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public PrimitiveVisualData TickPath { get; set; }
        #endregion // Properties
        #region Methods
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public string Serialize()
        {
            // TickPath must be set, or this throws.
            return "{ tickPath: " + TickPath.Serialize() + "}"; 
        }
        #endregion
    }
}
