using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// List of the <see cref="ArcVisualData"/> items.
    /// </summary>
    [DontObfuscate]
    public class ArcVisualDataList : List<ArcVisualData>
    {
    }
}
