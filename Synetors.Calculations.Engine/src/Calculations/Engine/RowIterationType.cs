using Synetors.Calculations.Engine;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Any is 0, so an unset value means mixed direction, not Forward.
    /// </summary>
    internal enum RowIterationType
    {
        /// <summary>
        /// Mixture of forward and/or backward
        /// </summary>
        Any,

        /// <summary>
        /// Forward,Forward,Forward
        /// </summary>
        Forward,

        /// <summary>
        /// Backward,Backward,Backward
        /// </summary>
        Backward
    }
}
