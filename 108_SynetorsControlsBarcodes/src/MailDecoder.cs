/*
 * Decodes postal bar codes built from four bar kinds inside a located zone. Decode thresholds the
 * image and scans the zone's middle line, then a line at one third and one at two thirds, stopping
 * at the first line that yields a result. ScanCodeLine finds a run of evenly spaced bars bounded
 * by quiet zones. It asks the subclass for corner points, samples a grid with one column per
 * element and three rows through a perspective transform, and lets the subclass parse that grid.
 * The corners of the decoded symbol are stored, with their roles rotated for vertical symbols.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Barcodes
{
	internal abstract class MailDecoder : ComplexLinearBarcodeDecoder
	{
		#region Constants and Fields

		/// <summary>
		/// These are the bar kinds that GetBar returns. Ascender's value 2 is also passed as a
		/// count to GetCharPixels and to the quiet-zone checks.
		/// </summary>
		internal const int Ascender = 2;

		internal const int Tracker = 1;

		internal const int Descender = 3;

		internal const int Full = 4;

		#endregion

		#region Public Methods

		public override List<string> Decode(byte[][] pixels)
		{
			ClearProperties();
			List<string> result = new List<string>();

			byte[][] thresholedPixels = this.ApplyMatrixThresholdFunction(pixels);

			// With no thresholded image or no located zone there is nothing to scan, so an empty
			// list is returned.
			if (thresholedPixels == null || this.Zone == null)
			{
				return result;
			}

			byte[] lineBytes = this.Zone.GetMiddleRow(thresholedPixels, ref DebugPoints);
			// This is the row (horizontal) or column (vertical) of the middle line; for example, a
			// zone starting at Y 40 with height 30 gives 55.
			int scanLineIndex = this.Zone.ScanOrientation == SymbolOrientation.Horizontal
									? this.Zone.LeftTopPoint.Y + (this.Zone.GetHeight() / 2)
									: this.Zone.LeftTopPoint.X + (this.Zone.GetWidth() / 2);

			MailResult res = this.ScanCodeLine(lineBytes, scanLineIndex, thresholedPixels);

			if (res == null)
			{
				scanLineIndex = this.GetThirdIndex();
				lineBytes = this.Zone.GetRowByIndex(thresholedPixels, ref this.DebugPoints, scanLineIndex);
				res = this.ScanCodeLine(lineBytes, scanLineIndex, thresholedPixels);
				if (res == null)
				{
					scanLineIndex = this.GetTwoThirdsIndex();
					lineBytes = this.Zone.GetRowByIndex(thresholedPixels, ref this.DebugPoints, scanLineIndex);
					res = this.ScanCodeLine(lineBytes, scanLineIndex, thresholedPixels);
				}
			}

			if (res != null)
			{
				result.Add(res.Data);
				// For vertical symbols the corners take rotated roles: the result's bottom left
				// becomes left top, top left becomes right top, and so on.
				if (this.Zone.ScanOrientation == SymbolOrientation.Horizontal)
				{
					this.LeftBottom.Add(new PointInt(res.BottomLeft.X, res.BottomLeft.Y));
					this.LeftTop.Add(new PointInt(res.TopLeft.X, res.TopLeft.Y));
					this.RightBottom.Add(new PointInt(res.BottomRight.X, res.BottomRight.Y));
					this.RightTop.Add(new PointInt(res.TopRight.X, res.TopRight.Y));
				}
				else
				{
					this.LeftTop.Add(new PointInt(res.BottomLeft.X, res.BottomLeft.Y));
					this.RightTop.Add(new PointInt(res.TopLeft.X, res.TopLeft.Y));
					this.LeftBottom.Add(new PointInt(res.BottomRight.X, res.BottomRight.Y));
					this.RightBottom.Add(new PointInt(res.TopRight.X, res.TopRight.Y));
				}
			}

			return result;
		}

		/// <summary>
		/// Classifies column i of a three-row bit grid. All three rows set gives Full (4), top and
		/// middle gives Ascender (2), middle and bottom gives Descender (3), and middle only gives
		/// Tracker (1). Anything else gives -1. The full check must come before the two-row checks.
		/// </summary>
		internal static int GetBar(byte[][] bits, int i)
		{
			if (bits[0][i] == 1 && bits[1][i] == 1 && bits[2][i] == 1)
			{
				return 4;
			}

			if (bits[0][i] == 1 && bits[1][i] == 1)
			{
				return 2;
			}

			if (bits[1][i] == 1 && bits[2][i] == 1)
			{
				return 3;
			}

			if (bits[1][i] == 1)
			{
				return 1;
			}

			return -1;
		}

		/// <summary>
		/// Reverses the builder in place by swapping characters from both ends toward the middle,
		/// then returns its text; for example, "abc" becomes "cba" and the middle character stays
		/// put.
		/// </summary>
		internal static string ReverseString(StringBuilder index)
		{
			for (int i = 0; i < index.Length / 2; i++)
			{
				char tmp = index[i];
				index[i] = index[index.Length - 1 - i];
				index[index.Length - 1 - i] = tmp;
			}

			return index.ToString();
		}

		#endregion

		#region Abstract Methods and Properties

		internal abstract bool ArePointsDistancesValid(float ascTrackHeight, float ascTrackDscHeight);

		/// <summary>
		/// ScanCodeLine passes the isReversed flag set here on to ParseBits.
		/// </summary>
		internal abstract SymbolPoints ExtractSymbolPoints(int[] startEnd, int elementsNumber, byte[][] vals, int index, ref bool isReversed);

		internal abstract string ParseBits(byte[][] bits, bool isReversed);

		internal abstract bool AreBarsProperNumber(int elementsNumber);

		internal abstract int MinSymbolElements { get; }

		#endregion

		#region Private Methods

		/// <summary>
		/// Works like GetThirdIndex but at two thirds; multiplying before dividing keeps the
		/// integer rounding to a single step.
		/// </summary>
		private int GetTwoThirdsIndex()
		{
			switch (this.Zone.ScanOrientation)
			{
				case SymbolOrientation.Vertical:
					return this.Zone.LeftTopPoint.X + ((2 * this.Zone.GetWidth()) / 3);
				case SymbolOrientation.Horizontal:
				default:
					return this.Zone.LeftTopPoint.Y + ((2 * this.Zone.GetHeight()) / 3);
			}
		}

		/// <summary>
		/// Returns the coordinate one third across the zone, along X for vertical symbols and along
		/// Y otherwise; for example, height 30 from Y 40 gives 50.
		/// </summary>
		private int GetThirdIndex()
		{
			switch (this.Zone.ScanOrientation)
			{
				case SymbolOrientation.Vertical:
					return this.Zone.LeftTopPoint.X + (this.Zone.GetWidth() / 3);
				case SymbolOrientation.Horizontal:
				default:
					return this.Zone.LeftTopPoint.Y + (this.Zone.GetHeight() / 3);
			}
		}

		/// <summary>
		/// Returns null at any failed step: no bar run, empty corner points, no sampled bits, or an
		/// empty parse result.
		/// </summary>
		private MailResult ScanCodeLine(byte[] lineBytes, int index, byte[][] vals)
		{
			int elementsNumber = 0;
			int[] startEnd = this.SearchForMailBarsConsequence(lineBytes, ref elementsNumber);
			if (startEnd == null)
			{
				return null;
			}

			bool reverse = false;
			SymbolPoints sp = this.ExtractSymbolPoints(startEnd, elementsNumber, vals, index, ref reverse);
			if (sp.IsEmpty)
			{
				return null;
			}

			int matrixWidth = elementsNumber;
			// The grid has one column per counted element and three rows, matching the rows that
			// GetBar inspects.
			PerspectiveTransformation tr = CreateTransform(sp.TopLeft, sp.BottomLeft, sp.TopRight, sp.BottomRight, matrixWidth, 3);
			byte[][] bits = this.GetSymbolBits(tr, matrixWidth, 3, vals);
			if (bits == null)
			{
				return null;
			}

			string res = this.ParseBits(bits, reverse);
			if (!string.IsNullOrEmpty(res))
			{
				return
					new MailResult(
						res,
						new PointInt((int)sp.TopLeft.X, (int)sp.TopLeft.Y),
						new PointInt((int)sp.TopRight.X, (int)sp.TopRight.Y),
						new PointInt((int)sp.BottomLeft.X, (int)sp.BottomLeft.Y),
						new PointInt((int)sp.BottomRight.X, (int)sp.BottomRight.Y));
			}

			return null;
		}

		/// <summary>
		/// Skips leading white (255) pixels, then tries candidate starts. At each one it takes
		/// MinSymbolElements pixel runs and requires each run to be module sized. It then extends
		/// the run with FindLastBarIndex and accepts the candidate only if the subclass approves
		/// the element count and quiet zones lie on both sides. The result is {start, end} pixel
		/// indices, or null.
		/// </summary>
		private int[] SearchForMailBarsConsequence(byte[] lineBytes, ref int elementsNumber)
		{
			int posIndex = 0;
			while (posIndex < lineBytes.Length && lineBytes[posIndex] == 255)
			{
				posIndex++;
			}

			while (posIndex < lineBytes.Length)
			{
				int[] charPixels = BarcodeDecoder.GetCharPixels(lineBytes, posIndex, this.MinSymbolElements, 0);
				if (charPixels == null)
				{
					return null;
				}

				double moduleWidth = charPixels.Sum() / (double)charPixels.Length;
				if (!IsMailSequence(charPixels, moduleWidth))
				{
					// Advances past one run pair so that the next attempt starts two runs later.
					posIndex += charPixels[0] + charPixels[1];
					continue;
				}

				elementsNumber = this.MinSymbolElements;
				int lastBarIndex = FindLastBarIndex(lineBytes, posIndex + charPixels.Sum(), moduleWidth, ref elementsNumber);

				if (lastBarIndex != -1 &&
					this.AreBarsProperNumber(elementsNumber) &&
					BarcodeDecoder.HasLeftQuietZone(lineBytes, posIndex, moduleWidth, MailDecoder.Ascender) &&
					BarcodeDecoder.HasRightQuietZone(lineBytes, lastBarIndex, moduleWidth, MailDecoder.Ascender))
				{
					return new[] { posIndex, lastBarIndex };
				}

				posIndex += charPixels[0] + charPixels[1];
			}
			return null;
		}

		private static bool IsMailSequence(int[] pixels, double moduleWidth)
		{
			return pixels.All(pixel => CouldBeModule(pixel, moduleWidth));
		}

		private static bool CouldBeModule(int pixel, double moduleWidth)
		{
			// Accepts widths within half a module of the mean either way; for example, a module of
			// 4.0 accepts 2 to 6 pixels.
			double err = moduleWidth / 2;
			return pixel >= moduleWidth - err && pixel <= moduleWidth + err;
		}

		/// <summary>
		/// Walks pairs of runs from posIndex while both runs stay module sized, adding 2 to
		/// elementsNumber for each pair. At the first misfit or at the end of data it returns that
		/// position if IsLastBar confirms it, otherwise -1.
		/// </summary>
		private static int FindLastBarIndex(byte[] lineBytes, int posIndex, double moduleWidth, ref int elementsNumber)
		{
			while (posIndex < lineBytes.Length)
			{
				int tempIndex = posIndex;
				int[] charPixels = BarcodeDecoder.GetCharPixels(lineBytes, posIndex, MailDecoder.Ascender, lineBytes[posIndex]);

				if (charPixels == null)
				{
					return IsLastBar(lineBytes, posIndex) ? posIndex : -1;
				}

				if (!CouldBeModule(charPixels[0], moduleWidth) || !CouldBeModule(charPixels[1], moduleWidth))
				{
					return IsLastBar(lineBytes, tempIndex) ? tempIndex : -1;
				}

				posIndex += charPixels.Sum();
				elementsNumber += 2;
			}
			return IsLastBar(lineBytes, posIndex) ? posIndex : -1;
		}

		/// <summary>
		/// True at a black-to-white edge inside the line, or when the line ends on black; posIndex
		/// must be at least 1.
		/// </summary>
		private static bool IsLastBar(byte[] lineBytes, int posIndex)
		{
			return (posIndex < lineBytes.Length && lineBytes[posIndex - 1] == 0 && lineBytes[posIndex] == 255) ||
				   (posIndex == lineBytes.Length && lineBytes[posIndex - 1] == 0);
		}

		private static PerspectiveTransformation CreateTransform(
			PointFloat topLeft,
			PointFloat bottomLeft,
			PointFloat topRight,
			PointFloat bottomRight,
			int matrixWidth,
			int matrixHeight)
		{
			// Pairs the grid rectangle's corners with the image corners in the same order,
			// starting top left and going clockwise, so that grid cells can be sampled from the
			// image.
			PerspectiveTransformation transform = PerspectiveTransformation.QuadrilateralToQuadrilateral(
					0f,
					0f,
					matrixWidth,
					0f,
					matrixWidth,
					matrixHeight,
					0f,
					matrixHeight,
					topLeft.X,
					topLeft.Y,
					topRight.X,
					topRight.Y,
					bottomRight.X,
					bottomRight.Y,
					bottomLeft.X,
					bottomLeft.Y);

			return transform;
		}

		#endregion
	}
}
