/*
 * Decodes GS1 DataBar symbols from one scan line of pixels into 14-digit strings. Decode
 * thresholds the pixels to 0/255 values and scans them left to right for left pairs, each a finder
 * pattern with an outer and an inner character. It then scans a reversed copy for right pairs.
 * Each left/right combination that passes CheckChecksum, and whose symbol bounds
 * CalculateSymbolStartEnd can locate, gives one string from ConstructResult. The start and end
 * pixels of that symbol are appended to the inherited FirstPixelOfPattern and LastPixelOfPattern
 * lists in the same order as the results.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Barcodes
{
	internal class Gs1DataBarDecoder : Gs1DataBarFamilyDecoder
	{
		#region Constants

		private const float FinderPatternMinRatio = 0.79166667F;
		private const float FinderPatternMaxRatio = 0.892857134F;

		#endregion // Constants

		#region Members

		/// <summary>
		/// Outer-character tables indexed by the group that CalculateSegmentData derives from the
		/// odd-element sum: the widest odd element, the group's value offset, and the multiplier
		/// for the odd value. Example: oddSum 12 gives group 0, widest odd 8, offset 0 and
		/// multiplier 1.
		/// </summary>
		private static readonly int[] WidestOuterOdd = { 8, 6, 4, 3, 1 };
		private static readonly int[] OuterSum = { 0, 161, 961, 2015, 2715 };
		private static readonly int[] OuterEvenTotalSubset = { 1, 10, 34, 70, 126 };

		/// <summary>
		/// Inner-character tables, indexed by group (10 - evenSum) / 2, so an even sum of 10
		/// selects entry 0 and a sum of 4 selects entry 3.
		/// </summary>
		private static readonly int[] WidestInnerOdd = { 2, 4, 6, 8 };
		private static readonly int[] InnerSum = { 0, 336, 1036, 1516 };
		private static readonly int[] InnerOddTotalSubset = { 4, 20, 48, 81 };

		/// <summary>
		/// Indexed by [width3 - 1][width2 - 1] from GetFinderPatternParityIndex. Each entry gives a
		/// finder parity index from 0 to 8, and -1 rejects that width combination.
		/// </summary>
		private static readonly int[][] FinderIndexes =
			{
				new[] { -1, -1, 8, -1, 7, -1, -1, -1 },
				new[] { -1, -1, 6, -1, 5, -1, 4, -1 },
				new[] { 3, -1, 2, -1, 1, -1, -1, 0 }
			};

		#endregion // Members

		/// <summary>
		/// Determines if the pixels of the image are GS1 DataBar object, and returns the barcode value.
		/// </summary>
		/// <param name="pixels">Image pixels.</param>
		/// <returns>List of String containing barcode value, or list with 0 elements if no DataBar detected.</returns>
		public override List<string> Decode(byte[] pixels)
		{
			// Clears the inherited pixel lists so that positions from an earlier call are not
			// returned again.
			ClearProperties();

			var resultData = new List<string>();
			byte[] vals = ApplyThresholdFunctionByLuminanceThresh(pixels);
			if (vals == null)
				return resultData;

			int curPos = 0;
			var leftPairs = new List<Segment>();
			// The loop stops once fewer than 96 pixels remain. When no further finder exists,
			// FindPair sets curPos to vals.Length, which also ends the loop.
			while (curPos >= 0 && curPos < vals.Length - 96)
			{
				Segment segment = FindPair(vals, ref curPos, false);
				if (segment != null)
					leftPairs.Add(segment);
			}

			int numberOfLeftFinderPatterns = leftPairs.Count;
			if (numberOfLeftFinderPatterns == 0)
				return resultData;

			// Right pairs are mirror images of left pairs, so scanning the reversed line lets
			// FindPair read them in the same direction. Their indexes are therefore in reversed
			// coordinates.
			vals = BarcodeDecoder.ReverseByteArray(vals);
			curPos = 0;
			var rightPairs = new List<Segment>();
			while (curPos >= 0 && curPos < vals.Length - 96)
			{
				Segment segment = FindPair(vals, ref curPos, true);
				if (segment != null)
					rightPairs.Add(segment);
			}

			int numberOfRightFinderPatterns = rightPairs.Count;
			if (numberOfRightFinderPatterns == 0)
				return resultData;

			// Restore the vals array to its original state
			vals = BarcodeDecoder.ReverseByteArray(vals);

			// Every left pair is tried against every right pair, so more than one combination can
			// produce a result.
			for (int i = 0; i < numberOfLeftFinderPatterns; i++)
			{
				Segment leftPair = leftPairs.ElementAt(i);
				for (int j = 0; j < numberOfRightFinderPatterns; j++)
				{
					Segment rightPair = rightPairs.ElementAt(j);

					if (CheckChecksum(leftPair, rightPair))
					{
						int firstPixelOfBarcode = leftPair.FirstIndex;
						// Maps the right pair's index from reversed coordinates back to the
						// original line. For example, with a length of 500 and a FirstIndex of 20,
						// the result is 479.
						int lastPixelOfBarcode = vals.Length - 1 - rightPair.FirstIndex;

						// The last argument is the symbol width in modules. The Expanded decoder
						// passes its computed module count in the same position.
						int[] barcodeFirstLastPixels =
							CalculateSymbolStartEnd(vals,
								firstPixelOfBarcode,
								lastPixelOfBarcode,
								255, // WHITE
								0, // BLACK
								96);

						if (barcodeFirstLastPixels is null)
							continue;

						// The result and its two pixel positions are added together, so the three
						// lists keep matching indexes.
						resultData.Add(ConstructResult(leftPair, rightPair));
						this.FirstPixelOfPattern.Add(barcodeFirstLastPixels[0]);
						this.LastPixelOfPattern.Add(barcodeFirstLastPixels[1]);
					}
				}
			}

			return resultData;
		}

		/// <summary>
		/// Skips the leading run of background colour (255 on the reversed scan, 0 otherwise). It
		/// then slides a five-run window and returns the first window that
		/// GetFinderPatternParityIndex accepts, spanning all five runs.
		/// </summary>
		private static Gs1DataBarFinderPattern RecognizeFinderPattern2(byte[] vals, int curPos, bool isRight)
		{
			if (isRight)
			{
				while (curPos < vals.Length && vals[curPos] == 255)
					++curPos;
			}
			else
			{
				while (curPos < vals.Length && vals[curPos] == 0)
					++curPos;
			}

			while (curPos < vals.Length - 21)
			{
				int[] charPixels = BarcodeDecoder.GetCharPixels(vals, curPos, 5, vals[curPos]);
				if (charPixels is null)
					break;
				int index = GetFinderPatternParityIndex(charPixels);

				if (index != -1)
					return new Gs1DataBarFinderPattern(index, curPos, curPos + charPixels.Sum());

				// Advancing by two runs keeps the window's first run the same colour as before.
				curPos += charPixels[0] + charPixels[1];
			}

			return null;
		}

		/// <summary>
		/// Scales the first four runs to 14 modules, using moduleSize in thousandths of a pixel,
		/// and rounds each adjacent-pair sum to whole modules. The last pair must be 2 modules and
		/// pairs 0 and 2 must total 14. Example: runs {6,16,4,2,2} give moduleSize 2000 and pairs
		/// 11,10,3,2. That yields width1 2, width2 8 and width3 3, so the result is
		/// FinderIndexes[2][7] = 0.
		/// </summary>
		private static int GetFinderPatternParityIndex(int[] bars)
		{
			int[] pairSums = new int[4];
			for (int i = 0; i < 4; i++)
				pairSums[i] = bars[i] + bars[i + 1];

			long modulesSum = bars.Sum() - bars[bars.Length - 1];
			long moduleSize = (modulesSum * 1000L + 7) / 14;

			int[] normalizedPairWidths = new int[4];
			for (int i = 0; i < 4; i++)
				normalizedPairWidths[i] = (int)(((pairSums[i] * 1000L) + (moduleSize / 2)) / moduleSize);

			int width1 = normalizedPairWidths[2] - 1;
			int width2 = normalizedPairWidths[1] - width1;
			int width3 = normalizedPairWidths[0] - width2;

			int index = -1;
			if (normalizedPairWidths[3] == 2 && normalizedPairWidths[0] + normalizedPairWidths[2] == 14 && width3 >= 1 && width3 <= 3 && width2 >= 1 && width2 <= 8)
				index = FinderIndexes[width3 - 1][width2 - 1];

			return index;
		}

		/// <summary>
		/// Advances curPos by reference. If no finder is found, curPos moves to the end of the
		/// line. If a finder is found but a character fails, the next search restarts at the
		/// pattern start when that start lies beyond curPos; otherwise it jumps over the pattern's
		/// span.
		/// </summary>
		internal Segment FindPair(byte[] vals, ref int curPos, bool isRight)
		{
			Gs1DataBarFinderPattern pattern = RecognizeFinderPattern2(vals, curPos, isRight);

			if (pattern is null)
			{
				curPos = vals.Length;
				return null;
			}

			Character outerCharacter = DecodeCharacter(vals, pattern, isRight, true);
			Character innerCharacter = DecodeCharacter(vals, pattern, isRight, false);

			if (outerCharacter is null || innerCharacter is null)
			{
				int finderPatternLength = pattern.LastPatternIndex - pattern.FirstPatternIndex;
				curPos = pattern.FirstPatternIndex > curPos ? pattern.FirstPatternIndex : pattern.FirstPatternIndex + finderPatternLength;
				return null;
			}

			curPos = pattern.LastPatternIndex + 1;
			// Combines both characters into the pair value and the pair checksum (outer + 4 ×
			// inner). CheckChecksum and ConstructResult consume these values.
			return new Segment(1597 * outerCharacter.DataValue + innerCharacter.DataValue,
				outerCharacter.Checksum + 4 * innerCharacter.Checksum,
				pattern,
				outerCharacter.FirstIndex,
				innerCharacter.LastIndex);
		}

		/// <summary>
		/// The outer character ends just before the finder. GetFirstPatternIndex locates its eight
		/// runs, and their colour depends on the scan side. The inner character starts at the
		/// finder's end, and its runs are reversed so that both use the same element order. Run
		/// widths are scaled to 16 or 15 modules, rounded, and clamped to 1–8. Even positions are
		/// stored as spaces and odd positions as bars, each with its rounding error for the later
		/// correction.
		/// </summary>
		private static Character DecodeCharacter(byte[] vals, Gs1DataBarFinderPattern pattern, bool isRight, bool isOuter)
		{
			int[] charPixels = new int[8];
			int firstIndex, lastIndex;
			if (isOuter)
			{
				firstIndex = GetFirstPatternIndex(vals, pattern.FirstPatternIndex, charPixels.Length);
				if (firstIndex == -1)
					return null;

				charPixels = BarcodeDecoder.GetCharPixels(vals, firstIndex, charPixels.Length, isRight ? (byte)0 : (byte)255);

				if (charPixels is null)
					return null;

				lastIndex = pattern.FirstPatternIndex - 1;
			}
			else
			{
				firstIndex = pattern.LastPatternIndex;

				charPixels = BarcodeDecoder.GetCharPixels(vals, firstIndex, charPixels.Length, isRight ? (byte)255 : (byte)0);
				if (charPixels is null)
					return null;

				for (int i = 0, j = charPixels.Length - 1; i < j; i++, j--)
				{
					int temp = charPixels[i];
					charPixels[i] = charPixels[j];
					charPixels[j] = temp;
				}

				lastIndex = firstIndex + charPixels.Sum() - 1;
			}

			int elementsNumberForOneChar = isOuter ? 16 : 15;
			float elementWidth = charPixels.Sum() / (float)elementsNumberForOneChar;

			int[] spacesWidths = new int[charPixels.Length / 2];
			int[] barsWidths = new int[charPixels.Length / 2];
			float[] spacesRoundingErrors = new float[4];
			float[] barsRoundingErrors = new float[4];

			for (int p = 0; p < charPixels.Length; p++)
			{
				float normalizedCharPixels = charPixels[p] / elementWidth;
				// Truncating after adding 0.5 rounds half up. For example, a 23-pixel run at
				// element width 10 gives 2.3, which becomes 2 with an error of 0.3.
				int normalizedRoundedValue = (int)(normalizedCharPixels + 0.5f);
				if (normalizedRoundedValue < 1)
					normalizedRoundedValue = 1;
				else if (normalizedRoundedValue > 8)
					normalizedRoundedValue = 8;

				int barOrSpaceIndex = p >> 1;

				if ((p & 0x01) == 0)
				{
					spacesWidths[barOrSpaceIndex] = normalizedRoundedValue;
					spacesRoundingErrors[barOrSpaceIndex] = normalizedCharPixels - normalizedRoundedValue;
				}
				else
				{
					barsWidths[barOrSpaceIndex] = normalizedRoundedValue;
					barsRoundingErrors[barOrSpaceIndex] = normalizedCharPixels - normalizedRoundedValue;
				}
			}

			if (!CorrectBarsAndSpaces(isOuter,
				elementsNumberForOneChar,
				ref spacesWidths,
				ref barsWidths,
				spacesRoundingErrors,
				barsRoundingErrors))
				return null;

			return CalculateSegmentData(isOuter, spacesWidths, barsWidths, firstIndex, lastIndex);
		}

		/// <summary>
		/// Both checksum portions weight element i by 9^i, and the checksum is odd + 3 × even. An
		/// outer character needs an even odd-sum between 4 and 12. For example, oddSum 8 gives
		/// group 2, widest odd 4, widest even 5, and value = odd × 34 + even + 961. An inner
		/// character instead needs an even bar sum between 4 and 10. For example, evenSum 6 gives
		/// group 2 and value = even × 48 + odd + 1036.
		/// </summary>
		private static Character CalculateSegmentData(bool isOuter, int[] spacesWidths, int[] barsWidths, int charStartIndex, int charLastIndex)
		{
			int oddSum = spacesWidths.Sum();
			int oddChecksumPortion = 0;
			for (int i = spacesWidths.Length - 1; i >= 0; i--)
			{
				oddChecksumPortion *= 9;
				oddChecksumPortion += spacesWidths[i];
			}
			int evenChecksumPortion = 0;

			int evenSum = barsWidths.Sum();
			for (int i = barsWidths.Length - 1; i >= 0; i--)
			{
				evenChecksumPortion *= 9;
				evenChecksumPortion += barsWidths[i];
			}

			int checksum = oddChecksumPortion + 3 * evenChecksumPortion;
			if (isOuter)
			{
				// outside odd
				if ((oddSum & 0x01) != 0 || oddSum > 12 || oddSum < 4)
					return null;
				int group = (12 - oddSum) / 2;
				int oddWidest = WidestOuterOdd[group];
				int evenWidest = 9 - oddWidest;
				int odd = CalculateSegmentValue(spacesWidths, oddWidest, false);
				int even = CalculateSegmentValue(barsWidths, evenWidest, true);
				int evenSubset = OuterEvenTotalSubset[group];
				int oddSum1 = OuterSum[group];

				return new Character(odd * evenSubset + even + oddSum1, checksum, charStartIndex, charLastIndex);
			}

			// inside odd
			if ((evenSum & 0x01) != 0 || evenSum > 10 || evenSum < 4)
				return null;
			int group2 = (10 - evenSum) / 2;
			int oddWidest2 = WidestInnerOdd[group2];
			int evenWidest2 = 9 - oddWidest2;
			int odd2 = CalculateSegmentValue(spacesWidths, oddWidest2, true);
			int even2 = CalculateSegmentValue(barsWidths, evenWidest2, false);
			int evenSubset2 = InnerOddTotalSubset[group2];
			int oddSum2 = InnerSum[group2];
			return new Character(even2 * evenSubset2 + odd2 + oddSum2, checksum, charStartIndex, charLastIndex);
		}

		/// <summary>
		/// Repairs rounding so the element total matches modulesNumber; only a difference of -1, 0
		/// or 1 is repairable. Each parity flag is true when its group's sum has the wrong parity:
		/// outer spaces and all bars need an even sum, and inner spaces an odd one. Example: diff 1
		/// with only the spaces wrong causes one space to be decremented. The range flags can add
		/// further changes. A group marked both up and down is rejected.
		/// </summary>
		private static bool CorrectBarsAndSpaces(bool isOuter, int modulesNumber, ref int[] spacesWidths, ref int[] barsWidths, float[] spacesRoundingErrors, float[] barsRoundingErrors)
		{
			int spacesSum = spacesWidths.Sum();
			int barsSum = barsWidths.Sum();
			int diff = spacesSum + barsSum - modulesNumber;
			bool spacesMustBeOdd = (spacesSum & 1) == (isOuter ? 1 : 0);
			bool barsMustBeEven = (barsSum & 0x01) == 1;

			bool spacesMustBeIncremented, barsMustBeIncremented;
			bool spacesMustBeDecremented, barsMustBeDecremented;

			if (isOuter)
			{
				spacesMustBeDecremented = (spacesSum > 12);
				spacesMustBeIncremented = (spacesSum < 4);
				barsMustBeDecremented = (barsSum > 12);
				barsMustBeIncremented = (barsSum < 4);
			}
			else
			{
				spacesMustBeDecremented = (spacesSum > 11);
				spacesMustBeIncremented = (spacesSum < 5);
				barsMustBeDecremented = (barsSum > 10);
				barsMustBeIncremented = (barsSum < 4);
			}

			switch (diff)
			{
				case 1:
					if ((spacesMustBeOdd && barsMustBeEven) || (!spacesMustBeOdd && !barsMustBeEven))
						return false;
					if (spacesMustBeOdd)
						spacesMustBeDecremented = true;
					else
						barsMustBeDecremented = true;
					break;
				case -1:
					if ((spacesMustBeOdd && barsMustBeEven) || (!spacesMustBeOdd && !barsMustBeEven))
						return false;
					if (spacesMustBeOdd)
						spacesMustBeIncremented = true;
					else
						barsMustBeIncremented = true;
					break;
				case 0:
					if ((spacesMustBeOdd && !barsMustBeEven) || (!spacesMustBeOdd && barsMustBeEven))
						return false;
					// With both parities wrong and the total correct, one module moves from the
					// larger group to the smaller one.
					if (spacesMustBeOdd)
					{
						if (spacesSum < barsSum)
						{
							spacesMustBeIncremented = true;
							barsMustBeDecremented = true;
						}
						else
						{
							spacesMustBeDecremented = true;
							barsMustBeIncremented = true;
						}
					}
					break;
				default:
					return false;
			}

			if ((spacesMustBeIncremented && spacesMustBeDecremented) || (barsMustBeIncremented && barsMustBeDecremented))
				return false;

			if (spacesMustBeIncremented)
				Increment(spacesWidths, spacesRoundingErrors);
			if (spacesMustBeDecremented)
				Decrement(spacesWidths, spacesRoundingErrors);
			if (barsMustBeIncremented)
				Increment(barsWidths, barsRoundingErrors);
			if (barsMustBeDecremented)
				Decrement(barsWidths, barsRoundingErrors);

			return true;
		}

		/// <summary>
		/// Removes a module from the element with the most negative rounding error, meaning the one
		/// that was rounded up most. Ties keep the first such element.
		/// </summary>
		private static void Decrement(int[] array, float[] errors)
		{
			int indexOfMin = 0;
			float minVal = errors[0];
			for (int i = 1; i < array.Length; i++)
			{
				if (errors[i] < minVal)
				{
					minVal = errors[i];
					indexOfMin = i;
				}
			}

			array[indexOfMin]--;
		}

		/// <summary>
		/// Adds a module to the element with the largest rounding error, meaning the one that was
		/// rounded down most.
		/// </summary>
		private static void Increment(int[] array, float[] errors)
		{
			int indexOfMax = 0;
			float maxVal = errors[0];
			for (int i = 1; i < array.Length; i++)
			{
				if (errors[i] > maxVal)
				{
					maxVal = errors[i];
					indexOfMax = i;
				}
			}

			array[indexOfMax]++;
		}

		/// <summary>
		/// Ranks a width sequence among all sequences with the same total and with no element wider
		/// than maxWidth. For each element, it counts the sequences that have a smaller width
		/// there. When noNarrow is set, sequences without any width-1 element are excluded.
		/// narrowMask keeps a bit set only while the current element's width is 1.
		/// </summary>
		private static int CalculateSegmentValue(int[] modules, int maxWidth, bool noNarrow)
		{
			int elements = modules.Length;
			int maxVal = modules.Sum();
			int value = 0;
			int narrowMask = 0;

			for (int bar = 0; bar < elements - 1; bar++)
			{
				int elmWidth;
				for (elmWidth = 1, narrowMask |= 1 << bar; elmWidth < modules[bar]; elmWidth++, narrowMask &= ~(1 << bar))
				{
					int currentVariants = Gs1DataBarAlgorithm.NumberOfCombinations(maxVal - elmWidth - 1, elements - bar - 2);

					if (noNarrow && narrowMask == 0 && maxVal - elmWidth - (elements - bar - 1) >= elements - bar - 1)
						currentVariants -= Gs1DataBarAlgorithm.NumberOfCombinations(maxVal - elmWidth - (elements - bar), elements - bar - 2);

					if (elements - bar - 1 > 1)
					{
						int tempVar = 0;
						for (int mxwElement = maxVal - elmWidth - (elements - bar - 2); mxwElement > maxWidth; mxwElement--)
							tempVar += Gs1DataBarAlgorithm.NumberOfCombinations(maxVal - elmWidth - mxwElement - 1, elements - bar - 3);

						currentVariants -= tempVar * (elements - 1 - bar);
					}

					else if (maxVal - elmWidth > maxWidth)
						currentVariants--;

					value += currentVariants;
				}

				maxVal -= elmWidth;
			}

			return value;
		}

		/// <summary>
		/// Constructs output data depending on pair of segments.
		/// </summary>
		/// <param name="firstPair">First segment.</param>
		/// <param name="secondPair">Second segment.</param>
		/// <returns>Output DataBar symbol data.</returns>
		internal string ConstructResult(Segment firstPair, Segment secondPair)
		{
			// Left-pads the combined value to 13 digits, then appends a mod-10 check digit.
			// Even-indexed digits are weighted by 3. Example: "0000000000001" has its 1 at index
			// 12, which weights to 3, so the check digit is 7 and the result is "00000000000017".
			long value = 4537077L * firstPair.DataValue + secondPair.DataValue;

			string str = value.ToString();
			StringBuilder strBuf = new StringBuilder(14);

			for (int i = 13 - str.Length; i > 0; i--)
				strBuf.Append('0');

			strBuf.Append(str);
			int checksum = 0;
			for (int i = 0; i < 13; i++)
			{
				int t = strBuf[i] - '0';
				checksum += ((i & 1) == 0) ? 3 * t : t;
			}

			checksum = 10 - (checksum % 10);
			if (checksum == 10)
				checksum = 0;

			strBuf.Append(checksum);

			return strBuf.ToString();
		}

		/// <summary>
		/// Checks if checksum calculated from pair values is equal to expected.
		/// </summary>
		/// <param name="leftPair">Left segment.</param>
		/// <param name="rightPair">Right segment.</param>
		/// <returns>True if checksum is correct, otherwise - False.</returns>
		internal bool CheckChecksum(Segment leftPair, Segment rightPair)
		{
			// Compares (left + 16 × right) mod 79 with 9 × leftParity + rightParity. That second
			// value is reduced by one above 8 and again above 72. Example: parities 1 and 0 give
			// 9, which becomes 8. Parities 8 and 8 give 80, which becomes 78.
			int checkValue = (leftPair.Checksum + 16 * rightPair.Checksum) % 79;
			int checkModulo = 9 * leftPair.FinderPattern.ParityIndex + rightPair.FinderPattern.ParityIndex;

			if (checkModulo > 72)
				checkModulo--;
			if (checkModulo > 8)
				checkModulo--;
			return checkValue == checkModulo;
		}
	}
}
