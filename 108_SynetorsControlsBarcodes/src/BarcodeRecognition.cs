using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;


namespace Synetors.Controls.Barcodes
{
	/// <summary>
	/// Base for the barcode search. It splits the image into halves, quarters and so on until
	/// strips reach MinZoneSize, and skips areas already listed in BarcodeReader.Zones. Subclasses
	/// supply FindBarcode. ScanDataValue and ScanDataSymbology are filled in step, so the same
	/// index refers to one decoded symbol.
	/// </summary>
	internal abstract class BarcodeRecognition
	{
		private ImageData imageData;
		/// <summary>
		/// When true, coordinates are taken to be at twice the scale of the output image, and
		/// SetImagePixel halves them before storing.
		/// </summary>
		internal bool IsZoomed;
		internal List<string> ScanDataValue;
		internal List<Symbology> ScanDataSymbology;
		protected byte[][] Luminances;
		protected Symbology SymbologyTypes;
		protected int MaxNumberOfSymbolsToRead;
		/// <summary>
		/// MaxNumberOfSymbolsToRead or minSymbolSize equal to -1 means there is no limit, or that
		/// the size is computed from the image.
		/// </summary>
		private const int NoLimit = -1;
		int OriginalMinSymbolSize;
		protected int MinZoneSize;

		internal BarcodeRecognition(bool isZoomed)
		{
			this.ScanDataValue = new List<string>();
			this.ScanDataSymbology = new List<Symbology>();
			imageData = new ImageData(new List<PointInt>(), new List<Color>());
			IsZoomed = isZoomed;
		}

		#region protected

		#region Public properties

		/// <summary>
		/// Counts decoded symbols. It is reset only by ClearProperties, at the start of each
		/// RecognizeBarcodeZones2 call.
		/// </summary>
		protected int NumberOfReadSymbols
		{
			get { return this.ScanDataValue.Count; }
		}

		protected int Width
		{
			get
			{
				// A jagged array with no rows has width 0. Every row is taken to be as long as row
				// 0.
				if (Luminances.Length > 0)
					return (Luminances[0]).Length;
				return 0;
			}
		}

		protected int Height
		{
			get
			{
				return Luminances.Length;
			}
		}		

		#endregion //Public properties


		#region Abstract methods
		protected abstract bool FindBarcode(BarcodeZone zone);
		#endregion //Abstract methods

		#endregion //protected

		#region internal

		/// <summary>
		/// Entry point. Results are returned through ScanDataValue and ScanDataSymbology, plus the
		/// outline points in the returned ImageData. imageData is not cleared here, so points from
		/// earlier calls on the same instance stay in it.
		/// </summary>
		internal ImageData RecognizeBarcodeZones2(byte[][] luminances, Symbology symbologyTypes, SymbolOrientation scanOrientation, int maxNumberOfSymbolsToRead, int minSymbolSize)
		{
			ClearProperties();
			SymbologyTypes = symbologyTypes;
			MaxNumberOfSymbolsToRead = maxNumberOfSymbolsToRead;
			Luminances = luminances;
			OriginalMinSymbolSize = minSymbolSize;

			// Default means scanning both directions. Horizontal runs first.
			if (scanOrientation == SymbolOrientation.Default)
				scanOrientation = SymbolOrientation.Horizontal | SymbolOrientation.Vertical;

			FindPossibleBarcodeZones(scanOrientation);
			return imageData;
		}

		#region Public methods

		internal void ClearProperties()
		{
			this.ScanDataValue.Clear();
			this.ScanDataSymbology.Clear();
		}

		#endregion

		#endregion //internal


		#region private

		#region ZonesHighlighting

		/// <summary>
		/// The DrawZoneLine method allows draw line between two points
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		internal void DrawZoneLine(PointInt left, PointInt right)
		{
			List<PointInt> linePoints = MathHelper.GetLinePoints(left, right);
			foreach (PointInt pt in linePoints)
			{
				SetImagePixel((int)pt.Y, (int)pt.X, Colors.Green);
			}
		}

		/// <summary>
		/// The MarkZone method allows mark barcode zone with lines on the image pattern
		/// </summary>
		/// <param name="barcodeZone"></param>
		internal void MarkZone(BarcodeZone barcodeZone)
		{
			DrawZoneLine(barcodeZone.LeftTopPoint, barcodeZone.RightTopPoint);
			DrawZoneLine(barcodeZone.RightBottomPoint, barcodeZone.LeftBottomPoint);
			DrawZoneLine(barcodeZone.RightTopPoint, barcodeZone.RightBottomPoint);
			DrawZoneLine(barcodeZone.LeftBottomPoint, barcodeZone.LeftTopPoint);
		}

		/// <summary>
		/// The SetImagePixel method allows set image's color by image's coordinates
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <param name="c"></param>
		internal void SetImagePixel(int row, int col, Color c)
		{
			if (IsZoomed)
			{
				row /= 2;
				col /= 2;
			}
			// Caps the stored outline at 2^24 = 16,777,216 points, so the lists cannot grow
			// without bound on large or noisy images. Points past the cap are silently dropped.
			if (imageData.Points.Count < (1 << 24))
			{
				imageData.Points.Add(new PointInt(col, row));
				imageData.Colors.Add(c);
			}
		}

		/// <summary>
		/// The MarkArea method allows mark part of image
		/// </summary>
		/// <param name="areaLeftX"></param>
		/// <param name="areaTopY"></param>
		/// <param name="areaRightX"></param>
		/// <param name="areaBottomY"></param>
		internal void MarkArea(int areaLeftX, int areaTopY, int areaRightX, int areaBottomY)
		{
			List<PointInt> linePoints = MathHelper.GetLinePoints(new PointInt(areaLeftX, areaTopY), new PointInt(areaRightX, areaTopY));
			foreach (PointInt pt in linePoints)
			{
				SetImagePixel((int)pt.Y, (int)pt.X, Colors.Green);
			}
			linePoints = MathHelper.GetLinePoints(new PointInt(areaLeftX, areaTopY), new PointInt(areaLeftX, areaBottomY));
			foreach (PointInt pt in linePoints)
			{
				SetImagePixel((int)pt.Y, (int)pt.X, Colors.Green);
			}
			linePoints = MathHelper.GetLinePoints(new PointInt(areaRightX, areaBottomY), new PointInt(areaRightX, areaTopY));
			foreach (PointInt pt in linePoints)
			{
				SetImagePixel((int)pt.Y, (int)pt.X, Colors.Green);
			}
			linePoints = MathHelper.GetLinePoints(new PointInt(areaRightX, areaBottomY), new PointInt(areaLeftX, areaBottomY));
			foreach (PointInt pt in linePoints)
			{
				SetImagePixel((int)pt.Y, (int)pt.X, Colors.Green);
			}
		}
		#endregion //ZonesHighlighting

		#region calculation and finding

		/// <summary>
		/// The GetProperMinSize method allows define the minimal zone size
		/// </summary>
		/// <param name="minZoneSize"></param>
		/// <param name="scanOrientation"></param>
		/// <returns></returns>
		private int GetProperMinSize(int minZoneSize, SymbolOrientation scanOrientation)
		{
			if (minZoneSize == NoLimit)
			{
				// The limit depends on the axis the strips are cut along. Horizontal strips stack
				// down the height, and vertical strips line up across the width.
				int maxSize = Width > Height ? Width : Height;

				switch (scanOrientation)
				{
					case SymbolOrientation.Vertical:
						minZoneSize = CalculateProperMinSize(Width);
						break;
					case SymbolOrientation.Horizontal:
						minZoneSize = CalculateProperMinSize(Height);
						break;
					default:
						minZoneSize = CalculateProperMinSize(maxSize);
						break;
				}
			}
			return minZoneSize;
		}

		/// <summary>
		/// The divisor grows with image size, which keeps the minimum strip between about 20 and 40
		/// pixels in most cases. For example, 800 gives 800/50 = 16, 1500 gives 15, 3000 gives 15,
		/// and 400 gives 16. Images under 25 pixels give 1, so CalculateStopIteration never
		/// divides by zero.
		/// </summary>
		private static int CalculateProperMinSize(int size)
		{
			if (size > 2000)
				return size / 200;
			if (size > 1000)
				return size / 100;
			if (size > 500)
				return size / 50;
			return Math.Max(1, size / 25);
		}
		#endregion //calculation

		#region finding

		/// <summary>
		/// The FindPossibleBarcodeZones method allows define area in the image that probably contains barcode symbol
		/// </summary>
		private void FindPossibleBarcodeZones(SymbolOrientation scanOrientation)
		{
			Dictionary<SymbolOrientation, bool> isAllRowsLinesOutside = new Dictionary<SymbolOrientation, bool>
            {
            	{SymbolOrientation.Horizontal, false},
            	{SymbolOrientation.Vertical, false}
            };


			bool isFindNeeded = false;
			if ((scanOrientation & SymbolOrientation.Horizontal) != 0)
			{
				isFindNeeded = FindAllBarcodeSymbols(SymbolOrientation.Horizontal);
			}
			// When a limit is set and has been reached, the vertical pass is skipped.
			if (isFindNeeded || (MaxNumberOfSymbolsToRead == NumberOfReadSymbols && MaxNumberOfSymbolsToRead != NoLimit))
			{
				return;
			}
			// This also returns when both values are -1, which cannot happen with a non-negative
			// count. In practice only the limited case above stops early.
			if (MaxNumberOfSymbolsToRead == NumberOfReadSymbols)
				return;
			if ((scanOrientation & SymbolOrientation.Vertical) != 0)
			{
				FindAllBarcodeSymbols(SymbolOrientation.Vertical);
			}
		}

		/// <summary>
		/// The FindAllBarcodeSymbols method allows recognize all symbols in the input image
		/// </summary>
		/// <param name="orientation"></param>
		/// <returns>If all symbols was recognized returns true.</returns>
		private bool FindAllBarcodeSymbols(SymbolOrientation orientation)
		{
			// MinZoneSize is recomputed for each orientation, so the horizontal and vertical
			// passes can use different strip sizes.
			MinZoneSize = GetProperMinSize(OriginalMinSymbolSize, orientation);
			PointInt topLeftPoint = new PointInt(0, 0);
			PointInt bottomRightPoint = new PointInt(this.Width - 1, this.Height - 1);

			//put global image bounds
			BarcodeZone zone = new BarcodeZone(topLeftPoint, bottomRightPoint, orientation, IsZoomed);
			// Zones saved by earlier reads are first normalised to axis-aligned boxes, so
			// CheckForIntersection can cut them out of the full-image zone.
			FixZonesPoints();
			BarcodeZone[] zones = CheckForIntersection(new BarcodeZone[] {zone});

			foreach (BarcodeZone barcodeZone in zones)
			{
				var isFindNeeded = this.FindBarcode(barcodeZone);
				//quit from Symbols scanning after get enough barcodes for recognize

				if (isFindNeeded || 
					(MaxNumberOfSymbolsToRead <= NumberOfReadSymbols && MaxNumberOfSymbolsToRead != NoLimit))
					return true;
			}
			// The full image yielded nothing that stops the search, so the method moves on to ever
			// finer strips.
			return FindAllBarcodesInSubZones(orientation, zone);
		}

		/// <summary>
		/// fixes bounds for bigger barcodes.
		/// </summary>
		private static void FixZonesPoints()
		{
			foreach (BarcodeZone zone in BarcodeReader.Zones)
			{
				// A zone whose LeftBottomPoint and RightTopPoint are all zero is already
				// normalised. After normalisation it is marked that way, so a second pass leaves
				// it as it is.
				if (zone.LeftBottomPoint.X != 0
					|| zone.LeftBottomPoint.Y != 0
					|| zone.RightTopPoint.X != 0
					|| zone.RightTopPoint.Y != 0
					)
				{
					// for calculations
					PointInt zoneTopLeftPoint = new PointInt(zone.LeftTopPoint.X, zone.LeftTopPoint.Y);
					PointInt zoneTopRightPoint = new PointInt(zone.RightTopPoint.X, zone.RightTopPoint.Y);
					PointInt zoneBotLeftPoint = new PointInt(zone.LeftBottomPoint.X, zone.LeftBottomPoint.Y);
					PointInt zoneBotRightPoint = new PointInt(zone.RightBottomPoint.X, zone.RightBottomPoint.Y);

					// The box becomes the bounding rectangle of all four corners. For example,
					// corners (5,2), (9,3), (4,8) and (10,7) give (4,2) to (10,8).
					zone.LeftTopPoint.X = Math.Min(zoneTopLeftPoint.X, Math.Min(zoneBotLeftPoint.X, Math.Min(zoneTopRightPoint.X, zoneBotRightPoint.X)));
					zone.LeftTopPoint.Y = Math.Min(zoneTopLeftPoint.Y, Math.Min(zoneBotLeftPoint.Y, Math.Min(zoneTopRightPoint.Y, zoneBotRightPoint.Y)));
					zone.RightBottomPoint.X = Math.Max(zoneTopLeftPoint.X, Math.Max(zoneBotLeftPoint.X, Math.Max(zoneTopRightPoint.X, zoneBotRightPoint.X)));
					zone.RightBottomPoint.Y = Math.Max(zoneTopLeftPoint.Y, Math.Max(zoneBotLeftPoint.Y, Math.Max(zoneTopRightPoint.Y, zoneBotRightPoint.Y)));

					zone.LeftBottomPoint.X = zone.LeftBottomPoint.Y = zone.RightTopPoint.X = zone.RightTopPoint.Y = 0;
				}
			}
		}

		/// <summary>
		/// The FindAllBarcodesInSubZones method allows find all of sub zones
		/// </summary>
		/// <param name="orientation"></param>
		/// <param name="parentZone"></param>
		/// <returns>If all symbols was recognized returns true.</returns>
		private bool FindAllBarcodesInSubZones(SymbolOrientation orientation, BarcodeZone parentZone)
		{
			int currentIterationCount = 1;
			//calculate number of stop iteration
			var stopIteration = CalculateStopIteration(orientation);
			// The strip count doubles on each round: 2, 4, 8, and so on. It stops once it exceeds
			// stopIteration, which is the image extent divided by MinZoneSize. For example, 600/12
			// = 50 allows 2, 4, 8, 16 and 32.
			int zonesCount = (int)Math.Pow(2, currentIterationCount);

			while (zonesCount <= stopIteration)
			{
				//devide bar code area by zones
				BarcodeZone[] zones = GetZonesByIteration(zonesCount, parentZone);
				// The zone count is recorded so that a decode which adds a zone can be detected.
				int barcodeZonesCount = BarcodeReader.Zones.Count;
				foreach (BarcodeZone currentZone in zones)
				{
					//try decode barcode in the current sub zone
					FindBarcode(currentZone);
					if (MaxNumberOfSymbolsToRead != NoLimit && MaxNumberOfSymbolsToRead <= NumberOfReadSymbols)
						return true;
					//if was found new zone try divide the new zone again
					if (barcodeZonesCount != BarcodeReader.Zones.Count)
					{
						// After a new zone is found, the split starts again from 2 strips, so the
						// rest of the image is re-cut around the new exclusion. Each restart needs
						// a new zone, which limits the recursion.
						return FindAllBarcodesInSubZones(orientation, parentZone);
					}
				}
				currentIterationCount++;
				zonesCount = (int)Math.Pow(2, currentIterationCount);
			}
			return false;
		}

		/// <summary>
		/// The CalculateStopIteration method allows calculate number of iterations
		/// </summary>
		/// <param name="orientation"></param>
		/// <returns></returns>
		private int CalculateStopIteration(SymbolOrientation orientation)
		{
			switch (orientation)
			{
				case SymbolOrientation.Horizontal:
					// Zero or negative MinZoneSize gives a division by zero here.
					return Height / MinZoneSize;
				case SymbolOrientation.Vertical:
					return Width / MinZoneSize;
				default:
					int minSize = Width < Height ? Width : Height;
					return minSize / MinZoneSize;
			}
		}

		/// <summary>
		/// The GetZonesByIteration method allows divide image by specific number of zones
		/// </summary>
		/// <param name="zonesCount">Is number of zones it depends on iteration.</param>
		/// <param name="parentZone">Is area that was divided.</param>
		/// <returns>Returns several BarcodeZone objects.</returns>
		private BarcodeZone[] GetZonesByIteration(int zonesCount, BarcodeZone parentZone)
		{
			//find next sub zones for recognize
			SymbolOrientation currentOrientation = parentZone.ScanOrientation;

			switch (currentOrientation)
			{
				case SymbolOrientation.Vertical:
					return GetVerticalZones(zonesCount, Width, Height, currentOrientation);
				case SymbolOrientation.Horizontal:
					return GetHorizontalZones(zonesCount, Width, Height, currentOrientation);
			}
			// Only Horizontal or Vertical reach this point. Any other value gives null, and the
			// caller's foreach would then throw.
			return null;
		}

		/// <summary>
		/// The GetVerticalZones method allows calculate bounds for sub zones.
		/// </summary>
		/// <param name="zonesCount">Is number of zones.</param>
		/// <param name="globalWidth">Is width of the parent zone.</param>
		/// <param name="globalHeight">Is height of parent zone.</param>
		/// <param name="orientation">Is scan orientation.</param>
		/// <returns>Returns several BarcodeZone objects.</returns>
		private BarcodeZone[] GetVerticalZones(int zonesCount, int globalWidth, int globalHeight, SymbolOrientation orientation)
		{
			var zones = new List<BarcodeZone>();
			for (int i = 0; i < zonesCount; i++)
			{
				// Integer division spreads the remainder, so the strips tile the extent with no
				// gaps. For example, width 10 in 3 strips gives columns 0–2, 3–5 and 6–9.
				PointInt topLeftPoint = new PointInt(i * globalWidth / zonesCount, 0);
				PointInt bottomRightPoint = new PointInt((i + 1) * globalWidth / zonesCount - 1, globalHeight - 1);
				//if zone size is 0 -> do not create the zone
				if (topLeftPoint.X < bottomRightPoint.X && topLeftPoint.Y < bottomRightPoint.Y)
					zones.Add(new BarcodeZone(topLeftPoint, bottomRightPoint, orientation, IsZoomed));
			}
			return CheckForIntersection(zones.ToArray());
		}

		/// <summary>
		/// The GetHorizontalZones method allows calculate bounds for sub zones.
		/// </summary>
		/// <param name="zonesCount">Is number of zones.</param>
		/// <param name="globalWidth">Is width of the parent zone.</param>
		/// <param name="globalHeight">Is height of parent zone.</param>
		/// <param name="orientation">Is scan orientation.</param>
		/// <returns>Returns several BarcodeZone objects.</returns>
		private BarcodeZone[] GetHorizontalZones(int zonesCount, int globalWidth, int globalHeight, SymbolOrientation orientation)
		{
			var zones = new List<BarcodeZone>();
			for (int i = 0; i < zonesCount; i++)
			{
				PointInt topLeftPoint = new PointInt(0, i * globalHeight / zonesCount);
				PointInt bottomRightPoint = new PointInt(globalWidth - 1, (i + 1) * globalHeight / zonesCount - 1);
				//if zone size is 0 -> do not create the zone
				if (topLeftPoint.X < bottomRightPoint.X && topLeftPoint.Y < bottomRightPoint.Y)
					zones.Add(new BarcodeZone(topLeftPoint, bottomRightPoint, orientation, IsZoomed));
			}
			return CheckForIntersection(zones.ToArray());
		}

		/// <summary>
		/// The CheckForIntersection method prevents image scan intersection
		/// </summary>
		/// <param name="queryZones"></param>
		/// <returns>Returns the corrected size BarcodeZone objects.</returns>
		private BarcodeZone[] CheckForIntersection(BarcodeZone[] queryZones)
		{
			List<BarcodeZone> zonesDifference = new List<BarcodeZone>(queryZones);
			// If any zone is at double scale, every saved zone is scaled up to match before
			// differences are taken. This conversion is one-way, and a zone is never scaled back
			// down.
			if (ExistZoomedZone(zonesDifference) || ExistZoomedZone(BarcodeReader.Zones))
			{
				//if image not zoomed - magnify
				for (int i = 0; i < BarcodeReader.Zones.Count;i++ )
				{
					if (!BarcodeReader.Zones[i].IsImageZoomed)
					{
						BarcodeReader.Zones[i].LeftBottomPoint.X *= 2;
						BarcodeReader.Zones[i].LeftBottomPoint.Y *= 2;
						BarcodeReader.Zones[i].RightBottomPoint.X *= 2;
						BarcodeReader.Zones[i].RightBottomPoint.Y *= 2;
						BarcodeReader.Zones[i].LeftTopPoint.X *= 2;
						BarcodeReader.Zones[i].LeftTopPoint.Y *= 2;
						BarcodeReader.Zones[i].RightTopPoint.X *= 2;
						BarcodeReader.Zones[i].RightTopPoint.Y *= 2;
						BarcodeReader.Zones[i].IsImageZoomed = true;
					}
				}
			}
			foreach (BarcodeZone savedZone in BarcodeReader.Zones)
			{
				// Each saved zone is cut out in turn. Pieces too small or wrongly shaped are
				// dropped after every cut.
				zonesDifference = ApplyDiffereceOfZonesList(zonesDifference, savedZone);
			}
			return zonesDifference.ToArray();
		}

		/// <summary>
		/// The ExistZoomedZone method defines whether any of the zones is zoomed
		/// </summary>
		/// <param name="zones"></param>
		/// <returns></returns>
		private static bool ExistZoomedZone(List<BarcodeZone> zones)
		{
			foreach (BarcodeZone savedZone in zones)
			{
				if (savedZone.IsImageZoomed)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The ApplyDiffereceOfZonesList method allows remove intersection zone
		/// </summary>
		/// <param name="zonesList"></param>
		/// <param name="zoneForDifference"></param>
		/// <returns></returns>
		private List<BarcodeZone> ApplyDiffereceOfZonesList(List<BarcodeZone> zonesList, BarcodeZone zoneForDifference)
		{
			List<BarcodeZone> ret = new List<BarcodeZone>();
			foreach (BarcodeZone currentZone in zonesList)
			{
				BarcodeZone[] zones = currentZone.DifferenceOf(zoneForDifference);
				foreach (var zone in zones)
				{
					if (IsZoneGoodForSymbol(zone))
					{
						ret.Add(zone);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// The IsZoneGoodForSymbol method define correct sub zone for splitting image
		/// </summary>
		/// <param name="zone"></param>
		/// <returns></returns>
		private bool IsZoneGoodForSymbol(BarcodeZone zone)
		{
			int width = zone.GetWidth();
			int height = zone.GetHeight();

			//check by wrong orientation
			bool isGood = zone.ScanOrientation == SymbolOrientation.Horizontal ? width > height : height > width;
			if (!isGood)
				return false;

			// The scan length must exceed MinZoneSize, and the cross extent must exceed half of
			// it. For example, with MinZoneSize 16, a horizontal zone needs width over 16 and
			// height over 8.
			isGood = zone.ScanOrientation == SymbolOrientation.Horizontal
							 ? width > MinZoneSize && height > MinZoneSize / 2
							 : height > MinZoneSize && width > MinZoneSize / 2;
			return isGood;
		}

		#endregion //finding

		#endregion
	}
}
