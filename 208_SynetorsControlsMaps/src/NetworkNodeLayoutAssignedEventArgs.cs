using System;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Contains information for the <see cref="Synetors.Controls.Maps.XamNetworkNode.LayoutAssigned">LayoutAssigned</see> event.
	/// </summary>
	public class NetworkNodeLayoutAssignedEventArgs : EventArgs
	{
		/// <summary>
		/// Instantiates a new instance of the <see cref="NetworkNodeLayoutAssignedEventArgs"/> class.
		/// </summary>
		/// <param name="nodeLayout">The <see cref="NetworkNodeNodeLayout"/> applicable to the <see cref="Type"/> specified by <paramref name="dataType"/>.</param>
		/// <param name="dataType">The type of data to which the layout will be applied.</param>
		public NetworkNodeLayoutAssignedEventArgs(NetworkNodeNodeLayout nodeLayout, Type dataType)
			: base()
		{
			// Neither argument is checked for null.
			this.NodeLayout = nodeLayout;
			// DataType can be set only here. Handlers may replace NodeLayout but not the type.
			this.DataType = dataType;
		}

		/// <summary>
		/// Gets the <see cref="NetworkNodeNodeLayout"/> applicable to the specified <see cref="Type"/>.
		/// To override what layout is used for the specified node type, set this property to a value other than <b>null</b>.
		/// </summary>
		public NetworkNodeNodeLayout NodeLayout { get; set; }
		
		/// <summary>
		/// Gets the <see cref="Type"/> of the instance of the <see cref="NetworkNodeNode"/> to which a <see cref="NetworkNodeNodeLayout"/> is being applied.
		/// </summary>
		public Type DataType { get; private set; }
	}
}
