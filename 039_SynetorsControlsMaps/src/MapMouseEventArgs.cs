using System;
using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a mouse event.
	/// </summary>
	/// <seealso cref="XamMap.MouseMove"/>
	public class MapMouseEventArgs : EventArgs
	{
		/// <summary>
		/// Creates a new instance of the <see cref="MapMouseEventArgs"/> class.
		/// </summary>
		/// <param name="position">The mouse position.</param>
		public MapMouseEventArgs(Point position)
			: this(position, null)
		{
		}
		/// <summary>
		/// Creates a new instance of the <see cref="MapMouseEventArgs"/> class.
		/// </summary>
		/// <param name="position">The mouse position.</param>
		/// <param name="element">The element under the mouse.</param>
		public MapMouseEventArgs(Point position, MapElement element)
		{
			// Element is null when no element is under the mouse.
			this.Position = position;
			this.Element = element;
		}
		/// <summary>
		/// The element under the mouse.
		/// </summary>
		public MapElement Element { get; private set; }
		/// <summary>
		/// The mouse position.
		/// </summary>
		public Point Position { get; private set; }
	}
}
