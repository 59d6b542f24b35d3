using System;

namespace Synetors
{
	/// <summary>
	/// Event data for an action that a handler may stop by setting <see cref="Cancel"/>.
	/// </summary>
	public class CancellableEventArgs : EventArgs
	{
		public bool Cancel { get; set; }
	}
}
