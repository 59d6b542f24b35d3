using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Synetors.Controls.Maps
{
	#region NetworkNodeNodeLayoutCollection Class

	/// <summary>
	/// A collection of <see cref="NetworkNodeNodeLayout"/> objects.
	/// </summary>
	public class NetworkNodeNodeLayoutCollection : ObservableCollection<NetworkNodeNodeLayout>
	{
		#region NetworkNode

		private XamNetworkNode _networkNode;

		internal XamNetworkNode NetworkNode
		{
			get
			{
				return this._networkNode;
			}
			// Relinks every item already in the collection, including items added while the node
			// was null.
			set
			{
				this._networkNode = value;

				// Sets the NetworkNodeNodeLayout.NetworkNode property.
				foreach (NetworkNodeNodeLayout networkNodeNodeLayout in this)
				{
					networkNodeNodeLayout.NetworkNode = this._networkNode;
				}
			}
		} 
		#endregion NetworkNode

		/// <summary>
		/// Calls the base OnCollectionChanged method and updates the visual tree of the owning network node for the added/removed/replaced items.
		/// </summary>
		/// <param name="e">The event arguments that were passed</param>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// The base call runs first so CollectionChanged listeners see the change even when no
			// network node is attached.
			base.OnCollectionChanged(e);

			// While no network node is assigned, changes are only recorded; the setter links
			// existing items once the node is set.
			if (this.NetworkNode != null)
			{
				// Updates the NetworkNodeNodeLayouts as necessary that were added/removed.
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						foreach (NetworkNodeNodeLayout networkNodeNodeLayout in e.NewItems)
						{
							// Sets the NetworkNodeNodeLayout.NetworkNode property.
							networkNodeNodeLayout.NetworkNode = this.NetworkNode;

							// Adds it to the visual tree.
							this.NetworkNode.AddSettingToVisualTree(networkNodeNodeLayout);
						}
						break;
					case NotifyCollectionChangedAction.Remove:
						foreach (NetworkNodeNodeLayout networkNodeNodeLayout in e.OldItems)
						{
							this.NetworkNode.RemoveSettingFromVisualTree(networkNodeNodeLayout);
						}
						break;
					case NotifyCollectionChangedAction.Replace:
						// Old items are taken out of the visual tree before new ones are added, so
						// a replaced setting does not linger alongside its successor.
						foreach (NetworkNodeNodeLayout networkNodeNodeLayout in e.OldItems)
						{
							this.NetworkNode.RemoveSettingFromVisualTree(networkNodeNodeLayout);
						}
						foreach (NetworkNodeNodeLayout networkNodeNodeLayout in e.NewItems)
						{
							// Sets the NetworkNodeNodeLayout.NetworkNode property.
							networkNodeNodeLayout.NetworkNode = this.NetworkNode;

							// Adds it to the visual tree.
							this.NetworkNode.AddSettingToVisualTree(networkNodeNodeLayout);
						}
						break;
					// Reset carries no OldItems (for example after Clear), so all settings are
					// removed from the visual tree at once instead of item by item.
					case NotifyCollectionChangedAction.Reset:
						this.NetworkNode.RemoveSettingsFromVisualTree();
						break;
				}

				// Triggers an update to the visual tree so its reflect the new settings.
				this.NetworkNode.UpdateNodesLayouts();
			}
		}

		#region Methods

		/// <summary>
		/// Returns the first layout whose TargetTypeName equals targetTypeName, or null if none
		/// match. Every layout visited before the match must have a non-empty TargetTypeName,
		/// otherwise InvalidOperationException is thrown.
		/// </summary>
		internal NetworkNodeNodeLayout FromTargetTypeName(string targetTypeName)
		{
			NetworkNodeNodeLayout result = null;
			foreach (NetworkNodeNodeLayout networkNodeNodeLayout in this)
			{
				if (string.IsNullOrEmpty(networkNodeNodeLayout.TargetTypeName))
				{
					throw new InvalidOperationException(SR.GetString("Exception_TargetTypeNameIsNullOrEmpty"));
				}
				if (networkNodeNodeLayout.TargetTypeName == targetTypeName)
				{
					result = networkNodeNodeLayout;
					break;
				}
			}

			return result;
		} 

		#endregion Methods
	}
	#endregion NetworkNodeNodeLayoutCollection Class
}
