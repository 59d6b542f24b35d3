using System.Windows.Input;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Defines the parameters that are passed to the <see cref="XamNetworkNode.NodeClick"/> event.
	/// </summary>
	public class NetworkNodeClickEventArgs : NetworkNodeEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkNodeClickEventArgs"/> class.
		/// </summary>
		/// <param name="nodeControl">The network node control that received the click event.</param>
		/// <param name="e">The event arguments associated with the click event.</param>
		#region Constructor
		public NetworkNodeClickEventArgs(NetworkNodeNodeControl nodeControl, MouseButtonEventArgs e)
			: base(nodeControl)
		{
			// Stored as passed, so handlers see the same instance the control received, including
			// its Handled flag.
			this.MouseEventArgs = e;
		}
		#endregion

		/// <summary>
		/// Gets the mouse button event arguments associated with the click event.
		/// </summary>
		#region MouseEventArgs
		public MouseButtonEventArgs MouseEventArgs
		{
			get;
			private set;
		}
		#endregion
	}
}
