/*
 * Validates EAN-8 reads for EanUpcDecoder: eight digits, all in code set A, with a correct GS1
 * check digit, and a 43-element geometry that places the middle and final guards.
 */
namespace Synetors.Controls.Barcodes
{
    internal class Ean8Decoder : EanUpcDecoder
    {
        private const int Ean8Modules = 43;

        protected override string CheckData(string data, string charCodeSets)
        {
            if (data.Length != 8)
                return string.Empty;

            string checkDigit = Gs1Helper.GenerateCheckDigit(data.Substring(0, data.Length - 1));
            // Any B-set digit rejects the read, even with a valid check digit.
            if (checkDigit != data[data.Length - 1].ToString() || GetCharsCodeSets(charCodeSets) != "A")
                return string.Empty;

            return data;
        }

        protected override bool ShouldLookForFinalPattern(int barsAndSpacesCount)
        {
            return barsAndSpacesCount == Ean8Modules - EanUpcAlgorithm.FinderPattern.Length;
        }

        protected override bool ShouldLookForMiddlePattern(int barsAndSpacesCount)
        {
            // With 3-element guards, 4 per digit and a 5-element middle this is 15: start guard
            // plus four digits.
            return barsAndSpacesCount == Ean8Modules - EanUpcAlgorithm.FinderPattern.Length
                    - 4 * EanUpcCharLength - EanUpcAlgorithm.MiddlePattern.Length;
        }        
    }
}
