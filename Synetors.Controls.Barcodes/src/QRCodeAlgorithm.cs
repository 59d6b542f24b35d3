namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// QR Code symbol tables (ISO/IEC 18004). Matrices hold 1 for a dark module and 0 for a light
    /// one; versions are indexed 1 to 40.
    /// </summary>
    internal static class QRCodeAlgorithm
    {
        /// <summary>
        /// Data capacity in bits, by error correction level value (see
        /// QRCodeErrorCorrectionLevel) and version.
        /// </summary>
        internal static readonly int[][] DataBitsCapacity = new int[][]
        {
            // Medium
            new int[]
            {
                0, 128, 224, 352, 512, 688, 864, 992, 1232, 1456,
                1728, 2032, 2320, 2672, 2920, 3320, 3624, 4056, 4504, 5016,
                5352, 5712, 6256, 6880, 7312, 8000, 8496, 9024, 9544, 10136,
                10984, 11640, 12328, 13048, 13800, 14496, 15312, 15936, 16816, 17728,
                18672
            },
            // Low
            new int[]
            {
                0, 152, 272, 440, 640, 864, 1088, 1248, 1552, 1856,
                2192, 2592, 2960, 3424, 3688, 4184, 4712, 5176, 5768, 6360,
                6888, 7456, 8048, 8752, 9392, 10208, 10960, 11744, 12248, 13048,
                13880, 14744, 15640, 16568, 17528, 18448, 19472, 20528, 21616, 22496,
                23648
            },
            // High
            new int[]
            {
                0, 72, 128, 208, 288, 368, 480, 528, 688, 800,
                976, 1120, 1264, 1440, 1576, 1784, 2024, 2264, 2504, 2728,
                3080, 3248, 3536, 3712, 4112, 4304, 4768, 5024, 5288, 5608,
                5960, 6344, 6760, 7208, 7688, 7888, 8432, 8768, 9136, 9776,
                10208
            },
            // Quartil
            new int[]
            {
                0, 104, 176, 272, 384, 496, 608, 704, 880, 1056,
                1232, 1440, 1648, 1952, 2088, 2360, 2600, 2936, 3176, 3560,
                3880, 4096, 4544, 4912, 5312, 5744, 6032, 6464, 6968, 7288,
                7880, 8264, 8920, 9368, 9848, 10288, 10832, 11408, 12016, 12656,
                13328
            }
        };

        /// <summary>
        /// Total number of codewords, data and error correction, by version.
        /// </summary>
        internal static readonly int[] DataCodewordsCapacity = new int[]
        {
            0, 26, 44, 70, 100, 134, 172, 196, 242, 292,
            346, 404, 466, 532, 581, 655, 733, 815, 901, 991,
            1085, 1156, 1258, 1364, 1474, 1588, 1706, 1828, 1921, 2051,
            2185, 2323, 2465, 2611, 2761, 2876, 3034, 3196, 3362, 3532,
            3706
        };

        /// <summary>
        /// Bits of the character count indicator, by mode (numeric, alphanumeric, byte, kanji)
        /// and version group (1 to 9, 10 to 26, 27 to 40).
        /// </summary>
        internal static readonly int[][] CharacterCountIndicatorBitsNumber = new int[][]
        {
            new int[] { 10, 12, 14 },
            new int[] { 9, 11, 13 },
            new int[] { 8, 16, 16 },
            new int[] { 8, 10, 12 }
        };

        /// <summary>
        /// Row and column coordinates of the alignment pattern centres, by version minus one.
        /// </summary>
        internal static readonly int[][] AlignmentPatternsIndexes = new int[][]
        {
            new int[0],
            new int[] { 6, 18 },
            new int[] { 6, 22 },
            new int[] { 6, 26 },
            new int[] { 6, 30 },
            new int[] { 6, 34 },
            new int[] { 6, 22, 38 },
            new int[] { 6, 24, 42 },
            new int[] { 6, 26, 46 },
            new int[] { 6, 28, 50 },
            new int[] { 6, 30, 54 },
            new int[] { 6, 32, 58 },
            new int[] { 6, 34, 62 },
            new int[] { 6, 26, 46, 66 },
            new int[] { 6, 26, 48, 70 },
            new int[] { 6, 26, 50, 74 },
            new int[] { 6, 30, 54, 78 },
            new int[] { 6, 30, 56, 82 },
            new int[] { 6, 30, 58, 86 },
            new int[] { 6, 34, 62, 90 },
            new int[] { 6, 28, 50, 72, 94 },
            new int[] { 6, 26, 50, 74, 98 },
            new int[] { 6, 30, 54, 78, 102 },
            new int[] { 6, 28, 54, 80, 106 },
            new int[] { 6, 32, 58, 84, 110 },
            new int[] { 6, 30, 58, 86, 114 },
            new int[] { 6, 34, 62, 90, 118 },
            new int[] { 6, 26, 50, 74, 98, 122 },
            new int[] { 6, 30, 54, 78, 102, 126 },
            new int[] { 6, 26, 52, 78, 104, 130 },
            new int[] { 6, 30, 56, 82, 108, 134 },
            new int[] { 6, 34, 60, 86, 112, 138 },
            new int[] { 6, 30, 58, 86, 114, 142 },
            new int[] { 6, 34, 62, 90, 118, 146 },
            new int[] { 6, 30, 54, 78, 102, 126, 150 },
            new int[] { 6, 24, 50, 76, 102, 128, 154 },
            new int[] { 6, 28, 54, 80, 106, 132, 158 },
            new int[] { 6, 32, 58, 84, 110, 136, 162 },
            new int[] { 6, 26, 54, 82, 110, 138, 166 },
            new int[] { 6, 30, 58, 86, 114, 142, 170 }
        };

        internal static readonly int[][] AlignmentPattern = new int[][]
        {
            new int[] { 1, 1, 1, 1, 1 },
            new int[] { 1, 0, 0, 0, 1 },
            new int[] { 1, 0, 1, 0, 1 },
            new int[] { 1, 0, 0, 0, 1 },
            new int[] { 1, 1, 1, 1, 1 }
        };

        internal static readonly int[][] FinderPattern = new int[][]
        {
            new int[] { 1, 1, 1, 1, 1, 1, 1 },
            new int[] { 1, 0, 0, 0, 0, 0, 1 },
            new int[] { 1, 0, 1, 1, 1, 0, 1 },
            new int[] { 1, 0, 1, 1, 1, 0, 1 },
            new int[] { 1, 0, 1, 1, 1, 0, 1 },
            new int[] { 1, 0, 0, 0, 0, 0, 1 },
            new int[] { 1, 1, 1, 1, 1, 1, 1 }
        };

        /// <summary>
        /// The light row under or over a finder pattern, one module longer than the pattern.
        /// </summary>
        internal static readonly int[][] HorizontalSeparatorPattern = new int[][]
        {
            new int[] { 0, 0, 0, 0, 0, 0, 0, 0 }
        };

        /// <summary>
        /// The light column beside a finder pattern.
        /// </summary>
        internal static readonly int[][] VerticalSeparatorPattern = new int[][]
        {
            new int[] { 0 }, new int[] { 0 }, new int[] { 0 }, new int[] { 0 }, new int[] { 0 }, new int[] { 0 }, new int[] { 0 }
        };

        /// <summary>
        /// Column and row of each format information bit beside the top left finder pattern,
        /// from the least significant bit.
        /// </summary>
        internal static readonly int[][] FormatInfoCells = new int[][]
        {
            new int[] { 8, 0 }, new int[] { 8, 1 }, new int[] { 8, 2 }, new int[] { 8, 3 }, new int[] { 8, 4 },
            new int[] { 8, 5 }, new int[] { 8, 7 }, new int[] { 8, 8 }, new int[] { 7, 8 }, new int[] { 5, 8 },
            new int[] { 4, 8 }, new int[] { 3, 8 }, new int[] { 2, 8 }, new int[] { 1, 8 }, new int[] { 0, 8 }
        };
    }
}
