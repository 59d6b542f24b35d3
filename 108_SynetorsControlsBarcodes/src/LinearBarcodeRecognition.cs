using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;


namespace Synetors.Controls.Barcodes
{
	

	#region LinearBarcodeZoneLocator
	/// <summary>
	/// LinearBarcodeRecognition class
	/// </summary>
	internal class LinearBarcodeRecognition : BarcodeRecognition
	{
		
		public LinearBarcodeRecognition(bool isZoomed)
			: base(isZoomed) { }

		/// <summary>
		/// The FindBarcode method allows find barcode symbol in the zone of the image
		/// </summary>
		/// <param name="zone"></param>
		/// <returns></returns>
		protected override bool FindBarcode(BarcodeZone zone)
		{
			List<PointInt> queryPoints = new List<PointInt>();
			// Only one scan line, through the middle of the zone, is decoded for each zone.
			byte[] queryPixels = zone.GetMiddleRow(Luminances, ref queryPoints);
			return Decode(queryPixels, zone);
		}

		/// <summary>
		/// The Decode method decodes current image using LinearBarcodeChain methods
		/// </summary>
		/// <param name="pixels"></param>
		/// <param name="zone"></param>
		/// <returns></returns>
		internal virtual bool Decode(byte[] pixels, BarcodeZone zone)
		{
			LinearBarcodeDecoderService decodeService = new LinearBarcodeDecoderService(SymbologyTypes,
				MaxNumberOfSymbolsToRead, IsZoomed);
			var data = decodeService.Decode(pixels);

			foreach (var dataItem in data)
			{
				if (!string.IsNullOrEmpty(dataItem.Data))
				{
					ScanDataValue.Add(dataItem.Data);
					ScanDataSymbology.Add(dataItem.Symbology);
					ExtractBarcodeZone(dataItem.StartIndex, dataItem.LastIndex, zone, dataItem.IsReversed, dataItem.Thresh);
				}

				// An equality check, so with a limit of -1 this never breaks. Every item is
				// processed.
				if (NumberOfReadSymbols == MaxNumberOfSymbolsToRead)
					break;
			}
			// Always false. Stopping depends only on the read count that callers check.
			return false;
		}

		/// <summary>
		/// The ExtractBarcodeZone method allows Extract/Identify barcode zone on the current image (on the start of first symbol and on the end of last symbol)
		/// </summary>
		/// <param name="symbolStartPixelIndexes"></param>
		/// <param name="symbolLastPixelIndexes"></param>
		/// <param name="zone"></param>
		/// 
		/// <param name="isPatternReversed">Defines is pixels array was reversed or not.</param>
		/// <param name="thresh"></param>
		private void ExtractBarcodeZone(int symbolStartPixelIndexes, int symbolLastPixelIndexes, BarcodeZone zone,
			bool isPatternReversed, byte thresh)
		{
			switch (zone.ScanOrientation)
			{
				case SymbolOrientation.Horizontal:
					ExtractHorizontalZone(symbolStartPixelIndexes, symbolLastPixelIndexes, zone, isPatternReversed, thresh);
					break;
				case SymbolOrientation.Vertical:
					ExtractVerticalZone(symbolStartPixelIndexes, symbolLastPixelIndexes, zone, isPatternReversed, thresh);
					break;
			}
		}

		/// <summary>
		/// The ExtractHorizontalZone method allows extract zone on horizontal line of barcode symbol
		/// </summary>
		/// <param name="symbolStartPixelIndex"></param>
		/// <param name="symbolLastPixelIndex"></param>
		/// <param name="zone"></param>
		/// <param name="isPatternReversed"></param>
		/// <param name="thresh"></param>
		private void ExtractHorizontalZone(int symbolStartPixelIndex, int symbolLastPixelIndex, BarcodeZone zone,
			bool isPatternReversed, byte thresh)
		{
			int yStartIndex = zone.LeftTopPoint.Y + zone.GetHeight() / 2;
			int barcodeWidth = zone.GetWidth();
			int middleStart = yStartIndex;
			// The decoder may have read the line backwards. Reversed indexes are then mirrored
			// from the zone width back into image columns.
			int zoneStartX = !isPatternReversed ?
				zone.LeftTopPoint.X + symbolStartPixelIndex :
				zone.LeftTopPoint.X + ((barcodeWidth - symbolLastPixelIndex));
			PointInt firstPointStartTop = FindTopPoint(zoneStartX, middleStart, 0, true, thresh);
			// The vertical edge of the first bar is traced up and down from the middle row. It
			// gives the top and bottom corners on the start side.
			PointInt firstPointEndBottom = FindBottomPoint(zoneStartX, middleStart, Luminances.Length, true, thresh);

			int zoneEndX = !isPatternReversed ?
				zone.LeftTopPoint.X + symbolLastPixelIndex - 1 :
				zone.LeftTopPoint.X + (barcodeWidth - symbolStartPixelIndex) - 1;
			
			// isStart false traces the right edge of the last bar, where black has white on its
			// right.
			PointInt secondPointStartTop = FindTopPoint(zoneEndX, middleStart, 0, false, thresh);
			PointInt secondPointEndBottom = FindBottomPoint(zoneEndX, middleStart, Luminances.Length, false, thresh);

			DrawZoneLine(firstPointStartTop, secondPointStartTop);
			DrawZoneLine(firstPointEndBottom, secondPointEndBottom);

			//create zone
			BarcodeZone newZone = new BarcodeZone(
				new PointInt(Math.Min(firstPointStartTop.X, firstPointEndBottom.X), Math.Min(firstPointStartTop.Y, secondPointStartTop.Y)),
				new PointInt(Math.Max(secondPointStartTop.X, secondPointEndBottom.X), Math.Max(firstPointEndBottom.Y, secondPointEndBottom.Y)),
				zone.ScanOrientation, IsZoomed);
			//add the zone to the List
			BarcodeReader.Zones.Add(newZone);
		}

		/// <summary>
		/// The ExtractVerticalZone method allows extract zone on vertical line of barcode symbol
		/// </summary>
		/// <param name="symbolStartPixelIndex"></param>
		/// <param name="symbolLastPixelIndex"></param>
		/// <param name="zone"></param>
		/// <param name="isPatternReversed"></param>
		/// <param name="thresh"></param>
		private void ExtractVerticalZone(int symbolStartPixelIndex, int symbolLastPixelIndex, BarcodeZone zone,
			bool isPatternReversed, byte thresh)
		{
			// This mirrors the horizontal case with axes swapped. The middle column is used, and
			// the bars are traced left and right.
			int tempStep = zone.GetWidth() / 2;
			int xStartIndex = zone.LeftTopPoint.X + tempStep;
			int barcodeHeight = zone.GetHeight();

			int middleStart = xStartIndex;
			int zoneStartY = !isPatternReversed ?
				zone.LeftTopPoint.Y + symbolStartPixelIndex :
				zone.LeftTopPoint.Y + ((barcodeHeight - symbolLastPixelIndex));
			PointInt firstPointStartLeft = FindLeftPoint(middleStart, zoneStartY, 0, true, thresh);
			PointInt firstPointEndRight = FindRightPoint(middleStart, zoneStartY, Luminances[0].Length, true, thresh);

			int zoneEndY = !isPatternReversed ?
				zone.LeftTopPoint.Y + symbolLastPixelIndex - 1 :
				zone.LeftTopPoint.Y + (barcodeHeight - symbolStartPixelIndex) - 1;
			PointInt secondPointStartLeft = FindLeftPoint(middleStart, zoneEndY, 0, false, thresh);
			PointInt secondPointEndRight = FindRightPoint(middleStart, zoneEndY, Luminances[0].Length, false, thresh);

			//highlight(mark) zone
			DrawZoneLine(firstPointStartLeft, secondPointStartLeft);
			DrawZoneLine(firstPointEndRight, secondPointEndRight);

			//create zone
			BarcodeZone newZone = new BarcodeZone(
				new PointInt(Math.Min(firstPointStartLeft.X, secondPointStartLeft.X), Math.Min(firstPointStartLeft.Y, firstPointEndRight.Y)),
				new PointInt(Math.Max(firstPointEndRight.X, secondPointEndRight.X), Math.Max(secondPointStartLeft.Y, secondPointEndRight.Y)),
				zone.ScanOrientation, IsZoomed);
			//add the zone to the List
			BarcodeReader.Zones.Add(newZone);
		}

		/// <summary>
		/// The FindBottomPoint method allows find the nearest bottom point of current pattern
		/// </summary>
		/// <param name="xStartIndex"></param>
		/// <param name="yStartIndex"></param>
		/// <param name="endY"></param>
		/// <param name="isStart"></param>
		/// <param name="thresh"></param>
		/// <returns></returns>
		private PointInt FindBottomPoint(int xStartIndex, int yStartIndex, int endY, bool isStart, byte thresh)
		{
			// Here "row" holds an x index and "col" holds a y index, and the returned PointInt is
			// (x, y). The trace steps down one line at a time. It accepts the first of x, x±1, x±2
			// where the pixel is black and its outer neighbour is white. It stops on the first
			// line where none qualifies.
			bool isPrevSearchFailure = false;
			int row = xStartIndex;
			int col = yStartIndex;
			// The trace stops one line above the last, since col is incremented before it is read.
			if (endY == Height)
				--endY;
			while (col < endY)
			{
				int[] rows = new[] { row, row - 1, row + 1, row - 2, row + 2 };
				++col;
				foreach (int currentRow in rows)
				{
					if (currentRow < 0 || currentRow >= Width)
					{
						isPrevSearchFailure = true;
					}
					else
					{
						// At the image border, a black pixel counts as an edge with no neighbour
						// check. Otherwise the neighbour is on the left for isStart and on the
						// right for the other edge.
						if (col < Height && ((isStart ? currentRow == 0 : currentRow + 1 == Width) && IsBlack(Luminances[col][currentRow], thresh) || currentRow + 1 < Width && IsBlack(Luminances[col][currentRow], thresh) && IsWhite(Luminances[col][isStart ? (currentRow - 1) : (currentRow + 1)], thresh)))
						{
							row = currentRow;
							isPrevSearchFailure = false;
							SetImagePixel(col, row, Colors.Green);
							break;
						}
						isPrevSearchFailure = true;
					}
				}
				if (isPrevSearchFailure)
				{
					// The magenta point marks where the trace lost the edge. The position returned
					// is the last one reached.
					SetImagePixel(col, row, Colors.Magenta);
					break;
				}
			}
			return new PointInt(row, col);
		}

		/// <summary>
		/// The FindTopPoint method allows find the nearest top point of current pattern
		/// </summary>
		/// <param name="xStartIndex"></param>
		/// <param name="yStartIndex"></param>
		/// <param name="endY"></param>
		/// <param name="isStart"></param>
		/// <param name="thresh"></param>
		/// <returns></returns>
		private PointInt FindTopPoint(int xStartIndex, int yStartIndex, int endY, bool isStart, byte thresh)
		{
			bool isPrevSearchFailure = false;
			int row = xStartIndex;
			int col = yStartIndex;
			// col != 0 stops at the top row before it is decremented, which keeps the index from
			// going below 0.
			while (col >= endY && col != 0)
			{
				int[] rows = new[] { row, row - 1, row + 1, row - 2, row + 2 };
				--col;
				foreach (int currentRow in rows)
				{
					if (currentRow < 0 || currentRow >= Width)
					{
						isPrevSearchFailure = true;
					}
					else
					{
						if (col < Height && ((isStart ? currentRow == 0 : currentRow + 1 == Width) && IsBlack(Luminances[col][currentRow], thresh) || currentRow + 1 < Width && IsBlack(Luminances[col][currentRow], thresh) && IsWhite(Luminances[col][isStart ? (currentRow - 1) : (currentRow + 1)], thresh)))
						{
							row = currentRow;
							isPrevSearchFailure = false;
							SetImagePixel(col, row, Colors.Green);
							break;
						}
						isPrevSearchFailure = true;
					}
				}
				if (isPrevSearchFailure)
				{
					SetImagePixel(col, row, Colors.Magenta);
					break;
				}
			}
			return new PointInt(row, col);
		}

		/// <summary>
		/// The FindLeftPoint method allows find the nearest left point of current pattern
		/// </summary>
		/// <param name="xStartIndex"></param>
		/// <param name="yStartIndex"></param>
		/// <param name="endX"></param>
		/// <param name="isStart"></param>
		/// <param name="thresh"></param>
		/// <returns></returns>
		private PointInt FindLeftPoint(int xStartIndex, int yStartIndex, int endX, bool isStart, byte thresh)
		{
			bool isPrevSearchFailure = false;
			int row = xStartIndex;
			int col = yStartIndex;
			// row != 0 stops at the left column, which keeps the x index from going below 0.
			while (row >= endX && row != 0)
			{
				int[] cols = new[] { col, col - 1, col + 1, col - 2, col + 2 };
				--row;
				foreach (int currentCol in cols)
				{
					if (currentCol < 0 || currentCol >= Height)
					{
						isPrevSearchFailure = true;
					}
					else
					{
						if (row < Width && ((isStart ? currentCol == 0 : currentCol + 1 == Height) && IsBlack(Luminances[currentCol][row], thresh) || currentCol + 1 < Height && IsBlack(Luminances[currentCol][row], thresh) && IsWhite(Luminances[isStart ? (currentCol - 1) : (currentCol + 1)][row], thresh)))
						{
							col = currentCol;
							isPrevSearchFailure = false;
							SetImagePixel(col, row, Colors.Green);
							break;
						}
						isPrevSearchFailure = true;
					}
				}
				if (isPrevSearchFailure)
				{
					SetImagePixel(col, row, Colors.Magenta);
					break;
				}
			}
			return new PointInt(row, col);
		}

		/// <summary>
		/// The FindRightPoint method allows find the nearest right point of current pattern
		/// </summary>
		/// <param name="xStartIndex"></param>
		/// <param name="yStartIndex"></param>
		/// <param name="endX"></param>
		/// <param name="isStart"></param>
		/// <param name="thresh"></param>
		/// <returns></returns>
		private PointInt FindRightPoint(int xStartIndex, int yStartIndex, int endX, bool isStart, byte thresh)
		{
			bool isPrevSearchFailure = false;
			int row = xStartIndex;
			int col = yStartIndex;
			// The trace stops one column before the last, since row is incremented before it is
			// read.
			if (endX == Width)
				--endX;

			while (row < endX)
			{
				int[] cols = new[] { col, col - 1, col + 1, col - 2, col + 2 };
				++row;
				foreach (int currentCol in cols)
				{
					if (currentCol < 0 || currentCol >= Height)
					{
						isPrevSearchFailure = true;
					}
					else
					{
						if (row < Width && ((isStart ? currentCol == 0 : currentCol + 1 == Height) && IsBlack(Luminances[currentCol][row], thresh) || currentCol + 1 < Height && IsBlack(Luminances[currentCol][row], thresh) && IsWhite(Luminances[isStart ? (currentCol - 1) : (currentCol + 1)][row], thresh)))
						{
							col = currentCol;
							isPrevSearchFailure = false;
							SetImagePixel(col, row, Colors.Green);
							break;
						}
						isPrevSearchFailure = true;
					}
				}
				if (isPrevSearchFailure)
				{
					SetImagePixel(col, row, Colors.Magenta);
					break;
				}
			}
			return new PointInt(row, col);
		}

		/// <summary>
		/// The IsWhite method defines whether pixel is white or black
		/// </summary>
		/// <param name="pixel"></param>
		/// <param name="thresh"></param>
		/// <returns></returns>
		private static bool IsWhite(byte pixel, byte thresh)
		{
			// A pixel equal to thresh counts as black.
			return pixel > thresh;
		}

		/// <summary>
		/// The IsBlack method defines whether pixel is white or black
		/// </summary>
		/// <param name="pixel"></param>
		/// <param name="thresh"></param>
		/// <returns></returns>
		private static bool IsBlack(byte pixel, byte thresh)
		{
			return !IsWhite(pixel, thresh);
		}
	}
	#endregion //LinearBarcodeZoneLocator
}
