/*
 * Keeps a list of node layouts in step with one XamNetworkNode. Assigning NetworkNode pushes the
 * node to every layout already held. Each later add, remove, replace or reset is mirrored onto the
 * node's visual tree, and then the node updates its node layouts. While NetworkNode is null,
 * changes only update the list. FromTargetTypeName picks the layout whose TargetTypeName equals a
 * given type name.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace Synetors.Controls.Maps
{
/// <summary>
/// A collection of <see cref="NetworkNodeNodeLayout"/> elements.
/// </summary>
public class NetworkNodeNodeLayoutCollection : ObservableCollection<NetworkNodeNodeLayout>
{
	private XamNetworkNode _networkNode;

	internal XamNetworkNode NetworkNode
	{
		get
		{
			return this._networkNode;
		}

		set
		{
			this._networkNode = value;
			// Layouts added before the node was assigned get it here, because OnCollectionChanged
			// sets NetworkNode only on items added later.
			foreach (var i in this)
			{
				i.NetworkNode = this._networkNode;
			}
		}
	}

	protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
	{
		// The base call comes first, so CollectionChanged subscribers run before the network node
		// is touched.
		base.OnCollectionChanged(e);

		if (this.NetworkNode != null)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (NetworkNodeNodeLayout i in e.NewItems)
					{
						i.NetworkNode = this.NetworkNode;
						this.NetworkNode.AddSettingToVisualTree(i);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (NetworkNodeNodeLayout i in e.OldItems)
					{
						this.NetworkNode.RemoveSettingFromVisualTree(i);
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					foreach (NetworkNodeNodeLayout i in e.OldItems)
					{
						this.NetworkNode.RemoveSettingFromVisualTree(i);
					}
					foreach (NetworkNodeNodeLayout i in e.NewItems)
					{
						i.NetworkNode = this.NetworkNode;
						this.NetworkNode.AddSettingToVisualTree(i);
					}
					break;
				// Clear raises Reset with no OldItems, so the node drops all settings in one call.
				// A Move action has no case but still reaches UpdateNodesLayouts.
				case NotifyCollectionChangedAction.Reset:
					this.NetworkNode.RemoveSettingsFromVisualTree();
					break;
			}
			this.NetworkNode.UpdateNodesLayouts();
		}
	}

	/// <summary>
	/// Scans the list in order with an ordinal, case-sensitive comparison. The first match wins
	/// among duplicates, and the result is null when nothing matches. A layout with an empty
	/// TargetTypeName throws only if the scan reaches it before a match. For example, with the
	/// names Person, empty and Server, a lookup of Person returns the first layout, but a lookup of
	/// Server throws.
	/// </summary>
	internal NetworkNodeNodeLayout FromTargetTypeName(string targetTypeName)
	{
		NetworkNodeNodeLayout result = null;

		foreach (var i in this)
		{
			if (string.IsNullOrEmpty(i.TargetTypeName))
			{
				throw new InvalidOperationException(global::SR.GetString("Exception_TargetTypeNameIsNullOrEmpty"));
			}
			if (i.TargetTypeName == targetTypeName)
			{
				result = i;
				break;
			}
		}

		return result;
	}
}
}
