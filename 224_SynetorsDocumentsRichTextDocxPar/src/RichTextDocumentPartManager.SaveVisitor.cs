/*
 * Writes a rich text node tree as WordprocessingML. Each Visit override opens its element on the
 * part manager's XML writer, adds the node id as an extension attribute, writes settings, visits
 * the children and closes the element, so every start call is paired with one WriteEndElement in
 * order. Images become inline drawings whose data is saved as image parts or external links, with
 * relationship ids cached per image and per URI. A hyperlink holding only one image is written as
 * an hlinkClick on the drawing. Text is split at tabs through one reusable buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed partial class RichTextDocumentPartManager
	{
		private sealed class SaveVisitor : NodeTreeWalker
		{
			#region Constructor

			/// <summary>
			/// A new visitor is made for each SaveCore call: drawing ids start at 1 and both
			/// relationship caches start empty, so ids and cache hits only span the tree this
			/// instance visits.
			/// </summary>
			public SaveVisitor(RichTextDocumentPartManager partManager)
			{
				this._documentManager = partManager.WordDocumentManager;

				this._nextDrawingId = 1;

				this._partManager = partManager;

				this._savedImagesToRelationshipId = new Dictionary<RichTextImage, string>();
				this._savedImageUrisToRelationshipId = new Dictionary<string, string>();

				this._textNodeBuffer = new StringBuilder();
			}

			#endregion Constructor

			#region Methods

			#region Public

			#region Overrides

			public override void VisitBodyNode(DocumentBodyNode node)
			{
				WordProcessingMLMain.WriteBodyElement(this._partManager);

				// The nodeId attribute must follow the start element directly so it lands on body
				// and not on a child element.
				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitBreakNode(BreakNode node)
			{
				// The break type and clear mode are converted to their WordprocessingML
				// enumerations before br is opened; the node id is then written on br.
				WordProcessingMLMain.WriteBrElement(this._partManager, node.BreakType.ToST_BrType(), node.BreakClearMode.ToST_BrClear());

				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitCellNode(TableCellNode node)
			{
				// The cell id is passed to the tc writer as well as written as nodeId; on load,
				// LoadTcElement assigns the id it reads from tc straight to the new TableCellNode.
				WordProcessingMLMain.WriteTcElement(this._partManager, node.Id);

				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				// Cell properties are written before the content, because tcPr must precede the
				// cell's paragraphs.
				RichTextCommonPartHelpers.SaveTableCellSettings(this._partManager, node.Settings, true);

				this.VisitChildren(node);

				// A cell must end with a paragraph: when it has no children or its last child is,
				// for example, a nested table, an empty p element is appended and closed at once.
				if (node.ChildNodes.Count == 0 || !(node.ChildNodes[node.ChildNodes.Count - 1] is ParagraphNode))
				{
					WordProcessingMLMain.WritePElement(this._partManager, null, null, null, null, null);
					this._partManager.XmlWriteManager.WriteEndElement();
				}

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitHyperlinkNode(HyperlinkNode node)
			{
				// A hyperlink whose only content is one run holding one image writes no hyperlink
				// element; VisitImageNode emits the link as hlinkClick inside docPr instead, so
				// the link appears exactly once.
				if (ShouldUseHlinkClickInImageDocPr(node))
				{
					this.VisitChildren(node);
					return;
				}

				this.WriteHyperlinkNodeStartElement(node);

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitImageNode(ImageNode node)
			{
				// Elements are written in this order: drawing, inline with all four wrap distances
				// zero, extent, optional effectExtent, docPr with optional hlinkClick,
				// cNvGraphicFramePr with graphicFrameLocks, graphic, and finally inline and
				// drawing are closed.
				WordProcessingMLMain.WriteDrawingElement(this._partManager);

				DrawingMLWordProcessingDrawing.WriteInlineElement(this._partManager,
				                                                  (ST_WrapDistance)0u,
				                                                  (ST_WrapDistance)0u,
				                                                  (ST_WrapDistance)0u,
				                                                  (ST_WrapDistance)0u);

				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				// GetImageRenderSize always yields a size, falling back to a stretch size, then
				// the image's own dimensions, then a fixed 100 by 100.
				var renderSize = GetImageRenderSize(node);
				DrawingMLWordProcessingDrawing.WriteExtentElement(this._partManager,
				                                                  (long)Utilities.MidpointRoundingAwayFromZero(renderSize.Width.Emus),
				                                                  (long)Utilities.MidpointRoundingAwayFromZero(renderSize.Height.Emus));
				this._partManager.XmlWriteManager.WriteEndElement();

				// effectExtent is written only when the node carries margins; each side is
				// converted to EMUs, rounded, cast to long and wrapped as an ST_Coordinate.
				if (node.RenderEffectsMargin != null)
				{
					var renderEffectsMargin = node.RenderEffectsMargin.Value;
					DrawingMLWordProcessingDrawing.WriteEffectExtentElement(this._partManager,
					                                                        ST_Coordinate.FromLong((long)Utilities.MidpointRoundingAwayFromZero(renderEffectsMargin.Left.Emus)),
					                                                        ST_Coordinate.FromLong((long)Utilities.MidpointRoundingAwayFromZero(renderEffectsMargin.Top.Emus)),
					                                                        ST_Coordinate.FromLong((long)Utilities.MidpointRoundingAwayFromZero(renderEffectsMargin.Right.Emus)),
					                                                        ST_Coordinate.FromLong((long)Utilities.MidpointRoundingAwayFromZero(renderEffectsMargin.Bottom.Emus)));
					this._partManager.XmlWriteManager.WriteEndElement();
				}

				// docPr names follow the drawing counter, so the first image is "Picture 1" with
				// id 1 and the second is "Picture 2" with id 2; the post-increment keeps ids
				// unique within this save.
				var imageNodeName = "Picture " + this._nextDrawingId;
				DrawingMLWordProcessingDrawing.WriteDocPrElement(this._partManager, (ST_DrawingElementId)this._nextDrawingId++, imageNodeName, null, false, null);

				// isSupported=true marks docPr as written by this code; LoadDocPrElement reports
				// unsupported content when that attribute is missing or false.
				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.isSupported, ST_OnOff.True.ToString());

				// Wrap the image in an hlinkClick element in the cNvPr element if the parent node of the image
				// is the run node in a hyperlink and the hyperlink contains the image.
				var hyperlinkNode = node.Parent.Parent as HyperlinkNode;
				// node.Parent.Parent is a hyperlink only when the image sits in a run directly
				// inside it, and the same single-run single-image test as VisitHyperlinkNode must
				// hold before the link is written here.
				if (hyperlinkNode != null && ShouldUseHlinkClickInImageDocPr(hyperlinkNode))
				{
					// A missing tooltip becomes an empty string, and a null URI gives a null
					// relationship id; otherwise every image link creates its own hyperlink
					// relationship.
					var tooltip = hyperlinkNode.Tooltip ?? "";
					var history = hyperlinkNode.TrackHistory;
					var id = hyperlinkNode.Uri == null ? null : this._documentManager.CreateHyperlinkRelationship(new Uri(hyperlinkNode.Uri, UriKind.RelativeOrAbsolute));

					DrawingMLMain.WriteHlinkClickElement(this._partManager,
					                                     id,
					                                     "",
					                                     "",
					                                     "",
					                                     tooltip,
					                                     history,
					                                     false,
					                                     false);
					this._partManager.XmlWriteManager.WriteEndElement();
				}

				// Closes docPr; the hlinkClick, when present, was already closed inside it.
				this._partManager.XmlWriteManager.WriteEndElement();

				// Both cNvGraphicFramePr and the graphicFrameLocks written after it get
				// isSupported=true; LoadCNvGraphicFramePrElement checks the attribute on the frame
				// properties element.
				DrawingMLWordProcessingDrawing.WriteCNvGraphicFramePrElement(this._partManager);
				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.isSupported, ST_OnOff.True.ToString());
				DrawingMLMain.WriteGraphicFrameLocksElement(this._partManager,
				                                            false,
				                                            false,
				                                            false,
				                                            true,
				                                            false,
				                                            false);
				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.isSupported, ST_OnOff.True.ToString());
				// The first call closes graphicFrameLocks and the second closes cNvGraphicFramePr.
				this._partManager.XmlWriteManager.WriteEndElement();
				this._partManager.XmlWriteManager.WriteEndElement();

				// Building the graphical object saves the image part or external link and numbers
				// the picture; the shared drawing helper then serializes it as the graphic
				// element.
				DrawingPartManagerHelpers.SaveGraphicElement(this._partManager, this.CreateCT_GraphicalObjectFromImage(node, renderSize));

				// Closes inline, then drawing.
				this._partManager.XmlWriteManager.WriteEndElement();
				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitParagraphNode(ParagraphNode node)
			{
				this.WriteParagraphNodeStartElement(node);

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitRootNode(DocumentRootNode node)
			{
				// The document element and the extension namespace declaration come first, so
				// nodeId here and every later extension attribute resolve against that
				// declaration.
				WordProcessingMLMain.WriteDocumentElement(this._partManager, this._partManager.DocumentManager.Conformance);

				this._partManager.XmlWriteManager.WriteNamespaceDeclaration(IGOfficeExtensions.Instance, true);

				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				// The background is written only when settings carry one; the color is split into
				// the four color info values that LoadBackgroundElement parses back into a color.
				if (node.Settings != null && node.Settings.Background != null)
				{
					RichTextCommonPartHelpers.GetColorInfoValues(this._partManager, node.Settings.Background,
					                                             out var st_HexColorinfoValue_Val,
					                                             out var color2ColorInfoValue_Val,
					                                             out var color2ColorInfoValue_Tint,
					                                             out var colorInfoValue_Shade);
					WordProcessingMLMain.WriteBackgroundElement(this._partManager,
					                                            st_HexColorinfoValue_Val,
					                                            color2ColorInfoValue_Val,
					                                            color2ColorInfoValue_Tint,
					                                            colorInfoValue_Shade);
					this._partManager.XmlWriteManager.WriteEndElement();
				}

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitRowNode(TableRowNode node)
			{
				WordProcessingMLMain.WriteTrElement(this._partManager,
				                                    null,
				                                    null,
				                                    null,
				                                    null);

				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				// Table property exceptions are written before the row properties, using
				// WriteTblPrExElement as the element writer and no style id.
				RichTextCommonPartHelpers.SaveTableSettings(this._partManager, node.TableSettingsExceptions, null, WordProcessingMLMain.WriteTblPrExElement);

				RichTextCommonPartHelpers.SaveTableRowSettings(this._partManager, node.Settings);

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitRunNode(RunNode node)
			{
				this.WriteRunNodeStartElement(node);

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitTableNode(TableNode node)
			{
				WordProcessingMLMain.WriteTblElement(this._partManager);

				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				// Table properties and then the column grid are written before any rows, as the
				// table's children follow them.
				RichTextCommonPartHelpers.SaveTableSettings(this._partManager, node.Settings, node.StyleId);

				RichTextCommonPartHelpers.SaveTableGrid(this._partManager, node.Grid);

				this.VisitChildren(node);

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			public override void VisitTextNode(TextNode node)
			{
				var nodeWasSerialized = false;

				// Tabs split the text: "a\tb" yields t("a"), tab, t("b"), and "a\t\tb" yields t,
				// tab, tab, t, because flushing an empty buffer writes nothing. The buffer is a
				// field shared across calls, so each call must leave it empty.
				var nodeText = node.Text;
				if (nodeText != null)
				{
					for (int i = 0, count = nodeText.Length; i < count; i++)
					{
						var ch = nodeText[i];

						switch (ch)
						{
							case '\t':
							{
								this.WriteTElementFromBuffer(node, ref nodeWasSerialized);
								WordProcessingMLMain.WriteTabElement(this._partManager);
								this._partManager.XmlWriteManager.WriteEndElement();
							}
								break;

							default:
								this._textNodeBuffer.Append(ch);
								break;
						}
					}
					// Flushes the text after the last tab so nothing is left for the next text
					// node.
					this.WriteTElementFromBuffer(node, ref nodeWasSerialized);
				}

				// When no t element was written, for null, empty or tab-only text, an empty t
				// without a node id is written, so "\t" yields a tab followed by an empty t.
				if (!nodeWasSerialized)
				{
					WordProcessingMLMain.WriteTElement(this._partManager, string.Empty, null);
					this._partManager.XmlWriteManager.WriteEndElement();
				}
			}

			#endregion // Overrides

			#endregion // Public

			#region Private

			/// <summary>
			/// Builds the pic:pic graphic data for an image. The node's transform is used when it
			/// converts; otherwise a new transform carries only the render size as its extents.
			/// </summary>
			public CT_GraphicalObject CreateCT_GraphicalObjectFromImage(ImageNode node, RichTextSize renderSize)
			{
				var transform2D = DocXUtilities.ToCT_Transform2D(node.Transform);
				if (transform2D == null)
				{
					transform2D = new CT_Transform2D();
					transform2D.Extents = DocXUtilities.ToCT_PositiveSize2D(renderSize);
				}

				var graphicalObject = new CT_GraphicalObject();
				var graphicData = new CT_GraphicalObjectData
				                  {
				                  	Uri = DrawingMLPicture.Instance.GetNamespaceUri(this._partManager.DocumentManager.Conformance)
				                  };
				// The graphic data holds its content as (strict element name, object) pairs; the
				// single entry here is the picture.
				var contentList = new List<Tuple<string, object>>();

				// Picture
				contentList.Add(Tuple.Create(DrawingMLPicture.Instance.pic,
				                             (object)new CT_Picture
				                                     {
				                                     	// Picture ids come from _nextPictureId, incremented
				                                     	// per image and separate from the docPr counter.
				                                     	// Building the blip calls SaveImage and
				                                     	// SaveImageUri, so constructing this object creates
				                                     	// the image part or external relationship; Embed and
				                                     	// Link stay null when no image or URI applies.
				                                     	NvPicPr = new CT_PictureNonVisual
				                                     	          {
				                                     	          	CNvPr = new CT_NonVisualDrawingProps
				                                     	          	        {
				                                     	          	        	Id = (uint)(this._nextPictureId++),
				                                     	          	        	Name = "Image"
				                                     	          	        },
				                                     	          	CNvPicPr = new CT_NonVisualPictureProperties()
				                                     	          },
				                                     	BlipFill = new CT_BlipFillProperties
				                                     	           {
				                                     	           	Blip = new CT_Blip
				                                     	           	       {
				                                     	           	       	Embed = this.SaveImage(SerializationUtilities.GetImageToSerialize(node, true, true))?.GetResult(),
				                                     	           	       	Link = this.SaveImageUri(SerializationUtilities.GetImageUriToSerialize(node, true, true))
				                                     	           	       },
				                                     	           	SrcRect = DocXUtilities.ToCT_RelativeRect(node.Cropping),
				                                     	           	FillMode = new CT_StretchInfoProperties
				                                     	           	           {
				                                     	           	           	FillRect = new CT_RelativeRect()
				                                     	           	           }
				                                     	           },
				                                     	SpPr = new CT_ShapeProperties
				                                     	       {
				                                     	       	Xfrm = transform2D,
				                                     	       	Geom = new CT_PresetGeometry2D
				                                     	       	       {
				                                     	       	       	Prst = ST_ShapeType.rect,
				                                     	       	       	AvLst = new CT_GeomGuideList()
				                                     	       	       }
				                                     	       }
				                                     }));

				graphicData.ContentByStrictElementName = contentList;
				graphicalObject.GraphicData = graphicData;

				return graphicalObject;
			}

			/// <summary>
			/// Returns a work item carrying the relationship id of the image part, or null for a
			/// null image or a format with no part manager. A repeat of an image already saved
			/// returns the cached id without creating a second part.
			/// </summary>
			private WorkItem<string> SaveImage(RichTextImage image)
			{
				if (image == null)
					return null;

				// Return the previous relationship ID if the image was already saved.
				string id;
				// The cache is filled only in the continuation below, once CreatePart has produced
				// the relationship.
				if (this._savedImagesToRelationshipId.TryGetValue(image, out id))
					return WorkItem.FromResult(id);

				ImagePartManagerBase imagePartManager;

				// Maps each supported format to its part manager; Bmp and Dib use two different
				// instances of BmpPartManager.
				switch (image.Format)
				{
					case RichTextImageFormat.Bmp:
						imagePartManager = BmpPartManager.BmpInstance;
						break;

					case RichTextImageFormat.Dib:
						imagePartManager = BmpPartManager.DibInstance;
						break;

					case RichTextImageFormat.Emf:
						imagePartManager = EmfPartManager.Instance;
						break;

					case RichTextImageFormat.Gif:
						imagePartManager = GifPartManager.Instance;
						break;

					case RichTextImageFormat.Jpeg:
						imagePartManager = JpegPartManager.Instance;
						break;

					case RichTextImageFormat.Png:
						imagePartManager = PngPartManager.Instance;
						break;

					case RichTextImageFormat.Tiff:
						imagePartManager = TiffPartManager.Instance;
						break;

					case RichTextImageFormat.Wmf:
						imagePartManager = WmfPartManager.Instance;
						break;

					// A format not listed gets no part, so the blip is written without Embed.
					default:
						return null;
				}

				// The image data is tagged with the source image and sent to CreatePart with the
				// format that the part manager derives from its base part name.
				var imagePartManagerFormat = imagePartManager.BaseWordPartName;
				var data = new ImageData(imagePartManager.GetFormat(imagePartManagerFormat), image.GetData().ToArray()) { Tag = image };
				return this._partManager.DocumentManager.CreatePart(imagePartManager,
				                                                    data,
				                                                    null)
				                   .Then(t =>
				                         {
				                         	// Store the relationship so that if the image is used
				                         	// again after it is saved, the same relationship ID can
				                         	// be returned above.
				                         	var rid = t.GetResult().Item2;
				                         	// Item2 of the CreatePart result is the relationship
				                         	// id; storing it lets later uses of an equal image
				                         	// reuse it.
				                         	this._savedImagesToRelationshipId[image] = rid;
				                         	return rid;
				                         });
			}

			/// <summary>
			/// Turns an image URI into an external relationship id, or null when the URI cannot be
			/// resolved.
			/// </summary>
			private string SaveImageUri(string imageUri)
			{
				if (imageUri == null)
					return null;

				// Resolve the image uri. If the document has an absolute path,
				// resolve the image uri relative to the document's path.
				Uri resolvedUri;

				Uri baseUri;
				if (Uri.TryCreate(this._documentManager.GetLocalPath(), UriKind.Absolute, out baseUri))
				{
					if (!Uri.TryCreate(baseUri, imageUri, out resolvedUri))
						// The uri is invalid.
						return null;
				}
				else if (!Uri.TryCreate(imageUri, UriKind.Absolute, out resolvedUri))
				{
					// The document and imageUri are both relative so the image uri cannot be resolved.
					return null;
				}

				// Return the previous relationship ID if the image was already saved.
				string id;
				// The cache key is the URI string as given, not the resolved URI, so "img.png" and
				// "./img.png" get separate relationships.
				if (!this._savedImageUrisToRelationshipId.TryGetValue(imageUri, out id))
				{
					id = this._partManager.DocumentManager.CreateExternalRelationship(resolvedUri, ImagePartManagerBase.GetImageRelationshipType(this._documentManager.Conformance), null);
					this._savedImageUrisToRelationshipId[imageUri] = id;
				}
				return id;
			}

			/// <summary>
			/// True only when there is exactly one child, it is a RunNode, and that run's only
			/// child is an ImageNode. A hyperlink with text, with two runs, or with an image plus a
			/// break fails.
			/// </summary>
			private static bool ShouldUseHlinkClickInImageDocPr(HyperlinkNode hyperlinkNode)
			{
				// Look for a hyperlink holding a single run with a single image node.
				if (hyperlinkNode.ChildNodes.Count != 1)
					return false;

				var runNode = hyperlinkNode.ChildNodes[0] as RunNode;
				if (runNode == null || runNode.ChildNodes.Count != 1)
					return false;

				var imageNode = runNode.ChildNodes[0] as ImageNode;
				return imageNode != null;
			}

			/// <summary>
			/// Action, target and target frame are always written as null; only the tooltip, the
			/// history flag and the relationship id vary.
			/// </summary>
			private void WriteHyperlinkNodeStartElement(HyperlinkNode node)
			{
				string action = null;
				var tooltip = node.Tooltip;
				string target = null;
				var history = node.TrackHistory;
				string targetFrame = null;
				// The URI is parsed as relative or absolute, and each hyperlink written gets a new
				// relationship; a null URI writes no id.
				var id = node.Uri == null ? null : this._documentManager.CreateHyperlinkRelationship(new Uri(node.Uri, UriKind.RelativeOrAbsolute));

				WordProcessingMLMain.WriteHyperlinkElement(this._partManager,
				                                           action,
				                                           tooltip,
				                                           target,
				                                           history,
				                                           targetFrame,
				                                           id);

				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);
			}

			/// <summary>
			/// The id is written first, then unclosedParagraph=true when the paragraph mark is not
			/// selected; LoadPElement reads this back into IsLastParagraphMissingParagraphMark. The
			/// same flag is passed to the settings writer.
			/// </summary>
			private void WriteParagraphNodeStartElement(ParagraphNode node)
			{
				WordProcessingMLMain.WritePElement(this._partManager, null, null, null, null, null);
				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				var hasParagraphMark = SerializationUtilities.IsParagraphMarkSelected(node);
				if (!hasParagraphMark)
					this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.unclosedParagraph, ST_OnOff.True.ToString());

				RichTextCommonPartHelpers.SaveParagraphSettings(this._partManager,
				                                                node.Settings,
				                                                node.StyleId,
				                                                node.MarkSettings,
				                                                hasParagraphMark);
			}

			/// <summary>
			/// Run start: nodeId, then character settings with the run's style id; the caller
			/// visits the children and closes r.
			/// </summary>
			private void WriteRunNodeStartElement(RunNode node)
			{
				WordProcessingMLMain.WriteRElement(this._partManager, null, null, null);
				this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id);

				RichTextCommonPartHelpers.SaveCharacterSettings(this._partManager,
				                                                node.Settings,
				                                                node.StyleId);
			}

			/// <summary>
			/// Writes the buffered text as one t element, sets the caller's flag and clears the
			/// buffer. An empty buffer writes nothing and leaves the flag unchanged.
			/// </summary>
			private void WriteTElementFromBuffer(TextNode node, ref bool elementWritten)
			{
				if (this._textNodeBuffer.Length == 0)
					return;

				elementWritten = true;
				// The callback adds the node id to each t written, so a tab-split node produces
				// several t elements carrying the same id.
				WordProcessingMLMain.WriteTElement(this._partManager, this._textNodeBuffer.ToString(), () => this._partManager.XmlWriteManager.WriteAttribute(IGOfficeExtensions.nodeId, node.Id));
				this._partManager.XmlWriteManager.WriteEndElement();
				this._textNodeBuffer.Clear();
			}

			#endregion // Private

			#endregion Methods

			#region Fields

			#region Readonly

			// Reusable buffer to aggregate text.
			private readonly StringBuilder _textNodeBuffer;

			#endregion // Readonly

			#region Non-Readonly

			/// <summary>
			/// The drawing counter starts at 1, while _nextPictureId has no initializer and starts
			/// at 0.
			/// </summary>
			private readonly RichTextWordDocumentManager _documentManager;
			private uint _nextDrawingId;
			private uint _nextPictureId;
			private readonly RichTextDocumentPartManager _partManager;
			/// <summary>
			/// Relationship ids of saved images, looked up with the dictionary's default equality
			/// for RichTextImage.
			/// </summary>
			private readonly Dictionary<RichTextImage, string> _savedImagesToRelationshipId;
			private readonly Dictionary<string, string> _savedImageUrisToRelationshipId;

			#endregion Non-Readonly

			#endregion Fields
		}
	}
}
