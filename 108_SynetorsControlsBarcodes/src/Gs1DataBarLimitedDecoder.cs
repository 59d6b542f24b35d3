using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// This class contains <c>GS1 DataBar Limited</c> decoder specific implementations.<br/>
    /// The barcode symbology is based on specification by GS1 <em>GS1 DataBar barcode symbol printing and scanning guidelines for retail/consumer applications</em>
    /// </summary>
    /// <remarks>
    /// <p class="body">All parameters used in the initialization process of this specific barcode symbology class are also described in this specification.</p>
    /// </remarks>
    internal class Gs1DataBarLimitedDecoder : Gs1DataBarFamilyDecoder
    {
        #region Consts

        /// <summary>
        /// Total number of modules in a data character.
        /// </summary>
        private const int N = 26;
        /// <summary>
        /// Number of elements of one parity in the datachar: 7
        /// </summary>
        private const int K = 7;
        /// <summary>
        /// Total number of modules in the check character.
        /// </summary>
        private const int CheckN = 18;

        // Tolerances for certain computations.
        /// <summary>
        /// Upper bound of the measured check character width in modules.
        /// </summary>
        private const double HiTolerance = 19.5;
        /// <summary>
        /// Lower bound of the measured check character width in modules.
        /// </summary>
        private const double LowTolerance = 16.5;
        #endregion Consts

        #region Fields
        private const bool Odd = true;
        private const bool Even = false;
        /// <summary>
        /// Running module totals that Normalize adds to on every successful call. ClearProperties
        /// resets them, so they span one Decode call, including candidates that are later rejected.
        /// </summary>
        private int spaceModules;
        private int barModules;

        #endregion //Fields


        #region OverridenMethods

        /// <summary>
        /// Clears all properties that are created or modified only in this class.
        /// </summary>
        /// <remarks>
        /// Use this method before new <see cref="Decode(byte[])">Decode()</see> call.
        /// </remarks>
        internal override void ClearProperties()
        {
            base.ClearProperties();
            this.spaceModules = 0;
            this.barModules = 0;
        }

        /// <summary>
        /// This is the function that actually performs the decoding for the <c>GS1DataBarLimited</c> barcode symbology.
        /// </summary>
        public override List<string> Decode(byte[] pixels)
        {
            // Resets the module totals so this call does not add to the previous one.
            ClearProperties();
            List<string> results = new List<string>();

            byte[] thresholdImage = ApplyThresholdFunctionByLuminanceThresh(pixels);
            if (thresholdImage == null)
                return results;

            //Find first occurance of white pixel (255)
            int start = 0;
            while (start < thresholdImage.Length && thresholdImage[start] != 255) start++;
            if (start >= thresholdImage.Length)
                return results;
            // Reads the two-element left guard, starting at the first white pixel. A null result
            // ends the scan with the results found so far.
            int[] leftGuard = BarcodeDecoder.GetCharPixels(thresholdImage, start, 2, 255);

            if (leftGuard == null)
                return results;

            // the left side guard is in the beginning
            // get end of left guard
            start = start + leftGuard.Sum();
            // try decode symbol while pixels contain valid symbol

            while (start < thresholdImage.Length - 96)
            {
                // The left data, check and right data characters each span 14 elements (2 * K).
                // They are read back to back, so each one starts where the previous width sum
                // ends.
                int[] leftCharPixels = BarcodeDecoder.GetCharPixels(thresholdImage, start, 2 * K, 255);

                if (leftCharPixels == null)
                    return results;

                int[] checkCharPixels = BarcodeDecoder.GetCharPixels(thresholdImage, start + leftCharPixels.Sum(), 2 * K, 255);

                if (checkCharPixels == null)
                    return results;

                int[] rightCharPixels = BarcodeDecoder.GetCharPixels(thresholdImage, start + leftCharPixels.Sum() + checkCharPixels.Sum(), 2 * K, 255);

                if (rightCharPixels == null)
                    return results;



                // test the measured widths of the three characters
                if (CheckAccumulatedElementsWidthVariance(leftCharPixels, checkCharPixels, rightCharPixels))
                {
                    // Holds running totals of adjusted widths for all 42 elements, in hundredths
                    // of a module.
                    long[] dist = new long[3 * 14];
                    // Must run before the next call, which continues the running total from dist[2
                    // * K - 1].
                    GetLeftCharPlusCheckCharAdjustedWidthsSum(leftCharPixels, checkCharPixels, ref dist);
                    GetCheckCharPlusRightDataAdjustedWidths(checkCharPixels, rightCharPixels, ref dist, leftCharPixels.Sum());

                    //Check if we are reading from Left-Right or Right-Left
                    int[] bars = new int[3 * 14];
                    long p1, p2, p3;

                    // Starting on white keeps the stored order. Otherwise the widths are stored
                    // reversed and p1/p3 swap, so CalculateDataValue always sees left, check,
                    // right.
                    if (thresholdImage[start] == 255)
                    {
                        // Differences of the running totals give single widths. For example,
                        // totals 210 and 520 give widths of 210 and 310.
                        bars[0] = (int)dist[0];
                        for (int i = 1; i < 3 * 14; i++)
                        {
                            bars[i] = (int)(dist[i] - dist[i - 1]);
                        }
                        // Each character's width is the difference of the totals at its last
                        // element (indices 13, 27 and 41).
                        p1 = dist[1 * 14 - 1];
                        p2 = dist[2 * 14 - 1] - dist[1 * 14 - 1];
                        p3 = dist[3 * 14 - 1] - dist[2 * 14 - 1];
                    }
                    else
                    {
                        bars[3 * 14 - 1] = (int)dist[0];
                        for (int i = 1; i < 3 * 14; i++)
                        {
                            bars[3 * 14 - 1 - i] = (int)(dist[i] - dist[i - 1]);
                        }
                        p3 = dist[1 * 14 - 1];
                        p2 = dist[2 * 14 - 1] - dist[1 * 14 - 1];
                        p1 = dist[3 * 14 - 1] - dist[2 * 14 - 1];
                    }

                    // -1 marks a rejected candidate.
                    double value = CalculateDataValue(bars, p1, p2, p3);

                    if (value != -1d)
                    {
                        // Length of the three parts together (data + check)
                        int bothPartsLength = leftCharPixels.Sum()
                                            + checkCharPixels.Sum()
                                            + rightCharPixels.Sum();

                        // Compute the image coordinations of the first and the last pixel
                        // in the symbol region of the image.
                        int[] symbolStartEnd;
                        symbolStartEnd = CalculateSymbolStartEnd(thresholdImage, start, start + bothPartsLength - 1, 255, 0, 74);

                        if (symbolStartEnd != null)
                        {
                            // Padded to 13 digits before the check digit makes 14. For example,
                            // 12345 becomes "0000000012345" plus one digit.
                            results.Add(AddCheckDigit(value.ToString().PadLeft(13, '0')));
                            // Skips past the whole symbol. The continue avoids reading a guard
                            // from inside it.
                            start = start + bothPartsLength;
                            this.FirstPixelOfPattern.Add(symbolStartEnd[0]);
                            this.LastPixelOfPattern.Add(symbolStartEnd[1]);
                            continue;
                        }
                    }
                }

                // On failure, moves on by the next two elements and tries again from there.
                leftGuard = BarcodeDecoder.GetCharPixels(thresholdImage, start, 2, 255);

                if (leftGuard == null)
                    return results;

                start = start + leftGuard.Sum();
            }

            return results;
        }

        #endregion OverridenMethods


        #region Private functions

        /// <summary>
        /// Checks whether the measured width of the check character lies within the tolerances.
        /// </summary>
        /// <param name="leftCharPixels">Data for the left character</param>
        /// <param name="checkCharPixels">Check character data</param>
        /// <param name="rightCharPixels">Data for the right character</param> 
        /// <returns>True if the measured width is within the tolerances.</returns>
        private static bool CheckAccumulatedElementsWidthVariance(int[] leftCharPixels, int[] checkCharPixels, int[] rightCharPixels)
        {
            // Any missing character fails the test.
            if (leftCharPixels == null || checkCharPixels == null || rightCharPixels == null)
                return false;

            int p1 = leftCharPixels.Sum();
            int p2 = rightCharPixels.Sum();
            int p3 = checkCharPixels.Sum();

            // Modules per pixel for each 26-module data character. x lets the scale change
            // linearly along the row, and the check character's estimated width must fall inside
            // 16.5 to 19.5 modules.
            double p1mod = (double)N / p1;
            double p2mod = (double)N / p2;

            double x = (p2mod - p1mod) / (p1 * 2 + p3 * 2 + p2 - leftCharPixels[0] + p1);
            double measured = p3 * (p1mod - x * (leftCharPixels[0] + p1 - p1 * 2 + p3));

            // Measured value has to be between tolerances (min and max sum of barcode widths)
            return measured < HiTolerance && measured > LowTolerance;
        }

        /// <summary>
        /// Computes the accumulated adjusted widths of the left character elements.
        /// </summary>
        /// <param name="leftCharPixels">Element widths of the left character.</param>
        /// <param name="checkCharPixels">Element widths of the check character.</param>
        /// <param name="dist">Accumulated adjusted widths.</param>
        private static void GetLeftCharPlusCheckCharAdjustedWidthsSum(int[] leftCharPixels, int[] checkCharPixels, ref long[] dist)
        {
            int pixSum = leftCharPixels.Sum();
            int checkPixSum = checkCharPixels.Sum();

            // Modules per pixel for the left character (26 modules) and the check character (18
            // modules). x is the change in that scale per pixel between them.
            double mod1 = (double)N / pixSum;
            double mod2 = (double)CheckN / checkPixSum;
            double x = (mod2 - mod1) / (pixSum + checkPixSum);

            long lastTest = 0;
            int lastSum = 0;

            for (int i = 0; i < 2 * K; i++)
            {
                // Each pixel width is scaled by the modules-per-pixel at its position and stored
                // in hundredths, rounded. For example, 10 px at 0.5 modules/px adds 500.
                dist[i] = lastTest + (long)(0.5 + 100d * leftCharPixels[i] * (mod1 - x * (pixSum - (lastSum * 2 + leftCharPixels[i]))));
                lastSum += leftCharPixels[i];
                lastTest = dist[i];
            }
        }

        /// <summary>
        /// Computes the accumulated adjusted widths of the check character and right character elements.
        /// </summary>
        /// <param name="checkCharPixels">Element widths of the check character.</param>
        /// <param name="rightCharPixels">Element widths of the right character.</param>
        /// <param name="dist">Accumulated adjusted widths.</param>
        /// <param name="leftPixelsSum">Width of the left character.</param>
        private static void GetCheckCharPlusRightDataAdjustedWidths(int[] checkCharPixels, int[] rightCharPixels, ref long[] dist, int leftPixelsSum)
        {
            int checkPixSum = checkCharPixels.Sum();
            int rightPixSum = rightCharPixels.Sum();
            double mod1 = (double)CheckN / checkPixSum;
            double mod2 = (double)N / rightPixSum;
            double x = (mod2 - mod1) / (checkPixSum + rightPixSum);
            // Continues from the left character's last total so dist stays cumulative across all
            // 42 entries.
            long lastTest = dist[2 * K - 1];
            long lastSum = leftPixelsSum;

            for (int i = 0; i < 2 * K; i++)
            {
                // Check character elements fill dist[14..27].
                dist[i + (2 * K)] = lastTest + (long)(0.5 + 100d * checkCharPixels[i] * (mod1 - x * (leftPixelsSum + checkPixSum - (lastSum * 2) + checkCharPixels[i + 0])));
                lastSum += checkCharPixels[i];
                lastTest = dist[i + (2 * K)];
            }

            // Right character elements fill dist[28..41], using the right character's own scale.
            for (int i = 2 * K; i < 4 * K; i++)
            {
                dist[i + (2 * K)] = lastTest + (long)(0.5 + 100d * rightCharPixels[i - 2 * K] * (mod2 - x * ((leftPixelsSum + checkPixSum) * 2 + rightPixSum - (lastSum * 2 + rightCharPixels[i - 2 * K]))));
                lastTest = dist[i + (2 * K)];
                lastSum += rightCharPixels[i - 2 * K];
            }
        }


        /// <summary>
        /// Methods that actually decodes the pattern.
        /// </summary>
        /// <param name="bars">Array stroring the pattern.</param>
        /// <param name="p1">Accumulated width of the left character.</param>
        /// <param name="p2">Accumulated width of the check character.</param>
        /// <param name="p3">Accumulated width of the right character.</param>
        /// <returns>Value of the decoded symbol.</returns>
        private double CalculateDataValue(int[] bars, long p1, long p2, long p3)
        {
            // Get the module unit size of the check character
            long modSize = p2 * 1000L / 18;
            // modSize is one check-character module in the units of bars times 1000. For example,
            // p2 = 1800 gives 100000, so two bars summing to 200 make two modules. The last two
            // check elements must span 1.5 to 2.5 modules, and the two before them at least 2.5.
            if (bars[26] * 1000L + bars[27] * 1000L > modSize * 5L / 2L ||
                bars[26] * 1000L + bars[27] * 1000L < modSize * 3L / 2L ||
                bars[24] * 1000L + bars[25] * 1000L < modSize * 5L / 2L)
            {
                return -1;
            }


            // Works on a copy, because Normalize rewrites the widths in place and bars is read
            // again below.
            int[] bars2 = new int[14];
            int parity = -1;
            int i;

            for (i = 0; i < 14; i++)
            {
                bars2[i] = bars[14 + i];
            }

            // A parity of -1 pins the check character's last element at one module and derives the
            // rest backwards.
            if (!Normalize(bars2, modSize, parity))
                return -1;

            // Index of the matching check pattern. It must later equal the data checksum.
            int nkValue = CalculateCheckCharacter(bars2);
            if (nkValue < 0)
                return -1;

            // The rounded module count of the pair across the left/check boundary, minus the
            // check's first element, gives the left character's last element. It is negated so
            // Normalize pins the last element.
            parity = -(int)((bars[13] * 1000L + bars[14] * 1000L + modSize / 2) / modSize - bars2[0]);

            for (i = 0; i < 14; i++)
            {
                bars2[i] = bars[i];
            }

            // The left character is normalized with its own module size: 26 modules over p1.
            if (!Normalize(bars2, p1 * 1000 / 26L, parity))
                return -1;

            // parity2 is shared by both DecodeDataChar calls and collects the weighted checksum of
            // both data characters.
            int parity2 = 0;
            long lvalue = DecodeDataChar(bars2, ref parity2, false);
            if (lvalue == -1)
                return -1;

            // The check's last element was pinned at 1, so the boundary pair minus 1 gives the
            // right character's first element. A positive value pins the first element.
            parity = (int)((bars[27] * 1000L + bars[28] * 1000L + modSize / 2) / modSize - 1L);

            for (i = 0; i < 14; i++)
            {
                bars2[i] = bars[28 + i];
            }

            if (!Normalize(bars2, p3 * 1000L / 26L, parity))
                return -1;

            long rvalue = DecodeDataChar(bars2, ref parity2, true);
            if (rvalue == -1)
                return -1;

            // Rejects the read unless the checksum of the data characters equals the check
            // character index.
            if (nkValue != parity2)
                return -1;

            // The left value forms the high part and the right value the low part of one number.
            long value = lvalue * 2013571L + rvalue;
            return value;
        }

        /// <summary>
        /// Compute the decodes data char.
        /// </summary>
        /// <param name="charBars">Barcode pattern</param>
        /// <param name="parity">Parity.</param>
        /// <param name="isRight">Is the char right</param>
        /// <returns>Decoded character</returns>
        private static long DecodeDataChar(int[] charBars, ref int parity, bool isRight)
        {
            int[] lcsTable = new int[] { 36, 12, 24, 6, 18, 0, 30 };

            int value = 0;

            int[] charData = new int[2 * K + 1];
            int i;

            int mySum = 0;
            for (i = 0; i < K; i++)
            {
                // Even positions hold one set of seven elements; the odd positions are read
                // further down.
                charData[i] = charBars[i * 2];
                mySum += charData[i];

                if (isRight == false)
                {
                    // Each element width is weighted by its position, and the sum is kept modulo
                    // 89 after every step.
                    parity += charData[i] * Gs1DataBarAlgorithm.LeftWeights[i * 2];
                }
                else
                {
                    parity += charData[i] * Gs1DataBarAlgorithm.RightWeights[i * 2];
                }

                parity %= 89;

            }

            int tableStart = (mySum > 19 || mySum < 7) ? 0 : lcsTable[(mySum - 7) / 2];

            // The sum of this set must be in 7..19. An even sum must also equal the first field of
            // its table row.
            if (mySum > 19 || mySum < 7 || (mySum != (int)Gs1DataBarAlgorithm.Table267[tableStart] && (mySum & 1) == 0))
            {
                return -1;
            }

            // Each table row has 6 fields: +0 the first set's sum, +1 and +3 the n for each set,
            // +2 the second set's sum, +4 the multiplier, +5 an offset.
            int n = (int)Gs1DataBarAlgorithm.Table267[tableStart + 1];
            value = Gs1DataBarAlgorithm.CalculateValue(charData, 7, n, true);
            // Value = first set value × the row multiplier, plus the +5 offsets of every row
            // before this one.
            long fullValue = value * Gs1DataBarAlgorithm.Table267[tableStart + 4];
            for (i = 0; i < tableStart; i += 6)
                fullValue += Gs1DataBarAlgorithm.Table267[i + 5];

            int thinBars = 0;
            // Second set from the odd positions. The checksum keeps accumulating across both sets.
            for (i = 0, mySum = 0, thinBars = 0; i < K; i++)
            {
                charData[i] = charBars[i * 2 + 1];
                mySum += charData[i];
                thinBars += charData[i] == 1 ? 1 : 0;

                if (!isRight)
                    parity += charData[i] * Gs1DataBarAlgorithm.LeftWeights[i * 2 + 1];
                else
                {
                    parity += charData[i] * Gs1DataBarAlgorithm.RightWeights[i * 2 + 1];
                }
                parity %= 89;
            }

            // The second set must match the row's sum and contain at least one single-module
            // element.
            if (mySum != (int)Gs1DataBarAlgorithm.Table267[tableStart + 2] || thinBars == 0)
            {
                return -1;
            }

            n = (int)Gs1DataBarAlgorithm.Table267[tableStart + 3];

            value = Gs1DataBarAlgorithm.CalculateValue(charData, 7, n, false);

            fullValue += value;

            return fullValue;
        }

        /// <summary>
        /// Calculates check character from received pattern.
        /// </summary>
        /// <param name="nkCharData">Received pattern.</param>
        /// <returns>Check character.</returns>
        private static int CalculateCheckCharacter(int[] nkCharData)
        {
            if (nkCharData.Length != 14)
                return -1;

            // Returns the index of the first of the 14-wide table patterns that matches exactly,
            // or -1 if none does.
            for (int i = 0; i < Gs1DataBarAlgorithm.LimitedCheckPattern.Length / 14; i++)
            {
                int[] charData = new int[14];

                for (int j = 0; j < 14; j++)
                {
                    charData[j] = Gs1DataBarAlgorithm.LimitedCheckPattern[i * 14 + j];

                }

                if (BarcodeDecoder.AreArraysEqual(charData, nkCharData))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Normailze pattern 
        /// </summary>
        /// <param name="nkCharData">Pattern to normalize.</param>
        /// <param name="module">Module size.</param>
        /// <param name="endBar">Width of the end element; a positive value fixes the first element, otherwise the last one.</param>
        /// <returns>True if the pattern could be normalized.</returns>
        private bool Normalize(int[] nkCharData, long module, int endBar)
        {
            // Works from sums of adjacent pairs, scaled by 1000 to match module. Only the 13 pairs
            // are filled.
            long[] snakeValue = new long[14];
            int i;
            for (i = 0; i < 13; i++)
            {
                snakeValue[i] = nkCharData[i] * 1000L + nkCharData[i + 1] * 1000L;
            }

             #region Normalize
            // A positive endBar pins the first element and walks forward. Any other value pins the
            // last element at -endBar and walks backward.
            if (endBar > 0)
            {
                nkCharData[0] = endBar;
                for (i = 1; i < 14; i++)
                {
                    // Each element is the pair's rounded module count minus its already-fixed
                    // neighbour. For example, a pair of 3400 with module 1000 rounds to 3; with a
                    // neighbour of 1, this element is 2.
                    nkCharData[i] = (int)((snakeValue[i - 1] + module / 2) / module) - nkCharData[i - 1];
                    // Any element below one module rejects the whole character.
                    if (nkCharData[i] < 1 || (nkCharData[i - 1] + nkCharData[i]) != (int)((snakeValue[i - 1] + module / 2) / module))
                    {
                        return false;
                    }

                }
            }
            else
            {
                nkCharData[13] = -endBar;
                for (i = 12; i >= 0; i--)
                {
                    nkCharData[i] = (int)((snakeValue[i] + module / 2) / module) - nkCharData[i + 1];
                    if (nkCharData[i] < 1 || (nkCharData[i] + nkCharData[i + 1]) != (int)((snakeValue[i] + module / 2) / module))
                    {
                        return false;
                    }
                }
            }
            #endregion Normalize
            // Even indices add to the space total and odd indices to the bar total.
            for (i = 0; i < 14; i += 2)
            {
                this.spaceModules += nkCharData[i];
                this.barModules += nkCharData[i + 1];
            }
            return true;
        }
        

        /// <summary>
        /// Add check digit to the extracted barcode value
        /// </summary>
        /// <param name="dataString">Extracted barcode value.</param>
        /// <returns>Barcode value + check digit.</returns>
        private static string AddCheckDigit(string dataString)
        {
            // Any length other than 13 yields an empty string.
            if (dataString.Length != 13)
                return String.Empty;

            // Digits at even indices weigh 3 and the others 1. Characters add as their codes, and
            // 27 weights of '0' (code 48) make 1296, so subtracting it leaves the digit sum.
            int iSum = (dataString[0] + dataString[2] + dataString[4] + dataString[6] + dataString[8] + dataString[10] + dataString[12]) * 3 +
                 dataString[1] + dataString[3] + dataString[5] + dataString[7] + dataString[9] + dataString[11] - 1296;

            iSum %= 10;
            // The check digit makes the weighted sum a multiple of ten. For example, a sum of 87
            // gives 7, so the digit is 3.
            iSum = iSum > 0 ? (10 - iSum) : iSum;

            dataString += iSum;

            return dataString;
        }

        #endregion //Private functions
    }
}
