/*
 * Decodes EAN-13 on top of EanUpcDecoder. Twelve read digits are accepted only when their code-set
 * letters fit the EAN-13 layout; the leading digit is then recovered from the left half's A/B
 * parity through a reverse lookup built once from EanUpcAlgorithm.Parity13, and the thirteen
 * digits must pass the GS1 check digit. It also tells the scanner after how many bars and spaces
 * to expect the middle and final guards.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Barcodes
{
    internal class Ean13Decoder : EanUpcDecoder
    {
        private const int Ean13Modules = 59;

        private static readonly Dictionary<string, char> Parity13ReverseLookup;

        static Ean13Decoder()
        {
            //Build reverse lookup table for parity.
            Parity13ReverseLookup = new Dictionary<string, char>();

            var keys = EanUpcAlgorithm.Parity13.Keys;
            string key;
            foreach (char ch in keys)
            {
                // Keys are parity sequences turned into strings so they compare by value.
                key = GetByteSequenceString(EanUpcAlgorithm.Parity13[ch]);
                Parity13ReverseLookup[key] = ch;
            }
        }

        protected override string CheckData(string data, string charCodeSets)
        {
            if (data.Length != 12)
                return string.Empty;

            // Right half must be all A; the left half's distinct letters must be "A" or "AB", so
            // its first digit is always A.
            if (GetCharsCodeSets(charCodeSets.Substring(6, 6)) != "A" || !(GetCharsCodeSets(charCodeSets.Substring(0, 6)) == "AB" || GetCharsCodeSets(charCodeSets.Substring(0, 6)) == "A"))
                return string.Empty;

            byte[] parity = GetParity(charCodeSets.Substring(0, 6));
            string parityKey = GetByteSequenceString(parity);

            if (Parity13ReverseLookup.ContainsKey(parityKey))
            {
                // The digit matching the parity goes in front, giving 13 digits whose last is the
                // check digit.
                data = Parity13ReverseLookup[parityKey] + data;

                if (Gs1Helper.GenerateCheckDigit(data.Substring(0, data.Length - 1)) == data[data.Length - 1].ToString())
                    return data;
            }

            return string.Empty;
        }

        protected override bool ShouldLookForFinalPattern(int barsAndSpacesCount)
        {
            // Counts are bars and spaces, not pixels; with 3-element guards and 4 per digit this
            // fires at 56, after twelve digits.
            return barsAndSpacesCount == Ean13Modules - EanUpcAlgorithm.FinderPattern.Length;
        }

        protected override bool ShouldLookForMiddlePattern(int barsAndSpacesCount)
        {
            // With the same sizes and a 5-element middle guard this is 27: start guard plus six
            // digits.
            return barsAndSpacesCount == Ean13Modules - EanUpcAlgorithm.FinderPattern.Length
                    - EanUpcAlgorithm.MiddlePattern.Length - 6 * EanUpcCharLength;
        }        
    }
}
