using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
	/// <summary>
	/// This is a named list type, so the collection can be exposed and serialized as its own type.
	/// </summary>
	[DontObfuscate]
	public class PointerTooltipVisualDataList : List<PointerTooltipVisualData>
	{
	}
}
