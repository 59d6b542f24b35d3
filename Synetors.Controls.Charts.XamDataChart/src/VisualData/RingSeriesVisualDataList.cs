using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// List of the <see cref="RingSeriesVisualData"/> items.
    /// </summary>
    [DontObfuscate]
    public class RingSeriesVisualDataList : List<RingSeriesVisualData>
    {
    }
}
