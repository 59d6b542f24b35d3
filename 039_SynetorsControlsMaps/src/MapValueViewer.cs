/*
 * A content control tied to one map element that places itself around an Origin point for smart
 * placement. Its size is the content's desired size divided by the element layer's viewport scale,
 * and each SmartPosition maps to an offset from Origin. GetSmartBounds reports the rectangle a
 * position would occupy, and setting SmartPosition moves the control there on its Canvas.
 * CenterCenter is the only candidate position offered.
 */
using System.Windows.Controls;
using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Creates a tooltip viewer for the Map.
	/// </summary>
	internal class MapValueViewer : ContentControl, ISmartPlaceable
	{
		internal MapValueViewer(MapElement element)
		{
			this.element = element;
		}

		private MapElement element;

		private SmartPosition smartPosition;

		private static SmartPosition[] smartPositions = new SmartPosition[] { SmartPosition.CenterCenter };

		/// <summary>
		/// Get smart positions.
		/// </summary>
		public virtual SmartPosition[] GetSmartPositions()
		{
			return smartPositions;
		}

		/// <summary>
		/// Gets or sets the origin.
		/// </summary>
		public Point Origin
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the smart bounds.
		/// </summary>
		public Rect GetSmartBounds(SmartPosition position)
		{
			FrameworkElement content = this.Content as FrameworkElement;

			// Dividing by the layer's viewport scale turns on-screen size into canvas units: at
			// scale 2, content of 40 by 20 occupies 20 by 10.
			double scale = 1 / this.element.Layer.ViewportScale;

			double width = content.DesiredSize.Width * scale;
			double height = content.DesiredSize.Height * scale;

			Point offset = this.GetOffset(position, width, height);

			return new Rect(this.Origin.X + offset.X, this.Origin.Y + offset.Y, width, height);
		}

		/// <summary>
		/// Get or sets the smart position.
		/// </summary>
		public SmartPosition SmartPosition
		{
			get
			{
				return this.smartPosition;
			}

			// Besides storing the position, this moves the control, reading Origin and Content.
			// Both should be set first, and the content measured.
			set
			{
				this.smartPosition = value;


				FrameworkElement content = this.Content as FrameworkElement;

				double scale = 1 / this.element.Layer.ViewportScale;

				double width = content.DesiredSize.Width * scale;
				double height = content.DesiredSize.Height * scale;

				Point offset = this.GetOffset(this.smartPosition, width, height);

				Canvas.SetLeft(this, this.Origin.X + offset.X);
				Canvas.SetTop(this, this.Origin.Y + offset.Y);
			}
		}

		/// <summary>
		/// Returns the box's top-left corner relative to Origin; the first word names the side of
		/// Origin the box lies on. For a 20 by 10 box, CenterCenter gives (-10, -5), centering it
		/// on Origin. Any unlisted position gives (0, 0), putting Origin at the top-left.
		/// </summary>
		private Point GetOffset(SmartPosition position, double w, double h)
		{
			switch (position)
			{
				case SmartPosition.LeftTop:
					return new Point(-w, -h);
				case SmartPosition.CenterTop:
					return new Point(-0.5 * w, -h);
				case SmartPosition.RightTop:
					return new Point(0, -h);
				case SmartPosition.LeftCenter:
					return new Point(-w, -0.5 * h);
				case SmartPosition.CenterCenter:
					return new Point(-0.5 * w, -0.5 * h);
				case SmartPosition.RightCenter:
					return new Point(0, -0.5 * h);
				case SmartPosition.LeftBottom:
					return new Point(-w, 0);
				case SmartPosition.CenterBottom:
					return new Point(-0.5 * w, 0);
			}

			return new Point(0, 0);
		}

		#region ISmartPlaceable Members

		/// <summary>
		/// Exposed so the placer can fade the control through its ordinary Opacity.
		/// </summary>
		double ISmartPlaceable.Opacity
		{
			get
			{
				return this.Opacity;
			}
			set
			{
				this.Opacity = value;
			}
		}

		#endregion
	}
}
