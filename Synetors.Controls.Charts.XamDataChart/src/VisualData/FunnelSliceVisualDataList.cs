using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
	///		List of the <see cref="FunnelSliceVisualData"/> items.
	/// </summary>
	[DontObfuscate]
	public class FunnelSliceVisualDataList : List<FunnelSliceVisualData>
	{
	}
}
