using System;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Contains information about an <see cref="XamNetworkNode.PreviewSelectionChanged"/> or <see cref="XamNetworkNode.SelectionChanged"/> event.
	/// </summary>
	public class NetworkNodeSelectionEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the selected <see cref="NetworkNodeNode">network nodes</see> before the change.
		/// </summary>
		public SelectedNetworkNodesCollection OriginalSelectedNodes { get; protected internal set; }

		/// <summary>
		/// Gets the selected <see cref="NetworkNodeNode">network nodes</see> after the change.
		/// </summary>
		public SelectedNetworkNodesCollection CurrentSelectedNodes { get; protected internal set; }
	}
}
