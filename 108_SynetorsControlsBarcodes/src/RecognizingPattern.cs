/*
 * Holds a binarized pixel grid (255 white, 0 black) and the run-length helpers shared by pattern
 * recognizers. The two GetXSequenceByCenter methods measure the five runs through a point along a
 * row or a column. GetCenterPoint turns those counts and the end position into the centre of the
 * middle run.
 */
namespace Synetors.Controls.Barcodes
{
	internal class RecognizingPattern
	{
		protected const byte White = 255;
		protected const byte Black = 0;
		protected readonly byte[][] Pixels;

		public RecognizingPattern(byte[][] pixels)
		{
			Pixels = pixels;
		}

		/// <summary>
		/// Walks left from startCol, counting black into counts[2], then white into [1], then black
		/// into [0], and rejects outer runs longer than maxCount. It then walks right from startCol
		/// + 1, adding black to [2], white to [3] and black to [4]; [3] and [4] must stay below
		/// maxCount. endCol ends one past the right black run and is reset to startCol on failure.
		/// </summary>
		protected int[] GetHorizontalSequenceByCenter(int startCol, int centerRow, int maxCount, out int endCol)
		{
			endCol = startCol;
			if (Pixels == null || Pixels.Length == 0)
			{
				return null;
			}
			int width = Pixels[0].Length;
			int[] counts = new int[5];
			while (endCol >= 0 && Pixels[centerRow][endCol] == Black)
			{
				endCol--;
				counts[2]++;
			}

			while (endCol >= 0 && counts[1] <= maxCount && Pixels[centerRow][endCol] == White)
			{
				endCol--;
				counts[1]++;
			}

			while (endCol >= 0 && counts[0] <= maxCount && Pixels[centerRow][endCol] == Black)
			{
				endCol--;
				counts[0]++;
			}

			if (endCol >= -1 && counts[0] <= maxCount && counts[1] <= maxCount)
			{
				endCol = startCol + 1;
				while (endCol < width && Pixels[centerRow][endCol] == Black)
				{
					endCol++;
					counts[2]++;
				}

				while (endCol < width && counts[3] < maxCount && Pixels[centerRow][endCol] == White)
				{
					counts[3]++;
					endCol++;
				}

				while (endCol < width && counts[4] < maxCount && Pixels[centerRow][endCol] == Black)
				{
					endCol++;
					counts[4]++;
				}

				if (endCol <= width && counts[4] < maxCount && counts[3] < maxCount)
				{
					return counts;
				}
			}

			endCol = startCol;
			return null;
		}

		/// <summary>
		/// Same walk as the horizontal version, up and then down a column.
		/// </summary>
		protected int[] GetVerticalSequenceByCenter(int startRow, int centerCol, int maxCount, out int endRow)
		{
			endRow = startRow;
			if (Pixels == null || Pixels.Length == 0)
			{
				return null;
			}
			int[] counts = new int[5];
			while (endRow >= 0 && Pixels[endRow][centerCol] == Black)
			{
				endRow--;
				counts[2]++;
			}

			while (endRow >= 0 && counts[1] <= maxCount && Pixels[endRow][centerCol] == White)
			{
				endRow--;
				counts[1]++;
			}

			while (endRow >= 0 && counts[0] <= maxCount && Pixels[endRow][centerCol] == Black)
			{
				counts[0]++;
				endRow--;
			}

			if (endRow >= -1 && counts[0] <= maxCount && counts[1] <= maxCount)
			{
				int height = Pixels.Length;
				endRow = startRow + 1;
				while (endRow < height && Pixels[endRow][centerCol] == Black)
				{
					endRow++;
					counts[2]++;
				}

				while (endRow < height && counts[3] < maxCount && Pixels[endRow][centerCol] == White)
				{
					endRow++;
					counts[3]++;
				}

				while (endRow < height && counts[4] < maxCount && Pixels[endRow][centerCol] == Black)
				{
					counts[4]++;
					endRow++;
				}

				if (counts[4] < maxCount && endRow <= height && counts[3] < maxCount)
				{
					return counts;
				}
			}

			endRow = startRow;
			return null;
		}

		/// <summary>
		/// The middle run ends sequence[4] + sequence[3] positions before endColIndex: for
		/// [2,2,6,2,2] ending at 100 it spans 90 to 95, and the centre is 93.
		/// </summary>
		protected static float GetCenterPoint(int[] sequence, int endColIndex)
		{
			return endColIndex - sequence[4] - sequence[3] - sequence[2] / 2f;
		}

		protected static bool IsWidthInRange(int width, float min, float max)
		{
			return width >= min && width <= max;
		}
	}
}
