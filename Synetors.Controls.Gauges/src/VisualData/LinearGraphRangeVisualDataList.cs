namespace Synetors.Controls.Gauges.VisualData
{
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;

    /// <summary>
    /// Note that these types are for internal use only and not intended to be used directly outside of the gauges engine.
    /// </summary>
    [DontObfuscate]
    public class LinearGraphRangeVisualDataList : System.Collections.Generic.List<LinearGraphRangeVisualData>
    {
        // This intentionally left blank.
    }
}
