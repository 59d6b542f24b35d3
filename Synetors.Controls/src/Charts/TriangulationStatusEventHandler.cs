using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Handles the notification of a change in the triangulation status.
	/// </summary>
	[TSWidget]
	public delegate void TriangulationStatusEventHandler(object sender, TriangulationStatusEventArgs args);
}
