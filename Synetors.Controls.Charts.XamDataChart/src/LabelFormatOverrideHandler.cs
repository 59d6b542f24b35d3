/*
 * Delegate invoked with the sender and arguments when a label format override is raised.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	[Widget]
	public delegate void LabelFormatOverrideHandler(object sender, LabelFormatOverrideEventArgs args);
}
