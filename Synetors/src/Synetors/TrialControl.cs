/*
 * Builds a watermark element that ignores the mouse. The constructor parses a XAML template,
 * filled with three lookup strings, into a tree nested as this control, then a ContentControl,
 * then a Border. It also prepares a fixed FormattedText message. The static constructor pins size,
 * opacity, clip, transform and visibility on this type through coerce callbacks. MeasureOverride
 * and OnRender both read that FormattedText, so it must exist before layout or rendering runs.
 * OnRender draws a rounded light panel with the message beneath the XAML tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors
{
	/// <summary>
	/// Supports a watermark which alerts the user that they are using a trial version of the product and not a properly licensed version.
	/// </summary>

	internal class TrialControl : ContentControl
	{
		/// <summary>
		/// Holds the parsed XAML tree and becomes this control's Content, giving one extra layer
		/// between the control and the template.
		/// </summary>
		private ContentControl _cc;

		// Cached formattedText, better performance.
		[ThreadStatic]
		FormattedText _FormattedText;
		
		#region Construction/Init



		/// <summary>
		/// These overrides apply to TrialControl and its subclasses. Each callback ignores the
		/// incoming value, so setting Width to 200 coerces to NaN (auto size), and setting Opacity
		/// to 0 coerces back to 0.6.
		/// </summary>
		static TrialControl()
		{
			// Block output properties that could make the watermark not accessible

			UIElement.ClipProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceNull));
			// NaN for Height and Width leaves the size to layout and content.
			FrameworkElement.HeightProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceDimension));
			UIElement.OpacityProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceOpactity));
			UIElement.OpacityMaskProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceNull));
			FrameworkElement.LayoutTransformProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceTransform));
			FrameworkElement.MinWidthProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceMinDimension));
			FrameworkElement.MinHeightProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceMinDimension));
			FrameworkElement.MaxWidthProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceMaxDimension));
			FrameworkElement.MaxHeightProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceMaxDimension));
			UIElement.RenderTransformProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceTransform));
			UIElement.VisibilityProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceVisibility));
			FrameworkElement.WidthProperty.OverrideMetadata(typeof(TrialControl), new FrameworkPropertyMetadata(null, CoerceDimension));
		}

		/// <summary>
		/// Order matters here: the message text is prepared before layout can call MeasureOverride,
		/// and Content is assigned once the tree is fully built.
		/// </summary>
		public TrialControl()
		{
			// Stretch lets the nested content fill the full width it is given, so the right
			// alignment set below can push the template to the right edge.
			this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;

			_cc = new ContentControl();
			_cc.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;

			// Placeholders are already replaced, so the text is complete XAML ready to parse.
			string xamlText = GetTrialWatermarkXaml();

			FrameworkElement root;
			using (System.IO.Stream s = new System.IO.MemoryStream())
			{
				// The buffer size is the string's character count. Flush pushes the buffered bytes
				// into the MemoryStream before it is read.
				System.IO.StreamWriter sw = new System.IO.StreamWriter(s, System.Text.Encoding.UTF8, xamlText.Length);
				sw.Write(xamlText);
				sw.Flush();
				// Rewinding is required because writing leaves the position at the end, and Load
				// would otherwise read nothing.
				s.Position = 0;
				// The template's root is a Grid, so the cast succeeds. Malformed markup throws
				// here and stops construction.
				root = (FrameworkElement)System.Windows.Markup.XamlReader.Load(s);
			}
			if (_FormattedText == null)
			{
				// The default FontFamily, normal style, weight and stretch, and 12 pt size decide
				// the measured Width and Height that layout and rendering depend on.
				Typeface typeface = new Typeface(new System.Windows.Media.FontFamily(), System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);
				double fontSize = 12.0;
				// This message is a fixed literal and does not come from the lookup used for the
				// XAML texts.
				string message = "Unlicensed Trial - To Purchase Visit - Synetors.com";
				System.Windows.Media.Brush brush = new System.Windows.Media.SolidColorBrush(Color.FromArgb(255, 0, 0, 0));

				// Invariant culture and left-to-right flow keep the measured text size the same
				// under every UI culture.
				_FormattedText = new FormattedText(message, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface, fontSize, brush);
			}
			// Right alignment keeps the template at the right edge when the control is stretched
			// wider than the template.
			root.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;

			Border wrapperBorder = new Border();
			wrapperBorder.Child = root;

			_cc.Content = wrapperBorder;

			this.Content = _cc;

			// Disabling hit testing lets mouse input pass through to elements underneath. The
			// opacity matches the value CoerceOpactity enforces.
			this.IsHitTestVisible = false;
			this.Opacity = .6;
		}


		#endregion //Construction/Init

		#region Coerce Methods

		// Stops these properties from being set incorrectly
		private static object CoerceDimension(DependencyObject target, object value) { return double.NaN; }
		/// <summary>
		/// Min is forced to 0 and Max to infinity, so no size limit can be imposed.
		/// </summary>
		private static object CoerceMinDimension(DependencyObject target, object value) { return 0.0; }
		private static object CoerceMaxDimension(DependencyObject target, object value) { return double.PositiveInfinity; }
		private static object CoerceNull(DependencyObject target, object value) { return null; }

		private static object CoerceOpactity(DependencyObject target, object value) { return .6; }
		private static object CoerceTransform(DependencyObject target, object value) { return Transform.Identity; }
		/// <summary>
		/// Hidden or Collapsed never take effect; the value is replaced by the boxed Visible value
		/// from KnownBoxes.
		/// </summary>
		private static object CoerceVisibility(DependencyObject target, object value) { return KnownBoxes.VisibilityVisibleBox; }

		#endregion //Coerce Methods

		#region MeasureOverride



		protected override Size MeasureOverride(Size constraint)
		{
			// The base pass measures the XAML tree. The extra 12 and 10 equal the left+right and
			// top+bottom padding in OnRender. Example: text 300x16 needs 312x26; if the content
			// wants 400x32, the result is 400x32.
			Size desiredSize = base.MeasureOverride(constraint);

			// Make sure we account for our custom containers padding
			var requiredSize = new Size(_FormattedText.Width + 12, _FormattedText.Height + 10);

			// Return which ever is larger
			return new Size(Math.Max(desiredSize.Width, requiredSize.Width), Math.Max(desiredSize.Height, requiredSize.Height));
		}


		#endregion //MeasureOverride
		#region OnRender

		protected override void OnRender(DrawingContext drawingContext)
		{
			// Opaque light gray (245,245,245), created again on each render.
			System.Windows.Media.Brush backgroundBrush = new System.Windows.Media.SolidColorBrush(Color.FromArgb(255, 245, 245, 245));

			// Calculate padding around the text
			double textWidth = _FormattedText.Width;
			double textheight = _FormattedText.Height;
			// Left 6, top 4, right 6, bottom 6; these must stay in step with the +12/+10 in
			// MeasureOverride, or the panel may be clipped.
			var borderPadding = new Thickness(6, 4, 6, 6);

			// Example: 300x16 text gives a 312x26 panel at the origin with corner radii of 6.
			var size = new Size(
					textWidth + borderPadding.Left + borderPadding.Right,
					textheight + borderPadding.Top + borderPadding.Bottom);
			Point loc = new Point(0.0, 0.0);
			drawingContext.DrawRoundedRectangle(backgroundBrush, null, new Rect(loc, size), 6, 6);

			// Offsetting the origin by the left and top padding puts the text at (6,4), inside the
			// panel.
			loc.X += borderPadding.Left;
			loc.Y += borderPadding.Top;
			drawingContext.DrawText(_FormattedText, loc);
		}

		#endregion //OnRender

		#region GetTrialWatermarkXaml

		/// <summary>
		/// The template holds placeholders {0}, {1} and {2} for String.Format. Any literal brace
		/// added to the markup would have to be doubled, or formatting throws.
		/// </summary>
		private string GetTrialWatermarkXaml()
		{
			string xamlString =
		      @"<Grid  
              xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""           
              xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""         
              Height=""32"">   
              <Grid.ColumnDefinitions> 
              <ColumnDefinition Width=""32""/> 
              <ColumnDefinition Width=""Auto""/> 
              <ColumnDefinition Width=""Auto""/> 
              <ColumnDefinition Width=""Auto""/> 
              <ColumnDefinition Width=""Auto""/> 
              <ColumnDefinition Width=""Auto""/> 
              </Grid.ColumnDefinitions> 
              <Rectangle Grid.Column=""1"" Grid.ColumnSpan=""5"" Fill=""#FF141414""/> 
              <!-- IG Logo-->
              <Grid Width=""32"" Height=""32"">
                 <Path  Data=""M 0 0 L 32 0 L 32 32 L 0 32 L 0 0 Z"" Fill=""#0099ff""/>
                 <Path  Data=""M 23 6 L 12 6 L 12 16 L 17 16 L 17 11 L 22 11 L 22 21 L 10 21 L 10 13 L 5 13 L 5 22 C 5 23.8064 6.1765 26 8 26 L 27 26 L 27 9 C 27 7.1936 24.8236 6 23 6 ZM 10 11 L 10 6 L 5 6 L 5 11 L 10 11 Z"" Fill=""#ffffff""/>
              </Grid>
              <!-- Trial-->
                 <TextBlock Grid.Column=""2"" FontSize=""14"" FontFamily=""Segoe UI"" FontWeight=""SemiBold"" Foreground=""#ffffffff"" TextAlignment=""Left"" VerticalAlignment=""Center"" Margin=""10 0 10 0"" >
                     <Run>{0}</Run>
                 </TextBlock>
              <!-- Vertical Line-->
                 <Border Grid.Column=""3"" Background=""#FFCDCDCD"" HorizontalAlignment=""Center"" Width=""1"" VerticalAlignment=""Stretch"" Margin=""0 8"" />
              <!-- To Purchase Visit-->
                 <TextBlock Grid.Column=""4"" FontSize=""12"" FontFamily=""Segoe UI"" Foreground=""#FFCDCDCD"" TextAlignment=""Left"" VerticalAlignment=""Center"" Margin=""10 0 0 0"" >
              	    <Run>{1}</Run>
                 </TextBlock>
              <!-- synetors.com /jp.synetors.com-->
                 <TextBlock Grid.Column=""5"" FontSize=""12"" FontFamily=""Segoe UI"" Foreground=""#FFCDCDCD"" TextAlignment=""Left"" VerticalAlignment=""Center"" Margin=""3 0 10 0"" >
              	    <Run>{2}</Run>
                 </TextBlock>
	     </Grid>";
			// The three lookups fill the three Run elements in column order: columns 2, 4 and 5.
			return String.Format(xamlString, SR.GetString("TrialVersion"), SR.GetString("TrialPrompt_1"), SR.GetString("TrialPrompt_2"));
		}

		#endregion GetTrialWatermarkXaml
	}

}
