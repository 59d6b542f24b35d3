namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Specifies the version, and so the size, of a QR Code symbol: version n is 17 + 4n modules
    /// wide. Undefined lets the encoder pick the smallest version the data fits.
    /// </summary>
    public enum SizeVersion
    {
        Undefined = 0,
        Version1, Version2, Version3, Version4, Version5, Version6, Version7, Version8, Version9, Version10,
        Version11, Version12, Version13, Version14, Version15, Version16, Version17, Version18, Version19, Version20,
        Version21, Version22, Version23, Version24, Version25, Version26, Version27, Version28, Version29, Version30,
        Version31, Version32, Version33, Version34, Version35, Version36, Version37, Version38, Version39, Version40
    }
}
