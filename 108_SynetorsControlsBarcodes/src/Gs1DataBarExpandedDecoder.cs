/*
 * Decodes GS1 DataBar Expanded symbols from one scan line. Decode walks the thresholded line and
 * collects segments, each a finder pattern with a required left character and an optional right
 * one, into Segments. ExtractSymbolsInfo chains neighbouring segments whose characters touch.
 * ParseSegmentInfo then accepts a chain only if its first finder is even, its bounds are found and
 * the mod-211 check holds. GetBitsArrayOfSegments turns the character values into a bit array for
 * the parser chosen by AbstractExpandedParser.GetParser. Segments is cleared by ClearProperties at
 * the start of each Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Barcodes
{
	internal class Gs1DataBarExpandedDecoder : Gs1DataBarFamilyDecoder
	{
		#region Constants

		private const int SegmentLength = 49; // modules per segment
		private const int MinSegmentsNumber = 2;
		private const int MaxSegmentsNumber = 11;
		/// <summary>
		/// Element count per parity group, and the upper limit for the first even element in
		/// CalculateCharData.
		/// </summary>
		private const int K = 4;
		private const int N = 17; // modules per character
		private const int MaxSpread = 300;
		private const int MaxSegments = 3 * 8;
		private const int MinVote = 1;
		private const int MaxBits = 248;
		/// <summary>
		/// The module total that finder pairs 0 and 2 must reach in ExtractFinderPattern and
		/// IsPatternFinder.
		/// </summary>
		private const int GroupMax = 7 * 2;

		#endregion // Constants

		#region Members

		/// <summary>
		/// Filled in scan order, which ExtractSymbolsInfo relies on when chaining neighbours.
		/// </summary>
		private List<ExpandedSegment> Segments = new List<ExpandedSegment>();

		#endregion // Members

		#region Methods

		#region Internal

		internal override void ClearProperties()
		{
			base.ClearProperties();

			// Prevents segments from an earlier line from being chained with the current ones.
			this.Segments.Clear();
		}

		#endregion // Internal

		#region Private/Public

		/// <summary>
		/// Determines if the pixels of the image are GS1 DataBar Expanded object, and returns the barcode value.
		/// </summary>
		/// <param name="pixels">Image pixels.</param>
		/// <returns>List of String containing barcode value, or list with 0 elements if no DataBar detected.</returns>
		public override List<string> Decode(byte[] pixels)
		{
			this.ClearProperties();

			var resultData = new List<string>();

			byte[] vals = this.ApplyThresholdFunctionByLuminanceThresh(pixels);
			if (vals == null)
				return resultData;

			int curPos = 0;
			// After a segment, scanning resumes at the end of its last decoded element. Otherwise
			// the scan steps forward by one run, which is measured by reading a single run at
			// curPos.
			while (curPos >= 0 && curPos < vals.Length - Gs1DataBarExpandedDecoder.SegmentLength)
			{
				ExpandedSegment newSegment = FindNextSegment(vals, curPos);
				if (newSegment != null)
				{
					this.Segments.Add(newSegment);
					curPos = (newSegment.RightCharater != null ? newSegment.RightCharater.LastIndex : newSegment.FinderPattern.LastPatternIndex);
				}
				else
				{
					int[] nextCharPixels = BarcodeDecoder.GetCharPixels(vals, curPos, 1, vals[curPos]);
					if (nextCharPixels is null)
						break;
					curPos += nextCharPixels[0];
				}
			}

			if (this.Segments.Count >= 2)
				resultData.AddRange(this.ExtractSymbolsInfo(vals));

			return resultData;
		}

		/// <summary>
		/// Starting at each unused segment, this builds a chain greedily. The next segment is
		/// appended only while the previous right character's LastIndex equals its left character's
		/// FirstIndex exactly. A segment with no right character closes the chain. Example: if A's
		/// right character ends where B's left one starts, and B has no right character, the chain
		/// is A,B and C starts a new chain.
		/// </summary>
		private IEnumerable<string> ExtractSymbolsInfo(byte[] vals)
		{
			if (this.Segments.Count < 2)
				return null;

			var resultSymbolsInfo = new List<string>();

			for (int i = 0; i < this.Segments.Count; i++)
			{
				var sequence = new List<ExpandedSegment> { this.Segments[i] };
				int j;
				for (j = i + 1; j < this.Segments.Count; j++)
				{
					if (sequence[sequence.Count - 1].RightCharater == null)
						break;

					if (sequence[sequence.Count - 1].RightCharater.LastIndex != this.Segments[j].LeftCharacter.FirstIndex)
						break;

					sequence.Add(this.Segments[j]);

					if (this.Segments[j].RightCharater == null)
						break;
				}

				string resultString = this.ParseSegmentInfo(sequence, vals);
				if (!string.IsNullOrEmpty(resultString))
					resultSymbolsInfo.Add(resultString);

				// Skips the segments already consumed by this chain.
				i += sequence.Count - 1;
			}

			return resultSymbolsInfo;
		}

		/// <summary>
		/// Expected width is 49 modules per segment plus 4, minus 17 when the last segment lacks a
		/// right character. Example: 3 segments, the last without a right character, give 134. A
		/// rejected chain returns an empty string, which the caller filters out like null.
		/// </summary>
		private string ParseSegmentInfo(List<ExpandedSegment> symbolSegments, byte[] vals)
		{
			if (symbolSegments.Count < 2 || !symbolSegments[0].FinderPattern.IsEven)
				return null;

			string result = string.Empty;
			ExpandedSegment lastSegment = symbolSegments[symbolSegments.Count - 1];

			byte lastPixelOfBarcodeColor = lastSegment.FinderPattern.IsEven ? (byte)255 : (byte)0;
			int lastPixelOfBarcode = (lastSegment.RightCharater != null ? lastSegment.RightCharater.LastIndex : lastSegment.FinderPattern.LastPatternIndex);
			int numberOfModules = symbolSegments.Count * Gs1DataBarExpandedDecoder.SegmentLength + 4;
			if (lastSegment.RightCharater == null)
				numberOfModules -= Gs1DataBarExpandedDecoder.N;

			int[] barcodeFirstLastPixels =
				CalculateSymbolStartEnd(vals,
					symbolSegments[0].LeftCharacter.FirstIndex,
					lastPixelOfBarcode - 1,
					255, // WHITE
					lastPixelOfBarcodeColor,
					numberOfModules);

			if (barcodeFirstLastPixels != null && IsChecksumCorrect(symbolSegments))
			{
				result = ConstructResult(symbolSegments);
				
				this.FirstPixelOfPattern.Add(barcodeFirstLastPixels[0]);
				this.LastPixelOfPattern.Add(barcodeFirstLastPixels[1]);
			}

			return result;
		}

		private static string ConstructResult(List<ExpandedSegment> segments)
		{
			byte[] bytes = GetBitsArrayOfSegments(segments);
			var parser = AbstractExpandedParser.GetParser(bytes);

			return parser.ParseData();
		}

		/// <summary>
		/// Writes each character value as 12 binary digits, most significant first, one digit per
		/// byte. The first segment's left character is left out, so there are 2 × segments − 1
		/// characters, or one fewer if the last right character is missing. Example: two full
		/// segments give 3 characters and 36 bytes.
		/// </summary>
		private static byte[] GetBitsArrayOfSegments(List<ExpandedSegment> symbolSegments)
		{
			int transitionsNumber = (symbolSegments.Count << 1) - 1; // SymbolSegments.Count* 2 - 1
			if (symbolSegments[symbolSegments.Count - 1].RightCharater == null)
				transitionsNumber--;

			int length = 12 * transitionsNumber;

			byte[] resultArray = new byte[length];
			int counter = 0;

			ExpandedSegment firstSegment = symbolSegments[0];

			string bitString = BarcodeAlgorithm.BaseConvert(2, firstSegment.RightCharater.DataValue.ToString(), 10).PadLeft(12, '0');
			foreach (char c in bitString)
				resultArray[counter++] = Byte.Parse(c.ToString());

			for (int j = 1; j < symbolSegments.Count; j++)
			{
				ExpandedSegment segment = symbolSegments[j];

				bitString = BarcodeAlgorithm.BaseConvert(2, segment.LeftCharacter.DataValue.ToString(), 10).PadLeft(12, '0');
				foreach (char c in bitString)
					resultArray[counter++] = Byte.Parse(c.ToString());

				if (segment.RightCharater != null)
				{
					bitString = BarcodeAlgorithm.BaseConvert(2, segment.RightCharater.DataValue.ToString(), 10).PadLeft(12, '0');
					foreach (char c in bitString)
						resultArray[counter++] = Byte.Parse(c.ToString());
				}
			}

			return resultArray;
		}

		/// <summary>
		/// Adds the checksums of every character except the first left one, mod 211. numberOfEdges
		/// counts all characters, including that first one. The expected value is 211 × (characters
		/// − 4) + sum, which must equal the first left character's value. Example: two full
		/// segments give 4 characters, so the value must equal the sum itself.
		/// </summary>
		private static bool IsChecksumCorrect(List<ExpandedSegment> symbolSegments)
		{
			const int ModulesForChar = 4;
			const int CheckValue = 211;

			var firstSegment = symbolSegments[0];
			var firstLeftChar = firstSegment.LeftCharacter;
			var firstRightChar = firstSegment.RightCharater;

			int sumOfChecks = firstRightChar.Checksum;

			int numberOfEdges = 2;
			for (int i = 1; i < symbolSegments.Count; i++)
			{
				var segment = symbolSegments[i];
				sumOfChecks += segment.LeftCharacter.Checksum;
				numberOfEdges++;

				if (segment.RightCharater != null)
				{
					sumOfChecks += segment.RightCharater.Checksum;
					numberOfEdges++;
				}
			}

			sumOfChecks = sumOfChecks % CheckValue;

			int checkVerValue = CheckValue * (numberOfEdges - ModulesForChar) + sumOfChecks;
			return checkVerValue == firstLeftChar.DataValue;
		}

		/// <summary>
		/// The pitch is the first four runs of the finder, reversed for an odd finder.
		/// DecodeCharacter uses it to check character width. A missing left character rejects the
		/// segment; a missing right one is kept as null.
		/// </summary>
		private static ExpandedSegment FindNextSegment(byte[] vals, int curPos)
		{
			Gs1DataBarFinderPattern pattern = Gs1DataBarExpandedDecoder.RecognizeExpandedFinderPattern(vals, curPos);
			if (pattern is null)
				return null;

			// Decode left char first
			int firstIndex = pattern.FirstPatternIndex;

			int[] charPixels = BarcodeDecoder.GetCharPixels(vals, firstIndex, 5, vals[firstIndex]);
			if (charPixels is null)
				return null;

			if (!pattern.IsEven)
				charPixels = BarcodeDecoder.ReverseIntArray(charPixels);

			int segmentPitch = charPixels.Sum() - charPixels[charPixels.Length - 1]; // without right side guard pattern

			Character leftCharacter = Gs1DataBarExpandedDecoder.DecodeCharacter(vals, pattern, segmentPitch, false);
			if (leftCharacter is null)
				return null;

			Character rightCharacter = Gs1DataBarExpandedDecoder.DecodeCharacter(vals, pattern, segmentPitch, true);
			return new ExpandedSegment(leftCharacter, pattern, rightCharacter);
		}

		/// <summary>
		/// Reads nine runs: eight character elements and the adjoining finder run. When the reading
		/// direction opposes the finder's orientation, the start shifts by one run and the runs are
		/// reversed. The width without the last run must lie between 33/29 and 35/27 of the pitch.
		/// For example, a pitch of 150 allows 171 to 194 pixels.
		/// </summary>
		private static Character DecodeCharacter(byte[] vals, Gs1DataBarFinderPattern finderPattern, int pitch, bool isRight)
		{
			bool isLeftEven = (finderPattern.IsEven ? (vals[finderPattern.FirstPatternIndex] == 255) : (vals[finderPattern.FirstPatternIndex] == 0));

			int charInitialIndex = (isRight ? finderPattern.LastPatternIndex : Gs1DataBarFamilyDecoder.GetFirstPatternIndex(vals, finderPattern.FirstPatternIndex, 8));
			if (charInitialIndex == -1)
				return null;

			int realInitialIndex = charInitialIndex;
			if ((isRight && isLeftEven) || (!isRight && !isLeftEven))
				realInitialIndex = Gs1DataBarFamilyDecoder.GetFirstPatternIndex(vals, charInitialIndex, 1);

			if (realInitialIndex == -1)
				return null;

			int[] charPixels = BarcodeDecoder.GetCharPixels(vals, realInitialIndex, 9, vals[realInitialIndex]);
			if (charPixels is null)
				return null;

			if ((isRight && isLeftEven) || (!isRight && !isLeftEven))
				charPixels = BarcodeDecoder.ReverseIntArray(charPixels);

			int sumCharPixels = charPixels.Sum() - charPixels[charPixels.Length - 1]; // without right side guard pattern

			int parityIndex = finderPattern.ParityIndex;
			int knownElementWidth = Gs1DataBarAlgorithm.Finders[finderPattern.ParityIndex][0];

			if (sumCharPixels * 27L <= pitch * 35L && sumCharPixels * 29L >= pitch * 33L)
			{
				int knownElementsSum = (finderPattern.IsEven ? knownElementWidth : 1);
				int oppositeElement = (finderPattern.IsEven ? 1 : knownElementWidth);
				int knownElement;

				if (isLeftEven)
					knownElement = (isRight ? oppositeElement : knownElementsSum);
				else
					knownElement = (isRight ? knownElementsSum : oppositeElement);

				// Selects the checksum weight. For example, parity 2 with an odd finder on the
				// right side gives 4 × 2 + 2 + 1 = 11.
				int charNum = 4 * parityIndex + (finderPattern.IsEven ? 0 : 2) + (isRight ? 1 : 0);

				return Gs1DataBarExpandedDecoder.CalculateCharData(charNum, charPixels, knownElement, finderPattern.ParityIndex, charInitialIndex);
			}

			return null;
		}

		/// <summary>
		/// Recovers module widths from the rounded sums of adjacent runs. It starts from the last
		/// sum minus knownElement, then works backward, subtracting each later width. Any width
		/// below 1, or any mismatched sum, rejects the character. oddTotals holds six entries per
		/// group: even total, even maximum, odd total, odd maximum, multiplier, and offset. group =
		/// (12 − evenWidths) × 3, so totals of 12 and 10 give rows 0 and 6.
		/// </summary>
		private static Character CalculateCharData(int charNum, int[] nkChar, int knownElement, int currentFinderE, int firstIndex)
		{
			int valuesLength = 8;
			int evenLength = valuesLength / 2;
			int[] runningSum = new int[valuesLength];
			int[] oddChar = new int[valuesLength + 1];

			int[] oddTotals = { 12, 7, 5, 2, 4, 0, 10, 5, 7, 4, 20, 348, 8, 4, 9, 5, 52, 1388, 6, 3, 11, 6, 104, 2948, 4, 1, 13, 8, 204, 3988 };

			int NK = nkChar.Sum() - nkChar[nkChar.Length - 1]; // without right side finder

			for (int k = 0; k < valuesLength - 1; k++)
				runningSum[k] = nkChar[k] + nkChar[k + 1];

			// Module width in thousandths of a pixel. Example: NK 170 gives 10000, so a 30-pixel
			// pair rounds to 3 modules.
			long moduleWidth = NK * 1000L / Gs1DataBarExpandedDecoder.N;
			runningSum[valuesLength - 1] = nkChar[valuesLength - 1] + nkChar[valuesLength];

			int k2 = valuesLength - 1;
			nkChar[k2] = (int)((runningSum[k2] * 1000L + moduleWidth / 2) / moduleWidth) - knownElement;
			if (nkChar[k2] < 1 || nkChar[k2] + knownElement != (int)((runningSum[k2] * 1000L + moduleWidth / 2) / moduleWidth))
				return null;

			for (k2 = k2 - 1; k2 >= 0; k2--)
			{
				nkChar[k2] = (int)((runningSum[k2] * 1000L + moduleWidth / 2) / moduleWidth) - nkChar[k2 + 1];
				if (nkChar[k2] < 1 || nkChar[k2] + nkChar[k2 + 1] != (int)((runningSum[k2] * 1000L + moduleWidth / 2) / moduleWidth))
					return null;
			}

			int checksum = 0;
			int maxEvenElm = 0;
			int charChecksumWeight = Gs1DataBarAlgorithm.PairWeights[charNum];
			int evenWidths = 0;

			bool hasEvenWidthEqualsToOne = false;
			for (k2 = 0; k2 < evenLength; k2++)
			{
				if (maxEvenElm < nkChar[k2 * 2])
					maxEvenElm = nkChar[k2 * 2];

				oddChar[k2] = nkChar[k2 * 2];
				evenWidths += oddChar[k2];
				hasEvenWidthEqualsToOne = hasEvenWidthEqualsToOne || (oddChar[k2] == 1);

				// Element i of each set is weighted by PairWeights[charNum] × 9^i mod 211. The odd
				// set starts from that weight times 3.
				checksum += oddChar[k2] * charChecksumWeight;
				checksum = checksum % 211;

				charChecksumWeight = (charChecksumWeight * 9) % 211;
			}

			int group = (12 - evenWidths) * 6 / 2;

			// Range and parity are tested before oddTotals is indexed, so an odd or out-of-range
			// total never reaches the lookup.
			if (oddChar[0] > K || evenWidths > 12 || evenWidths < K || (evenWidths & 0x01) == 1 || evenWidths != oddTotals[group] || !hasEvenWidthEqualsToOne)
				return null;
			int maxOddEvenElmCoeff = oddTotals[group + 1];

			if (maxEvenElm > maxOddEvenElmCoeff)
				return null;

			int value = Gs1DataBarAlgorithm.CalculateValue(oddChar, K, maxOddEvenElmCoeff, false);

			value = value * oddTotals[group + 4] + oddTotals[group + 5];

			int maxOddElm = 0;
			int mod = Gs1DataBarAlgorithm.PairWeights[charNum] * 3 % 211;

			evenWidths = 0;
			for (k2 = 0; k2 < evenLength; k2++)
			{
				if (maxOddElm < nkChar[k2 * 2 + 1])
					maxOddElm = nkChar[k2 * 2 + 1];

				oddChar[k2] = nkChar[k2 * 2 + 1];
				evenWidths += oddChar[k2];
				checksum += oddChar[k2] * mod;
				checksum = checksum % 211;

				mod = (mod * 9) % 211;
			}

			if (evenWidths != oddTotals[group + 2])
				return null;
			maxOddEvenElmCoeff = oddTotals[group + 3];

			if (maxOddElm > maxOddEvenElmCoeff)
				return null;

			int value2 = Gs1DataBarAlgorithm.CalculateValue(oddChar, K, maxOddEvenElmCoeff, true);

			value += value2;

			return new Character(value, checksum, firstIndex, firstIndex + NK);
		}

		/// <summary>
		/// Slides a five-run window forward by one run. The even orientation is tested first, and
		/// each test compares the sum of two pair widths with a measuring pair.
		/// </summary>
		private static Gs1DataBarFinderPattern RecognizeExpandedFinderPattern(byte[] vals, int curPos)
		{
			int valsLength = vals.Length - 4 - Gs1DataBarExpandedDecoder.N;
			int[] pairWidths = new int[4];

			while (curPos < valsLength)
			{
				int[] charPixels = BarcodeDecoder.GetCharPixels(vals, curPos, 5, vals[curPos]);
				if (charPixels is null)
					return null;

				for (int k = 0; k < 4; k++)
					pairWidths[k] = charPixels[k] + charPixels[k + 1];

				Gs1DataBarFinderPattern pattern = null;
				if (AreElementsInRange(pairWidths[1], pairWidths[3], pairWidths[1]))
					pattern = ExtractFinderPattern(charPixels, curPos, true);
				else if (AreElementsInRange(pairWidths[0], pairWidths[2], pairWidths[2]))
					pattern = ExtractFinderPattern(charPixels, curPos, false);

				if (pattern != null)
					return pattern;

				curPos += charPixels[0];
			}

			return null;
		}

		/// <summary>
		/// Sets the module size so that pairs 0 and 2 total 14. Pairs are read in reverse for the
		/// other orientation, so the same width solving applies. The resulting index runs from 0 to
		/// 5, and table entries of -1 reject the pattern.
		/// </summary>
		private static Gs1DataBarFinderPattern ExtractFinderPattern(int[] bars, int curPos, bool isOdd)
		{
			int[][] indexes = new[] {
									new[] { -1, -1, -1, -1, -1, -1, -1, 0 },
									new[] { -1, 5, -1, -1, -1, 4, -1, -1 },
									new[] { -1, 3, -1, 2, -1, 1, -1, -1 } };

			int[] normPairWidths = new int[4];
			int[] pairwidths = new int[4];

			for (int k = 0; k < 4; k++)
				pairwidths[k] = bars[k] + bars[k + 1];

			// Normalise width for each pair
			long modules_sum = isOdd ? pairwidths[0] + pairwidths[2] : pairwidths[3] + pairwidths[1];
			long module_size = (modules_sum * 1000L + 7) / Gs1DataBarExpandedDecoder.GroupMax;

			for (int k = 0; k < 4; k++)
				normPairWidths[k] = isOdd ? (int)(((pairwidths[k] * 1000L) + (module_size / 2)) / module_size) : (int)(((pairwidths[3 - k] * 1000L) + (module_size / 2)) / module_size);

			int width1 = normPairWidths[2] - 1;
			int width2 = normPairWidths[1] - width1;
			int width3 = normPairWidths[0] - width2;

			if (IsPatternFinder(normPairWidths, width3, width2))
			{
				int index = indexes[width3 - 1][width2 - 1];
				if (index == -1)
					return null;

				return new Gs1DataBarFinderPattern(index, curPos, curPos + bars.Sum(), isOdd);
			}

			return null;
		}

		private static bool IsPatternFinder(int[] normPairWidths, int width1, int width2)
		{
			return normPairWidths[3] == 2 && normPairWidths[0] + normPairWidths[2] == Gs1DataBarExpandedDecoder.GroupMax && width1 >= 1 && width1 <= 3 && width2 >= 1 && width2 <= 8;
		}

		private static bool AreElementsInRange(long firstElement, long secondElement, long measuringElement)
		{
			// Accepts when (first + second) / measuring lies between 28/25 and 24/19, which is
			// roughly 1.12 to 1.26.
			return ((firstElement + secondElement) * 19 <= measuringElement * 24 && (firstElement + secondElement) * 25 >= measuringElement * 28);
		}

		#endregion // Private/Public

		#endregion // Methods
	}
}
