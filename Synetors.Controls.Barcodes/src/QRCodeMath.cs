using System;
using System.Collections.Generic;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Bit-wise arithmetic over GF(2).
    /// </summary>
    internal static class GfArithmetics
    {
        /// <summary>
        /// Adds two bit arrays of equal length, which in GF(2) is exclusive or.
        /// </summary>
        internal static byte[] CalculateSumOfBits(byte[] first, byte[] second)
        {
            byte[] sum = new byte[first.Length];
            for (int i = 0; i < sum.Length; i++)
            {
                sum[i] = (byte)(first[i] ^ second[i]);
            }

            return sum;
        }
    }

    /// <summary>
    /// BCH codes of the QR Code format and version information.
    /// </summary>
    internal static class Bch
    {
        /// <summary>
        /// Gets the remainder of data, shifted left by the degree of the generator polynomial,
        /// divided by that polynomial (1335 for format, 7973 for version information).
        /// </summary>
        internal static int GetBchCode(int data, int generator)
        {
            int degree = BitLength(generator) - 1;
            int value = data << degree;
            while (BitLength(value) > degree)
            {
                value ^= generator << (BitLength(value) - BitLength(generator));
            }

            return value;
        }

        private static int BitLength(int value)
        {
            int length = 0;
            for (; value != 0; value >>= 1)
            {
                length++;
            }

            return length;
        }
    }

    /// <summary>
    /// The eight QR Code data masks and the penalty that chooses among them.
    /// </summary>
    internal static class QRMask
    {
        /// <summary>
        /// Whether the mask inverts the module at the row and column given.
        /// </summary>
        internal static bool ShouldMaskTheBit(byte mask, int row, int column)
        {
            switch (mask)
            {
                case 0: return (row + column) % 2 == 0;
                case 1: return row % 2 == 0;
                case 2: return column % 3 == 0;
                case 3: return (row + column) % 3 == 0;
                case 4: return ((row / 2) + (column / 3)) % 2 == 0;
                case 5: return ((row * column) % 2) + ((row * column) % 3) == 0;
                case 6: return (((row * column) % 2) + ((row * column) % 3)) % 2 == 0;
                default: return (((row + column) % 2) + ((row * column) % 3)) % 2 == 0;
            }
        }

        /// <summary>
        /// Penalty of a finished symbol: runs of five or more like modules, 2x2 blocks, finder-like
        /// 1:1:3:1:1 patterns beside four light modules, and imbalance of dark and light.
        /// </summary>
        internal static int GetPenalty(int[][] matrix)
        {
            int size = matrix.Length;
            int penalty = 0;
            int dark = 0;
            for (int i = 0; i < size; i++)
            {
                int rowRun = 1;
                int columnRun = 1;
                for (int j = 0; j < size; j++)
                {
                    dark += matrix[i][j];
                    if (j > 0)
                    {
                        rowRun = matrix[i][j] == matrix[i][j - 1] ? rowRun + 1 : 1;
                        columnRun = matrix[j][i] == matrix[j - 1][i] ? columnRun + 1 : 1;
                        penalty += (rowRun == 5 ? 3 : rowRun > 5 ? 1 : 0) + (columnRun == 5 ? 3 : columnRun > 5 ? 1 : 0);
                    }

                    if (i > 0 && j > 0 && matrix[i][j] == matrix[i - 1][j] && matrix[i][j] == matrix[i][j - 1] && matrix[i][j] == matrix[i - 1][j - 1])
                    {
                        penalty += 3;
                    }

                    if (j + 6 < size && IsFinderLike(k => matrix[i][j + k], k => j + k, size))
                    {
                        penalty += 40;
                    }

                    if (j + 6 < size && IsFinderLike(k => matrix[j + k][i], k => j + k, size))
                    {
                        penalty += 40;
                    }
                }
            }

            int percent = (int)(dark * 100L / (size * size));
            return penalty + (Math.Abs(percent - 50) / 5 * 10);
        }

        /// <summary>
        /// Whether the seven modules from index 0 read dark, light, dark, dark, dark, light, dark
        /// with four light modules (or the symbol edge) before or after them.
        /// </summary>
        private static bool IsFinderLike(Func<int, int> module, Func<int, int> position, int size)
        {
            int[] pattern = { 1, 0, 1, 1, 1, 0, 1 };
            for (int k = 0; k < 7; k++)
            {
                if (module(k) != pattern[k])
                {
                    return false;
                }
            }

            return IsLight(module, position, size, -4, -1) || IsLight(module, position, size, 7, 10);
        }

        private static bool IsLight(Func<int, int> module, Func<int, int> position, int size, int from, int to)
        {
            for (int k = from; k <= to; k++)
            {
                int p = position(k);
                if (p >= 0 && p < size && module(k) != 0)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Reed-Solomon error correction of QR Code codewords over GF(256) with the polynomial
    /// x^8 + x^4 + x^3 + x^2 + 1.
    /// </summary>
    internal class QRReedSolomon
    {
        private static readonly int[] Exp = new int[512];
        private static readonly int[] Log = new int[256];

        static QRReedSolomon()
        {
            int x = 1;
            for (int i = 0; i < 255; i++)
            {
                Exp[i] = x;
                Log[x] = i;
                x <<= 1;
                if (x > 255)
                {
                    x ^= 0x11D;
                }
            }

            for (int i = 255; i < 512; i++)
            {
                Exp[i] = Exp[i - 255];
            }
        }

        /// <summary>
        /// Splits the data codewords into blocks of the sizes given (each block's codeword count
        /// includes eccCodewords error correction codewords), computes each block's error
        /// correction and returns the final sequence: data codewords interleaved block by block,
        /// then error correction codewords interleaved. Returns null when the sizes do not add up.
        /// </summary>
        internal int[] GenerateErrorCorrectionCodewords(int[] data, int eccCodewords, int[] blockSizes, int dataCodewords, int totalCodewords)
        {
            int[] generator = Generator(eccCodewords);
            List<int[]> dataBlocks = new List<int[]>();
            List<int[]> eccBlocks = new List<int[]>();
            int offset = 0;
            foreach (int size in blockSizes)
            {
                int length = size - eccCodewords;
                if (length <= 0 || offset + length > data.Length)
                {
                    return null;
                }

                int[] block = new int[length];
                Array.Copy(data, offset, block, 0, length);
                offset += length;
                dataBlocks.Add(block);
                eccBlocks.Add(Remainder(block, generator));
            }

            if (offset != dataCodewords)
            {
                return null;
            }

            List<int> result = new List<int>();
            for (int i = 0; i < data.Length; i++)
            {
                foreach (int[] block in dataBlocks)
                {
                    if (i < block.Length)
                    {
                        result.Add(block[i]);
                    }
                }
            }

            for (int i = 0; i < eccCodewords; i++)
            {
                foreach (int[] block in eccBlocks)
                {
                    result.Add(block[i]);
                }
            }

            return result.Count == totalCodewords ? result.ToArray() : null;
        }

        /// <summary>
        /// Coefficients, highest degree first, of (x - a^0)(x - a^1)...(x - a^(degree-1)).
        /// </summary>
        private static int[] Generator(int degree)
        {
            int[] generator = { 1 };
            for (int i = 0; i < degree; i++)
            {
                int[] next = new int[generator.Length + 1];
                for (int j = 0; j < generator.Length; j++)
                {
                    next[j] ^= generator[j];
                    next[j + 1] ^= Multiply(generator[j], Exp[i]);
                }

                generator = next;
            }

            return generator;
        }

        /// <summary>
        /// Remainder of block times x^(generator degree) divided by the generator.
        /// </summary>
        private static int[] Remainder(int[] block, int[] generator)
        {
            int degree = generator.Length - 1;
            int[] remainder = new int[degree];
            foreach (int codeword in block)
            {
                int factor = codeword ^ remainder[0];
                Array.Copy(remainder, 1, remainder, 0, degree - 1);
                remainder[degree - 1] = 0;
                for (int j = 0; j < degree; j++)
                {
                    remainder[j] ^= Multiply(generator[j + 1], factor);
                }
            }

            return remainder;
        }

        private static int Multiply(int a, int b)
        {
            return (a == 0 || b == 0) ? 0 : Exp[Log[a] + Log[b]];
        }
    }
}
