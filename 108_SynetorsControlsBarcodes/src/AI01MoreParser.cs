/*
 * Builds an element string that starts with "(01)" from a bit array: a digit read from the four
 * bits after the four-bit header, a compressed GTIN starting at bit 8, then the remaining codes
 * from bit 48.
 */
namespace Synetors.Controls.Barcodes
{
	internal class AI01MoreParser : MainAIParser
	{
		#region Constants

		private const int									HeaderSize = 4;

		#endregion Constants

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AI01MoreParser"/> class.
		/// </summary>
		/// <param name="bits">The bits.</param>
		public AI01MoreParser(byte[] bits)
			: base(bits)
		{
		}

		#endregion Constructor

		#region Methods

		#region Public Methods

		internal override string ParseData()
		{
			System.Text.StringBuilder buff = new System.Text.StringBuilder();
			buff.Append("(01)");
			// The prefix length of 4 is passed on to the GTIN step together with the buffer.
			int initialBufferLength = buff.Length;

			int firstIdentifierDigit = GeneralDecoder.ExtractNumericValueFromBitArray(HeaderSize, 4);
			buff.Append(firstIdentifierDigit);

			EncodeCompressedGtinWithoutAI(buff, HeaderSize * 2, initialBufferLength);

			// Decoding of the remaining codes resumes at bit 48, which is HeaderSize times 12.
			return GeneralDecoder.DecodeAllCodes(buff, HeaderSize * 12);
		}

		#endregion Public Methods

		#endregion Methods
	}
}
