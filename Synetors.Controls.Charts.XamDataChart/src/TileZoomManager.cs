/*
 * Decides which square 512-pixel tiles cover the viewer's current window, fetches or reuses them
 * through an LRU cache, and hands their positions to the viewer's view. A viewport change rebuilds
 * the base geometry (tile dimension, minimum zoom level) and empties the cache. Once Start has
 * been called, a window change runs DetermineVisibleTiles, ReadyVisibleTiles and
 * DisplayVisibleTiles in that order, and each step feeds the next through the shared tile lists.
 * Zoom levels step by powers of two, and a window more elongated than 3:1 stretches one axis of
 * the viewport by a power of three.
 */
using System.Collections.Generic;
using System.Windows;

using System;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
	public class TileZoomManager
	{
		/// <summary>
		/// Edge length of each tile in pixels; tile grid indexes, zoom factors and the content
		/// request size are all scaled by it.
		/// </summary>
		public const double TileSize = 512;
		/// <summary>
		/// Window aspect ratio above which UpdateCorrectiveSkew stretches an axis.
		/// </summary>
		private const double MaxAllowedSkew = 3;
		public TileZoomManager(SeriesViewer viewer, bool roundDown, int cacheSize)
		{
			Viewer = viewer;
			Viewer.ActualWindowRectChanged += this.Viewer_ActualWindowRectChanged;
			Viewer.GridAreaRectChanged += this.Viewer_GridAreaRectChanged;
			
				TileCache = new TileZoomTileCache(cacheSize, this);
			
				VisibleTiles = new List<TileZoomTileInfo>();
			
				CurrentTiles = new List<TileZoomTile>();
			
				ExistingTiles = new Dictionary<TileZoomTile, ITileZoomTile>();
			
				PersistentTiles = new Dictionary<TileZoomTile, ITileZoomTile>();
			
				NewTiles = new List<ITileZoomTile>();
			
				RoundDown = roundDown;
			
				// Must run after the collections are created, because OnViewportChanged clears
				// them through ClearVisible.
				this.OnViewportChanged();
			
		}
		
		private void OnViewportChanged()
		{
			Viewport = Viewer.ViewportRect;
	
			// The corrective skew factors stay 1 unless the window is more than 3:1.
			ActualViewport = ApplySkew(Viewport);
			double dim = this.GetDimension();
	
			// Tile indexes depend on the geometry computed here, so old tile lists and cached
			// content are dropped.
			ClearVisible();
			ClearTileCache();
			_lastDimension = dim;
			
			MinZoomLevel = GetMinZoomLevel(dim);
	
			TileViewport = new Rect(0, 0, dim, dim);
		}
		protected Rect ActualViewport { get; set; }
		double _lastDimension = -1;
		double _horizontalCorrectiveSkew = 1;
		double _verticalCorrectiveSkew = 1;
		
		private Rect ApplySkew(Rect viewport)
		{
			return new Rect(viewport.Left, viewport.Top, viewport.Width * _horizontalCorrectiveSkew, viewport.Height * _verticalCorrectiveSkew);
		}
		/// <summary>
		/// Worked: a dimension of 1024 gives 1 and 1536 gives about 1.585, so the result need not
		/// be whole; GetZoomLevel adds it and then truncates.
		/// </summary>
		private double GetMinZoomLevel(double dimension)
		{
			// given we know the dimension that is needed to view the data at maximum resolution, determine
			// the maximum amount that we will need to zoom out.
			// we know that, we will be zooming out by 512 (TileSize) units each time, by whole numbers, so:
			return Math.Log(dimension / TileSize, 2);
		}

		private double GetDimension()
		{
			// at maximum zoom, we want the view of the window to be the same width as the total Viewport
			double dim = Math.Max(ActualViewport.Width, this.ActualViewport.Height);
			// Steps up in whole tiles: a larger side of 1300 goes 512, 1024, 1536 and returns
			// 1536, and any size up to 512, zero included, returns 512.
			int i = 1;
			double d = TileSize;
			while (d < dim)
			{
				i = i + 1;
				d = TileSize * i;
			}

			return d;
		}
		[Unowned]
		private void Viewer_GridAreaRectChanged(object sender, RectChangedEventArgs e)
		{
			// The viewport is rebuilt first, so the window update below uses the new geometry.
			this.OnViewportChanged();
			this.OnWindowChanged();
		}
		[Unowned]
		private void Viewer_ActualWindowRectChanged(object sender, RectChangedEventArgs e)
		{
			this.OnWindowChanged();
		}
		private void OnWindowChanged()
		{
			// Records that tiles may now exist, so the next ClearTileCache actually destroys
			// content.
			_hasContent = true;
			Window = Viewer.ActualWindowRect;
			if (Running)
			{
				// A changed skew alters ActualViewport, so geometry and cache are rebuilt before
				// any tiles are chosen.
				if (UpdateCorrectiveSkew(Window))
				{
					this.OnViewportChanged();
				}
				// The order matters: VisibleTiles feeds ReadyVisibleTiles, and the CurrentTiles,
				// PersistentTiles and NewTiles it fills feed DisplayVisibleTiles.
				DetermineVisibleTiles();
				ReadyVisibleTiles();
				DisplayVisibleTiles();
			}
		}

		/// <summary>
		/// Returns true when either factor changed. Worked: a window 0.5 wide and 0.05 high has
		/// ratio 10; the loop stops at 3^3 = 27 and steps back to 9, the largest power of three
		/// below the ratio, which becomes the vertical factor. A ratio of 27 also gives 9, and 3.5
		/// gives 3.
		/// </summary>
		private bool UpdateCorrectiveSkew(Rect window)
		{
			double horizontal = 1;
			double vertical = 1;
			if (IsTooSkewed(window))
			{
				if (window.Width > window.Height)
				{
					double ratio = 1;
					if (window.Height != 0)
					{
						ratio = window.Width / window.Height;
					}
					int pow = 0;
					int i = 1;
					while (i < ratio)
					{
						pow = pow + 1;
						i = (int)Math.Pow(3, pow);
					}
					i = (int)Math.Pow(3, pow - 1);
					vertical = i;
					
					// With a zero height the ratio stays 1, pow stays 0, and (int)Math.Pow(3, -1)
					// truncates to 0; this check puts the factor back to 1.
					if (vertical == 0 || double.IsInfinity(vertical) || double.IsNaN(vertical))
					{
						vertical = 1;
					}
				}
				else
				{
					double ratio = 1;
					if (window.Width != 0)
					{
						ratio = window.Height / window.Width;
					}
					int pow = 0;
					int i = 1;
					
					while (i < ratio)
					{
						pow = pow + 1;
						i = (int)Math.Pow(3, pow);
					}

					i = (int)Math.Pow(3, pow - 1);

					horizontal = i;
					
					if (double.IsInfinity(horizontal) || double.IsNaN(horizontal))
					{
						horizontal = 1;
					}
				}
			}
			else
			{
				horizontal = 1;
				vertical = 1;
			}
			bool result = vertical != _verticalCorrectiveSkew || horizontal != _horizontalCorrectiveSkew;
			_horizontalCorrectiveSkew = horizontal;
			_verticalCorrectiveSkew = vertical;
			return result;
		}
		/// <summary>
		/// True beyond 3:1 in either direction; if both sides are zero, both divisions give NaN and
		/// the result is false.
		/// </summary>
		private bool IsTooSkewed(Rect window)
		{
			return window.Width / window.Height > MaxAllowedSkew || window.Height / window.Width > MaxAllowedSkew;
		}
		#region filling visible tiles with content
		

		/// <summary>
		/// Positions every current tile, then passes the view the persistent tiles keyed by their
		/// content, plus the newly added tiles.
		/// </summary>
		private void DisplayVisibleTiles()
		{
			TileZoomInfo info = GetZoomInfo();
			
				for (int i = 0; i < CurrentTiles.Count; i++)
				{
					this.AssignTileLocation(info, CurrentTiles[i]);
				}
			
				Dictionary<object, ITileZoomTile> existingContent = new Dictionary<object, ITileZoomTile>();
			
				foreach (TileZoomTile key in PersistentTiles.Keys)
				{
					existingContent.Add(PersistentTiles[key].Content, PersistentTiles[key]);
				}
			
				Viewer.View.DisplayZoomTiles(existingContent, NewTiles, TileSize);
			
			
		}
		
		/// <summary>
		/// Turns the tile's fractional window into pixels at the actual scale and makes it relative
		/// to the visible rect's origin. It then divides by the skew factors, which undoes the
		/// stretch ApplySkew put on the viewport.
		/// </summary>
		private void AssignTileLocation(TileZoomInfo info, TileZoomTile tile)
		{
			Rect window = GetTileWindow(tile, info);

			double x1 = window.Left * info.ActualWidth;
			double y1 = window.Top * info.ActualHeight;
			double x2 = window.Right * info.ActualWidth;
			double y2 = window.Bottom * info.ActualHeight;

			double hx = x1 - info.ActualRect.Left;
			double hy = y1 - info.ActualRect.Top;
			double hwidth = x2 - x1;
			double hheight = y2 - y1;
			tile.XPosition = hx / this._horizontalCorrectiveSkew;
			tile.YPosition = hy / this._verticalCorrectiveSkew;
			tile.Width = hwidth / this._horizontalCorrectiveSkew;
			tile.Height = hheight / this._verticalCorrectiveSkew;

		}
		/// <summary>
		/// Rebuilds CurrentTiles from VisibleTiles. Tiles that were current before and are still
		/// visible go to PersistentTiles, the others go to NewTiles, and whatever is left in
		/// ExistingTiles has dropped out of view.
		/// </summary>
		private void ReadyVisibleTiles()
		{
			TileZoomInfo info = GetZoomInfo();
			ExistingTiles.Clear();

			for (int i = 0; i < CurrentTiles.Count; i++)
			{
				TileZoomTile tile = CurrentTiles[i];
				ExistingTiles.Add(tile, tile);
			}
			CurrentTiles.Clear();


			PersistentTiles.Clear();
			NewTiles.Clear();
			for (int i = 0; i < VisibleTiles.Count; i++)
			{
				TileZoomTileInfo tileInfo = VisibleTiles[i];
				// The cache key is the info's zoom_x_y string, so a tile built earlier at the same
				// level and index is reused along with its content.
				TileZoomTile tile = TileCache.GetTile(tileInfo);
				if (tile == null)
				{
					tile = AcquireTile(tileInfo, info);

					// Adding may evict the least recently used tiles, and their content is
					// destroyed through the view.
					TileCache.AddTile(tile);
				}
				if (ExistingTiles.ContainsKey(tile))
				{
					ExistingTiles.Remove(tile);
					PersistentTiles.Add(tile, tile);
				}
				else
				{
					ActivateTile(tile);
					NewTiles.Add(tile);
				}
				CurrentTiles.Add(tile);

			}
			foreach (TileZoomTile key in ExistingTiles.Keys)
			{
				DeactivateTile(key);
			}
		}
		
		private void DeactivateTile(TileZoomTile key)
		{
		}
		private void ActivateTile(TileZoomTile tile)
		{
		}
		/// <summary>
		/// Worked: with an effective window of (0.1, 0.1, 0.8, 0.8), a tile edge at 0.5 maps to
		/// (0.5 - 0.1) / 0.8 = 0.5 of the effective area, and the view renders that part at
		/// TileSize pixels.
		/// </summary>
		private TileZoomTile AcquireTile(TileZoomTileInfo tileInfo, TileZoomInfo info)
		{
			TileZoomTile tile = CreateTile(tileInfo);

			Rect tileWindow = GetTileWindow(tile, info);
			Rect window = GetEffectiveWindow();
			double scaleX = 1/window.Width;
			double scaleY = 1 / window.Height;


			if (window.Width > window.Height)
			{
				scaleX = 1 / window.Width;
				scaleY = 1 / window.Height;
			}
			double tileRectX = (tileWindow.Left - window.Left) * scaleX;
			double tileRectY = (tileWindow.Top - window.Top) * scaleY;
			double tileRectRight = (tileWindow.Right - window.Left) * scaleX;
			double tileRectBottom = (tileWindow.Bottom - window.Top) * scaleY;

			tileWindow = new Rect(tileRectX, tileRectY,
									tileRectRight - tileRectX, tileRectBottom - tileRectY);

			object content = this.Viewer.View.AcquireTileContent(tileWindow, tile, (int)TileSize);

			tile.Content = content;

			return tile;
		}
		/// <summary>
		/// Gives the effective viewport as fractions of the viewport: viewport (0,0,1000,500) with
		/// effective (100,50,800,400) yields (0.1,0.1,0.8,0.8). An empty effective viewport yields
		/// the unit rect, which leaves AcquireTile's mapping unchanged.
		/// </summary>
		private Rect GetEffectiveWindow()
		{
			Rect viewport = Viewer.ViewportRect;
			Rect effectiveViewport = Viewer.EffectiveViewport;

			if (effectiveViewport.IsEmpty)
			{
				return new Rect(0.0, 0.0, 1.0, 1.0);
			}

			double left = (effectiveViewport.Left - viewport.Left) / viewport.Width;
			double top = (effectiveViewport.Top - viewport.Top) / viewport.Height;
			double right = (effectiveViewport.Right - viewport.Left) / viewport.Width;
			double bottom = (effectiveViewport.Bottom - viewport.Top) / viewport.Height;

			return new Rect(left, top, right - left, bottom - top);

		}
		/// <summary>
		/// Worked: with ZoomWidth 2048, tile column 1 starts at 512 / 2048 = 0.25 and spans 0.25.
		/// </summary>
		private Rect GetTileWindow(TileZoomTile tile, TileZoomInfo info)
		{
			// pixel coordinates in zoomed window
			double x = tile.Info.XPosition * TileSize;
			double y = tile.Info.YPosition * TileSize;

			// tile rect in fractional coordinates of the zoomed window
			double left = x / info.ZoomWidth;
			double top = y / info.ZoomHeight;
			double width = TileSize / info.ZoomWidth;
			double height = TileSize / info.ZoomHeight;

			return new Rect(left, top, width, height);
		}
		/// <summary>
		/// IDs keep counting across cache clears, so each tile made by one manager gets a distinct
		/// ID.
		/// </summary>
		private TileZoomTile CreateTile(TileZoomTileInfo tileInfo)
		{
			int id = 0;
			id = this.tileID;
			this.tileID++;
			return new TileZoomTile()
			{
				Info = tileInfo,
				ID = id
			};

		}
		private int tileID = 0;
		#endregion
		#region scaling to current zoom level
		
				protected List<TileZoomTileInfo> VisibleTiles { get; set; }
	
		
				protected List<TileZoomTile> CurrentTiles { get; set; }
	
		/// <summary>
		/// Worked: an ActualViewport of 1000x500 gives a 1024 tile viewport and MinZoomLevel 1. A
		/// full window (0,0,1,1) then gives level 1, factor 1024, ZoomWidth 1000 and ActualWidth
		/// 1000, so tiles draw at their own size. A 0.3-wide window with RoundDown gives level 2
		/// and ZoomWidth 2000, but ActualWidth is about 3333, so each tile is stretched by about
		/// 1.67.
		/// </summary>
		private TileZoomInfo GetZoomInfo()
		{
			Rect actualWindow = GetActualWindow(this.Window);

			int currentZoomLevel = GetZoomLevel(actualWindow);

			double factor = Math.Pow(2, currentZoomLevel) * TileSize;
			double zoomX = factor;
			double zoomY = factor;

			double xScale = this.ActualViewport.Width / this.TileViewport.Width;
			double yScale = this.ActualViewport.Height / this.TileViewport.Height;
			double zoomWidth = xScale * zoomX;
			double zoomHeight = yScale * zoomY;

			double actualWidth = this.ActualViewport.Width / actualWindow.Width;
			double actualHeight = this.ActualViewport.Height / actualWindow.Height;

			double actualLeft = actualWindow.Left * actualWidth;
			double actualTop = actualWindow.Top * actualHeight;
			double actualRight = actualWindow.Right * actualWidth;
			double actualBottom = actualWindow.Bottom * actualHeight;


			TileZoomInfo info = new TileZoomInfo();
			info.ActualRect = new Rect(actualLeft, actualTop, actualRight - actualLeft, actualBottom - actualTop);

			// Keeps the window's centre but rescales its size, so that once multiplied by
			// ZoomWidth below, ZoomRect has the same pixel size as ActualRect.
			Rect zoomWindow = GetWindowAtZoom(this.Window, info.ActualRect, currentZoomLevel, actualWidth, actualHeight, zoomWidth, zoomHeight);


			double zoomRectLeft = zoomWindow.Left * zoomWidth;
			double zoomRectTop = zoomWindow.Top * zoomHeight;
			double zoomRectRight = zoomWindow.Right * zoomWidth;
			double zoomRectBottom = zoomWindow.Bottom * zoomHeight;

			info.ZoomRect = new Rect(zoomRectLeft, zoomRectTop, zoomRectRight - zoomRectLeft, zoomRectBottom - zoomRectTop);

			info.CurrentZoomLevel = currentZoomLevel;
			info.ZoomWidth = zoomWidth;
			info.ZoomHeight = zoomHeight;
			info.ActualWidth = actualWidth;
			info.ActualHeight = actualHeight;

			return info;
		}
		private Rect GetActualWindow(Rect window)
		{
			return window;
		}
		private Rect GetWindowAtZoom(Rect window, Rect actualRect, int currentZoomLevel, double actualWidth, double actualHeight, double zoomWidth, double zoomHeight)
		{
			double cx = (window.Left + window.Right) / 2;
			double cy = (window.Top + window.Bottom) / 2;

			double width = window.Width;
			double height = window.Height;

			width = width * actualWidth / zoomWidth;
			height = height * actualHeight / zoomHeight;

			double halfW = width / 2;
			double halfH = height / 2;

			return new Rect(cx - halfW, cy - halfH, width, height);

		}
		#endregion
		#region determination of visible tiles
		private void DetermineVisibleTiles()
		{
			TileZoomInfo info = GetZoomInfo();

			// WPF scaled = 512 * (ActualWidth/ZoomWidth)
			double scaledTileSizeX = TileSize * info.ActualWidth / info.ZoomWidth;
			double scaledTileSizeY = TileSize * info.ActualHeight / info.ZoomHeight;


			// Indexes run inclusively from the tile holding the left or top edge to the tile
			// holding the right or bottom edge. Worked: left 1000, right 2000 and a scaled size of
			// about 853 give columns 1 and 2. An edge that falls exactly on a boundary adds the
			// tile that starts there.
			int jFrom = (int)Math.Floor(info.ActualRect.Left / scaledTileSizeX);
			int iFrom = (int)Math.Floor(info.ActualRect.Top / scaledTileSizeY);

			int jTo = (int)Math.Floor(info.ActualRect.Right / scaledTileSizeX);
			int iTo = (int)Math.Floor(info.ActualRect.Bottom / scaledTileSizeY);

			VisibleTiles.Clear();
			for (int i = iFrom; i <= iTo; i++)
			{
				for (int j = jFrom; j <= jTo; j++)
				{
					VisibleTiles.Add(new TileZoomTileInfo() { XPosition = j, YPosition = i, ZoomLevel = info.CurrentZoomLevel });
				}
			}
		}



		/// <summary>
		/// Worked: a window 0.5 wide and 0.25 high gives log2 values of 1 and 2, and the smaller
		/// one, 1, is taken, so the less-zoomed axis decides. MinZoomLevel is then added and the
		/// sum truncated. RoundDown uses floor, which picks a coarser level whose tiles are
		/// stretched; otherwise ceiling picks a finer level whose tiles are shrunk.
		/// </summary>
		private int GetZoomLevel(Rect window)
		{

			double factor = 1 / window.Width;
			double factor2 = 1 / window.Height;

			double zoomLevel;
            
            double zoomLevel2;
            
			if (RoundDown)
			{

				zoomLevel = Math.Floor(Math.Log(factor, 2));
				zoomLevel2 = Math.Floor(Math.Log(factor2, 2));
			}
			else
			{
				zoomLevel = Math.Ceiling(Math.Log(factor, 2));
				zoomLevel2 = Math.Ceiling(Math.Log(factor2, 2));
			}
			int nZoomLevel = (int)(Math.Min(zoomLevel, zoomLevel2) + MinZoomLevel);

			return nZoomLevel;

		}
		#endregion
		protected SeriesViewer Viewer { get; set; }
		protected TileZoomTileCache TileCache { get; set; }
		
				protected Rect Viewport { get; set; }

		
		/// <summary>
		/// Does nothing unless a window change has happened since the last clear, which also makes
		/// the constructor's call a no-op.
		/// </summary>
		public void ClearTileCache()
		{
			if (!_hasContent)
			{
				return;
			}
			_hasContent = false;
			Viewer.View.DestroyAllTileContent();
				
			TileCache.Clear();
		}
		bool _hasContent = false;
		public Rect Window
		{
			get;
			private set;
		}
		
		public Rect TileViewport { get; private set; }

		protected bool Running { get; set; }
		public void Start()
		{
			Running = true;
		}
		/// <summary>
		/// Hides tiles but keeps the cache; after Start, tiles come back on the next window change.
		/// </summary>
		public void End()
		{
			Running = false;
			Viewer.View.HideZoomTiles();
		}
		protected double MinZoomLevel { get; set; }
		public bool RoundDown { get; set; }


		protected Dictionary<TileZoomTile, ITileZoomTile> ExistingTiles { get; set; }

		
		protected Dictionary<TileZoomTile, ITileZoomTile> PersistentTiles { get; set; }

		
		protected List<ITileZoomTile> NewTiles { get; set; }

		#region events to main
		/// <summary>
		/// Called by the cache when it evicts a tile.
		/// </summary>
		internal void DestroyTile(TileZoomTile tileZoomTile)
		{
			this.Viewer.View.DestroyTileContent(tileZoomTile);
		}
		#endregion
		/// <summary>
		/// PersistentTiles and NewTiles are left as they are; ReadyVisibleTiles clears them before
		/// use.
		/// </summary>
		internal void ClearVisible()
		{
			this.CurrentTiles.Clear();
			this.VisibleTiles.Clear();
			this.ExistingTiles.Clear();
		}
	}
}
