using System;
using System.Collections.Generic;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Helpers shared by the barcode encoders.
    /// </summary>
    internal class BarcodeAlgorithm
    {
        /// <summary>
        /// Character encoding names by Extended Channel Interpretation number (AIM ECI).
        /// </summary>
        internal static readonly Dictionary<int, string> EncodingNameByEci = new Dictionary<int, string>
        {
            { 0, "ibm437" }, { 1, "iso-8859-1" }, { 2, "ibm437" }, { 3, "iso-8859-1" }, { 4, "iso-8859-2" },
            { 5, "iso-8859-3" }, { 6, "iso-8859-4" }, { 7, "iso-8859-5" }, { 8, "iso-8859-6" }, { 9, "iso-8859-7" },
            { 10, "iso-8859-8" }, { 11, "iso-8859-9" }, { 13, "windows-874" }, { 15, "iso-8859-13" }, { 17, "iso-8859-15" },
            { 20, "shift_jis" }, { 21, "windows-1250" }, { 22, "windows-1251" }, { 23, "windows-1252" },
            { 24, "windows-1256" }, { 25, "utf-16BE" }, { 26, "utf-8" }, { 27, "us-ascii" }, { 28, "big5" },
            { 29, "gb2312" }, { 30, "euc-kr" },
        };

        /// <summary>
        /// Converts the non-negative whole number value, written in base fromBase, to base toBase
        /// (2 to 36, digits then letters).
        /// </summary>
        internal static string BaseConvert(int toBase, string value, int fromBase)
        {
            const string Digits = "0123456789abcdefghijklmnopqrstuvwxyz";
            long number = 0;
            foreach (char c in value.ToLowerInvariant())
            {
                number = (number * fromBase) + Digits.IndexOf(c);
            }

            StringBuilder result = new StringBuilder();
            do
            {
                result.Insert(0, Digits[(int)(number % toBase)]);
                number /= toBase;
            }
            while (number > 0);

            return result.ToString();
        }

        /// <summary>
        /// Counts the digits 0 to 9 that follow one another from index start of data.
        /// </summary>
        protected static int CountConsecutiveDigits(string data, int start)
        {
            int count = 0;
            while (start + count < data.Length && data[start + count] >= '0' && data[start + count] <= '9')
            {
                count++;
            }

            return count;
        }
    }

    /// <summary>
    /// Base of the encoders that turn text into bytes through a character encoding.
    /// </summary>
    internal class BarcodeEncodedAlgorithm : BarcodeAlgorithm
    {
        /// <summary>
        /// Initializes the encoder of the barcode given; the derived encoder reads its settings.
        /// </summary>
        protected BarcodeEncodedAlgorithm(object barcode)
        {
        }

        /// <summary>
        /// Gets the character encoding with the name given.
        /// </summary>
        protected static Encoding GetEncoding(string name)
        {
            return Encoding.GetEncoding(name);
        }
    }
}
