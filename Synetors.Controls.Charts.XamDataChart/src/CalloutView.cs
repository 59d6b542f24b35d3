/*
 * A Grid that draws one callout: a leader Line toward TargetPoint and a Border holding a
 * horizontal StackPanel with an optional badge (a bordered Image) followed by a TextBlock. Most
 * public properties forward straight to those child elements. Changes to text, target or leader
 * visibility re-run UpdateLeader, which sizes the box through CalloutViewHelper and shifts the
 * border's margin so the box sits where the leader ends. Badge size and thickness changes
 * recompute the inner image size and clip, and a badge image path is requested through ImageLoader
 * and decoded when a load for the still-current path completes. GetSize reports the space the
 * content needs, and Export copies the drawn parts into rectangles for a visual-data export.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;

namespace Synetors.Controls.Charts {
	internal class CalloutView : Grid {
		#region static

		/// <summary>
		/// Counts constructed views, starting at -1 so the first view brings it to 0.
		/// </summary>
		private static int ID = -1;

		#endregion

		#region built-ins

		public CalloutView()
			: base() {
			CalloutView.ID++;

			// The line is added first, so in the Grid it is drawn beneath the border added later.
			_line = new Line();
			_line.IsHitTestVisible = false;
			_line.Stroke = new SolidColorBrush(Colors.Black);
			_line.StrokeThickness = 2;
			this.Children.Add(_line);

			TextBlock text = new TextBlock();

			Border border = new Border();

			// Defaults of 30x30, yellow fill, red brush and zero border hold until the badge
			// properties are set.
			_badgeShape = new Border();
			_badgeShape.Width = 30;
			_badgeShape.Height = 30;
			_badgeShape.Margin = new Thickness(0, 0, 0, 0);
			_badgeShape.Background = new SolidColorBrush(Colors.Yellow);
			_badgeShape.BorderBrush = new SolidColorBrush(Colors.Red);
			_badgeShape.BorderThickness = new Thickness(0);
			_badgeShape.CornerRadius = new CornerRadius( 0);

			_badgeImage = new Image();
			_badgeImage.Width = 30;
			_badgeImage.Height = 30;
			_badgeImage.Margin = new Thickness(0, 0, 0, 0);
			_badgeImage.UseLayoutRounding = false;
			_badgeImage.IsHitTestVisible = false;
			_badgeImage.Stretch = Stretch.Fill;

			StackPanel panel = new StackPanel();
			panel.Margin = new Thickness(0, 0, 0, 0);
			panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
			panel.HorizontalAlignment = HorizontalAlignment.Left;
			panel.VerticalAlignment = VerticalAlignment.Top;

			// The badge precedes the text in the horizontal panel, which is why BadgeGap is
			// applied as the badge's right margin.
			_badgeShape.Child = _badgeImage;

			panel.Children.Add(_badgeShape);
			panel.Children.Add(text);
			border.Child = panel;
			this.Children.Add(border);

			_text = text;
			_text.IsHitTestVisible = false;
			_text.HorizontalAlignment = HorizontalAlignment.Left;
			_text.VerticalAlignment = VerticalAlignment.Center;
			_text.TextAlignment = TextAlignment.Left;

			_border = border;
			_border.HorizontalAlignment = HorizontalAlignment.Left;
			_border.VerticalAlignment = VerticalAlignment.Top;
			_border.Margin = new Thickness(0, 0, 0, 0);
			_border.Padding = new Thickness(0, 0, 0, 0);

			_imageLoader.LoadCompleted += ImageLoader_LoadCompleted;
		}

		#endregion

		#region Public

		public Point TargetPoint
		{
			get
			{
				return _targetPoint;
			}
			set
			{
				// An equal point skips the leader recomputation.
				if ( !this._targetPoint.Equals(value) )
				{
					_targetPoint = value;
					UpdateLeader();
				}
			}
		}

		public Brush CalloutTextColor
		{
			get
			{
				return _text.Foreground;
			}
			set
			{
				_text.Foreground = value;
			}
		}

		public Brush CalloutOutline
		{
			get
			{
				return _border.BorderBrush;
			}
			set
			{
				_border.BorderBrush = value;
			}
		}

		public Brush CalloutLeaderBrush
		{
			get
			{
				return _line.Stroke;
			}
			set
			{
				_line.Stroke = value;
			}
		}

		public Brush CalloutBackground
		{
			get
			{
				return _border.Background;
			}
			set
			{
				_border.Background = value;
			}
		}

		/// <summary>
		/// The getter reports only the top edge; the setter applies one value to all four sides.
		/// </summary>
		public double CalloutStrokeThickness
		{
			get
			{
				return _border.BorderThickness.Top;
			}
			set
			{
				_border.BorderThickness = new Thickness(value);
			}
		}

		public Thickness CalloutPadding
		{
			get
			{
				return _border.Padding;
			}
			set
			{
				_border.Padding = value;
			}
		}

		public double CalloutCornerRadius
		{
			get
			{
				return _cornerRadius;
			}
			set
			{
				_cornerRadius = value;
				_border.CornerRadius = new CornerRadius(_cornerRadius);
			}
		}

		public Brush BadgeBackground
		{
			get
			{
				return (Brush)_badgeShape.GetValue(Border.BackgroundProperty);
			}
			set
			{
				_badgeShape.SetValue(Border.BackgroundProperty, value);
			}
		}

		public Brush BadgeOutline
		{
			get
			{
				return (Brush)_badgeShape.GetValue(Border.BorderBrushProperty);
			}
			set
			{
				_badgeShape.SetValue(Border.BorderBrushProperty, value);
			}
		}

		public double BadgeThickness
		{
			get
			{
				return _badgeShape.BorderThickness.Top;
			}
			set
			{
				_badgeShape.BorderThickness = new Thickness(value);
				UpdateImageSize();
			}
		}

		public double BadgeHeight
		{
			get
			{
				return _badgeShape.Height;
			}
			set
			{
				// Unchanged values skip the image resize.
				if (_badgeShape.Height != value)
				{
					_badgeShape.Height = value;
					UpdateImageSize();
				}
			}
		}

		public double BadgeWidth
		{
			get
			{
				return _badgeShape.Width;
			}
			set
			{
				if (_badgeShape.Width != value)
				{
					_badgeShape.Width = value;
					UpdateImageSize();
				}
			}
		}

		public double BadgeCorner
		{
			get
			{
				return _badgeCorner;
			}
			set
			{
				_badgeCorner = value;
				_badgeShape.CornerRadius = new CornerRadius(value);
				UpdateImageSize();
			}
		}

		public bool BadgeVisible
		{
			get
			{
				return _badgeShape.Visibility == Visibility.Visible;
			}
			set
			{
				_badgeShape.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public bool LeaderVisible
		{
			get
			{
				return this._leaderVisible;
			}
			set
			{
				this._leaderVisible = value;
				UpdateLeader();
			}
		}

		/// <summary>
		/// A null or empty path clears the image and resets the loaded-path marker to null; any
		/// other path is requested only when it differs from the one already shown.
		/// </summary>
		private void UpdateImage()
		{
			UpdateImageSize();
			if (String.IsNullOrEmpty(_badgeImagePath))
			{
				_badgeImage.Source = null;
				_badgeImage.InvalidateVisual();
				_badgeImagePathSet = null;
			}
			else if (_badgeImagePath != _badgeImagePathSet)
			{
				_imageLoader.Request(_badgeImagePath);
			}
		}

		Synetors.ImageLoader _imageLoader = new Synetors.ImageLoader();

		/// <summary>
		/// Path of the image currently displayed, compared in UpdateImage and in the load handler
		/// to avoid loading the same image again.
		/// </summary>
		private string _badgeImagePathSet = "";

		/// <summary>
		/// Runs only for a visible badge. Example: 30x30 badge with thickness 2 gives a 26x26 image
		/// and a 28x28 clip rectangle rounded by BadgeCorner; thickness 15 leaves no room, so the
		/// image becomes 0x0 without a clip. A zero or negative width or height collapses the
		/// badge, image and border thickness to zero.
		/// </summary>
		private void UpdateImageSize()
		{
			if (BadgeVisible)
			{
				if (BadgeWidth > 0 && BadgeHeight > 0)
				{
					_badgeShape.Width = BadgeWidth;
					_badgeShape.Height = BadgeHeight;
					double imageWidth = BadgeWidth - 2 * BadgeThickness;
					double imageHeight = BadgeHeight - 2 * BadgeThickness;

					if (imageWidth > 0 && imageHeight > 0)
					{
						_badgeImage.Margin = new Thickness(0);
						_badgeImage.Width = imageWidth;
						_badgeImage.Height = imageHeight;
						double rectWidth = BadgeWidth - BadgeThickness;
						double rectHeight = BadgeHeight - BadgeThickness;
						RectangleGeometry rect = new RectangleGeometry(new Rect(0, 0, rectWidth, rectHeight), BadgeCorner, BadgeCorner);
						_badgeImage.Clip = rect;
					}
					else
					{
						_badgeImage.Clip = null;
						_badgeImage.Width = 0;
						_badgeImage.Height = 0;
					}
				}
				else
				{
					_badgeImage.Clip = null;
					_badgeShape.Width = 0;
					_badgeShape.Height = 0;
					_badgeImage.Width = 0;
					_badgeImage.Height = 0;
					_badgeShape.BorderThickness = new Thickness(0);
				}
			}
		}

		/// <summary>
		/// Completions for any path other than the current one, or for a path already shown, are
		/// ignored, as is data that is not a byte array.
		/// </summary>
		void ImageLoader_LoadCompleted(object sender, ImageLoadEventArgs args)
		{
			var path = _badgeImagePath;
			if (args.Path == path)
			{
				if (path != _badgeImagePathSet)
				{
					var buffer = args.Data as byte[];
					if (buffer == null)
						return;
					MemoryStream ms = new MemoryStream(buffer);
					BitmapImage img = new BitmapImage();
					img.BeginInit();
					img.StreamSource = ms;
					img.EndInit();
					WriteableBitmap bmp = new WriteableBitmap(img);
					_badgeImage.Source = null;
					_badgeImage.Source = bmp;
					_badgeImage.InvalidateVisual();
					_badgeImagePathSet = path;
				}
			}
		}

		public double BadgeGap
		{
			get
			{
				return _badgeGap;
			}
			set
			{
				_badgeGap = value;

				_badgeShape.Margin = new Thickness(0, 0, _badgeGap, 0);
			}
		}

		public object Content
		{
			get
			{
				return _text.Text;
			}
			set
			{
				// Null becomes an empty string, and the value is stored as its ToString text, so
				// the getter returns a string rather than the object that was set.
				var strValue = value != null ? value.ToString() : "";
				if (!object.Equals(_text.Text, strValue))
				{
					_text.Text = strValue;
					_text.InvalidateMeasure();
					// Measuring here updates DesiredSize at once, which CalculateSize reads in the
					// UpdateLeader call that follows.
					_text.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
					UpdateLeader();
				}
			}
		}

		public String BadgeImagePath
		{
			get
			{
				return _badgeImagePath;
			}
			set
			{
				if (_badgeImagePath != value)
				{
					_badgeImagePath = value;
					UpdateImage();
				}
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// With the leader hidden the box goes back to zero margin; otherwise the helper places the
		/// line for the box size and returns the margin that moves the box to the leader's end.
		/// </summary>
		private void UpdateLeader() // updates the leader shape
		{
			if (!LeaderVisible)
			{
				this._line.Visibility = Visibility.Collapsed;
				this._border.Margin = new Thickness(0);
			}
			else
			{
				this._line.Visibility = Visibility.Visible;
				Size s = CalculateSize();
				Thickness margin = CalloutViewHelper.UpdateLeader(TargetPoint, s.Width, s.Height, _line);
				margin = ShiftMargin(margin, this._border.BorderThickness);
				this._border.Margin = margin;
			}
		}

		/// <summary>
		/// Pulls left and top in and pushes right and bottom out by the left and top border
		/// thickness. Example: margin (10,5,0,0) with thickness 2 gives (8,3,2,2).
		/// </summary>
		private Thickness ShiftMargin(Thickness margin, Thickness borderThickness)
		{
			double left = margin.Left - borderThickness.Left;
			double top = margin.Top - borderThickness.Top;

			double right = margin.Right + borderThickness.Left;
			double bottom = margin.Bottom + borderThickness.Top;
			return new Thickness(
				left,
				top,
				right,
				bottom);
		}

		/// <summary>
		/// Relies on _text.DesiredSize, so the text must have been measured first, as the Content
		/// setter and GetSize do.
		/// </summary>
		private Size CalculateSize()
		{
			return CalloutViewHelper.GetCalloutSize(_border.Padding, _text.DesiredSize.Width, _text.DesiredSize.Height, BadgeWidth, BadgeHeight, BadgeGap, BadgeVisible);
		}

		/// <summary>
		/// NaN needs its own checks because NaN &lt;= 0 is false and would pass the range tests.
		/// </summary>
		public bool IsBadgeRenderable()
		{
			return BadgeVisible &&
				!(BadgeHeight <= 0) &&
				!(double.IsNaN(BadgeHeight)) &&
				!(BadgeWidth <= 0) &&
				!(double.IsNaN(BadgeWidth));
		}

		// returns the computed size required for the Callout based on its contents, padding, and badge properties
		public Size GetSize()
		{
			// Collapsed is swapped for Hidden during measurement and restored afterward, so a
			// collapsed pooled view can still be sized.
			Visibility origVisibility = this.Visibility;
			if (origVisibility == Visibility.Collapsed)
				this.Visibility = Visibility.Hidden;
			this._text.InvalidateMeasure();
			this._text.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

			Size result = CalculateSize();
			this.Visibility = origVisibility;
			return result;
		}

		private TextBlock _text;
		private Border _border;
		private Border _badgeShape;
		private Image _badgeImage;
		private Line _line;
		private double _cornerRadius;
		private double _badgeCorner;
		private double _badgeGap;
		private DataContext _context;
		#endregion
		private String _badgeImagePath;
		/// <summary>
		/// The first call creates one DataContext and assigns it to the border, text, badge and
		/// image; later calls only update its Series and Item, so those elements keep seeing the
		/// same object. The wrapper is dereferenced and must not be null.
		/// </summary>
		public void SetContext(Series series, CalloutAnnotationWrapper wrapper, object context)
		{
			if (_context == null)
			{
				_context = new DataContext();
				_border.DataContext = _context;
				_text.DataContext = _context;
				_badgeShape.DataContext = _context;
				_badgeImage.DataContext = _context;
			}
			_context.Series = series;
			_context.Item = context;
			if (wrapper.Label != null)
			{
				wrapper.Label.Data = _context;
			}
		}

		public void PositionUpdated(double x, double y)
		{
			// Records the last canvas position set by the layer.
			_x = x;
			_y = y;
		}

		public void Export(CalloutLayer layer, Synetors.FontInfo font, object svd)
		{
			System.Windows.Shapes.Rectangle boundingElement = new System.Windows.Shapes.Rectangle();

			// Sizes exclude the border on both sides and are clamped at zero for a view not yet
			// laid out.
			boundingElement.Width = Math.Max(_border.ActualWidth - (_border.BorderThickness.Left + _border.BorderThickness.Right), 0);
			boundingElement.Height = Math.Max(_border.ActualHeight - (_border.BorderThickness.Top + _border.BorderThickness.Bottom), 0);
			boundingElement.Fill = _border.Background;
			boundingElement.Stroke = _border.BorderBrush;
			boundingElement.StrokeThickness = _border.BorderThickness.Top;

			System.Windows.Shapes.Rectangle badgeElement = new System.Windows.Shapes.Rectangle();
			badgeElement.Width = this._badgeShape.ActualWidth;
			badgeElement.Height = this._badgeShape.ActualHeight;
			badgeElement.Fill = this._badgeShape.Background;
			badgeElement.Stroke = this._badgeShape.BorderBrush;
			badgeElement.StrokeThickness = this._badgeShape.BorderThickness.Top;


			// The inner box offset is the border margin plus its left and top thickness, relative
			// to the view's canvas position.
			layer.SeriesVisualDataManager.ExportCalloutData(Canvas.GetLeft(this), Canvas.GetTop(this), _border.Margin.Left + _border.BorderThickness.Left, _border.Margin.Top + _border.BorderThickness.Top,
				svd, boundingElement, badgeElement, this._text, font, this._line, "callout", new String[] { "Main", "Callout" });
		}

		public CalloutView Clone()
		{
			// Content and TargetPoint are copied last, so the leader is placed after sizes,
			// padding and badge settings are in place; the data context and the recorded position
			// are not copied.
			CalloutView result = new CalloutView();
			result.CalloutTextColor = this.CalloutTextColor;
			result.CalloutOutline = this.CalloutOutline;
			result.CalloutLeaderBrush = this.CalloutLeaderBrush;
			result.CalloutBackground = this.CalloutBackground;
			result.CalloutStrokeThickness = this.CalloutStrokeThickness;
			result.CalloutPadding = this.CalloutPadding;
			result.CalloutCornerRadius = this.CalloutCornerRadius;

			result.BadgeBackground = this.BadgeBackground;
			result.BadgeOutline = this.BadgeOutline;
			result.BadgeThickness = this.BadgeThickness;
			result.BadgeHeight = this.BadgeHeight;
			result.BadgeWidth = this.BadgeWidth;
			result.BadgeCorner = this.BadgeCorner;
			result.BadgeVisible = this.BadgeVisible;
			result.BadgeGap = this.BadgeGap;
			result.BadgeImagePath = this.BadgeImagePath;
			result.LeaderVisible = this.LeaderVisible;

			result.Content = this.Content;
			result.TargetPoint = this.TargetPoint;

			return result;
		}

		/// <summary>
		/// Starts at the origin, so setting TargetPoint to (0,0) on a fresh view triggers no leader
		/// update.
		/// </summary>
		Point _targetPoint = new Point(0, 0);
		/// <summary>
		/// NaN until PositionUpdated is first called.
		/// </summary>
		private double _x = double.NaN;
		private double _y = double.NaN;

		bool _leaderVisible = true;
	}
}
