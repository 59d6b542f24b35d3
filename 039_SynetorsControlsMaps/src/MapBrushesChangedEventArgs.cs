using System;
using System.Collections.Specialized;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a map brushes changed event. 
	/// </summary>
	public class MapBrushesChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MapBrushesChangedEventArgs"/> class.
		/// </summary>
		/// <param name="brushes">The <see cref="BrushCollection"/> that the change applies to.</param>
		public MapBrushesChangedEventArgs(BrushCollection brushes)
		{
			this.Brushes = brushes;
			// Null here means the change has no collection change details.
			this.CollectionChangedEventArgs = null;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MapBrushesChangedEventArgs"/> class.
		/// </summary>
		/// <param name="brushes">The <see cref="BrushCollection"/> that the change applies to.</param>
		/// <param name="collectionChangedEventArgs">The <see cref="NotifyCollectionChangedEventArgs"/> that describes the collection change.</param>
		public MapBrushesChangedEventArgs(BrushCollection brushes,
			NotifyCollectionChangedEventArgs collectionChangedEventArgs)
		{
			this.Brushes = brushes;
			// Carries the collection change that led to this event, for handlers needing more than
			// the brushes.
			this.CollectionChangedEventArgs = collectionChangedEventArgs;
		}
		/// <summary>
		/// The <see cref="BrushCollection"/> that the change applies to.
		/// </summary>
		public BrushCollection Brushes { get; private set; }
		/// <summary>
		/// An event to notify of changes to a collection.
		/// </summary>
		public NotifyCollectionChangedEventArgs CollectionChangedEventArgs { get; private set; }
	}
}
