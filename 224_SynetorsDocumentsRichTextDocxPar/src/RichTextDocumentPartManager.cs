/*
 * Loads and saves the main document part of a Word package for the rich text model. Loading runs
 * through static callbacks registered per element name. Start callbacks create nodes and push them
 * on the part manager's context stack, where later callbacks find their parent with Get<T>; end
 * callbacks finish drawings, hyperlinks, runs and paragraphs. Open fields, hyperlinks spanning
 * paragraphs and unsupported regions are tracked in fields of the single Instance. Saving walks
 * the tree with SaveVisitor and then creates the numbering, styles, settings and theme parts in a
 * fixed chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed partial class RichTextDocumentPartManager : DocumentPartManager
	{
		#region Constructors

		/// <summary>
		/// The constructor is private, so Instance is the only object. Element callbacks run when
		/// an element is read, and children callbacks after its content. The p, r, hyperlink,
		/// drawing, sdtContent, inline and anchor elements use both, so the end can close state
		/// opened at the start.
		/// </summary>
		private RichTextDocumentPartManager()
		{
			this._fieldInfos = new Stack<FieldInfo>();

			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/background", RichTextDocumentPartManager.LoadBackgroundElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/document", RichTextDocumentPartManager.LoadDocumentElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/drawing", RichTextDocumentPartManager.LoadDrawingElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/drawing", RichTextDocumentPartManager.LoadDrawingEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/body", RichTextDocumentPartManager.LoadBodyElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/br", RichTextDocumentPartManager.LoadBrElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/fldChar", RichTextDocumentPartManager.LoadFldCharElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/gridCol", RichTextDocumentPartManager.LoadGridColElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/hyperlink", RichTextDocumentPartManager.LoadHyperlinkElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/hyperlink", RichTextDocumentPartManager.LoadHyperlinkEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/ins", RichTextDocumentPartManager.LoadInsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/instrText", RichTextDocumentPartManager.LoadInstrTextElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/object", RichTextDocumentPartManager.LoadObjectElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/p", RichTextDocumentPartManager.LoadPElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/p", RichTextDocumentPartManager.LoadPEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/pict", RichTextDocumentPartManager.LoadPictElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/pStyle", RichTextDocumentPartManager.LoadPStyleElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/r", RichTextDocumentPartManager.LoadRElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/r", RichTextDocumentPartManager.LoadREndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/rStyle", RichTextDocumentPartManager.LoadRStyleElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/sdt", RichTextDocumentPartManager.LoadSdtElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/sdtContent", RichTextDocumentPartManager.LoadSdtContentElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/sdtContent", RichTextDocumentPartManager.LoadSdtContentEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/t", RichTextDocumentPartManager.LoadTElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tbl", RichTextDocumentPartManager.LoadTblElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblGrid", RichTextDocumentPartManager.LoadTblGridElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblPrEx", RichTextDocumentPartManager.LoadTblPrExElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyle", RichTextDocumentPartManager.LoadTblStyleElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tc", RichTextDocumentPartManager.LoadTcElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tr", RichTextDocumentPartManager.LoadTrElement, true);

			// Paragraph, run and table property elements are handled by the shared helpers rather
			// than in this class.
			RichTextCommonPartHelpers.RegisterPPrLoadCallbacks(this);
			RichTextCommonPartHelpers.RegisterRPrLoadCallbacks(this);
			RichTextCommonPartHelpers.RegisterTblPrLoadCallbacks(this);

			// A tab inside a run becomes text; LoadTabElement hands any other tab to the shared
			// helper.
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tab", RichTextDocumentPartManager.LoadTabElement, true);

			// Drawings.
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/anchor", RichTextDocumentPartManager.LoadAnchorElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/anchor", RichTextDocumentPartManager.LoadAnchorEndElement, true);

			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/cNvGraphicFramePr", RichTextDocumentPartManager.LoadCNvGraphicFramePrElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/docPr", RichTextDocumentPartManager.LoadDocPrElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/effectExtent", RichTextDocumentPartManager.LoadEffectExtentElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/extent", RichTextDocumentPartManager.LoadExtentElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/inline", RichTextDocumentPartManager.LoadInlineElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/inline", RichTextDocumentPartManager.LoadInlineEndElement, true);
			// Only the end of graphic is handled here; its CT_GraphicalObject is expected on the
			// context stack by then and is attached to the open GraphicsContainer.
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphic", RichTextDocumentPartManager.LoadGraphicEndElement, true);
			// An hlinkClick inside a drawing's docPr is turned back into a HyperlinkNode around
			// the image run.
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hlinkClick", LoadHlinkClickElement, true);
		}

		#endregion Constructors

		#region Methods

		#region Overrides

		/// <summary>
		/// Assigns the theme, numbering and styles part managers the values 0, 1 and 2 in the
		/// priority map returned here.
		/// </summary>
		public override Dictionary<PartManagerBase, int> CreateTargetLoadPriorityDictionary()
		{
			return new Dictionary<PartManagerBase, int>
			{
				{ RichTextThemePartManager.DocumentInstance, 0 },
				{ RichTextNumberingPartManager.Instance, 1 },
				{ RichTextStylesPartManager.Instance, 2 }
			};
		}

		protected override void InitializeForSerialization()
		{
			// The base initialization runs first; then the drawing callbacks are registered here
			// instead of in the constructor.
			base.InitializeForSerialization();

			DrawingPartManagerHelpers.RegisterLoadCallbacks(this);

			// All six shared settings maps are recreated, replacing any from earlier use. Each
			// uses the value comparer, so two equal settings objects find the same entry.
			this._sharedCharacterSettingsMap = new Dictionary<CharacterSettings, CharacterSettings>(RichTextObjectEqualityComparer<CharacterSettings>.Instance);
			this._sharedParagraphSettingsMap = new Dictionary<ParagraphSettings, ParagraphSettings>(RichTextObjectEqualityComparer<ParagraphSettings>.Instance);
			this._sharedTableAreaCellSettingsMap = new Dictionary<TableAreaCellSettings, TableAreaCellSettings>(RichTextObjectEqualityComparer<TableAreaCellSettings>.Instance);
			this._sharedTableCellSettingsMap = new Dictionary<TableCellSettings, TableCellSettings>(RichTextObjectEqualityComparer<TableCellSettings>.Instance);
			this._sharedTableAreaRowSettingsMap = new Dictionary<TableAreaRowSettings, TableAreaRowSettings>(RichTextObjectEqualityComparer<TableAreaRowSettings>.Instance);
			this._sharedTableRowSettingsMap = new Dictionary<TableRowSettings, TableRowSettings>(RichTextObjectEqualityComparer<TableRowSettings>.Instance);
		}

		protected override WorkItem SaveCore(object context)
		{
			// Only a DocumentRootNode can be saved; any other context returns a null work item.
			var rootNode = context as DocumentRootNode;
			if (rootNode == null)
				return null;

			// The visitor writes the whole document XML synchronously before any related part is
			// created; image parts and relationships are requested during the walk.
			rootNode.Accept(new SaveVisitor(this));

			// The numbering part is created first, and only when list wrappers or list template
			// wrappers exist. The theme part is always created last.
			var documentManager = this.WordDocumentManager;
			// Set in the second step and read in the third, so the order of the Then calls
			// matters.
			var shouldWriteSettingsPart = false;

			// Pre-create parts which must be created ahead of time.
			return Async.If(documentManager.ListWrappers.Any() || documentManager.ListTemplateWrappers.Any(),
			                () => documentManager.CreatePart(RichTextNumberingPartManager.Instance,
			                                                 null,
			                                                 null))
			            .Then(() =>
			                  {
			                  	// A styles part is needed when default character or paragraph
			                  	// settings exist or the root has at least one style. For example,
			                  	// settings with only a background and no styles give a settings
			                  	// part but no styles part.
			                  	var hasSharedObjects = false;
			                  	if (rootNode.Settings != null)
			                  	{
			                  		shouldWriteSettingsPart = true;
			                  		if (rootNode.Settings.DefaultCharacterSettings != null || rootNode.Settings.DefaultParagraphSettings != null)
			                  			hasSharedObjects = true;
			                  	}
			                  	if (!hasSharedObjects)
			                  		hasSharedObjects = rootNode.Styles.Count > 0;

			                  	return Async.If(hasSharedObjects,
			                  	                () => documentManager.CreatePart(RichTextStylesPartManager.Instance,
			                  	                                                 null,
			                  	                                                 null));
			                  })
			            .Then(() => Async.If(shouldWriteSettingsPart,
			                                 () => documentManager.CreatePart(RichTextSettingsPartManager.Instance,
			                                                                  rootNode.Settings,
			                                                                  null)))
			            .Then(() => documentManager.CreatePart(RichTextThemePartManager.DocumentInstance,
			                                                   null,
			                                                   null));
		}

		#endregion // Overrides

		#region Save

		/// <summary>
		/// Outside an unsupported region, a plain run is appended to the parent. Inside one, the
		/// flag's earlier value is passed on before it is set to true, so the helper can tell the
		/// first run created in the region from later ones.
		/// </summary>
		private static RunNode CreateRunNodeHelper(XmlPartManagerBase partManager, NodeBase parentNode)
		{
			if (partManager.IsInUnsupportedContentRegion)
			{
				var haveCreatedRunInUnsupportedContentRegion = partManager.HaveCreatedRunInUnsupportedContentRegion;
				partManager.HaveCreatedRunInUnsupportedContentRegion = true;
				return RichTextObjectHelpers.CreateRunNodeForUnsupportedContent(GetWordDocumentManager(partManager).AssociatedDocument, parentNode, haveCreatedRunInUnsupportedContentRegion);
			}
			else
			{
				var runNode = new RunNode();
				parentNode.ChildNodes.Add(runNode);
				return runNode;
			}
		}

		/// <summary>
		/// Sizes are tried in this order: the resolved render size, the transform's stretch size
		/// even if invalid, the image data's dimensions adjusted for cropping and transform, and
		/// finally 100 by 100. For example, a node with no render size, no transform and unreadable
		/// image data gets 100 by 100.
		/// </summary>
		public static RichTextSize GetImageRenderSize(ImageNode node)
		{
			var renderSize = RichTextObjectHelpers.GetImageNodeRenderSizeResolved(node, false);
			if (renderSize != null)
				return renderSize.Value;

			// When deserializing use the user-specified size of the image even if it is invalid
			if (node.Transform != null)
			{
				if (node.Transform.StretchSize != null)
					return node.Transform.StretchSize.Value;
			}

			var image = SerializationUtilities.GetImageToSerialize(node, true, true);
			if (image != null)
			{
				var dimensions = ImageDimensionsHelper.GetDimensions(image.GetData());
				if (dimensions != null)
					return (RichTextSize)RichTextObjectHelpers.CalculateRenderSize(dimensions.Value, node.Cropping, node.Transform);
			}

			return new RichTextSize(new Size(100, 100));
		}

		/// <summary>
		/// The Anchor container is pushed so that extent, effectExtent and graphic can fill it
		/// while the region is open; LoadAnchorEndElement closes the region entered here.
		/// </summary>
		private static void LoadAnchorElement(XmlPartManagerBase partManager)
		{
			// Anchored images are not supported.
			partManager.DocumentManager.OnUnsupportedContentDetected();
			partManager.EnterUnsupportedContentRegion();

			// Handle in LoadAnchorEndElement
			DrawingMLWordProcessingDrawing.ReadAnchorElement(partManager,
			                                                 out var simplePosition,
			                                                 out var distanceFromTextBottom,
			                                                 out var distanceFromTextLeft,
			                                                 out var distanceFromTextRight,
			                                                 out var distanceFromTextTop,
			                                                 out var drawingObjectMemoryId,
			                                                 out var isAbove,
			                                                 out var isLocked,
			                                                 out var isLocked2,
			                                                 out var relativeHeight,
			                                                 out var shouldBehindDocument);

			partManager.ContextStack.Push(new GraphicsContainer(GraphicsContainerType.Anchor));
		}

		/// <summary>
		/// The drawing is completed while still inside the unsupported region, and then the region
		/// opened in LoadAnchorElement is exited, keeping enter and exit paired.
		/// </summary>
		private static void LoadAnchorEndElement(XmlPartManagerBase partManager)
		{
			OnGraphicsContainerComplete(partManager);

			// No longer in unsupported content region.
			partManager.ExitUnsupportedContentRegion();
		}

		private static void LoadBackgroundElement(XmlPartManagerBase partManager)
		{
			WordProcessingMLMain.ReadBackgroundElement(partManager,
			                                           out var st_HexColorinfoValue_Val,
			                                           out var color2ColorInfoValue_Val,
			                                           out var color2ColorInfoValue_Tint,
			                                           out var colorInfoValue_Shade);

			// The root's settings are allocated on demand, so a background creates them if they do
			// not exist yet.
			var settings = SerializationUtilities.GetSettingsAllocated(GetWordDocumentManager(partManager).DocumentRootNode);
			settings.Background = RichTextCommonPartHelpers.ParseColorInfoValues(partManager, st_HexColorinfoValue_Val, color2ColorInfoValue_Val, color2ColorInfoValue_Tint, colorInfoValue_Shade);
		}

		private static void LoadBodyElement(XmlPartManagerBase partManager)
		{
			var bodyNode = new DocumentBodyNode();
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, bodyNode);
			GetWordDocumentManager(partManager).DocumentRootNode.ChildNodes.Add(bodyNode);
			// The body is pushed so that the p and tbl callbacks find it as their parent through
			// Get<NodeBase>.
			partManager.ContextStack.Push(bodyNode);
		}

		private static void LoadBrElement(XmlPartManagerBase partManager)
		{
			// A br outside any run is skipped.
			var runNode = partManager.ContextStack.Get<RunNode>();
			if (runNode == null) return;

			WordProcessingMLMain.ReadBrElement(partManager, out var type, out var clear);

			var breakNode = new BreakNode();
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, breakNode);
			// The read break type and clear mode are converted to the model's line break type and
			// clear mode.
			breakNode.BreakType = type.ToLineBreakType();
			breakNode.BreakClearMode = clear.ToLineBreakClearMode();
			runNode.ChildNodes.Add(breakNode);
			partManager.ContextStack.Push(breakNode);
		}

		/// <summary>
		/// isSupported is matched by its strict qualified name. A missing attribute, whose default
		/// entry has a null Value, or a false value reports unsupported content, but loading
		/// continues.
		/// </summary>
		private static void LoadCNvGraphicFramePrElement(XmlPartManagerBase partManager)
		{
			var isSupportedAttribute = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault(v =>
			                                                                                              {
			                                                                                              	var attributeName = v.AttributeName;
			                                                                                              	return attributeName.GetStrictQualifiedName(partManager.DocumentManager) == IGOfficeExtensions.isSupported;
			                                                                                              });
			if (isSupportedAttribute.Value == null || !ST_OnOff.ParseBool(isSupportedAttribute.Value))
				partManager.DocumentManager.OnUnsupportedContentDetected();
		}

		/// <summary>
		/// The image does not take its id from docPr; OnGraphicsContainerComplete assigns the
		/// inline element's node id. The isSupported check matches the one on cNvGraphicFramePr.
		/// </summary>
		private static void LoadDocPrElement(XmlPartManagerBase partManager)
		{
			DrawingMLWordProcessingDrawing.ReadDocPrElement(partManager,
			                                                out var id,
			                                                out var name,
			                                                out var descr,
			                                                out var hidden,
			                                                out var title);

			var isSupportedAttribute = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault(v =>
			                                                                                              {
			                                                                                              	var attributeName = v.AttributeName;
			                                                                                              	return attributeName.GetStrictQualifiedName(partManager.DocumentManager) == IGOfficeExtensions.isSupported;
			                                                                                              });
			if (isSupportedAttribute.Value == null || !ST_OnOff.ParseBool(isSupportedAttribute.Value))
				partManager.DocumentManager.OnUnsupportedContentDetected();
		}

		private static void LoadDocumentElement(XmlPartManagerBase partManager)
		{
			WordProcessingMLMain.ReadDocumentElement(partManager, out var conformance);

			// The root node takes its id from the document element.
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, GetWordDocumentManager(partManager).DocumentRootNode);
		}

		private static void LoadDrawingElement(XmlPartManagerBase partManager)
		{
			var runNode = partManager.ContextStack.Get<RunNode>();
		}

		private static void LoadDrawingEndElement(XmlPartManagerBase partManager)
		{
			// At the end of a drawing inside a hyperlink marked IG_IsUnsupported, the region is
			// left and the mark removed, so the hyperlink's own end callback does not exit a
			// second time.
			var hyperlinkNode = partManager.ContextStack.Get<HyperlinkNode>();
			if (hyperlinkNode != null)
				TryExitUnsupportedContentRegion(partManager, hyperlinkNode);
		}

		/// <summary>
		/// Without an open GraphicsContainer the element is ignored. The four margins are stored in
		/// twips, while LoadExtentElement keeps the size in EMUs; VisitImageNode converts both back
		/// to EMUs on save.
		/// </summary>
		private static void LoadEffectExtentElement(XmlPartManagerBase partManager)
		{
			var graphicsContainer = partManager.ContextStack.Get<GraphicsContainer>();
			if (graphicsContainer == null) return;

			DrawingMLWordProcessingDrawing.ReadEffectExtentElement(partManager,
			                                                       out var left,
			                                                       out var top,
			                                                       out var right,
			                                                       out var bottom);

			graphicsContainer.RenderEffectsMargin = new RichTextMargin
			                                        {
			                                        	Left = new Extent((double)left.GetTwips(), ExtentUnitType.Twips),
			                                        	Top = new Extent((double)top.GetTwips(), ExtentUnitType.Twips),
			                                        	Right = new Extent((double)right.GetTwips(), ExtentUnitType.Twips),
			                                        	Bottom = new Extent((double)bottom.GetTwips(), ExtentUnitType.Twips)
			                                        };
		}

		private static void LoadExtentElement(XmlPartManagerBase partManager)
		{
			var graphicsContainer = partManager.ContextStack.Get<GraphicsContainer>();
			if (graphicsContainer == null) return;

			DrawingMLWordProcessingDrawing.ReadExtentElement(partManager,
			                                                 out var cx,
			                                                 out var cy);

			// The size stays in EMUs as read and becomes the image node's render size.
			graphicsContainer.RenderSize = new RichTextSize(new Extent(cx, ExtentUnitType.Emus),
			                                                new Extent(cy, ExtentUnitType.Emus));
		}

		/// <summary>
		/// Some node must be on the context stack. Begin pushes a FieldInfo, separate ends the
		/// innermost field's instructions, and end pops it, so nested fields are handled innermost
		/// first. A separate or end with no open field is ignored.
		/// </summary>
		private static void LoadFldCharElement(XmlPartManagerBase partManager)
		{
			var nodeBase = partManager.ContextStack.Get<NodeBase>();
			if (nodeBase == null) return;

			WordProcessingMLMain.ReadFldCharElement(partManager,
			                                        out var fldCharType,
			                                        out var hasFldCharTypeUNull,
			                                        out var hasFldCharTypeUNullZ);

			// Either flag reports unsupported content, and the field character type is still acted
			// on afterwards.
			if (hasFldCharTypeUNull || hasFldCharTypeUNullZ)
				partManager.DocumentManager.OnUnsupportedContentDetected();

			var localPartManager = (RichTextDocumentPartManager)partManager;
			switch (fldCharType)
			{
				case ST_FldCharType.Begin:
				{
					localPartManager._fieldInfos.Push(new FieldInfo());
					break;
				}

				case ST_FldCharType.End:
				{
					if (localPartManager._fieldInfos.Count > 0)
						localPartManager._fieldInfos.Pop().OnContentSectionEnded(localPartManager, nodeBase);
					break;
				}

				case ST_FldCharType.Separate:
				{
					if (localPartManager._fieldInfos.Count > 0)
					{
						var fieldInfo = localPartManager._fieldInfos.Peek();
						fieldInfo.OnHeaderSectionEnded(localPartManager, nodeBase);
					}

					break;
				}
			}
		}

		private static void LoadGraphicEndElement(XmlPartManagerBase partManager)
		{
			// Both objects must be on the context stack; a CT_GraphicalObject without a container,
			// or a container without one, is ignored.
			var graphicsContainer = partManager.ContextStack.Get<GraphicsContainer>();
			var graphicalObject = partManager.ContextStack.Get<CT_GraphicalObject>();

			if (graphicsContainer == null ||
			    graphicalObject == null) return;

			graphicsContainer.GraphicalObject = graphicalObject;
		}

		private static void LoadGridColElement(XmlPartManagerBase partManager)
		{
			var tableGrid = partManager.ContextStack.Get<TableGrid>();
			if (tableGrid == null) return;

			WordProcessingMLMain.ReadGridColElement(partManager, out var width);

			var tableColumn = new TableColumn
			                  {
			                  	Width = width.ToExtent()
			                  };
			// Columns are appended in document order to the grid that LoadTblGridElement pushed.
			tableGrid.Columns.Add(tableColumn);
		}

		/// <summary>
		/// Rebuilds an image hyperlink written as hlinkClick in docPr: the run holding the drawing
		/// is moved or cloned into a new HyperlinkNode placed in the run's parent.
		/// </summary>
		private static void LoadHlinkClickElement(XmlPartManagerBase partManager)
		{
			var runNode = partManager.ContextStack.Get<RunNode>();
			if (runNode == null) return;

			DrawingMLMain.ReadHlinkClickElement(partManager,
			                                    out var id,
			                                    out var invalidUrl,
			                                    out var action,
			                                    out var target,
			                                    out var tooltip,
			                                    out var history,
			                                    out var highlightClick,
			                                    out var endSound);

			// A link without a relationship id is reported as unsupported and creates nothing.
			if (id == null)
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
				return;
			}
			// invalidUrl, action, highlightClick and endSound are reported, and the node is still
			// built.
			if (!string.IsNullOrEmpty(invalidUrl) || !string.IsNullOrEmpty(action) || highlightClick || endSound)
				partManager.DocumentManager.OnUnsupportedContentDetected();

			// LoadHyperlink may enter an unsupported region and mark the node IG_IsUnsupported;
			// LoadDrawingEndElement later leaves that region.
			var hyperlinkNode = LoadHyperlink(partManager, id, target, tooltip, history);

			var runNodeParentNode = runNode.Parent;
			// A run already inside a hyperlink is not given a second one; the link is reported and
			// not placed.
			if (runNodeParentNode is HyperlinkNode)
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
				return;
			}

			// Move the nodes into place.
			var originalRunNode = runNode;

			// An empty run is moved into the hyperlink. A run that already has content stays where
			// it is, and a clone placed in the hyperlink becomes the current run for the content
			// that follows.
			if (runNode.ChildNodes.Count == 0)
				runNodeParentNode.ChildNodes.Remove(runNode);
			else
				runNode = (RunNode)runNode.Clone(false, false);

			runNodeParentNode.ChildNodes.Add(hyperlinkNode);
			hyperlinkNode.ChildNodes.Add(runNode);

			// We popped items off the context stack that may contain other structural nodes so put them back on there
			var nodesStack = new Stack<object>();

			// Trace: with A above B above the original run, A and then B are moved to nodesStack
			// and the run is popped. The hyperlink and the new run are pushed, and enumerating
			// nodesStack yields B then A, so the stack ends as A, B, run, hyperlink with the
			// original order restored.
			while (!ReferenceEquals(partManager.ContextStack.Current, originalRunNode))
				nodesStack.Push(partManager.ContextStack.Pop());

			partManager.ContextStack.Pop();

			partManager.ContextStack.Push(hyperlinkNode);
			partManager.ContextStack.Push(runNode); // We want to make sure the current node is the RunNode

			foreach (var node in nodesStack)
				partManager.ContextStack.Push(node);
		}

		/// <summary>
		/// Builds a HyperlinkNode from hyperlink attributes. A target frame, or a relationship
		/// whose data is not a Uri, makes it unsupported. The region is entered and the node marked
		/// IG_IsUnsupported so a matching end callback can exit once. A null id leaves Uri unset
		/// and is still supported.
		/// </summary>
		private static HyperlinkNode LoadHyperlink(XmlPartManagerBase partManager, string id, string tgtFrame, string tooltip, bool history)
		{
			var isSupported = true;

			// Target frames are not supported.
			if (!string.IsNullOrEmpty(tgtFrame))
				isSupported = false;

			var hyperlinkNode = new HyperlinkNode();

			RichTextCommonPartHelpers.ApplyIdToNode(partManager, hyperlinkNode);

			if (id != null)
			{
				var uri = partManager.DocumentManager.GetRelationshipDataFromActivePart(id) as Uri;
				if (uri != null)
				{
					hyperlinkNode.Uri = uri.ToString();
				}
				else
				{
					// The specified relationship does not point to a URI.
					isSupported = false;
				}
			}

			if (!isSupported)
			{
				// The hyperlink is unsupported. Adds a node attribute to the hyperlink so
				// that the part manager can treat the hyperlink as unsupported content.
				partManager.DocumentManager.OnUnsupportedContentDetected();
				partManager.EnterUnsupportedContentRegion();
				hyperlinkNode.CustomAttributes.Add(new NodeAttribute
				                                   {
				                                   	Name = "IG_IsUnsupported"
				                                   });
			}

			// An empty tooltip is treated like a missing one and leaves Tooltip unset.
			if (!string.IsNullOrEmpty(tooltip))
			{
				hyperlinkNode.Tooltip = tooltip;
			}

			hyperlinkNode.TrackHistory = history;

			return hyperlinkNode;
		}

		/// <summary>
		/// A hyperlink outside a paragraph is skipped. A docLocation or destinationLocationInTarget
		/// value is reported, the region is entered and no node is pushed; LoadHyperlinkEndElement
		/// then finds no HyperlinkNode and exits the region.
		/// </summary>
		private static void LoadHyperlinkElement(XmlPartManagerBase partManager)
		{
			var paragraphNode = partManager.ContextStack.Get<ParagraphNode>();
			if (paragraphNode == null) return;

			WordProcessingMLMain.ReadHyperlinkElement(partManager,
			                                          out var frameName,
			                                          out var tooltip,
			                                          out var destinationLocationInTarget,
			                                          out var historySetting,
			                                          out var docLocation,
			                                          out var relationshipId);

			if (docLocation != null || destinationLocationInTarget != null)
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
				partManager.EnterUnsupportedContentRegion();
				return;
			}

			var hyperlinkNode = LoadHyperlink(partManager, relationshipId, frameName, tooltip, historySetting);
			paragraphNode.ChildNodes.Add(hyperlinkNode);

			partManager.ContextStack.Push(hyperlinkNode);
		}

		private static void LoadHyperlinkEndElement(XmlPartManagerBase partManager)
		{
			var hyperlinkNode = partManager.ContextStack.Get<HyperlinkNode>();
			if (hyperlinkNode == null)
			{
				partManager.ExitUnsupportedContentRegion();
				return;
			}

			// The region is exited only if the node still carries IG_IsUnsupported; a drawing's
			// end callback may already have removed it.
			TryExitUnsupportedContentRegion(partManager, hyperlinkNode);
		}

		/// <summary>
		/// Inline drawings load as images. Any nonzero wrap distance is reported, since
		/// VisitImageNode writes all four as zero. The container takes its node id from the inline
		/// element, and that id becomes the image node's id.
		/// </summary>
		private static void LoadInlineElement(XmlPartManagerBase partManager)
		{
			// Inline images are supported.
			DrawingMLWordProcessingDrawing.ReadInlineElement(partManager,
			                                                 out var distanceFromTextBottom,
			                                                 out var distanceFromTextLeft,
			                                                 out var distanceFromTextRight,
			                                                 out var distanceFromTextTop);

			if ((distanceFromTextBottom != null && (uint)distanceFromTextBottom != 0) ||
			    (distanceFromTextLeft != null && (uint)distanceFromTextLeft != 0) ||
			    (distanceFromTextRight != null && (uint)distanceFromTextRight != 0) ||
			    (distanceFromTextTop != null && (uint)distanceFromTextTop != 0))
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
			}

			partManager.ContextStack.Push(new GraphicsContainer(GraphicsContainerType.Inline)
			                              {
			                              	NodeId = DocXUtilities.GetNodeId(partManager)
			                              });
		}

		private static void LoadInlineEndElement(XmlPartManagerBase partManager)
		{
			OnGraphicsContainerComplete(partManager);
		}

		/// <summary>
		/// Only reported; no region is entered, so the element's content is handled by the other
		/// callbacks.
		/// </summary>
		private static void LoadInsElement(XmlPartManagerBase partManager)
		{
			// Inserted content will be ignored.
			partManager.DocumentManager.OnUnsupportedContentDetected();
		}

		/// <summary>
		/// Instruction text goes to the innermost open field. Text outside any field, or read with
		/// no node on the context stack, is dropped.
		/// </summary>
		private static void LoadInstrTextElement(XmlPartManagerBase partManager)
		{
			if (partManager.ContextStack.Get<NodeBase>() == null)
				return;

			var localPartManager = (RichTextDocumentPartManager)partManager;

			WordProcessingMLMain.ReadInstrTextElement(partManager, out var text);

			if (localPartManager._fieldInfos.Count == 0)
				return;

			var fieldInfo = localPartManager._fieldInfos.Peek();
			fieldInfo.AppendFieldInstructions(text);
		}

		/// <summary>
		/// An open run is needed. Unless an associated document exists and uses
		/// CreateRedactionNodes, a placeholder ImageNode holding the unsupported image is appended
		/// to the run.
		/// </summary>
		private static void LoadNonTextualUnsupportedContentInRun(XmlPartManagerBase partManager)
		{
			partManager.DocumentManager.OnUnsupportedContentDetected();

			// The enclosing run has already been created and added to the DOM, with this object put on the context stack (if not there then we
			// cannot add this node so there is nothing further to do).
			var runNode = partManager.ContextStack.Get<RunNode>();
			if (runNode == null) return;

			var document = GetWordDocumentManager(partManager).AssociatedDocument;
			if (document == null ||
			    document.UnsupportedContentHandlingMode != UnsupportedContentHandlingMode.CreateRedactionNodes)
			{
				runNode.ChildNodes.Add(new ImageNode
				                       {
				                       	Image = RichTextObjectHelpers.GetUnsupportedImage()
				                       });
			}
		}

		private static void LoadObjectElement(XmlPartManagerBase partManager)
		{
			WordProcessingMLMain.ReadObjectElement(partManager,
			                                       out var height,
			                                       out var width);

			// Embedded equations will be represented with a single image node and not include any falbacks.
			LoadNonTextualUnsupportedContentInRun(partManager);
		}

		/// <summary>
		/// Each p overwrites IsLastParagraphMissingParagraphMark, so after loading it reflects only
		/// the last paragraph read. The attribute is the one WriteParagraphNodeStartElement writes.
		/// </summary>
		private static void LoadPElement(XmlPartManagerBase partManager)
		{
			var nodeBase = partManager.ContextStack.Get<NodeBase>();
			if (nodeBase == null) return;

			var unclosedParagraphAttribute = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault(v =>
			                                                                                                    {
			                                                                                                    	var attributeName = v.AttributeName;
			                                                                                                    	return attributeName.GetStrictQualifiedName(partManager.DocumentManager) == IGOfficeExtensions.unclosedParagraph;
			                                                                                                    });
			// A missing attribute, seen as IsEmpty, means the paragraph is closed.
			var isUnclosedParagraph = !unclosedParagraphAttribute.IsEmpty && ST_OnOff.ParseBool(unclosedParagraphAttribute.Value);

			GetWordDocumentManager(partManager).IsLastParagraphMissingParagraphMark = isUnclosedParagraph;

			var paragraphNode = new ParagraphNode();
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, paragraphNode);

			var localPartManager = (RichTextDocumentPartManager)partManager;
			// This continues a field hyperlink across paragraphs: LoadPEndElement parks the open
			// hyperlink, and here a clone goes into the new paragraph as the current hyperlink.
			// For example, a hyperlink field that begins in paragraph 1 and ends in paragraph 2
			// gives one HyperlinkNode in each paragraph.
			if (localPartManager._hyperlinkNodeToCloneInNextParagraph != null)
			{
				localPartManager._currentHyperlink = (HyperlinkNode)localPartManager._hyperlinkNodeToCloneInNextParagraph.Clone(true, false);
				paragraphNode.ChildNodes.Add(localPartManager._currentHyperlink);
				localPartManager._hyperlinkNodeToCloneInNextParagraph = null;
			}
			nodeBase.ChildNodes.Add(paragraphNode);
			partManager.ContextStack.Push(paragraphNode);
		}

		private static void LoadPEndElement(XmlPartManagerBase partManager)
		{
			var localPartManager = (RichTextDocumentPartManager)partManager;

			// The current hyperlink is cloned into the next paragraph in LoadPElement.
			localPartManager._hyperlinkNodeToCloneInNextParagraph = localPartManager._currentHyperlink;
			localPartManager._currentHyperlink = null;

			var paragraphNode = partManager.ContextStack.Get<ParagraphNode>();
			if (paragraphNode == null) return;

			// When the paragraph's style resolves to a ParagraphStyle, the style's paragraph and
			// character settings are passed with the node's settings and mark settings to
			// ResetMatchingProperties.
			if (paragraphNode.StyleId != null)
			{
				var style = GetWordDocumentManager(partManager).DocumentRootNode.Styles[paragraphNode.StyleId] as ParagraphStyle;
				if (style != null)
				{
					RichTextObjectHelpers.ResetMatchingProperties(style.ParagraphSettings, paragraphNode.Settings);
					RichTextObjectHelpers.ResetMatchingProperties(style.CharacterSettings, paragraphNode.MarkSettings);
				}
			}

			// An IG_IsUnsupported mark on a paragraph is removed, and a paragraph left with no
			// children is also removed from its parent.
			if (paragraphNode.HasCustomAttributes)
			{
				var nodeAttribute = paragraphNode.CustomAttributes.FirstOrDefault(a => a.Name == "IG_IsUnsupported");
				if (nodeAttribute != null)
				{
					paragraphNode.CustomAttributes.Remove(nodeAttribute);
					if (paragraphNode.ChildNodes.Count == 0 && paragraphNode.Parent != null)
						paragraphNode.Parent.ChildNodes.Remove(paragraphNode);
				}
			}
		}

		private static void LoadPictElement(XmlPartManagerBase partManager)
		{
			// Legacy format - unsupported.
			LoadNonTextualUnsupportedContentInRun(partManager);
		}

		private static void LoadPStyleElement(XmlPartManagerBase partManager)
		{
			var paragraphNode = partManager.ContextStack.Get<ParagraphNode>();
			if (paragraphNode == null) return;

			WordProcessingMLMain.ReadPStyleElement(partManager, out var id);

			paragraphNode.StyleId = id;
		}

		private static void LoadRElement(XmlPartManagerBase partManager)
		{
			NodeBase parentNode;

			var localPartManager = (RichTextDocumentPartManager)partManager;
			// A run inside an open field hyperlink goes to that hyperlink instead of the
			// context-stack parent. The run is pushed so that the t, br, tab and drawing callbacks
			// find it.
			if (localPartManager._currentHyperlink != null)
			{
				parentNode = localPartManager._currentHyperlink;
			}
			else
			{
				parentNode = partManager.ContextStack.Get<NodeBase>();
				if (parentNode == null) return;
			}

			var runNode = CreateRunNodeHelper(partManager, parentNode);
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, runNode);
			partManager.ContextStack.Push(runNode);
		}

		private static void LoadREndElement(XmlPartManagerBase partManager)
		{
			var runNode = partManager.ContextStack.Get<RunNode>();
			if (runNode == null) return;

			// Does for character styles on runs what LoadPEndElement does for paragraph styles.
			if (runNode.StyleId != null)
			{
				var style = GetWordDocumentManager(partManager).DocumentRootNode.Styles[runNode.StyleId] as CharacterStyle;
				if (style != null)
					RichTextObjectHelpers.ResetMatchingProperties(style.CharacterSettings, runNode.Settings);
			}

			// HighlightAsUnsupported is consumed here: the attribute is removed and the
			// unsupported-content highlight is applied once to the run.
			if (runNode.HasCustomAttributes)
			{
				var nodeAttribute = runNode.CustomAttributes.FirstOrDefault(a => a.Name == "HighlightAsUnsupported");
				if (nodeAttribute != null)
				{
					runNode.CustomAttributes.Remove(nodeAttribute);
					RichTextObjectHelpers.ApplyUnsupportedContentHighlight(GetWordDocumentManager(partManager).AssociatedDocument, runNode);
				}
			}
		}

		private static void LoadRStyleElement(XmlPartManagerBase partManager)
		{
			var runNode = partManager.ContextStack.Get<RunNode>();
			if (runNode == null) return;

			WordProcessingMLMain.ReadRStyleElement(partManager, out var id);

			runNode.StyleId = id;
		}

		private static void LoadSdtElement(XmlPartManagerBase partManager)
		{
			partManager.DocumentManager.OnUnsupportedContentDetected();
		}

		/// <summary>
		/// sdtContent loads inside an unsupported region that LoadSdtContentEndElement exits; sdt
		/// itself only reports.
		/// </summary>
		private static void LoadSdtContentElement(XmlPartManagerBase partManager)
		{
			partManager.DocumentManager.OnUnsupportedContentDetected();
			partManager.EnterUnsupportedContentRegion();
		}

		private static void LoadSdtContentEndElement(XmlPartManagerBase partManager)
		{
			partManager.ExitUnsupportedContentRegion();
		}

		/// <summary>
		/// A tab in a run becomes a TextNode holding one tab character, which VisitTextNode writes
		/// back as a tab element.
		/// </summary>
		public static void LoadTabElement(XmlPartManagerBase partManager)
		{
			var parentNode = partManager.ContextStack.Get<RunNode>();
			if (parentNode != null)
			{
				parentNode.ChildNodes.Add(new TextNode { Text = "\t" });
			}
			else
			{
				RichTextCommonPartHelpers.LoadTabElement(partManager);
			}
		}

		private static void LoadTblElement(XmlPartManagerBase partManager)
		{
			var nodeBase = partManager.ContextStack.Get<NodeBase>();
			if (nodeBase == null) return;

			var tableNode = new TableNode();
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, tableNode);
			nodeBase.ChildNodes.Add(tableNode);
			partManager.ContextStack.Push(tableNode);
		}

		private static void LoadTblGridElement(XmlPartManagerBase partManager)
		{
			var tableNode = partManager.ContextStack.Get<TableNode>();
			if (tableNode == null) return;

			var tableGrid = new TableGrid();
			tableNode.Grid = tableGrid;
			// The grid is pushed so that gridCol callbacks can append columns to it.
			partManager.ContextStack.Push(tableGrid);
		}

		private static void LoadTblPrExElement(XmlPartManagerBase partManager)
		{
			var tableRowNode = partManager.ContextStack.Get<TableRowNode>();
			if (tableRowNode == null) return;

			var tableSettingsExceptions = new TableRowSettingsExceptions();
			// The exceptions object is pushed so that the table property callbacks can fill it
			// from the context stack.
			partManager.ContextStack.Push(tableSettingsExceptions);
			tableRowNode.TableSettingsExceptions = tableSettingsExceptions;
		}

		private static void LoadTblStyleElement(XmlPartManagerBase partManager)
		{
			var tableNode = partManager.ContextStack.Get<TableNode>();
			if (tableNode == null) return;

			WordProcessingMLMain.ReadTblStyleElement(partManager, out var id);

			tableNode.StyleId = id;
		}

		private static void LoadTcElement(XmlPartManagerBase partManager)
		{
			var tableRowNode = partManager.ContextStack.Get<TableRowNode>();
			if (tableRowNode == null) return;

			WordProcessingMLMain.ReadTcElement(partManager, out var id);

			// Unlike other nodes, the cell takes the id read from tc directly rather than through
			// ApplyIdToNode; VisitCellNode writes node.Id back to tc.
			var tableCellNode = new TableCellNode { Id = id };
			tableRowNode.ChildNodes.Add(tableCellNode);
			partManager.ContextStack.Push(tableCellNode);
		}

		private static void LoadTElement(XmlPartManagerBase partManager)
		{
			var parentNode = partManager.ContextStack.Get<RunNode>();
			// A t element outside a run is dropped, and null text becomes an empty TextNode.
			if (parentNode == null) return;

			WordProcessingMLMain.ReadTElement(partManager, out var text);

			if (text != null)
			{
				// The thread-static builder is created lazily, once per thread.
				if (_resolvedTextBuilder == null)
					_resolvedTextBuilder = new StringBuilder();

				// Line feeds and carriage returns are removed: "a\r\nb" (length 4) builds "ab"
				// (length 2), so the text is replaced. When the lengths match, nothing was removed
				// and the original string is kept.
				for (var i = 0; i < text.Length; i++)
				{
					var ch = text[i];
					switch (ch)
					{
						// Remove newlines and carriage returns.
						case '\n':
						case '\r':
							break;

						default:
							_resolvedTextBuilder.Append(ch);
							break;
					}
				}

				if (_resolvedTextBuilder.Length != text.Length)
					text = _resolvedTextBuilder.ToString();

				// The builder is cleared in both cases so the next call starts empty.
				_resolvedTextBuilder.Clear();
			}
			else
			{
				text = string.Empty;
			}

			var textNode = new TextNode { Text = text };
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, textNode);

			parentNode.ChildNodes.Add(textNode);
		}

		private static void LoadTrElement(XmlPartManagerBase partManager)
		{
			var tableNode = partManager.ContextStack.Get<TableNode>();
			if (tableNode == null) return;

			WordProcessingMLMain.ReadTrElement(partManager,
			                                   out var attributeRsid,
			                                   out var attributeRsidR,
			                                   out var attributeRsidRPr,
			                                   out var attributeRsidTr);

			var tableRowNode = new TableRowNode();
			RichTextCommonPartHelpers.ApplyIdToNode(partManager, tableRowNode);
			tableNode.ChildNodes.Add(tableRowNode);
			partManager.ContextStack.Push(tableRowNode);
		}

		/// <summary>
		/// Ends an inline or anchor drawing. Each ImageNode unpacked from the stored graphical
		/// object takes the container's node id, effect margins and size, and is appended to the
		/// open run; other unpacked nodes are ignored. Without a graphic, unsupported content is
		/// reported; without a container or run, nothing happens.
		/// </summary>
		private static void OnGraphicsContainerComplete(XmlPartManagerBase partManager)
		{
			var graphicsContainer = partManager.ContextStack.Get<GraphicsContainer>();
			var runNode = partManager.ContextStack.Get<RunNode>();

			if (graphicsContainer == null || runNode == null) return;

			if (graphicsContainer.GraphicalObject != null)
			{
				DocXUtilities.UnpackageGraphicalObject(partManager,
				                                       graphicsContainer.GraphicalObject,
				                                       n =>
				                                       {
				                                       	var imageNode = n as ImageNode;
				                                       	if (imageNode == null) return;

				                                       	imageNode.Id = graphicsContainer.NodeId;
				                                       	imageNode.RenderEffectsMargin = graphicsContainer.RenderEffectsMargin;
				                                       	imageNode.RenderSize = graphicsContainer.RenderSize;

				                                       	runNode.ChildNodes.Add(imageNode);
				                                       });
			}
			else
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
			}
		}

		/// <summary>
		/// Exits only for a node marked IG_IsUnsupported and removes the mark, so repeated calls
		/// for the same node exit at most once. Returns whether it exited.
		/// </summary>
		private static bool TryExitUnsupportedContentRegion(XmlPartManagerBase partManager, NodeBase node)
		{
			if (node.HasCustomAttributes)
			{
				var nodeAttribute = node.CustomAttributes.FirstOrDefault(a => a.Name == "IG_IsUnsupported");
				if (nodeAttribute != null)
				{
					partManager.ExitUnsupportedContentRegion();
					node.CustomAttributes.Remove(nodeAttribute);
					return true;
				}
			}
			return false;
		}

		private static RichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
		{
			return (RichTextWordDocumentManager)partManager.DocumentManager;
		}

		#endregion Save

		#endregion Methods

		#region Properties

		#region Public

		/// <summary>
		/// The shared settings maps are null until InitializeForSerialization creates them.
		/// </summary>
		public Dictionary<CharacterSettings, CharacterSettings> SharedCharacterSettingsMap
		{
			get { return this._sharedCharacterSettingsMap; }
		}

		public Dictionary<ParagraphSettings, ParagraphSettings> SharedParagraphSettingsMap
		{
			get { return this._sharedParagraphSettingsMap; }
		}

		public Dictionary<TableAreaCellSettings, TableAreaCellSettings> SharedTableAreaCellSettingsMap
		{
			get { return this._sharedTableAreaCellSettingsMap; }
		}

		public Dictionary<TableCellSettings, TableCellSettings> SharedTableCellSettingsMap
		{
			get { return this._sharedTableCellSettingsMap; }
		}

		public Dictionary<TableAreaRowSettings, TableAreaRowSettings> SharedTableAreaRowSettingsMap
		{
			get { return this._sharedTableAreaRowSettingsMap; }
		}

		public Dictionary<TableRowSettings, TableRowSettings> SharedTableRowSettingsMap
		{
			get { return this._sharedTableRowSettingsMap; }
		}

		/// <summary>
		/// Casts DocumentManager on each access.
		/// </summary>
		public RichTextWordDocumentManager WordDocumentManager
		{
			get { return GetWordDocumentManager(this); }
		}

		#endregion Public

		#endregion Properties

		#region Fields

		/// <summary>
		/// Thread-static because Instance is one shared object, so loads on different threads each
		/// get their own builder.
		/// </summary>
		[ThreadStatic]
		private static StringBuilder _resolvedTextBuilder;

		#region Member Variables

		/// <summary>
		/// Hyperlink created by the current field. While it is set, LoadRElement parents new runs
		/// to it; it is cleared at the end of the paragraph or the field.
		/// </summary>
		private HyperlinkNode _currentHyperlink;
		/// <summary>
		/// One FieldInfo per open field, with the innermost on top.
		/// </summary>
		private readonly Stack<FieldInfo> _fieldInfos;
		/// <summary>
		/// Hyperlink parked at the end of a paragraph and cloned into the next one by LoadPElement;
		/// it is cleared when the field ends.
		/// </summary>
		private HyperlinkNode _hyperlinkNodeToCloneInNextParagraph;
		private Dictionary<CharacterSettings, CharacterSettings> _sharedCharacterSettingsMap;
		private Dictionary<ParagraphSettings, ParagraphSettings> _sharedParagraphSettingsMap;
		private Dictionary<TableAreaCellSettings, TableAreaCellSettings> _sharedTableAreaCellSettingsMap;
		private Dictionary<TableCellSettings, TableCellSettings> _sharedTableCellSettingsMap;
		private Dictionary<TableAreaRowSettings, TableAreaRowSettings> _sharedTableAreaRowSettingsMap;
		private Dictionary<TableRowSettings, TableRowSettings> _sharedTableRowSettingsMap;

		#endregion Member Variables

		#region Other

		/// <summary>
		/// The single instance; its fields hold the load state of open fields and hyperlinks.
		/// </summary>
		public static readonly RichTextDocumentPartManager Instance = new RichTextDocumentPartManager();

		#endregion Other

		#endregion Fields
	}
}
