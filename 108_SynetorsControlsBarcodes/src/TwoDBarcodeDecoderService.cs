/*
 * Runs the QR code decoder over an image when that symbology is requested, and pairs each decoded
 * string with its zone. A MaxNumberOfSymbolsToRead of -1 means no limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Barcodes
{
	internal class TwoDBarcodeDecoderService : BarcodeDecoderService
	{
		public TwoDBarcodeDecoderService(Symbology symbologyTypes, int maxNumberOfSymbolsToRead, bool isImageZoomed)
			: base(symbologyTypes, maxNumberOfSymbolsToRead, isImageZoomed)
		{
		}

		public List<DecodedData> Decode(byte[][] pixels)
		{
			List<DecodedData> result = new List<DecodedData>();
			if (IsRequested(Symbology.QRCode))
			{
				var qrCodeDecoder = GetDecoder(Symbology.QRCode) as TwoDBarcodeDecoder;
				if (DecodeBySymbology(qrCodeDecoder, pixels, Symbology.QRCode, ref result) == MaxNumberOfSymbolsToRead && MaxNumberOfSymbolsToRead != -1)
				{
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns -1 and adds nothing if the decoder's string and zone counts differ or nothing
		/// was decoded. Otherwise it returns results.Count, stopping early once results reach the
		/// limit; that check is made only when more than one string was decoded.
		/// </summary>
		private int DecodeBySymbology(TwoDBarcodeDecoder decoder, byte[][] pixels, Symbology symbologyType, ref List<DecodedData> results)
		{
			var decodedStrings = decoder.Decode(pixels);
			var symbolZones = decoder.GetZones(IsImageZoomed);
			if (decodedStrings.Count != symbolZones.Count)
			{
				return -1;
			}
			if (decodedStrings.Count > 0)
			{
				for (int i = 0; i < decodedStrings.Count; i++)
				{
					results.Add(new DecodedData(decodedStrings[i], symbologyType, symbolZones[i]));

					if (decodedStrings.Count > 1 && MaxNumberOfSymbolsToRead != -1 && MaxNumberOfSymbolsToRead == results.Count)
					{
						return MaxNumberOfSymbolsToRead;
					}
				}
				return results.Count;
			}
			return -1;
		}

	}
}
