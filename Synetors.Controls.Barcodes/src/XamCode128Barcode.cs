/*
 * Renders a Code 128 barcode as columns of a grid, one column per module. The base class's
 * ArrangeBarcode checks the data through ValidateData, clears the grid and then calls DrawBarcode,
 * so DrawBarcode always starts from an empty grid. DrawBarcode checks and converts the data with
 * Code128Encoder and appends a check digit. It then lays out each character's bar pattern, with
 * the stop pattern and a quiet zone on each side, and places the human-readable text in a second
 * row. Changing CodeType triggers a full rebuild through ArrangeBarcode.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Barcodes
{
	///<summary>
	/// A control that displays a code 128 barcode.  
	///</summary>	
	[LicenseProvider(typeof(UltraLicenseProvider)),
	UltraLicense("XamCode128Barcode", UltraLicenseAttribute.WpfProductType.DataVisualization)]
	public class XamCode128Barcode : XamGridBarcode
	{

		/// <summary>
		/// Provides the per-character bar patterns (Code128Chars), the stop pattern and the
		/// check-digit calculation used while drawing.
		/// </summary>
		Code128Algorithm Code128Algorithm { get; set; }		

		/// <summary>
		/// Initializes new instance of the <see cref="XamCode128Barcode"/> class.
		/// </summary>		
		public XamCode128Barcode()
		{
			this.Code128Algorithm = new Code128Algorithm();
			// Quiet zones are counted in modules (grid columns), not in pixels.
			this.LeftQuietZoneWidth = 10;
			this.RightQuietZoneWidth = 10;
			// Runs after the base constructor, so it replaces any XDimension that constructor
			// picked.
			this.XDimension = 1.016;
			this.WidthToHeightRatio = 30;
			Synetors.Windows.Utilities.ValidateLicense(typeof(XamCode128Barcode), this);
		}

		/// <summary>
		/// Identifies the <see cref="ShowText"/> dependency property.
		/// </summary>
		/// <seealso cref="ShowText"/>
		/// <seealso cref="CodeTypeProperty"/>		
		public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register(
			"ShowText",
			typeof(bool),
			typeof(XamCode128Barcode),
			new PropertyMetadata(true));

		/// <summary>
		/// Returns or sets a value that indicates whether data is shown printed below the bars.
		/// </summary>
		/// <seealso cref="ShowTextProperty"/>		
		public bool ShowText
		{
			get
			{
				return (bool)GetValue(ShowTextProperty);
			}
			set
			{
				SetValue(ShowTextProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="CodeType"/> dependency property.
		/// </summary>
		/// <seealso cref="CodeType"/>
		public static readonly DependencyProperty CodeTypeProperty = DependencyProperty.Register(
			"CodeType",
			typeof(Code128CodeType),
			typeof(XamCode128Barcode),			
			new PropertyMetadata(Code128CodeType.Standard, OnCodeTypeChanged)
		);

		/// <summary>
		/// Returns or sets the version of the Code 128 barcode.
		/// </summary>
		/// <seealso cref="CodeTypeProperty"/>
		public Code128CodeType CodeType
		{
			get
			{
				return (Code128CodeType)GetValue(CodeTypeProperty);
			}
			set
			{
				SetValue(CodeTypeProperty, value);				
			}
		}

		private static void OnCodeTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamCode128Barcode target = (XamCode128Barcode)d;
			target.OnCodeTypeChanged((Code128CodeType)e.OldValue, (Code128CodeType)e.NewValue);
		}

		private void OnCodeTypeChanged(Code128CodeType oldValue, Code128CodeType newValue)
		{
			// Rebuilds the bars, because the code type changes both the accepted data and the
			// encoding.
			ArrangeBarcode();
		}
        
        /// <summary>
        /// Overrides <see cref="XamBarcode.ValidateData"/>
        /// </summary>
		protected override bool ValidateData(string data)
		{
            // Accepts only characters whose code is 0 to 255.
            if (!base.ValidateData(data) || !AreAllAscii(data))
                return false;

			if (CodeType == Code128CodeType.Ucc)
			{
				// For Ucc, an empty result from VerifyUccValue means the data has no valid form,
				// so it is rejected here rather than during drawing.
				string verifiedData = Code128Encoder.VerifyUccValue(data, CodeType);
				if (verifiedData.Length == 0)
				{
					return false;
				}
			}
            
			// The limit applies to the raw input length, so a 49-character string is rejected
			// whatever its encoded size would be.
			if (data.Length > 48)
				return false;

			return true;
		}

        private static bool AreAllAscii(string data)
        {
            return data.All(c => c >= 0 && c <= 255);
        }

		/// <summary>
		/// Called when barcode is being drawn.
		/// </summary>
		protected override void DrawBarcode()
		{
			// The bar row is star-sized with weight WidthToHeightRatio, and the text row below it
			// is auto-sized.
			AddRow(this.WidthToHeightRatio, GridUnitType.Star);
			AddRow(this.FontSize + this.XDimension * 2, GridUnitType.Auto);            

			// This runs for every code type, not only Ucc.
			string verifiedData = Code128Encoder.VerifyUccValue(this.Data, CodeType);
		
			if (string.IsNullOrEmpty(verifiedData))
			{
				string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidAI"));
				ErrorMessage(message);
				ClearBarcodeGrid();
				return;
			}

			// Ucc data gets its printed form from GetHumanReadableUccEan; other data is printed
			// with any FNC1 removed.
			string humanReadableNumber = (CodeType == Code128CodeType.Ucc) ? Code128Encoder.GetHumanReadableUccEan(verifiedData) : Code128Encoder.RemoveFnc1(verifiedData);
			
			string validData = Code128Encoder.ConvertCode(verifiedData, CodeType == Code128CodeType.Ucc);
			if (validData.Length == 0)
			{
				// Marks the control invalid and returns, leaving only the two rows in the grid.
				this.IsValid = false;
				return;
			}

			validData = validData + Code128Algorithm.GenerateCheckDigit(validData);
			this.AddHorizontalQuietZone(this.LeftQuietZoneWidth);

			char[] chars = validData.ToCharArray();

			// startColumn is read before AddBarsColumns so that FillBars places modules over the
			// columns just added. FillBars starts with a bar and alternates bar and space.
			int startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
			this.AddBarsColumns(Code128Algorithm.Code128Chars[chars[0]]);
			this.FillBars(Code128Algorithm.Code128Chars[chars[0]], true, 0, 1, startColumn);
			startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
			this.AddBarsColumns(Code128Algorithm.Code128Chars[chars[1]]);
			this.FillBars(Code128Algorithm.Code128Chars[chars[1]], true, 0, 1, startColumn);

			// Draws the characters between the first two and the last one. The last character is
			// the check digit.
			for (int i = 2; i < chars.Length - 1; i++)
			{
				int ch = chars[i];
				startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
				this.AddBarsColumns(Code128Algorithm.Code128Chars[ch]);
				this.FillBars(Code128Algorithm.Code128Chars[ch], true, 0, 1, startColumn);
			}
	
			startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
			this.AddBarsColumns(Code128Algorithm.Code128Chars[chars[chars.Length - 1]]);
			this.FillBars(Code128Algorithm.Code128Chars[chars[chars.Length - 1]], true, 0, 1, startColumn);
			startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
			// The stop pattern goes after the check digit and before the right quiet zone.
			this.AddBarsColumns(Code128Algorithm.StopChar);
			this.FillBars(Code128Algorithm.StopChar, true, 0, 1, startColumn);
			this.AddHorizontalQuietZone(this.RightQuietZoneWidth);

			// The span covers only bar columns. For example, 10 + 68 + 10 columns gives a span of
			// 68, starting at column 10.
			int columnSpan = this.BarcodeGrid.ColumnsDefinition.Count - this.LeftQuietZoneWidth - this.RightQuietZoneWidth;

			// The text goes in row 1, and its visibility follows ShowText through a binding set in
			// AddText.
			this.TextBlock = AddText(humanReadableNumber, this.LeftQuietZoneWidth, columnSpan, 1, 1);
		}
		
		/// <summary>
		/// Called when it is necessary to fill a barcode with fake data.
		/// </summary>
		/// <returns>String with fake data to display a barcode.</returns>
		protected override string GetDesignTimeFakeData()
		{			
			switch(this.CodeType)
			{
				case Code128CodeType.Ucc:
					// The Ucc sample uses the parenthesised AI form so that it passes the Ucc
					// check.
					return "(01)12345678901234";
				default:
					return "Code 128";
			}
		}
	}
}
