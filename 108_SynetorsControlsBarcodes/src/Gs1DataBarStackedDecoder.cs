using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// This class contains <c>GS1 DataBar Stacked</c> decoder specific implementations.<br/>
    /// The barcode symbology is based on specification by GS1 <em>GS1 DataBar barcode symbol printing and scanning guidelines for retail/consumer applications</em>
    /// </summary>
    /// <remarks>
    /// <p class="body">All parameters used in the initialization process of this specific barcode symbology class are also described in this specification.</p>
    /// </remarks>
    internal class Gs1DataBarStackedDecoder : ComplexLinearBarcodeDecoder
    {
        #region Consts
        /// <summary>
        /// The total module count of the stacked symbol excluding the quite zone.
        /// </summary>
        private const int Gs1StackedModulesWidth = 50;
        #endregion //Consts

        #region OverridenMethods

        /// <summary>
        /// This is the function that actually performs the decoding for the <c>GS1DataBarStacked</c> barcode symbology.
        /// </summary>
        public override List<string> Decode(byte[][] pixels)
        {
            ClearProperties();
            List<string> results = new List<string>();

            // Use threshold function to binarize the image based on custom parameters.
            byte[][] thresholdImage = ApplyMatrixThresholdFunction(pixels);

            // Without a zone there is no middle row to scan.
            if (thresholdImage == null || this.Zone == null)
                return results;

            byte[] middleRow = this.Zone.GetMiddleRow(thresholdImage, ref this.DebugPoints);
            Gs1DataBarDecoder gs1Decoder = new Gs1DataBarDecoder();

            int currentIndex = 0;

            // Decode the middle line until its end is reached.
            while (currentIndex >= 0 &&
                   currentIndex < middleRow.Length - 25)
            {
                // FindPair moves currentIndex itself. The loop relies on it moving forward or
                // going negative. The flag is false here and true for the reversed bottom row.
                Segment matchedSegment = gs1Decoder.FindPair(middleRow, ref currentIndex, false);

                if (matchedSegment != null)
                {
                    int bottomRowIndex = -1;
                    // The zone's middle line in image coordinates: Y for horizontal scans, X for
                    // vertical.
                    int topRowIndex = this.Zone.ScanOrientation == SymbolOrientation.Horizontal 
                                      ? this.Zone.LeftTopPoint.Y + (this.Zone.GetHeight() / 2)
                                      : this.Zone.LeftTopPoint.X + (this.Zone.GetWidth() / 2);

                    // Compute the image coordinations of the first and the last pixel
                    // in the symbol region of the image.
                    int[] symbolStartEnd;
                    symbolStartEnd = gs1Decoder.CalculateSymbolStartEnd(middleRow, matchedSegment.FirstIndex, matchedSegment.LastIndex, 0xff, 255, Gs1StackedModulesWidth);

                    // Guards more than two modules wide, or less than half a module, reject the
                    // pair.
                    if (symbolStartEnd != null &&
                        AreGuardWidthsValid(matchedSegment.FirstIndex, matchedSegment.LastIndex, symbolStartEnd[0], symbolStartEnd[1]))
                    {
                        // Converts start/end to image columns before they are used to index the
                        // full image.
                        this.CorrectTopRowStartEnd(symbolStartEnd, thresholdImage, true);

                        // bottomRowIndex starts at -1, which makes GetBottomRowBytes take its
                        // first candidate row. The row comes back reversed.
                        byte[] bottomRowBytes = BarcodeDecoder.ReverseByteArray(this.GetBottomRowBytes(thresholdImage, symbolStartEnd, topRowIndex, ref bottomRowIndex));

                        while (bottomRowBytes != null)
                        {
                            int bottomRowCurrentIndex = 0;
                            bool foundMatchingSegment = false; 

                            // Stops 50 elements before the end, since no full symbol fits in the
                            // rest.
                            while (bottomRowCurrentIndex >= 0 &&
                                   bottomRowCurrentIndex < bottomRowBytes.Length - Gs1StackedModulesWidth)
                            {
                                Segment matchedSegment1 = gs1Decoder.FindPair(bottomRowBytes, ref bottomRowCurrentIndex, true);

                                // A bottom pair counts only if its checksum agrees with the top
                                // pair.
                                if (matchedSegment1 != null &&
                                    gs1Decoder.CheckChecksum(matchedSegment, matchedSegment1))
                                {
                                    // Reverse start and end locations because the bytes were reversed in the bottom row so that we can decode left-to-right   
                                    int startIndex = bottomRowBytes.Length - matchedSegment1.LastIndex - 1;
                                    // For example, length 100 with a segment at 10..40 maps to
                                    // 59..89.
                                    int endIndex = bottomRowBytes.Length - 1 - matchedSegment1.FirstIndex;

                                    // Compute the image coordinations of the first and the last pixel
                                    // in the symbol region of the image.
                                    int[] bottomSymbolStartEnd;
                                    // The indices refer to the original order, so the row is
                                    // reversed back before the bounds search.
                                    bottomSymbolStartEnd = gs1Decoder.CalculateSymbolStartEnd(BarcodeDecoder.ReverseByteArray(bottomRowBytes), startIndex, endIndex, 0, 0, Gs1StackedModulesWidth);

                                    // Only a symbol whose four corners are all found is reported.
                                    // The break keeps one result per top pair.
                                    if (bottomSymbolStartEnd != null &&
                                        this.ExtractSymbolZone(thresholdImage, symbolStartEnd, bottomSymbolStartEnd, topRowIndex, bottomRowIndex))
                                    {
                                        string value = gs1Decoder.ConstructResult(matchedSegment, matchedSegment1);
                                        results.Add(value);
                                        foundMatchingSegment = true;
                                        break;
                                    }
                                }
                            }

                            if (foundMatchingSegment)
                                break;
                            
                            bottomRowBytes = BarcodeDecoder.ReverseByteArray(this.GetBottomRowBytes(thresholdImage, symbolStartEnd, topRowIndex, ref bottomRowIndex));
                        }
                    }
                }
            }

            return results;
        }
        #endregion //OverridenMethods

        #region Private Functions

        /// <summary>
        /// Shifts a zone-relative position into image coordinates. If the zone spans the whole
        /// image along the scan direction, positions already match and are left unchanged.
        /// </summary>
        private int CorrectIndex(int topRowIndex, byte[][] vals, bool isColIndex)
        {
            int height = vals.Length;
            int width = vals[0].Length;

            if (!this.IsZoneSizeAsImageSize(width, height))
            {
                if (isColIndex)
                {
                    topRowIndex += this.Zone.ScanOrientation == SymbolOrientation.Horizontal
                                   ? this.Zone.LeftTopPoint.X
                                   : this.Zone.LeftTopPoint.Y;
                }
                else
                {
                    topRowIndex += this.Zone.ScanOrientation == SymbolOrientation.Horizontal
                                   ? this.Zone.LeftTopPoint.Y
                                   : this.Zone.LeftTopPoint.X;
                }
            }

            return topRowIndex;
        }

        private void CorrectTopRowStartEnd(int[] topRowStartEnd, byte[][] vals, bool isRowIndex)
        {
            topRowStartEnd[0] = this.CorrectIndex(topRowStartEnd[0], vals, isRowIndex);
            topRowStartEnd[1] = this.CorrectIndex(topRowStartEnd[1], vals, isRowIndex);
        }

        /// <summary>
        /// The data pattern between the guards spans 46 modules. Each guard must be wider than half
        /// a module and narrower than two. For example, a 460 px pattern gives 10 px modules and a
        /// range of 5..20 px.
        /// </summary>
        private static bool AreGuardWidthsValid(int dataPatternStart, int dataPatternEnd, int guardStart, int guardEnd)
        {
            double moduleWidth = (dataPatternEnd - dataPatternStart) / 46d;

            int leftGuardWidth = dataPatternStart - guardStart;
            int rightGuardWidth = guardEnd - dataPatternEnd;

            return (leftGuardWidth > moduleWidth / 2.0) && (leftGuardWidth < 2.0 * moduleWidth) &&
                   (rightGuardWidth > moduleWidth / 2.0) && (rightGuardWidth < 2.0 * moduleWidth);
        }

        private byte[] GetBottomRowBytes(byte[][] vals, int[] topRowStartEnd, int topRowIndex, ref int bottomRowImageIndex)
        {
            int topRowImageIndex = bottomRowImageIndex;
            int height = vals.Length;
            int width = vals[0].Length;
            // Assumes the top-row span covers 48 modules.
            double moduleSize = (topRowStartEnd[1] - topRowStartEnd[0]) / 48d;

            int topRowPixelStart = topRowStartEnd[0];
            PointInt topPixelLocation = ComplexLinearBarcodeDecoder.FindTopPoint(topRowPixelStart, topRowIndex, 0, true, vals, moduleSize);
            PointInt bottomPixelLocation = ComplexLinearBarcodeDecoder.FindBottomPoint(topRowPixelStart, topRowIndex, height, true, vals, moduleSize);

            if (bottomPixelLocation == null || topPixelLocation == null)
                return null;

            // The bottom row is taken four modules below the top row's lower edge, rounded. For
            // example, module 2.6 gives 10.4 + 0.5, which truncates to 10 px.
            bottomRowImageIndex = this.Zone.ScanOrientation == SymbolOrientation.Horizontal
                              ? bottomPixelLocation.Y + (int)(4 * moduleSize + 0.5)
                              : bottomPixelLocation.X + (int)(4 * moduleSize + 0.5);

            if (bottomRowImageIndex >= (this.Zone.ScanOrientation == SymbolOrientation.Horizontal ? height : width))
                return null;

            int leftGuardBegin = topRowPixelStart;

            // Find left-most guard location
            while (leftGuardBegin > 0 && (this.Zone.ScanOrientation == SymbolOrientation.Horizontal ? vals[bottomRowImageIndex][leftGuardBegin] : vals[leftGuardBegin][bottomRowImageIndex]) == 255)
            {
                if (topRowPixelStart - leftGuardBegin > 2.0 * moduleSize)
                    return null;

                leftGuardBegin--;
            }

            while (leftGuardBegin > 0 && (this.Zone.ScanOrientation == SymbolOrientation.Horizontal ? vals[bottomRowImageIndex][leftGuardBegin] : vals[leftGuardBegin][bottomRowImageIndex]) == 0)
            {
                if (topRowPixelStart - leftGuardBegin > 4.0 * moduleSize)
                    return null;

                leftGuardBegin--;
            }

            // Steps back onto the first dark pixel.
            leftGuardBegin++;

            PointInt topPixelLocation2 = ComplexLinearBarcodeDecoder.FindTopPoint(leftGuardBegin, bottomRowImageIndex, 0, true, vals, moduleSize);

            if (topPixelLocation2 == null)
                return null;

            // A bottom-row start that lies above the top row's lower edge belongs to the top row.
            if (this.Zone.ScanOrientation == SymbolOrientation.Horizontal
                   ? topPixelLocation2.Y < bottomPixelLocation.Y
                   : topPixelLocation2.X < bottomPixelLocation.X)
            {
                return null;
            }

            PointInt bottomPixelLocation2 = ComplexLinearBarcodeDecoder.FindBottomPoint(leftGuardBegin, bottomRowImageIndex, height, true, vals, moduleSize);

            if (bottomPixelLocation2 == null)
                return null;

            // Heights of the top and bottom rows across the scan direction.
            double x1 = this.Zone.ScanOrientation == SymbolOrientation.Horizontal ? bottomPixelLocation.Y - topPixelLocation.Y : bottomPixelLocation.X - topPixelLocation.X;
            double x2 = this.Zone.ScanOrientation == SymbolOrientation.Horizontal ? bottomPixelLocation2.Y - topPixelLocation2.Y : bottomPixelLocation2.X - topPixelLocation2.X;

            byte[] pixels = this.GetRowPixels(bottomRowImageIndex, vals, height, width);

            if (Math.Abs(x1 - x2) <= 2.0 * moduleSize)
            {
                if (topRowImageIndex == -1)
                {
                    // On the first pass, hides the pixels of zones already found that cover this
                    // row.
                    return ExcludeExistingZonePixels(pixels, ref bottomRowImageIndex);
                }

                // This reduces to the previous row plus one.
                bottomRowImageIndex = bottomRowImageIndex + (topRowImageIndex - bottomRowImageIndex) + 1;

                if (bottomRowImageIndex > x2)
                {
                    return null;                  
                }

                pixels = this.GetRowPixels(bottomRowImageIndex, vals, height, width);
                return ExcludeExistingZonePixels(pixels, ref bottomRowImageIndex);
            }

            if (topRowImageIndex == -1)
            {
                return ExcludeExistingZonePixels(pixels, ref bottomRowImageIndex);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the values of all pixels with the specific <paramref name="bottomRowIndex"/>.
        /// </summary>
        private byte[] GetRowPixels(int bottomRowIndex, byte[][] vals, int height, int width)
        {
            // Rows inside the zone are read through the zone. Rows beyond it are read from the
            // image, and rows past the image edge give null.
            byte[] result;
            if ((this.Zone.ScanOrientation == SymbolOrientation.Horizontal && this.Zone.RightBottomPoint.Y >= bottomRowIndex) || (this.Zone.ScanOrientation == SymbolOrientation.Vertical && this.Zone.RightBottomPoint.X >= bottomRowIndex))
            {
                // extract barcode pixels from the source
                result = this.Zone.GetRowByIndex(vals, ref this.DebugPoints, bottomRowIndex);
            }
            else
            {
                result = this.Zone.ScanOrientation == SymbolOrientation.Horizontal
                         ? bottomRowIndex < height ? vals[bottomRowIndex] : null
                         : bottomRowIndex < width ? vals.Select(row => row[bottomRowIndex]).ToArray() : null;
            }

            return result;
        }

        /// <summary>
        /// Exclude the pixels that are already in a zone.
        /// </summary>
        private static byte[] ExcludeExistingZonePixels(byte[] pixels, ref int bottomRowImageIndex)
        {
            // Uses the shared zone list, so symbols found earlier are whited out and not matched
            // again.
            foreach (BarcodeZone zone in BarcodeReader.Zones)
            {
                if (IsIndexInZone(zone, bottomRowImageIndex))
                {
                    ClearAllPixelsFromZone(zone, pixels);
                }
            }

            return pixels;
        }

        private static void ClearAllPixelsFromZone(BarcodeZone zone, byte[] pixels)
        {
            int start = zone.ScanOrientation == SymbolOrientation.Horizontal
                        ? zone.LeftTopPoint.X
                        : zone.LeftTopPoint.Y;

            int end = zone.ScanOrientation == SymbolOrientation.Horizontal
                      ? zone.RightBottomPoint.X
                      : zone.RightBottomPoint.Y;

            // Sets the zone's span along the row to white (255).
            for (int i = start; i < end; i++)
            {
                pixels[i] = 255;
            }
        }

        private static bool IsIndexInZone(BarcodeZone zone, int bottomRowImageIndex)
        {
            switch (zone.ScanOrientation)
            {
                case SymbolOrientation.Horizontal:
                    // Both bounds are inclusive.
                    return zone.LeftTopPoint.Y <= bottomRowImageIndex && bottomRowImageIndex <= zone.RightBottomPoint.Y;
                case SymbolOrientation.Vertical:
                    return zone.LeftTopPoint.X <= bottomRowImageIndex && bottomRowImageIndex <= zone.RightBottomPoint.X;
            }

            // An orientation that is neither horizontal nor vertical never matches.
            return false;
        }

        private bool IsZoneSizeAsImageSize(int width, int height)
        {
            // Compares only the extent along the scan direction.
            switch (this.Zone.ScanOrientation)
            {
                case SymbolOrientation.Horizontal:
                    return this.Zone.GetWidth() == width;
                case SymbolOrientation.Vertical:
                    return this.Zone.GetHeight() == height;
            }

            return false;
        }

        private bool ExtractSymbolZone(byte[][] vals, int[] topRowStartEnd, int[] bottomRowStartEnd, int topRowIndex, int bottomRowIndex)
        {
            int height = vals.Length;
            int width = vals[0].Length;

            PointInt bottomLeftPoint = null;
            PointInt bottomRightPoint = null;
            PointInt topLeftPoint = null;
            PointInt topRightPoint = null;
            
            double moduleSize = (topRowStartEnd[1] - topRowStartEnd[0]) / 48d;

            if (this.Zone.ScanOrientation == SymbolOrientation.Horizontal)
            {
                bottomLeftPoint = ComplexLinearBarcodeDecoder.FindBottomPoint(bottomRowStartEnd[0], bottomRowIndex,
                                                                              height - 1, true, vals, moduleSize);

                bottomRightPoint = ComplexLinearBarcodeDecoder.FindBottomPoint(bottomRowStartEnd[1], bottomRowIndex,
                                                                               height - 1, false, vals, moduleSize);

                topLeftPoint = ComplexLinearBarcodeDecoder.FindTopPoint(topRowStartEnd[0], topRowIndex, 0, true,
                                                                        vals, moduleSize);

                topRightPoint = ComplexLinearBarcodeDecoder.FindTopPoint(topRowStartEnd[1], topRowIndex, 0, false, vals,
                                                                         moduleSize);

                // Widens the top row by one module on each side.
                if (topLeftPoint != null && topRightPoint != null)
                {
                    topLeftPoint.X -= (int)moduleSize;
                    topRightPoint.X += (int)moduleSize;
                }
            }
            else if (this.Zone.ScanOrientation == SymbolOrientation.Vertical)
            {
                topLeftPoint = ComplexLinearBarcodeDecoder.FindLeftPoint(bottomRowIndex, bottomRowStartEnd[0], 0, true,
                                                                        vals, moduleSize);

                bottomLeftPoint = ComplexLinearBarcodeDecoder.FindLeftPoint(bottomRowIndex, bottomRowStartEnd[1], 0,
                                                                              false, vals, moduleSize);

                topRightPoint = ComplexLinearBarcodeDecoder.FindRightPoint(topRowIndex, topRowStartEnd[0], width, true,
                                                                        vals, moduleSize);
                bottomRightPoint = ComplexLinearBarcodeDecoder.FindRightPoint(topRowIndex, topRowStartEnd[1], width,
                                                                               false, vals, moduleSize);

                if (topRightPoint != null && bottomRightPoint != null)
                {
                    topRightPoint.Y -= (int)moduleSize;
                    bottomRightPoint.Y += (int)moduleSize;
                }
            }

            if (bottomLeftPoint == null || topLeftPoint == null || bottomRightPoint == null || topRightPoint == null)
                return false;

            // All four corner lists gain an entry together or none do, so they stay aligned.
            this.LeftBottom.Add(bottomLeftPoint);
            this.RightBottom.Add(bottomRightPoint);
            this.LeftTop.Add(topLeftPoint);
            this.RightTop.Add(topRightPoint);

            return true;
        }
        #endregion //Private Functions
    }
}
