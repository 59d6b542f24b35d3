/*
 * Delegate for label click events; it receives the sender and LabelClickEventArgs and is hidden
 * from editor browsing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public delegate void LabelClickEventHandler(object sender, LabelClickEventArgs e);
}
