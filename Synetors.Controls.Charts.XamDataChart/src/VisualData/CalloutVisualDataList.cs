using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
	/// <summary>
	/// This is a named list type, so a chart's callouts can be handled as one serializable
	/// collection.
	/// </summary>
	[DontObfuscate]
	public class CalloutVisualDataList : List<CalloutVisualData>
	{
	}
}
