namespace Synetors.Controls.Charts
{
	public class TileZoomTileInfo : ITileZoomTileInfo
	{
		#region math
		
	
			// x index, repeat ad infinitum, negatives allowed
			public int XPosition
			{
				get;
				set;
			}
		
			// y index, arbitrary
			public int YPosition
			{
				get;
				set;
			}
		
			// zoom level -infinity to infinity
			public int ZoomLevel
			{
				get;
				set;
			}
		#endregion
		/// <summary>
		/// This string is the cache key, e.g. "3_-1_2". Infos with equal level and indices share
		/// one entry.
		/// </summary>
		public override string ToString()
		{
			return ZoomLevel + "_" + XPosition + "_" + YPosition;
		}
	}
}
