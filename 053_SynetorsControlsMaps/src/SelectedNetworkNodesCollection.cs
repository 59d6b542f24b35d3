using System;
using Synetors.Collections;
using Synetors.Controls;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a collection of selected nodes.
	/// </summary>
	public class SelectedNetworkNodesCollection : Synetors.Controls.SelectedCollectionBase<NetworkNodeNode>
	{
        #region constructor

		/// <summary>
		/// Initializes a new instance of <see cref="SelectedNetworkNodesCollection"/>.
		/// </summary>
		/// <param name="networkNode">Reference to the XamNetworkNode control to which the collection instance belongs.</param>
		public SelectedNetworkNodesCollection( XamNetworkNode networkNode )
		{
			this.NetworkNode = networkNode;
		}

        #endregion // constructor

        #region Public Members

		#region NetworkNode

		/// <summary>
		/// Gets the <see cref="XamNetworkNode"/> instance with which this collection instance is associated.
		/// </summary>
		public XamNetworkNode NetworkNode
		{
			get;
			// Settable from derived classes and the assembly, so a set can be attached to or
			// detached from a control after construction.
			protected internal set;
		}

		#endregion // NetworkNode

		#endregion // Public Members

		#region Overridden members

			#region CreateNewInstance

		/// <summary>
		/// Creates a new instance of the collection class.
		/// </summary>
		/// <returns>A new instance of <see cref="SelectedNetworkNodesCollection"/>.</returns>
		protected override Synetors.Controls.SelectedCollectionBase<NetworkNodeNode> CreateNewInstance()
		{
			// The copy keeps the same owner, so its adds are checked and its selection changes
			// reach the same control; a detached set yields a detached copy.
			return new SelectedNetworkNodesCollection( this.NetworkNode );
		}

			#endregion // CreateNewInstance

			#region OnSelectionChanged

		/// <summary>
		/// Invoked when the selection has changed.
		/// </summary>
		/// <param name="oldCollection">The collection before the selection change.</param>
		/// <param name="newCollection">The new collection with the updated selection.</param>
		protected override void OnSelectionChanged( Synetors.Controls.SelectedCollectionBase<NetworkNodeNode> oldCollection, Synetors.Controls.SelectedCollectionBase<NetworkNodeNode> newCollection )
		{
			// A detached set has no control to notify, so selection changes are dropped rather
			// than raised.
			if ( this.NetworkNode != null )
			{
				// These casts hold only while every instance comes from CreateNewInstance, which
				// always builds this type.
				this.NetworkNode.RaiseSelectionChanged( (SelectedNetworkNodesCollection)oldCollection, (SelectedNetworkNodesCollection)newCollection );
			}
		}
			#endregion // OnSelectionChanged
			#region AddItem
		/// <summary>
		/// Adds an item to this collection object after first raising the Adding event. Allows derived classes to
		/// add item to the collection without raising events. Note that unless you override any events that raise
		/// NotifyCollectionChanged events (e.g. OnCollectionChanged), the UI wont be notified of the change since
		/// NotifyCollectionChanged events are raised from OnCollectionChanged.
		/// </summary>
		/// <param name="index">Index of the item</param>
		/// <param name="item">New item that is being added to the collection.</param>
		protected override void AddItem( int index, NetworkNodeNode item )
		{
			// With an owning control, the base path runs the Adding event and item checks;
			// detached sets skip both so they can be filled freely.
			if ( this.NetworkNode != null )
			{
				base.AddItem( index, item );
				return;
			}

			// If this collection is not associated with a XamNetworkNode
			// then we don't raise events and validate the item added.
			base.AddItemSilently( index, item );
		}
		#endregion // AddItem
		#endregion // Overridden members
	}
}
