/*
 * Collects what the extent, effectExtent and graphic elements of one inline or anchored drawing
 * supply, until its end callback turns the graphical object into image nodes.
 */
using Synetors.Documents.OfficeOpenXml.Core;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed partial class RichTextDocumentPartManager
	{
		private sealed class GraphicsContainer
		{
			public GraphicsContainer(GraphicsContainerType type)
			{
				this.Type = type;
			}

			public CT_GraphicalObject GraphicalObject { get; set; }

			public string NodeId { get; set; }

			public RichTextMargin? RenderEffectsMargin { get; set; }

			public RichTextSize? RenderSize { get; set; }

			public GraphicsContainerType Type { get; private set; }
		}
	}
}
