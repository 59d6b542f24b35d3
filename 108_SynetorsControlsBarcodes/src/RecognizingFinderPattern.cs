/*
 * Finds finder patterns in a binarized pixel grid (0 black, 255 white) and groups them into
 * triples that could each form one symbol. LocateFinderPatterns scans every third row for
 * black-white-black-white-black runs close to 1:1:3:1:1. CheckCenter confirms each hit along the
 * column, then again along the row through the refined centre, and drops any centre that IsEqualTo
 * an earlier one. SortPatterns orders the candidates with Compare and tries triples, keeping one
 * only if its side lengths, right angle, data between patterns and quiet zones all pass.
 * Candidates used in a kept triple are nulled, so none joins two groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Barcodes
{
	internal class RecognizingFinderPattern : RecognizingPattern
	{
		/// <summary>
		/// Bounds on the estimated modules along one side, checked in CheckPatternsSize: a triple
		/// whose average side divided by module width falls outside 9 to 180 is discarded.
		/// </summary>
		private const int MaxModulesPerSide = 180;
		private const int MinModulesPerSide = 9;

		public RecognizingFinderPattern(byte[][] pixels)
			: base(pixels)
		{
		}

		/// <summary>
		/// Returns an empty array for a null or empty image; Pixels[0].Length is taken as the width
		/// of every row.
		/// </summary>
		internal SymbolFinderPatterns[] LocateFinderPatterns()
		{
			if (Pixels == null || Pixels.Length == 0)
			{
				return new SymbolFinderPatterns[0];
			}
			int height = Pixels.Length;
			int width = Pixels[0].Length;
			List<FinderPattern> possibleCenters = new List<FinderPattern>();

			// Holds the run lengths of the current candidate: even indexes are black runs, odd
			// indexes white runs, and curSequenceIndex is the run being extended.
			int[] sequenceCounts = new int[5];
			// Only rows 2, 5, 8 and so on are scanned, so any pattern at least three rows tall is
			// crossed by one scanned row.
			for (int row = 2; row < height; row += 3)
			{
				sequenceCounts[0] = 0;
				sequenceCounts[1] = 0;
				sequenceCounts[2] = 0;
				sequenceCounts[3] = 0;
				sequenceCounts[4] = 0;
				int curSequenceIndex = 0;
				for (int col = 0; col < width; col++)
				{
					// A black pixel while in a white run (odd index) starts the next black run.
					if (Pixels[row][col] == 0)
					{
						if ((curSequenceIndex & 1) == 1)
						{
							curSequenceIndex++;
						}
						sequenceCounts[curSequenceIndex]++;
					}
					else
					{
						// A white pixel that ends a black run: at index 4 the five runs are
						// complete and get tested; otherwise it opens the next white run.
						if ((curSequenceIndex & 1) == 0)
						{
							if (curSequenceIndex == 4)
							{
								if (IsPatternFinder(sequenceCounts))
								{
									// col is the first white pixel after the last black run, and
									// CheckCenter uses it as the end position when computing the
									// centre.
									var confirmed = CheckCenter(sequenceCounts, row, col, possibleCenters);
									// On rejection or a duplicate centre, the rest of this white
									// run is skipped before counting resumes.
									if (confirmed == null)
									{
										while (col < width && Pixels[row][col] == 255)
										{
											col++;
										}
									}
									else
									{
										possibleCenters.Add(confirmed);
									}
									curSequenceIndex = 0;
									sequenceCounts[0] = 0;
									sequenceCounts[1] = 0;
									sequenceCounts[2] = 0;
									sequenceCounts[3] = 0;
									sequenceCounts[4] = 0;
								}
								else
								{
									// Not a finder pattern, so the first black-white pair is
									// dropped and the last black run becomes run 2; for example
									// [1,1,3,1,5] becomes [3,1,5,1,0], with the current white
									// pixel starting run 3.
									sequenceCounts[0] = sequenceCounts[2];
									sequenceCounts[1] = sequenceCounts[3];
									sequenceCounts[2] = sequenceCounts[4];
									sequenceCounts[3] = 1;
									sequenceCounts[4] = 0;
									curSequenceIndex = 3;
								}
							}
							else
							{
								sequenceCounts[++curSequenceIndex]++;
							}
						}
						else
						{
							sequenceCounts[curSequenceIndex]++;
						}
					}
				}

				// A pattern whose last black run touches the right edge never sees a closing white
				// pixel, so it is tested here with width as the end position.
				if (IsPatternFinder(sequenceCounts))
				{
					var fp = CheckCenter(sequenceCounts, row, width, possibleCenters);
					if (fp != null)
					{
						possibleCenters.Add(fp);
					}
				}
			}

			var result = SortPatterns(possibleCenters);
			
			return result;
		}

		private SymbolFinderPatterns[] SortPatterns(List<FinderPattern> possibleCenters)
		{
			// Fewer than three candidates give no symbol. Exactly three are ordered and returned
			// as one group without the size, data and quiet-zone checks that larger sets must
			// pass.
			int size = possibleCenters.Count;
			var result = new List<SymbolFinderPatterns>();

			if (size < 3)
			{
				return result.ToArray();
			}

			if (size == 3)
			{
				var oFp = OrderPatterns(possibleCenters[0], possibleCenters[1], possibleCenters[2]);
				return new SymbolFinderPatterns[] { new SymbolFinderPatterns(oFp[0], oFp[1], oFp[2]) };
			}
			
			// Sort by module width:
			possibleCenters = OrderByModulesWidth(possibleCenters);
			// i1 < i2 < i3 visit each triple of the sorted list once; after a triple for fp1 is
			// accepted, the non-null sfpatterns stops the i2 loop and the outer loop moves on.
			for (int i1 = 0; i1 < size - 2; i1++)
			{
				SymbolFinderPatterns sfpatterns = null;
				FinderPattern fp1 = possibleCenters[i1];
				// Entries already used in an accepted triple are null and are skipped.
				if (fp1 == null)
				{
					continue;
				}
				for (int i2 = i1 + 1; i2 < size - 1; i2++)
				{
					if (sfpatterns != null)
					{
						break;
					}
					FinderPattern fp2 = possibleCenters[i2];
					if (fp2 == null)
					{
						continue;
					}

					// Compare the expected module sizes; if they are really off, bail early
					float valuedModuleSizeDiff = (fp1.ModuleWidth - fp2.ModuleWidth) / Math.Min(fp1.ModuleWidth, fp2.ModuleWidth);
					// Both tests must hold to stop: an absolute gap above half a pixel, and a
					// signed ratio (fp1 minus fp2, over the smaller width) of at least 0.05.
					float moduleSizeDiff = Math.Abs(fp1.ModuleWidth - fp2.ModuleWidth);
					if (moduleSizeDiff > 0.5f && valuedModuleSizeDiff >= 0.05f)
					{
						// break, because module sizes are sorted
						break;
					}
					for (int i3 = i2 + 1; i3 < size; i3++)
					{
						FinderPattern fp3 = possibleCenters[i3];
						if (fp3 == null)
						{
							continue;
						}

						// Compare the expected module sizes; if they are really off, bail early
						float valuedModuleSizeDiff2 = (fp2.ModuleWidth - fp3.ModuleWidth) / Math.Min(fp2.ModuleWidth, fp3.ModuleWidth);
						float moduleSizeDiff2 = Math.Abs(fp2.ModuleWidth - fp3.ModuleWidth);
						if (moduleSizeDiff2 > 0.5f && valuedModuleSizeDiff2 >= 0.05f)
						{
							// break, because module sizes are sorted
							break;
						}
						FinderPattern[] result3 = OrderPatterns(fp1, fp2, fp3);
						
						// CheckPatternsSize returns null unless the triple passes the geometry,
						// data and quiet-zone checks.
						sfpatterns = CheckPatternsSize(new SymbolFinderPatterns(result3[0], result3[1], result3[2]));
						if (sfpatterns != null)
						{
							result.Add(sfpatterns);
							possibleCenters[i1] = null;
							possibleCenters[i2] = null;
							possibleCenters[i3] = null;
							break;
						}
					}
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// Walks from a pattern centre with states 0 (inside, until white), 1 (white ring, until
		/// black) and 2 (outer black ring, until white). It returns the index of the first white
		/// pixel past the outer ring. If the line ends first it returns 0, so the callers'
		/// RemoveRange removes nothing.
		/// </summary>
		private int GetPatternEndPointIndex(List<PointInt> linePoints)
		{
			int state = 0;
			int index = 0;
			foreach (PointInt pp in linePoints)
			{
				if (state == 1 && Pixels[pp.Y][pp.X] == Black || state != 1 && Pixels[pp.Y][pp.X] == White)
				{
					state++; // 0 => 1  OR  2 => 3
				}
				if (state == 3)
				{
					return index;
				}
				index++;
			}
			return 0;
		}

		private SymbolFinderPatterns CheckPatternsSize(SymbolFinderPatterns sfpattern)
		{
			// d1 and d2 are the two sides meeting at TopLeft; d3 is the diagonal between the other
			// two centres.
			float d1 = sfpattern.TopLeft.Distance(sfpattern.BottomLeft);
			float d2 = sfpattern.TopLeft.Distance(sfpattern.TopRight);
			float d3 = sfpattern.TopRight.Distance(sfpattern.BottomLeft);
			// Average side length in module widths: with d1 = d2 = 84 and a module width of 4 this
			// gives 21.
			float moduleSize = (d1 + d2) / sfpattern.TopLeft.ModuleWidth / 2.0f;
			if (moduleSize > MaxModulesPerSide || moduleSize < MinModulesPerSide)
			{
				return null;
			}

			// The two sides must differ by less than 10% of the shorter one.
			float difference = Math.Abs((d1 - d2) / Math.Min(d1, d2));
			if (difference >= 0.1f)
			{
				return null;
			}

			// Pythagoras check for a right angle at TopLeft: with d1 = d2 = 84 the hypotenuse is
			// about 118.8, so d3 must lie roughly between 108 and 130.
			float hypotenuse = (float)Math.Sqrt(d1 * d1 + d2 * d2);
			float difference2 = Math.Abs((d3 - hypotenuse) / Math.Min(d3, hypotenuse));
			if (difference2 >= 0.1f)
			{
				return null;
			}

			return DoFormValidCode(sfpattern);
		}

		private SymbolFinderPatterns DoFormValidCode(SymbolFinderPatterns sfpattern)
		{
			// A triple is kept only if both sides at TopLeft show a dark bar between the patterns
			// and all four quiet-zone rays pass; the || short-circuits, so the quiet zone is not
			// checked when data is missing.
			if (!HasDataBtwFinderPatterns(sfpattern) || !HasProperQuiteZone(sfpattern))
			{
				return null;
			}
			else
			{
				return sfpattern;
			}
		}

		private bool HasProperQuiteZone(SymbolFinderPatterns sfpattern)
		{
			int height = Pixels.Length;
			int width = Pixels[0].Length;
			// Rays run from the pattern centres toward points that QRCodeDecoder.GetOpositePoint
			// derives from each pair of centres and the image size. TopLeft is checked twice and
			// TopRight and BottomLeft once each, and && stops at the first failure.
			PointFloat op1 = QRCodeDecoder.GetOpositePoint(sfpattern.TopLeft.Center, sfpattern.TopRight.Center, width, height);
			PointFloat op2 = QRCodeDecoder.GetOpositePoint(sfpattern.TopLeft.Center, sfpattern.BottomLeft.Center, width, height);
			PointFloat op3 = QRCodeDecoder.GetOpositePoint(sfpattern.TopRight.Center, sfpattern.TopLeft.Center, width, height);
			PointFloat op4 = QRCodeDecoder.GetOpositePoint(sfpattern.BottomLeft.Center, sfpattern.TopLeft.Center, width, height);
			PointInt start1 = new PointInt((int)sfpattern.BottomLeft.Center.X, (int)sfpattern.BottomLeft.Center.Y);
			PointInt start2 = new PointInt((int)sfpattern.TopLeft.Center.X, (int)sfpattern.TopLeft.Center.Y);
			PointInt start3 = new PointInt((int)sfpattern.TopRight.Center.X, (int)sfpattern.TopRight.Center.Y);
			return HasQuietZoneInDirection(start2, new PointInt((int)op1.X, (int)op1.Y), sfpattern.TopLeft.ModuleWidth) &&
				HasQuietZoneInDirection(start2, new PointInt((int)op2.X, (int)op2.Y), sfpattern.TopLeft.ModuleWidth) &&
				HasQuietZoneInDirection(start3, new PointInt((int)op3.X, (int)op3.Y), sfpattern.TopRight.ModuleWidth) &&
				HasQuietZoneInDirection(start1, new PointInt((int)op4.X, (int)op4.Y), sfpattern.BottomLeft.ModuleWidth);
		}

		/// <summary>
		/// Walks the ray through the pattern with the same states as GetPatternEndPointIndex, then
		/// requires white beyond the pattern's outer black ring.
		/// </summary>
		private bool HasQuietZoneInDirection(PointInt center, PointInt direction, float moduleWidth)
		{
			List<PointInt> linePoints = MathHelper.GetLinePoints(center, direction);
			// The first point GetLinePoints returns is not assumed to be the start, so the list is
			// reversed when needed to begin at the centre.
			if (!center.Equals(linePoints[0]))
			{
				linePoints.Reverse();
			}
			int state = 0;
			int index = 0;
			foreach (PointInt pp in linePoints)
			{
				if (state == 1 && Pixels[pp.Y][pp.X] == Black || state != 1 && Pixels[pp.Y][pp.X] == White)
				{
					state++; // 0 => 1  OR  2 => 3
				}
				if (state == 3)
				{
					break;
				}

				index++;
			}
			// pattern ended at the edge of the code matrix
			if (state == 2)
			{
				// A ray that ends at column 0 or row 0 while still on the outer black ring passes,
				// because the image ends there.
				if (linePoints[linePoints.Count - 1].X == 0 ||
					linePoints[linePoints.Count - 1].Y == 0)
				{
					return true;
				}
			}

			if (state == 2)
			{
				// The same holds for a ray ending at the last column or last row.
				if (linePoints[linePoints.Count - 1].X == Pixels[0].Length - 1 ||
					linePoints[linePoints.Count - 1].Y == Pixels.Length - 1)
				{
					return true;
				}
			}

			if (state != 3)
			{
				return false;
			}
			
			// Points before the first white pixel are removed, so counting starts at that pixel.
			linePoints.RemoveRange(0, index);

			int beyondEnd = 0;
			// At most 2 × moduleWidth white pixels are counted. The check passes on reaching the
			// end of the ray or on more than half a module of white; with a module width of 4 the
			// count stops at 8 and needs at least 3.
			while (beyondEnd < linePoints.Count &&
					Pixels[linePoints[beyondEnd].Y][linePoints[beyondEnd].X] == White &&
					beyondEnd < moduleWidth * 2)
			{
				beyondEnd++;
			}

			if (beyondEnd == linePoints.Count || beyondEnd > 0.5f * moduleWidth)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Only the two sides meeting at TopLeft are checked; the diagonal is not.
		/// </summary>
		private bool HasDataBtwFinderPatterns(SymbolFinderPatterns sfp)
		{
			return HasDataBtwTwoPoints(sfp.TopLeft, sfp.TopRight) && HasDataBtwTwoPoints(sfp.TopLeft, sfp.BottomLeft);
		}

		private bool HasDataBtwTwoPoints(FinderPattern pattern, FinderPattern direction)
		{
			PointInt center = new PointInt((int)pattern.Center.X, (int)pattern.Center.Y);
			PointInt mpCenter = new PointInt((int)direction.Center.X, (int)direction.Center.Y);
			List<PointInt> linePoints = MathHelper.GetLinePoints(center, mpCenter);
			if (!center.Equals(linePoints[0]))
			{
				linePoints.Reverse();
			}
			
			// The centre-to-centre line must be longer than one pattern length in pixels (module
			// width × FinderPattern[0].Length), or it is rejected.
			if (linePoints.Count <= pattern.ModuleWidth * QRCodeAlgorithm.FinderPattern[0].Length)
			{
				return false;
			}
			// Strips the first pattern up to the first white pixel past it, then reverses the list
			// and strips the second pattern the same way. This leaves only the gap, ordered from
			// the second pattern back toward the first.
			linePoints.RemoveRange(0, GetPatternEndPointIndex(linePoints));
			linePoints.Reverse();
			int pattPointsEnd = GetPatternEndPointIndex(linePoints);
			linePoints.RemoveRange(0, pattPointsEnd);

			// The gap must be at least half a pattern length.
			if (linePoints.Count < pattern.ModuleWidth * QRCodeAlgorithm.FinderPattern[0].Length * 0.5f)
			{
				return false;
			}
			
			int patternPixelsNumber = (int)(pattern.ModuleWidth * QRCodeAlgorithm.FinderPattern[0].Length);
			// A bar must be found from one end of the gap; when the gap is longer than one pattern
			// length, a bar must also be found searching from the other end.
			if (HasBar(linePoints, pattern.ModuleWidth, patternPixelsNumber))
			{
				if (linePoints.Count() > patternPixelsNumber)
				{
					linePoints.Reverse();
					return HasBar(linePoints, pattern.ModuleWidth, patternPixelsNumber);
				}

				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Skips leading white pixels and fails if the line or the first patternPixelsNumber points
		/// are all white. It then counts the black run that follows and passes when that run is at
		/// least half a module, e.g. 2 pixels for a module width of 4.
		/// </summary>
		private bool HasBar(List<PointInt> linePoints, float moduleWidth, int patternPixelsNumber)
		{
			int index = 0;
			PointInt pp = linePoints[index++];
			while (index < linePoints.Count && Pixels[pp.Y][pp.X] == White && index < patternPixelsNumber)
			{
				pp = linePoints[index++];
			}

			if (index == linePoints.Count || index == patternPixelsNumber)
			{
				return false;
			}
			
			int barCounter = 0;
			while (index < linePoints.Count && Pixels[pp.Y][pp.X] == Black)
			{
				pp = linePoints[index++];
				barCounter++;
			}
			return barCounter >= 0.5f * moduleWidth;
		}

		/// <summary>
		/// Which point goes last depends on which of the three pairwise distances is largest, with
		/// ties taken by the earlier branch. If CalculateCrossProduct for that choice is negative,
		/// the last and second slots swap. The array is returned in the slot order the
		/// SymbolFinderPatterns constructor takes.
		/// </summary>
		private static FinderPattern[] OrderPatterns(FinderPattern first, FinderPattern second, FinderPattern third)
		{
			float f12 = first.Distance(second);
			float s32 = second.Distance(third);
			float f13 = first.Distance(third);
			FinderPattern tmpFinderPattern;
			FinderPattern finderPattern1;
			FinderPattern finderPattern2;
			if (s32 >= f12 && s32 >= f13)
			{
				tmpFinderPattern = second;
				finderPattern1 = first;
				finderPattern2 = third;
			}
			else if (f13 >= s32 && f13 >= f12)
			{
				tmpFinderPattern = first;
				finderPattern1 = second;
				finderPattern2 = third;
			}
			else
			{
				tmpFinderPattern = first;
				finderPattern1 = third;
				finderPattern2 = second;
			}

			if (FinderPattern.CalculateCrossProduct(tmpFinderPattern, finderPattern1, finderPattern2) < 0.0f)
			{
				FinderPattern tmp = tmpFinderPattern;
				tmpFinderPattern = finderPattern2;
				finderPattern2 = tmp;
			}

			return new FinderPattern[] { finderPattern1, finderPattern2, tmpFinderPattern };
		}
		
		/// <summary>
		/// In-place insertion sort by Compare; equal elements keep their order because only a
		/// Compare result above zero shifts an element. The same list instance is returned.
		/// </summary>
		private static List<FinderPattern> OrderByModulesWidth(List<FinderPattern> patterns)
		{
			// this function is based on Insertion Sort
			for (int i = 1; i < patterns.Count; i++)
			{
				FinderPattern key = patterns[i];
				int j = i - 1;

				while (j >= 0 && patterns[j].Compare(key) > 0)
				{
					FinderPattern fp = patterns[j];
					patterns[j + 1] = fp;
					j--;
				}
				patterns[j + 1] = key;
			}
			return patterns;
		}

		/// <summary>
		/// col is the end position just past the row's five runs, so GetCenterPoint gives the
		/// middle of the centre black run. The vertical pass at that column yields the centre row,
		/// and a horizontal pass on that row refines the column. Both passes use the centre run
		/// width as the limit for the outer runs.
		/// </summary>
		private FinderPattern CheckCenter(int[] sequence, int row, int col, List<FinderPattern> possiblePatterns)
		{
			int total = sequence.Sum();
			float centerCol = GetCenterPoint(sequence, col);
			float centerRow = CheckVerticalPatternByCenter(row, (int)centerCol, sequence[2], total);
			if (!float.IsNaN(centerRow))
			{
				centerCol = CheckHorizontalPatternByCenter((int)centerCol, (int)centerRow, sequence[2], total);
				if (!float.IsNaN(centerCol))
				{
					// Total run length over the 7 modules of 1:1:3:1:1: a total of 14 gives a
					// module width of 2.
					float moduleWidth = total / 7f;
					bool found = false;
					var conf = new FinderPattern(centerCol, centerRow, moduleWidth);
					// A centre that IsEqualTo an existing one makes CheckCenter return null, so
					// each pattern is added once even though several scanned rows cross it.
					for (int i = possiblePatterns.Count, j = 0; j < i; j++)
					{
						FinderPattern center = possiblePatterns[j];
						if (center.IsEqualTo(conf))
						{
							// Found a point 'near' the original; confirmed
							found = true;
							break;
						}
					}
					if (!found)
					{
						return conf;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Cross-checks along the row through the vertically found centre: the horizontal total
		/// must differ from the vertical total by less than 2/5 of it.
		/// </summary>
		private float CheckHorizontalPatternByCenter(int startCol, int centerRow, int maxCount, int totalVerticalSequencesCount)
		{
			int endCol = 0;
			int[] sequenceCounts = GetHorizontalSequenceByCenter(startCol, centerRow, maxCount, out endCol);
			if (sequenceCounts == null)
			{
				return Single.NaN;
			}
			
			int totalHorizontalSequencesCount = sequenceCounts.Sum();
			if (Math.Abs(totalHorizontalSequencesCount - totalVerticalSequencesCount) >= totalVerticalSequencesCount * 2 / 5)
			{
				return float.NaN;
			}
			if (!IsPatternFinder(sequenceCounts))
			{
				return float.NaN;
			}
			return GetCenterPoint(sequenceCounts, endCol);
		}

		private float CheckVerticalPatternByCenter(int startRow, int centerCol, int maxCount, int totalHorizontalSequencesCount)
		{
			int endRow = 0;
			int[] sequenceCounts = GetVerticalSequenceByCenter(startRow, centerCol, maxCount, out endRow);
			if (sequenceCounts == null)
			{
				return Single.NaN;
			}
			
			int totalVerticalSequencesCount = sequenceCounts.Sum();
			// 2/5 uses integer division: with a row total of 14, 28/5 = 5, so the column total
			// must be between 10 and 18.
			if (Math.Abs(totalVerticalSequencesCount - totalHorizontalSequencesCount) >= totalHorizontalSequencesCount * 2 / 5)
			{
				return float.NaN;
			}
			if (!IsPatternFinder(sequenceCounts))
			{
				return float.NaN;
			}

			return GetCenterPoint(sequenceCounts, endRow);
		}

		/// <summary>
		/// Each run must be nonzero and the total at least 7. The four outer runs must lie within
		/// total/7 ± half of that, and the centre run within three times total/7 ± the same half.
		/// For a total of 14 the outer runs may be 1 to 3 pixels and the centre 5 to 7, so
		/// [2,2,6,2,2] passes.
		/// </summary>
		private static bool IsPatternFinder(int[] sequence)
		{
			if (sequence.Length != 5)
			{
				return false;
			}

			int total = 0;
			foreach (int value in sequence)
			{
				if (value == 0)
				{
					return false;
				}
				total += value;
			}

			if (total < 7)
			{
				return false;
			}

			float range = total / 7.0f;
			float halfRange = range / 2.0f;
			return IsWidthInRange(sequence[0], range - halfRange, range + halfRange) &&
				IsWidthInRange(sequence[1], range - halfRange, range + halfRange) &&
				IsWidthInRange(sequence[2], 3 * range - halfRange, 3 * range + halfRange) &&
				IsWidthInRange(sequence[3], range - halfRange, range + halfRange) &&
				IsWidthInRange(sequence[4], range - halfRange, range + halfRange);
		}
	}
}
