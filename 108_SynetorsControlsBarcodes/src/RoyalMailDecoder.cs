/*
 * Decodes a bar code read as a grid of bar values. ExtractSymbolPoints locates the symbol's
 * corners from the extents at the first and last bar and flags a reversed symbol. ParseBits then
 * checks the start and stop bars and maps each group of four bars to a character through a lookup
 * built once from RoyalMailAlgorithm.RoyalMailChars. The text is accepted only if its last
 * character matches the computed check character.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Synetors.Controls.Barcodes
{
	internal class RoyalMailDecoder : MailDecoder
	{
		private const int CharLength = 4;
		private const int MinSymbolsBarsNumber = 10;
		private static readonly Dictionary<string, char> RoyalMailReverseLookup;


		/// <summary>
		/// Inverts RoyalMailChars so a string of bar values maps back to its character; if two
		/// characters share a string, the one enumerated later wins.
		/// </summary>
		static RoyalMailDecoder()
		{
			RoyalMailReverseLookup = new Dictionary<string, char>();
			var chars = RoyalMailAlgorithm.RoyalMailChars.Keys;
			foreach (char c in chars)
			{
				string key = GetByteSequenceString(RoyalMailAlgorithm.RoyalMailChars[c]);
				RoyalMailReverseLookup[key] = c;
			}
		}

		/// <summary>
		/// Rejects the pair when the second height is not larger than the first, or when
		/// trackHeight is smaller than invTrackHeight by more than half the smaller of the two.
		/// With 10 and 15 both values are 5 and the pair is valid. With 10 and 12 they are 2 and 8,
		/// the gap of 6 exceeds 1, and the pair is rejected.
		/// </summary>
		internal override bool ArePointsDistancesValid(float ascTrackHeight, float ascTrackDscHeight)
		{
			// test the validity of the point distances
			if (ascTrackDscHeight <= ascTrackHeight)
				return false;

			float trackHeight = ascTrackDscHeight - ascTrackHeight;
			float invTrackHeight = ascTrackHeight - trackHeight;
			float threshold = Math.Min(trackHeight, invTrackHeight) / 2.0f;
			if (trackHeight < invTrackHeight && Math.Abs(trackHeight - invTrackHeight) > threshold)
				return false;

			return true;
		}

		internal override SymbolPoints ExtractSymbolPoints(int[] startEnd, int elementsNumber, byte[][] vals, int index, ref bool isReversed)
		{
			// Average width of one element across the span from the first to the last bar.
			double barWidth = (double)(startEnd[1] - startEnd[0]) / elementsNumber;
			int width = vals[0].Length;
			int height = vals.Length;

			PointInt ascTOP, ascBOTTOM;
			PointInt dscTOP, dscBOTTOM;
			float ascDistance, dscDistance;
			float x, y;

			switch (Zone.ScanOrientation)
			{
				case SymbolOrientation.Horizontal:
					ascTOP = ComplexLinearBarcodeDecoder.FindTopPoint(startEnd[0], index, 0, true, vals, barWidth);
					ascBOTTOM = ComplexLinearBarcodeDecoder.FindBottomPoint(startEnd[0], index, height, true, vals, barWidth);
					dscTOP = ComplexLinearBarcodeDecoder.FindTopPoint(startEnd[1], index, 0, false, vals, barWidth);
					dscBOTTOM = ComplexLinearBarcodeDecoder.FindBottomPoint(startEnd[1], index, height, false, vals, barWidth);

					ascDistance = new PointFloat(ascTOP.X, ascTOP.Y).Distance(new PointFloat(ascBOTTOM.X, ascBOTTOM.Y));
					dscDistance = new PointFloat(dscTOP.X, dscTOP.Y).Distance(new PointFloat(dscBOTTOM.X, dscBOTTOM.Y));

					// If the heights fail in this order but pass when swapped, the symbol is
					// treated as reversed; this method only sets isReversed to true, never back to
					// false.
					if (!ArePointsDistancesValid(ascDistance, dscDistance))
					{
						if (ArePointsDistancesValid(dscDistance, ascDistance))
						{
							isReversed = true;
						}
						else
						{
							return new SymbolPoints();
						}
					}

					if (isReversed)
					{
						// When reversed, ascBOTTOM becomes the fourth corner and dscBOTTOM is
						// rebuilt as ascBOTTOM plus (dscTOP minus ascTOP).
						x = ascBOTTOM.X;
						y = ascBOTTOM.Y;

						dscBOTTOM.X = (int)(dscTOP.X - ascTOP.X + x);
						dscBOTTOM.Y = (int)(y - ascTOP.Y + dscTOP.Y);

					}
					else
					{
						// The fourth corner completes a parallelogram as ascTOP plus (dscBOTTOM
						// minus dscTOP): with ascTOP (10,5), dscTOP (110,6) and dscBOTTOM (111,30)
						// it is (11,29).
						x = dscBOTTOM.X - (dscTOP.X - ascTOP.X);
						y = dscBOTTOM.Y - dscTOP.Y + ascTOP.Y;
					}
					break;
				case SymbolOrientation.Vertical:
				default:
					ascTOP = ComplexLinearBarcodeDecoder.FindRightPoint(index, startEnd[0], width, true, vals, barWidth);
					ascBOTTOM = ComplexLinearBarcodeDecoder.FindLeftPoint(index, startEnd[0], 0, true, vals, barWidth);
					dscTOP = ComplexLinearBarcodeDecoder.FindRightPoint(index, startEnd[1], width, false, vals, barWidth);
					dscBOTTOM = ComplexLinearBarcodeDecoder.FindLeftPoint(index, startEnd[1], 0, false, vals, barWidth);

					ascDistance = new PointFloat(ascTOP.X, ascTOP.Y).Distance(new PointFloat(ascBOTTOM.X, ascBOTTOM.Y));
					dscDistance = new PointFloat(dscTOP.X, dscTOP.Y).Distance(new PointFloat(dscBOTTOM.X, dscBOTTOM.Y));
					
					if (!ArePointsDistancesValid(ascDistance, dscDistance))
					{
						if (ArePointsDistancesValid(dscDistance, ascDistance))
						{
							isReversed = true;
						}
						else
						{
							return new SymbolPoints();
						}
					}

					// Vertical scans use the same parallelogram rule whether or not the symbol is
					// reversed.
					x = ascTOP.X - (dscTOP.X - dscBOTTOM.X);
					y = dscBOTTOM.Y - (dscTOP.Y - ascTOP.Y);

					break;
			}

			PointFloat heigherFloatAscTOP = new PointFloat(ascTOP.X, ascTOP.Y);
			PointFloat fD = new PointFloat(dscTOP.X, dscTOP.Y);
			PointFloat fE = new PointFloat(dscBOTTOM.X, dscBOTTOM.Y);
			PointFloat fF = new PointFloat(x, y);

			return new SymbolPoints(heigherFloatAscTOP, fD, fE, fF);
		}

		internal override string ParseBits(byte[][] bits, bool isReversed)
		{
			// For a reversed symbol the start bar is read from the last column and the stop bar
			// from the first.
			int startChar = MailDecoder.GetBar(bits, isReversed ? (bits[0].Length - 1) : 0);
			int lastChar = MailDecoder.GetBar(bits, isReversed ? 0 : (bits[0].Length - 1));

			if (startChar != RoyalMailAlgorithm.RoyalMailChars['('][0] || lastChar != RoyalMailAlgorithm.RoyalMailChars[')'][0])
				return null;

			// decode each 4 bit 
			StringBuilder temp = new StringBuilder();
			// Characters start at column 2 and are 8 columns apart; GetChar reads every second
			// column, so each character takes four bar values.
			for (int i = 2; i < bits[0].Length - 2; i += 8)
			{
				string c = GetChar(bits, i, isReversed);

				if (string.IsNullOrEmpty(c) || !RoyalMailReverseLookup.ContainsKey(c))
					return null;

				temp.Append(RoyalMailReverseLookup[c]);
			}


			// check sum
			string result = isReversed ? MailDecoder.ReverseString(temp) : temp.ToString();
			// The check character is computed over every character except the last, after the text
			// has been put back in forward order.
			char chechSum = RoyalMailAlgorithm.GenerateCheckSum(result.Substring(0, temp.Length - 1));
			if (chechSum == result[result.Length - 1])
				return result;

			return null;
		}

		/// <summary>
		/// 19 elements pass: 19 is odd and 19 − 3 = 16 is a multiple of 8.
		/// </summary>
		internal override bool AreBarsProperNumber(int elementsNumber)
		{
			// the number of elements should be odd
			if (elementsNumber % 2 == 0)
				return false;

			// substract frame bars         
			return (elementsNumber - 3) % 8 == 0;
		}

		internal override int MinSymbolElements
		{
			get { return 19; }
		}

		/// <summary>
		/// Any unreadable bar (GetBar returns -1) makes the character null, which ParseBits treats
		/// as a failed decode. For reversed symbols the four values are reversed as well.
		/// </summary>
		private static string GetChar(byte[][] bits, int k, bool isReversed)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < 8; i += 2)
			{
				int bar = MailDecoder.GetBar(bits, k + i);
				if (bar == -1)
					return null;

				sb.Append(bar);
			}

			return isReversed ? MailDecoder.ReverseString(sb) : sb.ToString();
		}
	}
}
