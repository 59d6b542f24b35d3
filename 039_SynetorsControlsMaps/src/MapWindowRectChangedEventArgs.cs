using System;
using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a map window rect changed event.
	/// </summary>
	public class MapWindowRectChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MapWindowRectChangedEventArgs"/> class.
		/// </summary>
		/// <param name="windowRect">The rect of the window.</param>
		/// <param name="windowCenter">The position of the window.</param>
		/// <param name="windowScale">The scale of the window.</param>
		public MapWindowRectChangedEventArgs(Rect windowRect, Point windowCenter, double windowScale)
		{
			// Stored as given; the three values are not checked against each other.
			this.WindowRect = windowRect;
			this.WindowCenter = windowCenter;
			this.WindowScale = windowScale;
		}
		/// <summary>
		/// Returns the size of the rect of the window.
		/// </summary>
		public Rect WindowRect
		{
			get;
			private set;
		}
		/// <summary>
		/// Returns the position of the window.
		/// </summary>
		public Point WindowCenter
		{
			get;
			private set;
		}
		/// <summary>
		/// Returns the scale of the window.
		/// </summary>
		public double WindowScale
		{
			get;
			private set;
		}
	}
}
