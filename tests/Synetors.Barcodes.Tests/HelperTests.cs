/*
 * Checks two decoding helpers directly: recovery of QR format information from a 15-bit string,
 * and PDF417 Reed-Solomon correction over GF(929). The PDF417 tests build a valid codeword block
 * with WithErrorCorrection and corrupt one or two positions. They then expect the corrector to
 * report how many it fixed and to restore the block in place.
 */
using System.Linq;
using Synetors.Controls.Barcodes;
using Xunit;

namespace Synetors.Barcodes.Tests
{
    public class HelperTests
    {
        [Theory]
        [InlineData("110001100011000", 1, 5)]
        [InlineData("100001100011001", 1, 5)]
        [InlineData("101110001100011", 2, 2)]
        public void S122_DecodesQRFormatInformationWithUpToThreeBitErrors(string formatBits, int level, byte mask)
        {
            // Masked format words of level L mask 5 (exact, two bits flipped) and of level H mask 2
            // with three bits flipped.
            FormatInformation information = FormatInformation.DecodeFormatInformation(formatBits);

            Assert.Equal(level, (int)information.ErrorCorrectionLevel);
            Assert.Equal(mask, information.DataMask);
        }

        [Fact]
        public void S122_CorrectsAPdf417CodewordWithReedSolomon()
        {
            // Ten data codewords plus four check codewords; four check symbols can correct up to
            // two unknown errors, which is the most these tests introduce.
            int[] codewords = WithErrorCorrection(new[] { 10, 900, 13, 928, 1, 2, 3, 4, 5, 6 }, 4);
            int[] received = (int[])codewords.Clone();
            received[3] = 77;

            // The null argument passes no erasure positions, so every damaged codeword has to be
            // located as an error.
            int corrected = Pdf417ReedSolomon.CorrectErasuresAndErrors(received, null, received.Length, 4);

            Assert.Equal(1, corrected);
            Assert.Equal(codewords, received);
        }

        [Fact]
        public void S122_CorrectsTwoPdf417CodewordErrorsWithReedSolomon()
        {
            int[] codewords = WithErrorCorrection(new[] { 10, 900, 13, 928, 1, 2, 3, 4, 5, 6 }, 4);
            int[] received = (int[])codewords.Clone();
            received[2] = 500;
            received[7] = 77;

            int corrected = Pdf417ReedSolomon.CorrectErasuresAndErrors(received, null, received.Length, 4);

            Assert.Equal(2, corrected);
            Assert.Equal(codewords, received);
        }

        /// <summary>
        /// Appends k PDF417 error correction codewords: the remainder of data times x^k divided by
        /// (x - 3)(x - 3^2)...(x - 3^k) over GF(929), negated.
        /// </summary>
        private static int[] WithErrorCorrection(int[] data, int k)
        {
            // Generator coefficients are stored highest degree first, starting from the constant
            // polynomial 1.
            int[] g = { 1 };
            int root = 1;
            for (int i = 0; i < k; i++)
            {
                // Root is multiplied before use, so the roots run 3, 9, 27, 81 for k = 4.
                root = root * 3 % 929;
                int[] next = new int[g.Length + 1];
                for (int j = 0; j < g.Length; j++)
                {
                    // Multiplying by (x - root): each coefficient keeps its place for the x term
                    // and adds -root times itself into the next lower degree. The -root is written
                    // as 929 - root so values stay non-negative; e.g. k = 1 gives g = {1, 926}.
                    next[j] = (next[j] + g[j]) % 929;
                    next[j + 1] = (next[j + 1] + (929 - root) * g[j]) % 929;
                }

                g = next;
            }

            // Padding with k zeros forms data times x^k. The long division below then cancels the
            // leading term at each data position, leaving the remainder in the last k slots.
            int[] remainder = data.Concat(new int[k]).ToArray();
            for (int i = 0; i < data.Length; i++)
            {
                int factor = remainder[i];
                for (int j = 0; j < g.Length; j++)
                {
                    // Because g starts with 1, this zeroes remainder[i]; adding 929 before the
                    // final modulo keeps the subtraction non-negative.
                    remainder[i + j] = (remainder[i + j] + 929 - (factor * g[j] % 929)) % 929;
                }
            }

            // Negating the remainder makes the whole block divisible by g, so the block evaluates
            // to zero at every root 3^i.
            return data.Concat(remainder.Skip(data.Length).Select(r => (929 - r) % 929)).ToArray();
        }
    }
}
