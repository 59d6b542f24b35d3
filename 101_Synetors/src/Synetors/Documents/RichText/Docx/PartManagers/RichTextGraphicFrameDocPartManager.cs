/*
 * Builds image nodes from graphic frames in a Word drawing part, passing per-frame state between
 * XML load callbacks on the part manager's ContextStack. When an e2oholder element starts, a
 * GraphicsFrame carrying the node id is pushed. An effectOffset element sets its margin in twips,
 * and the end of a graphic element copies the graphical object into it. When the e2oholder's
 * children finish loading, the object is unpackaged, and an image node gets the frame's id and
 * margin and is handed to the document manager. The other callbacks find no frame and do nothing
 * unless the e2oholder callback ran first.
 */
using System.Linq;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using NamespaceDefinitions = Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal sealed class RichTextGraphicFrameDocPartManager : GraphicFrameDocPartManager
    {
        /// <summary>
        /// The constructor is private and only the static Instance is created, so the callbacks are
        /// static and keep no state in the manager.
        /// </summary>
        private RichTextGraphicFrameDocPartManager()
        {
            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/e2oholder",
                LoadE2oholderElement);

            this.RegisterOnChildrenLoadedCallback(
                "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/e2oholder",
                LoadE2oholderEndElement);

            this.RegisterOnElementLoadedCallback(
                "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/effectOffset",
                LoadEffectOffsetElement);

            this.RegisterOnChildrenLoadedCallback(
                "http://purl.oclc.org/ooxml/drawingml/main/graphic",
                LoadGraphicEndElement);
        }

        public static readonly RichTextGraphicFrameDocPartManager Instance = new RichTextGraphicFrameDocPartManager();

        protected override void InitializeForSerialization()
        {
            base.InitializeForSerialization();

            // Adds the shared drawing load callbacks after the base class has set up its own.
            DrawingPartManagerHelpers.RegisterLoadCallbacks(this);
        }

        public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
        {
            // Looks for the isSupported extension attribute on the unknown element's root.
            AttributeValue v = unknownStructure.RootElement.Attributes.FirstOrDefault(
                    v2 => v2.AttributeName.GetStrictQualifiedName(this.DocumentManager) == "http://schemas.synetors.com/officeExtensions/isSupported");

            // Content counts as unsupported when the value is null or ST_OnOff parses it as false.
            if (v.Value == null || !(bool)ST_OnOff.Parse(v.Value))
            {
                this.DocumentManager.OnUnsupportedContentDetected();
            }
        }

        /// <summary>
        /// Carries one frame's data between the start, effectOffset, graphic and end callbacks.
        /// </summary>
        private class GraphicsFrame
        {
            public GraphicsFrame()
            {
            }

            public CT_GraphicalObject GraphicalObject { get; set; }
            public string NodeId { get; set; }
            /// <summary>
            /// Stays null unless an effectOffset element is loaded for this frame.
            /// </summary>
            public RichTextMargin? RenderEffectsMargin { get; set; }
        }

        private static void LoadE2oholderElement(XmlPartManagerBase partManager)
        {
            partManager.ContextStack.Push(new GraphicsFrame { NodeId = DocXUtilities.GetNodeId(partManager) });
        }

        private static void LoadE2oholderEndElement(XmlPartManagerBase partManager)
        {
            GraphicsFrame frame = partManager.ContextStack.Get<GraphicsFrame>();
            // Without a pushed frame there is nothing to attach, so the element is ignored.
            if (frame == null) { return; }

            DocXUtilities.UnpackageGraphicalObject(partManager, frame.GraphicalObject, n =>
            {
                // Unpackaged nodes that are not images are skipped.
                ImageNode imageNode = n as ImageNode;
                if (imageNode == null) { return; }

                imageNode.Id = frame.NodeId;
                imageNode.RenderEffectsMargin = frame.RenderEffectsMargin;
                // Each matching image replaces the document manager's ImageNode, so the last one
                // unpackaged is kept.
                GetMetroBlobDocumentManager(partManager).ImageNode = imageNode;
            });
        }

        private static void LoadEffectOffsetElement(XmlPartManagerBase partManager)
        {
            GraphicsFrame frame = partManager.ContextStack.Get<GraphicsFrame>();
            if (frame == null) { return; }

            ST_Coordinate left, top, right, bottom;
            NamespaceDefinitions.DrawingMLWordProcessingDrawing.ReadEffectOffsetElement(
                partManager,
                out left,
                out top,
                out right,
                out bottom);

            // Each of the four offsets is converted to twips and wrapped in an Extent.
            frame.RenderEffectsMargin = new RichTextMargin()
            {
                Left = new Extent(left.GetTwips()),
                Top = new Extent(top.GetTwips()),
                Right = new Extent(right.GetTwips()),
                Bottom = new Extent(bottom.GetTwips())
            };
        }

        private static void LoadGraphicEndElement(XmlPartManagerBase partManager)
        {
            GraphicsFrame frame = partManager.ContextStack.Get<GraphicsFrame>();
            CT_GraphicalObject graphicalObject = partManager.ContextStack.Get<CT_GraphicalObject>();

            // Both the frame and the graphical object must be present, or the frame keeps no
            // object.
            if (frame == null || graphicalObject == null) { return; }

            // This depends on the graphic end callback running before the e2oholder end callback,
            // which unpackages this object.
            frame.GraphicalObject = graphicalObject;
        }

        private static RtfMetroBlobDocumentManager GetMetroBlobDocumentManager(XmlPartManagerBase partManager)
        {
            // The cast throws InvalidCastException if the document manager is any other type.
            return (RtfMetroBlobDocumentManager)partManager.DocumentManager;
        }
    }
}
