using System.Windows.Shapes;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a collection of shapes and/or other UIElements and Visuals that
	/// form the visual representation of a MapElement.
	/// </summary>
	internal class MapElementVisual
	{
		/// <summary>
		/// The main graphics shape.
		/// </summary>
		public Shape Shape;

		/// <summary>
		/// The drop shadow graphics shape.
		/// </summary>
		public Shape ShadowShape;

		/// <summary>
		/// Zero or more text blocks sitting atop the main graphics shape.
		/// </summary>
		public SmartTextBlock[] TextBlocks;

		/// <summary>
		/// Viewer shown for this element's value.
		/// </summary>
		public MapValueViewer ValueViewer;

		/// <summary>
		/// Creates a new MapElementVisual.
		/// </summary>
		public MapElementVisual()
		{

		}

		/// <summary>
		/// Hover animation for this element, kept with the visual so it can be reset later.
		/// </summary>
		public HoverStoryboard HoverStoryboard;
	}
}
