using System;
using System.Collections.Generic;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a map layers changed event. 
	/// </summary>
	public class MapLayersChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MapLayersChangedEventArgs"/> class.
		/// </summary>
		/// <param name="oldLayers">The list of layers before the change.</param>
		/// <param name="newLayers">The list of layers after the change.</param>
		public MapLayersChangedEventArgs(System.Collections.IList oldLayers, 
			System.Collections.IList newLayers)
		{
			// Both lists are stored as given, without copying.
			this.OldLayers = oldLayers;
			this.NewLayers = newLayers;
		}
		/// <summary>
		/// Returns the list of layers before the change.
		/// </summary>
		public System.Collections.IList OldLayers { get; private set; }
		/// <summary>
		/// Returns the list of layers after the change.
		/// </summary>
		public System.Collections.IList NewLayers { get; private set; }
	}
}
