using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// List of the <see cref="SliceVisualData"/> items.
    /// </summary>
    [DontObfuscate]
    public class SliceVisualDataList : List<SliceVisualData>
    {
    }
}
