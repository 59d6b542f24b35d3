using System.Windows.Input;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Defines the parameters that are passed to the <see cref="XamNetworkNode.NodeMouseEnter"/> and <see cref="XamNetworkNode.NodeMouseLeave"/> events.
	/// </summary>
	public class NetworkNodeMouseEventArgs : NetworkNodeEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkNodeMouseEventArgs"/> class.
		/// </summary>
		/// <param name="nodeControl">The network node control that received the mouse event.</param>
		/// <param name="e">The event arguments associated with the mouse event.</param>
		#region Constructor
		public NetworkNodeMouseEventArgs(NetworkNodeNodeControl nodeControl, MouseEventArgs e)
			: base(nodeControl)
		{
			// Stored as passed, so handlers see the same instance the control received, including
			// its Handled flag.
			this.MouseEventArgs = e;
		}
		#endregion

		/// <summary>
		/// Gets the mouse event arguments associated with the mouse event.
		/// </summary>
		#region MouseEventArgs
		public MouseEventArgs MouseEventArgs
		{
			get;
			private set;
		}
		#endregion
	}
}
