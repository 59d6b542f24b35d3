namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// The settings of a QR barcode that QRCodeEncoder encodes; XamQRCodeBarcode supplies them.
    /// </summary>
    internal interface IQRCodeBarcode
    {
        string Data { get; }

        SizeVersion SizeVersion { get; }

        QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; }

        HeaderDisplayMode EciHeaderDisplayMode { get; }

        int EciNumber { get; }

        Fnc1Mode Fnc1Mode { get; }

        string ApplicationIndicator { get; }

        EncodingMode EncodingMode { get; }
    }
}
