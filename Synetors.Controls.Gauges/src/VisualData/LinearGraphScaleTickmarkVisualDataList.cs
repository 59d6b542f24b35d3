namespace Synetors.Controls.Gauges.VisualData
{
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;

    /// <summary>
    /// Note that these types are for internal use only and not intended to be used directly outside of the gauges engine.
    /// </summary>
    [DontObfuscate]
    public class LinearGraphScaleTickmarkVisualDataList : List<LinearGraphScaleTickmarkVisualData>
    {
        // This intentionally left blank.
    }
}
