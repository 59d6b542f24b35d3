using System;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Contains the event arguments for a <see cref="XamNetworkNode"/> event.
	/// </summary>
	public class NetworkNodeEventArgs : EventArgs
	{
		#region Constructor
		/// <summary>
		/// Instantiates a new instance of the <see cref="NetworkNodeEventArgs"/> class.
		/// </summary>
		/// <param name="nodeControl">The network node control that raised the event.</param>
		public NetworkNodeEventArgs(NetworkNodeNodeControl nodeControl)
			: base()
		{
			// Not checked for null. The control is fixed once the instance is built.
			this.NodeControl = nodeControl;
		}
		#endregion
		
		#region NodeControl
		/// <summary>
		/// Gets the network node control that raised the event.
		/// </summary>
		public NetworkNodeNodeControl NodeControl
		{
			get;
			private set;
		}
		#endregion
	}
}
