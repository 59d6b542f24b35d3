/*
 * Provides the brush editor used by the property grid, which turns a Brush into editable state and
 * back: none, a solid color, or a linear or radial gradient whose stops are thumbs on a range
 * slider. CurrentColor is the hub for color editing. Changing any RGB, H/S/L or C/M/Y/K property,
 * or dragging on the hue rectangle or shading canvas, produces a new CurrentColor. Its callback
 * copies the color into the other channel properties and into SelectedBrush, or into the active
 * gradient thumb. Re-entrancy is held back by flag fields (the suspend flags and the _isUpdating…
 * pairs) that are set in try blocks and cleared in finally blocks. OnApplyTemplate must run before
 * brush-to-UI syncing, because UpdateUIFromBrush returns early until the template is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;



namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A custom control used by the XamPropertyGrid control as the editor for a brush type.
	/// </summary>
	[TemplatePart(Name = ColorSamplingRectangle_PartName, Type= typeof(Rectangle))]
	[TemplatePart(Name = InitialColorRectangle_PartName, Type= typeof(Rectangle))]
	[TemplatePart(Name = ShadingCanvas_PartName, Type = typeof(Canvas))]
	[TemplatePart(Name = ReverseStopsButton_PartName, Type= typeof(Button))]
	[TemplatePart(Name = GradientStopsSlider_PartName, Type = typeof(XamNumericRangeSlider))]
	[TemplatePart(Name = Expander_PartName, Type = typeof(Expander))]
	[TemplatePart(Name = HueRectangle_PartName, Type= typeof(Rectangle))]
	[TemplatePart(Name = HueSelectorGrid_PartName, Type= typeof(Grid))]
	[TemplatePart(Name = LightnessSelectorCanvas_PartName, Type= typeof(Canvas))]
	public class PropertyGridBrushEditorControl : Control, INotifyPropertyChanged
	{
		#region Template Constants

		/// <summary>
		/// These names must match the x:Name of the elements in the control template. Only the
		/// expander part is required; OnApplyTemplate throws if it is missing.
		/// </summary>
		private const string Expander_PartName				= "expander";
		private const string HueSelectorGrid_PartName		= "HueSelector";
		private const string LightnessSelectorCanvas_PartName = "LightnessSelector";
		private const string ShadingCanvas_PartName			= "ShadingCanvas";
		private const string HueRectangle_PartName			= "HueRectangle";
		private const string ColorSamplingRectangle_PartName	= "ColorSamplingRectangle";
		private const string InitialColorRectangle_PartName	= "InitialColorRectangle";
		private const string GradientStopsSlider_PartName	= "GradientStopsSlider";
		private const string ReverseStopsButton_PartName	= "ReverseStopsButton";
		#endregion //Template Constants     
  
		#region Member Variables
		
		Expander _expander;           
		Grid _hueSelectorGrid;
		Canvas _lightnessSelectorCanvas;    
		Canvas _shadingCanvas;            
		Rectangle _hueRectangle;            
		Rectangle _colorSamplingRectangle;  
		Rectangle _initialColorRectangle;  
		XamNumericRangeSlider _gradientStopsSlider;
		Button _reverseStopsButton;
		/// <summary>
		/// _shadingMouseDown and _hueMouseDown track a drag in progress on each picker area.
		/// _suspendNotifyPropertyChange stops the channel and CurrentColor callbacks from syncing
		/// again while a sync is running. _suspendHSLNotify keeps H, S and L as the user set them
		/// during a drag, instead of letting the round trip through Color change them.
		/// </summary>
		bool _shadingMouseDown, _hueMouseDown, _suspendNotifyPropertyChange, _suspendHSLNotify; 
		/// <summary>
		/// These are guard flags. Each pair stops one direction of syncing (brush to UI, UI to
		/// brush, slider to stops, stops to slider) from triggering the other while it runs.
		/// _isTemplateLoaded gates UpdateUIFromBrush, and _isReversingGradientStops changes how
		/// UpdateUIFromBrush treats InitialColor.
		/// </summary>
		bool _isUpdatingUIFromBrush, _isUpdatingBrushFromUI, _isUpdatingGradientStopsFromSlider, _isUpdatingSliderFromGradientStops, _isTemplateLoaded, _isReversingGradientStops;
		/// <summary>
		/// This tracker watches the slider's ActiveThumb property. It is created per template and
		/// deactivated when the template is replaced.
		/// </summary>
		Synetors.Windows.Internal.PropertyValueTracker _activeThumbPropertyTracker;
		/// <summary>
		/// This field caches the last solid color. It is filled lazily by LastSolidColor and
		/// refreshed by UpdateBrushFromCurrentColor while a solid brush is being edited.
		/// </summary>
		Color? _lastSolidColor;
		
		#endregion //Member Variables  
        
		#region Constructor

		static PropertyGridBrushEditorControl()
		{
			// Points the default style key at this type, so the control picks up its theme
			// template.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridBrushEditorControl), new FrameworkPropertyMetadata(typeof(PropertyGridBrushEditorControl)));
		}
        
		internal PropertyGridBrushEditorControl()
		{
            
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region OnApplyTemplate

		/// <summary>
		/// Called when the element's ControlTemplate is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// Handlers are unhooked from the previous template's parts before the parts are looked
			// up again. Without this, re-templating would leave the old elements still driving
			// this control.
			if (_hueRectangle != null)
			{
				_hueRectangle.MouseLeftButtonDown -= new MouseButtonEventHandler(HueRectangle_MouseLeftButtonDown);
				_hueRectangle.MouseLeftButtonUp -= new MouseButtonEventHandler(HueRectangle_MouseLeftButtonUp);
				_hueRectangle.MouseMove -= new MouseEventHandler(HueRectangle_MouseMove);
			}

			if (_shadingCanvas != null)
			{
				_shadingCanvas.MouseLeftButtonDown -= new MouseButtonEventHandler(ShadingCanvas_MouseLeftButtonDown);
				_shadingCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(ShadingCanvas_MouseLeftButtonUp);
				_shadingCanvas.MouseMove -= new MouseEventHandler(ShadingCanvas_MouseMove);
				_shadingCanvas.SizeChanged -= new SizeChangedEventHandler(ShadingCanvas_SizeChanged);
			}

				
			if (_gradientStopsSlider != null)
			{
				_gradientStopsSlider.KeyUp -= new KeyEventHandler(GradientStopsSlider_KeyUp);
				_gradientStopsSlider.TrackClick -= new EventHandler<TrackClickEventArgs<double>>(GradientStopsSlider_TrackClick);
				_gradientStopsSlider.ThumbValueChanged -= new EventHandler<ThumbValueChangedEventArgs<double>>(GradientStopsSlider_ThumbValueChanged);

				// The tracker belongs to the old slider, so it is deactivated and dropped here. A
				// new one is created for the new slider further down.
				if (_activeThumbPropertyTracker != null)
				{
					_activeThumbPropertyTracker.Deactivate();
					_activeThumbPropertyTracker = null;
				}
			}

			if (_initialColorRectangle != null)
			{
				_initialColorRectangle.MouseLeftButtonDown -= new MouseButtonEventHandler(InitialColorRectangle_MouseLeftButtonDown);
			}

			if (_reverseStopsButton != null)
			{
				_reverseStopsButton.Click -= new RoutedEventHandler(ReverseStopsButton_Click);
			}

			base.OnApplyTemplate();

			// The expander is the only mandatory part. OnKeyDown uses it without a null check, so
			// a template without it fails here with a localized message.
			_expander = this.GetTemplateChild(Expander_PartName) as Expander;
			if (_expander == null)
				throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart", Expander_PartName, typeof(Expander).Name, typeof(PropertyGridBrushEditorControl).Name));
			
			_hueRectangle = this.GetTemplateChild(HueRectangle_PartName) as Rectangle;
			if (_hueRectangle != null)
			{
				_hueRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(HueRectangle_MouseLeftButtonDown);
				_hueRectangle.MouseLeftButtonUp += new MouseButtonEventHandler(HueRectangle_MouseLeftButtonUp);
				_hueRectangle.MouseMove += new MouseEventHandler(HueRectangle_MouseMove);
			}

			_shadingCanvas = this.GetTemplateChild(ShadingCanvas_PartName) as Canvas;
			if (_shadingCanvas != null)
			{
				_shadingCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(ShadingCanvas_MouseLeftButtonDown);
				_shadingCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(ShadingCanvas_MouseLeftButtonUp);
				_shadingCanvas.MouseMove += new MouseEventHandler(ShadingCanvas_MouseMove);
				_shadingCanvas.SizeChanged += new SizeChangedEventHandler(ShadingCanvas_SizeChanged);
			}

			_gradientStopsSlider = this.GetTemplateChild(GradientStopsSlider_PartName) as XamNumericRangeSlider;
			if (_gradientStopsSlider != null)
			{
				_gradientStopsSlider.KeyUp += new KeyEventHandler(GradientStopsSlider_KeyUp);
				_gradientStopsSlider.TrackClick += new EventHandler<TrackClickEventArgs<double>>(GradientStopsSlider_TrackClick);
				_gradientStopsSlider.ThumbValueChanged += new EventHandler<ThumbValueChangedEventArgs<double>>(GradientStopsSlider_ThumbValueChanged);

				// This is set up on the slider's "ActiveThumb" property with
				// GradientStopsSlider_ActiveThumbChanged as the handler. Selecting another stop
				// therefore reloads the color pickers from that stop's Tag.
				_activeThumbPropertyTracker = new Synetors.Windows.Internal.PropertyValueTracker(
					_gradientStopsSlider, "ActiveThumb",
					new Synetors.Windows.Internal.PropertyValueTracker.PropertyValueChangedHandler(GradientStopsSlider_ActiveThumbChanged), false);
			}

			_initialColorRectangle = this.GetTemplateChild(InitialColorRectangle_PartName) as Rectangle;
			if (_initialColorRectangle != null)
			{
				_initialColorRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(InitialColorRectangle_MouseLeftButtonDown);
			}

			_reverseStopsButton = this.GetTemplateChild(ReverseStopsButton_PartName) as Button;
			if (_reverseStopsButton != null)
			{
				_reverseStopsButton.Click += new RoutedEventHandler(ReverseStopsButton_Click);
			}

			// A part for the Color Sampling Rectangle, does not need to be present in a control template			
			this._colorSamplingRectangle = this.GetTemplateChild(ColorSamplingRectangle_PartName) as Rectangle;  
			// The hue selector and lightness selector are looked up without a null check here. The
			// positioning methods only check _hueRectangle or _shadingCanvas before using them.
			_hueSelectorGrid = this.GetTemplateChild(HueSelectorGrid_PartName) as Grid;
			_lightnessSelectorCanvas = this.GetTemplateChild(LightnessSelectorCanvas_PartName) as Canvas;
            
			// Initialize Custom colour and draw the rectangless

			Color converted = Colors.Transparent;

			// The pickers start from InitialColor. CurrentColor and the channel properties then
			// follow it through the calls below.
			converted = this.InitialColor;
			// This is set before UpdateUIFromBrush is called, because that method returns early
			// while the flag is false. A SelectedBrush assigned before the template arrived is
			// applied for the first time here.
			this._isTemplateLoaded = true;

			// Suspend notifications to prevent recursion
			this._suspendNotifyPropertyChange = true;
			// The Set*Values calls below assign dependency properties. With the flag set, each of
			// their callbacks returns before it rebuilds CurrentColor or the brush.
			try
			{

				HSB hsbFromConverted = Synetors.HSB.FromColor(converted);

				SetHueSelector(hsbFromConverted.H);
				SetColorSamplingRectangleFill(hsbFromConverted);
				SetLightnessSelector(hsbFromConverted);

				SetCMYKValuesToCurrentColor();
				SetHSLValuesToCurrentColor();
				SetRGBValuesToCurrentColor();

				// UpdateUIFromBrush reads SelectedBrush and may overwrite the colors seeded above
				// with the brush's own color or active stop.
				this.UpdateUIFromBrush();
				this.UpdateSliderBackgroundWithSampleGradient();
			}
			finally
			{
				this._suspendNotifyPropertyChange = false;
			}	
			
		} // OnApplyTemplate()
		#endregion // OnApplyTemplate

		#region OnKeyDown

		/// <summary>
		/// Called when the KeyDown event occurs.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// F4 toggles the expander open or closed. The key event is still passed to the base
			// class first.
			if (e.Key == Key.F4)
			{
				this._expander.IsExpanded = !this._expander.IsExpanded;
			}
		} 
		#endregion //OnKeyDown
		#endregion //Base Class Overrides

		#region Public Properties

		#region BrushType

		/// <summary>
		/// Identifies the BrushType dependency property
		/// </summary>
		public static readonly DependencyProperty BrushTypeProperty = DependencyProperty.Register("BrushType",
			typeof(BrushType), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(BrushType.None, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnBrushTypePropertyChanged)));

		/// <summary>
		/// Like the other property callbacks here, this forwards the dependency-property change to
		/// INotifyPropertyChanged listeners by name.
		/// </summary>
		private static void OnBrushTypePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("BrushType");
		}

		/// <summary>
		/// Gets/sets the BrushType.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <b>BrushType</b> property contains the type of <see cref="SelectedBrush"/>.
		/// </para>
		/// </remarks>
		public BrushType BrushType { get { return (BrushType)this.GetValue(BrushTypeProperty); } set { this.SetValue(BrushTypeProperty, value); } }

		#endregion //BrushType

		#region ColorFormat

		/// <summary>
		/// Identifies the ColorFormat dependency property
		/// </summary>
		public static readonly DependencyProperty ColorFormatProperty = DependencyProperty.Register("ColorFormat",
			typeof(ColorFormat), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(ColorFormat.RGB, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnColorFormatPropertyChanged)));

		private static void OnColorFormatPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("ColorFormat");
		}

		/// <summary>
		/// Gets/sets the ColorFormat.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The ColorFormat setting determines the format of the controls color textboxes.
		/// </para>
		/// </remarks>
		public ColorFormat ColorFormat
		{ 
			get { return (ColorFormat)this.GetValue(ColorFormatProperty); } 
			set { this.SetValue(ColorFormatProperty, value); } 
		}

		#endregion //ColorFormat

		#region Alpha

		/// <summary>
		/// Identifies the Alpha dependency property
		/// </summary>
		public static readonly DependencyProperty AlphaProperty = DependencyProperty.Register("Alpha",
			typeof(byte), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.AlphaChanged)));

		/// <summary>
		/// Alpha, Red, Green and Blue share one path. Each change rebuilds CurrentColor from all
		/// four bytes through ProcessRGBValueChanged, unless a sync is already running.
		/// </summary>
		private static void AlphaChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RaisePropertyChanged("Alpha");
			me.ProcessRGBValueChanged();
		}

		/// <summary>
		/// Gets/sets the Alpha.
		/// </summary>
		public byte Alpha { get { return (byte)this.GetValue(AlphaProperty); } set { this.SetValue(AlphaProperty, value); } }

		#endregion //Alpha

		#region Red

		/// <summary>
		/// Identifies the Red dependency property
		/// </summary>
		public static readonly DependencyProperty RedProperty = DependencyProperty.Register("Red",
			typeof(byte), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.RedChanged)));

		private static void RedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RaisePropertyChanged("Red");
			me.ProcessRGBValueChanged();
		}

		/// <summary>
		/// Gets/sets the Red.
		/// </summary>
		public byte Red { get { return (byte)this.GetValue(RedProperty); } set { this.SetValue(RedProperty, value); } }

		#endregion //Red

		#region Blue

		/// <summary>
		/// Identifies the Blue dependency property
		/// </summary>
		public static readonly DependencyProperty BlueProperty = DependencyProperty.Register("Blue",
			typeof(byte), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.BlueChanged)));

		private static void BlueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RaisePropertyChanged("Blue");
			me.ProcessRGBValueChanged();
		}

		/// <summary>
		/// Gets/sets the Blue.
		/// </summary>
		public byte Blue { get { return (byte)this.GetValue(BlueProperty); } set { this.SetValue(BlueProperty, value); } }

		#endregion //Blue

		#region Green

		/// <summary>
		/// Identifies the Green dependency property
		/// </summary>
		public static readonly DependencyProperty GreenProperty = DependencyProperty.Register("Green",
			typeof(byte), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.GreenChanged)));

		private static void GreenChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RaisePropertyChanged("Green");
			me.ProcessRGBValueChanged();
		}

		/// <summary>
		/// Gets/sets the Green.
		/// </summary>
		public byte Green { get { return (byte)this.GetValue(GreenProperty); } set { this.SetValue(GreenProperty, value); } }

		#endregion //Green

		#region H

		/// <summary>
		/// Identifies the H dependency property
		/// </summary>
		public static readonly DependencyProperty HProperty = DependencyProperty.Register("H",
			typeof(double), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.HChanged)));

		private static void HChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			// RangeCheck only shows a message box. The out-of-range value stays set and still goes
			// into ProcessHSLValueChanged. The same pattern applies to S and L (0–100) and to C,
			// M, Y and K (0–100).
			me.RangeCheck(0d, 360d, "LE_BrushRangeErrorMessage_Hue", (double)e.NewValue);
			me.RaisePropertyChanged("H");
			me.ProcessHSLValueChanged();
		}

		/// <summary>
		/// Gets/sets the H.
		/// </summary>
		public double H { get { return (double)this.GetValue(HProperty); } set { this.SetValue(HProperty, value); } }

		#endregion //H

		#region S

		/// <summary>
		/// Identifies the S dependency property
		/// </summary>
		public static readonly DependencyProperty SProperty = DependencyProperty.Register("S",
			typeof(double), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.SChanged)));

		private static void SChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RangeCheck(0d, 100d, "LE_BrushRangeErrorMessage_Saturation", (double)e.NewValue);
			me.RaisePropertyChanged("S");
			me.ProcessHSLValueChanged();
		}

		/// <summary>
		/// Gets/sets the S.
		/// </summary>
		public double S { get { return (double)this.GetValue(SProperty); } set { this.SetValue(SProperty, value); } }

		#endregion //S

		#region L

		/// <summary>
		/// Identifies the L dependency property
		/// </summary>
		public static readonly DependencyProperty LProperty = DependencyProperty.Register("L",
			typeof(double), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.LChanged)));

		private static void LChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RangeCheck(0d, 100d, "LE_BrushRangeErrorMessage_Lightness", (double)e.NewValue);
			me.RaisePropertyChanged("L");
			me.ProcessHSLValueChanged();
		}

		/// <summary>
		/// Gets/sets the L.
		/// </summary>
		public double L { get { return (double)this.GetValue(LProperty); } set { this.SetValue(LProperty, value); } }

		#endregion //L

		#region C

		/// <summary>
		/// Identifies the C dependency property
		/// </summary>
		public static readonly DependencyProperty CProperty = DependencyProperty.Register("C",
			typeof(double), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.CChanged)));

		private static void CChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RangeCheck(0d, 100d, "LE_BrushRangeErrorMessage_Cyan", (double)e.NewValue);
			me.RaisePropertyChanged("C");
			me.ProcessCMYKValueChanged();
		}

		/// <summary>
		/// Gets/sets the C.
		/// </summary>
		public double C { get { return (double)this.GetValue(CProperty); } set { this.SetValue(CProperty, value); } }

		#endregion //C

		#region M

		/// <summary>
		/// Identifies the M dependency property
		/// </summary>
		public static readonly DependencyProperty MProperty = DependencyProperty.Register("M",
			typeof(double), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.MChanged)));

		private static void MChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RangeCheck(0d, 100d, "LE_BrushRangeErrorMessage_Magenta", (double)e.NewValue);
			me.RaisePropertyChanged("M");
			me.ProcessCMYKValueChanged();
		}

		/// <summary>
		/// Gets/sets the M.
		/// </summary>
		public double M { get { return (double)this.GetValue(MProperty); } set { this.SetValue(MProperty, value); } }

		#endregion //M

		#region Y

		/// <summary>
		/// Identifies the Y dependency property
		/// </summary>
		public static readonly DependencyProperty YProperty = DependencyProperty.Register("Y",
			typeof(double), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.YChanged)));

		private static void YChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RangeCheck(0d, 100d, "LE_BrushRangeErrorMessage_Yellow", (double)e.NewValue);
			me.RaisePropertyChanged("Y");
			me.ProcessCMYKValueChanged();
		}

		/// <summary>
		/// Gets/sets the Y.
		/// </summary>
		public double Y	{ get { return (double)this.GetValue(YProperty); } set { this.SetValue(YProperty, value); } }

		#endregion //Y

		#region K

		/// <summary>
		/// Identifies the K dependency property
		/// </summary>
		public static readonly DependencyProperty KProperty = DependencyProperty.Register("K",
			typeof(double), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(new PropertyChangedCallback(PropertyGridBrushEditorControl.KChanged)));

		private static void KChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl me = (PropertyGridBrushEditorControl)obj;
			me.RangeCheck(0d, 100d, "LE_BrushRangeErrorMessage_Black", (double)e.NewValue);
			me.RaisePropertyChanged("K");
			me.ProcessCMYKValueChanged();
		}

		/// <summary>
		/// Gets/sets the K.
		/// </summary>
		public double K { get { return (double)this.GetValue(KProperty); } set { this.SetValue(KProperty, value); } }

		#endregion //K

		#region CurrentColor

		/// <summary>
		/// Identifies the CurrentColor dependency property
		/// </summary>
		public static readonly DependencyProperty CurrentColorProperty = DependencyProperty.Register("CurrentColor",
			typeof(Color), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(Colors.Transparent, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnCurrentColorPropertyChanged)));

		/// <summary>
		/// This is the central sync point. A new color is copied into all three channel sets and
		/// then into the brush, unless the change came from inside one of those syncs.
		/// </summary>
		private static void OnCurrentColorPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("CurrentColor");

			// When a Process*ValueChanged method or SetCurrentColorAndUpdateUI assigns
			// CurrentColor, the flag is already set, so only the PropertyChanged event fires.
			// Those callers update the other channels themselves.
			if (!d._suspendNotifyPropertyChange)
			{
				// Suspend notifications to prevent recursion
				d._suspendNotifyPropertyChange = true;
				try
				{
					// A dependency-property callback fires only when the value really changes. A
					// channel that already matches CurrentColor therefore triggers nothing.
					d.SetCMYKValuesToCurrentColor();
					d.SetHSLValuesToCurrentColor();
					d.SetRGBValuesToCurrentColor();
					d.UpdateBrushFromCurrentColor();
				}
				finally	
				{ 
					d._suspendNotifyPropertyChange = false; 
				}
			}
		}

		/// <summary>
		/// Gets/sets the CurrentColor.
		/// </summary>
		public Color CurrentColor { get { return (Color)this.GetValue(CurrentColorProperty); } set { this.SetValue(CurrentColorProperty, value); } }

		#endregion //CurrentColor

		#region InitialColor

		/// <summary>
		/// Identifies the InitialColor dependency property
		/// </summary>
		public static readonly DependencyProperty InitialColorProperty = DependencyProperty.Register("InitialColor",
			typeof(Color), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(Colors.Transparent, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnInitialColorPropertyChanged)));

		private static void OnInitialColorPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("InitialColor");

			// Assigning InitialColor also moves CurrentColor to it. Unless notifications are
			// suspended, this re-derives every channel and pushes the color into the brush or
			// active stop.
			d.CurrentColor = d.InitialColor;

			HSL hslFromConverted = Synetors.HSL.FromColor(d.CurrentColor);

			// The selectors are repositioned from the new color, so the picker areas show the
			// initial color straight away.
			d.UpdateColorSelectionAreas();
			d.SetHueSelector(hslFromConverted.H);

		}

		/// <summary>
		/// Gets/sets the InitialColor.
		/// </summary>
		public Color InitialColor { get { return (Color)this.GetValue(InitialColorProperty); } set { this.SetValue(InitialColorProperty, value); } }

		#endregion //InitialColor

		#region IsExpanded

		/// <summary>
		/// Identifies the IsExpanded dependency property
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsExpandedPropertyChanged)));

		private static void OnIsExpandedPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Gets/sets the IsExpanded.
		/// </summary>
		public bool IsExpanded { get { return (bool)this.GetValue(IsExpandedProperty); } set { this.SetValue(IsExpandedProperty, value); } }

		#endregion //IsExpanded

		#region IsGradientBrush

		/// <summary>
		/// Identifies the IsGradientBrush dependency property
		/// </summary>
		public static readonly DependencyProperty IsGradientBrushProperty = DependencyProperty.Register("IsGradientBrush",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsGradientBrushPropertyChanged)));

		private static void OnIsGradientBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("IsGradientBrush");

			// Flag changes made by UpdateUIFromBrush, which only mirrors an incoming brush, are
			// skipped here. Only user-driven changes rebuild SelectedBrush.
			if (!d._isUpdatingUIFromBrush)
			{
				d.UpdateBrushFromUI();
				if ((bool)e.NewValue)
				{
					// On switching to a gradient, the first stop becomes active if none is. Its
					// color then loads into the pickers through InitialColor.
					if (d._gradientStopsSlider.ActiveThumb == null && d._gradientStopsSlider.Thumbs.Count > 0)
						d._gradientStopsSlider.ActiveThumb = d._gradientStopsSlider.Thumbs[0];

					if (d._gradientStopsSlider.ActiveThumb != null)
					{
						d.InitialColor = (Color)d._gradientStopsSlider.ActiveThumb.Tag;
					}
				}
			}
		}

		/// <summary>
		/// Gets/sets the IsGradientBrush.
		/// </summary>
		public bool IsGradientBrush { get { return (bool)this.GetValue(IsGradientBrushProperty); } set { this.SetValue(IsGradientBrushProperty, value); } }

		#endregion //IsGradientBrush

		#region IsHorizontalLinearGradientBrush

		/// <summary>
		/// Identifies the IsHorizontalLinearGradientBrush dependency property
		/// </summary>
		public static readonly DependencyProperty IsHorizontalLinearGradientBrushProperty = DependencyProperty.Register("IsHorizontalLinearGradientBrush",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.TrueBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsHorizontalLinearGradientBrushPropertyChanged)));

		private static void OnIsHorizontalLinearGradientBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("IsHorizontalLinearGradientBrush");

			if (!d._isUpdatingUIFromBrush)
			{
				d.UpdateBrushFromUI();
			}
		}

		/// <summary>
		/// Gets/sets the IsHorizontalLinearGradientBrush.
		/// </summary>
		public bool IsHorizontalLinearGradientBrush { get { return (bool)this.GetValue(IsHorizontalLinearGradientBrushProperty); } set { this.SetValue(IsHorizontalLinearGradientBrushProperty, value); } }

		#endregion //IsHorizontalLinearGradientBrush

		#region IsLinearGradientBrush

		/// <summary>
		/// Identifies the IsLinearGradientBrush dependency property
		/// </summary>
		public static readonly DependencyProperty IsLinearGradientBrushProperty = DependencyProperty.Register("IsLinearGradientBrush",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.TrueBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsLinearGradientBrushPropertyChanged)));

		private static void OnIsLinearGradientBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("IsLinearGradientBrush");

			if (!d._isUpdatingUIFromBrush)
			{
				d.UpdateBrushFromUI();
			}
		}

		/// <summary>
		/// Gets/sets the IsLinearGradientBrush.
		/// </summary>
		public bool IsLinearGradientBrush { get { return (bool)this.GetValue(IsLinearGradientBrushProperty); } set { this.SetValue(IsLinearGradientBrushProperty, value); } }

		#endregion //IsLinearGradientBrush

		#region IsNullBrush

		/// <summary>
		/// Identifies the IsNullBrush dependency property
		/// </summary>
		public static readonly DependencyProperty IsNullBrushProperty = DependencyProperty.Register("IsNullBrush",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.TrueBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsNullBrushPropertyChanged)));

		private static void OnIsNullBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("IsNullBrush");

			if (!d._isUpdatingUIFromBrush)
			{
				d.UpdateBrushFromUI();
			}
		}

		/// <summary>
		/// Gets/sets the IsNullBrush.
		/// </summary>
		public bool IsNullBrush { get { return (bool)this.GetValue(IsNullBrushProperty); } set { this.SetValue(IsNullBrushProperty, value); } }

		#endregion //IsNullBrush

		#region IsRadialGradientBrush

		/// <summary>
		/// Identifies the IsRadialGradientBrush dependency property
		/// </summary>
		public static readonly DependencyProperty IsRadialGradientBrushProperty = DependencyProperty.Register("IsRadialGradientBrush",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsRadialGradientBrushPropertyChanged)));

		private static void OnIsRadialGradientBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("IsRadialGradientBrush");

			if (!d._isUpdatingUIFromBrush)
			{
				d.UpdateBrushFromUI();
			}
		}

		/// <summary>
		/// Gets/sets the IsRadialGradientBrush.
		/// </summary>
		public bool IsRadialGradientBrush { get { return (bool)this.GetValue(IsRadialGradientBrushProperty); } set { this.SetValue(IsRadialGradientBrushProperty, value); } }

		#endregion //IsRadialGradientBrush

		#region IsSolidColorBrush

		/// <summary>
		/// Identifies the IsSolidColorBrush dependency property
		/// </summary>
		public static readonly DependencyProperty IsSolidColorBrushProperty = DependencyProperty.Register("IsSolidColorBrush",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsSolidColorBrushPropertyChanged)));

		private static void OnIsSolidColorBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("IsSolidColorBrush");

			if (!d._isUpdatingUIFromBrush)
			{
				d.UpdateBrushFromUI();

				// On switching back to solid, the pickers are restored to the last solid color (or
				// InitialLastSolidColor, or Black). The current gradient stop's color is not kept.
				if ((bool)e.NewValue)
				{
					// Suspend notifications to prevent recursion
					d._suspendNotifyPropertyChange = true;
					try
					{
						// With the flag set, the CurrentColor callback does not re-sync the
						// channels or the brush. The InitialColor callback still copies the color
						// into CurrentColor and repositions the selectors.
						d.CurrentColor = d.LastSolidColor;
						d.InitialColor = d.LastSolidColor;
					}
					finally
					{
						d._suspendNotifyPropertyChange = false;
					}
				}
			}
		}

		/// <summary>
		/// Gets/sets the IsSolidColorBrush.
		/// </summary>
		public bool IsSolidColorBrush { get { return (bool)this.GetValue(IsSolidColorBrushProperty); } set { this.SetValue(IsSolidColorBrushProperty, value); } }

		#endregion //IsSolidColorBrush

		#region IsVerticalLinearGradientBrush

		/// <summary>
		/// Identifies the IsVerticalLinearGradientBrush dependency property
		/// </summary>
		public static readonly DependencyProperty IsVerticalLinearGradientBrushProperty = DependencyProperty.Register("IsVerticalLinearGradientBrush",
			typeof(bool), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnIsVerticalLinearGradientBrushPropertyChanged)));

		private static void OnIsVerticalLinearGradientBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("IsVerticalLinearGradientBrush");

			if (!d._isUpdatingUIFromBrush)
			{
				d.UpdateBrushFromUI();
			}
		}

		/// <summary>
		/// Gets/sets the IsVerticalLinearGradientBrush.
		/// </summary>
		public bool IsVerticalLinearGradientBrush { get { return (bool)this.GetValue(IsVerticalLinearGradientBrushProperty); } set { this.SetValue(IsVerticalLinearGradientBrushProperty, value); } }

		#endregion //IsVerticalLinearGradientBrush

		#region SelectedBrush

		/// <summary>
		/// Identifies the SelectedBrush dependency property
		/// </summary>
		public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register("SelectedBrush",
			typeof(Brush), typeof(PropertyGridBrushEditorControl),
			new PropertyMetadata(null, new PropertyChangedCallback(PropertyGridBrushEditorControl.OnSelectedBrushPropertyChanged)));

		private static void OnSelectedBrushPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridBrushEditorControl d = o as PropertyGridBrushEditorControl;
			d.RaisePropertyChanged("SelectedBrush");

			// When UpdateBrushFromUI produced the brush, the UI is already the source, so pushing
			// back would undo in-progress edits. The slider preview below is refreshed in both
			// cases.
			if (!d._isUpdatingBrushFromUI)
			{
				d.UpdateUIFromBrush();
			}

			// The slider's background strip always reflects the latest SelectedBrush, whichever
			// side set it.
			d.UpdateSliderBackgroundWithSampleGradient();
		}

		/// <summary>
		/// Gets/sets the SelectedBrush.
		/// </summary>
		public Brush SelectedBrush { get { return (Brush)this.GetValue(SelectedBrushProperty); } set { this.SetValue(SelectedBrushProperty, value); } }

		#endregion //SelectedBrush

		#region TransparentPreviewBrush

		/// <summary>
		/// Returns a checkered brush used to represent transparent colors.
		/// </summary>
		public Brush TransparentPreviewBrush
		{
			get { return TransparentSampleBrush; }
		}

		#endregion //TransparentPreviewBrush
		#endregion //Public Properties

		#region Internal Properties

		#region GradientStopsSliderActiveThumbIndex

		/// <summary>
		/// Returns the position of the active thumb in Thumbs, or -1 when there are no thumbs or
		/// none is active.
		/// </summary>
		internal int GradientStopsSliderActiveThumbIndex
		{
			get
			{
				if (this._gradientStopsSlider.Thumbs.Count > 0 && this._gradientStopsSlider.ActiveThumb != null)
				{
					return this._gradientStopsSlider.Thumbs.IndexOf(this._gradientStopsSlider.ActiveThumb);
				}

				return -1;
			}
		}

		#endregion //GradientStopsSliderActiveThumbIndex

		#region GradientStopsSliderGradientStops

		/// <summary>
		/// Builds a fresh list with one GradientStop per thumb, in thumb order. The color comes
		/// from the thumb's Tag and the offset from its Value.
		/// </summary>
		internal List<GradientStop> GradientStopsSliderGradientStops
		{
			get
			{
				List<GradientStop> gradientStops = new List<GradientStop>();
				foreach (XamSliderThumb<double> thumb in this._gradientStopsSlider.Thumbs)
				{
					gradientStops.Add(new GradientStop((Color)thumb.Tag, thumb.Value));
				}
				return gradientStops;
			}
		}

		#endregion //GradientStopsSliderGradientStops

		#region InitialInitialColor

		/// <summary>
		/// When this has a value, UpdateUIFromBrush shows it as InitialColor for non-gradient
		/// brushes, while CurrentColor follows the brush.
		/// </summary>
		internal Color? InitialInitialColor { get; set; }

		#endregion //InitialInitialColor

		#region InitialGradientStopsSliderActiveThumbIndex

		/// <summary>
		/// UpdateUIFromBrush makes this thumb active after loading a gradient, if the index lies
		/// within the loaded thumbs. A value of -1 or one out of range is ignored.
		/// </summary>
		internal int InitialGradientStopsSliderActiveThumbIndex { get; set; }

		#endregion //InitialGradientStopsSliderActiveThumbIndex

		#region InitialGradientStopsSliderGradientStops

		/// <summary>
		/// For non-gradient brushes, UpdateUIFromBrush adds these stops as slider thumbs, so a
		/// later switch to gradient starts from them.
		/// </summary>
		internal List<GradientStop> InitialGradientStopsSliderGradientStops { get; set; }

		#endregion //InitialGradientStopsSliderGradientStops

		#region InitialLastSolidColor

		/// <summary>
		/// Used by LastSolidColor only when no solid color has been cached yet.
		/// </summary>
		internal Color? InitialLastSolidColor { get; set; }

		#endregion //InitialLastSolidColor

		#region LastSolidColor

		/// <summary>
		/// The fallback order is the cached field, then InitialLastSolidColor, then Black. The
		/// result is stored in the field, so later reads skip the fallbacks.
		/// </summary>
		internal Color LastSolidColor
		{
			get
			{
				if (!_lastSolidColor.HasValue)
					_lastSolidColor = InitialLastSolidColor;

				if (!_lastSolidColor.HasValue)
					_lastSolidColor = Colors.Black;

				return _lastSolidColor.Value;
			}
		}

		#endregion //LastSolidColor

		#region TransparentSampleBrush

		/// <summary>
		/// A brush built here belongs to the thread that created it. One instance is therefore kept
		/// per thread, built lazily on first use on that thread.
		/// </summary>
		[ThreadStatic]
		static Brush s_transparentSampleBrush;

		private static Brush TransparentSampleBrush
		{
			get
			{
				if (s_transparentSampleBrush == null)
					s_transparentSampleBrush = GetBrushToRepresentTransparentColor(8.0);
				return s_transparentSampleBrush;
			}
		}

		#endregion //TransparentSampleBrush

		#endregion //Internal Properties
    
		#region Private Methods

		#region CreateSliderThumb

		/// <summary>
		/// Makes a thumb for one gradient stop. Tag holds the stop's Color, and it is the value
		/// every other method reads back as the stop color. Background is only a display copy of
		/// it.
		/// </summary>
		XamSliderNumericThumb CreateSliderThumb(Color color, double value, bool isActive = false)
		{
			var thumb = new XamSliderNumericThumb();
			thumb.Value = value;
			thumb.Tag = color;
			thumb.TrackFillBrush = Brushes.Transparent;
			thumb.Background = new SolidColorBrush(color);
			// The thumb takes the slider's ThumbStyle, so thumbs created in code match any defined
			// in the template.
			thumb.Style = this._gradientStopsSlider.ThumbStyle;
			if (isActive)
				thumb.IsActive = true;

			// The tooltip template shows the thumb's Value as a percentage string through a
			// one-way binding, so it updates while the thumb is dragged.
			FrameworkElementFactory textboxFactory = new FrameworkElementFactory(typeof(TextBlock));
			textboxFactory.SetBinding(TextBlock.TextProperty,
				new System.Windows.Data.Binding()
					{
						Source = thumb,
						Path = new PropertyPath("Value"),
						Mode = BindingMode.OneWay,
						Converter = new DoubleToPercentStringConverter()
					});

			DataTemplate dataTemplate = new DataTemplate();
			dataTemplate.VisualTree = textboxFactory;
			// The template is sealed once its visual tree is set, before it is handed to the
			// thumb.
			dataTemplate.Seal();

			thumb.ToolTipTemplate = dataTemplate;
			thumb.ToolTipVisibility = System.Windows.Visibility.Visible;
			// Both delays are zero, so the percentage tooltip appears at once when the pointer
			// reaches a thumb.
			System.Windows.Controls.ToolTipService.SetInitialShowDelay(thumb, 0);
			System.Windows.Controls.ToolTipService.SetBetweenShowDelay(thumb, 0);
			return thumb;
		}

		#endregion //CreateSliderThumb

		#region GenerateNewColor

		private Color GenerateNewColor()
		{
			// Builds a color from the four byte channel properties. Values cannot go out of range
			// because they are stored as bytes.
			return Color.FromArgb(this.Alpha, this.Red, this.Green, this.Blue);
		}
		#endregion //GenerateNewColor

		#region GenerateNewHSLColor

		private HSL GenerateNewHSLColor()
		{
			// Alpha is carried over from the byte channel, since the H/S/L properties have no
			// alpha of their own.
			return Synetors.HSL.FromHSL(this.H, this.S, this.L, this.Alpha);
		}
		#endregion //GenerateNewHSLColor

		#region GenerateNewCMYKColor

		private CMYK GenerateNewCMYKColor()
		{
			return Synetors.CMYK.FromCMYK(this.C, this.M, this.Y, this.K, this.Alpha);
		}
		#endregion //GenerateNewCMYKColor

		#region GetBrushToRepresentTransparentColor

		/// <summary>
		/// Builds a checkerboard to show behind semi-transparent colors. With tileSize 8, the tile
		/// is a 16×16 square with white cells at (0,0) and (8,8) and light gray cells at (8,0) and
		/// (0,8).
		/// </summary>
		private static TileBrush GetBrushToRepresentTransparentColor(double tileSize)
		{
			GeometryGroup upperLeftAndLowerRight = new GeometryGroup();
			upperLeftAndLowerRight.Children.Add(new RectangleGeometry(new Rect(0, 0, tileSize, tileSize)));
			upperLeftAndLowerRight.Children.Add(new RectangleGeometry(new Rect(tileSize, tileSize, tileSize, tileSize)));

			GeometryDrawing whiteRectangles = new GeometryDrawing();
			whiteRectangles.Brush = Brushes.White;
			whiteRectangles.Geometry = upperLeftAndLowerRight;

			GeometryGroup upperRightAndLowerLeft = new GeometryGroup();
			upperRightAndLowerLeft.Children.Add(new RectangleGeometry(new Rect(tileSize, 0, tileSize, tileSize)));
			upperRightAndLowerLeft.Children.Add(new RectangleGeometry(new Rect(0, tileSize, tileSize, tileSize)));
			
			GeometryDrawing lightGrayRectangles = new GeometryDrawing();
			lightGrayRectangles.Brush = Brushes.LightGray;
			lightGrayRectangles.Geometry = upperRightAndLowerLeft;
			DrawingGroup group = new DrawingGroup();
			group.Children.Add(whiteRectangles);
			group.Children.Add(lightGrayRectangles);

			// Create a background tiled image by using the DrawingBrush...
			DrawingBrush tileBrush = new DrawingBrush(group);
			tileBrush.ViewportUnits = BrushMappingMode.Absolute;
			// Absolute viewport units with TileMode.Tile repeat the 2×tileSize pattern at a fixed
			// pixel size, whatever the size of the element it fills.
			tileBrush.Viewport = new Rect(0, 0, tileSize * 2.0, tileSize * 2.0);
			tileBrush.Stretch                  = Stretch.None;
			tileBrush.TileMode                 = TileMode.Tile;
			return tileBrush;
		}
		#endregion //GetBrushToRepresentTransparentColor

		#region GetSampleGradientBrushFromGradientBrush

		/// <summary>
		/// The preview is always a left-to-right strip built from the brush's stops. Radial and
		/// vertical brushes therefore show on the slider as a horizontal gradient that lines up
		/// with the thumb offsets.
		/// </summary>
		private LinearGradientBrush GetSampleGradientBrushFromGradientBrush(GradientBrush gradientBrush)
		{
			LinearGradientBrush gradBrush = new LinearGradientBrush(gradientBrush.GradientStops);
			gradBrush.StartPoint = new Point(0, 0);
			gradBrush.EndPoint = new Point(1, 0);

			return gradBrush;
		}
		#endregion //GetSampleGradientBrushFromGradientBrush

		#region ProcessCMYKValueChanged

		/// <summary>
		/// Rebuilds CurrentColor from C, M, Y, K and Alpha, then refreshes the pickers, the other
		/// two channel sets and the brush. The whole sequence runs under the suspend flag, so those
		/// writes do not feed back here.
		/// </summary>
		private void ProcessCMYKValueChanged()
		{
			if (!this._suspendNotifyPropertyChange)
			{
				CMYK cmykColor = this.GenerateNewCMYKColor();

				// Suspend notifications to prevent recursion
				this._suspendNotifyPropertyChange = true;
				try
				{
					this.CurrentColor = cmykColor.ToColor();
					this.UpdateColorSelectionAreas();
					// Only the H/S/L and RGB sets are refreshed. The C/M/Y/K values the user typed
					// stay exactly as entered instead of being replaced by a round trip through
					// Color.
					this.UpdateColorFormat(ColorFormat.CMYK);
					this.UpdateBrushFromCurrentColor();
				}
				finally
				{ 
					this._suspendNotifyPropertyChange = false; 
				}
			}
		}
		#endregion //ProcessCMYKValueChanged

		#region ProcessHSLValueChanged

		private void ProcessHSLValueChanged()
		{
			// _suspendHSLNotify is also checked here. During a drag on the hue or shading area, H,
			// S and L are written directly, and those writes must not rebuild CurrentColor a
			// second time.
			if (!this._suspendNotifyPropertyChange && !this._suspendHSLNotify)
			{
				HSL hslColor = this.GenerateNewHSLColor();
				
				// Suspend notifications to prevent recursion
				this._suspendNotifyPropertyChange = true;
				try
				{
					this.CurrentColor = hslColor.ToColor();
					this.UpdateColorSelectionAreas();
					this.UpdateColorFormat(ColorFormat.HSL);
					this.UpdateBrushFromCurrentColor();
				}
				finally
				{ 
					this._suspendNotifyPropertyChange = false; 
				}
			}
		}
		#endregion //ProcessHSLValueChanged

		#region UpdateBrushFromCurrentColor

		/// <summary>
		/// Pushes CurrentColor into whatever the brush is. Nothing happens while a brush is being
		/// loaded into the UI, because that color came from the brush.
		/// </summary>
		private void UpdateBrushFromCurrentColor()
		{
			if (this._isUpdatingUIFromBrush)
				return;

			// For a gradient, only the active stop is recolored, and
			// UpdateActiveGradientStopFromCurrentColor then rebuilds the brush. Otherwise the
			// whole brush is rebuilt from the UI flags.
			if (this.IsGradientBrush)
				this.UpdateActiveGradientStopFromCurrentColor();
			else
				this.UpdateBrushFromUI();

			// Remembers the color while a solid brush is being edited, so that switching to
			// gradient and back restores it through LastSolidColor.
			if (this.IsSolidColorBrush && !this.IsGradientBrush)
				this._lastSolidColor = this.CurrentColor;
		}
		#endregion //UpdateBrushFromCurrentColor

		#region ProcessRGBValueChanged

		/// <summary>
		/// Unlike the CMYK and HSL versions, CurrentColor is assigned before the flag is set. The
		/// CurrentColor callback therefore runs its full sync, including
		/// UpdateBrushFromCurrentColor.
		/// </summary>
		private void ProcessRGBValueChanged()
		{
			if (!this._suspendNotifyPropertyChange)
			{
				// Suspend notifications to prevent recursion
				Color newColor = this.GenerateNewColor();
				this.CurrentColor = newColor;
				this._suspendNotifyPropertyChange = true;
				try
				{
					this.UpdateColorSelectionAreas();
					// UpdateColorFormat(RGB) recomputes only H/S/L and C/M/Y/K, leaving the byte
					// channels as entered.
					this.UpdateColorFormat(ColorFormat.RGB);
				}
				finally
				{ 
					this._suspendNotifyPropertyChange = false; 
				}
			}
		}
		#endregion //ProcessRGBValueChanged

		#region RaisePropertyChanged

		/// <summary>
		/// This holds the delegate chain behind the PropertyChanged event, combined and removed by
		/// the event's accessors.
		/// </summary>
		PropertyChangedEventHandler _propertyChanged;

		
		/// <summary>
		/// Returns without doing anything when no listener is attached, so property callbacks
		/// during construction and template loading cost nothing.
		/// </summary>
		private void RaisePropertyChanged(string property)
		{
			if (_propertyChanged != null)
				this.OnPropertyChanged(property);
		}
		#endregion //RaisePropertyChanged

		#region RangeCheck

		/// <summary>
		/// Out-of-range input only produces a localized warning dialog. The method neither throws
		/// nor clamps the value.
		/// </summary>
		void RangeCheck(double lowValue, double highValue, string errorMsg, double currentValue)
		{
			if (currentValue < lowValue || currentValue > highValue)
				System.Windows.MessageBox.Show(PropertyGridUtilities.GetString(errorMsg), PropertyGridUtilities.GetString("LE_BrushRangeErrorTitle"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
		}
		#endregion //RangeCheck

		#region SetColorSamplingRectangleFill

		/// <summary>
		/// Maps a vertical position on the hue rectangle to a fully saturated color. The position
		/// is a fraction of the rectangle's height, spread over the fill's stops (count − 1
		/// segments of 255 steps each).
		/// </summary>
		private void SetColorSamplingRectangleFill(double huePosition)
		{
			double height = this._hueRectangle.ActualHeight;
			// Example: a height of 200 and a position of 50 give a percentage of 0.25.
			double percentage = huePosition / height;

			LinearGradientBrush brush = this._hueRectangle.Fill as LinearGradientBrush;

			if(brush != null)
			{
				// Continuing the example with a seven-stop fill: factor 6 gives colorHue = (int)(6
				// × 0.25 × 255) = 382. leftHue is 382 % 255 = 127 and rightHue is 128, so segment
				// 1 gives the color (255, 128, 255, 0).
				int factor		= brush.GradientStops.Count - 1;
				int colorHue	= (int)(factor * percentage * 255);
				byte leftHue	= (byte)(colorHue % 255);	
				byte rightHue	= (byte)(255 - leftHue);

				byte alpha		= 255;

				Color color		= Colors.Transparent;
	
				// At or past the bottom edge, the segment index is reset to 0 so the color wraps
				// to the first segment. leftHue was already computed before the reset.
				if (percentage >= 1.0)
					colorHue = 0;
				
				// Each of the six segments holds one channel at 255 and ramps another up or down.
				// Any index beyond 5 falls back to black.
				switch (colorHue / 255)
				{
					case 0:
						color = Color.FromArgb(alpha, 255, leftHue, 0);
						break;
					case 1:
						color = Color.FromArgb(alpha, rightHue, 255, 0);
						break;
					case 2:
						color = Color.FromArgb(alpha, 0, 255, leftHue);
						break;
					case 3:
						color = Color.FromArgb(alpha, 0, rightHue, 255);
						break;
					case 4:
						color = Color.FromArgb(alpha, leftHue, 0, 255);
						break;
					case 5:
						color = Color.FromArgb(alpha, 255, 0, rightHue);
						break;

					default:
						color = Colors.Black;
						break;
				}

				this._colorSamplingRectangle.Fill = new SolidColorBrush(color);
			}
		} 
		#endregion //SetColorSamplingRectangleFill

		#region SetColorSamplingRectangleFill (Synetors.HSB)

		/// <summary>
		/// Converts the H value (0–360) into a pixel position on the hue rectangle and reuses the
		/// position-based overload. Nothing happens when the hue rectangle part is absent.
		/// </summary>
		private void SetColorSamplingRectangleFill(Synetors.HSB color)
		{
			if (this._hueRectangle != null)
			{
				// Example: H = 180 on a 200-pixel-tall rectangle gives a position of 100.
				double huePosition = color.H / 360.0 * this._hueRectangle.ActualHeight;
				this.SetColorSamplingRectangleFill(huePosition);
			}
		}
		#endregion //SetColorSamplingRectangleFill

		#region SetCurrentColorAndUpdateUI

		/// <summary>
		/// Sets the color and refreshes the selectors, the channel sets and (for a gradient) the
		/// active thumb's Tag, all under the suspend flag. The CurrentColor callback therefore does
		/// not also rebuild the brush; that only happens here when updateBrush is true.
		/// </summary>
		private void SetCurrentColorAndUpdateUI(Color color, bool updateBrush = false)
		{
			if (!this._suspendNotifyPropertyChange)
			{
				this._suspendNotifyPropertyChange = true;
				try
				{
					this.CurrentColor = color;
					HSB hsbFromConverted = Synetors.HSB.FromColor(this.CurrentColor);

					SetHueSelector(hsbFromConverted.H);
					SetColorSamplingRectangleFill(hsbFromConverted);
					SetLightnessSelector(hsbFromConverted);

					SetCMYKValuesToCurrentColor();
					SetHSLValuesToCurrentColor();
					SetRGBValuesToCurrentColor();

					// In gradient mode, a missing active thumb returns from inside the try block.
					// The finally block still clears the flag, but the brush rebuild below is
					// skipped.
					if (this.IsGradientBrush)
					{
						XamSliderNumericThumb thumb = this._gradientStopsSlider.ActiveThumb as XamSliderNumericThumb;
						if (thumb == null)
							return;
						thumb.Tag = color;
					}

					// The brush is rebuilt only on request. UpdateBrushFromUI calls this without
					// the flag, which avoids re-entering itself.
					if (updateBrush)
						UpdateBrushFromUI();
				}
				finally
				{
					this._suspendNotifyPropertyChange = false;
				}
			}
		}
		#endregion //SetCurrentColorAndUpdateUI

		#region SetCurrentColorFromGradientSliderActiveThumb

		/// <summary>
		/// Loads the active stop's color into the pickers without rebuilding the brush. Nothing
		/// happens when no thumb is active.
		/// </summary>
		private void SetCurrentColorFromGradientSliderActiveThumb()
		{
			XamSliderNumericThumb activeThumb = this._gradientStopsSlider.ActiveThumb as XamSliderNumericThumb;
			if (activeThumb == null)
				return;
			this.SetCurrentColorAndUpdateUI((Color)activeThumb.Tag, false);
		}
		#endregion //SetCurrentColorFromGradientSliderActiveThumb

		#region SetRGBValuesToCurrentColor

		/// <summary>
		/// Writing each byte property fires its callback only if the value changed. Callers set the
		/// suspend flag so those callbacks do not rebuild CurrentColor from half-updated channels.
		/// </summary>
		private void SetRGBValuesToCurrentColor()
		{
			this.Red = this.CurrentColor.R;  
			this.Blue = this.CurrentColor.B; 
			this.Green = this.CurrentColor.G;
			this.Alpha = this.CurrentColor.A;
		}
		#endregion //SetRGBValuesToCurrentColor

		#region SetHSLValuesToCurrentColor

		/// <summary>
		/// While _suspendHSLNotify is set, H, S and L keep the values the user dragged to, rather
		/// than the ones recomputed from the resulting Color.
		/// </summary>
		private void SetHSLValuesToCurrentColor()
		{
			if (!this._suspendHSLNotify)
			{
				HSL hslFromColor	= Synetors.HSL.FromColor(this.CurrentColor);
				this.H				= hslFromColor.H;
				this.L				= hslFromColor.L;
				this.S				= hslFromColor.S;
			}
		}
		#endregion //SetHSLValuesToCurrentColor
  
		#region SetCMYKValuesToCurrentColor

		/// <summary>
		/// Overwrites C, M, Y and K from CurrentColor. The callers guard against the resulting
		/// callbacks by setting the suspend flag.
		/// </summary>
		private void SetCMYKValuesToCurrentColor()
		{
			CMYK cmykFromColor = CMYK.FromColor(this.CurrentColor);
			C = cmykFromColor.C;
			M = cmykFromColor.M;
			Y = cmykFromColor.Y;
			K = cmykFromColor.K;
		}
		#endregion //SetCMYKValuesToCurrentColor
  
		#region SetHueSelector

		/// <summary>
		/// Places the hue selector at the same fraction of the rectangle's height as H is of 360. A
		/// NaN height is treated as 0, which puts the selector at the top.
		/// </summary>
		private void SetHueSelector(double hue)
		{
			if (this._hueRectangle != null)
			{
                double height = double.IsNaN(this._hueRectangle.ActualHeight) ? 0 : this._hueRectangle.ActualHeight;

				double putinPosition		= (hue / 360.0 * height);

				this._hueSelectorGrid.SetValue(Canvas.TopProperty, putinPosition);
			}
		}
		#endregion //SetHueSelector

		#region SetLightnessSelector (colour)

		/// <summary>
		/// Places the selector on the shading area, with S/100 across from the left and B/100 up
		/// from the bottom. Example: S = 50 and B = 75 on a 200×100 rectangle give left 100 and top
		/// 25.
		/// </summary>
		private void SetLightnessSelector(Synetors.HSB color)
		{
			if (this._shadingCanvas != null)
			{
				double saturation	= color.S / 100.0;
				double brightness	= color.B / 100.0;

				if (!double.IsNaN(this._colorSamplingRectangle.ActualHeight))
				{

					double height		= this._colorSamplingRectangle.ActualHeight;
					double width		= this._colorSamplingRectangle.ActualWidth;

					double left			= width * saturation;
					double top			= (height - (height * brightness));

					// The offset is half the selector's ActualHeight on both axes, which centres a
					// square selector on the chosen point.
					this._lightnessSelectorCanvas.SetValue(Canvas.LeftProperty, left - this._lightnessSelectorCanvas.ActualHeight / 2);
					this._lightnessSelectorCanvas.SetValue(Canvas.TopProperty, top - this._lightnessSelectorCanvas.ActualHeight / 2);
				}
			}
		}
		#endregion //SetLightnessSelector (colour)

		#region SetLightnessSelector (x. y)

		/// <summary>
		/// Used while dragging on the shading canvas. The position is truncated to whole pixels
		/// before it is centred the same way as the color-based overload.
		/// </summary>
		private void SetLightnessSelector(double x, double y)
		{
			int pX = (int)x;
			int pY = (int)y;

			this._lightnessSelectorCanvas.SetValue(Canvas.LeftProperty, pX - this._lightnessSelectorCanvas.ActualHeight / 2);
			this._lightnessSelectorCanvas.SetValue(Canvas.TopProperty, pY - this._lightnessSelectorCanvas.ActualHeight / 2);

		}

		#endregion //SetLightnessSelector (x. y)

		#region UpdateActiveGradientStopFromCurrentColor

		/// <summary>
		/// Writes CurrentColor into the active thumb's Tag and its visible background, then
		/// rebuilds the brush from all thumbs. Nothing happens outside gradient mode or when no
		/// thumb is active.
		/// </summary>
		private void UpdateActiveGradientStopFromCurrentColor()
		{
			if (!this.IsGradientBrush)
				return;

			var activeThumb = this._gradientStopsSlider.ActiveThumb as XamSliderNumericThumb;
			if (activeThumb == null)
				return;
			activeThumb.Tag = this.CurrentColor;
			activeThumb.Background = new SolidColorBrush(this.CurrentColor);

			this.UpdateBrushFromUI();
		}
		#endregion //UpdateActiveGradientStopFromCurrentColor

		#region UpdateBrushFromUI

		private void UpdateBrushFromUI()
		{
			// Either guard means a sync is already running in one direction. Rebuilding here would
			// replace SelectedBrush in the middle of that sync.
			if (this._isUpdatingUIFromBrush || this._isUpdatingBrushFromUI)
				return;
			_isUpdatingBrushFromUI = true;

			try
			{
				// The flags are checked in priority order: null first, then gradient, then solid.
				if (IsNullBrush)
				{
					SelectedBrush = null;
				}
				else if	(IsGradientBrush)
				{
					// A gradient needs stops. An empty slider is seeded with black at offset 0 and
					// an active white stop at offset 1.
					if (this._gradientStopsSlider.Thumbs.Count < 1)
					{
						this._gradientStopsSlider.Thumbs.Add(CreateSliderThumb(Colors.Black, 0, false));
						this._gradientStopsSlider.Thumbs.Add(CreateSliderThumb(Colors.White, 1, true));
					}
					
					// The pickers follow the active stop before the brush is rebuilt, so the
					// colors shown match the stop being edited.
					SetCurrentColorFromGradientSliderActiveThumb();

					// When no gradient kind is selected, an existing radial brush stays radial.
					// Anything else becomes a horizontal linear gradient.
					if (!this.IsLinearGradientBrush && !this.IsRadialGradientBrush)
					{
						if (this.SelectedBrush is RadialGradientBrush)
							this.IsRadialGradientBrush = true;
						else
						{
							this.IsLinearGradientBrush = true;
							this.IsHorizontalLinearGradientBrush = true;
						}
					}

					// A new brush object is built on every call instead of editing SelectedBrush
					// in place. Assigning it therefore always raises the SelectedBrush change
					// callback.
					if (this.IsLinearGradientBrush)
					{
						LinearGradientBrush gradientBrush = new LinearGradientBrush();
						this.UpdateBrushGradientStopsFromSlider(this._gradientStopsSlider, gradientBrush);

						if (this.IsHorizontalLinearGradientBrush)
						{
							gradientBrush.StartPoint = new Point(0, 0);
							gradientBrush.EndPoint = new Point(1, 0);
						}
						else
						{
							gradientBrush.StartPoint = new Point(0, 0);
							gradientBrush.EndPoint = new Point(0, 1);
						}

						SelectedBrush = gradientBrush;
					}
					else
					{
						var radialGradientBrush = new RadialGradientBrush();
						this.UpdateBrushGradientStopsFromSlider(this._gradientStopsSlider, radialGradientBrush);
						SelectedBrush = radialGradientBrush;
					}

				}
				else
				{
					// For a solid brush, the new brush is followed by a UI refresh with
					// updateBrush left false, so the refresh cannot call back into this method.
					SelectedBrush = new SolidColorBrush(this.CurrentColor);
					SetCurrentColorAndUpdateUI(this.CurrentColor);
				}
			}
			finally
			{
				_isUpdatingBrushFromUI = false;
			}
		}
		#endregion //UpdateBrushFromUI

		#region UpdateColorFormat

		/// <summary>
		/// Refreshes the two channel sets the user did not just edit. The edited set is left as
		/// typed, and an unknown format changes nothing.
		/// </summary>
		private void UpdateColorFormat(ColorFormat colorSystem)
		{
			switch (colorSystem)
			{
				case ColorFormat.CMYK:
					this.SetHSLValuesToCurrentColor();
					this.SetRGBValuesToCurrentColor();
					break;

				case ColorFormat.RGB:
					this.SetHSLValuesToCurrentColor();
					this.SetCMYKValuesToCurrentColor();
					break;

				case ColorFormat.HSL:
					this.SetCMYKValuesToCurrentColor();
					this.SetRGBValuesToCurrentColor();
					break;

				default:
					break;
			}
		}
		#endregion //UpdateColorFormat

		#region UpdateColorSelectionAreas

		/// <summary>
		/// Repositions the hue selector, the sample fill and the lightness selector from
		/// CurrentColor. The whole update is skipped when the lightness selector part is absent.
		/// </summary>
		private void UpdateColorSelectionAreas()
		{
			if (this._lightnessSelectorCanvas != null)
			{
				this._lightnessSelectorCanvas.Visibility = Visibility.Hidden;
				this._lightnessSelectorCanvas.Visibility = Visibility.Visible;

				HSB hsbFromConverted = Synetors.HSB.FromColor(CurrentColor);

				this.SetHueSelector(hsbFromConverted.H);
				this.SetColorSamplingRectangleFill(hsbFromConverted);
				this.SetLightnessSelector(hsbFromConverted);
			}
		}
		#endregion //UpdateColorSelectionAreas

		#region UpdateBrushGradientStopsFromSlider

		/// <summary>
		/// Rewrites the brush's stops from the thumbs, in thumb order, and repaints each thumb from
		/// its Tag. The flag pair with UpdateSliderFromBrushGradientStops stops the two from
		/// feeding each other.
		/// </summary>
		private void UpdateBrushGradientStopsFromSlider(XamNumericRangeSlider slider, GradientBrush gradientBrush)
		{
			if (this._isUpdatingSliderFromGradientStops)
				return;

			if (gradientBrush == null || slider == null)
				return;

			if (!this._isUpdatingGradientStopsFromSlider)
			{
				this._isUpdatingGradientStopsFromSlider = true;
				try
				{
					// The existing stops are cleared before the thumbs are copied in, so the brush
					// ends up with exactly one stop per thumb.
					gradientBrush.GradientStops.Clear();

					foreach (XamSliderNumericThumb thumb in slider.Thumbs)
					{
						gradientBrush.GradientStops.Add(new GradientStop((Color)thumb.Tag, thumb.Value));
						thumb.Background = new SolidColorBrush((Color)thumb.Tag);
					}
				}
				finally
				{
					this._isUpdatingGradientStopsFromSlider = false;
				}
			}
		}
		#endregion //UpdateBrushGradientStopsFromSlider

		#region UpdateSliderBackgroundWithSampleGradient

		/// <summary>
		/// Shows the current gradient as the slider's track background. For a solid or null brush,
		/// the local value is cleared so the style's background applies again.
		/// </summary>
		private void UpdateSliderBackgroundWithSampleGradient()
		{
			if (this._gradientStopsSlider != null)
			{
				GradientBrush gradientBrush = this.SelectedBrush as GradientBrush;

				if (gradientBrush != null)
				{
					this._gradientStopsSlider.Background = GetSampleGradientBrushFromGradientBrush(gradientBrush);
				}
				else
				{
					this._gradientStopsSlider.ClearValue(Control.BackgroundProperty);
				}
			}
		}
		#endregion //UpdateSliderBackgroundWithSampleGradient

		#region UpdateSliderFromBrushGradientStops

		/// <summary>
		/// Rebuilds all thumbs from the brush's stops while keeping the same active position where
		/// possible. Example: if thumb 3 was active and the new brush has two stops, thumb 1
		/// becomes active.
		/// </summary>
		private void UpdateSliderFromBrushGradientStops(XamNumericRangeSlider slider, GradientBrush gradientBrush)
		{
			if (this._isUpdatingGradientStopsFromSlider)
				return;

			if (gradientBrush == null || slider == null)
				return;

			if (!this._isUpdatingSliderFromGradientStops)
			{
				this._isUpdatingSliderFromGradientStops = true;
				try
				{
					// The index is read before Clear, because the old thumb objects are discarded
					// and cannot be found afterwards.
					int activeIndex = slider.Thumbs.IndexOf(slider.ActiveThumb);
					slider.Thumbs.Clear();

					foreach (GradientStop gradientStop in gradientBrush.GradientStops)
					{
						slider.Thumbs.Add(CreateSliderThumb(gradientStop.Color, gradientStop.Offset));
					}

					// When no thumb was active before (index -1), the first new thumb is
					// activated. An empty brush leaves the slider with no thumbs.
					if (slider.Thumbs.Count > 0)
					{
						if (activeIndex > -1)
						{
							if (activeIndex >= slider.Thumbs.Count)
								activeIndex = Math.Max(0, slider.Thumbs.Count - 1);

							slider.ActiveThumb = slider.Thumbs[activeIndex];
						}
						else
							slider.Thumbs[0].IsActive = true;
					}
				}
				finally
				{
					this._isUpdatingSliderFromGradientStops = false;
				}
			}
		}
		#endregion //UpdateSliderFromBrushGradientStops

		#region UpdateUIFromBrush

		/// <summary>
		/// Mirrors SelectedBrush into the type flags, the slider thumbs and the colors. It does
		/// nothing before the template is loaded or while either sync direction is already running.
		/// </summary>
		private void UpdateUIFromBrush()
		{
			// While this method runs, the flag callbacks and UpdateBrushFromCurrentColor skip
			// their UI-to-brush work, so the incoming brush is not replaced.
			if (this._isUpdatingBrushFromUI || this._isUpdatingUIFromBrush || !this._isTemplateLoaded)
				return;

			this._isUpdatingUIFromBrush = true;
			try
			{
				#region BrushType

				// Brush types other than solid, linear or radial are treated the same as null.
				if (this.SelectedBrush == null)
				{
					this.BrushType = BrushType.None;
					this.IsNullBrush = true;
				}
				else if (this.SelectedBrush is SolidColorBrush)
					this.BrushType = BrushType.Solid;
				else if (this.SelectedBrush is LinearGradientBrush)
					this.BrushType = BrushType.LinearGradient;
				else if (SelectedBrush is RadialGradientBrush)
					this.BrushType = BrushType.RadialGradient;
				else
				{
					this.BrushType = BrushType.None;
					this.IsNullBrush = true;
				}

				#endregion //BrushType

				#region Brush / Is...Brush

				// The Is…Brush flags are set to match the type. Their callbacks only raise
				// PropertyChanged here, because _isUpdatingUIFromBrush is set.
				switch (this.BrushType)
				{
					case BrushType.None:
						this.IsLinearGradientBrush = false;
						this.IsRadialGradientBrush = false;
						this.IsSolidColorBrush = false;
						this.IsGradientBrush = false;
						break;

					case BrushType.Solid:
						this.IsLinearGradientBrush = false;
						this.IsRadialGradientBrush = false;
						this.IsSolidColorBrush = true;
						this.IsGradientBrush = false;
						break;

					case BrushType.LinearGradient:
						this.IsLinearGradientBrush = true;
						this.IsRadialGradientBrush = false;
						this.IsSolidColorBrush = false;
						this.IsGradientBrush = true;

						LinearGradientBrush linearGradientBrush = this.SelectedBrush as LinearGradientBrush;

						bool isVertical = false;
						bool isHorizontal = false;

						// A horizontal brush has X going from 0 to 1 (or 1 to 0) at equal Y; a
						// vertical brush is the same with the axes swapped. Anything else, such as
						// (0,0)→(1,1), leaves both flags false.
						Point start = linearGradientBrush.StartPoint;
						Point end = linearGradientBrush.EndPoint;

						// Horizontal linear brush
						if ((start.X == 0d && end.X == 1d || start.X == 1d && end.X == 0d) && start.Y == end.Y)
							isHorizontal = true;
						else if ((start.Y == 0d && end.Y == 1d || start.Y == 1d && end.Y == 0d) && start.X == end.X)
							isVertical = true;

						this.IsHorizontalLinearGradientBrush = isHorizontal;
						this.IsVerticalLinearGradientBrush = isVertical;
						break;

					case BrushType.RadialGradient:
						this.IsLinearGradientBrush = false;
						this.IsRadialGradientBrush = true;
						this.IsSolidColorBrush = false;
						this.IsGradientBrush = true;
						break;

				}

				#endregion //Brush / Is...Brush

				#region Active Gradient Stop

				// For gradients, the active stop's color is loaded into the pickers once the
				// thumbs are rebuilt.
				if (IsGradientBrush)
				{
					this.UpdateSliderFromBrushGradientStops(this._gradientStopsSlider, this.SelectedBrush as GradientBrush);

					// A preset active index, if it fits, overrides the position kept by
					// UpdateSliderFromBrushGradientStops.
					if (InitialGradientStopsSliderActiveThumbIndex > -1 && InitialGradientStopsSliderActiveThumbIndex < _gradientStopsSlider.Thumbs.Count)
						_gradientStopsSlider.ActiveThumb = _gradientStopsSlider.Thumbs[InitialGradientStopsSliderActiveThumbIndex];

					var thumb = this._gradientStopsSlider.ActiveThumb as XamSliderNumericThumb;

					if (thumb != null)
					{
						// During a stop reversal, only CurrentColor follows the active stop, and
						// InitialColor keeps its value.
						if (_isReversingGradientStops)
							this.CurrentColor = (Color)thumb.Tag;
						else
						{
							this.InitialColor = (Color)thumb.Tag;
							this.CurrentColor = this.InitialColor;
						} 
					}
				}
				else
				{
					// A null or unsupported brush shows as transparent, while a solid brush shows
					// its own color.
					Color color = Colors.Black;

					if (this.SelectedBrush is SolidColorBrush)
						color = ((SolidColorBrush)this.SelectedBrush).Color;
					else
						color = Colors.Transparent;

					// With a preset initial color, the InitialColor swatch keeps that preset while
					// the pickers show the brush's actual color.
					if (InitialInitialColor != null)
					{
						this.InitialColor = InitialInitialColor.Value;
						this.CurrentColor = color;
					}
					else
					{
						this.InitialColor = color;
						this.CurrentColor = this.InitialColor;
					}

					// For a non-gradient brush, the preset stops are added as thumbs so that a
					// later switch to gradient reuses them.
					if (this.InitialGradientStopsSliderGradientStops != null && this.InitialGradientStopsSliderGradientStops.Count > 0)
					{
						foreach (GradientStop gradientStop in this.InitialGradientStopsSliderGradientStops)
						{
							this._gradientStopsSlider.Thumbs.Add(CreateSliderThumb(gradientStop.Color, gradientStop.Offset));
						}
					}
				}

				#endregion Active Gradient Stop

				// Set values for CMYK, HSL, & RGB
				this.SetCMYKValuesToCurrentColor();
				// These writes run under _isUpdatingUIFromBrush, so the resulting CurrentColor
				// sync does not write back into SelectedBrush.
				this.SetHSLValuesToCurrentColor();
				this.SetRGBValuesToCurrentColor();

				// Update color selection ares
				this.UpdateColorSelectionAreas();
			}
			finally
			{
				this._isUpdatingUIFromBrush = false;
			}
		}
		#endregion //UpdateUIFromBrush
		#endregion //Private Methods

		#region Event Handlers

		/// <summary>
		/// Runs when the slider's ActiveThumb changes. In gradient mode, the newly active stop's
		/// color is loaded into the pickers and the InitialColor swatch.
		/// </summary>
		void GradientStopsSlider_ActiveThumbChanged()
		{
			if (!this.IsGradientBrush)
				return;

			if (this._gradientStopsSlider.ActiveThumb != null)
			{
				this.InitialColor = (Color)this._gradientStopsSlider.ActiveThumb.Tag;
			}

			this.SetCurrentColorFromGradientSliderActiveThumb();
		}

		/// <summary>
		/// Releasing the Delete key on the slider removes the active stop, provided more than two
		/// stops remain. At least two stops are always kept.
		/// </summary>
		void GradientStopsSlider_KeyUp(object sender, KeyEventArgs e)
		{
			var slider = sender as XamNumericRangeSlider;
			if (e.Key == Key.Delete && slider != null && slider.Thumbs.Count > 2 && slider.ActiveThumb != null)
			{
				int activeIndex = slider.Thumbs.IndexOf(slider.ActiveThumb);
				slider.Thumbs.Remove(slider.ActiveThumb);
				
				this.UpdateBrushGradientStopsFromSlider(slider, this.SelectedBrush as GradientBrush);

				// Example: with four thumbs and the last one (index 3) removed, three remain, so
				// index 3 is clamped to 2 and the new last thumb becomes active.
				if (activeIndex >= slider.Thumbs.Count)
					activeIndex = Math.Max(0, slider.Thumbs.Count - 1);
				slider.ActiveThumb = slider.Thumbs[activeIndex];
			}
		}

		/// <summary>
		/// Moving a thumb changes its Value, so the brush is rebuilt to pick up the new offset.
		/// </summary>
		void GradientStopsSlider_ThumbValueChanged(object sender, ThumbValueChangedEventArgs<double> e)
		{
			this.UpdateBrushFromUI();
		}

		/// <summary>
		/// Clicking the track adds a stop at the clicked offset using the current color and makes
		/// it active. The brush is then rebuilt.
		/// </summary>
		void GradientStopsSlider_TrackClick(object sender, TrackClickEventArgs<double> e)
		{
			XamSliderNumericThumb thumb = CreateSliderThumb(CurrentColor, e.Value);
			this._gradientStopsSlider.Thumbs.Add(thumb);
			thumb.IsActive = true;

			// The slider becomes a focus scope before the new thumb takes focus, so the thumb can
			// hold keyboard focus and receive the Delete key handled in GradientStopsSlider_KeyUp.
			FocusManager.SetIsFocusScope(this._gradientStopsSlider, true);

			this._gradientStopsSlider.Focus();
			thumb.Focus();
			this.UpdateBrushFromUI();
		}

		/// <summary>
		/// The release position is applied as a final sample before the drag ends and the mouse is
		/// let go.
		/// </summary>
		void HueRectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			this.ProcessHueRectangleMouseEvent(e);
			this._hueMouseDown = false;
			this._hueRectangle.ReleaseMouseCapture();
		}

		/// <summary>
		/// Pressing the mouse here ends any shading drag and starts a hue drag, sampling the
		/// pressed point at once.
		/// </summary>
		void HueRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this._shadingMouseDown = false;
			this._hueMouseDown = true;
			this.ProcessHueRectangleMouseEvent(e);
		}

		void HueRectangle_MouseMove(object sender, MouseEventArgs e)
		{
			if (this._hueMouseDown)
			{
				// The mouse is captured on the first move of a drag. Moves outside the rectangle
				// still arrive and are clamped to its edges.
				this._hueRectangle.CaptureMouse();
				this.ProcessHueRectangleMouseEvent(e);
			}
		}

		/// <summary>
		/// Clicking the initial-color swatch restores its color as the current color and rebuilds
		/// the brush.
		/// </summary>
		void InitialColorRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			Rectangle rect = sender as Rectangle;
			if (rect != null)
				this.SetCurrentColorAndUpdateUI((rect.Fill as SolidColorBrush).Color, true);
		}

		#region ProcessHueRectangleMouseEvent

		void ProcessHueRectangleMouseEvent(MouseEventArgs e)
		{

			Point point			= e.GetPosition(this._hueRectangle);
			// Y is clamped to the range 0 to ActualHeight, so dragging beyond either edge pins the
			// selector at that edge.
			double YPosition	= point.Y < 0 ? 0 : 
								point.Y > this._hueRectangle.ActualHeight ? 
									this._hueRectangle.ActualHeight : point.Y;

			this.SetColorSamplingRectangleFill(YPosition);
			this._hueSelectorGrid.SetValue(Canvas.TopProperty, YPosition);

			// Suspend HSL notification
			this._suspendHSLNotify = true;
			try
			{
				// Example: Y = 50 on a 200-pixel rectangle gives H = 90. Because _suspendHSLNotify
				// is set, this write does not trigger ProcessHSLValueChanged; CurrentColor is
				// built directly from the current H, S and L instead.
				this.H			= YPosition / this._hueRectangle.ActualHeight * (double)360;
				this.CurrentColor = new HSL() { Alpha = this.Alpha, H = this.H, S = this.S, L = this.L }.ToColor();
			}
			finally
			{ this._suspendHSLNotify = false; }
		}

		/// <summary>
		/// Converts a point on the shading canvas into S and L. X gives a fraction of the width,
		/// and Y gives a brightness that is 1 at the top and 0 at the bottom.
		/// </summary>
		void ProcessShadingCanvasMouseEvent(MouseEventArgs e)
		{
			Point shadingPoint	= e.GetPosition(this._shadingCanvas);
            
			double xPosition	= shadingPoint.X < 0 ? 0 : 
									shadingPoint.X > this._shadingCanvas.ActualWidth ?
									this._shadingCanvas.ActualWidth : 
									shadingPoint.X;

			double yPosition	= shadingPoint.Y < 0 ? 0 : 
									shadingPoint.Y > this._shadingCanvas.ActualHeight ?
									this._shadingCanvas.ActualHeight : 
									shadingPoint.Y;

			// Only alpha and H are carried over. S and L are computed below from the pointer
			// position.
			HSL hslColor		= new HSL() { Alpha = this.CurrentColor.A, H = this.H };


			// Suspend HSL notification
			this._suspendHSLNotify = true;
            
			try
			{
				// The shading position is converted into an S and L value. Example: x = 100 and y
				// = 25 on a 200×100 canvas give propS 0.5 and brightness 0.75. That leads to dT
				// 1.125, dS 0.375 and light 0.5625.
				double propS	= xPosition / this._shadingCanvas.ActualWidth;
				double brightness = 1 - yPosition / this._shadingCanvas.ActualHeight;
                
				double dT		= (2 - propS) * brightness;
				double dS		= propS * brightness;
                
				double tmpS		= 0;

				double light	= dT / 2;

				// The divisor depends on whether dT is above 1: it is dT when dT ≤ 1, and 2 − dT
				// otherwise. In the example this gives 0.375 / 0.875 ≈ 0.4286. When dS is 0 (left
				// edge or bottom row), S stays 0 and no division happens.
				if (dS != 0)
				{
					tmpS		= dS / (dT <= 1 ? dT : 2 - dT);
				}

				// Both results are clamped to 0–1 and then scaled to 0–100. In the example, S ≈
				// 42.86 and L = 56.25.
				this.S = hslColor.S = Math.Min(1d, Math.Max(0, tmpS)) * 100;
				this.L = hslColor.L = Math.Min(1d, Math.Max(0, light)) * 100;
                

				// Capture is taken here rather than in the down handler, so it is in place from
				// the first sample and keeps following the drag outside the canvas.
				this._shadingCanvas.CaptureMouse();
                
				this.SetLightnessSelector(xPosition, yPosition);

				Color currentColor		= hslColor.ToColor();
				this.CurrentColor	= currentColor;
			}
			finally
			{ this._suspendHSLNotify = false; }
		} 
		#endregion //ProcessHueRectangleMouseEvent

		#region ReverseStopsButton_Click

		/// <summary>
		/// Mirrors every stop across the slider, so offset v becomes |v − 1|. For example, 0.25
		/// becomes 0.75 and the ends 0 and 1 swap. The brush's stops are then rewritten from the
		/// thumbs.
		/// </summary>
		void ReverseStopsButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsGradientBrush && this.SelectedBrush is GradientBrush)
			{
				this._isReversingGradientStops = true;
				try
				{
					foreach (XamSliderNumericThumb thumb in this._gradientStopsSlider.Thumbs)
					{
						thumb.Value = Math.Abs(thumb.Value - 1);
					}

					this.UpdateBrushGradientStopsFromSlider(this._gradientStopsSlider, this.SelectedBrush as GradientBrush);
				}
				finally
				{
					this._isReversingGradientStops = false;
				}
			}
		}

		#endregion //ReverseStopsButton_Click

		#region ShadingCanvas_MouseLeftButtonUp

		/// <summary>
		/// Ends the shading drag; moves after this are ignored until the next press.
		/// </summary>
		void ShadingCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			this._shadingMouseDown = false;
			this._shadingCanvas.ReleaseMouseCapture();
		}
		#endregion //ShadingCanvas_MouseLeftButtonUp

		#region ShadingCanvas_MouseLeftButtonDown

		/// <summary>
		/// Pressing here cancels any hue drag and samples the pressed point at once.
		/// </summary>
		void ShadingCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this._shadingMouseDown = true;
			this._hueMouseDown = false;
			this.ProcessShadingCanvasMouseEvent(e);
		}
		#endregion //ShadingCanvas_MouseLeftButtonDown

		#region ShadingCanvas_SizeChanged

		/// <summary>
		/// The selector positions depend on the parts' actual sizes, which are 0 before layout.
		/// Each resize places them again, based on InitialColor.
		/// </summary>
		void ShadingCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			HSB hsbFromConverted = Synetors.HSB.FromColor(this.InitialColor);

			this.SetHueSelector(hsbFromConverted.H);
			this.SetColorSamplingRectangleFill(hsbFromConverted);
			this.SetLightnessSelector(hsbFromConverted);     
		}
		#endregion //ShadingCanvas_SizeChanged

		#region ShadingCanvas_MouseMove

		/// <summary>
		/// Moves only update the color while the button is held down on the canvas.
		/// </summary>
		void ShadingCanvas_MouseMove(object sender, MouseEventArgs e)
		{	
			if (this._shadingMouseDown)
			{
				this.ProcessShadingCanvasMouseEvent(e);
			}
		}
		#endregion //ShadingCanvas_MouseMove
		#endregion //Event Handlers

		#region Interfaces

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property value changes
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			// Handlers are stored in _propertyChanged, which RaisePropertyChanged and
			// OnPropertyChanged check before raising.
			add { _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value); }
			remove { _propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value); }
		}

		#endregion //INotifyPropertyChanged Members

		#endregion //Interfaces

		#region PropertyChanged

		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Does nothing when no handler is attached.
			if (_propertyChanged != null)
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		} 
		#endregion //PropertyChanged
	}
}
