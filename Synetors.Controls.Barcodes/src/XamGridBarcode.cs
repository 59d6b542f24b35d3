using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Synetors.Controls.Primitives;



namespace Synetors.Controls.Barcodes
{
	/// <summary>
	/// A control that displays a bar or matrix code barcode.
	/// </summary>	
	public abstract class XamGridBarcode : XamBarcode
	{
		/// <summary>
		/// Template part name looked up in OnApplyTemplate; a template without an element of this
		/// name and type leaves BarcodeGrid null and nothing is drawn.
		/// </summary>
		internal const string BarcodeGridName = "BarcodeGrid";
		
		/// <summary>
		/// Starts true so the first ArrangeBarcode may draw; it is cleared while drawing so a
		/// re-entrant ArrangeBarcode call returns instead of drawing over a half-built grid.
		/// </summary>
		private bool _isSymbolGenerated = true;
		private int _leftQuietZoneWidth;
		private int _rightQuietZoneWidth;
		private TextBlock _textBlock;

		/// <summary>
		/// Gets the width of the left quiet zone. 
		/// </summary>
		protected int LeftQuietZoneWidth
		{
			get
			{
				return _leftQuietZoneWidth;
			}
			set
			{
				_leftQuietZoneWidth = value;
			}
		}

		/// <summary>
		/// Gets the width of the right quiet zone.
		/// </summary>
		protected int RightQuietZoneWidth
		{
			get
			{
				return _rightQuietZoneWidth;
			}
			set
			{
				_rightQuietZoneWidth = value;
			}
		}
		
		internal BarcodeGrid BarcodeGrid { get; set; }

		internal TextBlock TextBlock 
		{ 
			get 
			{ 
				return _textBlock; 
			} 
			set 
			{ 
				_textBlock = value; 
			} 
		}

		/// <summary>
		/// Guard flag for ArrangeBarcode; false only between BeginDrawBarcode and the end of
		/// EndDrawBarcode.
		/// </summary>
		bool IsSymbolGenerated
		{ 
			get 
			{ 
				return _isSymbolGenerated; 
			} 
			set 
			{ 
				_isSymbolGenerated = value; 
			} 
		}

		BarcodeAlgorithm BarcodeAlgorithm
		{
			get;
			set;
		}

		/// <summary>
		/// Identifies the <see cref="BarsFillMode"/> dependency property.
		/// </summary>		
		public static readonly DependencyProperty BarsFillModeProperty = DependencyProperty.Register(
			"BarsFillMode",
			typeof(BarsFillMode),
			typeof(XamGridBarcode),
			new PropertyMetadata(BarsFillMode.FillSpace, OnBarsFillModeChanged)
		);

		/// <summary>
		/// Returns or sets a value that determines how bar widths are defined and also how barcode is resized.
		/// </summary>
		/// <seealso cref="BarsFillModeProperty"/>
		/// <seealso cref="XamBarcode.Stretch"/>	
		public BarsFillMode BarsFillMode
		{
			get
			{
				return (BarsFillMode)GetValue(BarsFillModeProperty);
			}
			set
			{
				SetValue(BarsFillModeProperty, value);				
			}
		}

		private static void OnBarsFillModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamGridBarcode target = (XamGridBarcode)d;
			target.OnBarsFillModeChanged((BarsFillMode)e.OldValue, (BarsFillMode)e.NewValue);
		}

		private void OnBarsFillModeChanged(BarsFillMode oldValue, BarsFillMode newValue)
		{            
			ArrangeBarcode();
		}

		/// <summary>
		/// Identifies the <see cref="WidthToHeightRatio"/> dependency property.
		/// </summary>
		/// <seealso cref="WidthToHeightRatio"/>	
		public static readonly DependencyProperty WidthToHeightRatioProperty = DependencyProperty.Register(
			"WidthToHeightRatio",
			typeof(double),
			typeof(XamGridBarcode),
			new PropertyMetadata(3.0, OnWidthToHeightRatioChanged)
		);

		/// <summary>
		/// Returns or sets the ratio of the barcode width to the barcode height.
		/// </summary>
		/// <seealso cref="WidthToHeightRatioProperty"/>
		public double WidthToHeightRatio
		{
			get
			{
				return (double)GetValue(WidthToHeightRatioProperty);
			}
			set
			{
				SetValue(WidthToHeightRatioProperty, value);				
			}
		}
		

		private static void OnWidthToHeightRatioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamGridBarcode target = (XamGridBarcode)d;
			target.OnWidthToHeightRatioChanged((double)e.OldValue, (double)e.NewValue);
		}

		internal virtual void OnWidthToHeightRatioChanged(double oldValue, double newValue)
		{
			// Zero or negative is reported and the grid is cleared; the value itself stays set, so
			// ValidateParameters also rejects it.
			if (newValue <= 0)
			{
				string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidPropertyValue"),
					"WidthToHeightRatio", 0.001.ToString(CultureInfoHelper.CultureToUse), 1000.ToString(CultureInfoHelper.CultureToUse));
				Exception exception = new ArgumentException(message);
				this.ErrorMessage(exception);
				ClearBarcodeGrid();
			}
			else
			{
				ArrangeBarcode();
			}
		}

		/// <summary>
		/// Identifies the <see cref="XDimension"/> dependency property.
		/// </summary>
		/// <seealso cref="XDimension"/>	
		public static readonly DependencyProperty XDimensionProperty = DependencyProperty.Register(
			"XDimension",
			typeof(double),
			typeof(XamGridBarcode),
			new PropertyMetadata(0.25, OnXDimensionChanged));

		/// <summary>
		/// Returns or sets the size in millimeters of the x dimension. 
		/// </summary>
		/// <seealso cref="XDimensionProperty"/>
		public double XDimension
		{
			get
			{
				return (double)GetValue(XDimensionProperty);
			}
			set
			{
				SetValue(XDimensionProperty, value);
			}
		}

		private static void OnXDimensionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamGridBarcode target = (XamGridBarcode)d;
			target.OnXDimensionChanged((double)e.OldValue, (double)e.NewValue);
		}
		
		internal virtual void OnXDimensionChanged(double oldValue, double newValue)
		{
			// Accepted range is 0.01 to 100 inclusive, the same bounds ValidateParameters checks.
			if (newValue < 0.01 || newValue > 100)
			{
				string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidPropertyValue"),
					"XDimension", 0.01.ToString(CultureInfoHelper.CultureToUse), 100.ToString(CultureInfoHelper.CultureToUse));
				Exception exception = new ArgumentException(message);
				this.ErrorMessage(exception);
				ClearBarcodeGrid();
			}
			else
			{
				ArrangeBarcode();
			}
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="XamGridBarcode"/> class.
		/// </summary>				
		protected XamGridBarcode()
		{           
			this.DefaultStyleKey = typeof(XamGridBarcode);
			this.BarcodeAlgorithm = new BarcodeAlgorithm();

			// Raises XDimension until one module is at least one pixel, stepping in 0.01 pixel
			// units and rounding the millimetre value to three places. Derived constructors then
			// assign their own XDimension and replace this value.
			double xDimension = 1.0;
			while (MeasureHelper.GetXPixels(XDimension) < 1.0)
			{
				this.XDimension = Math.Round(MeasureHelper.GetXMilimeters(xDimension), 3);
				xDimension += 0.01;
			}                
		}

		/// <summary>
		/// When overridden in derived class, checks if data is valid.
		/// </summary>
		protected override bool ValidateParameters()
		{
			return base.ValidateParameters() && WidthToHeightRatio > 0 && (XDimension >= 0.01) && (XDimension <= 100);
		}

		/// <summary>
		/// When overridden in derived class, called when a <see cref="FrameworkElement.Template"/> is applied to potentially modify templated parts of a control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();            
			// The grid is optional; every method that touches it checks for null first.
			this.BarcodeGrid = this.GetTemplateChild(BarcodeGridName) as BarcodeGrid;
			if (this.BarcodeGrid != null)
			{
				this.BarcodeGrid.Barcode = this;
				// Bound rather than copied so later Background changes reach the grid without a
				// redraw.
				this.BarcodeGrid.SetBinding(Panel.BackgroundProperty, new Binding("Background") { Source = this });
				this.BarcodeGrid.VerticalAlignment = VerticalAlignment.Center;
				this.BarcodeGrid.HorizontalAlignment = HorizontalAlignment.Center;
				if (this.BarcodeGrid.FiguresPath != null)
				{
					this.BarcodeGrid.FiguresPath.Fill = Foreground;
				}
			}
			ArrangeBarcode();
		}		

		/// <summary>
		/// Called before the <see cref="XamBarcode.StretchProperty"/> value changes.
		/// </summary>
		/// <param name="oldValue">Old value of <see cref="XamBarcode.StretchProperty"/></param>
		/// <param name="newValue">New value of <see cref="XamBarcode.StretchProperty"/></param>
		protected override void OnStretchChanged(Stretch oldValue, Stretch newValue)
		{
			base.OnStretchChanged(oldValue, newValue);
			if (this.BarcodeGrid != null)
			{
				ArrangeBarcode();
			}			
		}

		/// <summary>
		/// When overriden in derived class, generates barcode.
		/// </summary>
		protected internal override void ArrangeBarcode()
		{
			if (this.BarcodeGrid == null)
			{
				return;
			}

			base.ArrangeBarcode();
			
			// An invalid state clears the grid here; an invalid size is reported and clears it,
			// but IsValid is not changed, so drawing still goes ahead below.
			if (!IsValid)
			{	
				ClearBarcodeGrid();				
			}
			else if (!IsDimensionValid())
			{
				string message = string.Format(CultureInfoHelper.CultureToUse, SR.GetString("InvalidDimension"));
				Exception exception = new ArgumentException(message);
				this.ErrorMessage(exception);
				ClearBarcodeGrid();		
			}

			// IsSymbolGenerated false means a draw is already in progress on this instance.
			if (!IsValid || !IsSymbolGenerated)
			{
				return;
			}			
				
			// Reset after the try block, so only an ArgumentException is caught; any other
			// exception escapes and leaves the flag false, which blocks all later draws.
			IsSymbolGenerated = false;
			try
			{
				BeginDrawBarcode();
				DrawBarcode();
				EndDrawBarcode();		
			}
			catch (ArgumentException ex)
			{
				this.ErrorMessage(ex);
			}
			IsSymbolGenerated = true;
		}
		
		/// <summary>
		/// When overridden in derived class, updates the color of the background.
		/// </summary>
		protected internal override void UpdateBackground()
		{
			if (this.BarcodeGrid == null)
			{
				return;
			}
            this.BarcodeGrid.Background = this.Background;		
		}
		
		/// <summary>
		/// When overridden in derived class, updates the color of the bars.
		/// </summary>
		protected internal override void UpdateForeground()
		{
			if (this.BarcodeGrid == null || this.BarcodeGrid.FiguresPath==null)
			{
				return;
			}			
            this.BarcodeGrid.FiguresPath.Fill = this.Foreground;
			this.BarcodeGrid.FiguresPath.Stroke = this.Foreground;
		}
	
		/// <summary>
		/// Called before barcode is being drawn
		/// </summary>
		protected virtual void BeginDrawBarcode()
		{
			ClearBarcodeGrid();
		}

		/// <summary>
		/// Called when barcode is being drawn.
		/// </summary>
		protected virtual void DrawBarcode()
		{			
		}

		/// <summary>
		/// Return the default size of barcode.
		/// </summary>		
		/// <param name="aspectRatio">Aspect ratio of the barcode</param>
		/// <returns>Size of the barcode.</returns>
		protected internal virtual Size CalculateDefaultSize(double aspectRatio)
		{
			// 150 by 100 is the fallback used when the data is invalid and no explicit Width or
			// Height is set.
			double width = 150;
			double height = 100;

			if (!IsValid)
			{				
				if (!double.IsNaN(Width))
				{
					width = Width;
				}
				if (!double.IsNaN(Height))
				{
					height = Height;
				}

				return new Size(width, height);
			}			
			
			// Width is one pixel-scaled module per grid column, quiet zones included; height is
			// the ratio times one module. Example: 100 columns at 2 px gives 200 px, with ratio 30
			// giving 60 px.
			width = this.BarcodeGrid.ColumnsDefinition.Count * MeasureHelper.GetXPixels(XDimension);
			height = WidthToHeightRatio * MeasureHelper.GetYPixels(XDimension);
			
			if (this.TextBlock != null && this.TextBlock.Visibility == Visibility.Visible)
			{				
				// Text wider than the bars widens the whole symbol and recomputes the bar height
				// from aspectRatio so proportions hold.
				if (this.TextBlock.DesiredSize.Width > width)
				{
					width = this.TextBlock.DesiredSize.Width;
					height = width / aspectRatio;
				}
				height += TextBlock.DesiredSize.Height;
			}

			// Subtracting 0.5 before rounding drops fractional pixels rather than rounding them
			// up, e.g. 200.7 becomes 200.
			width = Math.Round(width - 0.5);
			height = Math.Round(height - 0.5);
			return new Size(width, height);
		}

		/// <summary>
		/// Calculates aspect ratio based on data.
		/// </summary>
		/// <returns>Aspect ratio</returns>
		protected internal virtual double CalculateAspectRatio()
		{			
			if (!IsValid)
			{
				return 2.0;
			}

			// Aspect ratio in modules: column count over the height ratio, e.g. 120 columns and
			// ratio 30 give 4.0.
			double width = this.BarcodeGrid.ColumnsDefinition.Count;
			double height = this.WidthToHeightRatio;

			return width / height;
		}

		/// <summary>
		/// Removes previously drawn barcode.
		/// </summary>
		protected void ClearBarcodeGrid()
		{						
			if (this.BarcodeGrid != null)
			{
				this.BarcodeGrid.Clear();
			}
		}
		
		/// <summary>
		/// Adds text objects below the barcode.
		/// </summary>
		protected TextBlock AddText(string text, int startColumn, int columnSpan, int startRow, int rowSpan)
		{
			TextBlock tb = new TextBlock()
			{
				Text = text,
				HorizontalAlignment = HorizontalAlignment.Center,
				VerticalAlignment = VerticalAlignment.Center				
			};
			Grid.SetRow(tb, startRow);
			Grid.SetRowSpan(tb, rowSpan);
			Grid.SetColumn(tb, startColumn);
			Grid.SetColumnSpan(tb, columnSpan);
			BarcodeGrid.Children.Add(tb);
			
			// Visibility follows ShowText through the binding, so toggling ShowText needs no
			// redraw.
			Binding b = new Binding()
			{
				Source = this,
				Path = new PropertyPath("ShowText"),
				Mode = BindingMode.OneWay,
				Converter = new BoolToVisibilityConverter()
			};
			tb.SetBinding(TextBlock.VisibilityProperty, b);
			return tb;
		}

		/// <summary>
		/// Populates data from the array with bar patterns and calls the <see cref="AddColumns"/> method for each bar element.
		/// </summary>
		protected void AddBarsColumns(byte[] bars)
		{
			if (bars == null)
			{
				return;
			}

			foreach (byte width in bars)
			{
				// A zero width ends the pattern; entries after the first zero are ignored.
				if (width == 0)
				{
					break;
				}

				AddColumns(width);
			}
		}

		/// <summary>
		/// Adds <see cref="ColumnDefinitions"/> depending on the number of modules provided.
		/// </summary>
		/// <param name="number">Number of modules.</param>
		protected void AddColumns(double number)
		{   
			// Each module is one equal star column, so every module gets the same share of the
			// grid width.
			for (int i = 0; i < number; i++)
			{
				ColumnDefinition cd = new ColumnDefinition()
				{
					Width = new GridLength(1, GridUnitType.Star)
				};
				BarcodeGrid.ColumnsDefinition.Add(cd);
			}			
		}

		/// <summary>
		/// Adds <see cref="RowDefinitions"/> using the provided parameters.
		/// </summary>		
		/// <param name="height">Height of the <see cref="RowDefinitions"/>.</param>
		/// <param name="type">Value that specifies height units.</param>
		protected void AddRow(double height, GridUnitType type)
		{			
			BarcodeGrid.RowsDefinition.Add(new RowDefinition()
			{
				Height = new GridLength(height, type)
			});
		}

		/// <summary>
		/// Populates the data from the array with bar patterns and calls <see cref="FillCell"/>
		/// </summary>
		protected void FillBars(byte[] bars, bool isFirstBarPrinted, int startRow, int rowSpan, int startColumn)
		{
			if (bars == null)
			{
				return;
			}

			// Widths alternate bar and space, starting with a bar when isFirstBarPrinted is true;
			// only bars become modules.
			foreach (byte width in bars)
			{
				// Stops when the pattern would run past the columns already added, so
				// AddBarsColumns must run before FillBars with the same pattern.
				if ((BarcodeGrid.ColumnsDefinition.Count + width) <= startColumn)
				{
					break;
				}
				
				if ((BarcodeGrid.RowsDefinition.Count + width) <= startRow)
				{
					break;
				}

				FillCell(startColumn, width, startRow, rowSpan, isFirstBarPrinted);
				startColumn += width;
				isFirstBarPrinted = !isFirstBarPrinted;
			}
		}

		/// <summary>
		/// Fills the cell.
		/// </summary>
		protected void FillCell(int columnNumber, int colSpan, int rowNumber, int rowSpan, bool isBarPrinted)
		{
			if (isBarPrinted)
			{
				Module module = new Module(rowNumber, columnNumber, rowSpan, colSpan);
				this.BarcodeGrid.Modules.Add(module);
			}
		}

		/// <summary>
		/// Adds quiet zones on the horizontal axis.
		/// </summary>
		/// <param name="modulesNumber">Number of modules</param>
		protected void AddHorizontalQuietZone(int modulesNumber)
		{
			for (int i = 0; i < modulesNumber; i++)
			{
				AddColumns(1);
			}
		}

		/// <summary>
		/// Adds quiet zones on the vertical axis.
		/// </summary>
		/// <param name="modulesNumber">Number of modules</param>
		protected void AddVerticalQuietZone(int modulesNumber)
		{
			for (int i = 0; i < modulesNumber; i++)
			{
				AddRow(1, GridUnitType.Star);
			}
		}
        
		void EndDrawBarcode()
		{
			// No measure pass is forced until the control has a nonzero layout size.
			if (this.ActualWidth == 0 || this.ActualHeight == 0)
			{
				return;
			}
			this.InvalidateMeasure();
		}


		/// <summary>
		/// Checks if the barcode size is valid.
		/// </summary>
		/// <returns>Validity of the barcode size</returns>
		bool IsDimensionValid()
		{            
			// Only EnsureEqualSize with Stretch.None needs a module of at least one whole pixel;
			// any other mode or stretch scales freely.
			return this.BarsFillMode != BarsFillMode.EnsureEqualSize || Stretch != Stretch.None || MeasureHelper.GetXPixels(XDimension) >= 1; 
		}
		
	}
}
