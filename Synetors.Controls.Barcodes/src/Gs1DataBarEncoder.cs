/*
 * Turns input text into arrays of bar and space widths for three symbol layouts. EncodeRss14 and
 * EncodeRssLimited are static, and both work the same way. Each parses the input as a number and
 * splits it into halves, then splits each half into character values. Each value is expanded into
 * widths through Gs1DataBarAlgorithm.CalculateBarsWidths, and a weighted parity of all widths
 * selects the check pattern. EncodeRssExtended validates the text and packs it into a 36-byte bit
 * field: DoLinMethods writes a header, a numeric/alphanumeric/ISO state machine follows, and
 * InsertPad fills the last 12-bit field. Those fields are read back with GetVal12 and laid out
 * beside finders, with a check character written last into row 0; the packing steps share the
 * instance flag errorOccurred.
 */
using System;
using System.Globalization;

namespace Synetors.Controls.Barcodes
{
    internal class Gs1DataBarEncoder
    {
        /// <summary>
        /// Number of symbol characters per stacked row; Segments is divided by it, rounding up, to
        /// get ExpandedStackedRows.
        /// </summary>
        private const int SegmentsPerRow = 4;

        /// <summary>
        /// Set by OR-ing every PutBits result during Pack and its helpers, which stops the mode
        /// loop and makes EncodeRssExtended throw; nothing in this class clears it, so once set it
        /// stays set for this instance.
        /// </summary>
        private bool errorOccurred;

        /// <summary>
        /// Count of symbol characters in the last extended symbol: the packed 12-bit data fields
        /// plus one check character.
        /// </summary>
        public int Segments { get; private set; }

        /// <summary>
        /// Row count for stacking the extended symbol, derived from Segments at the end of each
        /// EncodeRssExtended call.
        /// </summary>
        public int ExpandedStackedRows
        {
            get
            {
                return this.expandedStackedRows;
            }

            private set
            {
                // Clamps to 1..11, so 0 gives one row and 14 gives eleven.
                int rowsSum = value;
                if (rowsSum < 1)
                {
                    rowsSum = 1;
                }

                if (rowsSum > 11)
                {
                    rowsSum = 11;
                }

                this.expandedStackedRows = rowsSum;
            }
        }

        /// <summary>
        /// Returns twelve row slots of 42 widths each, one row per pair of symbol characters; rows
        /// past (size + 2) / 2 stay null. In each row the left character sits at 0..7, the finder
        /// at 8..12 and the right character at 13..20. Throws ArgumentException when Check2dData or
        /// IsSymbolSepatator reports an index, when the packed data is too large, or when a bit
        /// write failed.
        /// </summary>
        public byte[][] EncodeRssExtended(string code)
        {
            byte[][] finalBarWidths = new byte[12][];   // The final result returned by the function
            

            // Finder sequence per data size: row (size - 2) / 2 lists one finder per output row,
            // and a negative entry means that finder is written in reverse order. Sizes 4 and 5
            // share row 1, and sizes 20 and 21 share row 9.
            int[][] ei =
            {
                // Index 0
                new int[] { 1, -1 },
                new int[] { 1, -2, 2 },
                new int[] { 1, -3, 2, -4 },
                new int[] { 1, -5, 2, -4, 3 },
                new int[] { 1, -5, 2, -4, 4, -6 },
                new int[] { 1, -5, 2, -4, 5, -6, 6 },
                new int[] { 1, -1, 2, -2, 3, -3, 4, -4 },
                new int[] { 1, -1, 2, -2, 3, -3, 4, -5, 5 },
                new int[] { 1, -1, 2, -2, 3, -3, 4, -5, 6, -6 },
                new int[] { 1, -1, 2, -2, 3, -4, 4, -5, 5, -6, 6 }
            };

            // partialParity carries the running weighted sum, mod 211, across every data
            // character; rssExtBarWidths holds the weight used for the most recent one.
            int rssExpTableUsed = 0;
            int partialParity = 0;
            int rssExtBarWidths = 0;
            int i;
            int len;
            int symIndex = 0;
            string err;
            ArgumentException e;

            // Both checks return the index they stop at, or 0 when they find nothing; the
            // assignment keeps that index in i for the message.
            if (((i = Check2dData(code)) != 0) || ((i = IsSymbolSepatator(code)) != 0))
            {
                err = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidCharacter"), code[i], "all ASCII characters.");
                e = new ArgumentException(err);
                throw e;
            }

            // 36 bytes hold 288 bits, more than the 252 bits GetUnusedBitCnt accepts, so Pack can
            // fill its full 21 fields of 12 bits inside the buffer.
            byte[] initial = new byte[36];
            byte[] encode = null;
            // The appended '\0' gives the mode handlers' lookahead and DoLinMethods' length tests
            // a character past the last real one. Pack returns the symbol size in 12-bit fields,
            // or -1.
            int ai = Pack(string.Concat(code, '\0'), initial);
            if ((ai < 0) || this.errorOccurred)
            {
                err = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("EncodingError"));
                e = new ArgumentException(err);
                throw e;
            }

            encode = initial;

            // The leading header bits decide where two flags go: the upper flag is 1 when the size
            // is even, the lower one when the size exceeds 13. With bit 0x40 set they land in bits
            // 5 and 4, e.g. size 14 sets 0x20 | 0x10.
            if ((encode[0] & 0x40) == 0x40)
            {
                encode[0] |= (byte)((((ai + 1) & 1) << 5) | (ai > 13 ? 0x10 : 0));
            }

            // With bits 0x60 both clear, the same flags go one position lower, into bits 4 and 3;
            // this branch leaves 0x20 clear, so the next test cannot also match.
            if ((encode[0] & 0x60) == 0)
            {
                encode[0] |= (byte)((((ai + 1) & 1) << 4) | (ai > 13 ? 8 : 0));
            }

            // When the masked bits read 0x30, the flags go into bits 1 and 0; at most one of the
            // three tests matches, because the first requires 0x40 and the other two require it
            // clear.
            if ((encode[0] & 0x78) == 0x30)
            {
                encode[0] |= (byte)((((ai + 1) & 1) << 1) | (ai > 13 ? 1 : 0));
            }

            // Index into 'ei'
            rssExpTableUsed = (ai - 2) / 2;

            // The finder row is ei[(size - 2) / 2], and the loop visits (size + 2) / 2 output
            // rows, e.g. size 5 gives rows 0..2 with finders 1, -2 and 2.
            i = 0;
            while (i < ((ai + 2) / 2))
            {
                int value = ei[rssExpTableUsed][i];
                // Maps each finder to its own weight slot: a plain finder v gives k = 2v and a
                // reversed one 2v + 1, e.g. 1 → 2, -1 → 3, -2 → 5. PairWeights is then read at 2 *
                // (k - 2) for the left character and at the next index for the right.
                int k = value >= 0 ? (value * 2) : (-value * 2 + 1);

                // Rows are allocated only as the loop reaches them, so unused slots of the twelve
                // stay null.
                if (finalBarWidths[i] == null)
                {
                    finalBarWidths[i] = new byte[42];
                }

                // Left part is real data, right is finders
                if (i > 0)
                {
                    // Row 0's left slot is left for the check character written after the loop.
                    // For other rows the left character is data field 2i - 1, e.g. row 2 takes
                    // field 3, and its weighted widths extend partialParity.
                    rssExtBarWidths = Gs1DataBarAlgorithm.PairWeights[2 * (k - 2)];

                    len = GetVal12(encode, (i * 2) - 1);
                    partialParity = SymbolCharPat(ref finalBarWidths[i], 0, len, partialParity, rssExtBarWidths, true);
                }

                // A reversed finder is written backwards into 12..10 with unit widths at 9 and 8;
                // a plain one runs forward at 8..10 with unit widths at 11 and 12.
                if (value < 0)
                {
                    finalBarWidths[i][12] = Gs1DataBarAlgorithm.Finders[-value - 1][0];
                    finalBarWidths[i][11] = Gs1DataBarAlgorithm.Finders[-value - 1][1];
                    finalBarWidths[i][10] = Gs1DataBarAlgorithm.Finders[-value - 1][2];
                    finalBarWidths[i][9] = 1;
                    finalBarWidths[i][8] = 1;
                }
                else
                {
                    finalBarWidths[i][8] = Gs1DataBarAlgorithm.Finders[value - 1][0];
                    finalBarWidths[i][9] = Gs1DataBarAlgorithm.Finders[value - 1][1];
                    finalBarWidths[i][10] = Gs1DataBarAlgorithm.Finders[value - 1][2];
                    finalBarWidths[i][11] = 1;
                    finalBarWidths[i][12] = 1;
                }

                // The right character of row i is data field 2i, present only while 2i is below
                // the size; with size 4, row 2 has only a left character. It is laid out backwards
                // from index 13.
                if (ai > (i * 2))
                {
                    rssExtBarWidths = Gs1DataBarAlgorithm.PairWeights[2 * (k - 2) + 1];

                    len = GetVal12(encode, (i * 2));
                    partialParity = SymbolCharPat(ref finalBarWidths[i], 13, len, partialParity, rssExtBarWidths, false);
                }

                i++;
            }

            // The check character value is (size - 3) * 211 plus the accumulated parity, e.g. size
            // 5 with parity 17 gives 439. It fills row 0 positions 0..7, and the parity this call
            // returns is not used.
            SymbolCharPat(ref finalBarWidths[0], 0, ((ai - 3) * 211) + partialParity, symIndex, rssExtBarWidths, true);

            // Rows are Segments over SegmentsPerRow rounded up, e.g. 6 segments give 2 rows, then
            // clamped by the setter.
            this.Segments = ai + 1;
            this.ExpandedStackedRows = (this.Segments / Gs1DataBarEncoder.SegmentsPerRow) + ((this.Segments % Gs1DataBarEncoder.SegmentsPerRow) > 0 ? 1 : 0);

            return finalBarWidths;
        }

        /// <summary>
        /// Returns 42 widths: left character at 0..13, a 14-element check pattern at 14..27 and
        /// right character at 28..41. double.Parse throws FormatException for text that is not a
        /// number.
        /// </summary>
        public static byte[] EncodeRssLimited(string code)
        {
            byte[] finalBarWidths = new byte[42];   // The final result returned by the function
            double checkNumber = double.Parse(code, CultureInfoHelper.CultureToUse);

            // Reduced character value
            long checkChar;

            // Left value
            long mod = (long)(checkNumber / 2013571);

            // The value splits into a left part, its quotient by 2013571, and a right part, the
            // remainder; e.g. 4027143 gives left 2 and right 1. The empty loop below walks
            // Table267 in rows of six, subtracting each row's total at offset 5 until the value
            // falls inside a row, leaving i at that row's start.
            int i = 0;
            
            // Choose the value range for the left value
            for (checkChar = mod; checkChar >= Gs1DataBarAlgorithm.Table267[i + 5]; checkChar -= Gs1DataBarAlgorithm.Table267[i + 5], i += 6)
            {
                // No loop code
            }

            // Offsets 0 and 1 of the chosen row shape the first seven widths and offsets 2 and 3
            // the second seven. Offset 4 splits the in-row value between them: the quotient goes
            // to the first set, the remainder to the second.
            int x = (int)Gs1DataBarAlgorithm.Table267[i + 0];
            int y = (int)Gs1DataBarAlgorithm.Table267[i + 1];
            long mainChar = checkChar / Gs1DataBarAlgorithm.Table267[i + 4];
            long mainChar1 = mainChar;
            byte[] widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 7, y, true);

            // First-set widths go to even positions 0..12, each weighted by LeftWeights at the
            // same position; the running sum is kept mod 89.
            int parity = 0;
            for (int j = 0; j < 7; j++)
            {
                finalBarWidths[j * 2] = widths[j];
                parity += Gs1DataBarAlgorithm.LeftWeights[(j * 2) + 0] * widths[j];
                parity %= 89;
            }

            // In-row remainder for the second set, which fills odd positions 1..13.
            checkChar = checkChar - (Gs1DataBarAlgorithm.Table267[i + 4] * mainChar);

            x = (int)Gs1DataBarAlgorithm.Table267[i + 2];
            y = (int)Gs1DataBarAlgorithm.Table267[i + 3];
            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(checkChar, x, 7, y, false);

            for (int j = 0; j < 7; j++)
            {
                finalBarWidths[(j * 2) + 1] = widths[j];
                parity += Gs1DataBarAlgorithm.LeftWeights[(j * 2) + 1] * widths[j];
                parity %= 89;
            }

            // Right value: subtract off the left part
            mod = (long)(checkNumber - (mod * 2013571));
            // The right part goes through the same row walk; its widths fill 28..41 weighted by
            // RightWeights, so one parity covers both halves.
            i = 0;
            for (checkChar = mod; checkChar >= Gs1DataBarAlgorithm.Table267[i + 5]; checkChar -= Gs1DataBarAlgorithm.Table267[i + 5], i += 6)
            {
                // No loop code
            }

            x = (int)Gs1DataBarAlgorithm.Table267[i + 0];
            y = (int)Gs1DataBarAlgorithm.Table267[i + 1];
            mainChar = mainChar1 = checkChar / Gs1DataBarAlgorithm.Table267[i + 4];
            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 7, y, true);

            for (int j = 0; j < 7; j++)
            {
                finalBarWidths[(j * 2) + (7 * 4)] = widths[j];
                parity += Gs1DataBarAlgorithm.RightWeights[(j * 2) + 0] * widths[j];
                parity %= 89;
            }

            checkChar = checkChar - (Gs1DataBarAlgorithm.Table267[i + 4] * mainChar);

            x = (int)Gs1DataBarAlgorithm.Table267[i + 2];
            y = (int)Gs1DataBarAlgorithm.Table267[i + 3];
            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(checkChar, x, 7, y, false);

            for (int j = 0; j < 7; j++)
            {
                finalBarWidths[(j * 2) + 1 + (7 * 4)] = widths[j];
                parity += Gs1DataBarAlgorithm.RightWeights[(j * 2) + 1] * widths[j];
                parity %= 89;
            }

            // The final parity, 0..88, selects the 14-element block of LimitedCheckPattern
            // starting at parity * 14.
            for (int j = 0; j < 14; j++)
            {
                finalBarWidths[14 + j] = Gs1DataBarAlgorithm.LimitedCheckPattern[(parity * 14) + j];
            }

            return finalBarWidths;
        }

        /// <summary>
        /// Returns 42 widths in six runs: outer left character 0..7, left finder 8..12, inner left
        /// 13..20, inner right 21..28, right finder 29..33 and outer right 34..41. The inner left,
        /// right finder and outer right runs are written in reverse order.
        /// </summary>
        public static byte[] EncodeRss14(string code)
        {
            byte[] finalBarWidths = new byte[42];   // The final result returned by the function

            // Six-entry rows for the inner characters, which carry each half mod 1597: width
            // parameters for two sets, the divisor at offset 4 and the row total at offset 5. The
            // totals 336 + 700 + 480 + 81 add to 1597, so every remainder falls in some row.
            int[] LeftParityTable360 =
            {
                10, 7, 5, 2, 4, 336,
                8, 5, 7, 4, 20, 700,
                6, 3, 9, 6, 48, 480,
                4, 1, 11, 8, 81, 81                  
            };

            // Same row layout for the outer characters, which carry each half divided by 1597.
            // Totals 161 + 800 + 1054 + 700 + 126 add to 2841, and 2841 * 1597 = 4537077, the size
            // of each half.
            int[] LeftParityTable180 =
            {
                12, 8, 4, 1, 1, 161,
                10, 6, 6, 3, 10, 800,
                8, 4, 8, 5, 34, 1054,
                6, 3, 10, 6, 70, 700,
                4, 1, 12, 8, 126, 126
            };

            // Parity weights for the 16 left-half widths; the table below serves the right half,
            // and all sums are kept mod 79.
            int[] WeightTable1597 =
            {
                1, 3, 9, 27,
                2, 6, 18, 54,  
                4, 12, 36, 29,
                8, 24, 72, 58   
            };

            int[] WeightTable1708 =
            {
                16, 48, 65, 37,
                32, 17, 51, 74,
                64, 34, 23, 69,
                49, 68, 46, 59
            };

            int parity = 0;

            double checkNumber = double.Parse(code, CultureInfoHelper.CultureToUse);

            // Unit widths of the two finders are fixed first; the other three elements of each
            // finder come from the parity at the end.
            finalBarWidths[11] = 1;
            finalBarWidths[12] = 1;

            finalBarWidths[29] = 1;
            finalBarWidths[30] = 1;

            // Left half
            long chk = (long)(checkNumber / 4537077.0);
            // The left half is the quotient of the value by 4537077 and the right half the
            // remainder, computed later from val1. Each half then splits by 1597 into an outer and
            // an inner value.
            long val1 = chk;

            // Outer value, e.g. a half of 3200 gives outer 2 and inner 6; plus keeps it so the
            // inner remainder can be recovered afterwards.
            long mod = chk / 1597;
            long plus = mod;
            int i = 0;
            // Row walk: subtracts each row total until mod falls inside a row, e.g. outer 900
            // passes row 0 (161) and stays in row 1 as 739.
            for (; mod >= LeftParityTable180[i + 5]; mod -= LeftParityTable180[i + 5], i += 6)
            {
                // no loop code
            }

            // First width set from offsets 0 and 1, laid out at even positions 0..6.
            int x = LeftParityTable180[i + 0], y = LeftParityTable180[i + 1];
            long mainChar = mod / LeftParityTable180[i + 4];
            long mainChar1 = mainChar;
            byte[] widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, true);

            int j;
            for (j = 0; j < 4; j++)
            {
                finalBarWidths[j * 2] = widths[j];
                parity += WeightTable1597[j * 2] * widths[j];
                parity %= 79;
            }

            // The in-row remainder feeds the second set at odd positions 1..7.
            mod = mainChar1 = mod - (mainChar * LeftParityTable180[i + 4]);
            x = LeftParityTable180[i + 2];
            y = LeftParityTable180[i + 3];
            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, false);

            for (j = 0; j < 4; j++)
            {
                finalBarWidths[1 + (j * 2)] = widths[j];
                parity += WeightTable1597[(j * 2) + 1] * widths[j];
                parity %= 79;
            }

            // Inner value of the left half: the half minus 1597 times its outer value.
            mod = chk - (plus * 1597);

            for (i = 0; (mod >= LeftParityTable360[i + 5]); mod -= LeftParityTable360[i + 5], i += 6)
            {
                // no loop code
            }

            x = LeftParityTable360[i + 0];
            y = LeftParityTable360[i + 1];
            mainChar = mainChar1 = mod / LeftParityTable360[i + 4];

            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, true);

            for (j = 0; j < 4; j++)
            {
                // The inner left character is laid out backwards: first set at 19, 17, 15, 13 and
                // second set at 20, 18, 16, 14.
                finalBarWidths[19 - (j * 2)] = widths[j];
                parity += WeightTable1597[(j * 2) + 1 + 8] * widths[j];
                parity %= 79;
            }

            mod = mainChar1 = mod - (mainChar * LeftParityTable360[i + 4]);
            x = LeftParityTable360[i + 2];
            y = LeftParityTable360[i + 3];

            // Width calculation
            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, false);

            for (j = 0; j < 4; j++)
            {
                finalBarWidths[20 - (j * 2)] = widths[j];
                parity += WeightTable1597[(j * 2) + 8] * widths[j];
                parity %= 79;
            }

            // Right half
            chk = (long)((checkNumber - (val1 * 4537077.0)));
            // The right half's outer and inner values use the same two tables as the left half but
            // are weighted by WeightTable1708.
            plus = mod = chk / 1597;

            for (i = 0; (mod >= LeftParityTable180[i + 5]); mod -= LeftParityTable180[i + 5], i += 6)
            {
                // No loop code
            }

            x = LeftParityTable180[i + 0];
            y = LeftParityTable180[i + 1];
            mainChar = mainChar1 = mod / LeftParityTable180[i + 4];

            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, true);

            for (j = 0; j < 4; j++)
            {
                // The outer right character runs backwards from 41: first set at odd positions
                // down to 35, second set at 40 down to 34.
                finalBarWidths[41 - (j * 2)] = widths[j];
                parity += WeightTable1708[j * 2] * widths[j];
                parity %= 79;
            }

            mod = mainChar1 = mod - (mainChar * LeftParityTable180[i + 4]);
            x = LeftParityTable180[i + 2];
            y = LeftParityTable180[i + 3];

            // Width calculation
            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, false);

            for (j = 0; j < 4; j++)
            {
                finalBarWidths[40 - (j * 2)] = widths[j];
                parity += WeightTable1708[(j * 2) + 1] * widths[j];
                parity %= 79;
            }

            // Inner value of the right half.
            mod = plus = chk - (plus * 1597);

            for (i = 0; (mod >= LeftParityTable360[i + 5]); mod -= LeftParityTable360[i + 5], i += 6)
            {
                //// No loop
            }

            x = LeftParityTable360[i + 0];
            y = LeftParityTable360[i + 1];
            mainChar = mainChar1 = mod / LeftParityTable360[i + 4];

            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, true);

            for (j = 0; j < 4; j++)
            {
                // The inner right character runs forward: first set at 22..28 even, second set at
                // 21..27 odd.
                finalBarWidths[22 + (j * 2)] = widths[j];
                parity += WeightTable1708[(j * 2) + 1 + 8] * widths[j];
                parity %= 79;
            }

            mod = mainChar1 = mod - (mainChar * LeftParityTable360[i + 4]);
            x = LeftParityTable360[i + 2];
            y = LeftParityTable360[i + 3];

            // Width calculation
            widths = Gs1DataBarAlgorithm.CalculateBarsWidths(mainChar1, x, 4, y, false);

            for (j = 0; j < 4; j++)
            {
                finalBarWidths[21 + (j * 2)] = widths[j];
                parity += WeightTable1708[j * 2 + 8] * widths[j];
                parity %= 79;
            }

            // Checksum offset
            if (parity >= 8)
            {
                parity++;
            }

            // Together with the bump above, this moves the parity 0..78 into 0..80 while skipping
            // 8 and 72: 7 stays 7, 8 becomes 9, 70 becomes 71 and 71 becomes 73.
            if (parity >= 72)
            {
                parity++;
            }
            
            // The adjusted parity picks two finder triples from LeftParity: its quotient by 9 for
            // the left finder and its remainder for the right, e.g. 41 gives 4 and 5.
            int q = parity / 9;
            int r = parity % 9;
            for (j = 0; j < 3; j++)
            {
                finalBarWidths[8 + j] = Gs1DataBarAlgorithm.LeftParity[(q * 3) + j];
            }

            for (j = 0; j < 3; j++)
            {
                // The right finder triple is written in reverse at 33..31.
                finalBarWidths[33 - j] = Gs1DataBarAlgorithm.LeftParity[(r * 3) + j];
            }

            return finalBarWidths;
        }

        /// <summary>
        /// Encodes one character value into eight widths at bars[index..index + 7] and returns
        /// parity plus this character's weighted widths, mod 211. The first set is weighted w, 9w,
        /// 81w, 729w and the second 3w, 27w, 243w, 2187w, all mod 211; for w = 1 that is 1, 9, 81,
        /// 96 and 3, 27, 32, 77.
        /// </summary>
        private static int SymbolCharPat(ref byte[] bars, int index, int symValue, int parity, int weight, bool forwardFlag)
        {
            int localWeight = weight;
            int rightWeight = (localWeight * 3) % 211;

            int i;
            // Row walk over Table174 as in the other encoders; offset 4 then splits the in-row
            // value into quotient and remainder.
            for (i = 0; (symValue >= Gs1DataBarAlgorithm.Table174[i + 5]); symValue -= Gs1DataBarAlgorithm.Table174[i + 5], i += 6)
            {// no loop
            }

            int x0 = Gs1DataBarAlgorithm.Table174[i + 0];
            int y0 = Gs1DataBarAlgorithm.Table174[i + 1];
            int mod0 = symValue / Gs1DataBarAlgorithm.Table174[i + 4];
            long modresult = mod0;
            byte[] b0 = Gs1DataBarAlgorithm.CalculateBarsWidths(modresult, x0, 4, y0, false);

            int j;
            for (j = 0; j < 4; j++)
            {
                // Forward order puts the first set at offsets 0, 2, 4, 6; backward puts it at 7,
                // 5, 3, 1, so a backward character is the mirror of a forward one.
                if (forwardFlag) // byte order
                {
                    bars[index + (j * 2)] = b0[j];
                }
                else
                {
                    bars[index + (7 - (j * 2))] = b0[j];
                }

                parity += localWeight * b0[j];
                parity %= 211;
                localWeight = (localWeight * 9) % 211;
            }

            modresult = symValue - (Gs1DataBarAlgorithm.Table174[i + 4] * mod0);
            x0 = Gs1DataBarAlgorithm.Table174[i + 2];
            y0 = Gs1DataBarAlgorithm.Table174[i + 3];
            b0 = Gs1DataBarAlgorithm.CalculateBarsWidths(modresult, x0, 4, y0, true);

            // Second set: forward at offsets 1, 3, 5, 7, backward at 6, 4, 2, 0.
            for (j = 0; j < 4; j++)
            {
                if (forwardFlag)
                {
                    bars[index + 1 + (j * 2)] = b0[j];
                }
                else
                {
                    bars[index + 6 - (j * 2)] = b0[j];
                }

                parity += rightWeight * b0[j];
                parity %= 211;
                rightWeight = (rightWeight * 9) % 211;
            }

            return parity;
        }

        // This function returns the 12-bit value at the given symbol index of a byte array.
        private static int GetVal12(byte[] bitString, int symIndex)
        {
            int cVal;
            // Field n starts at bit 12n, i.e. at byte n * 3 / 2, so even fields begin on a byte
            // boundary and odd ones mid-byte. E.g. field 1 is the low nibble of byte 1 then byte
            // 2; field 2 is byte 3 then the high nibble of byte 4.
            int blen = symIndex * 3 / 2;

            if ((symIndex % 2) == 1)
            {
                cVal = (byte)(bitString[blen] & 15);
                cVal = (cVal << 8) + bitString[blen + 1];
            }
            else
            {
                cVal = bitString[blen];
                cVal = (cVal << 4) + (bitString[blen + 1] >> 4);
            }

            return cVal;
        }

        /// <summary>
        /// Flag bits compared with Gs1DataBarAlgorithm.IsWhat entries: Num, Fnc1 and Alnu are
        /// tested as combinable bits, while Fini is tested by equality and ends a scan.
        /// </summary>
        private enum CharType
        {
            Num = 1,
            Fnc1 = 2,
            Alnu = 4,
            Fini = 128
        }

        // Checks to make sure we are not encoding the ^ symbol char
        internal static int IsSymbolSepatator(string text)
        {
            // Scans the whole text and returns the index of the first '^'.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '^')
                {
                    return i;
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Packs code into bitField and returns the size in 12-bit fields from InsertPad, or -1.
        /// Each handler either consumes characters, or writes a latch and returns another mode
        /// without consuming. In the latter case the loop hands the same character to the next
        /// handler.
        /// </summary>
        private int Pack(string code, byte[] bitField)
        {
            EncodeT encode = new EncodeT
            {
                Data = code,
                BitField = bitField,
                DataIndex = 0,
                BitIndex = 0
            };

            // Bit 0 is skipped, so the header starts at bit 1 and bit 0 keeps the zero of the new
            // array.
            encode.BitIndex++;
            // DoLinMethods writes the header, may consume a compressed prefix, and returns Num in
            // every path, so packing continues in numeric mode.
            encode.Mode = this.DoLinMethods(encode.Data, ref encode.DataIndex, ref encode.BitField, ref encode.BitIndex);
            
            // Stops on Fini, or as soon as any bit write has failed.
            while ((encode.Mode != Gs1DataBarAlgorithm.Mode.Fini) && !this.errorOccurred)
            {
                switch (encode.Mode)
                {
                    case Gs1DataBarAlgorithm.Mode.Num:
                        encode.Mode = this.ProcNum(ref encode);
                        break;

                    case Gs1DataBarAlgorithm.Mode.Alnu:
                        encode.Mode = this.ProcAlnu(ref encode);
                        break;

                    case Gs1DataBarAlgorithm.Mode.Iso:
                        encode.Mode = this.ProcIso(ref encode);
                        break;

                    // Any other mode ends packing with -1.
                    default:
                        return -1;
                }
            }

            return this.InsertPad(ref encode);
        }

        /// <summary>
        /// Fills the bits left in the last field with repeats of the 5-bit pattern 00100, cut to
        /// fit, and returns the size in fields, or -1 beyond 252 bits. E.g. BitIndex 40 gives size
        /// 4 and 8 free bits: 00100 then 001.
        /// </summary>
        private int InsertPad(ref EncodeT encode)
        {
            int size = 0;
            int unused = GetUnusedBitCnt(encode.BitIndex, ref size);
            if (unused < 0)
            {
                return -1;
            }

            while (unused >= 5)
            {
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 5, 4);
                encode.BitIndex += 5;
                unused -= 5;
            }

            if (unused > 0)
            {
                // Shifting 4 right by 5 - unused gives the top bits of 00100: 3 bits → 001, 4 bits
                // → 0010, 1 or 2 bits → zeros.
                var fillNum = 4 >> (5 - unused);
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, unused, fillNum);
                encode.BitIndex += unused;
            }

            return size;
        }

        /// <summary>
        /// ISO-mode handler: emits one character in 5, 7 or 8 bits, or writes a latch to numeric or
        /// alphanumeric when the lookahead favours it; returns the mode for the next call.
        /// </summary>
        private Gs1DataBarAlgorithm.Mode ProcIso(ref EncodeT encode)
        {
            int ch = encode.Data[encode.DataIndex];
            int t = Gs1DataBarAlgorithm.IsWhat[ch];
            if (t == (int)CharType.Fini)
            {
                return Gs1DataBarAlgorithm.Mode.Fini;
            }

            int numRunLen;
            int numVal = 0;
            // Lookahead runs only for characters alphanumeric mode can hold that are not
            // Fnc1-flagged. numVal counts leading digits: it grows during the run and is negated
            // at the first non-digit, so later characters no longer change it.
            if (((t & (int)CharType.Alnu) != 0) && ((t & (int)CharType.Fnc1) == 0))
            {
                if ((t & (int)CharType.Num) != 0)
                {
                    numVal = 1;
                }

                // Reads up to nine more characters, stopping early at the end marker or at a
                // character alphanumeric mode cannot hold.
                for (numRunLen = 1; numRunLen < 10; numRunLen++)
                {
                    int tt = Gs1DataBarAlgorithm.IsWhat[(int)encode.Data[encode.DataIndex + numRunLen]];
                    if (tt == (int)CharType.Fini)
                    {
                        // At the end of data, four or more leading digits latch to numeric with
                        // 000; otherwise five or more characters latch to alphanumeric with 00100;
                        // shorter tails stay in ISO.
                        if ((numVal >= 4) || (numVal <= -4))
                        {
                            this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 3, 0);
                            encode.BitIndex += 3;
                            return Gs1DataBarAlgorithm.Mode.Num;
                        }

                        if (numRunLen >= 5)
                        {
                            this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 5, 4);
                            encode.BitIndex += 5;
                            return Gs1DataBarAlgorithm.Mode.Alnu;
                        }

                        break;
                    }

                    if ((tt & (int)CharType.Num) != 0)
                    {
                        if (numVal > 0)
                        {
                            numVal++;
                        }
                    }
                    else if (numVal > 0)
                    {
                        numVal = -numVal;
                    }

                    if ((tt & (int)CharType.Alnu) == 0)
                    {
                        break;
                    }
                }

                // Ten holdable characters in a row force a latch: to numeric when at least four
                // lead as digits, e.g. "1234ABCDEF", otherwise to alphanumeric.
                if (numRunLen == 10)
                {
                    if ((numVal >= 4) || (numVal <= -4))
                    {
                        this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 3, 0);
                        encode.BitIndex += 3;
                        return Gs1DataBarAlgorithm.Mode.Num;
                    }

                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 5, 4);
                    encode.BitIndex += 5;
                    return Gs1DataBarAlgorithm.Mode.Alnu;
                }
            }

            // No latch was taken, so the character is consumed here.
            encode.DataIndex++;
            if ((t & (int)CharType.Num) != 0)
            {
                // Digits take 5 bits as value + 5, so '0'..'9' → 5..14; a Fnc1-flagged numeric
                // character becomes 15 and switches to numeric.
                if ((t & (int)CharType.Fnc1) != 0)
                {
                    ch = 15;
                    encode.Mode = Gs1DataBarAlgorithm.Mode.Num;
                }
                else
                {
                    ch = (ch + 5) - 48;
                }

                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 5, ch);
                encode.BitIndex += 5;
            }
            else if ((ch >= 65) && (ch <= 90))
            {
                // Uppercase letters take 7 bits as 64..89 and lowercase as 90..115, e.g. 'A' → 64,
                // 'a' → 90.
                ch += 64 - 65;
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 7, ch);
                encode.BitIndex += 7;
            }
            else if ((ch >= 97) && (ch <= 122))
            {
                ch += 90 - 97;
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 7, ch);
                encode.BitIndex += 7;
            }
            else
            {
                // Everything else takes 8 bits: space 252, '^' 253 with a switch to numeric, '_'
                // 251. Other codes shift by range, e.g. ':' (58) → 245, '%' (37) → 234, '!' (33) →
                // 232.
                if (ch == 32)
                {
                    ch = 252;
                }
                else if (ch == 94)
                {
                    ch = 253;
                    encode.Mode = Gs1DataBarAlgorithm.Mode.Num;
                }
                else if (ch == 95)
                {
                    ch = 251;
                }
                else if (ch >= 58)
                {
                    ch += 245 - 58;
                }
                else if (ch >= 37)
                {
                    ch += 234 - 37;
                }
                else
                {
                    ch += 232 - 33;
                }

                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 8, ch);
                encode.BitIndex += 8;
            }

            return encode.Mode;
        }

        /// <summary>
        /// Alphanumeric-mode handler: latches to ISO for a character this mode cannot hold, or to
        /// numeric ahead of a digit run; otherwise it encodes one character.
        /// </summary>
        private Gs1DataBarAlgorithm.Mode ProcAlnu(ref EncodeT encode)
        {
            int ch = encode.Data[encode.DataIndex];
            int t = Gs1DataBarAlgorithm.IsWhat[ch];
            if (t == (int)CharType.Fini)
            {
                return Gs1DataBarAlgorithm.Mode.Fini;
            }

            // The 00100 latch consumes nothing, so ProcIso receives this same character next.
            if ((t & (int)CharType.Alnu) == 0)
            {
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 5, 4);
                encode.BitIndex += 5;
                return Gs1DataBarAlgorithm.Mode.Iso;
            }

            // The digit-run check needs the current and next characters both free of Fnc1, and
            // reads up to five more.
            if (((t & (int)CharType.Num) != 0) && (((t | Gs1DataBarAlgorithm.IsWhat[(int)encode.Data[encode.DataIndex + 1]]) & (int)CharType.Fnc1) == 0))
            {
                int numRunLen;
                for (numRunLen = 1; numRunLen < 6; numRunLen++)
                {
                    int tt = Gs1DataBarAlgorithm.IsWhat[(int)encode.Data[encode.DataIndex + numRunLen]];
                    if (tt == (int)CharType.Fini)
                    {
                        // At the end of data, a run of four or more digits latches to numeric; six
                        // digits in a row latch whatever follows.
                        if (numRunLen < 4)
                        {
                            break;
                        }

                        this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 3, 0);
                        encode.BitIndex += 3;
                        return Gs1DataBarAlgorithm.Mode.Num;
                    }

                    if ((tt & (int)CharType.Num) == 0)
                    {
                        break;
                    }
                }

                if (numRunLen == 6)
                {
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 3, 0);
                    encode.BitIndex += 3;
                    return Gs1DataBarAlgorithm.Mode.Num;
                }
            }

            encode.DataIndex++;
            if ((t & (int)CharType.Num) != 0)
            {
                if ((t & (int)CharType.Fnc1) != 0)
                {
                    ch = 15;
                    encode.Mode = Gs1DataBarAlgorithm.Mode.Num;
                }
                else
                {
                    // Digits take 5 bits as 5..14, the same values as in ISO mode.
                    ch = (ch + 5) - 48;
                }

                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 5, ch);
                encode.BitIndex += 5;
            }
            else
            {
                // Other characters take 6 bits as a code plus 32: '^' → 63 with a switch to
                // numeric; codes from 65 count from 0, e.g. 'C' → 34; codes from 44 count from 27,
                // e.g. ',' → 59; anything lower → 58.
                if (ch == 94)
                {
                    ch = 31;
                    encode.Mode = Gs1DataBarAlgorithm.Mode.Num;
                }
                else if (ch >= 65)
                {
                    ch -= 65;
                }
                else if (ch >= 44)
                {
                    ch += 27 - 44;
                }
                else
                {
                   ch = 26;
                }

                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 6, ch + 32);
                encode.BitIndex += 6;
            }

            return encode.Mode;
        }

        /// <summary>
        /// Numeric handler: packs two digits, or a digit and a Fnc1-flagged character taken as 10,
        /// into 7 bits as a * 11 + b + 8, e.g. "45" → 57. The largest pairs give 117 and 127, so
        /// all fit in 7 bits.
        /// </summary>
        private Gs1DataBarAlgorithm.Mode ProcNum(ref EncodeT encode)
        {
            int size = 0;
            int thisCh = encode.Data[encode.DataIndex];
            int thisType = Gs1DataBarAlgorithm.IsWhat[thisCh];
            int unused;
            // At the end marker the field is closed with at most four zero bits; when
            // GetUnusedBitCnt returns -1 nothing is written here and InsertPad reports it.
            if ((thisType == (int)CharType.Fini) || (encode.DataIndex == encode.Data.Length - 1))
            {
                unused = GetUnusedBitCnt(encode.BitIndex, ref size);
                if (unused > 4)
                {
                    unused = 4;
                }

                if (unused > 0)
                {
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, unused, 0);
                    encode.BitIndex += unused;
                }

                return Gs1DataBarAlgorithm.Mode.Fini;
            }

            // A non-digit gets the 4-bit latch 0000 to alphanumeric and is left for ProcAlnu.
            if ((thisType & (int)CharType.Num) == 0)
            {
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 4, 0);
                encode.BitIndex += 4;
                return Gs1DataBarAlgorithm.Mode.Alnu;
            }

            int nextCh = encode.Data[encode.DataIndex + 1];
            int nextType = Gs1DataBarAlgorithm.IsWhat[nextCh];
            // A lone final digit: with 4 to 6 bits left in the last field it takes 4 bits as digit
            // + 1 plus zero fill, e.g. '7' → 8; otherwise it is paired with 10 in 7 bits, e.g. '7'
            // → 95.
            if ((nextType == (int)CharType.Fini) && ((thisType & (int)CharType.Fnc1) == 0))
            {
                encode.DataIndex++;
                unused = GetUnusedBitCnt(encode.BitIndex, ref size);
                if ((unused >= 4) && (unused < 7))
                {
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 4, ((thisCh + 1) - 48));
                    unused -= 4;
                    if (unused > 0)
                    {
                        this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex + 4, unused, 0);
                    }

                    encode.BitIndex += 4 + unused;
                }
                else
                {
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 7, ((thisCh - 48) * 11) + 10 + 8);
                    encode.BitIndex += 7;
                    unused -= 7;
                    // Zero fill after the pair: a remainder above 4 or below 0 becomes 4, so 10
                    // free bits leave 3 zero bits.
                    if ((unused > 4) || (unused < 0))
                    {
                        unused = 4;
                    }

                    if (unused > 0)
                    {
                        this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, unused, 0);
                        encode.BitIndex += unused;
                    }
                }

                return Gs1DataBarAlgorithm.Mode.Fini;
            }

            // Two Fnc1-flagged characters in a row, or a non-digit next, cannot form a pair, so
            // the mode latches to alphanumeric with 0000 without consuming.
            if (((thisType & nextType & (int)CharType.Fnc1) != 0) || ((nextType & (int)CharType.Num) == 0))
            {
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 4, 0);
                encode.BitIndex += 4;
                return Gs1DataBarAlgorithm.Mode.Alnu;
            }

            encode.DataIndex += 2;
            if ((thisType & (int)CharType.Fnc1) != 0)
            {
                thisCh = 10;
            }
            else
            {
                thisCh -= 48;
            }

            if ((nextType & (int)CharType.Fnc1) != 0)
            {
                nextCh = 10;
            }
            else
            {
                nextCh -= 48;
            }

            this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref encode.BitField, encode.BitIndex, 7, (thisCh * 11) + nextCh + 8);
            encode.BitIndex += 7;
            return Gs1DataBarAlgorithm.Mode.Num;
        }

        // Return the number of unused bits in the symbol, and a recommended size for symbol (in fields of 12 bits).
        // Returns -1 if data is too large to fit in the symbol.
        private static int GetUnusedBitCnt(int iBit, ref int size)
        {
            // Size is the bit count rounded up to 12-bit fields, at least 3, and the result is the
            // free bits in the last field. E.g. 50 bits → 5 fields with 10 free; 20 bits → 3
            // fields with 16 free; past 252 bits, -1.
            size = 0;

            if (iBit <= 252)
            {
                if ((size = (iBit + 11) / 12) < 3)
                {
                    size = 3;	// Min size always 36 bits
                }

                if (((size + 1 + 22) % 22) == 1)
                {
                    size++;
                }

                return (size * 12) - iBit;
            }

            return -1;			// data too large for any symbol
        }

        /// <summary>
        /// Writes the header that chooses how the start of the data is compressed, consuming the
        /// matching characters. Lengths count the '\0' added by EncodeRssExtended: 27 means 26 real
        /// characters, i.e. "01", 14 digits, a four-character tag and six digits.
        /// </summary>
        private Gs1DataBarAlgorithm.Mode DoLinMethods(string code, ref int iStr, ref byte[] bitField, ref int iBit)
        {
            // The six characters after the tag, parsed below as refVal; empty for shorter input.
            string substr = string.Empty;
            if (code.Length >= 26)
            {
                substr = code.Substring(20, 6) + '\0';
            }

            if ((code.Length >= 16) && code.StartsWith("01", StringComparison.CurrentCultureIgnoreCase))
            {
                // Parsed before the format checks. A substring that is not a number matches no
                // weight form.
                long refVal;
                // Text that does not parse gives long.MaxValue, which fails every refVal bound
                // below.
                if (!long.TryParse(string.IsNullOrEmpty(substr) ? "0" : substr, NumberStyles.Integer, CultureInfoHelper.CultureToUse, out refVal))
                {
                    refVal = long.MaxValue;
                }

                // GTIN with all of 310X coding in AI syntax
                if ((code[2] == '9') && (code.Length == 27) && (code[16] == '3') && (code[17] == '1') && (code[18] == '0') && (code[19] == '3') && (refVal <= 32767))
                {
                    // Header 0100; iStr skips "01" and the '9' the test already fixes, then twelve
                    // digits go as four 10-bit triplets and refVal as 15 bits. The final +11 skips
                    // index 15, the tag and the six digits, leaving iStr at the '\0'.
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 4, 4);
                    iBit = iBit + 4;
                    iStr = iStr + 3;
                    this.Convert12To40Bits(code, ref iStr, ref bitField, ref iBit);
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 15, (int)refVal);
                    iBit = iBit + 15;
                    iStr = iStr + 11;
                }
                else if ((code[2] == '9') && (code.Length == 27) && (code[16] == '3') && (code[17] == '2') && (code[18] == '0') && (code[19] == '2') && (refVal <= 9999))
                {
                    // GTIN plus 3202 with value <= 9999
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 4, 5);
                    // Header 0101, shared with the next branch; this form carries values 0..9999
                    // directly.
                    iBit = iBit + 4;
                    iStr = iStr + 3;
                    this.Convert12To40Bits(code, ref iStr, ref bitField, ref iBit);
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 15, (int)refVal);
                    iBit = iBit + 15;
                    iStr = iStr + 11;
                }
                else if ((code[2] == '9') && (code.Length == 27) && (code[16] == '3') && (code[17] == '2') && (code[18] == '0') && (code[19] == '3') && (refVal <= 22767))
                {
                    // GTIN plus 3203 with value <= 22767
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 4, 5);
                    iBit = iBit + 4;
                    iStr = iStr + 3;
                    this.Convert12To40Bits(code, ref iStr, ref bitField, ref iBit);
                    // Adding 10000 keeps the two forms apart in one 15-bit field, e.g. 000250 →
                    // 10250; the bound 22767 keeps the sum at most 32767.
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 15, (int)refVal + 10000);
                    iBit = iBit + 15;
                    iStr = iStr + 11;
                }
                else if ((code[2] == '9') && (code.Length >= 21) && (code[16] == '3') && (code[17] == '9') && (code[18] == '2') && (code[19] >= '0' && code[19] <= '3'))
                {
                    // GTIN with AI 392X in AI syntax
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 7, 48);
                    // 7-bit header 48, twelve digits, then the tag's last digit in 2 bits; iStr
                    // ends at 20 and the remaining characters are packed in numeric mode.
                    iBit = iBit + 7;
                    iStr = iStr + 3;
                    this.Convert12To40Bits(code, ref iStr, ref bitField, ref iBit);
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 2, code[19] - 48);
                    iBit = iBit + 2;
                    iStr = iStr + 5;
                }
                else if ((code[2] == '9') && (code.Length >= 24) && (code[16] == '3') && (code[17] == '9') && (code[18] == '3') && (code[19] >= '0' && code[19] <= '3'))
                {
                    // GTIN with AI 393X in AI syntax
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 7, 52);
                    iBit = iBit + 7;
                    iStr = iStr + 3;
                    this.Convert12To40Bits(code, ref iStr, ref bitField, ref iBit);
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 2, code[19] - 48);
                    iBit = iBit + 2;
                    iStr = iStr + 5;
                    // As the branch above but with header 52, plus the three digits at 20..22 as
                    // 10 bits, leaving iStr at 23.
                    substr = code.Substring(20, 3) + '\0';
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 10, int.Parse(substr.ToString(CultureInfoHelper.CultureToUse), CultureInfoHelper.CultureToUse));
                    iBit = iBit + 10;
                    iStr = iStr + 3;
                }
                else
                {
                    // GTIN followed by weight and (possibly) date
                    if ((code[2] == '9') && (code.Length == 27) && (code[16] == '3'))
                    {
                        // A tag starting "310" or "320" with a value up to 99999 takes the 7-bit
                        // header 56 or 57, chosen by the tag's second digit.
                        if ((code[17] == '1') || (code[17] == '2'))
                        {
                            if ((code[18] == '0' && refVal <= 99999))
                            {
                                int Holder = 56 + ((code[17] - 49) * 1);
                                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 7, Holder);
                                iBit = iBit + 7;
                                iStr = iStr + 3;
                                this.Convert12To40Bits(code, ref iStr, ref bitField, ref iBit);

                                // The tag's fourth digit becomes the hundred-thousands place, e.g.
                                // 3102 with 001234 → 201234; the maximum 999999 fits in 20 bits.
                                refVal = refVal + ((code[19] - 48) * 100000);

                                // Written as the top 4 bits and the low 16 bits, e.g. 201234 → 3
                                // and 4626.
                                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 4, (int)(refVal >> 16));
                                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit + 4, 16, (int)(refVal & 0xFFFF));
                                iBit = iBit + 20;
                                iStr = iStr + 11;
                                // The fixed value 38400 fills the 16-bit field that the
                                // 35-character form below fills from GetIntOfDate.
                                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 16, 38400);
                                iBit = iBit + 16;

                                return Gs1DataBarAlgorithm.Mode.Num;
                            }
                        }
                    }

                    // Length 35 adds "1" plus an odd digit and six digits after the weight; the
                    // header adds both choices to 56, e.g. tag 320x with "15" at 26..27 gives 56 +
                    // 4 + 1 = 61.
                    if ((code[2] == '9') && (code.Length == 35) && (code[16] == '3'))
                    {
                        if ((code[17] == '1') || (code[17] == '2'))
                        {
                            if ((code[18] == '0') && (refVal <= 99999) && (code[26] == '1'))
                            {
                                if ((code[27] == '1') || (code[27] == '3') || (code[27] == '5') || (code[27] == '7'))
                                {
                                    // Add them together
                                    int Holder = 56 + ((code[27] - 49) * 1) + ((code[17] - 49) * 1);
                                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 7, Holder);
                                    iBit = iBit + 7;
                                    iStr = iStr + 3;
                                    this.Convert12To40Bits(code, ref iStr, ref bitField, ref iBit);

                                    refVal = refVal + ((code[19] - 48) * 100000);

                                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 4, (int)(refVal >> 16));

                                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit + 4, 16, (int)(refVal & 0xFFFF));
                                    iBit = iBit + 20;
                                    iStr = iStr + 11;

                                    // The date digits start two past iStr, skipping the two
                                    // characters at 26..27; iStr then ends at 34, the '\0'.
                                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 16, GetIntOfDate(code, iStr + 2));
                                    iBit = iBit + 16;
                                    iStr = iStr + 8;

                                    return Gs1DataBarAlgorithm.Mode.Num;
                                }
                            }
                        }
                    }

                    // Else, just encode the entire string with data set 6
                    this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 3, 4);
                    // Fallback for "01" input: header 100, then the thirteen digits at 2..14 as 4
                    // + 40 bits.
                    iBit = iBit + 3;
                    iStr = iStr + 2;

                    // Pack sets of 3 digits into 10 bits
                    this.Convert13To44Bits(code, ref iStr, ref bitField, ref iBit);
                    // Steps over the character at index 15 without encoding it; the rest is packed
                    // in numeric mode.
                    iStr = iStr + 1;
                }
            }
            else
            {
                // Data not starting with "01" gets header 0000 and is packed from index 0.
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 4, 0);
                iBit = iBit + 4;
            }

            return Gs1DataBarAlgorithm.Mode.Num;
        }

        /// <summary>
        /// Packs six digits starting at index as YY * 384 + (MM - 1) * 32 + DD, e.g. "240315" →
        /// 9216 + 64 + 15 = 9295.
        /// </summary>
        private static int GetIntOfDate(string str, int index)
        {
            int Val;
            Val = ((str[index + 0] - 48) * 10) + (str[index + 1] - 48);
            Val *= 384;

            int val1 = ((str[index + 2] - 48) * 10) + (str[index + 3] - 48) - 1;
            Val += val1 * 32;

            int val2 = ((str[index + 4] - 48) * 10) + (str[index + 5] - 48);
            Val += val2;
            return Val;
        }

        /// <summary>
        /// Each group of three digits becomes one 10-bit value 0..999, so twelve digits take 40
        /// bits, advancing iStr and iBit as it goes.
        /// </summary>
        private void Convert12To40Bits(string code, ref int iStr, ref byte[] bitField, ref int iBit)
        {
            for (int i = 0; i < 4; i++)
            {
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 10, ((code[iStr + 0] - 48) * 100) + ((code[iStr + 1] - 48) * 10) + code[iStr + 2] - 48);
                iBit = iBit + 10;
                iStr = iStr + 3;
            }
        }

        /// <summary>
        /// The first digit alone takes 4 bits and twelve more go as triplets: 13 digits in 44 bits.
        /// </summary>
        private void Convert13To44Bits(string str, ref int iStr, ref byte[] bitField, ref int iBit)
        {
            int i;

            this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 4, str[iStr + 0] - 48);
            iBit = iBit + 4;
            iStr = iStr + 1;
            for (i = 0; i < 4; i++)
            {
                this.errorOccurred |= Gs1DataBarAlgorithm.PutBits(ref bitField, iBit, 10, ((str[iStr + 0] - 48) * 100) + ((str[iStr + 1] - 48) * 10) + str[iStr + 2] - 48);
                iBit = iBit + 10;
                iStr = iStr + 3;
            }
        }

        /// <summary>
        /// Returns the index of the first character whose IsWhat entry is 0, stopping at the first
        /// Fini entry; 0 when none is found.
        /// </summary>
        private static int Check2dData(string dataStr)
        {
            int charIndex;
            for (charIndex = 0; charIndex < dataStr.Length; charIndex++)
            {
                if (Gs1DataBarAlgorithm.IsWhat[(int)dataStr[charIndex]] == (int)CharType.Fini)
                {
                    break;
                }

                if (Gs1DataBarAlgorithm.IsWhat[(int)dataStr[charIndex]] == 0)
                {
                    return charIndex;
                }
            }

            return 0;
        }

        /// <summary>
        /// Backing field for ExpandedStackedRows; 1 before any extended encoding.
        /// </summary>
        private int expandedStackedRows = 1;

        /// <summary>
        /// Cursor state shared by Pack and the mode handlers: a read index into the data, a write
        /// index into the bit field, and the current mode.
        /// </summary>
        private class EncodeT
        {
            internal string Data; // Data of Encoding
            internal int DataIndex; // Index into the data for encoding
            internal byte[] BitField; // The final encoded bit array
            internal int BitIndex; // Index into the bit for encoding
            internal Gs1DataBarAlgorithm.Mode Mode; // Mode of Encoding for this piece of data
        }
    }
}
