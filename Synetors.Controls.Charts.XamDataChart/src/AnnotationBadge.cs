/*
 * Shows an image in a bordered badge whose size comes from its Size property, using an ImageLoader
 * to fetch the image. Radius and Size are plain properties that raise PropertyChanged, while
 * Border's own dependency properties arrive through OnPropertyChanged. Both paths meet in
 * PropertyUpdatedOverride, which refreshes the layout for a fixed set of property names.
 * UpdateVisuals sets Width and Height from the pixel-converted Size and asks the
 * AnnotationBadgeView to redraw. Setting ImagePath issues a loader request, and the completion
 * handler hands the image to the view only if the path still matches.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	internal class AnnotationBadge : Border, INotifyPropertyChanged
	{
		#region Constructors

		public AnnotationBadge(ImageLoader loader)
		{
			View = new AnnotationBadgeView(this);
			_loader = loader;
		}

		#endregion

		#region Properties

		internal AnnotationBadgeView View { get; set; }

		public double Radius
		{
			get
			{
				return _radius;
			}
			set
			{
				// Notification fires only on a real change, so assigning the same value does no
				// redraw; a NaN always counts as changed because NaN != NaN.
				var oldValue = _radius;
				_radius = value;
				if (oldValue != _radius)
				{
					RaisePropertyChanged(RadiusPropertyName, oldValue, value);
				}
			}
		}

		public double Size
		{
			get
			{
				return _size;
			}
			set
			{
				var oldValue = _size;
				_size = value;
				if (oldValue != _size)
				{
					RaisePropertyChanged(SizePropertyName, oldValue, value);
				}
			}
		}

		public string ImagePath
		{
			get
			{
				return _imagePath;
			}
			set
			{
				if (_imagePath != value)
				{
					_imagePath = value;
					UpdateImage(value);
				}
			}
		}

		[Weak]
		internal Axis Owner { get; set; }

		#endregion

		#region Methods

		#region Public

		/// <summary>
		/// Width adds the horizontal margins but height leaves out the vertical ones: with a
		/// converted size of 24 and margins of 4 on each side, this gives 32 by 24.
		/// </summary>
		public Size GetFullSize()
		{
			var size = DeviceUtils.ToPixelUnits(Size);
			return new Size(Margin.Left + size + Margin.Right, size);
		}

		#endregion

		#region Private

		/// <summary>
		/// Assigning Width and Height re-enters here through OnPropertyChanged, and the nested call
		/// assigns the same values, which raises no further change.
		/// </summary>
		private void UpdateVisuals()
		{
			Width = DeviceUtils.ToPixelUnits(Size);
			Height = DeviceUtils.ToPixelUnits(Size);
			View.UpdateVisuals();
		}

		private void UpdateImage(string imagePath)
		{
			// A null path clears the view's image at once, with no loader request.
			if (imagePath == null)
			{
				View.ImageReady(null);
				return;
			}
			_loader.LoadCompleted += ImageLoader_LoadCompleted;
			_loader.Request(imagePath);
		}
		#endregion

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Event handling

		/// <summary>
		/// Visuals are refreshed before listeners are notified, so handlers see the updated Width
		/// and Height.
		/// </summary>
		private void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
		{
			this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
			if (PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Property Override Event handling

		/// <summary>
		/// Names not listed, such as Visibility and Margin, cause no refresh.
		/// </summary>
		private void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case RadiusPropertyName:
				case SizePropertyName:
				case BackgroundPropertyName:
				case BorderBrushPropertyName:
				case BorderThicknessPropertyName:
				case WidthPropertyName:
				case HeightPropertyName:
					{
						this.UpdateVisuals();
					}
					break;

			}
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			this.PropertyUpdatedOverride(e.Property.Name, e.OldValue, e.NewValue);
		}


		internal const string BackgroundPropertyName = "Background";

		internal const string BorderBrushPropertyName = "BorderBrush";

		internal const string BorderThicknessPropertyName = "BorderThickness";

		internal const string VisibilityPropertyName = "Visibility";

		internal const string SizePropertyName = "Size";

		internal const string RadiusPropertyName = "Radius";

		internal const string MarginPropertyName = "Margin";

		internal const string WidthPropertyName = "Width";

		internal const string HeightPropertyName = "Height";
		#endregion

		#region Event handling

		[Weak]
		private void ImageLoader_LoadCompleted(object sender, ImageLoadEventArgs args)
		{
			// The handler detaches on the first completion, and the path check drops results for a
			// path that has since been replaced.
			_loader.LoadCompleted -= ImageLoader_LoadCompleted;
			if (args.Path == ImagePath)
			{
				View.ImageReady(args.Data);
			}
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// Starting value of 24 units before any pixel conversion.
		/// </summary>
		private double _size = 24;
		private double _radius;
		private string _imagePath;
		private ImageLoader _loader;

		#endregion
	}
}
