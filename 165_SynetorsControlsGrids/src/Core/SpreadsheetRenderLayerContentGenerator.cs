/*
 * Extends RenderLayerContentGenerator with a required RenderCache, and supplies a renderer base
 * whose graphics wrap the drawing context in a WpfSpreadsheetGraphics using the owner's cache.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	internal abstract class SpreadsheetRenderLayerContentGenerator<TControl> : RenderLayerContentGenerator<TControl, ISpreadsheetGraphics>
		where TControl : class
	{
		protected abstract SpreadsheetRenderCache RenderCache
		{
			get;
		}

		protected SpreadsheetRenderLayerContentGenerator(TControl control, ElementLayerInfo layerInfo)
			: base(control, layerInfo)
		{
		}

		protected internal class SpreadsheetRenderer : Renderer
		{
			protected override ISpreadsheetGraphics CreateGraphics(System.Windows.Media.DrawingContext dc)
			{
				// The casts require the owner to be this generator type and its cache a
				// WpfSpreadsheetRenderCache; anything else throws InvalidCastException.
				return new WpfSpreadsheetGraphics(dc, (WpfSpreadsheetRenderCache)((SpreadsheetRenderLayerContentGenerator<TControl>)Owner).RenderCache);
			}

			protected SpreadsheetRenderer(RenderLayerContentGenerator<TControl, ISpreadsheetGraphics> owner)
				: base(owner)
			{
			}
		}
	}
}
