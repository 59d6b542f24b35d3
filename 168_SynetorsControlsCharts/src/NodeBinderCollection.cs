using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A collection of <see cref="NodeBinder"/> instances.
	/// </summary>
	public class NodeBinderCollection : ObservableCollection<NodeBinder>
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="NodeBinderCollection"/> class.
		/// </summary>
		public NodeBinderCollection()
		{
		}
		#endregion

		#region GetNodeBinder
		/// <summary>
		/// The first binder in collection order whose TargetTypeName names the item's type or one
		/// of its base types wins. Returns null when none match. The item must not be null.
		/// </summary>
		internal NodeBinder GetNodeBinder(object item)
		{
			foreach ( NodeBinder nodeBinder in this )
			{
				bool matched = false;
				DoesMatch( item.GetType(), nodeBinder.TargetTypeName, out matched );
				if ( matched == true )
				{
					return nodeBinder;
				}
			}
			return null;
		}
		#endregion

		#region Treemap
		private XamTreemap _treemap;
		internal XamTreemap Treemap
		{
			get { return _treemap; }
			// Binders already in the collection are given the new treemap as well.
			set
			{
				_treemap = value;
				foreach ( NodeBinder nodeBinder in this )
				{
                    nodeBinder.Treemap = value;
				}
			}
		}
		#endregion

		/// <summary>
		/// Compares simple type names only, without namespaces. The walk stops at a type named
		/// "Object", so a binder targeting "Object" never matches.
		/// </summary>
		void DoesMatch( Type type, string itemTypeName, out bool result )
		{
			if ( type.Name == "Object" )
			{
				result = false;
				return;
			}

			if ( type.Name == itemTypeName )
			{

				result = true;
				return;
			}

			DoesMatch( type.BaseType, itemTypeName, out result );
		}

		#region InsertItem
		protected override void InsertItem( int index, NodeBinder item )
		{
			// Treemap may not be set yet when items are inserted; the Treemap setter
			// passes it to binders added earlier.
			item.Treemap = this.Treemap;
			base.InsertItem( index, item );
			if ( this.Treemap != null && this.Treemap.BindersGrid != null && !this.Treemap.BindersGrid.Children.Contains( item ) )
			{
				this.Treemap.BindersGrid.Children.Add( item );
			}
		}
		#endregion
	}
}
