/*
 * Turns a row of 65 four-state bars into a decimal digit string, and finds the symbol's corners in
 * the image. ParseBits runs the decode: GetSymbolLetters yields one letter per bar, and the
 * letters become ten 13-bit characters. The static DecodeTable and FcsTable map those characters
 * to ten codewords and an 11-bit check value. The codewords are then folded into a 13-byte
 * big-endian number that must match CalculateFcs, and DecodeBinary takes 20 fixed digits and up to
 * 11 optional digits off that number. ExtractSymbolPoints works apart from this, comparing bar
 * ends near each end of the symbol through FindSymbolLeft and FindSymbolRight. The byte helpers
 * change their array in place, so the order of their calls matters.
 */
namespace Synetors.Controls.Barcodes
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// This class is an intelligent mail decoder.
    /// </summary>
    internal class IntelligentMailDecoder : MailDecoder
    {
        #region Constants

        /// <summary>
        /// Number of bars in a symbol; GetSymbolLetters requires exactly this many letters and
        /// ConvertLettersToCharacters reads exactly this many.
        /// </summary>
        private const int SymbolBarsNumber = 65;
        /// <summary>
        /// Size of the 13-bit value space that BuildCodewords walks through to fill the tables.
        /// </summary>
        private const int CodewordsNumber = 8192;

        /// <summary>
        /// Maps the bar values from GetBar (1 to 4) to letters that ConvertLettersToCharacters
        /// reads back: 'A' and 'F' set the ascender bit, 'D' and 'F' set the descender bit, 'T'
        /// sets neither.
        /// </summary>
        private static readonly Dictionary<int, char> Letters;

        /// <summary>
        /// Maps a 13-bit character to its codeword number (0 to 1364); a character missing from it
        /// makes ConvertCharactersToCodewords fail.
        /// </summary>
        private static readonly Dictionary<int, int> DecodeTable;

        /// <summary>
        /// For each DecodeTable key, 0 if the character was entered as enumerated and 1 if it is
        /// the 13-bit complement; these flags become the low ten bits of the check value.
        /// </summary>
        private static readonly Dictionary<int, int> FcsTable;

        #endregion // Constants

        #region Constructor

        /// <summary>
        /// Initializes static members of the <see cref="IntelligentMailDecoder"/> class.
        /// </summary>
        static IntelligentMailDecoder()
        {
            Letters = new Dictionary<int, char>();
            Letters[1] = 'T';
            Letters[2] = 'A';
            Letters[3] = 'D';
            Letters[4] = 'F';
            
            DecodeTable = new Dictionary<int, int>();
            FcsTable = new Dictionary<int, int>();
            // The 5-bit characters take codewords 0 to 1286 and the 2-bit ones 1287 to 1364, so
            // every codeword below 1365 has entries, matching the base 1365 in
            // ConvertCodewordsToBinary. Complements have 8 or 11 set bits, so they never overwrite
            // an entry of either call.
            BuildCodewords(5, 0, 1286);
            BuildCodewords(2, 1287, 1364);
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// Determines whether two/four points distances are valid.
        /// </summary>
        /// <param name="ascTrackHeight">Height of the asc track.</param>
        /// <param name="ascTrackDscHeight">Height of the asc + dsc tracks.</param>
        /// <returns>True if the difference between asc/desc track distances is invalid, so there are only two/four points in the code.</returns>
        internal override bool ArePointsDistancesValid(float ascTrackHeight, float ascTrackDscHeight)
        {
            // Also guarantees that descTrackHeight below is positive.
            if (ascTrackDscHeight <= ascTrackHeight)
            {
                return false;
            }

            // With asc 10 and combined 14: desc 4, remainder 6, and 4 <= 6 passes. With combined
            // 17: desc 7, remainder 3, half the smaller 1.5, and |7 - 3| = 4 fails. With combined
            // 15.5: desc 5.5, remainder 4.5, and 1 <= 2.25 passes.
            float descTrackHeight = ascTrackDscHeight - ascTrackHeight;
            float ascTrackAddDscHeight = ascTrackHeight - descTrackHeight;
            float halfMinTrackHeight = Math.Min(descTrackHeight, ascTrackAddDscHeight) / 2;

            // Passes when the descender part is no longer than the remainder, or when the two
            // differ by at most half the smaller one.
            return descTrackHeight <= ascTrackAddDscHeight ||
                   Math.Abs(descTrackHeight - ascTrackAddDscHeight) <= halfMinTrackHeight;
        }

        /// <summary>
        /// Extracts the symbol points.
        /// </summary>
        /// <param name="startEnd">The start/end positions of the symbol.</param>
        /// <param name="elementsNumber">The number of symbol elements.</param>
        /// <param name="vals">The values of the current decoding area.</param>
        /// <param name="index">The linear index of the current row/column.</param>
        /// <param name="isReversed">If true the symbol was read from right/bottom to left/top.</param>
        /// <returns>Four <c>PointFloat</c> points of the symbol if they are found, otherwise null.</returns>
        internal override SymbolPoints ExtractSymbolPoints(int[] startEnd, int elementsNumber, byte[][] vals, int index, ref bool isReversed)
        {
            // Only a run count of exactly 129 (65 bars and the 64 gaps between them) is examined;
            // other counts yield an empty SymbolPoints, while a failed pixel read below yields
            // null.
            if (elementsNumber != MinSymbolElements)
            {
                return new SymbolPoints();
            }

            // Average run width, e.g. startEnd 100 and 358 give 258 / 129 = 2.0 pixels; the corner
            // searches use it as the tolerance for height differences.
            double moduleWidth = (double)(startEnd[1] - startEnd[0]) / elementsNumber;

            byte[] row = Zone.GetRowByIndex(vals, ref this.DebugPoints, index);
            // Pixel lengths of the 129 runs from startEnd[0], beginning with colour 0; the corner
            // searches add these lengths to step from bar to bar.
            int[] charPixels = BarcodeDecoder.GetCharPixels(row, startEnd[0], MinSymbolElements, 0);

            if (charPixels == null)
            {
                return null;
            }

            // Each corner is searched independently and may be null when no bar near that end
            // differs in height from the outermost one; the points are packed into SymbolPoints
            // regardless, and isReversed is not changed.
            PointFloat topLeft = this.FindSymbolLeft(charPixels, startEnd, index, vals, moduleWidth, true);
            PointFloat topRight = this.FindSymbolRight(charPixels, startEnd, index, vals, moduleWidth, true);

            PointFloat bottomLeft = this.FindSymbolLeft(charPixels, startEnd, index, vals, moduleWidth, false);
            PointFloat bottomRight = this.FindSymbolRight(charPixels, startEnd, index, vals, moduleWidth, false);

            return new SymbolPoints(topLeft, topRight, bottomRight, bottomLeft);
        }

        /// <summary>
        /// Parses the row/column bits.
        /// </summary>
        /// <param name="bits">The row/column bits.</param>
        /// <param name="isReversed">If true the row/column was read from the right/bottom to the left/top.</param>
        /// <returns>The data string if it was parsed successfully, otherwise null.</returns>
        internal override string ParseBits(byte[][] bits, bool isReversed)
        {
            // Fewer than 129 runs cannot hold 65 bars; longer input is rejected later by the
            // letter count.
            if (bits[0].Length < MinSymbolElements)
            {
                return null;
            }

            string symbolLetters = GetSymbolLetters(bits, isReversed);
            if (symbolLetters == null)
            {
                return null;
            }

            // Every later stage can reject with null, so a decode succeeds only when each
            // character is a table entry, the codeword limits hold and the recomputed check value
            // matches.
            int[] characters = ConvertLettersToCharacters(symbolLetters);
            int fcs = 0;
            // fcs must start at 0 because ConvertCharactersToCodewords only ORs bits into it.
            int[] codewords = ConvertCharactersToCodewords(characters, ref fcs);
            if (codewords == null)
            {
                return null;
            }

            byte[] bytes = ConvertCodewordsToBinary(codewords, fcs);
            if (bytes == null)
            {
                return null;
            }

            return DecodeBinary(bytes);
        }

        /// <summary>
        /// Determines whether the number of bars in the symbol is proper.
        /// </summary>
        /// <param name="elementsNumber">The number of bars in the symbol.</param>
        /// <returns>
        /// True if <paramref name="elementsNumber"/> is equal to <see cref="LinearBarcodeDecoder.MinSymbolElements"/> property, false otherwise.
        /// </returns>
        internal override bool AreBarsProperNumber(int elementsNumber)
        {
            return elementsNumber == this.MinSymbolElements;
        }

        #endregion // Public Methods

        #region Properties

        /// <summary>
        /// Gets the min symbol elements.
        /// </summary>
        /// <value>The min symbol elements.</value>
        internal override int MinSymbolElements
        {
            get { return 129; }
        }

        #endregion // Properties

        #region Private Methods

        /// <summary>
        /// Finds the symbol left.
        /// </summary>
        /// <param name="elementsConsequence">The elements consequence, such as black-white-black, etc.</param>
        /// <param name="startEnd">The start/end points of the symbol.</param>
        /// <param name="index">The linear index of the current row/column.</param>
        /// <param name="vals">The values of the current decoding area.</param>
        /// <param name="moduleWidth">Width of the module.</param>
        /// <param name="isAboveTheTrack">If true the left top/bottom point must be found.</param>
        /// <returns>The <see cref="PointFloat"/> representing the requested point.</returns>
        private PointFloat FindSymbolLeft(int[] elementsConsequence, int[] startEnd, int index, byte[][] vals, double moduleWidth, bool isAboveTheTrack)
        {
            if (elementsConsequence.Length != MinSymbolElements)
            {
                return null;
            }

            int width = vals[0].Length;
            int height = vals.Length;

            bool found = false;

            switch (Zone.ScanOrientation)
            {
                case SymbolOrientation.Horizontal:
                    // Horizontal scan: the reference is the top or bottom end of the first bar, at
                    // column startEnd[0] on row index.
                    PointInt firstTop = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindTopPoint(startEnd[0], index, 0, true, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindBottomPoint(startEnd[0], index, height, true, vals, moduleWidth);
                    PointInt nextTop = new PointInt();

                    // 129 / 4 = 32, so i takes 0, 2, ..., 30: up to 16 steps, each adding one bar
                    // and the following gap so that j lands on the next bar's first pixel.
                    for (int i = 0, j = startEnd[0]; i < MinSymbolElements / 4; i += 2)
                    {
                        j += elementsConsequence[i] + elementsConsequence[i + 1];
                        nextTop = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindTopPoint(j, index, 0, true, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindBottomPoint(j, index, height, true, vals, moduleWidth);
                        // Stops at the first bar whose end lies more than one module width from
                        // the first bar's end; if none of the 16 does, the corner is null.
                        if (AreTopLeftPointsDifferent(firstTop, nextTop, moduleWidth))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        return null;
                    }

                    // Above the track the corner takes the smaller Y of the two ends, below it the
                    // larger Y, always with the first bar's X.
                    return isAboveTheTrack ? new PointFloat(firstTop.X, firstTop.Y < nextTop.Y ? firstTop.Y : nextTop.Y) : new PointFloat(firstTop.X, firstTop.Y > nextTop.Y ? firstTop.Y : nextTop.Y);

                case SymbolOrientation.Vertical:
                default:
                    // For vertical scans the arguments are swapped so that index and j give the
                    // other coordinate, and X values are compared instead of Y.
                    PointInt firstLeft = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindRightPoint(index, startEnd[0], width, true, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindLeftPoint(index, startEnd[0], 0, true, vals, moduleWidth);
                    PointInt nextLeft = new PointInt();

                    for (int i = 0, j = startEnd[0]; i < MinSymbolElements / 4; i += 2)
                    {
                        j += elementsConsequence[i] + elementsConsequence[i + 1];
                        nextLeft = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindRightPoint(index, j, width, true, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindLeftPoint(index, j, 0, true, vals, moduleWidth);
                        if (AreTopLeftPointsDifferent(firstLeft, nextLeft, moduleWidth))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        return null;
                    }

                    // Above the track the corner keeps the larger X of the two ends, below it the
                    // smaller X.
                    return isAboveTheTrack ? new PointFloat(firstLeft.X > nextLeft.X ? firstLeft.X : nextLeft.X, firstLeft.Y) : new PointFloat(firstLeft.X < nextLeft.X ? firstLeft.X : nextLeft.X, firstLeft.Y);
            }
        }

        /// <summary>
        /// Finds the symbol right.
        /// </summary>
        /// <param name="elementsConsequence">The elements consequence, such as black-white-black, etc.</param>
        /// <param name="startEnd">The start/end points of the symbol.</param>
        /// <param name="index">The linear index of the current row/column.</param>
        /// <param name="vals">The values of the current decoding area.</param>
        /// <param name="moduleWidth">Width of the module.</param>
        /// <param name="isAboveTheTrack">If true the left top/bottom point must be found.</param>
        /// <returns>The <see cref="PointFloat"/> representing the requested point.</returns>
        private PointFloat FindSymbolRight(int[] elementsConsequence, int[] startEnd, int index, byte[][] vals, double moduleWidth, bool isAboveTheTrack)
        {
            if (elementsConsequence.Length != MinSymbolElements)
            {
                return null;
            }

            int width = vals[0].Length;
            int height = vals.Length;
            bool found = false;

            switch (Zone.ScanOrientation)
            {
                case SymbolOrientation.Horizontal:
                    PointInt firstTop = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindTopPoint(startEnd[1], index, 0, false, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindBottomPoint(startEnd[1], index, height, false, vals, moduleWidth);
                    PointInt nextTop = new PointInt();

                    // 129 * 3 / 4 is 96 in integer arithmetic, so i takes 128, 126, ..., 98: up to
                    // 16 steps backward from the last bar, mirroring the forward steps of
                    // FindSymbolLeft.
                    for (int i = MinSymbolElements - 1, j = startEnd[1]; i > MinSymbolElements * 3 / 4; i -= 2)
                    {
                        // Because startEnd[1] is an inclusive end, each step lands on the last
                        // pixel of the previous bar.
                        j -= elementsConsequence[i] + elementsConsequence[i - 1];
                        nextTop = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindTopPoint(j, index, 0, false, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindBottomPoint(j, index, height, false, vals, moduleWidth);

                        if (AreTopLeftPointsDifferent(firstTop, nextTop, moduleWidth))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        return null;
                    }

                    return isAboveTheTrack ? new PointFloat(firstTop.X, firstTop.Y < nextTop.Y ? firstTop.Y : nextTop.Y) : new PointFloat(firstTop.X, firstTop.Y > nextTop.Y ? firstTop.Y : nextTop.Y);

                case SymbolOrientation.Vertical:
                default:
                    PointInt firstLeft = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindRightPoint(index, startEnd[1], width, false, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindLeftPoint(index, startEnd[1], 0, false, vals, moduleWidth);
                    PointInt nextLeft = new PointInt();

                    for (int i = MinSymbolElements - 1, j = startEnd[1]; i > MinSymbolElements * 3 / 4; i -= 2)
                    {
                        j -= elementsConsequence[i] + elementsConsequence[i - 1];
                        nextLeft = isAboveTheTrack ? ComplexLinearBarcodeDecoder.FindRightPoint(index, j, width, false, vals, moduleWidth) : ComplexLinearBarcodeDecoder.FindLeftPoint(index, j, 0, false, vals, moduleWidth);
                        if (AreTopLeftPointsDifferent(firstLeft, nextLeft, moduleWidth))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        return null;
                    }

                    return isAboveTheTrack ? new PointFloat(firstLeft.X > nextLeft.X ? firstLeft.X : nextLeft.X, firstLeft.Y) : new PointFloat(firstLeft.X < nextLeft.X ? firstLeft.X : nextLeft.X, firstLeft.Y);
            }
        }

        /// <summary>
        /// Determines whether the points of the four points are different or on the same point.
        /// </summary>
        /// <param name="firstBarTopLeft">The first top-left point.</param>
        /// <param name="nextBarTopLeft">The next top-left point.</param>
        /// <param name="moduleWidth">Width of the module.</param>
        /// <returns>True if points are different, false otherwise.</returns>
        private bool AreTopLeftPointsDifferent(PointInt firstBarTopLeft, PointInt nextBarTopLeft, double moduleWidth)
        {
            switch (Zone.ScanOrientation)
            {
                case SymbolOrientation.Vertical:
                    // The comparison is strict, so ends exactly one module width apart count as
                    // the same height.
                    return Math.Abs(firstBarTopLeft.X - nextBarTopLeft.X) > moduleWidth;
                case SymbolOrientation.Horizontal:
                default:
                    return Math.Abs(firstBarTopLeft.Y - nextBarTopLeft.Y) > moduleWidth;
            }
        }

        /// <summary>
        /// With 0/1 entries this yields a binary digit string, e.g. {0, 1, 0, 1} gives "0101".
        /// </summary>
        private static string GetStringOfIntArray(int[] intArray)
        {
            StringBuilder intStringBuilder = new StringBuilder();
            for (int i = 0; i < intArray.Length; i++)
            {
                intStringBuilder.Append(intArray[i]);
            }

            return intStringBuilder.ToString();
        }

        private static int[] ConvertLettersToCharacters(string dataString)
        {
            const int BytesCount = 20;
            // Twenty digit slots per character; bit position p is stored at index 19 - p, so
            // position 0 is the last digit and unused slots stay 0.
            int[][] bitArrays = new int[10][];
            for (int i = 0; i < bitArrays.Length; i++)
            {
                bitArrays[i] = new int[BytesCount];
            }

            for (int i = 0; i < SymbolBarsNumber; i++)
            {
                bool ascBitBar = dataString[i].Equals(Letters[2]) || dataString[i].Equals(Letters[4]);
                bool dscBitBar = dataString[i].Equals(Letters[3]) || dataString[i].Equals(Letters[4]);
                // AscChar/AscPos and DscChar/DscPos give, for bar i, the character and bit
                // position that receive its ascender and descender bits.
                bitArrays[IntelligentMailAlgorithm.AscChar[i]][BytesCount - IntelligentMailAlgorithm.AscPos[i] - 1] = ascBitBar ? 1 : 0;
                bitArrays[IntelligentMailAlgorithm.DscChar[i]][BytesCount - IntelligentMailAlgorithm.DscPos[i] - 1] = dscBitBar ? 1 : 0;
            }

            int[] characters = new int[10];
            for (int i = 0; i < characters.Length; i++)
            {
                // Each 0/1 string is read as a base-2 number and its decimal text parsed, e.g.
                // zeros ending in "101" give 5.
                characters[i] = int.Parse(BarcodeAlgorithm.BaseConvert(10, GetStringOfIntArray(bitArrays[i]), 2));
            }

            return characters;
        }

        private static string GetSymbolLetters(byte[][] bits, bool isReversed)
        {
            StringBuilder result = new StringBuilder();
            // Even run indices are bars and odd ones gaps, so 129 runs give 65 letters.
            for (int i = 0; i < bits[0].Length; i += 2)
            {
                int bar = GetBar(bits, i);

                // A bar that GetBar cannot classify aborts the whole symbol.
                if (bar == -1)
                {
                    return null;
                }

                result.Append(Letters[bar]);
            }

            // Run sequences longer than 129 produce more than 65 letters and are rejected here.
            if (result.Length != SymbolBarsNumber)
            {
                return null;
            }

            // Reads in the other direction go through ReverseString before the letters are mapped
            // to bit positions.
            return isReversed ? ReverseString(result) : result.ToString();
        }

        /// <summary>
        /// Decodes the sequence of bytes gotten from codewords.
        /// </summary>
        /// <param name="bytes">The 13 bytes gotten from the decoded codewords.</param>
        /// <returns>The decoded data string if it is valid, otherwise null.</returns>
        private static string DecodeBinary(byte[] bytes)
        {
            // bytes holds a big-endian number; each DivideModToArray call divides it in place and
            // returns the remainder, so digits come off least significant first. Digits 19 down to
            // 2 use base 10, digit 1 base 5 (so it never exceeds 4), digit 0 base 10.
            int[] dataChars = new int[20];
            for (int i = dataChars.Length - 1; i >= 2; i--)
            {
                dataChars[i] = DivideModToArray(bytes, 10);
            }

            dataChars[1] = DivideModToArray(bytes, 5);
            dataChars[0] = DivideModToArray(bytes, 10);

            // The value left after the 20 digits carries 0, 5, 9 or 11 extra digits. For i = 5, 4
            // and then 2 (3 is skipped), a non-zero value is decremented and i digits are written
            // backward from optChars[10]; offset ends at 11, 6, 2 or 0.
            int[] optChars = new int[11];
            int offset = 11;
            for (int i = 5; i >= 2; i--)
            {
                if (i == 3)
                {
                    continue;
                }

                if (AreAllBytesZero(bytes))
                {
                    break;
                }

                // Subtracting one lets the value 1 stand for five zero digits while 0 means no
                // group: a remainder of 1 becomes 0, yields "00000", and the next pass breaks with
                // offset 6.
                AddToArray(bytes, -1);
                for (int j = 0; j < i; j++)
                {
                    optChars[--offset] = DivideModToArray(bytes, 10);
                }
            }

            // offset 11, 6 or 2 only arises from the break, when the value is already zero; at
            // offset 0 any value left after all 11 digits rejects the decode.
            if (offset >= 2 || AreAllBytesZero(bytes))
            {
                StringBuilder builder = new StringBuilder();

                foreach (int dataChar in dataChars)
                {
                    builder.Append(dataChar);
                }

                // The three blocks together append optChars[offset..10] in order, for 20, 25, 29
                // or 31 digits in all; the last extracted group sits at the lowest indices and so
                // comes first.
                if (offset <= 6)
                {
                    for (int i = offset; i < offset + 5; i++)
                    {
                        builder.Append(optChars[i]);
                    }
                }

                if (offset <= 2)
                {
                    for (int i = offset + 5; i < offset + 9; i++)
                    {
                        builder.Append(optChars[i]);
                    }
                }

                if (offset == 0)
                {
                    for (int i = 9; i < 11; i++)
                    {
                        builder.Append(optChars[i]);
                    }
                }

                return builder.ToString();
            }

            return null;
        }

        private static bool AreAllBytesZero(byte[] bytes)
        {
            for (int  i = bytes.Length - 1; i >= 0; i--)
            {
                if (bytes[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the 13-byte big-endian number: codeword 0 seeds the two low bytes, codewords 1
        /// to 8 are each added after multiplying by 1365, and codeword 9 after multiplying by 636.
        /// </summary>
        private static byte[] ConvertCodewordsToBinary(int[] codewords, int fcs)
        {
            const int BytesCount = 13;
            byte[] bytes = new byte[BytesCount];
            // After ConvertCharactersToCodewords codeword 0 is at most 658, so these two bytes
            // hold it.
            bytes[11] = (byte)(codewords[0] >> 8);
            bytes[12] = (byte)(codewords[0] & 0xff);
            
            for (int i = 1; i < codewords.Length - 1; i++)
            {
                MultiplyAndAddToArray(bytes, 1365, codewords[i]);
            }

            // Codeword 9 was halved after its evenness check, so it lies in 0 to 635, below the
            // multiplier.
            MultiplyAndAddToArray(bytes, 636, codewords[9]);

            // The value recomputed over all 13 bytes must equal the one built from the complement
            // flags and the codeword 0 adjustment.
            return CalculateFcs(bytes) == fcs ? bytes : null;
        }

        /// <summary>
        /// Multiplies the big-endian number by mult and adds add in place, carrying from the last
        /// byte toward bytes[0]; a carry out of bytes[0] is dropped. E.g. {0, 255} * 2 + 3: the
        /// last byte gives 513, stores 1 and carries 2, the first becomes 2, result {2, 1} = 513.
        /// </summary>
        private static void MultiplyAndAddToArray(byte[] bytes, int mult, int add)
        {
            for (int i = bytes.Length - 1; i >= 0; i--)
            {
                int x = (bytes[i] * mult) + add;
                add = x >> 8;
                bytes[i] = (byte)(x & 0xff);
            }
        }

        /// <summary>
        /// Divides the big-endian number by div in place from the most significant byte, carrying
        /// each remainder down, and returns the final remainder. E.g. {1, 44} (300) / 10: 1 gives 0
        /// remainder 1, then 44 + 256 = 300 gives 30, leaving {0, 30} and returning 0.
        /// </summary>
        private static int DivideModToArray(byte[] bytes, int div)
        {
            int rem = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                int x = bytes[i] + (rem << 8);
                bytes[i] = (byte)Math.Floor((double)x / div);
                rem = x - (bytes[i] * div);
            }

            return rem;
        }

        /// <summary>
        /// Adds a small signed value in place; with -1 the arithmetic shift carries -1 as a borrow
        /// while a byte goes negative, and the loop stops once the carry is 0. E.g. {1, 0} - 1
        /// becomes {0, 255}. DecodeBinary calls it only after checking the number is non-zero.
        /// </summary>
        private static void AddToArray(byte[] bytes, int add)
        {
            for (int i = bytes.Length - 1; i >= 0; i--)
            {
                if (add == 0)
                {
                    break;
                }

                int x = bytes[i] + add;
                add = x >> 8;
                bytes[i] = (byte)(x & 0xff);
            }
        }

        /// <summary>
        /// Computes an 11-bit check value over all bytes with a shift-and-XOR loop from a fixed
        /// start value and feedback constant.
        /// </summary>
        private static int CalculateFcs(byte[] bytes)
        {
            int fcs = 0x5a8;
            foreach (byte b in bytes)
            {
                // Each byte enters at bits 3 to 10; whenever a shift sets bit 11 (0x800), XOR with
                // the constant clears it again, so fcs stays below 0x800 between steps.
                fcs = fcs ^ (b << 3);
                for (int j = 0; j < 8; j++)
                {
                    fcs = fcs << 1;
                    if ((fcs & 0x800) > 0)
                    {
                        fcs = fcs ^ 0xf35;
                    }
                }
            }

            return fcs;
        }

        /// <summary>
        /// Looks up each 13-bit character, returns null at the first unknown one, and sets bit j of
        /// fcs to the complement flag of character j.
        /// </summary>
        private static int[] ConvertCharactersToCodewords(int[] characters, ref int fcs)
        {
            int[] codewords = new int[10];
            for (int j = 0; j < 10; j++)
            {
                if (!DecodeTable.ContainsKey(characters[j]))
                {
                    return null;
                }

                codewords[j] = DecodeTable[characters[j]];
                fcs |= FcsTable[characters[j]] << j;
            }

            if (!AreCodewordsValid(codewords))
            {
                return null;
            }

            // Only even values pass validation, so halving loses nothing; 1270 becomes 635.
            codewords[9] >>= 1;

            // Values 659 to 1317 are reduced into 0 to 658 and the fact is kept in bit 10 of fcs,
            // e.g. 700 becomes 41 with 0x400 set.
            if (codewords[0] > 658)
            {
                codewords[0] -= 659;
                fcs |= 0x400;
            }

            return codewords;
        }

        private static bool AreCodewordsValid(int[] codewords)
        {
            // Codeword 0 above 1317, codeword 9 above 1270, or an odd codeword 9 rejects the
            // symbol.
            bool valid = codewords[0] <= 1317 && codewords[9] <= 1270;

            return valid && (codewords[9] & 1) == 0;
        }

        /// <summary>
        /// Numbers every 13-bit value with exactly bits set bits: a value and its bit reversal get
        /// consecutive numbers counting up from low, bit palindromes get numbers counting down from
        /// hi. low and hi are local copies of the arguments.
        /// </summary>
        private static void BuildCodewords(int bits, int low, int hi)
        {
            for (int codeword = 0; codeword < CodewordsNumber; codeword++)
            {
                int count = 0;
                int reverse = 0;
                int c = codeword;
                // count is the number of set bits and reverse the same 13 bits in reverse order,
                // e.g. 0b0000000000011 gives count 2 and reverse 0b1100000000000.
                for (int j = 0; j < 13; j++)
                {
                    count += c & 1;
                    reverse = (reverse << 1) | (c & 1);
                    c >>= 1;
                }

                if (count != bits)
                {
                    continue;
                }

                // For 5 set bits there are 15 palindromes, so hi runs from 1286 down to 1272 while
                // the 636 reversal pairs take 0 to 1271. The complement (XOR 0x1fff) shares the
                // number with FcsTable 1.
                if (codeword == reverse)
                {
                    DecodeTable[codeword] = hi;
                    DecodeTable[codeword ^ 0x1fff] = hi;
                    FcsTable[codeword] = 0;
                    FcsTable[codeword ^ 0x1fff] = 1;
                    hi--;
                }
                else if (codeword < reverse)
                {
                    // Only the smaller of a value and its reversal assigns numbers, low to itself
                    // and low + 1 to the reversal; the larger one is skipped when the loop reaches
                    // it because then codeword > reverse.
                    DecodeTable[codeword] = low;
                    DecodeTable[codeword ^ 0x1fff] = low;
                    FcsTable[codeword] = 0;
                    FcsTable[codeword ^ 0x1fff] = 1;
                    low++;
                    DecodeTable[reverse] = low;
                    DecodeTable[reverse ^ 0x1fff] = low;
                    FcsTable[reverse] = 0;
                    FcsTable[reverse ^ 0x1fff] = 1;
                    low++;
                }
            }
        }

        #endregion // Private Methods
    }
}
