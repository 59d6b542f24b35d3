/*
 * Extends the contour value resolver description with one integer, the value count. The setter
 * stores it and reports it to MarkDirty.
 */
using System;

namespace Synetors.Controls.Description
{
    /// <summary>The description for LinearContourValueResolver.</summary>
    [global::System.Runtime.CompilerServices.DontHide]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LinearContourValueResolverDescription : ContourValueResolverDescription
    {
        /// <summary>
        /// Defaults to 0. There is no range check, so negative counts are stored as given.
        /// </summary>
        private int _valueCount;

        public override String Type { get { return "LinearContourValueResolver"; } }

        /// <summary>The valueCount.</summary>
        [global::System.Runtime.CompilerServices.ClientName("valueCount")]
        public int ValueCount { get { return _valueCount; } set { _valueCount = value; MarkDirty("ValueCount"); } }
    }
}
