/*
 * Decodes linear barcodes in one zone through a complex decoder service, recording each non-empty
 * result with its symbology and zone.
 */
namespace Synetors.Controls.Barcodes
{
	internal class ComplexLinearBarcodesRecognition : LinearBarcodeRecognition
	{
		public ComplexLinearBarcodesRecognition(bool isZoomed) : base(isZoomed)	{}

		protected override bool FindBarcode(BarcodeZone zone)
		{
			ComplexLinearBarcodeDecoderService complexDecodeService = new ComplexLinearBarcodeDecoderService(SymbologyTypes, MaxNumberOfSymbolsToRead, IsZoomed);
			var decodedResults = complexDecodeService.Decode(Luminances, zone);
			
			foreach (var result in decodedResults)
			{
				if(!string.IsNullOrEmpty(result.Data))
				{
					this.ScanDataValue.Add(result.Data);
					this.ScanDataSymbology.Add(result.Symbology);
					// Registered zones are excluded from later sub-zone scans.
					BarcodeReader.Zones.Add(result.Zone);
					MarkZone(result.Zone);
				}

				if (NumberOfReadSymbols == MaxNumberOfSymbolsToRead)
					break;
			}
			// Returning false leaves stopping to the caller's symbol-count checks.
			return false;
		}
	}
}
