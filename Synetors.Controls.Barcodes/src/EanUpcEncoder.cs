using System;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    internal class EanUpcEncoder
    {
        /// <summary>
        /// Compresses a 12-digit GTIN-12 that starts with '0' into 8 characters: the leading digit,
        /// six UPC-E digits and the check digit. Any other input gives an empty string. For
        /// example, "012345000058" gives "01234558".
        /// </summary>
        public static string EncodeGtin12ToUpcECode(string code)
        {
            if (string.IsNullOrEmpty(code) || code.Length != 12 || !code.StartsWith("0", StringComparison.CurrentCulture))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append(code[0]);
            
            //X1 X2 X3 X4 X5 0 0 0 0 5-9
            if (code[10] >= '5' && code.Substring(6, 4).Equals("0000") && code[5] != '0')
            {
                sb.Append(code.Substring(1, 5));
                sb.Append(code[10]);
            }

            //X1 X2 X3 X4 0 0 0 0 0 X5
            if (code.Substring(5, 5).Equals("00000") && code[4] != '0')
            {
                sb.Append(code.Substring(1, 4));
                sb.Append(code[10]);
                sb.Append('4');
            }

            //X1 X2 X3 0 0 0 0 0 X4 X5  or  X1 X2 X3 1 0 0 0 0 X4 X5  or  X1 X2 X3 2 0 0 0 0 X4 X5  (X3 equals to 0 or 1 or 2)
            if (code.Substring(3, 5).Equals("00000") || code.Substring(3, 5).Equals("10000")|| code.Substring(3, 5).Equals("20000"))
            {
                sb.Append(code.Substring(1, 2));
                sb.Append(code.Substring(8, 3));
                sb.Append(code[3]);
            }

            //X1 X2 X3 X4 0 0 0 0 X5 X6  (X3 >= 3)
            if (code[3] >= '3' && code.Substring(4, 5) == "00000")
            {
                sb.Append(code.Substring(1, 3));
                sb.Append(code.Substring(9, 2));
                sb.Append('3');
            }
            
            // No rule matched: the code cannot be compressed.
            if (sb.Length == 1)
                return string.Empty;

            sb.Append(code[11]);

            return sb.ToString();
        }

        public static byte[] GetUpcBars(char input)
        {
            // Non-digit input falls back to the bar pattern for '0'.
            if (!char.IsDigit(input))
                input = '0';

            return EanUpcAlgorithm.UpcChars[input];
        }
    }
}
