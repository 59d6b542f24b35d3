using System;
using System.Globalization;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Code 128 symbol table (ISO/IEC 15417). A symbol character is held as its value 0 to 105;
    /// 99 to 105 are the shift and start characters that Code128Encoder writes as 'c' to 'i'.
    /// </summary>
    internal class Code128Algorithm
    {
        /// <summary>
        /// Element widths in modules (bar, space, bar, space, bar, space) of each symbol value.
        /// </summary>
        internal static readonly byte[][] Code128Chars = new byte[][]
        {
            new byte[] { 2, 1, 2, 2, 2, 2 }, new byte[] { 2, 2, 2, 1, 2, 2 }, new byte[] { 2, 2, 2, 2, 2, 1 }, new byte[] { 1, 2, 1, 2, 2, 3 }, new byte[] { 1, 2, 1, 3, 2, 2 },
            new byte[] { 1, 3, 1, 2, 2, 2 }, new byte[] { 1, 2, 2, 2, 1, 3 }, new byte[] { 1, 2, 2, 3, 1, 2 }, new byte[] { 1, 3, 2, 2, 1, 2 }, new byte[] { 2, 2, 1, 2, 1, 3 },
            new byte[] { 2, 2, 1, 3, 1, 2 }, new byte[] { 2, 3, 1, 2, 1, 2 }, new byte[] { 1, 1, 2, 2, 3, 2 }, new byte[] { 1, 2, 2, 1, 3, 2 }, new byte[] { 1, 2, 2, 2, 3, 1 },
            new byte[] { 1, 1, 3, 2, 2, 2 }, new byte[] { 1, 2, 3, 1, 2, 2 }, new byte[] { 1, 2, 3, 2, 2, 1 }, new byte[] { 2, 2, 3, 2, 1, 1 }, new byte[] { 2, 2, 1, 1, 3, 2 },
            new byte[] { 2, 2, 1, 2, 3, 1 }, new byte[] { 2, 1, 3, 2, 1, 2 }, new byte[] { 2, 2, 3, 1, 1, 2 }, new byte[] { 3, 1, 2, 1, 3, 1 }, new byte[] { 3, 1, 1, 2, 2, 2 },
            new byte[] { 3, 2, 1, 1, 2, 2 }, new byte[] { 3, 2, 1, 2, 2, 1 }, new byte[] { 3, 1, 2, 2, 1, 2 }, new byte[] { 3, 2, 2, 1, 1, 2 }, new byte[] { 3, 2, 2, 2, 1, 1 },
            new byte[] { 2, 1, 2, 1, 2, 3 }, new byte[] { 2, 1, 2, 3, 2, 1 }, new byte[] { 2, 3, 2, 1, 2, 1 }, new byte[] { 1, 1, 1, 3, 2, 3 }, new byte[] { 1, 3, 1, 1, 2, 3 },
            new byte[] { 1, 3, 1, 3, 2, 1 }, new byte[] { 1, 1, 2, 3, 1, 3 }, new byte[] { 1, 3, 2, 1, 1, 3 }, new byte[] { 1, 3, 2, 3, 1, 1 }, new byte[] { 2, 1, 1, 3, 1, 3 },
            new byte[] { 2, 3, 1, 1, 1, 3 }, new byte[] { 2, 3, 1, 3, 1, 1 }, new byte[] { 1, 1, 2, 1, 3, 3 }, new byte[] { 1, 1, 2, 3, 3, 1 }, new byte[] { 1, 3, 2, 1, 3, 1 },
            new byte[] { 1, 1, 3, 1, 2, 3 }, new byte[] { 1, 1, 3, 3, 2, 1 }, new byte[] { 1, 3, 3, 1, 2, 1 }, new byte[] { 3, 1, 3, 1, 2, 1 }, new byte[] { 2, 1, 1, 3, 3, 1 },
            new byte[] { 2, 3, 1, 1, 3, 1 }, new byte[] { 2, 1, 3, 1, 1, 3 }, new byte[] { 2, 1, 3, 3, 1, 1 }, new byte[] { 2, 1, 3, 1, 3, 1 }, new byte[] { 3, 1, 1, 1, 2, 3 },
            new byte[] { 3, 1, 1, 3, 2, 1 }, new byte[] { 3, 3, 1, 1, 2, 1 }, new byte[] { 3, 1, 2, 1, 1, 3 }, new byte[] { 3, 1, 2, 3, 1, 1 }, new byte[] { 3, 3, 2, 1, 1, 1 },
            new byte[] { 3, 1, 4, 1, 1, 1 }, new byte[] { 2, 2, 1, 4, 1, 1 }, new byte[] { 4, 3, 1, 1, 1, 1 }, new byte[] { 1, 1, 1, 2, 2, 4 }, new byte[] { 1, 1, 1, 4, 2, 2 },
            new byte[] { 1, 2, 1, 1, 2, 4 }, new byte[] { 1, 2, 1, 4, 2, 1 }, new byte[] { 1, 4, 1, 1, 2, 2 }, new byte[] { 1, 4, 1, 2, 2, 1 }, new byte[] { 1, 1, 2, 2, 1, 4 },
            new byte[] { 1, 1, 2, 4, 1, 2 }, new byte[] { 1, 2, 2, 1, 1, 4 }, new byte[] { 1, 2, 2, 4, 1, 1 }, new byte[] { 1, 4, 2, 1, 1, 2 }, new byte[] { 1, 4, 2, 2, 1, 1 },
            new byte[] { 2, 4, 1, 2, 1, 1 }, new byte[] { 2, 2, 1, 1, 1, 4 }, new byte[] { 4, 1, 3, 1, 1, 1 }, new byte[] { 2, 4, 1, 1, 1, 2 }, new byte[] { 1, 3, 4, 1, 1, 1 },
            new byte[] { 1, 1, 1, 2, 4, 2 }, new byte[] { 1, 2, 1, 1, 4, 2 }, new byte[] { 1, 2, 1, 2, 4, 1 }, new byte[] { 1, 1, 4, 2, 1, 2 }, new byte[] { 1, 2, 4, 1, 1, 2 },
            new byte[] { 1, 2, 4, 2, 1, 1 }, new byte[] { 4, 1, 1, 2, 1, 2 }, new byte[] { 4, 2, 1, 1, 1, 2 }, new byte[] { 4, 2, 1, 2, 1, 1 }, new byte[] { 2, 1, 2, 1, 4, 1 },
            new byte[] { 2, 1, 4, 1, 2, 1 }, new byte[] { 4, 1, 2, 1, 2, 1 }, new byte[] { 1, 1, 1, 1, 4, 3 }, new byte[] { 1, 1, 1, 3, 4, 1 }, new byte[] { 1, 3, 1, 1, 4, 1 },
            new byte[] { 1, 1, 4, 1, 1, 3 }, new byte[] { 1, 1, 4, 3, 1, 1 }, new byte[] { 4, 1, 1, 1, 1, 3 }, new byte[] { 4, 1, 1, 3, 1, 1 }, new byte[] { 1, 1, 3, 1, 4, 1 },
            new byte[] { 1, 1, 4, 1, 3, 1 }, new byte[] { 3, 1, 1, 1, 4, 1 }, new byte[] { 4, 1, 1, 1, 3, 1 }, new byte[] { 2, 1, 1, 4, 1, 2 }, new byte[] { 2, 1, 1, 2, 1, 4 },
            new byte[] { 2, 1, 1, 2, 3, 2 }
        };

        /// <summary>
        /// Element widths of the stop character, ending with its final bar.
        /// </summary>
        internal static readonly byte[] StopChar = new byte[] { 2, 3, 3, 1, 1, 1, 2 };

        private const char SetA = 'g';
        private const char SetB = 'h';

        /// <summary>
        /// Gets the symbol value of an ASCII character in code set A (0 to 95) or B (32 to 127).
        /// </summary>
        internal static char ConvertToAscii(int c, char codeSet)
        {
            if (codeSet == SetA && c < 32)
            {
                return (char)(c + 64);
            }

            return (char)(c - 32);
        }

        /// <summary>
        /// Gets the check character of symbol values that begin with the start character: the
        /// start value plus each following value times its position, modulo 103.
        /// </summary>
        internal static char GenerateCheckDigit(string values)
        {
            int sum = values[0];
            for (int i = 1; i < values.Length; i++)
            {
                sum += i * values[i];
            }

            return (char)(sum % 103);
        }
    }
}
