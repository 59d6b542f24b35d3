using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    internal class BarcodeDecoder
    {
        #region Consts

        internal const byte White = 0xFF;
        internal const byte Black = 0x00;

        internal const int NotFound = -1;
        /// <summary>
        /// Fixed-point shift: values shifted left by 8 are scaled by 256 so integer ratios keep
        /// some fraction.
        /// </summary>
        internal const int IntShift = 8;

        private const int LuminanceBits = 5;
        private const int LuminanceShift = 3;
        /// <summary>
        /// 32 histogram buckets; luminances are shifted right by 3 to fit, so 256 levels become 32.
        /// </summary>
        private const int LuminanceHistogram = 1 << LuminanceBits;

        #endregion Consts

        #region Fields

        internal List<string> Data;
        internal byte CurrentThresh;
        internal byte MinPixelValue;
        internal byte MaxPixelValue;
        internal int StartCharPixelsCount;
        internal double StartPatternThreshold;

        #endregion Fields

        protected BarcodeDecoder()
        {
            this.Data = new List<string>();
            this.CurrentThresh = 100;
        }

        /// <summary>
        /// Gets the modules sequence.
        /// </summary>
        /// <param name="charPixels"></param>
        /// <param name="threshold"></param>
        /// <param name="modulesLength"></param>
        /// <returns></returns>
        internal virtual int[] GetModulesSequence(int[] charPixels, double threshold, int modulesLength)
        {
            int[] seq = new int[charPixels.Length];
            for (int i = 0; i < charPixels.Length; i++)
            {
                seq[i] = GetBarModulesWidth(charPixels[i], threshold);
            }
            return seq;
        }

        internal virtual bool DoPatternsMatch(int[] charPixels, byte[] pattern)
        {
            return AreArraysEqual(charPixels, pattern);
        }

        /// <summary>
        /// Gets the left most pixel index that matches this symbology pattern.
        /// </summary>
        /// <param name="vals"></param>
        /// <param name="queryPos"></param>
        /// <param name="pattern"></param>
        /// <param name="firstModuleColor"></param>
        /// <returns>The start position of the pattern or -1.</returns>
        internal int FindPattern(byte[] vals, int queryPos, byte[] pattern, byte firstModuleColor)
        {
            // Searches for a run starting with firstModuleColor whose element widths match the
            // pattern, moving run by run on each miss.
            int curPos = queryPos;
            byte diffColor = firstModuleColor == Black ? White : Black;

            while (curPos < vals.Length)
            {
                // find fisrt bar header
                while (curPos < vals.Length && vals[curPos] != firstModuleColor)
                {
                    curPos++;
                }

                if (curPos == vals.Length)
                {
                    break;
                }

                int pixelLength = GetCharacterPixelsNumber(vals, curPos, pattern, firstModuleColor);
                if (pixelLength != NotFound)
                {
                    this.StartCharPixelsCount = pixelLength;
                    break;
                }

                // Moves to the next run of the opposite color, so the next try starts at a fresh
                // bar edge.
                while (curPos < vals.Length && vals[curPos] != diffColor)
                {
                    curPos++;
                }
            }

            // Returns NotFound when no match is found before the end; on success,
            // StartCharPixelsCount holds the character width.
            if (curPos >= vals.Length)
            {
                return NotFound;
            }

            return curPos;
        }

        /// <summary>
        /// Gets the integer number of character pixels.
        /// </summary>
        internal int GetCharacterPixelsNumber(byte[] vals, int startPos, byte[] pattern, byte firstModuleColor)
        {
            int count = pattern.Length;

            int[] charPixels = GetCharPixels(vals, startPos, count, firstModuleColor);

            if (charPixels == null)
            {
                return NotFound;
            }

            int total = charPixels.Sum();

            int totalModules = pattern.Aggregate(0,
                (current, b) => current + b);

            // Pixels per module; for example, 22 pixels over a pattern that totals 11 modules
            // gives 2.0, and 1.0 and 3.0 are tried after it.
            double threshold = (double)total / totalModules;

            // We check if there is bar or space of such width and that bars
            // sequence matches a char pattern. In cases when we have something
            // like a printer mistake or some noise in the image, we need to
            // adjust the threshold variable to find the right sequence.
            // We can try +/-1 module size and even smaller sequences (for 39 symbology for example).
            double[] thresholds = new double[] { threshold, threshold - 1, threshold + 1 };
            for (int t = 0; t < thresholds.Length; t++)
            {
                // A threshold of 1 or less makes the minus-one candidate zero or negative, so that
                // candidate is skipped.
                if (thresholds[t] <= 0)
                {
                    continue;
                }

                int[] charData = GetModulesSequence(charPixels, thresholds[t], totalModules);

                if (charData != null && DoPatternsMatch(charData, pattern))
                {
                    // The threshold that matched is kept for later characters; the return value is
                    // the pixel total, not the position.
                    this.StartPatternThreshold = thresholds[t];
                    return total;
                }
            }

            return NotFound;
        }

        /// <summary>
        /// Gets the pixels widths of the barcode character.
        /// </summary>
        internal static int[] GetCharPixels(byte[] pixels, int curPos, int elementsCount, byte firstModuleColor)
        {
            int pos = curPos;
            int count = 0;
            int[] result = new int[elementsCount];

            // The run must start exactly on firstModuleColor, otherwise the element widths are
            // measured out of phase.
            if (pixels.Length <= curPos || pixels[curPos] != firstModuleColor)
            {
                return null;
            }

            byte diffColor = firstModuleColor == Black ? White : Black;

            // collect char elements
            while (pos < pixels.Length && count < elementsCount)
            {
                while (pos < pixels.Length && pixels[pos] != diffColor)
                {
                    pos++;
                }

                // pos never goes past pixels.Length, so this test never succeeds; a run cut off by
                // the end of the row is still counted.
                if (pos > pixels.Length)
                {
                    return null;
                }

                // here pixelCounter = number of black/white pixels
                result[count] = pos - curPos;
                curPos = pos;
                diffColor = diffColor == Black ? White : Black;
                count++;
            }

            // Null when the row ends before all elements have been collected.
            return count == elementsCount ? result : null;
        }

        /// <summary>
        /// Gets the number of character modules in one bar or space.
        /// </summary>
        internal static byte GetBarModulesWidth(int barPixels, double narrowBarWidth)
        {
            // Module count is the bar width divided by the narrow width, rounded; for example, 7
            // pixels at 2.0 gives 3.5, which rounds to 4.
            double barWidth = barPixels / narrowBarWidth;

            // minimum width is 1
            if (barWidth < 0.5)
            {
                return (byte)0;
            }

            int width = (int)Math.Round(barWidth);

            // fix the width
            if (width == 5)
            {
                width = 4;
            }
            else if (width == 0)
            {
                width = 1;
            }

            return (byte)width;
        }

        /// <summary>
        /// Checks how this character pattern fits to the
        /// specified color sequence.
        /// </summary>
        /// <param name="charPixels">
        /// Pixel numbers of every bar + space
        /// within a character.<br/>
        /// E.g.:<br/>
        /// [1 1 3 1 1] // pixel numbers
        /// </param>
        /// <param name="pattern"> 
        /// Pixel numbers of every bar + space
        /// within a character.<br/>
        /// E.g.:<br/>
        /// [0 0 1 0 1; ...] => 12515 // eg - barcode char for '0'
        /// </param>
        /// <param name="moduleVariance">
        /// The limits of allowed variation in module size
        /// between first and last pixels in this character.
        ///  ( Value of 256 = no variation allowed. )
        /// </param>
        /// <returns>
        /// The total variation for this character. Returns Int32.MaxValue if the
        /// character differs too much or doesn't match.
        /// Note that the difference is multiplied by 256 and as such is
        /// typically at least a few thousand.
        /// </returns>
        internal static int GetPatternVariance(int[] charPixels, byte[] pattern, int moduleVariance)
        {
            int totalPixels = charPixels.Sum();

            int totalModules = pattern.Aggregate(0,
                (current, b) => current + b);

            // Pixels per module scaled by 256; for example, 24 pixels over 12 modules gives 512.
            int overallRatio = (totalPixels << IntShift) / totalModules;

            // moduleVariance is in 1/256 units, so 128 allows half a module of deviation per
            // element.
            int maximumVariance = (moduleVariance * overallRatio) >> IntShift;

            // We don't use adjacent bars as a middle reference because we have already
            // checked the total.  Total matters more, and we end up with a smaller delta
            // between bars this way.
            int totalVariance = 0;
            for (int index = 0; index < charPixels.Length; index++)
            {
                int scaledPixelCount = charPixels[index] << IntShift;
                // Multiplication by a scaled ratio can overflow int for very wide characters.
                int scaledModulesCount = pattern[index] * overallRatio;
                int absDiff =
                    scaledPixelCount > scaledModulesCount ?
                        scaledPixelCount - scaledModulesCount : scaledModulesCount - scaledPixelCount;
                if (absDiff > maximumVariance)
                {
                    return int.MaxValue; // We can't match this character
                }

                totalVariance += absDiff;
            }

            // The sum of scaled deviations divided by pixel count; lower values mean a closer
            // match.
            return totalVariance / totalPixels;
        }

        /// <summary>
        /// Determine how long this span of bars or spaces is.
        /// </summary>
        internal static int GetBarPixelsNumber(byte[] vals, int startPos)
        {
            // An out-of-range start gives 0; any valid start gives at least 1.
            if (startPos >= vals.Length || startPos < 0)
            {
                return 0;
            }

            byte firstColor = vals[startPos];

            int result = 1;
            for (int i = startPos + 1; i < vals.Length; i++)
            {
                if (vals[i] == firstColor)
                {
                    result++;
                    continue;
                }

                break;
            }

            return result;
        }

        /// <summary>
        /// Gets the presence of the quite zone start.
        /// </summary>
        /// <param name="pixels">Array of pixels of image.</param>
        /// <param name="queryPos">Position to start hasing quit zone.</param>
        /// <param name="xDimension">Bar pixes count in one modul.</param>
        /// <param name="modulesNumber">Count of modules in quite zone.</param>
        internal static bool HasRightQuietZone(byte[] pixels, int queryPos, double xDimension, int modulesNumber)
        {
            if (queryPos > pixels.Length)
            {
                return false;
            }

            // The scan stops one pixel before the end of the row, so a zone that runs off the edge
            // of the image still counts as quiet.
            for (int i = queryPos, k = (int)(queryPos + (xDimension * modulesNumber));
                (pixels.Length - 1 > i) && (i < k); i++)
            {
                if (pixels[i] != White)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the presence of the quite zone end.
        /// </summary>
        /// <param name="pixels">Array of pixels of image.</param>
        /// <param name="queryPos">Position to end hasing quit zone.</param>
        /// <param name="xDimension">Bar pixes count in one modul.</param>
        /// <param name="modulesNumber">Count of modules in quite zone.</param>
        internal static bool HasLeftQuietZone(byte[] pixels, int queryPos, double xDimension, int modulesNumber)
        {
            if (queryPos < 0)
            {
                return false;
            }

            // Index 0 is never checked, so a quiet zone that reaches the left edge passes.
            for (int i = queryPos - 1, k = (int)(queryPos - (xDimension * modulesNumber));
                (i > 0) && (i > k); i--)
            {
                if (pixels[i] != White)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Simple comparison of arrays.
        /// </summary>
        /// <param name="arr1">First array.</param>
        /// <param name="arr2">Second array.</param>
        /// <returns></returns>
        internal static bool AreArraysEqual(IEnumerable arr1, IEnumerable arr2)
        {
            // Elements are compared by the integer parsed from their text, so an int array and a
            // byte array with equal values compare as equal.
            IEnumerable<object> enumerable1 = arr1.OfType<object>();
            IEnumerable<object> enumerable2 = arr2.OfType<object>();
            if (enumerable1.Count().Equals(enumerable2.Count()))
            {
                IEnumerator<object> enumerator1 = enumerable1.GetEnumerator();
                IEnumerator<object> enumerator2 = enumerable2.GetEnumerator();
                try
                {
                    while (enumerator1.MoveNext() && enumerator2.MoveNext())
                    {
                        int value1 = int.Parse(enumerator1.Current.ToString());
                        int value2 = int.Parse(enumerator2.Current.ToString());
                        if (value1 != value2)
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears additional properties when a new recognition starts.
        /// </summary>
        internal virtual void ClearProperties()
        {
            this.CurrentThresh = 100;
        }

        internal byte[] ApplyThresholdFunctionByLuminanceThresh(byte[] luminances)
        {
            // Throws on an empty array; the neighbour reads further down also need at least two
            // luminances.
            this.MaxPixelValue = luminances.Max();

            // black-and-white image
            byte[] result = new byte[luminances.Length];

            // Make a histogram of pixels (by intensity). 
            // Two types of histograms are generated depending on the value intensity.
            int[] histogram = new int[LuminanceHistogram];
            for (int x = 0; x < luminances.Length; x++)
            {
                int pixelIntensity = luminances[x];
                // For dim images whose maximum is below 8, raw values index the histogram
                // directly; otherwise they are shifted into the 32 buckets.
                if (this.MaxPixelValue < (1 << LuminanceShift))
                {
                    histogram[pixelIntensity]++;
                }
                else
                {
                    histogram[pixelIntensity >> LuminanceShift]++;
                }
            }

            // Find a histogram threshold value and convert
            // bitmap pixel values to new 'black-and-white' values.
            int threshold = CalculateThresh(histogram);

            // A null result means the histogram has no two peaks far enough apart to separate bars
            // from spaces.
            if (threshold == NotFound)
            {
                return null;
            }

            this.CurrentThresh = (byte)threshold;

            int first = luminances[0];
            int second = luminances[1];

            for (int x = 1; x < luminances.Length - 1; x++)
            {
                int third = luminances[x + 1];
                // Sharpening: 4*centre minus both neighbours, halved, exaggerates edges before
                // thresholding.
                int luminance = (((second << 2) - first - third) >> 1);

                result[x] = luminance < this.CurrentThresh ? BarcodeDecoder.Black : BarcodeDecoder.White;
                first = second;
                second = third;
            }

            // The end pixels have no neighbours on both sides, so they are thresholded
            // unsharpened.
            result[0] = (luminances[0] < this.CurrentThresh) ? BarcodeDecoder.Black : BarcodeDecoder.White;
            result[luminances.Length - 1] =
                (luminances[luminances.Length - 1] < this.CurrentThresh) ? BarcodeDecoder.Black : BarcodeDecoder.White;

            return result;
        }

        /// <summary>
        /// Two-peak threshold: the tallest bucket, then the bucket that gives the largest count
        /// times squared distance from it, then the valley between them.
        /// </summary>
        private int CalculateThresh(int[] histogram)
        {
            int size = histogram.Length;
            int maxValue = 0;
            int maxIndex = 0;
            int peakHeight = 0;

            for (int i = 0; i < size; i++)
            {
                if (histogram[i] > maxValue)
                {
                    maxIndex = i;
                    maxValue = histogram[i];
                }
                // peakHeight ends up as the height of the tallest bucket, not the sum of all counts.
                if (histogram[i] > peakHeight)
                {
                    peakHeight = histogram[i];
                }
            }

            int first = 0;
            int maxSum = 0;
            for (int i = 0; i < size; i++)
            {
                int diff = i - maxIndex;
                int sum = histogram[i] * diff * diff;
                if (sum > maxSum)
                {
                    first = i;
                    maxSum = sum;
                }
            }

            int second = maxIndex;
            if (second < first)
            {
                second = first;
                first = maxIndex;
            }
            // The peaks must be more than size/16 buckets apart (2 of 32); closer peaks give no
            // usable contrast.
            if ((second - first) <= (size >> 4))
            {
                return NotFound;
            }

            this.MinPixelValue = this.MaxPixelValue < (1 << LuminanceShift) ? (byte)first : (byte)(first << LuminanceShift);

            int thresholdPoint = second - 1;
            int divSum = -1;
            for (int i = second - 1; i > first; i--)
            {
                int diff = i - first;
                // The weights favour valley points far from the lower peak and with low counts.
                int sum = diff * diff * (second - i) * (peakHeight - histogram[i]);
                if (sum > divSum)
                {
                    thresholdPoint = i;
                    divSum = sum;
                }
            }

            // we need to convert values
            return this.MaxPixelValue < (1 << LuminanceShift)
                ? thresholdPoint
                : thresholdPoint << LuminanceShift;
        }

        internal byte[][] ApplyMatrixThresholdFunction(byte[][] pixels)
        {
            if (pixels == null || pixels.Length == 0)
            {
                return pixels;
            }

            int[] minMax = GetMinMax(pixels);
            // The midpoint between the global minimum and maximum; for example, 20 and 220 give
            // 120.
            this.CurrentThresh = (byte)(minMax[0] + (minMax[1] - minMax[0]) / 2);

            byte[][] result = new byte[pixels.Length][];
            for (int y = 0; y < result.Length; y++)
            {
                // Every row takes the width of row 0, so ragged input is not supported.
                result[y] = new byte[pixels[0].Length];
                for (int x = 0; x < result[0].Length; x++)
                {
                    result[y][x] = pixels[y][x] > this.CurrentThresh ? White : Black;
                }
            }

            return result;
        }

        internal static string GetByteSequenceString(byte[] input)
        {
            StringBuilder builder = new StringBuilder(input.Length);

            foreach (byte b in input)
            {
                builder.Append(b);
            }

            return builder.ToString();
        }

        internal static byte[] ReverseByteArray(byte[] pattern)
        {
            if (pattern == null)
            {
                return null;
            }

            byte[] reversedPattern = new byte[pattern.Length];
            for (int i = 0; i < pattern.Length; i++)
            {
                reversedPattern[pattern.Length - 1 - i] = pattern[i];
            }

            return reversedPattern;
        }

        internal static int[] ReverseIntArray(int[] pattern)
        {
            if (pattern == null)
            {
                return null;
            }

            int[] reversedPattern = new int[pattern.Length];
            for (int i = 0; i < pattern.Length; i++)
            {
                reversedPattern[pattern.Length - 1 - i] = pattern[i];
            }

            return reversedPattern;
        }

        private static int[] GetMinMax(byte[][] pixels)
        {
            int[] mins = new int[pixels.Length];
            int[] maxs = new int[pixels.Length];

            for (int i = 0; i < pixels.Length; i++)
            {
                byte[] row = pixels[i];
                mins[i] = row.Min();
                maxs[i] = row.Max();
            }

            int min = mins.Min();
            int max = maxs.Max();

            return new [] { min, max };
        }
    }
}
