using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// List of the <see cref="RingVisualData"/> items.
    /// </summary>
    [DontObfuscate]
    public class RingVisualDataList : List<RingVisualData>
    {
    }
}
