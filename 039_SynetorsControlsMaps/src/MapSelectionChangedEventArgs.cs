using System;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a map selection changed event.
	/// </summary>
	public class MapSelectionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MapSelectionChangedEventArgs"/> class.
		/// </summary>
		public MapSelectionChangedEventArgs()
		{
		}
	}
}
