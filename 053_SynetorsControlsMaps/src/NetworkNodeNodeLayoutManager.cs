/*
 * Finds the node layout for a node data object by matching the simple name of its runtime type
 * against the network node's global layout collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Maps
{
	internal class NetworkNodeNodeLayoutManager
	{
		private XamNetworkNode NetworkNode { get; set; }

		internal NetworkNodeNodeLayoutManager(XamNetworkNode networkNode)
		{
			if (networkNode == null)
			{
				// Every lookup reads the node's GlobalNodeLayouts, so a manager cannot work
				// without a node.
				throw new ArgumentNullException();
			}
			this.NetworkNode = networkNode;
		}

		/// <summary>
		/// Returns null for null data, when GlobalNodeLayouts is null, or when no name matches.
		/// Type.Name leaves out the namespace, and base types are not tried, so a layout targeting
		/// a base class does not apply to instances of a derived class.
		/// </summary>
		internal NetworkNodeNodeLayout GetNodeLayout(object nodeData)
		{
			if (nodeData == null)
			{
				return null;
			}

			string nodeDataTypeName = nodeData.GetType().Name;

			NetworkNodeNodeLayout result = null;

			if (this.NetworkNode.GlobalNodeLayouts != null)
			{
				result = this.NetworkNode.GlobalNodeLayouts.FromTargetTypeName(nodeDataTypeName);
			}			

			return result;
		}
	}
}
