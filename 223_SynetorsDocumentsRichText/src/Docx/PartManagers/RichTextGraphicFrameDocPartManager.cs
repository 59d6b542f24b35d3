/*
 * Singleton part manager that turns a DrawingML e2oholder graphic frame into an image node on the
 * document manager. Its load callbacks share one GraphicsFrame through the context stack. The
 * e2oholder start pushes the frame with its node id, an effectOffset child fills in the effects
 * margin, and the end of graphic attaches the parsed graphical object. The e2oholder end then
 * unpacks that object and hands the resulting image to RtfMetroBlobDocumentManager. Unknown
 * structures get the same isSupported check as in the down-rev manager.
 */
using System;
using System.Linq;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.RichText.Docx;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed class RichTextGraphicFrameDocPartManager : GraphicFrameDocPartManager
    {
        private RichTextGraphicFrameDocPartManager()
        {
			// The start callback creates the frame that the effectOffset, graphic-end and
			// e2oholder-end callbacks later fetch; without it each of them returns early.
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/e2oholder", LoadE2oholderElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/e2oholder", LoadE2oholderEndElement, true);

			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/effectOffset", LoadEffectOffsetElement, true);

			// A children-loaded callback is used so the CT_GraphicalObject is fully parsed before
			// it is attached to the frame.
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphic", LoadGraphicEndElement, true);
        }

		protected override void InitializeForSerialization()
		{
			base.InitializeForSerialization();

			// The shared drawing load callbacks are added after the base setup so this manager
			// handles them too.
			DrawingPartManagerHelpers.RegisterLoadCallbacks(this);
		}

		public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
		{
			var unknownStructureIsSupportedAttribute = unknownStructure.RootElement.Attributes.FirstOrDefault(v => v.AttributeName.GetStrictQualifiedName(this.DocumentManager) == "http://schemas.synetors.com/officeExtensions/isSupported");
	
			if (unknownStructureIsSupportedAttribute.Value == null || ST_OnOff.ParseBool(unknownStructureIsSupportedAttribute.Value) == false)
				this.DocumentManager.OnUnsupportedContentDetected();
		}

        #region Private/Internal Methods

		#region LoadXXX methods

		private static void LoadE2oholderElement(XmlPartManagerBase partManager)
		{
			partManager.ContextStack.Push(new GraphicsFrame
			{
				NodeId = DocXUtilities.GetNodeId(partManager),
			});
		}

		private static void LoadE2oholderEndElement(XmlPartManagerBase partManager)
		{
			var graphicsFrame = partManager.ContextStack.Get<GraphicsFrame>();

			if (graphicsFrame == null)
				return;

			// Only image nodes are used and any other unpacked node is ignored; if several images
			// come out, the last one assigned stays in the document manager's ImageNode.
			DocXUtilities.UnpackageGraphicalObject(partManager, graphicsFrame.GraphicalObject, node =>
			{
				var imageNode = node as ImageNode;

				if (imageNode == null)
					return;

				// The id comes from the start element; the margin stays null if no effectOffset
				// element was read.
				imageNode.Id = graphicsFrame.NodeId;
				imageNode.RenderEffectsMargin = graphicsFrame.RenderEffectsMargin;
				GetMetroBlobDocumentManager(partManager).ImageNode = imageNode;
			});
		}

		private static void LoadEffectOffsetElement(XmlPartManagerBase partManager)
		{
			var graphicsFrame = partManager.ContextStack.Get<GraphicsFrame>();

			if (graphicsFrame == null)
				return;

			ST_Coordinate left;
			ST_Coordinate top;
			ST_Coordinate right;
			ST_Coordinate bottom;
			
			// The four edge offsets are read as ST_Coordinate values, and each is converted to
			// twips to build its Extent.
			OfficeOpenXml.Word.NamespaceDefinitions.DrawingMLWordProcessingDrawing.ReadEffectOffsetElement(partManager, out left, out top, out right, out bottom);

			graphicsFrame.RenderEffectsMargin = new RichTextMargin
			{
				Left = new Extent(left.GetTwips()),
				Top = new Extent(top.GetTwips()),
				Right = new Extent(right.GetTwips()),
				Bottom = new Extent(bottom.GetTwips()),
			};

		}

		private static void LoadGraphicEndElement(XmlPartManagerBase partManager)
		{
			var graphicsFrame = partManager.ContextStack.Get<GraphicsFrame>();
			var graphic = partManager.ContextStack.Get<CT_GraphicalObject>();

			// If either object is missing, the graphic was not inside an e2oholder or was not
			// parsed, so nothing is attached.
			if (graphicsFrame == null ||
				graphic == null)
				return;

			graphicsFrame.GraphicalObject = graphic;
		}

		#endregion //LoadXXX methods

		/// <summary>
		/// The cast is unchecked, so this manager only works under an RtfMetroBlobDocumentManager.
		/// </summary>
		private static RtfMetroBlobDocumentManager GetMetroBlobDocumentManager(XmlPartManagerBase partManager)
		{
			return (RtfMetroBlobDocumentManager)partManager.DocumentManager;
		}

		#endregion //Private/Internal Methods

        #region Fields

        /// <summary>
        /// Gets the RichTextGraphicFrameDocPartManager singleton
        /// </summary>
		public static readonly RichTextGraphicFrameDocPartManager Instance = new RichTextGraphicFrameDocPartManager();

        /// <summary>
        /// Per-frame state built up across the load callbacks; RenderEffectsMargin is nullable so a
        /// frame without effectOffset can be told apart from one with zero offsets.
        /// </summary>
        private class GraphicsFrame
        {
            public CT_GraphicalObject GraphicalObject { get; set; }
            public String NodeId { get; set; }
            public RichTextMargin? RenderEffectsMargin { get; set; }
        }

        #endregion //Fields
    }
}
