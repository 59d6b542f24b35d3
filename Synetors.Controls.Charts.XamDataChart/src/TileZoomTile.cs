using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// The manager's dictionaries identify tiles by reference. Info supplies the cache key.
	/// </summary>
	public class TileZoomTile: ITileZoomTile
	{
		#region tile
		#region Info
		public ITileZoomTileInfo Info { get; set; }
		#endregion
		[Weak]
		internal TileZoomTileCache OwningCache { get; set; }
		#region for acceleration
		/// <summary>
		/// Lets Touch and RemoveTile unlink the tile without searching the list.
		/// </summary>
		public LinkedListNode<TileZoomTile> Node { get; set; }
		#endregion
		#region for DispatchTimer semantics
		/// <summary>
		/// Does nothing for a tile that was never added to a cache.
		/// </summary>
		public void Touch()
		{
			if (this.OwningCache == null)
			{
				return;
			}
			OwningCache.Touch(this);
		}
		#endregion
		#endregion
		/// <summary>
		/// Object returned by the view's AcquireTileContent. It also serves as the key when
		/// persistent tiles are displayed.
		/// </summary>
		public object Content { get; set; }
		#region ITileZoomTile Members

		#region IDataChartTile Members

		#region XPosition
		
				/// <summary>
				/// Gets and sets location for the current instance
				/// </summary>
				/// <seealso cref="Width"/>
				/// <seealso cref="YPosition"/>
				public double XPosition { get; set; }
		#endregion
		#region Width
		
				/// <summary>
				/// Gets and sets width for the current instance
				/// </summary>
				/// <seealso cref="XPosition"/>
				///<seealso cref="Height"/>
				public double Width { get; set; }
		#endregion
		#region YPosition
		
				/// <summary>
				/// Gets and sets location for the current instance
				/// </summary>
				/// <seealso cref="XPosition"/>
				/// <seealso cref="Height"/>
				public double YPosition { get; set; }
		#endregion
		#region Height
		
				/// <summary>
				/// Gets and sets height for the current instance
				/// </summary>
				/// <seealso cref="YPosition"/>
				///<seealso cref="Width"/>
				public double Height { get; set; }
		#endregion
		/// <summary>
		/// Unique within one manager, assigned in creation order.
		/// </summary>
		public int ID { get; set; }

		#endregion
		#endregion
	}
}
