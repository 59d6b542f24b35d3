/*
 * Turns a 15-bit format information string into an error correction level and a data mask. Decode
 * looks the value up in a fixed table and otherwise takes the closest key by GetBitsDifference,
 * accepting a difference of at most 3. When that fails, DecodeFormatInformation XORs the value
 * with 0x5412 and tries again.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Barcodes
{
	internal class FormatInformation
	{
		private static readonly Dictionary<int, int> DecodeTable;

		static FormatInformation()
		{
			DecodeTable = new Dictionary<int, int>();
			DecodeTable[21522] = 0; // 0x5412
			DecodeTable[20773] = 1; // 0x5125
			DecodeTable[24188] = 2; // 0x5E7C
			DecodeTable[23371] = 3; // 0x5B4B
			DecodeTable[17913] = 4; // 0x45F9
			DecodeTable[16590] = 5; // 0x40CE
			DecodeTable[20375] = 6; // 0x4F97
			DecodeTable[19104] = 7; // 0x4AA0
			DecodeTable[30660] = 8; // 0x77C4
			DecodeTable[29427] = 9; // 0x72F3
			DecodeTable[32170] = 10; // 0x7DAA
			DecodeTable[30877] = 11; // 0x789D
			DecodeTable[26159] = 12; // 0x662F
			DecodeTable[25368] = 13; // 0x6318
			DecodeTable[27713] = 14; // 0x6C41
			DecodeTable[26998] = 15; // 0x6976
			DecodeTable[5769] = 16; // 0x1689
			DecodeTable[5054] = 17; // 0x13BE
			DecodeTable[7399] = 18; // 0x1CE7
			DecodeTable[6608] = 19; // 0x19D0
			DecodeTable[1890] = 20; // 0x762
			DecodeTable[597] = 21; // 0x255
			DecodeTable[3340] = 22; // 0xD0C
			DecodeTable[2107] = 23; // 0x83B
			DecodeTable[13663] = 24; // 0x355F
			DecodeTable[12392] = 25; // 0x3068
			DecodeTable[16177] = 26; // 0x3F31
			DecodeTable[14854] = 27; // 0x3A06
			DecodeTable[9396] = 28; // 0x24B4
			DecodeTable[8579] = 29; // 0x2183
			DecodeTable[11994] = 30; // 0x2EDA
			DecodeTable[11245] = 31; // 0x2BED
		}

		/// <summary>
		/// The table value packs both fields: the bits above the lowest three give the error
		/// correction level and the lowest three give the mask, so 13 gives level 1 and mask 5.
		/// </summary>
		public FormatInformation(int formatInfoBits)
		{
			int ecLevel = formatInfoBits >> 3;
			this.ErrorCorrectionLevel = (ReaderQRCodeErrorCorrectionLevel)ecLevel;
			this.DataMask = (byte)(formatInfoBits & 0x07);            
		}

		public ReaderQRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }

		public byte DataMask { get; set; }

		internal static FormatInformation DecodeFormatInformation(string formatInfoBits)
		{
			FormatInformation inf = Decode(formatInfoBits);
			if (inf == null)
			{
				int formatInfo = int.Parse(BarcodeAlgorithm.BaseConvert(10, formatInfoBits, 2), CultureInfoHelper.CultureToUse);
				int decoded = formatInfo ^ 0x5412;
				inf = Decode(BarcodeAlgorithm.BaseConvert(2, decoded.ToString(), 10));
			}

			return inf;
		}

		private static FormatInformation Decode(string formatInfoBits)
		{
			// BaseConvert turns the bit string into decimal text so it can be matched directly
			// against the integer keys.
			int formatInfo = int.Parse(Synetors.Controls.Barcodes.BarcodeAlgorithm.BaseConvert(10, formatInfoBits, 2));
			if (DecodeTable.ContainsKey(formatInfo))
			{
				return new FormatInformation(DecodeTable[formatInfo]);
			}

			// Otherwise each key is padded to 15 bit characters and compared with the input. The
			// smallest difference wins, earlier keys keep ties, and a best difference above 3
			// yields null.
			int bitsDifference = int.MaxValue;
			int decoding = 0;

			foreach (int key in DecodeTable.Keys)
			{
				string keyBits = BarcodeAlgorithm.BaseConvert(2, key.ToString(), 10).PadLeft(15, '0');
				int difference = BitParser.GetBitsDifference(formatInfoBits.PadLeft(15, '0'), keyBits);
				if (difference < bitsDifference)
				{
					decoding = DecodeTable[key];
					bitsDifference = difference;
				}
			}

			if (bitsDifference <= 3)
			{
				return new FormatInformation(decoding);
			}

			return null;
		}
	}
}
