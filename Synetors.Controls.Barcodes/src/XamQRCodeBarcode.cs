/*
 * Renders a QR code into the XamGridBarcode grid. Its dependency properties (error correction
 * level, size version, encoding mode, ECI number, ECI header display, FNC1 mode and application
 * indicator) call ArrangeBarcode when they change. The ECI number and the application indicator
 * are validated first, and a failure goes to ErrorMessage and clears the grid. DrawBarcode asks
 * the QRCodeEncoder, which is constructed with this control, for a square bit matrix, surrounds it
 * with four-module quiet zones and fills one grid cell per set bit. Sizing treats modules as
 * square, using XDimension on both axes and a fixed aspect ratio of 1.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Implements two-dimensional barcodes in the shape of a square matrix. 
    /// Version 1 matrix is 21X21 modules and enlarges by 4 modules for each consecutive version (the highest is 40 which is 177X177 modules).
    /// </summary>
    [UltraLicense("XamQRCodeBarcode", UltraLicenseAttribute.WpfProductType.Synetors)]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    public class XamQRCodeBarcode : XamGridBarcode, IQRCodeBarcode
    {
        #region Private members

        /// <summary>
        /// Created in the constructor with a reference to this control; DrawBarcode does nothing
        /// while it is null.
        /// </summary>
        private QRCodeEncoder Encoder { get; set; }

        #endregion Private members

        #region ErrorCorrectionLevel

        /// <summary>
        /// Retruns or sets the error correction level.
        /// </summary>
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel
        {
            get
            {
                return (QRCodeErrorCorrectionLevel)GetValue(XamQRCodeBarcode.ErrorCorrectionLevelProperty);
            }
            set
            {
                this.SetValue(XamQRCodeBarcode.ErrorCorrectionLevelProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Medium; together with EncodingMode it selects the length limit in
        /// ValidateData.
        /// </summary>
        public static readonly DependencyProperty ErrorCorrectionLevelProperty = DependencyProperty
            .Register("ErrorCorrectionLevel", typeof(QRCodeErrorCorrectionLevel), typeof(XamQRCodeBarcode), new PropertyMetadata(QRCodeErrorCorrectionLevel.Medium, OnErrorCorrectionLevelChanged));

        private static void OnErrorCorrectionLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamQRCodeBarcode)d).OnErrorCorrectionLevelChanged((QRCodeErrorCorrectionLevel)e.OldValue, (QRCodeErrorCorrectionLevel)e.NewValue);
        }

        /// <summary>
        /// When the error correction is changed the barcode is repainted.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnErrorCorrectionLevelChanged(QRCodeErrorCorrectionLevel oldValue, QRCodeErrorCorrectionLevel newValue)
        {
            this.ArrangeBarcode();
        }

        #endregion ErrorCorrectionLevel

        #region SizeVersion

        /// <summary>
        /// Gets or sets the size version.
        /// </summary>
        public SizeVersion SizeVersion
        {
            get
            {
                return (SizeVersion)GetValue(XamQRCodeBarcode.SizeVersionProperty);
            }
            set
            {
                this.SetValue(XamQRCodeBarcode.SizeVersionProperty, value);
            }
        }

        /// <summary>
        /// Defaults to SizeVersion.Undefined; a change only triggers a redraw.
        /// </summary>
        public static readonly DependencyProperty SizeVersionProperty = DependencyProperty
            .Register("SizeVersion", typeof(SizeVersion), typeof(XamQRCodeBarcode), new PropertyMetadata(SizeVersion.Undefined, OnSizeVersionChanged));

        private static void OnSizeVersionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamQRCodeBarcode)d).OnSizeVersionChanged((SizeVersion)e.OldValue, (SizeVersion)e.NewValue);
        }
        /// <summary>
        /// When the size version is changed the barcode is repainted.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnSizeVersionChanged(SizeVersion oldValue, SizeVersion newValue)
        {
            this.ArrangeBarcode();
        }

        #endregion SizeVersion

        #region EncodingMode

        /// <summary>
        /// Gets or sets the encoding mode.
        /// </summary>
        public EncodingMode EncodingMode
        {
            get
            {
                return (EncodingMode)GetValue(XamQRCodeBarcode.EncodingModeProperty);
            }
            set
            {
                this.SetValue(XamQRCodeBarcode.EncodingModeProperty, value);
            }
        }

        /// <summary>
        /// Undefined, the default, turns off the length check in ValidateData.
        /// </summary>
        public static readonly DependencyProperty EncodingModeProperty = DependencyProperty
            .Register("EncodingMode", typeof(EncodingMode), typeof(XamQRCodeBarcode), new PropertyMetadata(EncodingMode.Undefined, OnEncodingModeChanged));

        private static void OnEncodingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamQRCodeBarcode)d).OnEncodingModeChanged((EncodingMode)e.OldValue, (EncodingMode)e.NewValue);
        }

        /// <summary>
        /// When the encoding mode is changed the barcode is repainted.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void OnEncodingModeChanged(EncodingMode oldValue, EncodingMode newValue)
        {
            this.ArrangeBarcode();
        }

        #endregion EncodingMode

        #region ECI

        /// <summary>
        /// Gets or sets the first ECI to be applied to the barcode.
        /// </summary>
        public int EciNumber
        {
            get
            {
                return (int)GetValue(XamQRCodeBarcode.EciNumberProperty);
            }
            set
            {
                this.SetValue(XamQRCodeBarcode.EciNumberProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 3; an out-of-range value is reported by the change callback and rejected
        /// again by ValidateParameters.
        /// </summary>
        public static readonly DependencyProperty EciNumberProperty = DependencyProperty
            .Register("EciNumber", typeof(int), typeof(XamQRCodeBarcode), new PropertyMetadata(3, OnEciNumberChanged));

        private static void OnEciNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamQRCodeBarcode)d).OnEciNumberChanged( (int)e.OldValue, (int)e.NewValue );
        }

        private void OnEciNumberChanged(int oldValue, int newValue)
        {
            // Only a real change is validated and redrawn; when IsEciInRange fails, the error is
            // reported, the grid cleared and no redraw happens.
            if (newValue != oldValue)
            {
                if ( ! QRCodeEncoder.IsEciInRange(newValue))
                {
                    string str = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidPropertyValue"),
                            "EciNumber",
                            ((-1).ToString(CultureInfoHelper.CultureToUse).PadLeft(6, '0')),
                            (999999).ToString(CultureInfoHelper.CultureToUse));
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
        }

        #endregion ECI

        #region EciHeaderDisplayMode

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="XamQRCodeBarcode"/> EciHeader should be hidden or visible.
        /// </summary>
        public HeaderDisplayMode EciHeaderDisplayMode
        {
            get
            {
                return (HeaderDisplayMode)GetValue(XamQRCodeBarcode.EciHeaderDisplayModeProperty);
            }
            set
            {
                this.SetValue(XamQRCodeBarcode.EciHeaderDisplayModeProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Hide; the change callback redraws only when the value actually differs.
        /// </summary>
        public static readonly DependencyProperty EciHeaderDisplayModeProperty = DependencyProperty
            .Register("EciHeaderDisplayMode", typeof(HeaderDisplayMode), typeof(XamQRCodeBarcode), new PropertyMetadata(HeaderDisplayMode.Hide, OnEciHeaderDisplayModeChanged));

        private static void OnEciHeaderDisplayModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamQRCodeBarcode)d).OnEciHeaderDisplayModeChanged((HeaderDisplayMode)e.OldValue, (HeaderDisplayMode)e.NewValue);
        }

        private void OnEciHeaderDisplayModeChanged(HeaderDisplayMode oldValue, HeaderDisplayMode newValue)
        {
            if (newValue != oldValue)
            {
                this.ArrangeBarcode();
            }
        }

        #endregion EciHeaderDisplayMode
         
        #region Fnc1Mode

        /// <summary>
        /// Specifies GS1 automatic FNC1 insertion feature.
        /// </summary>
        public Fnc1Mode Fnc1Mode
        {
            get
            {
                return (Fnc1Mode)GetValue(XamQRCodeBarcode.Fnc1ModeProperty);
            }
            set
            {
                this.SetValue(XamQRCodeBarcode.Fnc1ModeProperty, value);
            }
        }

        /// <summary>
        /// Defaults to None; with Fnc1Mode.Industry, ValidateParameters also requires a valid
        /// ApplicationIndicator.
        /// </summary>
        public static readonly DependencyProperty Fnc1ModeProperty = DependencyProperty
            .Register("Fnc1Mode", typeof(Fnc1Mode), typeof(XamQRCodeBarcode), new PropertyMetadata(Fnc1Mode.None, OnFnc1ModeChanged));

        private static void OnFnc1ModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamQRCodeBarcode)d).OnFnc1ModeChanged((Fnc1Mode)e.OldValue, (Fnc1Mode)e.NewValue);
        }

        private void OnFnc1ModeChanged(Fnc1Mode oldValue, Fnc1Mode newValue)
        {
            this.ArrangeBarcode();
        }

        #endregion Fnc1Mode

        #region ApplicationIndicator

        /// <summary>
        /// The 2-character Application Indicator. Used for industry and application automatic FNC1 insertion. The default is empty.
        /// </summary>
        public string ApplicationIndicator
        {
            get
            {
                return (string)GetValue(XamQRCodeBarcode.ApplicationIndicatorProperty);
            }
            set
            {
                this.SetValue(XamQRCodeBarcode.ApplicationIndicatorProperty, value);
            }
        }

        /// <summary>
        /// Empty by default, which the change callback accepts without validation.
        /// </summary>
        public static readonly DependencyProperty ApplicationIndicatorProperty = DependencyProperty
            .Register("ApplicationIndicator", typeof(string), typeof(XamQRCodeBarcode), new PropertyMetadata(string.Empty, OnApplicationIndicatorChanged));

        private static void OnApplicationIndicatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamQRCodeBarcode)d).OnApplicationIndicatorChanged((string)e.OldValue, (string)e.NewValue);
        }

        private void OnApplicationIndicatorChanged(string oldValue, string newValue)
        {
            // Null or empty text is always accepted here; any other value must pass
            // IsApplicationIndicatorValid, and the error message fills its range placeholders with
            // the letter ranges and 00 to 99.
            if(! (string.IsNullOrEmpty(newValue) || QRCodeEncoder.IsApplicationIndicatorValid(newValue)))
            {
                string str = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidPropertyValue"),
                        "ApplicationIndicator",
                        "{a-z, A-Z, 00",
                        "99}");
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
        #endregion ApplicationIndicator

        #region Protected/Internal

        protected override bool ValidateData(string data)
        {
            // The per-mode length limit applies only when base validation passes.
            bool valid = base.ValidateData(data);

            if (valid)
            {
                // MaxDataLength is indexed first by encoding mode and then by error correction
                // level, both by their integer enum values; Undefined skips the lookup, so any
                // length is accepted here.
                var maxLenght = (this.EncodingMode != EncodingMode.Undefined) ? QRCodeAlgorithm.MaxDataLength[(int)this.EncodingMode][(int)this.ErrorCorrectionLevel] : 0;

                if ( this.EncodingMode != EncodingMode.Undefined && data.Length > maxLenght )
                {
                    valid = false;
                }
            }

            return valid;
        }

        protected override bool ValidateParameters()
        {
            bool valid = base.ValidateParameters();

            // The application indicator matters only in Industry mode and is checked only if base
            // validation passed.
            if (this.Fnc1Mode == Fnc1Mode.Industry)
            {
                if (valid)
                {
                    valid = QRCodeEncoder.IsApplicationIndicatorValid(this.ApplicationIndicator);
                }
            }

            // The ECI number is checked in every mode.
            return valid && QRCodeEncoder.IsEciInRange(this.EciNumber);
        }

        /// <summary>
        /// Draws the QR code with its quiet zones.
        /// </summary>
        protected override void DrawBarcode()
        {
            // Without an encoder nothing is drawn, not even the quiet zones.
            if (this.Encoder == null)
            {
                return;
            }

            // The leading quiet zones of 4 come first because TransformBitsIntoBars places modules
            // at row and column offset 4.
            this.AddVerticalQuietZone(4);
            this.AddHorizontalQuietZone(4);

            try
            {
            // EncodeData takes no arguments and returns the module matrix.
            int[][] qrBits = this.Encoder.EncodeData();
            this.TransformBitsIntoBars(qrBits);
            }
            catch (ArgumentException ae)
            {
                // On ArgumentException the grid is cleared and the method returns before the
                // trailing quiet zones are added; other exceptions propagate.
                ErrorMessage(ae);
                ClearBarcodeGrid();

                return;
            }

            // The trailing quiet zones are added only after a successful encoding.
            this.AddHorizontalQuietZone(4);
            this.AddVerticalQuietZone(4);
        }

        #endregion Protected/Internal

        /// <summary>
        /// Initializes a new instance of the XamQRCodeBarcode class. By default XDimension is 0.7.
        /// </summary>
        public XamQRCodeBarcode()
        {
            // The encoder receives this control at construction, then XDimension is set to 0.7.
            this.Encoder = new QRCodeEncoder(this);
            this.XDimension = 0.7;

            global::Synetors.Windows.Utilities.ValidateLicense(typeof(XamQRCodeBarcode), this);
        }

        #region Auto Sizing

        internal protected override Size CalculateDefaultSize(double aspectRatio)
        {
            if (!this.IsValid)
            {
                return base.CalculateDefaultSize(aspectRatio);
            }

            // Both axes use XDimension, so modules are square; the size is floored to whole
            // pixels, so 33 columns at 2.6 pixels give 85.8, reported as 85.
            Double width = BarcodeGrid.ColumnsDefinition.Count * MeasureHelper.GetXPixels(this.XDimension);
            Double height = BarcodeGrid.RowsDefinition.Count * MeasureHelper.GetYPixels(this.XDimension);
            return new Size(Math.Floor(width), Math.Floor(height));
        }

        internal protected override double CalculateAspectRatio()
        {
            // Always 1, whatever the grid contents or validity.
            return 1.0;
        }

        #endregion Auto Sizing

        #region Methods

        /// <summary>
        /// Takes the output matrix of 1 and 0 and transforms it into bars (filled cells).
        /// </summary>
        /// <param name="bitStream"></param>
        private void TransformBitsIntoBars(int[][] bitStream)
        {
            // A local flag, so the columns are added once, while the first row is built.
            bool areColumnsAdded = false;

            #region Drawing the qr code

            // here we forming the table of QR Code bars
            for (int i = 0; i < bitStream.Length; i++)
            {
                this.AddRow(1, GridUnitType.Star);
                if (!areColumnsAdded)
                {
                    // The matrix is assumed square: bitStream.Length is used for both the row and
                    // column counts, so a 21×21 matrix adds 21 rows and 21 columns.
                    for (int j = 0; j < bitStream.Length; j++)
                    {
                        this.AddColumns(1);
                    }
                    areColumnsAdded = true;
                }
            }

            for (int i = 0; i < bitStream.Length; i++)
            {
                for (int j = 0; j < bitStream.Length; j++)
                {
                    // The outer index is the column: bitStream[j][i] is drawn at grid column j + 4
                    // and row i + 4, past the leading quiet zones; a non-zero bit fills a dark
                    // cell, and zero leaves the cell unfilled.
                    if (bitStream[j][i] != 0)
                    {
                        this.FillCell(j + 4, 1, i + 4, 1, true);
                    }
                }
            }

            #endregion Drawing the qr code
        }

        protected override string GetDesignTimeFakeData()
        {
            // The design-time sample is chosen to fit the mode: digits only for Numeric, uppercase
            // letters and punctuation for Alphanumeric, and lowercase URL text otherwise.
            switch (this.EncodingMode)
            {
                case EncodingMode.Numeric:
                    return "01234567";

                case EncodingMode.Alphanumeric:
                    return "HTTP://BARCODES.EXAMPLE";

                default:
                    return "http://barcodes.example";
            }
        } 

        #endregion Methods
    }
}
