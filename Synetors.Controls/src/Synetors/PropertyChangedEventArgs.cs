using System;

namespace Synetors.Controls
{
	/// <summary>
	/// Event data of a typed property change (the overview plus detail pane's window and
	/// thumbnail size events).
	/// </summary>
	public class PropertyChangedEventArgs<T> : EventArgs
	{
	}
}
