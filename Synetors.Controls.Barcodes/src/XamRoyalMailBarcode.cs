using System.Linq;
using System.Windows;
using System.ComponentModel;
using Synetors.Windows.Licensing;
using Windows = System.Windows;
using WPF = System.Windows.Controls;
using Automation = System.Windows.Automation;
using Input = System.Windows.Input;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// XamRoyalMailBarcode is a WPF User Control that can be used to generate Royal Mail barcodes.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// <p>The XamRoyalMailBarcode control can be used to generate Royal Mail barcodes based on 
    /// specified data and control properties.</p>
    /// </para>
    /// </remarks>
    [UltraLicense("XamRoyalMailBarcode", UltraLicenseAttribute.WpfProductType.DataVisualization)]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    public class XamRoyalMailBarcode : XamGridBarcode
    {
        /// <summary>
        /// Holds the character-to-bar tables and the check character routine. One instance is
        /// created per control and is shared by every redraw.
        /// </summary>
        private RoyalMailAlgorithm RoyalMailAlgorithm { get; set; }

        /// <summary>
        /// Specifies whether to show additional text data under the Royal Mail barcode image.
        /// </summary>
        public bool ShowText
        {
            get { return (bool)GetValue(ShowTextProperty); }
            set { SetValue(ShowTextProperty, value); }
        }
        /// <summary>
        /// This member supports WPF infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public static readonly DependencyProperty ShowTextProperty =
            DependencyProperty.Register("ShowText", typeof(bool), typeof(XamRoyalMailBarcode), new PropertyMetadata(true));

        /// <summary>
        /// Initializes a new instance of the XamRoyalMailBarcode class.
        /// </summary>
        public XamRoyalMailBarcode()
        {
            // The algorithm object must exist before any drawing, because DrawBarcode looks up
            // every character in its table.
            RoyalMailAlgorithm = new RoyalMailAlgorithm();

            // These defaults set one bar unit to 0.63, five empty columns on each side, and a
            // width eleven times the height. They can be changed after construction.
            XDimension = 0.63;
            LeftQuietZoneWidth = 5;
            RightQuietZoneWidth = 5;
            WidthToHeightRatio = 11;
            Synetors.Windows.Utilities.ValidateLicense(typeof(XamRoyalMailBarcode), this);
        }

        #region Overrides
        #region DrawBarcode
        /// <summary>
        /// Draws the Royal Mail barcode.
        /// </summary>
        protected override void DrawBarcode()
        {
            AddVerticalQuietZone(1);

            // Every bar row index below is an offset from this row, so the rows the quiet zone has
            // already added are skipped.
            int startRow = BarcodeGrid.RowsDefinition.Count;
            // The three star rows are the upper ascender band, the central tracker band and the
            // lower descender band. Their 3.423 : 2.413 : 3.423 ratio makes the tracker about 26%
            // of the bar height.
            AddRow(3.423, System.Windows.GridUnitType.Star);
            AddRow(2.413, System.Windows.GridUnitType.Star);
            AddRow(3.423, System.Windows.GridUnitType.Star);
            // The Auto row under the bars holds the readable text. Its value is the font size plus
            // a two-unit margin.
            AddRow(FontSize + 2 * XDimension, System.Windows.GridUnitType.Auto);

            AddVerticalQuietZone(1);

            AddHorizontalQuietZone(LeftQuietZoneWidth);

            // The bars for '(' form the start mark. They are drawn before any data and carry no
            // text, so the table must hold an entry for '('.
            AddMailCharBars(RoyalMailAlgorithm.RoyalMailChars['('], startRow);

            int startCol, endCol;
            char ch;
            foreach (char dataChar in Data)
            {
                ch = dataChar;
                startCol = BarcodeGrid.ColumnsDefinition.Count;
                // Each character's text is centered under exactly the columns its bars added. For
                // this reason the column count is read before and after the bars are drawn.
                AddMailCharBars(RoyalMailAlgorithm.RoyalMailChars[ch], startRow);
                endCol = BarcodeGrid.ColumnsDefinition.Count;
                AddText(ch.ToString(), startCol, endCol - startCol, startRow + 3, 1);
            }

            startCol = BarcodeGrid.ColumnsDefinition.Count;
            // The check character is computed from the full data string. It is drawn after the
            // data and before the stop mark, and its text also appears under the bars.
            char checkSum = RoyalMailAlgorithm.GenerateCheckSum(Data);
            AddMailCharBars(RoyalMailAlgorithm.RoyalMailChars[checkSum], startRow);
            endCol = BarcodeGrid.ColumnsDefinition.Count;
            // Only the check character's text block is stored in TextBlock. The data texts are not
            // kept.
            TextBlock = AddText(checkSum.ToString(), startCol, endCol - startCol, startRow + 3, 1);

            // The bars for ')' form the stop mark. They need their own entry in the table.
            AddMailCharBars(RoyalMailAlgorithm.RoyalMailChars[')'], startRow);

            AddHorizontalQuietZone(RightQuietZoneWidth);
        }
        #endregion DrawBarcode

        #region ValidateData
        /// <summary>
        /// Validates if the data specified for Royal Mail can be converted into Royal Mail barcode.
        /// </summary>
        /// <param name="data">
        /// Data to be converted into Royal Mail barcode.
        /// </param>
        /// <returns>
        /// Returns True if the data is valid otherwise False.
        /// </returns>
        protected override bool ValidateData(string data)
        {
            // Only the digits 0-9 and the capital letters A-Z pass. Any character that DrawBarcode
            // looks up must already have passed this check, or it will have no entry in the table.
            bool result = base.ValidateData(data)
                && BarcodeAlgorithm.AreCharsValid(data, "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ");
            return result;
        }
        #endregion ValidateData

        /// <summary>
        /// This member supports WPF infrastructure and is not intended to be used directly from your code.
        /// </summary>
        protected override string GetDesignTimeFakeData()
        {
            // The sample value uses only capital letters, so it passes ValidateData.
            return "ROYALMAIL";
        }
        #endregion Overrides

        /// <summary>
        /// Each entry in bars adds one empty spacer column and then one bar column. A character of
        /// n entries therefore takes 2n columns. Mode 1 is the tracker, 2 the ascender, 3 the
        /// descender, and 4 or any other value a full bar.
        /// </summary>
        private void AddMailCharBars(byte[] bars, int startBarsRow)
        {
            foreach (int mode in bars)
            {
                AddColumns(1.0);   // column with no bars
                // The spacer fills the row just above the last row with false. This is the text
                // row, because the bottom quiet zone is added after the bar rows.
                FillCell(BarcodeGrid.ColumnsDefinition.Count - 1, 1, BarcodeGrid.RowsDefinition.Count - 1 - 1, 1, false);

                switch (mode)
                {
                    case 1:
                        AddColumns(1.0);     // column with tracker
                        // The tracker covers only the middle row, startBarsRow + 1.
                        FillCell(BarcodeGrid.ColumnsDefinition.Count - 1, 1, startBarsRow + 1, 1, true);
                        break;
                    case 2:
                        AddColumns(1.0);     // column with ascender
                        // The ascender spans the top and middle rows, so it has a height of 2
                        // starting at startBarsRow.
                        FillCell(BarcodeGrid.ColumnsDefinition.Count - 1, 1, startBarsRow, 2, true);
                        break;
                    case 3:
                        AddColumns(1.0);     // column with descender
                        // The descender spans the middle and bottom rows.
                        FillCell(BarcodeGrid.ColumnsDefinition.Count - 1, 1, startBarsRow + 1, 2, true);
                        break;
                    case 4:
                    default:
                        AddColumns(1.0);     // column with full bar
                        // The full bar spans all three bar rows. Unknown mode values also take
                        // this branch instead of failing.
                        FillCell(BarcodeGrid.ColumnsDefinition.Count - 1, 1, startBarsRow, 3, true);
                        break;
                }
            }
        }
    }
}
