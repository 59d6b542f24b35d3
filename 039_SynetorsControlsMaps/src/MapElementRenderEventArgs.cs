using System;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a map element render event.
	/// </summary>
	public class MapElementRenderEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MapElementRenderEventArgs"/> class.
		/// </summary>
		public MapElementRenderEventArgs(MapElement element)
		{
			// The element can later be replaced from inside the assembly.
			this.Element = element;
		}
		/// <summary>
		/// Returns the map element.
		/// </summary>
		public MapElement Element
		{
			get;

			internal set;
		}
	}
}
