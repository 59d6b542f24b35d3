using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Barcodes
{
	///<summary>
	/// A control that displays a code 39 barcode.  
	///</summary>
	[UltraLicense("XamCode39Barcode", UltraLicenseAttribute.WpfProductType.DataVisualization),
	LicenseProvider(typeof(UltraLicenseProvider))]
	public class XamCode39Barcode : XamGridBarcode
	{
		Code39Algorithm Code39Algorithm { get; set; }		

		/// <summary>
		/// Initializes new instance of the <see cref="XamCode39Barcode"/> class.
		/// </summary>		
		public XamCode39Barcode()
		{
			this.Code39Algorithm = new Code39Algorithm();
			this.XDimension = 0.33;
			this.LeftQuietZoneWidth = 10;
			this.RightQuietZoneWidth = 10;			
			WidthToHeightRatio = 30;
			Synetors.Windows.Utilities.ValidateLicense(typeof(XamCode39Barcode), this);
		}	

		/// <summary>
		/// Identifies the <see cref="ShowText"/> dependency property.
		/// </summary>
		/// <seealso cref="ShowText"/>		
		public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register(
			"ShowText",
			typeof(bool),
			typeof(XamCode39Barcode),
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
		/// Identifies the <see cref="Extended"/> dependency property.
		/// </summary>
		/// <seealso cref="Extended"/>		
		public static readonly DependencyProperty ExtendedProperty = DependencyProperty.Register(
			"Extended",
			typeof(bool),
			typeof(XamCode39Barcode),
			new PropertyMetadata(false, OnExtendedChanged));

		/// <summary>
		/// Returns or sets a value that indicates whether the barcode is printed in Barcode 39 or Barcode 39 Extended format. 		
		/// </summary>
		/// <seealso cref="ExtendedProperty"/>		
		public bool Extended
		{
			get
			{
				return (bool)GetValue(ExtendedProperty);
			}
			set
			{
				SetValue(ExtendedProperty, value);
			}
		}

		private static void OnExtendedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamCode39Barcode target = (XamCode39Barcode)d;
			target.OnExtendedChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		private void OnExtendedChanged(bool oldValue, bool newValue)
		{
			ArrangeBarcode();
		}

		/// <summary>
		/// Identifies the <see cref="ShouldGenerateChecksum"/> dependency property.
		/// </summary>
		/// <seealso cref="ShouldGenerateChecksum"/>		
		public static readonly DependencyProperty ShouldGenerateChecksumProperty = DependencyProperty.Register(
			"ShouldGenerateChecksum",
			typeof(bool),
			typeof(XamCode39Barcode),
			new PropertyMetadata(false, OnShouldGenerateChecksumChanged));

		/// <summary>
		/// Returns or sets a value that indicates whether the checksum of the data should be added to the end of the string.
		/// </summary>
		/// <seealso cref="ShouldGenerateChecksumProperty"/>
		public bool ShouldGenerateChecksum
		{
			get
			{
				return (bool)GetValue(ShouldGenerateChecksumProperty);
			}
			set
			{
				SetValue(ShouldGenerateChecksumProperty, value);
			}
		}

		private static void OnShouldGenerateChecksumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamCode39Barcode target = (XamCode39Barcode)d;
			target.OnShouldGenerateChecksumChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		private void OnShouldGenerateChecksumChanged(bool oldValue, bool newValue)
		{
			ArrangeBarcode();
		}
          
        /// <summary>
        /// Overrides <see cref="XamBarcode.ValidateData"/>
        /// </summary>
		protected override bool ValidateData(string data)
		{
			if (!base.ValidateData(data))
			{
				return false;
			}

			// Extended mode takes any 7-bit character; it is converted to plain Code 39 characters
			// while drawing.
			if (this.Extended)
			{
				foreach (char c in data)
				{
					if ((int)c > 127)
					{
						return false;                       
					}
				}
			}
			else
			{
				int i;
				for (i = 0; i < data.Length; i++)
				{
					// Non-extended mode takes only the 43 characters in this set; lower-case
					// letters are rejected.
					int j = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%"
						.IndexOf(data[i]);
					if (j < 0)
					{
						return false;
					}
				}
			}            
			return true;
		}
		
		/// <summary>
		/// Called when barcode is being drawn.
		/// </summary>
		protected override void DrawBarcode()
		{
			this.AddRow(this.WidthToHeightRatio, GridUnitType.Star);
			this.AddRow(this.FontSize + this.XDimension * 2, GridUnitType.Auto);

			string data = this.Data;
			// userInput keeps the text as typed for the readable line, while data may be converted
			// to extended pairs.
			string userInput = data;
			if (this.Extended)
			{
				data = Code39Encoder.ConvertCode39ExCode(data);
			}
            
			if (this.ShouldGenerateChecksum)
			{
				string checkDigit = Code39Encoder.GenerateCheckDigit(data);
				// An empty check character stops drawing after the two rows are added, so no bars
				// appear and no error is reported.
				if (string.IsNullOrEmpty(checkDigit))
				{
					return;
				}
				data += checkDigit;
				// The check character is appended to the shown text as well as to the encoded
				// data.
				userInput += checkDigit;
			}

			this.AddHorizontalQuietZone(this.LeftQuietZoneWidth);

			char[] chars = data.ToCharArray();
			int startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
			// Each symbol is framed by the '*' pattern at both ends.
			AddBarsColumns(Code39Algorithm.Code39Chars['*']);
			FillBars(Code39Algorithm.Code39Chars['*'], true, 0, 1, startColumn);
			// One blank column after every character, the start pattern included, acts as the gap
			// between characters; none follows the final '*'.
			AddColumns(1);
			foreach (char c in chars)
			{
				startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
				AddBarsColumns(Code39Algorithm.Code39Chars[c]);
				FillBars(Code39Algorithm.Code39Chars[c], true, 0, 1, startColumn);
				AddColumns(1);
			}
			startColumn = this.BarcodeGrid.ColumnsDefinition.Count;
			AddBarsColumns(Code39Algorithm.Code39Chars['*']);
			FillBars(Code39Algorithm.Code39Chars['*'], true, 0, 1, startColumn);
			this.AddHorizontalQuietZone(this.RightQuietZoneWidth);

			// The text spans the encoded characters and both '*' patterns, excluding the quiet
			// zones.
			int columnSpan = this.BarcodeGrid.ColumnsDefinition.Count - this.RightQuietZoneWidth - this.LeftQuietZoneWidth;

			this.TextBlock = AddText(userInput, this.LeftQuietZoneWidth, columnSpan, 1, 1);
		}

		/// <summary>
		/// Called when it is necessary to fill a barcode with fake data.
		/// </summary>
		/// <returns>String with fake data to display a barcode.</returns>
		protected override string GetDesignTimeFakeData()
		{
			return "CODE39";
		}
	}
}
