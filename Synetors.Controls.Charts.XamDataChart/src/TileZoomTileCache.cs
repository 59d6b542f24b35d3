/*
 * Keeps up to maxTiles tiles keyed by their info string, in a linked list ordered from least to
 * most recently used. AddTile appends a tile, then evicts from the front until the count fits,
 * asking the owner to destroy each evicted tile's content. GetTile touches each hit, which moves
 * it to the back. Each tile stores its own list node, so touch and removal need no search.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	public class TileZoomTileCache
	{
		[Weak]
		private TileZoomManager _owner;
		private Dictionary<string, TileZoomTile> _cache = new Dictionary<string, TileZoomTile>();
		private LinkedList<TileZoomTile> _mru = new LinkedList<TileZoomTile>();
		private int _maxTiles;
		public TileZoomTileCache(int maxTiles, TileZoomManager owner)
		{
			_maxTiles = maxTiles;
			_owner = owner;
		}
		/// <summary>
		/// Unlinks every tile, so a later Touch on an old tile returns without reaching the new
		/// list; this method does not destroy content.
		/// </summary>
		public void Clear()
		{
			foreach (var tile in _mru)
			{
				tile.OwningCache = null;
			}
			_cache.Clear();
			_mru = new LinkedList<TileZoomTile>();
		}
		public void Touch(TileZoomTile tileZoomTile)
		{
			var oldNode = tileZoomTile.Node;
			_mru.Remove(oldNode);
			_mru.AddLast(tileZoomTile);
			tileZoomTile.Node = _mru.Last;
		}
		public void AddTile(TileZoomTile tileZoomTile)
		{
			_mru.AddLast(tileZoomTile);
			// Dictionary.Add throws on a duplicate key, so a tile may only be added after GetTile
			// has missed for its info.
			_cache.Add(tileZoomTile.Info.ToString(), tileZoomTile);
			tileZoomTile.OwningCache = this;
			tileZoomTile.Node = _mru.Last;
			// The new tile is already at the back of the list, so it is evicted last; with
			// maxTiles 0, it is evicted at once.
			while (_cache.Count > _maxTiles)
			{
				this.RemoveTile(_mru.First.Value);
			}
		}
		private void RemoveTile(TileZoomTile tileZoomTile)
		{
			var node = tileZoomTile.Node;
			_mru.Remove(node);
			_cache.Remove(tileZoomTile.Info.ToString());
			tileZoomTile.OwningCache = null;
			_owner.DestroyTile(tileZoomTile);
		}
		public TileZoomTile GetTile(TileZoomTileInfo info)
		{
			string id = info.ToString();
			
				if (_cache.ContainsKey(id))
				{
					TileZoomTile tile = _cache[id];
					
					
					tile.Touch();
					
					
					return tile;
					
					
				}
				else
				{
					
					
					return null;
				}
			
		}
	}
}
