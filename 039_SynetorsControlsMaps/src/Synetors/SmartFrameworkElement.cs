/*
 * Places an element, usually text, next to an anchor point at one of several candidate positions,
 * and moves an optional shadow copy with it. Origin is the anchor and SmartSize the gap. GetOffset
 * turns a position and a box size into an offset from Origin. GetSmartBounds uses that offset to
 * report the rect a position would cover without moving anything, and setting SmartPosition uses
 * it to place Element and ShadowElement on their Canvas. The setter reads Origin, SmartSize,
 * ShadowOffset and the element's size when it runs, so those should be set first, and the position
 * assigned again after any of them changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors
{
	/// <summary>
	/// Nothing here adds Element to a panel; the Canvas.SetLeft and SetTop calls only take effect
	/// once a Canvas hosts it.
	/// </summary>
	internal class SmartFrameworkElement<T> : ISmartPlaceable
		where T : FrameworkElement
	{
		private T _element;

		#region Public Members

		#region Element

		public T Element
		{
			get { return _element; }
			set { _element = value; }
		}

		#endregion Element

		#region ShadowElement

		/// <summary>
		/// Optional; each member that writes to it checks for null first.
		/// </summary>
		public T ShadowElement
		{
			get;
			set;
		}

		#endregion // Shadow

		#region Origin

		public Point Origin
		{
			get;
			set;
		}

		#endregion // Origin

		#region SmartSize

		public double SmartSize
		{
			get;
			set;
		}

		#endregion // SmartSize

		#region ShadowOffset

		/// <summary>
		/// Applied to the shadow only: (2, 2) draws the shadow 2 right of and 2 below the element.
		/// </summary>
		public Point ShadowOffset
		{
			get;
			set;
		}

		#endregion // ShadowOffset

		#region GetSmartPositions
		/// <summary>
		/// Subclasses may override this to offer a different set or order of candidates.
		/// </summary>
		public virtual SmartPosition[] GetSmartPositions()
		{
			return smartPositions;
		}
		#endregion

		/// <summary>
		/// ActualWidth and ActualHeight stay zero until WPF has laid out the element. A TextBlock
		/// is therefore measured from its text, culture, flow direction, font family and size,
		/// which works before layout too.
		/// </summary>
		internal Size GetSmartElementSize()
		{
			double width = this.Element.ActualWidth;
			double height = this.Element.ActualHeight;

			TextBlock tb = this.Element as TextBlock;
			if (null != tb)
			{
				Typeface typeface = new Typeface(tb.FontFamily.Source);

				FormattedText ft = new FormattedText(
				tb.Text,
				CultureInfoHelper.CultureToUse,
				tb.FlowDirection,
				typeface,
				tb.FontSize,
				tb.Foreground
				);

				width = ft.Width;
				height = ft.Height;
			}

			return new Size(width, height);
		}

		#region GetSmartBounds

		public Rect GetSmartBounds(SmartPosition position)
		{
			Size size = GetSmartElementSize();
			double width = size.Width;
			double height = size.Height;

			Point offset;

			// Only a ScaleTransform is taken into account; any other render transform leaves the
			// unscaled size.
			if (this.Element.RenderTransform != null &&
				this.Element.RenderTransform is ScaleTransform)
			{
				ScaleTransform scale = (ScaleTransform)this.Element.RenderTransform;

				width *= scale.ScaleX;
				height *= scale.ScaleY;

				// The element is scaled about its centre, so it is drawn at the offset taken for
				// the scaled size; for example width 100 at ScaleX 1.2 draws 120 wide there.
				offset = this.GetOffset(position, width, height);
			}
			else
			{
				offset = this.GetOffset(position, width, height);
			}

			// Origin plus the offset gives the corner, and the size is the possibly scaled one.
			return new Rect(this.Origin.X + offset.X, this.Origin.Y + offset.Y, width, height);
		}

		#endregion // GetSmartBounds

		#region Opacity

		public double Opacity
		{
			get
			{
				// Opacity and Visibility are read from Element alone; the setters also copy the
				// value to any shadow so both stay matched.
				return this.Element.Opacity;
			}
			set
			{
				this.Element.Opacity = value;
				if (null != this.ShadowElement)
					this.ShadowElement.Opacity = value;
			}
		}

		#endregion Opacity

		#region Visibility

		public Visibility Visibility
		{
			get
			{
				return this.Element.Visibility;
			}
			set
			{
				this.Element.Visibility = value;
				if (null != this.ShadowElement)
					this.ShadowElement.Visibility = value;
			}
		}

		#endregion Visibility

		#region SmartPosition

		public SmartPosition SmartPosition
		{
			get
			{
				return smartPosition;
			}
			set
			{
				// Stored before placing, so the getter reports the last requested position without
				// reading the Canvas.
				this.smartPosition = value;
				Size size = GetSmartElementSize();
				Point off;

				if (this.Element.RenderTransform != null &&
					this.Element.RenderTransform is ScaleTransform)
				{
					ScaleTransform scale = (ScaleTransform)this.Element.RenderTransform;

					double w = size.Width * scale.ScaleX;
					double h = size.Height * scale.ScaleY;

					// The offset is taken for the scaled box, then shifted by half the growth. For
					// width 100 at ScaleX 1.2, w is 120 and 10 is added, so MiddleCenter lands at
					// -60 + 10 = -50 from Origin.X.
					off = this.GetOffset(this.smartPosition, w, h);
					off.X += (w - size.Width) / 2.0;
					off.Y += (h - size.Height) / 2.0;
				}
				else
				{
					off = this.GetOffset(this.smartPosition, size.Width, size.Height);
				}

				

				Canvas.SetLeft(this.Element, this.Origin.X + off.X);
				Canvas.SetTop(this.Element, this.Origin.Y + off.Y);

				// The shadow gets the same position plus ShadowOffset.
				if (null != this.ShadowElement)
				{
					Canvas.SetLeft(this.ShadowElement, this.Origin.X + off.X + this.ShadowOffset.X);
					Canvas.SetTop(this.ShadowElement, this.Origin.Y + off.Y + this.ShadowOffset.Y);
				}
			}
		}

		#endregion SmartPosition

		#endregion Public Members

		#region Private Members

		#region GetOffset

		/// <summary>
		/// SmartSize is the gap between the anchor and the box. For example, TopLeft with w=40,
		/// h=10 and SmartSize 5 gives (-45, -15). A Near position keeps the gap on its first side
		/// only and runs the box along the anchor toward its second: NearTopRight gives (0, -15).
		/// The default case covers BottomRight and any value not listed.
		/// </summary>
		private Point GetOffset(SmartPosition position, double w, double h)
		{
			switch (position)
			{
				case SmartPosition.TopLeft: return new Point(-w - this.SmartSize, -h - this.SmartSize);
				case SmartPosition.TopCenter: return new Point(-0.5 * w, -h - this.SmartSize);
				case SmartPosition.TopRight: return new Point(this.SmartSize, -h - this.SmartSize);
				case SmartPosition.MiddleLeft: return new Point(-w - this.SmartSize, -0.5 * h);
				case SmartPosition.MiddleCenter: return new Point(-0.5 * w, -0.5 * h);
				case SmartPosition.MiddleRight: return new Point(this.SmartSize, -0.5 * h);
				case SmartPosition.BottomLeft: return new Point(-w - this.SmartSize, this.SmartSize);
				case SmartPosition.BottomCenter: return new Point(-0.5 * w, this.SmartSize);
				case SmartPosition.NearCenter: return new Point(-0.5 * w, -0.5 * h);
				case SmartPosition.NearTopLeft: return new Point(-w, -h - this.SmartSize);
				case SmartPosition.NearTopRight: return new Point(0, -h - this.SmartSize);
				case SmartPosition.NearBottomLeft: return new Point(-w, this.SmartSize);
				case SmartPosition.NearBottomRight: return new Point(0, this.SmartSize);
				case SmartPosition.NearLeftTop: return new Point(-w - this.SmartSize, -h);
				case SmartPosition.NearLeftBottom: return new Point(-w - this.SmartSize, 0);
				case SmartPosition.NearRightTop: return new Point(this.SmartSize, -h);
				case SmartPosition.NearRightBottom: return new Point(this.SmartSize, 0);
				default: return new Point(this.SmartSize, this.SmartSize);
			}
		}

		#endregion GetOffset

		#endregion Private Members

		#region Static Private Members

		/// <summary>
		/// Static, so every instance shares one candidate order, from MiddleCenter first to
		/// BottomLeft last.
		/// </summary>
		private static SmartPosition[] smartPositions = new SmartPosition[]
		{
			SmartPosition.MiddleCenter,
			SmartPosition.MiddleRight,
			SmartPosition.TopRight,
			SmartPosition.TopCenter,
			SmartPosition.BottomRight,
			SmartPosition.BottomCenter,
			SmartPosition.TopLeft,
			SmartPosition.MiddleLeft,
			SmartPosition.BottomLeft
		};
		/// <summary>
		/// Holds the last assigned position; it is not recomputed from the element.
		/// </summary>
		private SmartPosition smartPosition;
		#endregion // Static Private Members
	};

	internal class SmartTextBlock : SmartFrameworkElement<TextBlock>
	{
		public SmartTextBlock()
		{
			// Starts with an empty TextBlock and no shadow; ShadowElement can be set afterwards.
			this.Element = new TextBlock();
			this.ShadowElement = null;
		}
	}
}
