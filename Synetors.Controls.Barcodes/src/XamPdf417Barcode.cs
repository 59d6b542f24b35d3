/*
 * Renders a PDF417 barcode into the grid supplied by the XamGridBarcode base class. Each
 * dependency property change runs a callback that either hands an ArgumentException to
 * ErrorMessage and clears the grid, or calls ArrangeBarcode to redraw. DrawBarcode asks the
 * Pdf417Encoder for a codeword string and writes back any error correction level the encoder
 * returns. It then lays out quiet zones, one grid row per code row and blocks of 17-module
 * columns, and fills each run of modules through EncodeChar. The encoder's YDimension is kept
 * equal to WidthToHeightRatio times XDimension, and the auto-sizing overrides turn grid counts
 * into pixel sizes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// XamPdf417Barcode is used to encode PDF417 bar codes, which are two-dimensional stacked bar codes. 
    /// </summary>
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [UltraLicense("XamPdf417Barcode", UltraLicenseAttribute.WpfProductType.Synetors)]
    public class XamPdf417Barcode : XamGridBarcode
    {

        #region Private Members

        /// <summary>
        /// Default for ErrorCorrectionLevel; DrawBarcode may replace the level with the one the
        /// encoder hands back.
        /// </summary>
        private const Pdf417ErrorCorrectionLevel DefaulErrorLevel = Pdf417ErrorCorrectionLevel.Level0;

        /// <summary>
        /// Produces the codeword string and holds the module height (YDimension) that
        /// CalculateDefaultSize reads; the dimension callbacks skip their update while it is null.
        /// </summary>
        private Pdf417Encoder encoder { get; set; }

        /// <summary>
        /// EncodeCodewordsIntoBars sets this so grid columns are added only while the first code
        /// row is built; it is reset at the start of each encoding so every redraw adds its columns
        /// again.
        /// </summary>
        private bool areColumnsAdded = false;

        #endregion Private Members

        #region Public properties

        #region Rows

        /// <summary>
        /// Returns or sets the number of rows in a barcode matrix.
        /// </summary>
        public int? Rows
        {
            get 
            {
                return (int?)GetValue(XamPdf417Barcode.RowsProperty);
            }
            set
            {
                this.SetValue(XamPdf417Barcode.RowsProperty, value);
            }
        }

        /// <summary>
        /// The null default leaves the row count unset, so the range and product checks are
        /// skipped.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty
            .Register("Rows", typeof(int?), typeof(XamPdf417Barcode), new PropertyMetadata(null, OnRowsChanged));

        /// <summary>
        /// Forwards to the instance handler with typed old and new values.
        /// </summary>
        private static void OnRowsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamPdf417Barcode)d).OnRowsChanged((int?)e.OldValue, (int?)e.NewValue);
        }

        /// <summary>
        /// Validates the Rows property value.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnRowsChanged(int? oldValue, int? newValue)
        {
            // Null removes the constraint and goes straight to ArrangeBarcode.
            if (newValue.HasValue)
            {
                // An out-of-range count produces a message naming 3 and 90 as bounds.
                if (!Pdf417Algorithm.IsRowInRange(newValue.Value))
                {
                    string str = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidPropertyValue"),
                        "Rows",
                        ((byte)3).ToString(CultureInfoHelper.CultureToUse),
                        ((byte)90).ToString(CultureInfoHelper.CultureToUse));
                    ArgumentException exception = new ArgumentException(str);
                    // The exception is handed to ErrorMessage rather than thrown here; the grid is
                    // then cleared and the method returns without redrawing.
                    this.ErrorMessage(exception);
                    this.ClearBarcodeGrid();

                    return;
                }
                else
                {
                    if (this.Columns.HasValue)
                    {
                        // The product is checked only when Columns is also set: 90 rows by 10
                        // columns gives 900 and passes, while 90 by 11 gives 990, exceeds 928 and
                        // is reported.
                        int maxCompositeValuesCount = this.Columns.Value * newValue.Value;
                        if (maxCompositeValuesCount > 928)
                        {
                            string innerStr = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("PDF417InvalidRowsColumnsCombination"),
                                newValue.Value.ToString(CultureInfoHelper.CultureToUse),
                                this.Columns.Value.ToString(CultureInfoHelper.CultureToUse));
                            ArgumentException innerException = new ArgumentException(innerStr);
                            this.ErrorMessage(innerException);
                            this.ClearBarcodeGrid();

                            return;
                        }
                    }
                }
            }

            this.ArrangeBarcode();
        }

        #endregion Rows

        #region Columns

        /// <summary>
        /// Returns or sets the number of columns in a barcode matrix.
        /// </summary>
        public int? Columns
        {
            get
            {
                return (int?)GetValue(XamPdf417Barcode.ColumnsProperty);
            }
            set
            {
                this.SetValue(XamPdf417Barcode.ColumnsProperty, value);
            }
        }

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty
            .Register("Columns", typeof(int?), typeof(XamPdf417Barcode), new PropertyMetadata(null, OnColumnsChanged));

        private static void OnColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamPdf417Barcode)d).OnColumnsChanged((int?)e.OldValue, (int?)e.NewValue);
        }

        /// <summary>
        /// Validates the Columns property value.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnColumnsChanged(int? oldValue, int? newValue)
        {
            // Mirrors the Rows callback: null skips validation, otherwise the value is
            // range-checked, with 1 and 30 named as bounds in the message, and then its product
            // with Rows is checked.
            if (newValue.HasValue)
            {
                if (!Pdf417Algorithm.IsColumnInRange(newValue.Value))
                {
                    string str = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidPropertyValue"),
                        "Columns",
                        ((byte)1).ToString(CultureInfoHelper.CultureToUse),
                        ((byte)30).ToString(CultureInfoHelper.CultureToUse));
                    ArgumentException exception = new ArgumentException(str);
                    this.ErrorMessage(exception);
                    this.ClearBarcodeGrid();

                    return;
                }
                else
                {
                    if (this.Rows.HasValue)
                    {
                        // Same 928 limit seen from this side: Rows 40 with Columns 23 gives 920
                        // and is accepted, Columns 24 gives 960 and is rejected.
                        int maxCompositeValuesCount = this.Rows.Value * newValue.Value;
                        if (maxCompositeValuesCount > 928)
                        {
                            string innerStr = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("PDF417InvalidRowsColumnsCombination"),
                                this.Rows.Value.ToString(CultureInfoHelper.CultureToUse),
                                newValue.Value.ToString(CultureInfoHelper.CultureToUse));
                            ArgumentException innerException = new ArgumentException(innerStr);
                            this.ErrorMessage(innerException);
                            this.ClearBarcodeGrid();

                            return;
                        }
                    }
                }
            }
            this.ArrangeBarcode();
        }

        #endregion Columns

        #region ErrorCorrectionLevel

        /// <summary>
        /// Returns or sets the error correction level.
        /// </summary>
        public Pdf417ErrorCorrectionLevel ErrorCorrectionLevel
        {
            get
            {
                return (Pdf417ErrorCorrectionLevel)GetValue(XamPdf417Barcode.ErrorCorrectionLevelProperty);
            }
            set
            {
                this.SetValue(XamPdf417Barcode.ErrorCorrectionLevelProperty, value);
            }
        }

        /// <summary>
        /// Registered with DefaulErrorLevel as its default.
        /// </summary>
        public static readonly DependencyProperty ErrorCorrectionLevelProperty = DependencyProperty
            .Register("ErrorCorrectionLevel", typeof(Pdf417ErrorCorrectionLevel), typeof(XamPdf417Barcode), new PropertyMetadata(DefaulErrorLevel, OnErrorCorrectionLevelChanged));

        private static void OnErrorCorrectionLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamPdf417Barcode)d).OnErrorCorrectionLevelChanged((Pdf417ErrorCorrectionLevel)e.OldValue, (Pdf417ErrorCorrectionLevel)e.NewValue);
        }

        /// <summary>
        /// When the error correction is changed the barcode is repainted.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnErrorCorrectionLevelChanged(Pdf417ErrorCorrectionLevel oldValue, Pdf417ErrorCorrectionLevel newValue)
        {
            // Every level change redraws, including the write-back that DrawBarcode makes through
            // the property setter.
            this.ArrangeBarcode();
        }

        #endregion ErrorCorrectionLevel

        #region AspectRatio

        /// <summary>
        /// Returns or sets a value that represents the ratio of width to height of a barcode symbol.
        /// </summary>
        public double? AspectRatio
        {
            get
            {
                return (double?)GetValue(XamPdf417Barcode.AspectRatioProperty);
            }
            set
            {
                this.SetValue(XamPdf417Barcode.AspectRatioProperty, value);
            }
        }

        public static readonly DependencyProperty AspectRatioProperty = DependencyProperty
            .Register("AspectRatio", typeof(double?), typeof(XamPdf417Barcode), new PropertyMetadata(null, OnAspectRatioChanged));

        private static void OnAspectRatioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamPdf417Barcode)d).OnAspectRatioChanged((double?)e.OldValue, (double?)e.NewValue);
        }

        /// <summary>
        /// Validates the value of the AspectRatio property.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnAspectRatioChanged(double? oldValue, double? newValue)
        {
            // The range is inclusive: 0.001 and 1000 pass, while 0.0005 or 1500 are reported and
            // clear the grid; null passes and redraws.
            if (newValue.HasValue &&
                ((newValue < 0.001 && newValue != null) || (newValue > 1000d && newValue != null)))
            {
                string str = string.Format(
                        CultureInfoHelper.CultureToUse, 
                        SR.GetString("InvalidPropertyValue"),
                        "AspectRatio",
                        (0.001).ToString(CultureInfoHelper.CultureToUse), 
                        (1000d).ToString(CultureInfoHelper.CultureToUse));
                ArgumentException exception = new ArgumentException(str);
                this.ErrorMessage(exception);
                this.ClearBarcodeGrid();

                return;
            }
            else
            {
                this.ArrangeBarcode();
            }
        }

        #endregion AspectRatio

        #region UseMinimumErrorCorrectionLevel

        /// <summary>
        /// Determines whether the minimum length of the resulting bar code is taken into consideration or more error correction level is formed.
        /// </summary>
        public bool UseMinimumErrorCorrectionLevel
        {
            get
            {
                return (bool)GetValue(XamPdf417Barcode.UseMinimumErrorCorrectionLevelProperty);
            }
            set
            {
                this.SetValue(XamPdf417Barcode.UseMinimumErrorCorrectionLevelProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true; DrawBarcode passes the flag to GenerateBarcodeMsg.
        /// </summary>
        public static readonly DependencyProperty UseMinimumErrorCorrectionLevelProperty = DependencyProperty
            .Register("UseMinimumErrorCorrectionLevel", typeof(bool), typeof(XamPdf417Barcode), new PropertyMetadata(true, OnUseMinimumErrorCorrectionLevelChanged));

        private static void OnUseMinimumErrorCorrectionLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamPdf417Barcode)d).OnUseMinimumErrorCorrectionLevelChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// When the UseMinimumErrorCorrectionLevel is changed the barcode is repainted.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnUseMinimumErrorCorrectionLevelChanged(bool oldValue, bool newValue)
        {
            this.ArrangeBarcode();
        }

        #endregion UseMinimumErrorCorrectionLevel

        #region EncodingMode

        /// <summary>
        /// Gets or sets the encoding mode.
        /// </summary>
        public CompactionMode EncodingMode
        {
            get
            {
                return (CompactionMode)GetValue(XamPdf417Barcode.EncodingModeProperty);
            }
            set
            {
                this.SetValue(XamPdf417Barcode.EncodingModeProperty, value);
            }
        }

        /// <summary>
        /// The default CompactionMode.Unspecified falls into the default branch of ValidateData,
        /// which allows up to 5420 characters.
        /// </summary>
        public static readonly DependencyProperty EncodingModeProperty = DependencyProperty
            .Register("EncodingMode", typeof(CompactionMode), typeof(XamPdf417Barcode), new PropertyMetadata(CompactionMode.Unspecified, OnEncodingModeChanged));

        private static void OnEncodingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamPdf417Barcode)d).OnEncodingModeChanged((CompactionMode)e.OldValue, (CompactionMode)e.NewValue);
        }

        /// <summary>
        /// When the encoding mode is changed the barcode is repainted.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnEncodingModeChanged(CompactionMode oldValue, CompactionMode newValue)
        {
            this.ArrangeBarcode();
        }

        #endregion EncodingMode

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Creates a new instance of the XamPdf417Barcode type.
        /// </summary>
        public XamPdf417Barcode()
        {
            // The encoder is created first so the YDimension assignment below has a target.
            encoder = new Pdf417Encoder();
            XDimension = 0.33;

            // Starting from 0.33, while one XDimension maps to less than one pixel, the loop
            // replaces it with MeasureHelper.GetXMilimeters(scale) rounded to three decimals and
            // raises scale by 0.01 each pass, so the starting module width is at least one pixel.
            Double scale = 1.0;
            while (MeasureHelper.GetXPixels(XDimension) < 1)
            {
                XDimension = Math.Round(MeasureHelper.GetXMilimeters(scale), 3);
                scale += 0.01;
            }
            // Module height follows the width-to-height ratio; the two dimension callbacks keep
            // this relation afterwards.
            encoder.YDimension = WidthToHeightRatio * XDimension;


            global::Synetors.Windows.Utilities.ValidateLicense(typeof(XamPdf417Barcode), this);
        }

        #endregion Public methods

        #region Protected/Internal methods

        /// <summary>
        /// Validates the input data.
        /// </summary>
        /// <param name="data"></param>
        /// <returns>Returns false if the input string is too long for the encoding mode or uses characters above 255. Otherwise it returns true.</returns>
        protected override bool ValidateData(string data)
        {
            // Base validation runs first, and a failure there returns false immediately.
            bool valid = base.ValidateData(data);

            if (!valid)
            {
                return false;
            }

            // Every character must fit in one byte.
            if ( !IsDataSupported(data))
            {
                return false;
            }

            // The data capacity is 925 codewords minus those taken by error correction at the
            // current level.
            int errorCorrectionCodewordCount =
                Pdf417Algorithm.GetErrorCorrectionCodewordCount((int)this.ErrorCorrectionLevel);

            int codewordCount = 925 - errorCorrectionCodewordCount;

            int maxDataLenght = 0;

            // Per-mode character limit derived from the remaining codewords: if
            // GetErrorCorrectionCodewordCount returned 2, codewordCount is 923, and Byte allows
            // floor(923 × 1.2 − 2) = 1105 characters, Numeric floor(923 × 2.93) = 2704 and Text
            // 923 × 2 = 1846.
            switch (this.EncodingMode)
            {
                case CompactionMode.Byte:
                    maxDataLenght = (int)(Math.Floor((double)codewordCount * 1.2 - 2));

                    break;

                case CompactionMode.Numeric:
                    maxDataLenght = (int)(Math.Floor((double)codewordCount * 2.93));
                    break;

                case CompactionMode.Text:
                    maxDataLenght = (codewordCount) * 2;

                    break;

                default:
                    // Any other mode, such as Unspecified, uses a fixed limit of 5420 characters
                    // whatever the error correction level.
                    maxDataLenght = 5420;

                    break;
            }

            if (data.Length > maxDataLenght || !valid)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scans every character and rejects the string at the first code above 255: 'é' (233)
        /// passes while '€' (8364) fails; an empty string passes.
        /// </summary>
        private static bool IsDataSupported(string text)
        {
            foreach (char c in text.ToCharArray())
            {
                if ((int)c >= 256)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the barcode parameters. In case of error the error is reported.
        /// </summary>
        /// <returns>Returns false if the validation fails. Otherwise it returns true.</returns>
        protected override bool ValidateParameters()
        {
            // The checks are combined with &=, so each one runs and any failure makes the result
            // false; unlike the property callbacks, nothing is reported here.
            bool valid = base.ValidateParameters();

            if (this.Columns != null)
            {
                valid &= Pdf417Algorithm.IsColumnInRange((int)this.Columns);
            }

            if (this.Rows != null)
            {
                valid &= Pdf417Algorithm.IsRowInRange((int)this.Rows);
            }

            // Same 928 limit as the Rows and Columns callbacks, applied only when both are set.
            int? maxCompositeValuesCount;

            if (this.Rows != null)
            {
                if (this.Columns != null)
                {
                    maxCompositeValuesCount = this.Rows * this.Columns;
                    if (maxCompositeValuesCount > 928)
                    {
                        valid &= false;
                    }
                }
            }

            // Validity is left to Pdf417Algorithm.IsAspectRatioValid and is checked only when a
            // ratio is set.
            if (this.AspectRatio != null)
            {
                valid &= Pdf417Algorithm.IsAspectRatioValid((double)this.AspectRatio);
            }

            return valid;
        }

        /// <summary>
        /// Draws the barcode by setting the bars of the Barcode Matrix.
        /// </summary>
        protected override void DrawBarcode()
        {
            try
            {
                // A local copy is passed by ref so GenerateBarcodeMsg can hand back a different
                // level.
                Pdf417ErrorCorrectionLevel tempCorrectionLevel = this.ErrorCorrectionLevel;
                string msg = encoder.GenerateBarcodeMsg(this.Data, this.EncodingMode, ref tempCorrectionLevel, this.UseMinimumErrorCorrectionLevel, this.Columns, this.Rows, this.AspectRatio, this.XDimension);

                // A null or empty message draws nothing.
                if (!string.IsNullOrEmpty(msg))
                {
                    // The level is written back before drawing because EncodeCodewordsIntoBars
                    // reads this.ErrorCorrectionLevel for the row indicator values; the write goes
                    // through the dependency property, so its change callback also calls
                    // ArrangeBarcode.
                    if (tempCorrectionLevel != this.ErrorCorrectionLevel)
                    {
                        this.ErrorCorrectionLevel = tempCorrectionLevel;
                    }

                    DrawBarcodeMatrix(msg);
                }
            }
            catch (ArgumentException ae)
            {
                // Only ArgumentException is caught; it is reported and the grid cleared, while
                // other exceptions propagate.
                ErrorMessage(ae);
                ClearBarcodeGrid();
            }
        }

        protected override string GetDesignTimeFakeData()
        {
            // Sample text returned for design-time display.
            return "Pdf 417";
        }

        #endregion Protected/Internal methods

        #region Auto Sizing

        internal protected override double CalculateAspectRatio()
        {
            // When the control is not valid, the base class decides the ratio.
            if (!this.IsValid)
            {
                return base.CalculateAspectRatio();
            }

            // An empty grid, with nothing drawn yet, reports 0.5.
            if (this.BarcodeGrid.RowsDefinition.Count == 0)
            {
                return 0.5;
            }

            // With Rows or Columns fixed, or with no AspectRatio, the ratio is the grid's column
            // count over its row count; for example, 85 columns and 20 rows give 4.25.
            if (!this.AspectRatio.HasValue || this.Rows.HasValue || this.Columns.HasValue)
            {
                return (double)this.BarcodeGrid.ColumnsDefinition.Count / (double)this.BarcodeGrid.RowsDefinition.Count;
            }

            // Only when AspectRatio is set and neither Rows nor Columns is, the inverse of the
            // requested value is returned, so AspectRatio 0.5 yields 2.
            return 1 / (double)this.AspectRatio;
        }

        internal protected override Size CalculateDefaultSize(double aspectRatio)
        {
            if (!this.IsValid)
            {
                return base.CalculateDefaultSize(aspectRatio);
            }

            // Width is one XDimension in pixels per grid column, and height one encoder YDimension
            // per grid row.
            Double width = BarcodeGrid.ColumnsDefinition.Count * MeasureHelper.GetXPixels(this.XDimension);
            Double height = BarcodeGrid.RowsDefinition.Count * MeasureHelper.GetYPixels(encoder.YDimension);
            // With only AspectRatio set, height is derived from width instead: width 200 and ratio
            // 0.5 give height 100.
            if (this.AspectRatio != null && !this.Rows.HasValue && !this.Columns.HasValue)
            {
                height = width * (double)this.AspectRatio;
            }

            return new Size(width, height);
        }

        #endregion Auto Sizing

        #region MISC

        #region Methods

        /// <summary>
        /// If the WidthToHeightRatio changes the YDimension should change also.
        /// </summary>
        /// <param name="oldValue">Old ratio value.</param>
        /// <param name="newValue">New ratio value.</param>
        internal override void OnWidthToHeightRatioChanged(double oldValue, double newValue)
        {
            // Non-positive ratios leave YDimension unchanged, and nothing is updated while encoder
            // is null; the base handler runs in every case.
            if (newValue > 0.0 && encoder != null)
            {
                encoder.YDimension = newValue * this.XDimension;
            }

            base.OnWidthToHeightRatioChanged(oldValue, newValue);
        }

        /// <summary>
        /// If the XDimension changes also changes the YDimension. 
        /// </summary>
        /// <param name="oldValue">Old dimension value.</param>
        /// <param name="newValue">New dimension value.</param>
        internal override void OnXDimensionChanged(double oldValue, double newValue)
        {
            // Same rule as the ratio callback: YDimension becomes WidthToHeightRatio × newValue,
            // so a ratio of 3 and an XDimension of 0.33 give 0.99.
            if (newValue > 0.0 && encoder != null)
            {
                encoder.YDimension = this.WidthToHeightRatio * newValue;
            }

            base.OnXDimensionChanged(oldValue, newValue);
        }


        /// <summary>
        /// Draws the PDF417 barcode matrix.
        /// </summary>
        /// <param name="msg"></param>
        private void DrawBarcodeMatrix(string msg)
        {
            // Order matters: the leading quiet zones are added before encoding, whose row and
            // column indexes start at 2 to sit after them, and the trailing zones follow the code
            // rows and columns.
            this.AddVerticalQuietZone(2);
            this.AddHorizontalQuietZone(2);

            EncodeCodewordsIntoBars(msg);

            this.AddHorizontalQuietZone(2);
            this.AddVerticalQuietZone(2);
        }

        /// <summary>
        /// Takes the code words and encodes them in the bar matrix. 
        /// </summary>
        /// <param name="codewords">Codewords formed from the input text.</param>
        private void EncodeCodewordsIntoBars(string codewords)
        {
            // index walks through msg across all rows, so msg needs at least CodeRowsNumber ×
            // CodeColumnsNumber characters.
            int index = 0;

            int level = (int)this.ErrorCorrectionLevel;
            // Reset so this drawing adds its own columns.
            areColumnsAdded = false;

            // here we forming barcode region (we exclude margins and quiet zones)
            for (int i = 0; i < encoder.CodeRowsNumber; i++)
            {
                // One star-sized row is added per code row; the columns are added once, during the
                // first row.
                this.AddRow(1, GridUnitType.Star);

                if (!areColumnsAdded)
                {
                    // Per-row layout: two 17-column blocks, one block per data codeword column, a
                    // third 17-column block and a final 18-column block; with 4 codeword columns
                    // that is 17 × 7 + 18 = 137 columns.
                    this.AddColumns(17);
                    this.AddColumns(17);
                    for (int j = 0; j < encoder.CodeColumnsNumber; j++)
                    {
                        this.AddColumns(17);
                    }
                    this.AddColumns(17);
                    this.AddColumns(18);

                    areColumnsAdded = true;
                }
            }

            for (int r = 0; r < encoder.CodeRowsNumber; r++)
            {
                // Rows cycle through three pattern tables, so Pdf417Encoder.Clusters[r % 3]
                // supplies every pattern drawn in row r.
                int cluster = r % 3;
                int[] pattern = Pdf417Encoder.Clusters[cluster];

                int leftNumber = 0;
                int rightNumber = 0;

                // The left and right indicator values mix 30 × (r / 3) with the row count, column
                // count and level; with 10 code rows, 4 codeword columns and level 2, row 0 gives
                // left 0 + 9/3 = 3 and right 0 + 4 − 1 = 3, and row 4 (cluster 1) gives left 30 +
                // 6 + 9 % 3 = 36 and right 30 + 3 = 33.
                switch (cluster)
                {
                    case 0:
                        leftNumber = (30 * (r / 3)) + ((encoder.CodeRowsNumber - 1) / 3);
                        rightNumber = (30 * (r / 3)) + encoder.CodeColumnsNumber - 1;
                        break;

                    case 1:
                        leftNumber = (30 * (r / 3)) + (level * 3) + ((encoder.CodeRowsNumber - 1) % 3);
                        rightNumber = (30 * (r / 3)) + ((encoder.CodeRowsNumber - 1) / 3);
                        break;

                    case 2:
                        leftNumber = (30 * (r / 3)) + encoder.CodeColumnsNumber - 1;
                        rightNumber = (30 * (r / 3)) + (level * 3) + ((encoder.CodeRowsNumber - 1) % 3);
                        break;
                }

                // Column 2 is the first column after the leading quiet zone.
                int currentColumn = 2;

                // Each row opens with the same fixed 17-module pattern, followed by the left
                // indicator pattern from the row's cluster table.
                EncodeChar(130728, 17, r + 2, currentColumn);
                currentColumn += 17;
                EncodeChar(pattern[leftNumber], 17, r + 2, currentColumn);
                currentColumn += 17;

                for (int j = 0; j < encoder.CodeColumnsNumber; j++)
                {
                    // Each msg character is taken as a codeword number that indexes the cluster
                    // table, so its value must fall within that table's length.
                    EncodeChar(pattern[(int)codewords[index++]], 17, r + 2, currentColumn);
                    currentColumn += 17;
                }

                EncodeChar(pattern[rightNumber], 17, r + 2, currentColumn);
                currentColumn += 17;
                // The row closes with a fixed pattern 18 modules wide, matching the 18-column
                // block added at the end of the layout.
                EncodeChar(260649, 18, r + 2, currentColumn);
            }
        }

        /// <summary>
        /// Creates a pattern of filled and empty bar cells.
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="len"></param>
        /// <param name="startRow"></param>
        /// <param name="startColumn"></param>
        private void EncodeChar(int pattern, int len, int startRow, int startColumn)
        {
            // start with the most significant bit 
            int mask = 1 << (len - 1);

            // previousBit is set once from the most significant bit and never reassigned, so
            // xorBit is true exactly where a bit equals that leading bit, and those modules are
            // drawn dark; isDark starts true to match.
            bool previousBit = (pattern & mask) != 0;
            bool currentBit = (pattern & mask) != 0;
            bool xorBit;
            bool isDark = !(currentBit ^ previousBit);

            int width = 0;

            // Runs of equal xorBit are merged into one FillCell call: for len 4 and bits 1100, the
            // first two cells are filled dark at startColumn and the last two light at startColumn
            // + 2.
            for (int i = 0; i < len; i++)
            {
                currentBit = ((pattern & mask) != 0);

                xorBit = ! (currentBit ^ previousBit);

                // A change closes the current run, which spans width cells ending just before
                // column startColumn + i.
                if (xorBit != isDark)
                {
                    // It means the next symbol is different and we have to fill the previous one.
                    this.FillCell(startColumn + i - width, width, startRow, 1, isDark);
                    width = 1;
                }
                else
                {
                    // Same symbol till now.
                    width++;
                }

                // Go to the next mask (bit)
                mask >>= 1;
                isDark = xorBit;
            }

            // The last run is never closed inside the loop, so it is filled here; width is at
            // least 1 whenever len is positive.
            if (width > 0)
            {
                // Fill the rest.
                this.FillCell(startColumn + len - width, width, startRow, 1, isDark);
            }
        }

        #endregion Methods

        #endregion MISC
    }
}
