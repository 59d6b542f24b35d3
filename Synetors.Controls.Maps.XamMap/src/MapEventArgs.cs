using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Provides data for the <see cref="XamMap.BrushesChanged"/> event.
	/// </summary>
	public class MapBrushesChangedEventArgs : EventArgs
	{
		/// <exclude />
		public MapBrushesChangedEventArgs(BrushCollection brushes)
		{
			this.Brushes = brushes;
			// Null means the whole collection was replaced, not changed by a single add or remove.
			this.CollectionChangedEventArgs = null;
		}

		/// <exclude />
		public MapBrushesChangedEventArgs(BrushCollection brushes, NotifyCollectionChangedEventArgs collectionChangedEventArgs)
		{
			this.Brushes = brushes;
			this.CollectionChangedEventArgs = collectionChangedEventArgs;
		}

		/// <summary>
		/// Get the current brush collection.
		/// </summary>
		public BrushCollection Brushes { get; private set; }

		/// <summary>
		/// Gets information about the change that was made the brush collection, if applicable. 
		/// </summary>
		public NotifyCollectionChangedEventArgs CollectionChangedEventArgs { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.ElementClick"/> event.
	/// </summary>
	public class MapElementClickEventArgs : EventArgs
	{
		/// <exclude />
		public MapElementClickEventArgs(MapElement element)
		{
			this.Element = element;
		}

		/// <summary>
		/// Gets the <see cref="MapElement"/> being clicked.
		/// </summary>
		public MapElement Element { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.ElementHover"/> event.
	/// </summary>
	public class MapElementHoverEventArgs : EventArgs
	{
		/// <exclude />
		public MapElementHoverEventArgs(MapElement element)
		{
			this.Element = element;
		}

		/// <summary>
		/// Gets the <see cref="MapElement"/> being hovered over.
		/// </summary>
		public MapElement Element { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.ElementRender"/> and <see cref="XamMap.ElementMarkerRender"/> event.
	/// </summary>
	public class MapElementRenderEventArgs : EventArgs
	{
		/// <exclude />
		public MapElementRenderEventArgs(MapElement element)
		{
			// The setter is internal so one instance can be reused for several elements during a
			// render pass.
			this.Element = element;
		}

		/// <summary>
		/// Gets the <see cref="MapElement"/> being rendered.
		/// </summary>
		public MapElement Element { get; internal set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.LayerImport"/> event.
	/// </summary>
	public class MapLayerImportEventArgs : System.EventArgs
	{
		/// <exclude />
		public MapLayerImportEventArgs(MapLayerImportAction action)
		{
			this.Action = action;
			// Progress stays at 0 for this overload and the exception overload; only the progress
			// overload sets it.
			this.Exception = null;
		}

		/// <exclude />
		public MapLayerImportEventArgs(MapLayerImportAction action, Exception exception)
		{
			this.Action = action;
			this.Exception = exception;
		}

		/// <exclude />
		public MapLayerImportEventArgs(MapLayerImportAction action, double progress)
		{
			this.Action = action;
			// Exception stays null here, so a handler can tell a progress report from a failure by
			// Exception alone.
			this.Progress = progress;
		}

		/// <summary>
		/// Gets the action being performed.
		/// </summary>
		public MapLayerImportAction Action { get; private set; }

		/// <summary>
		/// Gets the exception that has occurred.
		/// </summary>
		public Exception Exception { get; private set; }

		/// <summary>
		/// Gets a value between 0 and 1 indicating import progress.
		/// </summary>
		public double Progress { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.LayersChanged"/> event.
	/// </summary>
	public class MapLayersChangedEventArgs : EventArgs
	{
		/// <exclude />
		public MapLayersChangedEventArgs(IList oldLayers, IList newLayers)
		{
			// Either list may be null, for example when there were no layers before the change.
			this.OldLayers = oldLayers;
			this.NewLayers = newLayers;
		}

		/// <summary>
		/// Gets the layers container prior to the change.
		/// </summary>
		public IList OldLayers { get; private set; }

		/// <summary>
		/// Gets the layers container after the change.
		/// </summary>
		public IList NewLayers { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.MouseButtonDown"/>, <see cref="XamMap.MouseButtonUp"/> and <see cref="XamMap.MouseDoubleClick"/> events.
	/// </summary>
	public class MapMouseButtonEventArgs : EventArgs
	{
		/// <exclude />
		public MapMouseButtonEventArgs(Point position) : this(position, null) { }

		/// <exclude />
		public MapMouseButtonEventArgs(Point position, MapElement element)
		{
			this.Position = position;
			// Element is null when the button event happened over empty map area.
			this.Element = element;
		}

		/// <summary>
		/// Gets the MapElement above which the mouse was above, if any.
		/// </summary>
		public MapElement Element { get; private set; }

		/// <summary>
		/// Gets the position of the mouse.
		/// </summary>
		public Point Position { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.MouseOut"/>, <see cref="XamMap.MouseOver"/>, and <see cref="XamMap.MouseMove"/> events.
	/// </summary>
	public class MapMouseEventArgs : EventArgs
	{
		/// <exclude />
		public MapMouseEventArgs(Point position) : this(position, null) { }

		/// <exclude />
		public MapMouseEventArgs(Point position, MapElement element)
		{
			this.Position = position;
			// Element is null when the mouse is not over any MapElement.
			this.Element = element;
		}

		/// <summary>
		/// Gets the MapElement above which the mouse was above, if any.
		/// </summary>
		public MapElement Element { get; private set; }

		/// <summary>
		/// Gets the position of the mouse.
		/// </summary>
		public Point Position { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.WorldRectChanging"/> event.
	/// </summary>
	public class MapRectChangedEventArgs : EventArgs
	{
		/// <exclude />
		public MapRectChangedEventArgs(Rect rect)
		{
			this.Rect = rect;
		}

		/// <summary>
		/// Gets the rectangle representing the new <see cref="XamMap.WorldRect"/> value.
		/// </summary>
		public Rect Rect { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.SelectionChanged"/> event.
	/// </summary>
	public class MapSelectionChangedEventArgs : EventArgs
	{
		/// <exclude />
		public MapSelectionChangedEventArgs()
		{
		}
	}

	/// <summary>
	/// Provides data for value scale changed events.
	/// </summary>
	public class MapValueScaleChangedEventArgs : EventArgs
	{
		/// <exclude />
		public MapValueScaleChangedEventArgs()
		{
		}
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.WindowRectChanged"/> event.
	/// </summary>
	public class MapWindowRectChangedEventArgs : EventArgs
	{
		/// <exclude />
		public MapWindowRectChangedEventArgs(Rect windowRect, Point windowCenter, double windowScale)
		{
			this.WindowRect = windowRect;
			this.WindowCenter = windowCenter;
			this.WindowScale = windowScale;
		}

		/// <summary>
		/// Returns a <see cref="Rect"/> representation of the current <see cref="XamMap.WindowRect"/> property.
		/// </summary>
		public Rect WindowRect { get; private set; }

		/// <summary>
		/// Returns a <see cref="Point"/> representation of the current <see cref="XamMap.WindowCenter"/> property.
		/// </summary>
		public Point WindowCenter { get; private set; }

		/// <summary>
		/// Returns a <see cref="double"/> representation of the current <see cref="XamMap.WindowScale"/> property.
		/// </summary>
		public double WindowScale { get; private set; }
	}

	/// <summary>
	/// Provides data for the <see cref="XamMap.WorldRectChanged"/> event.
	/// </summary>
	public class MapWorldRectChangedEventArgs : EventArgs
	{
		/// <exclude />
		public MapWorldRectChangedEventArgs(Rect oldWorldRect, Rect newWorldRect)
		{
			this.OldWorldRect = oldWorldRect;
			this.NewWorldRect = newWorldRect;
		}

		/// <summary>
		/// Gets the rectangle representing the old <see cref="XamMap.WorldRect"/> value.
		/// </summary>
		public Rect OldWorldRect { get; private set; }

		/// <summary>
		/// Gets the rectangle representing the new <see cref="XamMap.WorldRect"/> value.
		/// </summary>
		public Rect NewWorldRect { get; private set; }
	}
}
