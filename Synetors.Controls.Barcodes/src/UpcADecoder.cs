/*
 * Tells the shared EAN/UPC decoder after how many bars and spaces to look for the middle and final
 * patterns of a 59-element symbol. It accepts a result only if it has 12 characters, its code sets
 * reduce to "A", and its last character equals the check digit Gs1Helper computes from the first
 * 11.
 */
using System;

namespace Synetors.Controls.Barcodes
{
	internal class UpcADecoder : EanUpcDecoder
	{
		private const int UpcAModules = 59;

		protected override string CheckData(string data, string charCodeSets)
		{
			if (data.Length != 12)
			{
				return String.Empty;
			}

			string sets = EanUpcDecoder.GetCharsCodeSets(charCodeSets);
			if (sets != "A")
			{
				return String.Empty;
			}

			string checkSum = Gs1Helper.GenerateCheckDigit(data.Substring(0, data.Length - 1));
			// check sum
			if (checkSum == data[data.Length - 1].ToString())
			{
				return data;
			}

			return String.Empty;
		}

		protected override bool ShouldLookForFinalPattern(int barsAndSpacesCount)
		{
			return barsAndSpacesCount == UpcAModules - EanUpcAlgorithm.FinderPattern.Length;
		}

		protected override bool ShouldLookForMiddlePattern(int barsAndSpacesCount)
		{
			// Counts back from the full 59 elements by one FinderPattern, six characters and the
			// middle pattern itself.
			return barsAndSpacesCount == UpcAModules
					- EanUpcAlgorithm.FinderPattern.Length
					- 6 * EanUpcDecoder.EanUpcCharLength
					- EanUpcAlgorithm.MiddlePattern.Length;
		}
	}
}
