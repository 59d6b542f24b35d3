using System;
using System.Windows.Controls;



using System.Windows;


namespace Synetors.Controls.Maps
{
	// Resolves the layout definitions used for the nodes.
	internal class NetworkNodeNodeLayoutManager
	{

		private XamNetworkNode NetworkNode { get; set; }

		internal NetworkNodeNodeLayoutManager(XamNetworkNode networkNode)
		{
			if (networkNode == null)
			{
				throw new ArgumentNullException();
			}

			this.NetworkNode = networkNode;
		}

		internal NetworkNodeNodeLayout GetNodeLayout(object nodeData)
		{
			// Missing data gets no layout rather than an exception.
			if (nodeData == null)
			{
				return null;
			}

			// Look up the layout by the data's type name.

			string nameFromData = nodeData.GetType().Name;

			// Stays null when no shared layouts are defined.
			NetworkNodeNodeLayout iLayout = null;

			if (NetworkNode.GlobalNodeLayouts != null)
			{
				// The match uses Type.Name without its namespace, so same-named types from
				// different namespaces resolve to one layout.
				iLayout = NetworkNode.GlobalNodeLayouts.FromTargetTypeName(nameFromData);
			}

			return iLayout;
			
		}
	}
}
