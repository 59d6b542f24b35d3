namespace Synetors.Controls.Barcodes
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// This class represent a Interleaved2Of5 barcode decoder.
    /// </summary>
    internal class Interleaved2Of5Decoder : LinearBarcodeDecoder
    {
        #region Constants

        private const byte NarrowBar = 1;
        private const byte WideBar = 2;

        /// <summary>
        /// 16 / 1.75, about 9.14, is the divisor that turns a pair's pixel length into the
        /// narrow/wide cutoff.
        /// </summary>
        private const double I2Of5ThresholdMeasure = 16 / 1.75;

        /// <summary>
        /// About 42% out of 256 <c>int</c>
        /// </summary>
        private const int I2Of5CharMaxAvgVariance = 107;

        /// <summary>
        /// 80% out of 256 <c>int</c>
        /// </summary>
        private const int I2Of5ModuleMaxIndividualVariance = 204;

        private static readonly int I2Of5CharLength;

        private static readonly Dictionary<string, int> I2Of5ReverseLookupChars;

        #endregion
        
        /// <summary>
        /// Initializes static members of the <see cref="Interleaved2Of5Decoder"/> class.
        /// </summary>
        static Interleaved2Of5Decoder()
        {
            // generate the inverted dictionary of characters to avoid lots of lambda operations and lookups.
            I2Of5ReverseLookupChars = new Dictionary<string, int>();
            Dictionary<int, byte[]>.KeyCollection codes = Interleaved2Of5Algorithm.I25Chars.Keys;

            foreach (int code in codes)
            {
                char c = (char)code;

                // covert the byte[] to a byteStr.
                string byteStr = BarcodeDecoder.GetByteSequenceString(Interleaved2Of5Algorithm.I25Chars[c]);
                I2Of5ReverseLookupChars[byteStr] = c;
            }

            // The digit '0' minus 48 gives key 0, so this is the module count of one character.
            I2Of5CharLength = Interleaved2Of5Algorithm.I25Chars["0123456789"[0] - 48].Length;
        }

        /// <summary>
        /// Decodes the specified pixels.
        /// </summary>
        /// <param name="pixels">The pixels of the selected bitmap area.</param>
        /// <returns>The list of successfully decoded code strings.</returns>
        public override List<string> Decode(byte[] pixels)
        {
            this.ClearProperties();
            List<string> res = new List<string>();
            StringBuilder str = new StringBuilder();
            byte[] vals = this.ApplyThresholdFunctionByLuminanceThresh(pixels);

            if (vals == null)
            {
                return res;
            }

            int ind = 0;

            // the minimum number of pixels left for a pattern to be searched
            int minPatternLength = 3;

            // Scans the whole thresholded line. Several barcodes may be found, and each decoded
            // string is added to res.
            while (ind >= 0 && ind < vals.Length - minPatternLength)
            {
                int firstPatternPos = this.FindPattern(vals, ind, Interleaved2Of5Algorithm.StartPattern, Black);

                if (firstPatternPos.Equals(NotFound))
                {
                    return res;
                }

                // If the start segment was found and there is a quiet zone, then this is the data we are searching for.
                if (!(firstPatternPos > 0 && !BarcodeDecoder.HasLeftQuietZone(vals, firstPatternPos, (int)System.Math.Round((double)StartCharPixelsCount / Interleaved2Of5Algorithm.StartPattern.Length), 10)))
                {
                    // make sure the minPatternLength always reflects correct number of pixels.
                    minPatternLength = StartCharPixelsCount * 10;

                    // skip the start char's pixels
                    ind = firstPatternPos + StartCharPixelsCount;

                    // A pair interleaves two characters, one in the bars and one in the gaps, so
                    // it spans twice the character's module count.
                    byte[] pairSeq = GetPairSequence(vals, ind, 2 * I2Of5CharLength);

                    if (pairSeq == null)
                    {
                        return res;
                    }

                    // find threshold 3 pixels, 1 pixel and 3 pixels for a total of 7 pixels per character with 2 characters per pair.
                    double threshold = pairSeq.Length / I2Of5ThresholdMeasure;
                    double[] thresholds = new double[] { threshold, threshold - 1, threshold + 1 };

                    if (thresholds.Min() <= 0)
                    {
                        thresholds = new double[] { threshold, threshold + 1 };
                    }

                    bool headerIsValid = this.IsStartPatternValid(vals, firstPatternPos, thresholds);

                    if (headerIsValid)
                    {
                        this.FirstPixelOfPattern.Add(firstPatternPos);
                        bool isPatternEnded = false;

                        while (pairSeq != null)
                        {
                            char? char1 = null;
                            char? char2 = null;

                            foreach (double thresh in thresholds)
                            {
                                // parse all the pixels from all bars.
                                string[] chars = ParsePair(pairSeq, (int)thresh);

                                if (chars != null && I2Of5ReverseLookupChars.ContainsKey(chars[0]) && I2Of5ReverseLookupChars.ContainsKey(chars[1]))
                                {
                                    // The lookup gives the digit value, and adding 48 turns it
                                    // into the ASCII digit.
                                    char1 = (char)(I2Of5ReverseLookupChars[chars[0]] + 48);
                                    char2 = (char)(I2Of5ReverseLookupChars[chars[1]] + 48);
                                    break;
                                }
                            }

                            // A pair that won't parse ends the data and is tried as the stop
                            // pattern. Without a stop pattern, data and right quiet zone, the
                            // start recorded for it is withdrawn.
                            if (char1 == null)
                            {
                                int stopPatternLength = FindFinalPattern(vals, ind, thresholds);

                                ind += stopPatternLength;

                                if (stopPatternLength != NotFound && str.Length > 0 && HasQuietZone(vals, ind, thresholds, false))
                                {
                                    this.LastPixelOfPattern.Add(ind);
                                    res.Add(str.ToString());
                                    str.Clear();
                                }
                                else
                                {
                                    str.Clear();
                                    this.FirstPixelOfPattern.RemoveAt(this.FirstPixelOfPattern.Count - 1);
                                }

                                // for let the outer loop to find the next start pattern;
                                isPatternEnded = true;
                                break;
                            }
                            else
                            {
                                str.Append(char1.ToString());
                                str.Append(char2.ToString());
                                ind += pairSeq.Length;
                                pairSeq = GetPairSequence(vals, ind, 2 * I2Of5CharLength);
                            }
                        }

                        if (isPatternEnded)
                        {
                            continue;
                        }

                        // augment the index to register the patterns - Needed when convert them.
                        int trailingStopPatternLength = FindFinalPattern(vals, ind, thresholds);

                        if (trailingStopPatternLength != NotFound && str.Length > 0)
                        {
                            bool isQuiet = true;
                            ind += trailingStopPatternLength;

                            // A stop pattern that reaches the end of the line counts as quiet.
                            if (vals.Length > ind)
                            {
                                isQuiet = HasQuietZone(vals, ind, thresholds, false);
                            }

                            if (isQuiet)
                            {
                                this.LastPixelOfPattern.Add(ind);
                                res.Add(str.ToString());
                                continue;
                            }
                        }

                        this.FirstPixelOfPattern.RemoveAt(this.FirstPixelOfPattern.Count - 1);
                        str.Clear();
                    }
                }
                else
                {
                    ind = firstPatternPos + BarcodeDecoder.GetBarPixelsNumber(vals, firstPatternPos);
                }
            }

            return res;
        }

        #region private methods

        /// <summary>
        /// Does the patterns match.
        /// </summary>
        /// <param name="charPixels">The char pixels.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns>True if the sum of the individual pixels within the pattern are within a certain fraction from the normalized pattern pixel count.</returns>
        internal override bool DoPatternsMatch(int[] charPixels, byte[] pattern)
        {
            int desiredTotal = charPixels.Sum();
            int actualTotal = pattern.Aggregate(0, (current, b) => current + b);
            // Pixels per module scaled by 256. Both deltas are in the same 8.8 fixed point, so the
            // 204/256 and 107/256 limits apply as fractions.
            int throughputModule = (desiredTotal << IntShift) / actualTotal;
            int moduleWidthThreshold = I2Of5ModuleMaxIndividualVariance * throughputModule >> IntShift;
            int avgDelta = 0;

            for (int i = 0; i < charPixels.Length; i++)
            {
                int desiredModuleWidth = charPixels[i] << IntShift;
                int actualModuleWidth = pattern[i] * throughputModule;
                int moduleDelta = desiredModuleWidth > actualModuleWidth
                    ? desiredModuleWidth - actualModuleWidth
                    : actualModuleWidth - desiredModuleWidth;
                if (moduleDelta > moduleWidthThreshold)
                {
                    return false;
                }

                avgDelta += moduleDelta;
            }

            // The average delta is taken per pixel of the pattern.
            return avgDelta / desiredTotal < I2Of5CharMaxAvgVariance;
        }

        /// <summary>
        /// Finds the final pattern.
        /// </summary>
        /// <param name="vals">The vals.</param>
        /// <param name="queryPos">The query position.</param>
        /// <param name="thresholds">The thresholds.</param>
        /// <returns>A int containing the length of the query within a certain pixel threshold.</returns>
        private static int FindFinalPattern(byte[] vals, int queryPos, double[] thresholds)
        {
            foreach (double thresh in thresholds)
            {
                double throughput = thresh;

                int pos = queryPos;
                var pattern = new List<byte>();

                while (pos < vals.Length && pattern.Count < Interleaved2Of5Algorithm.StopPattern.Length)
                {
                    int currLength = BarcodeDecoder.GetBarPixelsNumber(vals, pos);
                    byte code = currLength < throughput ? NarrowBar : WideBar;

                    // An out-of-range run only ends matching if it is not the last run of the
                    // line. The final run may touch the edge.
                    if (pos + currLength < vals.Length && !IsModuleInRange(currLength, throughput))
                    {
                        break;
                    }

                    pattern.Add(code);
                    pos += currLength;
                }

                if (BarcodeDecoder.AreArraysEqual(pattern, Interleaved2Of5Algorithm.StopPattern))
                {
                    return pos - queryPos;
                }
            }

            return NotFound;
        }

        /// <summary>
        /// Parses the pair.
        /// </summary>
        /// <param name="pairBytes">The pair bytes.</param>
        /// <param name="thresh">The thresh.</param>
        /// <returns>A string where index 0 contains the first character and index 1 contains the second character.</returns>
        private static string[] ParsePair(byte[] pairBytes, double thresh)
        {
            int pos = 0;
            // 255 marks the current run as a bar and 0 as a gap. Bars go to the first character
            // and gaps to the second.
            byte runEndColor = White;
            int runStart = 0;

            // order matters
            var barModules = new List<byte>();
            var gapModules = new List<byte>();
            var narrowWidths = new List<int>();
            var wideWidths = new List<int>();

            while (pos < pairBytes.Length)
            {
                while (pos < pairBytes.Length && pairBytes[pos] != runEndColor)
                {
                    pos++;
                }

                int pixelsCount = pos - runStart;
                // Every run has to fall between half the cutoff and three times it, both rounded.
                // For example, a cutoff of 7 allows 4 to 21 pixels.
                if (!IsModuleInRange(pixelsCount, thresh))
                {
                    return null;
                }

                byte module;

                if (pixelsCount < thresh)
                {
                    narrowWidths.Add(pixelsCount);
                    module = NarrowBar;
                }
                else
                {
                    wideWidths.Add(pixelsCount);
                    module = WideBar;
                }

                if (runEndColor == White)
                {
                    barModules.Add(module);
                }
                else
                {
                    gapModules.Add(module);
                }

                runStart = pos;
                runEndColor = runEndColor == Black ? White : Black;
            }

            // Each character needs exactly its module count, and the narrow and the wide widths
            // each have to be consistent.
            if (barModules.Count != I2Of5CharLength || gapModules.Count != I2Of5CharLength || !AreBarsSimilar(wideWidths, thresh) || !AreBarsSimilar(narrowWidths, thresh))
            {
                return null;
            }

            string barChar = BarcodeDecoder.GetByteSequenceString(barModules.ToArray());
            string gapChar = BarcodeDecoder.GetByteSequenceString(gapModules.ToArray());

            return new[] { barChar, gapChar };
        }

        /// <summary>
        /// Determines whether module length is approximatly in threshold value.s
        /// </summary>
        /// <param name="barPixels">The pixel count of a module.</param>
        /// <param name="threshold">The threshold.</param>
        /// <returns>
        ///   <c>True</c> if the specified module length is approximatly in threshold; otherwise, <c>False</c>.
        /// </returns>
        private static bool IsModuleInRange(int barPixels, double threshold)
        {
            double minPixels = System.Math.Round(threshold / 2);
            double maxPixels = System.Math.Round(threshold * 2 * 3 / 2);

            return barPixels >= minPixels && barPixels <= maxPixels;
        }

        /// <summary>
        /// Determines whether or not a the length of the modules are within a certain percent of the first module.
        /// </summary>
        /// <param name="barsPixels">The bars pixels.</param>
        /// <param name="thresh">The thresh.</param>
        /// <returns>A bool where <c>True</c> indicates the num of bars where within a certain pixel percentage of the first bar; otherwise false.</returns>
        private static bool AreBarsSimilar(List<int> barsPixels, double thresh)
        {
            if (barsPixels == null || barsPixels.Count == 0)
            {
                return false;
            }

            // Widths are taken in cutoff units and have to lie within half the cutoff of the first
            // one.
            double firstThresh = (double)barsPixels[0] / thresh;
            double threshold = thresh / 2;
            double low = firstThresh - threshold;
            double high = firstThresh + threshold;

            foreach (int pixels in barsPixels)
            {
                double width = (double)pixels / thresh;                

                if (width < low || width > high)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is start pattern valid] [the specified valid].
        /// </summary>
        /// <param name="vals">The list of values for a specified image.</param>
        /// <param name="startPos">The start of the pattern.</param>
        /// <param name="thresholds">The thresholds.</param>
        /// <returns>
        ///   <c>True</c> if the pattern is valid; otherwise, <c>False</c> if the pattern is invalid.
        /// </returns>
        private bool IsStartPatternValid(byte[] vals, int startPos, double[] thresholds)
        {
            int[] headerPixels = BarcodeDecoder.GetCharPixels(vals, startPos, Interleaved2Of5Algorithm.StartPattern.Length, Black);

            // The thresholds are not passed on, so every pass runs the same match and the result
            // is settled by the first one.
            for (int i = 0; i < thresholds.Length; i++)
            {
                if (this.DoPatternsMatch(headerPixels, Interleaved2Of5Algorithm.StartPattern))
                {
                    return HasQuietZone(vals, startPos, thresholds, true);
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether point has right or left quiet zone based on its thresholds and position.
        /// </summary>
        /// <param name="pixels">The pixels.</param>
        /// <param name="patternStartPos">The pattern start position.</param>
        /// <param name="thresholds">The thresholds.</param>
        /// <param name="isLeft">if set to <c>true</c> tests if there is left quiet zone, otherwise tests the right one.</param>
        /// <returns>
        ///   <c>True</c> if it has quiet zone.
        /// </returns>
        private static bool HasQuietZone(byte[] pixels, int patternStartPos, double[] thresholds, bool isLeft)
        {
            // A pattern ending exactly at the line edge counts as quiet; a position past the edge
            // does not.
            if (pixels.Length == patternStartPos)
            {
                return true;
            }

            if (pixels.Length < patternStartPos)
            {
                return false;
            }

            // The smallest cutoff is used as the module size for the quiet-zone test.
            double threshold = thresholds.Min();

            if (!isLeft)
            {
                return BarcodeDecoder.HasRightQuietZone(pixels, patternStartPos, threshold, 10);
            }
            else
            {
                return BarcodeDecoder.HasLeftQuietZone(pixels, patternStartPos, threshold, 10);
            }
        }

        /// <summary>
        /// Gets the pair sequence.
        /// </summary>
        /// <param name="pixels">The pixels.</param>
        /// <param name="startPos">The start pos.</param>
        /// <param name="pairModulesLength">Length of the pair modules.</param>
        /// <returns>A byte[] containing the pair starting at the start pos that is of a certain number of modules in length.</returns>
        private static byte[] GetPairSequence(byte[] pixels, int startPos, int pairModulesLength)
        {
            if (pixels.Length <= startPos)
            {
                return null;
            }

            int pos = startPos;
            byte color = White;
            int colorChanges = 0;

            // Advances to each colour change. Reaching the end before the full count returns null,
            // which means no further pair.
            while (colorChanges < pairModulesLength)
            {
                while (pos < pixels.Length && pixels[pos] != color)
                {
                    pos++;
                }

                if (pos == pixels.Length)
                {
                    return null;
                }

                color = color == Black ? White : Black;
                colorChanges++;
            }

            byte[] foundPortion = new byte[pos - startPos];
            System.Array.Copy(pixels, startPos, foundPortion, 0, foundPortion.Length);

            return foundPortion;
        }

        #endregion // private methods
    }
}
