namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Error correction level read from a QR Code symbol's format information; each value is the
    /// level's two format bits.
    /// </summary>
    internal enum ReaderQRCodeErrorCorrectionLevel
    {
        Medium = 0x00,
        Low = 0x01,
        High = 0x02,
        Quartil = 0x03,
    }
}
