/*
 * Computes where a label-like element sits around an anchor point and places it on a Canvas. One
 * of nine positions is chosen; GetOffset turns it into an offset from Origin, with SmartSize as
 * the gap. GetSmartBounds reports the rectangle the element would cover at a given position.
 * Setting SmartPosition moves Element, and ShadowElement if present, to that position. Origin,
 * SmartSize, ShadowOffset and any ScaleTransform must be in place before SmartPosition is set,
 * because the setter reads them once and does not react to later changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors;

namespace Synetors.Controls.Maps
{
    #region SmartFrameworkElement class

	/// <summary>
	/// Identifies the behavior of smart geometry that is able to position itself among its neighbors.
	/// </summary>
	/// <typeparam name="T">Type, extending <see cref="FrameworkElement"/></typeparam>
	internal class SmartFrameworkElement<T>: object, ISmartPlaceable
		where T :FrameworkElement
    {
		#region Private fields
        private T _element;
		#endregion // Private fields

		#region Public properties

		public T Element 
		{
            get
            { 
				return _element; 
			}
            set
            { 
				_element = value; 
			}
        }

		/// <summary>
		/// Optional second element that follows Element for Opacity, Visibility and placement,
		/// shifted by ShadowOffset; null means no shadow is kept in step.
		/// </summary>
		public T ShadowElement
        {
            get;
            set;
        }

		/// <summary>
		/// Anchor the element is arranged around. Changing it does not move the element until
		/// SmartPosition is assigned again.
		/// </summary>
		public Point Origin
		{
            get;
            set;
        }

        /// <summary>
        /// Gap kept between Origin and the element's nearest edge for every position except Center,
        /// which ignores it.
        /// </summary>
        public double SmartSize 
        {
            get;
            set;
        }

		public Point ShadowOffset
        {
            get;
            set;
        }

		#endregion // Public properties

		#region Private members

		/// <summary>
		/// Candidate positions in the order they are offered, with Center first.
		/// </summary>
		private static SmartPosition[] smartPositions = new SmartPosition[] {
			SmartPosition.Center, 
			SmartPosition.RightCenter,
			SmartPosition.RightTop, 
			SmartPosition.CenterTop,
			SmartPosition.RightBottom,
			SmartPosition.CenterBottom,
			SmartPosition.LeftTop,
			SmartPosition.LeftCenter,
			SmartPosition.LeftBottom
		};

		#endregion // Private members

		#region Public methods

		/// <summary>
		/// Returns the same shared array instance on every call. SymbolText overrides this with a
		/// list that leaves out Center.
		/// </summary>
		public virtual SmartPosition[] GetSmartPositions()
		{
			return smartPositions;
		}

        internal Size GetSmartElementSize()
        {
            // ActualWidth and ActualHeight stay zero until WPF has laid the element out, so they
            // are only a fallback for elements that are not TextBlocks.
            double elementWidth = this.Element.ActualWidth;
            double elementHeigth = this.Element.ActualHeight;

            TextBlock tb = this.Element as TextBlock;

            if (tb != null)
            {
                // A TextBlock is measured from its text with FormattedText, so the size is known
                // before layout. The typeface is built from the font family name only.
                FormattedText ft = new FormattedText(
                    tb.Text,
                    CultureInfoHelper.CultureToUse,
                    tb.FlowDirection,
                    new Typeface(tb.FontFamily.Source),
                    tb.FontSize,
                    tb.Foreground
                );

                elementWidth = ft.Width;
                elementHeigth = ft.Height;
            }

            return new Size(
                elementWidth,
                elementHeigth
            );
        }

		/// <summary>
		/// Gives the rectangle the element covers at the given position without moving it. This
		/// lets callers test candidate positions against neighbours before choosing one.
		/// </summary>
		public Rect GetSmartBounds(SmartPosition position)
		{
			Size size = this.GetSmartElementSize();
			double w = size.Width;
			double h = size.Height;

			Point offset;

			// Under a ScaleTransform the element keeps its layout size but draws scaled about its
			// centre. The bounds are the scaled size at the offset taken for it, which is where the
			// element is drawn. For example, a 40x10 caption at scale 2 draws as 80x20.
			if (Element.RenderTransform != null && Element.RenderTransform is ScaleTransform)
			{
				var scaleTransform = (ScaleTransform)Element.RenderTransform;

				w *= scaleTransform.ScaleX;
				h *= scaleTransform.ScaleY;

				offset = GetOffset(position, w, h);
			}
			else
			{
				offset = GetOffset(position, w, h);
			}

			return new Rect(
				this.Origin.X + offset.X,
				this.Origin.Y + offset.Y, 
				w, 
				h
			);
		}
		#endregion // Public methods

		#region Public properties

		public double Opacity
        {
            get
            {
                return Element.Opacity;
            }
            set
            {
                Element.Opacity = value;

                if (ShadowElement != null)
                {
                    ShadowElement.Opacity = value;
                }
            }
        }

        public Visibility Visibility
        {
            get
            {
                return Element.Visibility;
            }
            set
            {
                Element.Visibility = value;

                if (ShadowElement != null)
                {
                    ShadowElement.Visibility = value;
                }
            }
        }

        SmartPosition smartPosition;
		public SmartPosition SmartPosition 
		{
            get
            {
                return smartPosition; 
            }
            // The layout position is shifted by half the growth, so the element scaled about its
            // centre is drawn on the bounds that GetSmartBounds gives.
            set
            {
				// The stored position is applied straight away. Assigning the same value again
				// re-places the element with the current Origin and size.
				smartPosition = value; 
			
				Size size = this.GetSmartElementSize();
				Point po;

				if (Element.RenderTransform != null && Element.RenderTransform is ScaleTransform)
				{
					var scaleTransform = (ScaleTransform)Element.RenderTransform;

					var w = size.Width * scaleTransform.ScaleX;
					var h = size.Height * scaleTransform.ScaleY;

					po = GetOffset(smartPosition, w, h);
					po.X += (w - size.Width) / 2;
					po.Y += (h - size.Height) / 2;
				}
				else
				{
					po = GetOffset(smartPosition, size.Width, size.Height);
				}
			
				// Canvas attached properties only take effect if Element is a child of a Canvas.
				// Otherwise the values are stored but not used for layout.
				Canvas.SetLeft(Element, Origin.X + po.X);
				Canvas.SetTop(Element, Origin.Y + po.Y);
                
                if (ShadowElement != null)
                {
                    // The shadow keeps the same layout position plus ShadowOffset, so it stays at
                    // a fixed offset from the text wherever the text goes.
                    Canvas.SetLeft(ShadowElement, Origin.X + po.X + ShadowOffset.X);
                    Canvas.SetTop(ShadowElement, Origin.Y + po.Y + ShadowOffset.Y);
                }
			}
		}

		/// <summary>
		/// Maps a position to the top-left offset of a w by h box from Origin. For example,
		/// RightTop with w=40, h=10 and SmartSize=5 gives (5, -15): the left edge is 5 right of the
		/// anchor and the bottom edge is 5 above it.
		/// </summary>
		private Point GetOffset(SmartPosition position, double w, double h)
		{
			switch (position)
			{
				case SmartPosition.LeftTop:
					return new Point(-w - SmartSize, -h - SmartSize);

				case SmartPosition.CenterTop:
					return new Point(-0.5d * w, -h - SmartSize);

				case SmartPosition.RightTop:
					return new Point(SmartSize, -h - SmartSize);

				case SmartPosition.LeftCenter:
					return new Point(-w - SmartSize, -0.5d * h);
					                      
				case SmartPosition.Center:
					return new Point(-0.5d * w, -0.5d * h);
				
				case SmartPosition.RightCenter:
					return new Point(SmartSize, -0.5d * h);

				case SmartPosition.LeftBottom:
					return new Point(-w - SmartSize, SmartSize);

				case SmartPosition.CenterBottom:
					return new Point(-0.5d * w, SmartSize);

				case SmartPosition.RightBottom:
					return new Point(SmartSize, SmartSize);

				// Any value not listed falls back to the same offset as RightBottom.
				default:
					return new Point(SmartSize, SmartSize);
			}
		}

		#endregion // Public properties
	}

	#endregion // SmartFrameworkElement class

	#region SmartTextBlock class

	internal class SmartTextBlock: SmartFrameworkElement<TextBlock>
	{
		#region Constructor
		/// <summary>
		/// Starts with a new, empty TextBlock and no shadow. Callers fill in the text and style and
		/// may add a ShadowElement later.
		/// </summary>
		public SmartTextBlock()
		{
			Element = new TextBlock();
            ShadowElement = null;
		}
		#endregion
	}
	#endregion // SmartTextBlock class
}
